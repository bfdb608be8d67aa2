/*
 * Extends DayActivity with the durations of one shift, each held as a string. No arithmetic or
 * parsing of these values happens in this class.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.DayGraphics;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class DayShift : DayActivity
    {
        [DataMember]
        public string DriveTime { get; set; }

        [DataMember]
        public string WorkTime { get; set; }

        [DataMember]
        public string PauseTime { get; set; }

        [DataMember]
        public string StandbyTime { get; set; }

        [DataMember]
        public string RestTime { get; set; }

        [DataMember]
        public string TotalWorkDriveTime { get; set; }

		[DataMember]
		public string NettoInRangeDuration { get; set; }
	}
}
