/*
 * Asks for a connection name and validates it on OK against the caller's existence check. A
 * problem is shown through an ErrorProvider beside the text box instead of closing the dialog.
 * Only a trimmed, non-empty, unused name ends it with OK; Cancel or Escape close it without
 * validation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;

namespace TachoPlus.DbConfigLib.Forms
{
	/// <summary>
	/// Asks for the name of a new database connection; OK only for a name that is not empty and
	/// not taken yet.
	/// </summary>
	public class NewDbConfigForm : Form
	{
		/// <summary>
		/// Null skips the duplicate check, leaving only the empty-name test.
		/// </summary>
		readonly Func<string, bool> _connectionExists;
		Label label_name;
		TextBox textBox_name;
		Button button_ok;
		Button button_cancel;
		ErrorProvider errorProvider;

		/// <param name="connectionExists">whether a connection of the given name exists already</param>
		public NewDbConfigForm(Func<string, bool> connectionExists)
		{
			_connectionExists = connectionExists;
			InitializeComponent();
			this.Text = TextResources.GetText(0, "Neue Datenbankverbindung");
		}

		/// <summary>
		/// The name entered, without surrounding blanks.
		/// </summary>
		public string ConnectionName {
			get { return this.textBox_name.Text.Trim(); }
		}

		void InitializeComponent()
		{
			this.label_name = new Label();
			this.textBox_name = new TextBox();
			this.button_ok = new Button();
			this.button_cancel = new Button();
			this.errorProvider = new ErrorProvider();
			this.SuspendLayout();
			//
			// label_name
			//
			this.label_name.Location = new Point(12, 9);
			this.label_name.Name = "label_name";
			this.label_name.Size = new Size(280, 16);
			this.label_name.Text = TextResources.GetText(0, "Name der Verbindung:");
			//
			// textBox_name
			//
			this.textBox_name.Location = new Point(12, 28);
			this.textBox_name.Name = "textBox_name";
			this.textBox_name.Size = new Size(260, 20);
			this.textBox_name.TabIndex = 0;
			//
			// button_ok
			//
			this.button_ok.Location = new Point(116, 60);
			this.button_ok.Name = "button_ok";
			this.button_ok.Size = new Size(75, 24);
			this.button_ok.TabIndex = 1;
			this.button_ok.Text = TextResources.GetText(0, "OK");
			this.button_ok.Click += new EventHandler(this.button_ok_Click);
			//
			// button_cancel
			//
			this.button_cancel.DialogResult = DialogResult.Cancel;
			this.button_cancel.Location = new Point(197, 60);
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.Size = new Size(75, 24);
			this.button_cancel.TabIndex = 2;
			this.button_cancel.Text = TextResources.GetText(176, "Abbrechen");
			//
			// NewDbConfigForm
			//
			this.AcceptButton = this.button_ok;
			this.CancelButton = this.button_cancel;
			this.ClientSize = new Size(300, 96);
			this.Controls.Add(this.label_name);
			this.Controls.Add(this.textBox_name);
			this.Controls.Add(this.button_ok);
			this.Controls.Add(this.button_cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewDbConfigForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		void button_ok_Click(object sender, EventArgs e)
		{
			string error = null;
			// Blanks alone, such as "   ", trim to "" and get the enter-a-name error.
			if (this.ConnectionName.Length == 0)
				error = TextResources.GetText(0, "Bitte einen Namen eingeben");
			else if (_connectionExists != null && _connectionExists(this.ConnectionName))
				error = TextResources.GetText(0, "Eine Verbindung mit diesem Namen existiert bereits");

			// An empty string clears an earlier error mark once the name is fixed.
			this.errorProvider.SetError(this.textBox_name, error ?? "");
			if (error != null)
				return;

			this.DialogResult = DialogResult.OK;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			// The ErrorProvider is created without a components container, so it is disposed here
			// explicitly.
			if (disposing)
				this.errorProvider.Dispose();
			base.Dispose(disposing);
		}
	}
}
