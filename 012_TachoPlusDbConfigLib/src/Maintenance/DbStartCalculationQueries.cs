/*
 * Lists per-driver day snapshots kept in t_driver_day_activities_init and hands driver selections
 * to recalculation and balance updates. The target can be a single driver, a list of drivers, or a
 * group chosen by a parentlist prefix. GetDaysWithSnapshots lists snapshot days and GetSnapshots
 * lists the snapshots of one day; for a group, a store time counts only when every driver of the
 * group has a row for it. The Freeze overloads build SQL text selecting driver ids for
 * SpMaint10SetStartCalculation. The UpdateDriverSaldo overloads pass condition text to the stored
 * procedure s_update_driver_day_saldo. SnapshotInfoExistingDays.Key lies one day after DayDate,
 * and GetSnapshots subtracts that day again.
 */
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Common.Tima;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Tplus.Server.DbMaintenance;
using DradeVik.Tplus.Server;

namespace TachoPlus.DbConfigLib.Maintenance
{
    /// <summary>
    /// Static helpers; each call opens and disposes its own connection.
    /// </summary>
    public class DbStartCalculationQueries
    {
        const string GroupDriverSelectCondition = @"
                select ix_driver from v_drivers_tree d where d.is_activ = 1 and d.link_access < 0
                    and d.ix_user = @ix_user
                    and di.day_date between DATEADD(dd, 0, DATEDIFF(dd, 0, d.date_start)) and d.date_end
                    and parentlist like @parentlist_filter 
                ";

        /// <summary>
        /// Appended to the group subquery; drops drivers with any init_type 2 row on or after the
        /// day being examined, reaching the driver through d.ix_driver.
        /// </summary>
        const string IgnoreFrozenDriverForGroup = @"
                    and not exists(select 1 from t_driver_day_activities_init xdi 
                        where xdi.init_type = 2 and xdi.driverid = d.ix_driver and xdi.day_date >= di.day_date)
        ";

        /// <summary>
        /// The same exclusion for the single-driver queries, where the driver comes from
        /// di.driverId.
        /// </summary>
        const string IgnoreFrozenDriver = @"
                    and not exists(select 1 from t_driver_day_activities_init xdi 
                        where xdi.init_type = 2 and xdi.driverid = di.driverId and xdi.day_date >= di.day_date)
        ";

        /// <summary>
        /// Lists, newest day first, each day with snapshot rows for one driver, giving the row
        /// count and the earliest and latest store_date of that day.
        /// </summary>
        internal static async Task<List<SnapshotInfoExistingDays>> GetDaysWithSnapshots(string connectionString, long driverId, long userId, bool ignoreFrozenDriver = false, CancellationToken cancellationToken = default)
        {
            var ignoreClause = ignoreFrozenDriver ? IgnoreFrozenDriver : "";

            var condition = @"
                    select day_date
                        , count(*) as cnt
                        , min(store_date) as firstsave
                        , max(store_date) as lastsave
                    from  t_driver_day_activities_init di
		                    where di.init_type >= @min_init_type
		                    and di.driverid = @driverid
                            " + ignoreClause + @"
	                    group by di.day_date
                        order by day_date desc
                ";

            List<SnapshotInfoExistingDays> items = new List<SnapshotInfoExistingDays>();

            using (SqlConnection sqlConn = new SqlConnection(connectionString))
            {
                sqlConn.Open();

                using (var sqlCmd = sqlConn.CreateCommand())
                {
                    sqlCmd.CommandText = condition;

                    // Every init type whose value is at least that of Cascade counts as a
                    // snapshot.
                    sqlCmd.Parameters.AddWithValue("@min_init_type", ActionInitTypes.Cascade);
                    sqlCmd.Parameters.AddWithValue("@ix_user", userId);
                    sqlCmd.Parameters.AddWithValue("@driverid", driverId);

                    using (SqlDataReader sqlRdr = await sqlCmd.ExecuteReaderAsync(cancellationToken))
                    {
                        while (sqlRdr.Read())
                        {
                            var dayItem = new SnapshotInfoExistingDays();
                            dayItem.DayDate = sqlRdr.GetDateTime(0);
                            dayItem.SnapshotCount = sqlRdr.GetInt32(1);
                            dayItem.StoreDateFirst = sqlRdr.GetDateTime(2);
                            dayItem.StoreDateLast = sqlRdr.GetDateTime(3);

                            items.Add(dayItem);
                        }

                        sqlRdr.Close();
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Group version of the day list. SnapshotCount here is the number of complete store times
        /// on the day, not the number of rows.
        /// </summary>
        internal static async Task<List<SnapshotInfoExistingDays>> GetDaysWithSnapshots(string connectionString, string parentlistFilter, long userId, bool ignoreFrozenDriver = false, CancellationToken cancellationToken = default)
        {
            var condition = GroupDriverSelectCondition;

            if (ignoreFrozenDriver)
            {
                condition += IgnoreFrozenDriverForGroup;
            }

            // The inner query keeps a (day, store_date) pair only when its row count reaches the
            // size of the group's driver set for that day. Example: in a three-driver group, a
            // store time saved for all three is kept and one saved for only two is dropped. A day
            // whose store times are all incomplete does not appear at all.
            var sql = @"
                    select day_date
                        , count(*) as cnt
                        , min(store_date) as firstsave
                        , max(store_date) as lastsave
                    from ( -- list off complete snapshots
	                    select di.day_date, di.store_date
	                    from t_driver_day_activities_init di
		                    where di.init_type >= @min_init_type
		                    and di.driverid in (" + condition + @")
		                    group by di.day_date, di.store_date
		                    having count(*) >= (select count(*) from (" + condition + @") as d)
                    ) as aic
                    group by day_date
                    order by day_date desc, max(store_date) desc
                ";

            List<SnapshotInfoExistingDays> items = new List<SnapshotInfoExistingDays>();

            using (SqlConnection sqlConn = new SqlConnection(connectionString))
            {
                sqlConn.Open();

                using (var sqlCmd = sqlConn.CreateCommand())
                {
                    sqlCmd.CommandText = sql;

                    sqlCmd.Parameters.AddWithValue("@min_init_type", ActionInitTypes.Cascade);
                    sqlCmd.Parameters.AddWithValue("@ix_user", userId);
                    // The filter becomes a prefix match: "abc" turns into "abc%" and matches every
                    // parentlist that starts with abc.
                    sqlCmd.Parameters.AddWithValue("@parentlist_filter", parentlistFilter + "%");

                    using (SqlDataReader sqlRdr = await sqlCmd.ExecuteReaderAsync(cancellationToken))
                    {
                        while (sqlRdr.Read())
                        {
                            var dayItem = new SnapshotInfoExistingDays();
                            dayItem.DayDate = sqlRdr.GetDateTime(0);
                            dayItem.SnapshotCount = sqlRdr.GetInt32(1);
                            dayItem.StoreDateFirst = sqlRdr.GetDateTime(2);
                            dayItem.StoreDateLast = sqlRdr.GetDateTime(3);

                            items.Add(dayItem);
                        }

                        sqlRdr.Close();
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Returns all snapshot rows of one driver for the day before forDayDate's date, newest
        /// store time first; the time of day in forDayDate is ignored.
        /// </summary>
        internal static async Task<List<SnapshotInfo>> GetSnapshots(string connectionString, long driverId,
            DateTime forDayDate, long userId, bool ignoreFrozenDriver = false, CancellationToken cancellationToken = default)
        {
            var ignoreClause = ignoreFrozenDriver ? IgnoreFrozenDriver : "";

            var condition = @"
                    select day_date, store_date, comment
                    from t_driver_day_activities_init di
		                    where di.init_type >= @min_init_type
		                    and di.driverid = @driverid
                            and day_date = @day_date
                            " + ignoreClause + @"
                    order by day_date desc, store_date desc
                ";

            List<SnapshotInfo> items = new List<SnapshotInfo>();

            using (SqlConnection sqlConn = new SqlConnection(connectionString))
            {
                sqlConn.Open();

                using (var sqlCmd = sqlConn.CreateCommand())
                {
                    sqlCmd.CommandText = condition;

                    sqlCmd.Parameters.AddWithValue("@min_init_type", ActionInitTypes.Cascade);
                    sqlCmd.Parameters.AddWithValue("@ix_user", userId);
                    sqlCmd.Parameters.AddWithValue("@driverid", driverId);
                    // Subtracting one day undoes SnapshotInfoExistingDays.Key, which is DayDate
                    // plus one, so forDayDate on day N at any hour selects the rows of day N-1.
                    sqlCmd.Parameters.AddWithValue("@day_date", forDayDate.Date.AddDays(-1));

                    using (SqlDataReader sqlRdr = await sqlCmd.ExecuteReaderAsync(cancellationToken))
                    {
                        while (sqlRdr.Read())
                        {
                            var dayItem = new SnapshotInfo();
                            dayItem.DayDate = sqlRdr.GetDateTime(0);
                            dayItem.StoreDate = sqlRdr.GetDateTime(1);
                            // A NULL comment in the database is read as null.
                            dayItem.Comment = sqlRdr.IsDBNull(2) ? null : sqlRdr.GetString(2);

                            items.Add(dayItem);
                        }

                        sqlRdr.Close();
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Group version; returns the store times that are complete for the group on one day, with
        /// their comments.
        /// </summary>
        internal static async Task<List<SnapshotInfo>> GetSnapshots(string connectionString, string parentlistFilter,
            DateTime forDayDate, long userId, bool ignoreFrozenDriver = false, CancellationToken cancellationToken = default)
        {
            var condition = GroupDriverSelectCondition;

            if (ignoreFrozenDriver)
            {
                condition += IgnoreFrozenDriverForGroup;
            }

            // Comment is part of the grouping, so rows of one store time combine only when their
            // comments are equal. Drivers that saved the same store time with different comments
            // therefore form separate groups, and each group must reach the driver count on its
            // own. The outer GROUP BY leaves one row per day, store time and comment.
            var sql = @"
                    select day_date, store_date, comment
                    from ( -- list off complete snapshots
	                    select di.day_date, di.store_date, di.comment
	                    from t_driver_day_activities_init di
		                    where di.init_type >= @min_init_type
		                    and di.driverid in (" + condition + @")
		                    group by di.day_date, di.store_date, di.comment
		                    having count(*) >= (select count(*) from (" + condition + @") as d)
                    ) as aic
                    where day_date = @day_date
                    group by day_date, store_date, comment
                    order by day_date desc, store_date desc
                ";

            List<SnapshotInfo> items = new List<SnapshotInfo>();

            using (SqlConnection sqlConn = new SqlConnection(connectionString))
            {
                sqlConn.Open();

                using (var sqlCmd = sqlConn.CreateCommand())
                {
                    sqlCmd.CommandText = sql;

                    sqlCmd.Parameters.AddWithValue("@min_init_type", ActionInitTypes.Cascade);
                    sqlCmd.Parameters.AddWithValue("@ix_user", userId);
                    sqlCmd.Parameters.AddWithValue("@parentlist_filter", parentlistFilter + "%");
                    sqlCmd.Parameters.AddWithValue("@day_date", forDayDate.Date.AddDays(-1));

                    using (SqlDataReader sqlRdr = await sqlCmd.ExecuteReaderAsync(cancellationToken))
                    {
                        while (sqlRdr.Read())
                        {
                            var dayItem = new SnapshotInfo();
                            dayItem.DayDate = sqlRdr.GetDateTime(0);
                            dayItem.StoreDate = sqlRdr.GetDateTime(1);
                            dayItem.Comment = sqlRdr.IsDBNull(2) ? null : sqlRdr.GetString(2);

                            items.Add(dayItem);
                        }

                        sqlRdr.Close();
                    }
                }
            }

            return items;
        }


        /// <summary>
        /// Start Recalculation for specific Group
        /// </summary>
        /// <param name="parentlistFilter">like 'parentlistfilter%', typically realized by "db group" root</param>
        internal static async Task<int> Freeze(string connectionString, string parentlistFilter,
            DateTime forDayDate, ActionModes action, string comment = null, long userId = 2, DateTime? useSnapshotFrom = null, bool ignoreFrozenDriver = false, CancellationToken cancellationToken = default)
        {
            // The driver set is written into the SQL text as literals: userId as a number, and the
            // filter with its single quotes doubled and % appended for a prefix match. Unlike
            // GroupDriverSelectCondition, this text has no day range, so it selects the group's
            // active drivers regardless of date.
            var sqlDriversClause = String.Format(@"
                select ix_driver from v_drivers_tree d where d.is_activ = 1 and d.link_access < 0
                    and d.ix_user = {0}
                    and parentlist like '{1}%'
                ", userId, parentlistFilter?.Replace("'", "''"));

            if (ignoreFrozenDriver)
            {
                // This exclusion compares day_date with forDayDate itself, not the day before. The
                // date is written as yyyyMMdd, which SQL Server reads the same under any language
                // setting, and the time of day is dropped.
                sqlDriversClause += @"
                    and not exists(select 1 from t_driver_day_activities_init xdi 
                        where xdi.init_type = 2 and xdi.driverid = d.ix_driver and xdi.day_date >= '" + forDayDate.ToString("yyyyMMdd") + @"')
                    ";
            }


            int result = 0;

            using (SqlConnection sqlConn = new SqlConnection(connectionString))
            {
                sqlConn.Open();
                using (var command = sqlConn.CreateCommand())
                {
                    command.CommandTimeout = 1800; // STP 10 timeout (default was 30 sec)

                    // SpMaint10SetStartCalculation receives the open command and the driver-select
                    // text; its result is returned unchanged.
                    result = await SpMaint10SetStartCalculation.Execute(command, sqlDriversClause, forDayDate, action, useSnapshotFrom, comment, cancellationToken);
                }
            }

            return result;
        }


        /// <summary>
        /// Same as the group overload, but the drivers are given by id. The ids are joined into an
        /// IN list over t_drivers, so only ids present there are selected; for example, ids 3 and 7
        /// give " select ix_driver from t_drivers where ix_driver in (3,7) ".
        /// </summary>
        public static async Task<int> Freeze(string connectionString, IEnumerable<long> driverIds, DateTime forDayDate,
            ActionModes action, string comment = null, DateTime? useSnapshotFrom = null, CancellationToken cancellationToken = default)
        {
            var sqlDriversClause = String.Join(",", driverIds);

            sqlDriversClause = " select ix_driver from t_drivers where ix_driver in (" + sqlDriversClause + ") ";

            int result = 0;

            using (SqlConnection sqlConn = new SqlConnection(connectionString))
            {
                sqlConn.Open();
                using (var command = sqlConn.CreateCommand())
                {
                    command.CommandTimeout = 1800; // STP 10 timeout (default was 30 sec)

                    result = await SpMaint10SetStartCalculation.Execute(command, sqlDriversClause, forDayDate, action, useSnapshotFrom, comment, cancellationToken);
                }
            }

            return result;
        }


        public static async Task<int> Freeze(string connectionString, long driverId, DateTime forDayDate,
            ActionModes action, string comment = null, DateTime? useSnapshotFrom = null, CancellationToken cancellationToken = default)
        {
            // For one driver, the select returns the id as a constant, such as " select 42 ",
            // without looking it up in t_drivers.
            var sqlDriversClause = String.Format(" select {0} ", driverId);

            int result = 0;

            using (SqlConnection sqlConn = new SqlConnection(connectionString))
            {
                sqlConn.Open();
                using (var command = sqlConn.CreateCommand())
                {
                    command.CommandTimeout = 1800; // STP 10 timeout (default was 30 sec)

                    result = await SpMaint10SetStartCalculation.Execute(command, sqlDriversClause, forDayDate, action, useSnapshotFrom, comment, cancellationToken);
                }
            }

            return result;
        }

        internal static async Task<int> UpdateGroupDriverSaldo(string connectionString, string driverSelectCondition, CancellationToken cancellationToken = default)
        {
            return await UpdateDriverSaldo(connectionString, " where parentlist like '" + driverSelectCondition?.Replace("'", "''") + "%'", cancellationToken);
        }

        internal static async Task<int> UpdateDriverSaldo(string connectionString, long driverId, CancellationToken cancellationToken = default)
        {
            return await UpdateDriverSaldo(connectionString, string.Format("select {0}", driverId), cancellationToken);
        }

        /// <summary>
        /// Runs s_update_driver_day_saldo with the condition text and the database time zone id,
        /// and returns the procedure's return value, or 0 when it is null.
        /// </summary>
        private static async Task<int> UpdateDriverSaldo(string connectionString, string condition, CancellationToken cancellationToken = default)
        {
            var DBTimeZoneID = DBTimeZone.LocalTimezoneId;

            using (SqlConnection sqlConn = new SqlConnection(connectionString))
            {
                sqlConn.Open();
                using (var command = sqlConn.CreateCommand())
                {
                    using (command)
                    {
                        command.CommandText = "s_update_driver_day_saldo";
                        // 36000 seconds, which is ten hours.
                        command.CommandTimeout = 36000;
                        command.CommandType = CommandType.StoredProcedure;
                        // Added first so that Parameters[0] below reads the return value.
                        command.Parameters.Add("ret", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                        // Both varchar parameters are sized to the exact length of their text.
                        command.Parameters.Add("@cond", SqlDbType.VarChar, condition.Length).Value = condition;
                        command.Parameters.Add("@timezoneinfoid", SqlDbType.VarChar, DBTimeZoneID.Length).Value = DBTimeZoneID;

                        await command.ExecuteNonQueryAsync(cancellationToken);

                        return (command.Parameters[0].Value == null) ? 0 : (int)command.Parameters[0].Value;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Summary of one snapshot day as produced by GetDaysWithSnapshots.
    /// </summary>
    public class SnapshotInfoExistingDays
    {
        /// <summary>
        /// One day after DayDate; GetSnapshots subtracts a day from forDayDate, so passing Key back
        /// returns the snapshots of DayDate.
        /// </summary>
        public DateTime Key { get { return this.DayDate.AddDays(+1); } }
        public string Display { get; set; }
        public int SnapshotCount { get; set; }
        public DateTime StoreDateFirst { get; set; }
        public DateTime StoreDateLast { get; set; }

        public DateTime DayDate { get; set; }
    }

    /// <summary>
    /// One snapshot row as produced by GetSnapshots.
    /// </summary>
    public class SnapshotInfo
    {
        /// <summary>
        /// The store time identifies a snapshot within its day.
        /// </summary>
        public DateTime Key { get { return this.StoreDate; } }
        public string Display { get; set; }
        public DateTime StoreDate { get; set; }
        public DateTime DayDate { get; set; }

        public string Comment { get; set; }
    }
}
