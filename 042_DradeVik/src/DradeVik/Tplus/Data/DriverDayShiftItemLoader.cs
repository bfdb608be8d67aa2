/*
 * Creates and maintains the t_driver_day_shifts table and the views built on it, and writes and
 * reads its rows for one driver and timezone. CreateTable also adds computed from_date and to_date
 * columns to t_driver_day_activity_details, and the detail views that CreateViews builds read
 * those columns, so CreateTable has to run first. Replace clears a time range inside one
 * transaction and trims the stored row that overlaps the range start. It then passes the items in
 * chunks to InsertDriverDayShiftItems, which writes one multi-row INSERT per chunk on the same
 * command. Get and the two spanning-date lookups read rows back by time bounds, and Get maps each
 * row through Fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using DradeVik.Tplus.Server;
using System.Data;
using DradeVik.Tplus.Entities;

namespace DradeVik.Tplus.Data
{
	///<summary>
	///Handles all serializiation of DriverDayShiftItems
	///</summary>
	public static class DriverDayShiftItemLoader
	{
		private const string SQLSELECT =
            @"SELECT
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

        /// <summary>
        /// Runs two batches on the caller's command. The first drops t_driver_day_shifts, with all
        /// its rows, when the table exists but has no mt_drive column. It then creates the table if
        /// it is absent, so a table that already has mt_drive is left as it is. Both keys lead with
        /// id_driver and timezone, and they also carry start_day or end_day, which Fill and Get in
        /// this class never read.
        /// </summary>
        public static void CreateTable(SqlCommand sqlCmd)
        {
            string sql = @"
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

            // Adds the computed columns only when from_date is missing. The detail views in
            // CreateViews select both columns. Example: a day_date at midnight with mt_from 480
            // and mt_duration 30 gives from_date 08:00 and to_date 08:30.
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
        /// Each view is dropped if present and then created in its own ExecuteNonQuery, because
        /// CREATE VIEW must be the only statement in its batch. Both source tables, with from_date
        /// and to_date, must exist before this runs.
        /// </summary>
        public static void CreateViews(SqlCommand sqlCmd)
        {
            string sql = @"
				if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_shifts]') AND OBJECTPROPERTY(id, N'IsView') = 1)
					drop view v_driver_day_shifts
			";
            
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            // Folds all rows that share timezone, driver and start_day into one row keyed by that
            // start_day, and skips rows whose flag_info has bit 0x1000 set. mt_shift sums each
            // row's own length, so rows 06:00–10:00 and 11:00–14:00 give mt_shift 420, while
            // start_date to end_date spans 480 minutes.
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

            // Attaches each activity detail to the start_day group whose earliest start_date and
            // latest end_date enclose its from_date, with both ends inclusive, and counts mt_from
            // again from that start_day. Example: a detail whose day_date is one day after
            // start_day, with mt_from 90, gets mt_from 1440 + 90 = 1530. The grouping subquery has
            // no flag_info filter, and a from_date that lies exactly on the boundary between two
            // groups joins both.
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

            // Gives the same totals as v_driver_day_shifts but groups by end_day, so rows are
            // counted under their end_day; start_day reports the earliest start_day in each group.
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

            // Mirrors v_driver_day_shift_pre_details but keys on end_day, so mt_from is counted
            // from end_day. It turns negative for details dated before end_day: a day_date one day
            // earlier with mt_from 1380 gives -1440 + 1380 = -60.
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





            // Drops seven further views if they exist; none of them is created again here.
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

        /// <summary>
        /// Replaces all data in the range by the new list of shifts. Items are inserted in batches of at most 130; items outside the range are ignored.
        /// </summary>
        public static int Replace(SqlConnection connection, DBTimeZone dbtz, long idDriver, DateTime start, DateTime end, List<DriverDayShiftItem> items)
        {
            // A null list returns 0 before any transaction starts, so nothing is deleted. An empty
            // list still deletes the range and trims the overlapping row.
            if (items == null)
            {
                return 0;
            }
            using (SqlCommand command = connection.CreateCommand())
            {
                // The delete, the trim and every insert batch share this transaction. If any step
                // throws, the using block disposes the uncommitted transaction and so rolls it
                // back, and the delete does not stay applied without its inserts.
                using (SqlTransaction transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    command.Transaction = transaction;

                    // wipe out all records inside this interval
                    string sql = @"delete from t_driver_day_shifts where timezone = @timezone and id_driver = @id_driver and start_date >= @start and start_date < @end";
                    command.Parameters.AddWithValue("@id_driver", idDriver);
                    command.Parameters.AddWithValue("@timezone", dbtz.TzIndex);
                    command.Parameters.AddWithValue("@start", start);
                    command.Parameters.AddWithValue("@end", end);
                    command.CommandText = sql;
                    command.ExecuteNonQuery();

                    // cut left neighbouring record (!! must do this before we allow overlapping shifts!)
                    sql = @"update s set end_date = @start from t_driver_day_shifts s where timezone = @timezone and id_driver = @id_driver and start_date < @start and end_date > @start";
                    // Parameters are cleared and added again because each statement reuses this
                    // one command. Example: with start at 00:00, a stored row from 22:00 to 06:00
                    // is shortened to end at 00:00.
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@id_driver", idDriver);
                    command.Parameters.AddWithValue("@timezone", dbtz.TzIndex);
                    command.Parameters.AddWithValue("@start", start);
                    command.Parameters.AddWithValue("@end", end);
                    command.CommandText = sql;
                    command.ExecuteNonQuery();

                    List<DriverDayShiftItem> batch = new List<DriverDayShiftItem>();

                    foreach (DriverDayShiftItem item in items)
                    {
                        // Each item takes 13 parameters, so 130 items use 1690, below SQL Server's
                        // limit of 2100 parameters per command. The check runs before an item is
                        // added, so a full batch is sent only when the next item arrives, and the
                        // remainder goes out after the loop.
                        if (batch.Count >= 130)
                        {
                            InsertDriverDayShiftItems(command, batch, start, end, idDriver);
                            batch.Clear();
                        }
                        batch.Add(item);
                    }
                    if (batch.Count > 0)
                    {
                        InsertDriverDayShiftItems(command, batch, start, end, idDriver);
                    }
                    transaction.Commit();
                }
            }
            // Returns 0 on every path, so callers get no row counts from it.
            return 0;
        }

        private static void InsertDriverDayShiftItems(SqlCommand command, List<DriverDayShiftItem> items, DateTime start, DateTime end, long idDriver)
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

            // Removes the delete and update parameters that Replace left on the shared command, so
            // only this batch's numbered parameters are sent.
            command.Parameters.Clear();
            if (items.Count > 0)
            {
                int index = 0;
                foreach (DriverDayShiftItem item in items)
                {
                    // boundary check
                    if (item.Start < start)
                    {
                        // just ignore
                        continue;
                    }
                    // Stops the whole batch at the first item that starts at or after end, so
                    // items are expected in ascending Start order; an in-range item that comes
                    // after such an item is not inserted.
                    if (item.Start >= end)
                    {
                        break;
                    }
                    // determine end: is it the end of the data or a complete shift entity
                    if (item.End > end)
                    {
                        // Example: with end at 18:00, an item from 16:00 to 19:30 is stored as
                        // 16:00 to 18:00.
                        item.End = end;
                    }

                    item.IdDriver = idDriver;

                    // All 13 placeholders receive the same index, so one tuple's parameter names
                    // all share one suffix.
                    string sqlItem = string.Format(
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
                            ,@mt_tima_short_work{12})", index, index, index, index, index, index, index, index, index, index, index, index, index);

                    // add parameters
                    command.Parameters.AddWithValue(string.Format("@id_driver{0}", index), item.IdDriver);
                    command.Parameters.AddWithValue(string.Format("@timezone{0}", index), item.Timezone);
                    command.Parameters.AddWithValue(string.Format("@start_day{0}", index), item.StartDay);
                    command.Parameters.AddWithValue(string.Format("@end_day{0}", index), item.EndDay);
                    command.Parameters.AddWithValue(string.Format("@start_date{0}", index), item.Start);
                    command.Parameters.AddWithValue(string.Format("@end_date{0}", index), item.End);
                    // FlagInfo is cast to short so the parameter matches the smallint column, the
                    // same type Fill casts back from.
                    command.Parameters.AddWithValue(string.Format("@flag_info{0}", index), (short)item.FlagInfo);
                    command.Parameters.AddWithValue(string.Format("@mt_drive{0}", index), item.MtDrive);
                    command.Parameters.AddWithValue(string.Format("@mt_work{0}", index), item.MtWork);
                    command.Parameters.AddWithValue(string.Format("@mt_standby{0}", index), item.MtStandby);
                    command.Parameters.AddWithValue(string.Format("@mt_short_pause{0}", index), item.MtShortPause);
                    command.Parameters.AddWithValue(string.Format("@mt_tima{0}", index), item.MtTima);
                    command.Parameters.AddWithValue(string.Format("@mt_tima_short_work{0}", index), item.MtTimaShortWork);

                    sql = sql + sqlItem + ",";
                    index++;
                }
            }

            // Parameters.Count serves as the test for whether any row was accepted. If every item
            // was skipped, no statement is sent, which avoids an INSERT with an empty VALUES list.
            if (command.Parameters.Count > 0)
            {
                sql = sql.Substring(0, sql.Length - 1) + ";";  //remove last comma and add semicolon

                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }



        /// <summary>
        /// Reads at most the two latest start_date values before dt, newest first. The loop keeps
        /// the last value read, so it returns the second-newest when two exist, the only one when
        /// one exists, and null when none exist. Example: starts at 06:00, 14:00 and 22:00 with dt
        /// at 23:00 read 22:00, then 14:00, and return 14:00.
        /// </summary>
        public static DateTime? GetStartOfShiftSpanningDate(SqlConnection connection, DBTimeZone dbtz, long idDriver, DateTime dt)
        {
            string sql = @"
                select top (2) start_date
                from t_driver_day_shifts where id_driver = @id_driver and start_date < @dt and timezone = @timezone
                order by start_date desc
            ";

            using (SqlCommand command = connection.CreateCommand())
            {
                command.Parameters.AddWithValue("@id_driver", idDriver);
                command.Parameters.AddWithValue("@dt", dt);
                command.Parameters.AddWithValue("@timezone", dbtz.TzIndex);
                command.CommandText = sql;

                DateTime? result = null;
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        result = (DateTime)dr[0];
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Reads end_date from at most the two earliest rows that start strictly after dt, in start
        /// order, and returns the last one read: the second row's end when two exist, otherwise the
        /// first row's, otherwise null. Example: rows 06:00–14:00 and 14:00–22:00 with dt at 05:00
        /// return 22:00.
        /// </summary>
        public static DateTime? GetEndOfShiftSpanningDate(SqlConnection connection, DBTimeZone dbtz, long idDriver, DateTime dt)
        {
            string sql = @"
                select top (2) end_date
                from t_driver_day_shifts where id_driver = @id_driver and start_date > @dt and timezone = @timezone
                order by start_date
            ";

            using (SqlCommand command = connection.CreateCommand())
            {
                command.Parameters.AddWithValue("@id_driver", idDriver);
                command.Parameters.AddWithValue("@dt", dt);
                command.Parameters.AddWithValue("@timezone", dbtz.TzIndex);
                command.CommandText = sql;

                DateTime? result = null;
                using (SqlDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        result = (DateTime)dr[0];
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Maps columns by position, so the reader must return the eleven columns in the order of
        /// Get's SELECT. Each cast needs the exact SQL type (bigint to long, int, datetime,
        /// smallint to short) and throws on a mismatch or a NULL. StartDay and EndDay are not set
        /// here.
        /// </summary>
        private static DriverDayShiftItem Fill(SqlDataReader dr)
        {
            DriverDayShiftItem result = new DriverDayShiftItem();

            result.IdDriver = (long)dr[0];
            result.Timezone = (int)dr[1];
            result.Start = (DateTime)dr[2];
            result.End = (DateTime)dr[3];
            result.FlagInfo = (DriverDayShiftItem.InfoFlags)(short)dr[4];
            result.MtDrive = (short)dr[5];
            result.MtWork = (short)dr[6];
            result.MtStandby = (short)dr[7];
            result.MtShortPause = (short)dr[8];
            result.MtTima = (short)dr[9];
            result.MtTimaShortWork = (short)dr[10];

            return result;
        }

        /// <summary>
        /// Returns only rows that lie wholly inside from to to, with both bounds inclusive; a shift
        /// that starts before from or ends after to is left out. The query has no ORDER BY, so row
        /// order is not guaranteed, and the list is empty when nothing matches.
        /// </summary>
        public static List<DriverDayShiftItem> Get(long idDriver, DateTime from, DateTime to, int timezone, SqlConnection connection)
        {
            List<DriverDayShiftItem> requests = new List<DriverDayShiftItem>();
            using (SqlCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText =
                    @"SELECT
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
         from t_driver_day_shifts where timezone = @timezone and id_driver = @id_driver and start_date >= @from and end_date <= @to ";
                cmd.Parameters.AddWithValue("@id_driver", idDriver);
                cmd.Parameters.AddWithValue("@timezone", timezone);
                cmd.Parameters.AddWithValue("@from", from);
                cmd.Parameters.AddWithValue("@to", to);

                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        requests.Add(Fill(dr));
                    }
                }
                return requests;
            }
        }
	}
}
