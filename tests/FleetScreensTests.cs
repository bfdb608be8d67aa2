using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DradeVik.Tplus;
using TachoPlus.Fleet;
using TachoPlus.Properties;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The screens of the older Fleet edition (014): its settings dialog (SettingsForm, one class over 14 files).
    /// </summary>
    [Collection("WinForms")]
    public class FleetScreensTests
    {
        /// <summary>
        /// The dialog shown on an empty configuration, in German (the language list it selects from and saves holds the
        /// current language; other tests leave another one behind).
        /// </summary>
        private static SettingsForm OpenSettings()
        {
            FleetProperties.Product = new DradeVik.Tplus.Apps.Personal();
            DradeVik.Resources.TextResources.CurrentLangCode = "DEU";
            var config = new XmlDocument();
            config.LoadXml("<?xml version='1.0'?><config></config>");
            Settings.SetXmlSource(config);
            var form = new SettingsForm();
            form.LoadConfig(config);
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void SettingsSaveOnceTakesTheEnteredUserIntoTheRunningSettings()
        {
            using (var form = OpenSettings())
            {
                MainWindow.Get<TextBox>(form, "textBox_fname").Text = "Erika";
                MainWindow.Get<TextBox>(form, "textBox_name").Text = "Mustermann";
                MainWindow.Get<TextBox>(form, "textBox_company").Text = "Spedition Beispiel";

                MainWindow.Call(form, "button_save_once_Click", form, System.EventArgs.Empty);

                Assert.False(form.Visible);
                Assert.Equal("Mustermann", Settings.GetParam("name", ""));
                Assert.Equal("Erika", Settings.GetParam("fname", ""));
                Assert.Equal("Spedition Beispiel", Settings.GetParam("company", ""));
            }
        }

        [Fact]
        public void SettingsStoreTheSmtpPasswordSoTheMailSenderCanDecryptIt()
        {
            using (var form = OpenSettings())
            {
                MainWindow.Get<TextBox>(form, "textBox_fname").Text = "Erika";
                MainWindow.Get<TextBox>(form, "textBox_name").Text = "Mustermann";
                var mail = MainWindow.Get<MailSettings>(form, "_mailSettingsCtrl");
                MainWindow.Get<TextBox>(mail, "textBox_password").Text = "geheim 123";

                MainWindow.Call(form, "button_save_once_Click", form, System.EventArgs.Empty);

                string stored = Settings.GetParam("password", "");
                Assert.NotEqual("geheim 123", stored);
                // The key 044's MailWorker decrypts the SMTP password with.
                Assert.Equal("geheim 123", new DradeVik.CryptIO("CRYPT_KEY_PLACEHOLDER").decryptString(stored));
            }
        }

        [Fact]
        public void AttestationEditButtonOpensTheSettingsAgainAfterTheyWereClosed()
        {
            OpenSettings().Dispose();
            // The attestation's constructor reads the driver from the database (none here); its
            // edit buttons use only the settings form field.
            var attestation = (AttestationOfActivities)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(AttestationOfActivities));
            System.GC.SuppressFinalize(attestation);
            MainWindow.Call(attestation, "button_editComp_Click", attestation, System.EventArgs.Empty);
            var closed = MainWindow.Get<SettingsForm>(attestation, "_SETTINGS_FRM");
            // A form shown without ShowDialog is disposed when it is closed.
            closed.Dispose();

            MainWindow.Call(attestation, "button_editSigner_Click", attestation, System.EventArgs.Empty);

            using (var settings = MainWindow.Get<SettingsForm>(attestation, "_SETTINGS_FRM"))
            {
                Assert.NotSame(closed, settings);
                Assert.True(settings.Visible);
            }
        }

        [Fact]
        public void AttestationTextWrappedAtAWordThatAppearsEarlierGoesOnWithThatWord()
        {
            var attestation = (AttestationOfActivities)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(AttestationOfActivities));
            System.GC.SuppressFinalize(attestation);
            using (var font = new Font("Times New Roman", 12))
            {
                // "ich" is the end of the first word too; the filler is made just long enough that the last "ich"
                // goes onto the second line.
                System.Func<string, Point, Bitmap, Point> draw = (text, pos, bmp) =>
                {
                    using (var g = Graphics.FromImage(bmp))
                        return (Point)MainWindow.Call(attestation, "DrawStringLeftAligned", g, text, font, Brushes.Black, pos);
                };
                string line = "WWWWWWWWich x";
                using (var probe = new Bitmap(700, 60))
                    while (draw(line + " ich", new Point(10, 0), probe).Y == 18)
                        line += "x";

                using (var wrapped = new Bitmap(700, 60))
                using (var expected = new Bitmap(700, 60))
                {
                    Assert.Equal(36, draw(line + " ich", new Point(10, 0), wrapped).Y);
                    draw(line, new Point(10, 0), expected);
                    draw("ich", new Point(10, 18), expected);

                    int differing = 0;
                    for (int x = 0; x < 700; x++)
                        for (int y = 0; y < 60; y++)
                            if (wrapped.GetPixel(x, y) != expected.GetPixel(x, y))
                                differing++;
                    Assert.Equal(0, differing);
                }
            }
        }

        [Fact]
        public void UserManagerClickOnARightsColumnsFirstPixelTogglesThatRight()
        {
            using (var form = new DradeVik.Windows.Forms.UserManager())
            {
                form.Show();
                Application.DoEvents();
                var rights = MainWindow.Get<ListView>(form, "lsv_permissions");
                ListViewItem row = rights.SelectedItems[0];
                string[] before = { row.SubItems[1].Text, row.SubItems[2].Text, row.SubItems[3].Text };

                // Columns: group 0..224, then three rights of 65 px each; 290 is the second right's first pixel.
                MainWindow.Call(form, "lsv_permissions_MouseUp", rights, new MouseEventArgs(MouseButtons.Left, 1, 290, 5, 0));
                // Just past the last column: no right.
                MainWindow.Call(form, "lsv_permissions_MouseUp", rights, new MouseEventArgs(MouseButtons.Left, 1, 420, 5, 0));

                Assert.Equal(before[0], row.SubItems[1].Text);
                Assert.NotEqual(before[1], row.SubItems[2].Text);
                Assert.Equal(before[2], row.SubItems[3].Text);
            }
        }
    }
}
