/*
 * Defines data contracts, serialized under the given member names, for a driver and for a driver
 * bound to an app login on a device. Driver carries identity, card and licence data, employment
 * dates and time-accounting settings. DriverUser wraps a Driver with the login details.
 * DepartureControlModel reads PersonalId and NameCard from Driver when it builds the EhFleet
 * record.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using TachoPlus.Telematics.EhFleetWebservice;

namespace TachoPlus.Telematics.TPConnectedTypes {
    [DataContract]
    public class Driver
    {
        public Driver()
        {
        }

        /// <summary>
        /// Id is nullable, but the employment dates below are plain DateTime values, which read as
        /// DateTime.MinValue when they are never set. DateBirth is the only nullable date.
        /// </summary>
        [DataMember(Name = "Id")]
        public Guid? Id { get; set; }
        [DataMember(Name = "IdCard")]
        public string IdCard { get; set; }
        [DataMember(Name = "Rfid")]
        public string Rfid { get; set; }
        [DataMember(Name = "DrvLicNr")]
        public string DrvLicNr { get; set; }
        [DataMember(Name = "NameCard")]
        public string NameCard { get; set; }
        [DataMember(Name = "FirstName")]
        public string FirstName { get; set; }
        [DataMember(Name = "SurName")]
        public string SurName { get; set; }
        [DataMember(Name = "DateBirth")]
        public DateTime? DateBirth { get; set; }
        [DataMember(Name = "PersonalId")]
        public string PersonalId { get; set; }
        [DataMember(Name = "DateStart")]
        public DateTime DateStart { get; set; }
        [DataMember(Name = "DateEnd")]
        public DateTime DateEnd { get; set; }
        [DataMember(Name = "StartCalc")]
        public DateTime StartCalc { get; set; }
        [DataMember(Name = "IsActive")]
        public bool IsActive { get; set; }
        [DataMember(Name = "Lang")]
        public string Lang { get; set; }
        [DataMember(Name = "TargetTime")]
        public double TargetTime { get; set; }
        /// <summary>
        /// The stamp travels as a Base64 string under the member name Stamp. LicenseChecks decodes
        /// the same kind of string into bytes and a number.
        /// </summary>
        [DataMember(Name = "Stamp")]
        public string StampBase64 { get; set; }
        [DataMember(Name = "TimaTerminalDisplayId")]
        public long? TimaTerminalDisplayId { get; set; }
        [DataMember(Name = "WorkDaysPerWeek")]
        public int WorkDaysPerWeek { get; set; }
    }

    [DataContract]
    public class DriverUser
    {
        [DataMember(Name = "Driver")]
        public Driver driver { get; set; }
        /// <summary>
        /// AppKey is exchanged under the member name Username, so the serialized key differs from
        /// the property name. UserInfoViewModel uses the same mapping.
        /// </summary>
        [DataMember(Name = "Username")]
        public string AppKey { get; set; }
        [DataMember(Name = "DeviceId")]
        public string DeviceId { get; set; }
        [DataMember(Name = "Description")]
        public string Description { get; set; }
    }
}
