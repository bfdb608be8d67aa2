/*
 * Holds when a rest ends, its TimeSpan duration and a separate integer period duration, with no
 * link enforced between the two durations.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DayGraphics
{
    public class DayRestEnd
    {
        [DataMember]
        public DateTime End { get; set; }

        [DataMember]
        public TimeSpan Duration { get; set; }

        [DataMember]
        public int PeriodDuration { get; set; }
    }
}
