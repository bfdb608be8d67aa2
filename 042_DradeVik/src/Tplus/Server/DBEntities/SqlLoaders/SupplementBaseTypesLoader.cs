/*
 * Reads and writes supplement type definitions in the t_supplement_base_types table and migrates
 * its schema. Language-specific lists come through the t_supplement_types view, which pairs every
 * base type with every language. Lookups and saves go straight to the base table. Reads through
 * the view and reads from the table share Create, which maps a data row to a SupplementTyp. Every
 * method runs on the caller's open connection, and writes use the caller's transaction. The
 * UpdateTable methods add columns when they are missing and must run before
 * UpdateViewSupplementBaseTypes, because the view selects those columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using GaltaFen.DataContract.Calendar;
using DradeVik.Tplus;

namespace Tplus.Server.DBEntities.SqlLoaders
{
    /// <summary>
    /// Query helpers for supplement types. The instance methods use no instance state, so a new
    /// instance can be created for each call.
    /// </summary>
    public class SupplementBaseTypesLoader
    {
        /// <summary>
        /// Used to build the SQL for inserts, updates, deletes and scalar reads, so each of those
        /// statements targets this one table.
        /// </summary>
        public const string TableName = "t_supplement_base_types";
        /// <summary>
        /// SupplementAccess applies its shortcut only to ids below this bound; ids at or above it
        /// always go to the tariff query.
        /// </summary>
        public const int SystemSupplementMaxId = 1000;
        /// <summary>
        /// The four ids below are the rows that SetDefaultQuickMenuEntries puts in the quick entry
        /// menu.
        /// </summary>
        public const int WorkNoDriveSupplementId = 11;
        public const int HolidaySupplementId = 12;
        public const int LeaveSickSupplementId = 42;
        public const int CompensationSupplementId = 82;
        /// <summary>
        /// Builds a new list on each call, so a caller can change the returned list without
        /// affecting later callers.
        /// </summary>
        public static List<SupplementsCategory> GetTimeBasedCategoryTypes()
        {
            return new List<SupplementsCategory> 
            {   
                SupplementsCategory.SupplementWork,
                SupplementsCategory.SupplementAbcence,
                SupplementsCategory.SupplementCorrection
            };
        }


        //-------------------------------------------------------------------------
        public static List<SupplementTyp> GetAllByLanguage(string langcode, long? driverId, long? userId, int? tariffId, bool? isInQuickEntryMenu, DateTime? date, 
            List<SupplementsCategory> categoriesToInclude, SqlConnection conn)
        {
            // Builds the text that follows "FROM t_supplement_types t1" in GetView, an optional
            // JOIN and then a WHERE clause. Every later filter therefore starts with AND.
            List<SqlParameter> parameters = new List<SqlParameter>();
            StringBuilder sb = new StringBuilder("", 1000);

            // A driver, user or date filter needs the per-driver tariff view. When one of them is
            // given, tariffId filters that view's tariffid instead of the t_tariff_supplements
            // tariffid used in the branch below.
            if (driverId.HasValue || userId.HasValue || date.HasValue)
            {
                sb.Append(@"
					INNER JOIN t_tariff_supplements ts  on ts.supplid = t1.id
					INNER JOIN v_driver_tariffs dTarifs on dTarifs.tariffid = ts.tariffid

					WHERE 1=1 ");
                if (userId.HasValue)
                {
                    sb.Append(" AND dTarifs.ix_user = @userId");
                    SqlParameter param = new SqlParameter("@userId", SqlDbType.BigInt) { Value = userId.Value };
                    parameters.Add(param);
                }
                if (driverId.HasValue)
                {
                    sb.Append(" AND dTarifs.ix_driver = @driverId");
                    SqlParameter param = new SqlParameter("@driverId", SqlDbType.BigInt) { Value = driverId.Value };
                    parameters.Add(param);
                }
                // Appended only inside this branch. When no driver, user or date is given, the
                // else-if branch below handles tariffId.
                if (tariffId.HasValue)
                {
                    sb.Append(" AND dTarifs.tariffid = @tariffId ");
                    SqlParameter param = new SqlParameter("@tariffId", SqlDbType.Int) { Value = tariffId.Value };
                    parameters.Add(param);
                }
                // Keeps only tariffs valid on the date. The range is half-open: a tariff with
                // validto equal to the date is excluded.
                if(date.HasValue)
                {
                    sb.Append(" AND dTarifs.validfrom <= @date AND dTarifs.validto > @date ");
                    SqlParameter param = new SqlParameter("@date", SqlDbType.DateTime) { Value = date.Value };
                    parameters.Add(param);
                }
            }
			else if (tariffId.HasValue) 
			{
				// A tariff filter alone only needs the supplement-to-tariff link table, not the
				// driver tariffs view.
				sb.Append(@"
					INNER JOIN t_tariff_supplements ts  on ts.supplid = t1.id
					WHERE ts.tariffid = @tariffId ");
				SqlParameter param = new SqlParameter("@tariffId", SqlDbType.Int) { Value = tariffId.Value };
				parameters.Add(param);
			}
            else 
			{
                // Gives the later AND clauses a WHERE to attach to when no join was added.
                sb.Append(" WHERE 1=1 ");
            }

            if (isInQuickEntryMenu.HasValue)
            {
                // Writes the flag into the SQL as a literal 1 or 0, so no parameter is added.
                sb.Append(" AND t1.isInQuickEntry = " + (isInQuickEntryMenu.Value ? "1" : "0") + " ");
            }

            if (!String.IsNullOrEmpty(langcode))
            {
                sb.Append(" AND t1.stpLangCode = @code ");
                SqlParameter param = new SqlParameter("@code", SqlDbType.VarChar) { Value = langcode };
                parameters.Add(param);
            }

            if (categoriesToInclude != null)
            {
                // Each category is written as its integer enum value, and the values are joined
                // with commas into the IN list.
                string[] values = new string[categoriesToInclude.Count];

                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = ((int)categoriesToInclude[i]).ToString();
                }

                sb.Append(" and stpTyp in (" + String.Join(",", values) + ") ");
            }


            // Sorts the rows by category, then by position, then by short name.
            sb.Append(" ORDER BY t1.stpTyp, t1.stpPosition, t1.stpShort ");

            // GetView uses SELECT DISTINCT, so a supplement that matches through more than one
            // driver tariff row is returned once.
            return GetView(conn, null, sb.ToString(), parameters.ToArray());
        }

        /************************************/
        public SupplementTyp GetById(int id, SqlConnection conn)
        {
            // Ids of zero or below are never stored rows (Save treats them as new), so this
            // returns null without querying.
            if (id <= 0)
                return null;

            string sqlCondition = " where id = @id";

            SqlParameter param = new SqlParameter("@id", SqlDbType.Int) { Value = id };
            // Reads the base table, not the view, so LangCode and CodeId stay unset on the result.
            List<SupplementTyp> list = GetList(conn, null, sqlCondition, param);

            if (list.Count <= 0)
                return null;

            return list[0];
        }

        /************************************/
        public bool Save(SupplementTyp item, SqlConnection conn, SqlTransaction tran)
        {
            // Wraps the item in a one-element list, so the result is true when that single insert
            // or update succeeded.
            return Save(new List<SupplementTyp> { item }, conn, tran) > 0;
        }

        /************************************/
        public int Save(IEnumerable<SupplementTyp> list, SqlConnection conn, SqlTransaction tran)
        {
            //insert or update
            int modified = 0;
            // One command is shared by every item. The private Save replaces its text and clears
            // its parameters before each run.
            using (SqlCommand cmd = new SqlCommand(null, conn, tran))
            {
                foreach (SupplementTyp item in list)
                {
                    // Counts only the items whose insert produced an id above zero or whose update
                    // changed at least one row.
                    if (Save(item, cmd))
                        modified++;
                }
            }
            return modified;
        }

        /************************************/
        public List<SupplementTyp> GetList(SqlConnection conn, SqlTransaction tran = null, string condition = null, params SqlParameter[] parameters)
        {
            // The condition is inserted verbatim after FROM, so it must start with WHERE (as in
            // GetById) or be null for all rows.
            string cmdText = String.Format(@"
                SELECT id
                    ,stpTyp
                    ,stpPosition
                    ,stpColor
                    ,stpAcountFlag
                    ,stpLawFlag
                    ,stpAttest
                    ,stpShort
                    ,stpLText
                    ,stpExplanation
                    ,stpValue
                    ,stpdefaultvalue
                    ,isInQuickEntry
                    ,quickEntryDisplayText
                    ,externalNumber
                    ,payrollType
                    ,CostCenter

                  FROM t_supplement_base_types  

                 {0}
                ", condition);

            List<SupplementTyp> list = new List<SupplementTyp>();

            using (var cmd = new SqlCommand(cmdText, conn, tran))
            {
                cmd.CommandTimeout = 60;
                if (parameters != null)
                    cmd.Parameters.AddRange(parameters);

                using (SqlDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        // Passing false skips the language and code columns, which exist only in
                        // the view.
                        SupplementTyp item = Create(rd, false);
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        /************************************/
        public int? GetMaxPosition(SupplementsCategory category, SqlConnection conn)
        {
            // With TOP 1 and a descending sort, this returns the highest stpPosition for the
            // category. The category's integer value is written into the SQL as a literal.
            using (SqlCommand cmd = new SqlCommand(String.Format(
                    "SELECT TOP 1 {0} FROM {1} WHERE {2} = {3} ORDER BY {4} DESC", "stpPosition",
                    TableName, "stpTyp", (int)category, "stpPosition"
                ), conn))
            {
                cmd.CommandTimeout = 60;
                object result = cmd.ExecuteScalar();
                // ExecuteScalar returns null when the category has no rows and DBNull when the top
                // value is NULL. Both give a null result.
                if (result != null && result != DBNull.Value)
                {
                    return (int)result;
                }
            }
            return null;
        }

        /************************************/
        public bool Delete(SupplementTyp item, SqlConnection conn, SqlTransaction tran)
        {
            // Deletes by the item's Id only; no other field of the item is used.
            return Delete(new List<int> { item.Id }, conn, tran);
        }
        //-------------------------------------------------------------------------

        /************************************/
        public bool Delete(int id, SqlConnection conn, SqlTransaction tran)
        {
           return Delete(new List<int>{id},conn,tran);
          
        }
        //-------------------------------------------------------------------------

        /************************************/
        public bool Delete(List<int> ids, SqlConnection conn, SqlTransaction tran)
        {
            // Turns the ids into a comma list, for example {3, 7} becomes "3,7", giving "where id
            // IN (3,7);".
            string stringIds = String.Join(",", ids.ConvertAll(delegate(int s) { return s.ToString(); }).ToArray());
            String condition = "  where id IN (" + stringIds + ");";
            return Delete(conn, tran, condition);
        }
        //-------------------------------------------------------------------------

        /************************************/
        public static bool SupplementAccess(SqlConnection conn, long ix_driver, DateTime day, long ix_user, int id)
        {
            // Below 1000, an id whose last digit is 0 or 5 (for example 20 or 35) returns true
            // without a database call. Other ids, such as 11, fall through to the tariff check.
            if (id < SystemSupplementMaxId) 
			{
                if((id % 10 == 0) || (id % 10 == 5))
                { 
                   return true; 
                }
                
            }

            // True only when a tariff of this user and driver, valid on the day, includes the
            // supplement. The day is formatted as yyyyMMdd, so its time part is dropped, and
            // validto must be later than that day.
            using (SqlCommand cmd = new SqlCommand(string.Format(@"
                IF (EXISTS(
                    select * 
                    from t_tariff_supplements ts 
                    inner join v_driver_tariffs d on d.tariffid = ts.tariffid
				    where d.ix_user = {0} and d.ix_driver = {1} and ts.supplid = {2} and d.validfrom <= N'{3:yyyyMMdd}' and d.validto > N'{4:yyyyMMdd}' 
                )) 
                    SELECT 1 
                ELSE 
                    SELECT 0

", ix_user, ix_driver, id, day, day), conn))
            {
                // The IF/ELSE always yields exactly one row with 1 or 0, so the cast to int always
                // has a value.
                int result = (int)cmd.ExecuteScalar();
                return result > 0;
            }
        }
        //-------------------------------------------------------------------------

        /************************************/
        public static string SetBaseType_stpLText(SqlConnection conn, int id)
        {
            using (SqlCommand cmd = new SqlCommand("SELECT stpLText FROM " + SupplementBaseTypesLoader.TableName +
                " WHERE id = " + id.ToString(), conn))
            {
                // Returns null both when no row has this id and when stpLText is NULL, because "as
                // string" turns DBNull into null.
                return cmd.ExecuteScalar() as string;
            }
        }

        //**********************************
        public static long RetrieveHighestStampInRange(SqlConnection conn)
        {
			// Stays -1 when the table is empty, because max(stamp) then returns NULL.
			long retValue = -1;

			// The cast to bigint makes the scalar unbox directly as long below.
			using (SqlCommand cmd = new SqlCommand(
				@"
				select cast(max(stamp) as bigint) as stamp
				from " + SupplementBaseTypesLoader.TableName, conn))
			{
				cmd.CommandTimeout = 600; // in sec
				object result = cmd.ExecuteScalar();
				if (result == null || result.GetType() == typeof(DBNull))
					return retValue;
				retValue = (long)result;
			}

			return retValue;
        }


        /************** help functions *******************/

        /************************************/
        private static List<SupplementTyp> GetView(SqlConnection conn, SqlTransaction tran, string condition,
            params SqlParameter[] parameters)
        {
            // Every type appears once per language in the view. The caller's condition normally
            // filters by stpLangCode, and DISTINCT collapses duplicates produced by the tariff
            // joins.
            string cmdText = String.Format(@"
                SELECT distinct t1.id
                      ,t1.stpTyp
                      ,t1.stpPosition
                      ,t1.stpColor
                      ,t1.stpAcountFlag
                      ,t1.stpLawFlag
                      ,t1.stpAttest
                      ,t1.stpValue
                      ,t1.[stpCode]  --view
                      ,t1.[stpLangCode] --view 
                      ,t1.[lang] --view
                      ,t1.stpShort
                      ,t1.stpLText
                      ,t1.stpExplanation
                      ,t1.stpdefaultvalue
                      ,t1.isInQuickEntry
                      ,t1.quickEntryDisplayText
                      ,t1.externalNumber
                      ,t1.payrollType
                      ,t1.CostCenter
                  FROM t_supplement_types t1
                  {0}
                ", condition);

            var list = new List<SupplementTyp>();

            using (var cmd = new SqlCommand(cmdText, conn, tran))
            {
                cmd.CommandTimeout = 60;
                if (parameters != null)
                    cmd.Parameters.AddRange(parameters);
                using (SqlDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        // Passing true also reads stpLangCode and stpCode, which only the view
                        // provides.
                        list.Add(Create(rd, true));
                    }
                }
            }
            return list;
        }


        /************************************/
        private bool Save(SupplementTyp entity, SqlCommand cmd)
        {
            string qry;
            bool isInsert = false;

            // An Id of zero or below means a new row, so it is inserted; any other Id updates the
            // row with that id.
            if (entity.Id <= 0)
            {
                // OUTPUT INSERTED.id returns the id the database generated, which ExecuteScalar
                // reads below.
                qry = @"INSERT INTO " + TableName + @" 
                (
                    stpTyp
                    ,stpPosition
                    ,stpColor
                    ,stpAcountFlag
                    ,stpLawFlag
                    ,stpAttest
                    ,stpShort
                    ,stpLText
                    ,stpExplanation
                    ,stpValue
                    ,stpdefaultvalue
                    ,isInQuickEntry
                    ,quickEntryDisplayText
                    ,externalNumber
                    ,payrollType
                    ,CostCenter
                ) output INSERTED.id
                VALUES  (
                    @stpTyp
                    ,@stpPosition
                    ,@stpColor
                    ,@stpAcountFlag
                    ,@stpLawFlag
                    ,@stpAttest
                    ,@stpShort
                    ,@stpLText
                    ,@stpExplanation
                    ,@stpValue
                    ,@stpdefaultvalue
                    ,@isInQuickEntry
                    ,@quickEntryDisplayText
                    ,@externalNumber
                    ,@payrollType
                    ,@CostCenter
                )";
                isInsert = true;
            }
            else
            {
                // Overwrites every editable column from the entity, including setting nullable
                // columns to the entity's current values.
                qry = @"UPDATE " + TableName + @" SET 
                        stpTyp = @stpTyp
                        ,stpPosition = @stpPosition
                        ,stpColor = @stpColor
                        ,stpAcountFlag = @stpAcountFlag
                        ,stpLawFlag = @stpLawFlag
                        ,stpAttest = @stpAttest
                        ,stpShort = @stpShort
                        ,stpLText = @stpLText
                        ,stpExplanation = @stpExplanation
                        ,stpValue = @stpValue
                        ,stpdefaultvalue = @stpdefaultvalue
                        ,isInQuickEntry = @isInQuickEntry
                        ,quickEntryDisplayText = @quickEntryDisplayText
                        ,externalNumber = @externalNumber
                        ,payrollType = @payrollType
                        ,CostCenter = @CostCenter
                    where   id = @id
";
            }

            cmd.CommandText = qry;
            // Required because the command is reused by the list Save; without this, the previous
            // item's parameters would remain and adding them again would fail.
            cmd.Parameters.Clear();
            AddValues(entity, cmd, isInsert);

            var ok = false;
            if (isInsert)
            {
                // Writes the generated id back into the entity, so saving the same object again
                // takes the update branch.
                entity.Id = Convert.ToInt32(cmd.ExecuteScalar());
                ok = (entity.Id > 0);
            }
            else
            {
                // An update of an id that no longer exists affects no rows and reports false.
                ok = (cmd.ExecuteNonQuery() > 0);
            }
            return ok;
        }

        /************************************/
        private bool Delete(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            // Without a condition the DELETE would remove every row, so an empty condition deletes
            // nothing and returns false.
            if (String.IsNullOrEmpty(condition))
            {
                return false;
            }

            string cmdText = @"
                DELETE FROM " + TableName + @" 
                " + condition + @"    
                ";
            using (var cmd = new SqlCommand(cmdText, conn, tran))
            {
                cmd.CommandTimeout = 60;
                // When no parameters are passed, the params array is empty, so nothing is added.
                cmd.Parameters.AddRange(parameters);
                return cmd.ExecuteNonQuery() > 0;
            }
        }

        /************************************/
        private void AddValues(SupplementTyp entity, SqlCommand sqlc, bool isInsert)
        {
            // The parameter names match the SQL placeholders, so the order of these additions does
            // not matter. @id is needed only by the UPDATE's where clause.
            if (!isInsert)
                sqlc.Parameters.AddWithValue("@id", entity.Id);

            sqlc.Parameters.AddWithValue("@stpTyp", entity.TypeId);
            sqlc.Parameters.AddWithValue("@stpPosition", entity.Position);
            sqlc.Parameters.AddWithValue("@stpColor", entity.Color);
            sqlc.Parameters.AddWithValue("@stpAcountFlag", entity.AccountFlag);
            sqlc.Parameters.AddWithValue("@stpLawFlag", entity.LawFlag);
            sqlc.Parameters.AddWithValue("@stpAttest", entity.Attestation);
            sqlc.Parameters.AddWithValue("@stpShort", entity.ShortName);
            sqlc.Parameters.AddWithValue("@stpLText", entity.Text);
            sqlc.Parameters.AddWithValue("@stpExplanation", entity.Explanation);
            sqlc.Parameters.AddWithValue("@stpValue", entity.Value);
            // The nullable fields use AddWithNullableValue rather than AddWithValue.
            sqlc.Parameters.AddWithNullableValue("@stpdefaultvalue", entity.DefaultValue);
            sqlc.Parameters.AddWithValue("@isInQuickEntry", entity.IsInQuickEntry);
            sqlc.Parameters.AddWithValue("@quickEntryDisplayText", entity.QuickEntryDisplayText);
            sqlc.Parameters.AddWithNullableValue("@externalNumber", entity.ExternalNumber);
            sqlc.Parameters.AddWithNullableValue("@CostCenter", entity.CostCenter);
            sqlc.Parameters.AddWithNullableValue("@payrollType", entity.PayrollType);
        }

        /*****************create***************/
        private static SupplementTyp Create(SqlDataReader reader, bool isView)
        {
            SupplementTyp entity = new SupplementTyp();
            // Each non-nullable column falls back to the default given here, for example 0 for
            // ints and null for strings.
            entity.Id = reader.GetFieldValue("id", reader.GetInt32, 0);
            entity.TypeId = (SupplementsCategory)reader.GetFieldValue("stpTyp", reader.GetInt32, 0);
            entity.Position = reader.GetFieldValue("stpPosition", reader.GetInt32, 0);
            entity.ShortName = reader.GetFieldValue("stpShort", reader.GetString, null);
            entity.Text = reader.GetFieldValue("stpLText", reader.GetString, null);
            entity.Explanation = reader.GetFieldValue("stpExplanation", reader.GetString, null);
            entity.Color = reader.GetFieldValue("stpColor", reader.GetInt32, 0);
            entity.Attestation = reader.GetFieldValue("stpAttest", reader.GetInt32, 0);
            entity.AccountFlag = reader.GetFieldValue("stpAcountFlag", reader.GetInt32, 0);
            entity.LawFlag = reader.GetFieldValue("stpLawFlag", reader.GetInt32, 0);
            entity.Value = reader.GetFieldValue("stpValue", reader.GetDouble, 0d);

            // The nullable read returns an object, so DefaultValue is only assigned when the
            // column had a value; otherwise it keeps the entity's initial value.
            object defaultValue = reader.GetNullableFieldValue<double>("stpdefaultvalue", reader.GetDouble);

            if (defaultValue != null)
            {
                entity.DefaultValue = (double?)defaultValue;
            }
            entity.IsInQuickEntry = reader.GetFieldValue("isInQuickEntry", reader.GetBoolean, false);
            entity.QuickEntryDisplayText = reader.GetFieldValue("quickEntryDisplayText", reader.GetString, null);

             object extNumber = reader.GetNullableFieldValue<int>("externalNumber", reader.GetInt32);

             if (extNumber != null)
             {
                 entity.ExternalNumber = (int?)extNumber;
             }

            // Only the view has stpLangCode and stpCode. In the view, stpCode is id / 10, so id 42
            // gives code 4.
            if (isView)
            {
                entity.LangCode = reader.GetFieldValue("stpLangCode", reader.GetString, null);
                entity.CodeId = reader.GetFieldValue("stpCode", reader.GetInt32, 0);
            }

            entity.CostCenter = reader.GetFieldValue("CostCenter", reader.GetString, null);

            entity.PayrollType = reader.GetFieldValue("payrollType", reader.GetString, null);

            return entity;
        }


        public static void UpdateTable3(SqlCommand sqlCmd)
        {
              // Each column is added only if sys.columns lacks it, so running this again changes
              // nothing.
              string cmd = @"
            IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'payrollType' AND Object_ID = Object_ID(N't_supplement_base_types'))
            BEGIN
                alter table t_supplement_base_types add payrollType nvarchar(200) null;
            END 

            IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'CostCenter' AND Object_ID = Object_ID(N't_supplement_base_types'))
            BEGIN
                alter table t_supplement_base_types add CostCenter nvarchar(200) null;
            END 

            ";

              sqlCmd.CommandText = cmd;
              sqlCmd.ExecuteNonQuery();



              // The view is redefined after the columns exist, because its SELECT names
              // payrollType and CostCenter and would fail without them.
              UpdateViewSupplementBaseTypes(sqlCmd);
        }

        public static void UpdateTable1(SqlCommand sqlCmd)
        {
            // Returns 1 when the isInQuickEntry column is missing, which is the case that needs
            // the migration below.
            string cmd = @"
            IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'isInQuickEntry' AND Object_ID = Object_ID(N't_supplement_base_types'))
                SELECT 1
            ELSE 
                SELECT 0
            ";
            sqlCmd.CommandText = cmd;
            // Skipped when the column already exists, so the quick menu defaults are written only
            // once, during the migration that adds the column.
            if(Convert.ToBoolean(sqlCmd.ExecuteScalar()))
            {
                cmd = @"
                    alter table t_supplement_base_types add isInQuickEntry bit not null default(0);
                    alter table t_supplement_base_types add quickEntryDisplayText nvarchar(200) null;
                ";

                sqlCmd.CommandText = cmd;
                sqlCmd.ExecuteNonQuery();

                // Runs after the two columns are added, because the UPDATE refers to them.
                SetDefaultQuickMenuEntries(sqlCmd);
            }


        }

        public static void UpdateTable2(SqlCommand sqlCmd)
        {
            // Needs no result check: the IF NOT EXISTS makes the ALTER run only on the first call.
            string cmd = @"
            IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'externalNumber' AND Object_ID = Object_ID(N't_supplement_base_types'))
                alter table t_supplement_base_types add externalNumber int null;
            ";

            sqlCmd.CommandText = cmd;
            sqlCmd.ExecuteNonQuery();

          
        }

        public static void SetDefaultQuickMenuEntries(SqlCommand sqlCmd)
        {
            // First clears the quick entry flag and display text on every row, then sets the flag
            // on ids 11, 12, 42 and 82 only. Any existing menu setup is therefore replaced.
            string cmd = string.Format(@"
                UPDATE {0} 
                SET {1} = 0, {2} = null;

                UPDATE {3}
                SET {4} = 1
                --the IDs are always the same for this supplements that by default are part of the quick entry 
                --in the code they were called with a code which is converted to an ID (category + code * 10)
                WHERE Id in ({5}, {6}, {7}, {8})
            ", TableName, 
                "isInQuickEntry", "quickEntryDisplayText", 
                TableName,  "isInQuickEntry",
                WorkNoDriveSupplementId, HolidaySupplementId, LeaveSickSupplementId, CompensationSupplementId);

            sqlCmd.CommandText = cmd;
            sqlCmd.ExecuteNonQuery();
        }

        public static void UpdateViewSupplementBaseTypes(SqlCommand sqlCmd)
        {

            // Cross joins each base type with every row of t_langs; for example 10 types and 3
            // languages give 30 rows. When no translation exists, stpShort falls back to the base
            // text, while stpLText and stpExplanation fall back to the base text prefixed with
            // "::". ALTER VIEW requires the view to exist already.
            string cmd =
                @"
                 ALTER VIEW [t_supplement_types]
                    AS
                    SELECT  a.id
                            , a.stpTyp, a.stpPosition, a.stpColor, a.stpAcountFlag, a.stpLawFlag, a.stpAttest, a.stpValue
                            , a.id / 10 AS stpCode
                            , LOWER(c.code3) AS stpLangCode
                            , c.code3 AS lang
                            , COALESCE (b.stpShort, a.stpShort) AS stpShort
                            , COALESCE (b.stpLText, '::' + a.stpLText) AS stpLText
                            , COALESCE (b.stpExplanation, '::' + a.stpExplanation) AS stpExplanation
                            , a.stpdefaultvalue
                            , a.isInQuickEntry
                            , a.quickEntryDisplayText
                            , a.externalNumber
                            , a.CostCenter
                            , a.payrollType
                    FROM t_supplement_base_types a 
                    CROSS JOIN t_langs c 
                    LEFT JOIN  t_supplement_texts b ON a.id = b.baseid AND c.code3 = b.lang     	                
            ";
            sqlCmd.CommandText = cmd;
            sqlCmd.ExecuteNonQuery();
        }
        
    }
}
