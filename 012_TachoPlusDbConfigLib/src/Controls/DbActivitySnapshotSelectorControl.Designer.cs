namespace TachoPlus.DbConfigLib.Controls
{
    partial class DbActivitySnapshotSelectorControl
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
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox_snapshots = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_daysWithSnapshots = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(221, 13);
            this.label2.TabIndex = 37;
            this.label2.Text = DradeVik.Resources.TextResources.GetText(7346, "Tage mit bestehenden früheren Sicherungen ");
            // 
            // comboBox_snapshots
            // 
            this.comboBox_snapshots.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_snapshots.Enabled = false;
            this.comboBox_snapshots.FormattingEnabled = true;
            this.comboBox_snapshots.Location = new System.Drawing.Point(3, 65);
            this.comboBox_snapshots.Name = "comboBox_snapshots";
            this.comboBox_snapshots.Size = new System.Drawing.Size(288, 21);
            this.comboBox_snapshots.TabIndex = 7;
            this.comboBox_snapshots.SelectedIndexChanged += new System.EventHandler(this.comboBox_snapshots_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 43;
            this.label3.Text = DradeVik.Resources.TextResources.GetText(7347, "Sicherungen");
            // 
            // comboBox_daysWithSnapshots
            // 
            this.comboBox_daysWithSnapshots.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox_daysWithSnapshots.Enabled = false;
            this.comboBox_daysWithSnapshots.FormattingEnabled = true;
            this.comboBox_daysWithSnapshots.Location = new System.Drawing.Point(3, 17);
            this.comboBox_daysWithSnapshots.Name = "comboBox_daysWithSnapshots";
            this.comboBox_daysWithSnapshots.Size = new System.Drawing.Size(288, 21);
            this.comboBox_daysWithSnapshots.TabIndex = 6;
            this.comboBox_daysWithSnapshots.SelectedIndexChanged += new System.EventHandler(this.comboBox_daysWithSnapshots_SelectedIndexChanged);
            // 
            // DbActivitySnapshotSelectorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBox_snapshots);
            this.Controls.Add(this.comboBox_daysWithSnapshots);
            this.Controls.Add(this.label3);
            this.Name = "DbActivitySnapshotSelectorControl";
            this.Size = new System.Drawing.Size(294, 94);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox_snapshots;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox_daysWithSnapshots;
    }
}
