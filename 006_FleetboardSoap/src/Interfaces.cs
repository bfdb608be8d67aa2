/*
 * Declares a contract for objects that take server property values, plus a table of integer codes
 * naming transport and vehicle data fields.
 */
using System.Collections.Generic;
using FleetboardSoap.BasicService;

namespace FleetboardSoap
{
    public interface IPropertyConsumer
    {
        void ApplyServerProperties(IEnumerable<PropertyType> properties);
    }

    /// <summary>
    /// These are compile-time constants, so other assemblies copy the numbers into their own code
    /// and must be rebuilt if any value changes.
    /// </summary>
    public static class SemanticId
    {
        // Transport management
        public const int TRANSPORT_OBJECT = 233;
        public const int ACTIVITY = 234;
        public const int EVENT = 235;
        public const int MESSAGE = 236;

        // Vehicle management
        public const int KM_READING = 150;
        public const int TOTAL_FUEL_USED = 153;
        public const int FUEL_LEVEL = 154;
        public const int DRIVER_NAME_ID_1 = 158;
        public const int DRIVER_NAME_ID_2 = 159;
        public const int LONGITUDE = 160;
        public const int LATITUDE = 161;
        public const int ACTIVITY_BEGIN_TIMESTAMP = 192;
        public const int ACTIVITY_END_TIMESTAMP = 193;
        public const int EVENT_TIMESTAMP = 194;
    }
}
