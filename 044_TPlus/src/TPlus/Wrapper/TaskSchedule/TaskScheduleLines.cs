/*
 * Holds a list of schedule lines and ORs each added line's status into its own Status.
 */
using System.Collections.Generic;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.TaskSchedule
{
    public class TaskScheduleLines : List<TaskScheduleLine>
    {
        public TasksParams.TaskScheduleStatus Status;

        /// <summary>
        /// The line's Status is read at the moment the line is added, so cells added to that line
        /// later don't change this total.
        /// </summary>
        public new void Add(TaskScheduleLine item)
        {
            Status = Status | item.Status;
            base.Add(item);
        }
    }
}
