using System;
using DradeVik.Tplus.Utils;
using TachoPlus.Licensing;
using Xunit;

namespace TachoPlus.Tests
{
    // Members the program (019) needs from other parts.
    public class ProgramPartsTests
    {
        [Fact]
        public void MenuLabelsWrapOnlyAtSpaces()
        {
            Assert.Equal("Compact flash\neinlesen", "Compact flash einlesen".DivideText(15, StringUtils.DivideTextMode.SpaceCharSeparation));
            // A label within the width stays on one line; a hyphen is no break point here.
            Assert.Equal("Tacho-Datei einlesen", "Tacho-Datei einlesen".DivideText(22, StringUtils.DivideTextMode.SpaceCharSeparation));
            // A word longer than the width keeps a line of its own and is not cut.
            Assert.Equal("Manipulationsprüfung\nkurz", "Manipulationsprüfung kurz".DivideText(10, StringUtils.DivideTextMode.SpaceCharSeparation));
        }

        [Fact]
        public void WrappedTextKeepsItsCommas()
        {
            Assert.Equal(new[] { "Pause 00:45, Lenkzeit", "04:30, Ende" }, StringUtils.WordWrap("Pause 00:45, Lenkzeit 04:30, Ende", 22));
        }

        [Fact]
        public void AnOverlongFirstWordIsWrappedWithoutAnEmptyLineBeforeIt()
        {
            Assert.Equal(new[] { "Lenkzeitunterbrechung", "fehlt" }, StringUtils.WordWrap("Lenkzeitunterbrechung fehlt", 10));
        }

        [Fact]
        public void PlaceholdersAreFilledFromTheKeywordsByNameIgnoringCase()
        {
            var keywords = new DradeVik.Tplus.Entities.PrinterKeywords { Title = "Wochenliste", Name = "Muster" };
            Assert.Equal("Wochenliste Muster  [unknown]", "[title] [Name] [firstname] [unknown]".FormatWith(keywords));
            // With a regex of its own, another placeholder form; what the first source lacks a second one fills.
            var braces = new System.Text.RegularExpressions.Regex(@"(?<start>\{)(?<property>.*?)(?<end>\})");
            Assert.Equal("Muster 2", "{name} {port}".FormatWith(keywords, braces).FormatWith(new { Port = 2 }, braces));
        }

        [Fact]
        public void PoliceOptionZeroIsTheSimplifiedFineCalculationAndUnknownTypesStayUnlicensed()
        {
            var saved = LicenceCollection.AllLicences;
            try
            {
                LicenceCollection.AllLicences = new LicenceCollection();
                LicenceCollection.AllLicences.Insert(new Licence { LicenceType = 99, LicenceNumber = 4711, LicenceOptions = 0,
                    LastAccess = DateTime.UtcNow.AddDays(-1), ValidUntil = DateTime.UtcNow.AddDays(100) });
                Assert.True(LicenceFlags.IsPoliceControlIxvoVia);
                Assert.Equal((int)LicenceOptionCodes.PoliceFineCalcSimplified, LicenceUtils.GetOption(99));
                Assert.NotEqual((int)DashboardOptionsLicence.VIEW, LicenceUtils.GetOption(LicenceFeatures.DashboardOptions));
                Assert.Equal(0, LicenceUtils.GetOption(LicenseTerminals.FISSmartCard));
                Assert.False(LicenceFlags.IsServerFlex);
            }
            finally
            {
                LicenceCollection.AllLicences = saved;
            }
        }
    }
}
