/*
 * Reads and writes driver supplement rows in the t_driver_supplement table through ADO.NET
 * commands on connections and transactions that callers supply. Every read goes through the
 * private GetList, which builds one SELECT over the alias "main" from a WHERE text and parameters,
 * then turns each row into an entity through Create. Single writes use Save, which either inserts
 * and writes back the generated id or updates by id. Runs of one value supplement per day go
 * through GetDriverSupplement and BulkInsert. Deletes build a WHERE text and pass it to one
 * private Delete, which runs nothing when that text is empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Melrilin.Entities.Businesslayer;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.TachoGroups;

namespace Melrilin.Server.DBEntities.SqlLoaders
{
    public class DriverSupplementLoader
    {
        /// <summary>
        /// Categories that CreateValueSupplementsFromTo accepts; any other category on the
        /// supplement type makes it throw before anything is written.
        /// </summary>
        public static readonly IList<SupplementsCategory> ValueSupplementCategories = new[]
                                                                                        {
                                                                                            SupplementsCategory.SupplementExpence, 
                                                                                            SupplementsCategory.Waiting
                                                                                        };

        public const string TableName = "t_driver_supplement";
        /// <summary>
        /// Alias given to the table in the private GetList SELECT; the conditions built by the
        /// public GetList qualify their columns with it.
        /// </summary>
        public const string TableAlias = "main";
        /// <summary>
        /// Qualified with "main.", so it only fits queries that use that alias, such as the one the
        /// private GetList builds; it can be passed as orderByClause to the public GetList.
        /// </summary>
        public static readonly string OrderByDateAsc = " ORDER BY main." + DriverSupplementMetadata.Date + " ASC";
        #region GetByID

        /// <summary>
        /// Returns the first row whose id matches, or null when nothing matches. An id of zero or
        /// below returns null without running a query. The read runs with no transaction.
        /// </summary>
        public DriverSupplement GetById(int id, SqlConnection connection)
        {
            DriverSupplement resultValue = null;
            if (id > 0)
            {
                string condition = "where id = @id";
                SqlParameter param = new SqlParameter("@id", SqlDbType.Int);
                param.Value = id;

                List<DriverSupplement> list = this.GetList(connection, null, condition, null, param);
                if (list.Count > 0)
                {
                    resultValue = list[0];
                }
            }
            return resultValue;
        }
        #endregion GetByID

        /// <summary>
        /// Returns one driver's supplements whose date lies between fromDate and toDate, both ends
        /// included. Each optional filter is added only when it has content: a null or empty
        /// category or base-type array adds no IN clause, and a null isSystemEntry leaves both
        /// kinds of entry in the result. orderByClause is appended as raw text after the condition,
        /// and null adds nothing.
        /// </summary>
        public List<DriverSupplement> GetList(long driverId, SupplementsCategory[] categoryList, DateTime fromDate, DateTime toDate, bool? isSystemEntry, int[] supplementBaseIdList, SqlConnection connection, string orderByClause = null)
        {
            const string sqlCondition = @"where 
                    {0}.{1} = @{1}
                    AND {0}.{2} >= @fromDate 
                    AND {0}.{2} <= @toDate
            ";

            // The {1} placeholder appears twice, so the column name also becomes the parameter
            // name, for example "main.<DriverId> = @<DriverId>".
            var condition = string.Format(sqlCondition, TableAlias, DriverSupplementMetadata.DriverId, DriverSupplementMetadata.Date);

            var parameters = new List<SqlParameter>();

            parameters.Add(new SqlParameter("@" + DriverSupplementMetadata.DriverId, SqlDbType.BigInt) { Value = driverId });
            parameters.Add(new SqlParameter("@fromDate", SqlDbType.DateTime) { Value = fromDate });
            parameters.Add(new SqlParameter("@toDate", SqlDbType.DateTime) { Value = toDate });
            
            if (categoryList != null && categoryList.Length > 0)
            {
                // Each category is cast to its integer value and written straight into the IN
                // list, so an array of two categories becomes "in (a,b)" with their numbers rather
                // than bound parameters.
                var catList = new string[categoryList.Length];
                for (int i = 0; i < categoryList.Length; i++)
                {
                    catList[i] = ((int)categoryList[i]).ToString();
                }
                condition += " AND " + string.Format("{0}.{1} in ({2})", TableAlias, DriverSupplementMetadata.CategoryType, string.Join(",", catList));
            }

            if (supplementBaseIdList != null && supplementBaseIdList.Length > 0)
            {
                var typeIdList = new string[supplementBaseIdList.Length];
                for (int i = 0; i < supplementBaseIdList.Length; i++)
                {
                    // Base type ids are integers, so their text form goes straight into the IN
                    // list in the same way as the categories.
                    typeIdList[i] = supplementBaseIdList[i].ToString();
                }
                condition += " AND " + string.Format("{0}.{1} in ({2})", TableAlias, DriverSupplementMetadata.SupplementBaseTypeId, string.Join(",", typeIdList));
            }

            if (isSystemEntry != null)
            {
                condition += string.Format(" AND {0}.{1} = @{1} ", TableAlias, DriverSupplementMetadata.IsSystemEntry);
                parameters.Add(new SqlParameter("@" + DriverSupplementMetadata.IsSystemEntry, SqlDbType.Bit) { Value = isSystemEntry.Value });
            }
            
            return GetList(connection, null, condition, orderByClause, parameters.ToArray());
        }

        /// <summary>
        /// Opens its own connection and one transaction for the whole run. If the inner call
        /// throws, the transaction is disposed without Commit and no rows from the run remain.
        /// </summary>
        public void CreateValueSupplementsFromTo(SupplementTyp supplementTyp, long driverId, DateTime fromDate, DateTime toDate,  string connectionString)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                using (var tran = conn.BeginTransaction())
                {
                    CreateValueSupplementsFromTo(supplementTyp, driverId, fromDate, toDate, conn, tran);
                    tran.Commit();
                }
            }
        }

        /// <summary>
        /// Writes one value supplement per day from fromDate to toDate through BulkInsert inside
        /// the given transaction. The loop compares full DateTime values and adds a day each time,
        /// so the time of fromDate carries to every row. With fromDate on day 1 at 10:00 and toDate
        /// on day 3 at 09:00, rows are made for day 1 and day 2 only, because day 3 at 10:00 is
        /// past toDate. If fromDate is later than toDate, nothing is inserted.
        /// </summary>
        public void CreateValueSupplementsFromTo(SupplementTyp supplementTyp, long driverId, DateTime fromDate, DateTime toDate,
            SqlConnection conn, SqlTransaction tran)
        {
            if (!ValueSupplementCategories.Contains(supplementTyp.TypeId))
            {
                throw new ArgumentException(String.Format("Supplement type must be a value type (i.e expense). Type used {0}", supplementTyp.TypeId));
            }

            // The value is stored as text with any comma turned into a dot, so a value whose text
            // form is "12,5" is stored as "12.5". The numeric value is also kept as the expense
            // value.
            var value = supplementTyp.Value.ToString().Replace(",", ".");
            var toInsert = new List<DriverSupplement>();
            for (var date = fromDate; date <= toDate; date = date.AddDays(1d))
            {
                toInsert.Add(GetDriverSupplement(supplementTyp.Id, driverId, supplementTyp.TypeId, date, value, supplementTyp.Value));
            }
            BulkInsert(toInsert, conn, tran);
        }

        /// <summary>
        /// An entity with an id of zero or below is inserted through Insert, which writes the new
        /// id back onto it. A positive id updates the row with that id. The update sets every
        /// column that AddValues binds, and returns true when at least one row changed.
        /// </summary>
        public bool Save(DriverSupplement entity, SqlConnection conn, SqlTransaction tran)
        {
            var result = false;
            if (entity.Id <= 0)
            {
                result = Insert(new List<DriverSupplement> { entity }, conn, tran);
            }
            else
            {
                // Each placeholder index is a column name that is used both as the column and as
                // its parameter name. AddValues binds parameters with those same names, plus @id.
                using (var sqlc = new SqlCommand(string.Format(@"update {0} set 
                    {1} = @{1}
                    ,{2} = @{2}
                    ,{3} = @{3}
                    ,{4} = @{4}
                    ,{5} = @{5}
                    ,{6} = @{6}
                    ,{7} = @{7}
                    ,{8} = @{8}
                    ,{9} = @{9}
                    ,{10} = @{10}

                        where id = @id", TableName, DriverSupplementMetadata.DriverId
                                , DriverSupplementMetadata.SupplementBaseTypeId
                                , DriverSupplementMetadata.CategoryType
                                , DriverSupplementMetadata.Mode
                                , DriverSupplementMetadata.Code
                                , DriverSupplementMetadata.Date
                                , DriverSupplementMetadata.Value
                                , DriverSupplementMetadata.IsSystemEntry
                                , DriverSupplementMetadata.ExpenseValue
                                , DriverSupplementMetadata.Remarks
                                ), conn, tran))
                {
                    sqlc.CommandTimeout = 60;
                    this.AddValues(entity, sqlc, false);
                    result = sqlc.ExecuteNonQuery() > 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts the rows one by one with the same command and writes each generated id back onto
        /// its entity. Returns false for an empty list. The SQL names its columns and parameters
        /// directly, while AddValues names parameters from the metadata constants, so the two must
        /// agree for the binding to work.
        /// </summary>
        public bool Insert(List<DriverSupplement> list, SqlConnection conn, SqlTransaction tran)
        {
            // The OUTPUT clause collects the new identity into a table variable, and the final
            // select returns it as a single scalar. SET NOCOUNT ON keeps row-count messages out of
            // that result.
            const string sqlInsert = @"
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

            bool resultValue = false;
            using (SqlCommand sqlc = new SqlCommand(sqlInsert, conn, tran))
            {
                sqlc.Prepare();
                sqlc.CommandTimeout = 60;
                foreach (DriverSupplement a in list)
                {
                    // AddValues adds parameters rather than replacing them, so the previous row's
                    // parameters must be cleared first or the names would repeat.
                    sqlc.Parameters.Clear();
                    this.AddValues(a, sqlc, true);
                    int generatedKey = Convert.ToInt32(sqlc.ExecuteScalar());
                    a.Id = generatedKey;
                    // True once any row got a generated key above zero.
                    resultValue |= generatedKey > 0;
                }

            }
            return resultValue;
        }

        /// <summary>
        /// Builds an unsaved supplement with no id, mode 0, no remarks, and marked as not a system
        /// entry. Code is the base type id divided by 10 in integer arithmetic, so an id of 123
        /// gives 12 and an id of 7 gives 0.
        /// </summary>
        public static DriverSupplement GetDriverSupplement(Int32 supplementTypeId, Int64 driverId, SupplementsCategory expenseEntryType, DateTime date, string value, double? expenseValue)
        {
            return new DriverSupplement
            {
                DriverId = driverId,
                SupplementBaseTypeId = supplementTypeId,
                SupplementCategory = expenseEntryType,
                Mode = (Int16)0,
                Code = supplementTypeId / 10,
                Date = date,
                Value = value,
                IsSystemEntry = false,
                ExpenseValue = expenseValue,
                Remarks = null
            };
        }

        /// <summary>
        /// Copies all rows to the table in one bulk write inside the given transaction, with table
        /// constraints checked. Unlike Insert, it does not write generated ids back onto the
        /// entities. An empty list does nothing.
        /// </summary>
        public static void BulkInsert(List<DriverSupplement> list, SqlConnection conn, SqlTransaction tran)
        {
            if (list.Count > 0)
            {
                using (var sqlBulk = GetSqlBulkCopy(conn, tran))
                {
                    DataTable dt = GetInsertsDataTable();
                    foreach (var item in list)
                    {
                        AddRow(dt, item);
                    }
                    sqlBulk.BulkCopyTimeout = 60;
                    sqlBulk.WriteToServer(dt);
                    sqlBulk.Close();
                }
            }
        }

        /// <summary>
        /// The row's column names must match those in GetInsertsDataTable. A null Remarks or a
        /// missing ExpenseValue becomes DBNull so that the column is stored as NULL.
        /// </summary>
        private static void AddRow(DataTable table, DriverSupplement entity)
        {
            var dr = table.NewRow();
            dr[DriverSupplementMetadata.DriverId] = entity.DriverId;
            dr[DriverSupplementMetadata.SupplementBaseTypeId] = entity.SupplementBaseTypeId;
            dr[DriverSupplementMetadata.CategoryType] = entity.SupplementCategory;
            dr[DriverSupplementMetadata.Mode] = entity.Mode;
            dr[DriverSupplementMetadata.Code] = entity.Code;
            dr[DriverSupplementMetadata.Date] = entity.Date;
            dr[DriverSupplementMetadata.Value] = entity.Value;
            dr[DriverSupplementMetadata.IsSystemEntry] = entity.IsSystemEntry;
            if (entity.Remarks == null)
            {
                dr[DriverSupplementMetadata.Remarks] = System.DBNull.Value;
            }
            else
            {
                dr[DriverSupplementMetadata.Remarks] = entity.Remarks;
            }

            if (entity.ExpenseValue.HasValue)
            {
                dr[DriverSupplementMetadata.ExpenseValue] = entity.ExpenseValue;
            }
            else
            {
                dr[DriverSupplementMetadata.ExpenseValue] = DBNull.Value;
            }
            table.Rows.Add(dr);
        }

        /// <summary>
        /// Each mapping pairs a column of the in-memory table with the destination column of the
        /// same name. Columns that are not listed, such as the id and stamp, are left for the
        /// database to fill.
        /// </summary>
        private static SqlBulkCopy GetSqlBulkCopy(SqlConnection conn, SqlTransaction tran)
        {
            var result = new SqlBulkCopy(conn, SqlBulkCopyOptions.CheckConstraints, tran)
            {
                DestinationTableName = TableName,
                ColumnMappings =
                {
                    {DriverSupplementMetadata.DriverId, DriverSupplementMetadata.DriverId}, 
                    {DriverSupplementMetadata.SupplementBaseTypeId, DriverSupplementMetadata.SupplementBaseTypeId},
                    {DriverSupplementMetadata.CategoryType, DriverSupplementMetadata.CategoryType},
                    {DriverSupplementMetadata.Mode, DriverSupplementMetadata.Mode},
                    {DriverSupplementMetadata.Code, DriverSupplementMetadata.Code},
                    {DriverSupplementMetadata.Date, DriverSupplementMetadata.Date},
                    {DriverSupplementMetadata.Value, DriverSupplementMetadata.Value},
                    {DriverSupplementMetadata.IsSystemEntry, DriverSupplementMetadata.IsSystemEntry},
                    {DriverSupplementMetadata.ExpenseValue, DriverSupplementMetadata.ExpenseValue},
                    {DriverSupplementMetadata.Remarks, DriverSupplementMetadata.Remarks}
                }
            };
            return result;
        }

        /// <summary>
        /// Columns are typed to match the destination table, so the category enum is held in an
        /// Int16 column and the expense value in a Double column.
        /// </summary>
        private static DataTable GetInsertsDataTable()
        {
            var result = new DataTable
            {
                Columns =
                {
                    new DataColumn(DriverSupplementMetadata.DriverId, typeof(Int64)),
                    new DataColumn(DriverSupplementMetadata.SupplementBaseTypeId, typeof(Int32)),
                    new DataColumn(DriverSupplementMetadata.CategoryType, typeof(Int16)),
                    new DataColumn(DriverSupplementMetadata.Mode, typeof(Int16)),
                    new DataColumn(DriverSupplementMetadata.Code, typeof (Int32)),
                    new DataColumn(DriverSupplementMetadata.Date, typeof (DateTime)),
                    new DataColumn(DriverSupplementMetadata.Value, typeof (string)),
                    new DataColumn(DriverSupplementMetadata.IsSystemEntry, typeof (Boolean)),
                    new DataColumn(DriverSupplementMetadata.ExpenseValue, typeof (Double)),
                    new DataColumn(DriverSupplementMetadata.Remarks, typeof (String))
                }
            };
            return result;
        }

        /// <summary>
        /// Returns each distinct non-empty remark for the driver on the given day. The day is
        /// matched by equality on date_d, so the value must match the stored date exactly, time of
        /// day included. The list is empty when nothing matches.
        /// </summary>
        public static List<string> GetComments(long driverId, DateTime day, SqlConnection conn, SqlTransaction tran)
        {

            const string sqlSelect = @"
                select distinct s.remarks from t_driver_supplement s 
                    where s.remarks is not null and len(s.remarks) > 0
                    and ix_driver = @ix_driver and date_d = @date_d
            ";

            var resultValue = new List<String>();
            using (var sqlc = new SqlCommand(sqlSelect, conn, tran))
            {
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.AddWithValue("@ix_driver", driverId);
                sqlc.Parameters.AddWithValue("@date_d", day);
                using (SqlDataReader sqlreader = sqlc.ExecuteReader())
                {
                    while (sqlreader.Read())
                    {
                        // Reads the column by its metadata name, so the select's remarks column
                        // must carry that same name.
                        var res = SqlReaderUtils.GetFieldValue<String>(sqlreader, DriverSupplementMetadata.Remarks, sqlreader.GetString, null);
                        resultValue.Add(res);
                    }
                }
            }
            return resultValue;
        }

        /// <summary>
        /// Deletes by the entity's id only; other field values on the entity play no part.
        /// </summary>
        public bool Delete(DriverSupplement item, SqlConnection conn, SqlTransaction tran)
        {
            return Delete(new List<int> { item.Id }, conn, tran);
        }

        /// <summary>
        /// The ids are integers turned into text and written into the IN list. An empty list
        /// deletes nothing and returns false.
        /// </summary>
        public bool Delete(List<int> ids, SqlConnection conn, SqlTransaction tran)
        {
            string condIds = string.Join(",", ids.ConvertAll(new Converter<int, String>(
                delegate(int s) { return s.ToString(); })).ToArray());
            // A null condition makes the private Delete return false without sending any SQL.
            string condition = ids.Count > 0 ? string.Format("  where id IN ({0});", condIds) : null;
            return Delete(conn, tran, condition);
        }

        /// <summary>
        /// Deletes a driver's rows that have the given system-entry flag and fall in an optional
        /// date range. The lower bound is inclusive and the upper bound exclusive, unlike the
        /// public GetList, which includes both ends. A null bound drops that side of the range, and
        /// a range of from day 1 to day 2 removes only day 1's rows. Returns true when at least one
        /// row was deleted.
        /// </summary>
        public bool DeleteByDriverIdAndDates(long driverId, DateTime? fromDateTime, DateTime? toDateTime, bool isSystemEntry, SqlConnection conn, SqlTransaction tran)
        {
            string condFrom = "";
            
            if (fromDateTime != null)
            {
                condFrom = string.Format(" AND {0} >= @fromDateTime", DriverSupplementMetadata.Date);
            }
            string condTo = "";
            if (toDateTime != null)
            {
                condTo = string.Format(" AND {0} < @toDateTime", DriverSupplementMetadata.Date);    
            }
            // The empty condFrom and condTo strings leave blank slots, so only the driver and flag
            // tests remain when no bounds are given.
            string condition =string.Format(@"  where {0} = @{0}
                        {1} {2}
                        AND {3} = @{3}
                        ", DriverSupplementMetadata.DriverId, condFrom, condTo, DriverSupplementMetadata.IsSystemEntry);

            List<SqlParameter> parameters = new List<SqlParameter>();
            SqlParameter idParameter = new SqlParameter("@" + DriverSupplementMetadata.DriverId, SqlDbType.BigInt);
            idParameter.Value = driverId;
            parameters.Add(idParameter);
            // A date parameter is added only when its text condition was added above, so every
            // name in the SQL has a bound parameter.
            if (fromDateTime != null)
            {
                SqlParameter parFrom = new SqlParameter("@fromDateTime", SqlDbType.DateTime);
                parFrom.Value = fromDateTime.Value;
                parameters.Add(parFrom);
            }
            if (toDateTime != null)
            {
                SqlParameter parTo = new SqlParameter("@toDateTime", SqlDbType.DateTime);
                parTo.Value = toDateTime.Value;
                parameters.Add(parTo);
            }
            SqlParameter isSystemEntryParameter = new SqlParameter("@" + DriverSupplementMetadata.IsSystemEntry, SqlDbType.Bit);
            isSystemEntryParameter.Value = isSystemEntry;
            parameters.Add(isSystemEntryParameter);
            return Delete(conn, tran, condition, parameters.ToArray());
        }

        /// <summary>
        /// Appends the WHERE text to the delete statement. An empty or null condition returns false
        /// before any command is built, so this method never deletes every row. Returns true when
        /// at least one row was removed.
        /// </summary>
        private bool Delete(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            if (string.IsNullOrEmpty(condition))
            {
                return false;
            }
            const string sqlDelete = @"
                delete from t_driver_supplement 
                ";

            using (SqlCommand sqlc = new SqlCommand(sqlDelete + condition + "    ", conn, tran))
            {
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.AddRange(parameters);
                return sqlc.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// The condition and orderBy are joined into the template before string.Format runs, so any
        /// brace in them would be read as a format item; the callers shown pass none. A null
        /// condition or orderBy adds nothing. The column order here must include every column that
        /// Create reads.
        /// </summary>
        private List<DriverSupplement> GetList(SqlConnection conn, SqlTransaction tran, string condition, string orderBy, params SqlParameter[] parameters)
        {
            string sqlSelect = @"
                SELECT {0}.{1}
                ,{0}.{2}
                ,{0}.{3}
                ,{0}.{4}
                ,{0}.{5}
                ,{0}.{6}
                ,{0}.{7}
                ,{0}.{8}
                ,{0}.{9}
                ,{0}.{10}
                ,{0}.{11}
                ,{0}.{12}
                ,{0}.{13}

                 FROM t_driver_supplement {0}

                " + condition +
            "\r\n" + orderBy + " \r\n";

            string commandText = string.Format(sqlSelect, TableAlias
                            , DriverSupplementMetadata.Id
                            , DriverSupplementMetadata.DriverId
                            , DriverSupplementMetadata.SupplementBaseTypeId
                            , DriverSupplementMetadata.CategoryType
                            , DriverSupplementMetadata.Mode
                            , DriverSupplementMetadata.Code
                            , DriverSupplementMetadata.Date
                            , DriverSupplementMetadata.Value
                            , DriverSupplementMetadata.IsSystemEntry
                            , DriverSupplementMetadata.ExpenseValue
                            , DriverSupplementMetadata.ValueMinutes
                            , DriverSupplementMetadata.Remarks
                            , DriverSupplementMetadata.Stamp);

            // Each row becomes one entity through Create. The list is empty when no row matches.
            List<DriverSupplement> resultValues = new List<DriverSupplement>();

            using (SqlCommand sqlc = new SqlCommand(commandText, conn, tran))
            {
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.AddRange(parameters);
                using (SqlDataReader sqlreader = sqlc.ExecuteReader())
                {
                    while (sqlreader.Read())
                    {
                        DriverSupplement tmp = this.Create(sqlreader);
                        resultValues.Add(tmp);
                    }
                }
            }
            return resultValues;
        }

        private void AddValues(DriverSupplement a, SqlCommand sqlc, bool isInsert)
        {
            if (!isInsert)
            {
                sqlc.Parameters.AddWithValue("@id", a.Id);
            }

            sqlc.Parameters.AddWithValue("@" + DriverSupplementMetadata.DriverId, a.DriverId);
            sqlc.Parameters.AddWithValue("@" + DriverSupplementMetadata.SupplementBaseTypeId, a.SupplementBaseTypeId);
            sqlc.Parameters.AddWithValue("@" + DriverSupplementMetadata.CategoryType, a.SupplementCategory);
            sqlc.Parameters.AddWithValue("@" + DriverSupplementMetadata.Mode, a.Mode);
            sqlc.Parameters.AddWithValue("@" + DriverSupplementMetadata.Code, a.Code);
            sqlc.Parameters.AddWithValue("@" + DriverSupplementMetadata.Date, a.Date);
            sqlc.Parameters.AddWithValue("@" + DriverSupplementMetadata.Value, a.Value);
            sqlc.Parameters.AddWithValue("@" + DriverSupplementMetadata.IsSystemEntry, a.IsSystemEntry);
            SqlReaderUtils.AddWithNullableValue(sqlc.Parameters, "@" + DriverSupplementMetadata.ExpenseValue, a.ExpenseValue);
            SqlReaderUtils.AddWithNullableValue(sqlc.Parameters, "@" + DriverSupplementMetadata.Remarks, a.Remarks);
        }

        /// <summary>
        /// Reads one row by column name. Missing non-nullable values fall back to zero, false, the
        /// default DateTime or null, while the expense value and minutes stay null. The stamp
        /// column is read under the literal name "stamp", and the entity keeps the stamp's byte
        /// buffer.
        /// </summary>
        public DriverSupplement Create(SqlDataReader reader)
        {
            var resultValue = new DriverSupplement();
            resultValue.Id = SqlReaderUtils.GetFieldValue<Int32>(reader, DriverSupplementMetadata.Id, reader.GetInt32, 0);
            resultValue.DriverId = SqlReaderUtils.GetFieldValue<Int64>(reader, DriverSupplementMetadata.DriverId, reader.GetInt64, 0);
            resultValue.SupplementBaseTypeId = SqlReaderUtils.GetFieldValue<Int32>(reader, DriverSupplementMetadata.SupplementBaseTypeId, reader.GetInt32, 0);
            resultValue.SupplementCategory = (SupplementsCategory) SqlReaderUtils.GetFieldValue<Int16>(reader, DriverSupplementMetadata.CategoryType, reader.GetInt16, 0);
            resultValue.Mode = SqlReaderUtils.GetFieldValue<Int16>(reader, DriverSupplementMetadata.Mode, reader.GetInt16, 0);
            resultValue.Code = SqlReaderUtils.GetFieldValue<Int32>(reader, DriverSupplementMetadata.Code, reader.GetInt32, 0);
            resultValue.Date = SqlReaderUtils.GetFieldValue<DateTime>(reader, DriverSupplementMetadata.Date, reader.GetDateTime, default(DateTime));
            resultValue.Value = SqlReaderUtils.GetFieldValue<String>(reader, DriverSupplementMetadata.Value, reader.GetString, null);
            resultValue.IsSystemEntry = SqlReaderUtils.GetFieldValue<Boolean>(reader, DriverSupplementMetadata.IsSystemEntry, reader.GetBoolean, false);
            resultValue.ExpenseValue = SqlReaderUtils.GetNullableFieldValue<Double>(reader, DriverSupplementMetadata.ExpenseValue, reader.GetDouble) as Double?;
            resultValue.ValueMinutes = SqlReaderUtils.GetNullableFieldValue<Int32>(reader, DriverSupplementMetadata.ValueMinutes, reader.GetInt32) as Int32?;
            resultValue.Remarks = SqlReaderUtils.GetFieldValue<String>(reader, DriverSupplementMetadata.Remarks, reader.GetString, null);
            resultValue.Stamp = SqlReaderUtils.GetFieldValue<SqlBytes>(reader, "stamp", reader.GetSqlBytes, null).Buffer;
            return resultValue;
        }
    }

}
