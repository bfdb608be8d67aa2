using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using DradeVik.Tplus.Entities.Org;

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

        /// <summary>
        /// Replaces the group links of the user by the given ones (new ix_user_group ids from the id
        /// allocator); true when every link was written.
        /// </summary>
        public async Task<bool> SaveForWebAsync(long userId, IEnumerable<UserGroup> groups, SqlConnection connection, SqlTransaction transaction)
        {
            await DeleteAsync(userId, connection, transaction).ConfigureAwait(false);
            var links = groups.ToList();
            if (links.Count == 0) return true;

            long id = LoaderHelpers.AllocateIds(AllocateIdTable.TUserGroup, links.Count, connection, transaction);
            int written = 0;
            using (var command = new SqlCommand($"insert into {TableName} (ix_user_group, userid, groupid) values (@id, @userId, @groupId)", connection, transaction))
            {
                var idParameter = command.Parameters.Add("@id", SqlDbType.BigInt);
                command.Parameters.AddWithValue("@userId", userId);
                var groupParameter = command.Parameters.Add("@groupId", SqlDbType.BigInt);
                foreach (var link in links)
                {
                    link.IxUserGroup = id++;
                    link.Userid = userId;
                    idParameter.Value = link.IxUserGroup;
                    groupParameter.Value = link.Groupid;
                    written += await command.ExecuteNonQueryAsync().ConfigureAwait(false);
                }
            }
            return written == links.Count;
        }
    }
}
