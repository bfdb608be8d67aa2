/*
 * Serializable record tying one driver, actuator, vehicle and event source to a calendar day, with
 * vehicle identifiers and optional start and end odometer values; every property is a DataMember.
 */
using System;
using System.Runtime.Serialization;

#nullable enable
namespace GaltaFen.DataContract.Export
{
    [Serializable]
    [DataContract]
    public class DriverVehicleDay
    {
        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public long ActuatorId { get; set; }
        [DataMember]
        public long VehicleId { get; set; }
        [DataMember]
        public long EventSourceId { get; set; }
        [DataMember]
        public DateTime Day { get; set; }
        /// <summary>
        /// A null KmStart or KmEnd marks a missing reading, distinct from an odometer value of
        /// zero.
        /// </summary>
        [DataMember]
        public int? KmStart { get; set; }
        [DataMember]
        public int? KmEnd { get; set; }
        [DataMember]
        public string? FleetNr { get; set; }
        [DataMember]
        public string? LicencePlate { get; set; }
        [DataMember]
        public string? Label { get; set; }
        [DataMember]
        public string? ChassiNr { get; set; }
        
    }
}
