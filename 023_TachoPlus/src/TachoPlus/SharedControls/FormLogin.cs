/*
 * Shows a dialog that logs a user in or out through Credential, lets them change their password,
 * and can switch the logged-in user into or out of an elevated role. The constructor arranges the
 * tabs according to MainProperties.IsLoggedIn. OK, or Enter in the password box, runs CheckLogin,
 * which either closes the form or, when a password change is required, moves to the change tab,
 * where buttonChange_Click validates and saves the new password. An expired password puts the form
 * into a mode where OK is disabled and closing without a successful change logs the user out
 * again. An optional one-second timer counts down to a logout, and any user interaction sets
 * _cancelTimer, which the next tick reads to stop it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AsyncBridge;

using GaltaFen.DataContract;
using GaltaFen.DataContract.Logging;

using DradeVik.Resources;
using DradeVik.Windows.Forms;

using TachoPlus.Properties;
using DradeVik.Tplus;
using DradeVik.Tplus.Factories;
using System.Threading.Tasks;
using DradeVik.Tplus.Credentials;

namespace TachoPlus.SharedControls
{
    /// <summary>
    /// Login form.
    /// </summary>
    public class FormLogin : Form
    {
        private Label labelMandant;
        private TextBox textBoxUser;
        private ComboBox comboBoxMandant;
        private Label labelUser;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Button buttonOK;
        private Button buttonAbort;
        private Label labelHeader;
        private TabControl tabControl1;
        private TabPage tabPageLogin;
        private TabPage tabPageChangePassword;
        private Button buttonLogout;
        private TextBox textBoxOldPw;
        private Label labelOldPw;
        private TextBox textBoxNewPw1;
        private Label labelNewPw1;
        private TextBox textBoxNewPw2;
        private Label labelNewPw2;
        private Button buttonChange;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// This timeout defines how long the Login/Logout dialog will be visible until it is closed automatically.
        /// </summary>
        private const int AutoLogoutTimeout = 15000;


        /// <summary>
        /// This is the Logout timeout in steps smaller than the Countdown timer polls.
        /// </summary>
        private int _timeLeft;


        /// <summary>
        /// The timer used for automatically closing this form.
        /// </summary>
        private Timer _logoutTimer;

        /// <summary>
        /// Indicates that the automatic logout timer should not be used.
        /// </summary>
        private bool _cancelTimer;

        private ToolTip toolTip;
        private CheckBox checkBoxRunAsAdmin;

        /// <summary>
        /// True only between CheckLogin detecting an expired password and either a successful
        /// change or the form closing; while set, OK stays disabled and closing triggers a logout.
        /// </summary>
        private bool _changingExpiredPassword;

        /// <summary>
        /// Used only to reload the user record when the elevated role is dropped in
        /// checkBoxRunAsAdmin_Click.
        /// </summary>
        private UserLoader _userLoader;

        /// <summary>
        /// Logout button caption captured before the countdown starts, so each tick can append the
        /// remaining seconds to the plain caption instead of to the previous suffix.
        /// </summary>
        private string _initialLogoutText;

        /// <summary>
        /// Constructor, will login automatically if such a config is set.
        /// </summary>
        public FormLogin(bool onlyPasswordChangeTab, bool initAutoLogoutCountdown = false)
        {
            AutoScaleDimensions = new SizeF(6F, 13F);
            InitializeComponent();

            Icon = ResourceTPlusV3.symb_tachoplusv3;
            _userLoader = new UserLoader(MainProperties.ConnectionString);

            // One tick per second, so with AutoLogoutTimeout at 15000 the countdown runs for 15
            // ticks.
            _logoutTimer = new Timer { Interval = 1000 };
            _changingExpiredPassword = false;

            // A logged-in user keeps both tabs. The change tab and the countdown are only set up
            // when Credential does not report the automatic user.
            if (MainProperties.IsLoggedIn)
            {
                // The admin toggle is hidden for the user whose name is the literal "auto".
                checkBoxRunAsAdmin.Visible = MainProperties.User.Name != "auto";
                Text = TextResources.GetText(1182, "Login, Aktueller Benutzer: {0}", MainProperties.UserName);
                buttonLogout.Enabled = true;
                buttonChange.Enabled = true;

                labelHeader.Text = Credential.Text;

                if (!Credential.IsUserAuto())
                {
                    tabPageChangePassword.Enabled = true;
                    if (onlyPasswordChangeTab)
                        tabControl1.TabPages.Remove(tabPageLogin);

                    if (initAutoLogoutCountdown)
                        InitTimer();
                }
            }
            else
            {
                Text = TextResources.GetText(1183, "Login (nicht eingeloggt)");
                buttonLogout.Enabled = false;
                buttonChange.Enabled = false;
                tabControl1.TabPages.Remove(tabPageChangePassword);
                tabControl1.SelectTab(tabPageLogin);
                checkBoxRunAsAdmin.Visible = false; 
            }
        }

        /// <summary>
        /// Logs out and resets the header, title and admin toggle, but leaves the form open.
        /// buttonLogout_Click closes the form afterwards; the timer path does not.
        /// </summary>
        private async Task Logout()
        {
            await Credential.Logout();

            buttonLogout.Enabled = false;
            labelHeader.Text = Credential.Text;
            Text = TextResources.GetText(1183, "Login (nicht eingeloggt)");
            checkBoxRunAsAdmin.Visible = false;
        }

        /// <summary>
        /// Prepares the countdown timer.
        /// </summary>
        private void InitTimer()
        {
            // Cleared so that the first tick counts down. Any later click, key press or tab switch
            // sets it again.
            _cancelTimer = false;
            _initialLogoutText = buttonLogout.Text;
            _timeLeft = AutoLogoutTimeout;
            // The handler is attached once here. Because it is async, the tick that reaches zero
            // awaits Logout on the UI thread.
            _logoutTimer.Tick += async (b, c) =>
            {
                // Cancellation takes effect on the next tick, so the countdown stops within about
                // a second of the interaction.
                if (_cancelTimer)
                {
                    if (InvokeRequired)
                    {
                        Invoke((MethodInvoker)StopCountDown); 
                    }
                    else
                    {
                        StopCountDown();
                    }
                    return;
                }

                // The integer division drops milliseconds; for example, _timeLeft 15000 shows
                // "(15)" and 1000 shows "(01)".
                buttonLogout.Text = $"{_initialLogoutText} ({_timeLeft / 1000:00})";

                // Clamps at zero instead of going negative. Trace: the tick that starts at 1000 is
                // not greater than the 1000 interval, so _timeLeft becomes 0 on the 15th tick,
                // after the label has shown 15 down to 01.
                if (_timeLeft > _logoutTimer.Interval)
                    _timeLeft -= _logoutTimer.Interval;
                else
                    _timeLeft = 0;

                if (_timeLeft == 0)
				{
                    // The timer is stopped before the await so that no further tick fires while
                    // the logout is running. The logout is skipped if the user has already been
                    // logged out elsewhere.
                    StopCountDown();
                    if (MainProperties.IsLoggedIn)
					{
                        buttonLogout.Text = _initialLogoutText;
                        await Logout();
                    }
                }
            };

            _logoutTimer.Start();
        }

        private void StopCountDown()
        {
            _logoutTimer.Stop();
        }


        /// <summary>
        /// Disposes the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // _logoutTimer is not added to components, so it is stopped explicitly here;
                // otherwise ticks could still reach the form's controls after disposal.
                StopCountDown();

                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLogin));
            this.labelMandant = new System.Windows.Forms.Label();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.comboBoxMandant = new System.Windows.Forms.ComboBox();
            this.labelUser = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelHeader = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageLogin = new System.Windows.Forms.TabPage();
            this.buttonLogout = new System.Windows.Forms.Button();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tabPageChangePassword = new System.Windows.Forms.TabPage();
            this.buttonChange = new System.Windows.Forms.Button();
            this.textBoxNewPw2 = new System.Windows.Forms.TextBox();
            this.labelNewPw2 = new System.Windows.Forms.Label();
            this.textBoxNewPw1 = new System.Windows.Forms.TextBox();
            this.labelNewPw1 = new System.Windows.Forms.Label();
            this.textBoxOldPw = new System.Windows.Forms.TextBox();
            this.labelOldPw = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxRunAsAdmin = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabPageLogin.SuspendLayout();
            this.tabPageChangePassword.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelMandant
            // 
            this.labelMandant.Enabled = false;
            this.labelMandant.Location = new System.Drawing.Point(19, 14);
            this.labelMandant.Name = "labelMandant";
            this.labelMandant.Size = new System.Drawing.Size(100, 14);
            this.labelMandant.TabIndex = 0;
            this.labelMandant.Text = TextResources.GetText(1184, "Mandant:");
            // 
            // textBoxUser
            // 
            this.textBoxUser.Location = new System.Drawing.Point(19, 91);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new System.Drawing.Size(133, 20);
            this.textBoxUser.TabIndex = 1;
            this.textBoxUser.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxUser_KeyPress);
            // 
            // comboBoxMandant
            // 
            this.comboBoxMandant.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.comboBoxMandant.Enabled = false;
            this.comboBoxMandant.Location = new System.Drawing.Point(19, 35);
            this.comboBoxMandant.Name = "comboBoxMandant";
            this.comboBoxMandant.Size = new System.Drawing.Size(349, 21);
            this.comboBoxMandant.TabIndex = 2;
            this.comboBoxMandant.Text = TextResources.GetText(1395, "Bitte Mandant auswählen");
            // 
            // labelUser
            // 
            this.labelUser.Location = new System.Drawing.Point(19, 70);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(100, 14);
            this.labelUser.TabIndex = 3;
            this.labelUser.Text = TextResources.GetText(765, "Benutzername");
            // 
            // labelPassword
            // 
            this.labelPassword.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.labelPassword.Location = new System.Drawing.Point(214, 70);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(100, 14);
            this.labelPassword.TabIndex = 5;
            this.labelPassword.Text = TextResources.GetText(576, "Passwort");
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.textBoxPassword.Location = new System.Drawing.Point(216, 91);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(152, 20);
            this.textBoxPassword.TabIndex = 4;
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPassword_KeyPress);
            // 
            // labelHeader
            // 
            this.labelHeader.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.labelHeader.Location = new System.Drawing.Point(6, 7);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(375, 50);
            this.labelHeader.TabIndex = 8;
            this.labelHeader.Text = TextResources.GetText(1186, "Bitte Benutzernamen und Passwort eingeben");
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.tabControl1.Controls.Add(this.tabPageLogin);
            this.tabControl1.Controls.Add(this.tabPageChangePassword);
            this.tabControl1.Location = new System.Drawing.Point(0, 54);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(391, 209);
            this.tabControl1.TabIndex = 9;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // tabPageLogin
            // 
            this.tabPageLogin.Controls.Add(this.buttonLogout);
            this.tabPageLogin.Controls.Add(this.buttonAbort);
            this.tabPageLogin.Controls.Add(this.buttonOK);
            this.tabPageLogin.Controls.Add(this.textBoxPassword);
            this.tabPageLogin.Controls.Add(this.labelPassword);
            this.tabPageLogin.Controls.Add(this.labelUser);
            this.tabPageLogin.Controls.Add(this.comboBoxMandant);
            this.tabPageLogin.Controls.Add(this.textBoxUser);
            this.tabPageLogin.Controls.Add(this.labelMandant);
            this.tabPageLogin.Location = new System.Drawing.Point(4, 22);
            this.tabPageLogin.Name = "tabPageLogin";
            this.tabPageLogin.Size = new System.Drawing.Size(383, 183);
            this.tabPageLogin.TabIndex = 0;
            this.tabPageLogin.Text = TextResources.GetText(772, "Login");
            // 
            // buttonLogout
            // 
            this.buttonLogout.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.buttonLogout.Enabled = false;
            this.buttonLogout.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonLogout.Image = ((System.Drawing.Image)(resources.GetObject("buttonLogout.Image")));
            this.buttonLogout.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonLogout.Location = new System.Drawing.Point(258, 133);
            this.buttonLogout.Name = "buttonLogout";
            this.buttonLogout.Size = new System.Drawing.Size(110, 28);
            this.buttonLogout.TabIndex = 8;
            this.buttonLogout.Text = TextResources.GetText(6112, "Abmelden");
            this.buttonLogout.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonLogout.Click += new System.EventHandler(this.buttonLogout_Click);
            // 
            // buttonAbort
            // 
            this.buttonAbort.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.buttonAbort.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonAbort.Image = ((System.Drawing.Image)(resources.GetObject("buttonAbort.Image")));
            this.buttonAbort.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonAbort.Location = new System.Drawing.Point(142, 133);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(110, 28);
            this.buttonAbort.TabIndex = 7;
            this.buttonAbort.Text = TextResources.GetText(176, "Abbrechen");
            this.buttonAbort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
            this.buttonOK.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.buttonOK.Location = new System.Drawing.Point(19, 133);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(110, 28);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = TextResources.GetText(175, "OK");
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // tabPageChangePassword
            // 
            this.tabPageChangePassword.Controls.Add(this.buttonChange);
            this.tabPageChangePassword.Controls.Add(this.textBoxNewPw2);
            this.tabPageChangePassword.Controls.Add(this.labelNewPw2);
            this.tabPageChangePassword.Controls.Add(this.textBoxNewPw1);
            this.tabPageChangePassword.Controls.Add(this.labelNewPw1);
            this.tabPageChangePassword.Controls.Add(this.textBoxOldPw);
            this.tabPageChangePassword.Controls.Add(this.labelOldPw);
            this.tabPageChangePassword.Location = new System.Drawing.Point(4, 22);
            this.tabPageChangePassword.Name = "tabPageChangePassword";
            this.tabPageChangePassword.Size = new System.Drawing.Size(383, 183);
            this.tabPageChangePassword.TabIndex = 1;
            this.tabPageChangePassword.Text = TextResources.GetText(1396, "Passwort ändern");
            // 
            // buttonChange
            // 
            this.buttonChange.Enabled = false;
            this.buttonChange.Location = new System.Drawing.Point(171, 35);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Size = new System.Drawing.Size(152, 23);
            this.buttonChange.TabIndex = 12;
            this.buttonChange.Text = TextResources.GetText(1192, "Neues Passwort speichern");
            this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
            // 
            // textBoxNewPw2
            // 
            this.textBoxNewPw2.Location = new System.Drawing.Point(19, 133);
            this.textBoxNewPw2.Name = "textBoxNewPw2";
            this.textBoxNewPw2.PasswordChar = '*';
            this.textBoxNewPw2.Size = new System.Drawing.Size(133, 20);
            this.textBoxNewPw2.TabIndex = 10;
            // 
            // labelNewPw2
            // 
            this.labelNewPw2.Location = new System.Drawing.Point(19, 112);
            this.labelNewPw2.Name = "labelNewPw2";
            this.labelNewPw2.Size = new System.Drawing.Size(247, 14);
            this.labelNewPw2.TabIndex = 11;
            this.labelNewPw2.Text = TextResources.GetText(1191, "Neues Passwort nochmals eingeben");
            // 
            // textBoxNewPw1
            // 
            this.textBoxNewPw1.Location = new System.Drawing.Point(19, 84);
            this.textBoxNewPw1.Name = "textBoxNewPw1";
            this.textBoxNewPw1.PasswordChar = '*';
            this.textBoxNewPw1.Size = new System.Drawing.Size(133, 20);
            this.textBoxNewPw1.TabIndex = 8;
            // 
            // labelNewPw1
            // 
            this.labelNewPw1.Location = new System.Drawing.Point(19, 63);
            this.labelNewPw1.Name = "labelNewPw1";
            this.labelNewPw1.Size = new System.Drawing.Size(152, 14);
            this.labelNewPw1.TabIndex = 9;
            this.labelNewPw1.Text = TextResources.GetText(1190, "Neues Passwort");
            // 
            // textBoxOldPw
            // 
            this.textBoxOldPw.Location = new System.Drawing.Point(19, 35);
            this.textBoxOldPw.Name = "textBoxOldPw";
            this.textBoxOldPw.PasswordChar = '*';
            this.textBoxOldPw.Size = new System.Drawing.Size(133, 20);
            this.textBoxOldPw.TabIndex = 6;
            // 
            // labelOldPw
            // 
            this.labelOldPw.Location = new System.Drawing.Point(19, 14);
            this.labelOldPw.Name = "labelOldPw";
            this.labelOldPw.Size = new System.Drawing.Size(152, 14);
            this.labelOldPw.TabIndex = 7;
            this.labelOldPw.Text = TextResources.GetText(1189, "Bestehendes Passwort");
            // 
            // checkBoxRunAsAdmin
            // 
            this.checkBoxRunAsAdmin.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxRunAsAdmin.AutoSize = true;
            this.checkBoxRunAsAdmin.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxRunAsAdmin.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.checkBoxRunAsAdmin.Image = global::TachoPlus.SharedControls.SharedControlsResources.UAC1_25x25;
            this.checkBoxRunAsAdmin.Location = new System.Drawing.Point(356, 7);
            this.checkBoxRunAsAdmin.Name = "checkBoxRunAsAdmin";
            this.checkBoxRunAsAdmin.Size = new System.Drawing.Size(31, 31);
            this.checkBoxRunAsAdmin.TabIndex = 10;
            this.toolTip.SetToolTip(this.checkBoxRunAsAdmin, "Eingeloggter Benutzer als Administrator starten...");
            this.checkBoxRunAsAdmin.UseVisualStyleBackColor = false;
            this.checkBoxRunAsAdmin.CheckedChanged += new System.EventHandler(this.checkBoxRunAsAdmin_CheckedChanged);
            this.checkBoxRunAsAdmin.Click += new System.EventHandler(this.checkBoxRunAsAdmin_Click);
            // 
            // FormLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 262);
            this.Controls.Add(this.checkBoxRunAsAdmin);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.labelHeader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "FormLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TextResources.GetText(772, "Login");
            this.Activated += new System.EventHandler(this.FormLogin_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormLogin_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormLogin_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPageLogin.ResumeLayout(false);
            this.tabPageLogin.PerformLayout();
            this.tabPageChangePassword.ResumeLayout(false);
            this.tabPageChangePassword.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        /// <summary>
        /// Checks whether the password is correct.
        /// </summary>
        private void CheckLogin()
        {
            labelHeader.Text = TextResources.GetText(1397, "Login wird überprüft..");

            bool pwdExpired;
            bool pwdChange;
            int remainingPwdDays;
            string pwdChangeText;

            var username = textBoxUser.Text;
            var password = textBoxPassword.Text;
            // The true argument requests the password-change check (the second call below passes
            // false to skip it). remainingPwdDays and pwdChangeText come back from Credential and
            // decide the branch below.
            var wasLoginSuccessul = Credential.Login(username, password, true, out pwdExpired, out pwdChange, out remainingPwdDays, out pwdChangeText);

            // Enters this branch when a change is merely requested, or when the login was refused
            // and the remaining days are negative; for example, remainingPwdDays = -3 with a
            // failed login shows the warning and then retries.
            if (pwdChange || (!wasLoginSuccessul && remainingPwdDays < 0))
            {
                MessageBoxEx.Show(pwdChangeText, string.Format(TextResources.GetText(1796, "Benutzer {0}"), textBoxUser.Text), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                // For an expired password, the user is logged in again without the check so that
                // ChangePWD can run. OK is disabled, leaving only a successful change or closing
                // the form, which logs out again via FormLogin_FormClosing.
                if (remainingPwdDays < 0)
                {
                    _changingExpiredPassword = true;
                    buttonOK.Enabled = false; //disable control to make sure user cancels 
                    wasLoginSuccessul = Credential.Login(username, password, false); //login with no password change check
                }

                if (wasLoginSuccessul)
                {
                    // The change tab may have been removed by the constructor when nobody was
                    // logged in.
                    if (!tabControl1.TabPages.Contains(tabPageChangePassword))
                        tabControl1.TabPages.Add(tabPageChangePassword);

                    tabControl1.SelectedTab = tabPageChangePassword;
                    buttonChange.Enabled = true;

                    checkBoxRunAsAdmin.Visible = MainProperties.User.Name != "auto";
                }
            }
            else if (wasLoginSuccessul)
            {
                // Closes only on a normal successful login. In every other case the form stays
                // open, and the lines below still run even after Close.
                Close();
            }

            // Whatever the outcome, the header shows Credential's latest message in red.
            labelHeader.Text = Credential.Text;
            labelHeader.ForeColor = Color.Red;
        }

        /// <summary>
        /// Performs the login.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Stops the auto-logout countdown before the login attempt.
            _cancelTimer = true;
            CheckLogin();
        }


        /// <summary>
        /// Closes the form.
        /// </summary>
        private void buttonAbort_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Logs the user off.
        /// </summary>
        private async void buttonLogout_Click(object sender, EventArgs e)
        {
            // Stops the auto-logout countdown before logging out; unlike the timer path, the form
            // is then closed.
            _cancelTimer = true;
            await Logout();
            Close();
        }


        /// <summary>
        /// Saves the new password.
        /// </summary>
        private async void buttonChange_Click(object sender, EventArgs e)
        {
            // Checks run in order: the two new entries must match and differ from the stored
            // password, then Credential's password policy must pass, and only then ChangePWD is
            // awaited.
            _cancelTimer = true;
            string errorText;

            if (CheckPasswords(out errorText))
            {
                if (Credential.CheckPasswordPolicy(textBoxNewPw1.Text, out errorText) == false)
				{
                    MessageBoxEx.Show(errorText, string.Format(TextResources.GetText(1796, "Benutzer {0}"), textBoxUser.Text), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                if (await Credential.ChangePWD(textBoxOldPw.Text, textBoxNewPw1.Text))
                {
                    if (MainProperties.GSetting.PaneLog.LogUserPasswordChange)
                    {
                        var logger = new TPlus.Wrapper.Logging.Logger(TextResources.GetText(581, "Benutzer"), MainProperties.ConnectionString, Environment.UserName);
                        // The log entry is run to completion through AsyncBridge before the form
                        // is restored and closed.
                        using (var asyncBridge = AsyncHelper.Wait)
                        {
                            asyncBridge.Run(logger.Log(MainProperties.UserId, MainProperties.UserName,
                                null, null, null, null, null, null, LogTypes.User, LogLevel.Info, LogAction.Update, TextResources.GetText(8662, "Passwort geändert")));
                        }
                    }

                    // Passes no logout, so the user stays logged in with the new password.
                    // Clearing the expired mode here also means the FormClosing call triggered by
                    // Close does not log them out.
                    await RestoreFormChangingExpiredPassword();
                    Close();
                }

                // Also reached after a failed ChangePWD, leaving Credential's message in the
                // header with the form still open.
                labelHeader.Text = Credential.Text;
            }
            else
            {
                MessageBoxEx.Show(errorText,  
                    string.Format(TextResources.GetText(1796, "Benutzer {0}"), 
                    textBoxUser.Text), MessageBoxButtons.OK, MessageBoxIcon.Warning, 
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Does nothing unless an expired-password change is in progress. It optionally logs out,
        /// then leaves that mode and re-enables OK.
        /// </summary>
        private async Task RestoreFormChangingExpiredPassword(bool logout = false)
        {
            if (_changingExpiredPassword)
            {
                if (logout)
                {
                    await Credential.Logout();
                }
                _changingExpiredPassword = false;
                buttonOK.Enabled = true;
            }
        }

        /// <summary>
        /// Überreiben des FormClosing, wenn man abbrechen will, wenn das password verfallen ist.
        /// </summary>
        private async void FormLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Passing true means closing in the middle of an expired-password change logs the user
            // out. As an async void handler, the close itself does not wait for that logout to
            // finish.
            await RestoreFormChangingExpiredPassword(true);
        }


        /// <summary>
        /// Checks that the passwords are the same and different to the previous one.
        /// </summary>
        /// <param name="errorText">Newly created error or empty and contains error text if passwords are not correct.</param>
        /// <returns>False when either they are not the same or when the new one is equal to the last one.</returns>
        private bool CheckPasswords(out string errorText)
        {
            // The mismatch check wins over the reuse check; for example, "abc" against "abd"
            // returns false with the mismatch text without hashing anything. Two empty entries
            // pass here and are left to the policy check.
            errorText = string.Empty;
            bool result= true;

            if (textBoxNewPw1.Text != textBoxNewPw2.Text)
            {
                errorText = TextResources.GetText(1194, "Das neue Passwort wurde unterschiedlich eingegeben");
                result = false;
            }
            else if (MainProperties.CurrentUser != null)
            {
                //check that the new password is not the same as the previous one:
                string newPasswordToCompare = UserBase.HashPassword(textBoxNewPw1.Text);
                // Compares the hash of the new entry with the stored password hash of the current
                // user. This check is skipped when no current user is set.
                if (MainProperties.CurrentUser.Password.Equals(newPasswordToCompare))
                {
                    errorText = TextResources.GetText(8959, "Das neue Passwort darf nicht mit dem letzten übereinstimmen");
                    result = false;
                }
            }

            return result;
        }


        /// <summary>
        /// Checks whether Enter was pressed in the username dialog.
        /// </summary>
        private void textBoxUser_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key press stops the auto-logout countdown, and Enter moves on to the password
            // box.
            _cancelTimer = true;


            if (e.KeyChar == '\r')
                textBoxPassword.Focus();
        }


        /// <summary>
        /// Checks whether enter was pressed in the password dialog.
        /// </summary>
        private void textBoxPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key press stops the countdown, and Enter submits the login directly without
            // going through buttonOK_Click.
            _cancelTimer = true;


            if (e.KeyChar == '\r')
                CheckLogin();
        }


        /// <summary>
        /// Defines the focus of the form.
        /// </summary>
        private void FormLogin_Activated(object sender, EventArgs e)
        {
            // Runs on every activation, including a return from the FormLoginAdmin dialog, so
            // focus goes back to the username box.
            textBoxUser.Focus();

            // Fleet builds only. Transparency is applied to direct children of the form whose type
            // is exactly Panel, CheckBox or Label, and the admin toggle mirrors the current user's
            // elevation.
            if (CompilationFlags.IsFleet)
            {
                foreach (Control c in Controls)
                    if (c.GetType() == typeof(Panel) || c.GetType() == typeof(CheckBox) || c.GetType() == typeof(Label))
                        c.BackColor = Color.Transparent;

                checkBoxRunAsAdmin.Enabled = MainProperties.IsLoggedIn;
                if (MainProperties.CurrentUser != null)
                    checkBoxRunAsAdmin.Checked = MainProperties.CurrentUser.UserRoleIsElevated;
            }
        }


        /// <summary>
        /// Stops the timer if a tab changed.
        /// </summary>
        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            _cancelTimer = true;
        }


        private void FormLogin_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// The handler sets Checked itself from the dialog result or the current role, rather than
        /// keeping whatever toggle the click produced.
        /// </summary>
        private async void checkBoxRunAsAdmin_Click(object sender, EventArgs e)
        {
            // Stage one: a logged-in, non-elevated user must pass FormLoginAdmin; OK checks the
            // toggle, anything else unchecks it.
            if ((MainProperties.IsLoggedIn) && (!MainProperties.CurrentUser.UserRoleIsElevated))
            {
                if (InvokeRequired) Invoke(() => { _cancelTimer = true; });
                else _cancelTimer = true;

                var infoDialog = new FormLoginAdmin();
                if (infoDialog.ShowDialog(this) == DialogResult.OK)
                    checkBoxRunAsAdmin.Checked = true;
                else
                    checkBoxRunAsAdmin.Checked = false;

                labelHeader.Text = Credential.Text;
            }
            // Stage two: an unchecked toggle while the current user is elevated drops the role.
            // The user is reloaded by login name, elevation is cleared, and the header is reset to
            // the plain logged-in text.
            if ((!checkBoxRunAsAdmin.Checked) && (MainProperties.CurrentUser != null) && (MainProperties.CurrentUser.UserRoleIsElevated))
            {
                MainProperties.User = await _userLoader.GetByLoginName(MainProperties.CurrentUser.Login);
                MainProperties.CurrentUser.UserRoleIsElevated = false;
                Credential.Text = TextResources.GetText(1033, "Eingeloggt als: {0} ", MainProperties.CurrentUser.Login);
                labelHeader.Text = Credential.Text;
            }
        }

        

        private void checkBoxRunAsAdmin_CheckedChanged(object sender, EventArgs e)
        {
        }
    }
}
