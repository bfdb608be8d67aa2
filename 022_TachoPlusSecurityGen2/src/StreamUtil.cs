/*
 * Lays unsigned big integers into fixed-width, right-aligned byte fields, and counts the bytes
 * that a DER length field or tag field takes. The public overload passes the number's big-endian
 * bytes to the private one. The end offset it returns lets callers place fields back to back.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Math;

namespace TachoPlus.Security.Gen2
{
    public static class StreamUtil
    {
        public static int CopyIntegerBytes(BigInteger bi, int size, byte[] dst,
            int dstOffset)
        {
            return CopyIntegerBytes(bi.ToByteArray(), size, dst, dstOffset);
        }

        /// <summary>
        /// Surplus leading bytes are dropped, so a 33-byte array with a sign byte fills a 32-byte
        /// field from index 1. Skipped leading destination bytes are not written: 31 bytes into
        /// size 32 at offset 1 land at index 2, and the call returns 33.
        /// </summary>
        private static int CopyIntegerBytes(byte[] integer, int size, byte[] dst,
            int dstOffset)
        {
            int fromOffset = 0;
            if (integer.Length > size)
            {
                fromOffset = integer.Length - size;
            }

            if (integer.Length < size)
            {
                dstOffset += size - integer.Length;
            }

            int len = System.Math.Min(integer.Length, size);
            System.Array.Copy(integer, fromOffset, dst, dstOffset, len);
            return dstOffset + len;
        }

        /// <summary>
        /// One byte for lengths up to 127; otherwise one byte plus the bytes the value needs, so
        /// 300 gives 3.
        /// </summary>
        public static int CalculateBodyLength(int Length)
        {
            int length = 1;

            if (Length > 127)
            {
                int size = 1;
                int val = Length;

                while ((val = val >> 8) != 0)
                {
                    size++;
                }

                for (int i = (size - 1) * 8; i >= 0; i -= 8)
                {
                    length++;
                }
            }

            return length;
        }

        /// <summary>
        /// Tags under 31 take one byte and 31 to 127 take two. Larger tags take one byte plus their
        /// base-128 digits, so 300 gives 3.
        /// </summary>
        public static int CalculateTagLength(int tagNo)
        {
            int ret = 1;

            if (tagNo >= 31)
            {
                if (tagNo < 128)
                {
                    ret++;
                }
                else
                {
                    byte[] bArr = new byte[5];
                    int pos = bArr.Length;
                    bArr[--pos] = (byte)(tagNo & 127);

                    do
                    {
                        tagNo >>= 7;
                        bArr[--pos] = (byte)((tagNo & 127) | 128);
                    } while (tagNo > 127);

                    ret += bArr.Length - pos;
                }
            }

            return ret;
        }
    }
}
