/*
 * Holds one day of presence figures for an employee and renders them as a semicolon-separated
 * line. The line starts with the date in German short format, for example 05.03.2024, and is
 * followed by the hour figures and the absence type.
 */
using System;

namespace ExportCommons.ExportStructures
{
    public class StructureMelmevioPresence : StructureBase
    {
        public string PersonalNumber { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public DateTime Date { get; set; }
        public TimeSpan TargetWorkingHours { get; set; }
        public TimeSpan ActualWorkingHours { get; set; }
        public TimeSpan WorkingHoursBalance { get; set; }
        public string AbsenceType { get; set; }
        public TimeSpan AbsenceHoursBalance { get; set; }
        public TimeSpan NightWorkingHours { get; set; }
        public TimeSpan WeekendWorkingHours { get; set; }
        public TimeSpan HolidayWorkingHours { get; set; }
        public TimeSpan StandbyHours { get; set; }
        public string AbsenceTypeHoliday { get; set; }
        public string AbsenceTypeSickness { get; set; }
        public string AbsenceTypeVacation { get; set; }


        private readonly string del = ";";


        public override string ToString()
        {
            // Each TimeSpan is written as decimal hours rounded to two places, e.g. 8 h 20 min
            // gives 8.3333 and prints 8.33; the number uses the current culture, so the decimal
            // separator may be a comma.
            return Date.ToString("d", System.Globalization.CultureInfo.CreateSpecificCulture("de-DE")) + del
                        + Math.Round(TargetWorkingHours.TotalHours, 2) + del
                        + Math.Round(ActualWorkingHours.TotalHours, 2) + del
                        + Math.Round(WorkingHoursBalance.TotalHours, 2) + del
                        + AbsenceType + del
                        + Math.Round(AbsenceHoursBalance.TotalHours, 2) + del
                        + Math.Round(NightWorkingHours.TotalHours, 2) + del
                        + Math.Round(WeekendWorkingHours.TotalHours, 2) + del
                        + Math.Round(HolidayWorkingHours.TotalHours, 2) + del
                        + Math.Round(StandbyHours.TotalHours, 2);
        }
    }
}
