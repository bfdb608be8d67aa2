/*
 * Writes, reads, deletes and counts entries in the t_service_log table. Each public method opens
 * its own SqlConnectionWrapper from the stored connection string. Get builds a WHERE clause that
 * Retrieve runs, and Retrieve maps each row through Create. Save inserts through the private
 * overload and commits on a positive identity. GetLatestReportDate and GetJobHourCount both look
 * only at rows with ServiceType 1 whose Info contains the text Report, and GetJobHourCount also
 * converts its per-hour counts from UTC hours to local hours. CreateTable creates the table when
 * it is missing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Enums;
using GaltaFen.DataContract.Job;

namespace DradeVik.Tplus.Factories
{
    public class ServiceLogLoader
    {
        private readonly string _connectionString;

        public ServiceLogLoader(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Filters on every list and on the inclusive CreatedUtc range; each list needs at least
        /// one entry to avoid an empty IN list.
        /// </summary>
        public IEnumerable<ServiceLog> Get(List<System.Guid> customerDatabaseIds, List<ServiceType> serviceTypes, List<LogType> logTypes, DateTime startDate, DateTime endDate)
        {
            // Each Guid is written in quotes in the default hyphenated form, so two ids give
            // ('id1','id2'). The service and log types are written as integers, and only the dates
            // are passed as parameters.
            string condition = $@"
WHERE 
    CustomerDatabaseId in ('{string.Join("','", customerDatabaseIds.Select(x => x))}')
    AND ServiceType in ({string.Join(",", serviceTypes.Select(x => (int)x))})
    AND LogType in ({string.Join(",", logTypes.Select(x => (int)x))})
    AND CreatedUtc BETWEEN @startDate AND @endDate";

            using (SqlConnectionWrapper uow = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
            {
                return Retrieve(uow.Connection, uow.Transaction, condition, new SqlParameter("@startDate", SqlDbType.DateTime) { Value = startDate }, new SqlParameter("@endDate", SqlDbType.DateTime) { Value = endDate });
            }
        }

        /// <summary>
        /// BETWEEN deletes rows on both boundary instants as well.
        /// </summary>
        public bool Delete(DateTime startDate, DateTime endDate)
        {
            string commandText = "DELETE FROM t_service_log WHERE CreatedUtc BETWEEN @startDate AND @endDate;";
            using (SqlConnectionWrapper uow = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
            {
                using (SqlCommand command = new SqlCommand(commandText, uow.Connection, uow.Transaction))
                {
                    command.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime) { Value = startDate });
                    command.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime) { Value = endDate });
                    // Deleting zero rows still returns true, because the method returns false only
                    // if ExecuteNonQuery reports a negative count.
                    return command.ExecuteNonQuery() >= 0;
                }
            }
        }

        /// <summary>
        /// Removes every log row for one customer database and, as with the date-range Delete,
        /// returns true even when no rows match.
        /// </summary>
        public bool Delete(Guid customerDatabaseId)
        {
            string commandText = "DELETE FROM t_service_log WHERE CustomerDatabaseId = @customerDatabaseId;";
            using (SqlConnectionWrapper uow = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
            {
                using (SqlCommand command = new SqlCommand(commandText, uow.Connection, uow.Transaction))
                {
                    command.Parameters.Add(new SqlParameter("@customerDatabaseId", SqlDbType.UniqueIdentifier) { Value = customerDatabaseId });
                    return command.ExecuteNonQuery() >= 0;
                }
            }
        }

        /// <summary>
        /// A positive identity from the insert commits the transaction; any other value rolls it
        /// back and returns false.
        /// </summary>
        public bool Save(ServiceLog entity)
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
        /// Returns DateTime.MinValue when no row matches. The result is marked as UTC in both
        /// cases.
        /// </summary>
        public DateTime GetLatestReportDate()
        {
            DateTime latestReportDate = DateTime.MinValue;

            string commandText = @"
SELECT
	TOP(1) [CreatedUtc]
FROM 
	[t_service_log]
WHERE
	[ServiceType] = 1
	and CHARINDEX('Report', Info) > 0
ORDER BY
	[CreatedUtc] desc";

            using (SqlConnectionWrapper uow = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
            {
                using (SqlCommand command = new SqlCommand(commandText, uow.Connection, uow.Transaction))
                {
                    command.CommandTimeout = 60;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // TOP(1) with a descending order returns at most the newest row, so this
                        // loop runs no more than once.
                        while (reader.Read())
                        {
                            latestReportDate = reader.GetFieldValue<DateTime>("CreatedUtc");
                        }
                    }
                }
            }

            // The datetime column has no time zone, so the reader returns a value of Unspecified
            // kind, which is marked here as UTC without changing its value.
            latestReportDate = DateTime.SpecifyKind(latestReportDate, DateTimeKind.Utc);
            return latestReportDate;
        }

        /// <summary>
        /// Counts the matching rows for each hour of the day beginning at date, and returns the
        /// counts keyed by local hour.
        /// </summary>
        public IEnumerable<JobHourCount> GetJobHourCount(DateTime date)
        {
            List<JobHourCount> results = new List<JobHourCount>();
            DateTime startDate = date;
            // The range runs from the start value up to one second before the same time on the
            // next day, for example midnight to 23:59:59.
            DateTime endDate = date.AddDays(1).AddSeconds(-1);

            _ = DateTime.SpecifyKind(startDate, DateTimeKind.Local);
            _ = DateTime.SpecifyKind(endDate, DateTimeKind.Local);

            //Get data from t_service_log table
            string commandText = @"
SELECT 
	DATEPART(HOUR, [CreatedUtc]) as [Hour], 
    COUNT([ServiceType]) as [Count]
FROM 
(
	SELECT
		[CreatedUtc]
		,[ServiceType]
	FROM 
		[t_service_log]
	WHERE
        @startDate <= [CreatedUtc] AND [CreatedUtc] <= @endDate
		and [ServiceType] = 1
		and CHARINDEX('Report', Info) > 0
) as tV
GROUP BY
	CONVERT(VARCHAR(10), [CreatedUtc], 112), DATEPART(HOUR, [CreatedUtc])
ORDER BY
	CONVERT(VARCHAR(10), [CreatedUtc], 112), DATEPART(HOUR, [CreatedUtc])";

            using (SqlConnectionWrapper uow = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
            {
                // Retrieve Job Hour Count data
                using (SqlCommand command = new SqlCommand(commandText, uow.Connection, uow.Transaction))
                {
                    command.CommandTimeout = 60;

                    // ToUniversalTime leaves a Utc value as it is and treats Local or Unspecified
                    // values as local time, so the range is sent as UTC to match CreatedUtc.
                    command.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime) { Value = startDate.ToUniversalTime() });
                    command.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime) { Value = endDate.ToUniversalTime() });
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Adds the whole hours of the current local UTC offset to the UTC
                            // hour, ignoring any minutes in the offset. With an offset of +2, UTC
                            // hour 22 becomes 24, and with -5, UTC hour 1 becomes -4.
                            int hour = reader.GetFieldValue<int>("Hour") + TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).Hours;
                            // Wraps the hour back into 0 to 23, so 24 becomes 0 and -4 becomes 20.
                            // Because the SQL groups by day and hour, two rows can end up with the
                            // same local hour.
                            results.Add(new JobHourCount
                            {
                                Hour = hour > 23 ? hour - 24 : hour < 0 ? hour + 24 : hour,
                                Count = reader.GetFieldValue<int>("Count"),
                            });
                        }
                    }
                }
            }

            // Sorts by local hour. The returned sequence is sorted when it is enumerated, and rows
            // with the same hour keep the order they had in the list.
            IEnumerable<JobHourCount> ordered = results.OrderBy(x => x.Hour);
            return ordered;
        }

        /// <summary>
        /// The condition is appended after FROM t_service_log, and the full result is read into a
        /// list before returning.
        /// </summary>
        private IEnumerable<ServiceLog> Retrieve(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            string commandText = $@"
SELECT
     Id
    ,CustomerDatabaseId
    ,CreatedUtc
    ,ServiceType
    ,LogType
    ,Info
FROM
    t_service_log
{condition};";

            List<ServiceLog> results = new List<ServiceLog>();
            using (SqlCommand command = new SqlCommand(commandText, conn, tran))
            {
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
        /// ServiceType and LogType are read as short to match the smallint columns. A NULL Info
        /// arrives as DBNull, and the as cast turns it into null.
        /// </summary>
        private ServiceLog Create(SqlDataReader reader, string columnNamePrefix = "")
        {
            ServiceLog result = new ServiceLog()
            {
                Id = reader.GetFieldValue<long>($"{columnNamePrefix}{nameof(ServiceLog.Id)}")
                ,
                CustomerDatabaseId = reader.GetFieldValue<Guid>($"{columnNamePrefix}{nameof(ServiceLog.CustomerDatabaseId)}")
                ,
                CreatedUtc = reader.GetFieldValue<DateTime>($"{columnNamePrefix}{nameof(ServiceLog.CreatedUtc)}")
                ,
                ServiceType = (ServiceType)reader.GetFieldValue<short>($"{columnNamePrefix}{nameof(ServiceLog.ServiceType)}")
                ,
                LogType = (LogType)reader.GetFieldValue<short>($"{columnNamePrefix}{nameof(ServiceLog.LogType)}")
                ,
                Info = reader[$"{columnNamePrefix}{nameof(ServiceLog.Info)}"] as string
            };
            return result;
        }

        private bool Save(ServiceLog entity, SqlConnection conn, SqlTransaction tran)
        {
            string commandText = @"
INSERT INTO t_service_log (
    CustomerDatabaseId
    ,CreatedUtc
    ,ServiceType
    ,LogType
    ,Info
) OUTPUT INSERTED.Id
VALUES (
    @CustomerDatabaseId
    ,@CreatedUtc
    ,@ServiceType
    ,@LogType
    ,@Info
);";

            bool result;
            using (SqlCommand command = new SqlCommand(commandText, conn, tran))
            {
                command.CommandTimeout = 300;

                AddValues(entity, command);
                // The Id from OUTPUT INSERTED.Id is written back to the entity, and an identity
                // seeded at 1 makes any successful insert positive.
                entity.Id = Convert.ToInt64(command.ExecuteScalar());

                result = entity.Id > 0;
            }
            return result;
        }

        private void AddValues(ServiceLog entity, SqlCommand command)
        {
            command.Parameters.Add(new SqlParameter("@CustomerDatabaseId", SqlDbType.UniqueIdentifier)).Value = entity.CustomerDatabaseId;
            command.Parameters.Add(new SqlParameter("@CreatedUtc", SqlDbType.DateTime)).Value = entity.CreatedUtc;
            command.Parameters.Add(new SqlParameter("@ServiceType", SqlDbType.SmallInt)).Value = (short)entity.ServiceType;
            command.Parameters.Add(new SqlParameter("@LogType", SqlDbType.SmallInt)).Value = (short)entity.LogType;
            // A parameter whose Value is null counts as not supplied, so a null Info is sent as
            // DBNull to store SQL NULL.
            command.Parameters.Add(new SqlParameter("@Info", SqlDbType.NVarChar)).Value = (object)entity.Info ?? DBNull.Value;
        }

        /// <summary>
        /// Creates the table with an ntext Info column only when no user table of that name exists,
        /// which makes repeated calls harmless. The command's CommandText is replaced.
        /// </summary>
        public static void CreateTable(SqlCommand command)
        {
            string commandText = @"
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_service_log]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
BEGIN
	CREATE TABLE [t_service_log](
		[Id] [bigint] IDENTITY(1,1) NOT NULL,
	    [CustomerDatabaseId] [uniqueidentifier] NOT NULL,
		[CreatedUtc] [datetime] NOT NULL,
		[ServiceType] [smallint] NOT NULL,
		[LogType] [smallint] NOT NULL,
		[Info] [ntext] NULL
	 CONSTRAINT [pk_t_service_log] PRIMARY KEY CLUSTERED ( [Id] ASC ) ) ON [PRIMARY]
	;
END;
";
            command.CommandText = commandText;
            command.ExecuteNonQuery();
        }
    }
}
