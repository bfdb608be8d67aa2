/*
 * Sends command APDUs to a card through PC/SC and runs PIN entry on a reader's own keypad.
 * SendCommand transmits raw on any protocol but T=0. On T=0 it routes short case 2 and case 4
 * commands, and extended case 2, 3 and 4 commands, through GET RESPONSE (INS C0), ENVELOPE (INS
 * C2) and corrected-Le resends. Every path ends in _Transmit, which traces each exchange.
 * VerifyPinSecure and ModifyPinSecure take the first reader capability found in a fixed order and
 * get their commands or PIN blocks from a CardPinControl. Some reader status words are turned into
 * a null result instead of a response.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using Galvira.SmartCard.PcSc;

namespace Galvira.SmartCard
{
    /// <summary>
    /// Adds APDU-level exchange and secure PIN entry on top of the SCardComm features the reader
    /// reports, such as ActiveProtocol and the Feature* values.
    /// </summary>
    public class CardPcScTerminalBase : SCardComm
    {
        public CardPcScTerminalBase(SCardResourceManager aResourceManager)
            : base(aResourceManager)
        {
        }

        //
        // 0 BASE
        //
        public CardResponseAPDU SendCommand(CardCommandAPDU aCommandAPDU)
        {
            // The exception carries no parameter name.
            if (null == aCommandAPDU)
                throw new ArgumentNullException();

            CardResponseAPDU aResponseAPDU;
            // Only T=0 needs the extra handling; every other protocol sends the command exactly as
            // built.
            if (ActiveProtocol == SCardProtocolIdentifiers.T0)
                aResponseAPDU = _SendCommandT0(aCommandAPDU);
            else
                aResponseAPDU = _Transmit(aCommandAPDU);

            return aResponseAPDU;
        }

        public CardResponseAPDU VerifyPinSecure(IWin32Window aOwner, ICardDialogs aDialogs, CardPinControl aPinControl, string sHeading, string sPrompt)
        {
            if (null == aDialogs || null == aPinControl || null == sHeading || null == sPrompt)
                throw new ArgumentNullException();

            CardResponseAPDU aResponseAPDU = null;

            // The Reiner branch sends a terminal command for slot 0, with no label and no timeout,
            // back through SendCommand. Status words 6400 and 6401 become a null result.
            if (IsReinerSCT)
            {
                CardCommandAPDU aCADTAPDU;
                aCADTAPDU = aPinControl.BuildTerminalCommandAPDU(0, null, 0);
                aResponseAPDU = SendCommand(aCADTAPDU);
                if (aResponseAPDU != null && (aResponseAPDU.SW == 0x6400 || aResponseAPDU.SW == 0x6401))
                    aResponseAPDU = null;
            }
            else if (0 != FeatureVerifyPinStart && 0 != FeatureVerifyPinFinish && 0 != FeatureGetKeyPressed)
            {
                SCardPinBlock aPinBlock = aPinControl.BuildPinBlock();
                // Starts at 0x02 when confirmation is required and 0x03 otherwise, then keeps only
                // the bits also set in the reader's entry validation condition. Example: with
                // MustConfirm false and a condition of 0x02, v is 0x02.
                byte v = (byte)(aPinControl.MustConfirm ? 0x02 : 0x03);
                v &= PinPropEntryValidationCondition;

                // Puts the reader into secure entry with the fixed values 60 and 10, the
                // validation byte and the full template bytes. The matching VerifyPinFinish or
                // Abort below must follow.
                VerifyPinStart(
                    aPinBlock,
                    60,
                    10,
                    v,
                    aPinControl.Template.GenerateBytes());

                // The dialog polls the reader through _GetKeyPressed while the user types on the
                // keypad. A cancel button is offered only when the reader supports abort.
                DialogResult dr =
                    aDialogs.EnterPinSecure(
                        aOwner,                  // owner
                        aPinControl,             // pin entry specs
                        _GetKeyPressed,          // key fetcher
                        sHeading,                // pin entry heading
                        sPrompt,                 // pin entry prompt
                        ConnectedReader,
                        0 != FeatureAbort);      // show cancel button in silent mode dialog

                if (DialogResult.OK == dr)
                {
                    // The finish call returns a bare status word. 6400 to 6403 and 6B80 give null,
                    // and any other value is wrapped as a response.
                    int w = VerifyPinFinish();
                    if (0x6400 == w || 0x6401 == w || 0x6402 == w || 0x6403 == w || 0x6B80 == w)
                        aResponseAPDU = null;
                    else
                        aResponseAPDU = new CardResponseAPDU(w);
                }
                else if (0 != FeatureAbort)
                {
                    // Abort ends secure entry in place of a finish, and the result stays null.
                    Abort();
                }
                else
                {
                    VerifyPinFinish(); // clear secure input mode
                    aResponseAPDU = null;
                }
            }
            else if (0 != FeatureVerifyPinDirect)
            {
                SCardPinBlock aPinBlock = aPinControl.BuildPinBlock();
                byte v = (byte)(aPinControl.MustConfirm ? 0x02 : 0x03);
                v &= PinPropEntryValidationCondition;

                // This one-call variant shows no dialog. It uses the same PIN block, fixed values
                // and validation byte as the start/finish path.
                int w = VerifyPinDirect(
                    aPinBlock,
                    60,
                    10,
                    v,
                    aPinControl.Template.GenerateBytes());

                if (0x6400 == w || 0x6401 == w || 0x6402 == w || 0x6403 == w || 0x6B80 == w)
                    aResponseAPDU = null;
                else
                    aResponseAPDU = new CardResponseAPDU(w);
            }
            else if (0 != FeatureMctReaderDirect || 0 != FeatureMctUniversal)
            {
                // Both MCT variants get the same terminal command bytes. MctReaderDirect is
                // preferred when the reader offers both.
                byte[] abCADT = aPinControl.BuildTerminalCommandAPDU(0, null, 0).GenerateBytes();
                byte[] abResponseAPDU = null;
                if (0 != FeatureMctReaderDirect)
                {
                    abResponseAPDU = MctReaderDirect(abCADT);
                }
                else
                {
                    // The unit id and response byte go in by reference, and their values after the
                    // call are not read.
                    byte bUnitID = 2;
                    byte bResponse = 1;
                    abResponseAPDU = MctUniversal(ref bUnitID, ref bResponse, abCADT);
                }
                aResponseAPDU = CardResponseAPDU.ParseBytes(abResponseAPDU);
                if (aResponseAPDU != null && (aResponseAPDU.SW == 0x6400 || aResponseAPDU.SW == 0x6401))
                    aResponseAPDU = null;
            }
            else
            {
                // Reached only when none of the capabilities above is present. CanVerifyPinSecure
                // reports the same conditions, so callers can check it first.
                throw new NotSupportedException();
            }

            return aResponseAPDU;
        }

        /// <summary>
        /// Tests the same capabilities, in the same order, as the branches of VerifyPinSecure.
        /// </summary>
        public bool CanVerifyPinSecure
        {
            get
            {
                if (IsReinerSCT)
                    return true;

                return ( 
                    ( 0 != FeatureMctReaderDirect ) ||
                    ( 0 != FeatureMctUniversal ) ||
                    ( 0 != FeatureVerifyPinDirect ) ||
                    ( 0 != FeatureVerifyPinStart && 0 != FeatureVerifyPinFinish && 0 != FeatureGetKeyPressed )
                    );
            }
        }

        /// <summary>
        /// Prefers the MCT universal command, then the start/finish pair. The dialogs, owner,
        /// heading and prompt are only checked for null.
        /// </summary>
        public CardResponseAPDU ModifyPinSecure(IWin32Window aOwner, ICardDialogs aDialogs, CardPinControl aPinControl, string sHeading, string sPrompt)
        {
            if (null == aDialogs || null == aPinControl || null == sHeading || null == sPrompt)
                throw new ArgumentNullException();

            CardResponseAPDU aResponseAPDU = null;

            if (0 != FeatureMctUniversal)
            {
                byte bUnitID = 2;
                byte bResponse = 1;
                byte[] abResponseAPDU = MctUniversal(ref bUnitID, ref bResponse, aPinControl.BuildTerminalModifyCommandAPDU(0, null, 0).GenerateBytes());
                aResponseAPDU = CardResponseAPDU.ParseBytes(abResponseAPDU);
            }
            else if (0 != FeatureModifyPinStart && 0 != FeatureModifyPinFinish && 0 != FeatureGetKeyPressed)
            {
                SCardPinBlock aPinBlock = aPinControl.BuildPinBlock();
                byte v = (byte)(aPinControl.MustConfirm ? 0x02 : 0x03);
                v &= PinPropEntryValidationCondition;

                // Offsets are cut to a byte and passed with the fixed values 60, 10 and 3.
                // ModifyPinFinish is called right after, and every status word it returns is
                // wrapped in a response.
                ModifyPinStart(
                    aPinBlock,
                    60,
                    10,
                    (byte)aPinControl.Offset,
                    (byte)aPinControl.Offset2,
                    3,
                    v,
                    aPinControl.Template.GenerateBytes());

                aResponseAPDU = new CardResponseAPDU(ModifyPinFinish());
            }
            else
            {
                throw new NotSupportedException();
            }

            return aResponseAPDU;
        }

        public bool CanModifyPinSecure
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Adapts GetKeyPressed to the key-fetcher callback shape used by the dialog. Any exception
        /// is turned into 0x40, so a failed poll reads as no key instead of ending the dialog.
        /// </summary>
        private byte _GetKeyPressed(object aSender, EventArgs aEventArgs)
        {
            try
            {
                return GetKeyPressed();
            }
            catch
            {
                return 0x40;    // no key in progress
            }
        }

        //
        // T0 Considerations
        //

        /// <summary>
        /// Implements T=0 subsending use-cases for all combinations
        /// of command data length (case 2 - 4), expected response data
        /// length (short <= 255, extended <= 65535) and card
        /// response (wrong Le, 61xx, 6cxx).
        /// </summary>
        private CardResponseAPDU _SendCommandT0(CardCommandAPDU aCommandAPDU)
        {
            // Short case 1 and case 3 commands, and any other combination, fall through to plain
            // transmission.
            if (2 == aCommandAPDU.Case && !aCommandAPDU.IsExtended)
                return _SendCase2ShortT0(aCommandAPDU);

            if (4 == aCommandAPDU.Case && !aCommandAPDU.IsExtended)
                return _SendCase4ShortT0(aCommandAPDU);

            if (2 == aCommandAPDU.Case && aCommandAPDU.IsExtended)
                return _SendCase2ExtendedT0(aCommandAPDU);

            if (3 == aCommandAPDU.Case && aCommandAPDU.IsExtended)
                return _SendCase3ExtendedT0(aCommandAPDU);

            if (4 == aCommandAPDU.Case && aCommandAPDU.IsExtended)
                return _SendCase4ExtendedT0(aCommandAPDU);

            // direct transmit case
            return _Transmit(aCommandAPDU);
        }

        /// <summary>
        /// nLa is SW2 from a 6Cxx reply, where 0 means 256. The clone is resent with that Le, and
        /// its data is cut back to the original Le. Example: Le 32 with reply 6C10 resends with Le
        /// 16, and reply 6C00 resends with Le 256.
        /// </summary>
        private CardResponseAPDU _SendRetryT0(CardCommandAPDU aCommandAPDU, int nLa)
        {
            // in T0 we cannot do re-sending, we have to completely
            // RE-TRANSMIT the original command with corrected Le
            CardCommandAPDU aRetryCommandAPDU = (CardCommandAPDU)aCommandAPDU.Clone();
            aRetryCommandAPDU.Le = (0 == nLa) ? 256 : nLa;
            CardResponseAPDU aResponseAPDU = _Transmit(aRetryCommandAPDU);
            aResponseAPDU.TruncateData(aCommandAPDU.Le);
            return aResponseAPDU;
        }

        /// <summary>
        /// Builds a GET RESPONSE with P1 and P2 zero that asks for nLe bytes.
        /// </summary>
        private CardResponseAPDU _SendGetResponseT0(byte nCLA, int nLe)
        {
            CardCommandAPDU aGetResponseAPDU =
                new CardCommandAPDU(nCLA, 0xC0, 0x00, 0x00, nLe);
            return _Transmit(aGetResponseAPDU);
        }

        /// <summary>
        /// Collects data from repeated GET RESPONSEs into a fresh 9000 response while the card
        /// answers 61xx and fewer than nLe bytes have arrived. Each request asks for the smaller of
        /// the announced count and the bytes still missing. The final status word is that of the
        /// last exchange. Example: nLe 600 and nLx 0 asks 256, then 256, then 88.
        /// </summary>
        private CardResponseAPDU _SendMultiGetResponseT0(byte nCLA, int nLe, int nLx)
        {
            CardResponseAPDU aResponseAPDU = new CardResponseAPDU(0x9000);
            CardResponseAPDU aGetResponseAPDU;
            int nLeToGet = nLe;
            do
            {
                // translate Lx into Lr (00 = 256)
                if (0 == nLx)
                    nLx = 256;
                aGetResponseAPDU = _SendGetResponseT0(nCLA, Math.Min(nLx, nLeToGet));
                if (aGetResponseAPDU.Lr > 0)
                {
                    aResponseAPDU.AppendData(aGetResponseAPDU.GetData());
                    nLeToGet -= aGetResponseAPDU.Lr;
                }
                // In a 61xx reply, SW2 is the count the card still has ready. For any other SW1
                // the loop ends anyway.
                nLx = aGetResponseAPDU.SW2;
            }
            while ((nLeToGet > 0) && (0x61 == aGetResponseAPDU.SW1));
            aResponseAPDU.SW = aGetResponseAPDU.SW;
            return aResponseAPDU;
        }

        private CardResponseAPDU _SendEnvelopeT0(byte nCLA, byte[] vbData, int nOffset, int nLc)
        {
            CardCommandAPDU aEnvelopeAPDU =
                new CardCommandAPDU(nCLA, 0xC2, 0x00, 0x00);
            aEnvelopeAPDU.SetData(vbData, nOffset, nLc);
            return _Transmit(aEnvelopeAPDU);
        }

        /// <summary>
        /// Splits the serialized command into ENVELOPEs of at most 255 bytes, so 600 bytes go as
        /// 255, 255 and 90. It stops sending chunks at the first reply other than 9000. After the
        /// loop it always sends an empty ENVELOPE and returns that reply.
        /// </summary>
        private CardResponseAPDU _SendMultiEnvelopeT0(byte nCLA, byte[] vbData)
        {
            int cbRemaining = vbData.Length;
            while (cbRemaining > 0)
            {
                int nLc = Math.Min(cbRemaining, 255);
                if (0x9000 != _SendEnvelopeT0(nCLA, vbData, vbData.Length - cbRemaining, nLc).SW)
                    break;
                cbRemaining -= nLc;
            }
            CardCommandAPDU aExecuteAPDU =
                new CardCommandAPDU(nCLA, 0xC2, 0x00, 0x00);
            return _Transmit(aExecuteAPDU);
        }

        /// <summary>
        /// If the card rejects Le with 6Cxx, the command is sent again with the length the card
        /// named.
        /// </summary>
        private CardResponseAPDU _SendCase2ShortT0(CardCommandAPDU aCommandAPDU)
        {
            CardResponseAPDU aResponseAPDU = _Transmit(aCommandAPDU);
            if (0x6C == aResponseAPDU.SW1)
                aResponseAPDU = _SendRetryT0(aCommandAPDU, aResponseAPDU.SW2);
            return aResponseAPDU;
        }

        /// <summary>
        /// Sends the data with Le 0 on a clone, so the original keeps the Le needed for the
        /// follow-up. A 9000 reply with no data gets one GET RESPONSE for Le, which is resent with
        /// a corrected length on 6Cxx. A 61xx reply gets one GET RESPONSE for the smaller of SW2 (0
        /// meaning 256) and Le. Any other reply is returned as is.
        /// </summary>
        private CardResponseAPDU _SendCase4ShortT0(CardCommandAPDU aCommandAPDU)
        {
            CardResponseAPDU aResponseAPDU;
            CardCommandAPDU aTempCommandAPDU;

            aTempCommandAPDU = (CardCommandAPDU)aCommandAPDU.Clone();
            aTempCommandAPDU.Le = 0;
            aResponseAPDU = _Transmit(aTempCommandAPDU);
            if (0x9000 == aResponseAPDU.SW && 0 == aResponseAPDU.Lr)
            {
                aResponseAPDU = _SendGetResponseT0(aCommandAPDU.CLA, aCommandAPDU.Le);
                if (0x6C == aResponseAPDU.SW1)
                    aResponseAPDU = _SendRetryT0(new CardCommandAPDU(aCommandAPDU.CLA, 0xC0, 0x00, 0x00, aCommandAPDU.Le), aResponseAPDU.SW2);
            }
            else if (0x61 == aResponseAPDU.SW1 && 0 == aResponseAPDU.Lr)
            {
                aResponseAPDU = _SendGetResponseT0(aCommandAPDU.CLA, Math.Min((0 == aResponseAPDU.SW2) ? 256 : aResponseAPDU.SW2, aCommandAPDU.Le));
            }
            return aResponseAPDU;
        }

        /// <summary>
        /// Asks for 256, the largest short Le. On 6Cxx the retry cuts data to 256 because it is
        /// based on the clone. On 61xx with no data, the rest is fetched up to the original
        /// extended Le.
        /// </summary>
        private CardResponseAPDU _SendCase2ExtendedT0(CardCommandAPDU aCommandAPDU)
        {
            CardCommandAPDU aTempCommandAPDU;
            CardResponseAPDU aResponseAPDU;

            aTempCommandAPDU = (CardCommandAPDU)aCommandAPDU.Clone();
            aTempCommandAPDU.Le = 256;
            aResponseAPDU = _Transmit(aTempCommandAPDU);
            if (0x6C == aResponseAPDU.SW1)
            {
                aResponseAPDU = _SendRetryT0(aTempCommandAPDU, aResponseAPDU.SW2);
            }
            else if ((0x61 == aResponseAPDU.SW1) && (0 == aResponseAPDU.Lr))
            {
                aResponseAPDU = _SendMultiGetResponseT0(aCommandAPDU.CLA, aCommandAPDU.Le, aResponseAPDU.SW2);
            }
            return aResponseAPDU;
        }

        /// <summary>
        /// The whole serialized command, header included, travels as ENVELOPE data.
        /// </summary>
        private CardResponseAPDU _SendCase3ExtendedT0(CardCommandAPDU aCommandAPDU)
        {
            byte[] vbData = aCommandAPDU.GenerateBytes();
            return _SendMultiEnvelopeT0(aCommandAPDU.CLA, vbData);
        }

        /// <summary>
        /// Data over 255 bytes goes by ENVELOPE, and shorter data is sent once with Le 0. A 90xx
        /// reply then fetches up to Le, with the first request sized at Le when Le is 256 or less,
        /// else at 0 (256). Example: Le 1000 fetches 256 first. A 61xx reply starts from SW2
        /// instead.
        /// </summary>
        private CardResponseAPDU _SendCase4ExtendedT0(CardCommandAPDU aCommandAPDU)
        {
            CardResponseAPDU aResponseAPDU;
            if (aCommandAPDU.Lc > 255)
            {
                byte[] vbData = aCommandAPDU.GenerateBytes();
                aResponseAPDU = _SendMultiEnvelopeT0(aCommandAPDU.CLA, vbData);
            }
            else
            {
                CardCommandAPDU aTempCommandAPDU = (CardCommandAPDU)aCommandAPDU.Clone();
                aTempCommandAPDU.Le = 0;
                aResponseAPDU = _Transmit(aTempCommandAPDU);
            }
            if (0x90 == aResponseAPDU.SW1)
            {
                aResponseAPDU = _SendMultiGetResponseT0(aCommandAPDU.CLA, aCommandAPDU.Le, (aCommandAPDU.Le < 257) ? aCommandAPDU.Le : 0);
            }
            else if (0x61 == aResponseAPDU.SW1)
            {
                aResponseAPDU = _SendMultiGetResponseT0(aCommandAPDU.CLA, aCommandAPDU.Le, aResponseAPDU.SW2);
            }
            return aResponseAPDU;
        }
        
        /// <summary>
        /// Transmit a command APDU and get the response APDU, using raw transmission.
        /// </summary>
        private CardResponseAPDU _Transmit(CardCommandAPDU aCommandAPDU)
        {
            System.Diagnostics.Trace.WriteLine(aCommandAPDU.ToString());

            // transmit the command
            byte[] vbRecvBuffer;
            Transmit(aCommandAPDU.GenerateBytes(), out vbRecvBuffer);

            // translate response to response data object
            CardResponseAPDU aResponseAPDU = CardResponseAPDU.ParseBytes(vbRecvBuffer);
            if (null != aResponseAPDU)
                System.Diagnostics.Trace.WriteLine(aResponseAPDU.ToString());

            return aResponseAPDU;
        }
    }
}
