/*
 * Tests for classes from the older Fleet edition, each built directly or reached through
 * reflection where its members are not public. One test checks that the stream cipher keeps its
 * state across calls. The others cover remark merging, the splash screen in silent mode, saving
 * mail settings, paging of the control company list, archive day indexing and sorting, and cleanup
 * of the external programs list. Tests that change static state on FleetProperties or
 * SettingsStore restore it in a finally block, because other tests read the same statics.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DradeVik.Crypto;
using DradeVik.Tplus;
using DradeVik.Tplus.Apps;
using TachoPlus.Properties;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The classes of the older Fleet edition (014) that the program uses.
    /// </summary>
    public class FleetClassesTests
    {
        /// <summary>
        /// Each pair of hex digits becomes one byte, so "66e9" gives { 0x66, 0xE9 }; with an odd
        /// length, the integer division drops the last digit.
        /// </summary>
        private static byte[] Hex(string hex) =>
            Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();

        [Fact]
        public void StreamCipherIsAesCfbAndGoesOnAcrossPieces()
        {
            // AES-128 in CFB with a zero key and IV: the known cipher text of 32 zero bytes.
            IBlockCipher cipher = new DradeVik.Crypto.Aes();
            // The key takes the first size the cipher reports, and the IV is one block long; both
            // arrays are left as freshly allocated.
            byte[] key = new byte[cipher.KeySizesInBytes()[0]];
            byte[] iv = new byte[cipher.BlockSizeInBytes()];
            byte[] encrypted = StreamCipher.Encode(StreamCipher.MakeStreamCtx(cipher, key, iv), new byte[32], StreamCipher.ENCRYPT);
            Assert.Equal(Hex("66e94bd4ef8a2c3b884cfa59ca342b2ef795bd4a52e29ed713d313fa20e98dbc"), encrypted);

            // Decrypted in other pieces on one context (as the .FTF file: events, then the rest).
            StreamCtx ctx = StreamCipher.MakeStreamCtx(cipher, key, iv);
            // The split falls at byte 5, inside the first block, so the second call must carry on
            // from where the context stopped. If the position were reset or lost between calls,
            // the joined output would not match a single decryption.
            byte[] first = StreamCipher.Encode(ctx, encrypted.Take(5).ToArray(), StreamCipher.DECRYPT);
            byte[] rest = StreamCipher.Encode(ctx, encrypted.Skip(5).ToArray(), StreamCipher.DECRYPT);
            Assert.Equal(new byte[32], first.Concat(rest).ToArray());
        }

        [Fact]
        public void DaySupplementTakesEachRemarkOnce()
        {
            var supplement = new DradeVik.Tplus.Entities.DaySupplement();
            // Passing null first shows that it adds nothing. The repeated "Schulung" is stored
            // once, and remarks are joined with "; " in the order they were added.
            supplement.AddCommentOnce(null);
            supplement.AddCommentOnce("Schulung");
            supplement.AddCommentOnce("Schulung");
            supplement.AddCommentOnce("Werkstatt");
            Assert.Equal("Schulung; Werkstatt", supplement.Comment);
        }

        [Fact]
        public void SplashStaysHiddenInSilentMode()
        {
            // SilentMode is static and shared, so the finally block resets it even when the
            // assertion fails.
            FleetProperties.SilentMode = true;
            try
            {
                using (var splash = new DradeVik.Windows.Forms.SplashScreen())
                {
                    splash.Show();
                    Assert.False(splash.Visible);
                }
            }
            finally
            {
                FleetProperties.SilentMode = false;
            }
        }

        /// <summary>
        /// TestApplication supplies the default settings XML that MailSettings loads, plus a fixed
        /// name and licence types; it has no main form.
        /// </summary>
        private class TestApplication : IApplication
        {
            public Form MainForm => null;
            public string ApplicationName => "TachoPlus.Tests";
            public string DefaultSettings =>
                "<config><section id=\"pane_smtp\"><item id=\"host\">smtp.example.test</item>" +
                "<item id=\"recipients\">a@example.test;b@example.test</item><item id=\"recipients_defIdx\">1</item></section></config>";
            public int[] LicenceTypes => new[] { 11, 12 };
        }

        [Fact]
        public void MailSettingsSavesWhatItLoadedWithoutTheDefaultMark()
        {
            string dir = Path.Combine(Path.GetTempPath(), "TachoPlus.Tests." + Guid.NewGuid().ToString("N"));
            // The edition is put back after the test: the program's start names its files after it.
            IApplication product = FleetProperties.Product;
            FleetProperties.Product = new TestApplication();
            // Pointing StartupDir at a new temp folder makes Save write under dir/conf, which the
            // finally block deletes in full.
            SettingsStore.StartupDir = dir;
            try
            {
                using (var control = new MailSettings())
                {
                    // Nothing is changed on the control, so Save writes back only what it loaded
                    // from the default settings.
                    control.Save();
                }

                var stored = new XmlDocument();
                stored.Load(Path.Combine(dir, "conf", "settings.xml"));
                Assert.Equal("smtp.example.test", stored.SelectSingleNode("//item[@id='host']").InnerText);
                // The expected recipients value gains a trailing ';' that the default string does
                // not have. The default index is expected back as "1".
                Assert.Equal("a@example.test;b@example.test;", stored.SelectSingleNode("//item[@id='recipients']").InnerText);
                Assert.Equal("1", stored.SelectSingleNode("//item[@id='recipients_defIdx']").InnerText);
            }
            finally
            {
                FleetProperties.Product = product;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ControlCompanyListGoesOnWithTheDownloadsAfterAPageBreakAmongThem()
        {
            // One company sign-in and ten control downloads of a vehicle, drawn a page at a time as the archive view prints them.
            var events = new DradeVik.Tplus.Entities.Collections.EventsCollection();
            events.Add(DradeVik.Tplus.Entities.Event.CreateDeep(new DateTime(2024, 3, 4, 8, 0, 0), GaltaFen.DataContract.TachoGroups.EventSubtypes.COM_CompanyChange_In));
            events[0].Value = "Firma;Strasse 1;Ort";
            for (int i = 1; i <= 10; i++)
            {
                events.Add(DradeVik.Tplus.Entities.Event.CreateDeep(new DateTime(2024, 3, 4 + i, 9, 0, 0), GaltaFen.DataContract.TachoGroups.EventSubtypes.COM_Download));
                events[i].Value = ";Kontrolle " + i;
            }
            Type listType = typeof(FleetProperties).Assembly.GetType("DradeVik.Tplus.Data.ControlCompanyList");
            // The constructor is non-public and gets two null arguments. The events are then
            // placed straight into the _events field, bypassing whatever the list would normally
            // load.
            object list = Activator.CreateInstance(listType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { null, null }, null);
            listType.GetField("_events", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(list, events);
            MethodInfo drawList = listType.GetMethod("DrawList", BindingFlags.Instance | BindingFlags.NonPublic);

            using (var page = new Bitmap(800, 400))
            using (Graphics graph = Graphics.FromImage(page))
            {
                int pages = 1;
                // DrawList returns true while entries remain for another page, and the loop counts
                // pages. The cap of 10 stops the loop if the list never reports that it is done.
                // With 400 px pages and eleven entries, two to four pages are accepted.
                while ((bool)drawList.Invoke(list, new object[] { graph, new Rectangle(0, 0, 800, 400), 400, null }) && pages < 10)
                {
                    pages++;
                }
                Assert.InRange(pages, 2, 4);
            }
        }

        [Fact]
        public void ArchiveDayCollectionIndexRunsFromZeroToCountLessOne()
        {
            var days = new DradeVik.Tplus.Archive.DayDataCollection(new DateTime(2024, 3, 1), new DateTime(2024, 3, 3));
            // The dates are sorted before comparing, so only the set of days matters, not the
            // order the collection holds them in.
            var dates = Enumerable.Range(0, days.Count).Select(i => days[i].DateTime).OrderBy(d => d).ToArray();
            Assert.Equal(new[] { new DateTime(2024, 3, 1), new DateTime(2024, 3, 2), new DateTime(2024, 3, 3) }, dates);
            // Indexing one past the end returns null rather than throwing.
            Assert.Null(days[days.Count]);
        }

        [Fact]
        public void ArchiveDayPositionsSortByDate()
        {
            var positions = new ArchiveIllustrator.DayPositionList();
            // Both entries share key 1 and are added out of order, so the result depends only on
            // Sort ordering by date.
            positions.Add(new ArchiveIllustrator.DayPosition { date = new DateTime(2024, 3, 2), key = 1 });
            positions.Add(new ArchiveIllustrator.DayPosition { date = new DateTime(2024, 3, 1), key = 1 });
            positions.Sort();
            Assert.Equal(new[] { new DateTime(2024, 3, 1), new DateTime(2024, 3, 2) },
                positions.Cast<ArchiveIllustrator.DayPosition>().Select(d => d.date).ToArray());
        }

        [Fact]
        public void ExternalProgramsKeepTheValidMainMenuEntryAfterAnInvalidOne()
        {
            IApplication product = FleetProperties.Product;
            FleetProperties.Product = new TestApplication();
            // The config path is read after Product is swapped, and the previous product is put
            // back in the finally block.
            string conf = Path.Combine(FleetProperties.AppDataDir.FullName, "conf");
            string file = Path.Combine(conf, "externals.conf");
            string tool = Path.Combine(Path.GetTempPath(), "TachoPlus.Tests." + Guid.NewGuid().ToString("N") + ".exe");
            Directory.CreateDirectory(conf);
            // An empty file is enough for the second line's program to exist on disk; the first
            // line names a path that is never created.
            File.WriteAllText(tool, "");
            // Two main-menu lines: the first names a program that is not there, the second one that is.
            File.WriteAllLines(file, new[] { "0;" + tool.Replace(".exe", "_missing.exe") + ";Alt;0", "0;" + tool + ";Werkzeug;0" });
            try
            {
                // Loading drops the invalid line and writes the cleaned list back.
                using (new TachoPlus.Fleet.ExternalConfig())
                {
                }

                // Empty lines are filtered out before comparing, so only the remaining entries
                // count.
                Assert.Equal(new[] { "0;" + tool + ";Werkzeug;0" }, File.ReadAllLines(file).Where(l => l.Length > 0).ToArray());
            }
            finally
            {
                FleetProperties.Product = product;
                // The config file and the placeholder program are removed; the conf folder itself
                // is left in place.
                File.Delete(file);
                File.Delete(tool);
            }
        }
    }
}
