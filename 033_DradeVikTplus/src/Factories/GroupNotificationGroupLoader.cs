/*
 * Replaces the set of notification-group links stored for one group in t_group_notification_group,
 * and creates that table when it is absent. The public Save opens a ReadCommitted
 * SqlConnectionWrapper and deletes every row for the group id. It then inserts one row per
 * supplied link on the same connection and transaction, and commits only if every insert reported
 * a row; otherwise it rolls back. CreateTable is static and runs on whatever command the caller
 * supplies.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DradeVik.Data;
using GaltaFen.DataContract.Notification;

namespace DradeVik.Tplus.Factories
{
    public class GroupNotificationGroupLoader
    {
        private readonly string _connectionString;

        public GroupNotificationGroupLoader(string connectionString)
        {
            _connectionString = connectionString;
        }

        public bool Save(IEnumerable<GroupNotificationGroup> list, long groupId)
        {
            // The input is copied to a list before the transaction opens, so a deferred sequence
            // is enumerated only once.
            List<GroupNotificationGroup> notificationGroups = list.ToList();

            using (SqlConnectionWrapper transaction = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            {
                bool ret = true;
                // Delete's result is not folded into ret, because a group with no stored links
                // makes it return false. With an empty list, the group's rows are removed, ret
                // stays true and the empty set is committed.
                Delete(transaction.Connection, transaction.Transaction, groupId);
                foreach (GroupNotificationGroup notificationGroup in notificationGroups)
                {
                    // The &= keeps looping after a failed insert, so ret is true only if every
                    // insert affected a row. Each row's ix_group comes from the entity's GroupId,
                    // not from the groupId argument used by the delete.
                    ret &= Save(notificationGroup, transaction.Connection, transaction.Transaction);
                }

                if (ret)
                {
                    transaction.CommitAndClose();
                }
                else
                {
                    transaction.Transaction.Rollback();
                }

                return ret;
            }
        }

        private bool Save(GroupNotificationGroup entity, SqlConnection conn, SqlTransaction tran)
        {
            string query = @"
INSERT INTO t_group_notification_group (
     ix_group
    ,NotificationGroupId
)
VALUES (
     @ix_group
    ,@NotificationGroupId
);";

            // CommandTimeout is in seconds, so each insert may run for up to five minutes.
            using (SqlCommand command = new SqlCommand(query, conn, tran) { CommandTimeout = 300 })
            {
                AddValues(entity, command);
                return command.ExecuteNonQuery() > 0;
            }
        }

        private bool Delete(SqlConnection conn, SqlTransaction tran, long groupId)
        {
            string query = "DELETE FROM t_group_notification_group WHERE ix_group = @ix_group;";
            SqlParameter parameter = new SqlParameter("@ix_group", SqlDbType.BigInt) { Value = groupId };

            using (SqlCommand command = new SqlCommand(query, conn, tran))
            {
                command.Parameters.Add(parameter);
                return command.ExecuteNonQuery() > 0;
            }
        }

        private void AddValues(GroupNotificationGroup entity, SqlCommand command)
        {
            command.Parameters.AddWithValue("@ix_group", entity.GroupId);
            command.Parameters.AddWithValue("@NotificationGroupId", entity.NotificationGroupId);
        }

        /// <summary>
        /// The IF NOT EXISTS guard makes a repeat call do nothing. The foreign keys need t_groups
        /// and t_notification_group to exist first, and the composite primary key rejects the same
        /// link twice for one group.
        /// </summary>
        public static void CreateTable(SqlCommand command)
        {
            string query =
            @"
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_group_notification_group]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
BEGIN
	CREATE TABLE [t_group_notification_group](
		[ix_group] [bigint] NOT NULL,
		[NotificationGroupId] [bigint] NOT NULL,
		[Stamp] [timestamp] NOT NULL,
		CONSTRAINT [PK_t_group_notification_group] PRIMARY KEY CLUSTERED ([ix_group], [NotificationGroupId])
	)

	ALTER TABLE [t_group_notification_group] WITH CHECK ADD CONSTRAINT [FK_t_group_t_group_notification_group] FOREIGN KEY([ix_group]) REFERENCES [t_groups] ([ix_group])
	ALTER TABLE [t_group_notification_group] CHECK CONSTRAINT [FK_t_group_t_group_notification_group]

	ALTER TABLE [t_group_notification_group] WITH CHECK ADD CONSTRAINT [FK_t_notification_group_t_group_notification_group] FOREIGN KEY([NotificationGroupId]) REFERENCES [t_notification_group] ([Id])
	ALTER TABLE [t_group_notification_group] CHECK CONSTRAINT [FK_t_notification_group_t_group_notification_group]
END;
";

            command.CommandText = query;
            command.ExecuteNonQuery();
        }
    }
}
