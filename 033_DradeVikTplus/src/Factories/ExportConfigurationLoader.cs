/*
 * Loads, saves and deletes export configurations and their ordered column rows in a SQL Server
 * database, and holds the schema scripts that create and extend the two tables. Reads go through
 * Retrieve, which reads the configuration rows and then runs LoadExportConfigurationColumns to
 * attach each configuration's column rows, linking them to export column definitions only when a
 * deep load asked for them. Writes go through the Save overload that takes a connection and
 * transaction: it inserts or updates the configuration row, then deletes and rewrites all of its
 * column rows. The public overloads without a connection open their own connection or transaction
 * through wrapper types, so several saves or deletes can share one transaction by calling the
 * connection-taking overloads. The static CreateTable and Update1 to Update8 methods each run
 * guarded DDL on a command the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using GaltaFen.DataContract.Export;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Maps the configuration table and its child column table to ExportConfiguration and
    /// ExportConfigurationColumn objects, with one configuration owning many column rows keyed by
    /// (export_configuration_id, order_nr).
    /// </summary>
    public class ExportConfigurationLoader
    {
        /// <summary>
        /// The SQL strings below write this table name literally rather than using the constant, so
        /// a rename has to change both.
        /// </summary>
        public const string TableName = "t_export_configuration";
        public const string TableNameConfigurationColumn = "t_export_configuration_column";

        /// <summary>
        /// Each public method that does not take a connection opens a new one from this string.
        /// </summary>
        public string ConnectionString { get; private set; }

        public ExportConfigurationLoader(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// An id of zero or less returns a new, empty ExportConfiguration without touching the
        /// database, while a positive id that matches no row returns null from FirstOrDefault.
        /// </summary>
        public ExportConfiguration GetById(int id, bool deepLoad = false)
        {
            if (id <= 0)
                return new ExportConfiguration();

            var loadCond = "where id = @id";
            var parmId = new SqlParameter("@id", SqlDbType.Int) { Value = id };

            // The export column definitions are loaded through a separate loader before this
            // connection opens, and only when deepLoad is set; without them the column rows are
            // still loaded but their ExportColumn stays unset.
            var list = deepLoad ? this.GetExportColumnList() : null;

            // No transaction is passed to Retrieve, so the reads run on the bare connection.
            using (var connWrapper = new SqlConnectionWrapper(ConnectionString, IsolationLevel.Unspecified)) {
                return Retrieve(
                    connWrapper.Connection,
                    null,
                    loadCond,
                    list,
                    new SqlParameter[] { parmId }
                    ).FirstOrDefault();
            }
        }

        /// <summary>
        /// Passes an empty condition, so Retrieve reads every configuration row, each followed by
        /// its own column query.
        /// </summary>
        public List<ExportConfiguration> GetAll(bool deepLoad = false)
        {
            var list = deepLoad ? this.GetExportColumnList() : null;

            using (var connWrapper = new SqlConnectionWrapper(ConnectionString, IsolationLevel.Unspecified)) {
                return Retrieve(
                    connWrapper.Connection,
                    null,
                    string.Empty,
                    list
                    );
            }
        }

        /// <summary>
        /// Saves every entity inside one ReadCommitted transaction and returns how many saved
        /// fully; the transaction is committed even when some entities report false, so those
        /// partial writes are kept, and an exception leaves the commit unreached.
        /// </summary>
        public int Save(List<ExportConfiguration> entities)
        {
            int count = 0;
            // The wrapper is built with the connection string and isolation level; its Connection
            // and Transaction are passed to each per-entity save so all of them share one
            // transaction.
            using (SqlCommandWrapper sqlWrapper = new SqlCommandWrapper(null, ConnectionString, IsolationLevel.ReadCommitted)) {
                foreach (var item in entities) {
                    if (Save(item, sqlWrapper.Connection, sqlWrapper.Transaction)) {
                        count++;
                    }
                }
                sqlWrapper.CommitAndClose();
            }
            return count;
        }
        /// <summary>
        /// Unlike the list overload, a false result from the inner save rolls the whole transaction
        /// back, so neither the configuration row nor its column rows remain.
        /// </summary>
        public bool Save(ExportConfiguration entity)
        {
            bool result;

            using (SqlCommandWrapper sqlWrapper = new SqlCommandWrapper(null, ConnectionString, IsolationLevel.ReadCommitted)) {
                if (Save(entity, sqlWrapper.Connection, sqlWrapper.Transaction)) {
                    sqlWrapper.CommitAndClose();
                    result = true;
                }
                else {
                    sqlWrapper.Transaction.Rollback();
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Chooses insert or update by Id: zero or less inserts a new row, anything else updates
        /// the row with that id. It then always rewrites the column rows, and returns true only if
        /// both the main statement and every column insert affected a row.
        /// </summary>
        public bool Save(ExportConfiguration entity, SqlConnection conn, SqlTransaction tran)
        {
            string cmdText;

            bool isInsert = false;

            if (entity.Id <= 0) {
                // OUTPUT INSERTED.id returns the identity value the server generated, which
                // ExecuteScalar reads below.
                cmdText = @"insert into t_export_configuration (
                     name
                    ,include_header_row
                    ,is_line_per_export_code
                    ,is_fixed_length_output
                    ,group_by
                    ,quote_char
                    ,field_separator
                    ,decimal_separator
                    ,file_name_template
                    ,export_path
                    ,driver_time_activities_is_shift_times
                    ,driver_time_activities_minimum_daily_rest_in_minutes
                    ,driver_time_activities_maximum_standby_time_in_minutes
                    ,driver_time_activities_pause_less_than_15_min_as_work
                    ,driver_time_activities_shift_date_setting
                    ,skip_row_condition_script
                    ,sum_work_drive_standby_in_driver_events
                    ,sum_event_types_in_driver_events 
                    ,group_consecutive_same_type_events_in_driver_events
                    ,only_export_drivers_with_entry_dates_in_the_selected_range
                    ,ignore_nocard_events_in_driver_events
                            ) output INSERTED.id
                        values  (
                            @name
                            ,@include_header_row
                            ,@is_line_per_export_code
                            ,@is_fixed_length_output
                            ,@group_by
                            ,@quote_char
                            ,@field_separator
                            ,@decimal_separator
                            ,@file_name_template
                            ,@export_path
                            ,@driver_time_activities_is_shift_times
                            ,@driver_time_activities_minimum_daily_rest_in_minutes
                            ,@driver_time_activities_maximum_standby_time_in_minutes
                            ,@driver_time_activities_pause_less_than_15_min_as_work
                            ,@driver_time_activities_shift_date_setting
                            ,@skip_row_condition_script
                            ,@sum_work_drive_standby_in_driver_events
                            ,@sum_event_types_in_driver_events 
                            ,@group_consecutive_same_type_events_in_driver_events
                            ,@only_export_drivers_with_entry_dates_in_the_selected_range
                            ,@ignore_nocard_events_in_driver_events
                            )";
                // Tells AddValues to leave out @id, since the insert text does not reference it.
                isInsert = true;
            }
            else {
                cmdText = @"update t_export_configuration set 
                        name = @name
                        ,include_header_row = @include_header_row
                        ,is_line_per_export_code = @is_line_per_export_code
                        ,is_fixed_length_output = @is_fixed_length_output
                        ,group_by = @group_by
                        ,quote_char = @quote_char
                        ,field_separator = @field_separator
                        ,decimal_separator = @decimal_separator
                        ,file_name_template = @file_name_template
                        ,export_path = @export_path
                        ,driver_time_activities_is_shift_times = @driver_time_activities_is_shift_times
                        ,driver_time_activities_minimum_daily_rest_in_minutes = @driver_time_activities_minimum_daily_rest_in_minutes
                        ,driver_time_activities_maximum_standby_time_in_minutes = @driver_time_activities_maximum_standby_time_in_minutes
                        ,driver_time_activities_pause_less_than_15_min_as_work = @driver_time_activities_pause_less_than_15_min_as_work
                        ,driver_time_activities_shift_date_setting = @driver_time_activities_shift_date_setting
                        ,skip_row_condition_script = @skip_row_condition_script
                        ,sum_work_drive_standby_in_driver_events = @sum_work_drive_standby_in_driver_events
                        ,sum_event_types_in_driver_events = @sum_event_types_in_driver_events
                        ,group_consecutive_same_type_events_in_driver_events = @group_consecutive_same_type_events_in_driver_events
                        ,only_export_drivers_with_entry_dates_in_the_selected_range = @only_export_drivers_with_entry_dates_in_the_selected_range
                        ,ignore_nocard_events_in_driver_events = @ignore_nocard_events_in_driver_events
                        where id =  @id";
            }
            bool result;
            using (var x = new SqlCommand(cmdText, conn, tran)) {
                // Allows up to 300 seconds for this statement, longer than the 60 used for the
                // column inserts and reads.
                x.CommandTimeout = 300;
                AddValues(entity, x, isInsert);
                if (isInsert) {
                    // The new id is written back onto the entity before the column rows are saved,
                    // because SaveExportConfigurationColumns uses entity.Id as their foreign key.
                    entity.Id = Convert.ToInt32(x.ExecuteScalar());
                    result = entity.Id > 0;
                }
                else
                    result = x.ExecuteNonQuery() > 0;
            }
            // The column save is placed before && so it runs even when the main statement failed;
            // swapping the operands would skip it whenever result is false.
            result = SaveExportConfigurationColumns(entity, conn, tran) && result;
            return result;
        }

        /// <summary>
        /// Runs the delete in its own ReadCommitted transaction, committing only when the
        /// configuration row itself was removed and rolling back otherwise, which also restores any
        /// column rows already deleted.
        /// </summary>
        public bool Delete(ExportConfiguration item)
        {
            using (SqlCommandWrapper sqlWrapper = new SqlCommandWrapper(null, ConnectionString, IsolationLevel.ReadCommitted)) {
                if (Delete(item, sqlWrapper.Connection, sqlWrapper.Transaction)) {
                    sqlWrapper.CommitAndClose();
                    return true;
                }
                sqlWrapper.Transaction.Rollback();
                return false;
            }
        }

        /// <summary>
        /// Removes the child column rows first, because the foreign key from the column table to
        /// this table would reject deleting a configuration that still has columns; the child
        /// delete's result is ignored, since a configuration with no columns deletes zero rows
        /// there.
        /// </summary>
        public bool Delete(ExportConfiguration item, SqlConnection conn, SqlTransaction tran)
        {
            DeleteColumnsByExportConfigurationId(item, conn, tran);

            var cmdText = @"
                delete from t_export_configuration where id = @id";

            using (var x = new SqlCommand(cmdText, conn, tran)) {
                SqlParameter parmId = new SqlParameter("@id", SqlDbType.Int) { Value = item.Id };

                x.Parameters.Add(parmId);

                return x.ExecuteNonQuery() > 0;
            }
        }


        /// <summary>
        /// Replaces the configuration's column rows rather than diffing them: every existing row
        /// for the id is deleted, then each entry of ExportColumnsList is inserted again. An empty
        /// list leaves no rows and returns true, since 0 equals a count of 0.
        /// </summary>
        private bool SaveExportConfigurationColumns(ExportConfiguration item, SqlConnection conn, SqlTransaction tran)
        {
            DeleteColumnsByExportConfigurationId(item, conn, tran);

            var cmdText = @"
            insert into t_export_configuration_column (
                export_configuration_id
                ,order_nr
                ,export_column_id
                ,prefix_string
                ,sufix_string
                ,is_quote
                ,format
                ,export_code
                ,fixed_width_length
                ,column_name
                ,post_calculation_script

            ) 
            values(
                 @export_configuration_id
                ,@order_nr
                ,@export_column_id
                ,@prefix_string
                ,@sufix_string
                ,@is_quote
                ,@format
                ,@export_code
                ,@fixed_width_length
                ,@column_name
                ,@post_calculation_script
            )";
            // Counts inserts that affected a row, so the final comparison reports whether every
            // list entry was written.
            int counter = 0;
            using (var cmd = new SqlCommand(cmdText, conn, tran)) {
                cmd.CommandTimeout = 60;
                foreach (var x in item.ExportColumnsList) {
                    // Stamps the parent id onto each column object, which also changes the
                    // caller's objects; for a fresh insert this is the id just read back from the
                    // server.
                    x.ExportConfigurationId = item.Id;

                    // The same command is reused for each row, so the previous row's parameters
                    // must be cleared or adding them again would duplicate the names.
                    cmd.Parameters.Clear();
                    AddValues(x, cmd);

                    // Two entries with the same OrderNr break the (export_configuration_id,
                    // order_nr) primary key and make this insert throw rather than return false.
                    if (cmd.ExecuteNonQuery() > 0) {
                        counter++;
                    }
                }
            }
            return counter == item.ExportColumnsList.Count;
        }

        /// <summary>
        /// Returns false when the configuration had no column rows, which is normal for a new
        /// configuration, so callers here ignore the value.
        /// </summary>
        public bool DeleteColumnsByExportConfigurationId(ExportConfiguration item, SqlConnection conn, SqlTransaction tran)
        {
            var cmdText = @"
                delete from t_export_configuration_column where export_configuration_id = @export_configuration_id";

            using (var x = new SqlCommand(cmdText, conn, tran)) {
                SqlParameter parmId = new SqlParameter("@export_configuration_id", SqlDbType.Int) { Value = item.Id };

                x.Parameters.Add(parmId);

                return x.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Deletes single column rows by their composite key, taken from each item's
        /// ExportConfigurationId and OrderNr. The loop continues after a miss, and the result is
        /// false if any item matched no row; an empty list returns true.
        /// </summary>
        public bool DeleteExportConfigurationColumns(List<ExportConfigurationColumn> list, SqlConnection conn, SqlTransaction tran)
        {
            var cmdText = @"
                delete from t_export_configuration_column 
                where export_configuration_id = @export_configuration_id
                and order_nr = @order_nr

                ";
            bool success = true;
            using (var cmd = new SqlCommand(cmdText, conn, tran)) {
                foreach (var item in list) {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@export_configuration_id", item.ExportConfigurationId);
                    cmd.Parameters.AddWithValue("@order_nr", item.OrderNr);

                    // ExecuteNonQuery sits before && so each delete runs even after an earlier
                    // miss; for items that match 1, 0, 1 rows the result goes true, false, false.
                    success = cmd.ExecuteNonQuery() > 0 && success;
                }
            }

            return success;
        }

        private List<ExportConfiguration> Retrieve(
            SqlConnection conn,
            SqlTransaction tran,
            string condition,
            List<ExportColumn> exportColumns,
            params SqlParameter[] parameters)
        {

            var cmdText = @"
                SELECT id
                    ,name
                    ,include_header_row
                    ,is_line_per_export_code
                    ,is_fixed_length_output
                    ,group_by
                    ,quote_char
                    ,field_separator
                    ,decimal_separator
                    ,file_name_template
                    ,export_path

                    ,driver_time_activities_is_shift_times
                    ,driver_time_activities_minimum_daily_rest_in_minutes
                    ,driver_time_activities_maximum_standby_time_in_minutes
                    ,driver_time_activities_pause_less_than_15_min_as_work
                    ,driver_time_activities_shift_date_setting
                    ,skip_row_condition_script
                    ,sum_work_drive_standby_in_driver_events
                    ,sum_event_types_in_driver_events
                    ,group_consecutive_same_type_events_in_driver_events
                    ,only_export_drivers_with_entry_dates_in_the_selected_range
                    ,ignore_nocard_events_in_driver_events
                  FROM t_export_configuration  " + condition + @"
                ";
            List<ExportConfiguration> list = new List<ExportConfiguration>();
            using (SqlCommand cmd = new SqlCommand(cmdText, conn, tran)) {
                cmd.CommandTimeout = 60;

                // The parameters must carry the names used in condition; with no parameters an
                // empty array is added.
                cmd.Parameters.AddRange(parameters);

                // The reader is disposed before the column rows are loaded, because a connection
                // without multiple active result sets allows only one open reader at a time.
                using (var rdr = cmd.ExecuteReader()) {
                    while (rdr.Read()) {
                        var x = Create(rdr);

                        list.Add(x);
                    }
                }
            }

            // Column rows are attached after all configuration rows are read, with one extra query
            // per configuration: reading 3 configurations runs 4 queries in all.
            LoadExportConfigurationColumns(list, conn, tran, exportColumns);

            return list;
        }

        /// <summary>
        /// Appends each configuration's column rows to its ExportColumnsList, resolving
        /// ExportColumn by id when a definition list was given. The query has no ORDER BY, so rows
        /// arrive in whatever order the server returns them, not necessarily by order_nr.
        /// </summary>
        private void LoadExportConfigurationColumns(List<ExportConfiguration> list, SqlConnection conn, SqlTransaction tran, List<ExportColumn> exportColumns)
        {
            var cmdText = @"
            SELECT
                    export_configuration_id
                    ,order_nr
                    ,export_column_id
                    ,prefix_string
                    ,sufix_string
                    ,is_quote
                    ,format
                    ,export_code
                    ,fixed_width_length
                    ,column_name
                    ,post_calculation_script

            FROM t_export_configuration_column
            WHERE   export_configuration_id = @export_configuration_id
            ";

            using (var cmd = new SqlCommand(cmdText, conn, tran)) {
                foreach (var item in list) {
                    // Cleared so the single @export_configuration_id parameter is replaced for
                    // each configuration instead of being added twice.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@export_configuration_id", item.Id);

                    using (var rdr = cmd.ExecuteReader()) {
                        while (rdr.Read()) {
                            var column = CreateColumn(rdr);
                            if (exportColumns != null)
                                column.ExportColumn = exportColumns.FirstOrDefault(x => x.Id == column.ExportColumnId);
                            item.ExportColumnsList.Add(column);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads every export column definition in one call, so a deep load holds the full list in
        /// memory for matching.
        /// </summary>
        private List<ExportColumn> GetExportColumnList()
        {
            var loader = new ExportColumnLoader(ConnectionString);
            return loader.GetAll();
        }

        /// <summary>
        /// Binds the configuration's fields to the named parameters of the insert or update text;
        /// parameters are matched by name, so their order here does not matter, but each name must
        /// appear in the SQL.
        /// </summary>
        private void AddValues(ExportConfiguration a, SqlCommand sqlc, bool isInsert)
        {

            // Only the update text has a where id = @id clause, so @id is added just for updates.
            if (!isInsert)
                sqlc.Parameters.AddWithValue("@id", a.Id);

            sqlc.Parameters.AddWithValue("@name", a.Name);
            sqlc.Parameters.AddWithValue("@include_header_row", a.IncludeHeaderRow);
            sqlc.Parameters.AddWithValue("@is_line_per_export_code", a.IsLinePerExportCode);
            sqlc.Parameters.AddWithValue("@is_fixed_length_output", a.IsFixedLengthOutput);
            sqlc.Parameters.AddWithValue("@group_by", a.GroupBy);

            sqlc.Parameters.AddWithNullableValue("@quote_char", a.QuoteChar);
            sqlc.Parameters.AddWithNullableValue("@field_separator", a.FieldSeparator);
            sqlc.Parameters.AddWithNullableValue("@decimal_separator", a.DecimalSeparator);
            sqlc.Parameters.AddWithNullableValue("@file_name_template", a.FileNameTemplate);
            sqlc.Parameters.AddWithNullableValue("@export_path", a.ExportPath);

            sqlc.Parameters.AddWithNullableValue("@driver_time_activities_is_shift_times", a.DriverTimeActivitiesIsShiftTimes);
            sqlc.Parameters.AddWithNullableValue("@driver_time_activities_minimum_daily_rest_in_minutes", a.DriverTimeActivitiesMinimumDailyRestInMinutes);
            sqlc.Parameters.AddWithNullableValue("@driver_time_activities_maximum_standby_time_in_minutes", a.DriverTimeActivitiesMaximumStandByTimeInMinutes);
            sqlc.Parameters.AddWithNullableValue("@driver_time_activities_pause_less_than_15_min_as_work", a.DriverTimeActivitiesPauseLessThan15MinAsWork);
            sqlc.Parameters.AddWithNullableValue("@driver_time_activities_shift_date_setting", a.DriverTimeActivitiesShiftDateSetting);
            sqlc.Parameters.AddWithNullableValue("@skip_row_condition_script", a.SkipRowConditionScript);
            sqlc.Parameters.AddWithNullableValue("@sum_work_drive_standby_in_driver_events", a.SumWorkDriveStandByInDriverEvents);
            sqlc.Parameters.AddWithNullableValue("@sum_event_types_in_driver_events", a.SumEventTypesInDriverEvents);
            sqlc.Parameters.AddWithNullableValue("@group_consecutive_same_type_events_in_driver_events", a.GroupConsecutiveSameTypeEventsInDriverEvents);
            sqlc.Parameters.AddWithValue("@only_export_drivers_with_entry_dates_in_the_selected_range", a.OnlyExportDriversWithEntryDatesInTheSelectedRange);
            sqlc.Parameters.AddWithNullableValue("@ignore_nocard_events_in_driver_events", a.IgnoreNoCardEventsInDriverEvents);
        }


        /// <summary>
        /// Builds an ExportConfiguration from the current reader row. The prefix goes in front of
        /// every column name, so the same mapping can read columns that a query has renamed with a
        /// common prefix; the default empty prefix matches the plain names selected in Retrieve.
        /// </summary>
        public ExportConfiguration Create(SqlDataReader reader, string columnNamePrefix = "")
        {
            ExportConfiguration e = new ExportConfiguration();

            e.Id = reader.GetFieldValue<int>(columnNamePrefix + "id");
            e.Name = reader.GetFieldValue<string>(columnNamePrefix + "name", null);
            e.IncludeHeaderRow = reader.GetFieldValue<bool>(columnNamePrefix + "include_header_row");
            e.IsLinePerExportCode = reader.GetFieldValue<bool>(columnNamePrefix + "is_line_per_export_code");
            e.IsFixedLengthOutput = reader.GetFieldValue<bool>(columnNamePrefix + "is_fixed_length_output");
            // group_by is stored as tinyint, so it is read as a byte and cast to the enum; a
            // stored 0 gives the enum member with value 0.
            e.GroupBy = (ExportConfigurationGroupBy)reader.GetFieldValue<byte>(columnNamePrefix + "group_by");
            // The separators are char(1) columns, read as strings and reduced to one character by
            // GetNullableChar; the prefix is passed separately so that method joins it too.
            e.QuoteChar = GetNullableChar(reader, "quote_char", columnNamePrefix);
            e.FieldSeparator = GetNullableChar(reader, "field_separator", columnNamePrefix);
            e.DecimalSeparator = GetNullableChar(reader, "decimal_separator", columnNamePrefix);
            e.FileNameTemplate = reader.GetFieldValue<string>(columnNamePrefix + "file_name_template", null);
            e.ExportPath = reader.GetFieldValue<string>(columnNamePrefix + "export_path", null);
            e.DriverTimeActivitiesIsShiftTimes = reader.GetFieldValue<bool?>(columnNamePrefix + "driver_time_activities_is_shift_times");
            e.DriverTimeActivitiesMinimumDailyRestInMinutes = reader.GetFieldValue<int?>(columnNamePrefix + "driver_time_activities_minimum_daily_rest_in_minutes");
            e.DriverTimeActivitiesMaximumStandByTimeInMinutes = reader.GetFieldValue<int?>(columnNamePrefix + "driver_time_activities_maximum_standby_time_in_minutes");
            e.DriverTimeActivitiesPauseLessThan15MinAsWork = reader.GetFieldValue<bool?>(columnNamePrefix + "driver_time_activities_pause_less_than_15_min_as_work");
            // The nullable tinyint is read as byte? and cast, so NULL stays null instead of
            // becoming the enum's zero value.
            e.DriverTimeActivitiesShiftDateSetting = (ShiftDateType?)reader.GetFieldValue<byte?>(columnNamePrefix + "driver_time_activities_shift_date_setting");
            e.SkipRowConditionScript = reader.GetFieldValue<string>(columnNamePrefix + "skip_row_condition_script", null);
            e.SumWorkDriveStandByInDriverEvents = reader.GetFieldValue<bool>(columnNamePrefix + "sum_work_drive_standby_in_driver_events");
            e.SumEventTypesInDriverEvents = reader.GetFieldValue<string>(columnNamePrefix + "sum_event_types_in_driver_events", null);
            e.GroupConsecutiveSameTypeEventsInDriverEvents = reader.GetFieldValue<bool>(columnNamePrefix + "group_consecutive_same_type_events_in_driver_events");
            e.OnlyExportDriversWithEntryDatesInTheSelectedRange = reader.GetFieldValue<bool>(columnNamePrefix + "only_export_drivers_with_entry_dates_in_the_selected_range");
            e.IgnoreNoCardEventsInDriverEvents = reader.GetFieldValue<bool>(columnNamePrefix + "ignore_nocard_events_in_driver_events");

            return e;
        }

        /// <summary>
        /// Turns a one-character text column into a char?: NULL or an empty string gives null,
        /// otherwise the first character, so a stored ";" becomes ';'.
        /// </summary>
        private char? GetNullableChar(SqlDataReader reader, string columnName, string columnNamePrefix = "")
        {
            var data = reader.GetFieldValue<string>(columnNamePrefix + columnName, null);
            if (string.IsNullOrEmpty(data))
                return null;
            return data[0];
        }

        private void AddValues(ExportConfigurationColumn a, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@export_configuration_id", a.ExportConfigurationId);
            sqlc.Parameters.AddWithValue("@order_nr", a.OrderNr);

            sqlc.Parameters.AddWithNullableValue("@export_column_id", a.ExportColumnId);
            sqlc.Parameters.AddWithNullableValue("@prefix_string", a.PrefixString);
            sqlc.Parameters.AddWithNullableValue("@sufix_string", a.SufixString);
            sqlc.Parameters.AddWithValue("@is_quote", a.IsQuote);
            sqlc.Parameters.AddWithNullableValue("@format", a.Format);
            sqlc.Parameters.AddWithNullableValue("@export_code", a.ExportCode);
            sqlc.Parameters.AddWithNullableValue("@fixed_width_length", a.FixedWidthLength);
            sqlc.Parameters.AddWithNullableValue("@column_name", a.ColumnName);

            sqlc.Parameters.AddWithNullableValue("@post_calculation_script", a.PostCalculationScript);
        }

        /// <summary>
        /// Builds a column row from the reader; as in Create, the prefix goes in front of every
        /// column name read.
        /// </summary>
        public ExportConfigurationColumn CreateColumn(SqlDataReader reader, string columnNamePrefix = "")
        {
            ExportConfigurationColumn e = new ExportConfigurationColumn();

            e.ExportConfigurationId = reader.GetFieldValue<int>(columnNamePrefix + "export_configuration_id");
            // order_nr and fixed_width_length are smallint in the table, so they are read as short
            // and short? to match the stored type.
            e.OrderNr = reader.GetFieldValue<short>(columnNamePrefix + "order_nr");
            e.ExportColumnId = reader.GetFieldValue<int>(columnNamePrefix + "export_column_id");
            e.PrefixString = reader.GetFieldValue<string>(columnNamePrefix + "prefix_string", null);
            e.SufixString = reader.GetFieldValue<string>(columnNamePrefix + "sufix_string", null);
            e.IsQuote = reader.GetFieldValue<bool>(columnNamePrefix + "is_quote");
            e.Format = reader.GetFieldValue<string>(columnNamePrefix + "format", null);
            e.ExportCode = reader.GetFieldValue<string>(columnNamePrefix + "export_code", null);
            e.FixedWidthLength = reader.GetFieldValue<short?>(columnNamePrefix + "fixed_width_length");
            e.ColumnName = reader.GetFieldValue<string>(columnNamePrefix + "column_name", null);
            e.PostCalculationScript = reader.GetFieldValue<string>(columnNamePrefix + "post_calculation_script", null);

            return e;
        }

        /// <summary>
        /// Adds sum_event_types_in_driver_events as a nullable varchar(10) only if it is missing,
        /// so running it again does nothing. Like the other Update methods, it replaces the
        /// command's CommandText and runs it on whatever connection and transaction the caller set
        /// up.
        /// </summary>
        public static void Update8(SqlCommand sqlCmd)
        {

            var sCmd = @"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'sum_event_types_in_driver_events' AND Object_ID = Object_ID(N't_export_configuration'))
                BEGIN
                    alter table t_export_configuration 
                        add sum_event_types_in_driver_events varchar(10) NULL;

                END;
               ";
            sqlCmd.CommandText = sCmd;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds group_consecutive_same_type_events_in_driver_events as a bit with default 0 if the
        /// column is missing. The column allows NULL, and the ALTER has no WITH VALUES, so rows
        /// already in the table keep NULL there.
        /// </summary>
        public static void Update7(SqlCommand sqlCmd)
        {

            var sCmd = @"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'group_consecutive_same_type_events_in_driver_events' AND Object_ID = Object_ID(N't_export_configuration'))
                BEGIN
                    alter table t_export_configuration 
                        add group_consecutive_same_type_events_in_driver_events bit DEFAULT(0);

                END;
               ";
            sqlCmd.CommandText = sCmd;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds ignore_nocard_events_in_driver_events with default 1 and then sets it to 1 on every
        /// existing row, but only on the run that actually added the column.
        /// </summary>
        public static void Update6(SqlCommand sqlCmd)
        {

            // The batch returns 1 when it added the column and 0 when the column already existed,
            // which tells the code below whether the fill is needed.
            var sCmd = @"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'ignore_nocard_events_in_driver_events' AND Object_ID = Object_ID(N't_export_configuration'))
                BEGIN
                    alter table t_export_configuration 
                        add ignore_nocard_events_in_driver_events bit DEFAULT(1);

                    SELECT 1
                END ELSE 
                    SELECT 0
        
               ";
            sqlCmd.CommandText = sCmd;
            // SELECT 1 and SELECT 0 are int literals, so the scalar comes back boxed as int and
            // the direct cast is valid.
            bool result = ((int)sqlCmd.ExecuteScalar() == 1);
            if (result) {
                // A nullable column added with a DEFAULT but without WITH VALUES leaves existing
                // rows NULL, so this update gives them 1. It runs as a separate batch because a
                // batch cannot reference a column that the same batch adds.
                sCmd = @"
                    update t_export_configuration
                    set ignore_nocard_events_in_driver_events = 1
            ";
                sqlCmd.CommandText = sCmd;
                sqlCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Adds only_export_drivers_with_entry_dates_in_the_selected_range as a bit with default 0
        /// if it is missing; existing rows keep NULL in the new column.
        /// </summary>
        public static void Update5(SqlCommand sqlCmd)
        {

            var sCmd = @"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'only_export_drivers_with_entry_dates_in_the_selected_range' AND Object_ID = Object_ID(N't_export_configuration'))
                BEGIN
                    alter table t_export_configuration 
                        add only_export_drivers_with_entry_dates_in_the_selected_range bit DEFAULT(0);

                END;
               ";
            sqlCmd.CommandText = sCmd;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds sum_work_drive_standby_in_driver_events as a bit with default 0 if it is missing;
        /// existing rows keep NULL in the new column.
        /// </summary>
        public static void Update4(SqlCommand sqlCmd)
        {

            var sCmd = @"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'sum_work_drive_standby_in_driver_events' AND Object_ID = Object_ID(N't_export_configuration'))
                BEGIN
                    alter table t_export_configuration 
                        add sum_work_drive_standby_in_driver_events bit DEFAULT(0);

                END;
               ";
            sqlCmd.CommandText = sCmd;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds skip_row_condition_script as a nullable nvarchar(2000) if it is missing.
        /// </summary>
        public static void Update3(SqlCommand sqlCmd)
        {

            var sCmd = @"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'skip_row_condition_script' AND Object_ID = Object_ID(N't_export_configuration'))
                BEGIN
                    alter table t_export_configuration 
                        add skip_row_condition_script nvarchar(2000) null;

                END;
               ";
            sqlCmd.CommandText = sCmd;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds the five driver_time_activities columns, all nullable, in one ALTER. The guard
        /// checks only the first of them, so if that one exists the others are assumed to exist
        /// too.
        /// </summary>
        public static void Update2(SqlCommand sqlCmd)
        {

            var sCmd = @"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'driver_time_activities_is_shift_times' AND Object_ID = Object_ID(N't_export_configuration'))
                BEGIN
                    alter table t_export_configuration 
                        add driver_time_activities_is_shift_times bit null 
                            , driver_time_activities_minimum_daily_rest_in_minutes int null
                            , driver_time_activities_maximum_standby_time_in_minutes int null
                            , driver_time_activities_pause_less_than_15_min_as_work bit null
                            , driver_time_activities_shift_date_setting tinyint null
                END;
               ";
            sqlCmd.CommandText = sCmd;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The only migration on the child table: it adds post_calculation_script, which
        /// CreateTable does not create on t_export_configuration_column.
        /// </summary>
        public static void Update1(SqlCommand sqlCmd)
        {

            var sCmd = @"
            IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'post_calculation_script' AND Object_ID = Object_ID(N't_export_configuration_column'))
            BEGIN
                alter table t_export_configuration_column add post_calculation_script nvarchar(2000) null;
            END;
";
            sqlCmd.CommandText = sCmd;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates both tables and their constraints when t_export_configuration is missing. The
        /// existence check covers only that table, so if the parent table exists the child table is
        /// never created here. The parent table already includes the columns that Update2 to
        /// Update8 add, so their guards skip on a fresh database, while Update1 is still needed for
        /// the child table. The foreign key to t_export_column means that table must exist before
        /// this runs.
        /// </summary>
        public static void CreateTable(SqlCommand sqlCmd)
        {

            var sCmd = @"
            IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_export_configuration') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) begin
                CREATE TABLE [t_export_configuration](
	                [id] [int] IDENTITY(1,1) NOT NULL
	                ,[name] [nvarchar](100) NULL
	                ,[include_header_row] [bit] NOT NULL
	                ,[is_line_per_export_code] [bit] NOT NULL
                    ,[is_fixed_length_output] [bit] NOT NULL
	                ,[group_by] [tinyint] NOT NULL
	                ,[quote_char] [char](1) NULL
	                ,[field_separator] [char](1) NULL
	                ,[decimal_separator] [char](1) NULL
	                ,[file_name_template] [nvarchar](200) NULL
	                ,[export_path] [nvarchar](260) NULL

                    ,[driver_time_activities_is_shift_times] bit NULL
                    ,[driver_time_activities_minimum_daily_rest_in_minutes] int NULL
                    ,[driver_time_activities_maximum_standby_time_in_minutes] int NULL
                    ,[driver_time_activities_pause_less_than_15_min_as_work] bit NULL
                    ,[driver_time_activities_shift_date_setting] tinyint NULL
                    ,skip_row_condition_script nvarchar(2000) null
                    ,sum_work_drive_standby_in_driver_events  bit DEFAULT(0)
                    ,sum_event_types_in_driver_events  varchar(10) NULL
                    ,group_consecutive_same_type_events_in_driver_events bit DEFAULT(0)
                    ,only_export_drivers_with_entry_dates_in_the_selected_range bit DEFAULT(0)
                    ,ignore_nocard_events_in_driver_events  bit DEFAULT(1)


                 CONSTRAINT [PK_t_export_configuration] PRIMARY KEY CLUSTERED 
                (
	                [id] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                ) ON [PRIMARY]

                ALTER TABLE [t_export_configuration] ADD  CONSTRAINT [DF_t_export_configuration_include_header_row]  DEFAULT ((1)) FOR [include_header_row]
                ALTER TABLE [t_export_configuration] ADD  CONSTRAINT [DF_t_export_configuration_is_line_per_export_code]  DEFAULT ((0)) FOR [is_line_per_export_code]
                ALTER TABLE [t_export_configuration] ADD  CONSTRAINT [DF_t_export_configuration_group_by]  DEFAULT ((0)) FOR [group_by]


                CREATE TABLE [t_export_configuration_column](
	                [export_configuration_id] [int] NOT NULL,
	                [order_nr] [smallint] NOT NULL,
	                [export_column_id] [int] NOT NULL,
	                [prefix_string] [nvarchar](200) NULL,
	                [sufix_string] [nvarchar](200) NULL,
	                [is_quote] [bit] NOT NULL,
	                [format] [varchar](100) NULL,
	                [export_code] [varchar](100) NULL,
                    [fixed_width_length] smallint NULL,
                    [column_name] [nvarchar](100) NULL,    
                 CONSTRAINT [PK_t_export_configuration_column] PRIMARY KEY CLUSTERED 
                (
	                [export_configuration_id] ASC,
	                [order_nr] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                ) ON [PRIMARY]


                ALTER TABLE [t_export_configuration_column] ADD  CONSTRAINT [DF_t_export_configuration_column_is_quote]  DEFAULT ((0)) FOR [is_quote]
                ALTER TABLE [t_export_configuration_column]  
	                WITH CHECK ADD  CONSTRAINT [FK_t_export_configuration_column_t_export_column] FOREIGN KEY([export_column_id])
	                REFERENCES [t_export_column] ([id])

                ALTER TABLE [t_export_configuration_column] CHECK CONSTRAINT [FK_t_export_configuration_column_t_export_column]


                ALTER TABLE [t_export_configuration_column]  
	                WITH CHECK ADD  CONSTRAINT [FK_t_export_configuration_column_t_export_configuration] FOREIGN KEY([export_configuration_id])
	                REFERENCES [t_export_configuration] ([id])

                ALTER TABLE [t_export_configuration_column] CHECK CONSTRAINT [FK_t_export_configuration_column_t_export_configuration]

            END
                    ";
            sqlCmd.CommandText = sCmd;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
