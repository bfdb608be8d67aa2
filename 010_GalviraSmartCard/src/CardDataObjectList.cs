using System;
using System.Collections.Generic;

namespace Galvira.SmartCard
{
    /// <summary>
    /// A list of simple (one-byte tag) BER-TLV data objects, generated in the order added.
    /// Lengths below 128 take one byte, up to 255 two (81 xx), above that three (82 xx xx).
    /// </summary>
    public class CardDataObjectList
    {
        public void Add(byte nTag, byte[] vbValue)
        {
            if (null == vbValue)
                throw new ArgumentNullException();
            m_aObjects.Add(new KeyValuePair<byte, byte[]>(nTag, vbValue));
        }

        public int Count
        {
            get { return m_aObjects.Count; }
        }

        public int ComputeTotalSize(CardDataObjectEncoding nEncoding)
        {
            int cb = 0;
            foreach (KeyValuePair<byte, byte[]> aObject in m_aObjects)
                cb += 1 + _LengthSize(aObject.Value.Length) + aObject.Value.Length;
            return cb;
        }

        public byte[] Generate(CardDataObjectEncoding nEncoding)
        {
            byte[] vb = new byte[ComputeTotalSize(nEncoding)];
            int i = 0;
            foreach (KeyValuePair<byte, byte[]> aObject in m_aObjects)
            {
                int cb = aObject.Value.Length;
                vb[i++] = aObject.Key;
                if (cb > 255)
                {
                    vb[i++] = 0x82;
                    vb[i++] = (byte)(cb >> 8);
                }
                else if (cb > 127)
                {
                    vb[i++] = 0x81;
                }
                vb[i++] = (byte)cb;
                Buffer.BlockCopy(aObject.Value, 0, vb, i, cb);
                i += cb;
            }
            return vb;
        }

        private static int _LengthSize(int cb)
        {
            return (cb > 255) ? 3 : ((cb > 127) ? 2 : 1);
        }

        private List<KeyValuePair<byte, byte[]>> m_aObjects = new List<KeyValuePair<byte, byte[]>>();
    }

    public static class CardHex
    {
        /// <summary>
        /// Packs a string of hex digits two to a byte into vbDest from nOffset on; "12F" is
        /// taken as "12 F?" with only the high nibble of the last byte set.
        /// </summary>
        public static void ToByteArray(string sHex, byte[] vbDest, int nOffset)
        {
            if (null == sHex || null == vbDest)
                throw new ArgumentNullException();
            for (int i = 0; i < sHex.Length; i++)
            {
                int n = Convert.ToInt32(sHex[i].ToString(), 16);
                int iByte = nOffset + i / 2;
                if (0 == (i & 1))
                    vbDest[iByte] = (byte)((n << 4) | (vbDest[iByte] & 0x0F));
                else
                    vbDest[iByte] = (byte)((vbDest[iByte] & 0xF0) | n);
            }
        }
    }
}
