namespace DradeVik.Tplus.controls.Settings.SubNodes
{
	partial class DatabaseSettings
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
			this.panel_DbConfigControl = new System.Windows.Forms.Panel();
			this.tableLayoutPanel_DatabaseSettings = new System.Windows.Forms.TableLayoutPanel();
			this.checkBox_parseService = new System.Windows.Forms.CheckBox();
			this.button_PropEdit = new System.Windows.Forms.Button();
			this.tableLayoutPanel_DatabaseSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// panel_DbConfigControl
			// 
			this.panel_DbConfigControl.Location = new System.Drawing.Point(3, 3);
			this.panel_DbConfigControl.Name = "panel_DbConfigControl";
			this.panel_DbConfigControl.Size = new System.Drawing.Size(346, 237);
			this.panel_DbConfigControl.TabIndex = 0;
			// 
			// tableLayoutPanel_DatabaseSettings
			// 
			this.tableLayoutPanel_DatabaseSettings.AutoSize = true;
			this.tableLayoutPanel_DatabaseSettings.ColumnCount = 1;
			this.tableLayoutPanel_DatabaseSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel_DatabaseSettings.Controls.Add(this.checkBox_parseService, 0, 1);
			this.tableLayoutPanel_DatabaseSettings.Controls.Add(this.panel_DbConfigControl, 0, 0);
			this.tableLayoutPanel_DatabaseSettings.Controls.Add(this.button_PropEdit, 0, 2);
			this.tableLayoutPanel_DatabaseSettings.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel_DatabaseSettings.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel_DatabaseSettings.Name = "tableLayoutPanel_DatabaseSettings";
			this.tableLayoutPanel_DatabaseSettings.RowCount = 3;
			this.tableLayoutPanel_DatabaseSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_DatabaseSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_DatabaseSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_DatabaseSettings.Size = new System.Drawing.Size(352, 300);
			this.tableLayoutPanel_DatabaseSettings.TabIndex = 1;
			// 
			// checkBox_parseService
			// 
			this.checkBox_parseService.AutoSize = true;
			this.checkBox_parseService.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkBox_parseService.Location = new System.Drawing.Point(3, 246);
			this.checkBox_parseService.Name = "checkBox_parseService";
			this.checkBox_parseService.Size = new System.Drawing.Size(346, 17);
			this.checkBox_parseService.TabIndex = 2;
			this.checkBox_parseService.Text = DradeVik.Resources.TextResources.GetText(1663, "DB Parserdienst serverseitig");
			this.checkBox_parseService.UseVisualStyleBackColor = true;
			// 
			// button_PropEdit
			// 
			this.button_PropEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.button_PropEdit.Location = new System.Drawing.Point(3, 269);
			this.button_PropEdit.Name = "button_PropEdit";
			this.button_PropEdit.Size = new System.Drawing.Size(346, 28);
			this.button_PropEdit.TabIndex = 3;
			this.button_PropEdit.Text = DradeVik.Resources.TextResources.GetText(2102, "Benutzerdefinierte Eigenschaften ...");
			this.button_PropEdit.UseVisualStyleBackColor = true;
			this.button_PropEdit.Click += new System.EventHandler(this.button_PropEdit_Click);
			// 
			// DatabaseSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.tableLayoutPanel_DatabaseSettings);
			this.MinimumSize = new System.Drawing.Size(365, 0);
			this.Name = "DatabaseSettings";
			this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
			this.Size = new System.Drawing.Size(365, 306);
			this.Load += new System.EventHandler( DatabaseSettings_Load );
			this.tableLayoutPanel_DatabaseSettings.ResumeLayout(false);
			this.tableLayoutPanel_DatabaseSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Panel panel_DbConfigControl;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_DatabaseSettings;
		private System.Windows.Forms.CheckBox checkBox_parseService;
		private System.Windows.Forms.Button button_PropEdit;
	}
}
