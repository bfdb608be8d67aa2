/*
 * Gives blocking callers reads, writes and deletes of t_groups rows, plus waiting forms of the
 * asynchronous driver and vehicle stores. The group read and delete open a connection of their
 * own. The group store opens a ReadCommitted wrapper whose transaction covers both the key
 * allocation and the insert or update. A Group's IsNotNull flag picks insert or update, and it is
 * set to true once the store has committed. The driver and vehicle methods run the async methods
 * to completion through AsyncHelper.Wait and return the object they were given.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using AsyncBridge;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus
{
    /// <summary>
    /// The synchronous reads and writes of 044's DbWrapper (the web service layer): groups
    /// (t_groups, the columns of Group's DBMap attributes) on connections of their own, and the
    /// driver and vehicle stores of the other partial files, waited for.
    /// </summary>
    public partial class DataStoreService
    {
        /// <summary>
        /// The select list of RetrieveGroupByPKSync; the reader looks each column up by name, so
        /// the order here does not matter. stamp is read, but neither statement in StoreGroupSync
        /// sets it.
        /// </summary>
        private const string GroupColumns = @"ix_group, parent, name, tariffmodel, id_timamodel, lang, law
                    ,prop0, prop1, prop2, prop3, prop4, stamp
                    ,milog_base_salary_cent, milog_min_salary_cent, milog_flags
                    ,country_establishment_drivers, country_establishment_vehicles
                    ,last_changed_by, last_changed_on, timaterminaldisplay_id, external_id";

        /// <summary>
        /// The group of the key; null when there is none.
        /// </summary>
        public Group RetrieveGroupByPKSync(long ixGroup)
        {
            // The connection is disposed on every return path, including the early null return for
            // an unknown key.
            using (SqlConnection connection = GetSqlConnection())
            using (var command = new SqlCommand("select " + GroupColumns + " from t_groups where ix_group = @ix_group", connection))
            {
                command.Parameters.AddWithValue("@ix_group", ixGroup);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    // Only the first row is read; a key with no row gives null, not an exception.
                    if (!reader.Read())
                        return null;
                    // The second argument of each GetFieldValue is that column's fallback value.
                    // The two milog salary columns fall back to -1, while the other numeric
                    // columns fall back to 0.
                    return new Group(reader.GetFieldValue<long>("ix_group", 0L))
                    {
                        Parent = reader.GetFieldValue<long?>("parent", null),
                        Name = reader.GetFieldValue<string>("name", null),
                        Tariffmodel = reader.GetFieldValue<int>("tariffmodel", 0),
                        Timamodel = reader.GetFieldValue<long>("id_timamodel", 0L),
                        Lang = reader.GetFieldValue<long>("lang", 0L),
                        Law = reader.GetFieldValue<long>("law", 0L),
                        Prop0 = reader.GetFieldValue<long>("prop0", 0L),
                        Prop1 = reader.GetFieldValue<long>("prop1", 0L),
                        Prop2 = reader.GetFieldValue<long>("prop2", 0L),
                        Prop3 = reader.GetFieldValue<long>("prop3", 0L),
                        Prop4 = reader.GetFieldValue<long>("prop4", 0L),
                        StampByte = reader.GetFieldValue<byte[]>("stamp", null),
                        MilogBaseSalaryCent = reader.GetFieldValue<int>("milog_base_salary_cent", -1),
                        MilogMinSalaryCent = reader.GetFieldValue<int>("milog_min_salary_cent", -1),
                        MilogFlags = reader.GetFieldValue<int>("milog_flags", 0),
                        CountryOfEstablishmentForDrivers = reader.GetFieldValue<NationNumeric?>("country_establishment_drivers", null),
                        CountryOfEstablishmentForVehicles = reader.GetFieldValue<NationNumeric?>("country_establishment_vehicles", null),
                        LastChangedBy = reader.GetFieldValue<long?>("last_changed_by", null),
                        LastChangedOn = reader.GetFieldValue<DateTime?>("last_changed_on", null),
                        TimaTerminalDisplayId = reader.GetFieldValue<long?>("timaterminaldisplay_id", null),
                        ExternalId = reader.GetFieldValue<string>("external_id", null),
                    };
                }
            }
        }

        /// <summary>
        /// Inserts a new group (IsNotNull false; its key from the id counters) or updates a stored
        /// one, in one transaction, and returns it.
        /// </summary>
        public Group StoreGroupSync(Group group)
        {
            // The key allocation and the write share this transaction. CommitAndClose is reached
            // only after the command has run, so an exception on the way leaves the work
            // uncommitted.
            using (SqlConnectionWrapper wrapper = CreateSqlConnectionWrapper(IsolationLevel.ReadCommitted))
            {
                // Only a new group draws a key from the counter; a stored group keeps its IxGroup.
                if (!group.IsNotNull)
                    group.IxGroup = LoaderHelpers.AllocateIds(AllocateIdTable.TGroups, 1, wrapper.Connection, wrapper.Transaction);
                // IsNotNull is still unchanged at this point, because it is set only after the
                // commit. So a group that was new when the method began takes the insert branch,
                // even though it now has a key.
                string sql = group.IsNotNull
                    ? @"update t_groups set parent = @parent, name = @name, tariffmodel = @tariffmodel, id_timamodel = @id_timamodel
                        ,lang = @lang, law = @law, prop0 = @prop0, prop1 = @prop1, prop2 = @prop2, prop3 = @prop3, prop4 = @prop4
                        ,milog_base_salary_cent = @milog_base_salary_cent, milog_min_salary_cent = @milog_min_salary_cent, milog_flags = @milog_flags
                        ,country_establishment_drivers = @country_establishment_drivers, country_establishment_vehicles = @country_establishment_vehicles
                        ,last_changed_by = @last_changed_by, last_changed_on = @last_changed_on, timaterminaldisplay_id = @timaterminaldisplay_id
                        ,external_id = @external_id
                        where ix_group = @ix_group"
                    : @"insert into t_groups (ix_group, parent, name, tariffmodel, id_timamodel, lang, law
                        ,prop0, prop1, prop2, prop3, prop4, milog_base_salary_cent, milog_min_salary_cent, milog_flags
                        ,country_establishment_drivers, country_establishment_vehicles
                        ,last_changed_by, last_changed_on, timaterminaldisplay_id, external_id)
                        values (@ix_group, @parent, @name, @tariffmodel, @id_timamodel, @lang, @law
                        ,@prop0, @prop1, @prop2, @prop3, @prop4, @milog_base_salary_cent, @milog_min_salary_cent, @milog_flags
                        ,@country_establishment_drivers, @country_establishment_vehicles
                        ,@last_changed_by, @last_changed_on, @timaterminaldisplay_id, @external_id)";
                using (var command = new SqlCommand(sql, wrapper.Connection, wrapper.Transaction))
                {
                    // The update uses @ix_group in its where clause, and the insert uses it as the
                    // value of the key column. Both statements use the same parameter names, so
                    // one parameter list serves both.
                    command.Parameters.AddWithValue("@ix_group", group.IxGroup);
                    // The explicit SqlDbType gives these possibly null values a column type,
                    // because a null value by itself carries none.
                    command.Parameters.AddWithNullableValue("@parent", group.Parent, SqlDbType.BigInt);
                    command.Parameters.AddWithNullableValue("@name", group.Name, SqlDbType.NVarChar);
                    command.Parameters.AddWithValue("@tariffmodel", group.Tariffmodel);
                    command.Parameters.AddWithValue("@id_timamodel", group.Timamodel);
                    command.Parameters.AddWithValue("@lang", group.Lang);
                    command.Parameters.AddWithValue("@law", group.Law);
                    command.Parameters.AddWithValue("@prop0", group.Prop0);
                    command.Parameters.AddWithValue("@prop1", group.Prop1);
                    command.Parameters.AddWithValue("@prop2", group.Prop2);
                    command.Parameters.AddWithValue("@prop3", group.Prop3);
                    command.Parameters.AddWithValue("@prop4", group.Prop4);
                    command.Parameters.AddWithValue("@milog_base_salary_cent", group.MilogBaseSalaryCent);
                    command.Parameters.AddWithValue("@milog_min_salary_cent", group.MilogMinSalaryCent);
                    command.Parameters.AddWithValue("@milog_flags", group.MilogFlags);
                    // The nullable enum is stored as its numeric value in a tinyint column, and
                    // null stays null.
                    command.Parameters.AddWithNullableValue("@country_establishment_drivers", (byte?)group.CountryOfEstablishmentForDrivers, SqlDbType.TinyInt);
                    command.Parameters.AddWithNullableValue("@country_establishment_vehicles", (byte?)group.CountryOfEstablishmentForVehicles, SqlDbType.TinyInt);
                    command.Parameters.AddWithNullableValue("@last_changed_by", group.LastChangedBy, SqlDbType.BigInt);
                    command.Parameters.AddWithNullableValue("@last_changed_on", group.LastChangedOn, SqlDbType.DateTime);
                    command.Parameters.AddWithNullableValue("@timaterminaldisplay_id", group.TimaTerminalDisplayId, SqlDbType.BigInt);
                    command.Parameters.AddWithNullableValue("@external_id", group.ExternalId, SqlDbType.VarChar);
                    // An update whose ix_group matches no row affects zero rows and raises no
                    // error, because the returned row count is not checked.
                    command.ExecuteNonQuery();
                }
                wrapper.CommitAndClose();
            }
            // If the store throws, IxGroup already holds the allocated key while IsNotNull stays
            // false. Calling again would then allocate another key.
            group.IsNotNull = true;
            return group;
        }

        /// <summary>
        /// Deletes the group's row; the database's references (subgroups, drivers, vehicles, links,
        /// users, company cards) refuse the delete of a group still in use.
        /// </summary>
        public void DeleteGroupSync(Group group)
        {
            using (SqlConnection connection = GetSqlConnection())
            using (var command = new SqlCommand("delete from t_groups where ix_group = @ix_group", connection))
            {
                // Only IxGroup is used; the other fields of the group play no part in the delete.
                command.Parameters.AddWithValue("@ix_group", group.IxGroup);
                // The delete runs without a transaction. A key with no row deletes nothing and
                // raises no error.
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// StoreDriverAndActuator, waited for.
        /// </summary>
        public Driver StoreDriverAndActuatorSync(Driver driver)
        {
            // The caller blocks until StoreDriverAndActuator has finished, and any exception it
            // throws comes out here.
            using (var wait = AsyncHelper.Wait)
                wait.Run(StoreDriverAndActuator(driver));
            // This is the same instance the async store returns, so the caller sees every change
            // that store made to it.
            return driver;
        }

        /// <summary>
        /// The vehicle of the key (RetrieveVehicleByPkAsync) on a connection of its own; null when
        /// there is none.
        /// </summary>
        public Vehicle RetrieveVehicleByPk(long ixVehicle)
        {
            // Stays null unless the read yields a vehicle through the callback.
            Vehicle vehicle = null;
            // The wait is the inner using, so it is disposed first. The read therefore finishes
            // before this connection is closed.
            using (SqlConnection connection = GetSqlConnection())
            using (var wait = AsyncHelper.Wait)
                wait.Run(RetrieveVehicleByPkAsync(ixVehicle, connection, null), result => vehicle = result);
            return vehicle;
        }

        /// <summary>
        /// StoreVehicleAndEventSource, waited for.
        /// </summary>
        public Vehicle StoreVehicleAndEventSourceSync(Vehicle vehicle, bool setVehicleAsInternalOnCreation)
        {
            // StoreVehicleAndEventSource opens its own wrapper and transaction, so no connection
            // is needed here.
            using (var wait = AsyncHelper.Wait)
                wait.Run(StoreVehicleAndEventSource(vehicle, setVehicleAsInternalOnCreation));
            // The argument itself is returned; on success the store has set its IsNotNull, and for
            // a new vehicle its event source's key.
            return vehicle;
        }
    }
}
