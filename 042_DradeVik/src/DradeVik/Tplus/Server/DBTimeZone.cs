/*
 * Links a .NET TimeZoneInfo to a row of t_timezones. The row's ix_timezone is kept as TzIndex, and
 * its id column holds a legacy text key built from the base offset, the daylight start and end in
 * the year 2000, and the daylight delta. The public constructor resolves the zone, and
 * UpdateDbTimezone looks the row up by timezoneinfo_id, then by legacy key, inserting or updating
 * only when the first lookup misses. GetTimezones reads rows and also writes back a system zone id
 * for any row that lacks one, so a read can change the table. A second group of methods fills
 * t_tzinfo with per-period offset rows for the UTC or local zone, using Upto as the end of the
 * covered range and _tzTbl as a cache.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Globalization;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus.Server
{
    public class DBTimeZone
    {
        #region Properties
        /// <summary>
        /// Identity value ix_timezone of the t_timezones row; -1 means no row is known yet, which
        /// makes InsertUpdateTimeZone insert instead of update.
        /// </summary>
        public int TzIndex { get; private set; } = -1;

        /// <summary>
        /// LegacyId of DBTimeZone, which retrieved from db table t_timezones[id] column
        /// </summary>
        string LegacyId { get; set; }

        /// <summary>
        /// If not null, then this timezone object is defined by a .net TimeZoneInfo object
        /// </summary>
        public string TimeZoneInfoId { get; private set; }
        /// <summary>
        /// Resolves the zone lazily from TimeZoneInfoId on first read and caches it; it stays null
        /// while the id is empty, and FindSystemTimeZoneById throws when the id is not a zone known
        /// to this machine.
        /// </summary>
        public TimeZoneInfo TimeZoneInfoObj {
            get {
                if (this._timeZoneInfoObj == null && !String.IsNullOrEmpty(TimeZoneInfoId))
                {
                    this._timeZoneInfoObj = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneInfoId);
                }
                return _timeZoneInfoObj; 
            }
        }

        /// <summary>
        /// Cache behind TimeZoneInfoObj; the public constructor fills it directly, so zones it
        /// resolved need no second lookup.
        /// </summary>
        private TimeZoneInfo _timeZoneInfoObj;

        /// <summary>
        /// End of the range already covered by t_tzinfo rows for this zone. The private constructor
        /// moves it to 100 years from now, and IsLegacyTimezoneInitialized resets it to this
        /// default or to the stored maximum tzend before GetInsertForLegacyLocalTimeZone generates
        /// rows from it.
        /// </summary>
        internal DateTime Upto { get; private set; } = new DateTime(1989, 12, 31);
        #endregion

        #region Contructors
        /// <summary>
        /// Base constructor for rows read from the database and for new rows; it keeps the
        /// connection for the t_tzinfo methods and leaves TzIndex at -1.
        /// </summary>
        private DBTimeZone(SqlConnection sqlc)
        {
            _sqlc = sqlc;
            this.Upto = DateTime.Now.AddYears(100);
        }
        /// <summary>
        /// Resolves the zone, then finds or creates its t_timezones row and copies that row's index
        /// and legacy key; UTC wins over any id, and no id means the machine's local zone. Example:
        /// (conn, "X", true) uses UTC and ignores "X". The lookups run commands on conn, so it must
        /// already be open.
        /// </summary>
        public DBTimeZone(SqlConnection conn, string timezoneInfoId = null, bool isTimeZoneUtc = false):this(conn)
        {
            TimeZoneInfo timezoneInfo;
            if (String.IsNullOrEmpty(timezoneInfoId))
            {
                timezoneInfo = isTimeZoneUtc ? TimeZoneInfo.Utc : TimeZoneInfo.Local;
                
            } else
            {
                timezoneInfo = isTimeZoneUtc ? TimeZoneInfo.Utc : TimeZoneInfo.FindSystemTimeZoneById(timezoneInfoId);
            }

            this.TimeZoneInfoId = timezoneInfo.Id;
            this._timeZoneInfoObj = timezoneInfo;

            // UpdateDbTimezone returns a separate DBTimeZone; only its index and legacy key are
            // copied into this instance.
            var td = UpdateDbTimezone(timezoneInfo, conn);
            this.TzIndex = td.TzIndex;
            this.LegacyId = td.LegacyId;
        }

        #endregion

        #region MISC
        public static string LocalTimezoneId { get { return TimeZoneInfo.Local.Id; } }
        public static string UtcTimezoneId { get { return TimeZoneInfo.Utc.Id; } }
        /// <summary>
        /// Returns the first row whose timezoneinfo_id equals the given id, or null when none
        /// matches; with duplicates, whichever row the server returns first is used.
        /// </summary>
        public static DBTimeZone GetTimeZone(SqlConnection conn, string timeZoneInfoId)
        {
            SqlParameter ptimezoneinfo_id = new SqlParameter("@timezoneinfo_id", timeZoneInfoId);
            var tzs = GetTimezones(conn, " timezoneinfo_id = @timezoneinfo_id", new SqlParameter[] { ptimezoneinfo_id });
            if (tzs.Count > 0) return tzs[0];
            return null;
        }
        /// <summary>
        /// Reads every t_timezones row, or only those matching cond, which is appended after WHERE
        /// as raw SQL text and may refer to the names in parameters. A SqlParameter can belong to
        /// only one command, so callers build fresh ones per call.
        /// </summary>
        public static List<DBTimeZone> GetTimezones(SqlConnection conn, string cond = null, SqlParameter[] parameters = null)
        {

            string sql = "select ix_timezone, id, timezoneinfo_id from t_timezones";
            if (!string.IsNullOrEmpty(cond))
            {
                sql += " WHERE " + cond;
            }

            List<DBTimeZone> tzs = new List<DBTimeZone>();
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                if(parameters != null)
                {
                    cmd.Parameters.AddRange(parameters);
                }

                // The reader is closed before the repair loop below because, without MARS, the
                // same connection cannot run the update commands while a reader is open on it.
                using (SqlDataReader reader= cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DBTimeZone t = GetItem(reader, conn);
                        tzs.Add(t);
                    }
                }
            }

            // update empty timezoneinfo_id
            for(int i = tzs.Count - 1; i >= 0; i--) { 
                var td = tzs[i];
                // Rows stored without a timezoneinfo_id are matched to a system zone and written
                // back; a row that still finds no match is rewritten with a NULL id each time it
                // is read.
                if(String.IsNullOrEmpty(td.TimeZoneInfoId))
	            {
                    UpdateTimezoneInfoId(td, conn);
                }
            }

            return tzs;
        }
        
        /// <summary>
        /// Finds the row for a zone in two steps, first by timezoneinfo_id and then by the legacy
        /// key computed from the zone. A row found by key gets the zone id attached and is updated;
        /// when no row exists, a new object with TzIndex -1 is inserted. Example: UTC with no
        /// stored row builds the key "00:00:00 2000-01-01T00:00:00 2000-12-31T00:00:00 00:00:00"
        /// and inserts it.
        /// </summary>
        private static DBTimeZone UpdateDbTimezone(TimeZoneInfo timezoneInfo, SqlConnection conn)
        {
            SqlParameter timezoneinfo_id = new SqlParameter("@timezoneinfo_id", timezoneInfo.Id);

            var tzs = GetTimezones(conn, " timezoneinfo_id = @timezoneinfo_id ", new SqlParameter[] { timezoneinfo_id });
            if(tzs.Count == 0) {
                string timezoneLegacyId = GetLegacyIdFromTimeZoneInfo(timezoneInfo);
                SqlParameter pLegacyId = new SqlParameter("@legacyId", SqlDbType.VarChar);
                pLegacyId.Value = timezoneLegacyId;

                // This lookup also goes through GetTimezones, so a matching row without a zone id
                // first gets whatever UpdateTimezoneInfoId finds, and that id is then overwritten
                // with this zone's id below.
                tzs = GetTimezones(conn, " id = @legacyId", new SqlParameter[] { pLegacyId });

                DBTimeZone tz;
                if (tzs.Count > 0)
                {
                    tz = tzs[0];
                } else
                {
                    tz = new DBTimeZone(conn);
                    tz.LegacyId = timezoneLegacyId;
                }

                tz.TimeZoneInfoId = timezoneInfo.Id;

                // Writes the id change; for a new object this also sets TzIndex from the inserted
                // identity.
                InsertUpdateTimeZone(tz, conn);
                return tz;
            }

            return tzs[0];
        }

        /// <summary>
        /// need to check LegacyId and updat by specific rule as designed
        /// </summary>
        public static void UpdateTimezoneInfoId(DBTimeZone tz, SqlConnection conn)
        {
            // Derives a system zone id for a row that has only a legacy key. The UTC key maps to
            // UTC directly. Any other key is split into its fields, and the first system zone with
            // the same base offset whose year-2000 daylight rule starts and ends at the same
            // moments is taken. Rows that already have an id are left untouched.
            if (!String.IsNullOrEmpty(tz.TimeZoneInfoId)) return;

            ReadOnlyCollection<TimeZoneInfo> timezones = TimeZoneInfo.GetSystemTimeZones();
            
            string utcLegacyTz = GetLegacyUtcTimezoneId();

            if (tz.LegacyId.Equals(utcLegacyTz))
            {
                tz.TimeZoneInfoId = DBTimeZone.UtcTimezoneId;
                InsertUpdateTimeZone(tz, conn);
                return;
            }

            // The key must have the four space-separated fields GetLegacyIdString writes. Example:
            // "01:00:00 2000-03-26T02:00:00 2000-10-29T03:00:00 01:00:00" gives offset 1 h, start
            // 26 Mar 2000 02:00, end 29 Oct 2000 03:00 and delta 1 h.
            string[] legacyParts = tz.LegacyId.Split(' ');
            TimeSpan baseUtcOffset = TimeSpan.Parse(legacyParts[0], CultureInfo.InvariantCulture);

            // Fields are taken in order from the space separated parts.
            DateTime dst_start = DateTime.ParseExact(legacyParts[1], @"yyyy-MM-ddTHH\:mm\:ss", null);
            DateTime dst_end = DateTime.ParseExact(legacyParts[2], @"yyyy-MM-ddTHH\:mm\:ss", null);
            TimeSpan dst_delta = TimeSpan.Parse(legacyParts[3], CultureInfo.InvariantCulture);

            // Only zones with a daylight rule covering 2000 can match here. Keys built with the
            // reference dates and zero delta therefore leave TimeZoneInfoId empty, except the UTC
            // key handled above.
            foreach (TimeZoneInfo timezoneInfo in timezones)
            {
                if(timezoneInfo.BaseUtcOffset == baseUtcOffset)
                {
                    var dayLightAdj = GetDayLightAdjustment(DBTimeZone.ReferenceDateStart, timezoneInfo);
                    if (dayLightAdj != null)
                        {
                        DateTime adjStart = TimeUtils.GetAdjustmentDate(dayLightAdj.DaylightTransitionStart, ReferenceDateStart.Year);
                        DateTime adjEnd = TimeUtils.GetAdjustmentDate(dayLightAdj.DaylightTransitionEnd, ReferenceDateStart.Year);
                        // When several zones share the offset and both transition dates, the first
                        // in GetSystemTimeZones order is taken.
                        if(adjStart == dst_start && adjEnd == dst_end) {
                            tz.TimeZoneInfoId = timezoneInfo.Id;
                            break;
                        }
                    }
                }
            }
            // Saved even when nothing matched, which writes the row back with a NULL
            // timezoneinfo_id.
            InsertUpdateTimeZone(tz, conn);
        }

        /// <summary>
        /// Builds the legacy key for a zone. UTC gets the fixed UTC key. A zone with a daylight
        /// rule covering 2000 gets its base offset, that year's transition dates and its delta. Any
        /// other zone gets its offset with 1 Jan and 31 Dec 2000 and zero delta, so a zero-offset
        /// zone without daylight saving gets the same key as UTC.
        /// </summary>
        public static string GetLegacyIdFromTimeZoneInfo(TimeZoneInfo timezone)
        {
            // This is a reference comparison with the TimeZoneInfo.Utc instance; another UTC
            // object without a daylight rule takes the general path, which yields the same key.
            if(timezone == TimeZoneInfo.Utc)
            {
                return GetLegacyUtcTimezoneId();
            }
            var daylightAdj = GetDayLightAdjustment(ReferenceDateStart, timezone);
            if(daylightAdj != null)
            {
                DateTime d1 = TimeUtils.GetAdjustmentDate(daylightAdj.DaylightTransitionStart, ReferenceDateStart.Year);
                DateTime d2 = TimeUtils.GetAdjustmentDate(daylightAdj.DaylightTransitionEnd, ReferenceDateStart.Year);
                return GetLegacyIdString(timezone.BaseUtcOffset, d1, d2, daylightAdj.DaylightDelta);
            } else
            {
                return GetLegacyIdString(timezone.BaseUtcOffset, ReferenceDateStart, ReferenceDateEnd, TimeSpan.Zero);
            }
        }

        /// <summary>
        /// Returns the first adjustment rule whose start and end years include asOfTime's year, or
        /// null when none does. Only years are compared, so a rule starting in mid-2000 still
        /// counts for 2000.
        /// </summary>
        public static TimeZoneInfo.AdjustmentRule GetDayLightAdjustment(DateTime asOfTime, TimeZoneInfo timezone)
        {
            foreach (TimeZoneInfo.AdjustmentRule adj in timezone.GetAdjustmentRules())
            {
                if(adj.DateStart.Year <= asOfTime.Year && adj.DateEnd.Year >= asOfTime.Year)
                {
                    return adj;
                }
            }
            return null;
        }

        /// <summary>
        /// Saves LegacyId and TimeZoneInfoId in one batch. A row with TzIndex &gt;= 0 is updated in
        /// place; otherwise a row is inserted and its new ix_timezone is read from the OUTPUT
        /// clause, and if that insert fails the index of an existing row with the same id is used
        /// instead. The index the batch returns is stored in TzIndex.
        /// </summary>
        private static void InsertUpdateTimeZone(DBTimeZone tz, SqlConnection conn)
        {
            string sql = @"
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


";
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddWithValue("@id", tz.LegacyId);
                // A null zone id is sent as DBNull, because a parameter whose value is null counts
                // as not supplied and the batch would fail.
                cmd.Parameters.AddWithValue("@timezoneinfo_id", (object)tz.TimeZoneInfoId ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@ix_timezone", tz.TzIndex);
                // The batch ends with SELECT @returnId, which is the single value ExecuteScalar
                // reads.
                int ix = (int)cmd.ExecuteScalar();
                if(ix != tz.TzIndex)
                {
                    tz.TzIndex = ix;
                }
            }
        }
        /// <summary>
        /// Builds an instance from the current reader row through the private constructor, so Upto
        /// is 100 years ahead and nothing is looked up. A NULL timezoneinfo_id leaves
        /// TimeZoneInfoId null, which makes GetTimezones try to fill it.
        /// </summary>
        private static DBTimeZone GetItem(SqlDataReader reader, SqlConnection conn)
        {
            DBTimeZone t = new DBTimeZone(conn);
            t.TzIndex = reader.GetInt32(reader.GetOrdinal("ix_timezone"));
            t.LegacyId = reader.GetString(reader.GetOrdinal("id"));

            int timezoneInfoIdIx = reader.GetOrdinal("timezoneinfo_id");
            if (!reader.IsDBNull(timezoneInfoIdIx))
                t.TimeZoneInfoId = reader.GetString(timezoneInfoIdIx);

            return t;
        }
        #endregion

        /// <summary>
        /// Connection kept for the instance methods that read and write t_tzinfo.
        /// </summary>
        private SqlConnection _sqlc;
        /// <summary>
        /// Cached t_tzinfo rows for TzIndex, loaded by LoadLegacyTimezone and cleared after
        /// LegacyUpdateDbTimezone writes new rows.
        /// </summary>
        private DataTable _tzTbl;
        /// <summary>
        /// Index of the last row in _tzTbl once loaded; -1 before that.
        /// </summary>
        private int _tzTblIdx = -1;

        /// <summary>
        /// Year 2000 is the reference year for every legacy key: daylight rules and transition
        /// dates are taken for it, and its first and last day stand in for zones without daylight
        /// saving.
        /// </summary>
        private static readonly DateTime ReferenceDateStart = new DateTime(2000, 1, 1);
        private static readonly DateTime ReferenceDateEnd = new DateTime(2000, 12, 31);

        /// <summary>
        /// Legacy id of the UTC timezone, as defined by legacy software
        /// </summary>
        private static string GetLegacyUtcTimezoneId()
        {
            return GetLegacyIdString(TimeSpan.Zero, ReferenceDateStart, ReferenceDateEnd, TimeSpan.Zero);
        }

        /// <summary>
        /// Local legacy key computed through the older TimeZone API from the offset on 1 Jan 2000
        /// and that year's daylight changes.
        /// </summary>
        private static string GetLegacyLocalTimezoneId()
        {
            TimeZone localTz = TimeZone.CurrentTimeZone;
            System.Globalization.DaylightTime daylightChange = localTz.GetDaylightChanges(2000);
            return GetLegacyIdString(localTz.GetUtcOffset(ReferenceDateStart),
                daylightChange.Start, daylightChange.End, daylightChange.Delta);
        }

        /// <summary>
        /// Key layout is the default TimeSpan text, two dates in sortable "s" format and the delta,
        /// each separated by a single space; UpdateTimezoneInfoId parses this layout back.
        /// </summary>
        private static string GetLegacyIdString(
            TimeSpan baseUtcOffset,
            DateTime start,
            DateTime end,
            TimeSpan delta
        )
        {
            return baseUtcOffset.ToString() + " " + start.ToString("s") + " " + end.ToString("s") + " " + delta.ToString();
        }

        //HERE FOR legacy support

        internal DateTime UtcToTz(DateTime utcdate)
        {
            // Both conversions go through TimeUtils with the zone object resolved from
            // TimeZoneInfoId, which is null for rows whose id is empty.
            return TimeUtils.ToDisplaytime(utcdate, false, this.TimeZoneInfoObj);
        }

        internal DateTime TzToUtc(DateTime tzdate)
        {
            return TimeUtils.ToUtctime(tzdate, false, this.TimeZoneInfoObj);
        }

        /// <summary>
        /// Creates an instance only to find or create the t_timezones row for the local zone, or
        /// for UTC when asked; the object itself is discarded.
        /// </summary>
        public static void LegacyInitTimezone(SqlConnection sqlc, bool isUtcTimeZone = false)
        {
            // init db timezone
            new DBTimeZone(sqlc, null, isUtcTimeZone);
        }


        /// <summary>
        /// Loads and caches this zone's t_tzinfo rows once, leaving _tzTblIdx at the last row. It
        /// throws ApplicationException when TzIndex is -1 or no rows exist.
        /// </summary>
        private void LoadLegacyTimezone()
        {
            if (_tzTbl != null) return;
            if (TzIndex > -1)
            {
                SqlDataAdapter da = new SqlDataAdapter(String.Format("select * from t_tzinfo b where timezone = {0}", TzIndex), _sqlc);
                DataSet ds = new DataSet();
                da.Fill(ds);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    _tzTbl = ds.Tables[0];
                    _tzTblIdx = ds.Tables[0].Rows.Count - 1;
                    return;
                }
            }
            throw new ApplicationException(String.Format("no TimeZone Info found in t_tzinfo where timezone = {0}", TzIndex));
        }

        /// <summary>
        /// Makes sure t_tzinfo covers more than a year ahead for the local or UTC legacy key; any
        /// other key returns false without writing. The first check also sets TzIndex and Upto,
        /// which the SQL below relies on: TzIndex -1 inserts a new t_timezones row, otherwise rows
        /// are added to the existing index. The result comes from a fresh coverage check after the
        /// batch.
        /// </summary>
        private bool LegacyUpdateDbTimezone(string legacyTimezoneId)
        {
            if (this.IsLegacyTimezoneInitialized(legacyTimezoneId))
            {
                return true;
            }

            bool isLocalLegacyTz = legacyTimezoneId == DBTimeZone.GetLegacyLocalTimezoneId();
            bool isUtcTz = legacyTimezoneId == DBTimeZone.GetLegacyUtcTimezoneId();

            if (!isLocalLegacyTz && !isUtcTz)
                return false;

            StringBuilder sb = new StringBuilder("begin transaction; declare @idx int; ");
            if (TzIndex < 0)
            {
                // @@IDENTITY gives the ix_timezone just inserted, which the t_tzinfo inserts use
                // through @idx.
                sb.Append("\n insert into t_timezones (id) values (@legacyId); set @idx = (SELECT @@IDENTITY); ");
            }
            else
            {
                sb.AppendFormat("\n set @idx = {0}; ", TzIndex);
            }

            // UTC gets one row from 1989-01-01 to 2100-12-31 with zero shift, as local and UTC
            // times are equal throughout.
            if (isUtcTz)
            {
                sb.AppendFormat("\n insert into t_tzinfo (timezone, tzstart, utcstart, shift, tzend, utcend, nextshift ) " +
                    " values (@idx, N'{0}',N'{1}',{2},N'{3}',N'{4}',{5}); ",
                    new DateTime(1989, 1, 1).ToString("s"), new DateTime(1989, 1, 1).ToString("s"), 0,
                    new DateTime(2100, 12, 31).ToString("s"), new DateTime(2100, 12, 31).ToString("s"), 0
                );
            }
            else
            {
                sb = GetInsertForLegacyLocalTimeZone(sb);
            }

            // All inserts run in one transaction; afterwards the cached table is dropped so the
            // next load sees the new rows.
            sb.Append("\n commit transaction");
            SqlCommand cmd = new SqlCommand(sb.ToString(), this._sqlc);
            cmd.Parameters.AddWithValue("@legacyId", legacyTimezoneId);
            cmd.ExecuteNonQuery();

            this._tzTbl = null;
            return this.IsLegacyTimezoneInitialized(legacyTimezoneId);
        }

        /// <summary>
        /// Appends t_tzinfo inserts from Upto until Upto passes two years from now, one year per
        /// loop, using the local zone's daylight changes. Each year adds a standard-time row from
        /// Upto to the daylight start and a daylight row from start to end, then Upto becomes the
        /// daylight end. shift is the UTC offset in minutes at the row start, nextshift the offset
        /// looked up at or just after its end, and the utc columns come from ToUniversalTime, which
        /// treats the dates as local.
        /// </summary>
        private StringBuilder GetInsertForLegacyLocalTimeZone(StringBuilder sql)
        {
            TimeZone localTz = TimeZone.CurrentTimeZone;
            while (Upto < DateTime.Now.AddYears(2))
            {
                System.Globalization.DaylightTime legacyDaylightTime;
                // Uses the year after Upto: from the default 1989-12-31 the first year is 1990,
                // and after a row ends at a daylight end the next loop moves to the following
                // year.
                legacyDaylightTime = localTz.GetDaylightChanges(Upto.Year + 1);

                // This holds for a year without daylight saving, where start and end are reported
                // as DateTime.MinValue; one last row running to 2999-01-01 then closes the table.
                if (Upto >= legacyDaylightTime.End)
                {
                    DateTime end = new DateTime(2999, 1, 1);
                    sql.AppendFormat("\n insert into t_tzinfo (timezone, tzstart, utcstart, shift, tzend, utcend, nextshift ) values (@idx, N'{0}',N'{1}',{2},N'{3}',N'{4}',{5}); ",
                        this.Upto.ToString("s"), this.Upto.ToUniversalTime().ToString("s"), (int)localTz.GetUtcOffset(this.Upto).TotalMinutes,
                        end.ToString("s"), end.ToUniversalTime().ToString("s"), (int)localTz.GetUtcOffset(end.Add(legacyDaylightTime.Delta)).TotalMinutes);
                    break;
                }

                // Example: a zone at +60 minutes with a 1 h delta gets shift 60 and nextshift 120
                // on this row, and shift 120 on the daylight row below.
                sql.AppendFormat("\n insert into t_tzinfo (timezone, tzstart, utcstart, shift, tzend, utcend, nextshift ) values (@idx, N'{0}',N'{1}',{2},N'{3}',N'{4}',{5}); ",
                    this.Upto.ToString("s"), this.Upto.ToUniversalTime().ToString("s"), (int)localTz.GetUtcOffset(this.Upto).TotalMinutes,
                    legacyDaylightTime.Start.ToString("s"), legacyDaylightTime.Start.ToUniversalTime().ToString("s"), (int)localTz.GetUtcOffset(legacyDaylightTime.Start.Add(legacyDaylightTime.Delta)).TotalMinutes);
                sql.AppendFormat("\n insert into t_tzinfo (timezone, tzstart, utcstart, shift, tzend, utcend, nextshift ) values (@idx, N'{0}',N'{1}',{2},N'{3}',N'{4}',{5}); ",
                    legacyDaylightTime.Start.ToString("s"), legacyDaylightTime.Start.ToUniversalTime().ToString("s"),
                    (int)localTz.GetUtcOffset(legacyDaylightTime.Start.Add(legacyDaylightTime.Delta)).TotalMinutes,
                    legacyDaylightTime.End.ToString("s"), legacyDaylightTime.End.ToUniversalTime().ToString("s"), (int)localTz.GetUtcOffset(legacyDaylightTime.End).TotalMinutes);
                this.Upto = legacyDaylightTime.End;
            }
            return sql;
        }
        /// <summary>
        /// Looks up the t_timezones row for the key with the latest tzend among its t_tzinfo rows,
        /// using 1970-01-01 when it has none, and sets TzIndex and Upto from it; without a row they
        /// stay -1 and 1989-12-31. Returns true only when coverage reaches more than one year past
        /// now. Example: a row with no t_tzinfo rows gives Upto 1970-01-01 and false, so generation
        /// starts again at 1971.
        /// </summary>
        private bool IsLegacyTimezoneInitialized(string legacyTimezoneId)
        {
            this.TzIndex = -1;
            this.Upto = new DateTime(1989, 12, 31);

            SqlDataAdapter da = new SqlDataAdapter(@"
					select ix_timezone, coalesce(max(tzend),'19700101') as upto from t_timezones a
						left outer join  t_tzinfo b on a.ix_timezone = b.timezone 
						where id = @legacyId group by ix_timezone
				", _sqlc);
            // A null key is sent as an empty string, which matches only a row whose id is empty.
            da.SelectCommand.Parameters.AddWithValue("@legacyId", (object)legacyTimezoneId ?? String.Empty);
            DataSet ds = new DataSet();
            da.Fill(ds);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Upto = (DateTime)ds.Tables[0].Rows[0]["upto"];
                this.TzIndex = (int)ds.Tables[0].Rows[0]["ix_timezone"];

                if (Upto > DateTime.Now.AddYears(1))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the nullable timezoneinfo_id column to t_timezones only when it is missing, so it
        /// can run repeatedly; it overwrites the CommandText of the caller's command.
        /// </summary>
        public static void DBUpdate_TimeZoneInfoId(SqlCommand sqlCmd)
        {
            string update_sql =
            @"
                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_timezones') AND name = 'timezoneinfo_id')
                    ALTER TABLE t_timezones ADD timezoneinfo_id varchar(200) NULL;
			";
            sqlCmd.CommandText = update_sql;
            sqlCmd.ExecuteNonQuery();
        }

    }


}
