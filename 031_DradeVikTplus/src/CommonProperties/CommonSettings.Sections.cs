/*
 * The option panes of the settings as sections of CommonSettings (MainProperties.GSetting.PaneView,
 * .PaneUser, .PanePrintView …). A section is a thin view over the same GlobalSettings list: each
 * option reads its item (section name + key) with the default the callers imply and writes it back
 * through SetParam, so it is loaded and saved with the rest (XML file or t_settings). Options that
 * CommonSettings already has as flat properties are passed through to them, so each option keeps
 * one key. Per-view options add "_view" and the view number to the key (header_left_view3), as the
 * older settings.xml did; the specific work law keeps one section per rule.
 */
using System;
using System.Data.SqlClient;
using DradeVik.GlobalSetting;
using DradeVik.Resources;

namespace DradeVik.Tplus.CommonProperties
{
    public partial class CommonSettings
    {
        /// <summary>
        /// Cache of the resolved zone: null until the first read of UserTimeZone and replaced only
        /// by ReloadUserTimeZone, so storing a new TimeZone id alone leaves the old zone in use.
        /// </summary>
        private TimeZoneInfo _userTimeZone;

        /// <summary>
        /// The user's time zone: the system zone whose id is stored in TimeZone, the local zone when
        /// none is stored or the id is unknown here. Read once, until ReloadUserTimeZone.
        /// </summary>
        public TimeZoneInfo UserTimeZone
        {
            get
            {
                // The first read resolves and stores the zone; later reads return the cached
                // object without looking at TimeZone again.
                if (_userTimeZone == null)
                {
                    ReloadUserTimeZone();
                }
                return _userTimeZone;
            }
        }

        /// <summary>
        /// Resolves the stored TimeZone id and replaces the cache; call it after TimeZone changes
        /// so that UserTimeZone follows. Every path that finds no usable zone ends with
        /// TimeZoneInfo.Local, for example a missing id or an id unknown on this machine.
        /// </summary>
        public void ReloadUserTimeZone()
        {
            TimeZoneInfo zone = TimeZoneInfo.Local;
            string id = TimeZone;
            // A null or empty id skips the lookup entirely and keeps the local zone.
            if (!string.IsNullOrEmpty(id))
            {
                // Only the not-found and invalid-zone errors are swallowed and fall back to the
                // local zone; any other exception of the lookup reaches the caller and leaves the
                // cache as it was.
                try
                {
                    zone = TimeZoneInfo.FindSystemTimeZoneById(id);
                }
                catch (TimeZoneNotFoundException)
                {
                }
                catch (InvalidTimeZoneException)
                {
                }
            }
            // Written after the lookup, so the cache holds either the found zone or the local one
            // and is never set to null here.
            _userTimeZone = zone;
        }

        /// <summary> Milog over these settings (the same object Milog returns).</summary>
        public Milog MilogObj => Milog;

        /// <summary> Appended to the database name to name the documents database.</summary>
        public string DocumentDatabasePostfix => GetParam("Global_DocumentManagement", "documentDatabasePostfix", "_documents", STypes.Global);

        /// <summary>
        /// Base of the sections: the settings object, the stored section name and the kind the
        /// section's items are read and written with.
        /// </summary>
        public abstract class SettingsSection
        {
            /// <summary>
            /// Joined between an option name and a view id to form per-view keys: "border_top" +
            /// "_view" + "3" gives "border_top_view3".
            /// </summary>
            protected const string ViewSuffix = "_view";
            /// <summary>
            /// The settings object every section reads and writes through; a section holds no
            /// values of its own, so two section objects over the same settings always see the same
            /// data.
            /// </summary>
            protected readonly CommonSettings _s;
            /// <summary>
            /// The section name every Get and Set of this class uses; methods that take a section
            /// argument or call RuleSection address other sections, still with this Scope.
            /// </summary>
            public string Section { get; }
            /// <summary>
            /// Passed with every read and write; the sections named Global_… and Main use
            /// STypes.Global, all other sections in this file STypes.UserGlobal.
            /// </summary>
            protected STypes Scope { get; }

            /// <summary>
            /// Only the derived section classes construct it; the settings reference is kept, so
            /// the section works on the live settings object.
            /// </summary>
            protected SettingsSection(CommonSettings settings, string section, STypes scope)
            {
                _s = settings;
                Section = section;
                Scope = scope;
            }

            /// <summary>
            /// The overloads pick GetParam's overload by the type of the default, so the default
            /// decides how the item is read: Get("port", 25) reads an int, Get("border_top", 15d) a
            /// double.
            /// </summary>
            protected bool Get(string name, bool defaultValue) { return _s.GetParam(Section, name, defaultValue, Scope); }
            protected int Get(string name, int defaultValue) { return _s.GetParam(Section, name, defaultValue, Scope); }
            protected long Get(string name, long defaultValue) { return _s.GetParam(Section, name, defaultValue, Scope); }
            protected double Get(string name, double defaultValue) { return _s.GetParam(Section, name, defaultValue, Scope); }
            protected string Get(string name, string defaultValue) { return _s.GetParam(Section, name, defaultValue, Scope); }
            /// <summary>
            /// Set passes the scope before the value, the reverse of GetParam's default-then-scope
            /// order; the static type of the value chooses the SetParam overload, so writing an int
            /// literal uses the int overload even for an item read as double elsewhere.
            /// </summary>
            protected void Set(string name, bool value) { _s.SetParam(Section, name, Scope, value); }
            protected void Set(string name, int value) { _s.SetParam(Section, name, Scope, value); }
            protected void Set(string name, long value) { _s.SetParam(Section, name, Scope, value); }
            protected void Set(string name, double value) { _s.SetParam(Section, name, Scope, value); }
            protected void Set(string name, string value) { _s.SetParam(Section, name, Scope, value); }

            /// <summary> Writes a value of a type known only at run time through the typed setters.</summary>
            protected void SetObject<T>(string section, string name, T value)
            {
                // Boxing lets the type patterns test a generic value; bool, int, long and double
                // go to their typed setters, and every other type, short, float, enums and strings
                // included, reaches the default branch.
                switch ((object)value)
                {
                    case bool b: _s.SetParam(section, name, Scope, b); break;
                    case int i: _s.SetParam(section, name, Scope, i); break;
                    case long l: _s.SetParam(section, name, Scope, l); break;
                    case double d: _s.SetParam(section, name, Scope, d); break;
                    // A null value matches no type pattern and comes here, where it is written as
                    // "" rather than by calling ToString on it; anything else is written as its
                    // ToString text.
                    default: _s.SetParam(section, name, Scope, value == null ? "" : value.ToString()); break;
                }
            }

            /// <summary>
            /// Reads a value of a type known only at run time: the stored value when it is a T or
            /// its text converts to T, else defaultValue.
            /// </summary>
            protected T GetObject<T>(string section, string name, T defaultValue)
            {
                // The stored value arrives as object; its runtime type decides which of the two
                // paths below returns it.
                object value = _s.GetParamO(section, name, defaultValue, Scope).Value;
                // A value already of type T, such as a boxed bool when T is bool, is returned
                // without any conversion.
                if (value is T typed)
                {
                    return typed;
                }
                try
                {
                    // Otherwise the value's text is converted with the invariant culture: "true"
                    // gives true for bool, "12" gives 12 for int, "1.5" gives 1.5 for double
                    // whatever decimal separator the machine uses.
                    return (T)Convert.ChangeType(value.ToString(), typeof(T), System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is NullReferenceException)
                {
                    // Text that does not parse ("abc" as int), a number out of T's range
                    // ("99999999999" as int), a type Convert cannot reach, or a null value (its
                    // ToString throws) all yield the caller's default instead of an exception.
                    return defaultValue;
                }
            }

            /// <summary> The section of one rule or report (1, 2, 3 …).</summary>
            protected string RuleSection(int rule) { return Section + rule; }
        }

        /// <summary>
        /// Each access builds a new section object over this settings instance; a section carries
        /// only the reference, its name and its scope, so creating one is cheap and nothing is
        /// cached between reads.
        /// </summary>
        public SectionDefault Default => new SectionDefault(this);
        public SectionPaneView PaneView => new SectionPaneView(this);
        public SectionPaneUser PaneUser => new SectionPaneUser(this);
        public SectionPaneSmtp PaneSmtp => new SectionPaneSmtp(this);
        public SectionPaneSmtpGlobal PaneSmtpGlobal => new SectionPaneSmtpGlobal(this);
        public SectionPaneErrorReport PaneErrorReport => new SectionPaneErrorReport(this);
        public SectionPaneProxy PaneProxy => new SectionPaneProxy(this);
        public SectionPanePrinter PanePrinter => new SectionPanePrinter(this);
        /// <summary>
        /// PanePrintView shares the "pane_printer" section with PanePrinter; its keys end in _view
        /// and a view id, so they stay apart from PanePrinter's flat keys.
        /// </summary>
        public SectionPanePrintView PanePrintView => new SectionPanePrintView(this);
        public SectionPaneDriverOverview PaneDriverOverview => new SectionPaneDriverOverview(this);
        /// <summary>
        /// DriverOverview2 and PaneDriverOverview address the same "pane_driverOverview" section
        /// with different keys.
        /// </summary>
        public SectionDriverOverview2 DriverOverview2 => new SectionDriverOverview2(this);
        public SectionPaneLayoutView PaneLayoutView => new SectionPaneLayoutView(this);
        public SectionPaneRowsView PaneRowsView => new SectionPaneRowsView(this);
        public SectionPaneTodo PaneTodo => new SectionPaneTodo(this);
        public SectionPaneBackup PaneBackup => new SectionPaneBackup(this);
        public SectionPaneCardReader PaneCardReader => new SectionPaneCardReader(this);
        public SectionPaneDB PaneDB => new SectionPaneDB(this);
        public SectionPaneDDDFileSaveOptions PaneDDDFileSaveOptions => new SectionPaneDDDFileSaveOptions(this);
        public SectionPaneDocumentManagement PaneDocumentManagement => new SectionPaneDocumentManagement(this);
        public SectionPaneInfringements PaneInfringements => new SectionPaneInfringements(this);
        public SectionPaneInternalVehicleOptions PaneInternalVehicleOptions => new SectionPaneInternalVehicleOptions(this);
        public SectionPaneLog PaneLog => new SectionPaneLog(this);
        public SectionPaneOptionsLawDrivebreak PaneOptionsLawDrivebreak => new SectionPaneOptionsLawDrivebreak(this);
        public SectionPaneOptionsLawResttime PaneOptionsLawResttime => new SectionPaneOptionsLawResttime(this);
        public SectionPaneOptionsLawWorktime PaneOptionsLawWorktime => new SectionPaneOptionsLawWorktime(this);
        public SectionPaneOptionsReportLaw PaneOptionsReportLaw => new SectionPaneOptionsReportLaw(this);
        public SectionPaneSchedulerItemsSettingsArchiveView PaneSchedulerItemsSettingsArchiveView => new SectionPaneSchedulerItemsSettingsArchiveView(this);
        /// <summary>
        /// SpecificWorkLaw reads and writes one section per rule, named from its base name and the
        /// rule number.
        /// </summary>
        public SectionSpecificWorkLaw SpecificWorkLaw => new SectionSpecificWorkLaw(this);
        public SectionVuSerialDownload VuSerialDownload => new SectionVuSerialDownload(this);
        public SectionKeyScanner KeyScanner => new SectionKeyScanner(this);
        public SectionBkrFQ BkrFQ => new SectionBkrFQ(this);
        public SectionReport108 Report108 => new SectionReport108(this);
        public SectionReport109 Report109 => new SectionReport109(this);
        public SectionDriverMonthlyExtendedFilter DriverMonthlyExtendedFilter => new SectionDriverMonthlyExtendedFilter(this);
        public SectionInstantViewOptions InstantViewOptions => new SectionInstantViewOptions(this);
        public SectionExportImportGroup ExportImportGroup => new SectionExportImportGroup(this);
        public SectionNotes Notes => new SectionNotes(this);
        /// <summary>
        /// The category selection is built with "" as its section; its callers name the section on
        /// every read.
        /// </summary>
        public SectionInfringementCategorySelection InfringementCategorySelection => new SectionInfringementCategorySelection(this);
        public SectionMain Main => new SectionMain(this);
        public SectionGlobalHieplerService Global_HieplerService => new SectionGlobalHieplerService(this);
        public SectionExtendedNightDriveRulesSettings ExtendedNightDriveRulesSettings => new SectionExtendedNightDriveRulesSettings(this);

        public class SectionDefault : SettingsSection
        {
            /// <summary>
            /// The "Default" section in the UserGlobal scope; it mixes options passed through to
            /// CommonSettings properties with items read directly from this section.
            /// </summary>
            public SectionDefault(CommonSettings settings) : base(settings, "Default", STypes.UserGlobal) { }

            /// <summary>
            /// Pass-through: the value lives in the CommonSettings property of the same name, so
            /// the section adds no key of its own for it.
            /// </summary>
            public string DefaultFontFamily { get { return _s.DefaultFontFamily; } set { _s.DefaultFontFamily = value; } }
            public bool CalculateImpreciseGeoLocationsOnSave { get { return _s.CalculateImpreciseGeoLocationsOnSave; } set { _s.CalculateImpreciseGeoLocationsOnSave = value; } }
            /// <summary>
            /// Delegates to the settings; the index's meaning and range are those of
            /// CommonSettings.GetDriverBackgroundArbgColor.
            /// </summary>
            public int GetDriverBackgroundArbgColor(int index) => _s.GetDriverBackgroundArbgColor(index);
            /// <summary>
            /// Stored in "Default" under "showTechdata"; false while no value is stored.
            /// </summary>
            public bool ShowTechdata { get { return Get("showTechdata", false); } set { Set("showTechdata", value); } }
            /// <summary> Applies the mobility package rules regardless of their start dates (LawSettings).</summary>
            public bool MobilitypackStartDisableDateCheck { get { return Get("mobilitypackStartDisableDateCheck", false); } set { Set("mobilitypackStartDisableDateCheck", value); } }
            // Minutes. Standby is paid up to this day's working time; the shift limits are 24 h less the regular (11 h) and the reduced (9 h) daily rest.
            public int MaxStandbyPaidSupplement { get { return Get("maxStandbyPaidSupplement", 600); } set { Set("maxStandbyPaidSupplement", value); } }
            /// <summary>
            /// 24 h − 11 h = 13 h, stored as 780 minutes unless a value is set.
            /// </summary>
            public int ShiftExeedLimit1 { get { return Get("shiftExeedLimit1", 13 * 60); } set { Set("shiftExeedLimit1", value); } }
            /// <summary>
            /// 24 h − 9 h = 15 h, stored as 900 minutes unless a value is set.
            /// </summary>
            public int ShiftExeedLimit2 { get { return Get("shiftExeedLimit2", 15 * 60); } set { Set("shiftExeedLimit2", value); } }
        }

        public class SectionPaneView : SettingsSection
        {
            /// <summary>
            /// The "pane_view" section, UserGlobal scope; the first four options and UserLang pass
            /// through, the rest are items of this section.
            /// </summary>
            public SectionPaneView(CommonSettings settings) : base(settings, "pane_view", STypes.UserGlobal) { }

            /// <summary>
            /// Pass-through options: reading or writing here is the same as using the
            /// CommonSettings property, so each keeps a single stored value.
            /// </summary>
            public bool ShowUtc { get { return _s.ShowUtc; } set { _s.ShowUtc = value; } }
            public bool SchemaRGBB { get { return _s.SchemaRGBB; } set { _s.SchemaRGBB = value; } }
            public bool ShowBreaksFilled { get { return _s.ShowBreaksFilled; } set { _s.ShowBreaksFilled = value; } }
            public bool FillBreaksOutsideShift { get { return _s.FillBreaksOutsideShift; } set { _s.FillBreaksOutsideShift = value; } }
            /// <summary>
            /// UserLang goes through the CommonSettings property; GetUserLang below reads the
            /// "lang" item of pane_view directly with the caller's default.
            /// </summary>
            public string UserLang { get { return _s.UserLang; } set { _s.UserLang = value; } }
            public string GetUserLang(string defaultValue) => Get("lang", defaultValue);
            /// <summary>
            /// Stores a list position, 0 until set.
            /// </summary>
            public int DefaultViewMode_idx { get { return Get("DefaultViewMode_idx", 0); } set { Set("DefaultViewMode_idx", value); } }
            /// <summary>
            /// The property and GetPreSelectMonth read the same "preSelectMonth" item; the property
            /// falls back to false, the method to whatever default the caller gives.
            /// </summary>
            public bool PreSelectMonth { get { return Get("preSelectMonth", false); } set { Set("preSelectMonth", value); } }
            public bool GetPreSelectMonth(bool defaultValue) { return Get("preSelectMonth", defaultValue); }
            /// <summary>
            /// Same pattern as preSelectMonth: one item, a property with false as default and a
            /// method with the caller's default.
            /// </summary>
            public bool ShowRestTimeArrowInGraphic { get { return Get("showRestTimeArrowInGraphic", false); } set { Set("showRestTimeArrowInGraphic", value); } }
            public bool GetShowRestTimeArrowInGraphic(bool defaultValue) { return Get("showRestTimeArrowInGraphic", defaultValue); }
            public bool HideTimeScaleInGraphic { get { return Get("hideTimeScaleInGraphic", false); } set { Set("hideTimeScaleInGraphic", value); } }
            /// <summary>
            /// One item per view, the view's name written into the key
            /// ("quickEditPanelEnabled_AnalyseView2"), both false until set.
            /// </summary>
            public bool QuickEditPanelEnabled_AnalyseView2 { get { return Get("quickEditPanelEnabled_AnalyseView2", false); } set { Set("quickEditPanelEnabled_AnalyseView2", value); } }
            public bool QuickEditPanelEnabled_ArchivView2 { get { return Get("quickEditPanelEnabled_ArchivView2", false); } set { Set("quickEditPanelEnabled_ArchivView2", value); } }
            /// <summary>
            /// Plain bool items of pane_view, each false until stored.
            /// </summary>
            public bool ShowAlpha { get { return Get("showAlpha", false); } set { Set("showAlpha", value); } }
            public bool ShowInfringementsArchivView { get { return Get("showInfringementsArchivView", false); } set { Set("showInfringementsArchivView", value); } }
            public bool ShowNotDefinedTimes { get { return Get("showNotDefinedTimes", false); } set { Set("showNotDefinedTimes", value); } }
            public bool StartWithDashboard { get { return Get("startWithDashboard", false); } set { Set("startWithDashboard", value); } }
            public bool StartWithTodo { get { return Get("startWithTodo", false); } set { Set("startWithTodo", value); } }
        }

        public class SectionPaneUser : SettingsSection
        {
            /// <summary>
            /// The "pane_user" section, UserGlobal scope; the contact texts read as "" while
            /// nothing is stored.
            /// </summary>
            public SectionPaneUser(CommonSettings settings) : base(settings, "pane_user", STypes.UserGlobal) { }

            public string Name { get { return Get("name", ""); } set { Set("name", value); } }
            public string Fname { get { return Get("fname", ""); } set { Set("fname", value); } }
            public string PositionInCompany { get { return Get("positionInCompany", ""); } set { Set("positionInCompany", value); } }
            /// <summary>
            /// Property and key names differ here: UserEMail is stored under "email", UserFax under
            /// "fax".
            /// </summary>
            public string UserEMail { get { return Get("email", ""); } set { Set("email", value); } }
            public string Phone { get { return Get("phone", ""); } set { Set("phone", value); } }
            public string UserFax { get { return Get("fax", ""); } set { Set("fax", value); } }
            public string Company { get { return Get("company", ""); } set { Set("company", value); } }
            /// <summary>
            /// Same "company" item as Company, with the caller's default instead of "".
            /// </summary>
            public string GetCompany(string defaultValue) { return Get("company", defaultValue); }
            public string Dsid { get { return Get("dsid", ""); } set { Set("dsid", value); } }
            /// <summary>
            /// Setting TimeZone here does not refresh UserTimeZone: the resolved zone stays cached
            /// until ReloadUserTimeZone, which this section also offers.
            /// </summary>
            public string TimeZone { get { return _s.TimeZone; } set { _s.TimeZone = value; } }
            /// <summary>
            /// The cached zone of the settings; it reflects the TimeZone stored at the last
            /// resolve, not necessarily the current one.
            /// </summary>
            public System.TimeZoneInfo UserTimeZone => _s.UserTimeZone;
            public void ReloadUserTimeZone() => _s.ReloadUserTimeZone();
        }

        public class SectionPaneSmtp : SettingsSection, ISmtpSettings
        {
            /// <summary>
            /// The "pane_smtp" section, UserGlobal scope; as an ISmtpSettings it can stand wherever
            /// the global SMTP section can.
            /// </summary>
            public SectionPaneSmtp(CommonSettings settings) : base(settings, "pane_smtp", STypes.UserGlobal) { }

            public string Host { get { return Get("host", ""); } set { Set("host", value); } }
            /// <summary>
            /// Port 25 while no value is stored; the other options default to "" or false.
            /// </summary>
            public int Port { get { return Get("port", 25); } set { Set("port", value); } }
            public bool NeedAuthentication { get { return Get("needAuthentication", false); } set { Set("needAuthentication", value); } }
            public string User { get { return Get("user", ""); } set { Set("user", value); } }
            public string Password { get { return Get("password", ""); } set { Set("password", value); } }
            public string MailSender { get { return Get("mailSender", ""); } set { Set("mailSender", value); } }
            /// <summary>
            /// The recipient list text and its default list position (recipients_defIdx, 0) are
            /// separate items; this section has them and the global one does not.
            /// </summary>
            public string Recipients { get { return Get("recipients", ""); } set { Set("recipients", value); } }
            public int Recipients_defIdx { get { return Get("recipients_defIdx", 0); } set { Set("recipients_defIdx", value); } }
            public bool UseNTLM { get { return Get("useNTLM", false); } set { Set("useNTLM", value); } }
            public bool ProxyBypass { get { return Get("proxyBypass", false); } set { Set("proxyBypass", value); } }
            public bool UseSSLConnection { get { return Get("useSSLConnection", false); } set { Set("useSSLConnection", value); } }
        }

        /// <summary> The SMTP server of all users (the same options as pane_smtp, in the global section).</summary>
        public class SectionPaneSmtpGlobal : SettingsSection, ISmtpSettings
        {
            /// <summary>
            /// The "Global_Smtp" section in the Global scope, with the same keys as pane_smtp
            /// except the two recipient items.
            /// </summary>
            public SectionPaneSmtpGlobal(CommonSettings settings) : base(settings, "Global_Smtp", STypes.Global) { }

            public string Host { get { return Get("host", ""); } set { Set("host", value); } }
            /// <summary>
            /// Port 25 while no value is stored, as in pane_smtp.
            /// </summary>
            public int Port { get { return Get("port", 25); } set { Set("port", value); } }
            public bool NeedAuthentication { get { return Get("needAuthentication", false); } set { Set("needAuthentication", value); } }
            public bool UseNTLM { get { return Get("useNTLM", false); } set { Set("useNTLM", value); } }
            public string User { get { return Get("user", ""); } set { Set("user", value); } }
            public string Password { get { return Get("password", ""); } set { Set("password", value); } }
            public string MailSender { get { return Get("mailSender", ""); } set { Set("mailSender", value); } }
            public bool ProxyBypass { get { return Get("proxyBypass", false); } set { Set("proxyBypass", value); } }
            public bool UseSSLConnection { get { return Get("useSSLConnection", false); } set { Set("useSSLConnection", value); } }
        }

        public class SectionPaneErrorReport : SettingsSection
        {
            /// <summary>
            /// The "pane_errorReport" section, UserGlobal scope.
            /// </summary>
            public SectionPaneErrorReport(CommonSettings settings) : base(settings, "pane_errorReport", STypes.UserGlobal) { }

            /// <summary>
            /// UseFax is true and UseMail false until either is stored; the two are separate items
            /// and nothing here makes them exclusive.
            /// </summary>
            public bool UseFax { get { return Get("useFax", true); } set { Set("useFax", value); } }
            public bool UseMail { get { return Get("useMail", false); } set { Set("useMail", value); } }
        }

        public class SectionPaneProxy : SettingsSection
        {
            /// <summary>
            /// The "pane_proxy" section, UserGlobal scope.
            /// </summary>
            public SectionPaneProxy(CommonSettings settings) : base(settings, "pane_proxy", STypes.UserGlobal) { }

            /// <summary>
            /// Property and key names differ: IsActive is "useProxy", Host is "proxy", Username is
            /// "user".
            /// </summary>
            public bool IsActive { get { return Get("useProxy", false); } set { Set("useProxy", value); } }
            public string Host { get { return Get("proxy", ""); } set { Set("proxy", value); } }
            public string Username { get { return Get("user", ""); } set { Set("user", value); } }
            public string Password { get { return Get("password", ""); } set { Set("password", value); } }
        }

        public class SectionPanePrinter : SettingsSection
        {
            /// <summary>
            /// The "pane_printer" section, UserGlobal scope, holding the flat printer options;
            /// PanePrintView adds per-view items to the same section.
            /// </summary>
            public SectionPanePrinter(CommonSettings settings) : base(settings, "pane_printer", STypes.UserGlobal) { }

            /// <summary>
            /// −1 while no printer index is stored, a value outside any list position.
            /// </summary>
            public int SelectedPrinter_idx { get { return Get("selectedPrinter_idx", -1); } set { Set("selectedPrinter_idx", value); } }
            public bool PrintSW { get { return Get("printSW", false); } set { Set("printSW", value); } }
            public bool Landscape { get { return Get("landscape", false); } set { Set("landscape", value); } }
            /// <summary>
            /// Margin defaults: 15 top and bottom, 25 left, 20 right, read as doubles.
            /// </summary>
            public double BorderTop { get { return Get("border_top", 15d); } set { Set("border_top", value); } }
            public double BorderBottom { get { return Get("border_bottom", 15d); } set { Set("border_bottom", value); } }
            public double BorderLeft { get { return Get("border_left", 25d); } set { Set("border_left", value); } }
            public double BorderRight { get { return Get("border_right", 20d); } set { Set("border_right", value); } }
            /// <summary>
            /// Header and footer texts are stored as written, placeholders such as [datetime] and
            /// [title] included; nothing here replaces them.
            /// </summary>
            public string HeaderLeft { get { return Get("header_left", "[datetime]"); } set { Set("header_left", value); } }
            /// <summary>
            /// Same "header_left" item as HeaderLeft, with the caller's default instead of
            /// "[datetime]".
            /// </summary>
            public string GetHeaderLeft(string defaultValue) { return Get("header_left", defaultValue); }
            public string HeaderMiddle { get { return Get("header_middle", ""); } set { Set("header_middle", value); } }
            public string GetHeaderMiddle(string defaultValue) { return Get("header_middle", defaultValue); }
            /// <summary>
            /// The right header falls back to "[title]", the middle one to "".
            /// </summary>
            public string HeaderRight { get { return Get("header_right", "[title]"); } set { Set("header_right", value); } }
            public string GetHeaderRight(string defaultValue) { return Get("header_right", defaultValue); }
            public string FooterLeft { get { return Get("footer_left", ""); } set { Set("footer_left", value); } }
            public string GetFooterLeft(string defaultValue) { return Get("footer_left", defaultValue); }
            public string FooterMiddle { get { return Get("footer_middle", ""); } set { Set("footer_middle", value); } }
            public string GetFooterMiddle(string defaultValue) { return Get("footer_middle", defaultValue); }
            /// <summary>
            /// The default is text resource 1197, fetched on every read while no value is stored,
            /// so it follows the current language until a footer is saved.
            /// </summary>
            public string FooterRight { get { return Get("footer_right", TextResources.GetText(1197, "Seite [page]")); } set { Set("footer_right", value); } }
            public string GetFooterRight(string defaultValue) { return Get("footer_right", defaultValue); }
            /// <summary>
            /// exportAutostart is true until stored; pdfEmbedFonts is false.
            /// </summary>
            public bool ExportAutostart { get { return Get("exportAutostart", true); } set { Set("exportAutostart", value); } }
            public bool PDFEmbedFonts { get { return Get("pdfEmbedFonts", false); } set { Set("pdfEmbedFonts", value); } }
        }

        public class SectionPanePrintView : SettingsSection
        {
            /// <summary>
            /// Same "pane_printer" section as PanePrinter; every key here gets _view and the view
            /// id appended, and the caller always supplies the default.
            /// </summary>
            public SectionPanePrintView(CommonSettings settings) : base(settings, "pane_printer", STypes.UserGlobal) { }

            /// <summary>
            /// View "3" reads "border_top_view3"; a caller that wants the flat PanePrinter value as
            /// fallback must pass it as the default.
            /// </summary>
            public double GetBorderTop(string id, double defaultValue) { return Get("border_top" + ViewSuffix + id, defaultValue); }
            public void SetBorderTop(string id, double value) { Set("border_top" + ViewSuffix + id, value); }
            public double GetBorderBottom(string id, double defaultValue) { return Get("border_bottom" + ViewSuffix + id, defaultValue); }
            public void SetBorderBottom(string id, double value) { Set("border_bottom" + ViewSuffix + id, value); }
            public double GetBorderLeft(string id, double defaultValue) { return Get("border_left" + ViewSuffix + id, defaultValue); }
            public void SetBorderLeft(string id, double value) { Set("border_left" + ViewSuffix + id, value); }
            public double GetBorderRight(string id, double defaultValue) { return Get("border_right" + ViewSuffix + id, defaultValue); }
            public void SetBorderRight(string id, double value) { Set("border_right" + ViewSuffix + id, value); }
            /// <summary>
            /// Header and footer texts per view follow the same key scheme, e.g.
            /// "footer_right_view3".
            /// </summary>
            public string GetHeaderLeft(string id, string defaultValue) { return Get("header_left" + ViewSuffix + id, defaultValue); }
            public void SetHeaderLeft(string id, string value) { Set("header_left" + ViewSuffix + id, value); }
            public string GetHeaderMiddle(string id, string defaultValue) { return Get("header_middle" + ViewSuffix + id, defaultValue); }
            public void SetHeaderMiddle(string id, string value) { Set("header_middle" + ViewSuffix + id, value); }
            public string GetHeaderRight(string id, string defaultValue) { return Get("header_right" + ViewSuffix + id, defaultValue); }
            public void SetHeaderRight(string id, string value) { Set("header_right" + ViewSuffix + id, value); }
            public string GetFooterLeft(string id, string defaultValue) { return Get("footer_left" + ViewSuffix + id, defaultValue); }
            public void SetFooterLeft(string id, string value) { Set("footer_left" + ViewSuffix + id, value); }
            public string GetFooterMiddle(string id, string defaultValue) { return Get("footer_middle" + ViewSuffix + id, defaultValue); }
            public void SetFooterMiddle(string id, string value) { Set("footer_middle" + ViewSuffix + id, value); }
            public string GetFooterRight(string id, string defaultValue) { return Get("footer_right" + ViewSuffix + id, defaultValue); }
            public void SetFooterRight(string id, string value) { Set("footer_right" + ViewSuffix + id, value); }
            /// <summary>
            /// Landscape and Portrait are separate items per view; nothing here keeps them opposite
            /// to each other.
            /// </summary>
            public bool GetLandscape(string id, bool defaultValue) { return Get("landscape" + ViewSuffix + id, defaultValue); }
            public void SetLandscape(string id, bool value) { Set("landscape" + ViewSuffix + id, value); }
            public bool GetPortrait(string id, bool defaultValue) { return Get("portrait" + ViewSuffix + id, defaultValue); }
            public void SetPortrait(string id, bool value) { Set("portrait" + ViewSuffix + id, value); }
            /// <summary>
            /// printColor and printSW are likewise two independent items per view.
            /// </summary>
            public bool GetPrintColor(string id, bool defaultValue) { return Get("printColor" + ViewSuffix + id, defaultValue); }
            public void SetPrintColor(string id, bool value) { Set("printColor" + ViewSuffix + id, value); }
            public bool GetPrintSW(string id, bool defaultValue) { return Get("printSW" + ViewSuffix + id, defaultValue); }
            public void SetPrintSW(string id, bool value) { Set("printSW" + ViewSuffix + id, value); }
            public bool GetPrintWeekDaysTogether(string id, bool defaultValue) { return Get("printWeekDaysTogether" + ViewSuffix + id, defaultValue); }
            public void SetPrintWeekDaysTogether(string id, bool value) { Set("printWeekDaysTogether" + ViewSuffix + id, value); }
            /// <summary>
            /// The key is "selectedPrinter" + suffix without "_idx", so view 3 uses
            /// "selectedPrinter_view3", an item distinct from PanePrinter's "selectedPrinter_idx".
            /// </summary>
            public int GetSelectedPrinter_idx(string id, int defaultValue) { return Get("selectedPrinter" + ViewSuffix + id, defaultValue); }
            public void SetSelectedPrinter_idx(string id, int value) { Set("selectedPrinter" + ViewSuffix + id, value); }
        }

        public class SectionPaneDriverOverview : SettingsSection
        {
            /// <summary>
            /// The "pane_driverOverview" section; view ids are ints here, and string + int
            /// concatenation gives keys such as "showCaseId_view2".
            /// </summary>
            public SectionPaneDriverOverview(CommonSettings settings) : base(settings, "pane_driverOverview", STypes.UserGlobal) { }

            /// <summary>
            /// Some getters have an optional default of false, others require the caller to give
            /// one.
            /// </summary>
            public bool GetShifttimeWork(int id, bool defaultValue = false) { return Get("shifttimeWork" + ViewSuffix + id, defaultValue); }
            public void SetShifttimeWork(int id, bool value) { Set("shifttimeWork" + ViewSuffix + id, value); }
            public bool GetShowCaseId(int id, bool defaultValue) { return Get("showCaseId" + ViewSuffix + id, defaultValue); }
            public void SetShowCaseId(int id, bool value) { Set("showCaseId" + ViewSuffix + id, value); }
            public bool GetShowNameAndCardId(int id, bool defaultValue) { return Get("showNameAndCardId" + ViewSuffix + id, defaultValue); }
            public void SetShowNameAndCardId(int id, bool value) { Set("showNameAndCardId" + ViewSuffix + id, value); }
            public bool GetShowTitle(int id, bool defaultValue) { return Get("showTitle" + ViewSuffix + id, defaultValue); }
            public void SetShowTitle(int id, bool value) { Set("showTitle" + ViewSuffix + id, value); }
            public bool GetShowVUSpeed(int id, bool defaultValue) { return Get("showVUSpeed" + ViewSuffix + id, defaultValue); }
            public void SetShowVUSpeed(int id, bool value) { Set("showVUSpeed" + ViewSuffix + id, value); }
            public bool GetShowVehicleCollection(int id, bool defaultValue = false) { return Get("showVehicleCollection" + ViewSuffix + id, defaultValue); }
            public void SetShowVehicleCollection(int id, bool value) { Set("showVehicleCollection" + ViewSuffix + id, value); }
            public bool GetShowVehicleDetail(int id, bool defaultValue) { return Get("showVehicleDetail" + ViewSuffix + id, defaultValue); }
            public void SetShowVehicleDetail(int id, bool value) { Set("showVehicleDetail" + ViewSuffix + id, value); }
            public bool GetShowWRbyWeeks(int id, bool defaultValue = false) { return Get("showWRbyWeeks" + ViewSuffix + id, defaultValue); }
            public void SetShowWRbyWeeks(int id, bool value) { Set("showWRbyWeeks" + ViewSuffix + id, value); }
            /// <summary>
            /// Alias of SetShowWRbyWeeks; both write "showWRbyWeeks_view" + id.
            /// </summary>
            public void SetShowWRbyWeek(int id, bool value) => SetShowWRbyWeeks(id, value);
            /// <summary>
            /// Stored under "show_wagefloor_view" + id, with an underscore that the method name
            /// does not have.
            /// </summary>
            public bool GetShowWagefloor(int id, bool defaultValue = false) { return Get("show_wagefloor" + ViewSuffix + id, defaultValue); }
            public void SetShowWagefloor(int id, bool value) { Set("show_wagefloor" + ViewSuffix + id, value); }
            /// <summary>
            /// The title text per view; the caller's default applies while none is stored.
            /// </summary>
            public string GetTitle(int id, string defaultValue) { return Get("title" + ViewSuffix + id, defaultValue); }
            public void SetTitle(int id, string value) { Set("title" + ViewSuffix + id, value); }
        }

        public class SectionDriverOverview2 : SettingsSection
        {
            /// <summary>
            /// Same "pane_driverOverview" section as PaneDriverOverview; its one item has no view
            /// suffix.
            /// </summary>
            public SectionDriverOverview2(CommonSettings settings) : base(settings, "pane_driverOverview", STypes.UserGlobal) { }

            /// <summary>
            /// "show_wagefloor2" is a single item, separate from the per-view
            /// "show_wagefloor_view{id}" items.
            /// </summary>
            public bool Show_wagefloor2 { get { return Get("show_wagefloor2", false); } set { Set("show_wagefloor2", value); } }
        }

        public class SectionPaneLayoutView : SettingsSection
        {
            /// <summary>
            /// The "pane_layoutView" section, UserGlobal scope; every key is per view.
            /// </summary>
            public SectionPaneLayoutView(CommonSettings settings) : base(settings, "pane_layoutView", STypes.UserGlobal) { }

            /// <summary>
            /// Keys drop the "Show" of the method names: ShowAllDetailedEvents is
            /// "allDetailedEvents_view{id}", ShowInfringements is "infringements_view{id}".
            /// </summary>
            public bool GetHideHandCorrectionSymbolInGraphic(int id, bool defaultValue) { return Get("hideHandCorrectionSymbolInGraphic" + ViewSuffix + id, defaultValue); }
            public void SetHideHandCorrectionSymbolInGraphic(int id, bool value) { Set("hideHandCorrectionSymbolInGraphic" + ViewSuffix + id, value); }
            public bool GetShowAllDetailedEvents(int id, bool defaultValue) { return Get("allDetailedEvents" + ViewSuffix + id, defaultValue); }
            public void SetShowAllDetailedEvents(int id, bool value) { Set("allDetailedEvents" + ViewSuffix + id, value); }
            /// <summary>
            /// Optional defaults differ: true for CorrectionEvents, DailyGraphic, OutOfScope and
            /// WeekOutOfScope, false for DailySums, InfringementGraphs and Infringements.
            /// </summary>
            public bool GetShowCorrectionEvents(int id, bool defaultValue = true) { return Get("CorrectionEvents" + ViewSuffix + id, defaultValue); }
            public void SetShowCorrectionEvents(int id, bool value) { Set("CorrectionEvents" + ViewSuffix + id, value); }
            public bool GetShowDailyGraphic(int id, bool defaultValue = true) { return Get("dailyGraphic" + ViewSuffix + id, defaultValue); }
            public void SetShowDailyGraphic(int id, bool value) { Set("dailyGraphic" + ViewSuffix + id, value); }
            public bool GetShowDailySums(int id, bool defaultValue = false) { return Get("dailySums" + ViewSuffix + id, defaultValue); }
            public void SetShowDailySums(int id, bool value) { Set("dailySums" + ViewSuffix + id, value); }
            /// <summary>
            /// The day count has two items per view: the text under "dayCount_view5" and the list
            /// position under "dayCount_view5_idx" for view 5.
            /// </summary>
            public string GetShowDayCount(int id, string defaultValue) { return Get("dayCount" + ViewSuffix + id, defaultValue); }
            public void SetShowDayCount(int id, string value) { Set("dayCount" + ViewSuffix + id, value); }
            /// <summary>
            /// The _idx suffix goes after the view id, not before it.
            /// </summary>
            public int GetShowDayCount_idx(int id, int defaultValue) => Get("dayCount" + ViewSuffix + id + "_idx", defaultValue);
            public void SetShowDayCount_idx(int id, int value) => Set("dayCount" + ViewSuffix + id + "_idx", value);
            public bool GetShowDoubleWeekDrivingTime(int id, bool defaultValue) { return Get("showDoubleWeekDrivingTime" + ViewSuffix + id, defaultValue); }
            public void SetShowDoubleWeekDrivingTime(int id, bool value) { Set("showDoubleWeekDrivingTime" + ViewSuffix + id, value); }
            public bool GetShowInfriArticleInCompactView(int id, bool defaultValue) { return Get("showInfriArticleInCompactView" + ViewSuffix + id, defaultValue); }
            public void SetShowInfriArticleInCompactView(int id, bool value) { Set("showInfriArticleInCompactView" + ViewSuffix + id, value); }
            public bool GetShowInfringementGraphs(int id, bool defaultValue = false) { return Get("showInfringementGraphs" + ViewSuffix + id, defaultValue); }
            public void SetShowInfringementGraphs(int id, bool value) { Set("showInfringementGraphs" + ViewSuffix + id, value); }
            public bool GetShowInfringements(int id, bool defaultValue = false) { return Get("infringements" + ViewSuffix + id, defaultValue); }
            public void SetShowInfringements(int id, bool value) { Set("infringements" + ViewSuffix + id, value); }
            public bool GetShowOutOfScope(int id, bool defaultValue = true) { return Get("OutOfScope" + ViewSuffix + id, defaultValue); }
            public void SetShowOutOfScope(int id, bool value) { Set("OutOfScope" + ViewSuffix + id, value); }
            public bool GetShowVehicleWithKilometers(int id, bool defaultValue) { return Get("vehicleWithKilometers" + ViewSuffix + id, defaultValue); }
            public void SetShowVehicleWithKilometers(int id, bool value) { Set("vehicleWithKilometers" + ViewSuffix + id, value); }
            public bool GetShowWeekDrivingAverage(int id, bool defaultValue) { return Get("showWeekDrivingAverage" + ViewSuffix + id, defaultValue); }
            public void SetShowWeekDrivingAverage(int id, bool value) { Set("showWeekDrivingAverage" + ViewSuffix + id, value); }
            public bool GetShowWeekOutOfScope(int id, bool defaultValue = true) { return Get("weekOutOfScope" + ViewSuffix + id, defaultValue); }
            public void SetShowWeekOutOfScope(int id, bool value) { Set("weekOutOfScope" + ViewSuffix + id, value); }
            public bool GetShowWeekRestPeriod(int id, bool defaultValue) { return Get("showWeekRestPeriod" + ViewSuffix + id, defaultValue); }
            public void SetShowWeekRestPeriod(int id, bool value) { Set("showWeekRestPeriod" + ViewSuffix + id, value); }
            public bool GetShowWeekTotal(int id, bool defaultValue) { return Get("weekTotal" + ViewSuffix + id, defaultValue); }
            public void SetShowWeekTotal(int id, bool value) { Set("weekTotal" + ViewSuffix + id, value); }
        }

        public class SectionPaneRowsView : SettingsSection
        {
            /// <summary>
            /// "pane_rows_view" is only the base name; every item goes to a per-report section
            /// built by RuleSection.
            /// </summary>
            public SectionPaneRowsView(CommonSettings settings) : base(settings, "pane_rows_view", STypes.UserGlobal) { }

            // One section per report (pane_rows_view3), one item per column, named as the column (begin_view).
            public bool GetShowOptionalTime(int report, bool defaultValue) => GetWeekGeneric(report, "optionalTime_view", defaultValue);
            /// <summary>
            /// Both fixed getters read a column item in the report's section, e.g. report 3 reads
            /// "absTimeType_view" in "pane_rows_view3".
            /// </summary>
            public bool GetShowAbsTimeType(int report, bool defaultValue) => GetWeekGeneric(report, "absTimeType_view", defaultValue);
            /// <summary>
            /// Any column of any type through GetObject: GetWeekGeneric(3, "begin_view", true)
            /// reads "begin_view" of "pane_rows_view3" and gives true when the stored text does not
            /// convert to bool.
            /// </summary>
            public T GetWeekGeneric<T>(int report, string columnName, T defaultValue) => GetObject(RuleSection(report), columnName, defaultValue);
            /// <summary>
            /// SetObject writes bool, int, long and double through the typed setters and other
            /// types as text.
            /// </summary>
            public void SetWeekGeneric<T>(int report, string columnName, T value) => SetObject(RuleSection(report), columnName, value);
        }

        public class SectionPaneTodo : SettingsSection
        {
            public SectionPaneTodo(CommonSettings settings) : base(settings, "pane_todo", STypes.UserGlobal) { }

            /// <summary>
            /// Stored in pane_todo though not a to-do limit; true until set.
            /// </summary>
            public bool CloseApplicationConfirmation { get { return Get("closeApplicationConfirmation", true); } set { Set("closeApplicationConfirmation", value); } }
            public int WarnUpToAfterLeaveMonths { get { return Get("todo_warnUpToAfterLeave_months", 3); } set { Set("todo_warnUpToAfterLeave_months", value); } }
            /// <summary>
            /// Driver limits default to 14 days for the warning, 21 for missed and 30 for the
            /// validity warning.
            /// </summary>
            public int DriverWarnDays { get { return Get("todo_driver_warn_days", 14); } set { Set("todo_driver_warn_days", value); } }
            public int DriverMissedDays { get { return Get("todo_driver_missed_days", 21); } set { Set("todo_driver_missed_days", value); } }
            public int DriverWarnValidDays { get { return Get("todo_driver_warn_valid_days", 30); } set { Set("todo_driver_warn_valid_days", value); } }
            public int LicenseWarnDays { get { return Get("todo_license_warn_days", 30); } set { Set("todo_license_warn_days", value); } }
            /// <summary>
            /// LicenseMissedDays defaults to 0, while LicenseWarnDays defaults to 30.
            /// </summary>
            public int LicenseMissedDays { get { return Get("todo_license_missed_days", 0); } set { Set("todo_license_missed_days", value); } }
            public int DriverLicenseExpiryWarnDays { get { return Get("todo_drivlicexpiry_warn_days", 30); } set { Set("todo_drivlicexpiry_warn_days", value); } }
            public int BKFQCardExpirationDateWarnDays { get { return Get("todo_bkfqCardExpiration_warn_days", 30); } set { Set("todo_bkfqCardExpiration_warn_days", value); } }
            public int DocumentExpirationWarnDays { get { return Get("todo_documentExpiration_warn_days", 30); } set { Set("todo_documentExpiration_warn_days", value); } }
            /// <summary>
            /// Vehicle limits default to 45, 90 and 30 days, larger than the driver ones.
            /// </summary>
            public int VehicleWarnDays { get { return Get("todo_vehicle_warn_days", 45); } set { Set("todo_vehicle_warn_days", value); } }
            public int VehicleMissedDays { get { return Get("todo_vehicle_missed_days", 90); } set { Set("todo_vehicle_missed_days", value); } }
            public int VehicleWarnValidDays { get { return Get("todo_vehicle_warn_valid_days", 30); } set { Set("todo_vehicle_warn_valid_days", value); } }
            /// <summary>
            /// Company limits default to 14 and 21 days, as for drivers.
            /// </summary>
            public int CompanyWarnDays { get { return Get("todo_company_warn_days", 14); } set { Set("todo_company_warn_days", value); } }
            public int CompanyMissedDays { get { return Get("todo_company_missed_days", 21); } set { Set("todo_company_missed_days", value); } }
        }

        public class SectionPaneBackup : SettingsSection
        {
            /// <summary>
            /// The "pane_backup" section, UserGlobal scope.
            /// </summary>
            public SectionPaneBackup(CommonSettings settings) : base(settings, "pane_backup", STypes.UserGlobal) { }

            /// <summary>
            /// true until stored.
            /// </summary>
            public bool BackupOnDispose { get { return Get("BackupOnDispose", true); } set { Set("BackupOnDispose", value); } }
            /// <summary>
            /// The raw stored folder; GetBackupPath substitutes the caller's folder while it is
            /// null or empty.
            /// </summary>
            public string BackupPath { get { return Get("BackupPath", ""); } set { Set("BackupPath", value); } }
            /// <summary> The configured backup folder, or defaultPath when none is set.</summary>
            public string GetBackupPath(string defaultPath) { string p = BackupPath; return string.IsNullOrEmpty(p) ? defaultPath : p; }
            /// <summary>
            /// CardArchivCustomPath decides whether cardArchivePath is used at all:
            /// GetCardArchivePath ignores a stored path while this is false.
            /// </summary>
            public bool CardArchivCustomPath { get { return Get("cardArchivCustomPath", false); } set { Set("cardArchivCustomPath", value); } }
            public string CardArchivePath { get { return Get("cardArchivePath", ""); } set { Set("cardArchivePath", value); } }
            /// <summary> The card archive folder: the custom one when chosen and set, else defaultPath.</summary>
            public string GetCardArchivePath(string defaultPath, STypes type = STypes.UserGlobal) { string p = _s.GetParam(Section, "cardArchivePath", "", type); return CardArchivCustomPath && !string.IsNullOrEmpty(p) ? p : defaultPath; }
            /// <summary>
            /// Writes "cardArchivePath" with the section's UserGlobal scope, while
            /// GetCardArchivePath can be asked to read another scope, which then finds only what
            /// was stored there.
            /// </summary>
            public void SetCardArchivePath(string path) => CardArchivePath = path;
            /// <summary>
            /// A folder text, "" until set; nothing here checks that it exists.
            /// </summary>
            public string PoliceCaseBasePath { get { return Get("policeCaseBasePath", ""); } set { Set("policeCaseBasePath", value); } }
        }

        public class SectionPaneCardReader : SettingsSection
        {
            /// <summary>
            /// The "pane_cardReader" section, UserGlobal scope.
            /// </summary>
            public SectionPaneCardReader(CommonSettings settings) : base(settings, "pane_cardReader", STypes.UserGlobal) { }

            public bool AutoSaveDDDFiles { get { return Get("autoSaveDDDFiles", false); } set { Set("autoSaveDDDFiles", value); } }
            /// <summary>
            /// A condition text, "Contactless" while none is stored.
            /// </summary>
            public string CardReaderRFIDCondition { get { return Get("cardReaderRFIDCondition", "Contactless"); } set { Set("cardReaderRFIDCondition", value); } }
        }

        public class SectionPaneDB : SettingsSection
        {
            /// <summary>
            /// The "Global_DB" section in the Global scope; parseService is false until set.
            /// </summary>
            public SectionPaneDB(CommonSettings settings) : base(settings, "Global_DB", STypes.Global) { }

            public bool ParseService { get { return Get("parseService", false); } set { Set("parseService", value); } }
        }

        public class SectionPaneDDDFileSaveOptions : SettingsSection
        {
            /// <summary>
            /// The "pane_DDDFileSaveOptions" section, UserGlobal scope; every option is an item of
            /// it.
            /// </summary>
            public SectionPaneDDDFileSaveOptions(CommonSettings settings) : base(settings, "pane_DDDFileSaveOptions", STypes.UserGlobal) { }

            public bool CreateOldVehiclesAsActive { get { return Get("createOldVehiclesAsActive", false); } set { Set("createOldVehiclesAsActive", value); } }
            public bool IgnoreOverlappedManualEntriesInRenewalCards { get { return Get("ignoreOverlappedManualEntriesInRenewalCards", false); } set { Set("ignoreOverlappedManualEntriesInRenewalCards", value); } }
            public bool IgnoreSignatureErrorTrep4 { get { return Get("ignoreSignatureErrorTrep4", false); } set { Set("ignoreSignatureErrorTrep4", value); } }
            public bool IgnoreTrep2Errors { get { return Get("ignoreTrep2Errors", false); } set { Set("ignoreTrep2Errors", value); } }
            /// <summary>
            /// A count, 0 until set, stored beside the ignoreTrep2Errors flag as a separate item.
            /// </summary>
            public int NrAllowedErrorsTrep2 { get { return Get("nrAllowedErrorsTrep2", 0); } set { Set("nrAllowedErrorsTrep2", value); } }
            public bool MoveVehiclesToGroupUsingCompanyInfo { get { return Get("moveVehiclesToGroupUsingCompanyInfo", false); } set { Set("moveVehiclesToGroupUsingCompanyInfo", value); } }
            public bool SelectDestinationGroupWhenReadingFiles { get { return Get("selectDestinationGroupWhenReadingFiles", false); } set { Set("selectDestinationGroupWhenReadingFiles", value); } }
            /// <summary>
            /// Same item as the property above, with the caller's default.
            /// </summary>
            public bool GetSelectDestinationGroupWhenReadingFiles(bool defaultValue) { return Get("selectDestinationGroupWhenReadingFiles", defaultValue); }
        }

        public class SectionPaneDocumentManagement : SettingsSection
        {
            /// <summary>
            /// The "Global_DocumentManagement" section in the Global scope, the same section
            /// DocumentDatabasePostfix reads.
            /// </summary>
            public SectionPaneDocumentManagement(CommonSettings settings) : base(settings, "Global_DocumentManagement", STypes.Global) { }

            public bool IsEnabled { get { return Get("isEnabled", false); } set { Set("isEnabled", value); } }
            /// <summary>
            /// Size and unit are separate items, 10 and "MB" until either is stored; a caller
            /// combines them.
            /// </summary>
            public int MaxFileSize { get { return Get("maxFileSize", 10); } set { Set("maxFileSize", value); } }
            public string MaxFileSizeType { get { return Get("maxFileSizeType", "MB"); } set { Set("maxFileSizeType", value); } }
            /// <summary>
            /// Blacklist on and whitelist off by default; the list texts are stored as given.
            /// </summary>
            public bool UseFileTypeBlacklist { get { return Get("useFileTypeBlacklist", true); } set { Set("useFileTypeBlacklist", value); } }
            public bool UseFileTypeWhitelist { get { return Get("useFileTypeWhitelist", false); } set { Set("useFileTypeWhitelist", value); } }
            public string FileTypeBlacklist { get { return Get("fileTypeBlacklist", ""); } set { Set("fileTypeBlacklist", value); } }
            public string FileTypeWhitelist { get { return Get("fileTypeWhitelist", ""); } set { Set("fileTypeWhitelist", value); } }
        }

        public class SectionPaneInfringements : SettingsSection
        {
            /// <summary>
            /// The "pane_infringements" section, UserGlobal scope, mixing items of its own with
            /// pass-throughs.
            /// </summary>
            public SectionPaneInfringements(CommonSettings settings) : base(settings, "pane_infringements", STypes.UserGlobal) { }

            /// <summary>
            /// List positions, 0 until set.
            /// </summary>
            public int Country_idx { get { return Get("Country_idx", 0); } set { Set("Country_idx", value); } }
            public int CurrentLawV2_idx { get { return Get("CurrentLawV2_idx", 0); } set { Set("CurrentLawV2_idx", value); } }
            /// <summary>
            /// Passes through to CommonSettings.CountStandbyIsWork, a property whose name differs
            /// from this one.
            /// </summary>
            public bool CountStandbyAsWork { get { return _s.CountStandbyIsWork; } set { _s.CountStandbyIsWork = value; } }
            public bool ShowUncheckedInfractionsInPDF { get { return _s.ShowUncheckedInfractionsInPDF; } set { _s.ShowUncheckedInfractionsInPDF = value; } }
            public bool ARV1doubleReducedWR { get { return _s.ARV1doubleReducedWR; } set { _s.ARV1doubleReducedWR = value; } }
            public bool ARV2_40minPauseAllowed { get { return _s.ARV2_40minPauseAllowed; } set { _s.ARV2_40minPauseAllowed = value; } }
            /// <summary>
            /// Items read directly from pane_infringements, false until set.
            /// </summary>
            public bool ARV2_DrivepauseWithoutWork { get { return Get("ARV2_DrivepauseWithoutWork", false); } set { Set("ARV2_DrivepauseWithoutWork", value); } }
            public bool AllowMultipleWeeklyRestsInfractionsInAWeek { get { return Get("allowMultipleWeeklyRestsInfractionsInAWeek", false); } set { Set("allowMultipleWeeklyRestsInfractionsInAWeek", value); } }
            /// <summary>
            /// Pass-through, so its value and default are those of the CommonSettings property.
            /// </summary>
            public int EuLawWeekAverageSpan { get { return _s.EuLawWeekAverageSpan; } set { _s.EuLawWeekAverageSpan = value; } }
            public bool IgnoreOUTforInfractions { get { return _s.IgnoreOUTforInfractions; } set { _s.IgnoreOUTforInfractions = value; } }
            public bool ShortPauseIsLawWork { get { return _s.ShortPauseIsLawWork; } set { _s.ShortPauseIsLawWork = value; } }
            public bool ShortPauseIsSoldWork { get { return _s.ShortPauseIsSoldWork; } set { _s.ShortPauseIsSoldWork = value; } }
            public bool TimaIsWorkLaw { get { return _s.TimaIsWorkLaw; } set { _s.TimaIsWorkLaw = value; } }
            /// <summary>
            /// A direct item, false until set.
            /// </summary>
            public bool ShowWarningInfringementForProlongationOfDriveTime { get { return Get("showWarningInfringementForProlongationOfDriveTime", false); } set { Set("showWarningInfringementForProlongationOfDriveTime", value); } }
        }

        public class SectionPaneInternalVehicleOptions : SettingsSection
        {
            public SectionPaneInternalVehicleOptions(CommonSettings settings) : base(settings, "pane_internalVehicleOptions", STypes.UserGlobal) { }

            public bool SetVehicleAsExternalByDefault { get { return Get("setVehicleAsExternalByDefault", false); } set { Set("setVehicleAsExternalByDefault", value); } }
        }

        public class SectionPaneLog : SettingsSection
        {
            /// <summary>
            /// The "Global_Log" section in the Global scope.
            /// </summary>
            public SectionPaneLog(CommonSettings settings) : base(settings, "Global_Log", STypes.Global) { }

            /// <summary>
            /// Each kind of logging is its own flag, all false until set.
            /// </summary>
            public bool LogDataExport { get { return Get("logDataExport", false); } set { Set("logDataExport", value); } }
            public bool LogDataRead { get { return Get("logDataRead", false); } set { Set("logDataRead", value); } }
            public bool LogUserLoginLogout { get { return Get("logUserLoginLogout", false); } set { Set("logUserLoginLogout", value); } }
            public bool LogUserPasswordChange { get { return Get("logUserPasswordChange", false); } set { Set("logUserPasswordChange", value); } }
            /// <summary>
            /// A month count, 12 until set.
            /// </summary>
            public int Number_Months_Back { get { return Get("number_Months_Back", 12); } set { Set("number_Months_Back", value); } }
        }

        public class SectionPaneOptionsLawDrivebreak : SettingsSection
        {
            /// <summary>
            /// Every option here passes through to CommonSettings, so this section reads and writes
            /// no item under its own name.
            /// </summary>
            public SectionPaneOptionsLawDrivebreak(CommonSettings settings) : base(settings, "pane_options_law_Drivebreak", STypes.UserGlobal) { }

            public bool CalcWeekDriveUTC { get { return _s.CalcWeekDriveUTC; } set { _s.CalcWeekDriveUTC = value; } }
            public bool DrivePauseMinoration { get { return _s.DrivePauseMinoration; } set { _s.DrivePauseMinoration = value; } }
            public string DrivePeriodBreaktime { get { return _s.DrivePeriodBreaktime; } set { _s.DrivePeriodBreaktime = value; } }
            public int MinimalDrivePause { get { return _s.MinimalDrivePause; } set { _s.MinimalDrivePause = value; } }
            public bool OptionLawCalcDrivebreakAfter45or15_30minBreak { get { return _s.OptionLawCalcDrivebreakAfter45or15_30minBreak; } set { _s.OptionLawCalcDrivebreakAfter45or15_30minBreak = value; } }
            public bool OptionLawCalcDrivebreakDefault { get { return _s.OptionLawCalcDrivebreakDefault; } set { _s.OptionLawCalcDrivebreakDefault = value; } }
        }

        public class SectionPaneOptionsLawResttime : SettingsSection
        {
            /// <summary>
            /// The single option passes through to CommonSettings.OptDailyRest.
            /// </summary>
            public SectionPaneOptionsLawResttime(CommonSettings settings) : base(settings, "pane_options_law_Resttime", STypes.UserGlobal) { }

            public bool OptDailyRest { get { return _s.OptDailyRest; } set { _s.OptDailyRest = value; } }
        }

        public class SectionPaneOptionsLawWorktime : SettingsSection
        {
            /// <summary>
            /// Only DailyWorkHoursToCheck is read under this section's name; all other options pass
            /// through.
            /// </summary>
            public SectionPaneOptionsLawWorktime(CommonSettings settings) : base(settings, "pane_options_law_Worktime", STypes.UserGlobal) { }

            /// <summary>
            /// Stored as the text "10:00" until set; the text is handed to callers unparsed.
            /// </summary>
            public string DailyWorkHoursToCheck { get { return Get("dailyWorkHoursToCheck", "10:00"); } set { Set("dailyWorkHoursToCheck", value); } }
            public bool DetectForeignDriversByVehicleCountryCode { get { return _s.DetectForeignDriversByVehicleCountryCode; } set { _s.DetectForeignDriversByVehicleCountryCode = value; } }
            public string VehicleCountryCodeToDetectForeignDriversByVehicle { get { return _s.VehicleCountryCodeToDetectForeignDriversByVehicle; } set { _s.VehicleCountryCodeToDetectForeignDriversByVehicle = value; } }
            public bool DoDrivePeriodCorrection { get { return _s.DoDrivePeriodCorrection; } set { _s.DoDrivePeriodCorrection = value; } }
            public bool IntegrateDailyWorkTime { get { return _s.IntegrateDailyWorkTime; } set { _s.IntegrateDailyWorkTime = value; } }
            public bool IntegrateWorkTimeValidation { get { return _s.IntegrateWorkTimeValidation; } set { _s.IntegrateWorkTimeValidation = value; } }
            public bool Nightwork2002_15 { get { return _s.Nightwork2002_15; } set { _s.Nightwork2002_15 = value; } }
            public bool NightworkContinous { get { return _s.NightworkContinous; } set { _s.NightworkContinous = value; } }
            public string NightworkEUEnd { get { return _s.NightworkEUEnd; } set { _s.NightworkEUEnd = value; } }
            public string NightworkEUMaxHours { get { return _s.NightworkEUMaxHours; } set { _s.NightworkEUMaxHours = value; } }
            public string NightworkEUMinHours { get { return _s.NightworkEUMinHours; } set { _s.NightworkEUMinHours = value; } }
            public string NightworkEUStart { get { return _s.NightworkEUStart; } set { _s.NightworkEUStart = value; } }
            public bool OnlyThruMidnight { get { return _s.OnlyThruMidnight; } set { _s.OnlyThruMidnight = value; } }
            public string WorkHours { get { return _s.WorkHours; } set { _s.WorkHours = value; } }
        }

        public class SectionPaneOptionsReportLaw : SettingsSection
        {
            /// <summary>
            /// The section name starts with a capital P, and the direct items here are stored under
            /// that name exactly as written.
            /// </summary>
            public SectionPaneOptionsReportLaw(CommonSettings settings) : base(settings, "Pane_options_report_law", STypes.UserGlobal) { }

            public bool AddCheckDeparture { get { return _s.AddCheckDeparture; } set { _s.AddCheckDeparture = value; } }
            public int AddCheckDepatureCheckMin { get { return _s.AddCheckDepatureCheckMin; } set { _s.AddCheckDepatureCheckMin = value; } }
            public bool AddCheckManualEntry { get { return _s.AddCheckManualEntry; } set { _s.AddCheckManualEntry = value; } }
            public bool AddCheckPlaceEntry { get { return _s.AddCheckPlaceEntry; } set { _s.AddCheckPlaceEntry = value; } }
            /// <summary>
            /// A direct item, 15 until set; the following border-crossing tolerance also defaults
            /// to 15.
            /// </summary>
            public int BorderCrossingBreakMinimumTime { get { return Get("borderCrossingBreakMinimumTime", 15); } set { Set("borderCrossingBreakMinimumTime", value); } }
            public int BorderCrossingToleranceTimeAfterAccumultedDrivingEvent { get { return Get("borderCrossingToleranceTimeAfterAccumultedDrivingEvent", 15); } set { Set("borderCrossingToleranceTimeAfterAccumultedDrivingEvent", value); } }
            /// <summary>
            /// A direct item, false until set.
            /// </summary>
            public bool CheckBorderCrossing { get { return Get("checkBorderCrossing", false); } set { Set("checkBorderCrossing", value); } }
            public bool CheckDriverCardTimeOverlapping { get { return _s.CheckDriverCardTimeOverlapping; } set { _s.CheckDriverCardTimeOverlapping = value; } }
            public bool CheckDriverPlaceOfEntryAgainsGps { get { return Get("checkDriverPlaceOfEntryAgainsGps", false); } set { Set("checkDriverPlaceOfEntryAgainsGps", value); } }
            /// <summary>
            /// A direct item, 50 until set; the check flag above it is stored separately.
            /// </summary>
            public int CheckDriverPlaceOfEntryAgainsGpsTolerance { get { return Get("checkDriverPlaceOfEntryAgainsGpsTolerance", 50); } set { Set("checkDriverPlaceOfEntryAgainsGpsTolerance", value); } }
            /// <summary>
            /// Pass-through, so the value and its default come from CommonSettings.
            /// </summary>
            public bool CheckGNSSTachographTimeDifference { get { return _s.CheckGNSSTachographTimeDifference; } set { _s.CheckGNSSTachographTimeDifference = value; } }
            public int CheckGNSSTachographTimeDifferenceToleranceMinutes { get { return _s.CheckGNSSTachographTimeDifferenceToleranceMinutes; } set { _s.CheckGNSSTachographTimeDifferenceToleranceMinutes = value; } }
            public bool CheckMaxManualEntryTolerance { get { return _s.CheckMaxManualEntryTolerance; } set { _s.CheckMaxManualEntryTolerance = value; } }
            public int CheckMaxManualEntryToleranceValue { get { return _s.CheckMaxManualEntryToleranceValue; } set { _s.CheckMaxManualEntryToleranceValue = value; } }
            public bool CheckMinManualEntryTolerance { get { return _s.CheckMinManualEntryTolerance; } set { _s.CheckMinManualEntryTolerance = value; } }
            public int CheckMinManualEntryToleranceValue { get { return _s.CheckMinManualEntryToleranceValue; } set { _s.CheckMinManualEntryToleranceValue = value; } }
            public bool CheckRemovalDriverCardBeforeEndOfWorkingPeriod { get { return _s.CheckRemovalDriverCardBeforeEndOfWorkingPeriod; } set { _s.CheckRemovalDriverCardBeforeEndOfWorkingPeriod = value; } }
            public bool InfReportDaySummaryOff { get { return _s.InfReportDaySummaryOff; } set { _s.InfReportDaySummaryOff = value; } }
            public bool InfReportManipulationOff { get { return _s.InfReportManipulationOff; } set { _s.InfReportManipulationOff = value; } }
            public bool InfReportSpeedOff { get { return _s.InfReportSpeedOff; } set { _s.InfReportSpeedOff = value; } }
            public bool InfReportTechnicalOff { get { return _s.InfReportTechnicalOff; } set { _s.InfReportTechnicalOff = value; } }
            public int InfReportTrivialMinutes { get { return _s.InfReportTrivialMinutes; } set { _s.InfReportTrivialMinutes = value; } }
            public bool InfReportTrivialOff { get { return _s.InfReportTrivialOff; } set { _s.InfReportTrivialOff = value; } }
            /// <summary>
            /// A direct item, false until set.
            /// </summary>
            public bool MissingResetFerrySymbol { get { return Get("missingResetFerrySymbol", false); } set { Set("missingResetFerrySymbol", value); } }
            public bool ShowDriverNotesInInfringementReport { get { return _s.ShowDriverNotesInInfringementReport; } set { _s.ShowDriverNotesInInfringementReport = value; } }
            public bool ShowInfringementClassificationSummary { get { return _s.ShowInfringementClassificationSummary; } set { _s.ShowInfringementClassificationSummary = value; } }
            public bool TurnOffKmWarnings { get { return _s.TurnOffKmWarnings; } set { _s.TurnOffKmWarnings = value; } }
        }

        public class SectionPaneSchedulerItemsSettingsArchiveView : SettingsSection
        {
            /// <summary>
            /// The "pane_schedulerItemsSettingsArchiveView" section, UserGlobal scope.
            /// </summary>
            public SectionPaneSchedulerItemsSettingsArchiveView(CommonSettings settings) : base(settings, "pane_schedulerItemsSettingsArchiveView", STypes.UserGlobal) { }

            /// <summary>
            /// Two independent flags, both false until set.
            /// </summary>
            public bool ShowScheduleItemsInArchive { get { return Get("showScheduleItemsInArchive", false); } set { Set("showScheduleItemsInArchive", value); } }
            public bool ShowScheduleItemsPanelArchive { get { return Get("showScheduleItemsPanelArchive", false); } set { Set("showScheduleItemsPanelArchive", value); } }
        }

        public class SectionSpecificWorkLaw : SettingsSection
        {
            /// <summary>
            /// Base name for the rule sections, with the rule number appended: rule 2 is
            /// "pane_specificWorkLaw2"; no item is stored under the bare base name.
            /// </summary>
            public SectionSpecificWorkLaw(CommonSettings settings) : base(settings, "pane_specificWorkLaw", STypes.UserGlobal) { }

            /// <summary>
            /// Calls _s directly instead of Get/Set because those always use Section;
            /// RuleSection(rule) picks the rule's own section while the scope stays the same.
            /// </summary>
            public string GetRuleName(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "ruleName", defaultValue, Scope); }
            public void SetRuleName(int rule, string value) { _s.SetParam(RuleSection(rule), "ruleName", Scope, value); }
            public bool GetCheckWorktimeDay(int rule, bool defaultValue) { return _s.GetParam(RuleSection(rule), "checkWorktimeDay", defaultValue, Scope); }
            public void SetCheckWorktimeDay(int rule, bool value) { _s.SetParam(RuleSection(rule), "checkWorktimeDay", Scope, value); }
            /// <summary>
            /// Times are kept as text in the rule's section, with the caller's default; their
            /// format is left to the callers.
            /// </summary>
            public string GetWorkTimeDay(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "workTimeDay", defaultValue, Scope); }
            public void SetWorkTimeDay(int rule, string value) { _s.SetParam(RuleSection(rule), "workTimeDay", Scope, value); }
            public bool GetCheckWorkTimeWeek(int rule, bool defaultValue) { return _s.GetParam(RuleSection(rule), "checkWorkTimeWeek", defaultValue, Scope); }
            public void SetCheckWorkTimeWeek(int rule, bool value) { _s.SetParam(RuleSection(rule), "checkWorkTimeWeek", Scope, value); }
            public string GetWorkTimeWeek(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "workTimeWeek", defaultValue, Scope); }
            public void SetWorkTimeWeek(int rule, string value) { _s.SetParam(RuleSection(rule), "workTimeWeek", Scope, value); }
            public bool GetCheckWorkTimePause(int rule, bool defaultValue) { return _s.GetParam(RuleSection(rule), "checkWorkTimePause", defaultValue, Scope); }
            public void SetCheckWorkTimePause(int rule, bool value) { _s.SetParam(RuleSection(rule), "checkWorkTimePause", Scope, value); }
            public string GetWorkTimePause(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "workTimePause", defaultValue, Scope); }
            public void SetWorkTimePause(int rule, string value) { _s.SetParam(RuleSection(rule), "workTimePause", Scope, value); }
            public string GetMinWorkPause(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "minWorkPause", defaultValue, Scope); }
            public void SetMinWorkPause(int rule, string value) { _s.SetParam(RuleSection(rule), "minWorkPause", Scope, value); }
            /// <summary>
            /// Three numbered pause levels, each with a check flag, a minimum pause and a work
            /// time, all separate items per rule.
            /// </summary>
            public bool GetCheckMinPauseTime1(int rule, bool defaultValue) { return _s.GetParam(RuleSection(rule), "checkMinPauseTime1", defaultValue, Scope); }
            public void SetCheckMinPauseTime1(int rule, bool value) { _s.SetParam(RuleSection(rule), "checkMinPauseTime1", Scope, value); }
            public bool GetCheckMinPauseTime2(int rule, bool defaultValue) { return _s.GetParam(RuleSection(rule), "checkMinPauseTime2", defaultValue, Scope); }
            public void SetCheckMinPauseTime2(int rule, bool value) { _s.SetParam(RuleSection(rule), "checkMinPauseTime2", Scope, value); }
            public bool GetCheckMinPauseTime3(int rule, bool defaultValue) { return _s.GetParam(RuleSection(rule), "checkMinPauseTime3", defaultValue, Scope); }
            public void SetCheckMinPauseTime3(int rule, bool value) { _s.SetParam(RuleSection(rule), "checkMinPauseTime3", Scope, value); }
            public string GetMinPausTime1(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "minPausTime1", defaultValue, Scope); }
            public void SetMinPausTime1(int rule, string value) { _s.SetParam(RuleSection(rule), "minPausTime1", Scope, value); }
            public string GetMinPausTime2(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "minPausTime2", defaultValue, Scope); }
            public void SetMinPausTime2(int rule, string value) { _s.SetParam(RuleSection(rule), "minPausTime2", Scope, value); }
            public string GetMinPausTime3(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "minPausTime3", defaultValue, Scope); }
            public void SetMinPausTime3(int rule, string value) { _s.SetParam(RuleSection(rule), "minPausTime3", Scope, value); }
            public string GetPausWorkTime1(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "pausWorkTime1", defaultValue, Scope); }
            public void SetPausWorkTime1(int rule, string value) { _s.SetParam(RuleSection(rule), "pausWorkTime1", Scope, value); }
            public string GetPausWorkTime2(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "pausWorkTime2", defaultValue, Scope); }
            public void SetPausWorkTime2(int rule, string value) { _s.SetParam(RuleSection(rule), "pausWorkTime2", Scope, value); }
            public string GetPausWorkTime3(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "pausWorkTime3", defaultValue, Scope); }
            public void SetPausWorkTime3(int rule, string value) { _s.SetParam(RuleSection(rule), "pausWorkTime3", Scope, value); }
            /// <summary>
            /// Ordinary and reduced weekly minimums each have a check flag and a time text.
            /// </summary>
            public bool GetCheckWeekOrdinary(int rule, bool defaultValue) { return _s.GetParam(RuleSection(rule), "checkWeekOrdinary", defaultValue, Scope); }
            public void SetCheckWeekOrdinary(int rule, bool value) { _s.SetParam(RuleSection(rule), "checkWeekOrdinary", Scope, value); }
            public string GetMinWeekOrdinary(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "minWeekOrdinary", defaultValue, Scope); }
            public void SetMinWeekOrdinary(int rule, string value) { _s.SetParam(RuleSection(rule), "minWeekOrdinary", Scope, value); }
            public bool GetCheckWeekReduced(int rule, bool defaultValue) { return _s.GetParam(RuleSection(rule), "checkWeekReduced", defaultValue, Scope); }
            public void SetCheckWeekReduced(int rule, bool value) { _s.SetParam(RuleSection(rule), "checkWeekReduced", Scope, value); }
            public string GetMinWeekReduced(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "minWeekReduced", defaultValue, Scope); }
            public void SetMinWeekReduced(int rule, string value) { _s.SetParam(RuleSection(rule), "minWeekReduced", Scope, value); }
            /// <summary>
            /// Two daily forbidden-work windows and one weekly window, each with its own check flag
            /// and from/to texts.
            /// </summary>
            public bool GetCheckWorkForbidden1(int rule, bool defaultValue) { return _s.GetParam(RuleSection(rule), "checkWorkForbidden1", defaultValue, Scope); }
            public void SetCheckWorkForbidden1(int rule, bool value) { _s.SetParam(RuleSection(rule), "checkWorkForbidden1", Scope, value); }
            public bool GetCheckWorkForbidden2(int rule, bool defaultValue) { return _s.GetParam(RuleSection(rule), "checkWorkForbidden2", defaultValue, Scope); }
            public void SetCheckWorkForbidden2(int rule, bool value) { _s.SetParam(RuleSection(rule), "checkWorkForbidden2", Scope, value); }
            public bool GetCheckWorkForbiddenWeek(int rule, bool defaultValue) { return _s.GetParam(RuleSection(rule), "checkWorkForbiddenWeek", defaultValue, Scope); }
            public void SetCheckWorkForbiddenWeek(int rule, bool value) { _s.SetParam(RuleSection(rule), "checkWorkForbiddenWeek", Scope, value); }
            public string GetWorkForbiddenFrom1(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "workForbiddenFrom1", defaultValue, Scope); }
            public void SetWorkForbiddenFrom1(int rule, string value) { _s.SetParam(RuleSection(rule), "workForbiddenFrom1", Scope, value); }
            public string GetWorkForbiddenFrom2(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "workForbiddenFrom2", defaultValue, Scope); }
            public void SetWorkForbiddenFrom2(int rule, string value) { _s.SetParam(RuleSection(rule), "workForbiddenFrom2", Scope, value); }
            public string GetWorkForbiddenTo1(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "workForbiddenTo1", defaultValue, Scope); }
            public void SetWorkForbiddenTo1(int rule, string value) { _s.SetParam(RuleSection(rule), "workForbiddenTo1", Scope, value); }
            public string GetWorkForbiddenTo2(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "workForbiddenTo2", defaultValue, Scope); }
            public void SetWorkForbiddenTo2(int rule, string value) { _s.SetParam(RuleSection(rule), "workForbiddenTo2", Scope, value); }
            public string GetWorkForbiddenWeekFrom(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "workForbiddenWeekFrom", defaultValue, Scope); }
            public void SetWorkForbiddenWeekFrom(int rule, string value) { _s.SetParam(RuleSection(rule), "workForbiddenWeekFrom", Scope, value); }
            public string GetWorkForbiddenWeekTo(int rule, string defaultValue) { return _s.GetParam(RuleSection(rule), "workForbiddenWeekTo", defaultValue, Scope); }
            public void SetWorkForbiddenWeekTo(int rule, string value) { _s.SetParam(RuleSection(rule), "workForbiddenWeekTo", Scope, value); }
            /// <summary>
            /// Weekday choices of the weekly window are list positions stored as ints.
            /// </summary>
            public int GetWorkForbiddenWeekDayFrom_idx(int rule, int defaultValue) { return _s.GetParam(RuleSection(rule), "workForbiddenWeekDayFrom_idx", defaultValue, Scope); }
            public void SetWorkForbiddenWeekDayFrom_idx(int rule, int value) { _s.SetParam(RuleSection(rule), "workForbiddenWeekDayFrom_idx", Scope, value); }
            public int GetWorkForbiddenWeekDayTo_idx(int rule, int defaultValue) { return _s.GetParam(RuleSection(rule), "workForbiddenWeekDayTo_idx", defaultValue, Scope); }
            public void SetWorkForbiddenWeekDayTo_idx(int rule, int value) { _s.SetParam(RuleSection(rule), "workForbiddenWeekDayTo_idx", Scope, value); }
        }

        public class SectionVuSerialDownload : SettingsSection
        {
            /// <summary>
            /// The "pane_vuSerialDownload" section, UserGlobal scope.
            /// </summary>
            public SectionVuSerialDownload(CommonSettings settings) : base(settings, "pane_vuSerialDownload", STypes.UserGlobal) { }

            /// <summary>
            /// 0 until set.
            /// </summary>
            public int DefaultSettingsVersion { get { return Get("defaultSettingsVersion", 0); } set { Set("defaultSettingsVersion", value); } }
            public bool CheckBoxCard { get { return Get("checkBoxCard", false); } set { Set("checkBoxCard", value); } }
            /// <summary>
            /// Download choices default to VU, detailed speed and activities on, card off.
            /// </summary>
            public bool CheckBoxVu { get { return Get("checkBoxVu", true); } set { Set("checkBoxVu", value); } }
            public bool CheckBoxDetailedSpeed { get { return Get("checkBoxDetailedSpeed", true); } set { Set("checkBoxDetailedSpeed", value); } }
            public bool CheckBoxActivities { get { return Get("checkBoxActivities", true); } set { Set("checkBoxActivities", value); } }
            public bool CheckBox_SFiles { get { return Get("checkBox_SFiles", false); } set { Set("checkBox_SFiles", value); } }
            /// <summary>
            /// The four radio states are separate bools; the defaults make only LastNDays true, and
            /// nothing here keeps exactly one set after writes.
            /// </summary>
            public bool RadioButton_AllNewActivities { get { return Get("radioButton_AllNewActivities", false); } set { Set("radioButton_AllNewActivities", value); } }
            public bool RadioButton_LastNDaysActivities { get { return Get("radioButton_LastNDaysActivities", true); } set { Set("radioButton_LastNDaysActivities", value); } }
            public bool RadioButton_DateRangeActivities { get { return Get("radioButton_DateRangeActivities", false); } set { Set("radioButton_DateRangeActivities", value); } }
            public bool RadioButton_completeDownload { get { return Get("radioButton_completeDownload", false); } set { Set("radioButton_completeDownload", value); } }
            /// <summary>
            /// The day count for the last-N-days choice, 29 until set.
            /// </summary>
            public int NumericUpDown_LastNDaysActivities { get { return Get("numericUpDown_LastNDaysActivities", 29); } set { Set("numericUpDown_LastNDaysActivities", value); } }
            public bool CheckBoxSaveFileAfterReading { get { return Get("checkBoxSaveFileAfterReading", false); } set { Set("checkBoxSaveFileAfterReading", value); } }
            /// <summary>
            /// A folder text, "" until set.
            /// </summary>
            public string TextBox_savePath { get { return Get("textBox_savePath", ""); } set { Set("textBox_savePath", value); } }
            /// <summary>
            /// Of the S-file options, only checkBoxSfileSpeed168 is false by default; the others
            /// are true.
            /// </summary>
            public bool CheckBoxSfileSpeed168 { get { return Get("checkBoxSfileSpeed168", false); } set { Set("checkBoxSfileSpeed168", value); } }
            public bool CheckBoxSfileNProfileVProfile { get { return Get("checkBoxSfileNProfileVProfile", true); } set { Set("checkBoxSfileNProfileVProfile", value); } }
            public bool CheckBoxSfileStatus { get { return Get("checkBoxSfileStatus", true); } set { Set("checkBoxSfileStatus", value); } }
            public bool CheckBoxSfileAdditionalData { get { return Get("checkBoxSfileAdditionalData", true); } set { Set("checkBoxSfileAdditionalData", value); } }
            public bool CheckBoxSfileMultiPurposeData { get { return Get("checkBoxSfileMultiPurposeData", true); } set { Set("checkBoxSfileMultiPurposeData", value); } }
            public bool CheckBoxSfileConfiguration { get { return Get("checkBoxSfileConfiguration", true); } set { Set("checkBoxSfileConfiguration", value); } }
            public bool CheckBoxSfileHighResSpeed { get { return Get("checkBoxSfileHighResSpeed", true); } set { Set("checkBoxSfileHighResSpeed", value); } }
            public bool CheckBoxSfileTraceBuffer { get { return Get("checkBoxSfileTraceBuffer", true); } set { Set("checkBoxSfileTraceBuffer", value); } }
            public bool CheckBoxSfileDataAtVehicleStop { get { return Get("checkBoxSfileDataAtVehicleStop", true); } set { Set("checkBoxSfileDataAtVehicleStop", value); } }
        }

        public class SectionKeyScanner : SettingsSection
        {
            /// <summary>
            /// The "pane_keyScanner" section, UserGlobal scope.
            /// </summary>
            public SectionKeyScanner(CommonSettings settings) : base(settings, "pane_keyScanner", STypes.UserGlobal) { }

            public bool DeleteFilesAfter { get { return Get("deleteFilesAfter", false); } set { Set("deleteFilesAfter", value); } }
            public bool SaveInAdditionalFolder { get { return Get("saveInAdditionalFolder", false); } set { Set("saveInAdditionalFolder", value); } }
            /// <summary>
            /// A folder text, "" until set; it is read whatever SaveInAdditionalFolder says.
            /// </summary>
            public string AdditionalFolderPath { get { return Get("additionalFolderPath", ""); } set { Set("additionalFolderPath", value); } }
        }

        public class SectionBkrFQ : SettingsSection
        {
            /// <summary>
            /// The "pane_BkrFQ" section, UserGlobal scope.
            /// </summary>
            public SectionBkrFQ(CommonSettings settings) : base(settings, "pane_BkrFQ", STypes.UserGlobal) { }

            /// <summary>
            /// Read through the int overload (the default 5 is an int) and cast to short; on
            /// writing, the short widens to int, so the int setter is used.
            /// </summary>
            public short NumberOfModulesNecessaryPerQualification { get { return (short)Get("numberOfModulesNecessaryPerQualification", 5); } set { Set("numberOfModulesNecessaryPerQualification", value); } }
            public short NumberOfYearsUntilNextQualification { get { return (short)Get("numberOfYearsUntilNextQualification", 5); } set { Set("numberOfYearsUntilNextQualification", value); } }
            /// <summary>
            /// Default 6, handled the same way through int.
            /// </summary>
            public short WarningMonthsUntilNextRegistration { get { return (short)Get("warningMonthsUntilNextRegistration", 6); } set { Set("warningMonthsUntilNextRegistration", value); } }
        }

        public class SectionReport108 : SettingsSection
        {
            /// <summary>
            /// The "Report108" section, UserGlobal scope.
            /// </summary>
            public SectionReport108(CommonSettings settings) : base(settings, "Report108", STypes.UserGlobal) { }

            /// <summary>
            /// false until set.
            /// </summary>
            public bool TextChanged { get { return Get("textChanged", false); } set { Set("textChanged", value); } }
            /// <summary> Advice text 1 of the report in language languageId (key text1_ + language).</summary>
            public string GetText1Lang(object languageId, string defaultValue) => Get("text1_" + languageId, defaultValue);
            /// <summary>
            /// Same key scheme as GetText1Lang: the language id is appended by string
            /// concatenation, so id 7 gives "text1_7".
            /// </summary>
            public void SetText1Lang(object languageId, string value) => Set("text1_" + languageId, value);
            /// <summary>
            /// Text 2 uses "text2_" with the same language suffix.
            /// </summary>
            public string GetText2Lang(object languageId, string defaultValue) => Get("text2_" + languageId, defaultValue);
            public void SetText2Lang(object languageId, string value) => Set("text2_" + languageId, value);
        }

        /// <summary> The rides-without-card report (044's RideWithoutCardLoader).</summary>
        public class SectionReport109 : SettingsSection
        {
            /// <summary>
            /// The "Report109" section, UserGlobal scope.
            /// </summary>
            public SectionReport109(CommonSettings settings) : base(settings, "Report109", STypes.UserGlobal) { }

            /// <summary> Leaves out the periods of cards that are not driver cards (workshop cards).</summary>
            public bool HideDriversFromWorkshopCards { get { return Get("hideDriversFromWorkshopCards", false); } set { Set("hideDriversFromWorkshopCards", value); } }
        }

        public class SectionDriverMonthlyExtendedFilter : SettingsSection
        {
            /// <summary>
            /// The "pane_driverMonthlyExtendedFilter" section, UserGlobal scope.
            /// </summary>
            public SectionDriverMonthlyExtendedFilter(CommonSettings settings) : base(settings, "pane_driverMonthlyExtendedFilter", STypes.UserGlobal) { }

            /// <summary> The weekdays to show (GaltaFen WeekDay flags, stored as their number); None = not filtered.</summary>
            public GaltaFen.DataContract.WeekDay DaysOfWeek { get { return (GaltaFen.DataContract.WeekDay)Get("daysOfWeek", 0); } set { Set("daysOfWeek", (int)value); } }
            // Minutes; int.MinValue = no limit set.
            public int DriveTime { get { return Get("driveTime", int.MinValue); } set { Set("driveTime", value); } }
            /// <summary>
            /// WorkTime and StandByTime use the same int.MinValue default as DriveTime.
            /// </summary>
            public int WorkTime { get { return Get("workTime", int.MinValue); } set { Set("workTime", value); } }
            public int StandByTime { get { return Get("standByTime", int.MinValue); } set { Set("standByTime", value); } }
            /// <summary>
            /// Filter flags, all false until set.
            /// </summary>
            public bool NoAbsences { get { return Get("noAbsences", false); } set { Set("noAbsences", value); } }
            public bool NoSupplements { get { return Get("noSupplements", false); } set { Set("noSupplements", value); } }
            public bool TimaErrors { get { return Get("timaErrors", false); } set { Set("timaErrors", value); } }
        }

        public class SectionInstantViewOptions : SettingsSection
        {
            /// <summary>
            /// The "pane_instantViewOptions" section, UserGlobal scope; its three flags are false
            /// until set.
            /// </summary>
            public SectionInstantViewOptions(CommonSettings settings) : base(settings, "pane_instantViewOptions", STypes.UserGlobal) { }

            public bool Article_infraction { get { return Get("article_infraction", false); } set { Set("article_infraction", value); } }
            public bool ShowSummary { get { return Get("showSummary", false); } set { Set("showSummary", value); } }
            public bool SummaryWithQuote { get { return Get("summaryWithQuote", false); } set { Set("summaryWithQuote", value); } }
        }

        public class SectionExportImportGroup : SettingsSection
        {
            /// <summary>
            /// The "pane_exportImportGroup" section, UserGlobal scope.
            /// </summary>
            public SectionExportImportGroup(CommonSettings settings) : base(settings, "pane_exportImportGroup", STypes.UserGlobal) { }

            /// <summary>
            /// The last paths are remembered as text, "" until a path has been stored.
            /// </summary>
            public string LastUsedExportPath { get { return Get("lastUsedExportPath", ""); } set { Set("lastUsedExportPath", value); } }
            public string LastUsedImportPath { get { return Get("lastUsedImportPath", ""); } set { Set("lastUsedImportPath", value); } }
        }

        public class SectionNotes : SettingsSection
        {
            /// <summary>
            /// The "pane_notes" section, UserGlobal scope.
            /// </summary>
            public SectionNotes(CommonSettings settings) : base(settings, "pane_notes", STypes.UserGlobal) { }

            /// <summary>
            /// A note type number, 0 until set.
            /// </summary>
            public int LastNoteType { get { return Get("lastNoteType", 0); } set { Set("lastNoteType", value); } }
        }

        /// <summary>
        /// The infringement categories chosen for a report: the report names its own settings section,
        /// one item per LawCategory name (044's InfringementTypesSelection).
        /// </summary>
        public class SectionInfringementCategorySelection : SettingsSection
        {
            /// <summary>
            /// Built with "" as its section; the only reader below takes the section from the
            /// caller.
            /// </summary>
            public SectionInfringementCategorySelection(CommonSettings settings) : base(settings, "", STypes.UserGlobal) { }

            /// <summary>
            /// GetObject with the caller's section and this Scope: GetGeneric("R1", "Speeding",
            /// true) reads item "Speeding" of section "R1" and gives true when the text does not
            /// convert.
            /// </summary>
            public T GetGeneric<T>(string section, string name, T defaultValue) { return GetObject(section, name, defaultValue); }
        }

        public class SectionMain : SettingsSection
        {
            /// <summary>
            /// The "Main" section in the Global scope.
            /// </summary>
            public SectionMain(CommonSettings settings) : base(settings, "Main", STypes.Global) { }

            /// <summary>
            /// The property MDataSection reads and writes the item "mData".
            /// </summary>
            public string MDataSection { get { return Get("mData", ""); } set { Set("mData", value); } }
        }

        public class SectionGlobalHieplerService : SettingsSection
        {
            /// <summary>
            /// The "Global_HieplerService" section in the Global scope; its one reader takes the
            /// connection from the caller.
            /// </summary>
            public SectionGlobalHieplerService(CommonSettings settings) : base(settings, "Global_HieplerService", STypes.Global) { }

            /// <summary> The service configuration as stored in the table (read straight from the database).</summary>
            public string GetHieplerSetting(SqlConnection connection) => _s.GetParamDB(connection, Section, "netboxparam_hieplerSetting", STypes.Global, "");
        }

        public class SectionExtendedNightDriveRulesSettings : SettingsSection
        {
            /// <summary>
            /// The "pane_extendedNightDriveRules" section, UserGlobal scope.
            /// </summary>
            public SectionExtendedNightDriveRulesSettings(CommonSettings settings) : base(settings, "pane_extendedNightDriveRules", STypes.UserGlobal) { }

            public bool IsActive { get { return Get("isActive", false); } set { Set("isActive", value); } }
            // Times in minutes.
            public int RuleDayStartTime { get { return Get("ruleDayStartTime", 0); } set { Set("ruleDayStartTime", value); } }
            /// <summary>
            /// Every time here is stored in minutes, 0 until set.
            /// </summary>
            public int RuleDayEndTime { get { return Get("ruleDayEndTime", 0); } set { Set("ruleDayEndTime", value); } }
            /// <summary>
            /// Minutes, 0 until set.
            /// </summary>
            public int MininumShiftDurationBetweenRulePeriod { get { return Get("mininumShiftDurationBetweenRulePeriod", 0); } set { Set("mininumShiftDurationBetweenRulePeriod", value); } }
            public bool CheckVehicleNeedsToBeDrivenInTeam { get { return Get("checkVehicleNeedsToBeDrivenInTeam", false); } set { Set("checkVehicleNeedsToBeDrivenInTeam", value); } }
            /// <summary>
            /// Tolerance in minutes, 0 until set.
            /// </summary>
            public int CardChangeTolerance { get { return Get("cardChangeTolerance", 0); } set { Set("cardChangeTolerance", value); } }
            public bool CheckDriverNeedsToChange { get { return Get("checkDriverNeedsToChange", false); } set { Set("checkDriverNeedsToChange", value); } }
            /// <summary>
            /// The drive-time limit and its tolerance and serious-infringement values are three
            /// separate items, all minutes.
            /// </summary>
            public int MaxDriveTimeBeforeDriverNeedsToChange { get { return Get("maxDriveTimeBeforeDriverNeedsToChange", 0); } set { Set("maxDriveTimeBeforeDriverNeedsToChange", value); } }
            public int MaxDriveTimeBeforeDriverNeedsToChangeTolerance { get { return Get("maxDriveTimeBeforeDriverNeedsToChangeTolerance", 0); } set { Set("maxDriveTimeBeforeDriverNeedsToChangeTolerance", value); } }
            public int MaxDriveTimeBeforeDriverNeedsToChangeSeriousInfringement { get { return Get("maxDriveTimeBeforeDriverNeedsToChangeSeriousInfringement", 0); } set { Set("maxDriveTimeBeforeDriverNeedsToChangeSeriousInfringement", value); } }
            /// <summary>
            /// The team shift check flag; its limit, tolerance and serious value follow as separate
            /// items in minutes.
            /// </summary>
            public bool CheckMaxTeamShiftTime { get { return Get("checkMaxTeamShiftTime", false); } set { Set("checkMaxTeamShiftTime", value); } }
            public int MaxTeamShiftTime { get { return Get("maxTeamShiftTime", 0); } set { Set("maxTeamShiftTime", value); } }
            public int MaxTeamShiftTimeTolerance { get { return Get("maxTeamShiftTimeTolerance", 0); } set { Set("maxTeamShiftTimeTolerance", value); } }
            public int MaxTeamShiftTimeSeriousInfringement { get { return Get("maxTeamShiftTimeSeriousInfringement", 0); } set { Set("maxTeamShiftTimeSeriousInfringement", value); } }
            /// <summary>
            /// Builds the data contract from the stored items: each minute count becomes
            /// TimeSpan.FromMinutes, so 90 gives 01:30:00. Every property read here is its own
            /// GetParam call.
            /// </summary>
            public GaltaFen.DataContract.TachoGroups.ExtendedNightDriveRulesSettings GetExtendedNightDriveRulesSettings()
            {
                return new GaltaFen.DataContract.TachoGroups.ExtendedNightDriveRulesSettings
                {
                    IsActive = IsActive,
                    RuleDayStartTime = TimeSpan.FromMinutes(RuleDayStartTime),
                    RuleDayEndTime = TimeSpan.FromMinutes(RuleDayEndTime),
                    MininumShiftDurationBetweenRulePeriod = TimeSpan.FromMinutes(MininumShiftDurationBetweenRulePeriod),
                    CheckVehicleNeedsToBeDrivenInTeam = CheckVehicleNeedsToBeDrivenInTeam,
                    CardChangeTolerance = TimeSpan.FromMinutes(CardChangeTolerance),
                    CheckDriverNeedsToChange = CheckDriverNeedsToChange,
                    MaxDriveTimeBeforeDriverNeedsToChange = TimeSpan.FromMinutes(MaxDriveTimeBeforeDriverNeedsToChange),
                    MaxDriveTimeBeforeDriverNeedsToChangeTolerance = TimeSpan.FromMinutes(MaxDriveTimeBeforeDriverNeedsToChangeTolerance),
                    MaxDriveTimeBeforeDriverNeedsToChangeSeriousInfringement = TimeSpan.FromMinutes(MaxDriveTimeBeforeDriverNeedsToChangeSeriousInfringement),
                    CheckMaxTeamShiftTime = CheckMaxTeamShiftTime,
                    MaxTeamShiftTime = TimeSpan.FromMinutes(MaxTeamShiftTime),
                    MaxTeamShiftTimeTolerance = TimeSpan.FromMinutes(MaxTeamShiftTimeTolerance),
                    MaxTeamShiftTimeSeriousInfringement = TimeSpan.FromMinutes(MaxTeamShiftTimeSeriousInfringement),
                };
            }
            /// <summary>
            /// Writes the data contract back as minute counts; (int)TotalMinutes cuts off seconds,
            /// so 1 h 30 min 45 s gives 90.75 and is stored as 90.
            /// </summary>
            public void SetExtendedNightDriveRulesSettings(GaltaFen.DataContract.TachoGroups.ExtendedNightDriveRulesSettings value)
            {
                // A null object returns at once and leaves every stored item as it was.
                if (value == null) return;
                // Each assignment is its own SetParam; the items are written one by one in this
                // order, not as a single unit.
                IsActive = value.IsActive;
                RuleDayStartTime = (int)value.RuleDayStartTime.TotalMinutes;
                RuleDayEndTime = (int)value.RuleDayEndTime.TotalMinutes;
                MininumShiftDurationBetweenRulePeriod = (int)value.MininumShiftDurationBetweenRulePeriod.TotalMinutes;
                CheckVehicleNeedsToBeDrivenInTeam = value.CheckVehicleNeedsToBeDrivenInTeam;
                CardChangeTolerance = (int)value.CardChangeTolerance.TotalMinutes;
                CheckDriverNeedsToChange = value.CheckDriverNeedsToChange;
                MaxDriveTimeBeforeDriverNeedsToChange = (int)value.MaxDriveTimeBeforeDriverNeedsToChange.TotalMinutes;
                MaxDriveTimeBeforeDriverNeedsToChangeTolerance = (int)value.MaxDriveTimeBeforeDriverNeedsToChangeTolerance.TotalMinutes;
                MaxDriveTimeBeforeDriverNeedsToChangeSeriousInfringement = (int)value.MaxDriveTimeBeforeDriverNeedsToChangeSeriousInfringement.TotalMinutes;
                CheckMaxTeamShiftTime = value.CheckMaxTeamShiftTime;
                // Like the other times, the team shift limit is stored in whole minutes.
                MaxTeamShiftTime = (int)value.MaxTeamShiftTime.TotalMinutes;
                MaxTeamShiftTimeTolerance = (int)value.MaxTeamShiftTimeTolerance.TotalMinutes;
                MaxTeamShiftTimeSeriousInfringement = (int)value.MaxTeamShiftTimeSeriousInfringement.TotalMinutes;
            }
        }
    }
}
