/*
 * Shows and edits the current user's contact details, which are held in
 * MainProperties.GSetting.PaneUser. The constructor shows the customer-number row only when
 * CompilationFlags.IsDataStandard is set, and always hides the copy-to-users section. LoadSettings
 * copies the eight stored fields into the text boxes, and SaveSettings copies them back.
 * SaveSettings does no checking of its own, so the rule that the last name is required holds only
 * when ValidateEntries has returned true first.
 */
using DradeVik.GlobalSetting;
using DradeVik.Resources;
using DradeVik.Tplus.Properties;
using DradeVik.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using Tplus.Entities;
using Tplus.Server;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.controls.Settings
{
    public class UserSettings : PropertyPane, ISettings
    {
        /// <summary>
        /// Bit mask tested against UserSelector.Role when every user is checked at once. For
        /// example, a Role of 0x10000001 ANDs to a nonzero value and that user is skipped, while a
        /// Role of 0x1 ANDs to zero and that user is checked.
        /// </summary>
        private const long AdminStatusFlag = 0x10000000L;

        private List<UserSelector> userList;
        public UserSettings()
        {                        
            InitializeComponent();
            // The designer leaves the customer-number row hidden. Even then, LoadSettings and
            // SaveSettings still read and write textBox_dsid, so a stored Dsid is written back
            // unchanged. The fixed label text here replaces the localized text the designer sets.
            if (CompilationFlags.IsDataStandard)
            {
                label_dsid.Visible = true;
                label_dsid.Text = "Data Standards Kundennr.";
                textBox_dsid.Visible = true;
            }
          
            #region Hide
            // The designer leaves these controls visible, so removing any of these lines would
            // show that control.
            this.label_description.Visible = false;
            this.checkBox_InactiveUser.Visible = false;
            this.comboBox_User.Visible = false;
            this.label_templateUser.Visible = false;
            this.label_copyUserSettings.Visible = false;
            this.label_copyTo.Visible = false;
            this.checkedListBox_UsersToSave.Visible = false;
            this.checkBox_SetUserGlobal.Visible = false;
            this.linkLabel_setAll.Visible = false;
            this.linkLabel_removeAll.Visible = false;
            this.button_CopyToUsers.Visible = false;
            #endregion
        }

       
        public void HidePaneNodes()
        {

        }

        public void LoadSettings()
        {
            // Each box is overwritten with the stored value, so any edits that were not saved are
            // lost on reload.
            textBox_name.Text = MainProperties.GSetting.PaneUser.Name;
            textBox_fname.Text = MainProperties.GSetting.PaneUser.Fname;
            textBox_positionInCompany.Text = MainProperties.GSetting.PaneUser.PositionInCompany;
            textBox_userEMail.Text = MainProperties.GSetting.PaneUser.UserEMail;
            textBox_phone.Text = MainProperties.GSetting.PaneUser.Phone;
            textBox_userFax.Text = MainProperties.GSetting.PaneUser.UserFax;
            textBox_company.Text = MainProperties.GSetting.PaneUser.Company;
            textBox_dsid.Text = MainProperties.GSetting.PaneUser.Dsid;
        }

        public void PaneActivated()
        {
            // Setting Checked to false raises CheckedChanged only when the box was checked. In
            // that case the handler also calls showCopyGlobal, so it can run twice on one
            // activation.
            button_CopyToUsers.Image = ResourceTPlusV2.Setzen;
            this.checkBox_InactiveUser.Checked = false;
            showCopyGlobal();
        }

        public bool ValidateEntries()
        {
            // The comparison is exact, so a name of only spaces passes. TextBox.Text never returns
            // null, so no null check is needed.
            if (textBox_name.Text == "")
            {
                MessageBox.Show(TextResources.GetText(683, "Das Feld <Name> bei den Benutzereinstellungen darf nicht leer sein"),
                TextResources.GetText(684, "Fehlende Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Focus is attempted only when the box reports it can take focus.
                if (textBox_name.CanFocus)
                {
                    textBox_name.Focus();
                }

                return false;
            }

            return true;
        }

        public void SaveSettings()
        {
            // All eight fields are written back, including Dsid even when its row is hidden, and
            // without trimming.
            MainProperties.GSetting.PaneUser.Name = textBox_name.Text;
            MainProperties.GSetting.PaneUser.Fname = textBox_fname.Text;
            MainProperties.GSetting.PaneUser.PositionInCompany = textBox_positionInCompany.Text;
            MainProperties.GSetting.PaneUser.UserEMail = textBox_userEMail.Text;
            MainProperties.GSetting.PaneUser.Phone = textBox_phone.Text;
            MainProperties.GSetting.PaneUser.UserFax = textBox_userFax.Text;
            MainProperties.GSetting.PaneUser.Company = textBox_company.Text;
            MainProperties.GSetting.PaneUser.Dsid = textBox_dsid.Text;
        }

        private void comboBox_User_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        private void linkLabel_setAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Every item must be a UserSelector, or the cast throws. Items with the admin bit set
            // are left as they are, not unchecked, so an admin already checked stays checked.
            for (int i = 0; i < checkedListBox_UsersToSave.Items.Count; i++)
            {
                if ((((UserSelector)checkedListBox_UsersToSave.Items[i]).Role & AdminStatusFlag) == 0)
                {
                    checkedListBox_UsersToSave.SetItemChecked(i, true);
                }
            }
        }

        private void linkLabel_removeAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            for (int i = 0; i < checkedListBox_UsersToSave.Items.Count; i++)
            {
                // Unlike the set-all link, this clears every item whatever its role.
                checkedListBox_UsersToSave.SetItemChecked(i, false);
            }
        }

        private async void button_CopyToUsers_Click(object sender, EventArgs e)
        {
           
        }

        private void showCopyGlobal()
        {

        }

        private void DonotDisplayInactive(bool isactive)
        {

        }

        private void checkBox_InactiveUser_CheckedChanged(object sender, EventArgs e)
        {
            // DonotDisplayInactive is only ever reached with true, because it runs only in the
            // checked branch.
            bool ischecked = ((CheckBox)sender).Checked;
            if (ischecked)
            {
                DonotDisplayInactive(ischecked);
            }
            else
            {
                showCopyGlobal();
            }


        }

        /// <summary>
        /// components is only disposed when it is non-null. InitializeComponent never assigns it,
        /// so in the code shown only the base class disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds a two-column table. Rows 0 to 7 hold the contact fields, with the first name on
        /// top. Row 8 is a fixed 40-pixel gap, and rows 10 to 15 hold the copy section. The nested
        /// three-column table puts the user list across two columns and five rows, with the option
        /// controls in the third column.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel_UserSettings = new TableLayoutPanel();
            this.label_dsid = new Label();
            this.textBox_dsid = new TextBox();
            this.label_fax = new Label();
            this.textBox_userFax = new TextBox();
            this.label_email = new Label();
            this.textBox_userEMail = new TextBox();
            this.label_company = new Label();
            this.textBox_company = new TextBox();
            this.label_phone = new Label();
            this.textBox_phone = new TextBox();
            this.label_positionInCompany = new Label();
            this.textBox_positionInCompany = new TextBox();
            this.textBox_name = new TextBox();
            this.label_name = new Label();
            this.label_fname = new Label();
            this.textBox_fname = new TextBox();
            this.label_templateUser = new Label();
            this.comboBox_User = new ComboBox();
            this.label_copyUserSettings = new Label();
            this.label_copyTo = new Label();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.checkedListBox_UsersToSave = new CheckedListBox();
            this.checkBox_InactiveUser = new CheckBox();
            this.checkBox_SetUserGlobal = new CheckBox();
            this.linkLabel_setAll = new LinkLabel();
            this.linkLabel_removeAll = new LinkLabel();
            this.button_CopyToUsers = new Button();
            this.label_description = new Label();
            this.tableLayoutPanel_UserSettings.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_UserSettings
            // 
            this.tableLayoutPanel_UserSettings.AutoSize = true;
            this.tableLayoutPanel_UserSettings.ColumnCount = 2;
            this.tableLayoutPanel_UserSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel_UserSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel_UserSettings.Controls.Add(this.label_dsid, 0, 7);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.textBox_dsid, 1, 7);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.label_fax, 0, 6);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.textBox_userFax, 1, 6);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.label_email, 0, 5);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.textBox_userEMail, 1, 5);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.label_company, 0, 4);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.textBox_company, 1, 4);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.label_phone, 0, 3);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.textBox_phone, 1, 3);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.label_positionInCompany, 0, 2);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.textBox_positionInCompany, 1, 2);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.textBox_name, 1, 1);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.label_name, 0, 1);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.label_fname, 0, 0);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.textBox_fname, 1, 0);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.label_templateUser, 0, 10);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.comboBox_User, 1, 10);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.label_copyUserSettings, 0, 12);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.label_copyTo, 0, 13);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.tableLayoutPanel2, 0, 14);
            this.tableLayoutPanel_UserSettings.Controls.Add(this.label_description, 0, 15);
            this.tableLayoutPanel_UserSettings.Dock = DockStyle.Top;
            this.tableLayoutPanel_UserSettings.Location = new Point(3, 3);
            this.tableLayoutPanel_UserSettings.Name = "tableLayoutPanel_UserSettings";
            this.tableLayoutPanel_UserSettings.RowCount = 16;
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel_UserSettings.Size = new Size(352, 625);
            this.tableLayoutPanel_UserSettings.TabIndex = 0;
            // 
            // label_dsid
            // 
            this.label_dsid.AutoSize = true;
            this.label_dsid.Dock = DockStyle.Fill;
            this.label_dsid.Location = new Point(3, 185);
            this.label_dsid.Margin = new Padding(3);
            this.label_dsid.Name = "label_dsid";
            this.label_dsid.Size = new Size(170, 20);
            this.label_dsid.TabIndex = 15;
            this.label_dsid.Text = TextResources.GetText(1225, "Kundennummer");
            this.label_dsid.TextAlign = ContentAlignment.MiddleLeft;
            this.label_dsid.Visible = false;
            // 
            // textBox_dsid
            // 
            this.textBox_dsid.Dock = DockStyle.Fill;
            this.textBox_dsid.Location = new Point(179, 185);
            this.textBox_dsid.Name = "textBox_dsid";
            this.textBox_dsid.Size = new Size(170, 20);
            this.textBox_dsid.TabIndex = 14;
            this.textBox_dsid.Visible = false;
            // 
            // label_fax
            // 
            this.label_fax.AutoSize = true;
            this.label_fax.Dock = DockStyle.Fill;
            this.label_fax.Location = new Point(3, 159);
            this.label_fax.Margin = new Padding(3);
            this.label_fax.Name = "label_fax";
            this.label_fax.Size = new Size(170, 20);
            this.label_fax.TabIndex = 13;
            this.label_fax.Text = TextResources.GetText(6207, "Fax");
            this.label_fax.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBox_userFax
            // 
            this.textBox_userFax.Dock = DockStyle.Fill;
            this.textBox_userFax.Location = new Point(179, 159);
            this.textBox_userFax.Name = "textBox_userFax";
            this.textBox_userFax.Size = new Size(170, 20);
            this.textBox_userFax.TabIndex = 12;
            // 
            // label_email
            // 
            this.label_email.AutoSize = true;
            this.label_email.Dock = DockStyle.Fill;
            this.label_email.Location = new Point(3, 133);
            this.label_email.Margin = new Padding(3);
            this.label_email.Name = "label_email";
            this.label_email.Size = new Size(170, 20);
            this.label_email.TabIndex = 11;
            this.label_email.Text = TextResources.GetText(356, "E-Mail");
            this.label_email.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBox_userEMail
            // 
            this.textBox_userEMail.Dock = DockStyle.Fill;
            this.textBox_userEMail.Location = new Point(179, 133);
            this.textBox_userEMail.Name = "textBox_userEMail";
            this.textBox_userEMail.Size = new Size(170, 20);
            this.textBox_userEMail.TabIndex = 10;
            // 
            // label_company
            // 
            this.label_company.AutoSize = true;
            this.label_company.Dock = DockStyle.Fill;
            this.label_company.Location = new Point(3, 107);
            this.label_company.Margin = new Padding(3);
            this.label_company.Name = "label_company";
            this.label_company.Size = new Size(170, 20);
            this.label_company.TabIndex = 9;
            this.label_company.Text = TextResources.GetText(571, "Firma");
            this.label_company.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBox_company
            // 
            this.textBox_company.Dock = DockStyle.Fill;
            this.textBox_company.Location = new Point(179, 107);
            this.textBox_company.Name = "textBox_company";
            this.textBox_company.Size = new Size(170, 20);
            this.textBox_company.TabIndex = 8;
            // 
            // label_phone
            // 
            this.label_phone.AutoSize = true;
            this.label_phone.Dock = DockStyle.Fill;
            this.label_phone.Location = new Point(3, 81);
            this.label_phone.Margin = new Padding(3);
            this.label_phone.Name = "label_phone";
            this.label_phone.Size = new Size(170, 20);
            this.label_phone.TabIndex = 7;
            this.label_phone.Text = TextResources.GetText(358, "Telefon");
            this.label_phone.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBox_phone
            // 
            this.textBox_phone.Dock = DockStyle.Fill;
            this.textBox_phone.Location = new Point(179, 81);
            this.textBox_phone.Name = "textBox_phone";
            this.textBox_phone.Size = new Size(170, 20);
            this.textBox_phone.TabIndex = 6;
            // 
            // label_positionInCompany
            // 
            this.label_positionInCompany.AutoSize = true;
            this.label_positionInCompany.Dock = DockStyle.Fill;
            this.label_positionInCompany.Location = new Point(3, 55);
            this.label_positionInCompany.Margin = new Padding(3);
            this.label_positionInCompany.Name = "label_positionInCompany";
            this.label_positionInCompany.Size = new Size(170, 20);
            this.label_positionInCompany.TabIndex = 5;
            this.label_positionInCompany.Text = TextResources.GetText(2056, "Position im Unternehmen");
            this.label_positionInCompany.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBox_positionInCompany
            // 
            this.textBox_positionInCompany.Dock = DockStyle.Fill;
            this.textBox_positionInCompany.Location = new Point(179, 55);
            this.textBox_positionInCompany.Name = "textBox_positionInCompany";
            this.textBox_positionInCompany.Size = new Size(170, 20);
            this.textBox_positionInCompany.TabIndex = 4;
            // 
            // textBox_name
            // 
            this.textBox_name.Dock = DockStyle.Fill;
            this.textBox_name.Location = new Point(179, 29);
            this.textBox_name.Name = "textBox_name";
            this.textBox_name.Size = new Size(170, 20);
            this.textBox_name.TabIndex = 3;
            // 
            // label_name
            // 
            this.label_name.AutoSize = true;
            this.label_name.Dock = DockStyle.Fill;
            this.label_name.Location = new Point(3, 29);
            this.label_name.Margin = new Padding(3);
            this.label_name.Name = "label_name";
            this.label_name.Size = new Size(170, 20);
            this.label_name.TabIndex = 2;
            this.label_name.Text = TextResources.GetText(367, "Nachname");
            this.label_name.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label_fname
            // 
            this.label_fname.AutoSize = true;
            this.label_fname.Dock = DockStyle.Fill;
            this.label_fname.Location = new Point(3, 3);
            this.label_fname.Margin = new Padding(3);
            this.label_fname.Name = "label_fname";
            this.label_fname.Size = new Size(170, 20);
            this.label_fname.TabIndex = 0;
            this.label_fname.Text = TextResources.GetText(369, "Vorname");
            this.label_fname.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBox_fname
            // 
            this.textBox_fname.Dock = DockStyle.Fill;
            this.textBox_fname.Location = new Point(179, 3);
            this.textBox_fname.Name = "textBox_fname";
            this.textBox_fname.Size = new Size(170, 20);
            this.textBox_fname.TabIndex = 1;
            // 
            // label_templateUser
            // 
            this.label_templateUser.AutoSize = true;
            this.label_templateUser.Dock = DockStyle.Fill;
            this.label_templateUser.Location = new Point(3, 251);
            this.label_templateUser.Margin = new Padding(3);
            this.label_templateUser.Name = "label_templateUser";
            this.label_templateUser.Size = new Size(170, 25);
            this.label_templateUser.TabIndex = 0;
            this.label_templateUser.Text = TextResources.GetText(6182, "Vorlage Benutzer");
            this.label_templateUser.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBox_User
            // 
            this.comboBox_User.DisplayMember = "Text";
            this.comboBox_User.Dock = DockStyle.Fill;
            this.comboBox_User.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox_User.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.comboBox_User.FormattingEnabled = true;
            this.comboBox_User.Location = new Point(181, 253);
            this.comboBox_User.Margin = new Padding(5);
            this.comboBox_User.Name = "comboBox_User";
            this.comboBox_User.Size = new Size(166, 21);
            this.comboBox_User.TabIndex = 1;
            this.comboBox_User.SelectedIndexChanged += new EventHandler(this.comboBox_User_SelectedIndexChanged);
            // 
            // label_copyUserSettings
            // 
            this.label_copyUserSettings.AutoSize = true;
            this.label_copyUserSettings.Dock = DockStyle.Fill;
            this.label_copyUserSettings.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label_copyUserSettings.Location = new Point(3, 282);
            this.label_copyUserSettings.Margin = new Padding(3);
            this.label_copyUserSettings.Name = "label_copyUserSettings";
            this.label_copyUserSettings.Size = new Size(170, 26);
            this.label_copyUserSettings.TabIndex = 2;
            this.label_copyUserSettings.Text = TextResources.GetText(6177, "Benutzereinstellungen kopieren");
            this.label_copyUserSettings.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label_copyTo
            // 
            this.label_copyTo.AutoSize = true;
            this.label_copyTo.Dock = DockStyle.Fill;
            this.label_copyTo.Location = new Point(2, 313);
            this.label_copyTo.Margin = new Padding(2);
            this.label_copyTo.Name = "label_copyTo";
            this.label_copyTo.Size = new Size(172, 13);
            this.label_copyTo.TabIndex = 3;
            this.label_copyTo.Text = TextResources.GetText(6183, "kopieren nach");
            this.label_copyTo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.BackColor = SystemColors.Control;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel_UserSettings.SetColumnSpan(this.tableLayoutPanel2, 2);
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33332F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
            this.tableLayoutPanel2.Controls.Add(this.checkedListBox_UsersToSave, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkBox_InactiveUser, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkBox_SetUserGlobal, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.linkLabel_setAll, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.linkLabel_removeAll, 2, 3);
            this.tableLayoutPanel2.Controls.Add(this.button_CopyToUsers, 2, 4);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(0, 328);
            this.tableLayoutPanel2.Margin = new Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(352, 278);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // checkedListBox_UsersToSave
            // 
            this.checkedListBox_UsersToSave.CheckOnClick = true;
            this.tableLayoutPanel2.SetColumnSpan(this.checkedListBox_UsersToSave, 2);
            this.checkedListBox_UsersToSave.Dock = DockStyle.Fill;
            this.checkedListBox_UsersToSave.FormattingEnabled = true;
            this.checkedListBox_UsersToSave.IntegralHeight = false;
            this.checkedListBox_UsersToSave.Location = new Point(3, 3);
            this.checkedListBox_UsersToSave.Name = "checkedListBox_UsersToSave";
            this.tableLayoutPanel2.SetRowSpan(this.checkedListBox_UsersToSave, 5);
            this.checkedListBox_UsersToSave.Size = new Size(228, 272);
            this.checkedListBox_UsersToSave.TabIndex = 0;
            // 
            // checkBox_InactiveUser
            // 
            this.checkBox_InactiveUser.AutoSize = true;
            this.checkBox_InactiveUser.Dock = DockStyle.Fill;
            this.checkBox_InactiveUser.Location = new Point(236, 2);
            this.checkBox_InactiveUser.Margin = new Padding(2);
            this.checkBox_InactiveUser.Name = "checkBox_InactiveUser";
            this.checkBox_InactiveUser.Size = new Size(114, 17);
            this.checkBox_InactiveUser.TabIndex = 2;
            this.checkBox_InactiveUser.Text = TextResources.GetText(8551, "Inaktive Ausblenden");
            this.checkBox_InactiveUser.UseVisualStyleBackColor = true;
            this.checkBox_InactiveUser.CheckedChanged += new EventHandler(this.checkBox_InactiveUser_CheckedChanged);
            // 
            // checkBox_SetUserGlobal
            // 
            this.checkBox_SetUserGlobal.AutoSize = true;
            this.checkBox_SetUserGlobal.Dock = DockStyle.Fill;
            this.checkBox_SetUserGlobal.Location = new Point(237, 24);
            this.checkBox_SetUserGlobal.Name = "checkBox_SetUserGlobal";
            this.checkBox_SetUserGlobal.Size = new Size(112, 17);
            this.checkBox_SetUserGlobal.TabIndex = 1;
            this.checkBox_SetUserGlobal.Text = TextResources.GetText(6181, "Global User setzen");
            this.checkBox_SetUserGlobal.UseVisualStyleBackColor = true;
            // 
            // linkLabel_setAll
            // 
            this.linkLabel_setAll.AutoSize = true;
            this.linkLabel_setAll.Dock = DockStyle.Fill;
            this.linkLabel_setAll.Location = new Point(237, 47);
            this.linkLabel_setAll.Margin = new Padding(3);
            this.linkLabel_setAll.Name = "linkLabel_setAll";
            this.linkLabel_setAll.Size = new Size(112, 26);
            this.linkLabel_setAll.TabIndex = 2;
            this.linkLabel_setAll.TabStop = true;
            this.linkLabel_setAll.Text = TextResources.GetText(6180, "alle setzen ohne Admin [a]");
            this.linkLabel_setAll.TextAlign = ContentAlignment.MiddleLeft;
            this.linkLabel_setAll.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_setAll_LinkClicked);
            // 
            // linkLabel_removeAll
            // 
            this.linkLabel_removeAll.AutoSize = true;
            this.linkLabel_removeAll.Dock = DockStyle.Fill;
            this.linkLabel_removeAll.Location = new Point(237, 79);
            this.linkLabel_removeAll.Margin = new Padding(3);
            this.linkLabel_removeAll.Name = "linkLabel_removeAll";
            this.linkLabel_removeAll.Size = new Size(112, 13);
            this.linkLabel_removeAll.TabIndex = 3;
            this.linkLabel_removeAll.TabStop = true;
            this.linkLabel_removeAll.Text = TextResources.GetText(6179, "alle zurücksetzen");
            this.linkLabel_removeAll.TextAlign = ContentAlignment.MiddleLeft;
            this.linkLabel_removeAll.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_removeAll_LinkClicked);
            // 
            // button_CopyToUsers
            // 
            this.button_CopyToUsers.Dock = DockStyle.Fill;
            this.button_CopyToUsers.Location = new Point(237, 98);
            this.button_CopyToUsers.Name = "button_CopyToUsers";
            this.button_CopyToUsers.Size = new Size(112, 177);
            this.button_CopyToUsers.TabIndex = 4;
            this.button_CopyToUsers.Text = TextResources.GetText(6184, "Vorlage an Benutzer kopieren");
            this.button_CopyToUsers.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.button_CopyToUsers.UseVisualStyleBackColor = true;
            this.button_CopyToUsers.Click += new EventHandler(this.button_CopyToUsers_Click);
            // 
            // label_description
            // 
            this.label_description.AutoSize = true;
            this.tableLayoutPanel_UserSettings.SetColumnSpan(this.label_description, 2);
            this.label_description.Dock = DockStyle.Fill;
            this.label_description.Location = new Point(3, 609);
            this.label_description.Margin = new Padding(3);
            this.label_description.Name = "label_description";
            this.label_description.Size = new Size(346, 13);
            this.label_description.TabIndex = 0;
            this.label_description.Text = TextResources.GetText(6208, "[x]= inaktiv  [a]=Administrator  [g]=Global User");
            this.label_description.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // UserSettings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel_UserSettings);
            this.MinimumSize = new Size(365, 0);
            this.Name = "UserSettings";
            this.Padding = new Padding(3, 3, 10, 3);
            this.Size = new Size(365, 633);
            this.tableLayoutPanel_UserSettings.ResumeLayout(false);
            this.tableLayoutPanel_UserSettings.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel_UserSettings;
        private Label label_fname;
        private TextBox textBox_fname;
        private Label label_fax;
        private TextBox textBox_userFax;
        private Label label_email;
        private TextBox textBox_userEMail;
        private Label label_company;
        private TextBox textBox_company;
        private Label label_phone;
        private TextBox textBox_phone;
        private Label label_positionInCompany;
        private TextBox textBox_positionInCompany;
        private TextBox textBox_name;
        private Label label_name;
        private Label label_dsid;
        private TextBox textBox_dsid;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label_description;
        private Label label_templateUser;
        private ComboBox comboBox_User;
        private Label label_copyUserSettings;
        private Label label_copyTo;
        private CheckedListBox checkedListBox_UsersToSave;
        private CheckBox checkBox_SetUserGlobal;
        private LinkLabel linkLabel_setAll;
        private LinkLabel linkLabel_removeAll;
        private Button button_CopyToUsers;
        private CheckBox checkBox_InactiveUser;

    }
}
