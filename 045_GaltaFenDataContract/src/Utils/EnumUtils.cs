/*
 * Adds GetDescription to any enum value. It looks up the field named by ToString() and returns the
 * text of its first DescriptionAttribute, or the plain name when there is none.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace GaltaFen.DataContract.Utils
{
    public static class EnumUtils
    {
        public static string GetDescription(this Enum value)
        {
            // For a combined flags value or an undefined number, ToString() gives text such as "A,
            // B" or "7". No field has that name, so that text is returned.
            var fi = value.GetType().GetRuntimeField(value.ToString());

            if (fi == null)

                return value.ToString();

            var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length > 0)

                return attributes[0].Description;

            else

                return value.ToString();
        }
    }
}
