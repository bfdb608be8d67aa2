using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;

namespace DradeVik.Windows.Forms
{
	/// <summary>
	/// The small borderless window shown while a form loads slowly (the settings dialog shows it,
	/// lets it paint and disposes it when done).
	/// </summary>
	public class WaitWindow : Form
	{
		public WaitWindow()
		{
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Text = TextResources.GetText(7854, "Bitte warten");
			Controls.Add(label);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = false;
			Size = new Size(240, 80);
		}
	}
}
