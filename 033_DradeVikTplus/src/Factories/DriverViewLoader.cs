/*
 * Loads driver records from a database view as Driver entities, filtered by driver id. GetById
 * builds a SELECT with GetSqlView, opens a connection through SqlConnectionWrapper, and hands both
 * to Retrieve, which maps each row with Create and can then attach an Actuator holding the
 * driver's current identification. The useInheritedValues flag must reach both GetSqlView and
 * Create with the same value, because each picks the "inh_" column prefix on its own. If they
 * disagree, Create asks for columns the query never selected. AddValues binds a Driver's
 * properties to command parameters named after the unprefixed columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Factories
{
    public class DriverViewLoader
    {
        public const string TableName = "t_drivers";
        /// <summary>
        /// The view that GetSqlView selects from; the table name above is not referenced by the
        /// queries in this class.
        /// </summary>
        public const string ViewName = "v_drivers_base_tree";

        public string ConnectionString { get; private set; }

        public DriverViewLoader(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Returns null when a positive id has no matching row (FirstOrDefault on an empty list),
        /// but a Driver built with -1 when the id is zero or negative. Callers therefore see two
        /// different "not found" results: id 0 gives the -1 driver and no query runs, while an
        /// unknown id 42 gives null.
        /// </summary>
        public async Task<Driver> GetById(long id, bool useInheritedValues = true)
        {
            if (id <= 0) return new(-1);

            string condition = "where ix_driver = @ix_driver";
            var param1 = new SqlParameter("@ix_driver", SqlDbType.BigInt) { Value = id };

            var sql = GetSqlView(condition, useInheritedValues);

            // The wrapper lives until GetById returns, so its connection stays open through
            // Retrieve, including the deep identification loads.
            using var wrapper = new SqlConnectionWrapper(ConnectionString);
            
            // loadDeep is always true here, so every driver found also gets its Actuator and
            // current identification.
            var driver = (await Retrieve(wrapper.Connection, null, sql, useInheritedValues, true, param1)).FirstOrDefault();

            return driver;
        }

        /// <summary>
        /// Reads every row into the list and disposes the reader before any deep loading begins.
        /// Without MARS a connection can have only one open reader, so the per-driver
        /// identification queries must wait until the reader is closed. The order of the returned
        /// list follows the rows the query returns.
        /// </summary>
        private async Task<List<Driver>> Retrieve(SqlConnection conn, SqlTransaction tran, string sql,
            bool useInheritedValues, bool loadDeep, params SqlParameter[] parameters)
        {
            var list = new List<Driver>();

            using (var sqlc = new SqlCommand(sql, conn, tran))
            {
                // Allows the view query up to 60 seconds before it times out.
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.AddRange(parameters);
                using (var reader = sqlc.ExecuteReader())
                {
                    while (await reader.ReadAsync())
                    {
                        var item = Create(reader, useInheritedValues);
                        list.Add(item);
                    }
                }
            }

            // Runs one identification query per driver, one after another, on the same connection.
            if (loadDeep)
            {
                foreach (var item in list)
                {
                    // The actuator shares its index with the driver: IxActuator is set to the
                    // driver's IxDriver.
                    var actuatorBase = Actuator.CreateDeep();
                    actuatorBase.IxActuator = item.IxDriver;
                    actuatorBase.CurrentIdentification =
                        await ActuatorsIdentificationsLoader.RetreiveCurrentIdentificationOfAsync(item.IxDriver, conn,
                            null);
                    item.Actuator = actuatorBase;
                }
            }

            return list;
        }

        private string GetSqlView(string condition, bool useInheritedValues = true)
        {
            string prefix = useInheritedValues ? "inh_" : "";
            var sql = $@"
                SELECT  ix_driver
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
                ,drvlicnr
                ,drvlicissuer
                ,drvlicexpiry

                ,{prefix}tariffmodel
                ,{prefix}id_timamodel
                ,{prefix}lang
                ,{prefix}law
                ,{prefix}prop0
                ,{prefix}prop1
                ,{prefix}prop2
                ,{prefix}prop3
                ,{prefix}prop4
                ,{prefix}stamp
                ,{prefix}milog_base_salary_cent
                ,{prefix}milog_min_salary_cent
                ,{prefix}milog_flags
                ,UniqueId
                ,country_establishment

                ,stamp

                  FROM {ViewName} 
                    {condition} 
                ";
            return sql;
        }

        /// <summary>
        /// Maps one reader row by column name. Where a second argument is given, it is the value
        /// used in place of the column's data: date_start falls back to 1753-01-01, the smallest
        /// SQL Server datetime; date_end falls back to DateTime.MaxValue; and drvlicexpiry falls
        /// back to Driver.DrvLicExpiryDefaultValue. IsNotNull is set to true, which separates a
        /// loaded driver from the -1 driver that GetById returns for invalid ids.
        /// </summary>
        private Driver Create(SqlDataReader reader, bool useInheritedValues)
        {
            // StartCalculation's fallback is day 1 of the current month on the local clock, so a
            // load on the 17th yields the 1st of that same month.
            var driver = new Driver(-1)
            {
                IxDriver = reader.GetFieldValue<long>("ix_driver"),
                IsNotNull = true,
                CardName = reader.GetFieldValue<string>("name_card"),
                FirstName = reader.GetFieldValue<string>("fname"),
                SurName = reader.GetFieldValue<string>("surname"),
                DateBirth = reader.GetFieldValue<DateTime?>("date_b"),
                PersonalID = reader.GetFieldValue<string>("id_personal"),
                StartDate = reader.GetFieldValue<DateTime>("date_start", new DateTime(1753, 1, 1)),
                EndDate = reader.GetFieldValue<DateTime>("date_end", DateTime.MaxValue),
                Groupid = reader.GetFieldValue<long>("groupid"),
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
                StartCalculation = reader.GetFieldValue<DateTime>("start_calculation", new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1)),
                TargetSeconds = reader.GetFieldValue<double>("target_time"),
                SaldoInternSeconds = reader.GetFieldValue<double>("saldo_intern"),
                SaldoLawSeconds = reader.GetFieldValue<double>("saldo_law"),
                SaldoVacationSeconds = reader.GetFieldValue<double>("saldo_vacation"),
                Drvlicnr = reader.GetFieldValue<string>("drvlicnr"),
                Drvlicissuer = reader.GetFieldValue<string>("drvlicissuer"),
                Drvlicexpiry = reader.GetFieldValue<DateTime>("drvlicexpiry", Driver.DrvLicExpiryDefaultValue),
                UniqueId = reader.GetFieldValue<Guid?>("UniqueId"),
                CountryOfEstablishment= (NationNumeric?)reader.GetFieldValue<byte?>("country_establishment")
            };

            // This must build the same prefix that GetSqlView used, or the lookups below name
            // columns that are not in the result set.
            string sinh = useInheritedValues ? "inh_" : "";
            driver.Tariffmodel = reader.GetFieldValue<int>($"{sinh}tariffmodel");
            driver.Timamodel = reader.GetFieldValue<long>($"{sinh}id_timamodel");
            driver.Lang = reader.GetFieldValue<long>($"{sinh}lang");
            driver.Law = reader.GetFieldValue<long>($"{sinh}law");
            driver.Prop0 = reader.GetFieldValue<long>($"{sinh}prop0");
            driver.Prop1 = reader.GetFieldValue<long>($"{sinh}prop1");
            driver.Prop2 = reader.GetFieldValue<long>($"{sinh}prop2");
            driver.Prop3 = reader.GetFieldValue<long>($"{sinh}prop3");
            driver.Prop4 = reader.GetFieldValue<long>($"{sinh}prop4");
            // stamp is always read unprefixed, whatever the inherited-values setting.
            driver.StampByte = reader.GetFieldValue<byte[]>("stamp");
            driver.MilogBaseSalaryCent = reader.GetFieldValue<int>($"{sinh}milog_base_salary_cent");
            driver.MilogMinSalaryCent = reader.GetFieldValue<int>($"{sinh}milog_min_salary_cent");
            driver.MilogFlags = reader.GetFieldValue<int>($"{sinh}milog_flags");

            return driver;
        }

        /// <summary>
        /// Uses the same column names without the inh_ prefix, so these parameters carry the
        /// driver's own values rather than inherited ones. Nullable reference and date properties
        /// go through AddWithNullableValue. The country of establishment is given an explicit
        /// TinyInt type to match its byte column.
        /// </summary>
        private void AddValues(Driver entity, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@ix_driver", entity.IxDriver);

            sqlc.Parameters.AddWithNullableValue("@name_card", entity.CardName);
            sqlc.Parameters.AddWithNullableValue("@fname", entity.FirstName);
            sqlc.Parameters.AddWithNullableValue("@surname", entity.SurName);
            sqlc.Parameters.AddWithNullableValue("@date_b", entity.DateBirth);
            sqlc.Parameters.AddWithValue("@tariffmodel", entity.Tariffmodel);
            sqlc.Parameters.AddWithValue("@id_timamodel", entity.Timamodel);
            sqlc.Parameters.AddWithNullableValue("@lang", entity.Lang);
            sqlc.Parameters.AddWithValue("@law", entity.Law);
            sqlc.Parameters.AddWithValue("@prop0", entity.Prop0);
            sqlc.Parameters.AddWithValue("@prop1", entity.Prop1);
            sqlc.Parameters.AddWithValue("@prop2", entity.Prop2);
            sqlc.Parameters.AddWithValue("@prop3", entity.Prop3);
            sqlc.Parameters.AddWithValue("@prop4", entity.Prop4);
            sqlc.Parameters.AddWithNullableValue("@id_personal", entity.PersonalID);
            sqlc.Parameters.AddWithValue("@date_start", entity.StartDate);
            sqlc.Parameters.AddWithValue("@date_end", entity.EndDate);
            sqlc.Parameters.AddWithValue("@groupid", entity.Groupid);
            sqlc.Parameters.AddWithNullableValue("@phone", entity.Phone);
            sqlc.Parameters.AddWithNullableValue("@mobile", entity.Mobile);
            sqlc.Parameters.AddWithNullableValue("@email", entity.Email);
            sqlc.Parameters.AddWithNullableValue("@address1", entity.Address1);
            sqlc.Parameters.AddWithNullableValue("@countrycode", entity.CountryCode);
            sqlc.Parameters.AddWithNullableValue("@postalcode", entity.PostalCode);
            sqlc.Parameters.AddWithNullableValue("@locality", entity.Locality);
            sqlc.Parameters.AddWithNullableValue("@comment", entity.Comment);
            sqlc.Parameters.AddWithValue("@is_activ", entity.IsActive);
            sqlc.Parameters.AddWithValue("@selfDriver", entity.SelfDriver);
            sqlc.Parameters.AddWithValue("@start_calculation", entity.StartCalculation);
            sqlc.Parameters.AddWithValue("@target_time", entity.TargetSeconds);
            sqlc.Parameters.AddWithValue("@saldo_intern", entity.SaldoInternSeconds);
            sqlc.Parameters.AddWithValue("@saldo_law", entity.SaldoLawSeconds);
            sqlc.Parameters.AddWithValue("@saldo_vacation", entity.SaldoVacationSeconds);
            sqlc.Parameters.AddWithNullableValue("@drvlicnr", entity.Drvlicnr);
            sqlc.Parameters.AddWithNullableValue("@drvlicissuer", entity.Drvlicissuer);
            sqlc.Parameters.AddWithValue("@drvlicexpiry", entity.Drvlicexpiry);
            sqlc.Parameters.AddWithValue("@milog_base_salary_cent", entity.MilogBaseSalaryCent);
            sqlc.Parameters.AddWithValue("@milog_min_salary_cent", entity.MilogMinSalaryCent);
            sqlc.Parameters.AddWithValue("@milog_flags", entity.MilogFlags);
            sqlc.Parameters.AddWithNullableValue("@UniqueId", entity.UniqueId);
            sqlc.Parameters.AddWithNullableValue("@country_establishment", entity.CountryOfEstablishment, SqlDbType.TinyInt);
        }
    }
}
