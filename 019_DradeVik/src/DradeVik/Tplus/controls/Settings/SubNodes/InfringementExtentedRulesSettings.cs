/*
 * A settings pane that passes the extended night driving rules between
 * MainProperties.GSetting.ExtendedNightDriveRulesSettings and one embedded editor control, which
 * handles all the fields. LoadSettings hands a settings object to the control. ValidateEntries and
 * SaveSettings each ask the control to build one back, and the control returns null with a message
 * when the input is incomplete. The whole pane is enabled only while the program option for
 * extended night bus rules is on.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using TachoPlus.SharedControls;
using TachoPlus.SharedControls.Settings;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Resources;
using DradeVik.Windows.Forms;

namespace DradeVik.Tplus.controls.Settings.SubNodes
{
  public class InfringementExtentedRulesSettings : PropertyPane, ISettings
  {
    private IContainer components;
    public ExtendedNightDriveRulesSettingsControl extendedNightDriveRulesSettingsControl1;

    public InfringementExtentedRulesSettings()
    {
      InitializeComponent();
    }

    public void HidePaneNodes()
    {
      // Disabling the pane also disables the embedded editor, and ValidateEntries then skips its
      // check.
      this.Enabled = MainProperties.GSetting.ProgOptions.ExtendedNightBusDriveRules_7001;
    }

    public void LoadSettings()
    {
      ExtendedNightDriveRulesSettings driveRulesSettings = MainProperties.GSetting.ExtendedNightDriveRulesSettings.GetExtendedNightDriveRulesSettings();
      this.extendedNightDriveRulesSettingsControl1.SetExtendedNightDriveRulesSettings(driveRulesSettings);
    }

    public void PaneActivated()
    {
    }

    public void SaveSettings()
    {
      string message;
      // Builds a settings object from the control's current entries and passes it to the global
      // settings.
      MainProperties.GSetting.ExtendedNightDriveRulesSettings.SetExtendedNightDriveRulesSettings(this.extendedNightDriveRulesSettingsControl1.GetExtendedNightDriveRulesSettings(out message));
    }

    public bool ValidateEntries()
    {
      string Message;
      // Only an enabled pane is checked. A null result means the control rejected an entry, so its
      // message is shown under the missing-input title and false is returned.
      if (this.Enabled && this.extendedNightDriveRulesSettingsControl1.GetExtendedNightDriveRulesSettings(out Message) == null)
      {
        MessageBox.Show(Message, TextResources.GetText(684, "Fehlende Eingabe"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return false;
      }
      return true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.extendedNightDriveRulesSettingsControl1 = new TachoPlus.SharedControls.Settings.ExtendedNightDriveRulesSettingsControl();
      ((System.ComponentModel.ISupportInitialize) this).BeginInit();
      this.SuspendLayout();
      this.extendedNightDriveRulesSettingsControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.extendedNightDriveRulesSettingsControl1.Location = new System.Drawing.Point(3, 3);
      this.extendedNightDriveRulesSettingsControl1.Name = "extendedNightDriveRulesSettingsControl1";
      this.extendedNightDriveRulesSettingsControl1.Size = new System.Drawing.Size(359, 364);
      this.extendedNightDriveRulesSettingsControl1.TabIndex = 0;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.extendedNightDriveRulesSettingsControl1);
      this.MinimumSize = new System.Drawing.Size(365, 0);
      this.Name = "InfringementExtentedRulesSettings";
      this.Padding = new System.Windows.Forms.Padding(3);
      this.Size = new System.Drawing.Size(365, 370);
      ((System.ComponentModel.ISupportInitialize) this).EndInit();
      this.ResumeLayout(false);
    }
  }
}
