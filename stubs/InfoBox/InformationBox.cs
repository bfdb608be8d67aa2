// Stand-in for the InfoBox library (InfoBox.InformationBox, a configurable MessageBox replacement; not served as a
// package here). Only the member 019 calls: InformationBox.Show(text, title), an OK message box with the text and
// the window title. Compiled into the main assembly with 019 (see 019_DradeVik/part.props).
using System.Windows.Forms;

namespace InfoBox
{
    public static class InformationBox
    {
        /// <summary>Shows the text in a modal box titled title, with an OK button.</summary>
        public static DialogResult Show(string text, string title)
        {
            return MessageBox.Show(text, title, MessageBoxButtons.OK);
        }
    }
}
