/*
 * Builds one driver-day summary object of any type T that implements IDriverDaySummary, mapping
 * each named column of the reader's current row onto a property. It is a private static helper of
 * the partial DriverDaySummaryLoader class. It reads only the current row, so the caller must call
 * Read on the reader before each call.
 */
using System;
using System.Data.SqlClient;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.CommonProperties;

namespace DradeVik.Tplus.Factories
{
    public partial class DriverDaySummaryLoader
    {
        /// <summary>
        /// One driver day from a row of the @status table the summary query fills (its columns, named there; the
        /// times are the day's minutes). The supplement lists are filled by Retrieve afterwards.
        /// </summary>
        private static T Create<T>(SqlDataReader reader) where T : IDriverDaySummary, new()
        {
            // Minute columns become TimeSpans; for example, a standbytime of 95 gives 1 h 35 min.
            // The flags go through GetIconState, each with its own column name. The verification
            // state tests haschangessincelastverify first, so a row with both flags set yields
            // HasChangesSinceLastVerify, a row with only isverified yields Verified, and a row
            // with neither yields None. The integer codes are cast straight to ArchiveCodes and
            // TimaMessageLevels, so a number without a named member still passes through as that
            // enum value. TypeofObject is fixed to Driver, so DriverVehicle holds the ix_driver
            // value.
            return new T
            {
                TypeofObject = DriverVehicle.Driver,
                DriverVehicle = reader.GetFieldValue<long>("ix_driver", 0L),
                Date = reader.GetFieldValue<DateTime>("date_d"),
                Target = reader.GetFieldValue<int>("target", 0),
                DriverTarget = reader.GetFieldValue<int>("driver_target", 0),
                MonthSortIndex = reader.GetFieldValue<int>("month_sort", 0),
                DayIsMissing = reader.GetFieldValue<bool>("day_is_missing", false),
                ArchiveCode = (ArchiveCodes)reader.GetFieldValue<int>("archive_code", 0),
                HasStandbyTime = GetIconState("hasstandby", reader),
                HasWorkTime = GetIconState("haswork", reader),
                HasDriveTime = GetIconState("hasdrive", reader),
                StandbyTime = TimeSpan.FromMinutes(reader.GetFieldValue<int>("standbytime", 0)),
                WorkTime = TimeSpan.FromMinutes(reader.GetFieldValue<int>("worktime", 0)),
                DriveTime = TimeSpan.FromMinutes(reader.GetFieldValue<int>("drivetime", 0)),
                HasPoliceCheck = GetIconState("hascontrolactivity", reader),
                HasTachoDisc = GetIconState("hastachodiscactivity", reader),
                HasManualCorrections = GetIconState("hasmanualcorrections", reader),
                HasTimaActivity = GetIconState("hastimaactivity", reader),
                HasNotes = GetIconState("hasnotes", reader),
                HasAttestation = GetIconState("hasattestation", reader),
                HasFuel = GetIconState("hasfuelrefill", reader),
                HasExpenses = GetIconState("hasexpenses", reader),
                HasScheduledItems = GetIconState("hasscheduledtasks", reader),
                HasFirstRefEvent = GetIconState("isstartofdownloaddata", reader),
                HasLastRefEvent = GetIconState("isendofdownloaddata", reader),
                IsUnmutableData = GetIconState("isunmutabledata", reader),
                HasTimaException = GetIconState("hastimaexception", reader),
                HasInfringements = GetIconState("hasinfringement", reader),
                HasCardOverlap = GetIconState("hascardoverlap", reader),
                DriverVerification = reader.GetFieldValue<bool>("haschangessincelastverify", false) ? VerificationState.HasChangesSinceLastVerify
                    : reader.GetFieldValue<bool>("isverified", false) ? VerificationState.Verified : VerificationState.None,
                TotalSupplementsCount = reader.GetFieldValue<int>("total_supplements_count", 0),
                UnacknowledgedTimaMessageLevel = (TimaMessageLevels)reader.GetFieldValue<int>("unakmsgs", 0),
            };
        }
    }
}
