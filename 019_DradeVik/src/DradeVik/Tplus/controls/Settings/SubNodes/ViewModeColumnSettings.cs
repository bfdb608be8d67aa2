/*
 * Builds the checklist of report columns a user can show in one driver or vehicle day or week
 * view, and stores the ticks separately for each view. LoadSettings picks a column catalogue by
 * licence: the police variant or the standard week-report list. Each catalogue joins fixed time
 * columns with kilometre columns from GetKmColumns and hands the array to the checked-list
 * control. SaveSettings reads that control's items back and writes one boolean parameter per
 * column under a key derived from ViewModeSubSetting, so ViewModeSubSetting must be set before
 * either call. PaneActivated hooks the parent's Resize so the list follows the host's height.
 */
using DradeVik.GlobalSetting;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using static DradeVik.GlobalSetting.GlobalSettings;

namespace DradeVik.Tplus.controls.Settings.SubNodes
{
    /// <summary>
    /// Settings pane for one view's column choices; the host drives it through the ISettings calls
    /// LoadSettings, PaneActivated, SaveSettings and ValidateEntries.
    /// </summary>
    public class ViewModeColumnSettings : Windows.Forms.PropertyPane, ISettings
    {
        private IContainer components;
        private CheckedListSettingsControl checkedListSettingsControl;

        /// <summary>
        /// Selects both the column catalogue in LoadSettings and the storage key in SaveSettings,
        /// so changing it between the two calls saves the ticks under a different view's key.
        /// </summary>
        public ViewModeSubSetting ViewModeSubSetting { get; set; }

        /// <summary>
        /// The enum's integer value becomes the key suffix; for example a value of 4 gives the key
        /// pane_rows_view4.
        /// </summary>
        int SubElementId => (int)ViewModeSubSetting;

        public ViewModeColumnSettings()
        {
            SelfHandleScroll = true;
            InitializeComponent();

            if (Parent != null)
                Parent.Resize += ParentForm_Resize;

            // Only the Mobatime edition relabels the control's reset-to-default button; other
            // editions keep the control's own caption.
            if(CompilationFlags.IsMobatime)
            {
                checkedListSettingsControl.CheckDefaultButton.Text = TextResources.GetText(4404, "Vorgabe ARV1");
            }
        }

        ~ViewModeColumnSettings()
        {
            if (Parent != null)
                Parent.Resize -= ParentForm_Resize;
        }

        void ParentForm_Resize(object sender, EventArgs e)
        {
            if (Parent == null)
                return;

            // The expression reduces to Parent.Height, so the list always matches the parent; for
            // example a Height of 406 and a parent of 600 give 600.
            this.checkedListSettingsControl.Height = Height + (Parent.Height - Height);
        }

        public void HidePaneNodes()
        {
        }

        public void LoadSettings()
        {
            // The police column set is used only when the licence flag is on and option 99 returns
            // 0; any other combination falls through to the standard catalogue.
            if (LicenceFlags.IsPoliceControlIxvoVia && LicenceUtils.GetOption(99) == 0)
                switch (ViewModeSubSetting)
                {
                    // Unknown sub-settings return before Init, so the list keeps whatever items it
                    // held before.
                    default:
                        return;
                    case ViewModeSubSetting.DayViewDriver:
                        // Driver day view: neither the vehicle layout nor the week defaults apply.
                        this.checkedListSettingsControl.Init(this.ReportColumnsPoliceBayern(false, false), "1", true);
                        break;
                    case ViewModeSubSetting.WeekViewDriver:
                        // Driver week view: weekreport true switches on most driver time columns
                        // by default.
                        this.checkedListSettingsControl.Init(this.ReportColumnsPoliceBayern(false, true), "2", true);
                        break;
                    case ViewModeSubSetting.Reserve:
                        this.checkedListSettingsControl.Init(this.ReportColumnsPoliceBayern(false, false), "3", true);
                        break;
                    case ViewModeSubSetting.Correction:
                        this.checkedListSettingsControl.Init(this.ReportColumnsPoliceBayern(false, false), "4", true);
                        break;
                    case ViewModeSubSetting.DayViewVehicle:
                        // Vehicle views pass forVehicle true, which turns off the driver-only
                        // defaults such as workTime and pauses.
                        this.checkedListSettingsControl.Init(this.ReportColumnsPoliceBayern(true, false), "5", true);
                        break;
                    case ViewModeSubSetting.WeekViewVehicle:
                        this.checkedListSettingsControl.Init(ReportColumnsPoliceBayern(true, true), "6", true);
                        break;
                }
            else
                switch (ViewModeSubSetting)
                {
                    default:
                        return;
                    case ViewModeSubSetting.DayViewDriver:
                        // The standard catalogue ignores day versus week; only the driver or
                        // vehicle side changes the column list and its defaults.
                        this.checkedListSettingsControl.Init(WeekReportColumns(false), "1", true);
                        break;
                    case ViewModeSubSetting.WeekViewDriver:
                        this.checkedListSettingsControl.Init(WeekReportColumns(false), "2", true);
                        break;
                    case ViewModeSubSetting.Reserve:
                        this.checkedListSettingsControl.Init(WeekReportColumns(false), "3", true);
                        break;
                    case ViewModeSubSetting.Correction:
                        this.checkedListSettingsControl.Init(WeekReportColumns(false), "4", true);
                        break;
                    case ViewModeSubSetting.DayViewVehicle:
                        this.checkedListSettingsControl.Init(WeekReportColumns(true), "5", true);
                        break;
                    case ViewModeSubSetting.WeekViewVehicle:
                        this.checkedListSettingsControl.Init(WeekReportColumns(true), "6", true);
                        break;
                }
        }

        public void PaneActivated()
        {
            if (Parent != null)
            {
                // Subscribes here and applies the current parent height at once, so the list fits
                // before the first resize event arrives.
                Parent.Resize -= ParentForm_Resize;
                Parent.Resize += ParentForm_Resize;
                ParentForm_Resize(null, null);
            }
        }

        public void SaveSettings()
        {
            var key = string.Format("pane_rows_view{0}", SubElementId);

            // Every row is written, ticked or not, so unticking a column stores False instead of
            // leaving an older True behind.
            foreach (System.Windows.Forms.ListViewItem listitem in this.checkedListSettingsControl.Items)
            {
                // Tag must hold the ISelectorInfo that Init attached, otherwise the cast throws
                // InvalidCastException. Each column's CheckBoxId becomes the parameter name, and
                // bool.ToString stores "True" or "False".
                var reportSelectorInfo = (ISelectorInfo)listitem.Tag;
                MainProperties.GSetting.SetParam(key, reportSelectorInfo.CheckBoxId, STypes.Bool, listitem.Checked.ToString());
            }
        }

        /// <summary>
        /// Always accepts, because a set of ticked columns can't be invalid.
        /// </summary>
        public bool ValidateEntries() => true;

        /// <summary>
        /// Police catalogue, where most defaults come from weekreport and forVehicle. For a vehicle
        /// week view (true, true), workTime gets !true &amp; true = false while driveTime gets
        /// true. The non-short-circuit &amp; gives the same result as &amp;&amp; on these booleans.
        /// </summary>
        private SelectorInfoBase[] ReportColumnsPoliceBayern(bool forVehicle, bool weekreport)
        {
            List<SelectorInfoBase> columnUsageList = new List<SelectorInfoBase>();

            // Only staticDate and details pass the extra fourth true; every other entry uses the
            // shorter constructor form.
            columnUsageList.AddRange( new SelectorInfoBase[]
            {
                 new SelectorInfoBase("staticDate", TextResources.GetText(613, "Tagessummen"), true, true),
                 new SelectorInfoBase("weekDay", TextResources.GetText(4405, "Wochentag"), weekreport),
                 new SelectorInfoBase("begin", TextResources.GetText(77, "Anfang"), weekreport),
                 new SelectorInfoBase("end", TextResources.GetText(648, "Ende"), weekreport),
                 new SelectorInfoBase("periodDriveTime", TextResources.GetText(4406, "TagesLenkz."), false),
                 new SelectorInfoBase("driveTime", TextResources.GetText(1642, "Lenkzeit"), weekreport),
                 new SelectorInfoBase("workTime", TextResources.GetText(1710, "Arbeitszeit"), !forVehicle & weekreport),
                 new SelectorInfoBase("standByTime", TextResources.GetText(4407, "Standzeit"), weekreport),
                 new SelectorInfoBase("totalWorkTime", TextResources.GetText(4408, "Gesamtzeit"), true),
                 new SelectorInfoBase("pauses", TextResources.GetText(83, "Pausen"), !forVehicle & weekreport),
                 new SelectorInfoBase("presenceTime", TextResources.GetText(2610, "Präsenzzeit"), !forVehicle & weekreport),
                 new SelectorInfoBase("driveInterruptTime", TextResources.GetText(623, "Ruhezeit"), !forVehicle & weekreport),
                 new SelectorInfoBase("optionalTime", TextResources.GetText(4409, "Zusatz-Zeit"), false),
                 new SelectorInfoBase("abscenceTime", TextResources.GetText(2615, "Abwesenheitszeit"), false),
                 new SelectorInfoBase("saldoCorr", TextResources.GetText(3474, "Saldokorrekturen")),
                 new SelectorInfoBase("saldoCorrType", TextResources.GetText(5222, "Zus./Abs./Korr.Art")),
                 new SelectorInfoBase("balanceHoliday", TextResources.GetText(1255, "Saldo Urlaub"), !forVehicle & weekreport),                         
                 new SelectorInfoBase("relevantSoldTime", TextResources.GetText(4412, "Lohnrelevante Zeit"), false),
                 new SelectorInfoBase("shouldTime", TextResources.GetText(795, "Sollzeit"), !forVehicle & weekreport),
                 new SelectorInfoBase("overTime", TextResources.GetText(1427, "Überzeit"), false),
                 new SelectorInfoBase("overTimeSaldo", TextResources.GetText(4413, "Überzeit Saldo"), false),
                 new SelectorInfoBase("totalLaw", TextResources.GetText(4414, "Ges. Wochenarbeitsz."), false),
                 new SelectorInfoBase("overTimeSaldoLaw", TextResources.GetText(4415, "Ges. Überzeit"), false)
            });
            // weekreport is passed as a non-null setDefaultValue, so the kilometre defaults follow
            // the week flag rather than the edition-only rule in GetKmColumns.
            columnUsageList.AddRange(GetKmColumns(forVehicle, weekreport));
            // The details header is swapped by side: vehicle views get the driver-details label
            // and driver views the vehicle-details label, and the vh-suffixed columns below it
            // follow that header.
            columnUsageList.AddRange(new SelectorInfoBase[] {
                 new SelectorInfoBase("Remarks", TextResources.GetText(355, "Bemerkungen"), weekreport),                 
                 new SelectorInfoBase("details", forVehicle ? TextResources.GetText(3222, "Fahrerdetails") : TextResources.GetText(4420, "Fahrzeugdetails"), true, true),
                 new SelectorInfoBase("beginvh", TextResources.GetText(77, "Anfang"), weekreport),
                 new SelectorInfoBase("endvh", TextResources.GetText(648, "Ende"), weekreport),                                 
                 new SelectorInfoBase("driveTimevh", TextResources.GetText(1642, "Lenkzeit"), weekreport),
                 new SelectorInfoBase("workTimevh", TextResources.GetText(1710, "Arbeitszeit"), forVehicle),
                 new SelectorInfoBase("standByTimevh", TextResources.GetText(4407, "Standzeit"), forVehicle),
                 new SelectorInfoBase("steerWorkStandTimevh", TextResources.GetText(4421, "Lenk+Arbeit+Standzt"), forVehicle),
                 new SelectorInfoBase("pausesvh", TextResources.GetText(83, "Pausen"), forVehicle),
                 new SelectorInfoBase("presenceTimevh", TextResources.GetText(2610, "Präsenzzeit"), forVehicle)
            });
            columnUsageList.AddRange(GetKmColumns(!forVehicle));
            return columnUsageList.ToArray();
        }

        /// <summary>
        /// Standard catalogue, whose defaults depend on the vehicle or driver side and on the
        /// Mobatime edition flag.
        /// </summary>
        private SelectorInfoBase[] WeekReportColumns(bool forVehicle)
        {
            List<SelectorInfoBase> columnUsageList = new List<SelectorInfoBase>();

            // For a driver view outside Mobatime, periodDriveTime defaults on while driveTime and
            // workTime default off. Under Mobatime this is reversed.
            columnUsageList.AddRange( new SelectorInfoBase[]
            {
                 new SelectorInfoBase("staticDate", TextResources.GetText(613, "Tagessummen"), true, true),
                 new SelectorInfoBase("weekDay", TextResources.GetText(4405, "Wochentag")),
                 new SelectorInfoBase("begin", TextResources.GetText(77, "Anfang")),
                 new SelectorInfoBase("end", TextResources.GetText(648, "Ende")),
                 new SelectorInfoBase("periodDriveTime", TextResources.GetText(4603, "TagesLenkz.(Schicht)"), !CompilationFlags.IsMobatime && !forVehicle),
                 new SelectorInfoBase("driveTime", TextResources.GetText(4604, "Lenkzeit(0-24h)"), forVehicle || CompilationFlags.IsMobatime),
                 new SelectorInfoBase("workTime", TextResources.GetText(4605, "Arbeitszeit(0-24h)"), forVehicle || CompilationFlags.IsMobatime),
                 new SelectorInfoBase("standByTime", TextResources.GetText(4606, "Bereitschaft(0-24h)"), true),
                 new SelectorInfoBase("totalWorkTime", TextResources.GetText(4607, "Total Arbeitsz."), true),
                 new SelectorInfoBase("pauses", TextResources.GetText(83, "Pausen"), CompilationFlags.IsMobatime),
                 new SelectorInfoBase("presenceTime", TextResources.GetText(2610, "Präsenzzeit"), CompilationFlags.IsMobatime),
                 new SelectorInfoBase("nightWorkTime", TextResources.GetText(6472, "Nachtarbeit"), false),
                 new SelectorInfoBase("driveInterruptTime", TextResources.GetText(623, "Ruhezeit"), !forVehicle),
                 new SelectorInfoBase("relevantSoldTime", TextResources.GetText(4412, "Lohnrelevante Zeit"), !CompilationFlags.IsMobatime && !forVehicle),
                 new SelectorInfoBase("totalLaw", TextResources.GetText(4610, "Gesetz. Zeit"), CompilationFlags.IsMobatime || !forVehicle)
            });
            // Only the Fleet edition appends kilometre columns and the second detail section;
            // other editions end with the time columns above.
            if(CompilationFlags.IsFleet)
            {
                // setDefaultValue is !IsMobatime. Outside Mobatime the kilometre columns default
                // on. Under Mobatime they default off for drivers, but the vehicle columns still
                // come out on through their own IsMobatime check.
                columnUsageList.AddRange(GetKmColumns(forVehicle, !CompilationFlags.IsMobatime));
                columnUsageList.AddRange(new SelectorInfoBase[] {
                     new SelectorInfoBase("Remarks", TextResources.GetText(355, "Bemerkungen"), CompilationFlags.IsMobatime && !forVehicle),
                     new SelectorInfoBase("details", forVehicle ? TextResources.GetText(3222, "Fahrerdetails") : TextResources.GetText(4420, "Fahrzeugdetails"), true, true),
                     new SelectorInfoBase("beginvh", TextResources.GetText(77, "Anfang"), !CompilationFlags.IsMobatime && !forVehicle),
                     new SelectorInfoBase("endvh", TextResources.GetText(648, "Ende"), !CompilationFlags.IsMobatime && !forVehicle),
                     new SelectorInfoBase("driveTimevh", TextResources.GetText(4611, "Lenkzeit (Schicht)"), false),
                     new SelectorInfoBase("workTimevh", TextResources.GetText(4612, "Arbeitszeit (Schicht)"), false),
                     new SelectorInfoBase("standByTimevh", TextResources.GetText(4613, "Bereitschaft (Schicht)"), false),
                     new SelectorInfoBase("steerWorkStandTimevh", TextResources.GetText(4614, "Lenk+Arbeit+Bereit."), false),
                     new SelectorInfoBase("pausesvh", TextResources.GetText(83, "Pausen"), false),
                     new SelectorInfoBase("presenceTimevh", TextResources.GetText(2610, "Präsenzzeit"), false)
                });
                // The opposite side is used here, with no default: a driver view gets the four
                // vehicle kilometre columns, and a vehicle view gets the single driver kilometre
                // column.
                columnUsageList.AddRange(GetKmColumns(!forVehicle));
            }
            return columnUsageList.ToArray();
        }


        /// <summary>
        /// Returns four vehicle kilometre columns or one driver column. A null setDefaultValue
        /// falls back to the edition rule. For a vehicle with null outside Mobatime all four are
        /// off. With true outside Mobatime all four are on. Under Mobatime the first three are
        /// always on and the midnight column always off.
        /// </summary>
        private SelectorInfoBase[] GetKmColumns(bool forVehicle, bool? setDefaultValue = null)
        {
            // Null counts as false here, which is the final answer for the driver branch.
            bool selected = setDefaultValue ?? false;

            if (forVehicle)
            {
                // The edition preselects kilometres only when the caller gave no explicit default.
                if (setDefaultValue == null)
                {
                    if (CompilationFlags.IsMobatime)
                        selected = true;
                }

                // The midnight reading uses selected && !IsMobatime, so Mobatime never preselects
                // it, even with setDefaultValue true.
                return new[]
                {
                    new SelectorInfoBase("vehicleDrivenKilometersvh", TextResources.GetText(4416, "Fzg. gefahrene km"), selected || CompilationFlags.IsMobatime),
                    new SelectorInfoBase("vehicleBeginKilometersvh", TextResources.GetText(4417, "Fzg. Anfang km"), selected || CompilationFlags.IsMobatime),
                    new SelectorInfoBase("vehicleEndKilometersvh", TextResources.GetText(952, "Fzg. Ende km"), selected || CompilationFlags.IsMobatime),
                    new SelectorInfoBase("vehicleKilometersAtMidnight", TextResources.GetText(4419, "Fzg. 0 Uhr km"), selected && !CompilationFlags.IsMobatime)
                };
            }
            else
            {
                // The driver column takes selected as is; the Mobatime edition has no effect on
                // this branch.
                return new[]
                {
                    new SelectorInfoBase("vehicleDrivenKilometers", TextResources.GetText(8114, "Fahrer gefahrene km"), selected)
                };
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the components container only when it exists and disposal is explicit, then
            // lets the base pane release its own resources.
            if (disposing && Parent != null)
                Parent.Resize -= ParentForm_Resize;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the list at the top at 352 by 400 inside 3-pixel padding (10 on the right). The
        /// pane autosizes with a minimum width of 365, and ParentForm_Resize later overrides the
        /// list's height.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkedListSettingsControl = new CheckedListSettingsControl();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // checkedListSettingsControl
            // 
            this.checkedListSettingsControl.Dock = DockStyle.Top;
            this.checkedListSettingsControl.Location = new Point(3, 3);
            this.checkedListSettingsControl.Name = "checkedListSettingsControl";
            this.checkedListSettingsControl.Size = new Size(352, 400);
            this.checkedListSettingsControl.TabIndex = 0;
            // 
            // ViewModeColumnSettings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.checkedListSettingsControl);
            this.MinimumSize = new Size(365, 0);
            this.Name = "ViewModeColumnSettings";
            this.Padding = new Padding(3, 3, 10, 3);
            this.Size = new Size(365, 406);
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
