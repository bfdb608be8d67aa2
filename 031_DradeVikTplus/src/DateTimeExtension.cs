/*
 * Provides DateTime helpers for day ends, truncation, second-level comparison, range tests,
 * duration text, week navigation and clamping to the SQL Server datetime range. Week navigation is
 * built on GetPrevious, which steps back to a given weekday. GetNext, GetNextExclusive,
 * GetPreviousExclusive, GetFirstDayOfWeek and GetLastDayOfWeek each shift the date first and then
 * call it. GetPrevious and GetNext clamp to MinValue and MaxValue instead of overflowing.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;

namespace DradeVik.Tplus
{
  public static class DateTimeExtension
  {
    #region Inner classes

    public enum DateRangeComparisonType
    {
      Inclusive,
      Exclusive,
      InclusiveStart,
      InclusiveEnd
    } 

    #endregion

    /// <summary>
    /// Returns the last moment (last tick) of the day of the given datetime
    /// </summary>
    /// <param name="dateTime">datetime</param>
    /// <returns>end of the day</returns>
    public static DateTime AbsoluteEnd(this DateTime dateTime)
    {
      // For any time on a day D this returns D at 23:59:59.9999999, and the Kind of the input is
      // kept.
      return dateTime.Date.AddDays(1.0).AddTicks(-1L);
    }

    /// <summary>
    /// Sets seconds and milliseconds to 0.
    /// </summary>
    public static DateTime TruncateToMinute(this DateTime date)
    {
      return date.Trim(TimeSpan.TicksPerMinute);
    }

    /// <summary>
    /// Truncates the date to a multiple of the given number of ticks.
    /// </summary>
    public static DateTime Trim(this DateTime date, long roundTicks)
    {
      // Subtracting the remainder always rounds toward the past. With TicksPerMinute, 10:42:37.5
      // becomes 10:42:00. A roundTicks of 0 throws DivideByZeroException.
      return new DateTime(date.Ticks - date.Ticks % roundTicks, date.Kind);
    }

    /// <summary>
    /// Compares two dates ignoring the fractions of a second
    /// </summary>
    public static bool EqualsIgnoreMillis(this DateTime date, DateTime other)
    {
      // Drops the sub-second ticks of both values before comparing, so this truncates rather than
      // rounds. 10:00:00.9 equals 10:00:00.1 but not 10:00:01.0. DateTime.Equals compares ticks
      // only and ignores Kind.
      date = date.AddTicks(-date.Ticks % TimeSpan.TicksPerSecond);
      other = other.AddTicks(-other.Ticks % TimeSpan.TicksPerSecond);

      return date.Equals(other);
    }


    /// <summary>
    /// Is datetime before or equal (equality ignoring the fractions of a second)
    /// </summary>
    public static bool LessThanOrEqualsIgnoreMillis(this DateTime date, DateTime other)
    {
      // The < test uses full precision. A date slightly after other but within the same second
      // still passes through the equality branch.
      return date < other || date.EqualsIgnoreMillis(other);
    }

    /// <summary>
    /// Modes differ only in which bounds are closed. If startDate is after endDate every mode
    /// returns false, and an undefined enum value also yields false.
    /// </summary>
    public static bool IsInRange(this DateTime dateToCheck, DateTime startDate, DateTime endDate, DateRangeComparisonType comparisonType = DateRangeComparisonType.Inclusive)
    {
      var result = false;

      switch (comparisonType)
      {
        case DateRangeComparisonType.Exclusive:
          result = dateToCheck > startDate && dateToCheck < endDate;
          break;
        case DateRangeComparisonType.Inclusive:
          result = dateToCheck >= startDate && dateToCheck <= endDate;
          break;
        case DateRangeComparisonType.InclusiveEnd:
          result = dateToCheck > startDate && dateToCheck <= endDate;
          break;
        case DateRangeComparisonType.InclusiveStart:
          result = dateToCheck >= startDate && dateToCheck < endDate;
          break;
      }
      return result;
    }

    public static string ToTotalTimeString(this TimeSpan totalTime, bool includeSeconds = false)
    {
      // Hours come from TotalHours, so durations of a day or more are not wrapped: 1 day, 2 hours
      // and 5 minutes prints 26:05. The int cast truncates fractional hours.
      return String.Format("{0:00}:{1:00}", ((int)totalTime.TotalHours), totalTime.Minutes) + (includeSeconds ? $":{totalTime.Seconds:00}" : "");
    }

    /// <summary>
    /// Get the first day of the week of the date (according to the current culture)
    /// </summary>
    /// <param name="date">date</param>
    /// <returns>date</returns>
    public static DateTime GetFirstDayOfWeek(this DateTime date)
    {
      // FirstDayOfWeek depends on the current thread culture, so results differ between en-US
      // (Sunday) and de-DE (Monday).
      DayOfWeek firstDay = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

      return GetPrevious(date, firstDay);
    }

    /// <summary>
    /// Get the last day of the week of the date (according to the current culture)
    /// </summary>
    /// <param name="date">date</param>
    /// <returns>date</returns>
    public static DateTime GetLastDayOfWeek(this DateTime date)
    {
      DayOfWeek firstDay = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;

      // Six days after the culture's first day is the last day of the week, returned at midnight
      // rather than at the end of that day.
      return GetPrevious(date, firstDay).AddDays(6);
    }

    /// <summary>
    /// Get previous instance of the day of week EXCLUSIVE
    /// </summary>
    public static DateTime GetPreviousExclusive(this DateTime date, DayOfWeek dayOfWeek)
    {
      // Stepping back one day first means a date already on dayOfWeek returns the previous week's
      // occurrence instead of itself.
      return GetPrevious(date.AddDays(-1), dayOfWeek);
    }

    /// <summary>
    /// Get next instance of the day of week EXCLUSIVE
    /// </summary>
    public static DateTime GetNextExclusive(this DateTime date, DayOfWeek dayOfWeek)
    {
      // Adding seven days and then stepping back yields the next occurrence strictly after the
      // date. On a Monday, asking for Monday gives the following Monday, and asking for Wednesday
      // gives the Wednesday two days later.
      return GetPrevious(date.AddDays(7), dayOfWeek);
    }

    /// <summary>
    /// Returns the first monday inclusive before / of the current week.
    /// </summary>
    public static DateTime WeekStart(this DateTime date)
    {
      var day = date.Date;
      // Always Monday-based, whatever the culture, unlike GetFirstDayOfWeek. Both branches return
      // midnight.
      if (day.DayOfWeek == DayOfWeek.Monday)
        return day;
      else
        return date.GetPrevious(DayOfWeek.Monday);
    }

    /// <summary>
    /// Get the next instance of DayOfWeek on or after the date
    /// </summary>
    /// <param name="date">date</param>
    /// <param name="dayOfWeek">day of week</param>
    /// <returns>date</returns>
    public static DateTime GetNext(this DateTime date, DayOfWeek dayOfWeek)
    {
      // Adding six days and stepping back lands on the first matching day from date onward. For a
      // Wednesday asking for Friday, Wednesday+6 is Tuesday, and stepping back reaches the Friday
      // two days after the start. Dates within six days of MaxValue return MaxValue so that
      // AddDays cannot overflow.
      return (date > DateTime.MaxValue.AddDays(-6) ? DateTime.MaxValue : GetPrevious(date.AddDays(6), dayOfWeek));
    }

    /// <summary>
    /// Get the last instance of DayOfWeek on or before the date
    /// </summary>
    /// <param name="date">date</param>
    /// <param name="dayOfWeek">day of week</param>
    /// <returns>date</returns>   
    public static DateTime GetPrevious(this DateTime date, DayOfWeek dayOfWeek)
    {
      // The number of days to go back (0 to 6), negated. Adding 7 keeps the left operand of %
      // non-negative. For Thursday (4) and target Monday (1): (7+4-1)%7 = 3, so startDay is -3.
      int startDay = -((7 + (int)date.DayOfWeek - (int)dayOfWeek) % 7);

      // Near the start of the calendar, where going back would fall below MinValue, MinValue is
      // returned. Otherwise the time part is dropped.
      return (date > DateTime.MinValue.AddDays(-startDay) ? date.Date.AddDays(startDay) : DateTime.MinValue);
    }

    private static DateTime GetNextFullInfriWeek(DateTime day_date)
    {
      int start_day = (int)day_date.DayOfWeek;

      // Sunday (0) moves forward 1 day and Monday (1) stays put. Wednesday (3) adds 8-3 = 5 days
      // and lands on Monday.
      day_date = day_date.Date.AddDays(start_day < 2 ? 1 - start_day
                                                     : 8 - start_day);          // ansonsten auf den folgenden montag gehen

      return day_date;
    }
    private static DateTime GetPreviousFullInfriWeek(DateTime day_date)
    {
      int start_day = (int)day_date.DayOfWeek;

      // Goes back 6 days plus the weekday number and always lands on a Monday. Wednesday (3) goes
      // back 9 days to the previous week's Monday, Monday (1) goes back 7 days and Sunday (0) goes
      // back 6 days.
      day_date = day_date.Date.AddDays(-6 - start_day);                         // eine volle woche zurueck gehen! 

      return day_date;
    }

    /// <summary>
    /// Limits given date to the minimal or maximal values supported by SQL server.
    /// </summary>
    public static DateTime CutToSqlLimits(this DateTime date)
    {
      // SqlDateTime covers a narrower range than DateTime, so out-of-range values are pinned to
      // the nearest limit.
      if (date < (DateTime)SqlDateTime.MinValue)
        return (DateTime)SqlDateTime.MinValue;
      if (date > (DateTime)SqlDateTime.MaxValue)
        return (DateTime)SqlDateTime.MaxValue;
      else
        return date;
    }

    /// <summary>
    /// Limits given date to the minimal or maximal values supported by SQL server.
    /// </summary>
    public static DateTime? CutToSqlLimits(this DateTime? date)
    {
      // Null passes through unchanged; only an actual value is clamped.
      if (!date.HasValue)
        return date;
      else
        return date.Value.CutToSqlLimits();
    }


  }
}
