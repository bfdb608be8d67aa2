/*
 * Stores and reads border-crossing rows, each keyed by the id of an event in t_events_base. Save
 * bulk-copies a list after EventLoader.RemoveItemsWithUnexistingEventIds drops items whose event
 * does not exist. Insert and Update write single rows with parameterized SQL, and both bind values
 * through the shared AddValues. Create maps a reader row and returns null when country_left is
 * null, so a row with no border crossing yields no entity. Every method runs on the connection and
 * transaction the caller passes in, and TableCreate must run after t_events_base exists, since it
 * adds a foreign key to that table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Factories
{
    public class EventBorderCrossingLoader
    {
        public const string TableName = "t_event_border_crossing";

        /// <summary>
        /// An empty list returns at once, without filtering or opening a bulk copy.
        /// </summary>
        public static async Task Save(List<EventBorderCrossing> list, SqlConnection conn, SqlTransaction tran)
        {
            if (list.Count == 0) return;
            await BulkInsert(list, conn, tran);
        }

        /// <summary>
        /// Returns true only if a row with this event_id already existed and was changed; it never
        /// inserts a missing row.
        /// </summary>
        internal static async Task<bool> Update(EventBorderCrossing eventBorderCrossing, SqlConnection conn, SqlTransaction tran)
        {                 
            if (eventBorderCrossing is null) return false;

            var sql = $@"
                        update t_event_border_crossing 
                        set 
                        country_left = @country_left,
                        country_entered = @country_entered,
                        card_number_codriver = @card_number_codriver

                        WHERE event_id = @event_id
            ";

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                AddValues(eventBorderCrossing, sqlc);
                int rowAffected = await sqlc.ExecuteNonQueryAsync();
                return rowAffected > 0;
            }

        }

        /// <summary>
        /// The existence check keeps the foreign key from failing: when the event is missing,
        /// nothing is inserted and the result is false. Because the primary key uses IGNORE_DUP_KEY
        /// = ON, inserting an event_id that is already stored is dropped with a warning, not an
        /// error, and also returns false.
        /// </summary>
        internal static async Task<bool> Insert(EventBorderCrossing entity, SqlConnection conn, SqlTransaction tran)
        {
            if (entity is null) return false;

            var sql = $@"
                    if exists (select 1 from t_events_base where ix_event = @event_id) begin
                        insert into t_event_border_crossing (event_id
                                , country_left
                                , country_entered
                                , card_number_codriver
                                ) 

                        values  (@event_id
                            , @country_left
                            , @country_entered
                            , @card_number_codriver
                            )
                    end
                        ";

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                AddValues(entity, sqlc);
                int rowAffected = await sqlc.ExecuteNonQueryAsync();
                return rowAffected > 0;
            }

        }

        /// <summary>
        /// ordinalsDictionary is passed through to each column read.
        /// </summary>
        internal static EventBorderCrossing Create(SqlDataReader reader, Dictionary<string, int> ordinalsDictionary = null)
        {
            var country_left = reader.GetFieldValue<byte?>("country_left", ordinalsDictionary: ordinalsDictionary);
            // A null country_left is the signal that this row has no border crossing.
            if (country_left is null) return null;

            EventBorderCrossing eventBorderCrossing = new()
            {
                EventId = reader.GetFieldValue<long>("event_id", ordinalsDictionary: ordinalsDictionary),
                CountryLeft = (NationNumeric)reader.GetFieldValue<byte>("country_left", ordinalsDictionary: ordinalsDictionary),
                CountryEntered = (NationNumeric)reader.GetFieldValue<byte>("country_entered", ordinalsDictionary: ordinalsDictionary),
                CardNumberCoDriver = reader.GetFieldValue<byte[]>("card_number_codriver", ordinalsDictionary: ordinalsDictionary)
            };
            return eventBorderCrossing;
        }

        private static async Task BulkInsert(List<EventBorderCrossing> list, SqlConnection conn, SqlTransaction tran)
        {
            // The bulk copy runs with CheckConstraints, so a single row pointing at an unknown
            // event would fail the whole copy; filtering first prevents that.
            var listExisting = EventLoader.RemoveItemsWithUnexistingEventIds(list, o => o.EventId, conn, tran);

            if (listExisting.Count > 0)
            {
                // TableLock locks the destination table for the copy. Duplicate event_ids are
                // dropped by the IGNORE_DUP_KEY primary key instead of raising an error.
                using (SqlBulkCopy bulkCopy = GetSqlBulkCopy(conn, tran))
                {
                    DataTable insertsDataTable = GetInsertsDataTable();

                    foreach (var entity in listExisting)
                    {
                        AddRow(insertsDataTable, entity);
                    }
                    // Allows the bulk copy up to 60 seconds.
                    bulkCopy.BulkCopyTimeout = 60;
                    await bulkCopy.WriteToServerAsync(insertsDataTable);
                    bulkCopy.Close();
                }
            }
        }

        private static SqlBulkCopy GetSqlBulkCopy(SqlConnection conn, SqlTransaction tran)
        {
            // Maps each DataTable column to the table column of the same name, matching the schema
            // built by GetInsertsDataTable.
            SqlBulkCopy bulkCopy = new SqlBulkCopy(conn,
                     SqlBulkCopyOptions.CheckConstraints | SqlBulkCopyOptions.TableLock, tran)
            {
                DestinationTableName = TableName
            };
            bulkCopy.ColumnMappings.Add("event_id", "event_id");
            bulkCopy.ColumnMappings.Add("country_left", "country_left");
            bulkCopy.ColumnMappings.Add("country_entered", "country_entered");
            bulkCopy.ColumnMappings.Add("card_number_codriver", "card_number_codriver");

            return bulkCopy;
        }

        private static DataTable GetInsertsDataTable()
        {
            // Column names and types must match the bulk-copy mappings and the tinyint, bigint and
            // varbinary columns of the table.
            DataTable table = new();
            table.Columns.Add(new DataColumn("event_id", typeof(long)));
            table.Columns.Add(new DataColumn("country_left", typeof(byte)));
            table.Columns.Add(new DataColumn("country_entered", typeof(byte)));
            table.Columns.Add(new DataColumn("card_number_codriver", typeof(byte[])));
            return table;
        }

        private static void AddRow(DataTable table, EventBorderCrossing entity)
        {
            DataRow row = table.NewRow();
            row["event_id"] = entity.EventId;
            // The country enums are written into byte columns, so each stored value is the enum's
            // numeric code.
            row["country_left"] = entity.CountryLeft;
            row["country_entered"] = entity.CountryEntered;
            // A DataRow needs DBNull.Value, not null, to mark a missing co-driver card number.
            if (entity.CardNumberCoDriver == null) row["card_number_codriver"] = DBNull.Value;
            else row["card_number_codriver"] = entity.CardNumberCoDriver;

            table.Rows.Add(row);
        }


        private static void AddValues(EventBorderCrossing entity, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@event_id", entity.EventId);
            sqlc.Parameters.AddWithValue("@country_left", entity.CountryLeft);
            sqlc.Parameters.AddWithValue("@country_entered", entity.CountryEntered);
            // Giving the type VarBinary explicitly keeps a null card number typed to match the
            // varbinary column.
            sqlc.Parameters.AddWithNullableValue("@card_number_codriver", entity.CardNumberCoDriver, SqlDbType.VarBinary);
        }

        /// <summary>
        /// Creates the table only when no user table with that name exists, so it can safely run
        /// again. Deleting an event from t_events_base cascades to its border-crossing row. The
        /// command's CommandText is overwritten, and the statement runs synchronously.
        /// </summary>
        public static void TableCreate(SqlCommand sqlCmd)
        {
            string sql = @"
                IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_event_border_crossing') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
                begin
                    CREATE TABLE t_event_border_crossing (
                            event_id BIGINT NOT NULL, 
                            country_left tinyint NOT NULL, 
                            country_entered tinyint NOT NULL,
                            card_number_codriver VARBINARY(30) NULL
                     CONSTRAINT [PK_t_event_border_crossing ] PRIMARY KEY CLUSTERED 
                    (
	                    [event_id] ASC
                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                    ) ON [PRIMARY];

                    ALTER TABLE [t_event_border_crossing]  WITH CHECK ADD  CONSTRAINT [FK_t_event_border_crossing_t_events_base] FOREIGN KEY([event_id])
                    REFERENCES [t_events_base] ([ix_event]) on delete cascade;

                    ALTER TABLE [t_event_border_crossing] CHECK CONSTRAINT [FK_t_event_border_crossing_t_events_base];
                end
                ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
