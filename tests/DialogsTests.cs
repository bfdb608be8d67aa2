using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DradeVik.GlobalSetting;
using DradeVik.Internet;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus;
using DradeVik.Tplus.controls.Settings;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Licenses.LicenceUtils;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Windows.Forms;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.TachoGroups;
using LicenceService;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using TachoPlus.Licensing;
using TachoPlus;
using TachoPlus.Personal;
using TachoPlus.Properties;
using Tplus.Reader;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The main window's dialogs and remaining handlers (019), from behind the installer-file check: manual activity
    /// correction, the settings window, the licence dialogs and the licence/version web service (the stand-in in
    /// stubs/LicenceService, which always refuses).
    /// </summary>
    [Collection("WinForms")]
    public class DialogsTests
    {
        private static readonly DateTime Day = new DateTime(2023, 3, 14, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>A driver card download's name as the card reader gives it, in a folder of its own.</summary>
        private static string CardFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tp-dlg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, "C_20230314_1200_E_Mustermann_DF00000123456001.DDD");
        }

        /// <summary>The main window with a Gen1 card (rest from 00:00, driving from 07:30) loaded as the window loads it.</summary>
        private static FormPersonal2 WindowWithCard()
        {
            FormPersonal2 f = MainWindow.Create();
            string card = CardFile();
            File.WriteAllBytes(card, ParserTests.Card(false));
            var tf = new TransFile();
            tf.ParseFile(card, MainProperties.GetCurrentParserSettings(false));
            Directory.Delete(Path.GetDirectoryName(card), true);
            MainWindow.Set(f, "_currentScanData", tf.ScanData);
            f.LoadCardData();
            return f;
        }

        /// <summary>Selects hours from..to of the card's day on the timeline and presses a button of the Edit menu.</summary>
        private static void Press(FormPersonal2 f, string handler, double from, double to)
        {
            MainWindow.Set(f, "CAnfang", DateTime.MinValue);
            MainWindow.Set(f, "CEnde", DateTime.MinValue);
            MainWindow.Set(f, "CAnfang", Day.AddHours(from));
            MainWindow.Set(f, "CEnde", Day.AddHours(to));
            MainWindow.Call(f, handler, null, EventArgs.Empty);
        }

        private static List<Event> Corrections(FormPersonal2 f)
        {
            var events = MainWindow.Get<EventsCollection>(f, "_events");
            events.Reset();
            return events.Cast<Event>().Where(e => e.EventType == EventTypes.EventActivityChange).ToList();
        }

        private static TimeSpan[] DayTotals(FormPersonal2 f)
        {
            var rules = MainWindow.Get<DriverInfringementRules>(f, "_dRoules");
            rules.CalcDayTimes(Day.Date, out TimeSpan drive, out TimeSpan standby, out _, out _, out TimeSpan work, out _);
            return new[] { drive, standby, work };
        }

        [Fact]
        public void DriveWorkStandbyAndBreakSetByHandStandInTheEventsAndTheDayTotalsOfTheCorrectionProtocol()
        {
            FormPersonal2 f = WindowWithCard();

            Press(f, "bt_work_Click", 2, 3);
            Press(f, "bt_drive_Click", 3, 4);
            Press(f, "bt_standby_Click", 4, 5);
            Press(f, "bt_pause_Click", 2.5, 2.75);

            // each set activity is a manual activity change; the rest the card had resumes at 05:00
            Assert.Equal(new[]
            {
                (2.0, EventSubtypes.DriverWork), (2.5, EventSubtypes.DriverPause), (2.75, EventSubtypes.DriverWork),
                (3.0, EventSubtypes.DriverDrive), (4.0, EventSubtypes.DriverStandby), (5.0, EventSubtypes.DriverPause),
            }, Corrections(f).Select(e => ((e.DateTime - Day).TotalHours, e.EventSubType)));

            MainWindow.Call(f, "bt_view3_Click", null, EventArgs.Empty); // the correction protocol
            Assert.Equal(ViewModes.CorrectionReport, f.ViewModeCurrent);
            Assert.Equal(new[] { TimeSpan.FromHours(1), TimeSpan.FromHours(1), TimeSpan.FromMinutes(45) }, DayTotals(f));
        }

        [Fact]
        public void ASpanEndingWhereTheCardsDrivingBeginsGetsNoSecondChangeAtItsEnd()
        {
            FormPersonal2 f = WindowWithCard();

            // the card's own driving begins at 07:30, so work up to then needs no change back at 07:30
            Press(f, "bt_work_Click", 6, 7.5);

            Assert.Equal(new[] { (6.0, EventSubtypes.DriverWork) },
                Corrections(f).Select(e => ((e.DateTime - Day).TotalHours, e.EventSubType)));
        }

        [Fact]
        public void InTeamModeTheButtonsSetTeamActivitiesAndDeleteRemovesTheManualEntriesOfTheSelection()
        {
            FormPersonal2 f = WindowWithCard();
            MainWindow.Call(f, "button_toggleTeam_Click", null, EventArgs.Empty);
            Press(f, "bt_drive_Click", 2, 3);
            Press(f, "bt_work_Click", 3, 4);
            Press(f, "bt_standby_Click", 4, 5);
            Assert.Equal(new[] { EventSubtypes.TeamDrive, EventSubtypes.TeamWork, EventSubtypes.TeamStandby, EventSubtypes.DriverPause },
                Corrections(f).Select(e => e.EventSubType).ToArray());

            Press(f, "bt_deleteEv_Click", 2, 5);
            Assert.Empty(Corrections(f));
            MainWindow.Call(f, "bt_view3_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { TimeSpan.Zero, TimeSpan.Zero, TimeSpan.Zero }, DayTotals(f));
        }

        [Fact]
        public void DeleteOverASelectionStartingBeforeItsFirstEntryRemovesTheEntriesInIt()
        {
            FormPersonal2 f = WindowWithCard();
            Press(f, "bt_work_Click", 2, 3);
            Press(f, "bt_drive_Click", 3, 4);

            Press(f, "bt_deleteEv_Click", 1.5, 5);
            Assert.Empty(Corrections(f));
        }

        [Fact]
        public void WithAMonthAsDayCountAViewChangeOverATypedDateThatIsNoDateStillBuildsTheView()
        {
            FormPersonal2 f = WindowWithCard();
            var layout = MainProperties.GSetting.PaneLayoutView;
            string kept = layout.GetShowDayCount((int)ViewModes.Week, "14");
            layout.SetShowDayCount((int)ViewModes.Week, "1 " + DradeVik.Resources.TextResources.GetText(1135, "Monat"));
            try
            {
                // A day back makes the date box the user's; then a text that is no date is typed, and kept.
                MainWindow.Call(f, "bt_DateM_Click", null, EventArgs.Empty);
                MainWindow.Get<TextBox>(f, "anzDatum").Text = "31.13.2023";

                MainWindow.Call(f, "bt_view2_Click", null, EventArgs.Empty); // the week view

                // The month's day count cannot be taken from the box: the view's stored count stands in.
                Assert.Equal(layout.GetShowDayCount_idx((int)ViewModes.Week, 8), MainWindow.Get<Illustrator>(f, "_illustrator").NumberOfDays);
                Assert.Equal("31.13.2023", MainWindow.Get<TextBox>(f, "anzDatum").Text);
            }
            finally
            {
                layout.SetShowDayCount((int)ViewModes.Week, kept);
            }
        }

        private static T Pane<T>(SettingsForm2 form) => MainWindow.Get<List<PropertyPane>>(form, "_panes").OfType<T>().Single();

        private static void Type(object pane, string box, string text) => MainWindow.Get<TextBox>(pane, box).Text = text;

        [Fact]
        public void SettingsOkSavesEveryPaneAndTheNextStartLoadsIt()
        {
            MainWindow.Start();
            SettingsForm2 form = SettingsForm2.Instance;
            form.Show(); // every pane loads its section
            Type(Pane<UserSettings>(form), "textBox_name", "Mustermann");
            Type(Pane<TodoSettings>(form), "textBox_todo_driver_warn_days", "9");
            Type(Pane<PrinterSettings>(form), "textBox_header_left", "Kontrolle");
            MainWindow.Call(form, "ButtonOk_Click", null, EventArgs.Empty);
            Assert.True(form.IsDisposed); // saved and closed

            // a new start: the settings files as FleetProperties.InitSettings reads them
            var loaded = new CommonSettings();
            string conf = Path.Combine(FleetProperties.AppDataDir.FullName, "conf");
            for (int type = 1; type <= 4; type++)
                loaded.LoadFromXML(Path.Combine(conf, "GSettings" + (STypes)type + ".xml"), (STypes)type);
            Assert.Equal("Mustermann", loaded.PaneUser.Name);
            Assert.Equal(9, loaded.PaneTodo.DriverWarnDays);
            Assert.Equal("Kontrolle", loaded.PanePrinter.HeaderLeft);

            // the dialog shown again loads what was saved
            form = SettingsForm2.Instance;
            form.Show();
            Assert.Equal("Mustermann", MainWindow.Get<TextBox>(Pane<UserSettings>(form), "textBox_name").Text);
            form.Close();
        }

        [Fact]
        public void APrinterNoLongerInstalledLeavesNoPrinterChosenAndTheSettingsOpen()
        {
            MainWindow.Start();
            int stored = MainProperties.GSetting.PanePrinter.SelectedPrinter_idx;
            MainProperties.GSetting.PanePrinter.SelectedPrinter_idx = 99; // its index when it was installed
            try
            {
                SettingsForm2 form = SettingsForm2.Instance;
                PrinterSettings pane = Pane<PrinterSettings>(form);
                pane.LoadSettings(); // what showing the dialog does for every pane
                Assert.Equal(-1, MainWindow.Get<ComboBox>(pane, "comboBox_selectedPrinter").SelectedIndex);
                form.Dispose();
            }
            finally
            {
                MainProperties.GSetting.PanePrinter.SelectedPrinter_idx = stored;
            }
        }

        [Fact]
        public void AnEmptyUserNameIsRefusedWithItsMessageAndNothingIsSaved()
        {
            MainWindow.Start();
            SettingsForm2 form = SettingsForm2.Instance;
            form.Show();
            Type(Pane<TodoSettings>(form), "textBox_todo_driver_warn_days", "3");
            Type(Pane<UserSettings>(form), "textBox_name", "");
            int warnDays = MainProperties.GSetting.PaneTodo.DriverWarnDays;

            // the pane's message box, read and closed by its OK button
            string message = null;
            using (AnswerBox("Fehlende Eingabe", text => message = text))
                MainWindow.Call(form, "ButtonOk_Click", null, EventArgs.Empty);

            Assert.Contains("darf nicht leer sein", message);
            Assert.False(form.IsDisposed); // the dialog stays open on the user pane
            Assert.Same(Pane<UserSettings>(form).PaneNode, MainWindow.Get<PropertyTree>(form, "_propertyTree").SelectedPaneNode);
            Assert.Equal(warnDays, MainProperties.GSetting.PaneTodo.DriverWarnDays); // no pane saved
            form.Close();
        }

        /// <summary>
        /// The licence stand-in on a free port of this machine, with the client's address setting
        /// (Tplus_Common_supreg_registration) pointed at it.
        /// </summary>
        private static LicenceServiceStandIn StartLicenceService()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var service = new LicenceServiceStandIn(port);
            var settings = typeof(MainApp).Assembly.GetType("DradeVik.Tplus.Properties.Settings");
            var defaults = (System.Configuration.SettingsBase)settings.GetProperty("Default", MainWindow.Any).GetValue(null);
            defaults["Tplus_Common_supreg_registration"] = service.Url;
            return service;
        }

        /// <summary>
        /// The connection state the licence and version code reads (MainApp.InternetConn): connected, no proxy, just
        /// checked. Its own check asks wininet, which Mono does not have (README).
        /// </summary>
        private static void Connected()
        {
            var conn = (InternetConnection)FormatterServices.GetUninitializedObject(typeof(InternetConnection));
            MainWindow.Set(conn, "stop", new System.Diagnostics.Stopwatch());
            MainWindow.Set(conn, "_isConnected", true);
            MainWindow.Set(conn, "LastConnectionCheck", DateTime.Now.AddDays(1));
            MainWindow.Set(conn, "LastProxyCheck", DateTime.Now.AddDays(1));
            MainApp.InternetConn = conn;
        }

        [Fact]
        public void ARefusedRegistrationEndsInTheDialogsMessageAndGrantsNoLicence()
        {
            MainWindow.Start();
            var saved = LicenceCollection.AllLicences;
            using (LicenceServiceStandIn service = StartLicenceService())
            {
                try
                {
                    Connected();
                    LicenceCollection.AllLicences = new LicenceCollection();
                    DateTime unregistered = DateTime.UtcNow.AddMinutes(-1); // as the dialog inserts a new licence
                    var licence = new Licence { LicenceType = 11, LicenceNumber = 4711, ValidUntil = unregistered };
                    LicenceCollection.AllLicences.Insert(licence);

                    // the Register button's choice: automatic registration (its connection check answers)
                    var choice = new FormLicenceSelectTypRegister();
                    choice.Show(); // its Load starts the connection check in the background
                    MainWindow.Call(choice, "InternetCheckFinished"); // what the check's completion runs
                    Assert.Equal(0, choice.ReturnValue);
                    choice.Close();

                    // the licence dialog, as the Register button's automatic choice runs it: its status dialog, then
                    // the registration of every unregistered licence
                    var form = new FormLicence();
                    form.Show();
                    Assert.Contains("4711", MainWindow.Get<ListBox>(form, "listBox_Licences").Items.Cast<string>().Single());
                    MainWindow.Call(form, "updateStatusUIStatusDialog", "Lizenzen werden registriert...", "", "", true, false, "OK");
                    form.automaticRegistration(true);

                    Assert.Contains("Register2", service.Requests);
                    var status = MainWindow.Get<StatusDialog>(form, "waitForm");
                    var lines = MainWindow.Get<ListView>(status, "listView_items").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                    Assert.Contains("Lizenz-Nr.: 4711 ist nicht gültig ! ", lines);
                    Assert.Equal(unregistered, licence.ValidUntil); // not registered
                    status.Close();
                    form.Dispose();

                    // the validation worker MainApp starts: refused, the licence is neither extended nor removed
                    licence.ValidUntil = DateTime.UtcNow.AddDays(10);
                    DateTime validUntil = licence.ValidUntil;
                    RegistryUtilsReset();
                    MainWindow.Call(typeof(MainApp), "worker_validate_licence_DoWork", null, null);
                    Assert.Contains("ValidateLicense2", service.Requests);
                    Assert.Equal(validUntil, licence.ValidUntil);
                    Assert.Same(licence, LicenceCollection.AllLicences.GetLicence(11, 4711));

                    // the version check as its worker asks (the worker itself parses the entry assembly's
                    // version, here the test host's): no newer version is known
                    bool answered = new LicenceRegistration().CheckVersionSOAP(MainProperties.ApplicationName, 0, 0, 0, 0, false,
                        out _, out _, out _, out _, out _, out _, out bool newer, "", "", "", "", "", out _, "DEU", out string link);
                    Assert.Contains("CheckVersion2", service.Requests);
                    Assert.False(answered);
                    Assert.False(newer);
                    Assert.True(string.IsNullOrEmpty(link));
                }
                finally
                {
                    LicenceCollection.AllLicences = saved;
                    MainApp.InternetConn = null;
                }
            }
        }

        /// <summary>The workers wait seven days after their last run: their time stamps are cleared.</summary>
        private static void RegistryUtilsReset()
        {
            foreach (string name in new[] { "lastVal", "lastChkVers" })
                DradeVik.Tplus.Utils.RegistryUtils.DeleteValue(DradeVik.Tplus.Utils.RegistryRootKeys.HKEY_CURRENT_USER, @"Software\Dradevik\TachoPlus", name);
        }

        /// <summary>
        /// While the result is not disposed, the message box titled title that the code opens is read (its text to
        /// read) and closed by its first button, as the user would.
        /// </summary>
        private static IDisposable AnswerBox(string title, Action<string> read)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Text == title);
                if (box == null) return;
                // Mono's message box draws its text itself: it is one of its fields
                read(string.Join(" ", box.GetType().GetFields(MainWindow.Any).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(box))));
                box.Controls.OfType<Button>().First().PerformClick();
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void TheChartDiscButtonImportsTheDiscTachoChartLeavesIntoTheWindow()
        {
            FormPersonal2 f = MainWindow.Create();
            string Modules = Path.Combine(FleetProperties.StartupDir.FullName, "Modules"); // MainApp.ModulesDir
            bool made = !Directory.Exists(Modules);
            Directory.CreateDirectory(Modules);
            try
            {
            string shown = null;
            using (AnswerBox(Application.ProductName, text => shown = text)) // TachoChart itself is a Windows program, not here
                MainWindow.Call(f, "bt_chartDiscs_Click", null, EventArgs.Empty);
            Assert.Contains("TachoChart.exe", shown);
            Assert.True(File.Exists(Path.Combine(Modules, "TachoPlusChart.exp")));

            // the export TachoChart writes for a scanned disc
            string disc = Path.Combine(Modules, "disc1.imp");
            File.WriteAllLines(disc, new[]
            {
                "Richtung:0", "Fahrzeug:M-AB 123", "Anzahl:  2", "KmStart: 100000", "KmEnde:  100250", "Datei:  disc1.tif",
                "2023-03-14 06:00:00 DRIVE", "2023-03-14 10:00:00 PAUSE", "2023-03-14 10:45:00 WORK ", "2023-03-14 12:00:00 PAUSE",
            });
            var events = MainWindow.Get<EventsCollection>(f, "_events");
            for (int i = 0; i < 100 && File.Exists(disc); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            Application.DoEvents();
            events = MainWindow.Get<EventsCollection>(f, "_events");
            events.Reset();
            Assert.False(File.Exists(disc)); // imported and deleted
            Assert.Equal(new[] { EventSubtypes.DriverDrive, EventSubtypes.DriverPause, EventSubtypes.DriverWork, EventSubtypes.DriverPause },
                events.Cast<Event>().Where(e => e.IsActivity).Select(e => e.EventSubType).ToArray());
            MainWindow.Get<DradeVik.Tplus.Scans.TachoDiscImportJob>(f, "_chartDiscImportJob").Stop();
            }
            finally
            {
                // the folder is beside the test host: left as found
                File.Delete(Path.Combine(Modules, "TachoPlusChart.exp"));
                if (made) Directory.Delete(Modules, true);
            }
        }

        [Fact]
        public void AChartDiscWithOnlyBreaksBringsItsOdometersAndTheVehicleUsedUntilItsLastLine()
        {
            string disc = Path.GetTempFileName();
            File.WriteAllLines(disc, new[]
            {
                "Richtung:0", "Fahrzeug:M-AB 123", "Anzahl:  2", "KmStart: 100000", "KmEnde:  100250", "Datei:  disc2.tif",
                "2023-03-15 06:00:00 PAUSE", "2023-03-15 18:00:00 PAUSE",
            });
            var data = new DradeVik.Tplus.Migration.TachoDiscImporter(new DirectoryInfo(Path.GetTempPath()))
                .ImportFile(new FileInfo(disc), Actuator.CreateDeep());
            Assert.False(File.Exists(disc)); // imported to the end and deleted
            Assert.Equal(new[] { EventSubtypes.Other_OdometerStart, EventSubtypes.Other_OdometerEnd },
                data.Events.Where(e => !e.IsActivity).Select(e => e.EventSubType).ToArray());
            Assert.Equal(new DateTime(2023, 3, 15, 18, 0, 0).ToUniversalTime(), Assert.Single(data.Vehicles).LastUse);
        }

        [Fact]
        public void AChartDiscWithAnUnreadableLineComesBackAsNoneAndStays()
        {
            string disc = Path.GetTempFileName();
            File.WriteAllLines(disc, new[]
            {
                "Richtung:0", "Fahrzeug:M-AB 123", "Anzahl:  2", "KmStart: 100000", "KmEnde:  100250", "Datei:  disc3.tif",
                "2023-03-16 06:00:00 DRIVE", "broken",
            });
            Assert.Null(new DradeVik.Tplus.Migration.TachoDiscImporter(new DirectoryInfo(Path.GetTempPath()))
                .ImportFile(new FileInfo(disc), Actuator.CreateDeep()));
            Assert.True(File.Exists(disc)); // kept, not imported
            File.Delete(disc);
        }

        [Fact]
        public void TheStructureViewShowsTheLoadedCardAndTheLanguageButtonSwitchesBetweenGermanAndEnglish()
        {
            FormPersonal2 f = WindowWithCard();
            MainWindow.Call(f, "TreeView", null, EventArgs.Empty);
            var tree = Application.OpenForms.OfType<TachoPlus.ParserTreeView.TreeViewForm>().Last();
            var nodes = tree.Controls.Find("treeView1", true).OfType<TreeView>().Single().Nodes;
            Assert.Equal("Root", nodes[0].Text.Split(' ')[0]);
            Assert.Contains(nodes[0].Nodes[0].Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text.StartsWith("EF 0002"));
            tree.Close();

            string lang = MainProperties.GSetting.PaneView.UserLang;
            try
            {
                MainProperties.GSetting.PaneView.UserLang = "DEU";
                MainWindow.Call(f, "button_English_Click", null, EventArgs.Empty);
                Assert.Equal("ENG", MainProperties.GSetting.PaneView.UserLang);
                Assert.Equal("ENG", DradeVik.Resources.TextResources.CurrentLangCode);
                Assert.Equal("FreeDriverENG.html", MainWindow.Get<string[]>(f, "filenames")[0]);
                MainWindow.Call(f, "button_English_Click", null, EventArgs.Empty);
                Assert.Equal("DEU", DradeVik.Resources.TextResources.CurrentLangCode);
                Assert.Equal("FreeDriverTPFS.html", MainWindow.Get<string[]>(f, "filenames")[0]);
            }
            finally
            {
                MainProperties.GSetting.PaneView.UserLang = lang;
                DradeVik.Resources.TextResources.CurrentLangCode = lang;
            }
        }

        [Fact]
        public void AGnssSpotOfTheDayShowsItsPositionAndThePreviousOne()
        {
            FormPersonal2 f = WindowWithCard();
            Event Place(int hour, double latitude, double longitude)
            {
                Event e = Event.CreateDeep(-1L, -1L, -1L);
                e.DateTime = Day.AddHours(hour);
                e.GnssPlaces = new EventGnssPlaces { GnssTime = e.DateTime, Latitude = latitude, Longitude = longitude, MapsCountriesId = "D" };
                return e;
            }
            // the spots the day view draws for the GNSS places of the day
            var locations = MainWindow.Get<Illustrator>(f, "_illustrator").GnssLocations;
            locations.Add(new PanelSpot(100, 40, Place(7, 48.137154, 11.576124), Day.AddHours(7)));
            var spot = new PanelSpot(300, 40, Place(10, 49.452030, 11.076750), Day.AddHours(10));
            locations.Add(spot);

            MainWindow.Call(f, "DisplayGpsLocation", spot); // a click on the spot
            var control = MainWindow.Get<Control>(f, "pn_Rahmen").Controls.OfType<Panel>()
                .SelectMany(p => p.Controls.OfType<GpsLocationControl>()).Single();
            string[] lines = control.Controls.Cast<Control>().Select(c => c.Text).ToArray();
            Assert.Contains(lines, l => l.Contains(" 49.452030,  11.076750"));
            Assert.Contains(lines, l => l.StartsWith("Vorher") && l.Contains(" 48.137154,  11.576124"));
        }

        [Fact]
        public void TheSchedulerIconOfTheDayViewShowsTheRemainingDrivingTimes()
        {
            // a card driven 07:30-12:00, then rest
            FormPersonal2 f = MainWindow.Create();
            string card = CardFile();
            File.WriteAllBytes(card, TachoFileWriter.DriverCard(false, "DF00000123456001", "Mustermann", "Erika", Day, 3, 7 * 60 + 30, "M-AB 123", 12 * 60));
            var tf = new TransFile();
            tf.ParseFile(card, MainProperties.GetCurrentParserSettings(false));
            Directory.Delete(Path.GetDirectoryName(card), true);
            MainWindow.Set(f, "_currentScanData", tf.ScanData);
            f.LoadCardData();

            // the day view painted (it places the scheduler icon), then a click on the icon
            var pn = MainWindow.Get<Control>(f, "pn_zf");
            using (var bmp = new System.Drawing.Bitmap(pn.Width, pn.Height))
            using (var g = System.Drawing.Graphics.FromImage(bmp))
                MainWindow.Call(f, "OnPaint_pn_zf", pn, new PaintEventArgs(g, new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height)));
            var icon = MainWindow.Get<DriverInfringementRules>(f, "_dRoules").scheduler.spot;
            MainWindow.Call(f, "OnMouseDown_pn_zf", pn, new MouseEventArgs(MouseButtons.Left, 1, icon.X + 2, icon.Y + 5, 0));

            var control = MainWindow.Get<Panel>(f, "panel_RemainingTimes").Controls.OfType<RemainingDriveTimesControl>().Single();
            string[] lines = control.Controls.Cast<Control>().Select(c => c.Text).ToArray();
            Assert.Contains(lines, l => l.StartsWith("Lenkzeiten per") && l.Contains("12:00"));
            Assert.Contains("Seit Lenkpause: 4:30   Rest: 0:00", lines);
            Assert.Contains("Laufende Woche: 4:30   Rest: 51:30", lines);
            Assert.Contains("Laufende Doppelwoche: 4:30   Rest: 85:30", lines);
        }
    }
}
