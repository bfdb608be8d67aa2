/*
 * Stores one load-type entry per event, keyed by event_id, in t_event_load_type_entry, and reads
 * entries back. Save passes a non-empty list to BulkInsert. BulkInsert runs it through
 * EventLoader.RemoveItemsWithUnexistingEventIds and bulk-copies the returned list using
 * GetSqlBulkCopy, GetInsertsDataTable and AddRow, which must agree on column names. Insert and
 * Update are single-row writes that share AddValues, and Create maps a reader row back to an
 * entity. Every write runs on the caller's connection and transaction against the table that
 * TableCreate defines.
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
    public class EventLoadTypeEntryLoader
    {
        /// <summary>
        /// An empty list returns at once, so neither the event lookup nor a bulk copy runs; a null
        /// list would throw on Count.
        /// </summary>
        public async static Task Save(List<EventLoadTypeEntry> list, SqlConnection conn, SqlTransaction tran)
        {
            if (list.Count==0) return;

            await BulkInsert(list, conn, tran);
        }
        internal async static Task<bool> Insert(EventLoadTypeEntry entity, SqlConnection conn, SqlTransaction tran)
        {
            if (entity == null) return false;

            // The exists check turns an entry whose event is missing from t_events_base into a
            // no-op rather than a foreign-key error. No row is affected then, so the method
            // returns false.
            string sql = @"
                    if exists (select 1 from t_events_base where ix_event = @event_id) begin
                        insert into t_event_load_type_entry (event_id
                                , load_type_entered
                                ) 

                        values  (@event_id
                            , @load_type_entered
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
        internal async static Task<bool> Update(EventLoadTypeEntry entity, SqlConnection conn, SqlTransaction tran)
        {
            if (entity == null) return false;

            // Only an existing row is changed. For an event_id with no entry, say 42, zero rows
            // are affected, false is returned and nothing is inserted in its place.
            string sql = @"
                        update t_event_load_type_entry 
                        set 
                        load_type_entered = @load_type_entered

                        WHERE event_id = @event_id
            ";

            using (SqlCommand sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                AddValues(entity, sqlc);

                return await sqlc.ExecuteNonQueryAsync() > 0;
            }
        }
        public const string TableName = "t_event_load_type_entry";
        private async static Task BulkInsert(List<EventLoadTypeEntry> list, SqlConnection conn, SqlTransaction tran)
        {
            // Only the list returned here is written. If it comes back empty, no bulk copy object
            // is created at all.
            List<EventLoadTypeEntry> listExisting = EventLoader.RemoveItemsWithUnexistingEventIds<EventLoadTypeEntry>(list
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
                    // The bulk copy is allowed 60 seconds, while the single-row commands allow
                    // 300.
                    bulkCopy.BulkCopyTimeout = 60;
                    await bulkCopy.WriteToServerAsync(insertsDataTable);

                    bulkCopy.Close();
                }
            }
        }

        private static SqlBulkCopy GetSqlBulkCopy(SqlConnection conn, SqlTransaction tran)
        {
            // TableLock locks the whole table for the copy. CheckConstraints makes the server
            // enforce the foreign key to t_events_base during the copy, which bulk copy skips
            // without it.
            SqlBulkCopy bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.CheckConstraints, tran);
            bulkCopy.DestinationTableName = TableName;
            // Columns are mapped by name, so these strings must match both the DataTable columns
            // built in GetInsertsDataTable and the table's columns.
            bulkCopy.ColumnMappings.Add("event_id", "event_id");
            bulkCopy.ColumnMappings.Add("load_type_entered", "load_type_entered");

            return bulkCopy;
        }
        private static DataTable GetInsertsDataTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn("event_id", typeof(long)));
            table.Columns.Add(new DataColumn("load_type_entered", typeof(byte)));
            return table;
        }
        private static void AddRow(DataTable table, EventLoadTypeEntry entity)
        {
            DataRow row = table.NewRow();
            row["event_id"] = entity.EventId;
            row["load_type_entered"] = entity.LoadTypeEntered;

            table.Rows.Add(row);
        }
        internal static EventLoadTypeEntry Create(SqlDataReader reader
            , Dictionary<string, int> ordinalsDictionary = null)
        {
            // A null load_type_entered makes Create return null instead of an entity, so callers
            // must expect null for a row without an entry.
            int? intloadtypeentered = reader.GetFieldValue<int?>("load_type_entered", null, null, ordinalsDictionary);
            if (intloadtypeentered == null)
                return null;

            return new EventLoadTypeEntry
            {
                EventId = reader.GetFieldValue<long>("event_id", 0, null, ordinalsDictionary),
                LoadTypeEntered = (LoadType)intloadtypeentered
            };
        }
        private static void AddValues(EventLoadTypeEntry a, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@event_id", a.EventId);
            sqlc.Parameters.AddWithValue("@load_type_entered", a.LoadTypeEntered);
        }
        /// <summary>
        /// Runs synchronously on the command the caller supplies, using its connection and any
        /// transaction set on it. Because of the IF NOT EXISTS guard it does nothing when the table
        /// already exists, so column changes made here never reach an existing database.
        /// </summary>
        public static void TableCreate(SqlCommand sqlCmd)
        {
            // IGNORE_DUP_KEY = ON discards a second row for the same event_id with a warning
            // instead of failing the whole insert or bulk copy. The cascading foreign key deletes
            // an entry together with its base event.
            string sql = @"
                IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_event_load_type_entry') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
                begin
                    CREATE TABLE t_event_load_type_entry (
                            event_id BIGINT NOT NULL, 
                            load_type_entered tinyint NOT NULL, 
                     CONSTRAINT [PK_t_event_load_type_entry ] PRIMARY KEY CLUSTERED 
                    (
	                    [event_id] ASC
                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                    ) ON [PRIMARY];

                    ALTER TABLE [t_event_load_type_entry]  WITH CHECK ADD  CONSTRAINT [FK_t_event_load_type_entry_t_events_base] FOREIGN KEY([event_id])
                    REFERENCES [t_events_base] ([ix_event]) on delete cascade;

                    ALTER TABLE [t_event_load_type_entry] CHECK CONSTRAINT [FK_t_event_load_type_entry_t_events_base];
                end
                ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
