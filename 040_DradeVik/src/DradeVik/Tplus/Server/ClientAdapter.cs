/*
 * Refreshes and reads per-driver daily activity balances in SQL Server, trying a server-side
 * stored procedure first and computing them locally through DriverSaldo when that fails. Each
 * public static method creates a short-lived instance inside a using block. The constructor
 * subscribes to the connection's info messages, so progress text reaches the caller's UpdateInfo
 * callback and server errors are sorted into retry, abort or not-registered flags on the instance.
 * The update methods run the procedure up to twice, then act on those flags, and Dispose removes
 * the subscription. The read methods first run an update and then query the day views filtered by
 * a time zone index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Microsoft.SqlServer.Server;
using DradeVik.Tplus.Data;



using System.Diagnostics;
using System.Threading.Tasks;

using Tplus.Server.DbMaintenance;

using GaltaFen.DataContract.Enums;

namespace DradeVik.Tplus.Server
{
    public class ClientAdapter : IDisposable
    {
        /// <summary>
        /// When true, the server procedure is skipped and the balance is computed locally from the
        /// start, because each update method seeds _storedProcNotFound from this value.
        /// </summary>
        public bool LocalCompute { get; private set; }

        /// <summary>
        /// Chooses the view RetrieveDriverActivities reads. Any value other than the two shift
        /// members, combinations included, falls back to the 24-hour view.
        /// </summary>
        [Flags]
		public enum SourceSelector : int
		{
			Day24h = 0,
			ShiftPreDate = 1,
			ShiftPostDate = 2
		}
		
        /// <summary>
        /// Caller's progress callback. It receives the message text and may set the abort flag by
        /// reference; when it is null, no progress is reported.
        /// </summary>
        UpdateInfo _infoHandler;
        SqlConnection _sqlc;
        /// <summary>
        /// The command currently running. OnInfoMessage reports progress only after an update
        /// method has set this, and it is the command cancelled on a user abort.
        /// </summary>
        SqlCommand _cmd;
        /// <summary>
        /// Set when the procedure is not registered, or when its last try failed with a retryable
        /// error. It sends the update to the local DriverSaldo computation.
        /// </summary>
        bool _storedProcNotFound;
		TplusServerDllVersion _tplusServerDllVersion;

        Stopwatch stp = new Stopwatch();

        bool _userAbort;

        /// <summary>
        /// Set by SqlErrorHandler. A _retryError makes the loop try the procedure again, and an
        /// _abortError makes it throw. The abort error is cleared once per update, the retry error
        /// before each attempt.
        /// </summary>
        SqlError _retryError,_abortError;

        #region Constructor - Destructor
        /// <summary>
        /// Private, so only the static methods below create instances, each inside a using block.
        /// Setting FireInfoMessageEventOnUserErrors delivers lower-severity errors to InfoMessage
        /// instead of raising SqlException, so SqlErrorHandler sees server errors on both paths.
        /// The supported server DLL version is read once here; a zero triggers legacy time zone
        /// setup before each update.
        /// </summary>
        ClientAdapter(SqlConnection sqlc, UpdateInfo infoHandler, bool localCompute = false)
        {
            _infoHandler = infoHandler;
            _sqlc = sqlc;
            _sqlc.InfoMessage += OnInfoMessage;
            _sqlc.FireInfoMessageEventOnUserErrors = true;
            _tplusServerDllVersion = global::Tplus.Server.DbMaintenance.ClrAssemblies.GetTplusServerDllVersionSupportedInSqlServer(sqlc);
            LocalCompute = localCompute;
        }

        /// <summary>
        /// Undoes the constructor's subscription, so errors raise exceptions again and later
        /// traffic is no longer sorted into the flags. Dispose calls it again after a local
        /// fallback, which is harmless because removing a handler that is no longer attached does
        /// nothing.
        /// </summary>
        void StopClrMonitor()
        {
            _sqlc.InfoMessage -= OnInfoMessage;
            _sqlc.FireInfoMessageEventOnUserErrors = false;
        }

        #endregion

        #region Monitor Server's info event
        /// <summary>
        /// Every error in the batch is classified, but only the last informational text is passed
        /// on. If the callback sets _userAbort, the running command is cancelled and the connection
        /// is closed and reopened so it can be used again. The update loop then stops retrying and
        /// reports 0.
        /// </summary>
        void OnInfoMessage(object sender, SqlInfoMessageEventArgs args)
        {
            stp.Restart();

            string msg = null;
            foreach (SqlError err in args.Errors)
            {
                string txt = SqlErrorHandler(err);
                if (txt != null)
                    msg = txt;
            }
            if (msg != null && _cmd != null && _infoHandler != null)
            {
                _infoHandler(msg, ref _userAbort);
                if (_userAbort)
                {
                    _cmd.Cancel();
                    _sqlc.Close();
                    _sqlc.Open();
                }
            }
            stp.Restart();
        }

        /// <summary>
        /// Classifies one server error by severity class and returns its text only when it is
        /// informational, below 10. The not-registered check comes before the retry range, so class
        /// 16 errors 2812 and 6263 switch to local computation instead of being retried. Classes
        /// 13, 16 to 22 and 24 are retried, and any other class above 10 aborts. A class of exactly
        /// 10 matches no branch, so it is neither returned nor recorded.
        /// </summary>
        string SqlErrorHandler(SqlError err)
        {
            string msg = null;
            if (err.Class < 10)
                msg = err.Message;
            else if (err.Class == 16 && (err.Number == 2812 || err.Number == 6263))
            {
                // CLR object not registered
                _storedProcNotFound = true;
            }
            else if (err.Class == 13 || (err.Class >= 16 && err.Class <= 22) || err.Class == 24)
            {
                _retryError = err;
            }
            else if (err.Class > 10)
            {
                _abortError = err;
            }
            return msg;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Only detaches the info message handler; the connection belongs to the caller and stays
        /// open.
        /// </summary>
        public void Dispose()
        {
            StopClrMonitor();
        }
        #endregion

        #region Public static methods

        /// <summary>
        /// Counts rows in the day status table for this driver and time zone whose updated time is
        /// later than the given one; true means at least one exists. db is placed verbatim in front
        /// of the table name. The values themselves go in as command parameters.
        /// </summary>
        public static bool HasDayActivityInfo(SqlConnection sqlc, string db, long actuator, DateTime updated, string timeZoneInfoId, bool isUtcTimeZone )
        {
            int tz = RetreiveTimeZoneIndex(sqlc, timeZoneInfoId, isUtcTimeZone);
            SqlCommand cmd = new SqlCommand(string.Format(@"
				select count(*) from {0}t_driver_day_activity_status where id_driver = @actuator and timezone = @timezone and updated > @edatetime
				", db, actuator, tz, updated.ToString("s")),sqlc);
			cmd.CommandTimeout = 300;
            cmd.Parameters.AddWithValue("@actuator",actuator);
            cmd.Parameters.AddWithValue("@edatetime",updated);
            cmd.Parameters.AddWithValue("@timezone",tz);
            return ((int)cmd.ExecuteScalar() > 0);

        }

        public static void DBUpdate_2_17_05(SqlCommand sqlCmd)
        {
            DriverSaldo.DBUpdate_2_17_05(sqlCmd);
        }

        /// <summary>
        /// Refreshes the listed drivers' balances first and returns null if that update reports a
        /// negative result. The second condition has no leading where and carries its own time zone
        /// index, because Driver_day_activitiesTbl receives it as it is. With toDay the day range
        /// is inclusive at both ends; without it only fromDay matches, with both days written as
        /// yyyyMMdd strings.
        /// </summary>
        public static Driver_day_activitiesTbl GetDBDriverSaldoTima(SqlConnection sqlc, IEnumerable<long> driverIds, DateTime fromDay, DateTime? toDay,UpdateInfo infoHandler, string timeZoneInfoId, bool isUtcTimeZone)
        {
            string driverids = string.Join(",", driverIds);
            string cond = "where link_access = -1 and ix_user = 0 and ix_driver in (" + driverids + ")";
            if (UpdateDBDriverSaldo(sqlc, cond, infoHandler, isUtcTimeZone, timeZoneInfoId) < 0)
                return null;
            string dayCond;
            if (toDay.HasValue)
                dayCond = string.Format(" day_date >= N'{0:yyyyMMdd}' and day_date <= N'{1:yyyyMMdd}'", fromDay, toDay.Value);
            else
                dayCond = string.Format(" day_date = N'{0:yyyyMMdd}' ", fromDay);
            cond = string.Format(@" timezone = {0}
                and driverid in ({1}) and {2}", RetreiveTimeZoneIndex(sqlc, timeZoneInfoId, isUtcTimeZone), driverids, dayCond);
            var ret = new Driver_day_activitiesTbl(sqlc, cond);
            return ret;
        }

        /// <summary>
        /// Single-driver, single-day form of the list overload; it returns null when the refresh
        /// fails.
        /// </summary>
        public static Driver_day_activitieRow GetDBDriverSaldoTima(SqlConnection sqlc, long ix_driver, DateTime day,UpdateInfo infoHandler, string timeZoneInfoId, bool isUtcTimeZone)
        {
            var t = GetDBDriverSaldoTima(sqlc, new[] { ix_driver }, day, null, infoHandler, timeZoneInfoId, isUtcTimeZone);
            return t?.GetFirstItem();
        }

        /// <summary>
        /// Refreshes the drivers' balances, then reads their rows for the given user from the view
        /// selected by source. The condition starts with where because RetrieveDriverActivities
        /// appends its time zone clause with and. It returns null if the refresh reports a negative
        /// result.
        /// </summary>
        public static DataSet GetDBDriverSaldo(SqlConnection sqlc, IEnumerable<long> driverIds, DateTime fromDay, DateTime? toDay, long user,UpdateInfo infoHandler, string timeZoneInfoId, bool isUtcTimeZone,SourceSelector source = SourceSelector.Day24h)
        {
            if (UpdateDBDriverListSaldo(sqlc, driverIds, infoHandler, isUtcTimeZone, timeZoneInfoId) < 0)
                return null;
            string driverids = string.Join(",", driverIds);
            string dayCond;
            if (toDay.HasValue)
                dayCond = string.Format(" day_date >= N'{0:yyyyMMdd}' and day_date <= N'{1:yyyyMMdd}' ", fromDay, toDay.Value);
            else
                dayCond = string.Format(" day_date = N'{0:yyyyMMdd}' ", fromDay);
            string cond = string.Format(" where link_access = -1 and driverid in ({0}) and {1} and ix_user = {2} ", driverids, dayCond, user);
            var ret = RetrieveDriverActivities(sqlc, cond, timeZoneInfoId, isUtcTimeZone, source);
            return ret;
        }

        public static DataSet GetDBDriverSaldo(SqlConnection sqlc, IEnumerable<long> driverIds, DateTime day, long user,UpdateInfo infoHandler, string timeZoneInfoId, bool isUtcTimeZone)
        {
            var ds = GetDBDriverSaldo(sqlc, driverIds, day, null, user, infoHandler, timeZoneInfoId, isUtcTimeZone);
            return ds;
        }

        /// <summary>
        /// Picks the view name from source, appends the time zone index to cond and fills a DataSet
        /// with the view joined to driver tree rows. An empty cond becomes a where clause of its
        /// own, so a non-empty one must already start with where. Rows are ordered by driver name,
        /// built from at most 80 characters each of surname and first name, then by day.
        /// </summary>
        static DataSet RetrieveDriverActivities(SqlConnection sqlc,
            string cond, string timeZoneInfoId = null, bool isUtcTimeZone = false,
            SourceSelector source = SourceSelector.Day24h)
        {
            var visib = "v_driver_day_activities";
            switch (source)
            {
                case SourceSelector.ShiftPreDate:
                    visib = "v_driver_day_activities_predate_shift";
                    break;
                case SourceSelector.ShiftPostDate:
                    visib = "v_driver_day_activities_postdate_shift";
                    break;

            }

            if (string.IsNullOrEmpty(cond))
            {
                cond = "where timezone = " + RetreiveTimeZoneIndex(sqlc, timeZoneInfoId, isUtcTimeZone).ToString();
            }
            else
            {
                cond = cond + " and timezone = " + RetreiveTimeZoneIndex(sqlc, timeZoneInfoId, isUtcTimeZone).ToString();
            }

            SqlDataAdapter adpt = new SqlDataAdapter($@"select 
					substring(d.surname,1,80) + ' ' + substring(d.fname,1,80) as name,
					substring(d.id_personal,1,80) as id_personal,
					d.fullpath,
					d.inh_law,
                    d.id_card,
					a.* 
					from {visib} a 
					inner join v_drivers_tree d on a.driverid = d.ix_driver
                        {cond}
                    order by substring(d.surname,1,80) + ' ' + substring(d.fname,1,80), day_date", sqlc);
            adpt.SelectCommand.CommandTimeout = 600;
            DataSet ds = new DataSet();
            adpt.Fill(ds);
            return ds;

        }


        /// <summary>
        /// Limits the update to ix_user 0 and the listed drivers, then delegates to the string
        /// overload.
        /// </summary>
        public static int UpdateDBDriverListSaldo(SqlConnection sqlc, IEnumerable<long> driverIds,UpdateInfo infoHandler, bool isTimeUtcTimeZone = false, string timeZoneInfoId = null,  bool localCompute = false)
        {
            string driverids = string.Join(",", driverIds);
            return UpdateDBDriverSaldo(sqlc, " where ix_user = 0 and ix_driver in (" + driverids + " ) ", infoHandler, isTimeUtcTimeZone, timeZoneInfoId,  localCompute);
        }

        public static int UpdateDBDriverSaldo(SqlConnection sqlc, long driverId,UpdateInfo infoHandler, bool isTimeUtcTimeZone = false, string timeZoneInfoId = null,  bool localCompute = false)
        {
            return UpdateDBDriverSaldo(sqlc, $" where ix_user = 0 and ix_driver = {driverId} ", infoHandler, isTimeUtcTimeZone, timeZoneInfoId,  localCompute);
        }

        /// <summary>
        /// Runs one update on a fresh adapter over the caller's open connection. With remoteOnly
        /// there is no local fallback, so a procedure that is not registered leaves the result at
        /// -1.
        /// </summary>
        public static int UpdateDBDriverSaldo(SqlConnection sqlc, string cond,UpdateInfo infoHandler, bool isUtcTimeZone, string timeZoneInfoId = null,  bool localCompute = false, bool remoteOnly = false)
        {
            using (var cadapter = new ClientAdapter(sqlc, infoHandler, localCompute))
            {
                return cadapter.UpdateDBDriverSaldo2(cond, remoteOnly, timeZoneInfoId, isUtcTimeZone);
            }
        }

        /// <summary>
        /// Same as the synchronous form, except the adapter is disposed only after the awaited
        /// update completes.
        /// </summary>
        public static async Task<int> UpdateDBDriverSaldoAsync(SqlConnection sqlc, string cond, bool remoteOnly,UpdateInfo infoHandler, bool isUtcTimeZone, string timeZoneInfoId = null,  bool localCompute = false)
        {
            using (var ca = new ClientAdapter(sqlc, infoHandler, localCompute))
            {
                return await ca.UpdateDBDriverSaldo2Async(cond, remoteOnly, timeZoneInfoId, isUtcTimeZone);
            }
        }

        /// <summary>
        /// Runs without a progress callback and tries the server procedure first. With allTimezones
        /// false, the null condition covers every driver in the local time zone.
        /// </summary>
        public static int UpdateDBAllDriverSaldo(SqlConnection sqlc, bool allTimezones = false)
        {
            return UpdateDBAllDriverSaldo(sqlc, null, false, allTimezones);
        }

        public static int UpdateDBAllDriverSaldo(SqlConnection sqlc,UpdateInfo infoHandler, bool localCompute = false, bool allTimezones = false)
        {
            using (var cadapter = new ClientAdapter(sqlc, infoHandler, localCompute))
            {
                if (allTimezones)
                    return cadapter.UpdateDBAllDriverSaldo2();
                else
                    return cadapter.UpdateDBDriverSaldo2(null, false);
            }
        }

        /// <summary>
        /// Builds a DBTimeZone for the id and UTC flag and returns its index, which the queries
        /// compare with their timezone columns.
        /// </summary>
        public static int RetreiveTimeZoneIndex(SqlConnection sqlc, string timeZoneInfoId, bool isUtcTimeZone)
        {
            return new DBTimeZone(sqlc, timeZoneInfoId, isUtcTimeZone).TzIndex;
        }

        #endregion

        #region Private instance methods

        /// <summary>
        /// Returns the procedure's return value, the local computation's result, 0 after a user
        /// abort, or -1 if neither produced a value. The flags are reset first because they persist
        /// on the instance between calls.
        /// </summary>
        int UpdateDBDriverSaldo2(string cond, bool remoteOnly, string timeZoneInfoId = null, bool isUtcTimeZone = false)
        {
            int ret = -1;
            _userAbort = false;
            _storedProcNotFound = this.LocalCompute;
            _abortError = null;

            // A non-empty id is required here, because its length sizes the parameter below.
            if (string.IsNullOrEmpty(timeZoneInfoId))
                timeZoneInfoId = isUtcTimeZone ? DBTimeZone.UtcTimezoneId : DBTimeZone.LocalTimezoneId;

            if (_tplusServerDllVersion == 0)
                // CLR object not registered. Init timezones in database.
                DBTimeZone.LegacyInitTimezone(_sqlc, isUtcTimeZone);

            if (_storedProcNotFound == false)
            {
                // The post-decrement allows at most two attempts: 2 becomes 1 on the first pass, 1
                // becomes 0 on the second, and the third check of 0 fails. A retry error seen
                // while the counter is 0 means the last attempt failed.
                int clrMaxTries = 2;
                while (clrMaxTries-- > 0)
                {
                    _retryError = null;
                    try
                    {

                        _cmd = new SqlCommand("s_update_driver_day_saldo", _sqlc);
                        _cmd.CommandTimeout = 0x8ca0;
                        _cmd.CommandType = CommandType.StoredProcedure;
                        // The return value parameter is added first so that Parameters[0] reads it
                        // after execution.
                        _cmd.Parameters.Add("ret", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                        // A null condition still needs a nonzero size, so 1 is used.
                        _cmd.Parameters.Add("@cond", SqlDbType.VarChar, (cond != null) ? cond.Length : 1).Value = cond;
                        _cmd.Parameters.Add("@timezoneinfoid", SqlDbType.VarChar, timeZoneInfoId.Length).Value = timeZoneInfoId;
                        _cmd.Parameters.Add("@isUtcTimeZone", SqlDbType.Bit).Value = isUtcTimeZone;
                        _cmd.ExecuteNonQuery();
                        if (_cmd.Parameters[0].Value != null)
                            ret = (int)_cmd.Parameters[0].Value;
                        else
                            ret = 0;

                    }
                    catch (SqlException e)
                    {
                        // Errors raised as an exception go through the same classifier as info
                        // messages, so only the flags decide what happens next; the exception
                        // itself is not rethrown.
                        foreach (SqlError err in e.Errors)
                        {
                            var msg = SqlErrorHandler(err);
                        }
                    }

                    // end stored proc try
                    System.Threading.Thread.Sleep(20);

                    if (_userAbort)
                        clrMaxTries = 0;

                    // Abort-class errors end the update with an ApplicationException that carries
                    // the server's message.
                    if (_abortError != null)
                        throw new ApplicationException(_abortError.Message);

                    if (_retryError != null)
                    {
                        if (clrMaxTries == 0)
                        {
                            _storedProcNotFound = true;    // try locally
                        }

                        // The connection is reopened if the failed batch closed it, before the
                        // next attempt or the local run.
                        if (_sqlc.State != ConnectionState.Open)
                            _sqlc.Open();
                    }
                    else break;
                }
            }

            // The handler is detached first, so the local computation's own messages and errors
            // are not classified by this instance.
            if (_storedProcNotFound && !remoteOnly)
            {
                StopClrMonitor();

                DriverSaldo dsaldo = new DriverSaldo(_sqlc, _infoHandler);

                var timeZone = new DBTimeZone(_sqlc, timeZoneInfoId, isUtcTimeZone);
                ret = dsaldo.UpdateDB(cond, timeZone, true);
            }

            // A user abort replaces any result with 0.
            if (_userAbort)
                ret = 0;

            return ret;
        }

        /// <summary>
        /// Follows the same flow as UpdateDBDriverSaldo2, but awaits the procedure and passes false
        /// instead of true as the local computation's third argument.
        /// </summary>
        async Task<int> UpdateDBDriverSaldo2Async(string cond, bool remoteOnly, string timeZoneInfoId = null, bool isUtcTimeZone = false)
        {
            int ret = -1;
            _userAbort = false;
            _storedProcNotFound = this.LocalCompute;
            _abortError = null;

            if (string.IsNullOrEmpty(timeZoneInfoId))
                timeZoneInfoId = isUtcTimeZone ? DBTimeZone.UtcTimezoneId : DBTimeZone.LocalTimezoneId;

            if (_tplusServerDllVersion == 0)
                // CLR object not registered. Init timezones in database.
                DBTimeZone.LegacyInitTimezone(_sqlc, isUtcTimeZone);

            if (_storedProcNotFound == false)
            {
                int clrMaxTries = 2;
                while (clrMaxTries-- > 0)
                {
                    _retryError = null;
                    try
                    {
                        _cmd = new SqlCommand("s_update_driver_day_saldo", _sqlc);
                        _cmd.CommandTimeout = 0x8ca0;
                        _cmd.CommandType = CommandType.StoredProcedure;
                        _cmd.Parameters.Add("ret", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;

                        _cmd.Parameters.Add("@cond", SqlDbType.VarChar, (cond != null) ? cond.Length : 1).Value = cond;
                        _cmd.Parameters.Add("@timezoneinfoid", SqlDbType.VarChar, timeZoneInfoId.Length).Value = timeZoneInfoId;
                        _cmd.Parameters.Add("@isUtcTimeZone", SqlDbType.Bit).Value = isUtcTimeZone;
                        await _cmd.ExecuteNonQueryAsync();
                        if (_cmd.Parameters[0].Value != null)
                            ret = (int)_cmd.Parameters[0].Value;
                        else
                            ret = 0;
                    }
                    catch (SqlException e)
                    {
                        foreach (SqlError err in e.Errors)
                        {
                            var msg = SqlErrorHandler(err);
                        }
                    }

                    // end stored proc try
                    System.Threading.Thread.Sleep(20);

                    if (_userAbort)
                        clrMaxTries = 0;

                    if (_abortError != null)
                        throw new ApplicationException(_abortError.Message);

                    if (_retryError != null)
                    {
                        if (clrMaxTries == 0)
                        {
                            _storedProcNotFound = true;    // try locally
                        }

                        if (_sqlc.State != ConnectionState.Open)
                            _sqlc.Open();
                    }
                    else break;
                }
            }

            if (_storedProcNotFound && !remoteOnly)
            {
                StopClrMonitor();
                DriverSaldo dsaldo = new DriverSaldo(_sqlc, _infoHandler);

                var timeZone = new DBTimeZone(_sqlc, timeZoneInfoId, isUtcTimeZone);
                ret = dsaldo.UpdateDB(cond, timeZone, false);
            }

            if (_userAbort)
                ret = 0;

            return ret;
        }

        /// <summary>
        /// Runs the all-time-zone procedure with no condition or time zone parameters, using the
        /// same two-attempt loop. On failure it falls back to DriverSaldo.UpdateDBAllTimezones;
        /// unlike the other update methods, it has no remoteOnly option and no legacy time zone
        /// setup.
        /// </summary>
        int UpdateDBAllDriverSaldo2()
        {
            int ret = -1;
            _userAbort = false;
            _storedProcNotFound = this.LocalCompute;
            _abortError = null;
            if (_storedProcNotFound == false)
            {
                int clrMaxTries = 2;
                while (clrMaxTries-- > 0)
                {
                    _retryError = null;
                    try
                    {
                        _cmd = new SqlCommand("s_update_all_driver_day_saldo", _sqlc) { CommandTimeout = 0x8ca0, CommandType = CommandType.StoredProcedure };
                        _cmd.Parameters.Add("ret", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                        _cmd.ExecuteNonQuery();
                        if (_cmd.Parameters[0].Value != null)
                            ret = (int)_cmd.Parameters[0].Value;
                        else
                            ret = 0;
                    }
                    catch (SqlException e)
                    {
                        foreach (SqlError err in e.Errors)
                        {
                            var msg = SqlErrorHandler(err);
                        }
                    }

                    // end stored proc try
                    System.Threading.Thread.Sleep(20);

                    if (_userAbort)
                        clrMaxTries = 0;

                    if (_abortError != null)
                        throw new ApplicationException(_abortError.Message);

                    if (_retryError != null)
                    {
                        if (clrMaxTries == 0)
                        {
                            _storedProcNotFound = true;    // try locally
                        }

                        if (_sqlc.State != ConnectionState.Open)
                            _sqlc.Open();
                    }
                    else break;
                }
            }

            if (_storedProcNotFound)
            {
                StopClrMonitor();
                var dsaldo = new DriverSaldo(_sqlc, _infoHandler);
                ret = dsaldo.UpdateDBAllTimezones();
            }
            if (_userAbort)
                ret = 0;

            return ret;
        }
        #endregion
    }
}
