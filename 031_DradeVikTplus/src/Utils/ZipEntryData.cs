using System.IO;

namespace DradeVik.Tplus.Utils
{
  /// <summary>
  /// Very simple structure to keep a zip entry with its path and use it.
  /// This structure have two versions of data to supply data keeping independence
  /// from the running platform. This is true for byte[] and sbyte[] data.
  /// </summary>
  public struct ZipEntryData
  {
    private const int _BUFLEN = 1024;

    /// <summary>
    /// Full archive path used for the zip entry
    /// </summary>
    public string Path;

    /// <summary>
    /// Data holds the contents; SData makes a converted copy on every call.
    /// </summary>
    private byte[] _data;
    private System.DateTime _date;

    /// <summary>
    /// byte[] data converted to sbyte[]
    /// </summary>
    public sbyte[] SData
    {
      get { return Convert(this._data); }
    }

    public byte[] Data
    {
      get { return this._data; }
    }

    public System.DateTime DateTime
    {
      get { return this._date; }
    }

    /// <summary>
    /// Creates a ZipEntryData structure from an stream.
    /// </summary>
    /// <param name="path">Full path for the archive</param>
    /// <param name="stream">Stream with the data</param>
    /// <param name="entryDate">Entry date of the archive</param>
    public ZipEntryData(string path, Stream stream, System.DateTime entryDate) : this(path,entryDate)
    {
      // Must be readable
      if (!stream.CanRead)
        throw new System.ArgumentException("not readable stream");

      // Set to false when the caller's MemoryStream is used directly, so the caller's stream is
      // not closed here.
      bool dispose=true;
      MemoryStream memory=new MemoryStream();
      // Check if stream is a memory stream in order to avoid unnecessary copy
      if (stream.GetType() == typeof(System.IO.MemoryStream))
      {
        memory=(MemoryStream)stream;
        // Do not close this or it will cause problems
        dispose=false;
      }
      else
      { 
        // Copy the stream to memory
        memory = new System.IO.MemoryStream();
        byte[] buffer = new byte[_BUFLEN];
        int byteRead;
        while ((byteRead=stream.Read(buffer,0,buffer.Length))>0)
          memory.Write(buffer,0,byteRead);
        memory.Flush();
      }

      // Get the data
      // ToArray returns exactly Length bytes. For a caller's
      // MemoryStream this takes the bytes from index 0, not from its current position.
      this._data=memory.ToArray();
      
      // Close and dispose stream and memory
      if (dispose)
        memory.Close();
    }

    /// <summary>
    /// Using a file and creates a ZipEntryData structure.
    /// Internally uses a stream. This method is more readable the other
    /// suiting better for files but if isn't in a file then
    /// could be better to use the stream constructor
    /// </summary>
    /// <param name="path">Full path for the archive</param>
    /// <param name="file">File data stream</param>
    /// <param name="entryDate">Entry date of the archive</param>
    public ZipEntryData(string path, FileInfo file, System.DateTime entryDate) : this(path,entryDate)
    {
      // Copy the stream to memory
      byte[] buffer = new byte[_BUFLEN];
      int byteRead;
      MemoryStream memory= new MemoryStream();
      // FileMode.Open throws if the file is missing. A read error leaves the file handle open.
      FileStream stream=new FileStream(file.FullName,FileMode.Open,FileAccess.Read);
      while ((byteRead=stream.Read(buffer,0,buffer.Length))>0)
        memory.Write(buffer,0,byteRead);
      stream.Close();

      // Get the data
      this._data=memory.ToArray();

      // Close and dispose stream and memory
      memory.Close();
    }

    /// <summary>
    /// Create a ZipEntryData structure from a byte[]
    /// </summary>
    /// <param name="path">Full path for the archive</param>
    /// <param name="data">Data as byte[]</param>
    /// <param name="entryDate">Entry date of the archive</param>
    public ZipEntryData(string path, byte[] data, System.DateTime entryDate) : this (path, entryDate)
    {
      // Update parameters
      this.Path=path;
      this._data=data;
    }

    /// <summary>
    /// Internal constructor which creates a basic ZipEntryData,
    /// useful for sharing common code
    /// </summary>
    /// <param name="path">Path of data</param>
    /// <param name="entryDate">Entry date of the archive</param>
    private ZipEntryData(string path, System.DateTime entryDate)
    {
      this.Path=path;
      this._data=null;
      _date=entryDate;
    }

    /// <summary>
    /// Method for converting a byte[] to a sbyte[]
    /// </summary>
    /// <param name="data">Data to convert</param>
    /// <returns>Converted data</returns>
    private sbyte[] Convert(byte[] data)
    {
      sbyte[] sdata=new sbyte[data.Length];
      for (int i=0; i< data.Length; i++)
      {
        // Bytes above 127 wrap to negative values, e.g. 200 becomes -56.
        sdata[i]=(sbyte)data[i];
      }
      return sdata;
    }
  }
}
