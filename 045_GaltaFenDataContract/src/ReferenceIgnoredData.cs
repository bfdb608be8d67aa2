/*
 * Links one ignored-data entry to a reference by ReferenceId and records the reason. NodeId and
 * Day are nullable and may be unset, and each property has a matching column-name constant.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class ReferenceIgnoredData
    {
        public const string ReferenceIdColumn = "reference_id";

        public const string NodeIdColumn = "node_id";

        public const string DayColumn = "day";

        public const string ErrorTypeColumn = "error_type";

        [DataMember]
        public Int64 ReferenceId { get; set; }

        [DataMember]
        public Int32? NodeId { get; set; }

        [DataMember]
        public DateTime? Day { get; set; }

        [DataMember]
        public IgnoredDataReason ErrorType { get; set; }
    }
}
