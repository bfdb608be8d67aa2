/*
 * Web-side job action that extends JobAction with a report id, an action type and a report type.
 * It also has one slot for each concrete settings object: analyse view, archiv view, TPR report,
 * universal export and API task.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Job.Enums;
using GaltaFen.DataContract.Report.Enums;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class WebJobAction : JobAction
    {
        [DataMember]
        public int ReportId { get; set; }
        /// <summary>
        /// A public field rather than a property, yet still a data member, because data contract
        /// serialization accepts fields too.
        /// </summary>
        [DataMember]
        public ActionType ActionType;
        [DataMember]
        public ReportType ReportType { get; set; }
        [DataMember]
        public JobReportInternalAnalyseView ReportInternalAnalyseView { get; set; }
        [DataMember]
        public JobReportInternalArchivView ReportInternalArchivView { get; set; }
        [DataMember]
        public JobReportTPR ReportTrp { get; set; }
        [DataMember]
        public JobExportUniversal ExportUniversal { get; set; }
        [DataMember]
        public JobApiTask ApiTask { get; set; }
    }
}
