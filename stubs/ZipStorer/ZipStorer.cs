// Stand-in for the ZipStorer library (a single-class zip reader/writer, not served as a package here). Only the members
// 003's group export/import and 023's e-mail control call; the archive work is handed on to System.IO.Compression's
// ZipArchive. Compiled into the main assembly with 003 (see 003_ExportCommons/part.props).
using System.Collections.Generic;
using System.IO;

namespace System.IO.Compression
{
    /// <summary>An archive opened to write (Create) or to read (Open).</summary>
    public class ZipStorer : IDisposable
    {
        public enum Compression : ushort { Store = 0, Deflate = 8 }

        /// <summary>An entry of the archive's central directory.</summary>
        public class ZipFileEntry
        {
            public string FilenameInZip;
        }

        private readonly ZipArchive _archive;

        private ZipStorer(ZipArchive archive)
        {
            _archive = archive;
        }

        public static ZipStorer Create(string filename, string comment = "")
        {
            return new ZipStorer(new ZipArchive(new FileStream(filename, FileMode.Create, FileAccess.ReadWrite), ZipArchiveMode.Create));
        }

        public static ZipStorer Open(string filename, FileAccess access)
        {
            var mode = access == FileAccess.Read ? ZipArchiveMode.Read : ZipArchiveMode.Update;
            return new ZipStorer(new ZipArchive(new FileStream(filename, FileMode.Open, access == FileAccess.Read ? FileAccess.Read : FileAccess.ReadWrite), mode));
        }

        public void AddFile(Compression method, string pathname, string filenameInZip, string comment = "")
        {
            var level = method == Compression.Store ? CompressionLevel.NoCompression : CompressionLevel.Optimal;
            var entry = _archive.CreateEntry(filenameInZip.Replace('\\', '/'), level);
            entry.LastWriteTime = File.GetLastWriteTime(pathname);
            using (var source = File.OpenRead(pathname))
            using (var target = entry.Open())
            {
                source.CopyTo(target);
            }
        }

        public List<ZipFileEntry> ReadCentralDir()
        {
            var list = new List<ZipFileEntry>();
            foreach (var entry in _archive.Entries)
            {
                list.Add(new ZipFileEntry { FilenameInZip = entry.FullName });
            }
            return list;
        }

        /// <summary>Writes the entry to filename, creating its folder.</summary>
        public bool ExtractFile(ZipFileEntry zfe, string filename)
        {
            var entry = _archive.GetEntry(zfe.FilenameInZip);
            if (entry == null)
                return false;
            var folder = Path.GetDirectoryName(filename);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            using (var source = entry.Open())
            using (var target = File.Create(filename))
            {
                source.CopyTo(target);
            }
            File.SetLastWriteTime(filename, entry.LastWriteTime.DateTime);
            return true;
        }

        public void Dispose()
        {
            _archive.Dispose();
        }
    }
}
