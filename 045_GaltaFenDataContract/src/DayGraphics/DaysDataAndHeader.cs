/*
 * Pairs one DayDataCollection used as a header with an array of per-day DayDataCollection entries.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DayGraphics
{
    [Serializable]
    [DataContract]
    public class DaysDataAndHeader
    {
        [DataMember]
        public DayDataCollection DayDataHeader { get; set; }

        [DataMember]
        public DayDataCollection[] DaysData { get; set; }
    }
}
