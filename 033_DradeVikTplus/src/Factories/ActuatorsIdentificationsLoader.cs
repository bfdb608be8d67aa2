/*
 * Reads, writes and deletes rows of t_actuators_ids over a caller-supplied SqlConnection, handing
 * row mapping, update SQL and parameter binding to ActuatorsIdentificationsLoaderServer. A store
 * call resolves a negative Id by looking up the identification bytes, then inserts or updates, and
 * on success re-reads the row by Id. The async store path also copies the identification into
 * t_drivers.id_card before inserting. Lookups by identification or id return an empty object from
 * CreateDeep, not null, when the input is empty or no row matches. Queries per actuator build a
 * WHERE text from ReferenceTypesFilters flags, and DbUpdate1 adds two nullable columns if they are
 * absent.
 */
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Tplus.Server.DBEntities.SqlLoaders;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// The class holds no state: every method runs on the connection and transaction passed in, so
    /// the caller controls commit, rollback and connection lifetime.
    /// </summary>
    public static class ActuatorsIdentificationsLoader
    {
        /// <summary>
        /// The new id goes through a table variable so that ExecuteScalar reads it from the final
        /// select. OUTPUT ... INTO stays valid on SQL Server even when the table has enabled
        /// triggers, which a bare OUTPUT clause is not.
        /// </summary>
        private readonly static string InsertSql = @"
                    DECLARE @OutputTbl TABLE (id INT)
                    insert into t_actuators_ids ( actuator, ix_identification, id_name, validfrom, validuntil, barredsince, comment, refcount
                                                , disccount, lastCollectionDateTime, lastInsertedEventDateTime, manualEventsIgnoredUntil)
                                        OUTPUT INSERTED.id INTO @OutputTbl(id)
                                        values (@actuator,@ix_identification,@id_name,@validfrom,@validuntil,@barredsince,@comment
                                            , @refcount, @disccount, @lastCollectionDateTime, @lastInsertedEventDateTime, @manualEventsIgnoredUntil);
                    select id from @OutputTbl                    
                    ";

        /// <summary>
        /// Sets t_drivers.id_card for the driver whose ix_driver equals the actuator, unless the
        /// identification starts with DUMMY, TACHO or TIME. If the prefix matches or no driver
        /// matches, no rows change.
        /// </summary>
        private readonly static string UpdateDriverCardIdSql = @"  
                if (@ix_identification not like 'DUMMY%' 
                    and @ix_identification not like 'TACHO%' 
                    and @ix_identification not like 'TIME%') 
                update t_drivers 
                set id_card = @ix_identification 
                where ix_driver =  @actuator;";



        public static ActuatorsIdentifications StoreActuatorsIdentifications(ActuatorsIdentifications actIDs, bool replace, SqlConnection connection, IDbTransaction transaction = null)
        {
            ActuatorsIdentifications result = actIDs;

            // && binds tighter than ||, so the store runs when replace is true or the object is
            // not yet marked IsNotNull. With IsNotNull true and replace false, the input is
            // returned unchanged and nothing is written.
            if (actIDs.IsNotNull && replace || !actIDs.IsNotNull)
                result = Store(actIDs, connection, transaction);

            return result;
        }

        /// <summary>
        /// A non-null tran must be a SqlTransaction, or the cast throws InvalidCastException. On
        /// failure the caller gets back its own object, whose Id may have been set to -1 by a
        /// failed insert.
        /// </summary>
        public static ActuatorsIdentifications Store(ActuatorsIdentifications actId, SqlConnection conn, IDbTransaction tran = null)
        {
            // After a successful write the row is re-read by Id, so the result holds what the
            // database stored rather than the caller's values.
            if (InsertOrUpdate(actId, conn, (SqlTransaction)tran))
                actId = ActuatorsIdentificationsLoaderServer.Retrieve(actId.Id, conn, (SqlTransaction)tran);
            return actId;
        }

        /// <summary>
        /// Unlike Store, the insert branch here also writes t_drivers.id_card. The re-read goes
        /// through the private RetrieveAsync(int), which returns an empty object for a negative Id.
        /// </summary>
        internal static async Task<ActuatorsIdentifications> StoreAsync(ActuatorsIdentifications actId, SqlConnection conn, IDbTransaction tran = null)
        {
            if (await InsertOrUpdateAsync(actId, conn, (SqlTransaction)tran))
                actId = await RetrieveAsync(actId.Id, conn, (SqlTransaction)tran);
            return actId;
        }

        public static ActuatorsIdentifications Retrieve(int id, SqlConnection conn, IDbTransaction tran = null)
        {       
            return ActuatorsIdentificationsLoaderServer.Retrieve(id, conn, (SqlTransaction)tran);
        }

        public static ActuatorsIdentifications Retrieve(byte[] identification, SqlConnection conn, IDbTransaction tran = null)
        {
            return Retrieve(identification, "where ix_identification = @ix_identification ", conn, tran);
        }

        /// <summary>
        /// The condition is passed with the identification and a row count of 1, and only the first
        /// row is returned. An empty or null identification skips the query and returns CreateDeep
        /// of that same value.
        /// </summary>
        public static ActuatorsIdentifications Retrieve(byte[] identification, string condition, SqlConnection conn, IDbTransaction tran = null)
        {
            if (identification == null || identification.Length == 0)
                return ActuatorsIdentifications.CreateDeep(identification);

            List<ActuatorsIdentifications> actIds = ActuatorsIdentificationsLoaderServer.Retrieve(condition, identification, 1, conn, (SqlTransaction)tran);

            if (actIds.Count < 1)
                return ActuatorsIdentifications.CreateDeep(identification);

            return actIds[0];
        }

        public static async Task<ActuatorsIdentifications> RetrieveAsync(byte[] identification, SqlConnection conn, IDbTransaction tran)
        {
            if (identification == null || identification.Length == 0)
                return ActuatorsIdentifications.CreateDeep(identification);

            // The interpolated string has no placeholders. @ix_identification is bound by the
            // private RetrieveAsync because the identification is not null.
            List<ActuatorsIdentifications> actIds = await RetrieveAsync($"where ix_identification = @ix_identification ", identification, 1, conn, (SqlTransaction)tran);

            if (actIds.Count < 1)
                return ActuatorsIdentifications.CreateDeep(identification);

            return actIds[0];
        }

        /// <summary>
        /// Takes every identification of the actuator and returns the first one, in query order,
        /// whose IsCard is true, or else the first row. When ixActuator &lt;= 0 the list is empty,
        /// so an empty object for a null actuator comes back.
        /// </summary>
        public static ActuatorsIdentifications RetreiveCurrentIdentificationOf(long ixActuator, SqlConnection conn, IDbTransaction tran = null)
        {
            List<ActuatorsIdentifications> aIDs = RetreiveIdentificationsOfActuator(ixActuator, ReferenceTypesFilters.All, conn, tran);

            if (aIDs.Count < 1)
                return ActuatorsIdentifications.CreateDeep((Actuator)null);

            for (int i = 0; i < aIDs.Count; i++)
            {
                if (aIDs[i].IsCard)
                {
                    return aIDs[i];
                }
            }
            return aIDs[0];                 
        }

        /// <summary>
        /// Returns the first row as queried, with no preference for card identifications.
        /// </summary>
        public static async Task<ActuatorsIdentifications> RetreiveCurrentIdentificationOfAsync(long ixActuator, SqlConnection conn, IDbTransaction tran = null)
        {
            List<ActuatorsIdentifications> actIds = await RetreiveIdentificationsOfActuatorAsync(ixActuator, ReferenceTypesFilters.All, conn, tran);

            if (actIds.Count < 1)
                return ActuatorsIdentifications.CreateDeep((Actuator)null);

            return actIds[0];
        }

        /// <summary>
        /// ixActuator is interpolated as a long, so only digits and a sign reach the SQL text. The
        /// result begins with "where" and must be used as the full condition.
        /// </summary>
        private static string GetRetreiveIdentificationsOfActuatorSql(long ixActuator, ReferenceTypesFilters filter)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"where actuator = {ixActuator}");

            // DRIVERCARD or Expired drops rows whose first four characters are any of the four
            // reserved prefixes. Expired also keeps only rows whose validuntil year is below
            // SqlDateTime.MaxValue's year 9999, which excludes open-ended validity.
            if (filter.HasFlag(ReferenceTypesFilters.DRIVERCARD) || filter.HasFlag(ReferenceTypesFilters.Expired))
            {
                sb.AppendLine(" AND substring(ix_identification, 1, 4) NOT IN ('DUMM', 'TACH', 'TIME', 'CTIC') ");

                if (filter.HasFlag(ReferenceTypesFilters.Expired))
                    sb.AppendLine($" AND YEAR(t_actuators_ids.validuntil) < {SqlDateTime.MaxValue.Value.Year}");
            }
            else if (filter != ReferenceTypesFilters.All)
            {
                // Each flag adds "like ... or", and the closing "1=0" turns the trailing or into
                // valid SQL. For example, DUMMY|TIME yields "and ( ... like 'DUMMY%' or ... like
                // 'TIME%' or 1=0)". With no type flag set, the group matches nothing.
                sb.AppendLine(" and ( ");
                if (filter.HasFlag(ReferenceTypesFilters.DUMMY)) sb.AppendLine(" ix_identification like 'DUMMY%' or");
                if (filter.HasFlag(ReferenceTypesFilters.TACHO)) sb.AppendLine(" ix_identification like 'TACHO%' or");
                if (filter.HasFlag(ReferenceTypesFilters.TIME)) sb.AppendLine(" ix_identification like 'TIME%' or");
                if (filter.HasFlag(ReferenceTypesFilters.VUMembership)) sb.AppendLine(" ix_identification like 'CTICS%' or");
                sb.AppendLine(" 1=0) ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// There is no ixActuator &lt;= 0 guard here, so the query always runs. No identification
        /// parameter is bound.
        /// </summary>
        internal static async Task<List<ActuatorsIdentifications>> RetreiveIdentificationsOfActuatorAsync(long ixActuator, ReferenceTypesFilters filter, SqlConnection conn, IDbTransaction tran = null)
        {
            string sql = GetRetreiveIdentificationsOfActuatorSql(ixActuator, filter);
            return await RetrieveAsync(sql, null, 0, conn, (SqlTransaction)tran);
        }

        public static List<ActuatorsIdentifications> RetreiveIdentificationsOfActuator(long ixActuator, ReferenceTypesFilters filter, SqlConnection conn, IDbTransaction tran = null)
        {
            if (ixActuator <= 0)
                return new List<ActuatorsIdentifications>();

            string sql = GetRetreiveIdentificationsOfActuatorSql(ixActuator, filter);

            return ActuatorsIdentificationsLoaderServer.Retrieve(sql, null, 0, conn, (SqlTransaction)tran);
        }

        public static List<ActuatorsIdentifications> RetreiveIdentificationsOfActuatorsHavingEventsOnDay(long ixActuator, DateTime day, ReferenceTypesFilters filter, SqlConnection conn, IDbTransaction tran = null)
        {
            string sql = GetRetreiveIdentificationsOfActuatorSql(ixActuator, filter);
            sql = sql + @"
                and exists(select 1 from t_events_base e where e.actuator_id = id and e.edatetime >= @day and e.edatetime < DATEADD(day,1, @day))";
            // The transaction argument is passed on, so this query runs inside any
            // transaction held on conn.
            return ActuatorsIdentificationsLoaderServer.Retrieve(sql, null, 0, day, conn, (SqlTransaction)tran);
        }

        public static int UpdateDriverCard(long id, List<SqlCommandCustomParameter> parameters, SqlConnection conn)
        {
            string setClause = string.Join(",", parameters.Select(x => x.UpdateSetLine));
            string sql = @"update t_actuators_ids set " + setClause +
                        @" where id = @id";

            using (SqlCommand cmd = new SqlCommand(sql, conn) { CommandTimeout = 300 })
            {
                cmd.Parameters.Add(new SqlParameter()
                {
                    DbType = DbType.Int64,
                    ParameterName = "@id",
                    Value = id
                });

                foreach (SqlCommandCustomParameter param in parameters)
                {
                    cmd.Parameters.Add(new SqlParameter()
                    {
                        DbType = param.ParamType,
                        ParameterName = param.ParamName,
                        Value = param.ParamValue
                    });
                }
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A negative Id means the row is not yet known. The lookup by identification makes a
        /// repeated store update the existing row instead of adding a duplicate. For example, Id -1
        /// with a stored row 42 becomes 42 and is updated, and no match leaves -1 and inserts.
        /// </summary>
        private static bool InsertOrUpdate(ActuatorsIdentifications ai, SqlConnection conn, SqlTransaction tran = null)
        {
            if (ai.Id < 0)
                ai.Id = IdOf(ai.Identification, conn, tran);
            
            if (ai.Id < 0)           
                return Insert(ai, conn, tran);
            else
                return ActuatorsIdentificationsLoaderServer.Update(ai, conn, tran);            
        }

        /// <summary>
        /// The driver card update runs only on the insert branch and before the insert. Its outcome
        /// does not affect the returned value. The id lookup stays synchronous.
        /// </summary>
        private async static Task<bool> InsertOrUpdateAsync(ActuatorsIdentifications ai, SqlConnection conn, SqlTransaction tran = null)
        {
            if (ai.Id < 0)
                ai.Id = IdOf(ai.Identification, conn, tran);
            if (ai.Id < 0)
            {
                await UpdateDriverIdentification(ai, conn, tran)
                    .ConfigureAwait(true);
                return await InsertAsync(ai, conn, tran)
                    .ConfigureAwait(true);
            }
            else
            {
                return await UpdateAsync(ai, conn, tran)
                    .ConfigureAwait(true);
            }
        }

        /// <summary>
        /// Removes every row with this identification and returns true if at least one row was
        /// deleted.
        /// </summary>
        public static bool Delete(byte[] identification, SqlConnection conn, IDbTransaction tran)
        {
            using (SqlCommand sqlCmd = new SqlCommand(@"
                    delete from t_actuators_ids where ix_identification = @ix_identification
                    ", conn, (SqlTransaction)tran))
            {
                sqlCmd.CommandTimeout = 300;
                sqlCmd.Parameters.AddWithValue("@ix_identification", identification);
                return sqlCmd.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// A negative id returns an empty object without querying. The int is concatenated into the
        /// condition, so only digits and a sign enter the SQL.
        /// </summary>
        private async static Task<ActuatorsIdentifications> RetrieveAsync(int id, SqlConnection conn, SqlTransaction tran)
        {
            if (id < 0)
                return ActuatorsIdentifications.CreateDeep((Actuator)null);

            List<ActuatorsIdentifications> actIds = await RetrieveAsync($"where id = " + id.ToString(), null, 1, conn, tran)
                    .ConfigureAwait(true);

            if (actIds.Count < 1)
                return ActuatorsIdentifications.CreateDeep((Actuator)null);

            return actIds[0];
        }

        private async static Task<List<ActuatorsIdentifications>> RetrieveAsync(string cond, byte[] identification, int count, SqlConnection conn, SqlTransaction tran)
        {
            List<ActuatorsIdentifications> ais = new List<ActuatorsIdentifications>();
            using (SqlCommand sqlc = new SqlCommand(ActuatorsIdentificationsLoaderServer.GetSqlRetrieve(cond, count),
                                                        conn, tran))
            {
                sqlc.CommandTimeout = 300;
                if (identification != null)
                    sqlc.Parameters.AddWithValue("@ix_identification", identification);

                using (SqlDataReader reader = await sqlc.ExecuteReaderAsync().ConfigureAwait(true))
                {
                    while (await reader.ReadAsync().ConfigureAwait(true))
                        ais.Add(ActuatorsIdentificationsLoaderServer.Create(reader));
                }    
            }
            return ais;
        }

        /// <summary>
        /// ExecuteScalar yields the first row's id, or null when nothing matches. -1 is passed as
        /// the fallback, and callers treat a negative id as "no row".
        /// </summary>
        private static int IdOf(byte[] identification, SqlConnection conn, SqlTransaction tran)
        {
            using (SqlCommand sqlCmd = new SqlCommand(@"
                    select id from t_actuators_ids where ix_identification = @ix_identification
                    ", conn, tran))
            {
                sqlCmd.CommandTimeout = 300;
                sqlCmd.Parameters.AddWithValue("@ix_identification", identification);
                return LoaderHelpers.Def(sqlCmd.ExecuteScalar(), -1);
            }
        }

        /// <summary>
        /// IsNotNull becomes true only when exactly one row changes. Zero rows, or more than one,
        /// marks the object as not stored and returns false.
        /// </summary>
        private async static Task<bool> UpdateAsync(ActuatorsIdentifications ai, SqlConnection conn, SqlTransaction tran)
        {
            using (SqlCommand sqlc = new SqlCommand(ActuatorsIdentificationsLoaderServer.GetUpdateSql(ai), conn, tran))
            {
                sqlc.CommandTimeout = 300;
                ActuatorsIdentificationsLoaderServer.AddValues(ai, sqlc);
                ai.IsNotNull = await sqlc.ExecuteNonQueryAsync() == 1;
                return ai.IsNotNull;
            }
        }

        /// <summary>
        /// Sets ai.Id from the id returned by InsertSql. If nothing is returned, the -1 fallback
        /// makes the result false.
        /// </summary>
        private static bool Insert(ActuatorsIdentifications ai, SqlConnection conn, SqlTransaction tran)
        {
            using (SqlCommand sqlc = new SqlCommand(InsertSql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                ActuatorsIdentificationsLoaderServer.AddValues(ai, sqlc);
                ai.Id = LoaderHelpers.Def(sqlc.ExecuteScalar(), -1);
                return ai.Id >= 0;
            }
        }

        private async static Task<bool> InsertAsync(ActuatorsIdentifications ai, SqlConnection conn, SqlTransaction tran)
        {
            using (SqlCommand sqlc = new SqlCommand(InsertSql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                ActuatorsIdentificationsLoaderServer.AddValues(ai, sqlc);
                ai.Id = LoaderHelpers.Def(await sqlc.ExecuteScalarAsync()
                                                    .ConfigureAwait(true), -1);
                return ai.Id >= 0;
            }
        }

        /// <summary>
        /// The non-query result is ignored, so a missing driver or an excluded prefix passes
        /// silently.
        /// </summary>
        private async static Task UpdateDriverIdentification(ActuatorsIdentifications ai, SqlConnection conn, SqlTransaction tran)
        {
            using (SqlCommand sqlc = new SqlCommand(UpdateDriverCardIdSql, conn, tran))
            {
                sqlc.CommandTimeout = 300;
                sqlc.Parameters.AddWithValue("@actuator", ai.IxActuator);
                sqlc.Parameters.AddWithValue("@ix_identification", ai.Identification);
                await sqlc.ExecuteNonQueryAsync()
                          .ConfigureAwait(true);
            }
        }

        /// <summary>
        /// The caller's command supplies the connection and any transaction, and its CommandText is
        /// overwritten. Each column is added only if sys.columns lacks it, so running this again
        /// does nothing. Both columns are nullable, so existing rows need no values.
        /// </summary>
        public static void DbUpdate1(SqlCommand sqlCmd)
        {
            string sql = @"
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'lastInsertedEventDateTime' AND Object_ID = Object_ID(N't_actuators_ids'))
                BEGIN
                    ALTER TABLE t_actuators_ids ADD lastInsertedEventDateTime datetime NULL;
                END;
                IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE Name = N'manualEventsIgnoredUntil' AND Object_ID = Object_ID(N't_actuators_ids'))
                BEGIN
                    ALTER TABLE t_actuators_ids ADD manualEventsIgnoredUntil datetime NULL;
                END;
               ";
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
