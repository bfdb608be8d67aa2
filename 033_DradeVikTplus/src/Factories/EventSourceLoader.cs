/*
 * Loads and saves event sources (rows of t_evntsources, joined to t_vehicles for label and vehicle
 * type) and ties each one to its current identification record through
 * EventSourcesIdentificationsLoader. Storing a scanned source resolves it in a fixed order: a
 * source already marked IsNotNull is written directly; otherwise it is looked up by its
 * identification bytes, then by its name, and only if both fail is it inserted as new with its
 * identification. Lookups that find nothing usually return a sentinel built with index -1 and
 * IsNotNull false rather than null, so callers test IsNotNull. All database work runs on the
 * caller's connection and transaction, and the connection-string overloads open and dispose their
 * own connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using AsyncBridge;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using TachoPlus.Parser;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Static data-access helpers for event sources; nothing here holds state between calls, and
    /// every method needs an open connection or builds one from a connection string.
    /// </summary>
    public class EventSourceLoader
    {
        /// <summary>
        /// Shared by GetInsertOrUpdateString and Update, so both write the same three columns
        /// through AddValues, keyed by ix_eventsource.
        /// </summary>
        internal const string UpdateSql = @"update t_evntsources set etype = @etype, ename = @ename where ix_eventsource =  @ix_eventsource";
        
        private const string RetrieveSql = @"
            SELECT evt.ix_eventsource, evt.etype, evt.ename, vehicle.label, vehicle.[vehicle_type]
            FROM t_evntsources evt
            LEFT JOIN t_vehicles vehicle ON vehicle.ix_vehicle = evt.ix_eventsource
        ";    

        /// <summary>
        /// The awaited call finishes before the using block disposes the wrapper, so the connection
        /// stays open for both queries run by the inner overload.
        /// </summary>
        public static async Task<EventSource> RetrieveEventSourceByPKAsync(long pk, string connectionString )
        {
            using (var wrapper = new SqlConnectionWrapper(connectionString))
                return await RetrieveEventSourceByPKAsync(pk, null, wrapper.Connection, null);
        }

        public static async Task<EventSource> RetrieveEventSourceByPK(long pk, SqlConnection connection, SqlTransaction transaction)
        {
            return await RetrieveEventSourceByPKAsync(pk, null, connection, transaction).ConfigureAwait(false);
        }

        /// <summary>
        /// Walks every scanned source: dummy identifications are never written and only take the
        /// ids of dummyEventSrc, while all others are stored and must come back with non-negative
        /// ids.
        /// </summary>
        public static async Task StoreEventSourcesAsync(ScanData scanData, EventSource dummyEventSrc, SqlConnection connection, SqlTransaction transaction)
        {
            // A scan with no event-source dictionary stores nothing and returns without error.
            if (scanData.EventSourcesDictionary == null)
                return;
            foreach (var eventSource in scanData.EventSourcesDictionary.EntitiesDictionary.Values)
            {
                if (eventSource.CurrentIdentification.IsThisDummy())
                    eventSource.SetIdFromEventSource(dummyEventSrc);
                else
                {
                    await StoreEventSource(eventSource, connection, transaction, scanData.ReferenceData).ConfigureAwait(false);
                    // After StoreEventSource every path should have given both the source and its
                    // identification an id of zero or more; a negative one stops the whole loop
                    // with an exception.
                    if (eventSource.IxEventSource < 0 || eventSource.CurrentIdentification.Id < 0)
                        throw new Exception($"invalid eventsource or identification {eventSource.CurrentIdentification.IdentificationStr} ");
                }
            }
        }


        /// <summary>
        /// Returns the row as an EventSource with its identification attached, null when the row
        /// exists but has no current identification, and the -1 sentinel when the row is missing.
        /// </summary>
        internal static async Task<EventSource> RetrieveEventSourceByPKAsync(long pk, EventSourcesIdentifications evntSrcIdObj, SqlConnection connection, SqlTransaction transaction)
        {
            var evntSrc = await RetrieveAsync(pk, connection, transaction).ConfigureAwait(true);
            if (evntSrc != null && evntSrc.IsNotNull)
            {
                // With no identification supplied, the current one is read from the database; a
                // caller-supplied identification is attached as is, without checking that it
                // belongs to this row.
                if (evntSrcIdObj == null)
                {
                    var eventSrcCurr = await EventSourcesIdentificationsLoader.RetreiveCurrentIdentificationOfAsync(evntSrc.IxEventSource, connection, transaction).ConfigureAwait(true);
                    if (eventSrcCurr != null)
                        evntSrc.CurrentIdentification = eventSrcCurr;
                    else
                        return null;
                }
                else
                    evntSrc.CurrentIdentification = evntSrcIdObj;

                return evntSrc;
            }
            // Example: pk 42 with no matching row makes RetrieveAsync return null, so the caller
            // gets an object with IxEventSource -1 and IsNotNull false instead.
            return EventSource.CreateDeep(-1, EventSourceTypes.CardGeneration1, "");
        }


        public static EventSource RetrieveEventSourceByMatric(byte[] evntSourceMatric, string connectionString)
        {
            using (var wrapper = new SqlConnectionWrapper(connectionString))
                return RetrieveEventSourceByMatric(evntSourceMatric, wrapper.Connection, null);
        }


        /// <summary>
        /// Looks up the identification by its byte value first, then loads the event source it
        /// points to and attaches that identification.
        /// </summary>
        public static EventSource RetrieveEventSourceByMatric(byte[] evntSourceMatric, SqlConnection connection, SqlTransaction transaction)
        {
            var evntSrcId = EventSourcesIdentificationsLoader.Retrieve(evntSourceMatric, connection, transaction);
            if (evntSrcId.IsNotNull)
            {
                var evntSrc = Retrieve(evntSrcId.IxEventSource, connection, transaction);
                evntSrc.CurrentIdentification = evntSrcId;
                return evntSrc;
            }
            return EventSource.CreateDeep(-1, EventSourceTypes.CardGeneration1, "");
        }


        /// <summary>
        /// Empty or null names return the sentinel straight away, which keeps RetrieveAsync(string)
        /// from throwing ArgumentNullException.
        /// </summary>
        internal static async Task<EventSource> RetrieveEventSourceByNameAsync(string name, SqlConnection connection, SqlTransaction transaction)
        {
            if (string.IsNullOrEmpty(name))
                return EventSource.CreateDeep(-1, EventSourceTypes.CardGeneration1, "");

            var evntSrc = await RetrieveAsync(name, connection, transaction);

            if (evntSrc == null)
                evntSrc = EventSource.CreateDeep(-1, EventSourceTypes.CardGeneration1, "");

            return evntSrc;
        }

        public static async Task<EventSource> RetrieveEventSourceDummy( string connectionString)
        {
            using (var sqlConn = new SqlConnectionWrapper(connectionString).Connection)
                return await RetrieveEventSourceDummy(sqlConn, null);
        }

        /// <summary>
        /// Returns the stored dummy event source, creating and storing it first when no source is
        /// found for the dummy identification bytes.
        /// </summary>
        internal static async Task<EventSource> RetrieveEventSourceDummy(SqlConnection connection, SqlTransaction transaction)
        {
            var dummyEventSource = RetrieveEventSourceByMatric(EventSourcesIdentifications.DummyIdentitity, connection, transaction);

            if (dummyEventSource != null && dummyEventSource.IsNotNull)
            {
                return dummyEventSource;
            }
            else
            {
                dummyEventSource = EventSourcesIdentifications.GetDummyEventSource();
                await StoreEventSource(dummyEventSource, connection, transaction, null);
                return dummyEventSource;
            }
        }
                
        /// <summary>
        /// Requires identification bytes; throws ArgumentOutOfRangeException when they are null,
        /// before any database access.
        /// </summary>
        public static async Task StoreEventSource(EventSource evntSource, SqlConnection connection, SqlTransaction transaction, ReferenceData refData = null)
        {
            if (evntSource.CurrentIdentification.Identification == null)
                throw new ArgumentOutOfRangeException("EventSource has no Identification");
            // A source already marked as present is written by StoreAsync, which inserts or
            // updates depending on the sign of IxEventSource.
            if (evntSource.IsNotNull)
                await StoreAsync(evntSource, connection, transaction).ConfigureAwait(false);
            else
            {
                // An unsaved source is first matched by its identification bytes; a match means
                // the source is already known under the same identification.
                var tmpEvntSource = RetrieveEventSourceByMatric(evntSource.CurrentIdentification.Identification, connection, transaction);

                if (tmpEvntSource != null && tmpEvntSource.IsNotNull)
                {
                    // Set the correct ID
                    evntSource.SetIdFromEventSource(tmpEvntSource);
                    // The incoming identification takes the stored one's values where those are
                    // newer, and the identification row is then updated from the merged result.
                    evntSource.CurrentIdentification.CopyValuesIfNewer(tmpEvntSource.CurrentIdentification);
                    EventSourcesIdentificationsLoader.Update(evntSource.CurrentIdentification, tmpEvntSource.CurrentIdentification, refData, connection, transaction);
                }
                else
                {
                    var updateUnknownCountryVehicle = false;
                    if (updateUnknownCountryVehicle)
                    {
                        tmpEvntSource.CurrentIdentification.HasRef += evntSource.CurrentIdentification.HasRef;
                        tmpEvntSource.CurrentIdentification.LastCollectionDateTime = evntSource.CurrentIdentification.LastCollectionDateTime;
                        tmpEvntSource.CurrentIdentification.ValidFrom = evntSource.CurrentIdentification.ValidFrom;
                        tmpEvntSource.CurrentIdentification.ValidUntil = evntSource.CurrentIdentification.ValidUntil;
                        await UpdateEventSourceIdentification(tmpEvntSource, evntSource.CurrentIdentification.Identification, connection, transaction);

                    }
                    else
                    {
                        // An identification whose ValidUntil lies before
                        // ActuatorsIdentifications.InitialDateTime gets a fresh validity window:
                        // for example ValidFrom set to now in UTC and ValidUntil three weeks (21
                        // days) later.
                        if (evntSource.CurrentIdentification.ValidUntil < ActuatorsIdentifications.InitialDateTime)
                        {
                            evntSource.CurrentIdentification.ValidFrom = DateTime.UtcNow;
                            evntSource.CurrentIdentification.ValidUntil = evntSource.CurrentIdentification.ValidFrom.AddDays(21);
                        }

                        ///EventSource exists for a different name in the database, compare with name and if object exsits continue with name
                        tmpEvntSource = await RetrieveEventSourceByNameAsync(evntSource.Name, connection, transaction).ConfigureAwait(false);
                        // A name match means the source already exists under another
                        // identification, so it keeps that source's id and a new identification
                        // row is stored with a comment holding the local short date.
                        if (tmpEvntSource != null && tmpEvntSource.IsNotNull)
                        {
                            // Set the correct ID
                            evntSource.SetIdFromEventSource(tmpEvntSource);
                            evntSource.CurrentIdentification.Comment = "plate format change" + DateTime.Now.ToShortDateString();
                            EventSourcesIdentificationsLoader.Store(evntSource.CurrentIdentification, connection, transaction);
                        }

                        ///It's a new EventSource  store it into DataBase with ID in 'out' field of 'evntSource' object
                        else
                        {
                            // Neither identification nor name matched: a new event-source row is
                            // allocated and inserted, then its identification is stored.
                            await StoreNewEventSource(evntSource, connection, transaction).ConfigureAwait(false);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Replaces the identification bytes without changing the identification's id, stores it,
        /// and renames the source to the text form of the parsed vehicle registration.
        /// </summary>
        private static async Task UpdateEventSourceIdentification(EventSource eventSource, Byte[] newIdentification, SqlConnection connection, SqlTransaction transaction)
        {
            eventSource.CurrentIdentification.SetIdentificationWithNoIdChange(newIdentification);
            eventSource.CurrentIdentification.Comment = "Updated Vehicle Identification (Nation update first byte)";
            var buffer = new BsBufferItem(newIdentification);
            var vehicleRegistrationId = new VehicleRegistrationIdentification(buffer);

            eventSource.Name = vehicleRegistrationId.ToString();
            EventSourcesIdentificationsLoader.Store(eventSource.CurrentIdentification, connection, transaction);
            await Update(eventSource, connection, transaction);

            // The vehicle row sharing this index gets the same identification string and label so
            // it matches the renamed event source.
            DradeVik.Tplus.Entities.Org.Vehicle vehicle = await DataStoreService.RetrieveVehicleByPkAsync(eventSource.IxEventSource, connection, transaction).ConfigureAwait(false);
            vehicle.IdentificationNumber = eventSource.CurrentIdentification.IdentificationStr;
            vehicle.Labelling = vehicleRegistrationId.ToString();
            await DataStoreService.StoreVehicleAsync(vehicle, false, connection, transaction);
        }

        /// <summary>
        /// Stores the event source first so it has an index, then stores its identification only
        /// when no identification with the same bytes exists yet, commenting it with "new" and the
        /// local short date.
        /// </summary>
        internal static async Task StoreNewEventSource(EventSource evntSource, SqlConnection connection, SqlTransaction transaction)
        {
            await StoreAsync(evntSource, connection, transaction).ConfigureAwait(true);
            var ei = EventSourcesIdentificationsLoader.Retrieve(evntSource.CurrentIdentification.Identification, connection, transaction);

            if (!ei.IsNotNull)
            {
                evntSource.CurrentIdentification.Comment = "new " + DateTime.Now.ToShortDateString();
                EventSourcesIdentificationsLoader.Store(evntSource.CurrentIdentification, connection, transaction);
            }
        }

        /// <summary>
        /// Synchronous counterpart of StoreAsync; returns the same instance, whose IxEventSource
        /// and IsNotNull may have been changed by InsertOrUpdate.
        /// </summary>
        internal static EventSource Store(EventSource es, SqlConnection connection, SqlTransaction tran = null)
        {
            InsertOrUpdate(es, connection, tran);
            return es;
        }

        internal static async Task StoreAsync(EventSource es, SqlConnection connection, SqlTransaction tran = null)
        {
            await InsertOrUpdateAsync(es, connection, tran);
        }

        /// <summary>
        /// The transaction is cast to SqlTransaction, so passing any other IDbTransaction throws
        /// InvalidCastException.
        /// </summary>
        internal static async Task<EventSource> UpdateAsync(EventSource es, SqlConnection connection, IDbTransaction tran = null)
        {
            await Update(es, connection, (SqlTransaction)tran);
            return es;
        }

        #region -- specific section ---

        /// <summary>
        /// Returns true when at least one row was deleted; a missing index simply yields false.
        /// </summary>
        private static bool Delete(long ixEventSource, SqlConnection conn, SqlTransaction tran)
        {
            using (var sqlc = new SqlCommand(@"
                    delete from t_evntsources where ix_eventsource = @ix_eventsource
                    ", conn, tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.AddWithValue("@ix_eventsource", ixEventSource);

                return sqlc.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Synchronous lookup by index; negative indexes return null without a query, and only the
        /// first row read is used.
        /// </summary>
        public static EventSource Retrieve(long ixEventSource, SqlConnection conn, SqlTransaction tran)
        {
            if (ixEventSource < 0)
                return null;

            var sql = @"
            SELECT evt.ix_eventsource, evt.etype, evt.ename, vehicle.label, vehicle.[vehicle_type]
            FROM t_evntsources evt
            LEFT JOIN t_vehicles vehicle ON vehicle.ix_vehicle = evt.ix_eventsource
         where evt.ix_eventsource = @ix_eventsource ";
            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.Add("@ix_eventsource", SqlDbType.Int).Value = ixEventSource;
                using (var reader = sqlc.ExecuteReader())
                {
                    return reader.Read() ? Create(reader) : null;
                }
            }
        }

        /// <summary>
        /// Name lookup matches ename exactly; an empty or null name throws, and when several rows
        /// share a name only the first row read is returned.
        /// </summary>
        public static async Task<EventSource> RetrieveAsync(string name, SqlConnection conn, SqlTransaction tran)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            var sql = @"
            SELECT evt.ix_eventsource, evt.etype, evt.ename, vehicle.label, vehicle.[vehicle_type]
            FROM t_evntsources evt
            LEFT JOIN t_vehicles vehicle ON vehicle.ix_vehicle = evt.ix_eventsource
         where evt.ename = @ename ";
            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.AddWithValue("@ename", name);
                using (var reader = await sqlc.ExecuteReaderAsync())
                {
                    return await reader.ReadAsync() ? Create(reader) : null;
                }
            }
        }

        /// <summary>
        /// Async twin of Retrieve(long, ...): same query, same null result for negative indexes or
        /// missing rows.
        /// </summary>
        public static async Task<EventSource> RetrieveAsync(long ixEventSource, SqlConnection conn, SqlTransaction tran)
        {
            if (ixEventSource < 0)
                return null;

            var sql = @"
            SELECT evt.ix_eventsource, evt.etype, evt.ename, vehicle.label, vehicle.[vehicle_type]
            FROM t_evntsources evt
            LEFT JOIN t_vehicles vehicle ON vehicle.ix_vehicle = evt.ix_eventsource
         where evt.ix_eventsource = @ix_eventsource ";
            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.Add("@ix_eventsource", SqlDbType.Int).Value = ixEventSource;
                using (var reader = await sqlc.ExecuteReaderAsync())
                {
                    return await reader.ReadAsync() ? Create(reader) : null;
                }
            }
        }

        /// <summary>
        /// Builds an EventSource from the current reader row; the shown callers leave
        /// useLabelForName false, so the name comes from ename.
        /// </summary>
        internal static EventSource Create(SqlDataReader reader, bool useLabelForName = false)
        {
            var es = EventSource.CreateDeep(-1, 0, "");
            // Unboxing with (long) needs ix_eventsource to come back as a 64-bit integer; any
            // other column type throws InvalidCastException.
            es.IxEventSource = (long)reader.GetValue(reader.GetOrdinal("ix_eventsource"));
            // A null etype becomes the enum's zero value through GetValueOrDefault; the checked
            // conversion from short to ushort throws OverflowException for a negative stored
            // value.
            es.Type = ((EventSourceTypes?)checked((ushort?)LoaderHelpers.Def<short?>(reader.GetValue(reader.GetOrdinal("etype")), null))).GetValueOrDefault();
            ///If it is from 'vehicles' table, name of the EventSource is in column 'label'
            if (useLabelForName && es.Type != EventSourceTypes.Unknown)
            {
                // With the label option set and a known type, the vehicle label replaces ename,
                // falling back to CommonValues.UnknownName when it is null or empty.
                es.Name = reader.GetFieldValue<string>("label");
                if (string.IsNullOrEmpty(es.Name ))
                    es.Name = CommonValues.UnknownName;
            }
            else
            {
                es.Name = reader.GetFieldValue<string>("ename");
            }

            // vehicle_type comes from the left-joined t_vehicles row, so a source without a
            // vehicle row goes through the same null-to-default path as etype.
            es.VType = ((VehicleTypes?)checked((ushort?)LoaderHelpers.Def<short?>(reader.GetValue(reader.GetOrdinal("vehicle_type")), null))).GetValueOrDefault();

            // IsNotNull marks a row read from the database; any index of zero or more counts.
            es.IsNotNull = es.IxEventSource >= 0;
            return es;
        }

        private static string GetInsertOrUpdateString(EventSource es, SqlConnection connection, SqlTransaction transaction)
        {
            string sql;
            if (es.IxEventSource < 0)
            {
                // A negative index means a new row: one id is allocated and written into es before
                // the insert runs, so es keeps the new id even if the insert later fails.
                es.IxEventSource = LoaderHelpers.AllocateIds(AllocateIdTable.TEvntsources, 1, connection, transaction);
                sql = @"insert into t_evntsources ( ix_eventsource, etype, ename)  values  ( @ix_eventsource, @etype, @ename)";
            }
            else
            {
                sql = UpdateSql;
            }

            return sql;
        }

        /// <summary>
        /// Executes the insert or update chosen from the index and records in IsNotNull whether any
        /// row was affected.
        /// </summary>
        private static bool InsertOrUpdate(EventSource es, SqlConnection connection, SqlTransaction tran)
        {
            var sql = GetInsertOrUpdateString(es, connection, tran);
            using (var wrapper = new SqlCommandWrapper(sql, connection, tran))
            {
                var sqlc = wrapper.Command;
                AddValues(es, sqlc);
                // An update that matches no row leaves IsNotNull false, which callers then read as
                // the source being absent.
                es.IsNotNull = sqlc.ExecuteNonQuery() > 0;
                wrapper.CommitAndClose();
                return es.IsNotNull;
            }
        }

        /// <summary>
        /// Same flow as InsertOrUpdate but awaits the command and sets a 300-second timeout.
        /// </summary>
        private static async Task<Boolean> InsertOrUpdateAsync(EventSource es, SqlConnection connection, SqlTransaction tran)
        {

            var sql = GetInsertOrUpdateString(es, connection, tran);
            using (var wrapper = new SqlCommandWrapper(sql, connection, tran))
            {
                var sqlc = wrapper.Command;
                AddValues(es, sqlc);

                sqlc.CommandTimeout = 300;   ///Some Eventsources have a lot of infringements
                es.IsNotNull = await sqlc.ExecuteNonQueryAsync() > 0;
                wrapper.CommitAndClose();
                return es.IsNotNull;
            }
        }

        /// <summary>
        /// Always issues UpdateSql whatever the index, so a source whose index is not yet in the
        /// table affects no rows and ends up with IsNotNull false.
        /// </summary>
        private static async Task<Boolean> Update(EventSource es, SqlConnection connection, SqlTransaction tran)
        {
            using (var wrapper = new SqlCommandWrapper(UpdateSql, connection, tran))
            {
                var sqlc = wrapper.Command;
                AddValues(es, sqlc);

                sqlc.CommandTimeout = 300;   ///Some Eventsources have a lot of infringements
                es.IsNotNull = await sqlc.ExecuteNonQueryAsync() > 0;
                wrapper.CommitAndClose();
                return es.IsNotNull;
            }
        }

        /// <summary>
        /// Negative indexes are rejected without touching the database; otherwise the row is
        /// deleted and the object is marked absent whether or not a row was removed.
        /// </summary>
        private static Boolean Delete(EventSource es, SqlConnection conn, SqlTransaction tran)
        {
            if (es.IxEventSource < 0)
                return false;

            var res = Delete(es.IxEventSource, conn, tran);
            es.IsNotNull = false;

            return res;
        }


        /// <summary>
        /// Supplies the same three parameters for insert and update; the checked cast to short
        /// throws OverflowException for any Type value above short.MaxValue.
        /// </summary>
        private static void AddValues(EventSource e, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@ix_eventsource", e.IxEventSource);
            sqlc.Parameters.AddWithValue("@etype", checked((short)(uint)e.Type));
            sqlc.Parameters.AddWithValue("@ename", e.Name);
        }

        #endregion
    }
}
