using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telematics.CleverGpsRestApi.Model
{
    // Written (the generated CleverGps models are not in the repository): the answers of the two tachograph file listings
    // with the members CommunicationCleverGps reads.

    [DataContract]
    public class DriverFiles
    {
        [DataMember(Name = "data")]
        public List<DriverFilesData> Data { get; set; }

        [DataMember(Name = "pagination")]
        public Pagination Pagination { get; set; }
    }

    /// <summary>The files of one driver.</summary>
    [DataContract]
    public class DriverFilesData
    {
        [DataMember(Name = "files")]
        public List<DriverFile> Files { get; set; }
    }

    [DataContract]
    public class DriverFile
    {
        [DataMember(Name = "createdAtTime")]
        public DateTime? CreatedAtTime { get; set; }

        [DataMember(Name = "url")]
        public string Url { get; set; }

        [DataMember(Name = "cardNumber")]
        public string CardNumber { get; set; }
    }

    [DataContract]
    public class VehicleFiles
    {
        [DataMember(Name = "data")]
        public List<VehicleFilesData> Data { get; set; }

        [DataMember(Name = "pagination")]
        public Pagination Pagination { get; set; }
    }

    /// <summary>The files of one vehicle.</summary>
    [DataContract]
    public class VehicleFilesData
    {
        [DataMember(Name = "files")]
        public List<VehicleFile> Files { get; set; }
    }

    [DataContract]
    public class VehicleFile
    {
        [DataMember(Name = "createdAtTime")]
        public DateTime? CreatedAtTime { get; set; }

        [DataMember(Name = "url")]
        public string Url { get; set; }

        [DataMember(Name = "vehicleIdentificationNumber")]
        public string VehicleIdentificationNumber { get; set; }
    }

    /// <summary>The cursor of the next page is a time.</summary>
    [DataContract]
    public class Pagination
    {
        [DataMember(Name = "endCursor")]
        public DateTime? EndCursor { get; set; }

        [DataMember(Name = "hasNextPage")]
        public bool? HasNextPage { get; set; }
    }
}
