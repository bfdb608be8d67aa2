using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DradeVik.Resources;
using DradeVik.Crypto;

using Tplus.Reader;

namespace TachoPlus.Fleet
{
	public partial class SettingsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Suspends layout and starts init on every pane first, so property changes trigger no
		/// relayout.
		/// </summary>
		private void InitializeComponentPart2()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
			this.pane_layout_view2.BeginInit();
			this.pane_layout_view2.SuspendLayout();
			this.border_layout_view2.SuspendLayout();
			this.dropDownPanel_dailyGrapicSettings_view2.SuspendLayout();
			this.pane_rows_view2.BeginInit();
			this.pane_rows_view2.SuspendLayout();
			this.border_rows_view2.SuspendLayout();
			this.pane_print_view2.BeginInit();
			this.pane_print_view2.SuspendLayout();
			this.border_printer_view2.SuspendLayout();
			this.dropDownPanel_orientation_view2.SuspendLayout();
			this.groupBox_color_view2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor_view2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW_view2)).BeginInit();
			this.groupBox_orientation_view2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape_view2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait_view2)).BeginInit();
			this.dropDownPanel_sideBorders_view2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders_view2)).BeginInit();
			this.pane_driverOverview3.BeginInit();
			this.pane_driverOverview3.SuspendLayout();
			this.border_view3.SuspendLayout();
			this.pane_layout_view3.BeginInit();
			this.pane_layout_view3.SuspendLayout();
			this.border_layout_view3.SuspendLayout();
			this.dropDownPanel_dailyGrapicSettings_view3.SuspendLayout();
			this.pane_rows_view3.BeginInit();
			this.pane_rows_view3.SuspendLayout();
			this.border_rows_view3.SuspendLayout();
			this.pane_print_view3.BeginInit();
			this.pane_print_view3.SuspendLayout();
			this.border_printer_view3.SuspendLayout();
			this.dropDownPanel_orientation_view3.SuspendLayout();
			this.groupBox_color_view3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor_view3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW_view3)).BeginInit();
			this.groupBox_orientation_view3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape_view3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait_view3)).BeginInit();
			this.dropDownPanel_sideBorders_view3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders_view3)).BeginInit();
			this.pane_driverOverview4.BeginInit();
			this.pane_driverOverview4.SuspendLayout();
			this.border_view4.SuspendLayout();
			this.pane_layout_view4.BeginInit();
			this.pane_layout_view4.SuspendLayout();
			this.border_layout_view4.SuspendLayout();
			this.dropDownPanel_dailyGrapicSettings_view4.SuspendLayout();
			this.pane_rows_view4.BeginInit();
			this.pane_rows_view4.SuspendLayout();
			this.border_rows_view4.SuspendLayout();
			this.pane_print_view4.BeginInit();
			this.pane_print_view4.SuspendLayout();
			this.border_printer_view4.SuspendLayout();
			this.dropDownPanel_orientation_view4.SuspendLayout();
			this.groupBox_color_view4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor_view4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW_view4)).BeginInit();
			this.groupBox_orientation_view4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape_view4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait_view4)).BeginInit();
			this.dropDownPanel_sideBorders_view4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders_view4)).BeginInit();
			this.pane_driverOverview5.BeginInit();
			this.pane_driverOverview5.SuspendLayout();
			this.border_view5.SuspendLayout();
			this.pane_layout_view5.BeginInit();
			this.pane_layout_view5.SuspendLayout();
			this.border_layout_view5.SuspendLayout();
			this.dropDownPanel_dailyGrapicSettings_view5.SuspendLayout();
			this.pane_rows_view5.BeginInit();
			this.pane_rows_view5.SuspendLayout();
			this.border_rows_view5.SuspendLayout();
			this.pane_print_view5.BeginInit();
			this.pane_print_view5.SuspendLayout();
			this.border_printer_view5.SuspendLayout();
			this.dropDownPanel_orientation_view5.SuspendLayout();
			this.groupBox_color_view5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor_view5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW_view5)).BeginInit();
			this.groupBox_orientation_view5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape_view5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait_view5)).BeginInit();
			this.dropDownPanel_sideBorders_view5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders_view5)).BeginInit();
			this.pane_driverOverview6.BeginInit();
			this.pane_driverOverview6.SuspendLayout();
			this.border_view6.SuspendLayout();
			this.pane_layout_view6.BeginInit();
			this.pane_layout_view6.SuspendLayout();
			this.border_layout_view6.SuspendLayout();
			this.dropDownPanel_dailyGrapicSettings_view6.SuspendLayout();
			this.pane_rows_view6.BeginInit();
			this.pane_rows_view6.SuspendLayout();
			this.border_rows_view6.SuspendLayout();
			this.pane_print_view6.BeginInit();
			this.pane_print_view6.SuspendLayout();
			this.border_printer_view6.SuspendLayout();
			this.dropDownPanel_orientation_view6.SuspendLayout();
			this.groupBox_color_view6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor_view6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW_view6)).BeginInit();
			this.groupBox_orientation_view6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape_view6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait_view6)).BeginInit();
			this.dropDownPanel_sideBorders_view6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders_view6)).BeginInit();
			this.pane_infringements.BeginInit();
			this.pane_infringements.SuspendLayout();
			this.border_infringements.SuspendLayout();
			this.pane_DB.BeginInit();
			this.pane_DB.SuspendLayout();
			this.pane_reorg.BeginInit();
			this.pane_reorg.SuspendLayout();
			this.pane_Backup.BeginInit();
			this.pane_Backup.SuspendLayout();
			this.pane_Todo.BeginInit();
			this.pane_Todo.SuspendLayout();
			this.pane_attestation.BeginInit();
			this.pane_attestation.SuspendLayout();
			this.groupBox_signer.SuspendLayout();
			this.group_company.SuspendLayout();
			this.pane_Licenses.BeginInit();
			this.pane_Licenses.SuspendLayout();
			this.pane_about.BeginInit();
			this.pane_about.SuspendLayout();
			this.pane_externals.BeginInit();
			this.SuspendLayout();
			// 
			// PropertyTree
			// 
			this.PropertyTree.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.PropertyTree.ImageIndex = 1;
			this.PropertyTree.ImageList = this._imagesPropertyTree;
			this.PropertyTree.Indent = 19;
			this.PropertyTree.Location = new System.Drawing.Point(0, 0);
			this.PropertyTree.Name = "PropertyTree";
			this.PropertyTree.ShowLines = true;
			this.PropertyTree.ShowPlusMinus = true;
			this.PropertyTree.ShowRootLines = true;
			this.PropertyTree.Size = new System.Drawing.Size(492, 524);
			this.PropertyTree.SplitterColor = System.Drawing.SystemColors.AppWorkspace;
			this.PropertyTree.SplitterLeft = 196;
			this.PropertyTree.TabIndex = 19;
			this.PropertyTree.Click += new System.EventHandler(this.button_PropEdit_Click);
			this.PropertyTree.PaneActivated += new DradeVik.Windows.Forms.PropertyTree.PaneActivatedEventHandler(this.PropertyTree_PaneActivated);
			this.PropertyTree.PaneNodes.Add(this.pane_user, 0, -1, -1);
			this.PropertyTree.PaneNodes.Add(this.pane_printer, 1, -1, -1);
			this.PropertyTree.PaneNodes.Add(this.pane_view, 2, -1, -1);
			this.PropertyTree.PaneNodes.Add(this.pane_infringements, 3, -1, -1);
			this.PropertyTree.PaneNodes.Add(this.pane_DB, 4, -1, -1);
			this.PropertyTree.PaneNodes.Add(this.pane_Backup, 5, -1, -1);
			this.PropertyTree.PaneNodes.Add(this.pane_Todo, 6, -1, -1);
			this.PropertyTree.PaneNodes.Add(this.pane_attestation, 7, -1, -1);
			this.PropertyTree.PaneNodes.Add(this.pane_Licenses, 8, -1, -1);
			this.PropertyTree.PaneNodes.Add(this.pane_about, 9, -1, -1);
			this.PropertyTree.PaneNodes.Add(this.pane_externals, 10, -1, -1);
			// 
			// _imagesPropertyTree
			// 
			this._imagesPropertyTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imagesPropertyTree.ImageStream")));
			this._imagesPropertyTree.TransparentColor = System.Drawing.Color.Transparent;
			this._imagesPropertyTree.Images.SetKeyName(0, "");
			this._imagesPropertyTree.Images.SetKeyName(1, "");
			this._imagesPropertyTree.Images.SetKeyName(2, "");
			// 
			// pane_user
			// 
			this.pane_user.Controls.Add(this.border_user);
			this.pane_user.ImageIndex = -1;
			this.pane_user.Name = "pane_user";
			this.pane_user.SelectedImageIndex = -1;
			this.pane_user.Text = TextResources.GetText(581, "Benutzer");
			this.pane_user.PaneNodes.Add(this.pane_errorReport, 0, 2, 2);
			this.pane_user.PaneNodes.Add(this.pane_smtp, 1, 2, 2);
			// 
			// border_user
			// 
			this.border_user.Controls.Add(this.textBox_dsid);
			this.border_user.Controls.Add(this.label_dsid);
			this.border_user.Controls.Add(this.textBox_phone);
			this.border_user.Controls.Add(this.label_phone);
			this.border_user.Controls.Add(this.textBox_company);
			this.border_user.Controls.Add(this.label_company);
			this.border_user.Controls.Add(this.textBox_name);
			this.border_user.Controls.Add(this.label_name);
			this.border_user.Controls.Add(this.textBox_fname);
			this.border_user.Controls.Add(this.label_fname);
			this.border_user.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_user.Location = new System.Drawing.Point(0, 0);
			this.border_user.Name = "border_user";
			this.border_user.Size = new System.Drawing.Size(150, 150);
			this.border_user.TabIndex = 0;
			this.border_user.TabStop = false;
			// 
			// textBox_dsid
			// 
			this.textBox_dsid.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.textBox_dsid.Location = new System.Drawing.Point(5, 192);
			this.textBox_dsid.Name = "textBox_dsid";
			this.textBox_dsid.Size = new System.Drawing.Size(135, 20);
			this.textBox_dsid.TabIndex = 23;
			this.textBox_dsid.Visible = false;
			// 
			// label_dsid
			// 
			this.label_dsid.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.label_dsid.BackColor = System.Drawing.SystemColors.Control;
			this.label_dsid.Location = new System.Drawing.Point(8, 176);
			this.label_dsid.Name = "label_dsid";
			this.label_dsid.Size = new System.Drawing.Size(133, 16);
			this.label_dsid.TabIndex = 22;
			this.label_dsid.Text = TextResources.GetText(1225, "Kundennummer");
			this.label_dsid.Visible = false;
			// 
			// textBox_phone
			// 
			this.textBox_phone.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.textBox_phone.Location = new System.Drawing.Point(5, 144);
			this.textBox_phone.Name = "textBox_phone";
			this.textBox_phone.Size = new System.Drawing.Size(135, 20);
			this.textBox_phone.TabIndex = 17;
			// 
			// label_phone
			// 
			this.label_phone.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.label_phone.BackColor = System.Drawing.SystemColors.Control;
			this.label_phone.Location = new System.Drawing.Point(8, 132);
			this.label_phone.Name = "label_phone";
			this.label_phone.Size = new System.Drawing.Size(130, 16);
			this.label_phone.TabIndex = 16;
			this.label_phone.Text = TextResources.GetText(358, "Telefon");
			// 
			// textBox_company
			// 
			this.textBox_company.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.textBox_company.Location = new System.Drawing.Point(5, 104);
			this.textBox_company.Name = "textBox_company";
			this.textBox_company.Size = new System.Drawing.Size(135, 20);
			this.textBox_company.TabIndex = 15;
			// 
			// label_company
			// 
			this.label_company.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.label_company.BackColor = System.Drawing.SystemColors.Control;
			this.label_company.Location = new System.Drawing.Point(8, 92);
			this.label_company.Name = "label_company";
			this.label_company.Size = new System.Drawing.Size(130, 16);
			this.label_company.TabIndex = 14;
			this.label_company.Text = TextResources.GetText(571, "Firma");
			// 
			// textBox_name
			// 
			this.textBox_name.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.textBox_name.Location = new System.Drawing.Point(5, 64);
			this.textBox_name.Name = "textBox_name";
			this.textBox_name.Size = new System.Drawing.Size(135, 20);
			this.textBox_name.TabIndex = 13;
			// 
			// label_name
			// 
			this.label_name.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.label_name.BackColor = System.Drawing.SystemColors.Control;
			this.label_name.Location = new System.Drawing.Point(8, 52);
			this.label_name.Name = "label_name";
			this.label_name.Size = new System.Drawing.Size(130, 16);
			this.label_name.TabIndex = 12;
			this.label_name.Text = TextResources.GetText(367, "Nachname");
			// 
			// textBox_fname
			// 
			this.textBox_fname.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.textBox_fname.Location = new System.Drawing.Point(5, 24);
			this.textBox_fname.Name = "textBox_fname";
			this.textBox_fname.Size = new System.Drawing.Size(135, 20);
			this.textBox_fname.TabIndex = 11;
			this.textBox_fname.WordWrap = false;
			// 
			// label_fname
			// 
			this.label_fname.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.label_fname.BackColor = System.Drawing.SystemColors.Control;
			this.label_fname.Location = new System.Drawing.Point(8, 12);
			this.label_fname.Name = "label_fname";
			this.label_fname.Size = new System.Drawing.Size(130, 16);
			this.label_fname.TabIndex = 10;
			this.label_fname.Text = TextResources.GetText(369, "Vorname");
			// 
			// pane_errorReport
			// 
			this.pane_errorReport.Controls.Add(this.border_errReport);
			this.pane_errorReport.ImageIndex = 2;
			this.pane_errorReport.Name = "pane_errorReport";
			this.pane_errorReport.SelectedImageIndex = 2;
			this.pane_errorReport.Text = TextResources.GetText(584, "Fehlerbericht");
			// 
			// border_errReport
			// 
			this.border_errReport.Controls.Add(this.radioButton_useFax);
			this.border_errReport.Controls.Add(this.radioButton_useMail);
			this.border_errReport.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_errReport.Location = new System.Drawing.Point(0, 0);
			this.border_errReport.Name = "border_errReport";
			this.border_errReport.Size = new System.Drawing.Size(150, 150);
			this.border_errReport.TabIndex = 0;
			this.border_errReport.TabStop = false;
			// 
			// radioButton_useFax
			// 
			this.radioButton_useFax.Location = new System.Drawing.Point(8, 12);
			this.radioButton_useFax.Name = "radioButton_useFax";
			this.radioButton_useFax.Size = new System.Drawing.Size(264, 16);
			this.radioButton_useFax.TabIndex = 3;
			this.radioButton_useFax.Text = TextResources.GetText(564, "Fehlerbericht auf Fax-Formular drucken");
			this.radioButton_useFax.CheckedChanged += new System.EventHandler(this.radioButton_useFax_CheckedChanged);
			// 
			// radioButton_useMail
			// 
			this.radioButton_useMail.Checked = true;
			this.radioButton_useMail.Location = new System.Drawing.Point(8, 29);
			this.radioButton_useMail.Name = "radioButton_useMail";
			this.radioButton_useMail.Size = new System.Drawing.Size(256, 16);
			this.radioButton_useMail.TabIndex = 2;
			this.radioButton_useMail.TabStop = true;
			this.radioButton_useMail.Text = TextResources.GetText(563, "Fehlerbericht per Mail senden");
			this.radioButton_useMail.Click += new System.EventHandler(this.radioButton_useMail_Click);
			// 
			// pane_smtp
			// 
			this.pane_smtp.ImageIndex = 2;
			this.pane_smtp.Name = "pane_smtp";
			this.pane_smtp.SelectedImageIndex = 2;
			this.pane_smtp.Text = TextResources.GetText(585, "SMTP");
			// 
			// pane_printer
			// 
			this.pane_printer.BackColor = System.Drawing.SystemColors.Control;
			this.pane_printer.Controls.Add(this.border_printer);
			this.pane_printer.ImageIndex = -1;
			this.pane_printer.Name = "pane_printer";
			this.pane_printer.SelectedImageIndex = -1;
			this.pane_printer.Text = TextResources.GetText(587, "Drucker - Standard");
			// 
			// border_printer
			// 
			this.border_printer.Controls.Add(this.button_showKeyWords);
			this.border_printer.Controls.Add(this.label_footer);
			this.border_printer.Controls.Add(this.textBox_footer_right);
			this.border_printer.Controls.Add(this.textBox_footer_middle);
			this.border_printer.Controls.Add(this.textBox_footer_left);
			this.border_printer.Controls.Add(this.label_header);
			this.border_printer.Controls.Add(this.textBox_header_right);
			this.border_printer.Controls.Add(this.textBox_header_middle);
			this.border_printer.Controls.Add(this.textBox_header_left);
			this.border_printer.Controls.Add(this.comboBox_selectedPrinter);
			this.border_printer.Controls.Add(this.label_printer);
			this.border_printer.Controls.Add(this.dropDownPanel_orientation);
			this.border_printer.Controls.Add(this.dropDownPanel_sideBorders);
			this.border_printer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_printer.Location = new System.Drawing.Point(0, 0);
			this.border_printer.Name = "border_printer";
			this.border_printer.Size = new System.Drawing.Size(292, 503);
			this.border_printer.TabIndex = 1;
			this.border_printer.TabStop = false;
			// 
			// button_showKeyWords
			// 
			this.button_showKeyWords.Location = new System.Drawing.Point(8, 192);
			this.button_showKeyWords.Name = "button_showKeyWords";
			this.button_showKeyWords.Size = new System.Drawing.Size(120, 18);
			this.button_showKeyWords.TabIndex = 18;
			this.button_showKeyWords.Text = TextResources.GetText(1510, "Schlüsselwörter...");
			this.button_showKeyWords.Click += new System.EventHandler(this.button_showKeyWords_Click);
			// 
			// label_footer
			// 
			this.label_footer.Location = new System.Drawing.Point(8, 150);
			this.label_footer.Name = "label_footer";
			this.label_footer.Size = new System.Drawing.Size(80, 16);
			this.label_footer.TabIndex = 16;
			this.label_footer.Text = TextResources.GetText(589, "Fusszeile");
			// 
			// textBox_footer_right
			// 
			this.textBox_footer_right.Location = new System.Drawing.Point(192, 166);
			this.textBox_footer_right.Name = "textBox_footer_right";
			this.textBox_footer_right.Size = new System.Drawing.Size(91, 20);
			this.textBox_footer_right.TabIndex = 15;
			this.textBox_footer_right.Enter += new System.EventHandler(this.textBox_footer_right_Enter);
			// 
			// textBox_footer_middle
			// 
			this.textBox_footer_middle.Location = new System.Drawing.Point(100, 166);
			this.textBox_footer_middle.Name = "textBox_footer_middle";
			this.textBox_footer_middle.Size = new System.Drawing.Size(91, 20);
			this.textBox_footer_middle.TabIndex = 14;
			this.textBox_footer_middle.Enter += new System.EventHandler(this.textBox_footer_middle_Enter);
			// 
			// textBox_footer_left
			// 
			this.textBox_footer_left.Location = new System.Drawing.Point(8, 166);
			this.textBox_footer_left.Name = "textBox_footer_left";
			this.textBox_footer_left.Size = new System.Drawing.Size(91, 20);
			this.textBox_footer_left.TabIndex = 13;
			this.textBox_footer_left.Enter += new System.EventHandler(this.textBox_footer_left_Enter);
			// 
			// label_header
			// 
			this.label_header.Location = new System.Drawing.Point(8, 110);
			this.label_header.Name = "label_header";
			this.label_header.Size = new System.Drawing.Size(80, 16);
			this.label_header.TabIndex = 12;
			this.label_header.Text = TextResources.GetText(590, "Kopfzeile");
			// 
			// textBox_header_right
			// 
			this.textBox_header_right.Location = new System.Drawing.Point(192, 126);
			this.textBox_header_right.Name = "textBox_header_right";
			this.textBox_header_right.Size = new System.Drawing.Size(91, 20);
			this.textBox_header_right.TabIndex = 11;
			this.textBox_header_right.Enter += new System.EventHandler(this.textBox_header_right_Enter);
			// 
			// textBox_header_middle
			// 
			this.textBox_header_middle.Location = new System.Drawing.Point(100, 126);
			this.textBox_header_middle.Name = "textBox_header_middle";
			this.textBox_header_middle.Size = new System.Drawing.Size(91, 20);
			this.textBox_header_middle.TabIndex = 10;
			this.textBox_header_middle.Enter += new System.EventHandler(this.textBox_header_middle_Enter);
			// 
			// textBox_header_left
			// 
			this.textBox_header_left.Location = new System.Drawing.Point(8, 126);
			this.textBox_header_left.Name = "textBox_header_left";
			this.textBox_header_left.Size = new System.Drawing.Size(91, 20);
			this.textBox_header_left.TabIndex = 9;
			this.textBox_header_left.Enter += new System.EventHandler(this.textBox_header_left_Enter);
			// 
			// comboBox_selectedPrinter
			// 
			this.comboBox_selectedPrinter.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.comboBox_selectedPrinter.Location = new System.Drawing.Point(8, 28);
			this.comboBox_selectedPrinter.Name = "comboBox_selectedPrinter";
			this.comboBox_selectedPrinter.Size = new System.Drawing.Size(277, 21);
			this.comboBox_selectedPrinter.TabIndex = 5;
			// 
			// label_printer
			// 
			this.label_printer.Location = new System.Drawing.Point(8, 12);
			this.label_printer.Name = "label_printer";
			this.label_printer.Size = new System.Drawing.Size(104, 16);
			this.label_printer.TabIndex = 6;
			this.label_printer.Text = TextResources.GetText(591, "Drucker");
			// 
			// dropDownPanel_orientation
			// 
			this.dropDownPanel_orientation.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.dropDownPanel_orientation.AutoCollapseDelay = -1;
			this.dropDownPanel_orientation.Controls.Add(this.groupBox_color);
			this.dropDownPanel_orientation.Controls.Add(this.groupBox_orientation);
			this.dropDownPanel_orientation.EnableHeaderMenu = true;
			this.dropDownPanel_orientation.ExpandAnimationSpeed = DradeVik.Windows.Forms.Controls.AnimationSpeed.Optimum;
			this.dropDownPanel_orientation.Expanded = true;
			this.dropDownPanel_orientation.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.dropDownPanel_orientation.HeaderHeight = 20;
			this.dropDownPanel_orientation.HeaderIconNormal = null;
			this.dropDownPanel_orientation.HeaderIconOver = null;
			this.dropDownPanel_orientation.HeaderText = "Ausrichtung / Farbe";
			this.dropDownPanel_orientation.HomeLocation = new System.Drawing.Point(8, 80);
			this.dropDownPanel_orientation.HotTrackStyle = DradeVik.Windows.Forms.Controls.HotTrackStyle.None;
			this.dropDownPanel_orientation.Location = new System.Drawing.Point(8, 80);
			this.dropDownPanel_orientation.ManageControls = false;
			this.dropDownPanel_orientation.Moveable = false;
			this.dropDownPanel_orientation.Name = "dropDownPanel_orientation";
			this.dropDownPanel_orientation.RoundedCorners = true;
			this.dropDownPanel_orientation.Size = new System.Drawing.Size(277, 136);
			this.dropDownPanel_orientation.TabIndex = 8;
			// 
			// groupBox_color
			// 
			this.groupBox_color.Controls.Add(this.radioButton_printColor);
			this.groupBox_color.Controls.Add(this.radioButton_printSW);
			this.groupBox_color.Controls.Add(this.pictureBox_printColor);
			this.groupBox_color.Controls.Add(this.pictureBox_printSW);
			this.groupBox_color.Location = new System.Drawing.Point(134, 23);
			this.groupBox_color.Name = "groupBox_color";
			this.groupBox_color.Size = new System.Drawing.Size(138, 112);
			this.groupBox_color.TabIndex = 15;
			this.groupBox_color.TabStop = false;
			this.groupBox_color.Text = TextResources.GetText(592, "Farbe");
			// 
			// radioButton_printColor
			// 
			this.radioButton_printColor.Checked = true;
			this.radioButton_printColor.Location = new System.Drawing.Point(24, 84);
			this.radioButton_printColor.Name = "radioButton_printColor";
			this.radioButton_printColor.Size = new System.Drawing.Size(56, 16);
			this.radioButton_printColor.TabIndex = 17;
			this.radioButton_printColor.TabStop = true;
			this.radioButton_printColor.Text = TextResources.GetText(593, "Farbig");
			// 
			// radioButton_printSW
			// 
			this.radioButton_printSW.Location = new System.Drawing.Point(86, 84);
			this.radioButton_printSW.Name = "radioButton_printSW";
			this.radioButton_printSW.Size = new System.Drawing.Size(46, 16);
			this.radioButton_printSW.TabIndex = 16;
			this.radioButton_printSW.Text = TextResources.GetText(594, "S/W");
			// 
			// pictureBox_printColor
			// 
			this.pictureBox_printColor.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_printColor.Image")));
			this.pictureBox_printColor.Location = new System.Drawing.Point(24, 24);
			this.pictureBox_printColor.Name = "pictureBox_printColor";
			this.pictureBox_printColor.Size = new System.Drawing.Size(36, 52);
			this.pictureBox_printColor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_printColor.TabIndex = 15;
			this.pictureBox_printColor.TabStop = false;
			// 
			// pictureBox_printSW
			// 
			this.pictureBox_printSW.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_printSW.Image")));
			this.pictureBox_printSW.Location = new System.Drawing.Point(88, 24);
			this.pictureBox_printSW.Name = "pictureBox_printSW";
			this.pictureBox_printSW.Size = new System.Drawing.Size(36, 52);
			this.pictureBox_printSW.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_printSW.TabIndex = 14;
			this.pictureBox_printSW.TabStop = false;
			// 
			// groupBox_orientation
			// 
			this.groupBox_orientation.Controls.Add(this.radioButton_landscape);
			this.groupBox_orientation.Controls.Add(this.radioButton_portrait);
			this.groupBox_orientation.Controls.Add(this.pictureBox_landscape);
			this.groupBox_orientation.Controls.Add(this.pictureBox_portrait);
			this.groupBox_orientation.Location = new System.Drawing.Point(1, 23);
			this.groupBox_orientation.Name = "groupBox_orientation";
			this.groupBox_orientation.Size = new System.Drawing.Size(134, 112);
			this.groupBox_orientation.TabIndex = 14;
			this.groupBox_orientation.TabStop = false;
			this.groupBox_orientation.Text = TextResources.GetText(595, "Ausrichtung");
			// 
			// radioButton_landscape
			// 
			this.radioButton_landscape.Location = new System.Drawing.Point(74, 86);
			this.radioButton_landscape.Name = "radioButton_landscape";
			this.radioButton_landscape.Size = new System.Drawing.Size(56, 16);
			this.radioButton_landscape.TabIndex = 11;
			this.radioButton_landscape.Text = TextResources.GetText(596, "Quer");
			// 
			// radioButton_portrait
			// 
			this.radioButton_portrait.Checked = true;
			this.radioButton_portrait.Location = new System.Drawing.Point(8, 86);
			this.radioButton_portrait.Name = "radioButton_portrait";
			this.radioButton_portrait.Size = new System.Drawing.Size(56, 16);
			this.radioButton_portrait.TabIndex = 10;
			this.radioButton_portrait.TabStop = true;
			this.radioButton_portrait.Text = TextResources.GetText(597, "Hoch");
			// 
			// pictureBox_landscape
			// 
			this.pictureBox_landscape.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_landscape.Image")));
			this.pictureBox_landscape.Location = new System.Drawing.Point(67, 32);
			this.pictureBox_landscape.Name = "pictureBox_landscape";
			this.pictureBox_landscape.Size = new System.Drawing.Size(52, 36);
			this.pictureBox_landscape.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_landscape.TabIndex = 9;
			this.pictureBox_landscape.TabStop = false;
			// 
			// pictureBox_portrait
			// 
			this.pictureBox_portrait.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_portrait.Image")));
			this.pictureBox_portrait.Location = new System.Drawing.Point(14, 24);
			this.pictureBox_portrait.Name = "pictureBox_portrait";
			this.pictureBox_portrait.Size = new System.Drawing.Size(36, 52);
			this.pictureBox_portrait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_portrait.TabIndex = 8;
			this.pictureBox_portrait.TabStop = false;
			// 
			// dropDownPanel_sideBorders
			// 
			this.dropDownPanel_sideBorders.AllowDrop = true;
			this.dropDownPanel_sideBorders.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.dropDownPanel_sideBorders.AutoCollapseDelay = -1;
			this.dropDownPanel_sideBorders.Controls.Add(this.label_border_top);
			this.dropDownPanel_sideBorders.Controls.Add(this.label_border_right);
			this.dropDownPanel_sideBorders.Controls.Add(this.label_border_left);
			this.dropDownPanel_sideBorders.Controls.Add(this.textBox_border_bottom);
			this.dropDownPanel_sideBorders.Controls.Add(this.textBox_border_top);
			this.dropDownPanel_sideBorders.Controls.Add(this.textBox_border_right);
			this.dropDownPanel_sideBorders.Controls.Add(this.textBox_border_left);
			this.dropDownPanel_sideBorders.Controls.Add(this.pictureBox_sideBorders);
			this.dropDownPanel_sideBorders.Controls.Add(this.label_border_bottom);
			this.dropDownPanel_sideBorders.EnableHeaderMenu = true;
			this.dropDownPanel_sideBorders.ExpandAnimationSpeed = DradeVik.Windows.Forms.Controls.AnimationSpeed.Optimum;
			this.dropDownPanel_sideBorders.Expanded = true;
			this.dropDownPanel_sideBorders.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.dropDownPanel_sideBorders.HeaderHeight = 20;
			this.dropDownPanel_sideBorders.HeaderIconNormal = null;
			this.dropDownPanel_sideBorders.HeaderIconOver = null;
			this.dropDownPanel_sideBorders.HeaderText = "Seitenränder (0-50mm)";
			this.dropDownPanel_sideBorders.HomeLocation = new System.Drawing.Point(8, 56);
			this.dropDownPanel_sideBorders.HotTrackStyle = DradeVik.Windows.Forms.Controls.HotTrackStyle.None;
			this.dropDownPanel_sideBorders.Location = new System.Drawing.Point(8, 56);
			this.dropDownPanel_sideBorders.ManageControls = true;
			this.dropDownPanel_sideBorders.Moveable = false;
			this.dropDownPanel_sideBorders.Name = "dropDownPanel_sideBorders";
			this.dropDownPanel_sideBorders.RoundedCorners = true;
			this.dropDownPanel_sideBorders.Size = new System.Drawing.Size(277, 160);
			this.dropDownPanel_sideBorders.TabIndex = 7;
			// 
			// label_border_top
			// 
			this.label_border_top.Location = new System.Drawing.Point(80, 34);
			this.label_border_top.Name = "label_border_top";
			this.label_border_top.Size = new System.Drawing.Size(32, 16);
			this.label_border_top.TabIndex = 8;
			this.label_border_top.Text = TextResources.GetText(598, "Oben");
			// 
			// label_border_right
			// 
			this.label_border_right.Location = new System.Drawing.Point(176, 64);
			this.label_border_right.Name = "label_border_right";
			this.label_border_right.Size = new System.Drawing.Size(40, 16);
			this.label_border_right.TabIndex = 7;
			this.label_border_right.Text = TextResources.GetText(599, "Rechts");
			// 
			// label_border_left
			// 
			this.label_border_left.Location = new System.Drawing.Point(48, 64);
			this.label_border_left.Name = "label_border_left";
			this.label_border_left.Size = new System.Drawing.Size(32, 16);
			this.label_border_left.TabIndex = 6;
			this.label_border_left.Text = TextResources.GetText(600, "Links");
			// 
			// textBox_border_bottom
			// 
			this.textBox_border_bottom.Location = new System.Drawing.Point(112, 128);
			this.textBox_border_bottom.MaxLength = 2;
			this.textBox_border_bottom.Name = "textBox_border_bottom";
			this.textBox_border_bottom.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_bottom.TabIndex = 5;
			// 
			// textBox_border_top
			// 
			this.textBox_border_top.Location = new System.Drawing.Point(112, 32);
			this.textBox_border_top.MaxLength = 2;
			this.textBox_border_top.Name = "textBox_border_top";
			this.textBox_border_top.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_top.TabIndex = 4;
			// 
			// textBox_border_right
			// 
			this.textBox_border_right.Location = new System.Drawing.Point(176, 80);
			this.textBox_border_right.MaxLength = 2;
			this.textBox_border_right.Name = "textBox_border_right";
			this.textBox_border_right.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_right.TabIndex = 3;
			// 
			// textBox_border_left
			// 
			this.textBox_border_left.Location = new System.Drawing.Point(48, 80);
			this.textBox_border_left.MaxLength = 2;
			this.textBox_border_left.Name = "textBox_border_left";
			this.textBox_border_left.Size = new System.Drawing.Size(48, 20);
			this.textBox_border_left.TabIndex = 2;
			// 
			// pictureBox_sideBorders
			// 
			this.pictureBox_sideBorders.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_sideBorders.Image")));
			this.pictureBox_sideBorders.Location = new System.Drawing.Point(112, 56);
			this.pictureBox_sideBorders.Name = "pictureBox_sideBorders";
			this.pictureBox_sideBorders.Size = new System.Drawing.Size(48, 64);
			this.pictureBox_sideBorders.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox_sideBorders.TabIndex = 1;
			this.pictureBox_sideBorders.TabStop = false;
			// 
			// label_border_bottom
			// 
			this.label_border_bottom.Location = new System.Drawing.Point(76, 130);
			this.label_border_bottom.Name = "label_border_bottom";
			this.label_border_bottom.Size = new System.Drawing.Size(38, 16);
			this.label_border_bottom.TabIndex = 9;
			this.label_border_bottom.Text = TextResources.GetText(601, "Unten");
			// 
			// pane_view
			// 
			this.pane_view.Controls.Add(this.label_DefaultViewMode);
			this.pane_view.Controls.Add(this.comboBox_DefaultViewMode);
			this.pane_view.Controls.Add(this.comboBox_lang);
			this.pane_view.Controls.Add(this.label_lang);
			this.pane_view.Controls.Add(this.label_remark_view);
			this.pane_view.ImageIndex = -1;
			this.pane_view.Name = "pane_view";
			this.pane_view.SelectedImageIndex = -1;
			this.pane_view.Text = TextResources.GetText(602, "Anzeige");
			this.pane_view.PaneNodes.Add(this.pane_driverOverview1, 0, -1, -1);
			this.pane_view.PaneNodes.Add(this.pane_driverOverview2, 1, -1, -1);
			this.pane_view.PaneNodes.Add(this.pane_driverOverview3, 2, -1, -1);
			this.pane_view.PaneNodes.Add(this.pane_driverOverview4, 3, -1, -1);
			this.pane_view.PaneNodes.Add(this.pane_driverOverview5, 4, -1, -1);
			this.pane_view.PaneNodes.Add(this.pane_driverOverview6, 5, -1, -1);
			// 
			// label_DefaultViewMode
			// 
			this.label_DefaultViewMode.Location = new System.Drawing.Point(16, 88);
			this.label_DefaultViewMode.Name = "label_DefaultViewMode";
			this.label_DefaultViewMode.Size = new System.Drawing.Size(200, 24);
			this.label_DefaultViewMode.TabIndex = 4;
			this.label_DefaultViewMode.Text = TextResources.GetText(1511, "Standardübersicht bei Doppelklick");
			// 
			// comboBox_DefaultViewMode
			// 
			this.comboBox_DefaultViewMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_DefaultViewMode.Location = new System.Drawing.Point(16, 112);
			this.comboBox_DefaultViewMode.Name = "comboBox_DefaultViewMode";
			this.comboBox_DefaultViewMode.Size = new System.Drawing.Size(168, 21);
			this.comboBox_DefaultViewMode.TabIndex = 3;
			// 
			// comboBox_lang
			// 
			this.comboBox_lang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_lang.Location = new System.Drawing.Point(119, 24);
			this.comboBox_lang.Name = "comboBox_lang";
			this.comboBox_lang.Size = new System.Drawing.Size(162, 21);
			this.comboBox_lang.TabIndex = 2;
			this.comboBox_lang.SelectedIndexChanged += new System.EventHandler(this.comboBox_lang_SelectedIndexChanged);
			// 
			// label_lang
			// 
			this.label_lang.Location = new System.Drawing.Point(16, 24);
			this.label_lang.Name = "label_lang";
			this.label_lang.Size = new System.Drawing.Size(100, 23);
			this.label_lang.TabIndex = 1;
			this.label_lang.Text = TextResources.GetText(992, "Sprache");
			// 
			// label_remark_view
			// 
			this.label_remark_view.BackColor = System.Drawing.SystemColors.Control;
			this.label_remark_view.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label_remark_view.Location = new System.Drawing.Point(0, 0);
			this.label_remark_view.Name = "label_remark_view";
			this.label_remark_view.Size = new System.Drawing.Size(292, 503);
			this.label_remark_view.TabIndex = 0;
			this.label_remark_view.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pane_driverOverview1
			// 
			this.pane_driverOverview1.Controls.Add(this.border_view1);
			this.pane_driverOverview1.ImageIndex = -1;
			this.pane_driverOverview1.Name = "pane_driverOverview1";
			this.pane_driverOverview1.SelectedImageIndex = -1;
			this.pane_driverOverview1.Text = TextResources.GetText(2414, "1: Detailgrafik Fahrer");
			this.pane_driverOverview1.PaneNodes.Add(this.pane_layout_view1, 0, 2, 2);
			this.pane_driverOverview1.PaneNodes.Add(this.pane_rows_view1, 1, 2, 2);
			this.pane_driverOverview1.PaneNodes.Add(this.pane_print_view1, 2, 2, 2);
			// 
			// border_view1
			// 
			this.border_view1.Controls.Add(this.checkBox_showVehicleDetail_view1);
			this.border_view1.Controls.Add(this.checkBox_showVUSpeed_view1);
			this.border_view1.Controls.Add(this.checkBox_showVehicleCollection_view1);
			this.border_view1.Controls.Add(this.checkBox_showNameAndCardId_view1);
			this.border_view1.Controls.Add(this.checkBox_showCaseId_view1);
			this.border_view1.Controls.Add(this.checkBox_showTitle_view1);
			this.border_view1.Controls.Add(this.textBox_title_view1);
			this.border_view1.Controls.Add(this.label_title_view1);
			this.border_view1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_view1.Location = new System.Drawing.Point(0, 0);
			this.border_view1.Name = "border_view1";
			this.border_view1.Size = new System.Drawing.Size(292, 503);
			this.border_view1.TabIndex = 1;
			this.border_view1.TabStop = false;
			// 
			// checkBox_showVehicleDetail_view1
			// 
			this.checkBox_showVehicleDetail_view1.Location = new System.Drawing.Point(9, 149);
			this.checkBox_showVehicleDetail_view1.Name = "checkBox_showVehicleDetail_view1";
			this.checkBox_showVehicleDetail_view1.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showVehicleDetail_view1.TabIndex = 17;
			this.checkBox_showVehicleDetail_view1.Text = TextResources.GetText(950, "Fahrzeugdetails anzeigen");
			// 
			// checkBox_showVUSpeed_view1
			// 
			this.checkBox_showVUSpeed_view1.Location = new System.Drawing.Point(8, 201);
			this.checkBox_showVUSpeed_view1.Name = "checkBox_showVUSpeed_view1";
			this.checkBox_showVUSpeed_view1.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showVUSpeed_view1.TabIndex = 16;
			this.checkBox_showVUSpeed_view1.Text = TextResources.GetText(605, "Geschwindigkeitsprofil FE anzeigen");
			// 
			// checkBox_showVehicleCollection_view1
			// 
			this.checkBox_showVehicleCollection_view1.Location = new System.Drawing.Point(8, 128);
			this.checkBox_showVehicleCollection_view1.Name = "checkBox_showVehicleCollection_view1";
			this.checkBox_showVehicleCollection_view1.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showVehicleCollection_view1.TabIndex = 15;
			this.checkBox_showVehicleCollection_view1.Text = TextResources.GetText(606, "Fahrzeugzusammenstellung anzeigen");
			// 
			// checkBox_showNameAndCardId_view1
			// 
			this.checkBox_showNameAndCardId_view1.Location = new System.Drawing.Point(8, 104);
			this.checkBox_showNameAndCardId_view1.Name = "checkBox_showNameAndCardId_view1";
			this.checkBox_showNameAndCardId_view1.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showNameAndCardId_view1.TabIndex = 14;
			this.checkBox_showNameAndCardId_view1.Text = TextResources.GetText(607, "Personalien und Karten-ID anzeigen");
			// 
			// checkBox_showCaseId_view1
			// 
			this.checkBox_showCaseId_view1.Location = new System.Drawing.Point(8, 80);
			this.checkBox_showCaseId_view1.Name = "checkBox_showCaseId_view1";
			this.checkBox_showCaseId_view1.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showCaseId_view1.TabIndex = 13;
			this.checkBox_showCaseId_view1.Text = TextResources.GetText(608, "Fallnummer anzeigen");
			// 
			// checkBox_showTitle_view1
			// 
			this.checkBox_showTitle_view1.Location = new System.Drawing.Point(8, 56);
			this.checkBox_showTitle_view1.Name = "checkBox_showTitle_view1";
			this.checkBox_showTitle_view1.Size = new System.Drawing.Size(247, 16);
			this.checkBox_showTitle_view1.TabIndex = 12;
			this.checkBox_showTitle_view1.Text = TextResources.GetText(609, "Titel anzeigen");
			// 
			// textBox_title_view1
			// 
			this.textBox_title_view1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.textBox_title_view1.Location = new System.Drawing.Point(8, 28);
			this.textBox_title_view1.Name = "textBox_title_view1";
			this.textBox_title_view1.Size = new System.Drawing.Size(277, 20);
			this.textBox_title_view1.TabIndex = 11;
			this.textBox_title_view1.WordWrap = false;
			this.textBox_title_view1.TextChanged += new System.EventHandler(this.textBox_title_view1_TextChanged);
			// 
			// label_title_view1
			// 
			this.label_title_view1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
			this.label_title_view1.BackColor = System.Drawing.SystemColors.Control;
			this.label_title_view1.Location = new System.Drawing.Point(8, 12);
			this.label_title_view1.Name = "label_title_view1";
			this.label_title_view1.Size = new System.Drawing.Size(272, 16);
			this.label_title_view1.TabIndex = 10;
			this.label_title_view1.Text = TextResources.GetText(235, "Titel");
			// 
			// pane_layout_view1
			// 
			this.pane_layout_view1.Controls.Add(this.border_layout_view1);
			this.pane_layout_view1.ImageIndex = 2;
			this.pane_layout_view1.Name = "pane_layout_view1";
			this.pane_layout_view1.SelectedImageIndex = 2;
			this.pane_layout_view1.Text = TextResources.GetText(610, "Darstellung");
			// 
			// border_layout_view1
			// 
			this.border_layout_view1.Controls.Add(this.dropDownPanel_dailyGrapicSettings_view1);
			this.border_layout_view1.Controls.Add(this.checkBox_weekOutOfScope_view1);
			this.border_layout_view1.Controls.Add(this.checkBox_CorrectionEvents_view1);
			this.border_layout_view1.Controls.Add(this.checkBox_weekTotal_view1);
			this.border_layout_view1.Controls.Add(this.checkBox_dailySums_view1);
			this.border_layout_view1.Controls.Add(this.checkBox_DrivePeriodSum_view1);
			this.border_layout_view1.Controls.Add(this.checkBox_allDetailedEvents_view1);
			this.border_layout_view1.Controls.Add(this.checkBox_infringements_view1);
			this.border_layout_view1.Controls.Add(this.checkBox_dailyGraphic_view1);
			this.border_layout_view1.Controls.Add(this.comboBox_dayCount_view1);
			this.border_layout_view1.Controls.Add(this.label_dayCount_view1);
			this.border_layout_view1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.border_layout_view1.Location = new System.Drawing.Point(0, 0);
			this.border_layout_view1.Name = "border_layout_view1";
			this.border_layout_view1.Size = new System.Drawing.Size(150, 150);
			this.border_layout_view1.TabIndex = 2;
			this.border_layout_view1.TabStop = false;
			// 
			// dropDownPanel_dailyGrapicSettings_view1
			// 
			this.dropDownPanel_dailyGrapicSettings_view1.AutoCollapseDelay = -1;
			this.dropDownPanel_dailyGrapicSettings_view1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.dropDownPanel_dailyGrapicSettings_view1.Controls.Add(this.checkBox_OutOfScope_view1);
			this.dropDownPanel_dailyGrapicSettings_view1.Controls.Add(this.checkBox_dontShowEmptyDays_view1);
			this.dropDownPanel_dailyGrapicSettings_view1.Controls.Add(this.checkBox_vehicleWithKilometers_view1);
			this.dropDownPanel_dailyGrapicSettings_view1.Controls.Add(this.checkBox_correctDrivePeriod_view1);
			this.dropDownPanel_dailyGrapicSettings_view1.Controls.Add(this.checkBox_pausesAsWorkTime_view1);
			this.dropDownPanel_dailyGrapicSettings_view1.Controls.Add(this.checkBox_showInfringementGraphs_view1);
			this.dropDownPanel_dailyGrapicSettings_view1.Controls.Add(this.checkBox_restingTime_view1);
			this.dropDownPanel_dailyGrapicSettings_view1.Controls.Add(this.checkBox_steerAndWorkTimePerDay_view1);
			this.dropDownPanel_dailyGrapicSettings_view1.Controls.Add(this.checkBox_workingTimePerDay_view1);
			this.dropDownPanel_dailyGrapicSettings_view1.Controls.Add(this.checkBox_driveTimePerDay_view1);
			this.dropDownPanel_dailyGrapicSettings_view1.Controls.Add(this.checkBox_driveTimePerPeriod_view1);
			this.dropDownPanel_dailyGrapicSettings_view1.Controls.Add(this.checkBox_drivePeriod_view1);
			this.dropDownPanel_dailyGrapicSettings_view1.EnableHeaderMenu = true;
			this.dropDownPanel_dailyGrapicSettings_view1.ExpandAnimationSpeed = DradeVik.Windows.Forms.Controls.AnimationSpeed.Optimum;
			this.dropDownPanel_dailyGrapicSettings_view1.Expanded = true;
			this.dropDownPanel_dailyGrapicSettings_view1.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.dropDownPanel_dailyGrapicSettings_view1.HeaderHeight = 20;
			this.dropDownPanel_dailyGrapicSettings_view1.HeaderIconNormal = null;
			this.dropDownPanel_dailyGrapicSettings_view1.HeaderIconOver = null;
			this.dropDownPanel_dailyGrapicSettings_view1.HeaderText = "Tagesgrafik";
			this.dropDownPanel_dailyGrapicSettings_view1.HomeLocation = new System.Drawing.Point(24, 56);
			this.dropDownPanel_dailyGrapicSettings_view1.HotTrackStyle = DradeVik.Windows.Forms.Controls.HotTrackStyle.None;
			this.dropDownPanel_dailyGrapicSettings_view1.Location = new System.Drawing.Point(24, 56);
			this.dropDownPanel_dailyGrapicSettings_view1.ManageControls = false;
			this.dropDownPanel_dailyGrapicSettings_view1.Moveable = false;
			this.dropDownPanel_dailyGrapicSettings_view1.Name = "dropDownPanel_dailyGrapicSettings_view1";
			this.dropDownPanel_dailyGrapicSettings_view1.RoundedCorners = true;
			this.dropDownPanel_dailyGrapicSettings_view1.Size = new System.Drawing.Size(260, 104);
			this.dropDownPanel_dailyGrapicSettings_view1.TabIndex = 7;
			// 
			// checkBox_OutOfScope_view1
			// 
			this.checkBox_OutOfScope_view1.Location = new System.Drawing.Point(8, 80);
			this.checkBox_OutOfScope_view1.Name = "checkBox_OutOfScope_view1";
			this.checkBox_OutOfScope_view1.Size = new System.Drawing.Size(232, 16);
			this.checkBox_OutOfScope_view1.TabIndex = 16;
			this.checkBox_OutOfScope_view1.Text = TextResources.GetText(1585, "Out of Scope anzeigen");
			// 
			// checkBox_dontShowEmptyDays_view1
			// 
			this.checkBox_dontShowEmptyDays_view1.Location = new System.Drawing.Point(8, 152);
			this.checkBox_dontShowEmptyDays_view1.Name = "checkBox_dontShowEmptyDays_view1";
			this.checkBox_dontShowEmptyDays_view1.Size = new System.Drawing.Size(168, 16);
			this.checkBox_dontShowEmptyDays_view1.TabIndex = 11;
			this.checkBox_dontShowEmptyDays_view1.Text = TextResources.GetText(618, "Leere Tage nicht anzeigen");
			this.checkBox_dontShowEmptyDays_view1.Visible = false;
			// 
			// checkBox_vehicleWithKilometers_view1
			// 
			this.checkBox_vehicleWithKilometers_view1.Location = new System.Drawing.Point(8, 56);
			this.checkBox_vehicleWithKilometers_view1.Name = "checkBox_vehicleWithKilometers_view1";
			this.checkBox_vehicleWithKilometers_view1.Size = new System.Drawing.Size(224, 16);
			this.checkBox_vehicleWithKilometers_view1.TabIndex = 10;
			this.checkBox_vehicleWithKilometers_view1.Text = TextResources.GetText(619, "Fahrzeug mit Kilometern");
			// 
			// checkBox_correctDrivePeriod_view1
			// 
			this.checkBox_correctDrivePeriod_view1.Location = new System.Drawing.Point(8, 120);
			this.checkBox_correctDrivePeriod_view1.Name = "checkBox_correctDrivePeriod_view1";
			this.checkBox_correctDrivePeriod_view1.Size = new System.Drawing.Size(168, 16);
			this.checkBox_correctDrivePeriod_view1.TabIndex = 9;
			this.checkBox_correctDrivePeriod_view1.Text = TextResources.GetText(620, "Korrektur Lenkperiode");
			this.checkBox_correctDrivePeriod_view1.Visible = false;
			// 
			// checkBox_pausesAsWorkTime_view1
			// 
			this.checkBox_pausesAsWorkTime_view1.Location = new System.Drawing.Point(8, 104);
			this.checkBox_pausesAsWorkTime_view1.Name = "checkBox_pausesAsWorkTime_view1";
			this.checkBox_pausesAsWorkTime_view1.Size = new System.Drawing.Size(168, 16);
			this.checkBox_pausesAsWorkTime_view1.TabIndex = 8;
			this.checkBox_pausesAsWorkTime_view1.Text = TextResources.GetText(621, "Kurzpausen als Arbeit");
			this.checkBox_pausesAsWorkTime_view1.Visible = false;
			// 
			// checkBox_showInfringementGraphs_view1
			// 
			this.checkBox_showInfringementGraphs_view1.Location = new System.Drawing.Point(8, 32);
			this.checkBox_showInfringementGraphs_view1.Name = "checkBox_showInfringementGraphs_view1";
			this.checkBox_showInfringementGraphs_view1.Size = new System.Drawing.Size(216, 16);
			this.checkBox_showInfringementGraphs_view1.TabIndex = 7;
			this.checkBox_showInfringementGraphs_view1.Text = TextResources.GetText(1513, "Übertretungen graphisch");
			// 
			// checkBox_restingTime_view1
			// 
			this.checkBox_restingTime_view1.Location = new System.Drawing.Point(8, 136);
			this.checkBox_restingTime_view1.Name = "checkBox_restingTime_view1";
			this.checkBox_restingTime_view1.Size = new System.Drawing.Size(168, 16);
			this.checkBox_restingTime_view1.TabIndex = 6;
			this.checkBox_restingTime_view1.Text = TextResources.GetText(623, "Ruhezeit");
			this.checkBox_restingTime_view1.Visible = false;
			// 
			// checkBox_steerAndWorkTimePerDay_view1
			// 
			this.checkBox_steerAndWorkTimePerDay_view1.Location = new System.Drawing.Point(144, 104);
			this.checkBox_steerAndWorkTimePerDay_view1.Name = "checkBox_steerAndWorkTimePerDay_view1";
			this.checkBox_steerAndWorkTimePerDay_view1.Size = new System.Drawing.Size(168, 16);
			this.checkBox_steerAndWorkTimePerDay_view1.TabIndex = 5;
			this.checkBox_steerAndWorkTimePerDay_view1.Text = TextResources.GetText(624, "Lenk-+Arbeitszeit/Tag");
			this.checkBox_steerAndWorkTimePerDay_view1.Visible = false;
			// 
			// checkBox_workingTimePerDay_view1
			// 
			this.checkBox_workingTimePerDay_view1.Location = new System.Drawing.Point(144, 136);
			this.checkBox_workingTimePerDay_view1.Name = "checkBox_workingTimePerDay_view1";
			this.checkBox_workingTimePerDay_view1.Size = new System.Drawing.Size(128, 16);
			this.checkBox_workingTimePerDay_view1.TabIndex = 4;
			this.checkBox_workingTimePerDay_view1.Text = TextResources.GetText(625, "Arbeitszeit/Tag");
			this.checkBox_workingTimePerDay_view1.Visible = false;
			// 
			// checkBox_driveTimePerDay_view1
			// 
			this.checkBox_driveTimePerDay_view1.Location = new System.Drawing.Point(160, 120);
			this.checkBox_driveTimePerDay_view1.Name = "checkBox_driveTimePerDay_view1";
			this.checkBox_driveTimePerDay_view1.Size = new System.Drawing.Size(104, 16);
			this.checkBox_driveTimePerDay_view1.TabIndex = 3;
			this.checkBox_driveTimePerDay_view1.Text = TextResources.GetText(626, "Lenkzeit/Tag");
			this.checkBox_driveTimePerDay_view1.Visible = false;
			// 
			// checkBox_driveTimePerPeriod_view1
			// 
			this.checkBox_driveTimePerPeriod_view1.Location = new System.Drawing.Point(152, 152);
			this.checkBox_driveTimePerPeriod_view1.Name = "checkBox_driveTimePerPeriod_view1";
			this.checkBox_driveTimePerPeriod_view1.Size = new System.Drawing.Size(128, 16);
			this.checkBox_driveTimePerPeriod_view1.TabIndex = 2;
			this.checkBox_driveTimePerPeriod_view1.Text = TextResources.GetText(627, "Lenkzeit/Lenkperiode");
			this.checkBox_driveTimePerPeriod_view1.Visible = false;
			// 
			// checkBox_drivePeriod_view1
			// 
			this.checkBox_drivePeriod_view1.Location = new System.Drawing.Point(152, 176);
			this.checkBox_drivePeriod_view1.Name = "checkBox_drivePeriod_view1";
			this.checkBox_drivePeriod_view1.Size = new System.Drawing.Size(104, 16);
			this.checkBox_drivePeriod_view1.TabIndex = 1;
			this.checkBox_drivePeriod_view1.Text = TextResources.GetText(628, "Lenkperioden");
			this.checkBox_drivePeriod_view1.Visible = false;
			// 
			// checkBox_weekOutOfScope_view1
			// 
			this.checkBox_weekOutOfScope_view1.Location = new System.Drawing.Point(8, 224);
			this.checkBox_weekOutOfScope_view1.Name = "checkBox_weekOutOfScope_view1";
			this.checkBox_weekOutOfScope_view1.Size = new System.Drawing.Size(240, 16);
			this.checkBox_weekOutOfScope_view1.TabIndex = 16;
			this.checkBox_weekOutOfScope_view1.Text = TextResources.GetText(1585, "Out of Scope anzeigen");
			// 
			// checkBox_CorrectionEvents_view1
			// 
			this.checkBox_CorrectionEvents_view1.Location = new System.Drawing.Point(8, 200);
			this.checkBox_CorrectionEvents_view1.Name = "checkBox_CorrectionEvents_view1";
			this.checkBox_CorrectionEvents_view1.Size = new System.Drawing.Size(240, 16);
			this.checkBox_CorrectionEvents_view1.TabIndex = 14;
			this.checkBox_CorrectionEvents_view1.Text = TextResources.GetText(611, "Korrekturprotokoll");
			// 
			// checkBox_weekTotal_view1
			// 
			this.checkBox_weekTotal_view1.Location = new System.Drawing.Point(8, 176);
			this.checkBox_weekTotal_view1.Name = "checkBox_weekTotal_view1";
			this.checkBox_weekTotal_view1.Size = new System.Drawing.Size(240, 16);
			this.checkBox_weekTotal_view1.TabIndex = 13;
			this.checkBox_weekTotal_view1.Text = TextResources.GetText(612, "Wochensumme");
			// 
			// checkBox_dailySums_view1
			// 
			this.checkBox_dailySums_view1.Location = new System.Drawing.Point(8, 152);
			this.checkBox_dailySums_view1.Name = "checkBox_dailySums_view1";
			this.checkBox_dailySums_view1.Size = new System.Drawing.Size(240, 16);
			this.checkBox_dailySums_view1.TabIndex = 12;
			this.checkBox_dailySums_view1.Text = TextResources.GetText(1941, "Tabellen-Darstellung");
			this.checkBox_dailySums_view1.CheckedChanged += new System.EventHandler(this.checkBox_dailySums_view1_CheckedChanged);
			// 
			// checkBox_DrivePeriodSum_view1
			// 
			this.checkBox_DrivePeriodSum_view1.Location = new System.Drawing.Point(8, 128);
			this.checkBox_DrivePeriodSum_view1.Name = "checkBox_DrivePeriodSum_view1";
			this.checkBox_DrivePeriodSum_view1.Size = new System.Drawing.Size(240, 16);
			this.checkBox_DrivePeriodSum_view1.TabIndex = 11;
			this.checkBox_DrivePeriodSum_view1.Text = TextResources.GetText(614, "Lenkperioden-Summen");
			this.checkBox_DrivePeriodSum_view1.Visible = false;
			this.checkBox_DrivePeriodSum_view1.CheckedChanged += new System.EventHandler(this.checkBox_DrivePeriodSum_view1_CheckedChanged);
			// 
			// checkBox_allDetailedEvents_view1
			// 
			this.checkBox_allDetailedEvents_view1.Location = new System.Drawing.Point(8, 104);
			this.checkBox_allDetailedEvents_view1.Name = "checkBox_allDetailedEvents_view1";
			this.checkBox_allDetailedEvents_view1.Size = new System.Drawing.Size(240, 16);
			this.checkBox_allDetailedEvents_view1.TabIndex = 10;
			this.checkBox_allDetailedEvents_view1.Text = TextResources.GetText(615, "Alle Ereignisse im Detail");
			// 
			// checkBox_infringements_view1
			// 
			this.checkBox_infringements_view1.Location = new System.Drawing.Point(8, 80);
		}
	}
}
