/*
 * Pairs one vehicle with a list of CardNumberConsent entries. Each entry holds a card number, its
 * country and a consent flag. The vehicle side also carries a label, source and reference ids, the
 * last collection time and the generation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class VehicleITSConsentItem
    {
        [DataMember]
        public Int64 VehicleId { get; set; }
        [DataMember]
        public string VehicleLabel { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public Int64 ReferenceId { get; set; }
        [DataMember]
        public DateTime LastCollection { get; set; }
        [DataMember]
        public byte Generation { get; set; }  //000b - unknown; 001b - RT1307; 010b - RT2008
        /// <summary>
        /// Not initialized, so it is null until it is assigned or deserialized.
        /// </summary>
        [DataMember]
        public List<CardNumberConsent> CardNumberConsentList { get; set; }
    }
    
    [Serializable]
    [DataContract]
    public class CardNumberConsent
    {
        [DataMember]
        public bool Consent { get; set; }
        [DataMember]
        public string CardNumber { get; set; }
        /// <summary>
        /// Typed as NationNumeric here, whereas TelematicsWebfleetDriver stores the card country as
        /// a raw byte.
        /// </summary>
        [DataMember]
        public NationNumeric CardCountry { get; set; }
    }
}
