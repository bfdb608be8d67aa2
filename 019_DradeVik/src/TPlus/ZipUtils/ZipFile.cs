/*
 * Packs files into a ZIP archive, extracts an archive into a folder and lists the file names an
 * archive holds, all through SharpZipLib streams. Each method opens its own streams and closes
 * them before returning, so an instance keeps no state between calls. Extraction sends every entry
 * through a path check that keeps written files inside the destination folder, and it creates any
 * needed subfolders before writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;

namespace Tplus.ZipUtils
{
    public class ZipFile
    {
        public ZipFile()
        {
            // The setting is static, so Unicode entry names apply to all SharpZipLib use in the
            // process after the first instance is created, not only to this object.
            ZipStrings.UseUnicode = true;
        }

        /// <summary>
        /// Compress File/Files
        /// </summary>
        /// <param name="zipName">Output zip name</param>
        /// <param name="files">Files</param>
        public void CompressFiles(string zipName, string[] files, string removePartialPathString = null)
        {
            ZipOutputStream zipStream = null;
            //Some variables
            FileInfo TargetPath = new FileInfo(zipName);
            try
            {
                // File.Create overwrites an existing archive of the same name.
                zipStream = new ZipOutputStream(File.Create(zipName)); //init zip stream
                // Level 9 is the strongest and slowest compression.
                zipStream.SetLevel(9);  //Set Compression Level(1~9)

                //Buffer
                byte[] buffer = new byte[4096];

                // Each file becomes one entry named either by its bare file name or, when
                // removePartialPathString is given, by the rest of its path after that prefix and
                // one separator character; e.g. prefix C:\data and file C:\data\sub\a.ddd give
                // sub\a.ddd. Only the prefix length is used, so every file is expected to start
                // with that prefix.
                foreach (string file in files)
                {
                    //Use filename as recorded filename :(
                    ZipEntry entry = new ZipEntry(String.IsNullOrEmpty(removePartialPathString) ? Path.GetFileName(file) : file.Substring(removePartialPathString.Length + 1));
                    // Entries are stamped with the time of packing, not with the file's own
                    // modification time.
                    entry.DateTime = DateTime.Now;
                    zipStream.PutNextEntry(entry);    //Next Zip Entry

                    //Compress to zip
                    using (FileStream fs = File.OpenRead(file))
                    {
                        //data init
                        int sourceBytes;
                        // read file to buffer and compress to zip

                        do
                        {
                            // The last pass reads 0 bytes and writes nothing, which ends the loop
                            // once the whole file has been copied into the current entry.
                            sourceBytes = fs.Read(buffer, 0, buffer.Length);
                            zipStream.Write(buffer, 0, sourceBytes);
                        } while (sourceBytes > 0);
                    }
                }
                //Completed write zip
                zipStream.Finish();
            }
            finally
            {
                if (zipStream != null)
                {
                    // Runs even when a source file cannot be opened, releasing the archive file;
                    // nothing deletes a partly written archive, so it stays on disk.
                    zipStream.Close();
                }
            }
        }

        /// <summary>
        /// Extract files from a .zip file.
        /// </summary>
        /// <param name="zipPath">The path to the archive.</param>
        /// <param name="destPath">The path to save the extracted files.</param>
        public void ExtractFiles(String zipPath, String destPath)
        {
            // A null or empty destination means the current working directory; resolving to a full
            // path up front gives GetEntryTargetPath a fixed prefix to compare against.
            string basePath = Path.GetFullPath(String.IsNullOrEmpty(destPath) ? "." : destPath);
            using (ZipInputStream unzipper = new ZipInputStream(File.OpenRead(zipPath)))
            {
                ZipEntry zipFile;
                // Entries are handled in archive order; an exception from the path check stops
                // extraction and leaves the files already written in place.
                while ((zipFile = unzipper.GetNextEntry()) != null)
                {
                    string targetPath = GetEntryTargetPath(basePath, zipFile.Name);
                    string fileName = Path.GetFileName(zipFile.Name);
                    // Creates the entry's folder before writing; for a directory entry such as
                    // sub/ this is the only effect, because its file name part is empty.
                    CheckCreateDestFolder(Path.GetDirectoryName(targetPath) ?? basePath);
                    if (fileName != String.Empty)
                    {
                        // File.Create overwrites a file of the same name that already exists in
                        // the destination.
                        using (FileStream unzippedFileStream = File.Create(targetPath))
                        {
                            int numSize = 2048;
                            byte[] bytes = new byte[2048];
                            while (true)
                            {
                                // Read returns data of the current entry only and 0 at its end, so
                                // this loop copies exactly one entry.
                                numSize = unzipper.Read(bytes, 0, bytes.Length);
                                if (numSize > 0)
                                {
                                    unzippedFileStream.Write(bytes, 0, numSize);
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

        /// <summary>
        /// Get file names from a .zip file.
        /// </summary>
        /// <param name="zipPath"></param>
        public List<string> GetFileNamesInZip(string zipPath)
        {
            var retVal = new List<string>();
            using (ZipInputStream unzipper = new ZipInputStream(File.OpenRead(zipPath)))
            {
                ZipEntry zipFile;
                while ((zipFile = unzipper.GetNextEntry()) != null)
                {
                    // Only the last path part is kept and directory entries are skipped, so
                    // a/x.txt and b/x.txt both yield x.txt and the list can hold duplicates.
                    string fileName = Path.GetFileName(zipFile.Name);
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        retVal.Add(fileName);
                    }
                }
            }
            return retVal;
        }

        #region "Private helper functions"

        /// <summary>
        /// Resolve the full target path of a zip entry below the destination folder
        /// </summary>
        /// <param name="basePath">Full path of the destination folder</param>
        /// <param name="entryName">Name of the zip entry</param>
        private static string GetEntryTargetPath(string basePath, string entryName)
        {
            string separator = Path.DirectorySeparatorChar.ToString();
            // The trailing separator keeps a sibling folder such as C:\output from passing the
            // prefix test as if it were inside C:\out.
            string baseDir = basePath.EndsWith(separator) ? basePath : basePath + separator;
            string target = Path.GetFullPath(Path.Combine(baseDir, entryName));
            // The second test admits an entry that resolves to the destination folder itself, e.g.
            // sub/.. giving C:\out; both tests ignore case to match Windows path rules.
            if (!target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase)
                && !String.Equals(target + separator, baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException("Zip entry '" + entryName + "' lies outside the destination folder.");
            }
            return target;
        }

        /// <summary>
        /// Create subdirectories if not exists
        /// </summary>
        /// <param name="path"></param>
        private void CheckCreateDestFolder(String path)
        {
            // Null and empty paths are ignored; CreateDirectory also creates any missing parent
            // folders.
            if (path != null && !"".Equals(path) && !Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        #endregion
    }
}
