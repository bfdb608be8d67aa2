/*
 * Loads vehicle-to-group link rows together with each group's fullpath and exposes them as a
 * bindable DataTable. Its static helpers delete or re-point single links, and
 * IntersectVehicleGroup brings the stored links in line with a target list. Instances load their
 * data in the constructor, and Rows never returns null. The sync compares the loaded rows with the
 * target in memory, deletes extra links on one connection and then inserts missing ones through
 * DataStoreService. The static methods use either the caller's connection or one they open
 * themselves from a connection string.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Utils;
using DradeVik.Data;

namespace DradeVik.Tplus.Sets
{
    public class VehicleGroupSet
    {
        /// <summary>
        /// Column names in the loaded table: fullpath comes from the t_base_tree join, and
        /// ix_vehicle_group comes from t_vehicle_group.*.
        /// </summary>
        public const string DisplayMember = "fullpath";
        public const string ValueMember = "ix_vehicle_group";

        public DataTable DataSource { get; private set; }

        /// <summary>
        /// When DataSource is null this returns the rows of a new empty table, so callers can read
        /// Count without a null check.
        /// </summary>
        public DataRowCollection Rows
        {
            get
            {
                if (DataSource != null)
                    return DataSource.Rows;
                return new DataTable("empty").Rows;
            }
        }

        /// <summary>
        /// A filter is built only when vehicleId is given, e.g. (7, 3) gives "vehicleid = 7 and
        /// groupid = 3", while a groupId with no vehicleId is ignored and every link is loaded.
        /// </summary>
        public VehicleGroupSet(SqlConnection conn, long? vehicleId = null, long? groupId = null)
        {
            StringBuilder sb = new StringBuilder();
            if (vehicleId != null)
            {
                sb.Append(string.Format("vehicleid = {0}", vehicleId));
                if (groupId != null)
                {
                    sb.Append(string.Format(" and groupid = {0}", groupId));
                }
            }

            LoadVehicleGroupSet(sb.ToString(), conn);
        }

        /// <summary>
        /// The condition text is appended as written after "where".
        /// </summary>
        internal VehicleGroupSet(string cond, SqlConnection conn)
        {
            LoadVehicleGroupSet(cond, conn);
        }

        #region Populate functions

        /// <summary>
        /// True when at least one joined link row matches both the vehicle id and the group id of
        /// ug.
        /// </summary>
        public static bool VehicleGroupExists(VehicleGroup ug, SqlConnection conn)
        {
            VehicleGroupSet vhs = new VehicleGroupSet(conn, ug.Vehicleid, ug.Groupid);
            return vhs.Rows.Count > 0;
        }

        /// <summary>
        /// Deletes a single link by its row id and returns true if a row was removed.
        /// </summary>
        public static bool DeleteVehicleGroup(long ix_vehicleGroup, SqlConnection conn)
        {
            string s = string.Format("delete from t_vehicle_group where ix_vehicle_group = {0}", ix_vehicleGroup);

            using (SqlCommand com = new SqlCommand(s, conn))
            {
                com.CommandTimeout = 300;
                return com.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Removes every link for the vehicle/group pair and returns true if any was removed.
        /// </summary>
        public static bool DeleteVehicleGroup(long vehicleId, long groupId, SqlConnection conn)
        {
            string s = "delete from t_vehicle_group where vehicleid=@vehicleid and groupid=@groupid";

            using (SqlCommand com = new SqlCommand(s, conn))
            {
                com.CommandTimeout = 300;
                com.Parameters.AddWithValue("@vehicleid", vehicleId);
                com.Parameters.AddWithValue("@groupid", groupId);
                return com.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Gets its own connection from SqlConnectionWrapper and disposes it afterwards; returns
        /// true if any link was moved to newGroupId.
        /// </summary>
        public static bool UpdateVehicleGroup(long vehicleId, long existingGroupId, long newGroupId, string connectionString)
        {
            string s = "update t_vehicle_group set groupid = @newGroupId where vehicleid = @vehicleId and groupid = @existingGroupId";

            using (var conn = new SqlConnectionWrapper(connectionString).Connection)
            {
                using (SqlCommand com = new SqlCommand(s, conn))
                {
                    com.CommandTimeout = 300;
                    com.Parameters.AddWithValue("@vehicleId", vehicleId);
                    com.Parameters.AddWithValue("@existingGroupId", existingGroupId);
                    com.Parameters.AddWithValue("@newGroupId", newGroupId);
                    return com.ExecuteNonQuery() > 0;
                }
            }
        }

        /// <summary>
        /// Links are matched by the (Vehicleid, Groupid) pair only, so the instance must already
        /// hold the rows in scope. Example: loaded {(1,A),(1,B)} with target {(1,B),(1,C)} deletes
        /// (1,A) and inserts (1,C).
        /// </summary>
        public bool IntersectVehicleGroup(List<VehicleGroup> vehicleGroups, string connectionString)
        {
            List<VehicleGroup> existingRecords = new List<VehicleGroup>();

            foreach (DataRow dr in this.Rows)
            {
                var record = new VehicleGroupItem(dr);

                existingRecords.Add(new VehicleGroup()
                {
                    IxVehicleGroup = record.IxVehicleGroup,
                    Vehicleid = record.Vehicleid,
                    Groupid = record.Groupid
                });
            }

            // Both queries are lazy and run during the loops below, but they compare against the
            // in-memory lists, so the deletes do not change what is inserted; a pair that appears
            // twice in the target and is missing from storage is inserted twice.
            var recordsToDelete = existingRecords.Where(x => !vehicleGroups.Exists(n => n.Vehicleid == x.Vehicleid && n.Groupid == x.Groupid));
            var recordsToInsert = vehicleGroups.Where(x => !existingRecords.Exists(n => n.Vehicleid == x.Vehicleid && n.Groupid == x.Groupid));

            // All deletes share one connection, which is disposed before any insert starts.
            using (SqlConnection conn = new SqlConnectionWrapper(connectionString).Connection)
            {
                foreach (var recordToDelete in recordsToDelete)
                {
                    VehicleGroupSet.DeleteVehicleGroup(recordToDelete.Vehicleid, recordToDelete.Groupid, conn);
                }
            }

            DataStoreService dataStoreService = new DataStoreService(connectionString, true);
            foreach (var recordToInsert in recordsToInsert)
            {
                // Only the two ids are copied, so the stored link gets its own IxVehicleGroup.
                VehicleGroup vehicleGroup = new VehicleGroup
                {
                    Vehicleid = recordToInsert.Vehicleid,
                    Groupid = recordToInsert.Groupid
                };

                // Each insert is waited on, so all inserts have completed (or thrown) before this
                // method returns true.
                dataStoreService.StoreVehicleGroup(vehicleGroup , new long[] { }).GetAwaiter().GetResult();
            }

            // Reaching this line means every delete and insert finished without throwing.
            return true;
        }

        /// <summary>
        /// Because of the inner join, a link whose groupid has no t_base_tree row is never loaded,
        /// so the sync neither deletes it nor sees it when deciding what to insert.
        /// </summary>
        private int LoadVehicleGroupSet(string cond, SqlConnection conn)
        {
            DataSet ds = new DataSet();
            // sa cunoasca denumirea grupului pe care il acceseaza
            string sSQL = @"
				select t_vehicle_group.*, t_base_tree.fullpath
					from t_vehicle_group inner join t_base_tree 
					on t_vehicle_group.groupid = t_base_tree.ix_group";
            if (!string.IsNullOrEmpty(cond))
                sSQL += @"
					where " + cond;

            using (SqlCommand com = new SqlCommand(sSQL, conn))
            {
                using (SqlDataAdapter da = new SqlDataAdapter(com))
                {
                    da.SelectCommand.CommandTimeout = 300;
                    da.Fill(ds);
                    // Replaces any earlier DataSource with the freshly filled table.
                    this.DataSource = ds.Tables[0];
                    return this.DataSource.Rows.Count;
                }
            }
        }
        #endregion
    }
}
