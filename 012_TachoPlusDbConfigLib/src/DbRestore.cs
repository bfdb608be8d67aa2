/*
 * Restores a SQL Server database from a backup file over an administrator connection, and reports
 * progress and the final outcome through two caller-supplied delegates. RestoreDb first ends other
 * sessions on an existing destination database. It then runs one batch built by
 * GetRestoreDbSqlStatement on a worker thread and can repair the "tplus" user afterwards. Progress
 * arrives through the connection's InfoMessage event in ProgressStateChanged, which can also
 * cancel the running command through the same cancellation source that Abort uses. Set the
 * delegates before calling RestoreDb.
 */
using DradeVik.Resources;
using DradeVik.Tplus.Logger;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace TachoPlus.DbConfigLib
{
    public class DbRestore
    {
        #region Private Variables
        protected Log _log;
        #endregion

        #region Public Variables
        /// <summary>
        /// Fixed name of the copy made by CopyBackupFileToTempFolder; an earlier copy with the same
        /// name is overwritten.
        /// </summary>
        public const string RestoreTmpFileName = "RestoreDB.tmp";
        /// <summary>
        /// Administrator connection settings used to kill sessions and run the restore; the user
        /// repair gets a fresh copy built from its connection string.
        /// </summary>
        public SqlConnectionStringBuilder SaConnectionStringBuilder { get; set; }

        /// <summary>
        /// Receives the messages raised while the restore command runs; when it is null, progress
        /// is dropped.
        /// </summary>
        public ProgressDelegate ProgressMethodDelegate { get; set; }

        /// <summary>
        /// Called at the end of RestoreDb with success or failure and a localized message; may be
        /// null.
        /// </summary>
        public FinishedDelegate FinishedMethodDelegate { get; set; }

        #endregion
        #region ctor

        public DbRestore(SqlConnectionStringBuilder saConnectionStringBuilder)
        {
            _log = new Log(this);
            this.SaConnectionStringBuilder = saConnectionStringBuilder;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns null when DbAccessHelper cannot supply an administrator connection string;
        /// errorMessage is then whatever that helper set.
        /// </summary>
        public static DbRestore GetValidDbRestore(string connectionString, out string errorMessage)
        {
            SqlConnectionStringBuilder saConnectionStringBuilder;
            DbRestore checker = null;

            if (DbAccessHelper.GetDbAdminConnectionString(connectionString, out saConnectionStringBuilder, out errorMessage))
            {
                checker = new DbRestore(saConnectionStringBuilder);
            }

            return checker;
        }

        /// <summary>
        /// Created anew by each RestoreDb call and cancelled either by Abort or by
        /// ProgressStateChanged when the server reports an error.
        /// </summary>
        CancellationTokenSource restoreCancellationTokenSource;

        /// <summary>
        /// Does nothing before the first RestoreDb call. Afterwards it cancels the command of the
        /// latest restore, which makes ExecuteNonQuery fail and ends in the failure branch of
        /// RestoreDb.
        /// </summary>
        public void Abort()
        {
            if (restoreCancellationTokenSource != null)
            {
                restoreCancellationTokenSource.Cancel();
            }
        }

        public async Task RestoreDb(DbRestoreInfo dbRestoreInfo, bool fixUserTplus = true)
        {
            try
            {
                // Existing sessions on the destination are ended first so the restore can get
                // exclusive access; the batch also switches the database to single-user mode.
                if (dbRestoreInfo.IsDatabaseDestinationPresent)
                {
                    await KillAllDatabaseConnections(dbRestoreInfo.DatabaseDestination);
                }

                restoreCancellationTokenSource = new CancellationTokenSource();

                await Task.Run(() =>
                {
                    using (SqlConnection sqlConnection = new SqlConnection(SaConnectionStringBuilder.ConnectionString))
                    {
                        sqlConnection.Open();
                        // The handler is attached after Open, so it only sees messages from the
                        // restore batch.
                        sqlConnection.InfoMessage += ProgressStateChanged;
                        // With this flag, low-severity server errors arrive as InfoMessage events
                        // instead of exceptions, which lets ProgressStateChanged report them and
                        // cancel the command.
                        sqlConnection.FireInfoMessageEventOnUserErrors = true;

                        var cmd = sqlConnection.CreateCommand();

                        // Cancelling the shared source calls SqlCommand.Cancel, which stops the
                        // running batch from another thread.
                        restoreCancellationTokenSource.Token.Register(() => { cmd.Cancel(); });

                        cmd.CommandText = GetRestoreDbSqlStatement(dbRestoreInfo);
                        // The value is in seconds, so one hour, far above the 30-second default.
                        cmd.CommandTimeout = 3600;
                        cmd.ExecuteNonQuery();
                    }
                }

                ).ContinueWith(task =>
                {
                    // ContinueWith runs this step whether the restore finished, failed or was
                    // cancelled. A failed or cancelled restore is rethrown here, before the user
                    // repair, and passed on to the catch below, so that it is not reported as done.
                    task.GetAwaiter().GetResult();
                    // The repair gets its own builder built from the connection string, so it
                    // works on a separate object from SaConnectionStringBuilder.
                    if (fixUserTplus)
                    {
                        var dbRepair = new DbRepair(new SqlConnectionStringBuilder(SaConnectionStringBuilder.ConnectionString));
                        dbRepair.RepairUser("tplus", true, dbRestoreInfo.DatabaseDestination);
                    }
                }
                ).ConfigureAwait(true);

                // Because the await above keeps the captured synchronization context, this
                // delegate runs back on the caller's context, for example a UI thread.
                if (FinishedMethodDelegate != null)
                {
                    FinishedMethodDelegate(true, TextResources.GetText(4022, "Wiederherstellung erfolgreich durchgeführt !"));
                }

            }
            catch (Exception ex)
            {
                // Any failure from killing sessions, the restore, a cancellation or the user
                // repair ends here.
                _log.Error("RestoreDb Error: {0}", ex.Message);

                // For a SqlException the placeholder is filled with an empty string, so only the
                // generic text is shown; other exceptions insert their own message.
                if (ex is SqlException)
                {
                    if (FinishedMethodDelegate != null)
                    {
                        FinishedMethodDelegate(false, TextResources.GetText(4462, "Fehler beim Wiederherstellen der Datenbank: {0}", ""));
                    }
                }
                else
                {
                    if (FinishedMethodDelegate != null)
                    {
                        FinishedMethodDelegate(false, TextResources.GetText(4462, "Fehler beim Wiederherstellen der Datenbank: {0}", ex.Message));
                    }
                }
            }

        }

        /// <summary>
        /// Runs the copy on a pool thread. A missing folder is created and an existing temp copy is
        /// replaced; exceptions propagate to the awaiting caller.
        /// </summary>
        public static async Task CopyBackupFileToTempFolder(string backupFilePath, string tempPath)
        {
            await Task.Run(() =>
            {
                //temp Folder
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }

                File.Copy(backupFilePath, Path.Combine(tempPath, RestoreTmpFileName), true);
            });
        }



        #endregion
        #region private methods

        /// <summary>
        /// Doubles closing brackets so the name stays inside [...]; for example, "a]b" becomes
        /// [a]]b]. Null stays null.
        /// </summary>
        private static string EscapeIdentifier(string value)
        {
            return value == null ? null : value.Replace("]", "]]");
        }

        /// <summary>
        /// Doubles single quotes for use inside N'...' literals; for example, O'Neil becomes
        /// O''Neil.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private string GetRestoreDbSqlStatement(DbRestoreInfo dbRestoreInfo)
        {
            // Only an existing database is switched to single-user mode; the multi-user step is
            // always appended and runs after the restore.
            string stepDbToSingleUser = string.Empty;
            if (dbRestoreInfo.IsDatabaseDestinationPresent)
            {
                stepDbToSingleUser = "ALTER DATABASE [" + EscapeIdentifier(dbRestoreInfo.DatabaseDestination) + "] SET SINGLE_USER WITH ROLLBACK IMMEDIATE;";
            }
            string stepDbSetMultiUser = "ALTER DATABASE [" + EscapeIdentifier(dbRestoreInfo.DatabaseDestination) + "] SET MULTI_USER WITH ROLLBACK IMMEDIATE;";

            string statement;
            // When the destination MDF path equals the one stored in the backup, the database is
            // restored in place. Any other destination needs MOVE clauses that place the logical
            // data and log files at the destination paths. Both branches use REPLACE to overwrite
            // an existing database and STATS=10, so the server emits a progress message about
            // every 10 percent.
            if (dbRestoreInfo.DatabaseDestinationPathMdf.Equals(dbRestoreInfo.DatabaseOriginalBackupPathMdf))
            {
                statement = string.Format(@"
                    USE master;
                    " + stepDbToSingleUser + @" 
                    RESTORE DATABASE [" + EscapeIdentifier(dbRestoreInfo.DatabaseDestination) + "] FROM DISK = N'" + EscapeLiteral(dbRestoreInfo.DatabaseBackupFilePath) + @"' WITH FILE=1, NOUNLOAD, REPLACE, STATS=10;
                    " + stepDbSetMultiUser + @"
                    ");
            }
            else
            {
                statement = string.Format(@"
                    USE master;
                    " + stepDbToSingleUser + @" 

                    RESTORE DATABASE [" + EscapeIdentifier(dbRestoreInfo.DatabaseDestination) + "] FROM DISK = N'" + EscapeLiteral(dbRestoreInfo.DatabaseBackupFilePath) + @"' 
                    WITH FILE=1, MOVE N'" + EscapeLiteral(dbRestoreInfo.DatabaseLogicalNameMdf) + "' TO N'" + EscapeLiteral(dbRestoreInfo.DatabaseDestinationPathMdf) + @"',
                    
                    MOVE N'" + EscapeLiteral(dbRestoreInfo.DatabaseLogicalNameLdf) + "' TO N'" + EscapeLiteral(dbRestoreInfo.DatabaseDestinationPathLdf) + @"',NOUNLOAD, REPLACE, STATS=10; 

                    " + stepDbSetMultiUser + @"
                    ");
            }


            return statement;
        }

        /// <summary>
        /// Handles InfoMessage events for the restore connection and evaluates only the last error
        /// in each event.
        /// </summary>
        private void ProgressStateChanged(object sender, SqlInfoMessageEventArgs e)
        {
            if (e.Errors.Count > 0)
            {
                // only distinguish between summarized messages of class > 0 (errors) and others
                try
                {
                    // Exceptions here are swallowed by the empty catch, and that message is then
                    // not reported; for example, Substring throws on a message shorter than three
                    // characters.
                    SqlError error = e.Errors[e.Errors.Count - 1];
                    string message = error.Message;
                    // Class 0 is informational. For number 3211, the progress message requested by
                    // STATS, the first three characters are parsed: " 30" gives 30, which is
                    // passed as currentValue. Other informational messages pass null.
                    if (error.Class == 0)
                    {

                        int? processed = null;
                        int processedResult;
                        if (error.Number == 3211 && int.TryParse(message.Substring(0, 3).Trim(), out processedResult) && processedResult >= 0 && processedResult <= 100)
                        {
                            processed = processedResult;

                        }
                        if (ProgressMethodDelegate != null)
                        {
                            ProgressMethodDelegate.Invoke(processed, message, false);
                        }
                    }
                    else
                    {

                        if (ProgressMethodDelegate != null)
                        {
                            // Any message with a class above 0 is reported as an error and cancels
                            // the restore command.
                            ProgressMethodDelegate.Invoke(null, message, true);
                        }
                        restoreCancellationTokenSource.Cancel();
                    }

                }
                catch (Exception)
                {
                }
            }
        }


        /// <summary>
        /// Ends every session on the given database except the current one. A cursor builds one
        /// "Kill &lt;spid&gt;" command per session and executes each. Nothing happens when the
        /// database does not exist.
        /// </summary>
        private async Task KillAllDatabaseConnections(string dbNameToRestore)
        {
            var killspid = @"if exists(select * from sys.databases where name = @dbName)
                        Begin
                        Declare @spId Varchar(30)                        
                        DECLARE TmpCursor CURSOR FOR
                        Select  'Kill ' + convert(Varchar, spid)  as spId
                        from master..SysProcesses
                        where db_Name(dbID) = @dbName
                        and spId <> @@SpId
                        and dbID <> 0
                        OPEN TmpCursor
                        
                        FETCH NEXT FROM TmpCursor
                        INTO @spId 
                        
                        WHILE @@FETCH_STATUS = 0

                        BEGIN
                                
                                Exec (@spId)
        
                                FETCH NEXT FROM TmpCursor
                                INTO @spId 
                
                        END
                        

                        CLOSE TmpCursor
                        DEALLOCATE TmpCursor

                end";

            using (var conn = new SqlConnection(SaConnectionStringBuilder.ConnectionString))
            {
                using (var command = conn.CreateCommand())
                {
                    command.CommandText = killspid;
                    // A null name is sent as an empty string.
                    command.Parameters.AddWithValue("@dbName", dbNameToRestore ?? string.Empty);
                    await conn.OpenAsync();
                    await command.ExecuteNonQueryAsync();
                }
            }
        }
        #endregion
        #region Delegation
        /// <summary>
        /// currentValue is a percentage from 0 to 100, or null when the message carries none;
        /// isError marks messages of class above 0.
        /// </summary>
        public delegate void ProgressDelegate(int? currentValue, string message, bool isError);

        /// <summary>
        /// isSuccessfull is true only when the restore and the optional user repair both completed.
        /// </summary>
        public delegate void FinishedDelegate(bool isSuccessfull, string message);
        #endregion
    }
}
