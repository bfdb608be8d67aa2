/*
 * Enum helpers: all values of an enum type, and an attribute placed on one enum member
 * (the Gen2 certificate types carry their validity and signer this way).
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeVik.Tplus.Utils
{
    public static class EnumUtils
    {
        /// <summary>
        /// Every value in declaration order; aliases (two names, one value) come once per name.
        /// </summary>
        public static IEnumerable<T> GetValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// The first attribute of type T on the member named by value, or null when the member has
        /// none (or the value has no named member).
        /// </summary>
        public static T GetAttributeOfType<T>(this Enum value) where T : Attribute
        {
            var member = value.GetType().GetMember(value.ToString()).FirstOrDefault();
            return member == null ? null : member.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault();
        }
    }
}
