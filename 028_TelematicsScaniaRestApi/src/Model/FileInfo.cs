using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telematics.ScaniaRestApi.Model
{
    /// <summary>
    /// Written (the generated models are not in the repository): a tachograph file of a driver or vehicle, with the
    /// members the connector reads; the last segment of FileUri is the id FileFileIdGet takes.
    /// </summary>
    [DataContract]
    public class FileInfo
    {
        [DataMember(Name = "fileUri", EmitDefaultValue = false)]
        public string FileUri { get; set; }

        [DataMember(Name = "fileName", EmitDefaultValue = false)]
        public string FileName { get; set; }

        [DataMember(Name = "fileUploadTime", EmitDefaultValue = false)]
        public DateTime? FileUploadTime { get; set; }
    }

    /// <summary>
    /// The list DriverFilesDriverCardIdGet and VehicleFilesVINGet answer.
    /// </summary>
    public class FileInfoList : List<FileInfo>
    {
    }
}
