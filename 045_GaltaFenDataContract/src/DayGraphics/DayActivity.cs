/*
 * Serializable base record for one timed span on a day graphic, holding local and UTC bounds, a
 * packed ARGB colour, texts, a stored duration and event types. The other day-graphic span classes
 * here derive from it.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DayGraphics
{
    [Serializable]
    [DataContract]
    public class DayActivity
    {
        [DataMember]
        public DateTime Start { get; set; }
        [DataMember]
        public DateTime StartUtc { get; set; }
        [DataMember]
        public DateTime End { get; set; }
        [DataMember]
        public DateTime EndUtc { get; set; }
        [DataMember]
        public int ArgbColor { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public string DurationText { get; set; }
        [DataMember]
        public TimeSpan Duration { get; set; }
        [DataMember]
        public string EventSubType { get; set; }
        [DataMember]
        public string EventType { get; set; }

        public override string ToString()
        {
            // Start and End print in sortable form, and End minus Start prints as d.hh:mm, so a
            // 26.5-hour span shows 1.02:30; the stored Duration is not used. The colour prints as
            // its top byte and then its low 24 bits, so 0xFF336699 gives FF 336699. The & 0xFF
            // drops the sign bits that the shift copies in when that byte is above 0x7F.
            return string.Format("{0:s} - {1:s} : {2:d\\.hh\\:mm} argb:", Start, End, End - Start) + ((ArgbColor >> 24) & 0xFF).ToString("X2") + " " + (ArgbColor & 0xFFFFFF).ToString("X6");
        }
    }
}
