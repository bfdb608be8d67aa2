/*
 * Unsigned big-endian integers of the manufacturer-specific S-blocks (STREP 11 to 1C): SIntB one byte,
 * SIntW two bytes (word), SIntD four bytes (double word). HighResolutionDistance is a total vehicle
 * distance of four bytes in steps of 5 m, as the high-resolution odometer is counted.
 */
namespace DradeVik.Tplus.TachographBaseTypes
{
    public struct SIntB
    {
        public const int SIZE = 1;

        private readonly byte val;

        public SIntB(IBsBuffer b)
        {
            val = (byte)BsUtil.Load(b, SIZE);
        }

        public override string ToString()
        {
            return val.ToString();
        }

        public static implicit operator byte(SIntB value)
        {
            return value.val;
        }
    }

    public struct SIntW
    {
        public const int SIZE = 2;

        private readonly ushort val;

        public SIntW(IBsBuffer b)
        {
            val = (ushort)BsUtil.Load(b, SIZE);
        }

        public override string ToString()
        {
            return val.ToString();
        }

        public static implicit operator ushort(SIntW value)
        {
            return value.val;
        }
    }

    public struct SIntD
    {
        public const int SIZE = 4;

        private readonly uint val;

        public SIntD(IBsBuffer b)
        {
            val = BsUtil.Load(b, SIZE);
        }

        public override string ToString()
        {
            return val.ToString();
        }

        public static implicit operator uint(SIntD value)
        {
            return value.val;
        }
    }

    public class HighResolutionDistance
    {
        public const int SIZE = 4;

        /// <summary>
        /// Metres per step of the stored value.
        /// </summary>
        public const double Resolution = 5;

        public uint Value { get; }

        public HighResolutionDistance(IBsBuffer b)
        {
            Value = BsUtil.Load(b, SIZE);
        }

        public double Kilometres => Value * Resolution / 1000;

        public override string ToString()
        {
            return Kilometres.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
