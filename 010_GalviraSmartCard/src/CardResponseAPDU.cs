using System;

namespace Galvira.SmartCard
{
    /// <summary>
    /// An ISO 7816-4 response APDU: response data (Lr bytes, possibly none) and the status word
    /// SW1 SW2, e.g. 90 00 for success.
    /// </summary>
    public class CardResponseAPDU
    {
        public CardResponseAPDU(int nSW)
        {
            SW = nSW;
        }

        public CardResponseAPDU(byte[] vbData, int nSW)
            : this(nSW)
        {
            if (null != vbData)
                SetData(vbData, 0, vbData.Length);
        }

        public int SW
        {
            get { return m_nSW; }
            set { m_nSW = value & 0xFFFF; }
        }

        public byte SW1 { get { return (byte)(m_nSW >> 8); } }

        public byte SW2 { get { return (byte)m_nSW; } }

        /// <summary>
        /// Number of response data bytes.
        /// </summary>
        public int Lr
        {
            get { return (null == m_vbData) ? 0 : m_vbData.Length; }
        }

        /// <summary>
        /// The response data, or null when the card sent none.
        /// </summary>
        public byte[] GetData()
        {
            return m_vbData;
        }

        public void SetData(byte[] vbData, int nOffset, int nLength)
        {
            if (null == vbData || 0 == nLength)
            {
                m_vbData = null;
                return;
            }
            m_vbData = new byte[nLength];
            Buffer.BlockCopy(vbData, nOffset, m_vbData, 0, nLength);
        }

        public void AppendData(byte[] vbData)
        {
            if (null == vbData || 0 == vbData.Length)
                return;
            byte[] vb = new byte[Lr + vbData.Length];
            if (null != m_vbData)
                Buffer.BlockCopy(m_vbData, 0, vb, 0, m_vbData.Length);
            Buffer.BlockCopy(vbData, 0, vb, Lr, vbData.Length);
            m_vbData = vb;
        }

        /// <summary>
        /// Cuts the data back to at most nLength bytes.
        /// </summary>
        public void TruncateData(int nLength)
        {
            if (nLength < 0)
                throw new ArgumentOutOfRangeException();
            if (Lr > nLength)
                SetData(m_vbData, 0, nLength);
        }

        /// <summary>
        /// The data followed by SW1 SW2.
        /// </summary>
        public byte[] GenerateBytes()
        {
            byte[] vb = new byte[Lr + 2];
            if (null != m_vbData)
                Buffer.BlockCopy(m_vbData, 0, vb, 0, m_vbData.Length);
            vb[vb.Length - 2] = SW1;
            vb[vb.Length - 1] = SW2;
            return vb;
        }

        /// <summary>
        /// The last two bytes are the status word, the rest is data; null for fewer than 2 bytes.
        /// </summary>
        public static CardResponseAPDU ParseBytes(byte[] vb)
        {
            if (null == vb || vb.Length < 2)
                return null;
            CardResponseAPDU a = new CardResponseAPDU((vb[vb.Length - 2] << 8) | vb[vb.Length - 1]);
            a.SetData(vb, 0, vb.Length - 2);
            return a;
        }

        public override string ToString()
        {
            return "R-APDU: " + BitConverter.ToString(GenerateBytes()).Replace('-', ' ');
        }

        private byte[] m_vbData;
        private int m_nSW;
    }
}
