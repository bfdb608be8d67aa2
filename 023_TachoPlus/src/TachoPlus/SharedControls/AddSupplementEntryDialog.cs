/*
 * Dialog that adds supplement entries for one driver over a date range: work time, absence time,
 * or, when neither type is picked, a note, each limited to the ticked weekdays. Init loads the
 * driver's day activity once to get the day's target and remaining minutes, and the radio buttons,
 * combo boxes and UpdateRemainderFill use them to prefill the hours boxes. Typing in an hours box
 * is checked after a short pause through timer_validate. The OK button writes the entries through
 * DriverSupplements.setFromTo and logs each new id. It leaves InsertedIds and SupplementsToDelete
 * for the caller, and when a DaySupplement is passed in, that supplement is shown for editing and
 * queued for deletion.
 */
using AsyncBridge;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Utils;
using Tplus.Server.DBEntities.SqlLoaders;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using TachoPlus.Licensing;
using TachoPlus.Infringements;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.Logging;
using GaltaFen.DataContract.TachoGroups;
using System.ComponentModel;
using System.Linq;
using TachoPlus.Properties;
using Telematics;
using TPlus.Wrapper.Logging;
using LogTypes = GaltaFen.DataContract.Logging.LogTypes;

namespace TachoPlus.SharedControls {

	public class AddSupplementEntryDialog : Form {

		/// <summary>
		/// Same shape as a Validating handler, so the debounced lambdas and the focus-leave handler
		/// share one signature; the timer calls it with null event args.
		/// </summary>
		private delegate void Validator(object sender, CancelEventArgs e);

		public static class SupplementSetGui {

			/// <summary>
			/// Binds the expense category with no placeholder row, so index 0 is a real type here.
			/// </summary>
			public static void BindSupplementExpensesList(ListControl lc, long driver, DateTime dDay) {
				BindSupplementList(lc, driver, dDay, SupplementsCategory.SupplementExpence, null);
			}


			/// <summary>
			/// Loads the supplement types for the current language, driver, user, day and one
			/// category, then binds them by Id and Text. When zerotext is given, an entry with Id 0
			/// goes in at index 0, which is why the dialog reads SelectedIndex 0 as "no type
			/// chosen". The connection is disposed before binding, so the list must be fully loaded
			/// by GetAllByLanguage.
			/// </summary>
			public static void BindSupplementList(ListControl lc, long driver, DateTime dDay, SupplementsCategory typ, string zerotext) {
				List<SupplementTyp> list;
				using (SqlConnection sqlCn = new SqlConnectionWrapper(MainProperties.ConnectionString).Connection) {
					list = SupplementBaseTypesLoader.GetAllByLanguage(MainProperties.CurrentLangCode, driver, MainProperties.UserId, null, null, dDay, new List<SupplementsCategory> { typ },sqlCn);
				}
				if (!string.IsNullOrEmpty(zerotext)) {
					var dummy = new SupplementTyp {
						Id = 0,
						TypeId = typ,
						ShortName = zerotext,
					};
					list.Insert(0, dummy);
				}
				lc.DataSource = list;
				lc.ValueMember = nameof(SupplementTyp.Id);
				lc.DisplayMember = nameof(SupplementTyp.Text);
			}

		}
		/// <summary>
		/// Current range of the dialog; the picker handlers keep these two fields in step with the
		/// pickers, and the OK button writes entries for exactly this range.
		/// </summary>
		private DateTime _dateFrom = DateTime.MinValue;
		private DateTime _dateTo = DateTime.MinValue;
		/// <summary>
		/// False in edit mode, where Init disables both date pickers.
		/// </summary>
		private bool _dateEditable = true;
		/// <summary>
		/// Die Ids der/des hinzugefügten Zusätze
		/// </summary>
		public List<int> InsertedIds = new List<int>();
		/// <summary>
		/// Die zu löschenden Zusätze
		/// </summary>
		public List<DaySupplement> SupplementsToDelete = new List<DaySupplement>();
		private long _driverId;
		private DaySupplement _supplement;
		/// <summary>
		/// Read only to detect an earlier fill-remaining entry before adding another.
		/// </summary>
		private List<DaySupplement> _currentSupplements;
		/// <summary>
		/// Day target in minutes, from the first activity row or, without one, from the driver's
		/// target time divided by 5; 0 means FillTime* uses the type's default hours whenever it
		/// has any.
		/// </summary>
		private int _targetMinutesFullDay;
		/// <summary>
		/// Minutes still open on the day; stays 0 when no activity row exists.
		/// </summary>
		private int _remainingMinutes;
		private DriverDayActivityExtendedViewRow _dayActivity;
		/// <summary>
		/// Set while UpdateRemainderFill writes to the hours boxes, so that method does not run
		/// again from inside itself and the TextChanged handlers start no validation for its
		/// writes.
		/// </summary>
		private bool _updatingRemainderFill;

		private int _corrTarget = 480;
		// Timing
		private Validator _timerValidator;
		private Object _timerValidatorSender;
		/// <summary>
		/// Timer ticks counted since the last edit; StartTimerValidation resets it.
		/// </summary>
		private int _waitForValidation;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label_arbart;
		private ComboBox comboBox_WorkType;
		private ComboBox comboBox_Absence;
		private Label label_Abwesenheit;
		private GroupBox groupBox_Arbeit;
		private RadioButton radioButton_FillRemainerWork;
		private RadioButton radioB_fillHalfWork;
		private RadioButton radioB_FillWork;
		private GroupBox groupBox_Abwesenenheit;
		private RadioButton radioButton_FillRemainerAbw;
		private RadioButton radioB_FillHalfAbW;
		private RadioButton radioB_FillAbW;
		private TextBox textBox_StdAbW;
		private TextBox textBox_StdArbeit;
		private Label label_ArbStd;
		private Label label_StdAbW;
		private CheckBox checkBox_sunday;
		private CheckBox checkBox_saturday;
		private CheckBox checkBox_friday;
		private CheckBox checkBox_thursday;
		private CheckBox checkBox_wednesday;
		private CheckBox checkBox_tuesday;
		private CheckBox checkBox_monday;
		private TextBox textBox_Bemerkungen;
		private Label label_Bemerk;
		private Button button_cancel;
		private Button button_ok;
		private Panel panelButtons;
		private Timer timer_validate;
		private DateTimePicker dateTimePicker_FromDate;
		private Label label_fromDate;
		private Label label_ToDate;
		private DateTimePicker dateTimePicker_ToDate;

		private TPlus.Wrapper.Logging.Logger _logger { get; set; }

		/// <summary>
		/// Adds new entries. The fields are set before InitializeComponent and Init because Init
		/// reads the range, driver and list.
		/// </summary>
		public AddSupplementEntryDialog(long driverId, DateTime dateFrom, DateTime dateTo, List<DaySupplement> currentSupplements, TPlus.Wrapper.Logging.Logger logger) {
			this._driverId = driverId;
			this._dateFrom = dateFrom;
			this._dateTo = dateTo;
			this._currentSupplements = currentSupplements;
			this._logger = logger;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			InitializeComponent();
			Init();
		}
		/// <summary>
		/// Startup bei Bearbeitung
		/// </summary>
		public AddSupplementEntryDialog(long driverId, DateTime dateFrom, DateTime dateTo, DaySupplement supplement, TPlus.Wrapper.Logging.Logger logger) {
			// Edit mode keeps the range fixed; Init disables the pickers from this flag.
			this._dateEditable = false;
			// Shown in the controls by the VisibleChanged handler and queued for deletion by the
			// OK button.
			this._supplement = supplement;
			// Edit mode is given no other supplements of the days, so none is taken as an earlier remainder fill.
			this._currentSupplements = new List<DaySupplement>();
			this._driverId = driverId;
			this._dateFrom = dateFrom;
			this._dateTo = dateTo;
			this._logger = logger;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			InitializeComponent();
			Init();
		}
		/// <summary>
		/// Controls-Intit.
		/// wird nach dem Form-Konstruktor aufgerufen
		/// </summary>
		private void Init() {


			// MinDate and MaxDate keep the pickers inside the range passed in, so the user can
			// narrow it but never widen it.
			dateTimePicker_FromDate.Enabled = dateTimePicker_ToDate.Enabled = this._dateEditable;
			dateTimePicker_FromDate.MinDate = dateTimePicker_ToDate.MinDate = this._dateFrom;
			dateTimePicker_FromDate.MaxDate = dateTimePicker_ToDate.MaxDate = this._dateTo;
			dateTimePicker_FromDate.Value = this._dateFrom;
			dateTimePicker_ToDate.Value = this._dateTo;
			// Attached only now: the limits above move the pickers' values, which must not change the range.
			dateTimePicker_FromDate.ValueChanged += new System.EventHandler(DateTimePicker_FromDate_ValueChanged);
			dateTimePicker_ToDate.ValueChanged += new System.EventHandler(DateTimePicker_ToDate_ValueChanged);

			DriverDayActivityExtendedViewTbl activities;
			// Activities are loaded for the whole range, but only the first returned row feeds the
			// target and remaining minutes, so on a multi-day range that one day drives every
			// prefill.
			using (SqlConnection sqlCn = new SqlConnectionWrapper(MainProperties.ConnectionString).Connection) {
				activities = new DriverDayActivityExtendedViewTbl(sqlCn, _driverId.ToString(), _dateFrom, _dateTo, DriverDayActivityExtendedViewTbl.LoadSelector.AllJoined, MainProperties.GSetting);
			}
			if (activities?.Count > 0) {
				_dayActivity = activities[0];
			}
			if (_dayActivity == null) {
				var driver = new DataStoreService(MainProperties.ConnectionString).RetrieveDriverByPKSync(_driverId);
				_targetMinutesFullDay = ((int)driver.TargetTime.TotalMinutes / 5);
			} else {
				_targetMinutesFullDay = _dayActivity.TargetMinutes;
				// Example: target 480, paid 300, other 0, vacation 60 gives 480 - 300 + 0 + 60 =
				// 240 remaining minutes.
				_remainingMinutes = _dayActivity.TargetMinutes - _dayActivity.PaidMinutes + _dayActivity.Other + _dayActivity.VacationMinutes;
			}
			if (_targetMinutesFullDay > 0) {
				_corrTarget = _targetMinutesFullDay;
			}
			// set from sum when remainer filling is selected
	        if (radioButton_FillRemainerWork.Checked) {
				textBox_StdArbeit.Text = TplusConverter.FormatMinutes(_remainingMinutes);
			}
			if (radioButton_FillRemainerAbw.Checked) {
				textBox_StdAbW.Text = TplusConverter.FormatMinutes(_remainingMinutes);
			}
			// Weekday boxes are set last, after the pickers hold their final values.
			InitWeekMapCheckBoxes();
		}
		/// <summary>
		/// Wochentage
		/// </summary>
		private void InitWeekMapCheckBoxes() {
			// Days counted inclusively: Monday to Wednesday gives 2 + 1 = 3. For a range of up to
			// 7 days, only weekdays that fall inside it stay enabled; a longer range enables all
			// seven.
			double days = (this._dateTo - this._dateFrom).TotalDays + 1;
			var allowedWeekMap = TimeUtils.FromDayOfWeek(this._dateFrom.DayOfWeek);
			if (days <= 7) {
				for (var date = this._dateFrom.AddDays(1); date <= this._dateTo; date = date.AddDays(1)) {
					allowedWeekMap = allowedWeekMap | TimeUtils.FromDayOfWeek(date.DayOfWeek);
				}
			} else {
				allowedWeekMap = WeekDay.All;
			}

			checkBox_monday.Enabled = allowedWeekMap.HasFlag(WeekDay.Monday);
			checkBox_tuesday.Enabled = allowedWeekMap.HasFlag(WeekDay.Tuesday);
			checkBox_wednesday.Enabled = allowedWeekMap.HasFlag(WeekDay.Wednesday);
			checkBox_thursday.Enabled = allowedWeekMap.HasFlag(WeekDay.Thursday);
			checkBox_friday.Enabled = allowedWeekMap.HasFlag(WeekDay.Friday);
			checkBox_saturday.Enabled = allowedWeekMap.HasFlag(WeekDay.Saturday);
			checkBox_sunday.Enabled = allowedWeekMap.HasFlag(WeekDay.Sunday);

			// Monday to Friday are always ticked, even when disabled, and GetDayOfWeekMap reads
			// Checked, not Enabled, so these flags always go into the map.
			checkBox_monday.Checked = true;
			checkBox_tuesday.Checked = true;
			checkBox_wednesday.Checked = true;
			checkBox_thursday.Checked = true;
			checkBox_friday.Checked = true;
			// On a one- or two-day range, Saturday or Sunday is ticked when either end falls on
			// it. Longer ranges clear both, so weekends are left out unless the user ticks them.
			if (days <= 2) {
				if(this._dateFrom.DayOfWeek == DayOfWeek.Saturday || this._dateTo.DayOfWeek == DayOfWeek.Saturday) {
					checkBox_saturday.Checked = true;
				}
				if(this._dateFrom.DayOfWeek == DayOfWeek.Sunday || this._dateTo.DayOfWeek == DayOfWeek.Sunday) {
					checkBox_sunday.Checked = true;
				}
			} else {
				checkBox_saturday.Checked = false;
				checkBox_sunday.Checked = false;
			}
		}
		// Validierung von positiven Zeiteingaben
		private void TimeTextBoxesPositiveOnly_Validating(Object sender, CancelEventArgs e) {
			this.TimeTextBoxValidate((TextBox)sender, 0, true);
			this.UpdateRemainderFill();
		}
		/// <summary>
		/// Shared by both combo boxes, since a type change can add or remove a value that the other
		/// remainder field subtracts.
		/// </summary>
		private void comboBox_Type_SelectedIndexChanged(Object sender, EventArgs e) {
			this.UpdateRemainderFill();
		}
		/// <summary>
		/// Picking a work type with no duration mode chosen falls back to the full target. Checking
		/// that radio already runs FillTimeWork through its own handler, so the call below may run
		/// a second time.
		/// </summary>
		private void comboBox_WorkType_SelectedValueChanged(Object sender, EventArgs e) {
			if(radioB_FillWork.Checked == false && radioB_fillHalfWork.Checked == false && radioButton_FillRemainerWork.Checked == false) {
				radioB_FillWork.Checked = true;
			}
			FillTimeWork(radioB_fillHalfWork.Checked);
		}
		private void textBox_StdAbW_TextChanged(Object sender, EventArgs e) {
			// Only manual or remainder input is checked after a pause; the full and half modes set
			// the text from code, and writes made by UpdateRemainderFill are skipped through the
			// flag.
			if(radioB_FillAbW.Checked == false && radioB_FillHalfAbW.Checked == false && !this._updatingRemainderFill) {
				this.StartTimerValidation(sender, (s, en) => {
					this.TimeTextBoxValidate((TextBox)s, 0, true);
					this.UpdateRemainderFill();
				});
			}
		}
		/// <summary>
		/// Entering the box clears all three radios, which puts the absence value in manual mode,
		/// written as ValueSet on OK.
		/// </summary>
		private void textBox_StdAbW_Enter(Object sender, EventArgs e) {
			this.radioB_FillHalfAbW.Checked = false;
			this.radioB_FillAbW.Checked = false;
			this.radioButton_FillRemainerAbw.Checked = false;
		}
		/// <summary>
		/// Same fallback as for the work type: with no absence mode chosen, the full target is
		/// selected before the value is prefilled.
		/// </summary>
		private void comboBox_Absence_SelectedValueChanged(Object sender, EventArgs e) {
			if(radioB_FillAbW.Checked == false && radioB_FillHalfAbW.Checked == false && radioButton_FillRemainerAbw.Checked == false) {
				radioB_FillAbW.Checked = true;
			}
			FillTimeAbsence(radioB_FillHalfAbW.Checked);
		}
		private void textBox_StdArbeit_TextChanged(Object sender, EventArgs e) {
			if(radioB_FillWork.Checked == false && radioB_fillHalfWork.Checked == false && !this._updatingRemainderFill) {
				this.StartTimerValidation(sender, (s, en) => {
					this.TimeTextBoxValidate((TextBox)s, 0, true);
					this.UpdateRemainderFill();
				});
			}
		}
		/// <summary>
		/// Entering the box clears all three work radios, so the typed value is written as
		/// ValueSet.
		/// </summary>
		private void textBox_StdArbeit_Enter(Object sender, EventArgs e) {
			this.radioB_fillHalfWork.Checked = false;
			this.radioB_FillWork.Checked = false;
			this.radioButton_FillRemainerWork.Checked = false;
		}
		private void radioButton_FillRemainerAbw_CheckedChanged(Object sender, EventArgs e) {
			// Unchecking is ignored; the radio that becomes checked handles the change.
			if(!radioButton_FillRemainerAbw.Checked) {
				return;
			}
			// A remainder can only be edited by hand for a single day; over a range the box is
			// locked and the computed value is used.
			this.textBox_StdAbW.Enabled = this.dateTimePicker_FromDate.Value.Date == this.dateTimePicker_ToDate.Value.Date;
			UpdateRemainderFill();
		}
		private void radioButton_FillRemainerWork_CheckedChanged(Object sender, EventArgs e) {
			if(!radioButton_FillRemainerWork.Checked) {
				return;
			}
			// Same rule for work: remainder hours are editable only when both pickers show the
			// same date.
			this.textBox_StdArbeit.Enabled = this.dateTimePicker_FromDate.Value.Date == this.dateTimePicker_ToDate.Value.Date;
			UpdateRemainderFill();
		}
		private void radioB_FillHalf_CheckedChanged(Object sender, EventArgs e) {
			if(!radioB_fillHalfWork.Checked) {
				return;
			}
			// Full and half modes always re-enable the box that the remainder mode may have
			// locked.
			this.textBox_StdArbeit.Enabled = true;
			FillTimeWork(true);
		}
		private void radioB_FillWork_CheckedChanged(Object sender, EventArgs e) {
			if(!radioB_FillWork.Checked) {
				return;
			}
			this.textBox_StdArbeit.Enabled = true;
			FillTimeWork(false);
		}
		private void radioB_FillHalfAbW_CheckedChanged(Object sender, EventArgs e) {
			if(!radioB_FillHalfAbW.Checked) {
				return;
			}
			this.textBox_StdAbW.Enabled = true;
			FillTimeAbsence(true);
		}
		private void radioB_FillAbW_CheckedChanged(Object sender, EventArgs e) {
			if(!radioB_FillAbW.Checked) {
				return;
			}
			this.textBox_StdAbW.Enabled = true;
			FillTimeAbsence(false);
		}
		private void DateTimePicker_FromDate_ValueChanged(Object sender, EventArgs e) {
			// Changes the range that the OK button writes and re-derives which weekday boxes are
			// enabled and ticked.
			this._dateFrom = this.dateTimePicker_FromDate.Value;
			this.InitWeekMapCheckBoxes();
		}
		private void DateTimePicker_ToDate_ValueChanged(Object sender, EventArgs e) {
			this._dateTo = this.dateTimePicker_ToDate.Value;
			this.InitWeekMapCheckBoxes();
		}
		private void AddSupplementEntryDialog_Load(Object sender, EventArgs e) {
			// Both lists are queried for the first day only and get a "none" row at index 0. The
			// title shows the current range.
			SupplementSetGui.BindSupplementList(comboBox_WorkType, this._driverId, this._dateFrom, SupplementsCategory.SupplementWork, TextResources.GetText(1149, "< keine >"));
			SupplementSetGui.BindSupplementList(comboBox_Absence, this._driverId, this._dateFrom, SupplementsCategory.SupplementAbcence, TextResources.GetText(1149, "< keine >"));
			this.Text = TextResources.GetText(850, "Zusatz-Eingabe vom {0:dd.MM.yyyy} bis {1:dd.MM.yyyy}", this._dateFrom, this._dateTo);
		}
		/// <summary>
		/// Mapping auf das Enum WeekDay
		/// </summary>
		private WeekDay GetDayOfWeekMap() {
			// Example: Monday and Wednesday ticked gives Monday | Wednesday; nothing ticked gives
			// 0.
			WeekDay result = 0;
			if(this.checkBox_monday.Checked)
				result |= WeekDay.Monday;
			if(this.checkBox_tuesday.Checked)
				result |= WeekDay.Tuesday;
			if(this.checkBox_wednesday.Checked)
				result |= WeekDay.Wednesday;
			if(this.checkBox_thursday.Checked)
				result |= WeekDay.Thursday;
			if(this.checkBox_friday.Checked)
				result |= WeekDay.Friday;
			if(this.checkBox_saturday.Checked)
				result |= WeekDay.Saturday;
			if(this.checkBox_sunday.Checked)
				result |= WeekDay.Sunday;
			return result;
		}
		private void FillTimeAbsence(Boolean half) {
			// A type with a positive default below the full target, or any positive default when
			// the target is unknown (0), supplies its own minutes. The radios are then cleared, so
			// OK saves the value as ValueSet. Otherwise the day target is used. Example: default 4
			// h gives 240 < 480, so the text is 240 minutes, or 120 for half; a default of 8.5 h
			// gives 510 ≥ 480, so 480 or 240 is used. Integer division drops odd minutes: 485 / 2
			// = 242.
			int devider = half ? 2 : 1;
			double sollMinutes = this.GetMinutes(this.comboBox_Absence.SelectedItem as SupplementTyp);
			if(sollMinutes > 0 && (this._targetMinutesFullDay == 0 || sollMinutes < this._targetMinutesFullDay)) {
				this.textBox_StdAbW.Text = TplusConverter.FormatMinutes((int)sollMinutes / devider);
				this.radioB_FillAbW.Checked = false;
				this.radioB_FillHalfAbW.Checked = false;
			} else {
				this.textBox_StdAbW.Text = TplusConverter.FormatMinutes(this._targetMinutesFullDay / devider);
			}
			UpdateRemainderFill();
		}
		private void FillTimeWork(Boolean half) {
			// Same rule as FillTimeAbsence, using the work type and the work hours box.
			int divider = 1;
			if(half) {
				divider = 2;
			}
			double sollMinutes = this.GetMinutes(this.comboBox_WorkType.SelectedItem as SupplementTyp);
			if(sollMinutes > 0 && (this._targetMinutesFullDay == 0 || sollMinutes < this._targetMinutesFullDay)) {
				this.textBox_StdArbeit.Text = TplusConverter.FormatMinutes((int)sollMinutes / divider);
				this.radioB_FillWork.Checked = false;
				this.radioB_fillHalfWork.Checked = false;
			} else {
				this.textBox_StdArbeit.Text = TplusConverter.FormatMinutes(this._targetMinutesFullDay / divider);
			}
			UpdateRemainderFill();
		}
		private void UpdateRemainderFill() {
			// Work remainder needs a real work type. If absence is also on remainder, absence is
			// set to 0:00 and work takes the whole remainder. Otherwise a chosen absence is
			// subtracted first. Example: remaining 240, absence 90 gives -90 + 240 = 150; absence
			// 300 gives -60, clamped to 0.
			if(this._updatingRemainderFill) {
				return;
			}
			this._updatingRemainderFill = true;
			int totalMinutes = 0;
			if(this.radioButton_FillRemainerWork.Checked && this.comboBox_WorkType.SelectedIndex > 0) {
				if(this.radioButton_FillRemainerAbw.Checked) {
					this.textBox_StdAbW.Text = "0:00";
				} else if(this.comboBox_Absence.SelectedIndex > 0) {
					totalMinutes -= TplusConverter.ParseMinutes(this.textBox_StdAbW.Text, 0);
					// A positive value here means the parsed absence was negative, which is not
					// allowed to add to the remainder.
					if(totalMinutes > 0) {
						totalMinutes = 0;
					};
				}
				totalMinutes += this._remainingMinutes;
				if(totalMinutes < 0) {
					totalMinutes = 0;
				};
				this.textBox_StdArbeit.Text = TplusConverter.FormatMinutes(totalMinutes);
			}
			// Absence remainder starts again from 0 and subtracts the work hours, which may just
			// have been set above. With both on remainder, work holds the whole remainder, so
			// absence ends at 0.
			if(this.radioButton_FillRemainerAbw.Checked) {
				totalMinutes = 0;
				if(this.comboBox_WorkType.SelectedIndex > 0) {
					totalMinutes -= TplusConverter.ParseMinutes(this.textBox_StdArbeit.Text, 0);
					if(totalMinutes > 0) {
						totalMinutes = 0;
					};
				}
				totalMinutes += this._remainingMinutes;
				if(totalMinutes < 0) {
					totalMinutes = 0;
				};
				this.textBox_StdAbW.Text = TplusConverter.FormatMinutes(totalMinutes);
			}
			// Cleared last so that the text writes above are not recomputed.
			this._updatingRemainderFill = false;
		}
		/// <summary>
		/// Default hours to minutes: 7.5 gives 450. Null gives 0, which FillTime* treats as "use
		/// the day target".
		/// </summary>
		private double GetMinutes(SupplementTyp item) {
			if(item.DefaultValue != null) {
				return (double)item.DefaultValue * 60;
			}
			return 0;
		}
		private void button_ok_Click(Object sender, EventArgs e) {
			this.InsertedIds.Clear();
			this.SupplementsToDelete.Clear();
			List<Int32> workInsertedIds = new List<int>();
			List<Int32> absenceInsertedIds = new List<int>();
			// Stops before anything is written; the dialog stays open.
			if (_dateFrom > _dateTo) {
				MessageBox.Show(TextResources.GetText(0, "\"Bis-Datum\" darf nicht vor \"Von-Datum\" liegen"), TextResources.GetText(0,"Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			DriverSupplements driverZus = new DriverSupplements(MainProperties.ToConnectionAndLangAndUser());
			// In edit mode the old supplement is replaced: queued for deletion here and written
			// again from the controls below.
			if(this._supplement != null) {
				this.SupplementsToDelete.Add(this._supplement);
			}
			// The driver's law settings choose which of the four fill-remaining variants is
			// stored.
			LawSettings ruleSettings = new LawSettings(global::TachoPlus.Properties.MainProperties.GSetting, PropItem.GetLawOfDriver(_driverId,MainProperties.ConnectionString,MainProperties.UserId));
			
			var weekdays = GetDayOfWeekMap();

			if (comboBox_WorkType.SelectedIndex == 0 && comboBox_Absence.SelectedIndex == 0 && textBox_Bemerkungen.Text.Length == 0 && _supplement != null) {
				SupplementsToDelete.Add(_supplement);
			}

			// Asked before the work entries are written, so answering No leaves nothing saved.
			if (this.comboBox_Absence.SelectedIndex != 0 && radioButton_FillRemainerAbw.Checked) {
				var existAuffAbs = _currentSupplements.Any(x => x.AbsenceAccountFlag &&
												new List<SupplementModes>{SupplementModes.FillRemaining, SupplementModes.FillRemainingStandby,
									SupplementModes.FillRemainingShortPauseStandby,SupplementModes.FillRemainingShortPause}.Contains(x.AbsenceMode));
				if (existAuffAbs && MessageBox.Show(TextResources.GetText(8392, "Es existiert bereits eine auffüllende Absenz.\nEine weitere hinzufügen?"), TextResources.GetText(222, "Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) {
					return;
				}
			}
			// No work type means no work entries; the box is emptied.
			if (this.comboBox_WorkType.SelectedIndex == 0) {
				this.textBox_StdArbeit.Text = "";
			} else {
				// ValueSet is used when no radio is checked, which means the hours were typed by
				// hand.
				SupplementModes mode = SupplementModes.ValueSet;
				if(radioB_fillHalfWork.Checked) {
					mode = SupplementModes.FillHalf;
				}
				if(radioB_FillWork.Checked) {
					mode = SupplementModes.FillFull;
				}
				if (radioButton_FillRemainerWork.Checked) {
					var existAuffWork = _currentSupplements.Any(x => x.WorkAccountFlag &&
									new List<SupplementModes>{SupplementModes.FillRemaining, SupplementModes.FillRemainingStandby,
										SupplementModes.FillRemainingShortPauseStandby,SupplementModes.FillRemainingShortPause}.Contains(x.WorkMode));
					// Answering No returns before any work or absence entry is written, but the
					// edited supplement is already in SupplementsToDelete.
					if (existAuffWork && MessageBox.Show(TextResources.GetText(8391, "Es existiert bereits eine auffüllende Zusatzzeit.\nEine weitere hinzufügen?"), TextResources.GetText(222, "Warnung"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) {
						return;
					}
					// ShortPauseIsSoldWork and StandbyIsWork together pick one of the four
					// FillRemaining modes.
					if (ruleSettings.ShortPauseIsSoldWork)
						mode = ruleSettings.StandbyIsWork ? SupplementModes.FillRemainingShortPauseStandby : SupplementModes.FillRemainingShortPause;
					else mode = ruleSettings.StandbyIsWork ? SupplementModes.FillRemainingStandby : SupplementModes.FillRemaining;
				}

				SupplementTyp type = this.comboBox_WorkType.SelectedItem as SupplementTyp;
				// Writes entries across the range for the ticked weekdays and returns their ids;
				// the hours go in as the text shown in the box.
				workInsertedIds.AddRange(driverZus.setFromTo(this._driverId, this._dateFrom, this._dateTo, SupplementsCategory.SupplementWork, type.CodeId, mode, this.textBox_StdArbeit.Text, this.textBox_Bemerkungen.Text, type.Id, false, MainProperties.UserId, weekdays, true));
				for (int i = 0; i < workInsertedIds.Count; i++) {
					// The i-th returned id is logged with the date _dateFrom plus i days.
					var headline = TextResources.GetText(2638, "Zusatzarbeit") + " " + TextResources.GetText(8877, "am") + " " + _dateFrom.AddDays(i).ToShortDateString() + ": " + type.Text;
					if (radioButton_FillRemainerWork.Checked) {
						headline += " [" + TextResources.GetText(8958, "auffüllen") + "]";
					} else if (radioB_fillHalfWork.Checked) {
						headline += " [" + TextResources.GetText(3896, "Halbe Sollzeit") + "]";
					} else if (radioB_FillWork.Checked) {
						headline += " [" + TextResources.GetText(795, "Sollzeit") + "]";
					} else {
						headline += " [" + this.textBox_StdArbeit.Text + "]";
					}
					_logger.AddDriverLog(MainProperties.UserId, MainProperties.UserName, _driverId, workInsertedIds[i].ToString(),
						LogTypes.Supplements, LogLevel.Info, LogAction.Write, headline);
				}
			}
			// Same steps for absence, after the work entries have been written.
			if (this.comboBox_Absence.SelectedIndex == 0) {
				this.textBox_StdAbW.Text = "";
			} else {
				SupplementModes mode = SupplementModes.ValueSet;
				if(radioB_FillHalfAbW.Checked) {
					mode = SupplementModes.FillHalf;
				}
				if(radioB_FillAbW.Checked) {
					mode = SupplementModes.FillFull;
				}
				// The warning about an existing absence fill was asked before the work entries, so
				// only the mode is chosen here.
				if (radioButton_FillRemainerAbw.Checked) {
					if (ruleSettings.ShortPauseIsSoldWork)
						mode = ruleSettings.StandbyIsWork ? SupplementModes.FillRemainingShortPauseStandby : SupplementModes.FillRemainingShortPause;
					else mode = ruleSettings.StandbyIsWork ? SupplementModes.FillRemainingStandby : SupplementModes.FillRemaining;
				}
				SupplementTyp type = this.comboBox_Absence.SelectedItem as SupplementTyp;
				// Absence entries are written through the same call with the absence category and
				// hours box.
				absenceInsertedIds.AddRange(driverZus.setFromTo(this._driverId, this._dateFrom, this._dateTo, SupplementsCategory.SupplementAbcence, type.CodeId, mode, this.textBox_StdAbW.Text, this.textBox_Bemerkungen.Text, type.Id, false, MainProperties.UserId, weekdays, true));
				for (int i = 0; i < absenceInsertedIds.Count; i++) {
					var headline = TextResources.GetText(2338, "Abwesenheit") + " " + TextResources.GetText(8877, "am") + " " + _dateFrom.AddDays(i).ToShortDateString() + ": " + type.Text;
					if (radioButton_FillRemainerAbw.Checked) {
						headline += " [" + TextResources.GetText(8958, "auffüllen") + "]";
					} else if (radioB_FillHalfAbW.Checked) {
						headline += " [" + TextResources.GetText(3896, "Halbe Sollzeit") + "]";
					} else if (radioB_FillAbW.Checked) {
						headline += " [" + TextResources.GetText(795, "Sollzeit") + "]";
					} else {
						headline += " [" + this.textBox_StdAbW.Text + "]";
					}
					_logger.AddDriverLog(MainProperties.UserId, MainProperties.UserName, _driverId, absenceInsertedIds[i].ToString(),
						LogTypes.Supplements, LogLevel.Info, LogAction.Write, headline);
				}
			}
			// A note alone is written only when neither type is chosen and the comment is not
			// empty.
			if (this.comboBox_WorkType.SelectedIndex == 0 && this.comboBox_Absence.SelectedIndex == 0 && textBox_Bemerkungen.Text.Length > 0) {
				this.InsertedIds.AddRange(driverZus.setFromTo(this._driverId, this._dateFrom, this._dateTo, SupplementsCategory.Note, 0, default(SupplementModes), "", this.textBox_Bemerkungen.Text, 0, false, MainProperties.UserId, weekdays, true));
			}
			// InsertedIds ends up in the order: note ids, then work ids, then absence ids.
			InsertedIds.AddRange(workInsertedIds);
			InsertedIds.AddRange(absenceInsertedIds);
			// The caller reads OK from DialogResult before it uses InsertedIds and
			// SupplementsToDelete.
			DialogResult = DialogResult.OK;
			Close();
		}
		private void button_cancel_Click(Object sender, EventArgs e) {
			DialogResult = DialogResult.Cancel;
			Close();
		}
		private void AddSupplementEntryDialog_VisibleChanged(Object sender, EventArgs e) {
			// aktuellen Zusatz an die ControlLabels übergeben
			if(Visible) {
				SupplementTyp supplLoc;
				DaySupplement suppl = _supplement;
				// In add mode _supplement is null and the controls keep their defaults.
				if(suppl != null) {
					this.textBox_Bemerkungen.Text = suppl.Comment;

					// The type is matched by CodeId; if several match, the last one stays
					// selected. Selecting it fires SelectedValueChanged, whose prefill the lines
					// below overwrite.
					foreach(SupplementTyp wtype in comboBox_WorkType.Items) {
						supplLoc = wtype;
						if(supplLoc.CodeId == suppl.WorkCode) {
							comboBox_WorkType.SelectedItem = supplLoc;
						}
					}
					foreach(SupplementTyp atype in comboBox_Absence.Items) {
						supplLoc = atype;
						if(supplLoc.CodeId == suppl.AbsenceCode) {
							comboBox_Absence.SelectedItem = supplLoc;
						}
					}
					// The stored time is shown first; checking a full or half radio below runs
					// FillTimeWork and replaces it with the computed value, while ValueSet keeps
					// it.
					this.textBox_StdArbeit.Text = TplusConverter.FormatTimeSpan(suppl.WorkTime,false);
					// All radios are cleared first, so exactly the stored mode ends up checked, or
					// none for ValueSet.
					radioB_FillWork.Checked = false;
					radioB_fillHalfWork.Checked = false;
					radioButton_FillRemainerWork.Checked = false;
					if(suppl.WorkMode == SupplementModes.FillFull) {
						radioB_FillWork.Checked = true;
					} else if(suppl.WorkMode == SupplementModes.FillHalf) {
						radioB_fillHalfWork.Checked = true;
					} else if(suppl.WorkMode == SupplementModes.FillRemaining || suppl.WorkMode == SupplementModes.FillRemainingStandby 
							|| suppl.WorkMode == SupplementModes.FillRemainingShortPause || suppl.WorkMode == SupplementModes.FillRemainingShortPauseStandby) {
						radioButton_FillRemainerWork.Checked = true;
					}
					// Same restore for absence time and mode.
					this.textBox_StdAbW.Text = TplusConverter.FormatTimeSpan(suppl.AbsenceTime, false);
					radioB_FillAbW.Checked = false;
					radioB_FillHalfAbW.Checked = false;
					radioButton_FillRemainerAbw.Checked = false;
					if(suppl.AbsenceMode == SupplementModes.FillFull) {
						radioB_FillAbW.Checked = true;
					} else if(suppl.AbsenceMode == SupplementModes.FillHalf) {
						radioB_FillHalfAbW.Checked = true;
					} else if(suppl.AbsenceMode == SupplementModes.FillRemaining || suppl.AbsenceMode == SupplementModes.FillRemainingStandby 
							|| suppl.AbsenceMode == SupplementModes.FillRemainingShortPause || suppl.AbsenceMode == SupplementModes.FillRemainingShortPauseStandby) {
						radioButton_FillRemainerAbw.Checked = true;
					}
				}
			}
		}
		/// <summary>
		/// Each call resets the tick count and replaces any pending validator, so only the latest
		/// edit is checked. With the 1000 ms interval the validator runs on the third tick after
		/// the last change.
		/// </summary>
		private void StartTimerValidation(Object Sender, Validator validator) {
			this._waitForValidation = 0;
			this._timerValidatorSender = Sender;
			this._timerValidator = validator;
			timer_validate.Start();
		}
		private void timer_validate_Tick(Object sender, EventArgs e) {
			if(this._waitForValidation == 2) {
				if(this._timerValidator != null) {
					// The check is cleared when validation runs, so the timer stops on the next
					// tick that reaches the count.
					this._timerValidator(this._timerValidatorSender, null);
				}
				timer_validate.Stop();
				this._waitForValidation = 0;
			} else {
				this._waitForValidation++;
			}
		}
		/// <summary>
		/// Validierung einer Zeiteingabe
		/// </summary>
		/// <param name="textBox"></param>
		/// <returns>Minuten</returns>
		private Int32 TimeTextBoxValidate(TextBox textBox, Int32 minVal, bool overrideText = false) {
			// Clearing the pending validator stops a queued timer check from repeating a
			// validation that has just run.
			this._timerValidator = null;
			// Text that cannot be parsed is read as 0 minutes.
			int minutes = TplusConverter.ParseMinutes(textBox.Text, 0);
			if (overrideText) {
				// The box is rewritten in the format used by FormatMinutes, so later parsing sees
				// the same value.
				textBox.Text = TplusConverter.FormatMinutes(minutes);
			}
			if (minutes < minVal) {
				textBox.ForeColor = System.Drawing.Color.Red;
			} else {
				textBox.ForeColor = System.Drawing.SystemColors.WindowText;
			}
			return minutes;
		}
		protected override void Dispose(bool disposing) {
			// components holds the validation timer, so disposing it also disposes the timer.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSupplementEntryDialog));
			label_arbart = new System.Windows.Forms.Label();
			comboBox_WorkType = new System.Windows.Forms.ComboBox();
			comboBox_Absence = new System.Windows.Forms.ComboBox();
			label_Abwesenheit = new System.Windows.Forms.Label();
			groupBox_Arbeit = new System.Windows.Forms.GroupBox();
			radioButton_FillRemainerWork = new System.Windows.Forms.RadioButton();
			radioB_fillHalfWork = new System.Windows.Forms.RadioButton();
			radioB_FillWork = new System.Windows.Forms.RadioButton();
			groupBox_Abwesenenheit = new System.Windows.Forms.GroupBox();
			radioButton_FillRemainerAbw = new System.Windows.Forms.RadioButton();
			radioB_FillHalfAbW = new System.Windows.Forms.RadioButton();
			radioB_FillAbW = new System.Windows.Forms.RadioButton();
			textBox_StdAbW = new System.Windows.Forms.TextBox();
			textBox_StdArbeit = new System.Windows.Forms.TextBox();
			label_ArbStd = new System.Windows.Forms.Label();
			label_StdAbW = new System.Windows.Forms.Label();
			checkBox_sunday = new System.Windows.Forms.CheckBox();
			checkBox_saturday = new System.Windows.Forms.CheckBox();
			checkBox_friday = new System.Windows.Forms.CheckBox();
			checkBox_thursday = new System.Windows.Forms.CheckBox();
			checkBox_wednesday = new System.Windows.Forms.CheckBox();
			checkBox_tuesday = new System.Windows.Forms.CheckBox();
			checkBox_monday = new System.Windows.Forms.CheckBox();
			textBox_Bemerkungen = new System.Windows.Forms.TextBox();
			label_Bemerk = new System.Windows.Forms.Label();
			button_cancel = new System.Windows.Forms.Button();
			button_ok = new System.Windows.Forms.Button();
			panelButtons = new System.Windows.Forms.Panel();
			timer_validate = new System.Windows.Forms.Timer(components);
			label_fromDate = new System.Windows.Forms.Label();
			label_ToDate = new System.Windows.Forms.Label();
			dateTimePicker_ToDate = new System.Windows.Forms.DateTimePicker();
			dateTimePicker_FromDate = new System.Windows.Forms.DateTimePicker();
			groupBox_Arbeit.SuspendLayout();
			groupBox_Abwesenenheit.SuspendLayout();
			panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// label_arbart
			// 
			label_arbart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			label_arbart.Location = new System.Drawing.Point(13, 52);
			label_arbart.Name = "label_arbart";
			label_arbart.Size = new System.Drawing.Size(128, 16);
			label_arbart.TabIndex = 11;
			label_arbart.Text = global::DradeVik.Resources.TextResources.GetText(843, "Arbeitsart:");
			// 
			// comboBox_WorkType
			// 
			comboBox_WorkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBox_WorkType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			comboBox_WorkType.Location = new System.Drawing.Point(13, 76);
			comboBox_WorkType.Name = "comboBox_WorkType";
			comboBox_WorkType.Size = new System.Drawing.Size(128, 21);
			comboBox_WorkType.TabIndex = 10;
			comboBox_WorkType.SelectedIndexChanged += new System.EventHandler(comboBox_Type_SelectedIndexChanged);
			comboBox_WorkType.SelectedValueChanged += new System.EventHandler(comboBox_WorkType_SelectedValueChanged);
			// 
			// comboBox_Absence
			// 
			comboBox_Absence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			comboBox_Absence.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			comboBox_Absence.Location = new System.Drawing.Point(13, 147);
			comboBox_Absence.Name = "comboBox_Absence";
			comboBox_Absence.Size = new System.Drawing.Size(128, 21);
			comboBox_Absence.TabIndex = 12;
			comboBox_Absence.SelectedIndexChanged += new System.EventHandler(comboBox_Type_SelectedIndexChanged);
			comboBox_Absence.SelectedValueChanged += new System.EventHandler(comboBox_Absence_SelectedValueChanged);
			// 
			// label_Abwesenheit
			// 
			label_Abwesenheit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			label_Abwesenheit.Location = new System.Drawing.Point(13, 128);
			label_Abwesenheit.Name = "label_Abwesenheit";
			label_Abwesenheit.Size = new System.Drawing.Size(128, 16);
			label_Abwesenheit.TabIndex = 13;
			label_Abwesenheit.Text = global::DradeVik.Resources.TextResources.GetText(848, "Abwesenheit:");
			// 
			// groupBox_Arbeit
			// 
			groupBox_Arbeit.Controls.Add(radioButton_FillRemainerWork);
			groupBox_Arbeit.Controls.Add(radioB_fillHalfWork);
			groupBox_Arbeit.Controls.Add(radioB_FillWork);
			groupBox_Arbeit.Location = new System.Drawing.Point(147, 52);
			groupBox_Arbeit.Name = "groupBox_Arbeit";
			groupBox_Arbeit.Size = new System.Drawing.Size(130, 69);
			groupBox_Arbeit.TabIndex = 14;
			groupBox_Arbeit.TabStop = false;
			groupBox_Arbeit.Text = global::DradeVik.Resources.TextResources.GetText(165, "Dauer");
			// 
			// radioButton_FillRemainerWork
			// 
			radioButton_FillRemainerWork.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			radioButton_FillRemainerWork.Location = new System.Drawing.Point(8, 48);
			radioButton_FillRemainerWork.Name = "radioButton_FillRemainerWork";
			radioButton_FillRemainerWork.Size = new System.Drawing.Size(116, 16);
			radioButton_FillRemainerWork.TabIndex = 5;
			radioButton_FillRemainerWork.Text = global::DradeVik.Resources.TextResources.GetText(4080, "auf Sollzeit füllen");
			radioButton_FillRemainerWork.CheckedChanged += new System.EventHandler(radioButton_FillRemainerWork_CheckedChanged);
			// 
			// radioB_fillHalfWork
			// 
			radioB_fillHalfWork.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			radioB_fillHalfWork.Location = new System.Drawing.Point(8, 32);
			radioB_fillHalfWork.Name = "radioB_fillHalfWork";
			radioB_fillHalfWork.Size = new System.Drawing.Size(116, 16);
			radioB_fillHalfWork.TabIndex = 3;
			radioB_fillHalfWork.Text = global::DradeVik.Resources.TextResources.GetText(3897, "halbe Sollzeit");
			radioB_fillHalfWork.CheckedChanged += new System.EventHandler(radioB_FillHalf_CheckedChanged);
			// 
			// radioB_FillWork
			// 
			radioB_FillWork.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			radioB_FillWork.Location = new System.Drawing.Point(8, 16);
			radioB_FillWork.Name = "radioB_FillWork";
			radioB_FillWork.Size = new System.Drawing.Size(116, 16);
			radioB_FillWork.TabIndex = 2;
			radioB_FillWork.Text = global::DradeVik.Resources.TextResources.GetText(3895, "Tagessollzeit");
			radioB_FillWork.CheckedChanged += new System.EventHandler(radioB_FillWork_CheckedChanged);
			// 
			// groupBox_Abwesenenheit
			// 
			groupBox_Abwesenenheit.Controls.Add(radioButton_FillRemainerAbw);
			groupBox_Abwesenenheit.Controls.Add(radioB_FillHalfAbW);
			groupBox_Abwesenenheit.Controls.Add(radioB_FillAbW);
			groupBox_Abwesenenheit.Location = new System.Drawing.Point(147, 122);
			groupBox_Abwesenenheit.Name = "groupBox_Abwesenenheit";
			groupBox_Abwesenenheit.Size = new System.Drawing.Size(130, 69);
			groupBox_Abwesenenheit.TabIndex = 15;
			groupBox_Abwesenenheit.TabStop = false;
			groupBox_Abwesenenheit.Text = global::DradeVik.Resources.TextResources.GetText(165, "Dauer");
			// 
			// radioButton_FillRemainerAbw
			// 
			radioButton_FillRemainerAbw.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			radioButton_FillRemainerAbw.Location = new System.Drawing.Point(8, 48);
			radioButton_FillRemainerAbw.Name = "radioButton_FillRemainerAbw";
			radioButton_FillRemainerAbw.Size = new System.Drawing.Size(116, 16);
			radioButton_FillRemainerAbw.TabIndex = 4;
			radioButton_FillRemainerAbw.Text = global::DradeVik.Resources.TextResources.GetText(4080, "auf Sollzeit füllen");
			radioButton_FillRemainerAbw.CheckedChanged += new System.EventHandler(radioButton_FillRemainerAbw_CheckedChanged);
			// 
			// radioB_FillHalfAbW
			// 
			radioB_FillHalfAbW.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			radioB_FillHalfAbW.Location = new System.Drawing.Point(8, 32);
			radioB_FillHalfAbW.Name = "radioB_FillHalfAbW";
			radioB_FillHalfAbW.Size = new System.Drawing.Size(116, 16);
			radioB_FillHalfAbW.TabIndex = 3;
			radioB_FillHalfAbW.Text = global::DradeVik.Resources.TextResources.GetText(3897, "halbe Sollzeit");
			radioB_FillHalfAbW.CheckedChanged += new System.EventHandler(radioB_FillHalfAbW_CheckedChanged);
			// 
			// radioB_FillAbW
			// 
			radioB_FillAbW.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			radioB_FillAbW.Location = new System.Drawing.Point(8, 16);
			radioB_FillAbW.Name = "radioB_FillAbW";
			radioB_FillAbW.Size = new System.Drawing.Size(116, 16);
			radioB_FillAbW.TabIndex = 2;
			radioB_FillAbW.Text = global::DradeVik.Resources.TextResources.GetText(3895, "Tagessollzeit");
			radioB_FillAbW.CheckedChanged += new System.EventHandler(radioB_FillAbW_CheckedChanged);
			// 
			// textBox_StdAbW
			// 
			textBox_StdAbW.Location = new System.Drawing.Point(284, 152);
			textBox_StdAbW.Name = "textBox_StdAbW";
			textBox_StdAbW.Size = new System.Drawing.Size(64, 20);
			textBox_StdAbW.TabIndex = 19;
			textBox_StdAbW.TextChanged += new System.EventHandler(textBox_StdAbW_TextChanged);
			textBox_StdAbW.Enter += new System.EventHandler(textBox_StdAbW_Enter);
			textBox_StdAbW.Validating += new System.ComponentModel.CancelEventHandler(TimeTextBoxesPositiveOnly_Validating);
			// 
			// textBox_StdArbeit
			// 
			textBox_StdArbeit.Location = new System.Drawing.Point(284, 76);
			textBox_StdArbeit.Name = "textBox_StdArbeit";
			textBox_StdArbeit.Size = new System.Drawing.Size(64, 20);
			textBox_StdArbeit.TabIndex = 17;
			textBox_StdArbeit.TextChanged += new System.EventHandler(textBox_StdArbeit_TextChanged);
			textBox_StdArbeit.Enter += new System.EventHandler(textBox_StdArbeit_Enter);
			textBox_StdArbeit.Validating += new System.ComponentModel.CancelEventHandler(TimeTextBoxesPositiveOnly_Validating);
			// 
			// label_ArbStd
			// 
			label_ArbStd.Location = new System.Drawing.Point(284, 52);
			label_ArbStd.Name = "label_ArbStd";
			label_ArbStd.Size = new System.Drawing.Size(72, 16);
			label_ArbStd.TabIndex = 16;
			label_ArbStd.Text = global::DradeVik.Resources.TextResources.GetText(847, "Stunden");
			// 
			// label_StdAbW
			// 
			label_StdAbW.Location = new System.Drawing.Point(284, 128);
			label_StdAbW.Name = "label_StdAbW";
			label_StdAbW.Size = new System.Drawing.Size(72, 16);
			label_StdAbW.TabIndex = 18;
			label_StdAbW.Text = global::DradeVik.Resources.TextResources.GetText(847, "Stunden");
			// 
			// checkBox_sunday
			// 
			checkBox_sunday.AutoSize = true;
			checkBox_sunday.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			checkBox_sunday.Location = new System.Drawing.Point(277, 201);
			checkBox_sunday.Name = "checkBox_sunday";
			checkBox_sunday.Size = new System.Drawing.Size(37, 17);
			checkBox_sunday.TabIndex = 30;
			checkBox_sunday.Text = global::DradeVik.Resources.TextResources.GetText(4558, "So");
			checkBox_sunday.UseVisualStyleBackColor = true;
			// 
			// checkBox_saturday
			// 
			checkBox_saturday.AutoSize = true;
			checkBox_saturday.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			checkBox_saturday.Location = new System.Drawing.Point(232, 201);
			checkBox_saturday.Name = "checkBox_saturday";
			checkBox_saturday.Size = new System.Drawing.Size(37, 17);
			checkBox_saturday.TabIndex = 29;
			checkBox_saturday.Text = global::DradeVik.Resources.TextResources.GetText(4559, "Sa");
			checkBox_saturday.UseVisualStyleBackColor = true;
			// 
			// checkBox_friday
			// 
			checkBox_friday.AutoSize = true;
			checkBox_friday.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			checkBox_friday.Location = new System.Drawing.Point(191, 201);
			checkBox_friday.Name = "checkBox_friday";
			checkBox_friday.Size = new System.Drawing.Size(33, 17);
			checkBox_friday.TabIndex = 28;
			checkBox_friday.Text = global::DradeVik.Resources.TextResources.GetText(4560, "Fr");
			checkBox_friday.UseVisualStyleBackColor = true;
			// 
			// checkBox_thursday
			// 
			checkBox_thursday.AutoSize = true;
			checkBox_thursday.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			checkBox_thursday.Location = new System.Drawing.Point(145, 201);
			checkBox_thursday.Name = "checkBox_thursday";
			checkBox_thursday.Size = new System.Drawing.Size(38, 17);
			checkBox_thursday.TabIndex = 27;
			checkBox_thursday.Text = global::DradeVik.Resources.TextResources.GetText(4561, "Do");
			checkBox_thursday.UseVisualStyleBackColor = true;
			// 
			// checkBox_wednesday
			// 
			checkBox_wednesday.AutoSize = true;
			checkBox_wednesday.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			checkBox_wednesday.Location = new System.Drawing.Point(102, 201);
			checkBox_wednesday.Name = "checkBox_wednesday";
			checkBox_wednesday.Size = new System.Drawing.Size(35, 17);
			checkBox_wednesday.TabIndex = 26;
			checkBox_wednesday.Text = global::DradeVik.Resources.TextResources.GetText(4562, "Mi");
			checkBox_wednesday.UseVisualStyleBackColor = true;
			// 
			// checkBox_tuesday
			// 
			checkBox_tuesday.AutoSize = true;
			checkBox_tuesday.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			checkBox_tuesday.Location = new System.Drawing.Point(60, 201);
			checkBox_tuesday.Name = "checkBox_tuesday";
			checkBox_tuesday.Size = new System.Drawing.Size(34, 17);
			checkBox_tuesday.TabIndex = 25;
			checkBox_tuesday.Text = global::DradeVik.Resources.TextResources.GetText(4563, "Di");
			checkBox_tuesday.UseVisualStyleBackColor = true;
			// 
			// checkBox_monday
			// 
			checkBox_monday.AutoSize = true;
			checkBox_monday.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			checkBox_monday.Location = new System.Drawing.Point(13, 201);
			checkBox_monday.Name = "checkBox_monday";
			checkBox_monday.Size = new System.Drawing.Size(39, 17);
			checkBox_monday.TabIndex = 24;
			checkBox_monday.Text = global::DradeVik.Resources.TextResources.GetText(4564, "Mo");
			checkBox_monday.UseVisualStyleBackColor = true;
			// 
			// textBox_Bemerkungen
			// 
			textBox_Bemerkungen.Location = new System.Drawing.Point(10, 237);
			textBox_Bemerkungen.MaxLength = 50;
			textBox_Bemerkungen.Name = "textBox_Bemerkungen";
			textBox_Bemerkungen.Size = new System.Drawing.Size(338, 20);
			textBox_Bemerkungen.TabIndex = 23;
			// 
			// label_Bemerk
			// 
			label_Bemerk.Location = new System.Drawing.Point(12, 218);
			label_Bemerk.Name = "label_Bemerk";
			label_Bemerk.Size = new System.Drawing.Size(331, 16);
			label_Bemerk.TabIndex = 22;
			label_Bemerk.Text = global::DradeVik.Resources.TextResources.GetText(355, "Bemerkungen");
			// 
			// button_cancel
			// 
			button_cancel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			button_cancel.AutoEllipsis = true;
			button_cancel.Image = (System.Drawing.Image)resources.GetObject("button_cancel.Image");
			button_cancel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			button_cancel.Location = new System.Drawing.Point(244, 8);
			button_cancel.Name = "button_cancel";
			button_cancel.Size = new System.Drawing.Size(110, 26);
			button_cancel.TabIndex = 7;
			button_cancel.Text = global::DradeVik.Resources.TextResources.GetText(176, "Abbrechen");
			button_cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			button_cancel.Click += new System.EventHandler(button_cancel_Click);
			// 
			// button_ok
			// 
			button_ok.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			button_ok.Image = (System.Drawing.Image)resources.GetObject("button_ok.Image");
			button_ok.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
			button_ok.Location = new System.Drawing.Point(128, 8);
			button_ok.Name = "button_ok";
			button_ok.Size = new System.Drawing.Size(110, 26);
			button_ok.TabIndex = 6;
			button_ok.Text = global::DradeVik.Resources.TextResources.GetText(1354, "Übernehmen");
			button_ok.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			button_ok.Click += new System.EventHandler(button_ok_Click);
			// 
			// panelButtons
			// 
			panelButtons.Controls.Add(button_cancel);
			panelButtons.Controls.Add(button_ok);
			panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			panelButtons.Location = new System.Drawing.Point(0, 277);
			panelButtons.Name = "panelButtons";
			panelButtons.Size = new System.Drawing.Size(359, 39);
			panelButtons.TabIndex = 31;
			// 
			// timer_validate
			// 
			timer_validate.Interval = 1000;
			timer_validate.Tick += new System.EventHandler(timer_validate_Tick);
			// 
			// label_fromDate
			// 
			label_fromDate.AutoSize = true;
			label_fromDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			label_fromDate.Location = new System.Drawing.Point(12, 16);
			label_fromDate.Name = "label_fromDate";
			label_fromDate.Size = new System.Drawing.Size(33, 13);
			label_fromDate.TabIndex = 33;
			label_fromDate.Text = global::DradeVik.Resources.TextResources.GetText(6511, "Von:");
			// 
			// label_ToDate
			// 
			label_ToDate.AutoSize = true;
			label_ToDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			label_ToDate.Location = new System.Drawing.Point(152, 16);
			label_ToDate.Name = "label_ToDate";
			label_ToDate.Size = new System.Drawing.Size(28, 13);
			label_ToDate.TabIndex = 35;
			label_ToDate.Text = global::DradeVik.Resources.TextResources.GetText(3307, "Bis:");
			// 
			// dateTimePicker_ToDate
			// 
			dateTimePicker_ToDate.CustomFormat = "dd.MM.yyyy";
			dateTimePicker_ToDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			dateTimePicker_ToDate.Location = new System.Drawing.Point(191, 12);
			dateTimePicker_ToDate.Name = "dateTimePicker_ToDate";
			dateTimePicker_ToDate.Size = new System.Drawing.Size(95, 20);
			dateTimePicker_ToDate.TabIndex = 34;
			// 
			// dateTimePicker_FromDate
			// 
			dateTimePicker_FromDate.CustomFormat = "dd.MM.yyyy";
			dateTimePicker_FromDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			dateTimePicker_FromDate.Location = new System.Drawing.Point(51, 12);
			dateTimePicker_FromDate.Name = "dateTimePicker_FromDate";
			dateTimePicker_FromDate.Size = new System.Drawing.Size(95, 20);
			dateTimePicker_FromDate.TabIndex = 32;
			// 
			// AddSupplementEntryDialog
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(359, 316);
			ControlBox = false;
			Controls.Add(label_ToDate);
			Controls.Add(dateTimePicker_ToDate);
			Controls.Add(label_fromDate);
			Controls.Add(dateTimePicker_FromDate);
			Controls.Add(panelButtons);
			Controls.Add(checkBox_sunday);
			Controls.Add(checkBox_saturday);
			Controls.Add(checkBox_friday);
			Controls.Add(checkBox_thursday);
			Controls.Add(checkBox_wednesday);
			Controls.Add(checkBox_tuesday);
			Controls.Add(checkBox_monday);
			Controls.Add(textBox_Bemerkungen);
			Controls.Add(label_Bemerk);
			Controls.Add(textBox_StdAbW);
			Controls.Add(textBox_StdArbeit);
			Controls.Add(label_ArbStd);
			Controls.Add(label_StdAbW);
			Controls.Add(groupBox_Arbeit);
			Controls.Add(groupBox_Abwesenenheit);
			Controls.Add(label_arbart);
			Controls.Add(comboBox_WorkType);
			Controls.Add(comboBox_Absence);
			Controls.Add(label_Abwesenheit);
			MinimumSize = new System.Drawing.Size(375, 347);
			Name = "AddSupplementEntryDialog";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = global::DradeVik.Resources.TextResources.GetText(8393, "AddSupplementEntryDialog");
			Load += new System.EventHandler(AddSupplementEntryDialog_Load);
			VisibleChanged += new System.EventHandler(AddSupplementEntryDialog_VisibleChanged);
			groupBox_Arbeit.ResumeLayout(false);
			groupBox_Abwesenenheit.ResumeLayout(false);
			panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
