using DradeVik.GlobalSetting;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;

namespace TPlus.Wrapper.DashboardManagement
{
	/// <summary>
	/// The user's dashboard manager (the dashboards as one JSON text) in the user's settings
	/// (t_settings, section Dashboard), read and written straight in the database.
	/// </summary>
	public class DashboardManagerHandle
	{
		private const string Section = "Dashboard";
		private const string ManagerName = "DashboardManager";

		private readonly string _connectionString;
		private readonly long _ixUser;

		public DashboardManagerHandle(string connectionString, long ixUser)
		{
			_connectionString = connectionString;
			_ixUser = ixUser;
		}

		/// <summary> The stored manager, or an empty text when the user has none.</summary>
		public string GetDashboardManager()
		{
			using (var wrapper = new SqlConnectionWrapper(_connectionString))
			{
				var settings = LoadSettings(wrapper);
				return settings.GetParamDB(wrapper.Connection, Section, ManagerName, STypes.UserGlobal, "");
			}
		}

		public bool SaveManagerToGSetting(string manager)
		{
			using (var wrapper = new SqlConnectionWrapper(_connectionString))
			{
				var settings = LoadSettings(wrapper);
				return settings.SetParamDB(wrapper.Connection, Section, ManagerName, STypes.UserGlobal, manager);
			}
		}

		/// <summary> The user's settings of the section, which makes the user the one the single-row access reads and writes.</summary>
		private CommonSettings LoadSettings(SqlConnectionWrapper wrapper)
		{
			var settings = new CommonSettings();
			settings.LoadFromDatabase(wrapper.Connection, _ixUser, STypes.UserGlobal, Section);
			return settings;
		}
	}
}
