/*
 * Builds DayActivityInfo tooltip objects for one calendar day. The vehicle path queries the stored
 * vehicle row and turns its lock level into one of three results: lock and collection details, a
 * registration text, or a gap marker. The driver path copies fields from a row the caller already
 * loaded. Both paths return an empty DayActivityInfo rather than null when there is no row.
 */
using System.Data.SqlClient;
using DradeVik.Tplus;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.CommonProperties;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities.Org;

namespace TPlus.Wrapper.Calendar
{
    static class DayActivityLoader
    {
        /// <summary>
        /// Reads the vehicle's activity row for parms.OfDay and maps it to tooltip fields. OfDay is
        /// passed as both start and end of the range, so only that day is queried.
        /// </summary>
        internal static DayActivityInfo LoadVehicleDayActivityInfo(CommonProperties properties, ToolTipParams parms)
        {
            // The connection is disposed when the method returns, including the early return for a
            // missing row.
            using (var connection = new SqlConnectionWrapper(properties.ConnectionString).Connection)
            {
                var vehicleDayActivityRow = new VehicleDayActivitiesTbl(connection, parms.DriverVehicle, parms.OfDay, parms.OfDay).GetFirstItem();

                var ret = new DayActivityInfo();

                // With no stored row the caller gets default values, so Gap, odometer and lock
                // fields are left unset rather than marked.
                if (vehicleDayActivityRow == null)
                    return ret;

                ret.Gap = GapType.None;
                // The end odometer is shown only when it is positive and the row's lock level
                // ranks below Stored. Otherwise it stays null, which also suppresses the distance
                // on the next line.
                ret.OdoEnd = vehicleDayActivityRow.OdoEnd > 0 && vehicleDayActivityRow.Lock < LockLevelTypes.Stored ? vehicleDayActivityRow.OdoEnd : (uint?)null;
                // Distance is end minus start: start 1000 and end 1250 gives 250. If start exceeds
                // end the value is null, because the unsigned subtraction would not give a real
                // distance.
                ret.Km = ret.OdoEnd != null && vehicleDayActivityRow.OdoStart <= vehicleDayActivityRow.OdoEnd ? vehicleDayActivityRow.OdoEnd - vehicleDayActivityRow.OdoStart : (uint?)null;

                // The branches are exclusive and tested in order, so only the first matching lock
                // level sets its fields. A registration level whose event source is null falls
                // through to the later tests.
                if (vehicleDayActivityRow.Lock == LockLevelTypes.Locked)
                {
                    if (vehicleDayActivityRow.LockInfo != null)
                    {
                        ret.LockInTime = vehicleDayActivityRow.LockInfo.LockInTime;
                        ret.LockOutTime = vehicleDayActivityRow.LockInfo.LockOutTime;
                        ret.LockCompanyCardNumber = vehicleDayActivityRow.LockInfo.CompanyCardNumber.ToString();
                        ret.LockCompanyName = vehicleDayActivityRow.LockInfo.CompanyName;
                        ret.LockCompanyAddress = vehicleDayActivityRow.LockInfo.CompanyAddress;
                    }

                    // Collection time is converted for display using the user's UTC preference and
                    // time zone from the global settings.
                    ret.CollectionTime = vehicleDayActivityRow.Collection_dtime.ToDisplaytime(properties.GSettings.PaneView.ShowUtc, properties.GSettings.PaneUser.UserTimeZone);
                }
                else if (vehicleDayActivityRow.Lock == LockLevelTypes.NotLocked_WithNewRegistration && vehicleDayActivityRow.DetailEventsource != null)
                {
                    ret.NewRegistration = vehicleDayActivityRow.DetailEventsource.ToString();
                }
                else if (vehicleDayActivityRow.Lock == LockLevelTypes.NotLocked_WithPreviousRegistration && vehicleDayActivityRow.PreviosEventsource != null)
                {
                    ret.PreviosRegistration = vehicleDayActivityRow.PreviosEventsource.ToString();
                }
                else if (vehicleDayActivityRow.Lock == LockLevelTypes.Column_was_zero)
                {
                    ret.Gap = GapType.First30m;
                }
                else if (vehicleDayActivityRow.Lock > LockLevelTypes.Goes_Beyond_the_end_of_the_chart)
                {
                    switch (vehicleDayActivityRow.Lock)
                    {
                        case LockLevelTypes.Under_15m_before:
                        case LockLevelTypes.Under_15m_after:
                        case LockLevelTypes.Under_15m_before_and_after:
                            ret.Gap = GapType.Last15m; break;
                        case LockLevelTypes.Under_30m_before:
                        case LockLevelTypes.Under_30m_after:
                            ret.Gap = GapType.Last30m; break;
                        case LockLevelTypes.Under_10m_after:
                            ret.Gap = GapType.First10m; break;
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Copies a driver day row already loaded by the caller into a tooltip object; no query is
        /// made here.
        /// </summary>
        internal static DayActivityInfo LoadDriverDayActivityInfo(DriverDayActivityExtendedViewRow da)
        {
            var ret = new DayActivityInfo();

            // A null row gives an empty object, matching the vehicle loader's result for a missing
            // row.
            if (da == null)
                return ret;

            ret.Day_date = da.Day_date;
            ret.TargetMinutes = da.TargetMinutes;
            ret.CardDriveMinutes = da.CardDriveMinutes;
            ret.CardStandbyMinutes = da.CardStandbyMinutes;
            ret.CardWorkMinutes = da.CardWorkMinutes;
            ret.DataChanged = da.DataChanged;
            ret.Date_log = da.Date_log;
            ret.IsFrozen = da.IsFrozen;
            ret.Log_user = da.Log_user;
            ret.log_win_user = da.log_win_user;
            ret.PaidMinutes = da.PaidMinutes;
            ret.PaidSaldoMinutes = da.PaidSaldoMinutes;
            ret.PaidWorkingMinutes = da.PaidWorkingMinutes;
            ret.Report0Minutes = da.Report0Minutes;
            ret.Report1Minutes = da.Report1Minutes;
            ret.Report2Minutes = da.Report2Minutes;
            ret.Report3Minutes = da.Report3Minutes;
            ret.Report4Minutes = da.Report4Minutes;
            ret.SaldoReport0Minutes = da.SaldoReport0Minutes;
            ret.SaldoReport1Minutes = da.SaldoReport1Minutes;
            ret.SaldoReport2Minutes = da.SaldoReport2Minutes;
            ret.SaldoReport3Minutes = da.SaldoReport3Minutes;
            ret.SaldoReport4Minutes = da.SaldoReport4Minutes;

            // A supplement slot is used only when its id is positive; otherwise the matching
            // property keeps its default.
            if (da.S1_id > 0)
            {
                ret.AdditionalTimes = new SupplementInfo
                {
                    ShortName = da.S1Short,
                    LongName = da.S1Long,
                    DurationInMinutes = da.S1MtValue
                };
            }

            if (da.S2_id > 0)
            {
                // The second slot feeds the absence entry, with its duration in minutes taken from
                // S2MtValue.
                ret.Absences = new SupplementInfo
                {
                    ShortName = da.S2Short,
                    LongName = da.S2Long,
                    DurationInMinutes = da.S2MtValue
                };
            }

            if (da.S3_id > 0)
            {
                ret.AdditionalTimes = new SupplementInfo
                {
                    ShortName = da.S3Short,
                    LongName = da.S3Long,
                    DurationInMinutes = da.S3MtValue
                };
            }

            ret.SaldoVacationMinutes = da.SaldoVacationMinutes;
            ret.ShortPauseIsSoldWork = da.ShortPauseIsSoldWork;
            ret.Short_pause = da.Short_pause;
            ret.TargetMinutes = da.TargetMinutes;
            ret.TimaRuleMinutes = da.TimaRuleMinutes;
            ret.TimaWorkMinutes = da.TimaWorkMinutes;
            ret.VacationMinutes = da.VacationMinutes;

            ret.HasArgNightWork = da.HasArgNightWork;
            ret.ArgNightworkMinutes = da.ArgNightworkMinutes;
            ret.ArgBandNightworkMinutes = da.ArgBandNightworkMinutes;
            ret.ArgYearNightworkMinutes = da.ArgYearNightworkMinutes;
            ret.ArgNightworkDays = da.ArgNightworkDays;
            ret.ArgTimeCompensation100OfMinutes = da.ArgTimeCompensation100OfMinutes;
            ret.ArgSalaryCompensationMinutes = da.ArgSalaryCompensationMinutes;
            ret.ArgBandTimeSalaryCompensationMinutes = da.ArgBandTimeSalaryCompensationMinutes;

            return ret;
        }
    }
}
