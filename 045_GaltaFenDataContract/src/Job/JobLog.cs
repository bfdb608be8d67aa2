/*
 * Maps one row of the t_jobs_log table. The constants give the table name and the column names
 * that match each property, and the properties carry a job's id, its type and three UTC
 * timestamps.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Job.Enums;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class JobLog
    {
        public const string TableName = "t_jobs_log";

        public const string IdColumn = "Id";
        public const string ReportTypeColumn = "ReportType";
        /// <summary>
        /// CreatedUtc, PickedUtc and FinishedUtc are non-nullable DateTime values, so a stage that
        /// was never set reads as DateTime.MinValue, not null.
        /// </summary>
        public const string CreatedUtcColumn = "CreatedUtc";
        public const string PickedUtcColumn = "PickedUtc";
        public const string FinishedUtcColumn = "FinishedUtc";

        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public JobType ReportType { get; set; }
        [DataMember]
        public DateTime CreatedUtc { get; set; }
        [DataMember]
        public DateTime PickedUtc { get; set; }
        [DataMember]
        public DateTime FinishedUtc { get; set; }
    }
}
