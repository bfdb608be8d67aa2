/*
 * Serializable record of one stored document: its file, group, type values, expiry, and the
 * driver, vehicle or group that owns it, plus string constants naming its columns. Two computed
 * properties, EntityType and EntityId, read the three nullable owner ids in a fixed priority.
 * Neither is a data member, so only the raw ids travel with the contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DocumentManagement
{
    [Serializable]
    [DataContract]
    public class Document
    {
        /// <summary>
        /// The column-name constants are plain strings and no code in this class ties them to the
        /// properties, so renaming one side does not update the other.
        /// </summary>
        public const string IdColumn = "id";
        public const string FileIdColumn = "file_id";
        public const string DocumentGroupColumn = "document_group_id";
        public const string NameColumn = "name";
        public const string IxDriverColumn = "ix_driver";
        public const string IxVehicleColumn = "ix_vehicle";
        public const string IxGroupColumn = "ix_group";
        public const string MinAccessMaskColumn = "min_access_mask";
        public const string UploadedByColumn = "uploaded_by";
        public const string DateCreatedColumn = "date_created";
        public const string ExpirationDateColumn = "expiration_date";
        public const string TagsColumn = "tags";
        public const string DocumentTypeIdColumn = "document_type_id";
        public const string IsInternalColumn = "is_internal";
        public const string InternalTypeColumn = "internal_type";

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public DocumentFile File { get; set; }

        [DataMember]
        public long? DocumentGroupId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public long? IxDriver { get; set; }

        [DataMember]
        public long? IxVehicle { get; set; }

        [DataMember]
        public long? IxGroup { get; set; }

        [DataMember]
        public long? AccessMask { get; set; }

        [DataMember]
        public long UploadedBy { get; set; }

        [DataMember]
        public DateTime DateCreated { get; set; }

        [DataMember]
        public DateTime? ExpirationDate { get; set; }

        [DataMember]
        public Guid? DocumentTypeId { get; set; }

        [DataMember]
        public List<DocumentTypeValue> DocumentTypeValues { get; set; }

        [DataMember]
        public bool IsInternal { get; set; }

        [DataMember]
        public DocumentInternalType InternalType { get; set; }

        /// <summary>
        /// Picks the owner kind from the first non-null id, checking driver before vehicle, with
        /// group as the fallback. With IxDriver 5 and IxVehicle 42 the result is Driver. With only
        /// IxVehicle 42 it is Vehicle. With all three ids null it is still Group.
        /// </summary>
        public EntityType EntityType
        {
            get
            {
                if (IxDriver != null)
                {
                    return EntityType.Driver;
                }
                else if (IxVehicle != null)
                {
                    return EntityType.Vehicle;
                }
                else
                {
                    return EntityType.Group;
                }
            }
        }

        /// <summary>
        /// Returns the id that matches EntityType: with IxDriver null, IxVehicle 42 and IxGroup 7
        /// it gives 42. When all three ids are null, the Group branch casts a null long? and throws
        /// InvalidOperationException.
        /// </summary>
        public long EntityId
        {
            get
            {
                switch (EntityType)
                {
                    case EntityType.Driver: return (long)IxDriver;
                    case EntityType.Vehicle: return (long)IxVehicle;
                    case EntityType.Group: return (long)IxGroup;
                    default:
                        return -1;
                }
            }
        }

        /// <summary>
        /// The empty-string default applies only when the object is constructed.
        /// DataContractSerializer does not run initializers, so a payload without Tags yields null.
        /// </summary>
        [DataMember]
        public string Tags { get; set; } = string.Empty;
    }
}
