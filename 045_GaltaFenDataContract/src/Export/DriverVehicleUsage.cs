/*
 * Serializable record of one dated vehicle-usage event by a driver, typed by an EventSubtypes
 * value, with a single optional odometer reading, vehicle identifiers and a ReferenceId. Unlike
 * DriverVehicleDay it describes one event, not a whole day's start and end readings.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.TachoGroups;

#nullable enable
namespace GaltaFen.DataContract.Export
{
    [Serializable]
    [DataContract]
    public class DriverVehicleUsage
    {
        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public long ActuatorId { get; set; }
        [DataMember]
        public long EventSourceId { get; set; }
        [DataMember]
        public long VehicleId { get; set; }
        [DataMember]
        public DateTime DateOfEvent { get; set; }
        [DataMember]
        public EventSubtypes EventSubType { get; set; }
        /// <summary>
        /// Null means no odometer value came with the event.
        /// </summary>
        [DataMember]
        public int? Odometer { get; set; }
        [DataMember]
        public string? FleetNr { get; set; }
        [DataMember]
        public string? LicencePlate { get; set; }
        [DataMember]
        public string? Label { get; set; }
        [DataMember]
        public string? ChassiNr { get; set; }
        [DataMember]
        public long ReferenceId { get; set; }
        
    }
}
