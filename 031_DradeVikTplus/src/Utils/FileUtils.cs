/*
 * File helpers shared by the import, export, telematics and e-mail code. Downloaded or unpacked
 * files are written under names made safe for a file system, with the date the source gives them;
 * temporary work goes into named folders under the user's temp path; CSV exports ask for their
 * target in a save dialog. File names are checked against the characters Windows refuses, also
 * where the running system would allow more, so that names made here stay valid on Windows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DradeVik.Tplus.Utils
{
    public static class FileUtils
    {
        /// <summary>
        /// The characters Windows does not allow in a file name (control characters, " &lt; &gt; | : * ? \ /),
        /// together with those the running system refuses.
        /// </summary>
        private static readonly char[] _invalidFileNameChars = Path.GetInvalidFileNameChars()
            .Concat(Enumerable.Range(0, 32).Select(i => (char)i))
            .Concat("\"<>|:*?\\/")
            .Distinct()
            .ToArray();

        /// <summary>
        /// The earliest time a file system entry can carry (1601-01-01, the start of Windows file times).
        /// </summary>
        private static readonly DateTime _earliestFileTime = DateTime.FromFileTimeUtc(0);

        /// <summary>
        /// Writes content to fileName in directory, replacing a file of that name, and gives the file
        /// fileDate as its creation and last write time. Without a date, or with one no file can carry
        /// (such as DateTime.MinValue from a failed parse), the file keeps the time of writing.
        /// Returns the full path of the file.
        /// </summary>
        public static string SaveFile(byte[] content, string fileName, DateTime? fileDate, DirectoryInfo directory)
        {
            string path = Path.Combine(directory.FullName, fileName);
            File.WriteAllBytes(path, content);

            if (fileDate.HasValue && fileDate.Value > _earliestFileTime)
            {
                File.SetCreationTime(path, fileDate.Value);
                File.SetLastWriteTime(path, fileDate.Value);
            }

            return path;
        }

        /// <summary>
        /// Replaces every character that is not allowed in a file name by replacement, for example
        /// GetSafeFilename("AB:12/3", "_") gives "AB_12_3". Null stays null.
        /// </summary>
        public static string GetSafeFilename(string fileName, string replacement)
        {
            if (fileName == null)
                return null;

            var result = new System.Text.StringBuilder(fileName.Length);
            foreach (char c in fileName)
            {
                if (Array.IndexOf(_invalidFileNameChars, c) >= 0)
                    result.Append(replacement);
                else
                    result.Append(c);
            }

            return result.ToString();
        }

        /// <summary>
        /// Makes the file name part of path valid (characters not allowed become "_"); the folder
        /// part before the last separator is left as it is. "Export 18-12-26 12:10.csv" gives
        /// "Export 18-12-26 12_10.csv".
        /// </summary>
        public static string AdjustPath(string path)
        {
            GetFileName(path, out string folder, out string fileName);
            return path.Substring(0, path.Length - fileName.Length) + GetSafeFilename(fileName, "_");
        }

        /// <summary>
        /// Splits path at its last "\" or "/" into the folder part (without the separator, empty when
        /// there is none) and the file name. Zip entry names such as "DDD/C_1.DDD" give "DDD" and "C_1.DDD".
        /// </summary>
        public static void GetFileName(string path, out string pathTo, out string fileName)
        {
            int index = path.LastIndexOfAny(new[] { '\\', '/' });
            pathTo = index < 0 ? string.Empty : path.Substring(0, index);
            fileName = path.Substring(index + 1);
        }

        /// <summary>
        /// Returns the folder folderName under the user's temporary path, creating it when it is
        /// missing. The same name always gives the same folder, so files written there replace
        /// earlier ones of the same name.
        /// </summary>
        public static string GetLocalTemporaryPath(string folderName)
        {
            string path = Path.Combine(Path.GetTempPath(), folderName);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The sum of the sizes of the given files in bytes; a missing file throws FileNotFoundException.
        /// </summary>
        public static long GetFileListTotalSize(IEnumerable<string> files)
        {
            return files.Sum(file => new FileInfo(file).Length);
        }

        /// <summary>
        /// Asks for a CSV file to write, suggesting name (made safe, with ".csv") in defaultSaveFolder
        /// when one is given. Returns the chosen path, or null when the dialog is cancelled.
        /// </summary>
        public static string GetSaveCsvFileFromDialog(string name, string defaultSaveFolder = null)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "Comma Separated Value (*.CSV)|*.csv";
                dialog.DefaultExt = "csv";
                dialog.AddExtension = true;
                dialog.FileName = GetSafeFilename(name ?? string.Empty, "_") + ".csv";
                if (!string.IsNullOrEmpty(defaultSaveFolder))
                    dialog.InitialDirectory = defaultSaveFolder;

                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
