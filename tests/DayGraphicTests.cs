/*
 * Draws the main window's day graphic, week list and vehicle list onto bitmaps from a driver card
 * file built for the test. LoadCard parses that file into a sorted event list, and NewIllustrator
 * sets up DriverRules and an Illustrator over the card's full span. It then leaves the events
 * filtered to activities, with the cursor at the first one. Each test lays out its drawing area,
 * draws the header and one part, and checks the illustrator's position or the bitmap's pixels. The
 * drawing steps are called by reflection through Call.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Dradevik.Tplus.Printing;
using DradeVik.Tplus;
using DradeVik.Tplus.controls;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using GaltaFen.DataContract.DayGraphics;
using TachoPlus.Infringements;
using TachoPlus.Parser;
using TachoPlus.Properties;
using TPlus.Wrapper.Driver;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The main window's day graphic and week list (019): a driver card read as LoadFile/ScanFile do,
    /// DriverRules and Illustrator built as InitViewMode does, drawn as Illustrate draws a day view.
    /// </summary>
    [Collection("WinForms")]
    public class DayGraphicTests
    {
        /// <summary>
        /// The one day on the card, 14 March 2023 in UTC. Both the drawing and the checks use it.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2023, 3, 14, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Passed to the card writer together with Day. Minute is 7 * 60 + 30 = 450.
        /// </summary>
        private const int Driving = 3, Minute = 7 * 60 + 30;

        private static EventsCollection LoadCard(out ScanData scan)
        {
            string path = Path.Combine(Path.GetTempPath(), "C_" + Guid.NewGuid().ToString("N") + ".DDD");
            // Writes a freshly built card file under a unique name with the .DDD extension.
            File.WriteAllBytes(path, TachoFileWriter.DriverCard(false, "DF00000123456001", "Mustermann", "Erika", Day, Driving, Minute, "M-AB 123"));
            try
            {
                var tf = new TransFile();
                tf.ParseFile(path, MainProperties.GetCurrentParserSettings(false));
                scan = tf.ScanData;
                var events = tf.ScanData.Events;
                // Correction events are added to the scanned events and the whole list is sorted,
                // so they take their place by time.
                foreach (Event ev in tf.CorrectionEvents)
                    events.Add(ev);
                events.Sort();
                return events;
            }
            finally
            {
                // The temporary card file is removed even when parsing fails.
                File.Delete(path);
            }
        }

        private static TachoPlus.Personal.Illustrator NewIllustrator(EventsCollection events, ScanData scan, ViewModes viewMode, out DriverRules rules)
        {
            // Opens the range to all dates, so MoveFirst/GetNext and MoveLast/GetPrevious return
            // the first and last events on the card.
            events._toDate = DateTime.MaxValue;
            events._fromDate = DateTime.MinValue;
            events.MoveFirst(null);
            Event first = events.GetNext();
            events.MoveLast(null);
            Event last = events.GetPrevious();
            // The rules cover the card from its first event to its last.
            rules = new DriverRules(MainProperties.ToCommonProperties(0), events, first.DateTime, last.DateTime, false, -1L, false, null);
            var illustrator = new TachoPlus.Personal.Illustrator(96, rules, new PanelSpots(), new PanelSpots(), new PanelSpots(), viewMode, rules.DriveActivities);
            illustrator.CardLast = last.DateTime;
            illustrator.CardName = scan.Drivers[0].CardName;
            illustrator.CardIdentNb = scan.Drivers[0].Actuator.CurrentIdentification.IdentificationStr;
            illustrator.CardFirst = first.DateTime;
            illustrator.NumberOfDays = 7;
            // Week totals are set for the same view mode the illustrator draws.
            TachoPlus.Personal.Illustrator.SetShowWeekTotalsOptions(viewMode);
            events.SetFilter(null, new EventsCollectionFilter.EventSubtypeFilter(EventBase.IsActivitySubType));
            // The range is opened again after SetFilter and the cursor moves back to the start, so
            // drawing starts at the first activity.
            events._fromDate = DateTime.MinValue;
            events._toDate = DateTime.MaxValue;
            events.MoveFirst(null);
            return illustrator;
        }

        [Fact]
        public void DayGraphicDrawsTheDrivingInTheDriveColourFromItsMinute()
        {
            var events = LoadCard(out var scan);
            var illustrator = NewIllustrator(events, scan, ViewModes.OneDriver, out _);

            using (var bitmap = new Bitmap(1450, 400))
            using (var g = Graphics.FromImage(bitmap))
            {
                // A white background, so only the drawn bars give red pixels.
                g.Clear(Color.White);
                PGraphics graph = g;
                var r = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                illustrator.InitFontsAndFontSizeFactor(graph, false);
                // Leaves a 5 px margin on the left and right and 2 px at the top, as the form lays
                // out a day view.
                r.X += 5; r.Y += 2; r.Width -= 10;
                illustrator.SetPos(r.Y, r.Width);
                illustrator.SetLeftBorder(r.X, r.Width);
                Call(illustrator, "Header", graph, ViewModes.OneDriver, true, scan.DateFirst, scan.DateLast, false);
                // The graphic starts where the header ended. Rows from top down to the new pos.Y
                // belong to it.
                int top = illustrator.pos.Y;
                Call(illustrator, "DaysGraphic", graph, Day.Date, DateTime.MinValue, DateTime.MinValue, ViewModes.OneDriver, false, events, false);

                Assert.Equal("Mustermann, Erika", illustrator.CardName);
                Assert.True(illustrator.pos.Y > top);
                // The bar's x of a time: the day's width over 24 h from the area's left.
                int X(int minute) => illustrator.pos.X + illustrator.pos.Width * minute / 1440;
                // Noon is 720 of 1440 minutes, so the check falls halfway across the day's width.
                Assert.True(HasDriveColour(bitmap, X(12 * 60), top, illustrator.pos.Y));
                // Nothing is driven at 03:00, so that column has no drive colour.
                Assert.False(HasDriveColour(bitmap, X(3 * 60), top, illustrator.pos.Y));
            }
        }

        [Fact]
        public void WeekListDrawsItsTableDayByDayUpToTheChosenDate()
        {
            var events = LoadCard(out var scan);
            var illustrator = NewIllustrator(events, scan, ViewModes.Week, out _);
            var layout = MainProperties.GSetting.PaneLayoutView;
            bool sums = layout.GetShowDailySums((int)ViewModes.Week);
            // The setting is global, so the old value is kept and put back in the finally block
            // below.
            layout.SetShowDailySums((int)ViewModes.Week, true);
            try
            {
                using (var bitmap = new Bitmap(1450, 700))
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    PGraphics graph = g;
                    var r = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                    illustrator.InitFontsAndFontSizeFactor(graph, false);
                    r.X += 5; r.Y += 2; r.Width -= 10;
                    illustrator.SetPos(r.Y, r.Width);
                    illustrator.SetLeftBorder(r.X, r.Width);
                    Call(illustrator, "Header", graph, ViewModes.Week, true, scan.DateFirst, scan.DateLast, false);
                    illustrator.pos.Y += 10;
                    DateTime printerDate = Day.Date;
                    // NumberOfDays is 7, so the printed range runs from 8 to 14 March 2023.
                    illustrator.WeekInit(printerDate.AddDays(-illustrator.NumberOfDays + 1), printerDate, printerDate.AddDays(-illustrator.NumberOfDays + 1), printerDate, ViewModes.Week, false, false, 96);
                    int top = illustrator.pos.Y;
                    // int.MaxValue is passed for the drawing step's int argument.
                    bool more = (bool)Call(illustrator, "Week", graph, r, ViewModes.Week, int.MaxValue, false);

                    // The week list widens the seven days to whole weeks, Mon 06.03 to Sun 19.03, one row a day.
                    Assert.False(more);
                    // After the last row, WeeksDay stands on the Monday after the week list ends.
                    Assert.Equal(new DateTime(2023, 3, 20), illustrator.WeeksDay);
                    // The list must be taller than 14 rows of 12 px each, one row per day from 6
                    // to 19 March.
                    Assert.True(illustrator.pos.Y > top + 14 * 12);
                }
            }
            finally
            {
                // Puts back the daily sums setting for later tests.
                layout.SetShowDailySums((int)ViewModes.Week, sums);
            }
        }

        [Fact]
        public void ThePrintedVehicleListShowsEveryVehicleThoughTheScreensToggleIsOff()
        {
            var events = LoadCard(out var scan);
            var illustrator = NewIllustrator(events, scan, ViewModes.OneDriver, out _);
            // five vehicles of the period, as DisplayVehiclesSummary gives them (cached for the period drawn)
            var vehicles = new PeriodActivityCollection();
            for (int i = 0; i < 5; i++)
                vehicles.Add(new PeriodActivity { Name = "M-AB " + i, VuData = true });
            // The toggle's two images are blank 8 × 8 bitmaps. Only IsOn matters here.
            var toggle = new ToggleSpot(new Bitmap(8, 8), new Bitmap(8, 8));
            using (var bitmap = new Bitmap(1450, 400))
            using (var g = Graphics.FromImage(bitmap))
            {
                PGraphics graph = g;
                illustrator.InitFontsAndFontSizeFactor(graph, false);
                // Measures how tall the vehicle list draws. Before each draw the list and its
                // period are set again and y restarts at 0, so every call measures from the same
                // state.
                int Height(bool toggleOn, bool printing)
                {
                    MainWindow.Set(illustrator, "_vehiclesListvehicles", vehicles);
                    MainWindow.Set(illustrator, "_vehiclesListStartDate", Day);
                    MainWindow.Set(illustrator, "_vehiclesListEndDate", Day);
                    toggle.IsOn = toggleOn;
                    illustrator.pos.Y = 0;
                    Call(illustrator, "VehiclesList", graph, events, Day, Day, toggle, printing);
                    return illustrator.pos.Y;
                }

                // The toggle is not on paper: the printout lists all five rows, as the screen does with the toggle on.
                Assert.Equal(Height(true, false), Height(false, true));
                // On screen with the toggle off, the list is shorter than the printout, which
                // shows all five rows.
                Assert.True(Height(false, false) < Height(false, true));
            }
        }

        // The illustrator's drawing steps are internal to the program's assembly: called as the form calls them.
        private static object Call(object target, string name, params object[] args)
        {
            // The method is looked up by the exact types of the arguments, so none of them may be
            // null. The first parameter is forced to PGraphics to match the declared graphics
            // parameter.
            var types = Array.ConvertAll(args, a => a.GetType());
            types[0] = typeof(PGraphics);
            var method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
            // Invoke wraps errors in TargetInvocationException. The inner exception is rethrown
            // with its stack, so a failing test shows the drawing step's own error.
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        private static bool HasDriveColour(Bitmap bitmap, int x, int top, int bottom)
        {
            // Scans one pixel column from top down to bottom, stopping at the bitmap's last row.
            for (int y = top; y < bottom && y < bitmap.Height; y++)
            {
                var c = bitmap.GetPixel(x, y);
                // A strong red with little green or blue counts as the drive colour.
                if (c.R > 200 && c.G < 80 && c.B < 80)
                    return true;
            }
            return false;
        }
    }
}
