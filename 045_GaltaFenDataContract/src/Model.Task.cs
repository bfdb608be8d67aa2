/*
 * Carries one archive task row: its source task type, description, line type, due date, last
 * collection and event stamps, validity in days, info text and due status.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.TachoGroups;
using static GaltaFen.DataContract.TasksParams;
namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class ArchiveTask
    {
        [DataMember]
        public Int64 Id { get; set; }

        [DataMember]
        public TasksParams.TaskType Source { get; set; }

        [DataMember]
        public String Description { get; set; }

        [DataMember]
        public TaskLineType LineType { get; set; }

        [DataMember]
        public DateTime? DueDate { get; set; }

        [DataMember]
        public DateTime? LastCollection { get; set; }

        [DataMember]
        public DateTime? LastEvent { get; set; }

        /// <summary>
        /// ValidInDays and all three dates are nullable, so each can be absent independently of
        /// DueStatus.
        /// </summary>
        [DataMember]
        public Int32? ValidInDays { get; set; }

        [DataMember]
        public String Info { get; set; }

        [DataMember]
        public TaskScheduleStatus DueStatus { get; set; }
    }
}
