/*
 * Serializable record of a document group: its name, colour, the owner kinds it serves, optional
 * limits on which documents it accepts, and a document count, plus constants naming its columns.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DocumentManagement
{
    [Serializable]
    [DataContract]
    public class DocumentGroup
    {
        public const string IdColumn = "id";
        public const string NameColumn = "name";
        public const string ColorColumn = "color";
        public const string ForDriversColumn = "for_drivers";
        public const string ForVehiclesColumn = "for_vehicles";
        public const string ForGroupsColumn = "for_groups";
        public const string OnlyAllowDocumentsWithTypeIdColumn = "restrict_documents_type_id";
        public const string OnlyAllowDocumentsWithTypeColumn = "restrict_documents_type";
        public const string OnlyAllowSystemDocumentsColumn = "only_system_documents";

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// ColorString keeps the colour as text, and this class does not parse it.
        /// </summary>
        [DataMember]
        public string ColorString { get; set; }

        /// <summary>
        /// ForDrivers, ForVehicles and ForGroups mirror the three owner kinds that
        /// Document.EntityType tells apart.
        /// </summary>
        [DataMember]
        public bool ForDrivers { get; set; }

        [DataMember]
        public bool ForVehicles { get; set; }

        [DataMember]
        public bool ForGroups { get; set; }

        /// <summary>
        /// The type id and the OnlyAllowDocumentsWithType flag are separate fields. Nothing here
        /// requires the id to be set when the flag is true.
        /// </summary>
        [DataMember]
        public Guid? OnlyAllowDocumentsWithTypeId { get; set; }

        [DataMember]
        public bool OnlyAllowDocumentsWithType { get; set; }

        [DataMember]
        public bool OnlyAllowSystemDocuments { get; set; }

        /// <summary>
        /// DocumentsCount has no column constant, unlike the other members.
        /// </summary>
        [DataMember]
        public int DocumentsCount { get; set; }
    }
}
