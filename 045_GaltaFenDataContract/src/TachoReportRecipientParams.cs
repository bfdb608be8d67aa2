/*
 * Identifies a report result within a customer database and its recipients. Recipients are one
 * string rather than a list, so any splitting is left to the reader.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [DataContract]
    [Serializable]
    public class TachoReportRecipientParams
    {
        [DataMember]
        public Guid CustomerDatabaseId { get; set; }

        [DataMember]
        public Guid ReportResultId { get; set; }

        [DataMember]
        public string RecipientList { get; set; }
    }
}
