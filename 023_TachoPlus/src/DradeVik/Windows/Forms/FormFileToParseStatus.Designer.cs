namespace DradeVik.Windows.Forms
{
    partial class FormFileToParseStatus
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopCountDown();
                _closeTimer?.Dispose();
                components?.Dispose();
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
            this.label_status = new System.Windows.Forms.Label();
            this.pictureBox_background = new System.Windows.Forms.PictureBox();
            this.buttonShowLog = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.lblFileCountStatus = new System.Windows.Forms.Label();
            this.chkShowOnlyFilesWithErrors = new System.Windows.Forms.CheckBox();
            this.panelTop = new System.Windows.Forms.Panel();
            this._filesToParseStatusControl1 = new FilesToParseStatusControl();
            this.spinningProgress = new DradeVik.Windows.Forms.Controls.SpinningProgress();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_background)).BeginInit();
            this.panel1.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_status
            // 
            this.label_status.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_status.Location = new System.Drawing.Point(54, 33);
            this.label_status.Name = "label_status";
            this.label_status.Size = new System.Drawing.Size(398, 24);
            this.label_status.TabIndex = 48;
            this.label_status.Text = global::DradeVik.Resources.TextResources.GetText(3814, "Files einlesen");
            // 
            // pictureBox_background
            // 
            this.pictureBox_background.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox_background.Location = new System.Drawing.Point(891, 12);
            this.pictureBox_background.Name = "pictureBox_background";
            this.pictureBox_background.Size = new System.Drawing.Size(64, 64);
            this.pictureBox_background.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox_background.TabIndex = 50;
            this.pictureBox_background.TabStop = false;
            // 
            // buttonShowLog
            // 
            this.buttonShowLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonShowLog.AutoEllipsis = true;
            this.buttonShowLog.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonShowLog.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonShowLog.Location = new System.Drawing.Point(3, 31);
            this.buttonShowLog.Name = "buttonShowLog";
            this.buttonShowLog.Size = new System.Drawing.Size(131, 26);
            this.buttonShowLog.TabIndex = 51;
            this.buttonShowLog.Text = global::DradeVik.Resources.TextResources.GetText(6559, "&Protokoll anzeigen");
            this.buttonShowLog.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonShowLog.Visible = false;
            this.buttonShowLog.Click += new System.EventHandler(this.ButtonShowLog_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.buttonClose.AutoEllipsis = true;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonClose.Location = new System.Drawing.Point(824, 31);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(140, 26);
            this.buttonClose.TabIndex = 52;
            this.buttonClose.Text = global::DradeVik.Resources.TextResources.GetText(731, "S&chließen");
            this.buttonClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.buttonCancel.AutoEllipsis = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonCancel.Location = new System.Drawing.Point(678, 31);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(140, 26);
            this.buttonCancel.TabIndex = 53;
            this.buttonCancel.Text = global::DradeVik.Resources.TextResources.GetText(176, "Abbrechen");
            this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this._filesToParseStatusControl1);
            this.panel1.Controls.Add(this.panelBottom);
            this.panel1.Controls.Add(this.panelTop);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(967, 492);
            this.panel1.TabIndex = 54;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.lblFileCountStatus);
            this.panelBottom.Controls.Add(this.chkShowOnlyFilesWithErrors);
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.buttonClose);
            this.panelBottom.Controls.Add(this.buttonShowLog);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 429);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(967, 63);
            this.panelBottom.TabIndex = 51;
            this.panelBottom.Click += new System.EventHandler(this.StopCountDown_Click);
            //
            //lblFileCountStatus
            //
            this.lblFileCountStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileCountStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileCountStatus.Location = new System.Drawing.Point(833, 3);
            this.lblFileCountStatus.Name = "lblFileCountStatus";
            this.lblFileCountStatus.Size = new System.Drawing.Size(131, 24);
            this.lblFileCountStatus.TabIndex = 55;
            this.lblFileCountStatus.Text = global::DradeVik.Resources.TextResources.GetText(7816, "0 / xxx");
            this.lblFileCountStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkShowOnlyFilesWithErrors
            // 
            this.chkShowOnlyFilesWithErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.chkShowOnlyFilesWithErrors.AutoSize = true;
            this.chkShowOnlyFilesWithErrors.Location = new System.Drawing.Point(446, 37);
            this.chkShowOnlyFilesWithErrors.Name = "chkShowOnlyFilesWithErrors";
            this.chkShowOnlyFilesWithErrors.Size = new System.Drawing.Size(177, 17);
            this.chkShowOnlyFilesWithErrors.TabIndex = 54;
            this.chkShowOnlyFilesWithErrors.Text = global::DradeVik.Resources.TextResources.GetText(7817, "Nur Dateien mit Fehler anzeigen");
            this.chkShowOnlyFilesWithErrors.UseVisualStyleBackColor = true;
            this.chkShowOnlyFilesWithErrors.CheckedChanged += new System.EventHandler(this.ChkShowOnlyFilesWithErrors_CheckedChanged);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.pictureBox_background);
            this.panelTop.Controls.Add(this.label_status);
            this.panelTop.Controls.Add(this.spinningProgress);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(967, 83);
            this.panelTop.TabIndex = 54;
            this.panelTop.Click += new System.EventHandler(this.StopCountDown_Click);
            // 
            // _filesToParseStatusControl1
            // 
            this._filesToParseStatusControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._filesToParseStatusControl1.Location = new System.Drawing.Point(0, 83);
            this._filesToParseStatusControl1.Name = "_filesToParseStatusControl1";
            this._filesToParseStatusControl1.Size = new System.Drawing.Size(967, 346);
            this._filesToParseStatusControl1.TabIndex = 47;
            this._filesToParseStatusControl1.Click += StopCountDown_Click;
            // 
            // spinningProgress
            // 
            this.spinningProgress.ActiveSegmentColour = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(157)))), ((int)(((byte)(165)))));
            this.spinningProgress.AutoIncrementFrequency = 100D;
            this.spinningProgress.BehindTransistionSegmentIsActive = false;
            this.spinningProgress.InactiveSegmentColour = System.Drawing.SystemColors.ActiveBorder;
            this.spinningProgress.Location = new System.Drawing.Point(11, 27);
            this.spinningProgress.Name = "spinningProgress";
            this.spinningProgress.Size = new System.Drawing.Size(31, 30);
            this.spinningProgress.TabIndex = 49;
            this.spinningProgress.TransistionSegment = 10;
            this.spinningProgress.TransistionSegmentColour = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(177)))), ((int)(((byte)(185)))));
            // 
            // FormFileToParseStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(967, 492);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFileToParseStatus";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = global::DradeVik.Resources.TextResources.GetText(3814, "Files einlesen");
            this.Load += new System.EventHandler(this.FormShowParsedFiles_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_background)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        public System.Windows.Forms.Label label_status;
        private System.Windows.Forms.PictureBox pictureBox_background;
        private System.Windows.Forms.Button buttonShowLog;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelBottom;
        private FilesToParseStatusControl _filesToParseStatusControl1;
        private System.Windows.Forms.CheckBox chkShowOnlyFilesWithErrors;
        public DradeVik.Windows.Forms.Controls.SpinningProgress spinningProgress;
        public System.Windows.Forms.Label lblFileCountStatus;
    }
}
