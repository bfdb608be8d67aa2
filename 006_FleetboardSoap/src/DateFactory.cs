/*
 * Converts between DateTime and the text forms used by the SOAP services. It builds begin/end
 * period objects for two generated service namespaces using "yyyy-MM-dd HH:mm:ss", and turns an
 * hour count from server properties into a TimeSpan. Timestamps returned by the services are
 * parsed into UTC.
 */
using System;
using FleetboardSoap.BasicService;

namespace FleetboardSoap
{
    public static class DateFactory
    {
        private const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Returns null unless both bounds are given, so a half-open range is never built.
        /// CreatePosDate follows the same rule.
        /// </summary>
        public static TransportManagementService.TPDate CreateTmDate(DateTime? begin, DateTime? end)
        {
            if (!begin.HasValue || !end.HasValue)
            {
                return null;
            }

            return new TransportManagementService.TPDate
            {
                Begin = Format(begin.Value),
                End = Format(end.Value)
            };
        }

        public static PosService.TPDate CreatePosDate(DateTime? begin, DateTime? end)
        {
            if (!begin.HasValue || !end.HasValue)
            {
                return null;
            }

            return new PosService.TPDate
            {
                Begin = Format(begin.Value),
                End = Format(end.Value)
            };
        }

        /// <summary>
        /// Parse period query limit from the server properties
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static TimeSpan ParsePeriodQueryLimit(
            System.Collections.Generic.IEnumerable<PropertyType> properties,
            string propertyName)
        {
            try
            {
                // Both failures are wrapped: First throws when no property has that name, and
                // int.Parse throws on a non-integer value. Example: "24" becomes 24 hours.
                var value = int.Parse(System.Linq.Enumerable.First(properties, p => p.Name == propertyName).Value);
                return TimeSpan.FromHours(value);
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to parse period query limit " + propertyName, ex);
            }
        }

        /// <summary>
        /// Parses the input string with the invariant culture, assuming UTC if no zone is given, and returns it as UTC
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static DateTime Parse(string dateTime)
        {
            // A string without a zone is read as UTC, and one with an offset is converted to UTC.
            // Either way the result has Kind Utc.
            return DateTime.Parse(dateTime, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal).ToUniversalTime();
        }

        private static string Format(DateTime dateTime)
        {
            // No zone is written and Kind is ignored, so local and UTC values go out as their own
            // clock time. The ":" in the pattern is the invariant culture's time separator.
            return dateTime.ToString(DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
