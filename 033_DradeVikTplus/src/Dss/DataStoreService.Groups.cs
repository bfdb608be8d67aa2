using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;

namespace DradeVik.Tplus
{
    /// <summary>
    /// The links of drivers and vehicles to further groups: t_driver_group (ix_driver_group, access,
    /// driverid, groupid) and t_vehicle_group (ix_vehicle_group, access, vehicleid, groupid). A new
    /// link gets its key from the id counters (AllocateIds); a stored one is updated.
    /// </summary>
    public partial class DataStoreService
    {
        /// <summary>
        /// The driver link of the key; null when there is none.
        /// </summary>
        public async Task<DriverGroup> RetrieveDriverGroupByPK(long ixDriverGroup)
        {
            using (SqlConnection connection = GetSqlConnection())
            using (var command = new SqlCommand("select ix_driver_group, access, driverid, groupid from t_driver_group where ix_driver_group = @ix", connection))
            {
                command.Parameters.AddWithValue("@ix", ixDriverGroup);
                using (SqlDataReader reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                {
                    if (!await reader.ReadAsync().ConfigureAwait(false))
                        return null;
                    return new DriverGroup(reader.GetFieldValue<long>("ix_driver_group"))
                    {
                        Access = reader.GetFieldValue<short>("access", 0),
                        Driverid = reader.GetFieldValue<long>("driverid", 0L),
                        Groupid = reader.GetFieldValue<long>("groupid", 0L),
                        IsNotNull = true,
                    };
                }
            }
        }

        /// <summary>
        /// Inserts (IsNotNull false) or updates the driver link and returns it.
        /// </summary>
        public async Task<DriverGroup> StoreDriverGroup(DriverGroup driverGroup)
        {
            using (SqlConnectionWrapper wrapper = CreateSqlConnectionWrapper(IsolationLevel.ReadCommitted))
            {
                if (!driverGroup.IsNotNull)
                    driverGroup.IxDriverGroup = LoaderHelpers.AllocateIds(AllocateIdTable.TDriverGroup, 1, wrapper.Connection, wrapper.Transaction);
                await StoreGroupLink("t_driver_group", "ix_driver_group", "driverid", driverGroup.IsNotNull,
                    driverGroup.IxDriverGroup, driverGroup.Access, driverGroup.Driverid, driverGroup.Groupid, wrapper).ConfigureAwait(false);
                wrapper.CommitAndClose();
            }
            driverGroup.IsNotNull = true;
            return driverGroup;
        }

        /// <summary>
        /// Inserts (IsNotNull false) or updates the vehicle link and returns it. userGroups are the
        /// groups the acting login may alter; a link to another group is not stored (null is
        /// returned). Null or empty: no restriction.
        /// </summary>
        public async Task<VehicleGroup> StoreVehicleGroup(VehicleGroup vehicleGroup, long[] userGroups)
        {
            if (userGroups != null && userGroups.Length > 0 && !userGroups.Contains(vehicleGroup.Groupid))
                return null;
            using (SqlConnectionWrapper wrapper = CreateSqlConnectionWrapper(IsolationLevel.ReadCommitted))
            {
                if (!vehicleGroup.IsNotNull)
                    vehicleGroup.IxVehicleGroup = LoaderHelpers.AllocateIds(AllocateIdTable.TVehicleGroup, 1, wrapper.Connection, wrapper.Transaction);
                await StoreGroupLink("t_vehicle_group", "ix_vehicle_group", "vehicleid", vehicleGroup.IsNotNull,
                    vehicleGroup.IxVehicleGroup, vehicleGroup.Access, vehicleGroup.Vehicleid, vehicleGroup.Groupid, wrapper).ConfigureAwait(false);
                wrapper.CommitAndClose();
            }
            vehicleGroup.IsNotNull = true;
            return vehicleGroup;
        }

        private static async Task StoreGroupLink(string table, string keyColumn, string memberColumn, bool exists,
            long key, short access, long memberId, long groupId, SqlConnectionWrapper wrapper)
        {
            string sql = exists
                ? $"update {table} set access = @access, {memberColumn} = @member, groupid = @groupid where {keyColumn} = @key"
                : $"insert into {table} ({keyColumn}, access, {memberColumn}, groupid) values (@key, @access, @member, @groupid)";
            using (var command = new SqlCommand(sql, wrapper.Connection, wrapper.Transaction))
            {
                command.Parameters.AddWithValue("@key", key);
                command.Parameters.AddWithValue("@access", access);
                command.Parameters.AddWithValue("@member", memberId);
                command.Parameters.AddWithValue("@groupid", groupId);
                await command.ExecuteNonQueryAsync().ConfigureAwait(false);
            }
        }
    }
}
