/*
 * Wraps SharpZipLib to pack a list of files into one flat zip archive and to unpack an archive
 * into a destination folder. The constructor sets the library-wide default code page to 850, which
 * affects every zip operation in the process, not only this instance. During extraction, each
 * entry path goes through GetEntryTargetPath, which rejects paths that resolve outside the
 * destination. CheckCreateDestFolder creates the destination folder when it is missing.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;

namespace Tplus.ZipUtils
{
    public class ZipFile
    {
        public ZipFile()
        {
            ZipConstants.DefaultCodePage = 850;
        }

        /// <summary>
        /// Erstellt die Zip-Datei
        /// </summary>
        /// <param name="zipName">Name der Zip Datei</param>
        /// <param name="files">Array mit Pathes und Files, welche in die Zip-Datei gepackt werden sollen.</param>
        public void CompressFiles(string zipName, string[] files)
        {
            ZipOutputStream s = null;
            
            try
            {
                s = new ZipOutputStream(File.Create(zipName));
                s.SetLevel(9); // 0 - store only to 9 - means best compression

                byte[] buffer = new byte[4096];
                foreach (string file in files)
                {
                    // Only the file name is stored, so same-named files from different folders
                    // produce duplicate entry names.
                    ZipEntry entry = new ZipEntry(Path.GetFileName(file));

                    entry.DateTime = DateTime.Now;

                    s.PutNextEntry(entry);
                    int count = 0;
                    FileStream f = File.OpenRead(file);
                    try
                    {
                        
                        // The last Read returns 0, and writing zero bytes is harmless; the loop
                        // then ends.
                        do
                        {
                            count = f.Read(buffer, 0, buffer.Length);
                            s.Write(buffer, 0, count);
                        }
                        while (count > 0);
                    }
                    finally
                    {
                        if (f != null)
                            f.Dispose();
                    }
                }

                // Finish writes the archive trailer before the stream is closed in the finally
                // block.
                s.Finish();
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
                
            }
        }

        public void ExtractFiles(string zipPath, string destPath)
        {
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipPath)))
            {
                ZipEntry entry;
                while ((entry = s.GetNextEntry()) != null)
                {

                    string directoryName = Path.GetDirectoryName(entry.Name);
                    string fileName = Path.GetFileName(entry.Name);

                    // create directory
                    if (directoryName.Length > 0)
                    {
                        // A null destPath is treated as empty, which resolves to the current
                        // directory.
                        Directory.CreateDirectory(GetEntryTargetPath(destPath ?? "", directoryName));
                    }

                    // Runs once per entry but only creates destPath when it is non-empty and
                    // missing.
                    CheckCreateDestFolder(destPath);
                    
                    // Directory entries have an empty file name, so no file is written for them.
                    if (fileName != String.Empty)
                    {
                        using (FileStream streamWriter = File.Create(GetEntryTargetPath(destPath ?? "", entry.Name)))
                        {
                            int size = 2048;
                            byte[] data = new byte[2048];

                            while (true)
                            {
                                // Read returns bytes of the current entry only, and 0 at the end
                                // of that entry.
                                size = s.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }

                        }
                    }
                }
            }
        }

        private static string GetEntryTargetPath(string basePath, string entryPath)
        {
            string combined = Path.Combine(basePath, entryPath);
            // Trailing separators are trimmed so the prefix test compares like with like. Example:
            // base C:\out with entry ..\x.txt resolves to C:\x.txt, which neither equals C:\out
            // nor starts with C:\out\, so a ZipException is thrown.
            string baseFull = Path.GetFullPath(basePath.Length == 0 ? "." : basePath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string targetFull = Path.GetFullPath(combined)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            // Appending the separator keeps a sibling folder such as C:\output from counting as
            // inside C:\out; case is ignored in the comparison.
            if (!targetFull.Equals(baseFull, StringComparison.OrdinalIgnoreCase)
                && !targetFull.StartsWith(baseFull + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                throw new ZipException("Zip entry lies outside the destination folder: " + entryPath);
            }

            // The combined path is returned, not the normalized full path used for the check.
            return combined;
        }

        private void CheckCreateDestFolder(string path)
        {
            // A null or empty path means no folder is created.
            if (path != null)
            if ((!path.Equals("")) && (!Directory.Exists(path)))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
