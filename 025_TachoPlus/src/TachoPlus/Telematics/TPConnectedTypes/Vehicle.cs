/*
 * Defines the vehicle data contract: identifiers such as VIN, label, fleet number and plate, plus
 * odometer, active flag, usage and validity dates, a comment and a Base64 stamp.
 * DepartureControlModel reads PlateId from it as the licence plate.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace TachoPlus.Telematics.TPConnectedTypes
{
    [DataContract]
    public class Vehicle
    {
        public Vehicle() { }
        [DataMember(Name = "Id")]
        public Guid? Id { get; set; }
        [DataMember(Name = "VIN")]
        public string VIN { get; set; }
        [DataMember(Name = "Label")]
        public string Label { get; set; }
        [DataMember(Name = "FleetNumber")]
        public string FleetNumber { get; set; }
        [DataMember(Name = "PlateId")]
        public string PlateId { get; set; }
        /// <summary>
        /// Odometer is a float here but an int in DepartureControlModel. A float holds about seven
        /// significant digits, so 12345678.9 is stored as 12345679.
        /// </summary>
        [DataMember(Name = "Odometer")]
        public float Odometer { get; set; }
        [DataMember(Name = "IsActive")]
        public bool IsActive { get; set; }
        /// <summary>
        /// The vehicle dates are DateTimeOffset values, whereas Driver uses DateTime for its
        /// employment dates. An unset value reads as DateTimeOffset.MinValue.
        /// </summary>
        [DataMember(Name = "FirstUse")]
        public DateTimeOffset FirstUse { get; set; }
        [DataMember(Name = "LastUse")]
        public DateTimeOffset LastUse { get; set; }
        [DataMember(Name = "DateStart")]
        public DateTimeOffset DateStart { get; set; }
        [DataMember(Name = "DateEnd")]
        public DateTimeOffset DateEnd { get; set; }
        [DataMember(Name = "Comment")]
        public string Comment { get; set; }
        [DataMember(Name = "DateUpdated")]
        public DateTimeOffset DateUpdated { get; set; }
        [DataMember(Name = "Stamp")]
        public string StampBase64 { get; set; }
    }
}
