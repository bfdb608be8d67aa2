/*
 * Loads, saves and deletes notification templates in t_notification_template together with their
 * items, which it hands to a NotificationTemplateItemLoader it owns. Each public method opens its
 * own SqlConnectionWrapper. Save and Delete use ReadCommitted, commit on success and roll back
 * otherwise. Retrieve reads the template rows and, when deepLoad is set, reads each template's
 * items on the same connection. Saving replaces a template's items wholesale: stored rows are
 * deleted and the in-memory items inserted again, so item ids change on every save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DradeVik.Data;
using GaltaFen.DataContract.Notification;

namespace DradeVik.Tplus.Factories
{
    public class NotificationTemplateLoader
    {
        private readonly string _connectionString;
        /// <summary>
        /// The item loader has no fields, so this one instance serves every call.
        /// </summary>
        private readonly NotificationTemplateItemLoader _notificationTemplateItemLoader;

        public NotificationTemplateLoader(string connectionString)
        {
            _connectionString = connectionString;
            _notificationTemplateItemLoader = new NotificationTemplateItemLoader();
        }

        public IEnumerable<NotificationTemplate> GetAll(bool isCustomerUser, bool deepLoad = false)
        {
            string condition = string.Empty;

            // Customer users never see templates with Id 1 through 9, while other callers get
            // every row.
            if (isCustomerUser)
            {
                condition = "WHERE Id > 9";
            }

            using (SqlConnectionWrapper transaction = new SqlConnectionWrapper(_connectionString))
            {
                // deepLoad defaults to false here, so templates come back without their items
                // unless the caller asks for them.
                return Retrieve(transaction.Connection, transaction.Transaction, deepLoad, condition);
            }
        }

        public NotificationTemplate GetById(long id, bool deepLoad = true)
        {
            if (id <= 0)
            {
                // An id of zero or less returns an empty, unsaved template instead of null. An id
                // that matches no row returns null from FirstOrDefault.
                return new NotificationTemplate();
            }

            string condition = "WHERE Id = @Id";
            SqlParameter param = new SqlParameter("@Id", SqlDbType.BigInt) { Value = id };

            using (SqlConnectionWrapper transaction = new SqlConnectionWrapper(_connectionString))
            {
                // deepLoad defaults to true here, unlike GetAll, so a single template comes back
                // with its items.
                return Retrieve(transaction.Connection, transaction.Transaction, deepLoad, condition, param).FirstOrDefault();
            }
        }

        public bool Save(NotificationTemplate entity)
        {
            using (SqlConnectionWrapper transaction = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            {
                if (Save(entity, transaction.Connection, transaction.Transaction))
                {
                    transaction.CommitAndClose();
                    return true;
                }

                // This rollback covers both a failed template write and any failed item insert, so
                // the item delete and any inserts done so far are undone as well.
                transaction.Transaction.Rollback();
                return false;
            }
        }

        public bool Delete(NotificationTemplate entity)
        {
            using (SqlConnectionWrapper transaction = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            {
                if (Delete(entity, transaction.Connection, transaction.Transaction))
                {
                    transaction.CommitAndClose();
                    return true;
                }

                transaction.Transaction.Rollback();
                return false;
            }
        }

        private IEnumerable<NotificationTemplate> Retrieve(SqlConnection conn, SqlTransaction tran, bool deepLoad, string condition, params SqlParameter[] parameters)
        {
            string query = "\r\nSELECT" +
            "\r\n     Id" +
            "\r\n    ,Name" +
            "\r\nFROM" +
            "\r\n    t_notification_template" +
            "\r\n" + condition + ";";

            List<NotificationTemplate> list = new List<NotificationTemplate>();
            using (SqlCommand command = new SqlCommand(query, conn, tran) { CommandTimeout = 60 })
            {
                command.Parameters.AddRange(parameters);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(Create(reader));
                    }
                }
            }

            // Items are fetched only after the template reader is disposed. SqlClient allows one
            // open reader per connection unless MARS is enabled, so nesting the item reads inside
            // the read loop could fail. This costs one extra query per template.
            if (deepLoad)
            {
                foreach (NotificationTemplate notificationTemplate in list)
                {
                    notificationTemplate.Items = _notificationTemplateItemLoader.GetAll(conn, tran, notificationTemplate.Id).ToList();
                }
            }

            return list;
        }

        private NotificationTemplate Create(SqlDataReader reader, string columnNamePrefix = "")
        {
            NotificationTemplate notificationTemplate = new NotificationTemplate
            {
                Id = reader.GetFieldValue<long>(columnNamePrefix + "Id"),
                Name = reader.GetFieldValue<string>(columnNamePrefix + "Name"),
            };

            return notificationTemplate;
        }

        private bool Save(NotificationTemplate entity, SqlConnection conn, SqlTransaction tran)
        {
            bool ret;

            // An Id of zero or less means a new row. For example, Id 0 inserts and takes its
            // identity from OUTPUT INSERTED.Id, while Id 5 updates row 5.
            bool isInsert = entity.Id <= 0;
            string query;

            if (isInsert)
            {
                query = @"
INSERT INTO t_notification_template (
     Name
) OUTPUT INSERTED.Id
VALUES (
     @Name
);";
            }
            else
            {
                query = @"
UPDATE t_notification_template
SET 
     Name  =@Name
WHERE Id =  @Id;";
            }

            using (SqlCommand command = new SqlCommand(query, conn, tran) { CommandTimeout = 300 })
            {
                AddValues(entity, command, isInsert);

                if (isInsert)
                {
                    entity.Id = Convert.ToInt64(command.ExecuteScalar());
                    ret = entity.Id > 0;
                }
                else
                {
                    // An update that matches no row, as for an id already deleted, returns false
                    // and leaves the items untouched.
                    ret = command.ExecuteNonQuery() > 0;
                }

                if (ret)
                {
                    // The item delete's result is ignored because a template with no items makes
                    // it return false. Every item is then stamped with the template's id, so a new
                    // template's items get the id just assigned.
                    _notificationTemplateItemLoader.Delete(conn, tran, entity.Id);
                    foreach (NotificationTemplateItem item in entity.Items)
                    {
                        item.NotificationTemplateId = entity.Id;
                        // If any item insert fails, ret becomes false and the public Save rolls
                        // back the whole template.
                        ret &= _notificationTemplateItemLoader.Save(conn, tran, item);
                    }
                }
            }

            return ret;
        }

        private bool Delete(NotificationTemplate entity, SqlConnection conn, SqlTransaction tran)
        {
            // Items go first because the foreign key on t_notification_template_item rejects
            // deleting a template that still has items. Only the template delete decides the
            // result.
            _notificationTemplateItemLoader.Delete(conn, tran, entity.Id);
            bool ret;
            string query = "DELETE FROM t_notification_template WHERE Id = @Id;";

            SqlParameter parameter = new SqlParameter("@Id", SqlDbType.BigInt) { Value = entity.Id };
            using (SqlCommand command = new SqlCommand(query, conn, tran))
            {
                command.Parameters.Add(parameter);
                ret = command.ExecuteNonQuery() > 0;
            }

            return ret;
        }

        private void AddValues(NotificationTemplate entity, SqlCommand command, bool isInsert)
        {
            // @Id is bound only for updates, because the INSERT has no @Id placeholder.
            if (!isInsert)
            {
                command.Parameters.AddWithValue("@Id", entity.Id);
            }
            command.Parameters.AddWithValue("@Name", entity.Name);
        }

        /// <summary>
        /// This must run before the item table's CreateTable, whose foreign key references this
        /// table. The IF NOT EXISTS guard makes a repeat call do nothing.
        /// </summary>
        public static void CreateTable(SqlCommand command)
        {
            string query =
                @"
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_notification_template]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
BEGIN
	CREATE TABLE [t_notification_template](
		[Id] [bigint] IDENTITY(1,1) NOT NULL,
		[Stamp] [timestamp] NOT NULL,
		[Name] [nvarchar](200) NOT NULL,
		CONSTRAINT [PK_t_notification_template] PRIMARY KEY CLUSTERED ([Id])
	)
END;
";

            command.CommandText = query;
            command.ExecuteNonQuery();
        }
    }
}
