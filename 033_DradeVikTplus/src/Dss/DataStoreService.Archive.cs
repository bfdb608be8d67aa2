using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Factories;
using GaltaFen.DataContract;
using System.Threading.Tasks;
using AsyncBridge;

namespace DradeVik.Tplus
{
    public partial class DataStoreService
    {
        /// <summary>
        /// The rows of a query built with the SelectionRule, in one table whose columns are named table_column
        /// (014's archive view reads its overview this way); distinct leaves out repeated rows.
        /// </summary>
        internal DataSet RetrieveTable(SelectionRule rule, bool distinct)
        {
            DataSet dataSet = rule.PrepareSingleTable();
            using (SqlConnection connection = GetSqlConnection())
            using (SqlCommand command = rule.PrepareCommand(connection, distinct, true))
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                adapter.Fill(dataSet.Tables[0]);
            }
            return dataSet;
        }

        /// <summary>
        /// Stores a new reference (t_references) under the next id of the table and returns it with that id
        /// (014's archive view stores its hand input's reference so).
        /// </summary>
        public ReferenceData StoreReferenceData(ReferenceData referenceData)
        {
            referenceData.IxReference = GetNextID(AllocateIdTable.TReferences, 1);
            using (SqlConnection connection = GetSqlConnection())
            using (SqlCommand command = new SqlCommand(
                "INSERT INTO t_references (ix_reference, reftype, firstdtime, lastdtime, collection_dtime, validation_state, parse_state, data, source_id, parse_version) " +
                "VALUES (@ix, @type, @first, @last, @collection, @validation, @parse, @data, @source, 0)", connection))
            {
                command.Parameters.AddWithValue("@ix", referenceData.IxReference);
                command.Parameters.AddWithValue("@type", (short)referenceData.Type);
                command.Parameters.AddWithValue("@first", referenceData.FirstDateTime);
                command.Parameters.AddWithValue("@last", referenceData.LastDateTime);
                command.Parameters.AddWithValue("@collection", referenceData.CollectionDateTime);
                command.Parameters.AddWithValue("@validation", (short)referenceData.ValidationState);
                command.Parameters.AddWithValue("@parse", (short)referenceData.ParseState);
                command.Parameters.Add("@data", SqlDbType.VarBinary).Value = (object)referenceData.Data ?? System.DBNull.Value;
                command.Parameters.Add("@source", SqlDbType.VarChar).Value = referenceData.Source != null ? System.Text.Encoding.GetEncoding(DbCodepage).GetString(referenceData.Source) : System.DBNull.Value;
                command.ExecuteNonQuery();
            }
            return referenceData;
        }

        /// <summary>
        /// Stores events against a stored reference: their missing actuator and event source are completed from the
        /// dictionaries (the dummy ones when none is known), then they are written by 033's EventLoader.
        /// </summary>
        public void StoreEvents(EventsCollection events, ReferenceData referenceData, EventSourcesDictionary eventSources, ActuatorsDictionary actuators)
        {
            using (SqlConnection connection = GetSqlConnection())
            using (var wait = AsyncHelper.Wait)
                wait.Run(StoreEventsAsync(events, referenceData, eventSources, actuators, connection));
        }

        private async Task StoreEventsAsync(EventsCollection events, ReferenceData referenceData, EventSourcesDictionary eventSources, ActuatorsDictionary actuators, SqlConnection connection)
        {
            Actuator dummyActuator = await ActuatorsLoader.RetrieveActuatorDummy(connection, null);
            EventSource dummyEventSource = await EventSourceLoader.RetrieveEventSourceDummy(connection, null);
            EventLoader.FillMissingEventFields(events, referenceData, eventSources, actuators, dummyActuator, dummyEventSource);
            await EventLoader.StoreCleanEventsAsync(events, referenceData, connection, TachoPlus.Properties.MainProperties.UserId, null, false, null, false, false);
        }
    }
}
