/*
 * Shows and stores the optional proxy configuration kept in MainProperties.GSetting.PaneProxy: an
 * active flag, a host, a user name and a password. LoadSettings copies the stored values into the
 * controls, decrypting the password with the pane's CryptIO instance. SaveSettings writes the
 * values back, encrypting the password with the same instance. The active checkbox enables the
 * group holding the host, user and password fields, both on load and whenever the user toggles it.
 */
using System;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Windows.Forms;
using TachoPlus.Properties;

namespace DradeVik.Tplus.controls.Settings.SubNodes
{
	public class ProxySettings : PropertyPane, ISettings
	{
		#region Constructors

		public ProxySettings()
		{
			this.InitializeComponent();
		}

		#endregion

		#region Variables

		/// <summary>
		/// Both LoadSettings and SaveSettings use this one instance, so a password stored by
		/// SaveSettings is read back by LoadSettings through the same key.
		/// </summary>
		private readonly CryptIO _crypter = new CryptIO("<crypt-key>");

		#endregion

		#region Methods

		public void HidePaneNodes()
		{
			// does nothing;
		}

		public void LoadSettings()
		{
			this.checkBox_proxyActive.Checked = MainProperties.GSetting.PaneProxy.IsActive;
			this.textBox_proxyHost.Text = MainProperties.GSetting.PaneProxy.Host;
			this.textBox_proxyUser.Text = MainProperties.GSetting.PaneProxy.Username;
			// A stored value that cannot be decrypted shows as an empty password box instead of
			// stopping the load.
			try
			{
				this.textBox_proxyPassword.Text = this._crypter.decryptString(MainProperties.GSetting.PaneProxy.Password);
			}
			catch
			{
				this.textBox_proxyPassword.Text = "";
			}
			// Setting Checked to the value it already has raises no CheckedChanged, so the group's
			// enabled state is synced here explicitly.
			this.groupBox_ProxySettings2.Enabled = this.checkBox_proxyActive.Checked;
		}

		public void PaneActivated()
		{
			// does nothing;
		}

		public void SaveSettings()
		{
			MainProperties.GSetting.PaneProxy.IsActive = this.checkBox_proxyActive.Checked;
			// When the proxy is switched off, only the flag is written and the stored host, user
			// and password stay as they were, so they reappear on the next load.
			if (this.checkBox_proxyActive.Checked)
			{
				MainProperties.GSetting.PaneProxy.Host = this.textBox_proxyHost.Text;
				MainProperties.GSetting.PaneProxy.Username = this.textBox_proxyUser.Text;
				try
				{
					MainProperties.GSetting.PaneProxy.Password = this._crypter.encryptString(this.textBox_proxyPassword.Text);
				}
				catch
				{
					this.textBox_proxyPassword.Text = "";
				}
			}
		}

		public bool ValidateEntries() 
		{
			return true;// should not be done; can save empty entries
		}

		#region Eventhandler

		/// <summary>
		/// Keeps the host, user and password fields editable only while the proxy is marked active.
		/// </summary>
		private void checkBox_proxyActive_CheckedChanged(object sender, EventArgs e)
		{
			this.groupBox_ProxySettings2.Enabled = this.checkBox_proxyActive.Checked;
		}

		#region Designer Code

		#region Member
		private System.ComponentModel.IContainer components;

		private GroupBox groupBox_ProxySettings;
		private TableLayoutPanel tableLayoutPanel_ProxySettings;
		private CheckBox checkBox_proxyActive;
		private GroupBox groupBox_ProxySettings2;
		private TableLayoutPanel tableLayoutPanel_ProxySettings2;
		private Label label_proxyHost;
		private Label label_proxyUser;
		private Label label_proxyPasswort;
		private TextBox textBox_proxyHost;
		private TextBox textBox_proxyUser;
		private TextBox textBox_proxyPassword;
		#endregion
		#region Dispose
		/// <summary> Bereinigt alle verwendeten Ressourcen. </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox_ProxySettings = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel_ProxySettings = new System.Windows.Forms.TableLayoutPanel();
			this.checkBox_proxyActive = new System.Windows.Forms.CheckBox();
			this.groupBox_ProxySettings2 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel_ProxySettings2 = new System.Windows.Forms.TableLayoutPanel();
			this.label_proxyHost = new System.Windows.Forms.Label();
			this.label_proxyUser = new System.Windows.Forms.Label();
			this.label_proxyPasswort = new System.Windows.Forms.Label();
			this.textBox_proxyHost = new System.Windows.Forms.TextBox();
			this.textBox_proxyUser = new System.Windows.Forms.TextBox();
			this.textBox_proxyPassword = new System.Windows.Forms.TextBox();
			this.groupBox_ProxySettings.SuspendLayout();
			this.tableLayoutPanel_ProxySettings.SuspendLayout();
			this.groupBox_ProxySettings2.SuspendLayout();
			this.tableLayoutPanel_ProxySettings2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox_ProxySettings
			// 
			this.groupBox_ProxySettings.AutoSize = true;
			this.groupBox_ProxySettings.Controls.Add(this.tableLayoutPanel_ProxySettings);
			this.groupBox_ProxySettings.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox_ProxySettings.Location = new System.Drawing.Point(3, 3);
			this.groupBox_ProxySettings.Name = "groupBox_ConnectedSettings";
			this.groupBox_ProxySettings.Size = new System.Drawing.Size(352, 202);
			this.groupBox_ProxySettings.TabIndex = 0;
			this.groupBox_ProxySettings.TabStop = false;
			// 
			// tableLayoutPanel_ProxySettings
			// 
			this.tableLayoutPanel_ProxySettings.AutoSize = true;
			this.tableLayoutPanel_ProxySettings.ColumnCount = 1;
			this.tableLayoutPanel_ProxySettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel_ProxySettings.Controls.Add(this.checkBox_proxyActive, 0, 0);
			this.tableLayoutPanel_ProxySettings.Controls.Add(this.groupBox_ProxySettings2, 0, 1);
			this.tableLayoutPanel_ProxySettings.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel_ProxySettings.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel_ProxySettings.Name = "tableLayoutPanel_ProxySettings";
			this.tableLayoutPanel_ProxySettings.RowCount = 2;
			this.tableLayoutPanel_ProxySettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_ProxySettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_ProxySettings.Size = new System.Drawing.Size(346, 183);
			this.tableLayoutPanel_ProxySettings.TabIndex = 0;
			// 
			// checkBox_proxyActive
			// 
			this.checkBox_proxyActive.AutoSize = true;
			this.checkBox_proxyActive.Dock = System.Windows.Forms.DockStyle.Fill;
			this.checkBox_proxyActive.Location = new System.Drawing.Point(3, 3);
			this.checkBox_proxyActive.Name = "checkBox_proxyActive";
			this.checkBox_proxyActive.Size = new System.Drawing.Size(340, 17);
			this.checkBox_proxyActive.TabIndex = 0;
			this.checkBox_proxyActive.Text = global::DradeVik.Resources.TextResources.GetText(3117, "Proxy verwenden", new object[0]);
			this.checkBox_proxyActive.UseVisualStyleBackColor = true;
			this.checkBox_proxyActive.CheckedChanged += new System.EventHandler(this.checkBox_proxyActive_CheckedChanged);
			// 
			// groupBox_ProxySettings2
			// 
			this.groupBox_ProxySettings2.AutoSize = true;
			this.groupBox_ProxySettings2.Controls.Add(this.tableLayoutPanel_ProxySettings2);
			this.groupBox_ProxySettings2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox_ProxySettings2.Location = new System.Drawing.Point(3, 26);
			this.groupBox_ProxySettings2.Name = "groupBox_ProxySettings2";
			this.groupBox_ProxySettings2.Size = new System.Drawing.Size(340, 154);
			this.groupBox_ProxySettings2.TabIndex = 1;
			this.groupBox_ProxySettings2.TabStop = false;
			// 
			// tableLayoutPanel_ProxySettings2
			// 
			this.tableLayoutPanel_ProxySettings2.AutoSize = true;
			this.tableLayoutPanel_ProxySettings2.ColumnCount = 1;
			this.tableLayoutPanel_ProxySettings2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel_ProxySettings2.Controls.Add(this.label_proxyHost, 0, 0);
			this.tableLayoutPanel_ProxySettings2.Controls.Add(this.label_proxyUser, 0, 2);
			this.tableLayoutPanel_ProxySettings2.Controls.Add(this.label_proxyPasswort, 0, 4);
			this.tableLayoutPanel_ProxySettings2.Controls.Add(this.textBox_proxyHost, 0, 1);
			this.tableLayoutPanel_ProxySettings2.Controls.Add(this.textBox_proxyUser, 0, 3);
			this.tableLayoutPanel_ProxySettings2.Controls.Add(this.textBox_proxyPassword, 0, 5);
			this.tableLayoutPanel_ProxySettings2.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel_ProxySettings2.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel_ProxySettings2.Name = "tableLayoutPanel_ProxySettings2";
			this.tableLayoutPanel_ProxySettings2.RowCount = 6;
			this.tableLayoutPanel_ProxySettings2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_ProxySettings2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_ProxySettings2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_ProxySettings2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_ProxySettings2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_ProxySettings2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_ProxySettings2.Size = new System.Drawing.Size(334, 135);
			this.tableLayoutPanel_ProxySettings2.TabIndex = 0;
			// 
			// label_proxyHost
			// 
			this.label_proxyHost.AutoSize = true;
			this.label_proxyHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_proxyHost.Location = new System.Drawing.Point(3, 3);
			this.label_proxyHost.Margin = new System.Windows.Forms.Padding(3);
			this.label_proxyHost.Name = "label_proxyHost";
			this.label_proxyHost.Size = new System.Drawing.Size(328, 13);
			this.label_proxyHost.TabIndex = 0;
			this.label_proxyHost.Text = global::DradeVik.Resources.TextResources.GetText(3141, "Host:Port", new object[0]);
			// 
			// label_proxyUser
			// 
			this.label_proxyUser.AutoSize = true;
			this.label_proxyUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_proxyUser.Location = new System.Drawing.Point(3, 48);
			this.label_proxyUser.Margin = new System.Windows.Forms.Padding(3);
			this.label_proxyUser.Name = "label_proxyUser";
			this.label_proxyUser.Size = new System.Drawing.Size(328, 13);
			this.label_proxyUser.TabIndex = 1;
			this.label_proxyUser.Text = global::DradeVik.Resources.TextResources.GetText(581, "Benutzer", new object[0]);
			// 
			// label_proxyPasswort
			// 
			this.label_proxyPasswort.AutoSize = true;
			this.label_proxyPasswort.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_proxyPasswort.Location = new System.Drawing.Point(3, 93);
			this.label_proxyPasswort.Margin = new System.Windows.Forms.Padding(3);
			this.label_proxyPasswort.Name = "label_proxyPasswort";
			this.label_proxyPasswort.Size = new System.Drawing.Size(328, 13);
			this.label_proxyPasswort.TabIndex = 2;
			this.label_proxyPasswort.Text = global::DradeVik.Resources.TextResources.GetText(576, "Passwort", new object[0]);
			// 
			// textBox_proxyHost
			// 
			this.textBox_proxyHost.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_proxyHost.Location = new System.Drawing.Point(3, 22);
			this.textBox_proxyHost.Name = "textBox_proxyHost";
			this.textBox_proxyHost.Size = new System.Drawing.Size(328, 20);
			this.textBox_proxyHost.TabIndex = 3;
			// 
			// textBox_proxyUser
			// 
			this.textBox_proxyUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_proxyUser.Location = new System.Drawing.Point(3, 67);
			this.textBox_proxyUser.Name = "textBox_proxyUser";
			this.textBox_proxyUser.Size = new System.Drawing.Size(328, 20);
			this.textBox_proxyUser.TabIndex = 4;
			// 
			// textBox_proxyPassword
			// 
			this.textBox_proxyPassword.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_proxyPassword.Location = new System.Drawing.Point(3, 112);
			this.textBox_proxyPassword.Name = "textBox_proxyPassword";
			this.textBox_proxyPassword.PasswordChar = '*';
			this.textBox_proxyPassword.Size = new System.Drawing.Size(328, 20);
			this.textBox_proxyPassword.TabIndex = 5;
			// 
			// ProxySettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.groupBox_ProxySettings);
			this.MinimumSize = new System.Drawing.Size(365, 0);
			this.Name = "ProxySettings";
			this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
			this.Size = new System.Drawing.Size(365, 208);
			this.groupBox_ProxySettings.ResumeLayout(false);
			this.groupBox_ProxySettings.PerformLayout();
			this.tableLayoutPanel_ProxySettings.ResumeLayout(false);
			this.tableLayoutPanel_ProxySettings.PerformLayout();
			this.groupBox_ProxySettings2.ResumeLayout(false);
			this.groupBox_ProxySettings2.PerformLayout();
			this.tableLayoutPanel_ProxySettings2.ResumeLayout(false);
			this.tableLayoutPanel_ProxySettings2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
		#endregion
		#endregion
	}
}
