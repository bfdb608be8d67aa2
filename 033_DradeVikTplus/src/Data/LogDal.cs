/*
 * Reads and writes rows of the t_log table, which records driver-related entries that can be
 * acknowledged. LogTbl builds a WHERE condition selecting entries for a set of drivers that touch
 * a date range, and wraps each data row in a LogRow that keeps a reference back to the table so it
 * can find its driver in the table's driver list. The static helpers insert entries with a
 * parameterized INSERT on a connection of their own, attaching the driver's day-activity stamp.
 * LogDriverVerify writes such an entry and then marks the driver's day-activity rows in the range
 * as verified. LogRow exposes the columns as typed properties and caches user login names it
 * queries on first use.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Properties;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Utils;
using DradeVik.Resources;
using GaltaFen.DataContract.Logging;

namespace DradeVik.Tplus.Data { 
    /// <summary>
    /// Typed access to t_log; which rows are loaded depends on the condition given to the base
    /// table by the chosen constructor.
    /// </summary>
    public class LogTbl : EntityTable<LogRow> {
        /// <summary>
        /// Set only by the driver-list constructors; the Driver, Fullpath, Groupid and
        /// DriverLongName members of rows read it, so they work only for tables built through those
        /// constructors.
        /// </summary>
        List<DriverItem> _driverList;

        /// <summary>
        /// Loads every t_log row without a condition.
        /// </summary>
        public LogTbl(SqlConnection sqlc)
            : base(sqlc, "select * from t_log ")
        { }
        /// <summary>
        /// cond is a raw SQL WHERE fragment placed after the table name by the base class.
        /// </summary>
        public LogTbl(SqlConnection sqlc, string cond)
            : base(sqlc, "t_log", cond)
        { }

        /// <summary>
        /// The id is written into the condition as text, so id 42 gives "id = 42".
        /// </summary>
        public LogTbl(SqlConnection sqlc, long id)
            : this(sqlc, "id = " + id)
        { }

        public LogRow FindItem(long id) {
            return base.FindItem(id);
        }

        /// <summary>
        /// Each column property is read and then written back through its setter, so the value the
        /// getter returns (its Def fallback where one applies) is what the new row holds, with date
        /// columns passed through ToSQLDate.
        /// </summary>
        public override LogRow NewItem() {
            LogRow it = base.NewItem();
            it.Id = it.Id;
            it.Date_log = it.Date_log;
            it.Usderid = it.Usderid;
            it.Driverid = it.Driverid;
            it.Vehicleid = it.Vehicleid;
            it.Host = it.Host;
            it.Win_user = it.Win_user;
            it.Enum_type = it.Enum_type;
            it.Subtype = it.Subtype;
            it.Date_from = it.Date_from;
            it.Date_to = it.Date_to;
            it.Date_ack = it.Date_ack;
            it.Usderid_ack = it.Usderid_ack;
            it.Host_ack = it.Host_ack;
            it.Win_user_ack = it.Win_user_ack;
            it.Number = it.Number;
            it.Comment = it.Comment;
            it.To_stamp = it.To_stamp;
            return it;
        }

        /// <summary>
        /// No acknowledgement filter, no type filter, and subtype -1, which DriverListCondition
        /// treats as "any subtype".
        /// </summary>
        public LogTbl(SqlConnection sqlc, List<DriverItem> driverList, DateTime from, DateTime to)
            : this(sqlc, DriverListCondition(driverList, from, to, false, LogTypes.None, -1))
        {
            _driverList = driverList;
        }

        /// <summary>
        /// unAck true keeps only entries whose acknowledgement date is at or before the 1970
        /// sentinel.
        /// </summary>
        public LogTbl(SqlConnection sqlc, List<DriverItem> driverList, DateTime from, DateTime to, bool unAck)
            : this(sqlc, DriverListCondition(driverList, from, to, unAck, LogTypes.None, -1))
        {
            _driverList = driverList;
        }

        public LogTbl(SqlConnection sqlc, List<DriverItem> driverList, DateTime from, DateTime to, bool unAck, LogTypes type, int subtype)
            : this(sqlc, DriverListCondition(driverList, from, to, unAck, type, subtype))
        {
            _driverList = driverList;
        }

        public List<DriverItem> DriverList { get { return _driverList; } }


        /// <summary>
        /// Returns the number of day-activity rows changed by the verification, not the number of
        /// log rows inserted; the log entry is written first, with vehicle id 0.
        /// </summary>
        public static int LogDriverVerify(string connectionString, int subtype, long driverId, DateTime fromDay, DateTime toDay, string comment, long userId, CommonProperties.CommonSettings gsetting)
        {
            log(connectionString, userid: userId, driverid: driverId, vehicleid: 0, enumtype: LogTypes.DriverVerify,
                subtype: subtype, loglevel: LogLevel.Info, tachoplusaction: LogAction.Update, comment: comment, fromday: fromDay, today: toDay, gsetting: gsetting);
            return updateDriverDayActivities(connectionString, Common.Tima.ActionInfoFlag.VerifyChangeMask, Common.Tima.ActionInfoFlag.Verified,
                driverId, fromDay, toDay);
        }

        /// <summary>
        /// Runs one UPDATE over t_driver_day_activities for the driver and the inclusive day range
        /// and returns its affected-row count.
        /// </summary>
        private static int updateDriverDayActivities(string connectionString, Common.Tima.ActionInfoFlag verifyChangeMask, Common.Tima.ActionInfoFlag verified, long driverid, DateTime datefrom, DateTime dateto)
        {
            using (var conn = new SqlConnectionWrapper(connectionString).Connection)
            {
                // The condition 1=0 matches no rows; the table is used only to get at its
                // Connection.
                var tbl = new LogTbl(conn, "1=0");
                // The update touches only days whose masked flags are not already exactly the
                // target value, so the returned count is the number of days that actually changed.
                // The verified and changed-since-verification bits are cleared and the verified bit
                // set in one statement.
                var updSql = string.Format(@"
                update t_driver_day_activities set flag_info = (flag_info & ~{0}) | {1} 
                where flag_info & {0} != {1} and driverid = {2} and day_date >= {3} and day_date <= {4}
                ", (int)verifyChangeMask, (int)verified,
                driverid, EntityRow.ToSQLDateString(datefrom), EntityRow.ToSQLDateString(dateto));
                // The command uses the connection opened by the using block, so it must run before
                // that block disposes it.
                var cmd = tbl.Connection.CreateCommand();
                cmd.CommandText = updSql;
                return cmd.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Writes an EventComment entry with no module text; when stamp is null or empty, log looks
        /// up the driver's current stamp itself.
        /// </summary>
        public static int LogEventComment(SqlConnection sqlc, int subtype, long driverId, long vehicleId, DateTime date, string comment, byte[] stamp, long userId, DateTime? fromDate = null, DateTime? toDate = null)
        {
            return log(sqlc.ConnectionString, userId, driverId, vehicleId, LogTypes.EventComment, subtype,
                LogLevel.Info, LogAction.Update, null, comment, date, fromDate, toDate, stamp, null);
        }

        /// <summary>
        /// Builds the WHERE fragment used by the driver-list constructors, with values written into
        /// the SQL as text.
        /// </summary>
        private static string DriverListCondition(List<DriverItem> driverList, DateTime from, DateTime to, bool unAck, LogTypes type, int subtype)
        {
            var ids = "";
            // Drivers 3 and 7 give ids = "3,7".
            foreach (var it in driverList)
                ids = ids.DelimJoin(it.IxDriver.ToString(), ",");
            // An entry matches if it was logged in the range, if its own from/to period overlaps
            // the range, or if it was acknowledged in the range.
            var ret = string.Format(@"
                driverid in ({0}) 
                and ( (date_log >= {1} and  date_log <= {2})
	            or (date_to >= {1} and  date_from <= {2})
	            or (date_ack >= {1} and  date_ack <= {2}))", ids, EntityRow.ToSQLDateString(from), EntityRow.ToSQLDateString(to));
            // 1970-01-01 is the "not acknowledged" sentinel that ClearAck writes and Ack tests
            // against.
            if (unAck)
                ret += " and date_ack <= '19700101'";
            if (type != LogTypes.None)
                ret += " and enum_type = " + (int)type;
            // Any negative subtype turns the subtype filter off.
            if (subtype > -1)
                ret += " and subtype = " + subtype;

            return ret;
        }

        private static string buildsql()
        {
            return @"
                        INSERT INTO [t_log] (
                              [date_log],[usderid],[driverid],[vehicleid],[host],[win_user]
                              ,[enum_type],[subtype],[date_from],[date_to],[date_ack],[usderid_ack]        
                              ,[host_ack],[win_user_ack],[number],[comment],[to_stamp]
                      )            
                       VALUES               
                       (
                            @date_log, @userid,@driverid,@vehicleid,@host,@win_user,      
                            @enum_type,@sub_type,@date_from,@date_to,@date_ack,@userid_ack, 
                            @host_ack,@win_user_ack,@number,@comment,@to_stamp
                        )";
        }

        /// <summary>
        /// Inserts one t_log row on a new connection and returns ExecuteNonQuery's affected-row
        /// count; date_log is always the current time and any date_log argument is not used.
        /// </summary>
        public static int log(string connectionString, long userid, long driverid, long vehicleid, LogTypes enumtype,
            int subtype, LogLevel loglevel, LogAction tachoplusaction, string module = "-", string comment = "-", DateTime? date_log = null,
            DateTime? fromday = null, DateTime? today = null, byte[] stamp = null, CommonProperties.CommonSettings gsetting = null)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                // With gsetting null, GetDriverDayActivityUpdateStamp returns null, so the entry
                // gets eight zero bytes; the same happens when the driver has no status row.
                if (stamp == null || stamp.Length == 0)
                {
                    stamp = LogRow.GetDriverDayActivityUpdateStamp(conn, driverid, gsetting);
                    if (stamp == null)
                    {
                        stamp = new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
                    }
                }
                var sql = buildsql();
                using (var cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@date_log", DateTime.Now);
                    cmd.Parameters.AddWithValue("@userid", userid);
                    cmd.Parameters.AddWithValue("@driverid", driverid);
                    cmd.Parameters.AddWithValue("@vehicleid", vehicleid);
                    // Host and user names are cut to their first 125 characters, so a
                    // 130-character machine name keeps characters 1 to 125.
                    cmd.Parameters.AddWithValue("@host", Environment.MachineName.Length > 125 ? Environment.MachineName.Substring(0, 125) : Environment.MachineName);
                    cmd.Parameters.AddWithValue("@win_user", Environment.UserName.Length > 125 ? Environment.UserName.Substring(0, 125) : Environment.UserName);
                    cmd.Parameters.AddWithValue("@enum_type", enumtype);
                    cmd.Parameters.AddWithValue("@sub_type", subtype);
                    cmd.Parameters.AddWithNullableValue("@date_from", fromday);
                    cmd.Parameters.AddWithNullableValue("@date_to", today);
                    // The acknowledgement date is set to now, so a new entry already counts as
                    // acknowledged by LogRow.Ack and is left out when a table is built with unAck
                    // true.
                    cmd.Parameters.AddWithNullableValue("@date_ack", DateTime.Now);
                    // The acknowledging user, host and Windows user are filled with placeholders:
                    // user 0 and "_" for both names.
                    cmd.Parameters.AddWithValue("@userid_ack", 0);
                    cmd.Parameters.AddWithValue("@host_ack", "_");
                    cmd.Parameters.AddWithValue("@win_user_ack", "_");
                    cmd.Parameters.AddWithValue("@number", 0);
                    cmd.Parameters.AddWithValue("@comment", comment);
                    cmd.Parameters.AddWithValue("@to_stamp", stamp);
                    cmd.CommandType = CommandType.Text;
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Passing this lets the row reach the table's DriverList later.
        /// </summary>
        protected override LogRow Wrap(System.Data.DataRow r) {
            return (r == null) ? null : new LogRow(this, Connection, r);
        }
    }

    /// <summary>
    /// One t_log row; getters turn stored values into typed ones through Def with a fallback, and
    /// date setters go through ToSQLDate.
    /// </summary>
    public class LogRow : EntityRow {
        LogTbl _sourceLogTbl;

        /// <summary>
        /// Leaves the source table null, so the driver-based members need rows created through the
        /// constructor that takes a LogTbl.
        /// </summary>
        public LogRow(SqlConnection sqlc, DataRow row) : base(sqlc, row) { }

        public long Id { 
            get { return Def<long>(Row["id"], 0); } 
            set { Row["id"] = value; }
        }
        public DateTime Date_log { 
            get { return Def<DateTime>(Row["date_log"], new DateTime()); } 
            set { Row["date_log"] = ToSQLDate(value); }
        }
        public DateTime DateLogLocalTime
        {
            get { return Date_log.ConvertUtcToUserTime(); }
        }
        public long Usderid { 
            get { return Def<long>(Row["usderid"], 0); } 
            set { Row["usderid"] = value; }
        }
        public long Driverid { 
            get { return Def<long>(Row["driverid"], 0); } 
            set { Row["driverid"] = value; }
        }
        public long Vehicleid { 
            get { return Def<long>(Row["vehicleid"], 0); } 
            set { Row["vehicleid"] = value; }
        }
        public string Host { 
            get { return Def<string>(Row["host"], null); } 
            set { Row["host"] = value; }
        }
        public string Win_user { 
            get { return Def<string>(Row["win_user"], null); } 
            set { Row["win_user"] = value; }
        }
        public short Enum_type { 
            get { return Def<short>(Row["enum_type"], 0); } 
            set { Row["enum_type"] = value; }
        }
        public int Subtype
        { 
            get { return Def<int>(Row["subtype"], 0); } 
            set { Row["subtype"] = value; }
        }
        public DateTime Date_from { 
            get { return Def<DateTime>(Row["date_from"], new DateTime()); } 
            set { Row["date_from"] = ToSQLDate(value); }
        }
        public DateTime Date_to { 
            get { return Def<DateTime>(Row["date_to"], new DateTime()); } 
            set { Row["date_to"] = ToSQLDate(value); }
        }
        public DateTime Date_ack { 
            get { return Def<DateTime>(Row["date_ack"], new DateTime()); } 
            set { Row["date_ack"] = ToSQLDate(value); }
        }
        public DateTime DateAckLocalTime
        {
            get { return Date_ack.ConvertUtcToUserTime(); }
        }
        public long Usderid_ack { 
            get { return Def<long>(Row["usderid_ack"], 0); } 
            set { Row["usderid_ack"] = value; }
        }
        public string Host_ack { 
            get { return Def<string>(Row["host_ack"], null); } 
            set { Row["host_ack"] = value; }
        }
        public string Win_user_ack { 
            get { return Def<string>(Row["win_user_ack"], null); } 
            set { Row["win_user_ack"] = value; }
        }
        public int Number { 
            get { return Def<int>(Row["number"], 0); } 
            set { Row["number"] = value; }
        }
        public string Comment { 
            get { return Def<string>(Row["comment"], null); } 
            set { Row["comment"] = value; }
        }
        public byte[] To_stamp { 
            get { return Def<byte[]>(Row["to_stamp"], null); } 
            set { Row["to_stamp"] = value; }
        }


        /// <summary>
        /// Caches for the lazy lookups below; null means "not yet loaded".
        /// </summary>
        string userName = null;

        DriverItem driver = null;
        string userNameAck = null;

        public LogRow(LogTbl sourceLogTbl, SqlConnection sqlc, DataRow row) : base(sqlc, row)
        {
            _sourceLogTbl = sourceLogTbl;
        }

        public LogTypes Type
        {
            get { return (LogTypes)Def<short>(Row["enum_type"], 0); }
            set { Row["enum_type"] = (int)value; }
        }
        public string PreviousValue { get; set; }

        /// <summary>
        /// The first read queries t_users for the creating user's login; coalesce turns a null
        /// login into '?', and '-' is given to Def as its fallback. The value is cached, so later
        /// reads run no query.
        /// </summary>
        public string UserName
        {
            get
            {
                if (userName == null)
                {
                    SqlCommand uCmd = Connection.CreateCommand();
                    uCmd.CommandText = "select coalesce(ulogin,'?') from t_users where ix_user = " + Usderid;
                    var o = uCmd.ExecuteScalar();
                    userName = Def<string>(uCmd.ExecuteScalar(), "-");
                }
                return userName;
            }
        }

        /// <summary>
        /// Found by matching IxDriver against Driverid in the source table's list; if no driver
        /// matches, the field stays null and the search runs again on the next read.
        /// </summary>
        public DriverItem Driver
        {
            get
            {
                if (driver == null)
                {
                    driver = _sourceLogTbl.DriverList.Find(it => it.IxDriver == Driverid);
                }
                return driver;
            }
        }

        /// <summary>
        /// "-" when the driver is not in the table's list.
        /// </summary>
        public string Fullpath
        {
            get
            {
                return Driver == null ? "-" : Driver.Fullpath;
            }
        }

        /// <summary>
        /// -1 when the driver is not in the table's list.
        /// </summary>
        public long Groupid { get { return Driver == null ? -1 : Driver.Groupid; } }

        public string DriverLongName
        {
            get
            {
                return Driver == null ? "-" : Driver.LongName;
            }
        }

        public string VehicleName
        {
            get
            {
                return "-";
            }
        }

        /// <summary>
        /// Sets the creating user and writes the current machine and Windows user into both the
        /// creator and the acknowledgement columns, each cut to 125 characters.
        /// </summary>
        public void SetUser(long userId)
        {
            Usderid = userId;
            Host_ack = Host = Environment.MachineName.Length > 125 ? Environment.MachineName.Substring(0, 125) : Environment.MachineName;
            Win_user_ack = Win_user = Environment.UserName.Length > 125 ? Environment.UserName.Substring(0, 125) : Environment.UserName;
        }

        public string LogtypeName { get; set; }
        /// <summary>
        /// Only dates after 1970-01-01 count as acknowledged, so both the sentinel and an unset
        /// DateTime read as not acknowledged.
        /// </summary>
        public bool Ack { get { return Date_ack > new DateTime(1970, 1, 1); } }

        /// <summary>
        /// Stamps only the acknowledgement date; the acknowledging user, host and Windows user stay
        /// as they are.
        /// </summary>
        public void SetAck()
        {
            Date_ack = DateTime.Now;
        }

        /// <summary>
        /// Returns false and changes nothing when the entry is not acknowledged. Otherwise it
        /// records the removal in the comment, resets the date to the sentinel and stores the
        /// clearing user and machine as the new acknowledgement fields.
        /// </summary>
        public bool ClearAck(long userId, string comment = null)
        {
            if (Date_ack > new DateTime(1970, 1, 1))
            {
                // UserNameAck and Win_user_ack are read before they are overwritten below, so the
                // default text names the previous acknowledgement's date, login and Windows user
                // together with today's date.
                var c = comment ?? TextResources.GetText(4814, "(Bestätigung vom {0} ({1},{2}) am {3} gelöscht)", Date_ack.ToShortDateString(),
                    UserNameAck, Win_user_ack, DateTime.Now.ToShortDateString());
                // The note is appended only while the total length stays under 3000 characters;
                // for example, 2990 + 20 drops the note but still clears the acknowledgement.
                if (checked(Comment.Length + c.Length) < 3000)
                    Comment += c;
                Date_ack = new DateTime(1970, 1, 1);
                Usderid_ack = userId;
                Host_ack = Environment.MachineName.Length > 125 ? Environment.MachineName.Substring(0, 125) : Environment.MachineName;
                Win_user_ack = Environment.UserName.Length > 125 ? Environment.UserName.Substring(0, 125) : Environment.UserName;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same lazy, cached lookup as UserName, for the acknowledging user id.
        /// </summary>
        public string UserNameAck
        {
            get
            {
                if (userNameAck == null)
                {
                    SqlCommand uCmd = Connection.CreateCommand();
                    uCmd.CommandText = "select coalesce(ulogin,'?') from t_users where ix_user = " + Usderid_ack;
                    userNameAck = Def<string>(uCmd.ExecuteScalar(), "-");
                }
                return userNameAck;
            }
        }

        /// <summary>
        /// Loads the driver's stamp for the time zone index derived from the user's time zone and
        /// the ShowUtc view setting. It returns false, with eight zero bytes stored, when gsetting
        /// is null or the driver has no status row.
        /// </summary>
        public bool SetDriverToStamp(CommonProperties.CommonSettings gsetting)
        {
            if (gsetting == null)
            {
                To_stamp = new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
                return false;
            }
            SqlCommand cmd = Connection.CreateCommand();
            cmd.CommandText = string.Format("select to_stamp from t_driver_day_activity_status where id_driver = {0} and timezone = {1}",
                Driverid, ClientAdapter.RetreiveTimeZoneIndex(Connection, gsetting.PaneUser.UserTimeZone?.Id, gsetting.PaneView.ShowUtc));
            To_stamp = (byte[])cmd.ExecuteScalar();
            if (To_stamp != null)
                return true;
            To_stamp = new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
            return false;
        }

        /// <summary>
        /// Same lookup as SetDriverToStamp but always with the UTC flag false, and it returns null
        /// instead of zero bytes when gsetting is null or no row exists.
        /// </summary>
        public static byte[] GetDriverDayActivityUpdateStamp(SqlConnection connection, long driverid, CommonProperties.CommonSettings gsetting)
        {
            if (gsetting == null)
            {
                return null;
            }
            SqlCommand cmd = connection.CreateCommand();
            cmd.CommandText = string.Format("select to_stamp from t_driver_day_activity_status where id_driver = {0} and timezone = {1}",
                driverid, ClientAdapter.RetreiveTimeZoneIndex(connection, gsetting.PaneUser.UserTimeZone?.Id, false));
            return (byte[])cmd.ExecuteScalar();
        }
    }
}
