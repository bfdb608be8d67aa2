using System;

namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// Bit flags in a uint; the named combinations are plain ORs of single bits.
    /// </summary>
    [Flags]
    public enum ActivityDetailFlags : uint
    {
        None = 0x0000,
        Drive = 0x0001,
        Work = 0x0002,
        Standby = 0x0004,
        DriveWorkStandby = Drive | Work | Standby,
        ShortPause = 0x0008,
        DriveWorkStandbyShortPauses = DriveWorkStandby | ShortPause,
        Other = 0x0010,
        TimaWork = 0x0040,
        ManualCorrection = 0x0080,
        ManualWorkstandby = ManualCorrection | Work | Standby,
        ManualDriveWorkStandby = ManualCorrection | DriveWorkStandby,
        ManualDriverWorkStandbyShortPauses = ManualCorrection | DriveWorkStandbyShortPauses,
        External = 0x0100,
        TimaShortPause = 0x00400000,
        RuleWork = 0x00800000,
        PauseTransition = 0x40000000, // Used with pauses before and after a transition period
        Undefined = 0x10000000,
        DoNotUse = 0x80000000,
        /// <summary>
        /// Drive|Work|Standby|TimaWork = 0x47, the activities that can border a transition pause.
        /// </summary>
        PauseTransitionActivityMask = DriveWorkStandby | TimaWork,
        /// <summary>
        /// 0x00C0007F is the low seven bits plus TimaShortPause and RuleWork.
        /// </summary>
        AllTimeActivities = 0x00C0007F,
        AllActivities = 0x00F0007F,

        // Names the tree uses that have no counterpart above: members of their own.
        // One free bit each; NormalPause, DueWork and PauseIsWork take the unnamed bits inside AllActivities.
        ActivityDetailCardOut = 0x00000200,
        AttributesOnly = 0x00000400,
        ContainsExternalBegin = 0x00000800,
        ContainsWaitingForMachanicWorkshop = 0x00001000,
        DriveFromService = 0x00002000,
        DueWork = 0x00100000,
        FAULT = 0x00004000,
        Ferry = 0x00008000,
        FlagTactLoad = 0x00010000,
        FlagTactSleepTime = 0x00020000,
        NormalPause = 0x00000020,
        NotFound = 0x00040000,
        PauseIsWork = 0x00200000,
        Toil = 0x00080000,
        TypeManualMarker = 0x01000000,
        TypeObvailleManualFlag = 0x02000000,
        Unchanged = 0x04000000,
        // Markers of the Tima booking rows (033 DriverDayActivityDetails): OverlapBefore (and so
        // OverlapBeforeStart) carries a bit of CheckActivityMask, Start does not.
        Start = 0x08000000,
        OverlapBefore = 0x20000000,
        OverlapBeforeStart = Start | OverlapBefore,
        CheckActivityMask = AllTimeActivities | OverlapBefore
    }
}
