using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using AsyncBridge;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;

namespace DradeVik.Tplus
{
    /// <summary>
    /// Driver (t_drivers) reads, on the caller's connection or on one of their own, and writes.
    /// </summary>
    public partial class DataStoreService
    {
        /// <summary>
        /// The driver of a driver actuator (a driver's key is its actuator's key, see
        /// DriverLoader.InsertAsync), read synchronously; null when there is none.
        /// </summary>
        public Driver RetrieveDriverByActuatorsIdentificationsIdSync(long ixActuator, SqlConnection connection)
        {
            Driver driver = null;
            using (var wait = AsyncHelper.Wait)
                wait.Run(new DriverLoader().GetByIdAsync(ixActuator, connection, null), result => driver = result);
            return driver;
        }

        /// <summary>
        /// The driver of the key, read synchronously on a connection of its own; null when there is
        /// none.
        /// </summary>
        public Driver RetrieveDriverByPKSync(long ixDriver)
        {
            using (SqlConnection connection = GetSqlConnection())
                return RetrieveDriverByActuatorsIdentificationsIdSync(ixDriver, connection);
        }

        /// <summary>
        /// Inserts a new driver with its actuator (DriverLoader.InsertAsync) or updates a stored one, in one
        /// transaction, and returns it.
        /// </summary>
        public async Task<Driver> StoreDriverAndActuator(Driver driver)
        {
            using (SqlConnectionWrapper wrapper = CreateSqlConnectionWrapper(IsolationLevel.ReadCommitted))
            {
                await new DriverLoader().SaveAsync(driver, wrapper.Connection, wrapper.Transaction).ConfigureAwait(false);
                wrapper.CommitAndClose();
            }
            return driver;
        }
    }
}
