/*
 * Describes one period without a card: its start and end, drive, work, pause and presence minutes,
 * odometer readings at start and end with a distance, and an Out flag with a ratio.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.RideWithoutCard
{
    [Serializable]
    [DataContract]
    public class PeriodeWithoutCard
    {
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public int DriveTimeMinutes { get; set; }
        [DataMember]
        public int WorkTimeMinutes { get; set; }
        [DataMember]
        public int PauseTimeMinutes { get; set; }
        [DataMember]
        public int PresenceTimeMinutes { get; set; }
        [DataMember]
        public int KmBegin { get; set; }
        [DataMember]
        public int KmEnd { get; set; }
        /// <summary>
        /// Km is stored as its own value, and nothing here derives it from KmBegin and KmEnd.
        /// </summary>
        [DataMember]
        public int Km { get; set; }
        [DataMember]
        public bool Out { get; set; }
        [DataMember]
        public double OutRatio { get; set; }
    }
}
