/*
 * Tests drive the card terminal registry dialog, CardTerminalConfiguratorForm2, over a
 * CardTerminalRegistry backed by a temporary XML file, then open a fresh registry on the same file
 * to check what was written to disk. Each test registers its starting terminals, shows the form
 * through Open and selects rows by their visible text. Controls and event handlers are reached by
 * their private names through MainWindow.Get and MainWindow.Call. Because xUnit builds a new class
 * instance for each test, every test has its own file, and Dispose removes it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galvira;
using Galvira.SmartCard;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// 001's card terminal registry dialog over 010's registry, saved in a file of each test's own.
    /// </summary>
    [Collection("WinForms")]
    public class CardTerminalConfigTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format gives 32 hex digits without hyphens, so concurrent or leftover
        /// files never share a name.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "ctreg-" + Guid.NewGuid().ToString("N") + ".xml");

        /// <summary>
        /// Runs after each test; File.Delete does not throw when a test never wrote the file.
        /// </summary>
        public void Dispose()
        {
            File.Delete(_file);
        }

        /// <summary>
        /// DoEvents lets queued window messages be handled before a test reads the form's controls.
        /// </summary>
        private static CardTerminalConfiguratorForm2 Open(CardTerminalRegistry registry)
        {
            var form = new CardTerminalConfiguratorForm2(registry);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Every test depends on this private field name; renaming the list view field breaks them
        /// all.
        /// </summary>
        private static ListView List(Form form)
        {
            return MainWindow.Get<ListView>(form, "m_aRegistryListView");
        }

        private static void Select(Form form, string name)
        {
            // Single throws when no row, or more than one row, carries the name, so a duplicate
            // fails the test instead of selecting the wrong row. The DoEvents that follows lets
            // the selection handling update the status label and buttons before they are checked.
            List(form).Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;
            Application.DoEvents();
        }

        [Fact]
        public void ACtApiTerminalAddedInTheDialogIsReadBackFromTheSavedRegistry()
        {
            using (var form = Open(new CardTerminalRegistry(_file)))
            {
                // Plays the user in the CT-API dialog: name, DLL, port, OK.
                using (ScheduleListsTests.OnDialog<CtApiConfiguratorForm2>(dialog =>
                {
                    dialog.Controls["m_aNameTextBox"].Text = "Kartenleser Büro";
                    dialog.Controls["m_aDllTextBox"].Text = "/usr/lib/libctapi-cyberjack.so";
                    ((NumericUpDown)dialog.Controls["m_aPortUpDown"]).Value = 2;
                    ((Button)dialog.Controls["m_aOkButton"]).PerformClick();
                }))
                {
                    // The click must happen inside the using block, while the OnDialog hook is
                    // live, because this click brings up the dialog that the hook fills in.
                    MainWindow.Get<Button>(form, "m_aAddCtApiButton").PerformClick();
                }

                ListViewItem row = List(form).Items.Cast<ListViewItem>().Single();
                // The columns are name, type, an empty column, the DLL's file name without its
                // folder, and the port. For example, "/usr/lib/libctapi-cyberjack.so" is listed as
                // "libctapi-cyberjack.so".
                Assert.Equal(new[] { "Kartenleser Büro", "CT-API", "", "libctapi-cyberjack.so", "2" },
                    row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text));
            }

            // A new registry over the same file shows that the dialog saved to disk, not only in
            // memory.
            CardTerminalConfig saved = new CardTerminalRegistry(_file).GetRegistered("Kartenleser Büro");
            Assert.Equal(CardTerminalType.CtApi, saved.Type);
            Assert.True(saved.Enabled);
            var ctApi = new CardCtApiConfig();
            // The CT-API settings travel in the Config string, and Load parses the DLL path and
            // port back out of it.
            ctApi.Load(saved.Config);
            Assert.Equal("/usr/lib/libctapi-cyberjack.so", ctApi.CtApiDll);
            Assert.Equal(2, ctApi.CtApiPort);
        }

        [Fact]
        public void ASelectedCtApiTerminalShowsThatItsDriverIsNotLoadedAndAWarning()
        {
            var registry = new CardTerminalRegistry(_file);
            // The Config string "1;ctapi.dll" comes back in the status text as port 1 and DLL
            // ctapi.dll.
            var config = new CardTerminalConfig("Kartenleser Büro") { ClassName = CardTerminalConfig.CtApiClassName, Enabled = true, Config = "1;ctapi.dll" };
            registry.Register(config);
            using (var form = Open(registry))
            {
                Select(form, "Kartenleser Büro");

                Assert.Equal("The CT-API driver ctapi.dll (port 1) is not loaded: this library drives PC/SC card terminals only.",
                    MainWindow.Get<Label>(form, "m_aStatusLabel").Text);
                Assert.Equal(0, List(form).SelectedItems[0].StateImageIndex); // the warning
                // Edit stays enabled for a CT-API terminal even though its driver is not loaded,
                // unlike the PC/SC reader below.
                Assert.True(MainWindow.Get<Button>(form, "m_aEditButton").Enabled);
            }
        }

        [Fact]
        public void ARenameToARegisteredNameIsRefusedAndANewNameIsSavedWithTheTerminalsSettings()
        {
            var registry = new CardTerminalRegistry(_file);
            registry.Register(new CardTerminalConfig("Leser A") { ClassName = CardTerminalConfig.CtApiClassName, Enabled = true, Config = "1;a.dll" });
            registry.Register(new CardTerminalConfig("Leser B") { ClassName = CardTerminalConfig.CtApiClassName, Enabled = false, Config = "3;b.dll" });
            using (var form = Open(registry))
            {
                Select(form, "Leser B");
                // The row index is captured here because the label-edit handler identifies the row
                // through LabelEditEventArgs.
                int index = List(form).SelectedItems[0].Index;

                var refused = new LabelEditEventArgs(index, "Leser A");
                // Calling the AfterLabelEdit handler directly stands in for an in-place rename.
                // CancelEdit set to true means the list keeps the old label.
                MainWindow.Call(form, "RegistryListViewAfterLabelEdit", List(form), refused);
                Assert.True(refused.CancelEdit);

                MainWindow.Call(form, "RegistryListViewAfterLabelEdit", List(form), new LabelEditEventArgs(index, "Leser C"));
            }

            var saved = new CardTerminalRegistry(_file);
            // Only A and C remain, so the rename replaced B rather than adding a new entry. B's
            // Enabled false and Config "3;b.dll" carry over to C.
            Assert.Equal(new[] { "Leser A", "Leser C" }, saved.Select(c => c.AssignedName).OrderBy(n => n));
            CardTerminalConfig renamed = saved.GetRegistered("Leser C");
            Assert.False(renamed.Enabled);
            Assert.Equal("3;b.dll", renamed.Config);
            Assert.Equal(CardTerminalType.CtApi, renamed.Type);
        }

        [Fact]
        public void APcScReaderOffersItsPinPadAndIsSavedSwitchedToTheMCardApi()
        {
            var registry = new CardTerminalRegistry(_file);
            // For a PC/SC reader, Config holds the reader name, and the status label begins with
            // that name followed by a newline.
            registry.Register(new CardTerminalConfig("Virtual PCD") { ClassName = typeof(CardPcScTerminal).FullName, Enabled = true, Config = "Virtual PCD 00 00" });
            using (var form = Open(registry))
            {
                Select(form, "Virtual PCD");
                // Created (nothing is asked of the reader): ready, and a class 2 terminal may use its PIN pad.
                Assert.StartsWith("Virtual PCD 00 00\n", MainWindow.Get<Label>(form, "m_aStatusLabel").Text);
                Assert.True(MainWindow.Get<CheckBox>(form, "m_aUseSecurePinCheckBox").Enabled);
                Assert.False(MainWindow.Get<Button>(form, "m_aEditButton").Enabled);

                MainWindow.Get<CheckBox>(form, "m_aUseMCardCheckBox").Checked = true;
                // The box is ticked first because calling the handler directly does not toggle it
                // the way a real click would.
                MainWindow.Call(form, "UseMCardCheckBox_Click", form, EventArgs.Empty);

                // The second column is the type column; the reopened registry then reports
                // CardTerminalType.MCard.
                Assert.Equal("MCARD", List(form).Items[0].SubItems[1].Text);
            }

            CardTerminalConfig saved = new CardTerminalRegistry(_file).GetRegistered("Virtual PCD");
            Assert.Equal(CardTerminalType.MCard, saved.Type);
        }
    }
}
