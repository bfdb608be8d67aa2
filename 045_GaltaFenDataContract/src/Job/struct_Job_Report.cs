/*
 * Value type that carries a report job's full set of settings between processing steps. It covers
 * the requesting user, the period, card or chassis, the report and its layout and output options,
 * id lists, the output target, notification and origin. Everything is a public field filled by one
 * constructor whose trailing parameters are optional, so callers may pass only the first
 * twenty-four arguments. Output type, grouping and time format are stored as ints here, while
 * OriginSource and JobType keep their enum types.
 */
using System;
using System.Collections.Generic;
using GaltaFen.DataContract.Job.Enums;
using GaltaFen.DataContract.Notification;
using GaltaFen.DataContract.Report.Enums;

namespace GaltaFen.DataContract.Job
{
    /// <summary>
    /// Class responsible to transport job plan setting from database to database processing for report types that are no finished yet. 
    /// </summary>
    [Serializable]
    public struct struct_Job_Report
    {
        public string tplus_user;
        public string tplus_passd;
        public DateTime period_from;
        public DateTime period_to;
        public string card_id, chassis_id;
        public int report_id;
        public string guid;
        public bool show_details;
        public bool show_infringements;
        public string language_id;
        public string partner_logo_url;
        public int count_retries;
        public string status_url;
        public bool job_failed;
        public bool pageBreak;
        public bool expanded;
        /// <summary>
        /// Declared among the early fields but set from the last constructor parameter, which
        /// defaults to false.
        /// </summary>
        public bool IgnoreDriversWithoutInfringements;
        /// <summary>
        /// reportOutputType, groupingType and time_format are plain ints, not the ReportOutputType,
        /// Grouping and TimeFormat enums that JobReportTPR uses.
        /// </summary>
        public int reportOutputType;
        public int groupingType;
        public string options;
        public int time_format;
        public bool newReportPerItem;
        public bool filter_already_delivered_infringements;
        public string personal_id;
        /// <summary>
        /// The three id lists are null, not empty, when their arguments are omitted, so readers
        /// must allow for null.
        /// </summary>
        public List<long> GroupList;
        public List<long> driverList;
        public List<long> vehicList;
        /// <summary>
        /// Defaults to an empty string, not null, when the argument is omitted.
        /// </summary>
        public string connectionString;
        public bool outputinDB;
        public NotificationAction NotificationAction;
        public OriginSource OriginSource;
        public Guid CustomerDatabaseId;
        public bool JobPlanExpert;
        public JobType JobType;

        /// <summary>
        /// Copies each parameter into its field. From groupList onward all parameters are optional:
        /// the lists default to null, output_in_db to false, connectionstring to empty,
        /// notification_action to null, originSource to Undefined, customerDatabaseId to new
        /// Guid(), jobPlanExpert to false, jobType to AdHocReport and
        /// ignoreDriversWithoutInfringements to false. For example, a call with exactly the first
        /// twenty-four arguments builds an ad hoc report job with no id lists and no database
        /// output.
        /// </summary>
        public struct_Job_Report(string tplus_user,
                                 string tplus_password,
                                 DateTime period_from,
                                 DateTime period_to,
                                 string card_id,
                                 string chassis_id,
                                 int report_id,
                                 string guid,
                                 string language_id,
                                 string partner_logo_url,
                                 bool show_details,
                                 bool show_infringements,
                                 int count_retries,
                                 string status_url,
                                 bool job_failed,
                                 bool pageBreak,
                                 bool expanded,
                                 int reportOutputType,
                                 int groupingType,
                                 string options,
                                 int timeFormat,
                                 bool newReportPerItem,
                                 bool filterAlreadyDeliveredInfringements,
                                 string personal_id,
                                 List<long> groupList = null,
                                 List<long> driverList = null,
                                 List<long> vehicleList = null,
                                 bool output_in_db = false,
                                 string connectionstring = "",
                                 NotificationAction notification_action = null,
                                 OriginSource originSource = OriginSource.Undefined,
                                 Guid customerDatabaseId = new Guid(),
                                 bool jobPlanExpert = false,
                                 JobType jobType = JobType.AdHocReport,
                                 bool ignoreDriversWithoutInfringements = false)
        {
            this.tplus_user = tplus_user;
            // The password parameter is stored in the field tplus_passd.
            this.tplus_passd = tplus_password;
            this.period_from = period_from;
            this.period_to = period_to;
            this.card_id = card_id;
            this.chassis_id = chassis_id;
            this.report_id = report_id;
            this.guid = guid;
            // The signature puts language_id and partner_logo_url before show_details and
            // show_infringements, the reverse of the field order, so positional callers must
            // follow the signature.
            this.language_id = language_id;
            this.partner_logo_url = partner_logo_url;
            this.show_details = show_details;
            this.show_infringements = show_infringements;
            this.count_retries = count_retries;
            this.status_url = status_url;
            this.job_failed = job_failed;
            this.pageBreak = pageBreak;
            this.expanded = expanded;
            this.reportOutputType = reportOutputType;
            this.groupingType = groupingType;
            this.options = options;
            // timeFormat and filterAlreadyDeliveredInfringements map to fields with different
            // names, time_format and filter_already_delivered_infringements.
            this.time_format = timeFormat;
            this.newReportPerItem = newReportPerItem;
            this.filter_already_delivered_infringements = filterAlreadyDeliveredInfringements;
            this.personal_id = personal_id;
            this.GroupList = groupList;
            this.driverList = driverList;
            this.vehicList = vehicleList;
            // connectionstring comes after output_in_db in the signature but is assigned first
            // here. Each assignment stands alone, so the order does not matter.
            this.connectionString = connectionstring;
            this.outputinDB = output_in_db;
            this.NotificationAction = notification_action;
            this.OriginSource = originSource;
            this.CustomerDatabaseId = customerDatabaseId;
            this.JobPlanExpert = jobPlanExpert;
            this.JobType = jobType;
            this.IgnoreDriversWithoutInfringements = ignoreDriversWithoutInfringements;
        }
    }
}
