/*
 * Holds a notification ready to send: its type, the group, system group and driver recipients, the
 * subject, the body and a plain-text body, attachments, and name and value parameters for the
 * subject and body. ReportNotificationMessageParameter pairs a name with a value of any type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Notification.Enums;

namespace GaltaFen.DataContract.Notification
{
    [Serializable]
    [DataContract]
    public class ReportNotificationMessage
    {
        [DataMember]
        public NotificationType NotificationType { get; set; }
        [DataMember]
        public Guid CustomerDatabaseId { get; set; }
        [DataMember]
        public Guid ReportResultId { get; set; }
        [DataMember]
        public List<string> GroupRecipients { get; set; }
        [DataMember]
        public List<string> SystemGroupRecipients { get; set; }
        [DataMember]
        public string DriverRecipient { get; set; }
        [DataMember]
        public string Subject { get; set; }
        [DataMember]
        public string Body { get; set; }
        [DataMember]
        public string BodyPlainText { get; set; }
        [DataMember]
        public List<string> Attachments { get; set; }
        [DataMember]
        public List<ReportNotificationMessageParameter> ParametersForSubject { get; set; }
        [DataMember]
        public List<ReportNotificationMessageParameter> ParametersForBody { get; set; }

        /// <summary>
        /// Starts the recipient and parameter lists empty so callers can add to them at once.
        /// Attachments is not set here and stays null until assigned. DataContractSerializer does
        /// not run this constructor, so lists missing from its input stay null.
        /// </summary>
        public ReportNotificationMessage()
        {
            GroupRecipients = new List<string>();
            SystemGroupRecipients = new List<string>();
            ParametersForSubject = new List<ReportNotificationMessageParameter>();
            ParametersForBody = new List<ReportNotificationMessageParameter>();
        }
    }

    [Serializable]
    [DataContract]
    public class ReportNotificationMessageParameter
    {
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// Value is typed object, so data-contract serialization needs the runtime type of any
        /// non-primitive value listed as a known type.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
    }
}
