/*
 * Creates and versions a separate documents database that sits next to a main database. The public
 * CreateDatabase runs four steps in a fixed order: it creates the database files, then gives every
 * login-backed user of the main database db_owner there. It then optionally attaches one named
 * user and finally builds the tables through CreateTables on a second connection. CreateTables
 * adds the version, group, file and document tables in that order, because t_documents references
 * the two tables before it. GetCurrentVersion reads the stored version through a caller's
 * connection and transaction.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Security.Principal;
using DradeVik.Tplus;

namespace TachoPlus.DbConfigLib.DbTdocuments
{
    public class DbTdocumentsUtils
    {
        /// <summary>
        /// Returns the highest db_version, or null when the table has no rows. SQL error 208 yields
        /// 0, any other SqlException yields null, and other exception types propagate.
        /// </summary>
        public static int? GetCurrentVersion(SqlConnection conn, SqlTransaction tran)
        {
            try
            {
                using (var cmd = new SqlCommandWrapper("select max(db_version) from t_db_version", conn, tran))
                {
                    cmd.Command.CommandTimeout = 10;

                    object x = cmd.Command.ExecuteScalar();
                    if (x is DBNull || x == null)
                    {
                        return null;
                    }

                    // The cast expects an int column, as AddDbVersionTable creates it.
                    return (int)x;
                }
            }
            catch (SqlException sqle)
            {
                if (sqle.Number == 208)
                {
                    return 0;
                }
            }
            return null;
        }

        /// <summary>
        /// An empty mdfPath or ldfPath means the server's default data or log folder, and an empty
        /// dbUserName skips FixDbUser. mainDatabase is only read for its users.
        /// </summary>
        public static void CreateDatabase(string saConnectionString, string documentsDatabaseName, string mainDatabase, string mdfPath = "", string ldfPath = "", string dbUserName = "")
        {
            using (var connSa = new SqlConnectionWrapper(saConnectionString))
            {
                CreateDatabase(connSa.Connection, documentsDatabaseName, mdfPath, ldfPath);

                AddPermissionToAllExistingUsersFromMainDB(connSa.Connection, documentsDatabaseName, mainDatabase);

                FixDbUser(connSa.Connection, documentsDatabaseName, dbUserName);

                // CreateTables opens a second connection from the same string while connSa is
                // still open.
                CreateTables(saConnectionString, documentsDatabaseName);
            }
        }

        public static void CreateTables(string sqlConnectionString, string documentsDatabaseName)
        {
            using (var conn = new SqlConnectionWrapper(sqlConnectionString))
            {
                // Order matters: t_documents has foreign keys to t_files and t_document_groups, so
                // both must exist before AddDocumentsTable runs.
                AddDbVersionTable(conn.Connection, documentsDatabaseName);
                AddDocumentGroupsTable(conn.Connection, documentsDatabaseName);
                AddFilesTable(conn.Connection, documentsDatabaseName);
                AddDocumentsTable(conn.Connection, documentsDatabaseName);
            }
        }

        /// <summary>
        /// Default file names follow the database name: DocDb gives &lt;data folder&gt;\DocDb.mdf
        /// and &lt;log folder&gt;\DocDb.ldf. There is no existence check, so the database must not
        /// exist yet.
        /// </summary>
        private static void CreateDatabase(SqlConnection conn, string documentsDatabaseName, string mdfPath, string ldfPath)
        {
            // If paths are not provided, use default SQL Server data/log file path
            if (string.IsNullOrWhiteSpace(mdfPath))
            {
                mdfPath = DbAccessHelper.GetSqlServerDefaultDataFilePath(conn);
                mdfPath = Path.Combine(mdfPath, documentsDatabaseName + ".mdf");
            }

            if (string.IsNullOrWhiteSpace(ldfPath))
            {
                ldfPath = DbAccessHelper.GetSqlServerDefaultLogFilePath(conn);
                ldfPath = Path.Combine(ldfPath, documentsDatabaseName + ".ldf");
            }

            // Create database and set initial file size and growth parameters
            string createDbSql =
                @"CREATE DATABASE [" + QuoteName(documentsDatabaseName) + @"]
                 ON  PRIMARY 
                ( NAME = N'" + QuoteString(documentsDatabaseName) + "', FILENAME = N'" + QuoteString(mdfPath) + @"' , SIZE = 519424KB , MAXSIZE = UNLIMITED, FILEGROWTH = 20480KB )
                 LOG ON 
                ( NAME = N'" + QuoteString(documentsDatabaseName) + "_log', FILENAME = N'" + QuoteString(ldfPath) + @"' , SIZE = 167616KB , MAXSIZE = 2048GB , FILEGROWTH = 10%)";

            // The logical names are the database name for the data file and <name>_log for the
            // log. Sizes are fixed in KB, with the log capped at 2048 GB and growing by 10%. The
            // timeout here is one hour.
            using (var cmd = new SqlCommandWrapper(createDbSql, conn))
            {
                cmd.Command.CommandTimeout = 3600;
                cmd.Command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Without a user name nothing runs. Otherwise, if the database exists under its plain or
        /// bracketed name, the batch switches to it and adds the user when USER_ID finds none. It
        /// then grants db_owner and EXECUTE on dbo, and relinks the user to the same-named login
        /// via sp_change_users_login Auto_Fix.
        /// </summary>
        private static void FixDbUser(SqlConnection conn, string documentsDatabaseName, string dbUserName)
        {
            string usernameToUse = dbUserName;
            if (string.IsNullOrEmpty(usernameToUse))
            {
                return;
            }
            string fixDbUserSql = @"
			    IF (EXISTS (SELECT name
			    FROM master.dbo.sysdatabases
			    WHERE ('[' + name + ']' = N'" + QuoteString(documentsDatabaseName) + @"'  OR name = N'" + QuoteString(documentsDatabaseName) + @"'))) begin

			    use [" + QuoteName(documentsDatabaseName) + @"]

			    IF USER_ID('" + QuoteString(usernameToUse) + @"') IS NULL
			    exec sp_adduser [" + QuoteName(usernameToUse) + @"]

			    EXEC sp_addrolemember 'db_owner', [" + QuoteName(usernameToUse) + @"]
			    GRANT EXECUTE ON SCHEMA::dbo TO [" + QuoteName(usernameToUse) + @"];

			    EXEC sp_change_users_login 'Auto_Fix', [" + QuoteName(usernameToUse) + @"]
			    end";
            using (var cmd = new SqlCommandWrapper(fixDbUserSql, conn))
            {
                cmd.Command.CommandTimeout = 600;
                cmd.Command.ExecuteNonQuery();
            }
        }

        private static void AddPermissionToAllExistingUsersFromMainDB(SqlConnection conn, string documentsDatabaseName, string mainDatabase)
        {
            // A cursor walks the main database's SQL users (S), Windows users (U) and groups (G),
            // skipping dbo, guest, sys, INFORMATION_SCHEMA and any principal without a same-named,
            // same-typed server login. The documents database name sits inside the N'...' literal
            // of @sql, hence QuoteString over QuoteName: a'b]c becomes a'b]]c, then a''b]]c, which
            // the dynamic batch reads back as [a'b]]c].
            string permissionsSql = @"
            
            USE[" + QuoteName(mainDatabase) + @"];

            DECLARE @username NVARCHAR(256);
            DECLARE @usertype CHAR(1);
            DECLARE @sql NVARCHAR(MAX);

            DECLARE user_cursor CURSOR FOR
                SELECT name, type FROM sys.database_principals dp
                WHERE type IN('S', 'U', 'G') 
                AND name NOT IN('dbo', 'guest', 'sys', 'INFORMATION_SCHEMA')
                AND EXISTS(select * from sys.server_principals sp WHERE sp.name = dp.name and sp.type = dp.type);                

            OPEN user_cursor;
            FETCH NEXT FROM user_cursor INTO @username, @usertype;

            WHILE @@FETCH_STATUS = 0
            BEGIN
                SET @sql = N'
                USE[" + QuoteString(QuoteName(documentsDatabaseName)) + @"];

                    IF NOT EXISTS(SELECT 1 FROM sys.database_principals WHERE name = ' + QUOTENAME(@username, '''') + ')
            BEGIN';


            IF @usertype = 'S'-- SQL user
            BEGIN
                SET @sql = @sql + N'
                CREATE USER ' + QUOTENAME(@username) + ' FOR LOGIN ' + QUOTENAME(@username) + '; ';
            END
            ELSE --Windows user or Group
            BEGIN
                SET @sql = @sql + N'
                CREATE USER ' + QUOTENAME(@username) + ' FROM LOGIN ' + QUOTENAME(@username) + '; ';

            END

            SET @sql = @sql + N'
            END

            -- here you could add more grants/permission:
            EXEC sp_addrolemember ''db_owner'', ' + QUOTENAME(@username) + ';
                    GRANT EXECUTE ON SCHEMA::dbo TO ' + QUOTENAME(@username) + '; ';
                   
                    EXEC sp_executesql @sql;

                    FETCH NEXT FROM user_cursor INTO @username, @usertype;
                    END

            CLOSE user_cursor;
            DEALLOCATE user_cursor;";

            // Each principal's user is created only if missing, but its db_owner membership and
            // EXECUTE grant are issued on every run. QUOTENAME(@username, '''') supplies the
            // quoted literal for the existence check.
            using (var cmd = new SqlCommandWrapper(permissionsSql, conn))
            {
                cmd.Command.CommandTimeout = 300;
                cmd.Command.ExecuteNonQuery();
            }
        }

        private static string GetUsernameFromConnectionString(string connectionString, string dbUserName)
        {
            string upperConnectionString = connectionString.ToLower();

            if (upperConnectionString.Contains("integrated security=true") || upperConnectionString.Contains("integrated security=sspi"))
            {
                return WindowsIdentity.GetCurrent().Name;
            }
            else
            {
                string[] connectionParams = upperConnectionString.Split(';');

                foreach (string s in connectionParams)
                {
                    if (s.StartsWith("user id="))
                    {
                        if (s.StartsWith("user id="))
                        {
                            if (s.Substring("user id=".Length) == "sa")
                            {
                                return dbUserName;
                            }
                            else
                            {
                                return s.Substring("user id=".Length);
                            }
                        }
                        else
                        {
                            return s.Substring("user id=".Length);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Creates t_db_version with defaults 1 and getdate() and seeds one row with version 1,
        /// which GetCurrentVersion then reports. There is no existence guard, so it expects a new
        /// database.
        /// </summary>
        private static void AddDbVersionTable(SqlConnection conn, string documentsDatabaseName)
        {
            string tSql =
                @"
                USE [" + QuoteName(documentsDatabaseName) +
                @"]

                CREATE TABLE [dbo].[t_db_version](
	                [db_version] [int] NOT NULL,
	                [updated] [datetime] NOT NULL
                ) ON [PRIMARY]

                ALTER TABLE [dbo].[t_db_version] ADD  CONSTRAINT [def_db_version]  DEFAULT ((1)) FOR [db_version]

                ALTER TABLE [dbo].[t_db_version] ADD  CONSTRAINT [def_updated]  DEFAULT (getdate()) FOR [updated]

                INSERT INTO t_db_version VALUES (1, CURRENT_TIMESTAMP)";

            using (var cmd = new SqlCommandWrapper(tSql, conn))
            {
                cmd.Command.CommandTimeout = 300;
                cmd.Command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Groups get an identity id, a required name, a seven-character colour defaulting to
        /// #EAEAEA, and an is_folder flag defaulting to 0.
        /// </summary>
        private static void AddDocumentGroupsTable(SqlConnection conn, string documentsDatabaseName)
        {
            string tSql =
                    @"IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_document_groups') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
            BEGIN
                USE [" + QuoteName(documentsDatabaseName) + @"]
                CREATE TABLE [dbo].[t_document_groups](
                    id BigInt IDENTITY(1,1) PRIMARY KEY,
                    name nvarchar(255) NOT NULL,
                    color nvarchar(7) NOT NULL DEFAULT '#EAEAEA',
                    is_folder bit NOT NULL DEFAULT 0,
                ) ON [PRIMARY]
            END;";

            using (var cmd = new SqlCommandWrapper(tSql, conn))
            {
                cmd.Command.CommandTimeout = 300;
                cmd.Command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Files are keyed by a NEWID() GUID and hold their bytes in file_data, together with a
        /// required hash of up to 64 characters and an is_encrypted flag. date_created defaults to
        /// the insert time.
        /// </summary>
        private static void AddFilesTable(SqlConnection conn, string documentsDatabaseName)
        {
            string tSql =
                    @"IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_files') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
            BEGIN
                USE [" + QuoteName(documentsDatabaseName) + @"]
                CREATE TABLE [dbo].[t_files](
                    [id] UNIQUEIDENTIFIER DEFAULT NEWID() PRIMARY KEY,
                    [date_created] DATETIME DEFAULT CURRENT_TIMESTAMP,
                    [name] NVARCHAR(255) NOT NULL,
                    [is_encrypted] BIT NOT NULL DEFAULT 0,
                    [hash] NVARCHAR(64) NOT NULL,
                    [file_data] VARBINARY(Max) NOT NULL
                ) ON [PRIMARY]
            END;";
            using (var cmd = new SqlCommandWrapper(tSql, conn))
            {
                cmd.Command.CommandTimeout = 300;
                cmd.Command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each document points to an optional t_files row and a required t_document_groups row. It
        /// also carries nullable driver, vehicle and group columns, an access mask, the uploader,
        /// an expiry date and tags of up to 500 characters.
        /// </summary>
        private static void AddDocumentsTable(SqlConnection conn, string documentsDatabaseName)
        {
            string tSql =
                @"IF NOT EXISTS(SELECT * FROM sysobjects WHERE id = OBJECT_ID(N't_documents') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
            BEGIN
                USE [" + QuoteName(documentsDatabaseName) + @"]
                CREATE TABLE [dbo].[t_documents](
                    [id] UNIQUEIDENTIFIER DEFAULT NEWID() PRIMARY KEY,
                    [file_id] UNIQUEIDENTIFIER FOREIGN KEY REFERENCES t_files(id),
                    [document_group_id] BigInt NOT NULL FOREIGN KEY REFERENCES t_document_groups(Id),
                    [name] NVARCHAR(255) NOT NULL,
                    [ix_driver] BIGINT NULL,
                    [ix_vehicle] BIGINT NULL,
                    [ix_group] BIGINT NULL,
                    [min_access_mask] BIGINT NULL,
                    [uploaded_by] BIGINT NULL,
                    [date_created] DATETIME DEFAULT CURRENT_TIMESTAMP,
                    [expiration_date] DATETIME NULL,
                    [tags] NVARCHAR(500) NULL
                ) ON [PRIMARY]
            END;";
            using (var cmd = new SqlCommandWrapper(tSql, conn))
            {
                cmd.Command.CommandTimeout = 300;
                cmd.Command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Doubles ] for use inside bracketed names; null passes through as null.
        /// </summary>
        private static string QuoteName(string name)
        {
            return name?.Replace("]", "]]");
        }

        /// <summary>
        /// Doubles ' for use inside string literals; null passes through as null.
        /// </summary>
        private static string QuoteString(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
