/*
 * Inserts request records into the t_statistic_jobplanner_requests table and provides static
 * schema steps for that table. Save opens its own SqlConnectionWrapper from the stored connection
 * string, binds the entity's values through AddValues and reports success when a row is inserted.
 * CreateTable creates the table when it is missing. CreateTableWithItemType changes an existing
 * table, so it has an effect only after the table exists.
 */
using System.Data;
using System.Data.SqlClient;
using GaltaFen.DataContract.Job;

namespace DradeVik.Tplus.Factories
{
    public class StatisticJobPlannerRequestLoader
    {
        private readonly string _connectionString;

        public StatisticJobPlannerRequestLoader(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Returns true when the insert affects at least one row. No identity is read back into the
        /// entity.
        /// </summary>
        public bool Save(StatisticJobPlannerRequest entity)
        {
            using (SqlConnectionWrapper uow = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
            {
                string commandText = @"
INSERT INTO t_statistic_jobplanner_requests (
     PartnerId
    ,CustomerId
    ,RequestUtc
    ,ItemType
    ,ItemName
    ,ItemIdentifier
    ,ReportCount
    ,ReportFileNames
)
VALUES (
     @PartnerId
    ,@CustomerId
    ,@RequestUtc
    ,@ItemType
    ,@ItemName
    ,@ItemIdentifier
    ,@ReportCount
    ,@ReportFileNames
);";

                // The command is given the wrapper's connection but none of its transactions, and
                // nothing is committed here.
                using (SqlCommand command = new SqlCommand(commandText, uow.Connection))
                {
                    command.CommandTimeout = 300;

                    AddValues(entity, command);
                    // An insert of a single row reports 1, which makes the result true.
                    return command.ExecuteNonQuery() > 0;
                }
            }
        }

        private void AddValues(StatisticJobPlannerRequest entity, SqlCommand command)
        {
            command.Parameters.Add(new SqlParameter("@PartnerId", SqlDbType.NVarChar)).Value = entity.PartnerId;
            command.Parameters.Add(new SqlParameter("@CustomerId", SqlDbType.NVarChar)).Value = entity.CustomerId;
            command.Parameters.Add(new SqlParameter("@RequestUtc", SqlDbType.DateTime)).Value = entity.RequestUtc;
            // ItemType is sent as an int, but the column is nvarchar(100), so SQL Server stores
            // the number as its text, for example 2 is stored as 2 in text form.
            command.Parameters.Add(new SqlParameter("@ItemType", SqlDbType.Int)).Value = (int)entity.ItemType;
            command.Parameters.Add(new SqlParameter("@ItemName", SqlDbType.NVarChar)).Value = entity.ItemName;
            command.Parameters.Add(new SqlParameter("@ItemIdentifier", SqlDbType.NVarChar)).Value = entity.ItemIdentifier;
            command.Parameters.Add(new SqlParameter("@ReportCount", SqlDbType.Int)).Value = entity.ReportCount;
            command.Parameters.Add(new SqlParameter("@ReportFileNames", SqlDbType.NVarChar)).Value = entity.ReportFileNames;
        }

        /// <summary>
        /// Builds the table only when no user table with that name exists. ItemName and
        /// ItemIdentifier start here at 100 and 50 characters.
        /// </summary>
        public static void CreateTable(SqlCommand command)
        {
            string commandText = @"
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_statistic_jobplanner_requests]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
BEGIN
    CREATE TABLE [t_statistic_jobplanner_requests](
	    [Id] [bigint] IDENTITY(1,1) NOT NULL,
	    [PartnerId] [nvarchar](50) NULL,
	    [CustomerId] [nvarchar](50) NOT NULL,
	    [RequestUtc] [datetime] NOT NULL,
	    [ItemType] [nvarchar](100) NOT NULL,
	    [ItemName] [nvarchar](100) NOT NULL,
	    [ItemIdentifier] [nvarchar](50) NOT NULL,
	    [ReportCount] [int] NOT NULL,
	    [ReportFileNames] [nvarchar](500) NOT NULL,
     CONSTRAINT [PK_t_statistic_jobplanner_requests] PRIMARY KEY CLUSTERED ([Id] ASC)
    ) ON [PRIMARY]
END;
";
            command.CommandText = commandText;
            command.ExecuteNonQuery();
        }

        public static void CreateTableWithItemType(SqlCommand command)
        {
            // COL_LENGTH returns bytes, and nvarchar uses two bytes per character, so 2*200 = 400
            // bytes means 200 characters. Either column whose size differs from that is altered to
            // nvarchar(200). Nothing happens when the table does not exist.
            string commandText = @"
IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N't_statistic_jobplanner_requests') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
BEGIN
	IF (COL_LENGTH('t_statistic_jobplanner_requests', 'ItemName') <> 2*200)
	BEGIN
		ALTER TABLE t_statistic_jobplanner_requests ALTER COLUMN ItemName nvarchar(200)
	END

	IF (COL_LENGTH('t_statistic_jobplanner_requests', 'ItemIdentifier') <> 2*200)
	BEGIN
		ALTER TABLE t_statistic_jobplanner_requests ALTER COLUMN ItemIdentifier nvarchar(200)
	END
END";

            command.CommandText = commandText;
            command.ExecuteNonQuery();
        }
    }
}
