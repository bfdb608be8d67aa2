using System;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Resources;

namespace TachoPlus.DbConfigLib.Forms
{
    /// <summary>
    /// Asks for an administrator login of the SQL Server (a SQL login such as sa, or the Windows
    /// login), for the jobs that need one (repair, restore, create). Only collects the values; the
    /// caller tests the connection and shows the dialog again with the error message.
    /// </summary>
    internal class DbAdminLoginForm : Form
    {
        private Label label_info;
        private Label label_server;
        private Label label_userId;
        private Label label_password;
        private TextBox textBox_userId;
        private TextBox textBox_password;
        private CheckBox checkBox_integrated;
        private Button button_ok;
        private Button button_cancel;

        public string UserId { get { return textBox_userId.Text; } }
        public string Password { get { return textBox_password.Text; } }
        public bool IntegratedSecurity { get { return checkBox_integrated.Checked; } }

        /// <param name="server">the server the login is for (shown)</param>
        /// <param name="infoText">why the login is needed; null for the standard text</param>
        /// <param name="errorMessage">the error of the previous try, or null</param>
        public DbAdminLoginForm(string server, string infoText, string errorMessage)
        {
            InitializeComponent();
            Text = TextResources.GetText(0, "Administrator-Anmeldung am Datenbankserver");
            label_info.Text = infoText ?? TextResources.GetText(0, "Für diesen Schritt werden Administratorrechte auf dem Datenbankserver benötigt.");
            if (!string.IsNullOrEmpty(errorMessage))
            {
                label_info.Text += Environment.NewLine + Environment.NewLine + errorMessage;
                label_info.ForeColor = Color.DarkRed;
            }
            label_server.Text = TextResources.GetText(0, "Server: {0}", server);
            textBox_userId.Text = DbAccessHelper.DefaultSaUserId;
        }

        private void InitializeComponent()
        {
            label_info = new Label { Location = new Point(12, 9), Size = new Size(360, 60) };
            label_server = new Label { Location = new Point(12, 72), Size = new Size(360, 18) };
            checkBox_integrated = new CheckBox { Location = new Point(15, 93), Size = new Size(357, 20), Text = TextResources.GetText(0, "Windows-Authentifizierung") };
            label_userId = new Label { Location = new Point(12, 122), Size = new Size(100, 18), Text = TextResources.GetText(0, "Benutzer:") };
            textBox_userId = new TextBox { Location = new Point(118, 119), Size = new Size(254, 20) };
            label_password = new Label { Location = new Point(12, 148), Size = new Size(100, 18), Text = TextResources.GetText(0, "Passwort:") };
            textBox_password = new TextBox { Location = new Point(118, 145), Size = new Size(254, 20), UseSystemPasswordChar = true };
            button_ok = new Button { Location = new Point(216, 180), Size = new Size(75, 24), Text = TextResources.GetText(0, "OK"), DialogResult = DialogResult.OK };
            button_cancel = new Button { Location = new Point(297, 180), Size = new Size(75, 24), Text = TextResources.GetText(176, "Abbrechen"), DialogResult = DialogResult.Cancel };
            checkBox_integrated.CheckedChanged += checkBox_integrated_CheckedChanged;

            AcceptButton = button_ok;
            CancelButton = button_cancel;
            ClientSize = new Size(384, 216);
            Controls.AddRange(new Control[] { label_info, label_server, checkBox_integrated, label_userId, textBox_userId, label_password, textBox_password, button_ok, button_cancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void checkBox_integrated_CheckedChanged(object sender, EventArgs e)
        {
            // The Windows login needs no user name or password.
            textBox_userId.Enabled = textBox_password.Enabled = !checkBox_integrated.Checked;
        }
    }
}
