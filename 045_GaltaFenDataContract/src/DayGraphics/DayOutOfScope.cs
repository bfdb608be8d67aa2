/*
 * A DayData span that also records the start and end of the day it belongs to.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DayGraphics
{
    [Serializable]
    [DataContract]
    public class DayOutOfScope : DayData
    {
        [DataMember]
        public DateTime DayStart { get; set; }

        [DataMember]
        public DateTime DayEnd { get; set; }
    }
}
