namespace TachoPlus.SharedControls.MasterDataExtendedSearch
{
    using DradeVik.Resources;
    partial class SearchDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Button button_Search;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.TabControl tabControl_Search;
        private System.Windows.Forms.TabPage tabPage_Drivers;
        private System.Windows.Forms.TabPage tabPage_Vehicles;
        private System.Windows.Forms.TabPage tabPage_Users;
        private System.Windows.Forms.TabPage tabPage_Documents;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Driver;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Vehicle;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_User;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Documents;
        private System.Windows.Forms.Button button_AddSearchGroup_Driver;
        private System.Windows.Forms.Button button_AddSearchGroup_Vehicle;
        private System.Windows.Forms.Button button_AddSearchGroup_User;
        private System.Windows.Forms.Button button_AddSearchGroup_Document;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Label label_driverHelperText;
        private System.Windows.Forms.Label label_vehicleHelperText;
        private System.Windows.Forms.Label label_usersHelperText;
        private System.Windows.Forms.Label label_documentsHelperText;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchDialog));
            this.panel = new System.Windows.Forms.Panel();
            this.tabControl_Search = new System.Windows.Forms.TabControl();
            this.tabPage_Drivers = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel_Driver = new System.Windows.Forms.FlowLayoutPanel();
            this.label_driverHelperText = new System.Windows.Forms.Label();
            this.button_AddSearchGroup_Driver = new System.Windows.Forms.Button();
            this.tabPage_Vehicles = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel_Vehicle = new System.Windows.Forms.FlowLayoutPanel();
            this.label_vehicleHelperText = new System.Windows.Forms.Label();
            this.button_AddSearchGroup_Vehicle = new System.Windows.Forms.Button();
            this.tabPage_Users = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel_User = new System.Windows.Forms.FlowLayoutPanel();
            this.label_usersHelperText = new System.Windows.Forms.Label();
            this.button_AddSearchGroup_User = new System.Windows.Forms.Button();
            this.tabPage_Documents = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel_Documents = new System.Windows.Forms.FlowLayoutPanel();
            this.label_documentsHelperText = new System.Windows.Forms.Label();
            this.button_AddSearchGroup_Document = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.button_Search = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.panel.SuspendLayout();
            this.tabControl_Search.SuspendLayout();
            this.tabPage_Drivers.SuspendLayout();
            this.flowLayoutPanel_Driver.SuspendLayout();
            this.tabPage_Vehicles.SuspendLayout();
            this.flowLayoutPanel_Vehicle.SuspendLayout();
            this.tabPage_Users.SuspendLayout();
            this.flowLayoutPanel_User.SuspendLayout();
            this.tabPage_Documents.SuspendLayout();
            this.flowLayoutPanel_Documents.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Controls.Add(this.tabControl_Search);
            this.panel.Controls.Add(this.panelButtons);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(5, 5);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(794, 440);
            this.panel.TabIndex = 0;
            // 
            // tabControl_Search
            // 
            this.tabControl_Search.Controls.Add(this.tabPage_Drivers);
            this.tabControl_Search.Controls.Add(this.tabPage_Vehicles);
            this.tabControl_Search.Controls.Add(this.tabPage_Users);
            this.tabControl_Search.Controls.Add(this.tabPage_Documents);
            this.tabControl_Search.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_Search.Location = new System.Drawing.Point(0, 0);
            this.tabControl_Search.Margin = new System.Windows.Forms.Padding(3, 3, 3, 40);
            this.tabControl_Search.Name = "tabControl_Search";
            this.tabControl_Search.SelectedIndex = 0;
            this.tabControl_Search.Size = new System.Drawing.Size(794, 404);
            this.tabControl_Search.TabIndex = 3;
            this.tabControl_Search.SelectedIndexChanged += new System.EventHandler(this.TabControl_Search_TabIndexChanged);
            // 
            // tabPage_Drivers
            // 
            this.tabPage_Drivers.Controls.Add(this.flowLayoutPanel_Driver);
            this.tabPage_Drivers.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Drivers.Name = "tabPage_Drivers";
            this.tabPage_Drivers.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Drivers.Size = new System.Drawing.Size(786, 378);
            this.tabPage_Drivers.TabIndex = 0;
            this.tabPage_Drivers.Text = TextResources.GetText(879, "Fahrer");
            this.tabPage_Drivers.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel_Driver
            // 
            this.flowLayoutPanel_Driver.AutoScroll = true;
            this.flowLayoutPanel_Driver.Controls.Add(this.label_driverHelperText);
            this.flowLayoutPanel_Driver.Controls.Add(this.button_AddSearchGroup_Driver);
            this.flowLayoutPanel_Driver.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel_Driver.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel_Driver.Name = "flowLayoutPanel_Driver";
            this.flowLayoutPanel_Driver.Size = new System.Drawing.Size(780, 372);
            this.flowLayoutPanel_Driver.TabIndex = 0;
            // 
            // label_driverHelperText
            // 
            this.label_driverHelperText.AutoSize = true;
            this.label_driverHelperText.Location = new System.Drawing.Point(3, 0);
            this.label_driverHelperText.Name = "label_driverHelperText";
            this.label_driverHelperText.Size = new System.Drawing.Size(245, 13);
            this.label_driverHelperText.TabIndex = 2;
            this.label_driverHelperText.Text = TextResources.GetText(9024, "Suche Fahrer anhand vorgegebener Bedingungen");
            // 
            // button_AddSearchGroup_Driver
            // 
            this.button_AddSearchGroup_Driver.Image = ((System.Drawing.Image)(resources.GetObject("button_AddSearchGroup_Driver.Image")));
            this.button_AddSearchGroup_Driver.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_AddSearchGroup_Driver.Location = new System.Drawing.Point(567, 16);
            this.button_AddSearchGroup_Driver.Margin = new System.Windows.Forms.Padding(567, 3, 3, 3);
            this.button_AddSearchGroup_Driver.Name = "button_AddSearchGroup_Driver";
            this.button_AddSearchGroup_Driver.Size = new System.Drawing.Size(180, 26);
            this.button_AddSearchGroup_Driver.TabIndex = 1;
            this.button_AddSearchGroup_Driver.Text = TextResources.GetText(8354, "Neue Suchgruppe hinzufügen");
            this.button_AddSearchGroup_Driver.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_AddSearchGroup_Driver.UseVisualStyleBackColor = true;
            this.button_AddSearchGroup_Driver.Click += new System.EventHandler(this.button_AddSearchGroup_Click);
            // 
            // tabPage_Vehicles
            // 
            this.tabPage_Vehicles.Controls.Add(this.flowLayoutPanel_Vehicle);
            this.tabPage_Vehicles.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Vehicles.Name = "tabPage_Vehicles";
            this.tabPage_Vehicles.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Vehicles.Size = new System.Drawing.Size(786, 378);
            this.tabPage_Vehicles.TabIndex = 1;
            this.tabPage_Vehicles.Text = TextResources.GetText(758, "Fahrzeuge");
            this.tabPage_Vehicles.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel_Vehicle
            // 
            this.flowLayoutPanel_Vehicle.AutoScroll = true;
            this.flowLayoutPanel_Vehicle.Controls.Add(this.label_vehicleHelperText);
            this.flowLayoutPanel_Vehicle.Controls.Add(this.button_AddSearchGroup_Vehicle);
            this.flowLayoutPanel_Vehicle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel_Vehicle.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel_Vehicle.Name = "flowLayoutPanel_Vehicle";
            this.flowLayoutPanel_Vehicle.Size = new System.Drawing.Size(780, 372);
            this.flowLayoutPanel_Vehicle.TabIndex = 1;
            // 
            // label_vehicleHelperText
            // 
            this.label_vehicleHelperText.AutoSize = true;
            this.label_vehicleHelperText.Location = new System.Drawing.Point(3, 0);
            this.label_vehicleHelperText.Name = "label_vehicleHelperText";
            this.label_vehicleHelperText.Size = new System.Drawing.Size(265, 13);
            this.label_vehicleHelperText.TabIndex = 3;
            this.label_vehicleHelperText.Text = TextResources.GetText(9025, "Suche Fahrzeuge anhand vorgegebener Bedingungen");
            // 
            // button_AddSearchGroup_Vehicle
            // 
            this.button_AddSearchGroup_Vehicle.Image = ((System.Drawing.Image)(resources.GetObject("button_AddSearchGroup_Vehicle.Image")));
            this.button_AddSearchGroup_Vehicle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_AddSearchGroup_Vehicle.Location = new System.Drawing.Point(567, 16);
            this.button_AddSearchGroup_Vehicle.Margin = new System.Windows.Forms.Padding(567, 3, 3, 3);
            this.button_AddSearchGroup_Vehicle.Name = "button_AddSearchGroup_Vehicle";
            this.button_AddSearchGroup_Vehicle.Size = new System.Drawing.Size(180, 26);
            this.button_AddSearchGroup_Vehicle.TabIndex = 2;
            this.button_AddSearchGroup_Vehicle.Text = TextResources.GetText(8354, "Neue Suchgruppe hinzufügen");
            this.button_AddSearchGroup_Vehicle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_AddSearchGroup_Vehicle.UseVisualStyleBackColor = true;
            this.button_AddSearchGroup_Vehicle.Click += new System.EventHandler(this.button_AddSearchGroup_Click);
            // 
            // tabPage_Users
            // 
            this.tabPage_Users.Controls.Add(this.flowLayoutPanel_User);
            this.tabPage_Users.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Users.Name = "tabPage_Users";
            this.tabPage_Users.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Users.Size = new System.Drawing.Size(786, 378);
            this.tabPage_Users.TabIndex = 2;
            this.tabPage_Users.Text = TextResources.GetText(581, "Benutzer");
            this.tabPage_Users.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel_User
            // 
            this.flowLayoutPanel_User.AutoScroll = true;
            this.flowLayoutPanel_User.Controls.Add(this.label_usersHelperText);
            this.flowLayoutPanel_User.Controls.Add(this.button_AddSearchGroup_User);
            this.flowLayoutPanel_User.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel_User.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel_User.Name = "flowLayoutPanel_User";
            this.flowLayoutPanel_User.Size = new System.Drawing.Size(780, 372);
            this.flowLayoutPanel_User.TabIndex = 1;
            // 
            // label_usersHelperText
            // 
            this.label_usersHelperText.AutoSize = true;
            this.label_usersHelperText.Location = new System.Drawing.Point(3, 0);
            this.label_usersHelperText.Name = "label_usersHelperText";
            this.label_usersHelperText.Size = new System.Drawing.Size(257, 13);
            this.label_usersHelperText.TabIndex = 4;
            this.label_usersHelperText.Text = TextResources.GetText(9026, "Suche Benutzer anhand vorgegebener Bedingungen");
            // 
            // button_AddSearchGroup_User
            // 
            this.button_AddSearchGroup_User.Image = ((System.Drawing.Image)(resources.GetObject("button_AddSearchGroup_User.Image")));
            this.button_AddSearchGroup_User.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_AddSearchGroup_User.Location = new System.Drawing.Point(567, 16);
            this.button_AddSearchGroup_User.Margin = new System.Windows.Forms.Padding(567, 3, 3, 3);
            this.button_AddSearchGroup_User.Name = "button_AddSearchGroup_User";
            this.button_AddSearchGroup_User.Size = new System.Drawing.Size(180, 26);
            this.button_AddSearchGroup_User.TabIndex = 3;
            this.button_AddSearchGroup_User.Text = TextResources.GetText(8354, "Neue Suchgruppe hinzufügen");
            this.button_AddSearchGroup_User.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_AddSearchGroup_User.UseVisualStyleBackColor = true;
            this.button_AddSearchGroup_User.Click += new System.EventHandler(this.button_AddSearchGroup_Click);
            // 
            // tabPage_Documents
            // 
            this.tabPage_Documents.Controls.Add(this.flowLayoutPanel_Documents);
            this.tabPage_Documents.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Documents.Name = "tabPage_Documents";
            this.tabPage_Documents.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Documents.Size = new System.Drawing.Size(786, 378);
            this.tabPage_Documents.TabIndex = 2;
            this.tabPage_Documents.Text = TextResources.GetText(8652, "Dokumente");
            this.tabPage_Documents.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel_Documents
            // 
            this.flowLayoutPanel_Documents.AutoScroll = true;
            this.flowLayoutPanel_Documents.Controls.Add(this.label_documentsHelperText);
            this.flowLayoutPanel_Documents.Controls.Add(this.button_AddSearchGroup_Document);
            this.flowLayoutPanel_Documents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel_Documents.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel_Documents.Name = "flowLayoutPanel_Documents";
            this.flowLayoutPanel_Documents.Size = new System.Drawing.Size(780, 372);
            this.flowLayoutPanel_Documents.TabIndex = 1;
            // 
            // label_documentsHelperText
            // 
            this.label_documentsHelperText.AutoSize = true;
            this.label_documentsHelperText.Location = new System.Drawing.Point(3, 0);
            this.label_documentsHelperText.Name = "label_documentsHelperText";
            this.label_documentsHelperText.Size = new System.Drawing.Size(253, 13);
            this.label_documentsHelperText.TabIndex = 5;
            this.label_documentsHelperText.Text = TextResources.GetText(9027, "Suche Fahrer/Fahrzeuge die Dokumente beinhalten");
            // 
            // button_AddSearchGroup_Document
            // 
            this.button_AddSearchGroup_Document.Image = ((System.Drawing.Image)(resources.GetObject("button_AddSearchGroup_Document.Image")));
            this.button_AddSearchGroup_Document.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_AddSearchGroup_Document.Location = new System.Drawing.Point(567, 16);
            this.button_AddSearchGroup_Document.Margin = new System.Windows.Forms.Padding(567, 3, 3, 3);
            this.button_AddSearchGroup_Document.Name = "button_AddSearchGroup_Document";
            this.button_AddSearchGroup_Document.Size = new System.Drawing.Size(180, 26);
            this.button_AddSearchGroup_Document.TabIndex = 3;
            this.button_AddSearchGroup_Document.Text = TextResources.GetText(8354, "Neue Suchgruppe hinzufügen");
            this.button_AddSearchGroup_Document.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_AddSearchGroup_Document.UseVisualStyleBackColor = true;
            this.button_AddSearchGroup_Document.Click += new System.EventHandler(this.button_AddSearchGroup_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.button_Search);
            this.panelButtons.Controls.Add(this.button_Cancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 404);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(794, 36);
            this.panelButtons.TabIndex = 4;
            // 
            // button_Search
            // 
            this.button_Search.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Search.AutoSize = true;
            this.button_Search.Image = ((System.Drawing.Image)(resources.GetObject("button_Search.Image")));
            this.button_Search.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_Search.Location = new System.Drawing.Point(524, 6);
            this.button_Search.Name = "button_Search";
            this.button_Search.Size = new System.Drawing.Size(120, 26);
            this.button_Search.TabIndex = 1;
            this.button_Search.Text = TextResources.GetText(8351, "Fahrer suchen");
            this.button_Search.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_Search.UseVisualStyleBackColor = true;
            this.button_Search.Click += new System.EventHandler(this.button_Search_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("button_Cancel.Image")));
            this.button_Cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_Cancel.Location = new System.Drawing.Point(663, 6);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(120, 26);
            this.button_Cancel.TabIndex = 0;
            this.button_Cancel.Text = TextResources.GetText(176, "Abbrechen");
            this.button_Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // SearchDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(804, 450);
            this.ControlBox = false;
            this.Controls.Add(this.panel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SearchDialog";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TextResources.GetText(8355, "Stammdaten - Erweiterte Suche");
            this.panel.ResumeLayout(false);
            this.tabControl_Search.ResumeLayout(false);
            this.tabPage_Drivers.ResumeLayout(false);
            this.flowLayoutPanel_Driver.ResumeLayout(false);
            this.flowLayoutPanel_Driver.PerformLayout();
            this.tabPage_Vehicles.ResumeLayout(false);
            this.flowLayoutPanel_Vehicle.ResumeLayout(false);
            this.flowLayoutPanel_Vehicle.PerformLayout();
            this.tabPage_Users.ResumeLayout(false);
            this.flowLayoutPanel_User.ResumeLayout(false);
            this.flowLayoutPanel_User.PerformLayout();
            this.tabPage_Documents.ResumeLayout(false);
            this.flowLayoutPanel_Documents.ResumeLayout(false);
            this.flowLayoutPanel_Documents.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
