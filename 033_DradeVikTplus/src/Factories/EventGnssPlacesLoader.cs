/*
 * Reads, writes and maintains GNSS place rows keyed by event id, and also creates the table and
 * stored procedures behind them. Saving goes from Save to BulkInsert. BulkInsert keeps only items
 * whose event exists, streams them through SqlBulkCopy, and can then call UpdateGeoData so that
 * s_updateEventGnssPlaces fills country, province, city and description for the inserted id range.
 * Insert, Update and UpdateImpreciseRecord change single rows through parameterized commands, and
 * the first two share AddValues. Reads go through Retrieve and Create into lists grouped by
 * driver. Every write uses the caller's connection and transaction, and the schema methods run on
 * the caller's SqlCommand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Static helper with no instance state; each call gets its connection or command from the
    /// caller, except RetrieveDriverDictionary, which opens its own.
    /// </summary>
    public class EventGnssPlacesLoader
    {
        /// <summary>
        /// Used only as the SqlBulkCopy destination; every SQL text in this class names the table
        /// literally, so changing this constant does not rename the table anywhere else.
        /// </summary>
        public const string TableName = "t_event_gnss_places";

        #region Retrieve

        /// <summary>
        /// Returns, per driver id, the place rows of events whose edatetime lies in the inclusive
        /// range fromDate..toDate, read on a fresh connection with no transaction.
        /// </summary>
        public static Dictionary<long, List<EventGnssPlaces>> RetrieveDriverDictionary(string connectionString, List<long> driverIds, DateTime fromDate, DateTime toDate)
        {
            // A null or empty id list yields null rather than an empty dictionary, so callers must
            // check for null.
            if (driverIds == null || driverIds.Count == 0)
                return null;

            // The ids are longs, so joining them gives a plain numeric list such as "3,7,12"
            // inside the IN clause; the dates go in as parameters instead.
            string condition = @" where driver.ix_driver in (" + string.Join(",", driverIds) + @")
                and evnt.edatetime >= @fromDate and evnt.edatetime <= @toDate 
            ";
            // These parameter names must match @fromDate and @toDate in the condition text above,
            // because Retrieve adds them unchanged to its command.
            var dtFromCondition = new SqlParameter("@fromDate", fromDate);
            var dtToCondition = new SqlParameter("@toDate", toDate);

            // Only the Connection of the wrapper is disposed by this using block; true makes
            // Retrieve group the rows by ix_driver.
            using (var conn = new SqlConnectionWrapper(connectionString, IsolationLevel.Unspecified).Connection)
                return Retrieve(conn, null, condition, true, dtFromCondition, dtToCondition);
        }

        #endregion

        #region Save

        /// <summary>
        /// Entry point for batch saves: an empty list returns at once without touching the
        /// database, otherwise all work is delegated to BulkInsert with the same flags.
        /// </summary>
        internal static async Task Save(List<EventGnssPlaces> list, bool updateGeoInfo, SqlConnection conn, SqlTransaction tran, bool hasSqlServerGeometrySupport, string geoSupportDatabaseName, bool calculateImpreciseGeoLocationsOnSave, bool calculateDistanceToBorder)
        {
            if (list.Count == 0)
                return;


            await BulkInsert(list, updateGeoInfo, conn, tran, hasSqlServerGeometrySupport, geoSupportDatabaseName, calculateImpreciseGeoLocationsOnSave, calculateDistanceToBorder);
        }

        /// <summary>
        /// Inserts one row only if its event already exists in t_events_base, so a missing event
        /// leaves the table unchanged instead of breaking the foreign key.
        /// </summary>
        internal static async Task<bool> Insert(EventGnssPlaces entity, SqlConnection conn, SqlTransaction tran)
        {
            // A null entity is reported as not inserted rather than throwing.
            if (entity == null)
                return false;

            // The insert sits inside IF EXISTS, so when the event is missing nothing runs and the
            // affected-row count stays at zero or below, which this method returns as false.
            string sql = @"

                    if exists (select 1 from t_events_base where event_id = @event_id) begin
                        insert into t_event_gnss_places (event_id
                                ,gnss_time
                                ,gnss_accuracy
                                ,latitude
                                ,longitude
                                ,is_unknown_position
                                
                                ,vehicle_odometer
                                ,maps_countries_id
                                ,maps_cities_id
                                ,maps_provinces_id
                                ,place_description
                                ,distance_to_city
                                ,is_precise
                                ,shortest_distance_to_border
                                ,authentication_status
                                ) 

                        values  (
                                @event_id
                                ,@gnss_time
                                ,@gnss_accuracy
                                ,@latitude
                                ,@longitude
                                ,@is_unknown_position
                                ,@vehicle_odometer
                                ,@maps_countries_id
                                ,@maps_cities_id
                                ,@maps_provinces_id
                                ,@place_description
                                ,@distance_to_city
                                ,@is_precise
                                ,@shortest_distance_to_border
                                ,@authentication_status
                            )

                     end
                        ";

            // The command joins the caller's transaction; the 300-second timeout applies only to
            // this statement.
            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                AddValues(entity, sqlc);
                // True only when at least one row was written.
                return await sqlc.ExecuteNonQueryAsync() > 0;
            }
        }

        /// <summary>
        /// Overwrites every column of the row matching the entity's event id; a null entity returns
        /// false without a query.
        /// </summary>
        internal static async Task<bool> Update(EventGnssPlaces entity, SqlConnection conn, SqlTransaction tran)
        {
            if (entity == null)
            {
                return false;
            }

            // event_id is used only in the WHERE clause, so this can change an existing row but
            // never its key.
            string sql = @"

                        update t_event_gnss_places 
                                set gnss_time = @gnss_time 
                                ,gnss_accuracy = @gnss_accuracy
                                ,latitude = @latitude
                                ,longitude = @longitude
                                ,is_unknown_position = @is_unknown_position

                                ,vehicle_odometer = @vehicle_odometer
                                ,maps_countries_id = @maps_countries_id
                                ,maps_cities_id = @maps_cities_id
                                ,maps_provinces_id = @maps_provinces_id
                                ,place_description = @place_description
                                ,distance_to_city = @distance_to_city
                                ,is_precise = @is_precise
                                ,shortest_distance_to_border = @shortest_distance_to_border
                                ,authentication_status = @authentication_status

                        where event_id = @event_id
                        ";

            // Returns false when no row has this event id, since then no row is affected.
            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                AddValues(entity, sqlc);
                return await sqlc.ExecuteNonQueryAsync() > 0;
            }
        }

        /// <summary>
        /// Replaces only country, description and the precision flag of one row and sets is_precise
        /// to true; all other columns keep their values.
        /// </summary>
        internal static async Task<bool> UpdateImpreciseRecord(long eventId, string countryId, string placeDescription, SqlConnection conn, SqlTransaction tran)
        {
            string sql = @"

                        update t_event_gnss_places 
                                set maps_countries_id = @countryId
                                ,place_description = @placeDescription
                                ,is_precise = @isPrecise

                        where event_id = @event_id
                        ";

            // AddWithValue is used directly here, so the parameter types follow the .NET values
            // passed in.
            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.AddWithValue("@event_id", eventId);
                sqlc.Parameters.AddWithValue("@countryId", countryId);
                sqlc.Parameters.AddWithValue("@placeDescription", placeDescription);
                // The flag is always true, so a row passed here is marked precise whatever its
                // earlier state.
                sqlc.Parameters.AddWithValue("@isPrecise", true);
                return await sqlc.ExecuteNonQueryAsync() > 0;
            }
        }

        /// <summary>
        /// Runs s_updateEventGnssPlaces for event ids fromEventId..toEventId inclusive; a null
        /// bound leaves that side open, as the procedure's own WHERE clause shows.
        /// </summary>
        public static async Task UpdateGeoData(long? fromEventId, long? toEventId, SqlConnection conn, SqlTransaction tran, bool hasSqlServerGeometrySupport, string geoSupportDatabaseName, bool calculateImpreciseGeoLocationsOnSave, bool calculateDistanceToBorder)
        {
            // Argument order must match the procedure's parameter list created in
            // CreateProcedures.
            string sql = "exec s_updateEventGnssPlaces @fromEventId, @toEventId, @returnImpreciseRows, @calculateDistanceToBorder, @databaseName";
            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.AddWithNullableValue("@fromEventId", fromEventId);
                sqlc.Parameters.AddWithNullableValue("@toEventId", toEventId);
                // Imprecise rows are requested back only when the server lacks geometry support.
                sqlc.Parameters.AddWithNullableValue("@returnImpreciseRows", !hasSqlServerGeometrySupport);
                sqlc.Parameters.AddWithNullableValue("@calculateDistanceToBorder", calculateDistanceToBorder);
                // The database name decides where the procedure looks for map data; if no database
                // matches, the procedure changes nothing and returns zero.
                sqlc.Parameters.AddWithNullableValue("@databaseName", geoSupportDatabaseName);
                // The procedure is skipped only when geometry support is missing and imprecise
                // locations are to be calculated on save. For example, with
                // hasSqlServerGeometrySupport false and calculateImpreciseGeoLocationsOnSave true,
                // nothing runs; with both false, it runs with @returnImpreciseRows = 1. Any
                // returned value is discarded.
                if (hasSqlServerGeometrySupport || !calculateImpreciseGeoLocationsOnSave)
                    await sqlc.ExecuteScalarAsync();
            }
        }

        /// <summary>
        /// Writes all items whose event exists in one bulk operation, then optionally resolves geo
        /// data for the id range just written.
        /// </summary>
        private static async Task BulkInsert(List<EventGnssPlaces> list, bool updateGeoInfo, SqlConnection conn, SqlTransaction tran, bool hasSqlServerGeometrySupport, string geoSupportDatabaseName, bool calculateImpreciseGeoLocationsOnSave, bool calculateDistanceToBorder)
        {
            // Filtering first keeps rows whose event is missing from reaching the bulk copy, where
            // the checked foreign key would reject them.
            var listExisting = RemoveItemsWithUnexistingEventIds(list, conn, tran);
            if (listExisting.Count > 0)
            {
                // The bulk copy works inside the caller's transaction, so its rows commit or roll
                // back with the rest of that transaction.
                using (var bulkCopy = GetSqlBulkCopy(conn, tran))
                {
                    // Rows are staged in memory first, so the whole filtered list is held at once
                    // before it is sent.
                    var insertsDataTable = GetInsertsDataTable();

                    foreach (var entity in listExisting)
                    {
                        AddRow(insertsDataTable, entity);
                    }


                    // The 60-second limit covers the whole WriteToServerAsync call, not each row.
                    bulkCopy.BulkCopyTimeout = 60;
                    await bulkCopy.WriteToServerAsync(insertsDataTable);
                    bulkCopy.Close();
                }

                //update geometry values 
                if (updateGeoInfo)
                    await UpdateGeoData(listExisting.Min(x => x.EventId), listExisting.Max(x => x.EventId), conn, tran, hasSqlServerGeometrySupport, geoSupportDatabaseName, calculateImpreciseGeoLocationsOnSave, calculateDistanceToBorder).ConfigureAwait(true);
            }
        }

        /// <summary>
        /// Delegates to EventLoader, passing EventId as the key so that the shared filter can check
        /// each item's event.
        /// </summary>
        private static List<EventGnssPlaces> RemoveItemsWithUnexistingEventIds(List<EventGnssPlaces> originalList, SqlConnection conn, SqlTransaction tran)
        {
            return EventLoader.RemoveItemsWithUnexistingEventIds(originalList, o => o.EventId, conn, tran);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs the place query with the given WHERE text and groups the created entities by driver
        /// or vehicle id, as chosen by isDriverDictionary.
        /// </summary>
        static Dictionary<long, List<EventGnssPlaces>> Retrieve(SqlConnection conn, SqlTransaction tran, string condition, bool isDriverDictionary, params SqlParameter[] parameters)
        {
            // Drivers and vehicles are left-joined through the actuator and event-source id
            // tables, so a row is still returned when either link is missing. The condition text
            // is inserted verbatim and must start with its own WHERE.
            string sql = $@"
                SELECT 
                      driver.ix_driver 
                      ,vehicle.ix_vehicle
                      ,t.event_id
                      ,t.gnss_time
                      ,t.gnss_accuracy
                      ,t.latitude
                      ,t.longitude
                      ,t.is_unknown_position
                      ,t.event_id

                    ,t.vehicle_odometer
                    ,t.maps_countries_id
                    ,t.maps_cities_id
                    ,t.maps_provinces_id
                    ,t.place_description
                    ,t.distance_to_city
                    ,t.is_precise
                    ,t.shortest_distance_to_border
                    ,t.authentication_status

                  FROM t_event_gnss_places t
                  inner join t_events_base evnt on evnt.ix_event = t.event_id 

                  left join t_actuators_ids a on a.id = evnt.actuator_id
                  left join t_drivers driver on driver.ix_driver = a.actuator

                  left join t_evntsources_ids s on s.id = evnt.eventsource_id
                  left join t_vehicles vehicle on vehicle.ix_vehicle = s.eventsource
			      
                 
                  {condition}

                  order by {(isDriverDictionary ? "ix_driver" : "ix_vehicle")} desc
                ";

            // Keys appear in descending order of the query, but the Dictionary itself keeps no
            // sort order for later enumeration.
            var items = new Dictionary<long, List<EventGnssPlaces>>();
            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                sqlc.CommandTimeout = 60;
                // Parameters are added as given, so each name used in the condition must have a
                // matching SqlParameter here.
                sqlc.Parameters.AddRange(parameters);
                // Read synchronously even though the rest of the save path is asynchronous.
                using (var reader = sqlc.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Create returns null when gnss_time is null, and that null would be added
                        // to the list like any other entity.
                        var entity = Create(reader);
                        // 0 is passed as the fallback for the key, so rows with no linked driver
                        // or vehicle can end up grouped under key 0.
                        var key = reader.GetFieldValue((isDriverDictionary ? "ix_driver" : "ix_vehicle"), 0L);


                        // The first row for a key creates its list and later rows append to it, so
                        // within a key the rows keep the order the reader returned, which the
                        // ORDER BY does not fix.
                        if (!items.ContainsKey(key))
                        {
                            var list = new List<EventGnssPlaces>() { entity };
                            items.Add(key, list);
                        }
                        else
                        {
                            items[key].Add(entity);
                        }
                    }
                }
            }


            return items;
        }



        /// <summary>
        /// Copies one entity into a new row of the staging table, writing DBNull.Value for each
        /// nullable numeric that has no value.
        /// </summary>
        private static void AddRow(DataTable table, EventGnssPlaces entity)
        {
            // NewRow takes the column layout from GetInsertsDataTable, so every name used below
            // must exist there.
            var row = table.NewRow();
            row["event_id"] = entity.EventId;
            row["gnss_time"] = entity.GnssTime;
            row["gnss_accuracy"] = entity.GnssAccuracy;
            row["latitude"] = entity.Latitude;
            row["longitude"] = entity.Longitude;
            row["is_unknown_position"] = entity.IsUnknownPosition;

            // A Nullable has to be unwrapped or replaced by DBNull.Value before it is stored in a
            // typed DataRow column.
            if (entity.VehicleOdometer.HasValue)
                row["vehicle_odometer"] = entity.VehicleOdometer.Value;
            else
                row["vehicle_odometer"] = DBNull.Value;

            // The string values are assigned directly without the HasValue handling used for the
            // nullable numbers.
            row["maps_countries_id"] = entity.MapsCountriesId;

            if (entity.MapsCitiesId.HasValue)
                row["maps_cities_id"] = entity.MapsCitiesId.Value;
            else
                row["maps_cities_id"] = DBNull.Value;

            if (entity.MapsProvincesId.HasValue)
                row["maps_provinces_id"] = entity.MapsProvincesId.Value;
            else
                row["maps_provinces_id"] = DBNull.Value;

            row["place_description"] = entity.PlaceDescription;
            // DistanceToCity is stored as is, with no null handling, because it is set as a plain
            // value.
            row["distance_to_city"] = entity.DistanceToCity;
            row["is_precise"] = entity.IsPrecise;

            if (entity.ShortestDistanceToBorder.HasValue)
                row["shortest_distance_to_border"] = entity.ShortestDistanceToBorder.Value;
            else
                row["shortest_distance_to_border"] = DBNull.Value;

            if (entity.AuthenticationStatus.HasValue)
                row["authentication_status"] = entity.AuthenticationStatus.Value;
            else
                row["authentication_status"] = DBNull.Value;

            // The row only counts once it is added; NewRow alone does not put it in the table.
            table.Rows.Add(row);
        }

        /// <summary>
        /// Builds the in-memory shape for the bulk copy; the column types must accept the entity
        /// values set in AddRow.
        /// </summary>
        private static DataTable GetInsertsDataTable()
        {
            DataTable table = new DataTable();
            // The mappings in GetSqlBulkCopy match columns by name, so the order here need not
            // follow the table's column order.
            table.Columns.Add(new DataColumn("event_id", typeof(long)));
            table.Columns.Add(new DataColumn("gnss_time", typeof(DateTime)));
            table.Columns.Add(new DataColumn("latitude", typeof(double)));
            table.Columns.Add(new DataColumn("longitude", typeof(double)));
            table.Columns.Add(new DataColumn("is_unknown_position", typeof(bool)));
            // byte matches the tinyint column that gnss_accuracy has in TableCreate.
            table.Columns.Add(new DataColumn("gnss_accuracy", typeof(byte)));

            // long fits the bigint vehicle_odometer column, and the two int columns match the map
            // id columns.
            table.Columns.Add(new DataColumn("vehicle_odometer", typeof(long)));
            table.Columns.Add(new DataColumn("maps_countries_id", typeof(string)));
            table.Columns.Add(new DataColumn("maps_cities_id", typeof(int)));
            table.Columns.Add(new DataColumn("maps_provinces_id", typeof(int)));
            table.Columns.Add(new DataColumn("place_description", typeof(string)));
            // The double column type must match the type of DistanceToCity so that the assignment
            // in AddRow converts without an exception.
            table.Columns.Add(new DataColumn("distance_to_city", typeof(double)));
            // The bool columns go to bit columns in the table.
            table.Columns.Add(new DataColumn("is_precise", typeof(bool)));
            // double matches the FLOAT column added in TableUpdate2, and byte matches the tinyint
            // column from TableUpdate3.
            table.Columns.Add(new DataColumn("shortest_distance_to_border", typeof(double)));
            table.Columns.Add(new DataColumn("authentication_status", typeof(byte)));

            return table;
        }

        /// <summary>
        /// Creates a bulk copy on the caller's connection and transaction; the caller disposes it.
        /// </summary>
        private static SqlBulkCopy GetSqlBulkCopy(SqlConnection conn, SqlTransaction tran)
        {
            // CheckConstraints makes the server enforce the foreign key to t_events_base during
            // the copy, and TableLock takes a table lock for its duration.
            var bulkCopy = new SqlBulkCopy(
                conn,
                SqlBulkCopyOptions.CheckConstraints | SqlBulkCopyOptions.TableLock,
                tran)
            { DestinationTableName = TableName };

            // Each mapping pairs a staging column with the table column of the same name; a column
            // left unmapped here would not be written even if it were in the DataTable.
            bulkCopy.ColumnMappings.Add("event_id", "event_id");
            bulkCopy.ColumnMappings.Add("gnss_time", "gnss_time");
            bulkCopy.ColumnMappings.Add("latitude", "latitude");
            bulkCopy.ColumnMappings.Add("longitude", "longitude");
            bulkCopy.ColumnMappings.Add("is_unknown_position", "is_unknown_position");
            bulkCopy.ColumnMappings.Add("gnss_accuracy", "gnss_accuracy");


            // Every staging column from GetInsertsDataTable has a mapping, so adding a new column
            // means updating both methods and AddRow.
            bulkCopy.ColumnMappings.Add("vehicle_odometer", "vehicle_odometer");
            bulkCopy.ColumnMappings.Add("maps_countries_id", "maps_countries_id");
            bulkCopy.ColumnMappings.Add("maps_cities_id", "maps_cities_id");
            bulkCopy.ColumnMappings.Add("maps_provinces_id", "maps_provinces_id");
            bulkCopy.ColumnMappings.Add("place_description", "place_description");
            bulkCopy.ColumnMappings.Add("distance_to_city", "distance_to_city");
            bulkCopy.ColumnMappings.Add("is_precise", "is_precise");
            bulkCopy.ColumnMappings.Add("shortest_distance_to_border", "shortest_distance_to_border");
            bulkCopy.ColumnMappings.Add("authentication_status", "authentication_status");

            return bulkCopy;
        }

        #endregion

        #region Create
        /// <summary>
        /// Builds one entity from the current reader row; ordinalsDictionary is passed through to
        /// GetFieldValue for each column read.
        /// </summary>
        internal static EventGnssPlaces Create(SqlDataReader reader, Dictionary<string, int> ordinalsDictionary = null)
        {
            //check if the returned reader has the required data
            var gnss_time = reader.GetFieldValue<DateTime?>("gnss_time", null, null, ordinalsDictionary);
            // A null gnss_time is treated as a sign that the row carries no place data, so no
            // entity is built.
            if (gnss_time == null)
                return null;

            // Each GetFieldValue call gets the default used when the column has no value; for
            // example, a missing vehicle_odometer gives null, while a missing gnss_accuracy gives
            // 0.
            var eventGnssPlaces = new EventGnssPlaces
            {
                EventId = reader.GetFieldValue("event_id", 0L, null, ordinalsDictionary),
                GnssTime = gnss_time.Value,
                GnssAccuracy = reader.GetFieldValue("gnss_accuracy", (byte)0, null, ordinalsDictionary),
                Latitude = decimal.ToDouble(reader.GetFieldValue("latitude", 0m, null, ordinalsDictionary)),
                Longitude = decimal.ToDouble(reader.GetFieldValue("longitude", 0m, null, ordinalsDictionary)),
                IsUnknownPosition = reader.GetFieldValue("is_unknown_position", false, null, ordinalsDictionary),
                VehicleOdometer = reader.GetFieldValue("vehicle_odometer", default(long?), null, ordinalsDictionary),
                MapsCountriesId = reader.GetFieldValue<string>("maps_countries_id", null, null, ordinalsDictionary),
                MapsCitiesId = reader.GetFieldValue("maps_cities_id", default(int?), null, ordinalsDictionary),
                MapsProvincesId = reader.GetFieldValue("maps_provinces_id", default(int?), null, ordinalsDictionary),
                PlaceDescription = reader.GetFieldValue<string>("place_description", null, null, ordinalsDictionary),
                DistanceToCity = reader.GetFieldValue("distance_to_city", default(double), null, ordinalsDictionary),
                IsPrecise = reader.GetFieldValue("is_precise", false, null, ordinalsDictionary),
                ShortestDistanceToBorder = reader.GetFieldValue("shortest_distance_to_border", default(double?), null, ordinalsDictionary),
                AuthenticationStatus = reader.GetFieldValue("authentication_status", default(byte?), null, ordinalsDictionary),
            };

            return eventGnssPlaces;
        }

        /// <summary>
        /// Adds one parameter for each column used by the Insert and Update statements, so both SQL
        /// texts must use exactly these names.
        /// </summary>
        private static void AddValues(EventGnssPlaces a, SqlCommand sqlc)
        {
            // AddWithValue infers the SQL type from the .NET value, so these non-nullable fields
            // keep their current C# types.
            sqlc.Parameters.AddWithValue("@event_id", a.EventId);
            sqlc.Parameters.AddWithValue("@gnss_time", a.GnssTime);
            sqlc.Parameters.AddWithValue("@gnss_accuracy", a.GnssAccuracy);
            sqlc.Parameters.AddWithValue("@latitude", a.Latitude);
            sqlc.Parameters.AddWithValue("@longitude", a.Longitude);
            sqlc.Parameters.AddWithValue("@is_unknown_position", a.IsUnknownPosition);

            // The nullable and string members go through AddWithNullableValue, defined outside
            // this class.
            sqlc.Parameters.AddWithNullableValue("@vehicle_odometer", a.VehicleOdometer);
            sqlc.Parameters.AddWithNullableValue("@maps_countries_id", a.MapsCountriesId);
            sqlc.Parameters.AddWithNullableValue("@maps_cities_id", a.MapsCitiesId);
            sqlc.Parameters.AddWithNullableValue("@maps_provinces_id", a.MapsProvincesId);
            sqlc.Parameters.AddWithNullableValue("@place_description", a.PlaceDescription);
            sqlc.Parameters.AddWithValue("@distance_to_city", a.DistanceToCity);
            sqlc.Parameters.AddWithValue("@is_precise", a.IsPrecise);
            sqlc.Parameters.AddWithNullableValue("@shortest_distance_to_border", a.ShortestDistanceToBorder);
            // An explicit TinyInt type is passed here, matching the column from TableUpdate3.
            sqlc.Parameters.AddWithNullableValue("@authentication_status", a.AuthenticationStatus, SqlDbType.TinyInt);
        }
        #endregion

        #region Database Scripts functions
        /// <summary>
        /// Adds is_unknown_position if it is missing; the guard makes repeated runs harmless.
        /// </summary>
        public static void TableUpdate4(SqlCommand sqlCmd)
        {
            // Adding a NOT NULL bit column together with a default fills existing rows with 0, so
            // older places count as known positions.
            string sql =
            @"            
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'is_unknown_position' AND Object_ID = Object_ID(N't_event_gnss_places'))
                BEGIN
                    ALTER TABLE t_event_gnss_places ADD is_unknown_position BIT 
                    CONSTRAINT DF_is_unknown_position DEFAULT(0) NOT NULL;
                END;
            ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds a nullable authentication_status column if it is missing, so existing rows read
        /// back as null.
        /// </summary>
        public static void TableUpdate3(SqlCommand sqlCmd)
        {
            string sql =
            @"            
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'authentication_status' AND Object_ID = Object_ID(N't_event_gnss_places'))
                BEGIN
                    ALTER TABLE t_event_gnss_places ADD authentication_status tinyint NULL;
                END;
            ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds the nullable shortest_distance_to_border column if it is missing; existing rows
        /// start as null.
        /// </summary>
        public static void TableUpdate2(SqlCommand sqlCmd)
        {
            // Null in this column is what s_updateEventGnssPlaces checks before it computes a
            // distance.
            string sql =
            @"            
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'shortest_distance_to_border' AND Object_ID = Object_ID(N't_event_gnss_places'))
                BEGIN
                    ALTER TABLE t_event_gnss_places ADD shortest_distance_to_border FLOAT NULL;
                END;
            ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates the table with every current column when it does not exist yet, so the
        /// TableUpdate methods then find their columns present and skip them.
        /// </summary>
        public static void TableCreate(SqlCommand sqlCmd)
        {
            // IGNORE_DUP_KEY = ON makes the server drop a row whose event_id is already present,
            // with a warning instead of an error. The cascading foreign key removes a place row
            // when its event is deleted.
            string sql =
            @"
        IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_event_gnss_places') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
        begin 

	        CREATE TABLE [t_event_gnss_places](
		        [event_id] [bigint] NOT NULL,
		        [gnss_time] [datetime] NOT NULL,
		        [latitude] [decimal](9, 6) NOT NULL,
		        [longitude] [decimal](9, 6) NOT NULL,
		        [gnss_accuracy] [tinyint] NOT NULL,
		        [vehicle_odometer] [bigint] NULL,
		        [maps_countries_id] [char](3) NULL,
		        [maps_cities_id] [int] NULL,
		        [maps_provinces_id] [int] NULL,
		        [place_description] [nvarchar](254) NULL,
                [distance_to_city] float,
                [is_precise][bit] NOT NULL, 
                shortest_distance_to_border FLOAT NULL,
                authentication_status tinyint NULL,
                is_unknown_position BIT NOT NULL,
	            CONSTRAINT [PK_t_event_gnss_places] PRIMARY KEY CLUSTERED
	        (
		        [event_id] ASC
	        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
	        ) ON [PRIMARY];

	        ALTER TABLE [t_event_gnss_places]  WITH CHECK ADD  CONSTRAINT [FK_t_event_gnss_places_t_events_base] FOREIGN KEY([event_id])
	        REFERENCES [t_events_base] ([ix_event]) on delete cascade;

	        ALTER TABLE [t_event_gnss_places] CHECK CONSTRAINT [FK_t_event_gnss_places_t_events_base];

            ALTER TABLE [t_event_gnss_places] ADD CONSTRAINT [DF_is_precise] DEFAULT(0) FOR is_precise;

            ALTER TABLE [t_event_gnss_places] ADD CONSTRAINT [DF_is_unknown_position] DEFAULT(0) FOR is_unknown_position;

        end
                ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Drops and re-creates the event foreign key so that it always ends with ON DELETE
        /// CASCADE, whatever form it had before.
        /// </summary>
        public static void TableUpdateConstraints(SqlCommand sqlCmd)
        {
            // WITH CHECK validates existing rows, so the add fails if any place row points to a
            // missing event, and the drop has then already happened.
            string sql =
            @"            
                if exists (select 1 from sys.foreign_keys where name = 'FK_t_event_gnss_places_t_events_base')
	                alter table t_event_gnss_places drop constraint FK_t_event_gnss_places_t_events_base
                alter table t_event_gnss_places with check add constraint 
                    FK_t_event_gnss_places_t_events_base foreign key (event_id) references t_events_base (ix_event) on delete cascade;
            ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds distance_to_city and is_precise when they are missing, then re-creates
        /// s_getSerializedCountriesGeometry with the given default map database name.
        /// </summary>
        public static void TableUpdate(SqlCommand sqlCmd, string defaultGeoSupportDatabaseName)
        {
            // Each step runs as its own command text on the same SqlCommand, executed in this
            // order.
            string sql =
            @"            
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'distance_to_city' AND Object_ID = Object_ID(N't_event_gnss_places'))
                BEGIN
                    alter table t_event_gnss_places add distance_to_city float;
                END;
            ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            // The NOT NULL column with DEFAULT(0) sets existing rows to not precise.
            sql =
            @"            
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'is_precise' AND Object_ID = Object_ID(N't_event_gnss_places'))
                    ALTER TABLE [t_event_gnss_places]
                    ADD [is_precise][bit] NOT NULL DEFAULT(0)
            ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            // The drop runs as a separate batch because CREATE PROCEDURE must be the first
            // statement in its batch.
            sql =
            @"IF EXISTS(SELECT * FROM sys.objects WHERE type = 'P' AND
                    name = 's_getSerializedCountriesGeometry') 
                    DROP PROCEDURE s_getSerializedCountriesGeometry
                ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            // Single quotes in the default name are doubled so that it stays one T-SQL string
            // literal. The procedure checks that the database exists by plain or bracketed name,
            // then builds dynamic SQL around the country id list it receives.
            sql =
            @"
                --s_getSerializedCountriesGeometry '''CHE'', ''DEU'''
                --needs EXEC sp_addrolemember 'db_datareader', 'tplus' in the db_tplus_maps database
                CREATE PROCEDURE s_getSerializedCountriesGeometry
                (
	                @countryIdList varchar(max) 
	                , @databaseName varchar(100) = '" + defaultGeoSupportDatabaseName?.Replace("'", "''") + @"'
                )
	            with encryption
                AS begin

	                set nocount off;

	                IF (EXISTS (SELECT name FROM master.dbo.sysdatabases WHERE ('[' + name + ']' = @databaseName OR name = @databaseName))) begin 
		                declare @command nvarchar(500)

		                set @command = 'select id, name, local_name, shape_geometry from ' + @databaseName + '.dbo.[t_maps_countries] where id in (' + @countryIdList + '); '
		                EXECUTE sp_executesql @command

	                end 

                end 
";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Re-creates s_updateEventGnssPlaces, adding the distance-to-border step only when the
        /// server version supports it.
        /// </summary>
        public static void CreateProcedures(SqlCommand sqlCmd, string defaultGeoSupportDatabaseName)
        {
            // The existing procedure is dropped first, in its own batch, so that CREATE PROCEDURE
            // can start the next batch.
            string sql =
            @"IF EXISTS(SELECT * FROM sys.objects WHERE type = 'P' AND
                    name = 's_updateEventGnssPlaces') 
                    DROP PROCEDURE s_updateEventGnssPlaces
                ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            // When this stays empty, the procedure still accepts @calculateDistanceToBorder but
            // never uses it.
            string calculate_distance_code = "";
            // The server version string of the open connection decides whether the border
            // calculation is compiled into the procedure.
            if (StringUtils.HasSqlServerSupportForCalculationToBorder(sqlCmd.Connection.ServerVersion))
            {
                // The generated code first checks through an OUTPUT parameter that
                // uf_DistanceToBorder exists in the map database. It then updates only rows whose
                // country entry code differs from the resolved country and that have no distance
                // yet, so earlier results are never recomputed.
                calculate_distance_code = @"
		if (@calculateDistanceToBorder = 1 )
        BEGIN 
            --check if if uf_DistanceToBorder exists in the maps DB (if update was not performed for example)
            set @command = 'IF EXISTS(SELECT * FROM   [' + @databaseName + '].sys.objects WHERE  name = N''uf_DistanceToBorder'') 
								SET @DistanceToBorderFuncExists = 1 
							ELSE 
								SET @DistanceToBorderFuncExists = 0 '
            EXECUTE sp_executesql @command, N'@DistanceToBorderFuncExists BIT OUTPUT', @DistanceToBorderFuncExists OUTPUT

            IF (@DistanceToBorderFuncExists = 1) 
            BEGIN
			    set @command = '

			    update t_event_gnss_places 
			    set shortest_distance_to_border = [' + @databaseName + '].dbo.uf_DistanceToBorder(places.latitude, places.longitude, places.maps_countries_id, DEFAULT)
			    from t_event_gnss_places places 
			    inner join #locationsTable temp on places.event_id = temp.id
			    where countryEntryIsoCode IS NOT NULL 
			    AND countryEntryIsoCode != countryId
			    AND shortest_distance_to_border is NULL
			    '
			    EXECUTE sp_executesql @command
            END
		END 
        ";
            }

            // Collects rows in the id range that have no country and a known position into
            // #locationsTable, then has the map database procedure fill it through dynamic SQL.
            // Next it writes the results back, optionally returns imprecise rows, and returns the
            // collected row count, or 0 when the database is not found. The description joins the
            // non-empty parts, so country "ABC", province "P" and city "C" give "ABC, P, C".
            sql =
@"
CREATE PROCEDURE s_updateEventGnssPlaces
(
	@fromEventId bigint = null --process entries from this id (inclusive)
	, @toEventId bigint = null--process entries until this id (inclusive)
	, @returnImpreciseRows bit = 0 --return all locations with imprecise countries (due to the lack of geometry suppport)
	, @calculateDistanceToBorder bit = 1 --will calculate distance to border if countryEntry and country location is different
							--this is not supported if db_tplus_maps is on a server < 2008R2
	, @databaseName varchar(100) = '" + defaultGeoSupportDatabaseName?.Replace("'", "''") + @"'
)
AS BEGIN

	set nocount on;
	
	declare @rowsaffected int ;
    declare @DistanceToBorderFuncExists bit;

	IF (EXISTS (SELECT name FROM master.dbo.sysdatabases WHERE ('[' + name + ']' = @databaseName OR name = @databaseName))) begin 


		create table #locationsTable 
		(
		id bigint Primary Key 

		,latitude float
		,longitude float

		,countryId CHAR(3)
		,countryName nvarchar(max)
		,countrylocal_name nvarchar(max)

		,provinceId int
		,provinceName nvarchar(max)
		,provincelocal_name nvarchar(max)

		,cityId int
		,cityName nvarchar(max)
		,cityLatitude float
		,cityLongitude float

		,distanceToCity float
		,isPrecise bit default(0)
		,distinctCountryIdList varchar(max)  --list of possible countries if calculation is imprecise
		,shortestDistanceToBorder float
		
		,countryEntryIsoCode varchar(10)
		) 

		declare @command nvarchar(4000)

		insert into #locationsTable (id, latitude, longitude, countryEntryIsoCode) 
		select places.event_id, places.latitude, places.longitude, 
		case when eventValues.value is not null 
			then dbo.f_GetCountryEntryFromEventValue(eventValues.value, eventBase.etype)
			else null 
		end 
		from t_event_gnss_places places
		left join t_event_values eventValues on eventValues.event_id = places.event_id
		left join t_events_base eventBase on eventBase.ix_event = eventValues.event_id
		where (@fromEventId is null or places.event_id >= @fromEventId) 
		AND (@toEventId is null or places.event_id <= @toEventId) 
		AND maps_countries_id is null
        AND is_unknown_position = 0
		
		set @rowsaffected = @@ROWCOUNT

		set @command = 'exec [' + @databaseName + '].dbo.usp_FillGpsLocationsTempTable '
		EXECUTE sp_executesql @command

		UPDATE t_event_gnss_places 
		SET [maps_countries_id] = temp.countryId
		, [maps_provinces_id] = temp.provinceId
		, [maps_cities_id] = temp.cityId 
		, place_description = 
			case when len(countryId) > 0 then countryId else '' end +
			case when len(provinceName) > 0 then ', ' + provinceName  else '' end +
			case when len(cityName) > 0 then ', ' + cityName else '' end 
		, distance_to_city = temp.distanceToCity
		, is_precise = temp.isPrecise
		FROM #locationsTable temp
		INNER join t_event_gnss_places places on places.event_id = temp.id
		WHERE event_id = temp.id 

        " + calculate_distance_code + @"

		if (@returnImpreciseRows = 1) begin
			select * 
			from #locationsTable temp
			where temp.isPrecise = 0;

		END 
	END 


	select isnull(@rowsaffected, 0) as rowsaffected
END 
";
            // Executes the CREATE batch; the procedure text is not run at this point, only stored.
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
        #endregion
    }
}
