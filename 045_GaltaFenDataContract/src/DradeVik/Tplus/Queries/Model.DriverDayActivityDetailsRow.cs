/*
 * Holds one slice of a driver's day, placed MtFrom minutes after the start of DayDate. Rows are
 * ordered by time zone, then driver, day, start minute, activity flag and duration, and the class
 * works both as IComparable and as its own comparer.
 */
using System;
using System.Collections.Generic;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Queries
{
    public class DriverDayActivityDetailsRow : IComparable<DriverDayActivityDetailsRow>, IComparer<DriverDayActivityDetailsRow>
    {
        public long IdDriver { get; set; }

        public long IdEvent { get; set; }

        public long IdEventEnd { get; set; }

        public DateTime DayDate { get; set; }

        /// <summary>
        /// Drops any time of day from DayDate and adds MtFrom minutes, so MtFrom 90 gives 01:30 and
        /// MtFrom 1500 rolls over to 01:00 on the next day; TimeZone is not applied and the
        /// result's Kind is Unspecified.
        /// </summary>
        public DateTime DateTimeFull
        {
            get
            {
                var dateTime = new DateTime(DayDate.Year, DayDate.Month, DayDate.Day);
                dateTime = dateTime.AddMinutes(MtFrom);
                return dateTime;
            }
        }

        public int TimeZone { get; set; }

        public int MtFrom { get; set; }

        public int MtDuration { get; set; }

        public ActivityDetailFlags FlagActivity { get; set; }

        public int? EventsourceId { get; set; }

        // The vehicle of the row, as 033's older copy of this class has them (033's DriverDayActivityDetails sets them).
        public string VehicleLabel { get; set; }
        public string VehiclePlate { get; set; }

        public override string ToString()
        {
            return $"IdDriver:{IdDriver} DateTimeFull: {DateTimeFull} Duration: {MtDuration} FlagActivity: {FlagActivity}";
        }

        /// <summary>
        /// IdEvent, IdEventEnd, EventsourceId and the vehicle fields are ignored, so rows differing
        /// only there compare as 0. other must not be null, and DayDate is compared with its time
        /// of day.
        /// </summary>
        public int CompareTo(DriverDayActivityDetailsRow other)
        {
            var curResult = this.TimeZone.CompareTo(other.TimeZone);

            if (curResult == 0)
            {
                curResult = this.IdDriver.CompareTo(other.IdDriver);
            }

            if (curResult == 0)
            {
                curResult = this.DayDate.CompareTo(other.DayDate);
            }

            if (curResult == 0)
            {
                curResult = this.MtFrom.CompareTo(other.MtFrom);
            }

            if (curResult == 0)
            {
                curResult = this.FlagActivity.CompareTo(other.FlagActivity);
            }

            if (curResult == 0)
            {
                curResult = this.MtDuration.CompareTo(other.MtDuration);
            }

            return curResult;
        }

        public int Compare(DriverDayActivityDetailsRow x, DriverDayActivityDetailsRow y)
        {
            return x.CompareTo(y);
        }
    }
}
