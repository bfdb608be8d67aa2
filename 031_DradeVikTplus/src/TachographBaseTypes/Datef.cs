/*
 * Datef (Annex 1B/1C), 4 bytes BCD 'yyyymmdd', e.g. 20 23 12 31. 00000000 means no date.
 */
using System;
using System.Globalization;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public class Datef : BsBufferItem
    {
        public const int SIZE = 4;

        public int Year { get; }
        public int Month { get; }
        public int Day { get; }

        public Datef(IBsBuffer b) : base(b, SIZE)
        {
            // Year is read from the first two BCD bytes and Month and Day from one byte each at
            // offsets 2 and 3, so 20 23 12 31 gives 2023, 12 and 31.
            Year = (int)BsUtil.BCDLoad(Buffer, Start, 2);
            Month = (int)BsUtil.BCDLoad(Buffer, Start + 2, 1);
            Day = (int)BsUtil.BCDLoad(Buffer, Start + 3, 1);
        }

        public bool IsEmpty => Year == 0 && Month == 0 && Day == 0;

        /// <summary>
        /// The date; DateTime.MinValue when it is empty or no valid date.
        /// </summary>
        public DateTime DateValue
        {
            get
            {
                // The checks run left to right, so DaysInMonth is reached only with a year of at
                // least 1 and a month from 1 to 12, because it throws outside that range. The
                // empty date 00000000 and an impossible one such as 2023-02-30 both return
                // MinValue.
                if (Year < 1 || Month < 1 || Month > 12 || Day < 1 || Day > DateTime.DaysInMonth(Year, Month))
                {
                    return DateTime.MinValue;
                }
                return new DateTime(Year, Month, Day);
            }
        }

        public override string ToCSV()
        {
            // An empty or invalid date prints as 0001-01-01, which is MinValue's text, not as an
            // empty field.
            return DateValue.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            return DateValue.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
        }

        public static implicit operator DateTime(Datef date)
        {
            return date.DateValue;
        }
    }
}
