using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using DradeVik.Tplus.Data;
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

        /// <summary>
        /// Gives the user toUserId the group links (t_user_group) of fromUserId, those to the groups in
        /// userGroups (the groups the acting login may alter; null: all of them), in one transaction.
        /// </summary>
        public async Task CloneUserGroup(long fromUserId, long toUserId, long[] userGroups)
        {
            using (SqlConnectionWrapper wrapper = CreateSqlConnectionWrapper(IsolationLevel.ReadCommitted))
            using (SqlCommand command = new SqlCommand(null, wrapper.Connection, wrapper.Transaction))
            {
                string condition = "userid = @fromUserId";
                if (userGroups != null)
                {
                    if (userGroups.Length == 0) return;
                    condition += " and groupid in (" + Util.FillInConditionParameters(command, userGroups, "groupid") + ")";
                }
                command.Parameters.AddWithValue("@fromUserId", fromUserId);
                command.CommandText = "select count(*) from t_user_group where " + condition;
                long count = Convert.ToInt64(await command.ExecuteScalarAsync().ConfigureAwait(false));
                if (count == 0) return;

                long firstId = LoaderHelpers.AllocateIds(AllocateIdTable.TUserGroup, count, wrapper.Connection, wrapper.Transaction);
                command.CommandText = @"
                    insert into t_user_group (ix_user_group, userid, groupid)
                    select @firstId - 1 + row_number() over (order by ix_user_group), @toUserId, groupid
                    from t_user_group where " + condition;
                command.Parameters.AddWithValue("@firstId", firstId);
                command.Parameters.AddWithValue("@toUserId", toUserId);
                await command.ExecuteNonQueryAsync().ConfigureAwait(false);
                wrapper.CommitAndClose();
            }
        }
    }
}
