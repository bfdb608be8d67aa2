/*
 * Writes lists and DataTables as delimited text. The static Export methods get a target file from
 * a save dialog, show write errors in a message box, and pass the work to a generic list exporter
 * or to an instance of this class. An instance wraps a TextWriter that it neither opens nor closes
 * and builds output field by field. The header row comes first and every data row begins by
 * writing a line break, so the output has no trailing newline.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DradeVik.Resources;
using DradeVik.Tplus.Utils;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace DradeVik.Tplus.Export
{
    public class ListExporter
    {
        private TextWriter _sw;

        #region Lokale Variablen

            /* Die Einstellung von _csvSeparator muss vor dem Anstossen der ersten 
             * Write-Methode erfolgt sein!
             */

            private char _csvSeparator = ';';

            /// <summary>
            /// True at the start of a line, where no separator may come before the field; AddItem
            /// clears it and NewRow sets it.
            /// </summary>
            private Boolean _bol = true;
        #endregion

        #region Properties

            internal char CsvSeparator
            {
                get { return _csvSeparator; }
                set { _csvSeparator = value; }
            }

        #endregion

        /// <summary>
        /// Returns false when the dialog yields no file name or writing fails; the dialog call sits
        /// outside the try, so its exceptions propagate.
        /// </summary>
        public static bool Export<T>(string name, IList<T> list, string include = "", string exclude = "", string defaultSaveFolder = null)
        {
            var dialogFileName = FileUtils.GetSaveCsvFileFromDialog(name, defaultSaveFolder);
            try
            {
                if (dialogFileName != null)
                {
                    ExportToFileName(dialogFileName, list, include, exclude);
                    return true;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(TextResources.GetText(3426, "Fehler beim speichern von {0}: {1}", dialogFileName, exception.Message), TextResources.GetText(3425, "TachoPlus"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return false;
        }

        public static void ExportToFileName<T>(string destinationFilePath, IList<T> list, string include = "", string exclude = "")
        {
            // A null path writes nothing and raises no error.
            if (destinationFilePath != null)
                GenericListExport.ToCsv(list, destinationFilePath, include, exclude);
        }

        public static void Export(string name, DataTable table, bool caption, string destinationFileName = null, string defaultSaveFolder = null)
        {
            // An explicit destination skips the dialog. Errors are reported only by message box,
            // since the method returns nothing.
            var filename = destinationFileName ?? FileUtils.GetSaveCsvFileFromDialog(name, defaultSaveFolder);
            if (filename == null)
                return;

            try
            {
                Export(table, caption, filename);
            }
            catch (Exception ex)
            {
                MessageBox.Show(TextResources.GetText(3426, "Fehler beim speichern von {0}: {1}", filename, ex.Message), TextResources.GetText(3425, "TachoPlus"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        public static void Export(DataTable table, bool caption, string destinationFileName)
        {
            // The file is overwritten, written in the system's default ANSI encoding, and flushed
            // and closed when the using block ends.
            using (var sw = new StreamWriter(destinationFileName, false, System.Text.Encoding.Default))
            {
                var writer = new ListExporter(sw);
                writer.WriteCsvBase(table, caption);
            }
        }
      
        #region Constructors

            public ListExporter(TextWriter sw)
            {
                _sw = sw;
                _bol = true;
            }

        #endregion

        #region Publische Methoden

            public bool WriteCsvBase(IList list, bool includeBaseClassMembers = false)
            {
                // An empty list writes nothing at all, not even a header.
                if (list.Count == 0)
                {
                    return false;
                }
                
                List<PropertyInfo> pi = new List<PropertyInfo>();

                BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
                // Columns come from the first item's runtime type, using public instance
                // properties declared on it plus base-class ones when asked; later items must be
                // of that type or derived from it.
                foreach (PropertyInfo p in ReflectionUtils.GetAllProperties(list[0].GetType(), bf, includeBaseClassMembers))
                {
                    pi.Add(p);
                    AddItem(p.Name);
                }

                foreach (var o in list)
                {
                    NewRow();
                    foreach (PropertyInfo p in pi)
                    {
                        try
                        {
                            AddItem(p.GetValue(o, null));
                        }
                        catch(System.Reflection.TargetInvocationException)
                        {
                            // A getter that throws still yields an empty field, keeping the row
                            // aligned with the header.
                            AddItem("");
                        }
                    }
                }

                return true;
            }

            public bool WriteCsvBase(DataTable tbl, bool caption)
            {
                foreach (DataColumn col in tbl.Columns)
                {
                    AddItem(caption == true ? col.Caption : col.ColumnName);
                }

                foreach (DataRow row in tbl.Rows)
                {
                    NewRow();
                    foreach (object ob in row.ItemArray)
                    {
                        // DBNull values print as empty fields because their string form is empty.
                        AddItem(ob);
                    }
                }

                return true;
            }
                        
            public void NewRow()
            {
                _sw.Write(_sw.NewLine);
                _bol = true;
                // Kein Komma bei Zeilenbeginn, deshalb Bol-Variabel
            }

            /// <summary>
            /// Example at line start: AddItem("a"), AddItem(5), AddItem(null) and then text x"y
            /// write "a";5;;"x""y". Null and empty strings still add a separator but no text, so
            /// the column count holds.
            /// </summary>
            public void AddItem(Object item)
            {
                if (_bol == false)
                {
                    _sw.Write(_csvSeparator);
                }

                _bol = false;

                if (item == null)
                {
                    return;
                }

                if (item.GetType() == typeof(string))
                {
                    if (item as string is string && ((string)item).Length > 0)  // Leer- und Null-Strings ohne "" ausgeben
                    {
                        _sw.Write("\"" + ((string)item).Replace("\"", "\"\"") + "\"");
                    }

                    return;
                }

                _sw.Write(Convert.ToString(item, UserDefaultCulture));
            }

            /// <summary>
            /// Read once by reflection from a non-public static CultureInfo property, so numbers
            /// and dates follow that culture rather than the thread's CurrentCulture.
            /// </summary>
            public static CultureInfo UserDefaultCulture = typeof(CultureInfo).GetProperty("UserDefaultCulture", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetProperty).GetValue(null, new object[] { }) as CultureInfo;

        #endregion
    }
}
