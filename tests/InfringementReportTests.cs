using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Dradevik.Tplus.Printing;
using DradeVik.Tplus.Common.Infringement;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Infringements;
using TachoPlus.Infringements;
using TachoPlus.Personal;
using TachoPlus.Properties;
using TPlus.Wrapper.Driver;
using Xunit;
using Illustrator = TachoPlus.Personal.Illustrator;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The main window's infringement report (views Report / Report2): a driver card loaded through
    /// 014's TransFile as FormPersonal2.LoadFile does, DriverRules and Illustrator built as
    /// InitViewMode builds them, and Illu_Infractions painted as FormPersonal2.Illustrate paints it.
    /// </summary>
    [Collection("WinForms")]
    public class InfringementReportTests
    {
        private static readonly DateTime Day = new DateTime(2023, 3, 14, 0, 0, 0, DateTimeKind.Utc);
        private static readonly MethodInfo Illustrate = typeof(Illu_Infractions).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
            .Single(m => m.Name == "Illustrate" && m.GetParameters().Length == 11);

        /// <summary> 9 h driving without a break, 06:30 to 15:30 (the vehicle is used from 06:00 to 16:00), fines of Portugal's tariff. </summary>
        private static (DriverRules rules, Illustrator illustrator, TransFile tf) Load(Graphics g, ViewModes view)
        {
            var path = Path.Combine(Path.GetTempPath(), "C_20230315_0000_Report.DDD");
            File.WriteAllBytes(path, TachoFileWriter.DriverCard(false, "DF00000123456001", "Mustermann", "Erika", Day, 3, 6 * 60 + 30, "M-AB 123", 15 * 60 + 30));
            var tf = new TransFile();
            tf.ParseFile(path, MainProperties.GetCurrentParserSettings(false));
            var events = tf.events;

            // InitViewMode
            events._toDate = DateTime.MaxValue;
            events._fromDate = DateTime.MinValue;
            events.MoveFirst(null);
            var first = events.GetNext();
            events.MoveLast(null);
            var last = events.GetPrevious();
            var rules = new DriverRules(MainProperties.ToCommonProperties(0), events, first.DateTime, last.DateTime, false, -1L, false, null);
            var illustrator = new Illustrator((uint)g.DpiX, rules, new PanelSpots(), new PanelSpots(), new PanelSpots(), view, rules.DriveActivities);
            illustrator.CardLast = last.DateTime;
            illustrator.CardName = tf.ScanData.Drivers[0].CardName;
            return (rules, illustrator, tf);
        }

        private static T WithTariff<T>(InfringementCountry country, Func<T> run)
        {
            int saved = MainProperties.GSetting.PaneInfringements.Country_idx;
            MainProperties.GSetting.PaneInfringements.Country_idx = (int)country;
            try { return run(); }
            finally { MainProperties.GSetting.PaneInfringements.Country_idx = saved; }
        }

        [Fact]
        public void NineHoursDrivingWithoutABreakOnACardPaintThatInfringementsRowWithItsFine()
        {
            using (var bmp = new Bitmap(1000, 1500))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                PGraphics graph = g;
                var (rules, illustrator, _) = WithTariff(InfringementCountry.Portugal, () => Load(g, ViewModes.Report2));
                var continuous = rules.Infringements.Single(i => i.Number == InfringementNumber.I7_Too_much_drive_without_pause);

                // FormPersonal2.Illustrate, view Report2, sections 0 and 1 (on screen)
                illustrator.InitFontsAndFontSizeFactor(graph, false);
                illustrator.SetPos(2, bmp.Width - 10);
                illustrator.SetLeftBorder(5, bmp.Width - 10);
                DateTime cEnde = illustrator.CardLast.Date, cAnfang = cEnde.AddDays(-29);
                var mSpots = new PanelSpots();
                var more = WithTariff(InfringementCountry.Portugal, () =>
                    (bool)Illustrate.Invoke(new Illu_Infractions(rules, illustrator, mSpots, new PanelSpots()),
                        new object[] { graph, 96u, cAnfang, cEnde, cAnfang, cEnde, false, int.MaxValue, null, false, false }));

                Assert.False(more);
                Assert.True(continuous.Amount.Min > 0);
                // The infringement's row is a spot of the list (the form opens it on a click), and its
                // fine is painted in the fine column (tab10 = 865) of that row.
                var row = mSpots.Single(s => s.Value == continuous);
                Assert.Contains(Enumerable.Range(5 + 865, 120).SelectMany(x => Enumerable.Range(row.Y, 12).Select(y => bmp.GetPixel(x, y))), c => c.R < 128);
            }
        }
        [Fact]
        public void TheDeselectedReportGroupedByNumberDrawsADrivePausesRowAsTheDateOrderDoes()
        {
            using (var bmp = new Bitmap(1000, 1500))
            using (var g = Graphics.FromImage(bmp))
            {
                PGraphics graph = g;
                var (rules, illustrator, _) = WithTariff(InfringementCountry.Portugal, () => Load(g, ViewModes.Report2));
                // The card's one infringement, taken as a drive pauses (28) one and left out of the evaluation.
                var infringement = rules.Infringements.Single(i => i.Number == InfringementNumber.I7_Too_much_drive_without_pause);
                infringement.Number = InfringementNumber.I28_Drive_pauses_insufficient;
                infringement.OverrideBlindOut(true);
                illustrator.InitFontsAndFontSizeFactor(graph, false);
                illustrator.SetPos(2, bmp.Width - 10);
                illustrator.SetLeftBorder(5, bmp.Width - 10);
                DateTime cEnde = illustrator.CardLast.Date, cAnfang = cEnde.AddDays(-29);
                var report = WithTariff(InfringementCountry.Portugal, () => new Illu_Infractions(rules, illustrator, new PanelSpots(), new PanelSpots()));
                Illustrate.Invoke(report, new object[] { graph, 96u, cAnfang, cEnde, cAnfang, cEnde, false, int.MaxValue, null, false, false });

                Assert.False((bool)MainWindow.Call(report, "Illustrate_deselected", graph, cAnfang, cEnde.AddDays(1), cAnfang, cEnde, false, int.MaxValue));
                // The row was drawn under the drive pauses columns (driving time, pause), not the drive pause ones
                // (pause sequence).
                Assert.True(MainWindow.Get<bool>(report, "_headerDriveBreakFPersV131"));
                Assert.False(MainWindow.Get<bool>(report, "_headerDriveBreakFPersV132"));
            }
        }

        [Fact]
        public void TheItalianTextOfAReducedWeeklyRestUnderArt6P5bGivesTheRestItsShortfallAndTheDays()
        {
            var start = new DateTime(2023, 3, 11, 18, 0, 0);
            // 30 h 30 min of weekly rest where 45 h are due, in a fortnight of 6 days.
            var infri = new Infringement(InfringementType.exceeded, InfringementNumber.I561_06_Art6_p5b, start, start.AddHours(30.5), TimeSpan.FromHours(30.5), 0);
            infri.Overtime2 = TimeSpan.FromHours(45);
            infri.InjuryValue = TimeSpan.FromHours(14.5);
            infri.WrfortnightStart = start.AddDays(-6);
            infri.WrfortnightEnd = start;

            var text = (string)MainWindow.Call(typeof(Illu_Infractions).Assembly.GetType("TachoPlus.fleet.Police.Infractions_Italy"), "GetCDS_Text", infri);

            Assert.Contains("guidava per giorni 6  effettuando un riposo settimanale ridotto di ore 30 e min 30 e quindi inferiore di ore 14 e min 30 rispetto alla durata minima di ore 45", text);
            Assert.Contains("la riduzione sopra indicata è de 32%", text);
        }

        [Fact]
        public void PrintedOnShortPagesTheReportResumesOnTheNextPageUntilDone()
        {
            using (var bmp = new Bitmap(1000, 1500))
            using (var g = Graphics.FromImage(bmp))
            {
                PGraphics graph = g;
                var (rules, illustrator, _) = WithTariff(InfringementCountry.Portugal, () => Load(g, ViewModes.Report2));
                illustrator.InitFontsAndFontSizeFactor(graph, true);
                DateTime cEnde = illustrator.CardLast.Date, cAnfang = cEnde.AddDays(-29);
                var report = WithTariff(InfringementCountry.Portugal, () => new Illu_Infractions(rules, illustrator, new PanelSpots(), new PanelSpots()));
                var pages = new System.Collections.Generic.List<bool>();
                // Pages 250 px high: the header, the overview and the first group fill the first page,
                // the printer adapter calls again on a new page and the two other groups follow.
                for (bool more = true; more && pages.Count < 5; pages.Add(more))
                {
                    illustrator.SetPos(2, bmp.Width - 10);
                    illustrator.SetLeftBorder(5, bmp.Width - 10);
                    more = (bool)Illustrate.Invoke(report, new object[] { graph, 96u, cAnfang, cEnde, cAnfang, cEnde, true, 250, null, false, false });
                }
                Assert.Equal(new[] { true, false }, pages);
            }
        }
    }
}
