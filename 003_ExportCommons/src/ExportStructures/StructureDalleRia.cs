/*
 * Holds one driver's day and renders it as a single semicolon-separated line whose sixteen fields
 * follow the header that StructureSetDalleRia writes. Every field, the last included, is followed
 * by the delimiter, so each record line ends in ";" while the header does not. An absent nullable
 * time or duration prints "-". Timestamps use the German culture. Durations print as total hours
 * rounded to two places. CardSum is not stored but computed from the card times.
 */
using System;
using System.Globalization;

namespace ExportCommons.ExportStructures
{
    public class StructureDalleRia : StructureBase
    {
        /// <summary>
        /// Separator appended after every field in ToString.
        /// </summary>
        private readonly string del = ";";
        public string PersonalNumber { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public DateTime Date { get; set; }
        public DateTime? ShiftBegin { get; set; }
        public DateTime? ShiftEnd { get; set; }
        public DateTime? FirstCardInsertion { get; set; }
        public DateTime? LastCardEjection { get; set; }
        public TimeSpan? ShiftSum { get; set; }
        /// <summary>
        /// Null unless both card times are set. For example, insertion 06:00 and ejection 14:30
        /// give 8:30, which ToString prints as 8.5 hours.
        /// </summary>
        public TimeSpan? CardSum => LastCardEjection == null || FirstCardInsertion == null ? null : LastCardEjection.Value.Subtract(FirstCardInsertion.Value);
        public TimeSpan? DriveSum { get; set; }
        public TimeSpan? NightWork { get; set; }
        public DateTime? DriveStart { get; set; }
        public DateTime? DriveEnd { get; set; }
        public string Group { get; set; }
        public long DriverId { get; set; }

        public override string ToString()
        {
            // Dates and timestamps use the de-DE culture, so "d" yields dd.MM.yyyy. The rounded
            // hour values use the parameterless ToString, so their decimal separator follows the
            // current thread culture. For example, a ShiftSum of 7h20m is 7.333… hours and prints
            // as 7.33. A null string property concatenates as an empty field.
            return ( // Personalnummer
                       PersonalNumber + del +
                       // Name
                       Name + del +
                       // Vorname
                       FirstName + del +
                       // Datum
                       Date.ToString("d", CultureInfo.CreateSpecificCulture("de-DE")) + del +
                       // ShiftBegin
                       (!ShiftBegin.HasValue ? "-" + del : ShiftBegin.Value.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.CreateSpecificCulture("de-DE")) + del) +
                       // ShiftEnd
                       (!ShiftEnd.HasValue ? "-" + del : ShiftEnd.Value.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.CreateSpecificCulture("de-DE")) + del) +
                       // ShiftSum
                       (!ShiftSum.HasValue ? "-" + del : Math.Round(ShiftSum.Value.TotalHours, 2).ToString() + del) +
                       // FirstCardInsertion
                       (!FirstCardInsertion.HasValue ? "-" + del : FirstCardInsertion.Value.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.CreateSpecificCulture("de-DE")) + del) +
                       // LastCardEjection
                       (!LastCardEjection.HasValue ? "-" + del : LastCardEjection.Value.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.CreateSpecificCulture("de-DE")) + del) +
                       // Cardsum
                       (!CardSum.HasValue ? "-" + del : Math.Round(CardSum.Value.TotalHours, 2).ToString() + del) +
                       // BeginnLenkzeit
                       (!DriveStart.HasValue ? "-" + del : DriveStart.Value.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.CreateSpecificCulture("de-DE")) + del) +
                       // EndeLenkzeit
                       (!DriveEnd.HasValue ? "-" + del : DriveEnd.Value.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.CreateSpecificCulture("de-DE")) + del) +
                       // Lenksumme
                       (!DriveSum.HasValue ? "-" + del : Math.Round(DriveSum.Value.TotalHours, 2).ToString() + del) +
                       // NightWork
                       (!NightWork.HasValue ? "-" + del : Math.Round(NightWork.Value.TotalHours, 2).ToString() + del) +
                       // Group
                       Group + del +
                       // DriverId
                       DriverId.ToString() + del
                   );
        }
    }
}
