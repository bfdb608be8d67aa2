/*
 * Holds three timestamps for one reference: the first, last and collection time. None is nullable,
 * so one left unset is DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.CommonProperties
{
    [DataContract, Serializable]
    public class ReferenceInfo
    {
        [DataMember]
        public DateTime FirstDateTime { get; set; }

        [DataMember]
        public DateTime LastDateTime { get; set; }

        [DataMember]
        public DateTime CollectionDateTime { get; set; }
    }
}
