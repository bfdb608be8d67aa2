/*
 * Wraps a single MailSettings control and hands saving to it; this pane has no mail fields of its
 * own.
 */
using System.Windows.Forms;
using DradeVik.Windows.Forms;

namespace DradeVik.Tplus.controls.Settings.SubNodes
{
	public class SMTPSettings : PropertyPane, ISettings
	{
		#region Constructors

		public SMTPSettings()
		{
			this.InitializeComponent();
		}

		#endregion

		#region Methods

		public void HidePaneNodes()
		{
			// does nothing;
		}

		public void LoadSettings()
		{
			// does nothing;
		}

		public void PaneActivated()
		{
			// does nothing;
		}

		public void SaveSettings()
		{
			// All mail values live in the MailSettings control, so saving is delegated entirely to
			// it.
			this.mailSettings.Save();
		}

		public bool ValidateEntries()
		{
			// Always passes, so this pane adds no check on what is entered in MailSettings.
			return true;
		}

		#region Designer Code

		#region Member

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Created through the global namespace in InitializeComponent and docked at the top of the
		/// pane.
		/// </summary>
		private MailSettings mailSettings;
		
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
			this.mailSettings = new global::MailSettings();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// mailSettings
			// 
			this.mailSettings.Dock = System.Windows.Forms.DockStyle.Top;
			this.mailSettings.Location = new System.Drawing.Point(3, 3);
			this.mailSettings.Name = "mailSettings";
			this.mailSettings.Size = new System.Drawing.Size(352, 434);
			this.mailSettings.TabIndex = 0;
			// 
			// SMTPSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.mailSettings);
			this.MinimumSize = new System.Drawing.Size(365, 0);
			this.Name = "SMTPSettings";
			this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
			this.Size = new System.Drawing.Size(365, 440);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		#endregion

		#endregion
	}
}
