/*
 * Job subtype for a file-based report request. It lists the report ids to build for drivers and
 * for vehicles, the URL to fetch the file from and the URL for the response, and output switches
 * such as PDF generation and one XML per PDF. It also carries the customer, partner, language and
 * time zone context.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract.Job
{
    [DataContract]
    [Serializable]
    public class JobReportFileSimple : Job
    {
        private int _daysBackFromLastEvent;

        public JobReportFileSimple()
        {
            // Tags each new instance with the SimpleFileReport job type, stored as an int in the
            // inherited Type.
            Type = (int)Enums.JobType.SimpleFileReport;
        }

        [DataMember]
        public List<int> ReportIds { get; set; }

        [DataMember]
        public List<int> VehicleReportIds { get; set; }

        [DataMember]
        public Uri FileUrl { get; set; }

        [DataMember]
        public Uri ResponseUrl { get; set; }

        [DataMember]
        public bool ShowDetails { get; set; }

        [DataMember]
        public bool ShowInfringements { get; set; }

        /// <summary>
        /// Backed by an explicit field, but the accessors only read and write it with no range
        /// check, so zero or negative values pass through unchanged.
        /// </summary>
        [DataMember]
        public int DaysBackFromLastEvent
        {
            get
            {
                return _daysBackFromLastEvent;
            }
            set
            {
                _daysBackFromLastEvent = value;
            }
        }

        [DataMember]
        public string CustomerId { get; set; }

        [DataMember]
        public string LanguageId { get; set; }

        /// <summary>
        /// Typed as a string despite its name, so no GUID format is enforced here.
        /// </summary>
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public bool IgnoreVehicleFiles { get; set; }

        [DataMember]
        public string PartnerId { get; set; }

        [DataMember]
        public string GetFileAuthorizationHeader { get; set; }

        [DataMember]
        public bool GeneratePdf { get; set; }

        [DataMember]
        public bool CreateXmlReportPerPdf { get; set; }

        /// <summary>
        /// Time zone id kept as a string. Nothing in this class checks it against TimeZoneInfo.
        /// </summary>
        [DataMember]
        public string TimeZoneInfoId { get; set; }
    }
}
