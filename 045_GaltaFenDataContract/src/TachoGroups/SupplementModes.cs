namespace GaltaFen.DataContract.TachoGroups
{
    /// <summary>
    /// Enumerated type indicating different supplement modes used in work schedule calculations.
    /// </summary>
    /// <date>07-12-2016</date>
    public enum SupplementModes
    {
        /// <summary>
        /// Zero marks that no supplement is used.
        /// </summary>
        notUsed = 0,
        ValueSet = 1,
        /// <summary>
        /// Codes 2 and 3 stay reserved for stored rows even though FillFull and FillHalf now use 6
        /// and 7, so they must not be reused.
        /// </summary>
        [System.Obsolete("Non auto fill stored in DB before ver. 1.28.8.x")]
        FillFull_old_1_27 = 2,
        [System.Obsolete("Non auto fill stored in DB before ver. 1.28.8.x")]
        FillHalf_old_1_27 = 3,

        FillRemaining = 4,
        FillRemainingStandby = 5,
        FillFull = 6,
        FillHalf = 7,
        FillRemainingShortPause = 8,
        FillRemainingShortPauseStandby = 9,

        // Names the web supplement wrapper (044's SupplementTypeWrapper: removing activity times and
        // correction entries) uses that have no counterpart above: members of their own.
        Removement = 10,
        ToZero_ToWorked = 11,
        ToZero_ToPause = 12,
        StandbyToPause = 13,
        Insert = 14
    }
}
