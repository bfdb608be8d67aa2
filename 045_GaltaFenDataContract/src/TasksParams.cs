/*
 * Carries the options for building the task schedule. These cover warn and missed day thresholds
 * per topic, time zone and date anchors, and user, group, driver and vehicle filters. They also
 * include source switches and many Show flags. The class defines the two enums the task classes
 * share: TaskScheduleStatus, a flags enum of Skip, Ok, Warn and Missed, and TaskType for driver,
 * vehicle or company. Tasks and TaskStatusLine reach these through a static using.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [DataContract]
    [Serializable]
    public class TasksParams
    {
        /// <summary>
        /// Every threshold member is a plain int that defaults to 0 when unset. Nothing here checks
        /// that the values are positive or that a warn count relates to a missed count.
        /// </summary>
        [DataMember]
        public int WarnUpToAfterLeaveMonths { get; set; }

        [DataMember]
        public int DriverWarnDays { get; set; }

        [DataMember]
        public int DriverMissedDays { get; set; }

        [DataMember]
        public int DriverWarnValidDays { get; set; }

        [DataMember]
        public int LicenseWarnDays { get; set; }

        [DataMember]
        public int LicenseMissedDays { get; set; }

        [DataMember]
        public int DrvLicExpiryWarnDays { get; set; }

        [DataMember]
        public int BKFQCardExpirationDateWarnDays { get; set; }      

        [DataMember]
        public int DocumentExpirationWarnDays { get; set; }          

        [DataMember]
        public int VehicleWarnDays { get; set; }

        [DataMember]
        public int VehicleMissedDays { get; set; }

        [DataMember]
        public int VehicleWarnValidDays { get; set; }

        [DataMember]
        public int CompanyCardWarnDays { get; set; }

        [DataMember]
        public int CompanyCardMissedDays { get; set; }

        [DataMember]
        public DateTime Retain { get; set; }

        [DataMember]
        public string Sql { get; set; }

        [DataMember]
        public bool Reload { get; set; }

        [DataMember]
        public bool ShowUtc { get; set; }

        [DataMember]
        public string TimeZoneId { get; set; } // For example: "Central European Standard Time"

        /// <summary>
        /// An int held beside the TimeZoneId string, and this class does not keep the two
        /// consistent.
        /// </summary>
        [DataMember]
        public int Timezone { get; set; }

        [DataMember]
        public long UserId { get; set; }

        /// <summary>
        /// Not nullable, so an unset group id arrives as 0.
        /// </summary>
        [DataMember]
        public long GroupId { get; set; }

        /// <summary>
        /// Driver and vehicle can each be given as one nullable id or as a list, and this class
        /// does not decide which one applies when both are set.
        /// </summary>
        [DataMember]
        public long? DriverId { get; set; }

        [DataMember]
        public List<long> DriverIdList { get; set; }

        [DataMember]
        public long? VehicleId { get; set; }

        [DataMember]
        public List<long> VehicleIdList { get; set; }

        [DataMember]
        public string GroupFilterCondition { get; set; } //A Groups törzsben lévő létező csoportok között, akár alcsoportokon át. (LIKE jobb tagjában: "(" és ")" közé téve, |-el elválasztva)

        [DataMember]
        public string ParentList { get; set; } //A UserParents-ben lévő létező csoportok között, akár alcsoportokon át. (LIKE jobb tagjában: "(" és ")" közé téve, |-el elválasztva)

        [DataMember]
        public DateTime? DriverVerifyStart { get; set; }

        [DataMember]
        public DateTime? DriverVerifyEnd { get; set; }

        [DataMember]
        public DateTime? Today { get; set; }

        [DataMember]
        public DateTime? AwgStart { get; set; }

        [DataMember]
        public bool FromCard { get; set; }

        [DataMember]
        public bool FromDisc { get; set; }

        [DataMember]
        public bool FromTima { get; set; }

        [DataMember]
        public bool FromManual { get; set; }

        [DataMember]
        public bool Info { get; set; }

        [DataMember]
        public bool Warn { get; set; }

        [DataMember]
        public bool Parsed { get; set; }

        [DataMember]
        public bool ParseError { get; set; }

        [DataMember]
        public bool FirstRefEvent { get; set; }

        [DataMember]
        public bool LastRefEvent { get; set; }

        [DataMember]
        public bool Gap { get; set; }

        [DataMember]
        public bool SaldoValid { get; set; }

        [DataMember]
        public bool ArvEveningWork { get; set; }

        [DataMember]
        public bool ArvNightBorderWork { get; set; }

        [DataMember]
        public bool ArvNightWork { get; set; }

        [DataMember]
        public bool Verified { get; set; }

        [DataMember]
        public bool EventChanged { get; set; }

        [DataMember]
        public bool SupplChanged { get; set; }

        [DataMember]
        public bool ConfigChanged { get; set; }

        [DataMember]
        public bool VerifyChangeMask { get; set; }

        [DataMember]
        public bool IsNotPaid { get; set; }

        [DataMember]
        public bool ShowDriverMask { get; set; }

        [DataMember]
        public bool ShowDriverArchive { get; set; }

        [DataMember]
        public bool ShowDriverRenew { get; set; }

        [DataMember]
        public bool ShowDriverArchiveGaps { get; set; }

        [DataMember]
        public bool ShowDrvlicexpiry { get; set; }

        /// <summary>
        /// Initialised to true, but DataContractSerializer builds the object without running
        /// constructors or initialisers. So if the incoming data omits this member, it comes out
        /// false, and the same holds for ShowDrvBkfqModulesTodo, UniqueVehicles and UniqueDrivers.
        /// </summary>
        [DataMember]
        public bool ShowDrvBkfqCardExpiry { get; set; } = true;

        [DataMember]
        public bool ShowDrvBkfqModulesTodo { get; set; } = true;

        [DataMember]
        public bool ShowExpiringDocuments { get; set; }

        [DataMember]
        public bool ShowDriverVerifyMask { get; set; }

        [DataMember]
        public bool ShowDriverVerify { get; set; }

        [DataMember]
        public bool ShowDriverVerifyChanged { get; set; }

        [DataMember]
        public bool ShowDriverVerifyGaps { get; set; }

        [DataMember]
        public bool ShowDriverWeekAverage { get; set; }

        [DataMember]
        public bool ShowDriverLicenseControl { get; set; }

        [DataMember]
        public bool ShowVehicleMask { get; set; }

        [DataMember]
        public bool ShowVehicleArchive { get; set; }

        [DataMember]
        public bool ShowVehicleArchiveGaps { get; set; }

        [DataMember]
        public bool ShowVehicleCalibration { get; set; }

        [DataMember]
        public bool ShowVehicleCompanyLocks { get; set; }

        [DataMember]
        public bool ShowCompanyMask { get; set; }

        [DataMember]
        public bool ShowCompany { get; set; }

        [DataMember]
        public bool GroupResults { get; set; }

        /// <summary>
        /// Uses the same flags enum, so it reads as Skip when unset.
        /// </summary>
        [DataMember]
        public TaskScheduleStatus SyncDriverDataGapStatus { get; set; }

        [DataMember]
        public TaskScheduleStatus SyncDriverCardExpiringStatus { get; set; }

        /// <summary>
        /// May be null as well as empty.
        /// </summary>
        [DataMember]
        public List<long> SyncResponsibleUserIds { get; set; }

        [DataMember]
        public bool UniqueVehicles { get; set; } = true;

        [DataMember]
        public bool UniqueDrivers { get; set; } = true;

        /// <summary>
        /// Has no [DataMember], so DataContractSerializer neither sends nor reads it, and it only
        /// holds a value on a side that sets it.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Each value is a distinct bit, so values combine; for example, Ok | Warn gives 3. Because
        /// Skip is 0, HasFlag(Skip) is true for every value, so Skip has to be tested with
        /// equality.
        /// </summary>
        [Flags]
        public enum TaskScheduleStatus
        {
            Skip = 0,
            Ok = 1,
            Warn = 2,
            Missed = 4
        }

        /// <summary>
        /// With no explicit values these are Driver = 0, Vehicle = 1 and Company = 2, so an unset
        /// TaskType reads as Driver.
        /// </summary>
        public enum TaskType
        {
            Driver,
            Vehicle,
            Company
        }
    }
}
