using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace TachoPlus.DbConfigLib.Maintenance
{
    /// <summary>
    /// The groups a maintenance job can be limited to.
    /// </summary>
    public static class DataMaintenance
    {
        public class GroupInfo
        {
            /// <summary>The group id; -1 for all groups.</summary>
            public long Key { get; set; }
            public string Fullpath { get; set; }
            /// <summary>Prefix of the parent lists of the group and its subgroups ("" for all).</summary>
            public string Parentlist { get; set; }
        }

        /// <summary>
        /// The groups the user sees, by path, after an entry for all groups named allText.
        /// </summary>
        public static async Task<List<GroupInfo>> GetGroups(string connectionString, long userId, string allText)
        {
            var groups = new List<GroupInfo> { new GroupInfo { Key = -1, Fullpath = allText, Parentlist = "" } };
            using (var connection = new SqlConnection(connectionString))
            {
                await connection.OpenAsync();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "select ix_group, fullpath, parentlist from v_groups_tree where ix_user = @ix_user order by fullpath";
                    cmd.Parameters.AddWithValue("@ix_user", userId);
                    using (var reader = await cmd.ExecuteReaderAsync())
                    {
                        while (reader.Read())
                        {
                            groups.Add(new GroupInfo { Key = reader.GetInt64(0), Fullpath = reader.GetString(1), Parentlist = reader.GetString(2) });
                        }
                    }
                }
            }
            return groups;
        }
    }
}
