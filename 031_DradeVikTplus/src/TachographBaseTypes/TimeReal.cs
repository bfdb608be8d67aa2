/*
 * TimeReal (Annex 1B/1C): date and time as the number of seconds since 1970-01-01 00:00:00 UTC,
 * four bytes big-endian. 0 and 0xFFFFFFFF stand for "no time". TimeRealRecordArray is the Gen2
 * record array of it (CurrentDateTime, DateOfDayDownloaded).
 */
using System;
using System.Globalization;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public class TimeReal : BsBufferItem
    {
        public const int SIZE = 4;

        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly uint seconds;

        public TimeReal(IBsBuffer b) : base(b, SIZE)
        {
            seconds = BsUtil.Load(Buffer, Start, SIZE);
        }

        /// <summary>
        /// Encodes a date (taken as UTC) into a fresh four-byte buffer, e.g. for a download request.
        /// </summary>
        public TimeReal(DateTime date) : base(new BsBufferItem(Encode(date)), SIZE)
        {
            seconds = BsUtil.Load(Buffer, Start, SIZE);
        }

        private static byte[] Encode(DateTime date)
        {
            var buffer = new byte[SIZE];
            var utc = date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : date;
            BsUtil.Write((uint)(utc - Epoch).TotalSeconds, buffer, 0, SIZE);
            return buffer;
        }

        public uint Seconds => seconds;

        /// <summary>
        /// The time in UTC, as stored: 0 gives 1970-01-01, 0xFFFFFFFF gives 2106-02-07.
        /// </summary>
        public DateTime DateValue => Epoch.AddSeconds(seconds);

        /// <summary>
        /// A time kept as its TimeReal seconds (e.g. in an event's value text) back as a UTC date.
        /// </summary>
        public static DateTime GetDateFromRelativeTicks(long seconds) => Epoch.AddSeconds(seconds);

        public bool IsEmptyOrInvalid => seconds == 0 || seconds == 0xFFFFFFFF;

        public string ToDateTimeString()
        {
            return DateValue.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public override string ToCSV()
        {
            return DateValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            return ToDateTimeString();
        }

        public static implicit operator DateTime(TimeReal time)
        {
            return time.DateValue;
        }

        public static TimeSpan operator -(TimeReal end, TimeReal begin)
        {
            return end.DateValue - begin.DateValue;
        }

        /// <summary>
        /// A time taken from a TimeReal that stood for "no time": 1970 (0) or 2106 (0xFFFFFFFF) or
        /// outside those years.
        /// </summary>
        public static bool IsEmptyOrInvalidYear(DateTime time)
        {
            return time.Year <= 1970 || time.Year >= 2106;
        }
    }

    public sealed class TimeRealRecordArray : RecordArray<TimeReal>
    {
        public TimeRealRecordArray(IBsBuffer buffer)
            : base(buffer, (bsBuffer, size) => new Tuple<TimeReal, bool>(new TimeReal(bsBuffer), true))
        {
            ReadRecords();
        }
    }
}
