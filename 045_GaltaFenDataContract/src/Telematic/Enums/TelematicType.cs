namespace GaltaFen.DataContract.Telematic.Enums
{
    /// <summary>
    /// Members have no explicit values, so each number is its position: Unknown is 0 and
    /// SettingGeoTabV2 is 24. New providers must go at the end, or the stored numbers of later ones
    /// shift.
    /// </summary>
    public enum TelematicType : short
    {
        Unknown,
        SettingLordeLor,                 //  LanguageAndFormats     *events, positions, sensorvalues           
        SettingFleetboard,          //  Pega Company webservice (by company key)
        SettingEhFleet,             //  Pega Company webservice (by local token key)
        SettingRIO,                 //  https://ecview.renaulttrucks.com/PushData/Updates?pushGUID=###        *information
        SettingAstrata,             //  Astrata           *information, *telltales, *speed, *events, *key-up/down
        SettingVolvo,               //  Volvo Connect     *information, *telltales, *speed, *distance, *events, *vehicle-status
        SettingRenault,             //  Renault Live      *API under development        
        SettingScania,              //  Scania ADEM      
        SettingSpedion,             //  Spedion          *real-time web-service connection, no periodic task involved in data-transfer
        SettingFtp,                 //  FTP connection
        SettingTachoShare,          //  eufleet tacho share
        SettingOmniplus,            //  Omniplus             
        SettingModulon,             //  Modulon
        SettingSamsara,             //  Samsara Real Time Updates Push and optional Pull
        SettingUbinam,              //  Rest Outbound (outbound.content-endpoint). *events
        SettingCleverGps,           //  OTA connection Content Endpoint
        SettingGpsOverIp,           //  GpsOverIp connection (TCP protocol) Content/Connection Point (TachoScanner.Modul.GpsOverIp)
        SettingMobileObjects,           // Mobile Objects OTA connection Content Endpoint
        SettingGolia,               //  Golia
        SettingAma,                 //  AMA telematic EEC Italy - ( https://www.tlcgrandprix.it/ )
        SettingFleetGo,
        SettingGeoTab,
        SettingActia,                // https://docs.vi-serv.com
        /// <summary>
        /// GeoTabV2 is a separate value from SettingGeoTab, so the two are handled as different
        /// provider kinds.
        /// </summary>
        SettingGeoTabV2,
        /// <summary> Export of data to Avilo (044's TelematicTypeConvertor keeps it out of the offered types).</summary>
        AviloExport,
        /// <summary> Export of the configured groups' data to Modulon (044's TelematicWrapper, TelematicsModulonExportEntities); SettingModulon is the import.</summary>
        ModulonExport,
    }
}
