/*
 * Exposes report-job and job-plan operations that all run against one SQL connection string. Ad
 * hoc report requests are binary-serialized, queued through JobStore, logged through JobLogLoader
 * and stored as result rows in JobResultSet. Reading results back goes through InitAdHocJob, which
 * deserializes the stored blob and derives a status from the result object and a timeout. Job
 * plans arrive as WebJobPlan objects; SaveJobPlan serializes their notification and action
 * payloads and saves them through JobPlanLoader. The disable, enable, delete-by-description and
 * login-change helpers load plans through GetJobPlans and GetFullJobPlan, then feed them back into
 * SaveJobPlan or Delete. Queue and timing statistics read t_jobs, t_jobs_split and t_jobs_log
 * directly with plain SqlCommands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Queries;
using static DradeVik.Tplus.Utils.TimeUtils;
using Tplus.JobHandlerLibrary;
using Tplus.JobPlanCreator;
using GaltaFen.DataContract;
using GaltaFen.DataContract.CommonProperties;
using GaltaFen.DataContract.Job;
using GaltaFen.DataContract.Job.Enums;
using GaltaFen.DataContract.Report.Enums;
using GaltaFen.DataContract.Utils;
using TPlus.Wrapper.Settings;
using GaltaFen.DataContract.Infringements;
using DradeVik.Tplus.Factories;
using GaltaFen.DataContract.Notification;
using ChangeUser = GaltaFen.DataContract.ChangeUser;
using Newtonsoft.Json;

namespace TPlus.Wrapper.Job
{
    /// <summary>
    /// Holds only readonly helpers built from one connection string, so calls share no mutable
    /// state beyond what the helpers themselves keep.
    /// </summary>
    public class JobWrapper
    {
        /// <summary>
        /// Queues report jobs; used by CreateAdHocJob for both first runs and reruns.
        /// </summary>
        private readonly JobStore _jobStore;
        /// <summary>
        /// Reads and deletes job result rows; the reads need the user's CommonProperties.
        /// </summary>
        private readonly MasterDataDetails _masterDataDetails;
        /// <summary>
        /// Loads, saves and deletes job plans for the plan methods below.
        /// </summary>
        private readonly JobPlanLoader _jobPlanLoader;
        /// <summary>
        /// Also passed to the JobLogLoader, SettingsWrapper and JobResultSet calls, and used to
        /// open the raw statistics queries.
        /// </summary>
        private readonly string _connectionString;

        /// <summary>
        /// Same comma-separated format as the list built in GetJobPlans, holding one empty name
        /// instead of task names, so no ApiTask plans are filtered out.
        /// </summary>
        private const string EmptyExcludeApiTasksList="";

        /// <summary>
        /// All helpers are created here from the same connection string, so every method of one
        /// instance works against one database.
        /// </summary>
        public JobWrapper(string connectionString)
        {
            _connectionString = connectionString;

            _masterDataDetails = new MasterDataDetails(connectionString);
            _jobPlanLoader = new JobPlanLoader(connectionString);
            _jobStore = new JobStore(connectionString);
        }

        public bool CreateReportJob(AdHocJob reportJob, long tachoUserId, JobType jobType)
        {
            // The generic IdList is copied into the driver or vehicle list before serialization,
            // so the stored blob and the queued job carry the list matching ItemType.
            if (reportJob.ItemType == DriverVehicle.Driver)
                reportJob.DriverList = reportJob.IdList;
            else if (reportJob.ItemType == DriverVehicle.Vehicle)
                reportJob.VehicleList = reportJob.IdList;
            else
                reportJob.IdList = reportJob.IdList;
            // A fresh JobResultId ties together the queued job, the job log entry and the result
            // row saved below.
            reportJob.JobResultId = Guid.NewGuid();
            reportJob.Created = DateTime.UtcNow;
            reportJob.OutInDb = true;
            var ms = new MemoryStream();
            var bf = new BinaryFormatter { AssemblyFormat = FormatterAssemblyStyle.Simple };
            // Serialization happens after JobResultId, Created and OutInDb are set, so the stored
            // blob already holds them; RerunReport and InitAdHocJob later read this blob back.
            bf.Serialize(ms, reportJob);

            byte[] st = null;
            // CreateAdHocJob returns true whenever it returns at all, so the result row is written
            // unless queuing throws.
            var values = CreateAdHocJob(reportJob, jobType);
            // The log entry is keyed by the same JobResultId and records the job type and UTC
            // creation time.
            new JobLogLoader(_connectionString).Save(new JobLog {
                Id = reportJob.JobResultId,
                ReportType = jobType,
                CreatedUtc = DateTime.Now.ToUniversalTime()
            });
            if (values)
            {
                // Success means SaveIntoResultJobTable returned a non-blank string; the serialized
                // request goes in as the stored AdHocJob object.
                return !string.IsNullOrWhiteSpace(JobResultSet.SaveIntoResultJobTable(ref st, 
                    reportJob.JobResultId.ToString(),
                    EnumUtils.GetDescription(ActionResultStatus.Created),
                    reportJob.ReportId,
                    reportJob.ConnectionString, 
                    ms.ToArray(),
                    tachoUserId,
                    reportJob.CustomerDatabaseId,
                    (short) reportJob.OriginSource,
                    reportJob.ReportOutputType, 
                    reportJob.GroupId));
            }
                
            return false;
        }

        /// <summary>
        /// Requeues a stored report from its serialized request, keeping its JobResultId, so the
        /// rerun fills the same result row.
        /// </summary>
        public bool RerunReport(string connectionString, Guid id, long userId)
        {
            // The settings are loaded with a fixed law label; only the user id changes between
            // calls.
            CommonProperties commonProperties = new SettingsWrapper(_connectionString, userId).LoadCommonProperties(null, Laws.EC_Label_203_2006_Germany);
            // Reads through the connectionString argument rather than the instance's own
            // connection string.
            JobResult jobResult = new MasterDataDetails(connectionString).GetJobResult(id, commonProperties);
            if (jobResult.AdHocJobObject == null)
            {
                // A result row without a stored request cannot be rerun.
                return false;
            }
            AdHocJob adHocJob = (AdHocJob) JobPlanHandler.DeserializeObjectInMemoryStream(new MemoryStream(jobResult.AdHocJobObject));
            // Auto-import reports requeue as AutoImportReport; every other origin requeues as
            // AdHocReport.
            var result = CreateAdHocJob(adHocJob, adHocJob.OriginSource == OriginSource.ImportAutoReport ? JobType.AutoImportReport : JobType.AdHocReport);
            // The creation date is reset to now in UTC, which restarts the timeout window that
            // InitAdHocJob checks.
            JobResultSet.UpdateCreationDate(connectionString, jobResult.Id, DateTime.Now.ToUniversalTime());
            return result;
        }

        public bool UpdateExportDate(string connectionString, Guid id)
        {
            return JobResultSet.UpdateExportDate(connectionString, id, DateTime.Now.ToUniversalTime());
        }

        /// <summary>
        /// Hands every field of the request, plus the job type, to JobStore.CreateJobQueued;
        /// exceptions from that call propagate to the caller.
        /// </summary>
        private bool CreateAdHocJob(AdHocJob adHocJob, JobType jobType)
        {
            _jobStore.CreateJobQueued(adHocJob.User, 
                adHocJob.Password, 
                adHocJob.PeriodFrom, 
                adHocJob.PeriodTo,
                adHocJob.ReportId, 
                adHocJob.IdList, 
                adHocJob.DriverList, 
                adHocJob.PersonalId,
                adHocJob.VehicleList, 
                adHocJob.JobResultId.ToString(), 
                adHocJob.LanguageId,
                adHocJob.PartnerLogoUrl, 
                adHocJob.ShowDetails, 
                adHocJob.ShowInfringements, 
                adHocJob.PageBreak,
                adHocJob.Expanded, 
                (int)adHocJob.ReportOutputType, 
                adHocJob.GroupingType, 
                adHocJob.Options,
                adHocJob.TimeFormat,
                adHocJob.NewReportPerItem,
                adHocJob.FilterAlreadyDeliveredInfringements,
                adHocJob.OutInDb,
                adHocJob.ConnectionString,
                adHocJob.StatusUrl, 
                adHocJob.NotificationAction,
                adHocJob.OriginSource, 
                adHocJob.CustomerDatabaseId, 
                adHocJob.JobPlanExpert,
                jobType);
            return true;
        }

        /// <summary>
        /// Lists a user's stored report requests in a date range, newest first, with status and
        /// result metadata filled in.
        /// </summary>
        public List<AdHocJob> GetJobResults(long userId, Guid customerDatabaseId, int statusCheckingTimeoutSeconds, 
            DateTime startDate, DateTime endDate, bool showAllFiles, OriginSource originSource)
        {
            var rv = new List<AdHocJob>();
            
            CommonProperties commonProperties = new SettingsWrapper(_connectionString, userId).LoadCommonProperties(null, Laws.EC_Label_203_2006_Germany);
            List<JobResult> jobResults = _masterDataDetails.GetJobResults(commonProperties, customerDatabaseId, startDate, endDate, showAllFiles, originSource);
            foreach (var jobResult in jobResults)
            {
                // Rows without a stored request are skipped.
                if(jobResult.AdHocJobObject == null) continue;

                try
                {
                    // InitAdHocJob fills jobResult.AdHocJob and returns that same object, so the
                    // add below stores the initialized job; rows that fail or return null are left
                    // out.
                    var job = InitAdHocJob(jobResult, statusCheckingTimeoutSeconds, commonProperties);
                    if(job!=null)
                        rv.Add(jobResult.AdHocJob);
                }
                catch { }
                
            }

            // Sorted by the Created value that InitAdHocJob copied from the row's creation date.
            return rv.OrderByDescending(x => x.Created).ToList();
        }

        /// <summary>
        /// Never returns null; a missing or unreadable result becomes a placeholder job with status
        /// STATUS_NO_DOWNLOAD_NO_FAIL.
        /// </summary>
        public AdHocJob GetAdHocJob(Guid id, int statusCheckingTimeoutSeconds, long userId)
        {
            CommonProperties commonProperties = new SettingsWrapper(_connectionString, userId).LoadCommonProperties(null, Laws.EC_Label_203_2006_Germany);
            JobResult jobResult = _masterDataDetails.GetJobResult(id, commonProperties);

            var rv = InitAdHocJob(jobResult, statusCheckingTimeoutSeconds, commonProperties);
            return rv ?? new AdHocJob {Status = ActionResultStatus.STATUS_NO_DOWNLOAD_NO_FAIL};
        }

        /// <summary>
        /// Deserializes the stored request and overlays the row's current values; any exception,
        /// including bad JSON in SummaryInfo, yields null.
        /// </summary>
        private AdHocJob InitAdHocJob(JobResult jobResult, int statusCheckingTimeoutSeconds, CommonProperties commonProperties)
        {
            try
            {
                if (jobResult.AdHocJobObject == null) return null;

                jobResult.AdHocJob = JobPlanHandler.DeserializeObject(jobResult.AdHocJobObject) as AdHocJob;
                if (jobResult.AdHocJob == null) return null;

                // A stored result object means the report is Generated; otherwise it is still
                // Created.
                if (jobResult.ResultObject != null)
                {
                    jobResult.AdHocJob.Status = ActionResultStatus.Generated;
                }
                else
                {
                    jobResult.AdHocJob.Status = ActionResultStatus.Created;
                }

                if (jobResult.AdHocJob.Status == ActionResultStatus.Created)
                {
                    var creationDate =
                        DateTime.SpecifyKind(jobResult.CreationDate, DateTimeKind.Unspecified);
                    // The creation date is compared with now converted to the user's time zone.
                    // For example, with a 600-second timeout, a row created at 10:00 is reported
                    // as STATUS_NO_DOWNLOAD_NO_FAIL from 10:10 on.
                    if (creationDate.AddSeconds(statusCheckingTimeoutSeconds) <=
                        DateTime.UtcNow.UtcToUserTime(commonProperties.GSettings.PaneUser.UserTimeZone))
                    {
                        jobResult.AdHocJob.Status = ActionResultStatus.STATUS_NO_DOWNLOAD_NO_FAIL;
                    }
                }

                // The row's id, creation date, output type, recipients and database id override
                // whatever the blob held; a null database id becomes Guid.Empty.
                jobResult.AdHocJob.JobResultId = jobResult.Id;
                jobResult.AdHocJob.Created =
                    DateTime.SpecifyKind(jobResult.CreationDate, DateTimeKind.Unspecified);
                jobResult.AdHocJob.ReportOutputType = jobResult.ReportOutputType;
                jobResult.AdHocJob.RecipientList = jobResult.RecipientList;
                jobResult.AdHocJob.CustomerDatabaseId = jobResult.CustomerDatabaseId ?? Guid.Empty;

                // A blank SummaryInfo gives no notification; otherwise it is parsed as JSON into a
                // ReportNotification.
                jobResult.AdHocJob.ReportNotification = string.IsNullOrWhiteSpace(jobResult.SummaryInfo)
                    ? null
                    : JsonConvert.DeserializeObject<ReportNotification>(jobResult.SummaryInfo);
                jobResult.AdHocJob.SummaryRead = jobResult.SummaryRead;
                jobResult.AdHocJob.ExportDate = jobResult.ExportDate;
                jobResult.AdHocJob.GroupId = jobResult.GroupId;

                return jobResult.AdHocJob;
            }
            catch
            {
                return null;
            }
        }
        
        public JobResult GetJobResult(Guid id, long userId)
        {
            CommonProperties commonProperties = new SettingsWrapper(_connectionString, userId).LoadCommonProperties(null, Laws.EC_Label_203_2006_Germany);
            return _masterDataDetails.GetJobResult(id, commonProperties);
        }
        
        public bool DeleteJobResult(Guid id)
        {
            return _masterDataDetails.DeleteJobResult(id);
        }

        public bool UpdateJobResultRecipientList(Guid id, string recipientList)
        {
            return _masterDataDetails.UpdateJobResultRecipientList(id, recipientList);
        }

        /// <summary>
        /// Returns the creation date of the oldest report job in t_jobs that has fewer than 6
        /// retries, or null when none is found.
        /// </summary>
        public DateTime? GetOldestReportDate()
        {
            DateTime oldestReportDate = DateTime.MinValue;
            // The job types are built into the SQL text as integers from the enum; no user input
            // enters the string.
            string sqlScript = $@"
SELECT TOP(1) [creation_date]
FROM [t_jobs]
WHERE [count_retries] < 6 AND [type] in ({(int)JobType.AdHocReport},{(int)JobType.ScheduledReport},{(int)JobType.AutoImportReport})
ORDER BY [creation_date]";

            using (SqlConnectionWrapper connectionWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
            using (SqlCommand sqlCmd = new SqlCommand(sqlScript, connectionWrapper.Connection, connectionWrapper.Transaction))
            {
                sqlCmd.CommandTimeout = 60;
                using (SqlDataReader dbReader = sqlCmd.ExecuteReader())
                {
                    // Only the first row is read; TOP(1) with ORDER BY already limits the query to
                    // the oldest row.
                    while (dbReader.Read())
                    {
                        oldestReportDate = dbReader.GetFieldValue("creation_date", DateTime.MinValue);
                        break;
                    }
                }
            }

            // DateTime.MinValue is the reader default, so it is treated as no result.
            if (oldestReportDate == DateTime.MinValue)
            {
                return null;
            }

            // The kind is set to Unspecified, so callers do not read the stored value as UTC or
            // local.
            oldestReportDate = DateTime.SpecifyKind(oldestReportDate, DateTimeKind.Unspecified);

            return oldestReportDate;
        }

        /// <summary>
        /// Counts report jobs with fewer than 6 retries in both t_jobs and t_jobs_split; the SQL
        /// adds the two counts into one column.
        /// </summary>
        public int GetReportCount()
        {
            int reportCount = 0;

            string sqlScript = $@"
SELECT 
	(SELECT COUNT(id) FROM [t_jobs] as j WHERE j.[count_retries] < 6 AND [type] in ({(int)JobType.AdHocReport},{(int)JobType.ScheduledReport},{(int)JobType.AutoImportReport})) + 
	(SELECT COUNT(id) FROM [t_jobs_split] as j WHERE j.[count_retries] < 6 AND [type] in ({(int)JobType.AdHocReport},{(int)JobType.ScheduledReport},{(int)JobType.AutoImportReport}))
as reportsCount
";
            using (SqlConnectionWrapper connectionWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
            using (SqlCommand sqlCmd = new SqlCommand(sqlScript, connectionWrapper.Connection, connectionWrapper.Transaction))
            {
                sqlCmd.CommandTimeout = 60;
                using (SqlDataReader dbReader = sqlCmd.ExecuteReader())
                {
                    while (dbReader.Read())
                    {
                        // Stays 0 when the reader yields nothing.
                        reportCount = dbReader.GetFieldValue("reportsCount", 0);
                        break;
                    }
                }
            }

            return reportCount;
        }

        /// <summary>
        /// Returns average waiting, generating and total seconds per hour of the day for finished
        /// jobs in t_jobs_log, with hours shifted to server local time.
        /// </summary>
        public IEnumerable<JobLogHourTimes> GetJobLogHourTimes(DateTime startDate, DateTime endDate, bool adHoc, bool autoImport, bool scheduled)
        {
            List<JobLogHourTimes> jobLogHourTimesList = new List<JobLogHourTimes>();

            List<JobType> jobTypes = new List<JobType>();

            // With no filter flag set, all three report types are included.
            bool all = !adHoc && !autoImport && !scheduled;
            if (adHoc || all)
                jobTypes.Add(JobType.AdHocReport);
            if (autoImport || all)
                jobTypes.Add(JobType.AutoImportReport);
            if (scheduled || all)
                jobTypes.Add(JobType.ScheduledReport);

            // Moves the end to the last second of its day, so a date given as 00:00:00 covers that
            // whole day and ends at 23:59:59.
            endDate = endDate.AddDays(1).AddSeconds(-1);

            // Both bounds are read as server local time, so ToUniversalTime below converts them to
            // UTC to match CreatedUtc.
            startDate = DateTime.SpecifyKind(startDate, DateTimeKind.Local);
            endDate = DateTime.SpecifyKind(endDate, DateTimeKind.Local);

            string sqlScript = $@"
SELECT
	DATEPART(HOUR, [CreatedUtc]) as [Hour], 
	AVG(DATEDIFF(second, [CreatedUtc], [PickedUtc])) as WaitingForPick,
	AVG(DATEDIFF(second, [PickedUtc],  [FinishedUtc])) as GeneratingReport,
	AVG(DATEDIFF(second, [CreatedUtc], [FinishedUtc])) as FullTime
FROM 
	[t_jobs_log]
WHERE
    @startDate <= [CreatedUtc] AND [CreatedUtc] <= @endDate
    AND [ReportType] in ({string.Join(",", jobTypes.Select(x=>(int)x))})
	AND [PickedUtc] IS NOT NULL
	AND [FinishedUtc] IS NOT NULL
GROUP BY
	DATEPART(HOUR, [CreatedUtc])
ORDER BY
	DATEPART(HOUR, [CreatedUtc])
";
            using (SqlConnectionWrapper connectionWrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified))
            using (SqlCommand sqlCmd = new SqlCommand(sqlScript, connectionWrapper.Connection, connectionWrapper.Transaction))
            {
                sqlCmd.CommandTimeout = 60;

                sqlCmd.Parameters.Add(new SqlParameter("@startDate", SqlDbType.DateTime){Value = startDate.ToUniversalTime()});
                sqlCmd.Parameters.Add(new SqlParameter("@endDate", SqlDbType.DateTime){Value = endDate.ToUniversalTime()});

                using (SqlDataReader dbReader = sqlCmd.ExecuteReader())
                {
                    while (dbReader.Read())
                    {
                        int hourUtc = dbReader.GetFieldValue("Hour", 0);
                        // Only the whole-hour part of the current local offset is added, and it is
                        // the offset at the moment of the query, not at each job's creation. With
                        // an offset of +5:30, only 5 is added.
                        int hour = hourUtc + TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).Hours;

                        // The hour wraps into 0..23. For example, UTC hour 23 with offset +2 gives
                        // 25, stored as 1; UTC hour 1 with offset -3 gives -2, stored as 22.
                        jobLogHourTimesList.Add(new JobLogHourTimes
                        {
                            Hour = hour > 23 ? hour - 24 : (hour < 0 ? hour + 24 : hour),
                            WaitingForPick = dbReader.GetFieldValue("WaitingForPick", 0),
                            GeneratingReport = dbReader.GetFieldValue("GeneratingReport", 0),
                            FullTime = dbReader.GetFieldValue("FullTime", 0)
                        });
                    }
                }
            }

            // Re-sorted after the shift, because wrapping breaks the SQL ordering by UTC hour.
            return jobLogHourTimesList.OrderBy(x=>x.Hour);
        }

        /// <summary>
        /// Deletion by date range is left entirely to JobLogLoader.
        /// </summary>
        public bool DeleteJobLogHourTimes(DateTime startDate, DateTime endDate)
        {
            return new JobLogLoader(_connectionString).Delete(startDate, endDate);
        }



        /// <summary>
        /// Customer users get every ApiTask name passed as the exclusion list; other callers pass
        /// the empty list, so ApiTask plans are returned too.
        /// </summary>
        public List<JobPlan> GetJobPlans(Guid customerDatabaseId, bool isCustomerUser = true)
        {
            // Collects the names of all ApiTask enum values.
            var allApiTask = (from object enumValue in Enum.GetValues(typeof(ApiTask)) select Enum.GetName(typeof(ApiTask), enumValue)).ToList();

            // The names are joined by commas; the loader hands each to its query as a parameter.
            // For example, tasks A and B become A,B.
            var notAllowedApiTaskName = string.Join(",", allApiTask);

            if (!isCustomerUser)
            {
                notAllowedApiTaskName = EmptyExcludeApiTasksList;
            }
            

            return _jobPlanLoader.LoadJobPlans(customerDatabaseId, notAllowedApiTaskName);
        }

        /// <summary>
        /// Returns the editable form of one plan, which SaveJobPlan accepts back.
        /// </summary>
        public WebJobPlan   GetFullJobPlan(long jobPlanId)
        {
            return _jobPlanLoader.LoadFullJobPlan(jobPlanId);
        }

        /// <summary>
        /// Converts the web plan into a stored JobPlan, serializing each notification and action
        /// payload, and returns the id from JobPlanLoader.Save.
        /// </summary>
        public long SaveJobPlan(WebJobPlan webJobPlan, string connectionString, string tplusUser, string tplusPassword, long tplusUserId, Guid customerDatabaseId)
        {
            // CreationDate is set to local now on every save, including resaves from the enable,
            // disable and login-change helpers.
            var jobPlan = new JobPlan
            {
                Id = webJobPlan.Id,
                Description = webJobPlan.Description,
                CreationDate = DateTime.Now,
                StartDate = webJobPlan.StartDate,
                EndDate = webJobPlan.EndDate,
                CustomerDatabaseId = customerDatabaseId,
                WebDefault = webJobPlan.WebDefault,
                Triggers = webJobPlan.Triggers,
                Actions = new List<JobAction>(),
                Notifications = new List<JobNotification>()
            };
            // The loop overwrites this on each notification, so the last notification's action is
            // the one later attached to report and export payloads; with no notifications it stays
            // null.
            NotificationAction notificationAction = null;
            // Notifications must be processed before actions, because the action loop reads
            // notificationAction.
            webJobPlan.Notifications?.ForEach(notification =>
            {
                notificationAction = notification.NotificationAction;
                notification.NotificationObject = JobPlanHandler.SerializeObject(notificationAction);
                jobPlan.Notifications.Add(new JobNotification
                {
                    Id = notification.Id,
                    PlanId = notification.PlanId,
                    NotificationObject = notification.NotificationObject
                });
            });
            webJobPlan.Actions?.ForEach(webJobAction =>
            {
                // Reports, and exports (an action of their own in 045, reports of type Export before).
                if (webJobAction.ActionType == ActionType.Report || webJobAction.ActionType == ActionType.Export)
                {
                    // These three view types share one branch; each non-null payload below
                    // overwrites ReportType and JobObject, so the last non-null one wins, in the
                    // order AnalyseView, ArchivView, Trp.
                    if (webJobAction.ReportType == ReportType.AnalyseView ||
                        webJobAction.ReportType == ReportType.ArchiveView ||
                        webJobAction.ReportType == ReportType.Driver_Card_Offences_Translate)
                    {
                        if (webJobAction.ReportInternalAnalyseView != null)
                        {
                            // The payload gets the caller's connection, database, user credentials
                            // and the plan's expert mode before it is serialized, so the job runs
                            // with them later.
                            webJobAction.ReportType = ReportType.AnalyseView;
                            webJobAction.ReportInternalAnalyseView.ConnectionString = connectionString;
                            webJobAction.ReportInternalAnalyseView.CustomerDatabaseId = customerDatabaseId;
                            webJobAction.ReportInternalAnalyseView.OriginSource = OriginSource.JobPlanReport;
                            webJobAction.ReportInternalAnalyseView.TplusUserId = tplusUserId;
                            webJobAction.ReportInternalAnalyseView.TplusUser = tplusUser;
                            webJobAction.ReportInternalAnalyseView.TplusPassword = tplusPassword;
                            webJobAction.ReportInternalAnalyseView.ExpertMode = webJobPlan.ExpertMode;
                            webJobAction.ReportInternalAnalyseView.OutputInDb = true;
                            webJobAction.ReportInternalAnalyseView.NotificationAction = notificationAction;
                            webJobAction.JobObject = JobPlanHandler.SerializeObject(webJobAction.ReportInternalAnalyseView);
                        }
                    
                        if (webJobAction.ReportInternalArchivView != null)
                        {
                            webJobAction.ReportType = ReportType.ArchiveView;
                            webJobAction.ReportInternalArchivView.ConnectionString = connectionString;
                            webJobAction.ReportInternalArchivView.CustomerDatabaseId = customerDatabaseId;
                            webJobAction.ReportInternalArchivView.OriginSource = OriginSource.JobPlanReport;
                            webJobAction.ReportInternalArchivView.TplusUserId = tplusUserId;
                            webJobAction.ReportInternalArchivView.TplusUser = tplusUser;
                            webJobAction.ReportInternalArchivView.TplusPassword = tplusPassword;
                            webJobAction.ReportInternalArchivView.ExpertMode = webJobPlan.ExpertMode;
                            webJobAction.ReportInternalArchivView.OutputInDb = true;
                            webJobAction.ReportInternalArchivView.NotificationAction = notificationAction;
                            webJobAction.JobObject = JobPlanHandler.SerializeObject(webJobAction.ReportInternalArchivView);
                        }
                    
                        if (webJobAction.ReportTrp != null)
                        {
                            // A Trp payload is stored with ReportType ArchiveView.
                            webJobAction.ReportType = ReportType.ArchiveView;
                            webJobAction.ReportTrp.ConnectionString = connectionString;
                            webJobAction.ReportTrp.CustomerDatabaseId = customerDatabaseId;
                            webJobAction.ReportTrp.OriginSource = OriginSource.JobPlanReport;
                            webJobAction.ReportTrp.TplusUserId = tplusUserId;
                            webJobAction.ReportTrp.TplusUser = tplusUser;
                            webJobAction.ReportTrp.TplusPassword = tplusPassword;
                            webJobAction.ReportTrp.ExpertMode = webJobPlan.ExpertMode;
                            webJobAction.ReportTrp.OutputInDb = true;
                            webJobAction.ReportTrp.NotificationAction = notificationAction;
                            webJobAction.JobObject = JobPlanHandler.SerializeObject(webJobAction.ReportTrp);
                        }
                    }
                    else if (webJobAction.ReportType == ReportType.Export)
                    {
                        // ExportUniversal must be non-null when ReportType is Export; unlike the views
                        // above, it is not checked.
                        webJobAction.ExportUniversal.ConnectionString = connectionString;
                        // Unlike the view payloads, OutputInDb is not set on the export payload.
                        webJobAction.ExportUniversal.CustomerDatabaseId = customerDatabaseId;
                        webJobAction.ExportUniversal.OriginSource = OriginSource.JobPlanReport;
                        webJobAction.ExportUniversal.TplusUserId = tplusUserId;
                        webJobAction.ExportUniversal.TplusUser = tplusUser;
                        webJobAction.ExportUniversal.TplusPassword = tplusPassword;
                        webJobAction.ExportUniversal.ExpertMode = webJobPlan.ExpertMode;
                        webJobAction.ExportUniversal.NotificationAction = notificationAction;
                        webJobAction.JobObject = JobPlanHandler.SerializeObject(webJobAction.ExportUniversal);
                    }
                } else if (webJobAction.ActionType == ActionType.ApiTask)
                {
                    // An ApiTask payload gets only the database, user and expert-mode fields; no
                    // connection string, origin or notification is set on it.
                    webJobAction.ApiTask.CustomerDatabaseId = customerDatabaseId;
                    webJobAction.ApiTask.TplusUserId = tplusUserId;
                    webJobAction.ApiTask.TplusUser = tplusUser;
                    webJobAction.ApiTask.TplusPassword = tplusPassword;
                    webJobAction.ApiTask.ExpertMode = webJobPlan.ExpertMode;
                    webJobAction.JobObject = JobPlanHandler.SerializeObject(webJobAction.ApiTask);
                }

                // Every action is added, including those of other action types, which keep
                // whatever JobObject they already carry.
                jobPlan.Actions.Add(new JobAction
                {
                    Id = webJobAction.Id,
                    PlanId = webJobAction.PlanId,
                    JobObject = webJobAction.JobObject
                });
            });
            
            return _jobPlanLoader.Save(jobPlan);
        }

        public bool DeleteJobPlan(long jobPlanId)
        {
            return _jobPlanLoader.Delete(jobPlanId);
        }

        /// <summary>
        /// Every plan whose description matches is disabled by setting its end date to its start
        /// date and saving it again with the default password; the method returns true whether or
        /// not anything matched.
        /// </summary>
        public bool DisableJobPlan(string description, Guid configId, string connectionString, string defaultTachoPlusUserPassword)
        {
            // Passing false includes ApiTask plans in the search.
            foreach (var jb in GetJobPlans(configId, false))
            {
                if (jb.Description == description)
                {
                    var webJobPlan = GetFullJobPlan(jb.Id);
                    webJobPlan.EndDate = webJobPlan.StartDate;
                    SaveJobPlan(webJobPlan, connectionString, webJobPlan.TachoUserLogin, defaultTachoPlusUserPassword, webJobPlan.TachoUserId, configId);
                }
            }

            return true;
        }

        /// <summary>
        /// Every plan with a matching description is reopened by clearing its end date and saving
        /// it again; returns true even with no match.
        /// </summary>
        public bool EnableJobPlan(string description, Guid configId, string connectionString, string defaultTachoPlusUserPassword)
        {
            foreach (var jb in GetJobPlans(configId, false))
            {
                if (jb.Description == description)
                {
                    var webJobPlan = GetFullJobPlan(jb.Id);
                    webJobPlan.EndDate = null;
                    SaveJobPlan(webJobPlan, connectionString, webJobPlan.TachoUserLogin, defaultTachoPlusUserPassword, webJobPlan.TachoUserId, configId);

                }
            }

            return true;
        }

        /// <summary>
        /// Deletes only the first plan with a matching description and returns that result; with no
        /// match it returns true.
        /// </summary>
        public bool DeleteJobPlan(string description, Guid configId)
        {
            foreach (var jb in GetJobPlans(configId,false))
            {
                if (jb.Description == description)
                {
                    return DeleteJobPlan(jb.Id);
                }
            }

            return true;
        }

        /// <summary>
        /// Loads all of the database's plans, with nothing excluded, and deletes them in one call.
        /// </summary>
        public bool CustomerDataDelete(Guid customerDatabaseId)
        {
            var jobPlans = _jobPlanLoader.LoadJobPlans(customerDatabaseId, EmptyExcludeApiTasksList);
            return _jobPlanLoader.Delete(jobPlans);
        }

        /// <summary>
        /// Loads every plan of the database in full, one load per plan, and resaves the plans owned
        /// by the changed user with the new login and the default password; always returns true.
        /// </summary>
        public bool ChangeUserEmail(ChangeUser changeUser, Guid configId, string connectionString, string defaultTachoPlusUserPassword)
        {
            foreach (var jb in GetJobPlans(configId,false))
            {
                var webJobPlan = GetFullJobPlan(jb.Id);
                if (webJobPlan.TachoUserId == changeUser.UserId)
                {
                    webJobPlan.TachoUserLogin = changeUser.NewLogin;
                    // The plan's own database id is used here, with Guid.Empty for null, not
                    // configId.
                    SaveJobPlan(webJobPlan, connectionString, changeUser.NewLogin, defaultTachoPlusUserPassword, changeUser.UserId, webJobPlan.CustomerDatabaseId ?? Guid.Empty);
                }
            }

            return true;
        }
        
        /// <summary>
        /// Builds one summary per group from unread auto-import report notifications created since
        /// the last plan run.
        /// </summary>
        public List<SummaryAutoReport> GetAutoReportSummary(long userId, Guid customerDatabaseId, DateTime lastPlanExecution)
        {
            CommonProperties commonProperties = new SettingsWrapper(_connectionString, userId).LoadCommonProperties(null, Laws.EC_Label_203_2006_Germany);
            
            // DateTime.MinValue is lower than SQL datetime allows, so it is replaced with
            // SqlDateTime.MinValue.
            if (lastPlanExecution == DateTime.MinValue)
            {
                lastPlanExecution = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
            }

            // Rows are filtered and materialized before JSON parsing. In grouping, Max over the
            // booleans is true if any member is true, system groups are concatenated with
            // duplicates kept, and null infringement counts add 0. For example, two notifications
            // in one group with 3 and 4 infringements give SumOfReports 2 and SumOfInfringements
            // 7.
            return _masterDataDetails.GetJobResults(commonProperties, customerDatabaseId, lastPlanExecution, System.Data.SqlTypes.SqlDateTime.MaxValue.Value, false, OriginSource.ImportAutoReport)
                .Where(x=> !string.IsNullOrEmpty(x.SummaryInfo) && !x.SummaryRead)
                .Select(x=>x.SummaryInfo)
                .ToList()
                .Select(summaryInfo => JsonConvert.DeserializeObject<ReportNotification>(summaryInfo))
                .Where(reportNotification => reportNotification != null)
                .Select(x=> new SummaryAutoReport()
                {
                    GroupId = x.GroupId, 
                    SendToGroup = x.NotificationAction.SendToGroup,
                    SendToSystemGroup = x.NotificationAction.SendToSystemGroup, 
                    SystemGroups = x.NotificationAction.SystemGroups,
                    SumOfInfringements = x.Counter.Infringements.GetValueOrDefault()
                })
                .GroupBy(y => y.GroupId).Select(z => new SummaryAutoReport()
                {
                    GroupId = z.Key,
                    SendToGroup = z.Max(x=>x.SendToGroup),
                    SendToSystemGroup = z.Max(x=>x.SendToSystemGroup),
                    SystemGroups = z.SelectMany(x => x.SystemGroups).ToList(),
                    SumOfReports = z.Count(),
                    SumOfInfringements = z.Sum(x=>x.SumOfInfringements)
                }).ToList();
        }

        /// <summary>
        /// Counts unread auto-import results with a non-empty summary across the full SQL date
        /// range; unlike the summary method, it passes true for showAllFiles.
        /// </summary>
        public int GetAutoReportNotificationNumber(long userId, Guid customerDatabaseId)
        {
            CommonProperties commonProperties = new SettingsWrapper(_connectionString, userId).LoadCommonProperties(null, Laws.EC_Label_203_2006_Germany);

            return _masterDataDetails.GetJobResults(commonProperties, customerDatabaseId, System.Data.SqlTypes.SqlDateTime.MinValue.Value, System.Data.SqlTypes.SqlDateTime.MaxValue.Value, true, OriginSource.ImportAutoReport)
                .Where(x=> !string.IsNullOrEmpty(x.SummaryInfo) && !x.SummaryRead)
                .Count();
        }

        /// <summary>
        /// Marks each result's summary as read, one update per id; always returns true, including
        /// for an empty list.
        /// </summary>
        public bool SummaryMarkAsRead(List<Guid> jobResultIds)
        {
            foreach (var jobResultId in jobResultIds)
            {
                JobResultSet.UpdateSummaryRead(_connectionString, jobResultId, true);
            }

            return true;
        }
    }
}
