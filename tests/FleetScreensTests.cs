using System.Windows.Forms;
using System.Xml;
using DradeVik.Tplus;
using TachoPlus.Fleet;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The screens of the older Fleet edition (014): its settings dialog (SettingsForm, one class over 14 files).
    /// </summary>
    [Collection("WinForms")]
    public class FleetScreensTests
    {
        [Fact]
        public void SettingsSaveOnceTakesTheEnteredUserIntoTheRunningSettings()
        {
            var config = new XmlDocument();
            config.LoadXml("<?xml version='1.0'?><config></config>");
            Settings.SetXmlSource(config);
            using (var form = new SettingsForm())
            {
                form.LoadConfig(config);
                form.Show();
                Application.DoEvents();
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
    }
}
