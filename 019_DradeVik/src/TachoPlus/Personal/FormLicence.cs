/*
 * Runs the licence dialog: the user types or pastes a licence number and activation code, enters
 * owner data that four TextChanged validators check through an ErrorProvider, and then registers
 * the licence. Registration either runs in the background as one SOAP call per unregistered
 * licence, with results sent back to a status dialog, or shows a request number that must match a
 * grant code the user types. The shared requestStr field links the request that was shown or sent
 * to the later grant check. Whether the request row is visible decides which of the two paths the
 * Register button takes. FillList rebuilds the licence list after every change, and a drop-down
 * panel handles test renewal for type 16 licences while disabling the rest of the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Windows.Forms.Controls;
using TachoPlus.Properties;
using System.Net;
using DradeVik;
using DradeVik.Resources;
using DradeVik.Windows.Forms;
using DradeVik.Tplus.Utils;
using TachoPlus.Licensing;
using System.Collections.Generic;
using System.Threading;

namespace TachoPlus.Personal
{
    /// <summary>
    /// Zusammenfassung für Registration.
    /// </summary>
    public class FormLicence : System.Windows.Forms.Form
    {
        
        /// <summary>
        /// Request string of the licence handled last. It is set when the request row is shown in
        /// bt_Register_Click and for each licence in automaticRegistration. The grant check and
        /// errorhandler_automaticRegistration compare only its first 13 characters, and only when
        /// it has at least 15, so the empty initial value always fails those checks.
        /// </summary>
        private string requestStr = "";
        private System.Windows.Forms.Label lb_Lizenznummer;
        private System.Windows.Forms.ListBox listBox_Licences;
        private System.Windows.Forms.Label lb_Licences;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private TextBox tx_LicType;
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
        /// <summary>
        /// Sixth request group: the request number has six 3-character groups, but the grant code
        /// below has only five boxes.
        /// </summary>
        private System.Windows.Forms.TextBox tx_request6;

        /// <summary>
        /// Signature used with Control.Invoke to pass one server result to the UI thread. ErrorCode
        /// -1 means an exception occurred, and 99 means the whole run is finished, in which case
        /// lic is null.
        /// </summary>
        internal delegate void UpdateInterfaceRegistrationCallback(string ReleaseNumber, int ErrorCode, Licence lic);
        /// <summary>
        /// Parameterless delegate so that automaticRegistration can be started with BeginInvoke on
        /// a thread-pool thread.
        /// </summary>
        public delegate void RegisterLicense();
        private System.Windows.Forms.Label lb_meldung;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button bt_LicDelete;
        private System.Windows.Forms.Button button_close;
        /// <summary>
        /// The renewal request and entry boxes are children of this panel and not of the form, so
        /// loops over this.Controls never reach them.
        /// </summary>
        private DropDownPanel dropDownPanelTestRenewal;
        private System.Windows.Forms.TextBox txRenewal5;
        private System.Windows.Forms.TextBox txRenewal4;
        private System.Windows.Forms.TextBox txRenewal3;
        private System.Windows.Forms.TextBox txRenewal2;
        private System.Windows.Forms.TextBox txRenewal1;
        private System.Windows.Forms.Button bt_Renewal;
        private System.Windows.Forms.TextBox txRenewal6;
        private System.Windows.Forms.TextBox tx_requestRenewal6;
        private System.Windows.Forms.TextBox tx_requestRenewal5;
        private System.Windows.Forms.TextBox tx_requestRenewal4;
        private System.Windows.Forms.TextBox tx_requestRenewal3;
        private System.Windows.Forms.TextBox tx_requestRenewal2;
        private System.Windows.Forms.TextBox tx_requestRenewal1;
        private Label lb_RequestRenewal;
        /// <summary>
        /// Holds one error text per owner-data box; ErrorsinErrorProviderPending reads these texts
        /// back to block registration.
        /// </summary>
        private ErrorProvider errorProvider;
        /// <summary>
        /// Status dialog created lazily by updateStatusUIStatusDialog and then reused. While it is
        /// null, errorhandler_automaticRegistration shows nothing, so it must exist before a
        /// background registration is started.
        /// </summary>
        StatusDialog waitForm;

        public FormLicence()
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
           
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            // Replaces the designer title with the application name plus a localized suffix in
            // brackets.
            Text = $"{MainProperties.ApplicationName} [{TextResources.GetText(1174, "Lizenzierung und Registrierung")}]"; 
            lb_Lizenznummer.Text = TextResources.GetText(436, "Lizenznummer");
            lb_Licences.Text = TextResources.GetText(459, "Installierte Lizenzen:");
            // In this mode the dialog is capped at 800×480 pixels.
            if (FleetProperties.IfScout)
            {
                MaximumSize = new Size(800, 480);
            }
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.dropDownPanelTestRenewal = new DradeVik.Windows.Forms.Controls.DropDownPanel();
            this.tx_requestRenewal6 = new System.Windows.Forms.TextBox();
            this.tx_requestRenewal5 = new System.Windows.Forms.TextBox();
            this.tx_requestRenewal4 = new System.Windows.Forms.TextBox();
            this.tx_requestRenewal3 = new System.Windows.Forms.TextBox();
            this.tx_requestRenewal2 = new System.Windows.Forms.TextBox();
            this.tx_requestRenewal1 = new System.Windows.Forms.TextBox();
            this.lb_RequestRenewal = new System.Windows.Forms.Label();
            this.txRenewal6 = new System.Windows.Forms.TextBox();
            this.bt_Renewal = new System.Windows.Forms.Button();
            this.txRenewal5 = new System.Windows.Forms.TextBox();
            this.txRenewal4 = new System.Windows.Forms.TextBox();
            this.txRenewal3 = new System.Windows.Forms.TextBox();
            this.txRenewal2 = new System.Windows.Forms.TextBox();
            this.txRenewal1 = new System.Windows.Forms.TextBox();
            this.button_close = new System.Windows.Forms.Button();
            this.bt_LicDelete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.dropDownPanelTestRenewal.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb_Lizenznummer
            // 
            this.lb_Lizenznummer.Location = new System.Drawing.Point(23, 9);
            this.lb_Lizenznummer.Name = "lb_Lizenznummer";
            this.lb_Lizenznummer.Size = new System.Drawing.Size(200, 16);
            this.lb_Lizenznummer.TabIndex = 0;
            this.lb_Lizenznummer.Text = TextResources.GetText(436, "Lizenznummer");
            // 
            // listBox_Licences
            // 
            this.listBox_Licences.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_Licences.Location = new System.Drawing.Point(354, 24);
            this.listBox_Licences.Name = "listBox_Licences";
            this.listBox_Licences.Size = new System.Drawing.Size(216, 225);
            this.listBox_Licences.Sorted = true;
            this.listBox_Licences.TabIndex = 20;
            this.listBox_Licences.SelectedIndexChanged += new System.EventHandler(this.listBox_Licences_SelectedIndexChanged);
            // 
            // lb_Licences
            // 
            this.lb_Licences.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lb_Licences.Location = new System.Drawing.Point(351, 5);
            this.lb_Licences.Name = "lb_Licences";
            this.lb_Licences.Size = new System.Drawing.Size(144, 16);
            this.lb_Licences.TabIndex = 0;
            this.lb_Licences.Text = TextResources.GetText(459, "Installierte Lizenzen:");
            // 
            // tx_LicType
            // 
            this.tx_LicType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_LicType.Location = new System.Drawing.Point(26, 24);
            this.tx_LicType.MaxLength = 3;
            this.tx_LicType.Name = "tx_LicType";
            this.tx_LicType.Size = new System.Drawing.Size(32, 20);
            this.tx_LicType.TabIndex = 1;
            this.tx_LicType.Click += new System.EventHandler(this.tx_Licence_Numbers_Click);
            this.tx_LicType.Enter += new System.EventHandler(this.tx_Licence_Numbers_Click);
            this.tx_LicType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Tx_LicType_KeyDown);
            // 
            // tx_LicOptions
            // 
            this.tx_LicOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_LicOptions.Location = new System.Drawing.Point(164, 24);
            this.tx_LicOptions.MaxLength = 5;
            this.tx_LicOptions.Name = "tx_LicOptions";
            this.tx_LicOptions.Size = new System.Drawing.Size(32, 20);
            this.tx_LicOptions.TabIndex = 3;
            this.tx_LicOptions.Click += new System.EventHandler(this.tx_Licence_Numbers_Click);
            this.tx_LicOptions.Enter += new System.EventHandler(this.tx_Licence_Numbers_Click);
            // 
            // tx_LicNb
            // 
            this.tx_LicNb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_LicNb.Location = new System.Drawing.Point(76, 24);
            this.tx_LicNb.MaxLength = 8;
            this.tx_LicNb.Name = "tx_LicNb";
            this.tx_LicNb.Size = new System.Drawing.Size(72, 20);
            this.tx_LicNb.TabIndex = 2;
            this.tx_LicNb.Click += new System.EventHandler(this.tx_Licence_Numbers_Click);
            this.tx_LicNb.Enter += new System.EventHandler(this.tx_Licence_Numbers_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(60, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(16, 32);
            this.label1.TabIndex = 0;
            this.label1.Text = ".";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(148, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(18, 32);
            this.label2.TabIndex = 0;
            this.label2.Text = ".";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tx_licCode1
            // 
            this.tx_licCode1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_licCode1.Location = new System.Drawing.Point(26, 64);
            this.tx_licCode1.MaxLength = 3;
            this.tx_licCode1.Name = "tx_licCode1";
            this.tx_licCode1.Size = new System.Drawing.Size(32, 20);
            this.tx_licCode1.TabIndex = 4;
            this.tx_licCode1.TextChanged += new System.EventHandler(this.tx_licCode1_TextChanged);
            this.tx_licCode1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Tx_licCode1_KeyDown);
            // 
            // tx_LicCode2
            // 
            this.tx_LicCode2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_LicCode2.Location = new System.Drawing.Point(66, 64);
            this.tx_LicCode2.MaxLength = 3;
            this.tx_LicCode2.Name = "tx_LicCode2";
            this.tx_LicCode2.Size = new System.Drawing.Size(32, 20);
            this.tx_LicCode2.TabIndex = 5;
            this.tx_LicCode2.TextChanged += new System.EventHandler(this.tx_LicCode2_TextChanged);
            // 
            // tx_licCode3
            // 
            this.tx_licCode3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_licCode3.Location = new System.Drawing.Point(106, 64);
            this.tx_licCode3.MaxLength = 3;
            this.tx_licCode3.Name = "tx_licCode3";
            this.tx_licCode3.Size = new System.Drawing.Size(32, 20);
            this.tx_licCode3.TabIndex = 6;
            this.tx_licCode3.TextChanged += new System.EventHandler(this.tx_licCode3_TextChanged);
            // 
            // tx_LicCode4
            // 
            this.tx_LicCode4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_LicCode4.Location = new System.Drawing.Point(146, 64);
            this.tx_LicCode4.MaxLength = 3;
            this.tx_LicCode4.Name = "tx_LicCode4";
            this.tx_LicCode4.Size = new System.Drawing.Size(32, 20);
            this.tx_LicCode4.TabIndex = 7;
            this.tx_LicCode4.TextChanged += new System.EventHandler(this.tx_LicCode4_TextChanged);
            // 
            // tx_licCode5
            // 
            this.tx_licCode5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_licCode5.Location = new System.Drawing.Point(186, 64);
            this.tx_licCode5.MaxLength = 3;
            this.tx_licCode5.Name = "tx_licCode5";
            this.tx_licCode5.Size = new System.Drawing.Size(32, 20);
            this.tx_licCode5.TabIndex = 8;
            this.tx_licCode5.TextChanged += new System.EventHandler(this.tx_licCode5_TextChanged);
            // 
            // lb_LicenseCode
            // 
            this.lb_LicenseCode.Location = new System.Drawing.Point(26, 48);
            this.lb_LicenseCode.Name = "lb_LicenseCode";
            this.lb_LicenseCode.Size = new System.Drawing.Size(200, 16);
            this.lb_LicenseCode.TabIndex = 13;
            this.lb_LicenseCode.Text = TextResources.GetText(460, "Aktivierungscode");
            // 
            // lb_RequestNb
            // 
            this.lb_RequestNb.Location = new System.Drawing.Point(26, 326);
            this.lb_RequestNb.Name = "lb_RequestNb";
            this.lb_RequestNb.Size = new System.Drawing.Size(232, 16);
            this.lb_RequestNb.TabIndex = 19;
            this.lb_RequestNb.Text = TextResources.GetText(461, "Registrierungs-Anfrage-Nummer");
            this.lb_RequestNb.Visible = false;
            // 
            // tx_request5
            // 
            this.tx_request5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_request5.Location = new System.Drawing.Point(186, 342);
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
            this.tx_request4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_request4.Location = new System.Drawing.Point(146, 342);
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
            this.tx_request3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_request3.Location = new System.Drawing.Point(106, 342);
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
            this.tx_request2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_request2.Location = new System.Drawing.Point(66, 342);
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
            this.tx_request1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_request1.Location = new System.Drawing.Point(26, 342);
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
            this.lb_grantNb.Location = new System.Drawing.Point(26, 372);
            this.lb_grantNb.Name = "lb_grantNb";
            this.lb_grantNb.Size = new System.Drawing.Size(200, 16);
            this.lb_grantNb.TabIndex = 25;
            this.lb_grantNb.Text = TextResources.GetText(462, "Freigabenummer");
            this.lb_grantNb.Visible = false;
            // 
            // tx_grant5
            // 
            this.tx_grant5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_grant5.Location = new System.Drawing.Point(186, 388);
            this.tx_grant5.MaxLength = 3;
            this.tx_grant5.Name = "tx_grant5";
            this.tx_grant5.Size = new System.Drawing.Size(32, 20);
            this.tx_grant5.TabIndex = 17;
            this.tx_grant5.Visible = false;
            this.tx_grant5.TextChanged += new System.EventHandler(this.tx_grant5_TextChanged);
            // 
            // tx_grant4
            // 
            this.tx_grant4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_grant4.Location = new System.Drawing.Point(146, 388);
            this.tx_grant4.MaxLength = 3;
            this.tx_grant4.Name = "tx_grant4";
            this.tx_grant4.Size = new System.Drawing.Size(32, 20);
            this.tx_grant4.TabIndex = 16;
            this.tx_grant4.Visible = false;
            this.tx_grant4.TextChanged += new System.EventHandler(this.tx_grant4_TextChanged);
            // 
            // tx_grant3
            // 
            this.tx_grant3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_grant3.Location = new System.Drawing.Point(106, 388);
            this.tx_grant3.MaxLength = 3;
            this.tx_grant3.Name = "tx_grant3";
            this.tx_grant3.Size = new System.Drawing.Size(32, 20);
            this.tx_grant3.TabIndex = 15;
            this.tx_grant3.Visible = false;
            this.tx_grant3.TextChanged += new System.EventHandler(this.tx_grant3_TextChanged);
            // 
            // tx_grant2
            // 
            this.tx_grant2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_grant2.Location = new System.Drawing.Point(66, 388);
            this.tx_grant2.MaxLength = 3;
            this.tx_grant2.Name = "tx_grant2";
            this.tx_grant2.Size = new System.Drawing.Size(32, 20);
            this.tx_grant2.TabIndex = 14;
            this.tx_grant2.Visible = false;
            this.tx_grant2.TextChanged += new System.EventHandler(this.tx_grant2_TextChanged);
            // 
            // tx_grant1
            // 
            this.tx_grant1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_grant1.Location = new System.Drawing.Point(26, 388);
            this.tx_grant1.MaxLength = 3;
            this.tx_grant1.Name = "tx_grant1";
            this.tx_grant1.Size = new System.Drawing.Size(32, 20);
            this.tx_grant1.TabIndex = 13;
            this.tx_grant1.Visible = false;
            this.tx_grant1.TextChanged += new System.EventHandler(this.tx_grant1_TextChanged);
            // 
            // bt_Register
            // 
            this.bt_Register.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_Register.Image = ((System.Drawing.Image)(resources.GetObject("bt_Register.Image")));
            this.bt_Register.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.bt_Register.Location = new System.Drawing.Point(242, 385);
            this.bt_Register.Name = "bt_Register";
            this.bt_Register.Size = new System.Drawing.Size(110, 26);
            this.bt_Register.TabIndex = 18;
            this.bt_Register.Text = TextResources.GetText(733, "&Registrieren");
            this.bt_Register.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bt_Register.Click += new System.EventHandler(this.bt_Register_Click);
            // 
            // bt_RegisterTest
            // 
            this.bt_RegisterTest.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_RegisterTest.Location = new System.Drawing.Point(26, 417);
            this.bt_RegisterTest.Name = "bt_RegisterTest";
            this.bt_RegisterTest.Size = new System.Drawing.Size(326, 26);
            this.bt_RegisterTest.TabIndex = 19;
            this.bt_RegisterTest.Text = TextResources.GetText(2359, "&Testmodus ohne Registrierung (max. 28 Tage)");
            this.bt_RegisterTest.Click += new System.EventHandler(this.bt_RegisterTest_Click);
            // 
            // lb_name
            // 
            this.lb_name.Location = new System.Drawing.Point(26, 125);
            this.lb_name.Name = "lb_name";
            this.lb_name.Size = new System.Drawing.Size(304, 16);
            this.lb_name.TabIndex = 29;
            this.lb_name.Text = TextResources.GetText(1483, "Lizenz-Eigentümer Name / Firma");
            // 
            // tx_name
            // 
            this.tx_name.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_name.Location = new System.Drawing.Point(26, 141);
            this.tx_name.MaxLength = 40;
            this.tx_name.Name = "tx_name";
            this.tx_name.Size = new System.Drawing.Size(312, 20);
            this.tx_name.TabIndex = 9;
            this.tx_name.TextChanged += new System.EventHandler(this.tx_name_TextChanged);
            // 
            // lb_plz
            // 
            this.lb_plz.Location = new System.Drawing.Point(26, 164);
            this.lb_plz.Name = "lb_plz";
            this.lb_plz.Size = new System.Drawing.Size(80, 16);
            this.lb_plz.TabIndex = 31;
            this.lb_plz.Text = TextResources.GetText(466, "Postleitzahl");
            // 
            // tx_plz
            // 
            this.tx_plz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_plz.Location = new System.Drawing.Point(26, 180);
            this.tx_plz.MaxLength = 10;
            this.tx_plz.Name = "tx_plz";
            this.tx_plz.Size = new System.Drawing.Size(80, 20);
            this.tx_plz.TabIndex = 10;
            this.tx_plz.TextChanged += new System.EventHandler(this.tx_plz_TextChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(130, 166);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(208, 16);
            this.label3.TabIndex = 33;
            this.label3.Text = TextResources.GetText(467, "Ort");
            this.label3.Click += new System.EventHandler(this.label3_Click);
            // 
            // tx_ort
            // 
            this.tx_ort.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_ort.Location = new System.Drawing.Point(130, 182);
            this.tx_ort.MaxLength = 40;
            this.tx_ort.Name = "tx_ort";
            this.tx_ort.Size = new System.Drawing.Size(208, 20);
            this.tx_ort.TabIndex = 11;
            this.tx_ort.TextChanged += new System.EventHandler(this.tx_ort_TextChanged);
            // 
            // lb_email
            // 
            this.lb_email.Location = new System.Drawing.Point(26, 206);
            this.lb_email.Name = "lb_email";
            this.lb_email.Size = new System.Drawing.Size(232, 16);
            this.lb_email.TabIndex = 35;
            this.lb_email.Text = TextResources.GetText(468, "E-Mail-Adresse");
            // 
            // tx_email
            // 
            this.tx_email.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_email.Location = new System.Drawing.Point(26, 222);
            this.tx_email.MaxLength = 60;
            this.tx_email.Name = "tx_email";
            this.tx_email.Size = new System.Drawing.Size(312, 20);
            this.tx_email.TabIndex = 12;
            this.tx_email.TextChanged += new System.EventHandler(this.tx_email_TextChanged);
            // 
            // tx_request6
            // 
            this.tx_request6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_request6.Location = new System.Drawing.Point(226, 342);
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
            this.lb_meldung.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lb_meldung.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lb_meldung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_meldung.ForeColor = System.Drawing.Color.Red;
            this.lb_meldung.Location = new System.Drawing.Point(26, 256);
            this.lb_meldung.Name = "lb_meldung";
            this.lb_meldung.Size = new System.Drawing.Size(544, 59);
            this.lb_meldung.TabIndex = 38;
            this.lb_meldung.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // dropDownPanelTestRenewal
            // 
            this.dropDownPanelTestRenewal.AutoHeight = true;
            this.dropDownPanelTestRenewal.AutoCollapseDelay = -1;
            this.dropDownPanelTestRenewal.Controls.Add(this.tx_requestRenewal6);
            this.dropDownPanelTestRenewal.Controls.Add(this.tx_requestRenewal5);
            this.dropDownPanelTestRenewal.Controls.Add(this.tx_requestRenewal4);
            this.dropDownPanelTestRenewal.Controls.Add(this.tx_requestRenewal3);
            this.dropDownPanelTestRenewal.Controls.Add(this.tx_requestRenewal2);
            this.dropDownPanelTestRenewal.Controls.Add(this.tx_requestRenewal1);
            this.dropDownPanelTestRenewal.Controls.Add(this.lb_RequestRenewal);
            this.dropDownPanelTestRenewal.Controls.Add(this.txRenewal6);
            this.dropDownPanelTestRenewal.Controls.Add(this.bt_Renewal);
            this.dropDownPanelTestRenewal.Controls.Add(this.txRenewal5);
            this.dropDownPanelTestRenewal.Controls.Add(this.txRenewal4);
            this.dropDownPanelTestRenewal.Controls.Add(this.txRenewal3);
            this.dropDownPanelTestRenewal.Controls.Add(this.txRenewal2);
            this.dropDownPanelTestRenewal.Controls.Add(this.txRenewal1);
            this.dropDownPanelTestRenewal.EnableHeaderMenu = true;
            this.dropDownPanelTestRenewal.ExpandAnimationSpeed = DradeVik.Windows.Forms.Controls.AnimationSpeed.Fast;
            this.dropDownPanelTestRenewal.Expanded = true;
            this.dropDownPanelTestRenewal.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dropDownPanelTestRenewal.HeaderHeight = 20;
            this.dropDownPanelTestRenewal.HeaderIconNormal = null;
            this.dropDownPanelTestRenewal.HeaderIconOver = null;
            this.dropDownPanelTestRenewal.HeaderText = TextResources.GetText(4237, "Testmodus Verlängerung");
            this.dropDownPanelTestRenewal.HomeLocation = new System.Drawing.Point(26, 96);
            this.dropDownPanelTestRenewal.HotTrackStyle = DradeVik.Windows.Forms.Controls.HotTrackStyle.None;
            this.dropDownPanelTestRenewal.Location = new System.Drawing.Point(26, 96);
            this.dropDownPanelTestRenewal.ManageControls = false;
            this.dropDownPanelTestRenewal.Moveable = false;
            this.dropDownPanelTestRenewal.Name = "dropDownPanelTestRenewal";
            this.dropDownPanelTestRenewal.RoundedCorners = true;
            this.dropDownPanelTestRenewal.Size = new System.Drawing.Size(326, 107);
            this.dropDownPanelTestRenewal.TabIndex = 41;
            this.dropDownPanelTestRenewal.StatusChanged += new DradeVik.Windows.Forms.Controls.DropDownPanel.DropDownPanelEventHandler(this.dropDownPanelTestRenewal_StatusChanged);
            // 
            // tx_requestRenewal6
            // 
            this.tx_requestRenewal6.AcceptsTab = true;
            this.tx_requestRenewal6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_requestRenewal6.Location = new System.Drawing.Point(206, 21);
            this.tx_requestRenewal6.MaxLength = 3;
            this.tx_requestRenewal6.Name = "tx_requestRenewal6";
            this.tx_requestRenewal6.ReadOnly = true;
            this.tx_requestRenewal6.Size = new System.Drawing.Size(32, 20);
            this.tx_requestRenewal6.TabIndex = 44;
            this.tx_requestRenewal6.TabStop = false;
            // 
            // tx_requestRenewal5
            // 
            this.tx_requestRenewal5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_requestRenewal5.Location = new System.Drawing.Point(166, 21);
            this.tx_requestRenewal5.MaxLength = 3;
            this.tx_requestRenewal5.Name = "tx_requestRenewal5";
            this.tx_requestRenewal5.ReadOnly = true;
            this.tx_requestRenewal5.Size = new System.Drawing.Size(32, 20);
            this.tx_requestRenewal5.TabIndex = 42;
            this.tx_requestRenewal5.TabStop = false;
            // 
            // tx_requestRenewal4
            // 
            this.tx_requestRenewal4.AcceptsTab = true;
            this.tx_requestRenewal4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_requestRenewal4.Location = new System.Drawing.Point(126, 21);
            this.tx_requestRenewal4.MaxLength = 3;
            this.tx_requestRenewal4.Name = "tx_requestRenewal4";
            this.tx_requestRenewal4.ReadOnly = true;
            this.tx_requestRenewal4.Size = new System.Drawing.Size(32, 20);
            this.tx_requestRenewal4.TabIndex = 41;
            this.tx_requestRenewal4.TabStop = false;
            // 
            // tx_requestRenewal3
            // 
            this.tx_requestRenewal3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_requestRenewal3.Location = new System.Drawing.Point(86, 21);
            this.tx_requestRenewal3.MaxLength = 3;
            this.tx_requestRenewal3.Name = "tx_requestRenewal3";
            this.tx_requestRenewal3.ReadOnly = true;
            this.tx_requestRenewal3.Size = new System.Drawing.Size(32, 20);
            this.tx_requestRenewal3.TabIndex = 40;
            this.tx_requestRenewal3.TabStop = false;
            // 
            // tx_requestRenewal2
            // 
            this.tx_requestRenewal2.AcceptsReturn = true;
            this.tx_requestRenewal2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_requestRenewal2.Location = new System.Drawing.Point(46, 21);
            this.tx_requestRenewal2.MaxLength = 3;
            this.tx_requestRenewal2.Name = "tx_requestRenewal2";
            this.tx_requestRenewal2.ReadOnly = true;
            this.tx_requestRenewal2.Size = new System.Drawing.Size(32, 20);
            this.tx_requestRenewal2.TabIndex = 39;
            this.tx_requestRenewal2.TabStop = false;
            // 
            // tx_requestRenewal1
            // 
            this.tx_requestRenewal1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tx_requestRenewal1.Location = new System.Drawing.Point(6, 21);
            this.tx_requestRenewal1.MaxLength = 3;
            this.tx_requestRenewal1.Name = "tx_requestRenewal1";
            this.tx_requestRenewal1.ReadOnly = true;
            this.tx_requestRenewal1.Size = new System.Drawing.Size(32, 20);
            this.tx_requestRenewal1.TabIndex = 38;
            this.tx_requestRenewal1.TabStop = false;
            // 
            // lb_RequestRenewal
            // 
            this.lb_RequestRenewal.Location = new System.Drawing.Point(3, 2);
            this.lb_RequestRenewal.Name = "lb_RequestRenewal";
            this.lb_RequestRenewal.Size = new System.Drawing.Size(232, 16);
            this.lb_RequestRenewal.TabIndex = 43;
            this.lb_RequestRenewal.Text = TextResources.GetText(4238, "Verlängerungs-Anfrage-Nummer");
            // 
            // txRenewal6
            // 
            this.txRenewal6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txRenewal6.Location = new System.Drawing.Point(206, 49);
            this.txRenewal6.MaxLength = 3;
            this.txRenewal6.Name = "txRenewal6";
            this.txRenewal6.Size = new System.Drawing.Size(32, 20);
            this.txRenewal6.TabIndex = 20;
            // 
            // bt_Renewal
            // 
            this.bt_Renewal.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_Renewal.Location = new System.Drawing.Point(244, 46);
            this.bt_Renewal.Name = "bt_Renewal";
            this.bt_Renewal.Size = new System.Drawing.Size(79, 24);
            this.bt_Renewal.TabIndex = 19;
            this.bt_Renewal.Text = TextResources.GetText(4239, "&Verlängern");
            this.bt_Renewal.Click += new System.EventHandler(this.bt_Renewal_Click);
            // 
            // txRenewal5
            // 
            this.txRenewal5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txRenewal5.Location = new System.Drawing.Point(165, 49);
            this.txRenewal5.MaxLength = 3;
            this.txRenewal5.Name = "txRenewal5";
            this.txRenewal5.Size = new System.Drawing.Size(32, 20);
            this.txRenewal5.TabIndex = 18;
            this.txRenewal5.TextChanged += new System.EventHandler(this.txRenewal5_TextChanged);
            // 
            // txRenewal4
            // 
            this.txRenewal4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txRenewal4.Location = new System.Drawing.Point(125, 49);
            this.txRenewal4.MaxLength = 3;
            this.txRenewal4.Name = "txRenewal4";
            this.txRenewal4.Size = new System.Drawing.Size(32, 20);
            this.txRenewal4.TabIndex = 17;
            this.txRenewal4.TextChanged += new System.EventHandler(this.txRenewal4_TextChanged);
            // 
            // txRenewal3
            // 
            this.txRenewal3.AcceptsReturn = true;
            this.txRenewal3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txRenewal3.Location = new System.Drawing.Point(85, 49);
            this.txRenewal3.MaxLength = 3;
            this.txRenewal3.Name = "txRenewal3";
            this.txRenewal3.Size = new System.Drawing.Size(32, 20);
            this.txRenewal3.TabIndex = 16;
            this.txRenewal3.TextChanged += new System.EventHandler(this.txRenewal3_TextChanged);
            // 
            // txRenewal2
            // 
            this.txRenewal2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txRenewal2.Location = new System.Drawing.Point(45, 49);
            this.txRenewal2.MaxLength = 3;
            this.txRenewal2.Name = "txRenewal2";
            this.txRenewal2.Size = new System.Drawing.Size(32, 20);
            this.txRenewal2.TabIndex = 15;
            this.txRenewal2.TextChanged += new System.EventHandler(this.txRenewal2_TextChanged);
            // 
            // txRenewal1
            // 
            this.txRenewal1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txRenewal1.Location = new System.Drawing.Point(5, 49);
            this.txRenewal1.MaxLength = 3;
            this.txRenewal1.Name = "txRenewal1";
            this.txRenewal1.Size = new System.Drawing.Size(32, 20);
            this.txRenewal1.TabIndex = 14;
            this.txRenewal1.TextChanged += new System.EventHandler(this.txRenewal1_TextChanged);
            // 
            // button_close
            // 
            this.button_close.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_close.Image = ((System.Drawing.Image)(resources.GetObject("button_close.Image")));
            this.button_close.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_close.Location = new System.Drawing.Point(434, 417);
            this.button_close.Name = "button_close";
            this.button_close.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.button_close.Size = new System.Drawing.Size(136, 26);
            this.button_close.TabIndex = 40;
            this.button_close.Text = TextResources.GetText(731, "S&chließen");
            this.button_close.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_close.Click += new System.EventHandler(this.OnClick_button_close);
            // 
            // bt_LicDelete
            // 
            this.bt_LicDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_LicDelete.Image = ((System.Drawing.Image)(resources.GetObject("bt_LicDelete.Image")));
            this.bt_LicDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bt_LicDelete.Location = new System.Drawing.Point(434, 385);
            this.bt_LicDelete.Name = "bt_LicDelete";
            this.bt_LicDelete.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.bt_LicDelete.Size = new System.Drawing.Size(136, 26);
            this.bt_LicDelete.TabIndex = 39;
            this.bt_LicDelete.Text = TextResources.GetText(1484, "Lizenz &löschen");
            this.bt_LicDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bt_LicDelete.Click += new System.EventHandler(this.bt_LicDelete_Click);
            // 
            // FormLicence
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(578, 451);
            this.Controls.Add(this.dropDownPanelTestRenewal);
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
            this.Text = TextResources.GetText(470, "TachoPlus Lizenzierung und Registrierung");
            this.Activated += new System.EventHandler(this.FormLicence_Activated);
            this.Load += new System.EventHandler(this.FormLicence_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.dropDownPanelTestRenewal.ResumeLayout(false);
            this.dropDownPanelTestRenewal.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private void FormLicence_Load(object sender, System.EventArgs e)
        {
            //Anzeige Wegen durchs Close() sofort schliessen
            dropDownPanelTestRenewal.AutoCollapseDelay = 1;
            dropDownPanelTestRenewal.AutoCollapseDelay = -1;//AutoCollapse aus

            // Prefills the owner fields from the current-user registry key that save_userdata
            // writes. A missing value gives the empty default, which checkMinimumFields at the end
            // of Load then flags.
            tx_name.Text = (string) DradeVik.Tplus.Utils.RegistryUtils.ReadValue(DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER, "SOFTWARE\\DradeVik\\TachoPlus\\{56146_32191_54689_2315}", "Name", "");
            tx_plz.Text = (string) DradeVik.Tplus.Utils.RegistryUtils.ReadValue(DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER, "SOFTWARE\\DradeVik\\TachoPlus\\{56146_32191_54689_2315}", "Zip", "");
            tx_ort.Text = (string) DradeVik.Tplus.Utils.RegistryUtils.ReadValue(DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER, "SOFTWARE\\DradeVik\\TachoPlus\\{56146_32191_54689_2315}", "Place", "");
            tx_email.Text = (string) DradeVik.Tplus.Utils.RegistryUtils.ReadValue(DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER, "SOFTWARE\\DradeVik\\TachoPlus\\{56146_32191_54689_2315}", "Email", "");

            // Hidden first because FillList, called next, shows the panel again when an
            // unregistered type 16 licence exists. Reversing these two lines would hide the panel
            // in that case too.
            dropDownPanelTestRenewal.Hide();
            FillList();
            lb_meldung.Text = TextResources.GetText(1485, "Für eine neue Lizenz füllen Sie obige Felder aus!\nFür die Aktivierung bereits installierter Lizenzen wählen Sie rechts eine Lizenz aus!");
            try
            {
                // Selecting the first entry raises SelectedIndexChanged, which copies that licence
                // into the number fields. When the list is empty the setter throws
                // ArgumentOutOfRangeException, and the empty catch leaves the selection unset.
                listBox_Licences.SelectedIndex = 0;
            }
            catch
            {
            }
            //wenn Felder schon ausgefüllt, rotes X löschen
            checkMinimumFields(sender, e);
        }

        //Automatische Registrierung (u.a. vom Button "Register" auf dem FormLicence-Dialog gestartet)
        public void automaticRegistration()
        {
            // Parameterless entry point for the RegisterLicense delegate; it always runs in
            // threaded mode.
            automaticRegistration(true);
        }

        /// <summary>
        /// Registers every licence that is not deleted and has at most 29 days left, with one
        /// server call each. With threading true it pauses after each call and reports each result,
        /// and finally code 99, to the UI through Invoke. With threading false it runs silently and
        /// sends no UI callbacks. The request string is placed in the requestStr field before each
        /// call, so the handler checks the matching licence.
        /// </summary>
        public void automaticRegistration(bool threading)
        {
            int ErrorCode = 0;
            string ReleaseNumber = String.Empty;
            DradeVik.Tplus.Licenses.LicenceUtils.LicenceRegistration m_lr = new DradeVik.Tplus.Licenses.LicenceUtils.LicenceRegistration();
            string extmicrowarestr = "";
            foreach (Licence lic1 in LicenceCollection.AllLicences)
            {
                if (!lic1.Deleted) //gelöschte Lizenzen nicht registrieren
                {
                    // 29 days is the same threshold FillList uses to label an entry as not
                    // registered. A newly inserted licence has ValidUntil one minute in the past,
                    // so its difference is slightly negative and it is selected here.
                    if ((lic1.ValidUntil - DateTime.UtcNow).TotalDays <= 29 || lic1.Deleted)
                    {
                        if (lic1 != null)
                        {
                            // Stored in the field rather than a local so the UI-thread handler,
                            // called synchronously below, can compare the returned release number
                            // with this exact request.
                            requestStr = lic1.GetRequestStr();
                            // Direct connection: all proxy arguments are passed as empty strings.
                            if (!MainApp.InternetConn.IsProxyUsed)
                            {
                                m_lr.registrateSOAP(requestStr, string.Format("{0}", lic1.LicenceNumber), string.Format("{0}", lic1.LicenceType), Application.ProductVersion, Environment.OSVersion.Version.ToString(), Environment.OSVersion.VersionString, extmicrowarestr, tx_name.Text, MainProperties.Fname, MainProperties.Name, tx_plz.Text, "",
                                    "", "", tx_email.Text, "", "", "", "", "", out ReleaseNumber, out ErrorCode);
                                if (threading)
                                {
                                    // Half-second pause between server requests, applied only on
                                    // the worker thread so a synchronous caller is not delayed.
                                    Thread.Sleep(500);
                                }
                            }
                            else
                            {
                                string password = "";
                                string proxyname = "";
                                string proxyport = "";
                                // When the connection supplies no proxy object, the host name and
                                // port are taken from the settings host text instead.
                                IWebProxy prox = MainApp.InternetConn.Proxy;
                                DradeVik.CryptIO c = new DradeVik.CryptIO(MainProperties.ApplicationName);
                                if (prox == null)
                                {
                                    // For a host of "host:8080" the split gives name "host" and
                                    // port "8080". Without a colon the port stays empty.
                                    if (MainProperties.GSetting.PaneProxy.Host.Contains(":")) //wenn Port im proxy enthalten
                                    {
                                        proxyname = MainProperties.GSetting.PaneProxy.Host.Split(':')[0];
                                        proxyport = MainProperties.GSetting.PaneProxy.Host.Split(':')[1];
                                    }
                                    else
                                    {
                                        proxyname = MainProperties.GSetting.PaneProxy.Host;
                                    }
                                }

                                try
                                {
                                    // If the stored password cannot be decrypted, the catch sends
                                    // an empty password instead of stopping the run.
                                    password = c.decryptString(MainProperties.GSetting.PaneProxy.Password);
                                }
                                catch
                                {
                                    password = "";
                                }
                                // Proxy variant: it also passes the port, the user name (only when
                                // the connection reports that authentication is needed), the
                                // password, the host name and the proxy object.
                                m_lr.registrateSOAP(requestStr, string.Format("{0}", lic1.LicenceNumber), string.Format("{0}", lic1.LicenceType), Application.ProductVersion, Environment.OSVersion.Version.ToString(), Environment.OSVersion.VersionString, extmicrowarestr, tx_name.Text, MainProperties.Fname, MainProperties.Name, tx_plz.Text, "",
                                    "", "", tx_email.Text, proxyport, MainApp.InternetConn.ProxyAuthenticationNeeded ? MainProperties.GSetting.PaneProxy.Username : "", password, "", proxyname, prox, out ReleaseNumber, out ErrorCode);
                                if (threading)
                                {
                                    Thread.Sleep(500);
                                }
                            }

                            try
                            {
                                // Control.Invoke blocks this worker until the handler has
                                // finished, so requestStr cannot be overwritten by the next
                                // licence while it is being checked.
                                if (threading)
                                {
                                    bt_Register.Invoke(new UpdateInterfaceRegistrationCallback(this.errorhandler_automaticRegistration), new object[] { ReleaseNumber, ErrorCode, lic1 });
                                }
                            }
                            catch
                            {
                                // Any failure while reporting is turned into code -1, which the
                                // handler shows as a connection error.
                                if (threading)
                                {
                                    bt_Register.Invoke(new UpdateInterfaceRegistrationCallback(this.errorhandler_automaticRegistration), new object[] { "", -1, null });
                                }
                            }
                        }

                    }
                }
            }
            // Runs once after the loop, whatever each licence's result was, and also in
            // non-threaded mode.
            Licenceing mylc = new Licenceing(); //Löst aus, daß beim nächsten Programmstart die Chipkarte neu gesichert wird.
            mylc.SetNeedsInit();
            try
            {
                if (threading)
                {
                    // Final signal: the handler stops the spinner, enables the dialog's button and
                    // refreshes the list.
                    bt_Register.Invoke(new UpdateInterfaceRegistrationCallback(this.errorhandler_automaticRegistration), new object[] { "", 99, null }); //99: Registrierung abeschlossen
                }
            }
            catch
            {
                if (threading)
                {
                    bt_Register.Invoke(new UpdateInterfaceRegistrationCallback(this.errorhandler_automaticRegistration), new object[] { "", -1, null });
                }
            }
        }

        /// <summary>
        /// Creates the status dialog on first use and updates it on later calls. The first call
        /// uses only Title, Label and Buttontext and ignores ItemText, ShowProgress and
        /// ShowBtCancel. Later calls ignore Title, keep the old label when Label is empty, and add
        /// a list line only when ItemText is not empty.
        /// </summary>
        private void updateStatusUIStatusDialog(string Label, string ItemText, string Title, bool ShowProgress, bool ShowBtCancel, string Buttontext)
        {

            if (waitForm == null || waitForm.IsDisposed)
            {
                waitForm = new StatusDialog(Title, Label, Buttontext);
                waitForm.Show();
                waitForm.BringToFront();
            }
            else
            {
                waitForm.Show();
                if (Label != "")
                {
                    waitForm.label_status.Text = Label;
                }
                waitForm.spinningProgress.Enabled = ShowProgress;
                waitForm.button.Enabled = ShowBtCancel;
                if (ItemText != "")
                {
                    waitForm.AddItemToList(ItemText, false);
                }
                waitForm.BringToFront();
            }
        }

        //Fehlerausgabe bei automatic Registering
        private void errorhandler_automaticRegistration(string ReleaseNumber, int ErrorCode, Licence lic)
        {
            // Runs on the UI thread for each server result and shows one line in the status
            // dialog. Code 0 is checked against the request string; 1, 2, 11, 14, 15 and any other
            // code each get their own message; 99 ends the run. Every case except -1 rebuilds the
            // list afterwards.
            string releasenumber = ReleaseNumber;
            switch (ErrorCode)
            {
                case -1:
                    if (waitForm != null)
                    {
                        updateStatusUIStatusDialog("", TextResources.GetText(2623, "Verbindungsfehler !"), "", true, false, "OK");
                    }
                    break;
                case 0:
                    // Spaces are stripped, so "123 456" becomes "123456" before the transform.
                    releasenumber = releasenumber.Replace(" ", "");
                    releasenumber = LicenceUtils.EnCrypt10to10_v2(releasenumber);
                    // The transformed release number must equal the first 13 characters of the
                    // request that was sent for this licence. If it does not, the licence stays
                    // unregistered and is reported as having an invalid grant code.
                    if (((requestStr.Length >= 15)) && (releasenumber == requestStr.Substring(0, 13)))
                    {
                        // Types 93 and 5 get 182 days, auto-reporter licences get 30 and all
                        // others get 3650. The 30-day value is only one day above the 29-day
                        // threshold, so such a licence counts as unregistered again a day later.
                        if (lic.LicenceType == 93 || lic.LicenceType == 5)
                            lic.ValidUntil = DateTime.UtcNow.AddDays(182);
                        else if (lic.IsAutoReporter)
                            lic.ValidUntil = DateTime.UtcNow.AddDays(30);
                        else
                            lic.ValidUntil = DateTime.UtcNow.AddDays(3650);
                        // Set just before now, because listBox_Licences_SelectedIndexChanged
                        // rejects licences numbered 80000 or above whose LastAccess lies in the
                        // future.
                        lic.LastAccess = DateTime.UtcNow.AddMinutes(-1.0);
                        // Chooses the flag for WriteToRegistry: true for enterprise or cloud
                        // setups and for the listed type and option combinations (for example type
                        // 90 with options 2 or more, or type 16 with options 10 or more),
                        // otherwise false. bt_Register_Click repeats this test, and both copies
                        // must stay identical.
                        if (LicenceFlags.IsEnterprise || LicenceFlags.IsCloud
                            || (lic.LicenceType >= 40 && lic.LicenceType <= 49)
                            || (lic.LicenceType >= 61 && lic.LicenceType <= 69)
                            || lic.LicenceType == 81 || lic.LicenceType == 31
                            || (lic.LicenceType == 90 && lic.LicenceOptions >= 2)
                            || lic.LicenceType == 95 || lic.LicenceType == 96
                            || (lic.LicenceType == 16 && lic.LicenceOptions >= 10))
                        {
                            Licenceing.WriteToRegistry(true);
                        }
                        else
                            Licenceing.WriteToRegistry(false);

                        if (waitForm != null)
                        {
                            updateStatusUIStatusDialog("", TextResources.GetText(2624, "Registrierung Lizenz-Nr.: {0} erfolgreich !", lic.LicenceNumber), "", true, false, "OK");
                        }
                        // Rebuilds the list so the entry now shows as registered, because its
                        // ValidUntil is more than 29 days ahead.
                        FillList();
                         
                    }
                    else
                    {
                        if (waitForm != null)
                        {
                            updateStatusUIStatusDialog("", TextResources.GetText(2598, "Freigabecode für die Lizenz-Nr.: {0} ungültig ! ", lic.LicenceNumber), "", true, false, "OK");
                        }
                        FillList();
                    }
                    break;
                case 1:
                    if (waitForm != null)
                    {
                        // Code 1 from the server gives the same message as the default case, but
                        // keeps the spinner running and the button disabled.
                        updateStatusUIStatusDialog("", TextResources.GetText(2599, "Unbekannter Fehler ! "), "", true, false, "OK");
                    }
                    FillList();
                    break;
                case 2:
                    if (waitForm != null)
                    {
                        updateStatusUIStatusDialog("", TextResources.GetText(2600, "Lizenz-Nr.: {0} ist eine Testlizenz ! ", lic.LicenceNumber), "", true, false, "OK");
                    }
                    FillList();
                    break;
                case 11:
                    if (waitForm != null)
                    {
                        updateStatusUIStatusDialog("", TextResources.GetText(2601, "Lizenz-Nr.: {0} hat die Anzahl max. Registrierungen erreicht ! ", lic.LicenceNumber), "", true, false, "OK");
                    }
                    FillList();
                    break;
                case 14:
                    if (waitForm != null)
                    {
                        updateStatusUIStatusDialog("", TextResources.GetText(2602, "Lizenz-Nr.: {0} ist nicht gültig ! ", lic.LicenceNumber), "", true, false, "OK");
                    }
                    FillList();
                    break;
                case 15:
                    if (waitForm != null)
                    {
                        updateStatusUIStatusDialog("", TextResources.GetText(2603, "Lizenz-Nr.: {0} wurde gelöscht ! ", lic.LicenceNumber), "", true, false, "OK");
                    }
                    FillList();
                    break;
                case 99:
                    if (waitForm != null)
                    {
                        // Closing status: the label is replaced, the spinner stops and the button
                        // is enabled so the user can close the dialog.
                        updateStatusUIStatusDialog(TextResources.GetText(2604, "Registrierung abgeschlossen"), "", "", false, true, "OK");
                    }
                    FillList();
                    break;
                default:
                    if (waitForm != null)
                    {
                        // Unknown codes also stop the spinner and enable the button, so the dialog
                        // does not stay stuck.
                        updateStatusUIStatusDialog("", TextResources.GetText(2599, "Unbekannter Fehler ! "), "", false, true, "OK");
                    }
                    FillList();
                    break;
            }
        }

        private static void FinishedRegister(IAsyncResult result)
        {
            // Gets the RegisterLicense delegate back from the async result and calls EndInvoke to
            // complete the BeginInvoke call. Any exception thrown by automaticRegistration is
            // rethrown here, on the callback thread.
            RegisterLicense asyncOperation = (RegisterLicense)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate;
            asyncOperation.EndInvoke(result);
        }

        //Bedingung dass "Registrieren" Button ausgeführt wird
        private void checkMinimumFields(object sender, System.EventArgs e)
        {
            // Runs the four validators once so that error icons match the current text, for
            // example after Load has filled the fields from the registry.
            tx_name_TextChanged(sender, e);
            tx_plz_TextChanged(sender, e);
            tx_ort_TextChanged(sender, e);
            tx_email_TextChanged(sender, e);
        }

        /// <summary>
        /// Validates the licence number and owner data, saves the owner data, and inserts the
        /// licence if the activation code matches. The next step depends on whether the request row
        /// is visible. If it is hidden, a choice dialog starts a background registration or shows
        /// the request and grant rows. If it is visible, the typed grant code is checked against
        /// requestStr.
        /// </summary>
        private void bt_Register_Click(object sender, System.EventArgs e)
        {
            string cTmp;
            try
            {
                // Builds the 13-digit licence string: type 7, number 1234 and options 2 give
                // "0070001234002". Empty or non-numeric fields throw, and the method stops with a
                // message.
                cTmp = string.Format("{0:000}{1:0000000}{2:000}", Convert.ToInt32(tx_LicType.Text), Convert.ToInt64(tx_LicNb.Text), Convert.ToInt32(tx_LicOptions.Text));
            }
            catch
            {
                MessageBox.Show(TextResources.GetText(472, "Fehlerhafte Lizenznummer"));
                return;
            }

            LicenceUtils.crypt10to10(cTmp);

            // Any error text left on a TextBox stops registration here, before the owner data is
            // saved.
            if (ErrorsinErrorProviderPending(true))
                return;

            // The owner data is saved before registration, so it is kept even if registration
            // later fails.
            save_userdata();
            Licence l = LicenceCollection.AllLicences.GetLicence(Convert.ToInt32(tx_LicType.Text), Convert.ToInt32(tx_LicNb.Text));
            if (l == null) // Wenn Lizenz noch nicht installiert wurde!
            {
                // For a licence that is not installed yet, the five activation boxes are joined,
                // transformed, and must equal the 13-digit licence string built above.
                string cCheck = LicenceUtils.encrypt10to10(tx_licCode1.Text + tx_LicCode2.Text + tx_licCode3.Text + tx_LicCode4.Text + tx_licCode5.Text);
                if (cTmp != cCheck)
                {
                    MessageBox.Show(TextResources.GetText(480, "Fehlerhafter Lizenzcode oder Lizenznummer"));
                    tx_licCode1.Focus();
                    return;
                }
                //Hier wird registriert ....
                Licence licNew = new Licence
                {
                    LicenceType = Convert.ToInt32(tx_LicType.Text),
                    LicenceNumber = Convert.ToInt32(tx_LicNb.Text),
                    LicenceOptions = Convert.ToInt32(tx_LicOptions.Text),

                    ValidUntil = DateTime.UtcNow.AddMinutes(-1)
                };

                // Inserts the licence with ValidUntil in the past, so it counts as unregistered in
                // FillList and is picked up by automaticRegistration. It is then written to the
                // registry.
                Licenceing.InsertLicence(licNew);
                FillList();
                Licenceing.WriteToRegistry();
            }

            // Looked up again so a licence inserted just above is found.
            l = LicenceCollection.AllLicences.GetLicence(Convert.ToInt32(tx_LicType.Text), Convert.ToInt32(tx_LicNb.Text));
            if (l != null)
            {
                // A hidden request row means no request has been shown yet. Once case 2 makes it
                // visible, the next click takes the grant branch, until HideRequest2 hides the row
                // again.
                if (!tx_request1.Visible) // Registrierungsformular nicht sichtbar
                {
                    // Cancelling the choice dialog leaves the form unchanged.
                    FormLicenceSelectTypRegister formChoise = new FormLicenceSelectTypRegister();
                    if (formChoise.ShowDialog() == DialogResult.OK)
                    {
                        switch (formChoise.ReturnValue)
                        {
                            case 0: //automatisch registrieren
                                // The status dialog must exist before the background run starts,
                                // because results arriving while waitForm is null are not shown.
                                updateStatusUIStatusDialog(TextResources.GetText(478, "Lizenzen werden registriert..."), "", "", true, false, "OK");
                                // Runs automaticRegistration on a thread-pool thread;
                                // FinishedRegister completes the call.
                                new RegisterLicense(this.automaticRegistration).BeginInvoke(new AsyncCallback(FinishedRegister), null);
                                break;
                            case 1: //Registrierungsseite im Browser öffnen
                                Browser_Registrierung();
                                // The browser option also shows the phone form, so the request
                                // number is on screen while the web form is filled in.
                                goto case 2;
                            case 2: //Registrierungsformular rein
                                lb_RequestNb.Visible = true;
                                tx_request1.Visible = true;
                                tx_request2.Visible = true;
                                tx_request3.Visible = true;
                                tx_request4.Visible = true;
                                tx_request5.Visible = true;
                                tx_request6.Visible = true;

                                // The request string is split into six 3-character groups, so it
                                // must have at least 18 characters. The same value is stored in
                                // requestStr for the grant check on the next click.
                                requestStr = l.GetRequestStr();
                                tx_request1.Text = requestStr.Substring(0, 3);
                                tx_request2.Text = requestStr.Substring(3, 3);
                                tx_request3.Text = requestStr.Substring(6, 3);
                                tx_request4.Text = requestStr.Substring(9, 3);
                                tx_request5.Text = requestStr.Substring(12, 3);
                                tx_request6.Text = requestStr.Substring(15, 3);
                                lb_meldung.Text = TextResources.GetText(1487, "Rufen Sie Telefon\n0041 00 000 00 00 (8:00-12:00, 13:30-17:00)\nan und geben Sie die Registrierungs-Anfrage-Nummer durch. Sie erhalten umgehend die Freigabenummer.");
                                lb_grantNb.Visible = true;
                                tx_grant1.Visible = true;
                                tx_grant2.Visible = true;
                                tx_grant3.Visible = true;
                                tx_grant4.Visible = true;
                                tx_grant5.Visible = true;
                                break;
                            case 3:
                                break;
                            default:
                                updateStatusUIStatusDialog(TextResources.GetText(478, "Lizenzen werden registriert..."), "", "", true, false, "OK");
                                new RegisterLicense(this.automaticRegistration).BeginInvoke(new AsyncCallback(FinishedRegister), null);
                                break;
                        }
                    }
                }
                else // Grant Nummer soll eingegeben werden
                {
                    // Joins the five grant boxes, up to 15 digits, and applies the same transform
                    // used for the server's release number.
                    string cGrant = tx_grant1.Text + tx_grant2.Text + tx_grant3.Text + tx_grant4.Text + tx_grant5.Text;
                    cGrant = LicenceUtils.EnCrypt10to10_v2(cGrant);

                    // Same comparison as code 0 in errorhandler_automaticRegistration: the
                    // transformed grant must equal the first 13 characters of the request shown.
                    // The validity periods and the registry flag below must match that handler.
                    if (((requestStr.Length >= 15)) && (cGrant == requestStr.Substring(0, 13)))
                    {
                        if (l.LicenceType == 93 || l.LicenceType == 5)
                            l.ValidUntil = DateTime.UtcNow.AddDays(182);
                        else if (l.IsAutoReporter)
                            l.ValidUntil = DateTime.UtcNow.AddDays(30);
                        else
                            l.ValidUntil = DateTime.UtcNow.AddDays(3650);
                        l.LastAccess = DateTime.UtcNow.AddMinutes(-1.0);
                        FillList();
                        if (LicenceFlags.IsEnterprise || LicenceFlags.IsCloud
                            || (l.LicenceType >= 40 && l.LicenceType <= 49)
                            || (l.LicenceType >= 61 && l.LicenceType <= 69)
                            || l.LicenceType == 81 || l.LicenceType == 31
                            || (l.LicenceType == 90 && l.LicenceOptions >= 2)
                            || l.LicenceType == 95 || l.LicenceType == 96
                            || (l.LicenceType == 16 && l.LicenceOptions >= 10))
                        {
                            Licenceing.WriteToRegistry(true);
                        }
                        else
                            Licenceing.WriteToRegistry(false);
                        MessageBox.Show(TextResources.GetText(2626, "Registrierung erfolgreich !"));
                        // After a successful grant, the dialog is closed.
                        Dispose();
                    }
                    else
                        MessageBox.Show(TextResources.GetText(1488, "Freigabecode ungültig !"));
                }
            }
        }

        /// <summary>
        /// Writes the four owner fields to the same key that Load reads, whatever their contents.
        /// The close button calls it only when validation passes.
        /// </summary>
        private void save_userdata()
        {
            
            DradeVik.Tplus.Utils.RegistryUtils.WriteValue(DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER, "SOFTWARE\\DradeVik\\TachoPlus\\{56146_32191_54689_2315}", "Name", tx_name.Text, true);
            DradeVik.Tplus.Utils.RegistryUtils.WriteValue(DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER, "SOFTWARE\\DradeVik\\TachoPlus\\{56146_32191_54689_2315}", "Zip", tx_plz.Text, true);
            DradeVik.Tplus.Utils.RegistryUtils.WriteValue(DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER, "SOFTWARE\\DradeVik\\TachoPlus\\{56146_32191_54689_2315}", "Place", tx_ort.Text, true);
            DradeVik.Tplus.Utils.RegistryUtils.WriteValue(DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER, "SOFTWARE\\DradeVik\\TachoPlus\\{56146_32191_54689_2315}", "Email", tx_email.Text, true);
        }

        /// <summary>
        /// Makes every plain Panel, CheckBox and Label on the form transparent, except the message
        /// label, which keeps its yellow background. Only exact type matches count, so subclasses
        /// and controls inside containers are not changed.
        /// </summary>
        private void FormLicence_Activated(object sender, System.EventArgs e)
        {
            foreach (Control ctl in this.Controls)
            {
                if (ctl != lb_meldung)
                {
                    if ((ctl.GetType() == typeof(System.Windows.Forms.Panel)) || (ctl.GetType() == typeof(System.Windows.Forms.CheckBox)) || (ctl.GetType() == typeof(System.Windows.Forms.Label)))
                        ctl.BackColor = Color.Transparent;
                }
            }
        }

        /// <summary>
        /// Collects the error texts of all TextBoxes through the helper and returns true if any are
        /// pending. The combined message is shown only when showMessage is true, so the close
        /// button can check without showing a popup.
        /// </summary>
        public bool ErrorsinErrorProviderPending(bool showMessage)
        {
            string messaheHelp;
            bool ret = DradeVik.Tplus.ControlExtensions.ErrorsinErrorProviderPending(this, typeof(TextBox), errorProvider, out messaheHelp);
            if (ret & showMessage)
                MessageBoxEx.Show(messaheHelp);
            return ret;
        }

        /// <summary>
        /// Shows or hides the activation-code row. It is shown when a licence-number box is clicked
        /// or entered, and hidden when an installed licence is picked from the list, whose code is
        /// not checked again.
        /// </summary>
        private void EnableDisableActivationFields(bool enable)
        {
            lb_LicenseCode.Visible = enable;
            tx_licCode1.Visible = enable;
            tx_LicCode2.Visible = enable;
            tx_licCode3.Visible = enable;
            tx_LicCode4.Visible = enable;
            tx_licCode5.Visible = enable;
        }

        /// <summary>
        /// Hides the request and grant rows. This returns bt_Register_Click to the choice-dialog
        /// branch.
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
        /// Rebuilds the list from all licences that are not deleted; because the list is sorted,
        /// entries appear by type, number and options. It also shows the renewal panel when an
        /// unregistered type 16 licence is found and puts the renewal end date on the test button.
        /// The panel is never hidden here, so the caller decides the starting state.
        /// </summary>
        private void FillList()
        {
            listBox_Licences.Items.Clear();

            if (LicenceCollection.AllLicences != null)
            {
                foreach (Licence l in LicenceCollection.AllLicences)
                {
                    if (!l.Deleted) //gelöschte Lizenzen nicht anzeigen
                    {
                        // Type 7, number 1234, options 2 with 5 extra days give "007.0001234.002
                        // (5)". The selection handler relies on these fixed positions.
                        string cTmp = string.Format("{0:000}.{1:0000000}.{2:000} ({3})", l.LicenceType, l.LicenceNumber, l.LicenceOptions, l.GetExtraDays());
                        // More than 29 days of validity counts as registered. Ten years after a
                        // grant is registered; one minute in the past is not.
                        if ((l.ValidUntil - DateTime.UtcNow).TotalDays > 29)
                        {
                            cTmp = cTmp + " " + TextResources.GetText(481, "Registriert");
                        }
                        else
                        {
                            cTmp = cTmp + " " + TextResources.GetText(482, "nicht Registriert");
                            if (l.LicenceType == 16)
                            {
                                ShowHideDropDownPanelTestRenewal(false);
                            }
                        }
                        listBox_Licences.Items.Add(cTmp);
                    }

                }
            }
            // Once a renewal exists, the test button shows its end date instead of the fixed
            // 28-day text.
            if (Licenceing.Renewal != null)
            {
                bt_RegisterTest.Text = TextResources.GetText(4240, "&Testmodus ohne Registrierung (bis am {0})", Licenceing.Renewal.ValidUntil.Date.ToShortDateString());
            }
        }

        /// <summary>
        /// Passing true hides the panel and false shows it.
        /// </summary>
        private void ShowHideDropDownPanelTestRenewal(bool Hide)
        {
            if (Hide)
            {
                dropDownPanelTestRenewal.Hide();
            }
            else
            {
                dropDownPanelTestRenewal.Show();
            }


        }
        //Anzeige wenn Lizenz ausgwählt um gewisse Eingaben zu sperren
        private void listBox_Licences_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // No selection, for example after Items.Clear, gives an empty Text; the handler then
            // does nothing.
            if (listBox_Licences.Text == "")
                return;
            // Parses the fixed positions of the FillList text: "007.0001234.002 (5) …" gives type
            // 7 (chars 0–2), number 1234 (chars 4–10) and options 2 (chars 12–14).
            int nLicType = Convert.ToInt32(listBox_Licences.Text.Substring(0, 3));
            int nLicNumber = Convert.ToInt32(listBox_Licences.Text.Substring(4, 7));
            int nLicOption = Convert.ToInt32(listBox_Licences.Text.Substring(12, 3));
            // ToString removes the leading zeros, so the boxes show "7", "1234" and "2". The
            // Convert calls in the Register and Delete handlers read these values the same way.
            tx_LicType.Text = nLicType.ToString();
            tx_LicNb.Text = nLicNumber.ToString();
            tx_LicOptions.Text = nLicOption.ToString();
            Licence l = LicenceCollection.AllLicences.GetLicence(nLicType, nLicNumber);
            // The renewal panel is visible only while a type 16 licence is selected.
            if (nLicType != 16)
            {
                this.dropDownPanelTestRenewal.Visible = false;
            }
            else
            {
                this.dropDownPanelTestRenewal.Visible = true;

            }
            // For licences numbered 80000 or above, a LastAccess later than now blocks the
            // selection. The user sees the time it becomes valid again, in display time, and the
            // request and activation rows stay as they were.
            if (l.LastAccess > DateTime.UtcNow && l.LicenceNumber >= 80000)
            {
                DateTime HelpDate = TimeUtils.ToDisplaytime(l.LastAccess, MainProperties.ShowUtc, MainProperties.GSetting.PaneUser.UserTimeZone);
                MessageBox.Show(TextResources.GetText(1489, "Lizenz ungültig wegen Zeitverstellung am PC !\n Gültig wieder ab {0:dd.MM.yy HH:mm}", HelpDate), MainProperties.ApplicationName);
                return;
            }
            l.GetExtraDays();
            // Selecting an installed licence hides the request, grant and activation rows, so the
            // next Register click starts with the choice dialog.
            HideRequest2();
            EnableDisableActivationFields(false);
        }

        /// <summary>
        /// The grant boxes move the cursor forward after three characters; the last box hands focus
        /// to the Register button.
        /// </summary>
        private void tx_grant1_TextChanged(object sender, System.EventArgs e)
        {
            if (tx_grant1.Text.Length >= 3)
                tx_grant2.Focus();
        }

        private void tx_grant2_TextChanged(object sender, System.EventArgs e)
        {
            if (tx_grant2.Text.Length >= 3)
                tx_grant3.Focus();
        }

        private void tx_grant3_TextChanged(object sender, System.EventArgs e)
        {
            if (tx_grant3.Text.Length >= 3)
                tx_grant4.Focus();
        }

        private void tx_grant4_TextChanged(object sender, System.EventArgs e)
        {
            if (tx_grant4.Text.Length >= 3)
                tx_grant5.Focus();
        }

        private void tx_grant5_TextChanged(object sender, System.EventArgs e)
        {
            if (tx_grant5.Text.Length >= 3)
                bt_Register.Focus();
        }

        /// <summary>
        /// The activation boxes move the cursor forward after three characters; the fifth box moves
        /// to the owner name field.
        /// </summary>
        private void tx_licCode1_TextChanged(object sender, System.EventArgs e)
        {
            if (tx_licCode1.Text.Length >= 3)
                tx_LicCode2.Focus();
        }

        private void tx_LicCode2_TextChanged(object sender, System.EventArgs e)
        {
            if (tx_LicCode2.Text.Length >= 3)
                tx_licCode3.Focus();
        }

        private void tx_licCode3_TextChanged(object sender, System.EventArgs e)
        {
            if (tx_licCode3.Text.Length >= 3)
                tx_LicCode4.Focus();
        }

        private void tx_LicCode4_TextChanged(object sender, System.EventArgs e)
        {
            if (tx_LicCode4.Text.Length >= 3)
                tx_licCode5.Focus();
        }

        private void tx_licCode5_TextChanged(object sender, System.EventArgs e)
        {
            if (tx_licCode5.Text.Length >= 3)
                tx_name.Focus();
        }

        /// <summary>
        /// Closes the dialog without registering anything, so unregistered licences stay in test
        /// mode.
        /// </summary>
        private void bt_RegisterTest_Click(object sender, System.EventArgs e)
        {
            Dispose();
        }

        /// <summary>
        /// Removes the licence in the number fields after a Yes/No confirmation, then saves and
        /// refreshes the list. It proceeds only when CheckRegistred accepts the type and options
        /// fields. Parse errors and any exception from the removal are swallowed.
        /// </summary>
        private void bt_LicDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (LicenceUtils.CheckRegistred(Convert.ToInt32(tx_LicType.Text), Convert.ToInt32(tx_LicOptions.Text)))
                {
                    if (MessageBox.Show(TextResources.GetText(484, "Sind sie sicher? Wollen wirklich diese Lizenz entfernen ?"), MainProperties.ApplicationName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // The licence is found by type and number, like everywhere else in this
                        // form.
                        Licenceing.Remove(Convert.ToInt32(tx_LicType.Text), Convert.ToInt32(tx_LicNb.Text));
                        Licenceing.WriteToRegistry();
                        FillList();
                    }
                }
                else
                    MessageBox.Show(TextResources.GetText(1490, "Nur registrierte Lizenzen können gelöscht werden!"), MainProperties.ApplicationName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the owner data only when no field has a pending error, so invalid input is not
        /// saved. The dialog closes either way.
        /// </summary>
        private void OnClick_button_close(object sender, System.EventArgs e)
        {
            if (!ErrorsinErrorProviderPending(false))
                save_userdata();
            Close();
            Dispose(true);
        }

        //Registrierungs-Seite aufrufen
        private void Browser_Registrierung()
        {
            try
            {
                // German UI language opens the German registration page, and any other language
                // opens the English one.
                if (TextResources.CurrentLangCode == "DEU")
                {
                    System.Diagnostics.Process.Start("http://registration.example/registrationde.aspx");
                }
                else
                {
                    System.Diagnostics.Process.Start("http://registration.example/registrationen.aspx");
                }
            }
            catch
            {
                // Process.Start fails when no program is registered for web links, so only a
                // warning is shown.
                MessageBox.Show(TextResources.GetText(2358, "Kein Internet-Browser installiert um dem Link zu folgen"), TextResources.GetText(3665, "Fehler"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }

        private void label3_Click(object sender, System.EventArgs e)
        {

        }

        private void textBox4_TextChanged(object sender, System.EventArgs e)
        {
            if (txRenewal1.Text.Length >= 3)
                txRenewal2.Focus();
        }

        /// <summary>
        /// Reads the renewal number from six boxes, stores it through Renewal and the registry
        /// helper, then refreshes the list and collapses the panel again. The panel is collapsed
        /// even when parsing or storing fails, but not when the boxes are not numeric.
        /// </summary>
        private void bt_Renewal_Click(object sender, EventArgs e)
        {
            string cRenewalNr;
            try
            {
                // Each box is zero-padded to three digits, so "7", "12", "345", "1", "0", "99"
                // give "007012345001000099". An empty or non-numeric box throws and leads to the
                // message below.
                cRenewalNr = string.Format("{0:000}{1:000}{2:000}{3:000}{4:000}{5:000}",
                            Convert.ToInt32(txRenewal1.Text),
                            Convert.ToInt32(txRenewal2.Text),
                            Convert.ToInt32(txRenewal3.Text),
                            Convert.ToInt32(txRenewal4.Text),
                            Convert.ToInt32(txRenewal5.Text),
                            Convert.ToInt32(txRenewal6.Text));
            }
            catch (Exception)
            {
                MessageBox.Show(TextResources.GetText(4241, "Fehlerhafte Test-Verlängerungsnummer"));
                return;
            }
            Renewal renT = new Renewal();
            // Short-circuit: the registry write runs only if the string is accepted. The success
            // message is shown only when both succeed.
            if (renT.SetRenewalFromStr(cRenewalNr) && LicenceUtils.WriteRenewalToRegistry(renT))
            {
                MessageBoxEx.Show(TextResources.GetText(4242, "Testverlängerung erfolgreich gespeichert.{0}Der Testmodus ist bis am {1} freigeschaltet.", Environment.NewLine, Licenceing.Renewal.ValidUntil.Date.ToShortDateString()));
            }
            // FillList updates the test button to the new end date; ShowOnlyRenewalPanel(false)
            // re-enables the form.
            FillList();
            ShowOnlyRenewalPanel(false);
        }

        private void dropDownPanelTestRenewal_StatusChanged(object sender, DradeVik.Windows.Forms.Controls.DropDownPanelEventArgs e)
        {
            // Expanding the panel disables the rest of the form, and collapsing it enables the
            // form again.
            this.ShowOnlyRenewalPanel(dropDownPanelTestRenewal.Expanded);
        }

        /// <summary>
        /// For type 16 only, enables or disables every direct form control of the listed types
        /// except the renewal panel. Because the renewal boxes and button are children of the
        /// panel, they stay usable. When activated it also fills the six renewal request boxes from
        /// the licence's request string, which must have at least 18 characters.
        /// </summary>
        private void ShowOnlyRenewalPanel(bool active)
        {
            try
            {
                // An empty or non-numeric type field makes the method do nothing.
                if (Convert.ToInt32(tx_LicType.Text) != 16)
                    return;
            }
            catch
            {
                return;
            }

            foreach (Control ctl in this.Controls)
            {
                if (ctl != dropDownPanelTestRenewal)
                {
                    // Exact type comparison; controls of other or derived types keep their state.
                    if ((ctl.GetType() == typeof(System.Windows.Forms.Panel)) ||
                      (ctl.GetType() == typeof(System.Windows.Forms.CheckBox)) ||
                      (ctl.GetType() == typeof(System.Windows.Forms.Label)) ||
                      (ctl.GetType() == typeof(System.Windows.Forms.Button)) ||
                      (ctl.GetType() == typeof(System.Windows.Forms.TextBox)) ||
                      (ctl.GetType() == typeof(System.Windows.Forms.ListBox)))
                    {
                        ctl.Enabled = !active;
                    }
                }
            }
            Licence l = LicenceCollection.AllLicences.GetLicence(Convert.ToInt32(tx_LicType.Text), Convert.ToInt32(tx_LicNb.Text));
            if (l != null && active)
            {
                string cTmp = l.GetRequestStr();
                tx_requestRenewal1.Text = cTmp.Substring(0, 3);
                tx_requestRenewal2.Text = cTmp.Substring(3, 3);
                tx_requestRenewal3.Text = cTmp.Substring(6, 3);
                tx_requestRenewal4.Text = cTmp.Substring(9, 3);
                tx_requestRenewal5.Text = cTmp.Substring(12, 3);
                tx_requestRenewal6.Text = cTmp.Substring(15, 3);
            }
            // When deactivating, the delay is briefly set to 1 and then back to -1, the same way
            // Load does it, so the panel collapses.
            if (!active)
            {
                //Anzeige wegen durchs Close() sofort schliessen
                dropDownPanelTestRenewal.AutoCollapseDelay = 1;
                dropDownPanelTestRenewal.AutoCollapseDelay = -1;//AutoCollapse aus
            }

        }

        /// <summary>
        /// The renewal boxes move the cursor forward after three characters; the sixth box has no
        /// handler, so focus stays there.
        /// </summary>
        private void txRenewal1_TextChanged(object sender, System.EventArgs e)
        {
            if (txRenewal1.Text.Length >= 3)
                txRenewal2.Focus();
        }

        private void txRenewal2_TextChanged(object sender, System.EventArgs e)
        {
            if (txRenewal2.Text.Length >= 3)
                txRenewal3.Focus();
        }

        private void txRenewal3_TextChanged(object sender, System.EventArgs e)
        {
            if (txRenewal3.Text.Length >= 3)
                txRenewal4.Focus();
        }

        private void txRenewal4_TextChanged(object sender, System.EventArgs e)
        {
            if (txRenewal4.Text.Length >= 3)
                txRenewal5.Focus();
        }

        private void txRenewal5_TextChanged(object sender, System.EventArgs e)
        {
            if (txRenewal5.Text.Length >= 3)
                txRenewal6.Focus();
        }

        private void tx_Licence_Numbers_Click(object sender, System.EventArgs e)
        {
            // Clicking or entering any licence-number box shows the activation row again, ready
            // for a new licence.
            this.EnableDisableActivationFields(true);
        }

        private void tx_plz_TextChanged(object sender, System.EventArgs e)
        {
            // At least 4 characters are required; any text of 4 or more clears the error, so
            // "1234" passes.
            if (this.tx_plz.Text.Length < 4)
            {
                errorProvider.SetError(tx_plz, TextResources.GetText(474, "Bitte Postleitzahl eingeben (min. 4 Zeichen) !"));
                return;
            }
            errorProvider.SetError(tx_plz, "");
        }

        private void tx_ort_TextChanged(object sender, System.EventArgs e)
        {
            // At least 2 characters are required for the place.
            if (this.tx_ort.Text.Length < 2)
            {
                errorProvider.SetError(tx_ort, TextResources.GetText(475, "Bitte Ort eingeben (min. 2 Zeichen) !"));
                return;
            }
            errorProvider.SetError(tx_ort, "");
        }

        private void tx_email_TextChanged(object sender, System.EventArgs e)
        {
            int pos = tx_email.Text.IndexOf("@");
            int posp = -1;
            if (pos > 0)
                posp = tx_email.Text.IndexOf(".", pos);
            if (this.tx_email.Text.Length < 6 || pos < 1 || posp < pos + 1)
            {
                errorProvider.SetError(tx_email, TextResources.GetText(476, "Bitte korrekte E-Mail-Adresse eingeben (min. 6 Zeichen) !"));
                return;
            }
            errorProvider.SetError(tx_email, "");
        }

        private void tx_name_TextChanged(object sender, System.EventArgs e)
        {
            // At least 5 characters are required for the owner name.
            if (this.tx_name.Text.Length < 5)
            {
                errorProvider.SetError(tx_name, TextResources.GetText(1486, "Bitte Lizenzeigentümer-Name eingeben (min. 5 Zeichen) !"));
                return;
            }
            errorProvider.SetError(tx_name, "");
        }
        //CTRL+V-drücken um Lizenz einzugeben
        private void Tx_LicType_KeyDown(object sender, KeyEventArgs e)
        {
            // On Ctrl+V alone, text such as "7.1234.2" is split at the dots. The three fields are
            // filled only when there are exactly three parts and each parses as an integer; the
            // parts are trimmed before use. Any clipboard error is swallowed.
            if (e.KeyCode == Keys.V && System.Windows.Forms.Control.ModifierKeys == Keys.Control)
            {
                try
                {
                    string[] currentText = Clipboard.GetText().Split('.');
                    int i = 0;
                    if (currentText.Length == 3
                    && int.TryParse(currentText[0], out i)
                    && int.TryParse(currentText[1], out i)
                    && int.TryParse(currentText[2], out i))
                    {
                        tx_LicType.Text = currentText[0].Trim();
                        tx_LicNb.Text = currentText[1].Trim();
                        tx_LicOptions.Text = currentText[2].Trim();
                    }

                }
                catch
                { }
            }
        }
        //CTRL+V-drücken um Aktivierungscode einzugeben
        private void Tx_licCode1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.V && System.Windows.Forms.Control.ModifierKeys == Keys.Control)
            {
                try
                {
                    // Text such as "123 456 789 012 345" is split at single spaces. Every part
                    // must have exactly three characters and parse as an integer before the first
                    // five parts go into the activation boxes.
                    string[] currentText = Clipboard.GetText().Split(' ');
                    bool ok = true;
                    int i = 0;
                    foreach (string chr in currentText)
                    {
                        if (!int.TryParse(chr, out i) || chr.Length != 3)
                        {
                            ok = false;
                        }
                    }
                    if (ok)
                    {
                        tx_licCode1.Text = currentText[0];
                        tx_LicCode2.Text = currentText[1];
                        tx_licCode3.Text = currentText[2];
                        tx_LicCode4.Text = currentText[3];
                        tx_licCode5.Text = currentText[4];
                    }
                }
                catch
                {
                }
            }
        }
    }
}
