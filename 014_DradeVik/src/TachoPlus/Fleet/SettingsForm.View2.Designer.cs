using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DradeVik.Resources;
using DradeVik.Windows.Forms;



namespace TachoPlus.Fleet
{
public partial class SettingsForm : Form
{
	/// <summary>
	/// Lays out view 2 options, columns and printing; date column starts checked, disabled.
	/// </summary>
	private void InitializeComponentPart4()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));

			this.checkBox_OutOfScope_view2.Location = new System.Drawing.Point(8, 80);
			this.checkBox_OutOfScope_view2.Name = "checkBox_OutOfScope_view2";
			this.checkBox_OutOfScope_view2.Size = new System.Drawing.Size(232, 16);
			this.checkBox_OutOfScope_view2.TabIndex = 16;
			this.checkBox_OutOfScope_view2.Text = TextResources.GetText(1585, "Out of Scope anzeigen");

			this.checkBox_dontShowEmptyDays_view2.Location = new System.Drawing.Point(8, 152);
			this.checkBox_dontShowEmptyDays_view2.Name = "checkBox_dontShowEmptyDays_view2";
			this.checkBox_dontShowEmptyDays_view2.Size = new System.Drawing.Size(168, 16);
			this.checkBox_dontShowEmptyDays_view2.TabIndex = 11;
			this.checkBox_dontShowEmptyDays_view2.Text = TextResources.GetText(618, "Leere Tage nicht anzeigen");

			this.checkBox_vehicleWithKilometers_view2.Location = new System.Drawing.Point(8, 56);
			this.checkBox_vehicleWithKilometers_view2.Name = "checkBox_vehicleWithKilometers_view2";
			this.checkBox_vehicleWithKilometers_view2.Size = new System.Drawing.Size(232, 16);
			this.checkBox_vehicleWithKilometers_view2.TabIndex = 10;
			this.checkBox_vehicleWithKilometers_view2.Text = TextResources.GetText(619, "Fahrzeug mit Kilometern");

			this.checkBox_correctDrivePeriod_view2.Location = new System.Drawing.Point(8, 120);
			this.checkBox_correctDrivePeriod_view2.Name = "checkBox_correctDrivePeriod_view2";
			this.checkBox_correctDrivePeriod_view2.Size = new System.Drawing.Size(168, 16);
			this.checkBox_correctDrivePeriod_view2.TabIndex = 9;
			this.checkBox_correctDrivePeriod_view2.Text = TextResources.GetText(620, "Korrektur Lenkperiode");

			this.checkBox_pausesAsWorkTime_view2.Location = new System.Drawing.Point(8, 104);
			this.checkBox_pausesAsWorkTime_view2.Name = "checkBox_pausesAsWorkTime_view2";
			this.checkBox_pausesAsWorkTime_view2.Size = new System.Drawing.Size(168, 16);
			this.checkBox_pausesAsWorkTime_view2.TabIndex = 8;
			this.checkBox_pausesAsWorkTime_view2.Text = TextResources.GetText(621, "Kurzpausen als Arbeit");

			this.checkBox_showInfringementGraphs_view2.Location = new System.Drawing.Point(8, 32);
			this.checkBox_showInfringementGraphs_view2.Name = "checkBox_showInfringementGraphs_view2";
			this.checkBox_showInfringementGraphs_view2.Size = new System.Drawing.Size(232, 16);
			this.checkBox_showInfringementGraphs_view2.TabIndex = 7;
			this.checkBox_showInfringementGraphs_view2.Text = TextResources.GetText(1513, "Übertretungen graphisch");

			this.checkBox_restingTime_view2.Location = new System.Drawing.Point(8, 136);
			this.checkBox_restingTime_view2.Name = "checkBox_restingTime_view2";
			this.checkBox_restingTime_view2.Size = new System.Drawing.Size(168, 16);
			this.checkBox_restingTime_view2.TabIndex = 6;
			this.checkBox_restingTime_view2.Text = TextResources.GetText(623, "Ruhezeit");

			this.checkBox_workingTimePerDay_view2.Location = new System.Drawing.Point(136, 152);
			this.checkBox_workingTimePerDay_view2.Name = "checkBox_workingTimePerDay_view2";
			this.checkBox_workingTimePerDay_view2.Size = new System.Drawing.Size(128, 16);
			this.checkBox_workingTimePerDay_view2.TabIndex = 4;
			this.checkBox_workingTimePerDay_view2.Text = TextResources.GetText(625, "Arbeitszeit/Tag");

			this.checkBox_driveTimePerDay_view2.Location = new System.Drawing.Point(160, 112);
			this.checkBox_driveTimePerDay_view2.Name = "checkBox_driveTimePerDay_view2";
			this.checkBox_driveTimePerDay_view2.Size = new System.Drawing.Size(104, 16);
			this.checkBox_driveTimePerDay_view2.TabIndex = 3;
			this.checkBox_driveTimePerDay_view2.Text = TextResources.GetText(626, "Lenkzeit/Tag");

			this.checkBox_driveTimePerPeriod_view2.Location = new System.Drawing.Point(136, 136);
			this.checkBox_driveTimePerPeriod_view2.Name = "checkBox_driveTimePerPeriod_view2";
			this.checkBox_driveTimePerPeriod_view2.Size = new System.Drawing.Size(128, 16);
			this.checkBox_driveTimePerPeriod_view2.TabIndex = 2;
			this.checkBox_driveTimePerPeriod_view2.Text = TextResources.GetText(627, "Lenkzeit/Lenkperiode");

			this.checkBox_drivePeriod_view2.Location = new System.Drawing.Point(144, 120);
			this.checkBox_drivePeriod_view2.Name = "checkBox_drivePeriod_view2";
			this.checkBox_drivePeriod_view2.Size = new System.Drawing.Size(104, 16);
			this.checkBox_drivePeriod_view2.TabIndex = 1;
			this.checkBox_drivePeriod_view2.Text = TextResources.GetText(628, "Lenkperioden");

			this.checkBox_steerAndWorkTimePerDay_view2.Location = new System.Drawing.Point(136, 104);
			this.checkBox_steerAndWorkTimePerDay_view2.Name = "checkBox_steerAndWorkTimePerDay_view2";
			this.checkBox_steerAndWorkTimePerDay_view2.Size = new System.Drawing.Size(168, 16);
			this.checkBox_steerAndWorkTimePerDay_view2.TabIndex = 5;
			this.checkBox_steerAndWorkTimePerDay_view2.Text = TextResources.GetText(624, "Lenk-+Arbeitszeit/Tag");

			this.checkBox_weekOutOfScope_view2.Location = new System.Drawing.Point(8, 224);
			this.checkBox_weekOutOfScope_view2.Name = "checkBox_weekOutOfScope_view2";
			this.checkBox_weekOutOfScope_view2.Size = new System.Drawing.Size(240, 16);
			this.checkBox_weekOutOfScope_view2.TabIndex = 17;
			this.checkBox_weekOutOfScope_view2.Text = TextResources.GetText(1585, "Out of Scope anzeigen");

			this.checkBox_CorrectionEvents_view2.Location = new System.Drawing.Point(8, 200);
			this.checkBox_CorrectionEvents_view2.Name = "checkBox_CorrectionEvents_view2";
			this.checkBox_CorrectionEvents_view2.Size = new System.Drawing.Size(240, 16);
			this.checkBox_CorrectionEvents_view2.TabIndex = 14;
			this.checkBox_CorrectionEvents_view2.Text = TextResources.GetText(611, "Korrekturprotokoll");

			this.checkBox_weekTotal_view2.Location = new System.Drawing.Point(8, 176);
			this.checkBox_weekTotal_view2.Name = "checkBox_weekTotal_view2";
			this.checkBox_weekTotal_view2.Size = new System.Drawing.Size(240, 16);
			this.checkBox_weekTotal_view2.TabIndex = 13;
			this.checkBox_weekTotal_view2.Text = TextResources.GetText(612, "Wochensumme");

			this.checkBox_dailySums_view2.Location = new System.Drawing.Point(8, 152);
			this.checkBox_dailySums_view2.Name = "checkBox_dailySums_view2";
			this.checkBox_dailySums_view2.Size = new System.Drawing.Size(240, 16);
			this.checkBox_dailySums_view2.TabIndex = 12;
			this.checkBox_dailySums_view2.Text = TextResources.GetText(1941, "Tabellen-Darstellung");
			this.checkBox_dailySums_view2.CheckedChanged += new System.EventHandler(this.checkBox_dailySums_view2_CheckedChanged);

			this.checkBox_DrivePeriodSum_view2.BackColor = System.Drawing.SystemColors.Control;
			this.checkBox_DrivePeriodSum_view2.Location = new System.Drawing.Point(8, 128);
			this.checkBox_DrivePeriodSum_view2.Name = "checkBox_DrivePeriodSum_view2";
			this.checkBox_DrivePeriodSum_view2.Size = new System.Drawing.Size(240, 16);
			this.checkBox_DrivePeriodSum_view2.TabIndex = 11;
			this.checkBox_DrivePeriodSum_view2.Text = TextResources.GetText(614, "Lenkperioden-Summen");
			this.checkBox_DrivePeriodSum_view2.UseVisualStyleBackColor = false;
			this.checkBox_DrivePeriodSum_view2.Visible = false;
			this.checkBox_DrivePeriodSum_view2.CheckedChanged += new System.EventHandler(this.checkBox_DrivePeriodSum_view2_CheckedChanged);

			this.checkBox_allDetailedEvents_view2.BackColor = System.Drawing.SystemColors.Control;
			this.checkBox_allDetailedEvents_view2.Location = new System.Drawing.Point(8, 104);
			this.checkBox_allDetailedEvents_view2.Name = "checkBox_allDetailedEvents_view2";
			this.checkBox_allDetailedEvents_view2.Size = new System.Drawing.Size(240, 16);
			this.checkBox_allDetailedEvents_view2.TabIndex = 10;
			this.checkBox_allDetailedEvents_view2.Text = TextResources.GetText(615, "Alle Ereignisse im Detail");
			this.checkBox_allDetailedEvents_view2.UseVisualStyleBackColor = false;

			this.checkBox_infringements_view2.BackColor = System.Drawing.SystemColors.Control;
			this.checkBox_infringements_view2.Location = new System.Drawing.Point(8, 80);
			this.checkBox_infringements_view2.Name = "checkBox_infringements_view2";
			this.checkBox_infringements_view2.Size = new System.Drawing.Size(240, 16);
			this.checkBox_infringements_view2.TabIndex = 9;
			this.checkBox_infringements_view2.Text = TextResources.GetText(1512, "Übertretungen");
			this.checkBox_infringements_view2.UseVisualStyleBackColor = false;

			this.checkBox_dailyGraphic_view2.Location = new System.Drawing.Point(8, 56);
			this.checkBox_dailyGraphic_view2.Name = "checkBox_dailyGraphic_view2";
			this.checkBox_dailyGraphic_view2.Size = new System.Drawing.Size(16, 16);
			this.checkBox_dailyGraphic_view2.TabIndex = 8;
			this.checkBox_dailyGraphic_view2.CheckedChanged += new System.EventHandler(this.checkBox_dailyGraphic_view2_CheckedChanged);

			this.comboBox_dayCount_view2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
			this.comboBox_dayCount_view2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_dayCount_view2.Items.AddRange(new object[] {
														 "0",
														 "1",
														 "2",
														 "3",
														 "4",
														 "5",
														 "6",
														 "7",
														 "8",
														 "9",
														 "10",
														 "2 Wochen",
														 "3 Wochen",
														 "4 Wochen",
														 "5 Wochen",
														 "1 Monat"});
			this.comboBox_dayCount_view2.Location = new System.Drawing.Point(8, 28);
			this.comboBox_dayCount_view2.Name = "comboBox_dayCount_view2";
			this.comboBox_dayCount_view2.Size = new System.Drawing.Size(135, 21);
			this.comboBox_dayCount_view2.TabIndex = 5;

			this.label_dayCount_view2.Location = new System.Drawing.Point(8, 12);
			this.label_dayCount_view2.Name = "label_dayCount_view2";
			this.label_dayCount_view2.Size = new System.Drawing.Size(104, 16);
			this.label_dayCount_view2.TabIndex = 6;
			this.label_dayCount_view2.Text = TextResources.GetText(617, "Anzahl Tage");

			// Rows
			this.pane_rows_view2.Controls.Add(this.border_rows_view2);
			this.pane_rows_view2.ImageIndex = 2;
			this.pane_rows_view2.Name = "pane_rows_view2";
			this.pane_rows_view2.SelectedImageIndex = 2;
			this.pane_rows_view2.Text = TextResources.GetText(629, "Spalten");

			this.border_rows_view2.Controls.Add(this.checkButton_Remarks_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_balanceHoliday_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_vehicleEndKilometersvh_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_vehicleBeginKilometersvh_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_vehicleDrivenKilometersvh_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_presenceTimevh_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_pausesvh_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_steerWorkStandTimevh_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_standByTimevh_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_workTimevh_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_driveTimevh_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_endvh_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_beginvh_view2);
			this.border_rows_view2.Controls.Add(this.label7);
			this.border_rows_view2.Controls.Add(this.checkButton_vehicleKilometersAtMidnight_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_vehicle_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_overTimeSaldoLaw_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_optionalTime_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_vehicleEndKilometers_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_vehicleBeginKilometers_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_vehicleDrivenKilometers_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_overTimeSaldo_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_overTime_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_shouldTime_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_relevantSoldTime_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_absTimeType_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_abscenceTime_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_optTimeType_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_driveInterruptTime_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_presenceTime_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_pauses_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_totalWorkTime_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_standByTime_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_workTime_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_driveTime_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_end_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_begin_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_weekDay_view2);
			this.border_rows_view2.Controls.Add(this.checkButton_staticDate_view2);
			this.border_rows_view2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_rows_view2.Location = new System.Drawing.Point(0, 0);
			this.border_rows_view2.Name = "border_rows_view2";
			this.border_rows_view2.Size = new System.Drawing.Size(150, 150);
			this.border_rows_view2.TabIndex = 4;
			this.border_rows_view2.TabStop = false;

			this.checkButton_Remarks_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_Remarks_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_Remarks_view2.Location = new System.Drawing.Point(147, 120);
			this.checkButton_Remarks_view2.Name = "checkButton_Remarks_view2";
			this.checkButton_Remarks_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_Remarks_view2.TabIndex = 101;
			this.checkButton_Remarks_view2.Text = TextResources.GetText(1917, "25: Bemerkungen");

			this.checkButton_balanceHoliday_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_balanceHoliday_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_balanceHoliday_view2.Location = new System.Drawing.Point(7, 320);
			this.checkButton_balanceHoliday_view2.Name = "checkButton_balanceHoliday_view2";
			this.checkButton_balanceHoliday_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_balanceHoliday_view2.TabIndex = 100;
			this.checkButton_balanceHoliday_view2.Text = TextResources.GetText(1904, "15: Saldo Urlaub");

			this.checkButton_vehicleEndKilometersvh_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleEndKilometersvh_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleEndKilometersvh_view2.Location = new System.Drawing.Point(147, 400);
			this.checkButton_vehicleEndKilometersvh_view2.Name = "checkButton_vehicleEndKilometersvh_view2";
			this.checkButton_vehicleEndKilometersvh_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleEndKilometersvh_view2.TabIndex = 99;
			this.checkButton_vehicleEndKilometersvh_view2.Text = TextResources.GetText(1905, "37: Fzg. Ende km");

			this.checkButton_vehicleBeginKilometersvh_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleBeginKilometersvh_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleBeginKilometersvh_view2.Location = new System.Drawing.Point(147, 380);
			this.checkButton_vehicleBeginKilometersvh_view2.Name = "checkButton_vehicleBeginKilometersvh_view2";
			this.checkButton_vehicleBeginKilometersvh_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleBeginKilometersvh_view2.TabIndex = 98;
			this.checkButton_vehicleBeginKilometersvh_view2.Text = TextResources.GetText(1906, "36: Fzg. Anfang km");

			this.checkButton_vehicleDrivenKilometersvh_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleDrivenKilometersvh_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleDrivenKilometersvh_view2.Location = new System.Drawing.Point(147, 360);
			this.checkButton_vehicleDrivenKilometersvh_view2.Name = "checkButton_vehicleDrivenKilometersvh_view2";
			this.checkButton_vehicleDrivenKilometersvh_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleDrivenKilometersvh_view2.TabIndex = 97;
			this.checkButton_vehicleDrivenKilometersvh_view2.Text = TextResources.GetText(1907, "35: Fzg. gefahrene km");

			this.checkButton_presenceTimevh_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_presenceTimevh_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_presenceTimevh_view2.Location = new System.Drawing.Point(147, 340);
			this.checkButton_presenceTimevh_view2.Name = "checkButton_presenceTimevh_view2";
			this.checkButton_presenceTimevh_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_presenceTimevh_view2.TabIndex = 96;
			this.checkButton_presenceTimevh_view2.Text = TextResources.GetText(1908, "34: Präsenzzeit");

			this.checkButton_pausesvh_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_pausesvh_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_pausesvh_view2.Location = new System.Drawing.Point(147, 320);
			this.checkButton_pausesvh_view2.Name = "checkButton_pausesvh_view2";
			this.checkButton_pausesvh_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_pausesvh_view2.TabIndex = 95;
			this.checkButton_pausesvh_view2.Text = TextResources.GetText(1909, "33: Pausen");

			this.checkButton_steerWorkStandTimevh_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_steerWorkStandTimevh_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_steerWorkStandTimevh_view2.Location = new System.Drawing.Point(147, 300);
			this.checkButton_steerWorkStandTimevh_view2.Name = "checkButton_steerWorkStandTimevh_view2";
			this.checkButton_steerWorkStandTimevh_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_steerWorkStandTimevh_view2.TabIndex = 94;
			this.checkButton_steerWorkStandTimevh_view2.Text = TextResources.GetText(1910, "32: Lenk+Arbeit+Standzt");

			this.checkButton_standByTimevh_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_standByTimevh_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_standByTimevh_view2.Location = new System.Drawing.Point(147, 280);
			this.checkButton_standByTimevh_view2.Name = "checkButton_standByTimevh_view2";
			this.checkButton_standByTimevh_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_standByTimevh_view2.TabIndex = 93;
			this.checkButton_standByTimevh_view2.Text = TextResources.GetText(1911, "31: Standzeit");

			this.checkButton_workTimevh_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_workTimevh_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_workTimevh_view2.Location = new System.Drawing.Point(147, 260);
			this.checkButton_workTimevh_view2.Name = "checkButton_workTimevh_view2";
			this.checkButton_workTimevh_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_workTimevh_view2.TabIndex = 92;
			this.checkButton_workTimevh_view2.Text = TextResources.GetText(1912, "30: Arbeitszeit");

			this.checkButton_driveTimevh_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_driveTimevh_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_driveTimevh_view2.Location = new System.Drawing.Point(147, 240);
			this.checkButton_driveTimevh_view2.Name = "checkButton_driveTimevh_view2";
			this.checkButton_driveTimevh_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_driveTimevh_view2.TabIndex = 91;
			this.checkButton_driveTimevh_view2.Text = TextResources.GetText(1913, "29: Lenkzeit");

			this.checkButton_endvh_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_endvh_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_endvh_view2.Location = new System.Drawing.Point(147, 220);
			this.checkButton_endvh_view2.Name = "checkButton_endvh_view2";
			this.checkButton_endvh_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_endvh_view2.TabIndex = 90;
			this.checkButton_endvh_view2.Text = TextResources.GetText(1914, "28: Ende");

			this.checkButton_beginvh_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_beginvh_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_beginvh_view2.Location = new System.Drawing.Point(147, 200);
			this.checkButton_beginvh_view2.Name = "checkButton_beginvh_view2";
			this.checkButton_beginvh_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_beginvh_view2.TabIndex = 89;
			this.checkButton_beginvh_view2.Text = TextResources.GetText(1915, "27: Anfang");

			// label7
			this.label7.Location = new System.Drawing.Point(147, 160);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(91, 14);
			this.label7.TabIndex = 88;
			this.label7.Text = TextResources.GetText(963, "Fahrzeugliste:");
			// checkButton_vehicleKilometersAtMidnight_view2
			this.checkButton_vehicleKilometersAtMidnight_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleKilometersAtMidnight_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleKilometersAtMidnight_view2.Location = new System.Drawing.Point(147, 100);
			this.checkButton_vehicleKilometersAtMidnight_view2.Name = "checkButton_vehicleKilometersAtMidnight_view2";
			this.checkButton_vehicleKilometersAtMidnight_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleKilometersAtMidnight_view2.TabIndex = 87;
			this.checkButton_vehicleKilometersAtMidnight_view2.Text = TextResources.GetText(1894, "24: Fzg. 0 Uhr km");
			// checkButton_vehicle_view2
			this.checkButton_vehicle_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicle_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicle_view2.Location = new System.Drawing.Point(147, 180);
			this.checkButton_vehicle_view2.Name = "checkButton_vehicle_view2";
			this.checkButton_vehicle_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicle_view2.TabIndex = 86;
			this.checkButton_vehicle_view2.Text = TextResources.GetText(1916, "26: Fahrzeug");
			// checkButton_overTimeSaldoLaw_view2
			this.checkButton_overTimeSaldoLaw_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_overTimeSaldoLaw_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_overTimeSaldoLaw_view2.Location = new System.Drawing.Point(147, 20);
			this.checkButton_overTimeSaldoLaw_view2.Name = "checkButton_overTimeSaldoLaw_view2";
			this.checkButton_overTimeSaldoLaw_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_overTimeSaldoLaw_view2.TabIndex = 25;
			this.checkButton_overTimeSaldoLaw_view2.Text = TextResources.GetText(1896, "20: Gesetzliche Überzeit");
			// checkButton_optionalTime_view2
			this.checkButton_optionalTime_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_optionalTime_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_optionalTime_view2.Location = new System.Drawing.Point(7, 240);
			this.checkButton_optionalTime_view2.Name = "checkButton_optionalTime_view2";
			this.checkButton_optionalTime_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_optionalTime_view2.TabIndex = 24;
			this.checkButton_optionalTime_view2.Text = TextResources.GetText(743, "11: Zusatz-Zeit");
			// checkButton_vehicleEndKilometers_view2
			this.checkButton_vehicleEndKilometers_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleEndKilometers_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleEndKilometers_view2.Location = new System.Drawing.Point(147, 80);
			this.checkButton_vehicleEndKilometers_view2.Name = "checkButton_vehicleEndKilometers_view2";
			this.checkButton_vehicleEndKilometers_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleEndKilometers_view2.TabIndex = 22;
			this.checkButton_vehicleEndKilometers_view2.Text = TextResources.GetText(1897, "23: Fzg. Ende km");
			// checkButton_vehicleBeginKilometers_view2
			this.checkButton_vehicleBeginKilometers_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleBeginKilometers_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleBeginKilometers_view2.Location = new System.Drawing.Point(147, 60);
			this.checkButton_vehicleBeginKilometers_view2.Name = "checkButton_vehicleBeginKilometers_view2";
			this.checkButton_vehicleBeginKilometers_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleBeginKilometers_view2.TabIndex = 21;
			this.checkButton_vehicleBeginKilometers_view2.Text = TextResources.GetText(1898, "22: Fzg. Anfang km");
			// checkButton_vehicleDrivenKilometers_view2
			this.checkButton_vehicleDrivenKilometers_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleDrivenKilometers_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleDrivenKilometers_view2.Location = new System.Drawing.Point(147, 40);
			this.checkButton_vehicleDrivenKilometers_view2.Name = "checkButton_vehicleDrivenKilometers_view2";
			this.checkButton_vehicleDrivenKilometers_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleDrivenKilometers_view2.TabIndex = 20;
			this.checkButton_vehicleDrivenKilometers_view2.Text = TextResources.GetText(1899, "21: Fzg. gefahrene km");
			// checkButton_overTimeSaldo_view2
			this.checkButton_overTimeSaldo_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_overTimeSaldo_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_overTimeSaldo_view2.Location = new System.Drawing.Point(7, 400);
			this.checkButton_overTimeSaldo_view2.Name = "checkButton_overTimeSaldo_view2";
			this.checkButton_overTimeSaldo_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_overTimeSaldo_view2.TabIndex = 18;
			this.checkButton_overTimeSaldo_view2.Text = TextResources.GetText(1900, "19: Überzeit Saldo");
			// checkButton_overTime_view2
			this.checkButton_overTime_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_overTime_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_overTime_view2.Location = new System.Drawing.Point(7, 380);
			this.checkButton_overTime_view2.Name = "checkButton_overTime_view2";
			this.checkButton_overTime_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_overTime_view2.TabIndex = 17;
			this.checkButton_overTime_view2.Text = TextResources.GetText(1901, "18: Überzeit");
			// checkButton_shouldTime_view2
			this.checkButton_shouldTime_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_shouldTime_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_shouldTime_view2.Location = new System.Drawing.Point(7, 360);
			this.checkButton_shouldTime_view2.Name = "checkButton_shouldTime_view2";
			this.checkButton_shouldTime_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_shouldTime_view2.TabIndex = 16;
			this.checkButton_shouldTime_view2.Text = TextResources.GetText(1902, "17: Sollzeit");
			// checkButton_relevantSoldTime_view2
			this.checkButton_relevantSoldTime_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_relevantSoldTime_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_relevantSoldTime_view2.Location = new System.Drawing.Point(7, 340);
			this.checkButton_relevantSoldTime_view2.Name = "checkButton_relevantSoldTime_view2";
			this.checkButton_relevantSoldTime_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_relevantSoldTime_view2.TabIndex = 15;
			this.checkButton_relevantSoldTime_view2.Text = TextResources.GetText(1903, "16: Lohnrelevante Zeit");
			// checkButton_absTimeType_view2
			this.checkButton_absTimeType_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_absTimeType_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_absTimeType_view2.Location = new System.Drawing.Point(7, 300);
			this.checkButton_absTimeType_view2.Name = "checkButton_absTimeType_view2";
			this.checkButton_absTimeType_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_absTimeType_view2.TabIndex = 14;
			this.checkButton_absTimeType_view2.Text = TextResources.GetText(752, "14: AbsenzzeitTyp");
			// checkButton_abscenceTime_view2
			this.checkButton_abscenceTime_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_abscenceTime_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_abscenceTime_view2.Location = new System.Drawing.Point(7, 280);
			this.checkButton_abscenceTime_view2.Name = "checkButton_abscenceTime_view2";
			this.checkButton_abscenceTime_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_abscenceTime_view2.TabIndex = 13;
			this.checkButton_abscenceTime_view2.Text = TextResources.GetText(753, "13: Absenzzeit");
			// checkButton_optTimeType_view2
			this.checkButton_optTimeType_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_optTimeType_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_optTimeType_view2.Location = new System.Drawing.Point(7, 260);
			this.checkButton_optTimeType_view2.Name = "checkButton_optTimeType_view2";
			this.checkButton_optTimeType_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_optTimeType_view2.TabIndex = 12;
			this.checkButton_optTimeType_view2.Text = TextResources.GetText(754, "12: ZusatzzeitTyp");
			// checkButton_driveInterruptTime_view2
			this.checkButton_driveInterruptTime_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_driveInterruptTime_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_driveInterruptTime_view2.Location = new System.Drawing.Point(7, 220);
			this.checkButton_driveInterruptTime_view2.Name = "checkButton_driveInterruptTime_view2";
			this.checkButton_driveInterruptTime_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_driveInterruptTime_view2.TabIndex = 11;
			this.checkButton_driveInterruptTime_view2.Text = TextResources.GetText(993, "10: Ruhezeit");
			// checkButton_presenceTime_view2
			this.checkButton_presenceTime_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_presenceTime_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_presenceTime_view2.Location = new System.Drawing.Point(7, 200);
			this.checkButton_presenceTime_view2.Name = "checkButton_presenceTime_view2";
			this.checkButton_presenceTime_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_presenceTime_view2.TabIndex = 10;
			this.checkButton_presenceTime_view2.Text = TextResources.GetText(1518, "9: Präsenzzeit");
			// checkButton_pauses_view2
			this.checkButton_pauses_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_pauses_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_pauses_view2.Location = new System.Drawing.Point(7, 180);
			this.checkButton_pauses_view2.Name = "checkButton_pauses_view2";
			this.checkButton_pauses_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_pauses_view2.TabIndex = 9;
			this.checkButton_pauses_view2.Text = TextResources.GetText(643, "8: Pausen");
			// checkButton_totalWorkTime_view2
			this.checkButton_totalWorkTime_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_totalWorkTime_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_totalWorkTime_view2.Location = new System.Drawing.Point(7, 160);
			this.checkButton_totalWorkTime_view2.Name = "checkButton_totalWorkTime_view2";
			this.checkButton_totalWorkTime_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_totalWorkTime_view2.TabIndex = 7;
			this.checkButton_totalWorkTime_view2.Text = TextResources.GetText(1943, "7: Gesamtzeit");
			// checkButton_standByTime_view2
			this.checkButton_standByTime_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_standByTime_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_standByTime_view2.Location = new System.Drawing.Point(7, 140);
			this.checkButton_standByTime_view2.Name = "checkButton_standByTime_view2";
			this.checkButton_standByTime_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_standByTime_view2.TabIndex = 6;
			this.checkButton_standByTime_view2.Text = TextResources.GetText(645, "6: Standzeit");
			// checkButton_workTime_view2
			this.checkButton_workTime_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_workTime_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_workTime_view2.Location = new System.Drawing.Point(7, 120);
			this.checkButton_workTime_view2.Name = "checkButton_workTime_view2";
			this.checkButton_workTime_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_workTime_view2.TabIndex = 5;
			this.checkButton_workTime_view2.Text = TextResources.GetText(646, "5: Arbeitszeit");
			// checkButton_driveTime_view2
			this.checkButton_driveTime_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_driveTime_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_driveTime_view2.Location = new System.Drawing.Point(7, 100);
			this.checkButton_driveTime_view2.Name = "checkButton_driveTime_view2";
			this.checkButton_driveTime_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_driveTime_view2.TabIndex = 4;
			this.checkButton_driveTime_view2.Text = TextResources.GetText(647, "4: Lenkzeit");
			// checkButton_end_view2
			this.checkButton_end_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_end_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_end_view2.Location = new System.Drawing.Point(7, 80);
			this.checkButton_end_view2.Name = "checkButton_end_view2";
			this.checkButton_end_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_end_view2.TabIndex = 3;
			this.checkButton_end_view2.Text = TextResources.GetText(648, "3: Ende");
			// checkButton_begin_view2
			this.checkButton_begin_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_begin_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_begin_view2.Location = new System.Drawing.Point(7, 60);
			this.checkButton_begin_view2.Name = "checkButton_begin_view2";
			this.checkButton_begin_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_begin_view2.TabIndex = 2;
			this.checkButton_begin_view2.Text = TextResources.GetText(649, "2: Anfang");
			// checkButton_weekDay_view2
			this.checkButton_weekDay_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_weekDay_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_weekDay_view2.Location = new System.Drawing.Point(7, 40);
			this.checkButton_weekDay_view2.Name = "checkButton_weekDay_view2";
			this.checkButton_weekDay_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_weekDay_view2.TabIndex = 1;
			this.checkButton_weekDay_view2.Text = TextResources.GetText(650, "1: Wochentag");
			// checkButton_staticDate_view2
			this.checkButton_staticDate_view2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_staticDate_view2.Checked = true;
			this.checkButton_staticDate_view2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkButton_staticDate_view2.Enabled = false;
			this.checkButton_staticDate_view2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_staticDate_view2.Location = new System.Drawing.Point(7, 20);
			this.checkButton_staticDate_view2.Name = "checkButton_staticDate_view2";
			this.checkButton_staticDate_view2.Size = new System.Drawing.Size(132, 19);
			this.checkButton_staticDate_view2.TabIndex = 0;
			this.checkButton_staticDate_view2.Text = TextResources.GetText(651, "0: Datum (fest)");

			// Print
			this.pane_print_view2.Controls.Add(this.border_printer_view2);
			this.pane_print_view2.ImageIndex = 2;
			this.pane_print_view2.Name = "pane_print_view2";
			this.pane_print_view2.SelectedImageIndex = 2;
			this.pane_print_view2.Text = TextResources.GetText(343, "Drucken");

			this.border_printer_view2.Controls.Add(this.button_showKeyWords_view2);
			this.border_printer_view2.Controls.Add(this.button_resetDefaults_view2);
			this.border_printer_view2.Controls.Add(this.label_footer_view2);
			this.border_printer_view2.Controls.Add(this.textBox_footer_right_view2);
			this.border_printer_view2.Controls.Add(this.textBox_footer_middle_view2);
			this.border_printer_view2.Controls.Add(this.textBox_footer_left_view2);
			this.border_printer_view2.Controls.Add(this.label_header_view2);
			this.border_printer_view2.Controls.Add(this.textBox_header_right_view2);
			this.border_printer_view2.Controls.Add(this.textBox_header_middle_view2);
			this.border_printer_view2.Controls.Add(this.textBox_header_left_view2);
			this.border_printer_view2.Controls.Add(this.comboBox_selectedPrinter_view2);
			this.border_printer_view2.Controls.Add(this.label_printer_view2);
			this.border_printer_view2.Controls.Add(this.dropDownPanel_orientation_view2);
			this.border_printer_view2.Controls.Add(this.dropDownPanel_sideBorders_view2);
			this.border_printer_view2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_printer_view2.Location = new System.Drawing.Point(0, 0);
			this.border_printer_view2.Name = "border_printer_view2";
			this.border_printer_view2.Size = new System.Drawing.Size(150, 150);
			this.border_printer_view2.TabIndex = 3;
			this.border_printer_view2.TabStop = false;
			// button_showKeyWords_view2
			this.button_showKeyWords_view2.Location = new System.Drawing.Point(8, 200);
			this.button_showKeyWords_view2.Name = "button_showKeyWords_view2";
			this.button_showKeyWords_view2.Size = new System.Drawing.Size(120, 18);
			this.button_showKeyWords_view2.TabIndex = 18;
			this.button_showKeyWords_view2.Text = TextResources.GetText(1510, "Schlüsselwörter...");
			this.button_showKeyWords_view2.Click += new System.EventHandler(this.button_showKeyWords_view2_Click);

			this.button_resetDefaults_view2.Location = new System.Drawing.Point(132, 200);
			this.button_resetDefaults_view2.Name = "button_resetDefaults_view2";
			this.button_resetDefaults_view2.Size = new System.Drawing.Size(152, 18);
			this.button_resetDefaults_view2.TabIndex = 17;
			this.button_resetDefaults_view2.Text = TextResources.GetText(653, "Standard wiederherstellen");
			this.button_resetDefaults_view2.Click += new System.EventHandler(this.button_resetDefaults_view2_Click);

			// label_footer_view2
			this.label_footer_view2.Location = new System.Drawing.Point(8, 144);
			this.label_footer_view2.Name = "label_footer_view2";
			this.label_footer_view2.Size = new System.Drawing.Size(80, 16);
			this.label_footer_view2.TabIndex = 16;
			this.label_footer_view2.Text = TextResources.GetText(589, "Fusszeile");
			// textBox_footer_right_view2
			this.textBox_footer_right_view2.Location = new System.Drawing.Point(192, 160);
			this.textBox_footer_right_view2.Name = "textBox_footer_right_view2";
			this.textBox_footer_right_view2.Size = new System.Drawing.Size(91, 20);
			this.textBox_footer_right_view2.TabIndex = 15;
			this.textBox_footer_right_view2.Enter += new System.EventHandler(this.textBox_footer_right_view2_Enter);
			// textBox_footer_middle_view2
			this.textBox_footer_middle_view2.Location = new System.Drawing.Point(100, 160);
			this.textBox_footer_middle_view2.Name = "textBox_footer_middle_view2";
			this.textBox_footer_middle_view2.Size = new System.Drawing.Size(91, 20);
			this.textBox_footer_middle_view2.TabIndex = 14;
			this.textBox_footer_middle_view2.Enter += new System.EventHandler(this.textBox_footer_middle_view2_Enter);
			// textBox_footer_left_view2
			this.textBox_footer_left_view2.Location = new System.Drawing.Point(8, 160);
			this.textBox_footer_left_view2.Name = "textBox_footer_left_view2";
			this.textBox_footer_left_view2.Size = new System.Drawing.Size(91, 20);
			this.textBox_footer_left_view2.TabIndex = 13;
			this.textBox_footer_left_view2.Enter += new System.EventHandler(this.textBox_footer_left_view2_Enter);
			// label_header_view2
			this.label_header_view2.Location = new System.Drawing.Point(8, 104);
			this.label_header_view2.Name = "label_header_view2";
			this.label_header_view2.Size = new System.Drawing.Size(80, 16);
			this.label_header_view2.TabIndex = 12;
			this.label_header_view2.Text = TextResources.GetText(590, "Kopfzeile");
			// textBox_header_right_view2
			this.textBox_header_right_view2.Location = new System.Drawing.Point(192, 120);
			this.textBox_header_right_view2.Name = "textBox_header_right_view2";
			this.textBox_header_right_view2.Size = new System.Drawing.Size(91, 20);
			this.textBox_header_right_view2.TabIndex = 11;
			this.textBox_header_right_view2.Enter += new System.EventHandler(this.textBox_header_right_view2_Enter);
			// textBox_header_middle_view2
			this.textBox_header_middle_view2.Location = new System.Drawing.Point(100, 120);
			this.textBox_header_middle_view2.Name = "textBox_header_middle_view2";
			this.textBox_header_middle_view2.Size = new System.Drawing.Size(91, 20);
			this.textBox_header_middle_view2.TabIndex = 10;
			this.textBox_header_middle_view2.Enter += new System.EventHandler(this.textBox_header_middle_view2_Enter);
			// textBox_header_left_view2
			this.textBox_header_left_view2.Location = new System.Drawing.Point(8, 120);
			this.textBox_header_left_view2.Name = "textBox_header_left_view2";
			this.textBox_header_left_view2.Size = new System.Drawing.Size(91, 20);
			this.textBox_header_left_view2.TabIndex = 9;
			this.textBox_header_left_view2.Enter += new System.EventHandler(this.textBox_header_left_view2_Enter);
			// comboBox_selectedPrinter_view2
			this.comboBox_selectedPrinter_view2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
			this.comboBox_selectedPrinter_view2.Location = new System.Drawing.Point(8, 28);
			this.comboBox_selectedPrinter_view2.Name = "comboBox_selectedPrinter_view2";
			this.comboBox_selectedPrinter_view2.Size = new System.Drawing.Size(135, 21);
			this.comboBox_selectedPrinter_view2.TabIndex = 5;
			// label_printer_view2
			this.label_printer_view2.Location = new System.Drawing.Point(8, 12);
			this.label_printer_view2.Name = "label_printer_view2";
			this.label_printer_view2.Size = new System.Drawing.Size(104, 16);
			this.label_printer_view2.TabIndex = 6;
			this.label_printer_view2.Text = TextResources.GetText(591, "Drucker");
			// dropDownPanel_orientation_view2
			this.dropDownPanel_orientation_view2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
			this.dropDownPanel_orientation_view2.AutoCollapseDelay = -1;
			this.dropDownPanel_orientation_view2.Controls.Add(this.groupBox_color_view2);
			this.dropDownPanel_orientation_view2.Controls.Add(this.groupBox_orientation_view2);
			this.dropDownPanel_orientation_view2.EnableHeaderMenu = true;
			this.dropDownPanel_orientation_view2.ExpandAnimationSpeed = DradeVik.Windows.Forms.Controls.AnimationSpeed.Medium;
			this.dropDownPanel_orientation_view2.Expanded = true;
			this.dropDownPanel_orientation_view2.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.dropDownPanel_orientation_view2.HeaderHeight = 20;
			this.dropDownPanel_orientation_view2.HeaderIconNormal = null;
			this.dropDownPanel_orientation_view2.HeaderIconOver = null;
			this.dropDownPanel_orientation_view2.HeaderText = "Ausrichtung / Farbe";
			this.dropDownPanel_orientation_view2.HomeLocation = new System.Drawing.Point(8, 80);
			this.dropDownPanel_orientation_view2.HotTrackStyle = DradeVik.Windows.Forms.Controls.HotTrackStyle.Border;
			this.dropDownPanel_orientation_view2.Location = new System.Drawing.Point(8, 80);
			this.dropDownPanel_orientation_view2.ManageControls = false;
			this.dropDownPanel_orientation_view2.Moveable = false;
			this.dropDownPanel_orientation_view2.Name = "dropDownPanel_orientation_view2";
			this.dropDownPanel_orientation_view2.RoundedCorners = true;
			this.dropDownPanel_orientation_view2.Size = new System.Drawing.Size(135, 136);
			this.dropDownPanel_orientation_view2.TabIndex = 8;
			// groupBox_color_view2
			this.groupBox_color_view2.Controls.Add(this.radioButton_printColor_view2);
			this.groupBox_color_view2.Controls.Add(this.radioButton_printSW_view2);
			this.groupBox_color_view2.Controls.Add(this.pictureBox_printColor_view2);
			this.groupBox_color_view2.Controls.Add(this.pictureBox_printSW_view2);
			this.groupBox_color_view2.Location = new System.Drawing.Point(134, 23);
			this.groupBox_color_view2.Name = "groupBox_color_view2";
			this.groupBox_color_view2.Size = new System.Drawing.Size(138, 112);
			this.groupBox_color_view2.TabIndex = 15;
			this.groupBox_color_view2.TabStop = false;
			this.groupBox_color_view2.Text = TextResources.GetText(592, "Farbe");
			// radioButton_printColor_view2
			this.radioButton_printColor_view2.Checked = true;
			this.radioButton_printColor_view2.Location = new System.Drawing.Point(24, 84);
			this.radioButton_printColor_view2.Name = "radioButton_printColor_view2";
			this.radioButton_printColor_view2.Size = new System.Drawing.Size(56, 16);
			this.radioButton_printColor_view2.TabIndex = 17;
			this.radioButton_printColor_view2.TabStop = true;
			this.radioButton_printColor_view2.Text = TextResources.GetText(593, "Farbig");
			// radioButton_printSW_view2
			this.radioButton_printSW_view2.Location = new System.Drawing.Point(86, 84);
			this.radioButton_printSW_view2.Name = "radioButton_printSW_view2";
			this.radioButton_printSW_view2.Size = new System.Drawing.Size(46, 16);
			this.radioButton_printSW_view2.TabIndex = 16;
			this.radioButton_printSW_view2.Text = TextResources.GetText(594, "S/W");
			// pictureBox_printColor_view2
			this.pictureBox_printColor_view2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_printColor_view2.Image")));
			this.pictureBox_printColor_view2.Location = new System.Drawing.Point(24, 24);
			this.pictureBox_printColor_view2.Name = "pictureBox_printColor_view2";
			this.pictureBox_printColor_view2.Size = new System.Drawing.Size(36, 52);
			this.pictureBox_printColor_view2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_printColor_view2.TabIndex = 15;
			this.pictureBox_printColor_view2.TabStop = false;
			// pictureBox_printSW_view2
			this.pictureBox_printSW_view2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_printSW_view2.Image")));
			this.pictureBox_printSW_view2.Location = new System.Drawing.Point(88, 24);
			this.pictureBox_printSW_view2.Name = "pictureBox_printSW_view2";
			this.pictureBox_printSW_view2.Size = new System.Drawing.Size(36, 52);
			this.pictureBox_printSW_view2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_printSW_view2.TabIndex = 14;
			this.pictureBox_printSW_view2.TabStop = false;
			// groupBox_orientation_view2
			this.groupBox_orientation_view2.Controls.Add(this.radioButton_landscape_view2);
			this.groupBox_orientation_view2.Controls.Add(this.radioButton_portrait_view2);
			this.groupBox_orientation_view2.Controls.Add(this.pictureBox_landscape_view2);
			this.groupBox_orientation_view2.Controls.Add(this.pictureBox_portrait_view2);
			this.groupBox_orientation_view2.Location = new System.Drawing.Point(1, 23);
			this.groupBox_orientation_view2.Name = "groupBox_orientation_view2";
			this.groupBox_orientation_view2.Size = new System.Drawing.Size(134, 112);
			this.groupBox_orientation_view2.TabIndex = 14;
			this.groupBox_orientation_view2.TabStop = false;
			this.groupBox_orientation_view2.Text = TextResources.GetText(595, "Ausrichtung");
			// radioButton_landscape_view2
			this.radioButton_landscape_view2.Location = new System.Drawing.Point(74, 86);
			this.radioButton_landscape_view2.Name = "radioButton_landscape_view2";
			this.radioButton_landscape_view2.Size = new System.Drawing.Size(56, 16);
			this.radioButton_landscape_view2.TabIndex = 11;
			this.radioButton_landscape_view2.Text = TextResources.GetText(596, "Quer");
			// radioButton_portrait_view2
			this.radioButton_portrait_view2.Checked = true;
			this.radioButton_portrait_view2.Location = new System.Drawing.Point(8, 86);
			this.radioButton_portrait_view2.Name = "radioButton_portrait_view2";
			this.radioButton_portrait_view2.Size = new System.Drawing.Size(56, 16);
			this.radioButton_portrait_view2.TabIndex = 10;
			this.radioButton_portrait_view2.TabStop = true;
			this.radioButton_portrait_view2.Text = TextResources.GetText(597, "Hoch");
			// pictureBox_landscape_view2
			this.pictureBox_landscape_view2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_landscape_view2.Image")));
			this.pictureBox_landscape_view2.Location = new System.Drawing.Point(67, 32);
			this.pictureBox_landscape_view2.Name = "pictureBox_landscape_view2";
			this.pictureBox_landscape_view2.Size = new System.Drawing.Size(52, 36);
			this.pictureBox_landscape_view2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_landscape_view2.TabIndex = 9;
			this.pictureBox_landscape_view2.TabStop = false;
			// pictureBox_portrait_view2
			this.pictureBox_portrait_view2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_portrait_view2.Image")));
			this.pictureBox_portrait_view2.Location = new System.Drawing.Point(14, 24);
			this.pictureBox_portrait_view2.Name = "pictureBox_portrait_view2";
			this.pictureBox_portrait_view2.Size = new System.Drawing.Size(36, 52);
			this.pictureBox_portrait_view2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_portrait_view2.TabIndex = 8;
			this.pictureBox_portrait_view2.TabStop = false;
			// dropDownPanel_sideBorders_view2
			this.dropDownPanel_sideBorders_view2.AllowDrop = true;
			this.dropDownPanel_sideBorders_view2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
			this.dropDownPanel_sideBorders_view2.AutoCollapseDelay = -1;
			this.dropDownPanel_sideBorders_view2.Controls.Add(this.label_border_top_view2);
			this.dropDownPanel_sideBorders_view2.Controls.Add(this.label_border_right_view2);
			this.dropDownPanel_sideBorders_view2.Controls.Add(this.label_border_left_view2);
			this.dropDownPanel_sideBorders_view2.Controls.Add(this.textBox_border_bottom_view2);
			this.dropDownPanel_sideBorders_view2.Controls.Add(this.textBox_border_top_view2);
			this.dropDownPanel_sideBorders_view2.Controls.Add(this.textBox_border_right_view2);
			this.dropDownPanel_sideBorders_view2.Controls.Add(this.textBox_border_left_view2);
			this.dropDownPanel_sideBorders_view2.Controls.Add(this.pictureBox_sideBorders_view2);
			this.dropDownPanel_sideBorders_view2.Controls.Add(this.label_border_bottom_view2);
			this.dropDownPanel_sideBorders_view2.EnableHeaderMenu = true;
			this.dropDownPanel_sideBorders_view2.ExpandAnimationSpeed = DradeVik.Windows.Forms.Controls.AnimationSpeed.Medium;
			this.dropDownPanel_sideBorders_view2.Expanded = true;
			this.dropDownPanel_sideBorders_view2.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.dropDownPanel_sideBorders_view2.HeaderHeight = 20;
			this.dropDownPanel_sideBorders_view2.HeaderIconNormal = null;
			this.dropDownPanel_sideBorders_view2.HeaderIconOver = null;
			this.dropDownPanel_sideBorders_view2.HeaderText = "Seitenränder (0-50mm)";
			this.dropDownPanel_sideBorders_view2.HomeLocation = new System.Drawing.Point(8, 56);
			this.dropDownPanel_sideBorders_view2.HotTrackStyle = DradeVik.Windows.Forms.Controls.HotTrackStyle.Border;
			this.dropDownPanel_sideBorders_view2.Location = new System.Drawing.Point(8, 56);
			this.dropDownPanel_sideBorders_view2.ManageControls = true;
			this.dropDownPanel_sideBorders_view2.Moveable = false;
			this.dropDownPanel_sideBorders_view2.Name = "dropDownPanel_sideBorders_view2";
			this.dropDownPanel_sideBorders_view2.RoundedCorners = true;
			this.dropDownPanel_sideBorders_view2.Size = new System.Drawing.Size(135, 160);
			this.dropDownPanel_sideBorders_view2.TabIndex = 7;
			// label_border_top_view2
			this.label_border_top_view2.Location = new System.Drawing.Point(80, 34);
			this.label_border_top_view2.Name = "label_border_top_view2";
			this.label_border_top_view2.Size = new System.Drawing.Size(32, 16);
			this.label_border_top_view2.TabIndex = 8;
			this.label_border_top_view2.Text = TextResources.GetText(598, "Oben");
			// label_border_right_view2
			this.label_border_right_view2.Location = new System.Drawing.Point(176, 64);
			this.label_border_right_view2.Name = "label_border_right_view2";
			this.label_border_right_view2.Size = new System.Drawing.Size(40, 16);
			this.label_border_right_view2.TabIndex = 7;
			this.label_border_right_view2.Text = TextResources.GetText(599, "Rechts");
			// label_border_left_view2
			this.label_border_left_view2.Location = new System.Drawing.Point(48, 64);
			this.label_border_left_view2.Name = "label_border_left_view2";
			this.label_border_left_view2.Size = new System.Drawing.Size(32, 16);
			this.label_border_left_view2.TabIndex = 6;
			this.label_border_left_view2.Text = TextResources.GetText(600, "Links");
			// textBox_border_bottom_view2
			this.textBox_border_bottom_view2.Location = new System.Drawing.Point(112, 128);
			this.textBox_border_bottom_view2.MaxLength = 2;
			this.textBox_border_bottom_view2.Name = "textBox_border_bottom_view2";
			this.textBox_border_bottom_view2.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_bottom_view2.TabIndex = 5;
			// textBox_border_top_view2
			this.textBox_border_top_view2.Location = new System.Drawing.Point(112, 32);
			this.textBox_border_top_view2.MaxLength = 2;
			this.textBox_border_top_view2.Name = "textBox_border_top_view2";
			this.textBox_border_top_view2.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_top_view2.TabIndex = 4;
			// textBox_border_right_view2
			this.textBox_border_right_view2.Location = new System.Drawing.Point(176, 80);
			this.textBox_border_right_view2.MaxLength = 2;
			this.textBox_border_right_view2.Name = "textBox_border_right_view2";
			this.textBox_border_right_view2.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_right_view2.TabIndex = 3;
			// textBox_border_left_view2
			this.textBox_border_left_view2.Location = new System.Drawing.Point(48, 80);
			this.textBox_border_left_view2.MaxLength = 2;
			this.textBox_border_left_view2.Name = "textBox_border_left_view2";
			this.textBox_border_left_view2.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_left_view2.TabIndex = 2;
			// pictureBox_sideBorders_view2
			this.pictureBox_sideBorders_view2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_sideBorders_view2.Image")));
			this.pictureBox_sideBorders_view2.Location = new System.Drawing.Point(112, 56);
			this.pictureBox_sideBorders_view2.Name = "pictureBox_sideBorders_view2";
			this.pictureBox_sideBorders_view2.Size = new System.Drawing.Size(48, 64);
			this.pictureBox_sideBorders_view2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_sideBorders_view2.TabIndex = 1;
			this.pictureBox_sideBorders_view2.TabStop = false;
			// label_border_bottom_view2
			this.label_border_bottom_view2.Location = new System.Drawing.Point(76, 130);
			this.label_border_bottom_view2.Name = "label_border_bottom_view2";
			this.label_border_bottom_view2.Size = new System.Drawing.Size(38, 16);
			this.label_border_bottom_view2.TabIndex = 9;
			this.label_border_bottom_view2.Text = TextResources.GetText(601, "Unten");

			this.pane_driverOverview3.Controls.Add(this.border_view3);
			this.pane_driverOverview3.ImageIndex = -1;
			this.pane_driverOverview3.Name = "pane_driverOverview3";
			this.pane_driverOverview3.SelectedImageIndex = -1;
			this.pane_driverOverview3.Text = TextResources.GetText(2416, "3: Reserve");
			this.pane_driverOverview3.PaneNodes.Add(pane_layout_view3, 0, 2, 2);
			this.pane_driverOverview3.PaneNodes.Add(pane_rows_view3, 1, 2, 2);
			this.pane_driverOverview3.PaneNodes.Add(pane_print_view3, 2, 2, 2);

			this.border_view3.Controls.Add(this.checkBox_showVehicleDetail_view3);
			this.border_view3.Controls.Add(this.checkBox_showVUSpeed_view3);
			this.border_view3.Controls.Add(this.checkBox_showVehicleCollection_view3);
			this.border_view3.Controls.Add(this.checkBox_showNameAndCardId_view3);
			this.border_view3.Controls.Add(this.checkBox_showCaseId_view3);
			this.border_view3.Controls.Add(this.checkBox_showTitle_view3);
	}
}
}
