using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus.Logger;
using DradeVik.Windows.Forms;
using TachoPlus.DbConfigLib.Forms;

namespace TachoPlus.DbConfigLib
{
    /// <summary>
    /// Backs up the database of a connection into the backup folder, or restores it from a backup
    /// file there. BACKUP DATABASE and RESTORE DATABASE write and read files on the server's own
    /// disk, so both run only for a server on this machine: the server writes the backup into the
    /// local work folder and it is then copied into the backup folder (which may be a network
    /// path); for a restore the chosen file is first copied into the local work folder.
    /// </summary>
    public class DbBackupForm : Form
    {
        /// <summary>
        /// Seconds a delayed automatic backup waits, so that it can still be cancelled.
        /// </summary>
        public const int AutoBackupDelaySeconds = 5;

        protected Log _log;

        private readonly string _backupPath;
        private readonly string _workPath;
        private readonly bool _backupMode;
        private readonly bool _closeWhenFinished;
        private readonly string _connectionString;
        private readonly string _dbName;
        private bool? _canBackupDb;
        private bool _running;
        private CancellationTokenSource _cancellation;
        private DbRestore _dbRestore;
        private System.Windows.Forms.Timer _delayTimer;
        private int _delaySecondsLeft;

        private Label label_path;
        private TextBox textBox_path;
        private ProgressBar progressBar;
        private Label label_status;
        private Button button_start;
        private Button button_abort;

        /// <summary>
        /// Whether the database can be backed up (or restored) from here: only when its server runs
        /// on this machine. Checked once, on first use.
        /// </summary>
        public bool CanBackupDb
        {
            get
            {
                if (!_canBackupDb.HasValue)
                {
                    try
                    {
                        using (var conn = new SqlConnection(_connectionString))
                        {
                            conn.Open();
                            _canBackupDb = !string.IsNullOrEmpty(_dbName) && DbAccessHelper.IsLocalServer(conn);
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.Error("CanBackupDb Error: {0}", ex.Message);
                        _canBackupDb = false;
                    }
                }
                return _canBackupDb.Value;
            }
        }

        /// <summary>
        /// The backup starts as soon as the form is shown.
        /// </summary>
        public bool StartBackupImmediately { get; set; }

        /// <summary>
        /// The backup starts by itself AutoBackupDelaySeconds after the form is shown (cancellable
        /// until then).
        /// </summary>
        public bool StartAutoDelayedBackup { get; set; }

        /// <summary>
        /// Called just before a backup or restore runs on the server.
        /// </summary>
        public Action BeforeDbProcessStarts { get; set; }

        /// <summary>
        /// Called when a restore has ended, with whether it succeeded.
        /// </summary>
        public Action<bool> RestoreDbProcessFinished { get; set; }

        /// <param name="backupPath">folder that holds the backups</param>
        /// <param name="workPath">local folder the server writes the backup into, or the restore
        /// file is copied to</param>
        /// <param name="backupMode">true: the form backs up; false: it restores (StartRestore)</param>
        /// <param name="closeWhenFinished">the form closes itself once the backup has succeeded</param>
        /// <param name="connectionString">connection to the database to back up or restore</param>
        public DbBackupForm(string backupPath, string workPath, bool backupMode, bool closeWhenFinished, string connectionString)
        {
            _log = new Log(this);
            _backupPath = backupPath;
            _workPath = workPath;
            _backupMode = backupMode;
            _closeWhenFinished = closeWhenFinished;
            _connectionString = connectionString;
            _dbName = new SqlConnectionStringBuilder(connectionString).InitialCatalog;

            InitializeComponent();
            Text = backupMode
                ? TextResources.GetText(1680, "Datenbank Sicherung")
                : TextResources.GetText(6099, "Datenbank wiederherstellen");
            textBox_path.Text = backupPath;
            // A restore is started by the caller (StartRestore), not from the form.
            button_start.Visible = backupMode;
        }

        #region Form

        private void InitializeComponent()
        {
            this.label_path = new Label();
            this.textBox_path = new TextBox();
            this.progressBar = new ProgressBar();
            this.label_status = new Label();
            this.button_start = new Button();
            this.button_abort = new Button();
            this.SuspendLayout();
            // 
            // label_path
            // 
            this.label_path.Location = new Point(12, 4);
            this.label_path.Name = "label_path";
            this.label_path.Size = new Size(480, 14);
            this.label_path.Text = TextResources.GetText(1681, "Ordner für Datensicherung:");
            // 
            // textBox_path
            // 
            this.textBox_path.Location = new Point(8, 20);
            this.textBox_path.Name = "textBox_path";
            this.textBox_path.ReadOnly = true;
            this.textBox_path.Size = new Size(488, 20);
            this.textBox_path.TabIndex = 0;
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(8, 50);
            this.progressBar.Maximum = 100;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(488, 14);
            // 
            // label_status
            // 
            this.label_status.Location = new Point(8, 70);
            this.label_status.Name = "label_status";
            this.label_status.Size = new Size(488, 40);
            // 
            // button_start
            // 
            this.button_start.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_start.Location = new Point(336, 116);
            this.button_start.Name = "button_start";
            this.button_start.Size = new Size(160, 24);
            this.button_start.TabIndex = 1;
            this.button_start.Text = TextResources.GetText(1653, "Sicherung ausführen");
            this.button_start.Click += new EventHandler(this.button_start_Click);
            // 
            // button_abort
            // 
            this.button_abort.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.button_abort.Location = new Point(220, 116);
            this.button_abort.Name = "button_abort";
            this.button_abort.Size = new Size(110, 24);
            this.button_abort.TabIndex = 2;
            this.button_abort.Text = TextResources.GetText(176, "Abbrechen");
            this.button_abort.Click += new EventHandler(this.button_abort_Click);
            // 
            // DbBackupForm
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(504, 148);
            this.Controls.Add(this.button_abort);
            this.Controls.Add(this.button_start);
            this.Controls.Add(this.label_status);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.textBox_path);
            this.Controls.Add(this.label_path);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DbBackupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Shown += new EventHandler(this.DbBackupForm_Shown);
            this.FormClosing += new FormClosingEventHandler(this.DbBackupForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _delayTimer?.Dispose();
                _cancellation?.Dispose();
            }
            base.Dispose(disposing);
        }

        private async void DbBackupForm_Shown(object sender, EventArgs e)
        {
            if (!_backupMode)
                return;
            if (StartBackupImmediately)
            {
                await StartBackup();
            }
            else if (StartAutoDelayedBackup)
            {
                _delaySecondsLeft = AutoBackupDelaySeconds;
                ShowDelay();
                _delayTimer = new System.Windows.Forms.Timer { Interval = 1000 };
                _delayTimer.Tick += DelayTimer_Tick;
                _delayTimer.Start();
            }
        }

        private async void DelayTimer_Tick(object sender, EventArgs e)
        {
            _delaySecondsLeft--;
            if (_delaySecondsLeft > 0)
            {
                ShowDelay();
                return;
            }
            _delayTimer.Stop();
            await StartBackup();
        }

        private void ShowDelay()
        {
            label_status.Text = TextResources.GetText(0, "Die Datensicherung beginnt in {0} Sekunden", _delaySecondsLeft);
        }

        private async void button_start_Click(object sender, EventArgs e)
        {
            await StartBackup();
        }

        private void button_abort_Click(object sender, EventArgs e)
        {
            if (_delayTimer != null && _delayTimer.Enabled)
            {
                // The delayed backup has not begun yet: it is just dropped.
                _delayTimer.Stop();
                label_status.Text = TextResources.GetText(1685, "Datensicherung abgebrochen !!!");
                return;
            }
            if (_running)
            {
                _cancellation?.Cancel();
                _dbRestore?.Abort();
                return;
            }
            Close();
        }

        private void DbBackupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The form stays until the server has ended the running backup or restore.
            if (_running && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
        }

        private void SetRunning(bool running)
        {
            _running = running;
            button_start.Enabled = !running;
            button_abort.Text = running || (_delayTimer != null && _delayTimer.Enabled)
                ? TextResources.GetText(176, "Abbrechen")
                : TextResources.GetText(0, "Schließen");
        }

        private void ShowProgress(int? percent, string message, bool isError)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => ShowProgress(percent, message, isError)));
                return;
            }
            if (percent.HasValue)
                progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, percent.Value));
            if (!string.IsNullOrEmpty(message))
                label_status.Text = message;
            if (isError)
                label_status.ForeColor = Color.DarkRed;
        }

        private void ShowResult(bool success, string message)
        {
            progressBar.Value = success ? progressBar.Maximum : progressBar.Minimum;
            BackColor = success ? Color.LightGreen : Color.Red;
            label_status.ForeColor = SystemColors.ControlText;
            label_status.Text = message;
        }

        #endregion

        #region Backup

        /// <summary>
        /// File name of the backup of the database in the backup folder, e.g. db_tplus.bak.
        /// </summary>
        public string BackupFileName
        {
            get { return _dbName + ".bak"; }
        }

        /// <summary>
        /// Backs the database up into the work folder (as .tmp, overwritten each time) and copies it
        /// as &lt;database&gt;.bak into the backup folder, replacing the previous backup.
        /// </summary>
        public async Task<bool> StartBackup()
        {
            if (_running)
                return false;
            if (!CanBackupDb)
            {
                MessageBoxEx.Show(this, TextResources.GetText(1658, "Backup nicht erlaubt auf serverseitiger Datenbank!"));
                return false;
            }
            try
            {
                if (!Directory.Exists(_workPath))
                    Directory.CreateDirectory(_workPath);
                if (!Directory.Exists(_backupPath))
                    Directory.CreateDirectory(_backupPath);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                MessageBoxEx.Show(this, TextResources.GetText(1683, "Kein Zugriff auf den angegebenen Ordner!") + Environment.NewLine + ex.Message,
                    TextResources.GetText(1688, "Datensicherung"));
                return false;
            }

            BeforeDbProcessStarts?.Invoke();
            SetRunning(true);
            label_status.ForeColor = SystemColors.ControlText;
            label_status.Text = TextResources.GetText(1684, "Datensicherung wird durchgeführt...");
            progressBar.Value = progressBar.Minimum;
            _cancellation = new CancellationTokenSource();

            var tmpFile = Path.Combine(_workPath, _dbName + ".tmp");
            var backupFile = Path.Combine(_backupPath, BackupFileName);
            bool success = false;
            string resultText;
            try
            {
                await Task.Run(() => BackupDatabase(tmpFile, _cancellation.Token));
                _cancellation.Token.ThrowIfCancellationRequested();
                await Task.Run(() =>
                {
                    File.Copy(tmpFile, backupFile, true);
                    File.Delete(tmpFile);
                });
                success = true;
                resultText = TextResources.GetText(1686, "Datensicherung erfolgreich durchgeführt !");
            }
            catch (Exception ex) when (_cancellation.IsCancellationRequested)
            {
                _log.Info("Backup cancelled: {0}", ex.Message);
                resultText = TextResources.GetText(1685, "Datensicherung abgebrochen !!!");
            }
            catch (Exception ex)
            {
                _log.Error("Backup Error: {0}", ex.Message);
                resultText = TextResources.GetText(1687, "Datensicherung nicht erfolgreich!!!") + Environment.NewLine + ex.Message;
            }
            SetRunning(false);
            ShowResult(success, resultText);

            if (success && _closeWhenFinished)
            {
                Close();
            }
            return success;
        }

        private void BackupDatabase(string backupFile, CancellationToken cancellationToken)
        {
            using (var conn = new SqlConnection(_connectionString))
            {
                conn.Open();
                conn.FireInfoMessageEventOnUserErrors = false;
                conn.InfoMessage += BackupInfoMessage;
                using (var cmd = conn.CreateCommand())
                {
                    // INIT overwrites an earlier backup set in the file; STATS = 10 reports every
                    // ten percent (message 3211).
                    cmd.CommandText = "BACKUP DATABASE @dbName TO DISK = @backupFile WITH INIT, NOUNLOAD, NAME = @backupName, NOSKIP, STATS = 10, NOFORMAT";
                    cmd.Parameters.AddWithValue("@dbName", _dbName);
                    cmd.Parameters.AddWithValue("@backupFile", backupFile);
                    cmd.Parameters.AddWithValue("@backupName", _dbName + " BackUp");
                    // in seconds: one hour
                    cmd.CommandTimeout = 3600;
                    using (cancellationToken.Register(() => cmd.Cancel()))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        private void BackupInfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            foreach (SqlError error in e.Errors)
            {
                int percent;
                // "10 percent processed." gives 10.
                if (error.Number == 3211 && int.TryParse(error.Message.Split(' ')[0], out percent))
                {
                    ShowProgress(percent, null, false);
                }
            }
        }

        #endregion

        #region Restore

        /// <summary>
        /// Restores the database from a backup: the file chosen in the backup folder, or with
        /// useLastBackupFile the database's own backup there (&lt;database&gt;.bak). The file is
        /// copied into the work folder, the admin login is asked for, the restore target is confirmed
        /// in DbRestoreInformationForm, and the restore runs. RestoreDbProcessFinished is called
        /// once the restore has run (not when the user cancels before).
        /// </summary>
        public async Task StartRestore(bool useLastBackupFile)
        {
            if (_running)
                return;
            if (!CanBackupDb)
            {
                MessageBoxEx.Show(this, TextResources.GetText(1658, "Backup nicht erlaubt auf serverseitiger Datenbank!"));
                Close();
                return;
            }

            string backupFile;
            if (useLastBackupFile)
            {
                backupFile = Path.Combine(_backupPath, BackupFileName);
            }
            else
            {
                using (var dlg = new OpenFileDialog())
                {
                    dlg.Title = TextResources.GetText(6099, "Datenbank wiederherstellen");
                    dlg.Filter = "(*.bak)|*.bak|(*.*)|*.*";
                    if (Directory.Exists(_backupPath))
                        dlg.InitialDirectory = _backupPath;
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                    {
                        Close();
                        return;
                    }
                    backupFile = dlg.FileName;
                }
            }
            if (!File.Exists(backupFile))
            {
                MessageBoxEx.Show(this, TextResources.GetText(4049, "Die BAK-File-Informationen konnten nicht gelesen werden!") + Environment.NewLine + backupFile,
                    TextResources.GetText(4050, "Abbruch Wiederherstellung Datenbank"));
                Close();
                return;
            }
            textBox_path.Text = backupFile;

            string errorMessage;
            _dbRestore = DbRestore.GetValidDbRestore(_connectionString, out errorMessage);
            if (_dbRestore == null)
            {
                MessageBoxEx.Show(this, errorMessage, TextResources.GetText(4050, "Abbruch Wiederherstellung Datenbank"));
                Close();
                return;
            }

            SetRunning(true);
            try
            {
                // The server reads the backup from this machine's work folder.
                await DbRestore.CopyBackupFileToTempFolder(backupFile, _workPath);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                SetRunning(false);
                MessageBoxEx.Show(this, TextResources.GetText(1683, "Kein Zugriff auf den angegebenen Ordner!") + Environment.NewLine + ex.Message,
                    TextResources.GetText(4050, "Abbruch Wiederherstellung Datenbank"));
                Close();
                return;
            }
            var tmpFile = Path.Combine(_workPath, DbRestore.RestoreTmpFileName);
            SetRunning(false);

            DbRestoreInfo restoreInfo;
            using (var infoForm = new DbRestoreInformationForm(_dbRestore.SaConnectionStringBuilder, tmpFile, _dbName))
            {
                infoForm.ShowDialog(this);
                if (!infoForm.ReadyToRestore)
                {
                    DeleteFile(tmpFile);
                    Close();
                    return;
                }
                restoreInfo = infoForm.DatabaseRestoreInfo;
            }
            restoreInfo.SetIsDatabaseDestinationPresent(_dbRestore.SaConnectionStringBuilder.ConnectionString, new List<string>());

            bool success = false;
            string resultText = null;
            _dbRestore.ProgressMethodDelegate = ShowProgress;
            _dbRestore.FinishedMethodDelegate = (isSuccessfull, message) =>
            {
                success = isSuccessfull;
                resultText = message;
            };

            BeforeDbProcessStarts?.Invoke();
            SetRunning(true);
            label_status.ForeColor = SystemColors.ControlText;
            label_status.Text = TextResources.GetText(6099, "Datenbank wiederherstellen") + " ...";
            progressBar.Value = progressBar.Minimum;

            await _dbRestore.RestoreDb(restoreInfo);

            SetRunning(false);
            DeleteFile(tmpFile);
            ShowResult(success, resultText);
            RestoreDbProcessFinished?.Invoke(success);
        }

        private void DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                _log.Error("Could not delete {0}: {1}", path, ex.Message);
            }
        }

        #endregion
    }
}
