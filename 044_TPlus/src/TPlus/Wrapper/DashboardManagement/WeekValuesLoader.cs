/*
 * Computes weekly work-time figures for each driver, for the week that contains the driver's last
 * collection time. GetLastCollectionTimeDriverWeekValues loads the driver items, fetches the
 * latest references in one query and converts each last collection time from UTC to the user's
 * time zone. It then passes that date to GetDriverWeekValue, which evaluates the surrounding week
 * through DriverRules. Drivers without a reference or a collection time are left out, and
 * cancellation returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Utils;
using TPlus.Wrapper.Driver;
using GaltaFen.DataContract.WeekValues;

namespace TPlus.Wrapper.DashboardManagement
{
	public class WeekValuesLoader
	{
		private readonly CommonProperties _commonProperties;

		public WeekValuesLoader(CommonProperties commonProperties)
		{
			_commonProperties = commonProperties;
		}

		public List<DriverWeekMinuteValue> GetLastCollectionTimeDriverWeekValues(long userId, string parentList, CancellationToken cancellationToken)
		{
			var loadTree = new LoadTree(_commonProperties.ConnectionString);
			var drivers = loadTree.GetDriverItems(userId, parentList);
			// Cancellation is checked after loading the drivers, after the reference query and
			// before each driver, and each check discards any results collected so far.
			if (cancellationToken.IsCancellationRequested)
			{
				return new List<DriverWeekMinuteValue>();
			}

			Dictionary<long, DriverReferenceSummary> latest;
			using (var sql = new SqlConnectionWrapper(_commonProperties.ConnectionString, System.Data.IsolationLevel.Unspecified))
			{
				latest = DriverItemSet.GetLatestReferencesV2(drivers.Select(c => c.IxDriver).ToArray(), sql.Connection);
			}

			if (cancellationToken.IsCancellationRequested)
			{
				return new List<DriverWeekMinuteValue>();
			}

			// A null lookup result produces an empty list.
			if (latest != null)
			{
				var result = new List<DriverWeekMinuteValue>();
				foreach (var driver in drivers)
				{
					if (cancellationToken.IsCancellationRequested)
					{
						return new List<DriverWeekMinuteValue>();
					}

					var driverId = driver.IxDriver;
					if (latest.ContainsKey(driverId))
					{
						var lastCollectionUtc = latest[driverId].LastCollectionTime;
						if (lastCollectionUtc.HasValue)
						{
							// The stored value is marked as UTC so that UtcToUserTime converts it
							// rather than taking it as local time.
							var lastCollectionTimeUtc = DateTime.SpecifyKind(lastCollectionUtc.Value, DateTimeKind.Utc);
							var driverWeekValue = GetDriverWeekValue(driver, lastCollectionTimeUtc.UtcToUserTime(_commonProperties.GSettings.PaneUser.UserTimeZone));
							result.Add(driverWeekValue);
						}
					}
				}

				return result;
			}

			return new List<DriverWeekMinuteValue>();
		}

		public DriverWeekMinuteValue GetDriverWeekValue(DriverItem driver, DateTime referenceDate)
		{
			// The start and the end are the same date, so the list holds the week containing
			// referenceDate first, and [0] takes it.
			var week = GetDriverWeekValues(driver, referenceDate, referenceDate)[0];
			week.ReferenceDate = referenceDate;
			return week;
		}

		private List<DriverWeekMinuteValue> GetDriverWeekValues(DriverItem driver, DateTime periodStart, DateTime periodEnd)
		{
			var weekStart = GetWeekStart(periodStart);
			var weekEnd = GetWeekEnd(periodEnd);
			// Throws when the computed week start is not before the week end.
			if (weekStart >= weekEnd)
			{
				throw new ArgumentException("Week of periodStart must be before or same as week of periodEnd");
			}

			// DriverRules gets an empty event collection and a range ending one tick before
			// weekEnd, so the range stops at the last tick of the final day.
			var driverRule = new DriverRules(_commonProperties, new EventsCollection(0), weekStart, weekEnd.AddTicks(-1), null, driver.IxDriver, false, null);
			var result = new List<DriverWeekMinuteValue>();
			// The loop steps seven days at a time from weekStart while tday is below weekEnd, and
			// each entry spans the seven days from its Start.
			for (DateTime tday = weekStart; tday < weekEnd; tday = tday.AddDays(7.0))
			{
				var da = driverRule.WeekAveragesOf(weekStart);
				var entry = new DriverWeekMinuteValue() { DriverId = driver.IxDriver, DriverLabel = driver.LongName, Start = tday, End = tday.AddDays(7) };
				if (da != null)
				{
					entry.LawTimeAverageWeekAmount = da.Wks;
					entry.LawTimeWeekAverage = da.LawWeekAverageMinutes;
					entry.LawTimeWeekAverageReserve = da.LawReserveMinutes;
					entry.LawTime = da.Law_cut;
					entry.LawTimeMax = da.Law_maxwork;
					entry.Drive = da.Drive;
					entry.Work = da.Work;
					// When averages exist, the state is FullyArchived or PartiallyArchived,
					// depending on WeekIsFullyArchived.
					entry.ArchivedState = da.WeekIsFullyArchived ? ArchivedState.FullyArchived : ArchivedState.PartiallyArchived;
					entry.LocalPaidMinutes = da.LocalPaidMinutes;
				}
				else
				{
					// A null result is reported as NotArchived with the figures left at defaults.
					entry.ArchivedState = ArchivedState.NotArchived;
				}
				result.Add(entry);
			}
			return result;
		}

		private DateTime GetWeekStart(DateTime start)
		{
			return start.StartOfWeek(DayOfWeek.Monday).Date;
		}

		private DateTime GetWeekEnd(DateTime end)
		{
			// Adding a day after the Sunday and taking the Date gives a midnight exclusive end for
			// the week.
			DateTime dateTime = end.GetNextWeekday(DayOfWeek.Sunday);
			dateTime = dateTime.AddDays(1.0);
			return dateTime.Date;
		}
	}
}
