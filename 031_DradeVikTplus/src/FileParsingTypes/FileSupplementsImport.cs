/*
 * Imports a semicolon-separated supplements CSV. The file date comes from the file name, and each
 * data line becomes a SupplementsImportRow with personal number, date, supplement code, duration
 * and mode. Read must be called after construction: it sets FileDate and then gives every line to
 * ParseLines, which appends rows to Rows and counts total and failed lines. A line that fails to
 * parse is dropped, and the import carries on.
 */
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace DradeVik.Tplus.FileParsingTypes
{
    /// <summary>
    /// Load and process 'Suppl_PTG_yyyymmdd_nnn.csv' file.
    /// </summary>
    public class FileSupplementsImport
    {
        /// <summary>
        /// Matches on the file name only: the extension is compared case-insensitively and the
        /// "Suppl_PTG" prefix case-sensitively. The content is not inspected.
        /// </summary>
        public static bool IsThisType(System.IO.FileInfo file)
        {
            var isThisType = file.Extension.ToUpper() == ".CSV" &&
                     file.Name.StartsWith("Suppl_PTG");
            return isThisType;
        }

        public DateTime FileDate { get; set; }
        public List<SupplementsImportRow> Rows { get; set; }
        public int CountErrorRows { get; set; }
        public int CountRows { get; set; }

        public FileSupplementsImport()
        {
            Rows = new List<SupplementsImportRow>();
        }

        public void Read(System.IO.FileInfo file)
        {
            DateTime date;
            // The date part starts just after the 10-character prefix "Suppl_PTG_" and is read as
            // yyyyMMdd. FileDate takes the out value whatever the call returns.
            int sem = "Suppl_PTG_".Length;
            FileJbmV6.ReadDateTimeInFilename(file.Name, sem, out date, "yyyyMMdd");
            FileDate = date;

            var filelines = System.IO.File.ReadAllLines(file.FullName);
            ParseLines(filelines);
        }

        void ParseLines(string[] lines)
        {
            // CountRows counts every line, including the header, blank lines and short lines.
            CountRows = lines.Length;
            var rowNum = -1;
            // Split tries the separators in array order at each position, so a quote next to a
            // semicolon is consumed together with it. For example, "a";"b";"c";"d" splits into "a,
            // "b, "c, "d", and trimming quotes and spaces then gives a, b, c, d.
            var separators = new[] { "\";", ";\"", ";" };
            char[] quotes = new[] { '\"', ' ' };
            foreach (var line in lines)
            {
                rowNum++;
                var elements =
                    line.Split(separators, System.StringSplitOptions.None)
                        .Select(s => s.Trim(quotes).Replace("\\\"", "\""))
                        .ToArray();
                //Check whether line contains data
                if (elements.Length > 3)
                {
                    // Only lines with at least four fields are parsed; shorter ones are skipped
                    // and not counted as errors. A FormatException in any column drops the whole
                    // row, because Rows.Add runs only after every column has succeeded.
                    try
                    {
                        var sirow = new SupplementsImportRow();
                        for (int i = 0; i < elements.Length; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    sirow.PersonalNr = elements[i];
                                    break;
                                case 1: // TIMESTAMP
                                    DateTime timestamp;
                                    // Tries the current culture first, then exact yyyyMMdd with
                                    // the invariant culture. If both fail, the row is rejected.
                                    if (!DateTime.TryParse(elements[i], out timestamp)
                                        && !DateTime.TryParseExact(elements[i], "yyyyMMdd", new CultureInfo(""), DateTimeStyles.None, out timestamp))
                                    {
                                        throw new FormatException("Spalte 2 Datum format nicht unterstützt ");
                                    }
                                    sirow.Date = timestamp;
                                    break;
                                case 2: // suppl01
                                    sirow.Supplement1Code = elements[i];
                                    break;
                                case 3:
                                    // An empty duration becomes zero; otherwise
                                    // TplusConverter.ParseTimeSpan decides the accepted format.
                                    if (string.IsNullOrEmpty(elements[i]))
                                    {
                                        sirow.Supplement1Duration = TimeSpan.Zero;
                                    }
                                    else
                                    {
                                        sirow.Supplement1Duration = TplusConverter.ParseTimeSpan(elements[i]);
                                    }
                                    break;
                                case 4:
                                    // An empty or missing mode leaves SupplementMode at 0.
                                    // Int32.Parse throws FormatException for non-numeric text,
                                    // which rejects the row. A number outside int range throws
                                    // OverflowException instead, which this catch does not handle,
                                    // so it leaves ParseLines.
                                    if (!string.IsNullOrEmpty(elements[i]))
                                    {
                                        sirow.SupplementMode = Int32.Parse(elements[i]);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        Rows.Add(sirow);
                    }
                    catch (FormatException)
                    {
                        // A failure on the first line (rowNum 0, the header) is not counted as an
                        // error; failures on any later line are.
                        if (rowNum != 0) { CountErrorRows++; } // Skip headline
                    }
                }
            }
        }
    }
    /// <summary>
    /// Row of the 'Suppl_PTG_yyyymmdd_nnn.csv' file.
    /// </summary>
    public class SupplementsImportRow
    {
        public string PersonalNr { get; set; }
        public DateTime Date { get; set; }
        public string Supplement1Code { get; set; }
        public TimeSpan Supplement1Duration { get; set; }
        public int SupplementMode { get; set; }

        public SupplementsImportRow()
        {

        }
    }
}
