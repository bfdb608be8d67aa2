/*
 * Members of the INTEGER_Uxx primitives that came after the 1.0.2 snapshot: Size (the same as SIZE),
 * values made in code rather than read (e.g. a count that Gen1 data does not carry, an odometer to
 * put in a list), and the non-throwing Check that reads a value only when it is the one expected.
 */
namespace DradeVik.Tplus.TachographBaseTypes
{
    public partial struct INTEGER_U8
    {
        public const int Size = SIZE;
    }

    public partial struct INTEGER_U16
    {
        public const int Size = SIZE;

        public INTEGER_U16(ushort value)
        {
            val = value;
        }

        /// <summary>
        /// Reads the value into result and moves the cursor only when it equals reference; otherwise
        /// result holds the value found, the cursor stays and the answer is false.
        /// </summary>
        public static bool Check(IBsBuffer b, ushort reference, out INTEGER_U16 result)
        {
            result = new INTEGER_U16((ushort)BsUtil.Load(b.Buffer, b.Pos, SIZE));
            if (result.val != reference)
            {
                return false;
            }
            b.Pos += SIZE;
            return true;
        }
    }

    public partial struct INTEGER_U24
    {
        public const int Size = SIZE;

        /// <summary>
        /// Only the low three bytes count, as when read.
        /// </summary>
        public INTEGER_U24(uint value)
        {
            val = value & 0xFFFFFF;
        }
    }

    public partial struct INTEGER_U32
    {
        public const int Size = SIZE;

        public INTEGER_U32(uint value)
        {
            val = value;
        }
    }
}
