/*
 * Drives WinForms controls of the shared UI in-process and checks what they show and return.
 * Controls are created directly and shown where timers matter. Their children are found by type
 * with the Find helpers or reached by member name through MainWindow.Get, Set and Call. Timer
 * behaviour is tested by pumping Application.DoEvents in bounded loops, and the search tests build
 * SQL through real condition rows. The one test that would reach a database points the connection
 * string at local port 1 and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DradeVik.Tplus.Credentials;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Windows.Forms;
using DradeVik.Windows.Forms.Controls;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Parser;
using DradeVik.Tplus;
using TachoPlus.SharedControls.MasterDataExtendedSearch;
using TachoPlus.SharedControls.Settings;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, never in parallel.
    /// </summary>
    [Collection("WinForms")]
    public class SharedControlsTests
    {
        /// <summary>
        /// Fully filled night drive settings; only the start and end of the rule window vary
        /// between uses.
        /// </summary>
        private static ExtendedNightDriveRulesSettings NightRules(TimeSpan start, TimeSpan end) => new ExtendedNightDriveRulesSettings
        {
            IsActive = true,
            RuleDayStartTime = start,
            RuleDayEndTime = end,
            MininumShiftDurationBetweenRulePeriod = TimeSpan.FromHours(7),
            CheckVehicleNeedsToBeDrivenInTeam = true,
            CardChangeTolerance = TimeSpan.FromMinutes(10),
            CheckDriverNeedsToChange = true,
            MaxDriveTimeBeforeDriverNeedsToChange = TimeSpan.FromHours(4.5),
            MaxDriveTimeBeforeDriverNeedsToChangeTolerance = TimeSpan.FromMinutes(15),
            MaxDriveTimeBeforeDriverNeedsToChangeSeriousInfringement = TimeSpan.FromMinutes(30),
            CheckMaxTeamShiftTime = false,
            MaxTeamShiftTime = TimeSpan.FromHours(10),
            MaxTeamShiftTimeTolerance = TimeSpan.FromMinutes(5),
            MaxTeamShiftTimeSeriousInfringement = TimeSpan.FromMinutes(20),
        };

        [Fact]
        public void NightDriveRulesControlGivesBackTheSettingsItShowsAndRefusesAnEmptyWindow()
        {
            using (var control = new ExtendedNightDriveRulesSettingsControl())
            {
                var settings = NightRules(TimeSpan.FromHours(22), TimeSpan.FromHours(6));
                control.SetExtendedNightDriveRulesSettings(settings);

                // errors is empty when every field is acceptable.
                var read = control.GetExtendedNightDriveRulesSettings(out string errors);

                Assert.Equal("", errors);
                // The control writes the shown values back into the object it was given and
                // returns that same instance.
                Assert.Same(settings, read);
                Assert.Equal(TimeSpan.FromHours(22), read.RuleDayStartTime);
                Assert.Equal(TimeSpan.FromHours(6), read.RuleDayEndTime);
                Assert.Equal(TimeSpan.FromHours(4.5), read.MaxDriveTimeBeforeDriverNeedsToChange);
                Assert.Equal(TimeSpan.FromMinutes(30), read.MaxDriveTimeBeforeDriverNeedsToChangeSeriousInfringement);
                Assert.False(read.CheckMaxTeamShiftTime);

                // Start equal to end leaves a window of no length: refused, settings untouched.
                var empty = NightRules(TimeSpan.FromHours(8), TimeSpan.FromHours(8));
                control.SetExtendedNightDriveRulesSettings(empty);
                // A refused read returns null, and the message names the rule start field.
                Assert.Null(control.GetExtendedNightDriveRulesSettings(out errors));
                Assert.Contains("Regelstart", errors);
            }
        }

        [Fact]
        public void FileStatusFormCountsTheFilesFiltersTheFailedOnesAndClosesItself()
        {
            var files = new List<FileInformation>
            {
                new FileInformation { FilePath = "/tmp/a.ddd" },
                new FileInformation { FilePath = "/tmp/b.ddd" },
            };
            using (var form = new FormFileToParseStatus())
            {
                form.Show();
                form.SetFileList(files);
                // The label reads finished files, a slash and the total.
                Assert.Equal("0 / 2", form.lblFileCountStatus.Text);

                files[0].HasError = false;
                // A file already in the list counts as done once updated: 1 of 2.
                form.AddUpdateFileStatus(files[0]);
                Assert.Equal("1 / 2", form.lblFileCountStatus.Text);

                // A file not in the list yet is added to it and gets its row.
                var late = new FileInformation { FilePath = "/tmp/c.ddd", HasError = true, ErrorMessage = "bad" };
                form.AddUpdateFileStatus(late);
                // The form adds the unknown file to the very list passed to SetFileList, so the
                // caller's list grows to three.
                Assert.Equal(3, files.Count);
                Assert.EndsWith("/ 3", form.lblFileCountStatus.Text);

                var grid = Find<ObjectListView>(form);
                Assert.Equal(3, grid.Items.Count);
                // Ticking the filter box leaves only the rows of files with an error; the row text
                // is the file name without its folder.
                Find<CheckBox>(form).Checked = true;
                Assert.Equal(new[] { "c.ddd" }, grid.Items.Cast<ListViewItem>().Select(i => i.Text));

                // Auto close: the countdown starts at once and closes the form after about 3 s.
                var closing = new FormFileToParseStatus();
                closing.Show();
                closing.SetFileList(new List<FileInformation>());
                // This second form is not in a using block, because the timer closes and disposes
                // it.
                closing.StartClosingTimer();
                var watch = Stopwatch.StartNew();
                // DoEvents pumps the message queue on this thread so the form's timer ticks; the
                // loop ends after 8 s at most, so a form that never closes fails the assert
                // instead of stalling the run.
                while (!closing.IsDisposed && watch.ElapsedMilliseconds < 8000)
                    Application.DoEvents();
                Assert.True(closing.IsDisposed);
                // Closing sooner than 2 s, or not at all, both fail.
                Assert.InRange(watch.ElapsedMilliseconds, 2000, 8000);
            }
        }

        [Fact]
        public void FileStatusFormStaysOpenWhenTheFilterIsTickedInTheLastSecondOfTheCountdown()
        {
            using (var form = new FormFileToParseStatus())
            {
                form.Show();
                form.SetFileList(new List<FileInformation>());
                form.StartClosingTimer();
                // Two ticks shown ("(03)", "(02)"): the next tick is the last one.
                var watch = Stopwatch.StartNew();
                // Waits until the close button's countdown text, read from the private button by
                // name, ends in (02).
                while (!MainWindow.Get<Button>(form, "buttonClose").Text.EndsWith("(02)") && watch.ElapsedMilliseconds < 8000)
                    Application.DoEvents();
                // Ticking the filter now must stop the countdown; 2.5 s is longer than the
                // remaining tick needs to close the form.
                Find<CheckBox>(form).Checked = true;
                watch.Restart();
                while (!form.IsDisposed && watch.ElapsedMilliseconds < 2500)
                    Application.DoEvents();
                Assert.False(form.IsDisposed);
            }
        }

        private static T Find<T>(Control parent) where T : Control
        {
            // Depth-first search in control order: it returns the first T met, parent before
            // children, or null when there is none.
            foreach (Control c in parent.Controls)
            {
                if (c is T t) return t;
                var inner = Find<T>(c);
                if (inner != null) return inner;
            }
            return null;
        }

        [Fact]
        public void PasswordPolicyChecksComplexityAndExpiry()
        {
            // At least eight characters with an upper case letter and a digit; 90 days until
            // expiry, with warnings in the last 10.
            var policy = new PasswordPolicy { MinLength = 8, RequireUpperCase = true, RequireDigit = true, ExpirationDays = 90, WarningDays = 10 };

            Assert.True(policy.IsPasswordValid("Abcdefg1"));
            Assert.False(policy.IsPasswordValid("Abcdef1"));   // too short
            Assert.False(policy.IsPasswordValid("abcdefg1"));  // no upper case letter
            Assert.False(policy.IsPasswordValid("Abcdefgh"));  // no digit
            // One line for each of the three requirements set here.
            Assert.Equal(3, policy.GetPasswordComplexityText().Split('\n').Length);

            var user = new User { LastPasswordChange = DateTime.Now.Date.AddDays(-85) };
            // Changed 85 days ago: 90 - 85 = 5 days remain, inside the 10-day warning span, so not
            // expired but warned.
            Assert.False(policy.IsPasswordExpired(user, out bool warn, out int days));
            Assert.True(warn);
            Assert.Equal(5, days);

            user.LastPasswordChange = DateTime.Now.Date.AddDays(-90);
            // At exactly 90 days the password counts as expired.
            Assert.True(policy.IsPasswordExpired(user, out warn, out days));

            // Without an expiry the age of the password does not matter.
            Assert.False(new PasswordPolicy().IsPasswordExpired(user, out warn, out days));
            Assert.False(warn);
        }

        [Fact]
        public void SearchRowOffersTheOperatorsAndValuesOfTheChosenPropertysType()
        {
            // A string property searched as bytes and an enum property, in that order in the
            // property box.
            var conditions = new List<ISearchCondition>
            {
                new SearchCondition<string> { PropertyText = "Kennzeichen", DBColumn = "id_plate", ContainsBytes = true },
                new SearchCondition<TachographTypes> { PropertyText = "Tachographentyp", DBColumn = "tachograph_type" },
            };
            using (var row = new SearchControlRow(SearchType.Vehicles, new List<SearchControlRow>(), conditions, new List<User>()))
            {
                // A byte column is searched by pattern only.
                Assert.Equal(new[] { "LIKE", "NOT LIKE", "IS NULL" }, Operators(row));

                // The property box is the only one bound to a DataSource; index 1 picks the enum
                // property.
                Find<ComboBoxEx>(row, c => c.DataSource != null).SelectedIndex = 1;
                Assert.Equal(new[] { "=", "!=", "IS NULL" }, Operators(row));
                // For an enum, the value box lists the members with int keys; the keys are sorted
                // before comparing, so their item order does not matter.
                var values = Find<ComboBoxEx>(row, c => c.DataSource == null && c.Items.Count == 3 && (c.Items[0] as ComboBoxItem)?.Key is int);
                Assert.Equal(new object[] { 0, 1, 2 }, values.Items.Cast<ComboBoxItem>().Select(i => i.Key).OrderBy(k => (int)k));
            }
        }

        [Fact]
        public void SearchGroupKeepsAnIsNullConditionApartFromTheConditionBeforeIt()
        {
            // Surname = 'Miller' and no e-mail: a driver with an empty e-mail but another surname must not match.
            using (var group = (SearchControl)Activator.CreateInstance(typeof(SearchControl), true))
            {
                // The control is made through its non-public constructor, so its private
                // collections are set by name before any condition is added.
                MainWindow.Set(group, "sqlCommands", new Dictionary<string, object>());
                MainWindow.Set(group, "users", new List<User>());
                group.SearchType = SearchType.Drivers;
                // Two condition rows, filled in below through the same combo boxes a user would
                // use.
                MainWindow.Call(group, "AddCondition");
                MainWindow.Call(group, "AddCondition");
                var rows = MainWindow.Get<List<SearchControlRow>>(group, "conditions");
                Choose(rows[0], "surname", "=");
                MainWindow.Get<TextBox>(rows[0], "textBox_Value").Text = "Miller";
                Choose(rows[1], "email", "IS NULL");

                // Runs of whitespace collapse to single spaces, so the comparison ignores the
                // query's layout.
                var sql = System.Text.RegularExpressions.Regex.Replace(group.GetSQLQuery(), @"\s+", " ").Trim();

                // AND binds tighter than OR, so without the parentheses the query would read
                // (surname = @value_0 AND email IS NULL) OR email = '', matching any driver with
                // an empty e-mail whatever the surname.
                Assert.Equal("COALESCE(surname, '') = @value_0 AND ( email IS NULL OR email = '')", sql);
            }
        }

        [Fact]
        public void AnInvalidJobTimeStopsTheTerminalCommunicationSaveWhenNoTerminalExists()
        {
            string connection = TachoPlus.Properties.MainProperties.ConnectionString;
            // A static setting, pointed at local port 1 with a 3 s timeout for this test and put
            // back in finally so later tests see the original.
            TachoPlus.Properties.MainProperties.ConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=db_tplus;User ID=tplus;Password=x;Connect Timeout=3";
            try
            {
                using (var control = new TachoPlus.ConfigCommParamsTerminals())
                {
                    // As the load leaves it without a terminal: the communication group is off, the job time stays open.
                    MainWindow.Get<GroupBox>(control, "groupCommParams").Enabled = false;
                    var job = MainWindow.Get<MaskedTextBox>(control, "txtJob1");
                    job.Text = "25:00";
                    // 25:00 is no valid time of day; the Validating handler is called directly, as
                    // no focus change happens here.
                    MainWindow.Call(control, "txtJob1_Validating", job, new System.ComponentModel.CancelEventArgs());

                    // Refused before the database is asked (there is none here).
                    control.Apply();

                    // The refused time stays as a pending error after Apply.
                    Assert.True(control.ErrorsinErrorProviderPending());
                }
            }
            finally
            {
                TachoPlus.Properties.MainProperties.ConnectionString = connection;
            }
        }

        private static void Choose(SearchControlRow row, string column, string op)
        {
            // The property box is the one with a DataSource; the condition is picked by its
            // DBColumn, and Single throws if none or several match.
            var property = Find<ComboBoxEx>(row, c => c.DataSource != null);
            property.SelectedItem = property.Items.Cast<ISearchCondition>().Single(x => x.DBColumn == column);
            // The operator box is the first whose items carry string keys; the property choice has
            // just refilled it.
            var operators = Find<ComboBoxEx>(row, c => c.Items.Count > 0 && (c.Items[0] as ComboBoxItem)?.Key is string);
            operators.SelectedItem = operators.Items.Cast<ComboBoxItem>().Single(i => (string)i.Key == op);
        }

        /// <summary>
        /// The operator box's keys in the order they are displayed.
        /// </summary>
        private static string[] Operators(SearchControlRow row) =>
            Find<ComboBoxEx>(row, c => c.Items.Count > 0 && (c.Items[0] as ComboBoxItem)?.Key is string).Items.Cast<ComboBoxItem>().Select(i => (string)i.Key).ToArray();

        private static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            // Same depth-first search as the other Find, but only a T that match accepts is
            // returned.
            foreach (Control c in parent.Controls)
            {
                if (c is T t && match(t)) return t;
                var inner = Find(c, match);
                if (inner != null) return inner;
            }
            return null;
        }
    }
}
