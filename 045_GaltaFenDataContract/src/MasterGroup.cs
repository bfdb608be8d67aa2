/*
 * Describes one node of a tree of groups, drivers and vehicles as sent to a client, with its
 * parent link, path, names, counts, ids and selection, expansion and child flags.
 */
using System.Runtime.Serialization;
using System;

using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.TachoGroups;


namespace GaltaFen.DataContract
{

    [Serializable]
    [DataContract()]
    public class MasterGroup
    {
        /// <summary>
        /// Members take the default numbers 0 to 6 in declared order, e.g. Vehicle is 3, so
        /// reordering or inserting members changes the meaning of any stored number.
        /// </summary>
        public enum TachoNodeType
        {
           Group,
           AzGroup,
           Driver,
           Vehicle,
           DriverCard,
           CompanyCard,
           TachoGraph
        }

        /// <summary>
        /// Data members without a Name take the property name, so these lowercase names are what
        /// goes on the wire, and renaming a property renames its field.
        /// </summary>
        [DataMember()]
        public long? id { get; set; }


        [DataMember()]
        public long? parent { get; set; }

        [DataMember()]
        public string fullpath { get; set; }

       [DataMember()]
        public string name { get; set; }

       [DataMember()]
        public string text { get; set; }

       [DataMember()]
        public string NodeType { get; set; }

       [DataMember()]
        public int DriverCount { get; set; }


       [DataMember()]
        public int VehicleCount { get; set; }

       [DataMember()]
       public long VehicleId { get; set; }

       [DataMember()]
       public long DriverId { get; set; }



       [DataMember()]
        public bool Active { get; set; }

       [DataMember()]
        public long GroupId { get; set; }

       [DataMember()]
        public string Parentlist { get; set; }

        [DataMember()]
        public bool Selected { get; set; }

        [DataMember()]
        public bool HasChildren { get; set; }

        [DataMember()]
        public bool Expanded { get; set; }


    }
}
