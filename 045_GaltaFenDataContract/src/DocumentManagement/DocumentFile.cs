/*
 * Holds one stored file's id, creation time, SHA-256 hash text, encryption and preview flags and
 * raw bytes, plus constants naming its columns.
 */
using System;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.DocumentManagement
{
    public class DocumentFile
    {
        public const string IdColumn = "id";
        public const string HashColumn = "hash";
        public const string DateCreatedColumn = "date_created";
        public const string IsEncryptedColumn = "is_encrypted";
        public const string FileDataColumn = "file_data";
        public const string IsPreviewableColumn = "is_previewable";

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public DateTimeOffset DateCreated { get; set; }

        /// <summary>
        /// The hash is carried as text, and nothing in this class computes it or checks it against
        /// FileData.
        /// </summary>
        [DataMember]
        public string Sha256Hash { get; set; }

        [DataMember]
        public bool IsEncrypted { get; set; }

        [DataMember]
        public bool IsPreviewable { get; set; }

        [DataMember]
        public byte[] FileData { get; set; }
    }
}
