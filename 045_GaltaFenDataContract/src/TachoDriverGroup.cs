/*
 * Links one driver to one group, with its own link id, the group's name and full path, an int
 * access value and active and linked flags.
 */
using System;
using System.Runtime.Serialization;
namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract()]
    public class TachoDriverGroup
    {

        [DataMember()]
        public long GroupId { get; set; }
        [DataMember()]
        public string FullPath { get; set; }
        [DataMember()]
        public string Name { get; set; }
        [DataMember()]
        public long DriverId { get; set; }
        [DataMember()]
        public long DriverGroupId { get; set; }
        [DataMember()]
        public int Access { get; set; }
        [DataMember()]
        public bool Active { get; set; }

        [DataMember()]
        public bool Linked { get; set; }

    }
}
