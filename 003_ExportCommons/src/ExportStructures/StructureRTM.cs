/*
 * Formats one activity event as index;personnel number;date;time;type, with the type as its
 * integer value and no trailing delimiter.
 */
using System;

namespace ExportCommons.ExportStructures
{
    public class StructureRTM : StructureBase
    {
        private readonly string del = ";";
        public long Index { get; set; }
        public string PersonnelNumber { get; set; }
        public DateTime Start { get; set; }
        public BookingTypeRTM Type { get; set; }

        public override string ToString()
        {
            // "HHmm" writes the 24-hour time without a separator, so 07:05 becomes "0705".
            return Index + del + PersonnelNumber + del + Start.ToString("dd.MM.yyyy") + del + Start.ToString("HHmm") + del + (int)Type;
        }
    }
}
