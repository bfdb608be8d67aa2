/*
 * Shows an exception as a report in a dialog and lets the user send it by mail, print it, ignore
 * it or abort. The public constructor stores the exception and the installation settings. On Load,
 * GetErrorText builds the report into _errorText, which fills the read-only text box and is reused
 * as the SMTP body and the printed page. Sending goes through the SMTP server in the error report
 * settings when a host is set, and otherwise through a mailto URI handed to the system; a failed
 * SMTP send offers printing instead. Each action button sets DialogResult before disposing the
 * form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Web;

using DradeVik.Configuration;


namespace DradeVik.Windows.Forms
{
    public class ErrorBox : Form
    {
        #region Private Members

        private PictureBox pictureBox_TpLogo;
        private Label label_Header;
        private Label label_ShortDescContainer;
        private Label label_ButtonContainer;
        private Button button_SendReport;
        private Button button_Ignore;
        /// <summary>
        /// Exception shown in the report; an SMTP failure that the user answers with printing
        /// replaces it with a wrapping exception.
        /// </summary>
        private Exception _sysExc;
        /// <summary>
        /// Source of recipients, SMTP host, credentials, license number and support fax; it must be
        /// non-null before Load, since GetErrorText dereferences it.
        /// </summary>
        private Installation _install;
        private Label label_line;
        private ImageList imageList1;
        private TextBox textBox_msg;
        private TextBox textBox_errDetails;
        private Button button_PrintReport;
        private Panel panelTop;
        private Panel panelMain;
        private Panel panelButtons;
        private Button btnAbort;
        private System.ComponentModel.IContainer components;

        #endregion Private Members

        #region Private Methods

        /// <summary>
        /// Besides disposing the component container, which owns imageList1, this drops the
        /// references to the image list, the logo and the installation settings.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                imageList1 = null;
                pictureBox_TpLogo = null;
                _install = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Report text set by GetErrorText; it stays empty until Load has run.
        /// </summary>
        private string _errorText = string.Empty;
        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Docking is resolved in reverse order of adding, so panelMain, added first with Fill,
        /// gets the space left between the bottom button panel and the top header panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorBox));
            this.pictureBox_TpLogo = new System.Windows.Forms.PictureBox();
            this.label_Header = new System.Windows.Forms.Label();
            this.label_line = new System.Windows.Forms.Label();
            this.label_ShortDescContainer = new System.Windows.Forms.Label();
            this.label_ButtonContainer = new System.Windows.Forms.Label();
            this.button_SendReport = new System.Windows.Forms.Button();
            this.button_Ignore = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.textBox_errDetails = new System.Windows.Forms.TextBox();
            this.button_PrintReport = new System.Windows.Forms.Button();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.textBox_msg = new System.Windows.Forms.TextBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnAbort = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_TpLogo)).BeginInit();
            this.panelTop.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox_TpLogo
            // 
            this.pictureBox_TpLogo.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox_TpLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox_TpLogo.BackgroundImage")));
            this.pictureBox_TpLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox_TpLogo.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox_TpLogo.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_TpLogo.Name = "pictureBox_TpLogo";
            this.pictureBox_TpLogo.Size = new System.Drawing.Size(116, 94);
            this.pictureBox_TpLogo.TabIndex = 0;
            this.pictureBox_TpLogo.TabStop = false;
            // 
            // label_Header
            // 
            this.label_Header.BackColor = System.Drawing.Color.Transparent;
            this.label_Header.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label_Header.Location = new System.Drawing.Point(116, 0);
            this.label_Header.Name = "label_Header";
            this.label_Header.Size = new System.Drawing.Size(453, 94);
            this.label_Header.TabIndex = 1;
            this.label_Header.Text = DradeVik.Resources.TextResources.GetText(7256, "Tachoplus error report", new object[0]);
            this.label_Header.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_line
            // 
            this.label_line.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label_line.Location = new System.Drawing.Point(0, 0);
            this.label_line.Name = "label_line";
            this.label_line.Size = new System.Drawing.Size(500, 92);
            this.label_line.TabIndex = 2;
            // 
            // label_ShortDescContainer
            // 
            this.label_ShortDescContainer.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.label_ShortDescContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label_ShortDescContainer.Location = new System.Drawing.Point(0, 92);
            this.label_ShortDescContainer.Name = "label_ShortDescContainer";
            this.label_ShortDescContainer.Size = new System.Drawing.Size(571, 273);
            this.label_ShortDescContainer.TabIndex = 3;
            // 
            // label_ButtonContainer
            // 
            this.label_ButtonContainer.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.label_ButtonContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label_ButtonContainer.Location = new System.Drawing.Point(0, 362);
            this.label_ButtonContainer.Name = "label_ButtonContainer";
            this.label_ButtonContainer.Size = new System.Drawing.Size(571, 47);
            this.label_ButtonContainer.TabIndex = 7;
            // 
            // button_SendReport
            // 
            this.button_SendReport.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.button_SendReport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_SendReport.Location = new System.Drawing.Point(422, 6);
            this.button_SendReport.Name = "button_SendReport";
            this.button_SendReport.Size = new System.Drawing.Size(144, 24);
            this.button_SendReport.TabIndex = 16;
            this.button_SendReport.Text = DradeVik.Resources.TextResources.GetText(7257, "Send error", new object[0]);
            this.button_SendReport.Click += new System.EventHandler(this.button_SendReport_Click);
            // 
            // button_Ignore
            // 
            this.button_Ignore.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.button_Ignore.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_Ignore.Location = new System.Drawing.Point(158, 6);
            this.button_Ignore.Name = "button_Ignore";
            this.button_Ignore.Size = new System.Drawing.Size(108, 24);
            this.button_Ignore.TabIndex = 12;
            this.button_Ignore.Text = DradeVik.Resources.TextResources.GetText(7258, "Ignore", new object[0]);
            this.button_Ignore.Click += new System.EventHandler(this.button_Ignore_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            // 
            // textBox_errDetails
            // 
            this.textBox_errDetails.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.textBox_errDetails.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.textBox_errDetails.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.textBox_errDetails.Location = new System.Drawing.Point(2, 23);
            this.textBox_errDetails.Multiline = true;
            this.textBox_errDetails.Name = "textBox_errDetails";
            this.textBox_errDetails.ReadOnly = true;
            this.textBox_errDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox_errDetails.Size = new System.Drawing.Size(485, 133);
            this.textBox_errDetails.TabIndex = 2;
            // 
            // button_PrintReport
            // 
            this.button_PrintReport.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.button_PrintReport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_PrintReport.Location = new System.Drawing.Point(272, 6);
            this.button_PrintReport.Name = "button_PrintReport";
            this.button_PrintReport.Size = new System.Drawing.Size(144, 24);
            this.button_PrintReport.TabIndex = 14;
            this.button_PrintReport.Text = DradeVik.Resources.TextResources.GetText(7259, "Print error", new object[0]);
            this.button_PrintReport.Click += new System.EventHandler(this.button_PrintReport_Click);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.label_Header);
            this.panelTop.Controls.Add(this.pictureBox_TpLogo);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(569, 94);
            this.panelTop.TabIndex = 12;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.textBox_msg);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 94);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(569, 268);
            this.panelMain.TabIndex = 1;
            // 
            // textBox_msg
            // 
            this.textBox_msg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_msg.Location = new System.Drawing.Point(0, 0);
            this.textBox_msg.Multiline = true;
            this.textBox_msg.Name = "textBox_msg";
            this.textBox_msg.ReadOnly = true;
            this.textBox_msg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_msg.Size = new System.Drawing.Size(569, 268);
            this.textBox_msg.TabIndex = 0;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnAbort);
            this.panelButtons.Controls.Add(this.button_PrintReport);
            this.panelButtons.Controls.Add(this.button_SendReport);
            this.panelButtons.Controls.Add(this.button_Ignore);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 362);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(569, 39);
            this.panelButtons.TabIndex = 0;
            // 
            // btnAbort
            // 
            this.btnAbort.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnAbort.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAbort.Location = new System.Drawing.Point(44, 6);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(108, 24);
            this.btnAbort.TabIndex = 10;
            this.btnAbort.Text = DradeVik.Resources.TextResources.GetText(4791, "Abort", new object[0]);
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // ErrorBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(569, 401);
            this.ControlBox = false;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.label_ButtonContainer);
            this.Controls.Add(this.label_ShortDescContainer);
            this.Controls.Add(this.label_line);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ErrorBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Activated += new System.EventHandler(this.ErrorBox_Activated);
            this.Load += new System.EventHandler(this.Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_TpLogo)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// An empty or null Host selects the mailto path. SendEmailWithSmtp catches its own
        /// failures, so the form is disposed after an SMTP attempt whether or not the send worked.
        /// </summary>
        private void button_SendReport_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;

            if(string.IsNullOrEmpty(_install.ErrorReportSettings.Host))
            {
                SendEmailWithExternal();
            }else{
                SendEmailWithSmtp();
            }
            Dispose(true);
        }

        private void button_PrintReport_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
            PrintReport();
            Dispose(true);
        }

        /// <summary>
        /// Printing callback.
        /// </summary>
        /// <param name="graph">The graphics object to paint with.</param>
        /// <param name="sender">The GraphDocument sending the call.</param>
        /// <returns>True if there are more pages to print.  False otherwise.</returns>
        private bool DrawReport(Graphics graph, object sender)
        {
            // With no installed printer, nothing is drawn and the false result ends the job.
            if(System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count < 1)
            {
                return false;
            }

            Rectangle r = new Rectangle(0,0,210,297);
            // The types must match exactly, so only a GraphDocument itself supplies its body area;
            // any other sender keeps the fixed default rectangle.
            if(sender.GetType() == typeof(Printing.GraphDocument))
            {
                r = ((Printing.GraphDocument)sender).PageSettings.BodyArea;
            }
            Brush b = new SolidBrush(Color.Black);
            string s = _errorText;

            // Puts a German request to send the page to the support fax number, then two blank
            // lines, in front of the report.
            s = "Bitte senden sie diese Seite an:\t\t" + _install.SupportCenter.Fax + Environment.NewLine + Environment.NewLine + Environment.NewLine + s;

            graph.DrawString(s,this.Font,b,r);
            b.Dispose();

            // The whole report is drawn in one call inside r, so no further page is requested and
            // text that does not fit is not carried over.
            return false;
        }

        /// <summary>
        /// Ignore is the only button that returns DialogResult.Ignore; Send, Print and Abort all
        /// return Abort.
        /// </summary>
        private void button_Ignore_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Ignore;
            base.Dispose();
        }

        private void btnAbort_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
            base.Dispose();
        }
        #endregion Public Methods
        #region Constructors

        /// <summary>
        /// Private, so the form is only built through the public constructor with an exception and
        /// installation settings.
        /// </summary>
        private ErrorBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Kontruktor benötigt im Konstruktor nur die Exception. Evtl. arbeitet der Ersteller
        /// Methoden ab, um eine Fehlerbeschreibung zu generieren und zu versenden.
        /// </summary>
        /// <param name="e">System - Exception</param>
        public ErrorBox(System.Exception e, Installation inst) : this()
        {
            _install = inst;
            _sysExc = e;            
        }

       
        #endregion Constructors

        /// <summary>
        /// Fills _errorText before showing it, so the later send and print actions find the report
        /// text set.
        /// </summary>
        private void Form_Load(object sender, System.EventArgs e)
        {
            GetErrorText();
            textBox_msg.Text = _errorText;
        }

        private void ErrorBox_Activated(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Erstellt den Fehler - Report. Kann in alle Richtungen noch erweitert werden.
        /// </summary>
        internal void GetErrorText()
        {

            System.Text.StringBuilder p = new System.Text.StringBuilder();
            p.AppendLine(_sysExc.Message);
            p.AppendLine();

            p.AppendLine("Hostname :" + Environment.MachineName );
            p.AppendLine("WinVer   :" + Environment.OSVersion);
            // Reports the version of this assembly's System.Core reference; First throws
            // InvalidOperationException if that reference is absent.
            p.AppendLine(".NET     :" + 
                System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies().First(x=>x.Name == "System.Core").Version);
            p.AppendLine("LicNr    :" + _install.ClientInfo.LicNumber);
            p.AppendLine();
            p.AppendLine("Assembly :" + System.Reflection.Assembly.GetEntryAssembly().GetName()); 
            p.AppendLine();
            p.AppendLine("Error    :" + _sysExc.Message);
            p.AppendLine("Stack    :" + _sysExc.StackTrace);
            // Only the first inner exception is included; deeper nesting is not walked.
            if (_sysExc.InnerException != null) 
            {
                p.AppendLine("Inner Error   :" + _sysExc.InnerException.Message);
                p.AppendLine("Inner Stack   :" + _sysExc.InnerException.StackTrace);
            }
            _errorText = p.ToString();
        }

        private void SendEmailWithExternal()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string mailreceipient = _install.SupportCenter.Mail;
            string cc = null;

            // Obrebex installations address their own support and copy the main support address.
            if (_install.IsObrebexVersion)
            {
                mailreceipient = _install.SupportCenter.MailSupportObrebex;
                cc = _install.SupportCenter.Mail;
            }


            // Builds mailto:recipient?cc=copy&subject=...&body=.... Only the subject and body are
            // percent-encoded, so a space becomes %20, while the addresses are inserted unchanged.
            sb.Append("mailto:" + mailreceipient + "?");
            if (cc != null)
            {
                sb.Append("cc=" + cc + "&");
            }
		    string subject = "TachoPlus Fehlerbericht";
            if (!string.IsNullOrEmpty(_install.ClientInfo.Company))
            {
                subject = subject + " von : " + _install.ClientInfo.Company;
            }

            sb.Append("subject=" + Uri.EscapeDataString(subject) + "&");
            // The body is taken from the text box, which Form_Load filled with _errorText.
            sb.Append("body=" + Uri.EscapeDataString(textBox_msg.Text));

            System.Diagnostics.Process maa = new System.Diagnostics.Process();
            // The mailto URI is started as a file name, which relies on shell execution to open
            // the registered mail handler; the process object is disposed right away without
            // waiting.
            maa.StartInfo.FileName = sb.ToString();
            maa.Start();
            maa.Dispose();
        }

        private void SendEmailWithSmtp()
        {
            MailMessage message = new MailMessage();
            SmtpClient client = new SmtpClient();
            try
            {

            // With no client address, the support address becomes the sender, and it is also
            // written back into the shared installation settings.
            if (string.IsNullOrEmpty(_install.ClientInfo.Mail))
            {
                _install.ClientInfo.Mail = _install.SupportCenter.Mail;
            }

            message.From = new MailAddress(_install.ClientInfo.Mail);

            MailAddressCollection coll = new MailAddressCollection();
            
            // Same recipient choice as the mailto path: IsObrebexVersion sends to that support
            // address and copies the main one.
            if (_install.IsObrebexVersion)
            {
                message.To.Add(_install.SupportCenter.MailSupportObrebex);
                message.CC.Add(_install.SupportCenter.Mail);
            }else{
                message.To.Add(_install.SupportCenter.Mail);
            }

            message.Subject = "TPlus Fehlerbericht von:\t" + _install.ClientInfo.Company;
            message.Body = _errorText;

            client.Host = _install.ErrorReportSettings.Host;
            client.Port = _install.ErrorReportSettings.Port;
            client.DeliveryMethod = SmtpDeliveryMethod.Network;

            // The stored password is decrypted only when it is needed for the credentials, under
            // the key the SMTP settings store it with.
            if (_install.ErrorReportSettings.NeedsAuthentication)
            {
                client.UseDefaultCredentials = false;
                client.Credentials = new NetworkCredential(
                    _install.ErrorReportSettings.LoginName,
                    new CryptIO("CRYPT_KEY_PLACEHOLDER").decryptString(
                    _install.ErrorReportSettings.Password));
            }
                // Any exception from building the addresses, decrypting the password or sending
                // lands in the catch below.
                client.Send(message);
            }
            catch (Exception exc)
            {
                // Yes wraps the original error and prints the report; No ends the attempt with no
                // further report.
                if (MessageBox.Show(this, DradeVik.Resources.TextResources.GetText(7261, "Fehlerhafte E-Mail Konfiguration", new object[0]) + Environment.NewLine
                  + DradeVik.Resources.TextResources.GetText(7262, "Bericht Drucken?", new object[0]), 
                 DradeVik.Resources.TextResources.GetText(3665, "Fehler", new object[0]),
                 MessageBoxButtons.YesNo, 
                 MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    _sysExc = new Exception(DradeVik.Resources.TextResources.GetText(7261, "Fehlerhafte E-Mail Konfiguration", new object[0]), exc );
                    // Clears UsesMail in the shared settings before printing.
                    _install.ErrorReportSettings.UsesMail = false;
                    PrintReport();
                }
            }
            finally
            {
                // Disposed in finally, so the client and message are released on both success and
                // failure.
                client.Dispose();
                message.Dispose();
            }
            
        }

        /// <summary>
        /// Uses DrawReport as the page callback of a GraphDocument and prints only when the user
        /// confirms the print dialog with OK; both objects are disposed either way.
        /// </summary>
        private void PrintReport()
        {
            Printing.GraphDocument doc = new Printing.GraphDocument(new Printing.Illustrator(DrawReport));
            System.Windows.Forms.PrintDialog pd = new PrintDialog();
            pd.Document = doc;
            DialogResult result = pd.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                doc.Print();
            }
            pd.Dispose();
            doc.Dispose();
        }
    }
}
