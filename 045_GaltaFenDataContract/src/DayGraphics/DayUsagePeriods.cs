/*
 * Day-graphic span for one usage period, joining a driver id and a vehicle id with a card number,
 * names and odometer readings.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DayGraphics
{
    [Serializable]
    [DataContract]
    public class DayUsagePeriods : DayActivity
    {
        [DataMember]
        public int Km { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string IdentityText { get; set; }

        [DataMember]
        public int StartKm { get; set; }

        [DataMember]
        public int EndKm { get; set; }

        /// <summary>
        /// Km and Difference are stored values, not computed from StartKm and EndKm, so whoever
        /// fills them must keep them consistent.
        /// </summary>
        [DataMember]
        public int Difference { get; set; }

        [DataMember]
        public string CardNo { get; set; }

        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public long VehicleId { get; set; }
    }
}
