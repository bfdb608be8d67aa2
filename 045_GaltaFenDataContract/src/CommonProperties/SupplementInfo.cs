/*
 * Extends the day supplement summary with a long name and a duration in minutes, as
 * DayActivityInfo uses it for its per-day entries.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.CommonProperties
{
    [DataContract, Serializable]
    public class SupplementInfo : DriverDaySupplementSummary //  string ShortName,  int ArgbColor : inherited from DriverDaySupplementSummary
    {
        [DataMember]
        public String LongName { get; set; }

        [DataMember]
        public Int32 DurationInMinutes { get; set; }
    }
}
