/*
 * Reads a driver's tachograph events and related change markers from SQL Server, both to decide
 * which drivers and days must be recalculated and to supply the event list for activity
 * reconstruction. Shared comma-separated type and subtype filters are spliced into the SQL text,
 * while per-call values are passed as parameters. Change detection relies on rowversion stamps: a
 * row whose stamp is greater than a stored stamp has changed since that stamp was taken.
 * LoadDriverEvents builds its query with GetLoadDriverEventsSql, reads and relabels the rows, and
 * may append a synthetic pause. It then passes the list to
 * IgnoreOverlappedManualEntriesFromDifferentCards, which relabels manual card entries that come
 * before an earlier card's last inserted event and saves the cut-off for each card.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Diagnostics;


using DradeVik.Tplus;
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.Common;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Factories;

using EventTypes = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes;
using EventSubtypes = GaltaFen.DataContract.TachoGroups.EventSubtypes;
using ActivityDetailFlags = GaltaFen.DataContract.TachoGroups.ActivityDetailFlags;


namespace Tplus.Server.DBEntities.SqlLoaders
{
    public static class EventLoaderServer
    {
        /// <summary>
        /// Event types left out by every event query that uses it. It is spliced into a NOT IN
        /// (...) list, so it must stay a comma-separated list of integers with no quotes.
        /// </summary>
        private static readonly string EXCLUDEEVENTTYPES = "0";
        /// <summary>
        /// Also leaves out etype 2, which the ordering comments in GetLoadDriverEventsSql label as
        /// vehicle events. Queries that use it therefore see only non-vehicle sources.
        /// </summary>
        private static readonly string EXCLUDEEVENTTYPESNOVEHICLE = "0" + "," + "2";
        /// <summary>
        /// Subtype whitelist for the event load and for the per-day change flag. An event whose
        /// esubtype is not listed here is neither loaded nor counted as a change. It must stay a
        /// comma-separated integer list because it is spliced into IN (...).
        /// </summary>
        private static readonly string ACTIVITYEVENTS = "1048,1112,1176,1240,1272,"
                                                        + "1040,1104,1168,1232,1264,1136,"
                                                        + "1032,1096,1160,1224,1128,1256,"
                                                        + "1024,1088,1152,1216,1120,1248,"
                                                        + "1056,1080,1072,1064,"
                                                        + "1184,1208,1200,1192,"
                                                        + "1281,1280,3,4,1,2,"
                                                        + "32513,32514,"
                                                        + "8705,8706,8707,8708,8709,8710";
        /// <summary>
        /// The change-detection queries use this list, so subtype 0 counts as an affecting change
        /// in addition to every activity subtype.
        /// </summary>
        private static readonly string AFFECTINGEVENTS = "0" + "," + ACTIVITYEVENTS;

        internal static byte[] GetDbStamp(SqlConnection sqlc)
        {
            // @@dbts is the database's current rowversion value. A caller can keep it and later
            // select rows whose stamp is greater than it to find what changed afterwards.
            return (byte[])new SqlCommand("select @@dbts".fmt(), sqlc).ExecuteScalar();
        }

        public static byte[] GetVuStampToSkip(SqlConnection sqlc, SqlTransaction tran = null)
        {
            // Takes the largest stamp among t_db_version rows that pass the version test and were
            // updated within the last two years. When the scalar is not a byte array, Def returns
            // its null fallback.
            return new SqlCommand(@"select max(stamp) from t_db_version where dbo.f_sortable_version(current_ver) <= dbo.f_sortable_version('1.28.8.0') and updated > DATEADD(year,-2,GETDATE())", sqlc, tran).ExecuteScalar().Def<byte[]>(null);
        }

        internal static DataTable PreUpdateCheck(SqlConnection sqlc, DBTimeZone dbtz, string cond, string schema = "")
        {
            // Returns one row per driver whose stored day-activity status is missing or older than
            // a change in any source table. The caller's cond is inserted right after the FROM
            // clause and is followed by " AND (...)", so it must begin with a WHERE.
            var ds = new DataSet();

            string selectCommand;
            var cmd = new SqlCommand();

            if (cond == null)
            {
                // A null condition selects active drivers of user 0 whose link_access is -1.
                cond = " WHERE ix_user = 0 AND is_activ = 1 AND link_access = -1 ";
            }
            else if (cond.StartsWith(" where ix_user = 0 and ix_driver in "))
            {
                // A condition of exactly this shape is rebuilt with one BigInt parameter per id.
                // Example: "(5, 7)" gives "5" and " 7"; long.TryParse allows leading white space,
                // so the condition becomes "in (@driverId0,@driverId1)". Only the id list is
                // carried into the rebuilt text.
                int p0 = cond.IndexOf('(');
                int p1 = cond.IndexOf(')');
                // An empty list "()" splits into one empty string, which fails TryParse, so the
                // condition is kept as it was passed.
                if (p0 >= 0 && p1 >= 0 && p1 > p0)
                {
                    string[] ids = cond.Substring(p0 + 1, p1 - p0 - 1).Split(',');
                    long[] driverIds = new long[ids.Length];
                    bool valid = true;
                    for (int i = 0; i < driverIds.Length; i++)
                    {
                        long l;
                        if (long.TryParse(ids[i], out l))
                            driverIds[i] = l;
                        else
                        {
                            valid = false;
                            break;
                        }
                    }
                    // If any id fails to parse, or there are 1000 or more ids, the original text
                    // is used unchanged. The bound keeps the request well under SQL Server's limit
                    // of 2100 parameters.
                    if (valid && driverIds.Length < 1000)
                    {
                        string[] driverParams = new string[driverIds.Length];
                        for (int i = 0; i < driverIds.Length; i++)
                        {
                            var p = new SqlParameter("@driverId" + i, SqlDbType.BigInt) { Value = driverIds[i] };
                            cmd.Parameters.Add(p);
                            driverParams[i] = p.ParameterName;
                        }
                        cond = " where ix_user = 0 and ix_driver in (" + string.Join(",", driverParams) + ")";
                    }
                }
            }

            // Each EXISTS compares a source table's stamp with the status row's to_stamp, and any
            // newer row selects the driver. The status filters sit in the LEFT JOIN's ON clause,
            // so a status row from another timezone, or one updated before today, counts as
            // missing (to_stamp IS NULL). DISTINCT removes duplicates when several status rows
            // match. A non-empty schema is put directly before the table names.
            selectCommand = @"
                SELECT DISTINCT
                    d.ix_driver,
                    d.stamp,
                    d.inh_stamp,
                    d.date_start,
                    d.date_end,
                    d.saldo_law,
                    d.start_calculation,
                    d.target_time,
                    d.saldo_intern,
                    d.saldo_vacation,
                    d.inh_tariffmodel

                FROM " + schema + @"v_drivers_tree d 
                    LEFT OUTER JOIN " + schema + @"t_driver_day_activity_status s on s.id_driver = d.ix_driver AND s.timezone = @timezone AND s.updated >= @referenceDate

                " + cond + @" AND (s.to_stamp IS NULL
                    OR d.inh_stamp > s.to_stamp
                    OR EXISTS (SELECT * FROM " + schema + @"t_events e INNER JOIN " + schema + @"t_actuators_ids a ON e.actuator_id = a.id WHERE a.actuator = d.ix_driver
                                AND e.etype NOT IN (" + EXCLUDEEVENTTYPES + @") AND e.esubtype IN (" + AFFECTINGEVENTS + @")
                                AND e.stamp > s.to_stamp)
                    --in the driver supplement, ignore system entries 
                    OR exists (SELECT * FROM " + schema + $@"t_driver_supplement ds WHERE ds.ix_driver = d.ix_driver AND is_system_entry = 0 AND ds.stamp > s.to_stamp)
                    OR exists (SELECT * FROM " + schema + $@"t_tima_history th WHERE th.id_timamodel = d.inh_id_timamodel AND th.stamp > s.to_stamp)
                    OR exists (SELECT * FROM " + schema + $@"t_timadayexceptions td WHERE td.id_driver = d.ix_driver AND td.stamp > s.to_stamp)
                    OR exists (SELECT * FROM " + schema + $@"t_timarouleexceptions tr WHERE tr.id_driver = d.ix_driver AND tr.stamp > s.to_stamp)
                    OR exists (SELECT * FROM " + schema + $@"t_tariff_history tt WHERE tt.tariffmodelid = d.inh_tariffmodel AND tt.stamp > s.to_stamp)
                    OR exists (SELECT 1 FROM " + schema + @"t_drivers_to_update du WHERE du.ix_driver = d.ix_driver AND du.stamp > s.to_stamp))
            ";

            cmd.Connection = sqlc;
            cmd.CommandText = selectCommand;
            // Only status rows computed for this DBTimeZone index can count as up to date.
            var p2 = new SqlParameter("@timezone", SqlDbType.Int) { Value = dbtz.TzIndex };
            cmd.Parameters.Add(p2);
            // DateTime.Today is local midnight, so a status row last updated on an earlier day
            // forces the driver to be recalculated again.
            var p3 = new SqlParameter("@referenceDate", SqlDbType.DateTime) { Value = DateTime.Today };
            cmd.Parameters.Add(p3);

            // The timeout of 1200 seconds allows for the many EXISTS probes that run for each
            // driver.
            var da = new SqlDataAdapter(cmd) { SelectCommand = { CommandTimeout = 1200 } };

            da.Fill(ds);

            // The query returns a single result set, so only the first table is used.
            return ds.Tables[0];
        }

        internal static bool GetInhibitMirroringOption(SqlConnection sqlc, string schema = "")
        {
            // Returns true when user 2's Global_ProgOptions/programOptions setting contains
            // "10001" anywhere in its value, because LIKE '%...%' matches a substring. The schema
            // is put before t_settings through fmt.
            var query = @"
                if exists (select 1 from {0}t_settings where ix_user = @user and section = @section and name = @name and value like @value)
                    select 1;
                else
                    select 0;
			".fmt(schema);
            var cmd = new SqlCommand(query, sqlc) { CommandTimeout = 300 };
            cmd.Parameters.AddWithValue("@user", 2);
            cmd.Parameters.AddWithValue("@section", "Global_ProgOptions");
            cmd.Parameters.AddWithValue("@name", "programOptions");
            cmd.Parameters.AddWithValue("@value", "%10001%");
            return cmd.ExecuteScalar().Def(0) == 1;
        }

        internal static DataSet LoadActionInfoFlags(SqlConnection sqlc, long actuator, DateTime from, DateTime to)
        {
            // Fills #days with one row for each calendar day from `from` through to+1, since
            // placeholder {2} is to.AddDays(1). Example: from = 1 Mar and to = 2 Mar give rows for
            // 1, 2 and 3 Mar. Each row's UTC window starts at local midnight of `from` converted
            // to UTC and moves forward 24 hours per row. log_stamp becomes the largest to_stamp
            // among t_log rows of enum_type 2 that cover the day, or NULL when there is none.
            var sql = @"
                set nocount on
                DECLARE @day DATETIME; 
                DECLARE @from DATETIME; 
                DECLARE @to DATETIME; 
                SET @day = N'{1}'
                SET @from = N'{12}'
                SET @to = dateadd(dd,1,@from)
                CREATE TABLE #days (
	                date_d DATETIME PRIMARY KEY
	                ,utc_from DATETIME
	                ,utc_to DATETIME
                 	,log_stamp binary(8)
               );
                WHILE @day <= N'{2}'
                BEGIN
                    INSERT INTO #days VALUES (@day,@from,@to,0x0000000000000000);
                    SET @day = dateadd(dd,1,@day) 
                    SET @from = @to;
                    SET @to = dateadd(dd,1,@to) 
                END
                update #days set log_stamp = (select max(lg.to_stamp) from t_log lg where lg.driverid = {3} and lg.date_from <= date_d and lg.date_to >= date_d and lg.enum_type = 2)
				select dd.date_d,
	            (select case coalesce(max(r.parse_state),0) when 2 then {4} when 0 then 0x00 else {5} end 
		                + case when max(r.firstdtime) >= dd.utc_from then {6} else 0 end
		                + case when min(r.collection_dtime) <  dd.utc_to then {7} else 0 end
	                 from t_references r where r.collection_dtime >= dd.utc_from and r.firstdtime < dd.utc_to
		                and reftype = 1 and r.source_id in (select a.ix_identification from t_actuators_ids a where a.actuator = {3}))
	                + case when dd.log_stamp > 0x0000000000000000 then {8} else 0 end
	                + case when exists (select * from t_events  e where  e.actuator_id in (select a.id from t_actuators_ids a where a.actuator = {3})  
		                and e.edatetime >= dd.utc_from and e.edatetime < dd.utc_to 
		                 and e.etype not in ({11}) and e.stamp > dd.log_stamp and e.esubtype in ({13}))
		                then {9} else 0 end
                    + case when exists (select * from t_driver_supplement s where s.ix_driver = {3} and s.date_d >= dd.date_d  and s.date_d < dateadd(dd,1,dd.date_d)
			                                and s.stamp > dd.log_stamp)
		                then {10} else 0 end
                as flag
                from #days dd 
                group by dd.date_d,dd.utc_from,dd.utc_to,dd.log_stamp
                order by dd.date_d
                drop table #days
                set nocount on
				".fmt("", //0
                    from.ToString("yyyyMMdd"), //1
                    to.AddDays(1).ToString("yyyyMMdd"), //2
                    actuator,//3
                    ((ushort)ActionInfoFlag.Parsed).ToString("d"), //4
                    ((ushort)ActionInfoFlag.ParseError).ToString("d"), //5
                    ((ushort)ActionInfoFlag.FirstRefEvent).ToString("d"),//6
                    ((ushort)ActionInfoFlag.LastRefEvent).ToString("d"),//7
                    ((uint)ActionInfoFlag.Verified).ToString("d"),//8
                    ((uint)ActionInfoFlag.EventChanged).ToString("d"),//9
                    ((uint)ActionInfoFlag.SupplChanged).ToString("d"), //10
                    EXCLUDEEVENTTYPESNOVEHICLE, //11
                    from.Date.ToUniversalTime().ToString("s"), //12
                    ACTIVITYEVENTS //13
                    );

            // Dates are written as yyyyMMdd and the UTC start in the sortable "s" format, forms
            // SQL Server reads the same under any language setting. ToUniversalTime treats an
            // Unspecified or Local kind as local time.
            var da = new SqlDataAdapter(sql, sqlc);
            var ds = new DataSet();
            da.Fill(ds);
            // Making date_d the primary key lets callers look up a day's flag with Rows.Find.
            ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns[0] };
            return ds;

        }

        internal static DateTime GetOldestModifiedNonVehicleEventDate(SqlConnection sqlc, long ix_driver, DateTime afterDate, byte[] stamp, string schema = "")
        {
            // Gives the earliest time, on or after afterDate, of an affecting non-vehicle event
            // for this driver whose stamp is newer than the given stamp. It returns
            // DateTime.MaxValue when Def falls back. @actuator holds the driver id because
            // t_actuators_ids.actuator refers to the driver.
            var sql = @"
					select min(e.edatetime) from {0}t_events e 
						inner join {0}t_actuators_ids a on e.actuator_id = a.id
						where e.edatetime >= @edatetime and e.etype not in ({1}) and e.esubtype in ({2})
						and a.actuator = @actuator and e.stamp > @stamp
			".fmt(schema, EXCLUDEEVENTTYPESNOVEHICLE, AFFECTINGEVENTS);
            var cmd = new SqlCommand(sql, sqlc) { CommandTimeout = 300 };
            // Binary(8) matches the width of a rowversion stamp.
            cmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = stamp;
            cmd.Parameters.AddWithValue("@edatetime", afterDate);
            cmd.Parameters.AddWithValue("@actuator", ix_driver);
            return cmd.ExecuteScalar().Def(DateTime.MaxValue);
        }

        internal static DateTime GetOldestModifiedEventDate(SqlConnection sqlc, long ix_driver, DateTime afterDate, byte[] stamp, string schema = "")
        {
            // Same search as the non-vehicle variant, but vehicle events are included and only
            // times strictly after afterDate are taken.
            var sql = @"
					select min(e.edatetime) from {0}t_events e 
						inner join {0}t_actuators_ids a on e.actuator_id = a.id
						where e.etype not in ({1}) and e.esubtype in ({2})
						and a.actuator = @actuator and e.edatetime > @edatetime
                        and e.stamp > @stamp;
			".fmt(schema, EXCLUDEEVENTTYPES, AFFECTINGEVENTS);
            var cmd = new SqlCommand(sql, sqlc) { CommandTimeout = 300 };
            cmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = stamp;
            cmd.Parameters.AddWithValue("@edatetime", afterDate);
            cmd.Parameters.AddWithValue("@actuator", ix_driver);
            return cmd.ExecuteScalar().Def(DateTime.MaxValue);
        }

        internal static DateTime GetLastModifiedEventDate(SqlConnection sqlc, long ix_driver, byte[] stamp, DateTime max_date, string schema = "")
        {
            // Gives the latest changed affecting event no later than midnight at the start of
            // max_date's day. Events later on that same day are not included, and the fallback is
            // DateTime.MinValue.
            var sql = @"
					select max(e.edatetime) from {0}t_events e 
						inner join {0}t_actuators_ids a on e.actuator_id = a.id
						where  e.etype not in ({1}) and e.esubtype in ({2}) and a.actuator = @actuator and e.stamp > @stamp and e.edatetime <= @edatetime
			".fmt(schema, EXCLUDEEVENTTYPES, AFFECTINGEVENTS);
            var cmd = new SqlCommand(sql, sqlc) { CommandTimeout = 300 };
            cmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = stamp;
            cmd.Parameters.AddWithValue("@actuator", ix_driver);
            cmd.Parameters.AddWithValue("@edatetime", max_date.Date);
            return cmd.ExecuteScalar().Def(DateTime.MinValue);
        }

        internal static DateTime GetFirstEventAfterDate(SqlConnection sqlc, long ix_driver, DateTime start_date, string schema = "")
        {
            // Gives the earliest affecting event from midnight of start_date onward, whatever its
            // stamp, with DateTime.MaxValue as the fallback.
            var sql = @"
				select min(e.edatetime) from {0}t_events e 
					inner join {0}t_actuators_ids a on e.actuator_id = a.id
					where e.etype not in ({1}) and e.esubtype in ({2})  
					and a.actuator = @actuator and e.edatetime >= @edatetime
			".fmt(schema, EXCLUDEEVENTTYPES, AFFECTINGEVENTS);
            var cmd = new SqlCommand(sql, sqlc) { CommandTimeout = 300 };
            cmd.Parameters.AddWithValue("@actuator", ix_driver);
            cmd.Parameters.AddWithValue("@edatetime", start_date.Date);
            return cmd.ExecuteScalar().Def(DateTime.MaxValue);
        }

        internal static DateTime GetLastEventDate(SqlConnection sqlc, long ix_driver, DateTime start_date, DateTime max_date, string schema = "")
        {
            // The fallback is start_date.Date, so when there are no events the result equals the
            // lower bound of the range. Both bounds are truncated to midnight, so events after
            // midnight of max_date's day are not included.
            var sql = @"
				select max(e.edatetime) from {0}t_events e 
					inner join {0}t_actuators_ids a on e.actuator_id = a.id
					where e.etype not in ({1}) and e.esubtype in ({2})  
					and a.actuator = @actuator and e.edatetime >= @start_date and e.edatetime <= @max_date
			".fmt(schema, EXCLUDEEVENTTYPES, AFFECTINGEVENTS);
            var cmd = new SqlCommand(sql, sqlc) { CommandTimeout = 300 };
            cmd.Parameters.AddWithValue("@actuator", ix_driver);
            cmd.Parameters.AddWithValue("@start_date", start_date.Date);
            cmd.Parameters.AddWithValue("@max_date", max_date.Date);
            return cmd.ExecuteScalar().Def(start_date.Date);
        }

        /// <summary>
        /// last download of card data
        /// </summary>
        internal static DateTime GetLastCardDownloadDate(SqlConnection sqlc, long ix_driver, string schema = "")
        {
            // Gives the latest lastdtime over the driver's reftype 1 references, with 1970-01-01
            // as the fallback.
            var sql = @"
                select max(r.lastdtime) from  {0}t_references r
                    inner join {0}t_actuators_ids a on r.source_id = a.ix_identification
                    where r.reftype = 1 and a.actuator = @actuator
			".fmt(schema, ix_driver);

            var cmd = new SqlCommand(sql, sqlc) { CommandTimeout = 300 };
            cmd.Parameters.AddWithValue("@actuator", ix_driver);
            return cmd.ExecuteScalar().Def(new DateTime(1970, 1, 1));
        }

        /// <summary>
        /// last download of card data, that has already been computed
        /// </summary>
        internal static DateTime? GetLastComputedCardDownloadDate(SqlConnection sqlc, long ix_driver, string schema = "")
        {
            // Gives the latest day_date whose flag_info has bit 0x40 set, or null when no day has
            // it.
            var sql = @"
                select max(day_date) from {0}t_driver_day_activities 
                    where driverid = @driverid and flag_info & 0x40 = 0x40
			".fmt(schema, ix_driver);

            var cmd = new SqlCommand(sql, sqlc) { CommandTimeout = 300 };
            cmd.Parameters.AddWithValue("@driverid", ix_driver);
            return cmd.ExecuteScalar().Def<DateTime?>(null);
        }

        internal static Dictionary<DateTime, int> GetDistances(SqlConnection sqlc, long ix_driver, DateTime from, DateTime to)
        {
            // Gives one value per calendar day from subtype 0x0900 events between midnight of
            // `from` and the end of the `to` day. The rows are not ordered, so when a day has
            // several events the value kept is whichever row is read first.
            var sql = @"
                select e.edatetime, v.value from t_events_base e
	                inner join t_event_values v on v.event_id = e.ix_event
                where e.esubtype = 0x0900 
	                and e.actuator_id in (select a.id from t_actuators_ids a where a.actuator = @driverid)
	                and e.edatetime >= @from and e.edatetime < @to;
			";
            var result = new Dictionary<DateTime, int>();
            using (var cmd = new SqlCommand(sql, sqlc))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@driverid", ix_driver);
                cmd.Parameters.AddWithValue("@from", from.Date);
                cmd.Parameters.AddWithValue("@to", to.AddDays(1).Date);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Truncating to the date collects all of one day's events under a single
                        // key.
                        var edatetime = reader.GetDateTime(0).Date;
                        if (!result.ContainsKey(edatetime))
                            result.Add(edatetime, int.Parse(reader.GetString(1)));
                    }
                }
            }
            return result;
        }

        internal static DateTime GetLastPartialDistance(SqlConnection sqlc, long ix_driver, DateTime from, DateTime to, out int distance)
        {
            // Takes the latest 0x0901 event in the window whose actuator id has no 0x0900 event
            // later in time, at any date. It returns that event's date and value, or
            // DateTime.MaxValue with distance 0 when no row qualifies.
            var sql = @"
                select top(1) e.edatetime, v.value from t_events_base e
	                inner join t_event_values v on v.event_id = e.ix_event
                where esubtype = 0x0901
	                and not exists ((select 1 from t_events_base e2 where e2.esubtype = 0x0900 and e2.actuator_id = e.actuator_id and e2.edatetime > e.edatetime))
	                and actuator_id in (select a.id from t_actuators_ids a where a.actuator = @driverid)
	                and edatetime >= @from and edatetime < @to
	                order by e.edatetime desc
			";

            var result = DateTime.MaxValue;
            using (var cmd = new SqlCommand(sql, sqlc))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@driverid", ix_driver);
                cmd.Parameters.AddWithValue("@from", from.Date);
                cmd.Parameters.AddWithValue("@to", to.AddDays(1).Date);
                // distance is set before the read so the out parameter has a value even when no
                // row comes back.
                distance = 0;
                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        result = ((DateTime)reader[0]).Date;
                        distance = int.Parse(reader.GetString(1));
                    }
                }
            }
            return result;
        }

        internal static bool HasDistanceBefore(SqlConnection sqlc, long ix_driver, DateTime from)
        {
            // True when the driver has any 0x0900 event before midnight of `from`.
            var sql = @"
                if exists (select 1 from t_events_base where esubtype = 0x0900 
		                and actuator_id  in (select a.id from t_actuators_ids a where a.actuator = @driverid) and edatetime < @from)
	                select 1 else select 0
			";

            using (var cmd = new SqlCommand(sql, sqlc))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@driverid", ix_driver);
                cmd.Parameters.AddWithValue("@from", from.Date);
                return (cmd.ExecuteScalar().Def(0) > 0);
            }
        }

        public static DateTime? GetOutOfScopeStart(SqlConnection sqlc, long ix_driver, DateTime startDate)
        {
            // Finds the latest 0x2201 event of etype 1 or 2 before the start day. It returns that
            // time only if no 0x2202, subtype 3 or subtype 1281 event follows it before the start
            // day; a 1281 event stamped exactly 23:59:59 does not count. Otherwise it returns
            // NULL.
            var sql = @"
                    declare @out_on datetime
	                set @out_on = (select max(e.edatetime)
					                    FROM  t_events e 
					                    INNER JOIN t_actuators_ids ai ON e.actuator_id = ai.id
					                    WHERE e.esubtype in (0x2201)
											                        and e.etype in (1,2)
											                        and ai.actuator=@actuator
											                        and e.edatetime < @start_date
					                    )
	                if(@out_on is not null)
	                begin
		                if exists( select 1 from  t_events e 
						                INNER JOIN t_actuators_ids ai ON e.actuator_id = ai.id
						                WHERE e.esubtype in (0x2202,3,1281)
												            and e.etype in (1,2)
															and not (e.esubtype = 1281 and datepart(hour,e.edatetime) = 23 
																and datepart(minute,e.edatetime) = 59 and datepart(second,e.edatetime) = 59 )
												            and e.edatetime > @out_on
												            and ai.actuator=@actuator
												            and e.edatetime < @start_date
						        )
		                select null
		                else
		                select @out_on
	                end
	                else
		                select  @out_on
                    ";

            var cmd = new SqlCommand(sql, sqlc) { CommandTimeout = 300 };
            cmd.Parameters.AddWithValue("@actuator", ix_driver);
            cmd.Parameters.AddWithValue("@start_date", startDate.Date);

            var res = cmd.ExecuteScalar();
            // A NULL result arrives as DBNull, which fails the DateTime type test and maps to
            // null.
            if (res is DateTime)
                return (DateTime?)res;

            return null;
        }

        internal static List<Tplus.SQLServer.Entities.Event> LoadDriverEvents(SqlConnection sqlc, 
            long driverId, 
            DateTime start, 
            DateTime end,
            DateTime? loadVuFrom,
            byte[] firstNoErrorVuEventStamp,
            bool forShift = false,
            bool ignoreOverlappedManualEntries = true)
        {
            // The latest affecting event up to two days ahead. It is later used to tell whether
            // the loaded list stops at the driver's last known event.
            DateTime lastEventDate = GetLastEventDate(sqlc, driverId, start, DateTime.Now.AddDays(2));

            var sql = GetLoadDriverEventsSql(
                start, 
                end, 
                loadVuFrom, 
                firstNoErrorVuEventStamp, 
                forShift);

            // The capacity estimates one event per hour of the window.
            List<Tplus.SQLServer.Entities.Event> events = new List<Tplus.SQLServer.Entities.Event>((int)(end - start).TotalHours);
            using (SqlCommand cmd = sqlc.CreateCommand())
            {
                cmd.CommandTimeout = 600;
                cmd.CommandText = sql;
                // Each optional parameter is added under the same condition that makes
                // GetLoadDriverEventsSql emit the clause using it. The two sets of conditions must
                // stay in step.
                if (firstNoErrorVuEventStamp != null && firstNoErrorVuEventStamp.Length > 0)
                    cmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = firstNoErrorVuEventStamp;
                if (loadVuFrom.HasValue)
                    cmd.Parameters.AddWithValue("@load_vu_from", loadVuFrom.Value);
                cmd.Parameters.AddWithValue("@actuator", driverId);
                // @start and @end are always bound, even when the SQL has no clause for them, and
                // SQL Server ignores an unused parameter.
                cmd.Parameters.AddWithValue("@start", start);
                cmd.Parameters.AddWithValue("@end", end);

                Tplus.SQLServer.Entities.Event eventInList = null;
                DateTime deletedStamp = DateTime.MinValue;
                // Used as a set of the actuator ids that appear in the result. The keys decide
                // which identifications get loaded for the overlap pass.
                Dictionary<int, int> actuatorIdsDictionary = new Dictionary<int, int>();

                using (SqlDataReader r = cmd.ExecuteReader())
                {
                    int ordDt = r.GetOrdinal("esubtype");
                    int ordEdt = r.GetOrdinal("edatetime");
                    // The activity column exists only in the shift variant of the query.
                    int ord_activity = forShift ? r.GetOrdinal("activity") : -1;
                    int ord_actuator_id = r.GetOrdinal("actuator_id");
                    int ord_eventsource_id = r.GetOrdinal("eventsource_id");
                    int ord_etype = r.GetOrdinal("etype");
                    int ord_event = r.GetOrdinal("ix_event");
                    int ord_is_vehicle_external = r.GetOrdinal("is_vehicle_external");

                    while (r.Read())
                    {
                        EventSubtypes sub = (EventSubtypes)r.GetInt16(ordDt);
                        // The value read from SQL has an Unspecified kind, so it is marked as UTC
                        // before the time correction and all later comparisons.
                        var eventTime = DateTime.SpecifyKind(r.GetDateTime(ordEdt), DateTimeKind.Utc);
                        eventTime = EventBase.GetCorrectedTimeForActivityEvent(sub, eventTime);

                        // Both orderings put a deleted stamp ahead of other events at the same
                        // time. The deleted-stamp time is remembered so the matching stamp
                        // that follows is skipped. Only the most recent deleted time is kept, so a
                        // stamp matches only if no other deleted stamp came between them.
                        if (sub == EventSubtypes.TimaDeletedStamp)
                        {
                            deletedStamp = eventTime;
                            continue;
                        }
                        else if (sub == EventSubtypes.TimaStamp && eventTime == deletedStamp)
                            continue;

                        if (forShift)
                        {
                            // The query puts 0x10000000 in this column when no detail row with a
                            // positive duration exists. If bit 0x40 is set, a stamp becomes
                            // TimaWorkStart and every other subtype becomes TimaWorkContinued. If
                            // the bit is clear, only a stamp with defined flags is changed, to
                            // TimaPause.
                            ActivityDetailFlags como = (ActivityDetailFlags)(uint)r.GetInt32(ord_activity);
                            if (((uint)como & 0x40) > 0)
                            {
                                if (sub == EventSubtypes.TimaStamp)
                                    sub = EventSubtypes.TimaWorkStart;
                                else
                                    sub = EventSubtypes.TimaWorkContinued;
                            }
                            // Check if the timastamp is not entered from the first event of the day
                            else if (como != ActivityDetailFlags.Undefined && sub == EventSubtypes.TimaStamp)
                            {
                                sub = EventSubtypes.TimaPause;
                            }
                        }

                        int actuatorId = r.GetInt32(ord_actuator_id);
                        int i;
                        if (!actuatorIdsDictionary.TryGetValue(actuatorId, out i))
                            actuatorIdsDictionary.Add(actuatorId, actuatorId);

                        // The event is built with the corrected time and the possibly relabeled
                        // subtype, so later passes see those values and not the raw row.
                        eventInList = Tplus.SQLServer.Entities.Event.CreateDeep(
                            eventTime,
                            sub,
                            (EventTypes)r.GetInt16(ord_etype),
                            r.GetInt32(ord_eventsource_id),
                            r.GetInt64(ord_event),
                            actuatorId
                        );
                        //BT5041 Vehicle_External
                        eventInList.IsVehicleExternal = r.GetBoolean(ord_is_vehicle_external);

                        events.Add(eventInList);
                    }
                }

                // Fix driver is currently underway in reconstruction, if we have events ending with something other than pause, stop, etc
                if (end > lastEventDate && eventInList != null && eventInList.DateTime == lastEventDate && !EventBase.IsKnownDriverActivityEndingSubType(eventInList.EventSubType))
                {
                    // This applies when the window reaches past the last known event and the list
                    // ends exactly at that event with a subtype that is not a known ending. A
                    // DriverPause of type AutomaticCorrection is then added five minutes later to
                    // close the open activity. Its source, event and actuator ids are -1.
                    var pauseEvent = Tplus.SQLServer.Entities.Event.CreateDeep(lastEventDate.AddMinutes(5), EventSubtypes.DriverPause, EventTypes.AutomaticCorrection, -1, -1, -1);
                    events.Add(pauseEvent);
                }

                if (ignoreOverlappedManualEntries)
                {
                    // CastedList presents the same Event objects as IDriverEvent, so subtype
                    // changes made there show in the returned list. No transaction is passed.
                    IgnoreOverlappedManualEntriesFromDifferentCards(
                        new CastedList<Tplus.SQLServer.Entities.Event, DradeVik.Tplus.Entities.Interfaces.IDriverEvent>(events),
                        actuatorIdsDictionary,
                        sqlc,
                        null);
                }

                return events;
            }
        }

        /// <summary>
        /// Get LoadDriverEvents SQL.
        /// </summary>
        private static string GetLoadDriverEventsSql(DateTime start, DateTime end, DateTime? loadVuFrom, byte[] firstNoErrorVuEventStamp, bool forShift)
        {
            // In shift mode, each row gets the flag_activity of a detail row with a positive
            // duration, or 0x10000000 when none exists.
            var parseFlagActivity = forShift ? @"
				   ,coalesce((select top 1 flag_activity from t_driver_day_activity_details 

                                    where id_event = ix_event and id_driver = d.actuator and mt_duration > 0),0x10000000) as activity
                "
            : "";

            // Reads t_events_base. The vehicle joins are LEFT joins, so events with no source or
            // no vehicle still load, and is_vehicle_external defaults to 0.
            var sqlSb = new StringBuilder(@"
			select  e.edatetime
                    ,e.esubtype
                    ,e.etype
                    ,e.eventsource_id
                    ,e.ix_event
                    ,e.actuator_id
                    ,ISNULL(veh.is_vehicle_external, 0) as is_vehicle_external
                     " + parseFlagActivity + @"
				from t_events_base e 
				inner join t_actuators_ids d on e.actuator_id = d.id
                left join t_evntsources_ids ids on e.eventsource_id = ids.id
                left join t_vehicles veh on veh.ix_vehicle = ids.eventsource
				where e.etype not in (" + EXCLUDEEVENTTYPES + ") and e.esubtype in (" + ACTIVITYEVENTS + @") and d.actuator = @actuator
			");

            if (firstNoErrorVuEventStamp != null && firstNoErrorVuEventStamp.Length > 0)
            {
                // The stamp lower bound applies only to etype 2 rows; rows of every other type
                // pass whatever their stamp.
                sqlSb.Append(" and( e.etype != 2 or e.stamp >= @stamp)");
            }

            if (loadVuFrom.HasValue)
            {
                // Likewise, only etype 2 rows must lie strictly after load_vu_from.
                sqlSb.Append(" and( e.etype != 2 or e.edatetime > @load_vu_from)");
            }

            // A start on or before 1990-01-01 means there is no lower bound.
            if (start > new DateTime(1990, 01, 01))
            {
                sqlSb.Append(" and e.edatetime >= @start ");
            }

            // An end of DateTime.MaxValue means there is no upper bound.
            if (end < DateTime.MaxValue)
            {
                sqlSb.Append(" and e.edatetime < @end");
            }

            if (forShift == true)
            {
                // The shift ordering truncates these subtypes to the minute before comparing
                // times. Within the same time, deleted stamps sort first, then etype 2 rows, and
                // etype 6 rows sort last.
                // The four manual subtypes share one sort key, 0x06ff, so they keep their order by
                // reference instead of by subtype.
                sqlSb.Append(@"
                         order by
                       -- BT 5241 round to minute only for insert/removal, first-/last- use                        
                            case when e.esubtype in (
                                 0x500 --(ushort)EventSubtypes.VehicleFirstUse
                                ,0x501 --(ushort)EventSubtypes.VehicleLastUse
                                ,1    --(ushort)EventSubtypes.CardInsertionSlot1
                                ,2    --(ushort)EventSubtypes.CardInsertionSlot2
                                ,3    --(ushort)EventSubtypes.CardWithdrawalSlot1
                                ,4    --(ushort)EventSubtypes.CardWithdrawalSlot2 
                                --BT5894 corrected sort for this events to fix the buildpauses calculation
                                ) then dateadd(second, -datepart(second,e.edatetime), e.edatetime) 
                            else e.edatetime
                            end                            
                            , case e.esubtype when 0x7F02 then 0 else 1 end -- deleted stamp before other
                            , case e.etype when 2 --(ushort)EventTypes.Vehicle
                                then 0 
                                when 6 --(ushort)EventTypes.ManualCorrection 
                                then 2 
                                else 1 
                            end
			                , case when e.esubtype in (
                                     0x460 --(ushort)EventSubtypes.ManualPause
                                    ,0x468 --(ushort)EventSubtypes.ManualStandby 
                                    ,0x470 --(ushort)EventSubtypes.ManualWork
                                    ,0x478 --(ushort)EventSubtypes.ManualDrive
                                    ) 
                                then 0x06ff 
                                else e.esubtype 
                                end
                            , e.reference desc
			                , e.etype
                            , edatetime
                ");

            }
            else
            {
                // Unlike the shift ordering, times are compared to the second. Example: a card
                // insertion at 10:00:40 sorts after a vehicle event at 10:00:20 here, but sorts
                // ahead of it in shift mode, where its key is rounded down to 10:00:00.
                sqlSb.Append(@" order by e.edatetime
                            ,case esubtype when 0x7F02 then 0 else 1 end -- deleted stamp before other
                            ,case etype when 2 then 0 when 6 then 2 else 1 end -- vehicle, any other, tima
			                , case when e.esubtype in (
                                     0x460 --(ushort)EventSubtypes.ManualPause
                                    ,0x468 --(ushort)EventSubtypes.ManualStandby 
                                    ,0x470 --(ushort)EventSubtypes.ManualWork
                                    ,0x478 --(ushort)EventSubtypes.ManualDrive
                                    ) 
                                then 0x06ff 
                                else e.esubtype 
                                end
                            , e.reference desc
                            , e.etype");
            }

            return sqlSb.ToString();
        }

        /// <summary>
        /// Ignore all manual DriverPause, DriverWork and DriverStandby events of the driver's card which preceed
        /// any other event card:
        /// e.g.: events of Driver1; [08:15 DriverWork][09:30 DriverPause][10:30 Driver1 Removal] 
        ///       then insert Driver2 Insertion [10:00]   ===>> ignore DriverWork & DriverPause events.
        /// </summary>
        public static void IgnoreOverlappedManualEntriesFromDifferentCards(IList<DradeVik.Tplus.Entities.Interfaces.IDriverEvent> events, Dictionary<int, int> actuatorIdsDictionary, SqlConnection conn, SqlTransaction tran)
        {
            // Loads the identification rows for the actuator ids collected during the read, then
            // applies the relabeling and saves through the overload below.
            Dictionary<int, DradeVik.Tplus.Entities.ActuatorsIdentifications> actuatorIdentificationsDictionary = LoadActuatorIdentifications(actuatorIdsDictionary, conn, tran);

            IgnoreOverlappedManualEntriesFromDifferentCards(events, actuatorIdentificationsDictionary, conn, tran);
        }

        /// <summary>
        /// Ignore all manual DriverPause, DriverWork and DriverStandby events of the driver's card which preceed
        /// any other event card:
        /// e.g.: events of Driver1; [08:15 DriverWork][09:30 DriverPause][10:30 Driver1 Removal] 
        ///       then insert Driver2 Insertion [10:00]   ===>> ignore DriverWork & DriverPause events.
        /// </summary>
        public static int IgnoreOverlappedManualEntriesFromDifferentCards(IList<DradeVik.Tplus.Entities.Interfaces.IDriverEvent> events, Dictionary<int, DradeVik.Tplus.Entities.ActuatorsIdentifications> actuatorIdentificationsDictionary, SqlConnection conn, SqlTransaction tran)
        {
            // Returns the number of events whose subtype was changed to an Ignored variant.
            int result = 0;

            // With no events or no identifications, nothing is changed and nothing is saved.
            if (events.Count == 0 || actuatorIdentificationsDictionary.Values.Count == 0)
                return result;

            List<DradeVik.Tplus.Entities.ActuatorsIdentifications> orderedActuatorIdList =
                ActuatorsIdentificationsLoaderServer.
                    GetOrderedActuatorIdentificationsList(actuatorIdentificationsDictionary);

            if (orderedActuatorIdList.Count == 0)
                return result;

            //Begin BT4405 Fixed pauses out of the bands between 30 sec and 3 minutes are not cutted at cards insertions
            if (orderedActuatorIdList.Count == 1)
            {
                // With only one card, its stored ManualEventsIgnoredUntil cut-off is applied again
                // and nothing new is saved.
                DradeVik.Tplus.Entities.ActuatorsIdentifications actId = orderedActuatorIdList[0];
                if (actId.ManualEventsIgnoredUntil.HasValue)
                    result += IgnoreManualEventsForActuatorIdentification(events, actId.Id, actId.ManualEventsIgnoredUntil.Value);
            }
            else
            {
                // LastInsertedEventDateTime must be filled in before the loop below reads it for
                // each previous card.
                ActuatorsIdentificationsLoaderServer.
                    LoadUpdateActuatorIdentificationLastInsertedEventDateTime(actuatorIdentificationsDictionary, conn, tran);

                List<DradeVik.Tplus.Entities.ActuatorsIdentifications> actuatorsToBeSaved =
                    new List<DradeVik.Tplus.Entities.ActuatorsIdentifications>();

                // The first card in the order has no earlier card, so only its stored cut-off is
                // applied.
                if (orderedActuatorIdList[0].ManualEventsIgnoredUntil.HasValue)
                    result += IgnoreManualEventsForActuatorIdentification(events, orderedActuatorIdList[0].Id, orderedActuatorIdList[0].ManualEventsIgnoredUntil.Value);

                // Each later card has its manual entries relabeled up to the previous card's last
                // inserted event. Example: card A's last event is at 10:30 and card B has manual
                // work at 08:15 and a pause at 09:30; both become Ignored, the count is 2, and B
                // is saved with a cut-off of 10:30. For these cards, their own stored cut-off is
                // not applied here.
                for (int i = 1; i < orderedActuatorIdList.Count; i++)
                {
                    DradeVik.Tplus.Entities.ActuatorsIdentifications actId = orderedActuatorIdList[i];
                    DateTime? actuatorIdPrevLastInsertedEventDateTime = orderedActuatorIdList[i - 1].LastInsertedEventDateTime;

                    if (actuatorIdPrevLastInsertedEventDateTime.HasValue)
                    {
                        if (actuatorIdPrevLastInsertedEventDateTime.Value.Year != 2106) // 2106 is the default year in VU specifications; if this is the last inserted event in this actuator, do not cut all manual events.
                        {
                            int count = IgnoreManualEventsForActuatorIdentification(events, actId.Id, actuatorIdPrevLastInsertedEventDateTime.Value);

                            // A card's cut-off is recorded and saved only when at least one of its
                            // events was changed.
                            if (count > 0)
                            {
                                actId.ManualEventsIgnoredUntil = actuatorIdPrevLastInsertedEventDateTime.Value;
                                actuatorsToBeSaved.Add(actId);
                                result += count;
                            }
                        }
                    }
                }

                if (actuatorsToBeSaved.Count > 0)
                {
                    // The new cut-offs are written on the same connection and transaction that the
                    // caller passed in.
                    ActuatorsIdentificationsLoaderServer.Update(actuatorsToBeSaved, conn, tran);
                }
            }
            //End BT4405
            return result;
        }

        private static Nullable<int> GetActuatorIndexInList(List<DradeVik.Tplus.Entities.ActuatorsIdentifications> orderedActuatorIdList, int actuatorId)
        {
            // A linear search that returns the card's position in the ordered list, or null when
            // the card is absent.
            for (int i = 0; i < orderedActuatorIdList.Count; i++)
            {
                if (orderedActuatorIdList[i].Id == actuatorId)
                    return i;
            }
            return null;
        }

        private static int IgnoreManualEventsForActuatorIdentification(IList<DradeVik.Tplus.Entities.Interfaces.IDriverEvent> events, int actuatorId, DateTime untilDateTime)
        {
            int result = 0;

            // Walks the list in order and stops at the first event later than untilDateTime, so
            // the list must be sorted by time. An event exactly at the cut-off is still changed.
            for (int i = 0; i < events.Count; i++)
            {
                DradeVik.Tplus.Entities.Interfaces.IDriverEvent driverEvent = events[i];
                if (driverEvent.DateTime > untilDateTime)
                    break; // over the max date, no actions

                // Only manual entries from this card's own DriverCard events are affected.
                // ManualDrive has no Ignored case here, so it stays unchanged.
                if (driverEvent.EventType == EventTypes.DriverCard
                    && driverEvent.ActuatorId == actuatorId
                    && driverEvent.IsManualActivity)
                {
                    switch (driverEvent.EventSubType)
                    {
                        case EventSubtypes.ManualPause:
                            driverEvent.EventSubType = EventSubtypes.IgnoredManualPause;
                            result++;
                            break;

                        case EventSubtypes.ManualStandby:
                            driverEvent.EventSubType = EventSubtypes.IgnoredManualStandby;
                            result++;
                            break;

                        case EventSubtypes.ManualWork:
                            driverEvent.EventSubType = EventSubtypes.IgnoredManualWork;
                            result++;
                            break;

                        default:
                            break;
                    }
                }
            }
            return result;
        }

        private static Dictionary<int, DradeVik.Tplus.Entities.ActuatorsIdentifications> LoadActuatorIdentifications(Dictionary<int, int> actuatorIdsDictionary, SqlConnection conn, SqlTransaction tran)
        {
            List<int> actuatorIds = new List<int>();
            // Only the keys are used; the values of the dictionary are not read.
            foreach (int actuatorId in actuatorIdsDictionary.Keys)
            {
                actuatorIds.Add(actuatorId);
            }

            List<DradeVik.Tplus.Entities.ActuatorsIdentifications> actuatorIdentificationList =
                ActuatorsIdentificationsLoaderServer.GetByIdList(actuatorIds, conn, tran);

            Dictionary<int, DradeVik.Tplus.Entities.ActuatorsIdentifications> actuatorIdentificationsDictionary = new Dictionary<int, DradeVik.Tplus.Entities.ActuatorsIdentifications>();
            foreach (DradeVik.Tplus.Entities.ActuatorsIdentifications actId in actuatorIdentificationList)
            {
                // Dictionary.Add throws ArgumentException if the returned list holds the same Id
                // twice.
                actuatorIdentificationsDictionary.Add(actId.Id, actId);
            }
            return actuatorIdentificationsDictionary;
        }

        private static bool IsPossibleCardOverlap(IList<DradeVik.Tplus.Entities.Interfaces.IDriverEvent> events, List<DradeVik.Tplus.Entities.ActuatorsIdentifications> orderedActuatorIdList)
        {
            // Walks the events while tracking the position of the current card in the ordered
            // list, starting at index 0, so the list must not be empty. An event from a card
            // earlier in the order than the current one gives true. Example: order [A, B] and card
            // events A, B, A: the third event has index 0, which is less than 1, so the result is
            // true.
            bool result = false;

            int currentActuatorIdOrd = 0;
            for (int i = 0; i < events.Count; i++)
            {
                DradeVik.Tplus.Entities.Interfaces.IDriverEvent driverEvent = events[i];
                if (driverEvent.EventType == EventTypes.DriverCard && driverEvent.ActuatorId > 0 && driverEvent.ActuatorId != orderedActuatorIdList[currentActuatorIdOrd].Id)
                {
                    Nullable<int> actuatorIndex = GetActuatorIndexInList(orderedActuatorIdList, driverEvent.ActuatorId);
                    if (!actuatorIndex.HasValue)
                    {
                        // A card that is not in the ordered list triggers the debug assertion and
                        // ends the scan with false.
                        Debug.Assert(false);
                        break;
                    }
                    else
                    {
                        if (actuatorIndex.Value < currentActuatorIdOrd)
                        {
                            // We have a driver event overlap!
                            result = true; 
                            break;
                        }
                        else
                        {
                            currentActuatorIdOrd = actuatorIndex.Value;
                        }
                    }
                }
            }
            return result;
        }
    }
}
