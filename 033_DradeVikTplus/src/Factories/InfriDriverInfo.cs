/*
 * Loads drivers from the v_drivers_tree view, each with the date window in which it should be
 * evaluated. Each of the three loaders selects ix_driver, date_start, date_end, inh_law and
 * selfDriver in that order, then calls Read on a fresh instance for each row. Read relies on that
 * order because it reads columns by position. It narrows the requested window to the driver's own
 * start and end dates, and the two list loaders drop drivers whose window ends before it starts.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using GaltaFen.DataContract.Infringements;

namespace DradeVik.Tplus.Factories
{
    public class InfriDriverInfo
    {
        /// <summary>
        /// Private, so instances come only from the loaders, which set every property through Read.
        /// </summary>
        private InfriDriverInfo()
        {
        
        }

        public long IxDriver { get; private set; }

        public DateTime FromDay { get; set; }

        /// <summary>
        /// Exclusive end: Read sets it to midnight after the last day to include.
        /// </summary>
        public DateTime ToDay { get; set; }

        public Laws DriverLaw { get; set; }

        public bool SelfDriver { get; set; }

        public static List<InfriDriverInfo> LoadDrivers(DataStoreService dss, long user = 0, long group = 0, DateTime? fromDay = default, DateTime? toDay = default)
        {
            const string sql = @"
                select distinct ix_driver
                        , date_start
                        , date_end
                        , inh_law
                        , selfDriver
                    from v_drivers_tree d  where d.is_activ > 0 and d.ix_user = @ix_user ";

            string sqlParentListCheck = @" 
                    and d.parentlist like(select g.parentlist + '%' from t_base_tree g where g.ix_group = @ix_group)";

            string sqlWithCondition = sql;

            if (group > 0)
                sqlWithCondition += sqlParentListCheck;

            var result = new List<InfriDriverInfo>();

            using (SqlCommandWrapper fcmd = dss.CreateSqlCommandWrapper(sqlWithCondition))
            {
                fcmd.Command.Parameters.AddWithValue("@ix_user", user);
                fcmd.Command.Parameters.AddWithValue("@ix_group", group);

                using (SqlDataReader r2 = fcmd.Command.ExecuteReader())
                {
                    while (r2.Read())
                    {
                        InfriDriverInfo d = new InfriDriverInfo();
                        if (!d.Read(r2, fromDay, toDay))
                            continue;

                        result.Add(d);
                    }
                }
            }

            return result;
        }

        public static List<InfriDriverInfo> LoadDrivers(DataStoreService dss, List<long> drivers, DateTime? fromDay = default, DateTime? toDay = default)
        {
            if (drivers.Count == 0)
                return new List<InfriDriverInfo>();

            // For the list [7, 12] the loop builds "7,12," and the trailing comma is then removed,
            // giving "7,12". The empty-list return above keeps Remove from running on an empty
            // builder.
            var sbDriverIds = new StringBuilder(drivers.Count * 5);

            foreach (var id in drivers)
            {
                sbDriverIds.Append(id.ToString() + ",");
            }

            sbDriverIds.Remove(sbDriverIds.Length - 1, 1);

            var sql = @"
                select distinct ix_driver
                        , date_start
                        , date_end
                        , inh_law
                        , selfDriver
                    from v_drivers_tree where ix_user = 0 and ix_driver in (" + sbDriverIds.ToString() + ")";

            var result = new List<InfriDriverInfo>();

            using (SqlCommandWrapper fcmd = dss.CreateSqlCommandWrapper(sql))
            using (SqlDataReader r2 = fcmd.Command.ExecuteReader())
            {
                while (r2.Read())
                {
                    InfriDriverInfo d = new InfriDriverInfo();
                    if (!d.Read(r2, fromDay, toDay))
                        continue;

                    result.Add(d);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when no row matches; top(1) and SingleRow read at most one row.
        /// </summary>
        public static InfriDriverInfo LoadDriver(DataStoreService dss, long ixDriver, DateTime? fromDay = default, DateTime? toDay = default)
        {
            const string sql = @"
                select top(1) ix_driver
                        , date_start
                        , date_end
                        , inh_law
                        , selfDriver
                    from v_drivers_tree where ix_user = 0 and ix_driver = @ix_driver ";

            using (SqlCommandWrapper fcmd = dss.CreateSqlCommandWrapper(sql))
            {
                fcmd.Command.Parameters.AddWithValue("@ix_driver", ixDriver);

                using (SqlDataReader r2 = fcmd.Command.ExecuteReader(System.Data.CommandBehavior.SingleRow))
                {
                    if (r2.Read())
                    {
                        InfriDriverInfo d = new InfriDriverInfo();
                        d.Read(r2, fromDay, toDay);

                        return d;
                    }
                }
            }

            return null;
        }

        private bool Read(SqlDataReader reader, DateTime? fromDay, DateTime? toDay)
        {
            // The defaults are no lower bound and an end at midnight tomorrow, so today is
            // included.
            this.FromDay = fromDay ?? DateTime.MinValue;
            this.ToDay = toDay ?? DateTime.Now.AddDays(1).Date;

            this.IxDriver = reader.GetInt64(0);
            // A DBNull, or any value not of the target type, gives null through as; the law and
            // self-driver flags then fall back to their defaults.
            DateTime? driverDayFrom = reader[1] as DateTime?;
            DateTime? driverDayTo = reader[2] as DateTime?;
            this.DriverLaw = (reader[3] as Laws?).GetValueOrDefault();
            this.SelfDriver = (reader[4] as bool?).GetValueOrDefault();

            // With fromDay null and date_start at day S 09:00, FromDay becomes S 00:00. If today
            // is D, ToDay starts at D+1 00:00. A date_end at D−5 14:30 is before D, so ToDay
            // becomes D−4 00:00, which covers the whole end day.
            if (driverDayFrom != null && driverDayFrom > this.FromDay)
                this.FromDay = driverDayFrom.Value.Date;

            if (driverDayTo != null && driverDayTo < this.ToDay.AddDays(-1))
                this.ToDay = driverDayTo.Value.Date.AddDays(1);  // to make sure it will be 00:00

            // False when the driver's dates lie outside the request. For example, with toDay null
            // and date_start at D+3, FromDay becomes D+3, which is after ToDay at D+1.
            bool isDriverCorrect = this.FromDay <= this.ToDay;

            return isDriverCorrect;
        }

        public override string ToString()
        {
            return String.Format("Id: {0}, {1} - {2}, {3}, SelfDriver: {4}", this.IxDriver, this.FromDay.ToShortDateString(), this.ToDay.ToShortDateString(), this.DriverLaw, this.SelfDriver);
        }
    }
}
