/*
 * A user control for editing SMTP mail settings: server host and port, sender/user name, password,
 * authentication and NTLM flags, proxy options and a list of recipient addresses with one default.
 * The constructor builds the controls, replaces their texts with localized ones and then fills
 * them from the stored settings. loadSettings hands the parsed XML to the shared Settings object,
 * and Save later writes back into that same document and stores it, so Save relies on loadSettings
 * having run first. In the recipient list, the default is marked by a "default" Tag, a bold font
 * and a localized suffix; the menu and key handlers keep exactly one item marked, and Save strips
 * the suffix again.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using DradeVik.Tplus;

	/// <summary>
	/// Einstellungen für Mailversand.
	/// </summary>
	public class MailSettings : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox checkBox_useNTLM;
		private System.Windows.Forms.TextBox textBox_password;
		private System.Windows.Forms.Label label_password;
		private System.Windows.Forms.TextBox textBox_user;
		private System.Windows.Forms.Label label_user;
		private System.Windows.Forms.CheckBox checkBox_needAuthentication;
		private System.Windows.Forms.Label label_def_Port;
		private System.Windows.Forms.TextBox textBox_port;
		private System.Windows.Forms.TextBox textBox_host;
		private System.Windows.Forms.Label label_host;
		private System.Windows.Forms.TextBox textBox_newRecipient;
		private System.Windows.Forms.Button button_newRecipient;
		private System.Windows.Forms.Label label_recipients;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.ListView listView_recipients;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox checkBox_proxyBypass;
		private System.Windows.Forms.TextBox textBox_proxy;
		private System.Windows.Forms.Label label_proxy;
		private System.Windows.Forms.CheckBox checkBox_useProxy;
		/// <summary>
		/// Container for designer components; Dispose releases it when disposing is true.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// One instance serves both directions: loadSettings decrypts the stored password with it
		/// and Save encrypts the entered one.
		/// </summary>
		private DradeVik.CryptIO _crypter = new DradeVik.CryptIO("CRYPT_KEY_PLACEHOLDER");

		public MailSettings()
		{
			// Order matters: the controls must exist before initTexts sets their texts, and
			// loadSettings runs the CheckedChanged handlers, which touch the text boxes.
			InitializeComponent();
			initTexts();
			loadSettings();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Each text is fetched by its resource number with a German default. MenuItems[0] and [1]
		/// are menuItem2 and menuItem3, in the order InitializeComponent adds them.
		/// </summary>
		private void initTexts()
		{
			checkBox_useNTLM.Text = DradeVik.Resources.TextResources.GetText(1972, "NTLM (Automatische Anmeldung MS Exchange)");
			label_user.Text = DradeVik.Resources.TextResources.GetText(1973, "Absender/Benutzername");
			checkBox_needAuthentication.Text = DradeVik.Resources.TextResources.GetText(556, "Server erfordert Authentifizierung");
			label_password.Text = DradeVik.Resources.TextResources.GetText(576, "Passwort");
			label_proxy.Text = DradeVik.Resources.TextResources.GetText(1576, "Proxy");
			checkBox_proxyBypass.Text = DradeVik.Resources.TextResources.GetText(1974, "Bei lokalen Adressen umgehen");
			label_host.Text = DradeVik.Resources.TextResources.GetText(1975, "SMTP Server");
			label_def_Port.Text = DradeVik.Resources.TextResources.GetText(1982, "Port (Standard=25)");
			label_recipients.Text = DradeVik.Resources.TextResources.GetText(1976, "Empfängeradressen");
			button_newRecipient.Text = DradeVik.Resources.TextResources.GetText(1977, "Neu");
			contextMenu.MenuItems[0].Text = DradeVik.Resources.TextResources.GetText(1978, "Als Standard verwenden");
			contextMenu.MenuItems[1].Text = DradeVik.Resources.TextResources.GetText(776, "Löschen");
		}

		private void loadSettings()
		{
			// The stream is closed once parsed, and the document becomes the source for every
			// later GetParam here and every SetParam in Save.
			System.IO.Stream s = DradeVik.Tplus.SettingsStore.Load(TachoPlus.Properties.FleetProperties.Product.DefaultSettings);
			XmlDocument doc = new XmlDocument();
			doc.Load(s);
			s.Close();
			DradeVik.Tplus.Settings.SetXmlSource(doc);

			// A plain text search on the serialized XML: it matches only an empty pane_smtp
			// element written in exactly this form. Both branches read the same ids but differ in
			// how far a failure reaches.
			if (doc.InnerXml.IndexOf("<section id=\"pane_smtp\" />", 0) != -1)
			{
				textBox_host.Text = DradeVik.Tplus.Settings.GetParam("host", "");
				textBox_proxy.Text = DradeVik.Tplus.Settings.GetParam("proxy", "");
				textBox_port.Text = DradeVik.Tplus.Settings.GetParam("port", "25");
				textBox_user.Text = DradeVik.Tplus.Settings.GetParam("user", "");

				checkBox_needAuthentication.Checked = DradeVik.Tplus.Settings.GetParam("needAuthentication", false);
				checkBox_proxyBypass.Checked = DradeVik.Tplus.Settings.GetParam("proxyBypass", false);
				checkBox_useNTLM.Checked = DradeVik.Tplus.Settings.GetParam("useNTLM", false);
				checkBox_useProxy.Checked = DradeVik.Tplus.Settings.GetParam("useProxy", false);
				// Called directly because assigning Checked its current value raises no
				// CheckedChanged event, so the enabled states would otherwise not follow the
				// loaded flags.
				checkBox_needAuthentication_CheckedChanged(this, new System.EventArgs());
				checkBox_useProxy_CheckedChanged(this, new System.EventArgs());

				// The single column fills the visible width minus a scroll bar and a margin; for
				// example, a client width of 281 and a 17-pixel scroll bar give 281 - 17 - 12 =
				// 252.
				listView_recipients.Columns.Add("Adresssen", listView_recipients.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 12, HorizontalAlignment.Left);
				try
				{
					// If this or any later step in the block throws, the remaining steps are
					// skipped and the list keeps the items added so far.
					textBox_password.Text	= _crypter.decryptString(DradeVik.Tplus.Settings.GetParam("password", ""));

					// Save ends every address with ';', so "a;b;" splits into "a", "b" and "", and
					// the empty piece is skipped.
					string[] aRecipients = DradeVik.Tplus.Settings.GetParam("recipients", "").Split(';');
					foreach(string recipient in aRecipients)
						if (!"".Equals(recipient))
							listView_recipients.Items.Add(recipient);

					// A stored index at or beyond the item count leaves no item marked as default.
					int defIdx = DradeVik.Tplus.Settings.GetParam("recipients_defIdx", 0);
					if (listView_recipients.Items.Count > defIdx)
					{
						listView_recipients.Items[defIdx].Tag = "default";
						listView_recipients.Items[defIdx].Font = new System.Drawing.Font(listView_recipients.Items[defIdx].Font, System.Drawing.FontStyle.Bold);
						listView_recipients.Items[defIdx].Text += " (" + DradeVik.Resources.TextResources.GetText(1979, "Standard") + ")";
					}
				}
				catch
				{
				}
			}
			else
			{
				// Here a failed decryption only empties the password box; the remaining settings
				// still load.
				textBox_host.Text = DradeVik.Tplus.Settings.GetParam("host", "");
				textBox_proxy.Text = DradeVik.Tplus.Settings.GetParam("proxy", "");
				textBox_port.Text = DradeVik.Tplus.Settings.GetParam("port", "25");
				try
				{
					textBox_password.Text	= _crypter.decryptString(DradeVik.Tplus.Settings.GetParam("password", ""));
				}
				catch 
				{
					textBox_password.Text	= "";
				}
				textBox_user.Text = DradeVik.Tplus.Settings.GetParam("user", "");
				checkBox_needAuthentication.Checked = DradeVik.Tplus.Settings.GetParam("needAuthentication", false);
				checkBox_proxyBypass.Checked = DradeVik.Tplus.Settings.GetParam("proxyBypass", false);
				checkBox_useNTLM.Checked = DradeVik.Tplus.Settings.GetParam("useNTLM", false);
				checkBox_useProxy.Checked = DradeVik.Tplus.Settings.GetParam("useProxy", false);
				checkBox_needAuthentication_CheckedChanged(this, new System.EventArgs());
				checkBox_useProxy_CheckedChanged(this, new System.EventArgs());

				string[] aRecipients = DradeVik.Tplus.Settings.GetParam("recipients", "").Split(';');
				listView_recipients.Columns.Add("Adresssen", listView_recipients.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 12, HorizontalAlignment.Left);
				foreach(string recipient in aRecipients)
					if (!"".Equals(recipient))
						listView_recipients.Items.Add(recipient);

				int defIdx = DradeVik.Tplus.Settings.GetParam("recipients_defIdx", 0);
				if (listView_recipients.Items.Count > defIdx)
				{
					listView_recipients.Items[defIdx].Tag = "default";
					listView_recipients.Items[defIdx].Font = new System.Drawing.Font(listView_recipients.Items[defIdx].Font, System.Drawing.FontStyle.Bold);
					listView_recipients.Items[defIdx].Text += " (" + DradeVik.Resources.TextResources.GetText(1979, "Standard") + ")";
				}
			}
		}

		/// <summary>
		/// Writes the entered values back under the ids loadSettings reads (the password encrypted,
		/// the recipients ';'-separated without the default mark, the default by its index) and
		/// stores the settings file.
		/// </summary>
		public void Save()
		{
			// Save relies on SetParam writing into the document loaded in loadSettings; the flags
			// are stored as the text of bool.ToString().
			DradeVik.Tplus.Settings.SetParam("host", textBox_host.Text);
			DradeVik.Tplus.Settings.SetParam("proxy", textBox_proxy.Text);
			DradeVik.Tplus.Settings.SetParam("port", textBox_port.Text);
			DradeVik.Tplus.Settings.SetParam("user", textBox_user.Text);
			DradeVik.Tplus.Settings.SetParam("password", _crypter.encryptString(textBox_password.Text));
			DradeVik.Tplus.Settings.SetParam("needAuthentication", checkBox_needAuthentication.Checked.ToString());
			DradeVik.Tplus.Settings.SetParam("proxyBypass", checkBox_proxyBypass.Checked.ToString());
			DradeVik.Tplus.Settings.SetParam("useNTLM", checkBox_useNTLM.Checked.ToString());
			DradeVik.Tplus.Settings.SetParam("useProxy", checkBox_useProxy.Checked.ToString());

			// Example: items "a" and "b (Standard)" with b tagged give "a;b;" and index 1; if no
			// item is tagged, index 0 is written.
			string recipients = "";
			int defIdx = 0;
			foreach(ListViewItem item in listView_recipients.Items)
			{
				if (item.Tag != null && item.Tag.Equals("default"))
					defIdx = item.Index;
				recipients += item.Text.Replace(" (" + DradeVik.Resources.TextResources.GetText(1979, "Standard") + ")", "") + ";";
			}
			DradeVik.Tplus.Settings.SetParam("recipients", recipients);
			DradeVik.Tplus.Settings.SetParam("recipients_defIdx", defIdx.ToString());

			// The whole document is written through the settings store, including sections this
			// control does not touch.
			DradeVik.Tplus.SettingsStore.Store(DradeVik.Tplus.Settings.GetXmlSource().InnerXml);
		}

		#region Vom Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkBox_useProxy = new System.Windows.Forms.CheckBox();
			this.checkBox_proxyBypass = new System.Windows.Forms.CheckBox();
			this.textBox_proxy = new System.Windows.Forms.TextBox();
			this.label_proxy = new System.Windows.Forms.Label();
			this.listView_recipients = new System.Windows.Forms.ListView();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.label_recipients = new System.Windows.Forms.Label();
			this.button_newRecipient = new System.Windows.Forms.Button();
			this.textBox_newRecipient = new System.Windows.Forms.TextBox();
			this.checkBox_useNTLM = new System.Windows.Forms.CheckBox();
			this.textBox_password = new System.Windows.Forms.TextBox();
			this.label_password = new System.Windows.Forms.Label();
			this.textBox_user = new System.Windows.Forms.TextBox();
			this.label_user = new System.Windows.Forms.Label();
			this.checkBox_needAuthentication = new System.Windows.Forms.CheckBox();
			this.label_def_Port = new System.Windows.Forms.Label();
			this.textBox_port = new System.Windows.Forms.TextBox();
			this.textBox_host = new System.Windows.Forms.TextBox();
			this.label_host = new System.Windows.Forms.Label();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.listView_recipients);
			this.groupBox1.Controls.Add(this.label_recipients);
			this.groupBox1.Controls.Add(this.button_newRecipient);
			this.groupBox1.Controls.Add(this.textBox_newRecipient);
			this.groupBox1.Controls.Add(this.checkBox_useNTLM);
			this.groupBox1.Controls.Add(this.textBox_password);
			this.groupBox1.Controls.Add(this.label_password);
			this.groupBox1.Controls.Add(this.textBox_user);
			this.groupBox1.Controls.Add(this.label_user);
			this.groupBox1.Controls.Add(this.checkBox_needAuthentication);
			this.groupBox1.Controls.Add(this.label_def_Port);
			this.groupBox1.Controls.Add(this.textBox_port);
			this.groupBox1.Controls.Add(this.textBox_host);
			this.groupBox1.Controls.Add(this.label_host);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(304, 400);
			this.groupBox1.TabIndex = 34;
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox2.Controls.Add(this.checkBox_useProxy);
			this.groupBox2.Controls.Add(this.checkBox_proxyBypass);
			this.groupBox2.Controls.Add(this.textBox_proxy);
			this.groupBox2.Controls.Add(this.label_proxy);
			this.groupBox2.Location = new System.Drawing.Point(8, 336);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(286, 56);
			this.groupBox2.TabIndex = 54;
			this.groupBox2.TabStop = false;
			// 
			// checkBox_useProxy
			// 
			this.checkBox_useProxy.Location = new System.Drawing.Point(6, 12);
			this.checkBox_useProxy.Name = "checkBox_useProxy";
			this.checkBox_useProxy.Size = new System.Drawing.Size(16, 16);
			this.checkBox_useProxy.TabIndex = 57;
			this.checkBox_useProxy.CheckedChanged += new System.EventHandler(this.checkBox_useProxy_CheckedChanged);
			// 
			// checkBox_proxyBypass
			// 
			this.checkBox_proxyBypass.BackColor = System.Drawing.Color.Transparent;
			this.checkBox_proxyBypass.Location = new System.Drawing.Point(96, 12);
			this.checkBox_proxyBypass.Name = "checkBox_proxyBypass";
			this.checkBox_proxyBypass.Size = new System.Drawing.Size(184, 16);
			this.checkBox_proxyBypass.TabIndex = 56;
			this.checkBox_proxyBypass.Text = DradeVik.Resources.TextResources.GetText(1974, "Bei lokalen Adressen umgehen");
			// 
			// textBox_proxy
			// 
			this.textBox_proxy.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.textBox_proxy.Location = new System.Drawing.Point(6, 28);
			this.textBox_proxy.Name = "textBox_proxy";
			this.textBox_proxy.Size = new System.Drawing.Size(273, 20);
			this.textBox_proxy.TabIndex = 55;
			this.textBox_proxy.Text = "";
			// 
			// label_proxy
			// 
			this.label_proxy.BackColor = System.Drawing.SystemColors.Control;
			this.label_proxy.Location = new System.Drawing.Point(22, 12);
			this.label_proxy.Name = "label_proxy";
			this.label_proxy.Size = new System.Drawing.Size(128, 16);
			this.label_proxy.TabIndex = 54;
			this.label_proxy.Text = DradeVik.Resources.TextResources.GetText(1576, "Proxy");
			// 
			// listView_recipients
			// 
			this.listView_recipients.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.listView_recipients.ContextMenu = this.contextMenu;
			this.listView_recipients.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView_recipients.Location = new System.Drawing.Point(8, 216);
			this.listView_recipients.MultiSelect = false;
			this.listView_recipients.Name = "listView_recipients";
			this.listView_recipients.Size = new System.Drawing.Size(285, 96);
			this.listView_recipients.TabIndex = 52;
			this.listView_recipients.View = System.Windows.Forms.View.Details;
			this.listView_recipients.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_recipients_KeyDown);
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItem2,
																						this.menuItem3});
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = DradeVik.Resources.TextResources.GetText(1980, "Als Standard definieren");
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = DradeVik.Resources.TextResources.GetText(776, "Löschen");
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// label_recipients
			// 
			this.label_recipients.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.label_recipients.Location = new System.Drawing.Point(8, 176);
			this.label_recipients.Name = "label_recipients";
			this.label_recipients.Size = new System.Drawing.Size(280, 16);
			this.label_recipients.TabIndex = 51;
			this.label_recipients.Text = DradeVik.Resources.TextResources.GetText(1976, "Empfängeradressen");
			// 
			// button_newRecipient
			// 
			this.button_newRecipient.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.button_newRecipient.Location = new System.Drawing.Point(248, 192);
			this.button_newRecipient.Name = "button_newRecipient";
			this.button_newRecipient.Size = new System.Drawing.Size(44, 20);
			this.button_newRecipient.TabIndex = 49;
			this.button_newRecipient.Text = DradeVik.Resources.TextResources.GetText(1981, "neu");
			this.button_newRecipient.Click += new System.EventHandler(this.button_newRecipient_Click);
			// 
			// textBox_newRecipient
			// 
			this.textBox_newRecipient.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.textBox_newRecipient.Location = new System.Drawing.Point(8, 192);
			this.textBox_newRecipient.Name = "textBox_newRecipient";
			this.textBox_newRecipient.Size = new System.Drawing.Size(236, 20);
			this.textBox_newRecipient.TabIndex = 48;
			this.textBox_newRecipient.Text = "";
			this.textBox_newRecipient.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_newRecipient_KeyPress);
			// 
			// checkBox_useNTLM
			// 
			this.checkBox_useNTLM.Location = new System.Drawing.Point(9, 320);
			this.checkBox_useNTLM.Name = "checkBox_useNTLM";
			this.checkBox_useNTLM.Size = new System.Drawing.Size(279, 16);
			this.checkBox_useNTLM.TabIndex = 44;
			this.checkBox_useNTLM.Text = DradeVik.Resources.TextResources.GetText(1925, "NTLM (automatische Anmeldung Exchange)");
			// 
			// textBox_password
			// 
			this.textBox_password.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.textBox_password.Location = new System.Drawing.Point(8, 80);
			this.textBox_password.Name = "textBox_password";
			this.textBox_password.PasswordChar = '*';
			this.textBox_password.Size = new System.Drawing.Size(285, 20);
			this.textBox_password.TabIndex = 43;
			this.textBox_password.Text = "";
			// 
			// label_password
			// 
			this.label_password.BackColor = System.Drawing.SystemColors.Control;
			this.label_password.Location = new System.Drawing.Point(8, 64);
			this.label_password.Name = "label_password";
			this.label_password.Size = new System.Drawing.Size(200, 16);
			this.label_password.TabIndex = 42;
			this.label_password.Text = DradeVik.Resources.TextResources.GetText(576, "Passwort");
			// 
			// textBox_user
			// 
			this.textBox_user.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.textBox_user.Location = new System.Drawing.Point(8, 24);
			this.textBox_user.Name = "textBox_user";
			this.textBox_user.Size = new System.Drawing.Size(285, 20);
			this.textBox_user.TabIndex = 41;
			this.textBox_user.Text = "";
			this.textBox_user.Leave += new System.EventHandler(this.textBox_user_Leave);
			// 
			// label_user
			// 
			this.label_user.BackColor = System.Drawing.SystemColors.Control;
			this.label_user.Location = new System.Drawing.Point(8, 8);
			this.label_user.Name = "label_user";
			this.label_user.Size = new System.Drawing.Size(184, 16);
			this.label_user.TabIndex = 40;
			this.label_user.Text = DradeVik.Resources.TextResources.GetText(581, "Benutzer");
			// 
			// checkBox_needAuthentication
			// 
			this.checkBox_needAuthentication.Location = new System.Drawing.Point(9, 48);
			this.checkBox_needAuthentication.Name = "checkBox_needAuthentication";
			this.checkBox_needAuthentication.Size = new System.Drawing.Size(279, 16);
			this.checkBox_needAuthentication.TabIndex = 39;
			this.checkBox_needAuthentication.Text = DradeVik.Resources.TextResources.GetText(556, "Server erfordert Authentifizierung");
			this.checkBox_needAuthentication.CheckedChanged += new System.EventHandler(this.checkBox_needAuthentication_CheckedChanged);
			// 
			// label_def_Port
			// 
			this.label_def_Port.BackColor = System.Drawing.SystemColors.Control;
			this.label_def_Port.Location = new System.Drawing.Point(36, 149);
			this.label_def_Port.Name = "label_def_Port";
			this.label_def_Port.Size = new System.Drawing.Size(180, 16);
			this.label_def_Port.TabIndex = 38;
			this.label_def_Port.Text = DradeVik.Resources.TextResources.GetText(1982, "Port (Standard=25)");
			// 
			// textBox_port
			// 
			this.textBox_port.Location = new System.Drawing.Point(8, 144);
			this.textBox_port.Name = "textBox_port";
			this.textBox_port.Size = new System.Drawing.Size(23, 20);
			this.textBox_port.TabIndex = 37;
			this.textBox_port.Text = "25";
			// 
			// textBox_host
			// 
			this.textBox_host.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.textBox_host.Location = new System.Drawing.Point(8, 120);
			this.textBox_host.Name = "textBox_host";
			this.textBox_host.Size = new System.Drawing.Size(285, 20);
			this.textBox_host.TabIndex = 35;
			this.textBox_host.Text = "";
			// 
			// label_host
			// 
			this.label_host.BackColor = System.Drawing.SystemColors.Control;
			this.label_host.Location = new System.Drawing.Point(8, 104);
			this.label_host.Name = "label_host";
			this.label_host.Size = new System.Drawing.Size(208, 16);
			this.label_host.TabIndex = 34;
			this.label_host.Text = DradeVik.Resources.TextResources.GetText(1983, "SMTP-Server");
			// 
			// menuItem1
			// 
			this.menuItem1.Index = -1;
			this.menuItem1.Text = "";
			// 
			// MailSettings
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "MailSettings";
			this.Size = new System.Drawing.Size(304, 400);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Unchecking clears the password as well as disabling the box, so a later Save stores the
		/// encrypted empty text.
		/// </summary>
		private void checkBox_needAuthentication_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBox_needAuthentication.Checked)
				textBox_password.Enabled = true;
			else
			{
				textBox_password.Text = "";
				textBox_password.Enabled = false;
			}
		}

		private void button_newRecipient_Click(object sender, System.EventArgs e)
		{
			// The input box is emptied before validation, so a rejected address has to be typed
			// again.
			string str = textBox_newRecipient.Text;
			textBox_newRecipient.Text = "";
			try
			{
				// The address counts as valid when the EmailAddress constructor does not throw;
				// its exception message is shown to the user.
				new DradeVik.Tplus.Entities.EmailAddress(str);
			}
			catch (System.Exception x)
			{
				System.Windows.Forms.MessageBox.Show(x.Message, DradeVik.Resources.TextResources.GetText(572, "Mail"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}
			listView_recipients.Items.Add(str);
			// The first address added becomes the default: it is selected and passed through the
			// same path as the context menu entry.
			if (listView_recipients.Items.Count == 1)
			{
				listView_recipients.Items[0].Selected = true;
				menuItem2_Click(sender, e);
			}
		}

		/// <summary>
		/// Makes the selected item the only default. With no selection, SelectedItems[0] throws,
		/// index stays 0, and the first item becomes the default.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			if (listView_recipients.Items.Count == 0)
				return;
			int index = 0;
			try
			{
				index = listView_recipients.SelectedItems[0].Index;
			}
			catch
			{
			}
			// Every item loses its mark first, so at most one item is marked afterwards.
			foreach(ListViewItem item in listView_recipients.Items)
			{
				item.Text = item.Text.Replace(" (" + DradeVik.Resources.TextResources.GetText(1979, "Standard") + ")", "");
				item.Font = new System.Drawing.Font(item.Font, System.Drawing.FontStyle.Regular);
				item.Tag = null;
			}

			listView_recipients.Items[index].Tag = "default";
			listView_recipients.Items[index].Font = new System.Drawing.Font(listView_recipients.Items[index].Font, System.Drawing.FontStyle.Bold);
			listView_recipients.Items[index].Text += " (" + DradeVik.Resources.TextResources.GetText(1979, "Standard") + ")";
		}

		/// <summary>
		/// Removes the selected item, or the first item when none is selected. Indices shift after
		/// removal, which is harmless because Save reads item.Index at save time.
		/// </summary>
		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			if (listView_recipients.Items.Count == 0)
				return;
			int index = 0;
			try
			{
				index = listView_recipients.SelectedItems[0].Index;
			}
			catch
			{
			}
			// Before the default is removed, the mark moves to the first remaining item.
			if (listView_recipients.Items[index].Tag != null && listView_recipients.Items[index].Tag.Equals("default") && listView_recipients.Items.Count > 1)
			{
				// Index 0 hands the mark to item 1, any other index hands it to item 0; deleting
				// the only item leaves the list with no default.
				listView_recipients.Items[index == 0 ? 1 : 0].Selected = true;
				menuItem2_Click(sender, new System.EventArgs());				
			}
			listView_recipients.Items.Remove(listView_recipients.Items[index]);
		}

		private void textBox_newRecipient_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Routes Enter through the button handler, so the same validation applies.
			if (e.KeyChar == 13) //Enter-Key
				button_newRecipient_Click(sender, new System.EventArgs());
		}

		private void listView_recipients_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Uses the context menu's delete path, including moving the default mark.
			if (e.KeyCode == System.Windows.Forms.Keys.Delete) //Entf-Key
				menuItem3_Click(sender, new System.EventArgs());
		}

		/// <summary>
		/// When focus leaves the field, an entry the EmailAddress constructor rejects is reported
		/// and cleared.
		/// </summary>
		private void textBox_user_Leave(object sender, System.EventArgs e)
		{
			string userName = textBox_user.Text;

			try
			{
				new DradeVik.Tplus.Entities.EmailAddress(userName);
			}
			catch (System.Exception x)
			{
				System.Windows.Forms.MessageBox.Show(x.Message, DradeVik.Resources.TextResources.GetText(572, "Mail"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				textBox_user.Text = "";
			}
		}

		/// <summary>
		/// The proxy box and the bypass checkbox follow this flag. Unlike the password, their
		/// values are kept when they are disabled, and Save writes them either way.
		/// </summary>
		private void checkBox_useProxy_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBox_useProxy.Checked)
			{
				textBox_proxy.Enabled = true;
				checkBox_proxyBypass.Enabled = true;
			}
			else
			{
				textBox_proxy.Enabled = false;
				checkBox_proxyBypass.Enabled = false;
			}
		}
	}
