/*
 * JobReport settings for the analyse view: detail and infringement switches, an option to skip
 * drivers without infringements, and a language id string.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class JobReportInternalAnalyseView : JobReport
    {
        [DataMember]
        public bool ShowDetails { get; set; }

        [DataMember]
        public bool ShowInfringements { get; set; }

        [DataMember]
        public bool IgnoreDriversWithoutInfringements { get; set; }

        [DataMember]
        public string LanguageId { get; set; }
    }
}
