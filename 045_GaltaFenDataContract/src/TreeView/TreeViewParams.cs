/*
 * Carries tree-view filter options. The two flags are false unless set, and the three group
 * strings are null unless set. Nothing here parses them.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.TreeView
{
    [Serializable]
    [DataContract]
    public class TreeViewParams 
    {
        [DataMember]
        public bool ShowInactive { get; set; }
        
        [DataMember]
        public bool ShowWithoutData { get; set; }

        [DataMember]
        public string DriversGroup { get; set; }

        [DataMember]
        public string VehicleGroup { get; set; }

        [DataMember]
        public string CompanyCardGroup { get; set; }
    }
}
