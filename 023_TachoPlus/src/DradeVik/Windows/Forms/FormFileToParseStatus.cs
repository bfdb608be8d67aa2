/*
 * Runs a status dialog around a batch of file parses. The caller first passes the file list with
 * SetFileList. It then reports each file through AddUpdateFileStatus, which can be called from a
 * worker thread and forwards to the embedded list control while updating an "n / total" counter.
 * When work ends, FinishedWork, or StartClosingTimer which also calls it, enables Close, shows the
 * log button and stops the spinner. StartClosingTimer also begins a one-second countdown that
 * closes the form, unless a click on the panels, the error filter or the log button stops it.
 * Cancel only raises IsAborted for the caller to read.
 */
using TachoPlus.Parser;
using DradeVik.Resources;
using DradeVik.Tplus.Utils;
using DradeVik.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TachoPlus.Properties;

namespace DradeVik.Windows.Forms
{
    public partial class FormFileToParseStatus : Form
    {
        #region Members
        /// <summary>
        /// Countdown length in milliseconds: with 3000 the button shows (03), (02), (01), and the
        /// form closes on the third tick.
        /// </summary>
        const int AutoCloseTimeout = 3000;
        /// <summary>
        /// Created on the first StartClosingTimer call and reused afterwards; disposed in Dispose.
        /// </summary>
        private Timer _closeTimer;
        /// <summary>
        /// Set by the log button and the error filter; the next tick sees it and stops the timer,
        /// so the stop can lag by up to one interval.
        /// </summary>
        private bool _cancelTimer;
        /// <summary>
        /// The button's text before the countdown, so each tick rewrites the base text instead of
        /// stacking suffixes.
        /// </summary>
        private string _initialCloseText;
        private int _timeLeft;
        #endregion

        public List<FileInformation> List { get; private set; }

        /// <summary>
        /// Set by the Cancel button and never reset here; nothing in this form stops the work
        /// itself.
        /// </summary>
        public bool IsAborted { get; private set; }

        #region Constructor
        public FormFileToParseStatus()
        {
            this.InitializeComponent();

            buttonClose.Image = ResourceTPlusV3.abmelden_20;
            buttonShowLog.Image = ResourceTPlusV3.info_20;
            buttonCancel.Image = ResourceTPlusV3.abbrechen_20;

            // Closing stays disabled until FinishedWork runs.
            buttonClose.Enabled = false;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Must be called before AddUpdateFileStatus, because the counter reads List.Count.
        /// </summary>
        public void SetFileList(List<FileInformation> list)
        {
            this.List = list;
            _filesToParseStatusControl1.SetList(list);
            SetFileStatusCount(0);
        }

        private void SetFileStatusCount(int index)
        {
            lblFileCountStatus.Text = string.Format("{0} / {1}",index,List.Count);
        }

        /// <summary>
        /// Invoke blocks the calling worker thread until the UI thread has applied the update.
        /// </summary>
        public void AddUpdateFileStatus(FileInformation item)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action(() =>
                {
                    AddUpdateFileStatus(item);
                }));
                return;
            }

            var index = _filesToParseStatusControl1.AddUpdateFileStatus(item);
            
            // An item already at position 3 shows "4 / n"; a newly added item returns -1 and shows
            // 0.
            SetFileStatusCount(index + 1);
            // Pumps messages at positions 0, 5, 10 and so on, so the list repaints during long
            // runs on the UI thread; -1 % 5 is -1, so newly added items never pump.
            if (index % 5 == 0)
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
            this.Text = text;
        }

        public void FinishedWork()
        {
            buttonClose.Enabled = true;
            buttonShowLog.Visible = true;
            SetSpinningCircleEnabled(false);
            _filesToParseStatusControl1.FinishedProcessing();
        }

        #endregion


        #region EventHandlers   

        private void FormShowParsedFiles_Load(object sender, EventArgs e)
        {

        }
        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ButtonShowLog_Click(object sender, EventArgs e)
        {
            _cancelTimer = true;
            CreateAndShowLog();
        }
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            IsAborted = true;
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
        #endregion

        #region Private Methods

        /// <summary>
        /// Clears _cancelTimer so an earlier click does not suppress the new countdown.
        /// </summary>
        public void StartClosingTimer()
        {
            if (_closeTimer == null)
            {
                InitTimer();
            }

            FinishedWork();

            _cancelTimer = false;
            _initialCloseText = buttonClose.Text;
            _timeLeft = AutoCloseTimeout;
            _closeTimer.Start();
        }

        private void InitTimer()
        {
            _closeTimer = new Timer() { Interval = 1000 };
            _closeTimer.Tick += (b, c) =>
            {
                if (_cancelTimer)
                {
                    if (this.InvokeRequired)
                    {
                        Invoke(new MethodInvoker(StopCountDown));
                    }
                    else
                    {
                        StopCountDown();
                    }
                    return;
                }

                // "{1:00}" pads the seconds to two digits, for example "(03)".
                buttonClose.Text = string.Format("{0} ({1:00})", _initialCloseText, _timeLeft / 1000);
                // Clamps at zero when the remaining time is not a multiple of the interval.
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

        private void StopCountDown()
        {
            // Null-conditional because the timer exists only after StartClosingTimer.
            _closeTimer?.Stop();
        }

        /// <summary>
        /// Writes each file path, with its error message indented by a tab when HasError is true,
        /// to a timestamped text file without a byte-order mark, then passes that path to
        /// Process.Start.
        /// </summary>
        private void CreateAndShowLog()
        {
            StringBuilder sb = new StringBuilder(List.Count + 1);
            sb.AppendLine(GetLogHeader());
            sb.AppendLine("File " + Environment.NewLine + "\t ErrorDescription");
            
            foreach (var item in List)
            {
                sb.AppendLine(item.FilePath ?? "");
                if(item.HasError == true)
                {
                    sb.AppendLine("\t" + item.ErrorMessage + Environment.NewLine);
                }
            }
            var filename = $"files_read_status-{DateTime.Now:yyyy.MM.dd_HHmmss}.txt";
            var path = Path.Combine(FileUtils.GetLocalTemporaryPath("Tachoplus"), filename);
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
            Process.Start(path);
        }

        private string GetLogHeader()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(TextResources.GetText(6561, "Protokoll Datenexport"));
            sb.AppendLine(TextResources.GetText(6562, "Erstellt am:") + "\t\t" + DateTime.Now.ToString());
            sb.AppendLine(TextResources.GetText(6564, "Tachoplus Version:{0}{1}", "\t", Application.ProductVersion));
            // Only DataSource is taken from the parsed connection string and written to the
            // header.
            var builder = new SqlConnectionStringBuilder(MainProperties.ConnectionString);
            sb.AppendLine(TextResources.GetText(6565, "Datenbankname:{0}{1}", "\t\t", builder.DataSource));
            sb.AppendLine(TextResources.GetText(6566, "Benutzername:{0}{1}", "\t\t", MainProperties.UserName)); 
            return sb.ToString();
        }

        #endregion

    }
}
