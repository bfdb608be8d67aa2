/*
 * Runs service and data layer jobs on data built in memory and compares what they give with fixed
 * expectations. The jobs covered are the payroll exports, calendar tooltips, job plans and their
 * serializers, scheduled task occurrences, driver card reminders, the advanced export writer,
 * formula columns and export file naming. Many of the methods are private or internal, so the
 * tests reach them by reflection and pass arguments in the order their signatures take. Each
 * export writes to a temporary file that its helper reads back and then deletes in a finally
 * block. TasksSync is created without running its constructor, and its settings and categories are
 * filled in by hand before its private Sync runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DradeVik.Tplus.Queries;
using ExportCommons;
using ExportCommons.ExportStructures;
using GaltaFen.DataContract.Export;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.CommonProperties;
using GaltaFen.DataContract.Job;
using GaltaFen.DataContract.Job.Enums;
using GaltaFen.DataContract.TachoGroups;
using TPlus.Wrapper.Calendar;
using TPlus.Wrapper.Export;
using TPlus.Wrapper.Schedule;
using TachoPlus.SchedulerLib;
using Tplus.JobHandlerLibrary;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The jobs of the service and data layers that need no database: the payroll exports (003) on the rows the
    /// day-detail loader gives, the calendar tooltips (044), the stored actions of a job plan (036), the
    /// occurrences of a scheduled task (044), the system reminders of the task list (021), the
    /// file names of the reference export (044) and of the export/merge library (035).
    /// </summary>
    [Collection("WinForms")]
    public class DataLayersTests
    {
        /// <summary>
        /// Builds one activity row for driver 17 on 2 March 2026. mtFrom is the start in minutes
        /// after midnight, so 360 is written as 0600, and minutes is the length.
        /// </summary>
        private static DriverDayActivityDetailsRow Row(long idEvent, int mtFrom, int minutes, ActivityDetailFlags flag)
        {
            return new DriverDayActivityDetailsRow { IdDriver = 17, IdEvent = idEvent, DayDate = new DateTime(2026, 3, 2), MtFrom = mtFrom, MtDuration = minutes, FlagActivity = flag };
        }

        /// <summary>
        /// Wraps the rows in a day-detail loader for one driver and one day, with personalId as the
        /// id the RTM export writes in its second field. The rows go into a SortedSet, so the
        /// loader holds them in the row type's own order.
        /// </summary>
        private static DriverDayActivityDetailsLoader Driver(string personalId, params DriverDayActivityDetailsRow[] rows)
        {
            return new DriverDayActivityDetailsLoader("no server", 17, new DateTime(2026, 3, 2), new DateTime(2026, 3, 2), 0, personalId)
            {
                ActivityDetails = new SortedSet<DriverDayActivityDetailsRow>(rows)
            };
        }

        /// <summary>
        /// Writes the drivers through the RTM structure set into a temporary file and returns its
        /// lines.
        /// </summary>
        private static string[] WriteRtm(params DriverDayActivityDetailsLoader[] drivers)
        {
            // GetTempFileName creates an empty file, which ToFile then fills.
            var set = new StructureSetRTM { DestinationFilePath = new FileInfo(Path.GetTempFileName()) };
            try
            {
                set.AddStamps(drivers.ToList());
                set.ToFile();
                return File.ReadAllLines(set.DestinationFilePath.FullName);
            }
            finally
            {
                // Runs even when AddStamps or ToFile throws, so no temporary file is left behind.
                set.DestinationFilePath.Delete();
            }
        }

        [Fact]
        public void RtmExportBooksEachActivityOfADayWithItsStartAndTypeCode()
        {
            // Each line reads id;personal id;date;start HHmm;type code. Worked through: 360 gives
            // 0600 with code 2 (drive), 480 gives 0800 with 1 (work), 510 gives 0830 with 3
            // (pause) and 555 gives 0915 with 4 (standby). Row 5 lasts zero minutes and row 6 is
            // Other, and neither gets a line. The second driver's row gets none either, because
            // his personal id is empty.
            var lines = WriteRtm(
                Driver("P-17",
                    Row(1, 360, 120, ActivityDetailFlags.Drive),
                    Row(2, 480, 30, ActivityDetailFlags.Work),
                    Row(3, 510, 45, ActivityDetailFlags.NormalPause),
                    Row(4, 555, 15, ActivityDetailFlags.Standby),
                    Row(5, 570, 0, ActivityDetailFlags.Drive),
                    Row(6, 600, 20, ActivityDetailFlags.Other)),
                Driver("", Row(7, 60, 30, ActivityDetailFlags.Drive)));

            Assert.Equal(new[]
            {
                "1;P-17;02.03.2026;0600;2",
                "2;P-17;02.03.2026;0800;1",
                "3;P-17;02.03.2026;0830;3",
                "4;P-17;02.03.2026;0915;4",
            }, lines);
        }

        [Fact]
        public void RtmExportCountsAnUndefinedActivityAsAPause()
        {
            // Undefined takes code 3, the same code as NormalPause above.
            var lines = WriteRtm(Driver("P-17", Row(1, 360, 30, ActivityDetailFlags.Undefined)));

            Assert.Equal(new[] { "1;P-17;02.03.2026;0600;3" }, lines);
        }

        [Fact]
        public void RtmExportDropsTheTwoOClockContinuationOfTheSameActivity()
        {
            // The pause from 01:00 to 02:00 is followed at minute 120 by another pause of the same
            // driver. Only the first pause and the drive at 420 (0700) are expected, so the
            // continuation is dropped.
            var lines = WriteRtm(Driver("P-17",
                Row(1, 60, 60, ActivityDetailFlags.NormalPause),
                Row(2, 120, 300, ActivityDetailFlags.NormalPause),
                Row(3, 420, 60, ActivityDetailFlags.Drive)));

            Assert.Equal(new[] { "1;P-17;02.03.2026;0100;3", "3;P-17;02.03.2026;0700;2" }, lines);
        }

        [Fact]
        public void RtmExportKeepsTheNextDriversTwoOClockBookingOfTheSameType()
        {
            // These are the same two pauses, but they belong to different drivers. P-18's 0200
            // line stays, so the dropping holds only within one driver.
            var lines = WriteRtm(
                Driver("P-17", Row(1, 60, 60, ActivityDetailFlags.NormalPause)),
                Driver("P-18", Row(2, 120, 300, ActivityDetailFlags.NormalPause)));

            Assert.Equal(new[] { "1;P-17;02.03.2026;0100;3", "2;P-18;02.03.2026;0200;3" }, lines);
        }

        [Fact]
        public void DriverEventsExportCountsTheWholeDaysOfAWeeklyRestInItsHours()
        {
            // The rest starts on Saturday 7 March at 06:00 UTC, and the drive after it starts on
            // Monday 9 March at 03:00 UTC.
            var rest = new DradeVik.Tplus.Entities.Event { DateTime = new DateTime(2026, 3, 7, 6, 0, 0, DateTimeKind.Utc), EventSubType = EventSubtypes.DriverPause };
            var drive = new DradeVik.Tplus.Entities.Event { DateTime = new DateTime(2026, 3, 9, 3, 0, 0, DateTimeKind.Utc), EventSubType = EventSubtypes.DriverDrive };

            // The Dauer column gets the current event and the whole list. From the rest to the
            // next event is 2 days minus 3 hours, which is 45 hours. The result is written as
            // hours:minutes:seconds with no padding.
            string duration = DriverEventsExport.GetColumns()["Dauer"].action(null, rest, new List<DradeVik.Tplus.Entities.Event> { rest, drive });

            Assert.Equal("45:0:0", duration);
        }

        [Fact]
        public void DriverEventsExportTakesTheDurationInTheUsersTimeZone()
        {
            // A fixed zone five hours ahead of UTC with no daylight saving, so the shift is the
            // same on every date.
            var zone = TimeZoneInfo.CreateCustomTimeZone("UTC+05", TimeSpan.FromHours(5), "UTC+05", "UTC+05");
            var drive = new DradeVik.Tplus.Entities.Event { DateTime = new DateTime(2026, 3, 9, 3, 0, 0, DateTimeKind.Utc), EventSubType = EventSubtypes.DriverDrive };
            var rest = new DradeVik.Tplus.Entities.Event { DateTime = new DateTime(2026, 3, 9, 7, 30, 0, DateTimeKind.Utc), EventSubType = EventSubtypes.DriverPause };
            // As Export hands the current event to the columns: in the user's time, marked as local.
            drive.DateTime = DateTime.SpecifyKind(TimeZoneInfo.ConvertTimeFromUtc(drive.DateTime, zone), DateTimeKind.Local);

            // The drive is now 08:00 local (03:00 UTC plus 5 h). The rest is still 07:30 UTC,
            // which is 12:30 in the zone. Given the zone, the column gets 4:30, the span in the
            // user's own time.
            string duration = DriverEventsExport.GetColumns(zone)["Dauer"].action(null, drive, new List<DradeVik.Tplus.Entities.Event> { drive, rest });

            Assert.Equal("4:30:0", duration);
        }

        [Fact]
        public void AttestationTooltipNamesEachCertificateTypeAfterItsPeriod()
        {
            var from = new DateTime(2026, 3, 2, 0, 0, 0, DateTimeKind.Utc);
            // Two certificates starting on the same day, one 4 days long and one 1 day long. The
            // second carries a free Text. The tooltip is built for de-DE in UTC.
            var text = TooltipRules.FormatAttestationToolTip(new List<DriverAttestationInfo>
            {
                new DriverAttestationInfo { FromDate = from, ToDate = from.AddDays(4), AttestType = AttestTypes.SicknessAbsence },
                new DriverAttestationInfo { FromDate = from, ToDate = from.AddDays(1), AttestType = AttestTypes.OtherActivityThanDrive, Text = "Lager" },
            }, "de-DE", TimeZoneInfo.Utc).ToString();

            // StringSplitOptions.None keeps empty entries, so the blank line between certificates
            // shows up as "".
            var lines = text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // Each certificate gives its period and then its type text. The second also gives its
            // Text on its own line with one leading space, and an empty line separates the two.
            Assert.Equal(new[] { "02.03.2026 - 06.03.2026", "Krankheitsurlaub", "", "02.03.2026 - 03.03.2026",
                "Hat andere Tätigkeiten als Lenktätigkeiten ausgeführt:", " Lager" }, lines);
        }

        private static WebJobPlan WebPlanOf(JobPlan plan)
        {
            // CreateWebJobPlan is private to JobPlanLoader, so it is looked up by name and invoked
            // on a loader made with a placeholder server string.
            var create = typeof(JobPlanLoader).GetMethod("CreateWebJobPlan", BindingFlags.Instance | BindingFlags.NonPublic);
            return (WebJobPlan)create.Invoke(new JobPlanLoader("no server"), new object[] { plan });
        }

        [Fact]
        public void AJobPlansStoredActionsComeBackAsTypedWebActions()
        {
            // Each action stores its job as the bytes from JobPlanHandler.SerializeObject, as they
            // would be saved with the plan.
            var plan = new JobPlan
            {
                Id = 5,
                Description = "Monatsbericht",
                Actions = new List<JobAction>
                {
                    new JobAction { PlanId = 5, JobObject = JobPlanHandler.SerializeObject(new JobReportTPR()) },
                    new JobAction { PlanId = 5, JobObject = JobPlanHandler.SerializeObject(new JobExportUniversal()) },
                    new JobAction { PlanId = 5, JobObject = JobPlanHandler.SerializeObject(new JobApiTask { ApiActionUrl = "http://localhost/verify" }) },
                }
            };

            var web = WebPlanOf(plan);

            Assert.Equal("Monatsbericht", web.Description);
            // Each web action's ActionType follows its stored job's class, and the actions keep
            // the plan's order.
            Assert.Equal(new[] { ActionType.Report, ActionType.Export, ActionType.ApiTask }, web.Actions.Select(a => a.ActionType).ToArray());
            Assert.Equal(GaltaFen.DataContract.Report.Enums.ReportType.TPR, web.Actions[0].ReportType);
            Assert.NotNull(web.Actions[0].ReportTrp);
            Assert.NotNull(web.Actions[1].ExportUniversal);
            Assert.Equal("http://localhost/verify", web.Actions[2].ApiTask.ApiActionUrl);
        }

        /// <summary>Writes type names as the job library's older builds stored them (Tplus.JobHandlerLibrary.*).</summary>
        private class OldLibraryNames : SerializationBinder
        {
            /// <summary>
            /// Returning null lets the formatter resolve types in its usual way. The binder is only
            /// used here for writing.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName) => null;

            public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = "Tplus.JobHandlerLibrary";
                // Only types from GaltaFen.DataContract.Job get the old prefix, so JobApiTask is
                // written as Tplus.JobHandlerLibrary.JobApiTask. Every type gets the assembly name
                // Tplus.JobHandlerLibrary.
                typeName = serializedType.Namespace == "GaltaFen.DataContract.Job" ? "Tplus.JobHandlerLibrary." + serializedType.Name : serializedType.FullName;
            }
        }

        [Fact]
        public void AJobStoredUnderTheOldLibrarysTypeNameIsReadAsTheDataContract()
        {
            var stream = new MemoryStream();
            // The stream is not rewound after writing, and DeserializeObjectInMemoryStream
            // receives it at its end position.
            new BinaryFormatter { Binder = new OldLibraryNames() }.Serialize(stream, new JobApiTask { ApiActionUrl = "http://localhost/old" });

            var job = JobPlanHandler.DeserializeObjectInMemoryStream(stream);

            // IsType requires exactly JobApiTask, not a type derived from it.
            Assert.Equal("http://localhost/old", Assert.IsType<JobApiTask>(job).ApiActionUrl);
        }

        [Theory]
        [InlineData(TriggerType.timly)]
        [InlineData(WeekDays.Mo | WeekDays.Fr)]
        [InlineData(Months.Mär | Months.Dez)]
        public void AJobPlansEnumValueTravelsThroughTheDataContractSerializer(object value)
        {
            // The value goes out and back through a DataContractSerializer built for its own type.
            // Combined flags such as Mo | Fr must come back with both bits set.
            Assert.Equal(value, ThroughDataContract(value));
        }

        [Fact]
        public void ATelematicTachoFileTravelsThroughTheDataContractSerializer()
        {
            var file = new GaltaFen.DataContract.Telematic.TelematicTachoFile("C_20260302_1432.DDD", "in", 1024, new DateTime(2026, 3, 2, 14, 32, 0, DateTimeKind.Utc), "token");

            var read = (GaltaFen.DataContract.Telematic.TelematicTachoFile)ThroughDataContract(file);

            // Only the name, the size and the UTC write time are compared, as one tuple.
            Assert.Equal((file.FileName, file.FileSize, file.LastWriteTimeUtc), (read.FileName, read.FileSize, read.LastWriteTimeUtc));
        }

        private static object ThroughDataContract(object value)
        {
            // The serializer is built from the runtime type, because the parameter is typed
            // object.
            var serializer = new DataContractSerializer(value.GetType());
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // Without rewinding, ReadObject would start at the end of what was just written.
                stream.Position = 0;
                return serializer.ReadObject(stream);
            }
        }

        /// <summary>
        /// A monthly task that starts on 31 January 2026 at 09:00, repeats on day 31 and stops
        /// after 31 May 23:59.
        /// </summary>
        private static ScheduleItem MonthlyTask(ScheduleItemType type)
        {
            var task = new ScheduleItem(new DateTime(2026, 1, 31, 9, 0, 0))
            {
                Id = 9,
                Type = type,
                Title = "Fahrerkarte auslesen",
                OccurrenceType = ScheduleItemOccurrenceType.Monthly,
                FrequencyMonthDay = 31,
                OcurrenceStopDateTime = new DateTime(2026, 5, 31, 23, 59, 0),
            };
            // A stop two hours after the start gives every occurrence a length of 2 hours.
            task.StopDateTime = task.StartDateTime.AddHours(2);
            // Marks the parent as already stored with Id 9. The tests expect each child to carry 9
            // as its ParentId.
            task.IsNew = false;
            return task;
        }

        [Fact]
        public void AMonthlyTaskOnThe31stFallsDueOnEachMonthsLastDay()
        {
            var children = new ScheduleItemRules(MonthlyTask(ScheduleItemType.Task)).GetTaskChildrenItems();

            // The 31 January start itself is not a child. February 2026 and April have no 31st, so
            // their children fall on the 28th and the 30th.
            Assert.Equal(new[] { new DateTime(2026, 2, 28, 9, 0, 0), new DateTime(2026, 3, 31, 9, 0, 0), new DateTime(2026, 4, 30, 9, 0, 0), new DateTime(2026, 5, 31, 9, 0, 0) },
                children.Select(c => c.StartDateTime).ToArray());
            // Each child points to parent 9, keeps Id 0 and lasts the parent's 2 hours.
            Assert.All(children, c => Assert.Equal((9, 0, TimeSpan.FromHours(2)), (c.ParentId.Value, c.Id, c.StopDateTime - c.StartDateTime)));
        }

        [Fact]
        public void AYearlyTaskOnThe29thOfFebruaryFallsOnItAgainInTheNextLeapYear()
        {
            var task = MonthlyTask(ScheduleItemType.Task);
            // 2024 is a leap year.
            task.StartDateTime = new DateTime(2024, 2, 29, 9, 0, 0);
            task.StopDateTime = task.StartDateTime.AddHours(2);
            task.OccurrenceType = ScheduleItemOccurrenceType.Yearly;
            task.FrequencyRepeatEveryXYears = 1;
            task.OcurrenceStopDateTime = new DateTime(2028, 12, 31);

            // 2025 to 2027 have no 29 February, so the last child up to the end of 2028 falls on
            // 29 February 2028.
            Assert.Equal(new DateTime(2028, 2, 29, 9, 0, 0), new ScheduleItemRules(task).GetTaskChildrenItems().Last().StartDateTime);
        }

        [Fact]
        public void OnlyATaskIsSplitIntoOccurrences()
        {
            // An Appointment with the same monthly pattern is rejected with ArgumentException
            // instead of being split.
            Assert.Throws<ArgumentException>(() => new ScheduleItemRules(MonthlyTask(ScheduleItemType.Appointment)).GetTaskChildrenItems());
        }

        [Fact]
        public void UnsavedItemsOnTheSameDayAtOtherTimesAreOneKey()
        {
            // Equals compares start and stop by date only, so the hash must as well.
            var morning = new ScheduleItem(new DateTime(2026, 5, 4, 8, 0, 0)) { Title = "Reifenwechsel" };
            var noon = new ScheduleItem(new DateTime(2026, 5, 4, 12, 0, 0)) { Title = "Reifenwechsel" };

            // 08:00 and 12:00 on 4 May count as equal. The HashSet below shows that their hashes
            // match too.
            Assert.Equal(morning, noon);
            Assert.Single(new HashSet<ScheduleItem> { morning, noon });
        }

        [Fact]
        public void UnsavedItemsWithCopiesOfTheSameCategoryAreOneKey()
        {
            // Two separate category objects with the same Id and Name. The items must still
            // compare equal and hash alike.
            var first = new ScheduleItem(new DateTime(2026, 5, 4, 8, 0, 0)) { Title = "Reifenwechsel", Category = new ScheduleCategory { Id = 3, Name = "Werkstatt" } };
            var second = new ScheduleItem(new DateTime(2026, 5, 4, 8, 0, 0)) { Title = "Reifenwechsel", Category = new ScheduleCategory { Id = 3, Name = "Werkstatt" } };

            Assert.Equal(first, second);
            Assert.Single(new HashSet<ScheduleItem> { first, second });
        }

        [Fact]
        public void AnItemWithoutOccurrenceEndDiffersFromOneWithAnEndEitherWay()
        {
            // Only open sets the end to null. ending keeps the constructor's default, and the
            // inequality is checked in both directions.
            var open = new ScheduleItem(new DateTime(2026, 5, 4, 8, 0, 0)) { OcurrenceStopDateTime = null };
            var ending = new ScheduleItem(new DateTime(2026, 5, 4, 8, 0, 0));

            Assert.False(open.Equals(ending));
            Assert.False(ending.Equals(open));
        }

        /// <summary>
        /// Runs TasksSync's own Sync (the task list's rules, then the driver card reminder) on a task and the driver's
        /// current reminders, without the database its constructor reads the settings and categories from.
        /// </summary>
        private static List<ScheduleItem> SyncDriverCard(Tasks task, List<ScheduleItem> current)
        {
            // One driver, 17, and the same current reminder list whatever id is asked for.
            return SyncDriverCards(new List<Tasks> { task }, new List<EntityFilter> { new EntityFilter(17, "Muster Hans", EntityType.Driver) }, id => current);
        }

        /// <summary>
        /// SyncDriverCard for several tasks and drivers: each task's reminder goes to the driver whose key is the task's id,
        /// and currentOf gives each driver's current reminders.
        /// </summary>
        private static List<ScheduleItem> SyncDriverCards(List<Tasks> tasks, List<EntityFilter> drivers, Func<long, List<ScheduleItem>> currentOf)
        {
            // GetUninitializedObject runs no constructor, so no settings are read from a database
            // and every field starts at its default. Settings and ScheduleCategories must
            // therefore be set before Sync.
            var sync = (TasksSync)FormatterServices.GetUninitializedObject(typeof(TasksSync));
            // The reminders warn 30 days ahead, renewals are shown, and dates are taken in UTC.
            typeof(TasksSync).GetProperty("Settings").SetValue(sync, new TasksParamsForSync
            {
                IsActive = true,
                TasksParamsObj = new GaltaFen.DataContract.TasksParams { DriverWarnValidDays = 30, ShowDriverRenew = true, TimeZoneId = "UTC" },
            });
            // System categories for the next collection and for card expiry. The reminder tests
            // look up the expiry category by Type.
            typeof(TasksSync).GetProperty("ScheduleCategories").SetValue(sync, new List<ScheduleCategory>
            {
                new ScheduleCategory { Id = 1, IsSystem = true, Type = TaskCategoryType.DriverNextCollection },
                new ScheduleCategory { Id = 2, IsSystem = true, Type = TaskCategoryType.DriverCardExpiring },
            });
            var cardExpiring = typeof(TasksSync).GetMethod("SyncDriverCardExpiring", BindingFlags.Instance | BindingFlags.NonPublic);
            // The per-task step Sync calls: SyncDriverCardExpiring with the task, the current
            // items and the one driver whose key equals the task's Id. Single throws if no driver
            // or more than one has that key.
            Action<Tasks, List<ScheduleItem>, List<EntityFilter>> calls = (t, items, all) => cardExpiring.Invoke(sync, new object[] { t, items, all.Single(d => d.Key == t.Id) });
            var run = typeof(TasksSync).GetMethod("Sync", BindingFlags.Instance | BindingFlags.NonPublic);
            // The arguments follow the private Sync's order: tasks, drivers, the per-task step,
            // the lookup of current reminders and a final false.
            return (List<ScheduleItem>)run.Invoke(sync, new object[] { tasks, drivers, calls, currentOf, false });
        }

        [Fact]
        public void ADriverCardDueWithinTheWarnDaysGetsAReminderOnItsExpiryDate()
        {
            // The card runs out 10 days from today, within the 30 warn days.
            var task = new Tasks { Id = 17, TaskType = GaltaFen.DataContract.TasksParams.TaskType.Driver, Label = "Muster", ValidUntil = DateTime.UtcNow.Date.AddDays(10) };

            var reminder = Assert.Single(SyncDriverCard(task, new List<ScheduleItem>()));

            Assert.Equal(task.ValidUntil, reminder.StartDateTime);
            // The reminder lasts no time at all: it starts and stops on the expiry date.
            Assert.Equal(reminder.StartDateTime, reminder.StopDateTime);
            Assert.Equal(TaskCategoryType.DriverCardExpiring, reminder.Category.Type);
            Assert.Equal("Ablauf Fahrerkarte", reminder.Title);
            Assert.Equal(17, Assert.Single(reminder.DriverList).Key);
            // The reminder is new, belongs to the system and is still open.
            Assert.True(reminder.IsSystem && reminder.IsNew && !reminder.IsComplete);
        }

        [Fact]
        public void ARenewedDriverCardClosesItsOpenReminder()
        {
            // An already stored (IsNew false), still open expiry reminder in category 2.
            var open = new ScheduleItem { Id = 4, IsSystem = true, Category = new ScheduleCategory { Id = 2, IsSystem = true, Type = TaskCategoryType.DriverCardExpiring } };
            open.IsNew = false;
            // Now the card runs for 400 days, well beyond the 30 warn days.
            var task = new Tasks { Id = 17, TaskType = GaltaFen.DataContract.TasksParams.TaskType.Driver, Label = "Muster", ValidUntil = DateTime.UtcNow.Date.AddDays(400) };

            var reminder = Assert.Single(SyncDriverCard(task, new List<ScheduleItem> { open }));

            // The reminder is the same instance, closed in place and marked Changed, not replaced
            // by a new object.
            Assert.Same(open, reminder);
            Assert.True(reminder.IsComplete);
            Assert.Equal(EntityState.Changed, reminder.EntityState);
        }

        [Fact]
        public void ConsecutiveTasksOfOneDriverGiveHisReminderOnceAndADriverDueTheSameDayKeepsHisOwn()
        {
            var drivers = new List<EntityFilter> { new EntityFilter(17, "Muster Hans", EntityType.Driver), new EntityFilter(18, "Beispiel Eva", EntityType.Driver) };
            // Each driver has his own empty list, so a reminder made for one is never seen in the
            // other's current list.
            var current = new Dictionary<long, List<ScheduleItem>> { { 17, new List<ScheduleItem>() }, { 18, new List<ScheduleItem>() } };
            // Both cards run out on the same day; driver 17 has two tasks in a row.
            DateTime due = DateTime.UtcNow.Date.AddDays(10);
            Tasks CardTask(long id) => new Tasks { Id = id, TaskType = GaltaFen.DataContract.TasksParams.TaskType.Driver, Label = "Muster", ValidUntil = due };

            // Driver 17 has two tasks in a row, and driver 18 has one with the same expiry date.
            var saved = SyncDriverCards(new List<Tasks> { CardTask(17), CardTask(17), CardTask(18) }, drivers, id => current[id]);

            // Only one reminder is saved for 17. The one for 18 is kept even though it has the
            // same date and title.
            Assert.Equal(new long[] { 17, 18 }, saved.Select(r => r.DriverList.Single().Key));
        }

        private static ExportConfigurationColumn Column(string name, string format = null, bool quote = false, short? width = null, string prefix = null)
        {
            // Builds one export column. Quoting, fixed width and prefix are left off unless given.
            return new ExportConfigurationColumn { ExportColumn = new ExportColumn { ColumnName = name }, Format = format, IsQuote = quote, FixedWidthLength = width, PrefixString = prefix };
        }

        /// <summary>Writes the rows through the advanced export's own writer (AdvancedExportToFile) and reads the file back.</summary>
        private static string[] WriteAdvancedExport(ExportConfiguration configuration, List<ExportConfigurationColumn> columns, params object[][] rows)
        {
            // Columns are typed object, so strings, dates, numbers and DBNull can share one table.
            var table = new DataTable();
            foreach (var column in columns) table.Columns.Add(column.ExportColumn.ColumnName, typeof(object));
            foreach (var row in rows) table.Rows.Add(row);
            var helper = new ProcessHelper { ResultTable = table, ProcessColumnList = columns };
            // AdvancedExportToFile is not public, so it is looked up by its full name in the
            // assembly that holds ProcessHelper.
            var writerType = typeof(ProcessHelper).Assembly.GetType("ExportCommons.AdvancedExportToFile");
            // The NonPublic binding flag lets Activator reach a non-public constructor that takes
            // the configuration, the helper and the culture.
            var writer = Activator.CreateInstance(writerType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { configuration, helper, CultureInfo.GetCultureInfo("de-DE") }, null);
            string path = Path.GetTempFileName();
            try
            {
                writerType.GetMethod("ExportToFile").Invoke(writer, new object[] { path });
                return File.ReadAllLines(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AdvancedExportWritesAHeaderAndOneSeparatedRecordPerRow()
        {
            // Name is quoted, Datum is formatted as a day, and Stunden gets two decimals after the
            // prefix h=.
            var columns = new List<ExportConfigurationColumn> { Column("Name", quote: true), Column("Datum", "{0:dd.MM.yyyy}"), Column("Stunden", "{0:0.00}", prefix: "h=") };

            var lines = WriteAdvancedExport(new ExportConfiguration { IncludeHeaderRow = true, FieldSeparator = ',' }, columns,
                new object[] { "Muster", new DateTime(2026, 3, 2), 7.5 },
                new object[] { "Beispiel", DBNull.Value, 10.25 });

            // In de-DE, 7.5 formats as 7,50, so a comma decimal is written even though the comma
            // is also the field separator. DBNull gives an empty field.
            Assert.Equal(new[] { "Name,Datum,Stunden", "\"Muster\",02.03.2026,h=7,50", "\"Beispiel\",,h=10,25" }, lines);
        }

        [Fact]
        public void AdvancedExportInFixedWidthPadsCutsAndWritesNoSeparators()
        {
            var columns = new List<ExportConfigurationColumn> { Column("Nr", width: 4), Column("Name", width: 6), Column("Leer", width: 3) };

            // Fixed length output with no FieldSeparator set.
            var lines = WriteAdvancedExport(new ExportConfiguration { IsFixedLengthOutput = true }, columns,
                new object[] { 17, "Musterfrau", DBNull.Value });

            // 17 is padded on the left to 4 characters ("  17"), Musterfrau is cut to its first 6
            // characters, and DBNull fills 3 spaces.
            Assert.Equal(new[] { "  17Muster   " }, lines);
        }

        /// <summary>
        /// The item the formula reads. Its property names are the names the expression uses.
        /// </summary>
        private class DayTimes
        {
            public TimeSpan Drive { get; set; }
            public TimeSpan Work { get; set; }
        }

        [Fact]
        public void AFormulaColumnReadsItsNamesFromTheItemWithTimesInSeconds()
        {
            // The expression uses two names, so two parameters are expected, Drive and Work.
            var helper = new ExpressionHelper("Drive + Work > 5400 and Drive >= 3600");

            Assert.False(helper.HasError);
            // The parameters are sorted first, because their order is not fixed.
            Assert.Equal(new[] { "Drive", "Work" }, helper.Parameters.Select(p => p.ParamName).OrderBy(n => n).ToArray());
            // Times are taken in seconds: 3600 + 1860 = 5460, which is above 5400, and Drive is
            // exactly 3600, so the result is true.
            Assert.True(helper.EvaluateBoolean(new DayTimes { Drive = TimeSpan.FromHours(1), Work = TimeSpan.FromMinutes(31) }));
            // 3540 + 7200 is above 5400, but Drive at 3540 is below 3600, so the result is false.
            Assert.False(helper.EvaluateBoolean(new DayTimes { Drive = TimeSpan.FromMinutes(59), Work = TimeSpan.FromHours(2) }));
            // A trailing operator with no operand is reported through HasError.
            Assert.True(new ExpressionHelper("Drive +").HasError);
        }

        [Fact]
        public void ExportedDownloadsWithTheSameNameGetTheNextFreeMinute()
        {
            Func<string, ExportFile> card = name => new ExportFile { FileName = name, Prefix = "", RefType = (short)ReferenceTypes.DriverCard };
            // Three driver card files share one name and time (1430). A fourth has its own name.
            var files = new[] { card("C_20260302_1430_H_Muster_DF00001234.DDD"), card("C_20260302_1430_H_Muster_DF00001234.DDD"),
                card("C_20260302_1430_H_Muster_DF00001234.DDD"), card("C_20260302_0915_E_Beispiel_DF00005678.DDD") };

            var rename = typeof(ExportWrapper).GetMethod("DoFileNameRenaming", BindingFlags.Static | BindingFlags.NonPublic);
            // The private static DoFileNameRenaming is invoked with the EU country spec.
            var result = (List<ExportFile>)rename.Invoke(null, new object[] { files, CountrySpec.EU });

            // The duplicates move on one minute each (1430, 1431, 1432). The first keeps its name,
            // and the unique file is left untouched.
            Assert.Equal(new[] { "C_20260302_1430_H_Muster_DF00001234.DDD", "C_20260302_1431_H_Muster_DF00001234.DDD",
                "C_20260302_1432_H_Muster_DF00001234.DDD", "C_20260302_0915_E_Beispiel_DF00005678.DDD" }, result.Select(f => f.FileName).ToArray());
            // IsRenamed is set only on the two names that changed.
            Assert.Equal(new[] { false, true, true, false }, result.Select(f => f.IsRenamed).ToArray());
        }

        [Fact]
        public void MergeExportNamesADriversFileFromItsGroupPathAndNamesWithoutPathCharacters()
        {
            // As Export.ExportDriversToFile names a driver's file: "D_" + the parts joined by "_" + "_driver".
            string name = DradeVik.Tplus.ExportMergeLibrary.Export.CleanFileName("_", "Firma\\Nord/Ost", "Muster", "Hans Peter", "17");

            // Backslash, slash and space inside a part all become "_", and the parts are joined
            // with the given "_".
            Assert.Equal("Firma_Nord_Ost_Muster_Hans_Peter_17", name);
        }

        [Fact]
        public void MergeImportReadsADriverTheExportWroteAndNoOtherType()
        {
            var library = typeof(DradeVik.Tplus.ExportMergeLibrary.Export);
            var write = library.GetMethod("Serialize", BindingFlags.Static | BindingFlags.NonPublic);
            var read = typeof(DradeVik.Tplus.ExportMergeLibrary.Import).GetMethod("Deserialize", BindingFlags.Static | BindingFlags.NonPublic);
            // A unique name in the temp folder without an extension. Serialize writes to this path
            // plus ".BIN".
            string path = Path.Combine(Path.GetTempPath(), "merge-" + Guid.NewGuid().ToString("N"));
            try
            {
                var driver = new DradeVik.Tplus.ExportMergeLibrary.TableClasses.DriverItem { Surname = "Muster", Date_b = new DateTime(1980, 5, 17),
                    BlindOutOverrideInfriItems = new List<DradeVik.Tplus.ExportMergeLibrary.TableClasses.BlindOutOverrideInfriItem> { new DradeVik.Tplus.ExportMergeLibrary.TableClasses.BlindOutOverrideInfriItem { Number = 3 } } };
                // Serialize is generic, so it is closed over the object's own type before it is
                // invoked.
                write.MakeGenericMethod(driver.GetType()).Invoke(null, new object[] { driver, path });
                var back = (DradeVik.Tplus.ExportMergeLibrary.TableClasses.DriverItem)read.Invoke(null, new object[] { path + ".BIN" });
                Assert.Equal("Muster", back.Surname);
                Assert.Equal(new DateTime(1980, 5, 17), back.Date_b);
                // The nested list comes back with its item intact.
                Assert.Equal(3, back.BlindOutOverrideInfriItems.Single().Number);

                // A StringBuilder is written to the same path, so the driver's file is
                // overwritten.
                write.MakeGenericMethod(typeof(System.Text.StringBuilder)).Invoke(null, new object[] { new System.Text.StringBuilder("Muster"), path });
                // Deserialize refuses the StringBuilder. Because the call goes through reflection,
                // the SerializationException arrives wrapped in a TargetInvocationException.
                var refused = Assert.Throws<TargetInvocationException>(() => read.Invoke(null, new object[] { path + ".BIN" }));
                Assert.IsType<SerializationException>(refused.InnerException);
            }
            finally
            {
                // Only the .BIN file exists, because Serialize added the extension.
                File.Delete(path + ".BIN");
            }
        }
    }
}
