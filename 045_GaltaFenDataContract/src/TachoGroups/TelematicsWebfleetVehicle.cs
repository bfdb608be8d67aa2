/*
 * A telematics vehicle entry keyed by VIN, with an optional last activity date. HasChanges has no
 * DataMember, so the contract leaves it out.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class TelematicsWebfleetVehicle
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Vin { get; set; }

        [DataMember]
        public DateTime? LastActivityDate { get; set; }

        public bool HasChanges { get; set; }
    }
}
