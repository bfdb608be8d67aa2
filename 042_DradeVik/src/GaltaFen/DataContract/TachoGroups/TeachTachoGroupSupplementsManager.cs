/*
 * Declares supplement modes numbered 0 to 9 and a byte-sized choice of three calculation types: a
 * 0 to 24 hour period, shift begin or shift end.
 */
using System;
namespace GaltaFen.DataContract.TachoGroups
{
    public enum SupplementModes
    {
        notUsed = 0,
        ValueSet = 1,
        /// <summary>
        /// Obsolete without the error flag, so code using values 2 or 3 still compiles, with a
        /// warning.
        /// </summary>
        [Obsolete("Non auto fill stored in DB before ver. 1.28.8.x")]
        FillFull_old_1_27 = 2,
        [Obsolete("Non auto fill stored in DB before ver. 1.28.8.x")]
        FillHalf_old_1_27 = 3,
        FillRemaining = 4,
        FillRemainingStandby = 5,
        FillFull = 6,
        FillHalf = 7,
        FillRemainingShortPause = 8,                  
        FillRemainingShortPauseStandby = 9,
    }
    public enum SupplementRulesCalculationType : byte
    {
        Period0To24hours = 0,
        ShiftBegin = 1,
        ShiftEnd = 2
    }
}
