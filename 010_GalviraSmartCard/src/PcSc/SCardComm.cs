/*
 * Holds at most one card handle, opened in the resource manager's PC/SC context. Connect opens it
 * and then reads the reader's part 10 feature table. Transmit, Control and the PIN and MCT helpers
 * all work on that handle until Disconnect resets the card and clears it. Secure PIN entry goes
 * through Control with the control code stored for a feature tag: either VerifyPinDirect in one
 * call, or a Start call, then GetKeyPressed polling, then a Finish call that returns the card's
 * status word. The static builders lay out the part 10 PIN structures with little-endian lengths.
 */
using System;
using System.Runtime.InteropServices;

namespace Galvira.SmartCard.PcSc
{
    /// <summary>
    /// The connection to the card in one PC/SC reader: connect, raw transmit, and the reader
    /// features of PC/SC part 10 (secure PIN entry through SCardControl). PC/SC failures are
    /// thrown as COMException carrying the SCARD_* code.
    /// </summary>
    public class SCardComm : IDisposable
    {
        // PC/SC part 10 feature tags
        private const byte FEATURE_VERIFY_PIN_START = 0x01;
        private const byte FEATURE_VERIFY_PIN_FINISH = 0x02;
        private const byte FEATURE_MODIFY_PIN_START = 0x03;
        private const byte FEATURE_MODIFY_PIN_FINISH = 0x04;
        private const byte FEATURE_GET_KEY_PRESSED = 0x05;
        private const byte FEATURE_VERIFY_PIN_DIRECT = 0x06;
        private const byte FEATURE_MCT_READER_DIRECT = 0x08;
        private const byte FEATURE_MCT_UNIVERSAL = 0x09;
        /// <summary>
        /// Tag 0x0A has no Feature property; _ReadFeatures uses its control code to fetch the
        /// reader's PIN properties.
        /// </summary>
        private const byte FEATURE_IFD_PIN_PROPERTIES = 0x0A;
        private const byte FEATURE_ABORT = 0x0B;

        /// <summary>
        /// Every Connect uses the context of this resource manager; Dispose only disconnects and
        /// leaves the manager alone.
        /// </summary>
        public SCardComm(SCardResourceManager aResourceManager)
        {
            m_aResourceManager = aResourceManager;
        }

        public bool IsConnected
        {
            // A zero handle is the not-connected state, and Disconnect sets it back to zero.
            get { return m_hCard != IntPtr.Zero; }
        }

        public SCardProtocolIdentifiers ActiveProtocol
        {
            get { return m_nActiveProtocol; }
        }

        /// <summary>
        /// Name of the reader connected to, null when not connected.
        /// </summary>
        public string ConnectedReader
        {
            get { return m_sConnectedReader; }
        }

        /// <summary>
        /// Connects shared with T=0 or T=1; returns the PC/SC result (0 on success).
        /// </summary>
        public int Connect(string sReader)
        {
            // A second Connect without a Disconnect throws rather than dropping the open handle.
            if (m_hCard != IntPtr.Zero)
                throw new InvalidOperationException();
            IntPtr hCard;
            int nProtocol;
            // Shared mode leaves the reader open to other PC/SC users. The card and reader settle
            // on T=0 or T=1, and the chosen protocol comes back in nProtocol.
            int nError = SCardDll.SCardConnect(m_aResourceManager.Context, sReader, SCardDll.SCARD_SHARE_SHARED,
                (int)(SCardProtocolIdentifiers.T0 | SCardProtocolIdentifiers.T1), out hCard, out nProtocol);
            if (SCardDll.SCARD_S_SUCCESS == nError)
            {
                // State is set only on success. The handle must be stored before _ReadFeatures,
                // because Control throws while m_hCard is zero.
                m_hCard = hCard;
                m_nActiveProtocol = (SCardProtocolIdentifiers)nProtocol;
                m_sConnectedReader = sReader;
                _ReadFeatures();
            }
            // Failure codes are returned, not thrown, and nothing is stored, so the caller decides
            // what each code means.
            return nError;
        }

        /// <summary>
        /// Resets the card and connects again; returns the PC/SC result.
        /// </summary>
        public int Reconnect()
        {
            if (m_hCard == IntPtr.Zero)
                throw new InvalidOperationException();
            int nProtocol;
            // The card is reset and the link renegotiated on the same handle. The reader name and
            // feature table stay as they were.
            int nError = SCardDll.SCardReconnect(m_hCard, SCardDll.SCARD_SHARE_SHARED,
                (int)(SCardProtocolIdentifiers.T0 | SCardProtocolIdentifiers.T1), SCardDll.SCARD_RESET_CARD, out nProtocol);
            if (SCardDll.SCARD_S_SUCCESS == nError)
                m_nActiveProtocol = (SCardProtocolIdentifiers)nProtocol;
            return nError;
        }

        public void Disconnect()
        {
            // When not connected this does nothing, so Dispose can always call it.
            if (m_hCard == IntPtr.Zero)
                return;
            // The result of SCardDisconnect is not checked; the state is cleared either way.
            SCardDll.SCardDisconnect(m_hCard, SCardDll.SCARD_RESET_CARD);
            m_hCard = IntPtr.Zero;
            m_nActiveProtocol = SCardProtocolIdentifiers.Undefined;
            m_sConnectedReader = null;
        }

        public byte[] GetATR()
        {
            int cchReader = 0;
            int nState, nProtocol;
            // SCardStatus writes the real ATR length into cbATR, and the array is trimmed to it: a
            // 19-byte ATR gives a 19-byte array. No reader name is asked for (null buffer, length
            // 0).
            byte[] vbATR = new byte[36];
            int cbATR = vbATR.Length;
            SCardResourceManager.ThrowOnError(SCardDll.SCardStatus(m_hCard, null, ref cchReader, out nState, out nProtocol, vbATR, ref cbATR));
            Array.Resize(ref vbATR, cbATR);
            return vbATR;
        }

        /// <summary>
        /// Sends the bytes as they are and gives back the card's answer (data and SW1 SW2).
        /// </summary>
        public void Transmit(byte[] vbSend, out byte[] vbRecv)
        {
            if (m_hCard == IntPtr.Zero)
                throw new InvalidOperationException();
            // The send PCI names the protocol from Connect or Reconnect; no receive PCI is passed.
            SCardDll.SCARD_IO_REQUEST aSendPci = new SCardDll.SCARD_IO_REQUEST();
            aSendPci.dwProtocol = (int)m_nActiveProtocol;
            aSendPci.cbPciLength = Marshal.SizeOf(typeof(SCardDll.SCARD_IO_REQUEST));
            // cbRecv goes in as the buffer size and comes back as the answer length, which then
            // sizes vbRecv.
            byte[] vbBuffer = new byte[65538];
            int cbRecv = vbBuffer.Length;
            SCardResourceManager.ThrowOnError(SCardDll.SCardTransmit(m_hCard, ref aSendPci, vbSend, vbSend.Length, IntPtr.Zero, vbBuffer, ref cbRecv));
            vbRecv = new byte[cbRecv];
            Buffer.BlockCopy(vbBuffer, 0, vbRecv, 0, cbRecv);
        }

        public byte[] Control(int nControlCode, byte[] vbIn)
        {
            if (m_hCard == IntPtr.Zero)
                throw new InvalidOperationException();
            // The answer is read into 1024 bytes and trimmed to cbOut. A null vbIn is sent as zero
            // bytes.
            byte[] vbOut = new byte[1024];
            int cbOut;
            SCardResourceManager.ThrowOnError(SCardDll.SCardControl(m_hCard, nControlCode, vbIn, (null == vbIn) ? 0 : vbIn.Length, vbOut, vbOut.Length, out cbOut));
            Array.Resize(ref vbOut, cbOut);
            return vbOut;
        }

        //
        // PC/SC part 10 reader features. Each Feature* holds the control code the reader named
        // for it, 0 when the reader does not have it.
        //
        public int FeatureVerifyPinStart { get { return m_vnFeatures[FEATURE_VERIFY_PIN_START]; } }
        public int FeatureVerifyPinFinish { get { return m_vnFeatures[FEATURE_VERIFY_PIN_FINISH]; } }
        public int FeatureModifyPinStart { get { return m_vnFeatures[FEATURE_MODIFY_PIN_START]; } }
        public int FeatureModifyPinFinish { get { return m_vnFeatures[FEATURE_MODIFY_PIN_FINISH]; } }
        public int FeatureGetKeyPressed { get { return m_vnFeatures[FEATURE_GET_KEY_PRESSED]; } }
        public int FeatureVerifyPinDirect { get { return m_vnFeatures[FEATURE_VERIFY_PIN_DIRECT]; } }
        public int FeatureMctReaderDirect { get { return m_vnFeatures[FEATURE_MCT_READER_DIRECT]; } }
        public int FeatureMctUniversal { get { return m_vnFeatures[FEATURE_MCT_UNIVERSAL]; } }
        public int FeatureAbort { get { return m_vnFeatures[FEATURE_ABORT]; } }

        /// <summary>
        /// bEntryValidationCondition of the reader's PIN properties; 0x07 (all conditions) when
        /// the reader reports none.
        /// </summary>
        public byte PinPropEntryValidationCondition
        {
            get { return m_nPinPropEntryValidationCondition; }
        }

        /// <summary>
        /// Reiner SCT readers take CT-BCS reader commands (CLA 20) through Transmit.
        /// </summary>
        public bool IsReinerSCT
        {
            get { return null != m_sConnectedReader && m_sConnectedReader.IndexOf("REINER SCT", StringComparison.OrdinalIgnoreCase) >= 0; }
        }

        /// <summary>
        /// Asks the reader for its feature list: TLV entries tag, 04, control code (big endian).
        /// A reader without SCardControl support simply has no features.
        /// </summary>
        private void _ReadFeatures()
        {
            // Cleared first so no feature of an earlier connection remains. The validation
            // condition falls back to 0x07.
            Array.Clear(m_vnFeatures, 0, m_vnFeatures.Length);
            m_nPinPropEntryValidationCondition = 0x07;
            byte[] vbFeatures;
            try
            {
                // Only a COMException is caught, and it leaves every feature at 0.
                vbFeatures = Control(SCardDll.SCARD_CTL_CODE(3400), null);
            }
            catch (COMException)
            {
                return;
            }
            ParseFeatures(vbFeatures, m_vnFeatures);

            // Tag 0x0A is read from the table directly, and its control code, when the reader has
            // one, returns the PIN properties.
            int nPinProperties = m_vnFeatures[FEATURE_IFD_PIN_PROPERTIES];
            if (0 != nPinProperties)
            {
                try
                {
                    // PIN_PROPERTIES_STRUCTURE: wLcdLayout (2), bEntryValidationCondition, bTimeOut2
                    byte[] vbProperties = Control(nPinProperties, null);
                    // A shorter answer, or a failing request, keeps the 0x07 default.
                    if (vbProperties.Length >= 3)
                        m_nPinPropEntryValidationCondition = vbProperties[2];
                }
                catch (COMException)
                {
                }
            }
        }

        internal static void ParseFeatures(byte[] vbFeatures, int[] vnFeatures)
        {
            // Entries are 6 bytes long. A trailing partial entry is skipped, and a length byte
            // other than 4 ends the parse. For example, 06 04 00 31 20 30 stores 0x00312030 at
            // index 6. Tags at or above vnFeatures.Length are read but not stored.
            for (int i = 0; i + 6 <= vbFeatures.Length; i += 6)
            {
                byte nTag = vbFeatures[i];
                if (4 != vbFeatures[i + 1])
                    break;
                if (nTag < vnFeatures.Length)
                    vnFeatures[nTag] = (vbFeatures[i + 2] << 24) | (vbFeatures[i + 3] << 16) | (vbFeatures[i + 4] << 8) | vbFeatures[i + 5];
            }
        }

        /// <summary>
        /// PIN_VERIFY_STRUCTURE of PC/SC part 10 for the given PIN block and command.
        /// </summary>
        internal static byte[] BuildVerifyStructure(SCardPinBlock aPinBlock, byte nTimeout, byte nTimeout2, byte nValidation, byte[] vbApdu)
        {
            // A 19-byte header comes before the APDU: a 13-byte APDU gives 32 bytes, with
            // vb[15]=13 and vb[16]=0. Only the low 16 bits of ulDataLength are written, so vb[17]
            // and vb[18] stay 0.
            byte[] vb = new byte[19 + vbApdu.Length];
            vb[0] = nTimeout;
            vb[1] = nTimeout2;
            vb[2] = aPinBlock.GetPinFormatString();
            vb[3] = aPinBlock.GetPinBlockString();
            vb[4] = aPinBlock.GetPinLengthFormat();
            vb[5] = (byte)aPinBlock.NbCharMax;          // wPINMaxExtraDigit: max, then min
            vb[6] = (byte)aPinBlock.NbCharMin;
            vb[7] = nValidation;
            vb[8] = 0x01;                               // bNumberMessage
            vb[9] = 0x09;                               // wLangId 0x0409
            vb[10] = 0x04;
            vb[11] = 0x00;                              // bMsgIndex
            // bTeoPrologue[3] stays 0
            vb[15] = (byte)vbApdu.Length;               // ulDataLength, little endian
            vb[16] = (byte)(vbApdu.Length >> 8);
            Buffer.BlockCopy(vbApdu, 0, vb, 19, vbApdu.Length);
            return vb;
        }

        /// <summary>
        /// PIN_MODIFY_STRUCTURE of PC/SC part 10.
        /// </summary>
        internal static byte[] BuildModifyStructure(SCardPinBlock aPinBlock, byte nTimeout, byte nTimeout2, byte nOffsetOld, byte nOffsetNew,
            byte nConfirm, byte nValidation, byte[] vbApdu)
        {
            // The header here is 24 bytes. nOffsetOld and nOffsetNew go in as given, and three
            // messages are announced with indexes 0, 1 and 2. A 13-byte APDU gives 37 bytes, with
            // the length at vb[20].
            byte[] vb = new byte[24 + vbApdu.Length];
            vb[0] = nTimeout;
            vb[1] = nTimeout2;
            vb[2] = aPinBlock.GetPinFormatString();
            vb[3] = aPinBlock.GetPinBlockString();
            vb[4] = aPinBlock.GetPinLengthFormat();
            vb[5] = nOffsetOld;
            vb[6] = nOffsetNew;
            vb[7] = (byte)aPinBlock.NbCharMax;
            vb[8] = (byte)aPinBlock.NbCharMin;
            vb[9] = nConfirm;
            vb[10] = nValidation;
            vb[11] = 0x03;                              // bNumberMessage
            vb[12] = 0x09;                              // wLangId 0x0409
            vb[13] = 0x04;
            vb[14] = 0x00;                              // bMsgIndex1..3
            vb[15] = 0x01;
            vb[16] = 0x02;
            // bTeoPrologue[3] stays 0
            vb[20] = (byte)vbApdu.Length;               // ulDataLength, little endian
            vb[21] = (byte)(vbApdu.Length >> 8);
            Buffer.BlockCopy(vbApdu, 0, vb, 24, vbApdu.Length);
            return vb;
        }

        private static int _StatusWord(byte[] vb)
        {
            // Fewer than two bytes cannot hold SW1 SW2, so this becomes a COMException with
            // SCARD_E_PROTO_MISMATCH.
            if (vb.Length < 2)
                throw new COMException("PC/SC reader gave no status word", SCardDll.SCARD_E_PROTO_MISMATCH);
            // The last two bytes form the word: an answer ending 63 C2 gives 0x63C2.
            return (vb[vb.Length - 2] << 8) | vb[vb.Length - 1];
        }

        public void VerifyPinStart(SCardPinBlock aPinBlock, byte nTimeout, byte nTimeout2, byte nValidation, byte[] vbApdu)
        {
            // Whatever Start answers is discarded; the card's status word comes later from
            // VerifyPinFinish.
            Control(FeatureVerifyPinStart, BuildVerifyStructure(aPinBlock, nTimeout, nTimeout2, nValidation, vbApdu));
        }

        public int VerifyPinFinish()
        {
            // Must follow VerifyPinStart on the same connection; it returns the status word of the
            // command the reader sent with the entered PIN.
            return _StatusWord(Control(FeatureVerifyPinFinish, null));
        }

        public int VerifyPinDirect(SCardPinBlock aPinBlock, byte nTimeout, byte nTimeout2, byte nValidation, byte[] vbApdu)
        {
            // One call covers PIN entry and the command, and it returns the card's status word.
            return _StatusWord(Control(FeatureVerifyPinDirect, BuildVerifyStructure(aPinBlock, nTimeout, nTimeout2, nValidation, vbApdu)));
        }

        public void ModifyPinStart(SCardPinBlock aPinBlock, byte nTimeout, byte nTimeout2, byte nOffsetOld, byte nOffsetNew, byte nConfirm,
            byte nValidation, byte[] vbApdu)
        {
            // As with verify, the answer is discarded, and ModifyPinFinish supplies the status
            // word.
            Control(FeatureModifyPinStart, BuildModifyStructure(aPinBlock, nTimeout, nTimeout2, nOffsetOld, nOffsetNew, nConfirm, nValidation, vbApdu));
        }

        public int ModifyPinFinish()
        {
            return _StatusWord(Control(FeatureModifyPinFinish, null));
        }

        public byte GetKeyPressed()
        {
            byte[] vb = Control(FeatureGetKeyPressed, null);
            // An empty answer reads as 0x40, the no-key-yet value, so a polling caller keeps
            // waiting.
            return (vb.Length > 0) ? vb[0] : (byte)0x40;
        }

        public void Abort()
        {
            Control(FeatureAbort, null);
        }

        public byte[] MctReaderDirect(byte[] vbCommand)
        {
            // The command goes to the reader as is, without the SAD/DAD framing of MctUniversal.
            return Control(FeatureMctReaderDirect, vbCommand);
        }

        /// <summary>
        /// MCT universal: SAD, DAD, length (2, little endian) and the command; the answer has
        /// the same frame, and its SAD and DAD come back in the two ref arguments.
        /// </summary>
        public byte[] MctUniversal(ref byte nSAD, ref byte nDAD, byte[] vbCommand)
        {
            // The length takes two bytes, low byte first: a 300-byte command gives 2C 01.
            byte[] vbIn = new byte[4 + vbCommand.Length];
            vbIn[0] = nSAD;
            vbIn[1] = nDAD;
            vbIn[2] = (byte)vbCommand.Length;
            vbIn[3] = (byte)(vbCommand.Length >> 8);
            Buffer.BlockCopy(vbCommand, 0, vbIn, 4, vbCommand.Length);
            byte[] vbOut = Control(FeatureMctUniversal, vbIn);
            // An answer shorter than the 4-byte header gives null, and the ref arguments keep
            // their values.
            if (vbOut.Length < 4)
                return null;
            nSAD = vbOut[0];
            nDAD = vbOut[1];
            // The stated length is capped at the bytes actually received: 10 bytes with a stated
            // length of 8 give 6.
            int cb = Math.Min(vbOut[2] | (vbOut[3] << 8), vbOut.Length - 4);
            byte[] vbResponse = new byte[cb];
            Buffer.BlockCopy(vbOut, 4, vbResponse, 0, cb);
            return vbResponse;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool fDisposing)
        {
            // Both Dispose paths only disconnect; fDisposing is not looked at.
            Disconnect();
        }

        private SCardResourceManager m_aResourceManager;
        /// <summary>
        /// Card handle from SCardConnect; it is zero whenever there is no connection.
        /// </summary>
        private nint m_hCard;
        private SCardProtocolIdentifiers m_nActiveProtocol;
        private string m_sConnectedReader;
        /// <summary>
        /// Control codes indexed by feature tag. With 0x14 entries, ParseFeatures drops tags 0x14
        /// and above.
        /// </summary>
        private int[] m_vnFeatures = new int[0x14];
        /// <summary>
        /// Kept at 0x07 until the reader's PIN properties give another value.
        /// </summary>
        private byte m_nPinPropEntryValidationCondition = 0x07;
    }
}
