/*
 * Defines 16-bit event subtype codes whose high byte groups related kinds: card slot changes near
 * zero, activities at 0x04xx, vehicle use at 0x05xx, places at 0x06xx, then distances, midnight
 * markers, ferry passages, speed profiles, vehicle unit records and manual entries up to 0x7FF0.
 * In several groups a begin code is followed by its end code at the next value.
 */
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Transactions;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.Enums;

namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// Backed by ushort, so each code takes two bytes and must fit 0 to 0xFFFF.
    /// </summary>
    public enum EventSubtypes : ushort
    {
        NoOperation = 0x0000,
        CardInsertionSlot1 = 0x0001,
        CardInsertionSlot2 = 0x0002,
        CardWithdrawalSlot1 = 0x0003,
        CardWithdrawalSlot2 = 0x0004,
        CardEventDataBegin = 0x0200,
        CardEventDataEnd = 0x0201,
        CardFaultDataBegin = 0x0300,
        CardFaultDataEnd = 0x0301,
        /// <summary>
        /// Within each block of 0x20, Pause, Standby, Work and Drive sit at offsets 0x00, 0x08,
        /// 0x10 and 0x18; the Driver, NoCard, Team and Manual blocks start at 0x0400, 0x0420,
        /// 0x0440 and 0x0460.
        /// </summary>
        DriverPause = 0x0400,
        DriverStandby = 0x0408,
        DriverWork = 0x0410,
        DriverDrive = 0x0418,
        NoCardPause = 0x0420,
        NoCardStandby = 0x0428,
        NoCardWork = 0x0430,
        NoCardDrive = 0x0438,
        TeamPause = 0x0440,
        TeamStandby = 0x0448,
        TeamWork = 0x0450,
        TeamDrive = 0x0458,
        ManualPause = 0x0460,
        ManualStandby = 0x0468,
        ManualWork = 0x0470,
        ManualDrive = 0x0478,
        /// <summary>
        /// Each CoDriver code is the matching code above plus 0x80, e.g. CoDriverDrive 0x0498 =
        /// DriverDrive 0x0418 + 0x80.
        /// </summary>
        CoDriverPause = 0x0480,
        CoDriverStandby = 0x0488,
        CoDriverWork = 0x0490,
        CoDriverDrive = 0x0498,
        CoDriverNoCardPause = 0x04A0,
        CoDriverNoCardStandby = 0x04A8,
        CoDriverNoCardWork = 0x04B0,
        CoDriverNoCardDrive = 0x04B8,
        CoDriverTeamPause = 0x04C0,
        CoDriverTeamStandby = 0x04C8,
        CoDriverTeamWork = 0x04D0,
        CoDriverTeamDrive = 0x04D8,
        CoDriverManualPause = 0x04E0,
        CoDriverManualStandby = 0x04E8,
        CoDriverManualWork = 0x04F0,
        CoDriverManualDrive = 0x04F8,
        /// <summary>
        /// Every activity member lies from 0x0400 through this value.
        /// </summary>
        MaxActivity = 0x04FF,
        /// <summary>
        /// ANDing an activity code with 0x7F1F clears bits 5 to 7, which drops the NoCard, Team,
        /// Manual and CoDriver offsets: 0x04B8 &amp; 0x7F1F = 0x0418, the DriverDrive value.
        /// </summary>
        ActivityFilter = 0x7F1F,

        VehicleFirstUse = 0x0500,
        VehicleLastUse = 0x0501,
        VuDuplicateLastUse = 0x0511,
        VehicleUnitUsed = 0x0512,

        /// <summary>
        /// Plain, Manual and ByVu place entries each use a begin value and the next value as end.
        /// </summary>
        PlaceEntryBegin = 0x0600,
        PlaceEntryEnd = 0x0601,
        ManualPlaceEntryBegin = 0x0602,
        ManualPlaceEntryEnd = 0x0603,
        ByVuPlaceEntryBegin = 0x0604,
        ByVuPlaceEntryEnd = 0x0605,
        GNSSAccumulatedDriving = 0x0610,
        BorderCrossing = 0x0612,
        LoadUnloadOperation = 0x0614,
        LoadTypeEntry = 0x0616,

        CardCurrentUse = 0x0700,

        ControlActivity = 0x0800,

        DayDistance = 0x0900,
        DayDistanceUpTo = 0x0901,

        WorkshopCardCalibrationRecord = 0x0A01,

        CompanyActivity = 0x0D01,

        /// <summary>
        /// Each Register code is followed by its Unregister code at the next value.
        /// </summary>
        RegisterMidnight = 0x12C0,
        UnregisterMidnight = 0x12C1,
        RegisterMidnightFollow = 0x12C2,
        UnregisterMidnightFollow = 0x12C3,
        ControlDeviceNotRequiredBegin = 0x2201,
        ControlDeviceNotRequiredEnd = 0x2202,
        FerryTrainPassageBegin = 0x2203,
        FerryTrainPassageEnd = 0x2204,

        FerryTrainPassageManual = 0x2205,
        FerryTrainPassageManualDelete = 0x2206,

        TachoTimeOverlapBegin = 0x23C0,
        TachoTimeOverlapEnd = 0x23C1,

        SvaSpeedProfile = 0x3100,
        SvaHiResSpeedAccGt3mps2 = 0x3201,
        SvaHiResSpeed0Speed = 0x3202,
        SvaRevolutionProfile = 0x3203,
        SvaHiResSpeedAccGt3mps2Pre = 0x3205,
        SvaHiResSpeed0SpeedPre = 0x3206,
        /// <summary>
        /// Each pin's High code is one above its Low code; pin 2 is pin 1 plus 0x10.
        /// </summary>
        SvaInputPin1Low = 0x3400,
        SvaInputPin1High = 0x3401,
        SvaInputPin2Low = 0x3410,
        SvaInputPin2High = 0x3411,
        SvaUnknown0x16 = 0x3600,

        VuOverviewHeader = 0x4101,
        VuMinDownloadablePeriod = 0x4401,
        VuMaxDownloadablePeriod = 0x4402,
        VuDownloadActivity = 0x4601,
        VuCompanyLockIn = 0x4701,
        VuCompanyLockOut = 0x4702,
        VuControlActivity = 0x4801,
        VuOdometerValueAtMidnight = 0x5101,
        VuOdometerValueUpTo = 0x5102,
        VuEventDataBegin = 0x6100,
        VuFaultDataBegin = 0x6200,
        VuOverSpeedingControlData = 0x6301,
        VuOverSpeedingEventDataBegin = 0x6400,
        VuTimeAdjustmentDataOldTime = 0x6500,
        VuTimeAdjustmentDataNewTime = 0x6501,
        VuDetailedSpeedBlockRecord = 0x7101,
        VuCalibrationRecord = 0x7401,
        VuCalibrationRecordExtended = 0x7411,
        VuCalibrationNewAdjustedTime = 0x7412,

        DiskFaultMessage = 0x7800,
        ManualInfraction = 0x7810,
        FuellData = 0x7900,
        AttestationBegin = 0x7950,
        AttestationEnd = 0x7951,
        IgnoredManualPause = 0x7A00,
        IgnoredManualStandby = 0x7A10,
        IgnoredManualWork = 0x7A11,
        TimaPause = 0x7E00,
        TimaWorkStart = 0x7E10,
        TimaWorkContinued = 0x7E11,
        TimaStamp = 0x7F01,
        TimaDeletedStamp = 0x7F02,
        EhDepartureControl = 0x7FF0,
        
    }
}
