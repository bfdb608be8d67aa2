using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telematics.ScaniaRestApi.Model
{
    /// <summary>
    /// Written (the generated models are not in the repository): a vehicle of the account, with the members the
    /// connector reads.
    /// </summary>
    [DataContract]
    public class VehicleInfo
    {
        [DataMember(Name = "VIN", EmitDefaultValue = false)]
        public string VIN { get; set; }

        [DataMember(Name = "lastFileUpload", EmitDefaultValue = false)]
        public DateTime? LastFileUpload { get; set; }
    }

    /// <summary>
    /// The list VehiclesGet answers.
    /// </summary>
    public class VehicleInfoList : List<VehicleInfo>
    {
    }
}
