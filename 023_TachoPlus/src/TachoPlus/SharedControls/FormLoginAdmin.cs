/*
 * Builds the administrator login dialog in code, with no designer file. Clicking OK, or pressing
 * Enter through AcceptButton, sends the typed login and password to
 * Credential.SetCurrentUserAsAdmin. The dialog closes with OK only when that call returns true.
 * Cancel, or Escape through CancelButton, closes it with DialogResult.Cancel and needs no handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Windows.Forms;

namespace TachoPlus.SharedControls
{
    /// <summary>
    /// "Run as administrator" from FormLogin: asks for the login and password of an administrator
    /// and, when they match, gives the logged-in user administrator rights for this session
    /// (Credential.SetCurrentUserAsAdmin). OK only when the rights were given.
    /// </summary>
    public class FormLoginAdmin : Form
    {
        private readonly TextBox textBoxLogin;
        private readonly TextBox textBoxPassword;
        private readonly Button buttonOK;
        private readonly Button buttonAbort;

        public FormLoginAdmin()
        {
            Text = TextResources.GetText(7580, "(Administrator)");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 120);

            var labelLogin = new Label { Text = TextResources.GetText(765, "Benutzername"), Location = new Point(12, 15), AutoSize = true };
            textBoxLogin = new TextBox { Location = new Point(120, 12), Width = 185, TabIndex = 0 };
            var labelPassword = new Label { Text = TextResources.GetText(576, "Passwort"), Location = new Point(12, 45), AutoSize = true };
            // The password is masked while typed.
            textBoxPassword = new TextBox { Location = new Point(120, 42), Width = 185, UseSystemPasswordChar = true, TabIndex = 1 };
            buttonOK = new Button { Text = TextResources.GetText(175, "OK"), Location = new Point(120, 80), Width = 90, TabIndex = 2 };
            // Because of its DialogResult, clicking this button closes the form without a click
            // handler.
            buttonAbort = new Button { Text = TextResources.GetText(176, "Abbrechen"), Location = new Point(215, 80), Width = 90, TabIndex = 3, DialogResult = DialogResult.Cancel };
            buttonOK.Click += ButtonOK_Click;

            Controls.AddRange(new Control[] { labelLogin, textBoxLogin, labelPassword, textBoxPassword, buttonOK, buttonAbort });
            AcceptButton = buttonOK;
            CancelButton = buttonAbort;
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // Login and password are passed exactly as typed, without trimming.
            if (Credential.SetCurrentUserAsAdmin(textBoxLogin.Text, textBoxPassword.Text))
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            // A wrong login or password leaves the dialog open for another try.
            MessageBoxEx.Show(TextResources.GetText(1034, "Login verweigert"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            // Selecting the old password lets the next attempt overwrite it at once.
            textBoxPassword.SelectAll();
            textBoxPassword.Focus();
        }
    }
}
