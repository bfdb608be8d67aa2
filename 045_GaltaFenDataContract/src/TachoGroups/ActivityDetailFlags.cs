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
        AllActivities = 0x00F0007F
    }
}
