/*
 * A serializable Text and Value pair whose Value is an unsigned 16-bit number.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class ParsedState
    {
        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public ushort Value { get; set; }
    }
}
