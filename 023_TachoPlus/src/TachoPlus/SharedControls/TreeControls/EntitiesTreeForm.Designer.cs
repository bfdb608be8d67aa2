namespace TachoPlus.SharedControls.TreeControls
{
    partial class EntitiesTreeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntitiesTreeForm));
            this.panelContents = new System.Windows.Forms.Panel();
            this.tabControlEntities = new System.Windows.Forms.TabControl();
            this.tabPageDrivers = new System.Windows.Forms.TabPage();
            this.entitiesTreeControlDrivers = new TachoPlus.SharedControls.TreeControls.EntitiesTreeControl();
            this.tabPageVehicles = new System.Windows.Forms.TabPage();
            this.entitiesTreeControlVehicles = new TachoPlus.SharedControls.TreeControls.EntitiesTreeControl();
            this.tabPageUsers = new System.Windows.Forms.TabPage();
            this.entitiesTreeControlUsers = new TachoPlus.SharedControls.TreeControls.EntitiesTreeControl();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tabPageGroups = new System.Windows.Forms.TabPage();
            this.entitiesTreeControlGroups = new TachoPlus.SharedControls.TreeControls.EntitiesTreeControl();
            this.panelContents.SuspendLayout();
            this.tabControlEntities.SuspendLayout();
            this.tabPageDrivers.SuspendLayout();
            this.tabPageVehicles.SuspendLayout();
            this.tabPageUsers.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.tabPageGroups.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContents
            // 
            this.panelContents.Controls.Add(this.tabControlEntities);
            this.panelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContents.Location = new System.Drawing.Point(0, 0);
            this.panelContents.Name = "panelContents";
            this.panelContents.Size = new System.Drawing.Size(609, 493);
            this.panelContents.TabIndex = 0;
            // 
            // tabControlEntities
            // 
            this.tabControlEntities.Controls.Add(this.tabPageDrivers);
            this.tabControlEntities.Controls.Add(this.tabPageVehicles);
            this.tabControlEntities.Controls.Add(this.tabPageUsers);
            this.tabControlEntities.Controls.Add(this.tabPageGroups);
            this.tabControlEntities.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlEntities.Location = new System.Drawing.Point(0, 0);
            this.tabControlEntities.Name = "tabControlEntities";
            this.tabControlEntities.SelectedIndex = 0;
            this.tabControlEntities.Size = new System.Drawing.Size(609, 493);
            this.tabControlEntities.TabIndex = 1;
            // 
            // tabPageDrivers
            // 
            this.tabPageDrivers.Controls.Add(this.entitiesTreeControlDrivers);
            this.tabPageDrivers.Location = new System.Drawing.Point(4, 22);
            this.tabPageDrivers.Name = "tabPageDrivers";
            this.tabPageDrivers.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDrivers.Size = new System.Drawing.Size(601, 467);
            this.tabPageDrivers.TabIndex = 0;
            this.tabPageDrivers.Text = global::DradeVik.Resources.TextResources.GetText(879, "Fahrer");
            this.tabPageDrivers.UseVisualStyleBackColor = true;
            // 
            // entitiesTreeControlDrivers
            // 
            this.entitiesTreeControlDrivers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.entitiesTreeControlDrivers.EntitiesTypesToShow = ((System.Collections.Generic.HashSet<GaltaFen.DataContract.EntityType>)(resources.GetObject("entitiesTreeControlDrivers.EntitiesTypesToShow")));
            this.entitiesTreeControlDrivers.Location = new System.Drawing.Point(3, 3);
            this.entitiesTreeControlDrivers.Name = "entitiesTreeControlDrivers";
            this.entitiesTreeControlDrivers.SearchResultsView = DradeVik.Windows.Forms.Controls.DataSearchTreeView.SearchResultsViewType.Advanced;
            this.entitiesTreeControlDrivers.SelectedItems = null;
            this.entitiesTreeControlDrivers.ShowSelectControls = false;
            this.entitiesTreeControlDrivers.Size = new System.Drawing.Size(595, 461);
            this.entitiesTreeControlDrivers.TabIndex = 0;
            // 
            // tabPageVehicles
            // 
            this.tabPageVehicles.Controls.Add(this.entitiesTreeControlVehicles);
            this.tabPageVehicles.Location = new System.Drawing.Point(4, 22);
            this.tabPageVehicles.Name = "tabPageVehicles";
            this.tabPageVehicles.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageVehicles.Size = new System.Drawing.Size(601, 467);
            this.tabPageVehicles.TabIndex = 1;
            this.tabPageVehicles.Text = global::DradeVik.Resources.TextResources.GetText(758, "Fahrzeuge");
            this.tabPageVehicles.UseVisualStyleBackColor = true;
            // 
            // entitiesTreeControlVehicles
            // 
            this.entitiesTreeControlVehicles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.entitiesTreeControlVehicles.EntitiesTypesToShow = ((System.Collections.Generic.HashSet<GaltaFen.DataContract.EntityType>)(resources.GetObject("entitiesTreeControlVehicles.EntitiesTypesToShow")));
            this.entitiesTreeControlVehicles.Location = new System.Drawing.Point(3, 3);
            this.entitiesTreeControlVehicles.Name = "entitiesTreeControlVehicles";
            this.entitiesTreeControlVehicles.SearchResultsView = DradeVik.Windows.Forms.Controls.DataSearchTreeView.SearchResultsViewType.Advanced;
            this.entitiesTreeControlVehicles.SelectedItems = null;
            this.entitiesTreeControlVehicles.ShowSelectControls = false;
            this.entitiesTreeControlVehicles.Size = new System.Drawing.Size(595, 461);
            this.entitiesTreeControlVehicles.TabIndex = 1;
            // 
            // tabPageUsers
            // 
            this.tabPageUsers.Controls.Add(this.entitiesTreeControlUsers);
            this.tabPageUsers.Location = new System.Drawing.Point(4, 22);
            this.tabPageUsers.Name = "tabPageUsers";
            this.tabPageUsers.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUsers.Size = new System.Drawing.Size(601, 467);
            this.tabPageUsers.TabIndex = 2;
            this.tabPageUsers.Text = global::DradeVik.Resources.TextResources.GetText(581, "Benutzer");
            this.tabPageUsers.UseVisualStyleBackColor = true;
            // 
            // entitiesTreeControlUsers
            // 
            this.entitiesTreeControlUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.entitiesTreeControlUsers.EntitiesTypesToShow = ((System.Collections.Generic.HashSet<GaltaFen.DataContract.EntityType>)(resources.GetObject("entitiesTreeControlUsers.EntitiesTypesToShow")));
            this.entitiesTreeControlUsers.Location = new System.Drawing.Point(3, 3);
            this.entitiesTreeControlUsers.Name = "entitiesTreeControlUsers";
            this.entitiesTreeControlUsers.SearchResultsView = DradeVik.Windows.Forms.Controls.DataSearchTreeView.SearchResultsViewType.Advanced;
            this.entitiesTreeControlUsers.SelectedItems = null;
            this.entitiesTreeControlUsers.ShowSelectControls = false;
            this.entitiesTreeControlUsers.Size = new System.Drawing.Size(595, 461);
            this.entitiesTreeControlUsers.TabIndex = 1;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonAbort);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 493);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(609, 42);
            this.panelButtons.TabIndex = 1;
            // 
            // buttonAbort
            // 
            this.buttonAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonAbort.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAbort.Image = ((System.Drawing.Image)(resources.GetObject("buttonAbort.Image")));
            this.buttonAbort.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonAbort.Location = new System.Drawing.Point(495, 6);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(110, 28);
            this.buttonAbort.TabIndex = 9;
            this.buttonAbort.Text = global::DradeVik.Resources.TextResources.GetText(176, "Abbrechen");
            this.buttonAbort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonOK.Location = new System.Drawing.Point(372, 6);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(110, 28);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = global::DradeVik.Resources.TextResources.GetText(175, "OK");
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // tabPageGroups
            // 
            this.tabPageGroups.Controls.Add(this.entitiesTreeControlGroups);
            this.tabPageGroups.Location = new System.Drawing.Point(4, 22);
            this.tabPageGroups.Name = "tabPageGroups";
            this.tabPageGroups.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGroups.Size = new System.Drawing.Size(601, 467);
            this.tabPageGroups.TabIndex = 3;
            this.tabPageGroups.Text = global::DradeVik.Resources.TextResources.GetText(737, "Gruppen");
            this.tabPageGroups.UseVisualStyleBackColor = true;
            // 
            // entitiesTreeControlGroups
            // 
            this.entitiesTreeControlGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.entitiesTreeControlGroups.EntitiesTypesToShow = ((System.Collections.Generic.HashSet<GaltaFen.DataContract.EntityType>)(resources.GetObject("entitiesTreeControlGroups.EntitiesTypesToShow")));
            this.entitiesTreeControlGroups.Location = new System.Drawing.Point(3, 3);
            this.entitiesTreeControlGroups.Name = "entitiesTreeControlGroups";
            this.entitiesTreeControlGroups.SearchResultsView = DradeVik.Windows.Forms.Controls.DataSearchTreeView.SearchResultsViewType.Advanced;
            this.entitiesTreeControlGroups.SelectedItems = null;
            this.entitiesTreeControlGroups.ShowSelectControls = false;
            this.entitiesTreeControlGroups.Size = new System.Drawing.Size(595, 461);
            this.entitiesTreeControlGroups.TabIndex = 1;
            // 
            // EntitiesTreeForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonAbort;
            this.ClientSize = new System.Drawing.Size(609, 535);
            this.Controls.Add(this.panelContents);
            this.Controls.Add(this.panelButtons);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EntitiesTreeForm";
            this.Text = global::DradeVik.Resources.TextResources.GetText(3165, "Wählen");
            this.panelContents.ResumeLayout(false);
            this.tabControlEntities.ResumeLayout(false);
            this.tabPageDrivers.ResumeLayout(false);
            this.tabPageVehicles.ResumeLayout(false);
            this.tabPageUsers.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.tabPageGroups.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelContents;
        private System.Windows.Forms.Panel panelButtons;
        private EntitiesTreeControl entitiesTreeControlDrivers;
        private System.Windows.Forms.Button buttonAbort;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TabControl tabControlEntities;
        private System.Windows.Forms.TabPage tabPageDrivers;
        private System.Windows.Forms.TabPage tabPageVehicles;
        private System.Windows.Forms.TabPage tabPageUsers;
        private EntitiesTreeControl entitiesTreeControlVehicles;
        private EntitiesTreeControl entitiesTreeControlUsers;
        private System.Windows.Forms.TabPage tabPageGroups;
        private EntitiesTreeControl entitiesTreeControlGroups;
    }
}
