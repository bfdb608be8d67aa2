/*
 * Enumerations of organisation, actuator and reference types, validation and parse states, event
 * source kinds, event types and event subtypes. Each member has an explicit numeric value, so
 * declaration order has no effect.
 */
namespace DradeVik.Tplus
{
    /// <summary>
    /// Others and UndefinedOrganisation sit at 0xF4 and 0xFF, far above 0–4; the leading zeros in
    /// 00–04 are plain decimal literals.
    /// </summary>
    public enum OrgTypes : ushort
    {
        UndefinedOrganisation = 0xFF,
        Others = 0xF4, // ??->244
        NoOrganisation = 00,
        Transport = 01,
        Rental = 02,
        Workshop = 03,
        Control = 04
    }

    /// <summary>
    /// Values 0x01–0x07 equal the matching ReferenceTypes entries, from Driver/DriverCard to
    /// MotionSensor. Others and UndefinedActuator reuse 0xF4 and 0xFF.
    /// </summary>
    public enum ActuatorTypes : ushort
    {
        NoActuator = 0x00,
        Driver = 0x01,
        Workshop = 0x02,
        Control = 0x03,
        Company = 0x04,
        Manufacturing = 0x05,
        Vehicle = 0x06,
        MotionSensor = 0x07,
        Others = 0xF4, //244 ??
        UndefinedActuator = 0xFF
    }

    /// <summary>
    /// Backed by byte rather than ushort, so every member fits in 0x00–0xFF.
    /// </summary>
    public enum ReferenceTypes : byte
    {
        Reserved = 0x00,
        DriverCard = 0x01,
        WorkshopCard = 0x02,
        ControlCard = 0x03,
        CompanyCard = 0x04,
        ManufacturingCard = 0x05,
        VehicleUnit = 0x06,
        MotionSensor = 0x07,
        /// <summary>
        /// These three share low nibble 1 and differ only in the high nibble: 2, 4 and 6.
        /// </summary>
        AnalogTachoData = 0x21,
        ScannedFormData = 0x41,
        FormData = 0x61,
        Other = 0xF4, //244
        UndefinedType = 0xFF
    }

    /// <summary>
    /// Values are not contiguous: 6–8 and 10–15 are unused, and the two valid states are 16 and 17.
    /// </summary>
    public enum ValidationStates : ushort
    {
        NotVerfified = 0,
        NotResolved = 1,
        NotSupported = 2,
        OpeningFailed = 3,
        Invalid = 4,
        Elapsed = 5,
        DataVerifyFailed = 9,
        Valid = 16,
        ValidStored = 17
    }

    public enum DBParsedStates : ushort
    {
        NotParsed = 0,
        Parsing = 1,
        Parsed = 2,
        StoredOnly = 3,
        Skipped = 4
    }

    public enum EventSourceTypes : ushort
    {
        Others = 0xF4,//244
        Undefined = 0x0,
        DigitalTacho = 0x1,
        AnalogTacho = 0x2,
        ExtManualEntry = 0x3,
        IntManualEntry = 0x4,
        ScannerSystem = 0x5,
        TimeRecodSystem = 0x6
    }

    public enum EventTypes : ushort
    {
        NoOperation = 0,
        DriverCard = 1,
        Vehicle = 2,
        TachoDisc = 3,
        TachoMan = 4,
        AutomaticCorrection = 5,
        ManualCorrection = 6,
        CompanyCard = 7
    }

    public enum EventSubtypes : ushort
    {
        /// <summary>
        /// Subtypes group by high byte: 0x00 card insertion and withdrawal, 0x02 and 0x03 card
        /// event and fault ranges, 0x04 activities, 0x05 vehicles used and 0x06 places. Later
        /// groups cover control, calibration, vehicle-unit and disk records, and each Begin/End
        /// pair differs by 1.
        /// </summary>
        NoOperation = 0,
        /**
         * EF_ACTIVITIES
         * Card Tachograph Behaviour
         */
        CardInsertionSlot1 = 0x0001,
        CardInsertionSlot2 = 0x0002,
        CardWithdrawalSlot1 = 0x0003,
        CardWithdrawalSlot2 = 0x0004,
        /**
         * EF_EVENT_DATA
         */
        CardEventDataBegin = 0x200,
        CardEventDataEnd = 0x201,
        /**
         * EF_FAULT_DATA
         */
        CardFaultDataBegin = 0x300,
        CardFaultDataEnd = 0x301,

        /// <summary>
        /// Within each group, pause, standby, work and drive are 8 apart, as in 0x400, 0x408, 0x410
        /// and 0x418. Each group starts 0x20 after the previous one, from 0x400 up to 0x4E0.
        /// </summary>
        DriverPause = 0x400,
        DriverStandby = 0x408,
        DriverWork = 0x410,
        DriverDrive = 0x418,

        NoCardPause = 0x420,
        NoCardStandby = 0x428,
        NoCardWork = 0x430,
        NoCardDrive = 0x438,

        TeamPause = 0x440,
        TeamStandby = 0x448,
        TeamWork = 0x450,
        TeamDrive = 0x458,

        NoCardTeamPause = 0x460,
        NoCardTeamStandby = 0x468,
        NoCardTeamWork = 0x470,
        NoCardTeamDrive = 0x478,

        CoDriverPause = 0x480,
        CoDriverStandby = 0x488,
        CoDriverWork = 0x490,
        CoDriverDrive = 0x498,

        CoDriverNoCardPause = 0x4A0,
        CoDriverNoCardStandby = 0x4A8,
        CoDriverNoCardWork = 0x4B0,
        CoDriverNoCardDrive = 0x4B8,

        CoDriverTeamPause = 0x4C0,
        CoDriverTeamStandby = 0x4C8,
        CoDriverTeamWork = 0x4D0,
        CoDriverTeamDrive = 0x4D8,

        CoDriverNoCardTeamPause = 0x4E0,
        CoDriverNoCardTeamStandby = 0x4E8,
        CoDriverNoCardTeamWork = 0x4F0,
        CoDriverNoCardTeamDrive = 0x4F8,

        /* EF_VEHICLES_USED */        
        VehicleFirstUse = 0x500,
        VehicleLastUse = 0x501,

        /* EF_PLACES */        
        PlaceEntryBegin = 0x600,
        PlaceEntryEnd = 0x601,
        ManualPlaceEntryBegin = 0x602,
        ManualPlaceEntryEnd = 0x603,
        ByVuPlaceEntryBegin = 0x604,
        ByVuPlaceEntryEnd = 0x605,

        /* Default States */
        CardCurrentUse = 0x700, //CurrentUse Data do begin: DateTime, vehicle reg-nat, vehicle reg-nr

        ControlActivity = 0x800,
        WorkshopCardCalibrationRecord = 0xA01,
        CompanyActivity = 0xD01,

        ControlDeviceNotRequiredBegin = 0x2201,
        ControlDeviceNotRequiredEnd = 0x2202,
        FerryTrainPassage = 0x2203,

        VuOverviewHeader = 0x4101,
        VuMinDownloadablePeriod = 0x4401,
        VuMaxDownloadablePeriod = 0x4402,
        VuDownloadActivity = 0x4601,
        VuCompanyLockIn = 0x4701,
        VuCompanyLockOut = 0x4702,
        VuControlActivity = 0x4801,
        VuOdometerValueAtMidnight = 0x5101,
        VuEventDataBegin = 0x6100,
        VuFaultDataBegin = 0x6200,
        VuOverSpeedingControlData = 0x6301,
        VuOverSpeedingEventDataBegin = 0x6400,
        VuTimeAdjustmentDataOldTime = 0x6500,
        VuTimeAdjustmentDataNewTime = 0x6501,
        VuDetailedSpeedBlockRecord = 0x7101,
        VuCalibrationRecord = 0x7401,

        DiskFaultMessage = 0x8100,

        /// <summary>
        /// The midnight register and unregister codes are four consecutive values from 0x12C0.
        /// </summary>
        RegisterMidnight = 0x12C0,
        UnregisterMidnight = 0x12C1,
        RegisterMidnightFollow = 0x12C2,
        UnregisterMidnightFollow = 0x12C3,

        TachoTimeOverlapBegin = 0x23C0,
        TachoTimeOverlapEnd = 0x23C1,

        
    }
}
