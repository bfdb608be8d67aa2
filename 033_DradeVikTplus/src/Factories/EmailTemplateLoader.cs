/*
 * Reads, inserts and updates e-mail templates in t_email_templates, and can create that table. Get
 * builds a fixed WHERE clause and passes it with typed parameters to Retrieve, which reads every
 * matching row through Create into a list. Save chooses an INSERT or an UPDATE by the entity's Id
 * and fills its parameters through AddValues. A missing report type, report number or user id is
 * sent as DBNull. CreateTable runs on a command the caller supplies, so the caller chooses its
 * connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Entities;
using GaltaFen.DataContract.Report.Enums;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// The e-mail templates of t_email_templates, one per language, report and user (a null report or user matches
    /// only a template stored without one). Each public method opens its own connection.
    /// </summary>
    public class EmailTemplateLoader
    {
        private readonly string _connectionString;

        public EmailTemplateLoader(string connectionString)
        {
            _connectionString = connectionString;
        }

        public IEnumerable<EmailTemplate> Get(string languageCode, ReportType? reportType, int? reportNumber, long? userId)
        {
            // SQL equality never matches NULL, so each nullable column also accepts the case where
            // both the column and the parameter are NULL. For example, reportType null with
            // reportNumber 3 matches only rows whose ReportType is NULL and whose ReportNumber is
            // 3. A template with a ReportType set is not returned as a fallback.
            string condition = @"
WHERE LanguageCode = @LanguageCode
    AND (ReportType = @ReportType OR (ReportType IS NULL AND @ReportType IS NULL))
    AND (ReportNumber = @ReportNumber OR (ReportNumber IS NULL AND @ReportNumber IS NULL))
    AND (UserId = @UserId OR (UserId IS NULL AND @UserId IS NULL))";

            using (SqlConnectionWrapper uow = new SqlConnectionWrapper(_connectionString))
            {
                // Retrieve reads all rows into a list before returning, so the result stays usable
                // after the wrapper closes the connection at the end of this block.
                return Retrieve(uow.Connection, condition,
                    new SqlParameter("@LanguageCode", SqlDbType.NVarChar, 10) { Value = languageCode },
                    new SqlParameter("@ReportType", SqlDbType.Int) { Value = (object)(int?)reportType ?? DBNull.Value },
                    new SqlParameter("@ReportNumber", SqlDbType.Int) { Value = (object)reportNumber ?? DBNull.Value },
                    new SqlParameter("@UserId", SqlDbType.BigInt) { Value = (object)userId ?? DBNull.Value });
            }
        }

        /// <summary>
        /// An Id of zero or less inserts the template and sets its Id; any other Id updates that row.
        /// </summary>
        public bool Save(EmailTemplate entity)
        {
            // A zero or negative Id marks a new template; for example, a freshly built entity with
            // Id 0 is inserted.
            bool isInsert = entity.Id <= 0;
            // The update changes only the text fields and the compression flag. LanguageCode,
            // ReportType, ReportNumber and UserId, the columns Get selects by, keep their stored
            // values.
            string query = isInsert
                ? @"
INSERT INTO t_email_templates (
     LanguageCode
    ,ReportType
    ,ReportNumber
    ,UserId
    ,Subject
    ,Body
    ,Cc
    ,SummaryEmail
    ,IsAttachmentCompressed
) OUTPUT INSERTED.Id
VALUES (
     @LanguageCode
    ,@ReportType
    ,@ReportNumber
    ,@UserId
    ,@Subject
    ,@Body
    ,@Cc
    ,@SummaryEmail
    ,@IsAttachmentCompressed
);"
                : @"
UPDATE t_email_templates
SET
     Subject = @Subject
    ,Body = @Body
    ,Cc = @Cc
    ,SummaryEmail = @SummaryEmail
    ,IsAttachmentCompressed = @IsAttachmentCompressed
WHERE Id = @Id;";

            using (SqlConnectionWrapper uow = new SqlConnectionWrapper(_connectionString))
            using (SqlCommand command = new SqlCommand(query, uow.Connection) { CommandTimeout = 300 })
            {
                // AddValues supplies every parameter, including @Id for the insert and the key
                // columns for the update; each statement uses only the ones it names.
                AddValues(entity, command);
                if (!isInsert)
                {
                    return command.ExecuteNonQuery() > 0;
                }
                // ExecuteScalar returns the identity from OUTPUT INSERTED.Id. The identity starts
                // at 1, so any inserted row gives a positive Id and a result of true.
                entity.Id = Convert.ToInt64(command.ExecuteScalar());
                return entity.Id > 0;
            }
        }

        /// <summary>
        /// condition is appended directly after the table name, so it must start with whitespace
        /// and WHERE, as Get's does, and parameters must match its placeholders.
        /// </summary>
        private IEnumerable<EmailTemplate> Retrieve(SqlConnection conn, string condition, params SqlParameter[] parameters)
        {
            string query = @"
SELECT
     Id
    ,LanguageCode
    ,ReportType
    ,ReportNumber
    ,UserId
    ,Subject
    ,Body
    ,Cc
    ,SummaryEmail
    ,IsAttachmentCompressed
FROM
    t_email_templates" + condition + ";";

            List<EmailTemplate> list = new List<EmailTemplate>();
            using (SqlCommand command = new SqlCommand(query, conn) { CommandTimeout = 60 })
            {
                command.Parameters.AddRange(parameters);
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(Create(reader));
                    }
                }
            }

            return list;
        }

        private EmailTemplate Create(SqlDataReader reader)
        {
            // Id, LanguageCode and IsAttachmentCompressed are read directly because the table
            // declares them NOT NULL. Every other column is checked with IsDBNull and becomes null
            // when it holds no value.
            return new EmailTemplate
            {
                Id = reader.GetFieldValue<long>("Id"),
                LanguageCode = reader.GetFieldValue<string>("LanguageCode"),
                ReportType = reader.IsDBNull(reader.GetOrdinal("ReportType")) ? null : (ReportType)reader.GetFieldValue<int>("ReportType"),
                ReportNumber = reader.IsDBNull(reader.GetOrdinal("ReportNumber")) ? null : reader.GetFieldValue<int>("ReportNumber"),
                UserId = reader.IsDBNull(reader.GetOrdinal("UserId")) ? null : reader.GetFieldValue<long>("UserId"),
                Subject = reader.IsDBNull(reader.GetOrdinal("Subject")) ? null : reader.GetFieldValue<string>("Subject"),
                Body = reader.IsDBNull(reader.GetOrdinal("Body")) ? null : reader.GetFieldValue<string>("Body"),
                Cc = reader.IsDBNull(reader.GetOrdinal("Cc")) ? null : reader.GetFieldValue<string>("Cc"),
                SummaryEmail = reader.IsDBNull(reader.GetOrdinal("SummaryEmail")) ? null : reader.GetFieldValue<string>("SummaryEmail"),
                IsAttachmentCompressed = reader.GetFieldValue<bool>("IsAttachmentCompressed"),
            };
        }

        private void AddValues(EmailTemplate entity, SqlCommand command)
        {
            command.Parameters.Add(new SqlParameter("@Id", SqlDbType.BigInt)).Value = entity.Id;
            command.Parameters.Add(new SqlParameter("@LanguageCode", SqlDbType.NVarChar, 10)).Value = entity.LanguageCode;
            // The enum is cast to int? first, so a missing report type becomes DBNull and a set
            // one is sent as its integer value.
            command.Parameters.Add(new SqlParameter("@ReportType", SqlDbType.Int)).Value = (object)(int?)entity.ReportType ?? DBNull.Value;
            command.Parameters.Add(new SqlParameter("@ReportNumber", SqlDbType.Int)).Value = (object)entity.ReportNumber ?? DBNull.Value;
            command.Parameters.Add(new SqlParameter("@UserId", SqlDbType.BigInt)).Value = (object)entity.UserId ?? DBNull.Value;
            command.Parameters.Add(new SqlParameter("@Subject", SqlDbType.NVarChar)).Value = (object)entity.Subject ?? DBNull.Value;
            command.Parameters.Add(new SqlParameter("@Body", SqlDbType.NVarChar)).Value = (object)entity.Body ?? DBNull.Value;
            command.Parameters.Add(new SqlParameter("@Cc", SqlDbType.NVarChar)).Value = (object)entity.Cc ?? DBNull.Value;
            command.Parameters.Add(new SqlParameter("@SummaryEmail", SqlDbType.NVarChar)).Value = (object)entity.SummaryEmail ?? DBNull.Value;
            command.Parameters.Add(new SqlParameter("@IsAttachmentCompressed", SqlDbType.Bit)).Value = entity.IsAttachmentCompressed;
        }

        /// <summary>
        /// Created by the database creator (012) and by the upgrader's step 4.0.90 (013); only when it does not exist yet.
        /// </summary>
        public static void CreateTable(SqlCommand command)
        {
            // The existence test on sysobjects makes the call a no-op once the table exists, so it
            // can run any number of times. The Id identity starts at 1, which lets Save treat a
            // positive returned Id as a successful insert.
            command.CommandText = @"
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_email_templates]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
BEGIN
	CREATE TABLE [t_email_templates](
		[Id] [bigint] IDENTITY(1,1) NOT NULL,
		[LanguageCode] [nvarchar](10) NOT NULL,
		[ReportType] [int] NULL,
		[ReportNumber] [int] NULL,
		[UserId] [bigint] NULL,
		[Subject] [nvarchar](max) NULL,
		[Body] [nvarchar](max) NULL,
		[Cc] [nvarchar](max) NULL,
		[SummaryEmail] [nvarchar](max) NULL,
		[IsAttachmentCompressed] [bit] NOT NULL,
		CONSTRAINT [PK_t_email_templates] PRIMARY KEY CLUSTERED ([Id])
	)
END;
";
            // Only CommandText is set here; the command's connection, transaction and timeout stay
            // as the caller set them.
            command.ExecuteNonQuery();
        }
    }
}
