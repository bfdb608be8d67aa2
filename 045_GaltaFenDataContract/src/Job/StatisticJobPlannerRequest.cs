/*
 * Row shape for t_statistic_jobplanner_requests, where each instance records one request. It holds
 * the partner and customer ids, the request time, an item type of DriverVehicle with the item's
 * name and identifier, the number of reports produced and their file names. The constants name
 * each column.
 */
using System;
using System.Runtime.Serialization;
using GaltaFen.DataContract.CommonProperties;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class StatisticJobPlannerRequest
    {
        public const string TableName = "t_statistic_jobplanner_requests";

        public const string IdColumn = "Id";
        public const string PartnerIdColumn = "PartnerId";
        public const string CustomerIdColumn = "CustomerId";
        public const string RequestUtcColumn = "RequestUtc";
        public const string ItemTypeColumn = "ItemType";
        public const string ItemNameColumn = "ItemName";
        public const string ItemIdentifierColumn = "ItemIdentifier";
        public const string ReportCountColumn = "ReportCount";
        public const string ReportFileNamesColumn = "ReportFileNames";

        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public string PartnerId { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        /// <summary>
        /// Non-nullable, so it reads as DateTime.MinValue if never set. The name says UTC, but the
        /// DateTime Kind is not enforced.
        /// </summary>
        [DataMember]
        public DateTime RequestUtc { get; set; }
        [DataMember]
        public DriverVehicle ItemType { get; set; }
        [DataMember]
        public string ItemName { get; set; }
        [DataMember]
        public string ItemIdentifier { get; set; }
        /// <summary>
        /// ReportCount and ReportFileNames are separate values. Nothing here keeps the count equal
        /// to the number of names held in the single string.
        /// </summary>
        [DataMember]
        public int ReportCount { get; set; }
        [DataMember]
        public string ReportFileNames { get; set; }
    }
}
