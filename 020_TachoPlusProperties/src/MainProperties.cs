/*
 * Holds process-wide static state: the logged-in user, the connection string, one shared settings
 * object GSetting and cached copies of several of its values. Other code reads these through
 * properties or bundles them into CommonProperties, ConnectionAndLangAndUser and ParserSettings
 * objects. The cached fields fill from GSetting on first read and keep that value until a setter
 * or UpdateUserGlobalSettings replaces it. UpdateUserGlobalSettings also switches the language and
 * thread culture, clears DataFilter and raises SettingsUpdatedOrLoginChanged.
 * UpdateSettingsAfterLogin applies login-time defaults and then raises the same callback.
 */
using DradeVik.GlobalSetting;
using DradeVik.Resources;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Credentials;
using DradeVik.Tplus.Entities.Org;
using DradeVik.TPlus.Common.Language;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.Settings;

namespace TachoPlus.Properties
{
    public class MainProperties
    {
        public const string AutoUserName = "auto";

        /// <summary>
        /// Set separately from IsLoggedIn; callers must keep the two consistent, because the
        /// getters below read User whenever IsLoggedIn is true.
        /// </summary>
        public static User User { get; set; } = null;

        public static bool IsLoggedIn { get; set; } = false;

        /// <summary>
        /// Returns the localized not-logged-in text (resource 1032) while IsLoggedIn is false; when
        /// it is true and User is null, the read throws NullReferenceException.
        /// </summary>
        public static string UserName
        {
            get
            {
                if (IsLoggedIn)
                    return User.Name;
                return TextResources.GetText(1032, "Nicht eingeloggt");
            }
        }

        public static string UserLogin
        {
            get
            {
                if (IsLoggedIn)
                    return User.Login;
                return TextResources.GetText(1032, "Nicht eingeloggt");
            }
        }

        public static User CurrentUser => User;
        /// <summary>
        /// Returns -1 when nobody is logged in, the same marker that ToConnectionAndLangAndUser
        /// treats as "use the current user".
        /// </summary>
        public static long UserId
        {
            get
            {
                if (IsLoggedIn)
                    return User.IxUser;
                return -1L;
            }
        }

        public static object DataFilter { get; set; } = null;

        public static bool IfWebservice { get; set; } = false;
        public static bool IsJobReportFileSimple { get; set; } = false;

        /// <summary>
        /// A single get-only instance, so code changes its contents but never replaces it; every
        /// property here reads through it.
        /// </summary>
        public static CommonSettings GSetting { get; } = new CommonSettings();

        public static string ApplicationName { get; set; } = string.Empty;

        // The registering user's first and last name (user settings pane), sent with a licence registration.
        public static string Fname => GSetting.PaneUser.Fname;
        public static string Name => GSetting.PaneUser.Name;

        #region CommonProperties
        public static string CommonCompanyName
        {
            get
            {
                return "Dradevik AG";
            }
        }

        /// <summary>
        /// Takes a snapshot of the current values. The language code is cut to three characters and
        /// upper-cased, so "deu..." becomes "DEU"; a code shorter than three characters makes
        /// Substring throw.
        /// </summary>
        public static CommonProperties ToCommonProperties(Laws law = Laws.EU)
        {
            return new CommonProperties()
            {
                ConnectionString = ConnectionString,
                IxUser = UserId,
                CurrentLangCode = TextResources.CurrentLangCode.Substring(0, 3).ToUpper(),
                GSettings = GSetting,
                Law = law,
                HasSqlServerGeometrySupport = HasSqlServerGeometrySupport,
                GeoSupportDatabaseName = GeoSupportDatabaseName,
                CalculateImpreciseGeoLocationsOnSave = CalculateImpreciseGeoLocationsOnSave
            };
        }

        /// <summary>
        /// The default -1 resolves to UserId, which is itself -1 when nobody is logged in; any
        /// other value, such as 42, is passed through unchanged.
        /// </summary>
        public static ConnectionAndLangAndUser ToConnectionAndLangAndUser(long ixUser = -1L)
        {
            return new ConnectionAndLangAndUser()
            {
                ConnectionString = ConnectionString,
                IxUser = ixUser == -1L ? UserId : ixUser,
                CurrentLangCode = TextResources.CurrentLangCode.Substring(0, 3).ToUpper(),
                ShowUtc = GSetting.PaneView.ShowUtc,
                TimeZoneInfo = GSetting.PaneUser.UserTimeZone
            };
        }

        /// <summary>
        /// Null means the value has not been read yet; after the first read, later changes to
        /// PaneView.ShowUtc are not seen until the setter or UpdateUserGlobalSettings overwrites
        /// the cache.
        /// </summary>
        private static bool? _showUtc;

        public static bool ShowUtc
        {
            get
            {
                if (_showUtc != null) return (bool)_showUtc;
                if (GSetting != null)
                {
                    _showUtc = GSetting.PaneView.ShowUtc;
                }
                // Falls back to false when no value could be loaded.
                return _showUtc ?? false;
            }

            set { _showUtc = value; }
        }

        private static bool? _isSchemaRGBB;

        public static bool IsSchemaRGBB
        {
            get
            {
                if (_isSchemaRGBB != null) return (bool)_isSchemaRGBB;
                if (GSetting != null)
                {
                    _isSchemaRGBB = GSetting.PaneView.SchemaRGBB;
                }
                // Unlike ShowUtc, this falls back to true when no value could be loaded.
                return _isSchemaRGBB ?? true;
            }

            set { _isSchemaRGBB = value; }
        }
        private static string _defaultFontName;
        public const string DefaultFailSafeFontName = "Arial";

        /// <summary>
        /// Cached from Default.DefaultFontFamily on first read; if that value is null, each read
        /// tries again.
        /// </summary>
        public static string DefaultFontName
        {
            get
            {
                if (_defaultFontName == null)
                {
                    _defaultFontName = GSetting.Default.DefaultFontFamily;
                }

                return _defaultFontName;
            }

            set { _defaultFontName = value; }
        }

        /// <summary>
        /// With isPolice set, up to 9999 Trep2 errors are allowed, earlier events are kept, Gen2
        /// card parse errors are ignored and old vehicles are created active. Otherwise Trep2
        /// errors are allowed only when IgnoreTrep2Errors is set: with it set and
        /// NrAllowedErrorsTrep2 = 5 the limit is 5, and with it unset the limit is 0.
        /// </summary>
        public static ParserSettings GetCurrentParserSettings(bool isPolice)
        {
            return new ParserSettings()
            {
                AllowSavingDamagedSFiles = true,
                IgnoreErrorTrep4 = GSetting.PaneDDDFileSaveOptions.IgnoreSignatureErrorTrep4,
                NrAllowedErrorsTrep2 = isPolice
                    ? 9999
                    : (GSetting.PaneDDDFileSaveOptions.IgnoreTrep2Errors
                        ? GSetting.PaneDDDFileSaveOptions.NrAllowedErrorsTrep2
                        : 0),
                IncludeEventsWithoutVehicleUsedEntry = ProgOptions.IncludeEventsWithoutVehicleUsedEntry_2031,
                IncludeEventsPreviousToGen1Data = isPolice || ProgOptions.IncludeEventsPreviousToGen1VehicleUsedDate_2030,
                IgnoreCardGen2IfParseError = isPolice,
                CreateOldVehiclesAsActive = isPolice || GSetting.PaneDDDFileSaveOptions.CreateOldVehiclesAsActive
            };
        }

        /// <summary>
        /// Refreshes every cache from GSetting. The language code must be set before the thread
        /// culture is derived from it, and the callback runs last so listeners see the refreshed
        /// values.
        /// </summary>
        public static void UpdateUserGlobalSettings()
        {
            _showUtc = GSetting.PaneView.ShowUtc;
            GSetting.PaneUser.ReloadUserTimeZone();
            _isSchemaRGBB = GSetting.PaneView.SchemaRGBB;
            _calculateImpreciseGeoLocationsOnSave = GSetting.Default.CalculateImpreciseGeoLocationsOnSave;
            TextResources.CurrentLangCode = GSetting.PaneView.UserLang;
            System.Threading.Thread.CurrentThread.CurrentCulture = GetCultureInfo(TextResources.CurrentLangCode);
            DataFilter = null;
            SettingsUpdatedOrLoginChanged?.Invoke();
        }

        public static System.Action SettingsUpdatedOrLoginChanged { get; set; }

        /// <summary>
        /// The Bavarian police overrides run on every call, while the default block below runs only
        /// once per settings store.
        /// </summary>
        public static void UpdateSettingsAfterLogin(bool isPoliceLicence, bool isBavarianPolice)
        {
            if (isBavarianPolice)
            {
                GSetting.KeyScanner.DeleteFilesAfter = true;
                GSetting.PaneDDDFileSaveOptions.SelectDestinationGroupWhenReadingFiles = false;
            }

            // this applies the default settings only, if no settings were changed until now
            var defaultVersion = 1;
            // DefaultSettingsVersion below 1 means the defaults were never applied. Storing 1 at
            // the end makes later calls skip this block, so the user's own changes are kept.
            if (GSetting.VuSerialDownload.DefaultSettingsVersion < defaultVersion)
            {
                // Default-Einstellungen zurücksetzen
                GSetting.VuSerialDownload.CheckBoxCard = false;
                GSetting.VuSerialDownload.CheckBoxVu = true;
                GSetting.VuSerialDownload.CheckBoxDetailedSpeed = true;
                GSetting.VuSerialDownload.CheckBoxActivities = true;
                GSetting.VuSerialDownload.CheckBox_SFiles = false;
                
                GSetting.VuSerialDownload.RadioButton_AllNewActivities = false;
                GSetting.VuSerialDownload.RadioButton_LastNDaysActivities = true;
                GSetting.VuSerialDownload.RadioButton_DateRangeActivities = false;
                GSetting.VuSerialDownload.RadioButton_completeDownload = false;
                GSetting.VuSerialDownload.NumericUpDown_LastNDaysActivities = 29;
                
                // The save path is set only during this one-time default pass, so a path the user
                // changes later is not overwritten.
                if (isBavarianPolice)
                {
                    GSetting.VuSerialDownload.CheckBoxSaveFileAfterReading = true;
                    GSetting.VuSerialDownload.TextBox_savePath = @"N:\Kontrolldaten_Schwerverkehr";
                }
                
                GSetting.VuSerialDownload.CheckBoxSfileSpeed168 = false;
                GSetting.VuSerialDownload.CheckBoxSfileNProfileVProfile = true;
                GSetting.VuSerialDownload.CheckBoxSfileStatus = true;
                GSetting.VuSerialDownload.CheckBoxSfileAdditionalData = true;
                GSetting.VuSerialDownload.CheckBoxSfileMultiPurposeData = true;
                GSetting.VuSerialDownload.CheckBoxSfileConfiguration = true;
                GSetting.VuSerialDownload.CheckBoxSfileHighResSpeed = true;
                GSetting.VuSerialDownload.CheckBoxSfileTraceBuffer = true;
                GSetting.VuSerialDownload.CheckBoxSfileDataAtVehicleStop = true;

                GSetting.VuSerialDownload.DefaultSettingsVersion = defaultVersion;
            }


            // Raised whether or not the defaults were applied.
            SettingsUpdatedOrLoginChanged?.Invoke();
        }

        #region LangSelection
        public static System.Globalization.CultureInfo GetCultureInfo(string langCode)
        {
            return LangSelection.GetCultureInfo(langCode);
        }

        public static string CurrentLangCode => LangSelection.CurrentLangCode;

        public static System.Globalization.CultureInfo GetCurrentCultureInfo()
        {
            return LangSelection.GetCurrentCultureInfo();
        }

        public static void SetCultureInfo()
        {
            LangSelection.SetCultureInfo();
        }
        #endregion

        public static string ConnectionString { get; set; }
        public static string DefaultGeoSupportDatabaseName => GSetting.GeoSupportDatabaseName;
        public static string DocumentsDatabaseName => DatabaseName + GSetting.DocumentDatabasePostfix;
        /// <summary>
        /// Parses ConnectionString on every read and returns its initial catalog, or an empty
        /// string if that is null; DocumentsDatabaseName appends DocumentDatabasePostfix to this
        /// result.
        /// </summary>
        public static string DatabaseName
        {
            get
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);
                return builder.InitialCatalog ?? "";
            }
        }

        public static bool HasSqlServerGeometrySupport { get; set; } = false;

        public static bool HasSupportForCalcDistanceToBorder { get; set; } = false;

        public static bool HasDocumentsSupport { get; set; } = false;

        /// <summary>
        /// Reads and writes go straight to GSetting, with no local cache.
        /// </summary>
        public static string GeoSupportDatabaseName
        {
            get => GSetting.GeoSupportDatabaseName;

            set => GSetting.GeoSupportDatabaseName = value;
        }

        /// <summary>
        /// A shared, unsynchronized list that any caller can add to or clear.
        /// </summary>
        public static List<string> TempDocumentsToDelete = new List<string>();

        private static bool? _calculateImpreciseGeoLocationsOnSave;

        /// <summary>
        /// Cached from Default.CalculateImpreciseGeoLocationsOnSave; if neither that nor the setter
        /// has supplied a value, the .Value read throws InvalidOperationException.
        /// </summary>
        public static bool CalculateImpreciseGeoLocationsOnSave
        {
            get
            {
                if (_calculateImpreciseGeoLocationsOnSave == null && GSetting != null)
                {
                    _calculateImpreciseGeoLocationsOnSave = GSetting.Default.CalculateImpreciseGeoLocationsOnSave;
                }
                return _calculateImpreciseGeoLocationsOnSave.Value;

            }

            set { _calculateImpreciseGeoLocationsOnSave = value; }
        }
        #endregion

        #region VehicleBackgroundColors
        /// <summary>
        /// Negative indices become 0, which gives Transparent; 1 gives LightBlue and 2 gives
        /// LemonChiffon. Larger indices alternate through ((index - 1) % 2) + 1, so 3 gives 1, 4
        /// gives 2 and 5 gives 1.
        /// </summary>
        public static Color GetVehicleBackgroundColor(int index)
        {
            if (index < 0)
                index = 0;
            if (index > 2)
                index = ((index - 1) % 2) + 1;
            Color color = Color.Transparent;
            if (index == 1)
                color = Color.LightBlue;
            else if (index == 2)
                color = Color.LemonChiffon;
            return color;
        }
        #endregion

        #region DriverDocBackgroundColors
        /// <summary>
        /// Converts the ARGB integer stored in settings into a Color; how the index is interpreted
        /// is left to GetDriverBackgroundArbgColor.
        /// </summary>
        public static Color GetDriverBackgroundColor(int index)
        {
            return Color.FromArgb(GSetting.Default.GetDriverBackgroundArbgColor(index));
        }
        #endregion

        /// <summary>
        /// Shortcut used by GetCurrentParserSettings and by FeatureFlag.IsFeatureActive.
        /// </summary>
        public static ProgOptions ProgOptions => GSetting.ProgOptions;
    }
}
