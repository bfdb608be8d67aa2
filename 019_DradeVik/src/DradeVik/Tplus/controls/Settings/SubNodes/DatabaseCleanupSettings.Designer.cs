namespace DradeVik.Tplus.controls.Settings.SubNodes
{
	partial class DatabaseCleanupSettings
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel_DBMaintenanceControl = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// panel_DBMaintenanceControl
			// 
			this.panel_DBMaintenanceControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel_DBMaintenanceControl.Location = new System.Drawing.Point(3, 3);
			this.panel_DBMaintenanceControl.Name = "panel_DBMaintenanceControl";
			this.panel_DBMaintenanceControl.Size = new System.Drawing.Size(352, 380);
			this.panel_DBMaintenanceControl.TabIndex = 0;
			// 
			// DatabaseCleanupSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.panel_DBMaintenanceControl);
			this.MinimumSize = new System.Drawing.Size(365, 0);
			this.Name = "DatabaseCleanupSettings";
			this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
			this.Size = new System.Drawing.Size(365, 386);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel panel_DBMaintenanceControl;


	}
}
