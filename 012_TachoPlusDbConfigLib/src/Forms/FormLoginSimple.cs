/*
 * Builds a fixed login dialog in code. On OK it loads the user by login name from the given
 * connection and accepts only when the user exists, the password matches and the user holds
 * Role.DbAdmin. The loader is run to completion through AsyncBridge's Wait helper, so the UI
 * thread blocks during the lookup. A failed lookup shows the error and leaves the dialog open for
 * another try. A refused login sets DialogResult.No, warns and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus.Credentials;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;
using DradeVik.Windows.Forms;

namespace TachoPlus.DbConfigLib.Forms
{
    /// <summary>
    /// Login of a TachoPlus user with the database administration right (Role.DbAdmin) against the
    /// users of the given database, for the maintenance jobs. OK: logged in; No: the login was
    /// refused; Cancel: the user gave up.
    /// </summary>
    public class FormLoginSimple : Form
    {
        /// <summary>
        /// The database whose users are checked, fixed for the dialog's life.
        /// </summary>
        readonly string _connectionString;
        readonly TextBox textBoxLogin;
        readonly TextBox textBoxPassword;

        public FormLoginSimple(string connectionString)
        {
            _connectionString = connectionString;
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
            textBoxPassword = new TextBox { Location = new Point(120, 42), Width = 185, UseSystemPasswordChar = true, TabIndex = 1 };
            var buttonOK = new Button { Text = TextResources.GetText(175, "OK"), Location = new Point(120, 80), Width = 90, TabIndex = 2 };
            // Carrying DialogResult.Cancel, this button closes a modal dialog with Cancel without
            // any handler.
            var buttonAbort = new Button { Text = TextResources.GetText(176, "Abbrechen"), Location = new Point(215, 80), Width = 90, TabIndex = 3, DialogResult = DialogResult.Cancel };
            buttonOK.Click += ButtonOK_Click;

            Controls.AddRange(new Control[] { labelLogin, textBoxLogin, labelPassword, textBoxPassword, buttonOK, buttonAbort });
            // Enter triggers the OK handler and Escape the cancel button.
            AcceptButton = buttonOK;
            CancelButton = buttonAbort;
        }

        void ButtonOK_Click(object sender, EventArgs e)
        {
            User user;
            try
            {
                // The callback assigns user, so user is read only after this block has ended and
                // the bridge is disposed.
                using (var bridge = AsyncBridge.AsyncHelper.Wait)
                {
                    // Initialised before Run so the variable stays null if the callback never
                    // assigns it.
                    user = null;
                    bridge.Run(new UserLoader(_connectionString).GetByLoginName(textBoxLogin.Text), result => user = result);
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, TextResources.GetText(1035, "Fehler beim Zugriff auf die Systemdatenbank: {0}", ex.Message), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returns without setting DialogResult, so the dialog stays open for a retry.
                return;
            }

            // The checks short-circuit left to right: a null user, or one whose IsNotNull is
            // false, never reaches CheckPassword. For example, a right password without the
            // DbAdmin role still gives No.
            DialogResult = user != null && user.IsNotNull && user.CheckPassword(textBoxPassword.Text) && user.CheckRole(Role.DbAdmin)
                ? DialogResult.OK : DialogResult.No;
            if (DialogResult == DialogResult.No)
            {
                MessageBoxEx.Show(this, TextResources.GetText(1034, "Login verweigert"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            Close();
        }
    }
}
