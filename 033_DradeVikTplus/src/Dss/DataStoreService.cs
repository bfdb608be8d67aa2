using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Factories;

namespace DradeVik.Tplus
{
    /// <summary>
    /// The data store service over one database (connection string): plain queries into DataSets and
    /// id allocation, on top of DssBase's connections and command wrappers. Only the members that
    /// callers in the build use are here.
    /// </summary>
    public partial class DataStoreService : DssBase
    {
        /// <param name="connectionString">The database.</param>
        /// <param name="flag">Passed by the callers (true from the desktop parts, false from the web
        /// parser wrapper); what it selected is not known from them, so it changes nothing here.</param>
        public DataStoreService(string connectionString, bool flag = false) : base(connectionString)
        {
        }

        /// <summary>
        /// Runs a query on its own connection and fills the first table of the data set (callers add
        /// it with the columns they read); a data set without tables gets a new one.
        /// </summary>
        public void RetrieveCommand(string sql, DataSet dataSet, int timeout = DefaultDatabaseConnectionTimeout)
        {
            using (SqlConnection connection = GetSqlConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                command.CommandTimeout = timeout;
                if (dataSet.Tables.Count > 0)
                    adapter.Fill(dataSet.Tables[0]);
                else
                    adapter.Fill(dataSet);
            }
        }

        /// <summary>
        /// Reserves count ids of the table and returns the first.
        /// </summary>
        public long GetNextID(AllocateIdTable table, long count)
        {
            using (SqlConnection connection = GetSqlConnection())
                return LoaderHelpers.AllocateIds(table, count, connection, null);
        }
    }
}
