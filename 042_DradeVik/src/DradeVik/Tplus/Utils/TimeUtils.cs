/*
 * Holds static date and time helpers: ISO formatting and week numbers, calendar arithmetic, UTC
 * and display-time conversion with an optional TimeZoneInfo, relative period bounds, and
 * daylight-saving transition lookup. The conversion methods rely on DateTime.Kind: Utc marks a
 * stored value, and Local marks one already shown to the user. ToDisplaytime and ToUtctime are
 * meant as inverses for the same zone. GetNextTransition builds on GetAdjustmentDate, and
 * CalcToDateTime and CalcFromDateTime build on the culture-dependent GetPrevious helpers.
 */
using System;
using System.Globalization;

namespace DradeVik.Tplus.Utils
{
    public static class TimeUtils
    {
        #region Public Constants

        /// <summary>
        /// Durations in seconds.
        /// </summary>
        public const int Timeout1Min = 60;
        public const int Timeout5Min = 300;
        public const int Timeout10Min = 10*60;
        public const int Timeout60Min = 60*60;

        #endregion

        #region Public Methods

        // prints the iso 8601 datetime format (yyyy-MM-ddTHH:mm:ss)

        public static string GetUniversalDateTimeString(DateTime dateTime)
        {
            // The invariant culture fixes the separators; no offset or fraction is written, and
            // Kind is ignored.
            return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-ddTHH:mm:ss}", dateTime);
        }

        #endregion

        #region Public Methods

        public static TimeSpan TimeDiff(DateTime end, DateTime start, bool ignoreSecondsEnd=false, bool ignoreSecondsStart=false)
        {
            // Only whole seconds are removed; milliseconds stay. With both flags set, 10:05:45
            // minus 10:00:30 gives 10:05:00 minus 10:00:00 = 5 minutes.
            DateTime endx = ignoreSecondsEnd ? end.AddSeconds(-end.Second) : end;
            DateTime startx = ignoreSecondsStart ? start.AddSeconds(-start.Second) : start;
            return endx-startx;
        }

        #endregion

        #region public methods for time conversions

        /// <summary>
        /// returns the Iso8601 week of year for the supplied datetime (monday as first day of week !)
        /// </summary>
        /// <param name="time">time to calculate year</param>
        /// <returns>iso 8601 week of year</returns>
        public static int GetIso8601WeekOfYear(DateTime time)
        {
            int year;
            return GetIso8601WeekOfYear(time, out year);
        }

        /// <summary>
        /// returns the Iso8601 week of year for the supplied datetime and year (monday as first day of week !)
        /// </summary>
        /// <param name="time">time to calculate year</param>
        /// <param name="year">year to which the current week number belongs</param>
        /// <returns>iso 8601 week of year</returns>
        public static int GetIso8601WeekOfYear(DateTime time, out int year)
        {
            var origTime = time;

            // Seriously cheat.  If its Monday, Tuesday or Wednesday, then it'll 
            // be the same week# as whatever Thursday, Friday or Saturday are,
            // and we always get those right
            DayOfWeek day = System.Globalization.CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(time);
            if(day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
            {
                time = time.AddDays(3);
            }

            // Return the week of our adjusted day
            int weekNumber = System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(time, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            
            // Days in early January can belong to week 52 or 53 of the previous year, and
            // late-December days to week 1 of the next year, so year is adjusted to match the
            // week.
            if(weekNumber >= 52 && origTime.Month == 1)
            {
                year = origTime.Year-1;
            }
            else if(weekNumber == 1 && origTime.Month == 12)
            {
                year = origTime.Year+1;
            }
            else
            {
                year = origTime.Year;
            }
            return weekNumber;
        }
        public static DateTime GetLastDayOfWeekFromDate(DateTime day, DayOfWeek dayOfWeek)
        {
            // Returns the day itself if it already is that weekday; time of day is kept.
            while (day.DayOfWeek != dayOfWeek)
                day = day.AddDays(-1);
            return day;
        }

        public static DateTime CopyTime(DateTime fromTime, DateTime toDateTime)
        {
            // Takes the date from toDateTime and the clock and Kind from fromTime; ticks below a
            // millisecond are dropped.
            return new DateTime(toDateTime.Year, toDateTime.Month, toDateTime.Day,
                                    fromTime.Hour, fromTime.Minute, fromTime.Second,
                                    fromTime.Millisecond, fromTime.Kind);
        }

        #endregion

        public static DateTime LastDayOfMonth(DateTime date)
        {
            // The result is at midnight, e.g. the 29th for February of a leap year.
            var result = new DateTime(date.Year, date.Month, 1);
            result = result.AddMonths(1);
            return result.AddDays(-1);
        }


        public static bool IsLastWeekDayInMonth(DateTime date)
        {
            // True only on the last calendar day of the month, whatever the weekday.
            return DateTime.DaysInMonth(date.Year, date.Month) == date.Day;
        }

        public static DateTime GetFirstHourOfLastWeek(DateTime day)
        {
            // Steps back a week, then to Monday, at midnight: from a Wednesday this lands 9 days
            // earlier, and from a Monday exactly 7 days earlier.
            var lastWeek = day.AddDays(-7);        
            while (lastWeek.DayOfWeek != DayOfWeek.Monday) 
                lastWeek = lastWeek.AddDays(-1);
            return lastWeek.Date;
        }




        #region DateTime to DateTimeOffset Converts

        /// <summary>
        /// Values beyond these bounds are clamped to the DateTimeOffset extremes, leaving a day's
        /// margin for applying an offset.
        /// </summary>
        static readonly DateTime _maxDatetime = DateTime.MaxValue.AddDays(-1);
        static readonly DateTime _minDatetime = DateTime.MinValue.AddDays(1);
        public static DateTimeOffset FromDisplayTime(DateTime t, bool showUtc, TimeZoneInfo timeZoneInfo = null)
        {
            // With showUtc set, the value is labelled UTC without shifting the clock.
            if (showUtc)
            {
                if (t.Kind == DateTimeKind.Utc) return t;
                return DateTime.SpecifyKind(t, DateTimeKind.Utc);
            }

            if (t.Kind == DateTimeKind.Utc) return t;
            if (t > _maxDatetime) return DateTimeOffset.MaxValue;
            if (t < _minDatetime) return DateTimeOffset.MinValue;

            // The value is read as a wall-clock time in timeZoneInfo, using that zone's offset at
            // that moment.
            if (timeZoneInfo != null)
            {
                var wallClock = DateTime.SpecifyKind(t, DateTimeKind.Unspecified);
                var offset = timeZoneInfo.GetUtcOffset(wallClock);
                return new DateTimeOffset(wallClock, offset);
            }

            // The implicit conversion applies the machine's local offset to Local or Unspecified
            // values.
            return t;
        }
        public static DateTimeOffset FromUtcTime(DateTime t, bool showUtc, TimeZoneInfo timeZoneInfo = null)
        {
            if (showUtc)
            {
                if (t.Kind == DateTimeKind.Utc) return t;
                return DateTime.SpecifyKind(t, DateTimeKind.Utc);
            }

            // A Local value is taken as already converted and returned with the machine offset.
            if (t.Kind == DateTimeKind.Local)
            {
                if (t > _maxDatetime) return DateTimeOffset.MaxValue;
                if (t < _minDatetime) return DateTimeOffset.MinValue;

                return t;
            }

            if (timeZoneInfo != null)
            {
                // The offset is taken from the UTC instant, so times near a transition get the
                // offset actually in force.
                var offset = timeZoneInfo.GetUtcOffset(DateTime.SpecifyKind(t, DateTimeKind.Utc));
                return new DateTimeOffset(TimeZoneInfo.ConvertTimeFromUtc(t, timeZoneInfo), offset);
            }

            // ToLocalTime treats an Unspecified value as UTC.
            return t.ToLocalTime();
        }
        public static DateTime ConvertUtcToUserTime(DateTime t, string timeZoneInfoId)
        {
            // An unknown zone id raises TimeZoneNotFoundException.
            return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.SpecifyKind(t, DateTimeKind.Utc), timeZoneInfoId);
        }

        public static DateTime ConvertUserToUtcTime(DateTime t, string originTimeZoneInfoId)
        {
            return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(t, originTimeZoneInfoId, "UTC");
        }

        public static DateTime ConvertUtcToUserTime(DateTime t, TimeZoneInfo timeZoneInfo = null)
        {
            // The input is relabelled as UTC without shifting; with no zone it is returned as is.
            t = DateTime.SpecifyKind(t, DateTimeKind.Utc);

            if (timeZoneInfo == null) return t;
            return TimeZoneInfo.ConvertTimeFromUtc(t, timeZoneInfo);
        }

        public static DateTime ConvertUserToUtcTime(DateTime t, TimeZoneInfo timeZoneInfo = null)
        {
            return ToUtctime(t, false, timeZoneInfo);
        }

        public static DateTime ToDisplaytime(DateTime t, bool showUtc, TimeZoneInfo timeZoneInfo = null)
        {
            // A Local value is taken as already in display time, which keeps a second call from
            // shifting it again.
            if (showUtc || t.Kind == DateTimeKind.Local) return t;

            if (timeZoneInfo != null)
                return DateTime.SpecifyKind(TimeZoneInfo.ConvertTimeFromUtc(t, timeZoneInfo), DateTimeKind.Local);
            return t.ToLocalTime();
        }

        public static DateTime ToUtctime(DateTime dateTime, bool showUtc, TimeZoneInfo timeZoneInfo = null)
        {
            if (showUtc || dateTime.Kind == DateTimeKind.Utc || (timeZoneInfo != null && timeZoneInfo == TimeZoneInfo.Utc)) return dateTime;

            if (timeZoneInfo != null)
            {
                try
                {
                    // ConvertTimeToUtc rejects a Local value paired with a foreign zone, so the
                    // Kind is reset first.
                    if (dateTime.Kind == DateTimeKind.Local) dateTime = DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified);
                    return TimeZoneInfo.ConvertTimeToUtc(dateTime, timeZoneInfo);
                }
                catch (ArgumentException) //for unknwon time later: only one hour interval fix...
                {
                    //https://support.microsoft.com/en-us/help/941945/the-local-time-may-be-advanced-incorrectly-by-one-hour-when-you-upgra
                    if (timeZoneInfo.IsInvalidTime(dateTime))
                    {
                        // A time skipped by a spring-forward change is converted with the standard
                        // offset, e.g. 02:30 at base +01:00 gives 01:30 UTC.
                        return dateTime - timeZoneInfo.BaseUtcOffset;
                    }
                    if (timeZoneInfo.IsAmbiguousTime(dateTime))
                    {
                        // For a repeated hour, the offset equal to BaseUtcOffset is used if it
                        // comes first; otherwise the second offset is used.
                        var offsets = timeZoneInfo.GetAmbiguousTimeOffsets(dateTime);
                        TimeSpan offset;
                        if (offsets[0].Equals(timeZoneInfo.BaseUtcOffset))
                        {
                            offset = offsets[0];
                        }
                        else
                        {
                            offset = offsets[1];
                        }
                        return dateTime - offset;
                    }
                    throw;
                }
            }
            return dateTime.ToUniversalTime();

        }


        #endregion

        #region date/time string routines

        public static DateTime CalcToDateTime(int monthsTo, int monthsDaysShift, int weeksTo, int weeksDayShift)
        {
            var dt = new DateTime();
            var cal = System.Globalization.CultureInfo.InvariantCulture.Calendar;
            // int.MinValue means not set. The month branch wins when both are given; with neither
            // set, DateTime.MinValue is returned.
            if ((monthsTo != int.MinValue)) //month
            {
                dt = DateTime.Now.AddMonths(monthsTo);
                // The last day of the target month at midnight plus the shift; e.g. monthsTo -1
                // and shift 0 give the end of last month.
                DateTime dtTemp = new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));
                dt = dtTemp.AddDays(monthsDaysShift);
            }
            else if ((weeksTo != int.MinValue)) //week
            {
                dt = cal.AddWeeks(DateTime.Now, weeksTo);
                // Week bounds follow the current culture's first day of week, and the result is at
                // midnight.
                dt = GetLastDayOfWeek(dt);
                dt = dt.AddDays(weeksDayShift);
            }
            return dt;
        }

        public static DateTime CalcFromDateTime(int monthsFrom, int monthsDaysShift, int weeksFrom, int weeksDaysShift)
        {
            var dt = new DateTime();
            var cal = System.Globalization.CultureInfo.InvariantCulture.Calendar;
            // calculate from fields
            if ((monthsFrom != int.MinValue))  //month
            {
                dt = DateTime.Now.AddMonths(monthsFrom);
                // The first day of the target month at midnight, moved by the shift.
                DateTime dtTemp = new DateTime(dt.Year, dt.Month, 1);
                dt = dtTemp.AddDays(monthsDaysShift);
            }
            else if ((weeksFrom != int.MinValue)) //week
            {
                dt = cal.AddWeeks(DateTime.Now, weeksFrom);
                dt = GetFirstDayOfWeek(dt);
                dt = dt.AddDays(weeksDaysShift);
            }
            return dt;
        }

        public static string SpanFromSeconds(string fromsec, string tosec)
        {
            int n;
            int m;
            if (Int32.TryParse(fromsec, out n) && Int32.TryParse(tosec, out m))
                return new TimeSpan(0, 0, m - n).ToString();
            return " ? ";
        }

        public static string SpanFromSeconds(string sec)
        {
            int n;
            if (Int32.TryParse(sec, out n))
            {
                return new TimeSpan(0, 0, n).ToString();
            }
            return " ? ";
        }
        #endregion

        public static TimeZoneInfo LoadTimezoneInfo(string timezoneinfoId)
        {
            TimeZoneInfo tz = null;
            // A blank id, an unknown zone or invalid zone data falls back to TimeZoneInfo.Local;
            // other exceptions propagate.
            if (!String.IsNullOrWhiteSpace(timezoneinfoId))
                try
                {
                    tz = TimeZoneInfo.FindSystemTimeZoneById(timezoneinfoId);
                }
                catch (Exception ex)
                {
                    if (!(ex is TimeZoneNotFoundException) && !(ex is InvalidTimeZoneException))
                        throw;
                }

            if (tz == null)
                tz = TimeZoneInfo.Local;

            return tz;
        }

        #region TimeZone and DateTime Handle (staying save in local time)

        // Get next transition time as of asOfTime from the timeZone
        /// <summary>
        /// Get local time of the next DST transition as of the asOfTime in the timeZone
        /// </summary>
        public static DateTime? GetNextTransition(DateTime asOfTime, TimeZoneInfo timeZone)
        {
            TimeZoneInfo.AdjustmentRule[] rules = timeZone.GetAdjustmentRules();
            if(rules.Length == 0)
            {
                return null;
            }

            int start = asOfTime.Year;
            TimeZoneInfo.AdjustmentRule relevantRow = null;

            // Uses the first rule whose year range covers asOfTime's year; if there is none, no
            // transition is reported.
            foreach(var row in rules)
            {
                if(row.DateStart.Year <= start && row.DateEnd.Year >= start)
                {
                    relevantRow = row;
                    break;
                }
            }
            if(relevantRow == null)
            {
                return null;
            }

            var daylightStart = GetAdjustmentDate(relevantRow.DaylightTransitionStart, start);
            var daylightEnd = GetAdjustmentDate(relevantRow.DaylightTransitionEnd, start);

            // The start is next if it is still ahead and either the end has already passed or the
            // start comes before the end in the year. Otherwise a pending end is returned, and
            // once both are past, the next year's start.
            if(daylightStart >= asOfTime && (daylightEnd < asOfTime || daylightStart <= daylightEnd))
            {
                return daylightStart;
            }
            if(daylightEnd >= asOfTime)
            {
                return daylightEnd;
            }

            start++;
            foreach(var row in rules)
            {
                if(row.DateStart.Year <= start && row.DateEnd.Year >= start)
                {
                    relevantRow = row;
                    break;
                }
            }

            daylightStart = GetAdjustmentDate(relevantRow.DaylightTransitionStart, start);
            return daylightStart;
        }

        public static DateTime GetAdjustmentDate(TimeZoneInfo.TransitionTime transitionTime, int year)
        {
            if(transitionTime.IsFixedDateRule)
            {
                return new DateTime(year, transitionTime.Month, transitionTime.Day, transitionTime.TimeOfDay.Hour, transitionTime.TimeOfDay.Minute, transitionTime.TimeOfDay.Second);
            }
                Calendar calendar = CultureInfo.InvariantCulture.Calendar;
                // Week 1-4 means the nth occurrence and 5 means the last. For a month starting on
                // Friday, with Sunday and week 5, startOfWeek is 29 and i = 29 + 2 + 0 = 31.
                int startOfWeek = transitionTime.Week * 7 - 6;
                int firstDayOfWeek = (int)calendar.GetDayOfWeek(new DateTime(year, transitionTime.Month, 1));
                int i;
                int changeDayOfWeek = (int)transitionTime.DayOfWeek;
    
                if(firstDayOfWeek <= changeDayOfWeek)
                {
                    i = startOfWeek + (changeDayOfWeek - firstDayOfWeek);
                }
                else
                {
                    i = startOfWeek + (7 - firstDayOfWeek) + changeDayOfWeek;
                }
                
            // For a 30-day month, that 31 steps back to 24, the last Sunday.
            if(i > calendar.GetDaysInMonth(year, transitionTime.Month))
            {
                i -= 7;
            }
            return new DateTime(year, transitionTime.Month, i, transitionTime.TimeOfDay.Hour, transitionTime.TimeOfDay.Minute, transitionTime.TimeOfDay.Second);
        }

        #endregion

        #region private methods for date/time string routines
        private static DateTime GetFirstDayOfWeek(DateTime date)
        {
            DayOfWeek firstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            return GetPrevious(date, firstDayOfWeek);
        }

        private static DateTime GetLastDayOfWeek(DateTime date)
        {
            DayOfWeek firstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            DateTime startOfWeek = GetPrevious(date, firstDayOfWeek);
            return startOfWeek.AddDays(6);
        }

        private static DateTime GetPrevious(DateTime date, DayOfWeek dayOfWeek)
        {
            // Days back to the target weekday: Wednesday to Monday gives (7 + 2) % 7 = 2.
            var diffDays = (7 + (date.DayOfWeek - dayOfWeek)) % 7;
            var startOfWeek = -diffDays;
            // Dates within that many days of DateTime.MinValue return MinValue instead of
            // underflowing; the normal result is at midnight.
            return date > DateTime.MinValue.AddDays(-startOfWeek)
                ? date.Date.AddDays(startOfWeek)
                : DateTime.MinValue;
        }
        #endregion
    }
}
