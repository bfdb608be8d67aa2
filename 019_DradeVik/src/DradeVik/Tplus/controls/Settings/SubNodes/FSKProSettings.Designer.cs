namespace DradeVik.Tplus.controls.Settings.SubNodes
{
	partial class FSKPROSettings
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
			this.hieplerServiceConfigControl1 = new TachoPlus.SharedControls.HieplerServiceConfig.HieplerServiceConfigControl();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// hieplerServiceConfigControl1
			// 
			this.hieplerServiceConfigControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.hieplerServiceConfigControl1.Location = new System.Drawing.Point(3, 3);
			this.hieplerServiceConfigControl1.Name = "hieplerServiceConfigControl1";
			this.hieplerServiceConfigControl1.Settings = null;
			this.hieplerServiceConfigControl1.Size = new System.Drawing.Size(352, 343);
			this.hieplerServiceConfigControl1.TabIndex = 0;
			// 
			// FSKPROSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.hieplerServiceConfigControl1);
			this.MinimumSize = new System.Drawing.Size(365, 0);
			this.Name = "FSKPROSettings";
			this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
			this.Size = new System.Drawing.Size(365, 349);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private TachoPlus.SharedControls.HieplerServiceConfig.HieplerServiceConfigControl hieplerServiceConfigControl1;
	}
}
