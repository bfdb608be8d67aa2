/*
 * Carries a driver's status values as plain settable properties with no logic of its own, so every
 * total, remaining time and infringement count is computed elsewhere and stored here as given.
 */
using System;

namespace DradeVik.Tplus.Utils
{
    /// <summary>
    /// Public setters and no constructor mean a new instance holds defaults (DateTime.MinValue,
    /// TimeSpan.Zero, 0), so an unset value cannot be told apart from a real zero.
    /// </summary>
    public class RemainingDriveTimesValues
    {
        public DateTime ReportDateTime { get; set; }    //Status/Field for: Report current time
        public string DriverName { get; set; }  //Status/Field for: Driver name
        public string DriverCardNumber { get; set; } //Status/Field for: Driver card number
        public string LastUsedVehicle { get; set; } //Status/Field for: Last used vehicle
        /// <summary>
        /// Unlike the other dates this one is nullable, so null can mark that no shift start is
        /// known.
        /// </summary>
        public DateTime? LatestShiftDateTimeStart { get; set; } //Status/Field for: Latest shift start time

        /// <summary>
        /// Status/Fields for: Drive time since last greater than break for some hours for German Tachograph System
        /// </summary>
        public TimeSpan DriveTimeSincePause { get; set; }

        //Status/Field for: Remaining drive time to pause
        public TimeSpan RemainingDriveTimeToPause { get; set; }

        /// <summary>
        /// Status/Fields for: Drive time for shift/(today) until current time
        /// </summary>
        public TimeSpan DriveTimeShift { get; set; }

        //Status/Field for: Remaining shift drive time left
        public TimeSpan RemainingDriveTimeShift { get; set; }

        /// <summary>
        /// Status/Fields for calculating Remaining drive time week left
        /// </summary>
        public TimeSpan DriveTimeWeek { get; set; }

        /// <summary>
        /// Status/Field for: Drive time of day
        /// </summary>
        public TimeSpan DriveTimeDay { get; set; }

        /// <summary>
        /// Status/Field for: Worktime of week
        /// </summary>
        public TimeSpan WorkTimeWeek { get; set; }

        /// <summary>
        /// Status/Field for: Worktime of shift
        /// </summary>
        public TimeSpan WorkTimeDay { get; set; }

        /// <summary>
        /// Status/Field for: Standby time of week
        /// </summary>
        public TimeSpan StandByTimeWeek { get; set; }

        /// <summary>
        /// Status/Field for: Standby time of shift
        /// </summary>
        public TimeSpan StandByTimeDay { get; set; }

        //Status/Field for: Remaining drive time week left
        public TimeSpan RemainingDriveTimeWeek { get; set; }
        
        /// <summary>
        /// Nothing here ties this value to the weekly fields or clamps it, so a negative TimeSpan
        /// is stored as given.
        /// </summary>
        public TimeSpan RemainingDriveTime2Weeks { get; set; }

        /// <summary>
        /// No member here derives this from the other week fields; it only holds what a caller
        /// sets.
        /// </summary>
        public TimeSpan WeekDuration { get; set; }



        //-----------
       
        //  Status/Field for: Date of next weekly rest
        public DateTime NextWeekRest { get; set; } //weekly rest
        /// <summary>
        /// NextWeekRest above is not nullable, so when unset it reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public TimeSpan NextWeekRestDuration { get; set; } //weekly rest duration   

        //-----------

        //Fields for number of infractions  Driving Time Sheet
        public int NumberOfInfractionsLast28Days { get; set; }
        /// <summary>
        /// The category counts are separate properties, and no code here makes them add up to
        /// NumberOfInfractionsLast28Days.
        /// </summary>
        public int NumberOfInfractionsLast28DaysCategoryDriveTimes { get; set; }
        public int NumberOfInfractionsLast28DaysCategoryPauses { get; set; }
        public int NumberOfInfractionsLast28DaysCategoryDayRestTimes { get; set; }
        public int NumberOfInfractionsLast28DaysCategoryWeeklyRestTime { get; set; }
        public int NumberOfInfractionsLast28DaysCategoryWorkTime { get; set; }
        public int NumberOfInfractionsLast28DaysCategoryOther { get; set; }

    }
}
