/*
 * Tests four library parts on their own: a logger whose file saver keeps only entries at or above
 * its level in a file per day, a database configuration that reads back a saved current
 * connection, an observable that passes itself to its handlers, and a chart helper that sets,
 * zooms and scrolls a time axis. Each test makes its own temp paths and objects.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Dradevik.Tplus.ChartHelper;
using Dradevik.Tplus.CustomConfig;
using DradeVik.Patterns;
using DradeVik.Tplus.Logger;
using Xunit;

namespace TachoPlus.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void LogEntriesAtOrAboveTheStoreLevelReachTheDailyFile()
        {
            // A GUID in the prefix gives each run its own log file, so text from an earlier run
            // can't satisfy the asserts.
            string prefix = Path.Combine(Path.GetTempPath(), "tplus_log_" + Guid.NewGuid().ToString("N") + "_");
            // The saver is not kept. The test relies on constructing it being enough for later Log
            // calls to reach its file.
            new LogFileSaver(prefix, LevelTypes.Warning);

            var log = new Log(this);
            log.Error("card {0} not readable", "DF1234");
            // Debug is below the Warning store level, so this entry must be missing from the file,
            // while the Error above is written.
            log.Debug("not stored");

            // The daily file name is prefix + yyyyMMdd + ".log", e.g. prefix + "20240304.log" for
            // 4 March 2024.
            string text = File.ReadAllText(prefix + DateTime.Today.ToString("yyyyMMdd") + ".log");
            Assert.Contains("card DF1234 not readable", text);
            Assert.DoesNotContain("not stored", text);
        }
    }

    public class CustomConfigTests
    {
        [Fact]
        public void StoredConnectionIsReadBackAsCurrentAndAClashingNameGetsANewKey()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tplus_cfg_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string exe = Path.Combine(dir, "Tplus.exe");
            // An empty file with the program's name is written next to the config path the test
            // loads and saves.
            File.WriteAllBytes(exe, new byte[0]);

            DbConfig config = CustomConfig.LoadDbConfig(exe + ".config");
            config.AddCurrentConnection("office", "Data Source=srv;Initial Catalog=db_tplus");
            config.Save(exe + ".config");

            DbConfig reread = CustomConfig.LoadDbConfig(exe + ".config");
            Assert.Equal("office", reread.CurrentConnection.Name);
            Assert.Equal("Data Source=srv;Initial Catalog=db_tplus", reread.CurrentConnection.ConnectionString);

            // Same name, same string: nothing new. Same name, other string: a second entry.
            Assert.Equal("office", reread.AddCurrentConnection("office", "Data Source=srv;Initial Catalog=db_tplus"));
            // The name is taken with another string, so a new key beginning "office_" is made and
            // the count becomes 2.
            string key = reread.AddCurrentConnection("office", "Data Source=other");
            Assert.StartsWith("office_", key);
            Assert.Equal(2, reread.Connections.Count);
            Assert.True(reread.DeleteCurrentConnection());
            // After the first delete there is no current connection left, so a second delete
            // returns false.
            Assert.False(reread.DeleteCurrentConnection());
        }
    }

    public class ObservableTests
    {
        [Fact]
        public void RegisteredHandlersAreNotifiedWithTheObservable()
        {
            var observable = new Observable();
            Observable seen = null;
            observable.Register(null, new StateChangedHandler(o => seen = o));
            observable.NotifyObservers();
            Assert.Same(observable, seen);
        }
    }

    public class ChartHelperTests
    {
        /// <summary>
        /// Skipped under Mono, where ChartArea.Add is not implemented.
        /// </summary>
        [NotOnMonoFact("ChartAreas.Add is not implemented")]
        public void TimeAxisZoomsInAndScrollsWithinTheRange()
        {
            var chart = new Chart { Width = 800, Height = 300 };
            chart.ChartAreas.Add(new ChartArea("main"));
            var helper = new ChartHelper(chart);
            var start = new DateTime(2024, 3, 4);
            var zoom = new TrackBar();
            var scroll = new HScrollBar();
            TimeAxis axis = helper.TimeAxisX(start, start.AddDays(7), TimeSpan.FromHours(1), scroll, zoom);
            Axis x = chart.ChartAreas[0].AxisX;

            // Axis values are OLE automation dates in days, so a seven-day range spans 7.0.
            Assert.Equal(start.ToOADate(), x.Minimum, 6);
            Assert.Equal(7.0, x.Maximum - x.Minimum, 6);
            // The full range is already shown, so zooming out fails. One zoom in halves the view
            // to 3.5 days.
            Assert.False(axis.ZoomOut());
            Assert.True(axis.ZoomIn());
            Assert.Equal(3.5, x.Maximum - x.Minimum, 6);

            // Centring on day 6 with 3.5 days in view would give days 4.25 to 7.75. The view is
            // held inside the range, so its maximum stops at day 7.
            axis.ScrollToCenter(start.AddDays(6));
            Assert.Equal(start.AddDays(7).ToOADate(), x.Maximum, 6);
        }
    }
}
