/*
 * JobReport settings for the archiv view: detail and infringement switches plus a language id,
 * without the analyse view's option to skip drivers.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class JobReportInternalArchivView : JobReport
    {
        [DataMember]
        public bool ShowDetails { get; set; }

        [DataMember]
        public bool ShowInfringements { get; set; }

        [DataMember]
        public string LanguageId { get; set; }
    }
}
