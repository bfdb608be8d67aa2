/*
 * Formats one driver-day as a semicolon line. The fields are calendar week, name, personnel number
 * and date, then begin and end each split into a date column and a time column, then six hour
 * values. "-" stands in for an absent begin, end or rest time. Every field, the last included,
 * ends with the delimiter.
 */
using System;
using System.Text;

namespace ExportCommons.ExportStructures
{
    public class StructureValbelorV2 : StructureBase
    {
        private readonly string del = ";";
        public int CalenderWeek { get; set; }
        public string DriverName { get; set; }
        public string PersonalNumber { get; set; }
        public DateTime Date { get; set; }
        public DateTime? Begin { get; set; }
        public DateTime? End { get; set; }
        public double TimeDrive { get; set; }
        public double TimeWork { get; set; }
        public double TimePause { get; set; }
        public double TimeStandby { get; set; }
        public double TimePresent { get; set; }
        public double? TimeRest { get; set; }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            // The int and the string concatenate directly, so week 7 prints as "7" with no zero
            // padding.
            result.Append(CalenderWeek + del);
            result.Append(DriverName + del);
            result.Append(PersonalNumber + del);
            // "yyyyMMdd" writes digits only, for example 20240105 for the fifth of January.
            result.Append(Date.ToString("yyyyMMdd") + del);
            // A null Begin puts "-" in both its date column and its time column. The same happens
            // for End below.
            result.Append((Begin?.ToString("yyyyMMdd") ?? "-") + del);
            result.Append((Begin?.ToString("HH:mm") ?? "-") + del);
            result.Append((End?.ToString("yyyyMMdd") ?? "-") + del);
            result.Append((End?.ToString("HH:mm") ?? "-") + del);
            // "0.##" keeps at most two decimals and drops trailing zeros: 8 prints "8", 7.5 prints
            // "7.5" and 7.456 prints "7.46". The decimal separator follows the current culture.
            result.Append(TimeDrive.ToString("0.##") + del);
            result.Append(TimeWork.ToString("0.##") + del);
            // The order of these appends is the column order, so it must stay aligned with the
            // header in StructureSetValbelorV2.
            result.Append(TimeStandby.ToString("0.##") + del);
            result.Append(TimePause.ToString("0.##") + del);
            result.Append(TimePresent.ToString("0.##") + del);
            // TimeRest is the only nullable hour value; null prints as "-".
            result.Append((TimeRest?.ToString("0.##") ?? "-") + del);

            return result.ToString();
        }
    }
}
