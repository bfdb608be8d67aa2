/*
 * Builds a driver's activity timeline from a tachograph event collection and checks it against the
 * driving, rest and working-time limits of the selected law. The parameterless constructor creates
 * the lists and loads limits from Settings. The event constructor may switch the law from the
 * first event's actuator, then runs fillEvents, AssignDrivePeriods, AssignVehiclePeriods and
 * AssignDriverPeriods in that order, because each step reads what an earlier one filled (_drive,
 * _periods, _lastVuEvent). The checking constructors then set an infringement window and call
 * CheckDrivePeriods, CheckWeeks, checkMessages and, in one variant, CheckWeeklyRest before sorting
 * the infringements. Several steps walk the shared _events collection with its cursor and filter.
 * The remaining public methods slice the stored results per day or range and map infringement
 * numbers to law-specific texts.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

using System.Data;

using DradeVik.Commons.IO;
using DradeVik.Tplus;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.ExceptionHandler;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Reader;
using DradeVik.Data;
using DradeVik.Reporting;
using DradeVik.Commons;
using DradeVik.Tplus.Entities.Filter;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Translators;
using DradeVik.Tplus.Entities.OrgStruct;
using DradeVik.Tplus.Entities.StructuredData;
using DradeVik.Tplus.Entities.Asset;
using DradeVik.Tplus.Digitacho;
using DradeVik.Tplus.Printing;
using DradeVik.Tplus.Entities.Messages;
using DradeVik.Tplus.Periods;
using DradeVik.Tplus.Entities.Online;
using DradeVik.Tplus.Wrc.Countries;
using DradeVik.Tplus.Wrc.Core;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Licenses;


namespace DradeVik.Tplus.Roules {
	/// <summary>
	/// All intermediate results are held as fields, so the display and text methods return
	/// meaningful data only after one of the event-taking constructors has run.
	/// </summary>
	public class DriverRoules {

		/// <summary>
		/// Input events shared with the caller. fillEvents writes a shifted time back into
		/// CardNotInsert events, and the period and checking steps move this collection's cursor
		/// and change its filter and date range.
		/// </summary>
		public EventsCollection _events;
		/// <summary>
		/// Drive periods from AssignDrivePeriods. Each one runs from the end of a pause of at least
		/// _parPeriodeBreak to the start of the next such pause, and TimeToNext holds the gap that
		/// follows it.
		/// </summary>
		private TraficActivityCollection _periods = new TraficActivityCollection();
		/// <summary>
		/// Overspeeding spans collected by fillEvents, in local time. A span still open when the
		/// events run out is added with End set to DateTime.MaxValue.
		/// </summary>
		private TraficActivityCollection _outOfScope = new TraficActivityCollection();
		/// <summary>
		/// Zero-length marks at clock-alteration events, stored in event time without conversion to
		/// local time.
		/// </summary>
		private TraficActivityCollection _timeOverlaps = new TraficActivityCollection();
		private TraficActivityCollection _teamDriven = new TraficActivityCollection();
		/// <summary>
		/// vehicleOverspeeding events. VuKmAtMidnight reads the first value field of each one as an
		/// odometer value.
		/// </summary>
		private EventsCollection _eventsVuKm = new EventsCollection();
		/// <summary>
		/// Vehicle usage spans from AssignVehiclePeriods, sorted, with Marked alternating whenever
		/// the vehicle name changes.
		/// </summary>
		public PeriodActivityCollection _vehicles = new PeriodActivityCollection();
		/// <summary>
		/// Driver periods built from card events, vehicle-side card events and filled km gaps by
		/// AssignDriverPeriods and AssignDriverPeriods_time.
		/// </summary>
		public PeriodActivityCollection _drivers = new PeriodActivityCollection();
		/// <summary>
		/// Spans that run from the first driver activity event to the next Out* event, shown by
		/// DisplayDriversInOut.
		/// </summary>
		public PeriodActivityCollection _driversInOut = new PeriodActivityCollection();
		/// <summary>
		/// Activity timeline from fillEvents. Adjacent entries of the same activity are merged, and
		/// a 45-hour pause is appended after the last closed segment.
		/// </summary>
		public TraficActivityCollection _drive;
		/// <summary>
		/// Every check appends to this list. The constructors with an infringement window sort it
		/// at the end.
		/// </summary>
		public Infringements _infringements;
		/// <summary>
		/// Set by fillEvents from vehicle events outside the excluded subtypes. If none are found,
		/// these stay at MinValue and MaxValue, and the skip test in the main loop then never
		/// matches.
		/// </summary>
		private DateTime _lastVuEvent = DateTime.MinValue;
		private DateTime _firstVuEvent = DateTime.MaxValue;
		/// <summary>
		/// Window for the checks. Only drive periods starting from infringementsStart up to the day
		/// after infringementsEnd are examined, and weekly infringements are kept only when their
		/// start lies in that range.
		/// </summary>
		private DateTime infringementsStart = DateTime.MinValue;
		private DateTime infringementsEnd = DateTime.MinValue;
		/// <summary>
		/// Weekly rest window passed to CheckWeeklyRest. Only the six-argument constructor sets it.
		/// </summary>
		public DateTime wrStart = DateTime.MinValue;
		public DateTime wrEnd = DateTime.MinValue;
		/// <summary>
		/// Blocks of the simplified timeline that the continuous-driving checks have consumed, kept
		/// for DaysFourAndAHalfPeriods.
		/// </summary>
		private TraficActivityCollection usedFourAndAHalf = new TraficActivityCollection();

		/// <summary>
		/// Lowest ValidationState among vehicle events, starting from NotVerified. firstSigFail and
		/// lastSigFail bound the events below Valid and stay at MaxValue and MinValue when there
		/// are none.
		/// </summary>
		public ValidationStates SiganturFailure;
		public DateTime firstSigFail;
		public DateTime lastSigFail;
		public DateTime LastVuEvent { get { return _lastVuEvent; } }
		public DateTime FirstVuEvent { get { return _firstVuEvent; } }

		/// <summary>
		/// Law chosen by LoadParameter. It selects the limits there and the branches in
		/// CheckDrivePeriods, CheckWeeks, ShortText and ArticleText.
		/// </summary>
		public Parameters _parRoulename;
		/// <summary>
		/// Law taken from the driver's PropItem. When it is not None, it replaces the
		/// setting-derived law on every LoadParameter call.
		/// </summary>
		private Parameters _lawOverride = Parameters.None;
		/// <summary>
		/// Minimum pause length that ends a drive period in AssignDrivePeriods.
		/// </summary>
		public TimeSpan _parPeriodeBreak;
		/// <summary>
		/// Work or standby length at or above which fillEvents turns an entry into a pause, when
		/// _optionPeriodeBreakWork is set.
		/// </summary>
		public TimeSpan _parPeriodeBreakW;
		public TimeSpan _parSmalPause;
		public TimeSpan _parBigPause;
		public TimeSpan _parPeriodeDriveTimeMax;
		public TimeSpan _parPeriodeDriveTimeOrdinary;
		public TimeSpan _parDriveTimeWeekly;
		public TimeSpan _parDriveTime2Weeks;
		public TimeSpan _parWorkTimeWeekly;
		public TimeSpan _parDrivetimeWithoutPause;
		public TimeSpan _parDrivePause;
		public TimeSpan _parRecreationOrdinary;
		public TimeSpan _parRecreationTeam;
		public TimeSpan _parRecreationShort;
		public TimeSpan _parRecreationSplited1;
		public TimeSpan _parRecreationSplited2;
		public TimeSpan _parRecreationSplitedTotal;
		/// <summary>
		/// Switches that reclassification on. _optionPeriodeBreakMidnight limits it to entries that
		/// cross midnight.
		/// </summary>
		public bool _optionPeriodeBreakWork;
		public bool _optionPeriodeBreakMidnight;
		public bool _optionSmalPauseIsWork;
		public TimeSpan _parWorkUntilBreak;
		public TimeSpan _parWorkBreakTime1;
		public TimeSpan _parWorkBreakTime2;
		/// <summary>
		/// Weekly ceiling that preloadWeekSoll uses when it derives _weekLaw.
		/// </summary>
		public TimeSpan _maxSaldoLaw = new TimeSpan(46, 0, 0);

		/// <summary>
		/// LoadParameter reaches 1, 2, 5 and 6 from setting indexes 0 to 3. Values 3 and 4 can only
		/// come from the driver override.
		/// </summary>
		public enum Parameters { None = 0, EU_3820_85 = 1, EU_561_2006 = 2, CH_ARV1_95 = 3, CH_ARV2_98 = 4, AETR = 5, EU_561_2006_Continuous_driving = 6 }

		/// <summary>
		/// Start dates copied by preloadWeekSoll from the driver record. MaxValue means the value
		/// has not been set.
		/// </summary>
		public DateTime _startCalculation = DateTime.MaxValue;
		public DateTime _startCalc_Law = DateTime.MaxValue;

		/// <summary>
		/// Balances kept as TimeSpans. The plain totals come from the Driver object; the *ToWeek
		/// and *ToDay values come from the first and last database saldo rows read by
		/// preloadWeekSoll.
		/// </summary>
		public TimeSpan _saldoIntern = TimeSpan.Zero;
		public TimeSpan _saldoInternToWeek = TimeSpan.Zero;
		public TimeSpan _saldoInternToDay = TimeSpan.Zero;
		public TimeSpan _saldoLaw = TimeSpan.Zero;
		public TimeSpan _saldoLawToWeek = TimeSpan.Zero;
		public TimeSpan _weekLaw = TimeSpan.Zero;
		public TimeSpan _balanceHoliday = TimeSpan.Zero;
		public TimeSpan _balanceHolidayToDay = TimeSpan.Zero;
		public TimeSpan _balanceHolidayToWeek = TimeSpan.Zero;


		#region scheduler
		/// <summary>
		/// Figures for the week of lastDataTime, filled by CheckDrivePeriods and CheckWeeks. Each
		/// *Rest value is a fixed limit minus the matching *Done value and can become negative.
		/// </summary>
		public struct SchedulerStruct {
			public DateTime lastDataTime;
			public TimeSpan weeklyDriveDone;
			public TimeSpan weeklyDriveRest;
			public TimeSpan fortnightDriveDone;
			public TimeSpan fortnightDriveRest;
			public TimeSpan weeklyWorkDone;
			public TimeSpan weeklyWorkRest;
			public int dailyDriveCountDone;
			public int dailyDriveCountRest;
			public int dailyRestCountDone;
			public int dailyRestCountRest;
			public TimeSpan weeklyLongDone;
			public TimeSpan weeklyLongRest;
			public TimeSpan weeklyLongPauseBefore;
			public global::PanelSpot spot;
		}
		/// <summary>
		/// Partly reset at the start of CheckDrivePeriods. Fields the checks do not reach keep
		/// their earlier values.
		/// </summary>
		public SchedulerStruct scheduler;
		#endregion

		/// <summary>
		/// Creates the timeline and infringement lists and loads limits from Settings, so every
		/// other constructor starts from the configured law.
		/// </summary>
		public DriverRoules() {
			_infringements = new Infringements();
			_drive = new TraficActivityCollection();
			LoadParameter();
		}

		/// <summary>
		/// Builds the timeline, drive periods, vehicle periods and driver periods from the events.
		/// workCheck only matters to the checking constructors that chain to this one.
		/// </summary>
		public DriverRoules(EventsCollection events, bool workCheck) : this() {
			_drive.Clear();
			_events = events;
			// If the first event has an actuator whose PropItem holds a positive law value, that
			// law overrides the setting and the limits are loaded again. A null or empty
			// collection skips this step.
			if (_events != null && _events.Count > 0 && _events[0].Actuator != null) {
				long ix = _events[0].Actuator.IxActuator;
				PropItem prop = new PropItem(ix, PropItem.Source.driver);
				if (prop.Law > 0) {
					_lawOverride = (Parameters)prop.Law;
					LoadParameter();
				}
			}
			// The order matters: AssignDrivePeriods reads _drive from fillEvents, and fillEvents
			// sets _lastVuEvent, which AssignDriverPeriods_time uses to skip earlier vehicle drive
			// events.
			fillEvents();
			AssignDrivePeriods();
			AssignVehiclePeriods();
			AssignDriverPeriods();
		}

		/// <summary>
		/// A checkInfringements of MinValue runs no checks. The window end is set two days short of
		/// MaxValue so that the AddDays(1) calls on infringementsEnd inside the checks stay within
		/// the DateTime range.
		/// </summary>
		public DriverRoules(EventsCollection events, bool workCheck, DateTime checkInfringements) : this(events, workCheck) {
			if (checkInfringements > DateTime.MinValue) {
				// The window starts a week early, so periods and infringements from that week are
				// processed as well. Callers filter by day afterwards.
				infringementsStart = checkInfringements.AddDays(-7);
				infringementsEnd = DateTime.MaxValue.AddDays(-2);
				CheckDrivePeriods(workCheck);
				CheckWeeks();
				checkMessages();
				_infringements.Sort();
			}
		}

		/// <summary>
		/// Works like the single-date variant but with an explicit end. The end must stay at least
		/// a day below MaxValue, because the checks add a day to it.
		/// </summary>
		public DriverRoules(EventsCollection events, bool workCheck, DateTime checkInfringementsStart, DateTime checkInfringementsEnd) : this(events, workCheck) {
			if (checkInfringementsStart > DateTime.MinValue) {
				infringementsStart = checkInfringementsStart.AddDays(-7);
				infringementsEnd = checkInfringementsEnd;
				CheckDrivePeriods(workCheck);
				CheckWeeks();
				checkMessages();
				_infringements.Sort();
			}
		}

		/// <summary>
		/// After the other checks, also runs CheckWeeklyRest with the given weekly rest window.
		/// </summary>
		public DriverRoules(EventsCollection events, bool workCheck, DateTime checkInfringementsStart, DateTime checkInfringementsEnd, DateTime weeklyRestStart, DateTime weeklyRestEnd)
			: this(events, workCheck) {
			if (checkInfringementsStart > DateTime.MinValue) {
				wrStart = weeklyRestStart;
				wrEnd = weeklyRestEnd;
				infringementsStart = checkInfringementsStart.AddDays(-7);
				infringementsEnd = checkInfringementsEnd;
				CheckDrivePeriods(workCheck);
				CheckWeeks();
				checkMessages();
				CheckWeeklyRest();
				_infringements.Sort();
			}
		}

		/// <summary>
		/// Maps the CurrentLaw_idx setting to a law: indexes 0 and 1 become 1 and 2, and higher
		/// indexes are shifted by two, so 2 becomes AETR and 3 becomes
		/// EU_561_2006_Continuous_driving. Base limits are set first, then law-specific overrides.
		/// </summary>
		public void LoadParameter() {
			int idx = Settings.GetParam("CurrentLaw_idx", 0);
			if (idx >= 2)
				idx = idx + 2;
			_parRoulename = (Parameters)(idx + 1);
			if (_lawOverride != Parameters.None)
				_parRoulename = _lawOverride;
			// Setting strings in h:mm form are parsed by TimeSpan.Parse. A malformed setting
			// throws here, during construction.
			_parPeriodeBreak = TimeSpan.Parse(Settings.GetParam("drivePeriodeBreaktime", "8:00"));
			_parPeriodeBreakW = TimeSpan.Parse(Settings.GetParam("workHours", "8:00"));
			_parSmalPause = TimeSpan.FromMinutes(15);
			_parBigPause = TimeSpan.FromMinutes(30);
			_parPeriodeDriveTimeMax = TimeSpan.Parse("10:00");
			_parPeriodeDriveTimeOrdinary = TimeSpan.Parse("9:00");
			_parDriveTimeWeekly = TimeSpan.FromHours(56);
			_parDriveTime2Weeks = TimeSpan.FromHours(90);
			_parWorkTimeWeekly = TimeSpan.FromHours(56);
			_parDrivetimeWithoutPause = TimeSpan.FromHours(4.5);
			_parDrivePause = TimeSpan.FromMinutes(45);
			_parRecreationOrdinary = TimeSpan.FromHours(11);
			_parRecreationShort = TimeSpan.FromHours(9);
			_parRecreationTeam = TimeSpan.FromHours(8);
			_parRecreationSplited1 = TimeSpan.FromHours(8);
			_parRecreationSplited2 = TimeSpan.FromHours(1);
			_parRecreationSplitedTotal = TimeSpan.FromHours(12);
			_parWorkUntilBreak = TimeSpan.Parse("5:30");
			_parWorkBreakTime1 = TimeSpan.FromMinutes(30);
			_parWorkBreakTime2 = TimeSpan.FromHours(1);
			// Both EU 561 variants raise the period break and the team and first split rest to 9
			// hours, the second split part to 3 hours and weekly working time to 60 hours. The
			// workHours default also becomes 9:00.
			if (_parRoulename == Parameters.EU_561_2006 || _parRoulename == Parameters.EU_561_2006_Continuous_driving) {
				_parPeriodeBreak = TimeSpan.FromHours(9);
				_parPeriodeBreakW = TimeSpan.Parse(Settings.GetParam("workHours", "9:00"));
				_parRecreationTeam = TimeSpan.FromHours(9);
				_parRecreationSplited1 = TimeSpan.FromHours(9);
				_parRecreationSplited2 = TimeSpan.FromHours(3);
				_parRecreationSplitedTotal = TimeSpan.FromHours(12);
				_parWorkTimeWeekly = TimeSpan.FromHours(60);
			} else if (_parRoulename == Parameters.CH_ARV2_98) {
				// CH_ARV2_98 lowers the 10-hour driving maximum to 9 hours and the driving pause
				// to 30 minutes. CheckDrivePeriods also skips its daily extension counting for
				// this law.
				_parPeriodeDriveTimeMax = TimeSpan.FromHours(9);
				_parDrivePause = TimeSpan.FromMinutes(30);
			}

			// By default long work is not reclassified, and when reclassification is on, only
			// entries crossing midnight are affected.
			_optionPeriodeBreakWork = Settings.GetParam("doDrivePeriodCorrection", false);
			_optionPeriodeBreakMidnight = Settings.GetParam("onlyThruMidnight", true);

			_optionSmalPauseIsWork = true;
		}

		/// <summary>
		/// Copies the driver's start dates and balances, then reads daily saldo rows from the
		/// database for the days from the last Sunday up to the day before `to`. The first row
		/// gives the week-start balances; the last row gives the day balances and _weekLaw. Needs
		/// the SQL connection from DataStoreService.
		/// </summary>
		public void preloadWeekSoll(DradeVik.Tplus.Entities.Org.Driver drv, DateTime to, DradeVik.Tplus.Entities.Collections.EventsCollection _events) {
			if (drv.StartCalculation > DateTime.MinValue)
				_startCalculation = drv.StartCalculation.Date;
			_startCalc_Law = drv.StartDate.Date;
			_balanceHoliday = drv.SaldoVacation;
			_saldoIntern = drv.SaldoIntern;
			_saldoLaw = drv.SaldoLaw;
			// `to` moves back a day so the rows end before it. For example, a `to` on Wednesday
			// reads Sunday through Tuesday, and a `to` on Monday reads only Sunday.
			to = to.AddDays(-1);
			// calculate the saldo up the week
			DateTime from = to;
			while (from.DayOfWeek != DayOfWeek.Sunday)
				from = from.AddDays(-1);
			DataSet ds = ClientAdapter.GetDBDriverSaldo(DataStoreService.GetInstance().getSqlConnection(), drv.IxDriver, from, to);
			// A null result is treated as a database error. An empty table leaves the *ToWeek and
			// *ToDay fields at their earlier values.
			if (ds == null) throw new ApplicationException(TextResources.GetText(2245, "Fehler beim aktualisieren der Datenbanksaldodaten"));
			if (ds.Tables[0].Rows.Count < 1) return;
			DataRow d = ds.Tables[0].Rows[0];
			// countStandbyAsWork picks the standby-inclusive columns. Each column holds an int
			// count of minutes, which is turned into a TimeSpan.
			if (Settings.GetParam("countStandbyAsWork", false)) {
				_saldoInternToWeek = new TimeSpan(0, (int)d["saldo_standby"], 0);
				_saldoLawToWeek = new TimeSpan(0, (int)d["saldo_standby_law"], 0);
			} else {
				_saldoInternToWeek = new TimeSpan(0, (int)d["saldo"], 0);
				_saldoLawToWeek = new TimeSpan(0, (int)d["saldo_law"], 0);
			}
			_balanceHolidayToWeek = new TimeSpan(0, (int)d["saldo_vacation"], 0);

			DataRow e = ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1];
			if (Settings.GetParam("countStandbyAsWork", false)) {
				_saldoInternToDay = new TimeSpan(0, (int)e["saldo_standby"], 0);
				// _weekLaw is 46 hours minus the allowed week minutes, plus the current law
				// balance, minus the week-start law balance. For example, allow 2400, saldo_law
				// 120 and a week start of 60 give 46h - 40h + 2h - 1h = 7h. The value is left
				// unchanged when the last day is a Sunday.
				if (to.DayOfWeek != DayOfWeek.Sunday)
					_weekLaw =  _maxSaldoLaw - new TimeSpan(0, (int)e ["allow_standby_week_law"], 0) + new TimeSpan(0, (int)e["saldo_standby_law"], 0) - _saldoLawToWeek;
			} else {
				_saldoInternToDay = new TimeSpan(0, (int)e["saldo"], 0);
				if (to.DayOfWeek != DayOfWeek.Sunday)
					_weekLaw = _maxSaldoLaw - new TimeSpan(0, (int)e ["allow_week_law"], 0) + new TimeSpan(0, (int)e["saldo_law"], 0) - _saldoLawToWeek;
			}
			_balanceHolidayToDay = new TimeSpan(0, (int)e["saldo_vacation"], 0);
		}

		private void fillEvents() {
			fillEvents(true);
		}

		/// <summary>
		/// Turns the events into _drive with a small state machine. `before` is the activity the
		/// current event implies, and `change` is the activity open since lastLastShow. When the
		/// two differ, a segment from lastLastShow to this event's local time is closed with
		/// `change`. The same pass also collects overspeeding spans, clock marks, team spans, km
		/// events and the signature state.
		/// </summary>
		private void fillEvents(bool vehicleBeforeDriverCard) {
			TraficActivity activity = null;
			TraficActivity.enumActivity before = TraficActivity.enumActivity.Paus;
			TraficActivity.enumActivity change = TraficActivity.enumActivity.None;
			Event eventStart = new Event();
			eventStart.EventType = EventTypes.NoOperation;
			Event eventLast = new Event();
			eventLast.EventType = EventTypes.NoOperation;
			DateTime lastLastShow = DateTime.MinValue;
			int eventCount = 0;
			TraficActivity outOfScope = null;
			TraficActivity teamDriven = null;
			bool teamOpen = false;
			DateTime lastShowOutOfScope = DateTime.MinValue;
			DateTime lastShowTeam = DateTime.MinValue;

			// The first pass finds the earliest and latest vehicle events that are not speed
			// warnings, faults, card inserts or driver pauses. The main loop then skips the rest
			// of its work for vehicle events strictly after the first and up to the last of these.
			_lastVuEvent = DateTime.MinValue;
			if (vehicleBeforeDriverCard) {
				foreach (Event eve in _events) {
					if (eve.EventType == EventTypes.Vehicle
						&& eve.EventSubType != EventSubtypes.ApiMaxSpeedOvershootUTC
						&& eve.EventSubType != EventSubtypes.ApiExtendedSpeedLimitWarningStart
						&& eve.EventSubType != EventSubtypes.ApiExtendedSpeedLimitWarningStop
						&& eve.EventSubType != EventSubtypes.ApiParkingSpeedOvershootUTC
						&& eve.EventSubType != EventSubtypes.logDevValImplausablePosition
						&& eve.EventSubType != EventSubtypes.FaultTechnical
						&& eve.EventSubType != EventSubtypes.EventTechnical
						&& eve.EventSubType != EventSubtypes.vehicleOverspeed
						&& eve.EventSubType != EventSubtypes.logDevParkingGnssError
						&& eve.EventSubType != EventSubtypes.ApiCardValidationStatusStart
						&& eve.EventSubType != EventSubtypes.ApiCardValidationStatusEnd
						&& eve.EventSubType != EventSubtypes.CardInsert
						&& eve.EventSubType != EventSubtypes.CardInsertBack
						&& eve.EventSubType != EventSubtypes.DriverPause) {
						if (_firstVuEvent > eve.DateTime)
							_firstVuEvent = eve.DateTime;
						_lastVuEvent = eve.DateTime;
					}
				}
			}
			// The signature state is the minimum ValidationState over vehicle events, so a single
			// event below Valid lowers it. firstSigFail and lastSigFail bound all such events.
			SiganturFailure = ValidationStates.NotVerified;
			firstSigFail = DateTime.MaxValue;
			lastSigFail = DateTime.MinValue;
			foreach (Event eve in _events) {
				if (eve.EventType == EventTypes.Vehicle || eve.EventType == EventTypes.Vehicle) {
					if (eve.ValidationState < SiganturFailure)
						SiganturFailure = eve.ValidationState;
					if (eve.ValidationState < ValidationStates.Valid) {
						if (eve.DateTime < firstSigFail)
							firstSigFail = eve.DateTime;
						if (eve.DateTime > lastSigFail)
							lastSigFail = eve.DateTime;
					}
				}
				eventCount++;
				// Speed-limit warning subtypes still update the signature state above but change
				// nothing below.
				if (eve.EventSubType == EventSubtypes.ApiMaxSpeedOvershootUTC
					|| eve.EventSubType == EventSubtypes.ApiExtendedSpeedLimitWarningStart
					|| eve.EventSubType == EventSubtypes.ApiExtendedSpeedLimitWarningStop
					|| eve.EventSubType == EventSubtypes.ApiParkingSpeedOvershootUTC)
					continue;
				// Vehicle events inside the span found by the first pass are dropped. The first
				// such event itself is kept, because the test is strictly after it.
				if (eve.EventType == EventTypes.Vehicle && eve.DateTime <= _lastVuEvent && eve.DateTime > _firstVuEvent)
					continue;

				// vehicleOverspeeding events are kept for VuKm whatever else happens to them
				// below.
				if (eve.EventSubType == EventSubtypes.vehicleOverspeeding)
					_eventsVuKm.Add(eve);
				// A start event opens a span only when none is open, so repeated starts keep the
				// first start time.
				if (eve.EventSubType == EventSubtypes.vehicleOverspeedingStart && outOfScope == null)
					outOfScope = new TraficActivity(TraficActivity.enumActivity.None, eve.DateTime.ToLocalTime(), DateTime.MaxValue);
				// An end event closes the open span. If no span is open, it creates one from the
				// previous end, but only when this end is later. lastShowOutOfScope starts at
				// MinValue, so a first end with no start produces a span beginning at MinValue.
				if (eve.EventSubType == EventSubtypes.vehicleOverspeedingEnd) {
					if (outOfScope != null || eve.DateTime.ToLocalTime() > lastShowOutOfScope) {
						if (outOfScope == null)
							outOfScope = new TraficActivity(TraficActivity.enumActivity.None, lastShowOutOfScope, eve.DateTime.ToLocalTime());
						else
							outOfScope.End = eve.DateTime.ToLocalTime();
						_outOfScope.Add(outOfScope);
						lastShowOutOfScope = eve.DateTime.ToLocalTime();
						outOfScope = null;
					}
				}
				// Marks are stored as zero-length entries at the event time, without conversion to
				// local time.
				if (eve.EventSubType == EventSubtypes.EventClockAlteration)
					_timeOverlaps.Add(new TraficActivity(TraficActivity.enumActivity.TimeOverlap, eve.DateTime, eve.DateTime));
				// Passive-card, local-work and slave events open a team span at the first such
				// event. Later ones leave its start unchanged while it is open.
				if (eve.EventSubType == EventSubtypes.PassiveCardDrive || eve.EventSubType == EventSubtypes.PassiveCard
					|| eve.EventSubType == EventSubtypes.LocalWorkIn || eve.EventSubType == EventSubtypes.SwpSlave) {
					if (teamDriven == null) {
						teamDriven = new TraficActivity(TraficActivity.enumActivity.TeamDriver, eve.DateTime.ToLocalTime(), DateTime.MaxValue);
						teamOpen = true;
					}
				}
				// Any other event except EventDriveBegin ends the open team span at that event's
				// local time.
				if (teamOpen && (eve.EventSubType != EventSubtypes.PassiveCardDrive && eve.EventSubType != EventSubtypes.PassiveCard
					&& eve.EventSubType != EventSubtypes.LocalWorkIn && eve.EventSubType != EventSubtypes.SwpSlave && eve.EventSubType != EventSubtypes.EventDriveBegin)) {
					if (teamDriven != null || eve.DateTime.ToLocalTime() > lastShowTeam) {
						if (teamDriven == null)
							teamDriven = new TraficActivity(TraficActivity.enumActivity.None, lastShowTeam, eve.DateTime.ToLocalTime());
						else
							teamDriven.End = eve.DateTime.ToLocalTime();
						_teamDriven.Add(teamDriven);
						lastShowTeam = eve.DateTime.ToLocalTime();
						teamDriven = null;
						teamOpen = false;
					}
				}
				// Only these subtypes move the timeline. The non-team Out* subtypes are ignored
				// while the last accepted event came from a driver card.
				if (eve.EventSubType == EventSubtypes.DriverDrive
					|| eve.EventSubType == EventSubtypes.DriverWork
					|| eve.EventSubType == EventSubtypes.DriverStandby
					|| eve.EventSubType == EventSubtypes.DriverPause
					|| eve.EventSubType == EventSubtypes.PassiveCardDrive
					|| eve.EventSubType == EventSubtypes.LocalWorkIn
					|| eve.EventSubType == EventSubtypes.SwpSlave
					|| eve.EventSubType == EventSubtypes.PassiveCard
					|| (eventStart.EventType != EventTypes.DriverCard
						&& (eve.EventSubType == EventSubtypes.OutDriving
						|| eve.EventSubType == EventSubtypes.OutStandby
						|| eve.EventSubType == EventSubtypes.OutWork
						|| eve.EventSubType == EventSubtypes.OutPause))
					|| eve.EventSubType == EventSubtypes.OutWorkTeam
					|| eve.EventSubType == EventSubtypes.OutStandbyTeam
					|| eve.EventSubType == EventSubtypes.OutPauseTeam
					|| eve.EventSubType == EventSubtypes.OutDrivingTeam
					|| eve.EventSubType == EventSubtypes.ManualWork
					|| eve.EventSubType == EventSubtypes.ManualStandby
					|| eve.EventSubType == EventSubtypes.ManualPause
					|| eve.EventSubType == EventSubtypes.ManualDrive
					|| eve.EventSubType == EventSubtypes.EventDriveEnd
					|| eve.EventSubType == EventSubtypes.CardNotInsert) {
					// Maps the subtype to the activity it implies. Passive-card driving counts as
					// drive, and a passive card on its own counts as pause.
					switch (eve.EventSubType) {
						case EventSubtypes.DriverDrive:
						case EventSubtypes.PassiveCardDrive:
						case EventSubtypes.ManualDrive:
							before = TraficActivity.enumActivity.Drive;
							break;
						case EventSubtypes.DriverWork:
						case EventSubtypes.LocalWorkIn:
						case EventSubtypes.OutWorkTeam:
						case EventSubtypes.ManualWork:
							before = TraficActivity.enumActivity.Work;
							break;
						case EventSubtypes.DriverStandby:
						case EventSubtypes.SwpSlave:
						case EventSubtypes.OutStandbyTeam:
						case EventSubtypes.ManualStandby:
							before = TraficActivity.enumActivity.Standby;
							break;
						case EventSubtypes.DriverPause:
						case EventSubtypes.PassiveCard:
							before = TraficActivity.enumActivity.Paus;
							break;
						case EventSubtypes.OutPause:
						case EventSubtypes.OutPauseTeam:
						case EventSubtypes.ManualPause:
							before = TraficActivity.enumActivity.Paus;
							break;
						// A drive-end at 23:59:59 keeps the previous activity open. At any other
						// time it means pause.
						case EventSubtypes.EventDriveEnd:
							if (eve.DateTime.TimeOfDay != new TimeSpan(23, 59, 59))
								before = TraficActivity.enumActivity.Paus;
							break;
						// The extra second is written to the event object itself, so later readers
						// of _events, such as AssignDriverPeriods_time, see the shifted time.
						case EventSubtypes.CardNotInsert:
							before = TraficActivity.enumActivity.Paus;
							eve.DateTime = eve.DateTime.AddSeconds(1);
							break;
						// Out* records imply the named activity only when they come from the
						// vehicle. From other sources they mean pause.
						case EventSubtypes.OutDriving:
							if (eve.EventType == EventTypes.Vehicle)
								before = TraficActivity.enumActivity.Drive;
							else
								before = TraficActivity.enumActivity.Paus;
							break;
						case EventSubtypes.OutWork:
							if (eve.EventType == EventTypes.Vehicle)
								before = TraficActivity.enumActivity.Work;
							else
								before = TraficActivity.enumActivity.Paus;
							break;
						case EventSubtypes.OutStandby:
							if (eve.EventType == EventTypes.Vehicle)
								before = TraficActivity.enumActivity.Standby;
							else
								before = TraficActivity.enumActivity.Paus;
							break;
					}
					// While nothing is open, pause events only become eventLast, so leading pauses
					// never start a segment.
					if (change == TraficActivity.enumActivity.None && before == TraficActivity.enumActivity.Paus)
						eventLast = eve;
					else {
						// A driver-card event at the same second as eventLast, or one second after
						// it, replaces the open activity without closing a segment. eventLast is
						// not updated here, so further card events within that second replace it
						// again.
						if (eventLast.DateTime == eve.DateTime || eventLast.DateTime.AddSeconds(1) == eve.DateTime) {
							if (eve.EventType == EventTypes.DriverCard) {
								change = before;
								eventStart = eve;
								continue;
							}
						}
						// Example: drive opened at 08:00 (lastLastShow) and a work event at 10:15
						// closes a drive segment from 08:00 to 10:15; work is then open from
						// 10:15.
						if (before != change) {
							activity = new TraficActivity();
							if (eventStart.EventSource != null) {
								try {
									activity.IxEventSource = eventStart.EventSourceIdentification;
									activity.EventSourceName = eventStart.EventSourceName;
								} catch { }
							}
							// The first closed segment starts at the event that opened it. After
							// that, each segment starts where the previous one ended, so the
							// timeline has no gaps.
							if (lastLastShow == DateTime.MinValue)
								lastLastShow = eventStart.DateTime.ToLocalTime();
							activity.Start = lastLastShow;
							activity.End = eve.DateTime.ToLocalTime();
							activity.Activity = change;
							// None is never stored. A segment with the same activity as the last
							// stored entry extends that entry instead of adding a new one.
							if (activity.Activity != TraficActivity.enumActivity.None) {
								if (_drive.Count > 0 && _drive.Get(_drive.Count - 1).Activity == activity.Activity) {
									_drive.Get(_drive.Count - 1).End = activity.End;
								} else
									_drive.Add(activity);
							}
							change = before;
							lastLastShow = activity.End;
						}
						eventLast = eve;
						eventStart = eve;
					}
				}
			}
			// The activity still open at the end is not stored. Instead, a 45-hour pause starting
			// at lastLastShow closes the timeline, so AssignDrivePeriods and the rest checks see a
			// final long pause.
			activity = new TraficActivity();
			if (eventStart.EventSource != null) {
				try {
					activity.IxEventSource = eventStart.EventSourceIdentification;
					activity.EventSourceName = eventStart.EventSourceName;
				} catch { }
			}
			activity.Start = lastLastShow;
			activity.End = lastLastShow.AddHours(45);
			activity.Activity = TraficActivity.enumActivity.Paus;
			_drive.Add(activity);
			_drive.Sort();

			// Work or standby of at least _parPeriodeBreakW becomes pause; with the midnight
			// option this applies only if the entry crosses midnight. For example, work from 21:00
			// to 06:00 (9 hours) turns into pause, while 08:00 to 17:00 stays work. Neighbouring
			// pauses are not merged afterwards.
			if (_optionPeriodeBreakWork) {
				foreach (TraficActivity p in _drive) {
					if (p.Activity == TraficActivity.enumActivity.Work || p.Activity == TraficActivity.enumActivity.Standby) {
						if (p.Duration >= _parPeriodeBreakW) {
							if (_optionPeriodeBreakMidnight) {
								if (p.Start.Date != p.End.Date)
									p.Activity = TraficActivity.enumActivity.Paus;
							} else
								p.Activity = TraficActivity.enumActivity.Paus;
						}
					}
				}
			}
			// Spans still open at the end are added with End set to MaxValue.
			if (outOfScope != null)
				_outOfScope.Add(outOfScope);
			if (teamDriven != null)
				_teamDriven.Add(teamDriven);
		}
		
		/// <summary>
		/// The km for a day is the reading within that day minus the reading within the previous
		/// day, e.g. 120830 - 120500 = 330. No reading on either day, or a decrease, gives 0.
		/// </summary>
		public int VuKm(DateTime day) {
			int before = VuKmAtMidnight(day.AddDays(-1));
			int end = VuKmAtMidnight(day);
			if (before < 0 || end < before)
				return 0;
			return end - before;
		}
		
		/// <summary>
		/// Returns the first value field of the last matching event in [day, day+1), in collection
		/// order. Returns -1 when there is no such event or the field does not parse.
		/// </summary>
		public int VuKmAtMidnight(DateTime day) {
			int dayKm = -1;
			foreach (Event eve in _eventsVuKm)
				if (eve.DateTime >= day && eve.DateTime < day.AddDays(1))
					dayKm = SplitValInt(eve.Value, 0);
			return dayKm;
		}

		/// <summary>
		/// Shorthand overloads with no source-name or activity-id filter.
		/// </summary>
		public TimeSpan Duration(TraficActivity.enumActivity act, DateTime from, DateTime to) {
			return Duration(act, from, to, null, null);
		}

		public TimeSpan Duration(TraficActivity.enumActivity act, DateTime from, DateTime to, string eventSourceName) {
			return Duration(act, from, to, eventSourceName, null);
		}

		/// <summary>
		/// Sums the overlap of each matching activity with [from, to). For example, an activity
		/// from 07:30 to 09:00 with from at 08:00 adds 60 minutes. A null name or id filter matches
		/// every activity.
		/// </summary>
		public TimeSpan Duration(TraficActivity.enumActivity act, DateTime from, DateTime to, string eventSourceName, string activityId) {
			TimeSpan duration = TimeSpan.Zero;
			foreach (TraficActivity a in _drive) {
				if (a.Activity == act && a.End >= from && a.Start < to)
					if (eventSourceName == null || (eventSourceName == a.EventSourceName))
						if (activityId == null || activityId == a.ActivityId) {
							// Four cases clip the activity at from, at to, at both, or not at all.
							// An activity ending exactly at from passes the test but adds zero.
							if (a.Start < from && a.End > to)
								duration = duration + (to - from);
							else if (a.Start < from)
								duration = duration + (a.End - from);
							else if (a.End > to)
								duration = duration + (to - a.Start);
							else
								duration = duration + a.Duration;
						}
			}
			// Truncates to whole minutes, dropping seconds: 1:59:59 becomes 1:59.
			return new TimeSpan((int)duration.TotalDays, duration.Hours, duration.Minutes, 0);
		}

		/// <summary>
		/// Splits _drive at every pause of at least _parPeriodeBreak: the period before ends at the
		/// pause start and the next one starts at its end. With a 9-hour limit, drive from 06:00 to
		/// 15:00 followed by a pause from 15:00 to 01:00 gives a period ending at 15:00 and a new
		/// one from 01:00.
		/// </summary>
		public void AssignDrivePeriods() {
			TraficActivity period = null;
			_periods.Clear();
			if (_drive.Count > 0) {
				period = new TraficActivity();
				period.Start = _drive.Get(0).Start;
				foreach (TraficActivity activity in _drive) {
					if (activity.Activity == TraficActivity.enumActivity.Paus && activity.Duration >= _parPeriodeBreak) {
						period.End = activity.Start;
						_periods.Add(period);
						period = new TraficActivity();
						period.Start = activity.End;
					}
				}
				// When the last entry is the 45-hour pause from fillEvents, the loop has already
				// closed a period at its start and opened one at its end. Setting End to its start
				// makes that last period negative, so the duration test drops it.
				period.End = _drive.Get(_drive.Count - 1).End;
				if (_drive.Get(_drive.Count - 1).Activity == TraficActivity.enumActivity.Paus)
					period.End = _drive.Get(_drive.Count - 1).Start;
				if (period.Duration > TimeSpan.Zero)
					_periods.Add(period);
			}
			// TimeToNext is the gap to the next period's start, which is the length of the
			// separating pause.
			for (int i = 0; i < _periods.Count - 1; i++) {
				TraficActivity p = (TraficActivity)_periods.Get(i);
				p.TimeToNext = _periods.Get(i + 1).Start - p.End;
				_periods.Set(i, p);
			}
			// The last period gets a gap of 99 hours plus one second. This is above the 24-hour
			// test that resets the rest count in CheckDrivePeriods.
			TraficActivity pl = (TraficActivity)_periods.Get(_periods.Count - 1);
			if (pl != null) {
				pl.TimeToNext = TimeSpan.FromHours(99) + TimeSpan.FromSeconds(1);
				_periods.Set(_periods.Count - 1, pl);
			}
		}

		/// <summary>
		/// Builds vehicle spans from drive begin and end events, whose value splits on ';' into km
		/// and vehicle number. A change of vehicle closes the open span with an unknown end km of
		/// -1.
		/// </summary>
		public void AssignVehiclePeriods() {
			PeriodActivity period = null;
			_vehicles.Clear();
			string name = null;
			DateTime endTime = DateTime.MinValue;
			period = new PeriodActivity();
			period.Start = DateTime.MinValue;
			period.End = DateTime.MinValue;
			period.KmAnfang = -1;
			foreach (Event eve in _events) {
				// The first event of any type sets the start of the initial unnamed span.
				if (period.Start == DateTime.MinValue) {
					period.Start = eve.DateTime.ToLocalTime();
				}
				endTime = eve.DateTime;
				if (eve.EventSubType == EventSubtypes.EventDriveBegin || eve.EventSubType == EventSubtypes.EventDriveEnd) {
					// The vehicle id defaults to UNK, is replaced by the second value field when
					// present, and then by EventSourceName when that is set.
					string cnumber = "UNK";
					string[] values = eve.Value.Split(';');
					if (values.Length > 1)
						cnumber = values[1];
					if (eve.EventSourceName != null)
						cnumber = eve.EventSourceName;
					int km = -1;
					// A non-numeric km field leaves km at -1.
					try { km = Convert.ToInt32(values[0]); } catch { }
					// A begin for the vehicle already open is skipped entirely, so `name` is not
					// updated either. A begin for another vehicle closes the open span at this
					// time.
					if (eve.EventSubType == EventSubtypes.EventDriveBegin) {
						if (period.Name != null) {
							if (period.Name == cnumber)
								continue;
							period.KmEnde = -1;
							period.End = eve.DateTime.ToLocalTime();
							_vehicles.Add(period);
						}
						period = new PeriodActivity();
						period.Start = eve.DateTime.ToLocalTime();
						period.End = DateTime.MinValue;
						period.Name = cnumber;
						period.KmAnfang = km;
					}
					// An end closes the span. A matching vehicle keeps this end km, and a
					// different one gets -1. An unnamed span takes this vehicle's name, and its
					// start km is cleared unless the previous event named the same vehicle.
					if (eve.EventSubType == EventSubtypes.EventDriveEnd) {
						if (period.Name == null) {
							if (cnumber == name) {
								period.Name = cnumber;
								period.End = eve.DateTime.ToLocalTime();
								period.KmEnde = km;
								_vehicles.Add(period);
							} else {
								period.KmAnfang = -1;
								period.Name = cnumber;
								period.End = eve.DateTime.ToLocalTime();
								period.KmEnde = km;
								_vehicles.Add(period);
							}
						} else {
							if (period.Name == cnumber) {
								period.End = eve.DateTime.ToLocalTime();
								period.KmEnde = km;
								_vehicles.Add(period);
							} else {
								period.KmEnde = -1;
								period.End = eve.DateTime.ToLocalTime();
								_vehicles.Add(period);
							}
						}
						// After an end, a new unnamed span starts there with that km. A later
						// begin replaces it without storing it.
						period = new PeriodActivity();
						period.Start = eve.DateTime.ToLocalTime();
						period.End = DateTime.MinValue;
						period.KmAnfang = km;
					}
					name = cnumber;
				}
			}
			// A vehicle still open at the last event ends at that event's timestamp, converted
			// to local time.
			if (period.Name != null)	{
				period.KmEnde = -1;
				period.End = endTime.ToLocalTime();
				_vehicles.Add(period);
			}
			_vehicles.Sort();
			// Marked flips whenever the name differs from the previous span's name, so adjacent
			// vehicles alternate. For example, A, A, B, A gives false, false, true, false.
			bool flag = false;
			{
				string last = "";
				foreach (PeriodActivity p in _vehicles)	{
					if (last != "" && last != p.Name) {
						flag = !flag;
					}
					last = p.Name;
					p.Marked = flag;
				}
			}
		}

		/// <summary>
		/// AssignDriverPeriods passes (false, true) for a drive begin and (true, false) for a drive
		/// end. A matching close finishes periodOld with this event's time and km; otherwise
		/// periodOld is stored as it stands. The new period starts with zero length at the event.
		/// It is returned when open is true and stored otherwise, with NoStart set when an end
		/// closed nothing.
		/// </summary>
		private PeriodActivity processDriverPeriod(PeriodActivity periodOld, Event eve, PeriodActivityCollection drivers, int slot, bool close, bool open) {
			bool realClose = close;
			if (periodOld != null) {
				if (close && periodOld.Name == eve.Actuator.Name) {
					periodOld.End = eve.DateTime.ToLocalTime();
					periodOld.KmEnde = SplitValInt(eve.Value, 0);
					periodOld.EffKm = periodOld.Km;
					periodOld.NoEnd = false;
					drivers.Add(periodOld);
					if (!open)
						return null;
					realClose = false;
				}
				else
					drivers.Add(periodOld);
			}
			// For an unmatched end, the stored period has equal start and end and NoStart set to
			// true.
			PeriodActivity periodN = new PeriodActivity();
			periodN.Name = eve.Actuator.Name;
			periodN.Start = eve.DateTime.ToLocalTime();
			periodN.KmAnfang = SplitValInt(eve.Value, 0);
			periodN.End = periodN.Start;
			periodN.KmEnde = periodN.KmAnfang;
			periodN.EffKm = periodN.Km;
			periodN.Slot = slot;
			periodN.NoStart = realClose;
			periodN.NoEnd = open;
			if (open)
				return periodN;
			drivers.Add(periodN);
			return null;
		}

		/// <summary>
		/// Sorts events into card and vehicle lists and builds the in-out spans. It then turns card
		/// begin and end events into periods and adds vehicle-side periods. Finally it flags team
		/// use and time or km overlaps, fills km gaps with UNK periods, and sorts and marks
		/// _drivers.
		/// </summary>
		public void AssignDriverPeriods() {
			PeriodActivity begin = null;
			EventsCollection card = new EventsCollection();
			EventsCollection vehicle = new EventsCollection();
			_driversInOut.Clear();
			foreach (Event eve in _events) {
				switch (eve.EventSubType) {
					case EventSubtypes.EventDriveBegin:
					case EventSubtypes.EventDriveEnd:
						// Under police-control licensing, drive begin and end events are not used
						// here. Only card insert, withdraw and overspeeding events reach
						// AssignDriverPeriods_time.
						if (!LicenceUtils.Licenceing.IsPoliceControl) {
							if (eve.EventType == EventTypes.Vehicle)
								vehicle.Add(eve);
							else if (eve.EventType == EventTypes.DriverCard)
								card.Add(eve);
						}
						break;
					case EventSubtypes.CardInsert:
					case EventSubtypes.CardInsertBack:
					case EventSubtypes.CardNotInsert:
					case EventSubtypes.CardNotInsertBack:
					case EventSubtypes.vehicleOverspeeding:
						vehicle.Add(eve);
						break;
				}
				// A span opens at the first driver activity event and is extended by each later
				// one. The next Out* event ends it and stores it.
				switch (eve.EventSubType) {
					case EventSubtypes.DriverPause:
					case EventSubtypes.DriverStandby:
					case EventSubtypes.DriverWork:
					case EventSubtypes.DriverDrive:
					case EventSubtypes.PassiveCard:
					case EventSubtypes.SwpSlave:
					case EventSubtypes.LocalWorkIn:
					case EventSubtypes.PassiveCardDrive:
						if (begin == null) {
							begin = new PeriodActivity();
							begin.Start = DateTime.MinValue;
							begin.End = DateTime.MinValue;
						}
						if (begin.Start == DateTime.MinValue)
							begin.Start = eve.DateTime.ToLocalTime();
						begin.End = eve.DateTime.ToLocalTime();
						break;
					case EventSubtypes.OutPause:
					case EventSubtypes.OutStandby:
					case EventSubtypes.OutWork:
					case EventSubtypes.OutDriving:
					case EventSubtypes.OutPauseTeam:
					case EventSubtypes.OutStandbyTeam:
					case EventSubtypes.OutWorkTeam:
					case EventSubtypes.OutDrivingTeam:
						if (begin != null) {
							begin.End = eve.DateTime.ToLocalTime();
							_driversInOut.Add(begin);
							begin = null;
						}
						break;
				}
			}
			// A span still open at the end is stored with the time of its last activity event.
			if (begin != null && begin.End != DateTime.MinValue)
				_driversInOut.Add(begin);

			_drivers.Clear();
			PeriodActivity currentCard = null;
			card.SortDriver();
			Event cardEvent = null;
			for (int i = 0; i < card.Count; i++) {
				cardEvent = card[i];
				if (cardEvent.EventSubType == EventSubtypes.EventDriveBegin)
					currentCard = processDriverPeriod(currentCard, cardEvent, _drivers, 0, false, true);
				else if (cardEvent.EventSubType == EventSubtypes.EventDriveEnd)
					currentCard = processDriverPeriod(currentCard, cardEvent, _drivers, 0, true, false);
			}
			// Only a begin leaves currentCard open, so cardEvent is that begin here. Closing with
			// it gives the period an end equal to its start and sets NoEnd to false.
			if (currentCard != null)
				currentCard = processDriverPeriod(currentCard, cardEvent, _drivers, 0, true, false);
			
			AssignDriverPeriods_time(vehicle);
			
			PeriodActivityCollection coll = new PeriodActivityCollection();
			// After SortKm, neighbours in the loop below are compared in that order.
			_drivers.SortKm();
			// The collection filter is swapped for the team scan and restored after the loop.
			EventsCollectionFilter old = _events.Filter;
			_events.SetFilter(EventTypes.NoOperation, new EventSubtypes[1]);
			PeriodActivity lastPeriod = null;
			foreach (PeriodActivity p in _drivers) {
				// Slot 2 periods from CardInsertBack, and periods with zero effective km, are left
				// out of the comparison.
				if (p.Slot > 1 || p.EffKm == 0)
					continue;
				// Slot 0 periods with positive length are scanned for passive-card, slave or
				// local-work events of the same actuator. One such event marks the period as team
				// (DiskTeam).
				if (p.Slot == 0 && p.Start < p.End) {
					_events._fromDate = p.Start;
					_events._toDate = p.End;
					Event t = _events.MoveFirst(p.Start.ToUniversalTime());
					while (t != null) {
						if (t.DateTime > p.End.ToUniversalTime())
							break;
						if (t.Actuator != null && p.Name == t.Actuator.Name) {
							if (t.EventSubType == EventSubtypes.PassiveCardDrive || t.EventSubType == EventSubtypes.PassiveCard
								|| t.EventSubType == EventSubtypes.SwpSlave || t.EventSubType == EventSubtypes.LocalWorkIn) {
								p.DiskTeam = true;
								break;
							}
						}
						t = _events.GetNext();
					}
				}
				if (lastPeriod == null) {
					lastPeriod = p;
				} else {
					// Two neighbours are flagged as overlapping in time or km only when neither is
					// a team period. The flags are set on both ends.
					if (lastPeriod.End > p.Start && !lastPeriod.DiskTeam && !p.DiskTeam) {
						lastPeriod.EndOverlap = true;
						p.StartOverlap = true;
					}
					if (lastPeriod.KmEnde > p.KmAnfang && !lastPeriod.DiskTeam && !p.DiskTeam) {
						lastPeriod.EndKmOverlap = true;
						p.StartKmOverlap = true;
					}
					// A km jump of more than one between neighbours creates an UNK period with
					// slot -1 covering the gap. For example, 1000 then 1005 gives a gap period
					// from 1000 to 1005, while 1000 then 1001 gives none.
					if (lastPeriod.KmEnde + 1 < p.KmAnfang) {
						PeriodActivity pa = new PeriodActivity();
						pa.Name = "UNK";
						pa.Start = lastPeriod.End;
						pa.End = p.Start;
						pa.KmAnfang = lastPeriod.KmEnde;
						pa.KmEnde = p.KmAnfang;
						pa.EffKm = pa.Km;
						pa.Slot = -1;
						coll.Add(pa);
					}
					lastPeriod = p;
				}
			}
			// Gap periods are added after the loop, so they are not compared themselves. Under
			// police-control licensing they are left out.
			if (!LicenceUtils.Licenceing.IsPoliceControl) {
				foreach (PeriodActivity p in coll) {
					_drivers.Add(p);
				}
			}
			_events.Filter = old;
			_drivers.Sort();
			// The flag flips only at a name change among periods with positive km. Zero-km periods
			// take the current flag without changing `last`.
			bool flag = false;
			{
				string last = "";
				foreach (PeriodActivity p in _drivers)	{
					if (last != p.Name && p.EffKm > 0) {
						flag = !flag;
						last = p.Name;
					}
					p.Marked = flag;
				}
			}
		}

		/// <summary>
		/// Tracks three periods at once from vehicle-side events: currentVu for drive begin and end
		/// (slot 0), current for the card slot (1, -1 for no-card driving, -2 for no card), and
		/// current_p for slot 2. Each closing event stores its tracker with the event's end time
		/// and the km from its first value field, then opens the next one.
		/// </summary>
		public void AssignDriverPeriods_time(EventsCollection events) {
			PeriodActivity currentVu = null;
			PeriodActivity current = null, current_p = null;
			string lastName = "UNK";
			Event eve = null;

			for (int i = 0; i < events.Count; i++) {
				eve = events[i];
				// Drive begin and end events count only after _lastVuEvent, the last vehicle event
				// found by fillEvents.
				if (eve.EventSubType == EventSubtypes.EventDriveBegin && eve.DateTime > _lastVuEvent) {
					if (currentVu != null) {
						currentVu.End = eve.DateTime.ToLocalTime();
						// An end that falls in year 2106 is replaced by the start plus six hours.
						if (currentVu.End.Year == 2106)
							currentVu.End = currentVu.Start.AddHours(6);
						currentVu.KmEnde = SplitValInt(eve.Value, 0);
						currentVu.EffKm = currentVu.Km;
						if (currentVu.Name == null || currentVu.Name == "UNK")
							currentVu.Name = lastName;
						// A period is stored only if its slot is non-negative or its km difference
						// is nonzero. An unnamed one takes the last actuator name seen.
						if (currentVu.Slot > -1 || (Math.Abs(currentVu.Km) > 0))
							_drivers.Add(currentVu);
					}
					currentVu = new PeriodActivity();
					currentVu.Start = eve.DateTime.ToLocalTime();
					currentVu.End = DateTime.MinValue;
					currentVu.Name = eve.Actuator.Name;
					currentVu.KmAnfang = SplitValInt(eve.Value, 0);
					currentVu.Slot = 0;
					lastName = eve.Actuator.Name;
				} else if (eve.EventSubType == EventSubtypes.EventDriveEnd && eve.DateTime > _lastVuEvent) {
					// An end stores the open period, naming it from this event if it is unnamed,
					// and opens an unnamed slot 0 period from here.
					if (currentVu != null) {
						currentVu.End = eve.DateTime.ToLocalTime();
						if (currentVu.End.Year == 2106)
							currentVu.End = currentVu.Start.AddHours(6);
						currentVu.KmEnde = SplitValInt(eve.Value, 0);
						currentVu.EffKm = currentVu.Km;
						if (currentVu.Name == null)
							currentVu.Name = eve.Actuator.Name;
						_drivers.Add(currentVu);
					}
					currentVu = new PeriodActivity();
					currentVu.Start = eve.DateTime.ToLocalTime();
					currentVu.End = DateTime.MinValue;
					currentVu.KmAnfang = SplitValInt(eve.Value, 0);
					currentVu.Slot = 0;
				} else if (eve.EventSubType == EventSubtypes.CardInsert) {
					// A card insert stores the open card period if its slot is at least 0 or it
					// moved some km. It then opens a slot 1 period named after this event's
					// actuator.
					if (current != null) {
						current.End = eve.DateTime.ToLocalTime();
						current.KmEnde = SplitValInt(eve.Value, 0);
						current.EffKm = current.Km;
						if (current.Slot > -1 || (Math.Abs(current.Km) > 0))
							_drivers.Add(current);
					}
					current = new PeriodActivity();
					current.Start = eve.DateTime.ToLocalTime();
					current.End = DateTime.MinValue;
					current.Name = eve.Actuator.Name;
					current.KmAnfang = SplitValInt(eve.Value, 0);
					current.Slot = 1;
					lastName = eve.Actuator.Name;
				} else if (eve.EventSubType == EventSubtypes.CardNotInsert) {
					// A card withdrawal stores the open period under this event's actuator name
					// and opens a NoCard period with slot -2.
					if (current != null) {
						current.End = eve.DateTime.ToLocalTime();
						current.KmEnde = SplitValInt(eve.Value, 0);
						current.EffKm = current.Km;
						current.Name = eve.Actuator.Name;
						_drivers.Add(current);
					}
					current = new PeriodActivity();
					current.Start = eve.DateTime.ToLocalTime();
					current.End = DateTime.MinValue;
					current.KmAnfang = SplitValInt(eve.Value, 0);
					current.Name = "NoCard";
					current.Slot = -2;
				} else if (eve.EventSubType == EventSubtypes.vehicleOverspeeding) {
					// An overspeeding event splits the open card period: the new one inherits its
					// name and slot, with -1 turned back into -2. Without an open period it uses
					// the event's actuator (slot 1) or NoCard (slot -2).
					string cnumber = "NoCard";
					int slot = -2;
					if (eve.Actuator != null && eve.Actuator.Name != null && eve.Actuator.Name.Length > 0) {
						cnumber = eve.Actuator.Name;
						slot = 1;
					}
					if (current != null) {
						cnumber = current.Name;
						slot = current.Slot == -1 ? -2 : current.Slot;
						current.End = eve.DateTime.ToLocalTime();
						current.KmEnde = SplitValInt(eve.Value, 0);
						current.EffKm = current.Km;
						if (current.Slot > -1 || (Math.Abs(current.Km) > 0))
							_drivers.Add(current);
					}
					current = new PeriodActivity();
					current.Start = eve.DateTime.ToLocalTime();
					current.End = DateTime.MinValue;
					current.KmAnfang = SplitValInt(eve.Value, 0);
					current.Name = cnumber;
					current.Slot = slot;

				} else if (eve.EventSubType == EventSubtypes.CardInsertBack) {
					// Slot 2 has its own tracker. A new insert replaces one that has not been
					// stored.
					current_p = new PeriodActivity();
					current_p.Start = eve.DateTime.ToLocalTime();
					current_p.End = DateTime.MinValue;
					current_p.Name = eve.Actuator.Name;
					current_p.KmAnfang = SplitValInt(eve.Value, 0);
					current_p.Slot = 2;
				} else if (eve.EventSubType == EventSubtypes.CardNotInsertBack && current_p != null) {
					// Closes and stores the slot 2 period only when one was opened.
					current_p.End = eve.DateTime.ToLocalTime();
					current_p.KmEnde = SplitValInt(eve.Value, 0);
					_drivers.Add(current_p);
				} else if (current != null && current.Slot == -2 && eve.EventSubType == EventSubtypes.OutDriving) {
					// The first OutDriving event during a NoCard period moves the period's start
					// there and sets slot -1, so DisplayDrivers adds NoCardDrive time for it.
					current.Start = eve.DateTime.ToLocalTime();
					current.Slot = -1;
				}
			}
			// Only trackers still unnamed at the end are stored, with the last event's time and
			// KmEnde -1. Named trackers left open are not stored.
			if (currentVu != null && currentVu.Name == null) {
				currentVu.End = eve.DateTime.ToLocalTime();
				currentVu.KmEnde = -1;
				_drivers.Add(currentVu);
			}
			if (current != null && current.Name == null) {
				current.End = eve.DateTime.ToLocalTime();
				current.KmEnde = -1;
				_drivers.Add(current);
			}
			if (current_p != null && current_p.Name == null) {
				current_p.End = eve.DateTime.ToLocalTime();
				current_p.KmEnde = -1;
				_drivers.Add(current_p);
			}
		}


		/// <summary>
		/// Checks each drive period that starts in the window for daily driving time (infringements
		/// 2 and 3), continuous driving per law (7), work breaks (8) and daily rest (15 for team, 5
		/// and 6 for solo). driveCount and the week start in drivePeriode carry the number of
		/// extended days across the periods of one week. recreationCount carries shortened rests
		/// until a gap longer than 24 hours occurs.
		/// </summary>
		private void CheckDrivePeriods(bool workCheck) {
			int driveCount = 0;
			DateTime drivePeriode = DateTime.MinValue;
			TimeSpan driveTimeWeek = TimeSpan.Zero;
			TimeSpan driveTimeWeek2Weeks = TimeSpan.Zero;
			int recreationCount = 0;
			DateTime recreationShort = DateTime.MinValue;
			DateTime drivePausEnd = DateTime.MinValue;
			TimeSpan biggestPause = TimeSpan.Zero;
			TimeSpan biggestPause2 = TimeSpan.Zero;
			TimeSpan overtime = TimeSpan.Zero;
			TimeSpan overtime2 = TimeSpan.Zero;
			TimeSpan overtime3 = TimeSpan.Zero;
			TimeSpan overtime4 = TimeSpan.Zero;
			bool outOfScopeOpen = false;
				// Default scheduler point: one day minus one minute after infringementsEnd, e.g.
				// 23:59 of that day when the end is at midnight. A period ending on that date
				// replaces it below.
				scheduler.lastDataTime = (infringementsEnd.AddDays(1)).AddMinutes(-1);
			scheduler.spot = new global::PanelSpot();
			scheduler.weeklyLongPauseBefore = TimeSpan.Zero;
			foreach (TraficActivity period in _periods) {
				if (period.End.Date == infringementsEnd.Date)
					scheduler.lastDataTime = period.End;

				bool hasTeam = false;
				bool afterTeam = false;
				bool combindedTraffic = false;
				bool noKmOverlap = false;
				// Periods outside [infringementsStart, day after infringementsEnd) are skipped,
				// but they still reset recreationCount at the bottom of the loop.
				if (period.Start >= infringementsStart && period.Start < infringementsEnd.Date.AddDays(1)) {
					// Scans the period's events to flag combined traffic (vehicle movement),
					// out-of-scope driving, and driving from card or vehicle. outOfScopeOpen
					// carries over between periods, so a span that is still open marks later
					// periods too.
					EventsCollectionFilter filter = _events.Filter;
					_events.ResetFilter();
					_events.SetFilter(EventTypes.NoOperation);
					_events.MoveFirst(period.Start.ToUniversalTime());
					Event actualEvent = _events.GetActual();
					while (actualEvent != null && actualEvent.DateTime <= period.End.ToUniversalTime()) {
						if (actualEvent.EventType == EventTypes.Vehicle) {
							switch (actualEvent.EventSubType) {
								case EventSubtypes.vehicleMOVEMENT:
									combindedTraffic = true;
									break;
								case EventSubtypes.vehicleOverspeedingStart:
									afterTeam = true;
									outOfScopeOpen = true;
									break;
								case EventSubtypes.vehicleOverspeedingEnd:
									afterTeam = true;
									outOfScopeOpen = false;
									break;
								case EventSubtypes.DriverDrive:
									noKmOverlap = true;
									break;
								case EventSubtypes.PassiveCardDrive:
									noKmOverlap = true;
									break;
							}
						}
						if (actualEvent.EventType == EventTypes.DriverCard || actualEvent.EventType == EventTypes.DriverCard) {
							if (actualEvent.EventSubType == EventSubtypes.DriverDrive || actualEvent.EventSubType == EventSubtypes.PassiveCardDrive)
								noKmOverlap = true;
						}
						actualEvent = _events.GetNext();
					}
					if (outOfScopeOpen)
						afterTeam = true;
					_events.ResetFilter();
					_events.Filter = filter;

					// overtime sums the drive entries that start in the period, and biggestPause
					// holds the period's longest pause.
					overtime = TimeSpan.Zero;
					biggestPause = TimeSpan.Zero;
					Infringement driveInfri = new Infringement(this);
					driveInfri.Number = 0;
					driveInfri.Start = DateTime.MinValue;
					DateTime infriStart = DateTime.MinValue;
					hasTeam = false;
					DateTime drivePeriode9end = DateTime.MinValue;
					foreach (TraficActivity activity in _drive) {
						if (activity.Start >= period.Start && activity.Start < period.End) {
							if (activity.Activity == TraficActivity.enumActivity.Drive)
								overtime = overtime + activity.Duration;
							if (activity.Activity == TraficActivity.enumActivity.Paus && activity.Duration > biggestPause)
								biggestPause = activity.Duration;
						}
						// On the first period of a new week the extension counters restart.
						// drivePeriode holds that week's Monday.
						if (drivePeriode < WeekStart(period.Start)) {
							driveCount = 0;
							drivePeriode = WeekStart(period.Start);
							driveTimeWeek = TimeSpan.Zero;
							driveTimeWeek2Weeks = TimeSpan.Zero;
						}
						// Runs only while there is no infringement yet or a number 3 is pending.
						// Once a 2 has been built, later entries in the period leave it alone.
						if (driveInfri.Number == 0 || driveInfri.Number == 3) {
							// The first time driving passes the ordinary 9 hours in a period, one
							// extension is counted, and hasTeam marks it as counted. infriStart is
							// the moment 9 hours were reached plus one minute: 9:30 of driving at
							// an entry ending 15:00 gives 14:31. CH_ARV2_98 skips this.
							if (_parRoulename != Parameters.CH_ARV2_98 && overtime > _parPeriodeDriveTimeOrdinary)	{
								if (!hasTeam) {
									driveCount++;
									hasTeam = true;
									infriStart = activity.End - overtime + _parPeriodeDriveTimeOrdinary;
									infriStart = infriStart.AddMinutes(1);
								}
								// From the third extension in a week, the whole excess becomes
								// number 3, running from the 9-hour point to the period end.
								// drivePeriode9end records the 10-hour point when driving went
								// past 10 hours.
								if (driveCount >= 3 && driveInfri.Number != 3) {
									if (overtime > _parPeriodeDriveTimeMax)
										drivePeriode9end = activity.End - overtime + _parPeriodeDriveTimeMax;
									drivePausEnd = activity.End - overtime + _parPeriodeDriveTimeOrdinary;
									driveInfri = new Infringement(this, Infringement.InfringementType.DailyInfringement,
										3, drivePausEnd, period.End, overtime, driveCount);
									driveInfri.OutOfScope = afterTeam;
									driveInfri.CombinedTrafficFlag = combindedTraffic;
									driveInfri.Drived = noKmOverlap;
									driveInfri.firstMoreThan9h = driveTimeWeek;
									driveInfri.secondMoreThan9h = driveTimeWeek2Weeks;
									driveInfri.Over = 9;
									driveInfri.PeriStart = period.Start;
									driveInfri.PeriEnd = period.End;
								} else {
									// On the first or second extension, only driving past 10 hours
									// counts. It becomes number 2, starting at the 10-hour point.
									if (overtime > _parPeriodeDriveTimeMax && drivePeriode9end == DateTime.MinValue)
										drivePeriode9end = activity.End - overtime + _parPeriodeDriveTimeMax;
									if (driveCount == 2 || driveCount == 1) {
										if (overtime > _parPeriodeDriveTimeMax) {
											drivePausEnd = activity.End - overtime + _parPeriodeDriveTimeMax;
											driveInfri = new Infringement(this, Infringement.InfringementType.DailyInfringement,
												2, drivePausEnd, period.End, overtime, driveCount);
											driveInfri.OutOfScope = afterTeam;
											driveInfri.CombinedTrafficFlag = combindedTraffic;
											driveInfri.Drived = noKmOverlap;
											driveInfri.Over = 10;
											driveInfri.PeriStart = period.Start;
											driveInfri.PeriEnd = period.End;
										}
									}
								}
							}
						}
					}
					// When the 9-hour point falls in a different week from the counting week, the
					// count restarts at 1 for that week. A pending 3 then becomes a 2 from the
					// 10-hour point if driving passed 10 hours. Otherwise it is dropped, and its
					// driving is kept as the week's first extension.
					if (drivePeriode != WeekStart(infriStart) && infriStart > DateTime.MinValue) {
						driveCount = 1;
						drivePeriode = WeekStart(infriStart);
						if (driveInfri.Number == 3) {
							if (overtime > _parPeriodeDriveTimeMax) {
								driveInfri.Number = 2;
								driveInfri.Over = 10;
								driveInfri.Start = drivePeriode9end;
							} else {
								driveInfri.Start = DateTime.MinValue;
								driveTimeWeek = overtime;
								driveTimeWeek2Weeks = TimeSpan.Zero;
							}
						}
					}
					// Stores this extension's driving time as the week's first or second one. A
					// later number 3 reports both.
					if (driveCount == 1) {
						if (hasTeam)
							driveTimeWeek = overtime;
					}	
					if (driveCount == 2) {
						if (hasTeam)
							driveTimeWeek2Weeks = overtime;
					}
					// Only an infringement with a start is stored. InfriCountries sets its amount
					// first.
					if (driveInfri.Start > DateTime.MinValue)	{
						driveInfri.BigPausTime = biggestPause;
						driveInfri.Overtime = overtime;
						driveInfri.Count = driveCount;
						InfriCountries.SetInfriAmount(ref driveInfri);
						_infringements.Add(driveInfri);
					}
					// While the counting week is that of lastDataTime, the scheduler shows the
					// extensions used and 2 minus that as remaining.
					if (drivePeriode == WeekStart(scheduler.lastDataTime)) {
						scheduler.dailyDriveCountDone = driveCount;
						scheduler.dailyDriveCountRest = 2 - scheduler.dailyDriveCountDone;
					}
					// State for the continuous-driving pass. start is the first block of the
					// current stretch, and outOfTime is the block where driving first passed 4:30
					// (-1 if none). RestPeriodOk marks a pending violation, and driveTime is the
					// driving since start.
					int start = 0;
					bool RestPeriodOk = false;
					bool RestPeriodOkAk = false;
					int outOfTime = -1;
					bool overInLaRP = false;
					TimeSpan driveTime = TimeSpan.Zero;
					TimeSpan driveTimeStore = TimeSpan.Zero;
					TimeSpan driveTimeGoneWithoutRestPeriod = TimeSpan.Zero;

					// Collapses the period into three kinds of block: drive, pause (pause and
					// standby) and other. Each block ends where the next begins, so drive, drive,
					// standby, pause, work becomes drive, pause, other.
					TraficActivityCollection simplifiedActivityList = new TraficActivityCollection();
					TraficActivity simplifiedActivity = new TraficActivity();
					foreach (TraficActivity activity in _drive) {
						if (activity.Start >= period.Start && activity.Start < period.End) {
							if (activity.Activity == TraficActivity.enumActivity.Drive) {
								if (simplifiedActivity.Activity == TraficActivity.enumActivity.SimplifiedDrive)
									simplifiedActivity.End = activity.End;
								else {
									if (simplifiedActivity.Activity != TraficActivity.enumActivity.None) {
										simplifiedActivity.End = activity.Start;
										simplifiedActivityList.Add(simplifiedActivity);
									}
									simplifiedActivity = new TraficActivity();
									simplifiedActivity.Activity = TraficActivity.enumActivity.SimplifiedDrive;
									simplifiedActivity.Start = activity.Start;
									simplifiedActivity.End = activity.End;
								}
							} else if (activity.Activity == TraficActivity.enumActivity.Paus ||
								activity.Activity == TraficActivity.enumActivity.Standby) {
								if (simplifiedActivity.Activity == TraficActivity.enumActivity.SimplifiedPause)
										simplifiedActivity.End = activity.End;
								else {
									if (simplifiedActivity.Activity != TraficActivity.enumActivity.None) {
										simplifiedActivity.End = activity.Start;
										simplifiedActivityList.Add(simplifiedActivity);
									}
									simplifiedActivity = new TraficActivity();
									simplifiedActivity.Activity = TraficActivity.enumActivity.SimplifiedPause;
									simplifiedActivity.Start = activity.Start;
									simplifiedActivity.End = activity.End;
								}
							} else {
								if (simplifiedActivity.Activity == TraficActivity.enumActivity.SimplifiedNothing)
									simplifiedActivity.End = activity.End;
								else {
									if (simplifiedActivity.Activity != TraficActivity.enumActivity.None) {
										simplifiedActivity.End = activity.Start;
										simplifiedActivityList.Add(simplifiedActivity);
									}
									simplifiedActivity = new TraficActivity();
									simplifiedActivity.Activity = TraficActivity.enumActivity.SimplifiedNothing;
									simplifiedActivity.Start = activity.Start;
									simplifiedActivity.End = activity.End;
								}
							}
						}
					}
					if (simplifiedActivity.Activity != TraficActivity.enumActivity.None) {
						simplifiedActivityList.Add(simplifiedActivity);
					}
					
					// A 47-minute pause after the last block means the final stretch also meets a
					// pause of at least 45 minutes and gets evaluated.
					TraficActivity lastActivity = simplifiedActivityList.Get(simplifiedActivityList.Count - 1);
					if (lastActivity != null) {
						simplifiedActivity = new TraficActivity(TraficActivity.enumActivity.SimplifiedPause, lastActivity.End, lastActivity.End.Add(new TimeSpan(0, 47, 0)));
						simplifiedActivityList.Add(simplifiedActivity);
					}

					// Continuous-driving variant. RestPeriodOkAk marks a pending case where both
					// parts of a split break were found. overAm2LaRP is set when a further
					// qualifying pause follows once both parts have been seen.
					if (_parRoulename == Parameters.EU_561_2006_Continuous_driving) {
						int i = 0;
						TraficActivity activity = new TraficActivity();
						while (i < simplifiedActivityList.Count) {
							activity = simplifiedActivityList.Get(i);
							if (activity.Activity == TraficActivity.enumActivity.SimplifiedPause) {
								// Pauses at the start of a stretch move start forward, so a
								// stretch begins at its first non-pause block.
								if (start == i && i < simplifiedActivityList.Count - 1)
									start = i + 1;
								// A pause of 45 minutes or more decides the current stretch. If a
								// violation is pending, it records number 7. If driving exceeds
								// 4:30:30, it checks for a split break. Otherwise the stretch
								// passes.
								if (activity.Duration >= new TimeSpan(0, 45, 0)) { // 45 minuten pause
									if (RestPeriodOk || RestPeriodOkAk) {
										TraficActivity startOne = simplifiedActivityList.Get(outOfTime);
										TraficActivity startTwo = simplifiedActivityList.Get(start);
										// start45 is the moment 4:30 of driving was reached.
										// Blocks up to outOfTime totalling 4:50 and ending at
										// 12:20 give 12:20 + 4:30 - 4:50 = 12:00. The infringement
										// ends at the end of the block before this pause.
										DateTime start45 = startOne.End + new TimeSpan(4, 30, 0) - driveTimeGoneWithoutRestPeriod;
										DateTime end45;
										if (i > 0) {
											TraficActivity beforeActivity = simplifiedActivityList.Get(i - 1);
											end45 = beforeActivity.End;
										} else
											end45 = activity.End;
										Infringement newInfringement = new Infringement(this, Infringement.InfringementType.DailyInfringement, 7,
												start45, end45, driveTime, 0);
										newInfringement.DrivingPeriStart = startTwo.Start;
										// The three longest pauses before this one go into
										// Overtime2 to Overtime4. If there are fewer, the
										// remaining slots have zero duration.
										TraficActivityCollection threeLongest = threeBiggestSimplifiedPauses(simplifiedActivityList, start, i - 1);
										TraficActivity aaa = new TraficActivity();
										aaa = threeLongest.Get(0);
										newInfringement.Overtime2 = aaa.Duration;
										aaa = threeLongest.Get(1);
										newInfringement.Overtime3 = aaa.Duration;
										aaa = threeLongest.Get(2);
										newInfringement.Overtime4 = aaa.Duration;
										newInfringement.OutOfScope = afterTeam;
										newInfringement.CombinedTrafficFlag = combindedTraffic;
										newInfringement.Over = 4.5f;
										InfriCountries.SetInfriAmount(ref newInfringement);
										_infringements.Add(newInfringement);
										// startTwo is the list's own block, so marking it None and
										// cutting it at this pause changes the list. The same
										// object is then added to usedFourAndAHalf.
										startTwo.Activity = TraficActivity.enumActivity.None;
										startTwo.End = activity.Start;
										usedFourAndAHalf.Add(startTwo);

										driveTime = TimeSpan.Zero;
										RestPeriodOk = false;
										RestPeriodOkAk = false;
										if (i < simplifiedActivityList.Count - 1)
											start = i + 1;
										else
											start = i;
										outOfTime = -1;
										i++;
									} else if (driveTime > new TimeSpan(4, 30, 30)) {
										bool RestPeriodOkSubOne = false;
										bool RestPeriodOkSubTwo = false;
										int longest30Pause = 0;
										int longest15Pause = 0;
										bool overAm2LaRP = false;
										TimeSpan wayFrom30To30 = TimeSpan.Zero;
										// Scans the blocks from start to outOfTime for a split
										// break: a pause of at least 15 minutes, then one of at
										// least 30. longest15Pause and longest30Pause hold the
										// last such indexes, and wayFrom30To30 sums the driving.
										for (int n = start; n <= outOfTime; n++) {
											TraficActivity suba = simplifiedActivityList.Get(n);
											if (suba.Activity == TraficActivity.enumActivity.SimplifiedPause) {
												if (suba.Duration >= new TimeSpan(0, 30, 0) && RestPeriodOkSubOne != false) {
													if (RestPeriodOkSubTwo) {
														if (RestPeriodOkSubOne)
															overAm2LaRP = true;
													}
													longest30Pause = n;
													if (RestPeriodOkSubTwo != true)
														RestPeriodOkSubTwo = true;
												} else if (suba.Duration >= new TimeSpan(0, 15, 0)) {
													if (RestPeriodOkSubTwo) {
														if (RestPeriodOkSubOne)
															overAm2LaRP = true;
													}
													longest15Pause = n;
													if (RestPeriodOkSubOne != true)
														RestPeriodOkSubOne = true;
												}
											} else if (suba.Activity == TraficActivity.enumActivity.SimplifiedDrive) {
												wayFrom30To30 = wayFrom30To30 + suba.Duration;
											}
										}
										driveTimeGoneWithoutRestPeriod = wayFrom30To30;

										// If both parts were found and a further qualifying pause
										// followed, the stretch is closed as used. Otherwise
										// RestPeriodOkAk stays pending and scanning resumes after
										// outOfTime.
										if (RestPeriodOkSubOne == true && RestPeriodOkSubTwo != false) {
											if (overAm2LaRP) {
												overAm2LaRP = false;

												TraficActivity startTwo = simplifiedActivityList.Get(start);
												TraficActivity usedActivity = new TraficActivity();
												usedActivity.Start = startTwo.Start;
												// If driving up to outOfTime is between 4:30 and
												// 4:30:30, the used stretch ends at that block.
												// Otherwise it ends at the start of the later break
												// part, and scanning continues after it.
												if (wayFrom30To30 >= new TimeSpan(4, 30, 0) && wayFrom30To30 <= new TimeSpan(4, 30, 30)) {
													TraficActivity endActivity = simplifiedActivityList.Get(outOfTime);
													usedActivity.End = endActivity.End;
													i = outOfTime + 1;
													if (i < simplifiedActivityList.Count - 1)
														start = i + 1;
													else
														start = i;
												} else if (longest15Pause > longest30Pause) {
													TraficActivity endActivity = simplifiedActivityList.Get(longest15Pause);
													usedActivity.End = endActivity.Start;
													i = longest15Pause + 1;
													start = longest15Pause + 1;
												} else {
													TraficActivity endActivity = simplifiedActivityList.Get(longest30Pause);
													usedActivity.End = endActivity.Start;
													i = longest30Pause + 1;
													start = longest30Pause + 1;
												}
												usedActivity.Activity = TraficActivity.enumActivity.Paus;
												usedFourAndAHalf.Add(usedActivity);

												driveTime = TimeSpan.Zero;
												outOfTime = -1;
												RestPeriodOkSubTwo = false;
												RestPeriodOkSubOne = false;
											} else {
												RestPeriodOkAk = true;
												i = outOfTime + 1;
												driveTime = wayFrom30To30;
											}
										} else {
											// No valid split was found. The violation is pending,
											// scanning resumes after outOfTime with driveTime set
											// to the driving up to there, and overInLaRP remembers
											// whether a 15-minute part was seen.
											RestPeriodOk = true;
											i = outOfTime + 1;
											driveTime = wayFrom30To30;
											if (RestPeriodOkSubOne)
												overInLaRP = true;
										}

									} else {
										// Driving stayed within the limit. The stretch from start
										// to the block before this pause is stored as used, and
										// counting restarts after the pause.
										TraficActivity startOne = simplifiedActivityList.Get(start);
										TraficActivity usedActivity = new TraficActivity();
										usedActivity.Start = startOne.Start;
										if (i > 0) {
											TraficActivity endActivity = simplifiedActivityList.Get(i - 1);
											usedActivity.End = endActivity.End;
										} else
											usedActivity.End = activity.End;
										usedActivity.Activity = TraficActivity.enumActivity.Paus;
										usedFourAndAHalf.Add(usedActivity);

										driveTime = TimeSpan.Zero;
										outOfTime = -1;
										overInLaRP = false;
										if (i < simplifiedActivityList.Count - 1)
											start = i + 1;
										else
											start = i;
										i++;
									}
								} else if (RestPeriodOk || RestPeriodOkAk) {
									// While pending with both parts found, any pause of 15 minutes
									// or more ends the violation as number 7. It runs from the
									// 4:30 point to the end of this pause.
									if ((activity.Duration >= new TimeSpan(0, 30, 0) && RestPeriodOkAk != false)
										|| (activity.Duration >= new TimeSpan(0, 15, 0) && RestPeriodOkAk != false)) {
										TraficActivity outOfTimeActivity = simplifiedActivityList.Get(outOfTime);
										DateTime startInfri = outOfTimeActivity.End + new TimeSpan(4, 30, 0) - driveTimeGoneWithoutRestPeriod;
										DateTime endInfri = activity.End;
										Infringement newInfringement = new Infringement(this, Infringement.InfringementType.DailyInfringement, 7,
												startInfri, endInfri, driveTime, 0);

										TraficActivityCollection threeLongest = threeBiggestSimplifiedPauses(simplifiedActivityList, start, i - 1);
										TraficActivity aaa = new TraficActivity();
										aaa = threeLongest.Get(0);
										newInfringement.Overtime2 = aaa.Duration;
										aaa = threeLongest.Get(1);
										newInfringement.Overtime3 = aaa.Duration;
										aaa = threeLongest.Get(2);
										newInfringement.Overtime4 = aaa.Duration;
										newInfringement.OutOfScope = afterTeam;
										newInfringement.CombinedTrafficFlag = combindedTraffic;
										TraficActivity startTwo = simplifiedActivityList.Get(start);

										newInfringement.DrivingPeriStart = startTwo.Start;

										newInfringement.Over = 4.5f;
										InfriCountries.SetInfriAmount(ref newInfringement);
										_infringements.Add(newInfringement);
										startTwo.Activity = TraficActivity.enumActivity.None;
										startTwo.End = activity.Start;
										usedFourAndAHalf.Add(startTwo);

										driveTime = TimeSpan.Zero;
										if (i < simplifiedActivityList.Count - 1)
											start = i + 1;
										else
											start = i;
										i++;
										RestPeriodOk = false;
										RestPeriodOkAk = false;
										outOfTime = -1;
										overInLaRP = false;
									} else if (activity.Duration >= new TimeSpan(0, 30, 0) && RestPeriodOkAk == false && overInLaRP != false) {
										// With only RestPeriodOk pending, a pause of 30 minutes or
										// more that follows a 15-minute part promotes the state to
										// RestPeriodOkAk.
										RestPeriodOkAk = true;
										i++;
									} else {
										if (activity.Duration >= new TimeSpan(0, 15, 0))
											overInLaRP = true;
										i++;
									}
								} else
									i++;
							} else if (activity.Activity == TraficActivity.enumActivity.SimplifiedDrive) {
								// outOfTime is set once, at the drive block that first takes
								// driving past 4:30.
								driveTime += activity.Duration;
								if (driveTime > new TimeSpan(4, 30, 0) && outOfTime == -1)
									outOfTime = i;
								i++;
							} else {
								// Other blocks add no driving. At the start of a stretch they are
								// skipped, like pauses.
								if (start == i && i < simplifiedActivityList.Count - 1)
									start = i + 1;
								i++;
							}
						}
					} else if (_parRoulename == Parameters.EU_561_2006) {
						// EU_561_2006 variant with a single pending flag. Once a violation is
						// pending, a pause of 30 minutes or more that follows one of 15 minutes
						// ends it as number 7.
						TimeSpan lastRestPause = TimeSpan.Zero;
						int i = 0;
						TraficActivity activity = new TraficActivity();
						while (i < simplifiedActivityList.Count) {
							activity = simplifiedActivityList.Get(i);
							if (activity.Activity == TraficActivity.enumActivity.SimplifiedPause) {
								if (start == i && i < simplifiedActivityList.Count - 1)
									start = i + 1;
								if (activity.Duration >= new TimeSpan(0, 45, 0)) {	// 45 minuten pause
									if (RestPeriodOk) {
										TraficActivity startOne = simplifiedActivityList.Get(outOfTime);
										TraficActivity startTwo = simplifiedActivityList.Get(start);
										DateTime start45 = startOne.End + new TimeSpan(4, 30, 0) - driveTimeGoneWithoutRestPeriod;
										DateTime end45;
										if (i > 0) {
											TraficActivity beforeActivity = simplifiedActivityList.Get(i - 1);
											end45 = beforeActivity.End;
										} else
											end45 = activity.End;
										Infringement newInfringement = new Infringement(this, Infringement.InfringementType.DailyInfringement, 7,
												start45, end45, driveTime, 0);
										newInfringement.DrivingPeriStart = startTwo.Start;
										TraficActivityCollection threeLongest = threeBiggestSimplifiedPauses(simplifiedActivityList, start, i - 1);
										TraficActivity aaa = new TraficActivity();
										aaa = threeLongest.Get(0);
										newInfringement.Overtime2 = aaa.Duration;
										aaa = threeLongest.Get(1);
										newInfringement.Overtime3 = aaa.Duration;
										aaa = threeLongest.Get(2);
										newInfringement.Overtime4 = aaa.Duration;
										newInfringement.OutOfScope = afterTeam;
										newInfringement.CombinedTrafficFlag = combindedTraffic;
										newInfringement.Over = 4.5f;
										InfriCountries.SetInfriAmount(ref newInfringement);
										_infringements.Add(newInfringement);
										startTwo.Activity = TraficActivity.enumActivity.None;
										startTwo.End = activity.Start;
										usedFourAndAHalf.Add(startTwo);

										driveTime = TimeSpan.Zero;
										RestPeriodOk = false;
										if (i < simplifiedActivityList.Count - 1)
											start = i + 1;
										else
											start = i;
										outOfTime = -1;
										i++;
									} else if (driveTime > new TimeSpan(4, 30, 30)) {
										bool RestPeriodOkSubOne = false;
										bool RestPeriodOkSubTwo = false;
										int longest30Pause = 0;
										int longest15Pause = 0;
										TimeSpan wayFrom30To30 = TimeSpan.Zero;
										for (int n = start; n <= outOfTime; n++) {
											TraficActivity suba = simplifiedActivityList.Get(n);
											if (suba.Activity == TraficActivity.enumActivity.SimplifiedPause) {
												// The 30-minute part counts only after a 15-minute
												// part has been seen. Later matches overwrite the
												// stored indexes.
												if (suba.Duration >= new TimeSpan(0, 30, 0) && RestPeriodOkSubOne != false) {
													RestPeriodOkSubTwo = true;
													longest30Pause = n;
												} else if (suba.Duration >= new TimeSpan(0, 15, 0)) {
													RestPeriodOkSubOne = true;
													longest15Pause = n;
												}
											} else if (suba.Activity == TraficActivity.enumActivity.SimplifiedDrive) {
												wayFrom30To30 = wayFrom30To30 + suba.Duration;
											}
										}
										driveTimeGoneWithoutRestPeriod = wayFrom30To30;

										// If both parts were found, the stretch is used up to the
										// 4:30 block or to the start of the later part, and
										// counting restarts there.
										if (RestPeriodOkSubOne && RestPeriodOkSubTwo != false) {
											TraficActivity startTwo = simplifiedActivityList.Get(start);
											TraficActivity usedActivity = new TraficActivity();
											usedActivity.Start = startTwo.Start;
											if (wayFrom30To30 >= new TimeSpan(4, 30, 0) && wayFrom30To30 <= new TimeSpan(4, 30, 30)) {
												TraficActivity endActivity = simplifiedActivityList.Get(outOfTime);
												usedActivity.End = endActivity.End;
												i = outOfTime + 1;
												if (i < simplifiedActivityList.Count - 1)
													start = i + 1;
												else
													start = i;
											} else if (longest15Pause > longest30Pause) {
												TraficActivity endActivity = simplifiedActivityList.Get(longest15Pause);
												usedActivity.End = endActivity.Start;
												i = longest15Pause + 1;
												start = longest15Pause + 1;
											} else {
												TraficActivity endActivity = simplifiedActivityList.Get(longest30Pause);
												usedActivity.End = endActivity.Start;
												i = longest30Pause + 1;
												start = longest30Pause + 1;
											}
											usedActivity.Activity = TraficActivity.enumActivity.Paus;
											usedFourAndAHalf.Add(usedActivity);

											driveTime = TimeSpan.Zero;
											outOfTime = -1;
											RestPeriodOkSubTwo = false;
											RestPeriodOkSubOne = false;
										} else {
											RestPeriodOk = true;
											i = outOfTime + 1;
											driveTime = wayFrom30To30;
											if (RestPeriodOkSubOne)
												overInLaRP = true;
										}

									} else {
										TraficActivity startOne = simplifiedActivityList.Get(start);
										TraficActivity usedActivity = new TraficActivity();
										usedActivity.Start = startOne.Start;
										if (i > 0) {
											TraficActivity endActivity = simplifiedActivityList.Get(i - 1);
											usedActivity.End = endActivity.End;
										} else
											usedActivity.End = activity.End;
										usedActivity.Activity = TraficActivity.enumActivity.Paus;
										usedFourAndAHalf.Add(usedActivity);

										driveTime = TimeSpan.Zero;
										outOfTime = -1;
										overInLaRP = false;
										if (i < simplifiedActivityList.Count - 1)
											start = i + 1;
										else
											start = i;
										i++;
									}
								} else if (RestPeriodOk) {
									// The infringement runs from the 4:30 point to the end of this
									// pause. All counters and flags then restart after it.
									if (activity.Duration >= new TimeSpan(0, 30, 0) && overInLaRP != false) {
										TraficActivity outOfTimeActivity = simplifiedActivityList.Get(outOfTime);
										DateTime startInfri = outOfTimeActivity.End + new TimeSpan(4, 30, 0) - driveTimeGoneWithoutRestPeriod;
										DateTime endInfri = activity.End;
										Infringement newInfringement = new Infringement(this, Infringement.InfringementType.DailyInfringement, 7,
												startInfri, endInfri, driveTime, 0);

										TraficActivityCollection threeLongest = threeBiggestSimplifiedPauses(simplifiedActivityList, start, i - 1);
										TraficActivity aaa = new TraficActivity();
										aaa = threeLongest.Get(0);
										newInfringement.Overtime2 = aaa.Duration;
										aaa = threeLongest.Get(1);
										newInfringement.Overtime3 = aaa.Duration;
										aaa = threeLongest.Get(2);
										newInfringement.Overtime4 = aaa.Duration;
										newInfringement.OutOfScope = afterTeam;
										newInfringement.CombinedTrafficFlag = combindedTraffic;
										TraficActivity startTwo = simplifiedActivityList.Get(start);

										newInfringement.DrivingPeriStart = startTwo.Start;

										newInfringement.Over = 4.5f;
										InfriCountries.SetInfriAmount(ref newInfringement);
										_infringements.Add(newInfringement);
										startTwo.Activity = TraficActivity.enumActivity.None;
										startTwo.End = activity.Start;
										usedFourAndAHalf.Add(startTwo);

										driveTime = TimeSpan.Zero;
										if (i < simplifiedActivityList.Count - 1)
											start = i + 1;
										else
											start = i;
										i++;
										RestPeriodOk = false;
										outOfTime = -1;
										overInLaRP = false;
									} else {
										// Shorter pauses only record that a 15-minute part was
										// seen.
										if (activity.Duration >= new TimeSpan(0, 15, 0))
											overInLaRP = true;
										i++;
									}
								} else
									i++;
							} else if (activity.Activity == TraficActivity.enumActivity.SimplifiedDrive) {
								driveTime += activity.Duration;
								if (driveTime > new TimeSpan(4, 30, 0) && outOfTime == -1)
									outOfTime = i;
								i++;
							} else {
								if (start == i && i < simplifiedActivityList.Count - 1)
									start = i + 1;
								i++;
							}
						}
					}
					else {
						// Variant for the other laws. Breaks of at least 15 minutes add up, and a
						// total of 45 minutes before the 4:30 point clears the stretch.
						TimeSpan actualRestPause = TimeSpan.Zero;
						int i = 0;
						TraficActivity activity = new TraficActivity();
						while (i < simplifiedActivityList.Count) {
							activity = simplifiedActivityList.Get(i);
							if (activity.Activity == TraficActivity.enumActivity.SimplifiedPause) {
								if (start == i && i < simplifiedActivityList.Count - 1)
									start = i + 1;
								if (activity.Duration >= new TimeSpan(0, 45, 0)) {	// 45 minuten pause
									if (RestPeriodOk) {
										TraficActivity startOne = simplifiedActivityList.Get(outOfTime);
										TraficActivity startTwo = simplifiedActivityList.Get(start);
										DateTime start45 = startOne.End + new TimeSpan(4, 30, 0) - driveTimeGoneWithoutRestPeriod;
										DateTime end45;
										if (i > 0) {
											TraficActivity beforeActivity = simplifiedActivityList.Get(i - 1);
											end45 = beforeActivity.End;
										} else
											end45 = activity.Start;
										Infringement newInfringement = new Infringement(this, Infringement.InfringementType.DailyInfringement, 7,
												start45, end45, driveTime, 0);
										newInfringement.DrivingPeriStart = startTwo.Start;
										TraficActivityCollection threeLongest = threeBiggestSimplifiedPauses(simplifiedActivityList, start, i - 1);
										TraficActivity aaa = new TraficActivity();
										aaa = threeLongest.Get(0);
										newInfringement.Overtime2 = aaa.Duration;
										aaa = threeLongest.Get(1);
										newInfringement.Overtime3 = aaa.Duration;
										aaa = threeLongest.Get(2);
										newInfringement.Overtime4 = aaa.Duration;
										newInfringement.OutOfScope = afterTeam;
										newInfringement.CombinedTrafficFlag = combindedTraffic;
										newInfringement.Over = 4.5f;
										InfriCountries.SetInfriAmount(ref newInfringement);
										_infringements.Add(newInfringement);
										startTwo.Activity = TraficActivity.enumActivity.None;
										startTwo.End = activity.Start;
										usedFourAndAHalf.Add(startTwo);

										driveTime = TimeSpan.Zero;
										RestPeriodOk = false;
										if (i < simplifiedActivityList.Count - 1)
											start = i + 1;
										else
											start = i;
										outOfTime = -1;
										i++;
									} else if (driveTime > new TimeSpan(4, 30, 30)) {
										int longest15Pause = 0;
										TimeSpan wayFrom30To30 = TimeSpan.Zero;
										TimeSpan pausSum = TimeSpan.Zero;
										// Sums the pauses of at least 15 minutes up to outOfTime.
										// Pauses of 15 and 30 minutes give 45 and pass; pauses of
										// 20 and 20 give 40 and leave the violation pending.
										for (int n = start; n <= outOfTime; n++) {
											TraficActivity suba = simplifiedActivityList.Get(n);
											if (suba.Activity == TraficActivity.enumActivity.SimplifiedPause) {
												if (suba.Duration >= new TimeSpan(0, 15, 0)) {
													pausSum = pausSum + suba.Duration;
													longest15Pause = n;
												}
											} else if (suba.Activity == TraficActivity.enumActivity.SimplifiedDrive) {
												wayFrom30To30 = wayFrom30To30 + suba.Duration;
											}
										}
										// A passing stretch ends at the 4:30 block when driving
										// there is between 4:30 and 4:30:30. Otherwise it ends at
										// the start of the last counted pause.
										if (pausSum >= new TimeSpan(0, 45, 0)) {
											TraficActivity startTwo = simplifiedActivityList.Get(start);
											TraficActivity usedActivity = new TraficActivity();
											usedActivity.Start = startTwo.Start;
											if (wayFrom30To30 >= new TimeSpan(4, 30, 0) && wayFrom30To30 <= new TimeSpan(4, 30, 30)) {
												TraficActivity endActivity = simplifiedActivityList.Get(outOfTime);
												usedActivity.End = endActivity.End;
												i = outOfTime + 1;
												if (i < simplifiedActivityList.Count - 1)
													start = i + 1;
												else
													start = i;
											} else {
												TraficActivity endActivity = simplifiedActivityList.Get(longest15Pause);
												usedActivity.End = endActivity.Start;
												i = longest15Pause + 1;
												start = longest15Pause + 1;
											}
											usedActivity.Activity = TraficActivity.enumActivity.Paus;
											usedFourAndAHalf.Add(usedActivity);

											driveTime = TimeSpan.Zero;
											outOfTime = -1;
										} else {
											// The violation is pending and scanning resumes after
											// outOfTime. Unlike the EU branches, driveTime keeps
											// its accumulated value.
											RestPeriodOk = true;
											i = outOfTime + 1;
											driveTimeGoneWithoutRestPeriod = wayFrom30To30;
										}

									} else {
										TraficActivity startOne = simplifiedActivityList.Get(start);
										TraficActivity usedActivity = new TraficActivity();
										usedActivity.Start = startOne.Start;
										if (i > 0) {
											TraficActivity endActivity = simplifiedActivityList.Get(i - 1);
											usedActivity.End = endActivity.End;
										} else
											usedActivity.End = activity.End;
										usedActivity.Activity = TraficActivity.enumActivity.Paus;
										usedFourAndAHalf.Add(usedActivity);

										outOfTime = -1;
										driveTime = TimeSpan.Zero;
										actualRestPause = TimeSpan.Zero;
										if (i < simplifiedActivityList.Count - 1)
											start = i + 1;
										else
											start = i;
										i++;
									}
								} else if (RestPeriodOk) {
									if (activity.Duration >= new TimeSpan(0, 15, 0)) {
										actualRestPause = actualRestPause + activity.Duration;
										if (actualRestPause >= new TimeSpan(0, 45, 0)) {
											// The infringement runs from the 4:30 point to the end
											// of the pause being counted here.
											TraficActivity outOfTimeActivity = simplifiedActivityList.Get(outOfTime);
											DateTime startInfri = outOfTimeActivity.End + new TimeSpan(4, 30, 0) - driveTimeGoneWithoutRestPeriod;
											DateTime endInfri = activity.End;
											Infringement newInfringement = new Infringement(this, Infringement.InfringementType.DailyInfringement, 7,
													startInfri, endInfri, driveTime, 0);

											TraficActivityCollection threeLongest = threeBiggestSimplifiedPauses(simplifiedActivityList, start, i - 1);
											TraficActivity aaa = new TraficActivity();
											aaa = threeLongest.Get(0);
											newInfringement.Overtime2 = aaa.Duration;
											aaa = threeLongest.Get(1);
											newInfringement.Overtime3 = aaa.Duration;
											aaa = threeLongest.Get(2);
											newInfringement.Overtime4 = aaa.Duration;
											newInfringement.OutOfScope = afterTeam;
											newInfringement.CombinedTrafficFlag = combindedTraffic;
											TraficActivity startTwo = simplifiedActivityList.Get(start);

											newInfringement.DrivingPeriStart = startTwo.Start;

											newInfringement.Over = 4.5f;
											InfriCountries.SetInfriAmount(ref newInfringement);
											_infringements.Add(newInfringement);
											startTwo.Activity = TraficActivity.enumActivity.None;
											startTwo.End = activity.Start;
											usedFourAndAHalf.Add(startTwo);

											driveTime = TimeSpan.Zero;
											actualRestPause = TimeSpan.Zero;
											if (i < simplifiedActivityList.Count - 1)
												start = i + 1;
											else
												start = i;
											i++;
											RestPeriodOk = false;
											outOfTime = -1;
										}
									} else
										i++;
								} else
									i++;
							} else if (activity.Activity == TraficActivity.enumActivity.SimplifiedDrive) {
								// driveTime keeps growing across the stretch, and outOfTime marks
								// the first block past 4:30.
								driveTime = driveTime + activity.Duration;
								if (driveTime > new TimeSpan(4, 30, 0) && outOfTime == -1)
									outOfTime = i;
								i++;
							} else {
								if (start == i && i < simplifiedActivityList.Count - 1)
									start = i + 1;
								i++;
							}
						}
					}
					// Work break check. It is on by default through integrateWorkTimeValidation
					// and runs only when workCheck is set. Drive plus work reaching 5:30 since the
					// last qualifying break records number 8.
					if (Settings.GetParam("integrateWorkTimeValidation", true)) {
						if (workCheck) {
							biggestPause2 = TimeSpan.Zero;
							overtime2 = TimeSpan.Zero;
							TraficActivity testPeriod = new TraficActivity();
							testPeriod.Start = DateTime.MaxValue;
							testPeriod.End = DateTime.MinValue;
							DateTime zuKurz = DateTime.MinValue;
							for (int i = 0; i < _drive.Count; i = i + 1) {
								TraficActivity activity = (TraficActivity)_drive.Get(i);
								if (activity.Start >= period.Start && activity.Start <= period.End) {
									// Pauses of at least 30 minutes add up. Once they reach
									// _parWorkBreakTime1, the counters restart after that pause.
									if (activity.Activity == TraficActivity.enumActivity.Paus && activity.Duration >= _parWorkBreakTime1)
										biggestPause2 = biggestPause2 + activity.Duration;
									if (biggestPause2 >= _parWorkBreakTime1) {
										testPeriod.Start = activity.End;
										biggestPause2 = TimeSpan.Zero;
										overtime2 = TimeSpan.Zero;
									}
									if (activity.Activity == TraficActivity.enumActivity.Drive || activity.Activity == TraficActivity.enumActivity.Work) {
										overtime2 = overtime2 + activity.Duration;
										if (activity.Start < testPeriod.Start)
											testPeriod.Start = activity.Start;
										if (activity.End >= testPeriod.End)
											testPeriod.End = activity.End;
										// Example: work from 06:00 to 09:00 and drive from 09:00
										// to 12:00 reach 6 hours. Number 8 is recorded for 06:00
										// to 11:30 with a 30-minute shortfall, and counting
										// restarts with the drive entry's 3 hours.
										if (overtime2 >= _parWorkUntilBreak) {
											zuKurz = activity.End + _parWorkUntilBreak - overtime2;
											if ((zuKurz) < testPeriod.End)
												testPeriod.End = zuKurz;
											_infringements.Add(new Infringement(this, Infringement.InfringementType.DailyInfringement,
												8, testPeriod.Start, testPeriod.Start + _parWorkUntilBreak, _parWorkBreakTime1 - biggestPause2, 0));
											testPeriod = new TraficActivity();
											testPeriod.Start = activity.Start;
											testPeriod.End = activity.End;
											overtime2 = activity.Duration;
											biggestPause2 = TimeSpan.Zero;
										}
									};
								} else if (activity.Start > period.End)
									break;
							}
						}
					}
					// The period counts as team driving only if it contains passive-card or slave
					// events and, after its first hour, no driver standby, work or drive lasts
					// more than 15 minutes before the next event.
					TraficActivity activity1 = new TraficActivity();
					TraficActivity aTest = new TraficActivity();
					TraficActivity aTest2 = new TraficActivity();
					_events.SetFilter(EventTypes.NoOperation);
					_events.MoveFirst(period.Start.ToUniversalTime());
					Event actEve = _events.GetActual();
					Event prevEve = _events.GetPrevious();
					bool teamDrive = true;
					bool restPeriodNotOk = false;

					while (actEve != null && actEve.DateTime <= period.End.ToUniversalTime()) {
						if (prevEve != null) {
							if (prevEve.EventType == EventTypes.Vehicle || prevEve.EventType == EventTypes.DriverCard || prevEve.EventType == EventTypes.DriverCard) {
								if (prevEve.EventSubType == EventSubtypes.PassiveCardDrive || prevEve.EventSubType == EventSubtypes.SwpSlave) {
									if (prevEve.DateTime >= period.Start.ToUniversalTime())
										restPeriodNotOk = true;
								}
								// The first hour of the period is excluded. A gap that spans the
								// one-hour point is counted only from that point.
								if ((actEve.DateTime >= period.Start.AddHours(1).ToUniversalTime() && prevEve.DateTime <= period.Start.AddHours(1).ToUniversalTime()) || prevEve.DateTime >= period.Start.AddHours(1).ToUniversalTime()) {
									if (prevEve.EventSubType == EventSubtypes.DriverStandby || prevEve.EventSubType == EventSubtypes.DriverWork || prevEve.EventSubType == EventSubtypes.DriverDrive) {
										TimeSpan spannetTime;
										if (actEve.DateTime >= period.Start.AddHours(1).ToUniversalTime() && prevEve.DateTime <= period.Start.AddHours(1).ToUniversalTime())
											spannetTime = (actEve.DateTime - period.Start.AddHours(1).ToUniversalTime());
										else
											spannetTime = (actEve.DateTime - prevEve.DateTime);
										if (spannetTime > new TimeSpan(0, 15, 0)) {
											teamDrive = false;
											break;
										}
									}
								}
							}
						}
						prevEve = actEve;
						actEve = _events.GetNext();
					}
					if (!restPeriodNotOk)
						teamDrive = false;
					// Team case: if the longest pause within the first 30 hours, clipped at that
					// point, is below _parRecreationTeam, number 15 is recorded at the 30-hour
					// point.
					if (teamDrive) {
						foreach (TraficActivity a in _drive) {
							if (a.Activity == TraficActivity.enumActivity.Paus) {
								if (a.Start >= period.Start && a.End <= period.Start.AddHours(30)) {
									activity1 = new TraficActivity(a.Activity, a.Start, a.End);
								} else if (a.Start >= period.Start && a.End > period.Start.AddHours(30)) {
									activity1 = new TraficActivity(a.Activity, a.Start, period.Start.AddHours(30));
								}
							}
							if (activity1.Duration > aTest.Duration) {
								aTest = activity1;
							}
						}
						if (aTest.Duration < _parRecreationTeam) {
							Infringement tmp = new Infringement(this, Infringement.InfringementType.DailyInfringement, 15,
							period.Start.AddHours(30), period.Start.AddHours(30), aTest.Duration, 0);
							tmp.OutOfScope = afterTeam;
							tmp.CombinedTrafficFlag = combindedTraffic;
							tmp.Drived = noKmOverlap;
							tmp.PeriStart = period.Start;
							tmp.Over = 9;
							tmp.PeriEnd = period.Start.AddHours(30);
							InfriCountries.SetInfriAmount(ref tmp);
							_infringements.Add(tmp);
						}
					} else {
						// Solo case: finds the longest and second-longest pauses within 24 hours
						// of the period start, clipped at that point.
						foreach (TraficActivity a in _drive) {
							if (a.Activity == TraficActivity.enumActivity.Paus) {
								if (a.Start >= period.Start && a.End <= period.Start.AddHours(24)) {
									activity1 = new TraficActivity(a.Activity, a.Start, a.End);
								} else if (a.Start >= period.Start && a.End > period.Start.AddHours(24)) {
									activity1 = new TraficActivity(a.Activity, a.Start, period.Start.AddHours(24));
								}
								if (activity1.Duration > aTest.Duration) {
									aTest2 = aTest;
									aTest = activity1;
								} else if (activity1.Duration > aTest2.Duration) {
									aTest2 = activity1;
								}
							}
						}
						// Rest below 11 hours: from 9 hours up it counts as a reduction unless a
						// pause of 3 hours or more came before it, and more than three reductions
						// record number 5. Below 9 hours, number 6 is recorded for the first three
						// reductions and number 5 after that.
						if (aTest.Duration < _parRecreationOrdinary) {
							if (aTest.Duration >= _parRecreationShort) {
								if (aTest2.Duration < new TimeSpan(3, 0, 0) || aTest2.Start > aTest.Start) {
									recreationCount = recreationCount + 1;
									if (recreationCount > 3) {
										Infringement tmp = new Infringement(this, Infringement.InfringementType.DailyInfringement, 5,
											period.Start.AddHours(24), period.Start.AddHours(24), aTest.Duration, recreationCount);
										tmp.Overtime2 = aTest2.Duration;
										tmp.TeamFlag = restPeriodNotOk;
										tmp.OutOfScope = afterTeam;
										tmp.CombinedTrafficFlag = combindedTraffic;
										tmp.Drived = noKmOverlap;
										tmp.PeriStart = period.Start;
										tmp.PeriEnd = period.End;
										tmp.Over = 11;
										InfriCountries.SetInfriAmount(ref tmp);
										_infringements.Add(tmp);
									}
								}
							} else {
								recreationCount = recreationCount + 1;
								if (recreationCount <= 3) {
									Infringement tmp = new Infringement(this, Infringement.InfringementType.DailyInfringement, 6,
											period.Start.AddHours(24), period.Start.AddHours(24), aTest.Duration, recreationCount);
									tmp.Overtime2 = aTest2.Duration;
									tmp.TeamFlag = restPeriodNotOk;
									tmp.OutOfScope = afterTeam;
									tmp.CombinedTrafficFlag = combindedTraffic;
									tmp.Drived = noKmOverlap;
									tmp.PeriStart = period.Start;
									tmp.PeriEnd = period.End;
									tmp.Over = 9;
									InfriCountries.SetInfriAmount(ref tmp);
									_infringements.Add(tmp);
								}
								if (recreationCount > 3) {
									Infringement tmp = new Infringement(this, Infringement.InfringementType.DailyInfringement, 5,
										period.Start.AddHours(24), period.Start.AddHours(24), aTest.Duration, recreationCount);
									tmp.Overtime2 = aTest2.Duration;
									tmp.TeamFlag = restPeriodNotOk;
									tmp.OutOfScope = afterTeam;
									tmp.CombinedTrafficFlag = combindedTraffic;
									tmp.Drived = noKmOverlap;
									tmp.PeriStart = period.Start;
									tmp.PeriEnd = period.End;
									tmp.Over = 11;
									InfriCountries.SetInfriAmount(ref tmp);
									_infringements.Add(tmp);
								}
							}
						}
						// While the counting week is that of lastDataTime, the scheduler takes
						// recreationCount and shows 3 minus it as remaining.
						if (drivePeriode == WeekStart(scheduler.lastDataTime)) {
							scheduler.dailyRestCountDone = recreationCount;
							scheduler.dailyRestCountRest = 3 - scheduler.dailyRestCountDone;
						}
					}
					// The filter is left on vehicle events. The next period saves and resets it
					// before scanning.
					_events.SetFilter(EventTypes.Vehicle);
				}
				// A gap of more than 24 hours to the next period resets the reduction count. This
				// also applies to periods outside the window.
				if (period.TimeToNext > new TimeSpan(24, 0, 0))
					recreationCount = 0;
			}
		}
		
		/// <summary>
		/// Runs the weekly rest calculation over the 21 days before wrEnd. Any exception becomes
		/// weekly infringement 16, dated today with message 2 and zero amount, instead of
		/// propagating.
		/// </summary>
		public void CheckWeeklyRest() {
			WrmTrafficActivityCollection writyActivity = new WrmTrafficActivityCollection(wrStart, wrEnd.AddDays(-21), wrEnd);
			try {
				writyActivity.CalculateWeeklyRestMinoration(this);
			}
			catch (Exception) {
				Infringement tmp = new Infringement(this, Infringement.InfringementType.WeeklyInfringement,
					16, DateTime.Today, DateTime.Today);
				tmp.message = 2;
				tmp.Amount = new InfriCountries.InfriAmount(0, 0, InfriCountries.infriKind.noKind);
				_infringements.Add(tmp);
			}
		}
		
		/// <summary>
		/// Walks calendar weeks from the Monday on or after infringementsStart to the end of the
		/// data. It checks weekly driving (10), weekly working time under EU 561 (12) and two-week
		/// driving (11), then weekly rest spans (13). Returns at once when there are no activities
		/// or events.
		/// </summary>
		public void CheckWeeks() {
			if (_drive.Count <= 0 || _events.Count <= 0)
				return;
			// Clears the date range so the cursor sees the whole collection.
			_events._fromDate = DateTime.MinValue;
			_events._toDate = DateTime.MaxValue;
			TimeSpan ts;
			DateTime maxTime = DateTime.MinValue;
			DateTime lastPause = DateTime.MaxValue;
			// last becomes the data end: _toDate after MoveLast, or the last event's time when no
			// previous event is returned or the range stayed open. Otherwise it is the earlier of
			// _toDate and the previous event's time.
			_events.MoveFirst();
			DateTime first = _drive.Get(0).Start;
			_events.MoveLast();
			DateTime last = _events._toDate;
			Event previousCard = _events.GetPrevious();
			if (previousCard == null || last == DateTime.MaxValue) {
				int l = _events.Count > 0 ? _events.Count - 1 : 0;
				last = _events[l].DateTime;
			} else if (previousCard.DateTime < last)
				last = previousCard.DateTime;
			DateTime wt = infringementsStart.Date;
			// Stops for window starts within 30 days of MaxValue, where adding weeks would leave
			// the DateTime range.
			if (wt > DateTime.MaxValue.AddDays(-30))
				return;
			// infringementsStart is already a week before the requested start, so a request
			// starting on a Wednesday is checked from the Monday just before that Wednesday.
			while (wt.DayOfWeek != DayOfWeek.Monday)
				wt = wt.AddDays(1);

			for (; wt < last; wt = wt.AddDays(7)) {
				// Wochenarbeitszeiten
				ts = Duration(TraficActivity.enumActivity.Drive, wt, wt.AddDays(7));
				// For the week of lastDataTime, the scheduler shows weekly driving and 56 hours
				// minus it.
				if (WeekStart(wt) == WeekStart(scheduler.lastDataTime)) {
					scheduler.weeklyDriveDone = ts;
					scheduler.weeklyDriveRest = TimeSpan.FromHours(56) - scheduler.weeklyDriveDone;
				}
				// maxTime is the moment driving reached the limit: an entry ending at 18:00 that
				// takes the sum to 57 hours gives 17:00. lastPause is the end of the last drive
				// entry counted, capped at the week end.
				if (ts > _parDriveTimeWeekly) {
					lastPause = wt.AddDays(7);
					maxTime = wt;
					TimeSpan driveTimeMinute = TimeSpan.Zero;
					bool ok = false;
					// Drive entries ending at or after Monday count in full, and entries starting
					// up to the week end are included whole. This sum can therefore exceed the
					// clipped Duration total.
					foreach (TraficActivity period in _drive) {
						if (period.Activity == TraficActivity.enumActivity.Drive && period.End >= wt) {
							driveTimeMinute = driveTimeMinute + period.Duration;
							if (driveTimeMinute >= _parDriveTimeWeekly && ok == false) {
								maxTime = period.End + _parDriveTimeWeekly - driveTimeMinute;
								ok = true;
							}
							lastPause = period.End;
						}
						if (period.Start > wt.AddDays(7))
							break;
					}
					if (lastPause > wt.AddDays(7))
						lastPause = wt.AddDays(7);
					// The infringement end is moved so it never comes before its start.
					if (lastPause < maxTime)
						lastPause = maxTime;
					// The infringement is recorded only when the limit point lies inside the
					// window.
					if (maxTime >= infringementsStart) {
						if (maxTime <= infringementsEnd.Date.AddDays(1)) {
							Infringement tmp = new Infringement(this, Infringement.InfringementType.WeeklyInfringement,
								10, maxTime, lastPause, ts, 0);
							tmp.PeriStart = wt;
							tmp.PeriEnd = wt.AddDays(6);
							tmp.Over = 56;
							InfriCountries.SetInfriAmount(ref tmp);
							_infringements.Add(tmp);
						}
					}
				}
				// Under both EU 561 variants, drive plus work above _parWorkTimeWeekly (60 hours
				// there) records number 12 as a working-law infringement.
				if (_parRoulename == Parameters.EU_561_2006 || _parRoulename == Parameters.EU_561_2006_Continuous_driving) {
					ts = ts + Duration(TraficActivity.enumActivity.Work, wt, wt.AddDays(7));
					if (WeekStart(wt) == WeekStart(scheduler.lastDataTime)) {
						scheduler.weeklyWorkDone = ts;
						scheduler.weeklyWorkRest = TimeSpan.FromHours(60) - scheduler.weeklyWorkDone;
					}

					// Same search as for driving, but over both drive and work entries.
					if (ts > _parWorkTimeWeekly) {
						lastPause = wt.AddDays(7);
						maxTime = wt;
						TimeSpan workTimeMinute = TimeSpan.Zero;
						bool ok = false;
						foreach (TraficActivity period in _drive) {
							if (period.End >= wt) {
								if (period.Activity == TraficActivity.enumActivity.Drive || period.Activity == TraficActivity.enumActivity.Work) {
									workTimeMinute = workTimeMinute + period.Duration;
									if (workTimeMinute >= _parWorkTimeWeekly) {
										if (ok == false)
											maxTime = period.End + _parWorkTimeWeekly - workTimeMinute;
										ok = true;
									}
									lastPause = period.End;
								}
							}
							if (period.Start > wt.AddDays(7))
								break;
						}
						if (lastPause > wt.AddDays(7))
							lastPause = wt.AddDays(7);
						if (maxTime >= infringementsStart) {
							if (maxTime <= infringementsEnd.Date.AddDays(1)) {
								Infringement tmp = new Infringement(this, Infringement.InfringementType.WorkLaw,
									12, maxTime, lastPause, ts, 0);
								tmp.PeriStart = wt;
								tmp.PeriEnd = wt.AddDays(6);
								tmp.Over = 60;
								InfriCountries.SetInfriAmount(ref tmp);
								_infringements.Add(tmp);
							}
						}
					}
				}
				// Wochenarbeitszeiten für 2 Wochen
				ts = Duration(TraficActivity.enumActivity.Drive, wt, wt.AddDays(14));
				// The scheduler takes the two weeks starting the week before lastDataTime's week,
				// measured against 90 hours.
				if (WeekStart(wt) == WeekStart(scheduler.lastDataTime).AddDays(-7)) {
					scheduler.fortnightDriveDone = ts;
					scheduler.fortnightDriveRest = TimeSpan.FromHours(90) - scheduler.fortnightDriveDone;
				}
				// Two-week driving over 90 hours records number 11 for the fortnight starting at
				// wt. The loop advances one week at a time, so each week is checked together with
				// the one after it.
				if (ts > _parDriveTime2Weeks) {
					lastPause = wt.AddDays(14);
					maxTime = wt;
					TimeSpan driveTimeMinute = TimeSpan.Zero;
					bool ok = false;
					foreach (TraficActivity period in _drive) {
						if (period.Activity == TraficActivity.enumActivity.Drive && period.End >= wt) {
							driveTimeMinute = driveTimeMinute + period.Duration;
							if (driveTimeMinute >= _parDriveTime2Weeks) {
								if (ok == false)
									maxTime = period.End + _parDriveTime2Weeks - driveTimeMinute;
								ok = true;
							}
							lastPause = period.End;
						}
						if (period.Start > wt.AddDays(14))
							break;
					}
					if (lastPause > wt.AddDays(14))
						lastPause = wt.AddDays(14);
					if (maxTime >= infringementsStart) {
						if (maxTime <= infringementsEnd.Date.AddDays(1)) {
							Infringement tmp = new Infringement(this, Infringement.InfringementType.WeeklyInfringement,
								11, maxTime, lastPause, ts, 0);
							tmp.PeriStart = wt;
							tmp.PeriEnd = wt.AddDays(13);
							tmp.Over = 90;
							InfriCountries.SetInfriAmount(ref tmp);
							_infringements.Add(tmp);
						}
					}
				}
			}

			// Wochenruhezeiten
			TraficActivityCollection restPeriodCup = new TraficActivityCollection();
			// Splits the data after the window start into spans between pauses of at least 24
			// hours. restPeriodCup holds the spans and suba holds the long pauses.
			TraficActivity restActivity = new TraficActivity();
			restActivity.Start = DateTime.MinValue;
			{
				TraficActivityCollection suba;
				TraficActivity resa;
				suba = new TraficActivityCollection();
				resa = null;
				foreach (TraficActivity activity in _drive)	{
					if (activity.Start >= infringementsStart) {
						// The first span starts at the first non-pause entry, or at the end of the
						// first long pause if that comes first.
						if (restActivity.Start == DateTime.MinValue && activity.Activity != TraficActivity.enumActivity.Paus)
							restActivity.Start = activity.Start;
						if (activity.Activity == TraficActivity.enumActivity.Paus && activity.Duration >= TimeSpan.FromHours(24)) {
							resa = new TraficActivity();
							resa.Start = activity.Start;
							resa.End = activity.End;
							suba.Add(resa);
							if (restActivity.Start == DateTime.MinValue)
								restActivity.Start = activity.End;
							else {
								restActivity.End = activity.Start;
								restPeriodCup.Add(restActivity);
								restActivity = new TraficActivity();
								restActivity.Start = activity.End;
							}
						}
					}
				}
				DateTime st;
				{
					scheduler.weeklyLongDone = TimeSpan.Zero;
					scheduler.weeklyLongRest = TimeSpan.Zero;
					ts = TimeSpan.Zero;
					st = DateTime.MinValue;
					{
						DateTime before = DateTime.MinValue;
						// For the span containing lastDataTime, the scheduler shows the time since
						// its start and 144 hours minus that. weeklyLongPauseBefore is the long
						// pause ending at that span's start.
						foreach (TraficActivity restF in restPeriodCup) {
							if (scheduler.lastDataTime >= restF.Start && scheduler.lastDataTime <= restF.End) {
								scheduler.weeklyLongDone = scheduler.lastDataTime - restF.Start;
								scheduler.weeklyLongRest = TimeSpan.FromHours(144) - scheduler.weeklyLongDone;
								before = restF.Start;
							}
						}
						foreach (TraficActivity suba1 in suba) {
							if (before == suba1.End)
								scheduler.weeklyLongPauseBefore = suba1.Duration;
						}
						// A span longer than 144 hours records number 13, running from the
						// 144-hour point to the span's end. A 150-hour span starts it six hours
						// before the end.
						foreach (TraficActivity restPeriod in restPeriodCup) {
							if (restPeriod.Duration > TimeSpan.FromHours(144)) {
								DateTime st1;
								{
									st = DateTime.MinValue;
									ts = TimeSpan.Zero;
									foreach (TraficActivity activity in _drive) {
										// Overtime2 and Peri2Start hold the longest pause after
										// the span start. The search stops at the first entry that
										// reaches the span end.
										if (activity.Start > restPeriod.Start && activity.Activity == TraficActivity.enumActivity.Paus && activity.Duration > ts) {
											ts = activity.Duration;
											st = activity.Start;
										}
										if (activity.End >= restPeriod.End)
											break;
									}
									st1 = restPeriod.End.AddHours(144 - restPeriod.Duration.TotalHours);
									if (st1 >= infringementsStart) {
										if (st1 <= infringementsEnd.Date.AddDays(1)) {
											Infringement tmp = new Infringement(this, Infringement.InfringementType.WeeklyInfringement,
											13, restPeriod.End.AddHours(144 - restPeriod.Duration.TotalHours), restPeriod.End, restPeriod.Duration, 0);
											tmp.PeriStart = restPeriod.Start;
											tmp.PeriEnd = restPeriod.End;
											tmp.Overtime2 = ts;
											tmp.Peri2Start = st;
											tmp.Over = 144;
											InfriCountries.SetInfriAmount(ref tmp);
											_infringements.Add(tmp);
										}
									}
								}
							}
						}
					}
				}

			}
		}

		/// <summary>
		/// Returns Monday 00:00 of the date's week, so a Sunday evening gives the Monday six days
		/// earlier. The time of day is dropped by formatting the date and parsing it back.
		/// </summary>
		public static DateTime WeekStart(DateTime date) {
			DateTime wt = DateTime.Parse(string.Format("{0:yyyy-MM-dd 00:00:00}", date));
			while (wt.DayOfWeek != DayOfWeek.Monday)
				wt = wt.AddDays(-1);
			return wt;
		}

		/// <summary>
		/// Returns new entries for the periods overlapping the day, clipped to [day, day+1).
		/// </summary>
		public TraficActivityCollection DisplayDrivePeriods(DateTime day) {
			TraficActivityCollection tmp = new TraficActivityCollection();
			foreach (TraficActivity period in _periods) {
				if (period.End > day && period.Start < day.AddDays(1)) {
					TraficActivity p = new TraficActivity();
					if (period.End > day)
						p.End = period.End;
					if (period.Start < day.AddDays(1))
						p.Start = period.Start;
					if (p.Start < day)
						p.Start = day;
					if (p.End > day.AddDays(1))
						p.End = day.AddDays(1);
					tmp.Add(p);
				}
			}
			return tmp;
		}

		/// <summary>
		/// Same clipping, applied to overspeeding spans.
		/// </summary>
		public TraficActivityCollection DaysOutOfScopePeriods(DateTime day) {
			TraficActivityCollection tmp = new TraficActivityCollection();
			foreach (TraficActivity period in _outOfScope) {
				if (period.End > day && period.Start < day.AddDays(1)) {
					TraficActivity p = new TraficActivity();
					if (period.End > day)
						p.End = period.End;
					if (period.Start < day.AddDays(1))
						p.Start = period.Start;
					if (p.Start < day)
						p.Start = day;
					if (p.End > day.AddDays(1))
						p.End = day.AddDays(1);
					tmp.Add(p);
				}
			}
			return tmp;
		}
		
		/// <summary>
		/// Marks exactly at the day's midnight are left out, because End must be after day.
		/// </summary>
		public TraficActivityCollection DaysTimeOverlapMarks(DateTime day) {
			TraficActivityCollection tmp = new TraficActivityCollection();
			foreach (TraficActivity period in _timeOverlaps) {
				if (period.End > day && period.Start < day.AddDays(1)) {
					TraficActivity p = new TraficActivity();
					// Clock changes are shown as one-hour marks from the event. Start and end are
					// converted to local time.
					if (period.Start < day.AddDays(1))
						p.Start = period.Start;
					p.Start = p.Start.ToLocalTime();
					p.End = period.Start.ToLocalTime().AddHours(1);
					tmp.Add(p);
				}
			}
			return tmp;
		}
		
		/// <summary>
		/// Returns the stored team spans themselves, unclipped.
		/// </summary>
		public TraficActivityCollection DaysTeamDrive(DateTime day) {
			TraficActivityCollection tmp = new TraficActivityCollection();
			foreach (TraficActivity period in _teamDriven) {
				if (period.End > day && period.Start < day.AddDays(1)) {
					tmp.Add(period);
				}
			}
			return tmp;
		}

		/// <summary>
		/// Returns copies of the overlapping periods, unclipped and including TimeToNext.
		/// </summary>
		public TraficActivityCollection DaysDrivePeriods(DateTime day) {
			TraficActivityCollection tmp = new TraficActivityCollection();
			foreach (TraficActivity period in _periods)	{
				if (period.End > day && period.Start < day.AddDays(1)) {
					TraficActivity p = new TraficActivity();
					p.Start = period.Start;
					p.End = period.End;
					p.TimeToNext = period.TimeToNext;
					tmp.Add(p);
				}
			}
			return tmp;
		}

		/// <summary>
		/// Clips each used continuous-driving block to the day. A block starting before the day is
		/// kept only if it ends within the day or after it.
		/// </summary>
		public TraficActivityCollection DaysFourAndAHalfPeriods(DateTime day) {
			TraficActivityCollection tmp = new TraficActivityCollection();
			foreach (TraficActivity one in usedFourAndAHalf) {
				if (one.Start < day) {
					if (one.End >= day && one.End < day.AddDays(1)) {
						TraficActivity p = new TraficActivity(one.Activity, DateTime.MinValue, DateTime.MinValue);
						p.Start = day;
						p.End = one.End;
						tmp.Add(p);
						}
					else if (one.End > day.AddDays(1)) {
						TraficActivity p = new TraficActivity(one.Activity, DateTime.MinValue, DateTime.MinValue);
						p.Start = day;
						p.End = day.AddDays(1);
						tmp.Add(p);
						}
					}
				else if (one.Start >= day && one.Start < day.AddDays(1)) {
					if (one.End < day.AddDays(1)) {
						TraficActivity p = new TraficActivity(one.Activity, DateTime.MinValue, DateTime.MinValue);
						p.Start = one.Start;
						p.End = one.End;
						tmp.Add(p);
						}
					else {
						TraficActivity p = new TraficActivity(one.Activity, DateTime.MinValue, DateTime.MinValue);
						p.Start = one.Start;
						p.End = day.AddDays(1);
						tmp.Add(p);
						}
					}

				}
			return tmp;
		}
		
		/// <summary>
		/// Keeps the three longest pause blocks between start and end inclusive, by insertion.
		/// Empty slots are zero-length placeholders, so a range with start after end returns three
		/// of them.
		/// </summary>
		public TraficActivityCollection threeBiggestSimplifiedPauses (TraficActivityCollection trafColect, int start, int end) {
			TraficActivity[] trafArray = new TraficActivity[3];
			trafArray[0] = new TraficActivity(TraficActivity.enumActivity.SimplifiedPause, DateTime.MinValue, DateTime.MinValue);
			trafArray[1] = new TraficActivity(TraficActivity.enumActivity.SimplifiedPause, DateTime.MinValue, DateTime.MinValue);
			trafArray[2] = new TraficActivity(TraficActivity.enumActivity.SimplifiedPause, DateTime.MinValue, DateTime.MinValue);
			for (int h = start; h <= end; h++) {
				TraficActivity tmpAct = new TraficActivity();
				tmpAct = trafColect.Get(h);
				if (tmpAct.Activity == TraficActivity.enumActivity.SimplifiedPause) {
					if (trafArray[0].Duration < tmpAct.Duration) {
						trafArray[2] = trafArray[1];
						trafArray[1] = trafArray[0];
						trafArray[0] = tmpAct;
					} else if (trafArray[1].Duration < tmpAct.Duration) {
						trafArray[2] = trafArray[1];
						trafArray[1] = tmpAct;
					} else if (trafArray[2].Duration < tmpAct.Duration) {
						trafArray[2] = tmpAct;
					}
				}
			}
			// The three entries are sorted and returned in reverse of that sorted order.
			TraficActivityCollection tmpColect = new TraficActivityCollection();
			tmpColect.Add(trafArray[0]);
			tmpColect.Add(trafArray[1]);
			tmpColect.Add(trafArray[2]);
			tmpColect.Sort();
			TraficActivityCollection retColect = new TraficActivityCollection();
			retColect.Add(tmpColect.Get(2));
			retColect.Add(tmpColect.Get(1));
			retColect.Add(tmpColect.Get(0));
			return retColect;
		}

		/// <summary>
		/// Returns copies of the infringements overlapping the day, clipped to it. Only some fields
		/// are copied.
		/// </summary>
		public Infringements GetInfringements(DateTime day) {
			Infringements tmp = new Infringements();
			foreach (Infringement infri in _infringements) {
				if (infri.End > day && infri.Start < day.AddDays(1)) {
					Infringement e = new Infringement(this);
					e.Number = infri.Number;
					e.Overtime = infri.Overtime;
					e.Type = infri.Type;
					e.Count = infri.Count;
					e.ShowDetail = infri.ShowDetail;
					e.addionalText = infri.addionalText;
					if (infri.End > day)
						e.End = infri.End;
					if (infri.Start < day.AddDays(1))
						e.Start = infri.Start;
					if (e.Start < day)
						e.Start = day;
					if (e.End > day.AddDays(1))
						e.End = day.AddDays(1);
					tmp.Add(e);
				}
			}
			return tmp;
		}

		/// <summary>
		/// Collects the infringements that start on the given day.
		/// </summary>
		public Infringements DaysInfringements(DateTime day) {
			Infringements tempInfringements = new Infringements();
			return DaysInfringements(day, day, string.Empty, tempInfringements);
		}

		/// <summary>
		/// Appends copies of the infringements starting from `day` through the end of `dayTo` to
		/// the passed collection and returns it. The copies are unclipped and carry the driver
		/// label.
		/// </summary>
		public Infringements DaysInfringements(DateTime day, DateTime dayTo, string driverLabel, Infringements daysInfringements) {
			foreach (Infringement infri in _infringements) {
				if (infri.Start >= day && infri.Start < dayTo.AddDays(1)) {
					Infringement tmp = new Infringement(this);
					tmp.DriverLabel = driverLabel;
					tmp.Number = infri.Number;
					tmp.Overtime = infri.Overtime;
					tmp.Type = infri.Type;
					tmp.Count = infri.Count;
					tmp.Start = infri.Start;
					tmp.End = infri.End;
					tmp.addionalText = infri.addionalText;
					tmp.Over = infri.Over;
					daysInfringements.Add(tmp);
				}
			}
			return daysInfringements;
		}

		/// <summary>
		/// Returns the text for an infringement number under the current law. Placeholders not
		/// filled here are passed back as "{0}" and "{1}" so the caller can format them.
		/// </summary>
		public string ShortText(int number) {
			// Under EU_3820_85, number 14 is answered before the switch, so the EU branch's case
			// 14 serves only the 561 laws.
			if (_parRoulename == Parameters.EU_3820_85 && number == 14)
				return TextResources.GetText(1726, "Wochen-Ruhezeit von 24 Std. unterschritten. Ruhezeit ist {0} Std.", new object[1] { "{0}" });
			// Unknown numbers give a numbered fallback, and laws outside these cases give another.
			switch (_parRoulename) {
				case Parameters.EU_3820_85:
				case Parameters.EU_561_2006:
				case Parameters.EU_561_2006_Continuous_driving:
					switch (number) {
						case 0: return TextResources.GetText(1379, "Keine \u00dcbertretung");
						case 1: return TextResources.GetText(2, "Pausenschaltung nicht vorgenommen (Arbeitszeit >= {0} Std.)", FormatTimeSpan(_parPeriodeBreakW));
						case 2: return TextResources.GetText(1604, "Lenkzeit zwischen zwei t\u00e4glichen Ruhezeiten \u00fcberschritten. {1}.Vorkommnis dieser Woche. Lenkzeit ist {0} Std.", new object[2] { "{0}", "{1}" });
						case 3: return TextResources.GetText(1605, "Lenkzeit zwischen zwei t\u00e4glichen Ruhezeiten mehr als 2 Mal pro Woche verl\u00e4ngert. {1}.Vorkommnis. Lenkzeit ist {0} Std. ", new object[2] { "{0}", "{1}" });
						case 4: return TextResources.GetText(5, "Lenkpause von {0} Min. nach {1} Std. Lenkzeit nicht eingehalten um {2} Min.", _parDrivePause.TotalMinutes, FormatTimeSpan(_parDrivetimeWithoutPause), "{0}");
						case 7: return TextResources.GetText(6, "Lenkpause von {0} Min. nach {1} Std. Lenkzeit nicht eingehalten, kontinuierliche Lenkzeit ist {2} Std.", _parDrivePause.TotalMinutes, FormatTimeSpan(_parDrivetimeWithoutPause), "{0}");
						case 5: return TextResources.GetText(1939, "T\u00e4gliche Ruhezeit verk\u00fcrzt. Ruhezeit ist {0} Std. {1}.Verk\u00fcrzung seit Wochenruhezeit", new object[2] { "{0}", "{1}" });
						case 6: return TextResources.GetText(1927, "T\u00e4gliche Ruhezeit unterschritten. Ruhezeit ist {0} Std. {1}.Verk\u00fcrzung seit Wochenruhezeit", new object[2] { "{0}", "{1}" });
						case 8: return TextResources.GetText(9, "Arbeitspause von {0} Min. nach {1} Std. Arbeitszeit nicht eingehalten, Arbeitspause ist {2} Min. zu kurz", _parWorkBreakTime2.TotalMinutes, FormatTimeSpan(_parWorkUntilBreak), "{0}");
						case 9: return TextResources.GetText(1353, "T\u00e4gliche Ruhezeit nicht begonnen w\u00e4hrend {0} Std.", new object[1] { "{0}" });
						case 10: return TextResources.GetText(1606, "W\u00f6chentliche Lenkzeit \u00fcberschritten. Lenkzeit ist {0} Std.", new object[1] { "{0}" });
						case 11: return TextResources.GetText(1607, "Zwei-w\u00f6chentliche Lenkzeit \u00fcberschritten. Lenkzeit ist {0} Std.", new object[1] { "{0}" });
						case 12: return TextResources.GetText(1608, "Arbeitszeit pro Woche \u00fcberschritten. Arbeitszeit ist {0} Std.", new object[1] { "{0}" });
						case 13: return TextResources.GetText(1727, "Wochendauer \u00fcberschritten. Wochendauer ist {0} Std.", new object[1] { "{0}" });
						case 14: return TextResources.GetText(2195, "W\u00f6chentliche Ruhezeit \u00fcber 14 Tage nicht eingehalten, nicht kompensierf\u00e4hig. Verk\u00fcrzung von {0} Std. \u00fcber {1} Std.", new object[2] { "{0}", "{1}" });
						case 15: return TextResources.GetText(1928, "T\u00e4gliche Ruhezeit unterschritten bei Teamfahrt. Ruhezeit ist {0} Std.", new object[1] { "{0}" });
						case 21: return TextResources.GetText(2297, "Geschwindikeits\u00fcbertretung {0} Km/h f\u00fcr {1}", "{0}", "{1} sec");
						case 22: return TextResources.GetText(2298, "Fehler: {0}.", new object[1] { "{0}" });
						case 23: return TextResources.GetText(2299, "Ereignis: {0} f\u00fcr {1} sec", new object[2] { "{0}", "{1}" });
						case 50: return TextResources.GetText(10, "Nicht spezifizierter Fehler auf Tachoscheibe");
						case 51: return TextResources.GetText(11, "Fahrer-Name nicht auf Tachoscheibe eingetragen");
						case 52: return TextResources.GetText(12, "Fahrer Vorname nicht auf Tachoscheibe eingetragen");
						case 53: return TextResources.GetText(13, "Abfahrtsort nicht auf Tachoscheibe eingetragen");
						case 54: return TextResources.GetText(14, "Ankunftsort nicht auf Tachoscheibe eingetragen");
						case 55: return TextResources.GetText(15, "Abfahrtsdatum nicht auf Tachoscheibe eingetragen");
						case 56: return TextResources.GetText(16, "Ankunftsdatum nicht auf Tachoscheibe eingetragen");
						case 57: return TextResources.GetText(17, "Fahrzeugkennzeichen nicht auf Tachoscheibe eingetragen");
						case 58: return TextResources.GetText(18, "Ende Kilometertand nicht auf Tachoscheibe eingetragen");
						case 59: return TextResources.GetText(19, "Anfangs Kilometertand nicht auf Tachoscheibe eingetragen");
						case 60: return TextResources.GetText(20, "Gefahrene Kilometer nicht auf Tachoscheibe eingetragen");
						case 61: return TextResources.GetText(1384, "Tachoscheibe verschmutzt oder besch\u00e4digt");
						case 62: return TextResources.GetText(22, "Tachoscheibe nicht vorhanden");
						case 63: return TextResources.GetText(1385, "Tachograph f\u00fcr Pause und Arbeit nicht bedient");
						case 64: return TextResources.GetText(1386, "Tachoscheibe \u00fcber den zul\u00e4ssigen Zeitraum hinaus ben\u00fctzt");
						case 65: return TextResources.GetText(1387, "Handaufzeichnungen bei Betriebsst\u00f6rungen des Tachographen nicht vorhanden");
						default: return TextResources.GetText(1388, "\u00dcbertetung Nr, {0}", string.Format("{0}", number));
					}
				case Parameters.CH_ARV1_95:
				case Parameters.AETR:
					switch (number) {
						case 0: return TextResources.GetText(1379, "Keine \u00dcbertretung");
						case 1: return TextResources.GetText(2, "Pausenschaltung nicht vorgenommen (Arbeitszeit >= {0} Std.)", FormatTimeSpan(_parPeriodeBreakW));
						case 2: return TextResources.GetText(1380, "Lenkzeit zwischen Ruhezeiten \u00fcberschritten um {0} Std.", "{0}");
						case 3: return TextResources.GetText(1381, "Lenkzeit zwischen Ruhezeiten verl\u00e4ngert um {0} Std. {1}.Vorkommnis in der Woche", new object[2] { "{0}", "{1}" });
						case 4: return TextResources.GetText(5, "Lenkpause von {0} Min. nach {1} Std. Lenkzeit nicht eingehalten um {2} Min.", _parDrivePause.TotalMinutes, FormatTimeSpan(_parDrivetimeWithoutPause), "{0}");
						case 7: return TextResources.GetText(27, "Lenkpause von {0} Min. nach {1} Std. Lenkzeit nicht eingehalten, kontinuierliche Lenkzeit ist {2} Std.", _parDrivePause.TotalMinutes, FormatTimeSpan(_parDrivetimeWithoutPause), "{0}");
						case 5: return TextResources.GetText(1382, "T\u00e4gliche Ruhezeit verk\u00fcrzt. Ruhezeit ist {0} Std. {1}.Verk\u00fcrzung in dieser Woche", new object[2] { "{0}", "{1}" });
						case 6: return TextResources.GetText(1383, "T\u00e4gliche Ruhezeit unterschritten. Ruhezeit ist {0} Std.", new object[1] { "{0}" });
						case 8: return TextResources.GetText(9, "Arbeitspause von {0} Min. nach {1} Std. Arbeitszeit nicht eingehalten, Arbeitspause ist {2} Min. zu kurz", _parWorkBreakTime2.TotalMinutes, FormatTimeSpan(_parWorkUntilBreak), "{0}");
						case 9: return TextResources.GetText(1353, "T\u00e4gliche Ruhezeit nicht begonnen w\u00e4hrend {0} Std.", new object[1] { "{0}" });
						case 10: return TextResources.GetText(1606, "W\u00f6chentliche Lenkzeit \u00fcberschritten. Lenkzeit ist {0} Std.", new object[1] { "{0}" });
						case 11: return TextResources.GetText(1607, "Zwei-w\u00f6chentliche Lenkzeit \u00fcberschritten. Lenkzeit ist {0} Std.", new object[1] { "{0}" });
						case 12: return TextResources.GetText(1608, "Arbeitszeit pro Woche \u00fcberschritten. Arbeitszeit ist {0} Std.", new object[1] { "{0}" });
						case 13: return TextResources.GetText(1727, "Wochendauer \u00fcberschritten. Wochendauer ist {0} Std.", new object[1] { "{0}" });
						case 14: return TextResources.GetText(1726, "Wochen-Ruhezeit von 24 Std. unterschritten. Ruhezeit ist {0} Std.", new object[1] { "{0}" });
						case 15: return TextResources.GetText(1928, "T\u00e4gliche Ruhezeit unterschritten bei Teamfahrt. Ruhezeit ist {0} Std.", new object[1] { "{0}" });
						case 21: return TextResources.GetText(2300, "Geschwindigkeits\u00fcbertretung {0} Km/h f\u00fcr {1} sec", "{0}", "{1}");
						case 22: return TextResources.GetText(2298, "Fehler: {0}.", new object[1] { "{0}" });
						case 23: return TextResources.GetText(2299, "Ereignis: {0} f\u00fcr {1} sec", new object[2] { "{0}", "{1}" });
						case 50: return TextResources.GetText(10, "Nicht spezifizierter Fehler auf Tachoscheibe");
						case 51: return TextResources.GetText(11, "Fahrer-Name nicht auf Tachoscheibe eingetragen");
						case 52: return TextResources.GetText(12, "Fahrer Vorname nicht auf Tachoscheibe eingetragen");
						case 53: return TextResources.GetText(28, "Abfartsort nicht auf Tachoscheibe eingetragen");
						case 54: return TextResources.GetText(14, "Ankunftsort nicht auf Tachoscheibe eingetragen");
						case 55: return TextResources.GetText(15, "Abfahrtsdatum nicht auf Tachoscheibe eingetragen");
						case 56: return TextResources.GetText(16, "Ankunftsdatum nicht auf Tachoscheibe eingetragen");
						case 57: return TextResources.GetText(17, "Fahrzeugkennzeichen nicht auf Tachoscheibe eingetragen");
						case 58: return TextResources.GetText(18, "Ende Kilometertand nicht auf Tachoscheibe eingetragen");
						case 59: return TextResources.GetText(19, "Anfangs Kilometertand nicht auf Tachoscheibe eingetragen");
						case 60: return TextResources.GetText(20, "Gefahrene Kilometer nicht auf Tachoscheibe eingetragen");
						case 61: return TextResources.GetText(1384, "Tachoscheibe verschmutzt oder besch\u00e4digt");
						case 62: return TextResources.GetText(22, "Tachoscheibe nicht vorhanden");
						case 63: return TextResources.GetText(1385, "Tachograph f\u00fcr Pause und Arbeit nicht bedient");
						case 64: return TextResources.GetText(1386, "Tachoscheibe \u00fcber den zul\u00e4ssigen Zeitraum hinaus ben\u00fctzt");
						case 65: return TextResources.GetText(1387, "Handaufzeichnungen bei Betriebsst\u00f6rungen des Tachographen nicht vorhanden");
						default: return TextResources.GetText(1388, "\u00dcbertetung Nr, {0}", string.Format("{0}", number));
					}
				case Parameters.CH_ARV2_98:
					switch (number) {
						case 0: return TextResources.GetText(1379, "Keine \u00dcbertretung");
						case 1: return TextResources.GetText(2, "Pausenschaltung nicht vorgenommen (Arbeitszeit >= {0} Std.)", FormatTimeSpan(_parPeriodeBreakW));
						case 2: return TextResources.GetText(1380, "Lenkzeit zwischen Ruhezeiten \u00fcberschritten um {0} Std.", "{0}");
						case 3: return "";
						case 4: return TextResources.GetText(5, "Lenkpause von {0} Min. nach {1} Std. Lenkzeit nicht eingehalten um {2} Min.", _parDrivePause.TotalMinutes, FormatTimeSpan(_parDrivetimeWithoutPause), "{0}");
						case 7: return TextResources.GetText(27, "Lenkpause von {0} Min. nach {1} Std. Lenkzeit nicht eingehalten, kontinuierliche Lenkzeit ist {2} Std.", _parDrivePause.TotalMinutes, FormatTimeSpan(_parDrivetimeWithoutPause), "{0}");
						case 5: return TextResources.GetText(1382, "T\u00e4gliche Ruhezeit verk\u00fcrzt. Ruhezeit ist {0} Std. {1}.Verk\u00fcrzung in dieser Woche", new object[2] { "{0}", "{1}" });
						case 6: return TextResources.GetText(1383, "T\u00e4gliche Ruhezeit unterschritten. Ruhezeit ist {0} Std.", new object[1] { "{0}" });
						case 8: return TextResources.GetText(9, "Arbeitspause von {0} Min. nach {1} Std. Arbeitszeit nicht eingehalten, Arbeitspause ist {2} Min. zu kurz", _parWorkBreakTime2.TotalMinutes, FormatTimeSpan(_parWorkUntilBreak), "{0}");
						case 9: return TextResources.GetText(1353, "T\u00e4gliche Ruhezeit nicht begonnen w\u00e4hrend {0} Std.", new object[1] { "{0}" });
						case 21: return TextResources.GetText(2300, "Geschwindigkeits\u00fcbertretung {0} Km/h f\u00fcr {1} sec", "{0}", "{1}");
						case 22: return TextResources.GetText(2298, "Fehler: {0}.", new object[1] { "{0}" });
						case 23: return TextResources.GetText(2299, "Ereignis: {0} f\u00fcr {1} sec", new object[2] { "{0}", "{1}" });
						case 50: return TextResources.GetText(10, "Nicht spezifizierter Fehler auf Tachoscheibe");
						case 51: return TextResources.GetText(11, "Fahrer-Name nicht auf Tachoscheibe eingetragen");
						case 52: return TextResources.GetText(12, "Fahrer Vorname nicht auf Tachoscheibe eingetragen");
						case 53: return TextResources.GetText(28, "Abfartsort nicht auf Tachoscheibe eingetragen");
						case 54: return TextResources.GetText(14, "Ankunftsort nicht auf Tachoscheibe eingetragen");
						case 55: return TextResources.GetText(15, "Abfahrtsdatum nicht auf Tachoscheibe eingetragen");
						case 56: return TextResources.GetText(16, "Ankunftsdatum nicht auf Tachoscheibe eingetragen");
						case 57: return TextResources.GetText(17, "Fahrzeugkennzeichen nicht auf Tachoscheibe eingetragen");
						case 58: return TextResources.GetText(18, "Ende Kilometertand nicht auf Tachoscheibe eingetragen");
						case 59: return TextResources.GetText(19, "Anfangs Kilometertand nicht auf Tachoscheibe eingetragen");
						case 60: return TextResources.GetText(20, "Gefahrene Kilometer nicht auf Tachoscheibe eingetragen");
						case 61: return TextResources.GetText(1384, "Tachoscheibe verschmutzt oder besch\u00e4digt");
						case 62: return TextResources.GetText(22, "Tachoscheibe nicht vorhanden");
						case 63: return TextResources.GetText(1385, "Tachograph f\u00fcr Pause und Arbeit nicht bedient");
						case 64: return TextResources.GetText(1386, "Tachoscheibe \u00fcber den zul\u00e4ssigen Zeitraum hinaus ben\u00fctzt");
						case 65: return TextResources.GetText(1387, "Handaufzeichnungen bei Betriebsst\u00f6rungen des Tachographen nicht vorhanden");
						default: return TextResources.GetText(1388, "\u00dcbertetung Nr, {0}", string.Format("{0}", number));
					}
				default: return TextResources.GetText(1389, "Gesetzesvorschrift nicht definiert: \u00dcbertetung Nr, {0}", string.Format("{0}", number));
			}
		}

		/// <summary>
		/// Returns the same text as ShortText.
		/// </summary>
		public string LongText(int number) {
			return ShortText(number);
		}

		/// <summary>
		/// Returns the legal reference for an infringement number under the current law. Numbers 50
		/// to 65, produced by checkMessages from analog disk events, share references, and unknown
		/// numbers give a numbered fallback.
		/// </summary>
		public string ArticleText(int number) {
			switch (_parRoulename) {
				case Parameters.EU_3820_85:
					switch (number) {
						case 0: return "";
						case 1: return "--";
						case 2: return TextResources.GetText(30, "Art. 6.1 VO (EWG) 3820/85");
						case 3: return TextResources.GetText(30, "Art. 6.1 VO (EWG) 3820/85");
						case 4: return TextResources.GetText(31, "Art. 7.1,2 VO (EWG) 3820/85");
						case 7: return TextResources.GetText(31, "Art. 7.1,2 VO (EWG) 3820/85");
						case 5: return TextResources.GetText(32, "Art. 8.1 VO (EWG) 3820/85");
						case 6: return TextResources.GetText(32, "Art. 8.1 VO (EWG) 3820/85");
						case 8: return TextResources.GetText(1390, "gem\u00e4ss Vetrag");
						case 9: return TextResources.GetText(32, "Art. 8.1 VO (EWG) 3820/85");
						case 10: return TextResources.GetText(1753, "Art. 8.1 VO (EWG) 3820/85");
						case 11: return TextResources.GetText(1609, "Art. 6.2 VO (EWG) 3820/85");
						case 12: return TextResources.GetText(1729, "Art. ---");
						case 13: return TextResources.GetText(1730, "Art. 8.6 VO (EG) 3820/85");
						case 14: return TextResources.GetText(1730, "Art. 8.6 VO (EG) 3820/85");
						case 15: return TextResources.GetText(1929, "Art. 8.5 VO (EG) 3820/85");
						case 21: return TextResources.GetText(2277, "Meldung vom Tachograph");
						case 22: return TextResources.GetText(2277, "Meldung vom Tachograph");
						case 23: return TextResources.GetText(2277, "Meldung vom Tachograph");
						case 50:
						case 51:
						case 52:
						case 53:
						case 54:
						case 55:
						case 56:
						case 57:
						case 58:
						case 59:
						case 60:
						case 61:
						case 62:
						case 63:
						case 64:
						case 65:
							return TextResources.GetText(1758, "L\u00e4nderspezifische Ausf\u00fchungsbestimmung auf Grund Art. 17 VO(EWG) 3820/85");
						default: return string.Format("-- {0} --", number);
					}
				case Parameters.EU_561_2006:
				case Parameters.EU_561_2006_Continuous_driving:
					switch (number) {
						case 0: return "";
						case 1: return "--";
						case 2: return TextResources.GetText(1598, "Art. 6.1 VO (EG) 561/2006");
						case 3: return TextResources.GetText(1598, "Art. 6.1 VO (EG) 561/2006");
						case 4: return TextResources.GetText(1599, "Art. 7.1,2 VO (EG) 561/2006");
						case 7: return TextResources.GetText(1600, "Art. 7.1,2 VO ((EG) 561/2006");
						case 5: return TextResources.GetText(1601, "Art. 8.1-4 VO (EG) 561/2006");
						case 6: return TextResources.GetText(1601, "Art. 8.1-4 VO (EG) 561/2006");
						case 8: return TextResources.GetText(1390, "gem\u00e4ss Vetrag");
						case 9: return TextResources.GetText(1601, "Art. 8.1-4 VO (EG) 561/2006");
						case 10: return TextResources.GetText(1619, "Art. 6.2 VO (EG) 561/2006");
						case 11: return TextResources.GetText(1611, "Art. 6.3 VO (EG) 561/2006");
						case 12: return TextResources.GetText(1620, "Art. 6.2 -2002/15/EG");
						case 13: return TextResources.GetText(1731, "Art. 8.1,6 VO (EG) 561/2006");
						case 14: return TextResources.GetText(1731, "Art. 8.1,6 VO (EG) 561/2006");
						case 15: return TextResources.GetText(1930, "Art. 8.1,5 VO (EG) 561/2006");
						case 21: return TextResources.GetText(2277, "Meldung vom Tachograph");
						case 22: return TextResources.GetText(2277, "Meldung vom Tachograph");
						case 23: return TextResources.GetText(2277, "Meldung vom Tachograph");
						case 50:
						case 51:
						case 52:
						case 53:
						case 54:
						case 55:
						case 56:
						case 57:
						case 58:
						case 59:
						case 60:
						case 61:
						case 62:
						case 63:
						case 64:
						case 65:
							return TextResources.GetText(1602, "L\u00e4nderspezifische Ausf\u00fchungsbestimmung");
						default: return string.Format("-- {0} --", number);
					}
				case Parameters.CH_ARV1_95:
					switch (number) {
						case 0: return "";
						case 1: return TextResources.GetText(36, "Art. 14 ARV 1");
						case 2: return TextResources.GetText(37, "Art. 5.1 ARV 1");
						case 3: return TextResources.GetText(37, "Art. 5.1 ARV 1");
						case 4: return TextResources.GetText(38, "Art. 8.1,2 ARV 1");
						case 7: return TextResources.GetText(38, "Art. 8.1,2 ARV 1");
						case 5: return TextResources.GetText(39, "Art. 9.1-3 ARV 1");
						case 6: return TextResources.GetText(39, "Art. 9.1-3 ARV 1");
						case 8: return TextResources.GetText(40, "Art. 8.4 ARV 1");
						case 9: return TextResources.GetText(39, "Art. 9.1-3 ARV 1");
						case 10: return TextResources.GetText(37, "Art. 5.1 ARV 1");
						case 11: return TextResources.GetText(1613, "Art. 5.4 ARV 1");
						case 12: return TextResources.GetText(1732, "Art. 7.1-2 ARV 1");
						case 13: return TextResources.GetText(1733, "Art. 5.2 ARV 1");
						case 14: return TextResources.GetText(1734, "Art. 11.2 ARV 1");
						case 15: return TextResources.GetText(1931, "Art. 9.4 ARV 1");
						case 21: return TextResources.GetText(2277, "Meldung vom Tachograph");
						case 22: return TextResources.GetText(2277, "Meldung vom Tachograph");
						case 23: return TextResources.GetText(2277, "Meldung vom Tachograph");
						case 50: return TextResources.GetText(41, "Art. 14.4 ARV 1");
						case 51: return TextResources.GetText(41, "Art. 14.4 ARV 1");
						case 52: return TextResources.GetText(41, "Art. 14.4 ARV 1");
						case 53: return TextResources.GetText(41, "Art. 14.4 ARV 1");
						case 54: return TextResources.GetText(41, "Art. 14.4 ARV 1");
						case 55: return TextResources.GetText(41, "Art. 14.4 ARV 1");
						case 56: return TextResources.GetText(41, "Art. 14.4 ARV 1");
						case 57: return TextResources.GetText(42, "Art. 14 .4ARV 1");
						case 58: return TextResources.GetText(41, "Art. 14.4 ARV 1");
						case 59: return TextResources.GetText(41, "Art. 14.4 ARV 1");
						case 60: return TextResources.GetText(41, "Art. 14.4 ARV 1");
						case 61: return TextResources.GetText(43, "Art. 14.7 ARV 1");
						case 62: return TextResources.GetText(43, "Art. 14.7 ARV 1");
						case 63: return TextResources.GetText(44, "Art. 14.1 ARV 1");
						case 64: return TextResources.GetText(45, "Art. 14.3 ARV 1");
						case 65: return TextResources.GetText(46, "Art. 14.5 ARV 1");
						default: return TextResources.GetText(1388, "\u00dcbertetung Nr, {0}", number);
					}
				case Parameters.CH_ARV2_98:
					switch (number) {
						case 0: return "";
						case 1: return TextResources.GetText(47, "Art. 15 ARV 2");
						case 2: return TextResources.GetText(48, "Art. 7.1 ARV 2");
						case 3: return "";
						case 4: return TextResources.GetText(49, "Art. 8.1 ARV 2");
						case 7: return TextResources.GetText(49, "Art. 8.1 ARV 2");
						case 5: return TextResources.GetText(50, "Art. 9.1,2 ARV 2");
						case 6: return TextResources.GetText(50, "Art. 9.1,2 ARV 2");
						case 8: return TextResources.GetText(51, "Art. 8.2 ARV 2");
						case 9: return TextResources.GetText(50, "Art. 9.1,2 ARV 2");
						case 21: return TextResources.GetText(2277, "Meldung vom Tachograph");
						case 22: return TextResources.GetText(2277, "Meldung vom Tachograph");
						case 23: return TextResources.GetText(2277, "Meldung vom Tachograph");
						case 50:
						case 51:
						case 52:
						case 53:
						case 54:
						case 55:
						case 56:
						case 57:
						case 58:
						case 59:
						case 60:
						case 61:
						case 62:
						case 63:
						case 64:
						case 65:
							return TextResources.GetText(52, "Art. 14-16 ARV 2");
						default: return TextResources.GetText(1388, "\u00dcbertetung Nr, {0}", string.Format("{0}", number));
					}
				default: return TextResources.GetText(1389, "Gesetzesvorschrift nicht definiert: \u00dcbertetung Nr, {0}", string.Format("{0}", number));
			}
		}

		/// <summary>
		/// Integrity checks 
		/// </summary>
		private void checkMessages() {
			// Turns message events into infringements: analog disk codes, speed events, technical
			// events and faults. Each event value is split on ';'.
			char[] delimiters = new char[] { ';' };
			foreach (Event eve in _events) {
				// analog shart disk
				if (eve.EventSubType == EventSubtypes.tachoPlausibility) {
					// The first two characters are a number added to 50, so codes 00 to 15 map to
					// numbers 50 to 65 in ShortText and ArticleText; "03" gives 53.
					int infri = 50 + Convert.ToInt32(eve.Value.Substring(0, 2));
					_infringements.Add(new Infringement(this, Infringement.InfringementType.AnalogDisk, infri, eve.DateTime.ToLocalTime(), eve.DateTime.ToLocalTime()));
				}
				if (eve.EventSubType == EventSubtypes.vehicleOverspeed) {
					// Geschw. übertretung
					Infringement infri = new Infringement(this, Infringement.InfringementType.SpeedInfringement, 21, eve.DateTime.ToLocalTime(), eve.DateTime.ToLocalTime());
					string[] value = eve.Value.Split(delimiters);
					// Fields 1 and 2 are start and end times in seconds since 1970. Their
					// difference becomes Over, and field 2 gives the end time.
					int da = Convert.ToInt32(value[2]) - Convert.ToInt32(value[1]);
					// The epoch DateTime has unspecified kind, which ToLocalTime treats as UTC.
					infri.End = (new DateTime(1970, 1, 1)).AddSeconds(Convert.ToDouble(value[2])).ToLocalTime();
					infri.addionalText = value[3];
					infri.Over = da;
					_infringements.Add(infri);
				}
				// Fields 0 and 1 together form the text.
				if (eve.EventSubType == EventSubtypes.EventTechnical) {
					Infringement infri = new Infringement(this, Infringement.InfringementType.Technical, 22, eve.DateTime.ToLocalTime(), eve.DateTime.ToLocalTime());
					string[] value = eve.Value.Split(delimiters);
					infri.addionalText = value[0] + ": " + value[1];
					_infringements.Add(infri);
				}
				// Field 2 is read as a number into Over.
				if (eve.EventSubType == EventSubtypes.FaultTechnical) {
					Infringement infri = new Infringement(this, Infringement.InfringementType.Technical, 23, eve.DateTime.ToLocalTime(), eve.DateTime.ToLocalTime());
					string[] value = eve.Value.Split(delimiters);
					infri.addionalText = value[0] + ": " + value[3];
					infri.Over = Convert.ToSingle(value[2]);
					_infringements.Add(infri);
				}
			}
		}

		#region VEHICLE Display
		/// <summary>
		/// Returns vehicle spans overlapping the day, clipped to it. A span ending exactly at
		/// midnight is included.
		/// </summary>
		public PeriodActivityCollection DisplayVehicles(DateTime day) {
			PeriodActivityCollection tmp = new PeriodActivityCollection();
			foreach (PeriodActivity period in _vehicles) {
				if (period.End >= day && period.Start < day.AddDays(1)) {
					PeriodActivity p = new PeriodActivity();
					p.Name = period.Name;
					p.KmAnfang = period.KmAnfang;
					p.KmEnde = period.KmEnde;
					p.Marked = period.Marked;
					p.End = period.End;
					p.EffEnd = period.End;
					p.Start = period.Start;
					p.EffStart = period.Start;
					p.EffKm = period.Km;
					// A span that started earlier gets zero km here, so its km show only on its
					// starting day.
					if (p.Start < day) {
						p.Start = day;
						p.EffKm = 0;
					}
					if (p.End > day.AddDays(1))
						p.End = day.AddDays(1);
					// Totals cover the whole unclipped span, filtered by this vehicle's source
					// name.
					p.Drive = Duration(TraficActivity.enumActivity.Drive, period.Start, period.End, period.Name);
					p.Work = Duration(TraficActivity.enumActivity.Work, period.Start, period.End, period.Name);
					p.Pause = Duration(TraficActivity.enumActivity.Paus, period.Start, period.End, period.Name);
					tmp.Add(p);
				}
			}
			return tmp;
		}

		/// <summary>
		/// Merges the spans starting in [start, end) per vehicle name. It keeps the earliest start
		/// and latest end with their km, and sums duration, km and totals.
		/// </summary>
		public PeriodActivityCollection DisplayVehiclesSummary(DateTime start, DateTime end) {
			PeriodActivityCollection tmp = new PeriodActivityCollection();
			foreach (PeriodActivity period in _vehicles) {
				if (period.Start >= start && period.Start < end) {
					bool found = false;
					foreach (PeriodActivity p2 in tmp) {
						if (p2.Name == period.Name) {
							found = true;
							if (period.Start < p2.Start) {
								p2.Start = period.Start;
								p2.EffStart = period.Start;
								p2.KmAnfang = period.KmAnfang;
							}
							if (period.End > p2.End) {
								p2.End = period.End;
								p2.EffEnd = period.End;
								p2.KmEnde = period.KmEnde;
							}
							p2.InsertedDuration += period.Duration;
							p2.EffKm += period.Km;
							p2.Drive += Duration(TraficActivity.enumActivity.Drive, period.Start, period.End, period.Name);
							p2.Work += Duration(TraficActivity.enumActivity.Work, period.Start, period.End, period.Name);
							p2.Pause += Duration(TraficActivity.enumActivity.Paus, period.Start, period.End, period.Name);
						}
					}
					if (!found) {
						PeriodActivity pa = new PeriodActivity(period.Start, period.End, period.Name, period.KmAnfang, period.KmEnde);
						pa.Drive = Duration(TraficActivity.enumActivity.Drive, period.Start, period.End, period.Name);
						pa.Work = Duration(TraficActivity.enumActivity.Work, period.Start, period.End, period.Name);
						pa.Pause = Duration(TraficActivity.enumActivity.Paus, period.Start, period.End, period.Name);
						tmp.Add(pa);
					}
				}
			}
			return tmp;
		}
		#endregion

		#region DRIVER Display

		/// <summary>
		/// Returns driver periods touching the day, clipped to it. Zero-km periods are skipped
		/// unless they have no start or no end, or use slot 1.
		/// </summary>
		public PeriodActivityCollection DisplayDrivers(DateTime day) {
			PeriodActivityCollection tmp = new PeriodActivityCollection();
			foreach (PeriodActivity period in _drivers) {
				if (period.EffKm == 0 && !period.NoStart && !period.NoEnd && period.Slot != 1)
					continue;
				// Only periods lying wholly before the day are skipped here.
				if (period.End < day && period.Start < day)
					continue;
				if (period.Start >= day.AddDays(1))
					continue;
				PeriodActivity p = new PeriodActivity();
				p.Name = period.Name;
				p.KmAnfang = period.KmAnfang;
				p.KmEnde = period.KmEnde;
				p.Marked = period.Marked;
				p.End = period.End;
				p.EffEnd = period.End;
				p.Start = period.Start;
				p.EffStart = period.Start;
				p.EffKm = period.Km;
				p.StartOverlap = period.StartOverlap;
				p.EndOverlap = period.EndOverlap;
				p.StartKmOverlap = period.StartKmOverlap;
				p.EndKmOverlap = period.EndKmOverlap;
				p.NoStart = period.NoStart;
				p.NoEnd = period.NoEnd;
				p.DiskTeam = period.DiskTeam;
				if (p.Start < day) {
					p.Start = day;
					p.EffKm = 0;
				}
				if (p.End > day.AddDays(1))
					p.End = day.AddDays(1);
				p.Drive = Duration(TraficActivity.enumActivity.Drive, period.Start, period.End);
				p.Work = Duration(TraficActivity.enumActivity.Work, period.Start, period.End);
				p.Pause = Duration(TraficActivity.enumActivity.Paus, period.Start, period.End);
				// No-card driving periods add NoCardDrive time to their driving.
				if (period.Slot == -1) {
					p.Drive = p.Drive + Duration(TraficActivity.enumActivity.NoCardDrive, period.Start, period.End);
				}
				tmp.Add(p);
			}
			return tmp;
		}

		/// <summary>
		/// Returns in-out spans clipped to the day.
		/// </summary>
		public PeriodActivityCollection DisplayDriversInOut(DateTime day) {
			PeriodActivityCollection tmp = new PeriodActivityCollection();
			foreach (PeriodActivity period in _driversInOut) {
				if (period.End < day && period.Start < day)
					continue;
				if (period.Start >= day.AddDays(1))
					continue;
				if (period.Start < day.AddDays(1)) {
					PeriodActivity p = new PeriodActivity();
					p.End = period.End;
					p.Start = period.Start;
					if (p.Start < day)
						p.Start = day;
					if (p.End > day.AddDays(1))
						p.End = day.AddDays(1);
					tmp.Add(p);
				}
			}
			return tmp;
		}

		/// <summary>
		/// Merges driver periods with km that overlap [start, end), per name. Span and km come from
		/// the extremes, flags are combined, and km are summed. Totals are recomputed over the
		/// clipped merged span.
		/// </summary>
		public PeriodActivityCollection DisplayDriversSummary(System.DateTime start, System.DateTime end) {
			PeriodActivityCollection tmp = new PeriodActivityCollection();
			foreach (PeriodActivity period in _drivers) {
				if (period.EffKm == 0 || period.End < start || period.Start >= end)
					continue;
				bool found = false;
				foreach (PeriodActivity p2 in tmp) {
					if (p2.Name == period.Name) {
						found = true;
						if (period.Start < p2.Start) {
							p2.Start = period.Start;
							p2.EffStart = period.Start;
							p2.KmAnfang = period.KmAnfang;
						}
						if (period.End > p2.End) {
							p2.End = period.End;
							p2.EffEnd = period.End;
							p2.KmEnde = period.KmEnde;
						}
						if (period.Start < start)
							p2.Start = start;
						if (period.End > end)
							p2.End = end;
						p2.StartOverlap = p2.StartOverlap || period.StartOverlap;
						p2.EndOverlap = p2.EndOverlap || period.EndOverlap;
						p2.StartKmOverlap = p2.StartKmOverlap || period.StartKmOverlap;
						p2.EndKmOverlap = p2.EndKmOverlap || period.EndKmOverlap;
						p2.NoStart = p2.NoStart || period.NoStart;
						p2.NoEnd = p2.NoEnd || period.NoEnd;
						p2.DiskTeam = p2.DiskTeam || period.DiskTeam;
						p2.EffKm += period.EffKm;
						p2.InsertedDuration += period.Duration;
						// Totals are recalculated over the merged span.
						p2.Drive = Duration(TraficActivity.enumActivity.Drive, p2.Start, p2.End);
						p2.Work = Duration(TraficActivity.enumActivity.Work, p2.Start, p2.End);
						p2.Pause = Duration(TraficActivity.enumActivity.Paus, p2.Start, p2.End);
					}
				}
				if (!found) {
					PeriodActivity pa = new PeriodActivity(period.Start, period.End, period.Name, 0);
					pa.KmAnfang = period.KmAnfang;
					pa.KmEnde = period.KmEnde;
					pa.EffKm = period.EffKm;
					if (period.Start < start)
						pa.Start = start;
					if (period.End > end)
						pa.End = end;
					pa.InsertedDuration = period.Duration;
					pa.Drive = Duration(TraficActivity.enumActivity.Drive, pa.Start, pa.End);
					pa.Work = Duration(TraficActivity.enumActivity.Work, pa.Start, pa.End);
					pa.Pause = Duration(TraficActivity.enumActivity.Paus, pa.Start, pa.End);
					tmp.Add(pa);
				}
			}
			return tmp;
		}
		#endregion

		#region Helfer
		/// <summary>
		/// Formats as total hours and minutes, e.g. 26:05, with a leading minus for negative values
		/// such as -1:30.
		/// </summary>
		public static string FormatTimeSpan(TimeSpan duration) {
			if (duration < TimeSpan.Zero) {
				duration = -duration;
				return string.Format("-{0:0}:{1:00}", (int)duration.TotalHours, duration.Minutes);
			}
			return string.Format("{0:0}:{1:00}", (int)duration.TotalHours, duration.Minutes);
		}

		/// <summary>
		/// One part is read as hours ("8" is 8:00). Two parts, split on ':' or space, are hours and
		/// minutes, and the minutes become negative after a leading minus ("-1:30" is -1:30). Three
		/// parts or parse errors give zero.
		/// </summary>
		public static TimeSpan ParseTimeSpan(string str) {
			char[] splitter = new char[2] { ':', ' ' };
			string[] v;
			TimeSpan t = new TimeSpan(0);
			v = str.Split(splitter, 3);
			try {
				if (v.Length == 1)
					t = new TimeSpan((long)(Convert.ToDouble(v[0]) * (60 * 60 * 1000) * 10000));
				else if (v.Length == 2) {
					if (v[0].Trim().StartsWith("-") && Convert.ToInt32(v[1]) > 0)
						v[1] = "-" + v[1];
					t = new TimeSpan(0, Convert.ToInt32(v[0]), Convert.ToInt32(v[1]), 0);
				}
			} catch { }
			return t;
		}

		/// <summary>
		/// Returns -1 when the field does not exist or is not an integer. Callers use -1 as an
		/// unknown km value.
		/// </summary>
		private int SplitValInt(string val, int index) {
			try {
				return int.Parse(SplitVal(val, index));
			} catch (Exception) { }
			return -1;
		}

		private string SplitVal(string val, int index) {
			return SplitVal(val)[index];
		}

		private string[] SplitVal(string val) {
			char[] delimiters = new char[1] { ';' };
			return val.Split(delimiters);
		}
		#endregion

	}
}
