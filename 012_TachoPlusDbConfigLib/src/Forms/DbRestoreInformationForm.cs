/*
 * Shows the details of a SQL Server backup file and lets the user pick the target database name
 * and the MDF/LDF destination paths before a restore. The constructor puts the backup path and
 * connection builder into a DbRestoreInfo. Load fills the labels through
 * DbAccessHelper.GetInfoFromBackupFile, then reads the target database's current file paths. The
 * Validating handlers mark missing folders in errorProvider, and the start button refuses to
 * continue while such errors are pending. The outcome is left in ReadyToRestore and
 * DatabaseRestoreInfo once the form closes.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using DradeVik.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus;
using System.IO;
using System.ComponentModel;
using System.Threading.Tasks;

namespace TachoPlus.DbConfigLib.Forms
{
    public partial class DbRestoreInformationForm : Form
    {
        /// <summary>
        /// Used both for reading the backup header and for the sys.database_files query, so it must
        /// be set before Load runs.
        /// </summary>
        public SqlConnectionStringBuilder DbConnectionStringBuilder { get; set; }

        /// <summary>
        /// Wenn der Benutzer Restore ausführt bzw. auf OK klickt dann ist das Flag ReadyToRestore true
        /// </summary>
        public bool ReadyToRestore { get; set; }

        /// <summary>
        /// DatabaseRestoreInfo is created before InitializeComponent, but textBox_Database exists
        /// only afterwards. The chained assignment gives DatabaseDestination and the text box the
        /// same starting value.
        /// </summary>
        public DbRestoreInformationForm(SqlConnectionStringBuilder dbConnectionStringBuilder, string backupFilePath, string database)
        {
            DatabaseRestoreInfo = new DbRestoreInfo();
            DatabaseRestoreInfo.DatabaseBackupFilePath = backupFilePath;
            DbConnectionStringBuilder = dbConnectionStringBuilder;

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);

            InitializeComponent();
            textBox_Database.Text = DatabaseRestoreInfo.DatabaseDestination = database;
        }

        /// <summary>
        /// This property and the other string properties below store nothing themselves. Each one
        /// reads and writes the Text of one label, so before Load fills them they return the
        /// designer's placeholder text.
        /// </summary>
        public string BackupName
        {
            get
            {
                return label_backupName.Text;
            }
            set
            {
                label_backupName.Text = value;
            }
        }

        public string BackupUserName
        {
            get
            {
                return label_backupUserName.Text;
            }
            set
            {
                label_backupUserName.Text = value;
            }
        }

        public string BackupDatabaseName
        {
            get
            {
                return label_backupDatabaseName.Text;
            }
            set
            {
                label_backupDatabaseName.Text = value;
            }
        }

        /// <summary>
        /// Shared state for the whole form: it carries the backup path in, receives the backup
        /// metadata and current file paths during Load, and receives the chosen destination values
        /// on start.
        /// </summary>
        public DbRestoreInfo DatabaseRestoreInfo { get; set; }

        public string PCName
        {
            get
            {
                return label_machineName.Text;
            }
            set
            {
                label_machineName.Text = value;
            }
        }


        public string SizeMDF
        {
            get
            {
                return label_SizeMDF.Text;
            }
            set
            {
                label_SizeMDF.Text = value;
            }
        }

        public string SizeLDF
        {
            get
            {
                return label_SizeLDF.Text;
            }
            set
            {
                label_SizeLDF.Text = value;
            }
        }

        public string BackupStart
        {
            get
            {
                return label_BackupStart.Text;
            }
            set
            {
                label_BackupStart.Text = value;
            }
        }

        public string BackupEnd
        {
            get
            {
                return label_BackupEnde.Text;
            }
            set
            {
                label_BackupEnde.Text = value;
            }
        }

        /// <summary>
        /// Runs as async void, so only SqlException is caught here; any other exception escapes the
        /// handler. If GetInfoFromBackupFile returns false and the file is not read-only, the
        /// labels keep their placeholders and loading goes on.
        /// </summary>
        private async void DBRestoreForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Get the backup infos
                if (DbAccessHelper.GetInfoFromBackupFile(DatabaseRestoreInfo, DbConnectionStringBuilder))
                {
                    BackupUserName      = DatabaseRestoreInfo.BackupUserName;
                    BackupName          = DatabaseRestoreInfo.BackupName;
                    BackupDatabaseName  = DatabaseRestoreInfo.BackupDatabaseName;
                    BackupEnd           = DatabaseRestoreInfo.BackupEnd;
                    BackupStart         = DatabaseRestoreInfo.BackupStart;
                    PCName              = DatabaseRestoreInfo.PCName;
                    SizeLDF             = DatabaseRestoreInfo.SizeLDF;
                    SizeMDF             = DatabaseRestoreInfo.SizeMDF;
                }
                else
                {
                    // Closing here leaves ReadyToRestore at its default false, so the dialog ends
                    // as if it were cancelled.
                    if (DatabaseRestoreInfo.IsReadOnly)
                    {
                        MessageBoxEx.Show("Das Backupfile ist schreibgeschützt!");
                        Close();
                        return;
                    }
                }
            }
            catch (SqlException ex)
            {
                // Returning here skips the path lookup, which leaves both destination text boxes
                // empty.
                MessageBoxEx.Show(this, ex.Message);
                return;
            }

            // This is the current path for the current database we want to restore
            try
            {
                // Opening the connection sits outside the method's own try block, so a failed
                // OpenAsync reaches this catch. A failure in the query itself is handled inside
                // the method by deriving fallback paths.
                await GetPathFromCurrentDatabase();
            }
            catch (SqlException ex)
            {
                MessageBoxEx.Show(this, ex.Message);
                return;
            }

            // Original paths come from the backup info; current paths come from the live database
            // or from the fallback derivation.
            label_OriginalPathMDF.Text = DatabaseRestoreInfo.DatabaseOriginalBackupPathMdf;
            label_OriginalPathLDF.Text = DatabaseRestoreInfo.DatabaseOriginalBackupPathLdf;
            textBox_DestinationPathMDF.Text = DatabaseRestoreInfo.DatabaseCurrentPathMdf;
            textBox_DestinationPathLDF.Text = DatabaseRestoreInfo.DatabaseCurrentPathLdf;

            button_Cancel.Focus();

            // An empty original path is taken to mean the backup header could not be read. The
            // user only gets a message and the form stays open.
            if (label_OriginalPathLDF.Text == "" || label_OriginalPathMDF.Text == "")
                MessageBoxEx.Show(TextResources.GetText(4049, "Die BAK-File-Informationen konnten nicht gelesen werden!"), TextResources.GetText(4050, "Abbruch Wiederherstellung Datenbank"));
        }


        /// <summary>
        /// Errors are set only by the Validating handlers, so a path box that was never validated
        /// carries no error and does not block the restore.
        /// </summary>
        private void button_StartRestore_Click(object sender, EventArgs e)
        {
            if (ErrorsinErrorProviderPending())
                return;

            // The text boxes are the final source, so they override any path stored earlier by the
            // browse buttons.
            DatabaseRestoreInfo.DatabaseDestination = textBox_Database.Text;
            DatabaseRestoreInfo.DatabaseDestinationPathMdf = textBox_DestinationPathMDF.Text;
            DatabaseRestoreInfo.DatabaseDestinationPathLdf = textBox_DestinationPathLDF.Text;

            ReadyToRestore = true;
            Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            ReadyToRestore = false;
            Close();
        }

        /// <summary>
        /// The dialog opens in the folder of the current MDF path and preselects the stored
        /// destination file; the OK result updates both the stored value and the text box.
        /// </summary>
        private void button_browseMDF_Click(object sender, EventArgs e)
        {
            var openFileDialog = ShowFileDialog(Environment.NewLine + TextResources.GetText(4029, "Datenbankverzeichnis für die Daten MDF"), Path.GetDirectoryName(textBox_DestinationPathMDF.Text), @"(*.MDF)|*.MDF|*.*)|*.*", DatabaseRestoreInfo.DatabaseDestinationPathMdf);

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                DatabaseRestoreInfo.DatabaseDestinationPathMdf = openFileDialog.FileName;
                textBox_DestinationPathMDF.Text = openFileDialog.FileName;
            }
        }

        private void button_BrowseLDF_Click(object sender, EventArgs e)
        {
            var openFileDialog = ShowFileDialog(Environment.NewLine + TextResources.GetText(4030, "Datenbankverzeichnis für die Protokolldatei LDF"), Path.GetDirectoryName(textBox_DestinationPathLDF.Text), @"(*.LDF)|*.LDF|*.*)|*.*", DatabaseRestoreInfo.DatabaseDestinationPathLdf);

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                DatabaseRestoreInfo.DatabaseDestinationPathLdf = openFileDialog.FileName;
                textBox_DestinationPathLDF.Text = openFileDialog.FileName;
            }
        }

        private bool CheckFileExist(string PathToFile)
        {
            var file = new FileInfo(PathToFile);
            return file.Exists;
        }

        /// <summary>
        /// Returns false for null or blank input; otherwise it checks only the parent directory.
        /// For example, "C:\Data\new.mdf" passes whenever C:\Data exists, whether or not the file
        /// does.
        /// </summary>
        private bool CheckFolderExist(string PathToFile)
        {
            if (string.IsNullOrWhiteSpace(PathToFile))
                return false;
            var file = new FileInfo(PathToFile);
            return file.Directory.Exists;
        }

        /// <summary>
        /// The name is bracketed with "]" doubled, so a]b becomes [a]]b]. In sys.database_files,
        /// type 0 is a rows (data) file and type 1 is the log. When several rows share a type, the
        /// last one wins; a missing type keeps its previous value.
        /// </summary>
        private async Task GetPathFromCurrentDatabase()
        {
            var sql = string.Format("use [{0}]{1}select * from sys.database_files;", textBox_Database.Text.Replace("]", "]]"), Environment.NewLine);

            using (SqlConnection conn = new SqlConnection(DbConnectionStringBuilder.ConnectionString))
            {
                await conn.OpenAsync();
                // A 300-second timeout covers slow servers, since the default command timeout is
                // shorter.
                var ct = new SqlCommand(sql, conn) { CommandTimeout = 300 };
                using (SqlCommand cmd = ct)
                {
                    try
                    {
                        using (SqlDataReader data = await cmd.ExecuteReaderAsync())
                        {
                            while (await data.ReadAsync())
                            {
                                if ((byte)data["type"] == 0)
                                {
                                    DatabaseRestoreInfo.DatabaseCurrentPathMdf = (string)data["physical_name"];
                                    continue;
                                }
                                if ((byte)data["type"] == 1)
                                    DatabaseRestoreInfo.DatabaseCurrentPathLdf = (string)data["physical_name"];
                            }
                        }
                    }

                    catch
                    {
                        // Wenn die Datenbank noch nicht angelegt ist, dann muss der Pfad hergeleitet werden
                        var restorePathMdf  = string.IsNullOrEmpty(textBox_DestinationPathMDF.Text) ? DatabaseRestoreInfo.DatabaseOriginalBackupPathMdf : new FileInfo(textBox_DestinationPathMDF.Text).DirectoryName + "\\" + textBox_Database.Text + ".mdf";
                        // This runs when the query fails, for example because the target database
                        // does not exist yet. Example: destination "D:\Sql\Old.ldf" and database
                        // "New" give "D:\Sql\New.ldf". An empty box falls back to the path
                        // recorded in the backup.
                        var restorePathLdf  = string.IsNullOrEmpty(textBox_DestinationPathLDF.Text) ? DatabaseRestoreInfo.DatabaseOriginalBackupPathLdf : new FileInfo(textBox_DestinationPathLDF.Text).DirectoryName + "\\" + textBox_Database.Text + ".ldf";
                        DatabaseRestoreInfo.DatabaseCurrentPathMdf = restorePathMdf;
                        DatabaseRestoreInfo.DatabaseCurrentPathLdf = restorePathLdf;
                    }
                }
            }
        }

        /// <summary>
        /// Never sets e.Cancel, so focus can always leave the box; the error only shows an icon and
        /// a message with the full path. SetError with an empty string clears the error.
        /// </summary>
        private void textBox_DestinationPathMDF_Validating(object sender, CancelEventArgs e)
        {
            if (!CheckFolderExist(textBox_DestinationPathMDF.Text))
            {
                errorProvider.SetIconAlignment(textBox_DestinationPathMDF, ErrorIconAlignment.MiddleLeft);
                errorProvider.SetError(textBox_DestinationPathMDF, string.Format("Path {0} nicht vorhanden !", string.IsNullOrWhiteSpace(textBox_DestinationPathMDF.Text) ? textBox_DestinationPathMDF.Text : new DirectoryInfo(textBox_DestinationPathMDF.Text).FullName));
            }
            else
            {
                errorProvider.SetError(textBox_DestinationPathMDF, "");
            }
        }

        /// <summary>
        /// Same rule as the MDF box, applied to the LDF destination.
        /// </summary>
        private void textBox_DestinationPathLDF_Validating(object sender, CancelEventArgs e)
        {
            if (!CheckFolderExist(textBox_DestinationPathLDF.Text))
            {
                errorProvider.SetIconAlignment(textBox_DestinationPathLDF, ErrorIconAlignment.MiddleLeft);
                errorProvider.SetError(textBox_DestinationPathLDF, string.Format("Path {0} nicht vorhanden !", string.IsNullOrWhiteSpace(textBox_DestinationPathLDF.Text) ? textBox_DestinationPathLDF.Text : new DirectoryInfo(textBox_DestinationPathLDF.Text).FullName));
            }
            else
            {
                errorProvider.SetError(textBox_DestinationPathLDF, "");
            }
        }

        // Here ErrorProvider messages
        public bool ErrorsinErrorProviderPending()
        {
            // Hands off to an overload from an imported namespace, passing the TextBox type and
            // this form's errorProvider.
            return this.ErrorsinErrorProviderPending(typeof(TextBox), errorProvider);
        }

        /// <summary>
        /// Only builds the dialog; the caller shows it. With CheckFileExists and ValidateNames off,
        /// a file name that does not exist yet can be chosen as a restore target.
        /// </summary>
        private OpenFileDialog ShowFileDialog(string Title, string InitialDirectory, string Filter, string FileName)
        {
            return new OpenFileDialog()
            {
                Title = Title,
                InitialDirectory = InitialDirectory,
                Filter = Filter,
                FileName = FileName,
                CheckFileExists = false,
                ValidateNames = false
            };
        }

        /// <summary>
        /// Re-reads the paths whenever the database name changes, which overwrites any paths the
        /// user edited. If the lookup falls back, the new name is combined with the folders already
        /// shown in the destination boxes.
        /// </summary>
        private async void textBox_Database_Validated(object sender, EventArgs e)
        {
            try
            {
                await GetPathFromCurrentDatabase();
            }
            catch (SqlException ex)
            {
                MessageBoxEx.Show(this, ex.Message);
                return;
            }
            textBox_DestinationPathMDF.Text = DatabaseRestoreInfo.DatabaseCurrentPathMdf;
            textBox_DestinationPathLDF.Text = DatabaseRestoreInfo.DatabaseCurrentPathLdf;
        }
    }
}
