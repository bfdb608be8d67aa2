/*
 * The folder picker of the settings panes and the card-reader dialog: callers set SelectedPath to
 * the folder to start at, call ShowDialog and read SelectedPath back after OK. It shows the
 * system folder dialog (FolderBrowserDialog is sealed, so it is wrapped), with the button for a
 * new folder.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms
{
    public class FolderBrowserDialogCustom : Component
    {
        private readonly FolderBrowserDialog _dialog = new FolderBrowserDialog();

        public FolderBrowserDialogCustom()
        {
            _dialog.ShowNewFolderButton = true;
        }

        public string SelectedPath
        {
            get { return _dialog.SelectedPath; }
            set { _dialog.SelectedPath = value; }
        }

        public DialogResult ShowDialog()
        {
            return _dialog.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _dialog.Dispose();
            base.Dispose(disposing);
        }
    }
}
