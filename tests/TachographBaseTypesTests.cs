/*
 * Feeds hand-built byte arrays through BsBufferItem into the tachograph base types, then checks
 * the decoded values and how far each constructor moved the buffer's Pos. Bytes joins the pieces
 * of a record in argument order, so each array reads in the same order as the comment above it
 * lists the fields. Several tests read two values from one buffer, which shows that each
 * constructor starts where the previous one stopped and that a record's header, not the data after
 * it, decides where reading ends.
 */
using System;
using System.Linq;
using System.Text;
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// Decoding of byte sequences laid out as in tachograph downloads (Annex 1B/1C) into the base types.
    /// </summary>
    public class TachographBaseTypesTests
    {
        /// <summary>
        /// Concatenates the parts in argument order. A string becomes its ISO-8859-1 bytes, one
        /// byte per character, so "DF000001234560" gives 14 bytes. A byte array is taken as it is.
        /// Any other value goes through Convert.ToByte, which throws OverflowException for an int
        /// above 255.
        /// </summary>
        private static byte[] Bytes(params object[] parts)
        {
            return parts.SelectMany(p => p is string s ? Encoding.GetEncoding("ISO-8859-1").GetBytes(s)
                                       : p is byte[] a ? a
                                       : new[] { Convert.ToByte(p) }).ToArray();
        }

        // 2020-01-01 00:00:00 UTC is 1577836800 = 0x5E0BE100 seconds after 1970.
        private static readonly byte[] NewYear2020 = { 0x5E, 0x0B, 0xE1, 0x00 };

        [Fact]
        public void TimeRealIsSecondsSince1970Utc()
        {
            // Eight bytes: the 2020 timestamp, then four 0xFF bytes, which TimeReal reports as
            // empty or invalid.
            var buffer = new BsBufferItem(Bytes(NewYear2020, 0xFF, 0xFF, 0xFF, 0xFF));

            // Both constructors read from the same buffer, four bytes each, so unset gets the 0xFF
            // bytes and Pos ends at 8.
            var time = new TimeReal(buffer);
            var unset = new TimeReal(buffer);

            Assert.Equal(new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc), (DateTime)time);
            Assert.Equal(DateTimeKind.Utc, time.DateValue.Kind);
            Assert.False(time.IsEmptyOrInvalid);
            Assert.True(unset.IsEmptyOrInvalid);
            Assert.Equal(8, buffer.Pos);
            // The DateTime constructor goes the other way: Native gives back the same four bytes,
            // most significant first, that the buffer held.
            Assert.Equal(NewYear2020, new TimeReal(new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Native);
        }

        [Fact]
        public void FullCardNumberCarriesTheGenerationByteOnlyInGen2Data()
        {
            // driver card (1), issued by D (13), card number "DF000001234560" + replacement "0" + renewal "1"
            byte[] card = Bytes(0x01, 0x0D, "DF000001234560", "0", "1", 0x02);

            // With Gen2Version1 the trailing 0x02 is read as the generation. With Gen1 reading
            // stops after the 18-byte card number and the generation is reported as 1; Pos 18 on
            // gen1Buffer shows the last byte stayed unread.
            var gen2 = new FullCardNumberAndGeneration(new BsBufferItem(card), DataStructureVersion.Gen2Version1);
            var gen1Buffer = new BsBufferItem(card);
            var gen1 = new FullCardNumberAndGeneration(gen1Buffer, DataStructureVersion.Gen1);

            Assert.Equal(EquipmentType.DriverCard, gen2.FullCardNumber.CardType);
            Assert.Equal(GaltaFen.DataContract.TachoGroups.NationNumeric.D, gen2.FullCardNumber.CardIssuingMemberState);
            Assert.Equal("DF000001234560", gen2.CardNumber.DriverIdentification);
            Assert.Equal(2, gen2.Generation);
            Assert.Equal(1, gen1.Generation);
            Assert.Equal(18, gen1Buffer.Pos);
            // NativeNoType is the 17 bytes after the card type: the issuing state byte plus the 16
            // characters of number, replacement and renewal.
            Assert.Equal(card.Skip(1).Take(17).ToArray(), gen1.FullCardNumber.NativeNoType);
            // Eighteen zero bytes decode as an empty card number.
            Assert.True(new FullCardNumber(new BsBufferItem(new byte[18])).IsEmpty);
        }

        [Fact]
        public void RecordArrayReadsNRecordsOfTheHeaderRecordSize()
        {
            // Specific conditions (type 09), records of 6 bytes (one more than this reader knows), 2 records.
            byte[] data = Bytes(0x09, 0x00, 0x06, 0x00, 0x02,
                                NewYear2020, 0x01, 0xEE,
                                NewYear2020, 0x02, 0xEE,
                                0xAB);
            // Header: record type (1 byte), record size (2 bytes, here 6) and record count (2
            // bytes, here 2). Each record is a 4-byte time, a 1-byte condition type and the extra
            // 0xEE.
            var buffer = new BsBufferItem(data);

            // The array steps by the header's record size, not by the size of the fields it
            // decodes, so each 0xEE is skipped and the second record's type byte lands on 0x02.
            var array = new SpecificConditionRecordArray(buffer);

            Assert.Equal(RecordType.SpecificConditionRecord, array.RecordType);
            Assert.Equal(2, array.Records.Count);
            Assert.Equal(SpecificConditionType.Out_of_scope_Begin, array.Records[0].SpecificConditionType);
            Assert.Equal(SpecificConditionType.Out_of_scope_End, array.GetLastRecord().SpecificConditionType);
            // 5 + 2 * 6 = 17, so the trailing 0xAB stays unread.
            Assert.Equal(5 + 2 * 6, buffer.Pos);
        }

        [Fact]
        public void NameIsDecodedWithTheCodePageOfItsFirstByte()
        {
            // code page 1 = ISO-8859-1, 0xFC = u umlaut; 35 bytes of text padded with blanks
            var name = new NameCP(new BsBufferItem(Bytes(0x01, "M\u00FCller".PadRight(35))));
            // IA5_STRING takes its length as an argument; all 17 characters of the VIN are read.
            var vin = new IA5_STRING(new BsBufferItem(Bytes("WDB9634031L123456")), 17);

            // The blank padding after the name is trimmed from the decoded string.
            Assert.Equal("M\u00FCller", (string)name);
            Assert.Equal("WDB9634031L123456", (string)vin);
        }

        [Fact]
        public void CheckMovesOnlyPastTheExpectedValue()
        {
            // Check compares the next byte with the expected value and moves past it only on a
            // match.
            var buffer = new BsBufferItem(Bytes(0x76, 0x21));

            Assert.False(buffer.Check(1, 0x21u));
            Assert.Equal(0, buffer.Pos);
            Assert.True(BsUtil.Check(buffer, 1, 0x76u));
            Assert.Equal(1, buffer.Pos);
            // The expected-value constructor of INTEGER_U8 throws ApplicationException when the
            // byte it reads, 0x21, is not 0x22.
            Assert.Throws<ApplicationException>(() => new INTEGER_U8(buffer, 0x22));
        }

        [Fact]
        public void DailyActivityRecordEndsAtItsRecordLength()
        {
            // previous length 0, length 16, date, presence counter BCD 0123, 100 km,
            // 08:00 driver slot driving (0x19E0), 00:00 co-driver slot work (0x9000), then the next record
            byte[] data = Bytes(0x00, 0x00, 0x00, 0x10, NewYear2020, 0x01, 0x23, 0x00, 0x64,
                                0x19, 0xE0, 0x90, 0x00, 0x00, 0x10);
            // Bytes 0–1 hold the previous record's length and bytes 2–3 this record's length, 16.
            // After date, counter and distance, 4 bytes are left: two 2-byte activity changes.
            var buffer = new BsBufferItem(data);

            var day = new CardActivityDailyRecord(buffer);

            Assert.Equal(new DateTime(2020, 1, 1), day.RecordDate.DateValue.Date);
            Assert.Equal("123", day.DailyPresenceCounter.ToCSV());
            Assert.Equal(100, (ushort)day.DayDistance);
            // The record's own length ends the read, so the final 0x00 0x10 stay for the next
            // record.
            Assert.Equal(16, buffer.Pos);
            var driving = day.ActivityChangeInfoList[0];
            Assert.Equal(ActivitiyType.Drive, driving.Activity);
            Assert.Equal(ActivitiySlot.Driver, driving.Slot);
            // 0x19E0 has 0x1E0 = 480 in its low 11 bits: 480 minutes, 8 hours.
            Assert.Equal(TimeSpan.FromHours(8), driving.Time);
            Assert.Equal(ActivitiyType.Work, day.ActivityChangeInfoList[1].Activity);
            Assert.Equal(ActivitiySlot.CoDriver, day.ActivityChangeInfoList[1].Slot);
        }

        [Fact]
        public void DailyActivityRecordShorterThanItsFixedPartIsRejected()
        {
            // A record length of 0 is shorter than the lengths, date, counter and distance that
            // precede the activity changes, so the constructor throws instead of reading on.
            var buffer = new BsBufferItem(Bytes(0x00, 0x00, 0x00, 0x00, NewYear2020, 0x00, 0x00, 0x00, 0x00));

            Assert.Throws<ApplicationException>(() => new CardActivityDailyRecord(buffer));
        }
    }
}
