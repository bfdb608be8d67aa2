/*
 * Shared plan fields mapped to the t_job_plans table. The constants name its columns, and the
 * properties hold a plan's id, description, creation, start and end dates, an optional customer
 * database, a web-default flag, and its trigger and notification lists. JobPlan and WebJobPlan
 * extend it with their own action lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class JobPlanBase
    {
        public const string TableName = "t_job_plans";

        public const string IdColumn = "id";
        public const string DescriptionColumn = "description";
        public const string CreationDateColumn = "creation_date";
        public const string StartDateColumn = "start_date";
        public const string EndDateColumn = "end_date";
        public const string CustomerDatabaseIdColumn = "CustomerDatabaseId";
        public const string WebDefaultColumn = "WebDefault";

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime CreationDate { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Nullable, unlike StartDate, so a plan can exist with no end date. CustomerDatabaseId
        /// below is nullable in the same way.
        /// </summary>
        [DataMember]
        public DateTime? EndDate { get; set; }

        [DataMember]
        public Guid? CustomerDatabaseId { get; set; }

        [DataMember]
        public bool WebDefault { get; set; }

        [DataMember]
        public List<JobTrigger> Triggers { get; set; }

        [DataMember]
        public List<JobNotification> Notifications { get; set; }

        /// <summary>
        /// IsDeleted and IsChanged have no [DataMember] and no column constant. They are left out
        /// of data contract serialization and out of the table mapping.
        /// </summary>
        public bool IsDeleted { get; set; }

        public bool IsChanged { get; set; }
    }
}
