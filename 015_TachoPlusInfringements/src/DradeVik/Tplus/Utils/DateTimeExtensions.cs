using System;

namespace DradeVik.Tplus.Utils
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The first day on or after dateTime that is a dayOfWeek, at the same time of day (a
        /// Monday asked for the next Monday is that Monday).
        /// </summary>
        public static DateTime GetNextWeekday(this DateTime dateTime, DayOfWeek dayOfWeek)
        {
            int days = ((int)dayOfWeek - (int)dateTime.DayOfWeek + 7) % 7;
            return dateTime.AddDays(days);
        }

        /// <summary> Equal to the minute (seconds and below ignored).</summary>
        public static bool EqualsIgnoreSeconds(this DateTime dateTime, DateTime other)
        {
            return dateTime.Date == other.Date && dateTime.Hour == other.Hour && dateTime.Minute == other.Minute;
        }
    }
}
