/*
 * Upgrades a customer's main SQL Server database together with its companion documents database,
 * and moves a customer's databases, telematic plans and job plans from one server instance to
 * another. Upgrade checks that the server assembly file exists, compares the stored schema version
 * with the one in code, runs the main upgrade when needed, then creates the documents database if
 * it is absent and upgrades it, folding every outcome into one DbUpgradeStatus.
 * MoveCustomerDatabase runs four steps in a fixed order: detach on the source, copy the files and
 * attach on the destination, then move telematic plans and job plans. The first failing step ends
 * the chain with false, and earlier steps are not reversed. The connection string and names fixed
 * in the constructor are shared by Upgrade and MoveJobPlans.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using TachoPlus.DbConfigLib;
using TachoPlus.DbConfigLib.DbTdocuments;
using TachoPlus.DbUpgrader;
using TPlus.Wrapper.Job;
using TPlus.Wrapper.Telematic;
using GaltaFen.DataContract.Enums;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using GaltaFen.DataContract.Job;
using GaltaFen.DataContract.Message;
using Tplus.Server.DbMaintenance;
using DbUpgradeStatus = GaltaFen.DataContract.Message.DbUpgradeStatus;

namespace TPlus.Wrapper.DbUpgrader
{
    public class DbUpgraderWrapper
    {
        /// <summary>
        /// Connection string of the main database, including its catalog; Upgrade opens it, copies
        /// it for the documents database, and MoveJobPlans rewrites its server part for moved
        /// plans.
        /// </summary>
        private readonly string _connectionString;
        /// <summary>
        /// Upgrader whose Db_current_ver, Db_updateTo_ver and Db_compatible_ver are passed to
        /// DBUpgrade after LoadDBVersion has run on it, so that load must come first.
        /// </summary>
        private readonly UpgradeDb _dbUpgrade;
        /// <summary>
        /// Main catalog name with the CommonSettings postfix appended; a catalog "Fleet" and a
        /// postfix "_docs" would give "Fleet_docs".
        /// </summary>
        private readonly string _documentsDatabaseName;
        private readonly string _databaseName;
        /// <summary>
        /// Only used when the documents database does not exist and must be created under the sa
        /// login.
        /// </summary>
        private readonly string _saPassword;

        public DbUpgraderWrapper(string connectionString, string saPassword)
        {
            _connectionString = connectionString;
            _dbUpgrade = new UpgradeDb(_connectionString, 0L);
            // InitialCatalog of the given connection string, which is an empty string when the
            // string names no catalog.
            _databaseName = (new SqlConnectionStringBuilder(_connectionString)).InitialCatalog;
            _documentsDatabaseName = _databaseName + (new CommonSettings()).DocumentDatabasePostfix;
            _saPassword = saPassword;
        }

        /// <summary>
        /// Returns one status for both databases. Exceptions in the documents step give
        /// DocumentsUpgradeFailed and replace any earlier result. Exceptions before it, such as a
        /// failing Open or version load, give Failed.
        /// </summary>
        public DbUpgradeStatus Upgrade(string basePath)
        {
            DbUpgradeStatus ret;
            try
            {
                using (var connection = new SqlConnection(_connectionString))
                {
                    connection.Open();
                    // The server reports which server DLL version it supports; the file name
                    // derived from it must exist under basePath with ".dll" appended, otherwise
                    // MissingFile is returned before any schema or documents work.
                    TplusServerDllVersion tdllVer = ClrAssemblies.GetTplusServerDllVersionSupportedInSqlServer(connection);
                    string tplusServerDllName = ClrAssemblies.GetTplusServerDllName(tdllVer, out bool bSqlAsync);
                    if (!File.Exists(Path.Combine(basePath, tplusServerDllName + ".dll")))
                        return DbUpgradeStatus.MissingFile; // dlls are downgraded

                    var reqVer = UpgradeDb.GetLatestVersionInCode();
                    // The status of this load is the provisional result; only NeedsUpdate leads to
                    // the upgrade below, and any other status goes straight on to the documents
                    // step.
                    ret = _dbUpgrade.LoadDBVersion(connection, reqVer);

                    if (ret == DbUpgradeStatus.NeedsUpdate)
                    {
                        // Upgrades from the loaded current version towards the target, also
                        // passing the compatible version and the DLL version found above so the
                        // matching assembly can be reloaded.
                        var reloadStatus = _dbUpgrade.DBUpgrade(connection, basePath, _dbUpgrade.Db_current_ver, _dbUpgrade.Db_updateTo_ver, _dbUpgrade.Db_compatible_ver, tdllVer);
                        // Maps the reload outcome; a ReloadAssemblyStatus not listed here leaves
                        // ret at NeedsUpdate.
                        switch (reloadStatus)
                        {
                            case ReloadAssemblyStatus.allok:
                                ret = DbUpgradeStatus.Upgraded;
                                break;
                            case ReloadAssemblyStatus.unknownerror:
                                ret = DbUpgradeStatus.AssemblyReloadFailed;
                                break;
                            case ReloadAssemblyStatus.filenotfound:
                                ret = DbUpgradeStatus.MissingFile;
                                break;
                        }
                    }
                    // The documents database is checked whatever the main result was, including
                    // after a failed assembly reload.
                    try
                    {
                        var dbTplusDocumentsBuilder = new SqlConnectionStringBuilder(_connectionString);
                        // Only Item1 of the returned tuple, the add-on status, decides what
                        // happens next.
                        var dbStatus = UpgradeDbTplusDocuments.GetDbUpgradeStatus(dbTplusDocumentsBuilder, _documentsDatabaseName);
                        if (dbStatus.Item1 == DbAddonStatus.Inexisting)
                        {
                            // Creation uses the sa login with _saPassword and keeps the server and
                            // other settings of the main connection string; this builder also
                            // serves the status re-check below.
                            dbTplusDocumentsBuilder = new SqlConnectionStringBuilder(_connectionString)
                            {
                                UserID = "sa",
                                Password = _saPassword
                            };
                            using (var conn = new SqlConnectionWrapper(dbTplusDocumentsBuilder.ConnectionString).Connection)
                            {
                                // Data and log files go to the server's default directories, named
                                // after the documents database with .mdf and .ldf, for example
                                // Fleet_docs.mdf and Fleet_docs.ldf.
                                string dbDefaultDataFilePath = DbAccessHelper.GetSqlServerDefaultDataFilePath(conn);
                                dbDefaultDataFilePath = Path.Combine(dbDefaultDataFilePath, _documentsDatabaseName + ".mdf");
                                string dbDefaultLogFilePath = DbAccessHelper.GetSqlServerDefaultLogFilePath(conn);
                                dbDefaultLogFilePath = Path.Combine(dbDefaultLogFilePath, _documentsDatabaseName + ".ldf");
                                // CREATE DATABASE is issued from master because the target catalog
                                // does not exist yet; the builder keeps master until the upgrade
                                // below sets the documents catalog.
                                dbTplusDocumentsBuilder.InitialCatalog = "master";
                                DbTdocumentsUtils.CreateDatabase(dbTplusDocumentsBuilder.ConnectionString, _documentsDatabaseName, _databaseName, dbDefaultDataFilePath, dbDefaultLogFilePath, "tplus");
                            }
                            dbStatus = UpgradeDbTplusDocuments.GetDbUpgradeStatus(dbTplusDocumentsBuilder, _documentsDatabaseName);
                        }
                        if (DbAddonStatus.NeedsUpdate == dbStatus.Item1)
                        {
                            // When the documents database already existed, the builder still
                            // carries the main login and catalog, so the catalog is switched here
                            // before upgrading.
                            dbTplusDocumentsBuilder.InitialCatalog = _documentsDatabaseName;
                            (new UpgradeDbTplusDocuments(dbTplusDocumentsBuilder.ConnectionString)).DBUpgrade().GetAwaiter().GetResult();
                            // A documents upgrade raises only Upgraded or UpToDate to Upgraded;
                            // UpToDate main plus an upgraded documents database gives Upgraded,
                            // while MissingFile or AssemblyReloadFailed stays.
                            if (ret == DbUpgradeStatus.Upgraded || ret == DbUpgradeStatus.UpToDate)
                            {
                                ret = DbUpgradeStatus.Upgraded;
                            }
                        }
                    }
                    catch
                    {
                        ret = DbUpgradeStatus.DocumentsUpgradeFailed;
                    }
                }
            }
            catch
            {
                ret = DbUpgradeStatus.Failed;
            }

            return ret;
        }

        /// <summary>
        /// Each step's false result is turned into an exception so one catch yields false; the
        /// exception text is not passed on. The detach runs on the source server, the copy and
        /// attach run on the destination, and the plans move between the two base databases.
        /// </summary>
        public bool MoveCustomerDatabase(Guid customerDatabaseId, string sourceCustomerBaseDb, string destinationCustomerBaseDb, string sourceCustomerMasterDb, string destinationCustomerMasterDb, string sourceServerInstance, string destinationServerInstance, string defaultTachoPlusUserPassword, string sourceUncCredentials)
        {
            try
            {
                string dbName = string.Empty;
                string dbDataFilePath = string.Empty;
                string dbLogFilePath = string.Empty;
                string dbDocumentsName = string.Empty;
                string dbDocumentsDataFilePath = string.Empty;
                string dbDocumentsLogFilePath = string.Empty;

                // Host part of the instance name: the text before the first backslash, or the
                // whole string if there is none or it comes first; "SRCHOST\INST" gives "SRCHOST".
                string sourceTachoMasterServer = sourceServerInstance.Substring(0, sourceServerInstance.IndexOf("\\", StringComparison.InvariantCulture) > 0 ? sourceServerInstance.IndexOf("\\", StringComparison.InvariantCulture) : sourceServerInstance.Length);
                // UNC prefix such as \\SRCHOST\, which MigrateDatabase joins with the source
                // directory turned into an admin share path, like \\SRCHOST\D$\Data.
                sourceTachoMasterServer = "\\\\" + sourceTachoMasterServer + "\\";

                // The ref values filled by the detach are the file paths and database names that
                // MigrateDatabase needs.
                if (!DetachSourceDatabase(customerDatabaseId, sourceCustomerMasterDb, ref dbName, ref dbDataFilePath, ref dbLogFilePath, ref dbDocumentsName, ref dbDocumentsDataFilePath, ref dbDocumentsLogFilePath))
                    throw new Exception("DetachSourceDatabase");

                if (!MigrateDatabase(destinationCustomerMasterDb, sourceUncCredentials, sourceTachoMasterServer, dbDataFilePath, dbLogFilePath, dbDocumentsDataFilePath, dbDocumentsLogFilePath, dbName, dbDocumentsName))
                    throw new Exception("MigrateDatabase");

                // Plans move only after both databases are attached on the destination; these
                // steps get the full instance names, not the UNC prefix.
                if (!MoveTelematicPlans(customerDatabaseId, sourceCustomerBaseDb, destinationCustomerBaseDb, sourceServerInstance, destinationServerInstance))
                    throw new Exception("MoveTelematicPlans");

                if (!MoveJobPlans(customerDatabaseId, sourceCustomerBaseDb, destinationCustomerBaseDb, sourceServerInstance, destinationServerInstance, defaultTachoPlusUserPassword))
                    throw new Exception("MoveJobPlans");
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies every telematic plan of the customer to the destination as a new row and deletes
        /// each source plan only after its save returned a positive id. Once ret is false, later
        /// plans are neither saved nor deleted, so they stay on the source. An empty list returns
        /// true.
        /// </summary>
        private bool MoveTelematicPlans(Guid customerDatabaseId, string sourceCustomerBaseDb, string destinationCustomerBaseDb, string sourceTachoMasterDbServer, string destinationTachoMasterDbServer)
        {
            var ret = true;
            var sourceTelematicWrapper = new TelematicWrapper(sourceCustomerBaseDb);
            var telematicPlans = sourceTelematicWrapper.GetTelematicPlans(customerDatabaseId);

            var destinationTelematicWrapper = new TelematicWrapper(destinationCustomerBaseDb);
            foreach (var telematicPlan in telematicPlans)
            {
                var id = telematicPlan.Id;
                // Id 0 makes the destination insert a new plan instead of updating one with the
                // source id.
                telematicPlan.Id = 0;
                // Plain text replacement, so every occurrence of the source instance name in the
                // plan's connection string changes; "Data Source=OLD\A" becomes "Data
                // Source=NEW\B".
                telematicPlan.ConnectionString = telematicPlan.ConnectionString.Replace(sourceTachoMasterDbServer, destinationTachoMasterDbServer);

                // The && short-circuits, so after a failure no further save is attempted.
                ret = ret && destinationTelematicWrapper.SaveTelematicPlan(telematicPlan) > 0;

                if (ret)
                {
                    // A failed delete also sets ret false, which stops the remaining plans from
                    // moving.
                    ret = sourceTelematicWrapper.DeleteTelematicPlan(id);
                }
            }

            return ret;
        }

        /// <summary>
        /// Same save-then-delete pattern as MoveTelematicPlans, but each listed plan is reloaded in
        /// full so its triggers, actions and notifications travel with it.
        /// </summary>
        private bool MoveJobPlans(Guid customerDatabaseId, string sourceCustomerBaseDb, string destinationCustomerBaseDb, string sourceTachoMasterDbServer, string destinationTachoMasterDbServer, string defaultTachoPlusUserPassword)
        {
            var ret = true;
            var sourceJobWrapper = new JobWrapper(sourceCustomerBaseDb);
            var jobPlans = sourceJobWrapper.GetJobPlans(customerDatabaseId, false);

            var destinationJobWrapper = new JobWrapper(destinationCustomerBaseDb);
            // Saved plans get this wrapper's own connection string with the instance name swapped,
            // computed once for all plans.
            var connectionString = _connectionString.Replace(sourceTachoMasterDbServer, destinationTachoMasterDbServer);
            foreach (var jobPlan in jobPlans)
            {
                var jobPlanReal = sourceJobWrapper.GetFullJobPlan(jobPlan.Id);
                var id = jobPlanReal.Id;
                // The plan and all its child rows get Id 0 so the destination inserts them as new
                // rows; null child lists are skipped.
                jobPlanReal.Id = 0;
                if (jobPlanReal.Triggers != null)
                {
                    foreach (var triger in jobPlanReal.Triggers)
                    {
                        triger.Id = 0;
                    }
                }
                if (jobPlanReal.Actions != null)
                {
                    foreach (var action in jobPlanReal.Actions)
                    {
                        action.Id = 0;
                    }
                }
                if (jobPlanReal.Notifications != null)
                {
                    foreach (var notify in jobPlanReal.Notifications)
                    {
                        notify.Id = 0;
                    }
                }

                // Saved with the plan's own login and user id but the given default password,
                // under the same customer database id.
                ret = ret && destinationJobWrapper.SaveJobPlan(jobPlanReal,
                    connectionString, 
                    jobPlanReal.TachoUserLogin, 
                    defaultTachoPlusUserPassword, 
                    jobPlanReal.TachoUserId, 
                    customerDatabaseId) > 0;

                if (ret)
                {
                    ret = sourceJobWrapper.DeleteJobPlan(id);
                }
            }

            return ret;
        }

        /// <summary>
        /// Finds the databases on the source whose names contain the customer id, takes the main
        /// and documents databases offline, sets them to single user and detaches them, then
        /// returns their names and file paths. A path containing "_documents" marks the documents
        /// files; type 0 rows are data files and type 1 rows are log files. The method returns true
        /// on every path that does not throw; with no result row the ref values stay as passed in.
        /// </summary>
        private bool DetachSourceDatabase(Guid customerDatabaseId, string sourceCustomerMasterDb, ref string dbName, ref string dbDataFilePath, ref string dbLogFilePath, ref string dbDocumentsName, ref string dbDocumentsDataFilePath, ref string dbDocumentsLogFilePath)
        {
            const string query =
            @"
DECLARE @customerDatabaseId nvarchar(max) = ''
SET @customerDatabaseId = '%{0}%'

DECLARE @dbName NVARCHAR(MAX) = ''
DECLARE @dbDataFilePath NVARCHAR(MAX) = ''
DECLARE @dbLogFilePath NVARCHAR(MAX) = ''
DECLARE @dbDocumentsName NVARCHAR(MAX) = ''
DECLARE @dbDocumentsDataFilePath NVARCHAR(MAX) = ''
DECLARE @dbDocumentsLogFilePath NVARCHAR(MAX) = ''


DECLARE @databasesInfo TABLE (name nvarchar(128), type tinyint, physical_name nvarchar(260))

INSERT INTO @databasesInfo 
SELECT
	dbs.name,
	mfs.type,
	mfs.physical_name
FROM
	master.sys.databases as dbs
	inner join master.sys.master_files as mfs
		on dbs.database_id = mfs.database_id
WHERE
	dbs.name like @customerDatabaseId
ORDER BY
	mfs.database_id, mfs.type

SELECT @dbName = name FROM @databasesInfo WHERE type = 0 and physical_name not like '%{1}%'
SELECT @dbDocumentsName = name FROM @databasesInfo WHERE type = 0 and physical_name like '%{2}%'

SELECT @dbDataFilePath = physical_name FROM @databasesInfo WHERE type = 0 and physical_name not like '%{3}%'
SELECT @dbDocumentsDataFilePath = physical_name FROM @databasesInfo WHERE type = 0 and physical_name like '%{4}%'

SELECT @dbLogFilePath = physical_name FROM @databasesInfo WHERE type = 1 and physical_name not like '%{5}%'
SELECT @dbDocumentsLogFilePath = physical_name FROM @databasesInfo WHERE type = 1 and physical_name like '%{6}%'

DECLARE @sqlQuery NVARCHAR(MAX) = ''

SET @sqlQuery = N'
ALTER DATABASE [' + @dbName + '] SET OFFLINE WITH ROLLBACK IMMEDIATE
ALTER DATABASE [' + @dbName + '] SET SINGLE_USER WITH ROLLBACK IMMEDIATE
EXEC master.dbo.sp_detach_db @dbname = N''' + @dbName + '''
WAITFOR DELAY ''00:00:00.400''
ALTER DATABASE [' + @dbDocumentsName + '] SET OFFLINE WITH ROLLBACK IMMEDIATE
ALTER DATABASE [' + @dbDocumentsName + '] SET SINGLE_USER WITH ROLLBACK IMMEDIATE
EXEC master.dbo.sp_detach_db @dbname = N''' + @dbDocumentsName + '''
WAITFOR DELAY ''00:00:00.400''
'

EXECUTE sp_executesql @sqlQuery

SELECT
	@dbName as [dbName], @dbDataFilePath as [dbDataFilePath], @dbLogFilePath as [dbLogFilePath], 
	@dbDocumentsName as [dbDocumentsName], @dbDocumentsDataFilePath as [dbDocumentsDataFilePath], @dbDocumentsLogFilePath as [dbDocumentsLogFilePath]
";

            // The Guid fills {0} in its default hyphenated form inside a LIKE pattern, and all six
            // remaining placeholders get the same "_documents" marker.
            using (var cmd = new SqlCommandWrapper(string.Format(query, customerDatabaseId, "_documents", "_documents", "_documents", "_documents", "_documents", "_documents"), sourceCustomerMasterDb).Command) 
            {
                // Allows up to an hour for offline, single-user and detach commands on both
                // databases.
                cmd.CommandTimeout = 3600;
                using (var reader = cmd.ExecuteReader())
                {
                    // The batch ends with a single SELECT of the six variables, read here by
                    // column name.
                    if (reader.Read())
                    {
                        dbName = reader.GetFieldValue<string>("dbName");
                        dbDataFilePath = reader.GetFieldValue<string>("dbDataFilePath");
                        dbLogFilePath = reader.GetFieldValue<string>("dbLogFilePath");
                        dbDocumentsName = reader.GetFieldValue<string>("dbDocumentsName");
                        dbDocumentsDataFilePath = reader.GetFieldValue<string>("dbDocumentsDataFilePath");
                        dbDocumentsLogFilePath = reader.GetFieldValue<string>("dbDocumentsLogFilePath");
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs four batches against the destination master: move the files, attach the main
        /// database, attach the documents database, and relink database users. It returns true on
        /// every path that does not throw.
        /// </summary>
        private bool MigrateDatabase(string destinationCustomerMasterDb, string sourceUncCredentials, string sourceUnc, string dbDataFilePath, string dbLogFilePath, string dbDocumentsDataFilePath, string dbDocumentsLogFilePath, string dbName, string dbDocumentsName)
        {
            // Splits each path at its last backslash. D:\Data\Cust.mdf gives the file Cust.mdf and
            // the directory D:\Data, which becomes D$\Data after the UNC prefix and is mapped to
            // drive T:; the log directory is mapped to U:. Documents files are copied through the
            // same two drives, so they must sit in the same directories as the main files. The
            // target is the default data or log path cut at its last backslash, so E:\SQLData\
            // gives E:\SQLData. Robocopy /MOV deletes the source files after copying, and
            // xp_cmdshell is enabled for the copy and disabled again afterwards.
            var query =
            @"
DECLARE @sqlQuery NVARCHAR(MAX) = ''

DECLARE @dbDataFile NVARCHAR(MAX) = RIGHT(@dbDataFilePath,CHARINDEX('\',REVERSE(@dbDataFilePath))-1)
DECLARE @dbLogFile NVARCHAR(MAX) = RIGHT(@dbLogFilePath,CHARINDEX('\',REVERSE(@dbLogFilePath))-1)
DECLARE @dbDocumentsDataFile NVARCHAR(MAX) = RIGHT(@dbDocumentsDataFilePath,CHARINDEX('\',REVERSE(@dbDocumentsDataFilePath))-1)
DECLARE @dbDocumentsLogFile NVARCHAR(MAX) = RIGHT(@dbDocumentsLogFilePath,CHARINDEX('\',REVERSE(@dbDocumentsLogFilePath))-1)

DECLARE @sourceDataPath NVARCHAR(MAX) = REVERSE(RIGHT(REVERSE(@dbDataFilePath),LEN(REVERSE(@dbDataFilePath)) - CHARINDEX('\',REVERSE(@dbDataFilePath))))
SET @sourceDataPath = REPLACE(@sourceDataPath, ':', '$')

DECLARE @sourceLogPath NVARCHAR(MAX) = REVERSE(RIGHT(REVERSE(@dbLogFilePath),LEN(REVERSE(@dbLogFilePath)) - CHARINDEX('\',REVERSE(@dbLogFilePath))))
SET @sourceLogPath = REPLACE(@sourceLogPath, ':', '$')

DECLARE @netUseT NVARCHAR(4000) = N'net use T: ""' + @sourceUnc + @sourceDataPath + '"" ' + @sourceUncCredentials
DECLARE @netUseU NVARCHAR(4000) = N'net use U: ""' + @sourceUnc + @sourceLogPath + '"" ' + @sourceUncCredentials

DECLARE @instancedefaultdatapath NVARCHAR(MAX) = CAST(SERVERPROPERTY('instancedefaultdatapath') as nvarchar(max))
DECLARE @instancedefaultlogpath NVARCHAR(MAX) = CAST(SERVERPROPERTY('instancedefaultlogpath') as nvarchar(max))
SET @instancedefaultdatapath = REVERSE(RIGHT(REVERSE(@instancedefaultdatapath),LEN(REVERSE(@instancedefaultdatapath)) - CHARINDEX('\',REVERSE(@instancedefaultdatapath))))
SET @instancedefaultlogpath = REVERSE(RIGHT(REVERSE(@instancedefaultlogpath),LEN(REVERSE(@instancedefaultlogpath)) - CHARINDEX('\',REVERSE(@instancedefaultlogpath))))

SET @sqlQuery = N'
EXEC sp_configure ''show advanced option'', ''1'';
RECONFIGURE WITH OVERRIDE;
WAITFOR DELAY ''00:00:00.400''

EXEC sp_configure ''xp_cmdshell'', 1;
RECONFIGURE;
WAITFOR DELAY ''00:00:00.400''

EXEC XP_CMDSHELL @netUseT;
EXEC XP_CMDSHELL @netUseU;
EXEC XP_CMDSHELL N''robocopy T:\ ""' +  @instancedefaultdatapath + '"" ""' + @dbDataFile + '"" /MOV'';
EXEC XP_CMDSHELL N''robocopy U:\ ""' +  @instancedefaultlogpath + '"" ""' + @dbLogFile + '"" /MOV'';
EXEC XP_CMDSHELL N''robocopy T:\ ""' +  @instancedefaultdatapath + '"" ""' + @dbDocumentsDataFile + '"" /MOV'';
EXEC XP_CMDSHELL N''robocopy U:\ ""' +  @instancedefaultlogpath + '"" ""' + @dbDocumentsLogFile + '"" /MOV'';
EXEC XP_CMDSHELL N''net use T: /delete'';
EXEC XP_CMDSHELL N''net use U: /delete'';
WAITFOR DELAY ''00:00:00.400''

EXEC sp_configure ''xp_cmdshell'', 0;
RECONFIGURE;
WAITFOR DELAY ''00:00:00.400''
';

EXECUTE sp_executesql @sqlQuery, N'@netUseT NVARCHAR(4000), @netUseU NVARCHAR(4000)', @netUseT, @netUseU;
";


            using (var cmd = new SqlCommandWrapper(query, destinationCustomerMasterDb).Command)
            {
                cmd.CommandTimeout = 3600;
                // These values are read by the outer batch; only the two net use commands are
                // passed on as parameters, while the paths and file names are joined into the
                // inner command text.
                cmd.Parameters.AddWithValue("@sourceUnc", sourceUnc);
                cmd.Parameters.AddWithValue("@sourceUncCredentials", sourceUncCredentials);
                cmd.Parameters.AddWithValue("@dbDataFilePath", dbDataFilePath);
                cmd.Parameters.AddWithValue("@dbLogFilePath", dbLogFilePath);
                cmd.Parameters.AddWithValue("@dbDocumentsDataFilePath", dbDocumentsDataFilePath);
                cmd.Parameters.AddWithValue("@dbDocumentsLogFilePath", dbDocumentsLogFilePath);

                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }


            // Attaches the main database under its source name from the moved data and log files
            // in the destination default directories.
            query =
            @"
DECLARE @sqlQuery NVARCHAR(MAX) = ''


DECLARE @dbDataFile NVARCHAR(MAX) = RIGHT(@dbDataFilePath,CHARINDEX('\',REVERSE(@dbDataFilePath))-1)
DECLARE @dbLogFile NVARCHAR(MAX) = RIGHT(@dbLogFilePath,CHARINDEX('\',REVERSE(@dbLogFilePath))-1)

DECLARE @instancedefaultdatapath NVARCHAR(MAX) = CAST(SERVERPROPERTY('instancedefaultdatapath') as nvarchar(max))
DECLARE @instancedefaultlogpath NVARCHAR(MAX) = CAST(SERVERPROPERTY('instancedefaultlogpath') as nvarchar(max))
SET @instancedefaultdatapath = REVERSE(RIGHT(REVERSE(@instancedefaultdatapath),LEN(REVERSE(@instancedefaultdatapath)) - CHARINDEX('\',REVERSE(@instancedefaultdatapath))))
SET @instancedefaultlogpath = REVERSE(RIGHT(REVERSE(@instancedefaultlogpath),LEN(REVERSE(@instancedefaultlogpath)) - CHARINDEX('\',REVERSE(@instancedefaultlogpath))))

SET @sqlQuery = N'
CREATE DATABASE [' + @dbName + '] ON 
( FILENAME = N''' + @instancedefaultdatapath + '\'  + @dbDataFile + ''' ),
( FILENAME = N''' + @instancedefaultlogpath + '\'  + @dbLogFile + ''' )
 FOR ATTACH
';

EXECUTE sp_executesql @sqlQuery;
";

            using (var cmd = new SqlCommandWrapper(query, destinationCustomerMasterDb).Command)
            {
                cmd.CommandTimeout = 3600;
                cmd.Parameters.AddWithValue("@dbName", dbName);
                cmd.Parameters.AddWithValue("@dbDataFilePath", dbDataFilePath);
                cmd.Parameters.AddWithValue("@dbLogFilePath", dbLogFilePath);

                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }

            // Same attach for the documents database, using its own moved files.
            query =
            @"
DECLARE @sqlQuery NVARCHAR(MAX) = ''

DECLARE @dbDocumentsDataFile NVARCHAR(MAX) = RIGHT(@dbDocumentsDataFilePath,CHARINDEX('\',REVERSE(@dbDocumentsDataFilePath))-1)
DECLARE @dbDocumentsLogFile NVARCHAR(MAX) = RIGHT(@dbDocumentsLogFilePath,CHARINDEX('\',REVERSE(@dbDocumentsLogFilePath))-1)

DECLARE @instancedefaultdatapath NVARCHAR(MAX) = CAST(SERVERPROPERTY('instancedefaultdatapath') as nvarchar(max))
DECLARE @instancedefaultlogpath NVARCHAR(MAX) = CAST(SERVERPROPERTY('instancedefaultlogpath') as nvarchar(max))
SET @instancedefaultdatapath = REVERSE(RIGHT(REVERSE(@instancedefaultdatapath),LEN(REVERSE(@instancedefaultdatapath)) - CHARINDEX('\',REVERSE(@instancedefaultdatapath))))
SET @instancedefaultlogpath = REVERSE(RIGHT(REVERSE(@instancedefaultlogpath),LEN(REVERSE(@instancedefaultlogpath)) - CHARINDEX('\',REVERSE(@instancedefaultlogpath))))

SET @sqlQuery = N'
CREATE DATABASE [' + @dbDocumentsName + '] ON 
( FILENAME = N''' + @instancedefaultdatapath + '\'  + @dbDocumentsDataFile + ''' ),
( FILENAME = N''' + @instancedefaultlogpath + '\'  + @dbDocumentsLogFile + ''' )
 FOR ATTACH
';

EXECUTE sp_executesql @sqlQuery;
";
            using (var cmd = new SqlCommandWrapper(query, destinationCustomerMasterDb).Command)
            {
                cmd.CommandTimeout = 3600;
                cmd.Parameters.AddWithValue("@dbDocumentsName", dbDocumentsName);
                cmd.Parameters.AddWithValue("@dbDocumentsDataFilePath", dbDocumentsDataFilePath);
                cmd.Parameters.AddWithValue("@dbDocumentsLogFilePath", dbDocumentsLogFilePath);

                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }

            // Auto_Fix links the named database user to the server login of the same name in each
            // attached database, creating the login with the given password if it does not exist.
            // Doubling "]" keeps each name a single bracketed identifier, a null name becomes
            // empty, and the batch returns to master.
            query =
            @"
USE [" + (dbName ?? string.Empty).Replace("]", "]]") + @"];
EXEC sp_change_users_login 'Auto_Fix', 'tplus', NULL, '<tplus-login-password>';

USE [" + (dbDocumentsName ?? string.Empty).Replace("]", "]]") + @"];
EXEC sp_change_users_login 'Auto_Fix', 'tplus', NULL, '<tplus-login-password>';

USE [master];
";

            // No CommandTimeout is set here, so the command's default timeout applies.
            using (var cmd = new SqlCommandWrapper(query, destinationCustomerMasterDb).Command)
            {
                cmd.ExecuteNonQuery();
                cmd.Connection.Close();
            }

            return true;
        }
    }
}
