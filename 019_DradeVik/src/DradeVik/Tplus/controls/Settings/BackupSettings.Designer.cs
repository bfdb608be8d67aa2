namespace DradeVik.Tplus.controls.Settings
{
    partial class BackupSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel_BackupSettings = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_cardArchive = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel_CardArchivePath = new System.Windows.Forms.TableLayoutPanel();
            this.button_ChoosePathCardArchiv = new System.Windows.Forms.Button();
            this.textBox_CardArchivePath = new System.Windows.Forms.TextBox();
            this.label_CardArchivePath = new System.Windows.Forms.Label();
            this.checkBox_CardArchivCustomPath = new System.Windows.Forms.CheckBox();
            this.dbBackupRestore1 = new TachoPlus.DbConfigLib.Controls.DbBackupRestoreControl();
            this.groupBox_PoliceCaseDocumentsPath = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel_PoliceCaseDocumentsPath = new System.Windows.Forms.TableLayoutPanel();
            this.label_PoliceCaseDocumentsPath = new System.Windows.Forms.Label();
            this.textBox_PoliceCaseBasePath = new System.Windows.Forms.TextBox();
            this.button_ChoosePathPoliceCaseFolder = new System.Windows.Forms.Button();
            this.checkBox_BackupOnDispose = new System.Windows.Forms.CheckBox();
            this.groupBox_BackupDownloadkey = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_DownloadKeyBackupPath = new System.Windows.Forms.TextBox();
            this.button_ChooseDownloadKeyBackupPath = new System.Windows.Forms.Button();
            this.checkBox_DownloadKeyBackup = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel_BackupSettings.SuspendLayout();
            this.groupBox_cardArchive.SuspendLayout();
            this.tableLayoutPanel_CardArchivePath.SuspendLayout();
            this.groupBox_PoliceCaseDocumentsPath.SuspendLayout();
            this.tableLayoutPanel_PoliceCaseDocumentsPath.SuspendLayout();
            this.groupBox_BackupDownloadkey.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_BackupSettings
            // 
            this.tableLayoutPanel_BackupSettings.AutoSize = true;
            this.tableLayoutPanel_BackupSettings.ColumnCount = 1;
            this.tableLayoutPanel_BackupSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_BackupSettings.Controls.Add(this.groupBox_BackupDownloadkey, 0, 4);
            this.tableLayoutPanel_BackupSettings.Controls.Add(this.groupBox_cardArchive, 0, 1);
            this.tableLayoutPanel_BackupSettings.Controls.Add(this.dbBackupRestore1, 0, 2);
            this.tableLayoutPanel_BackupSettings.Controls.Add(this.groupBox_PoliceCaseDocumentsPath, 0, 3);
            this.tableLayoutPanel_BackupSettings.Controls.Add(this.checkBox_BackupOnDispose, 0, 0);
            this.tableLayoutPanel_BackupSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel_BackupSettings.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel_BackupSettings.Name = "tableLayoutPanel_BackupSettings";
            this.tableLayoutPanel_BackupSettings.RowCount = 5;
            this.tableLayoutPanel_BackupSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_BackupSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_BackupSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_BackupSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_BackupSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_BackupSettings.Size = new System.Drawing.Size(352, 610);
            this.tableLayoutPanel_BackupSettings.TabIndex = 0;
            // 
            // groupBox_cardArchive
            // 
            this.groupBox_cardArchive.AutoSize = true;
            this.groupBox_cardArchive.Controls.Add(this.tableLayoutPanel_CardArchivePath);
            this.groupBox_cardArchive.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_cardArchive.Location = new System.Drawing.Point(3, 26);
            this.groupBox_cardArchive.Name = "groupBox_cardArchive";
            this.groupBox_cardArchive.Size = new System.Drawing.Size(346, 123);
            this.groupBox_cardArchive.TabIndex = 0;
            this.groupBox_cardArchive.TabStop = false;
            this.groupBox_cardArchive.Text = DradeVik.Resources.TextResources.GetText(6003, "Kartenarchiv");
            this.groupBox_cardArchive.Visible = false;
            // 
            // tableLayoutPanel_CardArchivePath
            // 
            this.tableLayoutPanel_CardArchivePath.AutoSize = true;
            this.tableLayoutPanel_CardArchivePath.ColumnCount = 1;
            this.tableLayoutPanel_CardArchivePath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_CardArchivePath.Controls.Add(this.button_ChoosePathCardArchiv, 0, 3);
            this.tableLayoutPanel_CardArchivePath.Controls.Add(this.textBox_CardArchivePath, 0, 2);
            this.tableLayoutPanel_CardArchivePath.Controls.Add(this.label_CardArchivePath, 0, 1);
            this.tableLayoutPanel_CardArchivePath.Controls.Add(this.checkBox_CardArchivCustomPath, 0, 0);
            this.tableLayoutPanel_CardArchivePath.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel_CardArchivePath.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel_CardArchivePath.Name = "tableLayoutPanel_CardArchivePath";
            this.tableLayoutPanel_CardArchivePath.RowCount = 4;
            this.tableLayoutPanel_CardArchivePath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_CardArchivePath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_CardArchivePath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_CardArchivePath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_CardArchivePath.Size = new System.Drawing.Size(340, 104);
            this.tableLayoutPanel_CardArchivePath.TabIndex = 0;
            // 
            // button_ChoosePathCardArchiv
            // 
            this.button_ChoosePathCardArchiv.Dock = System.Windows.Forms.DockStyle.Right;
            this.button_ChoosePathCardArchiv.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_ChoosePathCardArchiv.Location = new System.Drawing.Point(257, 71);
            this.button_ChoosePathCardArchiv.Name = "button_ChoosePathCardArchiv";
            this.button_ChoosePathCardArchiv.Size = new System.Drawing.Size(80, 30);
            this.button_ChoosePathCardArchiv.TabIndex = 3;
            this.button_ChoosePathCardArchiv.Text = DradeVik.Resources.TextResources.GetText(1579, "Pfad");
            this.button_ChoosePathCardArchiv.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_ChoosePathCardArchiv.UseVisualStyleBackColor = true;
            this.button_ChoosePathCardArchiv.Click += new System.EventHandler(this.button_ChoosePathCardArchiv_Click);
            // 
            // textBox_CardArchivePath
            // 
            this.textBox_CardArchivePath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_CardArchivePath.Location = new System.Drawing.Point(3, 45);
            this.textBox_CardArchivePath.Name = "textBox_CardArchivePath";
            this.textBox_CardArchivePath.Size = new System.Drawing.Size(334, 20);
            this.textBox_CardArchivePath.TabIndex = 2;
            this.textBox_CardArchivePath.Tag = "";
            // 
            // label_CardArchivePath
            // 
            this.label_CardArchivePath.AutoSize = true;
            this.label_CardArchivePath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_CardArchivePath.Location = new System.Drawing.Point(3, 26);
            this.label_CardArchivePath.Margin = new System.Windows.Forms.Padding(3);
            this.label_CardArchivePath.Name = "label_CardArchivePath";
            this.label_CardArchivePath.Size = new System.Drawing.Size(334, 13);
            this.label_CardArchivePath.TabIndex = 1;
            this.label_CardArchivePath.Text = DradeVik.Resources.TextResources.GetText(6005, "Kartenarchiv-Ordner:");
            // 
            // checkBox_CardArchivCustomPath
            // 
            this.checkBox_CardArchivCustomPath.AutoSize = true;
            this.checkBox_CardArchivCustomPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_CardArchivCustomPath.Location = new System.Drawing.Point(3, 3);
            this.checkBox_CardArchivCustomPath.Name = "checkBox_CardArchivCustomPath";
            this.checkBox_CardArchivCustomPath.Size = new System.Drawing.Size(334, 17);
            this.checkBox_CardArchivCustomPath.TabIndex = 4;
            this.checkBox_CardArchivCustomPath.Text = DradeVik.Resources.TextResources.GetText(6004, "Kundenspezifischer Archiv-Ordner");
            this.checkBox_CardArchivCustomPath.UseVisualStyleBackColor = true;
            this.checkBox_CardArchivCustomPath.CheckedChanged += new System.EventHandler(this.checkBox_CardArchivCustomPath_CheckedChanged);
            // 
            // dbBackupRestore1
            // 
            this.dbBackupRestore1.AfterDbRestore = null;
            this.dbBackupRestore1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.dbBackupRestore1.BeforeDbRestore = null;
            this.dbBackupRestore1.CurrentConnectionString = "Data Source=(local)\\TPLUS;Initial Catalog=db_tplus;Integrated Security=False;Persist Security Info=True;User ID=tplus;Password=<password>;Connect Timeout=30";
            this.dbBackupRestore1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dbBackupRestore1.Location = new System.Drawing.Point(3, 155);
            this.dbBackupRestore1.MinimumSize = new System.Drawing.Size(288, 240);
            this.dbBackupRestore1.Name = "dbBackupRestore1";
            this.dbBackupRestore1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.dbBackupRestore1.Settings = null;
            this.dbBackupRestore1.Size = new System.Drawing.Size(346, 240);
            this.dbBackupRestore1.TabIndex = 1;
            // 
            // groupBox_PoliceCaseDocumentsPath
            // 
            this.groupBox_PoliceCaseDocumentsPath.AutoSize = true;
            this.groupBox_PoliceCaseDocumentsPath.Controls.Add(this.tableLayoutPanel_PoliceCaseDocumentsPath);
            this.groupBox_PoliceCaseDocumentsPath.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_PoliceCaseDocumentsPath.Location = new System.Drawing.Point(3, 401);
            this.groupBox_PoliceCaseDocumentsPath.Name = "groupBox_PoliceCaseDocumentsPath";
            this.groupBox_PoliceCaseDocumentsPath.Size = new System.Drawing.Size(346, 100);
            this.groupBox_PoliceCaseDocumentsPath.TabIndex = 2;
            this.groupBox_PoliceCaseDocumentsPath.TabStop = false;
            this.groupBox_PoliceCaseDocumentsPath.Text = DradeVik.Resources.TextResources.GetText(8690, "Polizeikontrollfälle");
            this.groupBox_PoliceCaseDocumentsPath.Visible = false;
            // 
            // tableLayoutPanel_PoliceCaseDocumentsPath
            // 
            this.tableLayoutPanel_PoliceCaseDocumentsPath.AutoSize = true;
            this.tableLayoutPanel_PoliceCaseDocumentsPath.ColumnCount = 1;
            this.tableLayoutPanel_PoliceCaseDocumentsPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_PoliceCaseDocumentsPath.Controls.Add(this.label_PoliceCaseDocumentsPath, 0, 0);
            this.tableLayoutPanel_PoliceCaseDocumentsPath.Controls.Add(this.textBox_PoliceCaseBasePath, 0, 1);
            this.tableLayoutPanel_PoliceCaseDocumentsPath.Controls.Add(this.button_ChoosePathPoliceCaseFolder, 0, 2);
            this.tableLayoutPanel_PoliceCaseDocumentsPath.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel_PoliceCaseDocumentsPath.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel_PoliceCaseDocumentsPath.Name = "tableLayoutPanel_PoliceCaseDocumentsPath";
            this.tableLayoutPanel_PoliceCaseDocumentsPath.RowCount = 3;
            this.tableLayoutPanel_PoliceCaseDocumentsPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_PoliceCaseDocumentsPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_PoliceCaseDocumentsPath.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_PoliceCaseDocumentsPath.Size = new System.Drawing.Size(340, 81);
            this.tableLayoutPanel_PoliceCaseDocumentsPath.TabIndex = 0;
            // 
            // label_PoliceCaseDocumentsPath
            // 
            this.label_PoliceCaseDocumentsPath.AutoSize = true;
            this.label_PoliceCaseDocumentsPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_PoliceCaseDocumentsPath.Location = new System.Drawing.Point(3, 3);
            this.label_PoliceCaseDocumentsPath.Margin = new System.Windows.Forms.Padding(3);
            this.label_PoliceCaseDocumentsPath.Name = "label_PoliceCaseDocumentsPath";
            this.label_PoliceCaseDocumentsPath.Size = new System.Drawing.Size(334, 13);
            this.label_PoliceCaseDocumentsPath.TabIndex = 0;
            this.label_PoliceCaseDocumentsPath.Text = DradeVik.Resources.TextResources.GetText(7939, "Polizeikontrollfälle-Ordner:");
            // 
            // textBox_PoliceCaseBasePath
            // 
            this.textBox_PoliceCaseBasePath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_PoliceCaseBasePath.Location = new System.Drawing.Point(3, 22);
            this.textBox_PoliceCaseBasePath.Name = "textBox_PoliceCaseBasePath";
            this.textBox_PoliceCaseBasePath.Size = new System.Drawing.Size(334, 20);
            this.textBox_PoliceCaseBasePath.TabIndex = 1;
            this.textBox_PoliceCaseBasePath.Tag = "Global";
            // 
            // button_ChoosePathPoliceCaseFolder
            // 
            this.button_ChoosePathPoliceCaseFolder.Dock = System.Windows.Forms.DockStyle.Right;
            this.button_ChoosePathPoliceCaseFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_ChoosePathPoliceCaseFolder.Location = new System.Drawing.Point(257, 48);
            this.button_ChoosePathPoliceCaseFolder.Name = "button_ChoosePathPoliceCaseFolder";
            this.button_ChoosePathPoliceCaseFolder.Size = new System.Drawing.Size(80, 30);
            this.button_ChoosePathPoliceCaseFolder.TabIndex = 2;
            this.button_ChoosePathPoliceCaseFolder.Text = DradeVik.Resources.TextResources.GetText(1579, "Pfad");
            this.button_ChoosePathPoliceCaseFolder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_ChoosePathPoliceCaseFolder.UseVisualStyleBackColor = true;
            this.button_ChoosePathPoliceCaseFolder.Click += new System.EventHandler(this.button_ChoosePathPoliceCaseFolder_Click);
            // 
            // checkBox_BackupOnDispose
            // 
            this.checkBox_BackupOnDispose.AutoSize = true;
            this.checkBox_BackupOnDispose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_BackupOnDispose.Location = new System.Drawing.Point(3, 3);
            this.checkBox_BackupOnDispose.Name = "checkBox_BackupOnDispose";
            this.checkBox_BackupOnDispose.Size = new System.Drawing.Size(346, 17);
            this.checkBox_BackupOnDispose.TabIndex = 3;
            this.checkBox_BackupOnDispose.Text = DradeVik.Resources.TextResources.GetText(1689, "Datensicherung beim Programmende");
            this.checkBox_BackupOnDispose.UseVisualStyleBackColor = true;
            this.checkBox_BackupOnDispose.Visible = false;
            // 
            // groupBox_BackupDownloadkey
            // 
            this.groupBox_BackupDownloadkey.AutoSize = true;
            this.groupBox_BackupDownloadkey.Controls.Add(this.tableLayoutPanel1);
            this.groupBox_BackupDownloadkey.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_BackupDownloadkey.Location = new System.Drawing.Point(3, 507);
            this.groupBox_BackupDownloadkey.Name = "groupBox_BackupDownloadkey";
            this.groupBox_BackupDownloadkey.Size = new System.Drawing.Size(346, 100);
            this.groupBox_BackupDownloadkey.TabIndex = 4;
            this.groupBox_BackupDownloadkey.TabStop = false;
            this.groupBox_BackupDownloadkey.Text = DradeVik.Resources.TextResources.GetText(9198, "Sicherung Downloadkey");
            this.groupBox_BackupDownloadkey.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBox_DownloadKeyBackupPath, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.button_ChooseDownloadKeyBackupPath, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBox_DownloadKeyBackup, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(340, 81);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 2);
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(354, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = DradeVik.Resources.TextResources.GetText(9199, "Dateien von Downloadkey zusätzlich in Verzeichnis speichern:");
            // 
            // textBox_DownloadKeyBackupPath
            // 
            this.textBox_DownloadKeyBackupPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_DownloadKeyBackupPath.Location = new System.Drawing.Point(23, 22);
            this.textBox_DownloadKeyBackupPath.Name = "textBox_DownloadKeyBackupPath";
            this.textBox_DownloadKeyBackupPath.Size = new System.Drawing.Size(334, 20);
            this.textBox_DownloadKeyBackupPath.TabIndex = 1;
            this.textBox_DownloadKeyBackupPath.Tag = "Global";
            // 
            // button_ChooseDownloadKeyBackupPath
            // 
            this.button_ChooseDownloadKeyBackupPath.Dock = System.Windows.Forms.DockStyle.Right;
            this.button_ChooseDownloadKeyBackupPath.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_ChooseDownloadKeyBackupPath.Location = new System.Drawing.Point(277, 48);
            this.button_ChooseDownloadKeyBackupPath.Name = "button_ChooseDownloadKeyBackupPath";
            this.button_ChooseDownloadKeyBackupPath.Size = new System.Drawing.Size(80, 30);
            this.button_ChooseDownloadKeyBackupPath.TabIndex = 2;
            this.button_ChooseDownloadKeyBackupPath.Text = DradeVik.Resources.TextResources.GetText(1579, "Pfad");
            this.button_ChooseDownloadKeyBackupPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_ChooseDownloadKeyBackupPath.UseVisualStyleBackColor = true;
            this.button_ChooseDownloadKeyBackupPath.Click += new System.EventHandler(this.button_ChooseDownloadKeyBackupPath_Click);
            // 
            // checkBox_DownloadKeyBackup
            // 
            this.checkBox_DownloadKeyBackup.AutoSize = true;
            this.checkBox_DownloadKeyBackup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_DownloadKeyBackup.Location = new System.Drawing.Point(3, 22);
            this.checkBox_DownloadKeyBackup.Name = "checkBox_DownloadKeyBackup";
            this.checkBox_DownloadKeyBackup.Size = new System.Drawing.Size(14, 20);
            this.checkBox_DownloadKeyBackup.TabIndex = 3;
            this.checkBox_DownloadKeyBackup.Text = DradeVik.Resources.TextResources.GetText(3574, "checkBox1");
            this.checkBox_DownloadKeyBackup.UseVisualStyleBackColor = true;
            this.checkBox_DownloadKeyBackup.CheckedChanged += new System.EventHandler(this.checkBox_DownloadKeyBackup_CheckedChanged);
            // 
            // BackupSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel_BackupSettings);
            this.MinimumSize = new System.Drawing.Size(365, 0);
            this.Name = "BackupSettings";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.Size = new System.Drawing.Size(365, 616);
            this.tableLayoutPanel_BackupSettings.ResumeLayout(false);
            this.tableLayoutPanel_BackupSettings.PerformLayout();
            this.groupBox_cardArchive.ResumeLayout(false);
            this.groupBox_cardArchive.PerformLayout();
            this.tableLayoutPanel_CardArchivePath.ResumeLayout(false);
            this.tableLayoutPanel_CardArchivePath.PerformLayout();
            this.groupBox_PoliceCaseDocumentsPath.ResumeLayout(false);
            this.groupBox_PoliceCaseDocumentsPath.PerformLayout();
            this.tableLayoutPanel_PoliceCaseDocumentsPath.ResumeLayout(false);
            this.tableLayoutPanel_PoliceCaseDocumentsPath.PerformLayout();
            this.groupBox_BackupDownloadkey.ResumeLayout(false);
            this.groupBox_BackupDownloadkey.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_BackupSettings;
        private System.Windows.Forms.GroupBox groupBox_cardArchive;
        private TachoPlus.DbConfigLib.Controls.DbBackupRestoreControl dbBackupRestore1;
        private System.Windows.Forms.GroupBox groupBox_PoliceCaseDocumentsPath;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_PoliceCaseDocumentsPath;
        private System.Windows.Forms.Label label_PoliceCaseDocumentsPath;
        private System.Windows.Forms.TextBox textBox_PoliceCaseBasePath;
        private System.Windows.Forms.Button button_ChoosePathPoliceCaseFolder;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_CardArchivePath;
        private System.Windows.Forms.Button button_ChoosePathCardArchiv;
        private System.Windows.Forms.TextBox textBox_CardArchivePath;
        private System.Windows.Forms.Label label_CardArchivePath;
        private System.Windows.Forms.CheckBox checkBox_CardArchivCustomPath;
        private System.Windows.Forms.CheckBox checkBox_BackupOnDispose;
        private System.Windows.Forms.GroupBox groupBox_BackupDownloadkey;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_DownloadKeyBackupPath;
        private System.Windows.Forms.Button button_ChooseDownloadKeyBackupPath;
        private System.Windows.Forms.CheckBox checkBox_DownloadKeyBackup;
    }
}
