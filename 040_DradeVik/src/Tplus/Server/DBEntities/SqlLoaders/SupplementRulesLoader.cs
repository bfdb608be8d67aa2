/*
 * Stores supplement rules and their ordered conditions in SQL Server: it reads, inserts or
 * updates, and deletes them, and it creates and extends the two tables behind them. Every read
 * goes through GetList. GetList runs one SELECT on the rules table, builds each row with Create,
 * and then runs a second query that fetches the conditions for all returned ids and attaches them
 * through SetConditionInRule. A save writes the rule row first, as an insert when Id is not
 * positive and an update otherwise, and then replaces its condition rows by deleting them and
 * inserting them again. The schema methods each wrap their DDL in IF NOT EXISTS, so they can run
 * repeatedly. CreateTable must run before CreateTableRulesConditions, that before UpdateTable1,
 * and all of them before the SELECT and save texts here, because those name columns the update
 * methods add.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Tplus.Server.Extensions.DataReaderExtensions;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;

namespace Tplus.Server.DBEntities.SqlLoaders {
    /// <summary>
    /// The class holds no instance state besides its two constants: the connection and the
    /// transaction are passed in on every call, so one instance can serve any number of callers.
    /// </summary>
    public class SupplementRulesLoader {
        /// <summary>
        /// GetList and UpdateTable1 take the table name from this constant. Every other SQL text in
        /// the class spells t_supplement_rules literally.
        /// </summary>
        public const string TableName = "t_supplement_rules";
        /// <summary>
        /// Only GetConditionsForList reads this constant. The save, delete and schema texts write
        /// the conditions table name out in full.
        /// </summary>
        public const string TableConditionsName = "t_supplement_rules_conditions";


        // Get All Items
        public List<SupplementRules> GetAll(SqlConnection connection) {
            // Passes no transaction and an empty condition, so the SELECT has no WHERE clause and
            // returns every rule, each with its conditions attached.
            return GetList(connection, null, string.Empty);
        }

        /// <summary>
        /// Returns null without touching the database when id is zero or negative. It also returns
        /// null when no row matches; otherwise it returns the first (and, by primary key, only)
        /// row.
        /// </summary>
        public SupplementRules GetById(int id, SqlConnection connection) {
            SupplementRules item = null;

            if (id > 0) {
                // The fragment is appended verbatim after FROM in GetList, so it carries its own
                // "where"; the value travels as a typed Int parameter.
                string condition = "where id = @id";
                SqlParameter idPar = new SqlParameter("@id", SqlDbType.Int) { Value = id };

                // Runs with a null transaction, so it cannot see uncommitted rows written inside
                // another open transaction on this connection.
                List<SupplementRules> rules = GetList(connection, null, condition, idPar);
                if (rules.Count > 0) {
                    item = rules[0];
                }
            }

            return item;
        }

        // Save all items
        public int Save(List<SupplementRules> entities, SqlConnection connection, SqlTransaction tran) {
            // Counts the entities for which the single-entity Save returned true, all within the
            // same transaction. An update that matches no row is not counted. An empty list
            // returns 0, and an exception from any entity stops the loop with no count returned.
            int count = 0;

            foreach(SupplementRules entity in entities) {
                if(Save(entity, connection, tran)) {
                    count += 1;
                }
            }

            return count;
        }

        /// <summary>
        /// An Id of 0 or less selects the insert path and writes the generated id back into
        /// entity.Id; any positive Id updates that row. The result is true when the insert produced
        /// a positive id or the update touched a row, and only then are the condition rows
        /// rewritten.
        /// </summary>
        public bool Save(SupplementRules entity, SqlConnection conn, SqlTransaction tran) {
            bool retVal = false;
            string cmdTxt = "";

            bool isInsert = false;
            if (entity.Id <= 0) {
                // The generated id is captured with OUTPUT INSERTED.id into a table variable and
                // selected at the end, so the batch's only result set is a single row holding the
                // new id, which ExecuteScalar reads.
                cmdTxt = @"
                    SET NOCOUNT ON;
                    
                    DECLARE @generated_key table(Id int)
                    insert into t_supplement_rules (
                    supplement_base_types_id
                    ,name
                    ,weekdays
                    ,activities
                    ,calculation_type

                    ,shift_begin_time_condition_operator 
                    ,shift_end_time_condition_operator 

                    ,shift_begin_time_condition_minutes
                    ,shift_end_time_condition_minutes
                    ,is_within_time_period

                    ,period_time_from_minutes
                    ,period_time_to_minutes
                    ,comment
                    ,date_creation
                    ,date_modified

                    ,is_create_one_expense_per_condition
                    ,is_set_info_in_comment
                    ,is_pause_condition_active
                    ,pause_total_time_minutes
                    ,pause_total_time_operator
                    ,pause_minimum_time_minutes
                    ,short_pause_is_work

                    ,no_expense_if_pause_between
                    ,no_expense_if_pause_time_from_minutes
                    ,no_expense_if_pause_time_to_minutes
                    ,no_expense_if_pause_time_minimum_minutes
                    ,include_activity_timawork

                            ) output INSERTED.id into @generated_key
                        values  (
                    @supplement_base_types_id
                    ,@name
                    ,@weekdays
                    ,@activities
                    ,@calculation_type

                    ,@shift_begin_time_condition_operator
                    ,@shift_end_time_condition_operator

                    ,@shift_begin_time_condition_minutes
                    ,@shift_end_time_condition_minutes
                    ,@is_within_time_period

                    ,@period_time_from_minutes
                    ,@period_time_to_minutes
                    ,@comment
                    ,@date_creation
                    ,@date_modified

                    ,@is_create_one_expense_per_condition
                    ,@is_set_info_in_comment
                    ,@is_pause_condition_active
                    ,@pause_total_time_minutes
                    ,@pause_total_time_operator
                    ,@pause_minimum_time_minutes
                    ,@short_pause_is_work
                    ,@no_expense_if_pause_between
                    ,@no_expense_if_pause_time_from_minutes
                    ,@no_expense_if_pause_time_to_minutes
                    ,@no_expense_if_pause_time_minimum_minutes
                    ,@include_activity_timawork
                            );

                    select Id from @generated_key
                ";
                isInsert = true;
            } else {
                // The update also overwrites date_creation with the entity's value, so a caller
                // must load or keep the original creation date before saving. If no row has this
                // id, nothing changes and Save returns false.
                cmdTxt = @"update t_supplement_rules set 
                    supplement_base_types_id = @supplement_base_types_id
                    ,name = @name
                    ,weekdays = @weekdays
                    ,activities = @activities

                    ,shift_begin_time_condition_operator = @shift_begin_time_condition_operator
                    ,shift_end_time_condition_operator = @shift_end_time_condition_operator

                    ,shift_begin_time_condition_minutes = @shift_begin_time_condition_minutes
                    ,shift_end_time_condition_minutes = @shift_end_time_condition_minutes
                    ,is_within_time_period = @is_within_time_period

                    ,calculation_type = @calculation_type
                    ,period_time_from_minutes = @period_time_from_minutes
                    ,period_time_to_minutes = @period_time_to_minutes
                    ,comment = @comment
                    ,date_creation = @date_creation
                    ,date_modified = @date_modified

                    ,is_create_one_expense_per_condition  = @is_create_one_expense_per_condition
                    ,is_set_info_in_comment              = @is_set_info_in_comment
                    ,is_pause_condition_active          = @is_pause_condition_active
                    ,pause_total_time_minutes           = @pause_total_time_minutes
                    ,pause_total_time_operator          = @pause_total_time_operator
                    ,pause_minimum_time_minutes         = @pause_minimum_time_minutes

                    ,short_pause_is_work                = @short_pause_is_work

                    ,no_expense_if_pause_between         = @no_expense_if_pause_between   
                    ,no_expense_if_pause_time_from_minutes = @no_expense_if_pause_time_from_minutes
                    ,no_expense_if_pause_time_to_minutes   = @no_expense_if_pause_time_to_minutes
                    ,no_expense_if_pause_time_minimum_minutes   = @no_expense_if_pause_time_minimum_minutes
                    ,include_activity_timawork         = @include_activity_timawork

                        where id =  @id";
            }

            bool hasResult = false;
            using (SqlCommand sqlC = new SqlCommand(cmdTxt, conn, tran)) {
                // All commands in this class except the delete use a 60-second timeout instead of
                // the default.
                sqlC.CommandTimeout = 60;
                // AddValues adds @id only for updates, since the insert text does not reference
                // it.
                AddValues(entity, sqlC, isInsert);
                if (isInsert) {
                    // The id is stored on the entity immediately, before the conditions are
                    // written. If the caller's transaction rolls back afterwards, the object still
                    // carries an id that no row has.
                    entity.Id = Convert.ToInt32(sqlC.ExecuteScalar());
                    hasResult = entity.Id > 0;
                } else {
                    hasResult = (sqlC.ExecuteNonQuery() > 0);
                }
            }

            if(hasResult) {
                // The conditions are written after the rule row exists because their foreign key
                // to t_supplement_rules requires the parent id.
                InsertConditions(entity, conn, tran);
            }

            return hasResult;
        }

        /// <summary>
        /// Deletes every stored condition of entity.Id, then inserts each entry of
        /// entity.Conditions in list order. A null or empty Conditions therefore leaves the rule
        /// with no condition rows. It is public, so a direct caller must pass an entity whose Id
        /// already exists in t_supplement_rules, or the foreign key rejects the inserts.
        /// </summary>
        public void InsertConditions(SupplementRules entity, SqlConnection conn, SqlTransaction tran) {
            string cmdTxt = @"
                delete from t_supplement_rules_conditions 
                where supplement_rules_id = @id;
            ";

            using (SqlCommand sqlC = new SqlCommand(cmdTxt, conn, tran)) {
                sqlC.CommandTimeout = 60;
                sqlC.Parameters.AddWithValue("@id", entity.Id);
                sqlC.ExecuteNonQuery();
            }

            if (entity.Conditions != null) {
                // The primary key is (supplement_rules_id, condition_order), so two conditions
                // with the same ConditionOrder make the second insert throw inside the caller's
                // transaction.
                cmdTxt = @"insert into t_supplement_rules_conditions  (
                    supplement_rules_id 
                    ,condition_order
                    ,is_active
                    ,activity_min_time_minutes
                    ,value

                    , supplement_base_types_id
                    , supplement_min_time_minutes
                    , country_code
                    , country_min_time_minutes
                    ) values (
                    @supplement_rules_id 
                    ,@condition_order
                    ,@is_active
                    ,@activity_min_time_minutes
                    ,@value

                    ,@supplement_base_types_id
                    ,@supplement_min_time_minutes
                    ,@country_code
                    ,@country_min_time_minutes
                    )
                    ";
                foreach (SupplementRulesConditions condition in entity.Conditions) {
                    // Stamps the parent id onto each condition object the caller passed in, which
                    // is how conditions of a freshly inserted rule receive the id generated a
                    // moment earlier.
                    condition.SupplementRulesId = entity.Id;
                    // Each condition gets its own command, so a rule with n conditions costs n+1
                    // round trips including the delete.
                    using (SqlCommand sqlC = new SqlCommand(cmdTxt, conn, tran)) {
                        AddValuesConditions(condition, sqlC);
                        sqlC.CommandTimeout = 60;
                        sqlC.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Removes the conditions first, because the foreign key from the conditions table would
        /// reject deleting a rule that still has them. Returns true when the batch reports any
        /// affected row; this command keeps the default timeout.
        /// </summary>
        public bool Delete(SupplementRules item, SqlConnection conn, SqlTransaction tran) {
            string cmdTxt = @"
                delete from t_supplement_rules_conditions 
                where supplement_rules_id = @id;

                delete from t_supplement_rules 
                where id = @id;";

            using (SqlCommand sqlC = new SqlCommand(cmdTxt, conn, tran)) {

                sqlC.Parameters.AddWithValue("@id", item.Id);

                return sqlC.ExecuteNonQuery() > 0;
            }
        }

        //reader Functions 

        private List<SupplementRules> GetList(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters) {
            // The condition string is placed right after FROM, and any parameters it names must
            // arrive in the params array. With an empty condition every row is returned.
            string txtCmd = $@"
                SELECT id
                    ,supplement_base_types_id
                    ,name
                    ,weekdays
                    ,activities
                    ,calculation_type
                    ,shift_begin_time_condition_operator
                    ,shift_end_time_condition_operator
                    ,shift_begin_time_condition_minutes
                    ,shift_end_time_condition_minutes
                    ,is_within_time_period
                    ,period_time_from_minutes
                    ,period_time_to_minutes
                    ,comment
                    ,date_creation
                    ,date_modified

                    ,is_create_one_expense_per_condition
                    ,is_set_info_in_comment
                    ,is_pause_condition_active
                    ,pause_total_time_minutes
                    ,pause_total_time_operator
                    ,pause_minimum_time_minutes

                    ,short_pause_is_work   

                    ,no_expense_if_pause_between
                    ,no_expense_if_pause_time_from_minutes
                    ,no_expense_if_pause_time_to_minutes
                    ,no_expense_if_pause_time_minimum_minutes
                    ,include_activity_timawork
                  FROM {TableName}  {condition}
                ";

            List<SupplementRules> rulesList = new List<SupplementRules>();

            using (SqlCommand sqlC = new SqlCommand(txtCmd, conn, tran)) {
                sqlC.CommandTimeout = 60;
                // Calling with no extra arguments yields an empty array, not null; the check
                // covers a caller that passes null explicitly.
                if (parameters != null) {
                    sqlC.Parameters.AddRange(parameters);
                }

                using (SqlDataReader reader = sqlC.ExecuteReader()) {
                    while (reader.Read()) {
                        // Create fills only the scalar columns; conditions are attached in a
                        // separate pass below once all rule ids are known.
                        SupplementRules item = Create(reader);
                        rulesList.Add(item);
                    }
                }
            }

            // Skipped for an empty result, because an empty id list would produce "in ()", which
            // SQL Server rejects as a syntax error.
            if (rulesList.Count > 0) {
                GetConditionsForList(conn, tran, rulesList);
            }

            return rulesList;
        }

        /// <summary>
        /// Fetches the conditions for all loaded rules in one query instead of one query per rule.
        /// For rules with ids 3 and 7 the clause becomes "where supplement_rules_id in (3,7)". The
        /// query has no ORDER BY, so the order of conditions within a rule follows whatever order
        /// the server returns, not necessarily condition_order.
        /// </summary>
        private void GetConditionsForList(SqlConnection conn, SqlTransaction tran, List<SupplementRules> rulesList) {
            // The ids are ints converted with ToString, so the joined list contains only digits,
            // minus signs and commas.
            string[] ids = new string[rulesList.Count];
            for (int i = 0; i < rulesList.Count; i++) {
                ids[i] = rulesList[i].Id.ToString();
            }

            string txtCmd = $@"
                SELECT supplement_rules_id
                , condition_order
                , is_active
                , activity_min_time_minutes
                , value

                , supplement_base_types_id
                , supplement_min_time_minutes
                , country_code
                , country_min_time_minutes

                  FROM {TableConditionsName}  

                where supplement_rules_id in ({String.Join(",", ids)})
                ";

            using (SqlCommand sqlC = new SqlCommand(txtCmd, conn, tran)) {
                sqlC.CommandTimeout = 60;

                using (SqlDataReader reader = sqlC.ExecuteReader()) {
                    while (reader.Read()) {
                        SupplementRulesConditions condition = CreateConditions(reader);
                        // Each row is matched to its parent rule by SupplementRulesId while the
                        // reader is still open.
                        SetConditionInRule(rulesList, condition);
                    }
                }
            }
        }

        /// <summary>
        /// Scans the list linearly and takes the first rule whose Id equals the condition's
        /// SupplementRulesId. It throws ArgumentException when none matches. The Conditions list is
        /// created on the first match, so rules with no condition rows are left untouched.
        /// </summary>
        private static void SetConditionInRule(List<SupplementRules> rulesList, SupplementRulesConditions condition) {
            SupplementRules rule = null;

            foreach (SupplementRules rules in rulesList) {
                if (condition.SupplementRulesId == rules.Id) {
                    rule = rules;
                    break;
                }
            }

            if (rule == null) {
                throw new ArgumentException("condition with id not found in the list of supplement rules");
            }

            if (rule.Conditions == null) {
                rule.Conditions = new List<SupplementRulesConditions>();
            }

            rule.Conditions.Add(condition);
        }

        /// <summary>
        /// The parameter names match both the insert and update texts. Name, Comment and the two
        /// shift-minute values go through AddWithNullableValue, and the rest use AddWithValue, with
        /// enum values passed as they are.
        /// </summary>
        private void AddValues(SupplementRules a, SqlCommand sqlc, bool isInsert) {
            if(!isInsert) {
                sqlc.Parameters.AddWithValue("@id", a.Id);
            }

            sqlc.Parameters.AddWithValue("@supplement_base_types_id", a.SupplementBaseTypesId);
            sqlc.Parameters.AddWithNullableValue("@name", a.Name);
            sqlc.Parameters.AddWithValue("@weekdays", a.Weekdays);
            sqlc.Parameters.AddWithValue("@activities", a.Activities);
            sqlc.Parameters.AddWithValue("@calculation_type", a.CalculationType);
            sqlc.Parameters.AddWithNullableValue("@shift_begin_time_condition_minutes", a.ShiftBeginTimeConditionMinutes);
            sqlc.Parameters.AddWithNullableValue("@shift_end_time_condition_minutes", a.ShiftEndTimeConditionMinutes);
            sqlc.Parameters.AddWithValue("@shift_begin_time_condition_operator", a.ShiftBeginTimeConditionOperator);
            sqlc.Parameters.AddWithValue("@shift_end_time_condition_operator", a.ShiftEndTimeConditionOperator);
            sqlc.Parameters.AddWithValue("@is_within_time_period", a.IsWithinTimePeriod);
            sqlc.Parameters.AddWithValue("@period_time_from_minutes", a.PeriodTimeFromMinutes);
            sqlc.Parameters.AddWithValue("@period_time_to_minutes", a.PeriodTimeToMinutes);
            sqlc.Parameters.AddWithNullableValue("@comment", a.Comment);
            sqlc.Parameters.AddWithValue("@date_creation", a.DateCreation);
            sqlc.Parameters.AddWithValue("@date_modified", a.DateModified);

            sqlc.Parameters.AddWithValue("@is_create_one_expense_per_condition", a.IsCreateOneExpensePerCondition);
            sqlc.Parameters.AddWithValue("@is_set_info_in_comment", a.IsSetInfoInComment);
            sqlc.Parameters.AddWithValue("@is_pause_condition_active", a.IsPauseConditionActive);
            sqlc.Parameters.AddWithValue("@pause_total_time_minutes", a.PauseTotalTimeMinutes);
            sqlc.Parameters.AddWithValue("@pause_total_time_operator", a.PauseTotalTimeOperator);
            sqlc.Parameters.AddWithValue("@pause_minimum_time_minutes", a.PauseMinimumTimeMinutes);

            sqlc.Parameters.AddWithValue("@short_pause_is_work", a.ShortPauseIsWork);

            sqlc.Parameters.AddWithValue("@no_expense_if_pause_between", a.NoExpenseIfPauseBetween);
            sqlc.Parameters.AddWithValue("@no_expense_if_pause_time_from_minutes", a.NoExpenseIfPauseTimeFromMinutes);
            sqlc.Parameters.AddWithValue("@no_expense_if_pause_time_to_minutes", a.NoExpenseIfPauseTimeToMinutes);
            sqlc.Parameters.AddWithValue("@no_expense_if_pause_time_minimum_minutes", a.NoExpenseIfPauseTimeMinimumMinutes);

            sqlc.Parameters.AddWithValue("@include_activity_timawork", a.IncludeActivityTimaWork);
        }


        /// <summary>
        /// Expects SupplementRulesId to be set already, as InsertConditions does just before
        /// calling it. Value, SupplementBaseTypesId and CountryCode go through
        /// AddWithNullableValue, matching the three nullable columns of the conditions table.
        /// </summary>
        private void AddValuesConditions(SupplementRulesConditions a, SqlCommand sqlc) {
            sqlc.Parameters.AddWithValue("@supplement_rules_id", a.SupplementRulesId);
            sqlc.Parameters.AddWithValue("@condition_order", a.ConditionOrder);
            sqlc.Parameters.AddWithValue("@is_active", a.IsActive);
            sqlc.Parameters.AddWithValue("@activity_min_time_minutes", a.ActivityMinTimeMinutes);
            sqlc.Parameters.AddWithNullableValue("@value", a.Value);

            sqlc.Parameters.AddWithNullableValue("@supplement_base_types_id", a.SupplementBaseTypesId);
            sqlc.Parameters.AddWithValue("@supplement_min_time_minutes", a.SupplementMinTimeMinutes);
            sqlc.Parameters.AddWithNullableValue("@country_code", a.CountryCode);
            sqlc.Parameters.AddWithValue("@country_min_time_minutes", a.CountryMinTimeMinutes);
        }

        /// <summary>
        /// Maps one reader row to a SupplementRules. Each column name is formed as prefix plus
        /// name, and the callers here pass no prefix. Weekdays, CalculationType and the three
        /// operator columns are stored as tinyint and read as byte before the cast to their enum
        /// types; activities stays a raw byte.
        /// </summary>
        private SupplementRules Create(SqlDataReader reader, string columnNamePrefix = "") {
            SupplementRules item = new SupplementRules();

            item.Id = reader.GetFieldValue($"{columnNamePrefix}id", reader.GetInt32);
            item.SupplementBaseTypesId = reader.GetFieldValue($"{columnNamePrefix}supplement_base_types_id", reader.GetInt32);
            item.Name = reader.GetFieldValue($"{columnNamePrefix}name", reader.GetString);
            item.Weekdays = (WeekDay)reader.GetFieldValue($"{columnNamePrefix}weekdays", reader.GetByte);
            item.Activities = reader.GetFieldValue($"{columnNamePrefix}activities", reader.GetByte);
            item.CalculationType = (SupplementRulesCalculationType)reader.GetFieldValue($"{columnNamePrefix}calculation_type", reader.GetByte);
            // A NULL column leaves the property null, and a value such as 480 is stored as 480.
            // The two shift-minute columns are the only nullable ints in the rules table.
            var val = reader.GetNullableFieldValue($"{columnNamePrefix}shift_begin_time_condition_minutes", reader.GetInt32);
            if (val != null) {
                item.ShiftBeginTimeConditionMinutes = (int)val;
            } else {
                item.ShiftBeginTimeConditionMinutes = null;
            }
            val = reader.GetNullableFieldValue($"{columnNamePrefix}shift_end_time_condition_minutes", reader.GetInt32);
            if (val != null) {
                item.ShiftEndTimeConditionMinutes = (int)val;
            } else {
                item.ShiftEndTimeConditionMinutes = null;
            }
            // These casts apply no range check, so any stored byte becomes a Comparison value,
            // including 2, the default written by UpdateTable1.
            item.ShiftBeginTimeConditionOperator = (Comparison)reader.GetFieldValue($"{columnNamePrefix}shift_begin_time_condition_operator", reader.GetByte);
            item.ShiftEndTimeConditionOperator = (Comparison)reader.GetFieldValue($"{columnNamePrefix}shift_end_time_condition_operator", reader.GetByte);
            item.IsWithinTimePeriod = reader.GetFieldValue($"{columnNamePrefix}is_within_time_period", reader.GetBoolean);
            item.PeriodTimeFromMinutes = reader.GetFieldValue($"{columnNamePrefix}period_time_from_minutes", reader.GetInt32);
            item.PeriodTimeToMinutes = reader.GetFieldValue($"{columnNamePrefix}period_time_to_minutes", reader.GetInt32);
            item.Comment = reader.GetFieldValue($"{columnNamePrefix}comment", reader.GetString);
            item.DateCreation = reader.GetFieldValue($"{columnNamePrefix}date_creation", reader.GetDateTime);
            item.DateModified = reader.GetFieldValue($"{columnNamePrefix}date_modified", reader.GetDateTime);

            item.IsCreateOneExpensePerCondition = reader.GetFieldValue($"{columnNamePrefix}is_create_one_expense_per_condition", reader.GetBoolean);
            item.IsSetInfoInComment = reader.GetFieldValue($"{columnNamePrefix}is_set_info_in_comment", reader.GetBoolean);
            item.IsPauseConditionActive = reader.GetFieldValue($"{columnNamePrefix}is_pause_condition_active", reader.GetBoolean);
            item.PauseTotalTimeMinutes = reader.GetFieldValue($"{columnNamePrefix}pause_total_time_minutes", reader.GetInt32);
            item.PauseMinimumTimeMinutes = reader.GetFieldValue($"{columnNamePrefix}pause_minimum_time_minutes", reader.GetInt32);
            item.PauseTotalTimeOperator = (Comparison)reader.GetFieldValue($"{columnNamePrefix}pause_total_time_operator", reader.GetByte);

            item.ShortPauseIsWork = reader.GetFieldValue($"{columnNamePrefix}short_pause_is_work", reader.GetBoolean);

            item.NoExpenseIfPauseBetween = reader.GetFieldValue($"{columnNamePrefix}no_expense_if_pause_between", reader.GetBoolean);
            item.NoExpenseIfPauseTimeFromMinutes = reader.GetFieldValue($"{columnNamePrefix}no_expense_if_pause_time_from_minutes", reader.GetInt32);
            item.NoExpenseIfPauseTimeToMinutes = reader.GetFieldValue($"{columnNamePrefix}no_expense_if_pause_time_to_minutes", reader.GetInt32);
            item.NoExpenseIfPauseTimeMinimumMinutes = reader.GetFieldValue($"{columnNamePrefix}no_expense_if_pause_time_minimum_minutes", reader.GetInt32);
            item.IncludeActivityTimaWork = reader.GetFieldValue($"{columnNamePrefix}include_activity_timawork", reader.GetBoolean);

            return item;
        }

        /// <summary>
        /// Maps one condition row. The NULL-able value and supplement_base_types_id are assigned
        /// only when present, so a NULL leaves whatever the new SupplementRulesConditions already
        /// holds. condition_order is a smallint and is read as Int16.
        /// </summary>
        private SupplementRulesConditions CreateConditions(SqlDataReader reader, string columnNamePrefix = "") {
            SupplementRulesConditions item = new SupplementRulesConditions();

            item.SupplementRulesId = reader.GetFieldValue($"{columnNamePrefix}supplement_rules_id", reader.GetInt32);
            item.ConditionOrder = reader.GetFieldValue($"{columnNamePrefix}condition_order", reader.GetInt16);
            item.IsActive = reader.GetFieldValue($"{columnNamePrefix}is_active", reader.GetBoolean);
            item.ActivityMinTimeMinutes = reader.GetFieldValue($"{columnNamePrefix}activity_min_time_minutes", reader.GetInt32);

            // A NULL value column skips the assignment; a stored 1.5, for example, becomes 1.5.
            var val = reader.GetNullableFieldValue($"{columnNamePrefix}value", reader.GetDouble);
            if (val != null) {
                item.Value = (double)val;
            }

            var sbIdVal = reader.GetNullableFieldValue($"{columnNamePrefix}supplement_base_types_id", reader.GetInt32);
            if (sbIdVal != null) {
                item.SupplementBaseTypesId = (int)sbIdVal;
            }

            item.SupplementMinTimeMinutes = reader.GetFieldValue($"{columnNamePrefix}supplement_min_time_minutes", reader.GetInt32);
            // country_code is nullable char(3), and this call passes GetFieldValue the same
            // GetString reader used for the non-null name column.
            item.CountryCode = reader.GetFieldValue($"{columnNamePrefix}country_code", reader.GetString);
            item.CountryMinTimeMinutes = reader.GetFieldValue($"{columnNamePrefix}country_min_time_minutes", reader.GetInt32);

            return item;
        }

        /// <summary>
        /// Adds include_activity_timawork when it is missing, and existing rows get 0. Like every
        /// schema method, it overwrites the CommandText of the command it receives, so the caller's
        /// command keeps this text afterwards.
        /// </summary>
        public static void UpdateTable3(SqlCommand sqlCmd) {
            string cmdTxt = $@"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'include_activity_timawork' AND Object_ID = Object_ID(N't_supplement_rules'))
                BEGIN
                    alter table t_supplement_rules add include_activity_timawork bit not null default(0);
                END                
            ";
            sqlCmd.CommandText = cmdTxt;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The guard tests only no_expense_if_pause_between, so the four columns are added together
        /// or not at all. Existing rows get 0, 0 and 0 for the first three and 1 for the
        /// minimum-minutes column.
        /// </summary>
        public static void UpdateTable2(SqlCommand sqlCmd) {
            string cmdTxt = $@"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'no_expense_if_pause_between' AND Object_ID = Object_ID(N't_supplement_rules'))
                BEGIN
                    alter table t_supplement_rules add no_expense_if_pause_between bit not null default(0);

                    alter table t_supplement_rules add no_expense_if_pause_time_from_minutes int not null default(0);
                    alter table t_supplement_rules add no_expense_if_pause_time_to_minutes int not null default(0);

                    alter table t_supplement_rules add no_expense_if_pause_time_minimum_minutes int not null default(1);
                END                
            ";
            sqlCmd.CommandText = cmdTxt;
            sqlCmd.ExecuteNonQuery();
        }


        /// <summary>
        /// Creates the base rules table only when no user table of that name exists. Its foreign
        /// key to t_supplement_base_types requires that table to exist first. The columns added by
        /// UpdateTable1, UpdateTable2 and UpdateTable3 are absent here, so those methods must run
        /// before GetList or Save can succeed.
        /// </summary>
        public static void CreateTable(SqlCommand sqlCmd) {

            string cmdTxt = $@"
IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_supplement_rules') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
begin 
	CREATE TABLE [t_supplement_rules](
		[id] [int] IDENTITY(1,1) NOT NULL,
		[supplement_base_types_id] [int] NOT NULL,
		[name] [nvarchar](300) NOT NULL,
		[weekdays] [tinyint] NOT NULL,
		[activities] [tinyint] NOT NULL,
		[calculation_type] [tinyint] NOT NULL,
		[period_time_from_minutes] [int] NOT NULL,
		[period_time_to_minutes] [int] NOT NULL,
		[comment] [nvarchar](max) NULL,
		[date_creation] [datetime] NOT NULL,
		[date_modified] [datetime] NOT NULL,
	 CONSTRAINT [PK_t_supplement_rules] PRIMARY KEY CLUSTERED 
	(
		[id] ASC
	)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
	) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
	;

	ALTER TABLE [t_supplement_rules] ADD  CONSTRAINT [DF_t_supplement_rules_weekdays]  DEFAULT ((0)) FOR [weekdays]
	;

	ALTER TABLE [t_supplement_rules] ADD  CONSTRAINT [DF_t_supplement_rules_date_creation]  DEFAULT (getdate()) FOR [date_creation]
	;

	ALTER TABLE [t_supplement_rules] ADD  CONSTRAINT [DF_t_supplement_rules_date_creation1]  DEFAULT (getdate()) FOR [date_modified]
	;

	ALTER TABLE [t_supplement_rules]  WITH CHECK ADD  CONSTRAINT [FK_t_supplement_rules_t_supplement_base_types] FOREIGN KEY([supplement_base_types_id])
	REFERENCES [t_supplement_base_types] ([id])
	;

	ALTER TABLE [t_supplement_rules] CHECK CONSTRAINT [FK_t_supplement_rules_t_supplement_base_types]
	;
end 
                    ";

            // Runs on the caller's command, so it joins whatever connection and transaction that
            // command already carries.
            sqlCmd.CommandText = cmdTxt;
            sqlCmd.ExecuteNonQuery();
        }

        public static void UpdateTable1(SqlCommand sqlCmd) {
            // The value 2 is the default for all three operator columns; Create later casts those
            // bytes to Comparison.
            byte NoRuleComparison = 2;

            // The first block is guarded by is_within_time_period alone and adds five columns. The
            // two shift-minute columns are nullable with no default, so existing rows read back as
            // null.
            string cmdTxt = $@"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'is_within_time_period' AND Object_ID = Object_ID(N'{TableName}'))
                BEGIN
                    alter table {TableName} add is_within_time_period bit not null default(0);
                    alter table {TableName} add shift_begin_time_condition_minutes int null ;
                    alter table {TableName} add shift_end_time_condition_minutes int null ;

                    alter table {TableName} add shift_begin_time_condition_operator tinyint not null default ({NoRuleComparison});
                    alter table {TableName} add shift_end_time_condition_operator tinyint not null default ({NoRuleComparison});

                END                
            ";
            sqlCmd.CommandText = cmdTxt;
            sqlCmd.ExecuteNonQuery();



            // The second block is guarded by is_create_one_expense_per_condition and adds the
            // pause settings. Existing rows get pause_minimum_time_minutes 1, the operator default
            // above, and 0 elsewhere.
            cmdTxt = $@"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'is_create_one_expense_per_condition' AND Object_ID = Object_ID(N'{TableName}'))
                BEGIN
                    alter table {TableName} add is_create_one_expense_per_condition bit not null default(0);

                    alter table {TableName} add is_set_info_in_comment bit not null default(0);

                    alter table {TableName} add is_pause_condition_active bit not null default(0);
                    alter table {TableName} add pause_total_time_minutes int not null default(0);
                    alter table {TableName} add pause_total_time_operator tinyint not null default(({NoRuleComparison}));
                    alter table {TableName} add pause_minimum_time_minutes int not null default(1);
                END                
            ";
            sqlCmd.CommandText = cmdTxt;
            sqlCmd.ExecuteNonQuery();


            // This block alters the conditions table, so CreateTableRulesConditions must have run
            // first. It also adds a foreign key from the new supplement_base_types_id to
            // t_supplement_base_types; NULL values are allowed through it.
            cmdTxt = $@"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'supplement_base_types_id' AND Object_ID = Object_ID(N't_supplement_rules_conditions'))
                BEGIN
                    alter table t_supplement_rules_conditions add supplement_base_types_id int null;
                    alter table t_supplement_rules_conditions add supplement_min_time_minutes int not null default(1);

                    alter table t_supplement_rules_conditions add country_code char(3) null;
                    alter table t_supplement_rules_conditions add country_min_time_minutes int not null default(1);                    
                    
	                ALTER TABLE [t_supplement_rules_conditions]  WITH CHECK ADD  CONSTRAINT [FK_t_supplement_rules_conditions_t_supplement_base_types] FOREIGN KEY([supplement_base_types_id])
	                REFERENCES [t_supplement_base_types] ([id])
	                ;

	                ALTER TABLE [t_supplement_rules_conditions] CHECK CONSTRAINT [FK_t_supplement_rules_conditions_t_supplement_base_types]
	                ;                    
                END                
            ";
            sqlCmd.CommandText = cmdTxt;
            sqlCmd.ExecuteNonQuery();

            // The default of 1 means existing rules read back with ShortPauseIsWork true once this
            // column is added.
            cmdTxt = $@"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'short_pause_is_work' AND Object_ID = Object_ID(N't_supplement_rules'))
                BEGIN
                    alter table t_supplement_rules add short_pause_is_work bit not null default(1);
                END                
            ";
            sqlCmd.CommandText = cmdTxt;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates the conditions table with a composite primary key on (supplement_rules_id,
        /// condition_order), which allows each order number once per rule. Its foreign key to
        /// t_supplement_rules means CreateTable must run first.
        /// </summary>
        public static void CreateTableRulesConditions(SqlCommand sqlCmd) {

            string cmdTxt = $@"
IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_supplement_rules_conditions') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
begin 
	CREATE TABLE [t_supplement_rules_conditions](
		[supplement_rules_id] [int] NOT NULL,
		[condition_order] [smallint] NOT NULL,
		[is_active] [bit] NOT NULL,
		[activity_min_time_minutes] [int] NOT NULL,
		[value] [float] NULL,
	 CONSTRAINT [PK_t_supplement_rules_conditions] PRIMARY KEY CLUSTERED 
	(
		[supplement_rules_id] ASC,
		[condition_order] ASC
	)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
	) ON [PRIMARY]
	;

	ALTER TABLE [t_supplement_rules_conditions] ADD  CONSTRAINT [DF_t_supplement_rules_conditions_is_active]  DEFAULT ((0)) FOR [is_active]
	;

	ALTER TABLE [t_supplement_rules_conditions]  WITH CHECK ADD  CONSTRAINT [FK_t_supplement_rules_conditions_t_supplement_rules] FOREIGN KEY([supplement_rules_id])
	REFERENCES [t_supplement_rules] ([id])
	;

	ALTER TABLE [t_supplement_rules_conditions] CHECK CONSTRAINT [FK_t_supplement_rules_conditions_t_supplement_rules]
	;
end 
                    ";

            // Like CreateTable, this does nothing when the table already exists, so later column
            // changes come only from UpdateTable1.
            sqlCmd.CommandText = cmdTxt;
            sqlCmd.ExecuteNonQuery();
        }

    }
}
