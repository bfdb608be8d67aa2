/*
 * Shows the task synchronisation settings through an embedded TaskSyncSettingsControl and loads or
 * saves them only in fleet builds. The constructor decides once whether the control is usable: it
 * needs the fleet compilation flag together with either an expert licence or the Obrebex flag.
 * LoadSettings asks the control to reload its form and SaveSettings asks it to update the stored
 * settings. Both steps are skipped unless the build is a fleet build and the control is enabled.
 */
using System.Windows.Forms;
using CompilationFlags = DradeVik.Tplus.CompilationFlags;
using DradeVik.Resources;
using DradeVik.Windows.Forms;
using TachoPlus.Licensing;
using TachoPlus.SharedControls.TaskSyncControls;
namespace DradeVik.Tplus.controls.Settings.SubNodes
{
    public class TodoSettingsAppointmentsManagementSettings : PropertyPane, ISettings
    {
        #region Constructor

        public TodoSettingsAppointmentsManagementSettings()
        {
            this.InitializeComponent();

            // Runs after InitializeComponent, which sets IsEnabled to true, so this line overrides
            // that default. Example: a fleet build without an expert licence and without Obrebex
            // gives true && (false || false), so IsEnabled is false.
            this.taskSyncSettingsControl1.IsEnabled = CompilationFlags.IsFleet && ((LicenceFlags.IsExpert) || CompilationFlags.IsObrebex);
        }

        #endregion Constructor

        #region Methods

        public void HidePaneNodes()
        {
            // does nothing;
        }

        public void LoadSettings()
        {
            // In non-fleet builds, or while the control is disabled, the form is left as created.
            if (CompilationFlags.IsFleet && this.taskSyncSettingsControl1.Enabled)
            {
                this.taskSyncSettingsControl1.ReloadForm();
            }
        }

        public void PaneActivated()
        {
            // does nothing;
        }

        public void SaveSettings()
        {
            // Under the same gate as loading, nothing is written back when the control is disabled
            // or the build is not a fleet build.
            if (CompilationFlags.IsFleet && this.taskSyncSettingsControl1.Enabled)
            {
                this.taskSyncSettingsControl1.UpdateSettings();
            }
        }

        public bool ValidateEntries()
        {
            return true;
        }

        #region Designer Code

        #region Member

        private System.ComponentModel.IContainer components;
        private TaskSyncSettingsControl taskSyncSettingsControl1;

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
            this.taskSyncSettingsControl1 = new TaskSyncSettingsControl();
            this.SuspendLayout();
            //
            // taskSyncSettingsControl1
            //
            this.taskSyncSettingsControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.taskSyncSettingsControl1.IsEnabled = true;

            this.taskSyncSettingsControl1.Location = new System.Drawing.Point(3, 3);
            this.taskSyncSettingsControl1.Name = "taskSyncSettingsControl1";
            this.taskSyncSettingsControl1.Size = new System.Drawing.Size(352, 194);
            this.taskSyncSettingsControl1.TabIndex = 0;
            //
            // TodoSettingsAppointmentsManagementSettings
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.taskSyncSettingsControl1);
            this.MinimumSize = new System.Drawing.Size(365, 0);
            this.Name = "TodoSettingsAppointmentsManagementSettings";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.Size = new System.Drawing.Size(365, 200);
            this.ResumeLayout(false);
        }

        #endregion Component Designer

        #endregion Designer Code

        #endregion Methods
    }
}
