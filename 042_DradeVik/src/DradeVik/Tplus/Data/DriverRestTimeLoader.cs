/*
 * Stores and loads a driver's daily rest periods in the SQL Server table t_driver_day_rests.
 * CreateTable and then UpdateTable1 build the schema; UpdateTable1 adds the is_international
 * column, which every insert and read here uses. Replace rewrites one driver's rests for a time
 * window inside a single transaction, and InsertRestTimes sends the rows as multi-row INSERT
 * batches. Time points inside a rest are stored as short minute offsets from the rest's start.
 * Fill turns those offsets back into DateTime values when Read loads rows.
 */
using DradeVik.Tplus.Entities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Data
{
    public class DriverRestTimeLoader
    {
        /// <summary>
        /// Each row takes 15 parameters, so a batch of 130 uses 1950, which is below SQL Server's
        /// limit of 2100 parameters per command. The batch also stays well below the 1000-row limit
        /// of a VALUES list.
        /// </summary>
        private const int INSERT_BATCH_SIZE = 130;

        private const string SQLSELECT = @"SELECT
             [id_driver]
            ,[timezone]
            ,[start_date]
            ,[end_date]
            ,[flag_info]
            ,[ferry_tran_at]
            ,[interuption1_end]
            ,[interuption1_start]
            ,[interuption2_end]
            ,[interuption2_start]
            ,[number_of_short_rests_in_week]
            ,[day_start]
            ,[day_end]
            ,[itype]
            ,[is_international]
         from t_driver_day_rests";

        private const string SQLINSERT = @"INSERT INTO [t_driver_day_rests] (
             [id_driver]
            ,[timezone]
            ,[start_date]
            ,[end_date]
            ,[flag_info]
            ,[ferry_tran_at]
            ,[interuption1_end]
            ,[interuption1_start]
            ,[interuption2_end]
            ,[interuption2_start]
            ,[number_of_short_rests_in_week]
            ,[day_start]
            ,[day_end]
            ,[itype]
            ,[is_international]
         ) VALUES (
            @id_driver
            ,@timezone
            ,@start_date
            ,@end_date
            ,@flag_info
            ,@ferry_tran_at
            ,@interuption1_end
            ,@interuption1_start
            ,@interuption2_end
            ,@interuption2_start
            ,@number_of_short_rests_in_week
            ,@day_start
            ,@day_end
            ,@itype
            ,@is_international

         );";

        /// <summary>
        /// Creates the table only if no user table of that name exists, so calling it again is
        /// harmless. It has no is_international column, so UpdateTable1 must run after it before
        /// any insert or read. The key is (id_driver, timezone, end_date), so two rests for the
        /// same driver and timezone cannot end at the same instant.
        /// </summary>
        public static void CreateTable(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText =
               @"
            IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_driver_day_rests') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)               
                CREATE TABLE t_driver_day_rests(
                    id_driver bigint NOT NULL,
                    timezone int NOT NULL,
                    start_date datetime NOT NULL,
                    end_date datetime NOT NULL,
                    flag_info smallint NOT NULL,
                    ferry_tran_at smallint NOT NULL,
                    interuption1_end smallint NOT NULL,
                    interuption1_start smallint NOT NULL,
                    interuption2_end smallint NOT NULL,
                    interuption2_start smallint NOT NULL,
                    number_of_short_rests_in_week smallint NOT NULL,
                    day_start smallint NOT NULL,
                    day_end smallint NOT NULL,
                    itype smallint NOT NULL
                    constraint pk_t_driver_day_rests PRIMARY KEY CLUSTERED(id_driver, timezone, end_date)
                 )
			";
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds is_international as a non-null BIT defaulting to 0, so existing rows read as not
        /// international. It is skipped when a column of that name already exists on the table.
        /// </summary>
        public static void UpdateTable1(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText =
               @"
                if NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_rests' AND name = 'is_international')            
                    ALTER TABLE t_driver_day_rests ADD is_international BIT DEFAULT (0) NOT NULL
			";
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// A null list returns before anything is touched. An empty list still runs the delete and
        /// the truncation but inserts nothing. The method returns 0 on every path. The connection
        /// must already be open, because BeginTransaction is called on it directly.
        /// </summary>
        public static int Replace(SqlConnection connection, long idDriver, List<RestTime> items, DateTime from, DateTime to)
        {
            if (items == null)
            {
                return 0;
            }

            // Removes the driver's rows whose start falls in [from, to), across every timezone. A
            // rest that starts before from is kept and handled by the next statement.
            var sql = "delete from t_driver_day_rests where id_driver = @id_driver and start_date >= @from and start_date < @to";
            using (var cmd = connection.CreateCommand())
            {
                // If any statement throws, the transaction is disposed without Commit, so the
                // delete, the update and the inserts are rolled back together.
                using (var tran = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    cmd.Transaction = tran;
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@id_driver", idDriver);
                    cmd.Parameters.AddWithValue("@from", from);
                    cmd.Parameters.AddWithValue("@to", to);
                    cmd.ExecuteNonQuery();

                    // Cuts back any older rest that runs past from so that it ends exactly at
                    // from. Without this, it would overlap the rests inserted next. Example: a
                    // rest from 22:00 to 06:00 with from at 00:00 ends at 00:00 afterwards.
                    sql = "update r set end_date = @from from t_driver_day_rests r where id_driver = @id_driver and start_date < @from and end_date > @from";
                    // The delete's parameters are cleared because this statement has no @to, and
                    // the command is reused.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@id_driver", idDriver);
                    cmd.Parameters.AddWithValue("@from", from);
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();

                    // Items are grouped into batches of INSERT_BATCH_SIZE. The size is checked
                    // before each Add, so 300 items are sent as 130, 130 and 40.
                    var lastFew = new List<RestTime>();
                    foreach (var rr in items)
                    {
                        if (lastFew.Count >= INSERT_BATCH_SIZE) 
                        {
                            InsertRestTimes(cmd, lastFew, from, to, idDriver);
                            lastFew.Clear();
                        }
                        lastFew.Add(rr);
                    }
                    // Sends the last partial batch, which is left over whenever the item count is
                    // not a multiple of the batch size.
                    if (lastFew.Count > 0)
                    {
                        InsertRestTimes(cmd, lastFew, from, to, idDriver);
                    }
                    cmd.Transaction.Commit();
                }
            }
            return 0;
        }

        private static void InsertRestTimes(SqlCommand command, List<RestTime> items, DateTime from, DateTime to, long idDriver)
        { 
            var sql = @"INSERT INTO [t_driver_day_rests] (
                     [id_driver]
                    ,[timezone]
                    ,[start_date]
                    ,[end_date]
                    ,[flag_info]
                    ,[ferry_tran_at]
                    ,[interuption1_end]
                    ,[interuption1_start]
                    ,[interuption2_end]
                    ,[interuption2_start]
                    ,[number_of_short_rests_in_week]
                    ,[day_start]
                    ,[day_end]
                    ,[itype]
                    ,[is_international]
                 ) VALUES ";

            command.Parameters.Clear();

            if (items.Count > 0)
            {
                var ix = 0;
                foreach (var rr in items)
                {
                    // Items that start before the window are skipped. The first item starting at
                    // or after to ends the loop, so this code expects the items in ascending Start
                    // order.
                    if (rr.Start < from)
                    {
                        continue;
                    }
                    if (rr.Start >= to)
                    {
                        break;
                    }
                    // Clamps the end to the window edge. This changes the caller's RestTime
                    // object, and it also sets that object's IdDriver.
                    if (rr.End > to)
                    {
                        rr.End = to;
                    }
                    rr.IdDriver = idDriver;
                    // Every placeholder gets the same index, ix, which counts only the items
                    // actually accepted. Skipped items therefore leave no gaps in the numbering.
                    var vals = string.Format(
                        @"(
                            @id_driver{0}
                            ,@timezone{1}
                            ,@start_date{2}
                            ,@end_date{3}
                            ,@flag_info{4}
                            ,@ferry_tran_at{5}
                            ,@interuption1_end{6}
                            ,@interuption1_start{7}
                            ,@interuption2_end{8}
                            ,@interuption2_start{9}
                            ,@number_of_short_rests_in_week{10}
                            ,@day_start{11}
                            ,@day_end{12}
                            ,@itype{13}
                            ,@is_international{14})",
                         ix, ix, ix, ix, ix, ix, ix, ix, ix, ix, ix, ix, ix, ix, ix);                    
                    command.Parameters.AddWithValue(string.Format("@id_driver{0}", ix), rr.IdDriver);                    
                    command.Parameters.AddWithValue(string.Format("@timezone{0}", ix), rr.Timezone);
                    command.Parameters.AddWithValue(string.Format("@start_date{0}", ix), rr.Start);
                    command.Parameters.AddWithValue(string.Format("@end_date{0}", ix), rr.End);
                    command.Parameters.AddWithValue(string.Format("@flag_info{0}", ix), (short)rr.FlagInfo);
                    // Time points are stored as whole minutes after Start, cast to short. Example:
                    // a ferry transition 90 minutes after the rest starts is stored as 90. Only
                    // offsets within the short range, about plus or minus 22 days, fit.
                    command.Parameters.AddWithValue(string.Format("@ferry_tran_at{0}", ix), (short)(rr.FerryTranAt - rr.Start).TotalMinutes);
                    command.Parameters.AddWithValue(string.Format("@interuption1_end{0}", ix), (short)(rr.Interuption1End - rr.Start).TotalMinutes);
                    command.Parameters.AddWithValue(string.Format("@interuption1_start{0}", ix), (short)(rr.Interuption1Start - rr.Start).TotalMinutes);
                    command.Parameters.AddWithValue(string.Format("@interuption2_end{0}", ix), (short)(rr.Interuption2End - rr.Start).TotalMinutes);
                    command.Parameters.AddWithValue(string.Format("@interuption2_start{0}", ix), (short)(rr.Interuption2Start - rr.Start).TotalMinutes);
                    command.Parameters.AddWithValue(string.Format("@number_of_short_rests_in_week{0}", ix), (short)(rr.NumberOfShortRestsInWeek));
                    command.Parameters.AddWithValue(string.Format("@day_start{0}", ix), (short)(rr.dayStart - rr.Start).TotalMinutes);
                    command.Parameters.AddWithValue(string.Format("@day_end{0}", ix), (short)(rr.dayEnd - rr.Start).TotalMinutes);
                    command.Parameters.AddWithValue(string.Format("@itype{0}", ix), (short)rr.itype);
                    command.Parameters.AddWithValue(string.Format("@is_international{0}", ix), rr.IsInternational);

                    // Each tuple is appended with a trailing comma. The final comma is replaced by
                    // a semicolon once the loop ends.
                    sql = sql + vals + ",";
                    ix = ix + 1;
                }
            }

            // When no item fell inside the window, no parameters were added, so no statement is
            // run at all.
            if (command.Parameters.Count > 0)
            {
                sql = sql.Substring(0, sql.Length - 1) + ";";
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads at most two rests for the driver that start before dt, newest end first. The loop
        /// keeps the last row read, so with two rows the result is the start of the
        /// second-latest-ending rest. With one row it is that rest's start, and with none it is
        /// null.
        /// </summary>
        public static DateTime? GetStartOfRestSpanningDate(SqlConnection connection, long idDriver, DateTime dt)
        {
            var sql = @"
                select top (2) start_date
                from t_driver_day_rests where id_driver = @id_driver and start_date < @dt
                order by end_date desc
            ";
            using (var cmd = connection.CreateCommand())
            {
                cmd.Parameters.AddWithValue("@id_driver", idDriver);
                cmd.Parameters.AddWithValue("@dt", dt);
                cmd.CommandText = sql;
                DateTime? result = null;
                using (var dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // The cast assumes a non-null value, which the NOT NULL schema guarantees.
                        result = (DateTime)dr[0];
                    }
                    return result;
                }
            }            
        }

        /// <summary>
        /// Reads at most two rests for the driver that start strictly after dt, earliest end first.
        /// As in the previous query, the last row read wins, so two rows give the second-earliest
        /// end, one row gives its end, and none gives null.
        /// </summary>
        public static DateTime? GetEndOfRestSpanningDate(SqlConnection connection, long idDriver, DateTime dt) 
        {
            var sql = @"
                select top (2) end_date
                from t_driver_day_rests where id_driver = @id_driver and start_date > @dt
                order by end_date
            ";
            using (var cmd = connection.CreateCommand())
            {
                cmd.Parameters.AddWithValue("@id_driver", idDriver);
                cmd.Parameters.AddWithValue("@dt", dt);
                cmd.CommandText = sql;
                DateTime? result = null;
                using (var dr = cmd.ExecuteReader())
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
        /// Reads the columns by position, so the SELECT column order in Read must match these
        /// indexes. Only is_international is read by name. Each offset column is added back onto
        /// Start in minutes, which reverses the encoding used by InsertRestTimes and SetParmValues.
        /// </summary>
        static private RestTime Fill(SqlDataReader dr)
        {
            var result = new RestTime
            {
                IdDriver = (long)dr[0],
                Timezone = (int)dr[1],
                Start = (DateTime)dr[2],
                End = (DateTime)dr[3],
                FlagInfo = (RestTime.InfoFlags)(short)dr[4]
            };
            result.FerryTranAt = result.Start.AddMinutes((short)dr[5]);
            result.Interuption1End = result.Start.AddMinutes((short)dr[6]);
            result.Interuption1Start = result.Start.AddMinutes((short)dr[7]);
            result.Interuption2End = result.Start.AddMinutes((short)dr[8]);
            result.Interuption2Start = result.Start.AddMinutes((short)dr[9]);
            result.NumberOfShortRestsInWeek = (short)dr[10];
            result.dayStart = result.Start.AddMinutes((short)dr[11]);
            result.dayEnd = result.Start.AddMinutes((short)dr[12]);
            result.itype = (RestTime.RestType)(short)dr[13];
            result.IsInternational = (bool) dr["is_international"];
            return result;
        }

        /// <summary>
        /// Creates and disposes its own command on an already open connection, then hands it to the
        /// overload that does the query and mapping.
        /// </summary>
        public static List<RestTime> Read(SqlConnection connection, long idDriver, DateTime from, DateTime to, int timezone)
        {
            using (var cmd = connection.CreateCommand())
            {
                return Read(cmd, idDriver, from, to, timezone);
            }
        }

        private static List<RestTime> Read(SqlCommand command, long idDriver, DateTime from, DateTime to, int timezone)
        {
            // Unlike the delete in Replace, this query filters on timezone as well. Start is
            // matched against the half-open range [from, to), the same bounds Replace uses.
            command.CommandText =
                @"SELECT
             [id_driver]
            ,[timezone]
            ,[start_date]
            ,[end_date]
            ,[flag_info]
            ,[ferry_tran_at]
            ,[interuption1_end]
            ,[interuption1_start]
            ,[interuption2_end]
            ,[interuption2_start]
            ,[number_of_short_rests_in_week]
            ,[day_start]
            ,[day_end]
            ,[itype]
            ,[is_international]
         from t_driver_day_rests where timezone = @timezone and id_driver = @id_driver and start_date >= @start_date and start_date < @end_date";
            command.Parameters.AddWithValue("@id_driver", idDriver);
            command.Parameters.AddWithValue("@timezone", timezone);
            command.Parameters.AddWithValue("@start_date", from);
            command.Parameters.AddWithValue("@end_date", to);
            // Returns an empty list when no rows match, never null.
            using (var dr = command.ExecuteReader())
            {
                var items = new List<RestTime>();
                while (dr.Read())
                {
                    items.Add(Fill(dr));
                }
                return items;
            }
        }

        private static void SetParmValues(SqlCommand command, long idDriver, RestTime item)
        {
            item.IdDriver = idDriver;
            command.Parameters[0].Value = item.IdDriver;
            command.Parameters[1].Value = item.Timezone;
            command.Parameters[2].Value = item.Start;
            command.Parameters[3].Value = item.End;
            command.Parameters[4].Value = (short)item.FlagInfo;
            command.Parameters[5].Value = (short)(item.FerryTranAt - item.Start).TotalMinutes;
            command.Parameters[6].Value = (short)(item.Interuption1End - item.Start).TotalMinutes;
            command.Parameters[7].Value = (short)(item.Interuption1Start - item.Start).TotalMinutes;
            command.Parameters[8].Value = (short)(item.Interuption2End - item.Start).TotalMinutes;
            command.Parameters[9].Value = (short)(item.Interuption2Start - item.Start).TotalMinutes;
            command.Parameters[10].Value = (short)item.NumberOfShortRestsInWeek;
            command.Parameters[11].Value = (short)(item.dayStart - item.Start).TotalMinutes;
            command.Parameters[12].Value = (short)(item.dayEnd - item.Start).TotalMinutes;
            command.Parameters[13].Value = (short)item.itype;
            command.Parameters["@is_international"].Value = item.IsInternational;
        }

        /// <summary>
        /// Declares the 15 typed parameters of the single-row SQLINSERT, in the order that
        /// SetParmValues indexes. The types match the table columns: BigInt for the driver, Int for
        /// the timezone, DateTime for the bounds, SmallInt for the offsets and codes, and Bit for
        /// is_international.
        /// </summary>
        private static void AddParm(SqlCommand command, RestTime item)
        {
            command.Parameters.Add("@id_driver", System.Data.SqlDbType.BigInt);
            command.Parameters.Add("@timezone", System.Data.SqlDbType.Int);
            command.Parameters.Add("@start_date", System.Data.SqlDbType.DateTime);
            command.Parameters.Add("@end_date", System.Data.SqlDbType.DateTime);
            command.Parameters.Add("@flag_info", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@ferry_tran_at", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@interuption1_end", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@interuption1_start", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@interuption2_end", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@interuption2_start", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@number_of_short_rests_in_week", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@day_start", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@day_end", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@itype", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@is_international", System.Data.SqlDbType.Bit);
        }
    }
}
