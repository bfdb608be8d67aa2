/*
 * Edits the backup settings held in Settings.PaneBackup, which are the backup folder and the
 * backup-at-exit flag, and starts a manual backup or restore through DbBackupForm. On load and
 * each time the control becomes visible, it copies the settings into the controls and resets the
 * localized texts. SaveSettings writes them back and runs before each manual backup. Settings must
 * be assigned before the control loads, because loading and saving both read it. A restore
 * forwards the form's start and finish callbacks to BeforeDbRestore and AfterDbRestore so the host
 * can react.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using DradeVik.Resources;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.CommonProperties;
using Dradevik.Tplus.CustomConfig;
using System.Drawing;
using System.IO;

namespace TachoPlus.DbConfigLib.Controls
{
    public partial class DbBackupRestoreControl : UserControl
    {
        private string _currentConnectionString;
        public CommonSettings Settings { get; set; }
        /// <summary>
        /// When the field is null or empty, the first read stores
        /// CustomConfig.DefaultDbConnectionString in it and returns that value.
        /// </summary>
        public string CurrentConnectionString { get { if (string.IsNullOrEmpty(_currentConnectionString)) { _currentConnectionString = CustomConfig.DefaultDbConnectionString; } return _currentConnectionString; } set { _currentConnectionString = value; } }
        /// <summary>
        /// Optional host callbacks, invoked only when set.
        /// </summary>
        public Action BeforeDbRestore { get; set; }
        public Action<bool> AfterDbRestore { get; set; }

        public DbBackupRestoreControl()
        {
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            InitializeComponent();
        }

        /// <summary>
        /// Settings are saved first so the folder in the text box is kept. The form receives that
        /// folder and Data\Backups under the application base directory. If the form reports that
        /// backup is not allowed, a message is shown and the using block disposes the form without
        /// showing it.
        /// </summary>
        private void button_SaveNow_Click(object sender, EventArgs e)
        {
            SaveSettings();
            string path = textBox_BackupPath.Text;
            string backupOpenPath = Path.Combine(new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).FullName, @"Data\Backups");
            using (DbBackupForm dbBackup = new DbBackupForm(path, backupOpenPath, true, false, CurrentConnectionString))
            {
                if (!dbBackup.CanBackupDb)
                {
                    MessageBox.Show(this, TextResources.GetText(1658, "Backup nicht erlaubt auf serverseitiger Datenbank!"));
                    return;
                }
                dbBackup.StartBackupImmediately = true;
                dbBackup.StartAutoDelayedBackup = false;
                dbBackup.ShowDialog(this);
            }
        }

        /// <summary>
        /// The dialog opens in the entered folder or, if the box is empty, in Data/Save under the
        /// startup path, which is created if missing. An IO or access error only shows a message
        /// and the dialog still opens. Cancelling leaves the text unchanged.
        /// </summary>
        private void button_PathSelect_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = Environment.NewLine + TextResources.GetText(1690, "Datensicherungs-Exportordner");
            if (textBox_BackupPath.Text == "")
            {
                dlg.SelectedPath = Path.Combine(Application.StartupPath, "Data/Save");
                if (!Directory.Exists(dlg.SelectedPath))
                {
                    try
                    {
                        Directory.CreateDirectory(dlg.SelectedPath);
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
                dlg.SelectedPath = textBox_BackupPath.Text;
            }
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                textBox_BackupPath.Text = dlg.SelectedPath;
            }
            dlg.Dispose();
        }

        /// <summary>
        /// The restore form is shown modelessly and owned by this control. It gets the text box
        /// folder and a local temporary path, and its callbacks forward to the host actions.
        /// </summary>
        private async void button_restoreNow_Click(object sender, EventArgs e)
        {
            string tempPath = FileUtils.GetLocalTemporaryPath("Tachoplus");
            DbBackupForm dbBackup = new DbBackupForm(textBox_BackupPath.Text, tempPath, false, false, CurrentConnectionString)
            {
                BeforeDbProcessStarts = () => { BeforeDbRestore?.Invoke(); },
                RestoreDbProcessFinished = (isSuccessfull) => { AfterDbRestore?.Invoke(isSuccessfull); }
            };
            dbBackup.Show(this);
            await dbBackup.StartRestore(false);
        }

        /// <summary>
        /// Runs only when the control becomes visible, so showing it again reloads the settings and
        /// replaces any unsaved edits in the controls.
        /// </summary>
        private void DBBackupRestore_VisibleChanged(object sender, EventArgs e)
        {
            if (this.DesignMode || !this.Visible)
                return;
            DBBackupRestore_Init();
        }

        private void DBBackupRestore_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
                return;
            DBBackupRestore_Init();
        }

        private void DBBackupRestore_Init()
        {
            LoadSettings();
            label_warning.Text = TextResources.GetText(4589, "Wählen Sie für den Sicherungs-Ordner ein (Netzwerk-) Pfad zu einem gesonderten Datenträger");
            button_SaveNow.Text = TextResources.GetText(6100, "Sicherung durchführen");
            button_PathSelect.Text = TextResources.GetText(1579, "Pfad");
            button_restoreNow.Text = TextResources.GetText(6099, "Datenbank wiederherstellen");
            label_backupPath.Text = TextResources.GetText(1691, "Sicherungs-Ordner:");
            checkBox_BackupOnDispose.Text = TextResources.GetText(1689, "Datensicherung beim Programmende");
            try
            {
                // The warning text was reset just above, so repeated inits add the local-database
                // note, followed by a blank line, only once. If anything in this block throws,
                // both action buttons are disabled.
                label_warning.Text = TextResources.GetText(4463, "Die automatische Datensicherung wird nur für lokale Datenbanken unterstützt") + "\n\n" + label_warning.Text;
                button_restoreNow.Enabled = true;
                button_SaveNow.Enabled = true;
            }
            catch (Exception)
            {
                button_restoreNow.Enabled = false;
                button_SaveNow.Enabled = false;
            }
        }

        public void SaveSettings()
        {
            Settings.PaneBackup.BackupOnDispose = checkBox_BackupOnDispose.Checked;
            Settings.PaneBackup.BackupPath = textBox_BackupPath.Text;
        }

        public void LoadSettings()
        {
            checkBox_BackupOnDispose.Checked = Settings.PaneBackup.BackupOnDispose;
            textBox_BackupPath.Text = Settings.PaneBackup.BackupPath;
        }
    }
}
