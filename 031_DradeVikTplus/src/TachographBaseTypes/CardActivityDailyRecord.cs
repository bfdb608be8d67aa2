/*
 * CardActivityDailyRecord (EF 0504 Driver_Activity_Data, Annex 1B/1C): activityPreviousRecordLength
 * (2), activityRecordLength (2), activityRecordDate (TimeReal), activityDailyPresenceCounter (BCD, 2),
 * activityDayDistance (2, km), then ActivityChangeInfo entries (2 bytes each) up to the record length.
 * The cursor ends at the start of the next record (record length bytes after this one's start).
 */
using System;
using System.Collections.Generic;

namespace DradeVik.Tplus.TachographBaseTypes
{
    /// <summary>
    /// A counter stored as packed BCD digits.
    /// </summary>
    public class BCDString : BsBufferItem
    {
        public uint Value { get; }

        public BCDString(IBsBuffer b, int size) : base(b, size)
        {
            Value = BsUtil.BCDLoad(Buffer, Start, size);
        }

        public override string ToCSV()
        {
            return Value.ToString();
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }

    public class CardActivityDailyRecord
    {
        /// <summary>
        /// Length of the fixed part: both lengths, date, presence counter and distance.
        /// </summary>
        public const int HeaderSize = 12;

        public ushort ActivityPreviousRecordLength { get; }

        public ushort ActivityRecordLength { get; }

        public TimeReal RecordDate { get; }

        public BCDString DailyPresenceCounter { get; }

        public INTEGER_U16 DayDistance { get; }

        public List<ActivityChangeInfo> ActivityChangeInfoList { get; }

        /// <summary>
        /// A record length below the fixed part cannot be stepped over and throws, so a reader
        /// walking the records does not stand still.
        /// </summary>
        public CardActivityDailyRecord(IBsBuffer b)
        {
            int start = b.Pos;
            ActivityPreviousRecordLength = new INTEGER_U16(b);
            ActivityRecordLength = new INTEGER_U16(b);
            if (ActivityRecordLength < HeaderSize)
            {
                throw new ApplicationException("activity record length " + ActivityRecordLength + " at " + start);
            }
            RecordDate = new TimeReal(b);
            DailyPresenceCounter = new BCDString(b, 2);
            DayDistance = new INTEGER_U16(b);
            int changes = (ActivityRecordLength - HeaderSize) / ActivityChangeInfo.SIZE;
            ActivityChangeInfoList = new List<ActivityChangeInfo>(changes);
            for (int i = 0; i < changes; i++)
            {
                ActivityChangeInfoList.Add(new ActivityChangeInfo(b));
            }
            b.Pos = start + ActivityRecordLength;
        }

        public override string ToString()
        {
            return $"{RecordDate.DateValue:dd.MM.yyyy} #{DailyPresenceCounter} {DayDistance} km, {ActivityChangeInfoList.Count} changes";
        }
    }
}
