/*
 * Fixed-width unsigned integer fields of 1, 2, 3, 4, 5 and 8 bytes, each read big-endian from an
 * IBsBuffer at its Pos and then advancing Pos by SIZE. The constructors that take a reference also
 * check the field against an expected value and throw on a mismatch, leaving Pos unmoved. Each
 * type exposes its value through an implicit conversion, as plain decimal through ToCSV, and as
 * decimal plus hex through ToString.
 */
using System;

namespace DradeVik.Tplus.TachographBaseTypes {

	public partial struct INTEGER_U8 {
	  public const int SIZE = 1;

		private readonly byte val;
    /// <summary>
    /// Reads the byte directly rather than through BsUtil.Load, so it must advance Pos itself.
    /// </summary>
    public INTEGER_U8(IBsBuffer b) {
		  val = b.Buffer[b.Pos];
			b.Pos += SIZE;
		}
	  public INTEGER_U8(IBsBuffer b, byte reference) {
		  val = b.Buffer[b.Pos];
			if(val != reference) {
				throw new ApplicationException("expected: " + BsUtil.ToXString(reference) + 
					" is:" + BsUtil.ToXString(val));
      }
			b.Pos += SIZE;
		}

    public string ToCSV()
    {
      return val.ToString();
    }

    /// <summary>
    /// Returns a new one-byte array on each call, so changing it does not affect the field.
    /// </summary>
    public byte[] Native
    {
      get
      {
        byte[]  tmp = new byte[SIZE];
        tmp[0] = val;
        return tmp;
      }
    }

    public override string ToString()
		{
			return BsUtil.ToXString(val);
		}
    
		public static implicit operator byte(INTEGER_U8 bsval)
		{
			return bsval.val;
		}
	}

	public partial struct INTEGER_U16 {
	  public const int SIZE = 2;

		private readonly ushort val;
	  public INTEGER_U16(IBsBuffer b) {
			val = (ushort)BsUtil.Load(b, SIZE);
		}
	  public INTEGER_U16(IBsBuffer b, ushort reference) {
			// The ushort reference widens to uint, which picks the bool Check overload. On a
			// mismatch Pos has not moved, so the Load here re-reads the same two bytes for the
			// exception.
			val = BsUtil.Check(b, SIZE, reference) ? reference : throw BsUtil.Mismatch(reference, BsUtil.Load(b.Buffer, b.Pos, SIZE));
		}

    public string ToCSV()
    {
      return val.ToString();
    }

    public override string ToString()
		{
			return BsUtil.ToXString(val);
		}
		public static implicit operator ushort(INTEGER_U16 bsval)
		{
			return bsval.val;
		}
	}

	public partial struct INTEGER_U24 {
	  public const int SIZE = 3;
		
    private readonly uint val;
	  /// <summary>
	  /// Three bytes 0x01 0x00 0x00 give 65536. The top byte of val always stays zero.
	  /// </summary>
	  public INTEGER_U24(IBsBuffer b) {
			val = BsUtil.Load(b, SIZE);
		}
	  public INTEGER_U24(IBsBuffer b, uint reference) {
			val = BsUtil.Check(b, SIZE, reference) ? reference : throw BsUtil.Mismatch(reference, BsUtil.Load(b.Buffer, b.Pos, SIZE));
		}
    public string ToCSV()
    {
      return val.ToString();
    }
    public override string ToString()
		{
			return BsUtil.ToXString(val);
		}
		public static implicit operator uint(INTEGER_U24 bsval)
		{
			return bsval.val;
		}
	}

	public partial struct INTEGER_U32 {
	  public const int SIZE = 4;
		
    private readonly uint val;
	  public INTEGER_U32(IBsBuffer b) {
			val = BsUtil.Load(b, SIZE);
		}
	  public INTEGER_U32(IBsBuffer b, uint reference) {
			val = BsUtil.Check(b, SIZE, reference) ? reference : throw BsUtil.Mismatch(reference, BsUtil.Load(b.Buffer, b.Pos, SIZE));
		}
    public string ToCSV()
    {
      return val.ToString();
    }
    public override string ToString()
		{
			return BsUtil.ToXString(val);
		}
		public static implicit operator uint(INTEGER_U32 bsval)
		{
			return bsval.val;
		}
	}

	public struct INTEGER_U40 {
	  public const int SIZE = 5;
		
    private readonly ulong val;
	  public INTEGER_U40(IBsBuffer b) {
			val = BsUtil.Load64(b, SIZE);
		}
	  /// <summary>
	  /// A ulong reference selects the Check overload that throws on a mismatch and returns the
	  /// value read, so no explicit throw is needed here.
	  /// </summary>
	  public INTEGER_U40(IBsBuffer b, ulong reference) {
			val = BsUtil.Check(b, SIZE, reference);
		}
    public string ToCSV()
    {
      return val.ToString();
    }
    public override string ToString()
		{
			return BsUtil.ToXString(val);
		}
		public static implicit operator ulong(INTEGER_U40 bsval)
		{
			return bsval.val;
		}
	}

	/// <summary>
	/// CompareTo compares the raw unsigned values. It throws ArgumentException for any other
	/// argument, null included.
	/// </summary>
	public struct INTEGER_U64 : IComparable {
	  public const int SIZE = 8;
		
    private readonly ulong val;
	  public INTEGER_U64(IBsBuffer b) {
			val = BsUtil.Load64(b, SIZE);
		}
	  public INTEGER_U64(IBsBuffer b, ulong reference) {
			val = BsUtil.Check(b, SIZE, reference);
		}
    /// <summary>
    /// Compares to another IBsBuffer based supposing that both
    /// are INTEGER_U64
    /// </summary>
    /// <param name="obj">It should be a INTEGER_U64</param>
    /// <returns>Comparison result of both values</returns>
    public int CompareTo(object obj)
    {
      // If object is a INTEGER_U64
      if (obj is INTEGER_U64)
      {
        // Cast the object
        INTEGER_U64 val2=(INTEGER_U64)obj;
        // Return comparision
        return val.CompareTo(val2.val);
      }
      else
        throw new ArgumentException("object is not a INTEGER_U64");
    }
    
    public string ToCSV()
    {
      return val.ToString();
    }
    public override string ToString()
		{
			return BsUtil.ToXString(val);
		}
		public static implicit operator ulong(INTEGER_U64 bsval)
		{
			return bsval.val;
		}
	}
}
