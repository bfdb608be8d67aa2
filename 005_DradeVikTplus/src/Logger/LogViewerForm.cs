/*
 * A window that shows log entries and the current task's progress, with a combo box that sets the
 * shared log threshold. The constructor subscribes to both LogHandler and ProgressHandler, and
 * Dispose unsubscribes from both, so a closed form stops receiving events. Either event may be
 * raised on a worker thread. Each handler therefore moves the work to the UI thread with
 * BeginInvoke before touching any control, and BeginInvoke returns without waiting.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DradeVik.Tplus.Logger
{
	public partial class LogViewerForm : Form
	{
        private DelegateUpdateLog delegateUpdateLog;
        private int updateLogTicks;
        private DelegateUpdateProgress delegateUpdateProgress;

        public LogViewerForm()
		{
            // Holds the earliest time the next scroll may happen; starting at now lets the first
            // entry scroll.
            this.updateLogTicks = Environment.TickCount;
            this.delegateUpdateLog = new DelegateUpdateLog(this.UpdateLog);
            LogHandler.getInstance().LogEvent += new LogEventHandler(this.LogEventOccured);
            InitializeComponent();
            // Lists every level in enum order, most severe first.
            foreach (LevelTypes levelType in Enum.GetValues(typeof(LevelTypes)))
            {
                this.comboBox1.Items.Add(levelType);
            }
            // Setting this raises SelectedIndexChanged, which writes the same value back to
            // ShowLevel.
            this.comboBox1.SelectedItem = LogHandler.getInstance().ShowLevel;
            this.delegateUpdateProgress = new DelegateUpdateProgress(this.UpdateProgress);
            ProgressHandler.getInstance().ProgressEvent += new ProgressEventHandler(Form1_ProgressEvent);
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate for the same method and target compares equal, so this removes
                // the one added in the constructor.
                LogHandler.getInstance().LogEvent -= new LogEventHandler(this.LogEventOccured);
                ProgressHandler.getInstance().ProgressEvent -= new ProgressEventHandler(Form1_ProgressEvent);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		private void LogEventOccured(object sender, LogEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(this.delegateUpdateLog, new object[] { e.LogText } );
			}
			else
			{
				UpdateLog(e.LogText);
			}
		}
		private delegate void DelegateUpdateLog(string text);
		
		private void UpdateLog(string text)
		{

			this.LogBox.AppendText(text);

			// Scrolls at most every 100 ms. If it scrolled at tick 5000, entries before tick 5100
			// are only appended. The unchecked difference stays correct when TickCount wraps past
			// int.MaxValue.
			if(unchecked(Environment.TickCount - this.updateLogTicks) > 0)
			{
                this.LogBox.ScrollToCaret();
                this.LogBox.Focus();
				updateLogTicks = unchecked(Environment.TickCount + 100);
			}
		}

        private void Form1_ProgressEvent(object sender, ProgressEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(this.delegateUpdateProgress, new object[] { e.Current });
            }
            else
            {
                UpdateProgress(e.Current);
            }
        }
        private delegate void DelegateUpdateProgress(int current);

        private void UpdateProgress(int current)
        {
            // The bar keeps the default 0 to 100 range, and setting Value outside it throws
            // ArgumentOutOfRangeException.
            this.progressBar1.Value = current;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            LogHandler.getInstance().ShowLevel = (LevelTypes)this.comboBox1.SelectedItem;
        }
	}
}
