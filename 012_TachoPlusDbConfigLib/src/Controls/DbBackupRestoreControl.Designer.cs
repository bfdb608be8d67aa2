namespace TachoPlus.DbConfigLib.Controls
{
    partial class DbBackupRestoreControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DbBackupRestoreControl));
            this.button_PathSelect = new System.Windows.Forms.Button();
            this.textBox_BackupPath = new System.Windows.Forms.TextBox();
            this.label_backupPath = new System.Windows.Forms.Label();
            this.checkBox_BackupOnDispose = new System.Windows.Forms.CheckBox();
            this.label_warning = new System.Windows.Forms.Label();
            this.button_restoreNow = new System.Windows.Forms.Button();
            this.button_SaveNow = new System.Windows.Forms.Button();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelMain.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_PathSelect
            // 
            this.button_PathSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_PathSelect.AutoEllipsis = true;
            this.button_PathSelect.Image = ((System.Drawing.Image)(resources.GetObject("button_PathSelect.Image")));
            this.button_PathSelect.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button_PathSelect.Location = new System.Drawing.Point(203, 56);
            this.button_PathSelect.Name = "button_PathSelect";
            this.button_PathSelect.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.button_PathSelect.Size = new System.Drawing.Size(80, 26);
            this.button_PathSelect.TabIndex = 32;
            this.button_PathSelect.Text = DradeVik.Resources.TextResources.GetText(1579, "Pfad");
            this.button_PathSelect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_PathSelect.UseCompatibleTextRendering = true;
            this.button_PathSelect.Click += new System.EventHandler(this.button_PathSelect_Click);
            // 
            // textBox_BackupPath
            // 
            this.textBox_BackupPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_BackupPath.Location = new System.Drawing.Point(4, 30);
            this.textBox_BackupPath.Name = "textBox_BackupPath";
            this.textBox_BackupPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.textBox_BackupPath.Size = new System.Drawing.Size(279, 20);
            this.textBox_BackupPath.TabIndex = 30;
            // 
            // label_backupPath
            // 
            this.label_backupPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_backupPath.Location = new System.Drawing.Point(0, 3);
            this.label_backupPath.Name = "label_backupPath";
            this.label_backupPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_backupPath.Size = new System.Drawing.Size(282, 24);
            this.label_backupPath.TabIndex = 29;
            this.label_backupPath.Text = DradeVik.Resources.TextResources.GetText(1691, "Sicherungs-Ordner:");
            this.label_backupPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_BackupOnDispose
            // 
            this.checkBox_BackupOnDispose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox_BackupOnDispose.FlatAppearance.BorderSize = 0;
            this.checkBox_BackupOnDispose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBox_BackupOnDispose.Location = new System.Drawing.Point(3, 3);
            this.checkBox_BackupOnDispose.Name = "checkBox_BackupOnDispose";
            this.checkBox_BackupOnDispose.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.checkBox_BackupOnDispose.Size = new System.Drawing.Size(360, 24);
            this.checkBox_BackupOnDispose.TabIndex = 34;
            this.checkBox_BackupOnDispose.Text = DradeVik.Resources.TextResources.GetText(1689, "Datensicherung beim Programmende");
            // 
            // label_warning
            // 
            this.label_warning.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_warning.Location = new System.Drawing.Point(3, 30);
            this.label_warning.Name = "label_warning";
            this.label_warning.Size = new System.Drawing.Size(279, 48);
            this.label_warning.TabIndex = 36;
            this.label_warning.Text = DradeVik.Resources.TextResources.GetText(4571, "label_warning");
            this.label_warning.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button_restoreNow
            // 
            this.button_restoreNow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button_restoreNow.AutoEllipsis = true;
            this.button_restoreNow.FlatAppearance.BorderSize = 0;
            this.button_restoreNow.Image = ((System.Drawing.Image)(resources.GetObject("button_restoreNow.Image")));
            this.button_restoreNow.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button_restoreNow.Location = new System.Drawing.Point(7, 131);
            this.button_restoreNow.Name = "button_restoreNow";
            this.button_restoreNow.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.button_restoreNow.Size = new System.Drawing.Size(272, 30);
            this.button_restoreNow.TabIndex = 33;
            this.button_restoreNow.Text = DradeVik.Resources.TextResources.GetText(6099, "Datenbank wiederherstellen");
            this.button_restoreNow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_restoreNow.UseCompatibleTextRendering = true;
            this.button_restoreNow.Click += new System.EventHandler(this.button_restoreNow_Click);
            // 
            // button_SaveNow
            // 
            this.button_SaveNow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button_SaveNow.AutoEllipsis = true;
            this.button_SaveNow.Image = ((System.Drawing.Image)(resources.GetObject("button_SaveNow.Image")));
            this.button_SaveNow.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button_SaveNow.Location = new System.Drawing.Point(7, 99);
            this.button_SaveNow.Name = "button_SaveNow";
            this.button_SaveNow.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.button_SaveNow.Size = new System.Drawing.Size(272, 30);
            this.button_SaveNow.TabIndex = 31;
            this.button_SaveNow.Text = DradeVik.Resources.TextResources.GetText(6100, "Sicherung durchführen");
            this.button_SaveNow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_SaveNow.UseCompatibleTextRendering = true;
            this.button_SaveNow.Click += new System.EventHandler(this.button_SaveNow_Click);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelTop);
            this.panelMain.Controls.Add(this.panelBottom);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(288, 240);
            this.panelMain.TabIndex = 37;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.checkBox_BackupOnDispose);
            this.panelTop.Controls.Add(this.label_warning);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(288, 70);
            this.panelTop.TabIndex = 37;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.label_backupPath);
            this.panelBottom.Controls.Add(this.button_restoreNow);
            this.panelBottom.Controls.Add(this.button_PathSelect);
            this.panelBottom.Controls.Add(this.textBox_BackupPath);
            this.panelBottom.Controls.Add(this.button_SaveNow);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 70);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(288, 170);
            this.panelBottom.TabIndex = 38;
            // 
            // DbBackupRestoreControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.panelMain);
            this.MinimumSize = new System.Drawing.Size(288, 240);
            this.Name = "DbBackupRestoreControl";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Size = new System.Drawing.Size(288, 240);
            this.Load += new System.EventHandler(this.DBBackupRestore_Load);
            this.VisibleChanged += new System.EventHandler(this.DBBackupRestore_VisibleChanged);
            this.panelMain.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button button_restoreNow;
        private System.Windows.Forms.Button button_PathSelect;
        private System.Windows.Forms.Button button_SaveNow;
        private System.Windows.Forms.TextBox textBox_BackupPath;
        private System.Windows.Forms.Label label_backupPath;
        private System.Windows.Forms.CheckBox checkBox_BackupOnDispose;
        private System.Windows.Forms.Label label_warning;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelBottom;
    }
}
