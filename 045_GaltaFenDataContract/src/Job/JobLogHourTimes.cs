/*
 * Serializable per-hour timing record with three ints: waiting for pick, report generation and
 * full time. The class neither relates these values to each other nor fixes their unit.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class JobLogHourTimes
    {
        [DataMember]
        public int Hour { get; set; }

        [DataMember]
        public int WaitingForPick { get; set; }

        [DataMember]
        public int GeneratingReport { get; set; }

        [DataMember]
        public int FullTime { get; set; }
    }
}
