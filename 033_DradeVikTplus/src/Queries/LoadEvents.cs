using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Interfaces;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;
using Tplus.Server.DBEntities.SqlLoaders;

namespace DradeVik.Tplus.Queries
{
    /// <summary>
    /// Loads the stored events (view t_events) of a driver or a vehicle for a UTC time range into an
    /// EventsCollection, in time order. Made by DataStoreService.CreateLoadEvents with the user's
    /// time zone and UTC display setting.
    /// </summary>
    public class LoadEvents
    {
        private readonly DssBase _dss;

        public string TimeZone { get; }
        public bool ShowUtc { get; }

        internal LoadEvents(DssBase dss, string timeZone, bool showUtc)
        {
            _dss = dss;
            TimeZone = timeZone;
            ShowUtc = showUtc;
        }

        /// <summary>
        /// The events of the driver (driverId &gt; 0: the events of all its actuator identifications,
        /// i.e. its cards) or else of the vehicle (the events recorded in it) from fromUtc up to
        /// toUtc. A driver's events include the vehicle unit records of the driver (mirrored into the
        /// driver's data) unless deactivateMirroring is set; a vehicle's events include the card
        /// records made in it unless deactivateMirroring is set. With ignoreOverlappedManualEntries,
        /// a driver's manual entries on a card that another (renewal) card's events overlap are
        /// marked ignored (EventLoaderServer). DbTimestampAtLoadTime gets the database timestamp
        /// read before the events.
        /// </summary>
        public EventsCollection Load(long driverId, long vehicleId, DateTime fromUtc, DateTime toUtc, bool deactivateMirroring, bool ignoreOverlappedManualEntries)
        {
            using (SqlConnection connection = _dss.GetSqlConnection(180))
                return Load(connection, driverId, vehicleId, fromUtc, toUtc, deactivateMirroring, ignoreOverlappedManualEntries);
        }

        internal static EventsCollection Load(SqlConnection connection, long driverId, long vehicleId, DateTime fromUtc, DateTime toUtc, bool deactivateMirroring, bool ignoreOverlappedManualEntries)
        {
            string condition = driverId > 0
                ? "ai.actuator = @id" + (deactivateMirroring ? " and e.etype <> @vehicleType" : "")
                : "ei.eventsource = @id" + (deactivateMirroring ? " and e.etype = @vehicleType" : "");

            string sql = @"
                select cast(@@DBTS as bigint);

                select e.ix_event, cast(e.stamp as bigint) as stamp, e.reference, e.actuator_id, e.edatetime, e.eventsource_id,
                       e.etype, e.esubtype, e.validstate, e.evalue as value, e.comment
                from t_events e
                inner join t_actuators_ids ai on ai.id = e.actuator_id
                inner join t_evntsources_ids ei on ei.id = e.eventsource_id
                where " + condition + @" and e.edatetime >= @from and e.edatetime < @to
                order by e.edatetime, e.ix_event";

            var events = new EventsCollection();
            using (var command = new SqlCommand(sql, connection))
            {
                command.CommandTimeout = 180;
                command.Parameters.AddWithValue("@id", driverId > 0 ? driverId : vehicleId);
                command.Parameters.AddWithValue("@vehicleType", (short)EventTypes.Vehicle);
                command.Parameters.Add("@from", SqlDbType.DateTime).Value = fromUtc;
                command.Parameters.Add("@to", SqlDbType.DateTime).Value = toUtc;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                        events.DbTimestampAtLoadTime = reader.GetInt64(0);
                    reader.NextResult();
                    while (reader.Read())
                        events.Add(Create(reader));
                }
                if (ignoreOverlappedManualEntries && driverId > 0 && events.Count > 0)
                {
                    var identifications = ActuatorsIdentificationsLoaderServer.GetByIdList(events.Select(e => e.ActuatorId).Distinct().ToList(), connection, null)
                        .ToDictionary(ai => ai.Id);
                    EventLoaderServer.IgnoreOverlappedManualEntriesFromDifferentCards(events.Cast<IDriverEvent>().ToList(), identifications, connection, null);
                }
            }
            events._fromDate = fromUtc;
            events._toDate = toUtc;
            return events;
        }

        /// <summary>
        /// The driver's events from from up to to, given in the user's time (TimeZone; as they
        /// are with ShowUtc), see Load.
        /// </summary>
        public EventsCollection LoadDriver(long driverId, DateTime from, DateTime to, bool deactivateMirroring, bool ignoreOverlappedManualEntries)
        {
            return Load(driverId, -1, ToUtc(from), ToUtc(to), deactivateMirroring, ignoreOverlappedManualEntries);
        }

        /// <summary>
        /// The vehicle's events from from up to to (the user's time, as LoadDriver) on the caller's
        /// connection, see Load.
        /// </summary>
        public EventsCollection LoadVehicle(long vehicleId, DateTime from, DateTime to, SqlConnection connection, bool deactivateMirroring, bool ignoreOverlappedManualEntries)
        {
            return Load(connection, -1, vehicleId, ToUtc(from), ToUtc(to), deactivateMirroring, ignoreOverlappedManualEntries);
        }

        private DateTime ToUtc(DateTime userTime)
        {
            TimeZoneInfo timeZoneInfo = ShowUtc ? null : TimeUtils.LoadTimezoneInfo(TimeZone);
            return DateTime.SpecifyKind(userTime, DateTimeKind.Unspecified).ToUtctime(ShowUtc, timeZoneInfo);
        }

        /// <summary>
        /// The driver's events (its cards' identifications, as Load) from fromDate up to toDate, both ends
        /// included, in time order: a reader of edatetime and esubtype on the caller's connection, which
        /// stays open until the caller closes it.
        /// </summary>
        public static SqlDataReader LoadEventsFromDateToDate(SqlConnection connection, long driverId, DateTime fromDate, DateTime toDate)
        {
            var command = new SqlCommand(@"
                select e.edatetime, e.esubtype
                from t_events e
                inner join t_actuators_ids ai on ai.id = e.actuator_id
                where ai.actuator = @id and e.edatetime >= @from and e.edatetime <= @to
                order by e.edatetime, e.ix_event", connection);
            command.CommandTimeout = 180;
            command.Parameters.AddWithValue("@id", driverId);
            command.Parameters.Add("@from", SqlDbType.DateTime).Value = fromDate;
            command.Parameters.Add("@to", SqlDbType.DateTime).Value = toDate;
            return command.ExecuteReader();
        }

        private static Event Create(SqlDataReader reader)
        {
            var e = Event.CreateDeep(reader.GetFieldValue<long>("ix_event"), reader.GetFieldValue<long>("stamp"), reader.GetFieldValue<long>("reference"));
            e.ActuatorIdentity.Id = reader.GetFieldValue<int>("actuator_id");
            e.EventsourceIdentity.Id = reader.GetFieldValue<int>("eventsource_id");
            e.DateTime = DateTime.SpecifyKind(reader.GetFieldValue<DateTime>("edatetime"), DateTimeKind.Utc);
            e.EventType = (EventTypes)(ushort)reader.GetFieldValue<short>("etype");
            e.EventSubType = (EventSubtypes)(ushort)reader.GetFieldValue<short>("esubtype");
            e.ValidationState = (ValidationStates)(ushort)reader.GetFieldValue<short>("validstate");
            e.Value = reader.GetFieldValue<string>("value", null);
            e.Comment = reader.GetFieldValue<string>("comment", null);
            // Loaded as stored: not changed since.
            e.IsNotNull = true;
            return e;
        }
    }
}
