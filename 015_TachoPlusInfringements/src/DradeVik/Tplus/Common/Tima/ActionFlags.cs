using System;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Common.Tima
{
    /// <summary> Flag tests over the Tima flag enums (ActivityDetailFlags, ActionMap …).</summary>
    public static class ActionFlags
    {
        /// <summary> True when value has at least one of the bits of flags.</summary>
        public static bool AnyFlagSet<T>(this T value, T flags) where T : struct, IConvertible
        {
            return (Convert.ToInt64(value) & Convert.ToInt64(flags)) != 0;
        }

        /// <summary> True when value has all the bits of flags.</summary>
        public static bool AllFlagSet<T>(this T value, T flags) where T : struct, IConvertible
        {
            long f = Convert.ToInt64(flags);
            return (Convert.ToInt64(value) & f) == f;
        }

        /// <summary>
        /// True when an activity row (t_driver_day_activity_details.flag_activity) is one of the activities a rule
        /// counts: the activity bits of ActionMap (Drive 1 … TimaWork 64 and bit 23) are those of ActivityDetailFlags.
        /// </summary>
        public static bool HasActivity(ActivityDetailFlags activity, ActionMap action)
        {
            return ((uint)activity & (uint)action & (uint)ActionMap.AllTimeActivities) != 0;
        }

        /// <summary>
        /// ORDER BY term over t_timaroules (alias tr) for the rules of a day: rules that check the intermediate store run
        /// after those that fill it (ActionMap.CheckIntermediateStore, ApplyToIntermediateStore).
        /// </summary>
        public static readonly string DBActionMapSort = "(tr.flag_action & " + (uint)ActionMap.CheckIntermediateStore + ")";
    }
}
