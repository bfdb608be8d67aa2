/*
 * Reads tachograph reference records from SQL Server for vehicles and drivers and turns them into
 * data-contract objects. GetVehicleITSConsentList queries stored references per vehicle, parses
 * each row's binary data with the TachoPlus parser through GetTrepX5, and maps the consent records
 * it finds into VehicleITSConsentItem objects. GetVehicleLatestReferenceData picks, per vehicle,
 * the reference tied to the newest matching event and returns its raw bytes without parsing.
 * GetMirroredDataInfo and IsReferenceTypePresentInDatabase return summary values: a driver's card
 * and vehicle unit date ranges, and whether any row of a reference type exists. Each public method
 * runs on the connection passed in, with a 300-second command timeout.
 */
using AsyncBridge;
using DradeVik.Tplus.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using TachoPlus.Parser.Nodes.TREP;
using System.Data.SqlClient;
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Queries
{
    public static class LoadReferences
    {
        /// <summary>
        /// Selects a constant 1 from at most one matching row, and isnull turns an empty result
        /// into 0, so the scalar is always an int. Any exception, including a connection failure,
        /// is swallowed and reported as false, so false means either no rows or an error.
        /// </summary>
        public static bool IsReferenceTypePresentInDatabase(SqlConnection conn, ReferenceTypes referenceType = ReferenceTypes.VuITSConsent)
        {
            bool result = false;

            string query = "select isnull((SELECT top 1 1 from t_references WHERE reftype = @reftype), 0)";
            try
            {
                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@reftype", (int)referenceType);
                    cmd.CommandTimeout = 300;

                    int res = (int)cmd.ExecuteScalar();
                    if (res > 0)
                        result = true;
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public static List<VehicleITSConsentItem> GetVehicleITSConsentList(IEnumerable<long> vehicleIds, DateTime from, DateTime to, SqlConnection conn)
        {
            // An empty id list returns an empty list without sending a query.
            if (!vehicleIds.Any())
                return new List<VehicleITSConsentItem>();

            // Vehicle ids are joined into the IN list as plain numbers, so ids 7 and 12 give "in
            // (7,12 )". Only rows of generation 2 or later with non-empty data, whose first and
            // last times fall inside the window, are returned, oldest first.
            string query = @"
	                select veh.ix_vehicle, veh.label as vehicleLabel, r.ix_reference, ei.eventsource, r.source_id, r.reftype, r.generation, r.collection_dtime, r.data
	                from t_references r
	                inner join t_evntsources_ids ei on ei.ix_identification = r.source_id 
                    inner join t_vehicles veh on ei.eventsource = veh.ix_vehicle

	                where 
	                    r.source_id = ei.ix_identification 
                    and r.firstdtime >= @fromDate 
					and r.lastdtime <= @toDate
	                and r.reftype = @reftype
	                and r.data IS NOT NULL AND datalength(r.data) > 0	
                    and r.validation_state >= @validationState
                    and ei.eventsource in (" + string.Join(",", vehicleIds) + @" )
					and r.generation >= 2 --only available in gen 2 tachographs

                    order by r.firstdtime asc
       
                ";

            List<VehicleITSConsentItem> list = new List<VehicleITSConsentItem>();

            using (SqlCommand cmd = new SqlCommand(query, conn))
            {
                cmd.Parameters.AddWithValue("@fromDate", from);
                cmd.Parameters.AddWithValue("@toDate", DateTimeExtension.AbsoluteEnd(to));
                // Rows are filtered to the FaultsActivitySpeedEvents reference type; the consent
                // records are extracted from that data after parsing.
                cmd.Parameters.AddWithValue("@reftype", (byte)ReferenceTypes.FaultsActivitySpeedEvents);
                // Only rows at or above SignatureOk pass, since the filter is >=.
                cmd.Parameters.AddWithValue("@validationState", (short)ValidationStates.SignatureOk);
                cmd.CommandTimeout = 300;

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Rows below generation 2, or whose data cannot be parsed into an ITrepX5
                        // node, come back null and are dropped.
                        VehicleITSConsentItem item = CreateVehicleITSConsentItem(reader);
                        if (item != null)
                            list.Add(item);
                    }
                }

            }

            return list;
        }

        private static VehicleITSConsentItem CreateVehicleITSConsentItem(SqlDataReader reader)
        {
            // This check repeats the generation filter of the SQL query, so a row with a lower
            // value is rejected here as well.
            byte generation = reader.GetFieldValue<byte>("generation", 0);

            //Only allowed in gen 2.2 nad gen 3 tachographs
            if (generation < 2)
                return null;

            // GetTrepX5 returns null on any parse failure, so a corrupt blob skips only this row
            // instead of failing the whole query.
            ITrepX5 node = GetTrepX5(reader.GetFieldValue<byte[]>("data", null));
            if (node == null)
                return null;

            VehicleITSConsentItem consent = new VehicleITSConsentItem();
            consent.ReferenceId = reader.GetFieldValue<long>("ix_reference", 0); ;
            consent.VehicleId = reader.GetFieldValue<long>("ix_vehicle", 0);
            consent.VehicleLabel = reader.GetFieldValue<string>("vehicleLabel");
            consent.Generation = generation;
            consent.SourceId = reader.GetFieldValue<string>("source_id");
            consent.LastCollection = reader.GetFieldValue<DateTime>("collection_dtime");
            consent.CardNumberConsentList = new List<CardNumberConsent>();

            List<VuIntelligentTransportSystemConsentRecord> records = null;
            // The generation byte is cast straight to DataStructureVersion. Only the TREP25 and
            // TREP35 values select a record list. Any other value, or a node of the other type,
            // leaves records null, and the item is still returned with an empty card list.
            switch ((DataStructureVersion)consent.Generation)
            {
                case DataStructureVersion.Version_TREP25:
                    TREP25Node trep25 = node as TREP25Node;
                    if (trep25 != null)
                        records = trep25.VuIntelligentTransportSystemConsentRecordList;
                    break;
                case DataStructureVersion.Version_TREP35:
                    TREP35Node trep35 = node as TREP35Node;
                    if (trep35 != null)
                        records = trep35.VuIntelligentTransportSystemConsentRecordList;
                    break;
            }

            if (records != null)
            {
                foreach (var record in records)
                {
                    // Builds one entry per record, taking the card number and the issuing member
                    // state from the record's full card number.
                    CardNumberConsent crd = new CardNumberConsent
                    {
                        Consent = record.Consent,
                        CardNumber = (string)record.CardNumberAndGen.FullCardNumber.CardNumber,
                        CardCountry = record.CardNumberAndGen.FullCardNumber.CardIssuingMemberState
                    };

                    consent.CardNumberConsentList.Add(crd);
                }
            }

            return consent;
        }

        /// <summary>
        /// Runs the full parser over the blob and searches the resulting tree for an ITrepX5 node;
        /// any exception during parsing or searching yields null.
        /// </summary>
        private static ITrepX5 GetTrepX5(byte[] data)
        {
            try
            {
                TachoPlus.Parser.DataParser dp = new TachoPlus.Parser.DataParser(data, null);
                dp.ProcessData(out _);

                var root = dp.GetTreeRoot();
                var trepX5 = root.FindNode<ITrepX5>();
                return trepX5;
            }
            catch
            {
                return null;
            }
        }


        public static List<EntityReferenceData> GetVehicleLatestReferenceData(SqlConnection conn, long[] vehicleIds, EventSubtypes[] esubtypes)
        {
            // Enum values, subtypes and ids are formatted into the query text. Within each
            // vehicle, rows are ranked by event time and then by subtype, newest first, and only
            // rank 1 is kept. RANK gives tied rows the same rank, so two events with identical
            // time and subtype yield two rows for that vehicle.
            string query = string.Format(@"
                select * from (
	                select ei.eventsource, r.source_id, r.reftype, r.generation, r.collection_dtime, r.data, 
	                Rank() over (partition by ei.eventsource order by evt.edatetime desc, evt.esubtype desc) as RankA 
	                from t_events_base evt 
	                inner join t_references r on r.ix_reference = evt.reference 
	                inner join t_evntsources_ids ei on ei.id = evt.eventsource_id and ei.ix_identification = r.source_id 

	                where evt.etype = {0}
	                and evt.esubtype in ({1})  --(0x7411, 0x7401)     
	                and r.source_id = ei.ix_identification 
	                and r.reftype = {2}
	                and r.data IS NOT NULL AND datalength(r.data) > 0	
                    and r.validation_state >= {3} 
                    and ei.eventsource in ({4} )

                ) tmp where RankA = 1
              
                ", (int)EventTypes.FunctionCodeChanged, string.Join(",", esubtypes.Cast<ushort>()), (int)ReferenceTypes.FaultsActivitySpeedEvents, (int)ValidationStates.SignatureOk, string.Join(",", vehicleIds));

            List<EntityReferenceData> list = new List<EntityReferenceData>();

            using (SqlCommand cmd = new SqlCommand(query, conn))
            {
                cmd.CommandTimeout = 300;

                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    // Every row is added as is; unlike the consent query, nothing is parsed or
                    // filtered here.
                    while (reader.Read())
                        list.Add(CreateEntitiyReferenceDataItem(reader));
                }
            }

            return list;
        }

        private static EntityReferenceData CreateEntitiyReferenceDataItem(SqlDataReader reader)
        {
            EntityReferenceData erd = new EntityReferenceData();

            erd.EntityId = reader.GetFieldValue<long>("eventsource", 0);
            erd.Generation = reader.GetFieldValue<byte>("generation", 0);
            erd.ReferenceData = reader.GetFieldValue<byte[]>("data", null);
            // EntityType is set to Vehicle for every row, whatever the row holds.
            erd.EntityType = EntityType.Vehicle;
            erd.LastCollection = reader.GetFieldValue<DateTime>("collection_dtime");
            // reftype is read as a short and narrowed inside checked, so a stored value outside 0
            // to 255 throws OverflowException instead of wrapping.
            erd.ReferenceType = (ReferenceTypes)checked((byte)reader.GetFieldValue<short>("reftype", 0));
            erd.SourceId = reader.GetFieldValue<string>("source_id");

            return erd;
        }

        public static DriverMirrorDataInfo GetMirroredDataInfo(long driverId, SqlConnection conn)
        {
            // The first two selects only assign variables, so the final select is the sole result
            // set. Card dates come from this driver's references that match the fixed type, parse
            // and validation codes. Vehicle unit dates come from this driver's events of type 2. A
            // missing value falls back to the fixed date in the query, but a missing vehicle unit
            // date first falls back to the earliest card date. So with no events, min_vu and
            // max_vu both equal min_card.
            string query =
            @"
				declare @min_card datetime;
				declare @max_card datetime;
				declare @min_vu datetime;
				declare @max_vu datetime;
                
                select @min_card = min(r.firstdtime), @max_card = max(r.collection_dtime)
                from t_references r inner join t_actuators_ids ai on ai.ix_identification = r.source_id
                where r.reftype = 1 and r.parse_state = 2 and r.validation_state = 16 and ai.validfrom <= r.collection_dtime
                and ai.actuator = @driverId

				select @min_vu = min(edatetime), @max_vu = max(edatetime) from t_events_base e inner join t_actuators_ids ai on ai.id = e.actuator_id
				where e.etype = 2 and ai.actuator = @driverId

				select  coalesce(@min_card,'19700101') as min_card, 
                        coalesce(@max_card,'19700101') as max_card,
                        coalesce(@min_vu, @min_card, '19700101') as min_vu,
                        coalesce(@max_vu, @min_card, '19700101') as max_vu
            ";

            using (SqlCommand cmd = new SqlCommand(query, conn))
            {
                cmd.Parameters.AddWithValue("@driverId", driverId);
                cmd.CommandTimeout = 300;

                // SingleResult is enough because only the final select returns rows. That select
                // always yields one row, so the null return below is reached only if nothing is
                // read.
                using (SqlDataReader reader = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult))
                {
                    if (reader.Read())
                    {
                        // Columns are read by position in the order min_card, max_card, min_vu,
                        // max_vu; reordering the select would swap these properties without any
                        // error.
                        DriverMirrorDataInfo info = new DriverMirrorDataInfo()
                        {
                            FirstCollectionData = reader.GetDateTime(0),
                            LastCollection = reader.GetDateTime(1),
                            FirstVehicleUnitData = reader.GetDateTime(2),
                            LastVehicleUnitData = reader.GetDateTime(3),
                        };

                        return info;
                    }
                }
            }

            return null;
        }

    }
}
