using System;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace GaltaFen.DataContract
{
    #region System Enums

    /// <summary>
    /// Values are fixed and ordinal, so inserting a member would shift the numbers of every later
    /// one in stored or serialized data.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum TachoNodeType
    {
	    Group = 0,
	    AzGroup,
        Driver,
	    Vehicle,
        DriverCard,
        CompanyCard,
        TachoGraph
	}

    /// <summary>
    /// Members are implicitly numbered from 0, so reordering changes stored values.
    /// </summary>
    public enum NoteTypes
    {
        None,			// No use for notes.comment
        Note,			// A note added by TP-Tools operator or nightly batch to store the validation results
        Annotation,      // An annotation added by TP-Tools operator or customer 
        Warn,           // An admonition added to driver card normalization
        Tima            // A TIMA message 
    }

    public enum EntityType
    {
        Generic,
        Driver,
        Vehicle,
        Group,
        User,
        // The company itself, owner of company-wide documents and document groups (023's extended search).
        Company
    }

    /// <summary>
    /// Numbering starts at 0 with InvalidSignature; append new reasons at the end to keep existing
    /// values.
    /// </summary>
    public enum IgnoredDataReason
    {
        InvalidSignature,
        DataCorrupt,
    }
    #endregion

    #region Tacho Enums

    /// <summary>
    /// Used in database "links to GPS positions" as type indicator
    /// </summary>
    public enum ReferenceTypes : byte
    {
        Reserved = 0,					// 0x00

        DriverCard = 1,					// = RMS_FileKind::File_Download (DCRD)
                                        // 0x01
        WorkshopCard = 2,
        ControlCard = 3,				// 0x03
        CompanyCard = 4,				// 0x04
        ManufacturingCard = 5,          // 0x05
        VehicleUnit = 6,
        MotionSensor = 7,               // 0x07
        SvaVehicleUnit = 9,				// 0x09
        AnalogTachoData = 33,			// = RMS_FileKind::File_AnalogDisc
                                        // 0x21
        ScannedFormData = 65,		    // Tacho scanned disc  = RMS_FileKind::File_ScannedForm
                                        // 0x41
        FormData = 97,				    // Tacho form data = RMS_FileKind::File_FormData
                                        // 0x61
        Tima = 129,					    // TIMA 0x81
        /// <summary>
        /// Values above 0x21 step by 0x20 in the high bits while keeping the low bit set, e.g.
        /// 0x41, 0x61, 0x81, 0xA1, 0xC1.
        /// </summary>
        EhDriverLicense = 161,			// 0xA1 
        EhFleetFuhrPark = 193,			// 0xC1 
        ManualCorrection = 209,         // 0xD1 
        /// <summary>
        /// Stored as a byte, so every value must stay within 0..255.
        /// </summary>
        Other = 244,					// Do not use this value! For fault handling only
        UndefinedType = 255, // 0xFF  // For fault handling only

        // Names the tree uses that have no counterpart above: members of their own.
        Activities = 10,
        All = 11,
        BS = 12,
        Card = 13,
        Card1 = 14,
        Card2 = 15,
        CardCertificate = 16,
        CardFile = 17,
        CGWebCompanyCard = 18,
        DCC = 19,
        DDD = 20,
        DDDFile = 21,
        DownloadMember = 22,
        DRIVER_ACT = 23,
        DriverActivity1 = 24,
        DriverActivity2 = 25,
        DriverCardPrevious = 26,
        FaultsActivitySpeedEvents = 27,
        FileRevisor = 28,
        LoggedDataDateRange = 29,
        NationAuthoritySerial = 30,
        Overview = 31,
        RealVehicle = 32,
        SourceId = 34,
        TachoCard = 35,
        TachoTransfer = 36,
        TimesTamp = 37,
        UnknownLocked = 38,
        VD = 39,
        VEHICLE_ACTIVITIES = 40,
        VEHICLE_CODINGCARD = 41,
        VEHICLE_UNIT_ACT = 42,
        VehicleChangeInformant = 43,
        VuActivity = 44,
        Vubord = 45,
        VuDownload = 46,
        VuDriverCard = 47,
        VuITSConsent = 48,
        VuRegId = 49,
        VUTransfer = 50
    }


    /// <summary>
    /// A boit mask for validation results. Used in mceObjectEx2, at the column
    /// ValidResult, which is checked mainly when W-driver data is inserted/updated
    /// in the database. 
    /// </summary>
    public enum ValidationStates : ushort
    {
        /// <summary>
        /// Data not verified. Mainly used for default intitialization
        /// </summary>
        NotVerified = 0x0000,

        /// <summary>
        /// Data not resolved. Indicates that parsing is still under way.
        /// </summary>
        NotResolved = 0x0001,

        /// <summary>
        /// Data not supported, i.e the file type is unknown
        /// </summary>
        NotSupported = 0x0002,

        /// <summary>
        /// Invalid data but that doesn’t prevent the reader from displaying
        /// the corrupted data. Used in connection with validity level of data.
        /// </summary>
        OpeningFailed = 0x0003,

        /// <summary>
        /// Invalid data, not even possible to display. 
        /// </summary>
        Invalid = 0x0004,

        /// <summary>
        /// Elapsed data
        /// </summary>
        Elapsed = 0x0005,

        /// <summary>
        /// DMA reliabillity failed, driver data only
        /// </summary>
        DataVerifyFailed = 0x0009,

        /// <summary>
        /// Data valid
        /// </summary>
        Valid = 0x0010,

        /// <summary>
        /// Data valid, but with warnings
        /// </summary>
        ValidWarning = 0x0015,

        /// <summary>
        /// Valid, but calculated Timavalue of graph epok invalid 
        /// </summary>
        ValidWithInvalidTrep35 = 0x0017,
        /// <summary>
        /// Data valid, but used in test mode
        /// </summary>
        ValidTest = 0x0019,

        /// <summary>
        /// Valid, but with skipped data due to check in previous rows
        /// </summary>
        ValidWithSkippedData = 0x0020,


        // Names the tree uses that have no counterpart above: members of their own.
        // Error states sit below SignatureOk (0x000F), usable ones at it and above, as ValidationStatesUtils reads them.
        // The parser's thresholds (TrepBsNode, CardNode, DataParser) and a scan's starting state (ScanData) are SignatureOk:
        // below it is a failed signature or certificate.
        CertificateError = 0x000A,
        Corrected = 0x0016,
        DataErasedViaCommand = 0x001F,
        ExponentNotOdd = 0x000D,
        // A usable state with a warning (044 CheckIfDataHasWarnings: warning, unlike the error check).
        HubDataSetNotFoundInHubDB = 0x0023,
        InvalidSequence = 0x000C,
        NoCertificate = 0x000B,
        NoPublicKey = 0x0006,
        NOT_LOGGED_IN = 0x000E,
        NotificationNecessary = 0x001E,
        NotSignedWithEquipment = 0x0014,
        NoValidityInformation = 0x0013,
        OKCA = 0x001A,
        OkKeyAdded = 0x001B,
        PublicKeyDescriptionNotExport = 0x0008,
        PublicKeyImportFailed = 0x0007,
        // The lowest good state: a verifier's Ok (= Valid) passes FidBsNode's "< SignatureOk", every error fails it.
        SignatureOk = 0x000F,
        ValidNoSignature = 0x0011,
        WorkShopCrossDomain = 0x001D
    }


    #endregion

    #region Scheduler Enums
    /// <summary>
    /// Numbering starts at 1, so a default(ScheduleItemType) of 0 matches no member.
    /// </summary>
    [Serializable()]
    public enum ScheduleItemType
    {
       Appointment = 1,
       Task = 2,
       // 021's Scheduler (the calendar's items) reads these two; no code in the repository shows their stored numbers
       // or saves items of them: the next free ones.
       QUARIREX = 3,
       WorkingStatus = 4
    }

    /// <summary>
    /// Starts at 1; an unset value of 0 is not a defined occurrence type.
    /// </summary>
    [Serializable()]
    public enum ScheduleItemOccurrenceType
    {
       Once = 1,
       Daily = 2 ,
       Weekly = 3,
       Monthly = 4,
       Yearly = 5
    }

    [Serializable()]
    public enum ScheduleItemEffect
    {
        /// <summary>
        /// Series is implicitly 1.
        /// </summary>
        OnlyCurrent = 0, 
        Series
    }

    /// <summary>
    /// Values are explicit and persisted; a retired number such as 9 should not be reused.
    /// </summary>
    public enum TaskLineType
    {
        DriverRead = 0,
        DriverCardExpiration = 1,
        DriverLicenseExpiration = 2,
        DriverLicenseControl = 3,
        VehicleRead = 4,
        VehicleCalibration = 5,
        VehicleCompanyLock = 6,
        DataGap = 7,
        ReadCompany = 8,
        DriverWeekAverage = 9,  // 9 not used any more 15.03.2011
        DataGapErrorInData = 10,
        DriverBkfqCardExpiration = 11,
        DriverBkfqModulesTodo = 12
    }

    /// <summary>
    /// Explicit values are persisted; append new categories with new numbers.
    /// </summary>
    public enum TaskCategoryType
    {
        Default = 0,
        DriverDataGap = 1,
        DriverCardExpiring = 2,
        VehicleDataGap = 3,
        VehicleCalibrationExpired = 4,
        DriverQualificationWarning = 5,
        UserCreatedType = 6,
        CompanyCardExpired = 7,
        DriverNextCollection = 8,
        VehicleNextCollection = 9,
        DriverLicenceCardExpiring = 10
    }
    #endregion

}
