using System;
using System.Linq;
using DradeVik.TPlus.Wrapper.Dss;
using GaltaFen.DataContract;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// 044's DbWrapper (the web layer's master data). No SQL Server is here: its one job that needs none is the
    /// list of countries of establishment; of the others, the checks made before the database is opened (a check
    /// that let a call through would meet port 1 on this machine, which refuses, after the store's 60 second timeout).
    /// </summary>
    [Collection("WinForms")]
    public class DbWrapperTests
    {
        private const string NoServer = "Data Source=127.0.0.1,1;Initial Catalog=db_tplus_base;User ID=tplus;Password=x;Connect Timeout=3";

        [Fact]
        public void TheCountriesOfEstablishmentCarryEachItsOwnTachographNationCodeSortedByName()
        {
            var nations = new DbWrapper(NoServer).GetCountryOfEstablishment();

            // The blank first choice of the desktop lists is not among them.
            Assert.DoesNotContain(nations, n => n.AlphaCode == string.Empty);
            // Id is the value stored as a driver's, vehicle's or group's country of establishment.
            Assert.Equal(0x0D, nations.Single(n => n.AlphaCode == "DE").Id);
            Assert.Equal(0x01, nations.Single(n => n.AlphaCode == "AT").Id);
            Assert.Equal(nations.Count, nations.Select(n => n.Id).Distinct().Count());
            for (int i = 1; i < nations.Count; i++)
                Assert.True(string.Compare(nations[i - 1].Name, nations[i].Name, true) <= 0, nations[i - 1].Name + " / " + nations[i].Name);
        }

        [Fact]
        public void SavingAGroupAsItsOwnParentOrWithoutNameIsRefusedBeforeTheDatabase()
        {
            var wrapper = new DbWrapper(NoServer);
            Assert.Throws<ArgumentException>(() => wrapper.GroupSave(new TachoGroup { GroupId = 5, ParentId = 5, Name = "Nord" }, 2));
            Assert.Throws<ArgumentException>(() => wrapper.GroupSave(new TachoGroup { GroupId = 5, ParentId = 1, Name = " " }, 2));
        }

        [Fact]
        public void SavingADriverWithoutSurnameIsRefusedBeforeTheDatabase()
        {
            var wrapper = new DbWrapper(NoServer);
            Assert.Throws<ArgumentException>(() => wrapper.DriverSave(new Driver { DriverId = -1, GroupId = 1, LastName = "  " }, 2));
        }
    }
}
