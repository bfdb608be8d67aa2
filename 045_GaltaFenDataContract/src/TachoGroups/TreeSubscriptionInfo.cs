/*
 * Holds counts of drivers and vehicles, split into all versus active and with or without data. It
 * also counts licensed drivers and telematics. Every field is a plain int filled in by the caller,
 * and the class computes nothing itself.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class TreeSubscriptionInfo
    {
        [DataMember]
        public int AllDrivers { get; set; }

        [DataMember]
        public int AllDriversWithData { get; set; }

        [DataMember]
        public int ActiveDrivers { get; set; }

        [DataMember]
        public int ActiveDriversWithData { get; set; }

        [DataMember]
        public int LicensedDrivers { get; set; }

        [DataMember]
        public int AllVehicles { get; set; }

        [DataMember]
        public int AllVehiclesWithData { get; set; }

        [DataMember]
        public int ActiveVehicles { get; set; }

        [DataMember]
        public int ActiveVehiclesWithData { get; set; }

        [DataMember]
        public int NumberOfTelematics { get; set; }
    }
}
