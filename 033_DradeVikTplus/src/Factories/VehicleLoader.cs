/*
 * Reads and writes vehicle rows of t_vehicles with plain SQL, on a connection and transaction the
 * caller owns. Reads go through GetSql, which builds the column list with an optional condition,
 * and then GetAsync, which runs it and maps each row with Create. Writes go through SaveAsync,
 * which picks InsertAsync or UpdateAsync by the entity's IsNotNull flag; both fill their
 * parameters from AddValues, and ToSqlDate turns unset dates into NULL. GetSql, InsertAsync,
 * UpdateAsync, AddValues and Create each spell out the column list, so a column added to one must
 * be added to all. The static Update1 and Update3 add columns to an existing database.
 */
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using GaltaFen.DataContract.TachoGroups;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Maps t_vehicles rows to Vehicle entities and back (the columns of Vehicle's DBMap attributes).
    /// A vehicle row shares its key with its event source (ix_vehicle = ix_eventsource). All
    /// statements run with a 60 second timeout on the caller's connection and optional transaction.
    /// </summary>
    public class VehicleLoader
    {
        /// <summary>
        /// The SQL in this class names t_vehicles literally and does not use this constant, so
        /// changing it alone leaves every statement here on the same table.
        /// </summary>
        public const string TableName = "t_vehicles";

        /// <summary>
        /// Rejects a non-positive id and a null connection before any SQL runs, then reads through
        /// GetAsync with the id bound as a bigint parameter.
        /// </summary>
        public async Task<Vehicle> GetByIdAsync(long id, SqlConnection connection, SqlTransaction transaction)
        {
            if (id <= 0) throw new ArgumentException("Id cannot be <= 0", nameof(id));
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");

            var param = new SqlParameter("@ix_vehicle", SqlDbType.BigInt) { Value = id };
            // FirstOrDefault gives null when no row has that ix_vehicle, so callers must handle a
            // missing vehicle as null rather than as an exception.
            return (await GetAsync(connection, transaction, GetSql("WHERE ix_vehicle = @ix_vehicle"), param)).FirstOrDefault();
        }

        /// <summary>
        /// The vehicles of the ids (bound as parameters); an empty list gives an empty result.
        /// </summary>
        public async Task<List<Vehicle>> GetByIdList(List<long> idList, SqlConnection connection, SqlTransaction transaction)
        {
            // An empty list returns before the connection check, so no query is sent and a null
            // connection is not checked in that case; an IN () with no items would not be valid
            // SQL.
            if (idList.Count == 0) return new List<Vehicle>();
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");

            // Each id gets its own parameter, named by its position: for ids 5 and 9 the condition
            // reads WHERE ix_vehicle IN (@ix_vehicle0,@ix_vehicle1). SQL Server accepts at most
            // 2100 parameters in one command, which bounds the list length. A duplicated id gets
            // its own parameter, but its row is matched once.
            var parameters = idList.Select((id, i) => new SqlParameter("@ix_vehicle" + i, SqlDbType.BigInt) { Value = id }).ToArray();
            string condition = "WHERE ix_vehicle IN (" + string.Join(",", parameters.Select(p => p.ParameterName)) + ")";
            return await GetAsync(connection, transaction, GetSql(condition), parameters);
        }

        /// <summary>
        /// Inserts a vehicle not yet stored (IsNotNull false), keyed by its event source, and updates
        /// a stored one. setVehicleAsInternalOnCreation marks a new vehicle as the company's own
        /// (is_vehicle_external 0). Returns true when a row was written.
        /// </summary>
        public async Task<bool> SaveAsync(Vehicle entity, bool setVehicleAsInternalOnCreation, SqlConnection connection, SqlTransaction transaction)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity), "Entity cannot be null");
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");

            // Create sets IsNotNull true for a vehicle read from the table, while one built in
            // memory has it false, so this flag alone decides between insert and update.
            if (!entity.IsNotNull)
            {
                // The new row takes its key from the event source when one is attached; without
                // one, IxVehicle keeps whatever value the entity already holds.
                if (entity.EventSource != null)
                    entity.IxVehicle = entity.EventSource.IxEventSource;
                if (setVehicleAsInternalOnCreation)
                    entity.IsVehicleExternal = false;
                // Both branches return true only when the statement reports at least one affected
                // row; an update for an ix_vehicle that has no row affects none and gives false.
                return await InsertAsync(entity, connection, transaction) > 0;
            }
            return await UpdateAsync(entity, connection, transaction) > 0;
        }

        /// <summary>
        /// Maps the current reader row, which must carry the columns GetSql selects, into a
        /// Vehicle. IsNotNull is set so that a later SaveAsync updates the row instead of inserting
        /// it. Odometer is read as a double and narrowed to float, and the tachograph and vehicle
        /// types are read as short and cast to their enums. The four date columns are given
        /// DateTime.MinValue as their fallback value.
        /// </summary>
        public Vehicle Create(SqlDataReader reader)
        {
            return new Vehicle(reader.GetFieldValue<long>("ix_vehicle", 0L))
            {
                IsNotNull = true,
                IdentificationNumber = reader.GetFieldValue<string>("id_chassi", null),
                FleetNumber = reader.GetFieldValue<string>("id_fleetnr", null),
                Labelling = reader.GetFieldValue<string>("label", string.Empty),
                Odometer = (float)reader.GetFieldValue<double>("odometer", 0d),
                Groupid = reader.GetFieldValue<long>("groupid", 0L),
                GroupName = reader.GetFieldValue<string>("group_name", string.Empty),
                TachographType = (TachographTypes)reader.GetFieldValue<short>("tachograph_type", 0),
                VehicleType = (VehicleTypes)reader.GetFieldValue<short>("vehicle_type", 0),
                IsActive = reader.GetFieldValue<bool>("is_activ", false),
                Model = reader.GetFieldValue<string>("t_model", null),
                Superstructure = reader.GetFieldValue<string>("t_superstructure", null),
                Startup = reader.GetFieldValue<string>("t_startup", null),
                StartupKm = reader.GetFieldValue<string>("t_startupkm", null),
                FirstUse = reader.GetFieldValue<DateTime>("firstuse", DateTime.MinValue),
                LastUse = reader.GetFieldValue<DateTime>("lastuse", DateTime.MinValue),
                Comment = reader.GetFieldValue<string>("comment", null),
                StartDate = reader.GetFieldValue<DateTime>("date_start", DateTime.MinValue),
                EndDate = reader.GetFieldValue<DateTime>("date_end", DateTime.MinValue),
                Tariffmodel = reader.GetFieldValue<int>("tariffmodel", 0),
                Lang = reader.GetFieldValue<long>("lang", 0L),
                Law = reader.GetFieldValue<long>("law", 0L),
                Prop0 = reader.GetFieldValue<long>("prop0", 0L),
                Prop1 = reader.GetFieldValue<long>("prop1", 0L),
                Prop2 = reader.GetFieldValue<long>("prop2", 0L),
                Prop3 = reader.GetFieldValue<long>("prop3", 0L),
                Prop4 = reader.GetFieldValue<long>("prop4", 0L),
                MilogBaseSalaryCent = reader.GetFieldValue<int>("milog_base_salary_cent", 0),
                MilogMinSalaryCent = reader.GetFieldValue<int>("milog_min_salary_cent", 0),
                MilogFlags = reader.GetFieldValue<int>("milog_flags", 0),
                CountryOfEstablishment = reader.GetFieldValue<NationNumeric?>("country_establishment", null),
                IsVehicleExternal = reader.GetFieldValue<bool>("is_vehicle_external", false),
                LastChangedBy = reader.GetFieldValue<long?>("last_changed_by", null),
                LastChangedOn = reader.GetFieldValue<DateTime?>("last_changed_on", null),
                UniqueId = reader.GetFieldValue<Guid?>("UniqueId", null),
            };
        }

        /// <summary>
        /// Runs any select whose columns match Create and maps every row in reader order; a query
        /// with no rows gives an empty list. The parameters are added to this command's collection,
        /// and ADO.NET throws when a SqlParameter already belongs to another command, so each call
        /// needs fresh parameter objects.
        /// </summary>
        public async Task<List<Vehicle>> GetAsync(SqlConnection connection, SqlTransaction transaction, string sql, params SqlParameter[] parameters)
        {
            var list = new List<Vehicle>();
            using (var sqlc = new SqlCommand(sql, connection, transaction))
            {
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.AddRange(parameters);
                using (var reader = await sqlc.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                        list.Add(Create(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// The condition is appended after FROM, so it must be empty or begin with WHERE.
        /// </summary>
        public string GetSql(string condition)
        {
            // The condition is inserted as plain text, so values in it should be bound as
            // parameters, as GetByIdAsync and GetByIdList do. The selected columns are the ones
            // Create reads.
            return $@"
                SELECT ix_vehicle, id_chassi, id_fleetnr, id_plate, label, odometer, groupid, group_name
                    ,tachograph_type, vehicle_type, is_activ, t_model, t_superstructure, t_startup, t_startupkm
                    ,firstuse, lastuse, comment, date_start, date_end, tariffmodel, lang, law
                    ,prop0, prop1, prop2, prop3, prop4
                    ,milog_base_salary_cent, milog_min_salary_cent, milog_flags
                    ,country_establishment, is_vehicle_external, last_changed_by, last_changed_on, UniqueId
                FROM t_vehicles
                {condition}
            ";
        }

        public async Task<int> InsertAsync(Vehicle entity, SqlConnection connection, SqlTransaction transaction)
        {
            // ix_vehicle is written from the entity rather than generated by the table, so the
            // caller must set it first, as SaveAsync does from the event source. The values come
            // from AddValues, which covers the same columns.
            string sql = @"
                INSERT INTO t_vehicles
                (
                    ix_vehicle, id_chassi, id_fleetnr, id_plate, label, odometer, groupid, group_name
                    ,tachograph_type, vehicle_type, is_activ, t_model, t_superstructure, t_startup, t_startupkm
                    ,firstuse, lastuse, comment, date_start, date_end, tariffmodel, lang, law
                    ,prop0, prop1, prop2, prop3, prop4
                    ,milog_base_salary_cent, milog_min_salary_cent, milog_flags
                    ,country_establishment, is_vehicle_external, last_changed_by, last_changed_on, UniqueId
                )
                VALUES
                (
                    @ix_vehicle, @id_chassi, @id_fleetnr, @id_plate, @label, @odometer, @groupid, @group_name
                    ,@tachograph_type, @vehicle_type, @is_activ, @t_model, @t_superstructure, @t_startup, @t_startupkm
                    ,@firstuse, @lastuse, @comment, @date_start, @date_end, @tariffmodel, @lang, @law
                    ,@prop0, @prop1, @prop2, @prop3, @prop4
                    ,@milog_base_salary_cent, @milog_min_salary_cent, @milog_flags
                    ,@country_establishment, @is_vehicle_external, @last_changed_by, @last_changed_on, @UniqueId
                )
            ";
            using (var sqlc = new SqlCommand(sql, connection, transaction))
            {
                AddValues(entity, sqlc);
                sqlc.CommandTimeout = 60;
                return await sqlc.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// Updates the row of ix_vehicle. The plate comes from the event source; a vehicle read
        /// without one (no plate) keeps the stored id_plate.
        /// </summary>
        public async Task<int> UpdateAsync(Vehicle entity, SqlConnection connection, SqlTransaction transaction)
        {
            // Apart from id_plate, every column is overwritten from the entity, so a null or
            // default field replaces the stored value. ix_vehicle appears only in the WHERE clause
            // and is never changed.
            string sql = @"
                UPDATE t_vehicles SET
                    id_chassi = @id_chassi
                    ,id_fleetnr = @id_fleetnr
                    ,id_plate = coalesce(@id_plate, id_plate)
                    ,label = @label
                    ,odometer = @odometer
                    ,groupid = @groupid
                    ,group_name = @group_name
                    ,tachograph_type = @tachograph_type
                    ,vehicle_type = @vehicle_type
                    ,is_activ = @is_activ
                    ,t_model = @t_model
                    ,t_superstructure = @t_superstructure
                    ,t_startup = @t_startup
                    ,t_startupkm = @t_startupkm
                    ,firstuse = @firstuse
                    ,lastuse = @lastuse
                    ,comment = @comment
                    ,date_start = @date_start
                    ,date_end = @date_end
                    ,tariffmodel = @tariffmodel
                    ,lang = @lang
                    ,law = @law
                    ,prop0 = @prop0
                    ,prop1 = @prop1
                    ,prop2 = @prop2
                    ,prop3 = @prop3
                    ,prop4 = @prop4
                    ,milog_base_salary_cent = @milog_base_salary_cent
                    ,milog_min_salary_cent = @milog_min_salary_cent
                    ,milog_flags = @milog_flags
                    ,country_establishment = @country_establishment
                    ,is_vehicle_external = @is_vehicle_external
                    ,last_changed_by = @last_changed_by
                    ,last_changed_on = @last_changed_on
                    ,UniqueId = @UniqueId
                WHERE ix_vehicle = @ix_vehicle
            ";
            using (var sqlc = new SqlCommand(sql, connection, transaction))
            {
                AddValues(entity, sqlc);
                sqlc.CommandTimeout = 60;
                return await sqlc.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// Adds one parameter for each column of InsertAsync and UpdateAsync, so both statements
        /// share this list. A name missing here makes SQL Server reject the statement for an
        /// undeclared variable. The reference and nullable fields go through AddWithNullableValue
        /// with an explicit SqlDbType, and the four date fields pass through ToSqlDate first.
        /// </summary>
        public void AddValues(Vehicle entity, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@ix_vehicle", entity.IxVehicle);
            sqlc.Parameters.AddWithNullableValue("@id_chassi", entity.IdentificationNumber, SqlDbType.VarChar);
            sqlc.Parameters.AddWithNullableValue("@id_fleetnr", entity.FleetNumber, SqlDbType.VarChar);
            sqlc.Parameters.AddWithNullableValue("@id_plate", entity.RegistrationNumber, SqlDbType.VarBinary);
            sqlc.Parameters.AddWithNullableValue("@label", entity.Labelling, SqlDbType.NVarChar);
            // Odometer is widened from float to double here, and Create narrows it back to float
            // when reading.
            sqlc.Parameters.AddWithValue("@odometer", (double)entity.Odometer);
            sqlc.Parameters.AddWithValue("@groupid", entity.Groupid);
            sqlc.Parameters.AddWithNullableValue("@group_name", entity.GroupName, SqlDbType.NVarChar);
            // The enums are written as short, matching Create, which reads them back with
            // GetFieldValue<short>.
            sqlc.Parameters.AddWithValue("@tachograph_type", (short)entity.TachographType);
            sqlc.Parameters.AddWithValue("@vehicle_type", (short)entity.VehicleType);
            sqlc.Parameters.AddWithValue("@is_activ", entity.IsActive);
            sqlc.Parameters.AddWithNullableValue("@t_model", entity.Model, SqlDbType.NVarChar);
            sqlc.Parameters.AddWithNullableValue("@t_superstructure", entity.Superstructure, SqlDbType.NVarChar);
            sqlc.Parameters.AddWithNullableValue("@t_startup", entity.Startup, SqlDbType.NVarChar);
            sqlc.Parameters.AddWithNullableValue("@t_startupkm", entity.StartupKm, SqlDbType.NVarChar);
            sqlc.Parameters.AddWithNullableValue("@firstuse", ToSqlDate(entity.FirstUse), SqlDbType.DateTime);
            sqlc.Parameters.AddWithNullableValue("@lastuse", ToSqlDate(entity.LastUse), SqlDbType.DateTime);
            sqlc.Parameters.AddWithNullableValue("@comment", entity.Comment, SqlDbType.NVarChar);
            sqlc.Parameters.AddWithNullableValue("@date_start", ToSqlDate(entity.StartDate), SqlDbType.DateTime);
            sqlc.Parameters.AddWithNullableValue("@date_end", ToSqlDate(entity.EndDate), SqlDbType.DateTime);
            sqlc.Parameters.AddWithValue("@tariffmodel", entity.Tariffmodel);
            sqlc.Parameters.AddWithValue("@lang", entity.Lang);
            sqlc.Parameters.AddWithValue("@law", entity.Law);
            sqlc.Parameters.AddWithValue("@prop0", entity.Prop0);
            sqlc.Parameters.AddWithValue("@prop1", entity.Prop1);
            sqlc.Parameters.AddWithValue("@prop2", entity.Prop2);
            sqlc.Parameters.AddWithValue("@prop3", entity.Prop3);
            sqlc.Parameters.AddWithValue("@prop4", entity.Prop4);
            sqlc.Parameters.AddWithValue("@milog_base_salary_cent", entity.MilogBaseSalaryCent);
            sqlc.Parameters.AddWithValue("@milog_min_salary_cent", entity.MilogMinSalaryCent);
            sqlc.Parameters.AddWithValue("@milog_flags", entity.MilogFlags);
            // Casting the nullable enum to byte? for the tinyint column keeps a missing country as
            // null instead of turning it into 0.
            sqlc.Parameters.AddWithNullableValue("@country_establishment", (byte?)entity.CountryOfEstablishment, SqlDbType.TinyInt);
            sqlc.Parameters.AddWithValue("@is_vehicle_external", entity.IsVehicleExternal);
            sqlc.Parameters.AddWithNullableValue("@last_changed_by", entity.LastChangedBy, SqlDbType.BigInt);
            sqlc.Parameters.AddWithNullableValue("@last_changed_on", entity.LastChangedOn, SqlDbType.DateTime);
            sqlc.Parameters.AddWithNullableValue("@UniqueId", entity.UniqueId, SqlDbType.UniqueIdentifier);
        }

        /// <summary>
        /// An unset date (before SQL Server's datetime range, e.g. DateTime.MinValue) is stored as NULL.
        /// </summary>
        internal static DateTime? ToSqlDate(DateTime date)
        {
            // SqlDateTime.MinValue is the lowest value a SQL Server datetime holds, and the
            // comparison is strict, so the limit itself is kept. DateTime.MinValue, which Create
            // uses as the fallback for the four date columns, lies below it and becomes null, so a
            // vehicle read and saved again stays within the datetime range.
            return date < System.Data.SqlTypes.SqlDateTime.MinValue.Value ? null : date;
        }
    

        /// <summary>
        /// Upgrader step: whether the vehicle is the company's own (is_vehicle_external 0) or an outside
        /// one; SaveAsync sets it for a new vehicle, s_change_internal_status_of_vehicles changes it.
        /// </summary>
        public static void Update1(SqlCommand sqlCmd)
        {
            // IF NOT EXISTS lets the step run again without error. Adding the column as NOT NULL
            // with a default fills every existing row with 0, so all vehicles already stored count
            // as the company's own.
            sqlCmd.CommandText = @"
                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_vehicles') AND name = 'is_vehicle_external')
                    ALTER TABLE t_vehicles ADD is_vehicle_external bit NOT NULL CONSTRAINT DF_t_vehicles_is_vehicle_external DEFAULT (0);
            ";
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Upgrader step: the vehicle's country of establishment (the group's country_establishment_vehicles
        /// when null, v_vehicles_tree's inh_country_establishment_vehicle).
        /// </summary>
        public static void Update3(SqlCommand sqlCmd)
        {
            // Also guarded by IF NOT EXISTS. The column is nullable and has no default, so
            // existing rows get NULL.
            sqlCmd.CommandText = @"
                IF NOT EXISTS (SELECT * FROM dbo.syscolumns WHERE id = OBJECT_ID(N't_vehicles') AND name = 'country_establishment')
                    ALTER TABLE t_vehicles ADD country_establishment tinyint NULL;
            ";
            sqlCmd.ExecuteNonQuery();
        }
}
}
