/*
 * Links a user to a group with its own link id, the group name and an active flag; unlike the
 * driver and vehicle links it has no path or access value.
 */
using System;
using System.Runtime.Serialization;
namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract()]
    public class TachoUserGroup
    {

        [DataMember()]
        public long GroupId { get; set; }
       
        [DataMember()]
        public long UserId { get; set; }


        [DataMember()]
        public string Name { get; set; }


        [DataMember()]
        public long UserGroupId { get; set; }

        [DataMember()]
        public bool Active { get; set; }
    }
}
