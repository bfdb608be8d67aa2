/*
 * Models one driver's day shift, with its data taken from DriverDayShiftBase, plus a bit set of
 * status markers. Each bool property reads or writes one bit of FlagInfo, so the flags and the
 * properties can be used interchangeably.
 */
using System;

namespace DradeVik.Tplus.Entities
{
    [Serializable]
    public class DriverDayShiftItem : DriverDayShiftBase
    {
        #region constructors

        public DriverDayShiftItem()
        {
        }

        public DriverDayShiftItem(long idDriver, int timezone, DateTime start, DateTime end)
            : base(idDriver, timezone, start, end)
        {
        }
        #endregion

        /// <summary>
        /// Holds every marker at once. The bool properties below are views onto it, and setting one
        /// of them keeps all other bits as they are.
        /// </summary>
        public InfoFlags FlagInfo { get; set;  }

        /// <summary>
        /// Each member is a separate bit, so any combination can be stored. The values sit in
        /// separate hex digits: content markers, then skip/error, then rest.
        /// </summary>
        [Flags]
        public enum InfoFlags
        {
            None = 0,

            /// <summary>
            /// this DriverDayShift has drive periods, which are assigned to the Driver during his supervised drive time
            /// </summary>
            HasDriverDrive = 0x0001,
            HasFerryTrain = 0x0010,
            HasOutOfScope = 0x0020,

            Skip = 0x0100,
            Error = 0x0200,

            IsRest = 0x1000
        }

        public bool IsRest
        {
            // Any nonzero overlap with the bit counts as set; e.g. FlagInfo = IsRest | Skip makes
            // this true.
            get { return (FlagInfo & InfoFlags.IsRest) > 0; }
            // True ORs the bit in and false clears it with the complement mask; the other
            // properties follow the same pattern.
            set { FlagInfo = value ? FlagInfo | InfoFlags.IsRest : FlagInfo & ~InfoFlags.IsRest; }
        }

        public bool IsSkip
        {
            get { return (FlagInfo & InfoFlags.Skip) > 0; }
            set { FlagInfo = value ? FlagInfo | InfoFlags.Skip : FlagInfo & ~InfoFlags.Skip; }
        }

        public bool IsError
        {
            get { return (FlagInfo & InfoFlags.Error) > 0; }
            set { FlagInfo = value ? FlagInfo | InfoFlags.Error : FlagInfo & ~InfoFlags.Error; }
        }

        public bool HasDriverDrive
        {
            get { return (FlagInfo & InfoFlags.HasDriverDrive) > 0; }
            set { FlagInfo = value ? FlagInfo | InfoFlags.HasDriverDrive : FlagInfo & ~InfoFlags.HasDriverDrive; }
        }

        public bool HasFerryTrain
        {
            get { return (FlagInfo & InfoFlags.HasFerryTrain) > 0; }
            set { FlagInfo = value ? FlagInfo | InfoFlags.HasFerryTrain : FlagInfo & ~InfoFlags.HasFerryTrain; }
        }

        public bool HasOutOfScope
        {
            get { return (FlagInfo & InfoFlags.HasOutOfScope) > 0; }
            set { FlagInfo = value ? FlagInfo | InfoFlags.HasOutOfScope : FlagInfo & ~InfoFlags.HasOutOfScope; }
        }

        public override string ToString()
        {
            // "##### " prints the id without leading zeros followed by a literal space, so 42
            // gives "42 " and 0 gives only the space. FlagInfo prints as a comma-separated list of
            // set names, e.g. "HasFerryTrain, Skip".
            return string.Format("Drv:{0} {1} {2}", IdDriver.ToString("##### "), PeriodSumString(), FlagInfo);
        }
    }
}
