/*
 * Returns the totals of drivers, inactive drivers, groups, vehicles and inactive vehicles as long
 * counts.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Calendar;

namespace GaltaFen.DataContract.TachoGroups
{
    [DataContract]
    public class TachoDataStats
    {
        /// <summary>
        /// JsonProperty fixes the Json.NET name, so renaming a property keeps the JSON field but
        /// changes the data contract name, which still follows the property.
        /// </summary>
        [DataMember]
        [JsonProperty("DriverInactiveCount")]
        public long DriverInactiveCount { get; set; }

        [DataMember]
        [JsonProperty("DriverCount")]
        public long DriverCount { get; set; }

        [DataMember]
        [JsonProperty("GroupCount")]
        public long GroupCount { get; set; }

        [DataMember]
        [JsonProperty("VehicleCount")]
        public long VehicleCount { get; set; }

        [DataMember]
        [JsonProperty("VehicleInactiveCount")]
        public long VehicleInactiveCount { get; set; }
        
    }
}
