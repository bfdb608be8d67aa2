/*
 * Shows a small fixed dialog with a login box and OK and cancel buttons. OK with a non-blank login
 * creates a User with the trimmed login and closes the dialog with DialogResult.OK. The caller
 * reads that user through getCreatedUser once the dialog has closed, and gets null after cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Tplus.Entities.Org;

namespace DradeVik.Windows.Forms
{
	/// <summary>
	/// Asks for the login of a new user (UserManager's "Hinzufügen"); getCreatedUser gives the user
	/// once OK was pressed with a login, else null.
	/// </summary>
	public class UserCreator : Form
	{
		private readonly TextBox textBox_login = new TextBox();
		private User _createdUser;

		public UserCreator()
		{
			Label label_login = new Label();
			label_login.Text = "Login";
			label_login.Location = new Point(8, 8);
			label_login.Size = new Size(80, 20);
			textBox_login.Location = new Point(96, 8);
			textBox_login.Size = new Size(180, 20);
			Button bt_ok = new Button();
			bt_ok.Text = "OK";
			bt_ok.Location = new Point(120, 40);
			bt_ok.Click += new EventHandler(bt_ok_Click);
			Button bt_abort = new Button();
			bt_abort.Text = Resources.TextResources.GetText(176, "Abbrechen");
			bt_abort.Location = new Point(200, 40);
			// Cancel closes the dialog by its DialogResult alone; OK has none, so its click
			// handler decides.
			bt_abort.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { label_login, textBox_login, bt_ok, bt_abort });
			AcceptButton = bt_ok;
			CancelButton = bt_abort;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new Size(288, 72);
			Text = Resources.TextResources.GetText(1535, "Hinzufügen");
		}

		private void bt_ok_Click(object sender, EventArgs e)
		{
			// A login of only spaces keeps the dialog open, because DialogResult stays unset.
			if (textBox_login.Text.Trim().Length == 0)
				return;
			_createdUser = new User();
			_createdUser.Login = textBox_login.Text.Trim();
			DialogResult = DialogResult.OK;
		}

		public User getCreatedUser()
		{
			return _createdUser;
		}
	}
}
