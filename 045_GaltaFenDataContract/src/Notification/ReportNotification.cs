/*
 * Bundles what a notification about one report result needs: the customer database, the
 * NotificationAction to apply, item counts, group, driver and vehicle identity, the driver's
 * contact details, the report period, and the job and file names.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Job;

namespace GaltaFen.DataContract.Notification
{
    [Serializable]
    [DataContract]
    public class ReportNotification
    {
        [DataMember]
        public Guid CustomerDatabaseId { get; set; }
        /// <summary>
        /// This is a string here, whereas ReportNotificationMessage types ReportResultId as a Guid,
        /// so passing the value between them needs a conversion.
        /// </summary>
        [DataMember]
        public string ReportResultId { get; set; }
        [DataMember]
        public NotificationAction NotificationAction { get; set; }
        /// <summary>
        /// ItemsCount is a struct, so Counter is never null, but its two nullable ints can still be
        /// null.
        /// </summary>
        [DataMember]
        public ItemsCount Counter { get; set; }
        [DataMember]
        public long GroupId { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public long DriverId { get; set; }
        [DataMember]
        public long VehicleId { get; set; }
        [DataMember]
        public string DriverCardId { get; set; }
        [DataMember]
        public string DriverEmail { get; set; }
        [DataMember]
        public string DriverMobile { get; set; }
        [DataMember]
        public DateTime PeriodFromDate { get; set; }
        [DataMember]
        public DateTime PeriodToDate { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string ItemLongName { get; set; }
        [DataMember] 
        public string ReportFileName { get; set; }
    }
}
