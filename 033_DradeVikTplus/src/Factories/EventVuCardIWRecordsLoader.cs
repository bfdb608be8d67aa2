/*
 * Stores, updates and reads card insertion and withdrawal records in t_event_vu_card_iw_records,
 * keyed by event_id, and creates or repairs that table. Save sends a whole list through
 * BulkInsert. BulkInsert hands the list to EventLoader.RemoveItemsWithUnexistingEventIds and bulk
 * copies only what comes back, in one SqlBulkCopy on the caller's connection and transaction.
 * Insert and Update are single-row paths that bind through AddValues, and Create maps a reader row
 * back to an entity. GetInsertsDataTable, AddRow and GetSqlBulkCopy must all use the same five
 * column names.
 */
using DradeVik.Data;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Factories
{
    public class EventVuCardIWRecordsLoader
    {
        public const string TableName = "t_event_vu_card_iw_records";

        /// <summary>
        /// An empty list returns before any database work, so neither the existence query nor the
        /// copy runs. A null list throws on Count.
        /// </summary>
        public static async Task Save(List<EventVuCardIWRecord> list, SqlConnection conn, SqlTransaction tran)
        {
            if (list.Count == 0)
                return;

            await BulkInsert(list, conn, tran);
        }

        /// <summary>
        /// Single-row path. The IF EXISTS guard turns an unknown event into a no-op that returns
        /// false. IGNORE_DUP_KEY on the key also makes a repeated event_id return false instead of
        /// throwing.
        /// </summary>
        public async static Task<bool> Insert(EventVuCardIWRecord entity, SqlConnection conn, SqlTransaction tran)
        {
            if (entity == null)
                return false;

            const string sql = @"

                    if exists (select 1 from t_events_base where ix_event = @event_id) begin
                        insert into t_event_vu_card_iw_records (event_id
                                ,previous_vehicle_card_withdrawal_time
                                ,previous_vehicle_generation
                                ,vehicle_odometer_value_at_insertion
                                ,previous_vehicle_registration_identification
                                ) 

                        values  (
                                @event_id
                                ,@previous_vehicle_card_withdrawal_time
                                ,@previous_vehicle_generation
                                ,@vehicle_odometer_value_at_insertion
                                ,@previous_vehicle_registration_identification
                            )
                     end
                        ";

            using (SqlCommand sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300; // 5 minutes

                AddValues(entity, sqlc);

                return await sqlc.ExecuteNonQueryAsync() > 0;
            }
        }

        /// <summary>
        /// Overwrites the four value columns of the row for EventId. False means a null entity or
        /// no row with that event_id.
        /// </summary>
        public async static Task<bool> Update(EventVuCardIWRecord entity, SqlConnection conn, SqlTransaction tran)
        {
            if (entity == null)
                return false;

            const string sql = @"

                        update t_event_vu_card_iw_records 
                                set previous_vehicle_card_withdrawal_time = @previous_vehicle_card_withdrawal_time 
                                ,previous_vehicle_generation = @previous_vehicle_generation
                                ,vehicle_odometer_value_at_insertion = @vehicle_odometer_value_at_insertion
                                ,previous_vehicle_registration_identification = @previous_vehicle_registration_identification

                        where event_id = @event_id
                        ";

            using (SqlCommand sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300; // 5 minutes

                AddValues(entity, sqlc);

                return await sqlc.ExecuteNonQueryAsync() > 0;
            }
        }

        /// <summary>
        /// Filtering comes first because the copy uses CheckConstraints: a record for an unknown
        /// event would fail the foreign key check and stop the copy. When nothing survives the
        /// filter, no bulk copy object is created.
        /// </summary>
        private async static Task BulkInsert(List<EventVuCardIWRecord> list, SqlConnection conn, SqlTransaction tran)
        {
            var listExisting = RemoveItemsWithUnexistingEventIds(list, conn, tran);

            if (listExisting.Count > 0)
            {
                using (SqlBulkCopy bulkCopy = GetSqlBulkCopy(conn, tran))
                {
                    // All rows are built in memory and sent in one WriteToServerAsync call, so
                    // memory use grows with the list.
                    DataTable insertsDataTable = GetInsertsDataTable();

                    foreach (EventVuCardIWRecord entity in listExisting)
                    {
                        AddRow(insertsDataTable, entity);
                    }

                    // The bulk copy timeout is set separately from CommandTimeout: 60 seconds
                    // here, against 300 for the single-row commands.
                    bulkCopy.BulkCopyTimeout = 60; // seconds - 1 minute

                    await bulkCopy.WriteToServerAsync(insertsDataTable);

                    bulkCopy.Close();
                }
            }
        }

        /// <summary>
        /// The selector tells the shared EventLoader helper which property holds the event id.
        /// </summary>
        private static List<EventVuCardIWRecord> RemoveItemsWithUnexistingEventIds(List<EventVuCardIWRecord> originalList, SqlConnection conn, SqlTransaction tran)
        {
            return EventLoader.RemoveItemsWithUnexistingEventIds(originalList, o => o.EventId, conn, tran);
        }

        /// <summary>
        /// Column names must match those in GetInsertsDataTable; the DataRow indexer throws on a
        /// name the table lacks.
        /// </summary>
        private static void AddRow(DataTable table, EventVuCardIWRecord entity)
        {
            DataRow r = table.NewRow();
            r["event_id"] = entity.EventId;
            r["vehicle_odometer_value_at_insertion"] = entity.VehicleOdometerValueAtInsertion;
            r["previous_vehicle_card_withdrawal_time"] = entity.PreviousVehicleCardWithdrawalTime;
            r["previous_vehicle_registration_identification"] = entity.PreviousVehicleRegistrationIdentification;
            r["previous_vehicle_generation"] = entity.PreviousVehicleGeneration;

            table.Rows.Add(r);
        }

        /// <summary>
        /// Column types mirror the table: long for bigint, DateTime for datetime and byte for
        /// tinyint. The order of columns here does not matter, because GetSqlBulkCopy maps them by
        /// name.
        /// </summary>
        private static DataTable GetInsertsDataTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("event_id", typeof(long)));
            dt.Columns.Add(new DataColumn("vehicle_odometer_value_at_insertion", typeof(long)));
            dt.Columns.Add(new DataColumn("previous_vehicle_card_withdrawal_time", typeof(DateTime)));
            dt.Columns.Add(new DataColumn("previous_vehicle_registration_identification", typeof(string)));
            dt.Columns.Add(new DataColumn("previous_vehicle_generation", typeof(byte)));

            return dt;
        }

        /// <summary>
        /// CheckConstraints makes SQL Server enforce the foreign key during the copy, which bulk
        /// copy otherwise skips. TableLock holds a table lock while the copy runs, so other writers
        /// to this table wait. Rows join the caller's transaction, so a rollback removes them.
        /// </summary>
        private static SqlBulkCopy GetSqlBulkCopy(SqlConnection conn, SqlTransaction tran)
        {
            SqlBulkCopy bulkCopy = new SqlBulkCopy(
                                            conn,
                                            SqlBulkCopyOptions.CheckConstraints | SqlBulkCopyOptions.TableLock,
                                            tran)
            { DestinationTableName = EventVuCardIWRecordsLoader.TableName };

            // Once any mapping exists, only mapped columns are copied, so a column added to the
            // DataTable must also be added here.
            bulkCopy.ColumnMappings.Add("event_id", "event_id");
            bulkCopy.ColumnMappings.Add("vehicle_odometer_value_at_insertion", "vehicle_odometer_value_at_insertion");
            bulkCopy.ColumnMappings.Add("previous_vehicle_registration_identification", "previous_vehicle_registration_identification");
            bulkCopy.ColumnMappings.Add("previous_vehicle_card_withdrawal_time", "previous_vehicle_card_withdrawal_time");
            bulkCopy.ColumnMappings.Add("previous_vehicle_generation", "previous_vehicle_generation");

            return bulkCopy;
        }

        public static EventVuCardIWRecord Create(SqlDataReader reader, Dictionary<string, int> ordinalsDictionary = null)
        {
            // A null odometer value is treated as no record for this row and returns null before
            // any other column is read.
            var odometerAtInsertion = reader.GetFieldValue<long?>("vehicle_odometer_value_at_insertion", ordinalsDictionary: ordinalsDictionary);

            if (odometerAtInsertion == null)
                return null;

            var eventCardWithdrawal = new EventVuCardIWRecord
            {
                EventId = reader.GetFieldValue<long>("event_id", ordinalsDictionary: ordinalsDictionary),
                VehicleOdometerValueAtInsertion = odometerAtInsertion.Value,
                PreviousVehicleRegistrationIdentification = reader.GetFieldValue<string>("previous_vehicle_registration_identification", ordinalsDictionary: ordinalsDictionary),
                PreviousVehicleCardWithdrawalTime = reader.GetFieldValue<DateTime>("previous_vehicle_card_withdrawal_time", ordinalsDictionary: ordinalsDictionary),
                PreviousVehicleGeneration = reader.GetFieldValue<byte>("previous_vehicle_generation", ordinalsDictionary: ordinalsDictionary)
            };

            return eventCardWithdrawal;
        }

        private static void AddValues(EventVuCardIWRecord a, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@event_id", a.EventId);
            sqlc.Parameters.AddWithValue("@vehicle_odometer_value_at_insertion", a.VehicleOdometerValueAtInsertion);
            sqlc.Parameters.AddWithValue("@previous_vehicle_registration_identification", a.PreviousVehicleRegistrationIdentification);
            sqlc.Parameters.AddWithValue("@previous_vehicle_card_withdrawal_time", a.PreviousVehicleCardWithdrawalTime);
            sqlc.Parameters.AddWithValue("@previous_vehicle_generation", a.PreviousVehicleGeneration);
        }

        public static void TableCreate(SqlCommand sqlCmd)
        {
            // The IF NOT EXISTS guard leaves an existing table unchanged, so new columns on an
            // existing table need a separate step.
            var sql = @"
        IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_event_vu_card_iw_records') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
        begin 

	        CREATE TABLE [t_event_vu_card_iw_records](
		        [event_id] [bigint] NOT NULL,
		        [vehicle_odometer_value_at_insertion] [bigint] NOT NULL,
		        [previous_vehicle_registration_identification] varchar(200) NOT NULL,
                previous_vehicle_card_withdrawal_time datetime not null, 
                previous_vehicle_generation tinyint not null

            CONSTRAINT [PK_t_event_vu_card_iw_records] PRIMARY KEY CLUSTERED 
	        (
		        [event_id] ASC
	        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
	        ) ON [PRIMARY];

	        ALTER TABLE [t_event_vu_card_iw_records]  WITH CHECK ADD  CONSTRAINT [FK_t_event_vu_card_iw_records_t_events_base] FOREIGN KEY([event_id])
	        REFERENCES [t_events_base] ([ix_event]) on delete cascade;

	        ALTER TABLE [t_event_vu_card_iw_records] CHECK CONSTRAINT [FK_t_event_vu_card_iw_records_t_events_base];

        end
                ";

            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }

        public static void TableUpdateConstraints(SqlCommand sqlCmd)
        {
            // Replaces the key only when it exists and does not cascade. A cascading key is left
            // alone, and a missing key is not created, unlike the vehicle units loader, which
            // always drops and re-adds.
            var sql = $@"            
            --delete_referential_action 1 is CASCADE
			if exists (select 1 from sys.foreign_keys where name = 'FK_t_event_vu_card_iw_records_t_events_base' and delete_referential_action <> 1 ) 
            BEGIN
	            alter table t_event_vu_card_iw_records drop constraint FK_t_event_vu_card_iw_records_t_events_base 
                alter table t_event_vu_card_iw_records add constraint 
                    FK_t_event_vu_card_iw_records_t_events_base foreign key (event_id) references t_events_base (ix_event) on delete cascade;
            END
            ";

            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
