/*
 * Copies the driver working-time options from the shared GSetting.PaneOptionsLawWorktime object
 * into the controls in LoadSettings and writes them back in SaveSettings, moving text fields
 * across as raw strings. The night-work checkbox decides whether the four night-work boxes are
 * enabled, so LoadSettings, its CheckedChanged handler and SaveSettings all apply the same rule.
 * HidePaneNodes locks parts of the pane by the user's roles. ValidateEntries never rejects
 * anything, so the only input check is the work-hours box's Validating handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using DradeVik.Resources;
using DradeVik.Windows.Forms;
using DradeVik.Tplus.Credentials;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus.controls.Settings.SubNodes
{
    /// <summary>
    /// Einstellungen für die Arbeitszeiterkennung nach AZR-Gesetz
    /// </summary>
    public partial class InfringementWorktimeSettings : PropertyPane, ISettings
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public InfringementWorktimeSettings()
        {
            // Creates the controls and wires the Validating and CheckedChanged handlers, so it
            // must run before LoadSettings touches any control.
            InitializeComponent();
        }
        /// <summary>
        /// Versteckt Elemente dir nicht in fremden Nodes verwendet werden wollen
        /// </summary>
        public void HidePaneNodes()
        {
            // The condition is true unless the user holds both the extern and the admin role. With
            // extern but no admin the pane is locked, and without extern it is locked whatever the
            // admin role is. Only with both roles does the else branch run.
            if ((TachoPlus.SharedControls.Credential.Check(Role.INTEGRATED_NODES_EXTERN_SETTINGS) &&
                !TachoPlus.SharedControls.Credential.Check(Role.INTEGRATED_NODES_ADMIN_SETTINGS)) ||
                !TachoPlus.SharedControls.Credential.Check(Role.INTEGRATED_NODES_EXTERN_SETTINGS))
            {
                this.checkBox_integrateWorkTimeValidation.Enabled = false;
                this.checkBox_integrateDalyWorktime.Enabled = false;
                // Disabling a group box also disables every control inside it, so these two lines
                // lock both whole sections.
                this.groupBox_WorkCorrections.Enabled = false;
                this.groupBox_WorkLaw.Enabled = false;
            }
            else
            {
                // Only this checkbox is set back to enabled here. The other three controls keep
                // whatever Enabled state they already had.
                this.checkBox_integrateWorkTimeValidation.Enabled = true;
            }            
        }
        #region ISettings Members
        /// <summary>
        /// Einstellung laden
        /// </summary>
        public void LoadSettings()
        {
            this.checkBox_integrateWorkTimeValidation.Checked = TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.IntegrateWorkTimeValidation;
            this.checkBox_integrateDalyWorktime.Checked = TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.IntegrateDailyWorkTime;
            this.checkBox_Nightwork2002_15.Checked = TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.Nightwork2002_15;

            // Setting Checked above raises CheckedChanged only when the value actually changes, so
            // the enabled state is applied here as well to cover an unchanged value.
            this.textBox_nightworkEU_start.Enabled = this.checkBox_Nightwork2002_15.Checked;
            this.textBox_nightworkEU_end.Enabled = this.checkBox_Nightwork2002_15.Checked;
            this.textBox_nightworkEU_maxHours.Enabled = this.checkBox_Nightwork2002_15.Checked;
            this.textBox_nightworkEU_minHours.Enabled = this.checkBox_Nightwork2002_15.Checked;

            // The night-work values are shown exactly as stored, without parsing or a format
            // check.
            this.textBox_nightworkEU_start.Text = TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.NightworkEUStart;
            this.textBox_nightworkEU_end.Text = TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.NightworkEUEnd;
            this.textBox_nightworkEU_maxHours.Text = TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.NightworkEUMaxHours;
            this.textBox_nightworkEU_minHours.Text = TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.NightworkEUMinHours;

            this.checkBox_Nightwork_continous.Checked = TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.NightworkContinous;
            
            // The foreign-driver option is enabled only when IsChLaw accepts the default law. Its
            // stored value is still loaded, so a saved true stays visible while greyed out and is
            // written back unchanged by SaveSettings.
            GaltaFen.DataContract.Infringements.Laws law = TachoPlus.Infringements.LawSettings.GetDefaultLaw(TachoPlus.Properties.MainProperties.GSetting);
            this.checkBox_detectForeignDriversByVehicleCountryCode.Enabled = TachoPlus.Infringements.LawSettings.IsChLaw(law);
            this.checkBox_detectForeignDriversByVehicleCountryCode.Checked = TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.DetectForeignDriversByVehicleCountryCode;

            this.checkBox_doDrivePeriodCorrection.Checked = TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.DoDrivePeriodCorrection;
            // This text is normalised only when the box's Validating event fires. A value that is
            // loaded and never focused is saved as it was stored.
            this.textBox_workHours.Text = TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.WorkHours;
            this.textBox_DailyWorkHoursToCheck.Text = TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.DailyWorkHoursToCheck;
            this.checkBox_onlyThruMidnight.Checked = TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.OnlyThruMidnight;

        }
        /// <summary>
        /// PaneActivated
        /// </summary>
        public void PaneActivated()
        {   
        }
        /// <summary>
        /// Prüfung der Eingaben
        /// </summary>
        /// <returns>bool</returns>
        public bool ValidateEntries()
        {
            // Always true, so the host never refuses to save this pane.
            return true;
        }
        #endregion
        private void textBox_workHours_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // A non-negative minute count is written back through FormatMinutes, so the box
                // shows the converter's own format. A negative count, or any exception from
                // parsing, replaces the text with 7:00. e.Cancel is never set, so focus can always
                // leave the box.
                int workMinutes = TplusConverter.ParseMinutes(this.textBox_workHours.Text, 0);

                if (workMinutes >= 0)
                {
                    // The normal text colour is restored only on the success path. The 7:00
                    // fallback leaves ForeColor as it is.
                    this.textBox_workHours.ForeColor = Color.FromKnownColor(KnownColor.WindowText);
                    this.textBox_workHours.Text = TplusConverter.FormatMinutes(workMinutes);
                }
                else
                    this.textBox_workHours.Text = "7:00";
            }
            catch
            {
                this.textBox_workHours.Text = "7:00";
            }
        }

        private void checkBox_Nightwork2002_15_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the four night-work boxes in step with the checkbox while the user edits.
            // Their text stays as typed even when they are disabled.
            this.textBox_nightworkEU_start.Enabled = this.checkBox_Nightwork2002_15.Checked;
            this.textBox_nightworkEU_end.Enabled = this.checkBox_Nightwork2002_15.Checked;
            this.textBox_nightworkEU_maxHours.Enabled = this.checkBox_Nightwork2002_15.Checked;
            this.textBox_nightworkEU_minHours.Enabled = this.checkBox_Nightwork2002_15.Checked;
        }

        /// <summary>
        /// Speichern
        /// </summary>
        public void SaveSettings()
        {
            TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.IntegrateWorkTimeValidation = this.checkBox_integrateWorkTimeValidation.Checked;
            TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.IntegrateDailyWorkTime = this.checkBox_integrateDalyWorktime.Checked;
            TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.Nightwork2002_15 = this.checkBox_Nightwork2002_15.Checked;

            // Applies the enabled state again before the values are stored.
            this.textBox_nightworkEU_start.Enabled = this.checkBox_Nightwork2002_15.Checked;
            this.textBox_nightworkEU_end.Enabled = this.checkBox_Nightwork2002_15.Checked;
            this.textBox_nightworkEU_maxHours.Enabled = this.checkBox_Nightwork2002_15.Checked;
            this.textBox_nightworkEU_minHours.Enabled = this.checkBox_Nightwork2002_15.Checked;

            // The night-work strings are saved whether or not the night-work checkbox is checked.
            TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.NightworkEUStart = this.textBox_nightworkEU_start.Text;
            TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.NightworkEUEnd = this.textBox_nightworkEU_end.Text;
            TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.NightworkEUMaxHours = this.textBox_nightworkEU_maxHours.Text;
            TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.NightworkEUMinHours = this.textBox_nightworkEU_minHours.Text;

            TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.NightworkContinous = this.checkBox_Nightwork_continous.Checked;

            TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.DetectForeignDriversByVehicleCountryCode = this.checkBox_detectForeignDriversByVehicleCountryCode.Checked;

            TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.DoDrivePeriodCorrection = this.checkBox_doDrivePeriodCorrection.Checked;
            TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.WorkHours = this.textBox_workHours.Text;
            // No Validating handler is attached to this box, so the daily hours are saved exactly
            // as typed.
            TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.DailyWorkHoursToCheck = this.textBox_DailyWorkHoursToCheck.Text;
            TachoPlus.Properties.MainProperties.GSetting.PaneOptionsLawWorktime.OnlyThruMidnight = this.checkBox_onlyThruMidnight.Checked;
        }
    }
}
