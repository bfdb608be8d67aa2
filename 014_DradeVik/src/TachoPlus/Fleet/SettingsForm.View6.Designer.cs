using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Data.SqlClient;

using DradeVik.Resources;



namespace TachoPlus.Fleet


{
	public partial class SettingsForm : System.Windows.Forms.Form

	{

		/// <summary>
		/// Lays out the view 5 print pane and the view 6 content, layout and column panes.
		/// </summary>
		private void InitializeComponentPart8()

		{

			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));

			this.checkButton_workTime_view5.Text = TextResources.GetText(646,"5: Arbeitszeit");

			// 

			// checkButton_driveTime_view5

			// 

			this.checkButton_driveTime_view5.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_driveTime_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_driveTime_view5.Location = new System.Drawing.Point(7, 100);

			this.checkButton_driveTime_view5.Name = "checkButton_driveTime_view5";

			this.checkButton_driveTime_view5.Size = new System.Drawing.Size(132, 19);

			this.checkButton_driveTime_view5.TabIndex = 4;

			this.checkButton_driveTime_view5.Text = TextResources.GetText(647,"4: Lenkzeit");

			// 

			// checkButton_end_view5

			// 

			this.checkButton_end_view5.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_end_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_end_view5.Location = new System.Drawing.Point(7, 80);

			this.checkButton_end_view5.Name = "checkButton_end_view5";

			this.checkButton_end_view5.Size = new System.Drawing.Size(132, 19);

			this.checkButton_end_view5.TabIndex = 3;

			this.checkButton_end_view5.Text = TextResources.GetText(648,"3: Ende");

			// 

			// checkButton_begin_view5

			// 

			this.checkButton_begin_view5.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_begin_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_begin_view5.Location = new System.Drawing.Point(7, 60);

			this.checkButton_begin_view5.Name = "checkButton_begin_view5";

			this.checkButton_begin_view5.Size = new System.Drawing.Size(132, 19);

			this.checkButton_begin_view5.TabIndex = 2;

			this.checkButton_begin_view5.Text = TextResources.GetText(649,"2: Anfang");

			// 

			// checkButton_weekDay_view5

			// 

			this.checkButton_weekDay_view5.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_weekDay_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_weekDay_view5.Location = new System.Drawing.Point(7, 40);

			this.checkButton_weekDay_view5.Name = "checkButton_weekDay_view5";

			this.checkButton_weekDay_view5.Size = new System.Drawing.Size(132, 19);

			this.checkButton_weekDay_view5.TabIndex = 1;

			this.checkButton_weekDay_view5.Text = TextResources.GetText(650,"1: Wochentag");

			// 

			// checkButton_staticDate_view5

			// 

			this.checkButton_staticDate_view5.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_staticDate_view5.Checked = true;

			this.checkButton_staticDate_view5.CheckState = System.Windows.Forms.CheckState.Checked;

			this.checkButton_staticDate_view5.Enabled = false;

			this.checkButton_staticDate_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_staticDate_view5.Location = new System.Drawing.Point(7, 20);

			this.checkButton_staticDate_view5.Name = "checkButton_staticDate_view5";

			this.checkButton_staticDate_view5.Size = new System.Drawing.Size(132, 19);

			this.checkButton_staticDate_view5.TabIndex = 0;

			this.checkButton_staticDate_view5.Text = TextResources.GetText(651,"0: Datum (fest)");

			// 

			// pane_print_view5

			// 

			this.pane_print_view5.Controls.Add(this.border_printer_view5);

			this.pane_print_view5.ImageIndex = 2;

			this.pane_print_view5.Name = "pane_print_view5";

			this.pane_print_view5.SelectedImageIndex = 2;

			this.pane_print_view5.Text = TextResources.GetText(343,"Drucken");

			// 

			// border_printer_view5

			// 

			this.border_printer_view5.Controls.Add(this.button_showKeyWords_view5);

			this.border_printer_view5.Controls.Add(this.button_resetDefaults_view5);

			this.border_printer_view5.Controls.Add(this.label_footer_view5);

			this.border_printer_view5.Controls.Add(this.textBox_footer_right_view5);

			this.border_printer_view5.Controls.Add(this.textBox_footer_middle_view5);

			this.border_printer_view5.Controls.Add(this.textBox_footer_left_view5);

			this.border_printer_view5.Controls.Add(this.label_header_view5);

			this.border_printer_view5.Controls.Add(this.textBox_header_right_view5);

			this.border_printer_view5.Controls.Add(this.textBox_header_middle_view5);

			this.border_printer_view5.Controls.Add(this.textBox_header_left_view5);

			this.border_printer_view5.Controls.Add(this.comboBox_selectedPrinter_view5);

			this.border_printer_view5.Controls.Add(this.label_printer_view5);

			this.border_printer_view5.Controls.Add(this.dropDownPanel_orientation_view5);

			this.border_printer_view5.Controls.Add(this.dropDownPanel_sideBorders_view5);

			this.border_printer_view5.Dock = System.Windows.Forms.DockStyle.Fill;

			this.border_printer_view5.Location = new System.Drawing.Point(0, 0);

			this.border_printer_view5.Name = "border_printer_view5";

			this.border_printer_view5.Size = new System.Drawing.Size(150, 150);

			this.border_printer_view5.TabIndex = 3;

			this.border_printer_view5.TabStop = false;

			// 

			// button_showKeyWords_view5

			// 

			this.button_showKeyWords_view5.Location = new System.Drawing.Point(8, 200);

			this.button_showKeyWords_view5.Name = "button_showKeyWords_view5";

			this.button_showKeyWords_view5.Size = new System.Drawing.Size(120, 18);

			this.button_showKeyWords_view5.TabIndex = 18;

			this.button_showKeyWords_view5.Text = TextResources.GetText(1510,"Schlüsselwörter...");

			this.button_showKeyWords_view5.Click += new System.EventHandler(this.button_showKeyWords_view5_Click);

			// 

			// button_resetDefaults_view5

			// 

			this.button_resetDefaults_view5.Location = new System.Drawing.Point(132, 200);

			this.button_resetDefaults_view5.Name = "button_resetDefaults_view5";

			this.button_resetDefaults_view5.Size = new System.Drawing.Size(152, 18);

			this.button_resetDefaults_view5.TabIndex = 17;

			this.button_resetDefaults_view5.Text = TextResources.GetText(653,"Standard wiederherstellen");

			this.button_resetDefaults_view5.Click += new System.EventHandler(this.button_resetDefaults_view5_Click);

			// 

			// label_footer_view5

			// 

			this.label_footer_view5.Location = new System.Drawing.Point(8, 144);

			this.label_footer_view5.Name = "label_footer_view5";

			this.label_footer_view5.Size = new System.Drawing.Size(80, 16);

			this.label_footer_view5.TabIndex = 16;

			this.label_footer_view5.Text = TextResources.GetText(589,"Fusszeile");

			// 

			// textBox_footer_right_view5

			// 

			this.textBox_footer_right_view5.Location = new System.Drawing.Point(192, 160);

			this.textBox_footer_right_view5.Name = "textBox_footer_right_view5";

			this.textBox_footer_right_view5.Size = new System.Drawing.Size(91, 20);

			this.textBox_footer_right_view5.TabIndex = 15;

			this.textBox_footer_right_view5.Enter += new System.EventHandler(this.textBox_footer_right_view5_Enter);

			// 

			// textBox_footer_middle_view5

			// 

			this.textBox_footer_middle_view5.Location = new System.Drawing.Point(100, 160);

			this.textBox_footer_middle_view5.Name = "textBox_footer_middle_view5";

			this.textBox_footer_middle_view5.Size = new System.Drawing.Size(91, 20);

			this.textBox_footer_middle_view5.TabIndex = 14;

			this.textBox_footer_middle_view5.Enter += new System.EventHandler(this.textBox_footer_middle_view5_Enter);

			// 

			// textBox_footer_left_view5

			// 

			this.textBox_footer_left_view5.Location = new System.Drawing.Point(8, 160);

			this.textBox_footer_left_view5.Name = "textBox_footer_left_view5";

			this.textBox_footer_left_view5.Size = new System.Drawing.Size(91, 20);

			this.textBox_footer_left_view5.TabIndex = 13;

			this.textBox_footer_left_view5.Enter += new System.EventHandler(this.textBox_footer_left_view5_Enter);

			// 

			// label_header_view5

			// 

			this.label_header_view5.Location = new System.Drawing.Point(8, 104);

			this.label_header_view5.Name = "label_header_view5";

			this.label_header_view5.Size = new System.Drawing.Size(80, 16);

			this.label_header_view5.TabIndex = 12;

			this.label_header_view5.Text = TextResources.GetText(590,"Kopfzeile");

			// 

			// textBox_header_right_view5

			// 

			this.textBox_header_right_view5.Location = new System.Drawing.Point(192, 120);

			this.textBox_header_right_view5.Name = "textBox_header_right_view5";

			this.textBox_header_right_view5.Size = new System.Drawing.Size(91, 20);

			this.textBox_header_right_view5.TabIndex = 11;

			this.textBox_header_right_view5.Enter += new System.EventHandler(this.textBox_header_right_view5_Enter);

			// 

			// textBox_header_middle_view5

			// 

			this.textBox_header_middle_view5.Location = new System.Drawing.Point(100, 120);

			this.textBox_header_middle_view5.Name = "textBox_header_middle_view5";

			this.textBox_header_middle_view5.Size = new System.Drawing.Size(91, 20);

			this.textBox_header_middle_view5.TabIndex = 10;

			this.textBox_header_middle_view5.Enter += new System.EventHandler(this.textBox_header_middle_view5_Enter);

			// 

			// textBox_header_left_view5

			// 

			this.textBox_header_left_view5.Location = new System.Drawing.Point(8, 120);

			this.textBox_header_left_view5.Name = "textBox_header_left_view5";

			this.textBox_header_left_view5.Size = new System.Drawing.Size(91, 20);

			this.textBox_header_left_view5.TabIndex = 9;

			this.textBox_header_left_view5.Enter += new System.EventHandler(this.textBox_header_left_view5_Enter);

			// 

			// comboBox_selectedPrinter_view5

			// 

			this.comboBox_selectedPrinter_view5.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 

				| System.Windows.Forms.AnchorStyles.Right;

			this.comboBox_selectedPrinter_view5.Location = new System.Drawing.Point(8, 28);

			this.comboBox_selectedPrinter_view5.Name = "comboBox_selectedPrinter_view5";

			this.comboBox_selectedPrinter_view5.Size = new System.Drawing.Size(135, 21);

			this.comboBox_selectedPrinter_view5.TabIndex = 5;

			// 

			// label_printer_view5

			// 

			this.label_printer_view5.Location = new System.Drawing.Point(8, 12);

			this.label_printer_view5.Name = "label_printer_view5";

			this.label_printer_view5.Size = new System.Drawing.Size(104, 16);

			this.label_printer_view5.TabIndex = 6;

			this.label_printer_view5.Text = TextResources.GetText(591,"Drucker");

			// 

			// dropDownPanel_orientation_view5

			// 

			this.dropDownPanel_orientation_view5.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 

				| System.Windows.Forms.AnchorStyles.Right;

			this.dropDownPanel_orientation_view5.AutoCollapseDelay = -1;

			this.dropDownPanel_orientation_view5.Controls.Add(this.groupBox_color_view5);

			this.dropDownPanel_orientation_view5.Controls.Add(this.groupBox_orientation_view5);

			this.dropDownPanel_orientation_view5.EnableHeaderMenu = true;

			this.dropDownPanel_orientation_view5.ExpandAnimationSpeed = DradeVik.Windows.Forms.Controls.AnimationSpeed.Normal;

			this.dropDownPanel_orientation_view5.Expanded = true;

			this.dropDownPanel_orientation_view5.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);

			this.dropDownPanel_orientation_view5.HeaderHeight = 20;

			this.dropDownPanel_orientation_view5.HeaderIconNormal = null;

			this.dropDownPanel_orientation_view5.HeaderIconOver = null;

			this.dropDownPanel_orientation_view5.HeaderText = "Ausrichtung / Farbe";

			this.dropDownPanel_orientation_view5.HomeLocation = new System.Drawing.Point(8, 80);

			this.dropDownPanel_orientation_view5.HotTrackStyle = DradeVik.Windows.Forms.Controls.HotTrackStyle.FlatBorder;

			this.dropDownPanel_orientation_view5.Location = new System.Drawing.Point(8, 80);

			this.dropDownPanel_orientation_view5.ManageControls = false;

			this.dropDownPanel_orientation_view5.Moveable = false;

			this.dropDownPanel_orientation_view5.Name = "dropDownPanel_orientation_view5";

			this.dropDownPanel_orientation_view5.RoundedCorners = true;

			this.dropDownPanel_orientation_view5.Size = new System.Drawing.Size(135, 136);

			this.dropDownPanel_orientation_view5.TabIndex = 8;

			// 

			// groupBox_color_view5

			// 

			this.groupBox_color_view5.Controls.Add(this.radioButton_printColor_view5);

			this.groupBox_color_view5.Controls.Add(this.radioButton_printSW_view5);

			this.groupBox_color_view5.Controls.Add(this.pictureBox_printColor_view5);

			this.groupBox_color_view5.Controls.Add(this.pictureBox_printSW_view5);

			this.groupBox_color_view5.Location = new System.Drawing.Point(134, 23);

			this.groupBox_color_view5.Name = "groupBox_color_view5";

			this.groupBox_color_view5.Size = new System.Drawing.Size(138, 112);

			this.groupBox_color_view5.TabIndex = 15;

			this.groupBox_color_view5.TabStop = false;

			this.groupBox_color_view5.Text = TextResources.GetText(592,"Farbe");

			// 

			// radioButton_printColor_view5

			// 

			this.radioButton_printColor_view5.Checked = true;

			this.radioButton_printColor_view5.Location = new System.Drawing.Point(24, 84);

			this.radioButton_printColor_view5.Name = "radioButton_printColor_view5";

			this.radioButton_printColor_view5.Size = new System.Drawing.Size(56, 16);

			this.radioButton_printColor_view5.TabIndex = 17;

			this.radioButton_printColor_view5.TabStop = true;

			this.radioButton_printColor_view5.Text = TextResources.GetText(593,"Farbig");

			// 

			// radioButton_printSW_view5

			// 

			this.radioButton_printSW_view5.Location = new System.Drawing.Point(86, 84);

			this.radioButton_printSW_view5.Name = "radioButton_printSW_view5";

			this.radioButton_printSW_view5.Size = new System.Drawing.Size(46, 16);

			this.radioButton_printSW_view5.TabIndex = 16;

			this.radioButton_printSW_view5.Text = TextResources.GetText(594,"S/W");

			// 

			// pictureBox_printColor_view5

			// 

			this.pictureBox_printColor_view5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_printColor_view5.Image")));

			this.pictureBox_printColor_view5.Location = new System.Drawing.Point(24, 24);

			this.pictureBox_printColor_view5.Name = "pictureBox_printColor_view5";

			this.pictureBox_printColor_view5.Size = new System.Drawing.Size(36, 52);

			this.pictureBox_printColor_view5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;

			this.pictureBox_printColor_view5.TabIndex = 15;

			this.pictureBox_printColor_view5.TabStop = false;

			// 

			// pictureBox_printSW_view5

			// 

			this.pictureBox_printSW_view5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_printSW_view5.Image")));

			this.pictureBox_printSW_view5.Location = new System.Drawing.Point(88, 24);

			this.pictureBox_printSW_view5.Name = "pictureBox_printSW_view5";

			this.pictureBox_printSW_view5.Size = new System.Drawing.Size(36, 52);

			this.pictureBox_printSW_view5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;

			this.pictureBox_printSW_view5.TabIndex = 14;

			this.pictureBox_printSW_view5.TabStop = false;

			// 

			// groupBox_orientation_view5

			// 

			this.groupBox_orientation_view5.Controls.Add(this.radioButton_landscape_view5);

			this.groupBox_orientation_view5.Controls.Add(this.radioButton_portrait_view5);

			this.groupBox_orientation_view5.Controls.Add(this.pictureBox_landscape_view5);

			this.groupBox_orientation_view5.Controls.Add(this.pictureBox_portrait_view5);

			this.groupBox_orientation_view5.Location = new System.Drawing.Point(1, 23);

			this.groupBox_orientation_view5.Name = "groupBox_orientation_view5";

			this.groupBox_orientation_view5.Size = new System.Drawing.Size(134, 112);

			this.groupBox_orientation_view5.TabIndex = 14;

			this.groupBox_orientation_view5.TabStop = false;

			this.groupBox_orientation_view5.Text = TextResources.GetText(595,"Ausrichtung");

			// 

			// radioButton_landscape_view5

			// 

			this.radioButton_landscape_view5.Location = new System.Drawing.Point(74, 86);

			this.radioButton_landscape_view5.Name = "radioButton_landscape_view5";

			this.radioButton_landscape_view5.Size = new System.Drawing.Size(56, 16);

			this.radioButton_landscape_view5.TabIndex = 11;

			this.radioButton_landscape_view5.Text = TextResources.GetText(596,"Quer");

			// 

			// radioButton_portrait_view5

			// 

			this.radioButton_portrait_view5.Checked = true;

			this.radioButton_portrait_view5.Location = new System.Drawing.Point(8, 86);

			this.radioButton_portrait_view5.Name = "radioButton_portrait_view5";

			this.radioButton_portrait_view5.Size = new System.Drawing.Size(56, 16);

			this.radioButton_portrait_view5.TabIndex = 10;

			this.radioButton_portrait_view5.TabStop = true;

			this.radioButton_portrait_view5.Text = TextResources.GetText(597,"Hoch");

			// 

			// pictureBox_landscape_view5

			// 

			this.pictureBox_landscape_view5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_landscape_view5.Image")));

			this.pictureBox_landscape_view5.Location = new System.Drawing.Point(67, 32);

			this.pictureBox_landscape_view5.Name = "pictureBox_landscape_view5";

			this.pictureBox_landscape_view5.Size = new System.Drawing.Size(52, 36);

			this.pictureBox_landscape_view5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;

			this.pictureBox_landscape_view5.TabIndex = 9;

			this.pictureBox_landscape_view5.TabStop = false;

			// 

			// pictureBox_portrait_view5

			// 

			this.pictureBox_portrait_view5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_portrait_view5.Image")));

			this.pictureBox_portrait_view5.Location = new System.Drawing.Point(14, 24);

			this.pictureBox_portrait_view5.Name = "pictureBox_portrait_view5";

			this.pictureBox_portrait_view5.Size = new System.Drawing.Size(36, 52);

			this.pictureBox_portrait_view5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;

			this.pictureBox_portrait_view5.TabIndex = 8;

			this.pictureBox_portrait_view5.TabStop = false;

			// 

			// dropDownPanel_sideBorders_view5

			// 

			this.dropDownPanel_sideBorders_view5.AllowDrop = true;

			this.dropDownPanel_sideBorders_view5.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 

				| System.Windows.Forms.AnchorStyles.Right;

			this.dropDownPanel_sideBorders_view5.AutoCollapseDelay = -1;

			this.dropDownPanel_sideBorders_view5.Controls.Add(this.label_border_top_view5);

			this.dropDownPanel_sideBorders_view5.Controls.Add(this.label_border_right_view5);

			this.dropDownPanel_sideBorders_view5.Controls.Add(this.label_border_left_view5);

			this.dropDownPanel_sideBorders_view5.Controls.Add(this.textBox_border_bottom_view5);

			this.dropDownPanel_sideBorders_view5.Controls.Add(this.textBox_border_top_view5);

			this.dropDownPanel_sideBorders_view5.Controls.Add(this.textBox_border_right_view5);

			this.dropDownPanel_sideBorders_view5.Controls.Add(this.textBox_border_left_view5);

			this.dropDownPanel_sideBorders_view5.Controls.Add(this.pictureBox_sideBorders_view5);

			this.dropDownPanel_sideBorders_view5.Controls.Add(this.label_border_bottom_view5);

			this.dropDownPanel_sideBorders_view5.EnableHeaderMenu = true;

			this.dropDownPanel_sideBorders_view5.ExpandAnimationSpeed = DradeVik.Windows.Forms.Controls.AnimationSpeed.Normal;

			this.dropDownPanel_sideBorders_view5.Expanded = true;

			this.dropDownPanel_sideBorders_view5.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);

			this.dropDownPanel_sideBorders_view5.HeaderHeight = 20;

			this.dropDownPanel_sideBorders_view5.HeaderIconNormal = null;

			this.dropDownPanel_sideBorders_view5.HeaderIconOver = null;

			this.dropDownPanel_sideBorders_view5.HeaderText = "Seitenränder (0-50mm)";

			this.dropDownPanel_sideBorders_view5.HomeLocation = new System.Drawing.Point(8, 56);

			this.dropDownPanel_sideBorders_view5.HotTrackStyle = DradeVik.Windows.Forms.Controls.HotTrackStyle.FlatBorder;

			this.dropDownPanel_sideBorders_view5.Location = new System.Drawing.Point(8, 56);

			this.dropDownPanel_sideBorders_view5.ManageControls = true;

			this.dropDownPanel_sideBorders_view5.Moveable = false;

			this.dropDownPanel_sideBorders_view5.Name = "dropDownPanel_sideBorders_view5";

			this.dropDownPanel_sideBorders_view5.RoundedCorners = true;

			this.dropDownPanel_sideBorders_view5.Size = new System.Drawing.Size(135, 160);

			this.dropDownPanel_sideBorders_view5.TabIndex = 7;

			// 

			// label_border_top_view5

			// 

			this.label_border_top_view5.Location = new System.Drawing.Point(76, 34);

			this.label_border_top_view5.Name = "label_border_top_view5";

			this.label_border_top_view5.Size = new System.Drawing.Size(34, 16);

			this.label_border_top_view5.TabIndex = 8;

			this.label_border_top_view5.Text = TextResources.GetText(598,"Oben");

			// 

			// label_border_right_view5

			// 

			this.label_border_right_view5.Location = new System.Drawing.Point(176, 64);

			this.label_border_right_view5.Name = "label_border_right_view5";

			this.label_border_right_view5.Size = new System.Drawing.Size(40, 16);

			this.label_border_right_view5.TabIndex = 7;

			this.label_border_right_view5.Text = TextResources.GetText(599,"Rechts");

			// 

			// label_border_left_view5

			// 

			this.label_border_left_view5.Location = new System.Drawing.Point(48, 64);

			this.label_border_left_view5.Name = "label_border_left_view5";

			this.label_border_left_view5.Size = new System.Drawing.Size(32, 16);

			this.label_border_left_view5.TabIndex = 6;

			this.label_border_left_view5.Text = TextResources.GetText(600,"Links");

			// 

			// textBox_border_bottom_view5

			// 

			this.textBox_border_bottom_view5.Location = new System.Drawing.Point(112, 128);

			this.textBox_border_bottom_view5.MaxLength = 2;

			this.textBox_border_bottom_view5.Name = "textBox_border_bottom_view5";

			this.textBox_border_bottom_view5.Size = new System.Drawing.Size(48, 20);

			this.textBox_border_bottom_view5.TabIndex = 5;

			// 

			// textBox_border_top_view5

			// 

			this.textBox_border_top_view5.Location = new System.Drawing.Point(112, 32);

			this.textBox_border_top_view5.MaxLength = 2;

			this.textBox_border_top_view5.Name = "textBox_border_top_view5";

			this.textBox_border_top_view5.Size = new System.Drawing.Size(48, 20);

			this.textBox_border_top_view5.TabIndex = 4;

			// 

			// textBox_border_right_view5

			// 

			this.textBox_border_right_view5.Location = new System.Drawing.Point(176, 80);

			this.textBox_border_right_view5.MaxLength = 2;

			this.textBox_border_right_view5.Name = "textBox_border_right_view5";

			this.textBox_border_right_view5.Size = new System.Drawing.Size(48, 20);

			this.textBox_border_right_view5.TabIndex = 3;

			// 

			// textBox_border_left_view5

			// 

			this.textBox_border_left_view5.Location = new System.Drawing.Point(48, 80);

			this.textBox_border_left_view5.MaxLength = 2;

			this.textBox_border_left_view5.Name = "textBox_border_left_view5";

			this.textBox_border_left_view5.Size = new System.Drawing.Size(48, 20);

			this.textBox_border_left_view5.TabIndex = 2;

			// 

			// pictureBox_sideBorders_view5

			// 

			this.pictureBox_sideBorders_view5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_sideBorders_view5.Image")));

			this.pictureBox_sideBorders_view5.Location = new System.Drawing.Point(112, 56);

			this.pictureBox_sideBorders_view5.Name = "pictureBox_sideBorders_view5";

			this.pictureBox_sideBorders_view5.Size = new System.Drawing.Size(48, 64);

			this.pictureBox_sideBorders_view5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;

			this.pictureBox_sideBorders_view5.TabIndex = 1;

			this.pictureBox_sideBorders_view5.TabStop = false;

			// 

			// label_border_bottom_view5

			// 

			this.label_border_bottom_view5.Location = new System.Drawing.Point(76, 130);

			this.label_border_bottom_view5.Name = "label_border_bottom_view5";

			this.label_border_bottom_view5.Size = new System.Drawing.Size(38, 16);

			this.label_border_bottom_view5.TabIndex = 9;

			this.label_border_bottom_view5.Text = TextResources.GetText(601,"Unten");

			#region Sicht 6

			this.pane_driverOverview6.Controls.Add(this.border_view6);

			this.pane_driverOverview6.ImageIndex = -1;

			this.pane_driverOverview6.Name = "pane_driverOverview6";

			this.pane_driverOverview6.SelectedImageIndex = -1;

			this.pane_driverOverview6.Text = TextResources.GetText(2419,"6: Wochenübersicht Fahrzeug");
	      	//

			// this.pane_driverOverview6.PaneNodes

			//

		    this.pane_driverOverview6.PaneNodes.Add(pane_layout_view6, 0, 2, 2);

			this.pane_driverOverview6.PaneNodes.Add(pane_rows_view6, 1, 2, 2);

			this.pane_driverOverview6.PaneNodes.Add(pane_print_view6, 2, 2, 2);
			
			#endregion

			// 

			// border_view6

			// 

			this.border_view6.Controls.Add(this.checkBox_showVehicleDetail_view6);

			this.border_view6.Controls.Add(this.checkBox_showVUSpeed_view6);

			this.border_view6.Controls.Add(this.checkBox_showVehicleCollection_view6);

			this.border_view6.Controls.Add(this.checkBox_showNameAndCardId_view6);

			this.border_view6.Controls.Add(this.checkBox_showCaseId_view6);

			this.border_view6.Controls.Add(this.checkBox_showTitle_view6);

			this.border_view6.Controls.Add(this.textBox_title_view6);

			this.border_view6.Controls.Add(this.label_title_view6);

			this.border_view6.Dock = System.Windows.Forms.DockStyle.Fill;

			this.border_view6.Location = new System.Drawing.Point(0, 0);

			this.border_view6.Name = "border_view6";

			this.border_view6.Size = new System.Drawing.Size(150, 150);

			this.border_view6.TabIndex = 2;

			this.border_view6.TabStop = false;

			// 

			// checkBox_showVehicleDetail_view6

			// 

			this.checkBox_showVehicleDetail_view6.Location = new System.Drawing.Point(8, 176);

			this.checkBox_showVehicleDetail_view6.Name = "checkBox_showVehicleDetail_view6";

			this.checkBox_showVehicleDetail_view6.Size = new System.Drawing.Size(247, 16);

			this.checkBox_showVehicleDetail_view6.TabIndex = 18;

			this.checkBox_showVehicleDetail_view6.Text = TextResources.GetText(972,"Fahrerdetails anzeigen");

			// 

			// checkBox_showVUSpeed_view6

			// 

			this.checkBox_showVUSpeed_view6.Location = new System.Drawing.Point(8, 152);

			this.checkBox_showVUSpeed_view6.Name = "checkBox_showVUSpeed_view6";

			this.checkBox_showVUSpeed_view6.Size = new System.Drawing.Size(247, 16);

			this.checkBox_showVUSpeed_view6.TabIndex = 17;

			this.checkBox_showVUSpeed_view6.Text = TextResources.GetText(605,"Geschwindigkeitsprofil FE anzeigen");

			// 

			// checkBox_showVehicleCollection_view6

			// 

			this.checkBox_showVehicleCollection_view6.Location = new System.Drawing.Point(8, 128);

			this.checkBox_showVehicleCollection_view6.Name = "checkBox_showVehicleCollection_view6";

			this.checkBox_showVehicleCollection_view6.Size = new System.Drawing.Size(247, 16);

			this.checkBox_showVehicleCollection_view6.TabIndex = 15;

			this.checkBox_showVehicleCollection_view6.Text = TextResources.GetText(973,"Fahrerzusammenstellung anzeigen");

			// 

			// checkBox_showNameAndCardId_view6

			// 

			this.checkBox_showNameAndCardId_view6.Location = new System.Drawing.Point(8, 104);

			this.checkBox_showNameAndCardId_view6.Name = "checkBox_showNameAndCardId_view6";

			this.checkBox_showNameAndCardId_view6.Size = new System.Drawing.Size(247, 16);

			this.checkBox_showNameAndCardId_view6.TabIndex = 14;

			this.checkBox_showNameAndCardId_view6.Text = TextResources.GetText(655,"Name und Karten-ID anzeigen");

			// 

			// checkBox_showCaseId_view6

			// 

			this.checkBox_showCaseId_view6.Location = new System.Drawing.Point(8, 80);

			this.checkBox_showCaseId_view6.Name = "checkBox_showCaseId_view6";

			this.checkBox_showCaseId_view6.Size = new System.Drawing.Size(247, 16);

			this.checkBox_showCaseId_view6.TabIndex = 13;

			this.checkBox_showCaseId_view6.Text = TextResources.GetText(608,"Fallnummer anzeigen");

			// 

			// checkBox_showTitle_view6

			// 

			this.checkBox_showTitle_view6.Location = new System.Drawing.Point(8, 56);

			this.checkBox_showTitle_view6.Name = "checkBox_showTitle_view6";

			this.checkBox_showTitle_view6.Size = new System.Drawing.Size(247, 16);

			this.checkBox_showTitle_view6.TabIndex = 12;

			this.checkBox_showTitle_view6.Text = TextResources.GetText(609,"Titel anzeigen");

			// 

			// textBox_title_view6

			// 

			this.textBox_title_view6.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 

				| System.Windows.Forms.AnchorStyles.Right;

			this.textBox_title_view6.Location = new System.Drawing.Point(8, 28);

			this.textBox_title_view6.Name = "textBox_title_view6";

			this.textBox_title_view6.Size = new System.Drawing.Size(135, 20);

			this.textBox_title_view6.TabIndex = 11;

			this.textBox_title_view6.WordWrap = false;

			this.textBox_title_view6.TextChanged += new System.EventHandler(this.textBox_title_view6_TextChanged);

			// 

			// label_title_view6

			// 

			this.label_title_view6.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 

				| System.Windows.Forms.AnchorStyles.Right;

			this.label_title_view6.BackColor = System.Drawing.SystemColors.Control;

			this.label_title_view6.Location = new System.Drawing.Point(8, 12);

			this.label_title_view6.Name = "label_title_view6";

			this.label_title_view6.Size = new System.Drawing.Size(130, 16);

			this.label_title_view6.TabIndex = 10;

			this.label_title_view6.Text = TextResources.GetText(235,"Titel");

			// 

			// pane_layout_view6

			// 

			this.pane_layout_view6.Controls.Add(this.border_layout_view6);

			this.pane_layout_view6.ImageIndex = 2;

			this.pane_layout_view6.Name = "pane_layout_view6";

			this.pane_layout_view6.SelectedImageIndex = 2;

			this.pane_layout_view6.Text = TextResources.GetText(610,"Darstellung");

			// 

			// border_layout_view6

			// 

			this.border_layout_view6.Controls.Add(this.dropDownPanel_dailyGrapicSettings_view6);

			this.border_layout_view6.Controls.Add(this.checkBox_CorrectionEvents_view6);

			this.border_layout_view6.Controls.Add(this.checkBox_weekTotal_view6);

			this.border_layout_view6.Controls.Add(this.checkBox_dailySums_view6);

			this.border_layout_view6.Controls.Add(this.checkBox_DrivePeriodSum_view6);

			this.border_layout_view6.Controls.Add(this.checkBox_allDetailedEvents_view6);

			this.border_layout_view6.Controls.Add(this.checkBox_infringements_view6);

			this.border_layout_view6.Controls.Add(this.checkBox_dailyGraphic_view6);

			this.border_layout_view6.Controls.Add(this.comboBox_dayCount_view6);

			this.border_layout_view6.Controls.Add(this.label_dayCount_view6);

			this.border_layout_view6.Controls.Add(this.checkBox_weekOutOfScope_view6);

			this.border_layout_view6.Dock = System.Windows.Forms.DockStyle.Fill;

			this.border_layout_view6.Location = new System.Drawing.Point(0, 0);

			this.border_layout_view6.Name = "border_layout_view6";

			this.border_layout_view6.Size = new System.Drawing.Size(150, 150);

			this.border_layout_view6.TabIndex = 3;

			this.border_layout_view6.TabStop = false;

			// 

			// dropDownPanel_dailyGrapicSettings_view6

			// 

			this.dropDownPanel_dailyGrapicSettings_view6.AutoCollapseDelay = -1;

			this.dropDownPanel_dailyGrapicSettings_view6.BackColor = System.Drawing.SystemColors.ControlDark;

			this.dropDownPanel_dailyGrapicSettings_view6.Controls.Add(this.checkBox_OutOfScope_view6);

			this.dropDownPanel_dailyGrapicSettings_view6.Controls.Add(this.checkBox_dontShowEmptyDays_view6);

			this.dropDownPanel_dailyGrapicSettings_view6.Controls.Add(this.checkBox_vehicleWithKilometers_view6);

			this.dropDownPanel_dailyGrapicSettings_view6.Controls.Add(this.checkBox_correctDrivePeriod_view6);

			this.dropDownPanel_dailyGrapicSettings_view6.Controls.Add(this.checkBox_pausesAsWorkTime_view6);

			this.dropDownPanel_dailyGrapicSettings_view6.Controls.Add(this.checkBox_showInfringementGraphs_view6);

			this.dropDownPanel_dailyGrapicSettings_view6.Controls.Add(this.checkBox_restingTime_view6);

			this.dropDownPanel_dailyGrapicSettings_view6.Controls.Add(this.checkBox_steerAndWorkTimePerDay_view6);

			this.dropDownPanel_dailyGrapicSettings_view6.Controls.Add(this.checkBox_workingTimePerDay_view6);

			this.dropDownPanel_dailyGrapicSettings_view6.Controls.Add(this.checkBox_driveTimePerDay_view6);

			this.dropDownPanel_dailyGrapicSettings_view6.Controls.Add(this.checkBox_driveTimePerPeriod_view6);

			this.dropDownPanel_dailyGrapicSettings_view6.Controls.Add(this.checkBox_drivePeriod_view6);

			this.dropDownPanel_dailyGrapicSettings_view6.EnableHeaderMenu = true;

			this.dropDownPanel_dailyGrapicSettings_view6.ExpandAnimationSpeed = DradeVik.Windows.Forms.Controls.AnimationSpeed.Normal;

			this.dropDownPanel_dailyGrapicSettings_view6.Expanded = true;

			this.dropDownPanel_dailyGrapicSettings_view6.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);

			this.dropDownPanel_dailyGrapicSettings_view6.HeaderHeight = 20;

			this.dropDownPanel_dailyGrapicSettings_view6.HeaderIconNormal = null;

			this.dropDownPanel_dailyGrapicSettings_view6.HeaderIconOver = null;

			this.dropDownPanel_dailyGrapicSettings_view6.HeaderText = "Tagesgrafik";

			this.dropDownPanel_dailyGrapicSettings_view6.HomeLocation = new System.Drawing.Point(24, 56);

			this.dropDownPanel_dailyGrapicSettings_view6.HotTrackStyle = DradeVik.Windows.Forms.Controls.HotTrackStyle.FlatBorder;

			this.dropDownPanel_dailyGrapicSettings_view6.Location = new System.Drawing.Point(24, 56);

			this.dropDownPanel_dailyGrapicSettings_view6.ManageControls = false;

			this.dropDownPanel_dailyGrapicSettings_view6.Moveable = false;

			this.dropDownPanel_dailyGrapicSettings_view6.Name = "dropDownPanel_dailyGrapicSettings_view6";

			this.dropDownPanel_dailyGrapicSettings_view6.RoundedCorners = true;

			this.dropDownPanel_dailyGrapicSettings_view6.Size = new System.Drawing.Size(260, 96);

			this.dropDownPanel_dailyGrapicSettings_view6.TabIndex = 7;

			// 

			// checkBox_OutOfScope_view6

			// 

			this.checkBox_OutOfScope_view6.Location = new System.Drawing.Point(8, 72);

			this.checkBox_OutOfScope_view6.Name = "checkBox_OutOfScope_view6";

			this.checkBox_OutOfScope_view6.Size = new System.Drawing.Size(224, 16);

			this.checkBox_OutOfScope_view6.TabIndex = 16;
			this.checkBox_OutOfScope_view6.Text = TextResources.GetText(1585, "Out of Scope anzeigen");


			// 

			// checkBox_dontShowEmptyDays_view6

			// 

			this.checkBox_dontShowEmptyDays_view6.Location = new System.Drawing.Point(8, 152);

			this.checkBox_dontShowEmptyDays_view6.Name = "checkBox_dontShowEmptyDays_view6";

			this.checkBox_dontShowEmptyDays_view6.Size = new System.Drawing.Size(168, 16);

			this.checkBox_dontShowEmptyDays_view6.TabIndex = 11;

			this.checkBox_dontShowEmptyDays_view6.Text = TextResources.GetText(618,"Leere Tage nicht anzeigen");

			// 

			// checkBox_vehicleWithKilometers_view6

			// 

			this.checkBox_vehicleWithKilometers_view6.Location = new System.Drawing.Point(8, 48);

			this.checkBox_vehicleWithKilometers_view6.Name = "checkBox_vehicleWithKilometers_view6";

			this.checkBox_vehicleWithKilometers_view6.Size = new System.Drawing.Size(224, 16);

			this.checkBox_vehicleWithKilometers_view6.TabIndex = 10;

			this.checkBox_vehicleWithKilometers_view6.Text = TextResources.GetText(619,"Fahrzeug mit Kilometern");

			// 

			// checkBox_correctDrivePeriod_view6

			// 

			this.checkBox_correctDrivePeriod_view6.Location = new System.Drawing.Point(8, 120);

			this.checkBox_correctDrivePeriod_view6.Name = "checkBox_correctDrivePeriod_view6";

			this.checkBox_correctDrivePeriod_view6.Size = new System.Drawing.Size(168, 16);

			this.checkBox_correctDrivePeriod_view6.TabIndex = 9;

			this.checkBox_correctDrivePeriod_view6.Text = TextResources.GetText(620,"Korrektur Lenkperiode");

			// 

			// checkBox_pausesAsWorkTime_view6

			// 

			this.checkBox_pausesAsWorkTime_view6.Location = new System.Drawing.Point(8, 104);

			this.checkBox_pausesAsWorkTime_view6.Name = "checkBox_pausesAsWorkTime_view6";

			this.checkBox_pausesAsWorkTime_view6.Size = new System.Drawing.Size(168, 16);

			this.checkBox_pausesAsWorkTime_view6.TabIndex = 8;

			this.checkBox_pausesAsWorkTime_view6.Text = TextResources.GetText(621,"Kurzpausen als Arbeit");
			checkBox_showInfringementGraphs_view6.Enabled = false;

			// 

			// checkBox_showInfringementGraphs_view6

			// 

			this.checkBox_showInfringementGraphs_view6.Location = new System.Drawing.Point(8, 24);

			this.checkBox_showInfringementGraphs_view6.Name = "checkBox_showInfringementGraphs_view6";

			this.checkBox_showInfringementGraphs_view6.Size = new System.Drawing.Size(216, 16);

			this.checkBox_showInfringementGraphs_view6.TabIndex = 7;

			this.checkBox_showInfringementGraphs_view6.Text = TextResources.GetText(1513,"Übertretungen graphisch");

			this.checkBox_showInfringementGraphs_view6.Visible = false;

			// 

			// checkBox_restingTime_view6

			// 

			this.checkBox_restingTime_view6.Enabled = false;

			this.checkBox_restingTime_view6.Location = new System.Drawing.Point(168, 96);

			this.checkBox_restingTime_view6.Name = "checkBox_restingTime_view6";

			this.checkBox_restingTime_view6.Size = new System.Drawing.Size(168, 16);

			this.checkBox_restingTime_view6.TabIndex = 6;

			this.checkBox_restingTime_view6.Text = TextResources.GetText(623,"Ruhezeit");

			// 

			// checkBox_steerAndWorkTimePerDay_view6

			// 

			this.checkBox_steerAndWorkTimePerDay_view6.Location = new System.Drawing.Point(152, 104);

			this.checkBox_steerAndWorkTimePerDay_view6.Name = "checkBox_steerAndWorkTimePerDay_view6";

			this.checkBox_steerAndWorkTimePerDay_view6.Size = new System.Drawing.Size(168, 16);

			this.checkBox_steerAndWorkTimePerDay_view6.TabIndex = 5;

			this.checkBox_steerAndWorkTimePerDay_view6.Text = TextResources.GetText(624,"Lenk-+Arbeitszeit/Tag");

			// 

			// checkBox_workingTimePerDay_view6

			// 

			this.checkBox_workingTimePerDay_view6.Location = new System.Drawing.Point(144, 168);

			this.checkBox_workingTimePerDay_view6.Name = "checkBox_workingTimePerDay_view6";

			this.checkBox_workingTimePerDay_view6.Size = new System.Drawing.Size(128, 16);

			this.checkBox_workingTimePerDay_view6.TabIndex = 4;

			this.checkBox_workingTimePerDay_view6.Text = TextResources.GetText(625,"Arbeitszeit/Tag");

			// 

			// checkBox_driveTimePerDay_view6

			// 

			this.checkBox_driveTimePerDay_view6.Location = new System.Drawing.Point(160, 136);

			this.checkBox_driveTimePerDay_view6.Name = "checkBox_driveTimePerDay_view6";

			this.checkBox_driveTimePerDay_view6.Size = new System.Drawing.Size(104, 16);

			this.checkBox_driveTimePerDay_view6.TabIndex = 3;

			this.checkBox_driveTimePerDay_view6.Text = TextResources.GetText(626,"Lenkzeit/Tag");

			// 

			// checkBox_driveTimePerPeriod_view6

			// 

			this.checkBox_driveTimePerPeriod_view6.Location = new System.Drawing.Point(144, 152);

			this.checkBox_driveTimePerPeriod_view6.Name = "checkBox_driveTimePerPeriod_view6";

			this.checkBox_driveTimePerPeriod_view6.Size = new System.Drawing.Size(128, 16);

			this.checkBox_driveTimePerPeriod_view6.TabIndex = 2;

			this.checkBox_driveTimePerPeriod_view6.Text = TextResources.GetText(627,"Lenkzeit/Lenkperiode");

			// 

			// checkBox_drivePeriod_view6

			// 

			this.checkBox_drivePeriod_view6.Enabled = false;

			this.checkBox_drivePeriod_view6.Location = new System.Drawing.Point(160, 120);

			this.checkBox_drivePeriod_view6.Name = "checkBox_drivePeriod_view6";

			this.checkBox_drivePeriod_view6.Size = new System.Drawing.Size(104, 16);

			this.checkBox_drivePeriod_view6.TabIndex = 1;

			this.checkBox_drivePeriod_view6.Text = TextResources.GetText(628,"Lenkperioden");

			// 

			// checkBox_CorrectionEvents_view6

			// 

			this.checkBox_CorrectionEvents_view6.Location = new System.Drawing.Point(8, 200);

			this.checkBox_CorrectionEvents_view6.Name = "checkBox_CorrectionEvents_view6";

			this.checkBox_CorrectionEvents_view6.Size = new System.Drawing.Size(240, 16);

			this.checkBox_CorrectionEvents_view6.TabIndex = 14;

			this.checkBox_CorrectionEvents_view6.Text = TextResources.GetText(611,"Korrekturprotokoll");

			// 

			// checkBox_weekTotal_view6

			// 

			this.checkBox_weekTotal_view6.Location = new System.Drawing.Point(8, 176);

			this.checkBox_weekTotal_view6.Name = "checkBox_weekTotal_view6";

			this.checkBox_weekTotal_view6.Size = new System.Drawing.Size(240, 16);

			this.checkBox_weekTotal_view6.TabIndex = 13;

			this.checkBox_weekTotal_view6.Text = TextResources.GetText(612,"Wochensumme");

			// 

			// checkBox_dailySums_view6

			// 

			this.checkBox_dailySums_view6.Location = new System.Drawing.Point(8, 152);

			this.checkBox_dailySums_view6.Name = "checkBox_dailySums_view6";

			this.checkBox_dailySums_view6.Size = new System.Drawing.Size(240, 16);

			this.checkBox_dailySums_view6.TabIndex = 12;

			this.checkBox_dailySums_view6.Text = TextResources.GetText(1941,"Tabellen-Darstellung");

			this.checkBox_dailySums_view6.CheckedChanged += new System.EventHandler(this.checkBox_dailySums_view6_CheckedChanged);

			// 

			// checkBox_DrivePeriodSum_view6

			// 

			this.checkBox_DrivePeriodSum_view6.Location = new System.Drawing.Point(8, 128);

			this.checkBox_DrivePeriodSum_view6.Name = "checkBox_DrivePeriodSum_view6";

			this.checkBox_DrivePeriodSum_view6.Size = new System.Drawing.Size(240, 16);

			this.checkBox_DrivePeriodSum_view6.TabIndex = 11;

			this.checkBox_DrivePeriodSum_view6.Text = TextResources.GetText(614,"Lenkperioden-Summen");

			this.checkBox_DrivePeriodSum_view6.Visible = false;

			this.checkBox_DrivePeriodSum_view6.CheckedChanged += new System.EventHandler(this.checkBox_DrivePeriodSum_view6_CheckedChanged);

			// 

			// checkBox_allDetailedEvents_view6

			// 

			this.checkBox_allDetailedEvents_view6.Location = new System.Drawing.Point(8, 104);

			this.checkBox_allDetailedEvents_view6.Name = "checkBox_allDetailedEvents_view6";

			this.checkBox_allDetailedEvents_view6.Size = new System.Drawing.Size(240, 16);

			this.checkBox_allDetailedEvents_view6.TabIndex = 10;

			this.checkBox_allDetailedEvents_view6.Text = TextResources.GetText(615,"Alle Ereignisse im Detail");

			// 

			// checkBox_infringements_view6

			// 

			this.checkBox_infringements_view6.Location = new System.Drawing.Point(8, 80);

			this.checkBox_infringements_view6.Name = "checkBox_infringements_view6";

			this.checkBox_infringements_view6.Size = new System.Drawing.Size(240, 16);

			this.checkBox_infringements_view6.TabIndex = 9;

			this.checkBox_infringements_view6.Text = TextResources.GetText(1512,"Übertretungen");

			this.checkBox_infringements_view6.Visible = false;

			// 

			// checkBox_dailyGraphic_view6

			// 

			this.checkBox_dailyGraphic_view6.Location = new System.Drawing.Point(8, 56);

			this.checkBox_dailyGraphic_view6.Name = "checkBox_dailyGraphic_view6";

			this.checkBox_dailyGraphic_view6.Size = new System.Drawing.Size(16, 16);

			this.checkBox_dailyGraphic_view6.TabIndex = 8;

			this.checkBox_dailyGraphic_view6.CheckedChanged += new System.EventHandler(this.checkBox_dailyGraphic_view6_CheckedChanged);

			// 

			// comboBox_dayCount_view6

			// 

			this.comboBox_dayCount_view6.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 

				| System.Windows.Forms.AnchorStyles.Right;

			this.comboBox_dayCount_view6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;

			this.comboBox_dayCount_view6.Items.AddRange(new object[] {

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

			this.comboBox_dayCount_view6.Location = new System.Drawing.Point(8, 28);

			this.comboBox_dayCount_view6.Name = "comboBox_dayCount_view6";

			this.comboBox_dayCount_view6.Size = new System.Drawing.Size(135, 21);

			this.comboBox_dayCount_view6.TabIndex = 5;

			// 

			// label_dayCount_view6

			// 

			this.label_dayCount_view6.Location = new System.Drawing.Point(8, 12);

			this.label_dayCount_view6.Name = "label_dayCount_view6";

			this.label_dayCount_view6.Size = new System.Drawing.Size(104, 16);

			this.label_dayCount_view6.TabIndex = 6;

			this.label_dayCount_view6.Text = TextResources.GetText(617,"Anzahl Tage");

			// 

			// checkBox_weekOutOfScope_view6

			// 

			this.checkBox_weekOutOfScope_view6.Location = new System.Drawing.Point(8, 224);

			this.checkBox_weekOutOfScope_view6.Name = "checkBox_weekOutOfScope_view6";

			this.checkBox_weekOutOfScope_view6.Size = new System.Drawing.Size(240, 16);

			this.checkBox_weekOutOfScope_view6.TabIndex = 17;

			this.checkBox_weekOutOfScope_view6.Text = TextResources.GetText(1585, "Out of Scope anzeigen");

			// 

			// pane_rows_view6

			// 

			this.pane_rows_view6.Controls.Add(this.border_rows_view6);

			this.pane_rows_view6.ImageIndex = 2;

			this.pane_rows_view6.Name = "pane_rows_view6";

			this.pane_rows_view6.SelectedImageIndex = 2;

			this.pane_rows_view6.Text = TextResources.GetText(629,"Spalten");

			// 

			// border_rows_view6

			// 

			this.border_rows_view6.Controls.Add(this.checkButton_vehicleEndKilometersvh_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_vehicleBeginKilometersvh_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_vehicleDrivenKilometersvh_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_presenceTimevh_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_pausesvh_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_steerWorkStandTimevh_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_standByTimevh_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_workTimevh_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_driveTimevh_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_endvh_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_beginvh_view6);

			this.border_rows_view6.Controls.Add(this.label8);

			this.border_rows_view6.Controls.Add(this.checkButton_optionalTime_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_vehicleKilometersAtMidnight_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_vehicleEndKilometers_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_vehicleBeginKilometers_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_vehicleDrivenKilometers_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_vehicle_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_overTimeSaldo_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_overTime_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_shouldTime_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_relevantSoldTime_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_absTimeType_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_abscenceTime_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_optTimeType_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_driveInterruptTime_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_presenceTime_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_pauses_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_totalWorkTime_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_standByTime_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_workTime_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_driveTime_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_end_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_begin_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_weekDay_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_staticDate_view6);

			this.border_rows_view6.Controls.Add(this.checkButton_overTimeSaldoLaw_view6);

			this.border_rows_view6.Dock = System.Windows.Forms.DockStyle.Fill;

			this.border_rows_view6.Location = new System.Drawing.Point(0, 0);

			this.border_rows_view6.Name = "border_rows_view6";

			this.border_rows_view6.Size = new System.Drawing.Size(150, 150);

			this.border_rows_view6.TabIndex = 4;

			this.border_rows_view6.TabStop = false;

			// 

			// checkButton_vehicleEndKilometersvh_view6

			// 



			this.checkButton_vehicleEndKilometersvh_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_vehicleEndKilometersvh_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_vehicleEndKilometersvh_view6.Location = new System.Drawing.Point(147, 380);

			this.checkButton_vehicleEndKilometersvh_view6.Name = "checkButton_vehicleEndKilometersvh_view6";

			this.checkButton_vehicleEndKilometersvh_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_vehicleEndKilometersvh_view6.TabIndex = 48;

			this.checkButton_vehicleEndKilometersvh_view6.Text = TextResources.GetText(952,"35: Fzg. Ende km");

			// 

			// checkButton_vehicleBeginKilometersvh_view6

			// 

			this.checkButton_vehicleBeginKilometersvh_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_vehicleBeginKilometersvh_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_vehicleBeginKilometersvh_view6.Location = new System.Drawing.Point(147, 360);

			this.checkButton_vehicleBeginKilometersvh_view6.Name = "checkButton_vehicleBeginKilometersvh_view6";

			this.checkButton_vehicleBeginKilometersvh_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_vehicleBeginKilometersvh_view6.TabIndex = 47;

			this.checkButton_vehicleBeginKilometersvh_view6.Text = TextResources.GetText(953,"34: Fzg. Anfang km");

			// 

			// checkButton_vehicleDrivenKilometersvh_view6

			// 

			this.checkButton_vehicleDrivenKilometersvh_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_vehicleDrivenKilometersvh_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_vehicleDrivenKilometersvh_view6.Location = new System.Drawing.Point(147, 340);

			this.checkButton_vehicleDrivenKilometersvh_view6.Name = "checkButton_vehicleDrivenKilometersvh_view6";

			this.checkButton_vehicleDrivenKilometersvh_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_vehicleDrivenKilometersvh_view6.TabIndex = 46;

			this.checkButton_vehicleDrivenKilometersvh_view6.Text = TextResources.GetText(954,"33: Fzg. gefahrene km");

			// 

			// checkButton_presenceTimevh_view6

			// 

			this.checkButton_presenceTimevh_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_presenceTimevh_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_presenceTimevh_view6.Location = new System.Drawing.Point(147, 320);

			this.checkButton_presenceTimevh_view6.Name = "checkButton_presenceTimevh_view6";

			this.checkButton_presenceTimevh_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_presenceTimevh_view6.TabIndex = 45;

			this.checkButton_presenceTimevh_view6.Text = TextResources.GetText(1514,"32: Präsenzzeit");

			// 

			// checkButton_pausesvh_view6

			// 

			this.checkButton_pausesvh_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_pausesvh_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_pausesvh_view6.Location = new System.Drawing.Point(147, 300);

			this.checkButton_pausesvh_view6.Name = "checkButton_pausesvh_view6";

			this.checkButton_pausesvh_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_pausesvh_view6.TabIndex = 44;

			this.checkButton_pausesvh_view6.Text = TextResources.GetText(956,"31: Pausen");

			// 

			// checkButton_steerWorkStandTimevh_view6

			// 

			this.checkButton_steerWorkStandTimevh_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_steerWorkStandTimevh_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_steerWorkStandTimevh_view6.Location = new System.Drawing.Point(147, 280);

			this.checkButton_steerWorkStandTimevh_view6.Name = "checkButton_steerWorkStandTimevh_view6";

			this.checkButton_steerWorkStandTimevh_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_steerWorkStandTimevh_view6.TabIndex = 43;

			this.checkButton_steerWorkStandTimevh_view6.Text = TextResources.GetText(957,"30: Lenk+Arbeit+Standzt");

			// 

			// checkButton_standByTimevh_view6

			// 

			this.checkButton_standByTimevh_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_standByTimevh_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_standByTimevh_view6.Location = new System.Drawing.Point(147, 260);

			this.checkButton_standByTimevh_view6.Name = "checkButton_standByTimevh_view6";

			this.checkButton_standByTimevh_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_standByTimevh_view6.TabIndex = 42;

			this.checkButton_standByTimevh_view6.Text = TextResources.GetText(958,"29: Standzeit");

			// 

			// checkButton_workTimevh_view6

			// 

			this.checkButton_workTimevh_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_workTimevh_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_workTimevh_view6.Location = new System.Drawing.Point(147, 240);

			this.checkButton_workTimevh_view6.Name = "checkButton_workTimevh_view6";

			this.checkButton_workTimevh_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_workTimevh_view6.TabIndex = 41;

			this.checkButton_workTimevh_view6.Text = TextResources.GetText(959,"28: Arbeitszeit");

			// 

			// checkButton_driveTimevh_view6

			// 

			this.checkButton_driveTimevh_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_driveTimevh_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_driveTimevh_view6.Location = new System.Drawing.Point(147, 220);

			this.checkButton_driveTimevh_view6.Name = "checkButton_driveTimevh_view6";

			this.checkButton_driveTimevh_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_driveTimevh_view6.TabIndex = 40;

			this.checkButton_driveTimevh_view6.Text = TextResources.GetText(960,"27: Lenkzeit");

			// 

			// checkButton_endvh_view6

			// 

			this.checkButton_endvh_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_endvh_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_endvh_view6.Location = new System.Drawing.Point(147, 200);

			this.checkButton_endvh_view6.Name = "checkButton_endvh_view6";

			this.checkButton_endvh_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_endvh_view6.TabIndex = 39;

			this.checkButton_endvh_view6.Text = TextResources.GetText(961,"26: Ende");

			// 

			// checkButton_beginvh_view6

			// 

			this.checkButton_beginvh_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_beginvh_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_beginvh_view6.Location = new System.Drawing.Point(147, 180);

			this.checkButton_beginvh_view6.Name = "checkButton_beginvh_view6";

			this.checkButton_beginvh_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_beginvh_view6.TabIndex = 38;

			this.checkButton_beginvh_view6.Text = TextResources.GetText(962,"25: Anfang");

			// 

			// label8

			// 

			this.label8.Location = new System.Drawing.Point(147, 140);

			this.label8.Name = "label8";

			this.label8.Size = new System.Drawing.Size(70, 14);

			this.label8.TabIndex = 37;

			this.label8.Text = TextResources.GetText(978,"Fahrerliste:");

			// 

			// checkButton_optionalTime_view6

			// 

			this.checkButton_optionalTime_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_optionalTime_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_optionalTime_view6.Location = new System.Drawing.Point(7, 240);

			this.checkButton_optionalTime_view6.Name = "checkButton_optionalTime_view6";

			this.checkButton_optionalTime_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_optionalTime_view6.TabIndex = 11;

			this.checkButton_optionalTime_view6.Text = TextResources.GetText(743,"11: Zusatz-Zeit");

			// 

			// checkButton_vehicleKilometersAtMidnight_view6

			// 



			this.checkButton_vehicleKilometersAtMidnight_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_vehicleKilometersAtMidnight_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_vehicleKilometersAtMidnight_view6.Location = new System.Drawing.Point(147, 100);

			this.checkButton_vehicleKilometersAtMidnight_view6.Name = "checkButton_vehicleKilometersAtMidnight_view6";

			this.checkButton_vehicleKilometersAtMidnight_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_vehicleKilometersAtMidnight_view6.TabIndex = 24;

			this.checkButton_vehicleKilometersAtMidnight_view6.Text = TextResources.GetText(951,"23: Fzg. 0 Uhr km");

			// 

			// checkButton_vehicleEndKilometers_view6

			// 

			this.checkButton_vehicleEndKilometers_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_vehicleEndKilometers_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_vehicleEndKilometers_view6.Location = new System.Drawing.Point(147, 80);

			this.checkButton_vehicleEndKilometers_view6.Name = "checkButton_vehicleEndKilometers_view6";

			this.checkButton_vehicleEndKilometers_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_vehicleEndKilometers_view6.TabIndex = 22;

			this.checkButton_vehicleEndKilometers_view6.Text = TextResources.GetText(965,"22: Fzg. Ende km");

			// 

			// checkButton_vehicleBeginKilometers_view6

			// 

			this.checkButton_vehicleBeginKilometers_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_vehicleBeginKilometers_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_vehicleBeginKilometers_view6.Location = new System.Drawing.Point(147, 60);

			this.checkButton_vehicleBeginKilometers_view6.Name = "checkButton_vehicleBeginKilometers_view6";

			this.checkButton_vehicleBeginKilometers_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_vehicleBeginKilometers_view6.TabIndex = 21;

			this.checkButton_vehicleBeginKilometers_view6.Text = TextResources.GetText(966,"21: Fzg. Anfang km");

			// 

			// checkButton_vehicleDrivenKilometers_view6

			// 

			this.checkButton_vehicleDrivenKilometers_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_vehicleDrivenKilometers_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_vehicleDrivenKilometers_view6.Location = new System.Drawing.Point(147, 40);

			this.checkButton_vehicleDrivenKilometers_view6.Name = "checkButton_vehicleDrivenKilometers_view6";

			this.checkButton_vehicleDrivenKilometers_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_vehicleDrivenKilometers_view6.TabIndex = 20;

			this.checkButton_vehicleDrivenKilometers_view6.Text = TextResources.GetText(967,"20: Fzg. gefahrene km");

			// 

			// checkButton_vehicle_view6

			// 

			this.checkButton_vehicle_view6.Appearance = System.Windows.Forms.Appearance.Button;

			this.checkButton_vehicle_view6.Checked = true;

			this.checkButton_vehicle_view6.CheckState = System.Windows.Forms.CheckState.Checked;

			this.checkButton_vehicle_view6.FlatStyle = System.Windows.Forms.FlatStyle.System;

			this.checkButton_vehicle_view6.Location = new System.Drawing.Point(147, 160);

			this.checkButton_vehicle_view6.Name = "checkButton_vehicle_view6";

			this.checkButton_vehicle_view6.Size = new System.Drawing.Size(132, 19);

			this.checkButton_vehicle_view6.TabIndex = 19;

		}

	}

}
