/*
 * A Windows Forms editor for one SQL Server login. Its properties read and write the text boxes
 * and the check box directly, and any change to them, whether by the user or by a property setter,
 * sets Edited. GetConnectionStringBuilder turns the fields into a connection, dropping user and
 * password when Windows login is checked. CheckDbConnection runs DbRepair on that connection under
 * a wait cursor.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;

namespace TachoPlus.DbConfigLib.Controls
{
	/// <summary>
	/// Editor of one SQL Server connection: server, database and login (SQL login or Windows
	/// login). DbConfigControl fills it from the chosen connection and reads it back.
	/// </summary>
	public class MssqlConfigControl : UserControl
	{
		Label label_server;
		TextBox textBox_server;
		Label label_database;
		TextBox textBox_database;
		CheckBox checkBox_integratedSecurity;
		Label label_uid;
		TextBox textBox_uid;
		Label label_pwd;
		TextBox textBox_pwd;

		public MssqlConfigControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Set by every change the user makes in the fields; the owner resets it after filling or
		/// saving.
		/// </summary>
		public bool Edited { get; set; }

		/// <summary>
		/// Setting these from code also raises TextChanged or CheckedChanged, so filling the
		/// control sets Edited as well; the owner has to reset it afterwards.
		/// </summary>
		public string Server {
			get { return this.textBox_server.Text; }
			set { this.textBox_server.Text = value; }
		}

		public string DataBaseName {
			get { return this.textBox_database.Text; }
			set { this.textBox_database.Text = value; }
		}

		public bool IntegratedSecurity {
			get { return this.checkBox_integratedSecurity.Checked; }
			set { this.checkBox_integratedSecurity.Checked = value; }
		}

		public string UID {
			get { return this.textBox_uid.Text; }
			set { this.textBox_uid.Text = value; }
		}

		public string PWD {
			get { return this.textBox_pwd.Text; }
			set { this.textBox_pwd.Text = value; }
		}

		/// <summary>
		/// The connection as it stands in the fields.
		/// </summary>
		public SqlConnectionStringBuilder GetConnectionStringBuilder()
		{
			// An empty user name also yields Windows login, because BuildConnectionString falls
			// back to integrated security whenever the user id is null or empty.
			return DbAccessHelper.BuildConnectionString(this.Server, this.DataBaseName, this.IntegratedSecurity ? null : this.UID, this.IntegratedSecurity ? null : this.PWD);
		}

		/// <summary>
		/// Checks the connection in the fields and the database behind it (DbRepair.Check); with
		/// repairIfError the repairs are offered. Unless silent, problems are shown to the user.
		/// True when the database can be used.
		/// </summary>
		public bool CheckDbConnection(bool silent, bool repairIfError)
		{
			Tuple<string, int?> dbUserInfo;
			// The finally block restores the default cursor even when the check throws.
			Cursor = Cursors.WaitCursor;
			try {
				var status = new DbRepair(GetConnectionStringBuilder()).Check(out dbUserInfo, false, !silent, repairIfError);
				// Statuses at or above DbStatus.OK count as a usable database.
				return status >= DbStatus.OK;
			}
			finally {
				Cursor = Cursors.Default;
			}
		}

		void InitializeComponent()
		{
			this.label_server = new Label();
			this.textBox_server = new TextBox();
			this.label_database = new Label();
			this.textBox_database = new TextBox();
			this.checkBox_integratedSecurity = new CheckBox();
			this.label_uid = new Label();
			this.textBox_uid = new TextBox();
			this.label_pwd = new Label();
			this.textBox_pwd = new TextBox();
			this.SuspendLayout();
			//
			// label_server
			//
			this.label_server.Location = new Point(3, 6);
			this.label_server.Name = "label_server";
			this.label_server.Size = new Size(250, 16);
			this.label_server.Text = TextResources.GetText(0, "Server (z.B. (local)\\TPLUS):");
			//
			// textBox_server
			//
			this.textBox_server.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBox_server.Location = new Point(6, 24);
			this.textBox_server.Name = "textBox_server";
			this.textBox_server.Size = new Size(252, 20);
			this.textBox_server.TabIndex = 0;
			this.textBox_server.TextChanged += new EventHandler(this.OnFieldChanged);
			//
			// label_database
			//
			this.label_database.Location = new Point(3, 50);
			this.label_database.Name = "label_database";
			this.label_database.Size = new Size(250, 16);
			this.label_database.Text = TextResources.GetText(0, "Datenbank:");
			//
			// textBox_database
			//
			this.textBox_database.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBox_database.Location = new Point(6, 68);
			this.textBox_database.Name = "textBox_database";
			this.textBox_database.Size = new Size(252, 20);
			this.textBox_database.TabIndex = 1;
			this.textBox_database.TextChanged += new EventHandler(this.OnFieldChanged);
			//
			// checkBox_integratedSecurity
			//
			this.checkBox_integratedSecurity.Location = new Point(6, 96);
			this.checkBox_integratedSecurity.Name = "checkBox_integratedSecurity";
			this.checkBox_integratedSecurity.Size = new Size(252, 20);
			this.checkBox_integratedSecurity.TabIndex = 2;
			this.checkBox_integratedSecurity.Text = TextResources.GetText(0, "Windows-Authentifizierung");
			this.checkBox_integratedSecurity.CheckedChanged += new EventHandler(this.OnIntegratedSecurityChanged);
			//
			// label_uid
			//
			this.label_uid.Location = new Point(3, 126);
			this.label_uid.Name = "label_uid";
			this.label_uid.Size = new Size(80, 16);
			this.label_uid.Text = TextResources.GetText(0, "Benutzer:");
			//
			// textBox_uid
			//
			this.textBox_uid.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBox_uid.Location = new Point(86, 123);
			this.textBox_uid.Name = "textBox_uid";
			this.textBox_uid.Size = new Size(172, 20);
			this.textBox_uid.TabIndex = 3;
			this.textBox_uid.TextChanged += new EventHandler(this.OnFieldChanged);
			//
			// label_pwd
			//
			this.label_pwd.Location = new Point(3, 152);
			this.label_pwd.Name = "label_pwd";
			this.label_pwd.Size = new Size(80, 16);
			this.label_pwd.Text = TextResources.GetText(0, "Passwort:");
			//
			// textBox_pwd
			//
			this.textBox_pwd.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBox_pwd.Location = new Point(86, 149);
			this.textBox_pwd.Name = "textBox_pwd";
			this.textBox_pwd.Size = new Size(172, 20);
			this.textBox_pwd.TabIndex = 4;
			this.textBox_pwd.UseSystemPasswordChar = true;
			this.textBox_pwd.TextChanged += new EventHandler(this.OnFieldChanged);
			//
			// MssqlConfigControl
			//
			this.Controls.Add(this.label_server);
			this.Controls.Add(this.textBox_server);
			this.Controls.Add(this.label_database);
			this.Controls.Add(this.textBox_database);
			this.Controls.Add(this.checkBox_integratedSecurity);
			this.Controls.Add(this.label_uid);
			this.Controls.Add(this.textBox_uid);
			this.Controls.Add(this.label_pwd);
			this.Controls.Add(this.textBox_pwd);
			this.MinimumSize = new Size(264, 184);
			this.Name = "MssqlConfigControl";
			this.Size = new Size(264, 184);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		void OnFieldChanged(object sender, EventArgs e)
		{
			this.Edited = true;
		}

		/// <summary>
		/// CheckedChanged fires only on a real change, so a new control with the box unchecked
		/// keeps both fields enabled without this handler ever running.
		/// </summary>
		void OnIntegratedSecurityChanged(object sender, EventArgs e)
		{
			// The Windows login needs no user name or password.
			this.textBox_uid.Enabled = this.textBox_pwd.Enabled = !this.checkBox_integratedSecurity.Checked;
			this.Edited = true;
		}
	}
}
