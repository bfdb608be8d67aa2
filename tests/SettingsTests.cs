/*
 * Checks settings, command-line and utility behaviour. A settings object must survive a save to
 * XML and a new load, and the card archive path must honour its custom flag. Arguments must accept
 * several switch forms, user and global program options must combine, LZF compression must
 * round-trip, and DataRow values must convert to the requested type. Only the first test touches
 * the file system, inside a temporary folder it deletes.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlTypes;
using DradeVik.Commons;
using DradeVik.Tplus;
using DradeVik.GlobalSetting;
using DradeVik.Tplus.Application;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Utils;
using Xunit;

namespace TachoPlus.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void PanesChangedSavedAndLoadedAgainKeepTheirValuesAndAFreshFileHasTheDefaults()
        {
            // A new folder for each run, named by a GUID in its 32-digit form, so no earlier file
            // can be loaded; the finally block removes the folder and everything in it.
            string path = Path.Combine(Path.GetTempPath(), "tplus-settings-" + Guid.NewGuid().ToString("N"), "user.xml");
            try
            {
                var settings = new CommonSettings();
                // Returns 0 when nothing was read and 1 after a successful read, and keeps the
                // path for SaveAllXml, which takes none.
                Assert.Equal(0, settings.LoadFromXML(path, STypes.UserGlobal)); // no file yet
                Assert.Equal(14, settings.PaneTodo.DriverWarnDays);
                Assert.Equal("[title]", settings.PanePrinter.HeaderRight);
                Assert.True(settings.PaneLayoutView.GetShowOutOfScope(3));
                Assert.False(settings.PaneView.ShowUtc);

                settings.PaneTodo.DriverWarnDays = 7;
                settings.PaneView.ShowUtc = true;
                // Header text for view "3" only; other views keep none of their own.
                settings.PanePrintView.SetHeaderLeft("3", "Kontrolle");
                settings.PaneLayoutView.SetShowOutOfScope(3, false);
                settings.SpecificWorkLaw.SetWorkTimeWeek(2, "48:00");
                Assert.True(settings.SaveAllXml());

                var loaded = new CommonSettings();
                Assert.Equal(1, loaded.LoadFromXML(path, STypes.UserGlobal));
                Assert.Equal(7, loaded.PaneTodo.DriverWarnDays);
                Assert.True(loaded.PaneView.ShowUtc);
                Assert.True(loaded.ShowUtc); // the pane and the flat option are one setting
                Assert.Equal("Kontrolle", loaded.PanePrintView.GetHeaderLeft("3", loaded.PanePrinter.HeaderLeft));
                // another view falls back to the printer pane's text
                Assert.Equal("[datetime]", loaded.PanePrintView.GetHeaderLeft("4", loaded.PanePrinter.HeaderLeft));
                Assert.False(loaded.PaneLayoutView.GetShowOutOfScope(3));
                // GetWorkTimeWeek returns the stored value for index 2 and the given fallback for
                // index 1, which was never set.
                Assert.Equal("48:00", loaded.SpecificWorkLaw.GetWorkTimeWeek(2, "60:00"));
                Assert.Equal("60:00", loaded.SpecificWorkLaw.GetWorkTimeWeek(1, "60:00"));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(path), true);
            }
        }

        [Fact]
        public void TheCardArchiveIsTheCustomFolderOnlyWhenChosen()
        {
            var backup = new CommonSettings().PaneBackup;
            backup.SetCardArchivePath(@"D:\Karten");
            // The stored path is ignored while the custom flag is false, and the argument is
            // returned instead.
            Assert.Equal(@"C:\Archiv", backup.GetCardArchivePath(@"C:\Archiv"));
            backup.CardArchivCustomPath = true;
            Assert.Equal(@"D:\Karten", backup.GetCardArchivePath(@"C:\Archiv"));
        }

        [Fact]
        public void CommandLineSwitchesAreFoundWhateverTheirForm()
        {
            // Prefixes -, / and -- are all accepted. A value may follow as the next argument or
            // after a colon, and keys match whatever their case.
            var args = new Arguments(new[] { "-LaunchPDF", "/days", "7", "--moveto:C:\\out", "-silent" });
            Assert.True(args.Has("launchpdf"));
            Assert.Equal("7", args["days"]);
            Assert.Equal("C:\\out", args["moveto"]);
            Assert.True(args.Has("silent"));
            // A switch without a value reads as "true".
            Assert.Equal("true", args["silent"]);
            Assert.False(args.Has("overwrite"));
        }

        [Fact]
        public void UnmarkedNameValuePairsAndValuesAfterATrailingSeparatorAreKept()
        {
            // A name=value pair needs no prefix, and a name ending in = takes the next argument as
            // its value.
            var args = new Arguments(new[] { "debuglevel=Warning", "/sa_uid=", "admin", "-silent" });
            Assert.Equal("Warning", args["debuglevel"]);
            Assert.Equal("admin", args["sa_uid"]);
            Assert.Equal("true", args["silent"]);
        }

        [Fact]
        public void ProgramOptionsOfTheUserTakeEffectBesideTheGlobalOnes()
        {
            var settings = new GlobalSettings();
            settings.SetParam("pane_about", "programOptions", STypes.UserGlobal, "1009");
            settings.SetParam("Global_ProgOptions", "programOptions", STypes.Global, "2003");

            // Options from both levels are read: 1009 comes from the user setting, 2003 from the
            // global one, and 4001 from neither.
            var options = new ProgOptions(settings);
            Assert.True(options.Menu_ReadCompactflash_1009);
            Assert.True(options.Enable_universal_export_2003);
            Assert.False(options.Law_Italy2007_4001);
        }

        [Fact]
        public void LzfCompressedTextComesBackUnchanged()
        {
            // About 1168 characters of repeated text plus non-ASCII letters, so both the packing
            // and the character encoding are exercised.
            string text = string.Concat(System.Linq.Enumerable.Repeat("Lenkzeit 04:30, Pause 00:45; ", 40)) + "Ende äöü";
            string packed = StringUtils.Compress(text);
            // Compress returns Base64; the packed bytes must come to less than a quarter of the
            // text length.
            Assert.True(Convert.FromBase64String(packed).Length < text.Length / 4);
            Assert.Equal(text, StringUtils.Decompress(packed));
            string run = new string('a', 1000) + "b"; // a match that overlaps what it copies
            Assert.Equal(run, StringUtils.Decompress(StringUtils.Compress(run)));
        }

        [Fact]
        public void ColumnValuesAreConvertedAndNullOnlyFitsNullableTargets()
        {
            var table = new DataTable();
            table.Columns.Add("nation", typeof(byte));
            table.Columns.Add("count", typeof(long));
            table.Columns.Add("end", typeof(DateTime));
            // DBNull in the date column sets up the null checks at the end.
            DataRow row = table.Rows.Add((byte)6, 42L, DBNull.Value);

            // The byte 6 converts to the enum member with that value.
            Assert.Equal(GaltaFen.DataContract.TachoGroups.NationNumeric.B, row.GetFieldValue<GaltaFen.DataContract.TachoGroups.NationNumeric>("nation"));
            // A long column value is converted down to int.
            Assert.Equal(42, row.GetFieldValue<int>("count"));
            Assert.Null(row.GetFieldValue<DateTime?>("end"));
            // A non-nullable target cannot take DBNull and throws.
            Assert.Throws<SqlNullValueException>(() => row.GetFieldValue<DateTime>("end"));
        }
    }
}
