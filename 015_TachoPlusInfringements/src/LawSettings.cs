/*
 * Builds, from the program-wide CommonSettings, the driving, rest and work-time limits and report
 * options that the infringement calculation uses for one law. The constructor settles the law,
 * either the one passed in or the stored default that GetDefaultLaw resolves. LoadParameter then
 * copies option values from the settings panes, assigns one base set of limits and overrides it
 * per law group. When the extended work-law option is on, it also reads per-law SpecificWorkLaw
 * entries. Afterwards the instance is binary-serialized and hashed with CRC64 into SettingsHash,
 * so fields marked NonSerialized never change that hash. The tariff definition, tariff name and
 * country text are built on first read and then cached, and static helpers sort Laws values into
 * EU, week-average and CH groups, resolving Laws.None to the stored default where they take
 * settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Common.Infringement;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Utils.KellermannCompareNetObjects;
using GaltaFen.DataContract.Infringements;
using System.Linq;
using DradeVik.Tplus.Common;
using TachoPlus.Licensing;
using TachoPlus.Infringements.DriverRules;

namespace TachoPlus.Infringements {
    /// <summary>
    /// This class should contain all legal driver work and driver rest time rules that are independent
    /// from the concrete driver.
    /// </summary>
    [Serializable]
    public class LawSettings: IPrimaryKeyString {

        /// <summary>
        /// Not serialized, so the foreign-driver options kept here and in the country-code field
        /// below never enter SettingsHash; callers read them through
        /// DetectForeignDriversByVehicleCountryCode.
        /// </summary>
        [NonSerialized]
        private bool _detectForeignDriversByVehicleCountryCode;

        /// <summary>
        /// The program-wide settings that every load step reads from; the constructor rejects null,
        /// and NonSerialized keeps this whole object graph out of the serialized bytes that
        /// SettingsHash is computed from.
        /// </summary>
        [NonSerialized()]
        private CommonSettings _settings;

        /// <summary>
        /// Settings structure of global settings
        /// </summary>
        public CommonSettings referenceSettings { get { return this._settings; } }

        /// <summary>
        /// Country code read from the law work-time pane together with the detection flag above;
        /// like that flag, it is not part of SettingsHash.
        /// </summary>
        [NonSerialized]
        private string _vehicleCountryCodeToDetectForeignDriversByVehicle;

        /// <summary>
        /// Vom Verwendeter Ländercode der Fahrzeuge für die Erkennung von Fremdfahrern nach Fahrzeugland
        /// </summary>
        public bool DetectForeignDriversByVehicleCountryCode { get { return this._detectForeignDriversByVehicleCountryCode; } }

        /// <summary>
        /// Vom Verwendeter Ländercode der Fahrzeuge für die Erkennung von Fremdfahrern nach Fahrzeugland
        /// </summary>
        public string VehicleCountryCodeToDetectForeignDriversByVehicle { get { return this._vehicleCountryCodeToDetectForeignDriversByVehicle; } }

        /// <summary>
        /// Takes a numeric law index and turns any negative value into 0, which the main
        /// constructor treats as no explicit law and resolves to the stored default. For example,
        /// -1 and 0 both end in GetDefaultLaw, while a positive index is cast to Laws as given.
        /// </summary>
        public LawSettings(CommonSettings settings, long driverLawIndex = -1) : this(settings, (Laws)(driverLawIndex < 0 ? 0 : driverLawIndex)) { }

        /// <summary>
        /// When set, LoadParameter forces CheckDriverPlaceOfEntryAgainsGps off; this flag itself is
        /// not serialized, but the property derived from it is, so it still affects SettingsHash.
        /// </summary>
        [NonSerialized]
        private bool _dontCalculateInfringementsThatDependsOnMapsDb;

        /// <summary>
        /// Per-number cache of rule names that SpecificWorkLawRuleName fills on first request; it
        /// stores the raw lookup result, the not-found marker included.
        /// </summary>
        [NonSerialized]
        private Dictionary<int, string> _specificWorkLawRuleNames = new Dictionary<int, string>();

        /// <summary>
        /// Default AT least 30 Minutes
        /// </summary>
        public readonly TimeSpan MinimumUninterruptedPauseBeforeAllowingAdditionalDriveTime = TimeSpan.FromMinutes(30);

        /// <summary>
        /// Liefert die Werte aus den unter Einstellungen festgelegten Werten.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="driverLaw">Falls nicht 0, Gesetz das für diese Instanz verwendet werden soll, sonst DefaultLawIndex; dieser Wert aus der database ist richtig (nicht zu verwechseln mit idx aus der combobox) </param>
        /// <param name="dontCalculateInfringementsThatDependsOnMapsDb">Betrifft nur der LawSettings-Parameter von <see cref="InfractionReportNew"/>
        /// Wenn true, werden solche Infringements besonders behandelt, die von der Bedienung der Karte abhängig sind.
        /// Andernfalls, wird implizit immer berechnet, sobald eine gps Positions-angabe gefunden wird.
        /// Dieser Parameter soll im develope mode in der Version Leute sein,
        /// und das damit die developer nicht ständig mal false und mal true von ShowInfringementsFromDependantPositions zurücksetzen müssen.
        /// </param>
        public LawSettings(CommonSettings settings, Laws driverLaw, bool dontCalculateInfringementsThatDependsOnMapsDb = false) {
            // Checked first because every later step, the static default-law lookup included,
            // dereferences settings.
            if (settings is null)
                throw new ArgumentNullException("Global settings reference required");
            // Stored before LoadParameter runs, because that method reads most values through
            // this._settings rather than through its parameter.
            this._settings = settings;
            // Must be stored before LoadParameter, which reads it to decide whether the GPS
            // place-of-entry check stays on.
            this._dontCalculateInfringementsThatDependsOnMapsDb = dontCalculateInfringementsThatDependsOnMapsDb;
            // A driverLaw of 0 means no explicit law, so the stored default is resolved; that
            // result is either a defined id above zero or one of two fixed fallback laws, whereas
            // a non-zero driverLaw is kept exactly as passed.
            if (driverLaw == 0) {
                Law = GetDefaultLaw(settings);
            }
            else {
                Law = driverLaw;
            }
            // Read before LoadParameter, whose last step uses it to apply the per-law
            // SpecificWorkLaw values for ARVInItaly, ARVInPortugal and ARVInSpain; this field is
            // serialized, so it is part of SettingsHash.
            _lawExtendedWork4002 = settings.ProgOptions.Law_extended_work_4002;
            // Law must already be set here, because LoadParameter derives LawName, the CH-specific
            // flags and every law-group override from it.
            LoadParameter(settings);
            // Computed only after LoadParameter, so the serialized snapshot holds the loaded
            // values. It is never recomputed, so later changes through public setters such as Law,
            // WorkTimeWeekly or the general options leave SettingsHash unchanged.
            this._settingsHash = BuildCrc64Checksum();
            // Assigned after the hash is built; the field is NonSerialized, so this order has no
            // effect on the hash.
            this.CompilerFlags = CompilationFlags.ToInstance();
            // The Mobilitypack start values depend on Law and are NonSerialized, so setting them
            // after the hash leaves the hash unchanged.
            this.InitLawApplicationDates();
        }

        /// <summary>
        /// Both Mobilitypack start values begin at DateTime.MinValue and stay there when the
        /// settings switch the date check off. Otherwise CH_ARV1_2011 gets its own fixed pair of
        /// start values and every other law shares a second pair. In each pair the border-crossing
        /// start is set separately from the general start.
        /// </summary>
        private void InitLawApplicationDates() {
            this.MobilitypackStart = DateTime.MinValue;
            this.MobilitypackBorderCrossingStart = DateTime.MinValue;
            // Reads _settings.Default, which is safe to reach here only because the constructor
            // has already stored a non-null settings reference.
            if (!_settings.Default.MobilitypackStartDisableDateCheck) {
                if (Law == Laws.CH_ARV1_2011) {
                    this.MobilitypackBorderCrossingStart = new DateTime(2022, 2, 2);
                    this.MobilitypackStart = new DateTime(2022, 1, 1);
                }
                else {
                    this.MobilitypackBorderCrossingStart = new DateTime(2022, 2, 22);
                    this.MobilitypackStart = new DateTime(2020, 10, 1);
                }
            }
        }

        #region General Options

        /// <summary>
        /// General options copied from the settings panes in LoadParameter. Their public setters
        /// let callers change them later, but SettingsHash keeps the value computed at
        /// construction.
        /// </summary>
        public bool integrateWorkTimeValidation { get; set; }
        public bool integrateDalyWorktime { get; set; }
        public bool addCheckDeparture { get; set; }
        public TimeSpan addCheckDepatureCheckMin { get; set; }
        public bool addCheckManualEntry { get; set; }
        public bool CheckMinManualEntryTolerance { get; set; }
        public TimeSpan CheckMinManualEntryToleranceValue { get; set; }
        public bool CheckMaxManualEntryTolerance { get; set; }
        public TimeSpan CheckMaxManualEntryToleranceValue { get; set; }
        public bool addCheckPlaceEntry { get; set; }
        public bool option_law_Calc_Drivebreak_default { get; set; }
        public bool option_law_Calc_Drivebreak_after45or15_30min_break { get; set; }
        public bool DrivePauseMinoration { get; set; }
        public bool calcWeekDriveUTC { get; set; }
        public bool OptDailyRest { get; set; }

        /// <summary>
        /// Report switches and tolerances copied in LoadParameter; the int tolerances are stored as
        /// plain numbers, unlike the TimeSpan options, which LoadParameter builds from minute
        /// counts.
        /// </summary>
        public bool infReport_technicalOff { get; set; }
        public bool infReport_speedOff { get; set; }
        public bool infReport_manipulationOff { get; set; }
        public bool infReport_trivialOff { get; set; }
        public int infReport_trivialMinutes { get; set; }
        public bool CheckGNSSTachographTimeDifference { get; set; }
        public int CheckGNSSTachographTimeDifferenceTolerance { get; set; }
        /// <summary>
        /// Taken from its pane setting unless the constructor was asked not to calculate
        /// map-dependent infringements, in which case it is false; its tolerance below is read
        /// either way.
        /// </summary>
        public bool CheckDriverPlaceOfEntryAgainsGps { get; set; }
        public int CheckDriverPlaceOfEntryAgainsGpsTolerance { get; set; }
        public bool CheckDriverCardTimeOverlapping { get; set; }
        public bool CheckRemovalDriverCardBeforeEndOfWorkingPeriod { get; set; }

        /// <summary>
        /// Wird <see cref="INFRA_WarningDrivePeriodProlongated"/> berechnet.
        /// </summary>
        public bool CheckWarningInfringementForProlongationOfDriveTime { get; set; }

        /// <summary>
        /// Border-crossing check options; LoadParameter builds both TimeSpans from minute counts in
        /// the report-law pane, so a stored 15 becomes 00:15:00.
        /// </summary>
        public bool BorderCrossingCheck { get; set; }
        public TimeSpan BorderCrossingToleranceTimeAfterAccumultedDrivingEvent { get; set; }
        public TimeSpan BorderCrossingBreakMinimumTime { get; set; }

        /// <summary>
        /// A constant getter with no backing field, so it adds nothing to the serialized snapshot
        /// behind SettingsHash.
        /// </summary>
        public int InfriVersion { get { return 1; } }

        /// <summary>
        /// Gesetz, welches in der <see cref="CommonProperties.Preference"/> noch nicht explizit festgelegt
        /// noch sonst wennimmer benötigt wird, so setzt LawSettings als Gesetz einfach:
        /// RefSettings.PaneInfringements.CurrentLawV2_idx wenn dort ein Gesetz gewählt ist,
        /// ansonsten nimmt es als Default das EU-Recht.
        /// </summary>
        public Laws Law { get; set; }

        #endregion

        #region Project specific options

        ////////////////////////////////////////////////////////////////////
        // PERIODEN
        ////////////////////////////////////////////////////////////////////

        public TimeSpan PeriodeBreak { get; private set; }
        /// <summary>
        /// Parsed from the work-hours text setting with TplusConverter.ParseTimeSpan, like the
        /// night-shift bounds below, while MinimalDrivePause comes from a minute count.
        /// </summary>
        public TimeSpan PeriodeBreakW { get; private set; }
        public TimeSpan MinimalDrivePause { get; private set; }
        public TimeSpan NightShiftStartTime { get; private set; }
        public TimeSpan NightShiftStopTime { get; private set; }

        /// <summary>
        /// ehemals TimaCheckNightWork
        /// </summary>
        public bool CheckNightwork2002_15 { get; private set; }

        /// <summary>
        /// Night-work hour limits parsed from text in the law work-time pane, the same pane that
        /// provides CheckNightwork2002_15 and Nightwork_continous.
        /// </summary>
        public TimeSpan NightworkEU_maxHours { get; private set; }
        public TimeSpan NightworkEU_minHours { get; private set; }
        public bool Nightwork_continous { get; private set; }
        public bool OptionPeriodeBreakMidnight { get; private set; }
        public bool OptionPeriodeBreakWork { get; private set; }
        public bool IgnoreOutOfScopeTreatment { get; private set; }
        public bool TimaIsWorkLaw { get; private set; }
        /// <summary>
        /// The pane's Country_idx is cast to InfringementCountry without checking that it is
        /// defined; this value also selects the InfringementDefinition that is built lazily further
        /// down.
        /// </summary>
        public InfringementCountry TarifCountry { get; private set; }
        /// <summary>
        /// Copied as a plain number from the infringements pane; no range is enforced here.
        /// </summary>
        public int EuLawWeekAverageSpan { get; private set; }

        /// <summary>
        /// NobreakIsWork bzw. <see cref="CommonProperties.Preference.PaneInfringements.ShortPauseIsLawWork"/>
        /// WebTacho macht sowas auch ohne property: boolDontNewCount
        /// </summary>
        public bool ShortPauseIsLawWork { get; private set; }
        /// <summary>
        /// noBreakIsWorkOfTeam bzw. <see cref="CommonProperties.Preference.PaneInfringements.ShortPauseIsSoldWork"/>
        /// </summary>
        public bool ShortPauseIsSoldWork { get; private set; }
        /// <summary>
        /// StandbyIsWork mirrors the pane option for every law. StandbyIsLawWork follows it only
        /// for CH_ARV1_95, CH_ARV2_98 and Springer_CHARV2, and is false for all other laws,
        /// CH_ARV1_2011 included.
        /// </summary>
        public bool StandbyIsWork { get; private set; }
        public bool StandbyIsLawWork { get; private set; }

        ////////////////////////////////////////////////////////////////////
        // ARBEITSZEIT
        ////////////////////////////////////////////////////////////////////


        /// <summary>
        /// Default-Parameter ist <see cref="CommonProperties.Preference.PaneInfringements.ARV1doubleReducedWR"/>,
        /// wird im Report aus Konsistenzgründen unabhängig von <see cref="CommonProperties.Preference.PaneInfringements.ARV1doubleReducedWR"/> als auf false gesetzt.
        /// </summary>
        public bool ARV1MultipleReducedWR { get; private set; }

        /// <summary>
        /// Damit wird verhindert das gefragte Behörden aus einer report Datei mehrere kumunierte WeeklyRest sehen müssen, falscherweise Infringements sehen
        /// </summary>
        public bool AllowMultipleWeeklyRestsInfractionsInAWeek { get; private set; }

        /// <summary>
        /// Unlike the neighbouring limits, this one has a public setter. LoadParameter sets it to
        /// 56 h by default, 60 h for the EU group and 53 h for CH ARV2, and with extended work law
        /// to the per-law value, or to zero when that check is off.
        /// </summary>
        public TimeSpan WorkTimeWeekly { get; set; }

        /// <summary>
        /// Parsed from the daily-hours setting for every law and parsed again for the EU group. For
        /// the extended Italy, Portugal and Spain rules it is replaced by the per-law value, or by
        /// zero when its check is off.
        /// </summary>
        public TimeSpan WorkTimeDay { get; private set; }
        /// <summary>
        /// Work span before a break and the break lengths: 330 min with 15 min breaks by default, 6
        /// h for the EU group and ARVInFrance, and 7 h with 20 and 30 min breaks for CH ARV2.
        /// </summary>
        public TimeSpan WorkUntilBreak { get; private set; }
        public TimeSpan WorkBreakTime1 { get; private set; }
        public TimeSpan WorkBreakTime2 { get; private set; }
        /// <summary>
        /// Three tiers, each pairing a work span with a minimum pause. All are zero by default; the
        /// EU group sets 6 h with 30 min and 9 h with 45 min and leaves the third tier at zero, the
        /// same zero pair that the extended rules write when a tier's check is off.
        /// </summary>
        public TimeSpan PausWorkTime1 { get; private set; }
        public TimeSpan MinPausTime1 { get; private set; }
        public TimeSpan PausWorkTime2 { get; private set; }
        public TimeSpan MinPausTime2 { get; private set; }
        public TimeSpan PausWorkTime3 { get; private set; }
        public TimeSpan MinPausTime3 { get; private set; }
        /// <summary>
        /// Weekly rest lengths: 45 h ordinary and 24 h reduced by default, 35 h ordinary for CH
        /// ARV2; the extended rules replace them only when the matching check flag is on.
        /// </summary>
        public TimeSpan WeekBreakOrdinary { get; private set; }
        public TimeSpan WeekBreakShort { get; private set; }

        ////////////////////////////////////////////////////////////////////
        // RUHEZEIT
        ////////////////////////////////////////////////////////////////////

        public TimeSpan DefaultLawDayTime { get; private set; }
        /// <summary>
        /// Rest and drive limits all start from one fixed base set in LoadParameter; only the CH
        /// ARV2 branch changes SmalPause, the drive-period maxima and DriveTimeWeekly.
        /// </summary>
        public TimeSpan SmalPause { get; private set; }
        public TimeSpan BigPause { get; private set; }
        public TimeSpan PeriodeDriveTimeMax { get; private set; }
        public TimeSpan PeriodeDriveTimeOrdinary { get; private set; }
        public TimeSpan DriveTimeWeekly { get; private set; }
        public TimeSpan DriveTime2Weeks { get; private set; }

        /// <summary>
        /// Copied from WorkTimeWeekly while it still holds the base 56 h. The EU branch later
        /// raises WorkTimeWeekly to 60 h without copying it again, so for those laws this stays 56
        /// h; only the CH ARV2 branch copies again, giving 53 h.
        /// </summary>
        public TimeSpan MaxSaldoLaw { get; private set; }

        public TimeSpan WeekLimit { get; private set; }
        /// <summary>
        /// Driving without a pause is 4.5 h for every law and is followed by DrivePause, which is
        /// 45 min by default and 30 min for CH ARV2.
        /// </summary>
        public TimeSpan DrivetimeWithoutPause { get; private set; }
        public TimeSpan DrivePause { get; private set; }
        public TimeSpan DrivePauseForPauseMinoration { get; private set; }
        /// <summary>
        /// Daily rest is 11 h ordinary and 9 h reduced for every law; the team value is 8 h by
        /// default and 9 h for the EU group.
        /// </summary>
        public TimeSpan RecreationOrdinary { get; private set; }
        public TimeSpan RecreationShort { get; private set; }
        public TimeSpan RecreationTeam { get; private set; }
        /// <summary>
        /// Split rest parts are 8 h plus 1 h by default and 9 h plus 3 h for the EU group, with
        /// RecreationSplitedTotal at 12 h in both cases.
        /// </summary>
        public TimeSpan RecreationSplited1 { get; private set; }
        public TimeSpan RecreationSplited2 { get; private set; }
        public TimeSpan RecreationSplitedTotal { get; private set; }
        /// <summary>
        /// Hours allowed between weekly rests: 144 h (6 days) by default and 288 h (12 days) for CH
        /// ARV2.
        /// </summary>
        public TimeSpan BetweenWeekBreak { get; private set; }

        ////////////////////////////////////////////////////////////////////
        // SONSTIGES
        ////////////////////////////////////////////////////////////////////

        public TimeSpan ShiftStartTime { get; private set; }
        /// <summary>
        /// LoadParameter sets both shift times to zero for every law.
        /// </summary>
        public TimeSpan ShiftStopTime { get; private set; }
        /// <summary>
        /// Falls back to the machine's local time zone id when the user pane leaves the zone null
        /// or empty.
        /// </summary>
        public string TimezoneName { get; private set; }

        ////////////////////////////////////////////////////////////////////
        // ZUSÄTZLICHE PERIODEN
        ////////////////////////////////////////////////////////////////////

        public bool IsPoliceControl { get; private set; }

        ////////////////////////////////////////////////////////////////////
        // Cache-Helper für Infringement Definitions
        ////////////////////////////////////////////////////////////////////

        [NonSerialized]
        private ulong _settingsHash;

        #endregion //Project specific options

        /// <summary>
        /// CRC64 over the serialized fields, plus the active night-bus rule settings, computed once
        /// in the constructor. Two instances built from the same serialized values and the same
        /// active bus settings get the same value.
        /// </summary>
        public ulong SettingsHash
            => this._settingsHash;

        /// <summary>
        /// Returns the configured rule name for a work-law number, or defaultName when the settings
        /// have none. The lookup asks SpecificWorkLaw with the marker _notFound_ as its default and
        /// caches that raw answer per number, so later calls that pass another defaultName still
        /// get their own fallback. For example, if the first call for number 2 caches the marker,
        /// every call for 2 returns whatever defaultName that call passes.
        /// </summary>
        public string SpecificWorkLawRuleName(int lawNumber, string defaultName) {
            if (!this._specificWorkLawRuleNames.ContainsKey(lawNumber)) {
                this._specificWorkLawRuleNames.Add(lawNumber, this._settings.SpecificWorkLaw.GetRuleName(lawNumber, "_notFound_"));
            }

            var result = this._specificWorkLawRuleNames[lawNumber];

            if (result == "_notFound_")
                result = defaultName;

            return result;
        }

        /// <summary>
        /// Built on first read of CurrentInfringementDefinition from the reference settings and
        /// TarifCountry, and reused after that.
        /// </summary>
        [NonSerialized()]
        private InfringementDefinition _currentInfringementDefinition;

        /// <summary>
        /// Infringementdefinition für Laws und Verstöße in der offiziellen Landessprache
        /// </summary>
        public InfringementDefinition CurrentInfringementDefinition {
            // TarifCountry changes only inside LoadParameter, which runs in the constructor, so
            // the cached definition stays in step with it for the life of the instance.
            get {
                if(this._currentInfringementDefinition == null) {
                    this._currentInfringementDefinition = new InfringementDefinition(this.referenceSettings, this.TarifCountry);
                }
                return this._currentInfringementDefinition;
            }
        }

        /// <summary>
        /// Cached tariff name; if GetTariffName answers null, nothing is cached and the next read
        /// asks again.
        /// </summary>
        [NonSerialized]
        private string _tariffName;

        /// <summary>
        /// Name der Tarife ist nicht offiziell lokalisiert, enthält auch nur ein Land, welcher mit der ersten Zeile
        /// des Verstoßreports übereinstimmt
        /// </summary>
        public string TariffName {
            get {
                if (this._tariffName == null)
                    this._tariffName = this.CurrentInfringementDefinition.GetTariffName();
                return this._tariffName;
            }
        }

        /// <summary>
        /// Für welche Land der Kontrollbericht erstellt wird.
        /// </summary>
        public string InfringementReportTitle => TranslateCountry(this.TariffName);

        /// <summary>
        /// Cached result of TranslationUtils.TranslateCountry on TariffName, a different translator
        /// from the static TranslateCountry below, which InfringementReportTitle uses without
        /// caching.
        /// </summary>
        [NonSerialized]
        private string _country;

        /// <summary>
        /// Land an das der Report gerichtet ist bzw. Land, welches überschrieben wird;
        /// momentan nehmen wir hier TariffName obwohl das eventuell nicht ganz korrekt übersetzt ist
        /// </summary>
        public string Country => this._country ?? (this._country = TranslationUtils.TranslateCountry(this.TariffName));

        /// <summary>
        /// Maps the known tariff names to localized text through TextResources, passing a German
        /// fallback with each text id. Any other name, null included, comes back unchanged:
        /// "Austria" yields the text for its id, while "Denmark" returns "Denmark".
        /// </summary>
        public static string TranslateCountry(string tariffName) {
            switch(tariffName) {
                case "Belgium": return TextResources.GetText(2505, "Belgien");
                case "FranceForeign": return TextResources.GetText(3270, "Frankreich Fremdfahrer");
                case "France": return TextResources.GetText(2234, "Frankreich");
                case "Germany": return TextResources.GetText(2235, "Deutschland");
                case "Italy_DDL_26_07_2007": return TextResources.GetText(2917, "Italien 2007");
                case "Italy": return TextResources.GetText(2237, "Italien 2013");
                case "Rumania": return TextResources.GetText(2918, "Rumänien");
                case "Spain": return TextResources.GetText(2236, "Spanien");
                case "Slovenia": return TextResources.GetText(3271, "Slowenien");
                case "Poland": return TextResources.GetText(3032, "Polen");
                case "Netherlands": return TextResources.GetText(4079, "Holland");
                case "Austria": return TextResources.GetText(5585, "Österreich");
                case "Switzerland": return TextResources.GetText(5586, "Schweiz");
                case "Portugal": return TextResources.GetText(6335, "Portugal");
                case "Croatia": return TextResources.GetText(6469, "Kroatien");
                case "Sweden": return TextResources.GetText(7080, "Schweden");
                case "Undefined": return TextResources.GetText(2919, "Undefiniert");
            }
            return tariffName;
        }

        public string Currency => _currency;

        [NonSerialized]
        private string _currency;

        /// <summary>
        /// Returns a comma-separated list of law ids. The longer list, which adds 0, is returned
        /// only when the stored default law is a CH ARV1 law, because passing Laws.None makes
        /// IsChArv1Law resolve the default.
        /// </summary>
        public static string LawIdsHavingShortPauseIsLawWork(CommonSettings settings) {
            if(settings is null)
                throw new ArgumentNullException("Global settings reference required");
            if(!IsChArv1Law(Laws.None, settings))
                return "3,4";
            return "0,3,4";
        }

        /// <summary>
        /// Saves the law as its enum value in CurrentLawV2_idx, the same setting GetDefaultLaw
        /// reads. Non-negative values skip the legacy shift there, and a value that is zero or not
        /// a defined Laws member reads back as the fallback law.
        /// </summary>
        public static void StoreParLaw(Laws law, CommonSettings settings) {
            if(settings is null)
                throw new ArgumentNullException("Global settings reference required");
            settings.PaneInfringements.CurrentLawV2_idx = (int)law;
        }

        /// <summary>
        /// Uses this instance's Law; if that is Laws.None, the static overload replaces it with the
        /// stored default law.
        /// </summary>
        public bool IsEUWeekAverageLaw() {
            return IsEUWeekAverageLaw(this.Law, this.referenceSettings);
        }

        /// <summary>
        /// True only for the eight listed laws; CH_ARV1_2011 is not among them (see
        /// IsWeekAverageOfKnownLaw).
        /// </summary>
        public static bool IsEUWeekAverageOfKnownLaw(Laws law) {
            switch(law) {
                case Laws.EU_561_2006:
                case Laws.ARVInGermany:
                case Laws.ARVInItaly:
                case Laws.ARVInSpain:
                case Laws.ARVInFrance:
                case Laws.ARVInRomania:
                case Laws.ARVInPortugal:
                case Laws.ARVInAustria:
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces Laws.None with the stored default before testing, so the answer for None
        /// depends on the settings.
        /// </summary>
        public static bool IsEUWeekAverageLaw(Laws law, CommonSettings settings) {
            if(settings is null)
                throw new ArgumentNullException("Global settings reference required");
            if(law == Laws.None)
                law = LawSettings.GetDefaultLaw(settings);
            return IsEUWeekAverageOfKnownLaw(law);
        }

        /// <summary>
        /// Adds CH_ARV1_2011 to the EU week-average laws; CH_ARV1_95 and both CH ARV2 laws still
        /// return false.
        /// </summary>
        public static bool IsWeekAverageOfKnownLaw(Laws law) {
            if(law == Laws.CH_ARV1_2011)
                return true;
            return IsEUWeekAverageOfKnownLaw(law);
        }

        /// <summary>
        /// Resolves Laws.None the same way as IsEUWeekAverageLaw, then applies the wider
        /// week-average test.
        /// </summary>
        public static bool IsWeekAverageLaw(Laws law, CommonSettings settings) {
            if(settings is null)
                throw new ArgumentNullException("Global settings reference required");
            if(law == Laws.None)
                law = LawSettings.GetDefaultLaw(settings);
            return IsWeekAverageOfKnownLaw(law);
        }

        /// <summary>
        /// Instance form that passes the stored reference settings, which the constructor
        /// guarantees are not null.
        /// </summary>
        public bool IsChArv1Law() {
            return IsChArv1Law(this.Law, this.referenceSettings);
        }

        /// <summary>
        /// Needs no settings because IsCHArv2Law does not resolve Laws.None; a None law returns
        /// false here.
        /// </summary>
        public bool IsChArv2Law() {
            return IsCHArv2Law(this.Law);
        }

        /// <summary>
        /// True for CH_ARV1_2011 and CH_ARV1_95; a Laws.None argument is first replaced by the
        /// stored default law.
        /// </summary>
        public static bool IsChArv1Law(Laws law, CommonSettings settings) {
            if(settings is null)
                throw new ArgumentNullException("Global settings reference required");
            if(law == Laws.None)
                law = LawSettings.GetDefaultLaw(settings);
            return law == Laws.CH_ARV1_2011 || law == Laws.CH_ARV1_95;
        }

        /// <summary>
        /// Covers both CH ARV1 laws and both CH ARV2 laws without resolving Laws.None.
        /// </summary>
        public static bool IsChLaw(Laws law) {
            return law == Laws.CH_ARV1_2011 || law == Laws.CH_ARV1_95 || IsCHArv2Law(law);
        }

        public static bool IsCHArv2Law(Laws law) {
            return law == Laws.CH_ARV2_98 || law == Laws.Springer_CHARV2;
        }

        /// <summary>
        /// Copied from ProgOptions in the constructor before LoadParameter runs; it is serialized,
        /// so it is part of SettingsHash.
        /// </summary>
        private bool _lawExtendedWork4002;

        /// <summary>
        /// Fills every option and limit from the settings in a fixed order: pane options first,
        /// then one base set of legal limits, then overrides per law group (EU group, CH ARV2,
        /// ARVInFrance), and last the per-law SpecificWorkLaw values when extended work law is on.
        /// Each step overwrites the ones before it, so moving a block changes which value wins.
        /// </summary>
        private void LoadParameter(CommonSettings settings) {

            // Same text that ToString builds, but taken only once, here; ToString recomputes it
            // from the current Law.
            this.LawName = InfractionTexts.LawText(this.Law, settings);

            this._detectForeignDriversByVehicleCountryCode = this._settings.PaneOptionsLawWorktime.DetectForeignDriversByVehicleCountryCode;
            this._vehicleCountryCodeToDetectForeignDriversByVehicle = this._settings.PaneOptionsLawWorktime.VehicleCountryCodeToDetectForeignDriversByVehicle;

            this.integrateWorkTimeValidation = this._settings.PaneOptionsLawWorktime.IntegrateWorkTimeValidation;
            this.integrateDalyWorktime = this._settings.PaneOptionsLawWorktime.IntegrateDailyWorkTime;
            this.addCheckDeparture = this._settings.PaneOptionsReportLaw.AddCheckDeparture;
            // Minute counts from the pane become TimeSpans here; a stored 90, for example, becomes
            // 01:30:00.
            this.addCheckDepatureCheckMin = TimeSpan.FromMinutes(this._settings.PaneOptionsReportLaw.AddCheckDepatureCheckMin);
            this.addCheckManualEntry = this._settings.PaneOptionsReportLaw.AddCheckManualEntry;
            this.CheckMinManualEntryTolerance = this._settings.PaneOptionsReportLaw.CheckMinManualEntryTolerance;
            this.CheckMinManualEntryToleranceValue = TimeSpan.FromMinutes(this._settings.PaneOptionsReportLaw.CheckMinManualEntryToleranceValue);
            this.CheckMaxManualEntryTolerance = this._settings.PaneOptionsReportLaw.CheckMaxManualEntryTolerance;
            this.CheckMaxManualEntryToleranceValue = TimeSpan.FromMinutes(this._settings.PaneOptionsReportLaw.CheckMaxManualEntryToleranceValue);
            this.addCheckPlaceEntry = this._settings.PaneOptionsReportLaw.AddCheckPlaceEntry;
            this.option_law_Calc_Drivebreak_default = this._settings.PaneOptionsLawDrivebreak.OptionLawCalcDrivebreakDefault;
            this.option_law_Calc_Drivebreak_after45or15_30min_break = this._settings.PaneOptionsLawDrivebreak.OptionLawCalcDrivebreakAfter45or15_30minBreak;
            this.DrivePauseMinoration = this._settings.PaneOptionsLawDrivebreak.DrivePauseMinoration;
            this.calcWeekDriveUTC = this._settings.PaneOptionsLawDrivebreak.CalcWeekDriveUTC;
            this.OptDailyRest = this._settings.PaneOptionsLawResttime.OptDailyRest;
            this.infReport_technicalOff = this._settings.PaneOptionsReportLaw.InfReportTechnicalOff;
            this.infReport_speedOff = this._settings.PaneOptionsReportLaw.InfReportSpeedOff;
            this.infReport_manipulationOff = this._settings.PaneOptionsReportLaw.InfReportManipulationOff;
            this.infReport_trivialOff = this._settings.PaneOptionsReportLaw.InfReportTrivialOff;
            this.infReport_trivialMinutes = this._settings.PaneOptionsReportLaw.InfReportTrivialMinutes;
            CheckGNSSTachographTimeDifference = _settings.PaneOptionsReportLaw.CheckGNSSTachographTimeDifference;
            CheckGNSSTachographTimeDifferenceTolerance = _settings.PaneOptionsReportLaw.CheckGNSSTachographTimeDifferenceToleranceMinutes;
            // Turns the GPS check off for this instance only; the pane setting itself is not
            // changed.
            if (_dontCalculateInfringementsThatDependsOnMapsDb) {
                CheckDriverPlaceOfEntryAgainsGps = false;
            }
            else {
                CheckDriverPlaceOfEntryAgainsGps = _settings.PaneOptionsReportLaw.CheckDriverPlaceOfEntryAgainsGps;
            }
            CheckDriverPlaceOfEntryAgainsGpsTolerance = _settings.PaneOptionsReportLaw.CheckDriverPlaceOfEntryAgainsGpsTolerance;

            this.CheckWarningInfringementForProlongationOfDriveTime = this._settings.PaneInfringements.ShowWarningInfringementForProlongationOfDriveTime;

            CheckDriverCardTimeOverlapping = _settings.PaneOptionsReportLaw.CheckDriverCardTimeOverlapping;
            CheckRemovalDriverCardBeforeEndOfWorkingPeriod = _settings.PaneOptionsReportLaw.CheckRemovalDriverCardBeforeEndOfWorkingPeriod;

            BorderCrossingCheck = _settings.PaneOptionsReportLaw.CheckBorderCrossing;
            BorderCrossingToleranceTimeAfterAccumultedDrivingEvent = TimeSpan.FromMinutes(_settings.PaneOptionsReportLaw.BorderCrossingToleranceTimeAfterAccumultedDrivingEvent);
            BorderCrossingBreakMinimumTime = TimeSpan.FromMinutes(_settings.PaneOptionsReportLaw.BorderCrossingBreakMinimumTime);

            this.PeriodeBreak = TplusConverter.ParseTimeSpan(this._settings.PaneOptionsLawDrivebreak.DrivePeriodBreaktime);
            this.PeriodeBreakW = TplusConverter.ParseTimeSpan(this._settings.PaneOptionsLawWorktime.WorkHours);
            this.WorkTimeDay = TplusConverter.ParseTimeSpan(this._settings.PaneOptionsLawWorktime.DailyWorkHoursToCheck);
            this.MinimalDrivePause = TimeSpan.FromMinutes(this._settings.PaneOptionsLawDrivebreak.MinimalDrivePause);
            this.NightShiftStartTime = TplusConverter.ParseTimeSpan(this._settings.PaneOptionsLawWorktime.NightworkEUStart);
            this.NightShiftStopTime = TplusConverter.ParseTimeSpan(this._settings.PaneOptionsLawWorktime.NightworkEUEnd);
            this.CheckNightwork2002_15 = this._settings.PaneOptionsLawWorktime.Nightwork2002_15;
            this.NightworkEU_maxHours = TplusConverter.ParseTimeSpan(this._settings.PaneOptionsLawWorktime.NightworkEUMaxHours);
            this.NightworkEU_minHours = TplusConverter.ParseTimeSpan(this._settings.PaneOptionsLawWorktime.NightworkEUMinHours);
            this.Nightwork_continous = this._settings.PaneOptionsLawWorktime.NightworkContinous;
            this.OptionPeriodeBreakWork = this._settings.PaneOptionsLawWorktime.DoDrivePeriodCorrection;
            this.OptionPeriodeBreakMidnight = this._settings.PaneOptionsLawWorktime.OnlyThruMidnight;
            this.IgnoreOutOfScopeTreatment = this._settings.PaneInfringements.IgnoreOUTforInfractions;
            // Cast without any range check; the lazily built InfringementDefinition and TariffName
            // both depend on this value.
            this.TarifCountry = (InfringementCountry)this._settings.PaneInfringements.Country_idx;
            this.TimaIsWorkLaw = this._settings.PaneInfringements.TimaIsWorkLaw;
            this.EuLawWeekAverageSpan = this._settings.PaneInfringements.EuLawWeekAverageSpan;
            this.AllowMultipleWeeklyRestsInfractionsInAWeek = this._settings.PaneInfringements.AllowMultipleWeeklyRestsInfractionsInAWeek;
            // CH ARV1 laws always count short pauses as law work; every other law follows the pane
            // option.
            this.ShortPauseIsLawWork = IsChArv1Law(this.Law, this._settings) || this._settings.PaneInfringements.ShortPauseIsLawWork;
            this.ShortPauseIsSoldWork = this._settings.PaneInfringements.ShortPauseIsSoldWork;
            this.StandbyIsWork = this._settings.PaneInfringements.CountStandbyAsWork;
            // Runs after StandbyIsWork has been set because it copies that value, so these two
            // lines must stay in this order.
            this.StandbyIsLawWork = this.Law == Laws.CH_ARV1_95 || this.Law == Laws.CH_ARV2_98 || this.Law == Laws.Springer_CHARV2 ? this.StandbyIsWork : false;
            // Only CH_ARV1_2011 takes the pane option; every other law gets false.
            this.ARV1MultipleReducedWR = this.Law == Laws.CH_ARV1_2011 ? this._settings.PaneInfringements.ARV1doubleReducedWR : false;

            // Read for every law, not only CH ARV2; both options are NonSerialized and so not part
            // of SettingsHash.
            ARV2OptionPause40minAllowed = _settings.PaneInfringements.ARV2_40minPauseAllowed;
            ARV2OptionDrivepauseWithoutWork = _settings.PaneInfringements.ARV2_DrivepauseWithoutWork;

            this.OptionMissingResetFerrySymbol = this._settings.PaneOptionsReportLaw.MissingResetFerrySymbol;

            // Base limits shared by all laws; the law-group branches below overwrite some of them.
            this.SmalPause = TimeSpan.FromMinutes(15);
            this.BigPause = TimeSpan.FromMinutes(30);
            this.PeriodeDriveTimeMax = TimeSpan.FromHours(10);
            this.PeriodeDriveTimeOrdinary = TimeSpan.FromHours(9);
            this.DriveTimeWeekly = TimeSpan.FromHours(56);
            this.DefaultLawDayTime = TimeSpan.FromHours(8);
            this.DriveTime2Weeks = TimeSpan.FromHours(90);
            this.WorkTimeWeekly = TimeSpan.FromHours(56);
            this.MaxSaldoLaw = this.WorkTimeWeekly;
            this.WeekLimit = TimeSpan.FromHours(56);
            this.DrivetimeWithoutPause = TimeSpan.FromHours(4.5);
            this.DrivePause = TimeSpan.FromMinutes(45);
            this.DrivePauseForPauseMinoration=TimeSpan.FromMinutes(15);
            this.RecreationOrdinary = TimeSpan.FromHours(11);
            this.RecreationShort = TimeSpan.FromHours(9);
            this.RecreationTeam = TimeSpan.FromHours(8);
            this.RecreationSplited1 = TimeSpan.FromHours(8);
            this.RecreationSplited2 = TimeSpan.FromHours(1);
            this.RecreationSplitedTotal = TimeSpan.FromHours(12);
            this.WorkUntilBreak = TimeSpan.FromMinutes(330);
            this.WorkBreakTime1 = TimeSpan.FromMinutes(15);
            this.WorkBreakTime2 = TimeSpan.FromMinutes(15);
            this.WeekBreakOrdinary = TimeSpan.FromHours(45);
            this.WeekBreakShort = TimeSpan.FromHours(24);
            this.BetweenWeekBreak = TimeSpan.FromHours(144);
            this.PausWorkTime1 = TimeSpan.FromHours(0);
            this.MinPausTime1 = TimeSpan.FromMinutes(0);
            this.PausWorkTime2 = TimeSpan.FromHours(0);
            this.MinPausTime2 = TimeSpan.FromMinutes(0);
            this.PausWorkTime3 = TimeSpan.FromHours(0);
            this.MinPausTime3 = TimeSpan.FromMinutes(0);
            this.ShiftStartTime = TimeSpan.FromHours(0);
            this.ShiftStopTime = TimeSpan.FromHours(0);
            if (string.IsNullOrEmpty(_settings.PaneUser.TimeZone))
                this.TimezoneName = TimeZoneInfo.Local.Id;
            else
                this.TimezoneName = this._settings.PaneUser.TimeZone;

            // Copied from the licence flags rather than the settings, at construction time only.
            this.IsPoliceControl = LicenceFlags.IsPoliceControl;

            // EU group: ten laws, CH_ARV1_2011 among them, share these overrides, which raise
            // weekly work to 60 h and set the tiered pause rules. ARVInFrance has its own branch
            // below, while ARVInRomania, ARVInAustria and CH_ARV1_95 are not listed and keep the
            // base values.
            if (this.Law == Laws.ARVInPoland || this.Law == Laws.EU_561_2006 || this.Law == Laws.ARVInGermany || this.Law == Laws.ARVInNorway || this.Law == Laws.CH_ARV1_2011 || this.Law == Laws.ARVInTheNetherlands || this.Law == Laws.ARVInSlovenia || this.Law == Laws.ARVInItaly || this.Law == Laws.ARVInPortugal || this.Law == Laws.ARVInSpain) {
                this.RecreationTeam = TimeSpan.FromHours(9);
                this.RecreationSplited1 = TimeSpan.FromHours(9);
                this.RecreationSplited2 = TimeSpan.FromHours(3);
                this.RecreationSplitedTotal = TimeSpan.FromHours(12);
                this.WorkTimeWeekly = TimeSpan.FromHours(60);
                this.WorkTimeDay = TplusConverter.ParseTimeSpan(this._settings.PaneOptionsLawWorktime.DailyWorkHoursToCheck);
                this.WorkUntilBreak = TimeSpan.FromHours(6);
                // Chained assignment, so both break times get the same 15 min.
                this.WorkBreakTime2 = this.WorkBreakTime1 = TimeSpan.FromMinutes(15);
                this.PausWorkTime1 = TimeSpan.FromHours(6);
                this.MinPausTime1 = TimeSpan.FromMinutes(30);
                this.PausWorkTime2 = TimeSpan.FromHours(9);
                this.MinPausTime2 = TimeSpan.FromMinutes(45);
                this.PausWorkTime3 = TimeSpan.FromHours(0);
                this.MinPausTime3 = TimeSpan.FromMinutes(0);
            }
            else if (this.Law == Laws.CH_ARV2_98 || this.Law == Laws.Springer_CHARV2) {
                this.PeriodeDriveTimeOrdinary = TimeSpan.FromHours(9);
                this.PeriodeDriveTimeMax = TimeSpan.FromHours(9);
                this.DrivePause = TimeSpan.FromMinutes(30);

                this.WorkTimeWeekly = TimeSpan.FromHours(53);
                // Copied again so that MaxSaldoLaw follows the 53 h weekly limit in this branch.
                this.MaxSaldoLaw = this.WorkTimeWeekly;
                this.DriveTimeWeekly = TimeSpan.FromHours(45);

                this.DrivePause = TimeSpan.FromMinutes(30);
                this.SmalPause = TimeSpan.FromMinutes(20);

                this.WorkUntilBreak = TimeSpan.FromHours(7);
                this.WorkBreakTime1 = TimeSpan.FromMinutes(20);
                this.WorkBreakTime2 = TimeSpan.FromMinutes(30);

                this.BetweenWeekBreak = TimeSpan.FromHours(288);
                this.WeekBreakOrdinary = TimeSpan.FromHours(35);
                this.WeekBreakShort = TimeSpan.FromHours(24);
            }
            else if (this.Law == Laws.ARVInFrance) {
                // ARVInFrance only shortens the work span before a break to 6 h and keeps every
                // other base value.
                this.WorkUntilBreak = TimeSpan.FromHours(6);
            }

            // Extended work law runs last, so for ARVInItaly, ARVInPortugal and ARVInSpain its
            // values replace the EU-group values set above. Each law reads its own SpecificWorkLaw
            // slot (1 Italy, 2 Portugal, 3 Spain) and uses the given default text when the slot
            // holds no value.
            if (this._lawExtendedWork4002) {
                if (this.Law == Laws.ARVInItaly) {
                    this.WorkTimeWeekly = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetWorkTimeWeek(1, "60:00"));
                    this.WorkTimeDay = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetWorkTimeDay(1, "10:00"));
                    this.WorkUntilBreak = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetWorkTimePause(1, "6:00"));
                    this.WorkBreakTime2 = this.WorkBreakTime1 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinWorkPause(1, "0:15"));
                    this.PausWorkTime1 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetPausWorkTime1(1, "6:00"));
                    this.MinPausTime1 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinPausTime1(1, "0:30"));
                    this.PausWorkTime2 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetPausWorkTime2(1, "9:00"));
                    this.MinPausTime2 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinPausTime2(1, "0:45"));
                    this.PausWorkTime3 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetPausWorkTime3(1, "0:00"));
                    // The third-tier defaults differ from the EU branch: a 0:00 work span paired
                    // with a 1:00 minimum pause.
                    this.MinPausTime3 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinPausTime3(1, "1:00"));
                    // Weekly rest values are replaced only when their check flag is on; otherwise
                    // the values from the earlier steps stay.
                    if (this._settings.SpecificWorkLaw.GetCheckWeekOrdinary(1, false))
                        this.WeekBreakOrdinary = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinWeekOrdinary(1, "45:00"));
                    if (this._settings.SpecificWorkLaw.GetCheckWeekReduced(1, false))
                        this.WeekBreakShort = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinWeekReduced(1, "24:00"));
                    // A check that is off, or missing because the flag defaults to false, zeroes
                    // its limit, and turning off a pause tier clears both its work span and its
                    // minimum pause. These lines must come after the reads above, or the read
                    // values would overwrite the zeros.
                    if (!this._settings.SpecificWorkLaw.GetCheckWorktimeDay(1, false)) { this.WorkTimeDay = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckWorkTimeWeek(1, false)) { this.WorkTimeWeekly = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckWorkTimePause(1, false)) { this.WorkUntilBreak = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckMinPauseTime1(1, false)) { this.MinPausTime1 = this.PausWorkTime1 = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckMinPauseTime2(1, false)) { this.MinPausTime2 = this.PausWorkTime2 = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckMinPauseTime3(1, false)) { this.MinPausTime3 = this.PausWorkTime3 = TimeSpan.Zero; }
                }
                else if (this.Law == Laws.ARVInPortugal) {
                    // Same sequence as the Italy branch, reading slot 2.
                    this.WorkTimeWeekly = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetWorkTimeWeek(2, "60:00"));
                    this.WorkTimeDay = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetWorkTimeDay(2, "10:00"));
                    this.WorkUntilBreak = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetWorkTimePause(2, "6:00"));
                    this.WorkBreakTime2 = this.WorkBreakTime1 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinWorkPause(2, "0:15"));
                    this.PausWorkTime1 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetPausWorkTime1(2, "6:00"));
                    this.MinPausTime1 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinPausTime1(2, "0:30"));
                    this.PausWorkTime2 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetPausWorkTime2(2, "9:00"));
                    this.MinPausTime2 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinPausTime2(2, "0:45"));
                    this.PausWorkTime3 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetPausWorkTime3(2, "0:00"));
                    this.MinPausTime3 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinPausTime3(2, "1:00"));
                    if (this._settings.SpecificWorkLaw.GetCheckWeekOrdinary(2, false))
                        this.WeekBreakOrdinary = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinWeekOrdinary(2, "45:00"));
                    if (this._settings.SpecificWorkLaw.GetCheckWeekReduced(2, false))
                        this.WeekBreakShort = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinWeekReduced(2, "24:00"));
                    if (!this._settings.SpecificWorkLaw.GetCheckWorktimeDay(2, false)) { this.WorkTimeDay = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckWorkTimeWeek(2, false)) { this.WorkTimeWeekly = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckWorkTimePause(2, false)) { this.WorkUntilBreak = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckMinPauseTime1(2, false)) { this.MinPausTime1 = this.PausWorkTime1 = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckMinPauseTime2(2, false)) { this.MinPausTime2 = this.PausWorkTime2 = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckMinPauseTime3(2, false)) { this.MinPausTime3 = this.PausWorkTime3 = TimeSpan.Zero; }
                }
                else if (this.Law == Laws.ARVInSpain) {
                    // Same sequence again, reading slot 3.
                    this.WorkTimeWeekly = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetWorkTimeWeek(3, "60:00"));
                    this.WorkTimeDay = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetWorkTimeDay(3, "10:00"));
                    this.WorkUntilBreak = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetWorkTimePause(3, "6:00"));
                    this.WorkBreakTime2 = this.WorkBreakTime1 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinWorkPause(3, "0:15"));
                    this.PausWorkTime1 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetPausWorkTime1(3, "6:00"));
                    this.MinPausTime1 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinPausTime1(3, "0:30"));
                    this.PausWorkTime2 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetPausWorkTime2(3, "9:00"));
                    this.MinPausTime2 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinPausTime2(3, "0:45"));
                    this.PausWorkTime3 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetPausWorkTime3(3, "0:00"));
                    this.MinPausTime3 = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinPausTime3(3, "1:00"));
                    if (this._settings.SpecificWorkLaw.GetCheckWeekOrdinary(3, false))
                        this.WeekBreakOrdinary = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinWeekOrdinary(3, "45:00"));
                    if (this._settings.SpecificWorkLaw.GetCheckWeekReduced(3, false))
                        this.WeekBreakShort = TplusConverter.ParseTimeSpan(this._settings.SpecificWorkLaw.GetMinWeekReduced(3, "24:00"));
                    if (!this._settings.SpecificWorkLaw.GetCheckWorktimeDay(3, false)) { this.WorkTimeDay = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckWorkTimeWeek(3, false)) { this.WorkTimeWeekly = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckWorkTimePause(3, false)) { this.WorkUntilBreak = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckMinPauseTime1(3, false)) { this.MinPausTime1 = this.PausWorkTime1 = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckMinPauseTime2(3, false)) { this.MinPausTime2 = this.PausWorkTime2 = TimeSpan.Zero; }
                    if (!this._settings.SpecificWorkLaw.GetCheckMinPauseTime3(3, false)) { this.MinPausTime3 = this.PausWorkTime3 = TimeSpan.Zero; }
                }
            }
        } //LoadParameter

        /// <summary>
        /// Reads the stored default law id. Only a negative stored value is flagged as legacy; the
        /// value is read again unchanged, so the caller gets the same negative number with isLegacy
        /// set.
        /// </summary>
        private static int GetDefaultLaw(out bool isLegacy, CommonSettings settings) {
            int DefaultLawId = settings.PaneInfringements.CurrentLawV2_idx;
            if(DefaultLawId < 0) { //Fallback
                DefaultLawId = settings.PaneInfringements.CurrentLawV2_idx;
                isLegacy = true;
            }
            else {
                isLegacy = false;
            }
            return DefaultLawId;
        }

        /// <summary>
        /// Standardgesetz
        /// </summary>
        public static Laws GetDefaultLaw(CommonSettings settings) {
            // Throws on null settings before the stored id is read.
            if(settings is null)
                throw new ArgumentNullException("Global settings reference required");
            bool isLegacy;
            // Index Value can be different to Db value! Because InfringementRules can be suppressed or moved to projects.
            int DefaultLawId = LawSettings.GetDefaultLaw(out isLegacy, settings);
            // Legacy values are combobox positions, not enum values, so they are shifted into enum
            // space. Outside Obrebex, positions at or above EGLawRoadTransport move up by 3, and
            // IxvoVia adds 1 more from ARV2InSwitzerland on. Every legacy value then adds 1 to
            // step over NoLaw. For example, a position of 0 becomes 1.
            if(isLegacy) {
                //InfringementRules can be suppressed or moved to projects.
                //InfringementRules are sorted by "CountryId" > "State" > "Id"
                //idx indizes are computed from this order, but we do not have an already filtered list

                //Can happen, when a different project has Laws that are not in this project
                if(!DradeVik.Tplus.CompilationFlags.IsObrebex && DefaultLawId >= (int)Laws.EU_561_2006) {
                    DefaultLawId += 3;
                }
                if(DradeVik.Tplus.CompilationFlags.IsIxvoVia && DefaultLawId >= (int)Laws.CH_ARV2_98) {
                    DefaultLawId++;
                }
                // Worked example: a stored -1 to which neither shift applies becomes 0 here and so
                // takes the fallback below.
                DefaultLawId++; //Ignore NoLaw!
            }

            // Zero, negative and undefined ids never reach the caller as a cast. They fall back to
            // ARV1InSwitzerland in Obrebex builds and to EGLawRoadTransport in all other builds.
            if(DefaultLawId <= 0 || !Enum.IsDefined(typeof(Laws), DefaultLawId)) {
                // Enum.IsDefined tests the shifted id, so it checks the final enum value rather
                // than the stored position; the fallback is CH_ARV1_2011 when the IsObrebex flag
                // is set and EU_561_2006 otherwise.
                if(DradeVik.Tplus.CompilationFlags.IsObrebex)
                    return Laws.CH_ARV1_2011;
                return Laws.EU_561_2006;
            }
            else {
                // Only ids above zero that name a defined Laws member reach this cast.
                return (Laws)DefaultLawId;
            }
        }

        

        #region CheckSum for "InfringementDefinitionsCache"

        /// <summary>
        /// Hashes the binary-serialized form of this instance with CRC64. When
        /// ExtendedNightBusDriveRules returns a checksum, meaning its settings are active, that
        /// value is combined in as well; otherwise the list holds just the one checksum.
        /// </summary>
        private ulong BuildCrc64Checksum() {
            List<ulong> crc64s = new List<ulong>();
            crc64s.Add(Checksum.Crc64Checksum(Serialize(this)));
            var optionalCrc64ForBusSettings = ExtendedNightBusDriveRules.BuildCrc64ChecksumIfActive(_settings.ExtendedNightDriveRulesSettings.GetExtendedNightDriveRulesSettings());
            if (optionalCrc64ForBusSettings != null)
                crc64s.Add(optionalCrc64ForBusSettings.Value);

            return Checksum.CombineCrc64Checksums(crc64s);
        }

        /// <summary>
        /// Serializes every field not marked NonSerialized into a byte array with BinaryFormatter;
        /// the CommonSettings reference is skipped because its field is NonSerialized.
        /// </summary>
        private static byte[] Serialize(LawSettings instance) {
            using(MemoryStream ms = new MemoryStream()) {
                BinaryFormatter bf = new BinaryFormatter();
                // The static lock makes serialization calls from all instances run one at a time.
                lock(_locker) {
                    bf.Serialize(ms, instance);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Shared by every instance; static field initializers run before Serialize can first use
        /// it.
        /// </summary>
        private static readonly object _locker = new object();

        #endregion

        #region IPrimaryKeyString Members

        /// <summary>
        /// The key is the law's display text, so two instances for the same law but with different
        /// options share one key.
        /// </summary>
        public string PrimaryKeyString {
            get { return ToString(); }
        }

        #endregion

        /// <summary>
        /// Recomputed on every call from the current Law and settings, so unlike LawName it follows
        /// later changes made through the Law setter.
        /// </summary>
        public override string ToString() {
            return InfractionTexts.LawText(Law, _settings);
        }

        #region [Obsolet] Kommt jetzt aus Settings

        /// <summary>
        /// Set from CompilationFlags.ToInstance in the constructor after the hash has been
        /// computed.
        /// </summary>
        [NonSerialized]
        public CompilationFlagsInstance CompilerFlags;

        /// <summary>
        /// 60 × 48 = 2880 minutes, that is 48 hours; a const is not stored per instance, so it
        /// never reaches the serialized snapshot.
        /// </summary>
        [NonSerialized]
        public const int WEEKAVERAGEMAXMINUTES = (60 * 48); //ca. 2880;

        /// <summary>
        /// CH-2002 Ausnahmefall: Pausenzeit von 40 Minuten 02:22 min stattfinden darf
        /// </summary>
        [NonSerialized]
        public bool ARV2OptionPause40minAllowed = false;

        /// <summary>
        /// Fahrpause unter <see cref="ARV2_DrivePauseMin"/> stellt unterbrechung der Arbeitszeit dar
        /// und trennt auch arbeitsperioden auf (ohne also pause), statt wie bisher auch diese Fahrpause
        /// auch als durchgehende einheitliche Arbeitsperiode darzustellen.
        /// </summary>
        [NonSerialized]
        public bool ARV2OptionDrivepauseWithoutWork = false;

        /// <summary>
        /// Unter Article 4, 5, 8.1., 8 (und ebenso, falls sich im ARV-Dekret der Schweiz etwas ändern sollte, sinngemäss für 8.4.)
        /// muss mit dem Beginn des Wertungszeitraums für den Mobilitätspake dem <see cref="MobilitypackBorderCrossingStart"/>
        /// die Grenzübergangsregelungen gelten. Da die bestehenden Gesetze im Beobachtungsraum aber in der Vergangenheit teils noch von
        /// früher schon so bestehen, würde die Verstossmeldungen, welche mit CH-2002 beginnen sogar ein halbes Jahr zu früh gelten,
        /// die regelung aber erst beginnt, wenn die Mobilitätspacketregelung auch in Kraft treten muss bei einer eben noch in der Zukunft
        /// liegenden Messung. Das ist für jede der verschiedenen Mobilitätspacket Regelungen als Zeitpunkt festzulegen.
        /// </summary>
        [NonSerialized]
        public DateTime MobilitypackBorderCrossingStart;

        /// <summary>
        /// Unter Article 4, 5, 8.1., 8 (und ebenso, falls sich im ARV-Dekret der Schweiz etwas ändern sollte, sinngemäss für 8.4.)
        /// muss mit dem Beginn des Wertungszeitraums für den Mobilitätspake dem <see cref="MobilitypackBorderCrossingStart"/>
        /// die Grenzübergangsregelungen gelten. Da die bestehenden Gesetze im Beobachtungsraum aber in der Vergangenheit teils noch von
        /// früher schon so bestehen, würde die Verstossmeldungen, welche mit CH-2002 beginnen sogar ein halbes Jahr zu früh gelten,
        /// die regelung aber erst beginnt, wenn die Mobilitätspacketregelung auch in Kraft treten muss bei einer eben noch in der Zukunft
        /// liegenden Messung. Das ist für jede der verschiedenen Mobilitätspacket Regelungen als Zeitpunkt festzulegen.
        /// </summary>
        [NonSerialized]
        public DateTime MobilitypackStart;

        /// <summary>
        /// Copied from the report-law pane in LoadParameter; NonSerialized, so it is not part of
        /// SettingsHash.
        /// </summary>
        [NonSerialized]
        public bool OptionMissingResetFerrySymbol;

        /// <summary>
        /// Law display text set at the start of LoadParameter and not updated if Law is changed
        /// later.
        /// </summary>
        [NonSerialized]
        public string LawName;

        #endregion [Obsolet] Kommt jetzt aus Settings

    } //LawSettings
}
