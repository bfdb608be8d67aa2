using System;

namespace GaltaFen.DataContract
{
    /// <summary>
    /// Each day is one bit, so days combine with bitwise OR; 31 = Monday..Friday, 96 =
    /// Saturday|Sunday.
    /// </summary>
    [Serializable]
    [Flags]
    public enum WeekDay
    {
        /// <summary>
        /// None (0) is the empty set; a HasFlag(None) test is always true, so compare to None
        /// directly.
        /// </summary>
        None = 0,

        /// <summary> Represents the first day of the week according to ISO 8601, which defines
        /// Monday as the first day of the week.
        /// </summary>
        Monday = 1,

        /// <summary> Represents the second day of the week according to ISO 8601. </summary>
        Tuesday = 2,

        /// <summary> Represents the third day of the week according to ISO 8601. </summary>
        Wednesday = 4,

        /// <summary> Represents the fourth day of the week according to ISO 8601. </summary>
        Thursday = 8,

        /// <summary> Represents the fifth day of the week according to ISO 8601. </summary>
        Friday = 16,

        /// <summary> Represents the sixth day of the week according to ISO 8601. </summary>
        Saturday = 32,

        /// <summary> Represents the seventh day of the week  according to ISO 8601, which defines
        /// Sunday as the seventh day of the week.
        /// </summary>
        Sunday = 64,

        /// <summary>
        /// Monday - Friday (default work week days)
        /// </summary>
        WorkDays = 31,

        /// <summary>
        /// Saturday and Sunday (default weekend days)
        /// </summary>
        Weekend = 96,

        /// <summary>
        /// All days
        /// </summary>
        All = 255
    }
}
