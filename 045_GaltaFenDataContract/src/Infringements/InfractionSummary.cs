/*
 * Serializable aggregate of infractions for one driver and day, identified by law number, article,
 * severity class and index and LawCategory, with a Count; WidgetInfractionData carries a list of
 * these.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Infringements
{
    #nullable enable
    [Serializable]
    [DataContract]
    public class InfractionSummary
    {
        [DataMember] public long DriverId { get; set; }
        [DataMember] public DateTime DayDate { get; set; }

        /// <summary>
        /// Law data - groups same violation
        /// </summary>
        [DataMember] public int LawNumber { get; set; }

        /// <summary>
        /// Law data - Schwere
        /// </summary>
        [DataMember] public string? SeverityClass { get; set; }

        [DataMember] public int SeverityIndex { get; set; }

        [DataMember] public int ArticleNumber { get; set; }

        /// <summary>
        /// Count is a plain int, and nothing here keeps it positive.
        /// </summary>
        [DataMember] public int Count { get; set; }

        [DataMember] public LawCategory LawCategory { get; set; }

        [DataMember] public string? LawArticle { get; set; }
    }
}
