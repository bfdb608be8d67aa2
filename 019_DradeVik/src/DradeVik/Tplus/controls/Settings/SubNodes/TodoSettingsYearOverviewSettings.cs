/*
 * Lets the user choose how schedule items appear in the year overview archive view. The two
 * checkboxes mirror two flags in MainProperties.GSetting.PaneSchedulerItemsSettingsArchiveView.
 * LoadSettings copies the flags into the checkboxes and SaveSettings copies them back, with no
 * other transformation. The constructor greys out the group unless the build is a fleet build and
 * either an expert licence or the Obrebex flag is present. Saving is not gated, so a disabled
 * pane writes back the values it loaded.
 */
using System.Windows.Forms;
using CompilationFlags = DradeVik.Tplus.CompilationFlags;
using DradeVik.Resources;
using DradeVik.Windows.Forms;
using TachoPlus.Licensing;
using TachoPlus.Properties;
namespace DradeVik.Tplus.controls.Settings.SubNodes
{
    public class TodoSettingsYearOverviewSettings : PropertyPane, ISettings
    {
        #region Constructor

        public TodoSettingsYearOverviewSettings()
        {
            this.InitializeComponent();

            // The same condition is applied to the checkbox and to its group. Example: a fleet
            // build with an expert licence gives true && (true || ...), so both stay enabled. A
            // non-fleet build gives false for both.
            this.checkBox_ShowScheduleItemsInArchive.Enabled = CompilationFlags.IsFleet && ((LicenceFlags.IsExpert) || CompilationFlags.IsObrebex);
            // The group contains both checkboxes, so disabling it also disables the second
            // checkbox, which has no gate of its own.
            this.groupBox_schedulerItemsSettingsArchiveView.Enabled = CompilationFlags.IsFleet && ((LicenceFlags.IsExpert) || CompilationFlags.IsObrebex);
        }

        #endregion Constructor

        #region Methods

        public void HidePaneNodes()
        {
            // does nothing;
        }

        public void LoadSettings()
        {
            // Both flags are loaded whether or not the controls are enabled, so a disabled pane
            // still shows the stored state.
            this.checkBox_ShowScheduleItemsInArchive.Checked = MainProperties.GSetting.PaneSchedulerItemsSettingsArchiveView.ShowScheduleItemsInArchive;
            this.checkBox_ShowScheduleItemsPanelArchive.Checked = MainProperties.GSetting.PaneSchedulerItemsSettingsArchiveView.ShowScheduleItemsPanelArchive;
        }

        public void PaneActivated()
        {
            // does nothing;
        }

        public void SaveSettings()
        {
            // Runs unconditionally. When the controls are disabled the user cannot change them, so
            // the loaded values are written back unchanged.
            MainProperties.GSetting.PaneSchedulerItemsSettingsArchiveView.ShowScheduleItemsInArchive = this.checkBox_ShowScheduleItemsInArchive.Checked;
            MainProperties.GSetting.PaneSchedulerItemsSettingsArchiveView.ShowScheduleItemsPanelArchive = this.checkBox_ShowScheduleItemsPanelArchive.Checked;
        }

        public bool ValidateEntries()
        {
            return true;
        }

        #region Designer Code

        #region Member

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox_schedulerItemsSettingsArchiveView;
        private CheckBox checkBox_ShowScheduleItemsInArchive;
        private TableLayoutPanel tableLayoutPanel_YearOverviewSetting;
        /// <summary>
        /// Set to Visible = false in InitializeComponent, but its flag is still loaded and saved
        /// like the visible one.
        /// </summary>
        private CheckBox checkBox_ShowScheduleItemsPanelArchive;

        #endregion Member

        #region Dispose

        /// <summary> Bereinigt alle verwendeten Ressourcen. </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Component Designer

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox_schedulerItemsSettingsArchiveView = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel_YearOverviewSetting = new System.Windows.Forms.TableLayoutPanel();
            this.checkBox_ShowScheduleItemsInArchive = new System.Windows.Forms.CheckBox();
            this.checkBox_ShowScheduleItemsPanelArchive = new System.Windows.Forms.CheckBox();
            this.groupBox_schedulerItemsSettingsArchiveView.SuspendLayout();
            this.tableLayoutPanel_YearOverviewSetting.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox_schedulerItemsSettingsArchiveView
            //
            this.groupBox_schedulerItemsSettingsArchiveView.AutoSize = true;
            this.groupBox_schedulerItemsSettingsArchiveView.Controls.Add(this.tableLayoutPanel_YearOverviewSetting);
            this.groupBox_schedulerItemsSettingsArchiveView.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_schedulerItemsSettingsArchiveView.Location = new System.Drawing.Point(3, 3);
            this.groupBox_schedulerItemsSettingsArchiveView.Name = "groupBox_schedulerItemsSettingsArchiveView";
            this.groupBox_schedulerItemsSettingsArchiveView.Size = new System.Drawing.Size(352, 65);
            this.groupBox_schedulerItemsSettingsArchiveView.TabIndex = 0;
            this.groupBox_schedulerItemsSettingsArchiveView.TabStop = false;
            this.groupBox_schedulerItemsSettingsArchiveView.Text = global::DradeVik.Resources.TextResources.GetText(2860, "Einstellungen Jahresübersicht", new object[0]);
            //
            // tableLayoutPanel_YearOverviewSetting
            //
            this.tableLayoutPanel_YearOverviewSetting.AutoSize = true;
            this.tableLayoutPanel_YearOverviewSetting.ColumnCount = 1;
            this.tableLayoutPanel_YearOverviewSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_YearOverviewSetting.Controls.Add(this.checkBox_ShowScheduleItemsInArchive, 0, 0);
            this.tableLayoutPanel_YearOverviewSetting.Controls.Add(this.checkBox_ShowScheduleItemsPanelArchive, 0, 1);
            this.tableLayoutPanel_YearOverviewSetting.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel_YearOverviewSetting.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel_YearOverviewSetting.Name = "tableLayoutPanel_YearOverviewSetting";
            this.tableLayoutPanel_YearOverviewSetting.RowCount = 2;
            this.tableLayoutPanel_YearOverviewSetting.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_YearOverviewSetting.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_YearOverviewSetting.Size = new System.Drawing.Size(346, 46);
            this.tableLayoutPanel_YearOverviewSetting.TabIndex = 2;
            //
            // checkBox_ShowScheduleItemsInArchive
            //
            this.checkBox_ShowScheduleItemsInArchive.AutoSize = true;
            this.checkBox_ShowScheduleItemsInArchive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_ShowScheduleItemsInArchive.Location = new System.Drawing.Point(3, 3);
            this.checkBox_ShowScheduleItemsInArchive.Name = "checkBox_ShowScheduleItemsInArchive";
            this.checkBox_ShowScheduleItemsInArchive.Size = new System.Drawing.Size(340, 17);
            this.checkBox_ShowScheduleItemsInArchive.TabIndex = 0;
            this.checkBox_ShowScheduleItemsInArchive.Text = global::DradeVik.Resources.TextResources.GetText(7371, "Zeitplan anzeigen", new object[0]);
            this.checkBox_ShowScheduleItemsInArchive.UseVisualStyleBackColor = true;
            //
            // checkBox_ShowScheduleItemsPanelArchive
            //
            this.checkBox_ShowScheduleItemsPanelArchive.AutoSize = true;
            this.checkBox_ShowScheduleItemsPanelArchive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_ShowScheduleItemsPanelArchive.Location = new System.Drawing.Point(3, 26);
            this.checkBox_ShowScheduleItemsPanelArchive.Name = "checkBox_ShowScheduleItemsPanelArchive";
            this.checkBox_ShowScheduleItemsPanelArchive.Size = new System.Drawing.Size(340, 17);
            this.checkBox_ShowScheduleItemsPanelArchive.TabIndex = 1;
            this.checkBox_ShowScheduleItemsPanelArchive.Text = global::DradeVik.Resources.TextResources.GetText(7370, "Zukünftige Zeitplan Panel anzeigen", new object[0]);
            this.checkBox_ShowScheduleItemsPanelArchive.UseVisualStyleBackColor = true;
            this.checkBox_ShowScheduleItemsPanelArchive.Visible = false;
            //
            // TodoSettingsYearOverviewSettings
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.groupBox_schedulerItemsSettingsArchiveView);
            this.MinimumSize = new System.Drawing.Size(365, 0);
            this.Name = "TodoSettingsYearOverviewSettings";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.Size = new System.Drawing.Size(365, 71);
            this.groupBox_schedulerItemsSettingsArchiveView.ResumeLayout(false);
            this.groupBox_schedulerItemsSettingsArchiveView.PerformLayout();
            this.tableLayoutPanel_YearOverviewSetting.ResumeLayout(false);
            this.tableLayoutPanel_YearOverviewSetting.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer

        #endregion Designer Code

        #endregion Methods
    }
}
