using System;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms
{
    /// <summary>
    /// A FormProgressDialog driven through a title, a status text and a percentage; the caller shows
    /// FormProgressDialog and disposes this to close it.
    /// </summary>
    public class ProgressDialog : IDisposable
    {
        public FormProgressDialog FormProgressDialog { get; } = new FormProgressDialog();

        /// <summary>True starts the bar in marquee style, for a job of unknown length.</summary>
        public ProgressDialog(bool marquee)
        {
            if (marquee) ProgressBarStyle = ProgressBarStyle.Marquee;
        }

        public void StartPosition(FormStartPosition position) => FormProgressDialog.StartPosition = position;

        public ProgressBarStyle ProgressBarStyle
        {
            get => FormProgressDialog.ProgressBar.Style;
            set => FormProgressDialog.ProgressBar.Style = value;
        }

        public string Title
        {
            get => FormProgressDialog.Text;
            set => FormProgressDialog.Text = value;
        }

        public string StatusText
        {
            get => FormProgressDialog.StatusLabel.Text;
            set => FormProgressDialog.StatusLabel.Text = value;
        }

        /// <summary>0 to 100 (the bar's range).</summary>
        public int ProgressBarPercentage
        {
            get => FormProgressDialog.ProgressBar.Value;
            set => FormProgressDialog.ProgressBar.Value = value;
        }

        public void Dispose() => FormProgressDialog.Dispose();
    }
}
