/*
 * Turns a settings string of option codes into read-only boolean feature flags. The constructor
 * calls Init, which reads the "programOptions" entry first from the user-global "pane_about"
 * section and then from the global "Global_ProgOptions" section. Each string goes through
 * SetOptionsFromSetting, which sets every flag from the codes found in it. Callers read the flags
 * after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DradeVik.GlobalSetting
{
    public class ProgOptions
    {
        /// <summary>
        /// Each flag has a private setter, so it is only set through SetOptionsFromSetting while
        /// the object is being constructed.
        /// </summary>
        public bool Menu_ReadCompactflash_1009 { get; private set; }
        public bool Credential_attestation_config_2001 { get; private set; }
        public bool Quanotor_driving_school_2002 { get; private set; }
        public bool Enable_universal_export_2003 { get; private set; }
        public bool Enable_driver_event_details_export_2004 { get; private set; }
        public bool TPConnected_2010 { get; private set; }
        public bool Deactivate_events_mirroring_2020 { get; private set; }
        public bool IncludeEventsPreviousToGen1VehicleUsedDate_2030 { get; private set; }
        public bool IncludeEventsWithoutVehicleUsedEntry_2031 { get; private set; }
        public bool Report_MV_RoadsideCheck_3001 { get; private set; }
        public bool Report_Italy_Controllo_3002 { get; private set; }
        public bool Report_ShowStandbySupplementMinutes_3005 { get; private set; }
        public bool Report_ShowShiftExeeds_3006 { get; private set; }
        public bool Law_Italy2007_4001 { get; private set; }
        public bool Law_extended_work_4002 { get; private set; }
        public bool ExtendedNightBusDriveRules_7001 { get; private set; }
        public bool EnableGroupSelectionByCompanyCard_9100 { get; private set; }
        public bool Customer_swissPolice_5001 { get; private set; }
        public bool ReportTungVognHideInfoBox_62101 { get; private set; }
        public bool ReportTungVognShowDefaultHeightDayGraphics_62102 { get; private set; }

        /// <summary>
        /// Feature switches given as codes 80000 + FeatureFlagEnum value (e.g. 80001); unlike the
        /// flags above they need a separator between codes.
        /// </summary>
        public List<int> FeatureFlags { get; private set; } = new List<int>();

        /// <summary>
        /// Both lookups pass "" as the default. The two strings are joined and passed to
        /// SetOptionsFromSetting once, so codes from either string take effect.
        /// </summary>
        private void Init(GlobalSettings gSettings)
        {
            string options = "";
            options = gSettings.GetParam("pane_about", "programOptions", "", STypes.UserGlobal);
            options += ";" + gSettings.GetParam("Global_ProgOptions", "programOptions", "", STypes.Global);
            SetOptionsFromSetting(options);
        }

        /// <summary>
        /// A flag is true when its code appears anywhere in the string, with no separators needed.
        /// For example, "1009;2003" turns on Menu_ReadCompactflash_1009 and
        /// Enable_universal_export_2003, and leaves the other default-off flags false.
        /// </summary>
        private void SetOptionsFromSetting(string options)
        {
            Menu_ReadCompactflash_1009 = options.IndexOf("1009") >= 0;

            Credential_attestation_config_2001 = options.IndexOf("2001") >= 0;
            Quanotor_driving_school_2002 = options.IndexOf("2002") >= 0;
            Enable_universal_export_2003 = options.IndexOf("2003") >= 0;
            Enable_driver_event_details_export_2004 = options.IndexOf("2004") >= 0;
            TPConnected_2010 = options.IndexOf("2010") >= 0;
            Deactivate_events_mirroring_2020 = options.IndexOf("2020") >= 0;
            IncludeEventsPreviousToGen1VehicleUsedDate_2030 = options.IndexOf("2030") >= 0;
            IncludeEventsWithoutVehicleUsedEntry_2031 = options.IndexOf("2031") >= 0;
            Deactivate_events_mirroring_2020 = options.IndexOf("2020") >= 0;

            Report_MV_RoadsideCheck_3001 = options.IndexOf("3001") >= 0;

            // This check is inverted: Report_Italy_Controllo_3002 is on by default and is only
            // false when the string contains "-3002".
            Report_Italy_Controllo_3002 = options.IndexOf("-3002") < 0;
            Report_ShowStandbySupplementMinutes_3005 = options.IndexOf("3005") >= 0;
            Report_ShowShiftExeeds_3006  = options.IndexOf("3006") >= 0;

            Law_Italy2007_4001 = options.IndexOf("4001") >= 0;
            Law_extended_work_4002 = options.IndexOf("4002") >= 0;

            ExtendedNightBusDriveRules_7001 = options.IndexOf("7001") >= 0;
            EnableGroupSelectionByCompanyCard_9100 = options.IndexOf("9100") >= 0;

            Customer_swissPolice_5001 = options.IndexOf("5001") >= 0;

            ReportTungVognHideInfoBox_62101 = options.IndexOf("62101") >= 0;
            ReportTungVognShowDefaultHeightDayGraphics_62102 = options.IndexOf("62102") >= 0;

            FeatureFlags = Regex.Matches(options, @"\d+").Cast<Match>()
                .Select(m => int.TryParse(m.Value, out int code) ? code : 0)
                .Where(code => code >= 80000 && code < 90000).ToList();

        }

        /// <summary>
        /// Reads all flags once, when the object is created.
        /// </summary>
        public ProgOptions(GlobalSettings gSettings)
        {
            Init(gSettings);
        }
    }
}
