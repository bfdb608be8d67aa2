using System;

namespace DradeVik.Tplus {
  /// <summary>
  /// A view over a shared byte buffer: Start and Length mark this item's slice, and Pos is a cursor
  /// that only the constructors advance.
  /// </summary>
  public class BsBufferItem: IBsBuffer
  {
    byte[] buffer;
    public byte[] Buffer {
      get {
        return buffer;
      }
    }

    int pos = 0;
    public int Pos {
      get {
        return pos;
      }
      set {
        pos = value;
      }
    }

    int start = 0;
    int length = 0;

    public BsBufferItem(IBsBuffer b)
    {
      BsBufferInit(b, 0);
    }
    public BsBufferItem(IBsBuffer b, int size) {
      BsBufferInit(b, size);
    }

    /// <summary>
    /// Takes the parent's current position as Start and moves the parent's cursor past len bytes,
    /// so items built in order read consecutive fields.
    /// </summary>
    private void BsBufferInit(IBsBuffer b, int len) {
      buffer = b.Buffer;
      pos = b.Pos;
      start = pos;
      length = len;
      /* check there is no overflow, throws an exception if */
      if(pos + length > 0) {
        // Touching the last byte makes an out-of-range size throw IndexOutOfRangeException before
        // the parent cursor is moved.
        byte dummy = buffer[pos+length-1];
      }
      b.Pos += length;
    }

    public BsBufferItem(byte[] buffer)
    {
      this.buffer = buffer;
      pos = 0;
      start = 0;
      length = 0;
    }

    /// <summary>
    /// endpos is exclusive, e.g. start 10 and endpos 14 give length 4.
    /// </summary>
    public void SetEndPos(int endpos) {
      length = endpos - start;
      /* check there is no overflow, throws */
      byte dummy = buffer[start + length - 1];
    }
    
    public int Start {
      get { return start; }
    }

    public int Length {
      get { return length; }
    }

    public override string ToString()
    {
      // Long items show the first 10 and the last 5 bytes, e.g. a 20-byte item shows bytes 0-9,
      // then "...", then bytes 15-19.
      if(length > 15) {
        return
          BitConverter.ToString(buffer, start, 10) +
          "..." + 
          BitConverter.ToString(buffer, start+length-5, 5);
      } 
      else {
        return BitConverter.ToString(buffer, start, length);
      }
    }
    
    /// <summary>
    /// ToCSV method exported by default. Converts binary data to Base64 coding.
    /// Derived classed might redefine it to customized coding
    /// </summary>
    /// <returns>Binary coding to Base64</returns>
    public virtual string ToCSV()
    {
      return Convert.ToBase64String(buffer, start, length);
    }

    /// <summary>
    /// Reads data from buffer and returns byte array.
    /// Does not care about Pos property.
    /// </summary>
    /// <returns>Native binary data</returns>
    public byte[] Native
    {
      // Returns a fresh copy each time, so changes to the result do not reach the shared buffer.
      get
      {
        byte[]  tmp = new byte[this.Length];
        Array.Copy(this.buffer,this.start,tmp,0,this.Length);
        return tmp;
      }
    }

    public static implicit operator string (BsBufferItem bsval)
    {
      return bsval.ToString();
    }

    public static implicit operator byte[] (BsBufferItem bsval)
    {
      return bsval.Native;
    }

  }
}
