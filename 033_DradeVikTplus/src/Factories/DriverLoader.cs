/*
 * Loads, saves and deletes driver rows in the t_drivers table over a SqlConnection and an optional
 * SqlTransaction supplied by the caller. Every read builds its statement with GetSql, which gives
 * one fixed column list plus an optional trailing clause, and runs it through GetAsync, which
 * turns each row into a Driver with Create. Writes go through SaveAsync, which picks InsertAsync
 * or UpdateAsync from the key, and both of those fill their parameters with AddValues. InsertAsync
 * can first store an Actuator for a driver not read from the database, and takes the driver key
 * from it. The class keeps no state besides a constant, so the caller owns the connection,
 * transaction and their lifetimes.
 */
using DradeVik.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Loader for Driver entities keyed by a long driver index (ix_driver), the same key used by
    /// every lookup, update and delete here.
    /// </summary>
    public class DriverLoader: ILoaderBase<Driver, long>
    {
        /// <summary>
        /// Table that all statements in this class use; the SQL strings write the name out
        /// directly, so renaming the table means changing them as well as this constant.
        /// </summary>
        public const string TableName = "t_drivers";

        /// <summary>
        /// Removes the row whose ix_driver equals the entity's IxDriver and returns true when at
        /// least one row was affected, so an unknown key gives false rather than an exception. Only
        /// the key is read from the entity.
        /// </summary>
        public async Task<bool> DeleteAsync(Driver entity, SqlConnection connection, SqlTransaction transaction)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity), "Entity cannot be null");
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");

            string sql = @"
                DELETE FROM t_drivers
                WHERE ix_driver = @ix_driver
            ";
            using (var sqlc = new SqlCommand(sql, connection, transaction))
            {
                sqlc.Parameters.AddWithValue(@"ix_driver", entity.IxDriver);
                // Command timeout in seconds; the same 60 is set on every command this class
                // creates.
                sqlc.CommandTimeout = 60;
                return (await sqlc.ExecuteNonQueryAsync() > 0);
            }
        }
        /// <summary>
        /// Reads every driver with no filter; GetSql(null) leaves nothing after FROM, because a
        /// null interpolates as an empty string.
        /// </summary>
        public async Task<List<Driver>> GetAllAsync(SqlConnection connection, SqlTransaction transaction)
        {
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");
            
            return await GetAsync(connection, transaction, GetSql(null));
        }
        /// <summary>
        /// Reads drivers matching an optional filter, always outside any transaction since null is
        /// passed as the transaction.
        /// </summary>
        public async Task<List<Driver>> GetDrivers(SqlConnection connection, FilterCondition condition)
        {
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");

            // A missing condition or a null SqlCondition means no WHERE clause and therefore all
            // rows; otherwise the text is prefixed with WHERE and inserted into the statement as
            // written, with no parameters. For example "is_activ = 1" becomes "WHERE is_activ =
            // 1".
            string cond = condition?.SqlCondition;
            if (cond != null)
                cond = "WHERE " + cond;
            return await GetAsync(connection, null, GetSql(cond));
        }
        /// <summary>
        /// Returns the single driver with this key, or null when no row matches, since
        /// FirstOrDefault on an empty list yields null. Keys of zero or below are rejected before
        /// any query runs.
        /// </summary>
        public async Task<Driver> GetByIdAsync(long id, SqlConnection connection, SqlTransaction transaction)
        {
            if (id <= 0) throw new ArgumentException("Id cannot be <= 0", nameof(id));
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");

            string condition = $"WHERE ix_driver = @ix_driver";
            SqlParameter param1 = new SqlParameter()
            {
                ParameterName = "@ix_driver",
                SqlDbType = SqlDbType.BigInt,
                Value = id,
            };
            var sql = GetSql(condition);
            var entity = (await GetAsync(connection, transaction, sql, param1)).FirstOrDefault();
            return entity;
        }
        /// <summary>
        /// Reads all drivers whose key is in the list. An empty list returns a new empty list right
        /// away, before the connection is even checked, so no query is sent.
        /// </summary>
        public async Task<List<Driver>> GetByIdList(List<long> idList, SqlConnection connection, SqlTransaction transaction)
        {
            if(idList.Count == 0)
                return new List<Driver>();
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");
            
            // The ids are written into the SQL as number text instead of parameters; for example
            // [3, 7] gives "WHERE ix_driver IN (3,7)". Duplicate ids do not duplicate rows,
            // because IN matches each row once.
            var condition = $"WHERE ix_driver IN ({string.Join(",", idList)})";
            var sql = GetSql(condition);
            return await GetAsync(connection, transaction, sql);
        }
        /// <summary>
        /// Returns a list rather than a single driver because several rows may share the same
        /// personal id; no match gives an empty list.
        /// </summary>
        public async Task<List<Driver>> GetByPersonalId(string personalId, SqlConnection connection, SqlTransaction transaction)
        {
            if (personalId == null) throw new ArgumentNullException(nameof(personalId), "PersonalId cannot be null");
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");

            string condition = $"WHERE id_personal = @id_personal";
            SqlParameter param1 = new SqlParameter()
            {
                ParameterName = "@id_personal",
                SqlDbType = SqlDbType.NVarChar,
                Value = personalId,
            };
            var sql = GetSql(condition);
            var entities = await GetAsync(connection, transaction, sql, param1);
            return entities;
        }
        /// <summary>
        /// Returns the first driver whose UniqueId column equals the given value, or null when none
        /// does.
        /// </summary>
        public async Task<Driver> GetByUniqueId(Guid uniqueId, SqlConnection connection, SqlTransaction transaction)
        {
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");

            string condition = $"WHERE UniqueId = @UniqueId";
            SqlParameter param1 = new SqlParameter()
            {
                ParameterName = "@UniqueId",
                SqlDbType = SqlDbType.UniqueIdentifier,
                Value = uniqueId,
            };
            var sql = GetSql(condition);
            var entity = (await GetAsync(connection, transaction, sql, param1)).FirstOrDefault();
            return entity;
        }
        /// <summary>
        /// Looks a driver up by the binary card id column; a null or zero-length array is rejected
        /// with ArgumentNullException in both cases.
        /// </summary>
        public async Task<Driver> GetByCardId(byte[] cardId, SqlConnection connection, SqlTransaction transaction)
        {
            if (cardId == null || cardId.Length == 0) throw new ArgumentNullException(nameof(cardId), "CardId cannot be null or an empty array");
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");

            string condition = $"WHERE id_card = @id_card";
            SqlParameter param1 = new SqlParameter()
            {
                ParameterName = "@id_card",
                SqlDbType = SqlDbType.VarBinary,
                Value = cardId,
            };
            var sql = GetSql(condition);
            var entity = (await GetAsync(connection, transaction, sql, param1)).FirstOrDefault();
            return entity;
        }
        /// <summary>
        /// Returns the first driver with this licence number, or null; a null or empty number is
        /// rejected before querying.
        /// </summary>
        public async Task<Driver> GetByLicenseNumber(string licenseNumber, SqlConnection connection, SqlTransaction transaction)
        {
            if(string.IsNullOrEmpty(licenseNumber)) throw new ArgumentNullException(nameof(licenseNumber), "LicenseNumber cannot be null or an empty string");
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");

            string condition = $"WHERE drvlicnr = @drvlicnr";
            SqlParameter param1 = new SqlParameter()
            {
                ParameterName = "@drvlicnr",
                SqlDbType = SqlDbType.NVarChar,
                Value = licenseNumber,
            };
            var sql = GetSql(condition);
            var entity = (await GetAsync(connection, transaction, sql, param1)).FirstOrDefault();
            return entity;
        }
        /// <summary>
        /// Reads all drivers whose licence number is in the list, using one named parameter per
        /// entry rather than pasting the values into the SQL.
        /// </summary>
        public async Task<List<Driver>> GetByLicenseNumbers(List<string> licenseNumbers, SqlConnection connection, SqlTransaction transaction)
        {
            if (licenseNumbers == null || licenseNumbers.Count == 0) throw new ArgumentNullException(nameof(licenseNumbers), "LicenseNumber cannot be null or an empty list");
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");

            // Parameter names are numbered by position, so ["A", "B"] gives @drvlicnr0 and
            // @drvlicnr1 and the condition "WHERE drvlicnr in (@drvlicnr0,@drvlicnr1)".
            var paramNames = licenseNumbers.Select((n, i) => "@drvlicnr" + i).ToList();
            string condition = $"WHERE drvlicnr in ({string.Join(",", paramNames)})";
            // Each value pairs with the name at the same index; a null entry is sent as DBNull,
            // and under standard SQL null comparison that entry matches no row.
            var parameters = licenseNumbers.Select((n, i) => new SqlParameter()
            {
                ParameterName = paramNames[i],
                SqlDbType = SqlDbType.NVarChar,
                Value = (object)n ?? DBNull.Value,
            }).ToArray();
            var sql = GetSql(condition);
            var entities = await GetAsync(connection, transaction, sql, parameters);
            return entities;
        }
        /// <summary>
        /// Chooses the write by key: IxDriver of zero or below means a new driver and goes to
        /// InsertAsync, any positive key goes to UpdateAsync. The result is true when the statement
        /// affected at least one row, so an update of a missing key returns false.
        /// </summary>
        public async Task<bool> SaveAsync(Driver entity, SqlConnection connection, SqlTransaction transaction)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity), "Entity cannot be null");
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection cannot be null");

            if (entity.IxDriver <= 0)
            {
                return await InsertAsync(entity, connection, transaction) > 0;
            }
            else
            {
                return await UpdateAsync(entity, connection, transaction) > 0;
            }
        }
        /// <summary>
        /// Builds a Driver from the reader's current row, reading each column by name, so it
        /// depends on the column list in GetSql. IsNotNull is set to true to mark the entity as
        /// read from the database, which InsertAsync checks before deciding whether to store an
        /// Actuator.
        /// </summary>
        public Driver Create(SqlDataReader reader)
        {
            // Target time and the three saldo columns are read as nullable doubles and cast to
            // double; the country byte is cast to the NationNumeric enum, so stored numbers map
            // straight to enum values.
            var ret = new Driver(-1)
            {
                IsNotNull = true,
                IxDriver = reader.GetFieldValue<long>("ix_driver", 0L),
                CardName = reader.GetFieldValue<string>("name_card"),
                FirstName = reader.GetFieldValue<string>("fname"),
                SurName = reader.GetFieldValue<string>("surname"),
                DateBirth = reader.GetFieldValue<DateTime>("date_b"),
                PersonalID = reader.GetFieldValue<string>("id_personal"),
                StartDate = reader.GetFieldValue<DateTime>(("date_start")),
                EndDate = reader.GetFieldValue<DateTime>("date_end"),
                Groupid = reader.GetFieldValue<long>("groupid", 0L),
                Phone = reader.GetFieldValue<string>("phone"),
                Mobile = reader.GetFieldValue<string>("mobile"),
                Email = reader.GetFieldValue<string>("email"),
                Address1 = reader.GetFieldValue<string>("address1"),
                CountryCode = reader.GetFieldValue<string>("countrycode"),
                PostalCode = reader.GetFieldValue<string>("postalcode"),
                Locality = reader.GetFieldValue<string>("locality"),
                Comment = reader.GetFieldValue<string>("comment"),
                IsActive = reader.GetFieldValue<bool>("is_activ"),
                SelfDriver = reader.GetFieldValue<bool>("selfDriver"),
                StartCalculation = reader.GetFieldValue<DateTime>("start_calculation"),
                TargetSeconds = (double)reader.GetFieldValue<double?>("target_time"),
                SaldoInternSeconds = (double)reader.GetFieldValue<double?>("saldo_intern"),
                SaldoLawSeconds = (double)reader.GetFieldValue<double?>("saldo_law"),
                SaldoVacationSeconds = (double)reader.GetFieldValue<double?>("saldo_vacation"),
                Tariffmodel = reader.GetFieldValue<int>("tariffmodel"),
                Timamodel = reader.GetFieldValue<long>("id_timamodel"),
                Lang = reader.GetFieldValue<long>("lang", 0L),
                Law = reader.GetFieldValue<long>("law", 0L),
                Prop0 = reader.GetFieldValue<long>("prop0", 0L),
                Prop1 = reader.GetFieldValue<long>("prop1", 0L),
                Prop2 = reader.GetFieldValue<long>("prop2", 0L),
                Prop3 = reader.GetFieldValue<long>("prop3", 0L),
                Prop4 = reader.GetFieldValue<long>("prop4", 0L),
                Drvlicnr = reader.GetFieldValue<string>("drvlicnr"),
                Drvlicissuer = reader.GetFieldValue<string>("drvlicissuer"),
                Drvlicexpiry = reader.GetFieldValue<DateTime>("drvlicexpiry"),
                MilogBaseSalaryCent = reader.GetFieldValue<int>("milog_base_salary_cent", 0),
                MilogMinSalaryCent = reader.GetFieldValue<int>("milog_min_salary_cent", 0),
                MilogFlags = reader.GetFieldValue<int>("milog_flags", 0),
                UniqueId = reader.GetFieldValue<Guid>("UniqueId", Guid.Empty),
                CountryOfEstablishment = (GaltaFen.DataContract.TachoGroups.NationNumeric)reader.GetFieldValue<byte>("country_establishment", 0),
            };

            return ret;
        }
        /// <summary>
        /// Runs the statement, adds the given parameters (none when the params array is empty) and
        /// builds one Driver per row in the order the reader returns them. The statements have no
        /// ORDER BY, so that order is left to the server. An empty result gives an empty list,
        /// never null.
        /// </summary>
        public async Task<List<Driver>> GetAsync(SqlConnection connection, SqlTransaction transaction, string sql, params SqlParameter[] parameters)
        {
            var list = new List<Driver>();

            using (var sqlc = new SqlCommand(sql, connection, transaction))
            {
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.AddRange(parameters);
                using (var reader = sqlc.ExecuteReader())
                {
                    while (await reader.ReadAsync())
                    {
                        list.Add(Create(reader));
                    }
                }
            }

            return list;
        }
        /// <summary>
        /// Returns the SELECT for all driver columns with the condition text appended after FROM.
        /// Callers must supply the full clause including the WHERE keyword, and a null condition
        /// leaves the query unfiltered. Create reads these columns by name, so a column added here
        /// must also be mapped there.
        /// </summary>
        public string GetSql(string condition)
        {
            string sql = $@"
                SELECT ix_driver
                    ,id_card
                    ,name_card
                    ,fname
                    ,surname
                    ,date_b
                    ,id_personal
                    ,date_start
                    ,date_end
                    ,groupid
                    ,phone
                    ,mobile
                    ,email
                    ,address1
                    ,countrycode
                    ,postalcode
                    ,locality
                    ,comment
                    ,is_activ
                    ,selfDriver
                    ,start_calculation
                    ,target_time
                    ,saldo_intern
                    ,saldo_law
                    ,saldo_vacation
                    ,tariffmodel
                    ,id_timamodel
                    ,lang
                    ,law
                    ,prop0
                    ,prop1
                    ,prop2
                    ,prop3
                    ,prop4
                    ,drvlicnr
                    ,drvlicissuer
                    ,drvlicexpiry
                    ,milog_base_salary_cent
                    ,milog_min_salary_cent
                    ,milog_flags
                    ,UniqueId
                    ,country_establishment
                FROM t_drivers
                {condition}
            ";
            return sql;
        }
        /// <summary>
        /// Inserts the entity as a new row and returns the number of rows affected. For an entity
        /// not read from the database (IsNotNull false) it first makes sure an Actuator exists,
        /// fills in its current identification and stores it, because the driver key is taken from
        /// that actuator.
        /// </summary>
        public async Task<int> InsertAsync(Driver entity, SqlConnection connection, SqlTransaction transaction)
        {
            if (entity.IsNotNull == false)
            {
                if (entity.Actuator == null)
                {
                    // A new actuator is created with -1 as its argument when the driver has none
                    // yet.
                    entity.Actuator = Actuator.CreateDeep(-1);
                }
                // The identification name is surname, a space, then first name, so SurName "Berg"
                // and FirstName "Ana" give "Berg Ana"; its validity window is copied from the
                // driver's start and end dates, and its identification bytes are set to an empty
                // array.
                entity.Actuator.CurrentIdentification.Name = entity.SurName + " " + entity.FirstName;
                entity.Actuator.CurrentIdentification.ValidFrom = entity.StartDate;
                entity.Actuator.CurrentIdentification.ValidUntil = entity.EndDate;
                entity.Actuator.CurrentIdentification.Identification = new byte[] { };
                await ActuatorsLoader.StoreActuatorAsync(entity.Actuator, null, connection, transaction);
            }
            // The driver row reuses the actuator's IxActuator as its ix_driver, so the actuator
            // must hold its key before the INSERT below, and the INSERT writes the key explicitly
            // instead of letting the table assign one.
            entity.IxDriver = entity.Actuator.IxActuator;

            string sql = @"
                INSERT INTO t_drivers
                (
                    ix_driver
                    ,id_card
                    ,name_card
                    ,fname
                    ,surname
                    ,date_b
                    ,id_personal
                    ,date_start
                    ,date_end
                    ,groupid
                    ,phone
                    ,mobile
                    ,email
                    ,address1
                    ,countrycode
                    ,postalcode
                    ,locality
                    ,comment
                    ,is_activ
                    ,selfDriver
                    ,start_calculation
                    ,target_time
                    ,saldo_intern
                    ,saldo_law
                    ,saldo_vacation
                    ,tariffmodel
                    ,id_timamodel
                    ,lang
                    ,law
                    ,prop0
                    ,prop1
                    ,prop2
                    ,prop3
                    ,prop4
                    ,drvlicnr
                    ,drvlicissuer
                    ,drvlicexpiry
                    ,milog_base_salary_cent
                    ,milog_min_salary_cent
                    ,milog_flags
                    ,UniqueId
                    ,country_establishment
                )
                VALUES
                (
                    @ix_driver
                    ,@id_card
                    ,@name_card
                    ,@fname
                    ,@surname
                    ,@date_b
                    ,@id_personal
                    ,@date_start
                    ,@date_end
                    ,@groupid
                    ,@phone
                    ,@mobile
                    ,@email
                    ,@address1
                    ,@countrycode
                    ,@postalcode
                    ,@locality
                    ,@comment
                    ,@is_activ
                    ,@selfDriver
                    ,@start_calculation
                    ,@target_time
                    ,@saldo_intern
                    ,@saldo_law
                    ,@saldo_vacation
                    ,@tariffmodel
                    ,@id_timamodel
                    ,@lang
                    ,@law
                    ,@prop0
                    ,@prop1
                    ,@prop2
                    ,@prop3
                    ,@prop4
                    ,@drvlicnr
                    ,@drvlicissuer
                    ,@drvlicexpiry
                    ,@milog_base_salary_cent
                    ,@milog_min_salary_cent
                    ,@milog_flags
                    ,@UniqueId
                    ,@country_establishment
                )
            ";
            // Every @ name in the VALUES list is supplied by AddValues, which is also used by the
            // update, so both statements must keep the same parameter names.
            using (var sqlc = new SqlCommand(sql, connection, transaction))
            {
                AddValues(entity, sqlc);

                sqlc.CommandTimeout = 60;
                return await sqlc.ExecuteNonQueryAsync();
            }
        }
        /// <summary>
        /// Overwrites every column except the key for the row whose ix_driver equals the entity's
        /// IxDriver and returns the number of rows affected, which is 0 when no such row exists.
        /// Unlike InsertAsync it does not store or read the Actuator.
        /// </summary>
        public async Task<int> UpdateAsync(Driver entity, SqlConnection connection, SqlTransaction transaction)
        {
            string sql = @"
                UPDATE t_drivers SET
                    id_card = @id_card
                    ,name_card = @name_card
                    ,fname = @fname
                    ,surname = @surname
                    ,date_b = @date_b
                    ,id_personal = @id_personal
                    ,date_start = @date_start
                    ,date_end = @date_end
                    ,groupid = @groupid
                    ,phone = @phone
                    ,mobile = @mobile
                    ,email = @email
                    ,address1 = @address1
                    ,countrycode = @countrycode
                    ,postalcode = @postalcode
                    ,locality = @locality
                    ,comment = @comment
                    ,is_activ = @is_activ
                    ,selfDriver = @selfDriver
                    ,start_calculation = @start_calculation
                    ,target_time = @target_time
                    ,saldo_intern = @saldo_intern
                    ,saldo_law = @saldo_law
                    ,saldo_vacation = @saldo_vacation
                    ,tariffmodel = @tariffmodel
                    ,id_timamodel = @id_timamodel
                    ,lang = @lang
                    ,law = @law
                    ,prop0 = @prop0
                    ,prop1 = @prop1
                    ,prop2 = @prop2
                    ,prop3 = @prop3
                    ,prop4 = @prop4
                    ,drvlicnr = @drvlicnr
                    ,drvlicissuer = @drvlicissuer
                    ,drvlicexpiry = @drvlicexpiry
                    ,milog_base_salary_cent = @milog_base_salary_cent
                    ,milog_min_salary_cent = @milog_min_salary_cent
                    ,milog_flags = @milog_flags
                    ,UniqueId = @UniqueId
                    ,country_establishment = @country_establishment
                WHERE ix_driver = @ix_driver
            ";
            using (var sqlc = new SqlCommand(sql, connection, transaction))
            {
                AddValues(entity, sqlc);

                sqlc.CommandTimeout = 60;
                return await sqlc.ExecuteNonQueryAsync();
            }
        }
        /// <summary>
        /// Adds one parameter per driver column, ix_driver included, to the given command; insert
        /// and update both rely on this full set. The card id written here comes from
        /// CurrentCardID, which Create does not set when reading.
        /// </summary>
        public void AddValues(Driver entity, SqlCommand sqlc)
        {
            // The key and the three milog values use AddWithValue, while every other column goes
            // through AddWithNullableValue.
            sqlc.Parameters.AddWithValue(@"ix_driver", entity.IxDriver);
            sqlc.Parameters.AddWithNullableValue(@"id_card", entity.CurrentCardID);
            sqlc.Parameters.AddWithNullableValue(@"name_card", entity.CardName);
            sqlc.Parameters.AddWithNullableValue(@"fname", entity.FirstName);
            sqlc.Parameters.AddWithNullableValue(@"surname", entity.SurName);
            sqlc.Parameters.AddWithNullableValue(@"date_b", entity.DateBirth);
            sqlc.Parameters.AddWithNullableValue(@"id_personal", entity.PersonalID);
            sqlc.Parameters.AddWithNullableValue(@"date_start", entity.StartDate);
            sqlc.Parameters.AddWithNullableValue(@"date_end", entity.EndDate);
            sqlc.Parameters.AddWithNullableValue(@"groupid", entity.Groupid);
            sqlc.Parameters.AddWithNullableValue(@"phone", entity.Phone);
            sqlc.Parameters.AddWithNullableValue(@"mobile", entity.Mobile);
            sqlc.Parameters.AddWithNullableValue(@"email", entity.Email);
            sqlc.Parameters.AddWithNullableValue(@"address1", entity.Address1);
            sqlc.Parameters.AddWithNullableValue(@"countrycode", entity.CountryCode);
            sqlc.Parameters.AddWithNullableValue(@"postalcode", entity.PostalCode);
            sqlc.Parameters.AddWithNullableValue(@"locality", entity.Locality);
            sqlc.Parameters.AddWithNullableValue(@"comment", entity.Comment);
            sqlc.Parameters.AddWithNullableValue(@"is_activ", entity.IsActive);
            sqlc.Parameters.AddWithNullableValue(@"selfDriver", entity.SelfDriver);
            sqlc.Parameters.AddWithNullableValue(@"start_calculation", entity.StartCalculation);
            sqlc.Parameters.AddWithNullableValue(@"target_time", entity.TargetSeconds);
            sqlc.Parameters.AddWithNullableValue(@"saldo_intern", entity.SaldoInternSeconds);
            sqlc.Parameters.AddWithNullableValue(@"saldo_law", entity.SaldoLawSeconds);
            sqlc.Parameters.AddWithNullableValue(@"saldo_vacation", entity.SaldoVacationSeconds);
            sqlc.Parameters.AddWithNullableValue(@"tariffmodel", entity.Tariffmodel);
            sqlc.Parameters.AddWithNullableValue(@"id_timamodel", entity.Timamodel);
            sqlc.Parameters.AddWithNullableValue(@"lang", entity.Lang);
            sqlc.Parameters.AddWithNullableValue(@"law", entity.Law);
            sqlc.Parameters.AddWithNullableValue(@"prop0", entity.Prop0);
            sqlc.Parameters.AddWithNullableValue(@"prop1", entity.Prop1);
            sqlc.Parameters.AddWithNullableValue(@"prop2", entity.Prop2);
            sqlc.Parameters.AddWithNullableValue(@"prop3", entity.Prop3);
            sqlc.Parameters.AddWithNullableValue(@"prop4", entity.Prop4);
            sqlc.Parameters.AddWithNullableValue(@"drvlicnr", entity.Drvlicnr);
            sqlc.Parameters.AddWithNullableValue(@"drvlicissuer", entity.Drvlicissuer);
            sqlc.Parameters.AddWithNullableValue(@"drvlicexpiry", entity.Drvlicexpiry);
            sqlc.Parameters.AddWithValue(@"milog_base_salary_cent", entity.MilogBaseSalaryCent);
            sqlc.Parameters.AddWithValue(@"milog_min_salary_cent", entity.MilogMinSalaryCent);
            sqlc.Parameters.AddWithValue(@"milog_flags", entity.MilogFlags);
            sqlc.Parameters.AddWithNullableValue(@"UniqueId", entity.UniqueId);
            // Country of establishment is passed as its NationNumeric enum value, matching the
            // byte that Create casts back into the enum.
            sqlc.Parameters.AddWithNullableValue(@"country_establishment", entity.CountryOfEstablishment);
        }
    }
}
