/*
 * Tests the task list, the task list form, the driver qualification control and the Scheduler
 * without a database. Each load is let fail against the unreachable server, and then the fields
 * and properties its loader would fill are set by name through MainWindow.Get, Set and Call. The
 * bind or fill step the load would have run next is then called. The constructor puts the
 * connection string, a user and the logged-in flag into the shared MainProperties, and Dispose
 * puts the saved values back and disposes the host form. Show docks a control in that one host
 * form, and OnDialog answers the modal dialogs that button clicks open.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DradeVik.Tplus.Credentials;
using User = DradeVik.Tplus.Entities.Org.User;
using DradeVik.Windows.Forms.Controls;
using GaltaFen.DataContract;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using TachoPlus.SchedulerLib;
using TachoPlus.SchedulerLib.DriverControls;
using TPlus.Wrapper.Logging;
using TPlus.Wrapper.Schedule;
using Xunit;
using Driver = DradeVik.Tplus.Entities.Org.Driver;

namespace TachoPlus.Tests
{
    /// <summary>
    /// 021's task and appointment lists and the driver's qualification list. Their data comes from SQL Server, which
    /// is not here: each list's read ends in the connection's SqlException (port 1 refuses), and the list is then fed
    /// the items its loader would return, as its load hands them on.
    /// </summary>
    [Collection("WinForms")]
    public class ScheduleListsTests : IDisposable
    {
        /// <summary>
        /// Connect Timeout=3 bounds how long each expected SqlException can take if the connection
        /// attempt hangs instead of being refused.
        /// </summary>
        private const string NoServer = "Data Source=127.0.0.1,1;Initial Catalog=db_tplus_base;User ID=tplus;Password=x;Connect Timeout=3";
        /// <summary>
        /// Field initializers run before the constructor body, so these three capture the global
        /// values before the constructor overwrites them.
        /// </summary>
        private readonly string _connection = MainProperties.ConnectionString;
        private readonly User _user = MainProperties.User;
        private readonly bool _loggedIn = MainProperties.IsLoggedIn;
        /// <summary>
        /// Each test gets its own class instance and so its own host form, which Dispose closes.
        /// </summary>
        private readonly Form _host = new Form { Width = 900, Height = 500 };

        public ScheduleListsTests()
        {
            MainProperties.ConnectionString = NoServer;
            // Every test runs logged in as this user with this single role.
            MainProperties.User = new User { IxUser = 3, Login = "dispo", IsActive = true, UserRole = Role.EditDriverProfessionalQualificationsSettings };
            MainProperties.IsLoggedIn = true;
        }

        /// <summary>
        /// Called after each test, whether it passed or failed, so one test's global settings never
        /// leak into the next.
        /// </summary>
        public void Dispose()
        {
            _host.Dispose();
            MainProperties.ConnectionString = _connection;
            MainProperties.User = _user;
            MainProperties.IsLoggedIn = _loggedIn;
        }

        /// <summary>
        /// The control is added to the shared host and the form is shown, so its handle exists.
        /// DoEvents then handles pending messages before the test reads or clicks anything.
        /// </summary>
        private T Show<T>(T control) where T : Control
        {
            control.Dock = DockStyle.Fill;
            _host.Controls.Add(control);
            _host.Show();
            Application.DoEvents();
            return control;
        }

        /// <summary> While the result lives, the dialog of type T the code opens is handled by the action.</summary>
        internal static IDisposable OnDialog<T>(Action<T> act) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, and it also ticks inside the message
            // loop of a modal dialog. That lets it reach a dialog while the click that opened it
            // is still blocked.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only a visible form of type T counts, so an instance that exists but is not yet
                // shown is passed over until a later tick.
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                // The timer is stopped before the action runs, so the action handles the dialog
                // once even if closing it takes further ticks.
                timer.Stop();
                act(dialog);
            };
            timer.Start();
            // Disposing the returned timer ends the polling, including when no dialog ever
            // appeared.
            return timer;
        }

        [Fact]
        public void ATaskAddedOnADriversListIsListedLinkedToTheDriverAndKeptUntilTheLoaderTakesIt()
        {
            var list = Show(new ControlScheduleList());
            var driver = new Driver { IxDriver = 7, SurName = "Muster", FirstName = "Max" };
            // FillForm fails at its database read, so the list is then fed by hand what its loader
            // would have returned.
            Assert.ThrowsAny<SqlException>(() => list.FillForm(driver, null, 0));
            // the driver's appointment as the loader returns it
            list.ListScheduleItems = new List<ScheduleItem> { new ScheduleItem(new DateTime(2026, 5, 4, 9, 0, 0)) { Id = 11, Title = "Werkstatt", Type = ScheduleItemType.Appointment } };
            // Binding is what fills the list view from ListScheduleItems; setting the property
            // alone does not.
            MainWindow.Call(list, "BindObjectsToList");

            // The click below opens FormEditSchedule modally and returns only after the timer has
            // filled the dialog and pressed OK.
            using (OnDialog<FormEditSchedule>(dialog =>
            {
                MainWindow.Get<TextBox>(dialog, "textBoxTitle").Text = "Fahrerkarte erneuern";
                MainWindow.Get<RadioButton>(dialog, "radioButtonTask").Checked = true;
                MainWindow.Get<Button>(dialog, "btnOk").PerformClick();
            }))
                MainWindow.Get<Button>(list, "buttonAddSchedule").PerformClick();

            var olv = MainWindow.Get<ObjectListView>(list, "olvScheduleList");
            // Column 1 holds the title; the new task comes after the loaded appointment.
            Assert.Equal(new[] { "Werkstatt", "Fahrerkarte erneuern" }, olv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            ScheduleItem task = list.ListScheduleItems[1];
            Assert.Equal((ScheduleItemType.Task, 7L, "Muster  Max"), (task.Type, task.DriverList.Single().Key, task.DriverList.Single().Value));
            Assert.True(list.IsEdited && list.HasTempSchedules);

            // the save of the new task is refused; it stays queued for the next Save
            Assert.ThrowsAny<SqlException>(() => list.Save());
            // The refused save leaves the new task both flagged as temporary and in the unsaved
            // list.
            Assert.True(list.HasTempSchedules);
            Assert.Contains(task, MainWindow.Get<List<ScheduleItem>>(list, "_listUnsavedScheduleItems"));
        }

        [Fact]
        public void TheTaskListIsRefusedWithoutAServerAndFiltersTheLoadedItemsByTheirText()
        {
            using (var form = new FormScheduleList())
            {
                // The Load handler is called directly with a null sender; its read fails like the
                // others.
                Assert.ThrowsAny<SqlException>(() => MainWindow.Call(form, "FormScheduleList_Load", null, EventArgs.Empty));
                var olv = MainWindow.Get<ObjectListView>(form, "olvScheduleList");
                // SetupGrid is run by hand because the failed Load did not get that far, and
                // binding needs the columns.
                MainWindow.Call(form, "SetupGrid", olv);
                form.ListScheduleItems = new List<ScheduleItem>
                {
                    new ScheduleItem(new DateTime(2026, 5, 4)) { Title = "Reifenwechsel", Description = "Sattelzug 12" },
                    new ScheduleItem(new DateTime(2026, 5, 6)) { Title = "Fahrerkarte erneuern", Type = ScheduleItemType.Task },
                };
                MainWindow.Call(form, "BindObjectsToList");

                // "REIFEN" matches "Reifenwechsel", so the filter ignores case; an empty filter
                // brings both items back.
                form.FilterList("REIFEN");
                Assert.Equal(new[] { "Reifenwechsel" }, olv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                form.FilterList("");
                Assert.Equal(2, olv.Items.Count);
            }
        }

        [Fact]
        public void AQualificationAddedAndDatedCountsTowardsTheRegistrationDateLoggedOnSave()
        {
            // without an expert licence the list is read-only
            using (var unlicensed = new DriverProfessionalDriverQualificationsControl())
                Assert.False(MainWindow.Get<Button>(unlicensed, "btnAdd").Enabled);
            var saved = LicenceCollection.AllLicences;
            LicenceCollection.AllLicences = new LicenceCollection();
            // The licence is in place only while the control is built. btnAdd still works after
            // the old licences return, so the control settles its edit rights at construction.
            LicenceCollection.AllLicences.Insert(new Licence { LicenceType = 90, LicenceNumber = 4711, LastAccess = DateTime.UtcNow.AddDays(-1), ValidUntil = DateTime.UtcNow.AddDays(100) });
            DriverProfessionalDriverQualificationsControl control;
            try { control = Show(new DriverProfessionalDriverQualificationsControl()); }
            finally { LicenceCollection.AllLicences = saved; }
            var driver = new Driver { IxDriver = 7, SurName = "Muster", FirstName = "Max" };
            Assert.ThrowsAny<SqlException>(() => control.FillForm(driver, 0));
            // the module catalogue, the driver's header and (no) modules as FillForm's loaders return them
            typeof(DriverProfessionalDriverQualificationsControl).GetField("_listQualifications", MainWindow.Any).SetValue(control, new List<ProfessionalDriverQualification>
            {
                new ProfessionalDriverQualification { Id = 3, Name = "Modul 1 Sicherheitstechnik", IsProfessionalQualificationCourse = true },
                new ProfessionalDriverQualification { Id = 4, Name = "Erste Hilfe" },
            });
            typeof(DriverProfessionalDriverQualificationsControl).GetProperty("DriverProfessionalQualifications").SetValue(control, new List<DriverProfessionalDriverQualifications>());
            typeof(DriverProfessionalDriverQualificationsControl).GetProperty("DriverProfessionalQualificationsHeader").SetValue(control, new DriverProfessionalDriverQualificationsHeader
            {
                DriverId = 7, LastQualificationDate = new DateTime(2024, 3, 15), NextQualificationDate = new DateTime(2029, 3, 15), RequiredModulesNumber = 5, WarningMonthsUntilNextRegistration = 6
            });
            MainWindow.Call(control, "FillHeader");
            MainWindow.Call(control, "SetObjects");

            // The new row takes the driver's id 7 and the catalogue entry with Id 3.
            MainWindow.Get<Button>(control, "btnAdd").PerformClick();
            var added = control.DriverProfessionalQualifications.Single();
            Assert.Equal((7L, 3), (added.DriverId, added.ProfessionalDriverQualificationId));
            var olv = MainWindow.Get<ObjectListView>(control, "olvDriverQualificationsList");
            Assert.Equal("Modul 1 Sicherheitstechnik", olv.Items[0].SubItems[1].Text);

            // the completion date typed into the module's date cell
            olv.Items[0].Selected = true;
            // Column 3 is the completion date. Editing it opens a DateTimePicker inside the list
            // view, and PossibleFinishCellEditing commits the picker's value to the row.
            MainWindow.Call(olv, "StartCellEdit", olv.Items[0], 3);
            olv.Controls.OfType<DateTimePicker>().Single().Value = new DateTime(2025, 5, 10);
            olv.PossibleFinishCellEditing();
            Assert.Equal(new DateTime(2025, 5, 10), added.IssueDate);
            // Example: 5 required modules minus 1 done leaves 4. At 6 months each that is 24
            // months, and 24 months back from 15.03.2029 gives 15.03.2027.
            Assert.Equal("1", MainWindow.Get<TextBox>(control, "textBoxModulesDoneSinceLastQualification").Text);
            // 4 modules left, 6 months each, back from the next qualification
            Assert.Equal(new DateTime(2027, 3, 15), MainWindow.Get<DateTimePicker>(control, "dateTimePickerRegistrationAppointment").Value.Date);

            // Save sets the header's registration date and writes its log entry before the
            // database write fails, so both can be checked after the SqlException.
            var logger = new Logger("test", NoServer);
            Assert.ThrowsAny<SqlException>(() => control.Save(logger));
            Assert.Equal(new DateTime(2027, 3, 15), control.DriverProfessionalQualificationsHeader.NextQualificationRegistrationDate);
            // With no registration date stored before, the log shows "-" as the old value.
            Assert.Contains(logger.TempLogs, l => l.Comment.Contains("Anmeldetermin: - --> " + new DateTime(2027, 3, 15).ToShortDateString()));
        }

        [Fact]
        public void APastNextQualificationDateIsSavedAsTodayAndLoggedFromTheStoredDate()
        {
            // No licence is inserted here; saving the header works without one.
            var control = Show(new DriverProfessionalDriverQualificationsControl());
            var driver = new Driver { IxDriver = 7, SurName = "Muster", FirstName = "Max" };
            Assert.ThrowsAny<SqlException>(() => control.FillForm(driver, 0));
            // the (empty) module catalogue, the driver's header and (no) modules as FillForm's loaders return them
            typeof(DriverProfessionalDriverQualificationsControl).GetField("_listQualifications", MainWindow.Any).SetValue(control, new List<ProfessionalDriverQualification>());
            typeof(DriverProfessionalDriverQualificationsControl).GetProperty("DriverProfessionalQualifications").SetValue(control, new List<DriverProfessionalDriverQualifications>());
            typeof(DriverProfessionalDriverQualificationsControl).GetProperty("DriverProfessionalQualificationsHeader").SetValue(control, new DriverProfessionalDriverQualificationsHeader
            {
                DriverId = 7, LastQualificationDate = new DateTime(2024, 3, 15), NextQualificationDate = new DateTime(2029, 3, 15), RequiredModulesNumber = 5, WarningMonthsUntilNextRegistration = 6
            });
            MainWindow.Call(control, "FillHeader");

            // a next qualification date two months back is taken as today
            MainWindow.Get<DateTimePicker>(control, "dateTimePickerNextQualification").Value = DateTime.Today.AddMonths(-2);

            var logger = new Logger("test", NoServer);
            Assert.ThrowsAny<SqlException>(() => control.Save(logger));
            Assert.Equal(DateTime.Today, control.DriverProfessionalQualificationsHeader.NextQualificationDate);
            // The log's old value is the header's stored 15.03.2029, not the date typed into the
            // picker.
            Assert.Contains(logger.TempLogs, l => l.Comment.Contains(new DateTime(2029, 3, 15).ToShortDateString() + " --> " + DateTime.Today.ToShortDateString()));
        }

        [Fact]
        public void TheSchedulerIsRefusedWithoutAServerAndFindsTheDaysOfTheItemsItWouldRead()
        {
            DateTime from = new DateTime(2026, 5, 1), to = new DateTime(2026, 5, 31);
            // The constructor reads the period's items from the database, so it fails here.
            Assert.ThrowsAny<SqlException>(() => new Scheduler(from, to));
            // the items as GetScheduleForPeriod pairs them with their run times: a task every Monday, a working status
            // over two days (its start only)
            var weekly = new ScheduleItemRules(new ScheduleItem(new DateTime(2026, 5, 4, 8, 0, 0))
                { Type = ScheduleItemType.QUARIREX, OccurrenceType = ScheduleItemOccurrenceType.Weekly, FrequencyWeekDays = WeekDay.Monday, OcurrenceStopDateTime = to });
            var status = new ScheduleItemRules(new ScheduleItem
                { Type = ScheduleItemType.WorkingStatus, StartDateTime = new DateTime(2026, 5, 12, 6, 0, 0), StopDateTime = new DateTime(2026, 5, 13, 18, 0, 0) });
            // GetUninitializedObject skips the constructor and its query. Every field keeps its
            // default value until the test sets it.
            var scheduler = (Scheduler)FormatterServices.GetUninitializedObject(typeof(Scheduler));
            scheduler.DictonaryScheduleItemsTime = new Dictionary<ScheduleItemRules, List<DateTime>>
            {
                { weekly, weekly.GetExecutionDateTimesInPeriod(from, to) },
                { status, new List<DateTime> { status.ScheduleItem.StartDateTime } },
            };

            // 11.05.2026 is a Monday, one week after the first run on 04.05, so only the weekly
            // task matches.
            Assert.Equal(new[] { weekly }, scheduler.ScheduleItemsContainedOnDay(new DateTime(2026, 5, 11)));
            // The working status is found on 13.05 from its span, although its only run time is
            // its start on the 12th.
            Assert.Equal(new[] { status }, scheduler.ScheduleItemsContainedOnDay(new DateTime(2026, 5, 13)));
            // For the same reason nothing starts on the 13th.
            Assert.Empty(scheduler.ScheduleItemsStartingOnDay(new DateTime(2026, 5, 13)));
            // On the 14th the status has ended and the task has no run, since it falls on a
            // Thursday.
            Assert.False(scheduler.HasDataForDay(new DateTime(2026, 5, 14)));
        }

        [Fact]
        public void AnUpdatedWorkingStatusStaysInTheSchedulerWithItsStartAsLoadingKeepsIt()
        {
            // loaded over May: a working status from 30.04 to 02.05 (working statuses are read whatever their dates)
            var status = new ScheduleItemRules(new ScheduleItem
                { Type = ScheduleItemType.WorkingStatus, StartDateTime = new DateTime(2026, 4, 30, 6, 0, 0), StopDateTime = new DateTime(2026, 5, 2, 18, 0, 0) });
            var scheduler = (Scheduler)FormatterServices.GetUninitializedObject(typeof(Scheduler));
            // The scheduler is uninitialised, so the period the items were loaded over is set by
            // name before UpdateItem.
            MainWindow.Set(scheduler, "FromDateTime", new DateTime(2026, 5, 1));
            MainWindow.Set(scheduler, "OccurrenceEndDateTime", new DateTime(2026, 5, 31));
            scheduler.DictonaryScheduleItemsTime = new Dictionary<ScheduleItemRules, List<DateTime>>
            {
                { status, new List<DateTime> { status.ScheduleItem.StartDateTime } },
            };

            scheduler.UpdateItem(status);
            // The start on 30.04 lies before the period's 01.05, yet it is kept as the single run
            // time.
            Assert.Equal(new[] { status.ScheduleItem.StartDateTime }, scheduler.DictonaryScheduleItemsTime[status]);
            // 02.05 falls inside the span from 30.04 to 02.05.
            Assert.Equal(new[] { status }, scheduler.ScheduleItemsContainedOnDay(new DateTime(2026, 5, 2)));
        }

        [Fact]
        public void TheEntitiesUnderACategoryStopAtTheMaximumAndEndWithDots()
        {
            // Each name becomes a driver filter whose id is its position in the list.
            List<EntityFilter> Names(params string[] names) => names.Select((n, i) => new EntityFilter(i, n, EntityType.Driver)).ToList();
            // With a maximum of 4, the fifth name V3 is left out and the dots close the text.
            Assert.Equal("A, B, V1, V2....", Utils.GetScheduleItemEntitiesDescription(Names("A", "B"), Names("V1", "V2", "V3"), null, 4));
        }
    }
}
