namespace ExportCommons.Controls {
    partial class AdvancedExportMainControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedExportMainControl));
            this.panelContents = new System.Windows.Forms.Panel();
            this.panelListEntities = new System.Windows.Forms.Panel();
            this.objectListViewEntities = new DradeVik.Windows.Forms.Controls.ObjectListView();
            this.toolStrip_listExpenses = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddDriver = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddGroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnChoosePath = new System.Windows.Forms.Button();
            this.labelExportPath = new System.Windows.Forms.Label();
            this.textBoxExportPath = new System.Windows.Forms.TextBox();
            this.panelTop = new System.Windows.Forms.Panel();
            this.checkBoxFilterDriversByEntryDates = new System.Windows.Forms.CheckBox();
            this.labelDriversAndGroups = new System.Windows.Forms.Label();
            this.buttonManageConfigurations = new System.Windows.Forms.Button();
            this.calendarFromdate = new DradeVik.Windows.Forms.Controls.Calendar();
            this.calendarTodate = new DradeVik.Windows.Forms.Controls.Calendar();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxExportConfigurations = new System.Windows.Forms.ComboBox();
            this.panelContents.SuspendLayout();
            this.panelListEntities.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListViewEntities)).BeginInit();
            this.toolStrip_listExpenses.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContents
            // 
            this.panelContents.Controls.Add(this.panelListEntities);
            this.panelContents.Controls.Add(this.panelBottom);
            this.panelContents.Controls.Add(this.panelTop);
            this.panelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContents.Location = new System.Drawing.Point(0, 0);
            this.panelContents.Name = "panelContents";
            this.panelContents.Size = new System.Drawing.Size(594, 563);
            this.panelContents.TabIndex = 0;
            // 
            // panelListEntities
            // 
            this.panelListEntities.Controls.Add(this.objectListViewEntities);
            this.panelListEntities.Controls.Add(this.toolStrip_listExpenses);
            this.panelListEntities.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelListEntities.Location = new System.Drawing.Point(0, 144);
            this.panelListEntities.Name = "panelListEntities";
            this.panelListEntities.Padding = new System.Windows.Forms.Padding(10, 0, 10, 5);
            this.panelListEntities.Size = new System.Drawing.Size(594, 306);
            this.panelListEntities.TabIndex = 88;
            // 
            // objectListViewEntities
            // 
            this.objectListViewEntities.CellEditUseWholeCell = false;
            this.objectListViewEntities.Cursor = System.Windows.Forms.Cursors.Default;
            this.objectListViewEntities.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objectListViewEntities.FullRowSelect = true;
            this.objectListViewEntities.HideSelection = false;
            this.objectListViewEntities.Location = new System.Drawing.Point(10, 25);
            this.objectListViewEntities.Name = "objectListViewEntities";
            this.objectListViewEntities.ShowGroups = false;
            this.objectListViewEntities.Size = new System.Drawing.Size(574, 276);
            this.objectListViewEntities.TabIndex = 90;
            this.objectListViewEntities.UseCompatibleStateImageBehavior = false;
            this.objectListViewEntities.View = System.Windows.Forms.View.Details;
            // 
            // toolStrip_listExpenses
            // 
            this.toolStrip_listExpenses.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddDriver,
            this.toolStripButtonAddGroup,
            this.toolStripButtonDelete});
            this.toolStrip_listExpenses.Location = new System.Drawing.Point(10, 0);
            this.toolStrip_listExpenses.Name = "toolStrip_listExpenses";
            this.toolStrip_listExpenses.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip_listExpenses.Size = new System.Drawing.Size(574, 25);
            this.toolStrip_listExpenses.TabIndex = 109;
            this.toolStrip_listExpenses.Text = "toolStrip1";
            // 
            // toolStripButtonAddDriver
            // 
            this.toolStripButtonAddDriver.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddDriver.Name = "toolStripButtonAddDriver";
            this.toolStripButtonAddDriver.Size = new System.Drawing.Size(109, 22);
            this.toolStripButtonAddDriver.Text = "Fahrer Hinzufügen";
            this.toolStripButtonAddDriver.Click += new System.EventHandler(this.toolStripButtonAddDriver_Click);
            // 
            // toolStripButtonAddGroup
            // 
            this.toolStripButtonAddGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddGroup.Name = "toolStripButtonAddGroup";
            this.toolStripButtonAddGroup.Size = new System.Drawing.Size(115, 22);
            this.toolStripButtonAddGroup.Text = "Gruppe Hinzufügen";
            this.toolStripButtonAddGroup.Click += new System.EventHandler(this.toolStripButtonAddGroup_Click);
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelete.Image")));
            this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Size = new System.Drawing.Size(71, 22);
            this.toolStripButtonDelete.Text = "Löschen";
            this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDeleteEntity_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btnExport);
            this.panelBottom.Controls.Add(this.btnChoosePath);
            this.panelBottom.Controls.Add(this.labelExportPath);
            this.panelBottom.Controls.Add(this.textBoxExportPath);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 450);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(594, 113);
            this.panelBottom.TabIndex = 90;
            // 
            // btnExport
            // 
            this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExport.AutoEllipsis = true;
            this.btnExport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            this.btnExport.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btnExport.Location = new System.Drawing.Point(482, 67);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(102, 28);
            this.btnExport.TabIndex = 87;
            this.btnExport.Text = "&Exportieren";
            this.btnExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnChoosePath
            // 
            this.btnChoosePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChoosePath.Image = ((System.Drawing.Image)(resources.GetObject("btnChoosePath.Image")));
            this.btnChoosePath.Location = new System.Drawing.Point(529, 30);
            this.btnChoosePath.Name = "btnChoosePath";
            this.btnChoosePath.Size = new System.Drawing.Size(55, 31);
            this.btnChoosePath.TabIndex = 86;
            this.btnChoosePath.UseVisualStyleBackColor = true;
            this.btnChoosePath.Click += new System.EventHandler(this.btnChoosePath_Click);
            // 
            // labelExportPath
            // 
            this.labelExportPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelExportPath.AutoSize = true;
            this.labelExportPath.Location = new System.Drawing.Point(11, 13);
            this.labelExportPath.Name = "labelExportPath";
            this.labelExportPath.Size = new System.Drawing.Size(58, 13);
            this.labelExportPath.TabIndex = 85;
            this.labelExportPath.Text = "Exportpfad";
            // 
            // textBoxExportPath
            // 
            this.textBoxExportPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxExportPath.Location = new System.Drawing.Point(10, 36);
            this.textBoxExportPath.Name = "textBoxExportPath";
            this.textBoxExportPath.Size = new System.Drawing.Size(501, 20);
            this.textBoxExportPath.TabIndex = 84;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.checkBoxFilterDriversByEntryDates);
            this.panelTop.Controls.Add(this.labelDriversAndGroups);
            this.panelTop.Controls.Add(this.buttonManageConfigurations);
            this.panelTop.Controls.Add(this.calendarFromdate);
            this.panelTop.Controls.Add(this.calendarTodate);
            this.panelTop.Controls.Add(this.label1);
            this.panelTop.Controls.Add(this.comboBoxExportConfigurations);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(594, 144);
            this.panelTop.TabIndex = 89;
            // 
            // checkBoxFilterDriversByEntryDates
            // 
            this.checkBoxFilterDriversByEntryDates.AutoSize = true;
            this.checkBoxFilterDriversByEntryDates.Location = new System.Drawing.Point(14, 98);
            this.checkBoxFilterDriversByEntryDates.Name = "checkBoxFilterDriversByEntryDates";
            this.checkBoxFilterDriversByEntryDates.Size = new System.Drawing.Size(265, 17);
            this.checkBoxFilterDriversByEntryDates.TabIndex = 97;
            this.checkBoxFilterDriversByEntryDates.Text = "Nur Fahrer innerhalb Eintritt und Austritt exportieren";
            this.checkBoxFilterDriversByEntryDates.UseVisualStyleBackColor = true;
            // 
            // labelDriversAndGroups
            // 
            this.labelDriversAndGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelDriversAndGroups.AutoSize = true;
            this.labelDriversAndGroups.Location = new System.Drawing.Point(7, 128);
            this.labelDriversAndGroups.Name = "labelDriversAndGroups";
            this.labelDriversAndGroups.Size = new System.Drawing.Size(102, 13);
            this.labelDriversAndGroups.TabIndex = 93;
            this.labelDriversAndGroups.Text = "Fahrer und Gruppen";
            // 
            // buttonManageConfigurations
            // 
            this.buttonManageConfigurations.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonManageConfigurations.Location = new System.Drawing.Point(529, 9);
            this.buttonManageConfigurations.Name = "buttonManageConfigurations";
            this.buttonManageConfigurations.Size = new System.Drawing.Size(55, 31);
            this.buttonManageConfigurations.TabIndex = 92;
            this.buttonManageConfigurations.UseVisualStyleBackColor = true;
            this.buttonManageConfigurations.Click += new System.EventHandler(this.buttonManageConfigurations_Click);
            // 
            // calendarFromdate
            // 
            this.calendarFromdate.CalendarParentControl = null;
            this.calendarFromdate.DateFormatPattern = DradeVik.Windows.Forms.Controls.DateFormatPatterns.ShortDate;
            this.calendarFromdate.DateTime = new System.DateTime(2006, 9, 12, 0, 0, 0, 0);
            this.calendarFromdate.Label = "von";
            this.calendarFromdate.Location = new System.Drawing.Point(25, 36);
            this.calendarFromdate.Name = "calendarFromdate";
            this.calendarFromdate.Size = new System.Drawing.Size(248, 56);
            this.calendarFromdate.TabIndex = 90;
            // 
            // calendarTodate
            // 
            this.calendarTodate.CalendarParentControl = null;
            this.calendarTodate.DateFormatPattern = DradeVik.Windows.Forms.Controls.DateFormatPatterns.ShortDate;
            this.calendarTodate.DateTime = new System.DateTime(2006, 9, 10, 0, 0, 0, 0);
            this.calendarTodate.Label = "bis";
            this.calendarTodate.Location = new System.Drawing.Point(279, 36);
            this.calendarTodate.Name = "calendarTodate";
            this.calendarTodate.Size = new System.Drawing.Size(248, 56);
            this.calendarTodate.TabIndex = 91;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 13);
            this.label1.TabIndex = 30;
            this.label1.Text = "Export Konfiguration";
            // 
            // comboBoxExportConfigurations
            // 
            this.comboBoxExportConfigurations.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxExportConfigurations.FormattingEnabled = true;
            this.comboBoxExportConfigurations.Location = new System.Drawing.Point(136, 9);
            this.comboBoxExportConfigurations.Name = "comboBoxExportConfigurations";
            this.comboBoxExportConfigurations.Size = new System.Drawing.Size(387, 21);
            this.comboBoxExportConfigurations.TabIndex = 29;
            // 
            // AdvancedExportMainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContents);
            this.Name = "AdvancedExportMainControl";
            this.Size = new System.Drawing.Size(594, 563);
            this.Load += new System.EventHandler(this.AdvancedExportMainControl_Load);
            this.panelContents.ResumeLayout(false);
            this.panelListEntities.ResumeLayout(false);
            this.panelListEntities.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objectListViewEntities)).EndInit();
            this.toolStrip_listExpenses.ResumeLayout(false);
            this.toolStrip_listExpenses.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelContents;
        private System.Windows.Forms.Panel panelListEntities;
        private DradeVik.Windows.Forms.Controls.ObjectListView objectListViewEntities;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxExportConfigurations;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnChoosePath;
        private System.Windows.Forms.Label labelExportPath;
        private System.Windows.Forms.TextBox textBoxExportPath;
        private System.Windows.Forms.ToolStrip toolStrip_listExpenses;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddDriver;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddGroup;
        private DradeVik.Windows.Forms.Controls.Calendar calendarFromdate;
        private DradeVik.Windows.Forms.Controls.Calendar calendarTodate;
        private System.Windows.Forms.Button buttonManageConfigurations;
        private System.Windows.Forms.Label labelDriversAndGroups;
        private System.Windows.Forms.CheckBox checkBoxFilterDriversByEntryDates;
    }
}
