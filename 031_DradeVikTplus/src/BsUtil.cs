/*
 * Reads and writes unsigned big-endian and packed-BCD integers of up to 4 or 8 bytes in a byte
 * array, for the field types built on IBsBuffer. Each IBsBuffer overload calls the array overload
 * at the buffer's Pos and then advances Pos by size, so successive calls consume consecutive
 * fields. The Check overloads compare the next field with an expected value and advance only on a
 * match. The uint one reports a mismatch by returning false, the ulong one by throwing.
 */
using System;

namespace DradeVik.Tplus.TachographBaseTypes {
  public static partial class BsUtil
  {
    public static uint Load(IBsBuffer b, int size)
    {
      uint val = Load(b.Buffer, b.Pos, size);
      b.Pos += size;
      return val;
    }

    /// <summary>
    /// Bytes are taken most significant first. For bytes 0x01 0x02 and size 2, val becomes 0x01,
    /// then 0x0100 + 0x02 = 258. A size of 0 returns 0. A size above 4 throws before any byte is
    /// read, since a fifth shift would push the first byte out of the uint.
    /// </summary>
    public static uint Load(byte[] buffer, int pos, int size)
    {
      if(size > 4) {
        throw new ApplicationException("outOfBound, size is: " + size + 
                                       ", max size supported is " + 4);
      }
      uint val = 0;
      for(int i = pos; i < pos+size; i++) {
        val <<= 8;
        val += buffer[i];
      }
      return val;
    }

    /// <summary>
    /// Stores the low bytes of val big-endian after zeroing the whole field. Write(0x1234, buf, 0,
    /// 2) sets buf[0] to 0x12 and buf[1] to 0x34.
    /// </summary>
    public static void Write(uint val, byte[] buffer, int pos, int size)
    {
      Array.Clear(buffer, pos, size);
      for(int i = pos + System.Math.Min(size, 4) - 1; i >= pos; i--) {
        buffer[i] = (byte)(val & 0xFF);
        val >>= 8;
      }
    }

    /// <summary>
    /// On a mismatch it returns false and the cursor stays where it was.
    /// </summary>
    public static bool Check(this IBsBuffer b, int size, uint reference)
    {
      uint val = Load(b.Buffer, b.Pos, size);
      if(val != reference) {
        return false;
      }
      b.Pos += size;
      return true;
    }

    /// <summary>
    /// Formats the value as decimal and then hex, so 258 becomes "258 (0x102)". The mismatch
    /// messages use this form.
    /// </summary>
    public static string ToXString(uint val) {
      return val.ToString() + " (0x"+val.ToString("X")+")";
    }

    public static uint BCDLoad(IBsBuffer b, int size)
    {
      uint val = BCDLoad(b.Buffer, b.Pos, size);
      b.Pos += size;
      return val;
    }

    /// <summary>
    /// Each byte holds two decimal digits, with the high nibble as the tens. Bytes 0x12 0x34 give
    /// 12, then 12*100 + 34 = 1234.
    /// </summary>
    public static uint BCDLoad(byte[] buffer, int pos, int size)
    {
      if(size > 4) {
        throw new ApplicationException("outOfBound, size is: " + size + 
                                       ", max size supported is " + 4);
      }
      uint val = 0;
      for(int i = pos; i < pos+size; i++) {
        val *= 100;
        val += (uint)((buffer[i] & 0x0F) + (((buffer[i] & 0xF0) >> 4) * 10));
      }
      return val;
    }

    public static ulong Load64(IBsBuffer b, int size)
    {
      ulong val = Load64(b.Buffer, b.Pos, size);
      b.Pos += size;
      return val;
    }

    public static ulong Load64(byte[] buffer, int pos, int size)
    {
      if(size > 8) {
        throw new ApplicationException("outOfBound, size is: " + size + 
                                       ", max size supported is " + 8);
      }
      ulong val = 0;
      for(int i = pos; i < pos+size; i++) {
        val <<= 8;
        val += buffer[i];
      }
      return val;
    }

    public static void Write(ulong val, byte[] buffer, int pos, int size)
    {
      Array.Clear(buffer, pos, size);
      for(int i = pos + System.Math.Min(size, 8) - 1; i >= pos; i--) {
        buffer[i] = (byte)(val & 0xFF);
        val >>= 8;
      }
    }

    /// <summary>
    /// Unlike the uint overload, a mismatch throws with both values in the message, and Pos is left
    /// where it was. On a match it returns the value read.
    /// </summary>
    public static ulong Check(IBsBuffer b, int size, ulong reference)
    {
      ulong val = Load64(b.Buffer, b.Pos, size);
      if(val != reference) {
        throw new ApplicationException("expected: " + ToXString(reference) + 
                                       " is:" + ToXString(val));
      }
      b.Pos += size;
      return val;
    }

    public static string ToXString(ulong val) {
      return val.ToString() + " (0x"+val.ToString("X")+")";
    }

    public static ulong BCDLoad64(IBsBuffer b, int size)
    {
      ulong val = BCDLoad64(b.Buffer, b.Pos, size);
      b.Pos += size;
      return val;
    }

    public static ulong BCDLoad64(byte[] buffer, int pos, int size)
    {
      if(size > 8) {
        throw new ApplicationException("outOfBound, size is: " + size + 
                                       ", max size supported is " + 8);
      }
      ulong val = 0;
      for(int i = pos; i < pos+size; i++) {
        val *= 100;
        val += (ulong)((buffer[i] & 0x0F) + (((buffer[i] & 0xF0) >> 4) * 10));
      }
      return val;
    }
  }
}
