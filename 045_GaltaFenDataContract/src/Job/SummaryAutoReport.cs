/*
 * Plain class with no serialization attributes. It holds a group id, switches for sending to the
 * group or to system groups, a list of system group ids, and totals of reports and infringements.
 */
using System.Collections.Generic;

namespace GaltaFen.DataContract.Job
{
    public class SummaryAutoReport
    {
        public long GroupId { get; set; }
        public bool SendToGroup { get; set; }
        public bool SendToSystemGroup { get; set; }
        public List<long> SystemGroups { get; set; }
        public int SumOfReports { get; set; }
        public int SumOfInfringements { get; set; }
    }
}
