/*
 * Folder helpers for unpacked add-ons and group export/import archives: listing a whole folder
 * tree, the path of one folder relative to another (for zip entry names), and deleting a tree
 * that may hold read-only files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DradeVik.Tplus.Utils
{
    public static class DirectoryUtils
    {
        /// <summary>
        /// Deletes path with all its files and subfolders. Read-only files (as unpacked archives
        /// often leave them) are made writable first, which Directory.Delete alone does not do.
        /// A missing folder is not an error.
        /// </summary>
        public static void RecursiveDelete(string path)
        {
            if (!Directory.Exists(path))
                return;

            foreach (string file in Directory.GetFiles(path))
            {
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }

            foreach (string folder in Directory.GetDirectories(path))
            {
                RecursiveDelete(folder);
            }

            Directory.Delete(path, false);
        }

        /// <summary>
        /// The full paths of all files matching searchPattern in path and all its subfolders; with a
        /// filter, only the files it accepts.
        /// </summary>
        public static IEnumerable<string> GetAllFiles(string path, string searchPattern, Func<FileInfo, bool> filter = null)
        {
            IEnumerable<FileInfo> files = new DirectoryInfo(path).GetFiles(searchPattern, SearchOption.AllDirectories);
            if (filter != null)
                files = files.Where(filter);

            return files.Select(file => file.FullName).ToList();
        }

        /// <summary>
        /// The path of toPath relative to the folder fromPath: "DDD" for fromPath\DDD, "..\x" for a
        /// sibling folder x, an empty string for fromPath itself. Paths without a common root (other
        /// drives) give toPath as a full path.
        /// </summary>
        public static string MakeRelativePath(string fromPath, string toPath)
        {
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            string fullTo = Path.GetFullPath(toPath).TrimEnd(separators);
            string[] fromParts = Path.GetFullPath(fromPath).TrimEnd(separators).Split(separators);
            string[] toParts = fullTo.Split(separators);

            int common = 0;
            while (common < fromParts.Length && common < toParts.Length
                   && string.Equals(fromParts[common], toParts[common], StringComparison.OrdinalIgnoreCase))
            {
                common++;
            }

            if (common == 0)
                return fullTo;

            IEnumerable<string> parts = Enumerable.Repeat("..", fromParts.Length - common).Concat(toParts.Skip(common));
            return string.Join(Path.DirectorySeparatorChar.ToString(), parts);
        }
    }
}
