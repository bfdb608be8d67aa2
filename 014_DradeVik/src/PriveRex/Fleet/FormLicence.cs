/*
 * Shows a dialog for entering, listing, activating and removing software licences, together with
 * the owner's name, postcode, place and e-mail address held in the machine registry. On load the
 * owner fields are read back and the list is filled from the licence store; selecting an entry
 * copies its type, number and options into the input boxes. The register button does one of two
 * things. For a licence not yet stored, it checks the activation code and inserts the licence. For
 * a stored licence, it offers automatic, browser-based or manual activation, where manual means a
 * request code and a grant code. Automatic activation runs on a background thread and marshals
 * every result back to the UI thread, where a status dialog collects the messages. The requestStr
 * field links the request code that is shown or sent with the grant code that is checked
 * afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DradeVik.RegistryUtility;
using DradeVik.Resources;
using DradeVik.Windows.Forms;


namespace PriveRex.Fleet
{
	/// <summary>
	/// Zusammenfassung für FormLicence.
	/// </summary>
	public class FormLicence : System.Windows.Forms.Form
	{
        #region Licenceing Event Handler
        /// <summary>
        /// Signature of automaticRegistration; the register button starts it asynchronously through
        /// this delegate, and FinishedRegister casts back to this type to complete the call.
        /// </summary>
        public delegate void RegisterLicense();

        /// <summary>
        /// Signature of errorhandler_automaticRegistration, used with Control.Invoke so each
        /// registration result is handled on the UI thread. A null licence is passed for the
        /// connection-failure code -1 and for the completion code 99.
        /// </summary>
        public delegate void UpdateInterfaceRegistrationCallback(string ReleaseNumber, int ErrorCode,DradeVik.Tplus.Licenses.LicenceUtils.Licence lic);

        #endregion
        private System.Windows.Forms.Label lb_Lizenznummer;
		private System.Windows.Forms.ListBox listBox_Licences;
		private System.Windows.Forms.Label lb_Licences;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tx_LicType;
		private System.Windows.Forms.TextBox tx_LicOptions;
		private System.Windows.Forms.TextBox tx_LicNb;
		private System.Windows.Forms.TextBox tx_licCode1;
		private System.Windows.Forms.TextBox tx_LicCode2;
		private System.Windows.Forms.TextBox tx_licCode3;
		private System.Windows.Forms.TextBox tx_LicCode4;
		private System.Windows.Forms.TextBox tx_licCode5;
		private System.Windows.Forms.Label lb_LicenseCode;
		private System.Windows.Forms.Label lb_RequestNb;
		private System.Windows.Forms.TextBox tx_request5;
		private System.Windows.Forms.TextBox tx_request4;
		private System.Windows.Forms.TextBox tx_request3;
		private System.Windows.Forms.TextBox tx_request2;
		private System.Windows.Forms.TextBox tx_request1;
		private System.Windows.Forms.Label lb_grantNb;
		private System.Windows.Forms.TextBox tx_grant5;
		private System.Windows.Forms.TextBox tx_grant4;
		private System.Windows.Forms.TextBox tx_grant3;
		private System.Windows.Forms.TextBox tx_grant1;
		private System.Windows.Forms.Label lb_name;
		private System.Windows.Forms.TextBox tx_name;
		private System.Windows.Forms.Label lb_plz;
		private System.Windows.Forms.TextBox tx_plz;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lb_email;
		private System.Windows.Forms.TextBox tx_email;
		private System.Windows.Forms.Button bt_Register;
		private System.Windows.Forms.Button bt_RegisterTest;
		private System.Windows.Forms.TextBox tx_ort;
		private System.Windows.Forms.TextBox tx_grant2;
		private System.Windows.Forms.TextBox tx_request6;
		private System.Windows.Forms.Label lb_meldung;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button bt_LicDelete;
		private System.Windows.Forms.Button button_close;
		/// <summary>
		/// Status window created lazily by updateStatusUIStatusDialog on the first progress update.
		/// Later updates reuse it, and the result handler only writes to it once it exists.
		/// </summary>
		private DradeVik.Windows.Forms.StatusDialog waitForm;

		/// <summary>
		/// Request code of the licence currently being activated. It is set when the code is
		/// displayed or sent, and its first 13 characters are compared with the encrypted grant
		/// code, so the grant check depends on it being set first.
		/// </summary>
		private string requestStr="";

		public FormLicence()
		{
			//
			// Required für Windows Form-Designer-Unterstützung
			//
			InitializeComponent();

            // Overrides the fixed designer title with the application name and a localized suffix,
            // for example "App [Lizenzierung und Registrierung]".
            this.Text = string.Format("{0} [{1}]", MainApp.ApplicationName,TextResources.GetText(1174, "Lizenzierung und Registrierung"));
            lb_Lizenznummer.Text = TextResources.GetText(436, "Lizenznummer");
            lb_Licences.Text = TextResources.GetText(459, "Installierte Lizenzen:");
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLicence));
			this.lb_Lizenznummer = new System.Windows.Forms.Label();
			this.listBox_Licences = new System.Windows.Forms.ListBox();
			this.lb_Licences = new System.Windows.Forms.Label();
			this.tx_LicType = new System.Windows.Forms.TextBox();
			this.tx_LicOptions = new System.Windows.Forms.TextBox();
			this.tx_LicNb = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tx_licCode1 = new System.Windows.Forms.TextBox();
			this.tx_LicCode2 = new System.Windows.Forms.TextBox();
			this.tx_licCode3 = new System.Windows.Forms.TextBox();
			this.tx_LicCode4 = new System.Windows.Forms.TextBox();
			this.tx_licCode5 = new System.Windows.Forms.TextBox();
			this.lb_LicenseCode = new System.Windows.Forms.Label();
			this.lb_RequestNb = new System.Windows.Forms.Label();
			this.tx_request5 = new System.Windows.Forms.TextBox();
			this.tx_request4 = new System.Windows.Forms.TextBox();
			this.tx_request3 = new System.Windows.Forms.TextBox();
			this.tx_request2 = new System.Windows.Forms.TextBox();
			this.tx_request1 = new System.Windows.Forms.TextBox();
			this.lb_grantNb = new System.Windows.Forms.Label();
			this.tx_grant5 = new System.Windows.Forms.TextBox();
			this.tx_grant4 = new System.Windows.Forms.TextBox();
			this.tx_grant3 = new System.Windows.Forms.TextBox();
			this.tx_grant2 = new System.Windows.Forms.TextBox();
			this.tx_grant1 = new System.Windows.Forms.TextBox();
			this.bt_Register = new System.Windows.Forms.Button();
			this.bt_RegisterTest = new System.Windows.Forms.Button();
			this.lb_name = new System.Windows.Forms.Label();
			this.tx_name = new System.Windows.Forms.TextBox();
			this.lb_plz = new System.Windows.Forms.Label();
			this.tx_plz = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tx_ort = new System.Windows.Forms.TextBox();
			this.lb_email = new System.Windows.Forms.Label();
			this.tx_email = new System.Windows.Forms.TextBox();
			this.tx_request6 = new System.Windows.Forms.TextBox();
			this.lb_meldung = new System.Windows.Forms.Label();
			this.bt_LicDelete = new System.Windows.Forms.Button();
			this.button_close = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lb_Lizenznummer
			// 
			this.lb_Lizenznummer.Location = new System.Drawing.Point(24, 16);
			this.lb_Lizenznummer.Name = "lb_Lizenznummer";
			this.lb_Lizenznummer.Size = new System.Drawing.Size(200, 16);
			this.lb_Lizenznummer.TabIndex = 0;
            this.lb_Lizenznummer.Text = TextResources.GetText(436, "Lizenznummer");
			// 
			// listBox_Licences
			// 
			this.listBox_Licences.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listBox_Licences.Location = new System.Drawing.Point(352, 24);
			this.listBox_Licences.Name = "listBox_Licences";
			this.listBox_Licences.Size = new System.Drawing.Size(216, 368);
			this.listBox_Licences.Sorted = true;
			this.listBox_Licences.TabIndex = 20;
			this.listBox_Licences.SelectedIndexChanged += new System.EventHandler(this.listBox_Licences_SelectedIndexChanged);
			// 
			// lb_Licences
			// 
			this.lb_Licences.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lb_Licences.Location = new System.Drawing.Point(360, 8);
			this.lb_Licences.Name = "lb_Licences";
			this.lb_Licences.Size = new System.Drawing.Size(144, 16);
			this.lb_Licences.TabIndex = 0;
            this.lb_Licences.Text = TextResources.GetText(459, "Installierte Lizenzen:");
			// 
			// tx_LicType
			// 
			this.tx_LicType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_LicType.Location = new System.Drawing.Point(24, 32);
			this.tx_LicType.MaxLength = 3;
			this.tx_LicType.Name = "tx_LicType";
			this.tx_LicType.Size = new System.Drawing.Size(32, 20);
			this.tx_LicType.TabIndex = 1;
			// 
			// tx_LicOptions
			// 
			this.tx_LicOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_LicOptions.Location = new System.Drawing.Point(160, 32);
			this.tx_LicOptions.MaxLength = 5;
			this.tx_LicOptions.Name = "tx_LicOptions";
			this.tx_LicOptions.Size = new System.Drawing.Size(32, 20);
			this.tx_LicOptions.TabIndex = 3;
			// 
			// tx_LicNb
			// 
			this.tx_LicNb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_LicNb.Location = new System.Drawing.Point(72, 32);
			this.tx_LicNb.MaxLength = 8;
			this.tx_LicNb.Name = "tx_LicNb";
			this.tx_LicNb.Size = new System.Drawing.Size(72, 20);
			this.tx_LicNb.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(56, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(16, 32);
			this.label1.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(144, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(16, 32);
			this.label2.TabIndex = 0;
			// 
			// tx_licCode1
			// 
			this.tx_licCode1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_licCode1.Location = new System.Drawing.Point(24, 80);
			this.tx_licCode1.MaxLength = 3;
			this.tx_licCode1.Name = "tx_licCode1";
			this.tx_licCode1.Size = new System.Drawing.Size(32, 20);
			this.tx_licCode1.TabIndex = 4;
			this.tx_licCode1.TextChanged += new System.EventHandler(this.tx_licCode1_TextChanged);
			// 
			// tx_LicCode2
			// 
			this.tx_LicCode2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_LicCode2.Location = new System.Drawing.Point(64, 80);
			this.tx_LicCode2.MaxLength = 3;
			this.tx_LicCode2.Name = "tx_LicCode2";
			this.tx_LicCode2.Size = new System.Drawing.Size(32, 20);
			this.tx_LicCode2.TabIndex = 5;
			this.tx_LicCode2.TextChanged += new System.EventHandler(this.tx_LicCode2_TextChanged);
			// 
			// tx_licCode3
			// 
			this.tx_licCode3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_licCode3.Location = new System.Drawing.Point(104, 80);
			this.tx_licCode3.MaxLength = 3;
			this.tx_licCode3.Name = "tx_licCode3";
			this.tx_licCode3.Size = new System.Drawing.Size(32, 20);
			this.tx_licCode3.TabIndex = 6;
			this.tx_licCode3.TextChanged += new System.EventHandler(this.tx_licCode3_TextChanged);
			// 
			// tx_LicCode4
			// 
			this.tx_LicCode4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_LicCode4.Location = new System.Drawing.Point(144, 80);
			this.tx_LicCode4.MaxLength = 3;
			this.tx_LicCode4.Name = "tx_LicCode4";
			this.tx_LicCode4.Size = new System.Drawing.Size(32, 20);
			this.tx_LicCode4.TabIndex = 7;
			this.tx_LicCode4.TextChanged += new System.EventHandler(this.tx_LicCode4_TextChanged);
			// 
			// tx_licCode5
			// 
			this.tx_licCode5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_licCode5.Location = new System.Drawing.Point(184, 80);
			this.tx_licCode5.MaxLength = 3;
			this.tx_licCode5.Name = "tx_licCode5";
			this.tx_licCode5.Size = new System.Drawing.Size(32, 20);
			this.tx_licCode5.TabIndex = 8;
			this.tx_licCode5.TextChanged += new System.EventHandler(this.tx_licCode5_TextChanged);
			// 
			// lb_LicenseCode
			// 
			this.lb_LicenseCode.Location = new System.Drawing.Point(24, 64);
			this.lb_LicenseCode.Name = "lb_LicenseCode";
			this.lb_LicenseCode.Size = new System.Drawing.Size(200, 16);
			this.lb_LicenseCode.TabIndex = 13;
            this.lb_LicenseCode.Text = TextResources.GetText(460, "Aktivierungscode");
			// 
			// lb_RequestNb
			// 
			this.lb_RequestNb.Location = new System.Drawing.Point(24, 336);
			this.lb_RequestNb.Name = "lb_RequestNb";
			this.lb_RequestNb.Size = new System.Drawing.Size(232, 16);
			this.lb_RequestNb.TabIndex = 19;
            this.lb_RequestNb.Text = TextResources.GetText(461, "Registrierungs-Anfrage-Nummer");
			this.lb_RequestNb.Visible = false;
			// 
			// tx_request5
			// 
			this.tx_request5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_request5.Location = new System.Drawing.Point(184, 352);
			this.tx_request5.MaxLength = 3;
			this.tx_request5.Name = "tx_request5";
			this.tx_request5.ReadOnly = true;
			this.tx_request5.Size = new System.Drawing.Size(32, 20);
			this.tx_request5.TabIndex = 18;
			this.tx_request5.TabStop = false;
			this.tx_request5.Visible = false;
			// 
			// tx_request4
			// 
			this.tx_request4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_request4.Location = new System.Drawing.Point(144, 352);
			this.tx_request4.MaxLength = 3;
			this.tx_request4.Name = "tx_request4";
			this.tx_request4.ReadOnly = true;
			this.tx_request4.Size = new System.Drawing.Size(32, 20);
			this.tx_request4.TabIndex = 17;
			this.tx_request4.TabStop = false;
			this.tx_request4.Visible = false;
			// 
			// tx_request3
			// 
			this.tx_request3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_request3.Location = new System.Drawing.Point(104, 352);
			this.tx_request3.MaxLength = 3;
			this.tx_request3.Name = "tx_request3";
			this.tx_request3.ReadOnly = true;
			this.tx_request3.Size = new System.Drawing.Size(32, 20);
			this.tx_request3.TabIndex = 16;
			this.tx_request3.TabStop = false;
			this.tx_request3.Visible = false;
			// 
			// tx_request2
			// 
			this.tx_request2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_request2.Location = new System.Drawing.Point(64, 352);
			this.tx_request2.MaxLength = 3;
			this.tx_request2.Name = "tx_request2";
			this.tx_request2.ReadOnly = true;
			this.tx_request2.Size = new System.Drawing.Size(32, 20);
			this.tx_request2.TabIndex = 15;
			this.tx_request2.TabStop = false;
			this.tx_request2.Visible = false;
			// 
			// tx_request1
			// 
			this.tx_request1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_request1.Location = new System.Drawing.Point(24, 352);
			this.tx_request1.MaxLength = 3;
			this.tx_request1.Name = "tx_request1";
			this.tx_request1.ReadOnly = true;
			this.tx_request1.Size = new System.Drawing.Size(32, 20);
			this.tx_request1.TabIndex = 14;
			this.tx_request1.TabStop = false;
			this.tx_request1.Visible = false;
			// 
			// lb_grantNb
			// 
			this.lb_grantNb.Location = new System.Drawing.Point(24, 384);
			this.lb_grantNb.Name = "lb_grantNb";
			this.lb_grantNb.Size = new System.Drawing.Size(200, 16);
			this.lb_grantNb.TabIndex = 25;
            this.lb_grantNb.Text = TextResources.GetText(462, "Freigabenummer");
			this.lb_grantNb.Visible = false;
			// 
			// tx_grant5
			// 
			this.tx_grant5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_grant5.Location = new System.Drawing.Point(184, 400);
			this.tx_grant5.MaxLength = 3;
			this.tx_grant5.Name = "tx_grant5";
			this.tx_grant5.Size = new System.Drawing.Size(32, 20);
			this.tx_grant5.TabIndex = 17;
			this.tx_grant5.Visible = false;
			this.tx_grant5.TextChanged += new System.EventHandler(this.tx_grant5_TextChanged);
			// 
			// tx_grant4
			// 
			this.tx_grant4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_grant4.Location = new System.Drawing.Point(144, 400);
			this.tx_grant4.MaxLength = 3;
			this.tx_grant4.Name = "tx_grant4";
			this.tx_grant4.Size = new System.Drawing.Size(32, 20);
			this.tx_grant4.TabIndex = 16;
			this.tx_grant4.Visible = false;
			this.tx_grant4.TextChanged += new System.EventHandler(this.tx_grant4_TextChanged);
			// 
			// tx_grant3
			// 
			this.tx_grant3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_grant3.Location = new System.Drawing.Point(104, 400);
			this.tx_grant3.MaxLength = 3;
			this.tx_grant3.Name = "tx_grant3";
			this.tx_grant3.Size = new System.Drawing.Size(32, 20);
			this.tx_grant3.TabIndex = 15;
			this.tx_grant3.Visible = false;
			this.tx_grant3.TextChanged += new System.EventHandler(this.tx_grant3_TextChanged);
			// 
			// tx_grant2
			// 
			this.tx_grant2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_grant2.Location = new System.Drawing.Point(64, 400);
			this.tx_grant2.MaxLength = 3;
			this.tx_grant2.Name = "tx_grant2";
			this.tx_grant2.Size = new System.Drawing.Size(32, 20);
			this.tx_grant2.TabIndex = 14;
			this.tx_grant2.Visible = false;
			this.tx_grant2.TextChanged += new System.EventHandler(this.tx_grant2_TextChanged);
			// 
			// tx_grant1
			// 
			this.tx_grant1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_grant1.Location = new System.Drawing.Point(24, 400);
			this.tx_grant1.MaxLength = 3;
			this.tx_grant1.Name = "tx_grant1";
			this.tx_grant1.Size = new System.Drawing.Size(32, 20);
			this.tx_grant1.TabIndex = 13;
			this.tx_grant1.Visible = false;
			this.tx_grant1.TextChanged += new System.EventHandler(this.tx_grant1_TextChanged);
			// 
			// bt_Register
			// 
			this.bt_Register.Location = new System.Drawing.Point(240, 398);
			this.bt_Register.Name = "bt_Register";
			this.bt_Register.Size = new System.Drawing.Size(96, 24);
			this.bt_Register.TabIndex = 18;
            this.bt_Register.Text = TextResources.GetText(733, "&Registrieren");
			this.bt_Register.Click += new System.EventHandler(this.bt_Register_Click);
			// 
			// bt_RegisterTest
			// 
			this.bt_RegisterTest.Location = new System.Drawing.Point(24, 440);
			this.bt_RegisterTest.Name = "bt_RegisterTest";
			this.bt_RegisterTest.Size = new System.Drawing.Size(312, 24);
			this.bt_RegisterTest.TabIndex = 19;
            this.bt_RegisterTest.Text = TextResources.GetText(2359, "&Testmodus ohne Registrierung (max. 28 Tage)");
			this.bt_RegisterTest.Click += new System.EventHandler(this.bt_RegisterTest_Click);
			// 
			// lb_name
			// 
			this.lb_name.Location = new System.Drawing.Point(24, 112);
			this.lb_name.Name = "lb_name";
			this.lb_name.Size = new System.Drawing.Size(304, 16);
			this.lb_name.TabIndex = 29;
            this.lb_name.Text = TextResources.GetText(1483, "Lizenz-Eigentümer Name / Firma");
			// 
			// tx_name
			// 
			this.tx_name.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_name.Location = new System.Drawing.Point(24, 128);
			this.tx_name.MaxLength = 40;
			this.tx_name.Name = "tx_name";
			this.tx_name.Size = new System.Drawing.Size(312, 20);
			this.tx_name.TabIndex = 9;
			// 
			// lb_plz
			// 
			this.lb_plz.Location = new System.Drawing.Point(24, 158);
			this.lb_plz.Name = "lb_plz";
			this.lb_plz.Size = new System.Drawing.Size(80, 16);
			this.lb_plz.TabIndex = 31;
            this.lb_plz.Text = TextResources.GetText(466, "Postleitzahl");
			// 
			// tx_plz
			// 
			this.tx_plz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_plz.Location = new System.Drawing.Point(24, 174);
			this.tx_plz.MaxLength = 10;
			this.tx_plz.Name = "tx_plz";
			this.tx_plz.Size = new System.Drawing.Size(80, 20);
			this.tx_plz.TabIndex = 10;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(128, 160);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(208, 16);
			this.label3.TabIndex = 33;
            this.label3.Text = TextResources.GetText(467, "Ort");
			this.label3.Click += new System.EventHandler(this.label3_Click);
			// 
			// tx_ort
			// 
			this.tx_ort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_ort.Location = new System.Drawing.Point(128, 176);
			this.tx_ort.MaxLength = 40;
			this.tx_ort.Name = "tx_ort";
			this.tx_ort.Size = new System.Drawing.Size(208, 20);
			this.tx_ort.TabIndex = 11;
			// 
			// lb_email
			// 
			this.lb_email.Location = new System.Drawing.Point(24, 200);
			this.lb_email.Name = "lb_email";
			this.lb_email.Size = new System.Drawing.Size(232, 16);
			this.lb_email.TabIndex = 35;
            this.lb_email.Text = TextResources.GetText(468, "E-Mail-Adresse");
			// 
			// tx_email
			// 
			this.tx_email.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_email.Location = new System.Drawing.Point(24, 216);
			this.tx_email.MaxLength = 60;
			this.tx_email.Name = "tx_email";
			this.tx_email.Size = new System.Drawing.Size(312, 20);
			this.tx_email.TabIndex = 12;
			// 
			// tx_request6
			// 
			this.tx_request6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tx_request6.Location = new System.Drawing.Point(224, 352);
			this.tx_request6.MaxLength = 3;
			this.tx_request6.Name = "tx_request6";
			this.tx_request6.ReadOnly = true;
			this.tx_request6.Size = new System.Drawing.Size(32, 20);
			this.tx_request6.TabIndex = 37;
			this.tx_request6.TabStop = false;
			this.tx_request6.Visible = false;
			// 
			// lb_meldung
			// 
			this.lb_meldung.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.lb_meldung.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lb_meldung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lb_meldung.ForeColor = System.Drawing.Color.Red;
			this.lb_meldung.Location = new System.Drawing.Point(24, 248);
			this.lb_meldung.Name = "lb_meldung";
			this.lb_meldung.Size = new System.Drawing.Size(312, 64);
			this.lb_meldung.TabIndex = 38;
			this.lb_meldung.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// bt_LicDelete
			// 
			this.bt_LicDelete.Location = new System.Drawing.Point(416, 398);
			this.bt_LicDelete.Name = "bt_LicDelete";
			this.bt_LicDelete.Size = new System.Drawing.Size(136, 24);
			this.bt_LicDelete.TabIndex = 39;
            this.bt_LicDelete.Text = TextResources.GetText(1484, "Lizenz &löschen");
			this.bt_LicDelete.Click += new System.EventHandler(this.bt_LicDelete_Click);
			// 
			// button_close
			// 
			this.button_close.Location = new System.Drawing.Point(416, 440);
			this.button_close.Name = "button_close";
			this.button_close.Size = new System.Drawing.Size(136, 24);
			this.button_close.TabIndex = 40;
            this.button_close.Text = TextResources.GetText(731, "S&chliessen");
			this.button_close.Click += new System.EventHandler(this.OnClick_button_close);
			// 
			// FormLicence
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(578, 472);
			this.Controls.Add(this.button_close);
			this.Controls.Add(this.bt_LicDelete);
			this.Controls.Add(this.lb_meldung);
			this.Controls.Add(this.tx_request6);
			this.Controls.Add(this.tx_email);
			this.Controls.Add(this.tx_ort);
			this.Controls.Add(this.tx_plz);
			this.Controls.Add(this.tx_name);
			this.Controls.Add(this.tx_grant5);
			this.Controls.Add(this.tx_grant4);
			this.Controls.Add(this.tx_grant3);
			this.Controls.Add(this.tx_grant2);
			this.Controls.Add(this.tx_grant1);
			this.Controls.Add(this.tx_request5);
			this.Controls.Add(this.tx_request4);
			this.Controls.Add(this.tx_request3);
			this.Controls.Add(this.tx_request2);
			this.Controls.Add(this.tx_request1);
			this.Controls.Add(this.tx_licCode5);
			this.Controls.Add(this.tx_LicCode4);
			this.Controls.Add(this.tx_licCode3);
			this.Controls.Add(this.tx_LicCode2);
			this.Controls.Add(this.tx_licCode1);
			this.Controls.Add(this.tx_LicNb);
			this.Controls.Add(this.tx_LicOptions);
			this.Controls.Add(this.tx_LicType);
			this.Controls.Add(this.lb_email);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lb_plz);
			this.Controls.Add(this.lb_name);
			this.Controls.Add(this.bt_RegisterTest);
			this.Controls.Add(this.bt_Register);
			this.Controls.Add(this.lb_grantNb);
			this.Controls.Add(this.lb_RequestNb);
			this.Controls.Add(this.lb_LicenseCode);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lb_Licences);
			this.Controls.Add(this.listBox_Licences);
			this.Controls.Add(this.lb_Lizenznummer);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLicence";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PriveRex Lizenzierung und Registrierung";
			this.Load += new System.EventHandler(this.FormLicence_Load);
			this.Activated += new System.EventHandler(this.FormLicence_Activated);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Runs once when the form loads. A missing registry value falls back to the empty-string
		/// default, so the fields stay blank on a first run.
		/// </summary>
		private void FormLicence_Load(object sender, System.EventArgs e)
		{
			tx_name.Text = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "SOFTWARE\\DradeVik\\PriveRex\\{56146_32191_54689_2315}", "Name","");
			tx_plz.Text = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "SOFTWARE\\DradeVik\\PriveRex\\{56146_32191_54689_2315}", "Zip","");
			tx_ort.Text = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "SOFTWARE\\DradeVik\\PriveRex\\{56146_32191_54689_2315}", "Place","");
			tx_email.Text = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "SOFTWARE\\DradeVik\\PriveRex\\{56146_32191_54689_2315}", "Email","");
			// The list is filled before the status text is set and before the selection below.
			// Selecting an entry needs the list populated.
			FillList();
            lb_meldung.Text = TextResources.GetText(1485, "Für eine neue Lizenz füllen Sie obige Felder aus!\nFür die Aktivierung bereits installierter Lizenzen wählen Sie rechts eine Lizenz aus!");

			// Selecting the first entry fires SelectedIndexChanged, which fills the licence boxes.
			// With an empty list the index assignment throws, and the empty catch leaves the boxes
			// blank.
			try
			{
				listBox_Licences.SelectedIndex = 0;
			}
			catch
			{}

		}
		#region automatic registration
		/// <summary>
		/// Runs on a thread-pool thread. It sends one activation request for each stored licence
		/// that still needs one. After the loop it always reports code 99, so the status dialog
		/// learns that the run has finished.
		/// </summary>
		private void automaticRegistration()
		{
			int retCode=0;
			string RelNo ="";
			DradeVik.Tplus.Licenses.LicenceUtils.LicenceRegistration LB = new DradeVik.Tplus.Licenses.LicenceUtils.LicenceRegistration();

			// Filters licences the same way FillList decides its "not registered" label. Deleted
			// licences, licences valid for more than 29 more days, and types 18 and 19 are
			// skipped.
			foreach(DradeVik.Tplus.Licenses.LicenceUtils.Licence lic in DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.AllLicences)
			{
				if(lic.Deleted) continue;
				// Example: a licence activated with 3650 days of validity gives about 3650 > 29
				// and is skipped. A freshly inserted one, whose ValidUntil is one minute in the
				// past, gives a negative value and is processed.
				if( (lic.ValidUntil - DateTime.UtcNow).TotalDays > 29)
                    continue;
				if((lic.LicenceType == 19 || lic.LicenceType == 18) && !lic.Deleted) //Testversion 
                    continue;

				if(lic!=null)
				{
					// Stores the request code in the shared field before the call, because the
					// UI-thread handler compares the returned code against this field.
					requestStr = lic.GetRequestStr();
					LB.registrateSOAP( requestStr,
						string.Format("{0}",lic.LicenceNumber),
						string.Format("{0}",lic.LicenceType),
						Application.ProductVersion,
						Environment.OSVersion.Version.ToString(),
						Environment.OSVersion.VersionString,
						tx_name.Text,
						"",
						"",
						tx_plz.Text,
						"",
						"",
						"",
						tx_email.Text,
						"",
						"",
						"",
						"",
						"",
						out RelNo,
						out retCode
						);
					// Short pause between licences before the result is marshalled to the UI.
					System.Threading.Thread.Sleep(500);
					try
					{
						// Invoke blocks until the UI thread has handled this result, so requestStr
						// cannot be overwritten by the next licence while its check is still
						// running. If Invoke throws, a second Invoke reports connection failure -1
						// with no licence.
						bt_Register.Invoke( new UpdateInterfaceRegistrationCallback(errorhandler_automaticRegistration), new Object[] { RelNo , retCode ,lic});
					}
					catch
					{
						bt_Register.Invoke( new UpdateInterfaceRegistrationCallback(errorhandler_automaticRegistration), new Object[] { "" , -1,null});
					}
				}
			}
			try
			{
				bt_Register.Invoke( new UpdateInterfaceRegistrationCallback(errorhandler_automaticRegistration), new Object[] { "" , 99,null});
			}
			catch
			{
				bt_Register.Invoke( new UpdateInterfaceRegistrationCallback(errorhandler_automaticRegistration), new Object[] { "" , -1,null});
			}


		}

		/// <summary>
		/// Creates the status window on the first call, using the title, label and button text.
		/// Later calls only show it, update the label if the label text is non-empty, toggle the
		/// spinner and button, and append a non-empty item text to its list. ShowProgress and
		/// ShowBtCancel take effect only on those later calls.
		/// </summary>
		private void updateStatusUIStatusDialog(string Label,string ItemText,string Title,bool ShowProgress,bool ShowBtCancel,string Buttontext)
		{
			if(waitForm==null)
			{
				waitForm= new DradeVik.Windows.Forms.StatusDialog(Title,Label,Buttontext);
				waitForm.Show(); 
				waitForm.BringToFront();
			}
			else
			{
				waitForm.Show();
				if(Label!="") waitForm.label_status.Text=Label;

				waitForm.spinningProgress.Enabled = ShowProgress;
				waitForm.button.Enabled = ShowBtCancel;
				if(ItemText!="")  waitForm.listBox.Items.Add(ItemText);
				waitForm.BringToFront();
			}
		}
        /// <summary>
        /// Executes on the UI thread through Invoke. It turns one server return code into a
        /// status-dialog line and refreshes the list. When the code is 0, it also validates the
        /// returned release number and, if it is valid, extends the licence and saves the store.
        /// </summary>
        private void errorhandler_automaticRegistration(string ReleaseNumber, int ErrorCode, DradeVik.Tplus.Licenses.LicenceUtils.Licence lic)
		{
			string RelNo = ReleaseNumber;
			int retCode = ErrorCode;
			switch(retCode)
			{
				case -1:			
					if(waitForm!=null) updateStatusUIStatusDialog("",TextResources.GetText(2623, "Verbindungsfehler !"),"",true,false,"OK");
					break;
				case 0:
					// Blanks are removed so a release number such as "123 456" encrypts the same
					// way as "123456".
					RelNo = RelNo.Replace(" ","");
					RelNo = DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.encrypt10to10(RelNo); 

					// Example: when the encrypted release number equals
					// requestStr.Substring(0,13), the licence counts as activated; any other value
					// falls through to the invalid-grant message.
					if(requestStr.Length>=15 && RelNo == requestStr.Substring(0,13)) // siehe GetRequestStr Methode
					{
						// Licence numbers of 80000 or more are given 123 days of validity; smaller
						// numbers get 3650. Either value is more than the 29-day threshold, so the
						// licence then shows as registered.
						if(lic.LicenceNumber >= 80000)
							lic.ValidUntil = DateTime.UtcNow.AddDays(123);
						else
							lic.ValidUntil = DateTime.UtcNow.AddDays(3650);

						// LastAccess is set slightly in the past. The selection handler rejects
						// licences numbered 80000 or more whose LastAccess lies in the future.
						lic.LastAccess = DateTime.UtcNow.AddMinutes(-1);

						DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.WriteToRegistry(true);
						if(waitForm!=null) updateStatusUIStatusDialog("",TextResources.GetText(2624, "Registrierung Lizenz-Nr.: {0} erfolgreich !", lic.LicenceNumber),"",true,false,"OK");
						FillList();
					}
					else
					{
						if(waitForm!=null) updateStatusUIStatusDialog("",TextResources.GetText(2598, "Freigabecode für die Lizenz-Nr.: {0} ungültig ! ", lic.LicenceNumber),"",true,false,"OK");
						FillList();
					}
					break;
				case 1:
					if(waitForm!=null) updateStatusUIStatusDialog("",TextResources.GetText(2599, "Unbekannter Fehler ! "),"",true,false,"OK");
					FillList();
					break;
				case 2:
					if(waitForm!=null) updateStatusUIStatusDialog("",TextResources.GetText(2600, "Lizenz-Nr.: {0} ist eine Testlizenz ! ", lic.LicenceNumber),"",true,false,"OK");
					FillList();
					break;
				case 11:
					if(waitForm!=null) updateStatusUIStatusDialog("",TextResources.GetText(2601, "Lizenz-Nr.: {0} hat die Anzahl max. Registrierungen erreicht ! ", lic.LicenceNumber),"",true,false,"OK");
					FillList();
					break;
				case 14:
					if(waitForm!=null) updateStatusUIStatusDialog("",TextResources.GetText(2602, "Lizenz-Nr.: {0} ist nicht gültig ! ", lic.LicenceNumber),"",true,false,"OK");
					FillList();
					break;
				case 15:
					if(waitForm!=null) updateStatusUIStatusDialog("",TextResources.GetText(2603, "Lizenz-Nr.: {0} wurde gelöscht ! ", lic.LicenceNumber),"",true,false,"OK");
					FillList();
					break;
				// Completion signal sent by automaticRegistration itself after its loop. It
				// changes the status label, stops the spinner and enables the dialog's button.
				case 99:
					if(waitForm!=null) updateStatusUIStatusDialog(TextResources.GetText(2604, "Registrierung abgeschlossen"),"","",false,true,"OK");
					FillList();
					break;
				default:
					if(waitForm!=null) updateStatusUIStatusDialog("",TextResources.GetText(2599, "Unbekannter Fehler ! "),"",false,true,"OK");
					FillList();
					break;
			}
		}
		#endregion
		/// <summary>
		/// AsyncCallback for BeginInvoke on RegisterLicense. It recovers the delegate from the
		/// AsyncResult and calls EndInvoke, which completes the asynchronous call and rethrows any
		/// exception raised in automaticRegistration.
		/// </summary>
		private static void FinishedRegister(IAsyncResult result)
		{
			System.Runtime.Remoting.Messaging.AsyncResult asyncResult = (System.Runtime.Remoting.Messaging.AsyncResult)result;
			//Delegate for the operation
			RegisterLicense asyncDelegate = (RegisterLicense)asyncResult.AsyncDelegate;
			asyncDelegate.EndInvoke(result);
		}


        /// <summary>
        /// Validates the licence number and the owner fields first. If the licence already exists,
        /// it continues an activation; otherwise it checks the activation code and inserts a new
        /// licence. Each branch ends with return.
        /// </summary>
        private void bt_Register_Click(object sender, System.EventArgs e)
		{
			string licNumber;
			try
			{
				// Builds the 13-digit licence number. Example: type 5, number 1234 and options 7
				// give "005" + "0001234" + "007" = "0050001234007". Non-numeric or empty input
				// throws, and the method stops with an error message.
				licNumber = string.Format("{0:000}{1:0000000}{2:000}",Convert.ToInt32(tx_LicType.Text),Convert.ToInt64(tx_LicNb.Text),Convert.ToInt32(tx_LicOptions.Text));
			}
			catch
			{
				MessageBox.Show(TextResources.GetText(472, "Fehlerhafte Lizenznummer"));
				return;
			}
			DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.crypt10to10(licNumber);
			// The minimum lengths are 5 for the name, 4 for the postcode, 2 for the place and 6
			// for the e-mail address. Focus moves to the first field that fails.
			if(tx_name.Text.Length<5)
			{
                MessageBox.Show(TextResources.GetText(1486, "Bitte Lizenzeigentümer-Name eingeben (min. 5 Zeichen) !"));
				tx_name.Focus();
				return;
			}

			if(tx_plz.Text.Length<4) 
			{
				MessageBox.Show(TextResources.GetText(474, "Bitte Postleitzahl eingeben (min. 4 Zeichen) !"));
				tx_plz.Focus();
				return;
			}

			if(tx_ort.Text.Length<2) 
			{
				MessageBox.Show(TextResources.GetText(475, "Bitte Ort eingeben (min. 2 Zeichen) !"));
				tx_ort.Focus();
				return;
			}
			int pos_at = tx_email.Text.IndexOf("@");
			int pos_dot = -1;if(pos_at>0) pos_dot = tx_email.Text.IndexOf(".",pos_at);

			if(tx_email.Text.Length<6 || pos_at<1 || pos_dot<(pos_at+1)) 
			{
				MessageBox.Show(TextResources.GetText(476, "Bitte korrekte E-Mail-Adresse eingeben (min. 6 Zeichen) !"));
				tx_email.Focus();
				return;
			}

			// A licence with this type and number already in the store takes the activation path
			// below. When no such licence exists, control falls through to the new-licence
			// insertion.
			DradeVik.Tplus.Licenses.LicenceUtils.Licence lic =DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.getLicence(Convert.ToInt32(tx_LicType.Text),Convert.ToInt32(tx_LicNb.Text));
			// Versuch das Lizenz zu aktivieren
			if(lic!=null)
			{
				// Hidden request boxes mean this is the first click for this licence, so the
				// activation method is chosen now. Visible boxes mean a grant code has been typed
				// and can be checked.
				if(tx_request1.Visible==false)
				{
					bool manualRegistration = false;
					FormLicenceSelectTypRegister f = new FormLicenceSelectTypRegister();
					// Only the manual choice keeps going after the switch. Automatic and browser
					// registration return at the check below, as does a dialog closed without OK.
					if(f.ShowDialog() == DialogResult.OK)
					{
						switch(f.ReturnValue)
						{
							case 0: //Automatic
								updateStatusUIStatusDialog(TextResources.GetText(478, "Lizenzen werden registriert..."),"","",true,false,"OK");
								RegisterLicense rl = new RegisterLicense(automaticRegistration);
								rl.BeginInvoke(new AsyncCallback(FormLicence.FinishedRegister),null);
								break;
							case 1: //Registration-Service
								Browser_Registrierung();
								break;
							case 2: // Manual
								manualRegistration = true;
								break;
							default:
								updateStatusUIStatusDialog(TextResources.GetText(478, "Lizenzen werden registriert..."),"","",true,false,"OK");
								rl = new RegisterLicense(automaticRegistration);
								rl.BeginInvoke(new AsyncCallback(FormLicence.FinishedRegister),null);
								break;
						}
					}
					if(!manualRegistration)
						return;

					lb_RequestNb.Visible = true;
					tx_request1.Visible = true;
					tx_request2.Visible = true;
					tx_request3.Visible = true;
					tx_request4.Visible = true;
					tx_request5.Visible = true;
					tx_request6.Visible = true;

					// Splits the request code into six 3-character groups for reading aloud, at
					// offsets 0, 3, 6, 9, 12 and 15.
					requestStr = lic.GetRequestStr();
					tx_request1.Text = requestStr.Substring(0,3);
					tx_request2.Text = requestStr.Substring(3,3);
					tx_request3.Text = requestStr.Substring(6,3);
					tx_request4.Text = requestStr.Substring(9,3);
					tx_request5.Text = requestStr.Substring(12,3);
					tx_request6.Text = requestStr.Substring(15,3);

					lb_meldung.Text = TextResources.GetText(1487, "Rufen Sie Telefon\n0041 00 000 00 00 (8:00-12:00, 13:30-17:00)\nan und geben Sie die Registrierungs-Anfrage-Nummer durch. Sie erhalten umgehend die Freigabenummer.");
					lb_grantNb.Visible = true;
					tx_grant1.Visible = true;
					tx_grant2.Visible = true;
					tx_grant3.Visible = true;
					tx_grant4.Visible = true;
					tx_grant5.Visible = true;		
					return; 
				}
				else
				{
					// Joins the five grant groups of up to three characters each. Encrypting the
					// result must reproduce the first 13 characters of the request code shown
					// earlier.
					string RelNo = tx_grant1.Text+tx_grant2.Text+tx_grant3.Text+tx_grant4.Text+tx_grant5.Text;
					RelNo = DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.encrypt10to10(RelNo); 


					// Example: if encrypting the grant groups gives "1234567890123" and requestStr
					// begins with those 13 characters, the licence is extended, saved and the form
					// is disposed; otherwise only an error is shown.
					if(requestStr.Length>=15 && RelNo == requestStr.Substring(0,13)) // siehe GetRequestStr Methode
					{
						if(lic.LicenceNumber >= 80000) //testversion
							lic.ValidUntil = DateTime.UtcNow.AddDays(123);
						else
							lic.ValidUntil = DateTime.UtcNow.AddDays(3650);

						lic.LastAccess = DateTime.UtcNow.AddMinutes(-1);

						FillList();
						DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.WriteToRegistry(true);
						MessageBox.Show( TextResources.GetText(2626, "Registrierung erfolgreich !"));
						Dispose();
					}
					else
					{
						MessageBox.Show( TextResources.GetText(1488, "Freigabecode ungültig !"));						
					}
					return;
				}
			}

			// For a new licence, the five activation groups, once encrypted, must equal the
			// 13-digit licence number built above.
			string RelNo2 = tx_licCode1.Text+tx_LicCode2.Text+tx_licCode3.Text+tx_LicCode4.Text+tx_licCode5.Text;
			RelNo2 = DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.encrypt10to10(RelNo2); 
			
			if(licNumber != RelNo2)
			{
                MessageBox.Show(TextResources.GetText(480, "Fehlerhafter Lizenzcode oder Lizenznummer"));
				tx_licCode1.Focus();
				return;
			}

			// Owner details are written to the registry only after the activation code has been
			// accepted.
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "SOFTWARE\\DradeVik\\PriveRex\\{56146_32191_54689_2315}", "Name",tx_name.Text,true);
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "SOFTWARE\\DradeVik\\PriveRex\\{56146_32191_54689_2315}", "Zip",tx_plz.Text,true);
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "SOFTWARE\\DradeVik\\PriveRex\\{56146_32191_54689_2315}", "Place",tx_ort.Text,true);
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "SOFTWARE\\DradeVik\\PriveRex\\{56146_32191_54689_2315}", "Email",tx_email.Text,true);
			lic = new  DradeVik.Tplus.Licenses.LicenceUtils.Licence();
			lic.LicenceType = Convert.ToInt32(tx_LicType.Text);
			lic.LicenceNumber = Convert.ToInt32(tx_LicNb.Text);
			lic.LicenceOptions = Convert.ToInt32(tx_LicOptions.Text);
			// The new licence starts as already expired. It therefore appears as not registered,
			// and the next click on Register finds it and offers activation.
			lic.ValidUntil = DateTime.UtcNow.AddMinutes(-1);
			DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.InsertLicence(lic);
			FillList();
			DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.WriteToRegistry();
		}

		private void FormLicence_Activated(object sender, System.EventArgs e)
		{
		
		}
		/// <summary>
		/// Hides both the request and grant rows. A newly selected licence then starts again at the
		/// choice of activation method, because bt_Register_Click treats hidden request boxes as a
		/// first click.
		/// </summary>
		private void HideRequest2()
		{
			lb_RequestNb.Visible = false;
			tx_request1.Visible = false;
			tx_request2.Visible = false;
			tx_request3.Visible = false;
			tx_request4.Visible = false;
			tx_request5.Visible = false;
			tx_request6.Visible = false;
			lb_grantNb.Visible = false;
			tx_grant1.Visible = false;
			tx_grant2.Visible = false;
			tx_grant3.Visible = false;
			tx_grant4.Visible = false;
			tx_grant5.Visible = false;
		}
		/// <summary>
		/// Rebuilds the list from the licence store and skips deleted entries. The fixed-width
		/// format must match the offsets parsed in listBox_Licences_SelectedIndexChanged.
		/// </summary>
		private void FillList()
		{
			listBox_Licences.Items.Clear();
			foreach(DradeVik.Tplus.Licenses.LicenceUtils.Licence li in DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.AllLicences)
			{
				if(li.Deleted) continue;
				// Example: type 5, number 1234, options 7 and 12 extra days give "005.0001234.007
				// (12)", followed by the registration label.
				string s = String.Format("{0:000}.{1:0000000}.{2:000} ({3})",li.LicenceType,li.LicenceNumber,li.LicenceOptions,li.GetExtraDays());
				if((li.ValidUntil - DateTime.UtcNow).TotalDays > 29)
					s = s + " " + TextResources.GetText(481, " Registriert");
                else if ((li.LicenceType == 19 || li.LicenceType == 18) && !li.Deleted) //Testlizenz
                    s = s + " " + TextResources.GetText(481, " Registriert");
				else
                    s = s + " " + TextResources.GetText(482, " nicht Registriert");
				listBox_Licences.Items.Add(s);
			}
		}

		/// <summary>
		/// Parses the selected text back into type, number and options, fills the boxes, checks the
		/// clock guard and then resets the request rows.
		/// </summary>
		private void listBox_Licences_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			// Offsets follow FillList's format "TTT.NNNNNNN.OOO". For "005.0001234.007",
			// characters 0-2 give 5, characters 4-10 give 1234 and characters 12-14 give 7.
			int type = Convert.ToInt32(listBox_Licences.Text.Substring(0,3));
			int nb = Convert.ToInt32(listBox_Licences.Text.Substring(4,7));
			int opt = Convert.ToInt32(listBox_Licences.Text.Substring(12,3));
			tx_LicType.Text = type.ToString();
			tx_LicNb.Text = nb.ToString();
			tx_LicOptions.Text = opt.ToString();
			DradeVik.Tplus.Licenses.LicenceUtils.Licence lic =DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.getLicence(type,nb);
			// For licences numbered 80000 or more, a LastAccess value later than now causes a
			// message and an early return, which also skips HideRequest2.
			if(lic.LastAccess > DateTime.UtcNow && lic.LicenceNumber >= 80000)
			{
				MessageBox.Show( TextResources.GetText(1489,"Lizenz ungültig wegen Zeitverstellung am PC !\n Gültig wieder ab {0:dd.MM.yy HH:mm}",lic.LastAccess.ToLocalTime()),MainApp.ApplicationName);
				return;
			}
			else
			{
				int eDays =lic.GetExtraDays();
			}

			HideRequest2();

		}

		/// <summary>
		/// Each grant and activation box moves focus onward once it holds three characters. The
		/// last grant box jumps to Register and the last code box jumps to the name field.
		/// </summary>
		private void tx_grant1_TextChanged(object sender, System.EventArgs e)
		{
			if(tx_grant1.Text.Length>=3) 
			{
				tx_grant2.Focus();
			}		
		}

		private void tx_grant2_TextChanged(object sender, System.EventArgs e)
		{
			if(tx_grant2.Text.Length>=3) 
			{
				tx_grant3.Focus();
			}		
		}

		private void tx_grant3_TextChanged(object sender, System.EventArgs e)
		{
			if(tx_grant3.Text.Length>=3) 
			{
				tx_grant4.Focus();
			}		
		}

		private void tx_grant4_TextChanged(object sender, System.EventArgs e)
		{
			if(tx_grant4.Text.Length>=3) 
			{
				tx_grant5.Focus();
			}		
		}

		private void tx_grant5_TextChanged(object sender, System.EventArgs e)
		{
			if(tx_grant5.Text.Length>=3) 
			{
				bt_Register.Focus();
			}		
		}

		private void tx_licCode1_TextChanged(object sender, System.EventArgs e)
		{
			if(tx_licCode1.Text.Length>=3) 
			{
				tx_LicCode2.Focus();
			}		
		}

		private void tx_LicCode2_TextChanged(object sender, System.EventArgs e)
		{
			if(tx_LicCode2.Text.Length>=3) 
			{
				tx_licCode3.Focus();
			}		
		}

		private void tx_licCode3_TextChanged(object sender, System.EventArgs e)
		{
			if(tx_licCode3.Text.Length>=3) 
			{
				tx_LicCode4.Focus();
			}		
		}

		private void tx_LicCode4_TextChanged(object sender, System.EventArgs e)
		{
			if(tx_LicCode4.Text.Length>=3) 
			{
				tx_licCode5.Focus();
			}		
		}

		private void tx_licCode5_TextChanged(object sender, System.EventArgs e)
		{
			if(tx_licCode5.Text.Length>=3) 
			{
				tx_name.Focus();
			}		
		}

		/// <summary>
		/// Closes the dialog without registering anything.
		/// </summary>
		private void bt_RegisterTest_Click(object sender, System.EventArgs e)
		{
			Dispose();
		}

		/// <summary>
		/// Removal needs a positive CheckRegistred result and a Yes confirmation. After removal,
		/// the store is saved and the list refreshed.
		/// </summary>
		private void bt_LicDelete_Click(object sender, System.EventArgs e)
		{
			if(DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.CheckRegistred(Convert.ToInt32(tx_LicType.Text),Convert.ToInt32(tx_LicOptions.Text)))
			{
                if (MessageBox.Show(TextResources.GetText(484, "Sind sie sicher? Wollen wirklich diese Lizenz entfernen ?"), MainApp.ApplicationName, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.Remove(Convert.ToInt32(tx_LicType.Text),Convert.ToInt32(tx_LicNb.Text));
					DradeVik.Tplus.Licenses.LicenceUtils.Licenceing.WriteToRegistry();
					FillList();
				}

			}
			else
			{
                MessageBox.Show(TextResources.GetText(1490, "Nur registrierte Lizenzen können gelöscht werden!"), MainApp.ApplicationName);
			}

		}

		/// <summary>
		/// Closes the form and then releases its resources.
		/// </summary>
		private void OnClick_button_close(object sender, System.EventArgs e)
		{
			this.Close();
			this.Dispose(true);
		}

		/// <summary>
		/// Opens the registration page in the default browser, choosing the page by whether the
		/// current language code is "DEU". A failure to start the browser is shown as a message.
		/// </summary>
		private void Browser_Registrierung()
		{			
			try
			{
                if (TextResources.CurrentLangCode == "DEU")
				    System.Diagnostics.Process.Start("http://reg.licensing.example/registrationde.aspx"); 
				else
					System.Diagnostics.Process.Start("http://reg.licensing.example/registrationen.aspx"); 
			}
			catch
			{
				MessageBox.Show(TextResources.GetText(2358, "Kein Internet-Browser installiert um dem Link zu folgen"),TextResources.GetText(205, "Fehler"),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
			}
		}

		private void label3_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
