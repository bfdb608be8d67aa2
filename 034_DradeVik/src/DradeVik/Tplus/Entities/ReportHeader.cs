using System;
using GaltaFen.DataContract.Report.Enums;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// Describes a report by type, number and name, and derives a combined number and a display
    /// label from them.
    /// </summary>
    public class ReportHeader
    {
        public ReportType Type { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public int VehDriver { get; set; }
        public int NumberInvariant { get { return GetUniqueNumber(Type, Number); } }

        public static int GetUniqueNumber(ReportType type, int number)
        {
            // For example, a type value of 2 with number 15 gives 2015. Combined numbers stay
            // distinct only while number is within 0 to 999.
            return ((int)type * 1000) + number;
        }

        public string DisplayText { get { return string.Format("{0} ({1:000})", Name, Number); } }

        public override string ToString()
        {
            return Name;
        }
    }
}
