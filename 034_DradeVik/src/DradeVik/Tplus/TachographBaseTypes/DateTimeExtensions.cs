using System;

namespace DradeVik.Tplus.TachographBaseTypes
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// True for a date taken from a TimeReal that stood for "no time" (see
        /// TimeReal.IsEmptyOrInvalidYear), e.g. a vehicle's last use that was never set.
        /// </summary>
        public static bool IsEmptyOrInvalidYear(this DateTime time)
        {
            return TimeReal.IsEmptyOrInvalidYear(time);
        }
    }
}
