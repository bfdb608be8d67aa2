/*
 * Settings pane whose interface methods do nothing and whose validation always succeeds, so it
 * only shows an empty docked panel and never reads or writes any setting.
 */
using System.Windows.Forms;
using DradeVik.Windows.Forms;

namespace DradeVik.Tplus.controls.Settings.SubNodes
{
	/// <summary>
	/// Database Settings
	/// </summary>
	public partial class DatabaseCleanupSettings : PropertyPane, ISettings
	{
		public DatabaseCleanupSettings()
		{
			InitializeComponent();
		}

		#region ISettings Members

		public void HidePaneNodes()
		{
		}

		public void LoadSettings()
		{
		}

		public void PaneActivated()
		{
		}

		public void SaveSettings()
		{
		}

		public bool ValidateEntries()
		{
			return true;
		}

		#endregion
	}
}
