/*
 * Edits a tariff model, document language, law and five user properties for a group, driver or
 * vehicle, each as a label, combo box and "take from parent group" check box. A FillForm overload
 * first runs InitForm to bind the combo lists and apply licence limits, then loads the entity's
 * values and its parent group's values into _prop and _parentProp and lays them out with FillProp.
 * A label's Enabled flag is the shared switch: InitForm, InitProp and InitTariffmodel set it,
 * FillProp turns it into the enabled state of the check box and combo, and ParseForm only writes
 * settings whose check box is enabled. A stored 0 means the value is taken from the parent group.
 * When a MultiProvider is set through InitMultiDriver or InitMultiVehicle before filling, it takes
 * part in filling, editing and writing the combos.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GaltaFen.DataContract.Logging;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Fleet;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Sets;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.TPlus.Common.Language;
using DradeVik.Windows.Forms.Controls;
using TachoPlus.Infringements;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using TachoPlus.SharedControls;
using TPlus.Wrapper.Logging;

namespace DradeVik.Tplus.controls
{
	public class PropControl : UserControl
	{
		/// <summary>
		/// Supplies the lists for the language, law and property combos and the property names;
		/// recreated by every InitForm.
		/// </summary>
		private PropSetBinder _propSet;

		/// <summary>
		/// Values of the edited group, driver or vehicle, where 0 in a field means the value is
		/// inherited. InitForm resets it to an empty item and each FillForm replaces it.
		/// </summary>
		private PropItem _prop;

		/// <summary>
		/// Values of the parent group; shown greyed out in any combo whose inherit check box is
		/// ticked.
		/// </summary>
		private PropItem _parentProp;

		/// <summary>
		/// Source of the tariff model table bound to comboBox_Tariffmodel.
		/// </summary>
		private TariffSet _tariffSet;

		private string _connectionString;

		/// <summary>
		/// Set by InitMultiDriver or InitMultiVehicle. While it is null, every multi branch below
		/// is skipped and the control edits a single entity.
		/// </summary>
		private MultiProvider _multi;

		/// <summary>
		/// True only when a provider is set and reports multi mode. ParseForm then writes the three
		/// logged settings only for combos the provider returns a value for.
		/// </summary>
		private bool IsMulti => _multi != null && _multi.IsMulti;

		/// <summary>
		/// Re-entrancy guard for Law_Changed. Its call to FillProp changes the law check box and
		/// combo, which raises the same handler again.
		/// </summary>
		private bool _inLaw_Changed;

		private int previousSelectedIndex = -1;

		private IContainer components;
		private GroupBox groupBox_Global;
		private Label label7;
		private CheckBox checkBox_Prop2;
		private CheckBox checkBox_Prop1;
		private CheckBox checkBox_Prop0;
		private CheckBox checkBox_Law;
		private CheckBox checkBox_Lang;
		private Label label_Lang;
		private ComboBoxToolTip comboBox_Lang;
		private Label label_Prop2;
		private ComboBoxToolTip comboBox_Prop2;
		private Label label_Prop1;
		private ComboBoxToolTip comboBox_Prop1;
		private Label label_Prop0;
		private ComboBoxToolTip comboBox_Prop0;
		private Label label_Law;
		private ComboBoxToolTip comboBox_Law;
		private CheckBox checkBox_Prop4;
		private Label label_Prop4;
		private ComboBoxToolTip comboBox_Prop4;
		private CheckBox checkBox_Prop3;
		private Label label_Prop3;
		private ComboBoxToolTip comboBox_Prop3;
		private CheckBox checkBox_Tariffmodel;
		private Label label_Tariffmodel;
		private ComboBoxToolTip comboBox_Tariffmodel;
		private Panel panelContent;

		/// <summary>
		/// Raised after each edit of any setting, with the affected combo as sender.
		/// </summary>
		public event EventHandler Edited;

		public PropControl()
		{
			InitializeComponent();
		}

		public void InitMultiDriver(MultiProvider multi)
		{
			// Stored before the process check, so FillProp and ControlEdited use the provider even
			// when no combos are registered below. Call this before FillForm, because FillProp
			// reads _multi.
			_multi = multi;
			// ReSharper disable once PossibleNullReferenceException
			if (Process.GetCurrentProcess().ProcessName == "devenv")
			{
				// Inside a host process named devenv, the provider is kept but nothing is
				// registered.
				return;
			}

			_multi.AddControl(comboBox_Tariffmodel, DriverItem.ColumnNameOf("Tariffmodel"), true);
			_multi.AddControl(comboBox_Lang, DriverItem.ColumnNameOf("Lang"), true);
			_multi.AddControl(comboBox_Law, DriverItem.ColumnNameOf("Law"), true);

			_multi.AddControl(comboBox_Prop0, DriverItem.ColumnNameOf("Prop0"), true);
			_multi.AddControl(comboBox_Prop1, DriverItem.ColumnNameOf("Prop1"), true);
			_multi.AddControl(comboBox_Prop2, DriverItem.ColumnNameOf("Prop2"), true);
			_multi.AddControl(comboBox_Prop3, DriverItem.ColumnNameOf("Prop3"), true);
			_multi.AddControl(comboBox_Prop4, DriverItem.ColumnNameOf("Prop4"), true);
		}

		/// <summary>
		/// Works like InitMultiDriver but uses vehicle column names and registers no language or
		/// law combo; FillForm(Vehicle) disables those rows.
		/// </summary>
		public void InitMultiVehicle(MultiProvider multi)
		{
			_multi = multi;
			// ReSharper disable once PossibleNullReferenceException
			if (Process.GetCurrentProcess().ProcessName == "devenv")
			{
				return;
			}

			_multi.AddControl(comboBox_Tariffmodel, VehicleItem.ColumnNameOf("Tariffmodel"), true);

			_multi.AddControl(comboBox_Prop0, VehicleItem.ColumnNameOf("Prop0"), true);
			_multi.AddControl(comboBox_Prop1, VehicleItem.ColumnNameOf("Prop1"), true);
			_multi.AddControl(comboBox_Prop2, VehicleItem.ColumnNameOf("Prop2"), true);
			_multi.AddControl(comboBox_Prop3, VehicleItem.ColumnNameOf("Prop3"), true);
			_multi.AddControl(comboBox_Prop4, VehicleItem.ColumnNameOf("Prop4"), true);
		}

		/// <summary>
		/// Builds fresh binders and empty items, binds every list and sets each label's Enabled
		/// flag, which FillProp later turns into the editable state. Each FillForm calls this
		/// first, so values from an earlier fill are discarded.
		/// </summary>
		public void InitForm()
		{
			_connectionString = MainProperties.ConnectionString;
			// InitTariffmodel enables label_Tariffmodel only when models exist; the licence check
			// below can only disable it further.
			InitTariffmodel();

			_propSet = new PropSetBinder();
			_prop = new PropItem(_connectionString);
			_parentProp = new PropItem(_connectionString);

			_propSet.BindLangValues(comboBox_Lang);
			label_Lang.Enabled = true;
			_propSet.BindLawValues(comboBox_Law);
			label_Law.Enabled = true;

			// Indexes 0 to 4 must each have a row in the props table. InitProp hides a row whose
			// property has no values.
			InitProp(label_Prop0, comboBox_Prop0, checkBox_Prop0, 0);
			InitProp(label_Prop1, comboBox_Prop1, checkBox_Prop1, 1);
			InitProp(label_Prop2, comboBox_Prop2, checkBox_Prop2, 2);
			InitProp(label_Prop3, comboBox_Prop3, checkBox_Prop3, 3);
			InitProp(label_Prop4, comboBox_Prop4, checkBox_Prop4, 4);

			groupBox_Global.Enabled = true;

			// Without either licence flag, law and the five properties become read-only: FillProp
			// disables their check boxes and combos, and ParseForm skips them. Language stays
			// editable.
			if (!LicenceFlags.IsEnterprise && !LicenceFlags.IsPoliceControl)
			{
				label_Law.Enabled = false;
				label_Prop0.Enabled = false;
				label_Prop1.Enabled = false;
				label_Prop2.Enabled = false;
				label_Prop3.Enabled = false;
				label_Prop4.Enabled = false;
				// The tariff model (the supplements of each tariff) stays available only when the
				// supplements option is licensed.
				if (!LicenceUtils.AllowOptions(Licence.OptionCategory.Supplements))
				{
					label_Tariffmodel.Enabled = false;
				}
			}
		}

		public void FillForm(Group group)
		{
			InitForm();
			_prop = new PropItem(group, _connectionString);
			// A group without a parent gets parent id 0 through GetValueOrDefault.
			_parentProp = new PropItem(group.Parent.GetValueOrDefault(), _connectionString);
			Fill();
		}

		/// <summary>Initializes the PropControl for a driver</summary>
		/// <param name="driver">The driver to control</param>
		/// <param name="parentid">The driver's parent group</param>
		public void FillForm(Driver driver, long parentid)
		{
			InitForm();
			_prop = new PropItem(driver, _connectionString);
			_parentProp = new PropItem(parentid, _connectionString);
			Fill();
		}

		public void FillForm(Vehicle vehicle, long parentid)
		{
			InitForm();
			// Language and law labels are disabled after InitForm, so Fill leaves those rows
			// disabled; ParseForm(Vehicle) has no language or law step either.
			label_Lang.Enabled = false;
			label_Law.Enabled = false;
			_prop = new PropItem(vehicle, _connectionString);
			_parentProp = new PropItem(parentid, _connectionString);
			Fill();
		}

		private void Fill()
		{
			// The combos are filled from the stored values before the defaults at the end are
			// applied. An inherited language or law therefore still shows as inherited, even
			// though _prop then carries a default.
			FillProp(label_Tariffmodel, comboBox_Tariffmodel, checkBox_Tariffmodel, _prop.Tariffmodel, _parentProp.Tariffmodel);

			FillProp(label_Lang, comboBox_Lang, checkBox_Lang, _prop.Lang, _parentProp.Lang);
			FillProp(label_Law, comboBox_Law, checkBox_Law, _prop.Law, _parentProp.Law);

			FillProp(label_Prop0, comboBox_Prop0, checkBox_Prop0, _prop.Prop0, _parentProp.Prop0);
			FillProp(label_Prop1, comboBox_Prop1, checkBox_Prop1, _prop.Prop1, _parentProp.Prop1);
			FillProp(label_Prop2, comboBox_Prop2, checkBox_Prop2, _prop.Prop2, _parentProp.Prop2);
			FillProp(label_Prop3, comboBox_Prop3, checkBox_Prop3, _prop.Prop3, _parentProp.Prop3);
			FillProp(label_Prop4, comboBox_Prop4, checkBox_Prop4, _prop.Prop4, _parentProp.Prop4);

			// This default only matters later. For example, when the user clears the language box
			// and ControlEdited finds no selection, SetPropCombo selects this language.
			if (_prop.Lang == 0)
			{
				_prop.Lang = LangSelection.GetLangIdByCode(TextResources.CurrentLangCode);
			}
			if (_prop.Law == 0)
			{
				// The program's default law: the setting holds the law's id (LawSettings.StoreParLaw).
				_prop.Law = (long)LawSettings.GetDefaultLaw(MainProperties.GSetting);
			}
		}

		/// <summary>Writes the the changes into the group</summary>
		public void ParseForm(Group dest, global::TPlus.Wrapper.Logging.Logger _logger)
		{
			// A setting counts as changed when its inherit state differs from the stored one (0
			// versus ticked box), or when both are explicit and the selected id differs. Example:
			// stored 3, box clear, selection 5 logs the names of 3 and 5 and stores 5; stored 0
			// with the box ticked changes nothing.
			if (checkBox_Tariffmodel.Enabled)
			{
				if (dest.Tariffmodel == 0 != checkBox_Tariffmodel.Checked || (dest.Tariffmodel != 0 && !checkBox_Tariffmodel.Checked && (int) comboBox_Tariffmodel.SelectedValue != dest.Tariffmodel))
				{
					// In multi mode, a combo the provider returns null for is left untouched and
					// not logged.
					if (!IsMulti || _multi.GetVal(comboBox_Tariffmodel) != null)
					{
						// The old name is looked up in the bound table with the id in the first
						// column and the label in the last, so the table's column order matters.
						// An id missing from the list makes First throw. A stored 0 is logged as
						// taken from the parent group.
						LogChange logC = new LogChange(
							TextResources.GetText(2527, "Tarifmodell"),
							dest.Tariffmodel == 0 ? TextResources.GetText(8655, "Von übergordneter Gruppe") : comboBox_Tariffmodel.Items.Cast<DataRowView>().First(x => (int)x.Row.ItemArray[0] == dest.Tariffmodel).Row.ItemArray.Last().ToString(),
							checkBox_Tariffmodel.Checked ? TextResources.GetText(8655, "Von übergordneter Gruppe") : (comboBox_Tariffmodel.SelectedItem as DataRowView).Row.ItemArray.Last().ToString()
						);
						_logger.AddGroupLog(MainProperties.UserId, MainProperties.UserName, dest.IxGroup, dest.Name ?? "", LogTypes.Settings, LogLevel.Warn, LogAction.Update, logC);

						// A ticked box stores 0, meaning inherit.
						dest.Tariffmodel = checkBox_Tariffmodel.Checked ? 0 : (int) comboBox_Tariffmodel.SelectedValue;
					}
				}
			}

			// Any exception in the language step is caught and dropped. dest.Lang keeps its old
			// value if the exception comes before the assignment, and the law and property steps
			// still run.
			try
			{
				if (checkBox_Lang.Enabled)
				{
					if (dest.Lang == 0 != checkBox_Lang.Checked || (dest.Lang != 0 && !checkBox_Lang.Checked && (long)comboBox_Lang.SelectedValue != dest.Lang))
					{
						if (!IsMulti || _multi.GetVal(comboBox_Lang) != null)
						{
							LogChange logC = new LogChange(TextResources.GetText(8748, "Dokumentensprache"), dest.Lang == 0 ? TextResources.GetText(8655, "Von übergordneter Gruppe") : comboBox_Lang.Items.Cast<LangSelection>().First(x => x.DbId == dest.Lang).Name, checkBox_Lang.Checked ? TextResources.GetText(8655, "Von übergordneter Gruppe") : (comboBox_Lang.SelectedItem as LangSelection).Name);
							_logger.AddGroupLog(MainProperties.UserId, MainProperties.UserName, dest.IxGroup, dest.Name ?? "", LogTypes.Settings, LogLevel.Warn, LogAction.Update, logC);
							dest.Lang = checkBox_Lang.Checked ? 0 : (long)comboBox_Lang.SelectedValue;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			// Uses the same change test and log as the tariff model, with law items matched by Id.
			if (checkBox_Law.Enabled)
			{
				if (dest.Law == 0 != checkBox_Law.Checked || (dest.Law != 0 && !checkBox_Law.Checked && (long)comboBox_Law.SelectedValue != dest.Law))
				{
					if (!IsMulti || _multi.GetVal(comboBox_Law) != null)
					{
						LogChange logC = new LogChange(TextResources.GetText(8749, "Gesetzesgrundlage"), dest.Law == 0 ? TextResources.GetText(8655, "Von übergordneter Gruppe") : comboBox_Law.Items.Cast<LawSelection>().First(x => x.Id == dest.Law).Name, checkBox_Law.Checked ? TextResources.GetText(8655, "Von übergordneter Gruppe") : (comboBox_Law.SelectedItem as LawSelection).Name);
						_logger.AddGroupLog(MainProperties.UserId, MainProperties.UserName, dest.IxGroup, dest.Name ?? "", LogTypes.Settings, LogLevel.Warn, LogAction.Update, logC);

						dest.Law = checkBox_Law.Checked ? 0 : (long) comboBox_Law.SelectedValue;
					}
				}
			}

			// The five properties are written whenever their check box is enabled, with no change
			// test or log entry; a ticked box stores 0.
			if (checkBox_Prop0.Enabled)
			{
				dest.Prop0 = checkBox_Prop0.Checked ? 0 : (long) comboBox_Prop0.SelectedValue;
			}

			if (checkBox_Prop1.Enabled)
			{
				dest.Prop1 = checkBox_Prop1.Checked ? 0 : (long)comboBox_Prop1.SelectedValue;
			}

			if (checkBox_Prop2.Enabled)
			{
				dest.Prop2 = checkBox_Prop2.Checked ? 0 : (long)comboBox_Prop2.SelectedValue;
			}

			if (checkBox_Prop3.Enabled)
			{
				dest.Prop3 = checkBox_Prop3.Checked ? 0 : (long)comboBox_Prop3.SelectedValue;
			}

			if (checkBox_Prop4.Enabled)
			{
				dest.Prop4 = checkBox_Prop4.Checked ? 0 : (long)comboBox_Prop4.SelectedValue;
			}
		}

		/// <summary>Writes the the changes into the driver</summary>
		public void ParseForm(Driver dest, global::TPlus.Wrapper.Logging.Logger _logger)
		{
			// Follows the same steps as the group overload, but logs under the driver id and
			// "surname firstname".
			if (checkBox_Tariffmodel.Enabled)
			{
				if (dest.Tariffmodel == 0 != checkBox_Tariffmodel.Checked || (dest.Tariffmodel != 0 && !checkBox_Tariffmodel.Checked && (int) comboBox_Tariffmodel.SelectedValue != dest.Tariffmodel))
				{
					if (!IsMulti || _multi.GetVal(comboBox_Tariffmodel) != null)
					{
						LogChange logC = new LogChange(
							TextResources.GetText(2527, "Tarifmodell"),
							dest.Tariffmodel == 0 ? TextResources.GetText(8655, "Von übergordneter Gruppe") : comboBox_Tariffmodel.Items.Cast<DataRowView>().First(x => (int)x.Row.ItemArray[0] == dest.Tariffmodel).Row.ItemArray.Last().ToString(),
							checkBox_Tariffmodel.Checked ? TextResources.GetText(8655, "Von übergordneter Gruppe") : (comboBox_Tariffmodel.SelectedItem as DataRowView).Row.ItemArray.Last().ToString()
						);
						_logger.AddDriverLog(MainProperties.UserId, MainProperties.UserName, dest.IxDriver, dest.SurName + " " + dest.FirstName, LogTypes.Settings, LogLevel.Warn, LogAction.Update, logC);

						dest.Tariffmodel = checkBox_Tariffmodel.Checked ? 0 : (int) comboBox_Tariffmodel.SelectedValue;
					}
				}
			}
			// As for groups, an exception in the language step is dropped and the later steps
			// still run.
			try
			{
				if (checkBox_Lang.Enabled)
				{
					if (dest.Lang == 0 != checkBox_Lang.Checked || (dest.Lang != 0 && !checkBox_Lang.Checked && (long)comboBox_Lang.SelectedValue != dest.Lang))
					{
						if (!IsMulti || _multi.GetVal(comboBox_Lang) != null)
						{
							LogChange logC = new LogChange(TextResources.GetText(8748, "Dokumentensprache"), dest.Lang == 0 ? TextResources.GetText(8655, "Von übergordneter Gruppe") : comboBox_Lang.Items.Cast<LangSelection>().First(x => x.DbId == dest.Lang).Name, checkBox_Lang.Checked ? TextResources.GetText(8655, "Von übergordneter Gruppe") : (comboBox_Lang.SelectedItem as LangSelection).Name);
							_logger.AddDriverLog(MainProperties.UserId, MainProperties.UserName, dest.IxDriver, dest.SurName + " " + dest.FirstName, LogTypes.Settings, LogLevel.Warn, LogAction.Update, logC);
							dest.Lang = checkBox_Lang.Checked ? 0 : (long)comboBox_Lang.SelectedValue;
						}
					}
				}
			}
			catch (Exception)
			{
			}

			if (checkBox_Law.Enabled)
			{
				if (dest.Law == 0 != checkBox_Law.Checked || (dest.Law != 0 && !checkBox_Law.Checked && (long)comboBox_Law.SelectedValue != dest.Law))
				{
					if (!IsMulti || _multi.GetVal(comboBox_Law) != null)
					{
						LogChange logC = new LogChange(TextResources.GetText(8749, "Gesetzesgrundlage"), dest.Law == 0 ? TextResources.GetText(8655, "Von übergordneter Gruppe") : comboBox_Law.Items.Cast<LawSelection>().First(x => x.Id == dest.Law).Name, checkBox_Law.Checked ? TextResources.GetText(8655, "Von übergordneter Gruppe") : (comboBox_Law.SelectedItem as LawSelection).Name);
						_logger.AddDriverLog(MainProperties.UserId, MainProperties.UserName, dest.IxDriver, dest.SurName + " " + dest.FirstName, LogTypes.Settings, LogLevel.Warn, LogAction.Update, logC);

						dest.Law = checkBox_Law.Checked ? 0 : (long) comboBox_Law.SelectedValue;
					}
				}
			}

			if (checkBox_Prop0.Enabled)
			{
				dest.Prop0 = checkBox_Prop0.Checked ? 0 : (long) comboBox_Prop0.SelectedValue;
			}

			if (checkBox_Prop1.Enabled)
			{
				dest.Prop1 = checkBox_Prop1.Checked ? 0 : (long)comboBox_Prop1.SelectedValue;
			}

			if (checkBox_Prop2.Enabled)
			{
				dest.Prop2 = checkBox_Prop2.Checked ? 0 : (long)comboBox_Prop2.SelectedValue;
			}

			if (checkBox_Prop3.Enabled)
			{
				dest.Prop3 = checkBox_Prop3.Checked ? 0 : (long)comboBox_Prop3.SelectedValue;
			}

			if (checkBox_Prop4.Enabled)
			{
				dest.Prop4 = checkBox_Prop4.Checked ? 0 : (long)comboBox_Prop4.SelectedValue;
			}
		}

		/// <summary>Writes the the changes into the vehicle</summary>
		public void ParseForm(Vehicle dest, global::TPlus.Wrapper.Logging.Logger _logger)
		{
			// Vehicles carry only the tariff model and the five properties; the tariff model is
			// the only one logged.
			if (checkBox_Tariffmodel.Enabled)
			{
				if (dest.Tariffmodel == 0 != checkBox_Tariffmodel.Checked || (dest.Tariffmodel != 0 && !checkBox_Tariffmodel.Checked && (int) comboBox_Tariffmodel.SelectedValue != dest.Tariffmodel))
				{
					if (!IsMulti || _multi.GetVal(comboBox_Tariffmodel) != null)
					{
						LogChange logC = new LogChange(
							TextResources.GetText(2527, "Tarifmodell"),
							dest.Tariffmodel == 0 ? TextResources.GetText(8655, "Von übergordneter Gruppe") : comboBox_Tariffmodel.Items.Cast<DataRowView>().First(x => (int)x.Row.ItemArray[0] == dest.Tariffmodel).Row.ItemArray.Last().ToString(),
							checkBox_Tariffmodel.Checked ? TextResources.GetText(8655, "Von übergordneter Gruppe") : (comboBox_Tariffmodel.SelectedItem as DataRowView).Row.ItemArray.Last().ToString()
						);
						_logger.AddVehicleLog(MainProperties.UserId, MainProperties.UserName, dest.IxVehicle, dest.Labelling ?? "", LogTypes.Settings, LogLevel.Warn, LogAction.Update, logC);
						dest.Tariffmodel = checkBox_Tariffmodel.Checked ? 0 : (int) comboBox_Tariffmodel.SelectedValue;
					}
				}
			}

			if (checkBox_Prop0.Enabled)
			{
				dest.Prop0 = checkBox_Prop0.Checked ? 0 : (long) comboBox_Prop0.SelectedValue;
			}

			if (checkBox_Prop1.Enabled)
			{
				dest.Prop1 = checkBox_Prop1.Checked ? 0 : (long)comboBox_Prop1.SelectedValue;
			}

			if (checkBox_Prop2.Enabled)
			{
				dest.Prop2 = checkBox_Prop2.Checked ? 0 : (long)comboBox_Prop2.SelectedValue;
			}

			if (checkBox_Prop3.Enabled)
			{
				dest.Prop3 = checkBox_Prop3.Checked ? 0 : (long)comboBox_Prop3.SelectedValue;
			}

			if (checkBox_Prop4.Enabled)
			{
				dest.Prop4 = checkBox_Prop4.Checked ? 0 : (long)comboBox_Prop4.SelectedValue;
			}
		}

		/// <summary>Fills a prop combobox, checkbox and label</summary>
		/// <param name="lb">Label</param>
		/// <param name="cb">Combobox</param>
		/// <param name="chk">Checkbox</param>
		/// <param name="val">Value</param>
		/// <param name="parentval">Value of the parent group</param>
		private void FillProp(Label lb, ComboBox cb, CheckBox chk, long val, long parentval)
		{
			// A disabled label marks the setting as unavailable (unlicensed, no values, or a
			// vehicle's language or law). The check box and combo are disabled, and the combo's
			// selection is left as binding set it.
			if (!lb.Enabled)
			{
				chk.Enabled = false;
				cb.Enabled = false;
				return;
			}

			chk.Enabled = true;
			cb.Enabled = true;

			// When the provider's SetControl returns true, the entity's own value is dropped, so
			// SetPropCombo falls back to the parent value.
			if (_multi != null && _multi.SetControl(cb))
			{
				val = 0;
			}

			// The check box follows whatever enabled state the combo has after SetControl.
			chk.Enabled = cb.Enabled;

			// In multi mode the tick is left as it is. Otherwise a stored 0 ticks it, e.g. Prop2 =
			// 0 shows the parent's Prop2 greyed out.
			if (_multi == null || !_multi.IsMulti)
			{
				chk.Checked = !cb.Enabled || val == 0;
			}

			SetPropCombo(cb, !chk.Checked, val, parentval);
		}

		/// <summary>Fills a prop combobox</summary>
		/// <param name="cb">Combobox</param>
		/// <param name="enabled">Value of the check-box</param>
		/// <param name="val">Value</param>
		/// <param name="parentval">Value of the parent group</param>
		private void SetPropCombo(ComboBox cb, bool enabled, long val, long parentval)
		{
			// When inheriting, the combo shows the parent value, or stays blank if the parent has
			// none. When editing, it shows the own value, else the parent value, else the first
			// item, else blank. Example: own 0 and parent 7 selects 7 in both states; own 0 and
			// parent 0 while editing picks index 0.
			cb.Enabled = enabled;
			if (!enabled)
			{
				val = parentval;
				if (val == 0)
				{
					cb.SelectedIndex = -1;
					cb.Text = "";
				}
				else
				{
					// Setting SelectedValue can raise SelectedIndexChanged, so the setting's
					// _Changed handler may run during filling.
					cb.SelectedValue = val;
				}

				return;
			}

			if (val == 0)
			{
				val = parentval;
			}

			if (val == 0)
			{
				if (cb.Items.Count > 0)
				{
					cb.SelectedIndex = 0;
				}
				else
				{
					cb.SelectedIndex = -1;
					cb.Text = "";
				}
			}
			else
			{
				cb.SelectedValue = val;
			}
		}

		/// <summary>Should be called if the edit-state of the combobox has changed</summary>
		/// <param name="cb">Combobox</param>
		/// <param name="enabled">Value of the check-box</param>
		/// <param name="val">Value</param>
		/// <param name="parentval">Value of the parent group</param>
		private void ControlEdited(ComboBox cb, bool enabled, long val, long parentval)
		{
			// When the user clears the inherit box, an existing selection is kept. Only when there
			// is none, or when the box is ticked, is the combo recomputed from the stored and
			// parent values.
			if (enabled && cb.SelectedValue != null)
			{
				cb.Enabled = enabled;
			}
			else
			{
				SetPropCombo(cb, enabled, val, parentval);
			}
			if (_multi != null)
			{
				// The provider receives the selected id as text, or "0" while the setting is
				// inherited.
				_multi.ControlEdited(cb, enabled ? cb.SelectedValue.ToString() : "0");
			}
			if (Edited != null && Edited.GetInvocationList().Length > 0)
			{
				// Sent with the combo as sender, so listeners can tell which setting changed.
				Edited(cb, new EventArgs());
			}
		}

		/// <summary>Sets up all tariffmodel elements</summary>
		private void InitTariffmodel()
		{
			_tariffSet = new TariffSet(MainProperties.ConnectionString);

			// DisplayMember and ValueMember are set before DataSource, so SelectedValue yields the
			// id column that ParseForm casts to int.
			comboBox_Tariffmodel.DisplayMember = "label";
			comboBox_Tariffmodel.ValueMember = "id";
			comboBox_Tariffmodel.DataSource = _tariffSet.Tariffmodels.Table;

			// With no tariff models the label stays disabled, so FillProp disables the whole row.
			bool enabled = comboBox_Tariffmodel.Items.Count > 0;
			label_Tariffmodel.Enabled = enabled;
		}

		/// <summary>Sets up a single prop element</summary>
		/// <param name="lb">Label</param>
		/// <param name="cb">Combobox</param>
		/// <param name="chk">Checkbox</param>
		/// <param name="index">Index of the property</param>
		private void InitProp(Label lb, ComboBox cb, CheckBox chk, int index)
		{
			// The props table row at this index supplies the label text; a missing row throws.
			lb.Text = _propSet.Props.Rows[index]["name"].ToString();
			_propSet.BindPropValues(cb, index);
			// A property without values is hidden and disabled, so FillProp and ParseForm skip it.
			bool enabled = cb.Items.Count > 0;
			lb.Visible = enabled;
			cb.Visible = enabled;
			chk.Visible = enabled;
			lb.Enabled = enabled;
		}

		/// <summary>
		/// Wired to both the check box and the combo, so ticking the box and choosing an item both
		/// go through ControlEdited. The null check covers events raised before the first FillForm.
		/// </summary>
		private void Tariffmodel_Changed(object sender, EventArgs e)
		{
			if (_prop != null && _parentProp != null)
			{
				ControlEdited(comboBox_Tariffmodel, !checkBox_Tariffmodel.Checked, _prop.Tariffmodel, _parentProp.Tariffmodel);
			}
		}

		private void Lang_Changed(object sender, EventArgs e)
		{
			if (_prop != null && _parentProp != null)
			{
				ControlEdited(comboBox_Lang, !checkBox_Lang.Checked, _prop.Lang, _parentProp.Lang);
			}
		}

		private void Law_Changed(object sender, EventArgs e)
		{
			// Stops the nested call caused by FillProp below.
			if (_inLaw_Changed)
			{
				return;
			}

			_inLaw_Changed = true;
			// While the law is not inherited, a missing or locked law selection is undone by
			// reloading the stored and parent laws through FillProp.
			if (!checkBox_Law.Checked)
			{
				LawSelection selection = comboBox_Law.SelectedItem as LawSelection;
				if (selection == null || selection.Locked)
				{
					FillProp(label_Law, comboBox_Law, checkBox_Law, _prop.Law, _parentProp.Law);
				}
			}

			if (_prop != null && _parentProp != null)
			{
				ControlEdited(comboBox_Law, !checkBox_Law.Checked, _prop.Law, _parentProp.Law);
			}
			// Cleared only on normal return; an exception thrown above would leave the guard set
			// and block later law events.
			_inLaw_Changed = false;
		}

		private void comboBox_Law_SelectedValueChanged(object sender, EventArgs e)
		{
			var comboBox = (ComboBoxToolTip) sender;
			previousSelectedIndex = comboBox.SelectedIndex;
		}

		private void Prop0_Changed(object sender, EventArgs e)
		{
			if (_prop != null && _parentProp != null)
			{
				ControlEdited(comboBox_Prop0, !checkBox_Prop0.Checked, _prop.Prop0, _parentProp.Prop0);
			}

			setPropLog(comboBox_Prop0, TextResources.GetText(2080, "Benutzerwert1"));
		}

		private void Prop1_Changed(object sender, EventArgs e)
		{
			if (_prop != null && _parentProp != null)
			{
				ControlEdited(comboBox_Prop1, !checkBox_Prop1.Checked, _prop.Prop1, _parentProp.Prop1);
			}

			setPropLog(comboBox_Prop1, TextResources.GetText(2078, "Benutzerwert2"));
		}

		private void Prop2_Changed(object sender, EventArgs e)
		{
			if (_prop != null && _parentProp != null)
			{
				ControlEdited(comboBox_Prop2, !checkBox_Prop2.Checked, _prop.Prop2, _parentProp.Prop2);
			}

			setPropLog(comboBox_Prop2, TextResources.GetText(2076, "Benutzereigenschaft 3"));
		}

		private void Prop3_Changed(object sender, EventArgs e)
		{
			if (_prop != null && _parentProp != null)
			{
				ControlEdited(comboBox_Prop3, !checkBox_Prop3.Checked, _prop.Prop3, _parentProp.Prop3);
			}

			setPropLog(comboBox_Prop3, TextResources.GetText(2080, "Benutzerwert1"));
		}

		private void Prop4_Changed(object sender, EventArgs e)
		{
			if (_prop != null && _parentProp != null)
			{
				ControlEdited(comboBox_Prop4, !checkBox_Prop4.Checked, _prop.Prop4, _parentProp.Prop4);
			}

			setPropLog(comboBox_Prop4, TextResources.GetText(2072, "Benutzereigenschaft 4"));
		}

		private void setPropLog(ComboBox combobox, string modulename)
		{
			if (combobox.SelectedValue != null)
			{
				string von = TextResources.GetText(2433, "Von");
				string bis = TextResources.GetText(2434, "Bis");
				string s = von + " " + _prop.Prop0 + " " + bis + " " + combobox.SelectedValue;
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
		/// Creates the controls and layout. Each setting's CheckedChanged and SelectedIndexChanged
		/// go to one shared handler. Texts come from TextResources by id, with the given fallback.
		/// </summary>
		private void InitializeComponent()
		{
			groupBox_Global = new GroupBox();
			checkBox_Tariffmodel = new CheckBox();
			label_Tariffmodel = new Label();
			comboBox_Tariffmodel = new ComboBoxToolTip();
			checkBox_Prop4 = new CheckBox();
			label_Prop4 = new Label();
			comboBox_Prop4 = new ComboBoxToolTip();
			checkBox_Prop3 = new CheckBox();
			label_Prop3 = new Label();
			comboBox_Prop3 = new ComboBoxToolTip();
			label7 = new Label();
			checkBox_Prop2 = new CheckBox();
			checkBox_Prop1 = new CheckBox();
			checkBox_Prop0 = new CheckBox();
			checkBox_Law = new CheckBox();
			checkBox_Lang = new CheckBox();
			label_Lang = new Label();
			comboBox_Lang = new ComboBoxToolTip();
			label_Prop2 = new Label();
			comboBox_Prop2 = new ComboBoxToolTip();
			label_Prop1 = new Label();
			comboBox_Prop1 = new ComboBoxToolTip();
			label_Prop0 = new Label();
			comboBox_Prop0 = new ComboBoxToolTip();
			label_Law = new Label();
			comboBox_Law = new ComboBoxToolTip();
			panelContent = new Panel();
			groupBox_Global.SuspendLayout();
			panelContent.SuspendLayout();
			SuspendLayout();

			groupBox_Global.Controls.Add(checkBox_Tariffmodel);
			groupBox_Global.Controls.Add(label_Tariffmodel);
			groupBox_Global.Controls.Add(comboBox_Tariffmodel);
			groupBox_Global.Controls.Add(checkBox_Prop4);
			groupBox_Global.Controls.Add(label_Prop4);
			groupBox_Global.Controls.Add(comboBox_Prop4);
			groupBox_Global.Controls.Add(checkBox_Prop3);
			groupBox_Global.Controls.Add(label_Prop3);
			groupBox_Global.Controls.Add(comboBox_Prop3);
			groupBox_Global.Controls.Add(label7);
			groupBox_Global.Controls.Add(checkBox_Prop2);
			groupBox_Global.Controls.Add(checkBox_Prop1);
			groupBox_Global.Controls.Add(checkBox_Prop0);
			groupBox_Global.Controls.Add(checkBox_Law);
			groupBox_Global.Controls.Add(checkBox_Lang);
			groupBox_Global.Controls.Add(label_Lang);
			groupBox_Global.Controls.Add(comboBox_Lang);
			groupBox_Global.Controls.Add(label_Prop2);
			groupBox_Global.Controls.Add(comboBox_Prop2);
			groupBox_Global.Controls.Add(label_Prop1);
			groupBox_Global.Controls.Add(comboBox_Prop1);
			groupBox_Global.Controls.Add(label_Prop0);
			groupBox_Global.Controls.Add(comboBox_Prop0);
			groupBox_Global.Controls.Add(label_Law);
			groupBox_Global.Controls.Add(comboBox_Law);
			groupBox_Global.Dock = DockStyle.Fill;
			groupBox_Global.Location = new Point(0, 0);
			groupBox_Global.Name = "groupBox_Global";
			groupBox_Global.Size = new Size(414, 331);
			groupBox_Global.TabIndex = 54;
			groupBox_Global.TabStop = false;
			groupBox_Global.Text = TextResources.GetText(2069, "Globale Eigenschaften");

			checkBox_Tariffmodel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			checkBox_Tariffmodel.AutoSize = true;
			checkBox_Tariffmodel.FlatStyle = FlatStyle.Popup;
			checkBox_Tariffmodel.Location = new Point(382, 74);
			checkBox_Tariffmodel.Name = "checkBox_Tariffmodel";
			checkBox_Tariffmodel.Size = new Size(13, 12);
			checkBox_Tariffmodel.TabIndex = 45;
			checkBox_Tariffmodel.UseVisualStyleBackColor = true;
			checkBox_Tariffmodel.CheckedChanged += Tariffmodel_Changed;

			label_Tariffmodel.Location = new Point(6, 76);
			label_Tariffmodel.Name = "label_Tariffmodel";
			label_Tariffmodel.Size = new Size(136, 26);
			label_Tariffmodel.TabIndex = 43;
			label_Tariffmodel.Text = TextResources.GetText(2527, "Tarifmodell");

			comboBox_Tariffmodel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBox_Tariffmodel.DrawMode = DrawMode.OwnerDrawFixed;
			comboBox_Tariffmodel.FlatStyle = FlatStyle.Popup;
			comboBox_Tariffmodel.ItemHeight = 15;
			comboBox_Tariffmodel.Location = new Point(150, 74);
			comboBox_Tariffmodel.Name = "comboBox_Tariffmodel";
			comboBox_Tariffmodel.Size = new Size(214, 28);
			comboBox_Tariffmodel.TabIndex = 44;
			comboBox_Tariffmodel.TabletMode = false;
			comboBox_Tariffmodel.Text = TextResources.GetText(2075, "DEU");
			comboBox_Tariffmodel.ToolTipAlignRight = false;
			comboBox_Tariffmodel.UseTopLevelDropDown = false;
			comboBox_Tariffmodel.SelectedIndexChanged += Tariffmodel_Changed;

			checkBox_Prop4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			checkBox_Prop4.AutoSize = true;
			checkBox_Prop4.FlatStyle = FlatStyle.Popup;
			checkBox_Prop4.Location = new Point(382, 296);
			checkBox_Prop4.Name = "checkBox_Prop4";
			checkBox_Prop4.Size = new Size(13, 12);
			checkBox_Prop4.TabIndex = 42;
			checkBox_Prop4.UseVisualStyleBackColor = true;
			checkBox_Prop4.CheckedChanged += Prop4_Changed;

			label_Prop4.Location = new Point(6, 294);
			label_Prop4.Name = "label_Prop4";
			label_Prop4.Size = new Size(136, 26);
			label_Prop4.TabIndex = 40;
			label_Prop4.Text = TextResources.GetText(2070, "Benutzereigenschaft 5");

			comboBox_Prop4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBox_Prop4.DrawMode = DrawMode.OwnerDrawFixed;
			comboBox_Prop4.FlatStyle = FlatStyle.Popup;
			comboBox_Prop4.ItemHeight = 15;
			comboBox_Prop4.Location = new Point(150, 292);
			comboBox_Prop4.Name = "comboBox_Prop4";
			comboBox_Prop4.Size = new Size(214, 28);
			comboBox_Prop4.TabIndex = 41;
			comboBox_Prop4.TabletMode = false;
			comboBox_Prop4.Text = TextResources.GetText(2071, "(leer)");
			comboBox_Prop4.ToolTipAlignRight = false;
			comboBox_Prop4.UseTopLevelDropDown = false;
			comboBox_Prop4.SelectedIndexChanged += Prop4_Changed;

			checkBox_Prop3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			checkBox_Prop3.AutoSize = true;
			checkBox_Prop3.FlatStyle = FlatStyle.Popup;
			checkBox_Prop3.Location = new Point(382, 267);
			checkBox_Prop3.Name = "checkBox_Prop3";
			checkBox_Prop3.Size = new Size(13, 12);
			checkBox_Prop3.TabIndex = 39;
			checkBox_Prop3.UseVisualStyleBackColor = true;
			checkBox_Prop3.CheckedChanged += Prop3_Changed;

			label_Prop3.Location = new Point(6, 262);
			label_Prop3.Name = "label_Prop3";
			label_Prop3.Size = new Size(136, 26);
			label_Prop3.TabIndex = 37;
			label_Prop3.Text = TextResources.GetText(2072, "Benutzereigenschaft 4");

			comboBox_Prop3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBox_Prop3.DrawMode = DrawMode.OwnerDrawFixed;
			comboBox_Prop3.FlatStyle = FlatStyle.Popup;
			comboBox_Prop3.ItemHeight = 15;
			comboBox_Prop3.Location = new Point(150, 260);
			comboBox_Prop3.Name = "comboBox_Prop3";
			comboBox_Prop3.Size = new Size(214, 28);
			comboBox_Prop3.TabIndex = 38;
			comboBox_Prop3.TabletMode = false;
			comboBox_Prop3.Text = TextResources.GetText(2071, "(leer)");
			comboBox_Prop3.ToolTipAlignRight = false;
			comboBox_Prop3.UseTopLevelDropDown = false;
			comboBox_Prop3.SelectedIndexChanged += Prop3_Changed;

			label7.Location = new Point(32, 21);
			label7.Name = "label7";
			label7.Size = new Size(341, 41);
			label7.TabIndex = 36;
			label7.Text = TextResources.GetText(2073, "Häkchen setzen um den Vorgabewert aus der übergeordneter Gruppe zu übernehmen");

			checkBox_Prop2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			checkBox_Prop2.AutoSize = true;
			checkBox_Prop2.FlatStyle = FlatStyle.Popup;
			checkBox_Prop2.Location = new Point(382, 234);
			checkBox_Prop2.Name = "checkBox_Prop2";
			checkBox_Prop2.Size = new Size(13, 12);
			checkBox_Prop2.TabIndex = 35;
			checkBox_Prop2.UseVisualStyleBackColor = true;
			checkBox_Prop2.CheckedChanged += Prop2_Changed;

			checkBox_Prop1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			checkBox_Prop1.AutoSize = true;
			checkBox_Prop1.FlatStyle = FlatStyle.Popup;
			checkBox_Prop1.Location = new Point(382, 203);
			checkBox_Prop1.Name = "checkBox_Prop1";
			checkBox_Prop1.Size = new Size(13, 12);
			checkBox_Prop1.TabIndex = 34;
			checkBox_Prop1.UseVisualStyleBackColor = true;
			checkBox_Prop1.CheckedChanged += Prop1_Changed;

			checkBox_Prop0.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			checkBox_Prop0.AutoSize = true;
			checkBox_Prop0.FlatStyle = FlatStyle.Popup;
			checkBox_Prop0.Location = new Point(382, 173);
			checkBox_Prop0.Name = "checkBox_Prop0";
			checkBox_Prop0.Size = new Size(13, 12);
			checkBox_Prop0.TabIndex = 33;
			checkBox_Prop0.UseVisualStyleBackColor = true;
			checkBox_Prop0.CheckedChanged += Prop0_Changed;

			checkBox_Law.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			checkBox_Law.AutoSize = true;
			checkBox_Law.FlatStyle = FlatStyle.Popup;
			checkBox_Law.Location = new Point(382, 143);
			checkBox_Law.Name = "checkBox_Law";
			checkBox_Law.Size = new Size(13, 12);
			checkBox_Law.TabIndex = 32;
			checkBox_Law.UseVisualStyleBackColor = true;
			checkBox_Law.CheckedChanged += Law_Changed;

			checkBox_Lang.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			checkBox_Lang.AutoSize = true;
			checkBox_Lang.FlatStyle = FlatStyle.Popup;
			checkBox_Lang.Location = new Point(382, 105);
			checkBox_Lang.Name = "checkBox_Lang";
			checkBox_Lang.Size = new Size(13, 12);
			checkBox_Lang.TabIndex = 31;
			checkBox_Lang.UseVisualStyleBackColor = true;
			checkBox_Lang.CheckedChanged += Lang_Changed;

			label_Lang.Location = new Point(6, 107);
			label_Lang.Name = "label_Lang";
			label_Lang.Size = new Size(136, 26);
			label_Lang.TabIndex = 29;
			label_Lang.Text = TextResources.GetText(2074, "Dokumentsprache");

			comboBox_Lang.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBox_Lang.DrawMode = DrawMode.OwnerDrawFixed;
			comboBox_Lang.FlatStyle = FlatStyle.Popup;
			comboBox_Lang.ItemHeight = 15;
			comboBox_Lang.Location = new Point(150, 105);
			comboBox_Lang.Name = "comboBox_Lang";
			comboBox_Lang.Size = new Size(214, 28);
			comboBox_Lang.TabIndex = 30;
			comboBox_Lang.TabletMode = false;
			comboBox_Lang.Text = TextResources.GetText(2075, "DEU");
			comboBox_Lang.ToolTipAlignRight = false;
			comboBox_Lang.UseTopLevelDropDown = false;
			comboBox_Lang.SelectedIndexChanged += Lang_Changed;

			label_Prop2.Location = new Point(6, 230);
			label_Prop2.Name = "label_Prop2";
			label_Prop2.Size = new Size(136, 26);
			label_Prop2.TabIndex = 27;
			label_Prop2.Text = TextResources.GetText(2076, "Benutzereigenschaft 3");

			comboBox_Prop2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBox_Prop2.DrawMode = DrawMode.OwnerDrawFixed;
			comboBox_Prop2.FlatStyle = FlatStyle.Popup;
			comboBox_Prop2.ItemHeight = 15;
			comboBox_Prop2.Location = new Point(150, 228);
			comboBox_Prop2.Name = "comboBox_Prop2";
			comboBox_Prop2.Size = new Size(214, 28);
			comboBox_Prop2.TabIndex = 28;
			comboBox_Prop2.TabletMode = false;
			comboBox_Prop2.Text = TextResources.GetText(2071, "(leer)");
			comboBox_Prop2.ToolTipAlignRight = false;
			comboBox_Prop2.UseTopLevelDropDown = false;
			comboBox_Prop2.SelectedIndexChanged += Prop2_Changed;

			label_Prop1.Location = new Point(6, 199);
			label_Prop1.Name = "label_Prop1";
			label_Prop1.Size = new Size(136, 26);
			label_Prop1.TabIndex = 25;
			label_Prop1.Text = TextResources.GetText(2077, "Benutzereigenschaft 2");

			comboBox_Prop1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBox_Prop1.DrawMode = DrawMode.OwnerDrawFixed;
			comboBox_Prop1.FlatStyle = FlatStyle.Popup;
			comboBox_Prop1.ItemHeight = 15;
			comboBox_Prop1.Location = new Point(150, 197);
			comboBox_Prop1.Name = "comboBox_Prop1";
			comboBox_Prop1.Size = new Size(214, 28);
			comboBox_Prop1.TabIndex = 26;
			comboBox_Prop1.TabletMode = false;
			comboBox_Prop1.Text = TextResources.GetText(2078, "Benutzerwert2");
			comboBox_Prop1.ToolTipAlignRight = false;
			comboBox_Prop1.UseTopLevelDropDown = false;
			comboBox_Prop1.SelectedIndexChanged += Prop1_Changed;

			label_Prop0.Location = new Point(6, 168);
			label_Prop0.Name = "label_Prop0";
			label_Prop0.Size = new Size(136, 26);
			label_Prop0.TabIndex = 23;
			label_Prop0.Text = TextResources.GetText(2079, "Benutzereigenschaft 1");

			comboBox_Prop0.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBox_Prop0.DrawMode = DrawMode.OwnerDrawFixed;
			comboBox_Prop0.FlatStyle = FlatStyle.Popup;
			comboBox_Prop0.ItemHeight = 15;
			comboBox_Prop0.Location = new Point(150, 166);
			comboBox_Prop0.Name = "comboBox_Prop0";
			comboBox_Prop0.Size = new Size(214, 28);
			comboBox_Prop0.TabIndex = 24;
			comboBox_Prop0.TabletMode = false;
			comboBox_Prop0.Text = TextResources.GetText(2080, "Benutzerwert1");
			comboBox_Prop0.ToolTipAlignRight = false;
			comboBox_Prop0.UseTopLevelDropDown = false;
			comboBox_Prop0.SelectedIndexChanged += Prop0_Changed;

			label_Law.Location = new Point(6, 138);
			label_Law.Name = "label_Law";
			label_Law.Size = new Size(136, 26);
			label_Law.TabIndex = 21;
			label_Law.Text = TextResources.GetText(2081, "Gesetzgrundlagen");

			comboBox_Law.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboBox_Law.DrawMode = DrawMode.OwnerDrawFixed;
			comboBox_Law.FlatStyle = FlatStyle.Popup;
			comboBox_Law.ItemHeight = 15;
			comboBox_Law.Location = new Point(150, 136);
			comboBox_Law.Name = "comboBox_Law";
			comboBox_Law.Size = new Size(214, 28);
			comboBox_Law.TabIndex = 22;
			comboBox_Law.TabletMode = false;
			comboBox_Law.Text = TextResources.GetText(2082, "ARV...");
			comboBox_Law.ToolTipAlignRight = false;
			comboBox_Law.UseTopLevelDropDown = false;
			comboBox_Law.SelectedIndexChanged += Law_Changed;

			panelContent.Controls.Add(groupBox_Global);
			panelContent.Dock = DockStyle.Fill;
			panelContent.Location = new Point(0, 0);
			panelContent.Name = "panelContent";
			panelContent.Size = new Size(414, 331);
			panelContent.TabIndex = 46;

			AutoScaleMode = AutoScaleMode.Inherit;
			Controls.Add(panelContent);
			Name = "PropControl";
			Size = new Size(414, 331);
			groupBox_Global.ResumeLayout(false);
			groupBox_Global.PerformLayout();
			panelContent.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
