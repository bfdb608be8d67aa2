/*
 * A serializable data contract in which every property is marked [DataMember]. Six of the
 * properties are strings and three are ints.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract]
    public class GroupTreeView
    {
        [DataMember]
        public String Id { get; set; }

        [DataMember]
        public String Pi { get; set; }

        [DataMember]
        public String Na { get; set; }

        [DataMember]
        public String Nt { get; set; }

        [DataMember]
        public int Hc { get; set; }

        [DataMember]
        public int Ol { get; set; }

        [DataMember]
        public int Dl { get; set; }

        [DataMember]
        public String Pl { get; set; }

        [DataMember]
        public String Fp { get; set; }
    }
}
