/*
 * Holds the options for building driver time activity rows, with defaults set in the constructor.
 * SetLoadFlags overwrites the three load flags from the chosen export columns. GetShiftDate uses
 * ShiftDateSetting and ShiftDateSettingTime to pick which calendar day a shift spanning midnight
 * belongs to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace GaltaFen.DataContract.Export
{
    public class DriverTimeActivitiesListSettings
    {
        public long[] DriverIds { get; set; } 
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int MinimumDailyRestInMinutes { get; set; }
        public int MaximumStandByTimeInMinutes { get; set; }
        public bool PauseLessThan15MinAsWork { get; set; }
        public bool IncludeDaysWithoutData { get; set; }
        public bool IgnoreDriversWithoutPersonalNumber { get; set; }
        public bool IsShiftTimes { get; set; }
        public ShiftDateType ShiftDateSetting { get; set; }
        public TimeSpan? ShiftDateSettingTime { get; set; }
        public bool ShowDateTimeInUtc { get; set; }
        public string TimeZoneInfoId { get; set; }
        public bool LoadUsedVehicles { get; set; }
        public bool LoadSupplements { get; set; }
        public bool LoadReportColumnsData { get; set; }

        public DriverTimeActivitiesListSettings()
        {
            IsShiftTimes = false;
            MinimumDailyRestInMinutes = 420;
            MaximumStandByTimeInMinutes = 29;
            PauseLessThan15MinAsWork = false;
            IncludeDaysWithoutData = false;
            IgnoreDriversWithoutPersonalNumber = false;
            ShiftDateSetting = ShiftDateType.DateIsStartOfShift;
            ShiftDateSettingTime = null;
            ShowDateTimeInUtc = false;
            LoadUsedVehicles = true;
            LoadSupplements = true;
            LoadReportColumnsData = false;
            DriverIds = null;
            From = To = DateTime.MinValue;
        }

        /// <summary>
        /// A null dictionary leaves the current flags as they are; any other, even an empty one,
        /// overwrites all three, so with keys UsedVehicleLabel and Name only LoadUsedVehicles ends
        /// up true.
        /// </summary>
        public void SetLoadFlags(Dictionary<string, ExportColumn> columnsToExport)
        {
            if (columnsToExport != null)
            {
                var columnNames = columnsToExport.Keys.ToList();

                // StartsWith with a single string argument is case-sensitive and culture-aware, so
                // a key usedVehicleLabel would not count.
                LoadUsedVehicles = columnNames.Exists(x => x.StartsWith("UsedVehicle"));
                LoadSupplements = columnNames.Exists(x => x.StartsWith("Supplement"));
                LoadReportColumnsData = columnNames.Exists(x => x.StartsWith("Report"));
            }
        }
        
        /// <summary>
        /// A shift starting and ending on the same calendar day gets that day whatever the setting;
        /// otherwise a null ShiftDateSettingTime gives the start date under DateIsStartOfShift and
        /// the end date under any other setting.
        /// </summary>
        public DateTime GetShiftDate(DateTime shiftStartDateTime, DateTime shiftEndDateTime)
        {
            if (shiftStartDateTime.Date == shiftEndDateTime.Date)
            {
                return shiftStartDateTime.Date;
            }

            switch (ShiftDateSetting)
            {
                case ShiftDateType.DateIsStartOfShift:
                    // Example: start 22:00 on the 1st, end 06:00 on the 2nd, cutoff 20:00; 22:00
                    // is not before 20:00, so the 2nd is returned.
                    return ShiftDateSettingTime == null || shiftStartDateTime.TimeOfDay < ShiftDateSettingTime.Value ? shiftStartDateTime.Date :
                                                                                                                       shiftStartDateTime.Date.AddDays(1);
                default:
                    // Example: the same shift with cutoff 08:00; the end time 06:00 is before it,
                    // so the start date, the 1st, is returned.
                    return ShiftDateSettingTime == null || shiftEndDateTime.TimeOfDay >= ShiftDateSettingTime.Value ? shiftEndDateTime.Date : 
                                                                                                                      shiftStartDateTime.Date;
            }
        }
    }
}
