/*
 * Creates the application database, its login, user and schema, and its certificates, using a
 * caller-supplied sa connection for all server-level and cross-database work. The catalog, user
 * and password come from ConnectionBuilder, which falls back to CustomConfig's default connection
 * string. CountDbTables and GetSchema inspect an existing database. CreateBlankDatabase and
 * CreateUser guard their CREATE statements with existence checks, and AddCertificates delegates to
 * AddCertificate on a connection opened with the configured user.
 */
using System.Data.SqlClient;
using System.IO;
using Dradevik.Tplus.CustomConfig;

namespace TachoPlus.DbConfigLib.DbCreator
{
    public class DatabaseCreator
    {
        public SqlConnectionStringBuilder ConnectionBuilder { get; private set; } //angegebene Connection mit Benutzerdaten

        public SqlConnection SaSqlConnection { get; private set; } //sa-Connection zum Server
        public string ConnectionStringSa { get; private set; } //sa-Connection zum Server

        /// <param name="connection">wenn null: default aus CustomConfig</param>
        public DatabaseCreator(SqlConnection saSqlConnection, SqlConnectionStringBuilder connection, string connectionStringSa) 
        {
            // A null builder is replaced by one parsed from
            // CustomConfig.DefaultDbConnectionString.
            if (connection == null)
            {
                connection = new SqlConnectionStringBuilder(CustomConfig.DefaultDbConnectionString);
            }

            SaSqlConnection = saSqlConnection;
            ConnectionStringSa = connectionStringSa;
            ConnectionBuilder = connection;
        }

        /// <summary>
        /// Returns -1 when the catalog does not exist on the server. Otherwise it returns the row
        /// count of sys.tables, queried with the catalog name passed to SqlScalar.
        /// </summary>
        public int CountDbTables()
        {
            string tSql = @"                    
                SELECT count(*) FROM sys.databases  WHERE name = N'" + QuoteString(ConnectionBuilder.InitialCatalog) + "'";

            if (DbAccessHelper.SqlScalar<int>(SaSqlConnection, tSql, 0) == 0)
            {
                //Datenbank existiert nicht
                return -1;
            }

            tSql = @"                    
                SELECT count(*) FROM sys.tables";

            return DbAccessHelper.SqlScalar<int>(SaSqlConnection, tSql, 0, ConnectionBuilder.InitialCatalog);
        }

        /// <summary>
        /// holt den normalerweise verwendeten Schema per t_drivers-Tabelle (wenn vorhanden; sonst null)
        /// </summary>
        public string GetSchema()
        {
            // Both -1 (no database) and 0 (no tables) return null without looking for t_drivers.
            if (CountDbTables() < 1)
            {
                return null;
            }

            // When several schemas hold a t_drivers table, ordering by schema_id desc picks the
            // one with the highest id.
            string tSql = @"                    
                SELECT top(1) schema_name(schema_id) FROM sys.tables where name = N't_drivers' order by schema_id desc";

            return DbAccessHelper.SqlScalar<string>(SaSqlConnection, tSql, null, ConnectionBuilder.InitialCatalog);
        }

        /// <summary>
        /// Sizes are in MB. With the default 500, the data file starts at 500 and the log at 250,
        /// and both grow by 100 (500 / 5). Integer division applies, so 12 gives 12, 6 and 2.
        /// </summary>
        public void CreateBlankDatabase(string dbFilePath = null, int initialFileSize = 500)
        {
            string dbName = ConnectionBuilder.InitialCatalog;
            // Directories are created only when the code runs on the server machine itself; for a
            // remote server, dbFilePath must already exist there.
            if (dbFilePath != null
                && DbAccessHelper.IsLocalServer(SaSqlConnection))
            {
                //wird lokal auf dem Server ausgeführt, deshalb können alle notwendigen Verzeichnisse erzeugt werden
                string dp = Path.GetFullPath(dbFilePath);
                if (!Directory.Exists(dp))
                {
                    Directory.CreateDirectory(dp);
                }
            }

            // The database name serves as the file stem, and .mdf or .ldf is appended inside the
            // SQL. For example, a data folder plus Tp gives <folder>\Tp.mdf.
            string mdf = Path.Combine(dbFilePath ?? DbAccessHelper.GetSqlServerDefaultDataFilePath(SaSqlConnection), dbName);
            string ldf = Path.Combine(dbFilePath ?? DbAccessHelper.GetSqlServerDefaultLogFilePath(SaSqlConnection), dbName);

            string tSql = string.Format(@"
                IF(NOT EXISTS(SELECT name FROM master.dbo.sysdatabases WHERE name = N'{0}'))
                    CREATE DATABASE[{1}]
                    ON PRIMARY (
                        NAME = N'{2}_data',
                        FILENAME = N'{3}.mdf',
	                    SIZE = {4}MB , 
                        MAXSIZE = UNLIMITED, 
                        FILEGROWTH = {5}MB 
                    )
                    LOG ON (
                        NAME = N'{6}_log',
                        FILENAME = N'{7}.ldf',
	                    SIZE = {8}MB, 
                        MAXSIZE = UNLIMITED, 
                        FILEGROWTH = {9}MB 
                    )
                ", QuoteString(dbName), QuoteName(dbName), QuoteString(dbName), QuoteString(mdf), initialFileSize, initialFileSize / 5, QuoteString(dbName), QuoteString(ldf), initialFileSize / 2, initialFileSize / 5);

            DbAccessHelper.SqlNoQuery(SaSqlConnection, tSql);
        }

        /// <summary>
        /// A schema that already holds t_drivers overrides the schema argument, so the new user's
        /// default schema matches the existing tables.
        /// </summary>
        public void CreateUser(string schema = "dbo")
        {
            string schemaExisting = GetSchema();
            if (!string.IsNullOrWhiteSpace(schemaExisting))
            {
                schema = schemaExisting;
            }

            //Login erstellen wenn notwendig
            string dbName = ConnectionBuilder.InitialCatalog;
            string tSql = "";
            // Windows logins are created without any extra grant. SQL logins get the password, no
            // policy or expiration check, and UNSAFE ASSEMBLY, all only when the login is new.
            if (ConnectionBuilder.IntegratedSecurity)
            {
                //integrated security
                if (string.IsNullOrWhiteSpace(ConnectionBuilder.UserID))
                {
                    // With integrated security and no user id, the current Windows account is
                    // written back into ConnectionBuilder, so the later statements and any caller
                    // see that name.
                    ConnectionBuilder.UserID = System.Environment.UserDomainName + @"\" + System.Environment.UserName;
                }
                tSql = string.Format(@"
                    IF NOT EXISTS (SELECT 1 FROM sys.server_principals WHERE name = N'{0}')
                        CREATE LOGIN [{1}] FROM WINDOWS WITH DEFAULT_DATABASE= [{2}]
                ", QuoteString(ConnectionBuilder.UserID), QuoteName(ConnectionBuilder.UserID), QuoteName(dbName));
            }
            else
            {
                //Benutzerverwaltung als SQL-Login (Standard)
                tSql = string.Format(@"
                    IF NOT EXISTS (SELECT 1 FROM sys.server_principals WHERE name = N'{0}') 
                    BEGIN
                        CREATE LOGIN [{1}] WITH PASSWORD=N'{2}', DEFAULT_DATABASE= [{3}], CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF;
                        GRANT UNSAFE ASSEMBLY TO [{1}];
                    END
                ", QuoteString(ConnectionBuilder.UserID), QuoteName(ConnectionBuilder.UserID), QuoteString(ConnectionBuilder.Password), QuoteName(dbName));
            }
            DbAccessHelper.SqlNoQuery(SaSqlConnection, tSql);

            //Benutzer erstellen wenn notwendig
            if (!string.IsNullOrWhiteSpace(schema))
            {
                tSql = @"
                    SELECT count(*) FROM sys.schemas WHERE name = N'" + QuoteString(schema) + @"'
                ";
                // -1 is passed to SqlScalar for this count; any result below 1 leads to CREATE
                // SCHEMA in the target database.
                if (DbAccessHelper.SqlScalar<int>(SaSqlConnection, tSql, -1, dbName) < 1)
                {
                    tSql = @"
                        CREATE SCHEMA [" + QuoteName(schema) + @"] 
                    ";
                    DbAccessHelper.SqlNoQuery(SaSqlConnection, tSql, dbName);
                }
            }

            // The database user has the same name as the login and, when a schema is known, gets
            // it as its default schema.
            tSql = @"
                    IF NOT EXISTS (SELECT * FROM sys.database_principals WHERE name = N'" + QuoteString(ConnectionBuilder.UserID) + @"')
                        CREATE USER [" + QuoteName(ConnectionBuilder.UserID) + "] FOR LOGIN [" + QuoteName(ConnectionBuilder.UserID) + "]\r\n            ";
            if (!string.IsNullOrWhiteSpace(schema))
            {
                tSql += " WITH DEFAULT_SCHEMA =[" + QuoteName(schema) + "]";
            }
            DbAccessHelper.SqlNoQuery(SaSqlConnection, tSql, dbName);

            // Membership in db_owner is requested on every call, not only when the user was just
            // created.
            tSql = @"
                    EXEC sp_addrolemember N'db_owner', N'" + QuoteString(ConnectionBuilder.UserID) + @"';
                ";
            DbAccessHelper.SqlNoQuery(SaSqlConnection, tSql, dbName);
        }


        /// <summary>
        /// Opens its own connection with the configured user for the database-side part, while the
        /// master part goes through SaSqlConnection. The connection is disposed afterwards.
        /// </summary>
        public void AddCertificates()
        {
            using (SqlConnection dbConn = new SqlConnection(this.ConnectionBuilder.ConnectionString))
            {
                dbConn.Open();

                AddCertificate.AddCertificateIfNeeded(SaSqlConnection, dbConn);
            }
        }

        private static string QuoteName(string name)
        {
            return name?.Replace("]", "]]");
        }

        private static string QuoteString(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
