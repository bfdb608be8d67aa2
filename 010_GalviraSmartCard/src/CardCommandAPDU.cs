using System;
using System.Text;

namespace Galvira.SmartCard
{
    /// <summary>
    /// An ISO 7816-4 command APDU: header CLA INS P1 P2, optional data (Lc) and optional expected
    /// response length (Le). Le 0 means "no Le"; Le 256 (short) or 65536 (extended) is sent as 00
    /// or 0000. Lc above 255 or Le above 256 makes the APDU extended.
    /// </summary>
    public class CardCommandAPDU : ICloneable
    {
        public CardCommandAPDU(byte nCLA, byte nINS, byte nP1, byte nP2)
        {
            m_nCLA = nCLA;
            m_nINS = nINS;
            m_nP1 = nP1;
            m_nP2 = nP2;
        }

        public CardCommandAPDU(byte nCLA, byte nINS, byte nP1, byte nP2, int nLe)
            : this(nCLA, nINS, nP1, nP2)
        {
            Le = nLe;
        }

        public CardCommandAPDU(byte nCLA, byte nINS, byte nP1, byte nP2, byte[] vbData)
            : this(nCLA, nINS, nP1, nP2)
        {
            if (null == vbData)
                throw new ArgumentNullException();
            SetData(vbData, 0, vbData.Length);
        }

        public CardCommandAPDU(byte nCLA, byte nINS, byte nP1, byte nP2, byte[] vbData, int nLe)
            : this(nCLA, nINS, nP1, nP2, vbData)
        {
            Le = nLe;
        }

        public byte CLA { get { return m_nCLA; } set { m_nCLA = value; } }
        public byte INS { get { return m_nINS; } set { m_nINS = value; } }
        public byte P1 { get { return m_nP1; } set { m_nP1 = value; } }
        public byte P2 { get { return m_nP2; } set { m_nP2 = value; } }

        /// <summary>
        /// Length of the command data, 0 when there is none.
        /// </summary>
        public int Lc
        {
            get { return (null == m_vbData) ? 0 : m_vbData.Length; }
        }

        /// <summary>
        /// Expected response length, 0 when none is expected.
        /// </summary>
        public int Le
        {
            get { return m_nLe; }
            set
            {
                if (value < 0 || value > 65536)
                    throw new ArgumentOutOfRangeException();
                m_nLe = value;
            }
        }

        /// <summary>
        /// ISO 7816-3 case: 1 no data and no Le, 2 Le only, 3 data only, 4 data and Le.
        /// </summary>
        public int Case
        {
            get
            {
                if (0 == Lc)
                    return (0 == m_nLe) ? 1 : 2;
                return (0 == m_nLe) ? 3 : 4;
            }
        }

        public bool IsExtended
        {
            get { return Lc > 255 || m_nLe > 256; }
        }

        /// <summary>
        /// The command data itself (not a copy), or null when there is none.
        /// </summary>
        public byte[] GetData()
        {
            return m_vbData;
        }

        public void SetData(byte[] vbData, int nOffset, int nLength)
        {
            if (null == vbData)
            {
                m_vbData = null;
                return;
            }
            if (nLength > 65535)
                throw new ArgumentOutOfRangeException();
            if (0 == nLength)
            {
                m_vbData = null;
                return;
            }
            m_vbData = new byte[nLength];
            Buffer.BlockCopy(vbData, nOffset, m_vbData, 0, nLength);
        }

        /// <summary>
        /// The APDU as sent to the card. Example: SELECT 00 A4 02 0C with data 05 01 gives
        /// 00 A4 02 0C 02 05 01; READ BINARY with Le 256 gives 00 B0 00 00 00.
        /// </summary>
        public byte[] GenerateBytes()
        {
            bool fExtended = IsExtended;
            int nLc = Lc;
            int cb = 4;
            if (nLc > 0)
                cb += (fExtended ? 3 : 1) + nLc;
            if (m_nLe > 0)
                cb += fExtended ? ((nLc > 0) ? 2 : 3) : 1;

            byte[] vb = new byte[cb];
            vb[0] = m_nCLA;
            vb[1] = m_nINS;
            vb[2] = m_nP1;
            vb[3] = m_nP2;
            int i = 4;
            if (nLc > 0)
            {
                if (fExtended)
                {
                    vb[i++] = 0;
                    vb[i++] = (byte)(nLc >> 8);
                }
                vb[i++] = (byte)nLc;
                Buffer.BlockCopy(m_vbData, 0, vb, i, nLc);
                i += nLc;
            }
            if (m_nLe > 0)
            {
                if (fExtended)
                {
                    if (0 == nLc)
                        vb[i++] = 0;
                    vb[i++] = (byte)(m_nLe >> 8);   // 65536 gives 00 00
                }
                vb[i++] = (byte)m_nLe;              // 256 gives 00
            }
            return vb;
        }

        /// <summary>
        /// Reads an APDU in any of the short or extended cases; null when the bytes are no valid
        /// APDU (fewer than 4 bytes or lengths that don't match).
        /// </summary>
        public static CardCommandAPDU ParseBytes(byte[] vb)
        {
            if (null == vb || vb.Length < 4)
                return null;

            CardCommandAPDU a = new CardCommandAPDU(vb[0], vb[1], vb[2], vb[3]);
            int cb = vb.Length;
            if (4 == cb)
                return a;

            int b4 = vb[4];
            if (5 == cb)
            {
                a.m_nLe = (0 == b4) ? 256 : b4;
                return a;
            }
            if (0 != b4)
            {
                // short case 3 or 4
                if (cb == 5 + b4)
                {
                    a.SetData(vb, 5, b4);
                    return a;
                }
                if (cb == 6 + b4)
                {
                    a.SetData(vb, 5, b4);
                    a.m_nLe = (0 == vb[cb - 1]) ? 256 : vb[cb - 1];
                    return a;
                }
                return null;
            }
            // extended: 00 followed by two length bytes
            if (cb < 7)
                return null;
            int n = (vb[5] << 8) | vb[6];
            if (7 == cb)
            {
                a.m_nLe = (0 == n) ? 65536 : n;
                return a;
            }
            if (0 == n)
                return null;
            if (cb == 7 + n)
            {
                a.SetData(vb, 7, n);
                return a;
            }
            if (cb == 9 + n)
            {
                a.SetData(vb, 7, n);
                int nLe = (vb[cb - 2] << 8) | vb[cb - 1];
                a.m_nLe = (0 == nLe) ? 65536 : nLe;
                return a;
            }
            return null;
        }

        public object Clone()
        {
            CardCommandAPDU a = (CardCommandAPDU)MemberwiseClone();
            if (null != m_vbData)
                a.m_vbData = (byte[])m_vbData.Clone();
            return a;
        }

        public override string ToString()
        {
            return "C-APDU: " + BitConverter.ToString(GenerateBytes()).Replace('-', ' ');
        }

        private byte m_nCLA;
        private byte m_nINS;
        private byte m_nP1;
        private byte m_nP2;
        private byte[] m_vbData;
        private int m_nLe;
    }
}
