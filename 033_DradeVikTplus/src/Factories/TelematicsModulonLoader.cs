/*
 * Stores per-driver export state and the set of drivers and groups picked for export in two SQL
 * Server tables, and queries driver events to find the earliest one changed since the last export.
 * Methods with no connection argument open their own SqlConnectionWrapper from ConnectionString.
 * Overloads that take a SqlConnection and SqlTransaction run on the caller's connection, so a
 * caller can combine several of them in one transaction. Private helpers map reader rows to
 * TelematicsModulonExportDetails and TelematicsModulonExportEntities objects and back to command
 * parameters. CreateTables builds both tables only when they are absent, so it can be run more
 * than once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Factories
{
    public class TelematicsModulonLoader
    {
        /// <summary>
        /// Read only by the methods that open their own wrapper; the overloads that take a
        /// SqlConnection ignore it.
        /// </summary>
        public string ConnectionString { get; private set; }

        public TelematicsModulonLoader(string connectionString)
        {
            ConnectionString = connectionString;
        }
        /// <summary>
        /// Names of the two tables that CreateTables builds and the queries below use.
        /// </summary>
        public const string TableNameExportEntities = "t_telematics_modulon_export_entities";
        public const string TableNameExportDetails = "t_telematics_modulon_export_details";

        /// <summary>
        /// Returns the earliest edatetime among this driver's events whose stamp is greater than
        /// the stored LastEventsStamp, or null when none match. Only events inside the window that
        /// ends at LastDateTo and starts daysBack days earlier are searched.
        /// </summary>
        public DateTime? GetChangedEventsDateSinceLastExport(TelematicsModulonExportDetails driverDetails, int daysBack, SqlConnection conn)
        {
            // Example: with LastDateTo at midnight of day D and daysBack = 3, the window runs from
            // D-3 (inclusive) to D (exclusive).
            DateTime fromDate = driverDetails.LastDateTo.AddDays(-daysBack);

            // The {0} placeholder is filled by string.Format below. The other values are bound as
            // parameters, and TOP 1 with ascending edatetime yields the earliest match.
            const string sqlText = @"
                select TOP 1 edatetime 
                from t_events_base eb
            	INNER JOIN t_actuators_ids AS ai ON ai.id = eb.actuator_id     
                WHERE ai.actuator = @driverId
                AND edatetime >= @fromDay AND edatetime < @toDay
                AND eb.etype != {0} --only driver events
                AND eb.stamp > @stamp

                ORDER BY edatetime ASC

            ";

            // Runs on the caller's connection with no transaction, so the connection must already
            // be usable.
            using (var cmd = new SqlCommand(string.Format(sqlText, 2), conn))
            {
                cmd.CommandTimeout = 60;

                cmd.Parameters.AddWithValue("@driverId", driverDetails.DriverId);
                cmd.Parameters.AddWithValue("@fromDay", fromDate);
                cmd.Parameters.AddWithValue("@toDay", driverDetails.LastDateTo);
                // The stamp is compared as binary against eb.stamp, so only rows stamped after the
                // stored value count as changed.
                cmd.Parameters.AddWithValue("@stamp", (byte[])driverDetails.LastEventsStamp);

                var res = cmd.ExecuteScalar();

                // ExecuteScalar gives null when no row matches and DBNull when the column value is
                // NULL; both mean no change was found.
                if (res == null || res == DBNull.Value)
                    return null;

                return (DateTime)res;
            }
        }

        /// <summary>
        /// Returns the export state of one driver, or null when the table has no row for it.
        /// Because driver_id is the primary key, the query finds at most one row.
        /// </summary>
        public TelematicsModulonExportDetails GetDriverDetails(long driverId)
        {
            string condition = "where driver_id = @driver_id";

            using (var sqlWrapper = new SqlConnectionWrapper(ConnectionString))
            {
                var param = new SqlParameter("@driver_id", SqlDbType.BigInt) { Value = driverId };

                  return GetDetails(sqlWrapper.Connection, null, condition, param).FirstOrDefault();             
            }
        }


        /// <summary>
        /// Reads every row, because the empty condition leaves the query without a WHERE clause.
        /// </summary>
        public List<TelematicsModulonExportDetails> GetAllDetails()
        {
            using (var sqlWrapper = new SqlConnectionWrapper(ConnectionString))
            {
                return GetDetails(sqlWrapper.Connection, null, string.Empty);
            }
        }

        /// <summary>
        /// Shared reader for the details table. The condition text is appended verbatim after the
        /// table name, and its values come in through the parameters array. The whole result is
        /// buffered into a list before the reader and command are disposed.
        /// </summary>
        List<TelematicsModulonExportDetails> GetDetails(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            string sqlText = @"
                SELECT driver_id
                      , last_date_from
                      , last_date_to
                      , last_export_datetime
                      , last_events_stamp
                  FROM t_telematics_modulon_export_details  " + condition + @"
                ";

            List<TelematicsModulonExportDetails> res = new List<TelematicsModulonExportDetails>();
            using (var cmd = new SqlCommand(sqlText, conn, tran))
            {
                cmd.CommandTimeout = 60;

                cmd.Parameters.AddRange(parameters);


                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        res.Add(CreateDetails(reader));
                }
            }
            return res;
        }

        /// <summary>
        /// Inserts or updates the export state of each driver in the list, keyed on driver_id, and
        /// returns how many items changed a row. An empty list returns 0 without touching the
        /// database.
        /// </summary>
        public int SaveDetails(List<TelematicsModulonExportDetails> list, SqlConnection conn, SqlTransaction tran)
        {
            const string sqlText = @"
                IF EXISTS (SELECT *
                    FROM t_telematics_modulon_export_details  
                    WHERE driver_id = @driver_id) BEGIN

                    UPDATE t_telematics_modulon_export_details SET 
                    driver_id = @driver_id
                    , last_date_from = @last_date_from
                    , last_date_to = @last_date_to
                    , last_events_stamp = @last_events_stamp
                    , last_export_datetime = @last_export_datetime

                    WHERE driver_id = @driver_id
                END ELSE BEGIN
                        INSERT INTO t_telematics_modulon_export_details 
                        (driver_id
                        , last_date_from
                        , last_date_to
                        , last_events_stamp
                        , last_export_datetime
                        ) 
                        VALUES (@driver_id
                        , @last_date_from
                        , @last_date_to
                        , @last_events_stamp
                        , @last_export_datetime
                        );
                END

            ";

            // One command object is reused for every item. Only its parameters change between
            // executions.
            int count = 0;
            using (var sqlc = new SqlCommand(sqlText, conn, tran))
            {
                sqlc.CommandTimeout = 300;

                foreach (var details in list)
                {
                    // AddWithValue appends rather than replaces, so without Clear the second item
                    // would add a second @driver_id and the command would fail.
                    sqlc.Parameters.Clear();
                    AddValuesDetails(details, sqlc);

                    // The number reported is the row count of whichever branch ran, the UPDATE or
                    // the INSERT, so each successful item adds one.
                    if (sqlc.ExecuteNonQuery()  > 0)
                        count++;
                }
            }

            return count;

        }

        /// <summary>
        /// Deletes the details row of each listed driver. It returns false if any driver had no
        /// row, but it still tries the remaining drivers; an empty list returns true.
        /// </summary>
        public bool DeleteDetails(List<TelematicsModulonExportDetails> list, SqlConnection conn, SqlTransaction tran)
        {
            const string sqlText = @"DELETE FROM t_telematics_modulon_export_details WHERE 
                        driver_id = @driver_id";

            bool res = true;
            using (var sqlc = new SqlCommand(sqlText, conn, tran))
            {
                // One typed parameter is created once and only its Value is reset per item, unlike
                // SaveDetails, which rebuilds its parameters.
                var driverId_Param = new SqlParameter("@driver_id", SqlDbType.BigInt);

                sqlc.Parameters.Add(driverId_Param);

                foreach (var details in list)
                {
                    driverId_Param.Value = details.DriverId;

                    if (sqlc.ExecuteNonQuery() == 0)
                        res = false;
                }
            }

            return res;

        }

        /// <summary>
        /// Maps the current reader row by column name. All five columns are NOT NULL in the table,
        /// so non-nullable reads are used. The prefix defaults to empty, and callers here pass
        /// none.
        /// </summary>
        TelematicsModulonExportDetails CreateDetails(SqlDataReader reader, string columnNamePrefix = "")
        {
            TelematicsModulonExportDetails a = new TelematicsModulonExportDetails();

            a.DriverId = reader.GetFieldValue<long>(columnNamePrefix + "driver_id");
            a.LastDateFrom= reader.GetFieldValue<DateTime>(columnNamePrefix + "last_date_from");
            a.LastDateTo = reader.GetFieldValue<DateTime>(columnNamePrefix + "last_date_to");
            a.LastEventsStamp = reader.GetFieldValue<byte[]>(columnNamePrefix + "last_events_stamp");
            a.LastExportDateTime = reader.GetFieldValue<DateTime>(columnNamePrefix + "last_export_datetime");
            return a;
        }

        /// <summary>
        /// Parameter names must match the ones in the SaveDetails SQL. The order of adding does not
        /// matter because parameters bind by name.
        /// </summary>
        void AddValuesDetails(TelematicsModulonExportDetails a, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@driver_id", a.DriverId);
            sqlc.Parameters.AddWithValue("@last_date_from", a.LastDateFrom);
            sqlc.Parameters.AddWithValue("@last_date_to", a.LastDateTo);
            sqlc.Parameters.AddWithValue("@last_export_datetime", a.LastExportDateTime);
            sqlc.Parameters.AddWithValue("@last_events_stamp", (byte[])a.LastEventsStamp);
        }


        /// <summary>
        /// Loads every entity row using an empty condition, on a connection opened just for this
        /// call.
        /// </summary>
        public List<TelematicsModulonExportEntities> GetAllEntities()
        {
            using (var sqlWrapper = new SqlConnectionWrapper(ConnectionString))
            {
                return GetEntities(sqlWrapper.Connection, null, string.Empty);
            }
        }

        /// <summary>
        /// Saves the entities in their own ReadCommitted transaction. The returned count comes back
        /// only after Commit; any exception rolls the whole batch back and is rethrown.
        /// </summary>
        public int SaveEntities(IEnumerable<TelematicsModulonExportEntities> entities)
        {
            int res = 0;
            using (var sqlWrapper = new SqlConnectionWrapper(ConnectionString, System.Data.IsolationLevel.ReadCommitted))
            {
                try
                {
                    res = SaveEntities(entities, sqlWrapper.Connection, sqlWrapper.Transaction);
                    sqlWrapper.Transaction.Commit();
                }
                catch
                {
                    sqlWrapper.Transaction.Rollback();
                    throw;
                }
            }
            return res;
        }

        /// <summary>
        /// Writes each entity: Id &lt;= 0 means a new row and is inserted, any other Id updates the
        /// row with that id. Returns the number of entities that were inserted or that matched a
        /// row.
        /// </summary>
        public int SaveEntities(IEnumerable<TelematicsModulonExportEntities> list, SqlConnection conn, SqlTransaction tran)
        {
            const string insertTextSql = @"insert into t_telematics_modulon_export_entities 
                    (driver_id, group_id, include_sub_groups) output INSERTED.id
                    values  (@driver_id, @group_id, @include_sub_groups)";

            // The update sets include_sub_groups as well, so a changed flag is stored.
            const string updateTextSql = @"update t_telematics_modulon_export_entities set 
                        driver_id = @driver_id,
                        group_id = @group_id,
                        include_sub_groups = @include_sub_groups
                        where id =  @id";

            
            int count = 0;
            // The command starts with empty text, because each item sets the insert or update text
            // before it runs.
            using (var sqlc = new SqlCommand("", conn, tran))
            {
                sqlc.CommandTimeout = 300;

                foreach (var entity in list)
                {
                    bool isInsert = entity.Id <= 0;

                    sqlc.CommandText = isInsert ? insertTextSql : updateTextSql;

                    sqlc.Parameters.Clear();
                    AddValuesEntities(entity, sqlc, isInsert);

                    if (isInsert)
                    {
                        // OUTPUT INSERTED.id makes the insert return the new identity value as a
                        // scalar. Storing it back in entity.Id means a later save of the same
                        // object takes the update path.
                        entity.Id = Convert.ToInt32(sqlc.ExecuteScalar());

                        if (entity.Id > 0)
                            count++;
                    }
                    else
                    {
                        // An update counts only if a row with that id still exists.
                        if (sqlc.ExecuteNonQuery() > 0)
                            count++;
                    }
                }

            }
            return count;
        }

        /// <summary>
        /// Replaces the entire entity table with the given list: the delete and the saves share one
        /// ReadCommitted transaction, so no other session sees the table empty under that isolation
        /// level.
        /// </summary>
        public int DeleteAllAndSaveEntities(IEnumerable<TelematicsModulonExportEntities> entities)
        {
            int res = 0;
            using (var sqlWrapper = new SqlConnectionWrapper(ConnectionString, System.Data.IsolationLevel.ReadCommitted))
            {
                try
                {
                    DeleteAllEntities(sqlWrapper.Connection, sqlWrapper.Transaction);
                    res = SaveEntities(entities, sqlWrapper.Connection, sqlWrapper.Transaction);
                    sqlWrapper.Transaction.Commit();
                }
                catch {
                    // Rolls back, so the delete is undone, and rethrows, so callers cannot take a
                    // failure for saving an empty list.
                    sqlWrapper.Transaction.Rollback();
                    throw;
                }
            }
            return res;
        }

        /// <summary>
        /// Runs with a null transaction, so each delete takes effect on its own and earlier deletes
        /// remain if a later one throws.
        /// </summary>
        public bool DeleteEntities(List<TelematicsModulonExportEntities> list)
        {
            using (var sqlWrapper = new SqlConnectionWrapper(ConnectionString))
            {
                return DeleteEntities(list, sqlWrapper.Connection, null);
            }
        }

        /// <summary>
        /// Empties the entity table with no WHERE clause. It is meant to run inside the caller's
        /// transaction, as DeleteAllAndSaveEntities does.
        /// </summary>
        public void DeleteAllEntities(SqlConnection conn, SqlTransaction tran)
        {
            const string sqlText = @"delete from t_telematics_modulon_export_entities";

            using (var sqlc = new SqlCommand(sqlText, conn, tran))
            {
                sqlc.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes entities by id. It returns false if any id matched no row but still processes
        /// the rest of the list; an empty list returns true.
        /// </summary>
        public bool DeleteEntities(List<TelematicsModulonExportEntities> list, SqlConnection conn, SqlTransaction tran)
        {
            const string sqlText = @"delete from t_telematics_modulon_export_entities where 
                        id = @id";

            bool res = true;
            using (var sqlc = new SqlCommand(sqlText, conn, tran))
            {
                var idParam = new SqlParameter("@id", SqlDbType.Int);
               
                sqlc.Parameters.Add(idParam);

                foreach (var tacho in list)
                {
                    idParam.Value = tacho.Id;

                    if (sqlc.ExecuteNonQuery() == 0)
                        res = false;
                }
            }

            return res;

        }

        /// <summary>
        /// Shared reader for the entity table. As in GetDetails, the condition is appended verbatim
        /// and the result is fully buffered before the reader closes.
        /// </summary>
        List<TelematicsModulonExportEntities> GetEntities(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            string sqlText = @"
                SELECT id
                       , driver_id
                      ,group_id
                      ,include_sub_groups
                  FROM t_telematics_modulon_export_entities  " + condition + @"
                ";

            List<TelematicsModulonExportEntities> res = new List<TelematicsModulonExportEntities>();
            using (var cmd = new SqlCommand(sqlText, conn, tran))
            {
                cmd.CommandTimeout = 60;
                cmd.Parameters.AddRange(parameters);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        res.Add(CreateEntities(reader));
                }
            }
            return res;

        }

        /// <summary>
        /// driver_id and group_id are nullable columns and are read as long?. include_sub_groups is
        /// NOT NULL in the table and is read as bool.
        /// </summary>
        TelematicsModulonExportEntities CreateEntities(SqlDataReader reader, string columnNamePrefix = "")
        {
            TelematicsModulonExportEntities a = new TelematicsModulonExportEntities();
            a.Id = reader.GetFieldValue<int>(columnNamePrefix + "id");
            a.DriverId = reader.GetFieldValue<long?>(columnNamePrefix + "driver_id");
            a.GroupId = reader.GetFieldValue<long?>(columnNamePrefix + "group_id");
            a.IncludeSubGroups = reader.GetFieldValue<bool>(columnNamePrefix + "include_sub_groups");
            return a;
        }

        void AddValuesEntities(TelematicsModulonExportEntities a, SqlCommand sqlc, bool isInsert)
        {

            //ignore id field, auto generated identity
            if (!isInsert)
                sqlc.Parameters.AddWithValue("@id", a.Id);

            sqlc.Parameters.AddWithNullableValue("@driver_id", a.DriverId);
            sqlc.Parameters.AddWithNullableValue("@group_id", a.GroupId);
            sqlc.Parameters.AddWithNullableValue("@include_sub_groups", a.IncludeSubGroups);
        }


        /// <summary>
        /// Runs several batches one after another on the caller's command by swapping CommandText.
        /// Each batch checks for the object first, so a repeated run leaves existing tables and
        /// indexes in place. The foreign keys require t_drivers and t_groups to exist already.
        /// </summary>
        public static void CreateTables(System.Data.SqlClient.SqlCommand sqlCmd)
        {
            // The details table holds one row per driver, keyed by driver_id, with an 8-byte
            // binary stamp that GetChangedEventsDateSinceLastExport compares against event stamps.
            var sql =
                @"IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_telematics_modulon_export_details') 
                            AND OBJECTPROPERTY(id, N'IsUserTable') = 1) begin
                            CREATE TABLE [t_telematics_modulon_export_details](
	                            [driver_id] [bigint] NOT NULL,
	                            [last_date_from] [datetime] NOT NULL,
	                            [last_date_to] [datetime] NOT NULL,
	                            [last_export_datetime] [datetime] NOT NULL,
	                            [last_events_stamp] [binary](8) NOT NULL,
                             CONSTRAINT [PK_t_telematics_modulon_export_details] PRIMARY KEY CLUSTERED ([driver_id] ASC)
                            ) ON [PRIMARY]
                            ;

                            ALTER TABLE t_telematics_modulon_export_details WITH CHECK ADD  CONSTRAINT [FK_t_telematics_modulon_export_details_t_drivers] 
                            FOREIGN KEY([driver_id])
                            REFERENCES [t_drivers] ([ix_driver])
                            ;

                            ALTER TABLE t_telematics_modulon_export_details CHECK CONSTRAINT [FK_t_telematics_modulon_export_details_t_drivers]
                            ;
                        END
                    ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();

            // Each entity row names a driver or a group, both nullable. include_sub_groups
            // defaults to 1 when an insert leaves it out.
            sql = @"
                IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_telematics_modulon_export_entities') 
                                            AND OBJECTPROPERTY(id, N'IsUserTable') = 1) begin
                        CREATE TABLE [t_telematics_modulon_export_entities](
	                        [id] [int] IDENTITY(1,1) NOT NULL,
	                        [driver_id] [bigint] NULL,
	                        [group_id] [bigint] NULL,
	                        [include_sub_groups] [bit] NOT NULL,
                            CONSTRAINT [PK_t_telematics_modulon_export_entities] PRIMARY KEY CLUSTERED ([id] ASC)
                        ) ON [PRIMARY]
                        ;

                        ALTER TABLE [t_telematics_modulon_export_entities] ADD  CONSTRAINT [DF_t_telematics_modulon_export_entities_include_sub_groups]  DEFAULT ((1)) FOR [include_sub_groups]
                        ;

                        ALTER TABLE [t_telematics_modulon_export_entities]  WITH CHECK ADD  CONSTRAINT [FK_t_telematics_modulon_export_entities_t_drivers] FOREIGN KEY([driver_id])
                        REFERENCES [t_drivers] ([ix_driver])
                        ;

                        ALTER TABLE [t_telematics_modulon_export_entities] CHECK CONSTRAINT [FK_t_telematics_modulon_export_entities_t_drivers]
                        ;

                        ALTER TABLE [t_telematics_modulon_export_entities]  WITH CHECK ADD  CONSTRAINT [FK_t_telematics_modulon_export_entities_t_groups] FOREIGN KEY([group_id])
                        REFERENCES [t_groups] ([ix_group])
                        ;

                        ALTER TABLE [t_telematics_modulon_export_entities] CHECK CONSTRAINT [FK_t_telematics_modulon_export_entities_t_groups]
                        ;
                END             
                ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();


            // Takes the text before the first dot of the product version. Example: "15.0.2000.5"
            // has its first dot at position 3, substring from 0 with length 3 yields "15", and the
            // scalar converts to 15.
            sql = @"
            --check if SQLServer > 2005 (will support condition unique indexes)
                declare @version varchar(30), @majorversion varchar(4)
                select @version = CONVERT(VARCHAR(128), SERVERPROPERTY ('productversion')) 

                select substring( @version, 0, charindex('.', @version)) as majorversion
             ";

            sqlCmd.CommandText = sql;
            var majorVersion = System.Convert.ToInt32(sqlCmd.ExecuteScalar());
            // Filtered indexes with a WHERE clause need major version 10 or later, so older
            // servers skip this step and get no uniqueness checks on these columns.
            if (majorVersion > 9)
            {
                // Each filtered unique index allows any number of NULLs but at most one row per
                // non-null driver_id or group_id. A duplicate then makes SaveEntities throw, and
                // its transaction rolls back.
                sql = @"
                    IF NOT EXISTS(SELECT* FROM sys.indexes WHERE name= 'IX_UniqueDriverId' AND object_id = OBJECT_ID('t_telematics_modulon_export_entities'))
                    BEGIN
                        CREATE UNIQUE INDEX IX_UniqueDriverId
                            ON t_telematics_modulon_export_entities(driver_id)
                            WHERE driver_id IS NOT NULL;
                    END

                    IF NOT EXISTS(SELECT* FROM sys.indexes WHERE name= 'IX_UniqueGroupId' AND object_id = OBJECT_ID('t_telematics_modulon_export_entities'))
                    BEGIN
                            CREATE UNIQUE INDEX IX_UniqueGroupId
                              ON t_telematics_modulon_export_entities(group_id)
                              WHERE group_id IS NOT NULL;
                    END
                    ";
                sqlCmd.CommandText = sql;
                sqlCmd.ExecuteNonQuery();

            }

        }
    }
}
