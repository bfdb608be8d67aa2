/*
 * Reads and writes per-user settings in the database through the settings classes. Most methods
 * open their own SqlConnectionWrapper in a using block, load every setting type for the user given
 * at construction, then read a section or change values and save them back before the connection
 * is disposed. LoadCommonProperties bundles the loaded settings with geometry support flags and
 * the chosen language and law.
 */
using DradeVik.GlobalSetting;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Infringements;
using TachoPlus.DbConfigLib;
using TachoPlus.Infringements;

namespace TPlus.Wrapper.Settings
{
    public class SettingsWrapper
    {
        private readonly string _connectionString;
        private readonly long _userId;

        public SettingsWrapper(string connectionString, long userId)
        {
            _connectionString = connectionString;
            _userId = userId;
        }

        public static IEnumerable<TimeZoneInfoViewModel> GetTimeAllZones()
        {
            // Skips the zone whose Id is "UTC". The query is deferred, so the zones are read only
            // when the caller enumerates them.
            return TimeZoneInfo.GetSystemTimeZones().Where(x => x.Id != "UTC").Select(x => new TimeZoneInfoViewModel
            {
                Id = x.Id,
                DisplayName = x.DisplayName,
            });
        }

        public string GetUserLanguage()
        {
            // A blank connection string yields "ENG" without touching the database; otherwise
            // "ENG" is the fallback passed to the stored language lookup.
            if (string.IsNullOrWhiteSpace(_connectionString))
            {
                return "ENG";
            }

            return LoadUserSettings().PaneView.GetUserLang("ENG");
        }

        public CommonSettings LoadUserSettings()
        {
            using (var wrapper = new SqlConnectionWrapper(_connectionString))
            {
                return LoadFromDatabase(wrapper);
            }
        }

        public CommonProperties LoadCommonProperties(string langCode = null, Laws law = Laws.None)
        {
            var cs = LoadUserSettings();
            // Runs as a separate call on the connection string, after the settings connection has
            // already been disposed; Item1 and Item2 map to the two flags below.
            var geoSupport = DbAccessHelper.GetSupportForGeometryAndDistanceCalculation(_connectionString);

            return new CommonProperties
            {
                ConnectionString = _connectionString,
                IxUser = _userId,
                CurrentLangCode = langCode ?? cs.PaneView.UserLang,
                GSettings = cs,
                Law = law != Laws.None ? law : LawSettings.GetDefaultLaw(cs),
                GeoSupportDatabaseName = cs.GeoSupportDatabaseName,
                HasSqlServerGeometrySupport = geoSupport.Item1,
                HasSupportForCalcDistanceToBorder = geoSupport.Item2,
                CalculateImpreciseGeoLocationsOnSave = cs.Default.CalculateImpreciseGeoLocationsOnSave
            };
        }

        public List<GlobalSettingItem> LoadUserGSettings()
        {
            using (var wrapper = new SqlConnectionWrapper(_connectionString))
            {
                var settings = new CommonSettings();
                // Loads, writes everything back with SaveAll, then loads again, so the returned
                // items are the ones read after the write.
                settings.LoadFromDatabase(wrapper.Connection, _userId, STypes.All);
                settings.SaveAll(wrapper.Connection, true);
                settings.LoadFromDatabase(wrapper.Connection, _userId, STypes.All);
                return settings.GetAll();
            }
        }

        public List<GlobalSettingItem> LoadUserSettingsSection(string section)
        {
            using (var wrapper = new SqlConnectionWrapper(_connectionString))
            {
                var settings = LoadFromDatabase(wrapper);
                return settings.GetSectionParamO(section);
            }
        }

        public bool SaveUserSettingsSection(List<GlobalSettingItem> settingItems)
        {
            using (var wrapper = new SqlConnectionWrapper(_connectionString))
            {
                var settings = LoadFromDatabase(wrapper);
                // A null list sets nothing, yet the save still runs. A null value is stored as an
                // empty string, and only STypes.M values are written and saved.
                settingItems?.ForEach(item => settings.SetParam(item.Section, item.Name, STypes.M, item.Value?.ToString() ?? string.Empty));
                return settings.SaveToDatabase(wrapper.Connection, _userId, STypes.M);
            }
        }

        public bool CopyUserSettings(long userIdOrigin, long userIdTarget, string excludeSection)
        {
            using (var wrapper = new SqlConnectionWrapper(_connectionString))
            {
                // Works on the two given user ids, independent of this wrapper's user, and passes
                // excludeSection through unchanged.
                var settings = new GlobalSettings();
                return settings.CopyUserSettings(wrapper.Connection, userIdOrigin, userIdTarget, excludeSection);
            }
        }

        public bool DeleteUserSettingsSection(string section)
        {
            using (var wrapper = new SqlConnectionWrapper(_connectionString))
            {
                var settings = LoadFromDatabase(wrapper);
                // If no section list comes back, nothing is deleted but the save still runs.
                settings.GetSectionParamO(section)?.ForEach(item => settings.DeleteParamDB(item.Section, item.Name));
                return settings.SaveToDatabase(wrapper.Connection, _userId, STypes.M);
            }
        }

        public List<GlobalSettingItem> LoadUserSettingsSectionStartsWith(string section)
        {
            using (var wrapper = new SqlConnectionWrapper(_connectionString))
            {
                var settings = LoadFromDatabase(wrapper);
                return settings.GetSectionParamStartsWith(section);
            }
        }

        /// <summary>
        /// Shared by the section methods; it loads all setting types for the constructor's user.
        /// </summary>
        private CommonSettings LoadFromDatabase(SqlConnectionWrapper wrapper)
        {
            var settings = new CommonSettings();
            settings.LoadFromDatabase(wrapper.Connection, _userId, STypes.All);
            return settings;
        }
    }
}
