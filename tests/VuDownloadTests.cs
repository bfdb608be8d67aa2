using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using TachoPlus.Parser;
using TachoPlus.Personal;
using Tplus.Reader;
using Tplus.VUSerial;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The VU download over the serial cable as the main window starts it (bt_vudownload_Click → FormVuSerial →
    /// 038's SerialAdapter → 043's VUDataTransfer/VULink), against the VU stand-in (stubs/VuSerial) on a socat
    /// pty pair serving a VU file written by TachoFileWriter.
    /// </summary>
    [Collection("WinForms")]
    public class VuDownloadTests
    {
        [DllImport("__Internal")]
        private static extern void mono_dllmap_insert(IntPtr assembly, string dll, string func, string tdll, string tfunc);

        static VuDownloadTests()
        {
            // Mono before 6.12 cannot open a pty as a serial port: SerialPort.Open sets DTR and RTS (ioctl
            // TIOCMSET), which a pty refuses with ENOTTY (fixed in Mono 6.12). In this test process only, that
            // call of Mono's serial helper goes to one of the helper's own calls without effect on the port.
            if (Type.GetType("Mono.Runtime") != null)
                mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", "set_signal", "MonoPosixHelper", "is_baud_rate_legal");
        }

        /// <summary>socat's pty pair and the stand-in serving the file on one end; Port is the other end.</summary>
        private sealed class VehicleUnit : IDisposable
        {
            private readonly List<Process> processes = new List<Process>();
            private readonly string dir = Path.Combine(Path.GetTempPath(), "tp-vu-" + Guid.NewGuid().ToString("N"));
            public readonly string Port;

            public VehicleUnit(byte[] file, string options = "")
            {
                Directory.CreateDirectory(dir);
                string vu = Path.Combine(dir, "ttyVU0"), served = Path.Combine(dir, "served.DDD");
                Port = Path.Combine(dir, "ttyVU1");
                File.WriteAllBytes(served, file);
                Start("socat", $"pty,raw,echo=0,link={vu} pty,raw,echo=0,link={Port}");
                for (int i = 0; i < 100 && !(File.Exists(vu) && File.Exists(Port)); i++) System.Threading.Thread.Sleep(50);
                string script = Path.GetDirectoryName(typeof(VehicleUnit).Assembly.Location);
                while (!File.Exists(Path.Combine(script, "stubs", "VuSerial", "vu_standin.py"))) script = Path.GetDirectoryName(script);
                Process standIn = Start("python3", $"{Path.Combine(script, "stubs", "VuSerial", "vu_standin.py")} {vu} {served} {options}");
                Assert.Equal("ready", standIn.StandardOutput.ReadLine());
            }

            private Process Start(string file, string args)
            {
                var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });
                processes.Add(p);
                return p;
            }

            public void Dispose()
            {
                foreach (Process p in processes)
                {
                    if (!p.HasExited) p.Kill();
                    p.WaitForExit();
                }
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Plays the user: the main window's download button, then in the dialog the port typed in, all
        /// activities, events/faults/technical data and detailed speed chosen, Start. Returns the adapter's
        /// result as the dialog hands it on; progress gets what the adapter reported, linkErrors the errors of its link.
        /// </summary>
        private static SerialAdapter.CompletedEventArgs Download(FormPersonal2 main, string port,
            List<SerialAdapter.ProgressEventArgs> progress, List<LinkError> linkErrors = null)
        {
            SerialAdapter.CompletedEventArgs completed = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                FormVuSerial dialog = Application.OpenForms.OfType<FormVuSerial>().FirstOrDefault();
                if (dialog == null) return;
                timer.Stop();
                MainWindow.Get<ComboBox>(dialog, "cb_port").Text = port;
                foreach (string box in new[] { "checkBoxVu", "checkBoxDetailedSpeed", "checkBoxActivities" })
                    MainWindow.Get<CheckBox>(dialog, box).Checked = true;
                MainWindow.Get<CheckBox>(dialog, "checkBoxCard").Checked = false;
                MainWindow.Get<CheckBox>(dialog, "checkBox_SFiles").Checked = false;
                MainWindow.Get<CheckBox>(dialog, "checkBoxSaveFileAfterReading").Checked = false;
                MainWindow.Get<RadioButton>(dialog, "radioButton_completeDownload").Checked = true;
                dialog.OnCompleted += (s, args) => completed = args;
                MainWindow.Get<Button>(dialog, "bt_start").PerformClick();
                var adapter = MainWindow.Get<SerialAdapter>(dialog, "_adapter");
                adapter.OnProgress += (s, args) => progress.Add(args);
                adapter.Server.Link.OnProgress += (s, args) => linkErrors?.Add(args.lastError);
            };
            timer.Start();
            MainWindow.Call(main, "bt_vudownload_Click", null, EventArgs.Empty);
            timer.Dispose();
            return completed;
        }

        [Fact]
        public void DownloadFromTheVehicleUnitYieldsTheFileItServedAndShowsIt()
        {
            byte[] served = ParserTests.Vu();
            FormPersonal2 main = MainWindow.Create();
            var progress = new List<SerialAdapter.ProgressEventArgs>();
            using (var vu = new VehicleUnit(served))
            {
                SerialAdapter.CompletedEventArgs done = Download(main, vu.Port, progress);

                Assert.Equal(SerialAdapter.CompletedResult.Success, done.Result);
                Assert.Equal(served, done.MainBuffer.ToArray());
            }
            // The overview's range ends the day after the activities: that day is reported without data.
            Assert.Contains(progress, p => p.type == SerialAdapter.ProgressEventType.NoData && p.activityDate == new DateTime(2023, 3, 15));
            // The main window shows what was downloaded.
            ScanData shown = main.CurrentScanData;
            Assert.Equal("D M-AB 123", shown.Vehicles.Single().Labelling);
            main.Dispose();
        }

        [Fact]
        public void AnswersWithAWrongChecksumEndTheDownloadPartialWithTheBlocksBefore()
        {
            byte[] served = ParserTests.Vu();
            FormPersonal2 main = MainWindow.Create();
            var progress = new List<SerialAdapter.ProgressEventArgs>();
            var linkErrors = new List<LinkError>();
            using (var vu = new VehicleUnit(served, "--bad-checksum 03"))
            {
                SerialAdapter.CompletedEventArgs done = Download(main, vu.Port, progress, linkErrors);

                Assert.Equal(SerialAdapter.CompletedResult.Partial, done.Result);
                // Overview and activities came; the events block (TREP 03) is where the served file goes on.
                byte[] got = done.MainBuffer.ToArray();
                Assert.Equal(served.Take(got.Length), got);
                Assert.Equal(new byte[] { 0x76, 0x03 }, served.Skip(got.Length).Take(2));
                // The link's checksum check refused the answers; the download ended at that block.
                Assert.Contains(LinkError.CRCError, linkErrors);
                Assert.Equal(Trtp.EventFaults, progress.Last().trtp);
            }
            // A download that did not succeed is not shown.
            Assert.Null(main.CurrentScanData);
            main.Dispose();
        }

        [Fact]
        public void AUnitWithoutAnyOverviewIsAskedForTheGen1OverviewOnceAndTheDownloadEnds()
        {
            // The file without its overview block (TREP 01, 623 bytes): every overview is answered as not supported.
            byte[] served = ParserTests.Vu().Skip(623).ToArray();
            var progress = new List<SerialAdapter.ProgressEventArgs>();
            var completed = new System.Threading.ManualResetEvent(false);
            using (var vu = new VehicleUnit(served))
            {
                var adapter = new SerialAdapter(vu.Port);
                adapter.OnProgress += (s, args) => { lock (progress) progress.Add(args); };
                adapter.OnCompleted += (s, args) => completed.Set();
                adapter.BeginDownload(new List<Trtp> { Trtp.Activities }, false);

                Assert.True(completed.WaitOne(30000));
            }
            Assert.Single(progress, p => p.type == SerialAdapter.ProgressEventType.Start && p.trtp == Trtp.Overview);
        }

        [Fact]
        public void ASecondDownloadOnTheSameAdapterYieldsOnlyWhatTheUnitServedThen()
        {
            byte[] served = ParserTests.Vu();
            var results = new List<SerialAdapter.CompletedEventArgs>();
            var completed = new System.Threading.AutoResetEvent(false);
            using (var vu = new VehicleUnit(served))
            {
                var adapter = new SerialAdapter(vu.Port);
                adapter.OnCompleted += (s, args) => { results.Add(args); completed.Set(); };
                for (int run = 0; run < 2; run++)
                {
                    adapter.BeginDownload(new List<Trtp> { Trtp.Overview }, false);
                    Assert.True(completed.WaitOne(30000));
                    // the run ends once its completion has been handed on
                    for (int i = 0; i < 100 && MainWindow.Get<int>(adapter, "_downloadRunning") != 0; i++) System.Threading.Thread.Sleep(50);
                }
            }
            // Each run holds the overview block (TREP 01, 623 bytes) once.
            Assert.All(results, r => Assert.Equal(served.Take(623), r.MainBuffer.ToArray()));
        }

        [Fact]
        public void ASecondDownloadWhileOneRunsIsRefusedToItsCaller()
        {
            var adapter = new SerialAdapter("/dev/ttyVuDownloadTestsNone");
            var release = new System.Threading.ManualResetEvent(false);
            var completed = new System.Threading.ManualResetEvent(false);
            // the first download runs until its completion handler returns
            adapter.OnCompleted += (s, args) => { release.WaitOne(30000); completed.Set(); };
            adapter.BeginDownload(new List<Trtp> { Trtp.Overview }, false);

            Assert.Throws<ApplicationException>(() => adapter.BeginDownload(new List<Trtp> { Trtp.Overview }, false));
            release.Set();
            Assert.True(completed.WaitOne(30000));
        }

        [Fact]
        public void TheGen2DetailedSpeedRequestStaysGen2ForAGen2Unit()
        {
            // the list as a first download on a Gen2 unit left it (rewritten in place), taken for the next one
            var trtps = new List<Trtp> { Trtp.ActivitiesGen2, Trtp.DetailedSpeedGen2 };
            MainWindow.Call(new SerialAdapter("/dev/ttyVuDownloadTestsNone"), "RebuildTrtpList", trtps, DataStructureVersion.Gen2);
            Assert.Equal(new[] { Trtp.ActivitiesGen2, Trtp.DetailedSpeedGen2 }, trtps.ToArray());
        }
    }
}
