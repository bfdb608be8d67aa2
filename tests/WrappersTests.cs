using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.Serialization;
using GaltaFen.DataContract.CommonProperties;
using GaltaFen.DataContract.Job;
using GaltaFen.DataContract.Notification;
using GaltaFen.DataContract.Report.Enums;
using GaltaFen.DataContract.TachoGroups;
using Tplus.JobHandlerLibrary;
using TPlus.Wrapper.Calendar;
using TPlus.Wrapper.Job;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// 044's service wrappers on their way to the database: what each builds before its SQL runs. No SQL Server is
    /// here, so the database step itself ends with the connection's SqlException (port 1 on this machine refuses).
    /// </summary>
    public class WrappersTests
    {
        private const string NoServer = "Data Source=127.0.0.1,1;Initial Catalog=db_tplus_base;User ID=tplus;Password=x;Connect Timeout=3";

        [Fact]
        public void AStoredPlanSavedAgainWritesEachActionAsAJobRowForTheCustomerDatabase()
        {
            var notification = new NotificationAction { SendToGroup = true, CustomEmail = "dispo@localhost" };
            var stored = new JobPlan
            {
                Id = 7,
                Description = "Wochenbericht",
                StartDate = new DateTime(2026, 3, 2),
                Triggers = new List<JobTrigger>(),
                Actions = new List<JobAction>
                {
                    new JobAction { Id = 1, PlanId = 7, JobObject = JobPlanHandler.SerializeObject(new JobReportInternalAnalyseView { LanguageId = "de" }) },
                    new JobAction { Id = 2, PlanId = 7, JobObject = JobPlanHandler.SerializeObject(new JobExportUniversal { DelimitedChar = ';' }) },
                },
                Notifications = new List<JobNotification> { new JobNotification { Id = 3, PlanId = 7, NotificationAction = notification } }
            };
            // The plan as JobPlanLoader hands it to the wrapper after reading its rows (LoadFullJobPlan).
            var web = (WebJobPlan)typeof(JobPlanLoader).GetMethod("CreateWebJobPlan", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(new JobPlanLoader(NoServer), new object[] { stored });
            var customer = Guid.NewGuid();

            Assert.ThrowsAny<SqlException>(() =>
                new JobWrapper(NoServer).SaveJobPlan(web, "Data Source=kunde;Initial Catalog=db_tplus", "disponent", "pw", 42, customer));

            // t_job_actions.job_object of each action, as the insert was given it.
            var report = Assert.IsType<JobReportInternalAnalyseView>(JobPlanHandler.DeserializeObject(web.Actions[0].JobObject));
            Assert.Equal(("de", customer, "disponent", 42L, OriginSource.JobPlanReport, true, "Data Source=kunde;Initial Catalog=db_tplus"),
                (report.LanguageId, report.CustomerDatabaseId, report.TplusUser, report.TplusUserId, report.OriginSource, report.OutputInDb, report.ConnectionString));
            Assert.True(report.NotificationAction.SendToGroup);
            var export = Assert.IsType<JobExportUniversal>(JobPlanHandler.DeserializeObject(web.Actions[1].JobObject));
            Assert.Equal((';', customer, "disponent", OriginSource.JobPlanReport), (export.DelimitedChar, export.CustomerDatabaseId, export.TplusUser, export.OriginSource));
            Assert.Equal("dispo@localhost", ((NotificationAction)JobPlanHandler.DeserializeObject(web.Notifications[0].NotificationObject)).CustomEmail);
        }

        private static T Attestation<T>(string rule, params object[] args) =>
            (T)typeof(AttestationOfActivitiesWrapper).GetMethod(rule, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(FormatterServices.GetUninitializedObject(typeof(AttestationOfActivitiesWrapper)), args);

        [Fact]
        public void AnAttestationRunsFromTheEndOfTheLastActivityBeforeItToTheFirstActivityAfterIt()
        {
            // The driver's events as Init loads them (display time): work and driving on Monday until 11:00,
            // a pause (recorded twice), driving again on Saturday at 05:30.
            EventDateTimeSubType At(int day, int hour, int minute, EventSubtypes subtype) =>
                new EventDateTimeSubType { EventDateTime = new DateTime(2026, 3, day, hour, minute, 0), Subtype = subtype };
            var events = Attestation<List<EventDateTimeSubType>>("LinkDoubleEvents", new List<EventDateTimeSubType>
            {
                At(9, 6, 0, EventSubtypes.DriverWork), At(9, 7, 0, EventSubtypes.DriverDrive), At(9, 11, 0, EventSubtypes.DriverPause),
                At(9, 11, 30, EventSubtypes.CoDriverPause), At(14, 5, 30, EventSubtypes.DriverDrive), At(14, 6, 0, EventSubtypes.DriverDrive),
            });

            Assert.Equal(4, events.Count);
            Assert.Equal(new DateTime(2026, 3, 9, 11, 0, 0), Attestation<DateTime>("GetFromDate", events, new DateTime(2026, 3, 9)));
            Assert.Equal(new DateTime(2026, 3, 14, 5, 30, 0), Attestation<DateTime>("GetToDate", events, new DateTime(2026, 3, 13)));
            // With no activity around the period it covers the requested days whole.
            Assert.Equal(new DateTime(2026, 3, 2), Attestation<DateTime>("GetFromDate", events, new DateTime(2026, 3, 2)));
        }
    }
}
