/*
 * Exposes per-user options as typed properties over the GetParam and SetParam methods inherited
 * from GlobalSettings. Each option pairs a public key name with a property. The getter reads that
 * key with a fallback default and the STypes.UserGlobal scope, and the setter writes the key back.
 * Many keys also carry a section string through the four-argument overloads, so getter and setter
 * must name the same section and key to find each other's value. Nothing is cached here, and every
 * access goes to the base class. Clock times and durations are kept as h:mm text, and driver
 * background colours are read per index with a built-in six-colour fallback palette.
 */
using System.Drawing;
using DradeVik.GlobalSetting;
using DradeVik.Resources;
using DradeVik.Tplus.Common;

namespace DradeVik.Tplus.CommonProperties
{
    /// <summary>
    /// Generelle Einstellungen auf User oder Company Ebene
    /// </summary>
    public partial class CommonSettings : GlobalSettings
    {
        /// <summary>
        /// Unlike most key names below, this one is a compile-time constant, so it can appear in
        /// switch cases and attribute arguments. Changing its text makes the property read and
        /// write under a different key.
        /// </summary>
        public const string ShowUtcName = "ShowUTC";
        /// <summary>
        /// Plain auto-property, not routed through GetParam. Every new instance starts with
        /// "db_tplus_maps", and a change lives only in that object.
        /// </summary>
        public string GeoSupportDatabaseName { get; set; } = "db_tplus_maps";

        public CommonSettings()
        {
        }

        /// <summary> Zeiteinstellungen an "Milog"-Vorgaben anpassen</summary>
        public Milog Milog { get { return new Milog(this); } }

        // Anzeige in UTC oder lokaler Systemzeit
        public bool ShowUtc
        {
            // Reads with default false in the UserGlobal scope. The setter passes no scope
            // argument, so where the value is written is decided by that SetParam overload.
            get { return GetParam(ShowUtcName, false, STypes.UserGlobal); }
            set { SetParam(ShowUtcName, value); }
        }

        // RGBB-Schema benutzen
        public static string SchemaRGBBName { get { return "SchemaRGBB"; } }
        public bool SchemaRGBB
        {
            // Default false. The key is exposed through a static property that returns the same
            // literal on every call, so it behaves like a constant.
            get { return GetParam(SchemaRGBBName, false, STypes.UserGlobal); }
            set { SetParam(SchemaRGBBName, value); }
        }

        // Defaultschrift
        public static string DefaultFontFamilyName { get { return "DefaultFontFamily"; } }
        public string DefaultFontFamily
        {
            // The family name is returned exactly as stored. Nothing here checks it against
            // installed fonts.
            get { return GetParam(DefaultFontFamilyName, "Lucida Sans", STypes.UserGlobal); }
            set { SetParam(DefaultFontFamilyName, value); }
        }

        // Zeiteinstellung (OffsetName z.B. "+01:00, +02:00)
        public static string TimeZoneName { get { return "timeZone"; } }
        public string TimeZone
        {
            // No parsing or validation happens here, so callers receive the stored offset text
            // unchanged and must interpret it themselves.
            get { return GetParam(TimeZoneName, "", STypes.UserGlobal); }
            set { SetParam(TimeZoneName, value); }
        }

        // Pausen fuellen
        public static string ShowBreaksFilledName { get { return "ShowBreaksFilled"; } }
        /// <summary>
        /// Stored independently of FillBreaksOutsideShift below. Setting one never changes the
        /// other, so any dependency between the two is left to the caller.
        /// </summary>
        public bool ShowBreaksFilled
        {
            get { return GetParam(ShowBreaksFilledName, false, STypes.UserGlobal); }
            set { SetParam(ShowBreaksFilledName, value); }
        }

        // Pausen fuellen, auch ausserhalb der Schicht
        public static string FillBreaksOutsideShiftName { get { return "FillBreaksOutsideShift"; } }
        public bool FillBreaksOutsideShift
        {
            get { return GetParam(FillBreaksOutsideShiftName, false, STypes.UserGlobal); }
            set { SetParam(FillBreaksOutsideShiftName, value); }
        }

        // Optionen "Report Infringent"
        public static string InfReportTechnicalOffName { get { return "infReport_technicalOff"; } }
        /// <summary>
        /// Together with the speed and manipulation flags that follow, this key sits at the top
        /// level rather than under a section string. All three default to false.
        /// </summary>
        public bool InfReportTechnicalOff
        {
            get { return GetParam(InfReportTechnicalOffName, false, STypes.UserGlobal); }
            set { SetParam(InfReportTechnicalOffName, value); }
        }

        public static string InfReportSpeedOffName { get { return "infReport_speedOff"; } }
        public bool InfReportSpeedOff
        {
            get { return GetParam(InfReportSpeedOffName, false, STypes.UserGlobal); }
            set { SetParam(InfReportSpeedOffName, value); }
        }

        public static string InfReportManipulationOffName { get { return "infReport_manipulationOff"; } }
        public bool InfReportManipulationOff
        {
            get { return GetParam(InfReportManipulationOffName, false, STypes.UserGlobal); }
            set { SetParam(InfReportManipulationOffName, value); }
        }

        public static string HideHandCorrectionSymbolInGraphicName { get { return "hideHandCorrectionSymbolInGraphic"; } }
        /// <summary>
        /// Default false. Like the geo-location flag below, it is a top-level key in the UserGlobal
        /// scope.
        /// </summary>
        public bool HideHandCorrectionSymbolInGraphic
        {
            get { return GetParam(HideHandCorrectionSymbolInGraphicName, false, STypes.UserGlobal); }
            set { SetParam(HideHandCorrectionSymbolInGraphicName, value); }
        }

        public static string CalculateImpreciseGeoLocationsOnSaveName { get { return "calculateImpreciseGeoLocationsOnSave"; } }
        public bool CalculateImpreciseGeoLocationsOnSave
        {
            get { return GetParam(CalculateImpreciseGeoLocationsOnSaveName, false, STypes.UserGlobal); }
            set { SetParam(CalculateImpreciseGeoLocationsOnSaveName, value); }
        }

        /// <summary>
        /// From here on, most key names are public static fields rather than get-only properties.
        /// Assigning to one at run time changes the key that both getter and setter use.
        /// </summary>
        public static string KeepDriverVehicleSelectionBetweenReportsName = "keepDriverVehicleSelectionBetweenReports";
        public bool KeepDriverVehicleSelectionBetweenReports
        {
            // The default is not a literal but the value of CompilationFlags.IsPolice at the time
            // of the read.
            get { return GetParam(KeepDriverVehicleSelectionBetweenReportsName, CompilationFlags.IsPolice, STypes.UserGlobal); }
            set { SetParam(KeepDriverVehicleSelectionBetweenReportsName, value); }
        }

        public static string UseSelectedDriverVehicleFromArchivViewInReportsName = "useSelectedDriverVehicleFromArchivViewInReports";
        /// <summary>
        /// The archive-view driver/vehicle selection defaults to true, while the date selection
        /// below defaults to false. The two are separate keys and can be set independently.
        /// </summary>
        public bool UseSelectedDriverVehicleFromArchivViewInReports
        {
            get { return GetParam(UseSelectedDriverVehicleFromArchivViewInReportsName, true, STypes.UserGlobal); }
            set { SetParam(UseSelectedDriverVehicleFromArchivViewInReportsName, value); }
        }

        public static string UseSelectedDatesFromArchivViewInReportsName = "useSelectedDatesFromArchivViewInReports";
        public bool UseSelectedDatesFromArchivViewInReports
        {
            get { return GetParam(UseSelectedDatesFromArchivViewInReportsName, false, STypes.UserGlobal); }
            set { SetParam(UseSelectedDatesFromArchivViewInReportsName, value); }
        }

        // Optionen: "Rules compliance"
        public static string DrivePauseMinorationName = "DrivePauseMinoration";
        /// <summary>
        /// Uses the "pane_options_law_Drivebreak" section, repeated as a literal in getter and
        /// setter. Both literals must change together, or the getter stops finding what the setter
        /// wrote.
        /// </summary>
        public bool DrivePauseMinoration
        {
            get { return GetParam("pane_options_law_Drivebreak", DrivePauseMinorationName, false, STypes.UserGlobal); }
            set { SetParam("pane_options_law_Drivebreak", DrivePauseMinorationName, value); }
        }

        public static string CalcWeekDriveUTCName = "calcWeekDriveUTC";
        /// <summary>
        /// Shares the "pane_options_law_Drivebreak" section with DrivePauseMinoration. The default
        /// is false.
        /// </summary>
        public bool CalcWeekDriveUTC
        {
            get { return GetParam("pane_options_law_Drivebreak", CalcWeekDriveUTCName, false, STypes.UserGlobal); }
            set { SetParam("pane_options_law_Drivebreak", CalcWeekDriveUTCName, value); }
        }

        // Red checked Infringements for PDF in Report 5
        public static string ShowUncheckedInfractionsInPDFName = "showUncheckedInfractionsInPDF";
        public bool ShowUncheckedInfractionsInPDF
        {
            get { return GetParam(ShowUncheckedInfractionsInPDFName, false, STypes.UserGlobal); }
            set { SetParam(ShowUncheckedInfractionsInPDFName, value); }
        }

        public static string TimaIsWorkLawName = "timaIsWorkLaw";
        /// <summary>
        /// Defaults to true, unlike the false defaults of the flags around it.
        /// </summary>
        public bool TimaIsWorkLaw
        {
            get { return GetParam(TimaIsWorkLawName, true, STypes.UserGlobal); }
            set { SetParam(TimaIsWorkLawName, value); }
        }
        // EU Law Weekaverage span

        // Calender span 16 or 4 weeks
        public static string EuLawWeekAverageSpanName = "EU_Law_WeekAverageSpan";
        /// <summary>
        /// Any int stored is returned as is, and the default is 16. Nothing here restricts the
        /// value to the two spans named above.
        /// </summary>
        public int EuLawWeekAverageSpan
        {
            get { return GetParam(EuLawWeekAverageSpanName, 16, STypes.UserGlobal); }
            set { SetParam(EuLawWeekAverageSpanName, value); }
        }

        // Short Pause (<15min) count as work-law
        public static string ShortPauseIsLawWorkName = "shortPauseIsLawWork";
        /// <summary>
        /// This flag and ShortPauseIsSoldWork are independent keys, both false by default. The
        /// 15-minute threshold named in the comments is not encoded in this class.
        /// </summary>
        public bool ShortPauseIsLawWork
        {
            get { return GetParam(ShortPauseIsLawWorkName, false, STypes.UserGlobal); }
            set { SetParam(ShortPauseIsLawWorkName, value); }
        }

        // Short Pause (<15min) count as sold-work
        public static string ShortPauseIsSoldWorkName = "shortPauseIsSoldWork";
        public bool ShortPauseIsSoldWork
        {
            get { return GetParam(ShortPauseIsSoldWorkName, false, STypes.UserGlobal); }
            set { SetParam(ShortPauseIsSoldWorkName, value); }
        }

        // Availability-time count as work-time
        public static string CountStandbyIsWorkName = "countStandbyAsWork";
        /// <summary>
        /// The default is whatever a CompilationFlags flag holds at read time. The four "add check"
        /// and "integrate daily" options below use the negation of that same flag.
        /// </summary>
        public bool CountStandbyIsWork
        {
            get { return GetParam(CountStandbyIsWorkName, CompilationFlags.IsObrebex, STypes.UserGlobal); }
            set { SetParam(CountStandbyIsWorkName, value); }
        }


        // Verstoesse mit OUT-Buchungen nicht beruecksichtigen
        public static string IgnoreOUTforInfractionsName = "ignoreOUTforInfractions";
        public bool IgnoreOUTforInfractions
        {
            get { return GetParam(IgnoreOUTforInfractionsName, false, STypes.UserGlobal); }
            set { SetParam(IgnoreOUTforInfractionsName, value); }
        }

        // Doppelte Wochenruhe nach ARV1. Doppelte wöchentliche Ruhezeit erlaubt diese auf zwei Wochen aufteilen zu können.
        public static string ARV1doubleReducedWRName = "ARV1doubleReducedWR";
        /// <summary>
        /// The three options ARV1doubleReducedWR, ARV2_40minPauseAllowed and OptDailyRest are
        /// top-level keys with default false.
        /// </summary>
        public bool ARV1doubleReducedWR
        {
            get { return GetParam(ARV1doubleReducedWRName, false, STypes.UserGlobal); }
            set { SetParam(ARV1doubleReducedWRName, value); }
        }

        // ARV2: Pausen von mindestens 40 Minuten geben sie ohne Unterbruch und auf einmal am Stueck
        public static string ARV2_40minPauseAllowedName = "ARV2_40minPauseAllowed";
        public bool ARV2_40minPauseAllowed
        {
            get { return GetParam(ARV2_40minPauseAllowedName, false, STypes.UserGlobal); }
            set { SetParam(ARV2_40minPauseAllowedName, value); }
        }

        // Verkuerzte Tagesschichten erlauben frueheren Schichtbeginn 1 von 6 bzw. 1 von 7 Arbeitstagen
        public static string OptDailyRestName = "OptDailyRest";
        public bool OptDailyRest
        {
            get { return GetParam(OptDailyRestName, false, STypes.UserGlobal); }
            set { SetParam(OptDailyRestName, value); }
        }

        // Zeitabaweichungen, die nachtraglich ohne Korrektur eingegeben werden duerfen
        public static string AddCheckDepatureCheckMinName = "addCheckDepatureCheckMin";
        /// <summary>
        /// The value is in minutes, with a default of 5. The section "Pane_options_report_law"
        /// begins with a capital P, while the law sections are lower-case "pane_options_law_*".
        /// Section strings are matched as given, so their casing must be kept exactly.
        /// </summary>
        public int AddCheckDepatureCheckMin
        {
            get { return GetParam("Pane_options_report_law", AddCheckDepatureCheckMinName, 5, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", AddCheckDepatureCheckMinName, value); }
        }

        // Zeitabgleich Fahrtenschreiber (Uhr im Fahrtenschreiber) mit Obrebexzeit
        public static string CheckGNSSTachographTimeDifferenceName = "checkGNSSTachographTimeDifference";
        /// <summary>
        /// This on/off flag and the tolerance below are separate keys. The tolerance, in minutes
        /// with a default of 3, keeps its stored value whether or not the check is switched on.
        /// </summary>
        public bool CheckGNSSTachographTimeDifference
        {
            get { return GetParam("Pane_options_report_law", CheckGNSSTachographTimeDifferenceName, false, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", CheckGNSSTachographTimeDifferenceName, value); }
        }

        // 03.04.2015 BSH-104 Times Gnss-Tacho
        public static string CheckGNSSTachographTimeDifferenceToleranceMinutesName = "checkGNSSTachographTimeDifferenceTolerance";
        public int CheckGNSSTachographTimeDifferenceToleranceMinutes
        {
            get { return GetParam("Pane_options_report_law", CheckGNSSTachographTimeDifferenceToleranceMinutesName, 3, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", CheckGNSSTachographTimeDifferenceToleranceMinutesName, value); }
        }

        /// <summary>
        /// Minimale Toleranz (in Minuten) zwischen manuell eingegebener Startzeit und Startzeit gem. Fahrtenschreiber bzw. Nachforschung 
        /// bis zu der noch ein INFO (nicht aber ein INFRINGEMENT) erzeugt wird, falls die eingegebene Startzeit früher 
        /// als die Fahrtenschreiberzeit angegeben ist.
        /// </summary>
        public static string CheckMinManualEntryToleranceValueName = "CheckMinManualEntryToleranceValue";
        /// <summary>
        /// Integer minutes with a default of 10. The max counterpart defaults to 18. These value
        /// keys differ from the boolean CheckMin/MaxManualEntryTolerance keys further down only by
        /// the "Value" suffix.
        /// </summary>
        public int CheckMinManualEntryToleranceValue
        {
            get { return GetParam("Pane_options_report_law", CheckMinManualEntryToleranceValueName, 10, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", CheckMinManualEntryToleranceValueName, value); }
        }

        /// <summary>
        /// Minimale Toleranz (in Minuten) zwischen manuell eingegebener Endzeit und Endzeit gem. Fahrtenschreiber bzw. Nachforschung 
        /// bis zu der noch ein INFO (nicht aber ein INFRINGEMENT) erzeugt wird, falls die eingegebene Endzeit später 
        /// als die Fahrtenschreiberzeit angegeben ist.
        /// </summary>
        public static string CheckMaxManualEntryToleranceValueName = "CheckMaxManualEntryToleranceValue";
        public int CheckMaxManualEntryToleranceValue
        {
            get { return GetParam("Pane_options_report_law", CheckMaxManualEntryToleranceValueName, 18, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", CheckMaxManualEntryToleranceValueName, value); }
        }

        public static string AddCheckManualEntryName = "addCheckManualEntry";
        /// <summary>
        /// The default is the negation of the CompilationFlags flag that CountStandbyIsWork uses,
        /// so the two defaults are always opposite.
        /// </summary>
        public bool AddCheckManualEntry
        {
            get { return GetParam("Pane_options_report_law", AddCheckManualEntryName, !CompilationFlags.IsObrebex, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", AddCheckManualEntryName, value); }
        }

        // represents the former definition "mindifferenceKilometer" = false from Visual Basic project "tplus_Pane_reports.vb"
        public static string CheckMinManualEntryToleranceName = "CheckMinManualEntryTolerance";
        /// <summary>
        /// This boolean and its max twin below default to false. They are distinct from the integer
        /// tolerance values above, which keep their own stored numbers.
        /// </summary>
        public bool CheckMinManualEntryTolerance
        {
            get { return GetParam("Pane_options_report_law", CheckMinManualEntryToleranceName, false, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", CheckMinManualEntryToleranceName, value); }
        }

        // represents the former definition "maxdifferenceKilometer" = false from Visual Basic project "tplus_Pane_reports.vb"
        public static string CheckMaxManualEntryToleranceName = "CheckMaxManualEntryTolerance";
        public bool CheckMaxManualEntryTolerance
        {
            get { return GetParam("Pane_options_report_law", CheckMaxManualEntryToleranceName, false, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", CheckMaxManualEntryToleranceName, value); }
        }

        // Bei Reports "Einhaltung Pausenzeiten" wird neue Klassifikation von Infos neben Infringements angezeigt
        //   Infos werden farblich anders dargestellt, unten gruppiert und zaehlen standardmaessig nicht als Infringements
        //   lediglich Infos oder Textzeilen ohne Infos haben pos 2 'ok',
        //   Infringements haben pos 1 'infringement', 
        //   Infos und Infringements haben immer pos 3 'Detail'-Text
        //   weitere verfeinerte Klassifikation von Infos mittels 'Typ1'-Merkmal; gegebenens et als Infringment klassifiziert
        public static string ShowInfringementClassificationSummaryName = "showInfringementClassificationSummary";
        /// <summary>
        /// Default false. All the report options in this block share the "Pane_options_report_law"
        /// section.
        /// </summary>
        public bool ShowInfringementClassificationSummary
        {
            get { return GetParam("Pane_options_report_law", ShowInfringementClassificationSummaryName, false, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", ShowInfringementClassificationSummaryName, value); }
        }

        // Zeige/verstecke Bla-Fahrernotizen in Verstoesse-Report
        public static string ShowDriverNotesInInfringementReportName = "showDriverNotesInInfringementReport";
        public bool ShowDriverNotesInInfringementReport
        {
            get { return GetParam("Pane_options_report_law", ShowDriverNotesInInfringementReportName, false, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", ShowDriverNotesInInfringementReportName, value); }
        }

        // Report 1 Einhaltung Pausenzeiten: Einstellung fuer Tagesueersicht im Report "Einhaltung Pausenzeiten"
        public static string InfReportTrivialMinutesName = "infReport_trivialMinutes";
        /// <summary>
        /// A whole number of minutes with a default of 5. It is stored independently of
        /// InfReportTrivialOff, so switching the trivial filter off keeps the minute value.
        /// </summary>
        public int InfReportTrivialMinutes
        {
            get { return GetParam("Pane_options_report_law", InfReportTrivialMinutesName, 5, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", InfReportTrivialMinutesName, value); }
        }

        public static string InfReportTrivialOffName = "infReport_trivialOff";
        public bool InfReportTrivialOff
        {
            get { return GetParam("Pane_options_report_law", InfReportTrivialOffName, false, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", InfReportTrivialOffName, value); }
        }

        public static string AddCheckPlaceEntryName = "addCheckPlaceEntry";
        public bool AddCheckPlaceEntry
        {
            get { return GetParam("Pane_options_report_law", AddCheckPlaceEntryName, !CompilationFlags.IsObrebex, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", AddCheckPlaceEntryName, value); }
        }

        public static string CheckDriverCardTimeOverlappingName = "CheckDriverCardTimeOverlapping";
        /// <summary>
        /// The two driver-card checks default to false and are independent keys.
        /// </summary>
        public bool CheckDriverCardTimeOverlapping
        {
            get { return GetParam("Pane_options_report_law", CheckDriverCardTimeOverlappingName, false, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", CheckDriverCardTimeOverlappingName, value); }
        }

        public static string CheckRemovalDriverCardBeforeEndOfWorkingPeriodName = "CheckRemovalDriverCardBeforeEndOfWorkingPeriod";
        public bool CheckRemovalDriverCardBeforeEndOfWorkingPeriod
        {
            get { return GetParam("Pane_options_report_law", CheckRemovalDriverCardBeforeEndOfWorkingPeriodName, false, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", CheckRemovalDriverCardBeforeEndOfWorkingPeriodName, value); }
        }

        public static string InfReportDaySummaryOffName = "infReport_daySummaryOff";
        /// <summary>
        /// This "Off" flag defaults to true, unlike the other InfReport*Off flags, which default to
        /// false.
        /// </summary>
        public bool InfReportDaySummaryOff
        {
            get { return GetParam("Pane_options_report_law", InfReportDaySummaryOffName, true, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", InfReportDaySummaryOffName, value); }
        }

        // Warnungen fuer Kilometer-Zaehlerfehler und -Manipulationen ausschalten
        public static string TurnOffKmWarningsName = "turnOffKmWarnings";
        public bool TurnOffKmWarnings
        {
            get { return GetParam("Pane_options_report_law", TurnOffKmWarningsName, false, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", TurnOffKmWarningsName, value); }
        }

        // Ermittlung von Auslaendern anhand des Nationalitätscode des Fahrzeugs, anstatt des Fahrers
        public static string DetectForeignDriversByVehicleCountryCodeName = "detectForeignDriversByVehicleCountryCode";
        /// <summary>
        /// The vehicle country code below is kept even while this flag is false. Both live in the
        /// "pane_options_law_Worktime" section.
        /// </summary>
        public bool DetectForeignDriversByVehicleCountryCode
        {
            get { return GetParam("pane_options_law_Worktime", DetectForeignDriversByVehicleCountryCodeName, false, STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", DetectForeignDriversByVehicleCountryCodeName, value); }
        }

        public static string VehicleCountryCodeToDetectForeignDriversByVehicleName = "vehicleCountryCodeToDetectForeignDriversByVehicle";
        public string VehicleCountryCodeToDetectForeignDriversByVehicle
        {
            // The default code is "CH". The text is returned as stored, with no case or length
            // check.
            get { return GetParam("pane_options_law_Worktime", VehicleCountryCodeToDetectForeignDriversByVehicleName, "CH", STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", VehicleCountryCodeToDetectForeignDriversByVehicleName, value); }
        }

        /// <summary>
        /// Gesetzestexte im Reportfenster anzeigen
        /// (D) = tplus_param_setting.idx=2256
        /// </summary>
        public static string ShowLawTextsName = "showLawTexts";
        public bool ShowLawTexts
        {
            get { return GetParam("pane_options_law_Worktime", ShowLawTextsName, false, STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", ShowLawTextsName, value); }
        }

        public static string MinimalDrivePauseName = "minimalDrivePause";
        /// <summary>
        /// Integer with a default of 10, in the "pane_options_law_Drivebreak" section.
        /// </summary>
        public int MinimalDrivePause
        {
            get { return GetParam("pane_options_law_Drivebreak", MinimalDrivePauseName, 10, STypes.UserGlobal); }
            set { SetParam("pane_options_law_Drivebreak", MinimalDrivePauseName, value); }
        }

        /// <summary>
        /// (D) = 5:00
        /// </summary>
        public static string DrivePeriodBreaktimeName = "drivePeriodeBreaktime";
        public string DrivePeriodBreaktime
        {
            // A duration held as h:mm text with a default of "7:00". WorkHours below uses the same
            // form and the same default.
            get { return GetParam("pane_options_law_Drivebreak", DrivePeriodBreaktimeName, "7:00", STypes.UserGlobal); }
            set { SetParam("pane_options_law_Drivebreak", DrivePeriodBreaktimeName, value); }
        }

        public static string WorkHoursName = "workHours";
        public string WorkHours
        {
            get { return GetParam("pane_options_law_Worktime", WorkHoursName, "7:00", STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", WorkHoursName, value); }
        }

        /// <summary>
        /// (D) = 00:00
        /// </summary>
        public static string NightworkEUStartName = "nightworkEU_start";
        public string NightworkEUStart
        {
            // Start and end both default to "0:00". They are separate keys, so changing one leaves
            // the other as stored.
            get { return GetParam("pane_options_law_Worktime", NightworkEUStartName, "0:00", STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", NightworkEUStartName, value); }
        }

        /// <summary>
        /// (D) = 00:00
        /// </summary>
        public static string NightworkEUEndName = "nightworkEU_end";
        public string NightworkEUEnd
        {
            get { return GetParam("pane_options_law_Worktime", NightworkEUEndName, "0:00", STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", NightworkEUEndName, value); }
        }

        /// <summary>
        /// (D) = 10:00
        /// </summary>
        public static string NightworkEUMaxHoursName = "nightworkEU_maxHours";
        public string NightworkEUMaxHours
        {
            // The maximum defaults to "10:00", while the minimum below defaults to "00:00" with a
            // two-digit hour. Both forms occur among these defaults, so any parser of these values
            // must accept both.
            get { return GetParam("pane_options_law_Worktime", NightworkEUMaxHoursName, "10:00", STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", NightworkEUMaxHoursName, value); }
        }

        public static string NightworkEUMinHoursName = "nightworkEU_minHours";
        public string NightworkEUMinHours
        {
            get { return GetParam("pane_options_law_Worktime", NightworkEUMinHoursName, "00:00", STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", NightworkEUMinHoursName, value); }
        }

        /// <summary>
        /// (D) = SUMM(wr)/8 >15
        /// </summary>
        public static string Nightwork2002_15Name = "Nightwork2002_15";
        /// <summary>
        /// Both night-work rule flags default to false and are separate keys.
        /// </summary>
        public bool Nightwork2002_15
        {
            get { return GetParam("pane_options_law_Worktime", Nightwork2002_15Name, false, STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", Nightwork2002_15Name, value); }
        }

        /// <summary>
        /// (D) = wr.5 - wr.4>3
        /// </summary>
        public static string NightworkContinousName = "Nightwork_continous";
        public bool NightworkContinous
        {
            get { return GetParam("pane_options_law_Worktime", NightworkContinousName, false, STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", NightworkContinousName, value); }
        }

        /// <summary>
        /// (D) = true
        /// </summary>
        public static string IntegrateWorkTimeValidationName = "integrateWorkTimeValidation";
        public bool IntegrateWorkTimeValidation
        {
            // Defaults to true.
            get { return GetParam("pane_options_law_Worktime", IntegrateWorkTimeValidationName, true, STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", IntegrateWorkTimeValidationName, value); }
        }

        /// <summary>
        /// (D) = True
        /// </summary>
        public static string IntegrateDailyWorkTimeName = "integrateDalyWorktime";
        /// <summary>
        /// The stored key text is "integrateDalyWorktime", spelled as it stands. To trace the
        /// stored data, search for that literal rather than the property name.
        /// </summary>
        public bool IntegrateDailyWorkTime
        {
            get { return GetParam("pane_options_law_Worktime", IntegrateDailyWorkTimeName, !CompilationFlags.IsObrebex, STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", IntegrateDailyWorkTimeName, value); }
        }

        public static string AddCheckDepartureName = "addCheckDeparture";
        public bool AddCheckDeparture
        {
            get { return GetParam("Pane_options_report_law", AddCheckDepartureName, !CompilationFlags.IsObrebex, STypes.UserGlobal); }
            set { SetParam("Pane_options_report_law", AddCheckDepartureName, value); }
        }

        public static string DoDrivePeriodCorrectionName = "doDrivePeriodCorrection";
        /// <summary>
        /// Defaults to false, while OnlyThruMidnight below defaults to true. Both are in the
        /// worktime section.
        /// </summary>
        public bool DoDrivePeriodCorrection
        {
            get { return GetParam("pane_options_law_Worktime", DoDrivePeriodCorrectionName, false, STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", DoDrivePeriodCorrectionName, value); }
        }

        public static string OnlyThruMidnightName = "onlyThruMidnight";
        public bool OnlyThruMidnight
        {
            get { return GetParam("pane_options_law_Worktime", OnlyThruMidnightName, true, STypes.UserGlobal); }
            set { SetParam("pane_options_law_Worktime", OnlyThruMidnightName, value); }
        }

        /// <summary> Optionen-Fahrzeitregelung (Pausenberechnung) aus </summary>
        public static string OptionLawCalcDrivebreakDefaultName = "option_law_Calc_Drivebreak_default";
        /// <summary>
        /// This flag defaults to true and the one below to false. They are stored independently,
        /// and nothing here keeps them mutually exclusive.
        /// </summary>
        public bool OptionLawCalcDrivebreakDefault
        {
            get { return GetParam("pane_options_law_Drivebreak", OptionLawCalcDrivebreakDefaultName, true, STypes.UserGlobal); }
            set { SetParam("pane_options_law_Drivebreak", OptionLawCalcDrivebreakDefaultName, value); }
        }

        /// <summary> Optionen-Fahrzeitregelung (Pausenberechnung) ein </summary>
        public static string OptionLawCalcDrivebreakAfter45or15_30minBreakName = "option_law_Calc_Drivebreak_after45or15_30min_break";
        public bool OptionLawCalcDrivebreakAfter45or15_30minBreak
        {
            get { return GetParam("pane_options_law_Drivebreak", OptionLawCalcDrivebreakAfter45or15_30minBreakName, false, STypes.UserGlobal); }
            set { SetParam("pane_options_law_Drivebreak", OptionLawCalcDrivebreakAfter45or15_30minBreakName, value); }
        }

        /// <summary> UserLoginLanguage </summary>
        public string UserLang
        {
            // The default TextResources.CurrentLangCode is evaluated on every read, so an unset
            // value follows whichever language is current at that moment. The setter passes the
            // scope before the value, which is a different argument order from the other setters.
            get { return GetParam("pane_view", "lang", TextResources.CurrentLangCode, STypes.UserGlobal); }
            set { SetParam("pane_view", "lang", STypes.UserGlobal, value); }
        }

        /// <summary>
        /// An instance property used only as a key prefix. The index is appended to it to form one
        /// key per driver slot.
        /// </summary>
        public string BackgroundColorDriverName { get { return "backgroundColorDriver"; } }

        /// <summary> Hintergrundfarbe in Dienstplan </summary>
        public int GetDriverBackgroundArbgColor(int index)
        {
            // The key is the prefix plus the index: index 3 reads "backgroundColorDriver3", with
            // -1 as the not-set default.
            var driverArgb = GetParam(BackgroundColorDriverName + index, -1, STypes.UserGlobal);
            // A stored -1 is treated the same as unset. Because -1 is the ARGB value of opaque
            // white, that colour always falls through to the palette.
            if (driverArgb != -1)
                return driverArgb;
            // The palette colours are built from RGB only, so their ARGB carries full alpha 255.
            return GetDefaultDriverBackgroundColor(index).ToArgb();
        }

        private static Color GetDefaultDriverBackgroundColor(int index)
        {
            // Negative indexes become 0, which maps to Transparent in the switch below.
            if (index < 0) index = 0;
            // Indexes above 6 wrap into the range 1 to 6. For example, 7 becomes (6 % 6) + 1 = 1,
            // 12 becomes 6, and 13 becomes 1. Index 0 never enters the cycle.
            if (index > 6) index = (index - 1) % 6 + 1;
            switch (index)
            {
                case 1: return Color.FromArgb(128, 255, 255);
                case 2: return Color.FromArgb(255, 255, 128);
                case 3: return Color.FromArgb(128, 155, 255);
                case 4: return Color.FromArgb(128, 255, 75);
                case 5: return Color.FromArgb(128, 55, 255);
                case 6: return Color.FromArgb(255, 193, 132);
                // Reached only for index 0, including negatives after clamping.
                default: return Color.Transparent;
            }
        }
    }
}
