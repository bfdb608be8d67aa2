using System.Windows.Forms;

namespace TachoPlus.Fleet
{
	/// <summary>
	/// The MDI main window of the Fleet edition ("TachoPlus-Archiv"), which hosts the start menu
	/// (FormMenu) and the views as MDI children. Its own source is not in the repository; only the
	/// members the Fleet forms call are here.
	/// </summary>
	public partial class StartupForm : Form
	{
		public StartupForm()
		{
			IsMdiContainer = true;
			Text = "TachoPlus-Archiv";
		}

		/// <summary>
		/// Opens the settings dialog over the shell; its result (the menu ends the program on Abort).
		/// </summary>
		public DialogResult ShowSettings()
		{
			return ShowSettings(this);
		}

		/// <summary>
		/// Opens the settings dialog on the current configuration, modal over the given window.
		/// </summary>
		public static DialogResult ShowSettings(Form owner)
		{
			using (SettingsForm settings = new SettingsForm())
			{
				settings.LoadConfig(DradeVik.Tplus.Settings.GetXmlSource());
				return settings.ShowDialog(owner);
			}
		}

		/// <summary>
		/// Hides an MDI view; it stays open and can be shown again by its name.
		/// </summary>
		public void HideView(Form view)
		{
			view.Hide();
		}

		/// <summary>
		/// Shows and activates the MDI view of that name.
		/// </summary>
		public void ShowMdiChild(string name)
		{
			foreach (Form child in MdiChildren)
			{
				if (child.Name == name)
				{
					child.Show();
					child.Activate();
					return;
				}
			}
		}
	}
}
