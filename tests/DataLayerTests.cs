/*
 * Tests the data layer's static helpers and row wrappers without a live database. They cover the
 * document compress and encrypt round trip, SQL text and parameter builders, CLR-to-DbType
 * mapping, date clamping, and EntityRow's formatting and accumulating helpers. Row classes are
 * built over in-memory DataTables that hold just one column each, the one the tested property
 * reads. One test instead gives DriverSupplementTyps a connection string it cannot use, to check
 * that the read failure surfaces as an exception.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using DradeVik.Data;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Dss;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Queries;
using Xunit;

namespace TachoPlus.Tests
{
    public class DataLayerTests
    {
        [Fact]
        public void DocumentContent_CompressesAndEncrypts_AndComesBackTheSame()
        {
            // The text is 200 copies of a 21-character ASCII phrase, 4200 bytes in all. The
            // repetition lets compression bring it under a tenth of that, 420 bytes.
            byte[] content = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("Fahrerkarte DE 1234; ", 200)));

            byte[] compressed = DocumentLoader.Compress(content);
            // Storing means compressing then encrypting, so reading back must decrypt first and
            // decompress second.
            byte[] stored = DocumentLoader.EncryptFile(compressed, "secret");

            Assert.True(compressed.Length < content.Length / 10);
            Assert.NotEqual(compressed, stored);
            Assert.Equal(content, DocumentLoader.Decompress(DocumentLoader.DecryptFile(stored, "secret")));
        }

        [Fact]
        public void DriverItemSet_NamesADriverAsTheDriverListsDo()
        {
            var driver = new DradeVik.Tplus.Entities.Org.Driver(17) { SurName = "Muster", FirstName = "Hans", PersonalID = "P-4" };

            // The filter's key is the driver id, and its text is "SurName FirstName [PersonalID]".
            var filter = DriverItemSet.GetDriverEntityFilterNoGroupInfo(driver);

            Assert.Equal(17, filter.Key);
            Assert.Equal("Muster Hans [P-4]", filter.Value);
            Assert.Equal(GaltaFen.DataContract.EntityType.Driver, filter.Type);
        }

        [Fact]
        public void DriverItemSet_FilterWithoutVehicles_AddsNoDriverCondition()
        {
            // An empty condition with null vehicles yields an empty string, not a clause around
            // the prefix.
            Assert.Equal("", DriverItemSet.GetVehicleFilterCondition(new DradeVik.Tplus.Entities.FilterCondition(), null, "b."));
        }

        [Fact]
        public void Decompress_RejectsDataThatIsNotRawDeflate()
        {
            // ThrowsAny accepts any exception type, so the test does not pin down which one
            // Decompress throws.
            Assert.ThrowsAny<Exception>(() => DocumentLoader.Decompress(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }));
        }

        [Fact]
        public void InCondition_NamesOneBigintParameterPerId()
        {
            // Names are the prefix plus a zero-based index, and values are kept as long.
            var parameters = Util.GetInConditionParameters(new long[] { 17, 42 }, "ixDriver");

            Assert.Equal("@ixDriver0,@ixDriver1", Util.InConditionValueNames(parameters));
            Assert.All(parameters, p => Assert.Equal(SqlDbType.BigInt, p.SqlDbType));
            Assert.Equal(new object[] { 17L, 42L }, parameters.Select(p => p.Value).ToArray());
        }

        /// <summary>
        /// The short-based enum checks that a nullable enum maps through its underlying type, to
        /// Int16.
        /// </summary>
        private enum Flag : short { A = 1 }

        [Fact]
        public void TypeConvertor_MapsNullablesAndEnumsToTheirUnderlyingType()
        {
            Assert.Equal(DbType.DateTime, TypeConvertor.ToDbType(typeof(DateTime?)));
            Assert.Equal(DbType.Int16, TypeConvertor.ToDbType(typeof(Flag?)));
            // A type with no mapping gives null rather than throwing.
            Assert.Null(TypeConvertor.ToDbType(typeof(Version)));
        }

        [Fact]
        public void DefaultLicenceCategories_AreSystemEntries_WithPngIconsFromTheResources()
        {
            var categories = LicencecardDriverCategoryLoader.GetDefaultCategoriesList();

            Assert.Equal(categories.Count, categories.Select(c => c.Name).Distinct().Count());
            Assert.All(categories, c => Assert.True(c.IsSystem));
            var icons = categories.Where(c => c.Icon != null).Select(c => c.Icon).ToList();
            Assert.Equal(17, icons.Count); // code "12" has no icon
            // The first four bytes are checked against the PNG file signature.
            Assert.All(icons, icon => Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, icon.Take(4).ToArray()));
        }

        [Fact]
        public void CutToExpectedDate_ClampsToTheExpectedRange()
        {
            // Dates are clamped below at 1 January 1900 and above at MaxDataExpected; a leap day
            // inside that range passes through unchanged.
            Assert.Equal(new DateTime(1900, 1, 1), DssBase.CutToExpectedDate(new DateTime(1800, 5, 5)));
            Assert.Equal(DssBase.MaxDataExpected, DssBase.CutToExpectedDate(DateTime.MaxValue));
            Assert.Equal(new DateTime(2020, 2, 29), DssBase.CutToExpectedDate(new DateTime(2020, 2, 29)));
        }

        [Fact]
        public void CompanyCardSelect_JoinsOnlyTheNonEmptyConditions()
        {
            // The empty string and the null condition are skipped, and the rest are joined with
            // AND in the order given.
            string sql = new CompanyCardLoader().GetSql("is_activ = 1", "", null, "groupid = @groupid");

            Assert.Contains("WHERE is_activ = 1 AND groupid = @groupid", sql);
            Assert.DoesNotContain("WHERE", new CompanyCardLoader().GetSql());
        }

        [Theory]
        [InlineData(5, true, false), InlineData(21, true, false), InlineData(22, true, false)]
        [InlineData(6, false, true), InlineData(31, false, true), InlineData(32, false, true)]
        [InlineData(12, false, false)]
        public void VehicleDayChange_GapAndLockChangeRowsOpenOrCloseAPeriod(int flagGap, bool isStart, bool isEnd)
        {
            var table = new DataTable();
            table.Columns.Add("flag_gap", typeof(int));
            // Only flag_gap is needed, so the other constructor arguments are null.
            var row = new VehicleDayActivityChangeRow(null, null, table.Rows.Add(flagGap));

            Assert.Equal(isStart, row.IsStart);
            Assert.Equal(isEnd, row.IsEnd);
            // Only the value 12 is single; it opens and closes nothing.
            Assert.Equal(flagGap == 12, row.IsSingle);
        }

        [Fact]
        public void VehicleDay_IsCompanyLockedOnlyInLockMode()
        {
            var table = new DataTable();
            table.Columns.Add("enum_lock", typeof(byte));

            // The lock value 81 counts as company-locked and 41 does not.
            Assert.True(new VehicleDaySummaryRow(null, table.Rows.Add((byte)81)).IsCompanyLocked);
            Assert.False(new VehicleDaySummaryRow(null, table.Rows.Add((byte)41)).IsCompanyLocked);
        }

        [Fact]
        public async System.Threading.Tasks.Task EventSourceByKey_WithoutRow_GivesTheSentinel()
        {
            // A key of -1 with null arguments returns a sentinel object instead of null, which
            // IsNotNull marks as empty.
            var source = await EventSourceLoader.RetrieveEventSourceByPK(-1, null, null);

            Assert.Equal(-1, source.IxEventSource);
            Assert.False(source.IsNotNull);
        }

        [Fact]
        public void DistanceToBorder_NeedsSqlServer2012()
        {
            // A major version of 10 is refused and 11 is accepted.
            Assert.False(DradeVik.Tplus.Utils.StringUtils.HasSqlServerSupportForCalculationToBorder("10.50.1600"));
            Assert.True(DradeVik.Tplus.Utils.StringUtils.HasSqlServerSupportForCalculationToBorder("11.00.2100"));
        }

        [Fact]
        public void DriverSupplementTyps_ThatCannotBeRead_ThrowInsteadOfLookingEmpty()
        {
            var settings = new DradeVik.Tplus.CommonProperties.ConnectionAndLang { ConnectionString = "Data Source=127.0.0.1,1;Unknown Key=1", CurrentLangCode = "deu" };

            // A load failure throws DataException instead of returning an empty type list.
            Assert.Throws<DataException>(() => new DriverSupplementTyps(settings));
        }

        [Fact]
        public void ToByDayHHMM_AWholeDay_IsMidnightOfTheNextDay()
        {
            // One ">" is added per whole day: 1440 minutes is one day, giving ">00:00", and 2880
            // minutes gives ">>00:00".
            Assert.Equal(">00:00", EntityRow.ToByDayHHMM(1440, false, true));
            Assert.Equal(">>00:00", EntityRow.ToByDayHHMM(2880, false, true));
        }

        [Fact]
        public void HtoMIncrAddsTheHoursToTheCallersMinutes()
        {
            object minutes = 30;

            // Since the argument is a ref object, the caller's value is replaced: 1.5 hours is 90
            // minutes, and 30 + 90 = 120.
            EntityRow.HtoMIncr(ref minutes, 1.5);

            Assert.Equal(120, minutes);
        }

        [Fact]
        public void IntIncrAddsToTheCallersValue()
        {
            object count = 2;

            // The boxed 2 is replaced by 2 + 3 = 5.
            EntityRow.IntIncr(ref count, 3);

            Assert.Equal(5, count);
        }

        [Fact]
        public void CutLabel_LongLabel_KeepsItsStartAndItsEnd()
        {
            // The 40-character label is cut to 30 characters: its first 13, then "..", then its
            // last 15.
            Assert.Equal("Kopie von Nac..che A Sommer 24", EntityRow.CutLabel("Kopie von Nachtschicht Woche A Sommer 24"));
        }

        [Fact]
        public void ATableBuiltFromADataTableGivesItsRows()
        {
            var table = new DriverWeekAverageLawTbl();
            // Columns and rows added straight to the wrapped DataTable become items when the
            // wrapper is enumerated.
            table.Table.Columns.Add("driverid", typeof(long));
            table.Table.Rows.Add(17L);

            Assert.Equal(17L, table.Single().Driverid);
        }

        [Fact]
        public void ADriveDetailIsGroupedAsDrivingAndAWorkDetailAsFullWork()
        {
            var table = new DataTable();
            table.Columns.Add("d_flag_activity", typeof(int));

            // A d_flag_activity of 1 maps to group 2, and 2 maps to group 4.
            Assert.Equal(2, new DriverDayActivityExtendedViewRow(null, null, table.Rows.Add(1)).ActivityGroup);
            Assert.Equal(4, new DriverDayActivityExtendedViewRow(null, null, table.Rows.Add(2)).ActivityGroup);
        }

        [Fact]
        public void ATableContainsAnItemOfItsOwnRows()
        {
            var table = new DriverWeekAverageLawTbl();
            table.Table.Columns.Add("driverid", typeof(long));
            table.Table.Rows.Add(17L);

            // Contains recognises an item that the table itself produced.
            Assert.True(table.Contains(table.Single()));
        }

        [Fact]
        public void AKeyMissingFromTheSortedViewFindsNoItem()
        {
            var table = new DriverWeekAverageLawTbl { UseDefaultView = true };
            table.Table.Columns.Add("driverid", typeof(long));
            table.Table.Rows.Add(17L);
            // FindItem searches the sorted default view by its sort key, so the Sort must be set
            // first. A key that is missing gives null rather than an exception.
            table.Table.DefaultView.Sort = "driverid";

            Assert.Equal(17L, table.FindItem(17L).Driverid);
            Assert.Null(table.FindItem(18L));
        }
    }
}
