/*
 * Lets the user pick, for one report view, which elements that view shows. Every stored value is
 * read and written under SubElementId, the integer value of ViewModeSubSetting, in the shared
 * PaneDriverOverview settings. The constructor enables or disables controls by build and licence
 * flags. The Load event rejects None and calls InitializeViewMode, which shows only the rows that
 * belong to the view. LoadSettings fills the title and the check states from storage, and
 * SaveSettings writes them back under the same key. ViewModeSubSetting must therefore be set
 * before the control loads and before either of those calls.
 */
using System;
using System.Windows.Forms;
using DradeVik.Resources;
using TachoPlus.Properties;

namespace DradeVik.Tplus.controls.Settings.SubNodes
{
    public partial class ViewModeSettings : DradeVik.Windows.Forms.PropertyPane, ISettings
    {
        #region Properties

        #region Public Properties

        /// <summary>
        /// Chooses both which rows are visible and which stored entries are read and written; None
        /// makes the Load handler throw outside the designer.
        /// </summary>
        public ViewModeSubSetting ViewModeSubSetting
        {
            get;
            set;
        }

        #endregion Public Properties

        #region Private Properties

        /// <summary>
        /// The enum is cast directly to the storage key, so each view keeps its own entries, and
        /// renumbering the enum would point every view at different entries.
        /// </summary>
        private int SubElementId { get { return (int)ViewModeSubSetting; } }

        #endregion Private Properties

        #endregion Properties

        #region Constructors

        public ViewModeSettings()
        {
            InitializeComponent();

            // In a personal build the vehicle detail box becomes read-only unless both IsFleet and
            // IsObrebex are set. LoadSettings still sets its Checked state and SaveSettings
            // writes it back, so the stored value passes through unchanged.
            if (CompilationFlags.IsPersonal)
            {
                if (!CompilationFlags.IsFleet || !CompilationFlags.IsObrebex)
                {
                    checkBox_showVehicleDetail.Enabled = false;
                }
            }
            // Without the IsMiLoG licence the wage floor box is cleared and locked. LoadSettings
            // assigns Checked again from storage, so the cleared state here lasts only until that
            // call.
            if (TachoPlus.Licensing.LicenceFlags.IsMiLoG)
            {
                checkBox_show_wagefloor.Enabled = true;
            }
            else
            {
                checkBox_show_wagefloor.Checked = false;
                checkBox_show_wagefloor.Enabled = false;
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Part of ISettings; the method body is empty.
        /// </summary>
        public void HidePaneNodes()
        {
        }

        /// <summary>
        /// Sets the title to the localized name of the view. Reports has no case here, so the title
        /// text box keeps whatever it already held.
        /// </summary>
        public void LoadSettings()
        {
            switch (ViewModeSubSetting)
            {
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.DayViewDriver:
                    textBox_title.Text = TextResources.GetText(7047, "Tagesgrafik Fahrer");
                    break;
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.WeekViewDriver:
                    textBox_title.Text = TextResources.GetText(1553, "Wochenübersicht Fahrer");
                    break;
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.Reserve:
                    textBox_title.Text = TextResources.GetText(1940, "Reserve");
                    break;
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.Correction:
                    textBox_title.Text = TextResources.GetText(611, "Korrekturprotokoll");
                    break;
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.DayViewVehicle:
                    textBox_title.Text = TextResources.GetText(7048, "Tagesgrafik Fahrzeug");
                    break;
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.WeekViewVehicle:
                    textBox_title.Text = TextResources.GetText(2413, "Wochenübersicht Fahrzeug");
                    break;
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.Infringements:
                    textBox_title.Text = TextResources.GetText(1512, "Übertretungen");
                    break;
            }

            // Each getter is keyed by SubElementId, so these calls serve every view. The trailing
            // boolean is true for most elements and false for vehicle collection, and the weekly
            // rest, shift work and wage floor getters take none.
            checkBox_showTitle.Checked = MainProperties.GSetting.PaneDriverOverview.GetShowTitle(SubElementId, true);
            checkBox_showCaseId.Checked = MainProperties.GSetting.PaneDriverOverview.GetShowCaseId(SubElementId, true);
            checkBox_showNameAndCardId.Checked = MainProperties.GSetting.PaneDriverOverview.GetShowNameAndCardId(SubElementId, true);
            checkBox_showVehicleCollection.Checked = MainProperties.GSetting.PaneDriverOverview.GetShowVehicleCollection(SubElementId, false);
            checkBox_showWRbyWeeks.Checked = MainProperties.GSetting.PaneDriverOverview.GetShowWRbyWeeks(SubElementId);
            checkBox_showVUSpeed.Checked = MainProperties.GSetting.PaneDriverOverview.GetShowVUSpeed(SubElementId, true);
            checkBox_showVehicleDetail.Checked = MainProperties.GSetting.PaneDriverOverview.GetShowVehicleDetail(SubElementId, true);
            checkBox_ShifttimeWork.Checked = MainProperties.GSetting.PaneDriverOverview.GetShifttimeWork(SubElementId);
            checkBox_show_wagefloor.Checked = MainProperties.GSetting.PaneDriverOverview.GetShowWagefloor(SubElementId);
        }

        public void PaneActivated()
        {
        }

        /// <summary>
        /// Writes every element whether or not its row is visible for this view, so hidden boxes
        /// store the states that LoadSettings gave them.
        /// </summary>
        public void SaveSettings()
        {
            // The designer leaves the title box disabled, so the saved title is the localized name
            // that LoadSettings filled in.
            MainProperties.GSetting.PaneDriverOverview.SetTitle(SubElementId, textBox_title.Text);
            MainProperties.GSetting.PaneDriverOverview.SetShowTitle(SubElementId, checkBox_showTitle.Checked);
            MainProperties.GSetting.PaneDriverOverview.SetShowCaseId(SubElementId, checkBox_showCaseId.Checked);
            MainProperties.GSetting.PaneDriverOverview.SetShowNameAndCardId(SubElementId, checkBox_showNameAndCardId.Checked);
            MainProperties.GSetting.PaneDriverOverview.SetShowVehicleCollection(SubElementId, checkBox_showVehicleCollection.Checked);
            MainProperties.GSetting.PaneDriverOverview.SetShowWRbyWeek(SubElementId, checkBox_showWRbyWeeks.Checked);
            MainProperties.GSetting.PaneDriverOverview.SetShowVUSpeed(SubElementId, checkBox_showVUSpeed.Checked);
            MainProperties.GSetting.PaneDriverOverview.SetShowVehicleDetail(SubElementId, checkBox_showVehicleDetail.Checked);
            MainProperties.GSetting.PaneDriverOverview.SetShifttimeWork(SubElementId, checkBox_ShifttimeWork.Checked);
            MainProperties.GSetting.PaneDriverOverview.SetShowWagefloor(SubElementId, checkBox_show_wagefloor.Checked);
        }

        /// <summary>
        /// Nothing here can be invalid: the only text box is disabled, and the rest are check
        /// boxes.
        /// </summary>
        public bool ValidateEntries()
        {
            return true;
        }

        /// <summary>
        /// Hides every row first, so each case below only has to list the rows it shows, and any
        /// row a case omits stays hidden.
        /// </summary>
        public void InitializeViewMode()
        {
            label_title.Visible = false;
            textBox_title.Visible = false;
            checkBox_showTitle.Visible = false;
            checkBox_showCaseId.Visible = false;
            checkBox_showNameAndCardId.Visible = false;
            checkBox_showVehicleCollection.Visible = false;
            checkBox_showVehicleDetail.Visible = false;
            checkBox_showWRbyWeeks.Visible = false;
            checkBox_showVUSpeed.Visible = false;
            checkBox_ShifttimeWork.Visible = false;
            checkBox_show_wagefloor.Visible = false;

            // Each case shows the title label, title box, show-title, case number, name and card,
            // vehicle collection and vehicle detail rows, then adds rows for its view.
            // DayViewDriver adds weekly rest and speed profile. WeekViewDriver adds weekly rest,
            // shift work and wage floor but not speed profile. Reserve and Correction add nothing.
            switch (ViewModeSubSetting)
            {
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.DayViewDriver:
                    // A chained assignment gives true to every control in the chain, taken right
                    // to left.
                    label_title.Visible = textBox_title.Visible = checkBox_showTitle.Visible = checkBox_showCaseId.Visible = checkBox_showWRbyWeeks.Visible = checkBox_showVUSpeed.Visible = checkBox_showNameAndCardId.Visible = checkBox_showVehicleCollection.Visible = checkBox_showVehicleDetail.Visible = true;
                    break;
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.WeekViewDriver:
                    label_title.Visible = textBox_title.Visible = checkBox_showTitle.Visible = checkBox_showCaseId.Visible = checkBox_showWRbyWeeks.Visible = checkBox_ShifttimeWork.Visible = checkBox_show_wagefloor.Visible = checkBox_showNameAndCardId.Visible = checkBox_showVehicleCollection.Visible = checkBox_showVehicleDetail.Visible = true;
                    break;
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.Reserve:
                    label_title.Visible = textBox_title.Visible = checkBox_showTitle.Visible = checkBox_showCaseId.Visible = checkBox_showNameAndCardId.Visible = checkBox_showVehicleCollection.Visible = checkBox_showVehicleDetail.Visible = true;
                    break;
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.Correction:
                    label_title.Visible = textBox_title.Visible = checkBox_showTitle.Visible = checkBox_showCaseId.Visible = checkBox_showNameAndCardId.Visible = checkBox_showVehicleCollection.Visible = checkBox_showVehicleDetail.Visible = true;
                    break;
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.DayViewVehicle:
                    label_title.Visible = textBox_title.Visible = checkBox_showTitle.Visible = checkBox_showCaseId.Visible = checkBox_showNameAndCardId.Visible = checkBox_showVehicleCollection.Visible = checkBox_showVUSpeed.Visible = checkBox_showVehicleDetail.Visible = true;
                    break;
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.WeekViewVehicle:
                    label_title.Visible = textBox_title.Visible = checkBox_showTitle.Visible = checkBox_showCaseId.Visible = checkBox_showNameAndCardId.Visible = checkBox_showVehicleCollection.Visible = checkBox_showVUSpeed.Visible = checkBox_showVehicleDetail.Visible = true;
                    break;
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.Infringements:
                    label_title.Visible = textBox_title.Visible = checkBox_showTitle.Visible = checkBox_showCaseId.Visible = checkBox_showNameAndCardId.Visible = checkBox_showVehicleCollection.Visible = checkBox_showWRbyWeeks.Visible = checkBox_showVUSpeed.Visible = checkBox_showVehicleDetail.Visible = true;
                    break;
                // Reports shows no row at all.
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.Reports:
                    break;
            }

            // In the vehicle views and Infringements, two boxes get different labels but keep the
            // same storage keys, so those keys hold a different element there. Nothing resets the
            // designer labels for the other views.
            switch (ViewModeSubSetting)
            {
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.DayViewVehicle:
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.WeekViewVehicle:
                case DradeVik.Tplus.controls.Settings.ViewModeSubSetting.Infringements:
                    checkBox_showVehicleCollection.Text = TextResources.GetText(973, "Fahrerzusammenstellung anzeigen");
                    checkBox_showVehicleDetail.Text = TextResources.GetText(6821, "Fahrzeug Kalibrierung / Downloads");
                    break;
            }
        }

        /// <summary>
        /// Runs when the control first loads, after ViewModeSubSetting should already be set.
        /// </summary>
        private void ViewModeSettings_Load(object sender, EventArgs e)
        {
            // The designer creates the control without a view, so the None check applies only at
            // run time.
            if (!DesignMode)
            {
                if (ViewModeSubSetting == ViewModeSubSetting.None)
                {
                    throw new System.NotSupportedException("ViewModeSubSetting can not be None");
                }
            }

            // The None check is placed before this call, so outside the designer a control without
            // a view is never laid out.
            InitializeViewMode();
        }

        #endregion Methods
    }
}
