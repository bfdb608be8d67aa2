/*
 * Carries the values of a supplement request for one driver and user over a date range: the
 * category, an optional full SupplementTyp, and the entry's code, mode, value, remark and id. Mode
 * and Value are strings here, while DriverDaySupplementSummary holds Mode as an Int32.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Calendar;

namespace GaltaFen.DataContract.CommonProperties
{
    [DataContract, Serializable]
    public class SupplementTypeParams
    {
        [DataMember]
        public Int64 UserId { get; set; }

        [DataMember]
        public Int64 DriverId { get; set; }

        [DataMember]
        public DateTime FromDate { get; set; }

        [DataMember]
        public DateTime ToDate { get; set; }

        [DataMember]
        public SupplementsCategory SupplementsCategoryType { get; set; }

        [DataMember]
        public SupplementTyp SupplementTyp { get; set; }

        [DataMember]
        public Int32 Code { get; set; }

        [DataMember]
        public String Mode { get; set; }

        [DataMember]
        public String Value { get; set; }

        [DataMember]
        public String Remark { get; set; }

        [DataMember]
        public Int32 Id { get; set; }
    }
}
