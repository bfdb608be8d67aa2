/*
 * Row shape for t_job_notifications that ties a notification to a plan by PlanId. It holds the
 * notification both as raw bytes and as a NotificationAction object.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Notification;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class JobNotification
    {
        public const string TableName = "t_job_notifications";

        public const string IdColumn = "Id";
        public const string PlanIdColumn = "plan_id";
        public const string NotificationObjectColumn = "NotificationObject";

        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public long PlanId { get; set; }

        /// <summary>
        /// Has no [DataMember], so this byte array is left out of data contract serialization,
        /// while NotificationAction is included.
        /// </summary>
        public byte[] NotificationObject { get; set; }

        [DataMember]
        public NotificationAction NotificationAction { get; set; }
    }
}
