using System;
using System.Collections.Generic;
using System.Linq;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// One row of a calibration listing: rows of one group share Name and Date; the first row of a
    /// group is its heading (no DetailHeader or Detail), the following rows carry the details.
    /// </summary>
    public class CalibrationInfo
    {
        public string Name { get; set; } = "";
        public DateTime Date { get; set; }
        public string DetailHeader { get; set; } = "";
        public string Detail { get; set; } = "";

        /// <summary>
        /// Adds the rows of a stored calibration event value (sections separated by ';', the
        /// first one the odometer as in the other event values): a heading row named name, or
        /// "Km first-section" when no name is given, then one row per further section, split into
        /// header and detail at its first ':'.
        /// </summary>
        public static void AddInfos(List<CalibrationInfo> list, string name, int km, string place, DateTime date, string value)
        {
            var sections = (value ?? "").Split(';');
            var heading = string.IsNullOrEmpty(name) ? $"Km {sections[0]}" : name;
            list.Add(new CalibrationInfo { Name = heading, Date = date });
            foreach (var section in sections.Skip(1))
            {
                var colon = section.IndexOf(':');
                list.Add(new CalibrationInfo
                {
                    Name = heading,
                    Date = date,
                    DetailHeader = colon < 0 ? "" : section.Substring(0, colon + 1),
                    Detail = (colon < 0 ? section : section.Substring(colon + 1)).Trim()
                });
            }
        }
    }

    /// <summary>
    /// Text of a company or control event value (AddPrimary*/AddSecondary*): sections separated by
    /// ';', the odometer first, then the card, then further information.
    /// </summary>
    public class ControlCompanyInfo
    {
        public ControlCompanyInfo(string name, int km, string place, DateTime date, EventSubtypes subtype, string value)
        {
            var sections = (value ?? "").Split(';');
            Card = sections.Length > 1 ? ActuatorsIdentifications.IdentificationToFormattedString(sections[1], true) : "";
            Info = string.Join(" ", sections.Skip(2).Where(x => !string.IsNullOrEmpty(x)));
        }

        public string Card { get; }
        public string Info { get; }
    }
}
