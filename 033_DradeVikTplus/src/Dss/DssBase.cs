/*
 * Holds one connection string and hands out objects built from it: opened SqlConnections,
 * connection and command wrappers, and a connection string builder. A fixed date range is set once
 * at type initialization, and CutToExpectedDate clamps dates into that range. DbCodepage reads a
 * column's collation codepage from the database.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Dss
{
    public class DssBase
    {
        public const int DefaultDatabaseConnectionTimeout = 60;
        public static readonly DateTime MinDataExpected;
        public static readonly DateTime MaxDataExpected;
        protected string ConnectionString { get; private set; }
        private int _dbCodepage = -1;

        static DssBase()
        {
            MinDataExpected = new DateTime(1900, 1, 1);
            // Computed from the local clock when the type is first used, so the upper limit stays
            // fixed for the rest of the process's life.
            MaxDataExpected = DateTime.Now.Date.AddYears(2);
        }

        public DssBase(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Clamps to the static range: anything before the minimum returns the minimum, anything
        /// after the maximum returns the maximum, and anything else is returned unchanged.
        /// </summary>
        public static DateTime CutToExpectedDate(DateTime date)
        {
            if (date < MinDataExpected)
                return MinDataExpected;
            else if (date > MaxDataExpected)
                return MaxDataExpected;
            else
                return date;
        }

        public string GetSqlConnectionString()
        {
            return ConnectionString;
        }

        public SqlConnectionStringBuilder GetSqlConnectionStringBuilder()
        {
            return new SqlConnectionStringBuilder(GetSqlConnectionString());
        }

        /// <summary>
        /// With a transaction, its connection is reused, and the cast throws if that connection is
        /// not a SqlConnection. Without one, a newly opened connection is returned, which the
        /// caller then owns and must dispose.
        /// </summary>
        public SqlConnection GetSqlConnection(IDbTransaction transaction)
        {
            SqlConnection connection = transaction == null ?
                GetSqlConnection(DefaultDatabaseConnectionTimeout) :
                (SqlConnection)transaction.Connection;
            return connection;
        }

        /// <summary>
        /// The connection is returned already open. PersistSecurityInfo set to true keeps
        /// credentials in the ConnectionString of the open connection.
        /// </summary>
        public SqlConnection GetSqlConnection(int connectTimeOut = DefaultDatabaseConnectionTimeout)
        {
            var connBuilder = GetSqlConnectionStringBuilder();
            connBuilder.ConnectTimeout = connectTimeOut;
            connBuilder.PersistSecurityInfo = true;
            SqlConnection connection = new SqlConnection(connBuilder.ConnectionString);
            connection.Open();
            return connection;
        }

        public SqlConnectionWrapper CreateSqlConnectionWrapper(IsolationLevel isolationLevel = IsolationLevel.Unspecified)
        {
            return new SqlConnectionWrapper(GetSqlConnectionString(), isolationLevel);
        }

        public SqlCommandWrapper CreateSqlCommandWrapper(string commandText, IsolationLevel isolationLevel = IsolationLevel.Unspecified)
        {
            return new SqlCommandWrapper(commandText, GetSqlConnectionString(), isolationLevel);
        }

        /// <summary>
        /// While the cached field is negative, each read runs the catalog query again.
        /// </summary>
        public int DbCodepage => (_dbCodepage < 0) ? LoadDbCodepage(GetSqlConnectionString()) : _dbCodepage;

        internal static int LoadDbCodepage(string connectionString)
        {

            using (SqlConnectionWrapper conn = new SqlConnectionWrapper(connectionString)) return LoadDbCodepage(conn.Connection, conn.Transaction);
        }

        internal static int LoadDbCodepage(SqlConnection connection, SqlTransaction transaction)
        {
            if (connection.State == ConnectionState.Closed)
                connection.Open();
            string sql = @"
                SELECT COLLATIONPROPERTY(collation_name, 'codepage') FROM sys.columns 
	                WHERE object_id = OBJECT_ID('t_evntsources_ids') and name = N'ix_identification'
			    ";
            using (SqlCommand command = new SqlCommand(sql, connection, transaction))
                return (int?)command.ExecuteScalar() ?? -1;
        }
    }
}
