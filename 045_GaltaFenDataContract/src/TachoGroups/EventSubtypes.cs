using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// Values are carried as ushort and serialized by member name, so renaming a member breaks
    /// existing clients while renumbering changes stored data.
    /// </summary>
    [DataContract, System.Serializable]
    /// <summary>
    /// see https://www.etachograph.eu/Topic/Ecs#EventTypes
    /// </summary>
    [SuppressMessage("CodeQuality", "IDE0079:Remove unnecessary suppression", Justification = "<Pending>")]
    [SuppressMessage("Design", "CA1028:Enum Storage should be Int32", Justification = "<Pending>")]
    public enum EventSubtypes : ushort
    {
        [EnumMember] NoOperation = 0x00,

        /// <summary>
        /// Slot 1 and slot 2 codes differ only in the low bit, with insertion and withdrawal as
        /// separate pairs.
        /// </summary>
        [EnumMember] CardInsertionSlot1 = 0x01,
        [EnumMember] CardInsertionSlot2 = 0x02,
        [EnumMember] CardWithdrawalSlot1 = 0x03,
        [EnumMember] CardWithdrawalSlot2 = 0x04,

        /// <summary>
        /// SUB11: Vehicle Identification Number of the insertion of the first card.
        /// SUB12: Vehicle Registration Number of the insertion of the first card
        /// </summary>
        [EnumMember] CardEventDataBegin = 0x200,
        /// <summary>
        /// Unlike its neighbours this member has no EnumMember attribute.
        /// </summary>
        CardEventDataEnd = 0x201,
        [EnumMember] CardFaultDataBegin = 0x300,
        [EnumMember] CardFaultDataEnd = 0x301,

        /// <summary>
        /// Activity codes step by 8: bits 3-4 give pause, standby, work or drive, bits 5-6 give own
        /// card, no card, team or manual. For example 0x0458 is 0x0400 + 0x40 (team) + 0x18
        /// (drive).
        /// </summary>
        [EnumMember] DriverPause = 0x0400,
        [EnumMember] DriverStandby = 0x0408,
        [EnumMember] DriverWork = 0x0410,
        [EnumMember] DriverDrive = 0x0418,
        [EnumMember] NoCardPause = 0x0420,
        [EnumMember] NoCardStandby = 0x0428,
        [EnumMember] NoCardWork = 0x0430,
        [EnumMember] NoCardDrive = 0x0438,
        [EnumMember] TeamPause = 0x0440,
        [EnumMember] TeamStandby = 0x0448,
        [EnumMember] TeamWork = 0x0450,
        [EnumMember] TeamDrive = 0x0458,
        [EnumMember] ManualPause = 0x0460,
        [EnumMember] ManualStandby = 0x0468,
        [EnumMember] ManualWork = 0x0470,
        [EnumMember] ManualDrive = 0x0478,

        /// <summary>
        /// Adding 0x80 turns each driver activity into the co-driver one, so 0x0418 DriverDrive
        /// becomes 0x0498 CoDriverDrive.
        /// </summary>
        [EnumMember] CoDriverPause = 0x0480,
        [EnumMember] CoDriverStandby = 0x0488,
        [EnumMember] CoDriverWork = 0x0490,
        [EnumMember] CoDriverDrive = 0x0498,
        [EnumMember] CoDriverNoCardPause = 0x04A0,
        [EnumMember] CoDriverNoCardStandby = 0x04A8,
        [EnumMember] CoDriverNoCardWork = 0x04B0,
        [EnumMember] CoDriverNoCardDrive = 0x04B8,
        [EnumMember] CoDriverTeamPause = 0x04C0,
        [EnumMember] CoDriverTeamStandby = 0x04C8,
        [EnumMember] CoDriverTeamWork = 0x04D0,
        [EnumMember] CoDriverTeamDrive = 0x04D8,
        [EnumMember] CoDriverManualPause = 0x04E0,
        [EnumMember] CoDriverManualStandby = 0x04E8,
        [EnumMember] CoDriverManualWork = 0x04F0,
        [EnumMember] CoDriverManualDrive = 0x04F8,

        /// <summary>Max activity subtype</summary>
        [EnumMember] MaxActivity = 0x04FF,
        /// <summary>Mask of a bit indicating an activity</summary>
        [EnumMember] ActivityFilter = 0x7F1F,

        /// <summary>
        /// Values above MaxActivity (0x04FF) start here, so range checks against MaxActivity leave
        /// out vehicle use and every later code.
        /// </summary>
        [EnumMember] VehicleFirstUse = 0x0500,
        [EnumMember] VehicleLastUse = 0x0501,
        [EnumMember] VuDuplicateLastUse = 0x0511,
        [EnumMember] VehicleUnitUsed = 0x0512,

        [EnumMember] PlaceEntryBegin = 0x0600,
        [EnumMember] PlaceEntryEnd = 0x0601,
        [EnumMember] ManualPlaceEntryBegin = 0x0602,
        [EnumMember] ManualPlaceEntryEnd = 0x0603,
        [EnumMember] ByVuPlaceEntryBegin = 0x0604,
        [EnumMember] ByVuPlaceEntryEnd = 0x0605,

        // Activities added based on test findings
        [EnumMember] GNSSAccumulatedDriving = 0x0610,
        [EnumMember] BorderCrossing = 0x0612,
        /// <summary>
        /// Written without leading zeros but in the same 0x06xx place-entry block as its
        /// neighbours.
        /// </summary>
        [EnumMember] LoadUnloadOperation = 0x614,
        [EnumMember] LoadTypeEntry = 0x616,



        [EnumMember] CardCurrentUse = 0x0700,
        /// <summary>
        /// Same value as 0x0800; the short form does not change the number.
        /// </summary>
        [EnumMember] ControlActivity = 0x800,

        /// <summary>delimits a period of a certain number of days.</summary>
        ///<remarks>have multi-daily value like 0x00 - 45</remarks>
        [EnumMember] DayDistance = 0x0900,
        /// <summary>
        /// The Begin/End or base/UpTo pairs in this enum differ only by 1 in the low byte.
        /// </summary>
        [EnumMember] DayDistanceUpTo = 0x0901,

        /// <summary>E.g. periodical calibration period starting or ending</summary>
        [EnumMember] WorkshopCardCalibrationRecord = 0x0A01,

        [EnumMember] CompanyActivity = 0x0D01,

        // RuleSetEvents : 0x12XX
        [EnumMember] RegisterMidnight = 0x12C0,
        [EnumMember] UnregisterMidnight = 0x12C1,
        [EnumMember] RegisterMidnightFollow = 0x12C2,
        [EnumMember] UnregisterMidnightFollow = 0x12C3,

        [EnumMember] ControlDeviceNotRequiredBegin = 0x2201,
        [EnumMember] ControlDeviceNotRequiredEnd = 0x2202,

        [EnumMember] FerryTrainPassageBegin = 0x2203,
        [EnumMember] FerryTrainPassageEnd = 0x2204,
        [EnumMember] FerryTrainPassageManual = 0x2205,
        [EnumMember] FerryTrainPassageManualDelete = 0x2206,

        /// <summary>
        /// Written in lowercase hex; 0x23c0 is the same as 0x23C0.
        /// </summary>
        [EnumMember] TachoTimeOverlapBegin = 0x23c0,
        [EnumMember] TachoTimeOverlapEnd = 0x23c1,

        /// <summary>
        /// The decimal comments on the Sva codes give the same value in base 10.
        /// </summary>
        [EnumMember] SvaSpeedProfile = 0x3100, //12544
        [EnumMember] SvaHiResSpeedAccGt3mps2 = 0x3201,
        [EnumMember] SvaHiResSpeed0Speed = 0x3202,
        [EnumMember] SvaRevolutionProfile = 0x3203,

        [EnumMember] SvaHiResSpeedAccGt3mps2Pre = 0x3205,
        [EnumMember] SvaHiResSpeed0SpeedPre = 0x3206,

        /// <summary>
        /// Bit 4 picks the input pin and bit 0 picks low or high, so 0x3411 is pin 2 high.
        /// </summary>
        [EnumMember] SvaInputPin1Low = 0x3400,   //13312
        [EnumMember] SvaInputPin1High = 0x3401,  //13313
        [EnumMember] SvaInputPin2Low = 0x3410,   //13328
        [EnumMember] SvaInputPin2High = 0x3411,  //13329

        //needed for reading dump at tdd plausibility test
        [EnumMember] SvaUnknown0x16 = 0x3600,      //13824

        [EnumMember] VuOverviewHeader = 0x4101,

        /// <summary>
        /// The VU period and download codes use 0x01 and 0x02 in the low byte, with the high byte
        /// naming the record group.
        /// </summary>
        [EnumMember] VuMinDownloadablePeriod = 0x4401, //NodeSub11 has min download date, NodeSub12 certificate number
        [EnumMember] VuMaxDownloadablePeriod = 0x4402, //NodeSub11 has max download date, NodeSub12 certificate number

        [EnumMember] VuDownloadActivity = 0x4601, // NodeSub11 new download activity, NodeSub12 certificate number
        // NOT DEFINED AS FIRST RECORD IN MESSAGE 46C1!!!
        // RECORD RECEIVED AS: 2305-0900-1409-001C-00009F-02-42

        [EnumMember] VuCompanyLockIn = 0x4701,
        [EnumMember] VuCompanyLockOut = 0x4702,
        [EnumMember] VuControlActivity = 0x4801,

        [EnumMember] VuOdometerValueAtMidnight = 0x5101,
        [EnumMember] VuOdometerValueUpTo = 0x5102,

        // VuEventDataBegin : 0x61xx
        // VuFaultDataBegin : 0x62xx
        [EnumMember] VuEventDataBegin = 0x6100,
        [EnumMember] VuFaultDataBegin = 0x6200,

        // VU_OverSpeedingEvents ?
        [EnumMember] VuOverSpeedingControlData = 0x6301, // Over Speed Control Data
        [EnumMember] VuOverSpeedingEventDataBegin = 0x6400,  // Over Speed Event Data
        /// <summary>
        /// Old and new time values of one adjustment differ only in the low bit.
        /// </summary>
        [EnumMember] VuTimeAdjustmentDataOldTime = 0x6500, // Time Adjustment Data OLD Time Value
        [EnumMember] VuTimeAdjustmentDataNewTime = 0x6501, // Time Adjustment Data NEW Time Value

        [EnumMember] VuDetailedSpeedBlockRecord = 0x7101,

        [EnumMember] VuCalibrationRecord = 0x7401,
        [EnumMember] VuCalibrationRecordExtended = 0x7411,
        [EnumMember] VuCalibrationNewAdjustedTime = 0x7412,
        [EnumMember] DiskFaultMessage = 0x7800,
        [EnumMember] ManualInfraction = 0x7810,

        [EnumMember] FuellData = 0x7900,

        // AttestationPeriod
        [EnumMember] AttestationBegin = 0x7950,
        [EnumMember] AttestationEnd = 0x7951,

        // Added in TGD3-153 for further events, not sure not fully decoded
        [EnumMember] IgnoredManualPause = 0x7A00,
        [EnumMember] IgnoredManualStandby = 0x7A10,
        [EnumMember] IgnoredManualWork = 0x7A11,

        /// <summary>
        /// Tima codes sit just below 0x7F, the highest high byte in use, next to EhDepartureControl
        /// at 0x7FF0.
        /// </summary>
        [EnumMember] TimaPause = 0x7e00,
        [EnumMember] TimaWorkStart = 0x7e10,
        [EnumMember] TimaWorkContinued = 0x7e11,

        [EnumMember] TimaStamp = 0x7f01,
        [EnumMember] TimaDeletedStamp = 0x7f02,

        [EnumMember] EhDepartureControl = 0x7ff0,
    };
}
