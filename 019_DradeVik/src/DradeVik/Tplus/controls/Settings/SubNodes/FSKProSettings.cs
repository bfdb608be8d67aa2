/*
 * Settings pane that stores a driver-licence check service configuration as a serialized string in
 * the database. LoadSettings acts only in fleet builds that are neither police nor personal. It
 * disables the config control when the licence, or on enterprise licences the telematic-service
 * role, is missing. SaveSettings writes only while the control is enabled and visible, so a
 * disabled pane never overwrites the stored value.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using DradeVik.Windows.Forms;
using TachoPlus.SharedControls;
using TachoPlus.Properties;
using TachoPlus.Licensing;
using TachoPlus.Telematics.Settings;

namespace DradeVik.Tplus.controls.Settings.SubNodes
{
	/// <summary>
	/// Driver licence check service settings
	/// </summary>
	public partial class FSKPROSettings : PropertyPane, ISettings
	{
		public FSKPROSettings()
		{
			InitializeComponent();
		}

		#region ISettings Members

		public void HidePaneNodes()
		{
		}

		public void LoadSettings()
		{
			if (CompilationFlags.IsFleet && (!CompilationFlags.IsPolice && !CompilationFlags.IsPersonal ))
			{
				if (!LicenceFlags.IsDriverLicenseCheckPro && !LicenceFlags.IsReseller)
				{					
					this.hieplerServiceConfigControl1.Enabled = false;
					return;
				}
				// An enterprise licence additionally needs the telematic-service role; other
				// licences skip this check.
				if (LicenceFlags.IsEnterprise && !Credential.Check(DradeVik.Tplus.Credentials.Role.TelematicService))
				{
					this.hieplerServiceConfigControl1.Enabled = false;
					return;
				}
				string sConfig;
				using (SqlConnection connection = new SqlConnectionWrapper(MainProperties.ConnectionString).Connection)
				{
					sConfig = MainProperties.GSetting.Global_HieplerService.GetHieplerSetting(connection);
				}
				SettingHiepler settings = null;
				if (!string.IsNullOrEmpty(sConfig))
				{
					// A string that fails to deserialize is ignored like an empty one, so the
					// control falls back to default settings.
					try
					{
						settings = SettingHiepler.DeserializeObject(sConfig);
					}
					catch
					{
					}
				}
				if (settings == null)
					settings = new SettingHiepler();
				this.hieplerServiceConfigControl1.Settings = settings;
			}			
		}

		public void PaneActivated()
		{
		}

		public void SaveSettings()
		{
			if (this.hieplerServiceConfigControl1.Enabled && this.hieplerServiceConfigControl1.Visible)
			{
				string sConfig = TachoPlus.Telematics.Settings.SettingHiepler.SerializeObject(this.hieplerServiceConfigControl1.Settings);
				using (SqlConnection connection = new SqlConnectionWrapper(MainProperties.ConnectionString).Connection)
				{
					MainProperties.GSetting.SetParamDB(connection, "Global_HieplerService", "netboxparam_hieplerSetting", DradeVik.GlobalSetting.STypes.String, sConfig);
					// Besides the new configuration string, the update-settings parameter is set
					// to true on the same connection.
					MainProperties.GSetting.SetParamDB(connection, "Global_HieplerService", "netboxparam_hieplerUpdateSettings", DradeVik.GlobalSetting.STypes.String, true);
				}
			}
		}

		public bool ValidateEntries()
		{
			return true;
		}

		#endregion

	}
}
