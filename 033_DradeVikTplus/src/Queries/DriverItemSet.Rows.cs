/*
 * Loads the drivers one user sees in the drivers' tree with a single query built by GetSql, keeps
 * the result table, and wraps each row in a DriverItem. Every constructor passes its condition and
 * options to LoadDriverSet, which fills the table and then DriversItems in row order.
 */
using DradeVik.Tplus.Entities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;


namespace DradeVik.Tplus.Queries
{
    /// <summary>
    /// The drivers a user sees in the drivers' tree, as rows and as DriverItems (the instance
    /// side of DriverItemSet, as VehicleItemSet has it for vehicles).
    /// </summary>
    public partial class DriverItemSet
    {
        private DataTable _tblDriver;
        /// <summary>
        /// Before a table is loaded, a new empty table supplies the rows, so callers can enumerate
        /// Rows without a null check.
        /// </summary>
        public DataRowCollection Rows => _tblDriver != null ?
                                    _tblDriver.Rows :
                                    new DataTable("empty").Rows;
        public List<DriverItem> DriversItems { get; set; } = new List<DriverItem>();

        /// <summary>
        /// Inactive drivers are left out by GetSql's activity rule, and uniqueDriver is true, so
        /// each driver comes once.
        /// </summary>
        public DriverItemSet(long userId, FilterCondition condition, SqlConnection conn)
        {
            LoadDriverSet(condition, false, userId, true, conn);
        }

        public DriverItemSet(long userId, bool includeInactive, FilterCondition condition, SqlConnection conn, bool uniqueDriver = false)
        {
            LoadDriverSet(condition, includeInactive, userId, uniqueDriver, conn);
        }

        /// <summary>
        /// The driver id goes into the condition text and inactive drivers are included, so the
        /// driver is found even when it is no longer active.
        /// </summary>
        internal DriverItemSet(long userId, long driverId, SqlConnection conn)
        {
            var cond = new FilterCondition(true)
            {
                SqlCondition = " ix_driver = " + driverId.ToString()
            };
            LoadDriverSet(cond, true, userId, true, conn);
        }

        private void LoadDriverSet(FilterCondition cond, bool includeInactive, long? userId, bool uniqueDriver, SqlConnection conn)
        {
            using (SqlDataAdapter da = new SqlDataAdapter())
            using (SqlCommand cmd = new SqlCommand(GetSql(cond?.SqlCondition ?? "", includeInactive, userId, uniqueDriver), conn))
            {
                DataSet ds = new DataSet();
                da.SelectCommand = cmd;
                da.SelectCommand.CommandTimeout = 300;
                da.Fill(ds);
                _tblDriver = ds.Tables[0];
                // Items are appended to DriversItems, not replacing it; each constructor runs
                // LoadDriverSet once, so the list has one DriverItem per row of Rows.
                foreach (DataRow driver in this.Rows)
                {
                    DriversItems.Add(new DriverItem(driver));
                }
            }
        }
    }
}
