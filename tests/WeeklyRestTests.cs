using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DradeVik.Tplus;
using TachoPlus.Properties;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The weekly rest line of the main window's day view (019's Illustrator over 015/041's rest calculation),
    /// read from the window's own PDF export after a card was dropped on it.
    /// </summary>
    [Collection("WinForms")]
    public class WeeklyRestTests
    {
        [Fact]
        public void AWeeklyRestWithNoKnownStartShowsOnlyItsEnd()
        {
            CompilationFlags.IsFreeDriver = true;
            FleetProperties.SilentMode = true;
            var f = MainWindow.Create();
            string dir = Path.Combine(Path.GetTempPath(), "tp-rest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // One working day, Tue 03.11.: drive 06:00–15:00, rest after it; the rest before it is the card's first.
            string card = Path.Combine(dir, "C_20261104_1200_Mustermann_DF00000123456001.DDD");
            File.WriteAllBytes(card, TachoFileWriter.DriverCard(false, "DF00000123456001", "Mustermann", "Erika",
                new DateTime(2026, 11, 3, 0, 0, 0, DateTimeKind.Utc), 3, 6 * 60, "M-AB 123", 15 * 60));
            var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { card }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            string pdf = Path.Combine(dir, "Mustermann.pdf");
            // The card's signature is not checked without the root keys: its warning box is closed.
            MailAndPrintTests.Run(() =>
            {
                MainWindow.Call(f, "FormPersonal2_DragDrop", f, drop);
                MainWindow.Call(f, "PrintDocument", true, pdf, (bool?)false);
            });

            string text = MailAndPrintTests.Output("pdftotext", "-layout \"" + pdf + "\" -");

            // The weekly rest's line ends at the rest's end: no start and no duration, on every day.
            Assert.Matches(new Regex(@"Wochenruhezeit: bis Tue 06:00\r?$", RegexOptions.Multiline), text);
            Assert.DoesNotContain("Std.", text);
        }
    }
}
