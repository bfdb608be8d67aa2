/*
 * Writes the rows held by a ProcessHelper to a UTF-8 text file, either as separated fields or as
 * fixed-width fields. ExportToFile opens the file and calls WriteCsv. WriteCsv writes an optional
 * header line from the helper's column list, then one line per ResultTable row. Each cell goes
 * through AddItem, which places the separator. For data cells, ProcessString then formats the
 * value, adds any prefix and suffix, runs the column's post-calculation function, and quotes and
 * pads the result. Data cell j is paired with ProcessColumnList[j], so the table's columns and
 * that list must match in order and count.
 */
using System;
using System.Data;
using System.Text;
using System.Globalization;
using System.IO;
using DradeVik.Tplus.Export;
using GaltaFen.DataContract.Export;

namespace ExportCommons
{
    internal class AdvancedExportToFile
    {
        private CultureInfo _cultureInfo;

        private ProcessHelper _helper;
        private ExportConfiguration _exportConfiguration;

        private Char _fieldSeparator;
        private Char _quotesChar;

        public AdvancedExportToFile(ExportConfiguration exportConfiguration, ProcessHelper helper, CultureInfo culture = null)
        {
            _exportConfiguration = exportConfiguration;
            _helper = helper;
            _cultureInfo = culture ?? ListExporter.UserDefaultCulture;
            // A null configured separator falls back to ';' and a null quote character falls back
            // to '"'.
            _fieldSeparator = _exportConfiguration.FieldSeparator ?? ';';
            _quotesChar = _exportConfiguration.QuoteChar ?? '"';
        }

        public void ExportToFile(string destinationFileName)
        {
            // UTF8Encoding(false) writes no byte-order mark, and the writer replaces any existing
            // file because append is false.
            var enc = new UTF8Encoding(false);
            using(var sw = new StreamWriter(destinationFileName, false, enc))
            {
                WriteCsv(sw);
            }
        }

        #region CSV writers

        private bool WriteCsv(StreamWriter sw)
        {
            DataTable dt = _helper.ResultTable;
            bool beginningOfLine = true;

            if (_exportConfiguration.IncludeHeaderRow)
            {
                for (var i = 0; i < _helper.ProcessColumnList.Count; i++)
                {
                    var sourceColumn = _helper.ProcessColumnList[i];

                    // Header text is the first non-null of the column's own name, its export
                    // column's helper name, then its export column name; headers skip formatting,
                    // quoting and padding.
                    AddItem(sw, sourceColumn.ColumnName ?? sourceColumn.ExportColumn.HelperName ?? sourceColumn.ExportColumn.ColumnName, sourceColumn, true, ref beginningOfLine, null);
                }
                    
                sw.Write(sw.NewLine);
            }

            for (var i = 0; i < dt.Rows.Count; i++)
            {
                DataRow sourceRow = dt.Rows[i];
                // Reset for every row so the first cell of each line gets no leading separator.
                beginningOfLine = true;
                for (var j = 0; j < sourceRow.ItemArray.Length; j++)
                {
                    ExportConfigurationColumn sourceColumn = _helper.ProcessColumnList[j];

                    bool hasStringFunc = _helper.ColumnPostCalculationScriptDict.TryGetValue
                        (sourceColumn, out Func<string, string> stringProcessingFunc);

                    object item = sourceRow.ItemArray[j];

                    AddItem(sw, item, sourceColumn, false, ref beginningOfLine, hasStringFunc ? stringProcessingFunc : null);
                }
                sw.Write(sw.NewLine);
            }

            return true;
        }

        private void AddItem(StreamWriter sw, object item, ExportConfigurationColumn column, bool isHeader, ref bool isBeginOfLine, Func<string, string> stringProcessingFunc)
        {
            if (!_exportConfiguration.IsFixedLengthOutput)
            {
                // In fixed-length mode no separator is ever written, so column widths alone
                // delimit fields.
                if (!isBeginOfLine)
                {
                    sw.Write(_fieldSeparator);
                }
                else
                {
                    isBeginOfLine = false;
                }
            }

            var stringItem = isHeader ? item as string : ProcessString(item, column, stringProcessingFunc);

            if (stringItem != null)
            {
                sw.Write(stringItem);
            }
        }

        private string ProcessString(object item, ExportConfigurationColumn column, Func<string, string> stringProcessingFunc)
        {
            // if we can format it, lets do it
            var formatString = column.Format ?? column.ExportColumn.Format;
            var hasFormatString = !string.IsNullOrEmpty(formatString);

            string tmpString;
            // Null and DBNull become null, which AddItem then skips writing, unless the column has
            // a fixed width, where the value is padded to spaces.
            if (item == null || item == DBNull.Value)
            {
                tmpString = null;
            }
            else if (item is string)
            {
                tmpString = (item != null && hasFormatString) ? string.Format(formatString, item as string) : item as string;
            }
            else
            {
                if (hasFormatString)
                {
                    tmpString = string.Format(_cultureInfo, formatString, item);
                }
                else
                {
                    tmpString = Convert.ToString(item, _cultureInfo);
                }
            }

            // If prefix or sufix where defined for this column, add them
            if (column.PrefixString != null || column.SufixString != null)
            {
                // String concatenation treats null parts as empty, so a null value with a prefix
                // "X" yields just "X".
                tmpString = column.PrefixString + tmpString + column.SufixString;
            }

            //Lets try to apply stringProcessingFunc, if there is one defined for given column
            if (stringProcessingFunc != null && tmpString != null)
            {
                tmpString = stringProcessingFunc(tmpString);
            }

            // does current string has content after the processing?
            if (!string.IsNullOrEmpty(tmpString) || column.FixedWidthLength != null)
            {
                // if we should add quotes, do it now
                if (column.IsQuote)
                {
                    // Quote characters inside the value are doubled, so a"b becomes "a""b".
                    // Quoting happens before width fitting, so the quotes count toward the width
                    // and can be cut off.
                    tmpString = $"{_quotesChar}{(tmpString ?? "").Replace(_quotesChar.ToString(), new string(_quotesChar, 2))}{_quotesChar}";
                }
                // If out current text should have fixed column width, fill it now
                if (column.FixedWidthLength != null && (tmpString?.Length ?? 0) != column.FixedWidthLength.Value)
                {
                    tmpString = tmpString ?? "";
                    // With width 5, "abcdefg" is truncated to "abcde", while "ab" is right-aligned
                    // by "{0,5}" to "   ab".
                    if (tmpString.Length > column.FixedWidthLength.Value)
                    {
                        //cut out what is too much
                        tmpString = tmpString.Substring(0, (int)column.FixedWidthLength);
                    }
                    else
                    {
                        //pad with spaces to the left
                        tmpString = string.Format("{0," + column.FixedWidthLength + "}", tmpString);
                    }
                }
            }

            return tmpString;
        }
        #endregion

    }
}
