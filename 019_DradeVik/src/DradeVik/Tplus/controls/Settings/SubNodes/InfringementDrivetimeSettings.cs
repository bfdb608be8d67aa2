/*
 * A settings pane that moves the driving-break infringement options between
 * MainProperties.GSetting.PaneOptionsLawDrivebreak and its controls. LoadSettings fills the
 * controls and SaveSettings writes them back. HidePaneNodes enables or disables the editors from
 * the user's roles and licence, and the constructor shows the bus-service group only under certain
 * licence flags. The drive-period limit is cleaned up when its box loses focus, so SaveSettings
 * stores whatever text the box holds at that moment.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using TachoPlus.SharedControls;
using DradeVik.Windows.Forms;
using DradeVik.Tplus.Credentials;
using DradeVik.Tplus.Utils;
using DradeVik.Resources;

namespace DradeVik.Tplus.controls.Settings.SubNodes
{
  public class InfringementDrivetimeSettings : PropertyPane, ISettings
  {
    private IContainer components;
    private GroupBox groupBox_Recalc_Drivebreak;
    private GroupBox groupBox_DrivePeriod;
    private GroupBox groupBox_DE_FPersV;
    private TableLayoutPanel tableLayoutPanel1;
    private RadioButton radioButton_option_law_Calc_Drivebreak_default;
    private RadioButton radioButton_option_law_Calc_Drivebreak_after45or15_30min_break;
    private CheckBox checkBox_DrivePauseMinoration;
    private CheckBox checkBox_calcWeekDriveUTC;
    private TableLayoutPanel tableLayoutPanel2;
    private Label label_drivePeriodeBreaktime;
    private TextBox textBox_drivePeriodeBreaktime;
    private TableLayoutPanel tableLayoutPanel3;
    private Label label_minimalDrivePause;
    private TextBox textBox_minimalDrivePause;

    public InfringementDrivetimeSettings()
    {
      InitializeComponent();
      // The bus-service group is shown only with the bus module or the police-control licence
      // flag; otherwise it stays hidden whatever Enabled state HidePaneNodes gives it.
      this.groupBox_DE_FPersV.Visible = LicenceFlags.IsBusModul || LicenceFlags.IsPoliceControlIxvoVia;
    }

    public void HidePaneNodes()
    {
      // The condition reduces to lacking either role: with both 8002 and 8003 the editors are
      // enabled, while 8002 alone or neither role disables them.
      if (Credential.Check(Role.InfringementSettings_) && !Credential.Check(Role.InfringementSettingsEdit_) || !Credential.Check(Role.InfringementSettings_))
      {
        this.label_drivePeriodeBreaktime.Enabled = false;
        this.textBox_drivePeriodeBreaktime.Enabled = false;
        this.checkBox_DrivePauseMinoration.Enabled = false;
        this.groupBox_Recalc_Drivebreak.Enabled = false;
        this.groupBox_DE_FPersV.Enabled = false;
        this.groupBox_DrivePeriod.Enabled = false;
      }
      else
      {
        // Only these three controls are switched on here; the group boxes keep whatever Enabled
        // state they already had.
        this.label_drivePeriodeBreaktime.Enabled = true;
        this.textBox_drivePeriodeBreaktime.Enabled = true;
        this.checkBox_DrivePauseMinoration.Enabled = true;
      }
      // This runs after the role check, so an admin with the police-control licence and option 99
      // at zero gets the bus-service group enabled even when the block above disabled it.
      if (LicenceFlags.IsPoliceControlIxvoVia && LicenceUtils.GetOption(99) == (byte) 0 && MainProperties.IsLoggedIn && MainProperties.User.CheckRole(Role.InfringementSettingsAdmin))
        this.groupBox_DE_FPersV.Enabled = true;
    }

    public void LoadSettings()
    {
      // The drive-period limit is stored as text and copied unparsed; the minimum pause is an
      // integer and is shown through ToString.
      this.textBox_drivePeriodeBreaktime.Text = MainProperties.GSetting.PaneOptionsLawDrivebreak.DrivePeriodBreaktime;
      this.textBox_minimalDrivePause.Text = MainProperties.GSetting.PaneOptionsLawDrivebreak.MinimalDrivePause.ToString();
      // Both radio buttons share one panel, so checking one unchecks the other: if both stored
      // flags are true the second assignment wins, and if both are false neither is checked.
      this.radioButton_option_law_Calc_Drivebreak_default.Checked = MainProperties.GSetting.PaneOptionsLawDrivebreak.OptionLawCalcDrivebreakDefault;
      this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break.Checked = MainProperties.GSetting.PaneOptionsLawDrivebreak.OptionLawCalcDrivebreakAfter45or15_30minBreak;
      this.checkBox_DrivePauseMinoration.Checked = MainProperties.GSetting.PaneOptionsLawDrivebreak.DrivePauseMinoration;
      this.checkBox_calcWeekDriveUTC.Checked = MainProperties.GSetting.PaneOptionsLawDrivebreak.CalcWeekDriveUTC;
    }

    public void PaneActivated()
    {
    }

    public void SaveSettings()
    {
      MainProperties.GSetting.PaneOptionsLawDrivebreak.DrivePeriodBreaktime = this.textBox_drivePeriodeBreaktime.Text;
      int result;
      // Empty or non-numeric input leaves the stored minimum pause unchanged: "abc" keeps the
      // previous value, while "30" stores 30.
      if (int.TryParse(this.textBox_minimalDrivePause.Text, out result))
        MainProperties.GSetting.PaneOptionsLawDrivebreak.MinimalDrivePause = result;
      // Both radio states are written back, so the two stored flags come out opposite whenever one
      // button was checked.
      MainProperties.GSetting.PaneOptionsLawDrivebreak.OptionLawCalcDrivebreakDefault = this.radioButton_option_law_Calc_Drivebreak_default.Checked;
      MainProperties.GSetting.PaneOptionsLawDrivebreak.OptionLawCalcDrivebreakAfter45or15_30minBreak = this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break.Checked;
      MainProperties.GSetting.PaneOptionsLawDrivebreak.DrivePauseMinoration = this.checkBox_DrivePauseMinoration.Checked;
      MainProperties.GSetting.PaneOptionsLawDrivebreak.CalcWeekDriveUTC = this.checkBox_calcWeekDriveUTC.Checked;
    }

    public bool ValidateEntries()
    {
      return true;
    }

    /// <summary>
    /// Runs when the box loses focus. A negative result or an exception from ParseMinutes puts
    /// "7:00" back into the box; otherwise the minutes are rewritten through FormatMinutes, so the
    /// saved text always has one form. e.Cancel is never set, so focus can always leave the box.
    /// </summary>
    private void textBox_drivePeriodeBreaktime_Validating(object sender, CancelEventArgs e)
    {
      try
      {
        int minutes = TplusConverter.ParseMinutes(this.textBox_drivePeriodeBreaktime.Text, 0);
        if (minutes < 0)
        {
          this.textBox_drivePeriodeBreaktime.Text = "7:00";
        }
        else
        {
          // An accepted value gets the normal window text colour back.
          this.textBox_drivePeriodeBreaktime.ForeColor = Color.FromKnownColor(KnownColor.WindowText);
          this.textBox_drivePeriodeBreaktime.Text = TplusConverter.FormatMinutes(minutes);
        }
      }
      catch
      {
        this.textBox_drivePeriodeBreaktime.Text = "7:00";
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.groupBox_Recalc_Drivebreak = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.checkBox_calcWeekDriveUTC = new System.Windows.Forms.CheckBox();
      this.radioButton_option_law_Calc_Drivebreak_default = new System.Windows.Forms.RadioButton();
      this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break = new System.Windows.Forms.RadioButton();
      this.checkBox_DrivePauseMinoration = new System.Windows.Forms.CheckBox();
      this.groupBox_DrivePeriod = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.label_drivePeriodeBreaktime = new System.Windows.Forms.Label();
      this.textBox_drivePeriodeBreaktime = new System.Windows.Forms.TextBox();
      this.groupBox_DE_FPersV = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
      this.label_minimalDrivePause = new System.Windows.Forms.Label();
      this.textBox_minimalDrivePause = new System.Windows.Forms.TextBox();
      this.groupBox_Recalc_Drivebreak.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.groupBox_DrivePeriod.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.groupBox_DE_FPersV.SuspendLayout();
      this.tableLayoutPanel3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) this).BeginInit();
      this.SuspendLayout();
      this.groupBox_Recalc_Drivebreak.Controls.Add(tableLayoutPanel1);
      this.groupBox_Recalc_Drivebreak.Dock = System.Windows.Forms.DockStyle.Fill;
      this.groupBox_Recalc_Drivebreak.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.groupBox_Recalc_Drivebreak.Location = new System.Drawing.Point(3, 3);
      this.groupBox_Recalc_Drivebreak.Name = "groupBox_Recalc_Drivebreak";
      this.groupBox_Recalc_Drivebreak.Size = new System.Drawing.Size(352, 194);
      this.groupBox_Recalc_Drivebreak.TabIndex = 0;
      this.groupBox_Recalc_Drivebreak.TabStop = false;
      this.groupBox_Recalc_Drivebreak.Text = TextResources.GetText(2863, "Neubeginn der Lenkzeitpausen-Übertretung");
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100f));
      this.tableLayoutPanel1.Controls.Add(checkBox_calcWeekDriveUTC, 0, 3);
      this.tableLayoutPanel1.Controls.Add(radioButton_option_law_Calc_Drivebreak_default, 0, 0);
      this.tableLayoutPanel1.Controls.Add(radioButton_option_law_Calc_Drivebreak_after45or15_30min_break, 0, 1);
      this.tableLayoutPanel1.Controls.Add(checkBox_DrivePauseMinoration, 0, 2);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 5;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(346, 175);
      this.tableLayoutPanel1.TabIndex = 0;
      this.checkBox_calcWeekDriveUTC.Dock = System.Windows.Forms.DockStyle.Fill;
      this.checkBox_calcWeekDriveUTC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.checkBox_calcWeekDriveUTC.Location = new System.Drawing.Point(3, 107);
      this.checkBox_calcWeekDriveUTC.Name = "checkBox_calcWeekDriveUTC";
      this.checkBox_calcWeekDriveUTC.Padding = new System.Windows.Forms.Padding(3);
      this.checkBox_calcWeekDriveUTC.Size = new System.Drawing.Size(340, 40);
      this.checkBox_calcWeekDriveUTC.TabIndex = 3;
      this.checkBox_calcWeekDriveUTC.Text = TextResources.GetText(5587, "Wochenlenkzeiten für Übertretungen nach UTC Zeit berechnen (wie Tachograph)");
      this.checkBox_calcWeekDriveUTC.UseVisualStyleBackColor = true;
      this.radioButton_option_law_Calc_Drivebreak_default.AutoSize = true;
      this.radioButton_option_law_Calc_Drivebreak_default.Dock = System.Windows.Forms.DockStyle.Fill;
      this.radioButton_option_law_Calc_Drivebreak_default.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.radioButton_option_law_Calc_Drivebreak_default.Location = new System.Drawing.Point(3, 3);
      this.radioButton_option_law_Calc_Drivebreak_default.Name = "radioButton_option_law_Calc_Drivebreak_default";
      this.radioButton_option_law_Calc_Drivebreak_default.Padding = new System.Windows.Forms.Padding(3);
      this.radioButton_option_law_Calc_Drivebreak_default.Size = new System.Drawing.Size(340, 23);
      this.radioButton_option_law_Calc_Drivebreak_default.TabIndex = 0;
      this.radioButton_option_law_Calc_Drivebreak_default.TabStop = true;
      this.radioButton_option_law_Calc_Drivebreak_default.Text = TextResources.GetText(2865, "nach max. 4:30 h Lenkzeit (Standard)");
      this.radioButton_option_law_Calc_Drivebreak_default.UseVisualStyleBackColor = true;
      this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break.AutoSize = true;
      this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break.Dock = System.Windows.Forms.DockStyle.Fill;
      this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break.Location = new System.Drawing.Point(3, 32);
      this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break.Name = "radioButton_option_law_Calc_Drivebreak_after45or15_30min_break";
      this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break.Padding = new System.Windows.Forms.Padding(3);
      this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break.Size = new System.Drawing.Size(340, 23);
      this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break.TabIndex = 1;
      this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break.TabStop = true;
      this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break.Text = TextResources.GetText(2866, "nach 45 min. / (15 + 30 min.) Pause");
      this.radioButton_option_law_Calc_Drivebreak_after45or15_30min_break.UseVisualStyleBackColor = true;
      this.checkBox_DrivePauseMinoration.Checked = true;
      this.checkBox_DrivePauseMinoration.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkBox_DrivePauseMinoration.Dock = System.Windows.Forms.DockStyle.Fill;
      this.checkBox_DrivePauseMinoration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.checkBox_DrivePauseMinoration.Location = new System.Drawing.Point(3, 61);
      this.checkBox_DrivePauseMinoration.Name = "checkBox_DrivePauseMinoration";
      this.checkBox_DrivePauseMinoration.Padding = new System.Windows.Forms.Padding(3);
      this.checkBox_DrivePauseMinoration.Size = new System.Drawing.Size(340, 40);
      this.checkBox_DrivePauseMinoration.TabIndex = 2;
      this.checkBox_DrivePauseMinoration.Text = TextResources.GetText(4074, "Verkürzung der Lenkpause angeben, wenn 15 Min. Pause vorhanden");
      this.checkBox_DrivePauseMinoration.UseVisualStyleBackColor = true;
      this.groupBox_DrivePeriod.Controls.Add(tableLayoutPanel2);
      this.groupBox_DrivePeriod.Dock = DockStyle.Bottom;
      this.groupBox_DrivePeriod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.groupBox_DrivePeriod.Location = new System.Drawing.Point(3, 197);
      this.groupBox_DrivePeriod.Name = "groupBox_DrivePeriod";
      this.groupBox_DrivePeriod.Size = new System.Drawing.Size(352, 100);
      this.groupBox_DrivePeriod.TabIndex = 1;
      this.groupBox_DrivePeriod.TabStop = false;
      this.groupBox_DrivePeriod.Text = TextResources.GetText(4874, "Unterbrechung der Lenkperiode");
      this.tableLayoutPanel2.ColumnCount = 2;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100f));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 60f));
      this.tableLayoutPanel2.Controls.Add(label_drivePeriodeBreaktime, 0, 0);
      this.tableLayoutPanel2.Controls.Add(textBox_drivePeriodeBreaktime, 1, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 2;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel2.Size = new System.Drawing.Size(346, 81);
      this.tableLayoutPanel2.TabIndex = 0;
      this.label_drivePeriodeBreaktime.AutoSize = true;
      this.label_drivePeriodeBreaktime.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label_drivePeriodeBreaktime.Location = new System.Drawing.Point(3, 3);
      this.label_drivePeriodeBreaktime.Margin = new System.Windows.Forms.Padding(3);
      this.label_drivePeriodeBreaktime.Name = "label_drivePeriodeBreaktime";
      this.label_drivePeriodeBreaktime.Padding = new System.Windows.Forms.Padding(3);
      this.label_drivePeriodeBreaktime.Size = new System.Drawing.Size(280, 24);
      this.label_drivePeriodeBreaktime.TabIndex = 0;
      this.label_drivePeriodeBreaktime.Text = TextResources.GetText(662, "Lenkperiodengrenze min. Std.");
      this.label_drivePeriodeBreaktime.TextAlign = ContentAlignment.MiddleLeft;
      this.textBox_drivePeriodeBreaktime.Dock = System.Windows.Forms.DockStyle.Fill;
      this.textBox_drivePeriodeBreaktime.Location = new System.Drawing.Point(291, 5);
      this.textBox_drivePeriodeBreaktime.Margin = new System.Windows.Forms.Padding(5);
      this.textBox_drivePeriodeBreaktime.MaxLength = 5;
      this.textBox_drivePeriodeBreaktime.Name = "textBox_drivePeriodeBreaktime";
      this.textBox_drivePeriodeBreaktime.Size = new System.Drawing.Size(50, 20);
      this.textBox_drivePeriodeBreaktime.TabIndex = 1;
      this.textBox_drivePeriodeBreaktime.Validating += new CancelEventHandler(this.textBox_drivePeriodeBreaktime_Validating);
      this.groupBox_DE_FPersV.Controls.Add(tableLayoutPanel3);
      this.groupBox_DE_FPersV.Dock = DockStyle.Bottom;
      this.groupBox_DE_FPersV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.groupBox_DE_FPersV.Location = new System.Drawing.Point(3, 297);
      this.groupBox_DE_FPersV.Name = "groupBox_DE_FPersV";
      this.groupBox_DE_FPersV.Size = new System.Drawing.Size(352, 100);
      this.groupBox_DE_FPersV.TabIndex = 2;
      this.groupBox_DE_FPersV.TabStop = false;
      this.groupBox_DE_FPersV.Text = TextResources.GetText(5437, "Lenkpausen Linienverkehr DE-FPersV");
      this.tableLayoutPanel3.ColumnCount = 2;
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Percent, 100f));
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(SizeType.Absolute, 60f));
      this.tableLayoutPanel3.Controls.Add(label_minimalDrivePause, 0, 0);
      this.tableLayoutPanel3.Controls.Add(textBox_minimalDrivePause, 1, 0);
      this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
      this.tableLayoutPanel3.Name = "tableLayoutPanel3";
      this.tableLayoutPanel3.RowCount = 2;
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel3.Size = new System.Drawing.Size(346, 81);
      this.tableLayoutPanel3.TabIndex = 1;
      this.label_minimalDrivePause.AutoSize = true;
      this.label_minimalDrivePause.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label_minimalDrivePause.Location = new System.Drawing.Point(3, 3);
      this.label_minimalDrivePause.Margin = new System.Windows.Forms.Padding(3);
      this.label_minimalDrivePause.Name = "label_minimalDrivePause";
      this.label_minimalDrivePause.Padding = new System.Windows.Forms.Padding(3);
      this.label_minimalDrivePause.Size = new System.Drawing.Size(280, 32);
      this.label_minimalDrivePause.TabIndex = 0;
      this.label_minimalDrivePause.Text = TextResources.GetText(5438, "Minimale Lenkunterbrechung gemäß §1 Abs. 3.2 in Minuten");
      this.label_minimalDrivePause.TextAlign = ContentAlignment.MiddleLeft;
      this.textBox_minimalDrivePause.Dock = System.Windows.Forms.DockStyle.Fill;
      this.textBox_minimalDrivePause.Location = new System.Drawing.Point(291, 5);
      this.textBox_minimalDrivePause.Margin = new System.Windows.Forms.Padding(5);
      this.textBox_minimalDrivePause.MaxLength = 5;
      this.textBox_minimalDrivePause.Name = "textBox_minimalDrivePause";
      this.textBox_minimalDrivePause.Size = new System.Drawing.Size(50, 20);
      this.textBox_minimalDrivePause.TabIndex = 1;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(groupBox_Recalc_Drivebreak);
      this.Controls.Add(groupBox_DrivePeriod);
      this.Controls.Add(groupBox_DE_FPersV);
      this.MinimumSize = new System.Drawing.Size(365, 0);
      this.Name = "InfringementDrivetimeSettings";
      this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
      this.Size = new System.Drawing.Size(365, 400);
      this.groupBox_Recalc_Drivebreak.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.groupBox_DrivePeriod.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.groupBox_DE_FPersV.ResumeLayout(false);
      this.tableLayoutPanel3.ResumeLayout(false);
      this.tableLayoutPanel3.PerformLayout();
      ((System.ComponentModel.ISupportInitialize) this).EndInit();
      this.ResumeLayout(false);
    }
  }
}
