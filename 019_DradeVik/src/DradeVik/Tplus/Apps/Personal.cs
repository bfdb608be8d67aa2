/*
 * Supplies the edition's main window, its display name, licence type numbers and HTML lead-in
 * text. The window is built once, on first access, and titled with ApplicationName.
 */
using System.Windows.Forms;
using TachoPlus.Personal;
using TachoPlus.Properties;

namespace DradeVik.Tplus.Apps
{
	public class Personal : IApplication
	{
		private FormPersonal2 _mainForm;

		private void InitMainForm()
		{
			_mainForm = new FormPersonal2();
			_mainForm.Text = ApplicationName;
            if (FleetProperties.SilentMode) {
                _mainForm.Visible = false;
            }
		}

		#region IApplication Member

		public Form MainForm
		{
			get
			{
				// The form is created lazily, so every later read returns the same instance. In
				// silent mode it is hidden at creation.
				if (_mainForm == null)
				{
					InitMainForm();
				}
				return _mainForm;
			}
		}

		public string ApplicationName
		{
			get
			{
				string type = "-Driver";
                string spec = "";
				// The type part is placed last, so the name always ends in "-Driver".
				return string.Format("Tacho{0}Plus{1}",spec,type);
			}
		}

		public int[] LicenceTypes
		{
            get
            {
                return new int[] {11, 12};
            }
		}

		/// <summary>
		/// The edition's factory settings, the DefaultConfig text of its resources.
		/// </summary>
		public string DefaultSettings
		{
			get { return Properties.Resources.DefaultConfig; }
		}

		public string Html_leadIn
		{
			get { return "TachoPlus Freedriver\r\n" + "<b>HTML Seite</b>\r\n"; }
		}
        

		#endregion
	}
}
