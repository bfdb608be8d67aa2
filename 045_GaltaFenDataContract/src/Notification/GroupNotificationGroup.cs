/*
 * Links a group id to a notification group and names the link table and its columns for storage.
 * GroupId and NotificationGroupId both carry Key, which together form a composite key. The GroupId
 * column is named ix_group, so its name differs from the property name.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace GaltaFen.DataContract.Notification
{
    [Serializable]
    [DataContract]
    public class GroupNotificationGroup
    {
        public const string TableName = "t_group_notification_group";
        public const string GroupIdColumn = "ix_group";
        public const string NotificationGroupIdColumn = "NotificationGroupId";

        [DataMember]
        [Key]
        [Required]
        public long GroupId { get; set; }
        [DataMember]
        [Key]
        [Required]
        public long NotificationGroupId { get; set; }

        [DataMember]
        [Key]
        [Required]
        public NotificationGroup NotificationGroup { get; set; }
    }
}
