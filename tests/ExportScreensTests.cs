/*
 * Runs the export screens and the advanced export without a database: panels are shown and their
 * handlers called by name through MainWindow.Call, and the export file is produced by calling
 * AdvancedExport's steps one at a time with events built in memory. Tests that reach the database
 * expect the connection's SqlException and check that no file was left behind. Dispose restores
 * MainProperties.ConnectionString, and ThisThreadContext lets the group import's awaits resume on
 * the test thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using ExportCommons;
using ExportCommons.Controls;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Export;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Properties;
using TPlus.Wrapper.Export;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// 003's export screens and the advanced export: the settings panel, the export panel, the group export/import
    /// dialog and the export file of a driver's events. No SQL Server is here (port 1 refuses): the steps that read
    /// the database end with the connection's SqlException, the export file is written from the rows the events
    /// query would give.
    /// </summary>
    [Collection("WinForms")]
    public class ExportScreensTests : IDisposable
    {
        // The tests set the program's connection; the next test class finds it as it was.
        private readonly string _connection = MainProperties.ConnectionString;

        /// <summary>
        /// xUnit makes one instance per test, so this runs after each test and restores the
        /// connection captured in the field.
        /// </summary>
        public void Dispose() => MainProperties.ConnectionString = _connection;

        /// <summary>
        /// Connect Timeout=3 keeps each failing connection attempt short.
        /// </summary>
        private const string NoServer = "Data Source=127.0.0.1,1;Initial Catalog=db_tplus_base;User ID=tplus;Password=x;Connect Timeout=3";
        private static readonly DateTime Monday = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);

        private static string NewFolder()
        {
            // Each call makes a fresh, uniquely named temp folder, so tests never see each other's
            // files.
            string path = Path.Combine(Path.GetTempPath(), "tp-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Queues posted callbacks instead of running them, so they run only when the test calls
        /// RunPosted on its own thread.
        /// </summary>
        private sealed class ThisThreadContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> _posted = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state) => _posted.Enqueue(Tuple.Create(d, state));

            public void RunPosted()
            {
                // Drains the queue until it is empty, which includes callbacks posted by callbacks
                // run in the same pass.
                while (_posted.TryDequeue(out var posted))
                    posted.Item1(posted.Item2);
            }
        }

        /// <summary>
        /// Hosts the control filling a visible form and pumps messages once, so its handle and
        /// layout exist before the test uses it.
        /// </summary>
        private static T Shown<T>(T control) where T : Control
        {
            var form = new Form { Size = new System.Drawing.Size(700, 420) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return control;
        }

        [Fact]
        public void TheSettingsPanelSavesTheEnteredExportSettingsAndTheyAreReadBack()
        {
            // A unique config path for each test keeps saved settings from leaking between tests
            // or runs.
            CustomSettingsProvider.SetGlobalConfigPath("tp-export-test-" + Guid.NewGuid().ToString("N"));
            var panel = Shown(new ConfigControl());
            try
            {
                MainWindow.Get<TextBox>(panel, "textBoxExportPath").Text = "/srv/export/lohn.csv";
                MainWindow.Get<NumericUpDown>(panel, "numDaysToExport").Value = 7;
                bool saved = false;
                panel.SaveClicked += (s, e) => saved = true;

                // Calls the click handler directly by name instead of clicking a button.
                MainWindow.Call(panel, "buttonSave_Click", panel, EventArgs.Empty);

                Assert.True(saved);
                var file = System.Xml.Linq.XDocument.Load(CustomSettingsProvider.ConfigFilePath).Root;
                Assert.Equal("/srv/export/lohn.csv", file.Element("ExportPath").Value);
                // Blanks the value in memory and reloads, so the assertions that follow read what
                // was saved to the file.
                ExportCommons.Properties.Settings.Default.ExportPath = "";
                ExportCommons.Properties.Settings.Default.Reload();
                Assert.Equal("/srv/export/lohn.csv", ExportCommons.Properties.Settings.Default.ExportPath);
                // daysToExport is a decimal setting, hence 7m.
                Assert.Equal(7m, ExportCommons.Properties.Settings.Default.daysToExport);
            }
            finally
            {
                panel.FindForm().Dispose();
            }
        }

        [Fact]
        public void TheExportPanelHandsTheExportOnWithAConfiguredExportPath()
        {
            CustomSettingsProvider.SetGlobalConfigPath("tp-export-test-" + Guid.NewGuid().ToString("N"));
            // The path as the settings panel saves it.
            ExportCommons.Properties.Settings.Default.ExportPath = "/srv/export";
            // Saved before the panel is created, so the panel finds a configured path.
            ExportCommons.Properties.Settings.Default.Save();
            var panel = new ExportControl();
            int exports = 0;
            panel.ExportClicked += (s, e) => exports++;

            MainWindow.Call(panel, "buttonExport_Click", panel, EventArgs.Empty);

            // With a path configured, one call raises ExportClicked exactly once.
            Assert.Equal(1, exports);
        }

        /// <summary>The columns of a driver's events export: driver name, kind, start and end of each period.</summary>
        private static ExportConfiguration EventsConfiguration(out List<ExportColumn> columns)
        {
            columns = new List<ExportColumn>
            {
                new ExportColumn { Id = 1, ColumnName = "Name", DataSourceType = AdvancedExportDataSourceType.Driver, DataSourceFieldName = "SurName" },
                new ExportColumn { Id = 2, ColumnName = "Art", DataSourceType = AdvancedExportDataSourceType.DriverEvents, DataSourceFieldName = "EventSubtype" },
                new ExportColumn { Id = 3, ColumnName = "Von", DataSourceType = AdvancedExportDataSourceType.DriverEvents, DataSourceFieldName = "EventStartTime" },
                new ExportColumn { Id = 4, ColumnName = "Bis", DataSourceType = AdvancedExportDataSourceType.DriverEvents, DataSourceFieldName = "EventEndTime" },
            };
            // With no grouping, a header row and ';' as separator, the header line reads
            // Name;Art;Von;Bis, and the file name template yields the configuration name plus
            // .csv.
            var configuration = new ExportConfiguration
            {
                Name = "Ereignisse", GroupBy = ExportConfigurationGroupBy.NoGrouping, IncludeHeaderRow = true, FieldSeparator = ';',
                FileNameTemplate = "[configname].csv"
            };
            // OrderNr follows the list position 0 to 3, which sets the column order in the header
            // and the rows.
            short order = 0;
            foreach (var column in columns)
                configuration.ExportColumnsList.Add(new ExportConfigurationColumn { ExportColumnId = column.Id, ExportColumn = column, OrderNr = order++ });
            return configuration;
        }

        /// <summary>
        /// Builds a driver-card event on the Monday at the given hour; a fractional hour gives
        /// minutes.
        /// </summary>
        private static Event Ev(double hour, EventSubtypes subtype)
        {
            var e = Event.CreateDeep();
            e.DateTime = Monday.AddHours(hour);
            e.EventType = EventTypes.DriverCard;
            e.EventSubType = subtype;
            return e;
        }

        /// <summary>
        /// The export of one driver as AdvancedExport.Export runs it once the driver's data is loaded: the driver and
        /// its events (the periods ExportEventsCalculation builds from the card events of a 06:00-10:00 shift, as
        /// LoadDriverData hands them on), the rows of the configuration, the file; the file's lines.
        /// </summary>
        private static string[] ExportDriverEvents(ExportConfiguration configuration, List<ExportColumn> columns)
        {
            // Built with the unreachable server string, and none of the steps called below is
            // expected to throw because of it.
            var export = new AdvancedExport(configuration, NoServer, columns);
            string folder = NewFolder();
            var parameters = new AdvancedExportParameters { FromDate = Monday, ToDate = Monday, ExportPath = folder, DisplayTimeZoneInfo = TimeZoneInfo.Utc };
            // Called by name on the type, since only the configuration and the parameters are
            // needed to build the helper.
            var helper = (ProcessHelper)MainWindow.Call(typeof(AdvancedExport), "BuildProcessHelper", configuration, parameters);

            var events = new EventsCollection();
            // Drive at 06:00, work at 08:00, pause at 09:00 and drive at 10:00, while the shift
            // ends at 10:00, so the last drive starts exactly at the shift end.
            foreach (var e in new[] { Ev(6, EventSubtypes.DriverDrive), Ev(8, EventSubtypes.DriverWork), Ev(9, EventSubtypes.DriverPause), Ev(10, EventSubtypes.DriverDrive) })
                events.Add(e);
            var shifts = new List<DriverDayActivitiesPostdateShiftRow> { new DriverDayActivitiesPostdateShiftRow { ShiftStart = Monday.AddHours(6), ShiftEnd = Monday.AddHours(10) } };
            // Turns the configuration's sum settings into the subtypes to merge; with default
            // settings the first test expects drive, work and pause to stay separate.
            var sum = (EventSubtypes[])MainWindow.Call(typeof(AdvancedExport), "GetEventTypesToSumTogether", configuration.SumWorkDriveStandByInDriverEvents, configuration.SumEventTypesInDriverEvents);
            helper.Driver = new DradeVik.Tplus.Entities.Org.Driver(42) { SurName = "Mustermann" };
            // Periods are built from the card events inside the shifts; in the first test they are
            // drive, work and pause, and the 10:00 drive adds no row.
            helper.DriverEvents = ExportEventsCalculation.CalculateEvents(42, shifts, Monday, Monday.AddDays(1), sum, configuration.IgnoreNoCardEventsInDriverEvents,
                configuration.GroupConsecutiveSameTypeEventsInDriverEvents, TimeZoneInfo.Utc, events, false, false, TimeSpan.FromMinutes(15));

            // Fills the export table in the ungrouped normal mode from the helper's driver and
            // periods.
            MainWindow.Call(export, "FillTableNormalModeNoGrouping", parameters, helper);
            string path = (string)MainWindow.Call(export, "GetExportFullPath", helper, parameters);
            // The file writer type is created by its name from the export assembly, through its
            // non-public constructor, with the configuration, the helper and the invariant
            // culture.
            var writer = Activator.CreateInstance(typeof(AdvancedExport).Assembly.GetType("ExportCommons.AdvancedExportToFile"),
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null,
                new object[] { configuration, helper, System.Globalization.CultureInfo.InvariantCulture }, null);
            MainWindow.Call(writer, "ExportToFile", path);

            // The template's [configname] was replaced by the configuration name.
            Assert.Equal(Path.Combine(folder, "Ereignisse.csv"), path);
            return File.ReadAllLines(path);
        }

        [Fact]
        public void TheAdvancedExportWritesARowPerPeriodOfTheDriversEvents()
        {
            var lines = ExportDriverEvents(EventsConfiguration(out var columns), columns);

            // One header line plus one line for each period: drive, work, pause.
            Assert.Equal(4, lines.Length);
            // Quotes are stripped before comparing, so the assertion holds whether or not fields
            // are quoted.
            Assert.Equal("Name;Art;Von;Bis", lines[0].Replace("\"", ""));
            // The kind column holds the subtype's numeric value.
            Assert.StartsWith($"Mustermann;{(int)EventSubtypes.DriverDrive};", lines[1].Replace("\"", ""));
            Assert.StartsWith($"Mustermann;{(int)EventSubtypes.DriverWork};", lines[2].Replace("\"", ""));
            Assert.StartsWith($"Mustermann;{(int)EventSubtypes.DriverPause};", lines[3].Replace("\"", ""));
        }

        [Fact]
        public void EventTypesNamedToSumAreExportedAsOneDrivePeriod()
        {
            var configuration = EventsConfiguration(out var columns);
            // Naming work and standby to be summed folds the 08:00-09:00 work into the drive
            // period, leaving drive and pause: a header plus two lines.
            configuration.SumEventTypesInDriverEvents = "DriverWork; DriverStandby";

            var lines = ExportDriverEvents(configuration, columns);

            Assert.Equal(3, lines.Length);
            Assert.StartsWith($"Mustermann;{(int)EventSubtypes.DriverDrive};", lines[1].Replace("\"", ""));
            Assert.StartsWith($"Mustermann;{(int)EventSubtypes.DriverPause};", lines[2].Replace("\"", ""));
        }

        [Fact]
        public void AShiftWithoutEventsDoesNotStopThePeriodsOfTheNextShift()
        {
            // The events fall only in the second shift, 12:00-16:00, so the first shift,
            // 06:00-10:00, has none.
            var events = new EventsCollection();
            foreach (var e in new[] { Ev(12, EventSubtypes.DriverDrive), Ev(14, EventSubtypes.DriverPause), Ev(15, EventSubtypes.DriverDrive) })
                events.Add(e);
            var shifts = new List<DriverDayActivitiesPostdateShiftRow> {
                new DriverDayActivitiesPostdateShiftRow { ShiftStart = Monday.AddHours(6), ShiftEnd = Monday.AddHours(10) },
                new DriverDayActivitiesPostdateShiftRow { ShiftStart = Monday.AddHours(12), ShiftEnd = Monday.AddHours(16) } };

            // Exactly two periods are expected, drive then pause, which shows the empty first
            // shift does not end the walk before the second shift.
            var periods = ExportEventsCalculation.CalculateEvents(42, shifts, Monday, Monday.AddDays(1), null, false, false, TimeZoneInfo.Utc, events, false, false, TimeSpan.FromMinutes(15));

            Assert.Equal(new[] { EventSubtypes.DriverDrive, EventSubtypes.DriverPause }, periods.Select(p => p.EventSubtype).ToArray());
        }

        [Fact]
        public void ADriverWithoutEventsHasNoPeriods()
        {
            var shifts = new List<DriverDayActivitiesPostdateShiftRow> { new DriverDayActivitiesPostdateShiftRow { ShiftStart = Monday.AddHours(6), ShiftEnd = Monday.AddHours(10) } };

            // An empty event collection gives an empty result rather than null or an exception.
            Assert.Empty(ExportEventsCalculation.CalculateEvents(42, shifts, Monday, Monday.AddDays(1), null, false, false, TimeZoneInfo.Utc, new EventsCollection(), false, false, TimeSpan.FromMinutes(15)));
        }

        [Fact]
        public void TheArchiveOfAnEmptySelectionCanBeSaved()
        {
            // With an empty ID list the archive is still built, and saving it writes a non-empty
            // stream.
            var zip = new ExportWrapper("Data Source=127.0.0.1,1;Initial Catalog=none;Connect Timeout=1").GetReferenceZip(new long[0], false, false, Monday, Monday, false, CountrySpec.EU);

            using (var stream = new MemoryStream())
            {
                zip.Item1.Save(stream);
                Assert.True(stream.Length > 0);
            }
            // Item2 holds no entries for an empty selection.
            Assert.Empty(zip.Item2);
        }

        [Fact]
        public void TheAdvancedExportWithoutADatabaseStopsBeforeWritingAFile()
        {
            var configuration = EventsConfiguration(out var columns);
            string folder = NewFolder();
            // The export path is a fresh empty folder, so any file written would show up in the
            // check below.
            var parameters = new AdvancedExportParameters { FromDate = Monday, ToDate = Monday, ExportPath = folder, DriverTimeListSettings = new DriverTimeActivitiesListSettings() };

            // Export is awaited synchronously, so its SqlException reaches the assertion, and the
            // folder must still be empty afterwards.
            Assert.ThrowsAny<SqlException>(() => new AdvancedExport(configuration, NoServer, columns).Export(parameters, null).GetAwaiter().GetResult());
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void TheGroupExportWithoutADatabaseWritesNoGroupFile()
        {
            // The dialog reads the static connection, which Dispose restores later.
            MainProperties.ConnectionString = NoServer;
            using (var dialog = new FormExportImportGroup())
            {
                // Selects group 5 with the name used for the target zip file.
                dialog.SelectedGroupForExport = new EntityFilter(5, "Nord", EntityType.Group) { GroupName = "Nord" };
                string file = Path.Combine(NewFolder(), "Nord.zip");

                // ExportGroup returns a Task<bool> that is awaited synchronously; the SqlException
                // propagates, and the target zip must not exist.
                Assert.ThrowsAny<SqlException>(() => ((Task<bool>)MainWindow.Call(dialog, "ExportGroup", file)).GetAwaiter().GetResult());
                Assert.False(File.Exists(file));
            }
        }

        /// <summary>A group file with its group list, a card file under DDD and an entry that leads out of its folder.</summary>
        private static string GroupFile()
        {
            string source = NewFolder();
            // The same one-byte file is stored under three entry names.
            File.WriteAllText(Path.Combine(source, "data.txt"), "x");
            string zip = Path.Combine(NewFolder(), "Nord_20240304120000.zip");
            using (var storer = ZipStorer.Create(zip, ""))
            {
                storer.AddFile(ZipStorer.Compression.Deflate, Path.Combine(source, "data.txt"), "groups.xml", "");
                // The '?' in this entry name is expected to come out as '_' when unpacked.
                storer.AddFile(ZipStorer.Compression.Deflate, Path.Combine(source, "data.txt"), "DDD/C_Muster?1.DDD", "");
                // This entry name climbs two folders up, and unpacking must not write it outside
                // the target folder.
                storer.AddFile(ZipStorer.Compression.Deflate, Path.Combine(source, "data.txt"), "../../outside.txt", "");
            }
            return zip;
        }

        [Fact]
        public void TheGroupImportWithoutADatabaseStopsBeforeParsingTheCardFiles()
        {
            MainProperties.ConnectionString = NoServer;
            using (var dialog = new FormExportImportGroup())
            {
                var parsed = new List<string>();
                // Records any files handed over for parsing; none are expected, because the
                // database step fails first.
                dialog.ParseFilesFunc = files => { parsed.AddRange(files); return Task.FromResult(new List<Tuple<string, string>>()); };

                // Its awaits come back on this (the window's) thread, as in the program. Mono's forms context, which
                // each new control installs, posts to the thread that first used it, which need not be this test's:
                // this thread's own queue is installed and run here.
                var thisThread = new ThisThreadContext();
                SynchronizationContext kept = SynchronizationContext.Current;
                // Keeps newly created controls from installing a forms context in place of the one
                // set next.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(thisThread);
                try
                {
                    var import = (Task<List<Tuple<string, string>>>)MainWindow.Call(dialog, "ImportGroup", GroupFile(), 0L);
                    // Runs posted continuations and forms messages every 10 ms until the import
                    // completes, giving up after 60 seconds.
                    for (var watch = Stopwatch.StartNew(); !import.IsCompleted && watch.Elapsed.TotalSeconds < 60; Thread.Sleep(10))
                    {
                        thisThread.RunPosted();
                        Application.DoEvents();
                    }

                    // The import ends with the SqlException from the unreachable server.
                    Assert.ThrowsAny<SqlException>(() => import.GetAwaiter().GetResult());
                }
                finally
                {
                    // Restores the previous context and auto-install even on failure, so later
                    // WinForms tests run as before.
                    SynchronizationContext.SetSynchronizationContext(kept);
                    WindowsFormsSynchronizationContext.AutoInstall = true;
                }
                Assert.Empty(parsed);
            }
        }

        [Fact]
        public void AGroupFileIsUnpackedWithSafeNamesAndNothingOutsideItsFolder()
        {
            string zip = GroupFile();
            using (var dialog = new FormExportImportGroup())
            {
                // UnzipGroupFile returns the folder it unpacked into.
                string folder = (string)MainWindow.Call(dialog, "UnzipGroupFile", zip);

                // Relative paths are sorted, so the comparison does not depend on the order of
                // directory enumeration.
                var files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1)).OrderBy(f => f).ToArray();
                // Only two files remain: the '?' became '_', and the entry that climbs out of the
                // folder was dropped.
                Assert.Equal(new[] { Path.Combine("DDD", "C_Muster_1.DDD"), "groups.xml" }, files);
                // Resolves where the climbing entry would have landed and checks that nothing was
                // written there.
                Assert.False(File.Exists(Path.GetFullPath(Path.Combine(folder, "../../outside.txt"))));
            }
        }
    }
}
