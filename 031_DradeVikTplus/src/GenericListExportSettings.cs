using System.Reflection;

namespace DradeVik.Tplus
{
    /// <summary>
    /// How GenericListExport finds the properties of the listed objects and writes dates and
    /// durations. A column's own Format, where one is given, comes before these formats.
    /// </summary>
    public class GenericListExportSettings
    {
        /// <summary>
        /// The properties that become columns when no columns are named, and through which named
        /// columns are looked up.
        /// </summary>
        public BindingFlags ObjectPropertiesBindingFlags { get; set; } = BindingFlags.Instance | BindingFlags.Public;

        /// <summary>
        /// Format of DateTime values, for example "dd.MM.yyyy HH:mm"; null writes them in the
        /// culture's general form.
        /// </summary>
        public string DateTimeFormat { get; set; }

        /// <summary>
        /// Format of TimeSpan values: a TimeSpan format ("hh\:mm"), or with TimeSpanTotalInMinutes or
        /// TimeSpanTotalInHours a number format for the total ("0000" writes 90 minutes as "0090").
        /// </summary>
        public string TimeSpanFormat { get; set; }

        /// <summary>
        /// Writes a TimeSpan as its total minutes; comes before TimeSpanTotalInHours.
        /// </summary>
        public bool TimeSpanTotalInMinutes { get; set; }

        /// <summary>
        /// Writes a TimeSpan as its total hours.
        /// </summary>
        public bool TimeSpanTotalInHours { get; set; }
    }
}
