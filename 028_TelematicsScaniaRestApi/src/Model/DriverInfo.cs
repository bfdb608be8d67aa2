using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telematics.ScaniaRestApi.Model
{
    /// <summary>
    /// Written (the generated models are not in the repository): a driver of the account, with the members the
    /// connector reads.
    /// </summary>
    [DataContract]
    public class DriverInfo
    {
        [DataMember(Name = "driverCardNumber", EmitDefaultValue = false)]
        public string DriverCardNumber { get; set; }

        [DataMember(Name = "firstName", EmitDefaultValue = false)]
        public string FirstName { get; set; }

        [DataMember(Name = "lastFileUpload", EmitDefaultValue = false)]
        public DateTime? LastFileUpload { get; set; }
    }

    /// <summary>
    /// The list DriversGet answers.
    /// </summary>
    public class DriverInfoList : List<DriverInfo>
    {
    }
}
