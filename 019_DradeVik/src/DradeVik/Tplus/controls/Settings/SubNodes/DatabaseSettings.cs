/*
 * Settings pane that binds one checkbox to the global ParseService flag of the database pane and
 * shows a properties-edit button only to permitted users. LoadSettings fills the box from the
 * stored value and SaveSettings writes it back.
 */
using System;
using System.Windows.Forms;
using DradeVik.Windows.Forms;
using TachoPlus.Properties;
using TachoPlus.SharedControls;
using TachoPlus.Licensing;

namespace DradeVik.Tplus.controls.Settings.SubNodes
{
	/// <summary>
	/// Database Settings
	/// </summary>
	public partial class DatabaseSettings : PropertyPane, ISettings
	{
		public DatabaseSettings()
		{
			InitializeComponent();
		}

		#region ISettings Members

		public void HidePaneNodes()
		{
		}

		public void LoadSettings()
		{
			this.checkBox_parseService.Checked = MainProperties.GSetting.PaneDB.ParseService;
		}

		public void PaneActivated()
		{
		}

		public void SaveSettings()
		{
			MainProperties.GSetting.PaneDB.ParseService = this.checkBox_parseService.Checked;
		}

		public bool ValidateEntries()
		{
			return true;
		}

		#endregion

		private void button_PropEdit_Click(object sender, EventArgs e)
		{
		}

		private void DatabaseSettings_Load( object sender, EventArgs e )
		{
			// The button is visible only when the user holds the database-properties read role and
			// the licence is enterprise or police-control; if either condition fails, it stays
			// hidden.
			this.button_PropEdit.Visible = Credential.Check( DradeVik.Tplus.Credentials.Role.DatabasePropertiesRead ) 
				&& (LicenceFlags.IsEnterprise || LicenceFlags.IsPoliceControl);
		}
	
	}
}
