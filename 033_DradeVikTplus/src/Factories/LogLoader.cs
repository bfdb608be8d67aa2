using System.Data.SqlClient;
using GaltaFen.DataContract.Logging;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// The log table t_log (GaltaFen.DataContract.Logging.LogEntity). Only the members that callers
    /// in the build use are here.
    /// </summary>
    public class LogLoader
    {
        public const string TableName = "t_log";

        /// <summary>
        /// Clears the references of the log to a user (the logging user and the affected user), so
        /// that the user row can be deleted; the log entries stay. Returns the changed row count.
        /// </summary>
        public static int UpdateUserForeignKeyWithNull(long userId, SqlConnection conn, SqlTransaction tran)
        {
            string sql = $@"
                update {TableName} set {LogEntity.LoggedByUserIdColumn} = null where {LogEntity.LoggedByUserIdColumn} = @userId;
                update {TableName} set {LogEntity.AffectedUserIdColumn} = null where {LogEntity.AffectedUserIdColumn} = @userId;";
            using (var command = new SqlCommand(sql, conn, tran))
            {
                command.Parameters.AddWithValue("@userId", userId);
                return command.ExecuteNonQuery();
            }
        }
    }
}
