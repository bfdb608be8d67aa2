/*
 * Holds one value in a notification group, stored in its own table and tied to the group by
 * NotificationGroupId.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace GaltaFen.DataContract.Notification
{
    [Serializable]
    [DataContract]
    public class NotificationGroupItem
    {
        public const string TableName = "t_notification_group_item";
        public const string IdColumn = "Id";
        public const string NotificationGroupIdColumn = "NotificationGroupId";
        public const string ValueColumn = "Value";

        [DataMember]
        [Key]
        [Required]
        public long Id { get; set; }
        [DataMember]
        [Required]
        public long NotificationGroupId { get; set; }
        /// <summary>
        /// Value may hold up to 2000 characters. Required rejects null, empty and whitespace-only
        /// values.
        /// </summary>
        [DataMember]
        [Required]
        [StringLength(2000)]
        public string Value { get; set; }
    }
}
