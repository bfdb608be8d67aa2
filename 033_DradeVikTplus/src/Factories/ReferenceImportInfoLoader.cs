/*
 * Stores and reads import records in the t_references_import_info table, joined to t_users so that
 * each record read back carries the user's email. Every public call opens its own
 * SqlConnectionWrapper from the stored connection string. Get builds a WHERE clause and hands it
 * to Retrieve, which maps each row through Create. Save runs the private INSERT and then commits
 * or rolls back depending on whether an identity came back. CreateTable is static and runs on a
 * command the caller supplies, and the table must exist before Get or Save can succeed.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using GaltaFen.DataContract.Import;
using GaltaFen.DataContract.Import.Enums;

namespace DradeVik.Tplus.Factories
{
    public class ReferenceImportInfoLoader
    {
        private readonly string _connectionString;

        public ReferenceImportInfoLoader(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Returns records whose source and type are in the given lists, whose CreatedUtc lies in
        /// the range and, unless showAllUsers is true, whose UserId matches. Each list needs at
        /// least one entry, since an empty list leaves an empty IN () in the SQL.
        /// </summary>
        public IEnumerable<ReferenceImportInfo> Get(List<ImportSource> importSources, List<InfoType> infoTypes, System.DateTime startDate, System.DateTime endDate, bool showAllUsers, long userId)
        {
            // The enum lists are written into the SQL as their integer values, for example two
            // sources with values 1 and 3 give "ImportSource in (1,3)", while the dates and user
            // go in as parameters. BETWEEN includes both ends of the range. When @showAllUsers is
            // 1 the OR is always true, so @userId has no effect.
            string condition = $@"
WHERE 
    ImportSource in ({string.Join(",", importSources.Select(x => (int)x))})
    AND InfoType in ({string.Join(",", infoTypes.Select(x => (int)x))})
    AND CreatedUtc BETWEEN @startDate AND @endDate
    AND (@showAllUsers = 1 OR UserId = @userId)";

            // Retrieve fills a complete List before returning, so the records can still be read
            // after the wrapper is disposed at the end of this block.
            using (SqlConnectionWrapper uow = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
            {
                return Retrieve(uow.Connection, uow.Transaction, condition, new SqlParameter("@startDate", SqlDbType.DateTime) { Value = startDate }, new SqlParameter("@endDate", SqlDbType.DateTime) { Value = endDate }, new SqlParameter("@showAllUsers", SqlDbType.Bit) { Value = showAllUsers }, new SqlParameter("@userId", SqlDbType.BigInt) { Value = userId });
            }
        }

        /// <summary>
        /// The entity's Id is overwritten with the new identity; the transaction is committed only
        /// when that Id is positive and is rolled back otherwise.
        /// </summary>
        public bool Save(ReferenceImportInfo entity)
        {
            using (SqlConnectionWrapper uow = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            {
                if (Save(entity, uow.Connection, uow.Transaction))
                {
                    uow.CommitAndClose();
                    return true;
                }
                else
                {
                    uow.Transaction.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// The caller's condition text is appended directly after the FROM and JOIN, so it has to
        /// start with WHERE or be empty. Because of the INNER JOIN, a record whose UserId has no
        /// matching ix_user is not returned.
        /// </summary>
        private IEnumerable<ReferenceImportInfo> Retrieve(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            string commandText = $@"
SELECT
     rii.Id
    ,rii.ReferenceId
    ,rii.CreatedUtc
    ,u.email
    ,rii.ImportSource
    ,rii.InfoType
    ,rii.FileName
    ,rii.Info
FROM
    t_references_import_info AS rii
	INNER JOIN [t_users] as u
		on rii.UserId = u.ix_user
{condition};";

            List<ReferenceImportInfo> results = new List<ReferenceImportInfo>();
            using (SqlCommand command = new SqlCommand(commandText, conn, tran))
            {
                // Allows the query 60 seconds before the command times out.
                command.CommandTimeout = 60;

                command.Parameters.AddRange(parameters);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        results.Add(Create(reader));
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Column names are built from the property names with the prefix in front; email is read
        /// without the prefix. Surrounding double quotes are stripped from FileName, so a stored
        /// value of "a.csv" in quotes comes back as a.csv.
        /// </summary>
        private ReferenceImportInfo Create(SqlDataReader reader, string columnNamePrefix = "")
        {
            ReferenceImportInfo result = new ReferenceImportInfo
            {
                Id = reader.GetFieldValue<long>($"{columnNamePrefix}{nameof(ReferenceImportInfo.Id)}"),
                ReferenceId = reader.GetFieldValue<long>($"{columnNamePrefix}{nameof(ReferenceImportInfo.ReferenceId)}"),
                CreatedUtc = reader.GetFieldValue<System.DateTime>($"{columnNamePrefix}{nameof(ReferenceImportInfo.CreatedUtc)}"),
                UserEmail = reader.GetFieldValue<string>("email"),
                ImportSource = (ImportSource)reader.GetFieldValue<int>($"{columnNamePrefix}{nameof(ReferenceImportInfo.ImportSource)}"),
                InfoType = (InfoType)reader.GetFieldValue<int>($"{columnNamePrefix}{nameof(ReferenceImportInfo.InfoType)}"),
                FileName = reader.GetFieldValue<string>($"{columnNamePrefix}{nameof(ReferenceImportInfo.FileName)}").Trim('"'),
                Info = reader.GetFieldValue<string>($"{columnNamePrefix}{nameof(ReferenceImportInfo.Info)}")
            };
            return result;
        }

        /// <summary>
        /// OUTPUT INSERTED.Id returns the new identity as a one-row result. The identity starts at
        /// 1, so a positive Id marks a successful insert.
        /// </summary>
        private bool Save(ReferenceImportInfo entity, SqlConnection conn, SqlTransaction tran)
        {
            string commandText = @"
INSERT INTO t_references_import_info (
     ReferenceId
    ,CreatedUtc
    ,UserId
    ,ImportSource
    ,InfoType
    ,FileName
    ,Info
) OUTPUT INSERTED.Id
VALUES (
     @ReferenceId
    ,@CreatedUtc
    ,@UserId
    ,@ImportSource
    ,@InfoType
    ,@FileName
    ,@Info
);";

            bool result;
            using (SqlCommand command = new SqlCommand(commandText, conn, tran))
            {
                command.CommandTimeout = 300;

                AddValues(entity, command);
                // ExecuteScalar reads the first column of the first row, which is the Id produced
                // by the OUTPUT clause.
                entity.Id = System.Convert.ToInt64(command.ExecuteScalar());

                result = entity.Id > 0;
            }
            return result;
        }

        /// <summary>
        /// The enums are cast to int to match the int columns. UserId is written here, but Create
        /// never reads it back.
        /// </summary>
        private void AddValues(ReferenceImportInfo entity, SqlCommand command)
        {
            command.Parameters.Add(new SqlParameter("@ReferenceId", SqlDbType.BigInt)).Value = entity.ReferenceId;
            command.Parameters.Add(new SqlParameter("@CreatedUtc", SqlDbType.DateTime)).Value = entity.CreatedUtc;
            command.Parameters.Add(new SqlParameter("@UserId", SqlDbType.BigInt)).Value = entity.UserId;
            command.Parameters.Add(new SqlParameter("@ImportSource", SqlDbType.Int)).Value = (int)entity.ImportSource;
            command.Parameters.Add(new SqlParameter("@InfoType", SqlDbType.Int)).Value = (int)entity.InfoType;
            command.Parameters.Add(new SqlParameter("@FileName", SqlDbType.NVarChar)).Value = entity.FileName;
            command.Parameters.Add(new SqlParameter("@Info", SqlDbType.NVarChar)).Value = entity.Info;
        }

        /// <summary>
        /// The sysobjects check lets this run again and again without error, because the table is
        /// created only if no user table with that name exists yet. The command's CommandText is
        /// replaced.
        /// </summary>
        public static void CreateTable(SqlCommand command)
        {
            string commandText = @"
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_references_import_info]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
BEGIN
	CREATE TABLE [t_references_import_info](
		[Id] [bigint] IDENTITY(1,1) NOT NULL,
		[ReferenceId] [bigint] NOT NULL,
		[CreatedUtc] [datetime] NOT NULL,
		[UserId] [bigint] NOT NULL,
		[ImportSource] [int] NOT NULL,
		[InfoType] [int] NOT NULL,
		[FileName] [nvarchar](200) NULL,
		[Info] [nvarchar](4000) NULL
	 CONSTRAINT [pk_t_references_import_info] PRIMARY KEY CLUSTERED ( [Id] ASC ) ) ON [PRIMARY]
	;
END;
";
            command.CommandText = commandText;
            command.ExecuteNonQuery();
        }
    }
}
