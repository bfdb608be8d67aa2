/*
 * Reads and writes driver supplement rows in the t_driver_supplement table through ADO.NET, using
 * a connection and, for writes, a transaction that the caller supplies. Reads build a WHERE
 * fragment plus parameters and hand them to the private GetList, which runs one SELECT and maps
 * each row with Create. Writes go through Insert, which fills in the generated id on each entity,
 * or through an UPDATE keyed by id in Save. Deletes all funnel into one private Delete that
 * refuses to run without a condition. CreateValueSupplementsFromTo expands a wage or expense type
 * into one inserted row per day.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.TachoGroups;
using System.Data.SqlTypes;

namespace Tplus.Server.DBEntities.SqlLoaders
{
    /// <summary>
    /// Holds no state, so one instance can be shared across calls; every method takes the
    /// connection (and transaction) to use.
    /// </summary>
    public class DriverSupplementLoader
    {
        public const string TableName = "t_driver_supplement";
        /// <summary>
        /// Matches the "main" alias used in the SELECT built by the private GetList, so conditions
        /// and order clauses written against "main." only work with that query.
        /// </summary>
        public const string TableAlias = "main";

        /// <summary>
        /// The only categories CreateValueSupplementsFromTo accepts; any other supplement type
        /// makes it throw ArgumentException.
        /// </summary>
        public static readonly IList<SupplementsCategory> ValueSupplementCategories = new SupplementsCategory[] { SupplementsCategory.SupplementExpence, SupplementsCategory.SupplementWage};
        /// <summary>
        /// Intended as the orderByClause argument of the public GetList; it depends on the "main"
        /// alias, so it does not fit the DELETE or UPDATE statements.
        /// </summary>
        public static readonly string OrderByDateAsc = " ORDER BY main.date_d ASC";

        /// <summary>
        /// Retrieve the supplement with the given id, or null if none is found.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="connection"></param>
        /// <returns></returns>
        public DriverSupplement GetById(int id, SqlConnection connection)
        {
            DriverSupplement result = null;
            
            // Ids of zero or below skip the query entirely and return null.
            if (id > 0)
            {
                // No table alias is needed here because the SELECT reads from a single table.
                string condition = "where id = @id";
                SqlParameter idParam = new SqlParameter("@id", SqlDbType.Int) { Value = id };
                // A null orderBy is concatenated as an empty string, so the query has no ORDER BY
                // and only the first returned row is kept.
                var list = GetList(connection, null, condition,null, idParam);
                if (list.Count > 0)
                {
                    result = list[0];
                }
            }

            return result;
        }

        /// <summary>
        /// Both date bounds are inclusive here. This differs from DeleteByDriverIdAndDates, where
        /// the upper bound is exclusive.
        /// </summary>
        public List<DriverSupplement> GetList(long driverId,SupplementsCategory[] categoryList, DateTime fromDate, DateTime toDate, bool? isSystemEntry, int[] supplementBaseIdList, SqlConnection connection, string orderByClause = null)
        {
            string condition = @"where 
                    main.ix_driver = @ix_driver
                    AND main.date_d >= @fromDate 
                    AND main.date_d <= @toDate
            ";
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@ix_driver", SqlDbType.BigInt) { Value = driverId });
            parameters.Add(new SqlParameter("@fromDate", SqlDbType.DateTime) { Value = fromDate });
            parameters.Add(new SqlParameter("@toDate", SqlDbType.DateTime) { Value = toDate });
            // A null or empty category array adds no type filter, so every category in the date
            // range is returned.
            if (categoryList != null && categoryList.Length > 0)
            {
                string[] arr = new string[categoryList.Length];
                for (int i = 0; i < categoryList.Length; i++)
                {
                    // Categories are written into the SQL as their integer enum values, for
                    // example [SupplementExpence, SupplementWage] becomes "main.type in (a,b)"
                    // with their numeric codes.
                    arr[i] = ((int)categoryList[i]).ToString();

                }
                condition += " AND  main.type in (" + String.Join(",",arr) + ")";
            }

            // Base type ids are inlined in the same way; a null or empty array means no basetypeid
            // filter.
            if (supplementBaseIdList != null && supplementBaseIdList.Length > 0)
            {
                string[] arr = new string[supplementBaseIdList.Length];
                for (int i = 0; i < supplementBaseIdList.Length; i++)
                {
                    arr[i] = (supplementBaseIdList[i]).ToString();

                }
                condition += " AND  main.basetypeid in (" + String.Join(",", arr) + ")";
            }

            // A null isSystemEntry returns both system and manual entries; true or false narrows
            // the result to one kind.
            if (isSystemEntry.HasValue)
            {
                condition += " AND main.is_system_entry = @is_system_entry ";
                parameters.Add(new SqlParameter("@is_system_entry", SqlDbType.Bit) { Value = isSystemEntry.Value });
            }


            // No transaction is passed, so this read runs outside any transaction open on the
            // connection.
            return GetList(connection, null, condition, orderByClause, parameters.ToArray());
        }

        /// <summary>
        /// Create value supplements for the given supplement type, between the inclusive range (fromDate and toDate)
        /// </summary>
        /// <param name="supplementTyp"></param>
        /// <param name="driverId"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="connectionString"></param>
        public void CreateValueSupplementsFromTo(SupplementTyp supplementTyp, long driverId, DateTime fromDate, DateTime toDate, string connectionString)
        {
            // Opens its own connection and transaction, so every day's row is committed together.
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                using (var tran = conn.BeginTransaction())
                {
                    CreateValueSupplementsFromTo(supplementTyp, driverId, fromDate, toDate, conn, tran);
                    // If the inner call throws, Commit is never reached and disposing the
                    // transaction rolls back all rows inserted so far.
                    tran.Commit();
                }
            }
        }

        /// <summary>
        /// Create a list of supplements of the specified type and parameters.
        /// These supplements are created to fill in the date range for the driver.
        /// In this case this creates daily supplements for wage or expense to a driver.
        /// 
        /// This method ASSUMES:
        /// (1) that the delete of the driver wage supplements has already been made in the required range.
        /// (2) supplementTyp is either a wage or an expense which is to be added in the range for each date.
        /// </summary>
        /// <param name="supplementTyp"></param>
        /// <param name="driverId"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        public void CreateValueSupplementsFromTo(SupplementTyp supplementTyp, long driverId, DateTime fromDate, DateTime toDate, SqlConnection conn, SqlTransaction tran)
        {
            // Checks the category (TypeId), not the type's own Id.
            if (!ValueSupplementCategories.Contains(supplementTyp.TypeId))
            {
                throw new ArgumentException(string.Format("Supplement type must be a value type (i.e expense). Type used {0}", supplementTyp.TypeId));
            }
            // Converts a decimal comma to a dot in the stored text. For example, a value rendered
            // as "12,5" is stored as "12.5".
            var value = supplementTyp.Value.ToString().Replace(",", ".");

            // Daily supplements for each day in the range, with the entry type value.
            List<DriverSupplement> list = new List<DriverSupplement>();

            // Both ends are included, so 1 to 3 March yields three rows. Each row keeps fromDate's
            // time of day. If fromDate is after toDate, the list stays empty, Insert returns false
            // and nothing is written.
            for (DateTime i = fromDate; i <= toDate; i = i.AddDays(1))
            {
                // The same number is stored twice: as the normalized string in Value and as the
                // raw number in ExpenseValue.
                list.Add(GetDriverSupplement(supplementTyp.Id, driverId, supplementTyp.TypeId, i, value, supplementTyp.Value));
            }

            Insert(list, conn, tran);
        }

        public bool Save(DriverSupplement entity, SqlConnection conn, SqlTransaction tran)
        {
            bool result;

            // Ids of zero or below mean the entity is new. Insert then writes the generated id
            // back into the entity.
            if (entity.Id <= 0)
            {
                result = Insert(new List<DriverSupplement> { entity }, conn, tran);
            }
            else
            {
                string query = @"update t_driver_supplement set 
                    ix_driver = @ix_driver
                    ,basetypeid = @basetypeid
                    ,type = @type
                    ,mode = @mode
                    ,code = @code
                    ,date_d = @date_d
                    ,value = @value
                    ,is_system_entry = @is_system_entry
                    ,expense_value = @expense_value
                    ,remarks = @remarks

                        where id = @id";

                using (var sqlc = new SqlCommand(query, conn, tran))
                {
                    sqlc.CommandTimeout = 60;
                    // Passing false makes AddValues also bind @id for the WHERE clause.
                    AddValues(entity, sqlc, false);
                    // Returns false when no row has that id, since nothing was updated.
                    result = sqlc.ExecuteNonQuery() > 0;
                }
            }

            return result;
        }


        public bool Insert(List<DriverSupplement> list, SqlConnection conn, SqlTransaction tran)
        {
            // The OUTPUT clause collects the new identity into a table variable and the final
            // SELECT returns it. SET NOCOUNT ON suppresses the row-count messages, so
            // ExecuteScalar reads that id.
            string query = @"
                    SET NOCOUNT ON;
                    
                    DECLARE @generated_key table(Id int);
                    insert into t_driver_supplement (
                        ix_driver
                        ,basetypeid
                        ,type
                        ,mode
                        ,code
                        ,date_d
                        ,value
                        ,is_system_entry
                        ,expense_value
                        ,remarks

                            ) output INSERTED.id into @generated_key
                        values  (
                        @ix_driver
                        ,@basetypeid
                        ,@type
                        ,@mode
                        ,@code
                        ,@date_d
                        ,@value
                        ,@is_system_entry
                        ,@expense_value
                        ,@remarks
                            );

                    select Id from @generated_key;
                    ";

            bool result = false;

            using (var sqlc = new SqlCommand(query, conn, tran))
            {
                sqlc.Prepare();

                sqlc.CommandTimeout = 60;

                // One command is reused for every item, with its parameters rebuilt on each pass.
                // An empty list executes nothing and returns false.
                foreach (var item in list)
                {
                    // Without clearing, the second item would add duplicate parameter names to the
                    // command.
                    sqlc.Parameters.Clear();

                    AddValues(item, sqlc, true);

                    // If no row comes back, ExecuteScalar yields null, which Convert.ToInt32 turns
                    // into 0.
                    item.Id = Convert.ToInt32(sqlc.ExecuteScalar());
                    // True as soon as at least one item received a positive id, even if others did
                    // not.
                    result |= (item.Id > 0);
                }
            }

            return result;
        }

        /// <summary>
        /// Create a DriverSupplement entry to save to the DB
        /// </summary>
        /// <param name="supplementTypeId"></param>
        /// <param name="driverId"></param>
        /// <param name="expenseEntryType"></param>
        /// <param name="date"></param>
        /// <param name="value"></param>
        /// <param name="expenseValue"></param>
        /// <returns></returns>
        public static DriverSupplement GetDriverSupplement(int supplementTypeId, long driverId, SupplementsCategory expenseEntryType, DateTime date, string value, double? expenseValue) 
        {
            // Builds an unsaved entity (Id stays at its default), always marked as a manual entry
            // with mode 0 and no remarks.
            return new DriverSupplement()
            {
                DriverId = driverId,
                SupplementBaseTypeId = supplementTypeId,
                SupplementCategory = expenseEntryType,
                Mode = 0,
                Code = supplementTypeId / 10,
                Date = date,
                Value = value,
                IsSystemEntry = false,
                ExpenseValue = expenseValue,
                Remarks = null
            };
        }

        /// <summary>
        /// Returns each distinct non-empty remark for one driver on one day. date_d is compared for
        /// equality, so a stored date whose time part differs from the given day does not match.
        /// </summary>
        public static List<string> GetComments(long driverId, DateTime day, SqlConnection conn, SqlTransaction tran)
        {
            List<string> result = new List<string>();

            string query = @"
                select distinct s.remarks from t_driver_supplement s 
                    where s.remarks is not null and len(s.remarks) > 0
                    and ix_driver = @ix_driver and date_d = @date_d
            ";

            using(var sqlc = new SqlCommand(query, conn,tran))
            {
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.AddWithValue("@ix_driver", driverId);
                sqlc.Parameters.AddWithValue("@date_d", day);

                using(var reader = sqlc.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string item = SqlReaderUtils.GetFieldValue<string>(reader, "remarks", reader.GetString, null);
                        result.Add(item);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Delete the supplement with the given id
        /// </summary>
        /// <param name="item"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public bool Delete(DriverSupplement item, SqlConnection conn, SqlTransaction tran)
        {
            // Deletes by id only; the entity's other fields are ignored.
            return Delete(new List<int> { item.Id }, conn, tran);
        }

        /// <summary>
        /// Delete the supplements on the given ids
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public bool Delete(List<int> ids, SqlConnection conn, SqlTransaction tran)
        {
            var values = String.Join(",", ids.ConvertAll<string>(s => s.ToString()).ToArray());
            // An empty id list yields a null condition, which makes the private Delete return
            // false without touching the table. This prevents an unconditioned DELETE.
            string condition = ids.Count > 0 ? "  where id IN (" + values + ");" : null;
            return Delete(conn, tran, condition);
        }

        /// <summary>
        /// Delete all entries of the driver in the given range. 
        /// </summary>
        /// <param name="driverId"></param>
        /// <param name="fromDateTime"></param>
        /// <param name="toDateTime"></param>
        /// <param name="isSystemEntry"></param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public bool DeleteByDriverIdAndDates(long driverId, DateTime? fromDateTime, DateTime? toDateTime, bool isSystemEntry, SqlConnection conn, SqlTransaction tran)
        {
            // A null bound drops that side of the range. With both bounds null, every row of the
            // driver with the given system flag is deleted.
            string datesCondition = "";
            if (fromDateTime.HasValue)
            {
                datesCondition = " AND date_d >= @fromDateTime";
            }
            string datesCondition2 = "";
            if (toDateTime.HasValue)
            {
                // The upper bound is exclusive. For example, from 1 March to 4 March removes rows
                // dated 1, 2 and 3 March.
                datesCondition2 = " AND date_d < @toDateTime";
            }

            string condition = @"  where ix_driver = @ix_driver
                        " + datesCondition + @" " + datesCondition2 + @"
                        AND is_system_entry = @is_system_entry
                        ";

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@ix_driver", SqlDbType.BigInt) { Value = driverId });
            if (fromDateTime.HasValue)
            {
                parameters.Add(new SqlParameter("@fromDateTime", SqlDbType.DateTime) { Value = fromDateTime.Value });
            }
            if (toDateTime.HasValue)
            {
                parameters.Add(new SqlParameter("@toDateTime", SqlDbType.DateTime) { Value = toDateTime.Value });
            }
            // Unlike GetList, the system flag is required here, so one call removes either system
            // rows or manual rows but never both.
            parameters.Add(new SqlParameter("@is_system_entry", SqlDbType.Bit) { Value = isSystemEntry });
     
            return Delete(conn, tran, condition, parameters.ToArray());
        }


        private bool Delete(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            // Guards every delete path: a missing condition would otherwise delete the whole
            // table, so the method returns false instead.
            if (string.IsNullOrEmpty(condition))
            {
                return false;
            }

            string query = @"
                delete from t_driver_supplement 
                " + condition + @"    
                ";

            using (var sqlc = new SqlCommand(query, conn, tran))
            {
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.AddRange(parameters);
                // True only when at least one row was removed.
                return sqlc.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Shared by the public readers. The condition and orderBy texts are spliced in verbatim,
        /// so they must use the "main" alias and any parameters they name must be passed along.
        /// </summary>
        private List<DriverSupplement> GetList(SqlConnection conn, SqlTransaction tran, string condition, string orderBy, params SqlParameter[] parameters)
        {
            string query = @"
                SELECT main.id
                ,main.ix_driver
                ,main.basetypeid
                ,main.type
                ,main.mode
                ,main.code
                ,main.date_d
                ,main.value
                ,main.is_system_entry
                ,main.expense_value
                ,main.value_minutes
                ,main.remarks
                ,main.stamp

                 FROM t_driver_supplement  main

                " + condition +@"
                "+ orderBy + @"
                ";
            List<DriverSupplement> result = new List<DriverSupplement>();
            using (var sqlc = new SqlCommand(query,conn,tran))
            {
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.AddRange(parameters);

                using (var reader = sqlc.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        DriverSupplement item = Create(reader);
                        result.Add(item);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Binds entity fields to the named parameters of the INSERT and UPDATE statements.
        /// value_minutes and stamp are never written, so only Create reads them.
        /// </summary>
        private void AddValues(DriverSupplement a, SqlCommand sqlc, bool isInsert)
        {
            if (!isInsert)
            {
                // Only the UPDATE statement names @id, so inserts leave it out.
                sqlc.Parameters.AddWithValue("@id", a.Id);
            }
            sqlc.Parameters.AddWithValue("@ix_driver", a.DriverId);
            sqlc.Parameters.AddWithValue("@basetypeid", a.SupplementBaseTypeId);
            sqlc.Parameters.AddWithValue("@type", a.SupplementCategory);
            sqlc.Parameters.AddWithValue("@mode", a.Mode);
            sqlc.Parameters.AddWithValue("@code", a.Code);
            sqlc.Parameters.AddWithValue("@date_d", a.Date);
            sqlc.Parameters.AddWithValue("@value", a.Value);
            sqlc.Parameters.AddWithValue("@is_system_entry", a.IsSystemEntry);
            // Expense value and remarks go through the nullable helper because they may be absent
            // on the entity.
            SqlReaderUtils.AddWithNullableValue(sqlc.Parameters, "@expense_value", a.ExpenseValue);
            SqlReaderUtils.AddWithNullableValue(sqlc.Parameters, "@remarks", a.Remarks);
        }

        /// <summary>
        /// Maps one row of the GetList column set. A NULL column falls back to the given default
        /// (0, false, null or default(DateTime)), except expense_value and value_minutes, which
        /// stay null.
        /// </summary>
        public DriverSupplement Create(SqlDataReader reader)
        {
            DriverSupplement result = new DriverSupplement()
            {
                Id = SqlReaderUtils.GetFieldValue<int>(reader, "id", reader.GetInt32, 0),
                DriverId = SqlReaderUtils.GetFieldValue<long>(reader, "ix_driver", reader.GetInt64, 0),
                SupplementBaseTypeId = SqlReaderUtils.GetFieldValue<int>(reader, "basetypeid", reader.GetInt32, 0),
                SupplementCategory = (SupplementsCategory)SqlReaderUtils.GetFieldValue<short>(reader, "type", reader.GetInt16, 0),
                Mode = SqlReaderUtils.GetFieldValue<short>(reader, "mode", reader.GetInt16, 0),
                Code = SqlReaderUtils.GetFieldValue<int>(reader, "code", reader.GetInt32, 0)
            };
            result.Date = SqlReaderUtils.GetFieldValue<DateTime>(reader, "date_d", reader.GetDateTime, default(DateTime));
            result.Value = SqlReaderUtils.GetFieldValue<string>(reader, "value", reader.GetString, null);
            result.IsSystemEntry = SqlReaderUtils.GetFieldValue<bool>(reader, "is_system_entry", reader.GetBoolean, false);
            result.ExpenseValue = (double?)SqlReaderUtils.GetNullableFieldValue<double>(reader, "expense_value", reader.GetDouble);
            result.ValueMinutes = (int?)SqlReaderUtils.GetNullableFieldValue<int>(reader, "value_minutes", reader.GetInt32);
            result.Remarks = SqlReaderUtils.GetFieldValue<string>(reader, "remarks", reader.GetString, null);
            // Takes the byte array behind the SqlBytes value of the stamp column.
            result.Stamp = SqlReaderUtils.GetFieldValue<SqlBytes>(reader, "stamp", reader.GetSqlBytes, null).Buffer;
            return result;
        }
    }
}
