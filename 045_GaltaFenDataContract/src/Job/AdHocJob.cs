/*
 * Describes one ad hoc report run as a serializable contract: which report and output type, for
 * which drivers, vehicles or ids and over which period, display options, language, recipients,
 * notification settings and the resulting status. Because the class carries DataContract, both
 * DataContractSerializer and Json.NET write only members marked DataMember. The JsonIgnore members
 * have no DataMember, so both serializers leave them out. The Serializable attribute still lets
 * binary serialization include every backing field.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using GaltaFen.DataContract.CommonProperties;
using GaltaFen.DataContract.Job.Enums;
using GaltaFen.DataContract.Notification;
using GaltaFen.DataContract.Report.Enums;

namespace GaltaFen.DataContract.Job
{
    [Serializable]
    [DataContract]
    public class AdHocJob
    {
        [DataMember]
        public Guid JobResultId { get; set; }

        [DataMember]
        public string ReportName { get; set; }

        [DataMember]
        public string ListOfObjects { get; set; }

        [DataMember]
        public string Creator { get; set; }

        [DataMember]
        public DateTime Created { get; set; }

        [DataMember] 
        public string RecipientList { get; set; }

        [DataMember]
        public ActionResultStatus Status { get; set; }

        [DataMember]
        public OriginSource OriginSource { get; set; }

        [DataMember]
        public List<long> IdList { get; set; }

        [DataMember]
        public List<long> DriverList { get; set; }

        [DataMember]
        public List<long> VehicleList { get; set; }

        [DataMember]
        public ReportType ReportType { get; set; }

        /// <summary>
        /// The id used by QRS to call the right report (only used by QRS)
        /// </summary>
        [DataMember]
        public int ReportId { get; set; }

        [DataMember]
        public DriverVehicle ItemType { get; set; }

        [DataMember]
        public DateTime PeriodFrom { get; set; }

        [DataMember]
        public DateTime PeriodTo { get; set; }

        [DataMember]
        public bool ShowInfringements { get; set; }

        [DataMember]
        public bool ShowDetails { get; set; }

        [DataMember]
        public bool PageBreak { get; set; }

        [DataMember]
        public bool Expanded { get; set; }

        [DataMember]
        public ReportOutputType ReportOutputType { get; set; }

        [DataMember]
        public string LanguageId { get; set; }

        [DataMember]
        public int TimeFormat { get; set; }

        /// <summary>
        /// Neither serializer writes User, Password, JobPlanExpert or StatusUrl, so after a job is
        /// deserialized these come back as null or false.
        /// </summary>
        [JsonIgnore]
        public string User { get; set; }

        [JsonIgnore]
        public string Password { get; set; }

        [JsonIgnore]
        public bool JobPlanExpert { get; set; }

        [JsonIgnore]
        public string StatusUrl { get; set; }

        /// <summary>
        /// The url used to delegate logo information
        /// </summary>
        [DataMember]
        public string PartnerLogoUrl { get; set; }

        /// <summary>
        /// Options through OutInDb are omitted in the same way, so a deserialized job has default
        /// values here, for example GroupingType 0 and OutInDb false.
        /// </summary>
        [JsonIgnore]
        public string Options { get; set; }

        [JsonIgnore]
        public int GroupingType { get; set; }

        [JsonIgnore]
        public bool NewReportPerItem { get; set; }

        [JsonIgnore]
        public string PersonalId { get; set; }

        /// <summary>
        /// When set, infringements already sent are not shown in the report result.
        /// </summary>
        [JsonIgnore]
        public bool FilterAlreadyDeliveredInfringements { get; set; }

        /// <summary>
        /// Defines which database the job shall read data from.
        /// </summary>
        [JsonIgnore]
        public string ConnectionString { get; set; }

        /// <summary>
        /// Defines if the infringements lookup shall be done in DB or on the Memory
        /// </summary>
        [JsonIgnore]
        public bool OutInDb { get; set; }

        [DataMember]
        public NotificationAction NotificationAction { get; set; }

        /// <summary>
        /// ReportNotification holds its own NotificationAction besides the one above, so a job can
        /// carry two separate actions.
        /// </summary>
        [DataMember]
        public ReportNotification ReportNotification { get; set; }

        [DataMember]
        public Guid CustomerDatabaseId { get; set; }

        [DataMember]
        public bool SummaryRead { get; set; }
        [DataMember]
        public DateTime ExportDate { get; set; }

        /// <summary>
        /// Nullable, so a job may have no group, unlike the plain long GroupId of
        /// ReportNotification.
        /// </summary>
        [DataMember]
        public long? GroupId { get; set; }
    }
}
