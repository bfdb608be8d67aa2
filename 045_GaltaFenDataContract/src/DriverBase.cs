/*
 * Carries a short driver summary whose four members match Driver's members of the same name and
 * type.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class DriverBase
    {
        [DataMember]
        public long DriverId { get; set; }

        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string FirstName { get; set; }
    }
}
