/*
 * Stores one load/unload operation per event, keyed by event_id, in t_event_load_unload_operation,
 * with the operation type and an optional co-driver card number as raw bytes. Save sends a
 * non-empty list to BulkInsert. BulkInsert runs it through
 * EventLoader.RemoveItemsWithUnexistingEventIds and bulk-copies the result using GetSqlBulkCopy,
 * GetInsertsDataTable and AddRow, which must share the same three column names. Insert and Update
 * write a single row through the parameters AddValues adds, and Create turns a reader row back
 * into an entity. All writes use the caller's connection and transaction.
 */
using DradeVik.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using GaltaFen.DataContract.TachographBaseTypes.Enums;
using GaltaFen.DataContract.TachoGroups;
using Tplus.Entities;

namespace DradeVik.Tplus.Factories
{
    public class EventLoadUnloadOperationLoader
    {
        public const string TableName = "t_event_load_unload_operation";

        public async static Task Save(List<EventLoadUnloadOperation> list, SqlConnection conn, SqlTransaction tran)
        {
            // An empty list skips the event lookup and the bulk copy entirely; a null list would
            // throw here.
            if (list.Count == 0) return;

            await BulkInsert(list, conn, tran);
        }

        internal async static Task<bool> Update(EventLoadUnloadOperation entity, SqlConnection conn, SqlTransaction tran)
        {
            if (entity == null) return false;

            // Both columns are overwritten, so a null card number clears a stored one. If no row
            // has this event_id, nothing changes and false is returned.
            string sql = @"
                        update t_event_load_unload_operation 
                        set 
                        operation_type = @operation_type,
                        card_number_codriver = @card_number_codriver

                        WHERE event_id = @event_id
            ";

            using (SqlCommand sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                AddValues(entity, sqlc);

                return await sqlc.ExecuteNonQueryAsync() > 0;
            }
        }
        internal async static Task<bool> Insert(EventLoadUnloadOperation entity, SqlConnection conn, SqlTransaction tran)
        {
            if (entity == null) return false;

            // When t_events_base has no such ix_event the insert is skipped instead of failing on
            // the foreign key, and the method reports false.
            string sql = @"
                    if exists (select 1 from t_events_base where ix_event = @event_id) begin
                        insert into t_event_load_unload_operation (event_id
                                , operation_type
                                , card_number_codriver
                                ) 

                        values  (@event_id
                            , @operation_type
                            , @card_number_codriver
                            )
                    end
                        ";
            using (SqlCommand sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                AddValues(entity, sqlc);

                return await sqlc.ExecuteNonQueryAsync() > 0;
            }
        }

        internal static EventLoadUnloadOperation Create(SqlDataReader reader
            , Dictionary<string, int> ordinalsDictionary = null)
        {
            // A null operation_type is read as no operation at all: Create returns null even if a
            // card number is present.
            int? intOperationType = reader.GetFieldValue<int?>("operation_type", null, null, ordinalsDictionary);
            if (intOperationType == null)
                return null;

            return new EventLoadUnloadOperation
            {
                EventId = reader.GetFieldValue<long>("event_id", 0, null, ordinalsDictionary),
                OperationType = (OperationType)intOperationType,
                CardNumberCoDriver = reader.GetFieldValue<byte[]>("card_number_codriver", null, null, ordinalsDictionary)
            };
        }

        private async static Task BulkInsert(List<EventLoadUnloadOperation> list, SqlConnection conn, SqlTransaction tran)
        {
            // Only the list returned here reaches the bulk copy. When it is empty, no bulk copy
            // object or DataTable is built.
            List<EventLoadUnloadOperation> listExisting = EventLoader.RemoveItemsWithUnexistingEventIds<EventLoadUnloadOperation>(list
                                                                                        , o => o.EventId
                                                                                        , conn, tran);
            if (listExisting.Count > 0)
            {

                using (SqlBulkCopy bulkCopy = GetSqlBulkCopy(conn, tran))
                {
                    DataTable insertsDataTable = GetInsertsDataTable();

                    foreach (var entity in listExisting)
                    {
                        AddRow(insertsDataTable, entity);
                    }
                    // The bulk copy is allowed 60 seconds, compared with 300 for the single-row
                    // commands.
                    bulkCopy.BulkCopyTimeout = 60;
                    await bulkCopy.WriteToServerAsync(insertsDataTable);

                    bulkCopy.Close();
                }
            }
        }

        private static SqlBulkCopy GetSqlBulkCopy(SqlConnection conn, SqlTransaction tran)
        {
            // TableLock holds a table lock for the copy, and CheckConstraints makes the foreign
            // key to t_events_base checked during the copy rather than skipped.
            SqlBulkCopy bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.CheckConstraints, tran);
            bulkCopy.DestinationTableName = TableName;
            // Mappings go by name, so each must match a column added in GetInsertsDataTable and a
            // column of the table.
            bulkCopy.ColumnMappings.Add("event_id", "event_id");
            bulkCopy.ColumnMappings.Add("operation_type", "operation_type");
            bulkCopy.ColumnMappings.Add("card_number_codriver", "card_number_codriver");
            
            return bulkCopy;
        }
        private static DataTable GetInsertsDataTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn("event_id", typeof(long)));
            table.Columns.Add(new DataColumn("operation_type", typeof(byte)));
            table.Columns.Add(new DataColumn("card_number_codriver", typeof(byte[])));
            return table;
        }
        private static void AddRow(DataTable table, EventLoadUnloadOperation entity)
        {
            DataRow row = table.NewRow();
            row["event_id"] = entity.EventId;
            row["operation_type"] = entity.OperationType;
            // A DataRow column rejects a plain null, so a missing card number is stored as
            // DBNull.Value and becomes SQL NULL in the nullable column.
            if (entity.CardNumberCoDriver==null)
                row["card_number_codriver"] = DBNull.Value;
            else
                row["card_number_codriver"] = entity.CardNumberCoDriver;

            table.Rows.Add(row);
        }

        private static void AddValues(EventLoadUnloadOperation a, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@event_id", a.EventId);
            sqlc.Parameters.AddWithValue("@operation_type", a.OperationType);
            // Unlike the other two parameters, the card number is given an explicit VarBinary type
            // through AddWithNullableValue, so a null byte array does not rely on type inference
            // from the value.
            sqlc.Parameters.AddWithNullableValue("@card_number_codriver", a.CardNumberCoDriver, SqlDbType.VarBinary);

        }
        /// <summary>
        /// Runs synchronously on the caller's command and does nothing once the table exists, so
        /// edits to this script do not alter an existing table.
        /// </summary>
        public static void TableCreate(SqlCommand sqlCmd)
        {
            // card_number_codriver holds at most 30 bytes. IGNORE_DUP_KEY = ON drops a repeated
            // event_id with a warning instead of an error, and deleting a base event cascades to
            // its operation row.
            string sql = @"
                IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_event_load_unload_operation') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
                begin
                    CREATE TABLE t_event_load_unload_operation (
                            event_id BIGINT NOT NULL, 
                            operation_type tinyint NOT NULL, 
                            card_number_codriver VARBINARY(30) NULL
                     CONSTRAINT [PK_t_event_load_unload_operation ] PRIMARY KEY CLUSTERED 
                    (
	                    [event_id] ASC
                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                    ) ON [PRIMARY];

                    ALTER TABLE [t_event_load_unload_operation]  WITH CHECK ADD  CONSTRAINT [FK_t_event_load_unload_operation_t_events_base] FOREIGN KEY([event_id])
                    REFERENCES [t_events_base] ([ix_event]) on delete cascade;

                    ALTER TABLE [t_event_load_unload_operation] CHECK CONSTRAINT [FK_t_event_load_unload_operation_t_events_base];
                end
                ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
