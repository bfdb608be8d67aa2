/*
 * Edits the extended monthly driver filter held in
 * Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter through a modal dialog. The
 * constructor builds the controls, relabels the weekday boxes from the current culture, and hides
 * the time-recording option unless the TIMA licence flag is set. It then calls LoadSettings to
 * copy the stored filter into the controls. The three CheckedChanged handlers keep each minutes
 * box enabled only while its checkbox is ticked. Only the OK button calls SaveSettings, which
 * writes the controls back into the same settings object, and each minutes threshold uses
 * int.MinValue there to mean it is switched off.
 */
using System;
using System.Windows.Forms;

namespace TachoPlus.SharedControls
{
    public partial class FormEditDriverWithErrorsFilter : Form
    {
        public FormEditDriverWithErrorsFilter()
        {
            this.InitializeComponent();

            // The culture's day names replace the resource texts set by InitializeComponent, so
            // the weekday labels follow the culture the application reports.
            var weekdayStrings = Properties.MainProperties.GetCurrentCultureInfo()
                                                          .DateTimeFormat
                                                          .AbbreviatedDayNames;

            // AbbreviatedDayNames starts with Sunday at index 0, so Monday is index 1 and Sunday,
            // shown in the last column, takes index 0.
            this.checkBox_monday.Text = weekdayStrings[1] ?? "";
            this.checkBox_tuesday.Text = weekdayStrings[2] ?? "";
            this.checkBox_wednesday.Text = weekdayStrings[3] ?? "";
            this.checkBox_thursday.Text = weekdayStrings[4] ?? "";
            this.checkBox_friday.Text = weekdayStrings[5] ?? "";
            this.checkBox_saturday.Text = weekdayStrings[6] ?? "";
            this.checkBox_sunday.Text = weekdayStrings[0] ?? "";

            // The checkbox and the "or" label between it and the rows above are shown only with
            // the TIMA licence flag.
            this.checkBox_timaErrors.Visible = this.label_or.Visible = Licensing.LicenceFlags.IsTIMA;

            // LoadSettings must run after InitializeComponent, because the CheckedChanged handlers
            // it relies on to enable the minutes boxes are attached there.
            this.LoadSettings();
        }

        /// <summary>
        /// Copies the shared filter settings into the controls; it does not change the settings
        /// object.
        /// </summary>
        private void LoadSettings()
        {
            // DaysOfWeek is a flags value, and each box is ticked when its day bit is set, so
            // Monday|Friday ticks only those two boxes.
            var daysOfWeek = Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.DaysOfWeek;
            this.checkBox_monday.Checked = daysOfWeek.HasFlag(GaltaFen.DataContract.WeekDay.Monday);
            this.checkBox_tuesday.Checked = daysOfWeek.HasFlag(GaltaFen.DataContract.WeekDay.Tuesday);
            this.checkBox_wednesday.Checked = daysOfWeek.HasFlag(GaltaFen.DataContract.WeekDay.Wednesday);
            this.checkBox_thursday.Checked = daysOfWeek.HasFlag(GaltaFen.DataContract.WeekDay.Thursday);
            this.checkBox_friday.Checked = daysOfWeek.HasFlag(GaltaFen.DataContract.WeekDay.Friday);
            this.checkBox_saturday.Checked = daysOfWeek.HasFlag(GaltaFen.DataContract.WeekDay.Saturday);
            this.checkBox_sunday.Checked = daysOfWeek.HasFlag(GaltaFen.DataContract.WeekDay.Sunday);

            // A value of int.MinValue marks the threshold as off. Setting Checked to true raises
            // checkBox_driveTime_CheckedChanged, which enables the minutes box.
            if (Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.DriveTime != int.MinValue)
            {
                this.checkBox_driveTime.Checked = true;
                this.watermarkTextbox_driveTimeMinutes.Text = Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.DriveTime.ToString();
            }
            else
            {
                // The designer leaves this checkbox unticked, so setting it to false raises no
                // CheckedChanged and the minutes box has to be disabled here directly.
                this.checkBox_driveTime.Checked = false;
                this.watermarkTextbox_driveTimeMinutes.Text = string.Empty;
                this.watermarkTextbox_driveTimeMinutes.Enabled = false;
            }

            // Work time and standby follow the same sentinel and enabling rule as drive time.
            if (Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.WorkTime != int.MinValue)
            {
                this.checkBox_workTime.Checked = true;
                this.watermarkTextbox_workTimeMinutes.Text = Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.WorkTime.ToString();
            }
            else
            {
                this.checkBox_workTime.Checked = false;
                this.watermarkTextbox_workTimeMinutes.Text = string.Empty;
                this.watermarkTextbox_workTimeMinutes.Enabled = false;
            }

            if (Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.StandByTime != int.MinValue)
            {
                this.checkBox_standBy.Checked = true;
                this.watermarkTextbox_standByMinutes.Text = Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.StandByTime.ToString();
            }
            else
            {
                this.checkBox_standBy.Checked = false;
                this.watermarkTextbox_standByMinutes.Text = string.Empty;
                this.watermarkTextbox_standByMinutes.Enabled = false;
            }

            this.checkBox_noAbsences.Checked = Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.NoAbsences;
            this.checkBox_noSupplements.Checked = Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.NoSupplements;

            // Without the TIMA flag the stored value is not read, and the hidden checkbox keeps
            // its designer default of ticked.
            if (TachoPlus.Licensing.LicenceFlags.IsTIMA)
            {
                this.checkBox_timaErrors.Checked = Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.TimaErrors;
            }
        }

        /// <summary>
        /// Writes the control state back into the shared filter settings; it is called only from
        /// the OK button.
        /// </summary>
        private void SaveSettings()
        {
            // The mask starts at None and gains one bit for each ticked day, so with no day ticked
            // DaysOfWeek is stored as None.
            GaltaFen.DataContract.WeekDay newWeekDaysFilter = GaltaFen.DataContract.WeekDay.None;
            newWeekDaysFilter |= this.checkBox_monday.Checked ? GaltaFen.DataContract.WeekDay.Monday : GaltaFen.DataContract.WeekDay.None;
            newWeekDaysFilter |= this.checkBox_tuesday.Checked ? GaltaFen.DataContract.WeekDay.Tuesday : GaltaFen.DataContract.WeekDay.None;
            newWeekDaysFilter |= this.checkBox_wednesday.Checked ? GaltaFen.DataContract.WeekDay.Wednesday : GaltaFen.DataContract.WeekDay.None;
            newWeekDaysFilter |= this.checkBox_thursday.Checked ? GaltaFen.DataContract.WeekDay.Thursday : GaltaFen.DataContract.WeekDay.None;
            newWeekDaysFilter |= this.checkBox_friday.Checked ? GaltaFen.DataContract.WeekDay.Friday : GaltaFen.DataContract.WeekDay.None;
            newWeekDaysFilter |= this.checkBox_saturday.Checked ? GaltaFen.DataContract.WeekDay.Saturday : GaltaFen.DataContract.WeekDay.None;
            newWeekDaysFilter |= this.checkBox_sunday.Checked ? GaltaFen.DataContract.WeekDay.Sunday : GaltaFen.DataContract.WeekDay.None;

            Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.DaysOfWeek = newWeekDaysFilter;

            // A minutes value is stored only when its box is ticked and the text parses as an int.
            // For example, ticked with "90" stores 90, while ticked with empty text or "1h" stores
            // int.MinValue and turns the threshold off without a message.
            if (this.checkBox_driveTime.Checked &&
                int.TryParse(this.watermarkTextbox_driveTimeMinutes.Text, out int driveTime))
            {
                Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.DriveTime = driveTime;
            }
            else
            {
                Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.DriveTime = int.MinValue;
            }

            if (this.checkBox_workTime.Checked &&
                int.TryParse(this.watermarkTextbox_workTimeMinutes.Text, out int workTime))
            {
                Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.WorkTime = workTime;
            }
            else
            {
                Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.WorkTime = int.MinValue;
            }

            if (this.checkBox_standBy.Checked &&
                int.TryParse(this.watermarkTextbox_standByMinutes.Text, out int standByTime))
            {
                Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.StandByTime = standByTime;
            }
            else
            {
                Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.StandByTime = int.MinValue;
            }

            Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.NoAbsences = this.checkBox_noAbsences.Checked;
            Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.NoSupplements = this.checkBox_noSupplements.Checked;

            // As in LoadSettings, without the TIMA flag the stored TimaErrors value is left as it
            // was.
            if (TachoPlus.Licensing.LicenceFlags.IsTIMA)
            {
                Properties.MainProperties.GSetting.DriverMonthlyExtendedFilter.TimaErrors = this.checkBox_timaErrors.Checked;
            }
        }

        /// <summary>
        /// The three handlers keep each minutes box editable only while its matching checkbox is
        /// ticked.
        /// </summary>
        private void checkBox_driveTime_CheckedChanged(object sender, EventArgs e)
        {
            this.watermarkTextbox_driveTimeMinutes.Enabled = this.checkBox_driveTime.Checked;
        }

        private void checkBox_workTime_CheckedChanged(object sender, EventArgs e)
        {
            this.watermarkTextbox_workTimeMinutes.Enabled = this.checkBox_workTime.Checked;
        }

        private void checkBox_standBy_CheckedChanged(object sender, EventArgs e)
        {
            this.watermarkTextbox_standByMinutes.Enabled = this.checkBox_standBy.Checked;
        }

        /// <summary>
        /// Cancel leaves the settings object untouched, because only button_ok_Click calls
        /// SaveSettings.
        /// </summary>
        private void button_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The settings are written before DialogResult is set, so a caller that sees OK finds the
        /// new values already in place.
        /// </summary>
        private void button_ok_Click(object sender, EventArgs e)
        {
            this.SaveSettings();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
