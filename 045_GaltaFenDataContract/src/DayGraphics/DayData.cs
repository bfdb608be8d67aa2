/*
 * Extends a DayActivity span with its bar-graph activity type, optional drawing flags and a
 * relative height, and adds these to the base text form.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DayGraphics
{
    [Serializable]
    [DataContract]
    public class DayData : DayActivity
    {
        [DataMember]
        public BarGraphActivityType ActivityType { get; set; }

        [DataMember]
        public bool? IsManual { get; set; }

        [DataMember]
        public bool? IsNoCard { get; set; }

        [DataMember]
        public bool? IsInShift { get; set; }

        [DataMember]
        public bool? IsHalfHeight { get; set; }

        /// <summary>
        /// IsHashed and RelativeHeight carry no DataMember, so DataContractSerializer leaves them
        /// out and they arrive unset on the receiving side.
        /// </summary>
        public bool? IsHashed { get; set; }

        public int RelativeHeight { get; set; }

        public override string ToString()
        {
            // A flag's name is appended only when it is true, and null counts as false. IsNoCard
            // is not printed, and the colour pair is written a second time after the base text.
            return base.ToString() +
                string.Format(" {0}", ActivityType) + (IsManual ?? false ? " IsManual" : "") + (IsInShift ?? false ? " IsInShift" : "") + (IsHalfHeight ?? false ? " IsHalfHeight" : "") + (IsHashed ?? false ? " IsHashed" : "") + " a rgb:" + ((ArgbColor >> 24) & 0xFF).ToString("X2") + " " + (ArgbColor & 0xFFFFFF).ToString("X6");
        }
    }
}
