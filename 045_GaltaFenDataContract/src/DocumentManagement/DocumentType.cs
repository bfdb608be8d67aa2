/*
 * Serializable document type with a Guid id, a name, flags for the owner kinds it applies to, and
 * an internal marker with its kind, plus constants naming its columns.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DocumentManagement
{
    [Serializable]
    [DataContract]
    public class DocumentType
    {
        public const string IdColumn = "id";
        public const string NameColumn = "name";
        public const string ForDriversColumn = "for_drivers";
        public const string ForVehiclesColumn = "for_vehicles";
        public const string ForGroupsColumn = "for_groups";
        public const string IsInternalColumn = "is_internal";
        public const string InternalTypeColumn = "internal_type";

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// These three flags line up with the driver, vehicle and group kinds of
        /// Document.EntityType.
        /// </summary>
        [DataMember]
        public bool ForDrivers { get; set; }

        [DataMember]
        public bool ForVehicles { get; set; }

        [DataMember]
        public bool ForGroups { get; set; }

        /// <summary>
        /// IsInternal and InternalType form the same pair that Document carries.
        /// </summary>
        [DataMember]
        public bool IsInternal { get; set; }

        [DataMember]
        public DocumentInternalType InternalType { get; set; }
    }
}
