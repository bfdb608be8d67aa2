/*
 * Vehicle entry from the service's JSON list. A vehicle whose date stays null gets no file
 * request.
 */
using Newtonsoft.Json;
using NodaTime;

namespace Telematics.TachoShare.Model
{
    public class VehicleRest
    {
        public string vin
        {
            get;
            set;
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public LocalDate? lastActivityDate
        {
            get;
            set;
        }
    }
}
