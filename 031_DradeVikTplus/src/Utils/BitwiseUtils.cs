namespace DradeVik.Tplus.Utils
{
    public static class BitwiseUtils
    {
        public static bool GetBit(this byte b, byte bitNumber)
        {
            int mask = 1 << (bitNumber - 1);
            return (b & mask) != 0;
        }

        /// <summary>
        /// Berechnung des Unterschieds in Bits
        /// Zum Vergleich von EF-ESP VU E11 MAN (Bits können ausgenullt ein, da bei der VU Bits für Umbauten nicht mitgezählt werden sollen und wegen unterschiedlicher Firmwareversionen ausgenullt werden sollen
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int Bitdiff(long a, long b)
        {
            int res = 0;
            long c = 1;
            for (int i = 0; i < 64; ++i)
            {
                if ((a & c) != (b & c)) res++;
                c <<= 1;
            }
            return (res);
        }
    }
}
