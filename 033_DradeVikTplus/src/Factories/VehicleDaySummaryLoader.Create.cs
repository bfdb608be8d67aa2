using System.Data.SqlClient;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.CommonProperties;

namespace DradeVik.Tplus.Factories
{
    public partial class VehicleDaySummaryLoader
    {
        /// <summary>
        /// One row of the @status table (one vehicle and day) as a day summary: the day symbol bits
        /// become icon states (NULL: Unknown), the download start/end marks the first and last
        /// reference event. Plate changes, targets and schedule item counts are not part of this query
        /// and stay unset.
        /// </summary>
        private static T Create<T>(SqlDataReader reader) where T : IVehicleDaySummary, new()
        {
            return new T
            {
                TypeofObject = DriverVehicle.Vehicle,
                DriverVehicle = reader.GetFieldValue<long>("ix_vehicle", 0L),
                Date = reader.GetFieldValue<System.DateTime>("date_d"),
                MonthSortIndex = reader.GetFieldValue<int>("month_sort", 0),
                DayIsMissing = reader.GetFieldValue<bool>("day_is_missing", false),
                ArchiveCode = (ArchiveCodes)reader.GetFieldValue<int>("archive_code", 0),
                HasStandbyTime = GetIconState("hasstandby", reader),
                HasWorkTime = GetIconState("haswork", reader),
                HasDriveTime = GetIconState("hasdrive", reader),
                HasPoliceCheck = GetIconState("hascontrolactivity", reader),
                HasTachoDisc = GetIconState("hastachodiscactivity", reader),
                HasManualCorrections = GetIconState("hasmanualcorrections", reader),
                HasFuel = GetIconState("hasfuelrefill", reader),
                HasNotes = GetIconState("hasnotes", reader),
                HasScheduledItems = GetIconState("hasscheduledtasks", reader),
                HasFirstRefEvent = GetIconState("isstartofdownloaddata", reader),
                HasLastRefEvent = GetIconState("isendofdownloaddata", reader),
            };
        }
    }
}
