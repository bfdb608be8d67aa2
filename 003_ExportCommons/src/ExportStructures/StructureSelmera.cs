/*
 * Defines StructureBase, the empty common base of the export record types, and the weekly Selmera
 * record. That record is rendered as one semicolon-separated line of full name, calendar week,
 * year, drive and work time, most used plate and group.
 */
namespace ExportCommons.ExportStructures
{
    public class StructureBase
    {
    }
    public class StructureSelmera : StructureBase
    {
        public string Name { get; set; }
        public string FamilyName { get; set; }
        public int CalendarWeek { get; set; }
        public int Year { get; set; }
        public double DriveHours { get; set; }
        public double WorkHours { get; set; }
        public string MostUsedVehiclePlateNumber { get; set; }
        public string TachoPlusGroup { get; set; }

        private readonly string del = ";";

        public override string ToString()
        {
            string line = FamilyName + " " + Name + del;
            line += CalendarWeek + del;
            line += Year + del;
            var tmp = System.TimeSpan.FromHours(DriveHours);
            // Days are folded into the hour count so totals past a day do not wrap: DriveHours
            // 27.5 gives 1 day 3 h 30 min, n = 27 and m = 30, printed 27:30, while 9.25 prints
            // 09:15.
            int n = (tmp.Days * 24) + tmp.Hours;
            int m = tmp.Minutes;
            var drvH = n < 10 ? "0" + n : "" + n;
            var drvM = m < 10 ? "0" + m : "" + m;
            line += drvH + ":" + drvM + del;
            tmp = System.TimeSpan.FromHours(WorkHours);
            n = (tmp.Days * 24) + tmp.Hours;
            m = tmp.Minutes;
            var workH = n < 10 ? "0" + n : "" + n;
            var workM = m < 10 ? "0" + m : "" + m;
            line += workH + ":" + workM + del;
            line += MostUsedVehiclePlateNumber + del;
            line += TachoPlusGroup;
            return line;
        }
    }

}
