/*
 * Driver entry as read from the service's JSON list.
 */
using Newtonsoft.Json;
using NodaTime;

namespace Telematics.TachoShare.Model
{
    public class DriverRest
    {
        public string cardNumber
        {
            get;
            set;
        }

        /// <summary>
        /// The country code goes through ByteHexConverter instead of plain number handling.
        /// </summary>
        [JsonConverter(typeof(ByteHexConverter))]
        public byte countryCode
        {
            get;
            set;
        }

        /// <summary>
        /// A null date leaves the property null, and such drivers get no file request.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public LocalDate? lastDownloadDate
        {
            get;
            set;
        }
    }
}
