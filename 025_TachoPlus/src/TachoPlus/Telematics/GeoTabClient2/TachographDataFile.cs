using System;
using System.Runtime.Serialization;

namespace Telematics.GeoTab.Model
{
    /// <summary>
    /// Written (not in the repository): a tachograph file entity of the MyGeotab API with the members
    /// CommunicationGeoTabV2 reads.
    /// </summary>
    [DataContract]
    public class TachographDataFile
    {
        [DataMember(Name = "fileNameDdd")]
        public string FileNameDdd { get; set; }

        [DataMember(Name = "binaryData")]
        public byte[] BinaryData { get; set; }

        [DataMember(Name = "timestamp")]
        public DateTime? Timestamp { get; set; }
    }
}
