/*
 * Ushort subtype codes for events, mostly grouped by high byte: 0x00 for card slot actions, 0x02
 * and 0x03 for card event and fault ranges, 0x04 for activities, 0x05 to 0x08 for vehicle, place,
 * card use and control records, and 0x41 to 0x74 for the Vu items. Many Begin and End pairs differ
 * only by one in the low byte. A ushort not listed here still casts to this type without error.
 */
using System;

namespace DradeVik.Tplus
{
    [Serializable()]
    public enum EventSubtypes 
        : ushort
    {
        NoOperation = 0x0000,
        CardInsertionSlot1 = 0x0001,
        CardInsertionSlot2 = 0x0002,
        CardWithdrawalSlot1 = 0x0003,
        CardWithdrawalSlot2 = 0x0004,
        /// <summary>
        /// Card event and fault ranges each pair a Begin and End code, the End being its Begin plus
        /// one.
        /// </summary>
        CardEventDataBegin = 0x0200,
        CardEventDataEnd = 0x0201,
        CardFaultDataBegin = 0x0300,
        CardFaultDataEnd = 0x0301,

        /// <summary>
        /// Activity codes compose from 0x0400: add 0x00, 0x08, 0x10 or 0x18 for Pause, Standby,
        /// Work or Drive, then 0x20 for NoCard, 0x40 for Team and 0x80 for CoDriver. For example
        /// CoDriverNoCardWork is 0x0400 + 0x80 + 0x20 + 0x10 = 0x04B0. The block thus holds 32
        /// values from 0x0400 to 0x04F8.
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

        NoCardTeamPause = 0x0460,
        NoCardTeamStandby = 0x0468,
        NoCardTeamWork = 0x0470,
        NoCardTeamDrive = 0x0478,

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

        CoDriverNoCardTeamPause = 0x04E0,
        CoDriverNoCardTeamStandby = 0x04E8,
        CoDriverNoCardTeamWork = 0x04F0,
        CoDriverNoCardTeamDrive = 0x04F8,

        VehicleFirstUse = 0x0500,
        VehicleLastUse = 0x0501,

        /// <summary>
        /// Three place entry Begin and End pairs fill 0x0600 to 0x0605, each End being its Begin
        /// plus one.
        /// </summary>
        PlaceEntryBegin = 0x0600,
        PlaceEntryEnd = 0x0601,
        ManualPlaceEntryBegin = 0x0602,
        ManualPlaceEntryEnd = 0x0603,
        ByVuPlaceEntryBegin = 0x0604,
        ByVuPlaceEntryEnd = 0x0605,

        CardCurrentUse = 0x0700,

        ControlActivity = 0x0800,

        WorkshopCardCalibrationRecord = 0x0A01,

        CompanyActivity = 0x0D01,

        /// <summary>
        /// FerryTrainPassage shares the 0x22 high byte with the two ControlDeviceNotRequired codes
        /// but stands outside their pair.
        /// </summary>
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
        /// Register and Unregister alternate in 0x12C0 to 0x12C3, with the Follow variants taking
        /// the upper two.
        /// </summary>
        RegisterMidnight = 0x12C0,
        UnregisterMidnight = 0x12C1,
        RegisterMidnightFollow = 0x12C2,
        UnregisterMidnightFollow = 0x12C3,

        TachoTimeOverlapBegin = 0x23C0,
        TachoTimeOverlapEnd = 0x23C1
    }
}
