/*
 * Formats a GNSS place record as text: a fixed unknown marker, or latitude and longitude to six
 * decimals plus an optional description.
 */
using GaltaFen.DataContract.TachoGroups;

namespace TPlus.Wrapper.EventRules
{
    public class EventGnssPlacesRules
    {
        public static string GetString(EventGnssPlaces item)
        {
            if (item.IsUnknownPosition)
            {
                return "???, ???";
            }

            return $"{item.Latitude: 0.000000}, {item.Longitude: 0.000000}, {item.PlaceDescription ?? ""}";
        }
    }
}
