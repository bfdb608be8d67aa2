using System;
using System.IO;
using System.Linq;
using DradeVik.Resources;
using TachoPlus.Properties;
using Xunit;

namespace TachoPlus.Tests
{
    // The program's start (019): MainApp.InitMain as Main runs it, up to the main form.
    [Collection("WinForms")]
    public class StartTests
    {
        [Fact]
        public void InitMainLoadsTheSettingsStartsTheLogAndTakesTheSavedLanguage()
        {
            // Under Mono the application data folder follows XDG_CONFIG_HOME: keep the test's files in a folder of its own.
            string appData = Path.Combine(Path.GetTempPath(), "tp-start-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);

            Assert.True(MainApp.InitMain(new[] { "-silent" }));

            Assert.Equal(0, Environment.ExitCode);
            Assert.True(FleetProperties.SilentMode);
            Assert.Equal(FleetProperties.Product.ApplicationName, MainProperties.ApplicationName);
            // The log folder under the application data folder, with the started log in it.
            string logDir = Path.Combine(FleetProperties.AppDataDir.FullName, "log");
            Assert.NotEmpty(Directory.GetFiles(logDir, "*.log"));
            // The language saved in the view settings replaces the system's.
            Assert.Equal(MainProperties.GSetting.PaneView.UserLang, TextResources.CurrentLangCode);
            Assert.NotEmpty(TextResources.LANGS);
            // The law and report values InitMain forces on every start.
            Assert.Equal(2, MainProperties.GSetting.PaneInfringements.CurrentLawV2_idx);
            Assert.True(MainProperties.GSetting.PaneOptionsReportLaw.AddCheckManualEntry);
            Assert.False(MainProperties.GSetting.PaneOptionsReportLaw.AddCheckDeparture);
            Assert.True(MainProperties.GSetting.PaneView.SchemaRGBB);
        }
    }
}
