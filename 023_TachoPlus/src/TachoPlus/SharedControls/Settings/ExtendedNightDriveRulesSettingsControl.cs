/*
 * A WinForms user control that edits one ExtendedNightDriveRulesSettings object.
 * SetExtendedNightDriveRulesSettings stores the object and copies its values into the controls.
 * GetExtendedNightDriveRulesSettings validates the controls, writes them back into that same
 * stored object and returns it, or returns null together with the error text. Times of day and
 * durations are kept in DateTimePicker controls as offsets from a fixed base date, and minute
 * tolerances are kept in NumericUpDown controls. ValidateForm marks failing fields with the
 * ErrorProvider and clears the marks on fields that pass.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GaltaFen.DataContract.TachoGroups;

namespace TachoPlus.SharedControls.Settings
{
    public class ExtendedNightDriveRulesSettingsControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Holds the instance passed to SetExtendedNightDriveRulesSettings. GetSettingsFromForm
        /// writes into this same object, so Set must be called before Get runs on a valid form.
        /// </summary>
        private ExtendedNightDriveRulesSettings _extendedNightDriveRulesSettings;

        /// <summary>
        /// Owns errorProvider1, which InitializeComponent creates with this container, and is
        /// disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Panel panelContents;
        private GroupBox groupBox_extended_night_bus_rules;
        private Label label64;
        private Label label60;
        private CheckBox checkBox_maximumTeamShiftTime;
        private CheckBox checkBox_checkDriverNeedsToChange;
        private CheckBox vehicleMustBeDrivenInTeam_checkBox;
        private Label label73;
        private Label label77;
        private Label label76;
        private Label label69;
        private Label label75;
        private Label label74;
        private Label label72;
        private Label label71;
        private Label label62;
        private Label label61;
        private Label label68;
        private Label label67;
        private Label label66;
        private Label label63;
        private CheckBox checkBox_IsActive;
        private NumericUpDown vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown;
        private NumericUpDown maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown;
        private NumericUpDown maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown;
        private NumericUpDown maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown;
        private NumericUpDown maxTeamShiftTime_toleranceInMinutes_numericUpDown;
        /// <summary>
        /// Shows the per-control error icons that ValidateForm sets, and clears them by assigning
        /// an empty message.
        /// </summary>
        private ErrorProvider errorProvider1;
        /// <summary>
        /// Every picker encodes a TimeSpan as baseDate + span and displays it as HH:mm, so only the
        /// hour and minute of that offset are visible.
        /// </summary>
        private DateTimePicker ruleStartTime_timePicker;
        private DateTimePicker ruleEndTime_timePicker;
        private DateTimePicker maxTeamShiftTime_timePicker;
        private DateTimePicker maxDriveTimeBeforeDriverNeedsToChange_timePicker;
        private DateTimePicker mininumShiftDurationBetweenRulePeriod_timePicker;

        #endregion

        #region Constructor/Dispose

        /// <summary>
        /// Anchor for all picker values. For example, a span of 22:30 is shown as 2000-01-01 22:30,
        /// and reading that picker back subtracts this date to give 22:30 again.
        /// </summary>
        private DateTime baseDate = new DateTime(2000, 1, 1);


        /// <summary>
        /// Only builds the controls. They hold no settings until SetExtendedNightDriveRulesSettings
        /// is called.
        /// </summary>
        public ExtendedNightDriveRulesSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the components container and with it errorProvider1. The base class disposes
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Replaces the stored reference and refills every control. The picker assignments raise
        /// ValueChanged, so the clamping handlers also run while the form is filled.
        /// </summary>
        public void SetExtendedNightDriveRulesSettings(ExtendedNightDriveRulesSettings extendedNightDriveRulesSettings)
        {
            _extendedNightDriveRulesSettings = extendedNightDriveRulesSettings;

            FillFormFromSettings();
        }

        /// <summary>
        /// On success, returns the same object given to Set, updated in place, and errors is empty.
        /// On failure, returns null, leaves the object unchanged, and errors holds one line per
        /// failed check.
        /// </summary>
        public ExtendedNightDriveRulesSettings GetExtendedNightDriveRulesSettings(out string errors)
        {
            if (ValidateForm(out errors))
            {
                GetSettingsFromForm();
                return _extendedNightDriveRulesSettings;
            }

            return null;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Copies the fields in the same order that GetSettingsFromForm writes them back. Keeping
        /// the two methods paired field by field is what makes Set followed by Get round-trip the
        /// object.
        /// </summary>
        private void FillFormFromSettings()
        {
            checkBox_IsActive.Checked = _extendedNightDriveRulesSettings.IsActive;

            SetTimeSpanFromBaseDate(ruleStartTime_timePicker, _extendedNightDriveRulesSettings.RuleDayStartTime);

            SetTimeSpanFromBaseDate(ruleEndTime_timePicker, _extendedNightDriveRulesSettings.RuleDayEndTime);

            SetTimeSpanFromBaseDate(mininumShiftDurationBetweenRulePeriod_timePicker, _extendedNightDriveRulesSettings.MininumShiftDurationBetweenRulePeriod);

            vehicleMustBeDrivenInTeam_checkBox.Checked = _extendedNightDriveRulesSettings.CheckVehicleNeedsToBeDrivenInTeam;

            SetNumericUpDownValueFromTimeSpan(vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown, _extendedNightDriveRulesSettings.CardChangeTolerance);

            checkBox_checkDriverNeedsToChange.Checked = _extendedNightDriveRulesSettings.CheckDriverNeedsToChange;

            SetTimeSpanFromBaseDate(maxDriveTimeBeforeDriverNeedsToChange_timePicker, _extendedNightDriveRulesSettings.MaxDriveTimeBeforeDriverNeedsToChange);

            SetNumericUpDownValueFromTimeSpan(maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown, _extendedNightDriveRulesSettings.MaxDriveTimeBeforeDriverNeedsToChangeTolerance);

            SetNumericUpDownValueFromTimeSpan(maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown, _extendedNightDriveRulesSettings.MaxDriveTimeBeforeDriverNeedsToChangeSeriousInfringement);

            checkBox_maximumTeamShiftTime.Checked = _extendedNightDriveRulesSettings.CheckMaxTeamShiftTime;

            SetTimeSpanFromBaseDate(maxTeamShiftTime_timePicker, _extendedNightDriveRulesSettings.MaxTeamShiftTime);

            SetNumericUpDownValueFromTimeSpan(maxTeamShiftTime_toleranceInMinutes_numericUpDown, _extendedNightDriveRulesSettings.MaxTeamShiftTimeTolerance);

            SetNumericUpDownValueFromTimeSpan(maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown, _extendedNightDriveRulesSettings.MaxTeamShiftTimeSeriousInfringement);
        }

        /// <summary>
        /// Negative spans are mirrored to their positive value before display. For example, -01:30
        /// becomes 01:30, because a picker before baseDate would be reset by
        /// timePicker_ValueChanged.
        /// </summary>
        private void SetTimeSpanFromBaseDate(DateTimePicker dateTimePicker, TimeSpan time)
        {
            if (time < TimeSpan.Zero)
            {
                time = TimeSpan.FromTicks(time.Ticks * -1);
            }

            // Assigning Value raises the picker's ValueChanged handler.
            dateTimePicker.Value = baseDate + time;
        }

        /// <summary>
        /// Reverses SetTimeSpanFromBaseDate. A picker value earlier than baseDate reads as zero
        /// rather than a negative span.
        /// </summary>
        private TimeSpan GetTimeSpanFromBaseDate(DateTimePicker dateTimePicker)
        {
            TimeSpan timeSpan = dateTimePicker.Value - baseDate;

            if (timeSpan < TimeSpan.Zero)
            {
                return TimeSpan.Zero;
            }

            return timeSpan;
        }

        /// <summary>
        /// Runs only after ValidateForm has succeeded. It overwrites every field, including those
        /// belonging to checks whose checkbox is unchecked.
        /// </summary>
        private void GetSettingsFromForm()
        {
            _extendedNightDriveRulesSettings.IsActive = checkBox_IsActive.Checked;

            _extendedNightDriveRulesSettings.RuleDayStartTime = GetTimeSpanFromBaseDate(ruleStartTime_timePicker);

            _extendedNightDriveRulesSettings.RuleDayEndTime = GetTimeSpanFromBaseDate(ruleEndTime_timePicker);

            _extendedNightDriveRulesSettings.MininumShiftDurationBetweenRulePeriod = GetTimeSpanFromBaseDate(mininumShiftDurationBetweenRulePeriod_timePicker);

            _extendedNightDriveRulesSettings.CheckVehicleNeedsToBeDrivenInTeam = vehicleMustBeDrivenInTeam_checkBox.Checked;

            _extendedNightDriveRulesSettings.CardChangeTolerance = GetTimeSpanFromNumericUpDownMinutes(vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown);

            _extendedNightDriveRulesSettings.CheckDriverNeedsToChange = checkBox_checkDriverNeedsToChange.Checked;

            _extendedNightDriveRulesSettings.MaxDriveTimeBeforeDriverNeedsToChange = GetTimeSpanFromBaseDate(maxDriveTimeBeforeDriverNeedsToChange_timePicker);

            _extendedNightDriveRulesSettings.MaxDriveTimeBeforeDriverNeedsToChangeTolerance = GetTimeSpanFromNumericUpDownMinutes(maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown);

            _extendedNightDriveRulesSettings.MaxDriveTimeBeforeDriverNeedsToChangeSeriousInfringement = GetTimeSpanFromNumericUpDownMinutes(maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown);

            _extendedNightDriveRulesSettings.CheckMaxTeamShiftTime = checkBox_maximumTeamShiftTime.Checked;

            _extendedNightDriveRulesSettings.MaxTeamShiftTime = GetTimeSpanFromBaseDate(maxTeamShiftTime_timePicker);

            _extendedNightDriveRulesSettings.MaxTeamShiftTimeTolerance = GetTimeSpanFromNumericUpDownMinutes(maxTeamShiftTime_toleranceInMinutes_numericUpDown);

            _extendedNightDriveRulesSettings.MaxTeamShiftTimeSeriousInfringement = GetTimeSpanFromNumericUpDownMinutes(maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown);
        }

        /// <summary>
        /// Collects all failures instead of stopping at the first one, so the user sees every
        /// problem at once.
        /// </summary>
        private bool ValidateForm(out string errors)
        {
            bool result = true;
            errors = "";

            // An inactive rule is accepted without checking any field, and no error marks are
            // changed.
            if (!checkBox_IsActive.Checked)
            {
                return result;
            }

            StringBuilder stringBuilder = new StringBuilder();

            TimeSpan ruleStartTimeOfDay = GetTimeSpanFromBaseDate(ruleStartTime_timePicker);
            TimeSpan ruleEndTimeOfDay = GetTimeSpanFromBaseDate(ruleEndTime_timePicker);

            // Only equal start and end times are rejected here. An end time before the start time
            // is accepted as a window that crosses midnight.
            if (ruleStartTimeOfDay == ruleEndTimeOfDay)
            {
                result = false;
                string error = DradeVik.Resources.TextResources.GetText(8356, "Regelstart darf nicht nach Regelende liegen");
                stringBuilder.AppendLine(error);
                errorProvider1.SetError(ruleStartTime_timePicker, error);
            }
            else
            {
                errorProvider1.SetError(ruleStartTime_timePicker, "");
            }

            // For example, a start of 22:00 and an end of 06:00 give 24:00 − 22:00 + 06:00 = 8
            // hours. A start of 08:00 and an end of 17:00 give 9 hours.
            TimeSpan totalTimeRange = CalculateTotalTimeRange(ruleStartTimeOfDay, ruleEndTimeOfDay, out bool isOverMidnight);

            // The minimum shift duration must fit inside the rule window, and a duration equal to
            // the window passes. For example, with an 8-hour window, 08:30 fails and 08:00 passes.
            if (GetTimeSpanFromBaseDate(mininumShiftDurationBetweenRulePeriod_timePicker) > totalTimeRange)
            {
                result = false;
                // The window length is passed as the format argument that fills the {0}
                // placeholder.
                string error = DradeVik.Resources.TextResources.GetText(8357, "Schichtdauer darf nicht grösser sein als {0}", totalTimeRange);
                stringBuilder.AppendLine(error);
                errorProvider1.SetError(mininumShiftDurationBetweenRulePeriod_timePicker, error);
            }
            else
            {
                errorProvider1.SetError(mininumShiftDurationBetweenRulePeriod_timePicker, "");
            }

            // The drive-time checks apply only while their checkbox is ticked.
            if (checkBox_checkDriverNeedsToChange.Checked)
            {
                var maxDriveTime = GetTimeSpanFromBaseDate(maxDriveTimeBeforeDriverNeedsToChange_timePicker);

                // The span is zero when the picker shows 00:00, or when it was read from a value
                // before baseDate.
                if (maxDriveTime.TotalMinutes == 0)
                {
                    result = false;
                    string error = DradeVik.Resources.TextResources.GetText(8358, "Fahrerwechsel nach X Stunden Lenkzeit darf nicht null sein");
                    stringBuilder.AppendLine(error);
                    errorProvider1.SetError(maxDriveTimeBeforeDriverNeedsToChange_timePicker, error);
                }
                else
                {
                    errorProvider1.SetError(maxDriveTimeBeforeDriverNeedsToChange_timePicker, "");
                }

                // The serious-infringement threshold must be at least the tolerance, and equal
                // values pass. For example, a tolerance of 15 with a serious threshold of 10
                // fails.
                if (maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown.Value < maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown.Value)
                {
                    result = false;
                    string error = DradeVik.Resources.TextResources.GetText(8359, "Schwere Übertretung nach X Minuten darf nicht kleiner sein als die Toleranz");
                    stringBuilder.AppendLine(error);
                    errorProvider1.SetError(maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown, error);
                }
                else
                {
                    errorProvider1.SetError(maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown, "");
                }
            }
            else
            {
                // Unticking the check clears any marks left on these fields by an earlier
                // validation.
                errorProvider1.SetError(maxDriveTimeBeforeDriverNeedsToChange_timePicker, "");
                errorProvider1.SetError(maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown, "");
            }

            // Applies the same two checks as the driver-change block, here to the team shift
            // picker and its minute fields.
            if (checkBox_maximumTeamShiftTime.Checked)
            {
                var maxTeamShiftTime = GetTimeSpanFromBaseDate(maxTeamShiftTime_timePicker);

                if (maxTeamShiftTime.TotalMinutes == 0)
                {
                    result = false;
                    string error = DradeVik.Resources.TextResources.GetText(8360, "TEAM Schichtzeit maximale Stunden darf nicht null sein");
                    stringBuilder.AppendLine(error);
                    errorProvider1.SetError(maxTeamShiftTime_timePicker, error);
                }
                else
                {
                    errorProvider1.SetError(maxTeamShiftTime_timePicker, "");
                }

                if (maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown.Value < maxTeamShiftTime_toleranceInMinutes_numericUpDown.Value)
                {
                    result = false;
                    string error = DradeVik.Resources.TextResources.GetText(8359, "Schwere Übertretung nach X Minuten darf nicht kleiner sein als die Toleranz");
                    stringBuilder.AppendLine(error);
                    errorProvider1.SetError(maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown, error);
                }
                else
                {
                    errorProvider1.SetError(maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown, "");
                }
            }
            else
            {
                errorProvider1.SetError(maxTeamShiftTime_timePicker, "");
                errorProvider1.SetError(maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown, "");
            }

            // Each message was added with AppendLine, so the text ends with a newline.
            errors = stringBuilder.ToString();
            return result;
        }

        /// <summary>
        /// Convert.ToInt32 rounds a decimal to the nearest whole number, with halves going to the
        /// even number. With the default zero decimal places, the value is already whole.
        /// </summary>
        private TimeSpan GetTimeSpanFromNumericUpDownMinutes(NumericUpDown numericUpDown)
        {
            return TimeSpan.FromMinutes(Convert.ToInt32(numericUpDown.Value));
        }

        /// <summary>
        /// Fractional minutes are rounded to even. For example, 90 seconds (1.5 minutes) becomes 2
        /// and 150 seconds (2.5 minutes) becomes 2. The result must lie within the control's
        /// Minimum–Maximum range, because assigning Value outside that range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetNumericUpDownValueFromTimeSpan(NumericUpDown numericUpDown, TimeSpan timeSpan)
        {
            numericUpDown.Value = Convert.ToInt32(timeSpan.TotalMinutes);
        }

        /// <summary>
        /// The start and end pickers use this handler instead of timePicker_ValueChanged, so they
        /// are capped at 23:59 rather than held at or above baseDate.
        /// </summary>
        private void ruleStartTime_timePicker_ValueChanged(object sender, EventArgs e)
        {
            CheckMaxValueTimePicker((DateTimePicker)sender);
        }

        private void ruleEndTime_timePicker_ValueChanged(object sender, EventArgs e)
        {
            CheckMaxValueTimePicker((DateTimePicker)sender);
        }

        /// <summary>
        /// Calculates the total time range between two TimeSpans in a 24-hour format, accounting for potential overflow.
        /// </summary>
        /// <param name="start">The span to start.</param>
        /// <param name="end">The time span to end.</param>
        /// <returns>A TimeSpan representing the total time range, considering the 24-hour format and potential overflow.
        /// </returns>
        private TimeSpan CalculateTotalTimeRange(TimeSpan start, TimeSpan end, out bool isOverMidnight)
        {
            // An end earlier than the start means the window runs past midnight into the next day.
            isOverMidnight = end < start;

            if (isOverMidnight)
            {
                // Calculate time until midnight and then add the end time
                return TimeSpan.FromHours(24) - start + end;
            }

            // Simple case where the end time is after the start time
            return end - start;
        }

        /// <summary>
        /// Caps the picker at 23:59 after baseDate. For example, a value of the next day at 00:30
        /// reads as 24:30 and is reset to 23:59. That reset raises ValueChanged again, but the
        /// second pass finds the value within the limit and stops.
        /// </summary>
        private void CheckMaxValueTimePicker(DateTimePicker timePicker)
        {
            var timeSpan = GetTimeSpanFromBaseDate(timePicker);

            // Sets the limit to 24 hours minus one minute, which is 23:59, the latest value an
            // HH:mm time of day can show.
            TimeSpan maxTimeSpanLimit = TimeSpan.FromHours(24).Subtract(TimeSpan.FromMinutes(1));

            if (timeSpan > maxTimeSpanLimit)
            {
                timePicker.Value = baseDate + maxTimeSpanLimit;
            }
        }

        /// <summary>
        /// Sets the floor for the three duration pickers. Resetting Value re-enters this handler
        /// once, finds the value no longer below baseDate, and stops.
        /// </summary>
        private void timePicker_ValueChanged(object sender, EventArgs e)
        {
            DateTimePicker timePicker = sender as DateTimePicker;

            if (timePicker != null && timePicker.Value < baseDate)
            {
                timePicker.Value = baseDate;
            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Creates and lays out the controls. The three duration pickers use
        /// timePicker_ValueChanged, and the start and end pickers use their own handlers, which cap
        /// the value at 23:59. Only the card-change tolerance sets a Maximum, 1440, so the other
        /// minute fields keep the NumericUpDown default range. Labels and the group title come from
        /// DradeVik.Resources.TextResources by numeric id with a German fallback text.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            panelContents = new Panel();
            groupBox_extended_night_bus_rules = new GroupBox();
            mininumShiftDurationBetweenRulePeriod_timePicker = new DateTimePicker();
            maxTeamShiftTime_timePicker = new DateTimePicker();
            maxDriveTimeBeforeDriverNeedsToChange_timePicker = new DateTimePicker();
            ruleEndTime_timePicker = new DateTimePicker();
            ruleStartTime_timePicker = new DateTimePicker();
            maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown = new NumericUpDown();
            maxTeamShiftTime_toleranceInMinutes_numericUpDown = new NumericUpDown();
            maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown = new NumericUpDown();
            maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown = new NumericUpDown();
            vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown = new NumericUpDown();
            label64 = new Label();
            label60 = new Label();
            checkBox_maximumTeamShiftTime = new CheckBox();
            checkBox_checkDriverNeedsToChange = new CheckBox();
            vehicleMustBeDrivenInTeam_checkBox = new CheckBox();
            label73 = new Label();
            label77 = new Label();
            label76 = new Label();
            label69 = new Label();
            label75 = new Label();
            label74 = new Label();
            label72 = new Label();
            label71 = new Label();
            label62 = new Label();
            label61 = new Label();
            label68 = new Label();
            label67 = new Label();
            label66 = new Label();
            label63 = new Label();
            checkBox_IsActive = new CheckBox();
            errorProvider1 = new ErrorProvider(components);
            panelContents.SuspendLayout();
            groupBox_extended_night_bus_rules.SuspendLayout();
            ((ISupportInitialize)maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown).BeginInit();
            ((ISupportInitialize)maxTeamShiftTime_toleranceInMinutes_numericUpDown).BeginInit();
            ((ISupportInitialize)maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown).BeginInit();
            ((ISupportInitialize)maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown).BeginInit();
            ((ISupportInitialize)vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown).BeginInit();
            ((ISupportInitialize)errorProvider1).BeginInit();
            SuspendLayout();
            // 
            // panelContents
            // 
            panelContents.Controls.Add(groupBox_extended_night_bus_rules);
            panelContents.Dock = DockStyle.Fill;
            panelContents.Location = new Point(0, 0);
            panelContents.Name = "panelContents";
            panelContents.Size = new Size(392, 371);
            panelContents.TabIndex = 0;
            // 
            // groupBox_extended_night_bus_rules
            // 
            groupBox_extended_night_bus_rules.Controls.Add(mininumShiftDurationBetweenRulePeriod_timePicker);
            groupBox_extended_night_bus_rules.Controls.Add(maxTeamShiftTime_timePicker);
            groupBox_extended_night_bus_rules.Controls.Add(maxDriveTimeBeforeDriverNeedsToChange_timePicker);
            groupBox_extended_night_bus_rules.Controls.Add(ruleEndTime_timePicker);
            groupBox_extended_night_bus_rules.Controls.Add(ruleStartTime_timePicker);
            groupBox_extended_night_bus_rules.Controls.Add(maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown);
            groupBox_extended_night_bus_rules.Controls.Add(maxTeamShiftTime_toleranceInMinutes_numericUpDown);
            groupBox_extended_night_bus_rules.Controls.Add(maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown);
            groupBox_extended_night_bus_rules.Controls.Add(maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown);
            groupBox_extended_night_bus_rules.Controls.Add(vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown);
            groupBox_extended_night_bus_rules.Controls.Add(label64);
            groupBox_extended_night_bus_rules.Controls.Add(label60);
            groupBox_extended_night_bus_rules.Controls.Add(checkBox_maximumTeamShiftTime);
            groupBox_extended_night_bus_rules.Controls.Add(checkBox_checkDriverNeedsToChange);
            groupBox_extended_night_bus_rules.Controls.Add(vehicleMustBeDrivenInTeam_checkBox);
            groupBox_extended_night_bus_rules.Controls.Add(label73);
            groupBox_extended_night_bus_rules.Controls.Add(label77);
            groupBox_extended_night_bus_rules.Controls.Add(label76);
            groupBox_extended_night_bus_rules.Controls.Add(label69);
            groupBox_extended_night_bus_rules.Controls.Add(label75);
            groupBox_extended_night_bus_rules.Controls.Add(label74);
            groupBox_extended_night_bus_rules.Controls.Add(label72);
            groupBox_extended_night_bus_rules.Controls.Add(label71);
            groupBox_extended_night_bus_rules.Controls.Add(label62);
            groupBox_extended_night_bus_rules.Controls.Add(label61);
            groupBox_extended_night_bus_rules.Controls.Add(label68);
            groupBox_extended_night_bus_rules.Controls.Add(label67);
            groupBox_extended_night_bus_rules.Controls.Add(label66);
            groupBox_extended_night_bus_rules.Controls.Add(label63);
            groupBox_extended_night_bus_rules.Controls.Add(checkBox_IsActive);
            groupBox_extended_night_bus_rules.Dock = DockStyle.Fill;
            groupBox_extended_night_bus_rules.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            groupBox_extended_night_bus_rules.Location = new Point(0, 0);
            groupBox_extended_night_bus_rules.Margin = new Padding(4, 5, 4, 5);
            groupBox_extended_night_bus_rules.Name = "groupBox_extended_night_bus_rules";
            groupBox_extended_night_bus_rules.Padding = new Padding(4, 5, 4, 5);
            groupBox_extended_night_bus_rules.Size = new Size(392, 371);
            groupBox_extended_night_bus_rules.TabIndex = 19;
            groupBox_extended_night_bus_rules.TabStop = false;
            groupBox_extended_night_bus_rules.Text = DradeVik.Resources.TextResources.GetText(8361, "Erweiterte Nachtfahrregeln");
            // 
            // mininumShiftDurationBetweenRulePeriod_timePicker
            // 
            mininumShiftDurationBetweenRulePeriod_timePicker.CustomFormat = "HH:mm";
            mininumShiftDurationBetweenRulePeriod_timePicker.Format = DateTimePickerFormat.Custom;
            mininumShiftDurationBetweenRulePeriod_timePicker.Location = new Point(31, 99);
            mininumShiftDurationBetweenRulePeriod_timePicker.Name = "mininumShiftDurationBetweenRulePeriod_timePicker";
            mininumShiftDurationBetweenRulePeriod_timePicker.ShowUpDown = true;
            mininumShiftDurationBetweenRulePeriod_timePicker.Size = new Size(62, 20);
            mininumShiftDurationBetweenRulePeriod_timePicker.TabIndex = 81;
            mininumShiftDurationBetweenRulePeriod_timePicker.ValueChanged += new EventHandler(timePicker_ValueChanged);
            // 
            // maxTeamShiftTime_timePicker
            // 
            maxTeamShiftTime_timePicker.CustomFormat = "HH:mm";
            maxTeamShiftTime_timePicker.Format = DateTimePickerFormat.Custom;
            maxTeamShiftTime_timePicker.Location = new Point(183, 280);
            maxTeamShiftTime_timePicker.Name = "maxTeamShiftTime_timePicker";
            maxTeamShiftTime_timePicker.ShowUpDown = true;
            maxTeamShiftTime_timePicker.Size = new Size(62, 20);
            maxTeamShiftTime_timePicker.TabIndex = 80;
            maxTeamShiftTime_timePicker.ValueChanged += new EventHandler(timePicker_ValueChanged);
            // 
            // maxDriveTimeBeforeDriverNeedsToChange_timePicker
            // 
            maxDriveTimeBeforeDriverNeedsToChange_timePicker.CustomFormat = "HH:mm";
            maxDriveTimeBeforeDriverNeedsToChange_timePicker.Format = DateTimePickerFormat.Custom;
            maxDriveTimeBeforeDriverNeedsToChange_timePicker.Location = new Point(183, 188);
            maxDriveTimeBeforeDriverNeedsToChange_timePicker.Name = "maxDriveTimeBeforeDriverNeedsToChange_timePicker";
            maxDriveTimeBeforeDriverNeedsToChange_timePicker.ShowUpDown = true;
            maxDriveTimeBeforeDriverNeedsToChange_timePicker.Size = new Size(62, 20);
            maxDriveTimeBeforeDriverNeedsToChange_timePicker.TabIndex = 79;
            maxDriveTimeBeforeDriverNeedsToChange_timePicker.ValueChanged += new EventHandler(timePicker_ValueChanged);
            // 
            // ruleEndTime_timePicker
            // 
            ruleEndTime_timePicker.CustomFormat = "HH:mm";
            ruleEndTime_timePicker.Format = DateTimePickerFormat.Custom;
            ruleEndTime_timePicker.Location = new Point(150, 68);
            ruleEndTime_timePicker.Name = "ruleEndTime_timePicker";
            ruleEndTime_timePicker.ShowUpDown = true;
            ruleEndTime_timePicker.Size = new Size(62, 20);
            ruleEndTime_timePicker.TabIndex = 78;
            ruleEndTime_timePicker.ValueChanged += new EventHandler(ruleEndTime_timePicker_ValueChanged);
            // 
            // ruleStartTime_timePicker
            // 
            ruleStartTime_timePicker.CustomFormat = "HH:mm";
            ruleStartTime_timePicker.Format = DateTimePickerFormat.Custom;
            ruleStartTime_timePicker.Location = new Point(31, 68);
            ruleStartTime_timePicker.Name = "ruleStartTime_timePicker";
            ruleStartTime_timePicker.ShowUpDown = true;
            ruleStartTime_timePicker.Size = new Size(62, 20);
            ruleStartTime_timePicker.TabIndex = 77;
            ruleStartTime_timePicker.ValueChanged += new EventHandler(ruleStartTime_timePicker_ValueChanged);
            // 
            // maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown
            // 
            maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown.Location = new Point(256, 328);
            maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown.Name = "maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown";
            maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown.Size = new Size(43, 20);
            maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown.TabIndex = 73;
            // 
            // maxTeamShiftTime_toleranceInMinutes_numericUpDown
            // 
            maxTeamShiftTime_toleranceInMinutes_numericUpDown.Location = new Point(256, 299);
            maxTeamShiftTime_toleranceInMinutes_numericUpDown.Name = "maxTeamShiftTime_toleranceInMinutes_numericUpDown";
            maxTeamShiftTime_toleranceInMinutes_numericUpDown.Size = new Size(43, 20);
            maxTeamShiftTime_toleranceInMinutes_numericUpDown.TabIndex = 72;
            // 
            // maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown
            // 
            maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown.Location = new Point(256, 241);
            maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown.Name = "maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown";
            maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown.Size = new Size(43, 20);
            maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown.TabIndex = 70;
            // 
            // maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown
            // 
            maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown.Location = new Point(256, 214);
            maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown.Name = "maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown";
            maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown.Size = new Size(43, 20);
            maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown.TabIndex = 69;
            // 
            // vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown
            // 
            vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown.Location = new Point(250, 158);
            vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown.Name = "vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown";
            vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown.Size = new Size(43, 20);
            vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown.TabIndex = 67;
            // 
            // label64
            // 
            label64.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label64.ImageAlign = ContentAlignment.TopRight;
            label64.Location = new Point(77, 160);
            label64.Name = "label64";
            label64.Size = new Size(168, 18);
            label64.TabIndex = 63;
            label64.Text = DradeVik.Resources.TextResources.GetText(8362, "Kartenwechsel Toleranz");
            label64.TextAlign = ContentAlignment.TopRight;
            // 
            // label60
            // 
            label60.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label60.Location = new Point(300, 160);
            label60.Margin = new Padding(4, 0, 4, 0);
            label60.Name = "label60";
            label60.Size = new Size(67, 20);
            label60.TabIndex = 62;
            label60.Text = DradeVik.Resources.TextResources.GetText(7044, "Minuten");
            // 
            // checkBox_maximumTeamShiftTime
            // 
            checkBox_maximumTeamShiftTime.AutoSize = true;
            checkBox_maximumTeamShiftTime.FlatStyle = FlatStyle.Popup;
            checkBox_maximumTeamShiftTime.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            checkBox_maximumTeamShiftTime.Location = new Point(31, 277);
            checkBox_maximumTeamShiftTime.Margin = new Padding(4, 5, 4, 5);
            checkBox_maximumTeamShiftTime.Name = "checkBox_maximumTeamShiftTime";
            checkBox_maximumTeamShiftTime.Size = new Size(140, 17);
            checkBox_maximumTeamShiftTime.TabIndex = 60;
            checkBox_maximumTeamShiftTime.Text = DradeVik.Resources.TextResources.GetText(8363, "TEAM Schicht Maximum");
            // 
            // checkBox_checkDriverNeedsToChange
            // 
            checkBox_checkDriverNeedsToChange.AutoSize = true;
            checkBox_checkDriverNeedsToChange.FlatStyle = FlatStyle.Popup;
            checkBox_checkDriverNeedsToChange.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            checkBox_checkDriverNeedsToChange.Location = new Point(31, 191);
            checkBox_checkDriverNeedsToChange.Margin = new Padding(4, 5, 4, 5);
            checkBox_checkDriverNeedsToChange.Name = "checkBox_checkDriverNeedsToChange";
            checkBox_checkDriverNeedsToChange.Size = new Size(123, 17);
            checkBox_checkDriverNeedsToChange.TabIndex = 59;
            checkBox_checkDriverNeedsToChange.Text = DradeVik.Resources.TextResources.GetText(8364, "Fahrerwechsel nach ");
            // 
            // vehicleMustBeDrivenInTeam_checkBox
            // 
            vehicleMustBeDrivenInTeam_checkBox.AutoSize = true;
            vehicleMustBeDrivenInTeam_checkBox.FlatStyle = FlatStyle.Popup;
            vehicleMustBeDrivenInTeam_checkBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            vehicleMustBeDrivenInTeam_checkBox.Location = new Point(31, 136);
            vehicleMustBeDrivenInTeam_checkBox.Margin = new Padding(4, 5, 4, 5);
            vehicleMustBeDrivenInTeam_checkBox.Name = "vehicleMustBeDrivenInTeam_checkBox";
            vehicleMustBeDrivenInTeam_checkBox.Size = new Size(242, 17);
            vehicleMustBeDrivenInTeam_checkBox.TabIndex = 58;
            vehicleMustBeDrivenInTeam_checkBox.Text = DradeVik.Resources.TextResources.GetText(8365, "das Fahrzeug muss in TEAM gefahren werden");
            // 
            // label73
            // 
            label73.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label73.ImageAlign = ContentAlignment.TopRight;
            label73.Location = new Point(82, 328);
            label73.Name = "label73";
            label73.Size = new Size(168, 13);
            label73.TabIndex = 57;
            label73.Text = DradeVik.Resources.TextResources.GetText(8366, "Schwere Übertretung ab ");
            label73.TextAlign = ContentAlignment.TopRight;
            // 
            // label77
            // 
            label77.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label77.Location = new Point(305, 330);
            label77.Margin = new Padding(4, 0, 4, 0);
            label77.Name = "label77";
            label77.Size = new Size(67, 20);
            label77.TabIndex = 56;
            label77.Text = DradeVik.Resources.TextResources.GetText(7044, "Minuten");
            // 
            // label76
            // 
            label76.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label76.Location = new Point(306, 301);
            label76.Margin = new Padding(4, 0, 4, 0);
            label76.Name = "label76";
            label76.Size = new Size(67, 20);
            label76.TabIndex = 55;
            label76.Text = DradeVik.Resources.TextResources.GetText(7044, "Minuten");
            // 
            // label69
            // 
            label69.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label69.ImageAlign = ContentAlignment.TopRight;
            label69.Location = new Point(82, 303);
            label69.Name = "label69";
            label69.Size = new Size(168, 13);
            label69.TabIndex = 54;
            label69.Text = DradeVik.Resources.TextResources.GetText(8367, "Toleranz bis");
            label69.TextAlign = ContentAlignment.TopRight;
            // 
            // label75
            // 
            label75.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label75.Location = new Point(305, 216);
            label75.Margin = new Padding(4, 0, 4, 0);
            label75.Name = "label75";
            label75.Size = new Size(67, 20);
            label75.TabIndex = 53;
            label75.Text = DradeVik.Resources.TextResources.GetText(7044, "Minuten");
            // 
            // label74
            // 
            label74.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label74.Location = new Point(306, 241);
            label74.Margin = new Padding(4, 0, 4, 0);
            label74.Name = "label74";
            label74.Size = new Size(66, 20);
            label74.TabIndex = 52;
            label74.Text = DradeVik.Resources.TextResources.GetText(7044, "Minuten");
            // 
            // label72
            // 
            label72.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label72.ImageAlign = ContentAlignment.TopRight;
            label72.Location = new Point(82, 245);
            label72.Name = "label72";
            label72.Size = new Size(168, 13);
            label72.TabIndex = 49;
            label72.Text = DradeVik.Resources.TextResources.GetText(8366, "Schwere Übertretung ab ");
            label72.TextAlign = ContentAlignment.TopRight;
            // 
            // label71
            // 
            label71.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label71.ImageAlign = ContentAlignment.TopRight;
            label71.Location = new Point(82, 218);
            label71.Name = "label71";
            label71.Size = new Size(168, 13);
            label71.TabIndex = 47;
            label71.Text = DradeVik.Resources.TextResources.GetText(8367, "Toleranz bis");
            label71.TextAlign = ContentAlignment.TopRight;
            // 
            // label62
            // 
            label62.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label62.Location = new Point(219, 71);
            label62.Margin = new Padding(4, 0, 4, 0);
            label62.Name = "label62";
            label62.Size = new Size(201, 24);
            label62.TabIndex = 41;
            label62.Text = DradeVik.Resources.TextResources.GetText(8368, "Uhr und dauert mindestens");
            // 
            // label61
            // 
            label61.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label61.Location = new Point(100, 70);
            label61.Margin = new Padding(4, 0, 4, 0);
            label61.Name = "label61";
            label61.Size = new Size(43, 20);
            label61.TabIndex = 40;
            label61.Text = DradeVik.Resources.TextResources.GetText(5660, "und");
            label61.TextAlign = ContentAlignment.TopCenter;
            // 
            // label68
            // 
            label68.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label68.Location = new Point(100, 99);
            label68.Margin = new Padding(4, 0, 4, 0);
            label68.Name = "label68";
            label68.Size = new Size(78, 20);
            label68.TabIndex = 39;
            label68.Text = DradeVik.Resources.TextResources.GetText(1640, "Std.");
            // 
            // label67
            // 
            label67.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label67.Location = new Point(28, 42);
            label67.Margin = new Padding(4, 0, 4, 0);
            label67.Name = "label67";
            label67.Size = new Size(356, 26);
            label67.TabIndex = 37;
            label67.Text = DradeVik.Resources.TextResources.GetText(8369, "Diese Regel ist wirksam zwischen");
            label67.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label66
            // 
            label66.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label66.Location = new Point(265, 276);
            label66.Margin = new Padding(4, 0, 4, 0);
            label66.Name = "label66";
            label66.Size = new Size(43, 20);
            label66.TabIndex = 36;
            label66.Text = DradeVik.Resources.TextResources.GetText(1640, "Std.");
            // 
            // label63
            // 
            label63.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label63.Location = new Point(262, 193);
            label63.Margin = new Padding(4, 0, 4, 0);
            label63.Name = "label63";
            label63.Size = new Size(130, 20);
            label63.TabIndex = 30;
            label63.Text = DradeVik.Resources.TextResources.GetText(8370, "Std. Lenkzeit");
            // 
            // checkBox_IsActive
            // 
            checkBox_IsActive.AutoSize = true;
            checkBox_IsActive.FlatStyle = FlatStyle.Popup;
            checkBox_IsActive.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            checkBox_IsActive.Location = new Point(8, 23);
            checkBox_IsActive.Margin = new Padding(4, 5, 4, 5);
            checkBox_IsActive.Name = "checkBox_IsActive";
            checkBox_IsActive.Size = new Size(48, 17);
            checkBox_IsActive.TabIndex = 13;
            checkBox_IsActive.Text = DradeVik.Resources.TextResources.GetText(1204, "Aktiv");
            // 
            // errorProvider1
            // 
            errorProvider1.ContainerControl = this;
            // 
            // ExtendedNightDriveRulesSettingsControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelContents);
            Name = "ExtendedNightDriveRulesSettingsControl";
            Size = new Size(392, 371);
            panelContents.ResumeLayout(false);
            groupBox_extended_night_bus_rules.ResumeLayout(false);
            groupBox_extended_night_bus_rules.PerformLayout();
            ((ISupportInitialize)maximumTeamShiftTime_seriousInjuryAfterInMinutes_numericUpDown).EndInit();
            ((ISupportInitialize)maxTeamShiftTime_toleranceInMinutes_numericUpDown).EndInit();
            ((ISupportInitialize)maxDriveTimeBeforeDriverNeedsToChange_seriousInjuryAfterInMinutes_numericUpDown).EndInit();
            ((ISupportInitialize)maxDriveTimeBeforeDriverNeedsToChange_toleranceMinutes_numericUpDown).EndInit();
            ((ISupportInitialize)vehicleMustBeDrivenInTeam_ToleranceMinutes_numericUpDown).EndInit();
            ((ISupportInitialize)errorProvider1).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
