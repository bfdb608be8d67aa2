using System.Collections.Generic;

namespace TachoPlus.Telematics.UbinamTypes
{
    /// <summary>
    /// One page of the exporter's /za/ddd/file reply: the files after the requested index and the
    /// index to ask from next. An empty page means nothing new.
    /// </summary>
    public class UbinamFileList
    {
        public List<UbinamFile> Files { get; set; }
        public long LastIdx { get; set; }
    }

    /// <summary>
    /// One file of a page: the content as base64 and the file date as "dd-MM-yyyy HH:mm:ss".
    /// </summary>
    public class UbinamFile
    {
        public string FileName { get; set; }
        public string FileDate { get; set; }
        public string FileData { get; set; }
    }
}
