/*
 * Creates and maintains the t_driver_day_shifts table and the views built on it, replaces a
 * driver's stored shifts for a date span, and reads shifts back. CreateTable must run before
 * CreateViews, because the detail views read the from_date column that CreateTable adds to
 * t_driver_day_activity_details. Replace works inside one transaction. It deletes the shifts that
 * start in the span, cuts back a shift that straddles the span start, then passes the items in
 * batches of up to 130 to InsertDriverDayShiftItems, which trims each item to the span. Get reads
 * rows through SQLSELECT and Fill, and two lookups find the shift nearest a given time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using DradeVik.Tplus.Entities;
using System.Diagnostics;
using System.Data;
using DradeVik.Tplus.Server;

namespace DradeVik.Tplus.Data
{
    /// <summary>
    /// Holds no state. Every method takes its connection or command from the caller, so the caller
    /// owns the connection, and only Replace opens a transaction of its own.
    /// </summary>
    public static class DriverDayShiftItemLoader
    {
        #region Consts

        /// <summary>
        /// Fill reads these columns by ordinal in this exact order, index 0 to 10. start_day and
        /// end_day are not selected, so Fill does not set StartDay or EndDay on loaded items.
        /// </summary>
        private const string SQLSELECT = @"SELECT
             [id_driver]
            ,[timezone]
            ,[start_date]
            ,[end_date]
            ,[flag_info]
            ,[mt_drive]
            ,[mt_work]
            ,[mt_standby]
            ,[mt_short_pause]
            ,[mt_tima]
            ,[mt_tima_short_work]
         from t_driver_day_shifts";

        #endregion

        #region table create

        /// <summary>
        /// The second batch alters t_driver_day_activity_details, so that table has to exist before
        /// this runs.
        /// </summary>
        public static void CreateTable(SqlCommand sqlCmd)
        {
            // A t_driver_day_shifts table that lacks the mt_drive column is dropped with all its
            // rows and recreated. A table that has mt_drive is kept as it is, so any later column
            // change needs its own migration. Inserting a second row with the same driver,
            // timezone, start_day and start_date, or with the same end_day and end_date, fails on
            // the key or the unique constraint.
            var sql = @"
            IF EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_driver_day_shifts') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
			    AND NOT EXISTS (SELECT 1 FROM sysobjects O INNER JOIN syscolumns C ON O.ID=C.ID 
						WHERE ObjectProperty(O.ID,'IsUserTable')=1 AND O.Name = 't_driver_day_shifts' AND C.Name = 'mt_drive')
                drop table t_driver_day_shifts;

            IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_driver_day_shifts') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)               
                CREATE TABLE t_driver_day_shifts(
                    id_driver bigint NOT NULL,
                    timezone int NOT NULL,
                    start_day datetime NOT NULL,
                    end_day datetime NOT NULL,
                    start_date datetime NOT NULL,
                    end_date datetime NOT NULL,
                    flag_info smallint NOT NULL,
                    mt_drive smallint NOT NULL,
                    mt_work smallint NOT NULL,
                    mt_standby smallint NOT NULL,
                    mt_short_pause smallint NOT NULL,
                    mt_tima smallint NOT NULL,
                    mt_tima_short_work smallint NOT NULL,

                    -- redundant start/end day in constraint for implizit join index
                    constraint pk_t_driver_day_shifts PRIMARY KEY CLUSTERED(id_driver, timezone, start_day, start_date),
	                constraint uk_t_driver_day_shifts UNIQUE(id_driver, timezone, end_day, end_date)
                 )
			";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

			// Adds the computed columns only when from_date is missing. For example, day_date at
			// midnight with mt_from 90 and mt_duration 30 gives from_date 01:30 and to_date 02:00
			// on that day.
			sql = @"
				if not exists (SELECT 1 FROM sysobjects O INNER JOIN syscolumns C ON O.ID=C.ID 
						WHERE ObjectProperty(O.ID,'IsUserTable')=1 AND O.Name = 't_driver_day_activity_details' AND C.Name = 'from_date')
                    begin
                        alter table t_driver_day_activity_details add from_date as dateadd(minute,mt_from,day_date)
                        alter table t_driver_day_activity_details add to_date as dateadd(minute,mt_from + mt_duration,day_date)
                    end
			";
			sqlCmd.CommandText = sql;
			sqlCmd.ExecuteNonQuery();
		}

        /// <summary>
        /// Each view is dropped and then created in its own batch, because SQL Server requires
        /// CREATE VIEW to be the first statement of a batch. Running this again refreshes every
        /// definition.
        /// </summary>
        public static void CreateViews(SqlCommand sqlCmd)
        {
            var sql = @"
				if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_shifts]') AND OBJECTPROPERTY(id, N'IsView') = 1)
					drop view v_driver_day_shifts
			";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            // Groups a driver's shift rows by start_day and leaves out rows that have bit 0x1000
            // of flag_info set. For example, rows 06:00–10:00 and 11:00–15:00 with the same
            // start_day give start_date 06:00, end_date 15:00 and mt_shift 240 + 240 = 480
            // minutes. The gap between the two rows is not counted.
            sql = @"
                create view v_driver_day_shifts as
                    select timezone, id_driver, start_day as day_date
					,max(end_day) as end_day
                    ,min(start_date) as start_date
					,max(end_date) as end_date
                    ,sum( datediff(minute,start_date,end_date)) as mt_shift
                    ,sum( mt_drive) as mt_drive
                    ,sum( mt_work) as mt_work
                    ,sum( mt_standby) as mt_standby
                    ,sum( mt_short_pause) as mt_short_pause
                    ,sum( mt_tima) as mt_tima
                    ,sum( mt_tima_short_work) as mt_tima_short_work
                    from t_driver_day_shifts
					where flag_info & 0x1000 = 0
                    group by timezone, id_driver, start_day
			";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            sql = @"
				if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_shift_pre_details]') AND OBJECTPROPERTY(id, N'IsView') = 1)
					drop view v_driver_day_shift_pre_details
			";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            // Attaches each activity detail to the start_day whose span, from the earliest
            // start_date to the latest end_date, contains the detail's from_date. It then rebases
            // mt_from to minutes after that start_day, so a detail dated one day after start_day
            // with mt_from 60 gets 1440 + 60 = 1500. The inner span does not filter flag_info, so
            // excluded rows still widen it. Both ends of the range are inclusive, so a from_date
            // on the boundary of two touching spans matches both.
            sql = @"
                create view v_driver_day_shift_pre_details as
                    select d.id_driver
					,s.start_day as day_date
					,d.timezone
					,d.id_event
					,d.id_event_end
					,datediff(minute,s.start_day,d.day_date) + d.mt_from as mt_from
					,d.mt_duration
					,d.flag_activity
					,d.from_date
					,d.to_date
                    from t_driver_day_activity_details d
					inner join (select timezone, id_driver, start_day, min(start_date) as sstart, max(end_date) as ssend 
						from t_driver_day_shifts group by timezone, id_driver, start_day) as s
					on s.timezone = d.timezone and s.id_driver = d.id_driver and s.sstart <= d.from_date and s.ssend >= d.from_date
			";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            sql = @"
				if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_shifts_post]') AND OBJECTPROPERTY(id, N'IsView') = 1)
					drop view v_driver_day_shifts_post
			";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            // Computes the same sums as v_driver_day_shifts but groups by end_day, so a shift that
            // crosses midnight counts toward the day it ends. start_day is the earliest start_day
            // in the group.
            sql = @"
                create view v_driver_day_shifts_post as
                    select timezone, id_driver, end_day as day_date
					,min(start_day) as start_day
                    ,min(start_date) as start_date
					,max(end_date) as end_date
                    ,sum( datediff(minute,start_date,end_date)) as mt_shift
                    ,sum(mt_drive) as mt_drive
                    ,sum(mt_work) as mt_work
                    ,sum(mt_standby) as mt_standby
                    ,sum(mt_short_pause) as mt_short_pause
                    ,sum(mt_tima) as mt_tima
                    ,sum(mt_tima_short_work) as mt_tima_short_work
                    from t_driver_day_shifts
					where flag_info & 0x1000 = 0
                    group by timezone, id_driver, end_day
			";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            sql = @"
				if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_shift_post_details]') AND OBJECTPROPERTY(id, N'IsView') = 1)
					drop view v_driver_day_shift_post_details
			";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            // Keys details by end_day instead of start_day. mt_from becomes minutes after end_day
            // and is negative for earlier days: a detail one day before end_day with mt_from 1380
            // gives -1440 + 1380 = -60.
            sql = @"
                create view v_driver_day_shift_post_details as
                    select d.id_driver
					,s.end_day as day_date
					,d.timezone
					,d.id_event
					,d.id_event_end
					,datediff(minute,s.end_day,d.day_date) + d.mt_from as mt_from
					,d.mt_duration
					,d.flag_activity
					,d.from_date
					,d.to_date
                    from t_driver_day_activity_details d
					inner join (select timezone, id_driver, end_day, min(start_date) as sstart, max(end_date) as ssend 
						from t_driver_day_shifts group by timezone, id_driver, end_day) as s
					on s.timezone = d.timezone and s.id_driver = d.id_driver and s.sstart <= d.from_date and s.ssend >= d.from_date
			";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            // Drops these further views and recreates none of them here.
            sql = @"
				if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_shifts_subs_post]') AND OBJECTPROPERTY(id, N'IsView') = 1)
					drop view v_driver_day_shifts_subs_post
				if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_shifts_pre]') AND OBJECTPROPERTY(id, N'IsView') = 1)
					drop view v_driver_day_shifts_pre
				if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_shifts_add_pre]') AND OBJECTPROPERTY(id, N'IsView') = 1)
					drop view v_driver_day_shifts_add_pre
				if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_rests]') AND OBJECTPROPERTY(id, N'IsView') = 1)
					drop view v_driver_day_rests
				if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_shifts_split]') AND OBJECTPROPERTY(id, N'IsView') = 1)
					drop view v_driver_day_shifts_split
                if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_shift_predate_diffs]') AND OBJECTPROPERTY(id, N'IsView') = 1)
				    drop view v_driver_day_shift_predate_diffs
                if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_shift_postdate_diffs]') AND OBJECTPROPERTY(id, N'IsView') = 1)
				    drop view v_driver_day_shift_postdate_diffs
			";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }


        #endregion

        #region replace registry

        // replace registry dates
        public static int Replace(SqlConnection connection, DBTimeZone dbtz, long idDriver, DateTime start, DateTime end, List<DriverDayShiftItem> items)
        {
            // Replaces the rows for one driver and timezone whose start_date lies in [start, end)
            // with the given items. A null list returns before any database work. An empty list
            // still deletes and trims, which leaves the span empty. The method returns 0 on every
            // path.
            Debug.Assert(idDriver > 0);

            if (items == null)
                return 0;

            using (var sqlCmd = connection.CreateCommand())
            {
                // The delete, the trim and every insert batch share this ReadCommitted
                // transaction. If any statement throws, Commit is never reached and disposing the
                // transaction rolls everything back, so the old rows stay.
                using (var tran = connection.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    sqlCmd.Transaction = tran;

                    // --- delete old

                    var sql = "delete from t_driver_day_shifts where timezone = @timezone and id_driver = @id_driver and start_date >= @start and start_date < @end";
                    sqlCmd.Parameters.AddWithValue("@id_driver", idDriver);
                    sqlCmd.Parameters.AddWithValue("@timezone", dbtz.TzIndex);
                    sqlCmd.Parameters.AddWithValue("@start", start);
                    sqlCmd.Parameters.AddWithValue("@end", end);
                    sqlCmd.CommandText = sql;

                    sqlCmd.ExecuteNonQuery();

                    // A shift that starts before the span and ends after start is cut to end
                    // exactly at start. For example, a 20:00–06:00 shift with start at midnight
                    // becomes 20:00–00:00, so the inserted rows don't overlap it.
                    sql = "update s set end_date = @start from t_driver_day_shifts s where " +
                        "timezone = @timezone and id_driver = @id_driver and start_date < @start and end_date > @start";
                    // Clears the parameters so the same command can carry the new text, then adds
                    // the values again.
                    sqlCmd.Parameters.Clear();
                    sqlCmd.Parameters.AddWithValue("@id_driver", idDriver);
                    sqlCmd.Parameters.AddWithValue("@timezone", dbtz.TzIndex);
                    sqlCmd.Parameters.AddWithValue("@start", start);
                    sqlCmd.Parameters.AddWithValue("@end", end);
                    sqlCmd.CommandText = sql;

                    sqlCmd.ExecuteNonQuery();

                    // --- batch save

                    var ts = new List<DriverDayShiftItem>();

                    foreach (var t in items)
                    {
                        // 130 rows with 13 parameters each come to 1690 parameters, which is below
                        // SQL Server's limit of 2100 per command.
                        if (ts.Count >= 130) // (row-parameter count 2100 / 16)
                        {
                            InsertDriverDayShiftItems(sqlCmd, ts, start, end, idDriver);
                            ts.Clear();
                        }

                        ts.Add(t);
                    }
                    // Sends the final partial batch. With exactly 130 items, the flush in the loop
                    // never fires, so all 130 are sent here.
                    if (ts.Count > 0)
                        InsertDriverDayShiftItems(sqlCmd, ts, start, end, idDriver);

                    tran.Commit();
                }
            }

            return 0;
        }

        /// <summary>
        /// Builds one multi-row INSERT for the batch and changes the caller's items in place:
        /// IdDriver is overwritten and End is capped at end. The items are taken to be ordered by
        /// Start, because the first item that starts at or after end stops the loop and no later
        /// item is inserted.
        /// </summary>
        static void InsertDriverDayShiftItems(SqlCommand command, List<DriverDayShiftItem> items, DateTime start, DateTime end, long idDriver)
        {
            string sql = @"INSERT INTO [t_driver_day_shifts] (
                 [id_driver]
                ,[timezone]
                ,[start_day]
                ,[end_day]
                ,[start_date]
                ,[end_date]
                ,[flag_info]
                ,[mt_drive]
                ,[mt_work]
                ,[mt_standby]
                ,[mt_short_pause]
                ,[mt_tima]
                ,[mt_tima_short_work]
             ) VALUES ";
            // Removes parameters left from the delete, the update or the previous batch, so the
            // Count check below shows only rows added here.
            command.Parameters.Clear();
            if (items.Count > 0)
            {
                int p = 0;
                foreach (var tu in items)
                {
                    // skip dates before start, e.g. sql's "overlapping" span results 
                    if (tu.Start < start)
                        continue;

                    // too far into span end
                    if (tu.Start >= end)
                        break;

                    // limit end to span end
                    if (tu.End > end)
                        tu.End = end;

                    // Every stored row gets the idDriver passed in, whatever value the item held
                    // before.
                    tu.IdDriver = idDriver;

                    // All thirteen placeholders take the same index p, which counts the kept
                    // items. For example, the third kept item produces @id_driver2 through
                    // @mt_tima_short_work2.
                    var l = string.Format(
                        @"(
                            @id_driver{0}
                            ,@timezone{1}
                            ,@start_day{2}
                            ,@end_day{3}
                            ,@start_date{4}
                            ,@end_date{5}
                            ,@flag_info{6}
                            ,@mt_drive{7}
                            ,@mt_work{8}
                            ,@mt_standby{9}
                            ,@mt_short_pause{10}
                            ,@mt_tima{11}
                            ,@mt_tima_short_work{12})", p, p, p, p, p, p, p, p, p, p, p, p, p);

                    command.Parameters.AddWithValue(string.Format("@id_driver{0}", p), tu.IdDriver);
                    command.Parameters.AddWithValue(string.Format("@timezone{0}", p), tu.Timezone);
                    command.Parameters.AddWithValue(string.Format("@start_day{0}", p), tu.StartDay);
                    command.Parameters.AddWithValue(string.Format("@end_day{0}", p), tu.EndDay);
                    command.Parameters.AddWithValue(string.Format("@start_date{0}", p), tu.Start);
                    command.Parameters.AddWithValue(string.Format("@end_date{0}", p), tu.End);
                    // The flags enum is passed as short to match the smallint flag_info column.
                    command.Parameters.AddWithValue(string.Format("@flag_info{0}", p), (short)tu.FlagInfo);
                    command.Parameters.AddWithValue(string.Format("@mt_drive{0}", p), tu.MtDrive);
                    command.Parameters.AddWithValue(string.Format("@mt_work{0}", p), tu.MtWork);
                    command.Parameters.AddWithValue(string.Format("@mt_standby{0}", p), tu.MtStandby);
                    command.Parameters.AddWithValue(string.Format("@mt_short_pause{0}", p), tu.MtShortPause);
                    command.Parameters.AddWithValue(string.Format("@mt_tima{0}", p), tu.MtTima);
                    command.Parameters.AddWithValue(string.Format("@mt_tima_short_work{0}", p), tu.MtTimaShortWork);

                    sql += l + ",";
                    p++;
                }
            }
            // If every item was skipped, there are no parameters and no statement runs.
            if (command.Parameters.Count > 0)
            {
                sql = sql.Substring(0, sql.Length - 1) + ";"; // remove last , + ';'
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }

        }


        /// <summary>
        /// Finds the start_date of the latest shift for this driver and timezone that starts
        /// strictly before dt, or null if there is none. Up to two rows are read, newest first.
        /// Debug.Assert fails in debug builds if a second row arrives, and result holds the last
        /// row read.
        /// </summary>
        public static DateTime? GetStartOfShiftSpanningDate(SqlConnection connection, DBTimeZone dbtz, long idDriver, DateTime dt)
        {
            string sql = @"
                select top (2) start_date
                from t_driver_day_shifts where id_driver = @id_driver and start_date < @dt and timezone = @timezone
                order by start_date desc
            ";

            using (var sqlCmd = connection.CreateCommand())
            {
                sqlCmd.Parameters.AddWithValue("@id_driver", idDriver);
                sqlCmd.Parameters.AddWithValue("@dt", dt);
                sqlCmd.Parameters.AddWithValue("@timezone", dbtz.TzIndex);

                sqlCmd.CommandText = sql;

                DateTime? result = null;
                using (var dr = sqlCmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        Debug.Assert(!result.HasValue);
                        result = (DateTime)dr[0];
                    }

                    return result;
                }
            }
        }

        /// <summary>
        /// Returns the end_date of the earliest shift whose start_date is strictly after dt, or
        /// null if there is none. A shift that starts exactly at dt, or one already running at dt,
        /// is not matched.
        /// </summary>
        public static DateTime? GetEndOfShiftSpanningDate(SqlConnection connection, DBTimeZone dbtz, long idDriver, DateTime dt)
        {
            string sql = @"
                select top (2) end_date
                from t_driver_day_shifts where id_driver = @id_driver and start_date > @dt and timezone = @timezone
                order by start_date
            ";

            using (var sqlCmd = connection.CreateCommand())
            {
                sqlCmd.Parameters.AddWithValue("@id_driver", idDriver);
                sqlCmd.Parameters.AddWithValue("@dt", dt);
                sqlCmd.Parameters.AddWithValue("@timezone", dbtz.TzIndex);
                sqlCmd.CommandText = sql;

                DateTime? result = null;
                using (var dr = sqlCmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        Debug.Assert(!result.HasValue);
                        result = (DateTime)dr[0];
                    }
                    return result;
                }
            }
        }

        #endregion

        #region Data access

        /// <summary>
        /// Reads columns by ordinal in SQLSELECT's order, so the two must change together. Each
        /// cast matches the column's SQL type: bigint to long, int to int, datetime to DateTime and
        /// smallint to short.
        /// </summary>
        private static DriverDayShiftItem Fill(SqlDataReader dr)
        {
            var item = new DriverDayShiftItem();

            item.IdDriver = (long)dr[0];
            item.Timezone = (int)dr[1];
            item.Start = (DateTime)dr[2];
            item.End = (DateTime)dr[3];
            item.FlagInfo = (DriverDayShiftItem.InfoFlags)(short)dr[4];
            item.MtDrive = (short)dr[5];
            item.MtWork = (short)dr[6];
            item.MtStandby = (short)dr[7];
            item.MtShortPause = (short)dr[8];
            item.MtTima = (short)dr[9];
            item.MtTimaShortWork = (short)dr[10];

            return item;
        }

        /// <summary>
        /// Returns only shifts that lie wholly inside [from, to], so a shift crossing either bound
        /// is left out. No ORDER BY is given, so rows come in whatever order the server returns. An
        /// empty list means nothing matched.
        /// </summary>
        public static List<DriverDayShiftItem> Get(long idDriver, DateTime from, DateTime to, int timezone, SqlConnection connection)
        {
            List<DriverDayShiftItem> events = new List<DriverDayShiftItem>();

            using (var sqlCmd = connection.CreateCommand())
            {
                sqlCmd.CommandText = SQLSELECT + " where timezone = @timezone and id_driver = @id_driver and start_date >= @from and end_date <= @to " ;
                sqlCmd.Parameters.AddWithValue("@id_driver", idDriver);
                sqlCmd.Parameters.AddWithValue("@timezone", timezone);
                sqlCmd.Parameters.AddWithValue("@from", from);
                sqlCmd.Parameters.AddWithValue("@to", to);


                using (var dr = sqlCmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        events.Add(Fill(dr));
                    }
                }
            }

            return events;
        }

        #endregion

    }

}
