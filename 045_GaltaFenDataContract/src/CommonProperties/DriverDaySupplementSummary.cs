/*
 * Holds one supplement entry as shown for a day: a short name, a colour as one Int32, numeric id,
 * type, mode and code, and a remark and value as strings.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.CommonProperties
{
    [DataContract, Serializable]
    public class DriverDaySupplementSummary //for tooltip and daysummary
    {
        [DataMember]
        public String ShortName { get; set; }

        [DataMember]
        public Int32 ArgbColor { get; set; }

        [DataMember]
        public Int32 Id { get; set; }

        [DataMember]
        public Int32 Type { get; set; }

        [DataMember]
        public Int32 Mode { get; set; }

        [DataMember]
        public Int32 Code { get; set; }

        [DataMember]
        public String Remark { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
