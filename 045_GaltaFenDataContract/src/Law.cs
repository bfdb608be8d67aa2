/*
 * A serializable Text and Value pair whose Value is a 64-bit number.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class Law
    {
        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public long Value { get; set; }
    }
}
