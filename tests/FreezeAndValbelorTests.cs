using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DradeVik.Tplus.Fleet.Export;
using ExportCommons.ExportStructures;
using GaltaFen.DataContract;
using TachoPlus.DbConfigLib.Forms;
using TachoPlus.Properties;
using TachoPlus.SharedControls.TreeControls;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// 012's per-driver saldo freeze (DbDriverFreezeForm) and 003's Valbelor V2 payroll export (FormExportValbelorV2).
    /// No SQL Server is here (port 1 on this machine refuses): each runs up to where its data comes from the database;
    /// the Valbelor V2 file is written from rows as the dialog fills them.
    /// </summary>
    [Collection("WinForms")]
    public class FreezeAndValbelorTests : IDisposable
    {
        // The tests set the program's connection; the next test class finds it as it was.
        private readonly string _connection = MainProperties.ConnectionString;

        public void Dispose() => MainProperties.ConnectionString = _connection;

        private const string NoServer = "Data Source=127.0.0.1,1;Initial Catalog=db_tplus_base;User ID=tplus;Password=x;Connect Timeout=3";

        /// <summary>
        /// Runs the screen's code, pumping until done holds, while a forms timer closes each message box (keeping its
        /// text): a modal box would hang the run.
        /// </summary>
        private static List<string> Run(Action code, Func<bool> done) =>
            MailAndPrintTests.Run(() =>
            {
                code();
                for (var watch = Stopwatch.StartNew(); !done() && watch.Elapsed.TotalSeconds < 30; Thread.Sleep(20))
                    Application.DoEvents();
            });

        [Fact]
        public void AFreezeOfADriverListIsRefusedWithoutAServerAndTheFormIsReadyAgain()
        {
            var drivers = new List<long> { 17, 18 };
            // As a caller opens it: the form first puts the maintenance procedures on the server.
            Assert.ThrowsAny<SqlException>(() => new DbDriverFreezeForm(NoServer, drivers, new DateTime(2026, 2, 28)));

            // The form past that step, its saldo update (ClientAdapter, on the form's connection) ticked.
            MainProperties.ConnectionString = NoServer;
            using (var form = new DbDriverFreezeForm())
            {
                MainWindow.Set(form, "_connectionString", NoServer);
                MainWindow.Set(form, "_driverIds", drivers);
                form.Show();
                Application.DoEvents();
                var apply = MainWindow.Get<Button>(form, "button_apply");

                var texts = Run(apply.PerformClick, () => apply.Enabled);

                Assert.StartsWith("Fehler: ", Assert.Single(texts));
                Assert.Equal(ProgressBarStyle.Continuous, MainWindow.Get<ProgressBar>(form, "progressBar1").Style);
                Assert.Equal("Bereit", MainWindow.Get<Label>(form, "label_Progress").Text);
            }
        }

        [Fact]
        public void TheSaldoUpdateOfAFreezeRunsOnTheFormsConnectionNotTheProgramsOne()
        {
            string expected;
            try { new SqlConnection(NoServer).Open(); expected = null; }
            catch (SqlException e) { expected = e.Message; }

            // The program has no connection of its own; the form is given one.
            MainProperties.ConnectionString = "";
            using (var form = new DbDriverFreezeForm())
            {
                MainWindow.Set(form, "_connectionString", NoServer);
                MainWindow.Set(form, "_driverIds", new List<long> { 17 });
                form.Show();
                Application.DoEvents();
                Assert.True(MainWindow.Get<CheckBox>(form, "checkBox_Update").Checked);
                var apply = MainWindow.Get<Button>(form, "button_apply");

                var texts = Run(apply.PerformClick, () => apply.Enabled);

                Assert.Equal("Fehler: " + expected, Assert.Single(texts));
            }
        }

        [Fact]
        public void AValbelorV2ExportOfAPickedDriverChecksItsDatesAndIsRefusedWithoutAServer()
        {
            MainProperties.ConnectionString = NoServer;
            // The export file as the path button sets it.
            string file = Path.Combine(Path.GetTempPath(), "tp-valbelor-" + Guid.NewGuid().ToString("N") + ".csv");
            ExportCommons.Properties.Settings.Default.ExportPath = file;

            using (var form = new FormExportValbelorV2())
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal(file, MainWindow.Get<TextBox>(form, "textBoxExportFolder").Text);
                MainWindow.Get<EntitiesTreeControl>(form, "entitiesTreeControl1").SelectedItems =
                    new List<EntityFilter> { new EntityFilter(17, "Mustermann Erika", EntityType.Driver) };
                var from = MainWindow.Get<DateTimePicker>(form, "dateTimePicker1");
                MainWindow.Get<DateTimePicker>(form, "dateTimePicker2").Value = new DateTime(2026, 3, 6);
                var export = MainWindow.Get<Button>(form, "button_export");

                from.Value = new DateTime(2026, 3, 9);
                var texts = Run(export.PerformClick, () => form.Enabled);
                Assert.Equal(new[] { "Startdatum darf nicht nach Enddatum liegen" }, texts);

                from.Value = new DateTime(2026, 3, 2);
                texts = Run(export.PerformClick, () => form.Enabled);
                Assert.StartsWith("Es ist ein Fehler aufgetreten: ", Assert.Single(texts));
                Assert.False(File.Exists(file));
                Assert.False(MainWindow.Get<ProgressBar>(form, "progressBar").Visible);
            }
        }

        [Fact]
        public void TheValbelorV2FileHoldsADayPerRowInHoursWithADashForWhatIsMissing()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // Two days as RunExport fills them from the day activities (minutes) and the following rest.
                var set = new StructureSetValbelorV2 { DestinationFilePath = new FileInfo(Path.GetTempFileName()) };
                set.Records.Add(new StructureValbelorV2
                {
                    CalenderWeek = 10, DriverName = "Mustermann Erika", PersonalNumber = "P-17", Date = new DateTime(2026, 3, 2),
                    Begin = new DateTime(2026, 3, 2, 6, 0, 0), End = new DateTime(2026, 3, 2, 16, 30, 0),
                    TimeDrive = TimeSpan.FromMinutes(450).TotalHours, TimeWork = TimeSpan.FromMinutes(75).TotalHours,
                    TimeStandby = 0, TimePause = TimeSpan.FromMinutes(45).TotalHours, TimePresent = TimeSpan.FromMinutes(630).TotalHours,
                    TimeRest = 11,
                });
                set.Records.Add(new StructureValbelorV2 { CalenderWeek = 10, DriverName = "Mustermann Erika", PersonalNumber = "P-17", Date = new DateTime(2026, 3, 3) });

                set.ToFile();

                byte[] bytes = File.ReadAllBytes(set.DestinationFilePath.FullName);
                Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, bytes.Take(3));
                Assert.Equal(new[]
                {
                    "KW;Name;Personalnummer;Datum;Beginn-Datum;Beginn-Zeit;Ende-Datum;Ende-Zeit;Fahrtzeit;Arbeitszeit;Bereitschaftszeit;Pausenzeit;Präsenzzeit;Ruhezeit",
                    "10;Mustermann Erika;P-17;20260302;20260302;06:00;20260302;16:30;7,5;1,25;0;0,75;10,5;11;",
                    "10;Mustermann Erika;P-17;20260303;-;-;-;-;0;0;0;0;0;-;",
                }, File.ReadAllLines(set.DestinationFilePath.FullName, Encoding.UTF8));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
