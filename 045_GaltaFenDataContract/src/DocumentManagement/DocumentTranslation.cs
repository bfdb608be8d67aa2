/*
 * Serializable translated text for one language, tied to a document, group, type or type property
 * through nullable ids, plus constants naming its columns.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DocumentManagement
{
    [Serializable]
    [DataContract]
    public class DocumentTranslation
    {
        public const string IdColumn = "id";
        public const string LangColumn = "lang";
        public const string ValueColumn = "value";
        public const string DocumentIdColumn = "document_id";
        public const string DocumentGroupIdColumn = "document_group_id";
        public const string DocumentTypeIdColumn = "document_type_id";
        public const string DocumentTypePropertyIdColumn = "document_type_property_id";

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Lang { get; set; }

        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// The group id is a long, while the document, type and property ids are Guids, matching
        /// the Id types of those classes. This class does not require exactly one of them to be
        /// set.
        /// </summary>
        [DataMember]
        public long? DocumentGroupId { get; set; }

        [DataMember]
        public Guid? DocumentTypeId { get; set; }

        [DataMember]
        public Guid? DocumentTypePropertyId { get; set; }

        [DataMember]
        public Guid? DocumentId { get; set; }
    }
}
