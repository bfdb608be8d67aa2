/*
 * Holds one row of a task schedule for a driver, vehicle or company. It carries the identity and
 * group, a run of event, gap, verification and lock dates, expiry dates with day counts and status
 * texts, and one TaskScheduleStatus per topic. TaskStatusLines lists the individual lines beside
 * these summary fields. Most dates and counts are nullable, so an absent value is null. Id,
 * NextDueday and Generation default to 0, the status members default to Skip, and TaskType
 * defaults to Driver.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using GaltaFen.DataContract.Enums;
using static GaltaFen.DataContract.TasksParams;

namespace GaltaFen.DataContract
{
    [DataContract]
    [Serializable]
    public class Tasks
    {
        [DataMember]
        public long Id { get; set; }

        /// <summary>
        /// Nullable here, although TasksParams.GroupId is a plain long.
        /// </summary>
        [DataMember]
        public long? GroupId { get; set; }

        [DataMember]
        public string GroupFullPath { get; set; }

        [DataMember]
        public string CompanyCardId { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string LabelDetail { get; set; }

        [DataMember]
        public DateTime? LastRef { get; set; }

        [DataMember]
        public DateTime? LastEvent { get; set; }

        /// <summary>
        /// An int kept beside the LastEvent date, and nothing in this class derives one from the
        /// other.
        /// </summary>
        [DataMember]
        public int? LastEventDay { get; set; }

        [DataMember]
        public DateTime? FirstEvent { get; set; }

        [DataMember]
        public DateTime? LastCollection { get; set; }

        [DataMember]
        public DateTime? DateStart { get; set; }

        [DataMember]
        public DateTime? DateEnd { get; set; }

        [DataMember]
        public DateTime? LastGapStart { get; set; }

        [DataMember]
        public DateTime? LastGapEnd { get; set; }

        [DataMember]
        public DateTime? LastMissingDay { get; set; }

        [DataMember]
        public DateTime? LockDate { get; set; }

        [DataMember]
        public DateTime? VerifyGapStart { get; set; }

        [DataMember]
        public DateTime? VerifyGapEnd { get; set; }

        [DataMember]
        public DateTime? VerifyLogStart { get; set; }

        [DataMember]
        public DateTime? VerifyLogEnd { get; set; }

        [DataMember]
        public DateTime? VerifyChangeStart { get; set; }

        /// <summary>
        /// These sit between the VerifyChange dates in declaration order. DataContractSerializer
        /// orders members alphabetically when no Order is given, so this placement does not change
        /// the serialized form.
        /// </summary>
        [DataMember]
        public int? LicVerifyChecks { get; set; }

        [DataMember]
        public int? LicVerifyCheckInterval { get; set; }

        [DataMember]
        public DateTime? VerifyChangeEnd { get; set; }

        [DataMember]
        public DateTime? LicVerifyLastCheck { get; set; }

        [DataMember]
        public int? LockEver { get; set; }

        [DataMember]
        public byte[] LockBy { get; set; }

        [DataMember]
        public DateTime? ExpirationDate { get; set; }

        [DataMember]
        public string CollectionExpirationStatus { get; set; }

        /// <summary>
        /// The InDays members are plain int counts held next to their dates. No date arithmetic
        /// happens here, so the sender must fill the count and the date separately.
        /// </summary>
        [DataMember]
        public int? DriverCardExpirationDateInDays { get; set; }

        [DataMember]
        public int? DriverLicenceCardExpirationDateInDays { get; set; }

        [DataMember]
        public int? DriverBkfqCardExpirationDateInDays { get; set; }

        [DataMember]
        public int? DriverBkfqModulesTodo { get; set; }

        [DataMember]
        public DateTime? DriverBkfqModulesTodoNext { get; set; }

        [DataMember]
        public short? DriverBkfqModulesTodoWarnMonths { get; set; }

        [DataMember]
        public int? DriverBkfqModulesTodoDateInDays { get; set; }

        [DataMember]
        public int? VehicleCalibrationExpirationDateInDays { get; set; }

        /// <summary>
        /// Not nullable, so an unset value arrives as 0.
        /// </summary>
        [DataMember]
        public int NextDueday { get; set; }

        [DataMember]
        public DateTime? ValidUntil { get; set; }

        [DataMember]
        public int? ValidUntilInDays { get; set; }

        [DataMember]
        public string ValidUntilStatus { get; set; }

        [DataMember]
        public DateTime? DriverLicenseExpiry { get; set; }

        [DataMember]
        public string DriverExpiryStatus { get; set; }

        [DataMember]
        public DateTime? DriverBkfqCardExpiry { get; set; }

        /// <summary>
        /// Dictionary keys are unique, so two entries with the same key cannot both be listed, and
        /// the member itself may be null.
        /// </summary>
        [DataMember]
        public Dictionary<string, DateTime> DocumentsWithExpirationDate { get; set; }

        /// <summary>
        /// Typed int? rather than TaskScheduleStatus, so the enum's values are not enforced here.
        /// </summary>
        [DataMember]
        public int? TaskMostSevereStatus { get; set; }


        [DataMember]
        public byte Generation { get; set; }

        /// <summary>
        /// TaskScheduleStatus has Skip = 0, so a status that was never set reads as Skip.
        /// </summary>
        [DataMember]
        public TaskScheduleStatus TaskStatus { get; set; }

        /// <summary>
        /// The next due collection (download) date, with NextCollectionStatus.
        /// </summary>
        [DataMember]
        public DateTime? NextCollection { get; set; }

        [DataMember]
        public TaskScheduleStatus NextCollectionStatus { get; set; }

        /// <summary>
        /// Each expiry, gap and lock topic has its own status, so one task can be Ok on one topic
        /// and Missed on another.
        /// </summary>
        [DataMember]
        public TaskScheduleStatus DriverCardExpirationDateStatus { get; set; }

        [DataMember]
        public TaskScheduleStatus DriverLicenceCardExpirationDateStatus { get; set; }

        [DataMember]
        public TaskScheduleStatus VehicleCalibrationExpirationDateStatus { get; set; }

        [DataMember]
        public TaskScheduleStatus DataGapStatus { get; set; }

        [DataMember]
        public TaskScheduleStatus VehicleCompanyLockStatus { get; set; }

        [DataMember]
        public TasksParams.TaskType TaskType { get; set; }

        /// <summary>
        /// May be null as well as empty.
        /// </summary>
        [DataMember]
        public List<TaskStatusLine> TaskStatusLines { get; set; }
    }
}
