using System;

namespace DradeVik.Tplus.Common.Tima
{
    /// <summary> Flag tests over the Tima flag enums (ActivityDetailFlags, ActionMap …).</summary>
    public static class ActionFlags
    {
        /// <summary> True when value has at least one of the bits of flags.</summary>
        public static bool AnyFlagSet<T>(T value, T flags) where T : struct, IConvertible
        {
            return (Convert.ToInt64(value) & Convert.ToInt64(flags)) != 0;
        }
    }
}
