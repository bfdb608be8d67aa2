/*
 * Turns one EventsCollection of tachograph events into a list of Infringement objects, plus the
 * activity, drive-period and usage-period views that the checks and the per-day query methods
 * read. ComputeInfris and ComputeVehicleRules both go through Init. Init_1 first fills
 * DriveActivities and signature data with EventFiller, then has a LawInterpretation build rest
 * times and Peris, turns Peris into Periods, and builds usage periods from card, vehicle-unit and
 * disc events. CheckInfringements then appends rest, drive-period, weekly, fortnight, work-time,
 * week-average, border-crossing, night-work and message infringements, sorts them and sets
 * severity and fines. Init finishes by setting the careless state and blind-out flags. The
 * Display*, Days*, GetInfringements and summary methods only read the state left by the last Init,
 * so they return empty or stale data until one of the two Compute methods has run.
 */
namespace TachoPlus.Infringements.DriverRules
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    using DradeVik.Tplus;
    using DradeVik.Tplus.Common.Infringement;
    using DradeVik.TPlus.Common.Infringements;
    using DradeVik.Tplus.Entities;
    using DradeVik.Tplus.Entities.Collections;
    using DradeVik.Tplus.Entities.Org;
    using DradeVik.Tplus.TachographBaseTypes.Enums;
    using DradeVik.Tplus.Utils;
    using DradeVik.Tplus.Utils.NewtonsoftJson;

    using TachoPlus.Licensing;
    using GaltaFen.DataContract;
    using GaltaFen.DataContract.Infringements;
    using GaltaFen.DataContract.TachoGroups;

    using static DradeVik.Tplus.ListExtensions;
    using Driver = DradeVik.Tplus.Entities.Org.Driver;

    #endregion using

    /// <summary>
    /// The driver infringement rules.
    /// </summary>
    public class DriverInfringementRules
    {
        #region Public Fields

        /// <summary>
        ///   The reference infos.
        /// </summary>
        public Dictionary<long, RefInfo> RefInfos = new Dictionary<long, RefInfo>();

        /// <summary>
        /// The siganture failure.
        /// </summary>
        public ValidationStates SiganturFailure;

        /// <summary>
        /// The is signature test key.
        /// </summary>
        public bool IsSignatureTestKey;

        /// <summary>
        /// The siganture check date.
        /// </summary>
        public DateTime SinatureCheckDate;

        /// <summary>
        /// The first sig fail.
        /// </summary>
        public DateTime firstSigFail;

        /// <summary>
        /// The last sig fail.
        /// </summary>
        public DateTime lastSigFail;

        /// <summary>
        /// The taxi vehicle.
        /// </summary>
        public bool TaxiVehicle;

        /// <summary>
        /// The tarif name.
        /// </summary>
        public string TarifName;

        /// <summary>
        /// The infringement report title.
        /// </summary>
        public string InfringementReportTitle;

        /// <summary>
        /// The currency.
        /// </summary>
        public string Currency;

        /// <summary>
        /// The missing rest time for rest infringements.
        /// </summary>
        public TimeSpan _missing_resttime_for_rest_infringsment = TimeSpan.Zero;

        /// <summary>
        /// Starts at 46 hours; CheckInfringements replaces it with 48 hours under LawSwitzerland
        /// and with 53 hours under LawSwitzerland2021, and leaves it unchanged for every other law.
        /// </summary>
        public TimeSpan _maxSaldoLaw = new TimeSpan(46, 0, 0);

        /// <summary>
        /// Holds 48 hours from construction; no method of this class assigns it afterwards.
        /// </summary>
        public TimeSpan _averageWeekWorkLaw = new TimeSpan(48, 0, 0);

        /// <summary>
        /// Starts at DateTime.MaxValue, so any real date compares as earlier until something
        /// assigns it.
        /// </summary>
        public DateTime _startCalculation = DateTime.MaxValue;

        /// <summary>
        /// Same MaxValue start value as _startCalculation, kept as a separate field.
        /// </summary>
        public DateTime _startCalc_Law = DateTime.MaxValue;

        /// <summary>
        /// This field and the saldo and holiday balance fields below all start at TimeSpan.Zero; no
        /// method of this class writes them.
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

        #endregion

        #region Fields

        /// <summary>
        /// The maximum week average in minutes.
        /// </summary>
        private const int MaxWeekAverageMinutes = 2880;

        /// <summary>
        /// The _law settings.
        /// </summary>
        protected LawSettings _lawSettings;

        /// <summary>
        /// The _week limit.
        /// </summary>
        private TimeSpan _weekLimit;

        /// <summary>
        /// The scheduler.
        /// </summary>
        public RemainingTimesValues scheduler;

        /// <summary>
        /// The _driver is selfdriver.
        /// </summary>
        public bool _driver_is_selfdriver;

        /// <summary>
        /// The driver selfdriver detected.
        /// </summary>
        public bool DriverSelfdriverDetected;

        /// <summary>
        /// The weekly rests.
        /// </summary>
        public RestTimeCollection WeeklyRests;

        /// <summary>
        /// The _night shift start time.
        /// </summary>
        public TimeSpan _nightShiftStartTime;

        /// <summary>
        /// The _night shift stop time.
        /// </summary>
        public TimeSpan _nightShiftStopTime;

        /// <summary>
        /// The _actuator.
        /// </summary>
        protected Actuator _actuator;

        /// <summary>
        /// The _driver id.
        /// </summary>
        private long? _driverId;

        /// <summary>
        /// The _for vu view.
        /// </summary>
        protected bool _forVuView;

        /// <summary>
        /// The last driver card collection.
        /// </summary>
        protected DateTime _lastDriverCardCollection = DateTime.MinValue;

        /// <summary>
        /// The _create test references.
        /// </summary>
        private readonly bool _createTestReferences;

        /// <summary>
        /// Lower bound shared by rest-time building, DrivePeriods.Check, CheckWeeks, CheckMessages
        /// and the night-work check. Init sets it seven days before the requested start, so a
        /// requested start on day 10 gives day 3. It stays at MinValue when the requested start
        /// lies within eight days of DateTime.MinValue, because AddDays(-7) would otherwise fall
        /// below the smallest DateTime.
        /// </summary>
        private DateTime infringementsStart = DateTime.MinValue;
        /// <summary>
        /// Upper bound set by Init to the requested end. While it is still MaxValue, CheckWeeks and
        /// CalculateNightWorkTime treat the range as open-ended and skip their end-of-range tests.
        /// </summary>
        private DateTime infringementsEnd = DateTime.MaxValue;

        /// <summary>
        /// Init_1 sets wrStart and wrEnd to the unwidened validation range. CheckInfringements only
        /// runs CheckWeekAverages when wrStart is later than the Unix epoch.
        /// </summary>
        public DateTime wrStart = DateTime.MinValue;

        public DateTime wrEnd = DateTime.MinValue;

        /// <summary>
        /// Passed as a list to DrivePeriods.Check and read by DaysFourAndAHalfPeriods; no method of
        /// this class adds to it directly.
        /// </summary>
        private List<TraficActivity> _usedFourAndAHalfPeriods = new List<TraficActivity>();

        /// <summary>
        /// Cache for DisplaySummary. The cached collection is returned unchanged when start, end
        /// and the drivers/vehicles flag all match the previous call. ClearSummary empties it
        /// whenever usage periods are rebuilt, so the summary never mixes periods from two builds.
        /// </summary>
        private PeriodActivityCollection _summary = new PeriodActivityCollection();
        /// <summary>
        /// Start day of the cached summary; MinValue after ClearSummary.
        /// </summary>
        private DateTime _summaryStart = DateTime.MinValue;
        private DateTime _summaryEnd = DateTime.MinValue;
        /// <summary>
        /// Records whether the cached summary was grouped by driver (true) or by vehicle (false).
        /// </summary>
        private bool _summaryOfDrivers = true;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the events.
        /// </summary>
        public EventsCollection Events { get; private set; }

        /// <summary>
        ///   Gets the list of activities.
        /// </summary>
        public List<TraficActivity> DriveActivities { get; private set; }

        /// <summary>
        ///   Gets the list of infringements calculated by the Rules.
        /// </summary>
        public List<Infringement> Infringements { get; set; }

        /// <summary>
        ///   Gets the law settings.
        /// </summary>
        public LawSettings LawSettings
        {
            get
            {
                // Holds the settings object handed to CommonInit. CheckInfringements may change
                // its WorkTimeWeekly for the Swiss laws.
                return this._lawSettings;
            }
        }

        /// <summary>
        ///   Gets a value indicating whether display u tc.
        /// </summary>
        public bool DisplayUTC { get; private set; }

        /// <summary>
        ///   Gets the time zone info.
        /// </summary>
        public TimeZoneInfo TimeZoneInfo { get; private set; }

        /// <summary>
        /// Gets the driver id.
        /// </summary>
        public long DriverId
        {
            get
            {
                
                // An actuator found in the events wins. _driverId is only set when none was found,
                // so -1 appears only before Init has run.
                return this._actuator?.IxActuator ?? this._driverId ?? -1;
            }
        }

        /// <summary>
        /// Gets the law interpreter.
        /// </summary>
        public LawInterpretation LawInterpreter { get; private set; }

        /// <summary>
        ///   Gets the Calc.
        /// </summary>
        public InfringementDefinition Calc { get; private set; }

        /// <summary>
        ///   Gets the vehicle activity infos.
        /// </summary>
        public List<DayActivityBase> VehicleActivityInfos { get; private set; } = new List<DayActivityBase>();

        /// <summary>
        ///   Gets the out of scope activities.
        /// </summary>
        public List<TraficActivity> OutOfScopeActivities { get; private set; } = new List<TraficActivity>();

        /// <summary>
        ///   Gets the drive periods.
        /// </summary>
        public List<TraficActivity> Periods { get; } = new List<TraficActivity>();

        /// <summary>
        ///   Gets the time overlaps.
        /// </summary>
        public List<TraficActivity> TimeOverlaps { get; private set; } = new List<TraficActivity>();

        /// <summary>
        ///   Gets the team driven activities.
        /// </summary>
        public List<TraficActivity> TeamDriven { get; private set; } = new List<TraficActivity>();

        /// <summary>
        ///   Gets the joined usage periods.
        /// </summary>
        public PeriodActivityCollection UsagePeriodsJoined { get; private set; } = new PeriodActivityCollection();

        /// <summary>
        ///   Gets the usage periods.
        /// </summary>
        public PeriodActivityCollection UsagePeriods { get; private set; } = new PeriodActivityCollection();

        /// <summary>
        /// LastVuCollection, FirstVuData and FirstDriverCardData are copied from the EventFiller in
        /// FillEvents and keep MinValue until then.
        /// </summary>
        public DateTime LastVuCollection { get; private set; } = DateTime.MinValue;

        public DateTime FirstVuData { get; private set; } = DateTime.MinValue;
        public DateTime FirstDriverCardData { get; private set; } = DateTime.MinValue;
        /// <summary>
        /// Peris comes from LawInterpretation.BuildDrivePeriods in InitLawInterpreter. Init_1 turns
        /// each entry into a TraficActivity in Periods.
        /// </summary>
        public List<EventElement> Peris { get; private set; } = new List<EventElement>();
        /// <summary>
        /// Replaced in InitLawInterpreter by the interpreter's DriversRestTimes, then handed to
        /// DrivePeriods.Check.
        /// </summary>
        public RestTimeCollection Rests { get; private set; } = new RestTimeCollection();

        #endregion

        #region Methods

        /// <summary>
        /// The compute infris.
        /// </summary>
        /// <param name="events">
        /// The events.
        /// </param>
        /// <param name="checkInfringementsStart">
        /// The check infringements start.
        /// </param>
        /// <param name="checkInfringementsEnd">
        /// The inf end.
        /// </param>
        /// <param name="forVuMode">
        /// The for vu mode.
        /// </param>
        /// <param name="ixDriver">
        /// The ix driver.
        /// </param>
        /// <param name="selfDriver">
        /// The self_driver.
        /// </param>
        /// <param name="lawSettings"></param>
        /// <param name="averages"></param>
        /// <param name="displayUtc"></param>
        /// <param name="timeZoneInfo"></param>
        public void ComputeInfris(
            EventsCollection events,
            DateTime checkInfringementsStart,
            DateTime checkInfringementsEnd,
            bool forVuMode,
            long ixDriver,
            bool selfDriver,
            LawSettings lawSettings,
            IEnumerable<IWeekAverageForInfringement> averages,
            bool displayUtc,
            TimeZoneInfo timeZoneInfo)
        {
            // Full driver run: checkInfringements is true and rests and periods are computed, so
            // every rule check, the careless marking and the blind-out step run.
            this.Init(events, forVuMode, ixDriver, selfDriver, checkInfringementsStart, checkInfringementsEnd, lawSettings, displayUtc, timeZoneInfo, true, averages);
        }

        /// <summary>
        /// The get summary list.
        /// </summary>
        /// <param name="computeStart">
        /// The compute start.
        /// </param>
        /// <param name="computeEnd">
        /// The compute end.
        /// </param>
        /// <returns>
        /// The <see cref="PeriodActivityCollection"/>.
        /// </returns>
        public PeriodActivityCollection getSummaryList(DateTime computeStart, DateTime computeEnd)
        {
            // Always returns the driver-grouped summary with noDatabase false, so each new driver
            // entry is resolved through RetrieveDriverByActuatorsIdentificationsFromDss.
            return this.DisplayDriversSummary(computeStart, computeEnd);
        }

        /// <summary>
        /// The compute vehicle rules.
        /// </summary>
        /// <param name="events">
        /// The events.
        /// </param>
        /// <param name="computeStart">
        /// The compute start.
        /// </param>
        /// <param name="computeEnd">
        /// The compute end.
        /// </param>
        /// <param name="lawSettings">
        /// The law settings.
        /// </param>
        /// <param name="displayUtc">
        /// The compute and display UTC time.
        /// </param>
        /// <param name="timeZoneInfo">
        /// The time Zone Info.
        /// </param>
        /// <param name="ignoreDriverCardEvents">
        /// Ignore driver card events.
        /// </param>
        public void ComputeVehicleRules(
            EventsCollection events,
            DateTime computeStart,
            DateTime computeEnd,
            LawSettings lawSettings,
            bool displayUtc,
            TimeZoneInfo timeZoneInfo,
            bool ignoreDriverCardEvents)
        {
            // Vehicle-unit mode: forVuView is true, no driver index (-1), not a self driver, and
            // checkInfringements is false. Init therefore stops after Init_1, with activities,
            // periods and usage periods built but no rule checks run.
            this.Init(events, true, -1, false, computeStart, computeEnd, lawSettings, displayUtc, timeZoneInfo, false, null);
            // The only infringements in vehicle mode come from the event messages (VU faults, disc
            // faults, overspeeding, manual entries) inside the requested range. CheckMessages
            // extends the end by one day.
            this.CheckMessages(computeStart, computeEnd);

            // Orders the message infringements with Infringement's own comparison, as the driver
            // path does at the end of CheckInfringements.
            this.Infringements.Sort();
            // The flag is inverted: VehicleActivities.ComputeActivities receives true when driver
            // card events are to be kept.
            this.VehicleActivityInfos = VehicleActivities.ComputeActivities(events, !ignoreDriverCardEvents);
        }

        /// <summary>
        /// The init.
        /// </summary>
        /// <param name="events">
        /// The events.
        /// </param>
        /// <param name="forVuView">
        /// The for vu view.
        /// </param>
        /// <param name="ixDriver">
        /// The ix driver.
        /// </param>
        /// <param name="selfDriver">
        /// The self driver.
        /// </param>
        /// <param name="validationStart">
        /// The validation start.
        /// </param>
        /// <param name="validationEnd">
        /// The validation end.
        /// </param>
        /// <param name="lawSettings">
        /// The law settings.
        /// </param>
        /// <param name="displayUtc"></param>
        /// <param name="timeZoneInfo"></param>
        protected void Init(
            EventsCollection events,
            bool forVuView,
            long ixDriver,
            bool selfDriver,
            DateTime validationStart,
            DateTime validationEnd,
            LawSettings lawSettings,
            bool displayUtc,
            TimeZoneInfo timeZoneInfo,
            bool checkInfringements,
            IEnumerable<IWeekAverageForInfringement> averages,
            bool dontCalcRestsAndPeriods = false)
        {
            // Every later step reads this.Events, so it has to be stored before Init_1 runs.
            this.Events = events;

            // Read by FillEvents, InitLawInterpreter and AssignUsagePeriods to switch between
            // vehicle-unit and driver-card handling.
            this._forVuView = forVuView;

            // Guards against underflow. For example, a start of day 10 gives an infringementsStart
            // of day 3. A start of MinValue keeps the field at MinValue, and the checks then use
            // the whole history.
            if (validationStart > DateTime.MinValue.AddDays(8))
            {
                this.infringementsStart = validationStart.AddDays(-7);
            }

            // The end is not widened here; the checks that need the whole last day add one day
            // themselves.
            this.infringementsEnd = validationEnd;

            // Builds activities, rests, periods and usage periods; CheckInfringements depends on
            // all of them.
            this.Init_1(ixDriver, selfDriver, validationStart, validationEnd, lawSettings,  displayUtc, timeZoneInfo);

            // ComputeVehicleRules passes false, so the vehicle path gets the built data but no
            // careless or blind-out processing.
            if (!checkInfringements)
            {
                return;
            }

            // Appends all rule-based infringements, then sorts them, removes duplicates and
            // assigns severity and fines.
            this.CheckInfringements(validationStart, validationEnd, dontCalcRestsAndPeriods, averages);

            // Runs after the checks so it sees the complete, deduplicated list.
            this.DefineCarelessState();
            // Blind-out flags are set last, on the final list, so items that are marked trivial
            // still keep their amounts and severity.
            this.Blindout_trivial_infringements();
            // Only under the police-control licence flag does FinesCalculation.PrepareTEBlocs
            // process the final infringement list.
            if (LicenceFlags.IsPoliceControl)
            {
                FinesCalculation.PrepareTEBlocs(this.Infringements);
            }
        }

        /// <summary>
        /// The init_1.
        /// </summary>
        /// <param name="ixDriver">
        /// The ix driver.
        /// </param>
        /// <param name="selfDriver">
        /// The self driver.
        /// </param>
        /// <param name="validationStart">
        /// The validation start.
        /// </param>
        /// <param name="validationEnd">
        /// The validation end.
        /// </param>
        /// <param name="lawSettings">
        /// The law settings.
        /// </param>
        /// <param name="displayUtc"></param>
        /// <param name="timeZoneInfo"></param>
        private void Init_1(long ixDriver, bool selfDriver, DateTime validationStart, DateTime validationEnd, LawSettings lawSettings, bool displayUtc, TimeZoneInfo timeZoneInfo)
        {
            // determine _actuator
            if (this.Events?.Count > 0)
            {
                // A negative ixDriver means no driver was requested, so the first event's actuator
                // is used. If that event has no actuator, the else branch searches for an actuator
                // whose IxActuator equals the negative value.
                if (ixDriver < 0 && this.Events[0].Actuator != null)
                {
                    this._actuator = this.Events[0].Actuator;
                }
                else
                {
                    // Takes the actuator of the first event that belongs to the requested driver;
                    // it stays null if no event matches.
                    this._actuator = this.Events.FirstOrDefault(x => x.Actuator != null && x.Actuator.IxActuator == ixDriver)?.Actuator;
                }
            }

            // Without a matching actuator, the raw index is kept so DriverId still returns the
            // requested driver.
            if (this._actuator == null)
            {
                this._driverId = ixDriver;
            }

            // Unlike infringementsStart, these keep the unwidened range requested by the caller.
            this.wrStart = validationStart;
            this.wrEnd = validationEnd;

            // A self-driver flag passed in by the caller is final. DetectionOfSelfDriverFlag can
            // only switch a false value to true, and records this in DriverSelfdriverDetected.
            this._driver_is_selfdriver = selfDriver;
            this.DriverSelfdriverDetected = false;

            // Must come first: FillEvents and InitLawInterpreter use DisplayUTC, TimeZoneInfo and
            // _lawSettings, which CommonInit sets.
            this.CommonInit(lawSettings, displayUtc, timeZoneInfo);

            // Produces DriveActivities, which the law interpreter, the duration helpers and every
            // week check read.
            this.FillEvents(validationStart, validationEnd);

            // Replaces the event-less interpreter from CommonInit with one built on the events,
            // and produces Rests, WeeklyRests and Peris.
            this.InitLawInterpreter();

            // Check DrivePeriods "Ende" has to be set here for the other periods
            this.Periods.Clear();
            // Chains the drive periods: each period's NextUtc becomes the next Peri's start. A
            // Peri whose Start is MinValue is not added to Periods but still becomes lastPeri, so
            // the following start is written into that unadded object.
            TraficActivity lastPeri = null;
            foreach (var ev in this.Peris)
            {
                if (lastPeri != null)
                {
                    lastPeri.NextUtc = ev.Start;
                }
                          
                // Each Peri becomes a TraficActivity of activity None, spanning from Start to End
                // in the configured display mode.
                lastPeri = new TraficActivity(TraficActivity.enumActivity.None, ev.Start, ev.End, this.DisplayUTC, this.TimeZoneInfo);
                if (ev.NeighbourWeeklyRest != null)
                {
                    lastPeri.NeighbourWeeklyRest = ev.NeighbourWeeklyRest;
                }

                // Marks whether the rest after this period contains a ferry or train crossing, as
                // reported by the Peri.
                lastPeri.FerryTrainInFollowingRest = ev.HasFerryTrain;
                if (ev.Start > DateTime.MinValue)
                {
                    this.Periods.Add(lastPeri);
                }
            }
            if (lastPeri != null)
            {
                // The last period has no successor, so its NextUtc is set three days after its
                // end. Near DateTime.MaxValue it is set to MaxValue instead, because AddDays(3)
                // would overflow.
                lastPeri.NextUtc = lastPeri.EndUtc < DateTime.MaxValue.AddDays(-3) ? lastPeri.EndUtc.AddDays(3) : DateTime.MaxValue;
            }

            // Builds usage periods after FillEvents, because their durations are taken from
            // DriveActivities.
            this.AssignUsagePeriods();

            // Must come after AssignUsagePeriods, because the self-driver detection reads
            // UsagePeriods.
            this.DetectionOfSelfDriverFlag(ixDriver, lawSettings, validationStart, validationEnd);
        }

        /// <summary>
        /// The common init.
        /// </summary>
        /// <param name="lawSettings">
        /// The law settings.
        /// </param>
        /// <param name="displayUTC">
        /// The display u tc.
        /// </param>
        /// <param name="timeZoneInfo"></param>
        protected void CommonInit(LawSettings lawSettings, bool displayUTC, TimeZoneInfo timeZoneInfo)
        {
            this._lawSettings = lawSettings;

            // A new RemainingTimesValues for each run; CheckWeeks later writes the remaining
            // weekly, fortnight and long-week values into it.
            this.scheduler = new RemainingTimesValues();

            // Copied so that CalculateNightWorkTime can move the stop time one day ahead for
            // overnight shifts without changing the settings object.
            this._nightShiftStartTime = this._lawSettings.NightShiftStartTime;
            this._nightShiftStopTime = this._lawSettings.NightShiftStopTime;

            // The fine table is chosen from the reference settings and tariff country. Every
            // infringement added later gets its amount through this Calc.
            this.Calc = new InfringementDefinition(this._lawSettings.referenceSettings, this._lawSettings.TarifCountry);
            // Fresh lists on every run, so a reused instance does not carry results over from an
            // earlier Init.
            this.Infringements = new List<Infringement>();
            this.DriveActivities = new List<TraficActivity>();

            this.DisplayUTC = displayUTC;
            this.TimeZoneInfo = timeZoneInfo;
            // A provisional interpreter without events or the self-driver flag. InitLawInterpreter
            // replaces it with one built on the events.
            this.LawInterpreter = new LawInterpretation(this._lawSettings, false, this.DisplayUTC, this.TimeZoneInfo);
        }

        /// <summary>
        /// The check infringements.
        /// </summary>
        /// <param name="checkInfringementsStart">
        /// The check Infringements Start.
        /// </param>
        /// <param name="checkInfringementsEnd">
        /// The check Infringements End.
        /// </param>
        /// <param name="dontCalcRestsAndPeriods">
        /// A value indicating whether calculate or calq dont calc rests and periods.
        /// </param>
        /// <param name="averages"></param>
        private void CheckInfringements(DateTime checkInfringementsStart, DateTime checkInfringementsEnd, bool dontCalcRestsAndPeriods, IEnumerable<IWeekAverageForInfringement> averages)
        {
            // Report metadata copied from the settings for callers that print the results.
            this.TarifName = this.LawSettings.TariffName;
            this.InfringementReportTitle = this.LawSettings.InfringementReportTitle;
            this.Currency = this.LawSettings.Currency;

            // 53 hours is the default weekly limit. CheckWeeks uses it only under LawSwitzerland,
            // LawSwitzerland2021 and LawAustria to decide between I11 and I12 for work-time
            // infringements.
            this._weekLimit = TimeSpan.FromHours(53);
            // The Swiss laws also overwrite WorkTimeWeekly on the settings object itself, so
            // CheckWeeks and Blindout_trivial_infringements compare against 52 or 57 hours,
            // whatever value was configured.
            if (this._lawSettings.Law == Laws.LawSwitzerland)
            {
                this._weekLimit = TimeSpan.FromHours(54);
                this._maxSaldoLaw = TimeSpan.FromHours(48);
                this._lawSettings.WorkTimeWeekly = TimeSpan.FromHours(52);
            }
            else if (this._lawSettings.Law == Laws.LawSwitzerland2021)
            {
                this._weekLimit = TimeSpan.FromHours(59);
                this._maxSaldoLaw = TimeSpan.FromHours(53);
                this._lawSettings.WorkTimeWeekly = TimeSpan.FromHours(57);
            }

            // Empties the list created in CommonInit, so the checks below start from nothing.
            this.Infringements.Clear();

            // When rests and periods are skipped, the interpreter built in InitLawInterpreter is
            // replaced by one without events, and only border crossing, night work and messages
            // still run.
            if (dontCalcRestsAndPeriods)
            {
                this.LawInterpreter = new LawInterpretation(this._lawSettings, false, this.DisplayUTC, this.TimeZoneInfo);
            }
            else
            {
                // Daily and weekly rest infringements come from the interpreter for every law
                // except USAmeneded.
                if (this._lawSettings.Law != Laws.USAmeneded)
                {
                    // When the option is on, the interpreter searches for a missing ferry end
                    // within the check range before the daily rests are evaluated.
                    if (this._lawSettings.OptionMissingResetFerrySymbol)
                    {
                        // 20227852 new Law interpretation for missing "ferry inside"
                        this.LawInterpreter.SearchMissingFerryEnd(this.Events, this.Infringements, checkInfringementsStart, checkInfringementsEnd, this.Periods);
                    }

                    // Daily rests come before weekly rests. Both pass the requested range to the
                    // interpreter, not the widened one.
                    this.AddDailyRestInfringements(checkInfringementsStart, checkInfringementsEnd);
                    this.AddWeeklyRestInfringements(checkInfringementsStart, checkInfringementsEnd);
                }

                Dictionary<DateTime, TimeSpan> weekAllowedAdditionalTime;
                // Evaluates the drive periods against Rests and WeeklyRests and appends to
                // Infringements. It also returns, per week start, extra drive time that CheckWeeks
                // adds to the weekly limit.
                DrivePeriods.Check(
                    this.Events,
                    this.DriveActivities,
                    this.Periods,
                    this.Rests,
                    this.WeeklyRests,
                    this._usedFourAndAHalfPeriods,
                    this.Infringements,
                    this.Calc,
                    this.LawSettings,
                    this.scheduler,
                    infringementsStart,
                    infringementsEnd,
                    _missing_resttime_for_rest_infringsment,
                    this._driver_is_selfdriver,
                    this.DisplayUTC,
                    this.TimeZoneInfo,
                    out weekAllowedAdditionalTime);

                // Must run after DrivePeriods.Check, because it links holiday drive-period
                // infringements to the I9 rest entries produced there.
                this.MarkMobilityLawRelatedInfris(this.Infringements);
                // Weekly, fortnight, work-time and week-duration checks, all using the extra drive
                // time returned above.
                this.CheckWeeks(weekAllowedAdditionalTime);

                // Week averages need a real start date and an EU week-average law; averages
                // supplied by the caller are otherwise ignored.
                if (this.wrStart > new DateTime(1970, 1, 1))
                {
                    if (this._lawSettings.IsEUWeekAverageLaw())
                    {
                        CheckWeekAverages(averages);
                    }
                }
            }

            // Border crossings are checked from the configured start time, whether or not rests
            // and periods were calculated.
            if (this._lawSettings.BorderCrossingCheck)
            {
                this.CheckBorderCrossing(this._lawSettings.MobilitypackBorderCrossingStart, this.Infringements);
            }
            // Sets NightTime on every period and adds I36 infringements; it runs even when rests
            // and periods were skipped.
            this.CalculateNightWorkTime();

            // Messages are read over the widened range (seven days before the requested start, up
            // to one day after the end).
            if (this._lawSettings.Law != Laws.USAmeneded)
            {
                this.CheckMessages(this.infringementsStart, this.infringementsEnd);
            }

            // Sort
            this.Infringements.Sort();

            // Zusätzliche Überschreitung des ferien Reset
            Infringement lastInfri = null;
            // Removes duplicates after the sort, which runs just before this loop. Among the three
            // holiday-without-reset numbers, an entry with the same Start and End as the previous
            // such entry is removed. For example, two DriveTimeHolidayWithoutResetNational items
            // both spanning 08:00–20:00 leave one. The i-- keeps the loop from skipping the
            // element that moves into the freed slot.
            for (int i = 0; i < this.Infringements.Count; i++)
            {
                var inf = this.Infringements[i];
                if (inf.Number == InfringementNumber.DriveTimeHolidayWithoutResetNational || inf.Number == InfringementNumber.DriveTimeHolidayWithoutResetEuropean || inf.Number == InfringementNumber.DriveTimeWithoutResetHoliday)
                {
                    if (lastInfri != null && lastInfri.Start == inf.Start && lastInfri.End == inf.End)
                    {
                        this.Infringements.Remove(inf);
                        i--;
                    }

                    lastInfri = inf;
                }
            }

            // Sets the severity class of each remaining infringement separately.
            for (int i = 0; i < this.Infringements.Count; i++)
            {
                var inf = this.Infringements[i];
                InfringementDefinition.SetSverityClass(inf);
            }

            // Runs last, after severity, over the whole list within the requested range, so fines
            // that depend on other infringements in the same 24 hours see the final set.
            InfringementDefinition.Set_coordinated_fines_and_severity_24hours(this.Infringements.Cast<InfringementBaseWithFines>().ToList(), this.LawSettings, checkInfringementsStart, checkInfringementsEnd);
        }

        /// <summary>
        /// The mark mobility law related infris.
        /// </summary>
        /// <param name="infringements">
        /// The infringements.
        /// </param>
        private void MarkMobilityLawRelatedInfris(List<Infringement> infringements)
        {
            // Collects the holiday drive-period infringements (EU or national). Without any,
            // nothing is marked.
            var driveAndDailyRestExceeding = infringements.Where(x => x.Number == InfringementNumber.HolidayDrivePeriodExceededEU || x.Number == InfringementNumber.HolidayDrivePeriodExceededNational).ToList();
            if (driveAndDailyRestExceeding.Count <= 0)
            {
                return;
            }

            var allPeriodStart = driveAndDailyRestExceeding.Select(x => x.PeriStart).ToList();
            // An I9 rest-too-short infringement is flagged when its PeriStart equals the PeriStart
            // of any such holiday infringement. For example, both starting at a period beginning
            // 06:00 links them.
            foreach (var infri in infringements.Where(x => x.Number == InfringementNumber.I9_Rest_too_short && allPeriodStart.Contains(x.PeriStart)).ToList())
            {
                infri.IsRelatedWithAnotherArticle12Infringement = true;
            }
        }

        /// <summary>
        /// The add weekly rest infringements.
        /// </summary>
        /// <param name="checkInfringementsStart">
        /// The check Infringements Start.
        /// </param>
        /// <param name="checkInfringementsEnd">
        /// The check Infringements End.
        /// </param>
        private void AddWeeklyRestInfringements(DateTime checkInfringementsStart, DateTime checkInfringementsEnd)
        {
            // Works on a separate list so that only this method's results go through the time
            // conversion below.
            IList<Infringement> infringements = new List<Infringement>();
            if (this.Periods.Count > 0)
            {
                // The range goes to the interpreter through ToUtctime, with the end moved one day
                // forward so the last requested day counts. The last argument is the End of the
                // final drive period, or MaxValue when that lookup gives null.
                this.LawInterpreter.AddWeeklyRestInfringements(infringements, checkInfringementsStart.ToUtctime(this.DisplayUTC, this.TimeZoneInfo), checkInfringementsEnd.AddDays(1).ToUtctime(this.DisplayUTC, this.TimeZoneInfo), Periods.Get(Periods.Count - 1)?.End ?? DateTime.MaxValue);

                foreach (var infri in infringements)
                {
                    // The interpreter's times are passed back through ToDisplaytime before the
                    // amount is set, so stored infringements keep the same time basis as the rest
                    // of the list.
                    infri.Start = infri.Start.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                    infri.End = infri.End.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                    infri.PeriStart = infri.PeriStart.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                    infri.PeriEnd = infri.PeriEnd.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                    infri.setInuryValue(this.LawSettings);
                    this.Calc.SetInfringementAmount(infri);
                    this.Infringements.Add(infri);
                }
            }
        }

        /// <summary>
        /// The add daily rest infringements.
        /// </summary>
        /// <param name="checkInfringementsStart">
        /// The check Infringements Start.
        /// </param>
        /// <param name="checkInfringementsEnd">
        /// The check Infringements End.
        /// </param>
        private void AddDailyRestInfringements(DateTime checkInfringementsStart, DateTime checkInfringementsEnd)
        {
            // Same pattern as the weekly rests, but it runs even when Periods is empty.
            IList<Infringement> infringements = new List<Infringement>();
            this.LawInterpreter.Add_DailyRestInfringements(infringements, checkInfringementsStart.ToUtctime(this.DisplayUTC, this.TimeZoneInfo), checkInfringementsEnd.AddDays(1).ToUtctime(this.DisplayUTC, this.TimeZoneInfo));
            foreach (var infri in infringements)
            {
                infri.Start = infri.Start.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                infri.End = infri.End.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                // Daily rest results also carry an exact point and a driving-period start, and
                // both go through the same conversion.
                infri.ExactPoint = infri.ExactPoint.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                infri.PeriStart = infri.PeriStart.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                infri.PeriEnd = infri.PeriEnd.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                infri.DrivingPeriStart = infri.DrivingPeriStart.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                // Each previous rest of the week also has its day bounds, ferry time and both
                // interruption spans converted, so detail views show consistent times.
                foreach (var rest in infri.prevRestsInWeek)
                {
                    rest.Start = rest.Start.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                    rest.End = rest.End.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                    rest.dayStart = rest.dayStart.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                    rest.dayEnd = rest.dayEnd.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                    rest.FerryTranAt = rest.FerryTranAt.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                    rest.Interuption1Start = rest.Interuption1Start.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                    rest.Interuption1End = rest.Interuption1End.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                    rest.Interuption2Start = rest.Interuption2Start.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                    rest.Interuption2End = rest.Interuption2End.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                }

                // The injury value has to be set before SetInfringementAmount, which may rely on
                // it; every infringement builder in this class uses this order.
                infri.setInuryValue(this.LawSettings);
                this.Calc.SetInfringementAmount(infri);
                this.Infringements.Add(infri);
            }
        }

        /// <summary>
        /// Walks the events in order and reports an I43 infringement for a GNSS border crossing
        /// whose new country differs from the last place event's country and that the driver did
        /// not follow with a place entry. It returns the same list it was given.
        /// </summary>
        private List<Infringement> CheckBorderCrossing(DateTime startCheck, List<Infringement> infriList)
        {
            //
            // border crossing is checked from the time forward, not from the last const border crossing definition
            //
            var lastVehicle = (Event)null;
            // Crossing times already reported, so two crossings at the same timestamp produce one
            // infringement.
            var foundBorderCrossingTimes = new HashSet<DateTime>();
            // Country of the last reported crossing. It suppresses repeats into the same country
            // until a place event or card withdrawal resets it.
            string lastBorderCrossingCountry = null;
            for(int eventListIndex = 0;eventListIndex < this.Events.Count;eventListIndex ++)
            {
                var ev = this.Events[eventListIndex];
                // Earlier events only set up state for older processing; border checks start at
                // the configured time.
                if (ev.DateTime < startCheck)
                {
                    continue; // oldest events are for init only
                }

                // Place begin/end and empty GNSS place events become the reference for the country
                // left. Each one resets the duplicate guard, because a new place entry is a fresh
                // baseline.
                if (ev.IsPlaceBegin || ev.IsPlaceEnd || ev.EventSubType == EventSubtypes.GnssPlacesEmpty)
                {
                    lastVehicle = ev;
                    lastBorderCrossingCountry = null;
                    continue;
                }

                // Card withdrawals and out-of-range insertions or withdrawals reset the duplicate
                // guard, so after a new session the same country can be reported again.
                if (ev.IsCardWithdraw || ev.EventSubType == EventSubtypes.CardWithdrawal_OutOfRange || ev.EventSubType == EventSubtypes.CardInsertionStart_OutOfRange)
                {
                    lastBorderCrossingCountry = null;
                    continue;
                }

                if (ev.EventSubType != EventSubtypes.BorderCrossing)
                {
                    continue;
                }

                string lastCountry = null;
                // Country entered, from the crossing's GNSS place.
                string actualCountry = ev.GnssPlaces.MapsCountriesId;
                // Falls back to the crossing time; it is replaced by the reference event's time
                // when the countries differ.
                var lastCountryEventDateTime = ev.DateTime;
                if (lastVehicle != null)
                {
                    // An empty-GNSS-place reference takes its country from its own border-crossing
                    // record; other place events take it from their event value.
                    if (lastVehicle.EventSubType == EventSubtypes.GnssPlacesEmpty)
                    {
                        lastCountry = lastVehicle.BorderCrossing?.CountryEntered.ToString();
                    }
                    else
                    {
                        lastCountry = Event.GetCountryIsoCodeFromEventValue(lastVehicle.Value, lastVehicle.EventType);
                    }

                    // A crossing is only reported when both countries are known and differ,
                    // ignoring case. For example, a reference in one country and a crossing into
                    // another passes; equal codes or an empty code skip the event.
                    if (!(string.IsNullOrEmpty(actualCountry) || string.IsNullOrEmpty(lastCountry) || lastCountry.Equals(actualCountry, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        lastCountryEventDateTime = lastVehicle.DateTime;
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    // Without any earlier place event there is no country to compare, so the
                    // crossing is skipped.
                    continue;
                }

                if (foundBorderCrossingTimes.Contains(ev.DateTime)) 
                {
                    continue;
                }

                //
                // check if driver has a country entry for this time frame
                //
                if (BorderCrossingCheckIfDriverHasCountryEntry(eventListIndex, ev)) // check if driver has a borderline country entry
                {
                    // A place entry by the driver soon after the crossing satisfies the
                    // requirement, so no infringement is created.
                    continue;
                }

                // do not add duplicates
                if (lastBorderCrossingCountry != null && lastBorderCrossingCountry.Equals(actualCountry))
                {
                    // Skips a second crossing into the country reported last, for example when the
                    // GNSS signal flips across the border several times.
                    continue;
                }

                // add infringment
                var infri = this.GetInfringementBorderCrossing(lastCountry, actualCountry, lastCountryEventDateTime, ev.DateTime);
                // The time and entered country are recorded, so later duplicates at the same time
                // or into the same country are skipped.
                infriList.Add(infri);
                foundBorderCrossingTimes.Add(ev.DateTime);
                lastBorderCrossingCountry = actualCountry;
            }

            return infriList;
        }

        /// <summary>
        /// Looks ahead from the crossing for a place event. It gives up when the tolerance window
        /// after the crossing has passed, or when driving resumes after a break of at least
        /// BorderCrossingBreakMinimumTime. Events must be in time order.
        /// </summary>
        private bool BorderCrossingCheckIfDriverHasCountryEntry(int currentEventListIndex, Event ev)
        {
            var found = false;
            var checkdrive = false;
            Event lastWork = null;
            for (int actualeventListIndex = currentEventListIndex + 1; actualeventListIndex < this.Events.Count; actualeventListIndex++)
            {
                var actualEvent = this.Events[actualeventListIndex];
                // For example, with a 60-minute tolerance, a place entry 40 minutes after the
                // crossing counts and one 70 minutes after does not.
                if (actualEvent.DateTime - ev.DateTime > this.LawSettings.BorderCrossingToleranceTimeAfterAccumultedDrivingEvent)
                {
                    break;
                }

                // Any place event inside the window is accepted, whichever country it names.
                if (actualEvent.IsPlace)
                {
                    found = true;
                    break;
                }
                // Pause, work and standby events start a possible break; the latest one is kept as
                // its start.
                if (actualEvent.IsPause || actualEvent.IsWork || actualEvent.IsStandby)
                {
                    lastWork = actualEvent;
                    checkdrive = true;
                    continue;
                }
                if (checkdrive && actualEvent.IsDrive)
                {
                    // Driving that starts at least BorderCrossingBreakMinimumTime after the last
                    // non-driving event ends the search unsuccessfully: the stop would have been
                    // the moment to enter the place.
                    if (null != lastWork && actualEvent.DateTime - lastWork.DateTime >= this.LawSettings.BorderCrossingBreakMinimumTime)
                    {
                        break;
                    }

                    // A shorter break is forgotten, so following drive events are not tested again
                    // until another pause, work or standby event appears.
                    lastWork = null;
                }
            }

            return found;
        }

        /// <summary>
        /// The get infringement Border Crossing.
        /// </summary>
        /// <param name="lastCountry">
        /// The last Country.
        /// </param>
        /// <param name="actualCountry">
        /// The actual Country.
        /// </param>
        /// <param name="lastCountryEventDateTime">
        /// The last event date time.
        /// </param>
        /// <param name="currentEventDateTime">
        /// The current event date time.
        /// </param>
        /// <returns>
        /// The <see cref="Infringement"/>.
        /// </returns>
        private Infringement GetInfringementBorderCrossing(string lastCountry, string actualCountry, DateTime lastCountryEventDateTime, DateTime currentEventDateTime)
        {
            // Start and End both equal the crossing time, passed through ToDisplaytime.
            var borderCrossingInfri = new Infringement(InfringementType.General, InfringementNumber.I43_Missing_Border_Crossing_Place_Entry, currentEventDateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo), currentEventDateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo));
            // Stored as "left;entered" country codes, separated by a semicolon.
            borderCrossingInfri.AdditionalText = lastCountry + ";" + actualCountry;
            // The period runs from the reference place event to the crossing, showing how long the
            // driver went without an entry.
            borderCrossingInfri.PeriStart = lastCountryEventDateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
            borderCrossingInfri.PeriEnd = currentEventDateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
            borderCrossingInfri.setInuryValue(this.LawSettings);
            this.Calc.SetInfringementAmount(borderCrossingInfri);
            return borderCrossingInfri;
        }

        /// <summary>
        /// The init law interpreter.
        /// </summary>
        private void InitLawInterpreter()
        {
            // Falls back to NationNumeric.UNK when no actuator was found; the actuator's country
            // of establishment is passed to the law interpreter.
            var nationCountry = this._actuator?.CurrentIdentification.CountryOfEstablishment ?? NationNumeric.UNK;
            this.LawInterpreter = new LawInterpretation(
                this._lawSettings,
                this._driver_is_selfdriver,
                this.Events,
                this.DisplayUTC,
                nationCountry,
                this.TimeZoneInfo);

            // Rest times are computed over the widened range, so rests in the seven days before
            // the requested start are available to the daily and weekly rules.
            this.LawInterpreter.CalcDriverRestTimes(infringementsStart, infringementsEnd,  LicenceFlags.IsPoliceControlIxvoVia, this._forVuView);
            this.Rests = this.LawInterpreter.DriversRestTimes;
            this.WeeklyRests = this.LawInterpreter.WeeklyRests;
            // Drive periods depend on the rest times just computed, so BuildDrivePeriods must
            // follow CalcDriverRestTimes.
            this.Peris = this.LawInterpreter.BuildDrivePeriods();
        }

        /// <summary>
        /// The define careless state.
        /// </summary>
        protected void DefineCarelessState()
        {
            // Only the EC tariff country changes the careless state; other tariffs keep whatever
            // the checks set.
            if (this._lawSettings.TarifCountry == InfringementCountry.EC)
            {
                foreach (Infringement inf in this.Infringements)
                {
                    // The three holiday-without-reset numbers, the later-compensated short daily
                    // rest and the I12 work-time number are always marked not careless under EC.
                    if (inf.Number == InfringementNumber.DriveTimeHolidayWithoutResetNational ||
                        inf.Number == InfringementNumber.DriveTimeHolidayWithoutResetEuropean ||
                        inf.Number == InfringementNumber.DriveTimeWithoutResetHoliday ||
                        inf.Number == InfringementNumber.DailyRestTimeTooShortLaterCompensated ||
                        inf.Number == InfringementNumber.I12_Exceeded_day_or_week_work_time)
                    {
                        inf.Careless = false;
                    }
                }
            }
        }

        /// <summary>
        /// The blindout_trivial_infringements.
        /// </summary>
        protected void Blindout_trivial_infringements()
        {
            // Four report switches from the settings. Technical, speed and manipulation hide whole
            // infringement types; the trivial switch hides small excesses measured against
            // trivialMinutes.
            var technicalOff = this._lawSettings.infReport_technicalOff;

            var speedOff = this._lawSettings.infReport_speedOff;

            var manipulationOff = this._lawSettings.infReport_manipulationOff;

            var trivialOff = this._lawSettings.infReport_trivialOff;

            var trivialMinutes = this._lawSettings.infReport_trivialMinutes;
            var remainingMinutes = trivialMinutes;
            // A second threshold capped at 9 minutes, used only for the I4 break shortfall and the
            // national holiday-without-reset check. For example, trivialMinutes 15 gives 9, and
            // trivialMinutes 5 stays 5.
            if (remainingMinutes > 9)
            {
                remainingMinutes = 9;
            }

            // With all four switches off nothing is hidden, and the list is not walked.
            if (!(technicalOff || speedOff || manipulationOff || trivialOff))
            {
                return;
            }

            foreach (Infringement inf in this.Infringements)
            {
                if (technicalOff && inf.Type == InfringementType.Technical)
                {
                    // Both blind-out flags are set together, so an item hidden here starts with
                    // BlindOutOverride equal to BlindOutBase.
                    inf.BlindOutBase = inf.BlindOutOverride = true;
                }

                if (speedOff && inf.Type == InfringementType.SpeedInfringement)
                {
                    inf.BlindOutBase = inf.BlindOutOverride = true;
                }

                if (manipulationOff && inf.Type == InfringementType.ManipulationIndications)
                {
                    inf.BlindOutBase = inf.BlindOutOverride = true;
                }

                // Type-based hiding works on its own; the per-number tests below run only when the
                // trivial switch is on.
                if (!trivialOff)
                {
                    continue;
                }

                TimeSpan diff;

                if (inf.Number == InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests)
                {
                    // Excess over the period drive maximum. For example, maximum 10:00, overtime
                    // 10:07 and trivialMinutes 10 give 7 minutes, which is hidden. A negative
                    // difference is hidden too.
                    diff = inf.Overtime - this._lawSettings.PeriodeDriveTimeMax;
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests)
                {
                    // Same test as I2, but measured against the ordinary period drive time,
                    // because this number counts extensions used too often.
                    diff = inf.Overtime - this._lawSettings.PeriodeDriveTimeOrdinary;
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.HolidayDrivePeriodExceededEU)
                {
                    // The holiday variants allow one hour less than the period maximum. For
                    // example, maximum 10:00 and overtime 9:08 give 0:08, which with 10 trivial
                    // minutes is hidden.
                    diff = inf.Overtime - this._lawSettings.PeriodeDriveTimeMax + TimeSpan.FromHours(1);
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.HolidayDrivePeriodExceededNational)
                {
                    diff = inf.Overtime - this._lawSettings.PeriodeDriveTimeMax + TimeSpan.FromHours(1);
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.I4_Driving_break_after_driving_not_observed)
                {
                    // Measures the shortfall of the break. For example, 45 minutes required and 38
                    // taken give 7 minutes, which is hidden when remainingMinutes is 9.
                    diff = this._lawSettings.DrivePause - inf.Overtime;
                    if (diff.TotalMinutes <= remainingMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.I7_Too_much_drive_without_pause)
                {
                    // Excess of continuous driving over DrivetimeWithoutPause.
                    diff = inf.Overtime - this._lawSettings.DrivetimeWithoutPause;
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.I6_Daily_rest_insufficient || inf.Number == InfringementNumber.I9_Rest_too_short)
                {
                    TimeSpan dayBreakTime;
                    // From the fourth occurrence on, the shortfall is measured against the
                    // ordinary rest; before that, against the short rest. For example, short 9:00
                    // and overtime 8:52 give 8 minutes.
                    if (inf.CountOcurrences >= 4)
                    {
                        dayBreakTime = this._lawSettings.RecreationOrdinary - inf.Overtime;
                    }
                    else
                    {
                        dayBreakTime = this._lawSettings.RecreationShort - inf.Overtime;
                    }

                    if (dayBreakTime.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.ImminentEndOfCardValidity)
                {
                    // For this number and several below, InjuryValue itself is the measured
                    // amount, so it is compared directly with trivialMinutes.
                    diff = inf.InjuryValue;
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.DriveTimeWithoutResetHoliday)
                {
                    diff = inf.InjuryValue;
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.DriveTimeHolidayWithoutResetEuropean)
                {
                    diff = inf.InjuryValue;
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.DriveTimeHolidayWithoutResetNational)
                {
                    // Difference between the two overtime values, compared with the capped
                    // remainingMinutes instead of trivialMinutes.
                    diff = inf.Overtime2 - inf.Overtime;
                    if (diff.TotalMinutes <= remainingMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.I10_Exceeded_weekly_drive_time)
                {
                    // Excess over the weekly drive limit. For example, limit 56:00 and overtime
                    // 56:05 give 5 minutes.
                    diff = inf.Overtime - this._lawSettings.DriveTimeWeekly;
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.I11_Exceeded_double_week_drive_time)
                {
                    // Excess over the two-week drive limit.
                    diff = inf.Overtime - this._lawSettings.DriveTime2Weeks;
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.I12_Exceeded_day_or_week_work_time)
                {
                    // WorkTimeWeekly may already have been set to 52 or 57 hours by
                    // CheckInfringements for the Swiss laws; the comparison here removes a further
                    // four hours for those laws.
                    TimeSpan workTimeWeekMinusOrdinaryRest = this._lawSettings.WorkTimeWeekly;
                    if (this._lawSettings.Law == Laws.LawSwitzerland || this._lawSettings.Law == Laws.LawSwitzerland2021)
                    {
                        workTimeWeekMinusOrdinaryRest = this._lawSettings.WorkTimeWeekly - TimeSpan.FromHours(4); // minus 4 hours ordinary rest time
                    }

                    // For example, under LawSwitzerland 52 - 4 = 48 hours, so a weekly work time
                    // of 48:06 gives 6 minutes.
                    diff = inf.Overtime - workTimeWeekMinusOrdinaryRest;
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.DriveTimePeriodContinouslyExceeded)
                {
                    // Overtime2 minus Overtime, the same measure CheckWeeks uses for this number
                    // when it sets Overtime2 to 35 hours.
                    diff = inf.Overtime2;
                    diff = diff.Subtract(inf.Overtime);
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.DailyRestTimeHalved)
                {
                    // A negative shortfall is replaced by nine hours, so such items stay visible
                    // unless trivialMinutes is 540 or more.
                    var overtime = this._lawSettings.RecreationShort - inf.Overtime;
                    if (overtime < TimeSpan.Zero)
                    {
                        overtime = TimeSpan.FromHours(9);
                    }

                    if (overtime.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.DailyRestTimeTooShortLaterCompensated)
                {
                    // For the later-compensated short rest, the difference runs the other way:
                    // Overtime minus Overtime2.
                    diff = inf.Overtime - inf.Overtime2;
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.RestTimeSplitMissingPrevDay)
                {
                    diff = inf.InjuryValue;
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }

                if (inf.Number == InfringementNumber.RestTimeSplitMissingLastDay)
                {
                    diff = inf.InjuryValue;
                    if (diff.TotalMinutes <= trivialMinutes)
                    {
                        inf.BlindOutBase = inf.BlindOutOverride = true;
                    }
                }
            }
        }

        /// <summary>
        /// The fill events.
        /// </summary>
        /// <param name="validationStart">
        /// The validation start.
        /// </param>
        /// <param name="validationEnd">
        /// The validation end.
        /// </param>
        private void FillEvents(DateTime validationStart, DateTime validationEnd)
        {
            // A new filler for each run, using the display mode and time zone already set by
            // CommonInit.
            EventFiller filler = new EventFiller(this.DisplayUTC, this.TimeZoneInfo);
            
            // All events in the validation range, vehicle and driver-card ones alike;
            // RecalculateOutOfScope can later narrow the out-of-scope list by event type.
            filler.FillEvents(this.Events, this._lawSettings, this._forVuView, validationStart, validationEnd, EventFillerMode.AllEvents);

            // Drive is the activity list every duration, night-work and week check reads; it
            // replaces the empty list from CommonInit.
            this.DriveActivities = filler.Drive;
            this.OutOfScopeActivities = filler.OutOfScope;
            // Signature results are passed through to public fields for callers; no check in this
            // class reads them.
            this.firstSigFail = filler.FirstSigFail;
            this.lastSigFail = filler.LastSigFail;
            this.RefInfos = filler.RefInfos;
            this.SiganturFailure = filler.SiganturFailure;
            this.IsSignatureTestKey = filler.IsSignatureTestKey;
            this.SinatureCheckDate = filler.SinatureCheckDate;
            this.TaxiVehicle = filler.TaxiVehicle;
            this.FirstDriverCardData = filler.FirstDriverCardData;
            this.FirstVuData = filler.FirstVuData;
            this.LastVuCollection = filler.LastVuCollection;
            // Overlaps and team-driven activities are stored for the DaysTimeOverlapMarks and
            // DaysTeamDrive views.
            this.TimeOverlaps = filler.TimeOverlaps;
            this.TeamDriven = filler.TeamDriven;
        }

        private void CreateFillerTestReferences(EventFiller filler, EventsCollection events, LawSettings lawSettings)
        {
            // Writes the filler's inputs and outputs as JSON files into a UnitTestRefs folder
            // under the user's personal folder, creating the folder if needed.
            var basePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "UnitTestRefs");
            Directory.CreateDirectory(basePath);
            events.ToJson(Path.Combine(basePath, "FillerEvents"));
            lawSettings.ToJson(Path.Combine(basePath, "FillerLawSettings"));
            filler.Drive.ToJson(Path.Combine(basePath, "FillerDrive"));
            filler.RefInfos.ToJson(Path.Combine(basePath, "FillerRefInfos"));
            filler.TimeOverlaps.ToJson(Path.Combine(basePath, "FillerTimeOverlaps"));
            filler.TeamDriven.ToJson(Path.Combine(basePath, "FillerTeamDriven"));
            
        }

        /// <summary>
        /// The duration.
        /// </summary>
        /// <param name="act">
        /// The act.
        /// </param>
        /// <param name="from">
        /// The from.
        /// </param>
        /// <param name="to">
        /// The to.
        /// </param>
        /// <param name="eventsourceName">
        /// The eventsource name.
        /// </param>
        /// <param name="timeZoneInfo">
        /// The time zone information.
        /// </param>
        /// <returns>
        /// The <see cref="TimeSpan"/>.
        /// </returns>
        public TimeSpan Duration(TraficActivity.enumActivity act, DateTime from, DateTime to, string eventsourceName = null, TimeZoneInfo timeZoneInfo = null)
        {
            // Uses the caller's time zone when one is given, otherwise the instance's; the display
            // mode always comes from the last Init.
            return DurationCalculation.Duration(this.DriveActivities, act, from, to, eventsourceName, this.DisplayUTC, timeZoneInfo ?? this.TimeZoneInfo);
        }

        public Dictionary<TraficActivity.enumActivity, TimeSpan> Duration(TraficActivity.enumActivity[] activities, DateTime from, DateTime to, long? eventSourceId = null)
        {
            // Sums several activity kinds in one call, optionally limited to one event source, and
            // returns one duration per requested kind.
            return DurationCalculation.Duration(this.DriveActivities, activities, from, to, this.DisplayUTC, eventSourceId, this.TimeZoneInfo);
        }

        /// <summary>
        /// The duration utc.
        /// </summary>
        /// <param name="act">
        /// The act.
        /// </param>
        /// <param name="from">
        /// The from.
        /// </param>
        /// <param name="to">
        /// The to.
        /// </param>
        /// <returns>
        /// The <see cref="TimeSpan"/>.
        /// </returns>
        public TimeSpan DurationUtc(TraficActivity.enumActivity act, DateTime from, DateTime to)
        {
            // Works on UTC bounds without display conversion; used by CalcActivityTimes with
            // activity.StartUtc and EndUtc.
            return DurationCalculation.DurationUtc(this.DriveActivities, act, from, to);
        }

        /// <summary>
        /// The calculate night work time.
        /// </summary>
        public void CalculateNightWorkTime()
        {
            // NightTime is the drive plus work found in three night windows: the night starting on
            // the period's start date, the night after, and the night before.
            foreach (var peri in this.Periods)
            {
                peri.NightTime = new TimeSpan(0);
                // An overnight shift such as 22:00–05:00 has its stop moved to 1 day 05:00, so
                // tpday + stop lands on the next morning. After this first adjustment the
                // condition is false, so later periods are not shifted again.
                if (this._nightShiftStartTime > this._nightShiftStopTime)
                {
                    this._nightShiftStopTime += TimeSpan.FromDays(1);
                }

                // Windows are anchored on the calendar date of the period's start, in display
                // time.
                DateTime tpday = peri.Start.Date;

                DateTime from1 = tpday + this._nightShiftStartTime;
                DateTime to1 = tpday + this._nightShiftStopTime;

                // The window is only counted when the period ends after the window opens; the
                // duration helper then takes all drive and work inside the whole window.
                if (peri.End > from1)
                {
                    if (peri.Start > from1 && peri.End <= to1 || peri.Start < to1 || peri.Start < from1 && peri.End > to1)
                    {
                        peri.NightTime = DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Drive, from1, to1, this.DisplayUTC, this.TimeZoneInfo) + DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Work, from1, to1, this.DisplayUTC, this.TimeZoneInfo);
                    }
                }

                // Second window: the night after the start date, for periods that run past the
                // next evening.
                from1 = from1.AddDays(1);
                to1 = to1.AddDays(1);
                if (peri.End > from1)
                {
                    if (peri.Start > from1 && peri.End <= to1 || peri.Start < to1 || peri.Start < from1 && peri.End > to1)
                    {
                        peri.NightTime += DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Drive, from1, to1, this.DisplayUTC, this.TimeZoneInfo) + DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Work, from1, to1, this.DisplayUTC, this.TimeZoneInfo);
                    }
                }

                // Moves two days back from the second window, giving the night that began the day
                // before, which covers a period starting in the early morning.
                from1 = from1.AddDays(-2);
                to1 = to1.AddDays(-2);
                if (peri.End > from1)
                {
                    if (peri.Start > from1 && peri.End <= to1 || peri.Start < to1 || peri.Start < from1 && peri.End > to1)
                    {
                        peri.NightTime += DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Drive, from1, to1, this.DisplayUTC, this.TimeZoneInfo) + DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Work, from1, to1, this.DisplayUTC, this.TimeZoneInfo);
                    }
                }

                // NightTime is still set for periods after the range; only the infringement check
                // is skipped for periods starting after the day following infringementsEnd.
                if (this.infringementsEnd != DateTime.MaxValue)
                {
                    if (peri.Start >= this.infringementsEnd.Date.AddDays(1))
                    {
                        continue;
                    }
                }

                // Periods starting at or before the widened start are not checked, and no check
                // runs at all unless CheckNightwork2002_15 is on.
                if (peri.Start <= this.infringementsStart || !this.LawSettings.CheckNightwork2002_15)
                {
                    continue;
                }

                this.CheckNightWorkInfraction(peri);
            }
        }

        /// <summary>
        /// The check night work infraction.
        /// </summary>
        /// <param name="peri">
        /// The peri.
        /// </param>
        public void CheckNightWorkInfraction(TraficActivity peri)
        {
            // Nothing is reported unless the night time computed by CalculateNightWorkTime exceeds
            // the minimum.
            if (peri.NightTime > this.LawSettings.NightworkEU_minHours)
            {
                Infringement infri;
                // Non-continuous mode: once the night minimum is exceeded, the period's total
                // drive and work must stay within NightworkEU_maxHours.
                if (!_lawSettings.Nightwork_continous)
                {
                    TimeSpan allTime = DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Drive, peri.Start, peri.End, this.DisplayUTC, this.TimeZoneInfo) + DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Work, peri.Start, peri.End, this.DisplayUTC, this.TimeZoneInfo);
                    if (allTime <= this.LawSettings.NightworkEU_maxHours)
                    {
                        // For example, maximum 10:00 and 9:30 of drive and work in the period give
                        // no infringement.
                        return; // max. in den 24 h
                    }

                    // max. in den 24 h überschritten
                    infri = new Infringement(InfringementType.WorkLaw, InfringementNumber.I36_Night_worktime_exceeded, peri.Start, peri.End, allTime, 0);
                    // Overtime holds the period's total drive and work, and Overtime2 the night
                    // time behind the infringement.
                    infri.Overtime2 = peri.NightTime;
                    infri.setInuryValue(this.LawSettings);
                    this.Calc.SetInfringementAmount(infri);
                    this.Infringements.Add(infri);
                    return;
                }

                // continous mode
                if (this._nightShiftStartTime > this._nightShiftStopTime)
                {
                    this._nightShiftStopTime += TimeSpan.FromDays(1);
                }

                // first haftTimeSpan
                DateTime from1 = peri.Start.Date + this._nightShiftStartTime;
                // The first night window is clipped to the period. For example, a period
                // 20:00–06:00 with a 22:00–05:00 window gives 22:00–05:00; a period starting 23:00
                // gives 23:00–05:00.
                DateTime to1 = peri.Start.Date + this._nightShiftStopTime;
                if (from1 < peri.Start)
                {
                    from1 = peri.Start;
                }

                if (to1 > peri.End)
                {
                    to1 = peri.End;
                }

                TimeSpan nightwork;
                nightwork = new TimeSpan(0);
                // Continuous mode measures the longest uninterrupted work inside the clipped
                // window, not the sum.
                if (to1 > from1 && from1 < peri.End && to1 > peri.Start)
                {
                    nightwork = DurationCalculation.BiggestContinousWork(this.DriveActivities, from1, to1, this.DisplayUTC, this.TimeZoneInfo);
                }

                // second haftTimeSpan
                from1 = peri.Start.Date + this._nightShiftStartTime + TimeSpan.FromDays(1);
                // Second window, one day later and clipped the same way. The larger of the two
                // continuous stretches decides.
                to1 = peri.Start.Date + this._nightShiftStopTime + TimeSpan.FromDays(1);
                if (from1 < peri.Start)
                {
                    from1 = peri.Start;
                }

                if (to1 > peri.End)
                {
                    to1 = peri.End;
                }

                var nightwork2 = new TimeSpan(0);
                if (to1 > from1)
                {
                    if (from1 < peri.End && to1 > peri.Start)
                    {
                        nightwork2 = DurationCalculation.BiggestContinousWork(this.DriveActivities, from1, to1, this.DisplayUTC, this.TimeZoneInfo);
                    }

                    if (nightwork2 > nightwork)
                    {
                        nightwork = nightwork2;
                    }
                }

                // For example, a minimum of 4:00 and a longest continuous stretch of 3:45 give no
                // infringement.
                if (nightwork <= this.LawSettings.NightworkEU_minHours)
                {
                    return; // no infri
                }

                // is max. worktime increased?
                var totalTime = DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Drive, peri.Start, peri.End, this.DisplayUTC, this.TimeZoneInfo) + DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Work, peri.Start, peri.End, this.DisplayUTC, this.TimeZoneInfo);
                // Even a long night stretch is only reported when the period's total drive and
                // work also exceeds the maximum.
                if (totalTime <= this.LawSettings.NightworkEU_maxHours)
                {
                    return; // max. time ok
                }

                // infri
                infri = new Infringement(InfringementType.WorkLaw, InfringementNumber.I36_Night_worktime_exceeded, peri.Start, peri.End, totalTime, 0);
                // As in non-continuous mode, Overtime is the total and Overtime2 the period's
                // night time.
                infri.Overtime2 = peri.NightTime;
                infri.setInuryValue(this.LawSettings);
                this.Calc.SetInfringementAmount(infri);
                this.Infringements.Add(infri);
            }
        }

        /// <summary>
        /// The recalculate out of scope.
        /// </summary>
        /// <param name="includeDriverEventsTypes">
        /// The include driver events types.
        /// </param>
        /// <param name="includeVehicleEventTypes">
        /// The include vehicle event types.
        /// </param>
        public void RecalculateOutOfScope(bool includeDriverEventsTypes, bool includeVehicleEventTypes)
        {
            var filler = new EventFiller(this.DisplayUTC, this.TimeZoneInfo);
            EventFillerMode mode;
            // Both true gives all events, only driver events gives driver cards, and any other
            // combination (including both false) gives vehicle events.
            if (includeDriverEventsTypes && includeVehicleEventTypes)
            {
                mode = EventFillerMode.AllEvents;
            }
            else if (includeDriverEventsTypes)
            {
                mode = EventFillerMode.OnlyDriverCardEvents;
            }
            else
            {
                mode = EventFillerMode.OnlyVehicleEvents;
            }

            // Null bounds let the filler use the whole event history. Only OutOfScopeActivities is
            // replaced; DriveActivities from Init is kept.
            filler.FillEvents(this.Events, this._lawSettings, this._forVuView, null, null, mode);
            this.OutOfScopeActivities = filler.OutOfScope;
        }

        /// <summary>
        /// The assign usage periods.
        /// </summary>
        /// <param name="includeDriverCardEvents">
        /// The include driver card events.
        /// </param>
        /// <param name="includeVehicleEvents">
        /// The include vehicle events.
        /// </param>
        public void AssignUsagePeriods(bool includeDriverCardEvents = true, bool includeVehicleEvents = true)
        {
            var origFilter = this.Events.Filter;

            // The filter is cleared and the events sorted, so the usage-period builders walk every
            // event in time order. The Filter reference held before is assigned back afterwards.
            this.Events.Filter.Clear();
            this.Events.Sort();

            // Invalidates the DisplaySummary cache, which belonged to the previous usage periods.
            this.ClearSummary();
            this.UsagePeriods = AssignUsagePeriods(this.Events, this.DriveActivities, this.TimeZoneInfo, this._forVuView, includeDriverCardEvents, includeVehicleEvents);

            this.Events.Filter = origFilter;
            // Joined periods are derived from the freshly built list, so they must be rebuilt
            // whenever UsagePeriods changes.
            this.UsagePeriodsJoined = AssignUsagePeriodsJoined(this.UsagePeriods);
        }

        /// <summary>
        /// The assign usage periods.
        /// </summary>
        /// <param name="events">
        /// The events.
        /// </param>
        /// <param name="driveActivities">
        /// The drive activities.
        /// </param>
        /// <param name="timeZoneInfo">
        /// The time Zone Info.
        /// </param>
        /// <param name="forVehicleView">
        /// The for Vehicle View.
        /// </param>
        /// <param name="includeDriverCardEvents">
        /// The include driver card events.
        /// </param>
        /// <param name="includeVehicleEvents">
        /// The include vehicle events.
        /// </param>
        /// <returns>
        /// The <see cref="PeriodActivityCollection"/>.
        /// </returns>
        private static PeriodActivityCollection AssignUsagePeriods(
            EventsCollection events,
            List<TraficActivity> driveActivities,
            TimeZoneInfo timeZoneInfo,
            bool forVehicleView,
            bool includeDriverCardEvents = true,
            bool includeVehicleEvents = true)
        {
            (var relevantEvents, var analogEvents) = GetRelevantAnalogAndDigitalEvents(events, includeDriverCardEvents, includeVehicleEvents);
            // GetRelevantAnalogAndDigitalEvents returns the digital list first, so relevantEvents
            // holds vehicle and card events and analogEvents holds disc events.
            var usagePeriods = new PeriodActivityCollection();

            // Disc periods are built in every view; card or vehicle-unit periods are added next,
            // depending on forVehicleView.
            AssignUsagePeriodsDisk(analogEvents, usagePeriods, timeZoneInfo, forVehicleView);

            usagePeriods.Sort();
            // Runs after sorting; it tags disc periods that contain a team activity of the same
            // actuator name.
            SetDiskTeamFlag(events, usagePeriods);

            if (forVehicleView)
            {
                AssignUsagePeriodsVehicleUnit(relevantEvents, usagePeriods, timeZoneInfo);
                usagePeriods.Sort();

                foreach (PeriodActivity period in usagePeriods)
                {
                    // Fills each period's activity durations from DriveActivities before
                    // numbering, because later filters test Drive and VuDataKm.
                    DurationCalculation.DurationPeriodActivity(period, driveActivities, forVehicleView);
                }

                List<ActuatorsIdentifications> notNumberActuators = new List<ActuatorsIdentifications>();

                // Walks from the last period backwards and numbers distinct driver actuators in
                // the order first met. For example, from the end A, B, A and a period without a
                // driver get Marked 1, 2, 1 and 0.
                for (int num = usagePeriods.Count - 1; num >= 0; num--)
                {
                    var period = usagePeriods.Get(num);
                    // Names are set here, with SetName(true), before Marked is assigned.
                    period.SetName(true);
                    if (period.DriverActuator == null)
                    {
                        period.Marked = 0;
                        continue;
                    }

                    var actKnownNumber = notNumberActuators.FindIndex(x => x.Id == period.DriverActuator.Id);
                    if (actKnownNumber >= 0)
                    {
                        period.Marked = actKnownNumber + 1;
                    }
                    else
                    {
                        notNumberActuators.Add(period.DriverActuator);
                        period.Marked = notNumberActuators.Count;
                    }
                }
            }
            else
            {
                AssignUsagePeriodsDriverCard(relevantEvents, usagePeriods, timeZoneInfo);
                usagePeriods.Sort();

                foreach (PeriodActivity period in usagePeriods)
                {
                    DurationCalculation.DurationPeriodActivity(period, driveActivities, forVehicleView);
                }

                var overlap = false;
                var lastName = "";
                // Card view: walking backwards, Marked toggles between 2 and 1 each time the
                // vehicle name changes. For example, names from the end X, X, Y, X get 2, 2, 1, 2.
                for (int num = usagePeriods.Count - 1; num >= 0; num--)
                {
                    var period = usagePeriods.Get(num);
                    period.Name = period.VehicleName;
                    if (lastName != "" && lastName != period.Name)
                    {
                        overlap = !overlap;
                    }

                    lastName = period.Name;

                    period.Marked = overlap ? 1 : 2;
                }
            }

            return usagePeriods;
        }

        private static void SetDiskTeamFlag(EventsCollection events, PeriodActivityCollection periods)
        {
            foreach (var peri in periods)
            {
                // Zero-length or reversed periods are skipped, because the event walk needs a
                // positive range.
                if (peri.StartUtc < peri.EndUtc)
                {
                    // Narrows the collection's date range for MoveFirst and GetNext; the narrowed
                    // bounds stay on the collection afterwards.
                    events._fromDate = peri.Start;
                    events._toDate = peri.End;
                    for (var ev = events.MoveFirst(peri.StartUtc); ev != null; ev = events.GetNext())
                    {
                        if (ev.DateTime > peri.EndUtc)
                        {
                            break;
                        }
                        // One team activity of the period's named actuator is enough; the walk
                        // stops at the first one.
                        if (ev.Actuator != null && peri.Name == ev.ActuatorName && ev.IsTeamActivity)
                        {
                            peri.DiskTeam = true;
                            break;
                        }
                    }
                    
                }
            }
        }

        private static (EventsCollection, EventsCollection) GetRelevantAnalogAndDigitalEvents(EventsCollection events, bool includeDriverCardEvents, bool includeVehicleEvents)
        {
            // Two empty collections filled below; the original collection is only read.
            var analogEvents = new EventsCollection(0);
            var digitalEvents = new EventsCollection(0);

            Event lastSwipeOverEvent = null;
            for (int i = 0; i < events.Count; i++)
            {
                var eve = events[i];
                // The inclusion flags drop whole event types before any other test.
                if (!includeDriverCardEvents && eve.EventType == EventTypes.DriverCard)
                {
                    continue;
                }

                if (!includeVehicleEvents && eve.EventType == EventTypes.Vehicle)
                {
                    continue;
                }

                if (eve.EventType == EventTypes.TachoDisc)
                {
                    // Disc events go to the analog set only when they are out-of-range insertions
                    // or withdrawals or carry a team flag; other disc events are dropped.
                    if (eve.EventSubType == EventSubtypes.CardInsertionStart_OutOfRange || eve.EventSubType == EventSubtypes.CardWithdrawal_OutOfRange || eve.IsTeamActivity)
                    {
                        // Disc events go to the analog list only when they are out-of-range
                        // insertions or withdrawals or carry a team flag; other disc events are
                        // dropped.
                        analogEvents.Add(eve);
                    }
                }
                else if (eve.EventType != EventTypes.General && eve.EventSubType != EventSubtypes.CardInserted_004a1 && eve.EventType != EventTypes.Fault)
                {
                    // Digital events must be activity-relevant, a six-fold insertion or withdrawal
                    // record, or a CopyOfLast24hIsTakenLong stamped exactly 23:59. The Long
                    // records at other times are handled as swipe-overs below.
                    if (eve.IsActivityRelevant || (eve.EventSubType == EventSubtypes.CopyOfLast24hIsTakenLong && eve.DateTime.Hour == 23 && eve.DateTime.Minute == 59) || eve.EventSubType == EventSubtypes.CardInsertions_6x || eve.EventSubType == EventSubtypes.CardWithdrawals_6x)
                    {
                        digitalEvents.Add(eve);
                    }
                }

                // Save swipe-over events for late processing
                if (eve.EventSubType == EventSubtypes.CopyOfLast24hIsTakenWithAdjustment || (eve.EventSubType == EventSubtypes.CopyOfLast24hIsTakenLong && (eve.DateTime.Hour != 23 || eve.DateTime.Minute != 59)))
                {
                    // Keeps only the latest swipe-over record (with adjustment, or Long not at
                    // 23:59). A Long record at 23:59 clears it, so only a swipe-over after the
                    // last such record survives.
                    lastSwipeOverEvent = eve;
                }
                else if (eve.EventSubType == EventSubtypes.CopyOfLast24hIsTakenLong)
                {
                    lastSwipeOverEvent = null;
                }
            }

            if (lastSwipeOverEvent != null)
            {
                var cmp = new EventTimeComparer();
                // The single remaining swipe-over is inserted in time order, not appended, because
                // it may lie before later activities.
                digitalEvents.InsertIntoSortedList(lastSwipeOverEvent, (a, b) => cmp.Compare(a, b));
            }

            var lastEvent = events.GetLastOrDefault();

            if (lastEvent != null && lastEvent.EventType == EventTypes.Fault && lastEvent.EventSubType == EventSubtypes.DownloadEnd)
            {
                // A closing download-end fault is added so that the builders can terminate the
                // last open period at download time; Fault events are otherwise excluded.
                digitalEvents.Add(lastEvent);
            }

            return (digitalEvents, analogEvents);
        }

        private static PeriodActivityCollection AssignUsagePeriodsJoined(PeriodActivityCollection usagePeriods)
        {
            var usagePeriodsJoined = new PeriodActivityCollection();
            PeriodActivity lastUsagePeriod = null;
            foreach (var usagePeriod in usagePeriods)
            {
                // Skips trivial periods: less than 1 km of VU data, under 1.2 minutes of driving
                // and no driver actuator.
                if (usagePeriod.VuDataKm < 1 && usagePeriod.Drive.TotalMinutes < 1.2 && usagePeriod.DriverActuator == null)
                {
                    continue;
                }

                if (lastUsagePeriod == null)
                {
                    // The accumulator is the Clone of the first kept period; Expand is applied to
                    // that clone, not to the element of usagePeriods.
                    lastUsagePeriod = usagePeriod.Clone();
                    continue;
                }

                // Periods with the same name are joined when the next one's end date lies before
                // the accumulator's start, or the accumulator has no end.
                if (lastUsagePeriod.Name == usagePeriod.Name && (usagePeriod.End.Date < lastUsagePeriod.Start || lastUsagePeriod.NoEnd))
                {
                    // Expand may change the flags, so the joined result keeps the NoStart of the
                    // earlier part and the NoEnd of the later part.
                    bool lastNoStart = lastUsagePeriod.NoStart;
                    bool usageNoEnd = usagePeriod.NoEnd;
                    lastUsagePeriod.Expand(usagePeriod);
                    lastUsagePeriod.NoStart = lastNoStart;
                    lastUsagePeriod.NoEnd = usageNoEnd;
                    continue;
                }

                // A different name or a gap closes the accumulator; it is emitted and a new one
                // begins.
                usagePeriodsJoined.Add(lastUsagePeriod);
                lastUsagePeriod = usagePeriod.Clone();
            }

            if (lastUsagePeriod != null)
            {
                // The last accumulator is emitted after the loop, so a single kept period still
                // appears.
                usagePeriodsJoined.Add(lastUsagePeriod);
            }

            return usagePeriodsJoined;
        }

        /// <summary>
        /// The assign usage periods disk.
        /// </summary>
        /// <param name="events">
        /// The events.
        /// </param>
        /// <param name="usagePeriods">
        /// The usage periods.
        /// </param>
        /// <param name="timeZoneInfo">
        /// The time Zone Info.
        /// </param>
        /// <param name="forVehicleView">
        /// The for vehicle view.
        /// </param>
        private static void AssignUsagePeriodsDisk(EventsCollection events, PeriodActivityCollection usagePeriods, TimeZoneInfo timeZoneInfo, bool forVehicleView)
        {
            // Sorted per driver, so each driver's insertions and withdrawals pair up in order.
            events.SortDriver();
            PeriodActivity lastPeriod = null;
            Event lastEvent = null;
            for (var num = 0; num < events.Count; num++)
            {
                lastEvent = events[num];
                if (lastEvent.EventSubType == EventSubtypes.CardWithdrawal_OutOfRange)
                {
                    // A withdrawal without an open period still produces a period, built from the
                    // withdrawal itself and terminated at once.
                    if (lastPeriod == null)
                    {
                        lastPeriod = new PeriodActivity(lastEvent, false, timeZoneInfo);
                    }

                    lastPeriod.TerminateActivity(lastEvent);
                    usagePeriods.Add(lastPeriod);
                    lastPeriod = null;
                }
                else if (lastEvent.EventSubType == EventSubtypes.CardInsertionStart_OutOfRange)
                {
                    // A new insertion closes the previous disc only if TerminateActivity accepts
                    // the event, then opens a new one.
                    if (lastPeriod != null && lastPeriod.TerminateActivity(lastEvent))
                    {
                        usagePeriods.Add(lastPeriod);
                    }

                    lastPeriod = new PeriodActivity(lastEvent, false, timeZoneInfo);
                }
                else if (lastPeriod != null && lastEvent.IsTeamActivity)
                {
                    // Team activities inside an open disc period mark it as team-driven, which
                    // later changes the overlap rules.
                    lastPeriod.DiskTeam = true;
                }
            }

            // An unclosed disc is terminated by the final event of the list; lastEvent is null
            // only when the list is empty, and then lastPeriod is null too.
            if (lastPeriod != null && lastPeriod.TerminateActivity(lastEvent))
            {
                usagePeriods.Add(lastPeriod);
            }

            if (forVehicleView)
            {
                // Only the vehicle view needs gap and overlap marking, because there consecutive
                // discs should form a continuous odometer chain.
                AssignUsagePeriodsGapsAndOverlaps(usagePeriods, timeZoneInfo);
            }
        }

        /// <summary>
        /// The assign usage periods gaps and overlaps.
        /// </summary>
        /// <param name="usagePeriods">
        /// The usage periods.
        /// </param>
        /// <param name="timeZoneInfo">
        /// The time Zone Info.
        /// </param>
        private static void AssignUsagePeriodsGapsAndOverlaps(PeriodActivityCollection usagePeriods, TimeZoneInfo timeZoneInfo)
        {
            var newPeriods = new PeriodActivityCollection();
            // Sorted by kilometres, so "previous" and "next" below are neighbours on the odometer.
            usagePeriods.SortKm();

            PeriodActivity lastUsagePeriod = null;
            foreach (var usagePeriod in usagePeriods)
            {
                if (lastUsagePeriod == null)
                {
                    lastUsagePeriod = usagePeriod;
                    continue;
                }

                // The previous end has its seconds removed before comparing. For example, an end
                // of 10:15:40 becomes 10:15:00, so a next start of 10:15:20 is not an overlap.
                // Team discs never get time-overlap marks.
                if (lastUsagePeriod.EndUtc.AddSeconds(-lastUsagePeriod.EndUtc.Second) > usagePeriod.StartUtc)
                {
                    if (!lastUsagePeriod.DiskTeam && !usagePeriod.DiskTeam)
                    {
                        lastUsagePeriod.EndOverlap = true;
                        usagePeriod.StartOverlap = true;
                    }
                }

                if (lastUsagePeriod.KmEnde > usagePeriod.KmAnfang)
                {
                    // Two team discs with identical start and end kilometres describe the same
                    // distance, so the second one's Km is set to 0 to avoid counting it twice.
                    if (lastUsagePeriod.DiskTeam && usagePeriod.DiskTeam && lastUsagePeriod.KmAnfang == usagePeriod.KmAnfang && lastUsagePeriod.KmEnde == usagePeriod.KmEnde)
                    {
                        usagePeriod.Km = 0;
                    }
                    else
                    {
                        lastUsagePeriod.EndKmOverlap = true;
                        usagePeriod.StartKmOverlap = true;
                    }
                }

                // A jump of more than one kilometre becomes a gap period with an unknown driver.
                // For example, an end at km 1000 and a start at km 1002 create a gap, while km
                // 1001 does not.
                if (lastUsagePeriod.KmEnde + 1 < usagePeriod.KmAnfang)
                {
                    var gapPeriod = new PeriodActivity(lastUsagePeriod, usagePeriod, false, timeZoneInfo) { DriverActuator = null };
                    gapPeriod.SetDefaultDriverName(CommonValues.UnknownName);
                    gapPeriod.NoStart = true;
                    gapPeriod.NoEnd = true;
                    gapPeriod.Slot = SlotTypes.Driver;
                    // The gap's own distance is also recorded as VU data distance, so the
                    // triviality filters keep the gap period.
                    gapPeriod.VuDataKm = gapPeriod.Km;
                    newPeriods.Add(gapPeriod);
                }

                lastUsagePeriod = usagePeriod;
            }

            // Gaps are collected first and added after the loop, so the collection is not changed
            // while it is being enumerated.
            foreach (var newPeriod in newPeriods)
            {
                usagePeriods.Add(newPeriod);
            }

            // Re-sorted with the default order, so gap periods appear among the others for the
            // rest of the build.
            usagePeriods.Sort();
        }

        /// <summary>
        /// The assign usage periods driver card.
        /// </summary>
        /// <param name="events">
        /// The events.
        /// </param>
        /// <param name="usagePeriods">
        /// The usage periods.
        /// </param>
        /// <param name="timeZoneInfo">
        /// The time Zone Info.
        /// </param>
        public static void AssignUsagePeriodsDriverCard(EventsCollection events, PeriodActivityCollection usagePeriods, TimeZoneInfo timeZoneInfo)
        {
            PeriodActivity previousPeriod = null;
            PeriodActivity newActivePeriod = null;
            Event lastEvent = null;
            for (int eventIndex = 0; eventIndex < events.Count; eventIndex++)
            {
                lastEvent = events[eventIndex];
                // A card insertion always starts a new period and closes any open one that accepts
                // the insertion as its end.
                if (lastEvent.IsCardInsert)
                {
                    if (newActivePeriod != null && newActivePeriod.TerminateActivity(lastEvent))
                    {
                        usagePeriods.Add(newActivePeriod);
                    }
                    newActivePeriod = new PeriodActivity(lastEvent, false, timeZoneInfo);
                    continue;
                }

                // Withdrawals in year 2100 or later are ignored as period ends.
                if (lastEvent.IsCardWithdraw && lastEvent.DateTime.Year < 2100)
                {
                    if (newActivePeriod != null && newActivePeriod.TerminateActivity(lastEvent))
                    {
                        usagePeriods.Add(newActivePeriod);
                    }

                    newActivePeriod = null;
                    // Out-of-range withdrawals count as having vehicle data only under the
                    // midnight rule of IsVehicleDataAvailableForEvent; all other withdrawals do.
                    if (!IsVehicleDataAvailableForEvent(events, eventIndex, lastEvent))
                    {
                        continue;
                    }

                    // Marks the periods of the withdrawal's day as having VU data, walking
                    // backwards until one refuses.
                    SetVuDataToAllPeriodsSinceStartOfDay(usagePeriods, lastEvent);
                    continue;
                }

                // retain country up to RawLast24hData as part of the activities swipe-over data
                if (lastEvent.EventSubType == EventSubtypes.CopyOfLast24hIsTakenLong || lastEvent.EventSubType == EventSubtypes.CopyOfLast24hIsTakenWithAdjustment)
                {
                    // A swipe-over record splits the running period: the current one is closed and
                    // CloneNextPeriod continues it, keeping country and driver across the cut.
                    if (newActivePeriod != null)
                    {
                        // Periode kann hier notfalls zu kurz sein, um den Ländercode vernünftig zuzuweisen,
                        // aber alles andere geht aus dem Daten-Event nicht sinnvoll ab.
                        // Priorität: lieber die Country exakt wie im Kartendownload, dafür evtl. Länder ggf.
                        // nur um Sekunden verwechselt (gewollte Rundung)
                        //
                        // Wenn eine Grenzlinie mit RawLast24hData (ohne folgende Grenzlinie) endet, muss
                        // in derselben Sekunde kein Ländercode verwendet werden, die neu in der Periode ins
                        // Land geht.
                        if (newActivePeriod.TerminateActivity(lastEvent))
                        {
                            usagePeriods.Add(newActivePeriod);
                        }

                        // The continuation replaces the open period even when TerminateActivity
                        // refused, so the period always continues after a swipe-over.
                        newActivePeriod = newActivePeriod.CloneNextPeriod();
                    }
                    else
                    {
                        newActivePeriod = new PeriodActivity(lastEvent, false, timeZoneInfo);
                    }

                    // A swipe-over also proves VU data for the day, as a qualifying withdrawal
                    // does.
                    SetVuDataToAllPeriodsSinceStartOfDay(usagePeriods, lastEvent);
                    continue;
                }

                // An inserted (driver-slot) activity with no open period starts one and tries to
                // read its starting kilometres from the next event, if that is a place entry.
                if (lastEvent.IsInsertedActivity)
                {
                    if (newActivePeriod == null)
                    {
                        newActivePeriod = new PeriodActivity(lastEvent, false, timeZoneInfo);
                        if (eventIndex + 1 < events.Count && newActivePeriod.SetKmFromPlace(events[eventIndex + 1]))
                        {
                            if (previousPeriod != null)
                            {
                                // When the place event supplied kilometres, the previous period's
                                // kilometres are set from it as well, so both agree at the
                                // handover.
                                previousPeriod.SetKmFromPlace(events[eventIndex + 1]);
                            }
                        }
                        else if (previousPeriod != null && previousPeriod.KmEnde >= 0)
                        {
                            // Without a usable place event, the start kilometres are taken from
                            // the previous period's end, or from its start when no end is known.
                            newActivePeriod.KmAnfang = previousPeriod.KmEnde;
                            newActivePeriod.KmStartUtc = previousPeriod.EndUtc;
                        }
                        else if (previousPeriod != null && previousPeriod.KmAnfang >= 0)
                        {
                            newActivePeriod.KmAnfang = previousPeriod.KmAnfang;
                            newActivePeriod.KmStartUtc = previousPeriod.KmStartUtc;
                        }

                        // previousPeriod is only used for the first activity after a removed
                        // activity, so it is dropped once used.
                        previousPeriod = null; // change activity before, keep start km
                    }
                    else
                    {
                        // die kleinste Sekunde nach Kartendownload bzw. Kartenauswurf
                        // (Event ist DownActive register before!)
                        if (newActivePeriod.EventsourceId != lastEvent.EventsourceId && lastEvent.DateTime >= newActivePeriod.StartUtc)
                        {
                            // An activity from another event source that starts at or after the
                            // open period's start closes that period and opens a new one for the
                            // other source.
                            if (newActivePeriod.TerminateActivity(lastEvent))
                            {
                                usagePeriods.Add(newActivePeriod);
                            }

                            newActivePeriod = new PeriodActivity(lastEvent, false, timeZoneInfo);
                        }
                    }
                }
                else if (lastEvent.EventType == EventTypes.DriverCard && !lastEvent.IsCoDriverActivity && lastEvent.IsRemovedActivity)
                {
                    // A removed driver-slot activity from a driver card closes the period; the
                    // following place event, if there is one, sets its end kilometres.
                    if (newActivePeriod != null && newActivePeriod.TerminateActivity(lastEvent))
                    {
                        if (eventIndex + 1 < events.Count)
                        {
                            newActivePeriod.SetKmFromPlace(events[eventIndex + 1]);
                        }

                        // Remembered so the next inserted activity can inherit kilometres from
                        // this period.
                        previousPeriod = newActivePeriod;
                        usagePeriods.Add(newActivePeriod);
                    }

                    newActivePeriod = null;
                }
            }

            // The last open period is terminated by the final event, as in the disc builder.
            if (newActivePeriod != null && newActivePeriod.TerminateActivity(lastEvent))
            {
                usagePeriods.Add(newActivePeriod);
            }
        }

        private static bool IsVehicleDataAvailableForEvent(EventsCollection events, int currentEventIndex, Event widthdrawEvent)
        {
            // Only out-of-range withdrawals need the check; any other withdrawal counts as having
            // vehicle data.
            if (widthdrawEvent.EventSubType != EventSubtypes.CardWithdrawal_OutOfRange)
            {
                return true;
            }

            var vehicleDataAvailable = false;
            // Only an out-of-range withdrawal at exactly 23:59:59 can qualify. The search window
            // runs to one second after the next midnight; for example, 23:59:59 on day 5 is
            // checked up to 00:00:01 on day 6.
            if (widthdrawEvent.DateTime.Hour == 23 && widthdrawEvent.DateTime.Minute == 59 && widthdrawEvent.DateTime.Second == 59)
            {
                var endMidnight = widthdrawEvent.DateTime.Date.AddDays(1).AddSeconds(1);
                for (var nextEventIndex = currentEventIndex + 1; nextEventIndex < events.Count; nextEventIndex++)
                {
                    var nextEv = events[nextEventIndex];
                    if (nextEv.DateTime > endMidnight)
                    {
                        break;
                    }

                    // Only a vehicle-unit event in the co-driver slot inside that window confirms
                    // vehicle data.
                    if (nextEv.EventType != EventTypes.Vehicle || !nextEv.IsCoDriverActivity)
                    {
                        continue;
                    }

                    vehicleDataAvailable = true;
                    break;
                }
            }

            return vehicleDataAvailable;
        }

        private static void SetVuDataToAllPeriodsSinceStartOfDay(PeriodActivityCollection usagePeriods, Event eve)
        {
            // Walks backwards from the newest period and stops at the first one where
            // SetVuDataTrue returns false.
            for (int j = usagePeriods.Count - 1; j >= 0; j--)
            {
                if (!usagePeriods.Get(j).SetVuDataTrue(eve))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// The assign usage periods vehicle unit.
        /// </summary>
        /// <param name="events">
        /// The events.
        /// </param>
        /// <param name="usagePeriods">
        /// The usage periods.
        /// </param>
        /// <param name="timeZoneInfo">
        /// The time Zone Info.
        /// </param>
        public static void AssignUsagePeriodsVehicleUnit(EventsCollection events, PeriodActivityCollection usagePeriods, TimeZoneInfo timeZoneInfo)
        {
            PeriodActivity periodActivity = null;
            // Set by the first vehicle activity and reset by a swipe-over record; no branch below
            // reads it.
            bool firstVehiclePeriodPassed = false;
            // Kilometre reading from the latest card event. It seeds KmAnfang of periods opened by
            // activities and is reset to -1 after any drive event, so it only applies before
            // driving resumes.
            int nextKm = -1;

            // Pending periods opened by out-of-range insertions, kept until an activity,
            // withdrawal or swipe-over decides whether one becomes the current period.
            List<PeriodActivity> unkPeriods = new List<PeriodActivity>();
            Event eve = null;
            for (var num = 0; num < events.Count; num++)
            {
                eve = events[num];
                if (!firstVehiclePeriodPassed && eve.IsActivity && eve.EventType == EventTypes.Vehicle)
                {
                    firstVehiclePeriodPassed = true;
                }

                // Pauses neither open nor close periods and do not reset nextKm.
                if (eve.IsPause)
                {
                    continue;
                }

                if (eve.EventSubType == EventSubtypes.CardInsertionStart_OutOfRange)
                {
                    nextKm = PeriodActivity.KmOf(eve);
                    // An out-of-range insertion replaces any pending period of the same driver, so
                    // each driver has at most one.
                    RemovePendingUnksFromDriver(unkPeriods, eve);
                    unkPeriods.Add(new PeriodActivity(eve, false, timeZoneInfo));
                }
                else if (eve.EventSubType == EventSubtypes.CardWithdrawal_OutOfRange && eve.DateTime.Year < 2100)
                {
                    nextKm = PeriodActivity.KmOf(eve);
                    // An out-of-range withdrawal closes the current period if it belongs to the
                    // same driver; otherwise it may close that driver's last pending one.
                    if (periodActivity != null && periodActivity.IsSameDriverActuator(eve.ActuatorIdentity, eve.ActuatorName) && periodActivity.TerminateActivity(eve))
                    {
                        usagePeriods.Add(periodActivity);
                        periodActivity = null;
                    }
                    else
                    {
                        var newPeriod = GetUsagePeriodFromUnkownPeriods(unkPeriods, eve);
                        if (newPeriod != null)
                        {
                            usagePeriods.Add(newPeriod);
                        }
                    }

                    // Pending periods of the withdrawing driver are dropped in both cases.
                    RemovePendingUnksFromDriver(unkPeriods, eve);
                }
                else if (eve.EventSubType == EventSubtypes.CardInsertion)
                {
                    // A regular insertion closes the current period, forgets all pending ones and
                    // starts a new period from the insertion.
                    nextKm = PeriodActivity.KmOf(eve);
                    if (periodActivity != null && periodActivity.TerminateActivity(eve))
                    {
                        usagePeriods.Add(periodActivity);
                    }

                    unkPeriods.Clear();
                    periodActivity = new PeriodActivity(eve, false, timeZoneInfo);
                }
                else if (eve.EventSubType == EventSubtypes.CardWithdrawal && eve.DateTime.Year < 2100)
                {
                    // A regular withdrawal closes the current period and starts a new one from the
                    // withdrawal with the vehicle set. Driving after the withdrawal is therefore
                    // still attributed, to no card.
                    nextKm = PeriodActivity.KmOf(eve);
                    if (periodActivity != null && periodActivity.TerminateActivity(eve))
                    {
                        usagePeriods.Add(periodActivity);
                    }

                    unkPeriods.Clear();
                    periodActivity = new PeriodActivity(eve, false, timeZoneInfo);
                    periodActivity.SetVehicle(eve);
                }
                else if (eve.EventSubType == EventSubtypes.CopyOfLast24hIsTakenLong || eve.EventSubType == EventSubtypes.CopyOfLast24hIsTakenWithAdjustment)
                {
                    nextKm = PeriodActivity.KmOf(eve);
                    if (periodActivity != null)
                    {
                        // Read before a possible num++ below; Get returns null past the end, and
                        // that case is checked before use.
                        var nextEvent = events.Get(num + 1);
                        if (periodActivity.TerminateActivity(eve))
                        {
                            usagePeriods.Add(periodActivity);
                            // An out-of-range withdrawal in the same minute as the swipe-over
                            // belongs to it, so it is skipped by advancing the loop index.
                            if (nextEvent != null && nextEvent.EventSubType == EventSubtypes.CardWithdrawal_OutOfRange && nextEvent.DateTime.EqualsIgnoreSeconds(eve.DateTime))
                            {
                                num++;
                            }
                        }

                        // The continuation of the period starts on the next event's date when that
                        // is a later day, so it does not stretch across days without data.
                        periodActivity = periodActivity.CloneNextPeriod();
                        if (nextEvent != null)
                        {
                            if (nextEvent.DateTime.Date > periodActivity.Start.Date)
                            {
                                periodActivity.Start = nextEvent.DateTime.Date;
                            }
                        }
                    }
                    else
                    {
                        // Without a current period, the swipe-over closes a matching pending
                        // period, if any, and starts a new period from itself.
                        var newPeriod = GetUsagePeriodFromUnkownPeriods(unkPeriods, eve);
                        if (newPeriod != null)
                        {
                            usagePeriods.Add(newPeriod);
                        }

                        periodActivity = new PeriodActivity(eve, false, timeZoneInfo);
                    }

                    // Pending periods are cleared, because a swipe-over ends the day's open
                    // questions.
                    SetVuDataToAllPeriodsSinceStartOfDay(usagePeriods, eve);
                    unkPeriods.Clear();
                    firstVehiclePeriodPassed = false;
                }
                else if (eve.IsActivity && !eve.IsCoDriverActivity)
                {
                    // removed position activities can only be split periods 
                    if (eve.IsRemovedActivity && eve.EventType != EventTypes.Vehicle)
                    {
                        // Removed activities from card events can only split periods, so they are
                        // skipped here.
                        continue;
                    }

                    // an driver in card driver slot should not be split into friend periods eg by co driver insertions
                    if (periodActivity != null)
                    {
                        // A driver-card activity from a different driver closes the current period
                        // and starts one for the new driver, with start kilometres from nextKm.
                        if (eve.EventType == EventTypes.DriverCard && !periodActivity.IsSameDriverActuator(eve.ActuatorIdentity, eve.ActuatorName))
                        {
                            if (periodActivity.TerminateActivity(eve))
                            {
                                usagePeriods.Add(periodActivity);
                            }

                            periodActivity = new PeriodActivity(eve, false, timeZoneInfo) { KmAnfang = nextKm };
                        }
                        else
                        {
                            // An inserted activity in a period not yet in both slots upgrades it
                            // to Both.
                            if (periodActivity.Slot < SlotTypes.Both && eve.IsInsertedActivity)
                            {
                                periodActivity.Slot = SlotTypes.Both;
                            }
                            else if (eve.EventSubType == EventSubtypes.SwipeOver)
                            {
                                // A swipe-over activity gives the period one second of drive, so
                                // the triviality filters keep it. A period without a driver slot
                                // gets the driver slot and the no-card name.
                                periodActivity.Drive = new TimeSpan(0, 0, 1);
                                if (periodActivity.Slot < SlotTypes.Driver)
                                {
                                    periodActivity.Slot = SlotTypes.Driver;
                                    periodActivity.SetDefaultDriverName(CommonValues.NoCardName);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a current period, an inserted activity adopts the newest pending
                        // period of the same driver.
                        if (eve.IsInsertedActivity)
                        {
                            for (var i = unkPeriods.Count - 1; i >= 0; i--)
                            {
                                if (unkPeriods[i].IsSameDriverActuator(eve.ActuatorIdentity, eve.ActuatorName))
                                {
                                    periodActivity = unkPeriods[i];
                                    if (periodActivity.NoStart)
                                    {
                                        // A pending period without a known start takes the
                                        // activity's time as its start.
                                        periodActivity.StartUtc = eve.DateTime;
                                    }
                                    else if (periodActivity.StartUtc < eve.DateTime.Date)
                                    {
                                        // A pending period from an earlier day is replaced by a
                                        // new period starting at this activity.
                                        periodActivity = new PeriodActivity(eve, false, timeZoneInfo) { KmAnfang = nextKm };
                                    }

                                    if (eve.EventType == EventTypes.Vehicle)
                                    {
                                        // Vehicle-unit activities show both slots in use.
                                        periodActivity.Slot = SlotTypes.Both;
                                    }

                                    break;
                                }
                            }
                        }
                    }

                    // After a driver-slot activity, the pending list is cleared whether or not one
                    // was adopted, and a period is opened if none exists.
                    unkPeriods.Clear();
                    if (periodActivity == null)
                    {
                        periodActivity = new PeriodActivity(eve, false, timeZoneInfo) { KmAnfang = nextKm };
                    }
                }
                else if (eve.IsCoDriverActivity)
                {
                    // A co-driver activity with no current period adopts the newest pending period
                    // of a different driver, the one in the other slot.
                    if (periodActivity == null)
                    {
                        for (var i = unkPeriods.Count - 1; i >= 0; i--)
                        {
                            if (!unkPeriods[i].IsSameDriverActuator(eve.ActuatorIdentity, eve.ActuatorName))
                            {
                                periodActivity = unkPeriods[i];
                                break;
                            }
                        }
                    }

                    unkPeriods.Clear();
                }

                // Any drive event resets nextKm, so a later activity never takes kilometres from
                // before the driving.
                if (eve.IsDrive)
                {
                    nextKm = -1;
                }
            }

            // The final open period is closed with the last event, as in the other builders.
            if (periodActivity != null && periodActivity.TerminateActivity(eve))
            {
                usagePeriods.Add(periodActivity);
            }
        }

        /// <summary>
        /// The get usage period from unkown periods.
        /// </summary>
        /// <param name="unkPeriods">
        /// The unk periods.
        /// </param>
        /// <param name="eve">
        /// The eve.
        /// </param>
        /// <returns>
        /// The <see cref="PeriodActivity"/>.
        /// </returns>
        private static PeriodActivity GetUsagePeriodFromUnkownPeriods(List<PeriodActivity> unkPeriods, Event eve)
        {
            // Only the newest pending period is tried; it is returned only for the same driver and
            // when it accepts the event as its end.
            if (unkPeriods.Count > 0)
            {
                var usagePeriod = unkPeriods.Last();
                if (usagePeriod.IsSameDriverActuator(eve.ActuatorIdentity, eve.ActuatorName) && usagePeriod.TerminateActivity(eve))
                {
                    return usagePeriod;
                }
            }

            return null;
        }

        /// <summary>
        /// The remove pending unks from driver.
        /// </summary>
        /// <param name="unkPeriods">
        /// The unk periods.
        /// </param>
        /// <param name="eve">
        /// The eve.
        /// </param>
        private static void RemovePendingUnksFromDriver(List<PeriodActivity> unkPeriods, Event eve)
        {
            // Iterates backwards, so RemoveAt does not shift elements that are still to be
            // visited.
            for (int i = unkPeriods.Count - 1; i >= 0; i--)
            {
                if (unkPeriods[i].IsSameDriverActuator(eve.ActuatorIdentity, eve.ActuatorName))
                {
                    unkPeriods.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// The check week averages.
        /// </summary>
        /// <param name="averages">
        /// The week averages.
        /// </param>
        public virtual void CheckWeekAverages(IEnumerable<IWeekAverageForInfringement> averages)
        {
            // Without averages or a resolved actuator nothing is checked, even when DriverId holds
            // a raw index.
            if (averages == null || this._actuator == null)
            {
                return;
            }

            foreach (var average in averages)
            {
                // Only this driver's entries with a negative legal reserve are reported; a reserve
                // of zero or more is within the limit.
                if (average.Driverid != this.DriverId || average.LawReserveMinutes >= 0)
                {
                    continue;
                }

                // Overtime is the reserve deficit, so -90 gives 90 minutes. Overtime3 is the
                // 2880-minute (48-hour) maximum, and Overtime4 the average minus that maximum; for
                // example, 2970 gives 90 minutes.
                var infri = new Infringement(InfringementType.WeeklyInfringement, InfringementNumber.I27_Week_average_exceeded, average.Upto_date, average.Upto_date, new TimeSpan(0, -average.LawReserveMinutes, 0), average.Wks)
                {
                    Overtime2 = new TimeSpan(0, average.LawWeekAverageMinutes, 0),
                    Overtime3 = new TimeSpan(0, MaxWeekAverageMinutes, 0),
                    Overtime4 = new TimeSpan(0, average.LawWeekAverageMinutes - MaxWeekAverageMinutes, 0),
                    message = 0
                };
                infri.setInuryValue(this.LawSettings);
                this.Calc.SetInfringementAmount(infri);
                this.Infringements.Add(infri);
            }
        }

        /// <summary>
        /// The check weeks.
        /// </summary>
        /// <param name="weekAllowedAdditionalTime">
        /// The additional drive time allowed per week.
        /// </param>
        public void CheckWeeks(Dictionary<DateTime, TimeSpan> weekAllowedAdditionalTime)
        {
            // Week checks need both activities and events; with either empty no weekly value is
            // computed, the scheduler included.
            if (this.DriveActivities.Count <= 0 || this.Events.Count <= 0)
            {
                return;
            }

            // Opens the collection's date range fully before moving to the first and last events.
            this.Events._fromDate = DateTime.MinValue;
            this.Events._toDate = DateTime.MaxValue;
            DateTime infriStart = DateTime.MinValue;
            DateTime infriEnd = DateTime.MaxValue;
            this.Events.MoveFirst(null);
            this.Events.MoveLast(null);
            // The last date bounds the week loop. When there is no previous event or the range
            // stays open, the last event's time is used instead, and otherwise the earlier of
            // _toDate and the previous event's time.
            DateTime lastDate = this.Events._toDate;
            var previousEvent = this.Events.GetPrevious();
            if (previousEvent == null || lastDate == DateTime.MaxValue)
            {
                var lastIndex = this.Events.Count > 0 ? this.Events.Count - 1 : 0;
                lastDate = this.Events[lastIndex].DateTime;
            }
            else if (previousEvent.DateTime < lastDate)
            {
                lastDate = previousEvent.DateTime;
            }

            var weekStart = this.infringementsStart.Date;
            // Guards week arithmetic near DateTime.MaxValue: later AddDays(14) calls would
            // overflow within the last 30 days.
            if (weekStart > DateTime.MaxValue.AddDays(-30))
            {
                return;
            }

            // Weeks run Monday to Monday from the widened start. For example, a start on a
            // Thursday begins with that week's Monday.
            weekStart = weekStart.StartOfWeek(DayOfWeek.Monday);
            for (; weekStart < lastDate; weekStart = weekStart.AddDays(7))
            {
                var calcStart = weekStart;
                // With calcWeekDriveUTC the window is shifted with ToDisplaytime before summing.
                if (this._lawSettings.calcWeekDriveUTC)
                {
                    calcStart = weekStart.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                }

                // The week's total drive time is summed from DriveActivities.
                var weekTime = DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Drive, calcStart, calcStart.AddDays(7), this.DisplayUTC, this.TimeZoneInfo);
                if (this._lawSettings.Law != Laws.USAmeneded)
                {
                    // Only the week holding the scheduler's last data time fills the live values:
                    // drive done and what remains of 56 hours. For example, 40 hours done leaves
                    // 16.
                    if (weekStart.WeekStart() == this.scheduler.lastDataTime.WeekStart())
                    {
                        this.scheduler.weeklyDriveDone = weekTime;
                        this.scheduler.weeklyDriveRest = TimeSpan.FromHours(56) - this.scheduler.weeklyDriveDone;
                        var standbyTime = DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Standby, calcStart, calcStart.AddDays(7), this.DisplayUTC, this.TimeZoneInfo);
                        standbyTime += DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Standby, calcStart, calcStart.AddDays(7), this.DisplayUTC, this.TimeZoneInfo);
                        this.scheduler.weeklyStandbyDone = standbyTime;
                    }
                    else
                    {
                        // Any other week sets the full 56 hours; a later week in the loop
                        // overwrites it.
                        this.scheduler.weeklyDriveRest = TimeSpan.FromHours(56);
                    }

                    // The limit is raised by any extra allowance DrivePeriods.Check granted for
                    // this week.
                    var driveLimit = this._lawSettings.DriveTimeWeekly;
                    if (weekAllowedAdditionalTime.TryGetValue(weekStart.WeekStart(), out var additionalTime))
                    {
                        driveLimit += additionalTime;
                    }

                    if (weekTime > driveLimit)
                    {
                        infriEnd = weekStart.AddDays(7);
                        infriStart = weekStart;
                        var sum = TimeSpan.Zero;
                        var limitReached = false;
                        // Finds when the limit was crossed by summing in-scope drive activities
                        // that end on or after the week start. The first activity that reaches the
                        // limit sets infriStart.
                        foreach (var activity in this.DriveActivities)
                        {
                            if (activity.Activity == TraficActivity.enumActivity.Drive && (!activity.OutOfScope || this._lawSettings.IgnoreOutOfScopeTreatment) && activity.End >= weekStart)
                            {
                                sum += activity.Duration;
                                if (sum >= driveLimit && !limitReached)
                                {
                                    // For example, a 56-hour limit, 55 hours before an activity
                                    // and a 2-hour activity ending 14:00 give 57 hours, so
                                    // infriStart = 14:00 + 56 - 57 = 13:00.
                                    infriStart = activity.End + driveLimit - sum;
                                    limitReached = true;
                                }

                                infriEnd = activity.End;
                            }

                            if (activity.Start > weekStart.AddDays(7))
                            {
                                break;
                            }
                        }

                        // The end is clipped to the week, and never earlier than the start.
                        if (infriEnd > weekStart.AddDays(7))
                        {
                            infriEnd = weekStart.AddDays(7);
                        }

                        if (infriEnd < infriStart)
                        {
                            infriEnd = infriStart;
                        }

                        // Only reported when the crossing lies between the widened start and the
                        // day after infringementsEnd, or anywhere when the end is open.
                        if (infriStart >= this.infringementsStart && (this.infringementsEnd == DateTime.MaxValue || infriStart <= this.infringementsEnd.Date.AddDays(1)))
                        {
                            // PeriEnd is the week's Sunday (start plus six days); Over records the
                            // applied limit in hours.
                            var infri = new Infringement(InfringementType.WeeklyInfringement, InfringementNumber.I10_Exceeded_weekly_drive_time, infriStart, infriEnd, weekTime, 0)
                            {
                                PeriStart = weekStart,
                                PeriEnd = weekStart.AddDays(6),
                                Over = (float)driveLimit.TotalHours
                            };
                            infri.setInuryValue(this.LawSettings);
                            this.Calc.SetInfringementAmount(infri);
                            this.Infringements.Add(infri);
                        }
                    }
                }

                var law = this._lawSettings.Law;
                // Weekly work time is checked for USAmeneded and the Canadian laws, for employed
                // drivers under the Swiss, Austrian, French and UK laws, and for employed drivers
                // under the German or EU laws when work-time validation is integrated.
                if (law == Laws.USAmeneded
                    || (!this._driver_is_selfdriver && (law == Laws.LawSwitzerland || law == Laws.LawSwitzerland2021 || law == Laws.LawAustria || law == Laws.LawFrance || law == Laws.LawUK))
                    || (!this._driver_is_selfdriver && (this._lawSettings.integrateWorkTimeValidation || this._lawSettings.integrateDalyWorktime) && (law == Laws.LawGermany || law == Laws.ArbZG_DE || law == Laws.LawEU))
                    || law == Laws.LawCanada || law == Laws.LawCanadaNorth || law == Laws.LawCanadaSouth)
                {
                    // Work is summed over weekStart, not calcStart, and added to the drive total,
                    // so weekTime now holds drive plus work.
                    var workTime = DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Work, weekStart, weekStart.AddDays(7), this.DisplayUTC, this.TimeZoneInfo);
                    weekTime += workTime;
                    // For the week of the last data, the scheduler gets work done, drive plus work
                    // done, and what remains of 60 hours.
                    if (weekStart.WeekStart() == this.scheduler.lastDataTime.WeekStart())
                    {
                        this.scheduler.weekOnlyWorkDone = workTime;
                        this.scheduler.weeklyWorkDone = weekTime;
                        this.scheduler.weeklyWorkRest = TimeSpan.FromHours(60) - this.scheduler.weeklyWorkDone;
                    }

                    // A WorkTimeWeekly of zero or less switches the work-time check off.
                    if (this._lawSettings.WorkTimeWeekly > TimeSpan.Zero && weekTime > this._lawSettings.WorkTimeWeekly)
                    {
                        infriEnd = weekStart.AddDays(7);
                        infriStart = weekStart;
                        var sum = TimeSpan.Zero;
                        var limitReached = false;
                        foreach (var activity in this.DriveActivities)
                        {
                            if (activity.End >= weekStart)
                            {
                                // Drive, work and pauses shorter than SmalPause all count towards
                                // the crossing point.
                                if (activity.Activity == TraficActivity.enumActivity.Drive || activity.Activity == TraficActivity.enumActivity.Work || (activity.Activity == TraficActivity.enumActivity.Paus && activity.Duration < this._lawSettings.SmalPause))
                                {
                                    sum += activity.Duration;
                                    if (sum > this._lawSettings.WorkTimeWeekly)
                                    {
                                        // Like the drive sum, subtracting the excess from the
                                        // activity's end gives the crossing time.
                                        if (!limitReached)
                                        {
                                            // Like the drive sum, subtracting the excess from
                                            // the activity's end gives the crossing time. Short
                                            // pauses below SmalPause count as work here.
                                            infriStart = activity.End + this._lawSettings.WorkTimeWeekly - sum;
                                        }

                                        limitReached = true;
                                    }

                                    infriEnd = activity.End;
                                }
                            }

                            if (activity.Start > weekStart.AddDays(7))
                            {
                                break;
                            }
                        }

                        // The end is clipped to the week; unlike the drive check, no
                        // start-after-end correction follows.
                        if (infriEnd > weekStart.AddDays(7))
                        {
                            infriEnd = weekStart.AddDays(7);
                        }

                        if (infriStart >= this.infringementsStart && (this.infringementsEnd == DateTime.MaxValue || infriStart <= this.infringementsEnd.Date.AddDays(1)))
                        {
                            var infri = new Infringement(InfringementType.WorkLaw, InfringementNumber.I12_Exceeded_day_or_week_work_time, infriStart, infriEnd, weekTime, 0)
                            {
                                PeriStart = weekStart,
                                PeriEnd = weekStart.AddDays(7),
                                Over = (float)this._lawSettings.WorkTimeWeekly.TotalHours
                            };
                            infri.setInuryValue(this.LawSettings);
                            this.Calc.SetInfringementAmount(infri);
                            // Swiss laws always report, but a total within _weekLimit (54 or 59
                            // hours) is renumbered I11. For example, 56 hours under LawSwitzerland
                            // stays I12.
                            if (law == Laws.LawSwitzerland || law == Laws.LawSwitzerland2021)
                            {
                                if (weekTime <= this._weekLimit)
                                {
                                    infri.Number = InfringementNumber.I11_Exceeded_double_week_drive_time;
                                }

                                this.Infringements.Add(infri);
                            }
                            else if (law == Laws.LawAustria)
                            {
                                // Austria reports only above the 53-hour _weekLimit, and up to 58
                                // hours as I11. For example, 55 hours gives I11, 60 hours I12, and
                                // 52 hours nothing.
                                if (weekTime > this._weekLimit)
                                {
                                    if (weekTime <= this._weekLimit.Add(TimeSpan.FromHours(5)))
                                    {
                                        infri.Number = InfringementNumber.I11_Exceeded_double_week_drive_time;
                                    }

                                    this.Infringements.Add(infri);
                                }
                            }
                            else
                            {
                                this.Infringements.Add(infri);
                            }
                        }
                    }
                }

                // The fortnight drive check applies to all laws except USAmeneded and the Swiss
                // laws.
                if (law != Laws.USAmeneded && law != Laws.LawSwitzerland && law != Laws.LawSwitzerland2021)
                {
                    // The 14-day window starts at this week's calcStart, so consecutive fortnights
                    // overlap by one week.
                    weekTime = DurationCalculation.Duration(this.DriveActivities, TraficActivity.enumActivity.Drive, calcStart, calcStart.AddDays(14), this.DisplayUTC, this.TimeZoneInfo);
                    // The scheduler's fortnight values come from fortnights that start at least
                    // one week before the last data week, with the remainder taken from 90 hours.
                    if (this.scheduler.lastDataTime > DateTime.MinValue.AddDays(15) && weekStart <= this.scheduler.lastDataTime.WeekStart().AddDays(-7))
                    {
                        this.scheduler.fortnightDriveDone = weekTime;
                        this.scheduler.fortnightDriveRest = TimeSpan.FromHours(90) - this.scheduler.fortnightDriveDone;
                    }

                    if (weekTime > this._lawSettings.DriveTime2Weeks)
                    {
                        infriEnd = weekStart.AddDays(14);
                        infriStart = weekStart;
                        var sum = TimeSpan.Zero;
                        var limitReached = false;
                        // The crossing point is found as in the weekly drive check, over 14 days.
                        foreach (var activity in this.DriveActivities)
                        {
                            if (activity.Activity == TraficActivity.enumActivity.Drive && (!activity.OutOfScope || this._lawSettings.IgnoreOutOfScopeTreatment) && activity.End >= weekStart)
                            {
                                sum += activity.Duration;
                                if (sum >= this._lawSettings.DriveTime2Weeks)
                                {
                                    if (!limitReached)
                                    {
                                        infriStart = activity.End + this._lawSettings.DriveTime2Weeks - sum;
                                    }

                                    limitReached = true;
                                }

                                infriEnd = activity.End;
                            }

                            if (activity.Start > weekStart.AddDays(14))
                            {
                                break;
                            }
                        }

                        if (infriEnd > weekStart.AddDays(14))
                        {
                            infriEnd = weekStart.AddDays(14);
                        }

                        // No range test is applied here, so every exceeding fortnight in the loop
                        // is reported. Over is fixed at 90 and PeriEnd is the second Sunday.
                        var infri = new Infringement(InfringementType.WeeklyInfringement, InfringementNumber.I11_Exceeded_double_week_drive_time, infriStart, infriEnd, weekTime, 0)
                        {
                            PeriStart = weekStart,
                            PeriEnd = weekStart.AddDays(13),
                            Over = 90f
                        };
                        infri.setInuryValue(this.LawSettings);
                        this.Calc.SetInfringementAmount(infri);
                        this.Infringements.Add(infri);
                    }
                }
            }

            // Collects long pauses for the scheduler's pause-before-week value.
            var weeklyRestActivities = new List<TraficActivity>();
            if (this._lawSettings.Law == Laws.USAmeneded)
            {
                return;
            }

            // Work weeks are cut at pauses of at least WeekBreakShort, starting from the widened
            // start. A long pause before any work sets the first week's start to its end.
            var workWeeks = new List<TraficActivity>();
            var workWeek = new TraficActivity(this.DisplayUTC, this.TimeZoneInfo);
            workWeek.StartUtc = DateTime.MinValue;
            foreach (var activity in this.DriveActivities)
            {
                if (activity.Start < this.infringementsStart)
                {
                    continue;
                }

                // The first non-pause activity opens the first work week.
                if (workWeek.StartUtc == DateTime.MinValue && activity.Activity != TraficActivity.enumActivity.Paus)
                {
                    workWeek.StartUtc = activity.StartUtc;
                }

                if (activity.Activity == TraficActivity.enumActivity.Paus && activity.Duration >= this._lawSettings.WeekBreakShort)
                {
                    weeklyRestActivities.Add(new TraficActivity(this.DisplayUTC, this.TimeZoneInfo) { StartUtc = activity.StartUtc, EndUtc = activity.EndUtc });
                    if (workWeek.StartUtc == DateTime.MinValue)
                    {
                        workWeek.StartUtc = activity.EndUtc;
                    }
                    else
                    {
                        // A long pause closes the current work week at its start and opens the
                        // next one at its end.
                        workWeek.EndUtc = activity.StartUtc;
                        workWeeks.Add(workWeek);
                        workWeek = new TraficActivity(this.DisplayUTC, this.TimeZoneInfo) { StartUtc = activity.EndUtc };
                    }
                }
            }

            this.scheduler.weeklyLongDone = TimeSpan.Zero;
            this.scheduler.weeklyLongRest = TimeSpan.Zero;
            if (workWeeks.Count > 0 && this.WeeklyRests.Count > 0)
            {
                var lastWorkWeek = workWeeks[workWeeks.Count - 1];
                // The latest weekly rest that ends no later than the start of the last closed work
                // week.
                this.scheduler.LastWeeklyRest = this.WeeklyRests.OrderByDescending(x => x.Start).FirstOrDefault(x => x.End <= lastWorkWeek.Start);
            }

            var currentWorkWeekStart = DateTime.MinValue;
            foreach (var week in workWeeks)
            {
                // For the work week containing the last data time, the scheduler gets the elapsed
                // time and what remains of 144 hours; for example, 100 hours elapsed leaves 44.
                if (this.scheduler.lastDataTime >= week.Start && this.scheduler.lastDataTime <= week.End)
                {
                    this.scheduler.weeklyLongDone = this.scheduler.lastDataTime - week.Start;
                    this.scheduler.weeklyLongRest = TimeSpan.FromHours(144) - this.scheduler.weeklyLongDone;
                    currentWorkWeekStart = week.Start;
                }
            }

            foreach (var rest in weeklyRestActivities)
            {
                // The long pause that ended exactly when the current work week began is the rest
                // before the week.
                if (currentWorkWeekStart == rest.End)
                {
                    this.scheduler.weeklyLongPauseBefore = rest.Duration;
                }
            }

            // Gap check between consecutive weekly rests, skipped for the Swiss laws and when
            // fewer than two rests exist.
            if (this._lawSettings.Law != Laws.LawSwitzerland && this._lawSettings.Law != Laws.LawSwitzerland2021 && this.WeeklyRests.Count >= 2)
            {
                // The first weekly rest only provides a reference point; its end is used. The gap
                // check therefore begins at the second rest.
                var previousRestEnd = this.WeeklyRests.First().End;
                // The first weekly rest only provides a reference point; its end is used, and the
                // gap check begins at the second rest.
                for (int i = 1; i < this.WeeklyRests.Count; i++)
                {
                    var rest = this.WeeklyRests[i];
                    // Rests of 24 hours or less are neither tested nor used as the new reference.
                    if (rest.TotalDuration.TotalHours <= 24)
                    {
                        continue;
                    }

                    // A gap above BetweenWeekBreak is reported unless the 12 days after the
                    // previous rest are a valid international bus trip. A reference before the
                    // year 1900 is treated as no reference.
                    if (previousRestEnd > new DateTime(1900, 1, 1) && rest.Start - previousRestEnd > this._lawSettings.BetweenWeekBreak && !LawInterpretation.isValidBusInternational(this.Events, previousRestEnd, previousRestEnd.AddDays(12), false, this.TimeZoneInfo))
                    {
                        // Overtime is the whole gap, not the excess. For example, with 144 hours
                        // allowed and a 170-hour gap, Overtime is 170 hours and the infringement
                        // starts 144 hours after the previous rest ended.
                        var overtime = rest.Start - previousRestEnd;
                        var infri = new Infringement(
                            InfringementType.WeeklyInfringement,
                            InfringementNumber.I13_Exceeded_week_duration,
                            previousRestEnd.AddHours(this._lawSettings.BetweenWeekBreak.TotalHours).ToDisplaytime(false, this.TimeZoneInfo),
                            rest.Start.ToDisplaytime(false, this.TimeZoneInfo),
                            overtime,
                            0)
                        {
                            PeriStart = previousRestEnd.ToDisplaytime(false, this.TimeZoneInfo),
                            PeriEnd = rest.Start.ToDisplaytime(false, this.TimeZoneInfo),
                            Overtime2 = TimeSpan.Zero,
                            Peri2Start = rest.End.ToDisplaytime(false, this.TimeZoneInfo),
                            Over = (float)this._lawSettings.BetweenWeekBreak.TotalHours
                        };

                        // Finds the longest pause inside the gap, shown as Overtime2 with its
                        // start in Peri2Start.
                        var longestPause = TimeSpan.Zero;
                        var longestPauseStart = DateTime.MinValue;
                        foreach (var activity in this.DriveActivities)
                        {
                            if (activity.StartUtc > previousRestEnd && activity.Activity == TraficActivity.enumActivity.Paus && activity.Duration > longestPause)
                            {
                                longestPause = activity.Duration;
                                longestPauseStart = activity.Start;
                            }

                            // Activities are in time order, so the scan stops at the first one
                            // that ends at or after the next rest's start.
                            if (activity.EndUtc >= rest.Start)
                            {
                                break;
                            }
                        }

                        if (longestPause > TimeSpan.Zero)
                        {
                            infri.Overtime2 = longestPause;
                            infri.Peri2Start = longestPauseStart;
                        }

                        infri.setInuryValue(this.LawSettings);
                        this.Calc.SetInfringementAmount(infri);
                        this.Infringements.Add(infri);
                    }

                    // The reference only advances on rests longer than 24 hours, so short rests do
                    // not restart the count.
                    previousRestEnd = rest.End;
                }
            }

            // The remaining checks apply only to the ChArv2 law.
            if (!this._lawSettings.IsChArv2Law())
            {
                return;
            }

            foreach (var week in workWeeks)
            {
                // A work week of 12 days or more is reported from its twelfth day to its end.
                if ((week.End - week.Start).TotalDays >= 12)
                {
                    var infri = new Infringement(InfringementType.WeeklyInfringement, InfringementNumber.I13_Exceeded_week_duration, week.Start.AddDays(12), week.End, week.Duration, 0)
                    {
                        PeriStart = week.Start,
                        PeriEnd = week.End
                    };
                    infri.setInuryValue(this.LawSettings);
                    this.Calc.SetInfringementAmount(infri);
                    this.Infringements.Add(infri);
                }

                // For an employed driver, a work week whose end lies more than one ISO week number
                // after its start is reported with the WoRZ text and 35 hours in Overtime2.
                if (!this._driver_is_selfdriver && TimeUtils.GetIso8601WeekOfYear(week.End.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo)) - TimeUtils.GetIso8601WeekOfYear(week.Start.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo)) > 1)
                {
                    var infri = new Infringement(InfringementType.WeeklyInfringement, InfringementNumber.DriveTimePeriodContinouslyExceeded, week.Start, week.End, TimeSpan.FromHours(0), 0)
                    {
                        PeriStart = week.Start,
                        PeriEnd = week.End,
                        Overtime2 = TimeSpan.FromHours(35),
                        AdditionalText = "WoRZ"
                    };
                    // A work week beginning on a Monday is searched from the Tuesday; the
                    // infringement covers the seven days from the Monday GetNextWeekday returns.
                    var searchStart = week.Start.DayOfWeek != DayOfWeek.Monday ? week.Start : week.Start.AddDays(1);
                    infri.Start = searchStart.Date.GetNextWeekday(DayOfWeek.Monday);
                    infri.End = infri.Start.AddDays(7);
                    infri.setInuryValue(this.LawSettings);
                    this.Calc.SetInfringementAmount(infri);
                    this.Infringements.Add(infri);
                }
            }
        }

        /// <summary>
        /// The drive periods of a day.
        /// </summary>
        /// <param name="day">
        /// The day.
        /// </param>
        /// <returns>
        /// The drive periods clipped to the day.
        /// </returns>
        public List<TraficActivity> DisplayDrivePeriods(DateTime day)
        {
            var periods = new List<TraficActivity>();
            foreach (var peri in this.Periods)
            {
                // Each period is clipped to the day; periods for which CloneWithinDay yields null
                // are left out.
                var clone = peri.CloneWithinDay(day);
                if (clone != null)
                {
                    periods.Add(clone);
                }
            }

            return periods;
        }

        /// <summary>
        /// The out of scope periods of a day.
        /// </summary>
        /// <param name="day">
        /// The day.
        /// </param>
        /// <returns>
        /// The out of scope periods clipped to the day.
        /// </returns>
        public List<TraficActivity> DaysOutOfScopePeriods(DateTime day)
        {
            var periods = new List<TraficActivity>();
            foreach (var activity in this.OutOfScopeActivities)
            {
                var clone = activity.CloneWithinDay(day);
                if (clone != null)
                {
                    // An out-of-scope span without a start is shown as a zero-length mark at its
                    // clipped end.
                    if (activity.StartUtc == DateTime.MinValue)
                    {
                        clone.StartUtc = clone.EndUtc;
                    }

                    periods.Add(clone);
                }
            }

            return periods;
        }

        /// <summary>
        /// The time overlap marks of a day.
        /// </summary>
        /// <param name="day">
        /// The day.
        /// </param>
        /// <returns>
        /// The time overlap marks.
        /// </returns>
        public List<TraficActivity> DaysTimeOverlapMarks(DateTime day)
        {
            var marks = new List<TraficActivity>();
            foreach (var overlap in this.TimeOverlaps)
            {
                var clone = overlap.CloneWithinDay(day);
                if (clone != null)
                {
                    // Overlaps are shown as one-hour marks starting at the overlap itself, not at
                    // the clipped start.
                    clone.EndUtc = overlap.StartUtc.AddHours(1);
                    marks.Add(clone);
                }
            }

            return marks;
        }

        /// <summary>
        /// The team driven activities of a day.
        /// </summary>
        /// <param name="day">
        /// The day.
        /// </param>
        /// <returns>
        /// The team driven activities.
        /// </returns>
        public List<TraficActivity> DaysTeamDrive(DateTime day)
        {
            var teamDrive = new List<TraficActivity>();
            foreach (var activity in this.TeamDriven)
            {
                // Returns the original activities, unclipped, for any overlap with the day.
                if (activity.End > day && activity.Start < day.AddDays(1))
                {
                    teamDrive.Add(activity);
                }
            }

            return teamDrive;
        }

        /// <summary>
        /// The drive periods within a date range.
        /// </summary>
        /// <param name="fromDate">
        /// The from date.
        /// </param>
        /// <param name="toDate">
        /// The to date.
        /// </param>
        /// <returns>
        /// The drive periods.
        /// </returns>
        public List<TraficActivity> DateRangeDrivePeriods(DateTime fromDate, DateTime toDate)
        {
            // AbsoluteEnd is applied to toDate, and a period matches when it ends after fromDate
            // and starts no later than that end.
            toDate = toDate.AbsoluteEnd();
            var periods = new List<TraficActivity>();
            foreach (var peri in this.Periods)
            {
                if (peri.End > fromDate && peri.Start <= toDate)
                {
                    // Copies are returned, so callers may change them without affecting Periods.
                    var copy = new TraficActivity(peri);
                    periods.Add(copy);
                }
            }

            return periods;
        }

        /// <summary>
        /// The drive periods of a day.
        /// </summary>
        /// <param name="day">
        /// The day.
        /// </param>
        /// <returns>
        /// The drive periods.
        /// </returns>
        public List<TraficActivity> DaysDrivePeriods(DateTime day)
        {
            // A one-day range, with the same overlap rule and copies as DateRangeDrivePeriods.
            return this.DateRangeDrivePeriods(day, day);
        }

        /// <summary>
        /// The used four and a half hour periods of a day.
        /// </summary>
        /// <param name="day">
        /// The day.
        /// </param>
        /// <returns>
        /// The periods clipped to the day.
        /// </returns>
        public List<TraficActivity> DaysFourAndAHalfPeriods(DateTime day)
        {
            var periods = new List<TraficActivity>();
            foreach (var peri in this._usedFourAndAHalfPeriods)
            {
                // A period starting before the day is clipped to start at the day and end at its
                // own end or midnight, whichever applies.
                if (peri.Start < day)
                {
                    if (peri.End >= day && peri.End < day.AddDays(1))
                    {
                        periods.Add(new TraficActivity(peri.Activity, day.ToUtctime(this.DisplayUTC, this.TimeZoneInfo), peri.EndUtc, this.DisplayUTC, this.TimeZoneInfo));
                    }
                    else if (peri.End > day.AddDays(1))
                    {
                        periods.Add(new TraficActivity(peri.Activity, day.ToUtctime(this.DisplayUTC, this.TimeZoneInfo), day.AddDays(1).ToUtctime(this.DisplayUTC, this.TimeZoneInfo), this.DisplayUTC, this.TimeZoneInfo));
                    }
                }
                else if (peri.Start >= day && peri.Start < day.AddDays(1))
                {
                    // A period starting within the day keeps its start and ends at its own end or
                    // the next midnight.
                    if (peri.End < day.AddDays(1))
                    {
                        periods.Add(new TraficActivity(peri.Activity, peri.StartUtc, peri.EndUtc, this.DisplayUTC, this.TimeZoneInfo));
                    }
                    else
                    {
                        periods.Add(new TraficActivity(peri.Activity, peri.StartUtc, day.AddDays(1).ToUtctime(this.DisplayUTC, this.TimeZoneInfo), this.DisplayUTC, this.TimeZoneInfo));
                    }
                }
            }

            return periods;
        }

        /// <summary>
        /// The infringements overlapping a day, clipped to the day.
        /// </summary>
        /// <param name="day">
        /// The day.
        /// </param>
        /// <returns>
        /// The infringements.
        /// </returns>
        public List<Infringement> GetInfringements(DateTime day)
        {
            var infringements = new List<Infringement>();
            foreach (var inf in this.Infringements)
            {
                // Infringements overlapping the day in any way are copied, with a subset of
                // fields, and clipped.
                if (inf.End > day && inf.Start < day.AddDays(1))
                {
                    var copy = new Infringement
                    {
                        Number = inf.Number,
                        Overtime = inf.Overtime,
                        Overtime2 = inf.Overtime2,
                        Overtime3 = inf.Overtime3,
                        Overtime4 = inf.Overtime4,
                        BigPausTime = inf.BigPausTime,
                        Type = inf.Type,
                        CountOcurrences = inf.CountOcurrences,
                        ShowDetail = inf.ShowDetail,
                        AdditionalText = inf.AdditionalText
                    };
                    if (inf.End > day)
                    {
                        copy.End = inf.End;
                    }

                    if (inf.Start < day.AddDays(1))
                    {
                        copy.Start = inf.Start;
                    }

                    // For example, an infringement from 22:00 the previous day to 02:00 becomes
                    // 00:00–02:00.
                    if (copy.Start < day)
                    {
                        copy.Start = day;
                    }

                    if (copy.End > day.AddDays(1))
                    {
                        copy.End = day.AddDays(1);
                    }

                    // ExactPoint is copied unclipped, so it may lie outside the day.
                    copy.ExactPoint = inf.ExactPoint;
                    infringements.Add(copy);
                }
            }

            return infringements;
        }

        /// <summary>
        /// The infringements starting on a day.
        /// </summary>
        /// <param name="day">
        /// The day.
        /// </param>
        /// <returns>
        /// The infringements.
        /// </returns>
        public List<Infringement> DaysInfringements(DateTime day)
        {
            var daysInfringements = new List<Infringement>();
            // Single-day form of the range method, with a new list.
            return this.DaysInfringements(day, day, daysInfringements);
        }

        /// <summary>
        /// The infringements starting within a day range.
        /// </summary>
        /// <param name="day">
        /// The first day.
        /// </param>
        /// <param name="dayTo">
        /// The last day.
        /// </param>
        /// <param name="daysInfringements">
        /// The list the infringements are added to.
        /// </param>
        /// <returns>
        /// The infringements.
        /// </returns>
        public List<Infringement> DaysInfringements(DateTime day, DateTime dayTo, List<Infringement> daysInfringements)
        {
            foreach (var inf in this.Infringements)
            {
                // Selected by start time only: from day through the end of dayTo. Infringements
                // that start earlier and run into the range are not included.
                if (inf.Start >= day && inf.Start < dayTo.AddDays(1))
                {
                    // The copy carries amounts, blind-out flags and severity, so reports can
                    // filter without touching the originals.
                    var copy = new Infringement
                    {
                        Number = inf.Number,
                        Overtime = inf.Overtime,
                        Overtime2 = inf.Overtime2,
                        Overtime3 = inf.Overtime3,
                        Overtime4 = inf.Overtime4,
                        BigPausTime = inf.BigPausTime,
                        WrMax1 = inf.WrMax1,
                        WrMax2 = inf.WrMax2,
                        Type = inf.Type,
                        CountOcurrences = inf.CountOcurrences,
                        Start = inf.Start,
                        End = inf.End,
                        ExactPoint = inf.ExactPoint,
                        AdditionalText = inf.AdditionalText,
                        Over = inf.Over,
                        InfriAmount = inf.InfriAmount,
                        BlindOutBase = inf.BlindOutBase,
                        BlindOutOverride = inf.BlindOutOverride,
                        Amount = inf.Amount,
                        SeverityClass = inf.SeverityClass
                    };
                    daysInfringements.Add(copy);
                }
            }

            return daysInfringements;
        }

        /// <summary>
        /// The activity times of a day.
        /// </summary>
        public void CalcDayTimes(DateTime day, out TimeSpan driveTime, out TimeSpan standByTime, out TimeSpan workTimeCard, out TimeSpan workTimeTima, out TimeSpan workTime, out TimeSpan totalWorkTime)
        {
            TimeSpan addonDrive, addonWork, addonStandby;
            // Time between the last event and the download is added only on the download day and
            // only to the activity of that last event.
            this.CalcAddOnTimesForGapBetweenLastEventAndDownloadTime(day, out addonDrive, out addonWork, out addonStandby);
            driveTime = this.Duration(TraficActivity.enumActivity.Drive, day, day.AddDays(1), null, this.TimeZoneInfo) + addonDrive;
            standByTime = this.Duration(TraficActivity.enumActivity.Standby, day, day.AddDays(1), null, this.TimeZoneInfo) + addonStandby;
            // Tima work is summed separately and added to card work.
            workTimeTima = DurationCalculation.TimaDurationUtc(this.DriveActivities, day, day.AddDays(1));
            workTimeCard = this.Duration(TraficActivity.enumActivity.Work, day, day.AddDays(1), null, this.TimeZoneInfo) + addonWork;
            workTime = workTimeCard + workTimeTima;
            totalWorkTime = driveTime + workTime;
            // Standby counts as work only when the law settings say so.
            if (this.LawSettings.StandbyIsWork)
            {
                totalWorkTime = totalWorkTime + standByTime;
            }
        }

        /// <summary>
        /// The activity times within an activity.
        /// </summary>
        public void CalcActivityTimes(TraficActivity activity, TimeSpan addonDrive, TimeSpan addonWork, TimeSpan addonStandby, out TimeSpan driveTime, out TimeSpan standByTime, out TimeSpan workTime, out TimeSpan totalWorkTime, out TimeSpan pause)
        {
            // Like CalcDayTimes, but bounded by the activity's UTC span, with add-on times
            // supplied by the caller.
            driveTime = this.DurationUtc(TraficActivity.enumActivity.Drive, activity.StartUtc, activity.EndUtc) + addonDrive;
            workTime = this.DurationUtc(TraficActivity.enumActivity.Work, activity.StartUtc, activity.EndUtc) + addonWork;
            standByTime = this.DurationUtc(TraficActivity.enumActivity.Standby, activity.StartUtc, activity.EndUtc) + addonStandby;
            totalWorkTime = driveTime + workTime;
            if (this.LawSettings.StandbyIsWork)
            {
                totalWorkTime = totalWorkTime + standByTime;
            }

            // Pause time is returned separately and is never part of the total work time.
            pause = this.DurationUtc(TraficActivity.enumActivity.Paus, activity.StartUtc, activity.EndUtc);
        }

        /// <summary>
        /// The add-on times for the gap between the last event and the download time.
        /// </summary>
        public void CalcAddOnTimesForGapBetweenLastEventAndDownloadTime(DateTime day, out TimeSpan addonDrive, out TimeSpan addonWork, out TimeSpan addonStandby)
        {
            addonDrive = addonWork = addonStandby = TimeSpan.Zero;
            // Only the download day gets add-on time; on other days all three stay zero.
            if (this.scheduler.downloadTime.Date != day)
            {
                return;
            }

            if (this.scheduler.lastEventBeforeDownload.IsDrive)
            {
                // For example, a last drive event at 14:20 and a download at 15:00 add 40 minutes
                // of driving.
                addonDrive = this.scheduler.downloadTime - this.scheduler.lastEventBeforeDownload.DateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                return;
            }

            if (this.scheduler.lastEventBeforeDownload.IsWork)
            {
                addonWork = this.scheduler.downloadTime - this.scheduler.lastEventBeforeDownload.DateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
                return;
            }

            if (this.scheduler.lastEventBeforeDownload.IsStandby)
            {
                addonStandby = this.scheduler.downloadTime - this.scheduler.lastEventBeforeDownload.DateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
            }
        }

        /// <summary>
        /// The check messages.
        /// </summary>
        /// <param name="fromDateTime">
        /// The from date time.
        /// </param>
        /// <param name="toDateTime">
        /// The to date time.
        /// </param>
        protected void CheckMessages(DateTime fromDateTime, DateTime toDateTime)
        {
            // The end is moved one day forward so that events on the last requested day are
            // included.
            toDateTime = toDateTime.AddDays(1);
            foreach (Event ev in this.Events)
            {
                if (ev.DateTime < fromDateTime || ev.DateTime > toDateTime)
                {
                    continue;
                }

                switch (ev.EventSubType)
                {
                    case EventSubtypes.VuEvent:
                    case EventSubtypes.VuFault:
                        {
                            // VU events and faults with fewer than two fields give null and are
                            // not added.
                            var infri = this.GetVuFaultOrEventInfringement(ev);
                            if (infri != null)
                            {
                                this.Infringements.Add(infri);
                            }

                            break;
                        }

                    case EventSubtypes.DiskFaultMessage:
                        // Disc faults, overspeeding and manual entries always produce an
                        // infringement.
                        this.Infringements.Add(this.GetDiskFaultMessageInfringement(ev));
                        break;

                    case EventSubtypes.OverSpeeding:
                        this.Infringements.Add(this.GetOverSpeedingEventInfringement(ev));
                        break;

                    case EventSubtypes.ManualInfraction:
                        this.Infringements.Add(this.GetManualInfractionInfringement(ev));
                        break;
                }
            }
        }

        private Infringement GetVuFaultOrEventInfringement(Event eve)
        {
            // Value must hold at least a code and a text, separated by semicolons.
            var values = eve.Value.Split(';');
            if (values.Length < 2)
            {
                return null;
            }

            var eventTime = eve.DateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
            EventFaultType? faultType = null;
            // A first field that does not parse as a byte leaves the fault type unknown, which
            // leads to a technical I22 entry.
            if (byte.TryParse(values[0], out var faultCode))
            {
                faultType = (EventFaultType)faultCode;
            }

            Infringement infri;
            // Invalid-card insertion, an unclosed last card session, motion data errors and codes
            // 16 through 47 count as manipulation indications; all other codes are technical
            // errors.
            if (faultType.HasValue
                && (faultType.Value == EventFaultType.Insertion_of_a_non_valid_card
                    || faultType.Value == EventFaultType.Last_card_session_not_correctly_closed
                    || faultType.Value == EventFaultType.Motion_data_error
                    || ((int)faultType.Value >= 16 && (int)faultType.Value <= 47)))
            {
                infri = new Infringement(InfringementType.ManipulationIndications, InfringementNumber.ManipulationIndication, eventTime, eventTime);
            }
            else
            {
                infri = new Infringement(InfringementType.Technical, InfringementNumber.I22_Tachograph_error, eventTime, eventTime);
            }

            // The text holds the raw code, the second field and, when the code parsed, the fault
            // text.
            infri.AdditionalText = values[0] + "; " + values[1] + ";" + (faultType.HasValue ? EventTexts.EventFaultText(faultType.Value) : "");
            // An optional third field gives Over; if it is missing or not a number, Over is 0.
            if (values.Length >= 3 && float.TryParse(values[2], out var over))
            {
                infri.Over = over;
            }
            else
            {
                infri.Over = 0f;
            }

            infri.setInuryValue(this.LawSettings);
            // Calc can be null here only if this runs before CommonInit; the amount is then left
            // unset.
            if (this.Calc != null)
            {
                this.Calc.SetInfringementAmount(infri);
            }

            return infri;
        }

        private Infringement GetOverSpeedingEventInfringement(Event eve)
        {
            // Start is the event time. End is overwritten with field two read as seconds since the
            // Unix epoch.
            var infri = new Infringement(InfringementType.SpeedInfringement, InfringementNumber.I21_Speed_infringement, eve.DateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo), eve.DateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo));
            var values = eve.Value.Split(';');
            // Value needs at least four semicolon-separated fields, with numeric second and third
            // fields, or Convert or the index throws. For example, fields 1000 and 1600 give Over
            // 600.
            long over = Convert.ToInt64(values[2]) - Convert.ToInt64(values[1]);
            infri.End = new DateTime(1970, 1, 1).AddSeconds(Convert.ToDouble(values[2])).ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
            infri.AdditionalText = values[3];
            infri.Over = over;
            infri.setInuryValue(this.LawSettings);
            infri.SetEventSourceId(eve);
            this.Calc?.SetInfringementAmount(infri);
            return infri;
        }

        private Infringement GetDiskFaultMessageInfringement(Event eve)
        {
            // The first two characters, parsed as an integer plus 50, give the infringement
            // number; for example, "03" gives 53.
            var number = (InfringementNumber)(50 + Convert.ToInt32(eve.Value.Substring(0, 2)));
            var infri = new Infringement(InfringementType.AnalogDisk, number, eve.DateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo), eve.DateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo));
            if (number == InfringementNumber.DiskFaultOther)
            {
                // Only the "other" disc fault keeps the text from the fourth character on.
                infri.AdditionalText = eve.Value.Substring(3);
            }

            infri.setInuryValue(this.LawSettings);
            this.Calc.SetInfringementAmount(infri);
            return infri;
        }

        private Infringement GetManualInfractionInfringement(Event eve)
        {
            // AdditionalText combines the event's comment and its whole raw value.
            var infri = new Infringement(InfringementType.General, InfringementNumber.I67_Additional_infringement, eve.DateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo), eve.DateTime.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo))
            {
                AdditionalText = eve.Comment + ";" + eve.Value
            };
            var values = eve.Value.Split(';');
            // Field 0 is the TB number, field 1 the amount, field 2 the points, field 4 the
            // careless flag and field 5 the end; field 3 is not read. Unparsable fields are
            // skipped.
            infri.TBNumber = values[0];
            if (values.Length >= 2 && double.TryParse(values[1], out var amount))
            {
                infri.InfriAmount = amount;
            }

            if (values.Length >= 3 && int.TryParse(values[2], out var points))
            {
                infri.Points = points;
            }

            if (values.Length >= 5 && bool.TryParse(values[4], out var careless))
            {
                infri.Careless = careless;
            }

            if (values.Length >= 6 && DateTime.TryParse(values[5], out var end))
            {
                infri.End = end.ToDisplaytime(this.DisplayUTC, this.TimeZoneInfo);
            }

            // Marked as manual; the amount comes from the entry itself, not from Calc.
            infri.Infrikind = InfringementKind.Manual;
            return infri;
        }

        #endregion

        private void DetectionOfSelfDriverFlag(long ixDriver, LawSettings lawSettings, DateTime validationStart, DateTime validationEnd)
        {
            // Runs only for a driver not already marked self-driver, under ChArv1 law with
            // detection enabled.
            if (!this._driver_is_selfdriver && lawSettings.IsChArv1Law() && this._lawSettings.DetectForeignDriversByVehicleCountryCode)
            {
                var codeToDetect = this._lawSettings.VehicleCountryCodeToDetectForeignDriversByVehicle;
                // A driver who has not driven a vehicle from the configured country is switched to
                // self-driver, and the detection flag is set as well.
                this.DriverSelfdriverDetected = this._driver_is_selfdriver = !HasDriverDrivenVehicleFromCountry(ixDriver, codeToDetect, validationStart, validationEnd.AddDays(1));
            }
        }

        private bool HasDriverDrivenVehicleFromCountry(long ixDriver, string countryCode, DateTime validationStart, DateTime validationEnd)
        {
            // An empty or unparsable country code falls back to CH.
            if (string.IsNullOrEmpty(countryCode) || !Enum.TryParse<NationNumeric>(countryCode, true, out var country))
            {
                country = NationNumeric.CH;
            }

            var driverHasDrivenCountryVehicle = false;
            var driverHasCardEvent = false;

            foreach (var peri in this.UsagePeriods)
            {
                // Relies on UsagePeriods being sorted by start, so it stops at the first period
                // starting at or after the end.
                if (peri.Start >= validationEnd)
                {
                    break;
                }

                if (peri.Start < validationStart)
                {
                    continue;
                }
                             
                // Periods without a resolved driver are counted as the driver's own.
                if (peri.Driver == null || peri.Driver.IxDriver == ixDriver)
                {
                    driverHasCardEvent = true;

                    if (peri.VehicleIdentification == null)
                    {
                        continue;
                    }

                    // The first byte of the vehicle identification is compared with the country's
                    // numeric value. Disc periods, whose identification starts with "TACHODISC",
                    // also count as a vehicle from the country.
                    if (peri.VehicleIdentification[0] == (int)country || Encoding.ASCII.GetString(peri.VehicleIdentification).StartsWith("TACHODISC"))
                    {
                        driverHasDrivenCountryVehicle = true;
                        break;
                    }
                }
            }

            if (driverHasCardEvent)
            {
                // A driver with no card period in range returns true, so no self-driver switch
                // happens.
                return driverHasDrivenCountryVehicle;
            }

            return true;
        }

        protected static TimeSpan ToSpan(double minutes)
        {
            // Minute count to TimeSpan helper for derived classes.
            return TimeSpan.FromMinutes(minutes);
        }

        /// <summary>
        ///   The day driving time, pause time, work time, total work time, overnight time and driver actuator for the specified day.
        /// </summary>
        /// <param name="day">
        ///   Day for periods computation.
        /// </param>
        /// <returns>
        ///   The periods of use of the car by multiple affected drivers during the day.
        /// </returns>
        public PeriodActivityCollection DisplayVehicles(DateTime day)
        {
            // Same result as DisplayDrivers; both include every non-trivial period that touches
            // the day.
            return this.DisplayPeriodsOfDay(day, false);
        }

        /// <summary>
        ///   The day driving time, pause time, work time, total work time, overnight time and driver actuator for the specified day.
        /// </summary>
        /// <param name="day">
        ///   Day for periods computation.
        /// </param>
        /// <returns>
        ///   The periods of use of the car by multiple affected drivers during the day.
        /// </returns>
        public PeriodActivityCollection DisplayVehiclesStartingOnDay(DateTime day)
        {
            // Same as DisplayVehicles, but only periods starting on the day.
            return this.DisplayPeriodsOfDay(day, true);
        }

        /// <summary>
        ///   The day driving time, pause time, work time, total work time, overnight time and driver actuator for the specified day.
        /// </summary>
        /// <param name="day">
        ///   Day for periods computation.
        /// </param>
        /// <returns>
        ///   The periods of use of the car by multiple affected drivers during the day.
        /// </returns>
        public PeriodActivityCollection DisplayDrivers(DateTime day)
        {
            return this.DisplayPeriodsOfDay(day, false);
        }

        /// <summary>
        ///   The day driving time, pause time, work time, total work time, overnight time and driver actuator for the specified day.
        /// </summary>
        /// <param name="day">
        ///   Day for periods computation.
        /// </param>
        /// <returns>
        ///   The periods of use of the car by multiple affected drivers during the day.
        /// </returns>
        public PeriodActivityCollection DisplayDriversStartingOnDay(DateTime day)
        {
            return this.DisplayPeriodsOfDay(day, true);
        }

        /// <summary>
        /// The day driver list.
        /// </summary>
        /// <param name="day">
        /// The day.
        /// </param>
        /// <returns>
        /// The drivers of the day.
        /// </returns>
        public HashSet<Driver> DayDriverList(DateTime day)
        {
            // A HashSet, so each Driver appears at most once per day, under Driver's own equality.
            var driverList = new HashSet<Driver>();
            foreach (var usagePeriod in this.UsagePeriods)
            {
                if (usagePeriod.Start >= day.AddDays(1))
                {
                    break;
                }

                if (usagePeriod.End < day)
                {
                    continue;
                }

                // Uses the same triviality filter as the joined and summary builders.
                if (usagePeriod.VuDataKm < 1 && usagePeriod.Drive.TotalMinutes < 1.2 && usagePeriod.DriverActuator == null)
                {
                    continue;
                }

                if (usagePeriod.Driver != null)
                {
                    driverList.Add(usagePeriod.Driver);
                }
            }

            return driverList;
        }

        /// <summary>
        ///   The activities of the current day.
        /// </summary>
        /// <param name="day">
        ///   Day for periods computation.
        /// </param>
        /// <returns>
        ///   The periods of use of the car by multiple affected drivers during the day.
        /// </returns>
        private PeriodActivityCollection DisplayPeriodsOfDay(DateTime day, bool onlyPeriodsStartingOnDay)
        {
            var vehicleUsagePeriodsForDay = new PeriodActivityCollection();
            foreach (var usagePeriod in this.UsagePeriods)
            {
                // Assumes UsagePeriods sorted by start; the loop stops at the first period
                // starting after the day.
                if (usagePeriod.Start >= day.AddDays(1))
                {
                    break;
                }

                if (usagePeriod.End < day)
                {
                    continue;
                }

                if (usagePeriod.VuDataKm < 1 && usagePeriod.Drive.TotalMinutes < 1.2 && usagePeriod.DriverActuator == null)
                {
                    continue;
                }

                // With onlyPeriodsStartingOnDay false, periods that started earlier but end on or
                // after the day are included too.
                if (!onlyPeriodsStartingOnDay)
                {
                    vehicleUsagePeriodsForDay.Add(usagePeriod);
                }
                else if (usagePeriod.Start >= day)
                {
                    vehicleUsagePeriodsForDay.Add(usagePeriod);
                }
            }

            return vehicleUsagePeriodsForDay;
        }

        public PeriodActivityCollection DisplayJoinedPeriodsStartingOnDay(DateTime day)
        {
            var vehicleUsagePeriodsForDay = new PeriodActivityCollection();
            // Joined periods are not filtered for triviality again, because
            // AssignUsagePeriodsJoined already dropped those.
            foreach (var usagePeriod in this.UsagePeriodsJoined)
            {
                if (usagePeriod.Start >= day.AddDays(1))
                {
                    break;
                }

                if (usagePeriod.Start < day)
                {
                    continue;
                }

                vehicleUsagePeriodsForDay.Add(usagePeriod);
            }

            return vehicleUsagePeriodsForDay;
        }

        /// <summary>
        ///   The activities per cards within a time range.
        /// </summary>
        /// <param name="start">
        ///   Start day.
        /// </param>
        /// <param name="end">
        ///   End day.
        /// </param>
        /// <returns>
        ///   The periods of use of the car by multiple affected drivers during the time.
        /// </returns>
        public PeriodActivityCollection DisplayVehiclesSummary(DateTime start, DateTime end)
        {
            // Vehicle-grouped summary; noDatabase is passed as false, but driver lookup only
            // happens for driver grouping.
            return this.DisplaySummary(start, end, false, false);
        }

        /// <summary>
        ///   The activities per driver cards within a time range.
        /// </summary>
        /// <param name="start">
        ///   Start day.
        /// </param>
        /// <param name="end">
        ///   End day.
        /// </param>
        /// <returns>
        ///   The periods of use of the driver cards during the time.
        /// </returns>
        public PeriodActivityCollection DisplayDriversSummary(DateTime start, DateTime end, bool noDatabase = false)
        {
            // Driver-grouped summary. noDatabase true builds each Driver from the actuator name
            // instead of calling RetrieveDriverByActuatorsIdentificationsFromDss.
            return this.DisplaySummary(start, end, true, noDatabase);
        }

        private void ClearSummary()
        {
            // Resets the cache so the next DisplaySummary call recomputes, even for the same
            // range.
            this._summary.Clear();
            this._summaryStart = DateTime.MinValue;
            this._summaryEnd = DateTime.MinValue;
        }

        /// <summary>
        ///   Get the drivers driving times for a specific time range.
        /// </summary>
        /// <param name="start">
        ///   Start day.
        /// </param>
        /// <param name="end">
        ///   End day.
        /// </param>
        /// <param name="ofDrivers">
        ///   A value indicating whether get drivers usage only.
        /// </param>
        /// <param name="noDatabase"></param>
        /// <returns>
        ///   The driving times of the drivers.
        /// </returns>
        private PeriodActivityCollection DisplaySummary(DateTime start, DateTime end, bool ofDrivers, bool noDatabase)
        {
            // A repeated call with the same range and grouping returns the same collection object,
            // not a copy.
            if (this._summaryStart == start && this._summaryEnd == end && this._summaryOfDrivers == ofDrivers)
            {
                return this._summary;
            }
            this._summary.Clear();

            this._summaryStart = start;
            this._summaryEnd = end;
            this._summaryOfDrivers = ofDrivers;

            for (var num = 0; num < this.UsagePeriods.Count; num++)
            {
                var usagePeriod = this.UsagePeriods[num];
                // Periods starting up to one day after end are still included, so the last day is
                // complete.
                if (usagePeriod.Start > end.AddDays(1))
                {
                    break;
                }

                if (usagePeriod.Start < start)
                {
                    continue;
                }

                // A period with an open end or start is attached to the nearest earlier period
                // that has at least one known bound, provided driver or vehicle match; otherwise
                // it is dropped.
                if (usagePeriod.NoStart || usagePeriod.NoEnd)
                {
                    for (int i = num - 1; i >= 0; i--)
                    {
                        var periodBefore = this.UsagePeriods[i];
                        if (periodBefore.NoStart && periodBefore.NoEnd)
                        {
                            continue;
                        }

                        PeriodActivity tkBase = null;
                        if (!IsSameDriverOrVehicleInPeriod(usagePeriod, periodBefore, ofDrivers))
                        {
                            break;
                        }

                        // Finds the summary entry for that earlier period, or creates one for it,
                        // then applies Expand with the open period.
                        foreach (var tk in this._summary)
                        {
                            if (IsSameDriverOrVehicleInPeriod(periodBefore, tk, ofDrivers))
                            {
                                tkBase = tk;
                                break;
                            }
                        }

                        if (tkBase == null)
                        {
                            tkBase = this.AddNewPeriodToCollection(this._summary, periodBefore, ofDrivers, noDatabase);
                        }

                        tkBase.Expand(usagePeriod);
                        break;
                    }
                }
                else if (usagePeriod.VuDataKm >= 1 || usagePeriod.Drive.TotalMinutes >= 1.2 || usagePeriod.DriverActuator != null)
                {
                    this.AddNewOrExpandUsagePeriodInCollection(this._summary, usagePeriod, ofDrivers, noDatabase);
                }
            }

            return this._summary;
        }

        /// <summary>
        /// Groups by driver or vehicle. The first matching summary entry gets Expand applied, and a
        /// new entry is added when none matches.
        /// </summary>
        private PeriodActivity AddNewOrExpandUsagePeriodInCollection(PeriodActivityCollection periodActivities, PeriodActivity usagePeriod, bool ofDrivers, bool noDatabase)
        {
            PeriodActivity resultingPeriod = null;
            foreach (var periodActivity in periodActivities)
            {
                if (IsSameDriverOrVehicleInPeriod(usagePeriod, periodActivity, ofDrivers))
                {
                    resultingPeriod = periodActivity;
                    break;
                }
            }

            if (resultingPeriod == null)
            {
                resultingPeriod = this.AddNewPeriodToCollection(periodActivities, usagePeriod, ofDrivers, noDatabase);
            }
            else
            {
                resultingPeriod.Expand(usagePeriod);
            }

            return resultingPeriod;
        }

        private PeriodActivity AddNewPeriodToCollection(PeriodActivityCollection periodActivities, PeriodActivity usagePeriod, bool ofDrivers, bool noDatabase)
        {
            // The summary entry is built with the copy constructor from the usage period.
            var resultingPeriod = new PeriodActivity(usagePeriod);
            if (ofDrivers && resultingPeriod.DriverActuator != null)
            {
                if (noDatabase)
                {
                    // Without a database, a Driver with index -1 is named after the actuator and
                    // linked to its actuator.
                    resultingPeriod.Driver = new Driver(-1) { SurName = resultingPeriod.DriverActuator.Name, CardName = resultingPeriod.DriverActuator.Name };
                    resultingPeriod.Driver.Actuator = resultingPeriod.DriverActuator.Actuator;
                }
                else
                {
                    // Otherwise the virtual lookup decides; the base version returns the Driver
                    // already on the period.
                    resultingPeriod.Driver = this.RetrieveDriverByActuatorsIdentificationsFromDss(resultingPeriod.DriverActuator.IxActuator, resultingPeriod.Driver);
                }
            }

            periodActivities.Add(resultingPeriod);
            return resultingPeriod;
        }

        private bool IsSameDriverOrVehicleInPeriod(PeriodActivity usagePeriod1, PeriodActivity usagePeriod2, bool ofDrivers)
        {
            // && binds tighter than ||, so driver grouping compares actuators and vehicle grouping
            // compares vehicles.
            return ofDrivers && usagePeriod1.IsSameDriverActuator(usagePeriod2) || !ofDrivers && usagePeriod1.IsSameVehicle(usagePeriod2);
        }

        protected virtual Driver RetrieveDriverByActuatorsIdentificationsFromDss(long ixActuator, Driver defaultDriver)
        {
            // Base implementation for derived classes to override; it performs no lookup.
            return defaultDriver;
        }
    }
}
