/*
 * Modeless progress window of a print or PDF job. The printer adapters create it with the expected
 * page count, show it while their page loop runs, step it once per page through
 * updatePrinterSiteStatus and end the loop once Abort is set by the cancel button (shown when
 * AllowAbort is on). setMax corrects the page count while printing, when the report can only
 * estimate it in advance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DradeVik.Resources;

namespace DradeVik.Windows.Forms
{
    /// <summary>
    /// Status dialog of a print job: page n of m, a progress bar and an optional cancel button.
    /// </summary>
    [DesignerCategory("")]
    public class PrinterStatusDialog2 : Form
    {
        private readonly Label _labelInfo = new Label();
        private readonly Label _labelStatus = new Label();
        private readonly ProgressBar _progressBar = new ProgressBar();
        private readonly Button _buttonAbort = new Button();

        /// <summary>Pages expected; shown as the "of" value.</summary>
        private int _maxPages;
        /// <summary>The page being printed, from 1 once the first page started.</summary>
        private int _page;

        /// <summary>
        /// The dialog for a job of maxPages pages whose progress bar runs over maxSteps steps.
        /// </summary>
        public PrinterStatusDialog2(int maxPages, int maxSteps)
        {
            SuspendLayout();

            _labelInfo.Location = new Point(12, 9);
            _labelInfo.Size = new Size(335, 20);
            _labelInfo.TextAlign = ContentAlignment.MiddleLeft;

            _labelStatus.Location = new Point(12, 32);
            _labelStatus.Size = new Size(335, 20);
            _labelStatus.TextAlign = ContentAlignment.MiddleLeft;

            _progressBar.Location = new Point(12, 55);
            _progressBar.Size = new Size(335, 23);
            _progressBar.Minimum = 0;
            _progressBar.Step = 1;

            _buttonAbort.Location = new Point(272, 86);
            _buttonAbort.Size = new Size(75, 23);
            _buttonAbort.Text = TextResources.GetText(176, "Abbrechen");
            _buttonAbort.Visible = false;
            _buttonAbort.Click += buttonAbort_Click;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(359, 118);
            Controls.Add(_labelInfo);
            Controls.Add(_labelStatus);
            Controls.Add(_progressBar);
            Controls.Add(_buttonAbort);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Text = TextResources.GetText("Drucken", "Drucken");
            ResumeLayout(false);

            setMax(maxPages, maxSteps);
        }

        /// <summary>
        /// The dialog for a job of max steps that is no printout (its texts set through CustomMessage and LabelStatus).
        /// </summary>
        public PrinterStatusDialog2(int max) : this(max, max)
        {
        }

        /// <summary>
        /// The dialog for a job of unknown length (marquee style and texts set by the caller, or the server's messages
        /// through OnServerInfo).
        /// </summary>
        public PrinterStatusDialog2() : this(1, 1)
        {
        }

        /// <summary>The caption, what the job is ("Drucken" unless set).</summary>
        public string CustomMessage
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>The status line (the page count while printing).</summary>
        public string LabelStatus
        {
            get { return _labelStatus.Text; }
            set { _labelStatus.Text = value; }
        }

        /// <summary>Marquee for a job of unknown length.</summary>
        public ProgressBarStyle ProgressStyle
        {
            get { return _progressBar.Style; }
            set { _progressBar.Style = value; }
        }

        /// <summary>Shows the cancel button; its click sets Abort.</summary>
        public bool AllowAbort
        {
            get { return _buttonAbort.Visible; }
            set { _buttonAbort.Visible = value; }
        }

        /// <summary>True once the user cancelled; the adapters stop after the current page.</summary>
        public bool Abort { get; private set; }

        /// <summary>Called when the user cancels (a job on another thread cancels its token).</summary>
        public Action IsAbortedAction { get; set; }

        /// <summary>Line above the page count, e.g. what is being printed.</summary>
        public string LabelInfo
        {
            get { return _labelInfo.Text; }
            set { _labelInfo.Text = value; }
        }

        /// <summary>
        /// Sets the page count and the range of the progress bar. A page already reached beyond the
        /// new range keeps the bar full.
        /// </summary>
        public void setMax(int maxPages, int maxSteps)
        {
            _maxPages = Math.Max(maxPages, 1);
            _progressBar.Maximum = Math.Max(maxSteps, 1);
            _progressBar.Value = Math.Min(_page, _progressBar.Maximum);
            ShowStatus();
        }

        /// <summary>A new estimate of the page count; the bar runs over the pages.</summary>
        public void setMax(int maxPages)
        {
            setMax(maxPages, maxPages);
        }

        /// <summary>
        /// Called before each page: advances to the next page and lets the dialog repaint and take
        /// a click on the cancel button, as the page loop runs on the UI thread.
        /// </summary>
        public void updatePrinterSiteStatus()
        {
            _page++;
            // A page count that was estimated too low grows with the pages actually printed.
            if (_page > _maxPages)
                _maxPages = _page;
            if (_progressBar.Value < _progressBar.Maximum)
                _progressBar.PerformStep();
            ShowStatus();
            if (Visible)
            {
                Refresh();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// The older form the Fleet archive (014) calls: moves the bar to the step reached (its dialogs are
        /// made with the number of steps), shows a page from 1 up (a page below 1 leaves the page shown), and
        /// answers whether the user cancelled.
        /// </summary>
        public bool updatePrinterSiteStatus(int step, int page)
        {
            _progressBar.Value = Math.Max(_progressBar.Minimum, Math.Min(step, _progressBar.Maximum));
            if (page > 0)
            {
                _page = page;
                if (_page > _maxPages)
                    _maxPages = _page;
                ShowStatus();
            }
            if (Visible)
            {
                Refresh();
                Application.DoEvents();
            }
            return Abort;
        }

        /// <summary>
        /// The info handler of a server job (ClientAdapter's UpdateInfo): shows the server's message in the status line
        /// and hands the cancel button on as abort.
        /// </summary>
        public void OnServerInfo(string info, ref bool abort)
        {
            _labelStatus.Text = info;
            if (Visible)
            {
                Refresh();
                Application.DoEvents();
            }
            abort = abort || Abort;
        }

        private void ShowStatus()
        {
            _labelStatus.Text = TextResources.GetText("PrintPageOfPages", "Seite {0} von {1}", Math.Max(_page, 1), _maxPages);
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            Abort = true;
            _buttonAbort.Enabled = false;
            IsAbortedAction?.Invoke();
        }
    }
}
