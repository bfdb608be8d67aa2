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
using TachoPlus.Infringements.DriverRules;
using TachoPlus.Licensing;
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

        /// <summary>The main window with a Gen1 card (rest from 00:00, driving from 07:30) loaded as the window loads it.</summary>
        private static FormPersonal2 WindowWithCard()
        {
            FormPersonal2 f = MainWindow.Create();
            string card = Path.Combine(Path.GetTempPath(), "tp-dlg-" + Guid.NewGuid().ToString("N") + ".DDD");
            File.WriteAllBytes(card, ParserTests.Card(false));
            var tf = new TransFile();
            tf.ParseFile(card, MainProperties.GetCurrentParserSettings(false));
            File.Delete(card);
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
            Assert.Equal(ViewModes.CorrectionList, f.ViewModeCurrent);
            Assert.Equal(new[] { TimeSpan.FromHours(1), TimeSpan.FromHours(1), TimeSpan.FromMinutes(45) }, DayTotals(f));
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
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Text == "Fehlende Eingabe");
                if (box == null) return;
                timer.Stop();
                // Mono's message box draws its text itself: it is one of its fields
                message = string.Join(" ", box.GetType().GetFields(MainWindow.Any).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(box)));
                box.Controls.OfType<Button>().First().PerformClick();
            };
            timer.Start();
            MainWindow.Call(form, "ButtonOk_Click", null, EventArgs.Empty);
            timer.Dispose();

            Assert.Contains("darf nicht leer sein", message);
            Assert.False(form.IsDisposed); // the dialog stays open on the user pane
            Assert.Same(Pane<UserSettings>(form).PaneNode, MainWindow.Get<PropertyTree>(form, "_propertyTree").SelectedPaneNode);
            Assert.Equal(warnDays, MainProperties.GSetting.PaneTodo.DriverWarnDays); // no pane saved
            form.Close();
        }
    }
}
