/*
 * Holds a row of cells and keeps a running total width and the OR of the cells' statuses as they
 * are added.
 */
using System.Collections.Generic;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.TaskSchedule
{
    public class TaskScheduleLine : List<TaskScheduleItem>
    {
        public TasksParams.TaskScheduleStatus Status;
        public int Width;
        public System.Drawing.RectangleF? Pos;

        /// <summary>
        /// This hides List.Add rather than overriding it, so only calls made through a
        /// TaskScheduleLine reference update Width and Status. Insert, AddRange and Remove leave
        /// the totals unchanged.
        /// </summary>
        public new void Add(TaskScheduleItem item)
        {
            Width += item.Width;
            Status = Status | item.Status;
            base.Add(item);
        }
    }
}
