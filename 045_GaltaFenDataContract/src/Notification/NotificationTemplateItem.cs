/*
 * Holds one subject and body of a notification template for a given NotificationType. It is linked
 * to its template by NotificationTemplateId, and its constants give the table and column names for
 * storage.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using GaltaFen.DataContract.Notification.Enums;

namespace GaltaFen.DataContract.Notification
{
    [Serializable]
    [DataContract]
    public class NotificationTemplateItem
    {
        public const string TableName = "t_notification_template_item";
        public const string IdColumn = "Id";
        public const string NotificationTemplateIdColumn = "NotificationTemplateId";
        public const string NotificationTypeColumn = "NotificationType";
        public const string SubjectColumn = "Subject";
        public const string BodyColumn = "Body";

        [DataMember]
        [Key]
        [Required]
        public long Id { get; set; }
        [DataMember]
        [Required]
        public long NotificationTemplateId { get; set; }
        [DataMember]
        [Required]
        public NotificationType NotificationType { get; set; }
        /// <summary>
        /// Validation limits Subject to 200 characters and rejects null, empty or whitespace-only
        /// text.
        /// </summary>
        [DataMember]
        [Required]
        [StringLength(200)]
        public string Subject { get; set; }
        /// <summary>
        /// Body has Required but no StringLength, so validation sets no upper limit on its length.
        /// </summary>
        [DataMember]
        [Required]
        public string Body { get; set; }
    }
}
