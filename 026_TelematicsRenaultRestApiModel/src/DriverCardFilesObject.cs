using System;
using System.Runtime.Serialization;

namespace Telematics.RenaultRestApi.Model
{
    /// <summary>
    /// Written (not in the repository): a file read from a driver card in a tachograph answer, with the members the
    /// Volvo-group connector reads of it (the same names as TachoFilesObject's).
    /// </summary>
    [DataContract]
    public class DriverCardFilesObject
    {
        [DataMember(Name="filename", EmitDefaultValue=false)]
        public string Filename { get; set; }

        [DataMember(Name="receivedDateTime", EmitDefaultValue=false)]
        public DateTime? ReceivedDateTime { get; set; }

        [DataMember(Name="fileContent", EmitDefaultValue=false)]
        public byte[] FileContent { get; set; }
    }
}
