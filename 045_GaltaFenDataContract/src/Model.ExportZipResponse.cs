/*
 * Pairs zip bytes with the ExportFile metadata list; only ExportFile's DataMember fields travel
 * with it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [DataContract]
    public class ExportZipResponse
    {
        [DataMember]
        public List<ExportFile> Metadata { get; set; }

        [DataMember]
        public byte[] ZipFileArray { get; set; }
    }
}
