/*
 * Stores report job results in t_job_results and later updates single columns of an existing
 * result row. Each method builds a DataStoreService from the connection string, opens its own
 * connection with GetSqlConnection(60), runs one command and disposes it, so none of them joins an
 * outer transaction. SaveIntoResultJobTable inserts or updates by id and returns that id. The
 * other methods key on the Guid's text form and return true without checking the affected row
 * count.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Data;
using GaltaFen.DataContract.Job.Enums;
using GaltaFen.DataContract.Report.Enums;
using GaltaFen.DataContract.Utils;

using static GaltaFen.DataContract.Utils.EnumUtils;

namespace DradeVik.Tplus.Factories
{
    public class JobResultSet
    {
        /// <summary>
        /// Returns null without touching the database when both payloads are null. Otherwise it
        /// returns the id used, either the caller's or a newly generated one.
        /// </summary>
        public static string SaveIntoResultJobTable(
            ref byte[] file,
            string guid,
            string comment,
            int reportId,
            string connectionString, 
            byte[] adHocJobObject = null, 
            long? userId = null,
            Guid? customerDatabaseId = null, 
            short? originSource = null,
            ReportOutputType reportOutputType = ReportOutputType.Undefined,
            long? groupId = null)
        {
            //if no report data return null
            if (file == null && adHocJobObject == null)
            {
                return null;
            }

            //if null id, generate a new one
            if (string.IsNullOrWhiteSpace(guid))
            {
                // Guid.ToString() gives the 36-character hyphenated form, which the Update methods
                // also use when matching by id.
                guid = Guid.NewGuid().ToString();
            }

            //if no comment provided, use default
            if (string.IsNullOrWhiteSpace(comment))
            {
                comment = (ActionResultStatus.Generated).GetDescription();
            }

            // A new id inserts every column. An existing id changes only comment, reportid,
            // result_object and GroupId, so creation date, ad-hoc job, user, customer database,
            // origin and output type keep their first values.
            string query = @"
IF NOT EXISTS(SELECT 1 FROM [t_job_results] WHERE [Id] = @id)
BEGIN
	INSERT INTO [t_job_results] 
		([id],[creation_date],[comment],[result_object],[reportid],[adhocjob_object],[ix_user],[CustomerDatabaseId],[OriginSource],[OutputType], [GroupId])
	VALUES
		(@id, @date, @comment, @object, @reportid, @adhocjob_object, @ix_user, @CustomerDatabaseId, @OriginSource, @OutputType, @groupId)
END
ELSE
BEGIN
	UPDATE [t_job_results]
	SET
        [comment] = @comment,
        [reportid] = @reportid,
        [result_object] = @object,
        [GroupId] = @groupId
	WHERE [Id] = @id
END;";

            DataStoreService dataStoreService = new DataStoreService(connectionString, true);
            using (SqlConnection conn = dataStoreService.GetSqlConnection(60))
            {
                using (SqlCommand sComm = new SqlCommand(query, conn))
                {
                    // Both varchar sizes are taken from the actual string lengths, so the
                    // parameters never truncate.
                    sComm.Parameters.Add("@id", SqlDbType.VarChar, guid.Length).Value = guid;
                    sComm.Parameters.Add("@object", SqlDbType.VarBinary, int.MaxValue).Value = (object)file ?? DBNull.Value;
                    // The creation date is stored in UTC; UpdateCreationDate later writes whatever
                    // value it is given unchanged.
                    sComm.Parameters.Add("@date", SqlDbType.DateTime).Value = DateTime.Now.ToUniversalTime();
                    sComm.Parameters.Add("@comment", SqlDbType.VarChar, comment.Length).Value = comment;
                    sComm.Parameters.Add("@reportid", SqlDbType.Int).Value = reportId;
                    sComm.Parameters.Add("@adhocjob_object", SqlDbType.VarBinary, int.MaxValue).Value = (object)adHocJobObject ?? DBNull.Value;
                    // Each optional value becomes DBNull when absent so the column is stored as
                    // NULL.
                    sComm.Parameters.Add("@ix_user", SqlDbType.Int).Value = userId != null ? userId.Value : DBNull.Value;
                    sComm.Parameters.Add("@CustomerDatabaseId", SqlDbType.UniqueIdentifier).Value = customerDatabaseId != null ? customerDatabaseId.Value : DBNull.Value;
                    sComm.Parameters.Add("@OriginSource", SqlDbType.SmallInt).Value = originSource != null ? originSource.Value : DBNull.Value;
                    // The enum's numeric value is stored, Undefined unless the caller passes
                    // another.
                    sComm.Parameters.Add("@OutputType", SqlDbType.Int).Value = (int)reportOutputType;
                    sComm.Parameters.Add("@groupId", SqlDbType.Int).Value = (object)groupId ?? DBNull.Value;


                    sComm.ExecuteNonQuery();
                }
            }

            return guid;
        }

        /// <summary>
        /// Matches the row by the Guid's default string form; a row stored with differently
        /// formatted id text would not match. Returns true even when no row changed.
        /// </summary>
        public static bool UpdateCreationDate(string connectionString, Guid id, DateTime creationDate)
        {
            DataStoreService dataStoreService = new DataStoreService(connectionString, true);
            using (SqlConnection conn = dataStoreService.GetSqlConnection(60))
            {
                using (SqlCommand sComm = new SqlCommand(@"
UPDATE [t_job_results]
SET
    [creation_date] = @date
WHERE [Id] = @id;", conn))
                {
                    sComm.Parameters.Add("@id", SqlDbType.VarChar, id.ToString().Length).Value = id.ToString();
                    sComm.Parameters.Add("@date", SqlDbType.DateTime).Value = creationDate;

                    sComm.ExecuteNonQuery();
                }
            }

            return true;
        }

        /// <summary>
        /// Update the ExportDate of a job only if it does not have any value (i.e. it has not been already exported)
        /// </summary>
        public static bool UpdateExportDate(string connectionString, Guid id, DateTime exportDate)
        {
            DataStoreService dataStoreService = new DataStoreService(connectionString, true);
            using (SqlConnection conn = dataStoreService.GetSqlConnection(60))
            {
                // COALESCE keeps an existing ExportDate, so only the first export is recorded and
                // later calls leave it as is.
                using (SqlCommand sComm = new SqlCommand(@"
UPDATE [t_job_results]
SET
    [ExportDate] = COALESCE(ExportDate, @date)
WHERE [Id] = @id;", conn))
                {
                    sComm.Parameters.Add("@id", SqlDbType.VarChar, id.ToString().Length).Value = id.ToString();
                    sComm.Parameters.Add("@date", SqlDbType.DateTime).Value = exportDate;

                    sComm.ExecuteNonQuery();
                }
            }

            return true;
        }
        
        /// <summary>
        /// Update summary info and summary read flag
        /// </summary>
        public static bool UpdateSummaryInfo(string connectionString, Guid id, string summaryInfo, bool summaryRead)
        {
            DataStoreService dataStoreService = new DataStoreService(connectionString, true);
            using (SqlConnection conn = dataStoreService.GetSqlConnection(60))
            {
                using (SqlCommand sComm = new SqlCommand(@"
UPDATE [t_job_results]
SET
    [SummaryInfo] = @summaryInfo,
    [SummaryRead] = @summaryRead
WHERE [Id] = @id;", conn))
                {
                    sComm.Parameters.Add("@id", SqlDbType.VarChar, id.ToString().Length).Value = id.ToString();
                    // No size is given, so the parameter size is taken from the value's length.
                    sComm.Parameters.Add("@summaryInfo", SqlDbType.NVarChar).Value = summaryInfo;
                    sComm.Parameters.Add("@summaryRead", SqlDbType.Bit).Value = summaryRead;

                    sComm.ExecuteNonQuery();
                }
            }

            return true;
        }

        /// <summary>
        /// Update summary read flag
        /// </summary>
        public static bool UpdateSummaryRead(string connectionString, Guid id, bool summaryRead)
        {
            DataStoreService dataStoreService = new DataStoreService(connectionString, true);
            using (SqlConnection conn = dataStoreService.GetSqlConnection(60))
            {
                // Only the read flag changes; SummaryInfo keeps its value.
                using (SqlCommand sComm = new SqlCommand(@"
UPDATE [t_job_results]
SET
    [SummaryRead] = @summaryRead
WHERE [Id] = @id;", conn))
                {
                    sComm.Parameters.Add("@id", SqlDbType.VarChar, id.ToString().Length).Value = id.ToString();
                    sComm.Parameters.Add("@summaryRead", SqlDbType.Bit).Value = summaryRead;

                    sComm.ExecuteNonQuery();
                }
            }

            return true;
        }
    }
}
