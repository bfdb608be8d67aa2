using System;
using System.IO;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;

namespace DradeVik.Tplus
{
  public class FileCompressor : IWorker
  {
    private const int _BUFLEN = 1024;  // BufferSize

    #region Attributes

    public enum CompressionFormat { Zip };

    private FileCompressor.CompressionFormat _format;

    public FileCompressor.CompressionFormat Format
    {
      get { return _format; }
      set { _format = value; }
    }

    public FileCompressor(FileCompressor.CompressionFormat format)
    {
      this._format = format;
    }

    #endregion Attributes

    #region IWorker interface

    public event Step OnStart;

    public event Step OnEnd;

    public event Step OnStep;

    public string Name { get { return null; } }

    #endregion IWorker interface

    #region Compress

    public void Compress(FileInfo outputFileInfo, ZipEntryData[] entries, bool overwriteIfExists)
    {
      // The file is deleted only when it exists and overwriting is requested. Otherwise an
      // existing file is opened for writing at position 0 instead of being recreated.
      if (outputFileInfo.Exists & overwriteIfExists)
        outputFileInfo.Delete();

      FileStream fsOut = null;
      if (outputFileInfo.Exists) { fsOut = outputFileInfo.OpenWrite(); fsOut.SetLength(0); }
      else fsOut = outputFileInfo.Create();

      ZipOutputStream zStream;
      // Closing zStream completes the archive and must happen before the underlying file stream is
      // closed.
      zStream = new ZipOutputStream(fsOut);
      try
      {
        // loop all entries
        foreach (ZipEntryData entry in entries)
        {
          // Each entry is written completely and closed before the next one starts, because
          // ZipOutputStream keeps only one entry open at a time. Entries are written in array order.
          ZipEntry zEntry = new ZipEntry(entry.Path);
          zStream.PutNextEntry(zEntry);
          zStream.Write(entry.Data, 0, entry.Data.Length);
          zStream.CloseEntry();
        }
      }
      finally
      {
        try
        {
          zStream.Close();
        }
        finally
        {
          fsOut.Close();
        }
      }
    }
    #endregion Compress

    /// <summary>
    /// Extracts files and directories that starts with the stated paths
    /// </summary>
    /// <param name="paths2decompress">those starting paths</param>
    /// <param name="compressed">compressed file</param>
    /// <param name="destinationDir">where to extract</param>
    public void Extract(string[] paths2decompress, FileInfo compressed, DirectoryInfo destinationDir)
    {
      // GetZipEntries opens and closes the archive on its own to filter the entries. A second
      // ZipFile is then opened to read their data.
      if (!destinationDir.Exists)
        destinationDir.Create();

      // get filtered entries from compressed file for given paths
      ZipEntry[] filteredEntries = this.GetZipEntries(compressed, paths2decompress);

      ZipFile compressedFileRef = new ZipFile(compressed.FullName);

      Stream instream = null;
      Stream sourceStream = null;

      string destRoot = destinationDir.FullName;
      // The trailing separator makes the prefix test exact. Without it, a destination C:\out would
      // also accept C:\output\file.
      if (!destRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
        destRoot += Path.DirectorySeparatorChar;

      try
      {
        FileInfo destFile;

        foreach (ZipEntry entry in filteredEntries)
        {
          if (entry.IsFile) // copy files
          {
            // Only file entries are written. Directory entries are skipped, and their folders are
            // created only when a file inside them is extracted.
            destFile = new FileInfo(Path.Combine(destinationDir.FullName, entry.Name));
            // FileInfo resolves segments such as "..", so an entry whose full path falls outside
            // destinationDir is skipped without error.
            if (!destFile.FullName.StartsWith(destRoot, StringComparison.OrdinalIgnoreCase))
              continue;

            try
            {
              if (!destFile.Directory.Exists)
                destFile.Directory.Create();

              sourceStream = compressedFileRef.GetInputStream(entry);
              // FileMode.Create overwrites an existing file of the same name. The data is copied
              // in 1 KB chunks.
              instream = new FileStream(destFile.FullName, FileMode.Create, FileAccess.Write);

              byte[] buf = new byte[_BUFLEN];
              int bufferLen;

              while ((bufferLen = sourceStream.Read(buf, 0, buf.Length)) > 0)
              {
                instream.Write(buf, 0, bufferLen);
              }

              // finallise
              instream.Flush();
              instream.Close();

              // restore timestamps: creationTime, lastWriteTime, lastAccessTime
              destFile.CreationTime = entry.DateTime;
              destFile.LastWriteTime = entry.DateTime;
              destFile.LastAccessTime = entry.DateTime;
            }
            finally
            {
              // The streams are closed even if copying fails. Closing an already closed stream
              // again is allowed, which matters because both variables live outside the loop.
              if (sourceStream != null)
                sourceStream.Close();
              if (instream != null)
                instream.Close();
            }
          }

        }
      }
      finally
      {
        // The archive is closed even when an entry fails, and any remaining entries are then not
        // extracted.
        compressedFileRef.Close();
      }
    }

    public ZipEntryData[] GetEntriesForPaths(FileInfo compressed, string[] entriesPaths)
    {
      // The entries come from a ZipFile that GetZipEntries has already closed. Here they are only
      // used to read from the new ZipFile opened below.
      ZipEntry[] entries = this.GetZipEntries(compressed, entriesPaths);
      ZipEntryData[] entriesData = new ZipEntryData[entries.Length];

      ZipFile compressedFileRef = new ZipFile(compressed.FullName);
      ZipEntry entry = null;
      try
      {
        for (int i = 0; i < entries.Length; i++)
        {
          entry = entries[i];
          // The stream constructor copies the whole entry into memory, so the data stays usable
          // after the archive is closed in the finally block.
          entriesData[i] = new ZipEntryData(entry.Name, compressedFileRef.GetInputStream(entry), entry.DateTime);
        }
      }
      finally
      {
        compressedFileRef.Close();
      }
      return entriesData;
    }

    public ZipEntry[] GetZipEntries(FileInfo compressed, string[] paths2decompress)
    {
      ZipFile compressedFileRef = new ZipFile(compressed.FullName);
      ArrayList al;
      ArrayList entriesAL = new ArrayList();
      // Stays empty when no path matches or paths2decompress is empty.
      ZipEntry[] entries = new ZipEntry[0];

      // preprocess paths2decompress
      // filter entries if path ends with /*
      foreach (string path in paths2decompress)
      {
        al = new ArrayList();
        if (path.EndsWith("/*"))  // "path/to/data/*"
        {
          for (int i = 0; i < compressedFileRef.Count; i++)
          {
            if (compressedFileRef[i].Name.StartsWith(path.Substring(0, path.Length - 1)))
              al.Add(compressedFileRef[i]);
          }
        }
        else
        {
          // Without the wildcard the path must match an entry name exactly. Missing names are
          // skipped without error.
          ZipEntry entry = compressedFileRef.GetEntry(path);
          if (entry != null)
            al.Add(entry);
        }

        foreach (ZipEntry entry in al)
        {
          // Matches are appended path by path in the given order, so a name matched by two
          // patterns appears twice and is processed twice.
          entriesAL.Add(entry);
        }
      }

      // store
      compressedFileRef.Close();
      entries = new ZipEntry[entriesAL.Count];
      entriesAL.CopyTo(entries);

      return entries;
    }

  }

  /// <summary>
  /// Value type holding an archive path, an entry time and a byte array. Copies of the struct share
  /// the same array, so changes to the contents of Data through one copy are seen by all copies.
  /// </summary>
  public struct ZipEntryData
  {
    private const int _BUFLEN = 1024;  // BufferSize

    public string Path;
    private byte[] _data;
    private DateTime _date;

    /// <summary>
    /// Builds a new signed copy on every access. Values above 127 wrap to negative numbers, so 200
    /// becomes -56.
    /// </summary>
    public sbyte[] SData
    {
      get
      {
        return Convert(_data);
      }
    }

    public byte[] Data
    {
      get
      {
        return _data;
      }

    }
    public DateTime DateTime { get { return _date; } }

    /// <summary>
    /// Reads the complete Stream into memory and sets it's data.
    /// The original Stream can be used afterwards.
    /// </summary>
    /// <param name="path"></param>
    /// <param name="stream"></param>
    /// <param name="entryDate"></param>
    public ZipEntryData(string path, Stream stream, DateTime entryDate)
        : this(path, entryDate)
    {
      if (!stream.CanRead)
        throw new ArgumentException("not readable stream");
      // The check is for the exact type: only a plain MemoryStream is used directly. Subclasses
      // and all other streams are copied chunk by chunk.
      bool disposeNecessary = true;
      MemoryStream ms = new MemoryStream();
      if (stream.GetType() == typeof(MemoryStream))
      {
        // no need to copy and read
        ms = (MemoryStream)stream;
        disposeNecessary = false;
      }
      else
      {
        ms = new MemoryStream();
        byte[] buf = new byte[_BUFLEN];
        int bufferLen;
        // Reading starts at the stream's current position and consumes it to the end.
        while ((bufferLen = stream.Read(buf, 0, buf.Length)) > 0)
        {
          ms.Write(buf, 0, bufferLen);
        }
        ms.Flush();
      }

      // ToArray copies only the content, starting at its beginning, whatever the stream's Position.
      _data = ms.ToArray();
      if (disposeNecessary)
      {
        // only dispose a newly created MemoryStream, not the stream supplied
        ms.Close();
      }
    }

    public ZipEntryData(string path, FileInfo file, DateTime entryDate)
        : this(path, entryDate)
    {
      byte[] buffer = new byte[_BUFLEN];
      int bufferLen;
      MemoryStream ms = new MemoryStream();

      // FileMode.Open requires the file to exist. The default sharing lets others read the file
      // while it is open here, but not write to it.
      FileStream reader = new FileStream(file.FullName, FileMode.Open, FileAccess.Read);
      while ((bufferLen = reader.Read(buffer, 0, buffer.Length)) > 0)
      {
        ms.Write(buffer, 0, bufferLen);
      }
      reader.Close();
      _data = ms.ToArray();
      ms.Close();
    }

    public ZipEntryData(string path, byte[] data, DateTime entryDate)
        : this(path, entryDate)
    {
      Path = path;
      _data = data;
    }

    /// <summary>
    /// Shared base for the public constructors. A struct constructor must assign every field, so
    /// _data stays null until the caller fills it.
    /// </summary>
    private ZipEntryData(string path, DateTime entryDate)
    {
      Path = path;
      _data = null;
      _date = entryDate;
    }

    private sbyte[] Convert(byte[] data)
    {
      sbyte[] dataCopy = new sbyte[data.Length];
      for (int i = 0; i < data.Length; i++)
      {
        dataCopy[i] = (sbyte)data[i];
      }
      return dataCopy;
    }
  }
}
