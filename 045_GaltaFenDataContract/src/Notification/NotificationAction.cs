/*
 * Describes how a notification is sent out: to a group, to listed system groups, to the driver or
 * to a custom address. It uses a notification template, or a summary template when only a summary
 * is wanted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace GaltaFen.DataContract.Notification
{
    [Serializable]
    [DataContract]
    public class NotificationAction
    {
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public bool SendOnlyWhenInfringement { get; set; }
        /// <summary>
        /// Required only fails for null values, so on a bool or int it always passes. A false or
        /// zero value here is accepted.
        /// </summary>
        [DataMember]
        [Required]
        public bool SendToGroup { get; set; }
        [DataMember]
        [Required]
        public bool SendToSystemGroup { get; set; }
        /// <summary>
        /// On a list, Required rejects a null list, but an empty list passes.
        /// </summary>
        [DataMember]
        [Required]
        public List<long> SystemGroups { get; set; }
        [DataMember]
        public List<long> SystemGroupNotificationTypes { get; set; }
        [DataMember]
        [Required]
        public bool SendToDriver { get; set; }
        [DataMember]
        public string CustomEmail { get; set; }
        [DataMember]
        [Required]
        public int NotificationTemplateId { get; set; }
        [DataMember]
        public bool SummaryOnly { get; set; }
        [DataMember]
        public int SummaryNotificationTemplateId { get; set; }
    }
}
