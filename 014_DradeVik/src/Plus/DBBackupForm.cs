/*
 * Runs a SQL Server backup of the configured default database into a folder the user picks, with a
 * progress bar and an abort button. Clicking OK leads through StartSaving to StartSavingDB. That
 * method checks CanBackupDb, stores the path in the BackupPath setting, starts backupThread on a
 * worker thread and pumps the UI loop until the worker clears _backupRuns or the abort button sets
 * _abbruch. CanBackupDb must run before the worker, because it fills _dbName, which names both the
 * database and the .bak file. The form judges success by comparing the backup file's LastWriteTime
 * before and after the run, then disposes itself after a pause.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Sql;

using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Entities;
using Scripting;
using Microsoft.Win32;

namespace Plus
{    
	/// <summary>
	/// Summary description for DBBackupForm.
	/// </summary>
	public class DBBackupForm : System.Windows.Forms.Form
	{
        private Scripting.FileSystemObject fso = new Scripting.FileSystemObjectClass();
        protected DradeVik.Tplus.Logger.Log log;
        private System.Windows.Forms.TextBox textBox_path;
		private System.Windows.Forms.Label label_path;
		private System.Windows.Forms.Button button_ok;
		private System.Windows.Forms.Button button_abort;
		private System.Windows.Forms.Button button_browse;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
        /// <summary>
        /// Filled by CanBackupDb from the connection's "database" and "server" parameters; both
        /// stay empty when the parameter is absent.
        /// </summary>
        private string _dbName = string.Empty;
        private string _dbHostName = string.Empty;
        private System.Windows.Forms.ProgressBar progressBar;

		/// <summary>
		/// Set by the abort button and polled by the wait loop in StartSavingDB.
		/// </summary>
		private bool _abbruch;
		/// <summary>
		/// True while backupThread runs; the worker clears it at its end, which releases the wait
		/// loop.
		/// </summary>
		private bool _backupRuns;

		#region Wizard: Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DBBackupForm()
		{
            // The Load handler later replaces the path set here with the stored BackupPath
            // setting, which may be empty.
            log = new Log(this);
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
            Text = string.Format("{0} [{1}]", MainApp.ApplicationName, DradeVik.Resources.TextResources.GetText(1680, "Datenbank Sicherung"));
            textBox_path.Text = MainApp.BackupDir.FullName;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DBBackupForm));
            this.textBox_path = new System.Windows.Forms.TextBox();
			this.label_path = new System.Windows.Forms.Label();
			this.button_ok = new System.Windows.Forms.Button();
			this.button_abort = new System.Windows.Forms.Button();
			this.button_browse = new System.Windows.Forms.Button();
			this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// textBox_path
			// 
			this.textBox_path.Location = new System.Drawing.Point(8, 20);
			this.textBox_path.Name = "textBox_path";
			this.textBox_path.Size = new System.Drawing.Size(488, 20);
			this.textBox_path.TabIndex = 0;
			this.textBox_path.Text = "";
			// 
			// label_path
			// 
			this.label_path.Location = new System.Drawing.Point(12, 4);
			this.label_path.Name = "label_path";
			this.label_path.Size = new System.Drawing.Size(236, 14);
			this.label_path.TabIndex = 1;
			this.label_path.Text = TextResources.GetText(1681, "Ordner für Datensicherung:");
			// 
			// button_ok
			// 
			this.button_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.button_ok.Location = new System.Drawing.Point(338, 84);
			this.button_ok.Name = "button_ok";
			this.button_ok.Size = new System.Drawing.Size(160, 24);
			this.button_ok.TabIndex = 2;
			this.button_ok.Text = TextResources.GetText(1653, "Sicherung ausführen");
			this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
			// 
			// button_abort
			// 
			this.button_abort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.button_abort.Location = new System.Drawing.Point(222, 84);
			this.button_abort.Name = "button_abort";
			this.button_abort.Size = new System.Drawing.Size(92, 24);
			this.button_abort.TabIndex = 3;
			this.button_abort.Text = TextResources.GetText(176, "Abbrechen");
			this.button_abort.Click += new System.EventHandler(this.button2_Click);
			// 
			// button_browse
			// 
			this.button_browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.button_browse.Location = new System.Drawing.Point(12, 86);
			this.button_browse.Name = "button_browse";
			this.button_browse.Size = new System.Drawing.Size(180, 24);
			this.button_browse.TabIndex = 4;
			this.button_browse.Text = TextResources.GetText(1656, "Sicherungspfad wählen");
			this.button_browse.Click += new System.EventHandler(this.button_browse_Click);
			// 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(8, 54);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(488, 14);
            this.progressBar.TabIndex = 5;
            this.progressBar.Maximum = 150;
			//
			// DBBackupForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(504, 116);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
			this.Controls.Add(this.button_browse);
			this.Controls.Add(this.button_abort);
			this.Controls.Add(this.button_ok);
			this.Controls.Add(this.label_path);
			this.Controls.Add(this.textBox_path);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DBBackupForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Datensicherung";
			this.TopMost = true;
            this.Load+=new EventHandler(DBBackupForm_Load);
			this.ResumeLayout(false);
		}
		#endregion



		private void button2_Click(object sender, System.EventArgs e)
		{
			// Only raises the flag; the click is handled because the wait loop calls
			// Application.DoEvents, and the loop ends on its next pass.
			_abbruch = true;
		}

		private void button_browse_Click(object sender, System.EventArgs e)
		{
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
			folderBrowser.Description = Environment.NewLine +  TextResources.GetText(1682, "Ordner für Datensicherung");

			// With an empty box the dialog starts at BackupDir, which is created first; a failure
			// only shows a message and the dialog still opens.
			if (textBox_path.Text == "")
			{
				folderBrowser.SelectedPath = MainApp.BackupDir.FullName;
				if (!Directory.Exists(folderBrowser.SelectedPath))
				{
					try
					{
						Directory.CreateDirectory(folderBrowser.SelectedPath);
					}
					catch (IOException)
					{
						MessageBox.Show(TextResources.GetText(1674, "Kein Zugriff auf das Tachoplus-Installationsverzeichnis möglich"), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					catch (UnauthorizedAccessException)
					{
						MessageBox.Show(TextResources.GetText(1674, "Kein Zugriff auf das Tachoplus-Installationsverzeichnis möglich"), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				folderBrowser.SelectedPath = textBox_path.Text;
			}

			DialogResult result = folderBrowser.ShowDialog(this);
			if (result == DialogResult.OK)
			{
                textBox_path.Text = folderBrowser.SelectedPath;
                // The chosen folder replaces the stored BackupPath at once, before any backup
                // runs.
                Settings.ReplaceParam("BackupPath", textBox_path.Text);
			}
		}

		private void button_ok_Click(object sender, System.EventArgs e)
		{
			StartSaving();
		}


        /// <summary>
        /// Prüft ob die Datenbank die im acb hier eingestellt ist gesichert werden kann.
        /// </summary>
        /// <returns></returns>
        private bool CanBackupDb()
        {            
			DradeVik.Tplus.Configuration.DbSettings settings = new DradeVik.Tplus.Configuration.DbSettings();
            var defaultDatabase = settings.DefaultDatabase;
            var rdbms = settings[defaultDatabase];
			// Only SQL Server databases qualify; any other system makes the backup impossible.
			if (rdbms != DradeVik.Tplus.Configuration.DbMSys.SqlServer)
			{
                return false;
            }

			var connection = settings.ConnectionsData[defaultDatabase.ConnectionString];
			var databaseParameter = connection.Parameters["database"];
            if (databaseParameter != null) _dbName = databaseParameter.Value;
			var serverParameter = connection.Parameters["server"];
            if (serverParameter != null)
            {
                // Keeps the host part before the first backslash, e.g. "PC1\SQLEXPRESS" gives
                // "PC1". It must equal COMPUTERNAME ignoring case, so "." or "localhost" do not
                // count as local. The server then writes into a folder on this machine.
                _dbHostName = serverParameter.Value.Split(@"\".ToCharArray(), 2) [0];
                if (_dbHostName.ToUpper() == Environment.GetEnvironmentVariable("COMPUTERNAME").ToUpper()) // is local server
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Prüft ob die Dateilisten-Sicherung an dem hier eingestelltem Pfad möglich ist.
        /// </summary>
        /// <returns>Wahrheitswert</returns>
        private bool CanBackupFiles()
        {
			var path = MainApp.BackupDir.FullName;
            // An empty path counts as usable; only an IOException from creating the folder makes
            // this return false.
            if (!path.Equals("") && !Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (IOException)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Prüft ob die Datenbank gesichert werden kann.
        /// </summary>
        /// <returns></returns>
        public bool CanBackup()
        {
            // Checks only the database condition, not the file-archive folder.
            return CanBackupDb();
        }

        /// <summary>
        /// Startet den Sicherungsvorgang
        /// </summary>
        public void StartSaving()
        {
            StartSavingDB();
        }
        /// <summary>
        /// Die Dateilisten-Sicherung
        /// </summary>
        private void StartSavingFiles()
        {

            //check if saving is possible
            if (!CanBackup())
            {
                // On failure the form is disposed right after the message.
                MessageBox.Show(this, 
                    TextResources.GetText(1683, "Kein Zugriff auf den angegebenen Ordner!"),
                    TextResources.GetText(1688, "Datensicherung"));
                base.Dispose();
                return;
            }
            try
            {
				var archiveDir = MainApp.CardArchiveDir;

                // Nothing is copied if the archive folder is missing or holds no file in any
                // subfolder.
                if (!archiveDir.Exists || archiveDir.GetFiles("*.*", SearchOption.AllDirectories).Length < 1)
                {
                    MessageBox.Show(this, 
						TextResources.GetText(1759, "Es sind keine Daten vorhanden! Die Sicherung wird nicht durchgeführt."),
						string.Format("{0} [{1}]", MainApp.ApplicationName, TextResources.GetText(1688, "Datensicherung")),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                Scripting.FileSystemObject fso = new FileSystemObjectClass();
                // Copies the archive folder into the backup folder, overwriting existing files.
                fso.CopyFolder(archiveDir.FullName, MainApp.BackupDir.FullName, true);
            }
            catch (Exception ex_1)
            {
                MessageBox.Show(TextResources.GetText(1676, "Fehler beim kopieren des Kartenarchivs!") + Environment.NewLine + ex_1.Message, 
					TextResources.GetText(205, "Fehler"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
                return;
            }
			MessageBox.Show(TextResources.GetText(1677, "Kartenarchiv erfolgreich gesichert!"), 
				string.Format("{0} [{1}]", MainApp.ApplicationName, TextResources.GetText(1688, "Datensicherung")),
				MessageBoxButtons.OK, MessageBoxIcon.None);
            base.Dispose();
        }
        /// <summary>
        /// Startet die Datensicherung (DB/Datei-Liste)
        /// </summary>
        private void StartSavingDB()
        {
            //check if saving is possible
            if (!CanBackup())
            {
                // Without a usable local SQL Server database the form closes without a message.
                base.Dispose();
                return;
            }
            // Lets the method be called on a hidden form; it is then shown modelessly.
            if (!this.Visible)
            {
                base.Show();
            }
            // Overrides the designer's maximum of 150.
            progressBar.Maximum = 100;
            _abbruch = false;

            // The path in the box, typed or browsed, is stored as the backup path; without one,
            // nothing runs and the form stays open.
            Settings.SetParam("BackupPath", textBox_path.Text);
            // The path typed or browsed is stored first; if it is empty, nothing runs and the form
            // stays open.
            if (Settings.GetParam("BackupPath", "") == "")
                return;

            button_browse.Enabled = false;
            button_ok.Enabled = false;
            textBox_path.Enabled = false;

            // The format swaps the argument order, e.g. path "D:\Sich" and database "TP" give
            // "D:\Sich/TP.bak".
            string backupfilename = string.Format(@"{1}/{0}.bak", _dbName, Settings.GetParam("BackupPath", ""));
            FileInfo _finfo_seek = new FileInfo(backupfilename);
            // For a missing file FileInfo reports a fixed early date, so a first backup still
            // shows as newer afterwards.
            DateTime backup_time_before = _finfo_seek.LastWriteTime;
            this.Text = TextResources.GetText(1684, "Datensicherung wird durchgeführt...");

            System.Threading.Thread thrd = new System.Threading.Thread(this.backupThread);

            _backupRuns = true;
            _abbruch = false;
            thrd.Start();
            // Every 25 ms the bar moves one step and wraps to Maximum/10 (10) when it reaches 100.
            // It only shows activity, not real progress. DoEvents keeps the abort button
            // clickable.
            while (_backupRuns && !_abbruch)
            {
                System.Threading.Thread.Sleep(25);

                if (progressBar.Value >= progressBar.Maximum)
                {
                    progressBar.Value = progressBar.Maximum / 10;
                }
                else
                {
                    progressBar.Value += 1;
                }
                Application.DoEvents();
            }

            if (_abbruch)
            {
                // Stops the worker; no success or failure check follows.
                thrd.Abort();
                progressBar.Value = progressBar.Minimum;
                this.Text = TextResources.GetText(1685, "Datensicherung abgebrochen !!!");
            }
            else
            {
                _finfo_seek = new FileInfo(backupfilename);
                DateTime backup_time_after = _finfo_seek.LastWriteTime;
                // Success only if the .bak file is newer than before the run. An error that the
                // worker only logged leaves the time unchanged and shows red.
                if (backup_time_after > backup_time_before)
                {
                    BackColor = Color.LightGreen;
                    progressBar.Value = progressBar.Maximum;
                    this.Text = TextResources.GetText(1686, "Datensicherung erfolgreich durchgeführt !");
                }
                else
                {
                    progressBar.Value = progressBar.Minimum;
                    BackColor = Color.Red;
                    this.Text = TextResources.GetText(1687, "Datensicherung nicht erfolgreich!!!");
                    Application.DoEvents();
                    this.Focus();
                    Application.DoEvents();
                    // On failure the red form is held 6 seconds, plus the common 4 seconds below,
                    // before it closes.
                    System.Threading.Thread.Sleep(6000);
                }
            }
            Application.DoEvents();
            this.Focus();
            System.Threading.Thread.Sleep(4000);
            // The form disposes itself after every run, so callers cannot show it again.
            this.Dispose();
        }


        private void backupThread()
        {
			// Reads the path that StartSavingDB has just stored.
			var realPath = Settings.GetParam("BackupPath", "");
            var logPath = Path.Combine(MainApp.StartupDir.FullName, @"Data\Backs");
            // The name is bracket-quoted with "]" doubled, e.g. "a]b" becomes "[a]]b]". The
            // literal form doubles single quotes for the N'...' strings.
            string dbIdentifier = "[" + _dbName.Replace("]", "]]") + "]";
            string dbLiteral = _dbName.Replace("'", "''");
            try
            {
                // A UNC path ("\\srv\share") or a drive path ("D:\Sich", where characters 1-2 are
                // ":\") takes this branch. A path shorter than three characters throws in
                // Substring, and that is logged below.
                if (realPath.Substring(0, 2).CompareTo(@"\\") == 0 || realPath.Substring(1, 2).CompareTo(@":\") == 0)
                {
                    // backup to real path without network drive
                    if (!Directory.Exists(logPath)) Directory.CreateDirectory(logPath);  //log only into temporary file
                    // The server writes a .tmp file into Data\Backs under the startup folder,
                    // which is reachable because the server runs on this machine. The file is then
                    // copied to the target as .bak, overwriting.
                    string backupDb2 = string.Format("BACKUP DATABASE {2} TO DISK = N'{1}\\{0}.tmp' WITH  INIT , NOUNLOAD , NAME = N'{0} BackUp', NOSKIP , STATS = 10, NOFORMAT", dbLiteral, logPath.Replace("'", "''"), dbIdentifier);
                    DataStoreService.GetInstance().ExecNonQuerySql(backupDb2, 500, true);
                    File.Copy(logPath + "\\" + _dbName + ".tmp", realPath + "\\" + _dbName + ".bak", true);
                }
                else
                {
                    //log directly into backup file which is on a mounted network drive
                    string backupDb = string.Format("BACKUP DATABASE {2} TO DISK = N'{1}\\{0}.tmp' WITH  INIT , NOUNLOAD , NAME = N'{0} BackUp', NOSKIP , STATS = 10, NOFORMAT", dbLiteral, Settings.GetParam("BackupPath", "").Replace("'", "''"), dbIdentifier);
                    // Any other path form, such as a relative one, puts the settings path into the
                    // TO DISK clause.
                    DataStoreService.GetInstance().ExecNonQuerySql(backupDb, 500, true);
                    if (File.Exists(logPath + "\\" + _dbName + ".bak")) File.Delete(logPath + "\\" + _dbName + ".bak");
                    File.Move(logPath + "\\" + _dbName + ".tmp", logPath + "\\" + _dbName + ".bak");
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. The user sees a failure through the unchanged file time
                // in StartSavingDB.
                log.Error("BackupThread Error: {0}", ex.Message);
            }
            // Reached after the backup, whether or not it succeeded.
            _backupRuns = false;
        }

        private void DBBackupForm_Load(object sender, EventArgs e)
        {
            // Runs after the constructor and overwrites its default path with the stored setting.
            textBox_path.Text = Settings.GetParam("BackupPath", "");
        }

	}
}
