/*
 * Describes one cell of a task schedule row: its status, text, optional link date, width, bold and
 * right-align flags, an optional drawing rectangle and a tooltip. The two constructors set the
 * data fields, and the static factories call one of them and then set the two formatting flags.
 * The text-only factories pass through the Skip header constructor, and the status-taking ones
 * keep the status so it counts toward the line's status. Pos is left null here and filled in by
 * whatever code lays out the cells.
 */
using System;
using System.Drawing;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.TaskSchedule
{
    public class TaskScheduleItem
    {
        public TasksParams.TaskScheduleStatus Status;
        public string Text;
        public DateTime? LinkDate;
        public int Width;
        public bool RightAlign;
        public bool Bold;
        public RectangleF? Pos;
        public string ToolTipText;

        /// <summary>
        /// A plain header cell: Skip status, with no link date and no tooltip, so it adds
        /// nothing to the OR-ed line status.
        /// </summary>
        public TaskScheduleItem(string text, int width) : this(TasksParams.TaskScheduleStatus.Skip, text, width, null, null)
        {
            
        }

        /// <summary>
        /// Bold and RightAlign start false and Pos starts null. Width is stored as given, and
        /// TaskScheduleLine.Add adds it to the line's total width.
        /// </summary>
        public TaskScheduleItem(TasksParams.TaskScheduleStatus status, string text, int width, DateTime? linkDate, string toolTipText = null)
        {
            Status = status;
            Text = text;
            LinkDate = linkDate;
            Width = width;
            ToolTipText = toolTipText;
        }

        /// <summary>
        /// Builds a bold, left-aligned header cell with Skip status, so it never raises the status
        /// of the line it joins.
        /// </summary>
        public static TaskScheduleItem NewItemBold(string text, int width)
        {
            var item = new TaskScheduleItem(text, width);
            item.Bold = true;
            item.RightAlign = false;
            return item;
        }

        public static TaskScheduleItem NewItemRightAlign(string text, int width)
        {
            var item = new TaskScheduleItem(text, width);
            item.Bold = false;
            item.RightAlign = true;
            return item;
        }

        public static TaskScheduleItem NewItemBoldRightAlign(string text, int width)
        {
            var item = new TaskScheduleItem(text, width);
            item.Bold = true;
            item.RightAlign = true;
            return item;
        }

        /// <summary>
        /// Unlike the header overloads, this keeps the given status and link date, so the cell can
        /// change its line's OR-ed status when added.
        /// </summary>
        public static TaskScheduleItem NewItemBold(TasksParams.TaskScheduleStatus status, string text, int width, DateTime? linkDate, string toolTipText = null)
        {
            var item = new TaskScheduleItem(status, text, width, linkDate, toolTipText);
            item.Bold = true;
            item.RightAlign = false;
            return item;
        }

        public static TaskScheduleItem NewItemRightAlign(TasksParams.TaskScheduleStatus status, string text, int width, DateTime? linkDate, string toolTipText = null)
        {
            var item = new TaskScheduleItem(status, text, width, linkDate, toolTipText);
            item.Bold = false;
            item.RightAlign = true;
            return item;
        }

        public static TaskScheduleItem NewItemBoldRightAlign(TasksParams.TaskScheduleStatus status, string text, int width, DateTime? linkDate, string toolTipText = null)
        {
            var item = new TaskScheduleItem(status, text, width, linkDate, toolTipText);
            item.Bold = true;
            item.RightAlign = true;
            return item;
        }

        public override string ToString()
        {
            // A null Pos formats as empty brackets, and TaskSchedule.ToStr formats the link date,
            // for example "[] Ok,<date> text".
            return string.Format("[{0}] {1},{2} {3}", Pos, Status, TaskSchedule.ToStr(LinkDate), Text);
        }

    }
}
