/*
 * Defines a notification group with a name, a purpose, a notification type and a list of items.
 * Each NotificationGroupItem points back to its group through NotificationGroupId. The constants
 * give the table and column names used for storage.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using GaltaFen.DataContract.Notification.Enums;

namespace GaltaFen.DataContract.Notification
{
    [Serializable]
    [DataContract]
    public class NotificationGroup
    {
        public const string TableName = "t_notification_group";
        public const string IdColumn = "Id";
        public const string NameColumn = "Name";
        public const string PurposeTypeColumn = "PurposeType";
        public const string NotificationTypeColumn = "NotificationType";

        [DataMember]
        [Key]
        [Required]
        public long Id { get; set; }
        /// <summary>
        /// Validation limits Name to 200 characters, and Required rejects null, empty or
        /// whitespace-only names.
        /// </summary>
        [DataMember]
        [Required]
        [StringLength(200)]
        public string Name { get; set; }
        [DataMember]
        [Required]
        public PurposeType PurposeType { get; set; }
        [DataMember]
        [Required]
        public NotificationType NotificationType { get; set; }

        /// <summary>
        /// Required rejects a null Items list, but an empty list passes validation.
        /// </summary>
        [DataMember]
        [Required]
        public List<NotificationGroupItem> Items { get; set; }
    }
}
