/*
 * Installs an addon package into SQL Server from the command line. The static Install entry point
 * reads the arguments and then either answers a query about the server with a coded exit value, or
 * builds an instance. The constructor checks the addon path, unpacks a 7z archive to a temp
 * directory when needed, and loads InstallConfig.json. Install() then restores the optional backup
 * and runs each configured SQL text, script file and bcp command, all over the admin (sa)
 * connection. Progress and errors go to a timestamped log file, while the console gets only short
 * status lines.
 */
using AsyncBridge;
using DradeVik.Tplus;
using DradeVik.Tplus.Application;
using Dradevik.Tplus.CustomConfig;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using TachoPlus.DbConfigLib._7zip;
using TachoPlus.Properties;

namespace TachoPlus.DbConfigLib.DbTmaps
{
    /// Used for installing addons (other than the one that comes directly with the software)
    /// Can install databases using backups
    /// Execute sqls and bcps
    /// Can be also installed locally: install_addon -installAddon:c:\backups\db-tplus-maps.7z -integrated:yes
    ///                                                which uses settings from Tplus (TachoPlus.exe) 
    public class InstallAddon
    {
        /// <summary>
        /// Name of the config file looked for at the root of the unpacked addon, and the name
        /// WriteConfig writes.
        /// </summary>
        public const string InstallConfigFileName = "InstallConfig.json";

        /// <summary>
        /// Kept after construction because ReplaceKeywordsString also fills placeholders from these
        /// argument properties.
        /// </summary>
        InstallAddonArguments _args;

        /// <summary>
        /// 7z package or directory containing install config ( InstallConfigFileName = "InstallConfig.json";)
        /// </summary>
        public string AddonFileOrDirectory { get; private set; }

        /// <summary>
        /// 7z can be processed to a directory
        /// </summary>
        public string PathToUncompressedAddon { get; private set; }
        /// <summary>
        /// Set only when a 7z archive was unpacked to a temp path, so Install() deletes that copy
        /// but never a directory the user passed in.
        /// </summary>
        bool _deleteAfterInstall;
        public string LogFilePath { get; private set; }

        public InstallConfig Config { get; private set; }

        /// <summary>
        /// Normal connection settings; the instance methods shown connect only through
        /// SaConnectionStringBuilder.
        /// </summary>
        SqlConnectionStringBuilder ConnectionStringBuilder { get; set; }
        SqlConnectionStringBuilder SaConnectionStringBuilder { get; set; }


        /// <summary>
        /// Either builder may be null, in which case ProcessArguments parses the missing one from
        /// args. Construction already does the unpacking and config loading, so it can throw, and
        /// it can leave files in the temp directory even if Install() is never called.
        /// </summary>
        public InstallAddon(InstallAddonArguments args,
            SqlConnectionStringBuilder connectionStringBuilder = null,
            SqlConnectionStringBuilder saConnectionStringBuilder = null)
        {
            _args = args;
            _deleteAfterInstall = false;
            ConnectionStringBuilder = connectionStringBuilder;
            SaConnectionStringBuilder = saConnectionStringBuilder;
            ProcessArguments();
        }

        public static string GetHelpText()
        {
            return @"
   For the installation of addons (if -installAddon is used)

 [-DbTmapsCheckVersion:number] = Check if the database db_tplus_maps is already present and if up to the given version 
                This argument needs to be used together with -installAddon
                will return ExitCode = 1 if not present of if installed version less than version passed as an argument
 [-IsSqlServerVersionSmaller2008] = Check if current sqlserver version is < 2008 
                will return ExitCode = 1 if sqlserver is >= 2008, and 0 if < 2008

 [-IsSqlServerVersionSmaller2012] = Check if current sqlserver version is < 2012 
                will return ExitCode = 1 if sqlserver is >= 2012, and 0 if < 2012

 [-IsSqlServerLocal] = Check if sqlserver is local or remote 
                will return ExitCode = 1 (Remote SQLServer ) ExitCode = 0 for (Local server)

 [-installAddon:sss] sss = Path to addon file or to directory with the uncompressed files
 [-unpackOnly] Unpack the files to the specified folder but do not install anything

   If database connection settings are not specified , it will try to get the default from the Config 
   It might need the sa (or admin user) password, if its not default the installation will fail 

 [-log:sss] sss = Path to log file (if missing will be created in the temp directory)

 [-createAddonConfigStub:sss] sss = path where to create an example config file: installconfig.json file
";
        }

        /// <summary>
        /// Command-line entry point that returns the process exit code. Query flags short-circuit
        /// to ProcessQueryInstallArgs before any addon is touched. Otherwise the sa connection is
        /// tested (101 on failure), the addon is unpacked and its config read, and Install() runs
        /// unless -unpackOnly is present. Any exception, including an invalid addon path, yields 1.
        /// </summary>
        public static int Install(Arguments cmdArgs)
        {
            int exitCode = 0;
            try
            {
                var args = InstallAddonArguments.GetInstallerFromCommandLineArguments(cmdArgs);
                SqlConnectionStringBuilder connectionStringBuilder;
                SqlConnectionStringBuilder saConnectionStringBuilder;
                ParseConnectionStringArguments(args, out connectionStringBuilder, out saConnectionStringBuilder);

                // Any one query flag sends control to the checks, and the addon path is then never
                // read.
                if (args.IsSqlServerVersionSmaller2012 || args.IsSqlServerVersionSmaller2008 || args.DbTmapsCheckVersion != null || args.IsSqlServerLocal)
                {
                    return ProcessQueryInstallArgs(args, connectionStringBuilder);
                }


                // Tests the admin login before unpacking anything, so a bad sa login exits with
                // 101 without creating temp files.
                using (SqlConnection conn = new SqlConnection(saConnectionStringBuilder.ConnectionString))
                {
                    string message;
                    if (DbAccessHelper.ConnectNoUser(conn, out message) < DbAccessHelper.ConnectionResult.Ok)
                    {
                        Console.WriteLine(message);
                        return 101;
                    }
                }
                var installAddon = new InstallAddon(args, connectionStringBuilder, saConnectionStringBuilder);
                Console.WriteLine("Installing: " + installAddon.Config.Name);
                // With -unpackOnly the constructor has already unpacked the archive. Because
                // cleanup lives in Install(), the unpacked files stay in place and the log path is
                // still printed.
                if (cmdArgs["unpackOnly"] == null)
                {
                    exitCode = installAddon.Install();
                }
                Console.WriteLine("Install completed. Check log: " + installAddon.LogFilePath);
            }
            catch (Exception exc)
            {
                Console.WriteLine("Error: " + exc.Message);
                Console.WriteLine("Use -help to show arguments help");
                exitCode = 1;
            }

            return exitCode;
        }

        /// <summary>
        /// Runs the requested read-only checks on one connection and returns a coded value. It
        /// gives 100 if the connection fails; 20/21 for remote/local; 30/31/32 for a major version
        /// below 10, equal to 10, or 11 and above; and 40/41/42 for the database named by
        /// MainProperties.DefaultGeoSupportDatabaseName being missing, up to date, or older than
        /// requested. When several flags are given, the checks run in this order and each later one
        /// overwrites exitCode, so only the last check's code is returned.
        /// </summary>
        private static int ProcessQueryInstallArgs(InstallAddonArguments args, SqlConnectionStringBuilder connectionStringBuilder)
        {
            int exitCode = 0;

            using (SqlConnection conn = new SqlConnection(connectionStringBuilder.ConnectionString))
            {
                try
                {
                    conn.Open();
                }
                catch (SqlException ex)
                {
                    Console.WriteLine("Sqlconnection error " + ex.Message);
                    return 100;
                }
                if (args.IsSqlServerLocal)
                {
                    if (!DbAccessHelper.IsLocalServer(conn))
                    {
                        exitCode = 20;
                        Console.WriteLine("Sqlserver is Remote");
                    }
                    else
                    {
                        exitCode = 21;
                        Console.WriteLine("Sqlserver is Local");

                    }
                }

                if (args.IsSqlServerVersionSmaller2012 || args.IsSqlServerVersionSmaller2008)
                {
                    int version = DbAccessHelper.GetSQLServerVersion(conn);
                    // Example: major version 10 gives 31 and 12 gives 32; the 2008 and 2012 flags
                    // share this single mapping.
                    if (version >= 11)
                    {
                        exitCode = 32;
                    }
                    else
                    {
                        if (version >= 10)
                        {
                            exitCode = 31;
                        }
                        else
                        {
                            exitCode = 30;
                        }
                    }
                    Console.WriteLine($"Sqlserver major version {version}");
                }



                if (args.DbTmapsCheckVersion != null)
                {
                    Console.WriteLine($"Check if DbTmaps exists and if Version is {args.DbTmapsCheckVersion.Value}");
                    // ChangeDatabase switches the already open connection into that database, so
                    // GetCurrentVersion reads from it.
                    if (DbAccessHelper.IsDatabaseAlreadyPresent(connectionStringBuilder.ConnectionString, MainProperties.DefaultGeoSupportDatabaseName ?? ""))
                    {
                        conn.ChangeDatabase(MainProperties.DefaultGeoSupportDatabaseName);
                        int? dbTmapsVersion = DbTmapsUtils.GetCurrentVersion(conn);
                        if (dbTmapsVersion < args.DbTmapsCheckVersion)
                        {
                            exitCode = 42;
                            Console.WriteLine($"Db_tplus_maps needs to be updated. installed version {dbTmapsVersion}, needed version {args.DbTmapsCheckVersion.Value}");
                        }
                        else
                        {
                            Console.WriteLine($"DbTmaps exists and its up to date with version {args.DbTmapsCheckVersion.Value}");
                            exitCode = 41;
                        }
                    }
                    else
                    {
                        Console.WriteLine("DbTmaps does not exist");
                        exitCode = 40;
                    }
                }
            }
            return exitCode;
        }

        /// <summary>
        /// used to check if the installAddon key is present. Used for checking if it is executed through console with the given parameetrs
        /// to instead of running most Tplus stuff (Database checking and update etc) but running just the addon install
        /// </summary>
        /// <param name="cmdArgs"></param>
        /// <returns></returns>
        public static bool IsInstallAddonArgumentPresent(Arguments cmdArgs)
        {
            // Only presence matters here; the value, the addon path, is read later by
            // InstallAddonArguments.
            return cmdArgs["installAddon"] != null;
        }

        /// <summary>
        /// Order matters here. The stub is written first, so -createAddonConfigStub succeeds even
        /// when the following path check throws. LogFilePath is set before unpacking so the unpack
        /// message reaches the log. The config is read only once the unpacked path is known.
        /// </summary>
        private void ProcessArguments()
        {
            if (_args.DoCreateAddonConfigStub)
            {
                CreateInstallConfigStub(_args.PathToConfigStub);
            }

            AddonFileOrDirectory = _args.PathToAddonFileOrDirectory;

            // Throws when -installAddon is missing or points to nothing, which Install(Arguments)
            // turns into exit code 1.
            if (string.IsNullOrEmpty(AddonFileOrDirectory) || (!File.Exists(AddonFileOrDirectory) && !Directory.Exists(AddonFileOrDirectory)))
            {
                throw new ArgumentException("Invalid argument for installAddon - Invalid file or unexisting directory");
            }

            if (ConnectionStringBuilder == null || SaConnectionStringBuilder == null)
            {
                SqlConnectionStringBuilder connectionStringBuilder;
                SqlConnectionStringBuilder saConnectionStringBuilder;
                ParseConnectionStringArguments(_args, out connectionStringBuilder, out saConnectionStringBuilder);
                //Will use the default connectionstring & sa info parsed and create if not passed
                ConnectionStringBuilder = ConnectionStringBuilder ?? connectionStringBuilder;
                SaConnectionStringBuilder = SaConnectionStringBuilder ?? saConnectionStringBuilder;
            }

            // The default log name carries the local date and time to the minute, so two runs
            // within the same minute append to one file.
            LogFilePath = _args.PathToLogFile ?? Path.Combine(Path.GetTempPath(), $"tplus_addon_install_log_{DateTime.Now: ddMMyyyy_HHmm}.txt");

            var attributes = File.GetAttributes(AddonFileOrDirectory);

            // A directory is used in place; anything else is treated as a 7z archive and unpacked
            // to a temp path.
            if (attributes.HasFlag(FileAttributes.Directory))
            {
                PathToUncompressedAddon = AddonFileOrDirectory;
            }
            else {
                PathToUncompressedAddon = SevenZipHelper.UncompressToTempPath(AddonFileOrDirectory);
                Log("uncompressed file to " + PathToUncompressedAddon);
                _deleteAfterInstall = true;
            }

            var installConfigFilePath = Path.Combine(PathToUncompressedAddon, InstallConfigFileName);

            if (!File.Exists(installConfigFilePath))
            {
                // The config must sit at the root of the unpacked content, not in a subfolder.
                throw new Exception("Missing installconfig.json file");
            }

            Config = GetConfig(installConfigFilePath);
        }

        private static void ParseConnectionStringArguments(InstallAddonArguments args, out SqlConnectionStringBuilder connectionStringBuilder, out SqlConnectionStringBuilder saConnectionStringBuilder)
        {
            if (args.ConnectionString == null || args.ConnectionString == "true")
            {
                args.ConnectionString = CustomConfig.DefaultDbConnectionString;
            }

            connectionStringBuilder = new SqlConnectionStringBuilder(args.ConnectionString);

            if (args.Integrated)
            {
                if (args.IntegratedWindowsUser == "true")
                {
                    args.IntegratedWindowsUser = Environment.UserDomainName + @"\" + Environment.UserName;
                }

                connectionStringBuilder.IntegratedSecurity = true;
                connectionStringBuilder.UserID = args.IntegratedWindowsUser;
                connectionStringBuilder.Remove("Password");
            }

            saConnectionStringBuilder = DbAccessHelper.BuildSaConnection(connectionStringBuilder.ConnectionString, args.SaIntegrated ?? false, args.SaUserId, args.SaUserPassword);
        }

        /// <summary>
        /// Runs the restore and then the statements, returning 0 or 1. Temp files are removed only
        /// on success. On failure the error message and stack trace are appended straight to the
        /// log and the unpacked directory is kept. A restore that is skipped because of a remote
        /// server, an old version or an existing database does not count as a failure.
        /// </summary>
        public int Install()
        {
            int exitCode = 0;

            try
            {
                RestoreDatabase();

                RunSqlStatements();

                Log("Executing completed ");

                if (_deleteAfterInstall)
                {
                    DirectoryUtils.RecursiveDelete(PathToUncompressedAddon);
                    Log("Cleaning up " + PathToUncompressedAddon);
                }

            }
            catch (Exception exc)
            {
                File.AppendAllText(LogFilePath, "ERROR " + exc.Message + Environment.NewLine);
                File.AppendAllText(LogFilePath, "Stacktrace " + exc.StackTrace + Environment.NewLine);
                exitCode = 1;
            }

            return exitCode;
        }

        /// <summary>
        /// Returns silently when the config has no RestoreDatabase section. The target .mdf and
        /// .ldf go to the server's default data and log folders and are named after the destination
        /// database. For a DatabaseName of sales they become &lt;default data path&gt;\sales.mdf
        /// and &lt;default log path&gt;\sales.ldf.
        /// </summary>
        void RestoreDatabase()
        {
            if (Config.RestoreDatabase == null) { return; }

            var backupFilePath = Path.Combine(PathToUncompressedAddon, Config.RestoreDatabase.FileName);

            if (!IsDbRestorePossible(backupFilePath)) { return; }

            var restoreInfo = new DbRestoreInfo();

            restoreInfo.DatabaseBackupFilePath = backupFilePath;
            restoreInfo.DatabaseDestination = Config.RestoreDatabase.DatabaseName;

            // Reads details from the backup into restoreInfo before the target file paths are set
            // below.
            DbAccessHelper.GetInfoFromBackupFile(restoreInfo, SaConnectionStringBuilder);

            // move mdf and ldf files to local sqlserver datapath

            using (SqlConnection conn = new SqlConnection(SaConnectionStringBuilder.ConnectionString))
            {
                conn.Open();
                restoreInfo.DatabaseDestinationPathMdf =
                    DbAccessHelper.GetSqlServerDefaultDataFilePath(conn);
                restoreInfo.DatabaseDestinationPathMdf = Path.Combine(restoreInfo.DatabaseDestinationPathMdf,
                    restoreInfo.DatabaseDestination + ".mdf");

                restoreInfo.DatabaseDestinationPathLdf = DbAccessHelper.GetSqlServerDefaultLogFilePath(conn);
                restoreInfo.DatabaseDestinationPathLdf = Path.Combine(restoreInfo.DatabaseDestinationPathLdf, restoreInfo.DatabaseDestination + ".ldf");
            }

            var list = new List<string>();
            // If the target files are reported present, the list it fills is logged and the
            // restore is skipped instead of writing over them.
            if (restoreInfo.AreDatabaseFilesAlreadyPresent(list))
            {
                this.Log(string.Join(Environment.NewLine, list));
                return;
            }

            var restoreDb = new DbRestore(SaConnectionStringBuilder);
            restoreDb.FinishedMethodDelegate = RestoreDbFinishedMethodDelegate;

            // The restore is asynchronous; AsyncBridge blocks here until it completes, and its
            // outcome is logged through the finished delegate.
            using (var asyncBridge = AsyncHelper.Wait)
            {
                asyncBridge.Run(restoreDb.RestoreDb(restoreInfo, false));
            }
        }

        /// <summary>
        /// Callback set on DbRestore; writes the success flag and any message to the log.
        /// </summary>
        private void RestoreDbFinishedMethodDelegate(bool isSuccessfull, string message)
        {
            Log("Restoring database completed " + (isSuccessfull ? "Successfully" : "Unsucessfully") + " ");
            if (!string.IsNullOrEmpty(message))
            {
                Log(message);
            }
        }

        /// <summary>
        /// Only a missing backup file is an error and throws. A remote server, a server below
        /// MinSqlServerMajorVersion, or an existing database without DropIfDatabaseExists each
        /// return false and are only logged. With DropIfDatabaseExists the existing database is
        /// dropped here, before the restore itself starts.
        /// </summary>
        bool IsDbRestorePossible(string backupFilePath)
        {
            if (!File.Exists(backupFilePath))
            {
                throw new ArgumentException("Database backup file defined for restore not present: " + backupFilePath);
            }

            using (var conn = new SqlConnection(SaConnectionStringBuilder.ConnectionString))
            {
                conn.Open();

                if (!DbAccessHelper.IsLocalServer(conn))
                {
                    Log("This Needs to be executed locally in Server " + SaConnectionStringBuilder.DataSource + " ");
                    return false;
                }

                if (!IsSqlServerVersionOk(conn, Config.RestoreDatabase.MinSqlServerMajorVersion))
                {
                    return false;
                }
            }

            if (DbAccessHelper.IsDatabaseAlreadyPresent(SaConnectionStringBuilder.ConnectionString, Config.RestoreDatabase.DatabaseName))
            {
                if (Config.RestoreDatabase.DropIfDatabaseExists)
                {
                    DbAccessHelper.DropDatabase(SaConnectionStringBuilder.ConnectionString, Config.RestoreDatabase.DatabaseName);
                }
                else
                {
                    Log("Database " + Config.RestoreDatabase.DatabaseName + " already exists and DropIfDatabaseExists is false");
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Opens a separate sa connection just for the version test, once for each RunSql entry.
        /// </summary>
        bool IsRunSqlPossible(int minSqlServerMajorVersion)
        {
            using (var conn = new SqlConnection(SaConnectionStringBuilder.ConnectionString))
            {
                conn.Open();
                if (!IsSqlServerVersionOk(conn, minSqlServerMajorVersion))
                {
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Compares major version numbers only. A config that omits the minimum deserializes it as
        /// 0, so every server passes.
        /// </summary>
        bool IsSqlServerVersionOk(SqlConnection conn, int minSqlServerMajorVersion)
        {
            int sqlServerVersion = DbAccessHelper.GetSQLServerVersion(conn);
            if (sqlServerVersion < minSqlServerMajorVersion)
            {
                Log($"This current SQLServer version is not supported. Minimum version is {minSqlServerMajorVersion}, current version is {sqlServerVersion}");
                Log(@"
                            List of sqlserver versions 
                            8  'SQL2000'
                            9  'SQL2005'
                            10  'SQL2008' 
                            11  'SQL2012'
                            12  'SQL2014'
                            13  'SQL2016'     
                            14  'SQL2017' 
                            ");
                return false;
            }
            return true;
        }



        /// <summary>
        /// Fills {Name} placeholders, first from keywords and then from the install arguments,
        /// passing the same brace pattern to FormatWith both times. The lazy .*? keeps each match
        /// to one pair of braces: in "{SqlServerHost}.{DatabaseName}" it captures SqlServerHost and
        /// DatabaseName separately, not one span across both. TachoPlusUser, PathToInstallation and
        /// SqlServerHost are overwritten on every call, while DatabaseName and BcpPath come from
        /// the caller.
        /// </summary>
        string ReplaceKeywordsString(Keywords keywords, string text)
        {
            var regex = new Regex(@"(?<start>\{)(?<property>.*?)(?<end>\})", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

            keywords.TachoPlusUser = "tplus";
            keywords.PathToInstallation = PathToUncompressedAddon;
            keywords.SqlServerHost = SaConnectionStringBuilder.DataSource;
            var toreturn = text.FormatWith(keywords, regex).FormatWith(_args, regex);

            return toreturn;
        }

        /// <summary>
        /// Handles each RunSql entry in config order. An entry is skipped with a log line if the
        /// server is too old. Otherwise, on one sa connection, its inline Sql strings run with
        /// placeholders filled, followed by its script files as written. After that connection
        /// closes, each bcp command runs with placeholders filled. An exception from any step stops
        /// the remaining entries and makes Install() return 1.
        /// </summary>
        void RunSqlStatements()
        {
            if (Config.RunSqlStatements == null || Config.RunSqlStatements.Length == 0)
            {
                return;
            }

            var keywords = new Keywords();
            for (int x = 0; x < Config.RunSqlStatements.Length; x++)
            {
                var runsql = Config.RunSqlStatements[x];

                if (!IsRunSqlPossible(runsql.MinSqlServerMajorVersion))
                {
                    Log($"Statement not possible to execute statement idx: {x}, sqlversion incompatible");
                    continue;
                }

                // Set for each entry so that {DatabaseName} resolves to this entry's target
                // database.
                keywords.DatabaseName = runsql.DestinationDatabaseName;
                using (var conn = new SqlConnection(SaConnectionStringBuilder.ConnectionString))
                {
                    conn.Open();
                    if (runsql.Sql != null)
                    {
                        foreach (var sql in runsql.Sql)
                        {
                            var sqlFormatted = ReplaceKeywordsString(keywords, sql);
                            DbAccessHelper.SqlNoQuery(conn, sqlFormatted, runsql.DestinationDatabaseName, runsql.QueryTimeout);
                        }
                    }

                    if (runsql.SqlScriptFile != null)
                    {
                        ProcessSqlScriptFile(runsql, conn);
                    }

                }

                if (runsql.BcpCommand != null)
                {
                    // Set before the commands so {BcpPath} can be used inside them; it stays set
                    // for later entries.
                    keywords.BcpPath = DradeVik.Tplus.Utils.BcpUtil.GetBcpExecutionPath();
                    foreach (var bcpCommand in runsql.BcpCommand)
                    {
                        long rowscopied;

                        // Messages from the bcp run go to the log through the callback; a default
                        // token is passed, so nothing cancels the run.
                        DradeVik.Tplus.Utils.BcpUtil.ExecuteBcp(ReplaceKeywordsString(keywords, bcpCommand), msg => Log(msg), default(System.Threading.CancellationToken), out rowscopied);

                    }
                }
            }

        }

        //Divide um sqlscriptfile em varios comandos divididos por GO e executa cada um deles individualmente
        void ProcessSqlScriptFile(RunSql runsql, SqlConnection conn)
        {
            // Script paths are relative to the unpacked addon. Files under 100,000,000 bytes are
            // read whole and split on GO lines, while larger ones are streamed line by line. A
            // missing file is skipped without error, but its time is still logged.
            var sw = new Stopwatch();
            foreach (var sqlscriptfile in runsql.SqlScriptFile)
            {
                sw.Reset();
                sw.Start();
                var pathToScriptFile = Path.Combine(PathToUncompressedAddon, sqlscriptfile);
                var fileInfo = new FileInfo(pathToScriptFile);
                if (fileInfo.Exists)
                {
                    if (fileInfo.Length < 100 * 1000 * 1000)
                    {
                        ProcessSmallScriptFile(runsql, pathToScriptFile, conn);
                    }
                    else
                    {
                        ProcessLargeScriptFile(runsql, pathToScriptFile, conn);
                    }

                }
                Log($"{pathToScriptFile}  time (s) {sw.Elapsed.TotalSeconds}");
            }
        }

        /// <summary>
        /// Sends batches of 5 non-empty lines, dropping blank lines and lines starting with "GO".
        /// This only works when each statement fits on one line; a statement across more lines can
        /// be cut between batches. The first error stops the file and is logged, with the
        /// number of the line last read, then rethrown so the install fails.
        /// </summary>
        void ProcessLargeScriptFile(RunSql runsql, string filePath, SqlConnection conn)
        {
            // Counts every line read, skipped ones included, so the logged number matches the
            // file. Example: 12 kept lines go out as batches ending at the 5th and 10th kept
            // lines, and the last 2 are sent by the flush after the loop.
            int linenr = 0;
            try
            {
                var sb = new System.Text.StringBuilder();
                int cmdcount = 0;
                const int cmdcountTreshold = 5;
                using (StreamReader sr = System.IO.File.OpenText(filePath))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        linenr++;
                        if (string.IsNullOrEmpty(line.Trim()) || line.StartsWith("GO"))
                        {
                            continue;
                        }

                        sb.AppendLine(line);

                        cmdcount++;

                        if (cmdcount >= cmdcountTreshold)
                        {
                            DbAccessHelper.SqlNoQuery(conn, sb.ToString(), runsql.DestinationDatabaseName, runsql.QueryTimeout);
                            sb.Clear();
                            cmdcount = 0;
                        }
                    }

                    if (sb.Length > 0)
                    {
                        DbAccessHelper.SqlNoQuery(conn, sb.ToString(), runsql.DestinationDatabaseName, runsql.QueryTimeout);
                    }
                }

            }
            catch (Exception exc)
            {
                Log($"Error exec script file {filePath} linenr {linenr} msg: {exc.Message} ");
                throw;
            }
        }



        /// <summary>
        /// Reads the whole file and splits it on lines that hold only GO, in any case and with
        /// surrounding whitespace allowed. Each non-blank batch then runs with the entry's
        /// QueryTimeout. A SqlException is logged with the batch index and text and the next batch
        /// still runs, so a failing batch here does not fail the install; other exceptions
        /// propagate.
        /// </summary>
        void ProcessSmallScriptFile(RunSql runsql, string filePath, SqlConnection conn)
        {
            var commands = System.IO.File.ReadAllText(filePath);
            string[] commandslist = Regex.Split(commands, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).ToArray();

            for (int i = 0; i < commandslist.Length; i++)
            {
                string commandToExec = commandslist[i];
                try
                {
                    if (commandToExec.Trim() != "")
                    {
                        using (var command = new SqlCommand(commandToExec, conn))
                        {
                            command.CommandTimeout = runsql.QueryTimeout;
                            command.ExecuteNonQuery();
                        }
                    }
                }
                catch (SqlException sqlExceptionb)
                {
                    Log($"command nr {i} cmd: {commandToExec} sqlExceptionb {sqlExceptionb.Message}");
                    continue;
                }

            }
        }

        /// <summary>
        /// JSON properties that are missing keep the defaults of the config classes, such as
        /// QueryTimeout 180.
        /// </summary>
        static InstallConfig GetConfig(string configFilePath)
        {
            var text = System.IO.File.ReadAllText(configFilePath);
            var serializer = new JavaScriptSerializer();
            return serializer.Deserialize<InstallConfig>(text);
        }

        /// <summary>
        /// Writes the example config into destinationPath, which must be an existing directory for
        /// File.WriteAllText to succeed.
        /// </summary>
        static void CreateInstallConfigStub(string destinationPath)
        {
            var config = GetInstallConfigStub();

            WriteConfig(config, destinationPath);
        }


        /// <summary>
        /// Replaces any InstallConfig.json already present in destinationPath.
        /// </summary>
        public static void WriteConfig(InstallConfig config, string destinationPath)
        {
            var serializer = new JavaScriptSerializer();
            var filePath = Path.Combine(destinationPath, InstallConfigFileName);
            var configText = serializer.Serialize(config);
            File.WriteAllText(filePath, configText);
        }

        /// <summary>
        /// Does nothing until LogFilePath is set; each call reopens the file and appends one line
        /// with a local timestamp.
        /// </summary>
        private void Log(string text)
        {
            if (string.IsNullOrEmpty(LogFilePath))
            {
                return;
            }
            File.AppendAllText(LogFilePath, $"[{DateTime.Now:dd.MM.yyyy HH:mm:ss}] {text} {Environment.NewLine}");
        }

        /// <summary>
        /// Placeholder values only: DropIfDatabaseExists stays false and each RunSql keeps
        /// QueryTimeout 180.
        /// </summary>
        private static InstallConfig GetInstallConfigStub()
        {
            var config = new InstallConfig();
            config.Name = "addon name";
            config.Version = 1;
            config.RestoreDatabase = new RestoreDatabase();
            config.RestoreDatabase.DatabaseName = "db name";
            config.RestoreDatabase.FileName = "filename.bak";
            config.RestoreDatabase.MinSqlServerMajorVersion = 9;

            config.RunSqlStatements = new RunSql[]
                {
                    new RunSql
                    {
                        DestinationDatabaseName = MainProperties.DefaultGeoSupportDatabaseName ?? "",
                        Sql = new string[]
                        {
                            "select * from table;",
                            "select * from table; "
                        }
                    },
                    new RunSql
                    {
                        DestinationDatabaseName = "database2",
                        Sql = new string[]
                        {
                            "select * from table;",
                            "select * from table; "
                        }
                    },
                };
            return config;
        }
    }
}
