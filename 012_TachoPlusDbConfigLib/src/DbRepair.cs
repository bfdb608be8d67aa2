/*
 * Checks that the configured SQL Server database is reachable and holds the t_drivers table, then
 * brings the database and its login up to the state the application needs. Check is the entry
 * point. It connects with the application login and, when that fails, can repair orphaned database
 * users through a system-administrator connection. It then aligns the user's default schema and
 * collects the changes still needed: compatibility level, db_owner membership, CLR, the CLR
 * certificate and UNSAFE ASSEMBLY permission. SetUserSa applies all of these over one
 * administrator connection. The administrator connection settings are kept in a field after first
 * use, so later repairs in the same instance reuse them before asking again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus;
using TachoPlus.DbConfigLib.DbCreator;
using Tplus.Server.DbMaintenance;

namespace TachoPlus.DbConfigLib
{    
    /// <summary>
    /// TachoPlus Datenbank prüfen und ggf. vorhandene Benutzer(rechte) reparieren (Tabellenbesitzerproblem).
    /// </summary>
    public class DbRepair
    {
        /// <summary>
        /// Connection settings for the application login; every check in Check and every helper
        /// except the administrator steps runs with these.
        /// </summary>
        private SqlConnectionStringBuilder _sqlStringBuilder;        
        /// <summary>
        /// Administrator connection settings, null until SetSaConnectionStringBuilder is called or
        /// ConnectSA fills them through SetUserSa or RepairUser; once set, those methods try them
        /// first and only prompt again when they no longer connect.
        /// </summary>
        private SqlConnectionStringBuilder _sqlStringBuilderSa;

        /// <summary>
        /// KOnto, über den sich das Programm auf den Server einloggen soll.
        /// </summary>
        /// <param name="connStr"></param>
        public DbRepair(SqlConnectionStringBuilder connStr) : this(null, null, null, null, connStr)
        {
            //KOnntoindatan schon voreingestellt
        }


        public DbRepair(string server, string database, string uid = null, string pwd = null, SqlConnectionStringBuilder connStr = null)
        {
            // A caller-supplied builder wins over the individual server, database and credential
            // arguments, which are then ignored.
            if (connStr == null)
            {
                _sqlStringBuilder = DbAccessHelper.BuildConnectionString(server, database, uid, pwd);
            }
            else
            {
                _sqlStringBuilder = connStr;
            }
        }


        /// <summary>
        /// Gettet bei der Klasse eine SA connection, anstatt dass dies innerhalb der Klasse gesetzt wird
        /// </summary>
        /// <param name="sqlStringBuilderSa"></param>
        public void SetSaConnectionStringBuilder(SqlConnectionStringBuilder sqlStringBuilderSa)
        {
            // Presetting the administrator settings lets SetUserSa and RepairUser try them before
            // falling back to ConnectSA, which may prompt for a login.
            _sqlStringBuilderSa = sqlStringBuilderSa;
        }


        /// <summary>
        /// Prüft die Datenbank und die Rechte des Benutzers und passt sie ggf. an
        /// </summary>
        public DbStatus Check(out Tuple<string, int?> dbUserInfo, bool skipClrEnable = false, bool notify = true, bool repairIfError = true, bool doUnsafeAssemblyCheck = true)
        {            
            // The status moves through the steps below and decides which DbStatus value the caller
            // finally receives.
            DbStatus status;
            using (var sqlc = new SqlConnection(_sqlStringBuilder.ConnectionString))
            {
                // The first connection only establishes reachability and reads the current
                // database user; it is disposed before any repair so the repair does not compete
                // with it.
                status = Connect(sqlc, notify, out dbUserInfo);
                //ggf. schon bei andere Verbindungsprobleme ignorieren                
                if ((int)status < 2 || status == DbStatus.SQLVersionError) return status;
            }

            // Repair is only attempted for the two connection errors below; other failing statuses
            // skip straight to the OK check and are returned.
            if (repairIfError)
            {
                if (status == DbStatus.SqlDBConnError || status == DbStatus.SqlConnError)
                {
                    var notifyText = TextResources.GetText(6242, "Der nächste Schritt ist normalerweise notwendig, wenn die Datenbank von einem anderen Server hierher verschoben oder wiederhergestellt wurde.") + "\n" + TextResources.GetText(6243, "Verbindung zwischen Datenbank(benutzer) und Server Reparieren?");
                    // Without notify the repair runs unasked; with notify it runs only when the
                    // user confirms the question.
                    if (!notify || DbAccessHelper.Notify(notifyText, MessageBoxIcon.Question))
                    {
                        // An empty user name is passed when no user info was read; RepairUser then
                        // still fixes every orphaned user except dbo but reports null for the
                        // current one.
                        var r = RepairUser(dbUserInfo?.Item1 ?? "", !notify);

                        // Null means the current user was not among the orphaned users, so a
                        // reconnect is still worth trying; only an explicit false skips it.
                        if (!r.HasValue || r.Value)
                        {
                            using (var sqlc = new SqlConnection(_sqlStringBuilder.ConnectionString))
                            {
                                status = Connect(sqlc, notify, out dbUserInfo);
                            }
                        }
                    }
                }
            }

            // Any status below OK, including a failed reconnect, ends the check here.
            if (status < DbStatus.OK) return status;

            var dbUserName = dbUserInfo?.Item1;
            // True whenever the second item of the user info has a value; it gates both the
            // default-schema alignment and the db_owner query below.
            var userIsDbOwner = dbUserInfo?.Item2.HasValue == true;


            // The schema that owns t_drivers identifies the installation; null means the table is
            // not visible to this login or the lookup failed.
            var schema = GetInstallationSchema(_sqlStringBuilder.ConnectionString);
            if (schema == null)
            {
                if (notify)
                    DbAccessHelper.Notify(TextResources.GetText(6722, "Keine t_drivers Tabelle gefunden, Benutzer-Berechtigungsprobleme oder die Datenbank ist entweder defekt oder keine TachoPlus Datenbank", "\n"), MessageBoxIcon.Error);
                return DbStatus.TplusDBError;
            }

            // Runs before the table access test, so a wrong default schema is corrected before
            // unqualified names such as t_drivers are resolved.
            if (userIsDbOwner)
                SetDefaultSchema(notify, dbUserName, schema);


            // True means the installed or supported server assembly needs UNSAFE ASSEMBLY and the
            // user does not yet have it, so it must be granted.
            bool hasUnsafePermission = doUnsafeAssemblyCheck && DoUnsafeAssemblyPermissionCheck(dbUserName);
            

            SqlException lastError;
            using (var sqlc = new SqlConnectionWrapper(_sqlStringBuilder.ConnectionString).Connection)
            {
                // The unqualified table name depends on the user's default schema, so this probes
                // real table access as the application will use it.
                lastError = DbAccessHelper.TrySqlCmd(sqlc, "select count(*) from t_drivers");
            }
            if (lastError != null)
            {
                if (notify)
                {
                    DbAccessHelper.Notify(TextResources.GetText(6247, "Kein Zugriff auf die Tabellen möglich, überprüfen Sie die Servereinstellungen.{0}Das login {1} darf keine Adminstatorrechte haben{0}{2}", "\n", dbUserName, lastError.Message), MessageBoxIcon.Error);
                }
                return DbStatus.TplusDBError;
            }

            // Defaults to true so the level is raised whenever it cannot be read; a failed query
            // leaves dbCompat null.
            var setDbCompatabilityTo90 = true;
            using (var sqlc = new SqlConnectionWrapper(_sqlStringBuilder.ConnectionString).Connection)
            {
                // compatibility_level is a tinyint column, hence the byte cast. Example: level 80
                // keeps the flag true, level 100 clears it.
                var dbCompat = (byte?)DbAccessHelper.TrySqlScalar(sqlc, "select compatibility_level from sys.databases where name = @dbName", out lastError, new SqlParameter("@dbName", sqlc.Database));
                if (lastError != null)
                {
                    if (notify)
                    {
                        DbAccessHelper.Notify(TextResources.GetText(6248, "Fehler bei der Abfrage nach dem Datenbankkompatibilitätslevel:{0}", "\n" + lastError.Message), MessageBoxIcon.Error);
                    }
                }
                if (dbCompat.HasValue && dbCompat.Value >= 90)
                {
                    setDbCompatabilityTo90 = false;
                }
            }


            // True means db_owner must still be granted; it stays false when the second user info
            // item has no value.
            bool dbOwner = false;
            bool clrIsEnabled;
            using (var sqlc = new SqlConnectionWrapper(_sqlStringBuilder.ConnectionString).Connection)
            {
                if (userIsDbOwner)
                {
                    dbOwner = CheckIfDbOwner(notify, dbUserName, sqlc);
                }

                // value_in_use reflects the active server setting, not a configured but not yet
                // reconfigured value.
                var clrEnabledRes = (int?)DbAccessHelper.TrySqlScalar(sqlc, "SELECT count(*) FROM sys.configurations where name = 'clr enabled' and value_in_use = 1", out lastError);
                if (lastError != null && notify)
                {
                    DbAccessHelper.Notify(TextResources.GetText(6250, "Fehler bei der Abfrage nach den CLR Ausführungsrechten:{0}", "\n" + lastError.Message), MessageBoxIcon.Error);
                }

                // A failed query leaves the result null and is treated as CLR not enabled.
                clrIsEnabled = clrEnabledRes.HasValue && clrEnabledRes.Value == 1;
            }
            // CLR is only switched on when the caller allows it and it is currently off.
            var enableClr = !skipClrEnable && !clrIsEnabled;

            var addCertificate = false;
            // The certificate is only needed when CLR is or may become enabled. Example:
            // skipClrEnable true with CLR off skips this block, so addCertificate stays false.
            if (clrIsEnabled || !skipClrEnable)
            {
                try
                {
                    using (var sqlc = new SqlConnectionWrapper(_sqlStringBuilder.ConnectionString).Connection)
                    {
                        // Only the NotExist result schedules an upload; any other status is left
                        // as it is.
                        var res = AddCertificate.HasAlreadyCertificates(sqlc);

                        if (res == DbCreator.AddCertificate.CertificateStatus.NotExist)
                        {
                            addCertificate = true;
                        }
                    }
                }
                catch (SqlException e)
                {
                    if (notify)
                    {
                        DbAccessHelper.Notify(TextResources.GetText(7409, "Fehler bei der Abfrage nach dem Zertifikatslogin:{0}", "\n" + e.Message), MessageBoxIcon.Error);
                    }
                }
            }

            // First attempt is silent: ask is false, so only stored or automatically obtained
            // administrator settings are used. It also returns true when nothing needs changing,
            // which yields OK_Full right away.
            if (SetUserSa(dbUserName, dbOwner, enableClr, setDbCompatabilityTo90, addCertificate, hasUnsafePermission, false, notify))
                return DbStatus.OK_Full;


            //Es kann auch sein, dass der Benutzer die CLR Prozeduren nicht nutzen möchte
            var clrEnableIgnore = false;
            // Reached only when the silent attempt failed; the user may now decline CLR, which
            // later limits the result.
            if (enableClr)
            {
                var s = TextResources.GetText(6251, "Die Leistungsfähigkeit der Anwendung wird durch Serverseitige Berechnung wesentlich erhöht.") + "\n";
                s += " " + TextResources.GetText(6252, "Serverseitiges Ausführen von .Net CLR Prozeduren zulassen?");

                if (notify)
                {
                    // Without notify no question is asked and CLR stays requested.
                    clrEnableIgnore = !DbAccessHelper.Notify(s, MessageBoxIcon.Question);
                    if (clrEnableIgnore)
                        enableClr = false;
                }
            }


            // The summary lists only the changes that are still requested, so a declined CLR is
            // not mentioned.
            if (dbOwner || enableClr || setDbCompatabilityTo90 || addCertificate || hasUnsafePermission)
            {
                var s = TextResources.GetText(6253, "Um die Datenbank später auf den neuesten Stand aktualisieren zu können, werden folgende Anpassungen vorgenommen:{0}", "\n");
                if (setDbCompatabilityTo90)
                    s += " " + TextResources.GetText(6254, "Der Datenbankkompatibilitätslevel wird auf 90 (SQL Server2005) hochgesetzt.") + "\n";
                if (dbOwner)
                    s += " " + TextResources.GetText(6255, "Dem Benutzer {0} werden Besitzerrechte an der Datenbank eingeräumt.", dbUserName) + "\n";
                if (enableClr)
                    s += " " + TextResources.GetText(6256, "Das Ausführen von .Net CLR Prozeduren auf dem Datenbankserver wird erlaubt.") + "\n";
                if (addCertificate)
                    s += " " + TextResources.GetText(7444, "Das Zertifikat zum Überprüfen der CLR Signatur wird hochgeladen") + "\n";
                if (hasUnsafePermission)
                    s += " " + TextResources.GetText(8280, "Es wird die Berechtigung 'UNSAFE ASSEMBLY' auf den Benutzer {0} zugewiesen", dbUserName) + "\n";

                if (notify)
                    DbAccessHelper.Notify(s, MessageBoxIcon.Information);

                // This call may prompt for an administrator login when notify is set, and it shows
                // its own error list. Example: all grants succeed but CLR was declined, giving
                // OK_Limited.
                if (SetUserSa(dbUserName, dbOwner, enableClr, setDbCompatabilityTo90, addCertificate, hasUnsafePermission, notify) && !clrEnableIgnore)
                    return DbStatus.OK_Full;

                // Any failed administrator change also yields the limited status, as the
                // application can still run without them.
                return DbStatus.OK_Limited;
            }
            // Reached when nothing is left to change but CLR was declined.
            if (clrEnableIgnore)
                return DbStatus.OK_Limited;

            return DbStatus.OK_Full;
        }


        private static bool CheckIfDbOwner(bool notify, string dbUserName, SqlConnection sqlConnection)
        {
            bool dbOwner;
            try
            {
                // The result is inverted: true means the user lacks db_owner and the role must be
                // granted.
                dbOwner = !UserHasDbOwnerRight(dbUserName, sqlConnection);
            }
            catch (SqlException e)
            {
                // A failed query also requests the grant, so SetUserSa will try to add the role
                // anyway.
                dbOwner = true;
                if (notify)
                {
                    DbAccessHelper.Notify(TextResources.GetText(6249, "Fehler bei der Abfrage nach dem db_owner rechten:{0}", "\n" + e.Message), MessageBoxIcon.Error);
                }
            }

            return dbOwner;
        }


        public bool DoUnsafeAssemblyPermissionCheck(string dbUserName = null)
        {
            // Without a name the current database user is read from a fresh application
            // connection; a failed connection leaves the name null and the method returns false.
            if (string.IsNullOrEmpty(dbUserName))
            {
                using (var sqlc = new SqlConnection(_sqlStringBuilder.ConnectionString))
                {
                    Connect(sqlc, false, out var dbUserInfo);
                    dbUserName = dbUserInfo?.Item1;
                }
            }

            if (!string.IsNullOrEmpty(dbUserName))
            {
                using (var wrapper = new SqlConnectionWrapper(_sqlStringBuilder.ConnectionString))
                {
                    // The assembly already installed in the server is preferred; otherwise the
                    // version the server supports decides whether UNSAFE is required.
                    var assemblyVersionInDatabse = ClrAssemblies.GetCurrentInstalledTplusDllInSqlServer(wrapper.Connection);
                    if (!assemblyVersionInDatabse.HasValue)
                    {
                        assemblyVersionInDatabse = ClrAssemblies.GetTplusServerDllVersionSupportedInSqlServer(wrapper.Connection);
                    }

                    if (assemblyVersionInDatabse.HasValue && ClrAssemblies.DoesAssemblyRequiredUnsafePermission(assemblyVersionInDatabse.Value))
                    {
                        // Returns true only when the permission is required and missing, meaning a
                        // grant is needed.
                        return !ClrAssemblies.UserHasUnsafeAssemblyPermission(dbUserName, wrapper.Connection);
                    }
                }
            }

            return false;
        }


        private void SetDefaultSchema(bool notify, string dbUserName, string schema)
        {
            string defaultSchema = null;
            using (var wrapper = new SqlConnectionWrapper(_sqlStringBuilder.ConnectionString))
            {
                var sqlDefaultSchema = @"
                        select default_schema_name from sys.database_principals where name = @dbUserName	";
                try
                {
                    using (var cmdWrapper = new SqlCommandWrapper(sqlDefaultSchema, wrapper.Connection, wrapper.Transaction))
                    {
                        cmdWrapper.Command.Parameters.AddWithValue("@dbUserName", dbUserName);
                        using (var reader = cmdWrapper.Command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // Null when the principal has no default schema; a missing
                                // principal leaves defaultSchema null because no row is read.
                                defaultSchema = reader.GetFieldValue<string>("default_schema_name", null);
                            }
                        }
                    }

                }
                catch (SqlException ex)
                {
                    if (notify)
                    {
                        DbAccessHelper.Notify(TextResources.GetText(6245, "Fehler bei der Abfrage nach dem default Schema:{0}", "\n" + ex.Message), MessageBoxIcon.Error);
                    }
                }
            }

            // The placeholder never equals a real schema name, so an unset or unreadable default
            // schema always triggers ALTER USER and appears as "???" in the message.
            if (string.IsNullOrEmpty(defaultSchema))
                defaultSchema = "???";

            if (!defaultSchema.Equals(schema, StringComparison.OrdinalIgnoreCase))
            {
                SqlException e;
                using (var sqlc = new SqlConnectionWrapper(_sqlStringBuilder.ConnectionString).Connection)
                {
                    // Both names are wrapped in brackets with every "]" doubled, since identifiers
                    // cannot be passed as parameters here.
                    e = DbAccessHelper.TrySqlCmd(sqlc, "ALTER USER [" + dbUserName?.Replace("]", "]]") + "] WITH DEFAULT_SCHEMA=[" + schema.Replace("]", "]]") + "]");
                }

                if (notify)
                    DbAccessHelper.Notify(e == null ? TextResources.GetText(2678, "Default Schema von {0} auf {1} geändert", defaultSchema, schema) : TextResources.GetText(6246, "Fehler bein setzen des default Schemas:{0}", "\n" + e.Message), MessageBoxIcon.Information);
            }
        }


        /// <summary>
        /// Gibt das Schema für den aktuellen Benutzer zurück.
        /// </summary>
        private string GetInstallationSchema(string connectionString)
        {
            // Uses its own connection so the caller's connection state is untouched.
            using (var conn = new SqlConnectionWrapper(connectionString).Connection)
            {
                // The error output is discarded; Check only looks at whether a schema name came
                // back.
                var ret = DbAccessHelper.TrySqlScalar(conn, @"SELECT 	TABLE_SCHEMA  FROM INFORMATION_SCHEMA.TABLES where TABLE_NAME = 't_drivers'", out var e);
                return (string)ret;
            }
        }


        /// <summary>
        /// Applies all requested changes over one administrator connection and returns true only if
        /// every one of them succeeded; ask controls whether a login may be requested and
        /// notifyUser whether collected errors are shown.
        /// </summary>
        private bool SetUserSa(string dbUserName, bool setOwner, bool enableClr, bool setCompat, bool addCertificate, bool giveUserUnsafeAssemblyPermission, bool ask = true, bool notifyUser = true)
        {
            string errorMsg;
            // With nothing requested no administrator connection is opened at all.
            if (!setOwner && !enableClr && !setCompat && !addCertificate && !giveUserUnsafeAssemblyPermission) return true;
            DbStatus? status = null;
            // Stored administrator settings are tested first with a plain connect that shows no
            // messages.
            if (_sqlStringBuilderSa != null)
            {
                using (var sqlc = new SqlConnection(_sqlStringBuilderSa.ConnectionString))
                {
                    Tuple<string, int?> dbUserInfo;
                    status = Connect(sqlc, false, out dbUserInfo);
                }
            }

            // When no settings were stored or they failed, ConnectSA builds new ones, possibly
            // asking the user, and stores them in the field for later calls.
            if (!status.HasValue || status < DbStatus.OK)
                status = ConnectSA(_sqlStringBuilder, ask, null, notifyUser, null, out _sqlStringBuilderSa);


            if (status < DbStatus.OK) return false;
            else
            {

                var strErrors = "";
                var error = false;
                using (var sqlc = new SqlConnectionWrapper(_sqlStringBuilderSa.ConnectionString).Connection)
                {
                    //Alten Datenbankkompatibilitätslevel updaten falls gefordert
                    SqlException e = null;
                    // The steps are independent: each failure is added to strErrors and the
                    // remaining steps still run.
                    if (setCompat)
                    {
                        // The target is the application's database by name, so this works while
                        // the administrator connection is bound to any database.
                        e = DbAccessHelper.TrySqlCmd(sqlc, "EXEC dbo.sp_dbcmptlevel @dbname=@dbName, @new_cmptlevel=90", new SqlParameter("@dbName", _sqlStringBuilder.InitialCatalog ?? ""));
                        if (e != null)
                        {
                            strErrors += TextResources.GetText(6257, "Fehler beim Setzen des Datenbankkompatibilitätslevels:{0}", "\n" + e.Message + "\n\n");
                            error = true;
                        }
                    }


                    SqlException eDbOwner = null;
                    //Benutzer Db-Owner machen falls gefordert
                    if (setOwner)
                    {
                        // Adds the user to db_owner of the database the administrator connection
                        // is bound to, which ConnectSA sets to the application's database by
                        // default.
                        eDbOwner = DbAccessHelper.TrySqlCmd(sqlc, "EXEC sp_addrolemember N'db_owner', @dbUserName", new SqlParameter("@dbUserName", dbUserName ?? ""));
                        if (eDbOwner != null)
                        {
                            strErrors += TextResources.GetText(6258, "Fehler beim Setzen der Besitzerrechte:{0}", "\n" + eDbOwner.Message + "\n\n");
                            error = true;
                        }
                    }


                    //CLR Ausführung für Datenbank erlauben
                    SqlException eEnableClr = null;
                    if (enableClr)
                    {
                        // RECONFIGURE is only run after sp_configure succeeded, since it activates
                        // the changed value.
                        eEnableClr = DbAccessHelper.TrySqlCmd(sqlc, "EXEC sp_configure 'clr enabled', 1");
                        if (eEnableClr == null)
                        {
                            eEnableClr = DbAccessHelper.TrySqlCmd(sqlc, "RECONFIGURE");
                        }
                        if (eEnableClr != null)
                        {
                            strErrors += TextResources.GetText(6259, "Fehler beim Setzen der CLR Ausführungsrechte:{0}", "\n" + eEnableClr.Message + "\n\n");
                            error = true;
                        }
                    }


                    //Zertifikat einrichten
                    if (addCertificate)
                    {
                        try
                        {
                            // The certificate upload needs both the administrator connection and
                            // the application connection.
                            using (var sqlcApp = new SqlConnectionWrapper(_sqlStringBuilder.ConnectionString).Connection)
                            {
                                AddCertificate.AddCertificates(sqlc, sqlcApp);
                            }
                        }
                        catch (SqlException ex)
                        {
                            strErrors += TextResources.GetText(7410, "Fehler beim Einrichten des CLR Zertifikats:") + "\n" + ex.Message + "\n\n";
                            error = true;
                        }
                    }

                    // The grant is only tried when requested; its error text comes back through
                    // errorMsg.
                    if (giveUserUnsafeAssemblyPermission && !GiveUserUnsafeAssemblyPermission(dbUserName, sqlc, out errorMsg))
                    {
                        strErrors += errorMsg;
                        error = true;
                    }

                    if (notifyUser && strErrors.Length > 0)
                        DbAccessHelper.Notify(strErrors, MessageBoxIcon.Error);

                    // Errors are shown once as one combined message rather than per step.
                    return !error;
                }
            }
        }

        private static bool GiveUserUnsafeAssemblyPermission(string dbUserName, SqlConnection sqlConnectionSa, out string errorMessage)
        {
            errorMessage = null;
            // The exception is only read when the grant failed.
            var success = ClrAssemblies.GiveUserUnsafeAssemblyPermission(dbUserName, sqlConnectionSa, out var assEx);
            if (!success)
            {
                errorMessage = TextResources.GetText(8287, "Fehler beim UNSAFE ASSEMBLY berechtigung ausführen. Db Benutzer {0}: \n{1}", dbUserName, assEx.Message);
            }

            return success;
        }

        /// <summary>
        /// Holds the latest informational server message from the repair connections; the initial
        /// dash is shown when none arrived, and it is not reset between calls.
        /// </summary>
        private string _lastServerMsg = "-";
        /// <summary>
        /// Repariert die Nutzergegenstände, die in der angegebenen Datenbank angelegt sind.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="hideMessage"></param>
        /// <param name="database">Datenbank für die SA-Verbindung, sonst die Datenbank der bestehenden Verbindung</param>
        public bool? RepairUser(string user, bool hideMessage, string database = null)
        {
            DbStatus status;
            
            // Without stored settings ConnectSA asks for an administrator login and stores the
            // result; otherwise the stored settings are only tested for reachability.
            if (_sqlStringBuilderSa == null)
            {
                status = ConnectSA(_sqlStringBuilder, true, database, true, null, out _sqlStringBuilderSa);
            }
            else
            {
                using (var sqlcSa = new SqlConnection(_sqlStringBuilderSa.ConnectionString))
                {
                    status = DbAccessHelper.ConnectNoUser(sqlcSa, true);
                }
            }

            if (status < DbStatus.OK) return false;

            try
            {
                using (var saSqlConnWrapper = new SqlConnectionWrapper(_sqlStringBuilderSa.ConnectionString))
                {
                    // Server informational output, such as the report of sp_change_users_login, is
                    // captured into _lastServerMsg.
                    saSqlConnWrapper.Connection.InfoMessage += sqlc_InfoMessage;
                    //Ungebundene Benutzer
                    var loginList = GetListOfOrphanUsers(saSqlConnWrapper);

                    // Stays null when the requested user is not among the orphaned users, which
                    // Check treats as worth a reconnect.
                    bool? currentUserFixed = null;
                    if (loginList.Count > 0)
                    {
                        foreach (var userName in loginList)
                        {
                            // dbo is skipped because it is mapped to the database owner and is not
                            // repaired through Auto_Fix.
                            if (!userName.Equals("dbo", StringComparison.OrdinalIgnoreCase))
                            {
                                // Each user is fixed over its own connection; the application
                                // password is passed so Auto_Fix can create a missing login with
                                // it.
                                bool fixedUser = FixOrphanUser(_sqlStringBuilderSa.ConnectionString, userName, _sqlStringBuilder.Password);
                                if (userName.Equals(user, StringComparison.OrdinalIgnoreCase))
                                    currentUserFixed = fixedUser;
                            }
                        }
                    }
                    // The success dialog shows only the last captured server message, not one per
                    // user.
                    if (!hideMessage)
                    {
                        DbAccessHelper.Notify(
                            TextResources.GetText(6260, "Prozedur sp_change_users_login wurde erfolgreich ausgeführt:") + "\n" + _lastServerMsg,
                            MessageBoxIcon.Information);
                    }
                    return currentUserFixed;
                }
            } 
            catch (SqlException e)
            {
                // Errors are shown even when hideMessage is set.
                DbAccessHelper.Notify(TextResources.GetText(6261, "Fehler beim Ausführen von sp_change_users_login (Auto_Fix):{0}", "\n" + e.Message),
                                   MessageBoxIcon.Error);
            }
            return false;
        }


        /// <summary>
        /// Überprüft, ob der übergebene Benutzer in der connection in (mindestens) einer Datenbank db_owner Rechte hat.
        /// </summary>
        /// <param name="dbUserName"></param>
        /// <param name="conn"></param>
        public static bool UserHasDbOwnerRight(string dbUserName, SqlConnection conn)
        {
            // A sysadmin counts as owner directly; otherwise membership in db_owner of the
            // connection's current database is counted, so any positive count returns true.
            using (var cmd = new SqlCommand(@"
                    IF (IS_SRVROLEMEMBER('sysadmin', @dbUserName) = 1) BEGIN 
                        SELECT 1
                    END ELSE BEGIN
					    SELECT COUNT(*) FROM sys.database_principals as a 
						    INNER JOIN sys.database_role_members as b on a.principal_id = b.member_principal_id
						    INNER JOIN sys.database_principals as c on b.role_principal_id = c.principal_id
						    WHERE a.name = @dbUserName and c.name = 'db_owner'
                    END
                ", conn, null))
            {
                // The parameter is only added for a non-empty name.
                if (!string.IsNullOrEmpty(dbUserName))
                {
                    cmd.Parameters.AddWithValue("@dbUserName", dbUserName);
                }
                return (int)cmd.ExecuteScalar() > 0;
            }
        }


        /// <summary>
        /// Repariert einen Datenbankbenutzer innerhalb der tplus_maps Datenbank (vorher muss die Verbindung authentifiziert sein).
        /// </summary>
        /// <param name="adminConnection"></param>
        /// <param name="user"></param>
        public static void FixUserDbTmaps(SqlConnection adminConnection, string user)
        {
            try
            {
                // Switching databases changes the given connection, so the caller's later commands
                // run in the geo database.
                adminConnection.ChangeDatabase(TachoPlus.Properties.MainProperties.DefaultGeoSupportDatabaseName);
            }
            catch (SqlException e)
            {
                // Error 911 means the database does not exist, and the repair is then skipped
                // silently. Other errors are passed on to the caller.
                if (e.Number == 911)
                    return;
                throw;
            }
            using (var cmd = adminConnection.CreateCommand())
            {
                // Creates the database user if missing, grants read access and execute on the dbo
                // schema, then maps the user to its login by name; QUOTENAME brackets the name
                // inside the dynamic GRANT.
                var sql = @"
                IF USER_ID(@user) IS NULL
	                exec sp_adduser @user

	            EXEC sp_addrolemember 'db_datareader', @user
	            DECLARE @grantSql nvarchar(max) = N'GRANT EXECUTE ON SCHEMA::dbo TO ' + QUOTENAME(@user) + N';';
	            EXEC (@grantSql);

	            EXEC sp_change_users_login 'Auto_Fix', @user
                ";
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@user", user);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Repariert einen Datenbankbenutzer innerhalb der tplus_documents Datenbank (vorher muss die Verbindung authentifiziert sein).
        /// </summary>
        /// <param name="adminConnection"></param>
        /// <param name="user"></param>
        public static void FixUserDbTdocuments(SqlConnection adminConnection, string user)
        {
            try
            {
                // Same sequence as FixUserDbTmaps for the documents database, but the user gets
                // db_owner instead of db_datareader.
                adminConnection.ChangeDatabase(TachoPlus.Properties.MainProperties.DocumentsDatabaseName);
            }
            catch (SqlException e)
            {
                // Error 911 means the documents database does not exist and the repair is skipped;
                // other errors reach the caller.
                if (e.Number == 911)
                    return;
                throw;
            }
            using (var cmd = adminConnection.CreateCommand())
            {
                var sql = @"
                IF USER_ID(@user) IS NULL
	                exec sp_adduser @user

	            EXEC sp_addrolemember 'db_owner', @user
	            DECLARE @grantSql nvarchar(max) = N'GRANT EXECUTE ON SCHEMA::dbo TO ' + QUOTENAME(@user) + N';';
	            EXEC (@grantSql);

	            EXEC sp_change_users_login 'Auto_Fix', @user
                ";
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@user", user);
                cmd.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Returns the administrator connection string for the given database, master by default,
        /// or null when no working administrator connection could be built.
        /// </summary>
        internal static string GetSaConnectionString(SqlConnectionStringBuilder connectionBuilder, string database = "master")
        {
            using (new SqlConnectionWrapper(connectionBuilder.ConnectionString).Connection)
            {
                var inst = new DbRepair(connectionBuilder);
                // ConnectSA may prompt, since ask and notifyUser are both true.
                var status = ConnectSA(connectionBuilder, true, database, true, null, out var saConnBuilder);
                if (status < DbStatus.OK) return null;
                return saConnBuilder.ConnectionString;
            }
        }

        #region Helper

        /// <summary>
        /// Baut anhand des bestehenden ConnectionStrings einen ConnectionString
        /// des Systemadministrators auf und prüft die Verbindung.
        /// </summary>
        /// <param name="connectionStringBuilder"></param>
        /// <param name="ask"></param>
        /// <param name="database"></param>
        /// <param name="notifyUser"></param>
        /// <param name="infoTextWhenRequestingSaLogin"></param>
        /// <param name="saConnectionStringBuilder"></param>
        public static DbStatus ConnectSA(SqlConnectionStringBuilder connectionStringBuilder, bool ask, string database, bool notifyUser, string infoTextWhenRequestingSaLogin, out SqlConnectionStringBuilder saConnectionStringBuilder)
        {
            // The helper may ask for a login when ask is true; its status is checked only after
            // the database has been set.
            var status = DbAccessHelper.GetSaConnectionStringBuilder(connectionStringBuilder, ask, infoTextWhenRequestingSaLogin, null, null, out saConnectionStringBuilder);
            // Without an explicit database the administrator connection targets the application's
            // database.
            if (string.IsNullOrEmpty(database))
            {
                database = connectionStringBuilder.InitialCatalog;
            }
            saConnectionStringBuilder.InitialCatalog = database;
            if (status < DbStatus.OK) return status;
            try
            {
                using (var sqlc = new SqlConnection(saConnectionStringBuilder.ConnectionString))
                {
                    // The connection is opened once only to prove the login can reach the chosen
                    // database.
                    sqlc.Open();
                }
            }
            catch (SqlException e)
            {
                // Error 916 is the login lacking access to the database; since the generic branch
                // below belongs to the 911 check, notifyUser also shows the generic error after
                // this message.
                if (e.Number == 916)
                {
                    if (notifyUser)
                    {
                        DbAccessHelper.Notify(TextResources.GetText(6262, "Der verwendete Login hat nicht genügend Rechte für den Zugriff auf {0}",
                                                  saConnectionStringBuilder.InitialCatalog),
                                           MessageBoxIcon.Error);
                    }
                }
                // Error 911 is a database that does not exist on the server.
                if (e.Number == 911)
                {
                    if (notifyUser)
                    {
                        DbAccessHelper.Notify(TextResources.GetText(6263, "Die Datenbank {0} scheint auf dem Server nicht vorhanden zu sein.{1} Überprüfen sie den Datenbanknamen (der Standarddatenbankname ist db_tplus).",
                                                  saConnectionStringBuilder.InitialCatalog, "\n"),
                                           MessageBoxIcon.Stop);
                    }
                }
                else if (notifyUser)
                {
                    DbAccessHelper.Notify(TextResources.GetText(2696, "Fehler: {0}", e.Message), MessageBoxIcon.Error);
                }
                // Every failure to open is reported as a database connection error, whatever the
                // server error number.
                return DbStatus.SqlDBConnError;
            }

            return status;
        }






        #endregion


        #region Privat




        /// <summary>
        /// Setzt die globale connecion.
        /// </summary>
        private DbStatus Connect(SqlConnection sqlc, bool notify, out Tuple<string, int?> dbUserInfo)
        {
            dbUserInfo = null;
            // Opens the given connection; it stays open for the user lookup and is disposed by the
            // caller.
            var status = DbAccessHelper.ConnectNoUser(sqlc, notify);

            if (status != DbStatus.OK)
                return status;

            SqlException e;
            // A failed lookup is only reported; the method still returns OK, so callers must
            // handle missing user info.
            dbUserInfo = DbAccessHelper.GetCurrentDbUserFromConnection(sqlc, out e);
            if (e != null)
            {
                if (notify)
                {
                    DbAccessHelper.Notify(TextResources.GetText(6264, "Fehler bei der Abfrage nach dem usernamen:{0}", "\n" + e.Message), MessageBoxIcon.Error);
                }
            }

            return DbStatus.OK;
        }


        private List<string> GetListOfOrphanUsers(SqlConnectionWrapper saSqlConnWrapper)
        {
            var loginList = new List<string>();
            // The Report action lists database users whose security identifier matches no server
            // login.
            using (var dbWrapperSa = new SqlCommandWrapper("exec sp_change_users_login @Action = 'Report';", saSqlConnWrapper.Connection, saSqlConnWrapper.Transaction))
            {
                using (var rdr = dbWrapperSa.Command.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        string login = rdr.GetFieldValue<string>("UserName", null);
                        // Rows without a user name are skipped.
                        if (!string.IsNullOrEmpty(login))
                        {
                            loginList.Add(login);
                        }
                    }
                }
            }

            return loginList;
        }


        private bool FixOrphanUser(string saConnectionString, string userName, string password)
        {
            // With Auto_Fix, a user whose login is missing gets a login created with the given
            // password; a matching login is linked by name.
            string cmd = "EXEC sp_change_users_login 'Auto_Fix', @userName, NULL, @Password;";

            using (var saSqlConnWrapper = new SqlConnectionWrapper(saConnectionString))
            {
                saSqlConnWrapper.Connection.InfoMessage += sqlc_InfoMessage;
                using (SqlCommandWrapper dbWrapperSa = new SqlCommandWrapper(cmd, saSqlConnWrapper.Connection, saSqlConnWrapper.Transaction))
                {
                    // Five minutes, to allow for slow login creation and mapping.
                    dbWrapperSa.Command.CommandTimeout = 300;
                    dbWrapperSa.Command.Parameters.AddWithValue("@userName", userName);
                    dbWrapperSa.Command.Parameters.AddWithValue("@Password", password);
                    dbWrapperSa.Command.ExecuteNonQuery();
                    dbWrapperSa.CommitAndClose();
                }
                // The same administrator connection is then used to repair the user in the geo
                // database.
                FixUserDbTmaps(saSqlConnWrapper.Connection, userName);
            }
            // Returns true on every normal completion; failures surface as exceptions, which
            // RepairUser catches.
            return true;
        }

        #endregion



        private void sqlc_InfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            // Each message overwrites the previous one, so only the latest server message is kept.
            _lastServerMsg = e.Message;
        }
    }
}
