/*
 * Extends the upload query parameters with a user id and with lists of import sources and info
 * types to filter on. The date window and the ShowAllUsers switch come from the base class, and
 * either list may be null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Import.Enums;

namespace GaltaFen.DataContract
{
    [DataContract]
    [Serializable]
    public class TachoFileUploadInfoParams : TachoFileUploadParams
    {
        [DataMember]
        public long UserId { get; set; }

        [DataMember]
        public List<ImportSource> ImportSources { get; set; }

        [DataMember]
        public List<InfoType> InfoTypes { get; set; }
    }
}
