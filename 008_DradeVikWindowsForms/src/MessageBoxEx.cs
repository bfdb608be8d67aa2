/*
 * Shows message boxes. Most Show overloads hand their arguments straight to MessageBox.Show. The
 * overload that takes a check box text and a link builds its own MessageBoxExForm instead. That
 * form lays out a two-column table: the system icon on the left, and on the right the text, the
 * optional link, the check box and a right-aligned row of buttons. It maps the MessageBox button,
 * default-button and option values onto ordinary WinForms buttons. After the form closes, its
 * check box state is copied into the static Checked property, which every call of that overload
 * overwrites.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;

namespace DradeVik.Windows.Forms
{
    /// <summary>
    /// MessageBox with one more form: a check box ("don't show again") and a link under the text.
    /// The check box state of the last such box is read from Checked after it has closed.
    /// </summary>
    public static class MessageBoxEx
    {
        /// <summary>
        /// Whether the check box of the last box shown with a check box text was ticked.
        /// </summary>
        public static bool Checked { get; private set; }

        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, buttons);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            return MessageBox.Show(owner, text);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return MessageBox.Show(owner, text, caption);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(owner, text, caption, buttons);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }

        /// <summary>
        /// The box with a check box (checkBoxText; none when empty) and a link (null: none) under
        /// the text. A click on the link opens it with the shell.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string checkBoxText, Uri link)
        {
            // Reset first, so a box that cannot be built leaves false rather than the state of an
            // earlier box.
            Checked = false;
            using (MessageBoxExForm form = new MessageBoxExForm(text, caption, buttons, icon, defaultButton, options, checkBoxText, link))
            {
                DialogResult result = owner == null ? form.ShowDialog() : form.ShowDialog(owner);
                // Read inside the using block, while the closed form and its check box are not yet
                // disposed.
                Checked = form.IsChecked;
                return result;
            }
        }

        private class MessageBoxExForm : Form
        {
            private readonly CheckBox _checkBox;

            public MessageBoxExForm(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
                MessageBoxDefaultButton defaultButton, MessageBoxOptions options, string checkBoxText, Uri link)
            {
                Text = caption ?? "";
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                // The form grows and shrinks to fit the table, so its size follows the text, the
                // rows present and the number of buttons.
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                RightToLeft = (options & MessageBoxOptions.RtlReading) != 0 ? RightToLeft.Yes : RightToLeft.No;
                // Of the MessageBoxOptions flags, only RtlReading and the two desktop flags have
                // an effect here. The desktop flags only keep the form above other windows.
                TopMost = (options & (MessageBoxOptions.DefaultDesktopOnly | MessageBoxOptions.ServiceNotification)) != 0;

                TableLayoutPanel table = new TableLayoutPanel();
                table.AutoSize = true;
                table.ColumnCount = 2;
                table.Padding = new Padding(10);
                Controls.Add(table);

                // Error, Question, Warning and Information get a picture, while None and any other
                // value leave column 0 empty. The enum's aliases share these values, so Hand and
                // Stop also show the error icon, Exclamation the warning icon and Asterisk the
                // information icon.
                Icon systemIcon = IconOf(icon);
                if (systemIcon != null)
                {
                    PictureBox picture = new PictureBox();
                    picture.Image = systemIcon.ToBitmap();
                    picture.SizeMode = PictureBoxSizeMode.AutoSize;
                    picture.Margin = new Padding(0, 0, 10, 0);
                    table.Controls.Add(picture, 0, 0);
                }

                Label label = new Label();
                label.AutoSize = true;
                // Height 0 leaves the height open, so long text wraps at 480 pixels and the label
                // grows downward.
                label.MaximumSize = new Size(480, 0);
                label.Text = text ?? "";
                table.Controls.Add(label, 1, 0);

                // Rows after the text are handed out in order, so the buttons always end up last.
                // With a link, the link takes row 1, the check box row 2 and the buttons row 3.
                // Without one, the check box takes row 1 and the buttons row 2.
                int row = 1;
                if (link != null)
                {
                    LinkLabel linkLabel = new LinkLabel();
                    linkLabel.AutoSize = true;
                    linkLabel.Text = link.ToString();
                    // The handler captures link and passes its text to Process.Start each time the
                    // link is clicked.
                    linkLabel.LinkClicked += delegate { Process.Start(link.ToString()); };
                    table.Controls.Add(linkLabel, 1, row++);
                }

                _checkBox = new CheckBox();
                _checkBox.AutoSize = true;
                _checkBox.Text = checkBoxText ?? "";
                // The check box is always created so that IsChecked can be read. It is only hidden
                // when there is no text; the user cannot tick a hidden box, so Checked then stays
                // false.
                _checkBox.Visible = !string.IsNullOrEmpty(checkBoxText);
                table.Controls.Add(_checkBox, 1, row++);

                FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
                buttonPanel.AutoSize = true;
                // Anchored right, the button row sits at the right edge of the text column.
                buttonPanel.Anchor = AnchorStyles.Right;
                buttonPanel.FlowDirection = FlowDirection.LeftToRight;
                table.Controls.Add(buttonPanel, 1, row);

                DialogResult[] results = ResultsOf(buttons);
                for (int i = 0; i < results.Length; i++)
                {
                    Button button = new Button();
                    button.Text = TextOf(results[i]);
                    button.DialogResult = results[i];
                    buttonPanel.Controls.Add(button);
                    // A default index past the last button matches no button here, and
                    // AcceptButton then falls back to the first button below. For example, Button3
                    // with YesNo gives Yes.
                    if (i == DefaultIndexOf(defaultButton))
                        AcceptButton = button;
                    // Escape picks the Cancel button, or the lone OK button of an OK box. YesNo
                    // and AbortRetryIgnore get no cancel button.
                    if (results[i] == DialogResult.Cancel || (results.Length == 1 && results[i] == DialogResult.OK))
                        CancelButton = button;
                }
                if (AcceptButton == null)
                    AcceptButton = (IButtonControl)buttonPanel.Controls[0];
            }

            public bool IsChecked
            {
                get { return _checkBox.Checked; }
            }

            /// <summary>
            /// Puts keyboard focus on the default button once the form is visible. The cast holds
            /// because AcceptButton is always one of the Buttons built in the constructor.
            /// </summary>
            protected override void OnShown(EventArgs e)
            {
                base.OnShown(e);
                ((Control)AcceptButton).Focus();
            }

            private static int DefaultIndexOf(MessageBoxDefaultButton defaultButton)
            {
                // Button1, and any value other than Button2 or Button3, gives the first button.
                switch (defaultButton)
                {
                    case MessageBoxDefaultButton.Button2: return 1;
                    case MessageBoxDefaultButton.Button3: return 2;
                    default: return 0;
                }
            }

            private static DialogResult[] ResultsOf(MessageBoxButtons buttons)
            {
                // Buttons appear from left to right in the order the MessageBoxButtons name gives.
                // OK and any unlisted value give a single OK button.
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                    case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                    case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                    case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                    case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                    default: return new[] { DialogResult.OK };
                }
            }

            private static string TextOf(DialogResult result)
            {
                // Texts come from TextResources by key, with the German text after each key as the
                // fallback. Abort and Cancel share the same fallback.
                switch (result)
                {
                    case DialogResult.Cancel: return TextResources.GetText("MessageBox_Cancel", "Abbrechen");
                    case DialogResult.Abort: return TextResources.GetText("MessageBox_Abort", "Abbrechen");
                    case DialogResult.Retry: return TextResources.GetText("MessageBox_Retry", "Wiederholen");
                    case DialogResult.Ignore: return TextResources.GetText("MessageBox_Ignore", "Ignorieren");
                    case DialogResult.Yes: return TextResources.GetText("MessageBox_Yes", "Ja");
                    case DialogResult.No: return TextResources.GetText("MessageBox_No", "Nein");
                    default: return TextResources.GetText("MessageBox_OK", "OK");
                }
            }

            private static Icon IconOf(MessageBoxIcon icon)
            {
                switch (icon)
                {
                    case MessageBoxIcon.Error: return SystemIcons.Error;
                    case MessageBoxIcon.Question: return SystemIcons.Question;
                    case MessageBoxIcon.Warning: return SystemIcons.Warning;
                    case MessageBoxIcon.Information: return SystemIcons.Information;
                    default: return null;
                }
            }
        }
    }
}
