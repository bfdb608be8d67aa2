using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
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

        public string ConnectionString { get; private set; }

        public LogLoader(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public async Task CreateLogEntry(LogEntity entry)
        {
            await CreateLogEntries(new List<LogEntity> { entry });
        }

        /// <summary> Writes the entries in one transaction; the ids the database gives are set on them.</summary>
        public async Task CreateLogEntries(List<LogEntity> entries)
        {
            if (entries == null || entries.Count == 0)
            {
                return;
            }

            string sql = $@"
                insert into {TableName} ({LogEntity.DateCreatedColumn}, {LogEntity.LoggedByUserIdColumn}, {LogEntity.LoggedByUserNameColumn},
                    {LogEntity.LoggedByWinUserNameColumn}, {LogEntity.AffectedDriverIdColumn}, {LogEntity.AffectedVehicleIdColumn},
                    {LogEntity.AffectedUserIdColumn}, {LogEntity.AffectedGroupIdColumn}, {LogEntity.AffectedEntityNameColumn},
                    {LogEntity.AffectedEntityTypeColumn}, {LogEntity.TypeColumn}, {LogEntity.LevelColumn}, {LogEntity.ActionColumn},
                    {LogEntity.ModuleColumn}, {LogEntity.CommentColumn})
                output inserted.{LogEntity.IdColumn}
                values (@dateCreated, @loggedByUserId, @loggedByUserName, @loggedByWinUserName, @affectedDriverId, @affectedVehicleId,
                    @affectedUserId, @affectedGroupId, @affectedEntityName, @affectedEntityType, @type, @level, @action, @module, @comment)";

            using (var connection = new SqlConnection(ConnectionString))
            {
                await connection.OpenAsync();
                using (var transaction = connection.BeginTransaction())
                {
                    foreach (var entry in entries)
                    {
                        using (var command = new SqlCommand(sql, connection, transaction))
                        {
                            command.Parameters.AddWithValue("@dateCreated", entry.DateCreated);
                            command.Parameters.AddWithValue("@loggedByUserId", (object)entry.LoggedByUserId ?? DBNull.Value);
                            command.Parameters.AddWithValue("@loggedByUserName", (object)entry.LoggedByUserName ?? DBNull.Value);
                            command.Parameters.AddWithValue("@loggedByWinUserName", (object)entry.LoggedByWinUserName ?? DBNull.Value);
                            command.Parameters.AddWithValue("@affectedDriverId", (object)entry.AffectedDriverId ?? DBNull.Value);
                            command.Parameters.AddWithValue("@affectedVehicleId", (object)entry.AffectedVehicleId ?? DBNull.Value);
                            command.Parameters.AddWithValue("@affectedUserId", (object)entry.AffectedUserId ?? DBNull.Value);
                            command.Parameters.AddWithValue("@affectedGroupId", (object)entry.AffectedGroupId ?? DBNull.Value);
                            command.Parameters.AddWithValue("@affectedEntityName", (object)entry.AffectedEntityName ?? DBNull.Value);
                            command.Parameters.AddWithValue("@affectedEntityType", entry.AffectedEntityType.HasValue ? (object)(int)entry.AffectedEntityType.Value : DBNull.Value);
                            command.Parameters.AddWithValue("@type", (int)entry.Type);
                            command.Parameters.AddWithValue("@level", (int)entry.Level);
                            command.Parameters.AddWithValue("@action", (int)entry.Action);
                            command.Parameters.AddWithValue("@module", (object)entry.Module ?? DBNull.Value);
                            command.Parameters.AddWithValue("@comment", (object)entry.Comment ?? DBNull.Value);
                            entry.Id = Convert.ToInt64(await command.ExecuteScalarAsync());
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Deletes the entries created more than monthsBack months ago. Returns the deleted row
        /// count; a monthsBack of 0 or less keeps every entry.
        /// </summary>
        public async Task<int> DeleteOldLogRecords(int monthsBack)
        {
            if (monthsBack <= 0)
            {
                return 0;
            }

            string sql = $"delete from {TableName} where {LogEntity.DateCreatedColumn} < @limit";
            using (var connection = new SqlConnection(ConnectionString))
            {
                await connection.OpenAsync();
                using (var command = new SqlCommand(sql, connection))
                {
                    command.Parameters.AddWithValue("@limit", DateTime.Now.AddMonths(-monthsBack));
                    return await command.ExecuteNonQueryAsync();
                }
            }
        }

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
