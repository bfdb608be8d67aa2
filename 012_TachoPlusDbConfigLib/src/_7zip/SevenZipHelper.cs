/*
 * Extracts 7-Zip archives by writing the bundled 7za.exe and its two DLLs from embedded resources
 * into a folder, then running the executable as a hidden process. UncompressToTempPath uses one
 * temporary folder both for the executables and as the extraction target, so the extracted files
 * sit beside them. Resource files are written only when missing, so later calls reuse them.
 */
using System;
using System.Linq;
using DradeVik.Tplus.Utils;
using System.Reflection;
using System.IO;

namespace TachoPlus.DbConfigLib._7zip
{
    public static class SevenZipHelper
    {
        public static string UncompressToTempPath(string sevenZipFilePath)
        {
            string output = FileUtils.GetLocalTemporaryPath("TachoplusAddon");
            if (!ExtractFile(output, sevenZipFilePath, output))
            {
                throw new IOException("The archiver could not be started to extract " + sevenZipFilePath);
            }
            return output;
        }

        /// <summary>
        /// The resource copy runs outside the try, so its errors propagate. Only an error while
        /// starting or waiting on the process yields false, and the exit code is not read.
        /// </summary>
        public static bool ExtractFile(string pathToExe, string sourceArchive, string destination)
        {
           CreateExecutableFiles(pathToExe);
           string zPath = System.IO.Path.Combine(pathToExe, "7za.exe");
            try
            {
                System.Diagnostics.ProcessStartInfo pro = new System.Diagnostics.ProcessStartInfo();
                pro.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                pro.FileName = zPath;
                // This produces a command such as x "a.7z" -y -o"C:\t". The -y switch answers yes
                // to prompts, and -o takes its folder with no space. Quotes inside the paths are
                // stripped so they cannot break the quoting.
                pro.Arguments = "x \"" + StripQuotes(sourceArchive) + "\" -y -o" + "\"" + StripQuotes(destination) + "\"";
                using (System.Diagnostics.Process x = System.Diagnostics.Process.Start(pro))
                {
                    // This blocks until 7za exits, so the files are extracted before the method
                    // returns.
                    x.WaitForExit();
                }
                return true;
            }
            catch (System.Exception Ex)
            {
                return false;
            }
        }

        private static string StripQuotes(string value)
        {
            return value == null ? value : value.Replace("\"", string.Empty);
        }

        private static void CreateExecutableFiles(string path)
        {
            CopyResourceToFile("7za.dll", path);
            CopyResourceToFile("7za.exe", path);
            CopyResourceToFile("7zxa.dll", path);
        }

        private static void CopyResourceToFile(string fileName, string destinationPath)
        {
            string[] manifestFiles = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            string resourceName = null;

            // The first manifest name containing fileName is used. If none matches, resourceName
            // stays null and GetManifestResourceStream throws.
            foreach (var x in manifestFiles)
            {
                if (x.Contains(fileName))
                {
                    resourceName = x; break;
                }
            }

            string writePath = System.IO.Path.Combine(destinationPath, fileName);
            // A file that already exists is kept without checking its content.
            if (!File.Exists(writePath))
            {
                using (Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                {
                    var outputStream = File.Open(writePath, FileMode.CreateNew, FileAccess.Write, FileShare.Read);
                    try
                    {


                    BinaryWriter w = new BinaryWriter(outputStream);

                    // The whole resource is read into one buffer of its full length. The loop
                    // repeats because a single Read may return fewer bytes.
                    int length = (int)resourceStream.Length;
                    byte[] buffer = new byte[length];
                    int nRead = 0, read;

                    while ((read = resourceStream.Read(buffer, nRead, length - nRead)) > 0)
                    {
                        w.Write(buffer, nRead, read);
                        nRead += read;
                    }

                    resourceStream.Close();
                    w.Close();
                    outputStream.Close();
                    }
                    catch
                    {
                        outputStream.Close();
                        // The partial file is removed so the Exists check cannot later accept a
                        // truncated copy.
                        File.Delete(writePath);
                        throw;
                    }
                }
            }
        }
    }
}
