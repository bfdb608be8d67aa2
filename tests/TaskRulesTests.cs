/*
 * Checks TasksRules.SetValuesInTask on company-card tasks given 28 missed days and 7 warn days, at
 * three distances from the last collection. It also checks that a status line deserialized from
 * JSON turns its numeric TaskType into the enum member.
 */
using System;
using DradeVik.TPlus.Wrapper;
using GaltaFen.DataContract;
using Newtonsoft.Json;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The task list's (044 TasksRules) collection rule: a download is due missed-days after the last one and
    /// is shown as warned within the warn days before that, missed after it.
    /// </summary>
    public class TaskRulesTests
    {
        private static Tasks CompanyCardCollectedDaysAgo(int days)
        {
            // LastCollection is backdated from today, so each call sets how far into the 28-day
            // period the task is.
            var task = new Tasks { TaskType = TasksParams.TaskType.Company, Label = "Card", LastCollection = DateTime.Today.AddDays(-days) };
            TasksRules.SetValuesInTask(task, new TasksParams { CompanyCardMissedDays = 28, CompanyCardWarnDays = 7 });
            return task;
        }

        [Fact]
        public void NextCollectionIsDueMissedDaysAfterTheLastOne_WarnedInTheLastWarnDays_MissedAfter()
        {
            // Collected 2 days ago: due 28 − 2 = 26 days from today, status Ok, and the task's
            // most severe status is Ok as well.
            var ok = CompanyCardCollectedDaysAgo(2);
            Assert.Equal(DateTime.Today.AddDays(26), ok.ExpirationDate);
            Assert.Equal(TasksParams.TaskScheduleStatus.Ok, ok.NextCollectionStatus);
            Assert.Equal((int)TasksParams.TaskScheduleStatus.Ok, ok.TaskMostSevereStatus);
            Assert.Equal("Valid", ok.CollectionExpirationStatus);

            // Ten days ago the task is still before its due date but is already Warn.
            var warn = CompanyCardCollectedDaysAgo(10);
            Assert.Equal(TasksParams.TaskScheduleStatus.Warn, warn.NextCollectionStatus);
            Assert.Equal((int)TasksParams.TaskScheduleStatus.Warn, warn.TaskMostSevereStatus);

            // Forty days ago is past the 28 days: Missed, and the expiration status reads Invalid.
            var missed = CompanyCardCollectedDaysAgo(40);
            Assert.Equal(TasksParams.TaskScheduleStatus.Missed, missed.NextCollectionStatus);
            Assert.Equal("Invalid", missed.CollectionExpirationStatus);
        }

        [Fact]
        public void AStatusLineOfAVehicleTaskCarriesTheVehicleTaskType()
        {
            // Numeric TaskType 1 on the nested status line maps to the Vehicle member.
            var task = JsonConvert.DeserializeObject<Tasks>("{\"TaskType\":1,\"TaskStatusLines\":[{\"TaskType\":1,\"Info\":\"Kalibrierung\"}]}");

            Assert.Equal("Vehicle", task.TaskStatusLines[0].TaskType.ToString());
        }
    }
}
