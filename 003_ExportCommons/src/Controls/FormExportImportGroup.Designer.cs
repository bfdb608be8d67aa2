using System;
using System.Collections.Generic;

namespace ExportCommons.Controls
{
    partial class FormExportImportGroup
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormExportImportGroup));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageExport = new System.Windows.Forms.TabPage();
            this.labelGroupForExport = new System.Windows.Forms.Label();
            this.buttonSelectGroup = new System.Windows.Forms.Button();
            this.buttonGroupExport = new System.Windows.Forms.Button();
            this.labelGroup = new System.Windows.Forms.Label();
            this.tabPageImport = new System.Windows.Forms.TabPage();
            this.labelParentGroupForImport = new System.Windows.Forms.Label();
            this.labelGroupImport = new System.Windows.Forms.Label();
            this.buttonSelectParentGroupForImport = new System.Windows.Forms.Button();
            this.buttonImportGroup = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageExport.SuspendLayout();
            this.tabPageImport.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(421, 135);
            this.panel1.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageExport);
            this.tabControl1.Controls.Add(this.tabPageImport);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(421, 135);
            this.tabControl1.TabIndex = 19;
            // 
            // tabPageExport
            // 
            this.tabPageExport.Controls.Add(this.labelGroupForExport);
            this.tabPageExport.Controls.Add(this.buttonSelectGroup);
            this.tabPageExport.Controls.Add(this.buttonGroupExport);
            this.tabPageExport.Controls.Add(this.labelGroup);
            this.tabPageExport.Location = new System.Drawing.Point(4, 22);
            this.tabPageExport.Name = "tabPageExport";
            this.tabPageExport.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExport.Size = new System.Drawing.Size(413, 109);
            this.tabPageExport.TabIndex = 0;
            this.tabPageExport.Text = "Export";
            this.tabPageExport.UseVisualStyleBackColor = true;
            // 
            // labelGroupForExport
            // 
            this.labelGroupForExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGroupForExport.Location = new System.Drawing.Point(30, 41);
            this.labelGroupForExport.Name = "labelGroupForExport";
            this.labelGroupForExport.Size = new System.Drawing.Size(239, 52);
            this.labelGroupForExport.TabIndex = 20;
            this.labelGroupForExport.Text = "_";
            // 
            // buttonSelectGroup
            // 
            this.buttonSelectGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectGroup.AutoEllipsis = true;
            this.buttonSelectGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSelectGroup.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonSelectGroup.Location = new System.Drawing.Point(275, 14);
            this.buttonSelectGroup.Name = "buttonSelectGroup";
            this.buttonSelectGroup.Size = new System.Drawing.Size(130, 28);
            this.buttonSelectGroup.TabIndex = 19;
            this.buttonSelectGroup.Text = "&Wählen";
            this.buttonSelectGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSelectGroup.Click += new System.EventHandler(this.buttonSelectGroup_Click);
            // 
            // buttonGroupExport
            // 
            this.buttonGroupExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGroupExport.AutoEllipsis = true;
            this.buttonGroupExport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonGroupExport.Image = ((System.Drawing.Image)(resources.GetObject("buttonGroupExport.Image")));
            this.buttonGroupExport.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonGroupExport.Location = new System.Drawing.Point(275, 65);
            this.buttonGroupExport.Name = "buttonGroupExport";
            this.buttonGroupExport.Size = new System.Drawing.Size(132, 28);
            this.buttonGroupExport.TabIndex = 13;
            this.buttonGroupExport.Text = "&Export Gruppe";
            this.buttonGroupExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonGroupExport.Click += new System.EventHandler(this.buttonGroupExport_Click);
            // 
            // labelGroup
            // 
            this.labelGroup.AutoSize = true;
            this.labelGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGroup.Location = new System.Drawing.Point(8, 14);
            this.labelGroup.Name = "labelGroup";
            this.labelGroup.Size = new System.Drawing.Size(45, 13);
            this.labelGroup.TabIndex = 18;
            this.labelGroup.Text = "Gruppe:";
            // 
            // tabPageImport
            // 
            this.tabPageImport.Controls.Add(this.labelParentGroupForImport);
            this.tabPageImport.Controls.Add(this.labelGroupImport);
            this.tabPageImport.Controls.Add(this.buttonSelectParentGroupForImport);
            this.tabPageImport.Controls.Add(this.buttonImportGroup);
            this.tabPageImport.Location = new System.Drawing.Point(4, 22);
            this.tabPageImport.Name = "tabPageImport";
            this.tabPageImport.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageImport.Size = new System.Drawing.Size(413, 109);
            this.tabPageImport.TabIndex = 1;
            this.tabPageImport.Text = "Importieren";
            this.tabPageImport.UseVisualStyleBackColor = true;
            // 
            // labelParentGroupForImport
            // 
            this.labelParentGroupForImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelParentGroupForImport.Location = new System.Drawing.Point(30, 33);
            this.labelParentGroupForImport.Name = "labelParentGroupForImport";
            this.labelParentGroupForImport.Size = new System.Drawing.Size(228, 52);
            this.labelParentGroupForImport.TabIndex = 22;
            this.labelParentGroupForImport.Text = "_";
            // 
            // labelGroupImport
            // 
            this.labelGroupImport.AutoSize = true;
            this.labelGroupImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGroupImport.Location = new System.Drawing.Point(8, 6);
            this.labelGroupImport.Name = "labelGroupImport";
            this.labelGroupImport.Size = new System.Drawing.Size(130, 13);
            this.labelGroupImport.TabIndex = 21;
            this.labelGroupImport.Text = "Wird in Gruppe speichern:";
            // 
            // buttonSelectParentGroupForImport
            // 
            this.buttonSelectParentGroupForImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectParentGroupForImport.AutoEllipsis = true;
            this.buttonSelectParentGroupForImport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonSelectParentGroupForImport.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonSelectParentGroupForImport.Location = new System.Drawing.Point(275, 6);
            this.buttonSelectParentGroupForImport.Name = "buttonSelectParentGroupForImport";
            this.buttonSelectParentGroupForImport.Size = new System.Drawing.Size(130, 28);
            this.buttonSelectParentGroupForImport.TabIndex = 20;
            this.buttonSelectParentGroupForImport.Text = "&Wählen";
            this.buttonSelectParentGroupForImport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSelectParentGroupForImport.Click += new System.EventHandler(this.buttonSelectParentGroupForImport_Click);
            // 
            // buttonImportGroup
            // 
            this.buttonImportGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonImportGroup.AutoEllipsis = true;
            this.buttonImportGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonImportGroup.Image = ((System.Drawing.Image)(resources.GetObject("buttonImportGroup.Image")));
            this.buttonImportGroup.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonImportGroup.Location = new System.Drawing.Point(275, 75);
            this.buttonImportGroup.Name = "buttonImportGroup";
            this.buttonImportGroup.Size = new System.Drawing.Size(130, 28);
            this.buttonImportGroup.TabIndex = 14;
            this.buttonImportGroup.Text = "&Gruppe Importieren";
            this.buttonImportGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonImportGroup.Click += new System.EventHandler(this.buttonImportGroup_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.AutoEllipsis = true;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
            this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonClose.Location = new System.Drawing.Point(307, 13);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(102, 28);
            this.buttonClose.TabIndex = 14;
            this.buttonClose.Text = "&Schliessen";
            this.buttonClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.buttonClose);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 135);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(421, 53);
            this.panelBottom.TabIndex = 20;
            // 
            // FormExportImportGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(421, 188);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelBottom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExportImportGroup";
            this.Text = "Export Gruppe / Gruppe Importieren";
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageExport.ResumeLayout(false);
            this.tabPageExport.PerformLayout();
            this.tabPageImport.ResumeLayout(false);
            this.tabPageImport.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion
        
        #region private consts

        private const string SettingSection = "exportImportGroup";

        private const string LastUsedImportPath = "lastUsedImportPath";

        private const string LastUsedExportPath = "lastUsedExportPath";

        #endregion
        
        #region private members

        /// <summary>
        /// Logger zum loggen der Aktivitäten.
        /// </summary>
        private TPlus.Wrapper.Logging.Logger _logger;

        private GaltaFen.DataContract.EntityFilter _selectedGroupForExport;

        private GaltaFen.DataContract.EntityFilter _selectedParentGroupForImport;



        #endregion
        
        #region public members

        public Func<List<string>, System.Threading.Tasks.Task<List<Tuple<string, string>>>> ParseFilesFunc { get; set; }

        public DradeVik.Tplus.Entities.FilterCondition CurrentFilterCondition { get; set; }

        public GaltaFen.DataContract.EntityFilter SelectedGroupForExport
        {
            get 
            { 
                return _selectedGroupForExport; 
            }
            set 
            {
                _selectedGroupForExport = value;

                UpdateGroupForExportLabel();
            }
        }

        public GaltaFen.DataContract.EntityFilter SelectedParentGroupForImport
        {
            get
            {
                return _selectedParentGroupForImport;
            }
            set
            {
                _selectedParentGroupForImport = value;

                UpdateParentGroupForImportLabel();
            }
        }

        public ControlTab SelectedTab
        {
            get
            {
                if (this.tabControl1.SelectedTab.Name == "tabPageExport")
                {
                    return ControlTab.Export;
                }
                else
                {
                    return ControlTab.Import;
                }
            }
            set
            {
                if (value == ControlTab.Export)
                {
                    this.tabControl1.SelectTab("tabPageExport");
                }
                else
                {
                    this.tabControl1.SelectTab("tabPageImport");
                }
            }
        }

        public enum ControlTab
        {
            Export,
            Import
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonGroupExport;
        private System.Windows.Forms.Label labelGroup;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageExport;
        private System.Windows.Forms.TabPage tabPageImport;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Label labelGroupForExport;
        private System.Windows.Forms.Button buttonSelectGroup;
        private System.Windows.Forms.Button buttonImportGroup;
        private System.Windows.Forms.Label labelParentGroupForImport;
        private System.Windows.Forms.Label labelGroupImport;
        private System.Windows.Forms.Button buttonSelectParentGroupForImport;
    }
}
