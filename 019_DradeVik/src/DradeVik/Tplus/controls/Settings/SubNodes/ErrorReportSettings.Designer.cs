namespace DradeVik.Tplus.controls.Settings.SubNodes
{
	partial class ErrorReportSettings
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
			this.groupBox_ErrorReportSettings = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel_ErrorReportSettings = new System.Windows.Forms.TableLayoutPanel();
			this.radioButton_useFax = new System.Windows.Forms.RadioButton();
			this.radioButton_useMail = new System.Windows.Forms.RadioButton();
			this.groupBox_ErrorReportSettings.SuspendLayout();
			this.tableLayoutPanel_ErrorReportSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox_ErrorReportSettings
			// 
			this.groupBox_ErrorReportSettings.AutoSize = true;
			this.groupBox_ErrorReportSettings.Controls.Add(this.tableLayoutPanel_ErrorReportSettings);
			this.groupBox_ErrorReportSettings.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox_ErrorReportSettings.Location = new System.Drawing.Point(3, 3);
			this.groupBox_ErrorReportSettings.Name = "groupBox_ErrorReportSettings";
			this.groupBox_ErrorReportSettings.Size = new System.Drawing.Size(352, 65);
			this.groupBox_ErrorReportSettings.TabIndex = 0;
			this.groupBox_ErrorReportSettings.TabStop = false;
			// 
			// tableLayoutPanel_ErrorReportSettings
			// 
			this.tableLayoutPanel_ErrorReportSettings.AutoSize = true;
			this.tableLayoutPanel_ErrorReportSettings.ColumnCount = 1;
			this.tableLayoutPanel_ErrorReportSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel_ErrorReportSettings.Controls.Add(this.radioButton_useFax, 0, 0);
			this.tableLayoutPanel_ErrorReportSettings.Controls.Add(this.radioButton_useMail, 0, 1);
			this.tableLayoutPanel_ErrorReportSettings.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel_ErrorReportSettings.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel_ErrorReportSettings.Name = "tableLayoutPanel_ErrorReportSettings";
			this.tableLayoutPanel_ErrorReportSettings.RowCount = 2;
			this.tableLayoutPanel_ErrorReportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_ErrorReportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_ErrorReportSettings.Size = new System.Drawing.Size(346, 46);
			this.tableLayoutPanel_ErrorReportSettings.TabIndex = 0;
			// 
			// radioButton_useFax
			// 
			this.radioButton_useFax.AutoSize = true;
			this.radioButton_useFax.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radioButton_useFax.Location = new System.Drawing.Point(3, 3);
			this.radioButton_useFax.Name = "radioButton_useFax";
			this.radioButton_useFax.Size = new System.Drawing.Size(340, 17);
			this.radioButton_useFax.TabIndex = 0;
			this.radioButton_useFax.TabStop = true;
			this.radioButton_useFax.Text = DradeVik.Resources.TextResources.GetText(564, "Fehlerbericht auf Fax-Formular drucken");
			this.radioButton_useFax.UseVisualStyleBackColor = true;
			// 
			// radioButton_useMail
			// 
			this.radioButton_useMail.AutoSize = true;
			this.radioButton_useMail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.radioButton_useMail.Location = new System.Drawing.Point(3, 26);
			this.radioButton_useMail.Name = "radioButton_useMail";
			this.radioButton_useMail.Size = new System.Drawing.Size(340, 17);
			this.radioButton_useMail.TabIndex = 1;
			this.radioButton_useMail.TabStop = true;
			this.radioButton_useMail.Text = DradeVik.Resources.TextResources.GetText(563, "Fehlerbericht per Mail senden");
			this.radioButton_useMail.UseVisualStyleBackColor = true;
			this.radioButton_useMail.CheckedChanged += new System.EventHandler(this.radioButton_useMail_CheckedChanged);
			// 
			// ErrorReportSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.groupBox_ErrorReportSettings);
			this.MinimumSize = new System.Drawing.Size(365, 0);
			this.Name = "ErrorReportSettings";
			this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
			this.Size = new System.Drawing.Size(365, 71);
			this.groupBox_ErrorReportSettings.ResumeLayout(false);
			this.groupBox_ErrorReportSettings.PerformLayout();
			this.tableLayoutPanel_ErrorReportSettings.ResumeLayout(false);
			this.tableLayoutPanel_ErrorReportSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox_ErrorReportSettings;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_ErrorReportSettings;
		private System.Windows.Forms.RadioButton radioButton_useFax;
		private System.Windows.Forms.RadioButton radioButton_useMail;
	}
}
