/*
 * Holds one status line of a task: a schedule status, the task type, two info texts and an
 * optional date. Tasks keeps a list of these lines, and the static using resolves
 * TaskScheduleStatus to the enum nested in TasksParams.
 */
using System;
using System.Runtime.Serialization;
using static GaltaFen.DataContract.TasksParams;

namespace GaltaFen.DataContract
{
    public class TaskStatusLine
    {
        public TaskScheduleStatus TaskLineStatus { get; set; }

        [DataMember]
        public TasksParams.TaskType TaskType { get; set; } // When GroupResult we need this field yet (Driver,Vehicle,Company)

        [DataMember]
        public string Info { get; set; }

        [DataMember]
        public DateTime? StatusDate { get; set; }

        [DataMember]
        public string ExtraInfo { get; set; }
    }
}
