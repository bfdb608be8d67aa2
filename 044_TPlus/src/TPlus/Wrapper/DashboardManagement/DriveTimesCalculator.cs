/*
 * Computes each driver's remaining weekly driving minutes from events loaded around that driver's
 * latest reference time. The batch entry point first fetches all latest references over one
 * short-lived SQL connection. It then handles drivers one at a time: load events from the Monday
 * before the week preceding the reference date up to the following midnight, and run DriverRules
 * over them. The remaining allowance is the smaller of the weekly and fortnightly limits, each
 * minus the time already driven. A single LoadEvents instance is created at construction and
 * shared by all calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Utils;
using TachoPlus.Infringements;
using TPlus.Wrapper.Driver;
using GaltaFen.DataContract.RestDriveTimeCalculation;

namespace TPlus.Wrapper.DashboardManagement
{
    public class DriveTimesCalculator
    {
        private readonly CommonProperties _commonProperties;
        private readonly LoadEvents _loadEvents;

        public DriveTimesCalculator(CommonProperties commonProperties)
        {
            _commonProperties = commonProperties;
            // The event loader takes the user's time zone and ShowUtc setting once. Settings
            // changed later do not affect this instance.
            _loadEvents = new DataStoreService(commonProperties.ConnectionString, true).CreateLoadEvents(_commonProperties.GSettings.PaneUser.TimeZone, _commonProperties.GSettings.PaneView.ShowUtc);
        }

        public RestDriveTimes GetRestDriveTimesForDriver(DateTime referenceDate, long driverId)
        {
            return GetRestDriveTimes(referenceDate, driverId);
        }

        /// <summary>
        /// Returns the average weekWork, -1 if no averages
        /// </summary>
        public static double WeekAverageInTotalHours(DateTime day, DriverRules rules)
        {
            var averageForDay = rules.WeekAveragesOf(day);
            if (averageForDay == null)
            {
                return -1;
            }

            // LawWeekAverageMinutes is converted to hours. For example, 2400 minutes gives 40.0.
            return TimeSpan.FromMinutes(averageForDay.LawWeekAverageMinutes).TotalHours;
        }

        public RestDriveTimes[] GetRestDriveTimesForDrivers(long[] driverIds, CancellationToken cancellationToken)
        {
            Dictionary<long, DriverReferenceSummary> referenceDict;
            using (var sqlConnection = new SqlConnectionWrapper(_commonProperties.ConnectionString, IsolationLevel.Unspecified))
            {
                // The connection is disposed before any event loading, so the per-driver work
                // below does not hold it open.
                referenceDict = DriverItemSet.GetLatestReferencesV2(driverIds, sqlConnection.Connection);
            }

            // Once cancellation is seen, an empty array is returned instead of partial results.
            // The same check runs before each driver.
            if (cancellationToken.IsCancellationRequested)
            {
                return Array.Empty<RestDriveTimes>();
            }

            if (referenceDict != null)
            {
                var restDriveTimeses = new List<RestDriveTimes>();
                foreach (var driverId in driverIds)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return Array.Empty<RestDriveTimes>();
                    }

                    // Drivers with no reference entry, or with an entry that has no
                    // LastReferenceTime, are skipped. Results keep the order of driverIds.
                    if (referenceDict.ContainsKey(driverId))
                    {
                        if (referenceDict[driverId].LastReferenceTime.HasValue)
                        {
                            restDriveTimeses.Add(GetRestDriveTimes(referenceDict[driverId].LastReferenceTime.Value, driverId));
                        }
                    }
                }

                return restDriveTimeses.ToArray();
            }

            return Array.Empty<RestDriveTimes>();
        }

        private RestDriveTimes GetRestDriveTimes(DateTime referenceDate, long driverId)
        {
            // DateTime.MinValue is treated as "no reference", so no events are loaded.
            if (referenceDate == DateTime.MinValue)
            {
                return null;
            }

            var lastWeeksMonday = GetLastWeeksMonday(referenceDate);
            // The end bound is midnight after the reference day, so the whole reference day is
            // inside the window.
            var tomorrow = referenceDate.AddDays(1).Date;
            DradeVik.Tplus.Entities.Collections.EventsCollection events;
            try
            {
                events = _loadEvents.LoadDriver(driverId, lastWeeksMonday, tomorrow, false, true);
            }
            catch (Exception e)
            {
                // Wraps the loader failure and keeps the original error as InnerException.
                throw new Exception("Failed loading events for GetRestDriveTimes", e);
            }

            return GetTimesFromDriverRules(events, referenceDate, driverId);
        }

        private RestDriveTimes GetTimesFromDriverRules(DradeVik.Tplus.Entities.Collections.EventsCollection events, DateTime referenceDate, long driverId)
        {
            RemainingTimesValues times = new DriverRules(_commonProperties, events, referenceDate, driverId).scheduler;
            // A MinValue in either total means nothing was computed, so it counts as zero minutes
            // driven.
            var weeklyDone = times.weeklyDriveDone == TimeSpan.MinValue ? TimeSpan.Zero : times.weeklyDriveDone;
            var fourWeekDone = times.fortnightDriveDone == TimeSpan.MinValue ? TimeSpan.Zero : times.fortnightDriveDone;
            // Both limits are in minutes, because they are compared with TotalMinutes: 5400 is 90
            // hours and 3360 is 56 hours.
            var fortnightLimit = 5400d;
            var weekLimit = 3360d;
            var maxFortnightDriving = fortnightLimit - fourWeekDone.TotalMinutes;
            var maxWeekDriving = weekLimit - weeklyDone.TotalMinutes;
            RestDriveTimes drivetimes = new RestDriveTimes()
            {
                CurrentWeekMaxAllowedMinutes = maxFortnightDriving > maxWeekDriving ? maxWeekDriving : maxFortnightDriving,
                CurrentWeekMinutes = weeklyDone.TotalMinutes,
                DriverId = driverId,
                ReferenceDate = referenceDate
            };
            return drivetimes;
        }

        private DateTime GetLastWeeksMonday(DateTime referenceDate)
        {
            var date = referenceDate.AddDays(-7);
            // The date one week before referenceDate is passed to StartOfWeek with Monday, and the
            // time of day is stripped.
            var lastWeeksMonday = date.StartOfWeek(DayOfWeek.Monday).Date;
            return lastWeeksMonday;
        }
    }
}
