/*
 * Defines a named notification template whose items hold the subject and body for each
 * notification type. TableName and the column constants give the storage names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace GaltaFen.DataContract.Notification
{
    [Serializable]
    [DataContract]
    public class NotificationTemplate
    {
        public const string TableName = "t_notification_template";
        public const string IdColumn = "Id";
        public const string NameColumn = "Name";

        [DataMember]
        [Key]
        [Required]
        public long Id { get; set; }
        [DataMember]
        [Required]
        [StringLength(200)]
        public string Name { get; set; }

        /// <summary>
        /// Required stops a null Items list but not an empty one.
        /// </summary>
        [DataMember]
        [Required]
        public List<NotificationTemplateItem> Items { get; set; }
    }
}
