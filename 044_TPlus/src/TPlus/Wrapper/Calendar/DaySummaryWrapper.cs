/*
 * Serves calendar day summaries for drivers or vehicles from one stored connection string, opening
 * a short-lived connection for each database call. GetDaySummary normalises the date range and
 * hands off to the driver or vehicle loader. ApplyExtendedFiltersAsync inspects those summaries
 * and records drivers to hide in DriverIdsToHide, the only state shared between calls.
 * GetLastActivity finds the latest stored activity for the selection and returns it in UTC.
 */
using System.Data.SqlClient;
using DradeVik.Tplus;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Entities;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.CommonProperties;
using DradeVik.Tplus.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Entities.Org;
using System.Threading.Tasks;

namespace TPlus.Wrapper.Calendar
{
    public class DaySummaryWrapper
    {
        readonly string _connectionString;

        public DaySummaryWrapper(string connectionString)
        {
            this._connectionString = connectionString;
        }

        /// <summary>
        /// Filled by ApplyExtendedFiltersAsync and never cleared in this class. Repeated calls on
        /// one instance add to the same list, and one id can be added by both filters.
        /// </summary>
        public List<long> DriverIdsToHide = new List<long>();

        /// <summary>
        /// Only driver calendars are filtered; for vehicles nothing happens. The caller's summary
        /// list is not changed, and results are reported only through DriverIdsToHide.
        /// </summary>
        public async Task ApplyExtendedFiltersAsync(CalendarParams parms, List<DaySummary> daySummaries, string timeZoneInfoId, UpdateInfo infoHandler=null)
        {
            if (parms.TypeofObject == DriverVehicle.Driver)
            {
                List<long> driversIxsToRemove = new List<long>();

                //Remove drivers NOT containing errors
                if (parms.OnlyShowDriversWithError)
                {
                    // Each selected driver is judged on its own summaries. A driver stays visible
                    // only by reaching one of the continue statements below; otherwise it is
                    // hidden at the end of the loop body.
                    foreach (var ix_driver in parms.ListOfDriverVehicle)
                    {
                        var drivers_results = daySummaries.FindAll(x => x.DriverVehicle == ix_driver);

                        // The WeekDay flags become DayOfWeek values, so Monday|Friday keeps only
                        // those days. A driver with no days in the set ends with an empty list and
                        // is hidden.
                        if (parms.ErrorOnlyForWeekDays != WeekDay.All)
                        {
                            List<DayOfWeek> dayOfWeeks = new List<DayOfWeek>();

                            if (parms.ErrorOnlyForWeekDays.HasFlag(WeekDay.Monday)) { dayOfWeeks.Add(DayOfWeek.Monday); }
                            if (parms.ErrorOnlyForWeekDays.HasFlag(WeekDay.Tuesday)) { dayOfWeeks.Add(DayOfWeek.Tuesday); }
                            if (parms.ErrorOnlyForWeekDays.HasFlag(WeekDay.Wednesday)) { dayOfWeeks.Add(DayOfWeek.Wednesday); }
                            if (parms.ErrorOnlyForWeekDays.HasFlag(WeekDay.Thursday)) { dayOfWeeks.Add(DayOfWeek.Thursday); }
                            if (parms.ErrorOnlyForWeekDays.HasFlag(WeekDay.Friday)) { dayOfWeeks.Add(DayOfWeek.Friday); }
                            if (parms.ErrorOnlyForWeekDays.HasFlag(WeekDay.Saturday)) { dayOfWeeks.Add(DayOfWeek.Saturday); }
                            if (parms.ErrorOnlyForWeekDays.HasFlag(WeekDay.Sunday)) { dayOfWeeks.Add(DayOfWeek.Sunday); }

                            drivers_results = drivers_results.Where(x => dayOfWeeks.Contains(x.Date.DayOfWeek)).ToList();
                        }

                        //Show if has Tima error
                        if (parms.ErrorIfTimaErrors && drivers_results.Any(x => x.UnacknowledgedTimaMessageLevel == TimaMessageLevels.HasUnaknowledgedAlert))
                        {
                            continue;
                        }

                        //Show if driving less than XX minutes
                        if (parms.ErrorIfLessDriveTimeThanMinutes != null)
                        {
                            drivers_results = drivers_results.Where(x => x.DriveTime.TotalMinutes < parms.ErrorIfLessDriveTimeThanMinutes).ToList();
                        }

                        //Show if Work time is less than XX minutes
                        if (parms.ErrorIfLessWorkTimeThanMinutes != null)
                        {
                            drivers_results = drivers_results.Where(x => x.WorkTime.TotalMinutes < parms.ErrorIfLessWorkTimeThanMinutes).ToList();
                        }

                        //Show if StanBy time is less than XX minutes
                        if (parms.ErrorIfLessStandByTimeThanMinutes != null)
                        {
                            drivers_results = drivers_results.Where(x => x.StandbyTime.TotalMinutes < parms.ErrorIfLessStandByTimeThanMinutes).ToList();
                        }

                        //Show if has no Absences
                        if (parms.ErrorIfNoAbsences)
                        {
                            drivers_results = drivers_results.Where(x => x.ListOfAbsences.Count() == 0).ToList();
                        }

                        //Show if has no supplements
                        if (parms.ErrorIfNoSupplements)
                        {
                            drivers_results = drivers_results.Where(x => x.ListOfAdditionalTimes.Count() == 0).ToList();
                        }

                        // If any day survived and a time, absence or supplement filter is enabled,
                        // the driver is kept.
                        if (drivers_results.Count() != 0)
                        {
                            if (parms.ErrorIfLessDriveTimeThanMinutes != null) { continue; }
                            if (parms.ErrorIfLessStandByTimeThanMinutes != null) { continue; }
                            if (parms.ErrorIfLessWorkTimeThanMinutes != null) { continue; }
                            if (parms.ErrorIfNoAbsences == true || parms.ErrorIfNoSupplements == true) { continue; }

                            if (parms.ErrorIfTimaErrors)
                            {
                                if (drivers_results.Any(x => x.UnacknowledgedTimaMessageLevel == TimaMessageLevels.HasUnaknowledgedAlert))
                                {
                                    continue;
                                }
                            }
                        }

                        DriverIdsToHide.Add(ix_driver);
                    }

                    daySummaries = daySummaries.Where(x => !driversIxsToRemove.Contains(x.DriverVehicle)).ToList();
                }

                // A driver is hidden when all its summary dates lie outside its StartCalculation
                // to EndDate span.
                if (parms.OnlyShowDriversWhereMonthBetweenCalculationAndEndDate)
                {
                    using (var conn = new SqlConnectionWrapper(_connectionString).Connection)
                    {
                        // All selected drivers are loaded in one call and matched by IxDriver. A
                        // driver missing from the result, or with no summaries, is not hidden by
                        // this check.
                        var drivers = await (new DriverLoader()).GetByIdList(parms.ListOfDriverVehicle, conn, null);

                        foreach (var ix_driver in parms.ListOfDriverVehicle)
                        {
                            var drivers_results = daySummaries.FindAll(x => x.DriverVehicle == ix_driver);

                            if(drivers_results.Count() != 0)
                            {
                                var min_date = drivers_results.Min(x => x.Date);
                                var max_date = drivers_results.Max(x => x.Date);
                                var driver = drivers.FirstOrDefault(x => x.IxDriver == ix_driver);

                                if (driver != null)
                                {
                                    // Only a range with no overlap hides the driver. For example,
                                    // summaries from 1 to 31 March against an EndDate of 15
                                    // February are hidden, because the earliest day is already
                                    // past the end date.
                                    if (min_date > driver.EndDate || max_date < driver.StartCalculation)
                                    {
                                        DriverIdsToHide.Add(ix_driver);
                                    }
                                }
                            }
                        }
                    }

                    daySummaries = daySummaries.Where(x => !driversIxsToRemove.Contains(x.DriverVehicle)).ToList();
                }
            }
        }

        /// <summary>
        /// Changes the dates inside parms itself, so the caller sees the adjusted range, then
        /// delegates by object type. The vehicle loader receives no calc trigger, language or
        /// progress handler.
        /// </summary>
        public List<DaySummary> GetDaySummary(CalendarParams parms, bool showUtc, bool triggerDriverCalc, string lang, string timeZoneInfoId, UpdateInfo infoHandler = null)
        {
            if (parms.IsDemo)
            {
                // In demo mode the start is moved forward to no earlier than DemoDateRangePeriod
                // days before today, e.g. today minus 30 for a period of 30.
                var demoPeriod = DateTime.Today.AddDays(-parms.DemoDateRangePeriod);
                if (parms.StartDate < demoPeriod) { parms.StartDate = demoPeriod; }
            }

            // An inverted range is handled by moving the end to tomorrow rather than swapping the
            // dates.
            if (parms.StartDate > parms.EndDate)
            {
                parms.EndDate = DateTime.Today.AddDays(1);
            }

            if (parms.TypeofObject == DriverVehicle.Driver)
            {
                return DriverDaySummaryLoader.Retrieve<DaySummary>(_connectionString, parms, showUtc, triggerDriverCalc, lang, timeZoneInfoId, infoHandler);
            }
            else
            {
                return  VehicleDaySummaryLoader.Retreive<DaySummary>(_connectionString, parms, showUtc, timeZoneInfoId);
            }
        }

        /// <summary>
        /// Demo mode replaces the looked-up value with today, although the query still runs. With
        /// no stored activity the current time is returned, so the result is never null.
        /// </summary>
        public DateTime GetLastActivity(LastActivityParams laParams)
        {
            DateTime? lastActivity = null;

            if (laParams.TypeofObject == DriverVehicle.Driver)
            {
                lastActivity = GetLastActivityOfDrivers(laParams.ListOfDriverVehicle);
            }
            else
            {
                lastActivity = GetLastActivityOfVehicles(laParams.ListOfDriverVehicle);
            }

            if (laParams.IsDemo)
            {
                lastActivity = DateTime.Today;
            }

            // DateTime.Today has Kind Local, so ToUniversalTime shifts the demo value by the
            // machine's UTC offset.
            return lastActivity == null ? DateTime.Now.ToUniversalTime() : lastActivity.Value.ToUniversalTime();
        }

        /// <summary>
        /// Each lookup opens its own connection, which is disposed before the result is returned.
        /// </summary>
        public DateTime? GetLastActivityOfDrivers(List<long> driverIds)
        {
            using (var conn = new SqlConnectionWrapper(_connectionString).Connection)
            {
                return DriverItemSet.LastStoredActivity(driverIds, conn);
            }
        }

        public DateTime? GetLastActivityOfVehicles(List<long> vehicleIds)
        {
            using (var conn = new SqlConnectionWrapper(_connectionString).Connection)
            {
                return VehicleItemSet.LastStoredActivity(vehicleIds, conn);
            }
        }
    }
}
