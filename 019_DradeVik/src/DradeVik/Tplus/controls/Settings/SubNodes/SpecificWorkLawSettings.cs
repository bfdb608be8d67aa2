/*
 * Edits the working-time law parameters for one named section through an embedded WorkLawParam
 * control. The section string given to the constructor is the key for both LoadParameter and
 * SaveParameter, so one class serves any section. Editing is allowed only when the current
 * credentials pass the RenderConfigurationDialog role check. Otherwise the control is disabled,
 * but it still loads and shows the values.
 */
using System.Windows.Forms;
using TachoPlus.SharedControls;
using TPlus.controls;
using DradeVik.Tplus.Credentials;
using DradeVik.Windows.Forms;

namespace DradeVik.Tplus.controls.Settings.SubNodes
{
	public class SpecificWorkLawSettings : PropertyPane, ISettings
	{
		#region Constructors

		public SpecificWorkLawSettings(string section)
		{
			this.InitializeComponent();

            this._section = section;

			// The role is checked once, at construction, so a change of rights takes effect only
			// when a new pane is built.
			this.workLawParam.Enabled = Credential.Check(Role.RenderConfigurationDialog);
		}

		#endregion

        #region Variables

        /// <summary>
        /// Fixed for the pane's lifetime; load and save must use the same section, or values would
        /// be read from one place and written to another.
        /// </summary>
        private string _section;

        #endregion

		#region Methods

		public void HidePaneNodes()
		{
			// does nothing;
		}

		public void LoadSettings()
		{
            this.workLawParam.LoadParameter(this._section);
		}

		public void PaneActivated()
		{
			// does nothing;
		}

		public void SaveSettings()
        {
            this.workLawParam.SaveParameter(this._section);
		}

		public bool ValidateEntries() 
		{
			return true;// should not be done; can save empty entries
		}

		#region Designer Code

		#region Member
		private System.ComponentModel.IContainer components;
		private GroupBox groupBox_WorkLawParam;
		private WorkLawParam workLawParam;
		#endregion

		#region Dispose

		/// <summary> Bereinigt alle verwendeten Ressourcen. </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion
		
		#region Component Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox_WorkLawParam = new System.Windows.Forms.GroupBox();
			this.workLawParam = new WorkLawParam();
			this.groupBox_WorkLawParam.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox_WorkLawParam
			// 
			this.groupBox_WorkLawParam.AutoSize = true;
			this.groupBox_WorkLawParam.Controls.Add(this.workLawParam);
			this.groupBox_WorkLawParam.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox_WorkLawParam.Location = new System.Drawing.Point(3, 3);
			this.groupBox_WorkLawParam.Name = "groupBox_WorkLawParam";
			this.groupBox_WorkLawParam.Size = new System.Drawing.Size(352, 409);
			this.groupBox_WorkLawParam.TabIndex = 0;
			this.groupBox_WorkLawParam.TabStop = false;
            // 
            // workLawParam
            // 
            this.workLawParam.AutoSize = true;
            this.workLawParam.BackColor = System.Drawing.Color.Transparent;
			this.workLawParam.Dock = System.Windows.Forms.DockStyle.Top;
			this.workLawParam.Location = new System.Drawing.Point(3, 16);
			this.workLawParam.Name = "workLawParam";
			this.workLawParam.Size = new System.Drawing.Size(346, 390);
			this.workLawParam.TabIndex = 0;
			// 
			// SpecificWorkLawSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.groupBox_WorkLawParam);
			this.MinimumSize = new System.Drawing.Size(365, 0);
			this.Name = "SpecificWorkLawSettings";
			this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
			this.Size = new System.Drawing.Size(365, 415);
			this.groupBox_WorkLawParam.ResumeLayout(false);
			this.groupBox_WorkLawParam.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion

		#endregion
	}
}
