/*
 * Tests helpers for the registry, string encryption, licence flags and the interface language.
 * Registry values are written under HKEY_CURRENT_USER, encrypted strings are round-tripped with a
 * passphrase and with a generated key pair, and police licence levels are derived from a licence
 * in the shared collection. Tests that change process-wide state (the licence collection, the
 * language code, the thread cultures) save it first and restore it in finally, so later tests see
 * the original.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Threading;
using DradeVik;
using DradeVik.Resources;
using DradeVik.TPlus.Common.Language;
using DradeVik.Tplus.Utils;
using Microsoft.Win32;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using Xunit;

namespace TachoPlus.Tests
{
    public class LicensingAndContextTests
    {
        [Fact]
        public void RegistryValueWrittenIsReadBackAndDeleted()
        {
            // Each run gets its own subkey. DeleteSubKeyTree with false does not throw when the
            // key was never created.
            string subKey = @"Software\DradeVik\TachoPlus.Tests\" + Guid.NewGuid().ToString("N");
            try
            {
                RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, subKey, "fIndex", 3, false);
                // With the last argument true, the number 12345 reads back as the string "12345".
                // With false, 3 stays an int.
                RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, subKey, "lCardID", 12345, true);
                Assert.Equal(3, (int)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, subKey, "fIndex", 0));
                Assert.Equal("12345", RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, subKey, "lCardID", ""));

                RegistryUtils.DeleteValue(RegistryRootKeys.HKEY_CURRENT_USER, subKey, "lCardID");
                // A deleted value and a missing subkey both give back the supplied default instead
                // of throwing.
                Assert.Equal("-", RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, subKey, "lCardID", "-"));
                Assert.Equal("-", RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, subKey + @"\none", "x", "-"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(subKey, false);
            }
        }

        [Fact]
        public void CryptIODecryptsWhatItEncryptedOnlyWithTheSameKey()
        {
            string encrypted = new CryptIO("TachoScan+").encryptString("geheim 123 äöü");
            Assert.NotEqual("geheim 123 äöü", encrypted);
            Assert.Equal("geheim 123 äöü", new CryptIO("TachoScan+").decryptString(encrypted));
            // ThrowsAny also accepts exceptions derived from CryptographicException for a wrong
            // passphrase.
            Assert.ThrowsAny<CryptographicException>(() => new CryptIO("other key").decryptString(encrypted));
        }

        [Fact]
        public void EncryptionUtilsRoundTripWithAGeneratedKeyPair()
        {
            EncryptionUtils.GenerateNewKeys(out string privateKey, out string publicKey);
            // The public key must not carry the <D> element, which holds the private part of an
            // XML key.
            Assert.DoesNotContain("<D>", publicKey);
            string encrypted = EncryptionUtils.EncryptString(publicKey, "Lizenz 16.0012345");
            Assert.Equal("Lizenz 16.0012345", EncryptionUtils.DecryptString(privateKey, encrypted));
        }

        [Fact]
        public void PoliceLevelsFollowTheOptionOfAValidLicence()
        {
            // AllLicences is static and shared, so the test swaps in an empty collection and puts
            // the old one back afterwards.
            var saved = LicenceCollection.AllLicences;
            try
            {
                LicenceCollection.AllLicences = new LicenceCollection();
                var police = new Licence { LicenceType = 16, LicenceNumber = 4711, LicenceOptions = 10,
                                           LastAccess = DateTime.UtcNow.AddDays(-1), ValidUntil = DateTime.UtcNow.AddDays(100) };
                LicenceCollection.AllLicences.Insert(police);
                Assert.True(LicenceFlags.IsPoliceControlFULL);
                Assert.True(LicenceFlags.IsPoliceControlEnterPrise);
                Assert.False(LicenceFlags.IsPoliceControlASSISTENT);
                Assert.False(LicenceFlags.IsEnterprise);

                // Expired beyond the 28 days of grace: no feature is left.
                police.ValidUntil = DateTime.UtcNow.AddDays(-30);
                Assert.False(police.IsValid());
                // The flags read the licence already in the collection, so changing its end date
                // after Insert changes them too.
                Assert.False(LicenceFlags.IsPoliceControl);
            }
            finally
            {
                LicenceCollection.AllLicences = saved;
            }
        }

        [Fact]
        public void TheUserInterfaceLanguageSetsTheCultureAndTheFallbacks()
        {
            string savedLang = TextResources.CurrentLangCode;
            // Both thread cultures are saved because SetCultureInfo sets both.
            CultureInfo savedCulture = Thread.CurrentThread.CurrentCulture, savedUi = Thread.CurrentThread.CurrentUICulture;
            try
            {
                TextResources.CurrentLangCode = "FRA";
                FleetProperties.SetCultureInfo();
                Assert.Equal("fr-FR", Thread.CurrentThread.CurrentCulture.Name);
                Assert.Equal("fr-FR", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.False(FleetProperties.IsCurrentCultureInfoCyrillic());

                // A stored language id of 0 (none set) means the interface language.
                Assert.Equal("FRA", LangSelection.GetLangCode(0));
                // The lookup ignores case: "deu" finds the id that maps back to "DEU".
                Assert.Equal("DEU", LangSelection.GetLangCode(LangSelection.GetLangIdByCode("deu")));
                // An unknown code gives id 0, which GetLangCode treats as the interface language.
                Assert.Equal(0, LangSelection.GetLangIdByCode("XYZ"));

                TextResources.CurrentLangCode = "RUS";
                // The Cyrillic check follows CurrentLangCode alone. SetCultureInfo is not called
                // again, and the thread culture is still fr-FR.
                Assert.True(FleetProperties.IsCurrentCultureInfoCyrillic());
            }
            finally
            {
                TextResources.CurrentLangCode = savedLang;
                Thread.CurrentThread.CurrentCulture = savedCulture;
                Thread.CurrentThread.CurrentUICulture = savedUi;
            }
        }
    }
}
