/*
 * Keeps the backup settings pane in step with the global settings object. LoadSettings copies the
 * stored paths and flags into the controls, and PaneActivated shows or hides groups by build and
 * licence flags. In fleet builds PaneActivated also prepares the database backup and restore
 * control. SaveSettings writes the controls back. The embedded restore control calls
 * BeforeDbRestore and AfterDbRestore, so the licence monitor is stopped before a restore and the
 * program restarts after a successful one.
 */
using System;
using TachoPlus;
using System.Windows.Forms;
using DradeVik.GlobalSetting;
using DradeVik.Windows.Forms;
using TachoPlus.Properties;



namespace DradeVik.Tplus.controls.Settings
{
    public partial class BackupSettings : PropertyPane, ISettings
    {      

        public BackupSettings()
        {
            InitializeComponent();
            // Settings and both restore callbacks are set only here; a control created later in
            // PaneActivated receives Settings but not these callbacks.
            dbBackupRestore1.Settings = MainProperties.GSetting;
            dbBackupRestore1.BeforeDbRestore = this.BeforeDbRestore;
            dbBackupRestore1.AfterDbRestore = this.AfterDbRestore;

            button_ChoosePathPoliceCaseFolder.Image = DradeVik.Resources.ResourceTPlusV3.ordner_zu_16;
            button_ChoosePathCardArchiv.Image = DradeVik.Resources.ResourceTPlusV3.ordner_zu_16;
            button_ChooseDownloadKeyBackupPath.Image = DradeVik.Resources.ResourceTPlusV3.ordner_zu_16;
        }

        public void HidePaneNodes()
        {
            
        }
        public void LoadSettings()
        {
            // Card archive values are read only in data-standard builds; otherwise the checkbox
            // keeps its unchecked designer default, so the path controls below end up disabled.
            if (CompilationFlags.IsDataStandard)
            {
                checkBox_CardArchivCustomPath.Checked = MainProperties.GSetting.PaneBackup.CardArchivCustomPath;
                // The shown path comes from GetCardArchivePath, which is given the program's
                // default card archive folder, not straight from the stored CardArchivePath.
                this.textBox_CardArchivePath.Text = MainProperties.GSetting.PaneBackup.GetCardArchivePath(MainApp.CardArchiveDir.ToString(), STypes.General);
            }
            textBox_PoliceCaseBasePath.Text = MainProperties.GSetting.PaneBackup.PoliceCaseBasePath;

            // Enabled is set here directly because assigning Checked its current value raises no
            // CheckedChanged, so the handler may not have run.
            label_CardArchivePath.Enabled = checkBox_CardArchivCustomPath.Checked;
            textBox_CardArchivePath.Enabled = checkBox_CardArchivCustomPath.Checked;
            button_ChoosePathCardArchiv.Enabled = checkBox_CardArchivCustomPath.Checked;

            textBox_DownloadKeyBackupPath.Text = MainProperties.GSetting.KeyScanner.AdditionalFolderPath;
            // Setting Checked fires CheckedChanged only if the value changes, and that handler
            // enables or disables the path box and button.
            checkBox_DownloadKeyBackup.Checked = MainProperties.GSetting.KeyScanner.SaveInAdditionalFolder;
        }

        public void PaneActivated()
        {
            // Fleet builds refresh the connection string, reload the control's settings and place
            // it at column 0, row 1 on every activation; other builds show the close-time backup
            // checkbox instead.
            if (CompilationFlags.IsFleet)
            {
                if (dbBackupRestore1 == null)
                {
                    dbBackupRestore1 = new TachoPlus.DbConfigLib.Controls.DbBackupRestoreControl();
                    dbBackupRestore1.Settings = MainProperties.GSetting;
                }                
                dbBackupRestore1.CurrentConnectionString = MainProperties.ConnectionString;
                dbBackupRestore1.LoadSettings();
                tableLayoutPanel_BackupSettings.Controls.Add(dbBackupRestore1, 0, 1);
            }
            else
            {
                checkBox_BackupOnDispose.Checked = MainProperties.GSetting.PaneBackup.BackupOnDispose;
                checkBox_BackupOnDispose.Visible = true;
            }
            
            // Visibility is recomputed from the flags each time the pane is activated.
            groupBox_cardArchive.Visible = CompilationFlags.IsDataStandard || TachoPlus.Licensing.LicenceFlags.IsPoliceControl;
            groupBox_PoliceCaseDocumentsPath.Visible  = TachoPlus.Licensing.LicenceFlags.IsPoliceControlASSISTENT;
            groupBox_BackupDownloadkey.Visible = TachoPlus.Licensing.LicenceFlags.IsPoliceControl;
        }

        public void SaveSettings()
        {
            // Card archive values are written only in data-standard builds, mirroring
            // LoadSettings, so other builds leave the stored archive settings untouched.
            if(CompilationFlags.IsDataStandard)
            {
                MainProperties.GSetting.PaneBackup.CardArchivCustomPath = checkBox_CardArchivCustomPath.Checked;
                MainProperties.GSetting.PaneBackup.CardArchivePath = textBox_CardArchivePath.Text;
            }
            MainProperties.GSetting.PaneBackup.PoliceCaseBasePath = textBox_PoliceCaseBasePath.Text;
            label_CardArchivePath.Enabled = checkBox_CardArchivCustomPath.Checked;
            textBox_CardArchivePath.Enabled = checkBox_CardArchivCustomPath.Checked;
            button_ChoosePathCardArchiv.Enabled = checkBox_CardArchivCustomPath.Checked;

            MainProperties.GSetting.KeyScanner.AdditionalFolderPath = textBox_DownloadKeyBackupPath.Text;
            MainProperties.GSetting.KeyScanner.SaveInAdditionalFolder = checkBox_DownloadKeyBackup.Checked;

            // The embedded control saves its own settings last, in every build.
            dbBackupRestore1.SaveSettings();           
        }
             

        public bool ValidateEntries()
        {
           
            // Always accepts the entries; the paths are not checked here.
            return true;
        }
              
        private void button_ChoosePathPoliceCaseFolder_Click(object sender, EventArgs e)
        {
            DradeVik.Windows.Forms.FolderBrowserDialogCustom dlg = new DradeVik.Windows.Forms.FolderBrowserDialogCustom();
            // The dialog starts at the police case folder from FleetProperties, not at the text
            // box's current value.
            dlg.SelectedPath = FleetProperties.PoliceCaseManagementBaseFolder.FullName;

                // Cancelling leaves the text box unchanged; nothing is stored until SaveSettings
                // runs.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    textBox_PoliceCaseBasePath.Text = dlg.SelectedPath;
                }
           

        }

        private void button_ChoosePathCardArchiv_Click(object sender, EventArgs e)
        {
            DradeVik.Windows.Forms.FolderBrowserDialogCustom dlg = new DradeVik.Windows.Forms.FolderBrowserDialogCustom();
            // Starts at the default card archive folder, not the path currently typed in.
            dlg.SelectedPath = MainApp.CardArchiveDir.ToString();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                textBox_CardArchivePath.Text = dlg.SelectedPath;
            }
        }

        private void checkBox_CardArchivCustomPath_CheckedChanged(object sender, EventArgs e)
        {
            label_CardArchivePath.Enabled = checkBox_CardArchivCustomPath.Checked;
            textBox_CardArchivePath.Enabled = checkBox_CardArchivCustomPath.Checked;
            button_ChoosePathCardArchiv.Enabled = checkBox_CardArchivCustomPath.Checked;
        }

        private void BeforeDbRestore()
        {
            // Runs before the restore control restores the database, so the licence monitor is
            // stopped first.
            MainApp.StopLicenceMonitor();
        }

        private void AfterDbRestore(bool isSuccessfull)
        {
            // A failed restore does nothing here, and the program keeps running.
            if (isSuccessfull)
            { 
                MessageBoxEx.Show(this, DradeVik.Resources.TextResources.GetText(7407, "TachoPlus wird neu gestartet"), DradeVik.Resources.TextResources.GetText(4022, "Wiederherstellung erfolgreich durchgeführt !"));
                // The restart happens only after the message box, which blocks until it is
                // dismissed.
                MainApp.RestartApplication();
            }
        }     

        private void button_ChooseDownloadKeyBackupPath_Click(object sender, EventArgs e)
        {
            DradeVik.Windows.Forms.FolderBrowserDialogCustom dlg = new DradeVik.Windows.Forms.FolderBrowserDialogCustom();
            // Unlike the other pickers, this one starts at the current text box value.
            dlg.SelectedPath = this.textBox_DownloadKeyBackupPath.Text;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                textBox_DownloadKeyBackupPath.Text = dlg.SelectedPath;
            }
        }

        private void checkBox_DownloadKeyBackup_CheckedChanged(object sender, EventArgs e)
        {
            // The chained assignment enables or disables both the path box and its button from the
            // one checkbox.
            textBox_DownloadKeyBackupPath.Enabled = button_ChooseDownloadKeyBackupPath.Enabled = this.checkBox_DownloadKeyBackup.Checked;
        }


    }
}
