/*
 * Reads, writes and deletes events in the t_events_base table and its child tables (values,
 * comments, GNSS places, vehicle units used, card insert/withdrawal records, border crossings,
 * load operations and load type entries), mostly on a connection and optional transaction supplied
 * by the caller. Single events go through InsertOrUpdateAsync, which picks insert or update from
 * IsNew. Batches go through StoreAsync, which inserts base rows first (row by row, or staged in a
 * temp table with SqlBulkCopy), then the collected child rows, and then updates the events that
 * are already stored. Internal helpers clean a parsed download before it is stored: they fill
 * actuator and event-source ids, drop events the database already holds, and reconcile vehicle
 * last-use, company-lock and activity events with stored rows. Reads build a where-clause string
 * and pass it to the general Retrieve, which joins every child table and maps each row with
 * Create.
 */
using AsyncBridge;
using DradeVik.Data;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using TachoPlus.Parser;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Stateless apart from the temp-table name constant; most methods work only on the connection
    /// and transaction they are handed, so the caller decides the transaction scope.
    /// </summary>
    public static class EventLoader
    {
        /// <summary>
        /// Session-local temporary table (leading #) that BulkInsert stages rows in;
        /// CreateEventsTempTable drops and recreates it on every call, so repeated bulk inserts on
        /// one connection reuse the name as long as they don't overlap.
        /// </summary>
        private const string EventsTempTable = "#EventsBaseTemp";
        #region helpers
        #region for StoreCleanEvents
        /// <summary>
        /// Looks up the database id by the same five columns the overload below matches on, taken
        /// from the event's identifications, time, type and subtype.
        /// </summary>
        internal static long RetreiveEventIdByUk(Event evnt, SqlConnection conn)
        {
            return RetreiveEventIdByUk(evnt.ActuatorIdentification, evnt.EventSourceIdentification, evnt.DateTime, evnt.EventType, evnt.EventSubType, conn);
        }

        /// <summary>
        /// Returns ix_event of the row in t_events whose subtype, type, time, event-source
        /// identification and actuator identification all match, or -1 when none does.
        /// </summary>
        internal static long RetreiveEventIdByUk(byte[] actuatorid, byte[] eventsourceid, DateTime edatetime, EventTypes etype, EventSubtypes esubtype, SqlConnection conn)
        {
            const string sql = @" select ix_event from t_events 
									where esubtype = @esubtype
									and etype = @etype
									and edatetime = @edatetime
									and eventsourceid = @eventsourceid
									and actuatorid = @actuatorid
								";

            using (var cmd = new SqlCommand(sql, conn))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.Add("@esubtype", SqlDbType.SmallInt);
                cmd.Parameters.Add("@etype", SqlDbType.SmallInt);
                cmd.Parameters.Add("@edatetime", SqlDbType.DateTime);
                // Both identification parameters are varbinary of size 30 and receive the byte
                // arrays as they are.
                cmd.Parameters.Add("@eventsourceid", SqlDbType.VarBinary, 30);
                cmd.Parameters.Add("@actuatorid", SqlDbType.VarBinary, 30);

                cmd.Parameters["@esubtype"].Value = (short)esubtype;
                cmd.Parameters["@etype"].Value = (short)etype;
                cmd.Parameters["@edatetime"].Value = edatetime;
                cmd.Parameters["@eventsourceid"].Value = eventsourceid;
                cmd.Parameters["@actuatorid"].Value = actuatorid;
                // ExecuteScalar gives null when no row matches, and the as long? cast keeps that
                // null (it would also turn a non-long result into null), which leads to the -1
                // below.
                var id = cmd.ExecuteScalar() as long?;
                if (id != null)
                    return id.Value;
            }

            return -1;
        }

        /// <summary>
        /// Stores one event whose reference, actuator and event source are already persisted, then
        /// returns the stored copy with those parent objects attached again.
        /// </summary>
        public static async Task<Event> StoreEventAsync(Event evnt, SqlConnection connection, long modifiyUserId
            , SqlTransaction transaction = null)
        {
            // Only event types at or above ControlCardEvent get the "null Reference" error. A null
            // Reference on a lower type fails the stored-first check below.
            if (evnt.Reference == null && evnt.EventType >= EventTypes.ControlCardEvent)
                throw new ArgumentException("null Reference", "event");
            // Actuator and EventSource must exist before their IsNotNull flags are read in the
            // second group of checks, so the null checks run first.
            if (evnt.Actuator == null)
                throw new ArgumentException("null Actuator", "event");
            if (evnt.EventSource == null)
                throw new ArgumentException("null EventSource", "event");

            if (evnt.Reference == null || !evnt.Reference.IsNotNull)
                throw new ArgumentException("Reference data should be stored first");
            if (!evnt.EventSource.IsNotNull)
                throw new ArgumentException("EventSource be stored first");
            if (!evnt.Actuator.IsNotNull)
                throw new ArgumentException("Actuator be stored first");

            // Store re-reads the row after a successful write, and that copy carries only ids from
            // the database; the three assignments put back the caller's actuator, event source and
            // reference objects so the result can be used like the input.
            var tmpEvent = await Store(evnt, connection, modifiyUserId, transaction);
            tmpEvent.ActuatorIdentity.Actuator = evnt.ActuatorIdentity.Actuator;
            tmpEvent.EventsourceIdentity.EventSource = evnt.EventsourceIdentity.EventSource;
            tmpEvent.Reference = evnt.Reference;
            return tmpEvent;
        }

        /// <summary>
        /// Saves the events of one parsed download and then marks its reference as parsed, both on
        /// the caller's connection and transaction.
        /// </summary>
        internal static async Task StoreCleanEvents(SqlConnection connection, ScanData scanData
            , long modifiyUserId, SqlTransaction transaction
            , bool hasSqlServerGeometrySupport, string geoSupportDatabaseName
            , bool calculateImpreciseGeoLocationsOnSave, bool calculateDistanceToBorder, bool useBulkInsert = true
            , EventsCollection eventsToUpdate = null, bool configureAwaitFlag = true)
        {
            // A null event collection skips the storing step, but the reference row below is still
            // updated. useBulkInsert is passed on as its negation, noBulkInsert.
            if (scanData.Events != null)
                // store other events
                await StoreCleanEventsAsync(scanData.Events, scanData.ReferenceData
                    , connection, modifiyUserId, transaction
                    , hasSqlServerGeometrySupport, geoSupportDatabaseName
                    , calculateImpreciseGeoLocationsOnSave, calculateDistanceToBorder, !useBulkInsert, eventsToUpdate
                    , configureAwaitFlag
                ).ConfigureAwait(configureAwaitFlag);


            // ParseState is set on the object before the parameters are bound, so @parse_state
            // carries Parsed and the in-memory reference matches the row that is written.
            scanData.ReferenceData.ParseState = DBParsedStates.Parsed;
            //parse state is sunchronized and needed to use the open transaction
            const string refUpdateSql = @"UPDATE t_references SET [lastdtime] = @lastdtime, [parse_state] = @parse_state
									where [ix_reference] = @ix_reference
								";

            // The update runs on the same connection and transaction as the event inserts, so the
            // reference is flagged in the same unit of work; CommitAndClose is only reached after
            // ExecuteNonQueryAsync has completed.
            using (var wrapper = new SqlCommandWrapper(refUpdateSql, connection, transaction))
            {
                var cmd = wrapper.Command;
                cmd.CommandTimeout = 300;
                // ix_reference selects the single row to update; if no row matches, the statement
                // affects nothing and raises no error.
                cmd.Parameters.Add("@ix_reference", SqlDbType.BigInt).Value = scanData.ReferenceData.IxReference;
                cmd.Parameters.Add("@parse_state", SqlDbType.SmallInt).Value = scanData.ReferenceData.ParseState;
                cmd.Parameters.Add("@lastdtime", SqlDbType.DateTime).Value = scanData.ReferenceData.LastDateTime;

                await cmd.ExecuteNonQueryAsync();

                wrapper.CommitAndClose();
            }
        }

        /// <summary>
        /// Returns 0 for an empty collection without touching the database and otherwise forwards
        /// to StoreAsync, whose result comes from the insert step. events itself must not be null,
        /// because Count is read directly.
        /// </summary>
        internal static async Task<int> StoreCleanEventsAsync(EventsCollection events, ReferenceData refData
            , SqlConnection connectionString, long modifiyUserId, SqlTransaction transaction
            , bool hasSqlServerGeometrySupport, string geoSupportDatabaseName
            , bool calculateImpreciseGeoLocationsOnSave, bool calculateDistanceToBorder
            , bool noBulkInsert = false, EventsCollection eventsToUpdate = null, bool configureAwaitFlag = true
        )
        {
            if (events.Count == 0)
                return 0;

            // StoreAsync iterates eventsToUpdate, so a null is replaced with an empty collection
            // rather than passed on.
            if (eventsToUpdate == null)
                eventsToUpdate = new EventsCollection(0);

            return await StoreAsync(events, eventsToUpdate, connectionString, modifiyUserId, transaction
                , hasSqlServerGeometrySupport, geoSupportDatabaseName
                , calculateImpreciseGeoLocationsOnSave, calculateDistanceToBorder, noBulkInsert, refData, configureAwaitFlag);
        }

        /// <summary>
        /// One pass collects two things: the index of the last activity event (-1 if none) and,
        /// appended to eventsToUpdate, every event for which IsNew is false.
        /// </summary>
        internal static int FindLastActivityAndNewEvents(EventsCollection events, EventsCollection eventsToUpdate)
        {
            // search last activity
            var lastActivityIdx = -1;
            for (var i = 0; i < events.Count; i++)
            {
                // set last activity if found
                var ev = events[i];
                // Masks off the low byte of the subtype and compares the rest with DriverPause, so
                // every subtype that shares DriverPause's upper byte counts as an activity; the
                // loop keeps overwriting the index, so the last such event wins.
                if (((ushort)ev.EventSubType & 0xFF00) == (ushort)EventSubtypes.DriverPause)
                    lastActivityIdx = i;

                if (!ev.IsNew())
                    eventsToUpdate.Add(ev);
            }

            return lastActivityIdx;
        }

        /// <summary>
        /// Prepares parsed events for storage. Each event gets the reference and its validation
        /// state; events without a positive actuator or event-source id get one resolved through
        /// the dictionaries or the dummy objects; card activity events with no plate identification
        /// are removed.
        /// </summary>
        internal static void FillMissingEventFields(EventsCollection events, ReferenceData refData, EventSourcesDictionary eventsSourcesDD,
            ActuatorsDictionary actuatorsDD, Actuator dummyActuator, EventSource dummyEventSource)
        {
            // These caches persist across loop iterations, so a run of events with the same
            // identification needs only one dictionary lookup, and the cached object carries over
            // to the next event.
            Actuator lastActuator = null;
            EventSource lastEventSource = null;
            var deleteEmptyEventsources = false;
            for (var i = 0; i < events.Count; i++)
            {
                var evnt = events[i];
                // update reference detail data
                evnt.Reference = refData;
                evnt.ValidationState = refData.ValidationState;

                // check actuator or dummy is assigned to the event


                if (evnt.ActuatorId > 0 && evnt.EventsourceId > 0)
                    continue;


                if (!(evnt.ActuatorId > 0))
                {
                    SetActuatorInEvent(evnt, actuatorsDD, dummyActuator, ref lastActuator);
                }

                if (!(evnt.EventsourceId > 0))
                {
                    // A true result means the event must be dropped. It is set to null here
                    // instead of being removed, so the loop indexes stay valid, and all nulls are
                    // removed in one RemoveAll after the loop.
                    if (SetEventSourceInEvent(events[i], eventsSourcesDD, dummyEventSource, ref lastEventSource))
                    {
                        // remove event withunknown eventsource (empty plate)
                        events[i] = null;
                        deleteEmptyEventsources = true;
                        continue;
                    }
                }
            }

            // RemoveAll runs only when at least one event was nulled.
            if (deleteEmptyEventsources)
                events.RemoveAll(x => x == null);
        }

        /// <summary>
        /// Resolves the event source of one event and returns true only for a card activity with no
        /// event-source identification, which the caller then discards. A dummy identification
        /// copies the dummy's id. A card activity with a plate, a card non-activity with a real
        /// non-dummy plate, and any non-card event go to the dictionary lookup. Any other card
        /// event gets the dummy.
        /// </summary>
        private static bool SetEventSourceInEvent(Event evnt, EventSourcesDictionary eventsSourcesDD, EventSource dummyEventSource,
            ref EventSource lastEventSource)
        {
            var setfromevent = false;

            if (evnt.EventsourceIdentity?.IsThisDummy() == true)
            {
                evnt.EventSource.SetIdFromEventSource(dummyEventSource);
            }
            else if (evnt.EventType == EventTypes.CardEvent)
            {
                if (evnt.IsActivity)
                {
                    // don't insert without registration mark/plate
                    if (evnt.EventsourceIdentity?.Identification == null)
                        return true;

                    setfromevent = true;
                }
                else
                {
                    if (evnt.EventsourceIdentity != null && evnt.EventsourceIdentity.Identification != null &&
                        !evnt.EventsourceIdentity.IsThisDummy())
                    {
                        // has Registration mark
                        setfromevent = true;
                    }
                    else
                        evnt.EventSource.SetIdFromEventSource(dummyEventSource);
                }
            }
            else
            {
                setfromevent = true;
            }

            if (setfromevent)
            {
                // The dictionary is read only when the event carries an identification that
                // differs from the cached source's Matric. An event without an identification
                // keeps whatever source the cache holds from an earlier event.
                if (evnt.EventsourceIdentity?.Identification != null && (lastEventSource == null
                                                                         || evnt.EventsourceIdentity.Identification !=
                                                                         lastEventSource.Matric))
                    lastEventSource = eventsSourcesDD[evnt.EventsourceIdentity.Identification];

                // A failed lookup, or an empty cache together with no identification, falls back
                // to the dummy's current identification; a null dummyEventSource gives a null
                // identity here.
                if (lastEventSource == null)
                    evnt.EventsourceIdentity = dummyEventSource?.CurrentIdentification;
                else
                    evnt.EventsourceIdentity = lastEventSource?.CurrentIdentification;
            }

            return false;
        }

        /// <summary>
        /// Resolves the actuator of one event, sharing a cache with the caller across events. The
        /// dictionary is read only when the cache is empty or the event's IdentificationStr differs
        /// from the cached actuator's; a null ActuatorIdentity passes a null key to the dictionary
        /// indexer.
        /// </summary>
        private static void SetActuatorInEvent(Event evnt, ActuatorsDictionary actuatorsDD,
            Actuator dummyActuator, ref Actuator lastActuator)
        {
            if (evnt.ActuatorIdentity?.IsThisDummy() == true)
            {
                evnt.Actuator.SetIdFromActuator(dummyActuator); // replace driver id complex key with dummy driver
            }
            else if (lastActuator == null || evnt.ActuatorIdentity?.IdentificationStr !=
                     lastActuator?.CurrentIdentification?.IdentificationStr)
                lastActuator = actuatorsDD[evnt.ActuatorIdentity?.Identification];

            // replace driver
            if (lastActuator == null)
                evnt.Actuator.SetIdFromActuator(dummyActuator);
            else
                evnt.ActuatorIdentity = lastActuator?.CurrentIdentification;
        }

        /// <summary>
        /// finds the last vehicle last use event, collects the times of all vehicle last use events
        /// and the time of the first card insertion
        /// </summary>
        /// <param name="events">sorted events</param>
        /// <param name="removalTimes">times of the vehicle last use events</param>
        /// <param name="firstInsert">time of the first card insertion</param>
        internal static int FindIntermediateVehicleLastUse(EventsCollection events, List<DateTime> removalTimes,
            out DateTime? firstInsert)
        {
            // Each event is checked in list order: firstInsert keeps the earliest CardInsertion,
            // removalTimes gains every VehicleLastUse time, and the result is the index of the
            // last VehicleLastUse, or -1 if there is none.
            var idxVehicleLastUse = -1;
            firstInsert = null;
            for (var i = 0; i < events.Count; i++)
            {
                var evt = events[i];
                if (firstInsert == null && evt.EventSubType == EventSubtypes.CardInsertion)
                    firstInsert = evt.DateTime;
                if (evt.EventSubType == EventSubtypes.VehicleLastUse)
                {
                    idxVehicleLastUse = i;
                    // removalTimes belongs to the caller and is appended to, never cleared, so
                    // each call needs a fresh list.
                    removalTimes.Add(evt.DateTime);
                    continue;
                }
            }

            return idxVehicleLastUse;
        }

        /// <summary>
        /// Deals with the activity that closes a download. In SQL, unless another download
        /// reference of the same source ends at or after this reference's end, it deletes the
        /// stored card activity lying exactly at its own reference's last time. In C#, when such a
        /// later reference exists, it removes the local activity at lastPauseIdx if that activity
        /// falls exactly on this reference's last time.
        /// </summary>
        internal static async Task RemoveLastActivityLastDownload(
            EventsCollection events, int lastPauseIdx, ReferenceData refData
            , SqlConnection connection, long userId, SqlTransaction transaction)
        {
            // Text written to t_events_modified.modify_comment for the row this batch deletes.
            string modifyReason = $"autoremoved by download, ref: {refData.IxReference}";

            // Reference type and subtype codes are interpolated from enums, and the per-call
            // values are parameters. The deleted row is the latest CardEvent activity (same 0xFF00
            // mask as FindLastActivityAndNewEvents) of this actuator at or after @from whose time
            // equals its reference's lastdtime. The batch always ends by selecting the
            // later-reference flag, 1 or 0.
            var sql = $@"
                declare @has_later_reference int
                set @has_later_reference = case when exists (select 1 from t_references where reftype = {(int)ReferenceTypes.DownloadMember} 
                                                                and ix_reference != @ix_reference 
                                                                and source_id = @actuatorid 
                                                                and lastdtime >=  @to) then 1 else 0 end
                if(@has_later_reference = 0)
                begin
                    declare @ix bigint
                    set @ix = (select top(1) ix_event from t_events e
                    inner join t_references r on r.ix_reference = e.reference and r.lastdtime = e.edatetime
                    where (e.esubtype & 0xFF00) = {(int)EventSubtypes.DriverPause} 
                    and e.etype = {(int)EventTypes.CardEvent} 
                    and e.actuatorid = @actuatorid
                    and e.edatetime >= @from
                    order by e.edatetime desc
                    )
                    if(@ix is not null) begin
                        delete from t_events_base 
                        where ix_event = @ix
                        update t_events_modified set modify_user = @userId, modify_comment = @comment
                        where ix_event = @ix
                    end 
                end
                select @has_later_reference
            ";

            using var sqlc = new SqlCommand(sql, connection, transaction);
            sqlc.CommandTimeout = 300;
            sqlc.Parameters.Add("@actuatorid", SqlDbType.VarBinary, 30);
            sqlc.Parameters.Add("@ix_reference", SqlDbType.BigInt);
            sqlc.Parameters.Add("@from", SqlDbType.DateTime);
            sqlc.Parameters.Add("@to", SqlDbType.DateTime);

            sqlc.Parameters["@ix_reference"].Value = refData.IxReference;
            sqlc.Parameters["@actuatorid"].Value = refData.Source;
            // SQL datetime cannot hold DateTime.MinValue, so unset bounds are moved to
            // SqlDateTime.MinValue. This changes refData itself, so the caller sees the adjusted
            // times afterwards.
            if (refData.FirstDateTime == DateTime.MinValue)
                refData.FirstDateTime = SqlDateTime.MinValue.Value;
            if (refData.LastDateTime == DateTime.MinValue)
                refData.LastDateTime = SqlDateTime.MinValue.Value;
            sqlc.Parameters["@from"].Value = refData.FirstDateTime;
            sqlc.Parameters["@to"].Value = refData.LastDateTime;
            // @userid and @comment feed the t_events_modified update inside the batch.
            sqlc.Parameters.AddWithValue("@userid", userId);
            sqlc.Parameters.AddWithValue("@comment", modifyReason);

            // ExecuteScalar reads the flag from the final select; the declare, delete and update
            // statements return no result sets.
            var hasLaterReference = (int)await sqlc.ExecuteScalarAsync() > 0;
            // The lastPauseIdx > 0 check rules out both -1 from FindLastActivityAndNewEvents and
            // index 0. The match is an exact time comparison with refData.LastDateTime after its
            // MinValue adjustment above.
            if (hasLaterReference && lastPauseIdx > 0 && events[lastPauseIdx].DateTime == refData.LastDateTime)
                events.RemoveAt(lastPauseIdx);
        }

        /// <summary>
        /// Update given events (ensure persisted ones) so they got a new subtype. Will delete duplicates instead of throwing duplicate error.
        /// </summary>
        /// <param name="events"></param>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static async Task<int> UpdateSubtypeOfEvents(EventsCollection events, SqlConnection connection, long userId, string modifyComment, SqlTransaction transaction = null)
        {
            // Null gives 0. Otherwise events are updated one at a time, each in its own batch on
            // the same connection and transaction, and the affected-row counts are summed. An
            // exception stops the loop, and earlier updates stay applied within the transaction.
            if (events == null)
                return 0;
            int ret = 0;

            foreach (var ev in events)
            {
                ret += await UpdateSubtypeOfEvent(ev, connection, userId, modifyComment, transaction);
            }

            return ret;
        }

        /// <summary>
        /// Works from a connection string instead of an open connection and checks whether a
        /// different ix_event already uses the same six-column key as the DataRow. The row must
        /// contain ix_event, actuatorid, edatetime, eventsourceid, etype and esubtype. The two id
        /// columns are read as strings and passed with AddWithValue.
        /// </summary>
        public static bool OtherEventWithSamePkExists(DataRow dr, string connectionString, SqlTransaction transaction = null)
        {
            const string sql = @"
                select top(1) ix_event from t_events where
                    ix_event <> @ix_event and
                    actuatorid = @actuatorid and 
                    edatetime = @edatetime and 
                    eventsourceid = @eventsourceid and 
                    etype = @etype  and 
                    esubtype = @esubtype
            ";
            long countResult = 0;

            using var sqlcmdwrapper = new SqlCommandWrapper(sql, connectionString, transaction);

            var cmd = sqlcmdwrapper.Command;
            cmd.Parameters.AddWithValue("@ix_event", dr.GetFieldValue<long>("ix_event"));
            cmd.Parameters.AddWithValue("@actuatorid", dr.GetFieldValue<string>("actuatorid"));
            cmd.Parameters.AddWithValue("@edatetime", dr.GetFieldValue<DateTime>("edatetime"));
            cmd.Parameters.AddWithValue("@eventsourceid", dr.GetFieldValue<string>("eventsourceid"));
            cmd.Parameters.AddWithValue("@etype", dr.GetFieldValue<short>("etype"));
            cmd.Parameters.AddWithValue("@esubtype", dr.GetFieldValue<short>("esubtype"));

            // The scalar is the other row's ix_event, not a count; with 0L given as the Def
            // fallback, a found id above zero gives true.
            countResult = cmd.ExecuteScalar().Def(0L);
            return countResult > 0;
        }

        /// <summary>
        /// Changes the subtype of one stored event. If another row with the same actuator, time,
        /// type and event source already has the target subtype, this row is deleted instead of
        /// updated, so the two rows don't collide. The modification log is stamped in both cases,
        /// and the result is the affected-row count of the whole batch.
        /// </summary>
        internal static async Task<int> UpdateSubtypeOfEvent(Event ev, SqlConnection connection, long userId, string modifyComment, SqlTransaction transaction = null)
        {
            const string sql = @"
                if exists (
	                select 1 from t_events_base e1 
                    inner join  t_events_base e2 on e1.actuator_id = e2.actuator_id
                        and e1.edatetime = e2.edatetime 
		                and e1.etype = e2.etype 
                        and e1.eventsource_id = e2.eventsource_id 
                        and e1.ix_event != e2.ix_event
	                where e1.ix_event = @ix_event and e2.esubtype = @esubtype 
	            )
		                delete from t_events_base  where ix_event = @ix_event
                else
		                update t_events_base set esubtype = @esubtype where ix_event = @ix_event

                update [t_events_modified] set [modify_user] = @modifiy_user, modify_comment = @modify_comment where ix_event = @ix_event
            ";

            int ret = 0;
            using (var sqlc = new SqlCommand(sql, connection, transaction))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.AddWithValue("@esubtype", (short)ev.EventSubType);
                sqlc.Parameters.AddWithValue("@ix_event", ev.IxEvent);
                sqlc.Parameters.AddWithValue("@modifiy_user", userId);
                sqlc.Parameters.AddWithValue("@modify_comment", modifyComment);

                ret = await sqlc.ExecuteNonQueryAsync();
            }

            return ret;
        }

        /// <summary>
        /// Reconciles VU company-lock events with what is stored for the same plate by comparing
        /// this download's collection time with the latest stored reference collection time for the
        /// plate. Nothing happens when there is no current event source or no stored time is
        /// returned.
        /// </summary>
        internal static async Task CheckOpenCompanyLocks(ScanData scanData, SqlConnection conn, SqlTransaction tran)
        {
            if (scanData.CurrentEventSource == null)
                return;

            var plateId = scanData.CurrentEventSource.Matric;

            var latestCollecionTime = ReferenceLoader.GetLastestReferenceCollectionDateTime(
                plateId, scanData.ReferenceData.IxReference, conn, tran);

            if (latestCollecionTime != null)
            {
                // The parsed tree must be a RootNode with a VuNode; for any other node type the
                // as-cast gives null, and the property access below then fails.
                var rootNode = (scanData.RootNode as TachoPlus.Parser.Nodes.RootNode);


                // This download was collected later than any stored one, so stored lock records
                // may be replaced by this one.
                if (latestCollecionTime.Value < scanData.ReferenceData.CollectionDateTime)
                {
                    if (rootNode.VuNode.TrepX1.VuCompanyLocksRecordList?.Count > 0)
                    {
                        var rec = rootNode.VuNode.TrepX1.GetLatestVuCompanyLockRecord();

                        // Stored company-lock events later than the record's lock-in time are
                        // deleted only when the latest record's lock-out year equals 2106.
                        if (rec.LockOutTime.Year == 2106)
                        {
                            //the vu has company open lock and it is already in the DB => delete it. We will record it when the company opens the vu again
                            await DeleteTheLatestCompanyLockOut(conn, tran, plateId, rec);
                        }
                    }
                }
                else
                {
                    // This download is not newer: company-lock events after the latest record's
                    // lock-in time are dropped from the in-memory list so they are not stored
                    // again. No stored rows are touched on this branch.
                    var rec = rootNode.VuNode.TrepX1.GetLatestVuCompanyLockRecord();
                    if (rec != null)
                        scanData.Events.RemoveAll(x => x.EventSubType == EventSubtypes.CompanyLocksRecord
                                                       && x.DateTime > rec.LockInTime);
                }
            }
        }

        /// <summary>
        /// Deletes stored CompanyLocksRecord events of the plate that are strictly later than the
        /// record's lock-in time. The plate is matched by joining the event-source id rows on
        /// ix_identification, so every identification row of that plate is covered.
        /// </summary>
        private static async Task DeleteTheLatestCompanyLockOut(SqlConnection conn, SqlTransaction tran, byte[] plateId,
            VuCompanyLocksRecord record)
        {
            const string sql = @"delete ev 
                                from t_events_base ev 
                                inner join t_evntsources_ids ids on ev.eventsource_id = ids.id

                                where ids.ix_identification = @plateId and ev.esubtype = @subtype and ev.edatetime > @lockinDate";

            using var sqlCmdWrapper = new SqlCommandWrapper(sql, conn, tran);
            {
                sqlCmdWrapper.Command.Parameters.AddWithValue("@plateId", plateId);
                sqlCmdWrapper.Command.Parameters.AddWithValue("@subtype", (int)EventSubtypes.CompanyLocksRecord);
                sqlCmdWrapper.Command.Parameters.AddWithValue("@lockinDate", record.LockInTime);

                await sqlCmdWrapper.Command.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// Runs FindIntermediateVehicleLastUse and, for DownloadMember references only, passes the
        /// last VehicleLastUse event, all last-use times and the first card insertion to
        /// MarkDuplicateLastUseEvents. When that reports the event must not be stored, it is
        /// removed from the list.
        /// </summary>
        internal static void CheckAndRemoveIntermediateVehicleLastUse(EventsCollection events, ReferenceData refData, SqlConnection conn,
            long userId, SqlTransaction transaction)
        {
            var removalTimes = new List<DateTime>();
            var firstInsert = default(DateTime?);
            var eventIndex = FindIntermediateVehicleLastUse(events, removalTimes, out firstInsert);

            // eventIndex > 0 rules out both 'none found' (-1) and a last use at index 0. Because a
            // last use was found, removalTimes holds at least one time, which
            // MarkDuplicateLastUseEvents needs when it trims its trailing comma.
            if (refData.Type == ReferenceTypes.DownloadMember && eventIndex > 0 && firstInsert.HasValue)
            {
                var evnt = events[eventIndex];
                // firstInsert has a value here; without a card insertion nothing is marked.
                var isDuplicateEvent = MarkDuplicateLastUseEvents(evnt, removalTimes, firstInsert.Value, conn, userId, refData,
                    transaction);
                if (isDuplicateEvent)
                {
                    Debug.WriteLine("DSS.SaveEvents(): removing local event {0}", evnt);
                    events.RemoveAt(eventIndex);
                }
            }
        }

        /// <summary>
        /// remove the bogus switch to work events close before the download event which is left over from older revisions
        /// from any activity regardless of vehicle or driver (may be from another vehicle if other driver downloads the data)
        /// 
        /// I know that when downloading a driver card, the behaviour is to crate a manual switch to work event, because thats now which
        /// preserves the drivers work status if he inserts his card later, however if the prior event is already a switch to drive
        /// no manual event should be inserted
        /// </summary>
        /// <param name="events"></param>
        /// <param name="downloadTime"></param>
        /// <returns></returns>
        public static bool RemoveSwitchToWorkEventIfWithinDownloadMinutes(EventsCollection events, DateTime downloadTime)
        {
            // Walks backwards over activities only. The newest activity is removed only if it is
            // work, is no earlier than two minutes before the download minute, and the activity
            // just before it is drive or absent. Example: a download at 10:07:30 gives a cutoff of
            // 10:05:00; a work activity at 10:06:00 preceded by drive is removed, while one at
            // 10:04:59 is kept.
            var removeIdx = -1;
            for (int i = events.Count - 1; i >= 0; i--)
            {
                if (!events[i].IsActivity)
                    continue;
                else if (removeIdx < 0)
                {
                    // Subtracting the seconds truncates downloadTime to its minute before going
                    // back 120 seconds, so the window is two to three minutes wide, depending on
                    // where in the minute the download happened.
                    if (events[i].DateTime < downloadTime.AddSeconds(0 - downloadTime.Second - (60 * 2)))
                        break;

                    if (!events[i].IsWork)
                        break;

                    removeIdx = i;
                }
                else
                {
                    // previous activity
                    if (!events[i].IsDrive)
                        // the previous activity is not drive, keep the switch to work event
                        removeIdx = -1;
                    break;
                }
            }

            // If no earlier activity exists, the loop ends with removeIdx still set, so a lone
            // recent work activity is also removed.
            if (removeIdx >= 0)
            {
                events.RemoveAt(removeIdx);
                return true;
            }

            return false;
        }


        /// <summary>
        /// remove "NoCard..." card events which have already been assigned a particular vehicle in the database. If there is no dummy they 
        /// have been assigned a vehicle from this download.
        /// </summary>
        /// <param name="events"></param>
        /// <param name="actuatorid"></param>
        /// <param name="utcFrom"></param>
        /// <param name="utcTo"></param>
        /// <param name="dummyEventSource"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        internal static void RemoveNoCardCardEventsAlreadyInDB(EventsCollection events, byte[] actuatorid, DateTime utcFrom, DateTime utcTo,
            EventSource dummyEventSource,
            SqlConnection conn, SqlTransaction tran)
        {
            // Reads stored card events of this actuator whose subtype has both the NoCardInsert
            // and NoCardWithdrawalDeep bits set and whose event source is not the dummy. The
            // dummy's IxEventSource is interpolated into the SQL, so dummyEventSource must not be
            // null.
            string sql = $@"
                select esubtype , edatetime 
                from t_events 
                where actuatorid = @actuatorid 
                and edatetime >= @utcfrom and edatetime <= @utcto
                and etype = {(int)EventTypes.CardEvent} and  esubtype & {(int)(
                    EventSubtypes.NoCardInsert
                    | EventSubtypes.NoCardWithdrawalDeep)} = {(int)(EventSubtypes.NoCardInsert | EventSubtypes.NoCardWithdrawalDeep)}
                --only select previous NoCard event sub types that are assigned to a vehicle (so different from a DUMMY)
                and eventsource_id <> {dummyEventSource.IxEventSource}
                
            ";

            List<EventTypeKey> types = new List<EventTypeKey>();
            using (var cmd = new SqlCommand(sql, conn, tran))
            {
                cmd.Parameters.AddWithValue("@actuatorid", actuatorid);
                // The window is widened by one day on each side, except that a from-time already
                // in SqlDateTime.MinValue's year is left alone, so subtracting a day cannot go
                // below what SQL datetime holds. utcTo is always widened.
                cmd.Parameters.AddWithValue("@utcfrom", utcFrom.Year == SqlDateTime.MinValue.Value.Year ? utcFrom : utcFrom.AddDays(-1));
                cmd.Parameters.AddWithValue("@utcto", utcTo.AddDays(1));

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        EventTypeKey et = new EventTypeKey();
                        et.Esubtype = (EventSubtypes)reader.GetFieldValue<short>("esubtype");
                        // Marked UTC to match the event times; DateTime equality compares ticks
                        // only and ignores Kind.
                        et.Edatetime = DateTime.SpecifyKind(reader.GetFieldValue<DateTime>("edatetime"), DateTimeKind.Utc);
                        types.Add(et);
                    }
                }
            }

            // With no stored matches there is nothing to remove.
            if (types.Count == 0)
                return;

            // Iterates backwards so RemoveAt cannot shift unvisited indexes. Only events for which
            // IsRemovedActivity holds are candidates, and they are dropped when a stored row has
            // the same subtype and exactly the same time.
            for (int i = events.Count - 1; i >= 0; i--)
            {
                var ev = events[i];
                if (!ev.IsRemovedActivity)
                    continue;

                var existingRow = types.Exists(x => x.Esubtype == ev.EventSubType && x.Edatetime == ev.DateTime);
                if (existingRow)
                    events.RemoveAt(i);
            }

        }

        /// <summary>
        /// marks stored vehicle last use events which are missing from this reference as dummy last use events
        /// </summary>
        /// <returns>true if the given last use event must not be stored</returns>
        private static bool MarkDuplicateLastUseEvents(Event upto, List<DateTime> excludeList, DateTime start,
            SqlConnection connection, long userId, ReferenceData refdata, IDbTransaction transaction)
        {
            // Builds a quoted, comma-separated SQL list of the times to exclude, in reverse list
            // order, each in the sortable "s" format; two times a and b give 'b','a'. Remove then
            // drops the trailing comma. The caller only calls this after finding a last use, so
            // the list always has at least one entry.
            var excludedTimes = "";
            for (int i = excludeList.Count - 1; i >= 0; i--)
                excludedTimes = excludedTimes + "'" + excludeList[i].ToString("s") + "',";
            excludedTimes = excludedTimes.Remove(excludedTimes.Length - 1);

            // Text written to the modification log for the rows this batch renames or deletes.
            var modifyReason = $"autodisabled by download, ref: {refdata.IxReference}";

            // Shared where-clause for the rename, the delete and the log update: stored last uses
            // of this actuator from the first card insertion up to, but not including, this
            // event's time, excluding the times this download contains.
            var cond = @"
					        where e.actuator_id = @actuator_id
                            and e.edatetime >= @firstdatetime and e.edatetime < @lastdatetime
					        and e.edatetime not in (" + excludedTimes + @")
                            and e.etype = @etype
                            and e.esubtype = @esubtype
                ";

            // If any activity or last use of this actuator is stored after this last use, the
            // download is out of order and 1 is returned at once. Otherwise, stored last uses in
            // the window that this download no longer contains are renamed to DummyVehicleLastUse
            // unless that renamed row already exists. Rows that could not be renamed are deleted
            // and the change is logged. Finally 1 is returned when a last use is stored at or
            // after this event's time.
            var sql = string.Format(@"
                -- do not store last last use if there are later inserted events
                -- it is an out of order insert, a true remove must already be there
                if exists (select 1 from t_events_base e where e.actuator_id = @actuator_id 
                    and e.edatetime > @lastdatetime
                    and e.etype = @etype 
                    and e.esubtype in (
                        {0}
                        , {1}
                        , {2}
                        , {3}
                        , {4}
                        , {5}
                        , {6}
                        ) )
                begin
                    select 1;
                end
                else begin
                    -- mark stored last uses which have disappared in this reference as dummy last use 
                    update t_events_base WITH (UPDLOCK) set esubtype = @dupsubtype 
                            from t_events_base e 
                            {7}
                            -- but not if alreaday renamed (avoid duplicate error)
                            and not exists
                               (select 1 from t_events_base e2 where e2.actuator_id = @actuator_id 
                                    and e2.edatetime = e.edatetime
                                    and e2.etype = @etype 
                                    and e2.esubtype = @dupsubtype
                                    and e2.eventsource_id = e.eventsource_id)
                    -- delete any remaining (readded by an repeated download) dummy last use
                    delete from e 
                            from t_events_base e 
                            {8}
                    -- save user to log
                    update e set e.modify_user = @userid, modify_comment = @comment from t_events_modified e
		                    {9}
                    -- if there are later removals, we are loading an old reference, do not store last last use
				    select case when exists (select 1 from t_events_base e where e.actuator_id = @actuator_id 
                        and e.edatetime >= @lastdatetime
                        and e.etype = @etype 
                        and e.esubtype = @esubtype) then 1 else 0 end
                    select 0;
                end
            "
                , (int)EventSubtypes.VehicleLastUse
                , (int)EventSubtypes.DriverStandby, (int)EventSubtypes.DriverWork, (int)EventSubtypes.DriverDrive
                , (int)EventSubtypes.CoDriverStandby, (int)EventSubtypes.CoDriverWork
                , (int)EventSubtypes.CoDriverDrive
                , cond, cond, cond);

            // The transaction arrives as IDbTransaction and is cast, so it must be a
            // SqlTransaction or null.
            using var sqlc = new SqlCommand(sql, connection, (SqlTransaction)transaction);
            sqlc.CommandTimeout = 300;
            sqlc.Parameters.Add("@etype", SqlDbType.SmallInt);
            sqlc.Parameters.Add("@esubtype", SqlDbType.SmallInt);
            sqlc.Parameters.Add("@actuator_id", SqlDbType.Int);
            sqlc.Parameters.Add("@eventsource_id", SqlDbType.Int);
            sqlc.Parameters.Add("@firstdatetime", SqlDbType.DateTime);
            sqlc.Parameters.Add("@lastdatetime", SqlDbType.DateTime);
            sqlc.Parameters.Add("@dupsubtype", SqlDbType.SmallInt);

            // Enum values are assigned directly to the SmallInt parameters; @actuator_id takes the
            // id of the actuator's current identification row, matching t_events_base.actuator_id.
            sqlc.Parameters["@etype"].Value = upto.EventType;
            sqlc.Parameters["@esubtype"].Value = upto.EventSubType;
            sqlc.Parameters["@actuator_id"].Value = upto.Actuator.CurrentIdentification.Id;
            sqlc.Parameters["@eventsource_id"].Value = upto.EventSource.CurrentIdentification.Id;
            sqlc.Parameters["@firstdatetime"].Value = start;
            sqlc.Parameters["@lastdatetime"].Value = upto.DateTime;
            sqlc.Parameters["@dupsubtype"].Value = EventSubtypes.DummyVehicleLastUse;
            sqlc.Parameters.AddWithValue("@userid", userId);
            sqlc.Parameters.AddWithValue("@comment", modifyReason);

            // ExecuteScalar reads the first result set, which is either the 1 from the early
            // branch or the final case select; the trailing select 0 is never read.
            return (int)sqlc.ExecuteScalar() > 0;
        }
        #endregion

        /// <summary>
        /// Synchronous wrapper around Store for callers that cannot await: AsyncHelper.Wait runs
        /// the task and the callback copies its result out, so evnt stays null if the callback
        /// never runs.
        /// </summary>
        internal static Event StoreSync(Event e, SqlConnection connection, long modifiyUserId, SqlTransaction tran)
        {
            Event evnt = null;
            using (var wrapper = AsyncHelper.Wait)
            {
                wrapper.Run(Store(e, connection, modifiyUserId, tran),
                    res => { evnt = res; });
            }

            return evnt;
        }

        /// <summary>
        /// Writes through InsertOrUpdateAsync and, whenever that reports success for an insert or
        /// an update, re-reads the row by id so the returned event carries database-filled columns
        /// such as the stamp. On failure the input object itself is returned.
        /// </summary>
        internal static async Task<Event> Store(Event e, SqlConnection connection, long modifiyUserId
            , SqlTransaction externTran)
        {
            var inserted = await InsertOrUpdateAsync(e, connection, modifiyUserId, externTran);
            if (inserted)
                using (var wrapper = new SqlConnectionWrapper(connection, externTran))
                {
                    // Retrieve gives a placeholder with ids of -1 when the row cannot be read
                    // back, so the caller always receives a non-null event.
                    e = Retrieve(e.IxEvent, wrapper.Connection, wrapper.Transaction);
                    wrapper.CommitAndClose();
                }

            return e;
        }

        /// <summary>
        /// Stores events one by one in sequence order; each new event allocates its own id, unlike
        /// the batch paths, which allocate a block.
        /// </summary>
        internal static async Task StoreNoBulk(IEnumerable<Event> eventList, SqlConnection connection
            , long modifiyUserId, SqlTransaction tran)
        {
            foreach (var evnt in eventList)
                await InsertOrUpdateAsync(evnt, connection, modifiyUserId, tran);
        }

        /// <summary>
        /// Inserts all new events in eventsToInsert first, either row by row or through the staged
        /// bulk path, then sends each event in eventsToUpdate through InsertOrUpdateAsync on its
        /// own. The return value comes from the insert step only.
        /// </summary>
        internal static async Task<int> StoreAsync(IEnumerable<Event> eventsToInsert, IEnumerable<Event> eventsToUpdate
            , SqlConnection connection, long modifiyUserId, SqlTransaction externTran
            , bool hasSqlServerGeometrySupport, string geoSupportDatabaseName
            , bool calculateImpreciseGeoLocationsOnSave, bool calculateDistanceToBorder
            , bool noBulkInsert = false, ReferenceData refData = null, bool configureAwaitFlag = true
        )
        {
            int ret;

            // noBulkInsert selects the row-by-row Insert; the bulk path creates a temp table and
            // uses SqlBulkCopy with a table lock.
            if (noBulkInsert)
                ret = await Insert(eventsToInsert, connection, externTran, hasSqlServerGeometrySupport,
                    geoSupportDatabaseName, calculateImpreciseGeoLocationsOnSave, calculateDistanceToBorder)
                    .ConfigureAwait(configureAwaitFlag);
            else
                ret = await BulkInsert(eventsToInsert, connection, externTran, hasSqlServerGeometrySupport,
                        geoSupportDatabaseName
                        , calculateImpreciseGeoLocationsOnSave, calculateDistanceToBorder, configureAwaitFlag)
                    .ConfigureAwait(configureAwaitFlag);

            foreach (var evnt in eventsToUpdate)
            {
                // Each update is attempted separately, so one rejected duplicate does not stop the
                // rest; any other SQL error propagates and ends the loop.
                try
                {
                    await InsertOrUpdateAsync(evnt, connection, modifiyUserId, externTran).ConfigureAwait(configureAwaitFlag);
                }
                catch (SqlException ex)
                {
                    // if duplicate event got loaded in previous or same reference, drop update
                    if (ex.Number != 2627)
                        throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// deletes the event and it's additiona entries from the db. Use transaction!
        /// </summary>
        /// <param name="id"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        public static bool Delete(long id, SqlConnection conn, long modifiyUserId, string modifyComment, IDbTransaction tran)
        {
            // Single-id form of the private batch Delete; returns true when any statement in its
            // batch affected a row.
            return Delete(new[] { id }, conn, modifiyUserId, modifyComment, tran);
        }

        /// <summary>
        /// deletes the events and it's additiona entries from the db. Use transaction!
        /// </summary>
        /// <param name="eventsToDelete"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        public static bool Delete(EventsCollection eventsToDelete, SqlConnection conn, long modifiyUserId, string modifyComment,
            IDbTransaction tran = null)
        {
            // Events with subtype 0 are skipped; the rest are deleted by IxEvent, so only their
            // ids matter.
            return Delete(eventsToDelete.Where(c => c.EventSubType != 0).Select(c => c.IxEvent), conn,
                modifiyUserId, modifyComment, tran);
        }

        //this method deals with massive datasets, please use sqlexceutionplans for too much DELETE parsing
        internal static int BatchDeleteUpTo(DateTime? upto, string drivers, string vehicles, SqlConnection conn, IDbTransaction tran,
            Action<string> progress = null)
        {
            // cond holds the optional age filter, and did records whether a pass has already
            // applied it. If only upto is given, the final pass deletes by cond alone; with
            // neither upto nor id lists, only the first pass runs.
            string cond = "";
            bool did = true;

            // Always runs first and removes events timestamped after the '2100' literal, whatever
            // the other arguments are.
            int ret = BatchDelete(" t.edatetime > '2100'", conn, tran, 500000, progress);
            // An upto at or after the start of 2100 adds no age filter. Otherwise Inserted events
            // are kept and rows before the day after upto are deleted; the yyyyMMdd format drops
            // the time of day, so an upto of some day at 15:30 covers that whole day.
            if (upto.HasValue && upto < new DateTime(2100, 1, 1))
            {
                cond = string.Format(@"
                    t.esubtype <> {0} and t.edatetime < N'{1:yyyyMMdd}' "
                    , (int)EventSubtypes.Inserted
                    , upto.Value.AddDays(1));
                did = false;
            }

            if (!string.IsNullOrWhiteSpace(drivers))
            {
                // Driver pass: card, manual, control-card and workshop-card events of the actuator
                // identification rows of the listed drivers, narrowed by the age filter when
                // present.
                var c = string.Format(
                    @"
                    (t.etype in ({0}
                                ,{1}
                                ,{2}
                                ,{3})
                                and t.actuator_id in (select id from t_actuators_ids where actuator in ({4}))
                    )
                     "
                    , (int)EventTypes.CardEvent, (int)EventTypes.ManualEvent
                    , (int)EventTypes.ControlCardEvent, (int)EventTypes.WorkshopCardEvent
                    , ToIdList(drivers));
                if (!string.IsNullOrWhiteSpace(cond))
                    c += " and " + cond;

                ret += BatchDelete(c, conn, tran, 500000, progress);
                did = true;
            }

            if (!string.IsNullOrWhiteSpace(vehicles))
            {
                // Vehicle pass, first part: VU and manual events of the listed vehicles'
                // event-source identification rows.
                var c = string.Format(
                    @"
                    (t.etype in ({0},{1}) 
                        and t.eventsource_id in (select id from t_evntsources_ids where eventsource in ({2}) )
                    ) "
                    , (int)EventTypes.VUEvent, (int)EventTypes.ManualEvent
                    , ToIdList(vehicles));
                if (!string.IsNullOrWhiteSpace(cond))
                    c += " and " + cond;

                ret += BatchDelete(c, conn, tran, 500000, progress);

                // Vehicle pass, second part: events of any type whose reference has one of the
                // vehicles' identifications as its source.
                c = @"
                    (t.reference in 
                        (select ix_reference from t_references where source_id in 
                            (select ix_identification from t_evntsources_ids where eventsource in 
                                (" + ToIdList(vehicles) + @"
                                )
                            )
                        )
                    ) ";
                if (!string.IsNullOrWhiteSpace(cond))
                    c += " and " + cond;

                ret += BatchDelete(c, conn, tran, 500000, progress);
                did = true;
            }

            if (!did)
                ret += BatchDelete(cond, conn, tran, 500000, progress);

            return ret;
        }

        /// <summary>
        /// Keeps only the trimmed comma-separated entries that parse as long, so only numbers reach
        /// the SQL text. Example: "12, x, 7" gives "12,7".
        /// </summary>
        private static string ToIdList(string ids)
        {
            return string.Join(",", ids.Split(',')
                .Select(x => x.Trim())
                .Where(x => long.TryParse(x, out _)));
        }

        //This is used to remove items that cannot be inserted in the DB to keep the foreign key constraint integrity 
        //because their event didn't make it in.
        internal static List<T> RemoveItemsWithUnexistingEventIds<T>(List<T> originalList, Func<T, long> getEventId, SqlConnection conn, SqlTransaction tran)
        {
            // Ids are longs, so the SQL text contains only numbers; all of them go into one IN
            // clause, so the statement grows with the list. FindAll keeps the input order,
            // including duplicates, for every id whose base row exists.
            var ids = string.Join(", ", originalList.Select(getEventId));
            var sql = " select ix_event from t_events_base where ix_event in (" + ids + "); ";
            var hash = new HashSet<long>();

            using (var cmd = new SqlCommand(sql, conn, tran))
            {
                cmd.CommandTimeout = 60;
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        hash.Add(reader.GetFieldValue<long>("ix_event"));
                }
            }

            var filteredList = originalList.FindAll(x => hash.Contains(getEventId(x)));

            return filteredList;
        }
        #endregion
        #region private
        #region mapping
        /// <summary>
        /// Maps one row of the Retrieve query to an event. Base columns are read by name, and each
        /// child loader reads its own columns of the same row from the left-joined child tables.
        /// Timestamps are marked UTC.
        /// </summary>
        private static Event Create(SqlDataReader reader)
        {
            var e = Event.CreateDeep((long)reader.GetValue(reader.GetOrdinal("ix_event"))
                , (long)reader.GetValue(reader.GetOrdinal("stamp"))
                , (long)reader.GetValue(reader.GetOrdinal("reference")));

            e.ActuatorIdentity.Id = (int)reader.GetValue(reader.GetOrdinal("actuator_id"));
            e.DateTime = DateTime.SpecifyKind((DateTime)reader.GetValue(reader.GetOrdinal("edatetime")), DateTimeKind.Utc);
            e.EventsourceIdentity.Id = (int)reader.GetValue(reader.GetOrdinal("eventsource_id"));
            // etype, esubtype and validstate are smallint; GetValueOrDefault turns the null from
            // Def into 0 before the value goes through ushort into the enum.
            e.EventType = (EventTypes)(ushort)reader.GetValue(reader.GetOrdinal("etype")).Def((short?)null).GetValueOrDefault();
            e.EventSubType = (EventSubtypes)(ushort)reader.GetValue(reader.GetOrdinal("esubtype")).Def((short?)null).GetValueOrDefault();
            e.ValidationState = (ValidationStates)(ushort)reader.GetValue(reader.GetOrdinal("validstate")).Def((short?)null).GetValueOrDefault();

            // value and comment come from left joins and are DBNull when absent; the as string
            // cast makes that null.
            e.Value = reader.GetValue(reader.GetOrdinal("value")) as string;
            e.Comment = reader.GetValue(reader.GetOrdinal("comment")) as string;

            e.VehicleUnitsUsed = EventVehicleUnitsUsedLoader.Create(reader);
            e.GnssPlaces = EventGnssPlacesLoader.Create(reader);
            e.VuCardIWRecord = EventVuCardIWRecordsLoader.Create(reader);
            e.BorderCrossing = EventBorderCrossingLoader.Create(reader);
            e.LoadUnloadOperation = EventLoadUnloadOperationLoader.Create(reader);
            e.LoadTypeEntry = EventLoadTypeEntryLoader.Create(reader);

            return e;
        }
        #endregion

        #region storing
        /// <summary>
        /// Pairs a newly assigned event id with value or comment text. These are collected during
        /// inserts and written once all base rows exist.
        /// </summary>
        internal struct Child
        {
            internal long Id;
            internal string Txt;
        }

        /// <summary>
        /// stores the event and its values and comment
        /// </summary>
        /// <param name="e"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>      
        /// <returns></returns>
        private static async Task<bool> InsertOrUpdateAsync(Event ei, SqlConnection connection
            , long modifiyUserId, SqlTransaction externTran)
        {
            // A new event per IsNew gets exactly one id from the allocator before it is inserted;
            // a stored event is updated. The bool is true on any successful write, and Store uses
            // it to decide whether to re-read.
            if (ei.IsNew())
            {
                ei.IxEvent = LoaderHelpers.AllocateIds(AllocateIdTable.TEvents, 1, connection, externTran);
                return await Insert(ei, connection, externTran);
            }
            //else
            var ret = await Update(ei, connection, modifiyUserId, externTran);
            return ret;
        }

        #region update
        private static async Task<bool> Update(Event e, SqlConnection conn, long modifiyUserId, SqlTransaction tran)
        {
            // A negative id means the event was never stored, so nothing is updated and false is
            // returned.
            if (e.IxEvent < 0)
                return false;

            string sql = "";

            // An empty Value removes the stored value row. An existing value row is updated;
            // otherwise a new one is inserted.
            if (!string.IsNullOrEmpty(e.Value))
                sql +=
                    "if exists (select 1 from t_event_values where event_id = @ix_event) update t_event_values set value = @value where event_id = @ix_event; else insert into t_event_values (event_id, value) values (@ix_event, @value);";
            else
                sql +=
                    "delete from t_event_values where event_id = @ix_event;";

            if (!string.IsNullOrEmpty(e.Comment))
                sql +=
                    "if exists (select 1 from t_event_comments where event_id = @ix_event) update t_event_comments set comment = @comment where event_id = @ix_event; else insert into t_event_comments (event_id, comment) values (@ix_event, @comment);";
            else
                sql +=
                    "delete from t_event_comments where event_id = @ix_event;";

            // Every base column is overwritten from the event, including reference, and the modify
            // log receives the user; the value and comment statements above run first in the same
            // batch.
            sql += @"
                       update t_events_base set  
                            [actuator_id] = @actuator_id,
                            [edatetime] = @edatetime,
                            [eventsource_id] = @eventsource_id,
                            [etype] = @etype,
                            [esubtype] = @esubtype,
                            [validstate] = @validstate,
                            [reference] = @reference
                        where [ix_event] = @ix_event;

                        update [t_events_modified] 
                            set [modify_user] = @user
                        where ix_event = @ix_event

                    ";

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                AddValues(e, sqlc);
                sqlc.Parameters.AddWithValue("@user", modifiyUserId);
                // Success requires at least one affected row. The base update plus the modify
                // update are both counted.
                e.IsNotNull = await sqlc.ExecuteNonQueryAsync() > 0;
            }

            // Child structures are updated after the base row; each loader receives the event's
            // child object, which may be null.
            await EventGnssPlacesLoader.Update(e.GnssPlaces, conn, tran);
            await EventVehicleUnitsUsedLoader.Update(e.VehicleUnitsUsed, conn, tran);
            await EventVuCardIWRecordsLoader.Update(e.VuCardIWRecord, conn, tran);
            await EventBorderCrossingLoader.Update(e.BorderCrossing, conn, tran);
            await EventLoadUnloadOperationLoader.Update(e.LoadUnloadOperation, conn, tran);
            await EventLoadTypeEntryLoader.Update(e.LoadTypeEntry, conn, tran);

            return e.IsNotNull;
        }
        #endregion
        /// <summary>
        /// Inserts a manual activity from startEvent up to eTo for a driver, or for a vehicle when
        /// forVehicle is set, in one transaction. A ControlDeviceNotRequiredBegin start gets a
        /// matching end at eTo. Otherwise stored manual events in the span are deleted, the start
        /// is repeated at each stored non-manual event time so it overrides recorded changes, and a
        /// continuation event at eTo restores the activity in effect there.
        /// </summary>
        internal static async Task<int> InsertManualActivityFromTo(DssBase dss, long id
            , Event startEvent, DateTime eTo, bool forVehicle, long modifiyUserId, string modifyComment)
        {
            //is the VU out_of_scope?
            bool isOutOfScope = startEvent.EventSubType == EventSubtypes.ControlDeviceNotRequiredBegin;
            // VuOutOfScope starts are rejected, unlike ControlDeviceNotRequiredBegin.
            if (startEvent.EventSubType == EventSubtypes.VuOutOfScope)
                throw new NotSupportedException("unsupported event subtype");

            var eventIdsToDelete = new List<long>();
            var eventsToInsert = new List<Event>();
            var ret = 0;
            List<Event> currentEvents;

            // Serializable isolation keeps the span read below stable until commit, so concurrent
            // writes cannot slip in between reading and replacing the activities.
            using (var wrapper = dss.CreateSqlConnectionWrapper(IsolationLevel.Serializable))
            {
                eventsToInsert.Add(startEvent);
                // Local helper that captures startEvent: a shallow copy moved to another time and
                // optionally given another subtype, with no database id.
                Event CloneStartEventAt(DateTime dateTime, EventSubtypes? eventSubtype = null)
                {
                    var e = ShallowClone(startEvent);
                    e.DateTime = dateTime;
                    if (eventSubtype != null)
                        e.EventSubType = eventSubtype.Value;
                    return e;
                }

                if (isOutOfScope)
                {
                    eventsToInsert.Add(CloneStartEventAt(eTo, EventSubtypes.ControlDeviceNotRequiredEnd));
                }
                else
                {
                    // The continuation starts as DriverPause at eTo and is adjusted below
                    // according to what is stored in the span.
                    var eventToContinue = ShallowClone(startEvent);
                    eventToContinue.EventSubType = EventSubtypes.DriverPause;
                    eventToContinue.DateTime = eTo;

                    // read to daterange end
                    currentEvents = ReadActivityEventsFromTo(id, startEvent.DateTime
                        , eTo, wrapper.Connection, wrapper.Transaction, forVehicle);

                    // With no stored activity in the span, the latest activity at or before eTo
                    // continues, and a vehicle last use or slot-1 withdrawal found there becomes
                    // DriverPause. If the last stored activity lies exactly at eTo, no
                    // continuation is needed; otherwise its subtype continues. The last element is
                    // taken before the sort below, in the database order from EventSortString.
                    if (currentEvents.Count == 0)
                    {
                        eventToContinue.EventSubType = EventActivityAt(id, eTo, wrapper.Connection,
                                wrapper.Transaction, forVehicle) ?? EventSubtypes.DriverPause;

                        // last activity before daterange end inserted a vulast before, continue activity "Other"
                        if (eventToContinue.EventSubType == EventSubtypes.VehicleLastUse
                            || eventToContinue.EventSubType == EventSubtypes.CardWithdrawalSlot1)
                            eventToContinue.EventSubType = EventSubtypes.DriverPause;
                    }
                    else if (currentEvents[currentEvents.Count - 1].DateTime == eTo)
                        eventToContinue = null;
                    else
                        eventToContinue.EventSubType = currentEvents[currentEvents.Count - 1].EventSubType;

                    // always better to have sorted events
                    currentEvents.Sort();

                    // previousDateTime prevents a second clone when several stored events share
                    // one time. Example: start Work at 08:00, eTo 12:00, stored Drive at 09:00,
                    // manual Pause at 10:00 and Pause at 11:00. The manual event is queued for
                    // deletion, Work clones are added at 09:00 and 11:00, and Pause continues at
                    // 12:00.
                    DateTime previousDateTime = DateTime.MinValue;
                    foreach (var ev in currentEvents)
                    {
                        // Events at eTo end the loop; the read stops at eTo inclusive, so in
                        // ascending order nothing later remains.
                        if (ev.DateTime == eTo)
                        {
                            break;
                        }

                        if (ev.EventType == EventTypes.ManualEvent)
                            eventIdsToDelete.Add(ev.IxEvent);
                        else if (ev.DateTime != previousDateTime)
                            eventsToInsert.Add(CloneStartEventAt(ev.DateTime));
                        previousDateTime = ev.DateTime;
                    }

                    if (eventToContinue != null)
                        eventsToInsert.Add(eventToContinue);
                }


                // Manual events in the span are removed before the new ones are stored, in the
                // same transaction.
                if (eventIdsToDelete.Count() > 0) // delete manual
                    ret = Delete(eventIdsToDelete, wrapper.Connection, modifiyUserId, modifyComment, wrapper.Transaction) ? 1 : 0;
                // Everything goes through the insert path with no updates and no geo options; ret
                // ends as StoreAsync's result plus the number of queued events.
                ret = await StoreAsync(eventsToInsert, new List<Event>(), wrapper.Connection,
                    modifiyUserId, wrapper.Transaction, false, null,
                    false, false);

                wrapper.CommitAndClose();
            }

            ret += eventsToInsert.Count;

            return ret;
        }

        // event has to be inserted but mustnt have IxEvent
        internal static Event ShallowClone(Event refEvent)
        {
            // Copies the identity, reference and text members by reference, so the clone shares
            // its identity and reference objects with the source; child structures such as GNSS
            // places are not copied. IxEvent -1 leaves the clone without a database id, and the
            // insert paths assign one.
            var ret = new Event(-1, -1)
            {
                IxEvent = -1,
                ActuatorIdentity = refEvent.ActuatorIdentity,
                EventsourceIdentity = refEvent.EventsourceIdentity,
                DateTime = refEvent.DateTime,
                EventType = refEvent.EventType,
                EventSubType = refEvent.EventSubType,
                ValidationState = refEvent.ValidationState,
                Reference = refEvent.Reference,
                Value = refEvent.Value,
                Comment = refEvent.Comment
            };
            return ret;
        }

        /// <summary>
        /// Deletes all manual events of a driver between utcFrom and utcTo, both inclusive, across
        /// every actuator identification row of that driver, and stamps the modify log for the same
        /// range. Opens its own connection from the connection string and returns the total row
        /// count of the batch.
        /// </summary>
        public static int DeleteManualOfDriverFromTo(string connectionString, long driverId,
            DateTime utcFrom, DateTime utcTo, long userId)
        {
            var sql = @"
                    delete from e from t_events_base e where 
                        e.actuator_id in (select id from t_actuators_ids where actuator = @actuator) 
                        and e.etype = @etype and e.edatetime >= @from and e.edatetime <= @to;
                    update t_events_modified set modify_user = @userId where 
                        actuator_id in (select id from t_actuators_ids where actuator = @actuator) 
                        and etype = @etype and edatetime >= @from and edatetime <= @to;
                    ";

            var dss = new DssBase(connectionString);

            using var c = dss.CreateSqlCommandWrapper(sql);
            c.Command.CommandTimeout = 300;
            c.Command.Parameters.AddWithValue("@actuator", driverId);
            c.Command.Parameters.AddWithValue("@etype", (short)EventTypes.ManualEvent);
            c.Command.Parameters.AddWithValue("@from", utcFrom);
            c.Command.Parameters.AddWithValue("@to", utcTo);
            c.Command.Parameters.AddWithValue("@userid", userId);

            return c.Command.ExecuteNonQuery();
        }

        /// <summary>
        /// Vehicle counterpart of DeleteManualOfDriverFromTo; it matches the vehicle's event-source
        /// identification rows instead of actuator rows.
        /// </summary>
        public static int DeleteManualOfVehicleFromTo(string connectionString, long vehicleId,
            DateTime utcFrom, DateTime utcTo, long userId)
        {
            var sql = @"
                    delete from e from t_events_base e where 
                        e.eventsource_id in (select id from t_evntsources_ids where eventsource = @eventsource) 
                        and e.etype = @etype and e.edatetime >= @from and e.edatetime <= @to;
                     update t_events_modified set modify_user = @userId where 
                        eventsource_id in (select id from t_evntsources_ids where eventsource = @eventsource) 
                        and etype = @etype and edatetime >= @from and edatetime <= @to;
                    ";

            var dss = new DssBase(connectionString);
            using var c = dss.CreateSqlCommandWrapper(sql);
            c.Command.CommandTimeout = 300;
            c.Command.Parameters.AddWithValue("@eventsource", vehicleId);
            c.Command.Parameters.AddWithValue("@etype", (short)EventTypes.ManualEvent);
            c.Command.Parameters.AddWithValue("@from", utcFrom);
            c.Command.Parameters.AddWithValue("@to", utcTo);
            c.Command.Parameters.AddWithValue("@userid", userId);

            return c.Command.ExecuteNonQuery();
        }

        #region delete
        /// <summary>
        /// Deletes by id list in one command: child tables first, then values and comments, then
        /// base rows. An empty list returns false without touching the database; otherwise the
        /// result is true when any statement affected a row.
        /// </summary>
        private static bool Delete(IEnumerable<long> ids, SqlConnection conn, long modifiyUser, string modifyComment, IDbTransaction tran)
        {
            if (ids.Count() == 0)
                return false;

            using (var cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Transaction = (SqlTransaction)tran;

                // FillInConditionParameters adds the ids as command parameters and returns the
                // placeholder list, which is reused in every IN clause so all statements share the
                // same parameters.
                string idswhere = Util.FillInConditionParameters(cmd, ids, "ix_event");

                cmd.CommandText = @"
                    delete from t_event_gnss_places where event_id in (" + idswhere + @");
                    delete from t_event_vehicle_units_used where event_id in (" + idswhere + @");
                    delete from t_event_vu_card_iw_records where event_id in (" + idswhere + @");
                    delete from t_event_border_crossing where event_id in (" + idswhere + @");
                    delete from t_event_load_unload_operation where event_id in (" + idswhere + @");
                    delete from t_event_load_type_entry where event_id in (" + idswhere + @");

                    delete from t_event_values where event_id in (" + idswhere + @");
                    delete from t_event_comments where event_id in (" + idswhere + @");
                    delete from t_events_base where ix_event in (" + idswhere + @");
                    ";

                // A negative user id skips the modify-log update, and modifyComment is then
                // unused.
                if (modifiyUser >= 0)
                {
                    cmd.CommandText += @"
                        update [t_events_modified] set [modify_user] = @modifiy_user, modify_comment = @modify_comment where ix_event in (" + idswhere + @")
                    ";
                    cmd.Parameters.AddWithValue("@modifiy_user", modifiyUser);
                    cmd.Parameters.AddWithValue("@modify_comment", modifyComment);
                }

                cmd.CommandTimeout = 300;

                return cmd.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Deletes a possibly large set of events by id in its own transaction. The ids are
        /// bulk-copied into a session temp table with a clustered index, and the conditional batch
        /// delete matches against it. Any exception rolls back and is rethrown. The connection must
        /// be open and have no transaction already running.
        /// </summary>
        public static int BatchDelete(IEnumerable<long> eventIds, SqlConnection conn)
        {
            // Drops a #tempEventIds left by an earlier call in the same session before creating it
            // again.
            var script = @"
                if (OBJECT_ID('tempdb..#tempEventIds') IS NOT NULL)
	                DROP TABLE #tempEventIds

                CREATE TABLE #tempEventIds (
                    eventId bigint NOT NULL
                )
                CREATE CLUSTERED INDEX ix_tempEventIds ON #tempEventIds(eventId);
";

            int ret = 0;

            // The transaction is local to this method, and the commit happens only after the bulk
            // copy and every delete pass have succeeded.
            using (var tran = conn.BeginTransaction())
            {
                try
                {
                    using (var wrapper = new SqlCommandWrapper(script, conn, tran, IsolationLevel.ReadCommitted))
                    {
                        wrapper.Command.ExecuteNonQuery();
                    }

                    // The bulk copy is enlisted in the same transaction as the table creation and
                    // the deletes.
                    using (var bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, tran))
                    {
                        bulkCopy.DestinationTableName = "#tempEventIds";

                        var dt = new DataTable();
                        var colEventId = new DataColumn("eventId", typeof(long));
                        dt.Columns.Add(colEventId);

                        bulkCopy.ColumnMappings.Add("eventId", "eventId");


                        foreach (var id in eventIds)
                        {
                            var toadd = dt.NewRow();
                            toadd[colEventId] = id;
                            dt.Rows.Add(toadd);
                        }

                        bulkCopy.BulkCopyTimeout = 300;
                        bulkCopy.WriteToServer(dt);

                        bulkCopy.Close();
                    }

                    // The condition is written against alias t, which the private BatchDelete
                    // gives to t_events_base.
                    string cond = @" t.ix_event in (select eventid from #tempEventIds) ";
                    ret = BatchDelete(cond, conn, tran, progress: null);

                    tran.Commit();
                }
                catch (Exception)
                {
                    tran.Rollback();
                    throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// Deletes in chunks of step rows, under exclusive table locks and a 600000 ms lock
        /// timeout. Child rows of base rows matching condition go first, then the base rows
        /// themselves with r_events_base_event_deleted disabled around the delete. condition must
        /// refer to t_events_base as t. The result sums what BatchExecuteNonQuery reports for each
        /// table.
        /// </summary>
        private static int BatchDelete(string condition, SqlConnection conn, IDbTransaction tran, int step = 500000,
            Action<string> progress = null)
        {
            // These child tables are cleared before the base rows.
            var executing = new[]
            {
                "t_event_values", "t_event_comments", "t_event_vehicle_units_used", "t_event_gnss_places",
                "t_event_vu_card_iw_records", "t_event_border_crossing", "t_event_load_unload_operation",
                "t_event_load_type_entry"
            };
            var ret = 0;
            // Child rows are found through a join on the matching base rows, so they must be
            // deleted while those base rows still exist.
            foreach (var tab in executing)
            {
                var s1 = string.Format(
                    string.Format(@"
                SET LOCK_TIMEOUT 600000;
                delete top({0}) from v from {1} v with (TABLOCKX) inner join t_events_base t on v.event_id = t.ix_event where {2}
               ", step, tab, condition)
                );

                ret += LoaderHelpers.BatchExecuteNonQuery(s1, step, conn, tran, progress);
            }

            // With the trigger disabled, deleting base rows does not fire
            // r_events_base_event_deleted; their child rows were already removed above.
            var s = string.Format(
                string.Format(@"
                SET LOCK_TIMEOUT 600000;
                alter table t_events_base DISABLE TRIGGER r_events_base_event_deleted;
                delete top({0}) from t from t_events_base t with (TABLOCKX) where {1}
                alter table t_events_base ENABLE TRIGGER r_events_base_event_deleted
               ", step, condition)
            );

            ret += LoaderHelpers.BatchExecuteNonQuery(s, step, conn, tran, progress);
            return ret;
        }

        /// <summary>
        /// Reassigns card insertion and withdrawal events stored with the DUMMY event source, using
        /// the caller's command and its connection. First, among events of the type code written in
        /// the SQL, a DUMMY row is deleted when a twin with the same actuator, time, type and
        /// subtype but another source exists. Then the remaining DUMMY rows move to the event
        /// source whose identification is their reference's source, limited to the reference type
        /// and validation time written in the SQL. Returns the rows changed by the second step.
        /// </summary>
        public static int FixEventSourceAssignmentCardInsertWithdrawal(SqlCommand cmd)
        {
            var sql = string.Format(@"
                alter table t_events_base DISABLE TRIGGER r_events_base_event_deleted;

                declare @dummyEventsourceId bigint
                select @dummyEventsourceId = id  from t_evntsources_ids where ix_identification = 'DUMMY'

                delete 
                from t_events_base
                where ix_event in (
	                select t.ix_event from (
		                select 
			                a.ix_event, a.eventsource_id
		                FROM t_events_base a
		                INNER join t_events_base b on b.actuator_id = a.actuator_id 
					                and b.edatetime = a.edatetime 
					                and b.etype = a.etype 
					                and b.esubtype = a.esubtype 
					                and b.eventsource_id != a.eventsource_id
		                WHERE a.etype = 2 
                              and a.esubtype in ({0}, {1}, {2}, {3})
	                ) t 
	                where t.eventsource_id = @dummyEventsourceId
                )

                alter table t_events_base ENABLE TRIGGER r_events_base_event_deleted

"
                , (int)EventSubtypes.CardInsertionSlot1, (int)EventSubtypes.CardInsertionSlot2
                , (int)EventSubtypes.CardWithdrawalSlot1, (int)EventSubtypes.CardWithdrawalSlot2
                )
            ;

            // The row count of the first step is not kept.
            cmd.CommandText = sql;
            cmd.ExecuteNonQuery();

            sql = string.Format(@"
                declare @dummyEventsourceId bigint
                select @dummyEventsourceId = id  from t_evntsources_ids where ix_identification = 'DUMMY'

                update t_events_base 
                set eventsource_id = ids.id
                from t_events_base e 
                inner join t_references ref on ref.ix_reference = e.reference 
                inner join t_evntsources_ids ids on ids.ix_identification = ref.source_id 

                where e.eventsource_id = @dummyEventsourceId
                and e.esubtype in ({0}, {1}, {2}, {3})
                and ref.reftype = 6 --vehicle type
                and ref.validation_dtime >= '20210315'  --The date of the rev. that caused this bug was on 15.03.2021
"
                , (int)EventSubtypes.CardInsertionSlot1, (int)EventSubtypes.CardInsertionSlot2
                , (int)EventSubtypes.CardWithdrawalSlot1, (int)EventSubtypes.CardWithdrawalSlot2
                )
            ;

            cmd.CommandText = sql;
            return cmd.ExecuteNonQuery();
        }
        #endregion
        #region insert
        /// <summary>
        /// Row-by-row insert of new events. One id block is allocated up front, base rows go
        /// through a prepared command reused for every event, and value, comment and child rows are
        /// collected and written after all base rows, so their event ids exist.
        /// </summary>
        private static async Task<int> Insert(IEnumerable<Event> events, SqlConnection connection, SqlTransaction externTran
            , bool hasSqlServerGeometrySupport, string geoSupportDatabaseName
            , bool calculateImpreciseGeoLocationsOnSave, bool calculateDistanceToBorder
        )
        {
            var values = new List<Child>();
            var comments = new List<Child>();
            var listGnssplaces = new List<EventGnssPlaces>();
            var listVuCardInsertRecords = new List<EventVuCardIWRecord>();
            var listVehicleUnitsUsed = new List<EventVehicleUnitsUsed>();
            var listBorderCrossings = new List<EventBorderCrossing>();
            var listLoadUnloadOperations = new List<EventLoadUnloadOperation>();
            var listLoadTypeEntries = new List<EventLoadTypeEntry>();

            int ret = 0;
            // The block covers every event in the sequence, including those skipped below, so
            // unassigned ids in it go unused; events.Count() enumerates the sequence one extra
            // time.
            long ixEvent = LoaderHelpers.AllocateIds(AllocateIdTable.TEvents, events.Count(), connection, externTran);

            const string sql = @"
                insert into t_events_base (ix_event, actuator_id, edatetime, eventsource_id, etype, esubtype, validstate, reference)
                                values  (@ix_event,@actuator_id,@edatetime,@eventsource_id,@etype,@esubtype,@validstate,@reference);
                ";

            using (var sqlc = new SqlCommand(sql, connection, externTran))
            {
                sqlc.Parameters.Add("@ix_event", SqlDbType.BigInt);
                sqlc.Parameters.Add("@actuator_id", SqlDbType.Int);
                sqlc.Parameters.Add("@edatetime", SqlDbType.DateTime);
                sqlc.Parameters.Add("@eventsource_id", SqlDbType.Int);
                sqlc.Parameters.Add("@etype", SqlDbType.SmallInt);
                sqlc.Parameters.Add("@esubtype", SqlDbType.SmallInt);
                sqlc.Parameters.Add("@reference", SqlDbType.BigInt);
                sqlc.Parameters.Add("@validstate", SqlDbType.SmallInt);

                sqlc.Prepare();

                foreach (var evnt in events)
                {
                    Debug.WriteLineIf(
                        evnt.ActuatorId < 0 || evnt.EventsourceId < 0,
                        " missing parent: " + evnt?.ToString()
                    );

                    // skip dummy activity
                    if (evnt.EventType == EventTypes.CardEvent && evnt.IsInsertedActivity
                                                               && evnt.EventsourceIdentity.IsThisDummy())
                        continue;

                    // Events that are already stored are ignored here; StoreAsync updates them
                    // separately.
                    if (!evnt.IsNew())
                        continue;

                    // Ids are consecutive from the block in enumeration order; the event keeps its
                    // id, which the child structures pick up next.
                    evnt.IxEvent = ixEvent++;

                    if (!string.IsNullOrEmpty(evnt.Value))
                        values.Add(new Child { Id = evnt.IxEvent, Txt = evnt.Value });

                    if (!string.IsNullOrEmpty(evnt.Comment))
                        comments.Add(new Child { Id = evnt.IxEvent, Txt = evnt.Comment });


                    // Must run after the id is assigned, because it copies IxEvent into each child
                    // structure.
                    FillAdditionalStructuresList(evnt, listGnssplaces, listVuCardInsertRecords, listVehicleUnitsUsed
                        , listBorderCrossings, listLoadUnloadOperations, listLoadTypeEntries);

                    // Parameters are set by position, in the order they were added above, which
                    // differs from the column order in the SQL text.
                    sqlc.Parameters[0].Value = evnt.IxEvent;
                    sqlc.Parameters[1].Value = evnt.ActuatorId;
                    sqlc.Parameters[2].Value = evnt.DateTime;
                    sqlc.Parameters[3].Value = evnt.EventsourceId;
                    sqlc.Parameters[4].Value = evnt.EventType;
                    sqlc.Parameters[5].Value = evnt.EventSubType;
                    sqlc.Parameters[6].Value = evnt.ReferenceId;
                    sqlc.Parameters[7].Value = evnt.ValidationState;

                    ret = await sqlc.ExecuteNonQueryAsync();
                }
            }

            //should be better to check existance, but it was eating performance
            //insert other values
            if (values.Count > 0)
                InsertValues(values, connection, externTran);

            if (comments.Count > 0)
                InsertComments(comments, connection, externTran);

            //insert gnss places
            await InsertGnssPlaces(listGnssplaces, true, connection, externTran, hasSqlServerGeometrySupport,
                geoSupportDatabaseName, calculateImpreciseGeoLocationsOnSave, calculateDistanceToBorder);

            //insert vehicle units used on this card
            await InsertVehicleUnitsUsed(listVehicleUnitsUsed, connection, externTran);

            //insert vu card insert records 
            await InsertVuCardInsertRecords(listVuCardInsertRecords, connection, externTran);

            //insert border crossings
            await InsertBorderCrossings(listBorderCrossings, connection, externTran);

            //insert LoadUnloadOperations 
            await InsertLoadUnloadOperations(listLoadUnloadOperations, connection, externTran);

            //insert LoadTypeEntries 
            await InsertLoadTypeEntries(listLoadTypeEntries, connection, externTran);

            return ret;
        }

        /// <summary>
        /// Stamps each present child structure with the event's new id and adds it to its list;
        /// null children are skipped. The child objects are shared, so the event's own children
        /// carry the id too.
        /// </summary>
        private static void FillAdditionalStructuresList(Event ev
            , List<EventGnssPlaces> listGnssplaces, List<EventVuCardIWRecord> listVuCardInsertRecords
            , List<EventVehicleUnitsUsed> listVehicleUnitsUsed, List<EventBorderCrossing> listBorderCrossings
            , List<EventLoadUnloadOperation> listLoadUnloadOperations, List<EventLoadTypeEntry> listLoadTypeEntries
        )
        {
            if (ev.GnssPlaces != null)
            {
                ev.GnssPlaces.EventId = ev.IxEvent;
                listGnssplaces.Add(ev.GnssPlaces);
            }

            if (ev.VuCardIWRecord != null)
            {
                ev.VuCardIWRecord.EventId = ev.IxEvent;
                listVuCardInsertRecords.Add(ev.VuCardIWRecord);
            }

            if (ev.VehicleUnitsUsed != null)
            {
                ev.VehicleUnitsUsed.EventId = ev.IxEvent;
                listVehicleUnitsUsed.Add(ev.VehicleUnitsUsed);
            }

            if (ev.BorderCrossing != null)
            {
                ev.BorderCrossing.EventId = ev.IxEvent;
                listBorderCrossings.Add(ev.BorderCrossing);
            }

            if (ev.LoadUnloadOperation != null)
            {
                ev.LoadUnloadOperation.EventId = ev.IxEvent;
                listLoadUnloadOperations.Add(ev.LoadUnloadOperation);
            }

            if (ev.LoadTypeEntry != null)
            {
                ev.LoadTypeEntry.EventId = ev.IxEvent;
                listLoadTypeEntries.Add(ev.LoadTypeEntry);
            }
        }

        /// <summary>
        /// Bulk variant: one id block, base rows staged in #EventsBaseTemp with SqlBulkCopy, then
        /// copied into t_events_base with a single INSERT ... SELECT, then values, comments and
        /// child rows as in Insert.
        /// </summary>
        private static async Task<int> BulkInsert(IEnumerable<Event> events, SqlConnection connection, SqlTransaction externTran
            , bool hasSqlServerGeometrySupport, string geoSupportDatabaseName
            , bool calculateImpreciseGeoLocationsOnSave, bool calculateDistanceToBorder, bool configureAwaitFlag = true)
        {
            int ret = 0;
            var values = new List<Child>();
            var comments = new List<Child>();
            var listGnssplaces = new List<EventGnssPlaces>();
            var listVuCardInsertRecords = new List<EventVuCardIWRecord>();
            var listVehicleUnitsUsed = new List<EventVehicleUnitsUsed>();
            var listBorderCrossings = new List<EventBorderCrossing>();
            var listLoadUnloadOperations = new List<EventLoadUnloadOperation>();
            var listLoadTypeEntries = new List<EventLoadTypeEntry>();

            var initialEventId = LoaderHelpers.AllocateIds(AllocateIdTable.TEvents, events.Count(), connection, externTran);
            // The staging table is recreated on every call, so rows from an earlier bulk insert in
            // the same session cannot be copied twice.
            var tempEventsTableName = CreateEventsTempTable(connection, externTran);

            using (var bulkCopy = GetSqlBulkCopyEventsBase(connection, externTran, tempEventsTableName))
            {
                await ExecuteBulkCopyEvents(events, values, comments, listGnssplaces, listVuCardInsertRecords, listVehicleUnitsUsed, listBorderCrossings, listLoadUnloadOperations, listLoadTypeEntries, initialEventId, bulkCopy).ConfigureAwait(configureAwaitFlag);
            }

            // A single statement moves the staged rows into t_events_base within the caller's
            // transaction, so all base rows are in place before any child rows are inserted.
            await CopyEventsToFinalTable(tempEventsTableName, connection, externTran, configureAwaitFlag)
                .ConfigureAwait(configureAwaitFlag);

            //insert other values
            if (values.Count > 0)
                InsertValues(values, connection, externTran);

            if (comments.Count > 0)
                InsertComments(comments, connection, externTran);

            //insert gnss places
            await InsertGnssPlaces(listGnssplaces, true, connection, externTran, hasSqlServerGeometrySupport,
                geoSupportDatabaseName, calculateImpreciseGeoLocationsOnSave, calculateDistanceToBorder)
                .ConfigureAwait(configureAwaitFlag);

            //insert vehicle units used on this card
            await InsertVehicleUnitsUsed(listVehicleUnitsUsed, connection, externTran).ConfigureAwait(configureAwaitFlag);

            //insert vu card insert records 
            await InsertVuCardInsertRecords(listVuCardInsertRecords, connection, externTran).ConfigureAwait(configureAwaitFlag);

            //insert border crossings
            await InsertBorderCrossings(listBorderCrossings, connection, externTran).ConfigureAwait(configureAwaitFlag);

            //insert LoadUnloadOperations 
            await InsertLoadUnloadOperations(listLoadUnloadOperations, connection, externTran).ConfigureAwait(configureAwaitFlag);

            //insert LoadTypeEntries 
            await InsertLoadTypeEntries(listLoadTypeEntries, connection, externTran).ConfigureAwait(configureAwaitFlag);

            return ret;
        }

        /// <summary>
        /// Applies the same skip rules and id assignment as the row-by-row Insert, but fills a
        /// DataTable instead of running commands, then writes it to the staging table in one
        /// WriteToServerAsync call bounded by a 300-second timeout.
        /// </summary>
        private static async Task ExecuteBulkCopyEvents(IEnumerable<Event> events, List<Child> values, List<Child> comments, List<EventGnssPlaces> listGnssplaces, List<EventVuCardIWRecord> listVuCardInsertRecords, List<EventVehicleUnitsUsed> listVehicleUnitsUsed, List<EventBorderCrossing> listBorderCrossings, List<EventLoadUnloadOperation> listLoadUnloadOperations, List<EventLoadTypeEntry> listLoadTypeEntries, long ixEvent, SqlBulkCopy bulkCopy)
        {
            DataTable dtInsertRows = MakeInsertEventsDataTable();

            foreach (var evnt in events)
            {
                // skip dummy activity
                if (evnt.EventType == EventTypes.CardEvent && evnt.IsInsertedActivity
                                                           && evnt.EventsourceIdentity.IsThisDummy())
                    continue;

                if (!evnt.IsNew())
                    continue;

                evnt.IxEvent = ixEvent++;

                if (!string.IsNullOrEmpty(evnt.Value))
                    values.Add(new Child { Id = evnt.IxEvent, Txt = evnt.Value });

                if (!string.IsNullOrEmpty(evnt.Comment))
                    comments.Add(new Child { Id = evnt.IxEvent, Txt = evnt.Comment });

                FillAdditionalStructuresList(evnt, listGnssplaces, listVuCardInsertRecords, listVehicleUnitsUsed
                    , listBorderCrossings, listLoadUnloadOperations, listLoadTypeEntries);

                DataRow newRow = dtInsertRows.NewRow();
                newRow["ix_event"] = evnt.IxEvent;
                newRow["actuator_id"] = evnt.ActuatorId;
                newRow["edatetime"] = evnt.DateTime;
                newRow["eventsource_id"] = evnt.EventsourceId;
                newRow["etype"] = evnt.EventType;
                newRow["esubtype"] = evnt.EventSubType;
                newRow["validstate"] = evnt.ValidationState;
                newRow["reference"] = evnt.ReferenceId;
                dtInsertRows.Rows.Add(newRow);
            }

            // Set a timeout value if you anticipate a long-running
            // bulk insert operation.
            bulkCopy.BulkCopyTimeout = 300;
            await bulkCopy.WriteToServerAsync(dtInsertRows);
            bulkCopy.Close();
        }

        /// <summary>
        /// Moves the staged rows into t_events_base; the staging table name is concatenated into
        /// the SQL and comes from CreateEventsTempTable.
        /// </summary>
        private static async Task CopyEventsToFinalTable(string tempEventsTableName, SqlConnection conn, SqlTransaction tran, bool configureAwaitFlag = true)
        {
            var sql = @"
                insert into t_events_base (ix_event, actuator_id, edatetime, eventsource_id, etype, esubtype, validstate, reference)
                select ix_event, actuator_id, edatetime, eventsource_id, etype, esubtype, validstate, reference
                from " + tempEventsTableName + @"
                ";

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                await sqlc.ExecuteNonQueryAsync().ConfigureAwait(configureAwaitFlag);
            }

        }

        /// <summary>
        /// CheckConstraints makes the copy enforce constraints on the destination, and TableLock
        /// takes a bulk-update lock for its duration; columns are mapped by identical names.
        /// </summary>
        private static SqlBulkCopy GetSqlBulkCopyEventsBase(SqlConnection conn, SqlTransaction tran, string destinationTableName)
        {
            var bulkCopyEvents = new SqlBulkCopy(conn, SqlBulkCopyOptions.CheckConstraints | SqlBulkCopyOptions.TableLock, tran)
            {
                DestinationTableName = destinationTableName
            };

            bulkCopyEvents.ColumnMappings.Add("ix_event", "ix_event");
            bulkCopyEvents.ColumnMappings.Add("actuator_id", "actuator_id");
            bulkCopyEvents.ColumnMappings.Add("edatetime", "edatetime");
            bulkCopyEvents.ColumnMappings.Add("eventsource_id", "eventsource_id");
            bulkCopyEvents.ColumnMappings.Add("etype", "etype");
            bulkCopyEvents.ColumnMappings.Add("esubtype", "esubtype");
            bulkCopyEvents.ColumnMappings.Add("validstate", "validstate");
            bulkCopyEvents.ColumnMappings.Add("reference", "reference");
            return bulkCopyEvents;
        }

        /// <summary>
        /// OBJECT_ID finds a #-table only with the tempdb.. prefix, hence checkName, while the DROP
        /// names #EventsBaseTemp directly. The column types match MakeInsertEventsDataTable and the
        /// copy into t_events_base.
        /// </summary>
        private static string CreateEventsTempTable(SqlConnection conn, SqlTransaction tran)
        {
            var tableName = EventsTempTable;
            var checkName = EventsTempTable;
            if (EventsTempTable.StartsWith("#"))
                checkName = $"tempdb..{EventsTempTable}";

            var sql = @"
                if OBJECT_ID('" + checkName + @"') is not null
                    DROP TABLE #EventsBaseTemp;

                CREATE TABLE " + tableName + @" (
	                [ix_event] [bigint] NOT NULL,
	                [actuator_id] [int] NOT NULL,
	                [edatetime] [datetime] NOT NULL,
	                [eventsource_id] [int] NOT NULL,
	                [etype] [smallint] NOT NULL,
	                [esubtype] [smallint] NOT NULL,
	                [validstate] [smallint] NOT NULL,
	                [reference] [bigint] NOT NULL)
                ";

            using (var cmd = new SqlCommand(sql, conn, tran))
            {
                cmd.ExecuteNonQuery();
            }

            return tableName;
        }

        /// <summary>
        /// Column names and CLR types must line up with the bulk-copy mappings and the staging
        /// table: long for bigint, int for int, short for smallint.
        /// </summary>
        private static DataTable MakeInsertEventsDataTable()
        {
            var dtInsertRows = new DataTable();
            dtInsertRows.Columns.Add(new DataColumn("ix_event", typeof(long)));
            dtInsertRows.Columns.Add(new DataColumn("actuator_id", typeof(int)));
            dtInsertRows.Columns.Add(new DataColumn("edatetime", typeof(DateTime)));
            dtInsertRows.Columns.Add(new DataColumn("eventsource_id", typeof(int)));
            dtInsertRows.Columns.Add(new DataColumn("etype", typeof(short)));
            dtInsertRows.Columns.Add(new DataColumn("esubtype", typeof(short)));
            dtInsertRows.Columns.Add(new DataColumn("validstate", typeof(short)));
            dtInsertRows.Columns.Add(new DataColumn("reference", typeof(long)));
            return dtInsertRows;
        }

        private static async Task InsertVuCardInsertRecords(List<EventVuCardIWRecord> list, SqlConnection conn, SqlTransaction tran)
        {
            await EventVuCardIWRecordsLoader.Save(list, conn, tran);
        }

        private static async Task InsertGnssPlaces(List<EventGnssPlaces> list, bool updateGeoInfo, SqlConnection conn, SqlTransaction tran
            , bool hasSqlServerGeometrySupport, string geoSupportDatabaseName
            , bool calculateImpreciseGeoLocationsOnSave, bool calculateDistanceToBorder)
        {
            await EventGnssPlacesLoader.Save(list, updateGeoInfo, conn, tran, hasSqlServerGeometrySupport,
                geoSupportDatabaseName, calculateImpreciseGeoLocationsOnSave, calculateDistanceToBorder);
        }

        private static async Task InsertVehicleUnitsUsed(List<EventVehicleUnitsUsed> list, SqlConnection conn, SqlTransaction tran)
        {
            await EventVehicleUnitsUsedLoader.Save(list, conn, tran);
        }

        private static async Task InsertBorderCrossings(List<EventBorderCrossing> list, SqlConnection conn, SqlTransaction tran)
        {
            await EventBorderCrossingLoader.Save(list, conn, tran);
        }

        private static async Task InsertLoadUnloadOperations(List<EventLoadUnloadOperation> list, SqlConnection conn, SqlTransaction tran)
        {
            await EventLoadUnloadOperationLoader.Save(list, conn, tran);
        }

        private static async Task InsertLoadTypeEntries(List<EventLoadTypeEntry> list, SqlConnection conn, SqlTransaction tran)
        {
            await EventLoadTypeEntryLoader.Save(list, conn, tran);
        }

        /// <summary>
        /// Inserts value rows through one prepared command; the existence check skips any id whose
        /// base row is missing instead of failing on it. Text is sent as nvarchar(max), which is
        /// what size -1 means.
        /// </summary>
        private static void InsertValues(List<Child> values, SqlConnection conn, SqlTransaction tran)
        {
            const string sql = @"
                    if exists(select 1 from t_events_base where ix_event = @ix_event)
                        insert into t_event_values (event_id, [value]) values (@ix_event, @value);
                ";
            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.Add("@ix_event", SqlDbType.BigInt);
                sqlc.Parameters.Add("@value", SqlDbType.NVarChar, -1);
                sqlc.Prepare();

                foreach (var c in values)
                {
                    sqlc.Parameters[0].Value = c.Id;
                    sqlc.Parameters[1].Value = c.Txt;
                    sqlc.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Same pattern as InsertValues, applied to t_event_comments.
        /// </summary>
        private static void InsertComments(List<Child> values, SqlConnection conn, SqlTransaction tran)
        {
            const string sql = @"
                    if exists(select 1 from t_events_base where ix_event = @ix_event)
                        insert into t_event_comments (event_id, comment) values (@ix_event, @comment);
                ";
            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.Add("@ix_event", SqlDbType.BigInt);
                sqlc.Parameters.Add("@comment", SqlDbType.NVarChar, -1);
                sqlc.Prepare();

                foreach (var c in values)
                {
                    sqlc.Parameters[0].Value = c.Id;
                    sqlc.Parameters[1].Value = c.Txt;
                    sqlc.ExecuteNonQuery();
                }
            }
        }


        /// <summary>
        /// stores the event along with its value and comment
        /// </summary>
        /// <param name="e"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        private static async Task<bool> Insert(Event e, SqlConnection conn, SqlTransaction tran)
        {
            // InsertOrUpdateAsync assigns the id before calling this method, so a negative id
            // means no id was allocated, and the event is not inserted.
            if (e.IxEvent < 0)
                return false;

            string sql = "";

            sql += @"
                insert into t_events_base (ix_event, actuator_id, edatetime, eventsource_id, etype, esubtype, validstate, reference)
                                values  (@ix_event,@actuator_id,@edatetime,@eventsource_id,@etype,@esubtype,@validstate,@reference);
                ";

            // The value and comment inserts are appended only for non-empty text, the same check
            // AddValues uses before adding @value and @comment; their guards let them run only if
            // the base insert took effect.
            if (!string.IsNullOrEmpty(e.Value))
                sql +=
                    "\r\n                if exists (select 1 from t_events_base where ix_event = @ix_event)\r\n                    insert into t_event_values (event_id, value) values (@ix_event, @value);\r\n                ";
            if (!string.IsNullOrEmpty(e.Comment))
                sql +=
                    "\r\n                if exists (select 1 from t_events_base where ix_event = @ix_event)\r\n                    insert into t_event_comments (event_id, comment) values (@ix_event, @comment);\r\n                ";

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                AddValues(e, sqlc);
                // IsNotNull records success as any affected row across the batch.
                e.IsNotNull = await sqlc.ExecuteNonQueryAsync() > 0;
            }

            // Each child loader is called with the event's child object, even when that object is
            // null.
            await EventGnssPlacesLoader.Insert(e.GnssPlaces, conn, tran);
            await EventVehicleUnitsUsedLoader.Insert(e.VehicleUnitsUsed, conn, tran);
            await EventVuCardIWRecordsLoader.Insert(e.VuCardIWRecord, conn, tran);
            await EventBorderCrossingLoader.Insert(e.BorderCrossing, conn, tran);
            await EventLoadUnloadOperationLoader.Insert(e.LoadUnloadOperation, conn, tran);
            await EventLoadTypeEntryLoader.Insert(e.LoadTypeEntry, conn, tran);

            return e.IsNotNull;
        }
        #endregion
        #region retrieving
        /// <summary>
        /// gets event and gnss from db
        /// </summary>
        /// <param name="id"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        private static Event Retrieve(long ixEvent, SqlConnection conn, SqlTransaction tran)
        {
            // A negative id, or an id with no row, gives a placeholder event with ids of -1
            // instead of null.
            if (ixEvent < 0)
                return Event.CreateDeep(-1, -1, -1);

            // 1970 and 2100 are the sentinels at which Retrieve adds no date parameters; the id is
            // a long, so the condition text is numeric.
            var ret = Retrieve(@"where ix_event = " + ixEvent.ToString(), new DateTime(1970, 1, 1), new DateTime(2100, 1, 1), conn, tran);

            if (ret.Count < 1)
                return Event.CreateDeep(-1, -1, -1);
            //else
            return ret[0];
        }

        //most stressed method, use specific execution plans
        private static EventSubtypes? EventActivityAt(long id, DateTime atDate, SqlConnection conn, SqlTransaction tran, bool forVehicle)
        {
            // Returns the subtype of the latest event of the driver or vehicle at or before atDate
            // that is an activity (DriverPause through MaxActivity), a slot-1 card withdrawal or a
            // vehicle last use. EventSortString(true) puts the latest time first, and the type and
            // subtype ranking decides among equal times. When nothing matches, DriverPause is the
            // fallback given to Def.
            string addcond;
            if (forVehicle)
                addcond = @" where eventsource_id in  (select id from t_evntsources_ids where eventsource = @id)";
            else
                addcond = @" where actuator_id in  (select id from t_actuators_ids where actuator = @id)";

            string sql = @" 
                select top(1) esubtype from t_events_base
                " + addcond + @"
                and edatetime <= @edatetime
                and((esubtype >= @minsubtype and esubtype <= @maxsubtype)
                        or esubtype = @CardWithdrawalSlot1 or esubtype = @VehicleLastUse)";

            sql = sql + EventSortString(true);

            var maxSubtype = (int)EventSubtypes.MaxActivity;
            if (forVehicle)
                maxSubtype = (int)EventSubtypes.MaxActivity;
            using (var cmd = new SqlCommand(sql, conn, tran))
            {
                cmd.CommandTimeout = 600;
                cmd.Parameters.AddWithValue("@id", id);
                cmd.Parameters.AddWithValue("@edatetime", atDate);
                cmd.Parameters.AddWithValue("@minsubtype", (int)EventSubtypes.DriverPause);
                cmd.Parameters.AddWithValue("@maxsubtype", maxSubtype);
                cmd.Parameters.AddWithValue("@CardWithdrawalSlot1", (int)EventSubtypes.CardWithdrawalSlot1);
                cmd.Parameters.AddWithValue("@VehicleLastUse", (int)EventSubtypes.VehicleLastUse);
                return (EventSubtypes)cmd.ExecuteScalar().Def((short)EventSubtypes.DriverPause);
            }
        }

        /// <summary>
        /// reads the activity events of a driver or a vehicle in the given date range
        /// </summary>
        /// <param name="id"></param>
        /// <param name="eFrom"></param>
        /// <param name="eTo"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        /// <param name="forVehicle"></param>
        /// <returns></returns>
        private static List<Event> ReadActivityEventsFromTo(long id, DateTime eFrom, DateTime eTo, SqlConnection conn
            , IDbTransaction tran, bool forVehicle)
        {
            // Reads the activities (DriverPause through MaxActivity) of a driver's actuator rows
            // or a vehicle's event-source rows, with both date bounds inclusive, in
            // EventSortString order; a negative id returns an empty list without running a query.
            if (id < 0)
                return new List<Event>();

            string addcond;
            if (forVehicle)
                addcond = @" where eventsource_id in  (select id from t_evntsources_ids where eventsource = @id)";
            else
                addcond = @" where actuator_id in  (select id from t_actuators_ids where actuator = @id)";

            addcond += $@" and esubtype >= {(int)EventSubtypes.DriverPause} and esubtype <= {(int)EventSubtypes.MaxActivity}";
            // Date conditions are added only inside the 1970–2100 sentinels, the same checks
            // Retrieve uses to add @efrom and @eto, so placeholders and parameters always agree.
            if (eFrom > new DateTime(1970, 1, 1))
                addcond += @" and edatetime >= @efrom";
            if (eTo < new DateTime(2100, 1, 1))
                addcond += @" and edatetime <= @eto ";

            addcond += EventSortString();
            // Retrieve binds @id from its id argument; a count of -1 means no top() limit.
            return Retrieve(addcond, eFrom, eTo, id, -1, conn, (SqlTransaction)tran);
        }
        #endregion

        #region read events of vehicle/eventsource by dates
        /// <summary>
        /// read events, driver and/or vehicle can be null
        /// </summary>
        /// <param name="driverId">null or driver's id</param>
        /// <param name="vehicleId">null or vehicle's id</param>
        /// <param name="etypes">an array of eventtypes, null or empty query will take into account all event types</param>
        /// <param name="esubtypes">an array of eventsubtypes, null or empty query will take into account all event subtypes</param>
        /// <param name="eFrom">event's from date</param>
        /// <param name="eTo">even't end date</param>
        /// <param name="conn">the connection</param>
        /// <param name="tran">open transaction, can be null</param>
        /// <param name="listToAddTo">items will get appended to this list, new instance is retruelled if null is passed</param>
        /// <returns></returns>
        public static List<Event> ReadEvents(long? driverId, long? vehicleId, EventTypes[] etypes
            , EventSubtypes[] esubtypes, DateTime? eFrom, DateTime? eTo
            , SqlConnection conn, IDbTransaction tran, IList<Event> listToAddTo = null)
        {
            // Ids and type codes are written into the SQL text as numbers, and only the dates are
            // parameters. Unlike ReadActivityEventsFromTo, eTo is exclusive here and the order is
            // by time only.
            var cond = new StringBuilder();
            cond.Append(" where 1 = 1 ");

            if (vehicleId.HasValue)
                cond.AppendLine($" AND eventsource_id in (select id from t_evntsources_ids where eventsource = {vehicleId.Value}) ");

            if (driverId.HasValue)
                cond.AppendLine($" AND actuator_id in (select id from t_actuators_ids where actuator = {driverId.Value}) ");

            // A null or empty type array adds no filter, so all types are read; the subtype array
            // below works the same way.
            if (etypes?.Length > 0)
                cond.AppendLine(" and etype in (" + string.Join(",", etypes.Cast<ushort>()) + ")");

            if (esubtypes?.Length > 0)
                cond.AppendLine(" and esubtype in (" + string.Join(",", esubtypes.Cast<ushort>()) + ")");

            if (eFrom.HasValue && eFrom.Value > new DateTime(1970, 1, 1))
                cond.AppendLine(" and edatetime >= @efrom");

            if (eTo.HasValue && eTo.Value < new DateTime(2100, 1, 1))
                cond.AppendLine(" and edatetime < @eto ");

            cond.AppendLine(" order by edatetime ");

            // Rows are appended to listToAddTo when one is given; Retrieve decides which list
            // instance is returned.
            return Retrieve(cond.ToString(), eFrom, eTo, conn, (SqlTransaction)tran, listToAddTo);
        }

        public static List<Event> ReadEventsOfVehicle(long ix_vehicle, EventTypes etype
            , EventSubtypes esubtype, SqlConnection conn, IDbTransaction tran)
        {
            // The 1970 and 2100 defaults are the no-filter sentinels, so all dates are read.
            return ReadEventsOfVehicle(ix_vehicle, etype, esubtype
                , new DateTime(1970, 1, 1), new DateTime(2100, 1, 1), conn, tran);
        }


        public static List<Event> ReadEventsOfVehicle(long ix_vehicle, EventTypes etype
            , EventSubtypes[] esubtypes, SqlConnection conn, IDbTransaction tran)
        {
            return ReadEventsOfVehicle(ix_vehicle, etype, esubtypes
                , new DateTime(1970, 1, 1), new DateTime(2100, 1, 1), conn, tran);
        }

        public static List<Event> ReadEventsOfVehicle(long ix_vehicle, EventTypes etype
            , EventSubtypes[] esubtypes, DateTime eFrom, DateTime eTo
            , SqlConnection conn, IDbTransaction tran)
        {
            // The vehicle id is concatenated as a number. EventTypes.Undefined and an empty
            // subtype array mean no type or subtype filter; subtypes a, b and c become "and
            // esubtype in (a,b,c) ".
            string cond
                = @" where eventsource_id in (select id from t_evntsources_ids where eventsource = " + ix_vehicle.ToString() + ") ";
            if (etype != EventTypes.Undefined)
                cond += @" and etype = " + ((short)etype).ToString();
            if (esubtypes.Length == 1)
                cond += @" and esubtype = " + ((short)esubtypes[0]).ToString();
            else if (esubtypes.Count() > 1)
            {
                cond += @" and esubtype in (" + ((short)esubtypes[0]).ToString();
                for (int i = 1; i < esubtypes.Length; i++)
                    cond += "," + ((short)esubtypes[i]).ToString();
                cond += ") ";
            }

            if (eFrom > new DateTime(1970, 1, 1))
                cond += @" and edatetime >= @efrom";
            if (eTo < new DateTime(2100, 1, 1))
                cond += @" and edatetime < @eto ";

            cond += @" order by edatetime 
                , case etype when 2 then 0 when 6 then 2 else 1 end  
                , esubtype  desc, etype";
            //set order by means that manuals are given higher priority then CardEvents and VU events
            //and so are the power interrupts (monitor speed second event driver performance events are not important)
            //does not apply for same time dss events
            return Retrieve(cond, eFrom, eTo, conn, (SqlTransaction)tran);
        }

        /// <summary>
        /// Single-subtype form of the array overload, where EventSubtypes.Unknown means no subtype
        /// filter; results are sorted by EventSortString.
        /// </summary>
        private static List<Event> ReadEventsOfVehicle(long ix_vehicle, EventTypes etype
            , EventSubtypes esubtype, DateTime eFrom, DateTime eTo
            , SqlConnection conn, IDbTransaction tran)
        {
            string cond
                = @" where eventsource_id in (select id from t_evntsources_ids where eventsource = " + ix_vehicle.ToString() + ") ";
            if (etype != EventTypes.Undefined)
                cond += @" and etype = " + ((short)etype).ToString();
            if (esubtype != EventSubtypes.Unknown)
                cond += @" and esubtype = " + ((short)esubtype).ToString();
            if (eFrom > new DateTime(1970, 1, 1))
                cond += @" and edatetime >= @efrom";
            if (eTo < new DateTime(2100, 1, 1))
                cond += @" and edatetime < @eto ";

            cond += EventSortString();
            return Retrieve(cond, eFrom, eTo, conn, (SqlTransaction)tran);
        }


        /// <summary>
        /// reads events of an eventsource by date
        /// </summary>
        /// <param name="eventsourceId"></param>
        /// <param name="eFrom"></param>
        /// <param name="eTo"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        private static List<Event> ReadEventsOfEventsourceId(long eventsourceId
            , DateTime eFrom, DateTime eTo
            , SqlConnection conn, IDbTransaction tran)
        {
            // Filters on the raw eventsource_id of an identification row, not on the vehicle id
            // through t_evntsources_ids as ReadEventsOfVehicle does; negative ids return an empty
            // list.
            if (eventsourceId < 0)
                return new List<Event>();

            string cond
                = @" where eventsource_id = " + eventsourceId.ToString();

            if (eFrom > new DateTime(1970, 1, 1))
                cond += @" and edatetime >= @efrom";
            if (eTo < new DateTime(2100, 1, 1))
                cond += @" and edatetime < @eto ";

            cond += EventSortString();
            return Retrieve(cond, eFrom, eTo, conn, (SqlTransaction)tran);
        }
        #endregion

        #region general, specific retrieve by default
        private static List<Event> Retrieve(string cond, DateTime? dateFrom, DateTime? dateTo, SqlConnection conn, SqlTransaction tran
            , IList<Event> listToAddTo = null)
        {
            return Retrieve(cond, dateFrom, dateTo, -1, -1, conn, tran, listToAddTo);
        }

        /// <summary>
        /// reads multiple additional toables, not optimal, use for recalculation path only
        /// </summary>
        /// <param name="cond"></param>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <param name="id"></param>
        /// <param name="count"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        /// <param name="listToAddTo">if not null, rows will be read (appended) to listToAddTo parameter</param>
        /// <returns></returns>
        private static List<Event> Retrieve(string cond, DateTime? dateFrom, DateTime? dateTo, long id, int count
            , SqlConnection conn, SqlTransaction tran, IList<Event> listToAddTo = null)
        {
            // A positive count limits the result to the first count rows in cond's ordering.
            string tops = "";
            if (count > 0)
                tops = string.Format(" top({0})", count);

            // cond is appended verbatim and supplies the where clause and the order by; it may
            // refer to @efrom, @eto and @id, which are bound below only under matching conditions.
            // Every child table is left-joined, so the columns each loader in Create reads are
            // present even when the event has no such child.
            string sql = string.Format(@"
                select " + tops + @"
	                ix_event
                    , actuator_id
                    , edatetime
                    , eventsource_id
                    , etype
                    , esubtype 
                    , validstate
                    , reference
	                , cast(stamp as bigint) as stamp
                    , value
                    , comment
            
                    , gnss.*
                    , vehicleUnitsUsed.*
                    , cardinsertrec.*
                    , borderCrossing.*
                    , loadUnloadOperation.*
                    , loadTypeEntry.*
                from t_events_base 
                left outer join t_event_values v on v.event_id = ix_event
                left outer join t_event_comments c on c.event_id = ix_event

                left join t_event_gnss_places gnss on gnss.event_id = ix_event
                left join t_event_vu_card_iw_records cardinsertrec on cardinsertrec.event_id = ix_event
                left join t_event_vehicle_units_used vehicleUnitsUsed on vehicleUnitsUsed.event_id = ix_event
                left join t_event_border_crossing borderCrossing on borderCrossing.event_id = ix_event
                left join t_event_load_unload_operation loadUnloadOperation on loadUnloadOperation.event_id = ix_event
                left join t_event_load_type_entry loadTypeEntry on loadTypeEntry.event_id = ix_event
                " + cond + @"
                ");

            // Rows are appended after any items already in listToAddTo.
            IList<Event> ret = listToAddTo ?? new List<Event>();

            using (var cmd = new SqlCommand(sql, conn, tran))
            {
                cmd.CommandTimeout = 300;
                // These checks must match the ones callers use when writing @efrom and @eto into
                // cond: a placeholder without its parameter fails at execution, while an unused
                // parameter is ignored.
                if (dateFrom.HasValue && dateFrom.Value > new DateTime(1970, 1, 1))
                    cmd.Parameters.AddWithValue("@efrom", dateFrom.Value);
                if (dateTo.HasValue && dateTo.Value < new DateTime(2100, 1, 1))
                    cmd.Parameters.AddWithValue("@eto", dateTo.Value);
                // @id is added for any id of zero or more; with -1 it is left out, so cond must
                // not refer to it.
                if (id > -1)
                {
                    cmd.Parameters.AddWithValue("@id", id);
                }

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Event e = Create(reader);
                        ret.Add(e);
                    }
                }
            }

            // When listToAddTo is a List<Event>, or null so that a new list was created, that same
            // instance is returned; any other IList has the rows appended and a separate List copy
            // is returned.
            return ret is List<Event> ? ret as List<Event> : ret.ToList();
        }
        #endregion

        #region helpers
        private static void AddValues(Event e, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@ix_event", e.IxEvent);
            sqlc.Parameters.AddWithValue("@actuator_id", e.ActuatorId);
            sqlc.Parameters.AddWithValue("@edatetime", e.DateTime);
            sqlc.Parameters.AddWithValue("@eventsource_id", e.EventsourceId);
            sqlc.Parameters.AddWithValue("@etype", (short)e.EventType);
            sqlc.Parameters.AddWithValue("@esubtype", (short)e.EventSubType);
            sqlc.Parameters.AddWithValue("@validstate", (short)e.ValidationState);
            sqlc.Parameters.AddWithValue("@reference", e.ReferenceId);
            if (!string.IsNullOrEmpty(e.Value))
                sqlc.Parameters.AddWithValue("@value", e.Value);
            if (!string.IsNullOrEmpty(e.Comment))
                sqlc.Parameters.AddWithValue("@comment", e.Comment);
        }

        /// <summary>
        /// Builds the order-by used by most reads: time first, then VUEvent ranked 0, ManualEvent 2
        /// and every other type 1, then subtype, then type, with desc applied to every key. In
        /// ascending order, three events at one time come out as VU, then card or other, then
        /// manual.
        /// </summary>
        internal static string EventSortString(bool desc = false)
        {
            var d = "";
            if (desc)
                d = "desc";

            return string.Format(@"
                order by edatetime {0}
                , case etype when {1} then 0 when {2} then 2 else 1 end  {3}
                , esubtype  {4}, etype  {5}"
                , d, (int)EventTypes.VUEvent, (int)EventTypes.ManualEvent
                , d, d, d
            );
        }
        #endregion

        /// <summary>
        /// (subtype, time) pair of a stored NoCard event, compared with download events in
        /// RemoveNoCardCardEventsAlreadyInDB.
        /// </summary>
        private class EventTypeKey
        {
            public EventSubtypes Esubtype { get; set; }

            public DateTime Edatetime { get; set; }
        }
        #endregion
        #endregion
    }
}
