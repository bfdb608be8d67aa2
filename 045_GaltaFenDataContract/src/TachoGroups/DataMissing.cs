/*
 * Marks one day for one Int64 id as a serializable record. Its column constants use lower-case
 * snake_case names that differ from the property names.
 */
using System;
using GaltaFen.DataContract.TachographBaseTypes.Enums;
using GaltaFen.DataContract.Utils;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TachoGroups
{
    [Serializable]
    [DataContract]
    public class DataMissing
    {
        #region Columns
        public const string EventSourceIdIdColumn = "eventsourceid_id";
        public const string DayColumn = "day";
        #endregion

        [DataMember]
        public Int64 EventSourceIdId { get; set; }
        [DataMember]
        public DateTime Day { get; set; }
    }
}
