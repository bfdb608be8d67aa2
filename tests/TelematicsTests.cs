/*
 * Checks three settings paths on the telematics side: a Hiepler settings object passing through
 * the service config control and the string serializer, a settings file holding several provider
 * setting subclasses that is saved and read back from disk, and a web proxy built from a
 * provider's proxy fields. Each test builds its input, runs the code once and asserts on what
 * comes back. The file test deletes its temporary file in a finally block, so a failing assertion
 * does not leave the file behind.
 */
using System;
using System.IO;
using System.Net;
using TachoPlus.SharedControls.HieplerServiceConfig;
using TachoPlus.Telematics;
using TachoPlus.Telematics.Settings;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// Belongs to the WinForms collection, so xUnit runs these tests one after another with the
    /// other classes in that collection rather than in parallel with them.
    /// </summary>
    [Collection("WinForms")]
    public class TelematicsTests
    {
        [Fact]
        public void HieplerPaneStoresTheEditedSettingsAsAStringThatReadsBack()
        {
            // FSKProSettings: the control shows the stored settings, SaveSettings stores
            // SerializeObject(control.Settings), LoadSettings reads it back with DeserializeObject.
            var stored = new SettingHiepler
            {
                Username = "fleet", Password = "secret", IsDddServiceEnabled = true,
                DddFilesServiceAddress = "http://127.0.0.1:8080/DddAaaFiles",
                LastDownloadedDatetimeDddFiles = new DateTime(2026, 3, 4, 5, 6, 7),
            };
            using (var control = new HieplerServiceConfigControl())
            {
                control.Settings = stored;
                string text = SettingHiepler.SerializeObject(control.Settings);

                var read = SettingHiepler.DeserializeObject(text);

                Assert.Equal("fleet", read.Username);
                Assert.Equal("secret", read.Password);
                Assert.True(read.IsDddServiceEnabled);
                // IsEnabled, IntervalMinutes and the licence-category flag were not set above, so
                // these assertions fix the values they carry after the control and the serializer:
                // false, 1200 and true.
                Assert.False(read.IsEnabled);
                Assert.Equal(1200, read.IntervalMinutes);
                Assert.True(read.SyncAlwaysReplaceLicenceCategoriesLocally);
                Assert.Equal("http://127.0.0.1:8080/DddAaaFiles", read.DddFilesServiceAddress);
                // Not shown by the control: passes through unchanged.
                Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), read.LastDownloadedDatetimeDddFiles);
                // Never set above, so it must read back as null; the round trip does not turn an
                // unset nullable date into a default date.
                Assert.Null(read.LastDownloadedDatetimeDriverCardData);
            }
        }

        [Fact]
        public void TelematicSettingsFileKeepsEachProvidersTypeAndValues()
        {
            // The GUID in the name keeps repeated or concurrent runs from sharing one file.
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), "tplus_telematic_" + Guid.NewGuid().ToString("N") + ".xml"));
            try
            {
                var saved = new SettingsTelematic(file);
                saved.SettingTelematics.Add(new SettingUbinam { Name = "u", Username = "ub", LastDownloadedIx = 42 });
                saved.SettingTelematics.Add(new SettingVolvo { Name = "v", FileNameType = "Standard" });
                saved.SettingTelematics.Add(new SettingTachoShare { Name = "t", RefreshToken = "rt" });
                saved.SaveToDisk();

                // A second instance on the same file makes sure the values come from disk and not
                // from the saving object's list.
                var loaded = new SettingsTelematic(file);
                loaded.LoadFromDisk();

                Assert.Equal(3, loaded.SettingTelematics.Count);
                // Both the order and the concrete subclass are checked, so the file must record
                // each entry's type and not only the shared base fields.
                var ubinam = Assert.IsType<SettingUbinam>(loaded.SettingTelematics[0]);
                Assert.Equal(42, ubinam.LastDownloadedIx);
                Assert.Equal("ub", ubinam.Username);
                Assert.Equal("Standard", Assert.IsType<SettingVolvo>(loaded.SettingTelematics[1]).FileNameType);
                Assert.Equal("rt", Assert.IsType<SettingTachoShare>(loaded.SettingTelematics[2]).RefreshToken);
            }
            finally
            {
                file.Delete();
            }
        }

        [Fact]
        public void ProviderProxyFromTheSettingsIsUsedWithItsCredentials()
        {
            var settings = new SettingUbinam { ProxyHost = "proxy.local", ProxyPort = 3128, ProxyUserName = "pu", ProxyPassword = "pp" };

            // proxyUsed reports the host and port joined by a colon, as the first assertion shows.
            var proxy = ProxyUtils.GetWebProxy(settings, "https://tl.ubinam.eu/", out string proxyUsed);

            Assert.Equal("proxy.local:3128", proxyUsed);
            // An http URI comes back for an https target, so the proxy is addressed on its own
            // host and port whatever the target's scheme.
            Assert.Equal(new Uri("http://proxy.local:3128/"), proxy.GetProxy(new Uri("https://tl.ubinam.eu/")));
            Assert.Equal("pu", ((NetworkCredential)proxy.Credentials).UserName);
        }
    }
}
