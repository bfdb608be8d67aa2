/*
 * Serializable record of one import event attached to a reference: who imported it, when in UTC,
 * from which ImportSource, what InfoType, the file name and free-text info.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Import.Enums;

namespace GaltaFen.DataContract.Import
{
    #nullable enable
    [Serializable()]
    [DataContract()]
    public class ReferenceImportInfo
    {
        /// <summary>
        /// TableName and the column constants use the same PascalCase spelling as the properties;
        /// UserEmail has no column constant, so these constants do not tie it to the table.
        /// </summary>
        public const string TableName = "t_references_import_info";
        public const string IdColumn = "Id";
        public const string ReferenceIdColumn = "ReferenceId";
        public const string CreatedUtcColumn = "CreatedUtc";
        public const string UserIdColumn = "UserId";
        public const string ImportSourceColumn = "ImportSource";
        public const string InfoTypeColumn = "InfoType";
        public const string FileNameColumn = "FileName";
        public const string InfoColumn = "Info";

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public long ReferenceId { get; set; }

        [DataMember]
        public DateTime CreatedUtc { get; set; }

        [DataMember]
        public long UserId { get; set; }

        [DataMember]
        public ImportSource ImportSource { get; set; }

        [DataMember]
        public InfoType InfoType { get; set; }

        [DataMember]
        public string? FileName { get; set; }

        [DataMember]
        public string? Info { get; set; }
        
        [DataMember]
        public string? UserEmail { get; set; }
    }
}
