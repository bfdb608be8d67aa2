using System;
using System.IO;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;

namespace DradeVik.Tplus.Utils
{
  public class FileCompressor : IWorker
  {
    #region Private Fields
    /// <summary>
    /// Read size per chunk; it does not limit the size of an entry.
    /// </summary>
    const int _BUFLEN = 1024;
    #endregion

    #region Definitions
    public enum CompressionFormat {Zip};
    #endregion

    #region Public Properties
    CompressionFormat _format;
    /// <summary>
    /// Compression format used. By default it will be Zip
    /// </summary>
    public CompressionFormat Format 
    { 
      get { return _format; }
      set { _format = value; }
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Creates a FileCompressor with selected Compression Format
    /// </summary>
    /// <param name="format">Compression format to be used for compress and decompress</param>
    public FileCompressor(CompressionFormat format)
    {
      _format = format;
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Compress the passed data to the output file with the property Format
    /// </summary>
    /// <param name="outputFileInfo">Information about output file</param>
    /// <param name="entries">Data to compress. This data must be passed as Entries so
    /// it is possible to use tree directories to compress
    /// </param>
    /// <param name="overwriteIfExists">If true the method will overwrite the file if exists</param>
    public void Compress(FileInfo outputFileInfo, ZipEntryData[] entries, bool overwriteIfExists)
    {
      // With overwriteIfExists false, an existing file is opened and truncated before writing.
      if (outputFileInfo.Exists && overwriteIfExists)
          outputFileInfo.Delete();

      FileStream stream = null;
      if (outputFileInfo.Exists)
        stream = outputFileInfo.Open(FileMode.Truncate, FileAccess.Write);
      else
        stream = outputFileInfo.Create();
      // Closing the zip stream writes the central directory. It must close before the file stream
      // or the archive is incomplete. Both streams are closed even if an exception occurs partway.
      ZipOutputStream zipStream = new ZipOutputStream(stream);
      try
      {
        ZipEntry entry;
        foreach (ZipEntryData data in entries)
        {
          // data.Path becomes the entry name inside the archive and may contain "/" for folders.
          entry = new ZipEntry(data.Path);
          zipStream.PutNextEntry(entry);
          zipStream.Write(data.Data, 0, data.Data.Length);
          zipStream.CloseEntry();
        }
      }
      finally
      {
        zipStream.Close();
        stream.Close();
      }
    }

    /// <summary>
    /// Decompress the specified paths (archive internal coocoons) 
    /// from the indicated zip file
    /// </summary>
    /// <param name="paths2decompress">An array of coocoon paths (internal archive path).
    /// To select all the archive use path = *</param>
    /// <param name="compressed">Archive file to decompress</param>
    /// <param name="destinationDir">Directory to create all the decompressed archive</param>
    public void Extract(string[] paths2decompress, FileInfo compressed, DirectoryInfo destinationDir)
    {
      // create the destination directory for safety
      if (!destinationDir.Exists)
        destinationDir.Create();
      
      // Get the zip entries for the selected paths
      ZipEntry[] entries = GetZipEntries(compressed, paths2decompress);

      ZipFile zip=new ZipFile(compressed.FullName);
      Stream file=null;
      Stream stream=null;
      // The trailing separator stops a sibling folder sharing the prefix, such as "out2" against
      // "out", from passing the containment check.
      string basePath = destinationDir.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

      try
      {
        // foreach zip entry recover data and create it to the disk
        foreach (ZipEntry entry in entries)
        {
          if (entry.IsFile) // only recover files
          {
            try
            {
              FileInfo newFile = new FileInfo(Path.Combine(destinationDir.FullName, entry.Name));
              // Rejects entry names containing ".." or rooted paths that would resolve outside
              // destinationDir.
              if (!newFile.FullName.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Entry is outside the destination directory: " + entry.Name);
              if (!newFile.Directory.Exists)
                newFile.Directory.Create();
            
              stream = zip.GetInputStream(entry);
              file = new FileStream(newFile.FullName, FileMode.Create, FileAccess.Write);

              // The copy runs in chunks, so entry size does not change memory use.
              byte[] dataBuffer = new byte[_BUFLEN];
              int bytesReaded = 0;
              while ((bytesReaded = stream.Read(dataBuffer, 0, dataBuffer.Length))>0)
              {
                file.Write(dataBuffer, 0, bytesReaded);
              }
              
              file.Flush();
              file.Close();

              // Restore date/time
              newFile.CreationTime = entry.DateTime;
              // entry.DateTime is treated as local time here.
              newFile.LastWriteTime = entry.DateTime;
              newFile.LastAccessTime = entry.DateTime;
            }
            finally
            {
              // Close streams
              if (stream!=null)
                stream.Close();
              if (file!=null)
                file.Close();
            }
          }
        }
      }
      finally
      {
        zip.Close();
      }
    }

    /// <summary>
    /// Get zip entries in an specified archive for the entries paths passed
    /// </summary>
    /// <param name="compressed">Information about input compressed file</param>
    /// <param name="entriesPaths">Paths of selected zip entries</param>
    /// <returns>The data of the selected entries</returns>
    public ZipEntryData[] GetEntriesForPaths(FileInfo compressed, string[] entriesPaths)
    {
      // Get information about the requested zip entry
      ZipEntry[] entries = GetZipEntries(compressed, entriesPaths);
      // Allocate space for all the requested entries :-)
      ZipEntryData[] retValue = new ZipEntryData[entries.Length];

      // Each entry is read fully into memory before the zip is closed, because the input streams
      // stop working once the ZipFile closes.
      ZipFile zip = new ZipFile(compressed.FullName);
      ZipEntry entry = null;
      try
      {
        for (int i = 0; i < entries.Length; i++)
        {
          entry = entries[i];
          retValue[i] = new ZipEntryData(entry.Name, zip.GetInputStream(entry),
            entry.DateTime);
        }
      }
      finally
      {
        zip.Close();
      }
      return retValue; // return entries
    }

    /// <summary>
    /// Get zip entries for the selected paths in the file compressed
    /// </summary>
    /// <param name="compressed">File to search the data</param>
    /// <param name="paths2decompress">Container paths selected</param>
    /// <returns>An array of zip entries</returns>
    public ZipEntry[] GetZipEntries(FileInfo compressed, string[] paths2decompress)
    {
      // Get the list of zip entries for the selected paths
      ZipFile _zip=new ZipFile(compressed.FullName);
      ArrayList aux;
      ArrayList searched = new ArrayList();
      ZipEntry[] returned = new ZipEntry[0];

      // Browse all selected paths
      // Only supported * as wildcard at the moment
      foreach (string path in paths2decompress)
      {
        // A list to backup the matches for a selected path
        aux = new ArrayList();
        if (path.EndsWith("/*"))
        {
          // Get the subpaths
          for (int i = 0; i < _zip.Count; i++)
          {
            if (_zip[i].Name.StartsWith(path.Substring(0, path.Length - 1)))
              aux.Add(_zip[i]);
          }
        }
        else
        {
          // get exact path
          ZipEntry val=_zip.GetEntry(path);
          if (val!=null)
            aux.Add(val);
        }

        // Add new entries found
        foreach (ZipEntry val in aux)
        {
          // A path given twice, or overlapping patterns, adds the same entry more than once.
          searched.Add(val);
        }
      }
      _zip.Close();

      returned = new ZipEntry[searched.Count];
      searched.CopyTo(returned);
      return returned; 
    }
    #endregion

    #region IWorker Members

    public event Step OnStart;

    public event Step OnEnd;
    /// <summary>
    /// Returns null so the external worker creator has to set it
    /// </summary>
    public string Name
    {
      // Returns null so the external worker creator has to set the name.
      get { return null; }
    }

    public event Step OnStep;
    #endregion
  }
}
