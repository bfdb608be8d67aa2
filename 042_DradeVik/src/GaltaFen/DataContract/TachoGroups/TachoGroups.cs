using System;

namespace GaltaFen.DataContract.TachoGroups
{
#if SERVER_OLDER_COPIES // out of the build: an older copy without NormalPause, which DriverActivity uses; 045's ActivityDetailFlags is built
    [Flags]
    public enum ActivityDetailFlags : uint
    {
       
        None                           = 0,
        Drive                          = 1 << 0,
        Work                           = 1 << 1,
        Standby                        = 1 << 2,
        DriveWorkStandby               = Drive | Work | Standby,

        ShortPause                     = 1 << 3,
        DriveWorkStandbyShortPauses    = DriveWorkStandby | ShortPause,
      
        Other                          = 1 << 4,  // Other activities
       
        TimaWork                       = 1 << 6,
        ManualCorrection               = 1 << 7,
        ManualWorkstandby              = Work | Standby | ManualCorrection,
        ManualDriveWorkStandby         = Drive | Work | Standby | ManualCorrection,
        ManualDriverWorkStandbyShortPauses      = DriveWorkStandby | ManualCorrection | ShortPause,
        External                       = 1 << 8,

        TimaShortPause                 = 1 << 22,


        RuleWork                       = 1 << 23,

        /// <summary>
        /// Bit 30 sits above Undefined at bit 28, so the bits are not in declaration order; check
        /// for collisions before adding a flag.
        /// </summary>
        PauseTransition                = 1 << 30,
        Undefined                      = 1 << 28,
        /// <summary>
        /// Written as 1u because 1 &lt;&lt; 31 on an int gives a negative value, which a uint enum
        /// does not accept.
        /// </summary>
        DoNotUse                       = 1u << 31,

        PauseTransitionActivityMask    = DriveWorkStandby | TimaWork,
        /// <summary>
        /// Bit 5 has no named member but is still counted as a time activity. TimaShortPause and
        /// RuleWork are included, while External, ManualCorrection and the marker bits at 28–31 are
        /// not.
        /// </summary>
        AllTimeActivities              = DriveWorkStandbyShortPauses | Other | (1u << 5) | TimaWork | TimaShortPause | RuleWork,
        /// <summary>
        /// Bits 20 and 21 have no named members and are added only here, as activities that are not
        /// time activities.
        /// </summary>
        AllActivities                  = AllTimeActivities | (1u << 20) | (1u << 21)
    }
#endif

    [Flags]
    public enum ActivityMap : byte
    {
        None                = 0x0,
        Drive               = 0x1,
        Work                = 0x2,
        Standby             = 0x4,
        ShortPause          = 0x8,
        IsOnlyInternalActivity = 0x10,

        /// <summary>
        /// Sets every bit, including ones above IsOnlyInternalActivity that no member names.
        /// </summary>
        All = 0xFF,
    }
}
