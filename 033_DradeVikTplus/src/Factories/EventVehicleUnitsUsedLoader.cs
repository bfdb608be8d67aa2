/*
 * Writes, updates and reads the per-event vehicle unit record in t_event_vehicle_units_used, and
 * creates or repairs that table. Save passes each entity to Insert in turn on the caller's
 * connection and transaction. Insert and Update build their own commands and share AddValues, so
 * both bind the same four parameters. Create maps a reader row back to an entity. TableCreate and
 * TableUpdateConstraints are schema steps run through a command the caller supplies.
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
    public class EventVehicleUnitsUsedLoader
    {
        public const string TableName = "t_event_vehicle_units_used";

        /// <summary>
        /// Returns how many entities Insert reported as written. For a list of three where one is
        /// null and one has no matching event, the result is 1. Each insert is awaited before the
        /// next starts because they share one connection and transaction.
        /// </summary>
        public static async Task<int> Save(IList<EventVehicleUnitsUsed> list, SqlConnection conn, SqlTransaction tran)
        {
            int count = 0;

            foreach (EventVehicleUnitsUsed entity in list)
            {
                if (await Insert(entity, conn, tran))
                    count++;
            }

            return count;

        }

        internal async static Task<bool> Insert(EventVehicleUnitsUsed entity, SqlConnection conn, SqlTransaction tran)
        {
            // A null entity counts as not written instead of throwing, so Save can pass over gaps
            // in the list.
            if (entity == null)
                return false;

            // The existence check turns a row for an unknown event into a no-op rather than a
            // foreign key error in the transaction. With IGNORE_DUP_KEY on the key, a second row
            // for the same event_id is dropped with a warning rather than an error.
            const string sql = @"
                    if exists (select 1 from t_events_base where ix_event = @event_id) begin
                        insert into t_event_vehicle_units_used (event_id
                                , device_id
                                , manufacturer_code
                                , vu_software_version
                                ) 

                        values  (@event_id
                            , @device_id
                            , @manufacturer_code
                            , @vu_software_version
                            )
                    end
                        ";

            using (SqlCommand sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300; // 5 minutes

                AddValues(entity, sqlc);

                // True only when a row was actually inserted; a skipped event and an ignored
                // duplicate both give false.
                return await sqlc.ExecuteNonQueryAsync() > 0;
            }
        }
        /// <summary>
        /// Rewrites the value columns of the row keyed by EventId. False means a null entity or no
        /// row with that event_id.
        /// </summary>
        internal async static Task<bool> Update(EventVehicleUnitsUsed entity, SqlConnection conn, SqlTransaction tran)
        {
            if (entity == null)
                return false;

            const string sql = @"

                        update t_event_vehicle_units_used 
                                set 
                                device_id = @device_id
                                , manufacturer_code = @manufacturer_code
                                , vu_software_version = @vu_software_version

                        where event_id = @event_id
                        ";

            using (SqlCommand sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300; // 5 minutes

                AddValues(entity, sqlc);

                return await sqlc.ExecuteNonQueryAsync() > 0;
            }
        }

        internal static EventVehicleUnitsUsed Create(SqlDataReader reader, Dictionary<string, int> ordinalsDictionary = null)
        {
            // A null manufacturer_code is treated as no record for this row, so null is returned
            // before the other columns are read.
            var manufacturerCode = reader.GetFieldValue<byte?>("manufacturer_code", ordinalsDictionary: ordinalsDictionary);

            if (manufacturerCode == null)
                return null;

            var eventVehicleUnitsUsed = new EventVehicleUnitsUsed
            {
                EventId = reader.GetFieldValue<long>("event_id", ordinalsDictionary: ordinalsDictionary),
                ManufacturerCode = (GaltaFen.DataContract.TachographBaseTypes.Enums.ManufacturerCode)manufacturerCode.Value,
                DeviceId = reader.GetFieldValue<byte>("device_id", ordinalsDictionary: ordinalsDictionary),
                VuSoftwareVersion = reader.GetFieldValue<string>("vu_software_version", ordinalsDictionary: ordinalsDictionary)
            };

            return eventVehicleUnitsUsed;
        }

        private static void AddValues(EventVehicleUnitsUsed a, SqlCommand sqlc)
        {
            // These names must match the parameters in both the Insert and Update SQL, because one
            // helper serves both statements.
            sqlc.Parameters.AddWithValue("@event_id", a.EventId);
            sqlc.Parameters.AddWithValue("@manufacturer_code", a.ManufacturerCode);
            sqlc.Parameters.AddWithValue("@device_id", a.DeviceId);
            sqlc.Parameters.AddWithValue("@vu_software_version", a.VuSoftwareVersion);
        }

        public static void TableCreate(SqlCommand sqlCmd)
        {
            // The IF NOT EXISTS guard makes repeat runs do nothing, so it never alters a table
            // that already exists.
            var sql = @"
                IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_event_vehicle_units_used') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
                begin 

                CREATE TABLE [t_event_vehicle_units_used](
	                [event_id] [bigint] NOT NULL,
	                [manufacturer_code] [tinyint] NOT NULL,
	                [device_id] [tinyint] NOT NULL,
	                [vu_software_version] [char](4) NOT NULL
                 CONSTRAINT [PK_t_event_vehicle_units_used] PRIMARY KEY CLUSTERED 
                (
	                [event_id] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                ) ON [PRIMARY];

                ALTER TABLE [t_event_vehicle_units_used]  WITH CHECK ADD  CONSTRAINT [FK_t_event_vehicle_units_used_t_events_base] FOREIGN KEY([event_id])
                REFERENCES [t_events_base] ([ix_event]) on delete cascade;

                ALTER TABLE [t_event_vehicle_units_used] CHECK CONSTRAINT [FK_t_event_vehicle_units_used_t_events_base];

                end

            ";

            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Drops the foreign key if it exists and always re-adds it with ON DELETE CASCADE. The
        /// re-add checks existing rows, so it fails while any event_id here is missing from
        /// t_events_base.
        /// </summary>
        public static void TableUpdateConstraints(SqlCommand sqlCmd)
        {
            var sql = $@"            
            if exists (select 1 from sys.foreign_keys where name = 'FK_t_event_vehicle_units_used_t_events_base')
	            alter table t_event_vehicle_units_used drop constraint FK_t_event_vehicle_units_used_t_events_base
            alter table t_event_vehicle_units_used add constraint 
                    FK_t_event_vehicle_units_used_t_events_base foreign key (event_id) references t_events_base (ix_event) on delete cascade;
            ";

            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
