/*
 * Checks single helpers that the program calls. They are: resizing a bitmap to a height,
 * collecting ErrorProvider messages from nested controls of one type, cloning a PeriodActivity
 * with its unit data range, keeping a per-view print margin through an XML save and load in a
 * temporary folder, and painting a panel's gradient background.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DradeVik.GlobalSetting;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>Members the program (019) calls on other parts.</summary>
    public class ProgramMembersTests
    {
        [Fact]
        public void ALogoTallerThanTheHeaderIsScaledToItsHeightKeepingTheAspectRatio()
        {
            using (var logo = new Bitmap(100, 50))
            using (var resized = GraphicsUtils.ResizeBitmap(logo, 20))
            {
                // Height 50 → 20 scales by 0.4, so the width goes from 100 to 40.
                Assert.Equal(new Size(40, 20), resized.Size);
            }
        }

        [Fact]
        public void PendingErrorsAreCollectedFromNestedBoxesOfTheTypeOnly()
        {
            using (var form = new Form())
            using (var errors = new ErrorProvider())
            {
                var panel = new Panel();
                var zip = new TextBox();
                var label = new Label();
                panel.Controls.Add(zip);
                form.Controls.Add(panel);
                form.Controls.Add(label);

                string message;
                Assert.False(form.ErrorsinErrorProviderPending(typeof(TextBox), errors, out message));
                // With no errors set, the message is empty, not null.
                Assert.Equal("", message);

                // The label's error is ignored because only TextBox controls count; the box inside
                // the panel is found, so the search goes into nested containers.
                errors.SetError(label, "not a box");
                errors.SetError(zip, "Bitte Postleitzahl eingeben");
                Assert.True(form.ErrorsinErrorProviderPending(typeof(TextBox), errors, out message));
                Assert.Equal("Bitte Postleitzahl eingeben", message);
            }
        }

        [Fact]
        public void AClonedUsagePeriodKeepsTheRangeOfItsUnitData()
        {
            var period = new PeriodActivity();
            period.StartUtc = new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc);
            period.EndUtc = new DateTime(2024, 3, 31, 0, 0, 0, DateTimeKind.Utc);
            Assert.Equal(DateTime.MinValue, period.VuDataStartUtc);

            period.VuDataStartUtc = new DateTime(2024, 3, 10, 0, 0, 0, DateTimeKind.Utc);
            period.VuDataEndUtc = new DateTime(2024, 3, 20, 0, 0, 0, DateTimeKind.Utc);
            var copy = period.Clone();

            // The expected values have no Kind; DateTime equality compares ticks only, so the UTC
            // values still match.
            Assert.Equal(new DateTime(2024, 3, 10), copy.VuDataStartUtc);
            Assert.Equal(new DateTime(2024, 3, 20), copy.VuDataEndUtc);
        }

        [Fact]
        public void PrintMarginsKeepTheirFractionThroughSaveAndLoad()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tplus-borders-" + Guid.NewGuid().ToString("N"));
            string path = Path.Combine(dir, "user.xml");
            try
            {
                var settings = new CommonSettings();
                // The file does not exist yet, so loading yields the defaults: a left border of
                // 25.
                settings.LoadFromXML(path, STypes.UserGlobal);
                Assert.Equal(25d, settings.PanePrinter.BorderLeft);
                settings.PanePrintView.SetBorderTop("3", 12.5);
                Assert.True(settings.SaveAllXml());

                var loaded = new CommonSettings();
                loaded.LoadFromXML(path, STypes.UserGlobal);
                // View "3" keeps 12.5; view "4" was never set and returns the given printer
                // default, 15 here.
                Assert.Equal(12.5, loaded.PanePrintView.GetBorderTop("3", loaded.PanePrinter.BorderTop));
                Assert.Equal(15d, loaded.PanePrintView.GetBorderTop("4", loaded.PanePrinter.BorderTop));
            }
            finally
            {
                // Runs even when an assert fails; Exists guards the case where nothing was
                // written.
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TheWindowBackgroundRunsFromTheLightControlColourDownToTheBackColor()
        {
            using (var panel = new Panel { Size = new Size(20, 100), BackColor = Color.Navy })
            using (var image = new Bitmap(20, 100))
            {
                using (var g = Graphics.FromImage(image))
                    DradeVik.Windows.Forms.Colors.GetBackgroundColors(panel, g);
                Color bottom = image.GetPixel(10, 99);
                // Navy is (0, 0, 128), so the bottom row must be strongly blue with almost no red.
                Assert.True(bottom.B > 100 && bottom.R < 20, bottom.ToString());
                // The top row must be light: its red above 200.
                Assert.True(image.GetPixel(10, 0).R > 200);
            }
        }
    }
}
