/*
 * Finds driver events that were stored twice at the same moment under different vehicles, and
 * deletes the copies whose vehicle does not match the parsed reference data for that time.
 * GetFixDuplicateVehicleInEventsList runs one SQL query that returns every event with such a twin.
 * DeleteDuplicateEventsWithDifferentVehicle cuts that list into groups of twins and passes each
 * group to GetDuplicatedEventsToDelete. That helper parses the group's oldest reference with a
 * Scanner, caches the resulting vehicles, and chooses the events to drop. All chosen ids are
 * collected first and removed in one batch delete at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using DradeVik.Tplus;
using Tplus.Reader;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus.Entities.Collections;
using GaltaFen.DataContract;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Data;

namespace TachoPlus.DbConfigLib.Maintenance
{
    public class DbFixes
    {
        /// <summary>
        /// Search for duplicated events with different plates, this happen where both vehicles where on same location, there maybe a possibilty event is duplicated, but we delete the event with a vehicle that is not at location for the date time recorded
        /// </summary>
        /// <param name="connectionString">your connection</param>
        /// <param name="fromDate">Date to restrict results from, speeding up of execution, your specific use case will not need to bring up whole duplicated database</param>
        /// <param name="driverIds">DriverIds, use to restrict further, i.e. very selective</param>
        /// <param name="onlyGen2References">Restrict to events from generation 2 references</param>
        /// <param name="ignoreDummyVehicle">Exclude events recorded with the dummy vehicle</param>
        /// <returns>Number of deleted events</returns>
        public static int DeleteDuplicateEventsWithDifferentVehicle(string connectionString, DateTime? fromDate = null, IEnumerable<long> driverIds = null, bool onlyGen2References = false, bool ignoreDummyVehicle = true)
        {
            // Rows come back ordered by actuator, event time and subtype, so the events of one
            // driver at one moment sit next to each other; the grouping loop below depends on that
            // order.
            var qryResult = GetFixDuplicateVehicleInEventsList(connectionString, fromDate, driverIds, onlyGen2References, ignoreDummyVehicle);
            // Cache shared by all groups of this call, mapping actuator id to reference id to the
            // parsed vehicles, so a successfully parsed reference is read only once.
            var driverBigDataDict = new Dictionary<long, Dictionary<long, VehiclesCollection>>();
            
            var eventsToDelete = new List<long>();
            // One Scanner instance is reused for every reference parsed in this call.
            var bigDataReader = new Scanner();
            int i;

            for (i = 0; i < qryResult.Count; i++)
            {
                
                var item = qryResult[i];
                // The smallest reference id in a group decides which stored reference is parsed
                // for the whole group.
                long minRefId = item.ReferenceId;
                List<ActuatorDuplicatedEvent> listDuplicates = new List<ActuatorDuplicatedEvent>();
                listDuplicates.Add(item);
                int j;
                // Extends the group while the following rows share actuator, type, subtype and
                // exact time with the first row and come from a different event source than that
                // first row. Example: A (source 1, ref 40) and B (source 2, ref 38) at the same
                // time, then C later: the group is A and B, minRefId becomes 38, and C starts the
                // next group.
                for (j = i + 1; j < qryResult.Count; j++)
                {
                    var nextItem = qryResult[j];
                    if(nextItem.ActuatorId != item.ActuatorId
                        || nextItem.Etype != item.Etype
                        || nextItem.Esubtype != item.Esubtype
                        || nextItem.EventDate != item.EventDate
                        || nextItem.EventsourceId == item.EventsourceId
                        )
                    {
                        break;
                    };
                    listDuplicates.Add(nextItem);
                    if(nextItem.ReferenceId < minRefId)
                    {
                        minRefId = nextItem.ReferenceId;
                    }
                }
                
                // Sets i to the last row taken, so the loop increment lands on the first ungrouped
                // row; in the example, j stops at 2, i becomes 1 and the next pass starts at C.
                i = j-1;

                // A single row has no twin left in the list, so nothing is checked for it.
                if (listDuplicates.Count > 1)
                {
                    GetDuplicatedEventsToDelete(connectionString, bigDataReader, driverBigDataDict, eventsToDelete, listDuplicates, minRefId );

                    
                }
            }
            int count;
            // When no group yields a deletion, no connection is opened and 0 is returned.
            if (eventsToDelete.Count > 0)
            {
                using (var conn = new SqlConnectionWrapper(connectionString).Connection)
                {
                    // All collected ids are removed in one call over one connection, and the count
                    // reported by BatchDelete is returned.
                    count = EventLoader.BatchDelete(eventsToDelete, conn);
                }

            }
            else
            {
                return 0;
            }

            return count;
        }
        
        /// <summary>
        /// Decides which events of one group of twins go into eventsToDelete. It deletes nothing
        /// itself, and adds nothing when the vehicle data is missing, fails to parse or is
        /// ambiguous for the event time.
        /// </summary>
        private static void GetDuplicatedEventsToDelete(string connectionString, Scanner scanner, Dictionary<long, Dictionary<long, VehiclesCollection>> driverDict, List<long> eventsToDelete, List<ActuatorDuplicatedEvent> listDuplicates, long minRefId)
        {
            if (listDuplicates.Count == 0)
            {
                return;
            }
            var firstCon = listDuplicates.First();

            // Creates the inner cache for this actuator the first time the actuator is seen.
            if(!driverDict.TryGetValue(firstCon.ActuatorId, out var domainX))
            {
                domainX = new Dictionary<long, VehiclesCollection>();
                driverDict.Add(firstCon.ActuatorId, domainX);

            }
            if (!domainX.TryGetValue(minRefId, out var vc))
            {
                // Loads the reference row for minRefId on its own short-lived connection, then
                // parses its raw data together with the reference's Collection_dtime.
                try
                {
                    ReferenceRow refDta;
                    using (var conn = new SqlConnectionWrapper(connectionString).Connection)
                    {
                        refDta = new ReferencesTbl(conn, minRefId).FindItem(minRefId);
                    }
                    var scanData = scanner.ParseData(refDta.Data, null, refDta.Collection_dtime);

                    vc = scanData?.Vehicles;
                    // Only a non-null parse result is cached; a null result or an exception leaves
                    // the cache empty, so a later group with the same reference tries again.
                    if (vc != null)
                    {
                        domainX.Add(minRefId, vc);
                    }

                }
                catch
                {
                    // let null pass to usual logic
                    vc = null;
                }
            }
            if (vc == null)
            {
                return;
            }
            // If the event time lies where the parsed vehicle records overlap, the vehicle at that
            // moment is unclear, so the group is left alone.
            if (vc.IsTimeInOverlapList(firstCon.EventDate))
            {
                return;
            }
            var vehById = vc.LastVehicleAtTime(firstCon.EventDate);
            if (vehById != null)
            {
                // The vehicle identification bytes are decoded as UTF-8 and compared with each
                // row's Plate text using exact, case-sensitive equality.
                string plate = Encoding.UTF8.GetString(vehById.EventSource.CurrentIdentification.Identification);
                // Deletion happens only when one twin carries the plate found in the parsed data;
                // the twins with any other plate are queued. Example: twins with P1 and P2 where
                // the data shows P1 queue only the P2 event; if the data shows P3, none are
                // queued.
                if (listDuplicates.Any(x => x.Plate.Equals(plate)))
                {
                    eventsToDelete.AddRange(listDuplicates.Where(x => !x.Plate.Equals(plate)).Select(x => x.EventId));
                }
            }
        }
        /// <summary>
        /// Builds the candidate query from optional filters, runs it, and maps each row to an
        /// ActuatorDuplicatedEvent.
        /// </summary>
        private static List<ActuatorDuplicatedEvent> GetFixDuplicateVehicleInEventsList(string connectionString, DateTime? fromDate, IEnumerable<long> driverIds, bool onlyGen2References, bool ignoreDummyVehicle)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            StringBuilder sb_conditions = new StringBuilder();
            if(fromDate.HasValue)
            {
                // The start date is sent as a SQL parameter and limits a.edatetime, the time of
                // each listed event.
                sb_conditions.AppendLine(" AND a.edatetime >= @fromDate ");
                paramList.Add(new SqlParameter("@fromDate", fromDate.Value));
            }
            if(onlyGen2References)
            {
                sb_conditions.AppendLine(" AND ref.generation = 2 ");
            }

            if (driverIds != null && driverIds.Any())
            {
                // Driver ids go straight into the SQL text as a comma list and are matched against
                // ai.actuator, not the actuator_id column of the events.
                sb_conditions.AppendLine(" AND ai.actuator IN (" + string.Join(",", driverIds) + ") ");
            }
            
            

            // In this self-join, an event row a is listed when another row b with the same
            // actuator, time, type and subtype comes from a different event source. Placeholder
            // {0} receives the dummy-vehicle exclusion inside the join, and {1} receives the
            // filters inside WHERE. @dummyVehicleId is looked up from the source whose
            // identification is 'DUMMY'.
            var qry = string.Format(@"
                declare @dummyVehicleId bigint
                select @dummyVehicleId = id  from t_evntsources_ids where ix_identification = 'DUMMY'

                select 
	                distinct a.ix_event
	                , a.edatetime
	                , a.actuator_id
                    , a.eventsource_id
	                --, cast(d.fname as varchar) + ' ' + cast(d.surname as varchar) as driver
	                , ei.ix_identification as plate
	                --, cast(cast(cast(a.esubtype as varchar) as u_eventsubtype) as varchar) as event
                    , a.etype
	                , a.esubtype
	                , a.reference as referenceid
                FROM t_events_base a
                INNER join t_events_base b on b.actuator_id = a.actuator_id 
			                and b.edatetime = a.edatetime 
			                and b.etype = a.etype 
			                and b.esubtype = a.esubtype 
			                and b.eventsource_id != a.eventsource_id
                            {0}

                INNER join t_actuators_ids ai on ai.id = a.actuator_id
                --inner join t_drivers d on d.ix_driver = ai.actuator
                INNER join t_evntsources_ids ei on ei.id = a.eventsource_id
                INNER join t_references ref on ref.ix_reference = a.reference
                WHERE a.etype = 1 --driver
                
                {1}
                ORDER by a.actuator_id, a.edatetime, a.esubtype
", ignoreDummyVehicle ? " and b.eventsource_id != @dummyVehicleId and a.eventsource_id != @dummyVehicleId " : "", sb_conditions);


            var list = new List<ActuatorDuplicatedEvent>();
            using (var conn = new SqlConnectionWrapper(connectionString).Connection)
            {
                using (var cmd = new SqlCommand(qry, conn))
                {
                    // 7200 seconds, which is two hours.
                    cmd.CommandTimeout = 7200;
                    cmd.Parameters.AddRange(paramList.ToArray());
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {

                            var item = new ActuatorDuplicatedEvent();
                            item.EventId = reader.GetFieldValue<long>("ix_event");
                            item.EventDate = reader.GetFieldValue<DateTime>("edatetime");
                            // actuator_id and eventsource_id are read as int, and the type columns
                            // as short before the enum cast; a different database column type
                            // makes GetFieldValue throw.
                            item.ActuatorId = reader.GetFieldValue<int>("actuator_id");
                            item.EventsourceId = reader.GetFieldValue<int>("eventsource_id");
                            item.Etype = (EventTypes)reader.GetFieldValue<short>("etype");
                            item.Esubtype = (EventSubtypes)reader.GetFieldValue<short>("esubtype");
                            item.ReferenceId = reader.GetFieldValue<long>("referenceId");
                            item.Plate = reader.GetFieldValue<string>("plate");
                            list.Add(item);
                        }

                    }

                }
            }
           

            return list;
        }

        /// <summary>
        /// One row of the twin query, holding only the fields needed for grouping, the vehicle
        /// lookup and the delete.
        /// </summary>
        class ActuatorDuplicatedEvent
        {
            public long EventId { get; set; }

            public DateTime EventDate { get; set; }

            public EventSubtypes Esubtype { get; set; }

            /// <summary>
            /// Identification text of the event source, compared with the plate decoded from the
            /// parsed reference data.
            /// </summary>
            public string Plate { get; set; }

            // drv id
            public long ActuatorId { get; set; }

            public override string ToString()
            {
                // Readable one-line form for debugging, with time, event id, plate, actuator and
                // subtype.
                return $"{this.EventDate:dd.MM.yyyy HH:mm} evId:{this.EventId} plate:'{this.Plate}' actId:{this.ActuatorId} {this.Esubtype} ";
            }

            /// <summary>
            /// Reference the event was read from; the smallest one in a group selects the data that
            /// is parsed.
            /// </summary>
            public long ReferenceId { get; set; }

            public EventTypes Etype { get; internal set; }
            /// <summary>
            /// A group stops at a row whose source equals that of the group's first row.
            /// </summary>
            public int EventsourceId { get; internal set; }
        }
    }
}
