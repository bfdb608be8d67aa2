/*
 * JobReport subtype that holds the layout and output settings for a TPR report: page breaks,
 * expansion, output type, time format, language, grouping, extra options and driver filtering. The
 * constructor sets the starting values, so a fresh instance already asks for PDF output in
 * hours-and-minutes format and the system language.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Job.Enums;
using GaltaFen.DataContract.Report.Enums;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class JobReportTPR : JobReport
    {
        public JobReportTPR() : base()
        {
            Format = TimeFormat.HoursMin;
            // LanguageFormat is an enum choice, kept apart from the free string LanguageId below.
            LanguageFormat = Enums.Language.SystemLanguage;
            ReportOutputType = ReportOutputType.PDF;
        }

        [DataMember]
        public bool PageBreak { get; set; }

        [DataMember]
        public bool Expanded { get; set; }

        [DataMember]
        public ReportOutputType ReportOutputType { get; set; }

        [DataMember]
        public TimeFormat Format { get; set; }

        [DataMember]
        public Enums.Language LanguageFormat { get; set; }

        [DataMember]
        public Grouping Grouping { get; set; }

        [DataMember]
        public string LanguageId { get; set; }

        /// <summary>
        /// The constructor does not set Options, so it starts null.
        /// </summary>
        [DataMember]
        public ReportOptions Options { get; set; }

        [DataMember]
        public bool IgnoreDriversWithoutInfringements { get; set; }
    }
}
