/*
 * Date and time helpers for reports and queries. They convert UTC values to a user's time zone and
 * back, build DateTimeOffset values for display with extreme values clamped, and work out ISO week
 * numbers, week starts, month ends and relative date ranges. The conversions share one pattern:
 * showUtc returns or relabels the value unchanged, a given TimeZoneInfo is used when present, and
 * otherwise the machine's local zone applies. LoadTimezoneInfo supplies that zone from an id, and
 * the two limit fields are the only shared state.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using DradeVik.Resources;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Utils
{
    public static class TimeUtils
    {
        /// <summary>
        /// SQL/Oracle kann mit ganz kleinen bzw ganz grossen Datums nicht umgehen (ab bestimmten Werten ist nur Ende von Jahrhundert, Milleniummres erlaubt, deswegen kann immer ein Tag abgezogen/hinzugefügt werden
        /// </summary>
        private static readonly DateTime _maxDatetime = DateTime.MaxValue.AddDays(-1);
        /// <summary>
        /// FromDisplayTime and FromUtcTime use these limits to return DateTimeOffset.MaxValue or
        /// MinValue directly, because the DateTimeOffset constructor throws when a local offset
        /// pushes an extreme time outside the valid range.
        /// </summary>
        private static readonly DateTime _minDatetime = DateTime.MinValue.AddDays(1);

        public static string GetUniversalDateTimeString(DateTime dateTime)
        {
            // No offset, Kind or fraction of a second is written, so the reader must already know
            // which zone dateTime is in.
            return dateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static TimeSpan TimeDiff(DateTime end, DateTime start, bool ignoreSecondsEnd = false, bool ignoreSecondsStart = false)
        {
            // Only the seconds field is removed and milliseconds stay; with both flags, 10:05:30
            // minus 10:00:45 becomes 10:05:00 minus 10:00:00, which is five minutes.
            var enddt = ignoreSecondsEnd ? end.AddSeconds(-end.Second) : end;
            var startdt = ignoreSecondsStart ? start.AddSeconds(-start.Second) : start;

            return enddt - startdt;
        }

        public static int GetIso8601WeekOfYear(DateTime time)
        {
            var year = 0;
            return GetIso8601WeekOfYear(time, out year);
        }
        /// <summary>
        /// Liefert die Woche des Jahres (ISO-Î©Î−´Î±Î·Î%-Î-Î;Î,Î^Î-Î.Î%Î.Î_Î-Î^ Î&Î_Î_ Î-Î_Y Î%Î.Î'Î_Î-Î_YÎ-Î) zurÎ_ck. Hierbei werden
        /// die Wochen im Jahr von Montag bis Sonntag ausgezÎ_hlt.
        /// </summary>
        /// <remarks>
        /// Woche 1 ist die erste Woche des Jahres, die einen Donnerstag enthÎ_lt; das heiÎ_t die, die den 4. 
        /// Januar enthÎ_lt. Siehe ISO 8601 fÎ_r weitere Informationen zu den Wochennummern (Mitteleuropa).
        /// </remarks>
        public static int GetIso8601WeekOfYear(DateTime time, out int year)
        {
            var timeOrig = time;

            var day = CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(time);

            // Moving Monday to Wednesday three days forward lands on Thursday to Saturday of the
            // same ISO week. The FirstFourDayWeek rule then returns the ISO number even at year
            // boundaries, so a Monday on 31 December reports week 1.
            if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
            {
                time = time.AddDays(3);
            }

            var ret = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(time,
                CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

            // At the year edges the week belongs to another year: January days in week 52 or 53
            // count toward the previous year, and December days in week 1 count toward the next.
            if (ret >= 52 && timeOrig.Month == 1)
            {
                year = timeOrig.Year - 1;
            }
            else if (ret == 1 && timeOrig.Month == 12)
            {
                year = timeOrig.Year + 1;
            }
            else
            {
                year = timeOrig.Year;
            }



            return ret;
        }

        public static DateTime GetLastDayOfWeekFromDate(DateTime day, DayOfWeek dayOfWeek)
        {
            // Walks back one day at a time to the most recent dayOfWeek, returns day itself if it
            // already matches, and keeps the time of day.
            while (day.DayOfWeek != dayOfWeek)
                day = day.AddDays(-1);

            return day;
        }

        public static WeekDay FromDayOfWeek(DayOfWeek dayOfWeek)
        {
            // None is returned only for values outside the seven defined DayOfWeek members.
            var weekDay = WeekDay.None;


            if (dayOfWeek == DayOfWeek.Monday)
            {
                weekDay = WeekDay.Monday;
            }
            if (dayOfWeek == DayOfWeek.Tuesday)
            {
                weekDay = WeekDay.Tuesday;
            }
            if (dayOfWeek == DayOfWeek.Wednesday)
            {
                weekDay = WeekDay.Wednesday;
            }
            if (dayOfWeek == DayOfWeek.Thursday)
            {
                weekDay = WeekDay.Thursday;
            }
            if (dayOfWeek == DayOfWeek.Friday)
            {
                weekDay = WeekDay.Friday;
            }
            if (dayOfWeek == DayOfWeek.Saturday)
            {
                weekDay = WeekDay.Saturday;
            }
            if (dayOfWeek == DayOfWeek.Sunday)
            {
                weekDay = WeekDay.Sunday;
            }

            return weekDay;
        }

        public static DateTime GetStartOfNextWeek(this DateTime day, DayOfWeek startOfWeek)
        {
            return day.StartOfWeek(startOfWeek).AddDays(7);
        }

        public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)
        {
            // Counts days back to the last startOfWeek, kept in 0–6 by adding 7; for a Sunday with
            // a Monday start, (7 + (0 − 1)) % 7 = 6, so the result is the Monday six days earlier
            // at midnight.
            int diff = (7 + (dt.DayOfWeek - startOfWeek)) % 7;
            return dt.AddDays(-1 * diff).Date;
        }

        public static DateTime CopyTime(DateTime fromTime, DateTime toDateTime)
        {
            // The date comes from toDateTime; the clock time and Kind come from fromTime.
            return new DateTime(toDateTime.Year, toDateTime.Month, toDateTime.Day,
                fromTime.Hour, fromTime.Minute, fromTime.Second, fromTime.Millisecond, fromTime.Kind);
        }

        public static DateTime LastDayOfMonth(DateTime date)
        {
            // The first of next month minus one day copes with any month length, giving the 29th
            // for February in a leap year; the result is midnight with Kind Unspecified.
            DateTime result = new DateTime(date.Year, date.Month, 1);
            result = result.AddMonths(1);
            return result.AddDays(-1);
        }

        public static bool IsLastWeekDayInMonth(DateTime date)
        {
            // True only on the final calendar day of the month, whatever weekday it is.
            return DateTime.DaysInMonth(date.Year, date.Month) == date.Day;
        }

        public static DateTime GetFirstHourOfLastWeek(DateTime day)
        {
            // Stepping back 7 days before walking to Monday gives the Monday of the previous
            // Monday-based week, 7 to 13 days back, at midnight; from a Wednesday it is 9 days
            // back.
            DateTime retVal = day.AddDays(-7);
            while (retVal.DayOfWeek != DayOfWeek.Monday)
                retVal = retVal.AddDays(-1);

            return retVal.Date;
        }

        /// <summary>
        /// Only use when DateTime didn't come from Database (needs specify Datetime-Kind)
        /// </summary>
        /// <param name="t"></param>
        /// <param name="showUtc"></param>
        /// <param name="timeZoneInfo"></param>
        /// <returns></returns>
        public static DateTimeOffset FromDisplayTime(DateTime t, bool showUtc,
            TimeZoneInfo timeZoneInfo = null)
        {
            // showUtc only relabels an unspecified value as UTC and does not shift its clock time.
            if (showUtc)
            {
                return t.Kind == DateTimeKind.Utc
                    ? new DateTimeOffset(t)
                    : new DateTimeOffset(DateTime.SpecifyKind(t, DateTimeKind.Utc));
            }

            if (t.Kind == DateTimeKind.Utc)
            {
                return new DateTimeOffset(t);
            }
            else
            {
                if (t > _maxDatetime)
                {
                    return DateTimeOffset.MaxValue;
                }

                if (t < _minDatetime)
                {
                    return DateTimeOffset.MinValue;
                }

                // Applies the zone's offset for t read as wall-clock time; without a zone, the
                // constructor applies the machine's local offset to Local and Unspecified values.
                if (timeZoneInfo != null)
                {
                    var wallClock = DateTime.SpecifyKind(t, DateTimeKind.Unspecified);
                    return new DateTimeOffset(wallClock, timeZoneInfo.GetUtcOffset(wallClock));
                }

                return new DateTimeOffset(t);
            }
        }
        /// <summary>
        /// UTC-Times from Database are not specified as UTC, so LocalTime will be returned.
        /// When getting UTC-times from arbitrary sources, like Tachograph- or Log-inputs, you have and can UtcTimes with a TimeZoneInfo
        /// </summary>
        /// <param name="t"></param>
        /// <param name="showUtc"></param>
        /// <param name="timeZoneInfo"></param>
        /// <returns></returns>
        public static DateTimeOffset FromUtcTime(DateTime t, bool showUtc,
            TimeZoneInfo timeZoneInfo = null)
        {
            if (showUtc)
            {
                return t.Kind == DateTimeKind.Utc
                    ? new DateTimeOffset(t)
                    : new DateTimeOffset(DateTime.SpecifyKind(t, DateTimeKind.Utc));
            }

            // A Local value is treated as already converted and keeps the machine's offset,
            // clamped at the extremes as in FromDisplayTime.
            if (t.Kind == DateTimeKind.Local)
            {
                if (t > _maxDatetime)
                {
                    return DateTimeOffset.MaxValue;
                }

                if (t < _minDatetime)
                {
                    return DateTimeOffset.MinValue;
                }

                return new DateTimeOffset(t);
            }
            else
            {
                // Utc and Unspecified values are both read as UTC here. With a zone they are
                // converted into it and paired with its offset; without one, ToLocalTime, which
                // also reads Unspecified as UTC, converts them to the machine's zone.
                if (timeZoneInfo != null)
                {
                    var offset = timeZoneInfo.GetUtcOffset(DateTime.SpecifyKind(t, DateTimeKind.Utc));
                    return new DateTimeOffset(TimeZoneInfo.ConvertTimeFromUtc(t, timeZoneInfo), offset);
                }

                return new DateTimeOffset(t.ToLocalTime());
            }
        }

        /// <summary>
        ///  Convert a UTC (Coordinated Universal Time) time to user time
        /// </summary>
        /// <param name="t">t time value</param>
        /// <param name="timeZoneInfo">timezone</param>
        /// <returns></returns>
        public static DateTime UtcToUserTime(this DateTime t, TimeZoneInfo timeZoneInfo = null)
        {
            // Same as ConvertUtcToUserTime, but as an extension method; showUtc is always false
            // here.
            return ToDisplaytime(t, false, timeZoneInfo);
        }

        /// <summary>
        /// Convert a user time to UTC (Coordinated Universal Time)
        /// </summary>
        /// <param name="t">t time value</param>
        /// <param name="timeZoneInfo">timezone</param>
        /// <returns></returns>
        public static DateTime UserToUtcTime(this DateTime t, TimeZoneInfo timeZoneInfo = null)
        {
            return ToUtctime(t, false, timeZoneInfo);
        }

        /// <summary>
        /// Convert a UTC (Coordinated Universal Time) time to user time
        /// </summary>
        /// <param name="t">t time value</param>
        /// <param name="timeZoneInfo">timezone</param>
        /// <returns></returns>
        public static DateTime ConvertUtcToUserTime(this DateTime t, TimeZoneInfo timeZoneInfo = null)
        {
            return ToDisplaytime(t, false, timeZoneInfo);
        }

        ///  <summary>
        /// Convert a user time to UTC (Coordinated Universal Time)
        ///  </summary>
        /// <param name="t">t time value</param>
        /// <param name="timeZoneInfo">timezone</param>
        /// <returns></returns>
        public static DateTime ConvertUserToUtcTime(this DateTime t, TimeZoneInfo timeZoneInfo = null)
        {
            return ToUtctime(t, false, timeZoneInfo);
        }

        /// <summary>
        /// Only use when DateTime didn't come from Database (needs specify Datetime-Kind)
        /// </summary>
        /// <param name="t"></param>
        /// <param name="showUtc">true: t is shown as UTC, unchanged; false (default): in user time</param>
        /// <param name="timeZoneInfo"></param>
        /// <returns></returns>
        public static DateTime ToDisplaytime(this DateTime t, bool showUtc = false, TimeZoneInfo timeZoneInfo = null)
        {
            if (showUtc)
            {
                return t;
            }

            // With a zone, t must not have Kind Local, because ConvertTimeFromUtc rejects it;
            // without a zone, ToLocalTime treats Unspecified as UTC and returns Local values
            // unchanged.
            if (timeZoneInfo != null)
            {
                return TimeZoneInfo.ConvertTimeFromUtc(t, timeZoneInfo);
            }
            else
            {
                return t.ToLocalTime();
            }
        }
/// <summary>
/// Only use when DateTime didn't come from Database (needs specify Datetime-Kind)
/// </summary>
/// <param name="t"></param>
/// <param name="showUtc"></param>
/// <param name="timeZoneInfo"></param>
/// <returns></returns>
        public static DateTime ToUtctime(this DateTime t, bool showUtc, TimeZoneInfo timeZoneInfo = null)
        {
            // A value already in UTC (Kind Utc, as the parser's times) needs no conversion, as in 042's copy.
            if (showUtc || t.Kind == DateTimeKind.Utc)
            {
                return t;
            }

            // With a zone, t should be Unspecified, because ConvertTimeToUtc throws when the Kind
            // contradicts the zone; without a zone, ToUniversalTime treats Unspecified as local
            // time.
            if (timeZoneInfo != null)
            {
                return TimeZoneInfo.ConvertTimeToUtc(t, timeZoneInfo);
            }
            else
            {
                return t.ToUniversalTime();
            }
        }

        /// <summary>
        /// Berechnet aus den Parametern ein DateTime 
        /// Berechnungsart: Entweder Monate oder Wochen 
        /// durch int.MinValue werden die Parameter fÃ_r "an diesem Tag" definiert!
        /// </summary>
        /// <param name="monthsTo"></param>
        /// <param name="monthsDaysShift"></param>
        /// <param name="weeksTo"></param>
        /// <param name="weeksDayShift"></param>
        /// <returns></returns>
        public static DateTime CalcToDateTime(int monthsTo, int monthsDaysShift, int weeksTo, int weeksDayShift)
        {
            var result = new DateTime();
            var myCal = CultureInfo.InvariantCulture.Calendar;

            // Months take precedence over weeks; with both set to int.MinValue the default
            // DateTime, DateTime.MinValue, is returned.
            if (monthsTo != int.MinValue)
            {
                result = DateTime.Now.AddMonths(monthsTo);
                // Snaps to the last day of the target month at midnight and then shifts; monthsTo
                // −1 with shift 0 gives the last day of the previous month.
                var _result = new DateTime(result.Year, result.Month, DateTime.DaysInMonth(result.Year, result.Month));
                result = _result.AddDays(monthsDaysShift);
            }
            else if (weeksTo != int.MinValue)
            {
                result = myCal.AddWeeks(DateTime.Now, weeksTo);
                result = result.GetLastDayOfWeek();
                result = result.AddDays(weeksDayShift);
            }

            return result;
        }

        /// <summary>
        /// Berechnet aus den Parametern ein DateTime 
        /// Berechnungsart: Entweder Monate oder Wochen 
        /// durch int.MinValue werden die Parameter fÃ_r "an diesem Tag" definiert!
        /// </summary>
        /// <param name="monthsFrom"></param>
        /// <param name="monthsDaysShift"></param>
        /// <param name="weeksFrom"></param>
        /// <param name="weeksDaysShift"></param>
        /// <returns></returns>
        public static DateTime CalcFromDateTime(int monthsFrom, int monthsDaysShift, int weeksFrom, int weeksDaysShift)
        {
            var result = new DateTime();
            var myCal = CultureInfo.InvariantCulture.Calendar;

            if (monthsFrom != int.MinValue)
            {
                result = DateTime.Now.AddMonths(monthsFrom);
                // Snaps to the first of the target month at midnight, so monthsFrom 0 with shift 0
                // gives the first of the current month.
                var _result = new DateTime(result.Year, result.Month, 1);
                result = _result.AddDays(monthsDaysShift);
            }
            else if (weeksFrom != int.MinValue)
            {
                result = myCal.AddWeeks(DateTime.Now, weeksFrom);
                result = result.GetFirstDayOfWeek();
                result = result.AddDays(weeksDaysShift);
            }

            return result;
        }


        public static string SpanFromSeconds(string fromsec, string tosec)
        {
            int from, to;
            // The span is to minus from, in seconds, printed by TimeSpan.ToString: 100 and 3700
            // give "01:00:00", a difference of 90000 gives "1.01:00:00", and a negative difference
            // has a leading minus.
            if (int.TryParse(fromsec, out from) && int.TryParse(tosec, out to))
                return new TimeSpan(0, 0, to - from).ToString();
            return " ? ";
        }

        public static string SpanFromSeconds(string sec)
        {
            int secOut;
            if (int.TryParse(sec, out secOut))
            {
                return new TimeSpan(0, 0, secOut).ToString();
            }
            return " ? ";
        }

        /// <summary>
        /// Loads the time zone with the given id, or the local time zone if no id is given.
        /// </summary>
        public static TimeZoneInfo LoadTimezoneInfo(string timezoneId)
        {
            TimeZoneInfo timezoneInfo = null;
            // An unknown id throws TimeZoneNotFoundException to the caller; only a null, empty or
            // whitespace id falls back to the local zone.
            if (!string.IsNullOrWhiteSpace(timezoneId))
            {
                try
                {
                    timezoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timezoneId);
                }
                catch (TimeZoneNotFoundException ex)
                {
                    throw;
                }
            }

            if (timezoneInfo == null)
            {
                timezoneInfo = TimeZoneInfo.Local;
            }

            return timezoneInfo;
        }

        
        /// <summary>
        /// This turns a transition rule into a concrete local date and time in the given year.
        /// </summary>
        public static DateTime GetAdjustmentDate(TimeZoneInfo.TransitionTime transitionTime, int year)
        {
            if(transitionTime.IsFixedDateRule)
            {
                return new DateTime(year, transitionTime.Month, transitionTime.Day, transitionTime.TimeOfDay.Hour, transitionTime.TimeOfDay.Minute, transitionTime.TimeOfDay.Second);
            }
                Calendar calendar = CultureInfo.InvariantCulture.Calendar;
                // Week 1 to 5 is the nth occurrence, so week n starts on day 7n-6 (1, 8, 15, 22,
                // 29).
                int startOfWeek = transitionTime.Week * 7 - 6;
                int firstDayOfWeek = (int)calendar.GetDayOfWeek(new DateTime(year, transitionTime.Month, 1));
                int i;
                int changeDayOfWeek = (int)transitionTime.DayOfWeek;
    
                if(firstDayOfWeek <= changeDayOfWeek)
                {
                    // For example, when the 1st of the month is a Friday (5), the 2nd Sunday (0)
                    // falls on 8 + (7-5) + 0 = day 10.
                    i = startOfWeek + (changeDayOfWeek - firstDayOfWeek);
                }
                else
                {
                    i = startOfWeek + (7 - firstDayOfWeek) + changeDayOfWeek;
                }
                
            // Week 5 means the last occurrence, so overshooting the month steps back one week.
            if(i > calendar.GetDaysInMonth(year, transitionTime.Month))
            {
                i -= 7;
            }
            return new DateTime(year, transitionTime.Month, i, transitionTime.TimeOfDay.Hour, transitionTime.TimeOfDay.Minute, transitionTime.TimeOfDay.Second);
        }
    }
}
