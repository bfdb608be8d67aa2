/*
 * Finds driving periods recorded under the no-card name for each vehicle that LoadTree returns
 * within a date range. For each vehicle, LoadData loads the events, runs DriverRules day by day
 * and writes every period activity into a DataTable whose columns TrySet creates on first use.
 * FilterFromSettings may then remove workshop-card rows, and SetOutOfScope adds the out-of-scope
 * columns. ConvertToRidesWithoutCard keeps only no-card rows that have drive time. The LoadEvents
 * instance is built once in the constructor and is reused by every call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Queries;
using TPlus.Wrapper.Driver;
using GaltaFen.DataContract.RideWithoutCard;

namespace TPlus.Wrapper.DashboardManagement
{
	public class RideWithoutCardLoader
	{
		private readonly CommonProperties _properties;
		private readonly CommonSettings _gSetting;
		private readonly LoadEvents _loadEvents;

		public RideWithoutCardLoader(CommonProperties properties)
		{
			_properties = properties;
			_gSetting = _properties.GSettings;
			var dataStore = new DataStoreService(properties.ConnectionString, true);
			// The user's time zone and the ShowUtc flag are fixed into LoadEvents here, so later
			// changes to these settings do not reach this loader.
			_loadEvents = dataStore.CreateLoadEvents(_properties.GSettings.PaneUser.TimeZone, _properties.GSettings.PaneView.ShowUtc);
		}

		public List<VehicleWithoutCard> GetRidesWithoutCard(long userId, string parentList, DateTime periodStart, DateTime periodEnd, CancellationToken cancellationToken)
		{
			var result = new List<VehicleWithoutCard>();
			var loadTree = new LoadTree(_properties.ConnectionString);
			var vehicles = loadTree.GetVehicles(userId, parentList);
			// Cancellation is checked after the vehicle query, before each vehicle and before each
			// period. A cancelled call throws away what it has collected and returns an empty
			// list, never partial results.
			if (cancellationToken.IsCancellationRequested)
			{
				return new List<VehicleWithoutCard>();
			}

			foreach (var vehicle in vehicles)
			{
				if (cancellationToken.IsCancellationRequested)
				{
					return new List<VehicleWithoutCard>();
				}
				var periods = GetRidesWithoutCard(vehicle.IxVehicle, periodStart, periodEnd);
				foreach (var period in periods)
				{
					if (cancellationToken.IsCancellationRequested)
					{
						return new List<VehicleWithoutCard>();
					}
					var item = new VehicleWithoutCard() { Label = vehicle.Labelling, VehicleId = vehicle.IxVehicle, Period = period };
					result.Add(item);
				}
			}
			return result;
		}

		/// <summary>
		/// Does the same work as the cancellable overload, without any cancellation checks.
		/// </summary>
		public List<VehicleWithoutCard> GetRidesWithoutCard(long userId, string parentList, DateTime periodStart, DateTime periodEnd)
		{
			var result = new List<VehicleWithoutCard>();
			var loadTree = new LoadTree(_properties.ConnectionString);
			var vehicles = loadTree.GetVehicles(userId, parentList);

			foreach (var vehicle in vehicles)
			{
				var periods = GetRidesWithoutCard(vehicle.IxVehicle, periodStart, periodEnd);
				foreach (var period in periods)
				{
					var item = new VehicleWithoutCard() { Label = vehicle.Labelling, VehicleId = vehicle.IxVehicle, Period = period };
					result.Add(item);
				}
			}
			return result;
		}

		private List<PeriodeWithoutCard> GetRidesWithoutCard(long vehicleId, DateTime periodStart, DateTime periodEnd)
		{
			// Times of day are dropped, so the range covers whole days from startDay through
			// endDay.
			var startDay = periodStart.Date;
			var endDay = periodEnd.Date;
			var dataSet = LoadData(vehicleId, startDay, endDay);
			var detailTable = dataSet.Tables["detail"];
			// The order matters: SetOutOfScope adds columns that ConvertToPeriodWithoutCard reads,
			// so it must run before the conversion, and AcceptChanges commits the removed rows and
			// the new values.
			FilterFromSettings(detailTable);
			SetOutOfScope(detailTable);
			dataSet.AcceptChanges();
			return ConvertToRidesWithoutCard(detailTable);
		}

		private DataSet InitDetailTable()
		{
			// The table starts with just "day" and the auto-increment "sequenceid"; TrySet adds
			// every other column when a row first writes to it.
			var dataSet = new DataSet()
			{
				Tables =
				{
					"detail"
				}
			};

			var detailTable = dataSet.Tables["detail"];
			detailTable.Columns.Add("day", typeof(DateTime));
			detailTable.Columns.Add("sequenceid", typeof(int));
			detailTable.Columns["sequenceid"].AutoIncrement = true;
			return dataSet;
		}

		private void AddDetailsToTable(DataTable detailTable, PeriodActivityCollection periodActivities, DateTime day)
		{
			DateTime prevStart = DateTime.MinValue;

			// Display periodActivities
			foreach (PeriodActivity pa in periodActivities)
			{
				// Activities that start before midnight of the given day are left out.
				if (pa.Start >= day)
				{
					DataRow prow = detailTable.NewRow();

					TrySet(day, "day", prow);
					// The name is flagged as an error when it is the unknown name and Km is at
					// least 4.
					TrySet(pa.Name == CommonValues.UnknownName && pa.Km >= 4, "nameError", prow);
					// -1 marks an activity that has no driver actuator.
					TrySet(pa.DriverActuator?.Id ?? -1, "driverId", prow);
					TrySet(pa.Name, "Name", prow);

					bool startError = pa.StartOverlap || pa.NoStart;

					TrySet(startError, "StartError", prow);
					TrySet(pa.NoStart, "NoStart", prow);
					// With no actuator this value is null, so TrySet creates a bool column but
					// leaves the cell DBNull; FilterFromSettings reads it as null and keeps the
					// row.
					TrySet(pa.DriverActuator?.IsDriverCard, "IsDriverCard", prow);

					// A start equal to the previously written start is moved forward one second,
					// so two activities at 08:00 are stored as 08:00 and 08:00:01.
					prevStart = (pa.Start == prevStart) ? prevStart.AddSeconds(1.0) : pa.Start;

					TrySet(prevStart, "Start", prow);

					// The row is attached part way through, and the remaining TrySet calls write
					// into the attached row. A column first added by one of those calls gets
					// DBNull in all earlier rows.
					detailTable.Rows.Add(prow);

					// The end is flagged when it overlaps, is missing, or its UTC time lies before
					// the UTC start.
					bool endError = pa.EndOverlap || pa.NoEnd || pa.EndUtc < pa.StartUtc;

					TrySet(endError, "EndError", prow);
					TrySet(pa.NoEnd, "NoEnd", prow);
					TrySet(pa.End, "End", prow);

					TrySet(startError || endError, "TimeError", prow);
					TrySet(pa.DiskTeam, "DiskTeam", prow);
					// Durations are stored as hours in double columns; GetPeriodTimeInMinutes
					// converts them back to minutes.
					TrySet(pa.Drive.TotalHours, "Drive", prow);
					TrySet(pa.OutDrive.TotalHours, "OutDrive", prow);
					TrySet(pa.Work.TotalHours, "Work", prow);
					TrySet(pa.Pause.TotalHours, "Pause", prow);
					TrySet(pa.ActivityDuration.TotalHours, "PresenceTime", prow);

					/* Kilometer von und bis */
					TrySet(!pa.VuData || pa.Km < -4, "KmError", prow);
					TrySet(pa.Km, "Km", prow);
					TrySet(pa.VuDataSlot2Km, "Slot2Km", prow);
					// The begin kilometre is flagged when there is no start, when the start
					// kilometres overlap, or when KmAnfang is negative.
					TrySet(pa.NoStart || pa.StartKmOverlap || pa.KmAnfang < 0, "kmBeginError", prow);
					TrySet(pa.NoStart || pa.KmAnfang < 0, "KmNoStart", prow);
					TrySet(pa.KmAnfang, "KmBegin", prow);
					TrySet(pa.NoEnd || pa.EndKmOverlap || pa.KmEnde < 0, "kmEndError", prow);
					TrySet(pa.NoEnd || pa.KmEnde < 0, "KmNoEnd", prow);
					TrySet(pa.KmEnde, "KmEnd", prow);
				}
			}
		}

		private DataSet LoadData(long vehicleId, DateTime periodStart, DateTime periodEnd)
		{
			// Adding one day makes the exclusive end cover all of periodEnd's date. For example, a
			// range from the 3rd to the 5th loads events up to the 6th and processes the 3rd, 4th
			// and 5th.
			DateTime modisEnddate = periodEnd.AddDays(1);

			var dataSet = InitDetailTable();
			var detailTable = dataSet.Tables["detail"];

			var deactivateMirroring = _gSetting.ProgOptions.Deactivate_events_mirroring_2020;

			EventsCollection events = _loadEvents.Load(-1, vehicleId, periodStart, modisEnddate, deactivateMirroring, true);

			var driverRules = new DriverRules(_properties, events, DateTime.MinValue, DateTime.MinValue, null);

			for (DateTime humpday = periodStart; humpday < modisEnddate; humpday = humpday.AddDays(1.0))
			{
				var periodActivities = driverRules.DisplayDriversStartingOnDay(humpday);
				AddDetailsToTable(detailTable, periodActivities, humpday);
			}

			return dataSet;
		}

		private void FilterFromSettings(DataTable detailTable)
		{
			var itemsToDelete = new List<DataRow>();
			foreach (DataRow row in detailTable.Rows)
			{
				// Rows are collected first and removed afterwards, because removing rows from Rows
				// while enumerating it breaks the enumeration.
				if (_gSetting.Report109.HideDriversFromWorkshopCards)
				{
					var isDriverCard = row.Field<bool?>("IsDriverCard");
					// Only an explicit false removes a row; null (no actuator) and true rows stay.
					if (isDriverCard == false)
					{
						itemsToDelete.Add(row);
					}
				}
			}

			foreach (var row in itemsToDelete)
			{
				detailTable.Rows.Remove(row);
			}
		}

		private List<PeriodeWithoutCard> ConvertToRidesWithoutCard(DataTable detailTable)
		{
			var ridesWithoutCard = new List<PeriodeWithoutCard>();
			foreach (DataRow row in detailTable.Rows)
			{
				// No-card rows with zero drive time are skipped here, which also drops the rows
				// whose ratio in SetOutOfScope came from dividing by zero.
				if (IsWithoutCard(row) && (double)row["Drive"] > 0.0)
				{
					var withoutCard = ConvertToPeriodWithoutCard(row);
					ridesWithoutCard.Add(withoutCard);
				}
			}
			return ridesWithoutCard;
		}

		private PeriodeWithoutCard ConvertToPeriodWithoutCard(DataRow row)
		{
			// The unboxing casts must match the column types that TrySet derived from the
			// activity's property types, and each of these cells must hold a value.
			var ridesWithoutCard = new PeriodeWithoutCard()
			{
				StartDate = (DateTime)row["Start"],
				EndDate = (DateTime)row["End"],
				Out = (int)row["OutOfScope"] != 0,
				OutRatio = (double)row["OutOfScopeRatio"],
				DriveTimeMinutes = GetPeriodTimeInMinutes(row, "Drive"),
				WorkTimeMinutes = GetPeriodTimeInMinutes(row, "Work"),
				PauseTimeMinutes = GetPeriodTimeInMinutes(row, "Pause"),
				PresenceTimeMinutes = GetPeriodTimeInMinutes(row, "PresenceTime"),
				KmBegin = (int)row["KmBegin"],
				KmEnd = (int)row["KmEnd"],
				Km = (int)row["Km"]
			};
			return ridesWithoutCard;
		}

		private void SetOutOfScope(DataTable detailTable)
		{
			// These columns are added to a table that already holds data, so SetOutOfScope can run
			// only once per table; a second run would add duplicate column names.
			detailTable.Columns.Add(new DataColumn("OutOfScope", typeof(int)));
			detailTable.Columns.Add(new DataColumn("OutOfScopeRatio", typeof(double)));
			foreach (DataRow row in detailTable.Rows)
			{
				row["OutOfScope"] = 0;
				row["OutOfScopeRatio"] = 0;
				if (IsWithoutCard(row))
				{
					// Although the variable is named seconds, both values are in hours. For
					// example, OutDrive 1.5 and Drive 1.0 give a ratio of 1.5, which marks the row
					// out of scope.
					var seconds = (double)row["OutDrive"];
					var duration = (double)row["Drive"];
					var ratio = seconds / duration;
					var outOfScope = ratio >= 1;
					row["OutOfScopeRatio"] = ratio;
					if (outOfScope)
					{
						row["OutOfScope"] = 1;
					}
				}
			}
		}

		private int GetPeriodTimeInMinutes(DataRow row, string columnName)
		{
			// Convert.ToInt32 rounds to the nearest integer, so 1.2575 hours gives 75.45 minutes
			// and returns 75.
			return Convert.ToInt32((double)row[columnName] * 60.0);
		}

		private bool IsWithoutCard(DataRow row)
		{
			return (string)row["Name"] == CommonValues.NoCardName;
		}

		/// <summary>
		/// The column is created on first use and typed from T, with Nullable unwrapped so that
		/// bool? gives a bool column. The first call fixes the type. A null or DBNull value leaves
		/// the cell unset.
		/// </summary>
		internal static void TrySet<T>(T value, string columnName, DataRow dataRow)
		{
			if (dataRow.Table.Columns.IndexOf(columnName) < 0)
			{
				dataRow.Table.Columns.Add(columnName, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
			}
			if (value == null || value is DBNull)
			{
				return;
			}
			dataRow[columnName] = value;
		}
	}
}
