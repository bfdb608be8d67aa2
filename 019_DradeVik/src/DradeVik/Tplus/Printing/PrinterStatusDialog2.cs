/*
 * The progress window of a print or PDF job: a label for what is printed, a progress bar over the
 * pages and, when AllowAbort is set, a cancel button. The page loop calls updatePrinterSiteStatus
 * once per page and stops when Abort has become true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;

namespace Dradevik.Tplus.Printing
{
    public class PrinterStatusDialog2 : Form
    {
        private readonly Label _labelInfo;
        private readonly Label _labelPages;
        private readonly ProgressBar _progressBar;
        private readonly Button _buttonAbort;
        private int _pages;
        private int _currentPage;

        /// <param name="max">Steps of the progress bar.</param>
        /// <param name="pages">Pages the job prints (shown as "page x of pages").</param>
        public PrinterStatusDialog2(int max, int pages)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 120);

            _labelInfo = new Label { AutoSize = false, Bounds = new Rectangle(12, 10, 336, 20) };
            _labelPages = new Label { AutoSize = false, Bounds = new Rectangle(12, 32, 336, 20) };
            _progressBar = new ProgressBar { Bounds = new Rectangle(12, 56, 336, 20) };
            _buttonAbort = new Button
            {
                Text = TextResources.GetText("PrinterStatusDialog2.Abort", "Abbrechen"),
                Bounds = new Rectangle(268, 86, 80, 25),
                Visible = false
            };
            _buttonAbort.Click += (sender, e) => { Abort = true; _buttonAbort.Enabled = false; };
            Controls.AddRange(new Control[] { _labelInfo, _labelPages, _progressBar, _buttonAbort });

            setMax(max, pages);
        }

        /// <summary>True once the user pressed the cancel button.</summary>
        public bool Abort { get; private set; }

        /// <summary>Shows the cancel button.</summary>
        public bool AllowAbort
        {
            get { return _buttonAbort.Visible; }
            set { _buttonAbort.Visible = value; }
        }

        /// <summary>The line above the page counter.</summary>
        public string LabelInfo
        {
            get { return _labelInfo.Text; }
            set { _labelInfo.Text = value; }
        }

        /// <summary>Sets the steps of the progress bar, the page count unchanged.</summary>
        public void setMax(int max)
        {
            setMax(max, _pages);
        }

        /// <summary>Sets the steps of the progress bar and the page count, and starts again at 0.</summary>
        public void setMax(int max, int pages)
        {
            _progressBar.Maximum = Math.Max(1, max);
            _progressBar.Value = 0;
            _pages = pages;
            _currentPage = 0;
            Abort = false;
            _buttonAbort.Enabled = true;
            ShowPages();
        }

        /// <summary>One more page printed: advances the bar (up to its end) and the page counter.</summary>
        public void updatePrinterSiteStatus()
        {
            _currentPage++;
            if (_progressBar.Value < _progressBar.Maximum)
                _progressBar.Value++;
            ShowPages();
            Application.DoEvents();
        }

        private void ShowPages()
        {
            _labelPages.Text = TextResources.GetText("PrinterStatusDialog2.Page", "Seite {0} von {1}", _currentPage, _pages);
        }
    }
}
