/*
 * Asks the user for an update confirmation code and accepts it only if it carries the resolved
 * licence number and a version at or above the running one. The constructor resolves the licence
 * number and shows it with the product version. OK runs the private check on the typed text; on
 * success it writes the text to the local-machine registry and closes with OK. The public
 * IsCorrectVersion reads that stored value back and runs the same check, so callers can test a
 * saved code without showing the dialog.
 */
using DradeVik.Resources;
using DradeVik.Tplus.Utils;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TachoPlus.Licensing;

namespace shared_dialogs
{
    public class Form_checkPersonalUpdateCode : Form
    {
        /// <summary>
        /// Licence number resolved once in the constructor and used only for the prompt text.
        /// </summary>
        private int _license;

        private IContainer components;
        private Button button_ok;
        private Label label_question;
        private Button button_cancel;
        private TextBox textBox_confimCode;
        private Label label2;
        private Panel panelMain;

        public Form_checkPersonalUpdateCode()
        {
            InitializeComponent();
            // Tries GetNumber with 15, then 12, then 11, and keeps the first positive result; the
            // private check repeats this order, so both places must change together.
            _license = Licenceing.GetNumber(15);
            if (_license <= 0)
            {
                _license = Licenceing.GetNumber(12);
            }
            if (_license <= 0)
            {
                _license = Licenceing.GetNumber(11);
            }
            label_question.Text = TextResources.GetText(6448, "Bestätigungs-Code eingeben für\nVersion: {0} \nLizenznummer: {1}.", Application.ProductVersion, _license);
        }

        public static bool IsCorrectVersion()
        {
            return IsCorrectVersion((string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "SOFTWARE\\DradeVik\\TachoPlus", "personalVersionKey", ""));
        }

        private static bool IsCorrectVersion(string versionKey)
        {
            // Separators are removed first, so "ABCD-EFGH-IJKL-MNOP-Q" (21 characters) shrinks to
            // 17 and passes the length test.
            versionKey = versionKey.Replace(" ", "").Replace("-", "").Replace(".", "").Replace(",", "");
            if (string.IsNullOrEmpty(versionKey) || versionKey.Length < 17)
            {
                return false;
            }
            int licencenumber = Licenceing.GetNumber(15);
            if (licencenumber <= 0)
            {
                licencenumber = Licenceing.GetNumber(12);
            }
            if (licencenumber <= 0)
            {
                licencenumber = Licenceing.GetNumber(11);
            }
            VersionAuthorization versionAuthorization = new VersionAuthorization(versionKey);
            Version version = new System.Version(Application.ProductVersion);
            Version toVersion = versionAuthorization.ToVersion;
            _ = versionAuthorization.LicenceNumber;
            // Only major and minor are compared: running 4.2 against a ToVersion of 4.3 passes,
            // while 5.0 against 4.9 fails.
            if (versionAuthorization.LicenceNumber == Convert.ToInt32(licencenumber) && (version.Major < toVersion.Major || (version.Major == toVersion.Major && version.Minor <= toVersion.Minor)))
            {
                return true;
            }
            return false;
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            if (!IsCorrectVersion(textBox_confimCode.Text))
            {
                textBox_confimCode.BackColor =Color.LightPink;
                label2.Text = TextResources.GetText(6449, "Code falsch. Bitte nochmals eingeben");
                label2.ForeColor =Color.Red;
                label2.Font = new Font(label2.Font, FontStyle.Bold);
                textBox_confimCode.Focus();
                textBox_confimCode.SelectAll();
            }
            else
            {
                // The raw typed text is stored with its separators, and the public check strips
                // them again when it reads the value back.
                RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "SOFTWARE\\DradeVik\\TachoPlus", "personalVersionKey", textBox_confimCode.Text, isStringValue: true);
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
            Close();
        }

        private void textBox_confimCode_TextChanged(object sender, EventArgs e)
        {
            // The length count includes separators, so the label can reset before the stripped
            // code reaches 17 characters.
            if (textBox_confimCode.Text.Length >= 17)
            {
                label2.ForeColor =Color.Black;
                label2.Font = new Font(label2.Font, FontStyle.Regular);
                label2.Text = TextResources.GetText(6450, "Bestätigungs-Code");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            button_ok = new Button();
            label_question = new Label();
            button_cancel = new Button();
            textBox_confimCode = new TextBox();
            label2 = new Label();
            panelMain = new Panel();
            panelMain.SuspendLayout();
            SuspendLayout();
            // 
            // button_ok
            // 
            button_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button_ok.Location = new Point(13, 112);
            button_ok.Name = "button_ok";
            button_ok.Size = new Size(83, 24);
            button_ok.TabIndex = 0;
            button_ok.Text = TextResources.GetText(3081, "Ok");
            button_ok.UseVisualStyleBackColor = true;
            button_ok.Click += new EventHandler(button_ok_Click);
            // 
            // label_question
            // 
            label_question.AutoSize = true;
            label_question.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label_question.Location = new Point(9, 9);
            label_question.Name = "label_question";
            label_question.Size = new Size(205, 16);
            label_question.TabIndex = 1;
            label_question.Text = TextResources.GetText(6451, "Bitte Update-Code eingeben");
            // 
            // button_cancel
            // 
            button_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button_cancel.Location = new Point(216, 112);
            button_cancel.Name = "button_cancel";
            button_cancel.Size = new Size(83, 24);
            button_cancel.TabIndex = 2;
            button_cancel.Text = TextResources.GetText(176, "Abbrechen");
            button_cancel.UseVisualStyleBackColor = true;
            button_cancel.Click += new EventHandler(button_cancel_Click);
            // 
            // textBox_confimCode
            // 
            textBox_confimCode.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBox_confimCode.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            textBox_confimCode.Location = new Point(12, 72);
            textBox_confimCode.Name = "textBox_confimCode";
            textBox_confimCode.Size = new Size(287, 22);
            textBox_confimCode.TabIndex = 3;
            textBox_confimCode.TextChanged += new EventHandler(textBox_confimCode_TextChanged);
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label2.AutoSize = true;
            label2.Location = new Point(9, 56);
            label2.Name = "label2";
            label2.Size = new Size(96, 13);
            label2.TabIndex = 4;
            label2.Text = TextResources.GetText(6450, "Bestätigungs-Code");
            // 
            // panelMain
            // 
            panelMain.AutoSize = true;
            panelMain.Controls.Add(button_ok);
            panelMain.Controls.Add(label_question);
            panelMain.Controls.Add(button_cancel);
            panelMain.Controls.Add(label2);
            panelMain.Controls.Add(textBox_confimCode);
            panelMain.Dock = DockStyle.Fill;
            panelMain.Location = new Point(0, 0);
            panelMain.Name = "panelMain";
            panelMain.Size = new Size(303, 169);
            panelMain.TabIndex = 5;
            // 
            // Form_checkPersonalUpdateCode
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            ClientSize = new Size(303, 169);
            ControlBox = false;
            Controls.Add(panelMain);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "Form_checkPersonalUpdateCode";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = TextResources.GetText(6452, "Check Update Code");
            panelMain.ResumeLayout(false);
            panelMain.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
