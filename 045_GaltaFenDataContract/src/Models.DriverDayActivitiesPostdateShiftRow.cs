/*
 * Holds one shift row with its time zone, start, end, integer durations and vehicle label. Unlike
 * DayShift, it is not a data contract and keeps its durations as ints.
 */
using System;
using GaltaFen.DataContract.DayGraphics;

namespace GaltaFen.DataContract
{
    public class DriverDayActivitiesPostdateShiftRow
    {
        public int TimeZone { get; set; }
        public DateTime ShiftEnd { get; set; }
        public DateTime ShiftStart { get; set; }
        public int ShiftDuration { get; set; }
        public int Drive { get; set; }
        public int Work { get; set; }
        public int StandBy { get; set; }
        public string VehicleLabel { get; set; }
    }
}
