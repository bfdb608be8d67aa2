/*
 * Stores telematic plans in t_telematic_plan and keeps the table's schema up to date. Plans can be
 * listed per customer database, counted per customer database, or picked out when they are due to
 * run. Due means enabled, not flagged as executing, and with no next run time or one already past.
 * Full saves, schedule updates, executing-flag updates and deletes each run in their own
 * ReadCommitted transaction, which commits only when the row change reports success. The column
 * that Retrieve reads as IsExecuting is not created by CreateTable. It comes from
 * TableAddIsExecutingColumn, so both must have run before any read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using GaltaFen.DataContract.Telematic;
using GaltaFen.DataContract.Telematic.Enums;

namespace DradeVik.Tplus.Factories
{
    public class TelematicPlanLoader
    {
        /// <summary>
        /// connectionString for the service
        /// </summary>
        private readonly string _connectionString;

        public TelematicPlanLoader(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Filters on the customer database id, so each call returns only that database's plans.
        /// </summary>
        public IEnumerable<TelematicPlan> GetAll(Guid customerDatabaseId)
        {
            var condition = "WHERE CustomerDatabaseId = @CustomerDatabaseId ";
            var param1 = new SqlParameter("@CustomerDatabaseId", SqlDbType.UniqueIdentifier) { Value = customerDatabaseId };

            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString))
                return Retrieve(connectionWrapper.Connection, connectionWrapper.Transaction, condition, param1);
        }

        /// <summary>
        /// Counts plans for each customer database id; a database with no plans gives no row at all
        /// rather than a zero count.
        /// </summary>
        public IEnumerable<TelematicPlanAmount> GetTelematicPlanAmounts()
        {
            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString))
            {
                var stmt = @"
SELECT
     COUNT(Id) AS [Amount]
    ,CustomerDatabaseId
FROM
    t_telematic_plan
GROUP BY
    CustomerDatabaseId
;";

                var result = new List<TelematicPlanAmount>();

                using (var command = new SqlCommand(stmt, connectionWrapper.Connection, connectionWrapper.Transaction))
                {
                    command.CommandTimeout = 60;

                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                            result.Add(new TelematicPlanAmount()
                            {
                                Amount = reader.GetFieldValue<int>("Amount")
                                , CustomerDatabaseId = reader.GetFieldValue<Guid>("CustomerDatabaseId")
                            });
                }
                return result;
            }
        }

        /// <summary>
        /// A plan is returned when it is enabled, not flagged as executing, and its NextExecution
        /// is NULL or earlier than the local DateTime.Now. A newly inserted plan has a NULL
        /// NextExecution and an IsExecuting value of 0, so it qualifies right away. Setting
        /// IsExecuting to true through SetIsExecuting keeps the plan out of this result until the
        /// flag is cleared again.
        /// </summary>
        public IEnumerable<TelematicPlan> GetToExecute()
        {
            var condition = "WHERE IsEnabled= 1 AND IsExecuting = 0 AND (NextExecution IS NULL OR NextExecution < @Now)";
            var param1 = new SqlParameter("@Now", SqlDbType.DateTime) { Value = DateTime.Now };

            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString))
                return Retrieve(connectionWrapper.Connection, connectionWrapper.Transaction, condition, param1);
        }

        public TelematicPlan GetById(long id)
        {
            // Zero or a negative id returns a new, empty TelematicPlan; a positive id with no
            // matching row returns null.
            if (!(id > 0))
                return new TelematicPlan();

            var condition = "WHERE Id = @Id ";
            var param1 = new SqlParameter("@Id", SqlDbType.BigInt) { Value = id };

            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString))
                return Retrieve(connectionWrapper.Connection, connectionWrapper.Transaction, condition, param1).FirstOrDefault();
        }

        /// <summary>
        /// Runs the full insert or update of a plan; IsExecuting and NextExecution are not written
        /// here and only change through their own setters.
        /// </summary>
        public bool Save(TelematicPlan entity)
        {
            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            {
                if (Save(entity, connectionWrapper.Connection, connectionWrapper.Transaction))
                {
                    connectionWrapper.CommitAndClose();
                    return true;
                }

                connectionWrapper.Transaction.Rollback();
                return false;
            }
        }

        /// <summary>
        /// Writes only NextExecution, so a scheduling change does not overwrite the other fields
        /// with stale values from the entity.
        /// </summary>
        public bool SetNextExecution(TelematicPlan entity)
        {
            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            {
                if (SetNextExecution(entity, connectionWrapper.Connection, connectionWrapper.Transaction))
                {
                    connectionWrapper.CommitAndClose();
                    return true;
                }

                connectionWrapper.Transaction.Rollback();
                return false;
            }
        }

        /// <summary>
        /// Writes only the IsExecuting flag from the entity; the method returns false when no row
        /// has the entity's Id.
        /// </summary>
        public bool SetIsExecuting(TelematicPlan entity)
        {
            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            {
                if (SetIsExecuting(entity, connectionWrapper.Connection, connectionWrapper.Transaction))
                {
                    connectionWrapper.CommitAndClose();
                    return true;
                }

                connectionWrapper.Transaction.Rollback();
                return false;
            }
        }

        public bool Delete(TelematicPlan entity)
        {
            using (var connectionWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            {
                if (Delete(entity, connectionWrapper.Connection, connectionWrapper.Transaction))
                {
                    connectionWrapper.CommitAndClose();
                    return true;
                }

                connectionWrapper.Transaction.Rollback();
                return false;
            }
        }

        /// <summary>
        /// Appends the caller's condition after the FROM clause and runs it as one command with the
        /// given parameters.
        /// </summary>
        private IEnumerable<TelematicPlan> Retrieve(SqlConnection conn, SqlTransaction tran, string condition, params SqlParameter[] parameters)
        {
            var stmt = $@"
SELECT
     Id
    ,Name
    ,TelematicType
    ,ConfigurationJson
    ,IsEnabled
    ,IsExecuting
    ,NextExecution
    ,CustomerDatabaseId
    ,UserToken
    ,ConnectionString
FROM
    t_telematic_plan
{condition};";
            var result = new List<TelematicPlan>();

            using (var command = new SqlCommand(stmt, conn, tran))
            {
                command.CommandTimeout = 60;
                command.Parameters.AddRange(parameters);

                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        result.Add(Create(reader));
            }
            return result;
        }

        /// <summary>
        /// NextExecution is read as a nullable DateTime, so a NULL column comes back as null. The
        /// prefix is always empty in this class.
        /// </summary>
        private TelematicPlan Create(SqlDataReader reader, string columnNamePrefix = "")
        {
            return new TelematicPlan
            {
                Id = reader.GetFieldValue<long>($"{columnNamePrefix}Id")
                , Name = reader.GetFieldValue<string>($"{columnNamePrefix}Name")
                , TelematicType = (TelematicType)reader.GetFieldValue<short>($"{columnNamePrefix}TelematicType")
                , ConfigurationJson = reader.GetFieldValue<string>($"{columnNamePrefix}ConfigurationJson")
                , IsEnabled = reader.GetFieldValue<bool>($"{columnNamePrefix}IsEnabled")
                , IsExecuting = reader.GetFieldValue<bool>($"{columnNamePrefix}IsExecuting")
                , NextExecution = reader.GetFieldValue<DateTime?>($"{columnNamePrefix}NextExecution")
                , CustomerDatabaseId = reader.GetFieldValue<Guid>($"{columnNamePrefix}CustomerDatabaseId")
                , UserToken = reader.GetFieldValue<string>($"{columnNamePrefix}UserToken")
                , ConnectionString = reader.GetFieldValue<string>($"{columnNamePrefix}ConnectionString")
            };
        }

        private bool Save(TelematicPlan entity, SqlConnection conn, SqlTransaction tran)
        {
            bool result;

            // An Id of 0 or less means insert, and any positive Id means update.
            bool isInsert = entity.Id <= 0;
            string stmt;
            if (isInsert)
            {
                // IsExecuting and NextExecution are left out of the column list, so a new row gets
                // the column default for IsExecuting and NULL for NextExecution.
                stmt = @"
INSERT INTO t_telematic_plan (
     Name
    ,TelematicType
    ,ConfigurationJson
    ,IsEnabled
    ,CustomerDatabaseId
    ,UserToken
    ,ConnectionString
) OUTPUT INSERTED.Id
VALUES (
     @Name
    ,@TelematicType
    ,@ConfigurationJson
    ,@IsEnabled
    ,@CustomerDatabaseId
    ,@UserToken
    ,@ConnectionString
);";
            }
            else
            {
                // CustomerDatabaseId is not in the SET list, so a plan keeps the customer database
                // it was inserted with.
                stmt = @"
UPDATE t_telematic_plan
SET 
     Name              =@Name
    ,TelematicType     =@TelematicType
    ,ConfigurationJson =@ConfigurationJson
    ,IsEnabled         =@IsEnabled
    ,UserToken         =@UserToken
    ,ConnectionString  =@ConnectionString
WHERE Id =  @Id;";
            }

            using (var command = new SqlCommand(stmt, conn, tran))
            {
                command.CommandTimeout = 300; // 5 minutes

                AddValues(entity, command, isInsert);
                if (isInsert)
                {
                    // The identity from OUTPUT INSERTED.Id is copied back onto the entity; a
                    // positive value counts as success.
                    entity.Id = Convert.ToInt64(command.ExecuteScalar());
                    result = entity.Id > 0;
                }
                else
                {
                    result = command.ExecuteNonQuery() > 0;
                }
            }

            return result;
        }

        /// <summary>
        /// The parameter set depends on the statement: CustomerDatabaseId is needed only by the
        /// INSERT, and Id only by the UPDATE.
        /// </summary>
        private void AddValues(TelematicPlan entity, SqlCommand command, bool isInsert)
        {
            if (isInsert)
                command.Parameters.AddWithValue("@CustomerDatabaseId", entity.CustomerDatabaseId);
            else
                command.Parameters.AddWithValue("@Id", entity.Id);

            command.Parameters.AddWithValue("@Name", entity.Name);
            command.Parameters.AddWithValue("@TelematicType", entity.TelematicType);
            command.Parameters.AddWithValue("@ConfigurationJson", entity.ConfigurationJson);
            command.Parameters.AddWithValue("@IsEnabled", entity.IsEnabled);
            command.Parameters.AddWithValue("@UserToken", entity.UserToken);
            // A null ConnectionString is sent as DBNull, which matches the NULL-allowed column.
            command.Parameters.AddWithValue("@ConnectionString", (object)entity.ConnectionString ?? DBNull.Value);
        }

        private bool SetNextExecution(TelematicPlan entity, SqlConnection conn, SqlTransaction tran)
        {
            var stmt = $@"
UPDATE t_telematic_plan
SET 
     NextExecution =@NextExecution
WHERE Id =  @Id;";

            var param1 = new SqlParameter("@Id", SqlDbType.BigInt) { Value = entity.Id };
            // A null NextExecution is stored as NULL, which GetToExecute treats as due right away.
            var param2 = new SqlParameter("@NextExecution", SqlDbType.DateTime) { Value = (object)entity.NextExecution ?? DBNull.Value };

            using (var command = new SqlCommand(stmt, conn, tran))
            {
                command.Parameters.Add(param1);
                command.Parameters.Add(param2);

                return command.ExecuteNonQuery() > 0;
            }
        }

        private bool SetIsExecuting(TelematicPlan entity, SqlConnection conn, SqlTransaction tran)
        {
            var stmt = $@"
UPDATE t_telematic_plan
SET 
     IsExecuting =@IsExecuting
WHERE Id =  @Id;";

            var param1 = new SqlParameter("@Id", SqlDbType.BigInt) { Value = entity.Id };
            var param2 = new SqlParameter("@IsExecuting", SqlDbType.Bit) { Value = entity.IsExecuting };

            using (var command = new SqlCommand(stmt, conn, tran))
            {
                command.Parameters.Add(param1);
                command.Parameters.Add(param2);

                return command.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Deletes by Id alone; a missing row returns false and makes the public Delete roll back.
        /// </summary>
        private bool Delete(TelematicPlan entity, SqlConnection conn, SqlTransaction tran)
        {
            var stmt = "DELETE FROM t_telematic_plan WHERE Id = @Id;";
            var param1 = new SqlParameter("@Id", SqlDbType.BigInt) { Value = entity.Id };

            using (var command = new SqlCommand(stmt, conn, tran))
            {
                command.Parameters.Add(param1);
                return command.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Creates the table only if no user table with that name exists, so repeated calls are
        /// harmless.
        /// </summary>
        public static void CreateTable(SqlCommand command)
        {
            string stmt = @"
IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_telematic_plan]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
BEGIN
	CREATE TABLE [t_telematic_plan](
		[Id] [bigint] IDENTITY(1,1) NOT NULL,
		[Stamp] [timestamp] NOT NULL,
		[Name] [nvarchar](200) NOT NULL,
		[TelematicType] [smallint] NOT NULL,
		[ConfigurationJson] [nvarchar](max) NOT NULL,
	    [IsEnabled] [bit] NOT NULL,
		[NextExecution] [datetime] NULL,
		[CustomerDatabaseId] [uniqueidentifier] NOT NULL,
		[UserToken] [nvarchar](200) NOT NULL,
	    [ConnectionString] [nvarchar](200) NULL,
		CONSTRAINT [PK_t_telematic_plan] PRIMARY KEY CLUSTERED ([Id])
	) ON [PRIMARY]
END;
";
            command.CommandText = stmt;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// COL_LENGTH returns bytes, and nvarchar uses two bytes per character. The original
        /// nvarchar(200) is 400 bytes, which is below 4000, so it is widened to nvarchar(2000).
        /// After that the length is exactly 4000, so the check fails and later runs change nothing.
        /// </summary>
        public static void TableIncreaseColumnSize(SqlCommand command)
        {
            var stmt = @"
IF EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_telematic_plan') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) 
BEGIN
	IF (COL_LENGTH('t_telematic_plan', 'UserToken') < 4000)
		ALTER TABLE t_telematic_plan ALTER COLUMN UserToken NVARCHAR(2000)

	IF (COL_LENGTH('t_telematic_plan', 'ConnectionString') < 4000)
		ALTER TABLE t_telematic_plan ALTER COLUMN ConnectionString NVARCHAR(2000)
END
";

            command.CommandText = stmt;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds IsExecuting with a default of 0 only when the column is missing, so rows already in
        /// the table become not executing. Retrieve and SetIsExecuting both need this column to
        /// exist.
        /// </summary>
        public static void TableAddIsExecutingColumn(SqlCommand command)
        {
            var stmt = @"
IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE [Name] = N'IsExecuting' AND [object_id] = Object_ID(N't_telematic_plan'))
BEGIN
    ALTER TABLE t_telematic_plan ADD IsExecuting bit NOT NULL CONSTRAINT DF_t_telematic_plan_IsExecuting DEFAULT (0)
END
";

            command.CommandText = stmt;
            command.ExecuteNonQuery();
        }
    }
}
