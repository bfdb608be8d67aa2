/*
 * Recalculates, for each driver in a timezone, the stored day rows in t_driver_day_activities:
 * running balances against a target, weekly and yearly law limits, cumulative sums and distances.
 * It then rebuilds shift and rest items and expense entries from those rows. UpdateDBAllTimezones
 * and UpdateDB pick drivers through EventLoaderServer.PreUpdateCheck and call UpdateDriverDB once
 * per driver. That method takes a DriverLock, derives a day range from rowversion stamps and
 * changed data, walks the days carrying the previous day's row forward, and writes each chunk in
 * one RepeatableRead transaction through SaveChanges. The progress counters, current lock, skip
 * stamp and tariff cache are instance fields shared by all drivers of a run, so overlapping calls
 * on one instance would share them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

using DradeVik.Tplus.Common;
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Tima;

using Tplus.Server;
using Tplus.Server.DBEntities.SqlLoaders;

using Microsoft.SqlServer.Server;

using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Server
{
	
	/// <summary>
	/// Holds one connection and the per-run state used across all drivers and timezones of an
	/// update: progress counters, the current driver lock, the stamp loaded per UpdateDB call and
	/// the tariff cache.
	/// </summary>
	class DriverSaldo {

        // The normal range for a driver is 40 hours +8 hours overtime for a full 6 day week
        // This period must be inserted into every 4,5 or 6 week test period when a delta error happens
        // It is inserted like an event with start and stop times - in the position of the first bit in error
        // 44hours *60 minutes = 2640 minutes (plus two weeks bufferwt = 120) = 2760 minutes
        // Inserting a two week period to absorb a one week overshoot will also automatically reset the last partial weeks saldo
        private const int MAXMINUTESWEEKLAW = 2760;
        /// <summary>
        /// Every query and transaction in this class runs on this one connection; UpdateDB opens it
        /// when closed, and SaveChanges begins its transactions on it.
        /// </summary>
        private System.Data.SqlClient.SqlConnection _sqlc;
        private DriverLock _locker;
        /// <summary>
        /// Progress callback used when not running inside SQL CLR; it receives the status text and
        /// can set _abort through its ref parameter.
        /// </summary>
        private global::UpdateInfo _infoHandler;
		/// <summary>
		/// Set only through the info handler; UpdateDB clears it at entry, and
		/// UpdateDBAllTimezones, UpdateDB and the day loop return 0 once it is set.
		/// </summary>
		private bool _abort;
        /// <summary>
        /// Its rules are reloaded once per UpdateDB call and are used after each driver's day rows
        /// have been written.
        /// </summary>
        private AutomaticExpensesCalculation _automaticExpensesCalc;
        /// <summary>
        /// Loaded once per UpdateDB call and shared by all its drivers; passed to DriverActivity
        /// and to event loading, and used in LastUpdateValues as the lower to_stamp bound for rows
        /// still counted as uncalculated.
        /// </summary>
        private byte[] _vuStampToSkip;

        // Number cache for the updateInfo function
        internal bool _mirrorFromVehicle = true;
        /// <summary>
        /// Timezone position and total for the progress text; the total starts at 1, so the
        /// percentage and counters are well formed before InitUpdateTimezonesInfo runs.
        /// </summary>
        private int _updateTimezone = 0;
		private int _updateTimezones = 1;
		private int _updateDriver = 0;
		private int _updateDrivers = 1;
		/// <summary>
		/// _updateStep counts SendUpdateInfo calls since the last InitUpdateInfoDriver;
		/// _updateSteps is the expected total used to compute the percentage.
		/// </summary>
		private int _updateStep = 0;
		private int _updateSteps = 100;
		/// <summary>
		/// Earliest time for the next progress message; SendUpdateInfo sends at most one message
		/// every 500 ms.
		/// </summary>
		private DateTime _nextUpdate = DateTime.Now.AddMilliseconds(500);    // no-blast-mode

        /// <summary>
        /// Cache key and list for LoadTariffs; the list is reused for consecutive drivers that
        /// share a tariff model id and is also handed to DriverPeriods and the expense calculation.
        /// </summary>
        private int _currentTariffModelId;
        private List<GaltaFen.DataContract.TachoGroups.TariffModelTariffs> _listTariffModelTariffs;

        /// <summary>
        /// Schema step that adds distance and s_distance int columns (NOT NULL default 0) to
        /// t_driver_day_activities and t_driver_day_activities_init. Each ALTER is guarded by a
        /// sysobjects/syscolumns lookup, so running the script again changes nothing. The caller
        /// supplies the command with its connection and any transaction.
        /// </summary>
        internal static void DBUpdate_2_17_05(SqlCommand sqlCmd)
        {
            var script = @"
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
            sqlCmd.CommandText = script;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same as the connection-only constructor, but progress and aborts go through infoHandler
        /// whenever the code is not running inside SQL Server.
        /// </summary>
        internal DriverSaldo(SqlConnection sqlc, global::UpdateInfo infoHandler) : this(sqlc) {
            _infoHandler = infoHandler;
        }

        // Minimum utc date to start update and calculation process to ensure we can calculate driver year saldo
        private DateTime EarliestPossibleCalcDate = new DateTime(1999, 12, 31);
        /// <summary>
        /// Stores the connection without opening it; UpdateDB opens it on demand. The expense
        /// calculator is created here and keeps its rules across calls.
        /// </summary>
        internal DriverSaldo(SqlConnection sqlc)
		{
			this._sqlc = sqlc;
			this._automaticExpensesCalc = new AutomaticExpensesCalculation();
		}

		/// <summary>
		/// Runs UpdateDB for every timezone that DBTimeZone.GetTimezones returns, with no driver
		/// condition, and sums the changed rows of all timezones. An abort after any timezone
		/// returns 0 and drops the partial count.
		/// </summary>
		internal int UpdateDBAllTimezones()
		{
			int changeRows = 0;
			_abort = false;

			// Create dbtz on the fly
			List<DBTimeZone> dbtzs = DBTimeZone.GetTimezones(_sqlc);

			// Obtain progress information
			InitUpdateTimezonesInfo(dbtzs.Count);

			// iterate timezones
			foreach (DBTimeZone dbtz in dbtzs)
			{
				int retval = UpdateDB(null, dbtz);
				if (_abort)
				{
					return 0;
				}
				// A negative result from UpdateDB encodes -1-rows, so -1-retval gives the rows
				// back. Example: -4 adds 3.
				changeRows += (retval >= 0)? retval: -1 - retval;
			}
			return changeRows;
		}
		/// <summary>
		/// Resets the timezone counter; InitUpdateInfo increments it at the start of each UpdateDB
		/// call, so the first timezone is reported as 1.
		/// </summary>
		private void InitUpdateTimezonesInfo(int timezones) {
			_updateTimezone = 0;
			_updateTimezones = timezones;
			DebugInfo("Timezones to update: " + timezones.ToString());
			SendUpdateInfo(DateTime.Now);
		}
		/// <summary>
		/// Called once per UpdateDB call: moves to the next timezone and restarts the driver
		/// counter for the new driver total.
		/// </summary>
		private void InitUpdateInfo(int drivers) {
			_updateTimezone += 1;
			_updateDriver = 0;
			_updateDrivers = drivers;
			DebugInfo("Drivers to update: " + drivers.ToString());
			SendUpdateInfo(DateTime.Now);
		}
		/// <summary>
		/// Starts a new step count for the current driver; newDriver advances the driver counter. A
		/// step total of 0 makes SendUpdateInfo report 100 percent.
		/// </summary>
		private void InitUpdateInfoDriver(int steps, bool newDriver = false) {
			if (newDriver) _updateDriver += 1;
			_updateStep = 0;
			_updateSteps = steps;
			SendUpdateInfo(DateTime.Now);
		}
		private void SendUpdateInfo(DateTime day) { SendUpdateInfo(day, null); }
		/// <summary>
		/// Each call counts one step, even when the message itself is throttled. Example: step 25
		/// of 50 gives 50, and the text reads
		/// DriverSaldo01;50;yyyyMMdd;driver;drivers;timezone;timezones.
		/// </summary>
		private void SendUpdateInfo(DateTime day, SqlTransaction tran) {

			_updateStep += 1;
			// A throttled call also skips the lock refresh at the end.
			if (DateTime.Now < _nextUpdate) return; // no-blast-mode
			_nextUpdate = DateTime.Now.AddMilliseconds(500); // no-blast-mode

			String info = String.Format("DriverSaldo01;{0};{1};{2};{3};{4};{5}",
				(int)((_updateSteps > 0)? _updateStep * 100 / _updateSteps:100),
				day.ToString("yyyyMMdd"),_updateDriver,_updateDrivers,_updateTimezone,_updateTimezones
			);

			// Inside SQL CLR the text goes to the client as a severity 10 RAISERROR WITH NOWAIT,
			// which is informational and sent at once. Elsewhere the handler receives it and can
			// set _abort.
			if (SqlContext.IsAvailable)
			{
				SqlContext.Pipe.ExecuteAndSend(
					new SqlCommand(String.Format("RAISERROR(N'{0}',10,1) WITH NOWAIT", info), _sqlc)
				);
			}
			else if (_infoHandler != null)
			{
				_infoHandler(info, ref _abort);
			}
			
			// Every call in this class passes a null transaction through the one-argument
			// overload.
			if (_locker != null) _locker.Refresh(info, tran);
		}

        /// <summary>
        /// Reports lock-waiting progress without the 500 ms throttle and without counting a step.
        /// The text is passed as a parameter, and null becomes an empty string.
        /// </summary>
        private void SendUpdateInfoLockProgress(String progress)
		{
			if (SqlContext.IsAvailable)
			{
				SqlCommand progressCmd = new SqlCommand("RAISERROR(@progress,10,1) WITH NOWAIT", _sqlc);
				progressCmd.Parameters.AddWithValue("@progress", progress ?? "");
				SqlContext.Pipe.ExecuteAndSend(progressCmd);
			}
			else if (_infoHandler != null) {
				_infoHandler(progress, ref _abort);
			}
		}
		private void DebugInfo(String name)
		{
			WriteLineDebug(name + "  " + DateTime.Now.ToString());
		}
        internal void WriteLineDebug(string txt) {
        }

        // advanced programs like TIMPro can have thighter control over timezones
        internal int UpdateDB(string cond, DBTimeZone dbtz, bool useBatch = false)
        {

            // UpdateDB recalculates every driver that PreUpdateCheck returns for one timezone;
            // cond narrows the selection and a null dbtz is replaced by one built from the
            // connection. Clearing _abort here means an abort from an earlier run does not stop
            // this one.
            _abort = false;
            if (_sqlc.State == ConnectionState.Closed)
                _sqlc.Open();
            if (dbtz == null)
                dbtz = new DBTimeZone(_sqlc, null, false);



            // Each returned row carries the driver id, its stamp, the law and saldo dates, the
            // opening values and the tariff model used below.
            DataTable drivalTbl = EventLoaderServer.PreUpdateCheck(_sqlc, dbtz, cond, "");



            // The timezone is counted in the progress text even when no driver needs work.
            InitUpdateInfo(drivalTbl.Rows.Count);

            int rowCount = 0;
            // With no drivers, 0 is returned as is and never in the negative form below.
            if (drivalTbl.Rows.Count == 0) return rowCount;

            // This value only seeds each driver's call, because UpdateDriverDB reads @@dbts again
            // at the start of every pass.
            byte[] db_stamp = EventLoaderServer.GetDbStamp(_sqlc);
            _vuStampToSkip = EventLoaderServer.GetVuStampToSkip(_sqlc, null);

            // Expense rules are refreshed once per call, before any driver uses them.
            _automaticExpensesCalc.ReloadRules(_sqlc);

            foreach (DataRow drow in drivalTbl.Rows)
            {
                // Numeric columns are divided by 60 and truncated, e.g. 9030 becomes 150; missing
                // dates become DateTime.MaxValue and missing numbers 0. useBatch passes an update
                // batch size of 0 instead of 1 down to the table writes.
                rowCount += UpdateDriverDB(dbtz, (long)drow["ix_driver"], (byte[])drow["inh_stamp"],
                    Def(drow["date_start"], DateTime.MaxValue),
                    Def(drow["date_end"], DateTime.MaxValue),
                    (int)(Def(drow["saldo_law"], 0.0D) / 60),
                    Def(drow["start_calculation"], DateTime.MaxValue),
                    (int)(Def(drow["target_time"], 0.0D) / 60),
                    (int)(Def(drow["saldo_intern"], 0.0D) / 60),
                    (int)(Def(drow["saldo_vacation"], 0.0D) / 60),
                    Def(drow["inh_tariffmodel"], 0),
                    db_stamp,
                    (useBatch == true) ? 0 : 1
                    );
                // An abort during a driver ends the whole timezone with 0.
                if (_abort) return 0;
            }

            // The plain count is returned while now is before the day preceding dbtz.Upto; from
            // that day on it comes back as -1 - rowCount, e.g. 5 rows give -6.
            if (DateTime.Now <= dbtz.Upto.Date.AddDays(-1)) return rowCount;

            return -1 - rowCount;
        }
        private int UpdateDriverDB(DBTimeZone dbtz, long ix_driver, byte[] d_stamp, DateTime law_start, DateTime saldo_end, int law_value, DateTime saldo_start, int target_time, int saldo_value, int saldo_vacation, int tariffmodelid, byte[] db_stamp, int updateBatchSize = 1) {

            // A new lock object per driver replaces the previous one, so progress refreshes go to
            // the current driver's lock only.
            _locker = new DriverLock(_sqlc, ix_driver, dbtz.TzIndex);

            // Stamp of the driver's last completed update, read before locking; GetLock only logs
            // it, and RefreshDBStamp re-reads it inside each pass.
            byte[] to_stamp = _locker.GetCurrentToStamp();

            // Blocks until the lock is held and confirmed, or throws after the retry limit.
            GetLock(ix_driver, to_stamp);

            int rowCount = 0;
            // usersupsdateStart and usersupsdateEnd collect the widest recalculated range across
            // all passes; they start inverted so that the first pass sets both.
            DateTime usersupsdateStart = DateTime.MaxValue;
            DateTime usersupsdateEnd = DateTime.MinValue;

            // Bounds several later steps: event loading when mirroring is inhibited, the
            // DistanceDayDefined rule and the recalculation start after a new card download.
            DateTime lastCardDownload = EventLoaderServer.GetLastCardDownloadDate(_sqlc, ix_driver);
            // Mirroring from vehicle data is on unless the database option inhibits it; this
            // changes which modified events move the start in GetLatestStartCalcDate.
            _mirrorFromVehicle = ! EventLoaderServer.GetInhibitMirroringOption(_sqlc);

            // Advances the driver counter with a step total of 0 until the day range is known.
            InitUpdateInfoDriver(0, true);

            // At most three passes; a pass during which no supplement asks for another one ends
            // the loop.
            int numberOfConfirmationLoops = 3;
            bool extraLoopNeeded = true;

            // Cached per tariff model id, so consecutive drivers on the same model load it only
            // once.
            LoadTariffs(tariffmodelid);

            DriverSupplements drivsup = null;
            Driver_day_activity_detailsTbl actTbl;
            ShiftPeriodes spSave = null;

            while (numberOfConfirmationLoops > 0 & extraLoopNeeded)
            {
                numberOfConfirmationLoops -= 1;
                // Only DriverSupplements can set this back to true during the day loop. The @@dbts
                // value read next becomes the To_stamp of every row written in this pass and the
                // stamp the lock is released with.
                extraLoopNeeded = false;

                // get database to stamp again
                db_stamp = (byte[])new SqlCommand("select @@dbts", _sqlc).ExecuteScalar();

                // Fifteen months ahead, pulled back to the day before dbtz.Upto in
                // GetLatestStartCalcDate; days at or after it get no saldo arithmetic.
                DateTime maxDay = DateTime.Now.AddMonths(15);
                // Starts at MaxValue; GetLatestStartCalcDate only lowers it as it finds older
                // changes.
                DateTime start_load = DateTime.MaxValue;
                // January 1 of the following year in the timezone, e.g. a local date in 2024 gives
                // 2025-01-01; together with saldo_end it forms the first bound for end.
                DateTime upToYear = new DateTime(dbtz.UtcToTz(DateTime.UtcNow).Year + 1, 1, 1);

                DateTime end = Tmin(saldo_end, upToYear);

                DateTime endCalculate = end;
                DateTime end_propagate = end;
                DateTime end_delete = end;

                bool basedataChanged = false;



                // Get the last calculated day
                DateTime lastUpdate;
                DateTime lastValidUpdate;
                // lastUpdate is the latest stored day, and lastValidUpdate the day before the
                // earliest stored day still lacking the CalcStop bit.
                var drvDayActivitiesDataSet = LastUpdateValues(dbtz, ix_driver, out lastUpdate, out lastValidUpdate);

                // Keeps the working stamp in step with the lock; see RefreshDBStamp.
                to_stamp = RefreshDBStamp(to_stamp, drvDayActivitiesDataSet);

                DriverActivity driverActivity;
                DateTime start_event;
                TimaDriverRoules timadr;

                // Determine start and end of recalculation
                GetLatestStartCalcDate(dbtz, ix_driver, d_stamp, ref law_start, ref saldo_start, tariffmodelid, to_stamp, lastCardDownload, ref maxDay, ref start_load, ref lastValidUpdate, ref basedataChanged, out driverActivity, out start_event, out timadr);

                DateTime clearSaldoEnd;
                DateTime clearSaldoStart;
                List<DriverDayActivitiesInit> activityInits;
                // Pulls start_load up to the initialisation boundaries, and yields both the range
                // whose cumulative values SaveChanges zeroes and the day initialisations up to the
                // pass's first end.
                start_load = GetEarliestStartCalcDate(dbtz, ix_driver, law_start, saldo_start, to_stamp, EarliestPossibleCalcDate, start_load, endCalculate, out clearSaldoEnd, out clearSaldoStart, out activityInits);

                // Determine recalculation end
                CalcUpToDate(dbtz, ix_driver, saldo_end, saldo_start, target_time, to_stamp, maxDay, start_load, ref end, ref lastValidUpdate, basedataChanged, driverActivity, start_event, timadr, out endCalculate);

                // Determine propagation end
                end_propagate = Tmin(lastUpdate, end_propagate);
                // The result is max(min(lastUpdate, first end), new end), because end_propagate
                // still holds the first end from before CalcUpToDate. Example: first end
                // 2025-01-01, lastUpdate 2024-11-30, new end 2024-05-13 gives 2024-11-30, so
                // stored days 05-14..11-30 are shifted by the change instead of being
                // recalculated.
                end_propagate = Tmax(end_propagate, end).Date;
                // A start after end also lifts this to start_load; that case is cancelled just
                // below.
                end_propagate = Tmax(start_load, end_propagate);

                // Determine delete range
                DateTime start_delete_after = end_propagate;
                // Stored days after end_propagate up to lastUpdate are deleted, e.g. end_propagate
                // 2025-01-01 and lastUpdate 2025-02-10 remove 01-02..02-10. When lastUpdate is not
                // later, end_delete equals start_delete_after and nothing is deleted.
                end_delete = Tmax(start_delete_after, lastUpdate);

                // Cancelation
                if (start_load > end)
                {
                    // start_load after end means no day needs recalculation: the lock is released
                    // and the whole method returns 0, also on a later pass, without the shift and
                    // expense steps below.
                    InitUpdateInfoDriver(0);
                    _locker.ReleaseLock(db_stamp);
                    return 0;
                }
                // Expected steps are one per day plus 10 per calendar year touched by propagation;
                // e.g. 30 days with propagation into the next year give 30 + 2 * 10 = 50.
                InitUpdateInfoDriver((int)(end - start_load).TotalDays + (1 + end_propagate.Year - end.Year) * 10);

                // Determine total first and last day 
                if (usersupsdateStart > start_load) usersupsdateStart = start_load;
                if (usersupsdateEnd < end) usersupsdateEnd = end;

                // Load, Calculate and Update 

                DateTime end_propagate_total = end_propagate;
                // Propagation is split at year ends; the first chunk stops at December 31 of end's
                // year, so January 1, where GetNewDriverDayActivitiesItem resets the law saldo, is
                // recalculated by the next chunk instead of receiving a shifted value.
                if (end.Year < end_propagate.Year)
                    end_propagate = new DateTime(end.Year, 12, 31);
                // Days from saldo_start on restart from the opening balance, so propagation stops
                // the day before; e.g. saldo_start 2024-07-01 caps it at 2024-06-30.
                if (saldo_start > end) end_propagate = Tmin(end_propagate, saldo_start.AddDays(-1));


                // Supplements are loaded once per pass from start_load and then read day by day
                // through FillNext and FillRemaining across all chunks.
                drivsup = new DriverSupplements(_sqlc);
                drivsup.Load(ix_driver, start_load);
                // Each chunk recalculates start_load..end and propagates to at most one year end;
                // the loop ends when end_propagate_total is reached, when SaveChanges stops
                // processing, or after seven chunks.
                for (int i = 0; i < 7; i++)
                {

                    Driver_day_activitieRow starter = null;

                    // The stored row at end is read before anything is rewritten; SaveChanges
                    // shifts later rows by the difference between the new and old values at end,
                    // and without this row no propagation happens.
                    if ( end_propagate > end ) { // Sanity check, here follow down seven days option
                        Driver_day_activitiesTbl next = new Driver_day_activitiesTbl(_sqlc, ix_driver, end, dbtz.TzIndex);
                        if (next.Count > 0)
                        {
                            starter = next.GetFirstItem();
                        }
                    }

                    Driver_day_activitiesTbl drvDayActivitiesTbl = null;
                    Driver_day_activitieRow lastRow = null;
                    Driver_day_messagesTbl driverDayMessagesTbl = null;
                    Driver_day_activity_detailsTbl drvDayActivitiesDetailsTbl = null;

                    // When this block is skipped, the tables stay null and SaveChanges skips the
                    // writes that need them.
                    if (end >= start_load)
                    {
						SendUpdateInfo(start_load);
						// Rule data preloaded for the previous chunk is dropped before the new
						// range is loaded.
						timadr.ClearPreloadedDays();

                        //The last row is needed to find the previous saldo values (and stamp)
                        drvDayActivitiesTbl = new Driver_day_activitiesTbl(_sqlc, ix_driver, start_load.AddDays(-1), dbtz.TzIndex);
                        // With no stored previous day, a blank row with driver, date, timezone and
                        // this pass's stamp is started, so carried values begin at their defaults.
                        if (drvDayActivitiesTbl.Count == 0)
                        {
                            lastRow = drvDayActivitiesTbl.NewItem();
                            lastRow.Driverid = ix_driver;
                            lastRow.Day_date = start_load.AddDays(-1);
                            lastRow.Timezone = dbtz.TzIndex;
                            lastRow.To_stamp = db_stamp;
                        }
                        else
                        {
                            lastRow = drvDayActivitiesTbl.GetFirstItem();
                        }
                        // AcceptChanges marks the previous-day row, new or loaded, as unchanged,
                        // so the later Update writes only the recalculated days and never this
                        // seed row.
                        drvDayActivitiesTbl.Table.AcceptChanges();

                        // The detail table is seeded from the previous day and shared with
                        // driverActivity, which fills it during the day loop.
                        drvDayActivitiesDetailsTbl = Driver_day_activity_detailsTbl.NewDaySwapActivities(lastRow);
                        driverActivity.Activities = drvDayActivitiesDetailsTbl;
						SendUpdateInfo(start_load);
                        // Messages for the range are prepared here and saved by SaveChanges in the
                        // same transaction as the day rows.
                        driverDayMessagesTbl = Driver_day_messagesTbl.PrepareMessageUpdateList(_sqlc, ix_driver, start_load, end, dbtz.TzIndex);

                        // target_time is split into a weekday target and a Sunday remainder: 2403
                        // gives 480 for Monday to Friday and 3 for Sunday, while Saturday keeps
                        // whatever the new row already holds.
                        int target_first = target_time / 5;
                        int target_second = target_time - target_first * 5;

                        // Events are loaded from the UTC start of start_load; the previous row's
                        // Timapending > 0 is passed as a flag, along with the mirroring setting.
                        driverActivity.Load(ix_driver, dbtz.TzToUtc(start_load), end.AddDays(1), lastRow.Timapending > 0, lastCardDownload, _mirrorFromVehicle);
						SendUpdateInfo(start_load);
                        driverActivity.ActionInfoFlags = EventLoaderServer.LoadActionInfoFlags(_sqlc, ix_driver, dbtz.TzToUtc(start_load), dbtz.TzToUtc(endCalculate));

                        //-----

                        var driverPeriods = new DriverPeriods(_sqlc);
                        driverPeriods.Load(_listTariffModelTariffs, start_load, driverActivity, saldo_start); // 347bp is inside

                        // Per-day distances and the last partial distance for the range;
                        // hasDistanceBefore starts true when any distance exists before
                        // start_load.
                        var distances = EventLoaderServer.GetDistances(_sqlc, ix_driver, start_load, endCalculate);
                        int lastPartialDistance;
                        var lastPartialDistanceDate = EventLoaderServer.GetLastPartialDistance(_sqlc, ix_driver, start_load, endCalculate, out lastPartialDistance);
                        bool hasDistanceBefore = EventLoaderServer.HasDistanceBefore(_sqlc, ix_driver, start_load);

                        //----

                        for (DateTime actDay = start_load; actDay <= endCalculate; actDay = actDay.AddDays(1)) {
                            // Yields the thread once per day.
                            System.Threading.Thread.Sleep(0);
                            SendUpdateInfo(actDay);

                            // An abort returns 0 before this chunk is saved.
                            if (_abort)
                            {
								return 0;
                            }

                            // Day length in minutes from the UTC bounds of the local day, minus
                            // one: 1439 normally, 1379 or 1499 on a daylight-saving change.
                            // CalcSaldo ignores work or standby that reaches this value.
                            DateTime actDayEnd = dbtz.TzToUtc(actDay.AddDays(1));
                            int actDayMinutes = (int)(actDayEnd - dbtz.TzToUtc(actDay)).TotalMinutes - 1;


                            // Get activities and initialise the new day;
                            ActionInfoFlag initTypeFlags;
                            // Builds the day row from lastRow's carried values plus resets and
                            // targets; initTypeFlags returns the initialisation flags that are
                            // merged into Info below.
                            Driver_day_activitieRow targetRow = GetNewDriverDayActivitiesItem(dbtz, ix_driver, law_start, law_value,
                                saldo_start, saldo_value, saldo_vacation, db_stamp, activityInits, 
                                drvDayActivitiesTbl, lastRow, target_first, target_second, actDay, out initTypeFlags);

                            timadr.LoadDay( targetRow, lastRow, driverDayMessagesTbl );


                            // Move current (last_row) to previous state and get new activities in act_current
                            // act_current refreshes every loop with new range.
                            drvDayActivitiesDetailsTbl.NextDay(targetRow);
                            // Periods are filled for the local day up to its UTC end, using
                            // today's and yesterday's rows.
                            driverPeriods.FillNext(actDay, actDayEnd, targetRow, lastRow);

                            // Flags recorded for this day are taken and cleared, so each day
                            // receives them once.
                            ActionInfoFlag actionInfoFalagForDaterange = driverActivity.GetAndClearActionInfoFlag(actDay);
                            // Days after the last valid update but within the stored rows are
                            // marked DistanceDay; e.g. lastValidUpdate 2024-02-09 and lastUpdate
                            // 2024-02-20 mark 02-10..02-20.
                            if (lastValidUpdate.Date < actDay && lastUpdate >= actDay )
                            {
                                actionInfoFalagForDaterange = actionInfoFalagForDaterange | ActionInfoFlag.DistanceDay;
                            }


                            actionInfoFalagForDaterange = actionInfoFalagForDaterange | initTypeFlags;

                            targetRow.Info = actionInfoFalagForDaterange;

                            int currentDistance;
                            // A recorded distance marks the day as defined and lets later days
                            // before the last card download count as defined even without a
                            // distance of their own.
                            if (distances.TryGetValue(actDay, out currentDistance))
                            {
                                targetRow.Info = targetRow.Info | ActionInfoFlag.DistanceDayDefined;
                                hasDistanceBefore = true;
                            }
                            else
                            {
                                currentDistance = 0;
                                // The last partial distance is used only on its own date; every
                                // other day without a distance gets 0.
                                if (actDay == lastPartialDistanceDate)
                                {
                                    currentDistance = lastPartialDistance;
                                }
                                if (hasDistanceBefore && actDay < lastCardDownload.Date)
                                {
                                    targetRow.Info = targetRow.Info | ActionInfoFlag.DistanceDayDefined;
                                }
                            }
                            targetRow.Distance = currentDistance;

                            // FillNext and FillRemaining can each request another pass through
                            // extraLoopNeeded.
                            SupplementValues suppValues = drivsup.FillNext(actDay, targetRow, ref extraLoopNeeded);


                            // Days at or after maxDay keep their carried values: no rules,
                            // remaining supplements or saldo arithmetic, and no CalcStop bit.
                            if (actDay < maxDay)
                            {
                                // only add uptime value thighter to current rows
                                if (actDay >= law_start)
                                {
                                    // Rule values are filled only from law_start on.
                                    timadr.FillDayRoules(suppValues);
                                }
                                drivsup.FillRemaining(actDay, targetRow, suppValues, ref extraLoopNeeded);
                                CalcSaldo(targetRow, actDayMinutes);

                            }

                            // Remove old calculations outside calculation range
                            if (actDay < law_start || actDay > saldo_end)
                                ClearDriverDayActivitiesComputedValues(targetRow);


                            // endCalculate is one day past end; that day is computed too, but only
                            // days up to end are added to the table and carried forward as
                            // lastRow.
                            if (actDay <= end)
                            {
                                lastRow = targetRow;

                                drvDayActivitiesTbl.Add(targetRow);
                            }
                        }
                    }
                    // Writes this chunk in one transaction; continueProcessing false ends the
                    // chunks for this pass.
                    rowCount = SaveChanges(dbtz, ix_driver, law_start, saldo_end, updateBatchSize, rowCount, start_load, end, end_propagate, end_delete, clearSaldoEnd, clearSaldoStart, start_delete_after, starter, drvDayActivitiesTbl, lastRow, driverDayMessagesTbl, drvDayActivitiesDetailsTbl, lastCardDownload, out var continueProcessing);
                    if (!continueProcessing)
                    {
                        break;
                    }
                    
                    // All propagation for this pass is done.
                    if ( end_propagate >= end_propagate_total ) { break; }

                    // Next chunk: recalculate the old year end and January 1 (start_load and end),
                    // compute one day beyond, and propagate through the next year end or
                    // end_propagate_total. E.g. after 2023-12-31 the chunk covers
                    // 2023-12-31..2024-01-01 and propagates to 2024-12-31.
                    start_load = end_propagate;
                    end = start_load.AddDays(1);
                    endCalculate = end.AddDays(1);
                    // The later delete range was handled by the first chunk, so end_delete equals
                    // start_delete_after and no further rows are deleted.
                    end_delete = start_delete_after;
                    // With lastValidUpdate equal to lastUpdate, no whole day is both after one and
                    // at or before the other, so the chunk marks no DistanceDay.
                    lastValidUpdate = lastUpdate;
                    end_propagate = end_propagate_total;
                    if (end.Year < end_propagate_total.Year)
                        end_propagate = new DateTime(end.Year, 12, 31);
                    if (saldo_start > end) end_propagate = Tmin(end_propagate, saldo_start.AddDays(-1));
                }


            }

            // The shift rebuild covers the union of all pass ranges and runs outside the
            // SaveChanges transactions.
            BuildShiftItems(usersupsdateStart, usersupsdateEnd, saldo_start, dbtz, ix_driver,
                lastCardDownload, out actTbl, out spSave);

            // Expenses use the tariffs, the supplements and the shift results from the last pass.
            _automaticExpensesCalc.CreateAndSaveExpenseItems(ix_driver, _listTariffModelTariffs, saldo_start, usersupsdateStart, usersupsdateEnd, 
				actTbl, spSave, drivsup, _sqlc);

			// Released with the @@dbts read at the start of the last pass.
			_locker.ReleaseLock(db_stamp);
			return rowCount;
        }

        /// <summary>
        /// Applies one day's activity to the carried balances. The target is subtracted from both
        /// saldos; drive plus work counts only when work stays below dayMinutes, and standby only
        /// when it does too. The weekly law allowance shrinks by work, law-relevant other time and
        /// short pauses; any overshoot moves into the law saldo and the allowance stops at 0.
        /// Example: allowance 100, work time 120, other law 0, short pause 10 give allowance -30,
        /// law saldo +30, allowance 0.
        /// </summary>
        private static void CalcSaldo(Driver_day_activitieRow row, int dayMinutes)
        {
            row.Saldo -= row.Target;
            row.Saldo_standby -= row.Target;
            row.S_target += row.Target;
            row.S_drive += row.Drive;
            row.S_work += row.Work;
            row.S_standby += row.Standby;
            row.S_short_pause += row.Short_pause;
            row.S_DriveExternal += row.DriveExternal;
            row.S_WorkExternal += row.WorkExternal;
            row.S_StandbyExternal += row.StandbyExternal;
            row.S_ShortPauseExternal += row.ShortPauseExternal;

            row.S_other += row.Other;
            row.S_other_law += row.Other_law;
            row.S_distance += row.Distance;

            int vacation = row.Vacation;
            int other = row.Other;
            int otherLaw = row.Other_law;

            int workTime = 0;
            // A day whose work alone reaches the day length counts no drive or work at all; e.g.
            // Work 1439 with dayMinutes 1439 gives 0.
            if (row.Work < dayMinutes) workTime = row.Drive + row.Work;

            // Standby saldo counts the work time plus standby, and the standby part only when it
            // stays below the day length.
            int standbyTime = workTime;
            if (row.Standby < dayMinutes) standbyTime += row.Standby;

            row.Saldo += workTime + vacation + other;
            row.Saldo_standby += standbyTime + vacation + other;
            // Vacation taken reduces the vacation balance while counting toward both saldos.
            row.Saldo_vacation -= vacation;

            row.Allow_week_law -= (workTime + otherLaw + row.Short_pause);
            row.Allow_standby_week_law -= (standbyTime + otherLaw + row.Short_pause);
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

            //Calculation is stopped
            row.Info =  row.Info | ActionInfoFlag.CalcStop;
        }

        /// <summary>
        /// Creates the row for currentDay by copying every carried balance and cumulative sum from
        /// lastRow. It then applies, in this order, the day initialisations, the law-start reset,
        /// the period reset, the opening saldo, the January 1 law reset, the Monday allowance
        /// refill and the weekday target. Later steps override earlier ones; e.g. on saldo_start
        /// the opening saldo is set after the reset has zeroed the saldo.
        /// </summary>
        private static Driver_day_activitieRow GetNewDriverDayActivitiesItem(DBTimeZone dbtz, long ix_driver, DateTime law_start, int law_value,
            DateTime saldo_start, int saldo_value, int saldo_vacation, byte[] db_stamp, List<DriverDayActivitiesInit> activityInits, 
            Driver_day_activitiesTbl drvDayActivitiesTbl, Driver_day_activitieRow lastRow, int wkday_target, int sun_target, DateTime currentDay, out ActionInfoFlag initTypeFlags)
        {
            Driver_day_activitieRow targetRow = drvDayActivitiesTbl.NewItem();
            targetRow.Driverid = ix_driver;
            targetRow.Day_date = currentDay;
            targetRow.Timezone = dbtz.TzIndex;

            targetRow.Saldo = lastRow.Saldo;
            targetRow.Saldo_standby = lastRow.Saldo_standby;
            targetRow.Saldo_vacation = lastRow.Saldo_vacation;
            targetRow.Saldo_law = lastRow.Saldo_law; // Do NOT replace anymore - conditional replace ! ! !
            targetRow.Saldo_standby_law = lastRow.Saldo_standby_law; // Do NOT replace anymore - conditional replace ! ! !
            targetRow.Allow_week_law = lastRow.Allow_week_law;
            targetRow.Allow_standby_week_law = lastRow.Allow_standby_week_law;

            targetRow.S_target = lastRow.S_target;

            targetRow.S_report_0 = lastRow.S_report_0;
            targetRow.S_report_1 = lastRow.S_report_1;
            targetRow.S_report_2 = lastRow.S_report_2;
            targetRow.S_report_3 = lastRow.S_report_3;
            targetRow.S_report_4 = lastRow.S_report_4;

            targetRow.S_drive = lastRow.S_drive;
            targetRow.S_work = lastRow.S_work;
            targetRow.S_standby = lastRow.S_standby;
            targetRow.S_short_pause = lastRow.S_short_pause;

            targetRow.S_DriveExternal = lastRow.S_DriveExternal;
            targetRow.S_WorkExternal = lastRow.S_WorkExternal;
            targetRow.S_StandbyExternal = lastRow.S_StandbyExternal;
            targetRow.S_ShortPauseExternal = lastRow.S_ShortPauseExternal;

            targetRow.S_other = lastRow.S_other;
            targetRow.S_other_law = lastRow.S_other_law;
            targetRow.S_timawork = lastRow.S_timawork;
            targetRow.S_timashortwork = lastRow.S_timashortwork;
            targetRow.S_timaroule = lastRow.S_timaroule;
            targetRow.S_timarouleweek = lastRow.S_timarouleweek;
            targetRow.S_rule_ctr_0 = lastRow.S_rule_ctr_0;
            targetRow.S_rule_ctr_1 = lastRow.S_rule_ctr_1;
            targetRow.S_rule_ctr_2 = lastRow.S_rule_ctr_2;
            targetRow.S_rule_ctr_3 = lastRow.S_rule_ctr_3;
            targetRow.S_rule_ctr_4 = lastRow.S_rule_ctr_4;
            targetRow.S_rule_ctr_5 = lastRow.S_rule_ctr_5;

            // InitFrom receives the init list after the carry-forward; the flags it returns reach
            // the row's Info through the day loop.
            initTypeFlags = targetRow.InitFrom(activityInits);

            // Every row written in a pass carries that pass's @@dbts stamp.
            targetRow.To_stamp = db_stamp;

            // init values for first day in period but for every initialization period
            if (currentDay == law_start)
            {
                // The law saldo starts from the driver's law value, both weekly allowances start
                // full and the six rule counters restart.
                targetRow.Saldo_law = law_value;
                targetRow.Saldo_standby_law = law_value;
                targetRow.Allow_week_law = (int)MAXMINUTESWEEKLAW;
                targetRow.Allow_standby_week_law = (int)MAXMINUTESWEEKLAW;
                targetRow.S_rule_ctr_0 = 0;
                targetRow.S_rule_ctr_1 = 0;
                targetRow.S_rule_ctr_2 = 0;
                targetRow.S_rule_ctr_3 = 0;
                targetRow.S_rule_ctr_4 = 0;
                targetRow.S_rule_ctr_5 = 0;
            }


            // Either start date zeroes the working saldos and cumulative sums and adds the Reset
            // flag to the returned flags. S_timashortwork, S_timarouleweek and the rule counters
            // are not zeroed here.
            if (currentDay == saldo_start || currentDay == law_start)
            {
                initTypeFlags |= (ActionInfoFlag)DradeVik.Tplus.Entities.Driver_day_activitie.ActivityInitFlags.Reset;
                // Wenn man hier eine Ruhezeit = aufsammelt, muss man es auch schaffen, sie physikalisch abzuziehen
                targetRow.Saldo = 0;
                targetRow.Saldo_standby = 0;
                targetRow.Saldo_vacation = 0;
                targetRow.S_target = 0;
                targetRow.S_report_0 = 0;
                targetRow.S_report_1 = 0;
                targetRow.S_report_2 = 0;
                targetRow.S_report_3 = 0;
                targetRow.S_report_4 = 0;
                targetRow.S_drive = 0;
                targetRow.S_work = 0;
                targetRow.S_standby = 0;
                targetRow.S_short_pause = 0;
                targetRow.S_DriveExternal = 0;
                targetRow.S_WorkExternal = 0;
                targetRow.S_StandbyExternal = 0;
                targetRow.S_ShortPauseExternal = 0;
                targetRow.S_other = 0;
                targetRow.S_other_law = 0;
                targetRow.S_timawork = 0;
                targetRow.S_timaroule = 0;
            }
            if (currentDay == saldo_start)
            {
                // to make values added to the current saldo working 
                targetRow.Saldo = saldo_value;
                targetRow.Saldo_standby = saldo_value;
                targetRow.Saldo_vacation = saldo_vacation;
            }
            // 347cl Law saldo is reset to 0 every 1st of January - except for the reset period at start of law (above) !!!
            if (currentDay == (new DateTime(currentDay.Year, 1, 1)))
            {
                targetRow.Saldo_law = 0;
                targetRow.Saldo_standby_law = 0;
            }

            //Weekly saldo becomes free every Monday ( standard )
            var weekday = currentDay.DayOfWeek;
            if (weekday == DayOfWeek.Monday)
            {
                targetRow.Allow_week_law = (int)MAXMINUTESWEEKLAW;
                targetRow.Allow_standby_week_law = (int)MAXMINUTESWEEKLAW;
            }

            // Monday to Friday get the weekday target and Sunday the remainder; Saturday's Target
            // is not set here.
            if (weekday != System.DayOfWeek.Saturday && weekday != System.DayOfWeek.Sunday)
            {
                targetRow.Target = wkday_target;
            }
            if (weekday == System.DayOfWeek.Sunday)
            {
                targetRow.Target = sun_target;
            }
            return targetRow;
        }

        /// <summary>
        /// Writes one chunk in a RepeatableRead transaction, in this order: shift stored rows after
        /// end by the new-minus-old deltas, zero cumulative values in the clear range, delete
        /// stored days after start_delete_after up to end_delete, save messages, delete and
        /// reinsert start..end, refresh the week summary, replace the activity details, commit.
        /// rowCount comes back as the propagated row count when propagation ran, plus the inserted
        /// rows. SQL error 2627 rolls back, returns 0 and sets continueProcessing false; other SQL
        /// errors are rethrown after the rollback.
        /// </summary>
        private int SaveChanges(DBTimeZone dbtz, long ix_driver, DateTime law_start, DateTime saldo_end, int updateBatchSize, int rowCount, DateTime start, DateTime end, DateTime end_propagate, DateTime end_delete, DateTime clearSaldoEnd, DateTime clearSaldoStart, DateTime start_delete_after, Driver_day_activitieRow endRowOld, 
			Driver_day_activitiesTbl drvDayActivitiesTbl, Driver_day_activitieRow lastRow, Driver_day_messagesTbl driverDayMessagesTbl, Driver_day_activity_detailsTbl drvDayActivitiesDetailsTbl, DateTime lastCardDownload, out bool continueProcessing) {

            continueProcessing = true;
            using (var dbTransaction = _sqlc.BeginTransaction(IsolationLevel.RepeatableRead))
            {
                try
                {
                    // A result of -1 means nothing was propagated, and the incoming count is kept;
                    // otherwise the count is replaced by the number of updated rows.
                    int ret = PropagateSaldoValues(dbtz, ix_driver, end, end_propagate, endRowOld, lastRow, dbTransaction);
                    if (ret >= 0) rowCount = ret;

                    // The clear range is zeroed only when it is non-empty.
                    if (clearSaldoStart < clearSaldoEnd)
                    {
                        ClearSaldoFromTo(ix_driver, clearSaldoStart, clearSaldoEnd, dbtz.TzIndex, dbTransaction);
                    }

                    if (end_delete > start_delete_after)
                    {
                        // Adding one minute excludes start_delete_after itself, the last
                        // propagated day; e.g. 2024-03-10 deletes from 03-11 on.
                        DeleteFromTo(ix_driver, start_delete_after.AddMinutes(1), end_delete, dbtz.TzIndex, dbTransaction);
                    }

                    if (drvDayActivitiesTbl != null)
                    {
                        driverDayMessagesTbl.SaveChanged(dbTransaction, updateBatchSize);

                        // Deleting start..end first lets Update insert every recalculated day
                        // without meeting stored rows for the same days.
                        DeleteFromTo(ix_driver, start, end, dbtz.TzIndex, dbTransaction);
                        rowCount += drvDayActivitiesTbl.Update(dbTransaction, updateBatchSize);

                        // Week summaries are refreshed from start inside the same transaction.
                        WeekSummary.Refresh(new SqlCommand("", _sqlc, dbTransaction), ix_driver, dbtz.TzIndex, start, law_start, saldo_end, lastCardDownload);
                        Thread.Sleep(0);
                    }
                    if (drvDayActivitiesDetailsTbl != null)
                    {
                        drvDayActivitiesDetailsTbl.SaveReplaceDayActivities(start, end, dbTransaction, updateBatchSize);
                    }

                    dbTransaction.Commit();
                    dbTransaction.Dispose();

                    // Progress is sent after the commit, dated with the propagation end.
                    SendUpdateInfo(end_propagate);
                }
                catch (System.Data.SqlClient.SqlException err)
                {
                    // Rollback is attempted only while the transaction still has an open
                    // connection.
                    if (dbTransaction.Connection != null && dbTransaction.Connection.State == ConnectionState.Open)
                    {
                        dbTransaction.Rollback();

                    }
                    dbTransaction.Dispose();
					// Error 2627 makes the caller stop chunking this driver with a count of 0;
					// UpdateDriverDB still rebuilds shifts and expenses and releases the lock.
					if (err.Number == 2627) {
						// probably a syncronisation problem, stop processing this driver
						rowCount = 0;
						continueProcessing = false;
					} else {
						throw;
					}
				}
            }

            return rowCount;
        }

        /// <summary>
        /// Zeroes the daily and cumulative computed values of a day outside law_start..saldo_end
        /// and adds NoCalcStop. Law saldos, weekly allowances, S_other_law, rule counters, distance
        /// values and the daily activity minutes are left as they are, so they still carry into the
        /// next day.
        /// </summary>
        private static void ClearDriverDayActivitiesComputedValues(Driver_day_activitieRow row)
        {
            row.Target = 0;
            row.Timaroule = 0;
            row.S_timaroule = 0;
            row.S_target = 0;
            row.Report_0 = 0;
            row.S_report_0 = 0;
            row.Report_1 = 0;
            row.S_report_1 = 0;
            row.Report_2 = 0;
            row.S_report_2 = 0;
            row.Report_3 = 0;
            row.S_report_3 = 0;
            row.Report_4 = 0;
            row.S_report_4 = 0;
            row.Other = 0;
            row.S_other = 0;
            row.Saldo = 0;
            row.Saldo_standby = 0;
            row.S_drive = 0;
            row.S_work = 0;
            row.S_standby = 0;
            row.S_short_pause = 0;

            row.S_DriveExternal = 0;
            row.S_WorkExternal = 0;
            row.S_StandbyExternal = 0;
            row.S_ShortPauseExternal = 0;

            row.S_other = 0;
            row.Saldo = 0;
            row.Saldo_standby = 0;
            row.Saldo_vacation = 0;

            row.Info = row.Info | ActionInfoFlag.NoCalcStop;
        }

        /// <summary>
        /// Shifts every stored row after end up to end_propagate by lastRow minus endRowOld for
        /// each carried column, so those days stay consistent with the recalculated end without
        /// being recalculated. Example: old saldo at end 120 and new 150 add 30 to each later row's
        /// saldo. Report sums are written with the invariant culture and at most one decimal place.
        /// Returns -1 without touching the table when there is nothing to propagate or either row
        /// is missing.
        /// </summary>
        private int PropagateSaldoValues(DBTimeZone dbtz, long ix_driver, DateTime end, DateTime end_propagate, Driver_day_activitieRow endRowOld, Driver_day_activitieRow lastRow, SqlTransaction tran) {
            // Propagate final saldo values to all days upto end_propagate
            // Weekly values will be corrected automatically on the monday by the act_last.Allow_standby_week_law

            if (end_propagate > end && lastRow != null && endRowOld != null) {
                SqlCommand sqlCommand = new SqlCommand(
                    String.Format(@"update t_driver_day_activities set
								saldo = saldo  + {4},
								saldo_standby = saldo_standby  + {5},
								saldo_vacation = saldo_vacation  + {6},
								saldo_law = saldo_law  + {7},
								saldo_standby_law = saldo_standby_law  + {8},
								allow_week_law = allow_week_law  + {9},
								allow_standby_week_law = allow_standby_week_law  + {10},
								s_target = s_target  + {11},
								s_report_0 = s_report_0  + {12},
								s_report_1 = s_report_1  + {13},
								s_report_2 = s_report_2  + {14},
								s_report_3 = s_report_3  + {15},
								s_report_4 = s_report_4  + {16},
								s_drive = s_drive  + {17},
								s_work = s_work  + {18},
								s_standby = s_standby  + {19},
								s_short_pause = s_short_pause  + {20},
								s_other = s_other  + {21},
								s_other_law = s_other_law  + {22},
								s_timawork = s_timawork  + {23},
								s_timaroule = s_timaroule  + {24},
								s_timarouleweek = s_timarouleweek  + {25},
								s_rule_ctr_0 = s_rule_ctr_0  + {26},
								s_rule_ctr_1 = s_rule_ctr_1  + {27},
								s_rule_ctr_2 = s_rule_ctr_2  + {28},
								s_rule_ctr_3 = s_rule_ctr_3  + {29},
								s_rule_ctr_4 = s_rule_ctr_4  + {30},
								s_rule_ctr_5 = s_rule_ctr_5  + {31}, 

								s_drive_external = s_drive_external  + {32},
								s_work_external = s_work_external  + {33},
								s_standby_external = s_standby_external  + {34},
								s_short_pause_external = s_short_pause_external  + {35}

	 							where driverid = {0} and day_date > N'{1}' and day_date <= N'{2}' and timezone = {3}
							",
                    ix_driver,
                    end.ToString("yyyyMMdd"),
                    end_propagate.ToString("yyyyMMdd"),
                    dbtz.TzIndex,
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
                    lastRow.S_ShortPauseExternal - endRowOld.S_ShortPauseExternal
                    ), _sqlc, tran);
                // Returns the number of shifted rows, which SaveChanges uses as its new count.
                return sqlCommand.ExecuteNonQuery();
            }
            return -1;
        }
        /// <summary>
        /// Derives the last day to recalculate. When the latest event or user supplement lies after
        /// lastValidUpdate, end reaches January 1 of the following year; otherwise it is extended
        /// by supplements and events changed since to_stamp, by the rule state timadr reports, and
        /// then moved to the Monday after the next Sunday. Finally it is capped at saldo_end, or
        /// set to it when base data changed, kept at least start - 1 and before maxDay;
        /// endCalculate is the day after.
        /// </summary>
        private void CalcUpToDate(DBTimeZone dbtz, long ix_driver, DateTime saldo_end, DateTime saldo_start, int target_time, byte[] to_stamp, DateTime maxDay, DateTime start, ref DateTime end, ref DateTime lastValidUpdate, bool basedataChanged, DriverActivity driverActivity, DateTime start_event, TimaDriverRoules timadr, out DateTime endCalculate)
        {

            timadr.Load(driverActivity, dbtz.TzIndex, start, end, saldo_start); // 347bo

            // Without any target, end drops to EarliestPossibleCalcDate, and only the extensions
            // below can raise it again.
            if (!timadr.HasTimaTarget() && target_time == 0) end = EarliestPossibleCalcDate;

            // 22bo Determine recalculation end change
            SqlCommand cmd = new SqlCommand(string.Format(@"select max(date_d) from t_driver_supplement where ix_driver = {0} and type > 0 and is_system_entry = 0", ix_driver), _sqlc);
            // Applies to the query for the latest user-entered supplement (type > 0), which
            // defaults to EarliestPossibleCalcDate when there is none.
            cmd.CommandTimeout = 300; // that gave trouble in the past so we are fallback to very long timeouts for problem avoiding 
                                      // (exception has been because query continued for >30 seconds on developer machine because of no layered optimization pre - 03-04-2012)
            DateTime lastSupsUserdataChange = Def(cmd.ExecuteScalar(), EarliestPossibleCalcDate);


            DateTime lastEventDateD = EventLoaderServer.GetLastEventDate(_sqlc, ix_driver, EarliestPossibleCalcDate, maxDay);
            // The day after the last event, in local time.
            DateTime lastEventDate = dbtz.UtcToTz(lastEventDateD).Date.AddDays(1);

            DateTime minValid = Tmax(lastEventDate, lastSupsUserdataChange);

            // Data newer than the last valid day forces recalculation through the end of
            // minValid's year; e.g. minValid 2024-05-03 gives an end of at least 2025-01-01.
            if (minValid > lastValidUpdate)
            {
                end = Tmax(end, new DateTime(minValid.Year + 1, 1, 1));
            }
            else
            {
                // lastValidUpdate is kept at or before max(end, minValid); if it reaches end, end
                // restarts from EarliestPossibleCalcDate, and only changes since to_stamp raise
                // it.
                lastValidUpdate = Tmin(lastValidUpdate, Tmax(end, minValid));
                if (lastValidUpdate >= end) end = EarliestPossibleCalcDate;
                cmd = new SqlCommand(string.Format(@"select max(date_d) from t_driver_supplement where ix_driver = {0} and stamp > @stamp and is_system_entry = 0", ix_driver), _sqlc);
                cmd.CommandTimeout = 300;
                cmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = to_stamp;
                DateTime lastUserupdate = Def(cmd.ExecuteScalar(), EarliestPossibleCalcDate);
                end = Tmax(end, lastUserupdate);

                DateTime lasteventChange = EventLoaderServer.GetLastModifiedEventDate(_sqlc, ix_driver, to_stamp, maxDay);

                // Changed events push end ten days past the date of the last changed event.
                lasteventChange = lasteventChange.AddDays(10); // Да, эта формула работает, но эт быстренько

                end = Tmax(end, dbtz.UtcToTz(lasteventChange).Date.AddDays(1));

                //begin: Fix for when you have week rules and pushing current date
                DateTime entryToggleState = timadr.GetFirstKnownStampToggleState(dbtz.TzIndex, ix_driver, to_stamp, start_event, lasteventChange, lastEventDate);
                end = Tmax(end, entryToggleState);
                // The weekly rounding applies only when something raised end, and each step stops
                // at maxDay. Example: Wednesday 2024-05-08 becomes Monday 05-13, a Monday 05-06
                // also becomes 05-13, and a Sunday moves one day.
                if ( end > EarliestPossibleCalcDate )
                {
                    while  ( end < maxDay && end.DayOfWeek != System.DayOfWeek.Sunday ) { end = end.AddDays(1); }
                    if (end < maxDay) { end = end.AddDays(1); }
                }
                //end of fix
            }

            if (basedataChanged)
            {
                end = saldo_end; // recompute also outside the calculation period
            }
            else
            {
                end = Tmin(end, saldo_end);
            }
            // end is never below start - 1; at start - 1 the caller sees start_load after end and
            // skips the driver.
            end = Tmax(end, start.AddDays(-1));
            // One hour before maxDay, truncated to a date: maxDay 2025-08-10 14:00 gives
            // 2025-08-10, and 2025-08-10 00:00 gives 2025-08-09.
            end = Tmin(end, maxDay.AddHours(-1)).Date;

            endCalculate = end.AddDays(1);

        }

        /// <summary>
        /// When the lock returns null or a stamp that Compare finds equal to a fresh eight-byte
        /// array, the highest to_stamp among the driver's stored rows is taken and written to the
        /// lock; otherwise the lock's current stamp is read again.
        /// </summary>
        private byte[] RefreshDBStamp(byte[] to_stamp, DataSet drvDayActivitiesDataSet)
        {
            if (to_stamp == null || Compare(to_stamp, new byte[8]) == 0)
            {
                to_stamp = Def(drvDayActivitiesDataSet.Tables[0].Rows[0]["to_stamp"], new byte[8]);
                _locker.SetToStamp(to_stamp);
            }
            else
                to_stamp = _locker.GetCurrentToStamp(); // Check new value ( last db update time unchanged because last access not optimistic)

            return to_stamp;
        }

        /// <summary>
        /// Reads the driver's highest stored to_stamp and latest day; lastUpdate defaults to
        /// EarliestPossibleCalcDate when there are no rows. lastValidUpdate becomes the day before
        /// the earliest stored day that lacks the CalcStop bit and has a to_stamp at or above
        /// _vuStampToSkip, e.g. 2024-02-10 gives 2024-02-09. The DataSet is returned for
        /// RefreshDBStamp.
        /// </summary>
        private DataSet LastUpdateValues(DBTimeZone dbtz, long ix_driver, out DateTime lastUpdate, out DateTime lastValidUpdate)
        {
            SqlDataAdapter sqlda = new SqlDataAdapter(String.Format(@"select 
				max(to_stamp) as to_stamp, max(day_date) last 
				from t_driver_day_activities where  driverid = {0} and timezone = {1} 
				",
                ix_driver, dbtz.TzIndex, ActionInfoFlag.CalcStop.ToString("d")),
                _sqlc);
            DataSet drnulll = new DataSet();
            sqlda.Fill(drnulll);
            lastUpdate = Def(drnulll.Tables[0].Rows[0]["last"], EarliestPossibleCalcDate);
            SqlCommand cmd = new SqlCommand(String.Format(@"
				select min(day_date) from t_driver_day_activities where  driverid = {0} and timezone = {1}  
				and flag_info & {2} = 0 and to_stamp >= @stamp
				", ix_driver, dbtz.TzIndex, ActionInfoFlag.CalcStop.ToString("d")), _sqlc);
            cmd.CommandTimeout = 300;
            cmd.Parameters.AddWithValue("@stamp", _vuStampToSkip);
            // With no such day, the default of lastUpdate + 1 minus one day below leaves
            // lastValidUpdate equal to lastUpdate.
            lastValidUpdate = Def(cmd.ExecuteScalar(), lastUpdate.AddDays(1));
            lastValidUpdate = lastValidUpdate.AddDays(-1);
            return drnulll;
        }

        private void WriteDebugInfo(long ix_driver, DateTime start, DateTime end, DateTime end_propagate, DateTime end_delete, DateTime start_delete_after)
        {
            string dbg = "  ** Driver_day_activity propagate loop for Driver " + ix_driver.ToString();
            if (end >= start) dbg += " refresh from " + start.ToShortDateString() + " to " + end.ToShortDateString();
            if (end_propagate > end) dbg += " propagate from " + end.ToShortDateString() + " upto " + end_propagate.ToShortDateString();
            if (end_delete > start_delete_after) dbg += " delete after " + start_delete_after.ToShortDateString() + " upto " + end_delete.ToShortDateString();
            WriteLineDebug(dbg);
        }
        /// <summary>
        /// Raises the start computed by GetLatestStartCalcDate (passed as minStartDate) to the
        /// initialisation boundaries and returns it. It also yields the clear range for SaveChanges
        /// and the day initialisations from the earlier of both starts up to endCalculate, which
        /// here is still the pass's first end.
        /// </summary>
        private DateTime GetEarliestStartCalcDate(DBTimeZone dbtz, long ix_driver, DateTime law_start, DateTime saldo_start, byte[] to_stamp, DateTime minValid, DateTime minStartDate, DateTime endCalculate, out DateTime clearSaldoEnd, out DateTime clearSaldoStart, out List<DriverDayActivitiesInit> activityInits) {

			// start becomes law_start, or saldo_start when that is earlier, never before minValid;
			// e.g. law_start 2023-01-01 with saldo_start 2023-03-01 gives 2023-01-01, and with
			// saldo_start 2022-10-01 gives 2022-10-01.
			DateTime start = Tmax(law_start, minValid); // to read the supplements from this day back to date law_start
            start = Tmin(start, saldo_start);
            start = Tmax(start, minValid).Date;
            // Without a start-date change the clear range is empty, its ends being equal or
            // reversed; a driver start-date change widens it back to minValid, e.g.
            // 1999-12-31..2023-01-01.
            clearSaldoEnd = start;
            clearSaldoStart = law_start;
            if (HasDriverStartDateChanged(ix_driver, to_stamp))
            {
                clearSaldoStart = minValid; // because if a user changes startdate, saldo needs to be rebuild from the correct init date when it's set in the future
                minStartDate = start;
            }

            // А это инициализация дня 
            activityInits = DriverDayActivitiesInitLoaderClr.Read(_sqlc, ix_driver, Tmin(minStartDate, clearSaldoStart), endCalculate, dbtz.TzIndex);

            // The latest vehicle-driver initialisation moves both the calculation start and the
            // clear start forward to its day, so days before it are not recalculated.
            var lstdayinit = activityInits.FindLast(
                        delegate(DriverDayActivitiesInit t) {
                            return t.InitType == ActionInitTypes.FromVehicleDriver;
                        }
                    );


            if (lstdayinit != null)
            {

                start = Tmax(start, lstdayinit.Day_date);
                clearSaldoStart = Tmax(clearSaldoStart, lstdayinit.Day_date);
            }
            // The result is never earlier than the incoming start; e.g. an incoming 2023-06-05
            // with start 2023-01-01 gives 2023-06-05.
            minStartDate = Tmax(minStartDate, start);


            return minStartDate;
        }

        /// <summary>
        /// Finds the earliest day whose stored result may be stale. start is lowered to the day
        /// after lastValidUpdate, to the last computed card download when a newer card was loaded,
        /// to the day before the earliest user supplement changed since to_stamp, before the oldest
        /// modified event, to base-data changes after d_stamp, to the first rule-relevant
        /// modification and to tariff history changes. lastValidUpdate is lowered in step,
        /// basedataChanged is set, and the pass's DriverActivity and TimaDriverRoules are created.
        /// </summary>
        private void GetLatestStartCalcDate(DBTimeZone dbtz, long ix_driver, byte[] d_stamp, ref DateTime law_start, ref DateTime saldo_start, int tariffmodelid,
            byte[] to_stamp, DateTime lastCardDownload, ref DateTime maxDay, ref DateTime start, ref DateTime lastValidUpdate, ref bool basedataChanged, out DriverActivity driverActivity, out DateTime start_event,
            out TimaDriverRoules timadr) {
            // Determine recalculation start
            // obtain latest datetime usable for calculation - law_start minimum date
            if (dbtz.Upto.Date.AddDays(-1) < maxDay) maxDay = dbtz.Upto.Date.AddDays(-1);
            saldo_start = saldo_start.Date;
            // A saldo start at or before EarliestPossibleCalcDate counts as none; MaxValue keeps
            // every later reset and opening-balance check for it false.
            if (saldo_start <= EarliestPossibleCalcDate) saldo_start = DateTime.MaxValue;
            law_start = law_start.Date;
            if (lastValidUpdate > EarliestPossibleCalcDate) start = Tmin(start, lastValidUpdate.AddDays(1));
            DateTime? cardDownloadLast;
            // 22ba generic adjustments to check if computation is needed 
            cardDownloadLast = EventLoaderServer.GetLastComputedCardDownloadDate(_sqlc, ix_driver);
            // Only a card download newer than the last computed one moves the start back to that
            // computed download.
            if (cardDownloadLast.HasValue && cardDownloadLast.Value < lastCardDownload)
                start = Tmin(start, cardDownloadLast.Value);// 209bb 213do Daswird nur gesetzt wenn eine neue Karte geladen wurde, aber nicht wenn nur das Datum geändert wird.

            SqlCommand userupdatecmd = new SqlCommand(string.Format(@"select min(date_d) from t_driver_supplement where ix_driver = {0} and is_system_entry = 0 and stamp > @stamp", ix_driver), _sqlc);
            userupdatecmd.CommandTimeout = 300;
            userupdatecmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = to_stamp;
            DateTime lastUserupdate = Def(userupdatecmd.ExecuteScalar(), DateTime.MaxValue);
            // A user supplement changed since to_stamp recalculates from the day before its date;
            // with none, the MaxValue default leaves start as it is.
            start = Tmin(start, lastUserupdate.AddDays(-1));

            driverActivity = new DriverActivity(_sqlc, dbtz, _vuStampToSkip);

            //207 Updates when a new driver_state entry is created or when a entry is tagged as activity
            if (_mirrorFromVehicle)
            {
                // With mirroring any modified event counts; without it, non-vehicle events are
                // checked first, and if none is found before maxDay, events after the last card
                // download.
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
            //207 end

            if (start_event < maxDay)
            {
                // The start moves back to the event preceding the changed one, then one more local
                // day, so the day before that event is recomputed too.
                var lastDate = EventLoaderServer.GetLastEventDate( _sqlc, ix_driver, EarliestPossibleCalcDate, start_event.AddMinutes(-1) );
                if (lastDate > EarliestPossibleCalcDate) start_event = lastDate;
                start = Tmin(start, dbtz.UtcToTz(start_event).AddDays(-1)); 
            }
            start = start.Date;


            // 22bk force update if any change to the base data has happend when user changes cardtype or selects a new tariff model
            if (Compare(d_stamp, to_stamp) > 0)
            {
                // This query runs only when the driver's stamp d_stamp is newer than the last
                // update stamp, which Compare decides by treating both as unsigned big-endian
                // numbers.
                SqlCommand startdatecmd = new SqlCommand(string.Format(@"select min(affectedfrom) from t_drivers_to_update where ix_driver = @ix_driver and stamp > @stamp"), _sqlc);
                startdatecmd.CommandTimeout = 300;
                startdatecmd.Parameters.AddWithValue("@ix_driver", ix_driver);
                startdatecmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = to_stamp;
                object basedatachanged = startdatecmd.ExecuteScalar();
                DateTime d = Def(basedatachanged, DateTime.MaxValue.Date);
                // basedataChanged is true when any pending entry exists; the start moves to its
                // affectedfrom date, but not before law_start.
                basedataChanged = d < DateTime.MaxValue.Date;
                DateTime t = Tmax(d, law_start);
                lastValidUpdate = Tmin(lastValidUpdate, t);
                start = Tmin(start, t);
            }

            timadr = new TimaDriverRoules(_sqlc, ix_driver); // 347cg

            // When got a valid stamp from the lock then change after the last update
            if (start > law_start || lastValidUpdate > law_start)
            {
                // find first stamp for any activity with user or jde tagged entry after law start
                // when a JDE entry is added at the start of a driver week
                // this will detect the changed date and force a recalculation from 2 weeks after prior the JDE entry

                DateTime startDate = timadr.FindFirstModifiedDate(to_stamp);
                lastValidUpdate = Tmin(lastValidUpdate, startDate);
                start = Tmin(start, dbtz.UtcToTz(startDate).AddDays(-1));
            }
            if (start > law_start || lastValidUpdate > law_start)
            {
                // Find first register date on any changed tariff model used by this driver, after law start date.
                // Only used when nominal pauses are calculating (for selected TPAS type) 
                // last valid update = first unsyncronized day since last update
                // start = next day with resyncronisation potential
                // 22dd Refresh on any change to selected used tariff model
                userupdatecmd = new SqlCommand(string.Format(@"select min(affectedfrom) from t_tariff_history where tariffmodelid = {0} and stamp > @stamp", tariffmodelid, to_stamp), _sqlc);
                userupdatecmd.CommandTimeout = 300;
                userupdatecmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = to_stamp;
                DateTime lastTariffChange = Def(userupdatecmd.ExecuteScalar(), DateTime.MaxValue.Date);
                // A tariff change before start is replaced by the first event after it, and
                // converted to a local date when that event lies before maxDay.
                if (lastTariffChange < start)
                {
                    lastTariffChange = EventLoaderServer.GetFirstEventAfterDate(_sqlc, ix_driver, lastTariffChange);
                    if (lastTariffChange < maxDay)
                    {
                        lastTariffChange = dbtz.UtcToTz(lastTariffChange).Date;
                    }
                }
                lastValidUpdate = Tmin(lastValidUpdate, lastTariffChange);
                start = Tmin(start, lastTariffChange); //first day that can be reprocessed from lasreg version
            }
            // Never before EarliestPossibleCalcDate; a start that nothing lowered stays at
            // MaxValue's date and later cancels the driver.
            start = Tmax(start, EarliestPossibleCalcDate).Date;

        }

        private void WriteDebugInfo(long ix_driver, DateTime start, DateTime end, DateTime end_propagate, DateTime end_delete, DateTime clearSaldoEnd, DateTime clearSaldoStart, DateTime start_delete_after)
        {
            string dbg = " *** Driver_day_activity load for Driver " + ix_driver.ToString();
            if (clearSaldoEnd > clearSaldoStart) dbg += " clear saldo from " + clearSaldoStart.ToShortDateString() + " to " + clearSaldoEnd.ToShortDateString();
            if (end >= start) dbg += " calculate from " + start.ToShortDateString() + " to " + end.ToShortDateString();
            if (end_propagate > end) dbg += " propagate from " + end.ToShortDateString() + " upto " + end_propagate.ToShortDateString();
            if (end_delete > start_delete_after) dbg += " delete after " + start_delete_after.ToShortDateString() + " upto " + end_delete.ToShortDateString();
            WriteLineDebug(dbg);
        }
        /// <summary>
        /// Tries up to 7200 times: each try asks the lock with 30, confirms it with CheckLock, and
        /// otherwise reports progress and waits 500 ms. A confirmed lock returns at once; after the
        /// last try an ApplicationException carrying the collected log lines is thrown.
        /// </summary>
        private void GetLock(long ix_driver, byte[] to_stamp)
        {
            DebugInfo("Locking start");

            System.Collections.Generic.List<string> locklog = new System.Collections.Generic.List<string>();
            string sdle = String.Format("GetLock for Driver:{0} Thread: {1}", ix_driver, Thread.CurrentThread.ManagedThreadId );
            locklog.Add( DateTime.Now.ToString("HH:mm:ss.fff") + " " + sdle );
            DebugInfo(sdle);
            sdle = String.Format("Last update was up to Stamp: {0}", to_stamp == null?"-": BitConverter.ToString(to_stamp) );
            locklog.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " " + sdle);
            DebugInfo(sdle);



            bool lockSet = false;
            int i;

            // This function mostly returns before loop terminates, except on error
            sdle = String.Format("GetLockLoop start", DateTime.Now );
            locklog.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " " + sdle);
            DebugInfo(sdle);

            for (i = 0; i < 7200; i++)
            {
                if (_locker.GetLock(30))
                {
                    lockSet = true;
                    sdle = String.Format("GotLock at loop: {0}", i);
                    locklog.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " " + sdle);
                    DebugInfo(sdle);

                    // A lock obtained but not confirmed counts as lost, and the loop goes on
                    // trying.
                    if (_locker.CheckLock())
                    {
                        break; // The lock is correctly set, get out of loop
                    }
					sdle = String.Format("Lost lock (concurrent request was faster), continue trying");
					locklog.Add(DateTime.Now.ToString("HH:mm:ss.fff") + " " + sdle);
					DebugInfo(sdle);
					lockSet = false;
                }

                // Lock progress is sent on every failed try, without the throttle used for day
                // progress.
                SendUpdateInfoLockProgress(_locker.GetLockProgress()); // elapsed time only for long queues

                Thread.Sleep(500);

            }
            if (!lockSet)
            { // No exit condition (break) has been met
                string sde = String.Format("Update failed, Could not get the lock after {0} tries ", i);
                DebugInfo(sde);
                foreach (string locklogline in locklog)
                {
                    sde += Environment.NewLine + locklogline;
                }
                throw new System.ApplicationException(sde);
            }
            DebugInfo(String.Format("\n{0} GetLock success", DateTime.Now));
        }

        /// <summary>
        /// True when t_drivers_to_update holds an entry for the driver that is newer than to_stamp
        /// and has the DriverBecomesActive bit set in flag_reason.
        /// </summary>
        private bool HasDriverStartDateChanged(long ix_driver, byte[] to_stamp) {

            SqlCommand cmd = new SqlCommand(@"
                select case when exists(
                    select 1 from t_drivers_to_update where ix_driver = @ix_driver and stamp > @stamp and(flag_reason & @reason) > 0
                    ) then 1 else 0 end
                ", _sqlc);
            cmd.CommandTimeout = 300;
            cmd.Parameters.AddWithValue("@ix_driver", ix_driver);
            cmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = to_stamp;
            cmd.Parameters.AddWithValue("@reason", (int)SaldoUpdateStimulus.DriverBecomesActive);
            return ((int)cmd.ExecuteScalar() > 0);
        }
        /// <summary>
        /// Zeroes all saldo and cumulative columns, including s_distance, of the driver's days
        /// from..upto inclusive in one timezone; daily values and weekly allowances are untouched.
        /// Returns the affected row count, or 0 without a query when from is not before upto.
        /// </summary>
        private int ClearSaldoFromTo(long ix_driver, DateTime from, DateTime upto, int timezone, SqlTransaction tran) {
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
            ", _sqlc, tran)) {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@ix_driver", ix_driver);
                cmd.Parameters.AddWithValue("@from", from);
                cmd.Parameters.AddWithValue("@upto", upto);
                cmd.Parameters.AddWithValue("@timezone", timezone);
                return cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Deletes the driver's days from..upto inclusive in one timezone; equal bounds delete that
        /// single day, reversed bounds delete nothing and return 0.
        /// </summary>
        private int DeleteFromTo(long ix_driver, DateTime from, DateTime upto, int timezone, SqlTransaction tran) {
            if (from > upto) return 0;
            using (SqlCommand cmd = new SqlCommand(@"
				delete from a
                from t_driver_day_activities a
                where a.driverid = @ix_driver
                and a.day_date >= @from
                and a.day_date <= @upto
                and a.timezone = @timezone
            ", _sqlc, tran)) {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@ix_driver", ix_driver);
                cmd.Parameters.AddWithValue("@from", from);
                cmd.Parameters.AddWithValue("@upto", upto);
                cmd.Parameters.AddWithValue("@timezone", timezone);





                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reloads the tariffs only when nothing is cached yet or the model id differs from the
        /// cached one.
        /// </summary>
        private void LoadTariffs(int tariffmodelid)
        {
            if (_listTariffModelTariffs == null || _currentTariffModelId != tariffmodelid)
            {
                _listTariffModelTariffs =
                    TariffLoader.GetTariffsFromModelId(tariffmodelid, _sqlc);
                _currentTariffModelId = tariffmodelid;
            }
        }

        // Build Shift Items at the end of the Drivers Save Transaction
        private void BuildShiftItems( DateTime start, DateTime end, DateTime saldoStart, DBTimeZone dbtz, long driver, DateTime lastCardDownload, 
			out Driver_day_activity_detailsTbl activities, 
			out ShiftPeriodes shiftPeriodes) {
            // Both outputs stay null when there is no timezone or the range is reversed.
            activities = null;
            shiftPeriodes = null;
            if (dbtz == null || start > end) { return; }




            // Determine recalculation start
            if (start < (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue.AddDays(45)) { start = (DateTime)System.Data.SqlTypes.SqlDateTime.MinValue.AddDays(45); }
            // start and end have been clamped into the SqlDateTime range with margins of 45 and 7
            // days before the windows are derived.
            if (end > (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue.AddDays(-7)) { end = (DateTime)System.Data.SqlTypes.SqlDateTime.MaxValue.AddDays(-7); }
            // The rest and shift windows widen to the rest periods and shifts that span start and
            // end; where none is found, 22 days on each side are used, with the rest fallbacks
            // converted to UTC and the shift fallbacks kept local.
            DateTime getRestPeriod = DriverRestTimeLoader.GetStartOfRestSpanningDate(_sqlc, driver, start) ?? dbtz.TzToUtc(start.AddDays(-22));
            DateTime getEndPeriod = DriverRestTimeLoader.GetEndOfRestSpanningDate(_sqlc, driver, end) ?? dbtz.TzToUtc(end.AddDays(22));
            DateTime getShift = DriverDayShiftItemLoader.GetStartOfShiftSpanningDate(_sqlc, dbtz, driver, start) ?? start.AddDays(-22);
            DateTime getEndShift = DriverDayShiftItemLoader.GetEndOfShiftSpanningDate(_sqlc, dbtz, driver, end) ?? end.AddDays(22);

            DateTime loadStartPeriode = (getRestPeriod < getShift) ? getRestPeriod : getShift;
            DateTime loadEndPeriode = (getEndPeriod > getEndShift) ? getEndPeriod : getEndShift;


            // Events and activities are loaded from 22 days before to 3 days after the combined
            // window.
            var loadStart = loadStartPeriode.AddDays(-22);
            var loadEnd = loadEndPeriode.AddDays(3);

            // When mirroring is inhibited, events are bounded by the last card download.
            List<DradeVik.Tplus.Entities.Event> events = EventLoaderServer.LoadDriverEvents(_sqlc, driver, loadStart, loadEnd, 
                (_mirrorFromVehicle == false) ? (DateTime?)lastCardDownload : null, _vuStampToSkip);
            activities = new Driver_day_activity_detailsTbl(_sqlc, driver, loadStart.Date, loadEnd, dbtz.TzIndex);

            GaltaFen.DataContract.TachoGroups.NationNumeric nation = GetDriverCountry( _sqlc, driver );
            shiftPeriodes = new ShiftPeriodes(events, driver, saldoStart, nation);
            // True when an out-of-scope start exists from the shift preload point before loadStart
            // on.
            bool useOutOfScope = EventLoaderServer.GetOutOfScopeStart(_sqlc, driver, ShiftPeriodes.ShiftPreloadBack(loadStart)) != null;

            shiftPeriodes.Calculate(loadStartPeriode, loadEndPeriode, dbtz, driver, activities, useOutOfScope);

            // Stored rest times, shift items and shift corrections are each replaced over their
            // own window with the calculated results.
            DriverRestTimeLoader.Replace(_sqlc, driver, shiftPeriodes.DriverRestTimes, getRestPeriod, getEndPeriod);
            DriverDayShiftItemLoader.Replace(_sqlc, dbtz, driver, getShift, getEndShift, shiftPeriodes.ShiftItems);
			DriverDayShiftCorrectionLoader.Replace(_sqlc, dbtz, driver, getShift.Date, getEndShift, shiftPeriodes.ShiftDaySplits, saldoStart);

		}

        /// <summary>
        /// Returns the driver's establishment country, else the group's default for drivers, else
        /// the nation given by the first character of the identification with the latest validuntil
        /// (skipping those starting with TACHO or TIME), else UNK. Only the first row of the
        /// ordered result is read.
        /// </summary>
        public static GaltaFen.DataContract.TachoGroups.NationNumeric GetDriverCountry( SqlConnection conn, long driverId ) {

            string sql = @"
                SELECT top 1 ids.ix_identification AS id_card
                    , coalesce(drv.country_establishment, grp.country_establishment_drivers) as country_establishment
                FROM t_drivers drv 
                LEFT JOIN t_actuators_ids ids ON ids.actuator = ix_driver 
					                 AND ids.ix_identification NOT LIKE 'TACHO%' AND ids.ix_identification NOT LIKE 'TIME%' 
                LEFT JOIN t_groups grp ON grp.ix_group = drv.groupid

                WHERE ix_driver = @driverid
                ORDER BY ids.validuntil DESC

			";


            GaltaFen.DataContract.TachoGroups.NationNumeric driverCountry = GaltaFen.DataContract.TachoGroups.NationNumeric.UNK;
            using (SqlCommand cmdFindDriverAndGetStampsAndCountries = new SqlCommand(sql, conn))
            {
                cmdFindDriverAndGetStampsAndCountries.Parameters.AddWithValue("@driverid", driverId);
                using (SqlDataReader driverReader = cmdFindDriverAndGetStampsAndCountries.ExecuteReader())
                {
                    if (driverReader.Read())
                    {

                        var nation = SqlReaderUtils.GetNullableFieldValue(driverReader, "country_establishment", driverReader.GetByte);
                        if (nation == null) {
                            string cid = SqlReaderUtils.GetFieldValue(driverReader, "id_card", driverReader.GetString);
                            // The character's numeric value is cast to the enum, and only for
                            // identifications longer than one character.
                            if (cid?.Length > 1) driverCountry = (GaltaFen.DataContract.TachoGroups.NationNumeric)cid[0];
                        } else
                            driverCountry = (GaltaFen.DataContract.TachoGroups.NationNumeric)nation;
                    }
                    driverReader.Close();
                }
            }
            return driverCountry;
        }

        /// <summary>
        /// Returns def for null or DBNull, as ExecuteScalar gives for min or max over no rows;
        /// otherwise it unboxes to T, which throws when the stored type differs.
        /// </summary>
        private T Def<T>(object val, T def)
        {
            if (val == null || val.GetType() == typeof(DBNull))
                return def;
            return (T)val;
        }

        private DateTime Tmin(DateTime a, DateTime b)
        {
            if (a < b)
                return a;
            return b;
        }
        private DateTime Tmax(DateTime a, DateTime b)
        {
            if (a > b)
                return a;
            return b;
        }

        /// <summary>
        /// Compares two byte arrays as unsigned big-endian numbers of any length: extra leading
        /// bytes decide only if non-zero, then equal-length tails are compared byte by byte.
        /// Example: {0,1,2} against {1,3} skips the leading 0, finds 1 = 1 and then 2 &lt; 3, and
        /// returns -1.
        /// </summary>
        private int Compare(byte[] a, byte[] b)
        {
            int ai = 0, bi = 0;
            // Vergleiche i = 0 .. a.lenth - b.lenth mit 0, dann ai=i+1 respektiv ai = 0
            int l = a.Length - b.Length;
            for (; ai < l; ai++)
                if (a[ai] > 0) return 1;
            for (; bi < -l; bi++)
                if (b[bi] > 0) return -1;
            // ai zeigt jetzt auf gleich lange Strings

            while (ai < a.Length)
            {
                if (a[ai] > b[bi]) return 1;
                if (a[ai] < b[bi]) return -1;
                ai++;
                bi++;
            }
            return 0;
        }

        private long StampToLong(object dbStamp, long def)
        {
            if (dbStamp.GetType() != typeof(byte[]))
                return def;
            byte[] b = (byte[])dbStamp;
            return ((long)b[0]) << 56 | ((long)b[1]) << 48 | ((long)b[2]) << 40 | ((long)b[3]) << 32 | ((long)b[4]) << 24 | ((long)b[5]) << 16 | ((long)b[6]) << 8 | ((long)b[7]);
        }
        private byte[] LongToStamp(long stamp)
        {
            return new byte[]{    (byte)(stamp>>56),  (byte)(stamp>>48),  (byte)(stamp>>40),  (byte)(stamp>>32), 
                        (byte)(stamp>>24), (byte)(stamp>>16), (byte)(stamp>>8), (byte)(stamp) };
        }
    }
}
