using System.Collections.Generic;

namespace DradeVik.Tplus.Utils
{
    /// <summary>
    /// Byte-wise comparison of identification arrays (card numbers, registrations), also as the
    /// key comparer of dictionaries keyed by byte[].
    /// </summary>
    public class ByteArrayComparer : IEqualityComparer<byte[]>
    {
        /// <summary>
        /// Like C memcmp: compares the first count bytes and returns the difference of the first
        /// unequal pair, 0 when they agree.
        /// </summary>
        public static int memcmp(byte[] x, byte[] y, int count)
        {
            for (int i = 0; i < count; i++)
            {
                int diff = x[i] - y[i];
                if (diff != 0)
                    return diff;
            }
            return 0;
        }

        /// <summary>
        /// True when both arrays have the same length and bytes; throws for null.
        /// </summary>
        public static bool Compare(byte[] x, byte[] y)
        {
            return x.Length == y.Length && memcmp(x, y, x.Length) == 0;
        }

        /// <summary>
        /// Null-safe equality: two nulls are equal, one null is not. From startIndex on (when
        /// given) only the bytes behind that index are compared, e.g. 1 to skip the nation byte.
        /// </summary>
        public static bool CompareWithNullCheck(byte[] x, byte[] y, int? startIndex = null)
        {
            if (x == null || y == null)
                return x == null && y == null;
            int start = startIndex ?? 0;
            if (x.Length != y.Length || x.Length < start)
                return false;
            for (int i = start; i < x.Length; i++)
            {
                if (x[i] != y[i])
                    return false;
            }
            return true;
        }

        public static bool IsAllZeros(byte[] buffer, int start, int length)
        {
            for (int i = start; i < start + length; i++)
            {
                if (buffer[i] != 0)
                    return false;
            }
            return true;
        }

        public bool Equals(byte[] x, byte[] y) => CompareWithNullCheck(x, y);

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
    }
}
