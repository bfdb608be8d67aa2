/*
 * Shows a modal choice of how to register the licence and checks the internet connection in the
 * background while it is open. Load starts a BackgroundWorker whose DoWork first puts the window
 * into a busy state on the UI thread, then creates or refreshes the shared MainApp.InternetConn.
 * On completion the connection result is written to IsOnline, which enables or disables the
 * internet options, and the busy state is lifted. The caller reads DialogResult and then
 * ReturnValue, which the radio buttons' CheckedChanged handlers keep up to date.
 */
using System;
using TachoPlus;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Windows.Forms.Controls;
using DradeVik.Internet;
using DradeVik.Resources;

namespace DradeVik.Windows.Forms
{
    /// <summary>
    /// Ermöglicht die Auswahl des Typs der Lizenzregistrierung
    /// </summary>
    public class FormLicenceSelectTypRegister : Form
    {
        /// <summary>
        /// Code of the chosen registration type, written by the most recent CheckedChanged handler:
        /// 0 automatic over the internet, 1 manual in the browser, 2 telephone, 3 later.
        /// </summary>
        public int ReturnValue;
        private bool isOnline;
        private GroupBox groupBoxRegister;
        private RadioButton radioButtonBrowser;
        private RadioButton radioButtonAutomatic;
        private RadioButton radioButtonTelephone;
        private Button buttonok;
        private Button bt_abort;
        private System.Windows.Forms.Label labelQuestion;
        private System.Windows.Forms.RadioButton radioButtonLater;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCheckInternet;
        private SpinningProgress spinningProgress;
        private Label labelcheckInternet;

        public FormLicenceSelectTypRegister()
        {
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            InitializeComponent();
            // isOnline starts false, so until the check finishes the telephone option is selected
            // and both internet options are disabled.
            refresh_radiobuttons();
        }

        public bool IsOnline
        {
            set
            {
                isOnline = value;
                refresh_radiobuttons();
            }
            get
            {
                return isOnline;
            }
        }

        /// <summary>
        /// Setting Checked here fires the radio buttons' CheckedChanged handlers, so every change
        /// of IsOnline also rewrites ReturnValue: going offline selects telephone, and going online
        /// selects automatic and replaces any earlier choice.
        /// </summary>
        private void refresh_radiobuttons()
        {
            if (!IsOnline)
            {
                radioButtonAutomatic.Enabled = false;
                radioButtonBrowser.Enabled = false;
                radioButtonTelephone.Checked = true;
                labelcheckInternet.Text = "Offline";
            }
            else
            {
                radioButtonAutomatic.Enabled = true;
                radioButtonBrowser.Enabled = true;
                radioButtonAutomatic.Checked = true;
                labelcheckInternet.Text = "Online";
            }
        }

        private void buttonok_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void bt_abort_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void groupBoxRegister_Enter(object sender, EventArgs e)
        {

        }

        private void radioButtonAutomatic_CheckedChanged(object sender, EventArgs e)
        {
            ReturnValue = 0;
        }

        private void radioButtonBrowser_CheckedChanged(object sender, EventArgs e)
        {
            ReturnValue = 1;
        }

        private void radioButtonTelephone_CheckedChanged(object sender, EventArgs e)
        {
            ReturnValue = 2;
        }

        private void radioButtonLater_CheckedChanged(object sender, EventArgs e)
        {
            ReturnValue = 3;
        }

        private void FormLicenceSelectTypRegister_Load(object sender, EventArgs e)
        {
            // The IsBusy guard keeps RunWorkerAsync from being called while a check is still
            // running, which would throw an InvalidOperationException.
            if (!backgroundWorkerCheckInternet.IsBusy)
            {
                backgroundWorkerCheckInternet.RunWorkerAsync();
            }
        }

        private void FormLicenceSelectTypRegister_Activated(object sender, EventArgs e)
        {

        }

        #region Methoden für Asynchrones Prüfen Internet

        /// <summary>
        /// ansynchroner Prüfung der Internetverbindung
        /// starten des Background Prozesses
        /// </summary>
        private void backgroundWorkerCheckInternet_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs on a pool thread, so InternetCheckStarted marshals itself to the UI
            // thread. While the busy state lasts, the group box and OK are disabled and only
            // cancel remains usable.
            InternetCheckStarted();

            // InternetConn is shared through MainApp: the first check creates it, and later checks
            // call Refresh on the existing instance.
            if (MainApp.InternetConn == null)
            {
                MainApp.InternetConn = new InternetConnection();
            }
            else
            {
                MainApp.InternetConn.Refresh();
            }

        }
        /// <summary>
        /// Fenster wird nun synchron mit dem Hauptthread aktualisiert
        /// </summary>
        private void backgroundWorkerCheckInternet_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            InternetCheckFinished();
        }

        /// <summary>
        /// aktualisiert das Fenster
        /// unsichtbar machen des Fortschritts
        /// anklickbar machen von Buttons
        /// </summary>
        private void InternetCheckFinished()
        {
            // When InternetConn is still null the online state stays as it was, and the dialog
            // remains in offline mode with only telephone and later selectable.
            if (MainApp.InternetConn != null)
            {
                IsOnline = MainApp.InternetConn.IsConnected;
            }

            // RunWorkerCompleted is raised on the thread that started the worker, here the UI
            // thread from Load; the InvokeRequired branch re-enters this method on the UI thread
            // if it is called from elsewhere.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(InternetCheckFinished));
                return;
            }

            this.groupBoxRegister.Enabled = true;
            this.buttonok.Enabled = true;
            this.spinningProgress.Visible = false;
            // Hiding the label also hides the Online or Offline text that refresh_radiobuttons has
            // just written.
            this.labelcheckInternet.Visible = false;
        }

        /// <summary>
        /// setzt einen Status im Fenster, wenn der Vorgang beginnt
        /// unklickbar machen der Buttons
        /// sichtbar machen des Fortschritts
        /// </summary>
        private void InternetCheckStarted()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(InternetCheckStarted));
                return;
            }

            this.labelcheckInternet.Text = "Prüfe Internetverbindung ...";
            this.groupBoxRegister.Enabled = false;
            this.buttonok.Enabled = false;
            this.spinningProgress.Visible = true;
            this.labelcheckInternet.Visible = true;
            this.spinningProgress.Enabled = true;
            this.spinningProgress.Visible = true;

        }

        #endregion
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLicenceSelectTypRegister));
            this.groupBoxRegister = new System.Windows.Forms.GroupBox();
            this.radioButtonLater = new System.Windows.Forms.RadioButton();
            this.radioButtonBrowser = new System.Windows.Forms.RadioButton();
            this.radioButtonAutomatic = new System.Windows.Forms.RadioButton();
            this.radioButtonTelephone = new System.Windows.Forms.RadioButton();
            this.buttonok = new System.Windows.Forms.Button();
            this.bt_abort = new System.Windows.Forms.Button();
            this.labelQuestion = new System.Windows.Forms.Label();
            this.backgroundWorkerCheckInternet = new System.ComponentModel.BackgroundWorker();
            this.labelcheckInternet = new System.Windows.Forms.Label();
            this.spinningProgress = new DradeVik.Windows.Forms.Controls.SpinningProgress();
            this.groupBoxRegister.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxRegister
            // 
            this.groupBoxRegister.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxRegister.Controls.Add(this.radioButtonLater);
            this.groupBoxRegister.Controls.Add(this.radioButtonBrowser);
            this.groupBoxRegister.Controls.Add(this.radioButtonAutomatic);
            this.groupBoxRegister.Controls.Add(this.radioButtonTelephone);
            this.groupBoxRegister.Location = new System.Drawing.Point(12, 45);
            this.groupBoxRegister.Name = "groupBoxRegister";
            this.groupBoxRegister.Size = new System.Drawing.Size(290, 147);
            this.groupBoxRegister.TabIndex = 0;
            this.groupBoxRegister.TabStop = false;
            this.groupBoxRegister.Text = global::DradeVik.Resources.TextResources.GetText(2592, "Typ Registrierung");
            this.groupBoxRegister.Enter += new System.EventHandler(this.groupBoxRegister_Enter);
            // 
            // radioButtonLater
            // 
            this.radioButtonLater.AutoSize = true;
            this.radioButtonLater.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.radioButtonLater.Location = new System.Drawing.Point(18, 106);
            this.radioButtonLater.Name = "radioButtonLater";
            this.radioButtonLater.Size = new System.Drawing.Size(175, 17);
            this.radioButtonLater.TabIndex = 3;
            this.radioButtonLater.Text = global::DradeVik.Resources.TextResources.GetText(4889, "später registrieren (Demomodus)");
            this.radioButtonLater.UseVisualStyleBackColor = true;
            this.radioButtonLater.CheckedChanged += new System.EventHandler(this.radioButtonLater_CheckedChanged);
            // 
            // radioButtonBrowser
            // 
            this.radioButtonBrowser.AutoSize = true;
            this.radioButtonBrowser.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.radioButtonBrowser.Location = new System.Drawing.Point(18, 54);
            this.radioButtonBrowser.Name = "radioButtonBrowser";
            this.radioButtonBrowser.Size = new System.Drawing.Size(171, 17);
            this.radioButtonBrowser.TabIndex = 2;
            this.radioButtonBrowser.Text = global::DradeVik.Resources.TextResources.GetText(2593, "per Internet manuell im Browser");
            this.radioButtonBrowser.UseVisualStyleBackColor = true;
            this.radioButtonBrowser.CheckedChanged += new System.EventHandler(this.radioButtonBrowser_CheckedChanged);
            // 
            // radioButtonAutomatic
            // 
            this.radioButtonAutomatic.AutoSize = true;
            this.radioButtonAutomatic.Checked = true;
            this.radioButtonAutomatic.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.radioButtonAutomatic.Location = new System.Drawing.Point(18, 28);
            this.radioButtonAutomatic.Name = "radioButtonAutomatic";
            this.radioButtonAutomatic.Size = new System.Drawing.Size(212, 17);
            this.radioButtonAutomatic.TabIndex = 1;
            this.radioButtonAutomatic.TabStop = true;
            this.radioButtonAutomatic.Text = global::DradeVik.Resources.TextResources.GetText(2594, "per Internet vollautomatisch (empfohlen)");
            this.radioButtonAutomatic.UseVisualStyleBackColor = true;
            this.radioButtonAutomatic.CheckedChanged += new System.EventHandler(this.radioButtonAutomatic_CheckedChanged);
            // 
            // radioButtonTelephone
            // 
            this.radioButtonTelephone.AutoSize = true;
            this.radioButtonTelephone.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.radioButtonTelephone.Location = new System.Drawing.Point(18, 80);
            this.radioButtonTelephone.Name = "radioButtonTelephone";
            this.radioButtonTelephone.Size = new System.Drawing.Size(78, 17);
            this.radioButtonTelephone.TabIndex = 0;
            this.radioButtonTelephone.Text = global::DradeVik.Resources.TextResources.GetText(2595, "per Telefon");
            this.radioButtonTelephone.UseVisualStyleBackColor = true;
            this.radioButtonTelephone.CheckedChanged += new System.EventHandler(this.radioButtonTelephone_CheckedChanged);
            // 
            // buttonok
            // 
            this.buttonok.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonok.Image = ((System.Drawing.Image)(resources.GetObject("buttonok.Image")));
            this.buttonok.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonok.Location = new System.Drawing.Point(13, 198);
            this.buttonok.Name = "buttonok";
            this.buttonok.Size = new System.Drawing.Size(112, 26);
            this.buttonok.TabIndex = 1;
            this.buttonok.Text = global::DradeVik.Resources.TextResources.GetText(175, "OK");
            this.buttonok.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonok.UseVisualStyleBackColor = true;
            this.buttonok.Click += new System.EventHandler(this.buttonok_Click);
            // 
            // bt_abort
            // 
            this.bt_abort.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.bt_abort.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_abort.Image = ((System.Drawing.Image)(resources.GetObject("bt_abort.Image")));
            this.bt_abort.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.bt_abort.Location = new System.Drawing.Point(190, 198);
            this.bt_abort.Name = "bt_abort";
            this.bt_abort.Size = new System.Drawing.Size(112, 26);
            this.bt_abort.TabIndex = 5;
            this.bt_abort.Text = global::DradeVik.Resources.TextResources.GetText(176, "Abbrechen");
            this.bt_abort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bt_abort.Click += new System.EventHandler(this.bt_abort_Click);
            // 
            // labelQuestion
            // 
            this.labelQuestion.AutoSize = true;
            this.labelQuestion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelQuestion.Location = new System.Drawing.Point(10, 16);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Size = new System.Drawing.Size(247, 13);
            this.labelQuestion.TabIndex = 6;
            this.labelQuestion.Text = global::DradeVik.Resources.TextResources.GetText(2596, "Wie möchten Sie Ihre Lizenz registrieren ?");
            // 
            // backgroundWorkerCheckInternet
            // 
            this.backgroundWorkerCheckInternet.WorkerSupportsCancellation = true;
            this.backgroundWorkerCheckInternet.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerCheckInternet_DoWork);
            this.backgroundWorkerCheckInternet.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerCheckInternet_RunWorkerCompleted);
            // 
            // labelcheckInternet
            // 
            this.labelcheckInternet.AutoSize = true;
            this.labelcheckInternet.Location = new System.Drawing.Point(42, 245);
            this.labelcheckInternet.Name = "labelcheckInternet";
            this.labelcheckInternet.Size = new System.Drawing.Size(136, 13);
            this.labelcheckInternet.TabIndex = 5;
            this.labelcheckInternet.Text = global::DradeVik.Resources.TextResources.GetText(5744, "Prüfe Internetverbindung ...");
            this.labelcheckInternet.Visible = false;
            // 
            // spinningProgress
            // 
            this.spinningProgress.ActiveSegmentColour = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(157)))), ((int)(((byte)(165)))));
            this.spinningProgress.AutoIncrementFrequency = 100;
            this.spinningProgress.TransistionSegment = 10;
            this.spinningProgress.TransistionSegmentColour = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(177)))), ((int)(((byte)(185)))));
            this.spinningProgress.BackColor = System.Drawing.Color.Transparent;
            this.spinningProgress.Location = new System.Drawing.Point(12, 234);
            this.spinningProgress.Name = "spinningProgress";
            this.spinningProgress.Size = new System.Drawing.Size(24, 24);
            this.spinningProgress.TabIndex = 4;
            this.spinningProgress.Visible = false;
            // 
            // FormLicenceSelectTypRegister
            // 
            this.AcceptButton = this.buttonok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bt_abort;
            this.ClientSize = new System.Drawing.Size(316, 289);
            this.Controls.Add(this.spinningProgress);
            this.Controls.Add(this.labelcheckInternet);
            this.Controls.Add(this.labelQuestion);
            this.Controls.Add(this.bt_abort);
            this.Controls.Add(this.buttonok);
            this.Controls.Add(this.groupBoxRegister);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLicenceSelectTypRegister";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::DradeVik.Resources.TextResources.GetText(2597, "Typ der Registrierung");
            this.Activated += new System.EventHandler(this.FormLicenceSelectTypRegister_Activated);
            this.Load += new System.EventHandler(this.FormLicenceSelectTypRegister_Load);
            this.groupBoxRegister.ResumeLayout(false);
            this.groupBoxRegister.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
