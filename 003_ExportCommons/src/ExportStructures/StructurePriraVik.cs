/*
 * Holds one driver's shift record and renders it as a semicolon-separated line. The line holds
 * name, personnel number, begin and end with date and time, drive and work totals, vehicle and
 * kilometres. It ends with a comma-separated list of the shift's activities built from
 * ActivityDetailsRows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DradeVik.Tplus.Queries;

namespace ExportCommons.ExportStructures
{
    public class StructurePriraVik : StructureBase
    {
        /// <summary>
        /// Bits that rule out Pause: a kept row is labelled Pause only when none of these bits is
        /// set in its FlagActivity.
        /// </summary>
        private const int NonPauseFlagsMask = 0xF0007F;

        public string Name { get; set; }
        public string FirstName { get; set; }
        public string PersonnelNumber { get; set; }
        public System.DateTime Begin { get; set; }
        public System.DateTime End { get; set; }
        public string VehicleLabel { get; set; }
        public System.TimeSpan TotalDrive { get; set; }
        public System.TimeSpan TotalWork { get; set; }
        public int DrivenKm { get; set; }
        public SortedSet<DriverDayActivityDetailsRow> ActivityDetailsRows { get; set; }

        private readonly string del = ";";


        public override string ToString()
        {
            // The totals use hh, which shows only the hours part, so a span of 25 hours prints as
            // 01:00. ActivityDetailsRows must be set before calling, since the activity list
            // enumerates it.
            return Name + del
                        + FirstName + del
                        + PersonnelNumber + del
                        + Begin.ToString("dd.MM.yyyy HH:mm") + del
                        + End.ToString("dd.MM.yyyy HH:mm") + del
                        + TotalDrive.ToString("hh\\:mm") + del
                        + TotalWork.ToString("hh\\:mm") + del
                        + VehicleLabel + del
                        + DrivenKm + del
                        + ConvertActivitiesToString();
        }

        private string ConvertActivitiesToString()
        {
            string sep = ",";
            StringBuilder sb = new StringBuilder();
            bool firstItem = true;

            foreach (var item in this.ActivityDetailsRows)
            {
                // && binds tighter than ||, so a row with Drive, Work, Toil or FAULT set is kept
                // whatever its duration, while a row whose FlagActivity is 0 is kept only when
                // MtDuration is positive.
                if ((item.FlagActivity & (GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Drive |
                        GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Work |
                        GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Toil |
                        GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.FAULT)) > 0 ||
                    (item.FlagActivity == 0 || item.FlagActivity == GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.FAULT)
                    && item.MtDuration > 0)
                {
                    string des = "";
                    // Labels follow a fixed priority, Drive before Work before Toil (written
                    // Standby) before Pause; a kept row matching none of them is written with an
                    // empty label.
                    if (item.FlagActivity.HasFlag(GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Drive))
                    {
                        des = "Drive";
                    }
                    else if (item.FlagActivity.HasFlag(GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Work))
                    {
                        des = "Work";
                    }
                    else if (item.FlagActivity.HasFlag(GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.Toil))
                    {
                        des = "Standby";
                    }
                    else if (((int)item.FlagActivity & NonPauseFlagsMask) == 0)
                    {
                        des = "Pause";
                    }
                    if(!firstItem)   sb.Append(sep);
                    sb.Append(item.DateTimeFull);
                    sb.Append(sep);
                    sb.Append(des);
                    sb.Append(sep);
                    // MtDuration is taken as minutes, so 90 prints 01:30. Each row adds three
                    // comma fields, DateTimeFull, label and duration, and rows are joined by the
                    // same comma in the sorted set's order.
                    sb.Append(new System.TimeSpan(0, 0, item.MtDuration, 0).ToString("hh\\:mm"));
                    firstItem = false;                    
                }
            }
            return sb.ToString();
        }
    }
}
