/*
 * Maps a row of the job actions table, with constants naming the table and its id, plan id and job
 * object columns. Only Id and PlanId are data members, so the raw JobObject bytes and the typed
 * ReportJob, ExportJob and ApiJob are not written by data-contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Job
{
    [Serializable]
    [DataContract]
    public class JobAction
    {
        public const string TableName = "t_job_actions";
        public const string IdColumn = "id";
        public const string PlanIdColumn = "plan_id";
        public const string JobObjectColumn = "job_object";

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public long PlanId { get; set; }

        public byte[] JobObject { get; set; }

        public JobReport ReportJob { get; set; }

        public JobExportUniversal ExportJob { get; set; }

        public JobApiTask ApiJob { get; set; }
    }
}
