/*
 * Reads, writes and maintains rows of the t_jobs_log table, which records when each job was
 * created, picked up and finished. Every public instance method opens its own SqlConnectionWrapper
 * from the stored connection string and disposes it before returning, so no connection is shared
 * between calls. A row is inserted by Save with empty pick and finish times; Picked and Finished
 * later stamp those times by Id, and Get and Delete select or remove rows by creation time. The
 * two static methods create the table and convert its date columns, running on a command the
 * caller supplies.
 */
using DradeVik.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using GaltaFen.DataContract.Job;
using Enums = GaltaFen.DataContract.Job.Enums;

namespace DradeVik.Tplus.Factories
{
    public class JobLogLoader
    {
        /// <summary>
        /// Read by every public instance method to open a fresh connection; set only in the
        /// constructor.
        /// </summary>
        private readonly string _connectionString;

        public JobLogLoader(string connectionString)
        {
            _connectionString = connectionString;
        }

        public IEnumerable<JobLog> Get(IEnumerable<Enums.JobType> jobTypes, DateTime startDate, DateTime endDate)
        {
            // Job types are written into the SQL as integers, so types 1 and 3 produce "ReportType
            // in (1,3)". jobTypes must not be empty, because an empty sequence renders as "IN ()".
            // BETWEEN includes both ends, so a row created exactly at endDate is returned.
            var whereConditionSql = $@"
WHERE 
    ReportType in ({string.Join(",", jobTypes.Select(x => (int) x))})
    AND CreatedUtc BETWEEN @startDate AND @endDate";

            using (var sqlConnectionWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
            {
                // The wrapper is disposed as soon as Retrieve returns, which is why Retrieve hands
                // back a fully read list rather than a lazy sequence.
                return Retrieve(sqlConnectionWrapper.Connection, sqlConnectionWrapper.Transaction, whereConditionSql,
                                new SqlParameter("@startDate", SqlDbType.DateTime) { Value = startDate },
                                new SqlParameter("@endDate", SqlDbType.DateTime) { Value = endDate });
            }
        }

        /// <summary>
        /// Removes rows whose CreatedUtc lies within the inclusive range and returns true only if
        /// at least one row was deleted.
        /// </summary>
        public bool Delete(DateTime startDate, DateTime endDate)
        {
            var sql = @"DELETE FROM t_jobs_log WHERE  CreatedUtc BETWEEN @startDate AND @endDate;";

            using (var sqlConnectionWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
                using (var command = new SqlCommand(sql, sqlConnectionWrapper.Connection, sqlConnectionWrapper.Transaction))
                {
                    command.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime) { Value = startDate });
                    command.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime) { Value = endDate });

                    return command.ExecuteNonQuery() > 0;
                }
        }

        /// <summary>
        /// Returns true or throws. The caller must supply the Id, because the table has no default
        /// for its primary key, and a repeated Id violates that key.
        /// </summary>
        public bool Save(JobLog entity)
        {
            using (var wrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
                return Save(entity, wrapper.Connection);
        }

        /// <summary>
        /// Stamps PickedUtc with the current UTC time. The affected row count is not checked, so it
        /// returns true even when no row has this Id.
        /// </summary>
        public bool Picked(Guid id)
        {
            using (var wrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
            {
                using (var command = new SqlCommand(@"
UPDATE [t_jobs_log]
SET [PickedUtc] = @date
WHERE [Id] = @id;", wrapper.Connection))
                {
                    // The Guid is sent as text whose length equals its string form, and SQL Server
                    // converts it to compare with the uniqueidentifier column.
                    command.Parameters.Add("@id", SqlDbType.VarChar, id.ToString().Length).Value = id.ToString();
                    command.Parameters.Add("@date", SqlDbType.DateTime).Value = DateTime.Now.ToUniversalTime();

                    command.ExecuteNonQuery();
                }
            }

            return true;
        }

        /// <summary>
        /// Same as Picked, but stamps FinishedUtc, and it also returns true without checking that a
        /// row matched.
        /// </summary>
        public bool Finished(Guid id)
        {
            using (var wrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
            {
                using (var command = new SqlCommand(@"
UPDATE [t_jobs_log]
SET [FinishedUtc] = @date
WHERE [Id] = @id;", wrapper.Connection))
                {
                    command.Parameters.Add("@id", SqlDbType.VarChar, id.ToString().Length).Value = id.ToString();
                    command.Parameters.Add("@date", SqlDbType.DateTime).Value = DateTime.Now.ToUniversalTime();

                    command.ExecuteNonQuery();
                }
            }

            return true;
        }

        #region Private Methods

        /// <summary>
        /// Appends the caller's WHERE text to a fixed column list. It reads every row through
        /// Create into a list before returning, because the caller's connection may close right
        /// after.
        /// </summary>
        private IEnumerable<JobLog> Retrieve(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            var sql = @"
SELECT
     Id
    ,ReportType
    ,CreatedUtc
    ,PickedUtc
    ,FinishedUtc
FROM
    t_jobs_log
" + condition + ";";
            var items = new List<JobLog>();
            using (var command = new SqlCommand(sql, conn, tran))
            {
                command.CommandTimeout = 60;

                command.Parameters.AddRange(parameters);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        items.Add(Create(reader));
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// The prefix is prepended to each column name; Retrieve leaves it empty.
        /// </summary>
        private JobLog Create(SqlDataReader reader, string columnNamePrefix = "")
        {
            JobLog entity = new JobLog
            {
                Id = reader.GetFieldValue<Guid>(columnNamePrefix + "Id"),
                ReportType = (Enums.JobType)reader.GetFieldValue<int>(columnNamePrefix + "ReportType"),
                CreatedUtc = reader.GetFieldValue<DateTime>(columnNamePrefix + "CreatedUtc"),
                PickedUtc = reader.GetFieldValue(columnNamePrefix + "PickedUtc", DateTime.MinValue),
                FinishedUtc = reader.GetFieldValue(columnNamePrefix + "FinishedUtc", DateTime.MinValue)
            };
            return entity;
        }

        /// <summary>
        /// Uses the caller's open connection, with no transaction, and writes the Id that the
        /// database reports back into the entity.
        /// </summary>
        private bool Save(JobLog entity, SqlConnection conn)
        {
            bool success;
            var sql = @"
INSERT INTO t_jobs_log (
     Id
    ,ReportType
    ,CreatedUtc
    ,PickedUtc
    ,FinishedUtc
) OUTPUT INSERTED.Id
VALUES (
     @Id
    ,@ReportType
    ,@CreatedUtc
    ,@PickedUtc
    ,@FinishedUtc
);";
            using (var command = new SqlCommand(sql, conn))
            {
                command.CommandTimeout = 300;

                AddValues(entity, command);

                // OUTPUT INSERTED.Id returns the stored Id as a single value, which is parsed back
                // into a Guid.
                entity.Id = Guid.Parse(command.ExecuteScalar().ToString());

                success = true;
            }
            return success;
        }

        /// <summary>
        /// Parameter names must match the placeholders in Save's INSERT text. The two time columns
        /// are always sent as NULL whatever the entity holds.
        /// </summary>
        private void AddValues(JobLog entity, SqlCommand command)
        {
            command.Parameters.Add(new SqlParameter("@Id", SqlDbType.VarChar, entity.Id.ToString().Length)).Value = entity.Id.ToString();
            command.Parameters.Add(new SqlParameter("@ReportType", SqlDbType.Int)).Value = (int)entity.ReportType;
            command.Parameters.Add(new SqlParameter("@CreatedUtc", SqlDbType.DateTime)).Value = entity.CreatedUtc;
            
            command.Parameters.Add(new SqlParameter("@PickedUtc", SqlDbType.DateTime)).Value = DBNull.Value;
            command.Parameters.Add(new SqlParameter("@FinishedUtc", SqlDbType.DateTime)).Value = DBNull.Value;
        }

        /// <summary>
        /// Runs on the caller's command, replacing its CommandText. The IF NOT EXISTS check means
        /// calling it again when the table is present changes nothing.
        /// </summary>
        public static void CreateTable(SqlCommand command)
        {
            var strSql = @"
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_jobs_log]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
BEGIN
	CREATE TABLE [t_jobs_log](
		[Id] [uniqueidentifier] NOT NULL,
	    [ReportType] [int] NULL,
		[CreatedUtc] [datetime] NULL,
		[PickedUtc] [datetime] NULL,
		[FinishedUtc] [datetime] NULL
	 CONSTRAINT [pk_t_jobs_log] PRIMARY KEY CLUSTERED ( [Id] ASC ) ) ON [PRIMARY]
	;
END;
";
            command.CommandText = strSql;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Converts each of the three date columns from datetimeoffset to datetime only when
        /// INFORMATION_SCHEMA reports that type, so running it again on converted columns has no
        /// effect. The caller's command text is overwritten.
        /// </summary>
        public static void ChangeDateTimeOffsetToDateTime(SqlCommand command)
        {
            var strSql = @"
IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 't_jobs_log' and COLUMN_NAME = 'CreatedUtc' and DATA_TYPE = 'datetimeoffset')
BEGIN
	ALTER TABLE t_jobs_log
		ALTER COLUMN CreatedUtc datetime
END
IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 't_jobs_log' and COLUMN_NAME = 'PickedUtc' and DATA_TYPE = 'datetimeoffset')
BEGIN
	ALTER TABLE t_jobs_log
		ALTER COLUMN PickedUtc datetime
	ALTER TABLE t_jobs_log
		ALTER COLUMN FinishedUtc datetime
END
IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 't_jobs_log' and COLUMN_NAME = 'FinishedUtc' and DATA_TYPE = 'datetimeoffset')
BEGIN
	ALTER TABLE t_jobs_log
		ALTER COLUMN FinishedUtc datetime
END
";
            command.CommandText = strSql;
            command.ExecuteNonQuery();
        }

        #endregion Private Methods
    }
}
