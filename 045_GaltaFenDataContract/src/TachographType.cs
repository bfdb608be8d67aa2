/*
 * Pairs a display text with a ushort value, forming one entry of a tachograph type lookup.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [DataContract]
    [Serializable]
    public class TachographType
    {
        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public ushort Value { get; set; }
    }
}
