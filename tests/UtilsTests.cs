/*
 * Exercises the shared utility helpers: CSV export of object lists, file-name cleaning, saving
 * files with a given timestamp, directory listing, relative paths and deletion, reflection helpers
 * and zip compression. The constructor creates a temporary folder for each instance and switches
 * the thread culture to invariant, so the number and date formats in the expected strings do not
 * depend on the machine. Dispose restores the saved culture and deletes the folder. xUnit builds a
 * new instance for each test, so every test gets its own folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using DradeVik.Tplus;
using DradeVik.Tplus.Export;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract.Export;
using Xunit;

namespace TachoPlus.Tests
{
    public class UtilsTests : IDisposable
    {
        /// <summary>
        /// The four properties give a text column, a date column, a duration column and a number
        /// column, and the exporters format each of them differently.
        /// </summary>
        public class Row
        {
            public string Name { get; set; }
            public DateTime PeriodStart { get; set; }
            public TimeSpan DriveTime { get; set; }
            public int Km { get; set; }
        }

        private class Base
        {
            /// <summary>
            /// This private method is declared only on the base type, so the reflection test can
            /// check that GetAllMethods walks up the hierarchy; Type.GetMethods on the derived type
            /// does not return a base type's private methods.
            /// </summary>
            private void DBUpdate_1_2_3() { }
        }

        /// <summary>
        /// The property values cover each case ShowPublicProperty prints: a set string, a null
        /// string, a byte array and a list.
        /// </summary>
        private class Derived : Base
        {
            public string Text { get; set; } = "x";
            public string Empty { get; set; }
            public byte[] Bytes { get; set; } = { 10, 255 };
            public List<int> Items { get; set; } = new List<int> { 7, 8 };
        }

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "UtilsTests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the runner's
        /// culture before it is switched, and Dispose can put it back.
        /// </summary>
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

        public UtilsTests()
        {
            Directory.CreateDirectory(_folder);
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            DirectoryUtils.RecursiveDelete(_folder);
        }

        private string[] Lines(string file) => File.ReadAllLines(file, Encoding.UTF8);

        [Fact]
        public void ToCsvWritesTheNamedColumnsWithHeadingsAndFormats()
        {
            var list = new List<Row> { new Row { Name = "Mo \"Max\"", PeriodStart = new DateTime(2024, 3, 2, 14, 5, 0), DriveTime = TimeSpan.FromMinutes(90), Km = 5 } };
            var columns = new Dictionary<string, ExportColumn>
            {
                { "Name", new ExportColumn { TranslatedName = "Fahrer" } },
                { "PeriodStart", new ExportColumn { TranslatedName = "Anfang;Zeit", Format = "dd.MM.yyyy;HH:mm" } },
                { "DriveTime", new ExportColumn() },
                { "Km", new ExportColumn() },
                { "Report12", new ExportColumn { TranslatedName = "R" } },
            };
            // With TimeSpanTotalInMinutes and format 0000, a drive time of 90 minutes is written
            // as 0090.
            var settings = new GenericListExportSettings { TimeSpanFormat = "0000", TimeSpanTotalInMinutes = true };
            string file = Path.Combine(_folder, "a.csv");

            // Km is named in this call and has no column in the expected lines, so this argument
            // leaves a column out. Report12 matches no property of Row, which gives the empty last
            // field.
            GenericListExport.ToCsv(list, file, columns, "Km", settings, Encoding.UTF8);

            // The semicolon in heading and format splits the period into two fields; a column
            // without a property stays empty; text is quoted with inner quotes doubled.
            Assert.Equal(new[] { "Fahrer;Anfang;Zeit;DriveTime;R", "\"Mo \"\"Max\"\"\";02.03.2024;14:05;0090;" }, Lines(file));
        }

        [Fact]
        public void ListExporterWritesAllPropertiesLessExcludedOnesAndPlainListsWithoutHeading()
        {
            string file = Path.Combine(_folder, "b.csv");
            // PeriodStart is excluded here, and the other three columns follow Row's declaration
            // order. The empty name gives an empty unquoted field, 75 minutes prints as 01:15:00,
            // and Km prints as 0.
            ListExporter.ExportToFileName(file, new List<Row> { new Row { Name = "", DriveTime = TimeSpan.FromMinutes(75) } }, "", "PeriodStart");
            Assert.Equal(new[] { "Name;DriveTime;Km", ";01:15:00;0" }, File.ReadAllLines(file));

            // The parser's node export: a list of texts, one quoted field per line.
            GenericListExport.ToCsv(new List<string> { "a;b", "c" }, file, null, null, null, Encoding.UTF8);
            Assert.Equal(new[] { "\"a;b\"", "\"c\"" }, Lines(file));
        }

        [Fact]
        public void SafeFileNamesReplaceWhatWindowsRefuses()
        {
            // The colon, both slashes and the question mark each become the replacement, and the
            // dot before the extension stays.
            Assert.Equal("AB_12_3_x_.DDD", FileUtils.GetSafeFilename("AB:12/3\\x?.DDD", "_"));
            // AdjustPath leaves the folder as it is and mends only the file name.
            string folder = Path.Combine(_folder, "sub") + Path.DirectorySeparatorChar;
            Assert.Equal(folder + "Tree 24-03-02 14_05.csv", FileUtils.AdjustPath(folder + "Tree 24-03-02 14:05.csv"));
            // A forward slash is taken as the separator between folder and file name.
            FileUtils.GetFileName("DDD/C_1.DDD", out string pathTo, out string name);
            Assert.Equal(("DDD", "C_1.DDD"), (pathTo, name));
        }

        [Fact]
        public void SaveFileGivesTheFileItsDateUnlessNoFileCanCarryIt()
        {
            var dir = new DirectoryInfo(_folder);
            var date = new DateTime(2023, 5, 4, 3, 2, 0);
            string path = FileUtils.SaveFile(new byte[] { 1, 2 }, "C_1.DDD", date, dir);
            // The stored last-write time must equal the date passed in exactly.
            Assert.Equal(date, File.GetLastWriteTime(path));

            // A failed date parse hands in DateTime.MinValue: the file is saved with the time of writing.
            path = FileUtils.SaveFile(new byte[] { 3 }, "C_1.DDD", DateTime.MinValue, dir);
            Assert.Equal(new byte[] { 3 }, File.ReadAllBytes(path));
            // The five-minute window only checks that the time is recent, since the exact moment
            // of writing is not known.
            Assert.True(File.GetLastWriteTime(path) > DateTime.Now.AddMinutes(-5));
        }

        [Fact]
        public void FolderTreesAreListedRelativeAndDeletedWithReadOnlyFiles()
        {
            string tree = Path.Combine(_folder, "tree");
            Directory.CreateDirectory(Path.Combine(tree, "DDD"));
            File.WriteAllText(Path.Combine(tree, "a.txt"), "");
            File.WriteAllText(Path.Combine(tree, "DDD", "C_1.DDD"), "");
            // Directory.Delete fails on read-only files on Windows, so this file checks that
            // RecursiveDelete clears that attribute.
            File.SetAttributes(Path.Combine(tree, "DDD", "C_1.DDD"), FileAttributes.ReadOnly);

            // The count of two shows that the listing descends into the DDD subfolder.
            Assert.Equal(2, DirectoryUtils.GetAllFiles(tree, "*.*").Count());
            string ddd = DirectoryUtils.GetAllFiles(tree, "*.*", info => info.Extension == ".DDD").Single();
            Assert.Equal("DDD", DirectoryUtils.MakeRelativePath(tree, Path.GetDirectoryName(ddd)));
            // The same folder on both sides gives an empty string, not a dot.
            Assert.Equal("", DirectoryUtils.MakeRelativePath(tree, tree));
            Assert.Equal(Path.Combine("..", "x"), DirectoryUtils.MakeRelativePath(Path.Combine(tree, "DDD"), Path.Combine(tree, "x")));

            DirectoryUtils.RecursiveDelete(tree);
            Assert.False(Directory.Exists(tree));
        }

        [Fact]
        public void ReflectionHelpersReachBaseMembersAndListProperties()
        {
            Assert.Contains(ReflectionUtils.GetAllMethods(typeof(Derived), BindingFlags.Instance | BindingFlags.NonPublic), m => m.Name == "DBUpdate_1_2_3");
            // An open generic definition counts as a match for a closed type built from it.
            Assert.True(ReflectionUtils.IsSubclassOfRawGeneric(typeof(List<>), typeof(List<int>)));
            Assert.False(ReflectionUtils.IsSubclassOfRawGeneric(typeof(Dictionary<,>), typeof(Derived)));
            // Builds a delegate over the static Length method below, so its int result comes back
            // boxed as an object.
            Func<string, object> length = ReflectionUtils.BuildFuncAccessorStatic<string, object>(typeof(UtilsTests).GetMethod(nameof(Length)));
            Assert.Equal(3, length("abc"));

            // With the last argument true, null properties are left out, so Empty does not appear.
            // Bytes are printed as dashed hex pairs, and list items go on indented lines with
            // their index.
            Assert.Equal("Text: x\nBytes: 0A-FF\nItems:\n  [0] 7\n  [1] 8", ReflectionUtils.ShowPublicProperty(new Derived(), "", null, null, true));
            // The fourth argument names the properties to skip, which leaves only Empty, printed
            // as null after the prefix.
            Assert.Equal("> Empty: null", ReflectionUtils.ShowPublicProperty(new Derived(), "> ", null, new[] { "Text", "Bytes", "Items" }));
        }

        [Fact]
        public void CompressingOverALargerFileLeavesOnlyTheNewArchive()
        {
            var entries = new[] { new ZipEntryData("DDD/C_1.DDD", new byte[] { 1, 2, 3 }, new DateTime(2024, 3, 2)) };
            var fresh = new FileInfo(Path.Combine(_folder, "fresh.zip"));
            var reused = new FileInfo(Path.Combine(_folder, "reused.zip"));
            // A 100000-byte file of zeros already occupies the target. Equal lengths afterwards
            // show that the new archive replaces it entirely rather than overwriting its start and
            // keeping the old tail.
            File.WriteAllBytes(reused.FullName, new byte[100000]);

            new FileCompressor(FileCompressor.CompressionFormat.Zip).Compress(fresh, entries, false);
            new FileCompressor(FileCompressor.CompressionFormat.Zip).Compress(reused, entries, false);

            Assert.Equal(new FileInfo(fresh.FullName).Length, new FileInfo(reused.FullName).Length);
        }

        /// <summary>
        /// Public and static, so GetMethod by name finds it with the default binding flags.
        /// </summary>
        public static int Length(string text) => text.Length;
    }
}
