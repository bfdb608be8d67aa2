using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Windows.Forms;

using DradeVik.Commons;
using DradeVik.Crypto;
using DradeVik.Data;
using DradeVik.Resources;
using DradeVik.Windows.Forms;


namespace TachoPlus.Fleet {
    public partial class SettingsForm : Form {

		private void InitializeComponentPart7() {
			System.ComponentModel.ComponentResourceManager resources_0 = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
			// 
			// textBox_header_right_view4
			// 
			this.textBox_header_right_view4.Location = new System.Drawing.Point(192, 120);
			this.textBox_header_right_view4.Name = "textBox_header_right_view4";
			this.textBox_header_right_view4.Size = new System.Drawing.Size(91, 20);
			this.textBox_header_right_view4.TabIndex = 11;
			this.textBox_header_right_view4.Enter += new System.EventHandler(this.textBox_header_right_view4_Enter);
			// 
			// textBox_header_middle_view4
			// 
			this.textBox_header_middle_view4.Location = new System.Drawing.Point(100, 120);
			this.textBox_header_middle_view4.Name = "textBox_header_middle_view4";
			this.textBox_header_middle_view4.Size = new System.Drawing.Size(91, 20);
			this.textBox_header_middle_view4.TabIndex = 10;
			this.textBox_header_middle_view4.Enter += new System.EventHandler(this.textBox_header_middle_view4_Enter);
			// 
			// textBox_header_left_view4
			// 
			this.textBox_header_left_view4.Location = new System.Drawing.Point(8, 120);
			this.textBox_header_left_view4.Name = "textBox_header_left_view4";
			this.textBox_header_left_view4.Size = new System.Drawing.Size(91, 20);
			this.textBox_header_left_view4.TabIndex = 9;
			this.textBox_header_left_view4.Enter += new System.EventHandler(this.textBox_header_left_view4_Enter);
			// 
			// comboBox_selectedPrinter_view4
			// 
			this.comboBox_selectedPrinter_view4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox_selectedPrinter_view4.Location = new System.Drawing.Point(8, 28);
			this.comboBox_selectedPrinter_view4.Name = "comboBox_selectedPrinter_view4";
			this.comboBox_selectedPrinter_view4.Size = new System.Drawing.Size(135, 21);
			this.comboBox_selectedPrinter_view4.TabIndex = 5;
			// 
			// label_printer_view4
			// 
			this.label_printer_view4.Location = new System.Drawing.Point(8, 12);
			this.label_printer_view4.Name = "label_printer_view4";
			this.label_printer_view4.Size = new System.Drawing.Size(104, 16);
			this.label_printer_view4.TabIndex = 6;
			this.label_printer_view4.Text = DradeVik.Resources.TextResources.GetText(591,"Drucker");
			// 
			// dropDownPanel_orientation_view4
			// 
			this.dropDownPanel_orientation_view4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dropDownPanel_orientation_view4.AutoCollapseDelay = -1;
			this.dropDownPanel_orientation_view4.Controls.Add(this.groupBox_color_view4);
			this.dropDownPanel_orientation_view4.Controls.Add(this.groupBox_orientation_view4);
			this.dropDownPanel_orientation_view4.EnableHeaderMenu = true;
			this.dropDownPanel_orientation_view4.ExpandAnimationSpeed = DradeVik.Windows.Forms.Controls.AnimationSpeed.Fast;
			this.dropDownPanel_orientation_view4.Expanded = true;
			this.dropDownPanel_orientation_view4.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dropDownPanel_orientation_view4.HeaderHeight = 20;
			this.dropDownPanel_orientation_view4.HeaderIconNormal = null;
			this.dropDownPanel_orientation_view4.HeaderIconOver = null;
			this.dropDownPanel_orientation_view4.HeaderText = "Ausrichtung / Farbe";
			this.dropDownPanel_orientation_view4.HomeLocation = new System.Drawing.Point(8, 80);
			this.dropDownPanel_orientation_view4.HotTrackStyle = DradeVik.Windows.Forms.Controls.HotTrackStyle.None;
			this.dropDownPanel_orientation_view4.Location = new System.Drawing.Point(8, 80);
			this.dropDownPanel_orientation_view4.ManageControls = false;
			this.dropDownPanel_orientation_view4.Moveable = false;
			this.dropDownPanel_orientation_view4.Name = "dropDownPanel_orientation_view4";
			this.dropDownPanel_orientation_view4.RoundedCorners = true;
			this.dropDownPanel_orientation_view4.Size = new System.Drawing.Size(135, 136);
			this.dropDownPanel_orientation_view4.TabIndex = 8;
			// 
			// groupBox_color_view4
			// 
			this.groupBox_color_view4.Controls.Add(this.radioButton_printColor_view4);
			this.groupBox_color_view4.Controls.Add(this.radioButton_printSW_view4);
			this.groupBox_color_view4.Controls.Add(this.pictureBox_printColor_view4);
			this.groupBox_color_view4.Controls.Add(this.pictureBox_printSW_view4);
			this.groupBox_color_view4.Location = new System.Drawing.Point(134, 23);
			this.groupBox_color_view4.Name = "groupBox_color_view4";
			this.groupBox_color_view4.Size = new System.Drawing.Size(138, 112);
			this.groupBox_color_view4.TabIndex = 15;
			this.groupBox_color_view4.TabStop = false;
			this.groupBox_color_view4.Text = DradeVik.Resources.TextResources.GetText(592,"Farbe");
			// 
			// radioButton_printColor_view4
			// 
			this.radioButton_printColor_view4.Checked = true;
			this.radioButton_printColor_view4.Location = new System.Drawing.Point(24, 84);
			this.radioButton_printColor_view4.Name = "radioButton_printColor_view4";
			this.radioButton_printColor_view4.Size = new System.Drawing.Size(56, 16);
			this.radioButton_printColor_view4.TabIndex = 17;
			this.radioButton_printColor_view4.TabStop = true;
			this.radioButton_printColor_view4.Text = DradeVik.Resources.TextResources.GetText(593,"Farbig");
			// 
			// radioButton_printSW_view4
			// 
			this.radioButton_printSW_view4.Location = new System.Drawing.Point(86, 84);
			this.radioButton_printSW_view4.Name = "radioButton_printSW_view4";
			this.radioButton_printSW_view4.Size = new System.Drawing.Size(46, 16);
			this.radioButton_printSW_view4.TabIndex = 16;
			this.radioButton_printSW_view4.Text = DradeVik.Resources.TextResources.GetText(594,"S/W");
			// 
			// pictureBox_printColor_view4
			// 
			this.pictureBox_printColor_view4.Image = ((System.Drawing.Image)(resources_0.GetObject("pictureBox_printColor_view4.Image")));
			this.pictureBox_printColor_view4.Location = new System.Drawing.Point(24, 24);
			this.pictureBox_printColor_view4.Name = "pictureBox_printColor_view4";
			this.pictureBox_printColor_view4.Size = new System.Drawing.Size(36, 52);
			this.pictureBox_printColor_view4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_printColor_view4.TabIndex = 15;
			this.pictureBox_printColor_view4.TabStop = false;
			// 
			// pictureBox_printSW_view4
			// 
			this.pictureBox_printSW_view4.Image = ((System.Drawing.Image)(resources_0.GetObject("pictureBox_printSW_view4.Image")));
			this.pictureBox_printSW_view4.Location = new System.Drawing.Point(88, 24);
			this.pictureBox_printSW_view4.Name = "pictureBox_printSW_view4";
			this.pictureBox_printSW_view4.Size = new System.Drawing.Size(36, 52);
			this.pictureBox_printSW_view4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_printSW_view4.TabIndex = 14;
			this.pictureBox_printSW_view4.TabStop = false;
			// 
			// groupBox_orientation_view4
			// 
			this.groupBox_orientation_view4.Controls.Add(this.radioButton_landscape_view4);
			this.groupBox_orientation_view4.Controls.Add(this.radioButton_portrait_view4);
			this.groupBox_orientation_view4.Controls.Add(this.pictureBox_landscape_view4);
			this.groupBox_orientation_view4.Controls.Add(this.pictureBox_portrait_view4);
			this.groupBox_orientation_view4.Location = new System.Drawing.Point(1, 23);
			this.groupBox_orientation_view4.Name = "groupBox_orientation_view4";
			this.groupBox_orientation_view4.Size = new System.Drawing.Size(134, 112);
			this.groupBox_orientation_view4.TabIndex = 14;
			this.groupBox_orientation_view4.TabStop = false;
			this.groupBox_orientation_view4.Text = DradeVik.Resources.TextResources.GetText(595,"Ausrichtung");
			// 
			// radioButton_landscape_view4
			// 
			this.radioButton_landscape_view4.Location = new System.Drawing.Point(74, 86);
			this.radioButton_landscape_view4.Name = "radioButton_landscape_view4";
			this.radioButton_landscape_view4.Size = new System.Drawing.Size(56, 16);
			this.radioButton_landscape_view4.TabIndex = 11;
			this.radioButton_landscape_view4.Text = DradeVik.Resources.TextResources.GetText(596,"Quer");
			// 
			// radioButton_portrait_view4
			// 
			this.radioButton_portrait_view4.Checked = true;
			this.radioButton_portrait_view4.Location = new System.Drawing.Point(8, 86);
			this.radioButton_portrait_view4.Name = "radioButton_portrait_view4";
			this.radioButton_portrait_view4.Size = new System.Drawing.Size(56, 16);
			this.radioButton_portrait_view4.TabIndex = 10;
			this.radioButton_portrait_view4.TabStop = true;
			this.radioButton_portrait_view4.Text = DradeVik.Resources.TextResources.GetText(597,"Hoch");
			// 
			// pictureBox_landscape_view4
			// 
			this.pictureBox_landscape_view4.Image = ((System.Drawing.Image)(resources_0.GetObject("pictureBox_landscape_view4.Image")));
			this.pictureBox_landscape_view4.Location = new System.Drawing.Point(67, 32);
			this.pictureBox_landscape_view4.Name = "pictureBox_landscape_view4";
			this.pictureBox_landscape_view4.Size = new System.Drawing.Size(52, 36);
			this.pictureBox_landscape_view4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_landscape_view4.TabIndex = 9;
			this.pictureBox_landscape_view4.TabStop = false;
			// 
			// pictureBox_portrait_view4
			// 
			this.pictureBox_portrait_view4.Image = ((System.Drawing.Image)(resources_0.GetObject("pictureBox_portrait_view4.Image")));
			this.pictureBox_portrait_view4.Location = new System.Drawing.Point(14, 24);
			this.pictureBox_portrait_view4.Name = "pictureBox_portrait_view4";
			this.pictureBox_portrait_view4.Size = new System.Drawing.Size(36, 52);
			this.pictureBox_portrait_view4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_portrait_view4.TabIndex = 8;
			this.pictureBox_portrait_view4.TabStop = false;
			// 
			// dropDownPanel_sideBorders_view4
			// 
			this.dropDownPanel_sideBorders_view4.AllowDrop = true;
			this.dropDownPanel_sideBorders_view4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dropDownPanel_sideBorders_view4.AutoCollapseDelay = -1;
			this.dropDownPanel_sideBorders_view4.Controls.Add(this.label_border_top_view4);
			this.dropDownPanel_sideBorders_view4.Controls.Add(this.label_border_right_view4);
			this.dropDownPanel_sideBorders_view4.Controls.Add(this.label_border_left_view4);
			this.dropDownPanel_sideBorders_view4.Controls.Add(this.textBox_border_bottom_view4);
			this.dropDownPanel_sideBorders_view4.Controls.Add(this.textBox_border_top_view4);
			this.dropDownPanel_sideBorders_view4.Controls.Add(this.textBox_border_right_view4);
			this.dropDownPanel_sideBorders_view4.Controls.Add(this.textBox_border_left_view4);
			this.dropDownPanel_sideBorders_view4.Controls.Add(this.pictureBox_sideBorders_view4);
			this.dropDownPanel_sideBorders_view4.Controls.Add(this.label_border_bottom_view4);
			this.dropDownPanel_sideBorders_view4.EnableHeaderMenu = true;
			this.dropDownPanel_sideBorders_view4.ExpandAnimationSpeed = DradeVik.Windows.Forms.Controls.AnimationSpeed.Fast;
			this.dropDownPanel_sideBorders_view4.Expanded = true;
			this.dropDownPanel_sideBorders_view4.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dropDownPanel_sideBorders_view4.HeaderHeight = 20;
			this.dropDownPanel_sideBorders_view4.HeaderIconNormal = null;
			this.dropDownPanel_sideBorders_view4.HeaderIconOver = null;
			this.dropDownPanel_sideBorders_view4.HeaderText = "Seitenränder (0-50mm)";
			this.dropDownPanel_sideBorders_view4.HomeLocation = new System.Drawing.Point(8, 56);
			this.dropDownPanel_sideBorders_view4.HotTrackStyle = DradeVik.Windows.Forms.Controls.HotTrackStyle.None;
			this.dropDownPanel_sideBorders_view4.Location = new System.Drawing.Point(8, 56);
			this.dropDownPanel_sideBorders_view4.ManageControls = true;
			this.dropDownPanel_sideBorders_view4.Moveable = false;
			this.dropDownPanel_sideBorders_view4.Name = "dropDownPanel_sideBorders_view4";
			this.dropDownPanel_sideBorders_view4.RoundedCorners = true;
			this.dropDownPanel_sideBorders_view4.Size = new System.Drawing.Size(135, 160);
			this.dropDownPanel_sideBorders_view4.TabIndex = 7;
			// 
			// label_border_top_view4
			// 
			this.label_border_top_view4.Location = new System.Drawing.Point(80, 34);
			this.label_border_top_view4.Name = "label_border_top_view4";
			this.label_border_top_view4.Size = new System.Drawing.Size(32, 16);
			this.label_border_top_view4.TabIndex = 8;
			this.label_border_top_view4.Text = DradeVik.Resources.TextResources.GetText(598,"Oben");
			// 
			// label_border_right_view4
			// 
			this.label_border_right_view4.Location = new System.Drawing.Point(176, 64);
			this.label_border_right_view4.Name = "label_border_right_view4";
			this.label_border_right_view4.Size = new System.Drawing.Size(40, 16);
			this.label_border_right_view4.TabIndex = 7;
			this.label_border_right_view4.Text = DradeVik.Resources.TextResources.GetText(599,"Rechts");
			// 
			// label_border_left_view4
			// 
			this.label_border_left_view4.Location = new System.Drawing.Point(48, 64);
			this.label_border_left_view4.Name = "label_border_left_view4";
			this.label_border_left_view4.Size = new System.Drawing.Size(32, 16);
			this.label_border_left_view4.TabIndex = 6;
			this.label_border_left_view4.Text = DradeVik.Resources.TextResources.GetText(600,"Links");
			// 
			// textBox_border_bottom_view4
			// 
			this.textBox_border_bottom_view4.Location = new System.Drawing.Point(112, 128);
			this.textBox_border_bottom_view4.MaxLength = 2;
			this.textBox_border_bottom_view4.Name = "textBox_border_bottom_view4";
			this.textBox_border_bottom_view4.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_bottom_view4.TabIndex = 5;
			// 
			// textBox_border_top_view4
			// 
			this.textBox_border_top_view4.Location = new System.Drawing.Point(112, 32);
			this.textBox_border_top_view4.MaxLength = 2;
			this.textBox_border_top_view4.Name = "textBox_border_top_view4";
			this.textBox_border_top_view4.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_top_view4.TabIndex = 4;
			// 
			// textBox_border_right_view4
			// 
			this.textBox_border_right_view4.Location = new System.Drawing.Point(176, 80);
			this.textBox_border_right_view4.MaxLength = 2;
			this.textBox_border_right_view4.Name = "textBox_border_right_view4";
			this.textBox_border_right_view4.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_right_view4.TabIndex = 3;
			// 
			// textBox_border_left_view4
			// 
			this.textBox_border_left_view4.Location = new System.Drawing.Point(48, 80);
			this.textBox_border_left_view4.MaxLength = 2;
			this.textBox_border_left_view4.Name = "textBox_border_left_view4";
			this.textBox_border_left_view4.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_left_view4.TabIndex = 2;
			// 
			// pictureBox_sideBorders_view4
			// 
			this.pictureBox_sideBorders_view4.Image = ((System.Drawing.Image)(resources_0.GetObject("pictureBox_sideBorders_view4.Image")));
			this.pictureBox_sideBorders_view4.Location = new System.Drawing.Point(112, 56);
			this.pictureBox_sideBorders_view4.Name = "pictureBox_sideBorders_view4";
			this.pictureBox_sideBorders_view4.Size = new System.Drawing.Size(48, 64);
			this.pictureBox_sideBorders_view4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_sideBorders_view4.TabIndex = 1;
			this.pictureBox_sideBorders_view4.TabStop = false;
			// 
			// label_border_bottom_view4
			// 
			this.label_border_bottom_view4.Location = new System.Drawing.Point(76, 130);
			this.label_border_bottom_view4.Name = "label_border_bottom_view4";
			this.label_border_bottom_view4.Size = new System.Drawing.Size(38, 16);
			this.label_border_bottom_view4.TabIndex = 9;
			this.label_border_bottom_view4.Text = DradeVik.Resources.TextResources.GetText(601,"Unten");
			// 
			// pane_driverOverview5
			// 
			this.pane_driverOverview5.Controls.Add(this.border_view5);
			this.pane_driverOverview5.ImageIndex = -1;
			this.pane_driverOverview5.Name = "pane_driverOverview5";
			this.pane_driverOverview5.SelectedImageIndex = -1;
			this.pane_driverOverview5.Text = DradeVik.Resources.TextResources.GetText(2418,"5: Detailgrafik Fahrzeug");
			this.pane_driverOverview5.PaneNodes.Add(this.pane_layout_view5, 0, 2, 2);
			this.pane_driverOverview5.PaneNodes.Add(this.pane_rows_view5, 1, 2, 2);
			this.pane_driverOverview5.PaneNodes.Add(this.pane_print_view5, 2, 2, 2);
			// 
			// border_view5
			// 
			this.border_view5.Controls.Add(this.checkBox_showVehicleDetail_view5);
			this.border_view5.Controls.Add(this.checkBox_showVUSpeed_view5);
			this.border_view5.Controls.Add(this.checkBox_showVehicleCollection_view5);
			this.border_view5.Controls.Add(this.checkBox_showNameAndCardId_view5);
			this.border_view5.Controls.Add(this.checkBox_showCaseId_view5);
			this.border_view5.Controls.Add(this.checkBox_showTitle_view5);
			this.border_view5.Controls.Add(this.textBox_title_view5);
			this.border_view5.Controls.Add(this.label_title_view5);
			this.border_view5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_view5.Location = new System.Drawing.Point(0, 0);
			this.border_view5.Name = "border_view5";
			this.border_view5.Size = new System.Drawing.Size(150, 150);
			this.border_view5.TabIndex = 2;
			this.border_view5.TabStop = false;
			// 
			// checkBox_showVehicleDetail_view5
			// 
			this.checkBox_showVehicleDetail_view5.Location = new System.Drawing.Point(8, 176);
			this.checkBox_showVehicleDetail_view5.Name = "checkBox_showVehicleDetail_view5";
			this.checkBox_showVehicleDetail_view5.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showVehicleDetail_view5.TabIndex = 18;
			this.checkBox_showVehicleDetail_view5.Text = DradeVik.Resources.TextResources.GetText(972,"Fahrerdetails anzeigen");
			// 
			// checkBox_showVUSpeed_view5
			// 
			this.checkBox_showVUSpeed_view5.Location = new System.Drawing.Point(8, 152);
			this.checkBox_showVUSpeed_view5.Name = "checkBox_showVUSpeed_view5";
			this.checkBox_showVUSpeed_view5.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showVUSpeed_view5.TabIndex = 17;
			this.checkBox_showVUSpeed_view5.Text = DradeVik.Resources.TextResources.GetText(605,"Geschwindigkeitsprofil FE anzeigen");
			// 
			// checkBox_showVehicleCollection_view5
			// 
			this.checkBox_showVehicleCollection_view5.Location = new System.Drawing.Point(8, 128);
			this.checkBox_showVehicleCollection_view5.Name = "checkBox_showVehicleCollection_view5";
			this.checkBox_showVehicleCollection_view5.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showVehicleCollection_view5.TabIndex = 15;
			this.checkBox_showVehicleCollection_view5.Text = DradeVik.Resources.TextResources.GetText(973,"Fahrerzusammenstellung anzeigen");
			// 
			// checkBox_showNameAndCardId_view5
			// 
			this.checkBox_showNameAndCardId_view5.Location = new System.Drawing.Point(8, 104);
			this.checkBox_showNameAndCardId_view5.Name = "checkBox_showNameAndCardId_view5";
			this.checkBox_showNameAndCardId_view5.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showNameAndCardId_view5.TabIndex = 14;
			this.checkBox_showNameAndCardId_view5.Text = DradeVik.Resources.TextResources.GetText(655,"Name und Karten-ID anzeigen");
			// 
			// checkBox_showCaseId_view5
			// 
			this.checkBox_showCaseId_view5.Location = new System.Drawing.Point(8, 80);
			this.checkBox_showCaseId_view5.Name = "checkBox_showCaseId_view5";
			this.checkBox_showCaseId_view5.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showCaseId_view5.TabIndex = 13;
			this.checkBox_showCaseId_view5.Text = DradeVik.Resources.TextResources.GetText(608,"Fallnummer anzeigen");
			// 
			// checkBox_showTitle_view5
			// 
			this.checkBox_showTitle_view5.Location = new System.Drawing.Point(8, 56);
			this.checkBox_showTitle_view5.Name = "checkBox_showTitle_view5";
			this.checkBox_showTitle_view5.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showTitle_view5.TabIndex = 12;
			this.checkBox_showTitle_view5.Text = DradeVik.Resources.TextResources.GetText(609,"Titel anzeigen");
			// 
			// textBox_title_view5
			// 
			this.textBox_title_view5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textBox_title_view5.Location = new System.Drawing.Point(8, 28);
			this.textBox_title_view5.Name = "textBox_title_view5";
			this.textBox_title_view5.Size = new System.Drawing.Size(135, 20);
			this.textBox_title_view5.TabIndex = 11;
			this.textBox_title_view5.WordWrap = false;
			this.textBox_title_view5.TextChanged += new System.EventHandler(this.textBox_title_view5_TextChanged);
			// 
			// label_title_view5
			// 
			this.label_title_view5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label_title_view5.BackColor = System.Drawing.SystemColors.Control;
			this.label_title_view5.Location = new System.Drawing.Point(8, 12);
			this.label_title_view5.Name = "label_title_view5";
			this.label_title_view5.Size = new System.Drawing.Size(130, 16);
			this.label_title_view5.TabIndex = 10;
			this.label_title_view5.Text = DradeVik.Resources.TextResources.GetText(235,"Titel");
			// 
			// pane_layout_view5
			// 
			this.pane_layout_view5.Controls.Add(this.border_layout_view5);
			this.pane_layout_view5.ImageIndex = 2;
			this.pane_layout_view5.Name = "pane_layout_view5";
			this.pane_layout_view5.SelectedImageIndex = 2;
			this.pane_layout_view5.Text = DradeVik.Resources.TextResources.GetText(610,"Darstellung");
			// 
			// border_layout_view5
			// 
			this.border_layout_view5.Controls.Add(this.dropDownPanel_dailyGrapicSettings_view5);
			this.border_layout_view5.Controls.Add(this.checkBox_CorrectionEvents_view5);
			this.border_layout_view5.Controls.Add(this.checkBox_weekTotal_view5);
			this.border_layout_view5.Controls.Add(this.checkBox_dailySums_view5);
			this.border_layout_view5.Controls.Add(this.checkBox_DrivePeriodSum_view5);
			this.border_layout_view5.Controls.Add(this.checkBox_allDetailedEvents_view5);
			this.border_layout_view5.Controls.Add(this.checkBox_infringements_view5);
			this.border_layout_view5.Controls.Add(this.checkBox_dailyGraphic_view5);
			this.border_layout_view5.Controls.Add(this.comboBox_dayCount_view5);
			this.border_layout_view5.Controls.Add(this.label_dayCount_view5);
			this.border_layout_view5.Controls.Add(this.checkBox_weekOutOfScope_view5);
			this.border_layout_view5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_layout_view5.Location = new System.Drawing.Point(0, 0);
			this.border_layout_view5.Name = "border_layout_view5";
			this.border_layout_view5.Size = new System.Drawing.Size(150, 150);
			this.border_layout_view5.TabIndex = 3;
			this.border_layout_view5.TabStop = false;
			// 
			// dropDownPanel_dailyGrapicSettings_view5
			// 
			this.dropDownPanel_dailyGrapicSettings_view5.AutoCollapseDelay = -1;
			this.dropDownPanel_dailyGrapicSettings_view5.BackColor = System.Drawing.SystemColors.ControlDark;
			this.dropDownPanel_dailyGrapicSettings_view5.Controls.Add(this.checkBox_OutOfScope_view5);
			this.dropDownPanel_dailyGrapicSettings_view5.Controls.Add(this.checkBox_dontShowEmptyDays_view5);
			this.dropDownPanel_dailyGrapicSettings_view5.Controls.Add(this.checkBox_vehicleWithKilometers_view5);
			this.dropDownPanel_dailyGrapicSettings_view5.Controls.Add(this.checkBox_correctDrivePeriod_view5);
			this.dropDownPanel_dailyGrapicSettings_view5.Controls.Add(this.checkBox_pausesAsWorkTime_view5);
			this.dropDownPanel_dailyGrapicSettings_view5.Controls.Add(this.checkBox_showInfringementGraphs_view5);
			this.dropDownPanel_dailyGrapicSettings_view5.Controls.Add(this.checkBox_restingTime_view5);
			this.dropDownPanel_dailyGrapicSettings_view5.Controls.Add(this.checkBox_steerAndWorkTimePerDay_view5);
			this.dropDownPanel_dailyGrapicSettings_view5.Controls.Add(this.checkBox_workingTimePerDay_view5);
			this.dropDownPanel_dailyGrapicSettings_view5.Controls.Add(this.checkBox_driveTimePerDay_view5);
			this.dropDownPanel_dailyGrapicSettings_view5.Controls.Add(this.checkBox_driveTimePerPeriod_view5);
			this.dropDownPanel_dailyGrapicSettings_view5.Controls.Add(this.checkBox_drivePeriod_view5);
			this.dropDownPanel_dailyGrapicSettings_view5.EnableHeaderMenu = true;
			this.dropDownPanel_dailyGrapicSettings_view5.ExpandAnimationSpeed = DradeVik.Windows.Forms.Controls.AnimationSpeed.Fast;
			this.dropDownPanel_dailyGrapicSettings_view5.Expanded = true;
			this.dropDownPanel_dailyGrapicSettings_view5.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dropDownPanel_dailyGrapicSettings_view5.HeaderHeight = 20;
			this.dropDownPanel_dailyGrapicSettings_view5.HeaderIconNormal = null;
			this.dropDownPanel_dailyGrapicSettings_view5.HeaderIconOver = null;
			this.dropDownPanel_dailyGrapicSettings_view5.HeaderText = "Tagesgrafik";
			this.dropDownPanel_dailyGrapicSettings_view5.HomeLocation = new System.Drawing.Point(24, 56);
			this.dropDownPanel_dailyGrapicSettings_view5.HotTrackStyle = DradeVik.Windows.Forms.Controls.HotTrackStyle.None;
			this.dropDownPanel_dailyGrapicSettings_view5.Location = new System.Drawing.Point(24, 56);
			this.dropDownPanel_dailyGrapicSettings_view5.ManageControls = false;
			this.dropDownPanel_dailyGrapicSettings_view5.Moveable = false;
			this.dropDownPanel_dailyGrapicSettings_view5.Name = "dropDownPanel_dailyGrapicSettings_view5";
			this.dropDownPanel_dailyGrapicSettings_view5.RoundedCorners = true;
			this.dropDownPanel_dailyGrapicSettings_view5.Size = new System.Drawing.Size(260, 96);
			this.dropDownPanel_dailyGrapicSettings_view5.TabIndex = 7;
			// 
			// checkBox_OutOfScope_view5
			// 
			this.checkBox_OutOfScope_view5.Location = new System.Drawing.Point(8, 72);
			this.checkBox_OutOfScope_view5.Name = "checkBox_OutOfScope_view5";
			this.checkBox_OutOfScope_view5.Size = new System.Drawing.Size(202, 16);
			this.checkBox_OutOfScope_view5.TabIndex = 16;
			this.checkBox_OutOfScope_view5.Text = DradeVik.Resources.TextResources.GetText(1585,"Out of Scope anzeigen");
			// 
			// checkBox_dontShowEmptyDays_view5
			// 
			this.checkBox_dontShowEmptyDays_view5.Location = new System.Drawing.Point(8, 152);
			this.checkBox_dontShowEmptyDays_view5.Name = "checkBox_dontShowEmptyDays_view5";
			this.checkBox_dontShowEmptyDays_view5.Size = new System.Drawing.Size(168, 16);
			this.checkBox_dontShowEmptyDays_view5.TabIndex = 11;
			this.checkBox_dontShowEmptyDays_view5.Text = DradeVik.Resources.TextResources.GetText(618,"Leere Tage nicht anzeigen");
			// 
			// checkBox_vehicleWithKilometers_view5
			// 
			this.checkBox_vehicleWithKilometers_view5.Location = new System.Drawing.Point(8, 48);
			this.checkBox_vehicleWithKilometers_view5.Name = "checkBox_vehicleWithKilometers_view5";
			this.checkBox_vehicleWithKilometers_view5.Size = new System.Drawing.Size(168, 16);
			this.checkBox_vehicleWithKilometers_view5.TabIndex = 10;
			this.checkBox_vehicleWithKilometers_view5.Text = DradeVik.Resources.TextResources.GetText(974,"Fahrer mit Kilometern");
			// 
			// checkBox_correctDrivePeriod_view5
			// 
			this.checkBox_correctDrivePeriod_view5.Location = new System.Drawing.Point(8, 120);
			this.checkBox_correctDrivePeriod_view5.Name = "checkBox_correctDrivePeriod_view5";
			this.checkBox_correctDrivePeriod_view5.Size = new System.Drawing.Size(168, 16);
			this.checkBox_correctDrivePeriod_view5.TabIndex = 9;
			this.checkBox_correctDrivePeriod_view5.Text = DradeVik.Resources.TextResources.GetText(620,"Korrektur Lenkperiode");
			// 
			// checkBox_pausesAsWorkTime_view5
			// 
			this.checkBox_pausesAsWorkTime_view5.Location = new System.Drawing.Point(8, 104);
			this.checkBox_pausesAsWorkTime_view5.Name = "checkBox_pausesAsWorkTime_view5";
			this.checkBox_pausesAsWorkTime_view5.Size = new System.Drawing.Size(168, 16);
			this.checkBox_pausesAsWorkTime_view5.TabIndex = 8;
			this.checkBox_pausesAsWorkTime_view5.Text = DradeVik.Resources.TextResources.GetText(621,"Kurzpausen als Arbeit");
			// 
			// checkBox_showInfringementGraphs_view5
			// 
			this.checkBox_showInfringementGraphs_view5.Enabled = false;
			this.checkBox_showInfringementGraphs_view5.Location = new System.Drawing.Point(8, 24);
			this.checkBox_showInfringementGraphs_view5.Name = "checkBox_showInfringementGraphs_view5";
			this.checkBox_showInfringementGraphs_view5.Size = new System.Drawing.Size(168, 16);
			this.checkBox_showInfringementGraphs_view5.TabIndex = 7;
			this.checkBox_showInfringementGraphs_view5.Text = DradeVik.Resources.TextResources.GetText(1513,"Übertretungen graphisch");
			this.checkBox_showInfringementGraphs_view5.Visible = false;
			// 
			// checkBox_restingTime_view5
			// 
			this.checkBox_restingTime_view5.Enabled = false;
			this.checkBox_restingTime_view5.Location = new System.Drawing.Point(160, 136);
			this.checkBox_restingTime_view5.Name = "checkBox_restingTime_view5";
			this.checkBox_restingTime_view5.Size = new System.Drawing.Size(168, 16);
			this.checkBox_restingTime_view5.TabIndex = 6;
			this.checkBox_restingTime_view5.Text = DradeVik.Resources.TextResources.GetText(623,"Ruhezeit");
			// 
			// checkBox_steerAndWorkTimePerDay_view5
			// 
			this.checkBox_steerAndWorkTimePerDay_view5.Location = new System.Drawing.Point(160, 120);
			this.checkBox_steerAndWorkTimePerDay_view5.Name = "checkBox_steerAndWorkTimePerDay_view5";
			this.checkBox_steerAndWorkTimePerDay_view5.Size = new System.Drawing.Size(168, 16);
			this.checkBox_steerAndWorkTimePerDay_view5.TabIndex = 5;
			this.checkBox_steerAndWorkTimePerDay_view5.Text = DradeVik.Resources.TextResources.GetText(624,"Lenk-+Arbeitszeit/Tag");
			// 
			// checkBox_workingTimePerDay_view5
			// 
			this.checkBox_workingTimePerDay_view5.Location = new System.Drawing.Point(144, 168);
			this.checkBox_workingTimePerDay_view5.Name = "checkBox_workingTimePerDay_view5";
			this.checkBox_workingTimePerDay_view5.Size = new System.Drawing.Size(128, 16);
			this.checkBox_workingTimePerDay_view5.TabIndex = 4;
			this.checkBox_workingTimePerDay_view5.Text = DradeVik.Resources.TextResources.GetText(625,"Arbeitszeit/Tag");
			// 
			// checkBox_driveTimePerDay_view5
			// 
			this.checkBox_driveTimePerDay_view5.Location = new System.Drawing.Point(160, 104);
			this.checkBox_driveTimePerDay_view5.Name = "checkBox_driveTimePerDay_view5";
			this.checkBox_driveTimePerDay_view5.Size = new System.Drawing.Size(104, 16);
			this.checkBox_driveTimePerDay_view5.TabIndex = 3;
			this.checkBox_driveTimePerDay_view5.Text = DradeVik.Resources.TextResources.GetText(626,"Lenkzeit/Tag");
			// 
			// checkBox_driveTimePerPeriod_view5
			// 
			this.checkBox_driveTimePerPeriod_view5.Location = new System.Drawing.Point(144, 152);
			this.checkBox_driveTimePerPeriod_view5.Name = "checkBox_driveTimePerPeriod_view5";
			this.checkBox_driveTimePerPeriod_view5.Size = new System.Drawing.Size(128, 16);
			this.checkBox_driveTimePerPeriod_view5.TabIndex = 2;
			this.checkBox_driveTimePerPeriod_view5.Text = DradeVik.Resources.TextResources.GetText(627,"Lenkzeit/Lenkperiode");
			// 
			// checkBox_drivePeriod_view5
			// 
			this.checkBox_drivePeriod_view5.Enabled = false;
			this.checkBox_drivePeriod_view5.Location = new System.Drawing.Point(8, 176);
			this.checkBox_drivePeriod_view5.Name = "checkBox_drivePeriod_view5";
			this.checkBox_drivePeriod_view5.Size = new System.Drawing.Size(104, 16);
			this.checkBox_drivePeriod_view5.TabIndex = 1;
			this.checkBox_drivePeriod_view5.Text = DradeVik.Resources.TextResources.GetText(628,"Lenkperioden");
			// 
			// checkBox_CorrectionEvents_view5
			// 
			this.checkBox_CorrectionEvents_view5.Location = new System.Drawing.Point(8, 200);
			this.checkBox_CorrectionEvents_view5.Name = "checkBox_CorrectionEvents_view5";
			this.checkBox_CorrectionEvents_view5.Size = new System.Drawing.Size(240, 16);
			this.checkBox_CorrectionEvents_view5.TabIndex = 14;
			this.checkBox_CorrectionEvents_view5.Text = DradeVik.Resources.TextResources.GetText(611,"Korrekturprotokoll");
			// 
			// checkBox_weekTotal_view5
			// 
			this.checkBox_weekTotal_view5.Location = new System.Drawing.Point(8, 176);
			this.checkBox_weekTotal_view5.Name = "checkBox_weekTotal_view5";
			this.checkBox_weekTotal_view5.Size = new System.Drawing.Size(240, 16);
			this.checkBox_weekTotal_view5.TabIndex = 13;
			this.checkBox_weekTotal_view5.Text = DradeVik.Resources.TextResources.GetText(612,"Wochensumme");
			// 
			// checkBox_dailySums_view5
			// 
			this.checkBox_dailySums_view5.Location = new System.Drawing.Point(8, 152);
			this.checkBox_dailySums_view5.Name = "checkBox_dailySums_view5";
			this.checkBox_dailySums_view5.Size = new System.Drawing.Size(240, 16);
			this.checkBox_dailySums_view5.TabIndex = 12;
			this.checkBox_dailySums_view5.Text = DradeVik.Resources.TextResources.GetText(1941,"Tabellen-Darstellung");
			this.checkBox_dailySums_view5.CheckedChanged += new System.EventHandler(this.checkBox_dailySums_view5_CheckedChanged);
			// 
			// checkBox_DrivePeriodSum_view5
			// 
			this.checkBox_DrivePeriodSum_view5.Location = new System.Drawing.Point(8, 128);
			this.checkBox_DrivePeriodSum_view5.Name = "checkBox_DrivePeriodSum_view5";
			this.checkBox_DrivePeriodSum_view5.Size = new System.Drawing.Size(240, 16);
			this.checkBox_DrivePeriodSum_view5.TabIndex = 11;
			this.checkBox_DrivePeriodSum_view5.Text = DradeVik.Resources.TextResources.GetText(614,"Lenkperioden-Summen");
			this.checkBox_DrivePeriodSum_view5.Visible = false;
			this.checkBox_DrivePeriodSum_view5.CheckedChanged += new System.EventHandler(this.checkBox_DrivePeriodSum_view5_CheckedChanged);
			// 
			// checkBox_allDetailedEvents_view5
			// 
			this.checkBox_allDetailedEvents_view5.Location = new System.Drawing.Point(8, 104);
			this.checkBox_allDetailedEvents_view5.Name = "checkBox_allDetailedEvents_view5";
			this.checkBox_allDetailedEvents_view5.Size = new System.Drawing.Size(240, 16);
			this.checkBox_allDetailedEvents_view5.TabIndex = 10;
			this.checkBox_allDetailedEvents_view5.Text = DradeVik.Resources.TextResources.GetText(615,"Alle Ereignisse im Detail");
			// 
			// checkBox_infringements_view5
			// 
			this.checkBox_infringements_view5.Location = new System.Drawing.Point(8, 80);
			this.checkBox_infringements_view5.Name = "checkBox_infringements_view5";
			this.checkBox_infringements_view5.Size = new System.Drawing.Size(240, 16);
			this.checkBox_infringements_view5.TabIndex = 9;
			this.checkBox_infringements_view5.Text = DradeVik.Resources.TextResources.GetText(1512,"Übertretungen");
			this.checkBox_infringements_view5.Visible = false;
			// 
			// checkBox_dailyGraphic_view5
			// 
			this.checkBox_dailyGraphic_view5.Location = new System.Drawing.Point(8, 56);
			this.checkBox_dailyGraphic_view5.Name = "checkBox_dailyGraphic_view5";
			this.checkBox_dailyGraphic_view5.Size = new System.Drawing.Size(16, 16);
			this.checkBox_dailyGraphic_view5.TabIndex = 8;
			this.checkBox_dailyGraphic_view5.CheckedChanged += new System.EventHandler(this.checkBox_dailyGraphic_view5_CheckedChanged);
			// 
			// comboBox_dayCount_view5
			// 
			this.comboBox_dayCount_view5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBox_dayCount_view5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_dayCount_view5.Items.AddRange(new object[] {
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
			this.comboBox_dayCount_view5.Location = new System.Drawing.Point(8, 28);
			this.comboBox_dayCount_view5.Name = "comboBox_dayCount_view5";
			this.comboBox_dayCount_view5.Size = new System.Drawing.Size(135, 21);
			this.comboBox_dayCount_view5.TabIndex = 5;
			// 
			// label_dayCount_view5
			// 
			this.label_dayCount_view5.Location = new System.Drawing.Point(8, 12);
			this.label_dayCount_view5.Name = "label_dayCount_view5";
			this.label_dayCount_view5.Size = new System.Drawing.Size(104, 16);
			this.label_dayCount_view5.TabIndex = 6;
			this.label_dayCount_view5.Text = DradeVik.Resources.TextResources.GetText(617,"Anzahl Tage");
			// 
			// checkBox_weekOutOfScope_view5
			// 
			this.checkBox_weekOutOfScope_view5.Location = new System.Drawing.Point(8, 224);
			this.checkBox_weekOutOfScope_view5.Name = "checkBox_weekOutOfScope_view5";
			this.checkBox_weekOutOfScope_view5.Size = new System.Drawing.Size(240, 16);
			this.checkBox_weekOutOfScope_view5.TabIndex = 17;
			this.checkBox_weekOutOfScope_view5.Text = DradeVik.Resources.TextResources.GetText(1585,"Out of Scope anzeigen");
			// 
			// pane_rows_view5
			// 
			this.pane_rows_view5.Controls.Add(this.border_rows_view5);
			this.pane_rows_view5.ImageIndex = 2;
			this.pane_rows_view5.Name = "pane_rows_view5";
			this.pane_rows_view5.SelectedImageIndex = 2;
			this.pane_rows_view5.Text = DradeVik.Resources.TextResources.GetText(629,"Spalten");
			// 
			// border_rows_view5
			// 
			this.border_rows_view5.Controls.Add(this.label11);
			this.border_rows_view5.Controls.Add(this.checkButton_vehicleEndKilometersvh_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_vehicleBeginKilometersvh_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_vehicleDrivenKilometersvh_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_presenceTimevh_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_pausesvh_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_steerWorkStandTimevh_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_standByTimevh_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_workTimevh_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_driveTimevh_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_endvh_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_beginvh_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_vehicleKilometersAtMidnight_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_vehicleEndKilometers_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_vehicleBeginKilometers_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_vehicleDrivenKilometers_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_vehicle_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_overTimeSaldoLaw_view5);
			this.border_rows_view5.Controls.Add(this.checkBox5);
			this.border_rows_view5.Controls.Add(this.checkButton_overTimeSaldo_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_overTime_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_shouldTime_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_relevantSoldTime_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_absTimeType_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_abscenceTime_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_optTimeType_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_optionalTime_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_presenceTime_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_pauses_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_totalWorkTime_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_standByTime_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_workTime_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_driveTime_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_end_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_begin_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_weekDay_view5);
			this.border_rows_view5.Controls.Add(this.checkButton_staticDate_view5);
			this.border_rows_view5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_rows_view5.Location = new System.Drawing.Point(0, 0);
			this.border_rows_view5.Name = "border_rows_view5";
			this.border_rows_view5.Size = new System.Drawing.Size(150, 150);
			this.border_rows_view5.TabIndex = 4;
			this.border_rows_view5.TabStop = false;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(147, 140);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(105, 14);
			this.label11.TabIndex = 103;
			this.label11.Text = DradeVik.Resources.TextResources.GetText(975,"Fahrerliste");
			// 
			// checkButton_vehicleEndKilometersvh_view5
			// 
			this.checkButton_vehicleEndKilometersvh_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleEndKilometersvh_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleEndKilometersvh_view5.Location = new System.Drawing.Point(147, 380);
			this.checkButton_vehicleEndKilometersvh_view5.Name = "checkButton_vehicleEndKilometersvh_view5";
			this.checkButton_vehicleEndKilometersvh_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleEndKilometersvh_view5.TabIndex = 102;
			this.checkButton_vehicleEndKilometersvh_view5.Text = DradeVik.Resources.TextResources.GetText(952,"35: Fzg. Ende km");
			// 
			// checkButton_vehicleBeginKilometersvh_view5
			// 
			this.checkButton_vehicleBeginKilometersvh_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleBeginKilometersvh_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleBeginKilometersvh_view5.Location = new System.Drawing.Point(147, 360);
			this.checkButton_vehicleBeginKilometersvh_view5.Name = "checkButton_vehicleBeginKilometersvh_view5";
			this.checkButton_vehicleBeginKilometersvh_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleBeginKilometersvh_view5.TabIndex = 101;
			this.checkButton_vehicleBeginKilometersvh_view5.Text = DradeVik.Resources.TextResources.GetText(953,"34: Fzg. Anfang km");
			// 
			// checkButton_vehicleDrivenKilometersvh_view5
			// 
			this.checkButton_vehicleDrivenKilometersvh_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleDrivenKilometersvh_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleDrivenKilometersvh_view5.Location = new System.Drawing.Point(147, 340);
			this.checkButton_vehicleDrivenKilometersvh_view5.Name = "checkButton_vehicleDrivenKilometersvh_view5";
			this.checkButton_vehicleDrivenKilometersvh_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleDrivenKilometersvh_view5.TabIndex = 100;
			this.checkButton_vehicleDrivenKilometersvh_view5.Text = DradeVik.Resources.TextResources.GetText(954,"33: Fzg. gefahrene km");
			// 
			// checkButton_presenceTimevh_view5
			// 
			this.checkButton_presenceTimevh_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_presenceTimevh_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_presenceTimevh_view5.Location = new System.Drawing.Point(147, 320);
			this.checkButton_presenceTimevh_view5.Name = "checkButton_presenceTimevh_view5";
			this.checkButton_presenceTimevh_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_presenceTimevh_view5.TabIndex = 99;
			this.checkButton_presenceTimevh_view5.Text = DradeVik.Resources.TextResources.GetText(1514,"32: Präsenzzeit");
			// 
			// checkButton_pausesvh_view5
			// 
			this.checkButton_pausesvh_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_pausesvh_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_pausesvh_view5.Location = new System.Drawing.Point(147, 300);
			this.checkButton_pausesvh_view5.Name = "checkButton_pausesvh_view5";
			this.checkButton_pausesvh_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_pausesvh_view5.TabIndex = 98;
			this.checkButton_pausesvh_view5.Text = DradeVik.Resources.TextResources.GetText(956,"31: Pausen");
			// 
			// checkButton_steerWorkStandTimevh_view5
			// 
			this.checkButton_steerWorkStandTimevh_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_steerWorkStandTimevh_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_steerWorkStandTimevh_view5.Location = new System.Drawing.Point(147, 280);
			this.checkButton_steerWorkStandTimevh_view5.Name = "checkButton_steerWorkStandTimevh_view5";
			this.checkButton_steerWorkStandTimevh_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_steerWorkStandTimevh_view5.TabIndex = 97;
			this.checkButton_steerWorkStandTimevh_view5.Text = DradeVik.Resources.TextResources.GetText(957,"30: Lenk+Arbeit+Standzt");
			// 
			// checkButton_standByTimevh_view5
			// 
			this.checkButton_standByTimevh_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_standByTimevh_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_standByTimevh_view5.Location = new System.Drawing.Point(147, 260);
			this.checkButton_standByTimevh_view5.Name = "checkButton_standByTimevh_view5";
			this.checkButton_standByTimevh_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_standByTimevh_view5.TabIndex = 96;
			this.checkButton_standByTimevh_view5.Text = DradeVik.Resources.TextResources.GetText(958,"29: Standzeit");
			// 
			// checkButton_workTimevh_view5
			// 
			this.checkButton_workTimevh_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_workTimevh_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_workTimevh_view5.Location = new System.Drawing.Point(147, 240);
			this.checkButton_workTimevh_view5.Name = "checkButton_workTimevh_view5";
			this.checkButton_workTimevh_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_workTimevh_view5.TabIndex = 95;
			this.checkButton_workTimevh_view5.Text = DradeVik.Resources.TextResources.GetText(959,"28: Arbeitszeit");
			// 
			// checkButton_driveTimevh_view5
			// 
			this.checkButton_driveTimevh_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_driveTimevh_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_driveTimevh_view5.Location = new System.Drawing.Point(147, 220);
			this.checkButton_driveTimevh_view5.Name = "checkButton_driveTimevh_view5";
			this.checkButton_driveTimevh_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_driveTimevh_view5.TabIndex = 94;
			this.checkButton_driveTimevh_view5.Text = DradeVik.Resources.TextResources.GetText(960,"27: Lenkzeit");
			// 
			// checkButton_endvh_view5
			// 
			this.checkButton_endvh_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_endvh_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_endvh_view5.Location = new System.Drawing.Point(147, 200);
			this.checkButton_endvh_view5.Name = "checkButton_endvh_view5";
			this.checkButton_endvh_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_endvh_view5.TabIndex = 93;
			this.checkButton_endvh_view5.Text = DradeVik.Resources.TextResources.GetText(961,"26: Ende");
			// 
			// checkButton_beginvh_view5
			// 
			this.checkButton_beginvh_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_beginvh_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_beginvh_view5.Location = new System.Drawing.Point(147, 180);
			this.checkButton_beginvh_view5.Name = "checkButton_beginvh_view5";
			this.checkButton_beginvh_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_beginvh_view5.TabIndex = 92;
			this.checkButton_beginvh_view5.Text = DradeVik.Resources.TextResources.GetText(962,"25: Anfang");
			// 
			// checkButton_vehicleKilometersAtMidnight_view5
			// 
			this.checkButton_vehicleKilometersAtMidnight_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleKilometersAtMidnight_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleKilometersAtMidnight_view5.Location = new System.Drawing.Point(147, 100);
			this.checkButton_vehicleKilometersAtMidnight_view5.Name = "checkButton_vehicleKilometersAtMidnight_view5";
			this.checkButton_vehicleKilometersAtMidnight_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleKilometersAtMidnight_view5.TabIndex = 91;
			this.checkButton_vehicleKilometersAtMidnight_view5.Text = DradeVik.Resources.TextResources.GetText(951,"23: Fzg. 0 Uhr km");
			// 
			// checkButton_vehicleEndKilometers_view5
			// 
			this.checkButton_vehicleEndKilometers_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleEndKilometers_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleEndKilometers_view5.Location = new System.Drawing.Point(147, 80);
			this.checkButton_vehicleEndKilometers_view5.Name = "checkButton_vehicleEndKilometers_view5";
			this.checkButton_vehicleEndKilometers_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleEndKilometers_view5.TabIndex = 90;
			this.checkButton_vehicleEndKilometers_view5.Text = DradeVik.Resources.TextResources.GetText(965,"22: Fzg. Ende km");
			// 
			// checkButton_vehicleBeginKilometers_view5
			// 
			this.checkButton_vehicleBeginKilometers_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleBeginKilometers_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleBeginKilometers_view5.Location = new System.Drawing.Point(147, 60);
			this.checkButton_vehicleBeginKilometers_view5.Name = "checkButton_vehicleBeginKilometers_view5";
			this.checkButton_vehicleBeginKilometers_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleBeginKilometers_view5.TabIndex = 89;
			this.checkButton_vehicleBeginKilometers_view5.Text = DradeVik.Resources.TextResources.GetText(966,"21: Fzg. Anfang km");
			// 
			// checkButton_vehicleDrivenKilometers_view5
			// 
			this.checkButton_vehicleDrivenKilometers_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicleDrivenKilometers_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicleDrivenKilometers_view5.Location = new System.Drawing.Point(147, 40);
			this.checkButton_vehicleDrivenKilometers_view5.Name = "checkButton_vehicleDrivenKilometers_view5";
			this.checkButton_vehicleDrivenKilometers_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicleDrivenKilometers_view5.TabIndex = 88;
			this.checkButton_vehicleDrivenKilometers_view5.Text = DradeVik.Resources.TextResources.GetText(967,"20: Fzg. gefahrene km");
			// 
			// checkButton_vehicle_view5
			// 
			this.checkButton_vehicle_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_vehicle_view5.Checked = true;
			this.checkButton_vehicle_view5.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkButton_vehicle_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_vehicle_view5.Location = new System.Drawing.Point(147, 160);
			this.checkButton_vehicle_view5.Name = "checkButton_vehicle_view5";
			this.checkButton_vehicle_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_vehicle_view5.TabIndex = 86;
			this.checkButton_vehicle_view5.Text = DradeVik.Resources.TextResources.GetText(976,"24: Fahrer");
			// 
			// checkButton_overTimeSaldoLaw_view5
			// 
			this.checkButton_overTimeSaldoLaw_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_overTimeSaldoLaw_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_overTimeSaldoLaw_view5.Location = new System.Drawing.Point(147, 20);
			this.checkButton_overTimeSaldoLaw_view5.Name = "checkButton_overTimeSaldoLaw_view5";
			this.checkButton_overTimeSaldoLaw_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_overTimeSaldoLaw_view5.TabIndex = 87;
			this.checkButton_overTimeSaldoLaw_view5.Text = DradeVik.Resources.TextResources.GetText(1515,"19: Gesetzliche Überzeit");
			// 
			// checkBox5
			// 
			this.checkBox5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBox5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBox5.Location = new System.Drawing.Point(7, 240);
			this.checkBox5.Name = "checkBox5";
			this.checkBox5.Size = new System.Drawing.Size(132, 19);
			this.checkBox5.TabIndex = 68;
			this.checkBox5.Text = DradeVik.Resources.TextResources.GetText(743,"11: Zusatz-Zeit");
			// 
			// checkButton_overTimeSaldo_view5
			// 
			this.checkButton_overTimeSaldo_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_overTimeSaldo_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_overTimeSaldo_view5.Location = new System.Drawing.Point(7, 380);
			this.checkButton_overTimeSaldo_view5.Name = "checkButton_overTimeSaldo_view5";
			this.checkButton_overTimeSaldo_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_overTimeSaldo_view5.TabIndex = 75;
			this.checkButton_overTimeSaldo_view5.Text = DradeVik.Resources.TextResources.GetText(1516,"18: Überzeit Saldo");
			// 
			// checkButton_overTime_view5
			// 
			this.checkButton_overTime_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_overTime_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_overTime_view5.Location = new System.Drawing.Point(7, 360);
			this.checkButton_overTime_view5.Name = "checkButton_overTime_view5";
			this.checkButton_overTime_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_overTime_view5.TabIndex = 74;
			this.checkButton_overTime_view5.Text = DradeVik.Resources.TextResources.GetText(1517,"17: Überzeit");
			// 
			// checkButton_shouldTime_view5
			// 
			this.checkButton_shouldTime_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_shouldTime_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_shouldTime_view5.Location = new System.Drawing.Point(7, 340);
			this.checkButton_shouldTime_view5.Name = "checkButton_shouldTime_view5";
			this.checkButton_shouldTime_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_shouldTime_view5.TabIndex = 73;
			this.checkButton_shouldTime_view5.Text = DradeVik.Resources.TextResources.GetText(750,"16: Sollzeit");
			// 
			// checkButton_relevantSoldTime_view5
			// 
			this.checkButton_relevantSoldTime_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_relevantSoldTime_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_relevantSoldTime_view5.Location = new System.Drawing.Point(7, 320);
			this.checkButton_relevantSoldTime_view5.Name = "checkButton_relevantSoldTime_view5";
			this.checkButton_relevantSoldTime_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_relevantSoldTime_view5.TabIndex = 72;
			this.checkButton_relevantSoldTime_view5.Text = DradeVik.Resources.TextResources.GetText(751,"15: Lohnrelevante Zeit");
			// 
			// checkButton_absTimeType_view5
			// 
			this.checkButton_absTimeType_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_absTimeType_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_absTimeType_view5.Location = new System.Drawing.Point(7, 300);
			this.checkButton_absTimeType_view5.Name = "checkButton_absTimeType_view5";
			this.checkButton_absTimeType_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_absTimeType_view5.TabIndex = 71;
			this.checkButton_absTimeType_view5.Text = DradeVik.Resources.TextResources.GetText(752,"14: AbsenzzeitTyp");
			// 
			// checkButton_abscenceTime_view5
			// 
			this.checkButton_abscenceTime_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_abscenceTime_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_abscenceTime_view5.Location = new System.Drawing.Point(7, 280);
			this.checkButton_abscenceTime_view5.Name = "checkButton_abscenceTime_view5";
			this.checkButton_abscenceTime_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_abscenceTime_view5.TabIndex = 70;
			this.checkButton_abscenceTime_view5.Text = DradeVik.Resources.TextResources.GetText(753,"13: Absenzzeit");
			// 
			// checkButton_optTimeType_view5
			// 
			this.checkButton_optTimeType_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_optTimeType_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_optTimeType_view5.Location = new System.Drawing.Point(7, 260);
			this.checkButton_optTimeType_view5.Name = "checkButton_optTimeType_view5";
			this.checkButton_optTimeType_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_optTimeType_view5.TabIndex = 69;
			this.checkButton_optTimeType_view5.Text = DradeVik.Resources.TextResources.GetText(754,"12: ZusatzzeitTyp");
			// 
			// checkButton_optionalTime_view5
			// 
			this.checkButton_optionalTime_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_optionalTime_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_optionalTime_view5.Location = new System.Drawing.Point(7, 220);
			this.checkButton_optionalTime_view5.Name = "checkButton_optionalTime_view5";
			this.checkButton_optionalTime_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_optionalTime_view5.TabIndex = 11;
			this.checkButton_optionalTime_view5.Text = DradeVik.Resources.TextResources.GetText(993,"10: Ruhezeit");
			// 
			// checkButton_presenceTime_view5
			// 
			this.checkButton_presenceTime_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_presenceTime_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_presenceTime_view5.Location = new System.Drawing.Point(7, 200);
			this.checkButton_presenceTime_view5.Name = "checkButton_presenceTime_view5";
			this.checkButton_presenceTime_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_presenceTime_view5.TabIndex = 10;
			this.checkButton_presenceTime_view5.Text = DradeVik.Resources.TextResources.GetText(1518,"9: Präsenzzeit");
			// 
			// checkButton_pauses_view5
			// 
			this.checkButton_pauses_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_pauses_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_pauses_view5.Location = new System.Drawing.Point(7, 180);
			this.checkButton_pauses_view5.Name = "checkButton_pauses_view5";
			this.checkButton_pauses_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_pauses_view5.TabIndex = 9;
			this.checkButton_pauses_view5.Text = DradeVik.Resources.TextResources.GetText(643,"8: Pausen");
			// 
			// checkButton_totalWorkTime_view5
			// 
			this.checkButton_totalWorkTime_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_totalWorkTime_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_totalWorkTime_view5.Location = new System.Drawing.Point(7, 160);
			this.checkButton_totalWorkTime_view5.Name = "checkButton_totalWorkTime_view5";
			this.checkButton_totalWorkTime_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_totalWorkTime_view5.TabIndex = 7;
			this.checkButton_totalWorkTime_view5.Text = DradeVik.Resources.TextResources.GetText(1943,"7: Gesamtzeit");
			// 
			// checkButton_standByTime_view5
			// 
			this.checkButton_standByTime_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_standByTime_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_standByTime_view5.Location = new System.Drawing.Point(7, 140);
			this.checkButton_standByTime_view5.Name = "checkButton_standByTime_view5";
			this.checkButton_standByTime_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_standByTime_view5.TabIndex = 6;
			this.checkButton_standByTime_view5.Text = DradeVik.Resources.TextResources.GetText(645,"6: Standzeit");
			// 
			// checkButton_workTime_view5
			// 
			this.checkButton_workTime_view5.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_workTime_view5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_workTime_view5.Location = new System.Drawing.Point(7, 120);
			this.checkButton_workTime_view5.Name = "checkButton_workTime_view5";
			this.checkButton_workTime_view5.Size = new System.Drawing.Size(132, 19);
			this.checkButton_workTime_view5.TabIndex = 5;
		}
	}
}
