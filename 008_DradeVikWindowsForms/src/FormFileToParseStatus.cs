/*
 * Shows a batch file import while it runs and after it ends. The caller hands over the file list
 * once and then reports each finished file, which updates the grid in FilesToParseStatusControl
 * and the "done / total" counter. FinishedWork enables closing and shows the log button.
 * StartClosingTimer does the same, then closes the form after a three-second countdown that clicks
 * on the panels, the grid, the filter box or the log button stop. The log is built from the shared
 * List, written as a UTF-8 text file in a temporary folder and opened with its associated program.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DradeVik.Commons;
using DradeVik.Resources;
using DradeVik.Tplus.Utils;
using TachoPlus.Properties;

namespace DradeVik.Windows.Forms
{
    /// <summary>
    /// One file of the batch. HasError stays null until the file has been processed; true or false
    /// then picks the grid icon and decides whether ErrorMessage goes into the log.
    /// </summary>
    [Serializable]
    public class FileParseInfo
    {
        string _fileName;
        public string FilePath { get; set; }

        public string FileName
        {
            get
            {
                // Computed once from FilePath and cached, so a later change to FilePath still
                // returns the old name. While FilePath is null or empty the result is null.
                if (_fileName == null && !string.IsNullOrEmpty(FilePath))
                {
                    _fileName = Path.GetFileName(FilePath);
                }
                return _fileName;
            }
        }

        public bool? HasError { get; set; }
        public string ErrorMessage { get; set; }

        public Exception Exception { get; set; }
        public FileParseInfo()
        {
            HasError = null;
        }
    }

    public class FormFileToParseStatus : Form
    {
        /// <summary>
        /// Countdown length in milliseconds. With the one-second tick the button shows (03), (02),
        /// (01) and the form closes on the third tick.
        /// </summary>
        private const int AutoCloseTimeout = 3000;
        Timer _closeTimer;
        /// <summary>
        /// Set by user actions that stop the countdown and checked on every tick.
        /// </summary>
        bool _cancelTimer;
        string _initialCloseText;
        /// <summary>
        /// Milliseconds left in the countdown, lowered by the timer interval on each tick.
        /// </summary>
        int _timeLeft;

        public List<FileParseInfo> List
        {
            get; private set;
        }
        IContainer components;

        FilesToParseStatusControl _filesToParseStatusControl1;

        public Label label_status;


        public Controls.SpinningProgress spinningProgress;
        PictureBox pictureBox_background;
        Button buttonShowLog;
        Button buttonClose;
        Button buttonCancel;
        Panel panel1;
        Panel panelTop;
        Panel panelBottom;
        CheckBox chkShowOnlyFilesWithErrors;
        public Label lblFileCountStatus;

        public bool IsAborted
        {
            get; private set;
        }

        public FormFileToParseStatus()
        {
            InitializeComponent();

            this.buttonClose.Image = ResourceTPlusV3.abmelden_20;
            this.buttonShowLog.Image = ResourceTPlusV3.info_20;
            this.buttonCancel.Image = ResourceTPlusV3.abbrechen_20;

            // Closing stays disabled until FinishedWork or StartClosingTimer runs.
            buttonClose.Enabled = false;
        }

        /// <summary>
        /// Only call once
        /// </summary>
        public void SetFileList(List<FileParseInfo> list)
        {
            // The same list instance goes to the grid control, so files it appends there also
            // appear here and in the log.
            List = list;
            _filesToParseStatusControl1.SetList(List);
            SetFileStatusCount(0);
        }

        private void SetFileStatusCount(int index)
        {
            lblFileCountStatus.Text = $@"{index} / {List.Count}";
        }

        public void AddUpdateFileStatus(FileParseInfo item)
        {
            var ix = _filesToParseStatusControl1.AddUpdateFileStatus(item);
            // The counter starts at one, so the item at index 4 of 12 files reads "5 / 12".
            SetFileStatusCount(ix + 1);

            // Processes pending window messages only at indices 0, 5, 10 and so on. This lets the
            // form repaint and a Cancel click get through without paying that cost for every file.
            if (ix%5 == 0)
            {
                Application.DoEvents();
            }
        }

        public void SetSpinningCircleEnabled(bool doEnable)
        {
            spinningProgress.Enabled = doEnable;
        }

        public void SetStatusLabel(string text)
        {
            label_status.Text = text;
            // The same text also becomes the window caption.
            Text = text;
        }

        public void FinishedWork()
        {
            buttonClose.Enabled = true;
            buttonShowLog.Visible = true;
            SetSpinningCircleEnabled(false);
            _filesToParseStatusControl1.FinishedProcessing();
        }

        private void FormShowParsedFiles_Load(object sender, EventArgs e)
        {

        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ButtonShowLog_Click(object sender, EventArgs e)
        {
            // Flags the countdown to stop on its next tick.
            _cancelTimer = true;
            CreateAndShowLog();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // Only raises the flag; nothing in this form halts the work. The button's DialogResult
            // of Abort is what can close a modal dialog.
            this.IsAborted = true;
        }

        private void ChkShowOnlyFilesWithErrors_CheckedChanged(object sender, EventArgs e)
        {
            _cancelTimer = true;
            _filesToParseStatusControl1.ShowOnlyFilesWithError(chkShowOnlyFilesWithErrors.Checked);
        }

        private void StopCountDown_Click(object sender, EventArgs e)
        {
            StopCountDown();
        }

        public void StartClosingTimer()
        {
            if (_closeTimer == null)
            {
                InitTimer();
            }

            // Runs the same steps as a normal finish before the countdown starts.
            FinishedWork();
            _cancelTimer = false;
            // Each tick appends the remaining seconds to the button text captured here.
            _initialCloseText = buttonClose.Text;
            _timeLeft = AutoCloseTimeout;

            _closeTimer.Start();
        }

        private void InitTimer()
        {
            // A Windows Forms timer, so Tick runs on the UI thread that owns the form.
            _closeTimer = new Timer
            {
                Interval = 1000, //1s
            };
            _closeTimer.Tick += (s, ea) =>
            {
                if (_cancelTimer)
                {
                    if (InvokeRequired)
                    {
                        Invoke(new MethodInvoker(StopCountDown));
                    }
                    else
                    {
                        StopCountDown();
                    }
                    return;
                }
                // Integer division drops the fraction: 3000 ms shows "(03)" and 2500 ms would show
                // "(02)".
                buttonClose.Text = $@"{_initialCloseText} ({_timeLeft / 1000:00})";

                // Clamping at zero ends the countdown even when the remaining time is not a
                // multiple of the interval.
                if (_timeLeft > _closeTimer.Interval)
                {
                    _timeLeft -= _closeTimer.Interval;
                }
                else
                {
                    _timeLeft = 0;
                }

                if(_timeLeft == 0)
                {
                    StopCountDown();
                    Close();
                }
            };
        }

        void StopCountDown()
        {
            _closeTimer?.Stop();
        }

        private void CreateAndShowLog()
        {
            var sb = new StringBuilder(List.Count + 1);
            sb.AppendLine(GetLogHeader());

            // The caption spans two lines, the same shape as each entry: the path, then the
            // tab-indented error text.
            sb.AppendLine("File " + Environment.NewLine + "\t ErrorDescription");
            foreach (var fileParseInfo in List)
            {
                sb.AppendLine(fileParseInfo.FilePath ?? "");
                // Only failed files get an error line, followed by a blank line. Files that are
                // unprocessed or succeeded show just their path.
                if (fileParseInfo.HasError == true)
                {
                    sb.AppendLine("\t" + fileParseInfo.ErrorMessage + Environment.NewLine);
                }

            }

            // A timestamp to the second keeps logs from separate runs apart.
            var fileName = $"files_read_status-{DateTime.Now:yyyy.MM.dd_HHmmss}.txt";
            var path = Path.Combine(FileUtils.GetLocalTemporaryPath("Tachoplus"), fileName);

            // UTF8Encoding(false) writes no byte-order mark.
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
            // Opens the file with the program Windows associates with .txt files.
            Process.Start(path);
        }

        private string GetLogHeader()
        {
            var sbHeader = new StringBuilder();

            sbHeader.AppendLine(TextResources.GetText(6561, "Protokoll Datenexport"));
            sbHeader.AppendLine(TextResources.GetText(6562, "Erstellt am:") + "\t\t" + DateTime.Now);
            sbHeader.AppendLine(TextResources.GetText(6564, "Tachoplus Version:{0}{1}", "\t", Application.ProductVersion));
            // Parsed only to read DataSource for the header line.
            var csb = new SqlConnectionStringBuilder(MainProperties.ConnectionString);
            sbHeader.AppendLine(TextResources.GetText(6565, "Datenbankname:{0}{1}", "\t\t", csb.DataSource));
            sbHeader.AppendLine(TextResources.GetText(6566, "Benutzername:{0}{1}", "\t\t", MainProperties.UserName));

            return sbHeader.ToString();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Stops the countdown so no tick fires on a disposed form.
                StopCountDown();
                _closeTimer?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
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
            this._filesToParseStatusControl1 = new DradeVik.Windows.Forms.FilesToParseStatusControl();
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
            this.label_status.Text = TextResources.GetText(3814, "Files einlesen");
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
            this.buttonShowLog.Text = TextResources.GetText(6559, "&Protokoll anzeigen");
            this.buttonShowLog.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonShowLog.Visible = false;
            this.buttonShowLog.Click += new System.EventHandler(this.ButtonShowLog_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.AutoEllipsis = true;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonClose.Location = new System.Drawing.Point(824, 31);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(140, 26);
            this.buttonClose.TabIndex = 52;
            this.buttonClose.Text = TextResources.GetText(731, "S&chliessen");
            this.buttonClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.AutoEllipsis = true;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonCancel.Location = new System.Drawing.Point(678, 31);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(140, 26);
            this.buttonCancel.TabIndex = 53;
            this.buttonCancel.Text = TextResources.GetText(176, "Abbrechen");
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
            // lblFileCountStatus
            // 
            this.lblFileCountStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileCountStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileCountStatus.Location = new System.Drawing.Point(833, 3);
            this.lblFileCountStatus.Name = "lblFileCountStatus";
            this.lblFileCountStatus.Size = new System.Drawing.Size(131, 24);
            this.lblFileCountStatus.TabIndex = 55;
            this.lblFileCountStatus.Text = TextResources.GetText(7816, "0 / xxx");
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
            this.chkShowOnlyFilesWithErrors.Text = TextResources.GetText(7817, "Nur Dateien mit Fehler anzeigen");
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
            this._filesToParseStatusControl1.Click += new System.EventHandler(this.StopCountDown_Click);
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
            this.Text = TextResources.GetText(3814, "Files einlesen");
            this.Load += new System.EventHandler(this.FormShowParsedFiles_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_background)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
