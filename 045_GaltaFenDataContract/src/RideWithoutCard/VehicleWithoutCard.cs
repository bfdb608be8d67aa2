/*
 * Pairs a vehicle id and label with a single PeriodeWithoutCard, so each instance covers one
 * period of that vehicle.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.RideWithoutCard
{
    [Serializable]
    [DataContract]
    public class VehicleWithoutCard
    {
        [DataMember]
        public long VehicleId { get; set; }
        [DataMember]
        public String Label { get; set; }
        [DataMember]
        public PeriodeWithoutCard Period { get; set; }
    }
}
