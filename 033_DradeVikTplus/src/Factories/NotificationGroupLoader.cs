/*
 * Reads and writes notification groups in the t_notification_group table and creates that table
 * when it is missing. Each public read opens its own connection wrapper and passes a filter to
 * Retrieve. The filter may be a plain WHERE clause, a join, or a block of SQL that runs before the
 * SELECT. With deep load on, each group's items are then filled in through
 * NotificationGroupItemLoader on the same connection and transaction. Save and Delete run the row
 * change and the item changes in one ReadCommitted transaction, committing only when every step
 * reports success and rolling back otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using GaltaFen.DataContract.Notification;
using GaltaFen.DataContract.Notification.Enums;

namespace DradeVik.Tplus.Factories
{
    public class NotificationGroupLoader
    {
        /// <summary>
        /// connectionString for the service
        /// </summary>
        private readonly string _connectionString;

        /// <summary>
        /// instance for use Items loader.
        /// </summary>
        private readonly NotificationGroupItemLoader _notificationGroupItemLoader;

        public NotificationGroupLoader(string connectionString)
        {
            _connectionString = connectionString;

            _notificationGroupItemLoader = new NotificationGroupItemLoader();
        }

        #region Public methods

        /// <summary>
        /// Passes an empty pre-select block and an empty condition, so every row in the table is
        /// returned, without items unless deepLoad is true.
        /// </summary>
        public IEnumerable<NotificationGroup> GetAll(bool deepLoad = false)
        {
            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString))
                return Retrieve(connectionWrapper.Connection, connectionWrapper.Transaction, deepLoad, string.Empty, string.Empty);
        }

        public IEnumerable<NotificationGroup> GetByPurposeType(PurposeType purposeType, bool deepLoad = false)
        {
            var condition = "WHERE PurposeType = @PurposeType";
            // The enum is stored as a smallint column, so the parameter is typed SmallInt to
            // match.
            var param1 = new SqlParameter("@PurposeType", SqlDbType.SmallInt) { Value = purposeType };

            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString))
                return Retrieve(connectionWrapper.Connection, connectionWrapper.Transaction, deepLoad, string.Empty, condition, param1);
        }

        /// <summary>
        /// Unlike the list methods, this one defaults to deep load, so the returned group has its
        /// items filled in.
        /// </summary>
        public NotificationGroup GetById(long id, bool deepLoad = true)
        {
            // Zero or a negative id returns a new, unsaved NotificationGroup instead of null. A
            // positive id with no matching row returns null from FirstOrDefault.
            if (!(id > 0))
                return new NotificationGroup();

            var condition = "WHERE Id = @Id";
            var param1 = new SqlParameter("@Id", SqlDbType.BigInt) { Value = id };

            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString))
                return Retrieve(connectionWrapper.Connection, connectionWrapper.Transaction, deepLoad, string.Empty, condition, param1).FirstOrDefault();
        }

        public IEnumerable<NotificationGroup> GetByGroupId(long groupId, bool deepLoad = false)
        {
            // Only negative ids are rejected here, so a group id of 0 still runs the query.
            if (groupId < 0)
                return new List<NotificationGroup>();

            var preSelectStatement = "";
            // Inner join on the link table keeps only notification groups linked to the given
            // group; the condition is placed right after the FROM clause in Retrieve.
            var condition = $@"INNER JOIN t_group_notification_group ON Id = NotificationGroupId
WHERE ix_group = @ix_group";
            var param1 = new SqlParameter("@ix_group", SqlDbType.BigInt) { Value = groupId };

            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString))
                return Retrieve(connectionWrapper.Connection, connectionWrapper.Transaction, deepLoad, preSelectStatement, condition, param1);
        }

        public IEnumerable<NotificationGroup> GetParentNotificationGroups(long groupId, bool deepLoad = false)
        {
            if (groupId < 0)
                return new List<NotificationGroup>();

            // First copies every group with its parent and its linked notification group into
            // #temp; groups with no link get a NULL id. The recursive CTE starts from groups that
            // have a link and walks down to child groups that have none, carrying the ancestor's
            // notification group id along. Example: group 1 is linked to group 5, group 2 is a
            // child of 1 with no link, and group 3 is a child of 2 with no link. Asking for group
            // 3 then puts 5 into #list. A group with its own link yields only its own ids.
            var tmpTableStatement = $@"
SELECT g.ix_group, g.parent, gng.NotificationGroupId
INTO #temp
FROM t_groups AS g left join t_group_notification_group AS gng ON g.ix_group = gng.ix_group

;WITH cte AS
(
    SELECT t.ix_group, t.NotificationGroupId, t.parent
    FROM #temp t
    WHERE t.NotificationGroupId IS NOT NULL
    UNION ALL 
    SELECT t.ix_group, c.NotificationGroupId, t.parent
    FROM cte c INNER JOIN #temp t on t.parent = c.ix_group
    where t.NotificationGroupId IS NULL
)

SELECT c.ix_group, c.parent, c.NotificationGroupId as ParentNotificationGroupId, gng.NotificationGroupId
INTO #list
FROM cte c left join t_group_notification_group AS gng ON c.ix_group = gng.ix_group and c.NotificationGroupId = gng.NotificationGroupId
WHERE c.ix_group=@ix_group
";
            var preSelectStatement = tmpTableStatement;
            // Reads the ids that the pre-select block gathered into #list, so this condition only
            // works together with that block on the same command.
            var condition =
                 $@"WHERE Id in (SELECT ParentNotificationGroupId FROM #list)";

            var param1 = new SqlParameter("@ix_group", SqlDbType.BigInt) { Value = groupId };

            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString))
                return Retrieve(connectionWrapper.Connection, connectionWrapper.Transaction, deepLoad, preSelectStatement, condition, param1);
        }

        public bool Save(NotificationGroup entity)
        {
            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            {
                if (Save(entity, connectionWrapper.Connection, connectionWrapper.Transaction))
                {
                    connectionWrapper.CommitAndClose();
                    return true;
                }

                connectionWrapper.Transaction.Rollback();
                return false;
            }
        }

        public bool Delete(NotificationGroup entity)
        {
            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            {
                if (Delete(entity, connectionWrapper.Connection, connectionWrapper.Transaction))
                {
                    connectionWrapper.CommitAndClose();
                    return true;
                }

                connectionWrapper.Transaction.Rollback();
                return false;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds one statement as the pre-select SQL, then the fixed SELECT, then the condition.
        /// Every parameter is added to that single command.
        /// </summary>
        private IEnumerable<NotificationGroup> Retrieve(SqlConnection conn, SqlTransaction tran, bool deepLoad, string preSelectStatement, string condition, params SqlParameter[] parameters)
        {
            var stmt = $@"
{preSelectStatement}
SELECT
     Id
    ,Name
    ,PurposeType
    ,NotificationType
FROM
    t_notification_group
{condition};";
            var result = new List<NotificationGroup>();

            using (var command = new SqlCommand(stmt, conn, tran))
            {
                command.CommandTimeout = 60;
                command.Parameters.AddRange(parameters);

                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        result.Add(Create(reader));
            }

            // Item loading runs only after the reader has been disposed, so the item queries on
            // the same connection never overlap an open reader.
            if (deepLoad)
                foreach (var notifGroup in result)
                    notifGroup.Items = _notificationGroupItemLoader.GetAll(conn, tran, notifGroup.Id).ToList();

            return result;
        }

        /// <summary>
        /// Enum columns are read as short and cast. The prefix allows reading aliased columns, but
        /// every call here uses the empty default.
        /// </summary>
        private NotificationGroup Create(SqlDataReader reader, string columnNamePrefix = "")
        {
            return new NotificationGroup
            {
                Id = reader.GetFieldValue<long>($"{columnNamePrefix}Id")
                , Name = reader.GetFieldValue<string>($"{columnNamePrefix}Name")
                , PurposeType = (PurposeType)reader.GetFieldValue<short>($"{columnNamePrefix}PurposeType")
                , NotificationType = (NotificationType)reader.GetFieldValue<short>($"{columnNamePrefix}NotificationType")
            };
        }

        private bool Save(NotificationGroup entity, SqlConnection conn, SqlTransaction tran)
        {
            bool result;

            // An Id of 0 or less means the group is new and gets an INSERT; any positive Id is
            // updated in place.
            bool isInsert = entity.Id <= 0;
            string stmt;
            if (isInsert)
            {
                stmt = @"
INSERT INTO t_notification_group (
     Name
    ,PurposeType
    ,NotificationType
) OUTPUT INSERTED.Id
VALUES (
     @Name
    ,@PurposeType
    ,@NotificationType
);";
            }
            else
            {
                stmt = @"
UPDATE t_notification_group
SET 
     Name                 =@Name
    ,PurposeType          =@PurposeType
    ,NotificationType     =@NotificationType
WHERE Id =  @Id;";
            }

            using (var command = new SqlCommand(stmt, conn, tran))
            {
                command.CommandTimeout = 300; // 5 minutes

                AddValues(entity, command, isInsert);
                if (isInsert)
                {
                    // OUTPUT INSERTED.Id returns the new identity as a scalar, and it is written
                    // back onto the entity so the items below can point to it.
                    entity.Id = Convert.ToInt64(command.ExecuteScalar());
                    result = entity.Id > 0;
                }
                else
                {
                    result = command.ExecuteNonQuery() > 0;
                }

                if (result)
                {
                    // The group's existing items are all deleted, and then every item in
                    // entity.Items is saved again. The stored item set therefore always matches
                    // the entity's list exactly.
                    _notificationGroupItemLoader.Delete(conn, tran, entity.Id);
                    foreach (var notificationGroupItem in entity.Items)
                    {
                        notificationGroupItem.NotificationGroupId = entity.Id;
                        // The &= means a single failed item turns the whole result false, which
                        // makes the public Save roll back the group row as well.
                        result &= _notificationGroupItemLoader.Save(conn, tran, notificationGroupItem);
                    }
                }
            }

            return result;
        }

        private bool Delete(NotificationGroup entity, SqlConnection conn, SqlTransaction tran)
        {
            // Items are removed before the group row. If no group row matches, the result is
            // false, and the caller's rollback restores those items too.
            _notificationGroupItemLoader.Delete(conn, tran, entity.Id);

            bool result;

            var stmt = "DELETE FROM t_notification_group WHERE Id = @Id;";
            var param1 = new SqlParameter("@Id", SqlDbType.BigInt) { Value = entity.Id };

            using (var command = new SqlCommand(stmt, conn, tran))
            {
                command.Parameters.Add(param1);
                result = command.ExecuteNonQuery() > 0;
            }

            return result;
        }

        private void AddValues(NotificationGroup entity, SqlCommand command, bool isInsert)
        {
            if (!isInsert)
                command.Parameters.AddWithValue("@Id", entity.Id);

            command.Parameters.AddWithValue("@Name", entity.Name);
            command.Parameters.AddWithValue("@PurposeType", entity.PurposeType);
            command.Parameters.AddWithValue("@NotificationType", entity.NotificationType);
        }

        #endregion

        #region CreateTable

        /// <summary>
        /// Creates the table only if no user table with that name exists, so the call can be
        /// repeated. The Stamp column is not read or written anywhere else in this class.
        /// </summary>
        public static void CreateTable(SqlCommand command)
        {
            string stmt = @"
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_notification_group]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
BEGIN
	CREATE TABLE [t_notification_group](
		[Id] [bigint] IDENTITY(1,1) NOT NULL,
		[Stamp] [timestamp] NOT NULL,
		[Name] [nvarchar](200) NOT NULL,
		[PurposeType] [smallint] NOT NULL,
		[NotificationType] [smallint] NOT NULL,
		CONSTRAINT [PK_t_notification_group] PRIMARY KEY CLUSTERED ([Id])
	)
END;
";
            command.CommandText = stmt;
            command.ExecuteNonQuery();
        }

        #endregion
    }
}
