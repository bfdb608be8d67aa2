/*
 * Pairs a message text with a Version and a Step value in one serializable data contract.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Message
{
    [Serializable]
    [DataContract]

    public class TachoMessage
    {
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public Version Version { get; set; }
        [DataMember]
        public Step Step { get; set; } 
    }
}
