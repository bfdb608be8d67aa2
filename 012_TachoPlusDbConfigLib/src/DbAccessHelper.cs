using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Windows.Forms;
using TachoPlus.DbConfigLib.Forms;
using TachoPlus.Properties;

namespace TachoPlus.DbConfigLib
{
    /// <summary>
    /// Connection building, connection tests and small SQL helpers shared by the database tools
    /// (repair, restore, create, addon install). The admin ("sa") connection is always built from
    /// the application connection: same server, catalog master.
    /// </summary>
    public static class DbAccessHelper
    {
        /// <summary>
        /// Login name of the SQL Server system administrator, used when no admin user is given.
        /// </summary>
        public const string DefaultSaUserId = "sa";

        /// <summary>
        /// Oldest SQL Server major version the database tools work with (9 = SQL Server 2005).
        /// </summary>
        public const int MinSqlServerMajorVersion = 9;

        /// <summary>
        /// Outcome of a connection test; every failure is below Ok.
        /// </summary>
        public enum ConnectionResult
        {
            NotConnected = 0,
            NoServer = 1,
            LoginFailed = 2,
            SqlVersionError = 3,
            DatabaseNotFound = 4,
            Ok = 5
        }

        #region Connection strings

        /// <summary>
        /// Without a user id the connection uses integrated (Windows) security.
        /// </summary>
        public static SqlConnectionStringBuilder BuildConnectionString(string server, string database, string uid = null, string pwd = null)
        {
            var builder = new SqlConnectionStringBuilder();
            builder.DataSource = server ?? "";
            builder.InitialCatalog = database ?? "";
            if (string.IsNullOrEmpty(uid))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.IntegratedSecurity = false;
                builder.UserID = uid;
                builder.Password = pwd ?? "";
            }
            return builder;
        }

        /// <summary>
        /// The admin connection to the server of connectionString, on catalog master. With
        /// saIntegrated the Windows login is used and uid/pwd are ignored; otherwise uid defaults to
        /// sa, and a missing password is left out.
        /// </summary>
        public static SqlConnectionStringBuilder BuildSaConnection(string connectionString, bool saIntegrated, string uid, string pwd)
        {
            var builder = new SqlConnectionStringBuilder(connectionString);
            builder.InitialCatalog = "master";
            if (saIntegrated)
            {
                builder.IntegratedSecurity = true;
                builder.Remove("User ID");
                builder.Remove("Password");
            }
            else
            {
                builder.IntegratedSecurity = false;
                builder.UserID = string.IsNullOrEmpty(uid) ? DefaultSaUserId : uid;
                if (pwd == null)
                {
                    builder.Remove("Password");
                }
                else
                {
                    builder.Password = pwd;
                }
            }
            return builder;
        }

        /// <summary>
        /// Finds a working admin connection for the server of connectionStringBuilder. With uid given,
        /// only that login is tried. Otherwise, in this order: the admin login given on the command line
        /// (-sa_uid/-sa_pwd), the application login itself when it is sysadmin, the Windows login; and,
        /// with ask, the login the user types in (repeated until it works or the user cancels).
        /// saConnectionStringBuilder is never null; on failure it holds the last login tried.
        /// </summary>
        public static DbStatus GetSaConnectionStringBuilder(SqlConnectionStringBuilder connectionStringBuilder, bool ask, string infoTextWhenRequestingSaLogin, string uid, string pwd, out SqlConnectionStringBuilder saConnectionStringBuilder)
        {
            if (!string.IsNullOrEmpty(uid))
            {
                saConnectionStringBuilder = BuildSaConnection(connectionStringBuilder.ConnectionString, false, uid, pwd);
                return TestSaConnection(saConnectionStringBuilder);
            }

            if (!string.IsNullOrEmpty(FleetProperties.UpgradeDbSaUser))
            {
                saConnectionStringBuilder = BuildSaConnection(connectionStringBuilder.ConnectionString, false, FleetProperties.UpgradeDbSaUser, FleetProperties.UpgradeDbSaPassword);
                if (TestSaConnection(saConnectionStringBuilder) >= DbStatus.OK)
                    return DbStatus.OK;
            }

            saConnectionStringBuilder = new SqlConnectionStringBuilder(connectionStringBuilder.ConnectionString) { InitialCatalog = "master" };
            if (TestSaConnection(saConnectionStringBuilder) >= DbStatus.OK)
                return DbStatus.OK;

            if (!connectionStringBuilder.IntegratedSecurity)
            {
                saConnectionStringBuilder = BuildSaConnection(connectionStringBuilder.ConnectionString, true, null, null);
                if (TestSaConnection(saConnectionStringBuilder) >= DbStatus.OK)
                    return DbStatus.OK;
            }

            if (!ask)
                return DbStatus.SqlConnError;

            string message = null;
            while (true)
            {
                using (var loginForm = new DbAdminLoginForm(connectionStringBuilder.DataSource, infoTextWhenRequestingSaLogin, message))
                {
                    if (loginForm.ShowDialog() != DialogResult.OK)
                        return DbStatus.NotConnected;
                    saConnectionStringBuilder = BuildSaConnection(connectionStringBuilder.ConnectionString, loginForm.IntegratedSecurity, loginForm.UserId, loginForm.Password);
                }
                var status = TestSaConnection(saConnectionStringBuilder, out message);
                if (status >= DbStatus.OK)
                    return status;
            }
        }

        /// <summary>
        /// The admin connection for connectionString (asking for the login if needed), on catalog
        /// master. False with errorMessage when none could be had.
        /// </summary>
        public static bool GetDbAdminConnectionString(string connectionString, out SqlConnectionStringBuilder saConnectionStringBuilder, out string errorMessage)
        {
            errorMessage = null;
            var status = GetSaConnectionStringBuilder(new SqlConnectionStringBuilder(connectionString), true, null, null, null, out saConnectionStringBuilder);
            if (status < DbStatus.OK)
            {
                errorMessage = TextResources.GetText(0, "Keine Verbindung mit Administratorrechten zum Datenbankserver {0} möglich", saConnectionStringBuilder.DataSource);
                return false;
            }
            return true;
        }

        private static DbStatus TestSaConnection(SqlConnectionStringBuilder saConnectionStringBuilder)
        {
            string message;
            return TestSaConnection(saConnectionStringBuilder, out message);
        }

        /// <summary>
        /// OK only when the login connects and is a member of sysadmin.
        /// </summary>
        private static DbStatus TestSaConnection(SqlConnectionStringBuilder saConnectionStringBuilder, out string message)
        {
            using (var conn = new SqlConnection(saConnectionStringBuilder.ConnectionString))
            {
                var result = ConnectNoUser(conn, out message);
                if (result < ConnectionResult.Ok)
                    return ToDbStatus(result);
                var isSysAdmin = SqlScalar<int>(conn, "SELECT IS_SRVROLEMEMBER('sysadmin')", 0);
                if (isSysAdmin != 1)
                {
                    message = TextResources.GetText(6262, "Der verwendete Login hat nicht genügend Rechte für den Zugriff auf {0}", saConnectionStringBuilder.DataSource);
                    return DbStatus.SqlConnError;
                }
                return DbStatus.OK;
            }
        }

        #endregion

        #region Connect

        /// <summary>
        /// Opens conn (it stays open for the caller). message is null on success, else the reason.
        /// </summary>
        public static ConnectionResult ConnectNoUser(SqlConnection conn, out string message)
        {
            message = null;
            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
            }
            catch (SqlException e)
            {
                message = e.Message;
                if (e.Number == (int)SqlServerErrorCodes.DB_NOT_FOUND)
                    return ConnectionResult.DatabaseNotFound;
                if (e.Number == (int)SqlServerErrorCodes.LOGIN_FAILED_FOR_USER)
                    return ConnectionResult.LoginFailed;
                // Class 20 and above with no server answer: network errors (server not found or
                // not reachable).
                if (e.Class >= 20 || e.Number == -1 || e.Number == 2 || e.Number == 53)
                    return ConnectionResult.NoServer;
                return ConnectionResult.LoginFailed;
            }
            catch (InvalidOperationException e)
            {
                message = e.Message;
                return ConnectionResult.NotConnected;
            }
            catch (ArgumentException e)
            {
                // malformed connection string
                message = e.Message;
                return ConnectionResult.NotConnected;
            }
            catch (Exception e) when (e.InnerException is System.Net.Sockets.SocketException)
            {
                // Mono's SqlClient: a host that does not resolve (asked for an instance's port) throws no SqlException.
                message = e.Message;
                return ConnectionResult.NoServer;
            }

            int major;
            if (!int.TryParse(conn.ServerVersion.Split('.')[0], out major) || major < MinSqlServerMajorVersion)
            {
                message = TextResources.GetText(0, "Die SQL Server Version {0} wird nicht unterstützt", conn.ServerVersion);
                return ConnectionResult.SqlVersionError;
            }
            return ConnectionResult.Ok;
        }

        /// <summary>
        /// Opens conn (it stays open for the caller); with notify a failure is shown to the user.
        /// </summary>
        public static DbStatus ConnectNoUser(SqlConnection conn, bool notify)
        {
            string message;
            var result = ConnectNoUser(conn, out message);
            if (result < ConnectionResult.Ok && notify)
            {
                Notify(TextResources.GetText(2696, "Fehler: {0}", message), MessageBoxIcon.Error);
            }
            return ToDbStatus(result);
        }

        private static DbStatus ToDbStatus(ConnectionResult result)
        {
            switch (result)
            {
                case ConnectionResult.Ok: return DbStatus.OK;
                case ConnectionResult.NoServer: return DbStatus.NoServer;
                case ConnectionResult.LoginFailed: return DbStatus.SqlConnError;
                case ConnectionResult.SqlVersionError: return DbStatus.SQLVersionError;
                case ConnectionResult.DatabaseNotFound: return DbStatus.SqlDBConnError;
                default: return DbStatus.NotConnected;
            }
        }

        /// <summary>
        /// Item1: the database user of the open connection; for the database owner (dbo, e.g. a
        /// sysadmin) its login name instead. Item2: the user's database principal id, null for dbo,
        /// whose schema and role cannot be changed. Null with e on a SQL error.
        /// </summary>
        public static Tuple<string, int?> GetCurrentDbUserFromConnection(SqlConnection conn, out SqlException e)
        {
            e = null;
            const string tSql = @"
                SELECT CASE WHEN USER_NAME() = N'dbo' THEN SUSER_SNAME() ELSE USER_NAME() END,
                       CASE WHEN USER_NAME() = N'dbo' THEN NULL ELSE DATABASE_PRINCIPAL_ID() END";
            try
            {
                using (var cmd = new SqlCommand(tSql, conn))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (!reader.Read())
                            return null;
                        var user = reader.IsDBNull(0) ? null : reader.GetString(0);
                        int? principalId = reader.IsDBNull(1) ? null : Convert.ToInt32(reader.GetValue(1));
                        return new Tuple<string, int?>(user, principalId);
                    }
                }
            }
            catch (SqlException ex)
            {
                e = ex;
                return null;
            }
        }

        #endregion

        #region Messages

        /// <summary>
        /// Shows text; a question asks yes/no and returns true for yes, any other icon returns true.
        /// </summary>
        public static bool Notify(string text, MessageBoxIcon icon)
        {
            string caption = TextResources.GetText(0, "Datenbank");
            if (icon == MessageBoxIcon.Question)
            {
                return MessageBoxEx.Show(text, caption, MessageBoxButtons.YesNo, icon) == DialogResult.Yes;
            }
            MessageBoxEx.Show(text, caption, MessageBoxButtons.OK, icon);
            return true;
        }

        #endregion

        #region SQL

        /// <summary>
        /// Runs sql on conn (opened if closed). With database, it runs in that database and the
        /// connection returns to its former one afterwards.
        /// </summary>
        public static void SqlNoQuery(SqlConnection conn, string sql, string database = null, int timeout = 300)
        {
            RunInDatabase(conn, database, () =>
            {
                using (var cmd = new SqlCommand(sql, conn))
                {
                    cmd.CommandTimeout = timeout;
                    cmd.ExecuteNonQuery();
                }
                return 0;
            });
        }

        /// <summary>
        /// The first column of the first row; defaultValue when there is no row or it is NULL.
        /// </summary>
        public static T SqlScalar<T>(SqlConnection conn, string sql, T defaultValue, string database = null, int timeout = 300)
        {
            return RunInDatabase(conn, database, () =>
            {
                using (var cmd = new SqlCommand(sql, conn))
                {
                    cmd.CommandTimeout = timeout;
                    var o = cmd.ExecuteScalar();
                    if (o == null || o is DBNull)
                        return defaultValue;
                    return (T)Convert.ChangeType(o, typeof(T));
                }
            });
        }

        /// <summary>
        /// Runs sql; returns the SqlException instead of throwing it (null on success).
        /// </summary>
        public static SqlException TrySqlCmd(SqlConnection conn, string sql, params SqlParameter[] parameters)
        {
            try
            {
                using (var cmd = new SqlCommand(sql, conn))
                {
                    cmd.CommandTimeout = 300;
                    cmd.Parameters.AddRange(parameters);
                    cmd.ExecuteNonQuery();
                }
                return null;
            }
            catch (SqlException e)
            {
                return e;
            }
        }

        /// <summary>
        /// The first column of the first row, null when there is none, it is NULL or the SQL failed
        /// (then e holds the error).
        /// </summary>
        public static object TrySqlScalar(SqlConnection conn, string sql, out SqlException e, params SqlParameter[] parameters)
        {
            e = null;
            try
            {
                using (var cmd = new SqlCommand(sql, conn))
                {
                    cmd.CommandTimeout = 300;
                    cmd.Parameters.AddRange(parameters);
                    var o = cmd.ExecuteScalar();
                    return o is DBNull ? null : o;
                }
            }
            catch (SqlException ex)
            {
                e = ex;
                return null;
            }
        }

        private static T RunInDatabase<T>(SqlConnection conn, string database, Func<T> action)
        {
            if (conn.State == ConnectionState.Closed)
                conn.Open();
            if (string.IsNullOrEmpty(database) || database.Equals(conn.Database, StringComparison.OrdinalIgnoreCase))
                return action();

            var formerDatabase = conn.Database;
            conn.ChangeDatabase(database);
            try
            {
                return action();
            }
            finally
            {
                conn.ChangeDatabase(formerDatabase);
            }
        }

        #endregion

        #region Server and databases

        public static bool IsDatabaseAlreadyPresent(string connectionString, string databaseName)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand("SELECT count(*) FROM sys.databases WHERE name = @dbName", conn))
                {
                    cmd.Parameters.AddWithValue("@dbName", databaseName ?? "");
                    return (int)cmd.ExecuteScalar() > 0;
                }
            }
        }

        /// <summary>
        /// Ends all other sessions on the database and drops it (with its files).
        /// </summary>
        public static void DropDatabase(string connectionString, string databaseName)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                // Identifiers cannot be parameters: QUOTENAME builds them on the server.
                const string tSql = @"
                    IF DB_ID(@dbName) IS NOT NULL
                    BEGIN
                        DECLARE @sql nvarchar(max) = N'USE [master]; ALTER DATABASE ' + QUOTENAME(@dbName) + N' SET SINGLE_USER WITH ROLLBACK IMMEDIATE; DROP DATABASE ' + QUOTENAME(@dbName) + N';';
                        EXEC (@sql);
                    END";
                using (var cmd = new SqlCommand(tSql, conn))
                {
                    cmd.CommandTimeout = 300;
                    cmd.Parameters.AddWithValue("@dbName", databaseName);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// True when the SQL Server runs on this machine, so files it reads or writes (backups,
        /// database files) are on this machine's disks.
        /// </summary>
        public static bool IsLocalServer(SqlConnection conn)
        {
            var machineName = SqlScalar<string>(conn, "SELECT CAST(SERVERPROPERTY('MachineName') AS nvarchar(128))", null);
            return machineName != null && machineName.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Major version of the server (e.g. 10 = SQL Server 2008, 11 = 2012).
        /// </summary>
        public static int GetSQLServerVersion(SqlConnection conn)
        {
            if (conn.State == ConnectionState.Closed)
                conn.Open();
            return new Version(conn.ServerVersion).Major;
        }

        /// <summary>
        /// Item1: the server has geometry support (2008 and later); Item2: it can calculate the distance to a border
        /// (2012 and later); read from the version of the server the connection string names (SettingsWrapper).
        /// </summary>
        public static Tuple<bool, bool> GetSupportForGeometryAndDistanceCalculation(string connectionString)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                return Tuple.Create(DradeVik.Tplus.Utils.StringUtils.HasSqlServerGeometrySupport(conn.ServerVersion),
                    DradeVik.Tplus.Utils.StringUtils.HasSqlServerSupportForCalculationToBorder(conn.ServerVersion));
            }
        }

        /// <summary>
        /// The server's default folder for new data files; before SQL Server 2012 (no
        /// InstanceDefaultDataPath) the folder of master's data file.
        /// </summary>
        public static string GetSqlServerDefaultDataFilePath(SqlConnection conn)
        {
            return GetSqlServerDefaultFilePath(conn, "InstanceDefaultDataPath", 0);
        }

        /// <summary>
        /// The server's default folder for new log files; before SQL Server 2012 (no
        /// InstanceDefaultLogPath) the folder of master's log file.
        /// </summary>
        public static string GetSqlServerDefaultLogFilePath(SqlConnection conn)
        {
            return GetSqlServerDefaultFilePath(conn, "InstanceDefaultLogPath", 1);
        }

        private static string GetSqlServerDefaultFilePath(SqlConnection conn, string serverProperty, int masterFileType)
        {
            const string tSql = @"
                SELECT ISNULL(CAST(SERVERPROPERTY(@property) AS nvarchar(512)),
                    (SELECT TOP(1) LEFT(physical_name, LEN(physical_name) - CHARINDEX('\', REVERSE(physical_name)) + 1)
                     FROM sys.master_files WHERE database_id = 1 AND type = @type))";
            using (var cmd = new SqlCommand(tSql, conn))
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
                cmd.Parameters.AddWithValue("@property", serverProperty);
                cmd.Parameters.AddWithValue("@type", masterFileType);
                var o = cmd.ExecuteScalar();
                return o is DBNull || o == null ? null : ((string)o).TrimEnd('\\');
            }
        }

        /// <summary>
        /// Reads header and file list of the backup file in dbRestoreInfo.DatabaseBackupFilePath
        /// (the path as the server sees it) into dbRestoreInfo. False when the file is write-protected
        /// (IsReadOnly is then set) or holds no backup set.
        /// </summary>
        public static bool GetInfoFromBackupFile(DbRestoreInfo dbRestoreInfo, SqlConnectionStringBuilder connectionStringBuilder)
        {
            var path = dbRestoreInfo.DatabaseBackupFilePath;
            dbRestoreInfo.IsReadOnly = File.Exists(path) && new FileInfo(path).IsReadOnly;
            if (dbRestoreInfo.IsReadOnly)
                return false;

            using (var conn = new SqlConnection(connectionStringBuilder.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SqlCommand("RESTORE HEADERONLY FROM DISK = @backupFile", conn))
                {
                    cmd.CommandTimeout = 300;
                    cmd.Parameters.AddWithValue("@backupFile", path);
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (!reader.Read())
                            return false;
                        dbRestoreInfo.BackupName = ReadString(reader, "BackupName");
                        dbRestoreInfo.BackupUserName = ReadString(reader, "UserName");
                        dbRestoreInfo.BackupDatabaseName = ReadString(reader, "DatabaseName");
                        dbRestoreInfo.PCName = ReadString(reader, "MachineName");
                        dbRestoreInfo.BackupStart = ReadString(reader, "BackupStartDate");
                        dbRestoreInfo.BackupEnd = ReadString(reader, "BackupFinishDate");
                    }
                }

                using (var cmd = new SqlCommand("RESTORE FILELISTONLY FROM DISK = @backupFile", conn))
                {
                    cmd.CommandTimeout = 300;
                    cmd.Parameters.AddWithValue("@backupFile", path);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Type D is a data file, L the log; the first of each kind is taken.
                            var type = ReadString(reader, "Type");
                            var size = FormatFileSize(reader["Size"]);
                            if (type == "D" && dbRestoreInfo.DatabaseLogicalNameMdf == null)
                            {
                                dbRestoreInfo.DatabaseLogicalNameMdf = ReadString(reader, "LogicalName");
                                dbRestoreInfo.DatabaseOriginalBackupPathMdf = ReadString(reader, "PhysicalName");
                                dbRestoreInfo.SizeMDF = size;
                            }
                            else if (type == "L" && dbRestoreInfo.DatabaseLogicalNameLdf == null)
                            {
                                dbRestoreInfo.DatabaseLogicalNameLdf = ReadString(reader, "LogicalName");
                                dbRestoreInfo.DatabaseOriginalBackupPathLdf = ReadString(reader, "PhysicalName");
                                dbRestoreInfo.SizeLDF = size;
                            }
                        }
                    }
                }
            }
            return true;
        }

        private static string ReadString(SqlDataReader reader, string column)
        {
            var o = reader[column];
            return o is DBNull ? null : Convert.ToString(o);
        }

        /// <summary>
        /// Bytes as megabytes, e.g. 524288000 gives "500 MB".
        /// </summary>
        private static string FormatFileSize(object bytes)
        {
            if (bytes is DBNull || bytes == null)
                return null;
            return string.Format("{0:N0} MB", Convert.ToDecimal(bytes) / (1024 * 1024));
        }

        #endregion
    }
}
