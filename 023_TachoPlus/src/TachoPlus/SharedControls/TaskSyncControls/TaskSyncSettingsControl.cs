/*
 * A WinForms user control that loads the task sync settings, shows their flags as check boxes with
 * a last-run label, and writes the boxes back on request. The constructor calls ReloadForm, which
 * fills Settings through GetSettings and then copies its flags into the boxes. UpdateSettings
 * copies the boxes back into the same Settings object and saves it, so ReloadForm must have run
 * first. The active box gates the options group, and IsEnabled overrides that gate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Factories;
using TachoPlus.Properties;
using TPlus.Wrapper;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;

namespace TachoPlus.SharedControls.TaskSyncControls;

public class TaskSyncSettingsControl : UserControl
{
	private TasksParamsForSyncLoader _tasksParamsForSyncLoader;

	private bool _hasDatabaseAccess;

	private IContainer components;

	private CheckBox checkBox_driverGaps;

	private CheckBox checkBox_vehicleCalibration;

	private CheckBox checkBox_driverRenew;

	private CheckBox checkBox_driverNextCollection;

	private CheckBox checkBox_vehicleNextCollection;

	private Label labelLastRunTime;

	private Label label1;

	private Label label2;

	private Label label3;

	private CheckBox checkBox_vehicleGaps;

	private CheckBox checkBox_isSyncActive;

	private CheckBox checkBox_drvlicexpiry;

	private GroupBox groupBoxSyncOptions;

	private TableLayoutPanel tableLayoutPanel_Contents;

	private TableLayoutPanel tableLayoutPanel2;

	private TableLayoutPanel tableLayoutPanel1;

	public TasksParamsForSync Settings { get; private set; }

	public TaskSyncSettingsControl()
	{
		InitializeComponent();
		// At design time nothing is loaded, so the designer can show the control without a
		// connection string, and Settings stays null.
		if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
		{
			// A null or empty connection string means no database access, which sends GetSettings
			// down its default-only branch.
			_hasDatabaseAccess = !string.IsNullOrEmpty(MainProperties.ConnectionString);
			_tasksParamsForSyncLoader = new TasksParamsForSyncLoader(MainProperties.ConnectionString);
			ReloadForm();
		}
	}

	public bool IsEnabled
	{
		get
		{
			return checkBox_isSyncActive.Enabled;
		}
		set
		{
			checkBox_isSyncActive.Enabled = value;
			// Reruns the handler so the options group follows the new enabled state at once.
			checkBox_isSyncActive_CheckedChanged(checkBox_isSyncActive, EventArgs.Empty);
			groupBoxSyncOptions.Text = ((!value) ? TextResources.GetText(7599, "nur Expert") : "");
		}
	}

	/// <summary>
	/// With database access, the stored settings are read. When none exist, defaults are built for
	/// the first admin user and saved at once, and First() throws on an empty admin list. Without
	/// access, defaults are built for the current user and are not saved.
	/// </summary>
	private void GetSettings()
	{
		if (_hasDatabaseAccess)
		{
			Settings = _tasksParamsForSyncLoader.GetCurrent();
			if (Settings == null)
			{
				List<User> adminUsers = new UserLoader(MainProperties.ConnectionString).GetAdminUsers();
				Settings = TasksParamsForSyncRules.GetDefaulTasksParamsForSync(MainProperties.ToCommonProperties(Laws.None).GSettings, adminUsers.First().IxUser);
				_tasksParamsForSyncLoader.Save(Settings);
			}
		}
		else
		{
			Settings = TasksParamsForSyncRules.GetDefaulTasksParamsForSync(MainProperties.ToCommonProperties(Laws.None).GSettings, MainProperties.UserId);
		}
	}

	public void ReloadForm()
	{
		GetSettings();
		// A null DateLastRun shows as "-".
		labelLastRunTime.Text = Settings.DateLastRun?.ToString("yyyy.MM.dd HH:mm") ?? "-";
		checkBox_isSyncActive.Checked = Settings.IsActive;
		checkBox_driverNextCollection.Checked = Settings.TasksParamsObj.ShowDriverArchive;
		checkBox_driverRenew.Checked = Settings.TasksParamsObj.ShowDriverRenew;
		checkBox_drvlicexpiry.Checked = Settings.TasksParamsObj.ShowDrvlicexpiry;
		checkBox_driverGaps.Checked = Settings.TasksParamsObj.ShowDriverArchiveGaps;
		checkBox_vehicleNextCollection.Checked = Settings.TasksParamsObj.ShowVehicleArchive;
		checkBox_vehicleCalibration.Checked = Settings.TasksParamsObj.ShowVehicleCalibration;
		checkBox_vehicleGaps.Checked = Settings.TasksParamsObj.ShowVehicleArchiveGaps;
	}

	/// <summary>
	/// InitOptions runs after the copy, so it sees the flags just taken from the boxes, and its
	/// result on TasksParamsObj is what gets saved.
	/// </summary>
	public void UpdateSettings()
	{
		Settings.IsActive = checkBox_isSyncActive.Checked;
		Settings.TasksParamsObj.ShowDriverArchive = checkBox_driverNextCollection.Checked;
		Settings.TasksParamsObj.ShowDriverRenew = checkBox_driverRenew.Checked;
		Settings.TasksParamsObj.ShowDrvlicexpiry = checkBox_drvlicexpiry.Checked;
		Settings.TasksParamsObj.ShowDriverArchiveGaps = checkBox_driverGaps.Checked;
		Settings.TasksParamsObj.ShowVehicleArchive = checkBox_vehicleNextCollection.Checked;
		Settings.TasksParamsObj.ShowVehicleCalibration = checkBox_vehicleCalibration.Checked;
		Settings.TasksParamsObj.ShowVehicleArchiveGaps = checkBox_vehicleGaps.Checked;
		TasksParamsForSyncRules.InitOptions(MainProperties.ToCommonProperties(Laws.None).GSettings, Settings.TasksParamsObj, MainProperties.UserId, true, "1=1");
		_tasksParamsForSyncLoader.Save(Settings);
	}

	private void checkBox_isSyncActive_CheckedChanged(object sender, EventArgs e)
	{
		// A disabled active box forces the group off whatever its checked state; an enabled one
		// mirrors it.
		if (checkBox_isSyncActive.Enabled)
		{
			groupBoxSyncOptions.Enabled = checkBox_isSyncActive.Checked;
		}
		else
		{
			groupBoxSyncOptions.Enabled = false;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The driver boxes sit in the left column and the vehicle boxes in the right. Every box starts
	/// checked until ReloadForm overwrites it.
	/// </summary>
	private void InitializeComponent()
	{
		this.groupBoxSyncOptions = new System.Windows.Forms.GroupBox();
		this.label2 = new System.Windows.Forms.Label();
		this.checkBox_drvlicexpiry = new System.Windows.Forms.CheckBox();
		this.checkBox_vehicleNextCollection = new System.Windows.Forms.CheckBox();
		this.checkBox_driverNextCollection = new System.Windows.Forms.CheckBox();
		this.checkBox_vehicleGaps = new System.Windows.Forms.CheckBox();
		this.checkBox_driverRenew = new System.Windows.Forms.CheckBox();
		this.label3 = new System.Windows.Forms.Label();
		this.checkBox_vehicleCalibration = new System.Windows.Forms.CheckBox();
		this.checkBox_driverGaps = new System.Windows.Forms.CheckBox();
		this.checkBox_isSyncActive = new System.Windows.Forms.CheckBox();
		this.labelLastRunTime = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.tableLayoutPanel_Contents = new System.Windows.Forms.TableLayoutPanel();
		this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
		this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
		this.groupBoxSyncOptions.SuspendLayout();
		this.tableLayoutPanel_Contents.SuspendLayout();
		this.tableLayoutPanel2.SuspendLayout();
		this.tableLayoutPanel1.SuspendLayout();
		base.SuspendLayout();
		this.groupBoxSyncOptions.AutoSize = true;
		this.groupBoxSyncOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.groupBoxSyncOptions.Controls.Add(this.tableLayoutPanel1);
		this.groupBoxSyncOptions.Dock = System.Windows.Forms.DockStyle.Fill;
		this.groupBoxSyncOptions.Location = new System.Drawing.Point(3, 23);
		this.groupBoxSyncOptions.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
		this.groupBoxSyncOptions.Name = "groupBoxSyncOptions";
		this.groupBoxSyncOptions.Size = new System.Drawing.Size(330, 130);
		this.groupBoxSyncOptions.TabIndex = 96;
		this.groupBoxSyncOptions.TabStop = false;
		this.label2.AutoSize = true;
		this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
		this.label2.Location = new System.Drawing.Point(3, 3);
		this.label2.Margin = new System.Windows.Forms.Padding(3);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(156, 13);
		this.label2.TabIndex = 89;
		this.label2.Text = DradeVik.Resources.TextResources.GetText(7692, "Fahrer Sync");
		this.checkBox_drvlicexpiry.AutoSize = true;
		this.checkBox_drvlicexpiry.Checked = true;
		this.checkBox_drvlicexpiry.CheckState = System.Windows.Forms.CheckState.Checked;
		this.checkBox_drvlicexpiry.Dock = System.Windows.Forms.DockStyle.Fill;
		this.checkBox_drvlicexpiry.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.checkBox_drvlicexpiry.Location = new System.Drawing.Point(3, 68);
		this.checkBox_drvlicexpiry.Name = "checkBox_drvlicexpiry";
		this.checkBox_drvlicexpiry.Size = new System.Drawing.Size(156, 17);
		this.checkBox_drvlicexpiry.TabIndex = 95;
		this.checkBox_drvlicexpiry.Text = DradeVik.Resources.TextResources.GetText(5912, "Führerschein erneuern");
		this.checkBox_drvlicexpiry.UseVisualStyleBackColor = true;
		this.checkBox_vehicleNextCollection.AutoSize = true;
		this.checkBox_vehicleNextCollection.Checked = true;
		this.checkBox_vehicleNextCollection.CheckState = System.Windows.Forms.CheckState.Checked;
		this.checkBox_vehicleNextCollection.Dock = System.Windows.Forms.DockStyle.Fill;
		this.checkBox_vehicleNextCollection.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.checkBox_vehicleNextCollection.Location = new System.Drawing.Point(165, 22);
		this.checkBox_vehicleNextCollection.Name = "checkBox_vehicleNextCollection";
		this.checkBox_vehicleNextCollection.Size = new System.Drawing.Size(156, 17);
		this.checkBox_vehicleNextCollection.TabIndex = 80;
		this.checkBox_vehicleNextCollection.Text = DradeVik.Resources.TextResources.GetText(4351, "Fahrzeugdaten archivieren");
		this.checkBox_vehicleNextCollection.UseVisualStyleBackColor = true;
		this.checkBox_driverNextCollection.AutoSize = true;
		this.checkBox_driverNextCollection.Checked = true;
		this.checkBox_driverNextCollection.CheckState = System.Windows.Forms.CheckState.Checked;
		this.checkBox_driverNextCollection.Dock = System.Windows.Forms.DockStyle.Fill;
		this.checkBox_driverNextCollection.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.checkBox_driverNextCollection.Location = new System.Drawing.Point(3, 22);
		this.checkBox_driverNextCollection.Name = "checkBox_driverNextCollection";
		this.checkBox_driverNextCollection.Size = new System.Drawing.Size(156, 17);
		this.checkBox_driverNextCollection.TabIndex = 79;
		this.checkBox_driverNextCollection.Text = DradeVik.Resources.TextResources.GetText(4350, "Fahrerdaten archivieren");
		this.checkBox_driverNextCollection.UseVisualStyleBackColor = true;
		this.checkBox_vehicleGaps.AutoSize = true;
		this.checkBox_vehicleGaps.Checked = true;
		this.checkBox_vehicleGaps.CheckState = System.Windows.Forms.CheckState.Checked;
		this.checkBox_vehicleGaps.Dock = System.Windows.Forms.DockStyle.Fill;
		this.checkBox_vehicleGaps.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.checkBox_vehicleGaps.Location = new System.Drawing.Point(165, 68);
		this.checkBox_vehicleGaps.Name = "checkBox_vehicleGaps";
		this.checkBox_vehicleGaps.Size = new System.Drawing.Size(156, 17);
		this.checkBox_vehicleGaps.TabIndex = 92;
		this.checkBox_vehicleGaps.Text = DradeVik.Resources.TextResources.GetText(5132, "Archivierungslücken");
		this.checkBox_vehicleGaps.UseVisualStyleBackColor = true;
		this.checkBox_driverRenew.AutoSize = true;
		this.checkBox_driverRenew.Checked = true;
		this.checkBox_driverRenew.CheckState = System.Windows.Forms.CheckState.Checked;
		this.checkBox_driverRenew.Dock = System.Windows.Forms.DockStyle.Fill;
		this.checkBox_driverRenew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.checkBox_driverRenew.Location = new System.Drawing.Point(3, 45);
		this.checkBox_driverRenew.Name = "checkBox_driverRenew";
		this.checkBox_driverRenew.Size = new System.Drawing.Size(156, 17);
		this.checkBox_driverRenew.TabIndex = 81;
		this.checkBox_driverRenew.Text = DradeVik.Resources.TextResources.GetText(4353, "Fahrerkarte erneuern");
		this.checkBox_driverRenew.UseVisualStyleBackColor = true;
		this.label3.AutoSize = true;
		this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
		this.label3.Location = new System.Drawing.Point(165, 3);
		this.label3.Margin = new System.Windows.Forms.Padding(3);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(156, 13);
		this.label3.TabIndex = 90;
		this.label3.Text = DradeVik.Resources.TextResources.GetText(7691, "Fahrzeug Sync");
		this.checkBox_vehicleCalibration.AutoSize = true;
		this.checkBox_vehicleCalibration.Checked = true;
		this.checkBox_vehicleCalibration.CheckState = System.Windows.Forms.CheckState.Checked;
		this.checkBox_vehicleCalibration.Dock = System.Windows.Forms.DockStyle.Fill;
		this.checkBox_vehicleCalibration.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.checkBox_vehicleCalibration.Location = new System.Drawing.Point(165, 45);
		this.checkBox_vehicleCalibration.Name = "checkBox_vehicleCalibration";
		this.checkBox_vehicleCalibration.Size = new System.Drawing.Size(156, 17);
		this.checkBox_vehicleCalibration.TabIndex = 82;
		this.checkBox_vehicleCalibration.Text = DradeVik.Resources.TextResources.GetText(4717, "Fahrzeugeinheit kalibrieren");
		this.checkBox_vehicleCalibration.UseVisualStyleBackColor = true;
		this.checkBox_driverGaps.AutoSize = true;
		this.checkBox_driverGaps.Checked = true;
		this.checkBox_driverGaps.CheckState = System.Windows.Forms.CheckState.Checked;
		this.checkBox_driverGaps.Dock = System.Windows.Forms.DockStyle.Fill;
		this.checkBox_driverGaps.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.checkBox_driverGaps.Location = new System.Drawing.Point(3, 91);
		this.checkBox_driverGaps.Name = "checkBox_driverGaps";
		this.checkBox_driverGaps.Size = new System.Drawing.Size(156, 17);
		this.checkBox_driverGaps.TabIndex = 83;
		this.checkBox_driverGaps.Text = DradeVik.Resources.TextResources.GetText(5132, "Archivierungslücken");
		this.checkBox_driverGaps.UseVisualStyleBackColor = true;
		this.checkBox_isSyncActive.AutoSize = true;
		this.checkBox_isSyncActive.Checked = true;
		this.checkBox_isSyncActive.CheckState = System.Windows.Forms.CheckState.Checked;
		this.checkBox_isSyncActive.Dock = System.Windows.Forms.DockStyle.Fill;
		this.checkBox_isSyncActive.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.checkBox_isSyncActive.Location = new System.Drawing.Point(3, 3);
		this.checkBox_isSyncActive.Name = "checkBox_isSyncActive";
		this.checkBox_isSyncActive.Size = new System.Drawing.Size(330, 17);
		this.checkBox_isSyncActive.TabIndex = 94;
		this.checkBox_isSyncActive.Text = DradeVik.Resources.TextResources.GetText(7690, "Terminverwaltung aktiv");
		this.checkBox_isSyncActive.UseVisualStyleBackColor = true;
		this.checkBox_isSyncActive.CheckedChanged += new System.EventHandler(checkBox_isSyncActive_CheckedChanged);
		this.labelLastRunTime.AutoSize = true;
		this.labelLastRunTime.Dock = System.Windows.Forms.DockStyle.Fill;
		this.labelLastRunTime.Location = new System.Drawing.Point(81, 3);
		this.labelLastRunTime.Margin = new System.Windows.Forms.Padding(3);
		this.labelLastRunTime.Name = "labelLastRunTime";
		this.labelLastRunTime.Size = new System.Drawing.Size(252, 13);
		this.labelLastRunTime.TabIndex = 88;
		this.labelLastRunTime.Text = "-";
		this.label1.AutoSize = true;
		this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.label1.Location = new System.Drawing.Point(3, 3);
		this.label1.Margin = new System.Windows.Forms.Padding(3);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(72, 13);
		this.label1.TabIndex = 87;
		this.label1.Text = DradeVik.Resources.TextResources.GetText(7693, "Letzte laufzeit");
		this.tableLayoutPanel_Contents.AutoSize = true;
		this.tableLayoutPanel_Contents.ColumnCount = 1;
		this.tableLayoutPanel_Contents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
		this.tableLayoutPanel_Contents.Controls.Add(this.checkBox_isSyncActive, 0, 0);
		this.tableLayoutPanel_Contents.Controls.Add(this.groupBoxSyncOptions, 0, 1);
		this.tableLayoutPanel_Contents.Controls.Add(this.tableLayoutPanel2, 0, 2);
		this.tableLayoutPanel_Contents.Dock = System.Windows.Forms.DockStyle.Top;
		this.tableLayoutPanel_Contents.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanel_Contents.Name = "tableLayoutPanel_Contents";
		this.tableLayoutPanel_Contents.RowCount = 3;
		this.tableLayoutPanel_Contents.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_Contents.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_Contents.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel_Contents.Size = new System.Drawing.Size(336, 172);
		this.tableLayoutPanel_Contents.TabIndex = 97;
		this.tableLayoutPanel2.AutoSize = true;
		this.tableLayoutPanel2.ColumnCount = 2;
		this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
		this.tableLayoutPanel2.Controls.Add(this.labelLastRunTime, 1, 0);
		this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 153);
		this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanel2.Name = "tableLayoutPanel2";
		this.tableLayoutPanel2.RowCount = 1;
		this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel2.Size = new System.Drawing.Size(336, 19);
		this.tableLayoutPanel2.TabIndex = 97;
		this.tableLayoutPanel1.AutoSize = true;
		this.tableLayoutPanel1.ColumnCount = 2;
		this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
		this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
		this.tableLayoutPanel1.Controls.Add(this.label3, 1, 0);
		this.tableLayoutPanel1.Controls.Add(this.checkBox_vehicleGaps, 1, 3);
		this.tableLayoutPanel1.Controls.Add(this.checkBox_drvlicexpiry, 0, 3);
		this.tableLayoutPanel1.Controls.Add(this.checkBox_driverGaps, 0, 4);
		this.tableLayoutPanel1.Controls.Add(this.label2, 0, 0);
		this.tableLayoutPanel1.Controls.Add(this.checkBox_vehicleNextCollection, 1, 1);
		this.tableLayoutPanel1.Controls.Add(this.checkBox_vehicleCalibration, 1, 2);
		this.tableLayoutPanel1.Controls.Add(this.checkBox_driverRenew, 0, 2);
		this.tableLayoutPanel1.Controls.Add(this.checkBox_driverNextCollection, 0, 1);
		this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
		this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
		this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
		this.tableLayoutPanel1.Name = "tableLayoutPanel1";
		this.tableLayoutPanel1.RowCount = 5;
		this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
		this.tableLayoutPanel1.Size = new System.Drawing.Size(324, 111);
		this.tableLayoutPanel1.TabIndex = 96;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(this.tableLayoutPanel_Contents);
		base.Name = "TaskSyncSettingsControl";
		base.Size = new System.Drawing.Size(336, 194);
		this.groupBoxSyncOptions.ResumeLayout(false);
		this.groupBoxSyncOptions.PerformLayout();
		this.tableLayoutPanel_Contents.ResumeLayout(false);
		this.tableLayoutPanel_Contents.PerformLayout();
		this.tableLayoutPanel2.ResumeLayout(false);
		this.tableLayoutPanel2.PerformLayout();
		this.tableLayoutPanel1.ResumeLayout(false);
		this.tableLayoutPanel1.PerformLayout();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
