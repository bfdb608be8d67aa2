/*
 * Reads and writes rows of t_evntsources_ids, each linking a byte-array identification to an event
 * source, together with the joined event source, vehicle and group columns. Every read builds one
 * select through GetRetrieveSql (or the inline select in GetList), turns each row into an
 * EventSource with EventSourceLoader.Create, then into an identification with Create, which links
 * the two objects both ways. Writes go Store → InsertOrUpdate, which looks up a missing id by
 * identification and then picks Insert or Update. The refData overload of Update merges dates and
 * the reference count from an existing row before storing. Commands run on the caller's connection
 * and transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Data;

using static GaltaFen.DataContract.Utils.EnumUtils;

using GaltaFen.DataContract.Utils;
using System.Data;
using static DradeVik.Tplus.Entities.Org.Vehicle;

namespace DradeVik.Tplus.Factories
{
    public static class EventSourcesIdentificationsLoader
    {
        /// <summary>
        /// The IDbTransaction is cast directly, so passing a transaction that is not a
        /// SqlTransaction throws InvalidCastException, while null passes through as no transaction.
        /// Returns the insert or update result.
        /// </summary>
        public static bool Store(EventSourcesIdentifications ei, SqlConnection conn, IDbTransaction tran)
        {
            return InsertOrUpdate(ei, conn, (SqlTransaction)tran);
        }


        /// <summary>
        /// Picks the row with the latest validuntil, and among equal validuntil values the largest
        /// ix_identification; count 1 makes the select top(1). The long id is written straight into
        /// the condition text. When no row matches, a blank identification with a null event source
        /// is returned instead of null.
        /// </summary>
        internal async static Task<EventSourcesIdentifications> RetreiveCurrentIdentificationOfAsync(long ixEventsource, SqlConnection conn, IDbTransaction tran = null)
        {
            var eis = await RetrieveAsync(@"where eventsource = " + ixEventsource + " order by validuntil desc, ix_identification desc", null, 1, false, conn, (SqlTransaction)tran);

            if (eis.Count < 1) return EventSourcesIdentifications.CreateDeep((EventSource)null);

            return eis[0];

        }

        /// <summary>
        /// An empty sequence returns null rather than an empty list, and a null sequence throws
        /// from Any(). The filter is on the id column of t_evntsources_ids, and count 0 means no
        /// top clause, so every matching row is returned.
        /// </summary>
        public static List<EventSourcesIdentifications> GetByIdList(IEnumerable<int> eventSourceIdList, SqlConnection conn, SqlTransaction tran = null, bool useVehicleLabel = false)
        {
            if (!eventSourceIdList.Any()) return null;
            // For example [3, 7, 9] becomes "3,7,9" and the condition "where id in (3,7,9)".
            var idList = string.Join(",", eventSourceIdList);

            return Retrieve(@"where id in (" + idList + ")", null, 0, useVehicleLabel, conn, tran);
        }

        /// <summary>
        ///  <para>CAUTION: TRANSACTION OWNERSHIP IS NEEDED!!! This method is very optimized and might be changed in the future thus not providing a nullable transaction parameter.</para>
        /// </summary>
        public static EventSourcesDictionary GetList(List<EventSource> eventSourceList, SqlConnection conn, SqlTransaction tran, bool useVehicleLabel = false)
        {
            // Same columns as GetRetrieveSql but with no top clause; the where clause is appended
            // only after the parameters below are built.
            StringBuilder sqlStrB = new StringBuilder();
            sqlStrB.AppendLine(@"
                    select ids.eventsource
                        , cast(ids.ix_identification as varbinary(30)) as ix_identification
                        , ids.validfrom
                        , ids.validuntil
                        , ids.comment
                        , ids.hasref
                        , ids.id
                        , ids.lastCollectionDateTime
                        , ids.vehicle_identification_number
                        , coalesce(vehicle.country_establishment, grp.country_establishment_vehicles) as country_establishment
                        , vehicle.is_vehicle_external

                        --we create event source on the fly
                        , evntSource.ix_eventsource
                        , evntSource.etype
                        , evntSource.ename

                        , vehicle.label 
                        , vehicle.vehicle_type
                    from t_evntsources_ids ids
                    inner join t_evntsources evntSource on evntSource.ix_eventsource = ids.eventsource
                    left join t_vehicles vehicle on vehicle.ix_vehicle = ids.eventsource
                    left  join t_groups grp on grp.ix_group = vehicle.groupid

           ");

            var paramList = new List<string>();
            EventSourcesDictionary eventSourceDictionary = new EventSourcesDictionary();
            using (var sqlWrapper = new SqlCommandWrapper("", conn, tran))
            {
                int paramIdx = 0;
                foreach (var evntSource in eventSourceList)
                {
                    // Sources without a Matric are skipped entirely. The rest are entered first
                    // under their own Matric, so a source with no matching row still maps to the
                    // caller's object in the result.
                    var iden = evntSource.Matric;
                    if (iden == null) continue;
                    eventSourceDictionary[iden] = evntSource;

                    // paramIdx grows only for sources that were kept, so names stay contiguous.
                    // For example, three kept sources give @IdentificationParam0 to
                    // @IdentificationParam2.
                    string paramName = "@IdentificationParam" + paramIdx;
                    sqlWrapper.Command.Parameters.AddWithValue(paramName, evntSource.Matric);
                    paramList.Add(paramName);

                    paramIdx++;
                }
                string paramValue = string.Join(", ", paramList);
                // With two parameters this appends " where ids.ix_identification in
                // (@IdentificationParam0, @IdentificationParam1) ".
                sqlStrB.AppendLine(" where ids.ix_identification in (" + paramValue + ") ");

                // With no parameters the clause would be "in ()", which SQL Server rejects, so the
                // query is not run and the dictionary built so far is returned.
                if (paramList.Count == 0) return eventSourceDictionary;
                sqlWrapper.Command.CommandText = sqlStrB.ToString();

                using (var reader = sqlWrapper.Command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each row builds a new EventSource and replaces the caller's entry under
                        // the row's identification, so matched keys end up pointing at freshly
                        // loaded objects, not at the input list items.
                        var eventSource = EventSourceLoader.Create(reader, useVehicleLabel);
                        var evntSourceId = Create(reader, eventSource);

                        eventSourceDictionary[evntSourceId.Identification] = eventSource;
                    }

                }

            }

            return eventSourceDictionary;

        }



        /// <summary>
        /// Retrieves the identification; when none is found, creates an empty one holding only the identification.
        /// </summary>
        public static EventSourcesIdentifications Retrieve(byte[] identification, SqlConnection conn, System.Data.IDbTransaction transaction = null)
        {
            // A null or empty identification skips the query and returns a blank object holding
            // that same identification.
            if (identification == null || identification.Length == 0) return EventSourcesIdentifications.CreateDeep(identification);

            // The value is bound to @ix_identification, and count 1 limits the select to top(1).
            var evnts = Retrieve(@"where ix_identification = @ix_identification ", identification, 1, false, conn, (SqlTransaction)transaction);

            if (evnts.Count < 1) return EventSourcesIdentifications.CreateDeep(identification);

            return evnts[0];
        }

        /// <summary>
        /// Delegates to the private overload with useVehicleLabel false; the transaction cast
        /// behaves as in Store.
        /// </summary>
        public static EventSourcesIdentifications Retrieve(int id, SqlConnection conn, System.Data.IDbTransaction transaction = null)
        {
            return Retrieve(id, conn, (SqlTransaction)transaction, false);
        }

        public static int UpdateVehicleUnit(long id, List<SqlCommandCustomParameter> parameters, SqlConnection conn)
        {
            // The SET clause is each parameter's UpdateSetLine joined by commas, and each
            // parameter's name and value are then bound below. This runs without a transaction. It
            // returns the number of rows changed.
            var strBuilder = string.Join(",", parameters.Select(x => x.UpdateSetLine));

            var command = $"update t_evntsources_ids set {strBuilder} where id = @id";
            using (var sqlCmd = new SqlCommand(command, conn)
            {
                CommandTimeout = 300
            })
            {
                sqlCmd.Parameters.AddWithValue("@id", id);
                foreach (var param in parameters)
                {
                    sqlCmd.Parameters.AddWithValue(param.ParamName, param.ParamValue);
                }
                return sqlCmd.ExecuteNonQuery();
            }
        }

        public static int GetIdFromIdentification(byte[] identification, SqlConnection conn, SqlTransaction tran)
        {
            using (SqlCommand sqlc = new SqlCommand(@"
                    select id from t_evntsources_ids where ix_identification = @ix_identification
                    ", conn, tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.AddWithValue("@ix_identification", identification);

                // A missing row makes ExecuteScalar return null, so -1 is the fallback;
                // InsertOrUpdate reads -1 as "no row yet".
                return LoaderHelpers.Def(sqlc.ExecuteScalar(), -1);
            }
        }

        /// <summary>
        /// Prepares an event source identification from the existing one before saving or updating it.
        /// </summary>
        internal static void Update(EventSourcesIdentifications eventSourceIdToSaveOrUpdate,
            EventSourcesIdentifications existingEventSourceId,
            GaltaFen.DataContract.ReferenceData refData, SqlConnection connection,
            SqlTransaction transaction )
        {
            // Only coding-card reference data, or none at all, leads to a store; any other
            // reference type leaves both objects untouched and writes nothing.
            if (refData == null || refData.Type == GaltaFen.DataContract.ReferenceTypes.VEHICLE_CODINGCARD)
            {
                if (refData != null)
                {
                    // The candidate collection time is the new object's LastCollectionDateTime, or
                    // now when it has none.
                    DateTime colldt = refData != null ? (eventSourceIdToSaveOrUpdate.LastCollectionDateTime != null ? (DateTime)eventSourceIdToSaveOrUpdate.LastCollectionDateTime : DateTime.Now) : DateTime.Now;
                    // The candidate is clamped back to the reference's own collection time when
                    // that is earlier.
                    if (refData != null && refData.Type == GaltaFen.DataContract.ReferenceTypes.VEHICLE_CODINGCARD && colldt > refData.CollectionDateTime)
                        colldt = refData.CollectionDateTime;

                    // The later of the existing and candidate times is kept. For example:
                    // candidate unset, now 10:00 and reference 09:00 give 09:00. An existing 08:00
                    // is then replaced by 09:00, while an existing 09:30 is kept.
                    if (refData != null && refData.Type == GaltaFen.DataContract.ReferenceTypes.VEHICLE_CODINGCARD &&
                        (existingEventSourceId.LastCollectionDateTime == null || existingEventSourceId.LastCollectionDateTime < colldt))
                        eventSourceIdToSaveOrUpdate.LastCollectionDateTime = colldt;
                    else
                        eventSourceIdToSaveOrUpdate.LastCollectionDateTime = existingEventSourceId.LastCollectionDateTime;
                }


                // When the existing row has references and a real end date (not in SqlDateTime's
                // maximum year), the new range is widened. It keeps the earlier ValidFrom,
                // ignoring existing values in 1970 or before, and the later ValidUntil.
                if (existingEventSourceId.HasRef > 0 && existingEventSourceId.ValidUntil.Year < SqlDateTime.MaxValue.Value.Year)
                {
                    if (eventSourceIdToSaveOrUpdate.ValidFrom > existingEventSourceId.ValidFrom && existingEventSourceId.ValidFrom.Year > 1970)
                        eventSourceIdToSaveOrUpdate.ValidFrom = existingEventSourceId.ValidFrom;
                    if (existingEventSourceId.ValidUntil > eventSourceIdToSaveOrUpdate.ValidUntil)
                        eventSourceIdToSaveOrUpdate.ValidUntil = existingEventSourceId.ValidUntil;
                }

                // The reference count is always the existing count plus one. The comment carries
                // today's date in the current culture's short format.
                eventSourceIdToSaveOrUpdate.HasRef = existingEventSourceId.HasRef + 1;
                eventSourceIdToSaveOrUpdate.Comment = "update " + DateTime.Now.ToShortDateString();

                // Store inserts instead of updating if the new object's Id is negative and no row
                // has its identification; the boolean result is dropped.
                Store(eventSourceIdToSaveOrUpdate, connection, transaction);

            }
        }

        /// <summary>
        /// Expects a reader positioned on a row with every column from GetRetrieveSql or the
        /// GetList select. The EventSource passed in becomes the identification's EventSource and
        /// gets a back-reference to it.
        /// </summary>
        static EventSourcesIdentifications Create(SqlDataReader reader, EventSource eventSource = null)
        {
            EventSourcesIdentifications evntSourceIdentification = EventSourcesIdentifications.CreateDeep(eventSource);
            // The unboxing cast needs a bigint column; any other type throws InvalidCastException.
            evntSourceIdentification.EventSource.IxEventSource = ((long)reader.GetValue(reader.GetOrdinal("eventsource")));
            evntSourceIdentification.EventSource.CurrentIdentification = evntSourceIdentification;

            evntSourceIdentification.Identification = (byte[])reader.GetValue(reader.GetOrdinal("ix_identification"));
            evntSourceIdentification.ValidFrom = ((DateTime)reader.GetValue(reader.GetOrdinal("validfrom")));
            evntSourceIdentification.ValidUntil = ((DateTime)reader.GetValue(reader.GetOrdinal("validuntil")));
            evntSourceIdentification.Comment = reader.GetFieldValue("comment", string.Empty);
            evntSourceIdentification.HasRef = reader.GetFieldValue("hasref", 0);
            evntSourceIdentification.LastCollectionDateTime = reader.GetFieldValue<DateTime?>("lastCollectionDateTime");
            evntSourceIdentification.VehicleIdentificationNumber = reader.GetFieldValue<string>("vehicle_identification_number");
            // The vehicle's country, or failing that its group's, comes from the SQL coalesce.
            // When both are null, the country is derived from the identification bytes by
            // Vehicle.NationOfVehicle.
            byte? socket = reader.GetFieldValue<byte?>("country_establishment");

            if (socket.HasValue) evntSourceIdentification.CountryOfEstablishment = (GaltaFen.DataContract.TachoGroups.NationNumeric)
                            socket.Value;
            else
                evntSourceIdentification.CountryOfEstablishment =
                    DradeVik.Tplus.Entities.Org.Vehicle.NationOfVehicle(evntSourceIdentification.Identification);


            // GetRetrieveSql wraps this column in ISNULL(..., 0), so rows with no vehicle read
            // false there; the GetList select returns it unwrapped.
            evntSourceIdentification.IsVehicleExternal = reader.GetFieldValue<bool>("is_vehicle_external");


            evntSourceIdentification.Id = (int)reader.GetValue(reader.GetOrdinal("id"));
            // A non-negative database id marks the object as loaded.
            evntSourceIdentification.IsNotNull = (evntSourceIdentification.Id) >= 0;

            return evntSourceIdentification;
        }

        static bool InsertOrUpdate(EventSourcesIdentifications ei, SqlConnection conn, SqlTransaction tran)
        {
            // A negative Id means "not known yet", so the row id is looked up by identification.
            // Only if that also yields -1 is a new row inserted; otherwise the found row is
            // updated in place.
            if (ei.Id < 0) ei.Id = GetIdFromIdentification(ei.Identification, conn, tran);
            if (ei.Id < 0)
                return Insert(ei, conn, tran);
            else return Update(ei, conn, tran);

        }

        /// <summary>
        /// Every column is overwritten from the object, keyed by id. IsNotNull is set to whether
        /// exactly one row changed, and that value is returned.
        /// </summary>
        static bool Update(EventSourcesIdentifications ei, SqlConnection conn, SqlTransaction tran)
        {
            if (ei.Id < 0) return false;

            using (SqlCommand sqlc = new SqlCommand(@"
                       update t_evntsources_ids set  
                        [eventsource] = @eventsource,
                        [ix_identification] = @ix_identification,
                        [validfrom] = @validfrom,
                        [validuntil] = @validuntil,
                        [comment] = @comment,
                        [lastCollectionDateTime] = @lastCollectionDateTime,
                        [hasref] = @hasref, 
                        vehicle_identification_number = @vehicle_identification_number
            
                      where [id] = @id;
                    ", conn, tran))
            {
                sqlc.CommandTimeout = 300;
                AddValues(ei, sqlc);
                return (ei.IsNotNull = sqlc.ExecuteNonQuery() == 1);
            }
        }

        static bool Insert(EventSourcesIdentifications ei, SqlConnection conn, SqlTransaction tran)
        {
            // Refuses to insert an object that already has an id, returning false without a query.
            if (!(ei.Id < 0)) return false;

            using (SqlCommand sqlc = new SqlCommand(@"
                    insert into t_evntsources_ids ( eventsource, ix_identification, validfrom, validuntil, comment, hasref, lastCollectionDateTime, vehicle_identification_number)
                                        values  (@eventsource,@ix_identification,@validfrom,@validuntil,@comment,@hasref,@lastCollectionDateTime, @vehicle_identification_number);
                    select SCOPE_IDENTITY();
                    ", conn, tran))
            {
                AddValues(ei, sqlc);
                sqlc.CommandTimeout = 300;
                // SCOPE_IDENTITY() returns a decimal, so the fallback is a decimal too and the
                // result is narrowed to int. A failed insert leaves Id at -1 and returns false.
                ei.Id = (int)LoaderHelpers.Def(sqlc.ExecuteScalar(), (decimal)-1);
                return ei.Id >= 0;
            }
        }

        static bool Delete(byte[] identification, SqlConnection conn, System.Data.IDbTransaction tran)
        {
            // Day-activity and detail rows keyed by this identification in their eventsourceid
            // column are deleted before the identification row itself. Returns true when the batch
            // reports any affected rows.
            using (SqlCommand sqlc = new SqlCommand(@"
                    delete from t_vu_day_activities where eventsourceid = @ix_identification
                    delete from t_vu_day_activity_details where eventsourceid = @ix_identification
                    delete from t_evntsources_ids where ix_identification = @ix_identification
                    ", conn, (SqlTransaction)tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.AddWithValue("@ix_identification", identification);
                return sqlc.ExecuteNonQuery() > 0;
            }
        }

        static bool Delete(int id, SqlConnection conn, System.Data.IDbTransaction tran)
        {
            // The identification is first read from the row with this id into a variable.
            // Dependent day-activity rows are deleted by it, then the row itself by id.
            using (SqlCommand sqlc = new SqlCommand(@"
                    declare @ix_identification varchar(30);
                    set @ix_identification = (select ix_identification from t_evntsources_ids where id = @id)
                    delete from t_vu_day_activities where eventsourceid = @ix_identification
                    delete from t_vu_day_activity_details where eventsourceid = @ix_identification
                    delete from t_evntsources_ids where id = @id
                    ", conn, (SqlTransaction)tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.AddWithValue("@id", id);
                return sqlc.ExecuteNonQuery() > 0;
            }
        }

        static EventSourcesIdentifications Retrieve(int id, SqlConnection conn, SqlTransaction tran, bool useVehicleLabel = false)
        {
            // A negative id skips the query and returns a blank identification with a null event
            // source.
            if (id < 0) return EventSourcesIdentifications.CreateDeep((EventSource)null);

            var evnts = Retrieve(@"where id = " + id, null, 1, useVehicleLabel, conn, tran);

            if (evnts.Count < 1) return EventSourcesIdentifications.CreateDeep((EventSource)null);

            return evnts[0];
        }

        static List<EventSourcesIdentifications> Retrieve(string cond, byte[] identification, int count, bool useVehicleLabel, SqlConnection conn, SqlTransaction tran)
        {
            var eis = new List<EventSourcesIdentifications>();
            string sql = GetRetrieveSql(cond, count);

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;

                if (identification != null)
                    sqlc.Parameters.AddWithValue("@ix_identification", identification);

                using (var reader = sqlc.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var eventSource = EventSourceLoader.Create(reader, useVehicleLabel);
                        eis.Add(Create(reader, eventSource));
                    }
                }
            }

            return eis;
        }

        /// <summary>
        /// Same as the synchronous Retrieve, but executes and reads rows asynchronously.
        /// </summary>
        static async Task<List<EventSourcesIdentifications>> RetrieveAsync(string cond, byte[] identification, int count, bool useVehicleLabel, SqlConnection conn, SqlTransaction tran)
        {
            var eis = new List<EventSourcesIdentifications>();

            string sql = GetRetrieveSql(cond, count);

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;

                if (identification != null)
                    sqlc.Parameters.AddWithValue("@ix_identification", identification);

                using (var reader = await sqlc.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                    {
                        var eventSource = EventSourceLoader.Create(reader, useVehicleLabel);
                        eis.Add(Create(reader, eventSource));
                    }
                }
            }

            return eis;
        }



        static String GetRetrieveSql(string cond, int count)
        {
            // For example, count 1 gives "top(1)"; 0 or less gives no limit.
            string str_count = count > 0 ? string.Format("top({0})", count) : "";
            // ix_identification is cast to varbinary(30) so the reader yields byte[] for Create.
            // The left joins keep identifications without a vehicle or group. cond must begin with
            // "where" and may carry an order by.
            return @"
                    select " + str_count + @" 
                        eventsource, cast(t_evntsources_ids.ix_identification as varbinary(30)) as ix_identification
                        , t_evntsources_ids.validfrom
			            , t_evntsources_ids.validuntil
			            , t_evntsources_ids.comment
			            , t_evntsources_ids.hasref
			            , t_evntsources_ids.id
			            , t_evntsources_ids.lastCollectionDateTime
			            , t_evntsources_ids.vehicle_identification_number
			            , coalesce(t_vehicles.country_establishment, grp.country_establishment_vehicles) as country_establishment
                        , ISNULL(t_vehicles.is_vehicle_external, 0) as is_vehicle_external
                        , evntSource.ix_eventsource
                        , evntSource.etype
                        , evntSource.ename

                        , t_vehicles.label
                        , t_vehicles.vehicle_type

                    from t_evntsources_ids 
                    inner join t_evntsources evntSource on evntSource.ix_eventsource = t_evntsources_ids.eventsource
                    left join t_vehicles on t_vehicles.ix_vehicle = t_evntsources_ids.[eventsource]
                    left join t_groups grp on grp.ix_group = t_vehicles.groupid
                    " + cond + @" 
                ";
        }


        static void AddValues(EventSourcesIdentifications ei, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@eventsource", ei.IxEventSource);
            sqlc.Parameters.AddWithValue("@ix_identification", ei.Identification);
            sqlc.Parameters.AddWithValue("@validfrom", ei.ValidFrom);
            sqlc.Parameters.AddWithValue("@validuntil", ei.ValidUntil);
            sqlc.Parameters.AddWithValue("@comment", ei.Comment);
            sqlc.Parameters.AddWithValue("@hasref", ei.HasRef);
            sqlc.Parameters.AddWithNullableValue("@lastCollectionDateTime", ei.LastCollectionDateTime, SqlDbType.DateTime);
            sqlc.Parameters.AddWithValue("@id", ei.Id);
            sqlc.Parameters.AddWithNullableValue("@vehicle_identification_number", ei.VehicleIdentificationNumber, null);
        }

        /// <summary>
        /// Adds vehicle_identification_number only if the column is missing, so repeated runs are
        /// harmless. The caller's command is reused and its CommandText replaced.
        /// </summary>
        public static void TableUpdate(SqlCommand sqlCmd)
        {
            string sql = @"

            IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'vehicle_identification_number' AND Object_ID = Object_ID(N't_evntsources_ids'))
            BEGIN
                  alter table t_evntsources_ids
                  add vehicle_identification_number varchar(100) null;
            END;
            ";

            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
