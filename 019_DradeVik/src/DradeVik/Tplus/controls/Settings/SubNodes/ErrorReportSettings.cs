/*
 * Settings pane choosing fax-form printing or mail for error reports, stored as one UseFax flag.
 * Mail is always the opposite of fax, so only the fax state is saved.
 */
using System;
using System.Windows.Forms;
using DradeVik.Windows.Forms;
using TachoPlus.Properties;

namespace DradeVik.Tplus.controls.Settings.SubNodes
{
	/// <summary>
	/// ErrorReport Settings
	/// </summary>
	public partial class ErrorReportSettings : PropertyPane, ISettings
	{
		private bool loadingSettings;

		public ErrorReportSettings()
		{
			InitializeComponent();
		}

		#region ISettings Members

		public void HidePaneNodes()
		{
		}

		public void LoadSettings()
		{
			this.loadingSettings = true;
			try
			{
				this.radioButton_useFax.Checked = MainProperties.GSetting.PaneErrorReport.UseFax;
				// When UseFax is false, this changes mail from unchecked to checked and raises its
				// CheckedChanged handler, which is ignored while loading.
				this.radioButton_useMail.Checked = !this.radioButton_useFax.Checked;
			}
			finally
			{
				this.loadingSettings = false;
			}
		}

		public void PaneActivated()
		{
		}

		public void SaveSettings()
		{
			MainProperties.GSetting.PaneErrorReport.UseFax = this.radioButton_useFax.Checked;
		}

		public bool ValidateEntries()
		{
			return true;
		}

		#endregion

		private void radioButton_useMail_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires on both checking and unchecking, so only the switch to mail
			// shows the warning and opens the mail pane.
			if (this.radioButton_useMail.Checked && !this.loadingSettings)
			{
				MessageBox.Show(this, DradeVik.Resources.TextResources.GetText(1527, "Bitte versichern Sie Sich, alle nötigen Angaben\nim Register <Benutzer/SMTP> gemacht zu haben.\nTragen Sie diese sonst bitte jetzt nach.\nOhne die benötigten Angaben wird Ihr Standard-Mailprogramm geöffnet."), DradeVik.Resources.TextResources.GetText(678, "Senden per Mail"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				SettingsForm2.Instance.OpenMailPane();
			}
		}
	}
}
