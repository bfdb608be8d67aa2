/*
 * Maps company card records to and from rows of the t_company_cards SQL Server table and supplies
 * its select, insert, update, delete and schema-upgrade statements. Reads all go through GetSql,
 * which builds one column list, and GetAsync, which turns each row into an entity with Create, so
 * any statement run through GetAsync must select every column Create reads. Writes share
 * AddValues, so InsertAsync and the full UpdateAsync bind the same parameter set. SaveAsync is a
 * read-then-write upsert: it loads the stored row by id and then either inserts, or merges stored
 * values into the entity and updates. The two static methods add columns only when sys.columns
 * shows they are missing, so running them more than once leaves the table unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

using TachoPlus.Parser;
using TachoPlus.Infringements;
using Tplus.Server;
using GaltaFen.DataContract;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;

using DradeVik.Tplus.Data;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.TachographBaseTypes;

using Tplus.Entities;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Stateless loader keyed by the string card id; every method takes the open connection and
    /// optional transaction from its caller.
    /// </summary>
    public class CompanyCardLoader : ILoaderBase<CompanyCard, string>
    {
        public const string TableName = "t_company_cards";

        /// <summary>
        /// Binds all thirteen parameters used by the INSERT in InsertAsync and the UPDATE in
        /// UpdateAsync(entity, ...), so a column added to either statement needs its parameter
        /// here.
        /// </summary>
        public void AddValues(CompanyCard entity, SqlCommand sqlc)
        {
            sqlc.Parameters.AddWithNullableValue("@ix_identification", entity.CompanyCardId);
            sqlc.Parameters.AddWithNullableValue("@is_activ", entity.IsActive);
            sqlc.Parameters.AddWithNullableValue("@number", entity.Number);
            sqlc.Parameters.AddWithNullableValue("@groupid", entity.GroupId);
            // Generation is stored as a byte; Create casts that byte back to DataStructureVersion.
            sqlc.Parameters.AddWithNullableValue("@generation", (byte)entity.Generation);
            sqlc.Parameters.AddWithNullableValue("@expiration_date", entity.ExpirationDate);
            sqlc.Parameters.AddWithNullableValue("@validity_begin", entity.ValidityBegin);
            sqlc.Parameters.AddWithNullableValue("@issue_date", entity.IssueDate);
            sqlc.Parameters.AddWithNullableValue("@last_changed_by", entity.LastChangedBy);
            sqlc.Parameters.AddWithNullableValue("@last_changed_on", entity.LastChangedOn);
            // The issuing authority name is bound as NVarChar(200), matching the column type that
            // TableUpdate2 adds, and a null name is sent as DBNull.
            var paramIssuingAuthorityName = new SqlParameter("@issuing_authority_name", SqlDbType.NVarChar, 200);
            if (entity.IssuingAuthorityName is null) paramIssuingAuthorityName.Value = DBNull.Value;
            else paramIssuingAuthorityName.Value = entity.IssuingAuthorityName;
            sqlc.Parameters.Add(paramIssuingAuthorityName);

            // A null label is written as an empty string rather than DBNull, and is typed
            // NVarChar(70).
            var paramLabel = new SqlParameter("@label", SqlDbType.NVarChar, 70);
            paramLabel.Value = entity.Label == null ? "" : entity.Label;
            sqlc.Parameters.Add(paramLabel);

            // A null name is likewise stored as an empty string, typed NVarChar(35).
            var paramName = new SqlParameter("@name", SqlDbType.NVarChar, 35);
            paramName.Value = entity.Name == null ? "" : entity.Name;
            sqlc.Parameters.Add(paramName);
        }

        /// <summary>
        /// Builds an entity from the current reader row by column name, so the row must hold all
        /// these columns. Both GetAsync and the view loader call it.
        /// </summary>
        public CompanyCard Create(SqlDataReader reader)
        {
            CompanyCard entity = new CompanyCard();
            entity.CompanyCardId = reader.GetFieldValue<string>("ix_identification");
            entity.IsActive = reader.GetFieldValue<bool>("is_activ");
            // The stored label is passed through IdentificationToFormattedString, so the entity's
            // Label can differ from the raw column value. SaveAsync with keepCurrentLabel writes
            // this formatted form back.
            entity.Label = ActuatorsIdentifications.IdentificationToFormattedString(reader.GetFieldValue<string>("label"));
            entity.Name = reader.GetFieldValue<string>("name");
            entity.Number = reader.GetFieldValue<string>("number");
            entity.GroupId = reader.GetFieldValue<long>("groupid");
            entity.Generation = (DataStructureVersion)reader.GetFieldValue<byte>("generation");
            entity.ExpirationDate = reader.GetFieldValue<DateTime?>("expiration_date");
            entity.IssueDate = reader.GetFieldValue<DateTime?>("issue_date");
            entity.ValidityBegin = reader.GetFieldValue<DateTime?>("validity_begin");
            entity.IssuingAuthorityName = reader.GetFieldValue<string>("issuing_authority_name");
            entity.LastChangedBy = reader.GetFieldValue<long?>("last_changed_by");
            entity.LastChangedOn = reader.GetFieldValue<DateTime?>("last_changed_on");
            return entity;
        }

        /// <summary>
        /// performs a sql delete statement in order to remove the corresponding row from t_company_cards.
        /// </summary>
        /// <param name="entity">the entity to be deleted.</param>
        /// <param name="connection">an open connection to the database.</param>
        /// <param name="transaction">an optional transaction to perform within.</param>
        /// <returns>true if one row is affected.</returns>
        public async Task<bool> DeleteAsync(CompanyCard entity, SqlConnection connection, SqlTransaction transaction = null)
        {
            // Both checks run before any SQL is built, so a null argument never reaches the
            // database.
            if (entity == null)
                throw new ArgumentNullException("entity", "Entity cannot be null");
            if (connection == null)
                throw new ArgumentNullException("connection", "Connection cannot be null");

            var sql = @"
                DELETE FROM t_company_cards
                WHERE ix_identification = @ix_identification
            ";

            using var sqlc = new SqlCommand(sql, connection, transaction);
            sqlc.Parameters.AddWithValue("@ix_identification", entity.CompanyCardId);
            sqlc.CommandTimeout = 60;
            // Any positive affected-row count counts as success, so the result is false when no
            // row has the card's id.
            return await sqlc.ExecuteNonQueryAsync() > 0;
        }

        /// <summary>
        /// Removes every card whose groupid is in the list, together with the t_references rows of
        /// type CGWebCompanyCard whose source_id is one of those cards. The group ids are passed as
        /// strings and each one is bound as its own parameter.
        /// </summary>
        public async Task<int> DeleteByGroupIds(List<string> groupIds, SqlConnection connection, SqlTransaction transaction = null)
        {
            if (groupIds == null)
                throw new ArgumentNullException("groupIds", "GroupIds cannot be null");
            if (connection == null)
                throw new ArgumentNullException("connection", "Connection cannot be null");
            // Gives each id its own placeholder. For ["5", "7"] this yields "@GroupId0,@GroupId1".
            // For an empty list a single @GroupIds placeholder bound to "" is used, so the IN list
            // is never empty and the SQL still parses.
            var groupIdParams = groupIds.Count > 0 ? string.Join(",", groupIds.Select((g, i) => $"@GroupId{i}")) : "@GroupIds";
            // The reference rows are deleted first because their subquery finds the card ids in
            // this table, and after the cards are gone it would match nothing. When no card
            // matches, the IF EXISTS guard skips both deletes.
            var sql = $@"
                IF EXISTS
                (
                    SELECT * FROM {TableName} WHERE groupid IN ({groupIdParams})
                )
                    BEGIN
                        DELETE FROM t_references 
                        WHERE reftype = {(int)ReferenceTypes.CGWebCompanyCard}
                        AND source_id IN
                            (
                                SELECT ix_identification FROM {TableName}
                                WHERE groupid IN ({groupIdParams})
                            );

                        DELETE FROM {TableName} WHERE groupid in ({groupIdParams});
                    END
            ";

            using var sqlc = new SqlCommand(sql, connection, transaction);
            // The timeout of 3600 seconds, against 60 elsewhere, allows for large groups with many
            // references.
            sqlc.CommandTimeout = 3600;
            if (groupIds.Count > 0)
                for (int i = 0; i < groupIds.Count; i++) sqlc.Parameters.AddWithValue($"@GroupId{i}", groupIds[i] ?? "");
            else
                sqlc.Parameters.AddWithValue("@GroupIds", "");
            return await sqlc.ExecuteNonQueryAsync();
        }

        /// <summary>
        /// perform a sql select statement to database in order to retrieve all CompanyCards
        /// </summary>
        /// <param name="connection">an open connection.</param>
        /// <param name="transaction">an optional transaction.</param>
        public async Task<List<CompanyCard>> GetAllAsync(SqlConnection connection, SqlTransaction transaction = null)
        {
            if (connection == null)
                throw new ArgumentNullException("connection", "Connection cannot be null");
            // GetSql with no conditions has no WHERE clause, so every row in the table is
            // returned.
            return await GetAsync(connection, transaction, GetSql());
        }

        /// <summary>
        /// performs a sql select statement to database retrive company cards.
        /// </summary>
        /// <param name="connection">an open connection.</param>
        /// <param name="transaction">an optional transaction.</param>
        /// <param name="sql">actual sql</param>
        /// <param name="parameters">query parameters</param>
        public async Task<List<CompanyCard>> GetAsync(SqlConnection connection, SqlTransaction transaction, string sql, params SqlParameter[] parameters)
        {
            var cgs = new List<CompanyCard>();

            using (var sqlc = new SqlCommand(sql, connection, transaction))
            {
                sqlc.CommandTimeout = 60;
                // The parameters must match the placeholders the caller put in sql. With no
                // parameters an empty array is added.
                sqlc.Parameters.AddRange(parameters);
                using var reader = await sqlc.ExecuteReaderAsync();
                while (await reader.ReadAsync())
                {
                    // The reader is disposed before the command when the using blocks end.
                    cgs.Add(Create(reader));
                }
            }

            return cgs;
        }

        /// <summary>
        /// performs a sql data retrieval statement to from database which retrieves first matched CompanyCard to id.
        /// </summary>
        /// <param name="id">the id of the CompanyCard.</param>
        /// <param name="connection">an open connection.</param>
        /// <param name="transaction">an optional transaction.</param>
        /// <returns>CompanyCard possible to be null if not found.</returns>
        public async Task<CompanyCard> GetByIdAsync(string id, SqlConnection connection, SqlTransaction transaction = null)
        {
            // An empty id is rejected here, which also makes SaveAsync throw for an entity without
            // a CompanyCardId.
            if (string.IsNullOrEmpty(id))
                throw new ArgumentException("Id cannot be null or empty", "id");
            if (connection == null)
                throw new ArgumentNullException("connection", "Connection cannot be null");

            string condition = "ix_identification = @ix_identification";
            var param1 = new SqlParameter("@ix_identification", SqlDbType.NVarChar) { Value = id };

            var sql = GetSql(condition);

            var devices = await GetAsync(connection, transaction, sql, param1);

            // Returns null when no row matches. When several match, the first the reader returns
            // is used.
            return devices.FirstOrDefault();
        }

        /// <summary>
        /// gets the default select sql.
        /// </summary>
        /// <param name="conditions">an array of condition to append to.</param>
        /// <returns>the sql containing all necessary info and the optional conditions.</returns>
        public string GetSql(params string[] conditions)
        {
            var sql = $@"
                SELECT ix_identification
                    ,label
                    ,name
                    ,number
                    ,is_activ
                    ,groupid
                    ,generation
                    ,expiration_date
                    ,validity_begin     
                    ,issue_date          
                    ,issuing_authority_name
                    ,last_changed_by
                    ,last_changed_on
                FROM {TableName}
                {(conditions != null && conditions.Length > 0 ? "WHERE " + StringUtils.DelimJoin(" AND ", conditions) : "")}
            ";

            return sql;
        }

        /// <summary>
        /// Writes every column from AddValues and returns the affected-row count. There is no null
        /// check, so the entity and connection must be supplied.
        /// </summary>
        public async Task<int> InsertAsync(CompanyCard entity, SqlConnection connection, SqlTransaction transaction)
        {
            var sql = $@"
                INSERT INTO {TableName}
                (
                    ix_identification
                    ,label
                    ,name
                    ,number
                    ,is_activ
                    ,groupid
                    ,generation
                    ,expiration_date
                    ,validity_begin     
                    ,issue_date          
                    ,issuing_authority_name 
                    ,last_changed_by
                    ,last_changed_on
                )
                VALUES
                (
                    @ix_identification
                    ,@label
                    ,@name
                    ,@number
                    ,@is_activ
                    ,@groupid
                    ,@generation
                    ,@expiration_date
                    ,@validity_begin
                    ,@issue_date
                    ,@issuing_authority_name
                    ,@last_changed_by
                    ,@last_changed_on
                )
            ";
            using var sqlc = new SqlCommand(sql, connection, transaction);
            AddValues(entity, sqlc);
            sqlc.CommandTimeout = 60;
            return await sqlc.ExecuteNonQueryAsync();
        }

        public async Task<bool> SaveAsync(CompanyCard entity, SqlConnection connection, SqlTransaction transaction = null)
        {
            return await SaveAsync(entity, false, connection, transaction);
        }

        /// <summary>
        /// Upsert keyed by CompanyCardId. The existing row is read first, inside the same
        /// transaction if one is given, and that read decides between insert and update.
        /// </summary>
        public async Task<bool> SaveAsync(CompanyCard entity, bool keepCurrentLabel, SqlConnection connection, SqlTransaction transaction = null)
        {
            var currentCompanyCard = await GetByIdAsync(entity.CompanyCardId, connection, transaction);

            int count;
            if (currentCompanyCard is null)
            {
                count = await InsertAsync(entity, connection, transaction);
            }
            else
            {
                // For generation 1 cards of an existing row, Number and IssuingAuthorityName
                // always end up equal to the stored values, whether the incoming ones are null or
                // differ. The three dates are taken from storage only when the incoming ones are
                // missing.
                if (entity.Generation == DataStructureVersion.Version_1)
                {
                    if (entity.Number is null || !entity.Number.Equals(currentCompanyCard.Number)) entity.Number = currentCompanyCard.Number;
                    if (!entity.ExpirationDate.HasValue) entity.ExpirationDate = currentCompanyCard.ExpirationDate;
                    if (!entity.ValidityBegin.HasValue) entity.ValidityBegin = currentCompanyCard.ValidityBegin;
                    if (!entity.IssueDate.HasValue) entity.IssueDate = currentCompanyCard.IssueDate;
                    if (entity.IssuingAuthorityName is null || !entity.IssuingAuthorityName.Equals(currentCompanyCard.IssuingAuthorityName))
                        entity.IssuingAuthorityName = currentCompanyCard.IssuingAuthorityName;
                }

                // The stored label is kept only when it is non-empty, so an empty stored label is
                // still replaced by the incoming one.
                if (keepCurrentLabel && !string.IsNullOrEmpty(currentCompanyCard.Label))
                {
                    //do not update label if keepCurrentLabel == true
                    entity.Label = currentCompanyCard.Label;
                }

                count = await UpdateAsync(entity, connection, transaction);
            }
            // True when the insert or update touched at least one row.
            return count > 0;
        }

        /// <summary>
        /// Partial update of one card. Each SqlCommandCustomParameter supplies its own SET fragment
        /// and the name and value it binds, and the fragments are joined with commas.
        /// </summary>
        public async Task<int> UpdateAsync(string id, List<SqlCommandCustomParameter> parameters, SqlConnection connection, SqlTransaction transaction = null)
        {
            var columns = string.Join(",", parameters.Select(x => x.UpdateSetLine));
            var sql = $"UPDATE {TableName} SET {columns} WHERE ix_identification = @ix_identification";
            using (var sqlc = new SqlCommand(sql, connection, transaction))
            {
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.AddWithValue("@ix_identification", id);
                // Each parameter's ParamName has to match a placeholder in its UpdateSetLine, or
                // the command fails when executed.
                foreach (var parameter in parameters) sqlc.Parameters.AddWithValue(parameter.ParamName, parameter.ParamValue);
                return await sqlc.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// Fills Label, Name and Number of a card from company card insertion events already stored
        /// in t_events. It runs at most one database update, for the first event whose stored value
        /// splits into at least three parts.
        /// </summary>
        public async Task UpdateCompanyCardGen1FromScanDataEvents(CompanyCard entity, ScanData scanData, SqlConnection connection, SqlTransaction transaction = null)
        {
            // Leaves the method early unless the label still equals the card id or the number is
            // empty, so cards that already have their details are not queried.
            if (!entity.Label.Equals(entity.CompanyCardId) && !string.IsNullOrEmpty(entity.Number)) return;

            foreach (Entities.Event ev in scanData.Events)
            {
                var sql = $@"SELECT evalue FROM t_events WHERE etype = @etype AND esubtype = @esubtype AND edatetime = @edatetime ";
                // The event source identification bytes are added as a hex binary literal:
                // BitConverter gives "0A-1B" for bytes 0x0A, 0x1B, and removing the dashes leaves
                // 0x0A1B.
                sql += $"AND eventsourceid = 0x{BitConverter.ToString(ev.EventsourceIdentity.Identification).Replace("-", "")}";
                using var sqlc = new SqlCommand(sql, connection, transaction);
                sqlc.CommandTimeout = 60;
                sqlc.Parameters.Add("@etype", SqlDbType.SmallInt).Value = EventTypes.CompanyCardInsertion;
                sqlc.Parameters.Add("@esubtype", SqlDbType.SmallInt).Value = ev.EventSubType;
                sqlc.Parameters.Add("@edatetime", SqlDbType.DateTime).Value = ev.DateTime;

                // ExecuteScalarAsync returns the first column of the first row, or null when no
                // event matches, and in that case the next event is tried.
                var eValue = (string)(await sqlc.ExecuteScalarAsync());
                if (eValue is null)
                {
                    continue;
                } 

                // The value is split on both commas and semicolons. For "N1,X,Foo", index 0 is
                // "N1" and index 2 is "Foo", so the label becomes "Foo N1", the name "Foo" and the
                // number "N1".
                string[] cardInfo = eValue.Split(',', ';');
                if (cardInfo.Length >= 3)
                {
                    entity.Label = $"{cardInfo[2]} {cardInfo[0].Trim()}";
                    entity.Name = cardInfo[2];
                    entity.Number = cardInfo[0];
                    // The change is saved with the full UpdateAsync, so every other column is
                    // rewritten from the entity as it is.
                    await UpdateAsync(entity, connection, transaction);
                    break;
                }
            }
        }

        /// <summary>
        /// Rewrites every column except ix_identification, which only selects the row. It returns 0
        /// when no row has that id.
        /// </summary>
        public async Task<int> UpdateAsync(CompanyCard entity, SqlConnection connection, SqlTransaction transaction)
        {
            var sql = $@"
                UPDATE {TableName} SET
                    label = @label
                    ,name = @name
                    ,number = @number
                    ,groupid = @groupid
                    ,is_activ = @is_activ
                    ,generation = @generation
                    ,expiration_date = @expiration_date

                    ,validity_begin      = @validity_begin
                    ,issue_date          = @issue_date
                    ,issuing_authority_name = @issuing_authority_name
                    ,last_changed_by = @last_changed_by
                    ,last_changed_on = @last_changed_on
                WHERE ix_identification = @ix_identification
            ";
            using var sqlc = new SqlCommand(sql, connection, transaction);
            AddValues(entity, sqlc);
            sqlc.CommandTimeout = 60;
            return await sqlc.ExecuteNonQueryAsync();
        }

        /// <summary>
        /// adds extra columns for company card ALL
        /// </summary>
        public static void TableUpdate2(SqlCommand command)
        {
            var sql = @"
                IF NOT EXISTS
                (
                    SELECT 1 FROM sys.columns
                    WHERE [Name] = N'expiration_date' AND [object_id] = Object_ID('t_company_cards')
                )
                BEGIN
                    ALTER TABLE t_company_cards ADD expiration_date datetime NULL 
                END

                IF NOT EXISTS
                (
                    SELECT 1 FROM sys.columns
                    WHERE [Name] = N'validity_begin' AND [object_id] = Object_ID('t_company_cards')
                )
                BEGIN
                    ALTER TABLE t_company_cards ADD validity_begin datetime NULL 
                END

                IF NOT EXISTS
                (
                    SELECT 1 FROM sys.columns
                    WHERE [Name] = N'issue_date' AND [object_id] = Object_ID('t_company_cards')
                )
                BEGIN
                    ALTER TABLE t_company_cards ADD issue_date datetime NULL 
                END

                IF NOT EXISTS
                (
                    SELECT 1 FROM sys.columns
                    WHERE [Name] = N'issuing_authority_name' AND [object_id] = Object_ID('t_company_cards')
                )
                BEGIN
                    ALTER TABLE t_company_cards ADD issuing_authority_name nvarchar(200) NULL 
                END
            ";
            command.CommandText = sql;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds the Generation column as NOT NULL with default 1, so existing rows read back as
        /// generation value 1 through the byte cast in Create.
        /// </summary>
        public static void AddGenerationColumn(SqlCommand command)
        {
            var sql = @"
                IF NOT EXISTS
                (
                    SELECT 1 FROM sys.columns
                    WHERE [Name] = N'Generation' AND [object_id] = Object_ID('t_company_cards')
                )
                BEGIN
                    ALTER TABLE t_company_cards ADD Generation tinyint NOT NULL DEFAULT 1 
                END
            ";

            command.CommandText = sql;
            command.ExecuteNonQuery();
        }
    }
}
