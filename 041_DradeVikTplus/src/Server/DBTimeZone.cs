using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;

namespace DradeVik.Tplus.Server
{
	/// <summary>
	/// Summary description for DBTimeZone.
	/// </summary>
    public class DBTimeZone
    {
        #region private Members

        SqlConnection _sqlc;

        #region For Legacy TimeZone initialization
        /// <summary>
        /// Cached t_tzinfo rows for TzIndex; null means they must be read again.
        /// </summary>
        DataTable _tzTbl = null;
        /// <summary>
        /// Row last used by a conversion; the search starts there, so calls with nearby dates stay
        /// cheap.
        /// </summary>
        int _tzTblIdx = -1;
        static readonly DateTime ReferenceDateStart = new DateTime(2000, 1, 1);
        static readonly DateTime ReferenceDateEnd = new DateTime(2000, 12, 31);

        private string LegacyId { get; set; }
        #endregion

        #endregion

        #region Public Properties

        #region data relevant fields
        /// <summary>
        /// auto-increment id
        /// </summary>
        public int TzIndex { get; private set; } = -1;

        /// <summary>
        /// Refers to .NET's string id of TimeZoneInfo
        /// </summary>
        public string TimeZoneInfoId { get; private set; }

        /// <summary>
        /// Initial timezone, every timezone has at least one
        /// This time zone can be changed anytime later if requested.
        /// </summary>
        public static string LocalTimezoneId { get { return ""; } }

        /// <summary>
        /// 'system' timezone, should have index 0 (gets set automatically when the first TL6 time object is created)
        /// </summary>
        public static string UtcTimezoneId { get { return "Utc"; } }


        #endregion

        #region for legacy TimeZone support
        /// <summary>
        /// is 'LocalTimeZoneId' is read from .NET TimeZone, this will be the
        /// UTC time where this information is valid until (=last rule end point)
        /// We need to read the information, and if this time is short in the future, 
        /// we ask .NET TimeZone for new rules
        /// </summary>
        internal DateTime Upto { get; private set; } = new DateTime(1989, 12, 31);
        #endregion
        #endregion

        #region Constructor' & Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sqlc">The SQL Server connection to use</param>
        private DBTimeZone(SqlConnection sqlc)
        {
            _sqlc = sqlc;
        }

        /// <summary>
        /// Constructor for the 'legacy mode'
        /// </summary>
        /// <param name="conn">DB connection</param>
        /// <param name="timezoneInfoId">Will be ignored (id is automatically created 'legacy mode')</param>
        public DBTimeZone(SqlConnection conn, string timezoneInfoId = null, bool isTimeZoneUtc = false)
            : this(conn)
        {
            string clientZoneId;
            if (isTimeZoneUtc)
                clientZoneId = GetLegacyUtcTimezoneId();
            else
                clientZoneId = GetLegacyLocalTimezoneId();

            LegacyUpdateDbTimezone(clientZoneId);
        }
        #endregion

        #region Public static functions
        #endregion
        #region Public Methods

        internal DateTime UtcToTz(DateTime utcdate)
        {
            // Throws if the zone has no rows, so conversion needs an initialized TzIndex.
            LoadLegacyTimezone();

            // new utcdate is before the start of this tz == too much jump, go back to another zone
            while (_tzTblIdx >= 0 && ((DateTime)_tzTbl.Rows[_tzTblIdx]["utcstart"]) > utcdate)
            {
                // Stops at the first row, so dates before the first period use its shift.
                if (_tzTblIdx <= 0) break;
                --_tzTblIdx;
            }

            // new utcdate is after the end of this tz == too little jump, go forward to another zone
            while (_tzTblIdx < _tzTbl.Rows.Count && ((DateTime)_tzTbl.Rows[_tzTblIdx]["utcend"]) < utcdate)
            {
                // Can move past the last row; the checks below catch this.
                ++_tzTblIdx;
            }

            // we haven't found a legacy timezone
            if (_tzTblIdx < 0 && (utcdate < new DateTime(1980, 1, 1) || utcdate > DateTime.Now.AddYears(1)))
            {
                // date outside the supported range, returned unchanged
                return utcdate;
            }

            // we haven't found a legacy timezone (due to record error)
            if (_tzTblIdx < 0 || _tzTblIdx >= _tzTbl.Rows.Count)
            {
                // Index is reset so the next call searches from the first row again.
                _tzTblIdx = 0;
                if (utcdate < new DateTime(1980, 1, 1) || utcdate > DateTime.Now.AddYears(1))
                {
                    // date outside the supported range, returned unchanged
                    return utcdate;
                }
                throw new ApplicationException(string.Format("no TimeZone Info for {0} found in DBtimezone = {1}", utcdate.ToString("s"), TzIndex));
            }

            // Shift is in minutes from UTC to local time, e.g. shift 60 turns 10:00 UTC into
            // 11:00.
            return utcdate.AddMinutes((int)_tzTbl.Rows[_tzTblIdx]["shift"]);
        }

        internal DateTime TzToUtc(DateTime tzdate)
        {
            LoadLegacyTimezone();

            // all times before the start of the timezone info/entry go back a complete timezone info periode (== except the first periode)
            while (_tzTblIdx >= 0 && ((DateTime)_tzTbl.Rows[_tzTblIdx]["tzstart"]) > tzdate)
            {
                if (_tzTblIdx <= 0) break;
                --_tzTblIdx;
            }

            // all times after the end of the timezone info/entry go forward to a next timezone periode
            while (_tzTblIdx < _tzTbl.Rows.Count && ((DateTime)_tzTbl.Rows[_tzTblIdx]["tzend"]) < tzdate)
            {
                ++_tzTblIdx;
            }

            if (_tzTblIdx < 0 || _tzTblIdx >= _tzTbl.Rows.Count)
            {
                _tzTblIdx = 0;
                if (tzdate < new DateTime(1980, 1, 1) || tzdate > DateTime.Now.AddYears(1))
                {
                    // date outside the supported range, returned unchanged
                    return tzdate;
                }

                throw new ApplicationException(string.Format("no TimeZone Info for {0} found in DBtimezone = {1}", tzdate.ToString("s"), TzIndex));
            }
            // Reverse of UtcToTz: the shift is subtracted, e.g. shift 120 turns 12:00 local into
            // 10:00 UTC.
            return tzdate.AddMinutes(-(int)_tzTbl.Rows[_tzTblIdx]["shift"]);
        }
        #endregion

        #region Public Static Methods

        public static void LegacyInitTimezone(SqlConnection sqlc, bool isUtcTimeZone = false)
        {
            new DBTimeZone(sqlc, null, isUtcTimeZone);
        }

        /// <summary>
        /// Must keep this string stable as we use it to idenfity time zone in database (t_timezones)
        /// </summary>
        /// <returns></returns>
        private static string GetLegacyLocalTimezoneId()
        {
            // The rules of the year 2000 form the key, so the id of a machine stays the same from
            // year to year.
            TimeZone tzone = TimeZone.CurrentTimeZone;
            DaylightTime daylight = tzone.GetDaylightChanges(2000);
            return GetLegacyIdString(tzone.GetUtcOffset(ReferenceDateStart), daylight.Start, daylight.End, daylight.Delta);
        }

        /// <summary>
        /// Must keep this string stable as we use it to idenfity time zone in database (t_timezones)
        /// </summary>
        /// <returns></returns>
        private static string GetLegacyUtcTimezoneId()
        {
            return GetLegacyIdString(new TimeSpan(0), ReferenceDateStart, ReferenceDateEnd, new TimeSpan(0));
        }

        private static string GetLegacyIdString(TimeSpan baseUtcOffset, DateTime start, DateTime end, TimeSpan delta)
        {
            // Key is offset, DST start, DST end and delta, blank separated; a changed format would
            // no longer find existing rows.
            return baseUtcOffset.ToString() + " " + start.ToString("s") + " " + end.ToString("s") + " " + delta.ToString();
        }

        /// <summary>
        /// get the one time zone
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="timeZoneInfoId"></param>
        /// <returns></returns>
        public static DBTimeZone GetTimeZone(SqlConnection conn, string timeZoneInfoId)
        {
            var paraTzInfoId = new SqlParameter("@timezoneinfo_id", timeZoneInfoId);

            // Condition is fixed text with the value passed as a parameter.
            var timeZones = GetTimezones(conn, " timezoneinfo_id = @timezoneinfo_id", new [] { paraTzInfoId });
            if (timeZones.Count > 0)
                return timeZones[0];
            return null;
        }

        public static List<DBTimeZone> GetTimezones(SqlConnection conn, string cond = null, SqlParameter[] parameters = null)
        {
            var sql = "select ix_timezone, id, timezoneinfo_id from t_timezones";
            if (!string.IsNullOrEmpty(cond))
                sql += " WHERE " + cond;

            var result = new List<DBTimeZone>();

            using (var cmd = new SqlCommand(sql, conn))
            {
                if (parameters != null)
                    cmd.Parameters.AddRange(parameters);

                using (var reader = cmd.ExecuteReader())
                { 
                    while (reader.Read())
                    {
                        var tz = GetItem(reader, conn);
                        result.Add(tz);
                    }
                }
            }

            // filter legacy timezones
            for (int i = result.Count - 1; i >= 0; i--)
            {
                var tz = result[i];
                if (!tz.IsLegacyTimezoneInitialized(tz.LegacyId))
                {
                    result.RemoveAt(i);
                }
            }

            return result;
        }


        public static void UpdateTimezoneInfoId(DBTimeZone tz, SqlConnection conn)
        {
        }

        private static void InsertUpdateTimeZone(DBTimeZone tz, SqlConnection conn)
        {
            using (var cmd = new SqlCommand(@"
declare @IDTbl table (ID int)
declare @returnId int

if (@ix_timezone >= 0) BEGIN

	UPDATE t_timezones set id = @id, timezoneinfo_id = @timezoneinfo_id
	WHERE [ix_timezone] = @ix_timezone
	SET @returnId = @ix_timezone

END ELSE BEGIN
	BEGIN TRY 
		INSERT INTO t_timezones(id, timezoneinfo_id) output INSERTED.ix_timezone into @IDTbl  VALUES(@id, @timezoneinfo_id)
		SELECT @returnId = ID FROM @IDTbl
	END TRY 
	BEGIN CATCH
		--already insert, probably due to a race condition
		SELECT @returnId = [ix_timezone] FROM t_timezones where id = @id
	END CATCH
END

SELECT @returnId


", conn))
            {
                cmd.Parameters.AddWithValue("@id", tz.LegacyId);
                cmd.Parameters.AddWithValue("@timezoneinfo_id", tz.TimeZoneInfoId);
                cmd.Parameters.AddWithValue("@ix_timezone", tz.TzIndex);

                // New rows get their index from the database.
                var idx = (int)cmd.ExecuteScalar();
                if (idx != tz.TzIndex) tz.TzIndex = idx;
            }
        }

        #endregion

        #region Private Static Methods
        private static DBTimeZone GetItem(SqlDataReader reader, SqlConnection conn)
        {
            var tz = new DBTimeZone(conn);
            tz.TzIndex = reader.GetInt32(reader.GetOrdinal("ix_timezone"));
            tz.LegacyId = reader.GetString(reader.GetOrdinal("id"));

            int timezoneinfo_id = reader.GetOrdinal("timezoneinfo_id");
            if (!reader.IsDBNull(timezoneinfo_id))
            {
                tz.TimeZoneInfoId = reader.GetString(timezoneinfo_id);
            }

            return tz;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// add client sreen timezone in legacy mode (i.e. without specific timezoneinfo_id in client)
        /// </summary>
        /// <param name="legacyTimezoneId"></param>
        /// <returns></returns>
        private bool LegacyUpdateDbTimezone(string legacyTimezoneId)
        {
            // The check also loads TzIndex and Upto, which the code below uses to extend an
            // existing zone.
            if (IsLegacyTimezoneInitialized(legacyTimezoneId))
                return true;

            // legacy TL5 or TL4.7 client, i.e. they supply simple GMT timezone string which isn't related to a specific timezoneinfo_id maintained in database

            // only the local or the UTC timezone can be created
            if (legacyTimezoneId != GetLegacyLocalTimezoneId() && legacyTimezoneId != GetLegacyUtcTimezoneId())
            {
                // don't know such timezone
                return false;
            }

            StringBuilder sql = new StringBuilder("begin transaction; declare @idx int; ");

            if (TzIndex < 0)
            {
                // A new zone row gets its index inside the same transaction as its period rows.
                sql.Append("\n insert into t_timezones (id) values (@legacyId); set @idx = (SELECT @@IDENTITY); ");
            }
            else
            {
                // TzIndex is an int from the database, so formatting it into the text keeps it a
                // number.
                sql.AppendFormat("\n set @idx = {0}; ", TzIndex);
            }

            // A single period with shift 0 covers all dates the UTC zone needs.
            if (legacyTimezoneId.Equals(GetLegacyUtcTimezoneId()))
            {
                // Utc shift 0 from 1989-01-01 up to 2100-12-31
                sql.AppendFormat("\n insert into t_tzinfo (timezone, tzstart, utcstart, shift, tzend, utcend, nextshift ) " +
                            " values (@idx, N'{0}',N'{1}',{2},N'{3}',N'{4}',{5}); ",
                            new DateTime(1989, 1, 1).ToString("s"), new DateTime(1989, 1, 1).ToString("s"), 0,
                            new DateTime(2100, 12, 31).ToString("s"), new DateTime(2100, 12, 31).ToString("s"), 0);
            }
            else
            {
                sql = GetInsertForLegacyLocalTimeZone(sql);
            }
            sql.Append("\n commit transaction");

            var cmd = new SqlCommand(sql.ToString(), _sqlc);
            cmd.Parameters.AddWithValue("@legacyId", (object)legacyTimezoneId ?? DBNull.Value);
            cmd.ExecuteNonQuery();


            // Cached rows are dropped so the next conversion reads the new periods.
            _tzTbl = null;

            return IsLegacyTimezoneInitialized(legacyTimezoneId);
        }

        private StringBuilder GetInsertForLegacyLocalTimeZone(StringBuilder sql)
        {
            // current system timezone
            TimeZone tzone = TimeZone.CurrentTimeZone;

            // Adds periods from Upto until two years ahead, two for each DST year: standard time
            // up to DST start, then DST up to DST end.
            while (Upto < DateTime.Now.AddYears(2))
            {
                // are there rules for this year?
                DaylightTime daylightRule = tzone.GetDaylightChanges(Upto.Year + 1);

                // A zone without DST in that year gets one final period that reaches 2999.
                if (Upto >= daylightRule.End)
                {
                    // allow changes up to end of supplied timezone info 
                    DateTime end = new DateTime(2999, 1, 1);
                    sql.AppendFormat("\n insert into t_tzinfo (timezone, tzstart, utcstart, shift, tzend, utcend, nextshift )" +
                                " values (@idx, N'{0}',N'{1}',{2},N'{3}',N'{4}',{5}); ",
                                Upto.ToString("s"), Upto.ToUniversalTime().ToString("s"),
                                (int)tzone.GetUtcOffset(Upto).TotalMinutes,
                                end.ToString("s"), end.ToUniversalTime().ToString("s"),
                                (int)tzone.GetUtcOffset(end.Add(daylightRule.Delta)).TotalMinutes);
                    break;
                }
                else
                {
                    // allow staying in non-DST (delta = DST shift)
                    sql.AppendFormat("\n insert into t_tzinfo (timezone, tzstart, utcstart, shift, tzend, utcend, nextshift )" +
                                " values (@idx, N'{0}',N'{1}',{2},N'{3}',N'{4}',{5}); ",
                                Upto.ToString("s"), Upto.ToUniversalTime().ToString("s"),
                                (int)tzone.GetUtcOffset(Upto).TotalMinutes,
                                daylightRule.Start.ToString("s"), daylightRule.Start.ToUniversalTime().ToString("s"),
                            (int)tzone.GetUtcOffset(daylightRule.Start.Add(daylightRule.Delta)).TotalMinutes);

                    // allow DST shift
                    sql.AppendFormat("\n insert into t_tzinfo (timezone, tzstart, utcstart, shift, tzend, utcend, nextshift )" +
                                " values (@idx, N'{0}',N'{1}',{2},N'{3}',N'{4}',{5}); ",
                                daylightRule.Start.ToString("s"), daylightRule.Start.ToUniversalTime().ToString("s"),
                                (int)tzone.GetUtcOffset(daylightRule.Start.Add(daylightRule.Delta)).TotalMinutes,
                                daylightRule.End.ToString("s"), daylightRule.End.ToUniversalTime().ToString("s"),
                                (int)tzone.GetUtcOffset(daylightRule.End).TotalMinutes);
                    // Next year's rules are read from the end of this DST period.
                    Upto = daylightRule.End;
                }
            }
            return sql;
        }

        private bool IsLegacyTimezoneInitialized(string legacyTimezoneId)
        {
            // Reset first so that a missing zone leaves TzIndex at -1 and Upto at its default.
            this.TzIndex = -1;
            this.Upto = new DateTime(1989, 12, 31);

            // is the timezone already stored in the database?
            SqlDataAdapter da = new SqlDataAdapter(@"
					select ix_timezone, coalesce(max(tzend),'19700101') as upto from t_timezones a
						left outer join  t_tzinfo b on a.ix_timezone = b.timezone 
						where id = @legacyId group by ix_timezone
				", _sqlc);
            da.SelectCommand.Parameters.AddWithValue("@legacyId", (object)legacyTimezoneId ?? DBNull.Value);
            DataSet ds = new DataSet();
            da.Fill(ds);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                this.Upto = (DateTime)ds.Tables[0].Rows[0]["upto"];
                this.TzIndex = (int)ds.Tables[0].Rows[0]["ix_timezone"];

                // timezone info must reach at least one year into the future
                if (this.Upto > DateTime.Now.AddYears(1))
                {
                    return true;
                }
            }

            return false;
        }

        private void LoadLegacyTimezone()
        {
            if (_tzTbl != null) return;
            if (TzIndex > -1)
            {
                SqlDataAdapter da = new SqlDataAdapter(
                    string.Format(@"select * from t_tzinfo b where timezone = {0} order by utcstart", TzIndex), _sqlc);
                DataSet ds = new DataSet();
                da.Fill(ds);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    _tzTbl = ds.Tables[0];
                    // Search starts at the newest period, which suits current dates.
                    _tzTblIdx = ds.Tables[0].Rows.Count - 1;
                    return;
                }
            }
            throw new ApplicationException(string.Format("no TimeZone Info found in t_tzinfo where timezone = {0}", TzIndex));
        }

        public static void DBUpdate_TimeZoneInfoId(SqlCommand sqlCmd)
        {
            // Adds the column only when it is missing, so running this twice does nothing.
            string sqlCmdText = @"
                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_timezones') AND name = 'timezoneinfo_id')
                    ALTER TABLE t_timezones ADD timezoneinfo_id varchar(200) NULL;
			";

            sqlCmd.CommandText = sqlCmdText;
            sqlCmd.ExecuteNonQuery();
        }


        #endregion

    }
}
