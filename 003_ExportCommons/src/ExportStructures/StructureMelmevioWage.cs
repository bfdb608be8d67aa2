/*
 * Holds one employee's totals for a wage export and renders them as a semicolon-separated line of
 * personal number, name, first name and hour figures.
 */
using System;

namespace ExportCommons.ExportStructures
{
    public class StructureMelmevioWage : StructureBase
    {
        public string PersonalNumber { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public TimeSpan TargetWorkingHours { get; set; }
        public TimeSpan ActualWorkingHours { get; set; }
        public TimeSpan WorkingHoursBalance { get; set; }
        public TimeSpan AbsenceHoursBalance { get; set; }
        public TimeSpan NightWorkingHours { get; set; }
        public TimeSpan WeekendWorkingHours { get; set; }
        public TimeSpan HolidayWorkingHours { get; set; }
        public TimeSpan StandbyHours { get; set; }
        public TimeSpan HolidayAbsenceHours { get; set; }
        public TimeSpan VacationAbsenceHours { get; set; }
        public TimeSpan SicknessAbsenceHours { get; set; }
        
        private readonly string del = ";";


        public override string ToString()
        {
            // Hours are decimal, rounded to two places with the current culture's separator, e.g.
            // 38 h 45 min prints 38.75. The column order differs from the property order:
            // AbsenceHoursBalance comes before WorkingHoursBalance, and the three absence-hour
            // columns close the line. A null string among the first three fields becomes an empty
            // field, since concatenation treats null as empty.
            return PersonalNumber + del
                        + Name + del
                        + FirstName + del
                        + Math.Round(TargetWorkingHours.TotalHours, 2) + del
                        + Math.Round(ActualWorkingHours.TotalHours, 2) + del
                        + Math.Round(AbsenceHoursBalance.TotalHours, 2) + del
                        + Math.Round(WorkingHoursBalance.TotalHours, 2) + del
                        + Math.Round(NightWorkingHours.TotalHours, 2) + del
                        + Math.Round(WeekendWorkingHours.TotalHours, 2) + del
                        + Math.Round(HolidayWorkingHours.TotalHours, 2) + del
                        + Math.Round(StandbyHours.TotalHours, 2) + del
                        + Math.Round(HolidayAbsenceHours.TotalHours, 2) + del
                        + Math.Round(VacationAbsenceHours.TotalHours, 2) + del
                        + Math.Round(SicknessAbsenceHours.TotalHours, 2);
        }
    }
}
