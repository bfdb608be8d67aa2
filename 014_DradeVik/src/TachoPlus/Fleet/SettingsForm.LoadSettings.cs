/*
 * Copies stored user settings into the controls of the settings form, one Settings.GetParam call
 * per value. The second argument to each call is the default, and its type follows the control
 * property: a string for Text, a bool for Checked, an int for SelectedIndex. Global fields are
 * filled first. Then pane_view's top-level nodes are walked in order, each given a view number
 * from 1; the keys read for a node carry that number as a suffix, and controls are matched by
 * exact type and name prefix. The remaining law, validation, backup, reminder and company fields
 * follow. The combo boxes need their items before this runs, since the lookups search Items and
 * SelectedIndex is set from stored numbers.
 */
using DradeVik.Windows.Forms;
using DradeVik.Windows.Forms.Controls;
using DradeVik.Resources;
using DradeVik.Tplus;
using System;
using System.Windows.Forms;

namespace TachoPlus.Fleet
{
	/// <summary>
	/// Eine Formular zur Einstellung der Nutzerdaten.
	/// </summary>
	public partial class SettingsForm : System.Windows.Forms.Form
	{
		#region Variables

		#endregion

		#region Methods

		//-------------------------
		private void LoadSettings()
		{

			// The default name is built from the logged-on account, e.g. user "anna" in domain
			// "OFFICE" gives "anna@OFFICE".
			this.textBox_name.Text = Settings.GetParam("name", Environment.UserName + "@" + Environment.UserDomainName);
			// These three fall back to "." rather than to an empty string, unlike most text fields
			// below.
			this.textBox_fname.Text = Settings.GetParam("fname", ".");
			this.textBox_company.Text = Settings.GetParam("company", ".");
			this.textBox_phone.Text = Settings.GetParam("phone", ".");
			// dsid has an empty default, so an unset id leaves the box blank.
			this.textBox_dsid.Text = Settings.GetParam("dsid", "");

			// Only useFax is stored. The mail button is always set to its inverse, so exactly one
			// of the pair ends up checked.
			this.radioButton_useFax.Checked = Settings.GetParam("useFax", true);
			this.radioButton_useMail.Checked = !this.radioButton_useFax.Checked;
			//set printer name
			comboBox_selectedPrinter.SelectedIndex = -1;
			// The selection is cleared first, so an empty key or a printer name missing from Items
			// leaves no printer selected. Items are compared by ToString, and the first equal
			// entry wins.
			if(Settings.GetParam("selectedPrinter", "")!="")
				for(int i=0; i<comboBox_selectedPrinter.Items.Count; i++)
					if(comboBox_selectedPrinter.Items[i].ToString() == Settings.GetParam("selectedPrinter", ""))
				{
					// The break stops at the first match, so a duplicate name later in the list is
					// never chosen.
					comboBox_selectedPrinter.SelectedIndex = i;
					break;
				}

			// Header and footer texts default to empty and are taken as stored, with no parsing.
			this.textBox_header_left.Text = Settings.GetParam("header_left", "");
			this.textBox_header_right.Text = Settings.GetParam("header_right", "");
			this.textBox_header_middle.Text = Settings.GetParam("header_middle", "");
						
			this.textBox_footer_left.Text = Settings.GetParam("footer_left", "");
			this.textBox_footer_right.Text = Settings.GetParam("footer_right", "");
			this.textBox_footer_middle.Text = Settings.GetParam("footer_middle", "");

			// Border widths stay text here; nothing converts or range-checks them in this method.
			this.textBox_border_top.Text = Settings.GetParam("border_top", "");
			this.textBox_border_bottom.Text = Settings.GetParam("border_bottom", "");
			this.textBox_border_right.Text = Settings.GetParam("border_right", "");
			this.textBox_border_left.Text = Settings.GetParam("border_left", "");

			// As with fax and mail, only landscape and printSW are stored, and portrait and color
			// are derived as their inverses.
			this.radioButton_landscape.Checked = Settings.GetParam("landscape", false);
			this.radioButton_portrait.Checked = !this.radioButton_landscape.Checked;
			this.radioButton_printSW.Checked = Settings.GetParam("printSW", false);
			this.radioButton_printColor.Checked = !this.radioButton_printSW.Checked;

			// The language is matched on the first three characters of CurrentLangCode and of each
			// LANGS entry, and position i in LANGS is taken as item i of comboBox_lang. If nothing
			// matches, the combo keeps its current selection. A code shorter than three characters
			// makes Substring throw.
			for(int i=0; i<TextResources.LANGS.Length; i++)
				if(TextResources.CurrentLangCode.Substring(0,3).Equals(TextResources.LANGS[i].Substring(0,3)))
			{
				comboBox_lang.SelectedIndex = i;
				break;
			}

			// A stored index beyond the combo's item count would throw here, because this call is
			// outside the later try block.
			comboBox_DefaultViewMode.SelectedIndex = Settings.GetParam("DefaultViewMode_idx", 0);

			// view_i counts the top-level pane nodes from 1 and is bumped after each one, so the
			// third node reads keys such as "title_view3" and "showTitle_view3".
			int view_i = 1;
			foreach (PaneNode pn in pane_view.PaneNodes)
			{
				// Only the first child of each PropertyPane is searched, and only its direct
				// children. GetType() is compared exactly, so a control of a derived class is
				// passed over.
				foreach (System.Windows.Forms.Control ctrl in pn.PropertyPane.Controls[0].Controls)
				{
					System.Type type = ctrl.GetType();
					// The default title is the node text after its last colon, trimmed, e.g. "A:
					// Week" gives "Week". With no colon, LastIndexOf returns -1, the start becomes
					// 0 and the whole text is used. Every TextBox in this pane gets this same
					// title key.
					if (type == typeof(TextBox))
						((TextBox)ctrl).Text = Settings.GetParam("title_view" + view_i.ToString(), pn.Text.Substring(pn.Text.LastIndexOf(":") + 1).Trim());
					else if (type == typeof(CheckBox))
					{
						// Checkboxes are told apart by name prefix. One whose name matches none of
						// these keeps its current state.
						if (ctrl.Name.StartsWith("checkBox_showTitle_view"))
							((CheckBox)ctrl).Checked = Settings.GetParam("showTitle_view" + view_i.ToString(), true);
						else if (ctrl.Name.StartsWith("checkBox_showCaseId_view"))
							((CheckBox)ctrl).Checked = Settings.GetParam("showCaseId_view" + view_i.ToString(), true);
						else if (ctrl.Name.StartsWith("checkBox_showNameAndCardId_view"))
							((CheckBox)ctrl).Checked = Settings.GetParam("showNameAndCardId_view" + view_i.ToString(), true);
						else if (ctrl.Name.StartsWith("checkBox_showVehicleCollection_view"))
							((CheckBox)ctrl).Checked = Settings.GetParam("showVehicleCollection_view" + view_i.ToString(), false);
						else if (ctrl.Name.StartsWith("checkBox_showVUSpeed_view"))
							((CheckBox)ctrl).Checked = Settings.GetParam("showVUSpeed_view" + view_i.ToString(), true);
						else if (ctrl.Name.StartsWith("checkBox_showVehicleDetail_view"))
							((CheckBox)ctrl).Checked = Settings.GetParam("showVehicleDetail_view" + view_i.ToString(), false);
					}
				}
				// Child nodes share the parent's view number and are routed by the name of their
				// PropertyPane: layout, rows or print. Any other child pane is skipped.
				foreach (PaneNode pn2 in pn.PaneNodes)
				{
					if (pn2.PropertyPane.Name.StartsWith("pane_layout_view"))
					{
						foreach (System.Windows.Forms.Control ctrl2 in pn2.PropertyPane.Controls[0].Controls)
						{
							System.Type type2 = ctrl2.GetType();
							// Every ComboBox in the layout pane reads the same dayCount index,
							// default 8. The combo must therefore hold at least nine items, or
							// SelectedIndex throws.
							if (type2 == typeof(ComboBox))
								((ComboBox)ctrl2).SelectedIndex = Settings.GetParam("dayCount_view" + view_i.ToString() + "_idx", 8);
							else if (type2 == typeof(CheckBox))
							{
								// These keys drop the "checkBox_" part of the control name, e.g.
								// "checkBox_weekTotal_view2" reads "weekTotal_view2".
								if (ctrl2.Name.StartsWith("checkBox_dailyGraphic_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("dailyGraphic_view" + view_i.ToString(), true);
								else if (ctrl2.Name.StartsWith("checkBox_infringements_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("infringements_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkBox_allDetailedEvents_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("allDetailedEvents_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("DrivePeriodSum_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("DrivePeriodSum_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkBox_dailySums_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("dailySums_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkBox_weekTotal_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("weekTotal_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkBox_CorrectionEvents_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("CorrectionEvents_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkBox_weekOutOfScope_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("weekOutOfScope_view" + view_i.ToString(), true);

							}
							else if (type2 == typeof(DropDownPanel))
							{
								// Only the panel's direct children are read; a CheckBox nested
								// deeper inside the panel is not reached.
								foreach (Control ctrl3 in ctrl2.Controls)
									if (ctrl3.GetType() == typeof(CheckBox))
								{
									if (ctrl3.Name.StartsWith("checkBox_drivePeriod_view"))
										((CheckBox)ctrl3).Checked = Settings.GetParam("drivePeriod_view" + view_i.ToString(), true);
									else if (ctrl3.Name.StartsWith("checkBox_driveTimePerPeriod_view"))
										((CheckBox)ctrl3).Checked = Settings.GetParam("driveTimePerPeriod_view" + view_i.ToString(), true);
									else if (ctrl3.Name.StartsWith("checkBox_driveTimePerDay_view"))
										((CheckBox)ctrl3).Checked = Settings.GetParam("driveTimePerDay_view" + view_i.ToString(), true);
									else if (ctrl3.Name.StartsWith("checkBox_workingTimePerDay_view"))
										((CheckBox)ctrl3).Checked = Settings.GetParam("workingTimePerDay_view" + view_i.ToString(), false);
									else if (ctrl3.Name.StartsWith("checkBox_steerAndWorkTimePerDay_view"))
										((CheckBox)ctrl3).Checked = Settings.GetParam("steerAndWorkTimePerDay_view" + view_i.ToString(), true);
									else if (ctrl3.Name.StartsWith("checkBox_restingTime_view"))
										((CheckBox)ctrl3).Checked = Settings.GetParam("restingTime_view" + view_i.ToString(), true);
									else if (ctrl3.Name.StartsWith("checkBox_showInfringementGraphs_view"))
										((CheckBox)ctrl3).Checked = Settings.GetParam("showInfringementGraphs_view" + view_i.ToString(), true);
									else if (ctrl3.Name.StartsWith("checkBox_pausesAsWorkTime_view"))
										((CheckBox)ctrl3).Checked = Settings.GetParam("pausesAsWorkTime_view" + view_i.ToString(), true);
									else if (ctrl3.Name.StartsWith("checkBox_correctDrivePeriod_view"))
										((CheckBox)ctrl3).Checked = Settings.GetParam("correctDrivePeriod_view" + view_i.ToString(), true);
									else if (ctrl3.Name.StartsWith("checkBox_vehicleWithKilometers_view"))
										((CheckBox)ctrl3).Checked = Settings.GetParam("vehicleWithKilometers_view" + view_i.ToString(), true);
									else if (ctrl3.Name.StartsWith("checkBox_dontShowEmptyDays_view"))
										((CheckBox)ctrl3).Checked = Settings.GetParam("dontShowEmptyDays_view" + view_i.ToString(), false);
									else if (ctrl3.Name.StartsWith("checkBox_OutOfScope_view"))
										((CheckBox)ctrl3).Checked = Settings.GetParam("OutOfScope_view" + view_i.ToString(), true);
								}
							}
						}
					}
					else if (pn2.PropertyPane.Name.StartsWith("pane_rows_view"))
					{
						// The rows pane holds only checkboxes of interest, named with the
						// "checkButton_" prefix; other controls there are ignored.
						foreach (System.Windows.Forms.Control ctrl2 in pn2.PropertyPane.Controls[0].Controls)
						{
							if (ctrl2.GetType() == typeof(CheckBox))
							{
								// Because each prefix ends in "_view", similar names stay apart.
								// "checkButton_begin_view" does not match
								// "checkButton_beginvh_view2", and
								// "checkButton_overTimeSaldo_view" does not match
								// "checkButton_overTimeSaldoLaw_view2", so the "vh" and "Law"
								// variants reach their own branches and keys.
								if (ctrl2.Name.StartsWith("checkButton_weekDay_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("weekDay_view" + view_i.ToString(), true);
								else if (ctrl2.Name.StartsWith("checkButton_begin_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("begin_view" + view_i.ToString(), true);
								else if (ctrl2.Name.StartsWith("checkButton_end_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("end_view" + view_i.ToString(), true);
								else if (ctrl2.Name.StartsWith("checkButton_driveTime_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("driveTime_view" + view_i.ToString(), true);
								else if (ctrl2.Name.StartsWith("checkButton_workTime_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("workTime_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_standByTime_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("standByTime_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_totalWorkTime_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("totalWorkTime_view" + view_i.ToString(), true);
								else if (ctrl2.Name.StartsWith("checkButton_pauses_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("pauses_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_presenceTime_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("presenceTime_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_driveInterruptTime_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("driveInterruptTime_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_optionalTime_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("optionalTime_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_optTimeType_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("optTimeType_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_abscenceTime_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("abscenceTime_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_absTimeType_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("absTimeType_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_balanceHoliday_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("balanceHoliday_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_relevantSoldTime_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("relevantSoldTime_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_shouldTime_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("shouldTime_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_overTime_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("overTime_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_overTimeSaldo_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("overTimeSaldo_view" + view_i.ToString(), false);
							    else if (ctrl2.Name.StartsWith("checkButton_overTimeSaldoLaw_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("overTimeSaldoLaw_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_vehicleDrivenKilometers_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("vehicleDrivenKilometers_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_vehicleBeginKilometers_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("vehicleBeginKilometers_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_vehicleEndKilometers_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("vehicleEndKilometers_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_vehicleKilometersAtMidnight_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("vehicleKilometersAtMidnight_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_Remarks_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("Remarks_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_vehicle_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("vehicle_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_beginvh_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("beginvh_view" + view_i.ToString(), true);
								else if (ctrl2.Name.StartsWith("checkButton_endvh_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("endvh_view" + view_i.ToString(), true);
								else if (ctrl2.Name.StartsWith("checkButton_driveTimevh_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("driveTimevh_view" + view_i.ToString(), true);
								else if (ctrl2.Name.StartsWith("checkButton_workTimevh_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("workTimevh_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_standByTimevh_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("standByTimevh_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_steerWorkStandTimevh_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("steerWorkStandTimevh_view" + view_i.ToString(), true);
								else if (ctrl2.Name.StartsWith("checkButton_pausesvh_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("pausesvh_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_presenceTimevh_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("presenceTimevh_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_vehicleDrivenKilometersvh_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("vehicleDrivenKilometersvh_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_vehicleBeginKilometersvh_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("vehicleBeginKilometersvh_view" + view_i.ToString(), false);
								else if (ctrl2.Name.StartsWith("checkButton_vehicleEndKilometersvh_view"))
									((CheckBox)ctrl2).Checked = Settings.GetParam("vehicleEndKilometersvh_view" + view_i.ToString(), false);
							}
						}
					}
					else if (pn2.PropertyPane.Name.StartsWith("pane_print_view"))
					{
						foreach (System.Windows.Forms.Control ctrl2 in pn2.PropertyPane.Controls[0].Controls)
						{
							// Every CheckBox sitting directly in the print pane reads the
							// dontPrintEmptyDays key, whatever its name.
							System.Type type2 = ctrl2.GetType();
							// For a ComboBox, the loop variable itself is not used. The named
							// field comboBox_selectedPrinter_viewN is chosen by view number
							// instead, so only views 1 to 6 have a case, and a higher view number
							// restores no printer.
							if (type2 == typeof(ComboBox))
							{
								// Unlike the global printer, the selection is not cleared first,
								// so an empty key or a failed match keeps whatever the combo
								// already shows.
								if (Settings.GetParam("selectedPrinter_view" + view_i.ToString(), "") != "")
								{
									switch (view_i)
									{
										// In each case the inner break leaves only the for loop,
										// at the first item whose ToString equals the stored name;
										// the following break ends the case.
										case 1: for (int i = 0; i < this.comboBox_selectedPrinter_view1.Items.Count; i++)
												if (this.comboBox_selectedPrinter_view1.Items[i].ToString() == Settings.GetParam("selectedPrinter_view" + view_i.ToString(), ""))
												{
													this.comboBox_selectedPrinter_view1.SelectedIndex = i;
													break;
												}
										break;
										case 2: for (int i = 0; i < this.comboBox_selectedPrinter_view2.Items.Count; i++)
												if (this.comboBox_selectedPrinter_view2.Items[i].ToString() == Settings.GetParam("selectedPrinter_view" + view_i.ToString(), ""))
												{
													this.comboBox_selectedPrinter_view2.SelectedIndex = i;
													break;
												}
										break;
										case 3: for (int i = 0; i < this.comboBox_selectedPrinter_view3.Items.Count; i++)
												if (this.comboBox_selectedPrinter_view3.Items[i].ToString() == Settings.GetParam("selectedPrinter_view" + view_i.ToString(), ""))
												{
													this.comboBox_selectedPrinter_view3.SelectedIndex = i;
													break;
												}
										break;
										case 4: for (int i = 0; i < this.comboBox_selectedPrinter_view4.Items.Count; i++)
												if (this.comboBox_selectedPrinter_view4.Items[i].ToString() == Settings.GetParam("selectedPrinter_view" + view_i.ToString(), ""))
												{
													this.comboBox_selectedPrinter_view4.SelectedIndex = i;
													break;
												}
										break;
										case 5: for (int i = 0; i < this.comboBox_selectedPrinter_view5.Items.Count; i++)
												if (this.comboBox_selectedPrinter_view5.Items[i].ToString() == Settings.GetParam("selectedPrinter_view" + view_i.ToString(), ""))
												{
													this.comboBox_selectedPrinter_view5.SelectedIndex = i;
													break;
												}
										break;
										case 6: for (int i = 0; i < this.comboBox_selectedPrinter_view6.Items.Count; i++)
												if (this.comboBox_selectedPrinter_view6.Items[i].ToString() == Settings.GetParam("selectedPrinter_view" + view_i.ToString(), ""))
												{
													this.comboBox_selectedPrinter_view6.SelectedIndex = i;
													break;
												}
										break;
									}
								}
							}
							else if (type2 == typeof(TextBox))
							{
								// The per-view header and footer texts mirror the global ones read
								// near the top, under keys ending in the view number.
								if (ctrl2.Name.StartsWith("textBox_header_left_view"))
									((TextBox)ctrl2).Text = Settings.GetParam("header_left_view" + view_i.ToString(), "");
								else if (ctrl2.Name.StartsWith("textBox_header_right_view"))
									((TextBox)ctrl2).Text = Settings.GetParam("header_right_view" + view_i.ToString(), "");
								else if (ctrl2.Name.StartsWith("textBox_header_middle_view"))
									((TextBox)ctrl2).Text = Settings.GetParam("header_middle_view" + view_i.ToString(), "");
								else if (ctrl2.Name.StartsWith("textBox_footer_left_view"))
									((TextBox)ctrl2).Text = Settings.GetParam("footer_left_view" + view_i.ToString(), "");
								else if (ctrl2.Name.StartsWith("textBox_footer_right_view"))
									((TextBox)ctrl2).Text = Settings.GetParam("footer_right_view" + view_i.ToString(), "");
								else if (ctrl2.Name.StartsWith("textBox_footer_middle_view"))
									((TextBox)ctrl2).Text = Settings.GetParam("footer_middle_view" + view_i.ToString(), "");
							}
							else if (type2 == typeof(CheckBox))
								((CheckBox)ctrl2).Checked = Settings.GetParam("dontPrintEmptyDays_view" + view_i.ToString(), false);
							else if (type2 == typeof(DropDownPanel))
							{
								// Drop-down panels in the print pane are told apart by name: one
								// holds the four border text boxes, the other holds group boxes
								// for color and orientation.
								if (ctrl2.Name.StartsWith("dropDownPanel_sideBorders_view"))
								{
									foreach (Control ctrl3 in ctrl2.Controls)
										if (ctrl3.GetType() == typeof(TextBox))
									{
										// Border values stay strings with an empty default, as in
										// the global border fields.
										if (ctrl3.Name.StartsWith("textBox_border_top_view"))
											((TextBox)ctrl3).Text = Settings.GetParam("border_top_view" + view_i.ToString(), "");
										else if (ctrl3.Name.StartsWith("textBox_border_bottom_view"))
											((TextBox)ctrl3).Text = Settings.GetParam("border_bottom_view" + view_i.ToString(), "");
										else if (ctrl3.Name.StartsWith("textBox_border_left_view"))
											((TextBox)ctrl3).Text = Settings.GetParam("border_left_view" + view_i.ToString(), "");
										else if (ctrl3.Name.StartsWith("textBox_border_right_view"))
											((TextBox)ctrl3).Text = Settings.GetParam("border_right_view" + view_i.ToString(), "");
									}
								}
								else if (ctrl2.Name.StartsWith("dropDownPanel_orientation_view"))
								{
									// Only GroupBox children of the orientation panel are
									// searched, one level down to their radio buttons.
									foreach (Control ctrl3 in ctrl2.Controls)
										if (ctrl3.GetType() == typeof(GroupBox))
									{
										if (ctrl3.Name.StartsWith("groupBox_color_view"))
										{
											foreach (Control ctrl4 in ctrl3.Controls)
												if (ctrl4.GetType() == typeof(RadioButton))
											{
												// Unlike the global settings, color and
												// black-and-white are stored as two separate keys,
												// defaulting to true and false, and each button is
												// set from its own key.
												if (ctrl4.Name.StartsWith("radioButton_printColor_view"))
													((RadioButton)ctrl4).Checked = Settings.GetParam("printColor_view" + view_i.ToString(), true);
												else if (ctrl4.Name.StartsWith("radioButton_printSW_view"))
													((RadioButton)ctrl4).Checked = Settings.GetParam("printSW_view" + view_i.ToString(), false);
											}
										}
										else if (ctrl3.Name.StartsWith("groupBox_orientation_view"))
										{
											foreach (Control ctrl4 in ctrl3.Controls)
												if (ctrl4.GetType() == typeof(RadioButton))
											{
												// Portrait and landscape per view likewise have
												// their own keys, defaulting to portrait on.
												if (ctrl4.Name.StartsWith("radioButton_portrait_view"))
													((RadioButton)ctrl4).Checked = Settings.GetParam("portrait_view" + view_i.ToString(), true);
												else if (ctrl4.Name.StartsWith("radioButton_landscape_view"))
													((RadioButton)ctrl4).Checked = Settings.GetParam("landscape_view" + view_i.ToString(), false);
											}
										}
									}
								}
							}
						}
											
					}
				}
				// This increment runs once per top-level node, after all of its child panes, which
				// keeps keys aligned with node order.
				view_i++;
			}

			// Both indices share one try, so if setting the law index throws, the country index is
			// skipped as well, and the exception is dropped.
			try
			{
				comboBox_CurrentLaw.SelectedIndex = Settings.GetParam("CurrentLaw_idx", 0);
				comboBox_Country.SelectedIndex = Settings.GetParam("Country_idx", 0);
			}
			catch {}
			// The break time and work hours are kept as "h:mm" text such as "6:00", with no
			// parsing here.
			this.textBox_drivePeriodeBreaktime.Text = Settings.GetParam("drivePeriodeBreaktime", "6:00");
			// The validation and display options are plain booleans, each with its own default.
			this.checkBox_integrateWorkTimeValidation.Checked = Settings.GetParam("integrateWorkTimeValidation", true);
			this.checkBox_doDrivePeriodCorrection.Checked = Settings.GetParam("doDrivePeriodCorrection", true);
			this.textBox_workHours.Text = Settings.GetParam("workHours", "8:00");
			this.checkBox_onlyThruMidnight.Checked = Settings.GetParam("onlyThruMidnight", true);
			this.checkBox_driveBreakCheckAllTimes.Checked = Settings.GetParam("driveBreakCheckAllTimes", false);
			this.checkBox_longInfringementTexts.Checked = Settings.GetParam("longInfringementTexts", false);
			this.checkBox_showLawTexts.Checked = Settings.GetParam("showLawTexts", true);
			this.checkBox_OptDailyRest.Checked = Settings.GetParam("OptDailyRest", false);
			this.checkBox_countStandbyAsWork.Checked = Settings.GetParam("countStandbyAsWork", false);
			this.checkBox_parseService.Checked = Settings.GetParam("parseService", false);

			// Backing up defaults to on, and the backup path defaults to empty.
			this.checkBox_BackupOnDispose.Checked = Settings.GetParam("BackupOnDispose", true);
			this.textBox_BackupPath.Text = Settings.GetParam("BackupPath", ""); ;

			// The reminder limits are loaded as strings: 21 and 14 for drivers, 90 and 45 for
			// vehicles. Nothing checks that they are numbers.
			this.textBox_todo_driver_missed_days.Text = Settings.GetParam("todo_driver_missed_days", "21"); ;
			this.textBox_todo_driver_warn_days.Text = Settings.GetParam("todo_driver_warn_days", "14"); ;
			this.textBox_todo_vehicle_missed_days.Text = Settings.GetParam("todo_vehicle_missed_days", "90"); ;
			this.textBox_todo_vehicle_warn_days.Text = Settings.GetParam("todo_vehicle_warn_days", "45"); ;

			// If compName is empty, the older "company" key is used. Its default here is "", not
			// the "." used for textBox_company, so with neither key stored this box is empty while
			// the company box shows ".".
			if (!"".Equals(Settings.GetParam("compName", "")))
				this.textBox_compName.Text = Settings.GetParam("compName", "");
			else
				this.textBox_compName.Text = Settings.GetParam("company", "");
			this.textBox_compStreetAndNumber.Text = Settings.GetParam("compStreetAndNumber", "");
			this.textBox_compPLZ.Text = Settings.GetParam("compPLZ", "");
			this.textBox_compCity.Text = Settings.GetParam("compCity", "");
			this.textBox_compCountry.Text = Settings.GetParam("compCountry", "");
			// If compTel is empty, the phone value is used instead.
			if (!"".Equals(Settings.GetParam("compTel", "")))
				this.textBox_compTel.Text = Settings.GetParam("compTel", "");
			else
				this.textBox_compTel.Text = Settings.GetParam("phone", "");
			this.textBox_compFax.Text = Settings.GetParam("compFax", "");
			// If compMail is empty, the value under the "user" key is used; that key is read
			// nowhere else in this method.
			if (!"".Equals(Settings.GetParam("compMail", "")))
				this.textBox_compMail.Text = Settings.GetParam("compMail", "");
			else
				this.textBox_compMail.Text = Settings.GetParam("user", "");

			// The signer's name and position default to empty.
			this.textBox_signName.Text = Settings.GetParam("signName", "");
			this.textBox_signPos.Text = Settings.GetParam("signPos", "");
		}
        //-------------------------
        #endregion

    }
}
