using System.Windows.Forms;
using System.Drawing;
using System;

namespace TachoPlus.Fleet
{
	public partial class SettingsForm : Form
	{
		private void InitializeComponentPart10() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
			
			// 
			// pane_Licenses
			// 
			this.pane_Licenses.Controls.Add(this.button_licenses);
			this.pane_Licenses.ImageIndex = -1;
			this.pane_Licenses.Name = "pane_Licenses";
			this.pane_Licenses.SelectedImageIndex = -1;
			this.pane_Licenses.Text = DradeVik.Resources.TextResources.GetText(761, "Lizenzen");
			// 
			// button_licenses
			// 
			this.button_licenses.Location = new System.Drawing.Point(6, 8);
			this.button_licenses.Name = "button_licenses";
			this.button_licenses.Size = new System.Drawing.Size(280, 24);
			this.button_licenses.TabIndex = 1;
			this.button_licenses.Text = DradeVik.Resources.TextResources.GetText(762, "Lizenzen erneut anzeigen");
			this.button_licenses.Click += new System.EventHandler(this.button_licenses_Click);
			// 
			// pane_about
			// 
			this.pane_about.Controls.Add(this.button_showAbout);
			this.pane_about.ImageIndex = -1;
			this.pane_about.Name = "pane_about";
			this.pane_about.SelectedImageIndex = -1;
			this.pane_about.Text = DradeVik.Resources.TextResources.GetText(668, "Versionsinfo");
			// 
			// button_showAbout
			// 
			this.button_showAbout.Location = new System.Drawing.Point(8, 8);
			this.button_showAbout.Name = "button_showAbout";
			this.button_showAbout.Size = new System.Drawing.Size(280, 24);
			this.button_showAbout.TabIndex = 0;
			this.button_showAbout.Text = DradeVik.Resources.TextResources.GetText(669, "Infofenster erneut anzeigen");
			this.button_showAbout.Click += new System.EventHandler(this.button_showAbout_Click);
			// 
			// pane_externals
			// 
			this.pane_externals.ImageIndex = -1;
			this.pane_externals.Name = "pane_externals";
			this.pane_externals.SelectedImageIndex = -1;
			this.pane_externals.Text = DradeVik.Resources.TextResources.GetText(2466, "Externe Programme");
			// 
			// checkButton_Remarks
			// 
			this.checkButton_Remarks.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkButton_Remarks.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkButton_Remarks.Location = new System.Drawing.Point(147, 120);
			this.checkButton_Remarks.Name = "checkButton_Remarks";
			this.checkButton_Remarks.Size = new System.Drawing.Size(132, 19);
			this.checkButton_Remarks.TabIndex = 101;
			this.checkButton_Remarks.Text = DradeVik.Resources.TextResources.GetText(1917, "25: Bemerkungen");
			// 
			// button_save_settings
			// 
			this.button_save_settings.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button_save_settings.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_save_settings.Location = new System.Drawing.Point(327, 484);
			this.button_save_settings.Name = "button_save_settings";
			this.button_save_settings.Size = new System.Drawing.Size(159, 28);
			this.button_save_settings.TabIndex = 20;
			this.button_save_settings.Text = DradeVik.Resources.TextResources.GetText(674, "&Speichern + schliessen");
			this.button_save_settings.Click += new System.EventHandler(this.button_save_settings_Click);
			// 
			// button_abort
			// 
			this.button_abort.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button_abort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_abort.Location = new System.Drawing.Point(209, 484);
			this.button_abort.Name = "button_abort";
			this.button_abort.Size = new System.Drawing.Size(114, 28);
			this.button_abort.TabIndex = 21;
			this.button_abort.Text = DradeVik.Resources.TextResources.GetText(675, "&Abbrechen");
			this.button_abort.Click += new System.EventHandler(this.button_abort_Click);
			// 
			// button_save_once
			// 
			this.button_save_once.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button_save_once.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_save_once.Location = new System.Drawing.Point(209, 451);
			this.button_save_once.Name = "button_save_once";
			this.button_save_once.Size = new System.Drawing.Size(277, 28);
			this.button_save_once.TabIndex = 22;
			this.button_save_once.Text = DradeVik.Resources.TextResources.GetText(1526, "&Temporär speichern + schliessen");
			this.button_save_once.Click += new System.EventHandler(this.button_save_once_Click);
			// 
			// SettingsForm
			// 
			this.ClientSize = new System.Drawing.Size(494, 522);
			this.Controls.Add(this.button_abort);
			this.Controls.Add(this.button_save_settings);
			this.Controls.Add(this.button_save_once);
			this.Controls.Add(this.PropertyTree);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(496, 352);
			this.Name = "SettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Einstellungen";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SettingsForm_Closing);
			this.Load += new System.EventHandler(this.SettingsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.PropertyTree)).EndInit();
			this.PropertyTree.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_user)).EndInit();
			this.pane_user.ResumeLayout(false);
			this.border_user.ResumeLayout(false);
			this.border_user.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pane_errorReport)).EndInit();
			this.pane_errorReport.ResumeLayout(false);
			this.border_errReport.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_smtp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pane_printer)).EndInit();
			this.pane_printer.ResumeLayout(false);
			this.border_printer.ResumeLayout(false);
			this.border_printer.PerformLayout();
			this.dropDownPanel_orientation.ResumeLayout(false);
			this.groupBox_color.ResumeLayout(false);
			this.groupBox_color.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW)).EndInit();
			this.groupBox_orientation.ResumeLayout(false);
			this.groupBox_orientation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait)).EndInit();
			this.dropDownPanel_sideBorders.ResumeLayout(false);
			this.dropDownPanel_sideBorders.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pane_view)).EndInit();
			this.pane_view.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_driverOverview1)).EndInit();
			this.pane_driverOverview1.ResumeLayout(false);
			this.border_view1.ResumeLayout(false);
			this.border_view1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pane_layout_view1)).EndInit();
			this.pane_layout_view1.ResumeLayout(false);
			this.border_layout_view1.ResumeLayout(false);
			this.dropDownPanel_dailyGrapicSettings_view1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_rows_view1)).EndInit();
			this.pane_rows_view1.ResumeLayout(false);
			this.border_rows_view1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_print_view1)).EndInit();
			this.pane_print_view1.ResumeLayout(false);
			this.border_printer_view1.ResumeLayout(false);
			this.border_printer_view1.PerformLayout();
			this.dropDownPanel_orientation_view1.ResumeLayout(false);
			this.groupBox_color_view1.ResumeLayout(false);
			this.groupBox_color_view1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor_view1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW_view1)).EndInit();
			this.groupBox_orientation_view1.ResumeLayout(false);
			this.groupBox_orientation_view1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape_view1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait_view1)).EndInit();
			this.dropDownPanel_sideBorders_view1.ResumeLayout(false);
			this.dropDownPanel_sideBorders_view1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders_view1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pane_driverOverview2)).EndInit();
			this.pane_driverOverview2.ResumeLayout(false);
			this.border_view2.ResumeLayout(false);
			this.border_view2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pane_layout_view2)).EndInit();
			this.pane_layout_view2.ResumeLayout(false);
			this.border_layout_view2.ResumeLayout(false);
			this.dropDownPanel_dailyGrapicSettings_view2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_rows_view2)).EndInit();
			this.pane_rows_view2.ResumeLayout(false);
			this.border_rows_view2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_print_view2)).EndInit();
			this.pane_print_view2.ResumeLayout(false);
			this.border_printer_view2.ResumeLayout(false);
			this.border_printer_view2.PerformLayout();
			this.dropDownPanel_orientation_view2.ResumeLayout(false);
			this.groupBox_color_view2.ResumeLayout(false);
			this.groupBox_color_view2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor_view2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW_view2)).EndInit();
			this.groupBox_orientation_view2.ResumeLayout(false);
			this.groupBox_orientation_view2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape_view2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait_view2)).EndInit();
			this.dropDownPanel_sideBorders_view2.ResumeLayout(false);
			this.dropDownPanel_sideBorders_view2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders_view2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pane_driverOverview3)).EndInit();
			this.pane_driverOverview3.ResumeLayout(false);
			this.border_view3.ResumeLayout(false);
			this.border_view3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pane_layout_view3)).EndInit();
			this.pane_layout_view3.ResumeLayout(false);
			this.border_layout_view3.ResumeLayout(false);
			this.dropDownPanel_dailyGrapicSettings_view3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_rows_view3)).EndInit();
			this.pane_rows_view3.ResumeLayout(false);
			this.border_rows_view3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_print_view3)).EndInit();
			this.pane_print_view3.ResumeLayout(false);
			this.border_printer_view3.ResumeLayout(false);
			this.border_printer_view3.PerformLayout();
			this.dropDownPanel_orientation_view3.ResumeLayout(false);
			this.groupBox_color_view3.ResumeLayout(false);
			this.groupBox_color_view3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor_view3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW_view3)).EndInit();
			this.groupBox_orientation_view3.ResumeLayout(false);
			this.groupBox_orientation_view3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape_view3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait_view3)).EndInit();
			this.dropDownPanel_sideBorders_view3.ResumeLayout(false);
			this.dropDownPanel_sideBorders_view3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders_view3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pane_driverOverview4)).EndInit();
			this.pane_driverOverview4.ResumeLayout(false);
			this.border_view4.ResumeLayout(false);
			this.border_view4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pane_layout_view4)).EndInit();
			this.pane_layout_view4.ResumeLayout(false);
			this.border_layout_view4.ResumeLayout(false);
			this.dropDownPanel_dailyGrapicSettings_view4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_rows_view4)).EndInit();
			this.pane_rows_view4.ResumeLayout(false);
			this.border_rows_view4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_print_view4)).EndInit();
			this.pane_print_view4.ResumeLayout(false);
			this.border_printer_view4.ResumeLayout(false);
			this.border_printer_view4.PerformLayout();
			this.dropDownPanel_orientation_view4.ResumeLayout(false);
			this.groupBox_color_view4.ResumeLayout(false);
			this.groupBox_color_view4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor_view4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW_view4)).EndInit();
			this.groupBox_orientation_view4.ResumeLayout(false);
			this.groupBox_orientation_view4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape_view4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait_view4)).EndInit();
			this.dropDownPanel_sideBorders_view4.ResumeLayout(false);
			this.dropDownPanel_sideBorders_view4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders_view4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pane_driverOverview5)).EndInit();
			this.pane_driverOverview5.ResumeLayout(false);
			this.border_view5.ResumeLayout(false);
			this.border_view5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pane_layout_view5)).EndInit();
			this.pane_layout_view5.ResumeLayout(false);
			this.border_layout_view5.ResumeLayout(false);
			this.dropDownPanel_dailyGrapicSettings_view5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_rows_view5)).EndInit();
			this.pane_rows_view5.ResumeLayout(false);
			this.border_rows_view5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_print_view5)).EndInit();
			this.pane_print_view5.ResumeLayout(false);
			this.border_printer_view5.ResumeLayout(false);
			this.border_printer_view5.PerformLayout();
			this.dropDownPanel_orientation_view5.ResumeLayout(false);
			this.groupBox_color_view5.ResumeLayout(false);
			this.groupBox_color_view5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor_view5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW_view5)).EndInit();
			this.groupBox_orientation_view5.ResumeLayout(false);
			this.groupBox_orientation_view5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape_view5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait_view5)).EndInit();
			this.dropDownPanel_sideBorders_view5.ResumeLayout(false);
			this.dropDownPanel_sideBorders_view5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders_view5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pane_driverOverview6)).EndInit();
			this.pane_driverOverview6.ResumeLayout(false);
			this.border_view6.ResumeLayout(false);
			this.border_view6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pane_layout_view6)).EndInit();
			this.pane_layout_view6.ResumeLayout(false);
			this.border_layout_view6.ResumeLayout(false);
			this.dropDownPanel_dailyGrapicSettings_view6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_rows_view6)).EndInit();
			this.pane_rows_view6.ResumeLayout(false);
			this.border_rows_view6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_print_view6)).EndInit();
			this.pane_print_view6.ResumeLayout(false);
			this.border_printer_view6.ResumeLayout(false);
			this.border_printer_view6.PerformLayout();
			this.dropDownPanel_orientation_view6.ResumeLayout(false);
			this.groupBox_color_view6.ResumeLayout(false);
			this.groupBox_color_view6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printColor_view6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_printSW_view6)).EndInit();
			this.groupBox_orientation_view6.ResumeLayout(false);
			this.groupBox_orientation_view6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_landscape_view6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_portrait_view6)).EndInit();
			this.dropDownPanel_sideBorders_view6.ResumeLayout(false);
			this.dropDownPanel_sideBorders_view6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox_sideBorders_view6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pane_infringements)).EndInit();
			this.pane_infringements.ResumeLayout(false);
			this.border_infringements.ResumeLayout(false);
			this.border_infringements.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pane_DB)).EndInit();
			this.pane_DB.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_reorg)).EndInit();
			this.pane_reorg.ResumeLayout(false);
			this.pane_reorg.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pane_Backup)).EndInit();
			this.pane_Backup.ResumeLayout(false);
			this.pane_Backup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pane_Todo)).EndInit();
			this.pane_Todo.ResumeLayout(false);
			this.pane_Todo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pane_attestation)).EndInit();
			this.pane_attestation.ResumeLayout(false);
			this.groupBox_signer.ResumeLayout(false);
			this.groupBox_signer.PerformLayout();
			this.group_company.ResumeLayout(false);
			this.group_company.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pane_Licenses)).EndInit();
			this.pane_Licenses.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_about)).EndInit();
			this.pane_about.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pane_externals)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
