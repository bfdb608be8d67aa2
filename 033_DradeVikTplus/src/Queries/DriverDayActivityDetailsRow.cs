/*
 * Holds one day activity row and defines its sort order. CompareTo ranks rows by TimeZone,
 * IdDriver, DayDate, MtFrom, FlagActivity and MtDuration in that order; Compare only delegates to
 * it.
 */
using Common = DradeVik.Tplus.Common;

using System;
using System.Collections.Generic;

namespace DradeVik.Tplus.Queries
{
    public class DriverDayActivityDetailsRow : IComparable<DriverDayActivityDetailsRow>, IComparer<DriverDayActivityDetailsRow>
    {
        public long IdDriver { get; set; }
        public long IdEvent { get; set; }
        public DateTime DayDate { get; set; }
        /// <summary>
        /// Midnight of DayDate plus MtFrom minutes. MtFrom 450 gives 07:30, and 1500 gives 01:00 on
        /// the following day.
        /// </summary>
        public DateTime DateTimeFull
        {
            get
            {
                DateTime date = new DateTime(DayDate.Year, DayDate.Month, DayDate.Day);
                date = date.AddMinutes(MtFrom);
                return date;
            }
        }
        public int TimeZone { get; set; }
        public int MtFrom { get; set; }
        public int MtDuration { get; set; }
        public Common.Tima.ActivityDetailFlags FlagActivity { get; set; }
        public string VehicleLabel { get; set; }
        public string VehiclePlate { get; set; }

        public override string ToString()
        {
            return string.Format("IdDriver:{0} DateTimeFull: {1} Duration: {2} FlagActivity: {3}", IdDriver, DateTimeFull, MtDuration, FlagActivity);
        }

        /// <summary>
        /// Each key is compared only when all earlier keys tie. A null other throws, because its
        /// properties are read directly.
        /// </summary>
        public int CompareTo(DriverDayActivityDetailsRow other)
        {
            var res = TimeZone.CompareTo(other.TimeZone);
            if (res == 0)
                res = IdDriver.CompareTo(other.IdDriver);
            if (res == 0)
                res = DayDate.CompareTo(other.DayDate);
            if (res == 0)
                res = MtFrom.CompareTo(other.MtFrom);
            if (res == 0)
                res = FlagActivity.CompareTo(other.FlagActivity);
            if (res == 0)
                res = MtDuration.CompareTo(other.MtDuration);
            return res;
        }

        public int Compare(DriverDayActivityDetailsRow x, DriverDayActivityDetailsRow y)
        {
            return x.CompareTo(y);
        }
    }
}
