/*
 * Binds a settings pane to the infringement-report options in
 * MainProperties.GSetting.PaneOptionsReportLaw. LoadSettings copies each stored flag and number
 * into the check boxes and text boxes, and SaveSettings copies them back, parsing numbers with
 * TryParse. HidePaneNodes disables whole groups by role and licence, while the Load handler hides
 * groups in a DataStandard build, so a group can be both disabled and hidden. ValidateEntries lets
 * every entry pass, so numeric text is only checked at save time, where bad text leaves the stored
 * value unchanged.
 */
using DradeVik.Resources;
using DradeVik.Tplus.Credentials;
using DradeVik.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using TachoPlus.SharedControls;


namespace DradeVik.Tplus.controls.Settings.SubNodes
{
    /// <summary>
    /// Implements ISettings so a host can drive load, validate and save; the pane keeps no state of
    /// its own beyond its controls, and all values live in the shared settings object.
    /// </summary>
    public class InfringementReportSettings : PropertyPane, ISettings
    {
        #region Constructor and ISettings functions



        public InfringementReportSettings()
        {
            // Must run before LoadSettings, SaveSettings or HidePaneNodes, since all of them use
            // the control fields, which are null until this call creates them.
            InitializeComponent();
        }

        /// <summary>
        /// Only ever sets Enabled to false and never back to true, so a group disabled here stays
        /// disabled for the life of the pane even if rights change later.
        /// </summary>
        public void HidePaneNodes()
        {
            // The condition reduces to !DashboardSettings || !gefüehrteLandeingabeAbschalten, so
            // both groups stay enabled only when the user holds both roles; holding
            // DashboardSettings alone disables them.
            if ((Credential.Check(Role.DashboardSettings) && !Credential.Check(Role.gefüehrteLandeingabeAbschalten)) || !Credential.Check(Role.DashboardSettings))
            {
                this.groupBox_infriBlindout.Enabled = false;
                this.groupBox_OptionalCheck.Enabled = false;
            }

            //This option is only for Admin
            if (LicenceFlags.IsPoliceControlIxvoVia && LicenceUtils.GetOption(LicenceFeatures.DashboardOptions) == (int)DashboardOptionsLicence.VIEW
                && !Credential.Check(Role.Admin))
            {
                // Reached only when all three hold: the IsPoliceControlIxvoVia flag is set, the
                // DashboardOptions option equals VIEW, and the user lacks Admin; if any one fails,
                // the group keeps its current state.
                this.groupBox_InfriShowInReports.Enabled = false;
            }

        }

        /// <summary>
        /// Each numeric setting is shown through int.ToString, so a stored 15 appears as "15"; no
        /// control depends on another, so the order of the assignments does not matter.
        /// </summary>
        public void LoadSettings()
        {
            // These two boxes are editable only with a PoliceControl or Expert licence, but their
            // Checked state is loaded either way, so a disabled box still shows the stored value
            // and SaveSettings writes it back.
            if (LicenceFlags.IsPoliceControl || LicenceFlags.IsExpert)
            {
                this.checkBox_showInfringementClassificationSummary.Enabled = true;
                this.checkBox_showDriverNotesInInfringementReport.Enabled = true;
            }
            else
            {
                this.checkBox_showInfringementClassificationSummary.Enabled = false;
                this.checkBox_showDriverNotesInInfringementReport.Enabled = false;
            }
            this.checkBox_showInfringementClassificationSummary.Checked =
                MainProperties.GSetting.PaneOptionsReportLaw.ShowInfringementClassificationSummary;
            this.checkBox_showDriverNotesInInfringementReport.Checked =
                MainProperties.GSetting.PaneOptionsReportLaw.ShowDriverNotesInInfringementReport;

            this.checkBox_infReport_technicalOff.Checked =
                MainProperties.GSetting.PaneOptionsReportLaw.InfReportTechnicalOff;
            this.checkBox_infReport_speedOff.Checked = 
                MainProperties.GSetting.PaneOptionsReportLaw.InfReportSpeedOff;
            this.checkBox_infReport_manipulationOff.Checked = 
                MainProperties.GSetting.PaneOptionsReportLaw.InfReportManipulationOff;
            this.checkBox_infReport_trivialOff.Checked = 
                MainProperties.GSetting.PaneOptionsReportLaw.InfReportTrivialOff;
            // The tolerance minutes are loaded even when the trivial-off flag is clear; the flag
            // and the number are separate settings.
            this.textBox_infReport_trivialMinutes.Text = 
                MainProperties.GSetting.PaneOptionsReportLaw.InfReportTrivialMinutes.ToString();
            this.checkBox_infReport_daySummaryOff.Checked = 
                MainProperties.GSetting.PaneOptionsReportLaw.InfReportDaySummaryOff;
            this.checkBox_turnOffKmWarnings.Checked = 
                MainProperties.GSetting.PaneOptionsReportLaw.TurnOffKmWarnings;
            this.checkBox_addCheckDeparture.Checked = 
                MainProperties.GSetting.PaneOptionsReportLaw.AddCheckDeparture;
            this.textBox_addCheckDepatureCheckMin.Text = 
                MainProperties.GSetting.PaneOptionsReportLaw.AddCheckDepatureCheckMin.ToString();
            this.checkBox_addCheckManualEntry.Checked = 
                MainProperties.GSetting.PaneOptionsReportLaw.AddCheckManualEntry;
            this.checkBox_CheckMinManualEntryTolerance.Checked = 
                MainProperties.GSetting.PaneOptionsReportLaw.CheckMinManualEntryTolerance;
            this.textBox_CheckMinManualEntryToleranceValue.Text =
                MainProperties.GSetting.PaneOptionsReportLaw.CheckMinManualEntryToleranceValue.ToString();
            this.checkBox_CheckMaxManualEntryTolerance.Checked =
                MainProperties.GSetting.PaneOptionsReportLaw.CheckMaxManualEntryTolerance;
            this.textBox_CheckMaxManualEntryToleranceValue.Text =
                MainProperties.GSetting.PaneOptionsReportLaw.CheckMaxManualEntryToleranceValue.ToString();
            this.checkBox_addCheckPlaceEntry.Checked =
                MainProperties.GSetting.PaneOptionsReportLaw.AddCheckPlaceEntry;
            this.checkBox_CheckDriverPlaceOfEntryAgainsGps.Checked =
                MainProperties.GSetting.PaneOptionsReportLaw.CheckDriverPlaceOfEntryAgainsGps;
            this.textBox_CheckDriverPlaceOfEntryAgainsGpsTolerance.Text =
                MainProperties.GSetting.PaneOptionsReportLaw.CheckDriverPlaceOfEntryAgainsGpsTolerance.ToString();
            this.checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod.Checked =
                 MainProperties.GSetting.PaneOptionsReportLaw.CheckRemovalDriverCardBeforeEndOfWorkingPeriod;

            this.checkBox_MissingResetFerrySymbol.Checked =
               MainProperties.GSetting.PaneOptionsReportLaw.MissingResetFerrySymbol;

            this.checkBox_checkBorderCrossing.Checked =
                MainProperties.GSetting.PaneOptionsReportLaw.CheckBorderCrossing;
            this.textBox_borderCrossingToleranceTimeAfterAccumultedDrivingEvent.Text =
                MainProperties.GSetting.PaneOptionsReportLaw.BorderCrossingToleranceTimeAfterAccumultedDrivingEvent.ToString();
            this.textBox_borderCrossingBreakMinimumTime.Text =
                MainProperties.GSetting.PaneOptionsReportLaw.BorderCrossingBreakMinimumTime.ToString();
        }

        public void PaneActivated() {}

        /// <summary>
        /// Writes every control back, including those in disabled or hidden groups; as long as
        /// LoadSettings ran first, an untouched control saves the value it was loaded with.
        /// </summary>
        public void SaveSettings()
        {
            MainProperties.GSetting.PaneOptionsReportLaw.ShowInfringementClassificationSummary =
               this.checkBox_showInfringementClassificationSummary.Checked;
            MainProperties.GSetting.PaneOptionsReportLaw.ShowDriverNotesInInfringementReport =
               this.checkBox_showDriverNotesInInfringementReport.Checked;

            MainProperties.GSetting.PaneOptionsReportLaw.InfReportTechnicalOff = 
                this.checkBox_infReport_technicalOff.Checked;
            MainProperties.GSetting.PaneOptionsReportLaw.InfReportSpeedOff = 
                this.checkBox_infReport_speedOff.Checked;
            MainProperties.GSetting.PaneOptionsReportLaw.InfReportManipulationOff = 
                this.checkBox_infReport_manipulationOff.Checked;
            MainProperties.GSetting.PaneOptionsReportLaw.InfReportTrivialOff = 
                this.checkBox_infReport_trivialOff.Checked;
            // intValue is shared by all parses. TryParse resets it to 0 on failure, but each
            // assignment sits inside its if, so that 0 is never stored.
            int intValue;
            // Text that is empty, not a number or beyond Int32, such as "abc" or "3000000000",
            // fails the parse and the old setting is kept; " 20 " parses to 20 because surrounding
            // white space is allowed.
            if (Int32.TryParse(this.textBox_infReport_trivialMinutes.Text, out intValue))
                MainProperties.GSetting.PaneOptionsReportLaw.InfReportTrivialMinutes = intValue;
            MainProperties.GSetting.PaneOptionsReportLaw.InfReportDaySummaryOff =
                this.checkBox_infReport_daySummaryOff.Checked;
            MainProperties.GSetting.PaneOptionsReportLaw.TurnOffKmWarnings = 
                this.checkBox_turnOffKmWarnings.Checked;
            MainProperties.GSetting.PaneOptionsReportLaw.AddCheckDeparture = 
                this.checkBox_addCheckDeparture.Checked;
            if (Int32.TryParse(this.textBox_addCheckDepatureCheckMin.Text, out intValue))
                MainProperties.GSetting.PaneOptionsReportLaw.AddCheckDepatureCheckMin = intValue;
            MainProperties.GSetting.PaneOptionsReportLaw.AddCheckManualEntry = 
                this.checkBox_addCheckManualEntry.Checked;
            MainProperties.GSetting.PaneOptionsReportLaw.CheckMinManualEntryTolerance = 
                this.checkBox_CheckMinManualEntryTolerance.Checked;
            if (Int32.TryParse(this.textBox_CheckMinManualEntryToleranceValue.Text, out intValue))
                MainProperties.GSetting.PaneOptionsReportLaw.CheckMinManualEntryToleranceValue = intValue;
            MainProperties.GSetting.PaneOptionsReportLaw.CheckMaxManualEntryTolerance = 
                this.checkBox_CheckMaxManualEntryTolerance.Checked;
            if (Int32.TryParse(this.textBox_CheckMaxManualEntryToleranceValue.Text, out intValue))
                MainProperties.GSetting.PaneOptionsReportLaw.CheckMaxManualEntryToleranceValue = intValue;
            MainProperties.GSetting.PaneOptionsReportLaw.AddCheckPlaceEntry = 
                this.checkBox_addCheckPlaceEntry.Checked;
            MainProperties.GSetting.PaneOptionsReportLaw.CheckDriverPlaceOfEntryAgainsGps = 
                this.checkBox_CheckDriverPlaceOfEntryAgainsGps.Checked;
            if (Int32.TryParse(this.textBox_CheckDriverPlaceOfEntryAgainsGpsTolerance.Text, out intValue))
                MainProperties.GSetting.PaneOptionsReportLaw.CheckDriverPlaceOfEntryAgainsGpsTolerance = intValue;
            MainProperties.GSetting.PaneOptionsReportLaw.CheckRemovalDriverCardBeforeEndOfWorkingPeriod =
                this.checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod.Checked;

            MainProperties.GSetting.PaneOptionsReportLaw.MissingResetFerrySymbol =
                this.checkBox_MissingResetFerrySymbol.Checked;

            MainProperties.GSetting.PaneOptionsReportLaw.CheckBorderCrossing =
                this.checkBox_checkBorderCrossing.Checked;
            // The two border-crossing numbers are parsed independently, so a bad entry in one box
            // does not stop the other from being saved.
            if (Int32.TryParse(this.textBox_borderCrossingToleranceTimeAfterAccumultedDrivingEvent.Text, out intValue))
                MainProperties.GSetting.PaneOptionsReportLaw.BorderCrossingToleranceTimeAfterAccumultedDrivingEvent =
                    intValue;
            if (Int32.TryParse(this.textBox_borderCrossingBreakMinimumTime.Text, out intValue))
                MainProperties.GSetting.PaneOptionsReportLaw.BorderCrossingBreakMinimumTime =
                    intValue;
        }

        /// <summary>
        /// Always passes; bad numeric text is handled only by the parse checks in SaveSettings.
        /// </summary>
        public bool ValidateEntries()
        {
            return true;
        }

        /// <summary>
        /// Changes Visible rather than Enabled, independently of HidePaneNodes, so either one alone
        /// is enough to keep a group out of use.
        /// </summary>
        private void InfringementReportSettings_Load(object sender, EventArgs e)
        {
            // Without the DataStandard compilation flag, this handler leaves the pane unchanged.
            if (CompilationFlags.IsDataStandard)
            {
                this.groupBox_infriBlindout.Visible = false;
                // The loop does not stop at the first match, but setting Visible to false again
                // has no further effect, so any one live DataStandard licence hides the group and
                // deleted licences are ignored.
                foreach (Licence lic in LicenceCollection.AllLicences)
                {
                    if (lic.LicenceType == (int)ReportLicenceType.DataStandard && !lic.Deleted)
                    {
                        this.groupBox_OptionalCheck.Visible = false;
                    }
                }
            }
        }

        #endregion



        #region Windows Forms Designer Stuff

        private IContainer components = null;
        private GroupBox groupBox_infriBlindout;
        private GroupBox groupBox_InfriShowInReports;
        private GroupBox groupBox_OptionalCheck;
        private TableLayoutPanel tableLayoutPanel_infriBlindout;
        private CheckBox checkBox_infReport_technicalOff;
        private CheckBox checkBox_infReport_speedOff;
        private CheckBox checkBox_infReport_manipulationOff;
        private CheckBox checkBox_infReport_trivialOff;
        private CheckBox checkBox_infReport_daySummaryOff;
        private CheckBox checkBox_turnOffKmWarnings;
        /// <summary>
        /// Sits in row 4 of the blind-out table, between the trivial and day-summary boxes, and
        /// holds the tolerance label and text box in columns 1 and 2, leaving column 0 as a
        /// 40-pixel indent.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private Label label_infReport_trivialMinutes;
        /// <summary>
        /// The designer limits this box to 5 characters, so the largest trivial tolerance that can
        /// be typed is 99999; the other numeric boxes have no length limit.
        /// </summary>
        private TextBox textBox_infReport_trivialMinutes;
        private TableLayoutPanel tableLayoutPanel_InfriShowInReports;
        private CheckBox checkBox_showInfringementClassificationSummary;
        private CheckBox checkBox_showDriverNotesInInfringementReport;
        /// <summary>
        /// A 17-row, 4-column grid. Each main check box starts in column 0 and spans all columns,
        /// while its labels and text boxes sit in columns 1 and 2 on the rows below it, giving a
        /// 20-pixel indent.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel_OptionalCheck;
        private CheckBox checkBox_addCheckDeparture;
        private Label label_addCheckDepatureCheckMin;
        private TextBox textBox_addCheckDepatureCheckMin;
        private CheckBox checkBox_addCheckManualEntry;
        private Label label_addCheckManualEntry;
        private CheckBox checkBox_CheckMinManualEntryTolerance;
        private CheckBox checkBox_CheckMaxManualEntryTolerance;
        private TextBox textBox_CheckMinManualEntryToleranceValue;
        private TextBox textBox_CheckMaxManualEntryToleranceValue;
        private CheckBox checkBox_addCheckPlaceEntry;
        private CheckBox checkBox_CheckDriverPlaceOfEntryAgainsGps;
        private Label label_CheckDriverPlaceOfEntryAgainsGpsTolerance;
        private TextBox textBox_CheckDriverPlaceOfEntryAgainsGpsTolerance;
        private CheckBox checkBox_checkBorderCrossing;
        private Label label_checkBorderCrossingMaxDriveTime;
        private Label label_checkBorderCrossingMaxDriveTimeMinutes;
        private TextBox textBox_borderCrossingToleranceTimeAfterAccumultedDrivingEvent;
        private Label label_checkBorderCrossingMinBreakTime;
        private Label label_checkBorderCrossingMinBreakTimeMinutes;
        private TextBox textBox_borderCrossingBreakMinimumTime;
        private CheckBox checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod;
        private CheckBox checkBox_MissingResetFerrySymbol;

        /// <summary>
        /// Disposes the components container only on an explicit dispose, never from a finalizer,
        /// then passes control to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The group boxes are added to Controls in reverse order. Docking lays out the last-added
        /// control first, so the blind-out group ends up on top, the show group below it, and the
        /// optional-check group fills the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox_infriBlindout = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel_infriBlindout = new System.Windows.Forms.TableLayoutPanel();
            this.checkBox_infReport_technicalOff = new System.Windows.Forms.CheckBox();
            this.checkBox_infReport_speedOff = new System.Windows.Forms.CheckBox();
            this.checkBox_infReport_manipulationOff = new System.Windows.Forms.CheckBox();
            this.checkBox_infReport_trivialOff = new System.Windows.Forms.CheckBox();
            this.checkBox_infReport_daySummaryOff = new System.Windows.Forms.CheckBox();
            this.checkBox_turnOffKmWarnings = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label_infReport_trivialMinutes = new System.Windows.Forms.Label();
            this.textBox_infReport_trivialMinutes = new System.Windows.Forms.TextBox();
            this.groupBox_InfriShowInReports = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel_InfriShowInReports = new System.Windows.Forms.TableLayoutPanel();
            this.checkBox_showInfringementClassificationSummary = new System.Windows.Forms.CheckBox();
            this.checkBox_showDriverNotesInInfringementReport = new System.Windows.Forms.CheckBox();
            this.groupBox_OptionalCheck = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel_OptionalCheck = new System.Windows.Forms.TableLayoutPanel();
            this.checkBox_addCheckDeparture = new System.Windows.Forms.CheckBox();
            this.label_addCheckDepatureCheckMin = new System.Windows.Forms.Label();
            this.textBox_addCheckDepatureCheckMin = new System.Windows.Forms.TextBox();
            this.checkBox_addCheckManualEntry = new System.Windows.Forms.CheckBox();
            this.label_addCheckManualEntry = new System.Windows.Forms.Label();
            this.checkBox_CheckMinManualEntryTolerance = new System.Windows.Forms.CheckBox();
            this.checkBox_CheckMaxManualEntryTolerance = new System.Windows.Forms.CheckBox();
            this.textBox_CheckMinManualEntryToleranceValue = new System.Windows.Forms.TextBox();
            this.textBox_CheckMaxManualEntryToleranceValue = new System.Windows.Forms.TextBox();
            this.checkBox_addCheckPlaceEntry = new System.Windows.Forms.CheckBox();
            this.checkBox_CheckDriverPlaceOfEntryAgainsGps = new System.Windows.Forms.CheckBox();
            this.label_CheckDriverPlaceOfEntryAgainsGpsTolerance = new System.Windows.Forms.Label();
            this.textBox_CheckDriverPlaceOfEntryAgainsGpsTolerance = new System.Windows.Forms.TextBox();
            this.checkBox_checkBorderCrossing = new System.Windows.Forms.CheckBox();
            this.label_checkBorderCrossingMaxDriveTime = new System.Windows.Forms.Label();
            this.label_checkBorderCrossingMaxDriveTimeMinutes = new System.Windows.Forms.Label();
            this.textBox_borderCrossingToleranceTimeAfterAccumultedDrivingEvent = new System.Windows.Forms.TextBox();
            this.label_checkBorderCrossingMinBreakTime = new System.Windows.Forms.Label();
            this.label_checkBorderCrossingMinBreakTimeMinutes = new System.Windows.Forms.Label();
            this.textBox_borderCrossingBreakMinimumTime = new System.Windows.Forms.TextBox();
            this.checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod = new System.Windows.Forms.CheckBox();
            this.checkBox_MissingResetFerrySymbol = new System.Windows.Forms.CheckBox();
            this.groupBox_infriBlindout.SuspendLayout();
            this.tableLayoutPanel_infriBlindout.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox_InfriShowInReports.SuspendLayout();
            this.tableLayoutPanel_InfriShowInReports.SuspendLayout();
            this.groupBox_OptionalCheck.SuspendLayout();
            this.tableLayoutPanel_OptionalCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_infriBlindout
            // 
            this.groupBox_infriBlindout.AutoSize = true;
            this.groupBox_infriBlindout.Controls.Add(this.tableLayoutPanel_infriBlindout);
            this.groupBox_infriBlindout.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_infriBlindout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox_infriBlindout.Location = new System.Drawing.Point(3, 3);
            this.groupBox_infriBlindout.Name = "groupBox_infriBlindout";
            this.groupBox_infriBlindout.Size = new System.Drawing.Size(352, 182);
            this.groupBox_infriBlindout.TabIndex = 0;
            this.groupBox_infriBlindout.TabStop = false;
            this.groupBox_infriBlindout.Text = TextResources.GetText(5357, "In Übertretungsberichten ausblenden");
            // 
            // tableLayoutPanel_infriBlindout
            // 
            this.tableLayoutPanel_infriBlindout.AutoSize = true;
            this.tableLayoutPanel_infriBlindout.ColumnCount = 1;
            this.tableLayoutPanel_infriBlindout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_infriBlindout.Controls.Add(this.checkBox_infReport_technicalOff, 0, 0);
            this.tableLayoutPanel_infriBlindout.Controls.Add(this.checkBox_infReport_speedOff, 0, 1);
            this.tableLayoutPanel_infriBlindout.Controls.Add(this.checkBox_infReport_manipulationOff, 0, 2);
            this.tableLayoutPanel_infriBlindout.Controls.Add(this.checkBox_infReport_trivialOff, 0, 3);
            this.tableLayoutPanel_infriBlindout.Controls.Add(this.checkBox_infReport_daySummaryOff, 0, 5);
            this.tableLayoutPanel_infriBlindout.Controls.Add(this.checkBox_turnOffKmWarnings, 0, 6);
            this.tableLayoutPanel_infriBlindout.Controls.Add(this.tableLayoutPanel1, 0, 4);
            this.tableLayoutPanel_infriBlindout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_infriBlindout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tableLayoutPanel_infriBlindout.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel_infriBlindout.Name = "tableLayoutPanel_infriBlindout";
            this.tableLayoutPanel_infriBlindout.RowCount = 8;
            this.tableLayoutPanel_infriBlindout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_infriBlindout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_infriBlindout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_infriBlindout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_infriBlindout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_infriBlindout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_infriBlindout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_infriBlindout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_infriBlindout.Size = new System.Drawing.Size(346, 163);
            this.tableLayoutPanel_infriBlindout.TabIndex = 0;
            // 
            // checkBox_infReport_technicalOff
            // 
            this.checkBox_infReport_technicalOff.AutoSize = true;
            this.checkBox_infReport_technicalOff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_infReport_technicalOff.Location = new System.Drawing.Point(3, 3);
            this.checkBox_infReport_technicalOff.Name = "checkBox_infReport_technicalOff";
            this.checkBox_infReport_technicalOff.Size = new System.Drawing.Size(340, 17);
            this.checkBox_infReport_technicalOff.TabIndex = 0;
            this.checkBox_infReport_technicalOff.Text = TextResources.GetText(5360, "Technische Meldungen");
            this.checkBox_infReport_technicalOff.UseVisualStyleBackColor = true;
            // 
            // checkBox_infReport_speedOff
            // 
            this.checkBox_infReport_speedOff.AutoSize = true;
            this.checkBox_infReport_speedOff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_infReport_speedOff.Location = new System.Drawing.Point(3, 26);
            this.checkBox_infReport_speedOff.Name = "checkBox_infReport_speedOff";
            this.checkBox_infReport_speedOff.Size = new System.Drawing.Size(340, 17);
            this.checkBox_infReport_speedOff.TabIndex = 1;
            this.checkBox_infReport_speedOff.Text = TextResources.GetText(3676, "Geschwindigkeitsüberschreitungen");
            this.checkBox_infReport_speedOff.UseVisualStyleBackColor = true;
            // 
            // checkBox_infReport_manipulationOff
            // 
            this.checkBox_infReport_manipulationOff.AutoSize = true;
            this.checkBox_infReport_manipulationOff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_infReport_manipulationOff.Location = new System.Drawing.Point(3, 49);
            this.checkBox_infReport_manipulationOff.Name = "checkBox_infReport_manipulationOff";
            this.checkBox_infReport_manipulationOff.Size = new System.Drawing.Size(340, 17);
            this.checkBox_infReport_manipulationOff.TabIndex = 2;
            this.checkBox_infReport_manipulationOff.Text = TextResources.GetText(5359, "Meldungen Manipulation Datensicherheit");
            this.checkBox_infReport_manipulationOff.UseVisualStyleBackColor = true;
            // 
            // checkBox_infReport_trivialOff
            // 
            this.checkBox_infReport_trivialOff.AutoSize = true;
            this.checkBox_infReport_trivialOff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_infReport_trivialOff.Location = new System.Drawing.Point(3, 72);
            this.checkBox_infReport_trivialOff.Name = "checkBox_infReport_trivialOff";
            this.checkBox_infReport_trivialOff.Size = new System.Drawing.Size(340, 17);
            this.checkBox_infReport_trivialOff.TabIndex = 3;
            this.checkBox_infReport_trivialOff.Text = TextResources.GetText(5361, "Geringfügige Übertetungen");
            this.checkBox_infReport_trivialOff.UseVisualStyleBackColor = true;
            // 
            // checkBox_infReport_daySummaryOff
            // 
            this.checkBox_infReport_daySummaryOff.AutoSize = true;
            this.checkBox_infReport_daySummaryOff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_infReport_daySummaryOff.Location = new System.Drawing.Point(3, 120);
            this.checkBox_infReport_daySummaryOff.Name = "checkBox_infReport_daySummaryOff";
            this.checkBox_infReport_daySummaryOff.Size = new System.Drawing.Size(340, 17);
            this.checkBox_infReport_daySummaryOff.TabIndex = 4;
            this.checkBox_infReport_daySummaryOff.Text = TextResources.GetText(7964, "Tageszusammenfassung in Übertretungs-Grafik ausblenden");
            this.checkBox_infReport_daySummaryOff.UseVisualStyleBackColor = true;
            // 
            // checkBox_turnOffKmWarnings
            // 
            this.checkBox_turnOffKmWarnings.AutoSize = true;
            this.checkBox_turnOffKmWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_turnOffKmWarnings.Location = new System.Drawing.Point(3, 143);
            this.checkBox_turnOffKmWarnings.Name = "checkBox_turnOffKmWarnings";
            this.checkBox_turnOffKmWarnings.Size = new System.Drawing.Size(340, 17);
            this.checkBox_turnOffKmWarnings.TabIndex = 5;
            this.checkBox_turnOffKmWarnings.Text = TextResources.GetText(7055, "Kilometerwarnungen nicht anzeigen");
            this.checkBox_turnOffKmWarnings.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label_infReport_trivialMinutes, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBox_infReport_trivialMinutes, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 92);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(346, 25);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // label_infReport_trivialMinutes
            // 
            this.label_infReport_trivialMinutes.AutoSize = true;
            this.label_infReport_trivialMinutes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_infReport_trivialMinutes.Location = new System.Drawing.Point(43, 3);
            this.label_infReport_trivialMinutes.Margin = new System.Windows.Forms.Padding(3);
            this.label_infReport_trivialMinutes.Name = "label_infReport_trivialMinutes";
            this.label_infReport_trivialMinutes.Size = new System.Drawing.Size(94, 19);
            this.label_infReport_trivialMinutes.TabIndex = 0;
            this.label_infReport_trivialMinutes.Text = TextResources.GetText(5358, "Toleranz Minuten");
            this.label_infReport_trivialMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_infReport_trivialMinutes
            // 
            this.textBox_infReport_trivialMinutes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_infReport_trivialMinutes.Location = new System.Drawing.Point(143, 3);
            this.textBox_infReport_trivialMinutes.MaxLength = 5;
            this.textBox_infReport_trivialMinutes.Name = "textBox_infReport_trivialMinutes";
            this.textBox_infReport_trivialMinutes.Size = new System.Drawing.Size(54, 20);
            this.textBox_infReport_trivialMinutes.TabIndex = 1;
            this.textBox_infReport_trivialMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox_InfriShowInReports
            // 
            this.groupBox_InfriShowInReports.AutoSize = true;
            this.groupBox_InfriShowInReports.Controls.Add(this.tableLayoutPanel_InfriShowInReports);
            this.groupBox_InfriShowInReports.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_InfriShowInReports.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox_InfriShowInReports.Location = new System.Drawing.Point(3, 185);
            this.groupBox_InfriShowInReports.Name = "groupBox_InfriShowInReports";
            this.groupBox_InfriShowInReports.Size = new System.Drawing.Size(352, 65);
            this.groupBox_InfriShowInReports.TabIndex = 1;
            this.groupBox_InfriShowInReports.TabStop = false;
            this.groupBox_InfriShowInReports.Text = TextResources.GetText(6957, "In Übertretungsberichten anzeigen");
            // 
            // tableLayoutPanel_InfriShowInReports
            // 
            this.tableLayoutPanel_InfriShowInReports.AutoSize = true;
            this.tableLayoutPanel_InfriShowInReports.ColumnCount = 1;
            this.tableLayoutPanel_InfriShowInReports.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_InfriShowInReports.Controls.Add(this.checkBox_showInfringementClassificationSummary, 0, 0);
            this.tableLayoutPanel_InfriShowInReports.Controls.Add(this.checkBox_showDriverNotesInInfringementReport, 0, 1);
            this.tableLayoutPanel_InfriShowInReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_InfriShowInReports.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tableLayoutPanel_InfriShowInReports.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel_InfriShowInReports.Name = "tableLayoutPanel_InfriShowInReports";
            this.tableLayoutPanel_InfriShowInReports.RowCount = 3;
            this.tableLayoutPanel_InfriShowInReports.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_InfriShowInReports.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_InfriShowInReports.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_InfriShowInReports.Size = new System.Drawing.Size(346, 46);
            this.tableLayoutPanel_InfriShowInReports.TabIndex = 0;
            // 
            // checkBox_showInfringementClassificationSummary
            // 
            this.checkBox_showInfringementClassificationSummary.AutoSize = true;
            this.checkBox_showInfringementClassificationSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showInfringementClassificationSummary.Location = new System.Drawing.Point(3, 3);
            this.checkBox_showInfringementClassificationSummary.Name = "checkBox_showInfringementClassificationSummary";
            this.checkBox_showInfringementClassificationSummary.Size = new System.Drawing.Size(340, 17);
            this.checkBox_showInfringementClassificationSummary.TabIndex = 0;
            this.checkBox_showInfringementClassificationSummary.Text = TextResources.GetText(6958, "Zusammenfassung Übertretungsklassierung");
            this.checkBox_showInfringementClassificationSummary.UseVisualStyleBackColor = true;
            // 
            // checkBox_showDriverNotesInInfringementReport
            // 
            this.checkBox_showDriverNotesInInfringementReport.AutoSize = true;
            this.checkBox_showDriverNotesInInfringementReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showDriverNotesInInfringementReport.Location = new System.Drawing.Point(3, 26);
            this.checkBox_showDriverNotesInInfringementReport.Name = "checkBox_showDriverNotesInInfringementReport";
            this.checkBox_showDriverNotesInInfringementReport.Size = new System.Drawing.Size(340, 17);
            this.checkBox_showDriverNotesInInfringementReport.TabIndex = 1;
            this.checkBox_showDriverNotesInInfringementReport.Text = TextResources.GetText(7904, "Notizen vom Typ 'Anmerkungen'");
            this.checkBox_showDriverNotesInInfringementReport.UseVisualStyleBackColor = true;
            // 
            // groupBox_OptionalCheck
            // 
            this.groupBox_OptionalCheck.AutoSize = true;
            this.groupBox_OptionalCheck.Controls.Add(this.tableLayoutPanel_OptionalCheck);
            this.groupBox_OptionalCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_OptionalCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox_OptionalCheck.Location = new System.Drawing.Point(3, 250);
            this.groupBox_OptionalCheck.Name = "groupBox_OptionalCheck";
            this.groupBox_OptionalCheck.Size = new System.Drawing.Size(352, 407);
            this.groupBox_OptionalCheck.TabIndex = 2;
            this.groupBox_OptionalCheck.TabStop = false;
            this.groupBox_OptionalCheck.Text = TextResources.GetText(5526, "Zusätzliche Prüfungen");
            // 
            // tableLayoutPanel_OptionalCheck
            // 
            this.tableLayoutPanel_OptionalCheck.AutoSize = true;
            this.tableLayoutPanel_OptionalCheck.ColumnCount = 4;
            this.tableLayoutPanel_OptionalCheck.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_OptionalCheck.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tableLayoutPanel_OptionalCheck.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel_OptionalCheck.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.checkBox_addCheckDeparture, 0, 0);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.label_addCheckDepatureCheckMin, 1, 1);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.textBox_addCheckDepatureCheckMin, 2, 1);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.checkBox_addCheckManualEntry, 0, 2);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.label_addCheckManualEntry, 1, 3);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.checkBox_CheckMinManualEntryTolerance, 1, 4);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.checkBox_CheckMaxManualEntryTolerance, 1, 5);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.textBox_CheckMinManualEntryToleranceValue, 2, 4);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.textBox_CheckMaxManualEntryToleranceValue, 2, 5);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.checkBox_addCheckPlaceEntry, 0, 6);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.checkBox_CheckDriverPlaceOfEntryAgainsGps, 0, 7);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.label_CheckDriverPlaceOfEntryAgainsGpsTolerance, 1, 8);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.textBox_CheckDriverPlaceOfEntryAgainsGpsTolerance, 2, 8);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.checkBox_checkBorderCrossing, 0, 9);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.label_checkBorderCrossingMaxDriveTime, 1, 10);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.label_checkBorderCrossingMaxDriveTimeMinutes, 1, 11);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.textBox_borderCrossingToleranceTimeAfterAccumultedDrivingEvent, 2, 11);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.label_checkBorderCrossingMinBreakTime, 1, 12);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.label_checkBorderCrossingMinBreakTimeMinutes, 1, 13);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.textBox_borderCrossingBreakMinimumTime, 2, 13);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod, 0, 14);
            this.tableLayoutPanel_OptionalCheck.Controls.Add(this.checkBox_MissingResetFerrySymbol, 0, 15);
            this.tableLayoutPanel_OptionalCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_OptionalCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.tableLayoutPanel_OptionalCheck.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel_OptionalCheck.Name = "tableLayoutPanel_OptionalCheck";
            this.tableLayoutPanel_OptionalCheck.RowCount = 17;
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_OptionalCheck.Size = new System.Drawing.Size(346, 388);
            this.tableLayoutPanel_OptionalCheck.TabIndex = 0;
            // 
            // checkBox_addCheckDeparture
            // 
            this.checkBox_addCheckDeparture.AutoSize = true;
            this.tableLayoutPanel_OptionalCheck.SetColumnSpan(this.checkBox_addCheckDeparture, 4);
            this.checkBox_addCheckDeparture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_addCheckDeparture.Location = new System.Drawing.Point(3, 3);
            this.checkBox_addCheckDeparture.Name = "checkBox_addCheckDeparture";
            this.checkBox_addCheckDeparture.Size = new System.Drawing.Size(340, 17);
            this.checkBox_addCheckDeparture.TabIndex = 0;
            this.checkBox_addCheckDeparture.Text = TextResources.GetText(6010, "Abfahrtskontrolle (Arbeitszeit)");
            this.checkBox_addCheckDeparture.UseVisualStyleBackColor = true;
            // 
            // label_addCheckDepatureCheckMin
            // 
            this.label_addCheckDepatureCheckMin.AutoSize = true;
            this.label_addCheckDepatureCheckMin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_addCheckDepatureCheckMin.Location = new System.Drawing.Point(23, 26);
            this.label_addCheckDepatureCheckMin.Margin = new System.Windows.Forms.Padding(3);
            this.label_addCheckDepatureCheckMin.Name = "label_addCheckDepatureCheckMin";
            this.label_addCheckDepatureCheckMin.Size = new System.Drawing.Size(154, 20);
            this.label_addCheckDepatureCheckMin.TabIndex = 1;
            this.label_addCheckDepatureCheckMin.Text = TextResources.GetText(5527, "Minimale Kontrollzeit Minuten:");
            this.label_addCheckDepatureCheckMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_addCheckDepatureCheckMin
            // 
            this.textBox_addCheckDepatureCheckMin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_addCheckDepatureCheckMin.Location = new System.Drawing.Point(183, 26);
            this.textBox_addCheckDepatureCheckMin.Name = "textBox_addCheckDepatureCheckMin";
            this.textBox_addCheckDepatureCheckMin.Size = new System.Drawing.Size(54, 20);
            this.textBox_addCheckDepatureCheckMin.TabIndex = 2;
            this.textBox_addCheckDepatureCheckMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // checkBox_addCheckManualEntry
            // 
            this.checkBox_addCheckManualEntry.AutoSize = true;
            this.tableLayoutPanel_OptionalCheck.SetColumnSpan(this.checkBox_addCheckManualEntry, 4);
            this.checkBox_addCheckManualEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_addCheckManualEntry.Location = new System.Drawing.Point(3, 52);
            this.checkBox_addCheckManualEntry.Name = "checkBox_addCheckManualEntry";
            this.checkBox_addCheckManualEntry.Size = new System.Drawing.Size(340, 17);
            this.checkBox_addCheckManualEntry.TabIndex = 3;
            this.checkBox_addCheckManualEntry.Text = TextResources.GetText(5529, "Nachträge am Tachographen");
            this.checkBox_addCheckManualEntry.UseVisualStyleBackColor = true;
            // 
            // label_addCheckManualEntry
            // 
            this.label_addCheckManualEntry.AutoSize = true;
            this.label_addCheckManualEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_addCheckManualEntry.Location = new System.Drawing.Point(23, 75);
            this.label_addCheckManualEntry.Margin = new System.Windows.Forms.Padding(3);
            this.label_addCheckManualEntry.Name = "label_addCheckManualEntry";
            this.label_addCheckManualEntry.Size = new System.Drawing.Size(154, 13);
            this.label_addCheckManualEntry.TabIndex = 4;
            this.label_addCheckManualEntry.Text = TextResources.GetText(6650, "Kontrollzeit Minuten:");
            this.label_addCheckManualEntry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_CheckMinManualEntryTolerance
            // 
            this.checkBox_CheckMinManualEntryTolerance.AutoSize = true;
            this.checkBox_CheckMinManualEntryTolerance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_CheckMinManualEntryTolerance.Location = new System.Drawing.Point(23, 94);
            this.checkBox_CheckMinManualEntryTolerance.Name = "checkBox_CheckMinManualEntryTolerance";
            this.checkBox_CheckMinManualEntryTolerance.Size = new System.Drawing.Size(154, 20);
            this.checkBox_CheckMinManualEntryTolerance.TabIndex = 5;
            this.checkBox_CheckMinManualEntryTolerance.Text = TextResources.GetText(4890, "Minimal");
            this.checkBox_CheckMinManualEntryTolerance.UseVisualStyleBackColor = true;
            // 
            // checkBox_CheckMaxManualEntryTolerance
            // 
            this.checkBox_CheckMaxManualEntryTolerance.AutoSize = true;
            this.checkBox_CheckMaxManualEntryTolerance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_CheckMaxManualEntryTolerance.Location = new System.Drawing.Point(23, 120);
            this.checkBox_CheckMaxManualEntryTolerance.Name = "checkBox_CheckMaxManualEntryTolerance";
            this.checkBox_CheckMaxManualEntryTolerance.Size = new System.Drawing.Size(154, 20);
            this.checkBox_CheckMaxManualEntryTolerance.TabIndex = 6;
            this.checkBox_CheckMaxManualEntryTolerance.Text = TextResources.GetText(4891, "Maximal");
            this.checkBox_CheckMaxManualEntryTolerance.UseVisualStyleBackColor = true;
            // 
            // textBox_CheckMinManualEntryToleranceValue
            // 
            this.textBox_CheckMinManualEntryToleranceValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_CheckMinManualEntryToleranceValue.Location = new System.Drawing.Point(183, 94);
            this.textBox_CheckMinManualEntryToleranceValue.Name = "textBox_CheckMinManualEntryToleranceValue";
            this.textBox_CheckMinManualEntryToleranceValue.Size = new System.Drawing.Size(54, 20);
            this.textBox_CheckMinManualEntryToleranceValue.TabIndex = 7;
            this.textBox_CheckMinManualEntryToleranceValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBox_CheckMaxManualEntryToleranceValue
            // 
            this.textBox_CheckMaxManualEntryToleranceValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_CheckMaxManualEntryToleranceValue.Location = new System.Drawing.Point(183, 120);
            this.textBox_CheckMaxManualEntryToleranceValue.Name = "textBox_CheckMaxManualEntryToleranceValue";
            this.textBox_CheckMaxManualEntryToleranceValue.Size = new System.Drawing.Size(54, 20);
            this.textBox_CheckMaxManualEntryToleranceValue.TabIndex = 8;
            this.textBox_CheckMaxManualEntryToleranceValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // checkBox_addCheckPlaceEntry
            // 
            this.checkBox_addCheckPlaceEntry.AutoSize = true;
            this.tableLayoutPanel_OptionalCheck.SetColumnSpan(this.checkBox_addCheckPlaceEntry, 4);
            this.checkBox_addCheckPlaceEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_addCheckPlaceEntry.Location = new System.Drawing.Point(3, 146);
            this.checkBox_addCheckPlaceEntry.Name = "checkBox_addCheckPlaceEntry";
            this.checkBox_addCheckPlaceEntry.Size = new System.Drawing.Size(340, 17);
            this.checkBox_addCheckPlaceEntry.TabIndex = 9;
            this.checkBox_addCheckPlaceEntry.Text = TextResources.GetText(8581, "Landeingaben bei Arbeitsbeginn / -ende");
            this.checkBox_addCheckPlaceEntry.UseVisualStyleBackColor = true;
            // 
            // checkBox_CheckDriverPlaceOfEntryAgainsGps
            // 
            this.checkBox_CheckDriverPlaceOfEntryAgainsGps.AutoSize = true;
            this.tableLayoutPanel_OptionalCheck.SetColumnSpan(this.checkBox_CheckDriverPlaceOfEntryAgainsGps, 4);
            this.checkBox_CheckDriverPlaceOfEntryAgainsGps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_CheckDriverPlaceOfEntryAgainsGps.Location = new System.Drawing.Point(3, 169);
            this.checkBox_CheckDriverPlaceOfEntryAgainsGps.Name = "checkBox_CheckDriverPlaceOfEntryAgainsGps";
            this.checkBox_CheckDriverPlaceOfEntryAgainsGps.Size = new System.Drawing.Size(340, 17);
            this.checkBox_CheckDriverPlaceOfEntryAgainsGps.TabIndex = 10;
            this.checkBox_CheckDriverPlaceOfEntryAgainsGps.Text = TextResources.GetText(8554, "Landeingabe mit GNSS prüfen");
            this.checkBox_CheckDriverPlaceOfEntryAgainsGps.UseVisualStyleBackColor = true;
            // 
            // label_CheckDriverPlaceOfEntryAgainsGpsTolerance
            // 
            this.label_CheckDriverPlaceOfEntryAgainsGpsTolerance.AutoSize = true;
            this.label_CheckDriverPlaceOfEntryAgainsGpsTolerance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_CheckDriverPlaceOfEntryAgainsGpsTolerance.Location = new System.Drawing.Point(23, 192);
            this.label_CheckDriverPlaceOfEntryAgainsGpsTolerance.Margin = new System.Windows.Forms.Padding(3);
            this.label_CheckDriverPlaceOfEntryAgainsGpsTolerance.Name = "label_CheckDriverPlaceOfEntryAgainsGpsTolerance";
            this.label_CheckDriverPlaceOfEntryAgainsGpsTolerance.Size = new System.Drawing.Size(154, 20);
            this.label_CheckDriverPlaceOfEntryAgainsGpsTolerance.TabIndex = 11;
            this.label_CheckDriverPlaceOfEntryAgainsGpsTolerance.Text = TextResources.GetText(8553, "Toleranz Meter");
            this.label_CheckDriverPlaceOfEntryAgainsGpsTolerance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox_CheckDriverPlaceOfEntryAgainsGpsTolerance
            // 
            this.textBox_CheckDriverPlaceOfEntryAgainsGpsTolerance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_CheckDriverPlaceOfEntryAgainsGpsTolerance.Location = new System.Drawing.Point(183, 192);
            this.textBox_CheckDriverPlaceOfEntryAgainsGpsTolerance.Name = "textBox_CheckDriverPlaceOfEntryAgainsGpsTolerance";
            this.textBox_CheckDriverPlaceOfEntryAgainsGpsTolerance.Size = new System.Drawing.Size(54, 20);
            this.textBox_CheckDriverPlaceOfEntryAgainsGpsTolerance.TabIndex = 12;
            this.textBox_CheckDriverPlaceOfEntryAgainsGpsTolerance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // checkBox_checkBorderCrossing
            // 
            this.checkBox_checkBorderCrossing.AutoSize = true;
            this.tableLayoutPanel_OptionalCheck.SetColumnSpan(this.checkBox_checkBorderCrossing, 4);
            this.checkBox_checkBorderCrossing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_checkBorderCrossing.Location = new System.Drawing.Point(3, 218);
            this.checkBox_checkBorderCrossing.Name = "checkBox_checkBorderCrossing";
            this.checkBox_checkBorderCrossing.Size = new System.Drawing.Size(340, 17);
            this.checkBox_checkBorderCrossing.TabIndex = 13;
            this.checkBox_checkBorderCrossing.Text = TextResources.GetText(8625, "Landeingabe nach Grenzübertritt prüfen");
            this.checkBox_checkBorderCrossing.UseVisualStyleBackColor = true;
            // 
            // label_checkBorderCrossingMaxDriveTime
            // 
            this.label_checkBorderCrossingMaxDriveTime.AutoSize = true;
            this.tableLayoutPanel_OptionalCheck.SetColumnSpan(this.label_checkBorderCrossingMaxDriveTime, 3);
            this.label_checkBorderCrossingMaxDriveTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_checkBorderCrossingMaxDriveTime.Location = new System.Drawing.Point(23, 241);
            this.label_checkBorderCrossingMaxDriveTime.Margin = new System.Windows.Forms.Padding(3);
            this.label_checkBorderCrossingMaxDriveTime.Name = "label_checkBorderCrossingMaxDriveTime";
            this.label_checkBorderCrossingMaxDriveTime.Size = new System.Drawing.Size(320, 13);
            this.label_checkBorderCrossingMaxDriveTime.TabIndex = 14;
            this.label_checkBorderCrossingMaxDriveTime.Text = TextResources.GetText(8704, "Max. Dauer Lenkzeit in einem neuen Land bis zur Landeingabe");
            this.label_checkBorderCrossingMaxDriveTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_checkBorderCrossingMaxDriveTimeMinutes
            // 
            this.label_checkBorderCrossingMaxDriveTimeMinutes.AutoSize = true;
            this.label_checkBorderCrossingMaxDriveTimeMinutes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_checkBorderCrossingMaxDriveTimeMinutes.Location = new System.Drawing.Point(23, 260);
            this.label_checkBorderCrossingMaxDriveTimeMinutes.Margin = new System.Windows.Forms.Padding(3);
            this.label_checkBorderCrossingMaxDriveTimeMinutes.Name = "label_checkBorderCrossingMaxDriveTimeMinutes";
            this.label_checkBorderCrossingMaxDriveTimeMinutes.Size = new System.Drawing.Size(154, 20);
            this.label_checkBorderCrossingMaxDriveTimeMinutes.TabIndex = 15;
            this.label_checkBorderCrossingMaxDriveTimeMinutes.Text = TextResources.GetText(8624, "Minuten:");
            this.label_checkBorderCrossingMaxDriveTimeMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox_borderCrossingToleranceTimeAfterAccumultedDrivingEvent
            // 
            this.textBox_borderCrossingToleranceTimeAfterAccumultedDrivingEvent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_borderCrossingToleranceTimeAfterAccumultedDrivingEvent.Location = new System.Drawing.Point(183, 260);
            this.textBox_borderCrossingToleranceTimeAfterAccumultedDrivingEvent.Name = "textBox_borderCrossingToleranceTimeAfterAccumultedDrivingEvent";
            this.textBox_borderCrossingToleranceTimeAfterAccumultedDrivingEvent.Size = new System.Drawing.Size(54, 20);
            this.textBox_borderCrossingToleranceTimeAfterAccumultedDrivingEvent.TabIndex = 16;
            this.textBox_borderCrossingToleranceTimeAfterAccumultedDrivingEvent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label_checkBorderCrossingMinBreakTime
            // 
            this.label_checkBorderCrossingMinBreakTime.AutoSize = true;
            this.tableLayoutPanel_OptionalCheck.SetColumnSpan(this.label_checkBorderCrossingMinBreakTime, 3);
            this.label_checkBorderCrossingMinBreakTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_checkBorderCrossingMinBreakTime.Location = new System.Drawing.Point(23, 286);
            this.label_checkBorderCrossingMinBreakTime.Margin = new System.Windows.Forms.Padding(3);
            this.label_checkBorderCrossingMinBreakTime.Name = "label_checkBorderCrossingMinBreakTime";
            this.label_checkBorderCrossingMinBreakTime.Size = new System.Drawing.Size(320, 13);
            this.label_checkBorderCrossingMinBreakTime.TabIndex = 17;
            this.label_checkBorderCrossingMinBreakTime.Text = TextResources.GetText(8627, "Minimale Lenkunterbrechung um Landeingabe durchzuführen");
            this.label_checkBorderCrossingMinBreakTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_checkBorderCrossingMinBreakTimeMinutes
            // 
            this.label_checkBorderCrossingMinBreakTimeMinutes.AutoSize = true;
            this.label_checkBorderCrossingMinBreakTimeMinutes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_checkBorderCrossingMinBreakTimeMinutes.Location = new System.Drawing.Point(23, 305);
            this.label_checkBorderCrossingMinBreakTimeMinutes.Margin = new System.Windows.Forms.Padding(3);
            this.label_checkBorderCrossingMinBreakTimeMinutes.Name = "label_checkBorderCrossingMinBreakTimeMinutes";
            this.label_checkBorderCrossingMinBreakTimeMinutes.Size = new System.Drawing.Size(154, 20);
            this.label_checkBorderCrossingMinBreakTimeMinutes.TabIndex = 18;
            this.label_checkBorderCrossingMinBreakTimeMinutes.Text = TextResources.GetText(8624, "Minuten:");
            this.label_checkBorderCrossingMinBreakTimeMinutes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox_borderCrossingBreakMinimumTime
            // 
            this.textBox_borderCrossingBreakMinimumTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_borderCrossingBreakMinimumTime.Location = new System.Drawing.Point(183, 305);
            this.textBox_borderCrossingBreakMinimumTime.Name = "textBox_borderCrossingBreakMinimumTime";
            this.textBox_borderCrossingBreakMinimumTime.Size = new System.Drawing.Size(54, 20);
            this.textBox_borderCrossingBreakMinimumTime.TabIndex = 19;
            this.textBox_borderCrossingBreakMinimumTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod
            // 
            this.checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod.AutoSize = true;
            this.tableLayoutPanel_OptionalCheck.SetColumnSpan(this.checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod, 4);
            this.checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod.Location = new System.Drawing.Point(3, 331);
            this.checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod.Name = "checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod";
            this.checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod.Size = new System.Drawing.Size(340, 17);
            this.checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod.TabIndex = 20;
            this.checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod.Text = TextResources.GetText(8227, "Entnahme Fahrerkarte vor Ende der täglichen Arbeitszeit");
            this.checkBox_checkRemovalDriverCardBeforeEndOfWorkingPeriod.UseVisualStyleBackColor = true;
            // 
            // checkBox_MissingResetFerrySymbol
            // 
            this.tableLayoutPanel_OptionalCheck.SetColumnSpan(this.checkBox_MissingResetFerrySymbol, 4);
            this.checkBox_MissingResetFerrySymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_MissingResetFerrySymbol.Location = new System.Drawing.Point(3, 354);
            this.checkBox_MissingResetFerrySymbol.Name = "checkBox_MissingResetFerrySymbol";
            this.checkBox_MissingResetFerrySymbol.Size = new System.Drawing.Size(340, 34);
            this.checkBox_MissingResetFerrySymbol.TabIndex = 21;
            this.checkBox_MissingResetFerrySymbol.Text = TextResources.GetText(8583, "Fehlende oder zu späte Rücksetzung des Fahre/Zug Symbols (nur ab GEN2)");
            this.checkBox_MissingResetFerrySymbol.UseVisualStyleBackColor = true;
            // 
            // InfringementReportSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_OptionalCheck);
            this.Controls.Add(this.groupBox_InfriShowInReports);
            this.Controls.Add(this.groupBox_infriBlindout);
            this.MinimumSize = new System.Drawing.Size(365, 0);
            this.Name = "InfringementReportSettings";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.Size = new System.Drawing.Size(365, 660);
            this.Load += new System.EventHandler(this.InfringementReportSettings_Load);
            this.groupBox_infriBlindout.ResumeLayout(false);
            this.groupBox_infriBlindout.PerformLayout();
            this.tableLayoutPanel_infriBlindout.ResumeLayout(false);
            this.tableLayoutPanel_infriBlindout.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox_InfriShowInReports.ResumeLayout(false);
            this.groupBox_InfriShowInReports.PerformLayout();
            this.tableLayoutPanel_InfriShowInReports.ResumeLayout(false);
            this.tableLayoutPanel_InfriShowInReports.PerformLayout();
            this.groupBox_OptionalCheck.ResumeLayout(false);
            this.groupBox_OptionalCheck.PerformLayout();
            this.tableLayoutPanel_OptionalCheck.ResumeLayout(false);
            this.tableLayoutPanel_OptionalCheck.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
