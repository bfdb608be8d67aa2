/*
 * Date-range helpers built around a 90-day limit on file requests.
 */
using NodaTime;
using Telematics.TachoShare.Model;

namespace Telematics.TachoShare
{
    public class DateUtils
    {
        public const int MAX_PERIOD = 90;

        /// <summary>
        /// True when the dates are 90 or more days apart, so a gap of exactly 90 days already
        /// counts.
        /// </summary>
        public static bool IsRangeLargerThanMax(LocalDate from, LocalDate to)
        {
            var diff = Period.Between(from, to, PeriodUnits.Days);
            return diff.Days >= MAX_PERIOD;
        }

        /// <summary>
        /// Gives the date 90 days before toDate.
        /// </summary>
        public static LocalDate GetMaxRangeToDate(LocalDate toDate)
        {
            return toDate.Minus(Period.FromDays(MAX_PERIOD));
        }

        /// <summary>
        /// Returns the end date to request. That is to itself when from is absent or at most 90
        /// days earlier; otherwise it is from plus 90 days. For example, a from 100 days before to
        /// gives a date 10 days before to.
        /// </summary>
        public static LocalDate GetValidDateRange(LocalDate? from, LocalDate to)
        {
            if (from == null)
            {
                return to;
            }
            LocalDate fromDate = new LocalDate((int) from?.Year, (int) from?.Month, (int) from?.Day);
            var diff = Period.Between(fromDate, to, PeriodUnits.Days);
            if (diff.Days <= MAX_PERIOD)
            {
                return to;
            }
            return fromDate.PlusDays(MAX_PERIOD);
        }
    }
}
