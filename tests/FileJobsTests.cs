using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Windows.Forms;
using DradeVik.Tplus;
using DradeVik.Tplus.personal;
using DradeVik.Tplus.Entities;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Settings;
using TachoPlus.Licensing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using TachoPlus.Parser;
using TachoPlus.Personal;
using TachoPlus.Properties;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The main window's file jobs (019), run through FormPersonal2's own methods behind its installer-file check:
    /// reading a file (open dialog, drag-drop) under the free edition's limits, saving the data file, the batch.
    /// </summary>
    [Collection("WinForms")]
    public class FileJobsTests
    {
        private static readonly DateTime Day = new DateTime(2023, 3, 14, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Closes the message boxes the window's code opens while it runs (a modal box would hang the run) and keeps
        /// their texts: Mono's message box is a form of its own, polled from the modal loop by a forms timer.
        /// </summary>
        private sealed class MessageBoxes : IDisposable
        {
            internal readonly List<string> Texts = new List<string>();
            private readonly Timer _timer = new Timer { Interval = 50 };

            internal MessageBoxes()
            {
                _timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
                    {
                        Texts.Add(MainWindow.Get<string>(box, "msgbox_text"));
                        box.Close();
                    }
                };
                _timer.Start();
            }

            public void Dispose() => _timer.Dispose();
        }

        private static string Write(string name, byte[] data)
        {
            string dir = Path.Combine(Path.GetTempPath(), "tp-files-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        private static string Card(string number, string surname) => Write("C_20230314_1200_" + surname + "_" + number + ".DDD",
            TachoFileWriter.DriverCard(false, number, surname, "Erika", Day, 3, 7 * 60 + 30, "M-AB 123"));

        [Fact]
        public void ReadingAFileShowsADriverCardAndRefusesVehicleDataWithTheFreeEditionsMessage()
        {
            CompilationFlags.IsFreeDriver = true;
            var f = MainWindow.Create();
            using (var boxes = new MessageBoxes())
            {
                // Drag-drop: the dropped card goes through ScanFile → LoadFile → LicenceAllows.
                string card = Card("DF00000123456001", "Mustermann");
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { card }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                MainWindow.Call(f, "FormPersonal2_DragDrop", f, drop);
                var scan = MainWindow.Get<ScanData>(f, "_currentScanData");
                Assert.EndsWith("Mustermann", scan.Drivers[0].SurName);
                // The free edition's card limit has the card among its (at most two) cards.
                Assert.Contains("DF00000123456", PersonalLimiter.GetCardIDs());

                // The open dialog hands its file to ScanFile(path): vehicle data is refused in the free edition.
                string vu = Write("M_20230314_1200_M-AB123_WDB9066331S123456.DDD", ParserTests.Vu());
                MainWindow.Call(f, "ScanFile", vu);
                Assert.Same(scan, MainWindow.Get<ScanData>(f, "_currentScanData"));
                Assert.Contains(boxes.Texts, t => t.StartsWith("Fahrzeugdaten können in TachoPlus Driver nicht angezeigt werden."));
            }
        }

        [Fact]
        public void AThirdDriverCardIsRefusedWithTheFreeEditionsLimitAndNothingIsStored()
        {
            CompilationFlags.IsFreeDriver = true;
            var f = MainWindow.Create();
            // The limiter's list as two other cards left it (the list is machine-wide; a refusal saves nothing, so the
            // run's own list is only swapped in memory and put back).
            var useList = typeof(PersonalLimiter).GetField("UseList", MainWindow.Any);
            object kept = useList.GetValue(null);
            var usage = typeof(PersonalLimiter).GetNestedType("CardUsage", MainWindow.Any);
            var two = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(usage));
            foreach (string other in new[] { "DF00000999991001", "DF00000999992001" })
                two.Add(Activator.CreateInstance(usage, MainWindow.Any, null, new object[] { other }, null));
            useList.SetValue(null, two);
            try
            {
                using (var boxes = new MessageBoxes())
                {
                    MainWindow.Call(f, "ScanFile", Card("DF00000123456001", "Mustermann"));
                    Assert.Contains(boxes.Texts, t => t.StartsWith("TachoPlus Driver kann maximal 2 verschiedene Fahrerkarten anzeigen.")
                        && t.Contains("DF00000999991xxx, DF00000999992xxx"));
                    Assert.Equal(2, two.Count);
                    Assert.DoesNotContain("DF00000123456", PersonalLimiter.GetCardIDs());
                }
            }
            finally
            {
                useList.SetValue(null, kept);
            }
        }

        private static object Events(ScanData scan) =>
            scan.Events.Cast<Event>().Select(e => new { e.DateTime, e.EventType, e.EventSubType }).ToList();

        [Fact]
        public void TheSavedDataFileParsesBackToTheSameCard()
        {
            CompilationFlags.IsFreeDriver = true;
            var f = MainWindow.Create();
            using (new MessageBoxes())
            {
                string card = Card("DF00000123456001", "Mustermann");
                MainWindow.Call(f, "ScanFile", card);
                var read = new TransFile();
                read.ParseFile(card, (ParserSettings)MainWindow.Call(f, "GetParserSettings"));

                // SaveToFile(path), as bt_save_Click hands it the chosen file: Annex 1B as read, .FTF through the stream
                // cipher; each saved file is read back as the open dialog's file (ScanFile) and saved again from there.
                foreach (string ext in new[] { ".DDD", ".FTF" })
                {
                    string saved = Path.Combine(Path.GetDirectoryName(card), "saved" + ext);
                    Assert.True((bool)MainWindow.Call(f, "SaveToFile", saved));
                    MainWindow.Call(f, "ScanFile", saved);
                    var back = MainWindow.Get<ScanData>(f, "_currentScanData");
                    Assert.Equal(read.ScanData.CurrentActuator.IdentityNumberStr, back.CurrentActuator.IdentityNumberStr);
                    Assert.Equal(read.ScanData.Drivers[0].SurName, back.Drivers[0].SurName);
                    Assert.Equal(Events(read.ScanData), Events(back));
                    Assert.Equal(read.ScanData.ReferenceData.Data, back.ReferenceData.Data);
                }
                Assert.NotEqual(File.ReadAllBytes(card), File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(card), "saved.FTF")));
            }
        }

        [Fact]
        public void SavingUnderAnExtensionNoWriterKnowsIsReportedAsNotSaved()
        {
            CompilationFlags.IsFreeDriver = true;
            var f = MainWindow.Create();
            using (var boxes = new MessageBoxes())
            {
                string card = Card("DF00000123456001", "Mustermann");
                MainWindow.Call(f, "ScanFile", card);
                boxes.Texts.Clear();

                // The save dialog hands on the name as typed: no writer takes ".txt", so nothing is written, and
                // the caller (bt_save_Click keeps it as _isDataSaved) must not be told the data is saved.
                string saved = Path.Combine(Path.GetDirectoryName(card), "saved.txt");
                Assert.False((bool)MainWindow.Call(f, "SaveToFile", saved));
                Assert.False(File.Exists(saved));
                Assert.Contains(boxes.Texts, t => t.Contains(saved));
            }
        }

        [Fact]
        public void TheDownloadKeyArchiveKeepsACardFileItCouldNotArchive()
        {
            MainWindow.Start();
            string card = Card("DF00000123456001", "Mustermann");
            using (new MessageBoxes())
            using (var dk = new ArchiveDKPersonal())
            using (var reportCloser = new Timer { Interval = 50 })
            {
                // Delete on the key is checked, and the archive's folders cannot be made (they would lie under a file).
                MainWindow.Get<CheckBox>(dk, "checkBox_deleteKey").Checked = true;
                MainWindow.Set(dk, "_driverDir", Path.Combine(card, "drivers"));
                MainWindow.Set(dk, "_vehicleDir", Path.Combine(card, "vehicles"));
                MainWindow.Get<System.Collections.ArrayList>(dk, "_stickFiles").Add(card);
                reportCloser.Tick += (s, e) => Application.OpenForms.OfType<ArchiveDKPersonalReport>().ToList().ForEach(r => r.Close());
                reportCloser.Start();
                MainWindow.Call(dk, "saveToPersonalFolderStructure");
            }
            Assert.True(File.Exists(card));
        }

        private static void SetStatic(string name, object value) =>
            typeof(MainApp).GetField(name, MainWindow.Any).SetValue(null, value);

        [Fact]
        public void TheBatchWritesThePdfOfTheReportTypesViewAndTheRemainingTimesXml()
        {
            CompilationFlags.IsFreeDriver = true;
            var f = MainWindow.Create();
            string card = Card("DF00000123456001", "Mustermann");
            string src = Path.GetDirectoryName(card) + Path.DirectorySeparatorChar;
            string done = Path.Combine(src, "done") + Path.DirectorySeparatorChar;
            string outDir = Path.Combine(src, "out") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(done);
            Directory.CreateDirectory(outDir);
            try
            {
                // The help text's second example (a folder polled every 5 s). -pdf needs a valid use counter file,
                // which is not here (UsingCounter.Load refuses, the run ends NoLicense): the test starts behind that
                // check with what -pdf sets, the counter counting in memory; the other options go through ProcessArgs.
                MainWindow.Call(typeof(MainApp), "ProcessArgs", (object)new[] { "-reporttype", "1", "-days", "14", "-xml", "1", "-intervall", "5", "-moveto", done });
                var counter = new UsingCounter();
                Assert.False(counter.Load());
                MainApp.UsingCounter = counter;
                typeof(MainApp).GetProperty("InputPath", MainWindow.Any).SetValue(null, src);
                typeof(MainApp).GetProperty("OutputPath", MainWindow.Any).SetValue(null, outDir);
                SetStatic("_outputType", Enum.Parse(typeof(MainApp).GetNestedType("enumOutputTyp", MainWindow.Any), "PDFFile"));
                Assert.Equal(ViewModes.Driver, FleetProperties.ReportType);

                // FormPersonal_Activated (without -intervall) or the polling timer's tick hands on to StartScanFileBatch.
                MainWindow.Call(f, "StartScanFileBatch");

                Assert.True(File.Exists(Path.Combine(done, Path.GetFileName(card))));
                string pdf = Directory.GetFiles(outDir, "*.pdf").Single();
                Assert.StartsWith("Tagesgrafik Fahrer_", Path.GetFileName(pdf));
                PdfDocument doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import);
                Assert.Contains("(Tagesgrafik) Tj", Encoding.GetEncoding(1252).GetString(((PdfDictionary)((PdfSharp.Pdf.Advanced.PdfReference)doc.Pages[0].Contents.Elements[0]).Value).Stream.UnfilteredValue));
                XDocument xml = XDocument.Load(Path.ChangeExtension(pdf, ".xml"));
                Assert.Contains("DF00000123456001", xml.ToString());
                Assert.Equal(1, counter.UniqueDriversVehicles(DateTime.Now, DateTime.Now).TotalDrivers);
            }
            finally
            {
                foreach (string name in new[] { "_outputXML", "_outputType" })
                    SetStatic(name, Enum.ToObject(typeof(MainApp).GetField(name, MainWindow.Any).FieldType, 0));
                SetStatic("_intervall", 0);
                SetStatic("_reportNumberofDays", 0);
                SetStatic("_archpath", null);
                typeof(MainApp).GetProperty("InputPath", MainWindow.Any).SetValue(null, null);
                typeof(MainApp).GetProperty("OutputPath", MainWindow.Any).SetValue(null, null);
                MainApp.UsingCounter = null;
                FleetProperties.ReportType = default(ViewModes);
            }
        }

        [Fact]
        public void ThePrintBatchWritesTheRemainingTimesXmlBesideTheCard()
        {
            CompilationFlags.IsFreeDriver = true;
            var f = MainWindow.Create();
            string card = Card("DF00000123456001", "Mustermann");
            var printView = MainProperties.GSetting.PanePrintView;
            int printer = printView.GetSelectedPrinter_idx("1", 0);
            try
            {
                // "-print <card> -reporttype 1 -xml 1" (polled, so the run does not end the test's process), behind the
                // use counter check as in the PDF batch: -print names no output path.
                MainWindow.Call(typeof(MainApp), "ProcessArgs", (object)new[] { "-reporttype", "1", "-xml", "1", "-intervall", "5" });
                MainApp.UsingCounter = new UsingCounter();
                typeof(MainApp).GetProperty("InputPath", MainWindow.Any).SetValue(null, card);
                SetStatic("_outputType", Enum.Parse(typeof(MainApp).GetNestedType("enumOutputTyp", MainWindow.Any), "Printer"));
                var printers = System.Drawing.Printing.PrinterSettings.InstalledPrinters.Cast<string>().ToList();
                printView.SetSelectedPrinter_idx("1", printers.IndexOf("PDF") + 1);

                MainWindow.Call(f, "StartScanFileBatch");

                XDocument xml = XDocument.Load(Path.ChangeExtension(card, ".xml"));
                Assert.Contains("DF00000123456001", xml.ToString());
            }
            finally
            {
                printView.SetSelectedPrinter_idx("1", printer);
                foreach (string name in new[] { "_outputXML", "_outputType" })
                    SetStatic(name, Enum.ToObject(typeof(MainApp).GetField(name, MainWindow.Any).FieldType, 0));
                SetStatic("_intervall", 0);
                typeof(MainApp).GetProperty("InputPath", MainWindow.Any).SetValue(null, null);
                MainApp.UsingCounter = null;
                FleetProperties.ReportType = default(ViewModes);
            }
        }

        [Fact]
        public void ThePdfBatchWithoutAValidUseCounterFileEndsWithNoLicence()
        {
            // The program itself, as a script runs it (its own process: the run ends the process).
            string appData = Path.Combine(Path.GetTempPath(), "tp-batch-" + Guid.NewGuid().ToString("N"));
            string card = Card("DF00000123456001", "Mustermann");
            string outDir = Path.Combine(Path.GetDirectoryName(card), "out");
            Directory.CreateDirectory(outDir);
            var start = new System.Diagnostics.ProcessStartInfo("mono", string.Format("\"{0}\" -pdf \"{1}\" \"{2}/\" -reporttype 1 -xml 1",
                typeof(MainApp).Assembly.Location, card, outDir)) { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = appData;
            using (var run = System.Diagnostics.Process.Start(start))
            {
                string output = run.StandardOutput.ReadToEnd();
                run.WaitForExit();
                Assert.Equal(-2 & 0xFF, run.ExitCode); // NoLicense
                Assert.Contains("No valid " + Path.Combine(appData, "TachoPlus-Driver", "UsingCounter.dat"), output);
            }
            Assert.Empty(Directory.GetFiles(outDir));
        }
    }
}
