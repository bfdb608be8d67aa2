/*
 * Checks the smart card layer byte for byte with no reader attached. Each test builds its input
 * from spaced hex through Hex and compares the result with literal bytes or values. The tests
 * cover card-file records, status words, data-object unwrapping, APDU parsing and regeneration,
 * PIN commands and the mapping from key length to hash.
 */
using System;
using System.IO;
using Galvira.SmartCard;
using TachoPlus.SmartCardApi;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The card reader stack without a reader: the card-file records SmartcardClient writes, the status
    /// words ScCmdRet accepts, the APDUs 024 sends as 010 encodes them (the reader itself: CardReaderTests).
    /// </summary>
    public class SmartCardTests
    {
        /// <summary>
        /// Each token between single spaces is read as one hexadecimal byte, so a doubled or
        /// trailing space gives an empty token and Convert.ToByte throws.
        /// </summary>
        private static byte[] Hex(string s) => Array.ConvertAll(s.Split(' '), b => Convert.ToByte(b, 16));

        [Fact]
        public void CardFileRecords_HeaderDataAndSignature_Gen1AndGen2Tags()
        {
            var file = new MemoryStream();
            // A record opens with the FID in two bytes, a tag and a two-byte length. Here that is
            // 05 20, tag 00 and length 00 03, followed by the three data bytes.
            SmartcardClient.WriteFidHeaderAndDataToBuffer(file, new MemoryStream(Hex("01 02 03")), 0x0520, false);
            SmartcardClient.WriteFidSignatureToBuffer(file, 0x0520, Hex("AA BB"), false);
            // With the Gen2 flag the data tag is 02 and the signature tag 03, where Gen1 uses 00
            // and 01. In both cases the signature tag is the data tag plus one.
            SmartcardClient.WriteFidHeaderAndDataToBuffer(file, new MemoryStream(Hex("04")), 0x0501, true);
            SmartcardClient.WriteFidSignatureToBuffer(file, 0x0501, Hex("CC"), true);
            Assert.Equal(Hex("05 20 00 00 03 01 02 03 05 20 01 00 02 AA BB 05 01 02 00 01 04 05 01 03 00 01 CC"), file.ToArray());

            // With a length, only that many bytes from the start of the data are written.
            var cert = new MemoryStream();
            cert.Write(Hex("10 11 12 13"), 0, 4);
            var part = new MemoryStream();
            // The header's length field is the limit 00 02, not the stream's four bytes.
            SmartcardClient.WriteFidHeaderAndDataToBuffer(part, cert, 0xC100, true, 2);
            Assert.Equal(Hex("C1 00 02 00 02 10 11"), part.ToArray());
        }

        [Theory]
        [InlineData(0x90, 0x00, true)]
        [InlineData(0x61, 0x10, true)]
        [InlineData(0x62, 0x82, true)]
        [InlineData(0x62, 0x81, false)]
        [InlineData(0x6A, 0x82, false)]
        [InlineData(0x6B, 0x00, false)]
        public void StatusWord_IsOk(byte sw1, byte sw2, bool ok)
        {
            // 90 00, 61 10 and 62 82 pass while 62 81 fails, so within SW1 62 the result depends
            // on SW2.
            Assert.Equal(ok, new ScCmdRet { SW1 = sw1, SW2 = sw2 }.IsOk);
        }

        [Fact]
        public void DataObjectReply_TagAndLengthStripped()
        {
            // 81 is the BER long length form with one length byte after it. The header is
            // therefore tag plus two bytes, 3 in all, and GetData returns the three bytes that
            // follow.
            var longForm = new ScCmdRet { IsResponseDataObject = true, RawData = Hex("53 81 03 01 02 03") };
            Assert.Equal(3, longForm.GetDataObjectHeaderSize());
            Assert.Equal(Hex("01 02 03"), longForm.GetData());
            Assert.Equal(0x53, longForm.DataObjectTag);

            var shortForm = new ScCmdRet { IsResponseDataObject = true, RawData = Hex("53 02 0A 0B") };
            Assert.Equal(Hex("0A 0B"), shortForm.GetData());
            Assert.Equal(2, shortForm.DataLength);

            var plain = new ScCmdRet { RawData = Hex("53 02 0A 0B") };
            Assert.Equal(4, plain.DataLength);
        }

        [Theory]
        [InlineData("00 A4 02 0C 02 05 01", 3, 2, 0)]          // SELECT EF 0501
        [InlineData("00 B0 01 FE FF", 2, 0, 255)]              // READ BINARY 255 bytes
        [InlineData("FF CA 00 00 00", 2, 0, 256)]              // GET UID, Le 00 = 256
        [InlineData("80 2A 90 00", 1, 0, 0)]                   // PERFORM HASH
        [InlineData("00 B1 00 00 04 54 02 80 00 00", 4, 4, 256)] // READ BINARY odd INS, offset 0x8000
        public void CommandApdu_ParsedCaseAndLengths_GenerateSameBytes(string apdu, int apduCase, int lc, int le)
        {
            // Cases follow ISO 7816-4: 1 is header only, 2 has Le, 3 has Lc and data, 4 has both.
            // The last row carries data 54 02 80 00 and Le 00, giving Lc 4 and Le 256.
            CardCommandAPDU command = CardCommandAPDU.ParseBytes(Hex(apdu));
            Assert.Equal(apduCase, command.Case);
            Assert.Equal(lc, command.Lc);
            Assert.Equal(le, command.Le);
            Assert.Equal(Hex(apdu), command.GenerateBytes());
        }

        [Fact]
        public void CommandApdu_LongData_IsExtended_InvalidLengths_Null()
        {
            // 300 data bytes exceed the 255 a short Lc holds, so the command turns extended. After
            // the header come 00 and the two-byte length 01 2C, making 4 + 3 + 300 = 307 bytes.
            var command = new CardCommandAPDU(0x00, 0xD6, 0x00, 0x00, new byte[300]);
            Assert.True(command.IsExtended);
            byte[] bytes = command.GenerateBytes();
            Assert.Equal(Hex("00 D6 00 00 00 01 2C"), new ArraySegment<byte>(bytes, 0, 7));
            Assert.Equal(307, bytes.Length);
            Assert.Equal(300, CardCommandAPDU.ParseBytes(bytes).Lc);
            // an extended Le of 256 fits a short APDU again (Le 00)
            Assert.Equal(Hex("00 B0 00 00 00"), CardCommandAPDU.ParseBytes(Hex("00 B0 00 00 00 01 00")).GenerateBytes());

            // Three bytes are short of a four-byte header, and the second input declares Lc 5 but
            // carries only two data bytes. Both parse to null instead of throwing.
            Assert.Null(CardCommandAPDU.ParseBytes(Hex("00 A4 02")));
            Assert.Null(CardCommandAPDU.ParseBytes(Hex("00 A4 02 0C 05 01 02")));
        }

        [Fact]
        public void ResponseApdu_DataAndStatusWord()
        {
            CardResponseAPDU response = CardResponseAPDU.ParseBytes(Hex("01 02 03 61 10"));
            Assert.Equal(0x6110, response.SW);
            Assert.Equal(3, response.Lr);
            response.AppendData(Hex("04"));
            // Appending 04 gives four data bytes and truncating keeps the first two, while the
            // status word stays at the end.
            response.TruncateData(2);
            Assert.Equal(Hex("01 02 61 10"), response.GenerateBytes());
            Assert.Null(CardResponseAPDU.ParseBytes(Hex("90 00")).GetData());
            Assert.Null(CardResponseAPDU.ParseBytes(Hex("90")));
        }

        [Fact]
        public void PinControl_Format2Block_AndReaderVerifyCommand()
        {
            var verify = new CardCommandAPDU(0x00, 0x20, 0x00, 0x81, Hex("FF FF FF FF FF FF FF FF"));
            // This template gives 4 header bytes, Lc and 8 data bytes, 13 in all. Adding control
            // byte and position makes 15 (0F), and tag 52 with its length byte brings it to the
            // keypad command's Lc of 17 (0x11).
            var pin = new CardPinControl(verify, CardPinEncoding.Format2PinBlock, 0);
            Assert.Equal(Hex("00 20 00 81 08 24 12 34 FF FF FF FF FF"), pin.BuildCardCommandAPDU("1234").GenerateBytes());
            Assert.Null(pin.BuildCardCommandAPDU("12"));   // format 2 takes 4 to 12 digits

            // CT-BCS PERFORM VERIFICATION for the reader's keypad: tag 52 with control byte, PIN position, template.
            Assert.Equal(Hex("20 18 01 00 11 52 0F 02 06 00 20 00 81 08 FF FF FF FF FF FF FF FF"),
                pin.BuildTerminalCommandAPDU(0, null, 0).GenerateBytes());
        }

        [Theory]
        [InlineData(256, SecureHashAlgorythmType.SHA256)]
        [InlineData(384, SecureHashAlgorythmType.SHA384)]
        [InlineData(521, SecureHashAlgorythmType.SHA512)]
        [InlineData(2048, SecureHashAlgorythmType.NONE)]
        public void HashAlgorithm_FromKeyLength(int bits, SecureHashAlgorythmType expected)
        {
            // Only 256, 384 and 521 map to a hash; 2048 yields NONE.
            Assert.Equal(expected, SecureHashAlgorythmTypeUtils.GetSecureHashAlgorythmType(bits));
        }
    }
}
