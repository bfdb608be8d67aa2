#region

using System;
using System.Collections.Generic;
using GaltaFen.DataContract.Job;
using GaltaFen.DataContract.Job.Enums;
using GaltaFen.DataContract.Notification;
using GaltaFen.DataContract.Report.Enums;
using Tplus.JobHandlerLibrary;

#endregion

namespace Tplus.JobPlanCreator
{
    /// <summary>
    /// Each instance keeps only a base-database connection string. All work happens in
    /// CreateJobQueued.
    /// </summary>
    public class JobStore
    {
        #region Konstruktor

        public JobStore(string connectionStringToBaseDb)
        {
            ConnectionStringToBaseDb = connectionStringToBaseDb;
        }

        #endregion

        #region Properties

        public string ConnectionStringToBaseDb { get; set; }

        private static readonly object JobsReportLock = new object();

        #endregion

        #region CreateJobQueued

        /// <summary>
        ///     Creates the job.
        /// </summary>
        /// <param name="user"> The user. </param>
        /// <param name="password"> The password. </param>
        /// <param name="periodDatetimeFrom"> The period datetime from. </param>
        /// <param name="periodDatetimeTo"> The period datetime to. </param>
        /// <param name="reportId"> The report identifier. </param>
        /// <param name="groupList"> The group list. </param>
        /// <param name="driverList"> The driver list. </param>
        /// <param name="personalId"> The personal identifier. </param>
        /// <param name="vehicleList"> The vehicle list. </param>
        /// <param name="guid"> The unique identifier. </param>
        /// <param name="languageId"> The language identifier. </param>
        /// <param name="partnerLogoUrl"> The partner logo URL. </param>
        /// <param name="showDetails"> The show details. </param>
        /// <param name="showInfringements"> The show infringements. </param>
        /// <param name="pageBreak"> The page break. </param>
        /// <param name="expanded"> The expanded. </param>
        /// <param name="reportOutputType"> Type of the report output. </param>
        /// <param name="groupingType"> Type of the grouping. </param>
        /// <param name="options"> The options. </param>
        /// <param name="timeFormat"> The time format. </param>
        /// <param name="newReportPerItem"> The new report per item. </param>
        /// <param name="filterAlreadyDeliveredInfringements"> The filter already delivered infringements. </param>
        /// <param name="outputIntoDb"> The output into database. </param>
        /// <param name="connectionString"> The connection string. </param>
        /// <exception cref="System.ArgumentNullException">guid</exception>
        /// <exception cref="System.Exception">CreateJobQueued + ex.Message</exception>
        public void CreateJobQueued(string user,
            string password,
            DateTime periodDatetimeFrom,
            DateTime periodDatetimeTo,
            int reportId,
            List<long> groupList,
            List<long> driverList,
            string personalId,
            List<long> vehicleList,
            string guid,
            string languageId,
            string partnerLogoUrl,
            bool showDetails,
            bool showInfringements,
            bool pageBreak,
            bool expanded,
            int reportOutputType,
            int groupingType,
            string options,
            int timeFormat,
            bool newReportPerItem,
            bool filterAlreadyDeliveredInfringements,
            bool outputIntoDb,
            string connectionString,
            string statusUrl,
            NotificationAction notificationAction,
            OriginSource originSource,
            Guid customerDatabaseId,
            bool jobPlanExpert,
            JobType jobType)
        {
            // Only guid is checked here. Null lists, user or connection strings are passed on to
            // struct_Job_Report unchanged, so whatever it does with them decides the outcome.
            if (guid == null) throw new ArgumentNullException(nameof(guid));
            try
            {
                // Jobs_Report reads its connection string from a static setting, so it is set
                // again on every call just before Add. A lock shared by all JobStore instances
                // keeps the setting and the Add together.
                lock (JobsReportLock)
                {
                Jobs_Report.ConnectionStringToBaseDb = ConnectionStringToBaseDb;
                // The two empty strings, the UserLogin value of 0 and the two false flags are
                // fixed for every queued job. Callers can't set them. The argument order must
                // match the struct_Job_Report constructor exactly, because many neighbouring
                // parameters share the types bool, int and string, and swapping two of them would
                // still compile.
                Jobs_Report.Add(new struct_Job_Report(user,
                    password,
                    periodDatetimeFrom,
                    periodDatetimeTo,
                    "",
                    "",
                    reportId,
                    guid, /*TargetGUID*/
                    languageId,
                    partnerLogoUrl,
                    showDetails,
                    showInfringements,
                    0, /*UserLogin*/
                    statusUrl,
                    false,
                    pageBreak,
                    expanded,
                    reportOutputType,
                    groupingType,
                    options,
                    timeFormat,
                    newReportPerItem,
                    filterAlreadyDeliveredInfringements,
                    personalId,
                    groupList,
                    driverList,
                    vehicleList,
                    outputIntoDb,
                    connectionString,
                    notificationAction,
                    originSource,
                    customerDatabaseId,
                    jobPlanExpert,
                    jobType,
                    false));
                }
            }
            catch (Exception ex)
            {
                // The original exception is dropped, and only its message is kept, glued to the
                // prefix with no separator. Callers can't catch specific types, and the inner
                // stack trace is lost. Any ArgumentNullException thrown inside the try, not just
                // the one for guid, also comes out as a plain Exception.
                throw new Exception("CreateJobQueued" + ex.Message);
            }
        }

        #endregion
    }
}
