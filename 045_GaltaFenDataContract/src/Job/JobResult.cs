/*
 * Stored outcome of a report job. It holds an id, the creation and export dates, the produced
 * result bytes, the ad hoc job both as bytes and as an object, the owning user, the customer
 * database, the output type, the recipients and an optional group.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Report.Enums;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class JobResult
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public DateTime CreationDate { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public byte[] ResultObject { get; set; }

        [DataMember]
        public int ReportId { get; set; }

        [DataMember]
        public byte[] AdHocJobObject { get; set; }

        /// <summary>
        /// Not a data member, so only AdHocJobObject takes part in data contract serialization. The
        /// class does nothing to keep the two in step.
        /// </summary>
        public AdHocJob AdHocJob { get; set; }

        [DataMember]
        public long TachoUserId { set; get; }

        [DataMember]
        public Guid? CustomerDatabaseId { set; get; }

        [DataMember]
        public ReportOutputType ReportOutputType { set; get; }

        [DataMember]
        public string RecipientList { get; set; }

        /// <summary>
        /// SummaryInfo and SummaryRead are also outside the data contract.
        /// </summary>
        public string SummaryInfo { get; set; }

        public bool SummaryRead { get; set; }

        [DataMember]
        public DateTime ExportDate { get; set; }

        [DataMember]
        public long? GroupId { get; set; }
    }

}
