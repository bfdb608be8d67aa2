using System.Data.SqlClient;
using System.Threading.Tasks;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// The links of users to groups, t_user_group (ix_user_group, userid, groupid). Only the members
    /// that callers in the build use are here.
    /// </summary>
    public class UserGroupLoader
    {
        public const string TableName = "t_user_group";

        /// <summary>
        /// Deletes all group links of a user; true when there were any (as the other loaders'
        /// DeleteAsync, which report whether rows were removed).
        /// </summary>
        public async Task<bool> DeleteAsync(long userId, SqlConnection connection, SqlTransaction transaction)
        {
            string sql = $"delete from {TableName} where userid = @userId";
            using (var command = new SqlCommand(sql, connection, transaction))
            {
                command.Parameters.AddWithValue("@userId", userId);
                return await command.ExecuteNonQueryAsync().ConfigureAwait(false) > 0;
            }
        }
    }
}
