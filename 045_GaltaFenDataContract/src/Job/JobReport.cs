/*
 * Carries the settings of one report job between processes: the reporting period, the groups,
 * drivers and vehicles to cover, output target and delivery options. It extends Job and sets the
 * inherited Type in its constructor. Only members marked DataMember are written by
 * DataContractSerializer, and Json.NET also honours those markers on a DataContract class.
 * Unmarked members stay local to the instance that set them.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GaltaFen.DataContract.CommonProperties;
using GaltaFen.DataContract.Notification;
using GaltaFen.DataContract.Report.Enums;

namespace GaltaFen.DataContract.Job
{
    [Serializable]
    [DataContract]
    public class JobReport : Job, INotifyPropertyChanged
    {
        public JobReport()
        {
            // DataContractSerializer does not run constructors, so this value applies to instances
            // built with new, not to ones it deserializes.
            Type = 11;
        }

        [DataMember] public string Guid { get; set; }

        [DataMember] public int MonthsFrom { get; set; }

        [DataMember] public int MonthsFromShift { get; set; }

        [DataMember] public int MonthsTo { get; set; }

        [DataMember] public int MonthsToShift { get; set; }

        [DataMember] public int WeeksFrom { get; set; }

        [DataMember] public int WeeksFromShift { get; set; }

        [DataMember] public int WeeksTo { get; set; }

        [DataMember] public int WeeksToShift { get; set; }

        /// <summary>
        /// Both period bounds start at DateTime.MinValue, the same as default(DateTime), until a
        /// caller or deserializer assigns them.
        /// </summary>
        private DateTime _periodDatetimeFrom = DateTime.MinValue;
        [DataMember] public DateTime PeriodDatetimeFrom
        {
            get { return _periodDatetimeFrom; }
            set { _periodDatetimeFrom = value; }
        }

        private DateTime _periodDatetimeTo = DateTime.MinValue;
        [DataMember] public DateTime PeriodDatetimeTo
        {
            get { return _periodDatetimeTo; }
            set { _periodDatetimeTo = value; }
        }


        [DataMember] public string PartnerLogoUrl { get; set; }

        [DataMember] public string FileName { get; set; }

        [DataMember] public bool FilterAlreadyDeliveredInfris { get; set; }


        [DataMember] public string OutputPath { get; set; }

        [DataMember] public bool OutputInDb { get; set; }


        /// <summary>
        /// Lacking DataMember and marked JsonIgnore, the connection string never leaves the process
        /// through either serializer, so each receiver must set it again.
        /// </summary>
        [JsonIgnore]
        public string ConnectionString { get; set; }

        [DataMember]
        public System.Guid CustomerDatabaseId { get; set; }

        [DataMember] 
        public OriginSource OriginSource { get; set; }

        /// <summary>
        /// ReportType and ItemType have no DataMember, so both serializers drop them and they
        /// arrive at their defaults.
        /// </summary>
        public ReportType ReportType { get; set; }

        public DriverVehicle ItemType { get; set; }

        [DataMember] public int ReportId { get; set; }

        [DataMember] public int? ReportConfigurationId { get; set; }
        /// <summary>
        /// These lists have no initializer and stay null until assigned or deserialized, so readers
        /// must handle null as well as empty.
        /// </summary>
        [DataMember] public List<long> GroupList { get; set; }
        [DataMember] public List<long> DriverList { get; set; }
        [DataMember] public List<long> VehicleList { get; set; }

        [DataMember]
        public Dictionary<long, KeyValuePair<string, string>> DriverListWithPersonalIdCardNr { get; set; }

        [DataMember] public bool IsExcludeGroupList { get; set; }

        [DataMember] public bool NewReportPerItem { get; set; }

        [DataMember] public bool NewReportForEachGroup { get; set; }

        [DataMember] public bool WithInactive { get; set; }

        [DataMember] public bool SkipMirrored { get; set; }

        [DataMember] public string Options { get; set; }

        [DataMember] public bool ShowQRCodeWithFilename { get; set; }

        [DataMember] public bool CreateXmlReportPerPdf { get; set; }

        [DataMember] public NotificationAction NotificationAction { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
