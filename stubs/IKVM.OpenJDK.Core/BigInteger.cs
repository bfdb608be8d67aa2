/*
 * The members of java.math.BigInteger (the Java class library as IKVM brings it to .NET; no such
 * package is served here) that the Gen1 certificate code calls: an unsigned value from a sign and
 * big-endian magnitude, modPow, and toByteArray as Java gives it (big-endian two's complement in
 * the fewest bytes, so a value whose top bit is set gets a leading 0x00).
 */
using System;
using System.Linq;

namespace java.math
{
    public class BigInteger
    {
        private readonly System.Numerics.BigInteger value;

        private BigInteger(System.Numerics.BigInteger value)
        {
            this.value = value;
        }

        /// <summary>
        /// signum -1, 0 or 1 times the big-endian magnitude; a zero magnitude needs signum 0 or 1.
        /// </summary>
        public BigInteger(int signum, sbyte[] magnitude)
        {
            if (signum < -1 || signum > 1)
                throw new FormatException("Invalid signum value");
            // System.Numerics reads little-endian two's complement: reverse, and add a zero byte so
            // the magnitude stays positive.
            byte[] little = magnitude.Select(b => (byte)b).Reverse().Concat(new byte[] { 0 }).ToArray();
            System.Numerics.BigInteger m = new System.Numerics.BigInteger(little);
            if (signum == 0 && !m.IsZero)
                throw new FormatException("signum-magnitude mismatch");
            value = signum < 0 ? -m : m;
        }

        /// <summary>
        /// this^exponent mod m, never negative; m must be positive and exponent not negative.
        /// </summary>
        public BigInteger modPow(BigInteger exponent, BigInteger m)
        {
            if (m.value.Sign <= 0)
                throw new ArithmeticException("BigInteger: modulus not positive");
            if (exponent.value.Sign < 0)
                throw new ArithmeticException("BigInteger: negative exponent");
            System.Numerics.BigInteger r = System.Numerics.BigInteger.ModPow(value, exponent.value, m.value);
            return new BigInteger(r.Sign < 0 ? r + m.value : r);
        }

        public sbyte[] toByteArray()
        {
            // ToByteArray is little-endian two's complement in the fewest bytes, as Java's but reversed.
            return value.ToByteArray().Reverse().Select(b => (sbyte)b).ToArray();
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
