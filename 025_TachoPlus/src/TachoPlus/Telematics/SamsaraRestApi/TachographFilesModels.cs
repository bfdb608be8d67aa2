using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telematics.SamsaraRestApi.Model
{
    // Written (the generated Samsara models are not in the repository): the answers of the two tachograph file listings
    // with the members CommunicationSamsara reads.

    [DataContract]
    public class DriverTachographFilesResponse
    {
        [DataMember(Name = "data")]
        public List<DriverTachographFiles> Data { get; set; }

        [DataMember(Name = "pagination")]
        public Pagination Pagination { get; set; }
    }

    /// <summary>A driver and the files of its card.</summary>
    [DataContract]
    public class DriverTachographFiles
    {
        [DataMember(Name = "driver")]
        public DriverReference Driver { get; set; }

        [DataMember(Name = "files")]
        public List<DriverDataFiles> Files { get; set; }
    }

    [DataContract]
    public class DriverDataFiles
    {
        [DataMember(Name = "createdAtTime")]
        public DateTime? CreatedAtTime { get; set; }

        [DataMember(Name = "url")]
        public string Url { get; set; }

        [DataMember(Name = "cardNumber")]
        public string CardNumber { get; set; }

        /// <summary>Not in the file's own answer: the connector copies the listing's driver onto it.</summary>
        public DriverReference Driver { get; set; }
    }

    [DataContract]
    public class DriverReference
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    [DataContract]
    public class VehicleTachographFilesResponse
    {
        [DataMember(Name = "data")]
        public List<VehicleTachographFiles> Data { get; set; }

        [DataMember(Name = "pagination")]
        public Pagination Pagination { get; set; }
    }

    /// <summary>A vehicle and the files of its vehicle unit.</summary>
    [DataContract]
    public class VehicleTachographFiles
    {
        [DataMember(Name = "vehicle")]
        public VehicleReference Vehicle { get; set; }

        [DataMember(Name = "files")]
        public List<VehicleDataFiles> Files { get; set; }
    }

    [DataContract]
    public class VehicleDataFiles
    {
        [DataMember(Name = "createdAtTime")]
        public DateTime? CreatedAtTime { get; set; }

        [DataMember(Name = "url")]
        public string Url { get; set; }

        /// <summary>Not in the file's own answer: the connector copies the listing's vehicle onto it.</summary>
        public VehicleReference Vehicle { get; set; }
    }

    [DataContract]
    public class VehicleReference
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    [DataContract]
    public class Pagination
    {
        [DataMember(Name = "endCursor")]
        public string EndCursor { get; set; }

        [DataMember(Name = "hasNextPage")]
        public bool? HasNextPage { get; set; }
    }
}
