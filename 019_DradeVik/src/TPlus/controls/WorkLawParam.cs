/*
 * Shows one working-time rule for editing and moves its values between the form and
 * MainProperties.GSetting.SpecificWorkLaw. Each rule is keyed by the number taken from the last
 * character of a section string. A caller fills the panel with LoadParameter and writes it back
 * with SaveParameter. Both read that digit the same way, so the two calls must get strings ending
 * in the same digit. In between, a shared Validating handler rewrites most duration boxes into a
 * normalised minutes format and falls back to 0:00 on bad input. The constructor swaps the weekday
 * lists for localised names, and the list positions are what gets stored.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DradeVik.Tplus.Utils;
using TachoPlus.Properties;
using DradeVik.Resources;

namespace TPlus.controls
{
    public partial class WorkLawParam : UserControl
    {
        public WorkLawParam()
        {
            InitializeComponent();

            // Order matters here: indices 0 to 6 run Monday to Sunday and SaveParameter stores
            // them as they are, so reordering this array changes the meaning of every saved
            // weekday index.
            var weekDayNames = new string[] {
                TextResources.GetText(3435, "Montag"), 
                TextResources.GetText(3436, "Dienstag"), 
                TextResources.GetText(3437, "Mittwoch"), 
                TextResources.GetText(3438, "Donnerstag"), 
                TextResources.GetText(3439, "Freitag"), 
                TextResources.GetText(3440, "Samstag"),
                TextResources.GetText(3434, "Sonntag"),
            };

            // Clear first, because the designer already filled both lists with fixed German names;
            // without this each list would hold fourteen entries and indices 7 to 13 would be
            // duplicates.
            comboBox_workForbiddenWeekDayFrom.Items.Clear();
            comboBox__workForbiddenWeekDayTo.Items.Clear();

            comboBox_workForbiddenWeekDayFrom.Items.AddRange(weekDayNames);
            comboBox__workForbiddenWeekDayTo.Items.AddRange(weekDayNames);

        }

        public void LoadParameter(string section)
        {
            int iSec = 0;
            // Only the final character counts: "Rule3" gives 3, and "Rule12" gives 2, so sections
            // must differ in their last digit. A non-digit ending raises NotSupportedException,
            // while an empty string makes Last throw InvalidOperationException before that.
            if (!int.TryParse(section.Last().ToString(), out iSec))
            {
                throw new NotSupportedException("section must end with a integer");
            }

            // Every getter takes the value to show when the section holds none, so a fresh section
            // shows all checks off.
            this.checkBox_checkWorktimeDay.Checked = MainProperties.GSetting.SpecificWorkLaw.GetCheckWorktimeDay(iSec, false);
            this.checkBox_checkMinPauseTime1.Checked = MainProperties.GSetting.SpecificWorkLaw.GetCheckMinPauseTime1(iSec, false);
            this.checkBox_checkMinPauseTime2.Checked = MainProperties.GSetting.SpecificWorkLaw.GetCheckMinPauseTime2(iSec, false);
            this.checkBox_checkMinPauseTime3.Checked = MainProperties.GSetting.SpecificWorkLaw.GetCheckMinPauseTime3(iSec, false);
            this.checkBox_checkWorkForbidden1.Checked = MainProperties.GSetting.SpecificWorkLaw.GetCheckWorkForbidden1(iSec, false);
            this.checkBox_checkWorkForbidden2.Checked = MainProperties.GSetting.SpecificWorkLaw.GetCheckWorkForbidden2(iSec, false);
            this.checkBox_checkWorkForbiddenWeek.Checked = MainProperties.GSetting.SpecificWorkLaw.GetCheckWorkForbiddenWeek(iSec, false);
            this.checkBox_checkWorkTimePause.Checked = MainProperties.GSetting.SpecificWorkLaw.GetCheckWorkTimePause(iSec, false);
            this.checkBox_checkWorkTimeWeek.Checked = MainProperties.GSetting.SpecificWorkLaw.GetCheckWorkTimeWeek(iSec, false);

            // The default name is localised text 6194, then a space, then the section's last
            // character, e.g. section "Law2" yields that text followed by " 2".
            this.textBox_ruleName.Text = MainProperties.GSetting.SpecificWorkLaw.GetRuleName(iSec, TextResources.GetText(6194, "ArbZG/Tarifvertrag") + " " + section.Substring(section.Length - 1));
            // Setting Text here does not raise Validating, so stored values are shown as stored
            // until the user leaves each box.
            this.textBox_minPausTime1.Text = MainProperties.GSetting.SpecificWorkLaw.GetMinPausTime1(iSec, ("0:00"));
            this.textBox_minPausTime2.Text = MainProperties.GSetting.SpecificWorkLaw.GetMinPausTime2(iSec, ("0:00"));
            this.textBox_minPausTime3.Text = MainProperties.GSetting.SpecificWorkLaw.GetMinPausTime3(iSec, ("0:00"));
            this.textBox_minWorkPause.Text = MainProperties.GSetting.SpecificWorkLaw.GetMinWorkPause(iSec, ("0:00"));
            this.textBox_pausWorkTime1.Text = MainProperties.GSetting.SpecificWorkLaw.GetPausWorkTime1(iSec, ("0:00"));
            this.textBox_pausWorkTime2.Text = MainProperties.GSetting.SpecificWorkLaw.GetPausWorkTime2(iSec, ("0:00"));
            this.textBox_pausWorkTime3.Text = MainProperties.GSetting.SpecificWorkLaw.GetPausWorkTime3(iSec, ("0:00"));

            this.checkBox_checkWeekOrdinary.Checked = MainProperties.GSetting.SpecificWorkLaw.GetCheckWeekOrdinary(iSec, false);
            this.checkBox_checkWeekReduced.Checked = MainProperties.GSetting.SpecificWorkLaw.GetCheckWeekReduced(iSec, false);
            // Weekly rest is the only group with non-zero defaults, 45:00 and 24:00.
            this.textBox_checkWeekOrdinary.Text = MainProperties.GSetting.SpecificWorkLaw.GetMinWeekOrdinary(iSec, "45:00");
            this.textBox_checkWeekReduced.Text = MainProperties.GSetting.SpecificWorkLaw.GetMinWeekReduced(iSec, "24:00");

            this.textBox_workForbiddenFrom1.Text = MainProperties.GSetting.SpecificWorkLaw.GetWorkForbiddenFrom1(iSec, ("0:00"));
            this.textBox_workForbiddenFrom2.Text = MainProperties.GSetting.SpecificWorkLaw.GetWorkForbiddenFrom2(iSec, ("0:00"));
            this.textBox_workForbiddenTo1.Text = MainProperties.GSetting.SpecificWorkLaw.GetWorkForbiddenTo1(iSec, ("0:00"));
            this.textBox_workForbiddenTo2.Text = MainProperties.GSetting.SpecificWorkLaw.GetWorkForbiddenTo2(iSec, ("0:00"));
            this.textBox_workForbiddenWeekFrom.Text = MainProperties.GSetting.SpecificWorkLaw.GetWorkForbiddenWeekFrom(iSec, ("0:00"));
            this.textBox_workForbiddenWeekTo.Text = MainProperties.GSetting.SpecificWorkLaw.GetWorkForbiddenWeekTo(iSec, ("0:00"));
            this.textBox_workTimeDay.Text = MainProperties.GSetting.SpecificWorkLaw.GetWorkTimeDay(iSec, "0:00");
            this.textBox_workTimePause.Text = MainProperties.GSetting.SpecificWorkLaw.GetWorkTimePause(iSec, ("0:00"));
            this.textBox_workTimeWeek.Text = MainProperties.GSetting.SpecificWorkLaw.GetWorkTimeWeek(iSec, ("0:00"));
            // Setting SelectedIndex outside -1 to 6 throws ArgumentOutOfRangeException, and the
            // empty catch keeps the load from failing. An invalid From index also skips the To
            // assignment, so that box keeps its previous selection.
            try
            {
                comboBox_workForbiddenWeekDayFrom.SelectedIndex = MainProperties.GSetting.SpecificWorkLaw.GetWorkForbiddenWeekDayFrom_idx(iSec, -1);
                comboBox__workForbiddenWeekDayTo.SelectedIndex = MainProperties.GSetting.SpecificWorkLaw.GetWorkForbiddenWeekDayTo_idx(iSec, -1);
            }
            catch
            {

            }
        }

        public void SaveParameter(string section)
        {
            int iSec = 0;
            // Same digit rule as LoadParameter, so values saved here load back only with a string
            // ending in the same digit.
            if (!int.TryParse(section.Last().ToString(), out iSec))
            {
                throw new NotSupportedException("section must end with a integer");
            }

            // Writes go into the shared settings object one at a time, so if a setter throws, the
            // values written before it for this section stay changed.
            MainProperties.GSetting.SpecificWorkLaw.SetCheckWorktimeDay(iSec, checkBox_checkWorktimeDay.Checked);
            MainProperties.GSetting.SpecificWorkLaw.SetCheckMinPauseTime1(iSec, checkBox_checkMinPauseTime1.Checked);
            MainProperties.GSetting.SpecificWorkLaw.SetCheckMinPauseTime2(iSec, checkBox_checkMinPauseTime2.Checked);
            MainProperties.GSetting.SpecificWorkLaw.SetCheckMinPauseTime3(iSec, checkBox_checkMinPauseTime3.Checked);
            MainProperties.GSetting.SpecificWorkLaw.SetCheckWorkForbidden1(iSec, checkBox_checkWorkForbidden1.Checked);
            MainProperties.GSetting.SpecificWorkLaw.SetCheckWorkForbidden2(iSec, checkBox_checkWorkForbidden2.Checked);
            MainProperties.GSetting.SpecificWorkLaw.SetCheckWorkForbiddenWeek(iSec, checkBox_checkWorkForbiddenWeek.Checked);
            MainProperties.GSetting.SpecificWorkLaw.SetCheckWorkTimePause(iSec, checkBox_checkWorkTimePause.Checked);
            MainProperties.GSetting.SpecificWorkLaw.SetCheckWorkTimeWeek(iSec, checkBox_checkWorkTimeWeek.Checked);

            // Texts are written exactly as displayed. The rule name and the two weekly rest boxes
            // have no Validating handler, so whatever was typed there is stored unnormalised.
            MainProperties.GSetting.SpecificWorkLaw.SetRuleName(iSec, textBox_ruleName.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetMinPausTime1(iSec, textBox_minPausTime1.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetMinPausTime2(iSec, textBox_minPausTime2.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetMinPausTime3(iSec, textBox_minPausTime3.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetMinWorkPause(iSec, textBox_minWorkPause.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetPausWorkTime1(iSec, textBox_pausWorkTime1.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetPausWorkTime2(iSec, textBox_pausWorkTime2.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetPausWorkTime3(iSec, textBox_pausWorkTime3.Text);

            MainProperties.GSetting.SpecificWorkLaw.SetCheckWeekOrdinary(iSec, this.checkBox_checkWeekOrdinary.Checked);
            MainProperties.GSetting.SpecificWorkLaw.SetCheckWeekReduced(iSec, this.checkBox_checkWeekReduced.Checked);
            MainProperties.GSetting.SpecificWorkLaw.SetMinWeekOrdinary(iSec, this.textBox_checkWeekOrdinary.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetMinWeekReduced(iSec, this.textBox_checkWeekReduced.Text);

            MainProperties.GSetting.SpecificWorkLaw.SetWorkForbiddenFrom1(iSec, textBox_workForbiddenFrom1.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetWorkForbiddenFrom2(iSec, textBox_workForbiddenFrom2.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetWorkForbiddenTo1(iSec, textBox_workForbiddenTo1.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetWorkForbiddenTo2(iSec, textBox_workForbiddenTo2.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetWorkForbiddenWeekFrom(iSec, textBox_workForbiddenWeekFrom.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetWorkForbiddenWeekTo(iSec, textBox_workForbiddenWeekTo.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetWorkTimeDay(iSec, textBox_workTimeDay.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetWorkTimePause(iSec, textBox_workTimePause.Text);
            MainProperties.GSetting.SpecificWorkLaw.SetWorkTimeWeek(iSec, textBox_workTimeWeek.Text);
            // An empty selection stores -1, which LoadParameter turns back into no selection.
            MainProperties.GSetting.SpecificWorkLaw.SetWorkForbiddenWeekDayFrom_idx(iSec, comboBox_workForbiddenWeekDayFrom.SelectedIndex);
            MainProperties.GSetting.SpecificWorkLaw.SetWorkForbiddenWeekDayTo_idx(iSec, comboBox__workForbiddenWeekDayTo.SelectedIndex);
        }

        /// <summary>
        /// Shared by every duration box the designer wires to it, which is why sender is cast to
        /// TextBox. e.Cancel is never set, so focus always moves on and bad input is replaced
        /// rather than rejected.
        /// </summary>
        private void textBox_All_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {

                var e2 = TplusConverter.ParseMinutes(((TextBox)sender).Text, 0);
                // A negative result or any exception from parsing resets the box to 0:00. Only the
                // success path restores the WindowText fore colour and rewrites the text in the
                // form FormatMinutes produces, so a reset leaves the colour as it was.
                if (e2 < 0)
                {
                    ((TextBox)sender).Text = ("0:00");
                }
                else
                {
                    ((TextBox)sender).ForeColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.WindowText);
                    ((TextBox)sender).Text = TplusConverter.FormatMinutes(e2);
                }
            }
            catch
            {
                ((TextBox)sender).Text = ("0:00");
            }
        }

    }
}
