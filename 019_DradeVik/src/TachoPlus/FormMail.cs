/*
 * Sends one or more files by e-mail through a mail worker, using an account built from the stored
 * SMTP settings. Both constructors build the controls and then call init, which fills the
 * recipient list, sender, file and subject and starts an empty FilesToSend list. A click on the
 * send button checks the licence, falls back to the file shown in the dialog when FilesToSend is
 * empty, and passes the list to SendFiles. SendFiles branches on _useFTP, which the hidden radio
 * buttons or the UseFTP property set. Any mail error is caught there and shown; the form is then
 * enabled again and the click handler keeps the dialog open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using DradeVik.Resources;
using DradeVik.Commons;
using System.Drawing.Printing;

using GaltaFen.DataContract.Infringements;
using System.Net.Mail;
using TachoPlus.Parser;
using System.Xml.Serialization;
using System.Collections.Generic;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using DradeVik.Tplus.Entities;
using TPlus.Wrapper;
using TPlus.Wrapper.Email;
using DradeVik.Tplus.controls.Settings;

namespace TachoPlus {
    public class FormMail : System.Windows.Forms.Form {
        private bool _cancelProcess = false;
        private bool _sendFailed = false;

        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.TextBox textBox_Betreff;
        private System.Windows.Forms.Label lb_Betreff;
        public System.Windows.Forms.TextBox textBox_Datei;
        private System.Windows.Forms.Label lb_Datei;
        private System.Windows.Forms.Label lb_Absender;
        private System.Windows.Forms.Label lb_empfaenger;
        private System.Windows.Forms.Button bt_senden;
        public System.Windows.Forms.ComboBox comboBox_Empfaenger;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtLog;
        private Button bt_abbrechen;
        private ProgressBar progressFTP;
        private RadioButton radioMail;
        private RadioButton radioFTP;
        private Label lbStatus;
        public Label lb_Mitteilung;
        public TextBox textBox_Mitteilung;
        private TextBox textBox_ftpMessage;
        public Label label_ftpMessage;
        /// <summary>
        /// Chooses the branch in SendFiles and what the send button does after sending; it is false
        /// unless radioFTP or UseFTP changes it.
        /// </summary>
        private bool _useFTP=false;
        private TextBox textBox_Absender;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Only the three-argument constructor sets this; nothing in this form reads it.
        /// </summary>
        public ScanData CurrentScanData { get; set; }

        public FormMail(string datei, string betreff) {
            //
            // Required for Windows Form Designer support
            //
            AutoScaleDimensions = new SizeF(6F, 13F);

            InitializeComponent();

            // Must run after InitializeComponent, because init writes into the controls that call
            // creates.
            init(datei, betreff);
        }

        /// <summary>
        /// Initialisiert die Form für Format E-Mail und Organisation E-Mail
        /// </summary>
        /// <param name="datei">PC-Datenfile, das versandt wird</param>
        /// <param name="betreff">Betreff-Text der Mail</param>
        /// <param name="scanData">Scan-Daten, die dem Formular mitgegeben werden</param>
        public FormMail(string datei, string betreff, ScanData scanData) {
            CurrentScanData = scanData;
            //
            // Required for Windows Form Designer support
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            InitializeComponent();
            init(datei, betreff);
        }

        /// <summary>
        /// Fills the dialog from the SMTP settings pane; a repeated call rebuilds the recipient
        /// list but also replaces FilesToSend with a new empty list.
        /// </summary>
        private void init(string file, string subject) {
            comboBox_Empfaenger.Items.Clear();
            // "a@x;b@y;" splits into "a@x", "b@y" and an empty entry, and the empty entry is
            // skipped below.
            string[] commas = TachoPlus.Properties.MainProperties.GSetting.PaneSmtp.Recipients.Split(';');
            foreach (string com in commas) {
                if (!com.Equals("")) {
                    comboBox_Empfaenger.Items.Add(com);
                }
            }
            int defIx = TachoPlus.Properties.MainProperties.GSetting.PaneSmtp.Recipients_defIdx;
            // The stored default index is applied only when it is below the item count; with two
            // recipients and index 2 the recipient text stays empty.
            if (comboBox_Empfaenger.Items.Count > defIx) {
                comboBox_Empfaenger.Text = comboBox_Empfaenger.Items[defIx].ToString().TrimEnd(' ');
            }
            textBox_Absender.Text = TachoPlus.Properties.MainProperties.GSetting.PaneSmtp.User;
            textBox_Datei.Text = file;
            textBox_Betreff.Text = subject;

            // An empty list makes the send button fall back to the path in textBox_Datei; callers
            // can fill it beforehand to send several files.
            FilesToSend = new List<FileInfo>();
        }

        public void SendFiles(List<System.IO.FileInfo> files) {
            if (_useFTP) {
                sendFileFTP(files);
            } else {
                try {
                    _sendFailed = false;
                    sendFileEmail(files);

                    MessageBox.Show(TextResources.GetText(1994, "E-Mail erfolgreich versandt"), "Mail", MessageBoxButtons.OK, MessageBoxIcon.Information);

                } catch (Exception ex) {
                    _sendFailed = true;
                    Enabled = true;
                    // GetBaseException unwraps to the innermost exception, so a server fault from
                    // the CDO component is recognised even when wrapped; other errors show only
                    // their message.
                    if (ex.GetBaseException().Source == "CDO.Message.1") {
                        MessageBox.Show("Server meldet: "+
                                        ex.GetBaseException().Message+Environment.NewLine+
                                        TextResources.GetText(2044, "Dies kann folgende Ursachen haben:") + Environment.NewLine +
                                        "-------------------------------------" + Environment.NewLine +
                                        TextResources.GetText(2045, "- Falscher SMTP-Host (Postausgangsserver)") + Environment.NewLine +
                                        TextResources.GetText(2046, "- Falsche Authentifizierungsart") + Environment.NewLine +
                                        TextResources.GetText(2047, "- Falscher Benutzername/Absender") + Environment.NewLine +
                                        TextResources.GetText(2048, "- Falsches Passwort") + Environment.NewLine +
                                        TextResources.GetText(2049, "- Interne Sicherheitsrichtlinien (Fragen Sie Ihren EDV-Spezialisten)"),
                                        TextResources.GetText(2050, "Fehler Mailversand"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Opens the shared settings window on its mail pane so the user can
                        // correct the SMTP values listed above.
                        SettingsForm2 settingsForm = SettingsForm2.Instance;
                        settingsForm.Show();
                        // Setting TopMost for 200 ms raises the settings window above other
                        // windows, then drops it back to normal stacking. The sleep blocks the UI
                        // thread for that time.
                        settingsForm.TopMost = true;
                        System.Threading.Thread.Sleep(200);
                        settingsForm.TopMost = false;
                        settingsForm.OpenMailPane();
                    } else {
                        MessageBox.Show(ex.GetBaseException().Message, TextResources.GetText(2050, "Fehler Mailversand"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Appends the text as given, with no newline, then moves the caret to the end so the box
        /// scrolls to the newest text.
        /// </summary>
        private void AddTextToLog(string text) {
            this.txtLog.Text = this.txtLog.Text + text;
            this.txtLog.SelectionStart = this.txtLog.Text.Length;
            this.txtLog.ScrollToCaret();
        }

        private void sendFileFTP(FileInfo file) {
            sendFileFTP(new List<FileInfo> { file });
        }

        private void sendFileFTP(List<FileInfo> files) {
        }

        private void sendFileEmail(FileInfo file) {
            sendFileEmail(new List<FileInfo> { file });
        }

        private void sendFileEmail(List<FileInfo> files) {
            // Disables the whole form during the send. Nothing here enables it again; after a
            // success the click handler hides the form, after a failure SendFiles enables it.
            Enabled = false;

            var body = textBox_Mitteilung.Text;
            // The account comes entirely from the stored settings, so the sender shown in
            // textBox_Absender is only a display of the configured user.
            var acc = EmailSettings.GetEmailAccountFromSettings(TachoPlus.Properties.MainProperties.ToCommonProperties(Laws.None));
            // The recipient is the combo text, so an address typed by hand is used as well as one
            // picked from the list.
            var recipients = new EmailAddress(comboBox_Empfaenger.Text);
            MailWorker.Send(acc, body, textBox_Betreff.Text, files, recipients);
        }

        private void bt_senden_Click(object sender, System.EventArgs e) {
            // A driver count of zero means no registration; the dialog ends with Cancel and
            // nothing is sent.
            if (LicenceUtils.getNumberOfDrivers() == 0) {
                System.Windows.Forms.MessageBox.Show(TextResources.GetText(1400, "Diese Funktion konnte nicht, oder\nnur teilweise ausgeführt werden, da die Registrierung\nnicht durchgeführt wurde!"));
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return;
            }
            // A Tag of "end" marks the second click after a transfer: it restores the controls and
            // the "Senden" label, then closes the dialog with OK.
            if (bt_senden.Tag != null) {
                if (bt_senden.Tag.Equals("end")) {
                    bt_abbrechen.Enabled = true;
                    radioFTP.Enabled = true;
                    radioMail.Enabled = true;
                    this.bt_senden.Text = TextResources.GetText(396, "Senden");
                    this.bt_senden.Tag = "send";
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Hide();
                    return;
                }
            }
            // Uses the single file from the dialog only when the caller supplied no files.
            if (FilesToSend.Count == 0) {
                FilesToSend.Add(new FileInfo(textBox_Datei.Text));
            }

            SendFiles(FilesToSend);
            if (_sendFailed) {
                return;
            }
            radioFTP.Enabled = false;
            radioMail.Enabled = false;
            if (UseFTP) {
                this.bt_senden.Text = TextResources.GetText(770, "Beenden");
                this.bt_senden.Tag = "end";
            } else {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Hide();
            }
        }

        /// <summary>
        /// Reads the stream from its current position to the end, adding res XOR byte to res for
        /// each byte. For bytes 1 and 2: 0 + (0^1) = 1, then 1 + (1^2) = 4.
        /// </summary>
        private int getCheckSum(FileStream fIn) {
            int res = 0;
            int bIn;
            while ((bIn = fIn.ReadByte()) != -1) {
                res = res + (res ^ bIn);
            }
            return res;
        }

        private void FormMail_Load(object sender, System.EventArgs e) {
            // Shrinks the form and moves both buttons up to the top of groupBox2, so only the
            // e-mail group shows. Hiding the radio buttons keeps mail as the only mode the user
            // can pick.
            Width = 496;
            Height = 310;
            groupBox2.Visible = false;
            bt_abbrechen.Top = 248;
            bt_senden.Top = 248;

            radioFTP.Checked = false;
            radioMail.Checked = true;
            groupBox1.Enabled = true;
            groupBox2.Enabled = false;

            radioMail.Visible = false;
            radioFTP.Visible = false;
        }

        private void radioMail_CheckedChanged(object sender, System.EventArgs e) {
            // CheckedChanged also fires when a button is unchecked, so each handler acts only for
            // the button that became checked.
            if (radioMail.Checked) {
                groupBox1.Enabled = true;
                groupBox2.Enabled = false;
                _useFTP = false;
            }

        }

        private void radioFTP_CheckedChanged(object sender, System.EventArgs e) {
            if (radioFTP.Checked) {
                groupBox1.Enabled = false;
                groupBox2.Enabled = true;
                _useFTP = true;
            }
        }

        /// <summary>
        /// Callers can set this before showing the dialog; it takes effect because SendFiles reads
        /// _useFTP on every send.
        /// </summary>
        public bool UseFTP {
            get { return _useFTP; }
            set { _useFTP = value; }
        }

        private void FormMail_Activated(object sender, EventArgs e) {

        }

        private void bt_abbrechen_Click(object sender, EventArgs e) {
            _cancelProcess = true;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMail));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox_Absender = new System.Windows.Forms.TextBox();
            this.textBox_Mitteilung = new System.Windows.Forms.TextBox();
            this.lb_Mitteilung = new System.Windows.Forms.Label();
            this.textBox_Betreff = new System.Windows.Forms.TextBox();
            this.lb_Betreff = new System.Windows.Forms.Label();
            this.textBox_Datei = new System.Windows.Forms.TextBox();
            this.lb_Datei = new System.Windows.Forms.Label();
            this.lb_Absender = new System.Windows.Forms.Label();
            this.lb_empfaenger = new System.Windows.Forms.Label();
            this.comboBox_Empfaenger = new System.Windows.Forms.ComboBox();
            this.bt_senden = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label_ftpMessage = new System.Windows.Forms.Label();
            this.textBox_ftpMessage = new System.Windows.Forms.TextBox();
            this.lbStatus = new System.Windows.Forms.Label();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.progressFTP = new System.Windows.Forms.ProgressBar();
            this.bt_abbrechen = new System.Windows.Forms.Button();
            this.radioMail = new System.Windows.Forms.RadioButton();
            this.radioFTP = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.groupBox1.Controls.Add(this.textBox_Absender);
            this.groupBox1.Controls.Add(this.textBox_Mitteilung);
            this.groupBox1.Controls.Add(this.lb_Mitteilung);
            this.groupBox1.Controls.Add(this.textBox_Betreff);
            this.groupBox1.Controls.Add(this.lb_Betreff);
            this.groupBox1.Controls.Add(this.textBox_Datei);
            this.groupBox1.Controls.Add(this.lb_Datei);
            this.groupBox1.Controls.Add(this.lb_Absender);
            this.groupBox1.Controls.Add(this.lb_empfaenger);
            this.groupBox1.Controls.Add(this.comboBox_Empfaenger);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupBox1.Location = new System.Drawing.Point(8, 0);
            this.groupBox1.Name = "groupBox_color";
            this.groupBox1.Size = new System.Drawing.Size(515, 240);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = global::DradeVik.Resources.TextResources.GetText( 356, "E-Mail");
            // 
            // textBox_Absender
            // 
            this.textBox_Absender.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.textBox_Absender.Location = new System.Drawing.Point(80, 48);
            this.textBox_Absender.Name = "textBox_Absender";
            this.textBox_Absender.ReadOnly = true;
            this.textBox_Absender.Size = new System.Drawing.Size(420, 20);
            this.textBox_Absender.TabIndex = 23;
            // 
            // textBox_Mitteilung
            // 
            this.textBox_Mitteilung.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.textBox_Mitteilung.Location = new System.Drawing.Point(80, 120);
            this.textBox_Mitteilung.Multiline = true;
            this.textBox_Mitteilung.Name = "textBox_Mitteilung";
            this.textBox_Mitteilung.Size = new System.Drawing.Size(420, 112);
            this.textBox_Mitteilung.TabIndex = 22;
            // 
            // lb_Mitteilung
            // 
            this.lb_Mitteilung.Location = new System.Drawing.Point(8, 120);
            this.lb_Mitteilung.Name = "lb_Mitteilung";
            this.lb_Mitteilung.Size = new System.Drawing.Size(72, 16);
            this.lb_Mitteilung.TabIndex = 21;
            this.lb_Mitteilung.Text = global::DradeVik.Resources.TextResources.GetText( 401, "Mitteilung:");
            // 
            // textBox_Betreff
            // 
            this.textBox_Betreff.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.textBox_Betreff.Location = new System.Drawing.Point(80, 96);
            this.textBox_Betreff.Name = "textBox_Betreff";
            this.textBox_Betreff.Size = new System.Drawing.Size(420, 20);
            this.textBox_Betreff.TabIndex = 20;
            // 
            // lb_Betreff
            // 
            this.lb_Betreff.Location = new System.Drawing.Point(8, 96);
            this.lb_Betreff.Name = "lb_Betreff";
            this.lb_Betreff.Size = new System.Drawing.Size(72, 16);
            this.lb_Betreff.TabIndex = 19;
            this.lb_Betreff.Text = global::DradeVik.Resources.TextResources.GetText( 400, "Betreff:");
            // 
            // textBox_Datei
            // 
            this.textBox_Datei.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.textBox_Datei.Location = new System.Drawing.Point(80, 72);
            this.textBox_Datei.Name = "textBox_Datei";
            this.textBox_Datei.ReadOnly = true;
            this.textBox_Datei.Size = new System.Drawing.Size(420, 20);
            this.textBox_Datei.TabIndex = 18;
            // 
            // lb_Datei
            // 
            this.lb_Datei.Location = new System.Drawing.Point(8, 72);
            this.lb_Datei.Name = "lb_Datei";
            this.lb_Datei.Size = new System.Drawing.Size(72, 16);
            this.lb_Datei.TabIndex = 17;
            this.lb_Datei.Text = global::DradeVik.Resources.TextResources.GetText( 399, "Datei:");
            // 
            // lb_Absender
            // 
            this.lb_Absender.Location = new System.Drawing.Point(8, 48);
            this.lb_Absender.Name = "lb_Absender";
            this.lb_Absender.Size = new System.Drawing.Size(72, 16);
            this.lb_Absender.TabIndex = 16;
            this.lb_Absender.Text = global::DradeVik.Resources.TextResources.GetText( 398, "Absender:");
            // 
            // lb_empfaenger
            // 
            this.lb_empfaenger.Location = new System.Drawing.Point(8, 24);
            this.lb_empfaenger.Name = "lb_empfaenger";
            this.lb_empfaenger.Size = new System.Drawing.Size(72, 16);
            this.lb_empfaenger.TabIndex = 14;
            this.lb_empfaenger.Text = global::DradeVik.Resources.TextResources.GetText( 1398, "Empfänger:");
            // 
            // comboBox_Empfaenger
            // 
            this.comboBox_Empfaenger.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.comboBox_Empfaenger.Location = new System.Drawing.Point(80, 24);
            this.comboBox_Empfaenger.Name = "comboBox_Empfaenger";
            this.comboBox_Empfaenger.Size = new System.Drawing.Size(420, 21);
            this.comboBox_Empfaenger.TabIndex = 12;
            // 
            // bt_senden
            // 
            this.bt_senden.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.bt_senden.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_senden.Image = global::DradeVik.Resources.ResourceTPlusV2.exportieren_20x20;
            this.bt_senden.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.bt_senden.Location = new System.Drawing.Point(279, 545);
            this.bt_senden.Name = "bt_senden";
            this.bt_senden.Size = new System.Drawing.Size(110, 26);
            this.bt_senden.TabIndex = 13;
            this.bt_senden.Text = global::DradeVik.Resources.TextResources.GetText( 396, "Senden");
            this.bt_senden.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bt_senden.Click += new System.EventHandler(this.bt_senden_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.groupBox2.Controls.Add(this.label_ftpMessage);
            this.groupBox2.Controls.Add(this.textBox_ftpMessage);
            this.groupBox2.Controls.Add(this.lbStatus);
            this.groupBox2.Controls.Add(this.txtLog);
            this.groupBox2.Controls.Add(this.progressFTP);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupBox2.Location = new System.Drawing.Point(8, 248);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(515, 268);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = global::DradeVik.Resources.TextResources.GetText( 1791, "Fabrikam SFTP");
            // 
            // label_ftpMessage
            // 
            this.label_ftpMessage.Location = new System.Drawing.Point(8, 162);
            this.label_ftpMessage.Name = "label_ftpMessage";
            this.label_ftpMessage.Size = new System.Drawing.Size(72, 16);
            this.label_ftpMessage.TabIndex = 24;
            this.label_ftpMessage.Text = global::DradeVik.Resources.TextResources.GetText( 401, "Mitteilung:");
            // 
            // textBox_ftpMessage
            // 
            this.textBox_ftpMessage.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.textBox_ftpMessage.Location = new System.Drawing.Point(8, 181);
            this.textBox_ftpMessage.Multiline = true;
            this.textBox_ftpMessage.Name = "textBox_ftpMessage";
            this.textBox_ftpMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_ftpMessage.Size = new System.Drawing.Size(492, 69);
            this.textBox_ftpMessage.TabIndex = 4;
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(8, 15);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(240, 13);
            this.lbStatus.TabIndex = 3;
            this.lbStatus.Text = global::DradeVik.Resources.TextResources.GetText( 869, "idle");
            // 
            // txtLog
            // 
            this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.txtLog.BackColor = System.Drawing.Color.Silver;
            this.txtLog.Location = new System.Drawing.Point(8, 56);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(492, 96);
            this.txtLog.TabIndex = 2;
            // 
            // progressFTP
            // 
            this.progressFTP.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.progressFTP.Location = new System.Drawing.Point(8, 32);
            this.progressFTP.Name = "progressFTP";
            this.progressFTP.Size = new System.Drawing.Size(492, 16);
            this.progressFTP.Step = 1;
            this.progressFTP.TabIndex = 0;
            // 
            // bt_abbrechen
            // 
            this.bt_abbrechen.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.bt_abbrechen.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.bt_abbrechen.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_abbrechen.Image = global::DradeVik.Resources.ResourceTPlusV3.abbrechen_20;
            this.bt_abbrechen.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.bt_abbrechen.Location = new System.Drawing.Point(404, 545);
            this.bt_abbrechen.Name = "bt_abbrechen";
            this.bt_abbrechen.Size = new System.Drawing.Size(110, 26);
            this.bt_abbrechen.TabIndex = 24;
            this.bt_abbrechen.Text = global::DradeVik.Resources.TextResources.GetText( 176, "Abbrechen");
            this.bt_abbrechen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bt_abbrechen.Click += new System.EventHandler(this.bt_abbrechen_Click);
            // 
            // radioMail
            // 
            this.radioMail.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.radioMail.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.radioMail.Location = new System.Drawing.Point(8, 534);
            this.radioMail.Name = "radioMail";
            this.radioMail.Size = new System.Drawing.Size(152, 16);
            this.radioMail.TabIndex = 25;
            this.radioMail.Text = global::DradeVik.Resources.TextResources.GetText( 870, "Senden per E-Mail");
            this.radioMail.CheckedChanged += new System.EventHandler(this.radioMail_CheckedChanged);
            // 
            // radioFTP
            // 
            this.radioFTP.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.radioFTP.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.radioFTP.Location = new System.Drawing.Point(8, 550);
            this.radioFTP.Name = "radioFTP";
            this.radioFTP.Size = new System.Drawing.Size(152, 16);
            this.radioFTP.TabIndex = 26;
            this.radioFTP.Text = global::DradeVik.Resources.TextResources.GetText( 871, "Senden per FTP");
            this.radioFTP.CheckedChanged += new System.EventHandler(this.radioFTP_CheckedChanged);
            // 
            // FormMail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(535, 583);
            this.Controls.Add(this.radioFTP);
            this.Controls.Add(this.radioMail);
            this.Controls.Add(this.bt_abbrechen);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.bt_senden);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMail";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::DradeVik.Resources.TextResources.GetText( 402, "Fahrerkarte per E-Mail versenden");
            this.Activated += new System.EventHandler(this.FormMail_Activated);
            this.Load += new System.EventHandler(this.FormMail_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Only managed components are released when disposing; the base class disposes the
            // controls.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Properties

        /// <summary>
        /// Files passed to SendFiles in one send; filled by the caller or with the file from
        /// textBox_Datei.
        /// </summary>
        public List<FileInfo> FilesToSend { get; set; }

        #endregion // Properties
    }
}
