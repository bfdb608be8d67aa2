using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using GaltaFen.DataContract.Logging;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// The activity log (GaltaFen.DataContract.Logging.LogEntity): created as t_log by the upgrader's
    /// 3.5.47 step, after 3.5.46 has moved the older acknowledgement log t_log away to t_ack_log, and
    /// renamed t_log_activities by 3.7.02, which gives the acknowledgement log its name t_log back (the
    /// t_log the day and event queries read: driverid, enum_type, date_log ...). The table steps below
    /// run before that rename, so they name t_log. Only the members that callers in the build use are here.
    /// </summary>
    public class LogLoader
    {
        public const string TableName = "t_log_activities";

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
                            command.Parameters.AddWithValue("@affectedEntityType", entry.AffectedEntityType.HasValue ? (int)entry.AffectedEntityType.Value : DBNull.Value);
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
    


        /// <summary>
        /// Upgrader step (3.5.47): the activity log as first created (the group and entity columns come
        /// with the later steps).
        /// </summary>
        public static void CreateTable(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = $@"
                IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_log') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
                BEGIN
                    CREATE TABLE [t_log](
                        [{LogEntity.IdColumn}] [bigint] IDENTITY(1,1) NOT NULL,
                        [{LogEntity.DateCreatedColumn}] [datetime] NOT NULL,
                        [{LogEntity.LoggedByUserIdColumn}] [bigint] NULL,
                        [{LogEntity.LoggedByUserNameColumn}] [nvarchar](200) NULL,
                        [{LogEntity.LoggedByWinUserNameColumn}] [nvarchar](200) NULL,
                        [{LogEntity.AffectedDriverIdColumn}] [bigint] NULL,
                        [{LogEntity.AffectedVehicleIdColumn}] [bigint] NULL,
                        [{LogEntity.AffectedUserIdColumn}] [bigint] NULL,
                        [{LogEntity.TypeColumn}] [int] NOT NULL,
                        [{LogEntity.LevelColumn}] [int] NOT NULL,
                        [{LogEntity.ActionColumn}] [int] NOT NULL,
                        [{LogEntity.ModuleColumn}] [nvarchar](200) NULL,
                        [{LogEntity.CommentColumn}] [nvarchar](max) NULL,
                     CONSTRAINT [PK_t_log] PRIMARY KEY CLUSTERED ([{LogEntity.IdColumn}] ASC)
                    ) ON [PRIMARY];

                    CREATE NONCLUSTERED INDEX [ix_t_log_date_created] ON [t_log] ([{LogEntity.DateCreatedColumn}]);
                END;
            ";
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Upgrader step (3.5.48): the affected group and its name.
        /// </summary>
        public static void AddColumnGroupIdAndGroupName(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = $@"
                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_log') AND name = '{LogEntity.AffectedGroupIdColumn}')
                    ALTER TABLE t_log ADD {LogEntity.AffectedGroupIdColumn} bigint NULL;
                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_log') AND name = '{LogEntity.AffectedEntityNameColumn}')
                    ALTER TABLE t_log ADD {LogEntity.AffectedEntityNameColumn} nvarchar(200) NULL;
            ";
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Upgrader step (3.5.49): a text column declared nvarchar without a length holds one character;
        /// each such column of the log (2 bytes long) is widened to 200.
        /// </summary>
        public static void FixNVarchar1Length(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = $@"
                IF (COL_LENGTH('t_log', '{LogEntity.LoggedByUserNameColumn}') = 2)
                    ALTER TABLE t_log ALTER COLUMN {LogEntity.LoggedByUserNameColumn} nvarchar(200) NULL;
                IF (COL_LENGTH('t_log', '{LogEntity.LoggedByWinUserNameColumn}') = 2)
                    ALTER TABLE t_log ALTER COLUMN {LogEntity.LoggedByWinUserNameColumn} nvarchar(200) NULL;
                IF (COL_LENGTH('t_log', '{LogEntity.AffectedEntityNameColumn}') = 2)
                    ALTER TABLE t_log ALTER COLUMN {LogEntity.AffectedEntityNameColumn} nvarchar(200) NULL;
                IF (COL_LENGTH('t_log', '{LogEntity.ModuleColumn}') = 2)
                    ALTER TABLE t_log ALTER COLUMN {LogEntity.ModuleColumn} nvarchar(200) NULL;
            ";
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Upgrader step (3.5.50): the kind of the affected entity (LogEntity.AffectedEntityType), so the
        /// name column names a driver, vehicle, user or group.
        /// </summary>
        public static void AddColumnAffectedEntityType(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = $@"
                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_log') AND name = '{LogEntity.AffectedEntityTypeColumn}')
                    ALTER TABLE t_log ADD {LogEntity.AffectedEntityTypeColumn} int NULL;
            ";
            sqlCmd.ExecuteNonQuery();
        }
}
}
