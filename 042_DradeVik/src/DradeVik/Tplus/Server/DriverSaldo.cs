/*
 * Recalculates the per-driver daily rows in t_driver_day_activities, which hold day values,
 * running balances (saldo fields) and running totals (s_ fields) per time zone, and then rebuilds
 * shift and rest items and automatic expense entries for the affected range. UpdateDBAllTimezones
 * calls UpdateDB once per time zone, and UpdateDB calls UpdateDriverDB for each driver that
 * PreUpdateCheck returns. UpdateDriverDB takes a per-driver lock and narrows the recalculation
 * window using stored rowversion stamps and change markers (GetLatestStartCalcDate,
 * GetEarliestStartCalcDate, CalcUpToDate). It then rebuilds day rows one by one, each carrying the
 * previous day's totals forward, and writes them in SaveChanges, which shifts the totals of later
 * stored days by a constant delta instead of recomputing them. The progress counters in the fields
 * are shared by all these steps and reported through SendUpdateInfo, which also lets the info
 * handler request an abort.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Data.SqlClient;
using System.Data;
using System.Data.SqlTypes;

using DradeVik.Tplus.Common.Tima;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Tima;
using Tplus.SQLServer.Entities;
using Tplus.Server.DBEntities.SqlLoaders;
using Tplus.Server;

namespace DradeVik.Tplus.Server
{
	/// <summary>
	/// Holds one connection and caches the tariff list, the VU stamp to skip and the current driver
	/// lock between calls, so an instance works through one driver at a time.
	/// </summary>
	class DriverSaldo
	{
		/// <summary>
		/// Weekly minute allowance that Allow_week_law and Allow_standby_week_law are reset to on
		/// every Monday and on the law start day; CalcSaldo moves any overdraw of it into the law
		/// saldo.
		/// </summary>
		private const int MAXMINUTESWEEKLAW = 2760;

		/// <summary>
		/// Schema step that can run repeatedly: each ALTER is guarded by a sysobjects/syscolumns
		/// lookup, so running it again on an already updated database changes nothing.
		/// </summary>
		internal static void DBUpdate_2_17_05(SqlCommand sqlCmd) {
			// Adds int columns distance and s_distance, NOT NULL with default 0, to both the day
			// table and its _init table, so existing rows get 0 instead of failing the NOT NULL
			// rule.
			string sql = @"
                if not exists (SELECT * FROM sysobjects O INNER JOIN syscolumns C ON O.ID=C.ID 
				                WHERE ObjectProperty(O.ID,'IsUserTable')=1 
				                AND O.Name = 't_driver_day_activities' AND C.Name = 'distance')	
	                ALTER TABLE t_driver_day_activities ADD distance int NOT NULL default 0
                ;
                if not exists (SELECT * FROM sysobjects O INNER JOIN syscolumns C ON O.ID=C.ID 
				                WHERE ObjectProperty(O.ID,'IsUserTable')=1 
				                AND O.Name = 't_driver_day_activities' AND C.Name = 's_distance')	
	                ALTER TABLE t_driver_day_activities ADD s_distance int NOT NULL default 0
                ;
                if not exists (SELECT * FROM sysobjects O INNER JOIN syscolumns C ON O.ID=C.ID 
				                WHERE ObjectProperty(O.ID,'IsUserTable')=1 
				                AND O.Name = 't_driver_day_activities_init' AND C.Name = 'distance')	
	                ALTER TABLE t_driver_day_activities_init ADD distance int NOT NULL default 0
                ;
                if not exists (SELECT * FROM sysobjects O INNER JOIN syscolumns C ON O.ID=C.ID 
				                WHERE ObjectProperty(O.ID,'IsUserTable')=1 
				                AND O.Name = 't_driver_day_activities_init' AND C.Name = 's_distance')	
	                ALTER TABLE t_driver_day_activities_init ADD s_distance int NOT NULL default 0
                ;
			";
			sqlCmd.CommandText = sql;
			sqlCmd.ExecuteNonQuery();
		}


		/// <summary>
		/// Shared by every query in this class; UpdateDB opens it if it is closed, and SaveChanges
		/// starts its transactions on it.
		/// </summary>
		private SqlConnection _sqlc;

		/// <summary>
		/// Same as the single-argument constructor, plus a progress callback that SendUpdateInfo
		/// and SendUpdateInfoLockProgress call when not running inside SQL Server.
		/// </summary>
		internal DriverSaldo(SqlConnection sqlc, UpdateInfo infoHandler)
			: this(sqlc)
		{
			_infoHandler = infoHandler;
		}

		/// <summary>
		/// Overwritten per driver in UpdateDriverDB from the inhibit-mirroring option; when false,
		/// events are loaded with the last card download as a cut-off and non-vehicle events drive
		/// the start date.
		/// </summary>
		internal bool _mirrorFromVehicle = true;

		internal DriverSaldo(SqlConnection sqlc)
		{
			_sqlc = sqlc;
			_automaticExpensesCalc = new AutomaticExpensesCalculation();
		}

		/// <summary>
		/// Returns the total number of changed rows over all time zones, or 0 as soon as the
		/// progress handler sets the abort flag.
		/// </summary>
		internal int UpdateDBAllTimezones()
		{
			int retValue = 0;
			_abort = false;
			List<DBTimeZone> tzList = DBTimeZone.GetTimezones(_sqlc,null,null);
			InitUpdateTimezonesInfo(tzList.Count);
			foreach(DBTimeZone tz in tzList)
			{
				int countChanges = UpdateDB(null, tz);
				if (_abort) return 0;
				// UpdateDB returns -1 - n when the timezone's range ends before today, so a
				// negative count is turned back into a positive one. For example, -4 (three
				// changes) adds 3 here, and -1 (zero changes) adds nothing.
				retValue += (countChanges >= 0 ? countChanges : -1 - countChanges);
			}
			return retValue;
		}


		/// <summary>
		/// Progress counters read by SendUpdateInfo: timezone and driver positions with their
		/// totals, plus a per-driver step count used for a percentage.
		/// </summary>
		private int _updateTimezones = 1;
		private int _updateTimezone;
		private int _updateDrivers = 1;
		private int _updateDriver;
		private int _updateSteps = 100;
		private int _updateStep;
		private UpdateInfo _infoHandler;
		private DriverLock _locker;
		/// <summary>
		/// Set by the info handler through its ref parameter; UpdateDB and the day loop check it
		/// and return 0 when it is set.
		/// </summary>
		private bool _abort;
		/// <summary>
		/// Throttle for progress messages: SendUpdateInfo sends at most one message per 500 ms and
		/// pushes this forward each time it sends.
		/// </summary>
		private DateTime _nextUpdate = DateTime.Now.AddMilliseconds(500);
		/// <summary>
		/// Loaded once per UpdateDB run and passed to event loading and to the "first invalid day"
		/// query in LastUpdateValues.
		/// </summary>
		private byte[] _vuStampToSkip;

		private AutomaticExpensesCalculation _automaticExpensesCalc;

		/// <summary>
		/// Tariff list cache keyed by model id; LoadTariffs reloads it only when the driver's model
		/// id differs from the cached one.
		/// </summary>
		private int _currentTariffModelId = 0;
		private List<TariffModelTariffs> _listTariffModelTariffs= null;

		/// <summary>
		/// Resets the timezone position to 0; InitUpdateInfo then moves it to 1 for the first zone.
		/// </summary>
		private void InitUpdateTimezonesInfo(int timezones)
		{
			_updateTimezone = 0;
			_updateTimezones = timezones;
			DebugInfo("Timezones to update: " + timezones.ToString());
			SendUpdateInfo(DateTime.Now); 
		}
		/// <summary>
		/// Called once per UpdateDB, so when UpdateDB runs alone the progress shows timezone 1 of
		/// the default total of 1.
		/// </summary>
		private void InitUpdateInfo(int drivers)
		{
			_updateTimezone++;
			_updateDriver = 0;
			_updateDrivers = drivers;
			DebugInfo("Drivers to update: " + drivers.ToString());
			SendUpdateInfo(DateTime.Now); 
		}
		/// <summary>
		/// newDriver moves the driver counter forward; the step counter restarts at 0, and a total
		/// of 0 makes the reported percentage 100.
		/// </summary>
		private void InitUpdateInfoDriver(int steps, bool newDriver = false)
		{
			if (newDriver) _updateDriver++;
			_updateStep = 0;
			_updateSteps = steps;
			SendUpdateInfo(DateTime.Now); 
		}

		private void SendUpdateInfo(DateTime day)
		{
			SendUpdateInfo(day, null);
		}

		/// <summary>
		/// Every call counts one step, but a message goes out only after the 500 ms throttle
		/// passes; the percentage is step*100/steps, e.g. 10 of 40 steps gives 25. The lock refresh
		/// also happens only on those throttled calls.
		/// </summary>
		private void SendUpdateInfo(DateTime day, SqlTransaction tran) 
		{
			_updateStep ++;
			if (DateTime.Now < _nextUpdate) return;
			_nextUpdate = DateTime.Now.AddMilliseconds(500);
			var info = string.Format("DriverSaldo01;{0};{1};{2};{3};{4};{5}",
				(_updateSteps >0 ? _updateStep * 100 / _updateSteps : 100),
				day.ToString("yyyyMMdd"),
				_updateDriver, _updateDrivers, _updateTimezone , _updateTimezones);
			// Inside SQL Server hosting, the message goes to the client as a severity-10 RAISERROR
			// WITH NOWAIT, an informational message that is not treated as an error and is flushed
			// at once; otherwise the handler gets it and may set _abort.
			if (Microsoft.SqlServer.Server.SqlContext.IsAvailable)
			{
				var infoCmd = new SqlCommand("RAISERROR(@msg,10,1) WITH NOWAIT", _sqlc);
				infoCmd.Parameters.AddWithValue("@msg", info);
				Microsoft.SqlServer.Server.SqlContext.Pipe.ExecuteAndSend(infoCmd);
			}
			else
			{
				if (_infoHandler != null) _infoHandler(info, ref _abort);
			}
			// Passes the progress text and the caller's transaction to the lock, so the lock entry
			// is refreshed while a long recalculation runs.
			if (_locker != null) _locker.Refresh(info, tran);
		}

		/// <summary>
		/// Same two delivery paths as SendUpdateInfo but without throttling, step counting or lock
		/// refresh; used while waiting for the lock.
		/// </summary>
		private void SendUpdateInfoLockProgress(string progress) 
		{
			if (Microsoft.SqlServer.Server.SqlContext.IsAvailable)
			{
				var progressCmd = new SqlCommand("RAISERROR(@msg,10,1) WITH NOWAIT", _sqlc);
				progressCmd.Parameters.AddWithValue("@msg", progress);
				Microsoft.SqlServer.Server.SqlContext.Pipe.ExecuteAndSend(progressCmd);
			}
			else
			{
				if (_infoHandler != null) _infoHandler(progress, ref _abort);
			}
		}

		/// <summary>
		/// Appends the current local time to the text before passing it on.
		/// </summary>
		private void DebugInfo(string name)
		{
			WriteLineDebug(name +"  "+ DateTime.Now.ToString());
		}

		internal void WriteLineDebug(string txt)
		{
		}


		/// <summary>
		/// Updates the driver_day_activity table for all drivers within the timezone
		/// </summary>
		/// <param name="cond">sql condition for a single driverid (e.g. "WHERE ix_driver = 1234")</param>
		internal int UpdateDB(string cond, DBTimeZone dbtz, bool useBatch = false)
		{
			// Resets the abort flag so that an abort from an earlier run does not stop this one.
			_abort = false;
			if (_sqlc.State == ConnectionState.Closed) _sqlc.Open();
			if (dbtz == null) dbtz = new DBTimeZone(_sqlc);
		
			// Returns one row per driver to update, with its ids, stamps, date limits and start
			// values; cond narrows it to a single driver.
			DataTable driverIds = EventLoaderServer.PreUpdateCheck(_sqlc, dbtz, cond, "");
			InitUpdateInfo(driverIds.Rows.Count);
			int retValue = 0;
			// With no drivers, returns before reading database stamps or reloading expense rules.
			if (driverIds.Rows.Count == 0) return retValue;

			// Stamps and expense rules are read once per time zone run and shared by all drivers
			// in it.
			var db_stamp = EventLoaderServer.GetDbStamp(_sqlc);
			_vuStampToSkip = EventLoaderServer.GetVuStampToSkip(_sqlc, null);
			// INIT
				_automaticExpensesCalc.ReloadRules(_sqlc);

			// Column mapping: date_start becomes law_start, date_end saldo_end, start_calculation
			// saldo_start; missing dates become DateTime.MaxValue. The numeric start values are
			// divided by 60 and truncated, e.g. 7290.0 gives 121. useBatch passes batch size 0 to
			// the table updates, otherwise 1.
			foreach (DataRow driver in driverIds.Rows)
			{
				retValue += UpdateDriverDB(dbtz,
							(long) driver["ix_driver"],
							(byte[]) driver["inh_stamp"],
							Def(driver["date_start"], DateTime.MaxValue), 
							Def(driver["date_end"], DateTime.MaxValue), 
							(int) (Def(driver["saldo_law"], 0.0) / 60),
							Def(driver["start_calculation"], DateTime.MaxValue), 
							(int) (Def(driver["target_time"], 0.0) / 60),
							(int) (Def(driver["saldo_intern"], 0.0) / 60),
							(int) (Def(driver["saldo_vacation"], 0.0) / 60),
							Def(driver["inh_tariffmodel"], 0),
							db_stamp,
							useBatch ? 0 : 1
					        );
				if (_abort) return 0;
			}
			DateTime now = DateTime.Now;
			// A negative result marks a range that ends too soon: with Upto on day D, any call
			// after midnight of D-1 returns -1 - count, e.g. -1 for no changes or -4 for three;
			// UpdateDBAllTimezones turns it back into the count.
			if (now <= dbtz.Upto.Date.AddDays(-1)) return retValue;
			return -1 - retValue;
		}

		private DateTime EarliestPossibleCalcDate = new DateTime(1999, 12, 31);

		/// <summary>
		/// Recalculates one driver in one time zone and returns the number of rows changed. It runs
		/// up to three passes while supplements request a reload, each pass saving up to seven
		/// year-bounded chunks, then rebuilds shifts and expenses over the union of the calculated
		/// ranges and releases the lock with the latest database stamp.
		/// </summary>
		private int UpdateDriverDB(DBTimeZone dbtz,
									long ix_driver,
									byte[] d_stamp,
									DateTime law_start,
									DateTime saldo_end,
									int law_value,
									DateTime saldo_start,
									int target_time,
									int saldo_value,
									int saldo_vacation,
									int tariffmodelid, 
									byte[] db_stamp,
									int updateBatchSize = 1)
		{
			// The lock is per driver and time zone; its stored stamp is the rowversion up to which
			// this driver was last calculated, and every change query compares against it.
			_locker = new DriverLock(_sqlc, ix_driver, dbtz.TzIndex);
			byte[] to_stamp = _locker.GetCurrentToStamp();
			// Blocks until the lock is held or throws after the retry limit, so nothing below runs
			// without the lock.
			GetLock(ix_driver, to_stamp);
			int retValue = 0;
			// Start at the widest inverted range so the first pass sets both ends; later passes
			// only widen it.
			System.DateTime propagate_vacation_min = System.DateTime.MaxValue;
			System.DateTime propagate_vacation_max = System.DateTime.MinValue;

			// Read once per driver and used by event loading, distance flags and the week summary.
			DateTime lastCardDownload = EventLoaderServer.GetLastCardDownloadDate(_sqlc, ix_driver);
			_mirrorFromVehicle = !EventLoaderServer.GetInhibitMirroringOption(_sqlc);

			InitUpdateInfoDriver(0, true);

			// Retry loop: driverSupplements.FillNext/FillRemaining can set reload, which repeats
			// the whole calculation with fresh stamps, at most three times.
			int retries = 3;
			var reload = true;
			LoadTariffs(tariffmodelid);
			DriverSupplements driverSupplements = null;
			Driver_day_activity_detailsTbl shiftActivities;
			ShiftPeriodes shiftPeriodes;
			while (retries > 0 && reload)
			{
				retries--;
				reload = false;
				// @@dbts is the database's current rowversion value; it is stored as To_stamp on
				// every new row and given to ReleaseLock, so changes made after this point count
				// as new on the next run.
				db_stamp = (byte[]) new SqlCommand("select @@dbts", _sqlc).ExecuteScalar();

				// Upper limit for computing legal values; GetLatestStartCalcDate lowers it to the
				// day before the time zone's Upto date if that is earlier.
				DateTime legal_start = DateTime.Now.AddMonths(15);

				// Earliest day to recalculate; starts at MaxValue and each change source in
				// GetLatestStartCalcDate can only lower it.
				DateTime last = DateTime.MaxValue;

				// First day of next year in the zone's local time, capped by saldo_end; it seeds
				// the end of the window and the propagate/delete bounds.
				DateTime law_start_old = new DateTime(dbtz.UtcToTz(DateTime.UtcNow).Year+1, 1,1);
				law_start_old = Tmin(saldo_end, law_start_old);//less date to loop if no start
				
				DateTime start = law_start_old;
				DateTime nextDay = law_start_old;
				DateTime end_delete = law_start_old;

				DateTime lastValidUpdate;
				DateTime lastUpdate;
				bool basedataChanged = false;

				// Yields lastUpdate, the latest stored day, and lastValidUpdate, the day before
				// the first stored day still missing the SaldoValid flag.
				DataSet drvDayActivitiesDataSet = LastUpdateValues(
												dbtz,  
												ix_driver, 
												out lastUpdate, out lastValidUpdate
						                    );

                // Takes the lock's stamp, or seeds it from the highest stored to_stamp the first
                // time.
                to_stamp = RefreshDBStamp(to_stamp, drvDayActivitiesDataSet);
                DriverActivity driverActivity;
	  			DateTime start_event;
				TimaDriverRoules timadr;

				// Parameter mapping: legal_start is passed as maxDay and last as start, so this
				// call lowers last to the earliest changed day and may lower legal_start.
				GetLatestStartCalcDate(
                            dbtz, ix_driver, d_stamp,
                            ref law_start, ref saldo_start,
							tariffmodelid, to_stamp, lastCardDownload, 
                            ref legal_start,
                            ref last,
                            ref lastValidUpdate,
                            ref basedataChanged,
							out driverActivity, out start_event,
                            out timadr
                            );

                DateTime end_calculate;
				List<DriverDayActivitiesInit> activityInits;
				DateTime clearSaldoEnd;
				DateTime clearSaldoStart;
				// Raises last to the first day the calculation may start at (law or saldo start,
				// last freeze), and yields the saldo range to clear and the init entries for the
				// window.
				last = GetEarliestStartCalcDate(
							dbtz, ix_driver, law_start, saldo_start,
							to_stamp, EarliestPossibleCalcDate, last,
                            start, out clearSaldoEnd, out clearSaldoStart, out activityInits);

				// Here start is passed as the end of the window; CalcUpToDate moves it to the last
				// day that needs calculating and sets end_calculate to the day after.
				CalcUpToDate(
							dbtz, ix_driver, saldo_end, saldo_start,
							target_time, to_stamp, legal_start,
							last, ref start, ref lastValidUpdate, basedataChanged,
                            driverActivity, start_event,
                            timadr, out end_calculate);


				// nextDay becomes the earlier of lastUpdate and next year's Jan 1, but never
				// before start. Stored rows after end_propagate up to lastUpdate are the ones
				// SaveChanges deletes.
				nextDay = Tmin(lastUpdate, nextDay);
				nextDay = Tmax(nextDay, start).Date;
				DateTime end_propagate = Tmax(last, nextDay);
				DateTime start_delete_after = end_propagate;
				end_delete = Tmax(start_delete_after, lastUpdate);

				// An empty window (first changed day after the last needed day) means nothing to
				// do; the lock is released and no rows count as changed.
				if (last > start)
				{
					InitUpdateInfoDriver(0, false);
					_locker.ReleaseLock(db_stamp);
					return 0;
				}
				// Step estimate for progress: one per day plus ten per year touched, e.g. a 30-day
				// window within one year gives 30 + 10 = 40 steps.
				InitUpdateInfoDriver((int)(start - last).TotalDays + (1 + end_propagate.Year - start.Year) * 10, false);

				// Widen the shift/expense range to cover this pass; across reload passes it keeps
				// the union of all windows.
				if (propagate_vacation_min > last) propagate_vacation_min = last;
				if (propagate_vacation_max < start) propagate_vacation_max = start;

				DateTime end = end_propagate;
				// Each chunk ends on Dec 31 of start's year and before saldo_start, because Jan 1
				// resets the law saldo and saldo_start resets the balances, and a constant delta
				// cannot be carried across either reset.
				if (start.Year < end_propagate.Year) end_propagate = new DateTime(start.Year, 12, 31);
				if (saldo_start > start) end_propagate = Tmin(end_propagate, saldo_start.AddDays(-1));

				// Supplements are loaded from the first recalculated day on and consumed day by
				// day in the loop below.
				driverSupplements = new DriverSupplements(_sqlc);
				driverSupplements.Load(ix_driver, last);

				// One pass per chunk; after the first, each pass recalculates only the days around
				// the previous chunk end and propagates to the next year boundary, so at most
				// seven chunks are written.
				for (int refresh_loop = 0; refresh_loop < 7; refresh_loop++)
				{
					DradeVik.Tplus.Data.Driver_day_activitieRow endRowOld = null;

					// Keeps the stored row of the window's last day as it was before
					// recalculation; PropagateSaldoValues shifts later days by the difference
					// between it and the new row.
					if (end_propagate > start)
					{
						var drvDayActivitiesTbl = new Driver_day_activitiesTbl(_sqlc, ix_driver, start, dbtz.TzIndex);
						if (drvDayActivitiesTbl.Count > 0) endRowOld = drvDayActivitiesTbl.GetFirstItem();
					}

					Driver_day_activitiesTbl drvDayActivitiesTbl2 = null;
					Driver_day_activitieRow lastRow = null;
					Driver_day_messagesTbl driverDayMessagesTbl = null;
					Driver_day_activity_detailsTbl drvDayActivitiesDetailsTbl = null;

					// Always true on the first pass (the empty case returned above) and on later
					// passes, since start is last + 1 there.
					if (start >= last)
					{
						SendUpdateInfo(last);

						timadr.ClearPreloadedDays();

						// The stored row of the day before the window supplies the running totals;
						// if none exists, a new row dated that day with this stamp is used, so
						// totals start from the row's initial values.
						drvDayActivitiesTbl2 = new Driver_day_activitiesTbl(_sqlc, ix_driver, last.AddDays(-1), dbtz.TzIndex);

	                    if (drvDayActivitiesTbl2.Count == 0)
	                    {
	                        lastRow = drvDayActivitiesTbl2.NewItem();
	                        lastRow.Driverid = ix_driver;
	                        lastRow.Day_date = last.AddDays(-1);
	                        lastRow.Timezone = dbtz.TzIndex;
	                        lastRow.To_stamp = db_stamp;
	                    }
	                    else
	                    {
	                        lastRow = drvDayActivitiesTbl2.GetFirstItem();
	                    }

						drvDayActivitiesTbl2.Table.AcceptChanges(); // must be done always

						// Day details are built row by row from lastRow on and later written by
						// SaveReplaceDayActivities for the window.
						drvDayActivitiesDetailsTbl =
							Driver_day_activity_detailsTbl.NewDaySwapActivities(lastRow);

						driverActivity.Activities = drvDayActivitiesDetailsTbl;

						SendUpdateInfo(last);
						// Messages for the window are prepared now so that timadr.LoadDay can
						// update them day by day; SaveChanges writes them.
						driverDayMessagesTbl = Driver_day_messagesTbl.PrepareMessageUpdateList(_sqlc, ix_driver, last, start, dbtz.TzIndex);
						
						// Splits the target into a weekday part and a remainder used on Sundays,
						// e.g. target_time 2403 gives 480 per weekday and 3 on Sunday; Saturday
						// gets no target here.
						int hours = target_time / 5;
						int rest = target_time - hours * 5;

						// Fahrtätigkeiten einlesen
						var wantVuDetails = (lastRow.Timapending > 0);
						// Events are loaded up to the day after start, in UTC from last; VU
						// details only when the previous row reports pending tima work.
						driverActivity.Load(
									ix_driver, dbtz.TzToUtc(last), start.AddDays(1),
	                                wantVuDetails, lastCardDownload, _mirrorFromVehicle);
	                    SendUpdateInfo(last);
						driverActivity.ActionInfoFlags = EventLoaderServer.LoadActionInfoFlags(_sqlc,
								ix_driver, dbtz.TzToUtc(last), dbtz.TzToUtc(end_calculate));

						// Period data per tariff is filled day by day by FillNext within the loop.
						DriverPeriods driverPeriods = new DriverPeriods( _sqlc);

						driverPeriods.Load( _listTariffModelTariffs, last, driverActivity, saldo_start);

						// cdl maps days to their distance values; the partial value belongs to the
						// last day that has only part of a distance, and cdlHasPrev records
						// whether any distance exists before the window.
						var cdl = EventLoaderServer.GetDistances(_sqlc, ix_driver, last, end_calculate);
						int cdlPartMinutes;
						var cdlPartEnd = EventLoaderServer.GetLastPartialDistance(_sqlc, ix_driver,
							last, end_calculate, out cdlPartMinutes);
						bool cdlHasPrev = EventLoaderServer.HasDistanceBefore(_sqlc, ix_driver, last);
						for (DateTime d = last; d <= end_calculate; d = d.AddDays(1))
						{
							System.Threading.Thread.Sleep(0); // Allow CPU to do other things for a little while :-)
							SendUpdateInfo(d);
							if (_abort) return 0;

							var dNext = dbtz.TzToUtc(d.AddDays(1));
							// Local day length in minutes minus one, taken from the UTC gap
							// between midnights: 1439 on a normal day, 1379 or 1499 on
							// daylight-saving change days. CalcSaldo uses it to tell a day fully
							// taken by work or standby.
							int dayMinutes = (int)(dNext - dbtz.TzToUtc(d)).TotalMinutes - 1;

							ActionInfoFlag initTypeFlags;
							// Builds the row for d from lastRow's running totals, applying the
							// resets for law start, saldo start, Jan 1 and Monday, and returns the
							// init flags.
							var currentRow = GetNewDriverDayActivitiesItem(
											dbtz,
											ix_driver,
											law_start,
											law_value,
											saldo_start,
											saldo_value,
											saldo_vacation,
											db_stamp,
											activityInits,
											drvDayActivitiesTbl2,
											lastRow,
											hours, rest, 
											d, out initTypeFlags);

							timadr.LoadDay(currentRow, lastRow, driverDayMessagesTbl);

							drvDayActivitiesDetailsTbl.NextDay(currentRow);

	                        driverPeriods.FillNext(d, dNext, currentRow, lastRow);

							// Bitflags pro Tag zusammenstellen
							ActionInfoFlag info = driverActivity.GetAndClearActionInfoFlag(d);
							// Days after the last valid calculation that were already stored are
							// marked ConfigChanged.
							if (lastValidUpdate.Date < d && lastUpdate >= d) info |= ActionInfoFlag.ConfigChanged;
							info |= initTypeFlags;
							currentRow.Info = info;

							// Distance
							int cdlDayMinutes;
							// A day with its own distance is flagged and enables flagging of later
							// days; days without one, before the last card download and after an
							// earlier distance, are still flagged HasDayDistance with value 0 or
							// the partial value.
							if (cdl.TryGetValue(d, out cdlDayMinutes))
							{
								currentRow.Info |= ActionInfoFlag.HasDayDistance;
								cdlHasPrev = true;
							}
							else
							{
								cdlDayMinutes = 0;
								if (d == cdlPartEnd) cdlDayMinutes = cdlPartMinutes;
								if (cdlHasPrev && d < lastCardDownload.Date)
									currentRow.Info |= ActionInfoFlag.HasDayDistance;
							}
							currentRow.Distance = cdlDayMinutes;
							// Distance

							SupplementValues supplementValues = driverSupplements.FillNext(d, currentRow, ref reload);
							// Legal rules, remaining supplements and the saldo are computed only
							// before legal_start; later days keep the carried values. Rule
							// evaluation needs d on or after law_start.
							if (d < legal_start)
							{
								if (d >= law_start) timadr.FillDayRoules(supplementValues);
								driverSupplements.FillRemaining(d, currentRow, supplementValues, ref reload);
								CalcSaldo(currentRow, dayMinutes);
							}
							// Days outside law_start..saldo_end keep their activity values but
							// lose computed values and are marked not paid.
							if (d < law_start || d > saldo_end) ClearDriverDayActivitiesComputedValues(currentRow);

							// Days after start up to end_calculate are computed only as lookahead
							// and are not stored; lastRow stays the last stored day.
							if (d <= start)
							{
								lastRow = currentRow;
								drvDayActivitiesTbl2.Add(currentRow);
							}

						} // next day

					}

					// Argument mapping: last is passed as start and start as end, so the saved
					// window is last..start, and endRowOld is the old row at start.
					retValue = SaveChanges(
											dbtz, ix_driver, law_start, saldo_end,
											updateBatchSize,
											retValue, last, start, end_propagate,
											end_delete,
											clearSaldoEnd, clearSaldoStart, start_delete_after, endRowOld, 
											drvDayActivitiesTbl2, 
											lastRow,
											driverDayMessagesTbl,
											drvDayActivitiesDetailsTbl, 
											lastCardDownload, 
											out var saveChangesCompleted
										);

					// Stops after a duplicate-key failure (SaveChanges reports it and rolls back)
					// or once the chunk reaches the full end.
					if (!saveChangesCompleted || end_propagate >= end)
					{
						break; // >>> no more loop 
					}
					else
					{
						// The next chunk recalculates from the previous chunk end, whose values
						// are now stored, so the day loop rebuilds the following days, and
						// propagation runs on to the next year end.
						last = end_propagate;
						start = last.AddDays(1);
						end_calculate = start.AddDays(1);
						end_delete = start_delete_after;
	                    lastValidUpdate = lastUpdate;
	                    end_propagate = end;
						if (start.Year < end.Year) end_propagate = new DateTime(start.Year, 12, 31);
						if (saldo_start > start) end_propagate = Tmin(end_propagate, saldo_start.AddDays(-1));
					}
				}
			}

			#region Schichten
			// Rebuilds shift items and rest times over every range calculated in any pass; the
			// outputs feed the expense calculation below.
			BuildShiftItems(propagate_vacation_min, propagate_vacation_max, saldo_start, dbtz, ix_driver, lastCardDownload,
				out shiftActivities, out shiftPeriodes);
			#endregion

			#region Kostenbutchungen Aufruf
			// Expense items are created for the same range, using the driver's tariffs and the
			// supplements of the last pass.
			_automaticExpensesCalc.CreateAndSaveExpenseItems(ix_driver,
															 _listTariffModelTariffs,
															 saldo_start,
															 propagate_vacation_min,
															 propagate_vacation_max, shiftActivities,
															 shiftPeriodes,
															 driverSupplements, _sqlc);
			#endregion
			// Stores the database stamp taken at the start of the last pass as the driver's new
			// calculated-up-to stamp.
			_locker.ReleaseLock(db_stamp);
			return retValue;
		}

		/// <summary>
		/// Adds the day's values to the running totals and books the day against the balances.
		/// Example: Target 480, Drive 300, Work 200, no vacation or other time gives Saldo +20 and
		/// S_target +480.
		/// </summary>
		private static void CalcSaldo(DradeVik.Tplus.Data.Driver_day_activitieRow row, int dayMinutes)
		{
			row.Saldo            -= row.Target;
			row.Saldo_standby    -= row.Target;
			row.S_target         += row.Target;
			row.S_drive			 += row.Drive;
			row.S_work			 += row.Work;
			row.S_standby		 += row.Standby;
			row.S_short_pause	 += row.Short_pause;
			row.S_DriveExternal += row.DriveExternal;
			row.S_WorkExternal += row.WorkExternal;
			row.S_StandbyExternal += row.StandbyExternal;
			row.S_ShortPauseExternal += row.ShortPauseExternal;
			row.S_other			 += row.Other;
			row.S_other_law      += row.Other_law;
            row.S_distance       += row.Distance;

			var r_vacation    = row.Vacation;
			var r_other       = row.Other;
			var r_other_law   = row.Other_law;
			
			int saldo_r_drive = 0;
			// Drive and work are credited only when Work is below dayMinutes, so a day entirely
			// taken by work credits neither; standby likewise needs to be below dayMinutes.
			if (row.Work < dayMinutes) saldo_r_drive = row.Drive + row.Work;

			int saldo_r_drive_standby = saldo_r_drive;
			if (row.Standby < dayMinutes) saldo_r_drive_standby += row.Standby;

			row.Saldo			 += saldo_r_drive + r_vacation + r_other;
			row.Saldo_standby	 += saldo_r_drive_standby + r_vacation + r_other;
			row.Saldo_vacation   -= r_vacation;

			// The weekly allowance is used up by credited time, law-relevant other time and short
			// pauses.
			row.Allow_week_law	         -= saldo_r_drive + r_other_law + row.Short_pause;
			row.Allow_standby_week_law	 -= saldo_r_drive_standby + r_other_law + row.Short_pause;

			// Overdraw of the weekly allowance goes into the law saldo, e.g. allowance 100 and 150
			// minutes used gives allowance -50, so Saldo_law grows by 50 and the allowance becomes
			// 0.
			if (row.Allow_week_law < 0)
			{
				row.Saldo_law -= row.Allow_week_law;
				row.Allow_week_law = 0;
			}

			if (row.Allow_standby_week_law < 0)
			{
				row.Saldo_standby_law -= row.Allow_standby_week_law;
				row.Allow_standby_week_law = 0;
			}

			// Marks the row as calculated; LastUpdateValues looks for the first row without this
			// flag.
			row.Info |= ActionInfoFlag.SaldoValid;
		}

		/// <summary>
		/// Creates the row for one day from the previous day's carried values, then applies in this
		/// order: init entries, law-start reset, calculation-start reset, saldo start values, Jan 1
		/// law reset, Monday allowance reset, target by weekday. Later steps override earlier ones.
		/// </summary>
		private static DradeVik.Tplus.Data.Driver_day_activitieRow GetNewDriverDayActivitiesItem(
							DBTimeZone dbtz,
							long ix_driver,
							DateTime law_start,
							int law_value,
							DateTime saldo_start,
							int saldo_value,
							int saldo_vacation,
							byte[] db_stamp,
							List<DriverDayActivitiesInit> activityInits,
							DradeVik.Tplus.Data.Driver_day_activitiesTbl  drvDayActivitiesTbl,
							DradeVik.Tplus.Data.Driver_day_activitieRow lastRow,
							int wkday_target, int sun_target,
							DateTime currentDay,
							out ActionInfoFlag initTypeFlags )
		{
			DradeVik.Tplus.Data.Driver_day_activitieRow row
						= drvDayActivitiesTbl.NewItem();
			row.Driverid = ix_driver;
			row.Day_date = currentDay;
			row.Timezone = dbtz.TzIndex;
			// Balances, weekly allowances and all running totals are carried from the previous
			// day; day values are not copied here.
			row.Saldo = lastRow.Saldo;
			row.Saldo_standby = lastRow.Saldo_standby;
			row.Saldo_vacation = lastRow.Saldo_vacation;
			row.Saldo_law = lastRow.Saldo_law;
			row.Saldo_standby_law = lastRow.Saldo_standby_law;
			row.Allow_week_law = lastRow.Allow_week_law;
			row.Allow_standby_week_law = lastRow.Allow_standby_week_law;

			row.S_target = lastRow.S_target;
			row.S_report_0 = lastRow.S_report_0;
			row.S_report_1 = lastRow.S_report_1;
			row.S_report_2 = lastRow.S_report_2;
			row.S_report_3 = lastRow.S_report_3;
			row.S_report_4 = lastRow.S_report_4;
			row.S_drive = lastRow.S_drive;
			row.S_work = lastRow.S_work;
			row.S_standby = lastRow.S_standby;
			row.S_short_pause = lastRow.S_short_pause;
			row.S_DriveExternal = lastRow.S_DriveExternal;
			row.S_WorkExternal = lastRow.S_WorkExternal;
			row.S_StandbyExternal = lastRow.S_StandbyExternal;
			row.S_ShortPauseExternal = lastRow.S_ShortPauseExternal;
			row.S_other = lastRow.S_other;
			row.S_other_law = lastRow.S_other_law;
			row.S_timawork = lastRow.S_timawork;
			row.S_timashortwork = lastRow.S_timashortwork;
			row.S_timaroule = lastRow.S_timaroule;
			row.S_timarouleweek = lastRow.S_timarouleweek;
			row.S_rule_ctr_0 = lastRow.S_rule_ctr_0;
			row.S_rule_ctr_1 = lastRow.S_rule_ctr_1;
			row.S_rule_ctr_2 = lastRow.S_rule_ctr_2;
			row.S_rule_ctr_3 = lastRow.S_rule_ctr_3;
			row.S_rule_ctr_4 = lastRow.S_rule_ctr_4;
			row.S_rule_ctr_5 = lastRow.S_rule_ctr_5;


			// Init entries for the day are applied first, so the start-date resets below override
			// them.
			initTypeFlags = row.InitFrom(activityInits);
			row.To_stamp = db_stamp;
			// On the law start day the law saldo takes the configured start value, the weekly
			// allowances become full and the rule counters restart.
			if (currentDay == law_start)
			{
				row.Saldo_law = law_value;
				row.Saldo_standby_law =law_value;
				row.Allow_week_law =MAXMINUTESWEEKLAW;
				row.Allow_standby_week_law = MAXMINUTESWEEKLAW;
				row.S_rule_ctr_0 = 0;
				row.S_rule_ctr_1 = 0;
				row.S_rule_ctr_2 = 0;
				row.S_rule_ctr_3 = 0;
				row.S_rule_ctr_4 = 0;
				row.S_rule_ctr_5 = 0;
			}
			// On either start day all running totals and the balances restart at 0 and the day is
			// flagged as a calculation start.
			if (currentDay == saldo_start || currentDay == law_start)
			{
				initTypeFlags |= ActionInfoFlag.IsStartCalculation;
				row.Saldo = 0;
				row.Saldo_standby = 0;
				row.Saldo_vacation = 0;
				row.S_target = 0;
				row.S_report_0 = 0;
				row.S_report_1 = 0;
				row.S_report_2 = 0;
				row.S_report_3 = 0;
				row.S_report_4 = 0;
				row.S_drive = 0;
				row.S_work = 0;
				row.S_standby = 0;
				row.S_short_pause = 0;
                row.S_DriveExternal = 0;
                row.S_WorkExternal = 0;
                row.S_StandbyExternal = 0;
                row.S_ShortPauseExternal = 0;
                row.S_other = 0;
				row.S_other_law = 0;
				row.S_timawork = 0;
				row.S_timaroule = 0;
				
			}
			// When saldo_start equals law_start, the zeroing above runs first and then the
			// configured start values are set.
			if (currentDay == saldo_start)
			{
				row.Saldo = saldo_value;
				row.Saldo_standby = saldo_value;
				row.Saldo_vacation = saldo_vacation;
			}
			// The law saldo restarts on each Jan 1; this is why UpdateDriverDB splits the
			// propagation at year ends.
			if (currentDay == new DateTime(currentDay.Year, 1, 1))
			{
				row.Saldo_law = 0;
				row.Saldo_standby_law = 0;
			}

			var weekday = currentDay.DayOfWeek;
			// Weekly allowances restart on Monday regardless of the remaining amount.
			if (weekday == DayOfWeek.Monday)
			{
				row.Allow_week_law = MAXMINUTESWEEKLAW;
                row.Allow_standby_week_law = MAXMINUTESWEEKLAW;
            }
			// Saturday keeps whatever target the new row has.
			if (weekday != DayOfWeek.Saturday && weekday != DayOfWeek.Sunday)
			{
				row.Target = wkday_target;
			}
			if (weekday == DayOfWeek.Sunday)
			{
				row.Target = sun_target;
			}

			return row;
		}

		// Db update ***********************************************
		private int SaveChanges(
										DBTimeZone dbtz, long ix,
										DateTime law_start, DateTime saldo_end,
										int updateBatchSize,
										int retValue, 
										DateTime start, DateTime end, DateTime end_propagate, DateTime end_delete,
										DateTime clearSaldoEnd, DateTime clearSaldoStart, DateTime start_delete_after,
										DradeVik.Tplus.Data.Driver_day_activitieRow endRowOld, 
										DradeVik.Tplus.Data.Driver_day_activitiesTbl drvDayActivitiesTbl, 
										DradeVik.Tplus.Data.Driver_day_activitieRow lastRow,
										DradeVik.Tplus.Data.Driver_day_messagesTbl driverDayMessagesTbl,
										DradeVik.Tplus.Data.Driver_day_activity_detailsTbl drvDayActivitiesDetailsTbl, 
										DateTime lastCardDownload, 
										out bool continueProcessing)
		{
			// Stays true unless a duplicate-key error rolls the transaction back.
			continueProcessing = true;
			// All writes of one chunk share one RepeatableRead transaction: propagated deltas,
			// cleared saldo range, deleted tail rows, messages, replaced day rows, week summary
			// and details either all commit or all roll back.
			using (SqlTransaction tran = _sqlc.BeginTransaction(System.Data.IsolationLevel.RepeatableRead))
			{
				try
				{
					// Returns -1 when nothing was propagated, which keeps the count from earlier
					// chunks.
					int count = PropagateSaldoValues(dbtz, ix, end, end_propagate, endRowOld, lastRow, tran);
					if (count >= 0) retValue = count;

					// ClearSaldoFromTo also returns at once for an empty range.
					if (clearSaldoStart < clearSaldoEnd)
						ClearSaldoFromTo(ix, clearSaldoStart, clearSaldoEnd, dbtz.TzIndex, tran);

					// Deletes stored rows after the new last day; the extra minute skips the
					// start_delete_after day itself, as day dates are midnights.
					if (end_delete > start_delete_after ) 
					{
						DeleteFromTo(ix, start_delete_after.AddMinutes(1), end_delete, dbtz.TzIndex , tran);
					}

					// The day rows of the window are deleted and then inserted again from the
					// recalculated table, so the save does not depend on which days existed
					// before.
					if (drvDayActivitiesTbl != null)
					{
						driverDayMessagesTbl.SaveChanged(tran, updateBatchSize);

						// Reset Day Activities in current window
						DeleteFromTo(ix, start, end, dbtz.TzIndex, tran);
						// Update DayActivities
						retValue += drvDayActivitiesTbl.Update(tran, updateBatchSize);

						// Update week summary
						WeekSummary.Refresh(new SqlCommand("", _sqlc, tran),
							ix, dbtz.TzIndex, start, law_start, saldo_end, lastCardDownload);

						System.Threading.Thread.Sleep(0); // Allow CPU to do other things for a little while :-)
					}
	
					// replace day activities
					if (drvDayActivitiesDetailsTbl != null)
						drvDayActivitiesDetailsTbl.SaveReplaceDayActivities(start, end, tran, updateBatchSize);

					tran.Commit();
					tran.Dispose();
					SendUpdateInfo(end_propagate);
				}
				catch (SqlException ex)
				{
					if (tran.Connection != null && tran.Connection.State == ConnectionState.Open)
						tran.Rollback();
					tran.Dispose();
					// Number 2627 is SQL Server's unique/primary key violation; only that error is
					// absorbed, making this chunk report 0 and stop the chunk loop, while any
					// other SQL error propagates.
					if (ex.Number != 2627) throw;
					retValue = 0;
					continueProcessing = false;
				}
			}
			return retValue;
		}


		/// <summary>
		/// Zeroes the computed day values, balances and running totals and flags the day IsNotPaid;
		/// law saldo, weekly allowances and distance fields keep their values.
		/// </summary>
		private static void ClearDriverDayActivitiesComputedValues(DradeVik.Tplus.Data.Driver_day_activitieRow row)
		{
			row.Target          = 0;
			row.Timaroule       = 0;
			row.S_timaroule     = 0;
			row.S_target        = 0;
			row.Report_0        = 0;
			row.S_report_0      = 0;
			row.Report_1        = 0;
			row.S_report_1      = 0;
			row.Report_2        = 0;
			row.S_report_2      = 0;
			row.Report_3        = 0;
			row.S_report_3      = 0;
			row.Report_4        = 0;
			row.S_report_4      = 0;
			row.Other           = 0;
			row.S_other         = 0;
			row.Saldo           = 0;
			row.Saldo_standby   = 0;
			row.S_drive			= 0;
			row.S_work			= 0;
			row.S_standby		= 0;
			row.S_short_pause	= 0;
            row.S_DriveExternal = 0;
            row.S_WorkExternal = 0;
            row.S_StandbyExternal = 0;
            row.S_ShortPauseExternal = 0;
            row.S_other			= 0;
			row.Saldo           = 0;
			row.Saldo_standby   = 0;
			row.Saldo_vacation  = 0;
			row.Info           |= ActionInfoFlag.IsNotPaid;
		}

		/// <summary>
		/// Shifts every stored row after end up to end_propagate by the difference between the new
		/// and old row of day end, so later running totals follow the recalculation without
		/// recomputing each day. Example: old saldo 100, new 130 adds 30 to each later row. Returns
		/// the rows updated, or -1 when not applicable.
		/// </summary>
		private int PropagateSaldoValues(DBTimeZone dbtz, long ix, DateTime end, DateTime end_propagate,
			DradeVik.Tplus.Data.Driver_day_activitieRow endRowOld,
			DradeVik.Tplus.Data.Driver_day_activitieRow lastRow, SqlTransaction tran)
		{
			// Only when there is a range to propagate and both the old stored row and a new row
			// exist.
			if (end_propagate > end && lastRow != null && endRowOld != null)
			{
				// update computed values for rest of days
				var cmd = new SqlCommand(string.Format(
					@"update t_driver_day_activities set
								saldo = saldo  + {0},
								saldo_standby = saldo_standby  + {1},
								saldo_vacation = saldo_vacation  + {2},
								saldo_law = saldo_law  + {3},
								saldo_standby_law = saldo_standby_law  + {4},
								allow_week_law = allow_week_law  + {5},
								allow_standby_week_law = allow_standby_week_law  + {6},
								s_target = s_target  + {7},
								s_report_0 = s_report_0  + {8},
								s_report_1 = s_report_1  + {9},
								s_report_2 = s_report_2  + {10},
								s_report_3 = s_report_3  + {11},
								s_report_4 = s_report_4  + {12},
								s_drive = s_drive  + {13},
								s_work = s_work  + {14},
								s_standby = s_standby  + {15},
								s_short_pause = s_short_pause  + {16},
								s_other = s_other  + {17},
								s_other_law = s_other_law  + {18},
								s_timawork = s_timawork  + {19},
								s_timaroule = s_timaroule  + {20},
								s_timarouleweek = s_timarouleweek  + {21},
								s_rule_ctr_0 = s_rule_ctr_0  + {22},
								s_rule_ctr_1 = s_rule_ctr_1  + {23},
								s_rule_ctr_2 = s_rule_ctr_2  + {24},
								s_rule_ctr_3 = s_rule_ctr_3  + {25},
								s_rule_ctr_4 = s_rule_ctr_4  + {26},
								s_rule_ctr_5 = s_rule_ctr_5  + {27}, 

								s_drive_external = s_drive_external  + {28},
								s_work_external = s_work_external  + {29},
								s_standby_external = s_standby_external  + {30},
								s_short_pause_external = s_short_pause_external  + {31}

	 							where driverid = @driverid and day_date > @end and day_date <= @end_propagate and timezone = @timezone
							",
									lastRow.Saldo - endRowOld.Saldo,
									lastRow.Saldo_standby - endRowOld.Saldo_standby,
									lastRow.Saldo_vacation - endRowOld.Saldo_vacation,
									lastRow.Saldo_law - endRowOld.Saldo_law,
									lastRow.Saldo_standby_law - endRowOld.Saldo_standby_law,
									lastRow.Allow_week_law - endRowOld.Allow_week_law,
									lastRow.Allow_standby_week_law - endRowOld.Allow_standby_week_law,
									lastRow.S_target - endRowOld.S_target,
									(lastRow.S_report_0 - endRowOld.S_report_0).ToString("#0.#", NumberFormatInfo.InvariantInfo),
									(lastRow.S_report_1 - endRowOld.S_report_1).ToString("#0.#", NumberFormatInfo.InvariantInfo),
									(lastRow.S_report_2 - endRowOld.S_report_2).ToString("#0.#", NumberFormatInfo.InvariantInfo),
									(lastRow.S_report_3 - endRowOld.S_report_3).ToString("#0.#", NumberFormatInfo.InvariantInfo),
									(lastRow.S_report_4 - endRowOld.S_report_4).ToString("#0.#", NumberFormatInfo.InvariantInfo),
									lastRow.S_drive - endRowOld.S_drive,
									lastRow.S_work - endRowOld.S_work,
									lastRow.S_standby - endRowOld.S_standby,
									lastRow.S_short_pause - endRowOld.S_short_pause,
									lastRow.S_other - endRowOld.S_other,
									lastRow.S_other_law - endRowOld.S_other_law,
									lastRow.S_timawork - endRowOld.S_timawork,
									lastRow.S_timaroule - endRowOld.S_timaroule,
									lastRow.S_timarouleweek - endRowOld.S_timarouleweek,
									lastRow.S_rule_ctr_0 - endRowOld.S_rule_ctr_0,
									lastRow.S_rule_ctr_1 - endRowOld.S_rule_ctr_1,
									lastRow.S_rule_ctr_2 - endRowOld.S_rule_ctr_2,
									lastRow.S_rule_ctr_3 - endRowOld.S_rule_ctr_3,
									lastRow.S_rule_ctr_4 - endRowOld.S_rule_ctr_4,
									lastRow.S_rule_ctr_5 - endRowOld.S_rule_ctr_5,
                                    lastRow.S_DriveExternal - endRowOld.S_DriveExternal,
                                    lastRow.S_WorkExternal - endRowOld.S_WorkExternal,
                                    lastRow.S_StandbyExternal - endRowOld.S_StandbyExternal,
                                    lastRow.S_ShortPauseExternal - endRowOld.S_ShortPauseExternal)
									, _sqlc, tran);
				// Report deltas are written into the SQL text in invariant culture so the decimal
				// separator is a dot in any locale.
				cmd.Parameters.AddWithValue("@driverid", ix);
				cmd.Parameters.AddWithValue("@end", end.Date);
				cmd.Parameters.AddWithValue("@end_propagate", end_propagate.Date);
				cmd.Parameters.AddWithValue("@timezone", dbtz.TzIndex);
				return cmd.ExecuteNonQuery();
			}
			return -1;
		}

		/// <summary>
		/// Works out the last day to calculate: end begins at next year's Jan 1 and is moved
		/// according to events, supplements and stored validity, then bounded by saldo_end, start-1
		/// and maxDay-1. endCalculate is the day after end.
		/// </summary>
		private void CalcUpToDate(DBTimeZone dbtz, long ix_driver,
			DateTime saldo_end, DateTime saldo_start, 
			int target_time, byte[] to_stamp, DateTime maxDay,
			DateTime start, ref DateTime end, ref DateTime lastValidUpdate, bool basedataChanged,
			DriverActivity driverActivity, DateTime start_event,
			TimaDriverRoules timadr, out DateTime endCalculate
			)
		{
			// loads/preloads the driver roules classes that will be needed in the summary classes
			timadr.Load(driverActivity, dbtz.TzIndex, start, end, saldo_start);

			// Without a tima target and a target time of 0, end collapses to the lower bound and
			// only the changes found below can raise it.
			if (!timadr.HasTimaTarget() && target_time == 0)
				end = EarliestPossibleCalcDate;

			// Latest manual supplement of positive type; only system entries and type 0 are
			// ignored.
			SqlCommand cmd = new SqlCommand("select max(date_d) from t_driver_supplement where ix_driver = @ix_driver and type > 0 and is_system_entry = 0", _sqlc);
			cmd.CommandTimeout = 300;
			cmd.Parameters.AddWithValue("@ix_driver", ix_driver);

			DateTime max_date = Def(cmd.ExecuteScalar(), EarliestPossibleCalcDate);

			// Day after the driver's last event before maxDay, in local time.
			DateTime lastUpdateTill = EventLoaderServer.GetLastEventDate(_sqlc, ix_driver, EarliestPossibleCalcDate, maxDay);
			lastUpdateTill = dbtz.UtcToTz(lastUpdateTill).Date.AddDays(1);
			DateTime lastUpdate = Tmax(lastUpdateTill, max_date);

			// When data reaches past the last valid calculation, the window extends to Jan 1 of
			// the year after the latest data.
			if (lastUpdate > lastValidUpdate)
			{
				end = Tmax(end, new System.DateTime(lastUpdate.Year + 1, 1, 1));
			}
			else
			{

				// Otherwise the valid range shrinks to at most the later of end and the latest
				// data; if it still reaches end, end drops to the lower bound.
				lastValidUpdate = Tmin(lastValidUpdate, Tmax(end, lastUpdate)); // Datenlücke vorbereiten

				if (lastValidUpdate >= end) end = EarliestPossibleCalcDate; // Lücke belassen

				// Gibt es manuelle Ergänzungen die nach der letzten Berechnung entstanden sind?
				cmd = new SqlCommand("select max(date_d) from t_driver_supplement where ix_driver = @ix_driver and stamp > @stamp and is_system_entry = 0", _sqlc);
				cmd.CommandTimeout = 300;

				cmd.Parameters.AddWithValue("@ix_driver", ix_driver);
				cmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = to_stamp;
				// Supplements changed since the last stamp extend end to their latest day.
				DateTime max_modified_date = Def(cmd.ExecuteScalar(), EarliestPossibleCalcDate);
				end = Tmax(end, max_modified_date);

				// Neue Ereignisse
				DateTime lastModified = EventLoaderServer.GetLastModifiedEventDate(_sqlc, ix_driver, to_stamp, maxDay, "");
				// Ten days are added to the latest modified event before it bounds end.
				lastModified = lastModified.AddDays(10); // Tage für Tachostatuswechsel im Erfassungsjahr bzw. TimaDaten für Historie
				end = Tmax(end, dbtz.UtcToTz(lastModified).Date.AddDays(1));

				// Einträge in der Tima - Betriebsstatusstatistik um eine Woche vorziehen,
				// damit Wochenruhen am Wochenwechsel erhalten bleiben.
				DateTime min_stamp_toggle = timadr.GetFirstKnownStampToggleState(
						dbtz.TzIndex, ix_driver, to_stamp
						, start_event, lastModified, lastUpdateTill
						);

				// end is raised to the first known stamp toggle day found by timadr.
				end = Tmax(end, min_stamp_toggle);

				// Rounds end up to the next Sunday and then one day more, without passing maxDay,
				// e.g. an end on Wednesday becomes the following Monday.
				if (end > EarliestPossibleCalcDate)
				{
					// Berechnungsintervall verlängern, damit die Ruhephasen am Wochenende von den Folgeantes erbt werden.
					while (end < maxDay && end.DayOfWeek != DayOfWeek.Sunday) // bis Sonntag
						end = end.AddDays(1);
					if (end < maxDay) end = end.AddDays(1); // und noch einen Tag danach
				}

			}

			// After a base data change the whole range up to saldo_end is recalculated.
			if (basedataChanged) end = saldo_end; // on a rebuild behave as if first time
			else end = Tmin(end, saldo_end);

			// end never lies before the day before start, so the day loop has at least that
			// boundary.
			end = Tmax(end, start.AddDays(-1));
			// With maxDay at midnight of day D, subtracting an hour and truncating caps end at
			// D-1.
			end = Tmin(end, maxDay.AddHours(-1)).Date;

			endCalculate = end.AddDays(1);
		}

		/// <summary>
		/// Returns the stamp the driver was last calculated up to; if the lock holds none (null or
		/// equal to an 8-byte zero array), the highest stored to_stamp of this driver and zone is
		/// taken and stored in the lock.
		/// </summary>
		private byte[] RefreshDBStamp(byte[] to_stamp, System.Data.DataSet drvDayActivitiesDataSet)
		{
			if (to_stamp == null || Compare(to_stamp, new byte[8]) == 0)
			{
				to_stamp = Def(drvDayActivitiesDataSet.Tables[0].Rows[0]["to_stamp"], new byte[8]);
				_locker.SetToStamp(to_stamp);
			}
			else
			{
				to_stamp = _locker.GetCurrentToStamp();
			}

			return to_stamp;
		}

		/// <summary>
		/// Reads the latest stored day and the first stored day without SaldoValid whose to_stamp
		/// is at least the VU stamp to skip. lastValidUpdate is the day before that day, e.g. rows
		/// up to the 31st with the first invalid on the 10th give the 9th; with no invalid row it
		/// equals lastUpdate.
		/// </summary>
		private DataSet LastUpdateValues(DBTimeZone dbtz, long ix_driver,  
			out DateTime lastUpdate, out DateTime lastValidUpdate)
		{
			SqlDataAdapter drvDayActivitiesAdapter = new SqlDataAdapter(
				@"select 
				max(to_stamp) as to_stamp, max(day_date) last 
				from t_driver_day_activities where  driverid = @driverid and timezone = @timezone 
				", _sqlc);
			drvDayActivitiesAdapter.SelectCommand.Parameters.AddWithValue("@driverid", ix_driver);
			drvDayActivitiesAdapter.SelectCommand.Parameters.AddWithValue("@timezone", dbtz.TzIndex);
			DataSet drvDayActivitiesDataSet = new DataSet();
			drvDayActivitiesAdapter.Fill(drvDayActivitiesDataSet);
			// No stored rows means lastUpdate falls back to the lower bound.
			lastUpdate = Def(drvDayActivitiesDataSet.Tables[0].Rows[0]["last"], EarliestPossibleCalcDate);

			SqlCommand cmd = new SqlCommand(@"
				select min(day_date) from t_driver_day_activities where  driverid = @driverid and timezone = @timezone  
				and flag_info & @flag = 0 and to_stamp >= @stamp
				", _sqlc);
			cmd.CommandTimeout = 300;
			cmd.Parameters.AddWithValue("@driverid", ix_driver);
			cmd.Parameters.AddWithValue("@timezone", dbtz.TzIndex);
			cmd.Parameters.AddWithValue("@flag", Convert.ToInt64(ActionInfoFlag.SaldoValid));
			cmd.Parameters.AddWithValue("@stamp", _vuStampToSkip);
			lastValidUpdate = Def(cmd.ExecuteScalar(), lastUpdate.AddDays(1));
			lastValidUpdate = lastValidUpdate.AddDays(-1);
			return drvDayActivitiesDataSet;
		}

		/// <summary>
		/// Builds a one-line description of the refresh, propagate and delete ranges, adding a part
		/// only where that range is not empty.
		/// </summary>
		private void WriteDebugInfo(long ix_driver, DateTime start, DateTime end, DateTime end_propagate, DateTime end_delete, DateTime start_delete_after)
		{
			var debugInfo = "  ** Driver_day_activity propagate loop for Driver " + ix_driver;
			if (end >= start) debugInfo += " refresh from " + start.ToShortDateString() + " to " + end.ToShortDateString();
			if (end_propagate > end) debugInfo += " propagate from " + end.ToShortDateString() + " upto " + end_propagate.ToShortDateString();
			if (end_delete > start_delete_after) debugInfo += " delete after " + start_delete_after.ToShortDateString() + " upto " + end_delete.ToShortDateString();
			WriteLineDebug(debugInfo);
		}

		/// <summary>
		/// Calcultes the earliest update date. Thereby only the Saldo database contents.
		/// Update of timaroules following the calculated date could cause
		/// incorrect working hours.
		/// </summary>
		private DateTime GetEarliestStartCalcDate(DBTimeZone dbtz,
			long ix_driver,
			DateTime law_start, DateTime saldo_start,
			byte[] to_stamp, DateTime minValid,
			DateTime start, DateTime endCalculate,
			out DateTime clearSaldoEnd, out DateTime clearSaldoStart, out List<DriverDayActivitiesInit> activityInits)
		{
			// calc from law year start at earliest
			DateTime last = Tmax(law_start, minValid);

			// calc at earliest from valid date
			last = Tmin(last, saldo_start);
			// The floor is the earlier of law start and saldo start, but not below the lower
			// bound; the result never precedes it.
			last = Tmax(last, minValid).Date;
			// Normally law_start..floor, which is empty or inverted unless the start date changed,
			// so ClearSaldoFromTo then does nothing.
			clearSaldoEnd = last;
			clearSaldoStart = law_start;

			// After a start date change every stored balance before the floor is cleared and the
			// calculation restarts at the floor.
			if (HasDriverStartDateChanged(ix_driver, to_stamp) )
			{
				clearSaldoStart = minValid;
				start = last;
			}
			// Init entries are read from the earlier of the calculation start and the clear start
			// up to the window end passed in.
			activityInits = DriverDayActivitiesInitLoaderClr.Read(_sqlc, ix_driver,
				Tmin(start, clearSaldoStart), endCalculate, dbtz.TzIndex);
			// The latest freeze entry is a hard lower limit: nothing before it is recalculated or
			// cleared.
			var freezed = activityInits.FindLast(
				t => t.InitType == ActionInitTypes.Freeze);
			if (freezed != null) {
				last = Tmax(last, freezed.Day_date);
				clearSaldoStart = Tmax(clearSaldoStart, freezed.Day_date);
			}
			// The changed day from GetLatestStartCalcDate is kept unless it falls before the
			// floor.
			start = Tmax(start, last);
			return start;
		}

		/// <summary>
		/// Lowers start to the earliest day touched by any change since to_stamp: invalid stored
		/// rows, VU corrections, modified supplements, modified events, recalculated driver data,
		/// tima rules and tariff history. It also caps maxDay and normalizes the start dates.
		/// </summary>
		private void GetLatestStartCalcDate(
							DBTimeZone dbtz, long ix_driver, byte[] d_stamp,
							ref DateTime law_start, ref DateTime saldo_start,
							int tariffmodelid,
							byte[] to_stamp, DateTime lastCardDownload, 
				            ref DateTime maxDay, ref DateTime start,
							ref DateTime lastValidUpdate, ref bool basedataChanged,
							out DriverActivity driverActivity, out DateTime start_event,
							out TimaDriverRoules timadr)
		{
			// maxDay is capped at the day before the zone's Upto date.
			if (dbtz.Upto.Date.AddDays(-1) < maxDay) maxDay = dbtz.Upto.Date.AddDays(-1);

			// A saldo start on or before the lower bound counts as no saldo start and becomes
			// MaxValue.
			saldo_start = saldo_start.Date;	// to avoid DateTime.MinValue Overflow
			if (saldo_start <= EarliestPossibleCalcDate) saldo_start = DateTime.MaxValue;
			law_start = law_start.Date;		// - "- " -

			// With valid stored rows, recalculation starts the day after the last valid one.
			if (lastValidUpdate > EarliestPossibleCalcDate)
				start = Tmin(start, lastValidUpdate.AddDays(1));

			// If card was downloaded and a VU date shows up this date needs to be corrected to cal on
			// date of writing (= lower of the two dates).  
			var vuChangeDate = EventLoaderServer.GetLastComputedCardDownloadDate(_sqlc, ix_driver);
			// A VU-derived change date earlier than the last card download moves start back to
			// that date.
			if (vuChangeDate != null && vuChangeDate.Value < lastCardDownload)
				start = Tmin(start, vuChangeDate.Value);

			// Earliest manual supplement changed since the stamp; start moves to the day before
			// it.
			SqlCommand cmd = new SqlCommand("select min(date_d) from t_driver_supplement where ix_driver = @ix_driver and is_system_entry = 0 and stamp > @stamp", _sqlc);
			cmd.CommandTimeout = 300;

			cmd.Parameters.AddWithValue("@ix_driver", ix_driver);
			cmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = to_stamp;
			DateTime min_supp = Def(cmd.ExecuteScalar(), DateTime.MaxValue);
			start = Tmin(start, min_supp.AddDays(-1));

			driverActivity = new DriverActivity(_sqlc, dbtz, _vuStampToSkip);
			// Earliest modified event: all events when mirroring from vehicles, otherwise
			// non-vehicle events first and events after the last card download only if none of
			// those fall before maxDay.
			if (_mirrorFromVehicle)
			{
				start_event = EventLoaderServer.GetOldestModifiedEventDate(_sqlc, ix_driver, EarliestPossibleCalcDate, to_stamp);
			}
			else
			{
				start_event = EventLoaderServer.GetOldestModifiedNonVehicleEventDate(_sqlc, ix_driver, EarliestPossibleCalcDate, to_stamp);
				if (start_event >= maxDay)
				{
					start_event = EventLoaderServer.GetOldestModifiedEventDate(_sqlc, ix_driver, lastCardDownload, to_stamp);
				}
			}
				
			// The start is moved back to the event before the modified one, then one local day
			// earlier, so the activity running into the change is recalculated too.
			if (start_event < maxDay)
			{
				DateTime lastEvent = EventLoaderServer.GetLastEventDate(_sqlc, ix_driver, EarliestPossibleCalcDate, start_event.AddMinutes(-1));
				if (lastEvent > EarliestPossibleCalcDate) start_event = lastEvent;
				start = Tmin(start, dbtz.UtcToTz(start_event).AddDays(-1));
			}
			
			start = start.Date;
			// The driver's stamp is newer than the calculated one, so pending t_drivers_to_update
			// entries give the earliest affected day, never before law_start.
			if (Compare(d_stamp, to_stamp) > 0) // Ereignisse für den Fahrer wurden neu berechnet
			{
				cmd = new SqlCommand (string.Format( 
				    "select min(affectedfrom) from t_drivers_to_update where ix_driver = @ix_driver and stamp > @stamp" 
				    ), _sqlc);

				cmd.CommandTimeout = 300;
				cmd.Parameters.AddWithValue("@ix_driver",ix_driver);
                cmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = to_stamp;

				DateTime min_driver_to_update = Def(cmd.ExecuteScalar(), DateTime.MaxValue.Date);
				// Any such pending entry counts as a base data change, which makes CalcUpToDate
				// recalculate up to saldo_end.
				basedataChanged = min_driver_to_update < DateTime.MaxValue.Date;
				DateTime effectiveChanges = Tmax(min_driver_to_update, law_start);
				lastValidUpdate = Tmin(lastValidUpdate, effectiveChanges);
				start = Tmin(start, effectiveChanges);
			}

			// Timaroule basierend auf Tima-Status und Zeitumstellung ermitteln
			timadr = new TimaDriverRoules(_sqlc, ix_driver);
			// The lookups below run only while start or the valid range still lies after
			// law_start; once both are at law_start, nothing earlier can matter.
			if (start > law_start || lastValidUpdate > law_start)
			{
				DateTime roule_min_date = timadr.FindFirstModifiedDate(to_stamp);
				// Timalücke zum Anfang
				lastValidUpdate = Tmin(lastValidUpdate, roule_min_date);
				start = Tmin(start, dbtz.UtcToTz(roule_min_date).AddDays(-1));
			}

			if (start > law_start || lastValidUpdate > law_start)
			{
				cmd = new SqlCommand(
					@"select min(affectedfrom) from t_tariff_history where tariffmodelid = @tariffmodelid and stamp > @stamp"
					, _sqlc);
				cmd.CommandTimeout = 300;
				cmd.Parameters.AddWithValue("@tariffmodelid", tariffmodelid);
				cmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = to_stamp;

				DateTime min_tariff_change = Def(cmd.ExecuteScalar(), DateTime.MaxValue.Date);
				// A tariff change before start is moved to the first event after it, and converted
				// to a local date when that lies before maxDay.
				if (min_tariff_change < start)
				{
					min_tariff_change = EventLoaderServer.GetFirstEventAfterDate(
						_sqlc, ix_driver, min_tariff_change);
					if (min_tariff_change < maxDay)
						min_tariff_change = dbtz.UtcToTz(min_tariff_change).Date;
				}

				lastValidUpdate = Tmin(lastValidUpdate, min_tariff_change);
				start = Tmin(start, min_tariff_change);
			}

			// start ends up as a date not earlier than the lower bound.
			start = Tmax(start, EarliestPossibleCalcDate).Date;
		}

		/// <summary>
		/// Builds a one-line description of the clear, calculate, propagate and delete ranges of a
		/// load, adding a part only where that range is not empty.
		/// </summary>
		private void WriteDebugInfo(
							long ix_driver,
							DateTime start,
							DateTime end,	DateTime end_propagate,
							DateTime end_delete,
							DateTime clearSaldoEnd, DateTime clearSaldoStart,
							DateTime start_delete_after
							)
		{
			var debugInfo = " *** Driver_day_activity load for Driver " + ix_driver;
			if (clearSaldoEnd > clearSaldoStart) debugInfo += " clear saldo from " + clearSaldoStart.ToShortDateString() + " to " + clearSaldoEnd.ToShortDateString();
			if (end >= start) debugInfo += " calculate from " + start.ToShortDateString() + " to " + end.ToShortDateString();
			if (end_propagate > end) debugInfo += " propagate from " + end.ToShortDateString() + " upto " + end_propagate.ToShortDateString();
			if (end_delete > start_delete_after) debugInfo += " delete after " + start_delete_after.ToShortDateString() + " upto " + end_delete.ToShortDateString();
			WriteLineDebug(debugInfo);
		}

		/// <summary>
		/// Keeps trying to take the driver lock, logging each step; the collected lines become the
		/// exception text if it fails.
		/// </summary>
		private void GetLock(long ix_driver, byte[] to_stamp)
		{
			DebugInfo("Locking start");
			List<string> debugInfos = new List<string>();

			var debugInfo = string.Format("GetLock for Driver:{0} Thread: {1}", ix_driver, Thread.CurrentThread.ManagedThreadId);
			debugInfos.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " " + debugInfo);
			DebugInfo(debugInfo);
			debugInfo = string.Format("Last update was up to Stamp: {0}", to_stamp == null ? "-" : BitConverter.ToString(to_stamp));
			debugInfos.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " " + debugInfo);
			DebugInfo(debugInfo);

			bool gotLock = false;
			int loops = 0;
			debugInfo = string.Format("GetLockLoop start",DateTime.Now);
			debugInfos.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " " + debugInfo);
			DebugInfo(debugInfo);
			// Up to 7200 attempts with a 500 ms sleep between them, so at least an hour of
			// sleeping before giving up.
			for (; loops < 7200; loops++)
			{
				if (_locker.GetLock(30))
				{
					gotLock = true;
					debugInfo = string.Format("GotLock at loop: {0}", loops);
					debugInfos.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " " + debugInfo);
					DebugInfo(debugInfo);
					// Holding the lock is checked again after taking it; when another request took
					// it first, the loop goes on trying.
					if (_locker.CheckLock()) break;
					debugInfo = string.Format("Lost lock (concurrent request was faster), continue trying", DateTime.Now);
					debugInfos.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " " + debugInfo);
					DebugInfo(debugInfo);
					gotLock = false;
				}
				SendUpdateInfoLockProgress(_locker.GetLockProgress());
				System.Threading.Thread.Sleep(500);
			}
			// The exception lists every collected debug line after the message, so the caller sees
			// the whole lock history.
			if (!gotLock)
			{
				var exceptionMessages = string.Format("Update failed, Could not get the lock after {0} tries ", loops);
				DebugInfo(exceptionMessages);
				foreach (var debugVal in debugInfos)
				{
					exceptionMessages += Environment.NewLine + debugVal;
				}

				throw new ApplicationException(
					exceptionMessages);
			}
			DebugInfo("\n" + DateTime.Now.ToString() + " GetLock success");

		}



		/// <summary>
		/// True when a t_drivers_to_update entry newer than to_stamp has reason bit 32 set.
		/// </summary>
		private bool HasDriverStartDateChanged(long ix_driver, byte[] to_stamp)
		{
			var cmd = new SqlCommand(@"
                select case when exists(
                    select 1 from t_drivers_to_update where ix_driver = @ix_driver and stamp > @stamp and(flag_reason & @reason) > 0
                    ) then 1 else 0 end
                ", _sqlc);
			cmd.CommandTimeout = 300;

			cmd.Parameters.AddWithValue("@ix_driver", ix_driver);
			cmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = to_stamp;
			cmd.Parameters.AddWithValue("@reason", 32);
			bool hasChanged = (int)cmd.ExecuteScalar() > 0;
			return hasChanged;
		}

		/// <summary>
		/// Zeroes the balances and running totals of stored rows from..upto inclusive in the given
		/// transaction; an empty or inverted range returns 0 without a query.
		/// </summary>
		private int ClearSaldoFromTo(long ix_driver, DateTime from, DateTime upto, int timezone, System.Data.SqlClient.SqlTransaction tran)
		{
			if (from >= upto) return 0;
			using (SqlCommand cmd = new SqlCommand(@"
                update a set a.saldo = 0
                , saldo_standby = 0, saldo_vacation = 0, saldo_law = 0, saldo_standby_law = 0
                , s_target = 0, s_drive = 0, s_work = 0, s_short_pause = 0, s_standby = 0

                , s_drive_external = 0, s_work_external = 0, s_short_pause_external = 0, s_standby_external = 0

                , s_other = 0, s_other_law = 0
                , s_report_0 = 0, s_report_1 = 0, s_report_2 = 0, s_report_3 = 0, s_report_4 = 0
                , s_timawork = 0, s_timashortwork = 0, s_timaroule = 0, s_timarouleweek = 0
                , s_rule_ctr_0 = 0, s_rule_ctr_1 = 0, s_rule_ctr_2 = 0
                , s_rule_ctr_3 = 0, s_rule_ctr_4 = 0, s_rule_ctr_5 = 0
                , s_distance = 0
                from t_driver_day_activities a
                where a.driverid = @ix_driver
                and a.day_date >= @from
                and a.day_date <= @upto
                and a.timezone = @timezone
            ", _sqlc, tran))
			{
				cmd.CommandTimeout = 300;
				cmd.Parameters.AddWithValue("@ix_driver", ix_driver);
				cmd.Parameters.AddWithValue("@from", from);
				cmd.Parameters.AddWithValue("@upto", upto);
				cmd.Parameters.AddWithValue("@timezone", timezone);
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Deletes stored rows from..upto inclusive; from equal to upto still deletes that day,
		/// only from &gt; upto returns 0.
		/// </summary>
		private int DeleteFromTo(long ix_driver, DateTime from, DateTime upto, int timezone, System.Data.SqlClient.SqlTransaction tran)
		{
			if (from > upto) return 0;
			using (SqlCommand cmd = new SqlCommand(@"
				delete from a
                from t_driver_day_activities a
                where a.driverid = @ix_driver
                and a.day_date >= @from
                and a.day_date <= @upto
                and a.timezone = @timezone
            ", _sqlc, tran))
			{
				cmd.CommandTimeout = 300;
				cmd.Parameters.AddWithValue("@ix_driver", ix_driver);
				cmd.Parameters.AddWithValue("@from", from);
				cmd.Parameters.AddWithValue("@upto", upto);
				cmd.Parameters.AddWithValue("@timezone", timezone);
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Avoids reloading tariffs when consecutive drivers share a model.
		/// </summary>
		private void LoadTariffs(int tariffmodelid)
		{
			if (_listTariffModelTariffs == null || _currentTariffModelId != tariffmodelid)
			{
				_listTariffModelTariffs = TariffLoader.GetTariffsFromModelId(tariffmodelid, _sqlc);
				_currentTariffModelId = tariffmodelid;
			}
		}

		/// <summary>
		/// Recalculates shift items and rest times around the start..end range and replaces the
		/// stored ones. The range is widened to the whole rest and shift spanning each end (or 22
		/// days when none is found), and events are loaded a further 22 days back and 3 days ahead.
		/// </summary>
		private void BuildShiftItems(DateTime start, DateTime end, DateTime saldoStart, DBTimeZone dbtz, long driver,
			DateTime lastCardDownload,
			out DradeVik.Tplus.Data.Driver_day_activity_detailsTbl activities, out ShiftPeriodes shiftPeriodes)
		{
			activities = null;
			shiftPeriodes = null;
			// With no time zone or an empty range (e.g. no pass calculated anything) both outputs
			// stay null.
			if (dbtz == null || start > end) return;

			// Keeps the offsets below within SQL datetime on the low side: start at the minimum
			// plus 45 days minus 22 for the shift fallback and 22 for loading still lies one day
			// above the minimum.
			DateTime minDate = ((DateTime)SqlDateTime.MinValue).AddDays(45);
			DateTime maxDate = ((DateTime)SqlDateTime.MaxValue).AddDays(-7);
			if (start < minDate) start = minDate;
			if (end > maxDate) end = maxDate;

			// Rest bounds are in UTC; shift bounds are local dates.
			DateTime restStart = DriverRestTimeLoader.GetStartOfRestSpanningDate(_sqlc, driver, start)
				?? dbtz.TzToUtc(start.AddDays(-22));
			DateTime restEnd = DriverRestTimeLoader.GetEndOfRestSpanningDate(_sqlc, driver, end)
				?? dbtz.TzToUtc(end.AddDays(22));
			DateTime shiftStart = DriverDayShiftItemLoader.GetStartOfShiftSpanningDate(_sqlc, dbtz, driver, start)
				?? start.AddDays(-22);
			DateTime shiftEnd = DriverDayShiftItemLoader.GetEndOfShiftSpanningDate(_sqlc, dbtz, driver, end)
				?? end.AddDays(22);

			// The calculation range is the union of the rest and shift ranges.
			DateTime calcStart = restStart < shiftStart ? restStart : shiftStart;
			DateTime calcEnd = restEnd > shiftEnd ? restEnd : shiftEnd;
			DateTime loadStart = calcStart.AddDays(-22);
			DateTime loadEnd = calcEnd.AddDays(3);

			// Without mirroring from vehicles the last card download limits the events loaded.
			var events = EventLoaderServer.LoadDriverEvents(_sqlc, driver, loadStart, loadEnd,
				_mirrorFromVehicle ? null : lastCardDownload, _vuStampToSkip, true, true);
			activities = new DradeVik.Tplus.Data.Driver_day_activity_detailsTbl(_sqlc, driver, loadStart.Date, loadEnd, dbtz.TzIndex);
			NationNumeric nation = GetDriverCountry(_sqlc, driver);
			shiftPeriodes = new ShiftPeriodes(events, driver, saldoStart, nation, null);
			// Looks for an out-of-scope start before the shift preload point of loadStart; its
			// presence is passed to Calculate.
			bool hasOutOfScopeStart = EventLoaderServer.GetOutOfScopeStart(_sqlc, driver,
				ShiftPeriodes.ShiftPreloadBack(loadStart)).HasValue;
			shiftPeriodes.Calculate(calcStart, calcEnd, dbtz, driver, activities, hasOutOfScopeStart);

			// Stored rest times, shift items and day splits are replaced only inside the ranges
			// computed above.
			DriverRestTimeLoader.Replace(_sqlc, driver, shiftPeriodes.DriverRestTimes, restStart, restEnd);
			DriverDayShiftItemLoader.Replace(_sqlc, dbtz, driver, shiftStart, shiftEnd, shiftPeriodes.ShiftItems);
			DriverDayShiftCorrectionLoader.Replace(_sqlc, dbtz, driver, shiftStart.Date, shiftEnd, shiftPeriodes.ShiftDaySplits, saldoStart);
		}

		#region Cross-class Helper methods (maybe move into common class)

		/// <summary>
		/// Get column value or default when the column contains null.
		/// </summary>
		/// <typeparam name="T">Type of column data</typeparam>
		/// <param name="val">The col value.</param>
		/// <param name="def">Value when null.</param>
		/// <returns>val or the default value.</returns>
		private T Def<T>(object val, T def)
		{
			// A type mismatch (e.g. a boxed int read as long) throws InvalidCastException, because
			// unboxing needs the exact type.
			if (val == null || val.GetType() == typeof(DBNull)) return def;
			else return (T)val;
		}


		/// <summary>
		/// Tmin and Tmax return the first argument on a tie.
		/// </summary>
		private DateTime Tmin(DateTime a, DateTime b)
		{
			return (a < b) ? a : b;
		}

		private DateTime Tmax(DateTime a, DateTime b)
		{
			return (a > b) ? a : b;
		}

		/// <summary>
		/// Compares byte arrays as big-endian unsigned numbers of possibly different lengths: extra
		/// leading bytes of the longer one decide if any is non-zero, then the aligned bytes are
		/// compared. Example: {0,0,5} and {5} compare equal.
		/// </summary>
		private int Compare(byte[] a, byte[] b)
		{
			int ai = 0;
			int bi = 0;
			int d = a.Length - b.Length;
			for (; ai < d; ai++) if (a[ai] > 0) return 1;
			for (; bi < -d; bi++) if (b[bi] > 0) return -1;
			while (ai < a.Length)
			{
				if (a[ai] > b[bi]) return 1;
				if (a[ai] < b[bi]) return -1;
				ai++;
				bi++;
			}
			return 0;
		}

        /// <summary>
        /// Reads 8 bytes as a big-endian long; anything that is not a byte array returns def.
        /// </summary>
        private long StampToLong(object dbStamp, long def)
        {
            if (dbStamp.GetType() != typeof(byte[])) return def;
            byte[] t = (byte[])dbStamp;
            return (long)t[0] << 56 |
                   (long)t[1] << 48 |
                   (long)t[2] << 40 |
                   (long)t[3] << 32 |
                   (long)t[4] << 24 |
                   (long)t[5] << 16 |
                   (long)t[6] << 8 |
                   t[7];
        }

        /// <summary>
        /// Inverse of StampToLong: writes the long as 8 big-endian bytes, e.g. 258 becomes
        /// {0,0,0,0,0,0,1,2}.
        /// </summary>
        private byte[] LongToStamp(long stamp)
        {
            return new byte[8] {
				(byte) (stamp >> 56 & 0xFF),
				(byte) (stamp >> 48 & 0xFF),
				(byte) (stamp >> 40 & 0xFF),
				(byte) (stamp >> 32 & 0xFF),
				(byte) (stamp >> 24 & 0xFF),
				(byte) (stamp >> 16 & 0xFF),
				(byte) (stamp >> 8 & 0xFF),
				(byte) (stamp & 0xFF)};
        }
		#endregion
        
		/// <summary>
		/// Returns the driver's country of establishment, falling back to the group's value, then
		/// to the first character of the most recently valid identification; UNK if the driver has
		/// no row.
		/// </summary>
		public static GaltaFen.DataContract.TachoGroups.NationNumeric GetDriverCountry(SqlConnection conn, long driverId)
		{
			const string sql = @"
                SELECT top 1 ids.ix_identification AS id_card
                    , coalesce(drv.country_establishment, grp.country_establishment_drivers) as country_establishment
                FROM t_drivers drv 
                LEFT JOIN t_actuators_ids ids ON ids.actuator = ix_driver 
					                 AND ids.ix_identification NOT LIKE 'TACHO%' AND ids.ix_identification NOT LIKE 'TIME%' 
                LEFT JOIN t_groups grp ON grp.ix_group = drv.groupid

                WHERE ix_driver = @driverid
                ORDER BY ids.validuntil DESC

			";

			// Stays UNK when neither value is present or the identification is one character or
			// shorter.
			NationNumeric nation = NationNumeric.UNK;

			using (var idCardCommand = new SqlCommand(sql, conn))
			{
				idCardCommand.Parameters.AddWithValue("@driverid", driverId);
				using (var idCardReader = idCardCommand.ExecuteReader())
				{
					if (idCardReader.Read())
					{
						// Identifications starting with TACHO or TIME are excluded by the join, so
						// the fallback uses a card-style id.
						var fromDriverData = SqlReaderUtils.
							GetNullableFieldValue<byte>(idCardReader, "country_establishment", idCardReader.GetByte);

						if (fromDriverData == null)
						{
							var id_card = SqlReaderUtils.GetFieldValue<string>(idCardReader,
								"id_card", idCardReader.GetString);
							// A null id gives a null length, which compares false, so nation stays
							// UNK.
							if (id_card?.Length > 1)
								nation = (NationNumeric)(byte)id_card[0];
						} 
						else 
						{ 
							nation = (NationNumeric)(byte)fromDriverData;
						}
					}
				}
			}
			return nation;
		}


	} // class driversaldo
}
