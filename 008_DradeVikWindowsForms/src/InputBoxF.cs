/*
 * Asks the user for one line of text in a fixed-size modal dialog. The constructor lays out the
 * prompt, a text box holding the starting value, and OK and Cancel buttons. The static Show opens
 * the dialog, copies the entered text back through its ref argument only on OK, and then disposes
 * the dialog. InputBox.Show forwards to the same method.
 */
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;

namespace DradeVik.Windows.Forms
{
    /// <summary>
    /// A small dialog asking for one line of text under a prompt.
    /// </summary>
    public class InputBoxF : Form
    {
        private readonly Label _label;
        private readonly TextBox _textBox;

        public InputBoxF(string title, string prompt, string value)
        {
            Text = title ?? "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 110);

            // AutoSize off keeps the label at 340 by 30 pixels, so a long prompt wraps inside that
            // box and any text beyond it is cut off.
            _label = new Label();
            _label.AutoSize = false;
            _label.Location = new Point(10, 10);
            _label.Size = new Size(340, 30);
            _label.Text = prompt ?? "";

            _textBox = new TextBox();
            _textBox.Location = new Point(10, 44);
            _textBox.Size = new Size(340, 20);
            _textBox.Text = value ?? "";

            Button buttonOk = new Button();
            buttonOk.Text = TextResources.GetText("MessageBox_OK", "OK");
            // Clicking a button with a DialogResult closes the modal dialog with that result.
            // AcceptButton and CancelButton below map Enter and Escape to these same two buttons.
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(194, 76);

            Button buttonCancel = new Button();
            buttonCancel.Text = TextResources.GetText("MessageBox_Cancel", "Abbrechen");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(275, 76);

            Controls.AddRange(new Control[] { _label, _textBox, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// Show reads this after the dialog has closed and before the using block disposes it.
        /// </summary>
        public string Value
        {
            get { return _textBox.Text; }
        }

        /// <summary>
        /// Shows the dialog with value as the starting text; on OK, value takes the entered text.
        /// </summary>
        public static DialogResult Show(string title, string prompt, ref string value)
        {
            using (InputBoxF box = new InputBoxF(title, prompt, value))
            {
                DialogResult result = box.ShowDialog();
                // Cancel, Escape or closing the window leaves value as it was.
                if (result == DialogResult.OK)
                    value = box.Value;
                return result;
            }
        }
    }

    /// <summary>
    /// The text prompt under the name some callers use; see InputBoxF.
    /// </summary>
    public static class InputBox
    {
        public static DialogResult Show(string title, string prompt, ref string value)
        {
            return InputBoxF.Show(title, prompt, ref value);
        }
    }
}
