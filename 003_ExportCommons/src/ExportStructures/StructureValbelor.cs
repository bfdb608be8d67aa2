/*
 * Formats one booking as personnel number, date, time and code, joined by "xx" instead of a
 * semicolon.
 */
using System;
using System.Globalization;

namespace ExportCommons.ExportStructures
{
    public class StructureValbelor : StructureBase
    {
        private readonly string del = "xx";
        public string PersonalNumber { get; set; }
        public DateTime Date { get; set; }
        public string Code { get; set; }

        public override string ToString()
        {
            // PadLeft fills to eight characters but never shortens, so "123" becomes "00000123"
            // and a longer number stays as it is. "hh" on a TimeSpan is its hours component, so
            // 14:05 prints as "14:05".
            return PersonalNumber.PadLeft(8, '0') + del +
                   Date.Date.ToString("dd.MM.yyyy", CultureInfo.CreateSpecificCulture("de-DE")) + del +
                   Date.TimeOfDay.ToString("hh\\:mm") + del +
                   Code;
        }
    }
}
