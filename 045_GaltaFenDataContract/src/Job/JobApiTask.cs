/*
 * Job subtype that describes an HTTP call to run: a URL, a method name given as a string, a
 * customer database id, and separate notification actions for success and failure.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Notification;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class JobApiTask : Job
    {
        public JobApiTask()
        {
            // Tags each new instance as an API task by storing the JobType.ApiTask value, cast to
            // int, in the inherited Type.
            Type = (int)Enums.JobType.ApiTask;
        }

        [DataMember]
        public string ApiActionUrl { get; set; }

        [DataMember]
        public string ApiActionHttpMethod { get; set; }

        [DataMember]
        public Guid CustomerDatabaseId { get; set; }

        [DataMember]
        public NotificationAction SuccessNotificationAction { get; set; }

        [DataMember]
        public NotificationAction FailNotificationAction { get; set; }
    }
}
