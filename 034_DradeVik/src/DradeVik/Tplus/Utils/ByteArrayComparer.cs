using System.Collections.Generic;

namespace DradeVik.Tplus.Utils
{
    /// <summary>
    /// Compares byte arrays by content: as the key comparer of the identification dictionaries and
    /// through static helpers for card numbers and registration numbers.
    /// </summary>
    public class ByteArrayComparer : IEqualityComparer<byte[]>
    {
        public bool Equals(byte[] x, byte[] y)
        {
            return CompareWithNullCheck(x, y);
        }

        public int GetHashCode(byte[] obj)
        {
            if (obj == null)
                return 0;
            unchecked
            {
                int hash = 17;
                foreach (var b in obj)
                    hash = hash * 31 + b;
                return hash;
            }
        }

        /// <summary>
        /// Like C's memcmp: compares the first count bytes, unsigned, and returns the difference of
        /// the first pair that differs, or 0.
        /// </summary>
        public static int memcmp(byte[] a, byte[] b, int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (a[i] != b[i])
                    return a[i] - b[i];
            }
            return 0;
        }

        /// <summary>
        /// True when both arrays have the same length and content; both must be non-null.
        /// </summary>
        public static bool Compare(byte[] a, byte[] b)
        {
            if (a.Length != b.Length)
                return false;
            return memcmp(a, b, a.Length) == 0;
        }

        /// <summary>
        /// Two nulls are equal, one null is not. With startIndex the bytes before it (the nation
        /// byte of an identification) are left out; arrays shorter than startIndex compare by
        /// their lengths only.
        /// </summary>
        public static bool CompareWithNullCheck(byte[] a, byte[] b, int? startIndex = null)
        {
            if (a == null || b == null)
                return a == null && b == null;
            if (a.Length != b.Length)
                return false;
            for (int i = startIndex ?? 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// True when the length bytes from start are all zero (an empty signature or record).
        /// </summary>
        public static bool IsAllZeros(byte[] buffer, int start, int length)
        {
            for (int i = start; i < start + length; i++)
            {
                if (buffer[i] != 0)
                    return false;
            }
            return true;
        }
    }
}
