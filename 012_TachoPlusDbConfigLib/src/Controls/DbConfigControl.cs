/*
 * A WinForms user control that edits a set of named SQL Server connection strings held in a
 * DbConfig. LoadConfig loads that config, can select a connection by name, and fills the combo
 * box. FillDbControlMSSQL splits the current connection string into the fields of the embedded
 * MssqlConfigControl. ReadCurrentConfig writes edited field values back into the current
 * connection string, and it runs before a switch or a save so that edits are kept. The edited
 * state is split between the _edited field and the child control's Edited flag, and LoadConfig
 * must succeed before any member that uses DbSettings.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data.SqlClient;
using System.Windows.Forms;
using Dradevik.Tplus.CustomConfig;
using DradeVik.Resources;

// ReSharper disable once CheckNamespace

namespace TachoPlus.DbConfigLib.Controls
{
	public class DbConfigControl : UserControl
	{
		#region private_data
		
		/// <summary>
		///  Required designer variable.
		/// </summary>
		readonly Container components;
		ComboBox _comboBox_DbChooser;
		/// <summary>
		/// Set by add, delete, import and switching connections here; edits to the fields are
		/// tracked by the child control's own Edited flag.
		/// </summary>
		bool _edited;
		Button button_addConnection;
		Button button_deleteConnection;
		GroupBox groupBox_activConf;
		MssqlConfigControl mssqlConfigControl1;
		Panel panel1;
		Panel panelDbChooser;
		#endregion
		
		public DbConfigControl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
			
			this.Text = TextResources.GetText(996, "Datenbank-Konfiguration");
		}

		public Action DatabaseConfigSaved { get; set; }

		/// <summary>
		/// True if either flag is set; the setter writes both, so assigning false also clears the
		/// child control's flag.
		/// </summary>
		public bool IsEdited {
			get {
				return this._edited || this.mssqlConfigControl1.Edited;
			}
			set {
				this._edited = value;
				this.mssqlConfigControl1.Edited = value;
			}
		}
		
		public bool AllowDbChoosing {
			get {
				return this.panelDbChooser.Visible;
			}
			set {
				this.panelDbChooser.Visible = value;
			}
		}
		
		/// <summary>
		/// Pending field edits are first merged into the current connection string. The default
		/// config is reloaded only after a save, but the flags are always cleared and
		/// DatabaseConfigSaved is always invoked, even when nothing was written.
		/// </summary>
		public void SaveConfig()
		{
			this.ReadCurrentConfig();
			
			if (this.IsEdited) {
				this.DbSettings.Save(ConfigurationSaveMode.Minimal, null);
				CustomConfig.ReloadDefaultConfig();
			}

			this.IsEdited = false;
			this.DatabaseConfigSaved?.Invoke();
		}

		public bool TestDbConfiguration(bool silent = false, bool repairIfError = true)
		{
			return this.mssqlConfigControl1.CheckDbConnection(silent, repairIfError);
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (this.components != null) {
					this.components.Dispose();
				}
			}
            
			base.Dispose(disposing);
		}
		
		void OnLoad_Form(object sender, EventArgs e)
		{
			if (this.Parent == null) {
				return;
			}
			
			// With a parent titled "Settings", the text becomes "Settings
			// [Datenbank-Konfiguration]".
			this.Text = $"{this.Parent.Text} [{this.Text}]";
		}
		
		void OnSelectedIndexChanged_comboBox_DbChooser(object sender, EventArgs e)
		{
			if (this.mssqlConfigControl1 == null)
				return;
			
			if (this._comboBox_DbChooser.SelectedIndex < 0) {
				return;
			}
			
			// FillDbChooser sets SelectedItem to the current connection, so this check makes that
			// reselection a no-op instead of a re-read.
			if (DbSettings.CurrentConnection == this._comboBox_DbChooser.SelectedItem) {
				return;
			}
			
			// Edits to the old connection go into its string before CurrentConnection changes,
			// because FillDbControlMSSQL would otherwise overwrite the fields with the new
			// connection.
			ReadCurrentConfig();
			this.DbSettings.CurrentConnection = (ConnectionStringSettings)this._comboBox_DbChooser.SelectedItem;
			FillDbControlMSSQL(this.mssqlConfigControl1);
			this.IsEdited = true;
		}

		void DbConfigControl_Paint(object sender, PaintEventArgs e)
		{
		}
		
		internal void Import(string path)
		{
			this.DbSettings.Import(path);
			FillDbChooser(this.DbSettings);
			this.IsEdited = true;
		}

		void button_addConnection_Click(object sender, EventArgs e)
		{
			ConnectionStringSettings serverSetting;

			// The dialog receives ConnectionExists, which reports whether a name is already in
			// DbSettings.Connections.
			using (var addNewDbForm = new Forms.NewDbConfigForm(ConnectionExists)) {
				addNewDbForm.StartPosition = FormStartPosition.CenterParent;

				if (addNewDbForm.ShowDialog(this) != DialogResult.OK)
					return;

				// The new entry copies the current connection string and becomes current, so
				// selecting it below hits the early return in the selection handler.
				serverSetting = AddConnection(addNewDbForm.ConnectionName);
			}

			this._comboBox_DbChooser.Items.Add(serverSetting);
			this._comboBox_DbChooser.SelectedItem = serverSetting;

			// Delete stays enabled only while more than one connection exists, so the last one
			// cannot be removed here.
			this.button_deleteConnection.Enabled = this._comboBox_DbChooser.Items.Count > 1;
		}

		void button_deleteConnection_Click(object sender, EventArgs e)
		{
			if (DeleteCurrentConnection()) {
				FillDbChooser(this.DbSettings);
			}
		}

		void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(DbConfigControl));
			this.groupBox_activConf = new System.Windows.Forms.GroupBox();
			this.mssqlConfigControl1 = new TachoPlus.DbConfigLib.Controls.MssqlConfigControl();
			this._comboBox_DbChooser = new System.Windows.Forms.ComboBox();
			this.button_deleteConnection = new System.Windows.Forms.Button();
			this.button_addConnection = new System.Windows.Forms.Button();
			this.panelDbChooser = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox_activConf.SuspendLayout();
			this.panelDbChooser.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox_activConf
			// 
			this.groupBox_activConf.Controls.Add(this.mssqlConfigControl1);
			this.groupBox_activConf.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox_activConf.Location = new System.Drawing.Point(0, 27);
			this.groupBox_activConf.Margin = new System.Windows.Forms.Padding(2);
			this.groupBox_activConf.Name = "groupBox_activConf";
			this.groupBox_activConf.Padding = new System.Windows.Forms.Padding(2);
			this.groupBox_activConf.Size = new System.Drawing.Size(284, 210);
			this.groupBox_activConf.TabIndex = 3;
			this.groupBox_activConf.TabStop = false;
			this.groupBox_activConf.Text = TextResources.GetText(1030, "Aktive Konfiguration");
			// 
			// mssqlConfigControl1
			// 
			this.mssqlConfigControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mssqlConfigControl1.Location = new System.Drawing.Point(2, 15);
			this.mssqlConfigControl1.MinimumSize = new System.Drawing.Size(264, 184);
			this.mssqlConfigControl1.Name = "mssqlConfigControl1";
			this.mssqlConfigControl1.Size = new System.Drawing.Size(280, 193);
			this.mssqlConfigControl1.TabIndex = 0;
			// 
			// _comboBox_DbChooser
			// 
			this._comboBox_DbChooser.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this._comboBox_DbChooser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboBox_DbChooser.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this._comboBox_DbChooser.Location = new System.Drawing.Point(5, 3);
			this._comboBox_DbChooser.Margin = new System.Windows.Forms.Padding(2);
			this._comboBox_DbChooser.Name = "_comboBox_DbChooser";
			this._comboBox_DbChooser.Size = new System.Drawing.Size(234, 21);
			this._comboBox_DbChooser.TabIndex = 2;
			this._comboBox_DbChooser.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged_comboBox_DbChooser);
			// 
			// button_deleteConnection
			// 
			this.button_deleteConnection.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.button_deleteConnection.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button_deleteConnection.Image = ((System.Drawing.Image)(resources.GetObject("button_deleteConnection.Image")));
			this.button_deleteConnection.Location = new System.Drawing.Point(262, 3);
			this.button_deleteConnection.Margin = new System.Windows.Forms.Padding(2);
			this.button_deleteConnection.Name = "button_deleteConnection";
			this.button_deleteConnection.Size = new System.Drawing.Size(16, 15);
			this.button_deleteConnection.TabIndex = 5;
			this.button_deleteConnection.Text = TextResources.GetText(6721, "X");
			this.button_deleteConnection.UseVisualStyleBackColor = true;
			this.button_deleteConnection.Click += new System.EventHandler(this.button_deleteConnection_Click);
			// 
			// button_addConnection
			// 
			this.button_addConnection.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.button_addConnection.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button_addConnection.Image = ((System.Drawing.Image)(resources.GetObject("button_addConnection.Image")));
			this.button_addConnection.Location = new System.Drawing.Point(242, 3);
			this.button_addConnection.Margin = new System.Windows.Forms.Padding(2);
			this.button_addConnection.Name = "button_addConnection";
			this.button_addConnection.Size = new System.Drawing.Size(16, 15);
			this.button_addConnection.TabIndex = 4;
			this.button_addConnection.Text = "+";
			this.button_addConnection.UseVisualStyleBackColor = true;
			this.button_addConnection.Click += new System.EventHandler(this.button_addConnection_Click);
			// 
			// panelDbChooser
			// 
			this.panelDbChooser.Controls.Add(this._comboBox_DbChooser);
			this.panelDbChooser.Controls.Add(this.button_addConnection);
			this.panelDbChooser.Controls.Add(this.button_deleteConnection);
			this.panelDbChooser.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelDbChooser.Location = new System.Drawing.Point(0, 0);
			this.panelDbChooser.Margin = new System.Windows.Forms.Padding(2);
			this.panelDbChooser.Name = "panelDbChooser";
			this.panelDbChooser.Size = new System.Drawing.Size(284, 27);
			this.panelDbChooser.TabIndex = 6;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox_activConf);
			this.panel1.Controls.Add(this.panelDbChooser);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(284, 237);
			this.panel1.TabIndex = 1;
			// 
			// DbConfigControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Margin = new System.Windows.Forms.Padding(2);
			this.MinimumSize = new System.Drawing.Size(192, 156);
			this.Name = "DbConfigControl";
			this.Size = new System.Drawing.Size(284, 237);
			this.groupBox_activConf.ResumeLayout(false);
			this.panelDbChooser.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public DbConfig DbSettings { get; private set; }

		public ConnectionStringSettings GetCurrentConnection() => this.DbSettings.CurrentConnection;

		public void LoadConfig(string host = null, ConfigurationUserLevel configurationUserLevel = ConfigurationUserLevel.PerUserRoamingAndLocal)
		{
			try {
				// On failure a message is shown and DbSettings keeps its earlier value; the
				// chooser is not refilled.
				this.DbSettings = CustomConfig.LoadDbConfigOrLegacy(configurationUserLevel, "Connections");
			} catch (Exception ex) {
				MessageBox.Show(ex.Message, TextResources.GetText(6616, "Fehler beim Laden der Konfigurationsdatei"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (host != null) {
				// host is looked up as a connection name; an unknown name leaves the loaded
				// current connection selected.
				var cs = this.DbSettings.Connections[host];
				if (cs != null) {
					this.DbSettings.CurrentConnection = cs;
				}
			}

			FillDbChooser(this.DbSettings);
			IsEdited = false;
		}

		private void FillDbChooser(DbConfig dbSettings)
		{
			this._comboBox_DbChooser.Items.Clear();
			this._comboBox_DbChooser.ValueMember = "Name";

			foreach (ConnectionStringSettings cs in dbSettings.Connections) {
				this._comboBox_DbChooser.Items.Add(cs);
			}

			this._comboBox_DbChooser.SelectedItem = dbSettings.CurrentConnection;
			FillDbControlMSSQL(mssqlConfigControl1);

			this.button_deleteConnection.Enabled = this._comboBox_DbChooser.Items.Count > 1;
		}

		private void FillDbControlMSSQL(MssqlConfigControl dbConfig)
		{
			dbConfig.Dock = DockStyle.Fill;

			// Requires a non-null CurrentConnection.
			SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(this.DbSettings.CurrentConnection.ConnectionString);
			
			dbConfig.DataBaseName = connectionStringBuilder.InitialCatalog;
			dbConfig.Server = connectionStringBuilder.DataSource;
			dbConfig.IntegratedSecurity = connectionStringBuilder.IntegratedSecurity;

			// With integrated security the UID and PWD fields keep whatever they held before.
			if (!connectionStringBuilder.IntegratedSecurity) {
				dbConfig.UID = connectionStringBuilder.UserID;
				dbConfig.PWD = connectionStringBuilder.Password;
			}

			dbConfig.Edited = false;
		}

		private bool ConnectionExists(string name)
		{
			return this.DbSettings.Connections[name] != null;
		}

		private ConnectionStringSettings AddConnection(string name)
		{
			this.DbSettings.AddCurrentConnection(name, this.DbSettings.CurrentConnection.ConnectionString);
			IsEdited = true;
			return this.DbSettings.CurrentConnection;
		}

		private bool DeleteCurrentConnection()
		{
			if (this.DbSettings.DeleteCurrentConnection()) {
				IsEdited = true;
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Returns false and changes nothing when no edit is pending. The builder starts from the
		/// existing string, so keywords other than catalog, server, security and credentials are
		/// kept.
		/// </summary>
		private bool ReadCurrentConfig()
		{
			if (!this.IsEdited)
				return false;
			
			SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(this.DbSettings.CurrentConnection.ConnectionString) {
				InitialCatalog = this.mssqlConfigControl1.DataBaseName,
				DataSource = this.mssqlConfigControl1.Server,
				IntegratedSecurity = this.mssqlConfigControl1.IntegratedSecurity,
			};

			if (!connectionStringBuilder.IntegratedSecurity) {
				connectionStringBuilder.UserID = this.mssqlConfigControl1.UID;
				connectionStringBuilder.Password = this.mssqlConfigControl1.PWD;
			}
			else {
				// Removing these keys keeps old credentials from staying in a string that now uses
				// integrated security.
				connectionStringBuilder.Remove("User ID");
				connectionStringBuilder.Remove("Password");
			}
			
			this.DbSettings.CurrentConnection.ConnectionString = connectionStringBuilder.ConnectionString;
			return true;
		}
	}
}
