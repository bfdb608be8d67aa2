using TachoPlus.SharedControls;

namespace ExportCommons.ExportStructures
{
    /// <summary>
    /// Presento Buchungsarten nach Headerbeschreibung, Seite 2
    /// </summary>
    public enum BookingTypePresento
    {
        /// <summary>
        /// Leere Stempelung
        /// </summary>
        LeereStempelung = 0,

        /// <summary>
        /// Original + Aktiv Stempelung
        /// </summary>
        AktiveOriginaleStempelung = 1,

        /// <summary>
        /// Manuelle Stempelung
        /// </summary>
        ManuelleStempelung = 2,

        /// <summary>
        /// Gutschrifteintrag stundenweise
        /// </summary>
        GutschrifteintragStundenweise = 10,

        /// <summary>
        /// Gutschrifteintrag tageweise
        /// </summary>
        GutschrifteintragTageweise = 11
    }
}
