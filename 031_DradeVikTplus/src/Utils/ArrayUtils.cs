/*
 * Orders byte arrays and converts two-digit values to and from packed BCD; each method stands
 * alone.
 */
using System;

namespace DradeVik.Tplus.Utils
{
    public class ArrayUtils
    {
        /// <summary>
        /// Puts null before any array and shorter arrays before longer ones whatever their content,
        /// then compares byte by byte: {1,2} sorts before {0,0,0} and after {1,1}.
        /// </summary>
        public static int Compare(byte[] x, byte[] y)
        {
            var ret = 0;

            if (x != null && y == null)
            {
                ret = 1;
            }
            else if (x == null && y != null)
            {
                ret = -1;
            }
            else if (x == null && y == null)
            {
                ret = 0;
            }
            else if (x.Length > y.Length)
            {
                ret = 1;
            }
            else if (x.Length < y.Length)
            {
                ret = -1;
            }
            else
            {

                for (int i = 0; i < x.Length; i++)
                {
                    ret = x[i].CompareTo(y[i]);

                    if (ret != 0)
                        break;
                }
            }
            return ret;
        }
        
        public static bool EncodeBcd(int value, out byte result)
        {
            result = 0;
            if (value < 0 || value > 99)
                return false;
            // The ones digit goes in the low nibble and the tens digit in the high one, so 42
            // becomes 0x42.
            result = (byte)(value % 10 + (value / 10 % 10) * 16);
            return true;
        }

        public static bool DecodeBcd(byte bcd, out byte result)
        {
            result = (byte)(bcd & 0x0F);
            if (result > 9)
                return false;
            // A nibble above 9 fails: 0x4A fails the low-nibble check, and 0xA5 decodes to 105 and
            // fails the range check; on failure, result keeps the partly decoded value.
            result = (byte)(result + (byte)((bcd / 16 & 0x0F) * 10));
            if (result > 99)
                return false;
            return true;
        }
    }
}
