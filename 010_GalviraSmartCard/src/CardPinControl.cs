/*
 * Describes where a PIN goes inside a card command template, and turns that description into three
 * things. These are a filled card command, a terminal command wrapping the template in BER data
 * objects (tags 50, 80 and 52), and a PC/SC PIN block. The constructors derive from the template's
 * Lc and the offsets how many bytes a PIN may take and the PIN block length. _SetMinMaxLength
 * turns encoding and block length into physical and configured PIN length limits. Setting
 * PinBlockLength resets MinLength and MaxLength, so it should come before them. The two length
 * setters keep min no greater than max within the physical range.
 */
using System;

using Galvira.SmartCard.PcSc;

namespace Galvira.SmartCard
{
    public sealed class CardPinControl
    {
        public CardPinControl(CardCommandAPDU aTemplate, CardPinEncoding nEncoding, int nOffset)
        {
            if (null == aTemplate)
                throw new ArgumentNullException();
            // The PIN is written into the data field, so the template must be short and must carry
            // data.
            if (aTemplate.IsExtended || 0 == aTemplate.Lc)
                throw new ArgumentException();
            if (nOffset < 0  || nOffset >= aTemplate.Lc)
                throw new ArgumentOutOfRangeException();

            // The headroom is the number of bytes from the offset to the end of the data, so Lc 16
            // and offset 5 give 11.
            m_nMaxHeadroom = aTemplate.Lc - nOffset;

            // A format 2 PIN block always takes exactly 8 bytes.
            if (CardPinEncoding.Format2PinBlock == nEncoding)
            {
                if (m_nMaxHeadroom < 8)
                    throw new ArgumentException();

                m_nPinBlockLength = 8;
            }
            else
            {
                m_nPinBlockLength = m_nMaxHeadroom;
            }
            _SetMinMaxLength(nEncoding, m_nPinBlockLength);

            m_aTemplate = aTemplate;
            m_nEncoding = nEncoding;
            m_nOffset = nOffset;
            m_nOffset2 = -1;

            // New controls require confirmation until MustConfirm is cleared.
            m_fMustConfirm = true;
        }

        public CardPinControl(CardCommandAPDU aTemplate, CardPinEncoding nEncoding, int nOffset, int nOffset2)
            : this(aTemplate, nEncoding, nOffset)
        {
            if (nOffset2 < 0  || nOffset2 >= aTemplate.Lc)
                throw new ArgumentOutOfRangeException();

            // Each PIN may use only the space up to the other offset, or up to the end of the data
            // for the later offset. The headroom is the smaller of the two. Example: Lc 16 with
            // offsets 2 and 10 gives 8 and 6, so 6.
            int cbHeadroom1to2 = (nOffset < nOffset2) ? (nOffset2 - nOffset) : (aTemplate.Lc - nOffset);
            int cbHeadroom2to1 = (nOffset2 < nOffset) ? (nOffset - nOffset2) : (aTemplate.Lc - nOffset2);
            m_nMaxHeadroom = Math.Min(cbHeadroom1to2, cbHeadroom2to1);

            // Format 2 keeps the 8-byte block set by the chained constructor and only needs the
            // tighter headroom checked.
            if (CardPinEncoding.Format2PinBlock == nEncoding)
            {
                if (m_nMaxHeadroom < 8)
                    throw new ArgumentException();
            }
            else
            {
                m_nPinBlockLength = m_nMaxHeadroom;
                _SetMinMaxLength(nEncoding, m_nPinBlockLength);
            }

            m_nOffset2 = nOffset2;
        }
        
        //
        // 1 PROPERTIES
        //
        public CardCommandAPDU Template
        {
            get { return m_aTemplate; }
        }
        
        public CardPinEncoding Encoding
        {
            get { return m_nEncoding; }
        }
        
        public int Offset
        {
            get { return m_nOffset; }
        }

        public int Offset2
        {
            get { return m_nOffset2; }
        }

        public int PinBlockLength
        {
            get { return m_nPinBlockLength; }

            // Format 2 accepts only 8, and other encodings accept 1 to the headroom. Any accepted
            // value resets MinLength and MaxLength to the new physical limits.
            set
            {
                if (CardPinEncoding.Format2PinBlock == m_nEncoding && 8 != value)
                    throw new ArgumentOutOfRangeException();

                if (value <= 0 || value > m_nMaxHeadroom)
                    throw new ArgumentOutOfRangeException();
                m_nPinBlockLength = value;
                _SetMinMaxLength(m_nEncoding, m_nPinBlockLength);
            }
        }
        
        public int MinLength
        {
            get { return m_nMinLength; }

            set
            {
                // Must lie in the physical range. Raising the minimum above the maximum pulls the
                // maximum up with it.
                if (value < m_nPhysicalMinLength || value > m_nPhysicalMaxLength)
                    throw new ArgumentOutOfRangeException();
                m_nMinLength = value;
                if (m_nMinLength > m_nMaxLength)
                    m_nMaxLength = m_nMinLength;
            }
        }
        
        public int MaxLength
        {
            get { return m_nMaxLength; }

            set
            {
                // Same range as the minimum but never 0. Lowering the maximum below the minimum
                // pulls the minimum down.
                if (value < m_nPhysicalMinLength || 0 == value || value > m_nPhysicalMaxLength)
                    throw new ArgumentOutOfRangeException();
                m_nMaxLength = value;
                if (m_nMaxLength < m_nMinLength)
                    m_nMinLength = m_nMaxLength;
            }
        }
        
        public bool MustConfirm
        {
            get { return m_fMustConfirm; }
            set { m_fMustConfirm = value; }
        }

        public bool IsAlphanumeric
        {
            get
            {
                return ( 
                    (CardPinEncoding.Ascii == m_nEncoding) ||
                    (CardPinEncoding.Unicode == m_nEncoding) 
                    );
            }
        }

        //
        // 2 METHODS
        //
        public bool IsAcceptablePin(string sPin)
        {
            // A null PIN throws. A length outside MinLength to MaxLength, or any character
            // rejected for the encoding, gives false.
            if (null == sPin)
                throw new ArgumentNullException();
            if (sPin.Length < m_nMinLength || sPin.Length > m_nMaxLength)
                return false;
            for (int i = 0; i < sPin.Length; i++)
                if (!_IsValidPinDigit(sPin[i]))
                    return false;
            return true;
        }
        
        public byte[] EncodePin(string sPin)
        {
            if (!IsAcceptablePin(sPin))
                return null;
            byte[] vbPin;
            switch (m_nEncoding)
            {
                case CardPinEncoding.Ascii:
                    // Code page 1252 gives one byte per character, which matches the accepted
                    // character range.
                    vbPin = System.Text.Encoding.GetEncoding(1252).GetBytes(sPin);
                    break;
                case CardPinEncoding.BCD:
                    // Two digits per byte, with odd lengths padded by F. Example: "12345" becomes
                    // 12 34 5F.
                    vbPin = new byte[(sPin.Length + 1) / 2];
                    _EncodeBcd(sPin, vbPin, 0);
                    break;
                case CardPinEncoding.Format2PinBlock:
                    // Byte 0 holds 0x20 plus the length, and the digits follow from byte 1 over an
                    // FF fill. Example: "1234" becomes 24 12 34 FF FF FF FF FF.
                    vbPin = new byte[8];
                    vbPin[0] = (byte)(0x20 + sPin.Length);
                    for (int i = 1; i < 8; i++)
                        vbPin[i] = 0xFF;
                    _EncodeBcd(sPin, vbPin, 1);
                    break;
                case CardPinEncoding.Binary:
                    vbPin = new byte[sPin.Length];
                    for (int i = 0; i < sPin.Length; i++)
                        vbPin[i] = (byte)(sPin[i] - '0');
                    break;
                case CardPinEncoding.Unicode:
                    // UTF-16 little endian, two bytes per character, which is why the physical
                    // maximum is half the block length.
                    vbPin = System.Text.Encoding.Unicode.GetBytes(sPin);
                    break;
                // Encodings without a case here, such as EMVCo, yield null.
                default:
                    vbPin = null;
                    break;
            }
            return vbPin;
        }
        
        public CardCommandAPDU BuildCardCommandAPDU(string sPin)
        {
            if (!IsAcceptablePin(sPin))
                return null;

            // The template is cloned so it stays unchanged, and the encoded PIN is copied into the
            // clone's data at the offset.
            CardCommandAPDU aCardCommandAPDU = (CardCommandAPDU)m_aTemplate.Clone();
            byte[] vbPin = EncodePin(sPin);
            Buffer.BlockCopy(vbPin, 0, aCardCommandAPDU.GetData(), m_nOffset, vbPin.Length);
            return aCardCommandAPDU;
        }
        
        public CardCommandAPDU BuildTerminalCommandAPDU(int nSlot, string sLabel, int nTimeout)
        {
            // Slots 0 to 13 are sent as P1 = slot + 1.
            if (nSlot < 0 || nSlot > 13)
                throw new ArgumentOutOfRangeException();

            if (sLabel != null && sLabel.Length > 16)
                throw new ArgumentOutOfRangeException();

            if (nTimeout < 0)
                throw new ArgumentOutOfRangeException();

            // Encodings with an enum value above Binary are rejected.
            if (m_nEncoding > CardPinEncoding.Binary)
                throw new NotSupportedException("CardPinControl.Encoding");

            CardDataObjectList aCardDataObjectList = new CardDataObjectList();

            if (sLabel != null)
            {
                aCardDataObjectList.Add(0x50, System.Text.Encoding.ASCII.GetBytes(sLabel));
            }

            if (nTimeout > 0)
            {
                byte[] vbTimeout = new byte[1];
                // The timeout is clamped to one byte under tag 80, and 0 leaves the tag out.
                vbTimeout[0] = (nTimeout > 255) ? (byte)255 : (byte)nTimeout;
                aCardDataObjectList.Add(0x80, vbTimeout);
            }

            byte[] vbCardCommandAPDU = m_aTemplate.GenerateBytes();
            byte[] vbPicc = new byte[2 + vbCardCommandAPDU.Length];
            int iMin = 0;
            // The high nibble carries a fixed PIN length only when min equals max, is below 16 and
            // no confirmation is required. Otherwise it is 0. The encoding value is added below
            // it, so a fixed length of 6 gives 0x60 plus the encoding.
            if (m_nMinLength == m_nMaxLength && m_nMaxLength < 16 && !m_fMustConfirm)
                iMin = m_nMaxLength;
            vbPicc[0] = (byte)((iMin << 4) + (int)m_nEncoding);
            // The tag 52 value is the control byte, the PIN offset plus 6, then the complete
            // serialized template.
            vbPicc[1] = (byte)(m_nOffset + 6);
            Buffer.BlockCopy(vbCardCommandAPDU, 0, vbPicc, 2, vbCardCommandAPDU.Length);
            aCardDataObjectList.Add(0x52, vbPicc);

            // All data objects must fit a short Lc of 255 bytes.
            if (aCardDataObjectList.ComputeTotalSize(CardDataObjectEncoding.BER) > 255)
                throw new ArgumentOutOfRangeException();

            return new CardCommandAPDU(0x20, 0x18, (byte)(nSlot + 1), 0x00, aCardDataObjectList.Generate(CardDataObjectEncoding.BER));
        }

        /// <summary>
        /// Both PINs must pass the same length and character rules, and they are written at Offset
        /// and Offset2 respectively.
        /// </summary>
        public CardCommandAPDU BuildModifyCardCommandAPDU(string sPin1, string sPin2)
        {
            if (!IsAcceptablePin(sPin1) || !IsAcceptablePin(sPin2))
                return null;

            CardCommandAPDU aCardCommandAPDU = (CardCommandAPDU)m_aTemplate.Clone();
            byte[] vbPin1 = EncodePin(sPin1);
            byte[] vbPin2 = EncodePin(sPin2);
            Buffer.BlockCopy(vbPin1, 0, aCardCommandAPDU.GetData(), m_nOffset, vbPin1.Length);
            Buffer.BlockCopy(vbPin2, 0, aCardCommandAPDU.GetData(), m_nOffset2, vbPin2.Length);
            return aCardCommandAPDU;
        }

        public CardCommandAPDU BuildTerminalModifyCommandAPDU(int nSlot, string[] vsLabels, int nTimeout)
        {
            if (nSlot < 0 || nSlot > 13)
                throw new ArgumentOutOfRangeException();

            // Either no labels or exactly six, each at most 16 characters under its own tag 50.
            if (vsLabels != null && vsLabels.Length != 6)
                throw new ArgumentOutOfRangeException();

            if (nTimeout < 0)
                throw new ArgumentOutOfRangeException();

            if (m_nEncoding > CardPinEncoding.Binary)
                throw new NotSupportedException("CardPinControl.Encoding");

            CardDataObjectList aCardDataObjectList = new CardDataObjectList();

            if (vsLabels != null)
            {
                foreach(string sLabel in vsLabels)
                {
                    if (sLabel.Length > 16)
                        throw new ArgumentOutOfRangeException();

                    aCardDataObjectList.Add(0x50, System.Text.Encoding.ASCII.GetBytes(sLabel));
                }
            }

            if (nTimeout > 0)
            {
                byte[] vbTimeout = new byte[1];
                vbTimeout[0] = (nTimeout > 255) ? (byte)255 : (byte)nTimeout;
                aCardDataObjectList.Add(0x80, vbTimeout);
            }

            byte[] vbCardCommandAPDU = m_aTemplate.GenerateBytes();
            // Same layout as the verify command, with a third header byte for the second offset
            // plus 6.
            byte[] vbPicc = new byte[3 + vbCardCommandAPDU.Length];
            int iMin = 0;
            if (m_nMinLength == m_nMaxLength && m_nMaxLength < 16 && !m_fMustConfirm)
                iMin = m_nMaxLength;
            vbPicc[0] = (byte)((iMin << 4) + (int)m_nEncoding);
            vbPicc[1] = (byte)(m_nOffset + 6);
            vbPicc[2] = (byte)(m_nOffset2 + 6);
            Buffer.BlockCopy(vbCardCommandAPDU, 0, vbPicc, 3, vbCardCommandAPDU.Length);
            aCardDataObjectList.Add(0x52, vbPicc);

            if (aCardDataObjectList.ComputeTotalSize(CardDataObjectEncoding.BER) > 255)
                throw new ArgumentOutOfRangeException();

            return new CardCommandAPDU(0x20, 0x19, (byte)(nSlot + 1), 0x00, aCardDataObjectList.Generate(CardDataObjectEncoding.BER));
        }

        /// <summary>
        /// Converts the byte offset to bits, so offset 5 gives bit 40. For format 2, the length
        /// nibble sits at bit 44 and the digits start at bit 48. Unicode maps to the Numeric
        /// attribute. Binary and the other encodings throw.
        /// </summary>
        internal SCardPinBlock BuildPinBlock()
        {
            SCardPinBlock aPinBlock = new SCardPinBlock();
            aPinBlock.PINBitOffset = m_nOffset * 8;
            aPinBlock.PINBlockLength = m_nPinBlockLength;

            switch(m_nEncoding)
            {
                case CardPinEncoding.BCD:
                    aPinBlock.Attributes = SCardPinAttributes.BCD;
                    break;
                case CardPinEncoding.Ascii:
                    aPinBlock.Attributes = SCardPinAttributes.Ascii;
                    break;
                case CardPinEncoding.Format2PinBlock:
                    aPinBlock.Attributes = SCardPinAttributes.BCD;
                    aPinBlock.NbCharBitOffset = aPinBlock.PINBitOffset + 4;
                    aPinBlock.NbCharBitLength = 4;
                    aPinBlock.PINBitOffset += 8;
                    break;
                case CardPinEncoding.Unicode:
                    aPinBlock.Attributes = SCardPinAttributes.Numeric;
                    break;
                default:
                    throw new NotSupportedException("CardPinControl.Encoding");
            }
            // A configured minimum of 0 is reported as 1.
            aPinBlock.NbCharMin = (0 == m_nMinLength) ? 1 : m_nMinLength;
            aPinBlock.NbCharMax = m_nMaxLength;
            return aPinBlock;
        }

        /// <summary>
        /// Binary and Ascii allow one character per byte, BCD two, and Unicode half a character.
        /// Format 2 is fixed at 4 to 12. Example: an 8-byte BCD block allows 16 digits. Any other
        /// encoding, EMVCo included, throws, so the constructors reject it. The configured limits
        /// are reset to the physical range.
        /// </summary>
        private void _SetMinMaxLength(CardPinEncoding nEncoding, int nPinBlockLength)
        {
            switch (nEncoding)
            {
                case CardPinEncoding.Binary:
                case CardPinEncoding.Ascii:
                    m_nPhysicalMinLength = 0;
                    m_nPhysicalMaxLength = nPinBlockLength;
                    break;
                case CardPinEncoding.BCD:
                    m_nPhysicalMinLength = 0;
                    m_nPhysicalMaxLength = nPinBlockLength * 2;
                    break;
                case CardPinEncoding.Format2PinBlock:
                    m_nPhysicalMinLength = 4;
                    m_nPhysicalMaxLength = 12;
                    break;
                case CardPinEncoding.Unicode:
                    m_nPhysicalMinLength = 0;
                    m_nPhysicalMaxLength = nPinBlockLength / 2;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            m_nMinLength = m_nPhysicalMinLength;
            m_nMaxLength = m_nPhysicalMaxLength;
        }

        private bool _IsValidPinDigit(char chPin)
        {
            bool fIsValid = false;
            switch (m_nEncoding)
            {
                case CardPinEncoding.BCD:
                case CardPinEncoding.Format2PinBlock:
                    // BCD and format 2 also accept the hex letters A to F in upper case.
                    fIsValid = ((chPin >= '0' && chPin <= '9') || (chPin >= 'A' && chPin <= 'F'));
                    break;
                case CardPinEncoding.Ascii:
                    // Printable ASCII plus characters 160 to 255.
                    fIsValid = ((chPin >= ' ' && chPin < 127) || (chPin >= 160 && chPin < 256));
                    break;
                case CardPinEncoding.EMVCo:
                case CardPinEncoding.Binary:
                    fIsValid = ((chPin >= '0' && chPin <= '9'));
                    break;
                case CardPinEncoding.Unicode:
                    fIsValid = true;
                    break;
                default:
                    throw new ArgumentException();
            }
            return fIsValid;
        }

        private void _EncodeBcd(string sPin, byte[] vbDest, int nOffset)
        {
            // An odd-length PIN gets a trailing F before the hex text is handed to
            // CardHex.ToByteArray at the destination offset.
            if (0 != (sPin.Length & 1))
                sPin += "F";
            CardHex.ToByteArray(sPin, vbDest, nOffset);
        }

        //
        // 3 ATTRIBUTES
        //
        private CardCommandAPDU m_aTemplate;
        private CardPinEncoding m_nEncoding;
        private int m_nOffset;
        /// <summary>
        /// Stays -1 when the single-offset constructor is used.
        /// </summary>
        private int m_nOffset2;

        /// <summary>
        /// The most bytes one PIN may occupy. It bounds the PinBlockLength setter.
        /// </summary>
        private int m_nMaxHeadroom;

        private int m_nPinBlockLength;
        private int m_nMinLength;
        private int m_nMaxLength;

        /// <summary>
        /// The limits implied by encoding and block length. MinLength and MaxLength must stay
        /// inside them.
        /// </summary>
        private int m_nPhysicalMinLength;
        private int m_nPhysicalMaxLength;

        private bool m_fMustConfirm;
  }
}
