/*
 * Holds one driver's weekly totals for a reference date and a Start–End span. The class is a data
 * contract and also carries Json.NET attributes.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using GaltaFen.DataContract.TachoGroups;

namespace GaltaFen.DataContract.WeekValues
{
    [Serializable]
    [DataContract]
    public class DriverWeekMinuteValue
    {
        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public string DriverLabel { get; set; }

        [DataMember]
        public DateTime ReferenceDate { get; set; }

        [DataMember]
        public DateTime Start { get; set; }

        [DataMember]
        public DateTime End { get; set; }

        /// <summary>
        /// StringEnumConverter makes Json.NET write ArchivedState as its member name instead of a
        /// number. DataContractSerializer does not read this attribute.
        /// </summary>
        [DataMember]
        [JsonConverter(typeof(StringEnumConverter))]
        public ArchivedState ArchivedState { get; set; }

        /// <summary>
        /// Every total is a non-nullable int, so a missing value reads as 0 rather than null.
        /// </summary>
        [DataMember]
        public int LawTimeAverageWeekAmount { get; set; }

        [DataMember]
        public int LawTimeWeekAverage { get; set; }

        [DataMember]
        public int LawTimeWeekAverageReserve { get; set; }

        [DataMember]
        public int LawTime { get; set; }

        [DataMember]
        public int LawTimeMax { get; set; }

        [DataMember]
        public int Work { get; set; }

        [DataMember]
        public int Drive { get; set; }

        [DataMember]
        public int LocalPaidMinutes { get; set; }
    }
}
