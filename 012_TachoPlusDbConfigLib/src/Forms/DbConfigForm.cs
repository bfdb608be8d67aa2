/*
 * Window that edits the database connection configuration and can also show a maintenance panel
 * beside it. The constructor builds the controls, then passes the host, the configuration level
 * and the save callback to dbConfigControl1. The import, test and save buttons and the Save method
 * all hand their work to that control.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;
using TachoPlus.DbConfigLib.Controls;

namespace TachoPlus.DbConfigLib.Forms
{
	/// <summary>
	/// The window of the DbConfig program: the connection editor (DbConfigControl) with import,
	/// test and save, and beside it the maintenance panel (DbMaintenanceSelectControl).
	/// </summary>
	public class DbConfigForm : Form
	{
		DbConfigControl dbConfigControl1;
		DbMaintenanceSelectControl dbMaintenanceSelectControl1;
		GroupBox groupBox_maintenance;
		FlowLayoutPanel panel_buttons;
		Button button_import;
		Button button_test;
		Button button_save;
		Button button_close;

		/// <param name="host">name of the connection to preselect; null keeps the configured one</param>
		/// <param name="currentUser">edit the current user's configuration; false for the one of all users</param>
		/// <param name="showMaintenance">show the maintenance panel</param>
		/// <param name="databaseConfigSaved">called after each save</param>
		public DbConfigForm(string host, bool currentUser, bool showMaintenance, Action databaseConfigSaved)
		{
			// Must run first, because the following lines set properties on the controls it
			// creates.
			InitializeComponent();
			this.Text = TextResources.GetText(996, "Datenbank-Konfiguration");
			this.groupBox_maintenance.Visible = showMaintenance;
			// Choosing between several connections starts off; ShowAllConfiguration can turn it on
			// after construction.
			this.dbConfigControl1.AllowDbChoosing = false;
			this.dbConfigControl1.DatabaseConfigSaved = databaseConfigSaved;
			// For example, currentUser true loads the per-user roaming and local configuration,
			// and false loads the machine-wide one.
			this.dbConfigControl1.LoadConfig(host, currentUser ? ConfigurationUserLevel.PerUserRoamingAndLocal : ConfigurationUserLevel.None);
		}

		/// <summary>
		/// Lets several connections be chosen, added and deleted.
		/// </summary>
		public bool ShowAllConfiguration {
			get { return this.dbConfigControl1.AllowDbChoosing; }
			set { this.dbConfigControl1.AllowDbChoosing = value; }
		}

		/// <summary>
		/// Shows the maintenance panel's buttons for specific fixes.
		/// </summary>
		public bool SupporterMode {
			get { return this.dbMaintenanceSelectControl1.EnableSupporterMode; }
			set { this.dbMaintenanceSelectControl1.EnableSupporterMode = value; }
		}

		/// <summary>
		/// Writes the edited connection configuration.
		/// </summary>
		public void Save()
		{
			this.dbConfigControl1.SaveConfig();
		}

		/// <summary>
		/// With RightToLeft flow, Close is added first and sits at the right edge, followed
		/// leftward by Save, Test and Import.
		/// </summary>
		void InitializeComponent()
		{
			this.dbConfigControl1 = new DbConfigControl();
			this.groupBox_maintenance = new GroupBox();
			this.dbMaintenanceSelectControl1 = new DbMaintenanceSelectControl();
			this.panel_buttons = new FlowLayoutPanel();
			this.button_import = new Button();
			this.button_test = new Button();
			this.button_save = new Button();
			this.button_close = new Button();
			this.groupBox_maintenance.SuspendLayout();
			this.panel_buttons.SuspendLayout();
			this.SuspendLayout();
			//
			// dbConfigControl1
			//
			this.dbConfigControl1.Dock = DockStyle.Fill;
			this.dbConfigControl1.Name = "dbConfigControl1";
			this.dbConfigControl1.TabIndex = 0;
			//
			// groupBox_maintenance
			//
			this.groupBox_maintenance.Controls.Add(this.dbMaintenanceSelectControl1);
			this.groupBox_maintenance.Dock = DockStyle.Right;
			this.groupBox_maintenance.Name = "groupBox_maintenance";
			this.groupBox_maintenance.Width = 240;
			this.groupBox_maintenance.TabIndex = 1;
			this.groupBox_maintenance.Text = TextResources.GetText(0, "Wartung");
			//
			// dbMaintenanceSelectControl1
			//
			this.dbMaintenanceSelectControl1.Dock = DockStyle.Fill;
			this.dbMaintenanceSelectControl1.Name = "dbMaintenanceSelectControl1";
			//
			// panel_buttons
			//
			this.panel_buttons.Controls.Add(this.button_close);
			this.panel_buttons.Controls.Add(this.button_save);
			this.panel_buttons.Controls.Add(this.button_test);
			this.panel_buttons.Controls.Add(this.button_import);
			this.panel_buttons.Dock = DockStyle.Bottom;
			this.panel_buttons.FlowDirection = FlowDirection.RightToLeft;
			this.panel_buttons.Height = 34;
			this.panel_buttons.Name = "panel_buttons";
			this.panel_buttons.TabIndex = 2;
			//
			// button_import
			//
			this.button_import.Name = "button_import";
			this.button_import.Size = new Size(90, 24);
			this.button_import.Text = TextResources.GetText(0, "Importieren ..");
			this.button_import.Click += new EventHandler(this.button_import_Click);
			//
			// button_test
			//
			this.button_test.Name = "button_test";
			this.button_test.Size = new Size(90, 24);
			this.button_test.Text = TextResources.GetText(0, "Testen");
			this.button_test.Click += new EventHandler(this.button_test_Click);
			//
			// button_save
			//
			this.button_save.Name = "button_save";
			this.button_save.Size = new Size(90, 24);
			this.button_save.Text = TextResources.GetText(0, "Speichern");
			this.button_save.Click += new EventHandler(this.button_save_Click);
			//
			// button_close
			//
			this.button_close.DialogResult = DialogResult.Cancel;
			this.button_close.Name = "button_close";
			this.button_close.Size = new Size(90, 24);
			this.button_close.Text = TextResources.GetText(525, "Schliessen");
			this.button_close.Click += new EventHandler(this.button_close_Click);
			//
			// DbConfigForm
			//
			this.CancelButton = this.button_close;
			this.ClientSize = new Size(560, 440);
			this.Controls.Add(this.dbConfigControl1);
			this.Controls.Add(this.groupBox_maintenance);
			this.Controls.Add(this.panel_buttons);
			this.MinimumSize = new Size(420, 320);
			this.Name = "DbConfigForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.groupBox_maintenance.ResumeLayout(false);
			this.panel_buttons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		void button_import_Click(object sender, EventArgs e)
		{
			using (var dialog = new OpenFileDialog()) {
				dialog.Title = TextResources.GetText(0, "Datenbank-Konfiguration importieren");
				dialog.Filter = "DAL.config, *.config|*.config";
				dialog.CheckFileExists = true;
				// The file is imported only when the user confirms with OK.
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					this.dbConfigControl1.Import(dialog.FileName);
				}
			}
		}

		void button_test_Click(object sender, EventArgs e)
		{
			// Only success is reported here; a failed test shows no message from this handler.
			if (this.dbConfigControl1.TestDbConfiguration()) {
				MessageBox.Show(this, TextResources.GetText(0, "Die Verbindung zur Datenbank ist in Ordnung."), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		void button_save_Click(object sender, EventArgs e)
		{
			Save();
		}

		void button_close_Click(object sender, EventArgs e)
		{
			// Also closes a modeless window, where the button's DialogResult alone would not close
			// it.
			Close();
		}
	}
}
