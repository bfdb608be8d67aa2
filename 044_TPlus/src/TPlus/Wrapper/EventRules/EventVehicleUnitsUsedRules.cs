/*
 * Formats a vehicle-unit-used record as one line with its device id, manufacturer code and
 * software version.
 */
using GaltaFen.DataContract.TachoGroups;

namespace TPlus.Wrapper.EventRules
{
    public class EventVehicleUnitsUsedRules
    {
        public static string GetString(EventVehicleUnitsUsed item)
        {
            return $"DeviceId: {item.DeviceId}, Mfc:{item.ManufacturerCode}, V:{item.VuSoftwareVersion}";
        }
    }
}
