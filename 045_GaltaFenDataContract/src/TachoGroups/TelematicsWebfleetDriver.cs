/*
 * A telematics driver entry identified by card number and a card country byte, with an optional
 * last download date.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class TelematicsWebfleetDriver
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string CardNumber { get; set; }

        [DataMember]
        public byte CardCountry { get; set; }

        [DataMember]
        public DateTime? LastDownloadDate { get; set; }

        /// <summary>
        /// Has no DataMember, so it is not serialized with the contract.
        /// </summary>
        public bool HasChanges { get; set; }
    }
}
