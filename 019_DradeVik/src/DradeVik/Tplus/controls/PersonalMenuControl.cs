/*
 * The menu panel the main window lays over its drawing area (pn_Rahmen): FormPersonal2 creates
 * it in its constructor with the frame's location and size, anchors it on all four sides and
 * hides it again; the data-standard build raises it to the front. Its exit button asks the
 * owner to close through OnClickExit.
 */
using System;
using System.Windows.Forms;
using DradeVik.Resources;

namespace DradeVik.Tplus.controls
{
	public class PersonalMenuControl : UserControl
	{
		public delegate void OnClickHandler();

		/// <summary>
		/// Raised when the exit button is clicked; the owner closes its window.
		/// </summary>
		public event OnClickHandler OnClickExit;

		private readonly Button _buttonExit;

		public PersonalMenuControl()
		{
			_buttonExit = new Button();
			_buttonExit.Name = "button_exit";
			_buttonExit.Text = TextResources.GetText(770, "Beenden");
			_buttonExit.Dock = DockStyle.Bottom;
			_buttonExit.Click += new EventHandler(button_exit_Click);
			this.Controls.Add(_buttonExit);
		}

		private void button_exit_Click(object sender, EventArgs e)
		{
			if (OnClickExit != null)
				OnClickExit();
		}
	}
}
