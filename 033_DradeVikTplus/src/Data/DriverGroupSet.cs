/*
 * Loads and changes the links between drivers and groups that are stored in t_driver_group. An
 * instance runs one query when it is built, and keeps the matching rows, together with each
 * group's fullpath, in DataSource. The static methods build such sets to check whether a link
 * already exists, and they delete, update, copy or count links with plain SqlCommands or through
 * DataStoreService. IntersectDriverGroup compares the loaded rows with a wanted list, deletes the
 * links that are not wanted and inserts the ones that are missing.
 */
namespace DradeVik.Tplus.Data
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
    using System.Collections.Generic;
	using DradeVik.Tplus.Entities.Org;
    using System.Linq;
    using System.Threading.Tasks;

    #region DriverGroup

    /// <summary>
    /// Concrete builder for driver group's data for a given paramters (connection string, login)
    /// </summary>
    public class DriverGroupSet
    {
        /// <summary>
        /// Display member and Value member constants
        /// </summary>
        public const string DisplayMember = "fullpath";
        /// <summary>
        /// ValueMember constant
        /// </summary>
        public const string ValueMember = "ix_driver_group";

        /// <summary>
        /// Set only by LoadDriverGroupSet, to the first table of the filled DataSet; it holds all
        /// t_driver_group columns plus fullpath.
        /// </summary>
        public DataTable DataSource { get; private set; }

        /// <summary>
        /// Rows of this group Table
        /// </summary>
        public DataRowCollection Rows
        {
            get
            {
                // When DataSource is null, the rows of a new empty table are returned, so callers
                // can check Count without a null check.
                if (DataSource != null)
                    return (DataSource).Rows;
                else
                    return (new DataTable("empty")).Rows;
            }
        }

        #region Construction
        public DriverGroupSet(SqlConnection conn)
        {
            LoadDriverGroupSet("", conn);
        }
        public DriverGroupSet(long driverid, SqlConnection conn)
        {
            // The id is formatted as a number into the where clause, so driverid 5 gives "driverid
            // = 5".
            LoadDriverGroupSet(string.Format("driverid = {0}", driverid), conn);
        }
        public DriverGroupSet(long driverid, long groupid, SqlConnection conn)
        {
            LoadDriverGroupSet(string.Format("driverid = {0} and groupid = {1}", driverid, groupid), conn);
        }
        /// <summary>
        /// The cond text is placed as-is after "where" in the select query.
        /// </summary>
        public DriverGroupSet(string cond, SqlConnection conn)
        {
            LoadDriverGroupSet(cond, conn);
        }

        #endregion Construction

        #region static functions

        public static DriverGroup ReadDriverGroupSync(long ixDriverGroup, string connectionString)
        {
            DriverGroup driverGroup = null;

            // The callback stores the result in driverGroup, which stays null unless the callback
            // runs.
            using ( var d = AsyncBridge.AsyncHelper.Wait )            //wait till event completes , i.e event is sync
                d.Run(
                    new DataStoreService(connectionString, true).RetrieveDriverGroupByPK(ixDriverGroup),
                    res => { driverGroup = res; }
                );
                
            return driverGroup;
        }

        public static async Task<DriverGroup> ReadDriverGroup(long ixDriverGroup, string connectionString)
        {
            return await new DataStoreService(connectionString, true).RetrieveDriverGroupByPK(ixDriverGroup).ConfigureAwait(true);
        }


        public static async Task<DriverGroup> AddDriverGroup(long ixDriver, long groupid, string connectionString)
        {
            // Only the two ids are set; SaveDriverGroup either returns the existing link or stores
            // this one.
            DriverGroup ug = new DriverGroup();
            ug.Driverid = ixDriver;
            ug.Groupid = groupid;

            // The one group being added is passed as the only entry of userGroups.
            ug = await SaveDriverGroup(ug, new long[] { groupid }, connectionString).ConfigureAwait(true);
            return ug;
        }


        /// <summary>
        /// Determines if specified ug already exists in soft
        /// </summary>
        /// <param name="ug">the ug to check</param>
        /// <param name="conn">Db connection</param>
        /// <returns></returns>
        public static bool DriverGroupExists(DriverGroup ug, SqlConnection conn)
        {
            // The lookup matches both ids, so the link exists when at least one joined row is
            // found.
            var ugs = new DriverGroupSet(ug.Driverid, ug.Groupid, conn);
            return ugs.Rows.Count > 0;
        }

        /// <summary>
        /// Saves a Driver Group if it does not exist on DB
        /// </summary>
        /// <param name="ug">Driver Group to save</param>
        /// <param name="userGroups">Groups which specified Login can alter</param>
        /// <param name="connectionString">Db Connection string</param>
        /// <returns>returns Saved DriverGroup or null if failed</returns>
        public static async Task<DriverGroup> SaveDriverGroup(DriverGroup ug, long[] userGroups, string connectionString)
        {
            using (var conn = new SqlConnectionWrapper(connectionString, IsolationLevel.Unspecified).Connection)
            {
                // Checks for an existing driverid and groupid pair before inserting, so a pair
                // that is already there is not stored a second time.
                var ugs = new DriverGroupSet(ug.Driverid, ug.Groupid, conn);

                if (ugs.Rows.Count > 0)
                {
                    // The first matching row is wrapped in a DriverGroupItem to get its key, and
                    // the link is then read by that key instead of being inserted again.
                    return await DriverGroupSet.ReadDriverGroup(
                        new TachoPlus.SharedControls.DriverGroupItem(ugs.Rows[0], userGroups, conn).IxDriverGroup,
                        connectionString).ConfigureAwait(true);
                }
            }
            
            // The insert runs after the lookup's using block has ended, and only the connection
            // string is passed to DataStoreService.
            return await new DataStoreService(connectionString, true).StoreDriverGroup(ug).ConfigureAwait(true);
        }

        public static bool DeleteDriverGroup(long ix_driverGroup, SqlConnection conn)
        {
            string SQL = string.Format(
                "delete from t_driver_group where ix_driver_group = {0}", ix_driverGroup);
            using (var cmd = new SqlCommand(SQL, conn))
            {
                cmd.CommandTimeout = 300;
                // True when at least one row was deleted; an unknown key gives false.
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        public static bool DeleteDriverGroup(long driverid, long groupid, SqlConnection conn)
        {
            string SQL = "delete from t_driver_group where driverid = @driverid and groupid = @groupid";

            using (var cmd = new SqlCommand(SQL, conn))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@driverid", driverid);
                cmd.Parameters.AddWithValue("@groupid", groupid);
                // Deletes every row for the pair, so duplicate links are all removed at once.
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        public static bool UpdateDriverGroup(long driverId, long existingGroupId, long newGroupId, string connectionString)
        {
            // Moves the driver from one group to another; it returns false when the driver has no
            // link to existingGroupId.
            string SQL = "update t_driver_group set groupid = @newGroupId where driverid = @driverId and groupid = @existingGroupId";
            using (var conn = new SqlConnectionWrapper(connectionString, IsolationLevel.Unspecified).Connection)
            {
                using (var cmd = new SqlCommand(SQL, conn))
                {
                    cmd.CommandTimeout = 300;
                    cmd.Parameters.AddWithValue("@driverId", driverId);
                    cmd.Parameters.AddWithValue("@existingGroupId", existingGroupId);
                    cmd.Parameters.AddWithValue("@newGroupId", newGroupId);
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
        }

        public static async Task<bool> CloneDriverGroup(long refDriverIx, long destDriverIx, long[] userGroups, string connectionString)
        {
            using (var conn = new SqlConnectionWrapper(connectionString, IsolationLevel.Unspecified).Connection)
            {
                // Loads every group of the reference driver; if that driver has none, the loop
                // does not run and true is returned.
                var ugs = new DriverGroupSet(refDriverIx, conn);
                var ok = true;

                foreach (DataRow r in ugs.Rows)
                {
                    var ug = new TachoPlus.SharedControls.DriverGroupItem(r, userGroups, conn);
                    // The add runs first, so every group is still added after an earlier add
                    // fails.
                    ok = ( await DriverGroupSet.AddDriverGroup(destDriverIx, ug.Groupid, connectionString).ConfigureAwait(true)).IsNotNull && ok;
                }

                // False when any AddDriverGroup result had IsNotNull false; each group was still
                // attempted.
                return ok;
            }
        }

        /// <summary>
        /// Obtains the number of drivers having a given group id.
        /// </summary>
        /// <param name="groupid">Group id (ix_group type long)</param>
        /// <param name="conn">Database connection</param>
        /// <returns>Returns the number of drivers which have the input groupid</returns>
        public static int ReferencedDrivers(long groupid, SqlConnection conn)
        {
            string SQL = "select count(*) from t_driver_group where groupid = " + groupid;

            using (var cmd = new SqlCommand(SQL, conn))
            {
                cmd.CommandTimeout = 300;
                // The count(*) result is cast straight to int.
                return (int)cmd.ExecuteScalar();
            }
        }


        #endregion static functions

        #region Public Methods

        /// <summary>
        /// Makes the stored links for the loaded rows match driverGroups, comparing them by
        /// driverid and groupid only. For example, stored {(1,10),(1,20)} and wanted
        /// {(1,20),(1,30)} delete (1,10) and add (1,30).
        /// </summary>
        public bool IntersectDriverGroup(List<DriverGroup> driverGroups, string connectionString)
        {
            var existingRecords = new List<DriverGroup>();

            foreach (DataRow r in Rows)
            {
                // Each row is copied into a DriverGroup so that it can be compared with the wanted
                // list.
                var ug = new TachoPlus.SharedControls.DriverGroupItem(r);
                existingRecords.Add(new DriverGroup()
                {
                    IxDriverGroup = ug.IxDriverGroup,
                    Driverid = ug.Driverid,
                    Groupid = ug.Groupid
                });
            }

            //below 2 lines of code uses LINQ with method syntax
            var recordsToDel = existingRecords.Where(x => !driverGroups.Exists(n => n.Driverid == x.Driverid && n.Groupid == x.Groupid));
            // Both queries run when they are enumerated, but against the in-memory
            // existingRecords, so the deletes below do not change what is added. A pair that
            // appears twice in driverGroups is added twice.
            var recordsToAdd = driverGroups.Where(x => !existingRecords.Exists(n => n.Driverid == x.Driverid && n.Groupid == x.Groupid));


            using (var conn = new SqlConnectionWrapper(connectionString, IsolationLevel.Unspecified).Connection)
            {
                // The result of each delete is ignored, so a link that is already gone is skipped
                // without an error.
                foreach (DriverGroup ug in recordsToDel)
                {
                    //No message error
                    DriverGroupSet.DeleteDriverGroup(ug.Driverid, ug.Groupid, conn);
                }
            }

            var dsSrv = new DataStoreService(connectionString, true);

            foreach (DriverGroup ug in recordsToAdd)
            {
                // A new object with only the two ids is built, so any IxDriverGroup in the input
                // is not passed on.
                var drvGroup = new DriverGroup() { Driverid = ug.Driverid, Groupid = ug.Groupid };
                // Each insert is waited on, so all inserts have completed (or thrown) before this
                // method returns true.
                dsSrv.StoreDriverGroup(drvGroup).GetAwaiter().GetResult();
            }

            // Reached only after all deletes and inserts are done; an error is thrown, not
            // returned as false.
            return true;
        }
        #endregion Public Methods

        #region Private implementation

        /// <summary>
        /// Private function to build the Driver groups
        /// </summary>
        /// <param name="cond"></param>
        /// <param name="conn"></param>
        private int LoadDriverGroupSet(string cond, SqlConnection conn)
        {
            DataSet ds = new DataSet();
            // The inner join adds fullpath, the DisplayMember column, so links whose group has no
            // row in t_base_tree are left out.
            var SQL = @"
				select t_driver_group.*, t_base_tree.fullpath
					from t_driver_group inner join t_base_tree 
					on t_driver_group.groupid = t_base_tree.ix_group
					where " + cond;
            using (SqlCommand dummy = new SqlCommand(SQL, conn))
            {
                using (SqlDataAdapter da = new SqlDataAdapter())
                {
                    da.SelectCommand = new SqlCommand(SQL, conn);
                    da.SelectCommand.CommandTimeout = 300;
                    da.Fill(ds);
                    // Only the first result table is kept; the returned row count is not used by
                    // the constructors.
                    DataSource = ds.Tables[0];
                    return DataSource.Rows.Count;
                }
            }
        }
        #endregion Private implementation

    }
    #endregion DriverGroup
}
