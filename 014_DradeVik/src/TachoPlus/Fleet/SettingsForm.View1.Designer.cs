using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DradeVik.Windows.Forms;
using DradeVik.Commons;
using DradeVik.Resources;
using DradeVik.Data;

namespace TachoPlus.Fleet
{
	public partial class SettingsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds the view 1 column and print controls and the view 2 panes; images come from the
		/// form's resources.
		/// </summary>
		private void InitializeComponentPart3()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
			// 
			// checkBox_infringements_view1
			// 
			this.checkBox_infringements_view1.Name = "checkBox_infringements_view1";
			this.checkBox_infringements_view1.Size = new System.Drawing.Size(240, 16);
			this.checkBox_infringements_view1.TabIndex = 9;
			this.checkBox_infringements_view1.Text = DradeVik.Resources.TextResources.GetText(1512,"Übertretungen");
			// 
			// checkBox_dailyGraphic_view1
			// 
			this.checkBox_dailyGraphic_view1.Location = new System.Drawing.Point(8, 56);
			this.checkBox_dailyGraphic_view1.Name = "checkBox_dailyGraphic_view1";
			this.checkBox_dailyGraphic_view1.Size = new System.Drawing.Size(16, 16);
			this.checkBox_dailyGraphic_view1.TabIndex = 8;
			this.checkBox_dailyGraphic_view1.CheckedChanged += new System.EventHandler(this.checkBox_dailyGraphic_view1_CheckedChanged);
			// 
			// comboBox_dayCount_view1
			// 
			this.comboBox_dayCount_view1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.comboBox_dayCount_view1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_dayCount_view1.Items.AddRange(new object[] {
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
			this.comboBox_dayCount_view1.Location = new System.Drawing.Point(8, 28);
			this.comboBox_dayCount_view1.Name = "comboBox_dayCount_view1";
			this.comboBox_dayCount_view1.Size = new System.Drawing.Size(135, 21);
			this.comboBox_dayCount_view1.TabIndex = 5;
			// 
			// label_dayCount_view1
			// 
			this.label_dayCount_view1.Location = new System.Drawing.Point(8, 12);
			this.label_dayCount_view1.Name = "label_dayCount_view1";
			this.label_dayCount_view1.Size = new System.Drawing.Size(104, 16);
			this.label_dayCount_view1.TabIndex = 6;
			this.label_dayCount_view1.Text = DradeVik.Resources.TextResources.GetText(617,"Anzahl Tage");
			// 
			// pane_rows_view1
			// 
			this.pane_rows_view1.Controls.Add(this.border_rows_view1);
			this.pane_rows_view1.ImageIndex = 2;
			this.pane_rows_view1.Name = "pane_rows_view1";
			this.pane_rows_view1.SelectedImageIndex = 2;
			this.pane_rows_view1.Text = DradeVik.Resources.TextResources.GetText(629,"Spalten");
			// 
			// border_rows_view1
			// 
			this.border_rows_view1.Controls.Add(this.checkButton_vehicleKilometersAtMidnight_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_vehicleEndKilometersvh_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_vehicleBeginKilometersvh_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_vehicleDrivenKilometersvh_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_presenceTimevh_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_pausesvh_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_steerWorkStandTimevh_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_standByTimevh_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_workTimevh_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_driveTimevh_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_endvh_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_beginvh_view1);
			this.border_rows_view1.Controls.Add(this.label3);
			this.border_rows_view1.Controls.Add(this.checkButton_vehicle_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_overTimeSaldoLaw_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_optionalTime_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_vehicleEndKilometers_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_vehicleBeginKilometers_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_vehicleDrivenKilometers_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_overTimeSaldo_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_overTime_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_shouldTime_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_relevantSoldTime_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_absTimeType_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_abscenceTime_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_optTimeType_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_driveInterruptTime_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_presenceTime_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_pauses_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_totalWorkTime_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_standByTime_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_workTime_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_driveTime_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_end_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_begin_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_weekDay_view1);
			this.border_rows_view1.Controls.Add(this.checkButton_staticDate_view1);
			this.border_rows_view1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_rows_view1.Location = new System.Drawing.Point(0, 0);
			this.border_rows_view1.Name = "border_rows_view1";
			this.border_rows_view1.Size = new System.Drawing.Size(150, 150);
			this.border_rows_view1.TabIndex = 3;
			this.border_rows_view1.TabStop = false;
			// 
			// checkButton_vehicleKilometersAtMidnight_view1
			// 
			this.checkButton_vehicleKilometersAtMidnight_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleKilometersAtMidnight_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleKilometersAtMidnight_view1.Location = new System.Drawing.Point(150, 98);
			this.checkButton_vehicleKilometersAtMidnight_view1.Name = "checkButton_vehicleKilometersAtMidnight_view1";
			this.checkButton_vehicleKilometersAtMidnight_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleKilometersAtMidnight_view1.TabIndex = 99;
			this.checkButton_vehicleKilometersAtMidnight_view1.Text = DradeVik.Resources.TextResources.GetText(951,"23: Fzg. 0 Uhr km");
			// 
			// checkButton_vehicleEndKilometersvh_view1
			// 
			this.checkButton_vehicleEndKilometersvh_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleEndKilometersvh_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleEndKilometersvh_view1.Location = new System.Drawing.Point(150, 392);
			this.checkButton_vehicleEndKilometersvh_view1.Name = "checkButton_vehicleEndKilometersvh_view1";
			this.checkButton_vehicleEndKilometersvh_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleEndKilometersvh_view1.TabIndex = 98;
			this.checkButton_vehicleEndKilometersvh_view1.Text = DradeVik.Resources.TextResources.GetText(952,"35: Fzg. Ende km");
			// 
			// checkButton_vehicleBeginKilometersvh_view1
			// 
			this.checkButton_vehicleBeginKilometersvh_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleBeginKilometersvh_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleBeginKilometersvh_view1.Location = new System.Drawing.Point(150, 371);
			this.checkButton_vehicleBeginKilometersvh_view1.Name = "checkButton_vehicleBeginKilometersvh_view1";
			this.checkButton_vehicleBeginKilometersvh_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleBeginKilometersvh_view1.TabIndex = 97;
			this.checkButton_vehicleBeginKilometersvh_view1.Text = DradeVik.Resources.TextResources.GetText(953,"34: Fzg. Anfang km");
			// 
			// checkButton_vehicleDrivenKilometersvh_view1
			// 
			this.checkButton_vehicleDrivenKilometersvh_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleDrivenKilometersvh_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleDrivenKilometersvh_view1.Location = new System.Drawing.Point(150, 350);
			this.checkButton_vehicleDrivenKilometersvh_view1.Name = "checkButton_vehicleDrivenKilometersvh_view1";
			this.checkButton_vehicleDrivenKilometersvh_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleDrivenKilometersvh_view1.TabIndex = 96;
			this.checkButton_vehicleDrivenKilometersvh_view1.Text =DradeVik.Resources.TextResources.GetText(954,"33: Fzg. gefahrene km");
			// 
			// checkButton_presenceTimevh_view1
			// 
			this.checkButton_presenceTimevh_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_presenceTimevh_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_presenceTimevh_view1.Location = new System.Drawing.Point(150, 329);
			this.checkButton_presenceTimevh_view1.Name = "checkButton_presenceTimevh_view1";
			this.checkButton_presenceTimevh_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_presenceTimevh_view1.TabIndex = 95;
			this.checkButton_presenceTimevh_view1.Text = DradeVik.Resources.TextResources.GetText(1514,"32: Präsenzzeit");
			// 
			// checkButton_pausesvh_view1
			// 
			this.checkButton_pausesvh_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_pausesvh_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_pausesvh_view1.Location = new System.Drawing.Point(150, 308);
			this.checkButton_pausesvh_view1.Name = "checkButton_pausesvh_view1";
			this.checkButton_pausesvh_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_pausesvh_view1.TabIndex = 94;
			this.checkButton_pausesvh_view1.Text = DradeVik.Resources.TextResources.GetText(956,"31: Pausen");
			// 
			// checkButton_steerWorkStandTimevh_view1
			// 
			this.checkButton_steerWorkStandTimevh_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_steerWorkStandTimevh_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_steerWorkStandTimevh_view1.Location = new System.Drawing.Point(150, 287);
			this.checkButton_steerWorkStandTimevh_view1.Name = "checkButton_steerWorkStandTimevh_view1";
			this.checkButton_steerWorkStandTimevh_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_steerWorkStandTimevh_view1.TabIndex = 93;
			this.checkButton_steerWorkStandTimevh_view1.Text =DradeVik.Resources.TextResources.GetText(957,"30: Lenk+Arbeit+Standzt");
			// 
			// checkButton_standByTimevh_view1
			// 
			this.checkButton_standByTimevh_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_standByTimevh_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_standByTimevh_view1.Location = new System.Drawing.Point(150, 266);
			this.checkButton_standByTimevh_view1.Name = "checkButton_standByTimevh_view1";
			this.checkButton_standByTimevh_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_standByTimevh_view1.TabIndex = 92;
			this.checkButton_standByTimevh_view1.Text = DradeVik.Resources.TextResources.GetText(958,"29: Standzeit");
			// 
			// checkButton_workTimevh_view1
			// 
			this.checkButton_workTimevh_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_workTimevh_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_workTimevh_view1.Location = new System.Drawing.Point(150, 245);
			this.checkButton_workTimevh_view1.Name = "checkButton_workTimevh_view1";
			this.checkButton_workTimevh_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_workTimevh_view1.TabIndex = 91;
			this.checkButton_workTimevh_view1.Text =DradeVik.Resources.TextResources.GetText(959,"28: Arbeitszeit");
			// 
			// checkButton_driveTimevh_view1
			// 
			this.checkButton_driveTimevh_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_driveTimevh_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_driveTimevh_view1.Location = new System.Drawing.Point(150, 224);
			this.checkButton_driveTimevh_view1.Name = "checkButton_driveTimevh_view1";
			this.checkButton_driveTimevh_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_driveTimevh_view1.TabIndex = 90;
			this.checkButton_driveTimevh_view1.Text = DradeVik.Resources.TextResources.GetText(960,"27: Lenkzeit");
			// 
			// checkButton_endvh_view1
			// 
			this.checkButton_endvh_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_endvh_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_endvh_view1.Location = new System.Drawing.Point(150, 203);
			this.checkButton_endvh_view1.Name = "checkButton_endvh_view1";
			this.checkButton_endvh_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_endvh_view1.TabIndex = 89;
			this.checkButton_endvh_view1.Text =DradeVik.Resources.TextResources.GetText(961,"26: Ende");
			// 
			// checkButton_beginvh_view1
			// 
			this.checkButton_beginvh_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_beginvh_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_beginvh_view1.Location = new System.Drawing.Point(150, 182);
			this.checkButton_beginvh_view1.Name = "checkButton_beginvh_view1";
			this.checkButton_beginvh_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_beginvh_view1.TabIndex = 88;
			this.checkButton_beginvh_view1.Text = DradeVik.Resources.TextResources.GetText(962,"25: Anfang");
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(150, 140);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(110, 14);
			this.label3.TabIndex = 87;
			this.label3.Text = DradeVik.Resources.TextResources.GetText(963,"Fahrzeugliste:");
			// 
			// checkButton_vehicle_view1
			// 
			this.checkButton_vehicle_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicle_view1.Checked = true;
			this.checkButton_vehicle_view1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkButton_vehicle_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicle_view1.Location = new System.Drawing.Point(150, 161);
			this.checkButton_vehicle_view1.Name = "checkButton_vehicle_view1";
			this.checkButton_vehicle_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicle_view1.TabIndex = 86;
			this.checkButton_vehicle_view1.Text = DradeVik.Resources.TextResources.GetText(964,"24: Fahrzeug");
			// 
			// checkButton_overTimeSaldoLaw_view1
			// 
			this.checkButton_overTimeSaldoLaw_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_overTimeSaldoLaw_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_overTimeSaldoLaw_view1.Location = new System.Drawing.Point(150, 14);
			this.checkButton_overTimeSaldoLaw_view1.Name = "checkButton_overTimeSaldoLaw_view1";
			this.checkButton_overTimeSaldoLaw_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_overTimeSaldoLaw_view1.TabIndex = 19;
			this.checkButton_overTimeSaldoLaw_view1.Text = DradeVik.Resources.TextResources.GetText(1515,"19: Gesetzliche Überzeit");
			// 
			// checkButton_optionalTime_view1
			// 
			this.checkButton_optionalTime_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_optionalTime_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_optionalTime_view1.Location = new System.Drawing.Point(10, 245);
			this.checkButton_optionalTime_view1.Name = "checkButton_optionalTime_view1";
			this.checkButton_optionalTime_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_optionalTime_view1.TabIndex = 23;
			this.checkButton_optionalTime_view1.Text = DradeVik.Resources.TextResources.GetText(743,"11: Zusatz-Zeit");
			// 
			// checkButton_vehicleEndKilometers_view1
			// 
			this.checkButton_vehicleEndKilometers_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleEndKilometers_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleEndKilometers_view1.Location = new System.Drawing.Point(150, 77);
			this.checkButton_vehicleEndKilometers_view1.Name = "checkButton_vehicleEndKilometers_view1";
			this.checkButton_vehicleEndKilometers_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleEndKilometers_view1.TabIndex = 22;
			this.checkButton_vehicleEndKilometers_view1.Text =DradeVik.Resources.TextResources.GetText(965,"22: Fzg. Ende km");
			// 
			// checkButton_vehicleBeginKilometers_view1
			// 
			this.checkButton_vehicleBeginKilometers_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleBeginKilometers_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleBeginKilometers_view1.Location = new System.Drawing.Point(150, 56);
			this.checkButton_vehicleBeginKilometers_view1.Name = "checkButton_vehicleBeginKilometers_view1";
			this.checkButton_vehicleBeginKilometers_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleBeginKilometers_view1.TabIndex = 21;
			this.checkButton_vehicleBeginKilometers_view1.Text = DradeVik.Resources.TextResources.GetText(966,"21: Fzg. Anfang km");
			// 
			// checkButton_vehicleDrivenKilometers_view1
			// 
			this.checkButton_vehicleDrivenKilometers_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleDrivenKilometers_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleDrivenKilometers_view1.Location = new System.Drawing.Point(150, 35);
			this.checkButton_vehicleDrivenKilometers_view1.Name = "checkButton_vehicleDrivenKilometers_view1";
			this.checkButton_vehicleDrivenKilometers_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleDrivenKilometers_view1.TabIndex = 20;
			this.checkButton_vehicleDrivenKilometers_view1.Text = DradeVik.Resources.TextResources.GetText(967,"20: Fzg. gefahrene km");
			// 
			// checkButton_overTimeSaldo_view1
			// 
			this.checkButton_overTimeSaldo_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_overTimeSaldo_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_overTimeSaldo_view1.Location = new System.Drawing.Point(10, 392);
			this.checkButton_overTimeSaldo_view1.Name = "checkButton_overTimeSaldo_view1";
			this.checkButton_overTimeSaldo_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_overTimeSaldo_view1.TabIndex = 18;
			this.checkButton_overTimeSaldo_view1.Text = DradeVik.Resources.TextResources.GetText(1516,"18: Überzeit Saldo");
			// 
			// checkButton_overTime_view1
			// 
			this.checkButton_overTime_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_overTime_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_overTime_view1.Location = new System.Drawing.Point(10, 371);
			this.checkButton_overTime_view1.Name = "checkButton_overTime_view1";
			this.checkButton_overTime_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_overTime_view1.TabIndex = 17;
			this.checkButton_overTime_view1.Text = DradeVik.Resources.TextResources.GetText(1517,"17: Überzeit");
			// 
			// checkButton_shouldTime_view1
			// 
			this.checkButton_shouldTime_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_shouldTime_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_shouldTime_view1.Location = new System.Drawing.Point(10, 350);
			this.checkButton_shouldTime_view1.Name = "checkButton_shouldTime_view1";
			this.checkButton_shouldTime_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_shouldTime_view1.TabIndex = 16;
			this.checkButton_shouldTime_view1.Text = DradeVik.Resources.TextResources.GetText(750,"16: Sollzeit");
			// 
			// checkButton_relevantSoldTime_view1
			// 
			this.checkButton_relevantSoldTime_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_relevantSoldTime_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_relevantSoldTime_view1.Location = new System.Drawing.Point(10, 329);
			this.checkButton_relevantSoldTime_view1.Name = "checkButton_relevantSoldTime_view1";
			this.checkButton_relevantSoldTime_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_relevantSoldTime_view1.TabIndex = 15;
			this.checkButton_relevantSoldTime_view1.Text = DradeVik.Resources.TextResources.GetText(751,"15: Lohnrelevante Zeit");
			// 
			// checkButton_absTimeType_view1
			// 
			this.checkButton_absTimeType_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_absTimeType_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_absTimeType_view1.Location = new System.Drawing.Point(10, 308);
			this.checkButton_absTimeType_view1.Name = "checkButton_absTimeType_view1";
			this.checkButton_absTimeType_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_absTimeType_view1.TabIndex = 14;
			this.checkButton_absTimeType_view1.Text = DradeVik.Resources.TextResources.GetText(752,"14: AbsenzzeitTyp");
			// 
			// checkButton_abscenceTime_view1
			// 
			this.checkButton_abscenceTime_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_abscenceTime_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_abscenceTime_view1.Location = new System.Drawing.Point(10, 287);
			this.checkButton_abscenceTime_view1.Name = "checkButton_abscenceTime_view1";
			this.checkButton_abscenceTime_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_abscenceTime_view1.TabIndex = 13;
			this.checkButton_abscenceTime_view1.Text = DradeVik.Resources.TextResources.GetText(753,"13: Absenzzeit");
			// 
			// checkButton_optTimeType_view1
			// 
			this.checkButton_optTimeType_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_optTimeType_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_optTimeType_view1.Location = new System.Drawing.Point(10, 266);
			this.checkButton_optTimeType_view1.Name = "checkButton_optTimeType_view1";
			this.checkButton_optTimeType_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_optTimeType_view1.TabIndex = 12;
			this.checkButton_optTimeType_view1.Text = DradeVik.Resources.TextResources.GetText(754,"12: ZusatzzeitTyp");
			// 
			// checkButton_driveInterruptTime_view1
			// 
			this.checkButton_driveInterruptTime_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_driveInterruptTime_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_driveInterruptTime_view1.Location = new System.Drawing.Point(10, 224);
			this.checkButton_driveInterruptTime_view1.Name = "checkButton_driveInterruptTime_view1";
			this.checkButton_driveInterruptTime_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_driveInterruptTime_view1.TabIndex = 11;
			this.checkButton_driveInterruptTime_view1.Text = DradeVik.Resources.TextResources.GetText(993,"10: Ruhezeit");
			// 
			// checkButton_presenceTime_view1
			// 
			this.checkButton_presenceTime_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_presenceTime_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_presenceTime_view1.Location = new System.Drawing.Point(10, 203);
			this.checkButton_presenceTime_view1.Name = "checkButton_presenceTime_view1";
			this.checkButton_presenceTime_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_presenceTime_view1.TabIndex = 10;
			this.checkButton_presenceTime_view1.Text = DradeVik.Resources.TextResources.GetText(1518,"9: Präsenzzeit");
			// 
			// checkButton_pauses_view1
			// 
			this.checkButton_pauses_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_pauses_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_pauses_view1.Location = new System.Drawing.Point(10, 182);
			this.checkButton_pauses_view1.Name = "checkButton_pauses_view1";
			this.checkButton_pauses_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_pauses_view1.TabIndex = 9;
			this.checkButton_pauses_view1.Text = DradeVik.Resources.TextResources.GetText(643,"8: Pausen");
			// 
			// checkButton_totalWorkTime_view1
			// 
			this.checkButton_totalWorkTime_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_totalWorkTime_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_totalWorkTime_view1.Location = new System.Drawing.Point(10, 161);
			this.checkButton_totalWorkTime_view1.Name = "checkButton_totalWorkTime_view1";
			this.checkButton_totalWorkTime_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_totalWorkTime_view1.TabIndex = 7;
			this.checkButton_totalWorkTime_view1.Text = DradeVik.Resources.TextResources.GetText(1943,"7: Gesamtzeit");
			// 
			// checkButton_standByTime_view1
			// 
			this.checkButton_standByTime_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_standByTime_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_standByTime_view1.Location = new System.Drawing.Point(10, 140);
			this.checkButton_standByTime_view1.Name = "checkButton_standByTime_view1";
			this.checkButton_standByTime_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_standByTime_view1.TabIndex = 6;
			this.checkButton_standByTime_view1.Text = DradeVik.Resources.TextResources.GetText(645,"6: Standzeit");
			// 
			// checkButton_workTime_view1
			// 
			this.checkButton_workTime_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_workTime_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_workTime_view1.Location = new System.Drawing.Point(10, 119);
			this.checkButton_workTime_view1.Name = "checkButton_workTime_view1";
			this.checkButton_workTime_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_workTime_view1.TabIndex = 5;
			this.checkButton_workTime_view1.Text = DradeVik.Resources.TextResources.GetText(646,"5: Arbeitszeit");
			// 
			// checkButton_driveTime_view1
			// 
			this.checkButton_driveTime_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_driveTime_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_driveTime_view1.Location = new System.Drawing.Point(10, 98);
			this.checkButton_driveTime_view1.Name = "checkButton_driveTime_view1";
			this.checkButton_driveTime_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_driveTime_view1.TabIndex = 4;
			this.checkButton_driveTime_view1.Text = DradeVik.Resources.TextResources.GetText(647,"4: Lenkzeit");
			// 
			// checkButton_end_view1
			// 
			this.checkButton_end_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_end_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_end_view1.Location = new System.Drawing.Point(10, 77);
			this.checkButton_end_view1.Name = "checkButton_end_view1";
			this.checkButton_end_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_end_view1.TabIndex = 3;
			this.checkButton_end_view1.Text = DradeVik.Resources.TextResources.GetText(648,"3: Ende");
			// 
			// checkButton_begin_view1
			// 
			this.checkButton_begin_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_begin_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_begin_view1.Location = new System.Drawing.Point(10, 56);
			this.checkButton_begin_view1.Name = "checkButton_begin_view1";
			this.checkButton_begin_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_begin_view1.TabIndex = 2;
			this.checkButton_begin_view1.Text = DradeVik.Resources.TextResources.GetText(649,"2: Anfang");
			// 
			// checkButton_weekDay_view1
			// 
			this.checkButton_weekDay_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_weekDay_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_weekDay_view1.Location = new System.Drawing.Point(10, 35);
			this.checkButton_weekDay_view1.Name = "checkButton_weekDay_view1";
			this.checkButton_weekDay_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_weekDay_view1.TabIndex = 1;
			this.checkButton_weekDay_view1.Text = DradeVik.Resources.TextResources.GetText(650,"1: Wochentag");
			// 
			// checkButton_staticDate_view1
			// 
			this.checkButton_staticDate_view1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_staticDate_view1.Checked = true;
			this.checkButton_staticDate_view1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkButton_staticDate_view1.Enabled = false;
			this.checkButton_staticDate_view1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_staticDate_view1.Location = new System.Drawing.Point(10, 14);
			this.checkButton_staticDate_view1.Name = "checkButton_staticDate_view1";
			this.checkButton_staticDate_view1.Size = new System.Drawing.Size(132, 19);
			this.checkButton_staticDate_view1.TabIndex = 0;
			this.checkButton_staticDate_view1.Text = DradeVik.Resources.TextResources.GetText(651,"0: Datum (fest)");
			// 
			// pane_print_view1
			// 
			this.pane_print_view1.Controls.Add(this.border_printer_view1);
			this.pane_print_view1.ImageIndex = 2;
			this.pane_print_view1.Name = "pane_print_view1";
			this.pane_print_view1.SelectedImageIndex = 2;
			this.pane_print_view1.Text = DradeVik.Resources.TextResources.GetText(343,"Drucken");
			// 
			// border_printer_view1
			// 
			this.border_printer_view1.Controls.Add(this.button_showKeyWords_view1);
			this.border_printer_view1.Controls.Add(this.button_resetDefaults_view1);
			this.border_printer_view1.Controls.Add(this.label_footer_view1);
			this.border_printer_view1.Controls.Add(this.textBox_footer_right_view1);
			this.border_printer_view1.Controls.Add(this.textBox_footer_middle_view1);
			this.border_printer_view1.Controls.Add(this.textBox_footer_left_view1);
			this.border_printer_view1.Controls.Add(this.label_header_view1);
			this.border_printer_view1.Controls.Add(this.textBox_header_right_view1);
			this.border_printer_view1.Controls.Add(this.textBox_header_middle_view1);
			this.border_printer_view1.Controls.Add(this.textBox_header_left_view1);
			this.border_printer_view1.Controls.Add(this.comboBox_selectedPrinter_view1);
			this.border_printer_view1.Controls.Add(this.label_printer_view1);
			this.border_printer_view1.Controls.Add(this.dropDownPanel_orientation_view1);
			this.border_printer_view1.Controls.Add(this.dropDownPanel_sideBorders_view1);
			this.border_printer_view1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_printer_view1.Location = new System.Drawing.Point(0, 0);
			this.border_printer_view1.Name = "border_printer_view1";
			this.border_printer_view1.Size = new System.Drawing.Size(150, 150);
			this.border_printer_view1.TabIndex = 2;
			this.border_printer_view1.TabStop = false;
			// 
			// button_showKeyWords_view1
			// 
			this.button_showKeyWords_view1.Location = new System.Drawing.Point(8, 200);
			this.button_showKeyWords_view1.Name = "button_showKeyWords_view1";
			this.button_showKeyWords_view1.Size = new System.Drawing.Size(120, 18);
			this.button_showKeyWords_view1.TabIndex = 18;
			this.button_showKeyWords_view1.Text = DradeVik.Resources.TextResources.GetText(1510,"Schlüsselwörter...");
			this.button_showKeyWords_view1.Click += new System.EventHandler(this.button_showKeyWords_view1_Click);
			// 
			// button_resetDefaults_view1
			// 
			this.button_resetDefaults_view1.Location = new System.Drawing.Point(132, 200);
			this.button_resetDefaults_view1.Name = "button_resetDefaults_view1";
			this.button_resetDefaults_view1.Size = new System.Drawing.Size(152, 18);
			this.button_resetDefaults_view1.TabIndex = 17;
			this.button_resetDefaults_view1.Text = DradeVik.Resources.TextResources.GetText(653,"Standard wiederherstellen");
			this.button_resetDefaults_view1.Click += new System.EventHandler(this.button_resetDefaults_view1_Click);
			// 
			// label_footer_view1
			// 
			this.label_footer_view1.Location = new System.Drawing.Point(8, 144);
			this.label_footer_view1.Name = "label_footer_view1";
			this.label_footer_view1.Size = new System.Drawing.Size(80, 16);
			this.label_footer_view1.TabIndex = 16;
			this.label_footer_view1.Text = DradeVik.Resources.TextResources.GetText(589,"Fusszeile");
			// 
			// textBox_footer_right_view1
			// 
			this.textBox_footer_right_view1.Location = new System.Drawing.Point(192, 160);
			this.textBox_footer_right_view1.Name = "textBox_footer_right_view1";
			this.textBox_footer_right_view1.Size = new System.Drawing.Size(91, 20);
			this.textBox_footer_right_view1.TabIndex = 15;
			this.textBox_footer_right_view1.Enter += new System.EventHandler(this.textBox_footer_right_view1_Enter);
			// 
			// textBox_footer_middle_view1
			// 
			this.textBox_footer_middle_view1.Location = new System.Drawing.Point(100, 160);
			this.textBox_footer_middle_view1.Name = "textBox_footer_middle_view1";
			this.textBox_footer_middle_view1.Size = new System.Drawing.Size(91, 20);
			this.textBox_footer_middle_view1.TabIndex = 14;
			this.textBox_footer_middle_view1.Enter += new System.EventHandler(this.textBox_footer_middle_view1_Enter);
			// 
			// textBox_footer_left_view1
			// 
			this.textBox_footer_left_view1.Location = new System.Drawing.Point(8, 160);
			this.textBox_footer_left_view1.Name = "textBox_footer_left_view1";
			this.textBox_footer_left_view1.Size = new System.Drawing.Size(91, 20);
			this.textBox_footer_left_view1.TabIndex = 13;
			this.textBox_footer_left_view1.Enter += new System.EventHandler(this.textBox_footer_left_view1_Enter);
			// 
			// label_header_view1
			// 
			this.label_header_view1.Location = new System.Drawing.Point(8, 104);
			this.label_header_view1.Name = "label_header_view1";
			this.label_header_view1.Size = new System.Drawing.Size(80, 16);
			this.label_header_view1.TabIndex = 12;
			this.label_header_view1.Text =DradeVik.Resources.TextResources.GetText(590,"Kopfzeile");
			// 
			// textBox_header_right_view1
			// 
			this.textBox_header_right_view1.Location = new System.Drawing.Point(192, 120);
			this.textBox_header_right_view1.Name = "textBox_header_right_view1";
			this.textBox_header_right_view1.Size = new System.Drawing.Size(91, 20);
			this.textBox_header_right_view1.TabIndex = 11;
			this.textBox_header_right_view1.Enter += new System.EventHandler(this.textBox_header_right_view1_Enter);
			// 
			// textBox_header_middle_view1
			// 
			this.textBox_header_middle_view1.Location = new System.Drawing.Point(100, 120);
			this.textBox_header_middle_view1.Name = "textBox_header_middle_view1";
			this.textBox_header_middle_view1.Size = new System.Drawing.Size(91, 20);
			this.textBox_header_middle_view1.TabIndex = 10;
			this.textBox_header_middle_view1.Enter += new System.EventHandler(this.textBox_header_middle_view1_Enter);
			// 
			// textBox_header_left_view1
			// 
			this.textBox_header_left_view1.Location = new System.Drawing.Point(8, 120);
			this.textBox_header_left_view1.Name = "textBox_header_left_view1";
			this.textBox_header_left_view1.Size = new System.Drawing.Size(91, 20);
			this.textBox_header_left_view1.TabIndex = 9;
			this.textBox_header_left_view1.Enter += new System.EventHandler(this.textBox_header_left_view1_Enter);
			// 
			// comboBox_selectedPrinter_view1
			// 
			this.comboBox_selectedPrinter_view1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
			this.comboBox_selectedPrinter_view1.Location = new System.Drawing.Point(8, 28);
			this.comboBox_selectedPrinter_view1.Name = "comboBox_selectedPrinter_view1";
			this.comboBox_selectedPrinter_view1.Size = new System.Drawing.Size(135, 21);
			this.comboBox_selectedPrinter_view1.TabIndex = 5;
			// 
			// label_printer_view1
			// 
			this.label_printer_view1.Location = new System.Drawing.Point(8, 12);
			this.label_printer_view1.Name = "label_printer_view1";
			this.label_printer_view1.Size = new System.Drawing.Size(104, 16);
			this.label_printer_view1.TabIndex = 6;
			this.label_printer_view1.Text = DradeVik.Resources.TextResources.GetText(591,"Drucker");
			// 
			// dropDownPanel_orientation_view1
			// 
			this.dropDownPanel_orientation_view1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
			this.dropDownPanel_orientation_view1.AutoCollapseDelay = -1;
			this.dropDownPanel_orientation_view1.Controls.Add(this.groupBox_color_view1);
			this.dropDownPanel_orientation_view1.Controls.Add(this.groupBox_orientation_view1);
			this.dropDownPanel_orientation_view1.EnableHeaderMenu = true;
			this.dropDownPanel_orientation_view1.ExpandAnimationSpeed = ((DradeVik.Windows.Forms.Controls.AnimationSpeed)(2));
			this.dropDownPanel_orientation_view1.Expanded = true;
			this.dropDownPanel_orientation_view1.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.dropDownPanel_orientation_view1.HeaderHeight = 20;
			this.dropDownPanel_orientation_view1.HeaderIconNormal = null;
			this.dropDownPanel_orientation_view1.HeaderIconOver = null;
			this.dropDownPanel_orientation_view1.HeaderText = "Ausrichtung / Farbe";
			this.dropDownPanel_orientation_view1.HomeLocation = new System.Drawing.Point(8, 80);
			this.dropDownPanel_orientation_view1.HotTrackStyle = 0;
			this.dropDownPanel_orientation_view1.Location = new System.Drawing.Point(8, 80);
			this.dropDownPanel_orientation_view1.ManageControls = false;
			this.dropDownPanel_orientation_view1.Moveable = false;
			this.dropDownPanel_orientation_view1.Name = "dropDownPanel_orientation_view1";
			this.dropDownPanel_orientation_view1.RoundedCorners = true;
			this.dropDownPanel_orientation_view1.Size = new System.Drawing.Size(135, 136);
			this.dropDownPanel_orientation_view1.TabIndex = 8;
			// 
			// groupBox_color_view1
			// 
			this.groupBox_color_view1.Controls.Add(this.radioButton_printColor_view1);
			this.groupBox_color_view1.Controls.Add(this.radioButton_printSW_view1);
			this.groupBox_color_view1.Controls.Add(this.pictureBox_printColor_view1);
			this.groupBox_color_view1.Controls.Add(this.pictureBox_printSW_view1);
			this.groupBox_color_view1.Location = new System.Drawing.Point(134, 23);
			this.groupBox_color_view1.Name = "groupBox_color_view1";
			this.groupBox_color_view1.Size = new System.Drawing.Size(138, 112);
			this.groupBox_color_view1.TabIndex = 15;
			this.groupBox_color_view1.TabStop = false;
			this.groupBox_color_view1.Text = DradeVik.Resources.TextResources.GetText(592,"Farbe");
			// 
			// radioButton_printColor_view1
			// 
			this.radioButton_printColor_view1.Checked = true;
			this.radioButton_printColor_view1.Location = new System.Drawing.Point(24, 84);
			this.radioButton_printColor_view1.Name = "radioButton_printColor_view1";
			this.radioButton_printColor_view1.Size = new System.Drawing.Size(56, 16);
			this.radioButton_printColor_view1.TabIndex = 17;
			this.radioButton_printColor_view1.TabStop = true;
			this.radioButton_printColor_view1.Text = DradeVik.Resources.TextResources.GetText(593,"Farbig");
			// 
			// radioButton_printSW_view1
			// 
			this.radioButton_printSW_view1.Location = new System.Drawing.Point(86, 84);
			this.radioButton_printSW_view1.Name = "radioButton_printSW_view1";
			this.radioButton_printSW_view1.Size = new System.Drawing.Size(46, 16);
			this.radioButton_printSW_view1.TabIndex = 16;
			this.radioButton_printSW_view1.Text = DradeVik.Resources.TextResources.GetText(594,"S/W");
			// 
			// pictureBox_printColor_view1
			// 
			this.pictureBox_printColor_view1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_printColor_view1.Image")));
			this.pictureBox_printColor_view1.Location = new System.Drawing.Point(24, 24);
			this.pictureBox_printColor_view1.Name = "pictureBox_printColor_view1";
			this.pictureBox_printColor_view1.Size = new System.Drawing.Size(36, 52);
			this.pictureBox_printColor_view1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_printColor_view1.TabIndex = 15;
			this.pictureBox_printColor_view1.TabStop = false;
			// 
			// pictureBox_printSW_view1
			// 
			this.pictureBox_printSW_view1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_printSW_view1.Image")));
			this.pictureBox_printSW_view1.Location = new System.Drawing.Point(88, 24);
			this.pictureBox_printSW_view1.Name = "pictureBox_printSW_view1";
			this.pictureBox_printSW_view1.Size = new System.Drawing.Size(36, 52);
			this.pictureBox_printSW_view1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_printSW_view1.TabIndex = 14;
			this.pictureBox_printSW_view1.TabStop = false;
			// 
			// groupBox_orientation_view1
			// 
			this.groupBox_orientation_view1.Controls.Add(this.radioButton_landscape_view1);
			this.groupBox_orientation_view1.Controls.Add(this.radioButton_portrait_view1);
			this.groupBox_orientation_view1.Controls.Add(this.pictureBox_landscape_view1);
			this.groupBox_orientation_view1.Controls.Add(this.pictureBox_portrait_view1);
			this.groupBox_orientation_view1.Location = new System.Drawing.Point(1, 23);
			this.groupBox_orientation_view1.Name = "groupBox_orientation_view1";
			this.groupBox_orientation_view1.Size = new System.Drawing.Size(134, 112);
			this.groupBox_orientation_view1.TabIndex = 14;
			this.groupBox_orientation_view1.TabStop = false;
			this.groupBox_orientation_view1.Text = DradeVik.Resources.TextResources.GetText(595,"Ausrichtung");
			// 
			// radioButton_landscape_view1
			// 
			this.radioButton_landscape_view1.Location = new System.Drawing.Point(74, 86);
			this.radioButton_landscape_view1.Name = "radioButton_landscape_view1";
			this.radioButton_landscape_view1.Size = new System.Drawing.Size(56, 16);
			this.radioButton_landscape_view1.TabIndex = 11;
			this.radioButton_landscape_view1.Text = DradeVik.Resources.TextResources.GetText(596,"Quer");
			// 
			// radioButton_portrait_view1
			// 
			this.radioButton_portrait_view1.Checked = true;
			this.radioButton_portrait_view1.Location = new System.Drawing.Point(8, 86);
			this.radioButton_portrait_view1.Name = "radioButton_portrait_view1";
			this.radioButton_portrait_view1.Size = new System.Drawing.Size(56, 16);
			this.radioButton_portrait_view1.TabIndex = 10;
			this.radioButton_portrait_view1.TabStop = true;
			this.radioButton_portrait_view1.Text = DradeVik.Resources.TextResources.GetText(597,"Hoch");
			// 
			// pictureBox_landscape_view1
			// 
			this.pictureBox_landscape_view1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_landscape_view1.Image")));
			this.pictureBox_landscape_view1.Location = new System.Drawing.Point(67, 32);
			this.pictureBox_landscape_view1.Name = "pictureBox_landscape_view1";
			this.pictureBox_landscape_view1.Size = new System.Drawing.Size(52, 36);
			this.pictureBox_landscape_view1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_landscape_view1.TabIndex = 9;
			this.pictureBox_landscape_view1.TabStop = false;
			// 
			// pictureBox_portrait_view1
			// 
			this.pictureBox_portrait_view1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_portrait_view1.Image")));
			this.pictureBox_portrait_view1.Location = new System.Drawing.Point(14, 24);
			this.pictureBox_portrait_view1.Name = "pictureBox_portrait_view1";
			this.pictureBox_portrait_view1.Size = new System.Drawing.Size(36, 52);
			this.pictureBox_portrait_view1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_portrait_view1.TabIndex = 8;
			this.pictureBox_portrait_view1.TabStop = false;
			// 
			// dropDownPanel_sideBorders_view1
			// 
			this.dropDownPanel_sideBorders_view1.AllowDrop = true;
			this.dropDownPanel_sideBorders_view1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
			this.dropDownPanel_sideBorders_view1.AutoCollapseDelay = -1;
			this.dropDownPanel_sideBorders_view1.Controls.Add(this.label_border_top_view1);
			this.dropDownPanel_sideBorders_view1.Controls.Add(this.label_border_right_view1);
			this.dropDownPanel_sideBorders_view1.Controls.Add(this.label_border_left_view1);
			this.dropDownPanel_sideBorders_view1.Controls.Add(this.textBox_border_bottom_view1);
			this.dropDownPanel_sideBorders_view1.Controls.Add(this.textBox_border_top_view1);
			this.dropDownPanel_sideBorders_view1.Controls.Add(this.textBox_border_right_view1);
			this.dropDownPanel_sideBorders_view1.Controls.Add(this.textBox_border_left_view1);
			this.dropDownPanel_sideBorders_view1.Controls.Add(this.pictureBox_sideBorders_view1);
			this.dropDownPanel_sideBorders_view1.Controls.Add(this.label_border_bottom_view1);
			this.dropDownPanel_sideBorders_view1.EnableHeaderMenu = true;
			this.dropDownPanel_sideBorders_view1.ExpandAnimationSpeed = ((DradeVik.Windows.Forms.Controls.AnimationSpeed)(2));
			this.dropDownPanel_sideBorders_view1.Expanded = true;
			this.dropDownPanel_sideBorders_view1.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.dropDownPanel_sideBorders_view1.HeaderHeight = 20;
			this.dropDownPanel_sideBorders_view1.HeaderIconNormal = null;
			this.dropDownPanel_sideBorders_view1.HeaderIconOver = null;
			this.dropDownPanel_sideBorders_view1.HeaderText = "Seitenränder (0-50mm)";
			this.dropDownPanel_sideBorders_view1.HomeLocation = new System.Drawing.Point(8, 56);
			this.dropDownPanel_sideBorders_view1.HotTrackStyle = 0;
			this.dropDownPanel_sideBorders_view1.Location = new System.Drawing.Point(8, 56);
			this.dropDownPanel_sideBorders_view1.ManageControls = true;
			this.dropDownPanel_sideBorders_view1.Moveable = false;
			this.dropDownPanel_sideBorders_view1.Name = "dropDownPanel_sideBorders_view1";
			this.dropDownPanel_sideBorders_view1.RoundedCorners = true;
			this.dropDownPanel_sideBorders_view1.Size = new System.Drawing.Size(135, 160);
			this.dropDownPanel_sideBorders_view1.TabIndex = 7;
			// 
			// label_border_top_view1
			// 
			this.label_border_top_view1.Location = new System.Drawing.Point(80, 34);
			this.label_border_top_view1.Name = "label_border_top_view1";
			this.label_border_top_view1.Size = new System.Drawing.Size(32, 16);
			this.label_border_top_view1.TabIndex = 8;
			this.label_border_top_view1.Text = DradeVik.Resources.TextResources.GetText(598,"Oben");
			// 
			// label_border_right_view1
			// 
			this.label_border_right_view1.Location = new System.Drawing.Point(176, 64);
			this.label_border_right_view1.Name = "label_border_right_view1";
			this.label_border_right_view1.Size = new System.Drawing.Size(40, 16);
			this.label_border_right_view1.TabIndex = 7;
			this.label_border_right_view1.Text =DradeVik.Resources.TextResources.GetText(599,"Rechts");
			// 
			// label_border_left_view1
			// 
			this.label_border_left_view1.Location = new System.Drawing.Point(48, 64);
			this.label_border_left_view1.Name = "label_border_left_view1";
			this.label_border_left_view1.Size = new System.Drawing.Size(32, 16);
			this.label_border_left_view1.TabIndex = 6;
			this.label_border_left_view1.Text =DradeVik.Resources.TextResources.GetText(600,"Links");
			// 
			// textBox_border_bottom_view1
			// 
			this.textBox_border_bottom_view1.Location = new System.Drawing.Point(112, 128);
			this.textBox_border_bottom_view1.MaxLength = 2;
			this.textBox_border_bottom_view1.Name = "textBox_border_bottom_view1";
			this.textBox_border_bottom_view1.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_bottom_view1.TabIndex = 5;
			// 
			// textBox_border_top_view1
			// 
			this.textBox_border_top_view1.Location = new System.Drawing.Point(112, 32);
			this.textBox_border_top_view1.MaxLength = 2;
			this.textBox_border_top_view1.Name = "textBox_border_top_view1";
			this.textBox_border_top_view1.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_top_view1.TabIndex = 4;
			// 
			// textBox_border_right_view1
			// 
			this.textBox_border_right_view1.Location = new System.Drawing.Point(176, 80);
			this.textBox_border_right_view1.MaxLength = 2;
			this.textBox_border_right_view1.Name = "textBox_border_right_view1";
			this.textBox_border_right_view1.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_right_view1.TabIndex = 3;
			// 
			// textBox_border_left_view1
			// 
			this.textBox_border_left_view1.Location = new System.Drawing.Point(48, 80);
			this.textBox_border_left_view1.MaxLength = 2;
			this.textBox_border_left_view1.Name = "textBox_border_left_view1";
			this.textBox_border_left_view1.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_left_view1.TabIndex = 2;
			// 
			// pictureBox_sideBorders_view1
			// 
			this.pictureBox_sideBorders_view1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_sideBorders_view1.Image")));
			this.pictureBox_sideBorders_view1.Location = new System.Drawing.Point(112, 56);
			this.pictureBox_sideBorders_view1.Name = "pictureBox_sideBorders_view1";
			this.pictureBox_sideBorders_view1.Size = new System.Drawing.Size(48, 64);
			this.pictureBox_sideBorders_view1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_sideBorders_view1.TabIndex = 1;
			this.pictureBox_sideBorders_view1.TabStop = false;
			// 
			// label_border_bottom_view1
			// 
			this.label_border_bottom_view1.Location = new System.Drawing.Point(76, 130);
			this.label_border_bottom_view1.Name = "label_border_bottom_view1";
			this.label_border_bottom_view1.Size = new System.Drawing.Size(38, 16);
			this.label_border_bottom_view1.TabIndex = 9;
			this.label_border_bottom_view1.Text =DradeVik.Resources.TextResources.GetText(601,"Unten");
			// 
			// pane_driverOverview2
			// 
			this.pane_driverOverview2.Controls.Add(this.border_view2);
			this.pane_driverOverview2.ImageIndex = -1;
			this.pane_driverOverview2.Name = "pane_driverOverview2";
			this.pane_driverOverview2.SelectedImageIndex = -1;
			this.pane_driverOverview2.Text = DradeVik.Resources.TextResources.GetText(2415,"2: Wochenübersicht Fahrer ");
			this.pane_driverOverview2.PaneNodes.Add(this.pane_layout_view2, 0, 2, 2);
			this.pane_driverOverview2.PaneNodes.Add(this.pane_rows_view2, 1, 2, 2);
			this.pane_driverOverview2.PaneNodes.Add(this.pane_print_view2, 2, 2, 2);
			// 
			// border_view2
			// 
			this.border_view2.Controls.Add(this.checkBox_showVehicleDetail_view2);
			this.border_view2.Controls.Add(this.checkBox_showVUSpeed_view2);
			this.border_view2.Controls.Add(this.checkBox_showVehicleCollection_view2);
			this.border_view2.Controls.Add(this.checkBox_showNameAndCardId_view2);
			this.border_view2.Controls.Add(this.checkBox_showCaseId_view2);
			this.border_view2.Controls.Add(this.checkBox_showTitle_view2);
			this.border_view2.Controls.Add(this.textBox_title_view2);
			this.border_view2.Controls.Add(this.label_title_view2);
			this.border_view2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_view2.Location = new System.Drawing.Point(0, 0);
			this.border_view2.Name = "border_view2";
			this.border_view2.Size = new System.Drawing.Size(292, 503);
			this.border_view2.TabIndex = 2;
			this.border_view2.TabStop = false;
			// 
			// checkBox_showVehicleDetail_view2
			// 
			this.checkBox_showVehicleDetail_view2.Location = new System.Drawing.Point(8, 149);
			this.checkBox_showVehicleDetail_view2.Name = "checkBox_showVehicleDetail_view2";
			this.checkBox_showVehicleDetail_view2.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showVehicleDetail_view2.TabIndex = 18;
			this.checkBox_showVehicleDetail_view2.Text = DradeVik.Resources.TextResources.GetText(950,"Fahrzeugdetails anzeigen");
			// 
			// checkBox_showVUSpeed_view2
			// 
			this.checkBox_showVUSpeed_view2.Location = new System.Drawing.Point(9, 200);
			this.checkBox_showVUSpeed_view2.Name = "checkBox_showVUSpeed_view2";
			this.checkBox_showVUSpeed_view2.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showVUSpeed_view2.TabIndex = 17;
			this.checkBox_showVUSpeed_view2.Text = DradeVik.Resources.TextResources.GetText(605,"Geschwindigkeitsprofil FE anzeigen");
			this.checkBox_showVUSpeed_view2.Visible = false;
			// 
			// checkBox_showVehicleCollection_view2
			// 
			this.checkBox_showVehicleCollection_view2.Location = new System.Drawing.Point(8, 128);
			this.checkBox_showVehicleCollection_view2.Name = "checkBox_showVehicleCollection_view2";
			this.checkBox_showVehicleCollection_view2.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showVehicleCollection_view2.TabIndex = 15;
			this.checkBox_showVehicleCollection_view2.Text = DradeVik.Resources.TextResources.GetText(606,"Fahrzeugzusammenstellung anzeigen");
			// 
			// checkBox_showNameAndCardId_view2
			// 
			this.checkBox_showNameAndCardId_view2.Location = new System.Drawing.Point(8, 104);
			this.checkBox_showNameAndCardId_view2.Name = "checkBox_showNameAndCardId_view2";
			this.checkBox_showNameAndCardId_view2.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showNameAndCardId_view2.TabIndex = 14;
			this.checkBox_showNameAndCardId_view2.Text = DradeVik.Resources.TextResources.GetText(655,"Name und Karten-ID anzeigen");
			// 
			// checkBox_showCaseId_view2
			// 
			this.checkBox_showCaseId_view2.Location = new System.Drawing.Point(8, 80);
			this.checkBox_showCaseId_view2.Name = "checkBox_showCaseId_view2";
			this.checkBox_showCaseId_view2.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showCaseId_view2.TabIndex = 13;
			this.checkBox_showCaseId_view2.Text = DradeVik.Resources.TextResources.GetText(608,"Fallnummer anzeigen");
			// 
			// checkBox_showTitle_view2
			// 
			this.checkBox_showTitle_view2.Location = new System.Drawing.Point(8, 56);
			this.checkBox_showTitle_view2.Name = "checkBox_showTitle_view2";
			this.checkBox_showTitle_view2.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showTitle_view2.TabIndex = 12;
			this.checkBox_showTitle_view2.Text = DradeVik.Resources.TextResources.GetText(609,"Titel anzeigen");
			// 
			// textBox_title_view2
			// 
			this.textBox_title_view2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
			this.textBox_title_view2.Location = new System.Drawing.Point(8, 28);
			this.textBox_title_view2.Name = "textBox_title_view2";
			this.textBox_title_view2.Size = new System.Drawing.Size(277, 20);
			this.textBox_title_view2.TabIndex = 11;
			this.textBox_title_view2.WordWrap = false;
			this.textBox_title_view2.TextChanged += new System.EventHandler(this.textBox_title_view2_TextChanged);
			// 
			// label_title_view2
			// 
			this.label_title_view2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
			this.label_title_view2.BackColor = System.Drawing.SystemColors.Control;
			this.label_title_view2.Location = new System.Drawing.Point(8, 12);
			this.label_title_view2.Name = "label_title_view2";
			this.label_title_view2.Size = new System.Drawing.Size(272, 16);
			this.label_title_view2.TabIndex = 10;
			this.label_title_view2.Text =DradeVik.Resources.TextResources.GetText(235,"Titel");
			// 
			// pane_layout_view2
			// 
			this.pane_layout_view2.Controls.Add(this.border_layout_view2);
			this.pane_layout_view2.ImageIndex = 2;
			this.pane_layout_view2.Name = "pane_layout_view2";
			this.pane_layout_view2.SelectedImageIndex = 2;
			this.pane_layout_view2.Text = DradeVik.Resources.TextResources.GetText(610,"Darstellung");
			// 
			// border_layout_view2
			// 
			this.border_layout_view2.Controls.Add(this.dropDownPanel_dailyGrapicSettings_view2);
			this.border_layout_view2.Controls.Add(this.checkBox_weekOutOfScope_view2);
			this.border_layout_view2.Controls.Add(this.checkBox_CorrectionEvents_view2);
			this.border_layout_view2.Controls.Add(this.checkBox_weekTotal_view2);
			this.border_layout_view2.Controls.Add(this.checkBox_dailySums_view2);
			this.border_layout_view2.Controls.Add(this.checkBox_DrivePeriodSum_view2);
			this.border_layout_view2.Controls.Add(this.checkBox_allDetailedEvents_view2);
			this.border_layout_view2.Controls.Add(this.checkBox_infringements_view2);
			this.border_layout_view2.Controls.Add(this.checkBox_dailyGraphic_view2);
			this.border_layout_view2.Controls.Add(this.comboBox_dayCount_view2);
			this.border_layout_view2.Controls.Add(this.label_dayCount_view2);
			this.border_layout_view2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_layout_view2.Location = new System.Drawing.Point(0, 0);
			this.border_layout_view2.Name = "border_layout_view2";
			this.border_layout_view2.Size = new System.Drawing.Size(150, 150);
			this.border_layout_view2.TabIndex = 3;
			this.border_layout_view2.TabStop = false;
			// 
			// dropDownPanel_dailyGrapicSettings_view2
			// 
			this.dropDownPanel_dailyGrapicSettings_view2.AutoCollapseDelay = -1;
			this.dropDownPanel_dailyGrapicSettings_view2.BackColor = System.Drawing.SystemColors.ControlDark;
			this.dropDownPanel_dailyGrapicSettings_view2.Controls.Add(this.checkBox_OutOfScope_view2);
			this.dropDownPanel_dailyGrapicSettings_view2.Controls.Add(this.checkBox_dontShowEmptyDays_view2);
			this.dropDownPanel_dailyGrapicSettings_view2.Controls.Add(this.checkBox_vehicleWithKilometers_view2);
			this.dropDownPanel_dailyGrapicSettings_view2.Controls.Add(this.checkBox_correctDrivePeriod_view2);
			this.dropDownPanel_dailyGrapicSettings_view2.Controls.Add(this.checkBox_pausesAsWorkTime_view2);
			this.dropDownPanel_dailyGrapicSettings_view2.Controls.Add(this.checkBox_showInfringementGraphs_view2);
			this.dropDownPanel_dailyGrapicSettings_view2.Controls.Add(this.checkBox_restingTime_view2);
			this.dropDownPanel_dailyGrapicSettings_view2.Controls.Add(this.checkBox_workingTimePerDay_view2);
			this.dropDownPanel_dailyGrapicSettings_view2.Controls.Add(this.checkBox_driveTimePerDay_view2);
			this.dropDownPanel_dailyGrapicSettings_view2.Controls.Add(this.checkBox_driveTimePerPeriod_view2);
			this.dropDownPanel_dailyGrapicSettings_view2.Controls.Add(this.checkBox_drivePeriod_view2);
			this.dropDownPanel_dailyGrapicSettings_view2.Controls.Add(this.checkBox_steerAndWorkTimePerDay_view2);
			this.dropDownPanel_dailyGrapicSettings_view2.EnableHeaderMenu = true;
			this.dropDownPanel_dailyGrapicSettings_view2.ExpandAnimationSpeed = ((DradeVik.Windows.Forms.Controls.AnimationSpeed)(2));
			this.dropDownPanel_dailyGrapicSettings_view2.Expanded = true;
			this.dropDownPanel_dailyGrapicSettings_view2.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.dropDownPanel_dailyGrapicSettings_view2.HeaderHeight = 20;
			this.dropDownPanel_dailyGrapicSettings_view2.HeaderIconNormal = null;
			this.dropDownPanel_dailyGrapicSettings_view2.HeaderIconOver = null;
			this.dropDownPanel_dailyGrapicSettings_view2.HeaderText = "Tagesgrafik";
			this.dropDownPanel_dailyGrapicSettings_view2.HomeLocation = new System.Drawing.Point(24, 56);
			this.dropDownPanel_dailyGrapicSettings_view2.HotTrackStyle = 0;
			this.dropDownPanel_dailyGrapicSettings_view2.Location = new System.Drawing.Point(24, 56);
			this.dropDownPanel_dailyGrapicSettings_view2.ManageControls = false;
			this.dropDownPanel_dailyGrapicSettings_view2.Moveable = false;
			this.dropDownPanel_dailyGrapicSettings_view2.Name = "dropDownPanel_dailyGrapicSettings_view2";
			this.dropDownPanel_dailyGrapicSettings_view2.RoundedCorners = true;
			this.dropDownPanel_dailyGrapicSettings_view2.Size = new System.Drawing.Size(260, 104);
			this.dropDownPanel_dailyGrapicSettings_view2.TabIndex = 7;
		}
	}
}
