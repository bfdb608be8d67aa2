/*
 * Builds a settings pane that copies display preferences between the global settings object and
 * its controls. The constructor fills the language and default-view lists. LoadSettings then
 * selects entries and ticks boxes from MainProperties.GSetting, so the lists must be filled before
 * it runs. SaveSettings writes the control states back. Licence and build flags hide or disable
 * parts of the pane. Event handlers keep related controls in step: the break-filling option
 * follows its parent box, and the UTC box drives the time-zone selection.
 */
using System;
using System.Windows.Forms;
using TachoPlus.Licensing;
using DradeVik.Resources;
using TachoPlus.Properties;
using System.Collections.ObjectModel;

namespace DradeVik.Tplus.controls.Settings {
	public partial class ViewSettings : DradeVik.Windows.Forms.PropertyPane, ISettings {
		#region Felder
        #endregion

		#region Konstruktor
		public ViewSettings() {
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
            InitLanguages();
            InitViewModes();
            // In the personal build the default-view row is hidden unless both the fleet and
            // Obrebex flags are set.
            if (CompilationFlags.IsPersonal)
            {
                if (!CompilationFlags.IsFleet || !CompilationFlags.IsObrebex)
                {
                    label_DefaultViewMode.Visible = false;
                    comboBox_DefaultViewMode.Visible = false;
                }
            }
		}
		#endregion

		#region Properties
		#endregion

        #region Hilfmethoden

        private void InitLanguages()
        {
            foreach (string s in TextResources.LANGS)
            {
                string lang = s;
                try
                {
                    // Each entry is the three-letter code, two spaces and a display name. ROH and
                    // KUR get fixed names, and the others get the culture's native name. If the
                    // lookup throws, the entry becomes the code followed by " (not found)".
                    System.Globalization.CultureInfo ci = MainProperties.GetCultureInfo(s);
                    if (lang == "ROH")
                        lang = lang + "  Rumantsch (Svizra)";
                    else if (lang == "KUR")
                        lang = lang + "  Kurdish (Kurde)";
                    else
                        lang = lang + "  " + ci.NativeName;
                }
                catch (Exception)
                {
                    lang = lang + " (not found)";
                }
                comboBox_lang.Items.Add(lang);
            }
            // Nothing is selected here; LoadSettings picks the current language later.
            comboBox_lang.SelectedIndex = -1;
        }

        private void InitViewModes()
        {
			// The item order fixes the index stored as DefaultViewMode_idx: 0 is the daily chart,
			// 1 the weekly overview and 2 the driver overview.
			this.comboBox_DefaultViewMode.Items.Clear();
			this.comboBox_DefaultViewMode.Items.Add(TextResources.GetText(730, "Tagesgrafik"));
			this.comboBox_DefaultViewMode.Items.Add(TextResources.GetText(295, "Wochenübersicht"));
			this.comboBox_DefaultViewMode.Items.Add(TextResources.GetText(2409, "Fahrerübersicht"));

        }

        #endregion


        #region ISettings Members

        public void HidePaneNodes()
        {
            // The three group boxes are disabled when three things hold: the police-control
            // licence value is set, the FISSmartCard option equals 2, and the user lacks the ALL
            // role. The language box sits outside these groups and stays usable.
            if (LicenceFlags.IsPoliceControlIxvoVia && LicenceUtils.GetOption(TachoPlus.Licensing.LicenseTerminals.FISSmartCard) == 2 &&
                !TachoPlus.SharedControls.Credential.Check(DradeVik.Tplus.Credentials.Role.ALL))
            {
                this.groupBox_viewSettings.Enabled = false;
                this.groupBox_detailSettings.Enabled = false;
                this.groupBox_timezoneSettings.Enabled = false;
            }
        }

		public void LoadSettings() {
			foreach(string s in DradeVik.Resources.TextResources.LANGS) {
				// Only the first three characters of the current language code are compared.
				if(TextResources.CurrentLangCode.Substring(0,3).Equals(s.Substring(0,3))) {
                    // Every item InitLanguages built starts with its three-letter code, so the
                    // entry is found by that prefix whatever display name follows it.
                    foreach (object item in comboBox_lang.Items)
                    {
                        if (item.ToString().StartsWith(s.Substring(0, 3), StringComparison.Ordinal))
                        {
                            comboBox_lang.SelectedItem = item;
                            break;
                        }
                    }
					break;
				}
			}
            // The combo is bound to the system time zones with Id as the value member, so a zone
            // is selected and read by its Id string.
            ReadOnlyCollection<TimeZoneInfo> timeZones = TimeZoneInfo.GetSystemTimeZones();
            comboBox_userTimeZone.DataSource = timeZones;
            comboBox_userTimeZone.DisplayMember = "DisplayName";
            comboBox_userTimeZone.ValueMember = "Id";

            // The stored index must be -1 or within the three items added by InitViewModes,
            // because SelectedIndex throws on any other value.
            this.comboBox_DefaultViewMode.SelectedIndex = MainProperties.GSetting.PaneView.DefaultViewMode_idx;
            this.checkBox_preSelectMonth.Checked = MainProperties.GSetting.PaneView.GetPreSelectMonth(LicenceFlags.IsPoliceControl);
            this.checkBox_StartWithTodo.Checked = MainProperties.GSetting.PaneView.StartWithTodo;
            this.checkBox_StartWithDashboard.Checked = MainProperties.GSetting.PaneView.StartWithDashboard;
            this.checkBox_showInfringementsArchivView.Checked = MainProperties.GSetting.PaneView.ShowInfringementsArchivView;
            this.checkBox_QuickEditPanelEnabled_ArchivView2.Checked = MainProperties.GSetting.PaneView.QuickEditPanelEnabled_ArchivView2;
            this.checkBox_QuickEditPanelEnabled_AnalyseView2.Checked = MainProperties.GSetting.PaneView.QuickEditPanelEnabled_AnalyseView2;
            this.checkBox_showAlpha.Checked = MainProperties.GSetting.PaneView.ShowAlpha;
            TimeZoneInfo zone = MainProperties.GSetting.PaneUser.UserTimeZone;
            // With no stored zone, the local zone is shown. Setting the UTC box to true raises its
            // CheckedChanged handler, which selects the UTC Id again, matching the line above.
            if (zone == null) zone = TimeZoneInfo.Local;
            comboBox_userTimeZone.SelectedValue = zone.Id;
            this.checkBox_showUTC.Checked = zone == TimeZoneInfo.Utc;
			this.radioButton_SchemaRGBB.Checked = MainProperties.GSetting.PaneView.SchemaRGBB;
			// Both buttons are set so that exactly one reflects the stored flag: true checks the
			// first colour row, false the second.
			this.radioButton_SchemaRBGG.Checked = !this.radioButton_SchemaRGBB.Checked;
			// This runs before FillBreaksOutsideShift is set, so that a change to true triggers
			// the handler that enables the dependent box.
			this.checkBox_ShowBreaksFilled.Checked = MainProperties.GSetting.PaneView.ShowBreaksFilled;
			this.checkBox_FillBreaksOutsideShift.Checked = MainProperties.GSetting.PaneView.FillBreaksOutsideShift;
			this.checkBox_HideTimeScaleInGraphic.Checked = MainProperties.GSetting.PaneView.HideTimeScaleInGraphic;
			this.checkBox_showRestTimeArrowInGraphic.Checked = MainProperties.GSetting.PaneView.GetShowRestTimeArrowInGraphic(LicenceFlags.IsPoliceControl);
			this.checkBox_showNotDefinedTimes.Checked = MainProperties.GSetting.PaneView.ShowNotDefinedTimes;

		}

        public void PaneActivated()
        {
        }

		public void SaveSettings() {
            // Convert.ToString turns a null SelectedValue into an empty string, which then falls
            // back to the local zone Id.
            string val = Convert.ToString(this.comboBox_userTimeZone.SelectedValue);
            if (string.IsNullOrEmpty(val))
            {
                val = TimeZoneInfo.Local.Id;
            }
            MainProperties.GSetting.PaneUser.TimeZone = val;
            // The language is stored as the first three characters of the combo text; for example,
            // "ROH  Rumantsch (Svizra)" becomes "ROH". Shorter or empty text leaves the stored
            // language unchanged.
            if (comboBox_lang.Text.Length >= 3)
                MainProperties.GSetting.PaneView.UserLang = comboBox_lang.Text.Substring(0, 3);
            // -1 is stored when no view mode is selected.
            MainProperties.GSetting.PaneView.DefaultViewMode_idx = this.comboBox_DefaultViewMode.SelectedIndex;
            MainProperties.GSetting.PaneView.PreSelectMonth = this.checkBox_preSelectMonth.Checked ;
            MainProperties.GSetting.PaneView.StartWithTodo = this.checkBox_StartWithTodo.Checked;
            MainProperties.GSetting.PaneView.StartWithDashboard = this.checkBox_StartWithDashboard.Checked;
            MainProperties.GSetting.PaneView.ShowInfringementsArchivView = this.checkBox_showInfringementsArchivView.Checked;
            MainProperties.GSetting.PaneView.QuickEditPanelEnabled_ArchivView2 = this.checkBox_QuickEditPanelEnabled_ArchivView2.Checked;
            MainProperties.GSetting.PaneView.QuickEditPanelEnabled_AnalyseView2 = this.checkBox_QuickEditPanelEnabled_AnalyseView2.Checked;
            MainProperties.GSetting.PaneView.ShowAlpha = this.checkBox_showAlpha.Checked;
			MainProperties.GSetting.PaneView.SchemaRGBB = this.radioButton_SchemaRGBB.Checked;
			MainProperties.GSetting.PaneView.ShowBreaksFilled = this.checkBox_ShowBreaksFilled.Checked;
			MainProperties.GSetting.PaneView.FillBreaksOutsideShift = this.checkBox_FillBreaksOutsideShift.Checked;
			MainProperties.GSetting.PaneView.HideTimeScaleInGraphic = this.checkBox_HideTimeScaleInGraphic.Checked;
			MainProperties.GSetting.PaneView.ShowRestTimeArrowInGraphic = this.checkBox_showRestTimeArrowInGraphic.Checked;
			MainProperties.GSetting.PaneView.FillBreaksOutsideShift = this.checkBox_FillBreaksOutsideShift.Checked;
			MainProperties.GSetting.PaneView.ShowNotDefinedTimes = this.checkBox_showNotDefinedTimes.Checked;
		}

		/// <summary>
		/// Every entry is accepted as is. SaveSettings supplies the fallback for an empty zone and
		/// skips a short language text.
		/// </summary>
		public bool ValidateEntries() {
			return true;
		}
		#endregion

        private void ViewSettings_Load(object sender, EventArgs e)
        {
            // This runs on Load, after the constructor. The data-standard build hides the whole
            // view group, and the month-preselection box shows only with the police-control
            // licence, the same flag passed to GetPreSelectMonth.
            if (CompilationFlags.IsDataStandard)
                this.groupBox_viewSettings.Visible = false;
            this.checkBox_preSelectMonth.Visible = LicenceFlags.IsPoliceControl;
        }

        private void checkBox_ShowBreaksFilled_CheckedChanged(object sender, EventArgs e)
        {
			if (this.checkBox_ShowBreaksFilled.Checked)
			{
				this.checkBox_FillBreaksOutsideShift.Enabled = true;
			}
			else
			{
				// The chained assignment sets Enabled to false and then sets Checked to that same
				// false, so unticking the parent both clears and locks the child option.
				this.checkBox_FillBreaksOutsideShift.Checked = this.checkBox_FillBreaksOutsideShift.Enabled = false;
			}
		}

        private void CheckBox_StartWithTodo_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox_StartWithTodo.Checked) {
                this.checkBox_StartWithDashboard.Checked = false;
            }
        }

        private void CheckBox_StartWithDashboard_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox_StartWithDashboard.Checked) {
                this.checkBox_StartWithTodo.Checked = false;
            }
        }

        private void checkBox_showUTC_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking selects UTC in the zone list. Unticking selects the local zone, not whatever
            // zone was chosen before.
            if (checkBox_showUTC.Checked)
            {
                comboBox_userTimeZone.SelectedValue = TimeZoneInfo.Utc.Id;
            }
            else
            {
                comboBox_userTimeZone.SelectedValue = TimeZoneInfo.Local.Id;
            }
        }
    }
}
