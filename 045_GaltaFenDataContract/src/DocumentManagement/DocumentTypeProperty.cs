/*
 * Serializable definition of one property of a document type: its value type, owning type id,
 * internal and read-only markers and a sort position, plus constants naming its columns.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DocumentManagement
{
    [Serializable]
    [DataContract]
    public class DocumentTypeProperty
    {
        public const string IdColumn = "id";
        public const string NameColumn = "name";
        public const string TypeColumn = "type";
        public const string DocumentTypeIdColumn = "document_type_id";
        public const string IsInternalColumn = "is_internal";
        public const string IsReadOnlyColumn = "is_readonly";
        public const string InternalPropertyTypeColumn = "internal_type";
        /// <summary>
        /// The column for the Order property is named sorting, not order.
        /// </summary>
        public const string OrderColumn = "sorting";

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The same DocumentPropertyType drives DocumentTypeValue.ColumnName, which picks the typed
        /// column that holds a stored value.
        /// </summary>
        [DataMember]
        public DocumentPropertyType Type { get; set; }

        /// <summary>
        /// DocumentTypeId is a Guid that matches DocumentType.Id.
        /// </summary>
        [DataMember]
        public Guid DocumentTypeId { get; set; }

        [DataMember]
        public bool IsInternal { get; set; }

        [DataMember]
        public bool IsReadOnly { get; set; }

        [DataMember]
        public DocumentInternalPropertyType InternalPropertyType { get; set; }

        [DataMember]
        public int Order { get; set; }
    }
}
