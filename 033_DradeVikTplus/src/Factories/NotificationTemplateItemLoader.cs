/*
 * Stores the per-type subject and body entries of a notification template in
 * t_notification_template_item, and creates or adjusts that table. It never opens a connection:
 * GetAll, Save and Delete run on the caller's connection and transaction, and
 * NotificationTemplateLoader drives them when it saves, deletes or deep-loads a template. Retrieve
 * runs the SELECT for a given WHERE clause, and Create maps each row, turning the smallint
 * NotificationType column back into the enum. FixNotificationTypeColumn narrows an int column to
 * smallint so that this read works.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Data;
using GaltaFen.DataContract.Notification;
using GaltaFen.DataContract.Notification.Enums;

namespace DradeVik.Tplus.Factories
{
    public class NotificationTemplateItemLoader
    {
        public IEnumerable<NotificationTemplateItem> GetAll(SqlConnection conn, SqlTransaction tran, long notificationTemplateId)
        {
            // An id of zero or less, which NotificationTemplateLoader treats as a template not yet
            // inserted, yields an empty list with no query.
            return notificationTemplateId > 0 
                ? Retrieve(conn, tran, "WHERE NotificationTemplateId = @NotificationTemplateId",  new SqlParameter("@NotificationTemplateId", SqlDbType.BigInt) { Value = notificationTemplateId }) 
                : new List<NotificationTemplateItem>();
        }

        public bool Save(SqlConnection conn, SqlTransaction tran, NotificationTemplateItem entity)
        {
            string query = @"
INSERT INTO t_notification_template_item (
     NotificationTemplateId
    ,NotificationType
    ,Subject
    ,Body
) OUTPUT INSERTED.Id
VALUES (
     @NotificationTemplateId
    ,@NotificationType
    ,@Subject
    ,@Body
);";

            // The timeout is in seconds, so each insert may run for up to 300 seconds.
            using (SqlCommand command = new SqlCommand(query, conn, tran) { CommandTimeout = 300 })
            {
                AddValues(entity, command);
                // The identity column is bigint, so the inserted id is read as Int64.
                entity.Id = System.Convert.ToInt64(command.ExecuteScalar());
                // A null scalar becomes 0 through Convert.ToInt64, so Save returns false rather
                // than throwing.
                return entity.Id > 0;
            }
        }

        public bool Delete(SqlConnection conn, SqlTransaction tran, long notificationTemplateId)
        {
            // Deletes all items of the template in one statement. It returns false when the
            // template had none.
            string query = "DELETE FROM t_notification_template_item WHERE NotificationTemplateId = @NotificationTemplateId;";
            SqlParameter parameter = new SqlParameter("@NotificationTemplateId", SqlDbType.BigInt) { Value = notificationTemplateId };

            using (SqlCommand command = new SqlCommand(query, conn, tran))
            {
                command.Parameters.Add(parameter);
                return command.ExecuteNonQuery() > 0;
            }
        }

        private IEnumerable<NotificationTemplateItem> Retrieve(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            // The condition follows the FROM clause verbatim, and values reach the query only
            // through the parameters array.
            string query = "\r\nSELECT" +
            "\r\n     Id" +
            "\r\n    ,NotificationTemplateId" +
            "\r\n    ,NotificationType" +
            "\r\n    ,Subject" +
            "\r\n    ,Body" +
            "\r\nFROM" +
            "\r\n    t_notification_template_item" +
            "\r\n" + condition + ";";

            List<NotificationTemplateItem> list = new List<NotificationTemplateItem>();
            using (SqlCommand command = new SqlCommand(query, conn, tran) { CommandTimeout = 60 })
            {
                command.Parameters.AddRange(parameters);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        NotificationTemplateItem item = Create(reader);
                        list.Add(item);
                    }
                }
            }

            return list;
        }

        private NotificationTemplateItem Create(SqlDataReader reader, string columnNamePrefix = "")
        {
            NotificationTemplateItem item = new NotificationTemplateItem
            {
                Id = reader.GetFieldValue<long>(columnNamePrefix + "Id"),
                NotificationTemplateId = reader.GetFieldValue<long>(columnNamePrefix + "NotificationTemplateId"),
                NotificationType = (NotificationType)reader.GetFieldValue<short>(columnNamePrefix + "NotificationType"),
                Subject = reader.GetFieldValue<string>(columnNamePrefix + "Subject"),
                Body = reader.GetFieldValue<string>(columnNamePrefix + "Body"),
            };

            return item;
        }

        private void AddValues(NotificationTemplateItem entity, SqlCommand command)
        {
            command.Parameters.AddWithValue("@NotificationTemplateId", entity.NotificationTemplateId);
            command.Parameters.AddWithValue("@NotificationType", entity.NotificationType);
            command.Parameters.AddWithValue("@Subject", entity.Subject);
            command.Parameters.AddWithValue("@Body", entity.Body);
        }

        /// <summary>
        /// The IF NOT EXISTS guard skips creation when the table exists. The foreign key needs
        /// t_notification_template to exist first. Subject is capped at 200 characters, while Body
        /// is nvarchar(max).
        /// </summary>
        public static void CreateTable(SqlCommand command)
        {
            string query =
                @"
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_notification_template_item]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
BEGIN
	CREATE TABLE [t_notification_template_item](
		[Id] [bigint] IDENTITY(1,1) NOT NULL,
		[Stamp] [timestamp] NOT NULL,
		[NotificationTemplateId] [bigint] NOT NULL,
		[NotificationType] [smallint] NOT NULL,
		[Subject] [nvarchar](200) NOT NULL,
		[Body] [nvarchar](max) NOT NULL,
		CONSTRAINT [PK_t_notification_template_item] PRIMARY KEY CLUSTERED ([Id])
	)

	ALTER TABLE [t_notification_template_item] WITH CHECK ADD CONSTRAINT [FK_t_notification_template_t_notification_template_item] FOREIGN KEY([NotificationTemplateId]) REFERENCES [t_notification_template] ([Id])
	ALTER TABLE [t_notification_template_item] CHECK CONSTRAINT [FK_t_notification_template_t_notification_template_item]
END;
";

            command.CommandText = query;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// NotificationType is changed only while its type is still int, so a repeat call does
        /// nothing. The ALTER keeps NOT NULL and fails if a stored value lies outside the smallint
        /// range of -32768 to 32767.
        /// </summary>
        public static void FixNotificationTypeColumn(SqlCommand command)
        {
            string query =
                @"
IF EXISTS(SELECT 1 FROM sys.columns WHERE name = 'NotificationType' AND [object_id] = OBJECT_ID('t_notification_template_item') AND TYPE_NAME(system_type_id) = 'int')
BEGIN
	ALTER TABLE t_notification_template_item ALTER COLUMN NotificationType smallint not NULL
END;
";

            command.CommandText = query;
            command.ExecuteNonQuery();
        }
    }
}
