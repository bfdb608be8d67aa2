namespace TachoPlus.SharedControls.MasterDataExtendedSearch {
    partial class SearchControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchControl));
            this.groupBox_SearchGroup = new System.Windows.Forms.GroupBox();
            this.panel = new System.Windows.Forms.Panel();
            this.button_DeleteSearchGroup = new System.Windows.Forms.Button();
            this.button_AddCondition = new System.Windows.Forms.Button();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox_SearchGroup.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_SearchGroup
            // 
            this.groupBox_SearchGroup.AutoSize = true;
            this.groupBox_SearchGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox_SearchGroup.BackColor = System.Drawing.Color.Transparent;
            this.groupBox_SearchGroup.Controls.Add(this.panel);
            this.groupBox_SearchGroup.Controls.Add(this.flowLayoutPanel);
            this.groupBox_SearchGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_SearchGroup.Location = new System.Drawing.Point(0, 0);
            this.groupBox_SearchGroup.MaximumSize = new System.Drawing.Size(735, 9999);
            this.groupBox_SearchGroup.Name = "groupBox_SearchGroup";
            this.groupBox_SearchGroup.Padding = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.groupBox_SearchGroup.Size = new System.Drawing.Size(730, 60);
            this.groupBox_SearchGroup.TabIndex = 0;
            this.groupBox_SearchGroup.TabStop = false;
            this.groupBox_SearchGroup.Text = DradeVik.Resources.TextResources.GetText(8348, "Suchgruppe");
            // 
            // panel
            // 
            this.panel.Controls.Add(this.button_DeleteSearchGroup);
            this.panel.Controls.Add(this.button_AddCondition);
            this.panel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel.Location = new System.Drawing.Point(3, 28);
            this.panel.MaximumSize = new System.Drawing.Size(724, 26);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(724, 26);
            this.panel.TabIndex = 2;
            // 
            // button_DeleteSearchGroup
            // 
            this.button_DeleteSearchGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.button_DeleteSearchGroup.Image = ((System.Drawing.Image)(resources.GetObject("button_DeleteSearchGroup.Image")));
            this.button_DeleteSearchGroup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_DeleteSearchGroup.Location = new System.Drawing.Point(3, 0);
            this.button_DeleteSearchGroup.MaximumSize = new System.Drawing.Size(180, 26);
            this.button_DeleteSearchGroup.Name = "button_DeleteSearchGroup";
            this.button_DeleteSearchGroup.Size = new System.Drawing.Size(180, 26);
            this.button_DeleteSearchGroup.TabIndex = 1;
            this.button_DeleteSearchGroup.Text = DradeVik.Resources.TextResources.GetText(8349, "Suchgruppe löschen");
            this.button_DeleteSearchGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_DeleteSearchGroup.UseVisualStyleBackColor = true;
            // 
            // button_AddCondition
            // 
            this.button_AddCondition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button_AddCondition.Image = ((System.Drawing.Image)(resources.GetObject("button_AddCondition.Image")));
            this.button_AddCondition.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_AddCondition.Location = new System.Drawing.Point(544, 0);
            this.button_AddCondition.MaximumSize = new System.Drawing.Size(180, 26);
            this.button_AddCondition.Name = "button_AddCondition";
            this.button_AddCondition.Size = new System.Drawing.Size(180, 26);
            this.button_AddCondition.TabIndex = 0;
            this.button_AddCondition.Text = DradeVik.Resources.TextResources.GetText(8350, "Bedingung hinzufügen");
            this.button_AddCondition.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_AddCondition.UseVisualStyleBackColor = true;
            this.button_AddCondition.Click += new System.EventHandler(this.button_AddCondition_Click);
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel.AutoSize = true;
            this.flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel.Location = new System.Drawing.Point(6, 19);
            this.flowLayoutPanel.MaximumSize = new System.Drawing.Size(735, 0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(0, 0);
            this.flowLayoutPanel.TabIndex = 1;
            // 
            // SearchControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.groupBox_SearchGroup);
            this.MinimumSize = new System.Drawing.Size(730, 60);
            this.Name = "SearchControl";
            this.Size = new System.Drawing.Size(730, 60);
            this.groupBox_SearchGroup.ResumeLayout(false);
            this.groupBox_SearchGroup.PerformLayout();
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.GroupBox groupBox_SearchGroup;
        private System.Windows.Forms.Button button_AddCondition;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
        private System.Windows.Forms.Panel panel;
        public System.Windows.Forms.Button button_DeleteSearchGroup;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
