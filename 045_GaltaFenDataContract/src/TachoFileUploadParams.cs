/*
 * Holds the date window and the ShowAllUsers switch for a tacho file upload query.
 * TachoFileUploadInfoParams derives from it and adds further filters.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [DataContract]
    [Serializable]
    public class TachoFileUploadParams
    {
        [DataMember]
        public DateTime DataRangeStart { get; set; }

        [DataMember]
        public DateTime DataRangeEnd { get; set; }

        [DataMember]
        public bool ShowAllUsers { get; set; }     
    }
}
