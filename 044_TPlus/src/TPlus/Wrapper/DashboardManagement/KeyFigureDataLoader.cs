/*
 * Builds the dashboard key figures, one entry per KeyFigureType value, for the drivers and
 * vehicles that LoadTree returns for a user and parent list. GetKeyFigureEntries creates the
 * entries in enum order. FillKeyFigureValues then writes each value by indexing the array with the
 * enum's integer value. Driver figures use only active drivers, and the backlog figure also runs
 * its own reference query over a separate SQL connection. A figure that cannot be computed keeps a
 * null value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus;
using DradeVik.Tplus.Queries;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DashboardManagement;

namespace TPlus.Wrapper.DashboardManagement
{
	public class KeyFigureDataLoader
	{
		private readonly string _connectionString;
		private readonly string _parentList;
		private readonly long _userId;

		public KeyFigureDataLoader(string connectionString, string parentList, long userId)
		{
			_connectionString = connectionString;
			_parentList = parentList;
			_userId = userId;
		}

		public List<KeyFigureEntry> GetKeyFigureEntries()
		{
			// Enum.GetValues orders the values by their numeric value, so entry i carries the name
			// of the i-th value.
			var keyFigureTypes = ((KeyFigureType[])Enum.GetValues(typeof(KeyFigureType))).ToArray();
			var keyFigureEntries = new KeyFigureEntry[keyFigureTypes.Length];
			for (int i = 0; i < keyFigureTypes.Length; i++)
			{
				keyFigureEntries[i] = new KeyFigureEntry() { KeyFigureType = keyFigureTypes[i].ToString() };
			}
			FillKeyFigureValues(keyFigureEntries);
			return keyFigureEntries.ToList();
		}

		private void FillKeyFigureValues(KeyFigureEntry[] keyFigureEntries)
		{
			var loadTree = new LoadTree(_connectionString);
			// Inactive drivers are dropped here, so every driver figure below counts active
			// drivers only; vehicles are not filtered.
			var drivers = loadTree.GetDrivers(_userId, _parentList).Where(c => c.Active).ToList();
			var vehicles = loadTree.GetVehicles(_userId, _parentList);

			// Each index is the enum value cast to int, which matches the array position only
			// while the values run 0, 1, 2, ... without gaps.
			keyFigureEntries[(int)KeyFigureType.Backlog].Value = GetBacklog(drivers);
			keyFigureEntries[(int)KeyFigureType.DriversWithData].Value = GetDriversWithDataFormatted(drivers);
			keyFigureEntries[(int)KeyFigureType.DriverAmount].Value = drivers.Count.ToString();
			keyFigureEntries[(int)KeyFigureType.VehicleAmount].Value = vehicles.Count.ToString();
			keyFigureEntries[(int)KeyFigureType.DriverAmountWithData].Value = GetDriverAmountWithDataFormatted(drivers);
			keyFigureEntries[(int)KeyFigureType.VehicleAmountWithData].Value = GetVehicleAmountWithDataFormatted(vehicles);
		}

		private string GetVehicleAmountWithDataFormatted(List<VehicleItem> vehicles)
		{
			if (vehicles.Count == 0)
			{
				// An empty vehicle list yields null, not "0", so the figure stays blank.
				return null;
			}
			return vehicles.Count(x => x.ReferenceCount > 0).ToString();
		}

		private int GetDriverAmountWithData(List<GaltaFen.DataContract.Driver> drivers)
		{
			// Only drivers whose HasNoData equals String.Empty are counted; a null HasNoData does
			// not match.
			return drivers.Count(x => x.HasNoData == String.Empty);
		}

		private string GetDriverAmountWithDataFormatted(List<GaltaFen.DataContract.Driver> drivers)
		{
			if (drivers.Count == 0)
			{
				return null;
			}

			return GetDriverAmountWithData(drivers).ToString();
		}

		private string GetDriversWithDataFormatted(List<GaltaFen.DataContract.Driver> drivers)
		{
			if (drivers.Count == 0)
			{
				return null;
			}
			// Example: 3 of 7 drivers with data gives 42.857..., which rounds to 43 and returns
			// "43%"; Math.Round rounds a tie to even, so 1 of 8 (12.5) gives "12%".
			double percentage = Math.Round((double)GetDriverAmountWithData(drivers) / drivers.Count * 100, 0);
			return $"{percentage}%";
		}

		/// <summary>
		/// Returns the mean age in days of the reference times, measured against DateTime.Now and
		/// rounded up. For example, ages of 2.5 and 4.1 days sum to 6.6, and 6.6 / 2 = 3.3 becomes
		/// 4. The list must not be empty, and GetBacklog checks this before calling.
		/// </summary>
		public static int GetBacklogInDays(List<DateTime> referenceDays)
		{
			var t = DateTime.Now;
			var totalDays = 0.0;

			foreach (var referenceDay in referenceDays)
			{
				var timeSpan = t - referenceDay;
				totalDays += timeSpan.TotalDays;
			}

			return (int)Math.Ceiling(totalDays / referenceDays.Count);
		}

		private string GetBacklog(List<GaltaFen.DataContract.Driver> drivers)
		{
			if (drivers.Count == 0)
			{
				return null;
			}

			var driverIds = drivers.ConvertAll(c => c.DriverId).ToArray();

			Dictionary<long, DriverReferenceSummary> latest;

			// The connection is used only for the lookup and is disposed before the times are
			// processed.
			using (var sql = new SqlConnectionWrapper(_connectionString, System.Data.IsolationLevel.Unspecified))
			{
				latest = DriverItemSet.GetLatestReferencesV2(driverIds, sql.Connection);
			}

			if (latest == null || latest.Count == 0)
			{
				return null;
			}

			var referenceDays = new List<DateTime>();

			foreach (var driver in latest)
			{
				// Drivers without a LastCollectionTime are skipped, so they do not count toward
				// the average.
				if (driver.Value.LastCollectionTime.HasValue)
				{
					referenceDays.Add(driver.Value.LastCollectionTime.Value);
				}
			}

			if (referenceDays.Count == 0)
			{
				return null;
			}

			var result = GetBacklogInDays(referenceDays);
			return result.ToString();
		}
	}
}
