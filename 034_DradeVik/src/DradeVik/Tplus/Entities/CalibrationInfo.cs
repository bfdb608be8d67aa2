using System;
using System.Collections.Generic;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// One display row of a vehicle unit's calibration and technical data. Rows of one block share
    /// Name and Date; the first row of a block is its heading and has no DetailHeader or Detail.
    /// </summary>
    public class CalibrationInfo
    {
        public string Name { get; set; }

        public DateTime Date { get; set; }

        public string DetailHeader { get; set; }

        public string Detail { get; set; }

        /// <summary>
        /// Adds the block kept in an event value ("heading;header;detail;header;detail..."): a
        /// heading row, then one row per header/detail pair. A non-empty name replaces the heading
        /// of the value; number (when above 0) and source are added to it.
        /// </summary>
        public static void AddInfos(List<CalibrationInfo> list, string name, int number, string source, DateTime date, string value)
        {
            var sections = (value ?? "").Split(';');
            var heading = string.IsNullOrEmpty(name) ? sections[0] : name;
            if (number > 0)
                heading = number + ". " + heading;
            if (!string.IsNullOrEmpty(source))
                heading += " " + source;

            list.Add(new CalibrationInfo { Name = heading, Date = date });
            for (int i = 1; i + 1 < sections.Length; i += 2)
            {
                list.Add(new CalibrationInfo { Name = heading, Date = date, DetailHeader = sections[i], Detail = sections[i + 1] });
            }
        }
    }
}
