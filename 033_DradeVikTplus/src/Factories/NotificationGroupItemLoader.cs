/*
 * Reads, inserts and deletes the string values that belong to a notification group in
 * t_notification_group_item, and creates that table when it is absent. No method opens a
 * connection. Each one runs on the SqlConnection and SqlTransaction the caller passes, so the
 * caller decides when the work commits or rolls back. GetAll builds a WHERE clause and hands it to
 * Retrieve, which runs the SELECT and maps each row through Create.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Data;
using GaltaFen.DataContract.Notification;

namespace DradeVik.Tplus.Factories
{
    public class NotificationGroupItemLoader
    {
        public IEnumerable<NotificationGroupItem> GetAll(SqlConnection conn, SqlTransaction tran, long notificationGroupId)
        {
            // A group id of zero or less returns an empty list without touching the database.
            return notificationGroupId > 0 
                ? Retrieve(conn, tran, "WHERE NotificationGroupId = @NotificationGroupId", new SqlParameter("@NotificationGroupId", SqlDbType.BigInt) { Value = notificationGroupId }) 
                : new List<NotificationGroupItem>();
        }

        public bool Save(SqlConnection conn, SqlTransaction tran, NotificationGroupItem entity)
        {
            string query = @"
INSERT INTO t_notification_group_item (
     NotificationGroupId
    ,Value
) OUTPUT INSERTED.Id
VALUES (
     @NotificationGroupId
    ,@Value
);";

            using (SqlCommand command = new SqlCommand(query, conn, tran) { CommandTimeout = 300 })
            {
                // Id is not bound as a parameter: the database assigns it, and OUTPUT INSERTED.Id
                // returns it as the scalar result.
                AddValues(entity, command);
                // The bigint identity is read as long, the same way Id is read back elsewhere.
                entity.Id = Convert.ToInt64(command.ExecuteScalar());
                // If ExecuteScalar returned null, Convert.ToInt64 gives 0 and Save reports false.
                // A normal insert yields the new positive id, for example 42, and returns true.
                return entity.Id > 0;
            }
        }

        /// <summary>
        /// Removes every item of the group in one statement. It returns false when no rows matched,
        /// such as for a group that has no items.
        /// </summary>
        public bool Delete(SqlConnection conn, SqlTransaction tran, long notificationGroupId)
        {
            string query = "DELETE FROM t_notification_group_item WHERE NotificationGroupId = @NotificationGroupId;";
            SqlParameter parameter = new SqlParameter("@NotificationGroupId", SqlDbType.BigInt) { Value = notificationGroupId };

            using (SqlCommand command = new SqlCommand(query, conn, tran))
            {
                command.Parameters.Add(parameter);
                return command.ExecuteNonQuery() > 0;
            }
        }

        private IEnumerable<NotificationGroupItem> Retrieve(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            // The condition is appended as-is after the FROM clause, so an empty condition returns
            // every row. Values reach the query only through the parameters array.
            string query = "\r\nSELECT" +
            "\r\n     Id" +
            "\r\n    ,NotificationGroupId" +
            "\r\n    ,Value" +
            "\r\nFROM" +
            "\r\n    t_notification_group_item" +
            "\r\n" + condition + ";";

            List<NotificationGroupItem> list = new List<NotificationGroupItem>();
            using (SqlCommand command = new SqlCommand(query, conn, tran) { CommandTimeout = 60 })
            {
                command.Parameters.AddRange(parameters);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        NotificationGroupItem item = Create(reader);
                        list.Add(item);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// columnNamePrefix defaults to empty, so the plain column names are read. GetFieldValue
        /// throws on a NULL column, which the NOT NULL schema rules out.
        /// </summary>
        private NotificationGroupItem Create(SqlDataReader reader, string columnNamePrefix = "")
        {
            NotificationGroupItem item = new NotificationGroupItem
            {
                Id = reader.GetFieldValue<long>(columnNamePrefix + "Id"),
                NotificationGroupId = reader.GetFieldValue<long>(columnNamePrefix + "NotificationGroupId"),
                Value = reader.GetFieldValue<string>(columnNamePrefix + "Value")
            };

            return item;
        }

        private void AddValues(NotificationGroupItem entity, SqlCommand command)
        {
            command.Parameters.AddWithValue("@NotificationGroupId", entity.NotificationGroupId);
            command.Parameters.AddWithValue("@Value", entity.Value);
        }

        /// <summary>
        /// The IF NOT EXISTS guard makes a repeat call do nothing. t_notification_group must
        /// already exist for the foreign key, and Value holds at most 2000 characters.
        /// </summary>
        public static void CreateTable(SqlCommand command)
        {
            string query =
            @"
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_notification_group_item]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
BEGIN
	CREATE TABLE [t_notification_group_item](
		[Id] [bigint] IDENTITY(1,1) NOT NULL,
		[Stamp] [timestamp] NOT NULL,
		[NotificationGroupId] [bigint] NOT NULL,
		[Value] [nvarchar](2000) NOT NULL,
		CONSTRAINT [PK_t_notification_group_item] PRIMARY KEY CLUSTERED ([Id])
	)

	ALTER TABLE [t_notification_group_item] WITH CHECK ADD CONSTRAINT [FK_t_notification_group_t_notification_group_item] FOREIGN KEY([NotificationGroupId]) REFERENCES [t_notification_group] ([Id])
	ALTER TABLE [t_notification_group_item] CHECK CONSTRAINT [FK_t_notification_group_t_notification_group_item]
END;
";

            command.CommandText = query;
            command.ExecuteNonQuery();
        }
    }
}
