/*
 * Reads and writes supplement rules and their per-rule condition rows in two SQL Server tables,
 * and builds and extends those tables. Reading runs GetList on the rule table, then one second
 * query fetches the conditions of every loaded rule, and SetConditionInRule attaches each one to
 * its parent by id. Save inserts or updates the rule row depending on whether its Id is positive,
 * and only after that row is written does InsertConditions replace the rule's conditions by
 * deleting and reinserting them. Delete removes child rows before the parent. The static methods
 * in the init region run idempotent DDL guarded by existence checks, and they depend on each
 * other's order: tables before columns, rules before conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaltaFen.DataContract.TachoGroups;
using System.Data;
using System.Data.SqlClient;
using GaltaFen.DataContract;

namespace Tplus.Server.DBEntities.SqlLoaders
{
    /// <summary>
    /// Has no instance state beyond constants, so one instance can serve any number of calls; each
    /// method works only on the connection and optional transaction passed in.
    /// </summary>
    public class SupplementRulesLoader
    {
        /// <summary>
        /// Substituted into the DDL built in UpdateTable1; every other SQL text here spells the
        /// table name out literally, so a rename has to touch both.
        /// </summary>
        public const string TableName = "t_supplement_rules";
        public const string TableConditionsName = "t_supplement_rules_conditions";

        /// <summary>
        /// Runs without a transaction and without a filter, returning every rule with its
        /// conditions attached, or an empty list when the table has no rows.
        /// </summary>
        public List<SupplementRules> GetAll(SqlConnection connection)
        {
            return GetList(connection, null);
        }

        public SupplementRules GetById(int id, SqlConnection connection)
        {
            SupplementRules supplementRules = null;

            // Ids of zero or below skip the database entirely and yield null, the same result as
            // an id that matches no row.
            if (id > 0)
            {
                // GetList pastes this text directly after the FROM clause; the id itself travels
                // as the typed parameter, not as text.
                var condition = "where id = @id";
                var param = new SqlParameter("@id", SqlDbType.Int) { Value = id };

                var items = GetList(connection, null, condition, param);

                // id is the clustered primary key, so the list holds at most one rule.
                if (items.Count > 0)
                {
                    supplementRules = items[0];
                }

            }
            return supplementRules;
        }

        /// <summary>
        /// Saves the entities in list order on the same transaction and returns how many reported
        /// success. If one throws, the loop stops, and earlier writes remain pending on the
        /// caller's transaction until it commits or rolls back.
        /// </summary>
        public int Save(List<SupplementRules> entities, SqlConnection connection, SqlTransaction tran)
        {
            var result = 0;
            foreach (var entity in entities)
            {
                if (Save(entity, connection, tran))
                    result++;

            }

            return result;
        }
        public bool Save(SupplementRules entity, SqlConnection conn, SqlTransaction tran)
        {
            string sqltext;
            bool isInsert = false;

            // An Id of zero or below marks a new rule; any positive Id is treated as an existing
            // row to update.
            if (entity.Id <= 0)
            {

                // SET NOCOUNT ON suppresses row-count messages, OUTPUT captures the generated
                // identity into a table variable, and the final SELECT returns it as the batch's
                // only result set, so ExecuteScalar reads the new id. For example, if the identity
                // is at 41, the select returns 42 and Save stores 42 in entity.Id.
                sqltext = @"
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
            }
            else
            {
                // Writes every column from the entity, including date_creation and date_modified,
                // so the caller must carry the original creation date and set the modification
                // date itself; nothing here stamps times.
                sqltext = @"update t_supplement_rules set 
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

            bool result = false;

            using (var sqlC = new SqlCommand(sqltext, conn, tran))
            {
                sqlC.CommandTimeout = 60;
                // The same AddValues serves both texts; the isInsert flag decides whether @id is
                // added, because only the update text refers to it.
                AddValues(entity, sqlC, isInsert);

                // Inserts succeed when the returned identity is positive; updates succeed when at
                // least one row matched @id, so an Id that no longer exists in the table yields
                // false.
                if (isInsert)
                {
                    // Convert.ToInt32 turns a null scalar into 0, which makes result false rather
                    // than throwing here.
                    entity.Id = Convert.ToInt32(sqlC.ExecuteScalar());
                    result = entity.Id > 0;
                }
                else result = sqlC.ExecuteNonQuery() > 0;
            }

            // Conditions are rewritten only for a rule row that was actually written; a failed
            // update leaves the existing condition rows untouched.
            if (result)
            {
                // Must run after the insert because the condition rows need the freshly assigned
                // entity.Id and reference the rule through a foreign key.
                InsertConditions(entity, conn, tran);
            }

            return result;
        }

        /// <summary>
        /// Replaces rather than merges: all stored conditions of the rule are deleted first, then
        /// the entity's current list is inserted, so the table ends up mirroring entity.Conditions
        /// exactly.
        /// </summary>
        public void InsertConditions(SupplementRules entity, SqlConnection conn, SqlTransaction tran)
        {
            string sqltext;

            sqltext = @"
                delete from t_supplement_rules_conditions 
                where supplement_rules_id = @id;
            ";

            using (var sqlC = new SqlCommand(sqltext, conn, tran))
            {
                sqlC.CommandTimeout = 60;
                sqlC.Parameters.AddWithValue("@id", entity.Id);
                // The delete runs even when Conditions is null or empty, so such an entity leaves
                // the rule with no condition rows at all.
                sqlC.ExecuteNonQuery();
            }



            if (entity.Conditions != null)
            {
                // The table's primary key is (supplement_rules_id, condition_order), so two
                // conditions in one list sharing a ConditionOrder make the second insert throw a
                // SqlException.
                sqltext = @"insert into t_supplement_rules_conditions  (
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

                // A fresh command per condition is required because AddValuesConditions adds
                // parameters, and reusing one command would attempt to add the same names twice.
                foreach (var condition in entity.Conditions)
                {
                    // Overwrites each condition's parent id in the caller's objects, so conditions
                    // copied from another rule are stored under this one.
                    condition.SupplementRulesId = entity.Id;

                    using (var sqlC = new SqlCommand(sqltext, conn, tran))
                    {
                        AddValuesConditions(condition, sqlC);
                        sqlC.CommandTimeout = 60;

                        sqlC.ExecuteNonQuery();
                    }
                }
            }

        }

        /// <summary>
        /// Deletes conditions before the rule because the foreign key from the conditions table to
        /// the rule table would otherwise reject the parent delete. ExecuteNonQuery reports rows
        /// affected by the whole batch, so the result is true if either statement removed anything.
        /// </summary>
        public bool Delete(SupplementRules item, SqlConnection conn, SqlTransaction tran)
        {
            using (var sqlC = new SqlCommand(
                @"
                delete from t_supplement_rules_conditions 
                where supplement_rules_id = @id;

                delete from t_supplement_rules 
                where id = @id;", conn, tran))
            {
                sqlC.Parameters.AddWithValue("@id", item.Id);
                return sqlC.ExecuteNonQuery() > 0;
            }
        }
        private List<SupplementRules> GetList(SqlConnection conn, SqlTransaction tran, string condition = "", params SqlParameter[] parameters)
        {
            string sqltext = string.Format(@"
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
                  FROM t_supplement_rules  {0}
                ", condition);
            List<SupplementRules> list = new List<SupplementRules>();
            using (var sqlCmd = new SqlCommand(sqltext, conn, tran))
            {
                sqlCmd.CommandTimeout = 60;

                // With no parameters supplied, the params array is empty and AddRange adds
                // nothing.
                sqlCmd.Parameters.AddRange(parameters);

                // The reader is disposed before the conditions query starts; a SqlConnection
                // without multiple active result sets allows only one open reader at a time.
                using (var reader = sqlCmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var item = Create(reader);

                        list.Add(item);
                    }
                }
            }

            // Skipping an empty list is required, because GetConditionsForList would otherwise
            // build "in ()", which is invalid SQL.
            if (list.Count > 0)
            {
                GetConditionsForList(conn, tran, list);
            }


            return list;

        }

        /// <summary>
        /// Loads conditions for all rules in one round trip instead of one query per rule. The IN
        /// list is built from integer ids via ToString, so it contains only digits, minus signs and
        /// commas. For ids 3, 7 and 12 the filter becomes "in (3,7,12)". Rules without condition
        /// rows are not touched.
        /// </summary>
        private void GetConditionsForList(SqlConnection conn, SqlTransaction tran, List<SupplementRules> rulesList)
        {
            string[] activeIds = new string[rulesList.Count];
            for (int i = 0; i < rulesList.Count; i++)
            {
                activeIds[i] = rulesList[i].Id.ToString();
            }

            // There is no ORDER BY, so the order of conditions within each rule's list is whatever
            // order the server returns.
            using (var sqlCmd = new SqlCommand(string.Format(@"
                SELECT supplement_rules_id
                , condition_order
                , is_active
                , activity_min_time_minutes
                , value

                , supplement_base_types_id
                , supplement_min_time_minutes
                , country_code
                , country_min_time_minutes

                  FROM t_supplement_rules_conditions  

                where supplement_rules_id in ({0})
                ", string.Join(",",activeIds)), conn, tran))
            {
                sqlCmd.CommandTimeout = 60;

                using (var reader = sqlCmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var item = CreateConditions(reader);
                        SetConditionInRule(rulesList, item);
                    }
                }
            }

        }

        /// <summary>
        /// Finds the parent by a linear scan, so attaching n conditions to m rules costs up to n×m
        /// comparisons. The first rule with a matching id wins. A condition whose parent is absent
        /// from the list raises an ArgumentException; the IN filter in the caller restricts the
        /// rows to ids from that same list.
        /// </summary>
        private static void SetConditionInRule(List<SupplementRules> rulesList, SupplementRulesConditions condition)
        {
            SupplementRules rule = null;
            foreach (var rl in rulesList)
            {
                if (condition.SupplementRulesId == rl.Id)
                {
                    rule = rl;
                    break;

                }
            }

            if (rule == null)
                throw new ArgumentException("condition with id not found in the list of supplement rules");

            // The list is created lazily on the first condition, so a rule that had none keeps
            // whatever Conditions value it already held.
            if (rule.Conditions == null)
                rule.Conditions = new List<SupplementRulesConditions>();

            rule.Conditions.Add(condition);
        }

        /// <summary>
        /// Parameter names must match the placeholders in both Save texts. Each name is added
        /// exactly once, so the SQL order of columns and the order of the adds here do not need to
        /// agree.
        /// </summary>
        private void AddValues(SupplementRules a, SqlCommand sqlc, bool isInsert)
        {
            // The insert text has no @id placeholder, and the column is an identity, so the id is
            // only sent for updates.
            if (!isInsert)
                sqlc.Parameters.AddWithValue("@id", a.Id);

            sqlc.Parameters.AddWithValue("@supplement_base_types_id", a.SupplementBaseTypesId);

            // Name, both shift-time minutes and Comment go through
            // SqlReaderUtils.AddWithNullableValue; every other member uses AddWithValue, whose SQL
            // type is inferred from the CLR value.
            SqlReaderUtils.AddWithNullableValue(sqlc.Parameters, "@name", a.Name);
            sqlc.Parameters.AddWithValue("@weekdays", a.Weekdays);
            sqlc.Parameters.AddWithValue("@activities", a.Activities);
            sqlc.Parameters.AddWithValue("@calculation_type", a.CalculationType);

            SqlReaderUtils.AddWithNullableValue(sqlc.Parameters, "@shift_begin_time_condition_minutes", a.ShiftBeginTimeConditionMinutes);
            SqlReaderUtils.AddWithNullableValue(sqlc.Parameters, "@shift_end_time_condition_minutes", a.ShiftEndTimeConditionMinutes);
            sqlc.Parameters.AddWithValue("@shift_begin_time_condition_operator", a.ShiftBeginTimeConditionOperator);
            sqlc.Parameters.AddWithValue("@shift_end_time_condition_operator", a.ShiftEndTimeConditionOperator);
            sqlc.Parameters.AddWithValue("@is_within_time_period", a.IsWithinTimePeriod);

            sqlc.Parameters.AddWithValue("@period_time_from_minutes", a.PeriodTimeFromMinutes);
            sqlc.Parameters.AddWithValue("@period_time_to_minutes", a.PeriodTimeToMinutes);
            SqlReaderUtils.AddWithNullableValue(sqlc.Parameters, "@comment", a.Comment);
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
        /// Fills the placeholders of the condition insert text; the parent id is taken from the
        /// condition, which InsertConditions has just set to the rule's id.
        /// </summary>
        private void AddValuesConditions(SupplementRulesConditions a, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithValue("@supplement_rules_id", a.SupplementRulesId);
            sqlc.Parameters.AddWithValue("@condition_order", a.ConditionOrder);
            sqlc.Parameters.AddWithValue("@is_active", a.IsActive);
            sqlc.Parameters.AddWithValue("@activity_min_time_minutes", a.ActivityMinTimeMinutes);
            SqlReaderUtils.AddWithNullableValue(sqlc.Parameters, "@value", a.Value);
            SqlReaderUtils.AddWithNullableValue(sqlc.Parameters, "@supplement_base_types_id", a.SupplementBaseTypesId);
            sqlc.Parameters.AddWithValue("@supplement_min_time_minutes", a.SupplementMinTimeMinutes);
            SqlReaderUtils.AddWithNullableValue(sqlc.Parameters, "@country_code", a.CountryCode);
            sqlc.Parameters.AddWithValue("@country_min_time_minutes", a.CountryMinTimeMinutes);


        }

        /// <summary>
        /// Maps one reader row to a rule by column name through SqlReaderUtils, with a typed reader
        /// getter for each column; columnNamePrefix is prepended to every name, and the shown
        /// callers pass none.
        /// </summary>
        private SupplementRules Create(SqlDataReader reader, string columnNamePrefix = "")
        {
            var val = new SupplementRules();
            val.Id = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "id", reader.GetInt32);
            val.SupplementBaseTypesId = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "supplement_base_types_id", reader.GetInt32);

            val.Name = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "name", reader.GetString);
            // Weekdays, calculation type and the comparison operators are stored as tinyint, read
            // with GetByte and cast to their enum types, so a stored byte with no matching enum
            // member still produces a value.
            val.Weekdays = (WeekDay)SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "weekdays", reader.GetByte);
            val.Activities = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "activities", reader.GetByte);
            val.CalculationType = (SupplementRulesCalculationType)SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "calculation_type", reader.GetByte);
            // The shift-time minutes are nullable int columns, read through GetNullableFieldValue
            // so that a database null becomes a null int?.
            var nullableValue = SqlReaderUtils.GetNullableFieldValue(reader, columnNamePrefix + "shift_begin_time_condition_minutes", reader.GetInt32);
            if (nullableValue != null) val.ShiftBeginTimeConditionMinutes = (int?)nullableValue;
            else val.ShiftBeginTimeConditionMinutes = null;
            nullableValue = SqlReaderUtils.GetNullableFieldValue(reader, columnNamePrefix + "shift_end_time_condition_minutes", reader.GetInt32);
            if (nullableValue != null) val.ShiftEndTimeConditionMinutes = (int?)nullableValue;
            else val.ShiftEndTimeConditionMinutes = null;
            val.ShiftBeginTimeConditionOperator = (Comparison)SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "shift_begin_time_condition_operator", reader.GetByte);
            val.ShiftEndTimeConditionOperator = (Comparison)SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "shift_end_time_condition_operator", reader.GetByte);
            val.IsWithinTimePeriod = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "is_within_time_period", reader.GetBoolean);
            val.PeriodTimeFromMinutes = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "period_time_from_minutes", reader.GetInt32);
            val.PeriodTimeToMinutes = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "period_time_to_minutes", reader.GetInt32);
            val.Comment = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "comment", reader.GetString);
            val.DateCreation = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "date_creation", reader.GetDateTime);
            val.DateModified = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "date_modified", reader.GetDateTime);

            val.IsCreateOneExpensePerCondition = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "is_create_one_expense_per_condition", reader.GetBoolean);

            val.IsSetInfoInComment = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "is_set_info_in_comment", reader.GetBoolean);
            val.IsPauseConditionActive = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "is_pause_condition_active", reader.GetBoolean);
            val.PauseTotalTimeMinutes = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "pause_total_time_minutes", reader.GetInt32);
            val.PauseMinimumTimeMinutes = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "pause_minimum_time_minutes", reader.GetInt32);
            val.PauseTotalTimeOperator = (Comparison)SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "pause_total_time_operator", reader.GetByte);

            val.ShortPauseIsWork = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "short_pause_is_work", reader.GetBoolean);

            val.NoExpenseIfPauseBetween = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "no_expense_if_pause_between", reader.GetBoolean);
            val.NoExpenseIfPauseTimeFromMinutes = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "no_expense_if_pause_time_from_minutes", reader.GetInt32);
            val.NoExpenseIfPauseTimeToMinutes = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "no_expense_if_pause_time_to_minutes", reader.GetInt32);
            val.NoExpenseIfPauseTimeMinimumMinutes = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "no_expense_if_pause_time_minimum_minutes", reader.GetInt32);
            val.IncludeActivityTimaWork = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "include_activity_timawork", reader.GetBoolean);
            return val;
        }

        /// <summary>
        /// Maps one condition row; condition_order is a smallint column, which is why it is read
        /// with GetInt16.
        /// </summary>
        private SupplementRulesConditions CreateConditions(SqlDataReader reader, string columnNamePrefix = "")
        {
            var val = new SupplementRulesConditions();
            val.SupplementRulesId = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "supplement_rules_id", reader.GetInt32);
            val.ConditionOrder = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "condition_order", reader.GetInt16);
            val.IsActive = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "is_active", reader.GetBoolean);
            val.ActivityMinTimeMinutes = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "activity_min_time_minutes", reader.GetInt32);
            // Value and SupplementBaseTypesId are nullable columns; they are assigned only when
            // present, otherwise the property keeps the initial value of the freshly created
            // object.
            var nullableVal = SqlReaderUtils.GetNullableFieldValue(reader, columnNamePrefix + "value", reader.GetDouble);
            if (nullableVal != null)
            {
                val.Value = (double?)nullableVal;
            }
            nullableVal = SqlReaderUtils.GetNullableFieldValue(reader, columnNamePrefix + "supplement_base_types_id", reader.GetInt32);
            if (nullableVal != null)
            {
                val.SupplementBaseTypesId = (int?)nullableVal;
            }
            val.SupplementMinTimeMinutes = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "supplement_min_time_minutes", reader.GetInt32);
            val.CountryCode = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "country_code", reader.GetString);
            val.CountryMinTimeMinutes = SqlReaderUtils.GetFieldValue(reader, columnNamePrefix + "country_min_time_minutes", reader.GetInt32);

            return val;
        }


        #region init

        /// <summary>
        /// Adds include_activity_timawork with a default of 0; the existence check makes repeated
        /// runs do nothing.
        /// </summary>
        public static void UpdateTable3(SqlCommand sqlCmd)
        {
            
            var csqltext = @"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'include_activity_timawork' AND Object_ID = Object_ID(N't_supplement_rules'))
                BEGIN
                    alter table t_supplement_rules add include_activity_timawork bit not null default(0);
                END                
            ";
            sqlCmd.CommandText = csqltext;
            sqlCmd.ExecuteNonQuery();

        }


        /// <summary>
        /// The guard checks only no_expense_if_pause_between, so the four columns are added
        /// together or not at all. SQL Server fills existing rows with the NOT NULL defaults: 0, 0
        /// and 0, and 1 for the minimum minutes.
        /// </summary>
        public static void UpdateTable2(SqlCommand sqlCmd)
        {

            var csqltext = @"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'no_expense_if_pause_between' AND Object_ID = Object_ID(N't_supplement_rules'))
                BEGIN
                    alter table t_supplement_rules add no_expense_if_pause_between bit not null default(0);

                    alter table t_supplement_rules add no_expense_if_pause_time_from_minutes int not null default(0);
                    alter table t_supplement_rules add no_expense_if_pause_time_to_minutes int not null default(0);

                    alter table t_supplement_rules add no_expense_if_pause_time_minimum_minutes int not null default(1);
                END                
            ";
            sqlCmd.CommandText = csqltext;
            sqlCmd.ExecuteNonQuery();

        }

        /// <summary>
        /// Creates only the base set of columns, so the loader's SELECT and INSERT fail until
        /// UpdateTable1, 2 and 3 have added the rest. The foreign key requires
        /// t_supplement_base_types to exist before this runs.
        /// </summary>
        public static void CreateTable(SqlCommand sqlCmd)
        {

            var csqltext = @"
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
            sqlCmd.CommandText = csqltext;
            sqlCmd.ExecuteNonQuery();

        }
        /// <summary>
        /// Runs four separately guarded batches. The third alters t_supplement_rules_conditions, so
        /// CreateTableRulesConditions must already have run, and CreateTable must have run before
        /// the others. Each batch is skipped entirely when its first checked column is present.
        /// </summary>
        public static void UpdateTable1(SqlCommand sqlCmd)
        {
            // Substituted as the default for the shift-begin, shift-end and pause-total operator
            // columns; existing rows receive it when the columns are added.
            byte val = 2;
            // Every placeholder except {5} and {7} is filled with TableName; those two receive
            // val.
            var csqltext = string.Format(@"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'is_within_time_period' AND Object_ID = Object_ID(N'{0}'))
                BEGIN
                    alter table {1} add is_within_time_period bit not null default(0);
                    alter table {2} add shift_begin_time_condition_minutes int null ;
                    alter table {3} add shift_end_time_condition_minutes int null ;

                    alter table {4} add shift_begin_time_condition_operator tinyint not null default ({5});
                    alter table {6} add shift_end_time_condition_operator tinyint not null default ({7});

                END                
            ", new object[] { TableName,TableName, TableName, TableName, TableName,val, TableName, val });
            sqlCmd.CommandText = csqltext;
            sqlCmd.ExecuteNonQuery();

            // In this array only index 6 is val; all the other indexes are TableName.
            csqltext = string.Format(@"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'is_create_one_expense_per_condition' AND Object_ID = Object_ID(N'{0}'))
                BEGIN
                    alter table {1} add is_create_one_expense_per_condition bit not null default(0);

                    alter table {2} add is_set_info_in_comment bit not null default(0);

                    alter table {3} add is_pause_condition_active bit not null default(0);
                    alter table {4} add pause_total_time_minutes int not null default(0);
                    alter table {5} add pause_total_time_operator tinyint not null default(({6}));
                    alter table {7} add pause_minimum_time_minutes int not null default(1);
                END                
            ", new object[] { TableName, TableName, TableName, TableName, TableName, TableName,val, TableName });
            sqlCmd.CommandText = csqltext;
            sqlCmd.ExecuteNonQuery();


            // The new supplement_base_types_id column is nullable and gets a checked foreign key
            // to t_supplement_base_types, so a non-null value must reference an existing base
            // type.
            csqltext = @"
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
            sqlCmd.CommandText = csqltext;
            sqlCmd.ExecuteNonQuery();

            // Added with default 1, so rules that existed before this column all read back with
            // ShortPauseIsWork set to true.
            csqltext = @"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'short_pause_is_work' AND Object_ID = Object_ID(N't_supplement_rules'))
                BEGIN
                    alter table t_supplement_rules add short_pause_is_work bit not null default(1);
                END                
            ";
            sqlCmd.CommandText = csqltext;
            sqlCmd.ExecuteNonQuery();
        }
        /// <summary>
        /// The composite primary key makes condition_order unique per rule, and the foreign key to
        /// t_supplement_rules means this must run after CreateTable; the same key is why Delete and
        /// InsertConditions remove child rows first.
        /// </summary>
        public static void CreateTableRulesConditions(SqlCommand sqlCmd)
        {

            var csqltext = @"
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
            sqlCmd.CommandText = csqltext;
            sqlCmd.ExecuteNonQuery();

        }

        #endregion
    }

}
