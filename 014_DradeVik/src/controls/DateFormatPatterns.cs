namespace DradeVik.Windows.Forms.Controls
{
    /// <summary>
    /// Format patterns of the dates and times
    /// </summary>
    public enum DateFormatPatterns
    {
        /// <summary>
        /// Names the pattern kind only; the actual format string comes from the current culture.
        /// </summary>
        LongDate,
        LongDateTime,
        ShortDate,
        ShortDateTime
    }
}
