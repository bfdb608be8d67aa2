/*
 * Describes one restore job: the destination database name, the backup file, the target data and
 * log file paths with their logical names, and descriptive backup details. DbRestore reads these
 * values to build its RESTORE statement. Before a restore, SetIsDatabaseDestinationPresent and
 * AreDatabaseFilesAlreadyPresent check the server and the file system and add localized warnings
 * to a caller's list. Only the first of them sets IsDatabaseDestinationPresent, which stays false
 * until it is called.
 */
namespace TachoPlus.DbConfigLib
{
    using DradeVik.Resources;

    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.IO;

    using TachoPlus.Properties;

    public class DbRestoreInfo
    {
        #region Private Variables

        /// <summary>
        /// Written only by SetIsDatabaseDestinationPresent; DbRestore uses it to decide whether to
        /// kill sessions and switch to single-user mode.
        /// </summary>
        private bool _isDatabaseDestinationPresent;

        #endregion

        #region Public Properties

        

        public string DatabaseDestination { get; set; }

        public bool IsDatabaseDestinationPresent
        {
            get { return _isDatabaseDestinationPresent; }
        }

        



        public string DatabaseBackupFilePath { get; set; }

        


        /// <summary>
        /// Target of the MOVE clause for the data file when it differs from
        /// DatabaseOriginalBackupPathMdf.
        /// </summary>
        public string DatabaseDestinationPathMdf { get; set; }



        public string DatabaseDestinationPathLdf { get; set; }



        /// <summary>
        /// Compared with DatabaseDestinationPathMdf to choose between an in-place restore and one
        /// with MOVE clauses.
        /// </summary>
        public string DatabaseOriginalBackupPathMdf { get; set; }



        public string DatabaseOriginalBackupPathLdf { get; set; }



        public string DatabaseCurrentPathMdf { get; set; }



        public string DatabaseCurrentPathLdf { get; set; }



        public bool DatabaseMdfIsPresent { get; set; }



        public bool DatabaseLdfIsPresent { get; set; }



        /// <summary>
        /// Logical file names from the backup, used only in the MOVE clauses.
        /// </summary>
        public string DatabaseLogicalNameMdf { get; set; }



        public string DatabaseLogicalNameLdf { get; set; }

        #region Special
        public string SizeMDF { get; set; }
        public string SizeLDF { get; set; }
        public string PCName { get; set; }
        public bool IsReadOnly { get; set; }
        public string BackupStart { get; set; }
        public string BackupEnd { get; set; }
        public string BackupDatabaseName { get; set; }
        public string BackupName { get; set; }
        public string BackupUserName { get; set; }
        #endregion
        #endregion

        #region public Methods

        /// <summary>
        /// Queries the server through the given admin connection string and adds a message only
        /// when the database exists.
        /// </summary>
        public bool SetIsDatabaseDestinationPresent(string saConnectionString, List<string> messageList)
        {
            _isDatabaseDestinationPresent = DbAccessHelper.IsDatabaseAlreadyPresent(saConnectionString, DatabaseDestination);

            if (_isDatabaseDestinationPresent)
            {
                messageList.Add(TextResources.GetText(6802, "Die Datenbank {0} ist schon vorhanden",DatabaseDestination));
            }

            return _isDatabaseDestinationPresent;
        }

        /// <summary>
        /// Checks both files independently, so both messages can be added; returns true if either
        /// file exists.
        /// </summary>
        public bool AreDatabaseFilesAlreadyPresent(List<string> messageList)
        {
            bool isPresent = false;
            if (File.Exists(DatabaseDestinationPathMdf))
            {
                messageList.Add(TextResources.GetText(6803, "Die Datendatei {0} ist schon vorhanden", DatabaseDestinationPathMdf));
                isPresent = true;
            }


            if (File.Exists(DatabaseDestinationPathLdf))
            {
                messageList.Add(TextResources.GetText(6804, "Die Protokolldatei {0} ist schon vorhanden", DatabaseDestinationPathLdf));
                isPresent = true;
            }

            return isPresent;
        }

        #endregion

    }
}
