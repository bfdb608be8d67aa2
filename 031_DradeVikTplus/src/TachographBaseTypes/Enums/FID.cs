/*
 * File identifiers of the elementary files of a tachograph card (Annex 1B appendix 2, Annex 1C
 * appendix 2), as they head each file of a card download (FID, tag, length). The card download
 * reader and the parser name the same file differently, so most values carry several names.
 */
namespace DradeVik.Tplus.TachographBaseTypes.Enums
{
    public enum FID : ushort
    {
        ICCCommon = 0x0002,
        ID_EF_ICC = 0x0002,
        ICCCommon2 = 0x0005,
        ID_EF_IC = 0x0005,
        ICCCommonExtendedLengthFiles = 0x0006,
        DirectoryElementaryFile = 0x2F00,
        ATRInformation = 0x2F01,
        ApplicationIdentificationFile = 0x0501,
        ApplicationIdentification = 0x0501,
        EventsDataBackwards = 0x0502,
        DriverCardEventsData = 0x0502,
        FaultsDataBackwards = 0x0503,
        DriverCardFaultData = 0x0503,
        DriverActivityData = 0x0504,
        DriverCardDriverActivity = 0x0504,
        VehiclesUsedBackwards = 0x0505,
        VehiclesUsed = 0x0505,
        PlacesCard = 0x0506,
        Places = 0x0506,
        CurrentUsage = 0x0507,
        ControlActivityData = 0x0508,
        Control_Acitivity_Data = 0x0508,
        WorkshopCardDownloads = 0x0509,
        Card_Download_Workshop = 0x0509,
        CalibrationData = 0x050A,
        Calibration = 0x050A,
        VuSerialNumberData = 0x050B,
        Sensor_Installation_Data = 0x050B,
        ControlActivityCounters = 0x050C,
        ControllerActivityData = 0x050C,
        CompanyActivity = 0x050D,
        Company_Activity_Data = 0x050D,
        CardDownload = 0x050E,
        Card_Download = 0x050E,
        CardIdentification = 0x0520,
        Identification = 0x0520,
        CardDrivingLicenceInformation = 0x0521,
        DrivingLicenceInfo = 0x0521,
        SpecificConditionsData = 0x0522,
        SpecificConditions = 0x0522,
        VusUsedData = 0x0523,
        VehicleUnitsUsed = 0x0523,
        GNSSPlacesRecords = 0x0524,
        GnssPlaces = 0x0524,
        CardApplicationIdentificationV2 = 0x0525,
        Application_Identification_V2 = 0x0525,
        CardPlacesAuthenticationStatus = 0x0526,
        Places_Authentication = 0x0526,
        CardGnssPlacesAuthenticationRecords = 0x0527,
        Gnss_Places_Authentication = 0x0527,
        CardBorderCrossingRecord = 0x0528,
        Border_Crossings = 0x0528,
        CardLoadUnloadRecords = 0x0529,
        Load_Unload_Operations = 0x0529,
        CardLoadTypeEntryRecords = 0x0530,
        Load_Type_Entries = 0x0530,
        CardVu_DataBlockMarkerRecords = 0x0531,
        Calibration_Add_Data = 0x0531,
        VuConfiguration = 0x0540,
        /// <summary>
        /// Gen1 card certificate; Gen2 card authentication (MA) certificate.
        /// </summary>
        CardMAsignedbyMember_state = 0xC100,
        CardCertificate = 0xC100,
        CardSignCertificate = 0xC101,
        CA_Certificate = 0xC108,
        CardCA_Certificate = 0xC108,
        LinkCertificate = 0xC109,
        // Added for the parser's CardNode: the headers of downloads saved by a download key (DLC, 54 bytes,
        // its file starts 00 00) and of Spanish .TGD files (starts 76 02), as 038's reader tells them apart.
        DLC = 0x0000,
        TGD = 0x7602
    }
}
