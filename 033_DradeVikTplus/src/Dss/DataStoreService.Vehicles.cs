using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;

namespace DradeVik.Tplus
{
    /// <summary>
    /// Vehicle (t_vehicles) reads and writes on the caller's connection and transaction.
    /// </summary>
    public partial class DataStoreService
    {
        /// <summary>
        /// The vehicle of the key (its event source's key); null when there is none.
        /// </summary>
        public static Task<Vehicle> RetrieveVehicleByPkAsync(long ixVehicle, SqlConnection connection, SqlTransaction transaction)
        {
            return new VehicleLoader().GetByIdAsync(ixVehicle, connection, transaction);
        }

        /// <summary>
        /// Inserts a new vehicle (IsNotNull false; setVehicleAsInternalOnCreation marks it as the
        /// company's own) or updates a stored one, and returns it.
        /// </summary>
        public static async Task<Vehicle> StoreVehicleAsync(Vehicle vehicle, bool setVehicleAsInternalOnCreation, SqlConnection connection, SqlTransaction transaction)
        {
            if (await new VehicleLoader().SaveAsync(vehicle, setVehicleAsInternalOnCreation, connection, transaction).ConfigureAwait(false))
                vehicle.IsNotNull = true;
            return vehicle;
        }

        /// <summary>
        /// Stores the event source of a new vehicle (EventSourceLoader.StoreEventSource: found by its identification or
        /// inserted; the vehicle takes its key), then the vehicle (StoreVehicleAsync), in one transaction.
        /// </summary>
        public async Task<Vehicle> StoreVehicleAndEventSource(Vehicle vehicle, bool setVehicleAsInternalOnCreation)
        {
            using (SqlConnectionWrapper wrapper = CreateSqlConnectionWrapper(IsolationLevel.ReadCommitted))
            {
                if (!vehicle.IsNotNull && vehicle.EventSource != null)
                    await EventSourceLoader.StoreEventSource(vehicle.EventSource, wrapper.Connection, wrapper.Transaction).ConfigureAwait(false);
                await StoreVehicleAsync(vehicle, setVehicleAsInternalOnCreation, wrapper.Connection, wrapper.Transaction).ConfigureAwait(false);
                wrapper.CommitAndClose();
            }
            return vehicle;
        }
    }
}
