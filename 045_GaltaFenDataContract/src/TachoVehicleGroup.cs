/*
 * Links one vehicle to one group with its own link id, group name and path, an int access value
 * and a linked flag; unlike the driver link it has no active flag.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract()]
    public class TachoVehicleGroup
    {
        [DataMember()]
        public long GroupId { get; set; }

        [DataMember()]
        public string FullPath { get; set; }

        [DataMember()]
        public string Name { get; set; }

        [DataMember()]
        public long VehicleId { get; set; }

        [DataMember()]
        public long VehicleGroupId { get; set; }
        [DataMember()]
        public int Access { get; set; }


        [DataMember()]
        public bool Linked { get; set; }
    }


}
