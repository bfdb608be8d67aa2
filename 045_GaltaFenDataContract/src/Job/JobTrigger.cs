/*
 * Row shape for t_job_triggers, with each trigger tied to a plan by PlanId. It holds a trigger
 * type, day, month and weekday masks, an interval type, a custom SQL string, and the last and next
 * execution times. The constants name each column.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Job.Enums;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class JobTrigger
    {
        public const string TableName = "t_job_triggers";
        public const string IdColumn = "id";
        public const string PlanIdColumn = "plan_id";
        public const string TypeColumn = "type";
        public const string DayMaskColumn = "dayMask";
        public const string MonthMaskColumn = "monthMask";
        public const string WeekDayMaskColumn = "weekdayMask";
        public const string CustomSQLColumn = "customSQL";
        public const string IntervalTypeColumn = "intervalType";
        public const string LastExecutionColumn = "lastexecution";
        public const string NextExecutionColumn = "nextexecution";

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public long PlanId { get; set; }

        [DataMember]
        public TriggerType Type { get; set; }

        /// <summary>
        /// DayMask is an int, while MonthMask and WeekDayMask are shorts, so month and weekday
        /// values must fit in 16 bits.
        /// </summary>
        [DataMember]
        public int DayMask { get; set; }

        [DataMember]
        public short MonthMask { get; set; }

        [DataMember]
        public short WeekDayMask { get; set; }

        /// <summary>
        /// Carried as raw text; this class neither parses nor checks it.
        /// </summary>
        [DataMember]
        public string CustomSQL { get; set; }

        [DataMember]
        public IntervalType IntervalType { get; set; }

        /// <summary>
        /// Both execution times are nullable, so a trigger can exist with no recorded or scheduled
        /// run.
        /// </summary>
        [DataMember]
        public DateTime? LastExecution { get; set; }

        [DataMember]
        public DateTime? NextExecution { get; set; }
    }
}
