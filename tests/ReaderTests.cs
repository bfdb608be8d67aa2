using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Parser;
using Tplus.Reader;
using Tplus.VUSerial;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The readers of 038 on downloads written by TachoFileWriter, and the VU download of 043 on a port
    /// that cannot be opened.
    /// </summary>
    public class ReaderTests
    {
        private static readonly DateTime Day = new DateTime(2023, 3, 14, 0, 0, 0, DateTimeKind.Utc);
        private static readonly DateTime Drive = Day.AddMinutes(7 * 60 + 30);

        [Fact]
        public void CardStreamScansIntoTheHolderTheVehicleAndTheDriveAtItsMinute()
        {
            ScanData scan = new StreamScanner().ParseStream(new MemoryStream(ParserTests.Card(false)));

            Assert.Equal("Mustermann, Erika (DF00000123456001)", scan.BufferName);
            Assert.Contains("M-AB 123", scan.Vehicles.Single().Labelling);
            Assert.Contains(scan.Events, e => e.EventSubType == EventSubtypes.DriverDrive && e.DateTime == Drive);
            Assert.Contains(scan.Events, e => e.EventSubType == EventSubtypes.DRIVEREND && e.DateTime == Day.AddHours(16) && e.Value == "100120");
        }

        [Fact]
        public void CardWithActivitiesButNoVehiclesUsedFileStillScans()
        {
            // The card of the first test less its EF 0505 (Vehicles_Used) and that file's signature.
            var card = new MemoryStream();
            byte[] all = ParserTests.Card(false);
            for (int pos = 0; pos < all.Length; pos += 5 + (all[pos + 3] << 8 | all[pos + 4]))
                if ((all[pos] << 8 | all[pos + 1]) != 0x0505)
                    card.Write(all, pos, 5 + (all[pos + 3] << 8 | all[pos + 4]));

            // As the second pass of opening a file does it (019): a missing required file no longer throws.
            var settings = new GaltaFen.DataContract.Settings.ParserSettings { ThrowExceptionIfRequiredNodesAreMissing = false };
            ScanData scan = new StreamScanner().ParseStream(new MemoryStream(card.ToArray()), settings);

            Assert.Equal("Mustermann, Erika (DF00000123456001)", scan.BufferName);
        }

        [Fact]
        public void CardWhoseVehiclesBeginBeforeItsActivitiesKeepsTheVehicleAtTheCut()
        {
            // The card of the first test, its Vehicles_Used file holding a vehicle of the day before (before the
            // first activity day, so the list is cut) and then the card's vehicle, first used at 06:00 of the day.
            byte[] card = ParserTests.Card(false);
            byte[] vehicles = new TachoFileWriter().U16(1)
                .U24(99000).U24(99100).Time(Day.AddHours(-18)).Time(Day.AddHours(-8)).Registration(TachoFileWriter.Germany, "M-XY 1").U16(1)
                .U24(100000).U24(100120).Time(Day.AddHours(6)).Time(Day.AddHours(16)).Registration(TachoFileWriter.Germany, "M-AB 123").U16(2).ToArray();
            int pos = 0;
            while ((card[pos] << 8 | card[pos + 1]) != 0x0505)
                pos += 5 + (card[pos + 3] << 8 | card[pos + 4]);
            vehicles.CopyTo(card, pos + 5);

            ScanData scan = new StreamScanner().ParseStream(new MemoryStream(card));

            Assert.Contains("M-AB 123", scan.Vehicles.Single().Labelling);
        }

        [Fact]
        public void VuFileReadByPathIsReportedWithItsVehicleAndOdometer()
        {
            string path = Path.Combine(Path.GetTempPath(), "M_20230315_0800_ReaderTests.DDD");
            File.WriteAllBytes(path, ParserTests.Vu());
            var scanner = new DTCOScanner();
            ScanData reported = null;
            scanner.OnDataScanned += s => reported = s;
            try
            {
                ScanData scan = scanner.ReadFile(new DataParser(), path);

                Assert.Same(scan, reported);
                Assert.Equal("D M-AB 123", scan.Vehicles.Single().Labelling);
                Assert.Contains(scan.Events, e => e.EventSubType == EventSubtypes.DriverDrive && e.DateTime == Drive);
                Assert.Contains(scan.Events, e => e.EventSubType == EventSubtypes.ODOMETER && e.Value == "100000");
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData("C_20230415_1230_Erika_Mustermann.DDD")]
        [InlineData("M_230415_1230_WDB9066331S123456.DDD")]
        [InlineData("C_DF00000123456001_20230415_1230.TGD")]
        public void CollectionDateComesFromTheFileName(string name)
        {
            Assert.Equal(new DateTime(2023, 4, 15, 12, 30, 0), DTCOScanner.ParseFileCollectionDate(name, new DateTime(2020, 1, 1)));
        }

        [Fact]
        public void CollectionDateInTheFutureOrMissingFallsBackToTheWriteTime()
        {
            var written = new DateTime(2020, 1, 1);

            Assert.Equal(written, DTCOScanner.ParseFileCollectionDate("C_20990101_0000_x.DDD", written));
            Assert.Equal(written, DTCOScanner.ParseFileCollectionDate("download.ddd", written));
        }

        [Fact]
        public void DownloadFromAPortThatCannotOpenEndsPartialWithThePortErrorReported()
        {
            var adapter = new SerialAdapter("/dev/ttyReaderTestsNone");
            var progress = new List<SerialAdapter.ProgressEventArgs>();
            SerialAdapter.CompletedEventArgs completed = null;
            var done = new ManualResetEventSlim();
            adapter.OnProgress += (s, e) => progress.Add(e);
            adapter.OnCompleted += (s, e) => { completed = e; done.Set(); };

            adapter.BeginDownload(new List<Trtp> { Trtp.Overview, Trtp.Activities }, false);

            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            // No exception and no overview: the rule of the adapter makes this Partial, not Failed.
            Assert.Equal(SerialAdapter.CompletedResult.Partial, completed.Result);
            Assert.Equal(0, completed.MainBuffer.Length);
            Assert.Null(adapter.OverviewData);
            // The interface version is tried first (Gen2v2), then the Gen2 overview; no Gen1 retry on a port error.
            Assert.Equal(new[] { Trtp.DownloadInterfaceVersion, Trtp.OverviewGen2 },
                progress.Where(p => p.type == SerialAdapter.ProgressEventType.Error).Select(p => p.trtp).ToArray());
            Assert.All(progress.Where(p => p.type == SerialAdapter.ProgressEventType.Error), p => Assert.Equal(LinkError.SerialPortError, p.LastError));
        }
    }
}
