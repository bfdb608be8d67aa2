/*
 * Event handlers for the settings form, sharing its controls and the fields _keys and
 * _sysPrinters. For each print view, the drive-period-sum and daily-sums check boxes are kept
 * mutually exclusive. The work-hours box is normalised to H:MM within 4 to 16 hours when it loses
 * focus. Both save buttons run validateEntries before SaveConfig and then hide the form. The reset
 * buttons copy the general printer, header, footer, margin, orientation and colour settings into
 * one of six view panes, filling the view's printer list first when needed. Other handlers switch
 * the UI language, choose a backup folder, start a backup, run database reorganisation, and
 * refresh the main window's active child on closing when the external tools are flagged as
 * changed.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Drawing.Printing;
using System.Management;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows.Forms.Design;
using System.Windows.Forms.Layout;

using StringTable = DradeVik.Resources.TextResources;
using DradeVik.Crypto;
using System.Collections.Generic;
using System.Linq;
using TachoPlus.Fleet.Tools.ExternalPrograms;
using TachoPlus.Properties;

namespace TachoPlus.Fleet
{
public partial class SettingsForm : System.Windows.Forms.Form
{
    #region Print Settings Print Options
    /// <summary>
    /// Views 3 to 6 have a drive-period handler, and views 1 to 6 have a daily-sums handler. Each
    /// handler only clears the partner box. Clearing it fires the partner's handler with Checked
    /// false, which does nothing, so the two handlers cannot loop.
    /// </summary>
    private void checkBox_DrivePeriodSum_view3_CheckedChanged(object sender, EventArgs e)
    {
        if (this.checkBox_DrivePeriodSum_view3.Checked)
            this.checkBox_dailySums_view3.Checked = false;
    }

    private void checkBox_DrivePeriodSum_view4_CheckedChanged(object sender, EventArgs e)
    {
        if (this.checkBox_DrivePeriodSum_view4.Checked)
            this.checkBox_dailySums_view4.Checked = false;
    }

    private void checkBox_DrivePeriodSum_view5_CheckedChanged(object sender, EventArgs e)
    {
        if (this.checkBox_DrivePeriodSum_view5.Checked)
            this.checkBox_dailySums_view5.Checked = false;
    }

    private void checkBox_DrivePeriodSum_view6_CheckedChanged(object sender, EventArgs e)
    {
        if (this.checkBox_DrivePeriodSum_view6.Checked)
            this.checkBox_dailySums_view6.Checked = false;
    }

    /// <summary>
    /// This is the mirror of the drive-period handlers: checking daily sums unchecks the
    /// drive-period box of the same view.
    /// </summary>
    private void checkBox_dailySums_view1_CheckedChanged(object sender, EventArgs e)
    {
        if (this.checkBox_dailySums_view1.Checked)
            this.checkBox_DrivePeriodSum_view1.Checked = false;
    }

    private void checkBox_dailySums_view2_CheckedChanged(object sender, EventArgs e)
    {
        if (this.checkBox_dailySums_view2.Checked)
            this.checkBox_DrivePeriodSum_view2.Checked = false;
    }

    private void checkBox_dailySums_view3_CheckedChanged(object sender, EventArgs e)
    {
        if (this.checkBox_dailySums_view3.Checked)
            this.checkBox_DrivePeriodSum_view3.Checked = false;
    }

    private void checkBox_dailySums_view4_CheckedChanged(object sender, EventArgs e)
    {
        if (this.checkBox_dailySums_view4.Checked)
            this.checkBox_DrivePeriodSum_view4.Checked = false;
    }

    private void checkBox_dailySums_view5_CheckedChanged(object sender, EventArgs e)
    {
        if (this.checkBox_dailySums_view5.Checked)
            this.checkBox_DrivePeriodSum_view5.Checked = false;
    }

    private void checkBox_dailySums_view6_CheckedChanged(object sender, EventArgs e)
    {
        if (this.checkBox_dailySums_view6.Checked)
            this.checkBox_DrivePeriodSum_view6.Checked = false;
    }
    #endregion

    #region Work Hours
    /// <summary>
    /// Normalises the work-hours text when the box loses focus. Examples: "7" becomes "7:00", "3"
    /// becomes "4:00", "20" becomes "16:00", "123" becomes "8:00" after a warning, "9:5" becomes
    /// "9:05", and "17:75" becomes "16:00".
    /// </summary>
    private void textBox_workHours_Leave(object sender, EventArgs e)
    {
        string txt = textBox_workHours.Text;
        // An empty box is left empty and is not normalised.
        if (txt == "")
            return;

        char[] chr_text = txt.ToCharArray();
        string allow_char = "0123456789:";
        // The loop runs over the original characters, so a warning is shown once for each
        // disallowed character, even after txt has been replaced.
        for (int i = 0; i < chr_text.Length; i++)
        {
            if (allow_char.IndexOf(chr_text[i]) == -1)
            {
                string msg1 = StringTable.GetText(1374, "Ungültiges Zeichen") + "!";
                msg1 += Environment.NewLine + Environment.NewLine;
                msg1 += StringTable.GetText(1375, "Erlaubt sind die Zeichen {0}", allow_char);
                MessageBox.Show(msg1, StringTable.GetText(1374, "Ungültiges Zeichen"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The fallback "8:00" contains a colon, so it goes through the H:MM branch below
                // and comes out unchanged.
                txt = "8:00";
            }
        }

        if (txt.IndexOf(":", 0) == -1)
        {
            switch (txt.Length)
            {
                // A single digit is raised to the 4-hour minimum, so "2" becomes "4:00" and "5"
                // becomes "5:00".
                case 1:
                    {
                        if (int.Parse(txt) < 4) // 4 Std min
                            txt = "4:00";
                        else
                            txt += ":00";
                        break;
                    }
                // Two digits are capped at 16 hours, so "18" becomes "16:00" and "12" becomes
                // "12:00".
                case 2:
                    {
                        if (int.Parse(txt) > 16) // 16 Std max
                            txt = "16:00";
                        else
                            txt += ":00";
                        break;
                    }
                // Three or more digits without a colon cannot be read as hours, so the default of
                // 8:00 is used after a warning.
                default:
                    {
                        MessageBox.Show(StringTable.GetText(1528, "Ungültige Eingabe\n\nBitte geben Sie einen gültigen Wert zwischen 4:00 - 16:00 an."),
                                       StringTable.GetText(1529, "Ungültige Eingabe"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        txt = "8:00";
                        break;
                    }
            }
        }
        else
        {
            string std = "";
            string min = "";

            // Splits at the first colon. The hours are the text before it and the minutes are
            // everything after it.
            std = txt.Substring(0, txt.IndexOf(":", 0));
            min = txt.Substring(txt.IndexOf(":", 0) + 1);

            // The hours are clamped to the range 4 to 16, so "2:30" becomes "4:30" and "20:10"
            // becomes "16:10".
            if (int.Parse(std) < 4)
                std = "4";
            if (int.Parse(std) > 16)
                std = "16";

            // Minutes above 59 are reset to "00" and are not carried into the hours, so "8:90"
            // becomes "8:00".
            if (int.Parse(min) > 59)
                min = "00";

            // Pads a single minute digit, so "8:5" becomes "8:05".
            if (min.Length == 1)
                min = "0" + min;

            txt = std + ":" + min;
        }

        // Writing back to the box shows the user the normalised value immediately.
        textBox_workHours.Text = txt;
    }
    #endregion

    #region Settings Pane Hotkeys
    /// <summary>
    /// Saves with SaveConfig(false) and hides the form. Nothing is saved or hidden if validation
    /// fails.
    /// </summary>
    private void button_save_once_Click(object sender, System.EventArgs e)
    {
        if (validateEntries())
        {
            this.SaveConfig(false);
            this.Hide();
        }
    }

    /// <summary>
    /// This is the same as the button above, but it calls SaveConfig(true) and then repaints the
    /// owner window.
    /// </summary>
    private void button_save_settings_Click(object sender, System.EventArgs e)
    {
        if (validateEntries())
        {
            this.SaveConfig(true);
            this.Hide();

            // Any exception from the owner repaint, including a null Owner, is swallowed so that
            // the save still completes.
            try
            {
                // invalidate this main window to update translation
                Owner.Invalidate();
            }
            catch { }
        }
    }

    /// <summary>
    /// Copies the general print settings into view 1. The other five reset handlers do the same for
    /// their own view.
    /// </summary>
    private void button_resetDefaults_view1_Click(object sender, System.EventArgs e)
    {
        // A list with fewer than two entries is filled from the system printers first, so that the
        // index copied below can exist in it.
        if (comboBox_selectedPrinter_view1.Items.Count < 2)
            this.OnCliked_PrinterComboBox(this.comboBox_selectedPrinter_view1, null);
        // The index is copied, not the printer name, so this relies on the view list holding the
        // same printers in the same order as the general list.
        this.comboBox_selectedPrinter_view1.SelectedIndex = comboBox_selectedPrinter.SelectedIndex;
        this.textBox_header_left_view1.Text = textBox_header_left.Text;
        this.textBox_header_right_view1.Text = textBox_header_right.Text;
        this.textBox_header_middle_view1.Text = textBox_header_middle.Text;
        this.textBox_footer_left_view1.Text = textBox_footer_left.Text;
        this.textBox_footer_right_view1.Text = textBox_footer_right.Text;
        this.textBox_footer_middle_view1.Text = textBox_footer_middle.Text;
        this.textBox_border_top_view1.Text = textBox_border_top.Text;
        this.textBox_border_bottom_view1.Text = textBox_border_bottom.Text;
        this.textBox_border_right_view1.Text = textBox_border_right.Text;
        this.textBox_border_left_view1.Text = textBox_border_left.Text;
        this.radioButton_landscape_view1.Checked = this.radioButton_landscape.Checked;
        // Portrait and colour are set as negations, so exactly one button in each radio pair ends
        // up checked.
        this.radioButton_portrait_view1.Checked = !this.radioButton_landscape.Checked;
        this.radioButton_printSW_view1.Checked = this.radioButton_printSW.Checked;
        this.radioButton_printColor_view1.Checked = !this.radioButton_printSW.Checked;
    }

    /// <summary>
    /// This is the view 2 version of the view 1 reset.
    /// </summary>
    private void button_resetDefaults_view2_Click(object sender, System.EventArgs e)
    {
        if (comboBox_selectedPrinter_view2.Items.Count < 2)
            this.OnCliked_PrinterComboBox(this.comboBox_selectedPrinter_view2, null);
        this.comboBox_selectedPrinter_view2.SelectedIndex = comboBox_selectedPrinter.SelectedIndex;
        this.textBox_header_left_view2.Text = textBox_header_left.Text;
        this.textBox_header_right_view2.Text = textBox_header_right.Text;
        this.textBox_header_middle_view2.Text = textBox_header_middle.Text;
        this.textBox_footer_left_view2.Text = textBox_footer_left.Text;
        this.textBox_footer_right_view2.Text = textBox_footer_right.Text;
        this.textBox_footer_middle_view2.Text = textBox_footer_middle.Text;
        this.textBox_border_top_view2.Text = textBox_border_top.Text;
        this.textBox_border_bottom_view2.Text = textBox_border_bottom.Text;
        this.textBox_border_right_view2.Text = textBox_border_right.Text;
        this.textBox_border_left_view2.Text = textBox_border_left.Text;
        this.radioButton_landscape_view2.Checked = this.radioButton_landscape.Checked;
        this.radioButton_portrait_view2.Checked = !this.radioButton_landscape.Checked;
        this.radioButton_printSW_view2.Checked = this.radioButton_printSW.Checked;
        this.radioButton_printColor_view2.Checked = !this.radioButton_printSW.Checked;
    }

    /// <summary>
    /// This is the view 3 version of the view 1 reset.
    /// </summary>
    private void button_resetDefaults_view3_Click(object sender, System.EventArgs e)
    {
        if (comboBox_selectedPrinter_view3.Items.Count < 2)
            this.OnCliked_PrinterComboBox(this.comboBox_selectedPrinter_view3, null);
        this.comboBox_selectedPrinter_view3.SelectedIndex = comboBox_selectedPrinter.SelectedIndex;
        this.textBox_header_left_view3.Text = textBox_header_left.Text;
        this.textBox_header_right_view3.Text = textBox_header_right.Text;
        this.textBox_header_middle_view3.Text = textBox_header_middle.Text;
        this.textBox_footer_left_view3.Text = textBox_footer_left.Text;
        this.textBox_footer_right_view3.Text = textBox_footer_right.Text;
        this.textBox_footer_middle_view3.Text = textBox_footer_middle.Text;
        this.textBox_border_top_view3.Text = textBox_border_top.Text;
        this.textBox_border_bottom_view3.Text = textBox_border_bottom.Text;
        this.textBox_border_right_view3.Text = textBox_border_right.Text;
        this.textBox_border_left_view3.Text = textBox_border_left.Text;
        this.radioButton_landscape_view3.Checked = this.radioButton_landscape.Checked;
        this.radioButton_portrait_view3.Checked = !this.radioButton_landscape.Checked;
        this.radioButton_printSW_view3.Checked = this.radioButton_printSW.Checked;
        this.radioButton_printColor_view3.Checked = !this.radioButton_printSW.Checked;
    }

    /// <summary>
    /// This is the view 4 version of the view 1 reset.
    /// </summary>
    private void button_resetDefaults_view4_Click(object sender, System.EventArgs e)
    {
        if (comboBox_selectedPrinter_view4.Items.Count < 2)
            this.OnCliked_PrinterComboBox(this.comboBox_selectedPrinter_view4, null);
        this.comboBox_selectedPrinter_view4.SelectedIndex = comboBox_selectedPrinter.SelectedIndex;
        this.textBox_header_left_view4.Text = textBox_header_left.Text;
        this.textBox_header_right_view4.Text = textBox_header_right.Text;
        this.textBox_header_middle_view4.Text = textBox_header_middle.Text;
        this.textBox_footer_left_view4.Text = textBox_footer_left.Text;
        this.textBox_footer_right_view4.Text = textBox_footer_right.Text;
        this.textBox_footer_middle_view4.Text = textBox_footer_middle.Text;
        this.textBox_border_top_view4.Text = textBox_border_top.Text;
        this.textBox_border_bottom_view4.Text = textBox_border_bottom.Text;
        this.textBox_border_right_view4.Text = textBox_border_right.Text;
        this.textBox_border_left_view4.Text = textBox_border_left.Text;
        this.radioButton_landscape_view4.Checked = this.radioButton_landscape.Checked;
        this.radioButton_portrait_view4.Checked = !this.radioButton_landscape.Checked;
        this.radioButton_printSW_view4.Checked = this.radioButton_printSW.Checked;
        this.radioButton_printColor_view4.Checked = !this.radioButton_printSW.Checked;
    }

    /// <summary>
    /// This is the view 5 version of the view 1 reset.
    /// </summary>
    private void button_resetDefaults_view5_Click(object sender, System.EventArgs e)
    {
        if (comboBox_selectedPrinter_view5.Items.Count < 2)
            this.OnCliked_PrinterComboBox(this.comboBox_selectedPrinter_view5, null);
        this.comboBox_selectedPrinter_view5.SelectedIndex = comboBox_selectedPrinter.SelectedIndex;
        this.textBox_header_left_view5.Text = textBox_header_left.Text;
        this.textBox_header_right_view5.Text = textBox_header_right.Text;
        this.textBox_header_middle_view5.Text = textBox_header_middle.Text;
        this.textBox_footer_left_view5.Text = textBox_footer_left.Text;
        this.textBox_footer_right_view5.Text = textBox_footer_right.Text;
        this.textBox_footer_middle_view5.Text = textBox_footer_middle.Text;
        this.textBox_border_top_view5.Text = textBox_border_top.Text;
        this.textBox_border_bottom_view5.Text = textBox_border_bottom.Text;
        this.textBox_border_right_view5.Text = textBox_border_right.Text;
        this.textBox_border_left_view5.Text = textBox_border_left.Text;
        this.radioButton_landscape_view5.Checked = this.radioButton_landscape.Checked;
        this.radioButton_portrait_view5.Checked = !this.radioButton_landscape.Checked;
        this.radioButton_printSW_view5.Checked = this.radioButton_printSW.Checked;
        this.radioButton_printColor_view5.Checked = !this.radioButton_printSW.Checked;
    }

    /// <summary>
    /// This is the view 6 version of the view 1 reset.
    /// </summary>
    private void button_resetDefaults_view6_Click(object sender, System.EventArgs e)
    {
        if (comboBox_selectedPrinter_view6.Items.Count < 2)
            this.OnCliked_PrinterComboBox(this.comboBox_selectedPrinter_view6, null);
        this.comboBox_selectedPrinter_view6.SelectedIndex = comboBox_selectedPrinter.SelectedIndex;
        this.textBox_header_left_view6.Text = textBox_header_left.Text;
        this.textBox_header_right_view6.Text = textBox_header_right.Text;
        this.textBox_header_middle_view6.Text = textBox_header_middle.Text;
        this.textBox_footer_left_view6.Text = textBox_footer_left.Text;
        this.textBox_footer_right_view6.Text = textBox_footer_right.Text;
        this.textBox_footer_middle_view6.Text = textBox_footer_middle.Text;
        this.textBox_border_top_view6.Text = textBox_border_top.Text;
        this.textBox_border_bottom_view6.Text = textBox_border_bottom.Text;
        this.textBox_border_right_view6.Text = textBox_border_right.Text;
        this.textBox_border_left_view6.Text = textBox_border_left.Text;
        this.radioButton_landscape_view6.Checked = this.radioButton_landscape.Checked;
        this.radioButton_portrait_view6.Checked = !this.radioButton_landscape.Checked;
        this.radioButton_printSW_view6.Checked = this.radioButton_printSW.Checked;
        this.radioButton_printColor_view6.Checked = !this.radioButton_printSW.Checked;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Requires the name and first name fields to be non-empty, checked in that order, and stops at
    /// the first failure. Text containing only spaces passes, because it is compared only with "".
    /// </summary>
    public bool validateEntries()
    {
        if (textBox_name.Text == "")
        {
            MessageBox.Show(StringTable.GetText(683, "Das Feld <Name> bei den Benutzereinstellungen darf nicht leer sein"),
                            StringTable.GetText(684, "Fehlende Eingabe"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Switches the property tree to the first pane so that the missing field is visible
            // before it is focused.
            PropertyTree.SelectedPaneNode = PropertyTree.PaneNodes[0];
            // Focus is only attempted when the control can take it, which avoids setting focus on
            // a control that cannot accept it.
            if (textBox_name.CanFocus)
                textBox_name.Focus();
            return false;
        }

        if (textBox_fname.Text == "")
        {
            MessageBox.Show(StringTable.GetText(685, "Das Feld <Vorname> bei den Benutzereinstellungen darf nicht leer sein"),
                            StringTable.GetText(684, "Fehlende Eingabe"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
            PropertyTree.SelectedPaneNode = PropertyTree.PaneNodes[0];
            if (textBox_fname.CanFocus)
                textBox_fname.Focus();
            return false;
        }

        // Both save buttons rely on this result to decide whether to save and hide.
        return true;
    }

    /// <summary>
    /// Refills the combo box passed as sender with the names in _sysPrinters. It is called with a
    /// view's combo box by the reset handlers, so sender must be a ComboBox.
    /// </summary>
    private void OnCliked_PrinterComboBox(object sender, EventArgs e)
    {
        // DoEvents lets the wait cursor appear before InitPrinterLists runs.
        this.Cursor = Cursors.WaitCursor; Application.DoEvents();
        this.InitPrinterLists();
        this.Cursor = Cursors.Default;

        ((ComboBox)sender).Items.Clear();
        // The list is cleared before this check, so it stays empty when no system printers are
        // known.
        if (this._sysPrinters.Count > 0)
        {
            // Copies the StringCollection into an array through its enumerator so that all names
            // can be added with a single AddRange.
            string[] prn = new string[this._sysPrinters.Count];

            StringEnumerator enm = this._sysPrinters.GetEnumerator();
            int i = 0;
            while (enm.MoveNext())
            {
                prn[i++] = enm.Current;
            }
            ((ComboBox)sender).Items.AddRange(prn);
        }
    }

    private void ShowLicenses()
    {
        TachoPlus.Personal.FormLicence frm_licence = new TachoPlus.Personal.FormLicence();
        frm_licence.ShowDialog();
    }

    private void ShowInfo()
    {
        DradeVik.Windows.Forms.AboutScreen2 frm_info = new DradeVik.Windows.Forms.AboutScreen2();
        frm_info.ShowDialog();
    }

    private void button_licenses_Click(object sender, System.EventArgs e)
    {
        this.ShowLicenses();
    }

    private void button_showAbout_Click(object sender, System.EventArgs e)
    {
        this.ShowInfo();
    }

    /// <summary>
    /// All keyword buttons, the general one and the one in each view, show the same _keys instance.
    /// </summary>
    private void button_showKeyWords_Click(object sender, System.EventArgs e)
    {
        this._keys.Show();
    }

    /// <summary>
    /// Each header and footer box, the general ones and those of every view, passes itself to
    /// _keys.changeActiveControl when it gets focus. This means _keys always receives the box that
    /// was entered most recently.
    /// </summary>
    private void textBox_header_left_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_left);
    }
    private void textBox_header_middle_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_middle);
    }
    private void textBox_header_right_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_right);
    }

    private void textBox_footer_left_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_left);
    }
    private void textBox_footer_middle_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_middle);
    }
    private void textBox_footer_right_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_right);
    }

    private void button_showKeyWords_view1_Click(object sender, System.EventArgs e)
    {
        this._keys.Show();
    }

    private void button_showKeyWords_view2_Click(object sender, System.EventArgs e)
    {
        this._keys.Show();
    }

    private void button_showKeyWords_view3_Click(object sender, System.EventArgs e)
    {
        this._keys.Show();
    }

    private void button_showKeyWords_view4_Click(object sender, System.EventArgs e)
    {
        this._keys.Show();
    }

    private void button_showKeyWords_view5_Click(object sender, System.EventArgs e)
    {
        this._keys.Show();
    }

    private void button_showKeyWords_view6_Click(object sender, System.EventArgs e)
    {
        this._keys.Show();
    }

    private void textBox_header_left_view1_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_left_view1);
    }
    private void textBox_header_middle_view1_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_middle_view1);
    }
    private void textBox_header_right_view1_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_right_view1);
    }

    private void textBox_footer_left_view1_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_left_view1);
    }
    private void textBox_footer_middle_view1_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_middle_view1);
    }
    private void textBox_footer_right_view1_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_right_view1);
    }

    private void textBox_header_left_view2_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_left_view2);
    }
    private void textBox_header_middle_view2_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_middle_view2);
    }
    private void textBox_header_right_view2_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_right_view2);
    }

    private void textBox_footer_left_view2_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_left_view2);
    }
    private void textBox_footer_middle_view2_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_middle_view2);
    }
    private void textBox_footer_right_view2_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_right_view2);
    }

    private void textBox_header_left_view3_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_left_view3);
    }
    private void textBox_header_middle_view3_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_middle_view3);
    }
    private void textBox_header_right_view3_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_right_view3);
    }

    private void textBox_footer_left_view3_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_left_view3);
    }
    private void textBox_footer_middle_view3_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_middle_view3);
    }
    private void textBox_footer_right_view3_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_right_view3);
    }

    private void textBox_header_left_view4_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_left_view4);
    }
    private void textBox_header_middle_view4_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_middle_view4);
    }
    private void textBox_header_right_view4_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_right_view4);
    }

    private void textBox_footer_left_view4_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_left_view4);
    }
    private void textBox_footer_middle_view4_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_middle_view4);
    }
    private void textBox_footer_right_view4_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_right_view4);
    }

    private void textBox_header_left_view5_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_left_view5);
    }
    private void textBox_header_middle_view5_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_middle_view5);
    }
    private void textBox_header_right_view5_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_right_view5);
    }

    private void textBox_footer_left_view5_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_left_view5);
    }
    private void textBox_footer_middle_view5_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_middle_view5);
    }
    private void textBox_footer_right_view5_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_right_view5);
    }

    private void textBox_header_left_view6_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_left_view6);
    }
    private void textBox_header_middle_view6_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_middle_view6);
    }
    private void textBox_header_right_view6_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_header_right_view6);
    }

    private void textBox_footer_left_view6_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_left_view6);
    }
    private void textBox_footer_middle_view6_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_middle_view6);
    }
    private void textBox_footer_right_view6_Enter(object sender, System.EventArgs e)
    {
        this._keys.changeActiveControl(textBox_footer_right_view6);
    }

    /// <summary>
    /// Changes the text language and then refreshes the culture settings.
    /// </summary>
    private void comboBox_lang_SelectedIndexChanged(object sender, EventArgs e)
    {
        // abort for other calls
        if (sender != this.comboBox_lang)
            return;

        // change current culture
        if (comboBox_lang.Text.Length >= 3)
            StringTable.CurrentLangCode = comboBox_lang.Text.Substring(0, 3);

        FleetProperties.SetCultureInfo();
    }

    /// <summary>
    /// Opens a folder picker for the backup export folder. With an empty path box, it starts at
    /// Data/Save under the startup directory and creates that folder if it is missing.
    /// </summary>
    private void button_PathSelect_Click(object sender, System.EventArgs e)
    {
        FolderBrowserDialog FBDialog = new FolderBrowserDialog();
        FBDialog.Description = Environment.NewLine + StringTable.GetText(1690, "Datensicherungs-Exportordner");
        if (textBox_BackupPath.Text == "") // use default path
        {
            FBDialog.SelectedPath = Path.Combine(FleetProperties.StartupDir.FullName, "Data/Save");
            if (!Directory.Exists(FBDialog.SelectedPath))
            {
                try
                {
                    // An IOException here is reported, but the dialog still opens on the uncreated
                    // path.
                    Directory.CreateDirectory(FBDialog.SelectedPath);
                }
                catch (IOException)
                {
                    MessageBox.Show(StringTable.GetText(1674, "Kein Zugriff auf das Tachoplus-Installationsverzeichnis möglich"), "Fehler",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        else
            FBDialog.SelectedPath = textBox_BackupPath.Text;

        DialogResult result = FBDialog.ShowDialog(this);
        // The path box changes only when the user confirms with OK. Cancelling keeps the previous
        // value.
        if (result == DialogResult.OK)
            this.textBox_BackupPath.Text = FBDialog.SelectedPath;
    }

    /// <summary>
    /// Runs a database backup into the chosen folder, using the Data\Backs folder under the startup
    /// directory and the default connection string.
    /// </summary>
    private void button_SaveNow_Click(object sender, EventArgs e)
    {
        using (TachoPlus.DbConfigLib.DbBackupForm backup = new TachoPlus.DbConfigLib.DbBackupForm(textBox_BackupPath.Text,
            Path.Combine(FleetProperties.StartupDir.FullName, @"Data\Backs"), true, true, Dradevik.Tplus.CustomConfig.CustomConfig.DefaultDbConnectionString))
        {
            // When the form reports that the database cannot be backed up, the user gets a message
            // and no dialog is shown. The using block still disposes the form.
            if (!backup.CanBackupDb)
            {
                MessageBox.Show(this, StringTable.GetText(1658, "Backup nicht erlaubt auf serverseitiger Datenbank!"));
                return;
            }
            // This must be set before ShowDialog so that the backup starts as soon as the dialog
            // opens.
            backup.StartBackupImmediately = true;
            backup.ShowDialog(this);
        }
    }

    /// <summary>
    /// Shows the attestation pane (company and signer of the attestation of activities).
    /// </summary>
    public void OpenAttestationPane()
    {
        PropertyTree.SelectedPaneNode = pane_attestation.PaneNode;
    }

    private void pane_attestation_Load(object sender, EventArgs e)
    {

    }
    #endregion

    #region Reorganisation

    /// <summary>
    /// Opens the property view as a modal dialog.
    /// </summary>
    private void button_PropEdit_Click(object sender, EventArgs e)
    {
        PropView frm_propView = new PropView();
        frm_propView.ShowDialog();
    }

    /// <summary>
    /// The object is created only for the effect of its constructor and is neither shown nor kept.
    /// The wait cursor covers that call.
    /// </summary>
    private void button_delEmptyDrivers_Click(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        new DBReorganisation(DBReorganisation.ReorganisationType.EmptyDrivers);
        this.Cursor = Cursors.Arrow;
    }

    /// <summary>
    /// This handler differs from the one above only in the reorganisation type.
    /// </summary>
    private void button_delEmptyVehicles_Click(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        new DBReorganisation(DBReorganisation.ReorganisationType.EmptyVehicles);
        this.Cursor = Cursors.Arrow;
    }

    /// <summary>
    /// Unlike the two handlers above, this reorganisation is shown as a modal dialog owned by this
    /// form.
    /// </summary>
    private void button_delRef_Click(object sender, EventArgs e)
    {
        DBReorganisation r = new DBReorganisation(DBReorganisation.ReorganisationType.ReferencesEventsResults);
        r.ShowDialog(this);
    }

    #endregion

    /// <summary>
    /// When the form closes, the main window's active MDI child is hidden and reopened by name, but
    /// only if all three conditions hold. The main window's focused control must be named
    /// "bt_settings", compared in lower case. Externals.ExternalsNeedUpdate must be set. The active
    /// MDI child must not be a StartupForm.
    /// </summary>
    private void SettingsForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        if ((FleetProperties.MainForm.ActiveControl.Name.ToLower() == "bt_settings")
            && Externals.ExternalsNeedUpdate && FleetProperties.MainForm.ActiveMdiChild.GetType() != typeof(StartupForm))
        {
            // The child is stored before HideView because ActiveMdiChild may point to another form
            // once it is hidden. Its name is then used to reopen it.
            Form frm = FleetProperties.MainForm.ActiveMdiChild;
            ((StartupForm)FleetProperties.MainForm).HideView(FleetProperties.MainForm.ActiveMdiChild);
            ((StartupForm)FleetProperties.MainForm).ShowMdiChild(frm.Name);
            // Clearing the flag means later closings skip the refresh until the flag is set again.
            Externals.ExternalsNeedUpdate = false;
        }
    }
}
}
