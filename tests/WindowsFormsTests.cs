/*
 * Exercises the window library's custom controls the way designer code or a user would: a property
 * tree that turns panes into tree view nodes, a collapsible drop-down panel, a calendar with day
 * buttons, and a message box with a check box. Each test changes a control's state through its
 * public members or buttons, then checks the events raised and the state that results. Every class
 * is in the "WinForms" collection, so xUnit runs them one after another. The tree, calendar and
 * message box run inside a live message loop: shown forms or a modal box.
 */
using System;
using System.Windows.Forms;
using DradeVik.Windows.Forms;
using DradeVik.Windows.Forms.Controls;
using Xunit;

namespace TachoPlus.Tests
{
    // Mono's WinForms does not take windows made on several threads at once: these run one after another.
    [Collection("WinForms")]
    public class PropertyTreeTests
    {
        [Fact]
        public void SelectingATreeItemShowsThatNodesPaneAndRaisesPaneActivated()
        {
            using (var form = new Form())
            {
                var tree = new PropertyTree();
                var user = new PropertyPane { Name = "pane_user", Text = "Benutzer" };
                var smtp = new PropertyPane { Name = "pane_smtp", Text = "SMTP" };
                var printer = new PropertyPane { Name = "pane_printer", Text = "Drucker" };

                // As the settings form's designer code does it: top level, then below a pane.
                tree.BeginInit();
                tree.PaneNodes.Add(printer, 1, -1, -1);
                tree.PaneNodes.Add(user, 0, -1, -1);
                user.PaneNodes.Add(smtp, 0, 2, 2);
                tree.EndInit();
                form.Controls.Add(tree);
                form.Show();

                PaneSelectionEventArgs activated = null;
                tree.PaneActivated += (sender, psea) => activated = psea;

                Assert.Equal(new[] { "Benutzer", "Drucker" }, new[] { tree.TreeView.Nodes[0].Text, tree.TreeView.Nodes[1].Text });
                TreeNode smtpItem = tree.TreeView.Nodes[0].Nodes[0];
                Assert.Equal("SMTP", smtpItem.Text);

                // Selecting in code, without a click, is enough: the assertions that follow expect
                // PaneActivated to have fired before this line returns.
                tree.TreeView.SelectedNode = smtpItem;

                Assert.Same(smtp.PaneNode, activated.NewPaneNode);
                Assert.Same(smtp.PaneNode, tree.SelectedPaneNode);
                // Only the selected pane is shown; its parent pane in the tree is hidden even
                // though the selected pane is below it.
                Assert.True(smtp.Visible);
                Assert.False(user.Visible);

                // A removed selected pane leaves the tree; the pane shown is the tree view's new selection.
                user.PaneNodes.Remove(smtp.PaneNode);
                // Removing the pane node from its parent's PaneNodes removes the tree view node
                // too and takes the pane control out of its parent.
                Assert.Empty(tree.TreeView.Nodes[0].Nodes);
                Assert.Null(smtp.Parent);
                // The tree view may select another node or none after the removal. Either way the
                // selected pane node is expected to be that tree node's Tag.
                Assert.Same(tree.TreeView.SelectedNode == null ? null : tree.TreeView.SelectedNode.Tag, tree.SelectedPaneNode);
            }
        }
    }

    [Collection("WinForms")]
    public class DropDownPanelTests
    {
        [Fact]
        public void CollapsedPanelKeepsOnlyItsHeaderAndExpandsToItsHeightAgain()
        {
            var panel = new DropDownPanel { HeaderHeight = 20 };
            panel.Size = new System.Drawing.Size(200, 120);
            // Collapsing and expanding each raise StatusChanged once, so the count ends at 2.
            int changes = 0;
            panel.StatusChanged += (sender, e) => changes++;

            panel.Expanded = false;
            // Collapsed height is the header plus one pixel: 20 + 1 = 21.
            Assert.Equal(21, panel.Height);

            panel.Expanded = true;
            // Expanding restores the height the panel had before it collapsed, 120, not a computed
            // one.
            Assert.Equal(120, panel.Height);
            Assert.Equal(2, changes);
        }

        [Fact]
        public void SettingAnAutoCollapseDelayWithTheMouseElsewhereClosesThePanel()
        {
            // FormLicence and the printer pane set 1, then -1, to close the panel at once.
            var panel = new DropDownPanel { HeaderHeight = 24, Expanded = true };
            panel.Size = new System.Drawing.Size(200, 120);

            // The panel is never shown, so no mouse is over it. The -1 after 1 collapses it at
            // once: 120 becomes 24 + 1 = 25.
            panel.AutoCollapseDelay = 1;
            panel.AutoCollapseDelay = -1;

            Assert.False(panel.Expanded);
            Assert.Equal(25, panel.Height);
        }
    }

    [Collection("WinForms")]
    public class CalendarTests
    {
        [Fact]
        public void DayButtonsMoveTheDateAndReportPreviousAndNew()
        {
            using (var form = new Form())
            {
                var calendar = new Calendar();
                form.Controls.Add(calendar);
                form.Show();
                // 2024 is a leap year, so the next day is 29 February, not 1 March, and the time
                // of day, 10:00, is kept.
                calendar.DateTime = new DateTime(2024, 2, 28, 10, 0, 0);

                DateTime previous = DateTime.MinValue, current = DateTime.MinValue;
                calendar.DateChanged += (sender, p, d) => { previous = p; current = d; };

                ((Button)calendar.Controls.Find("_bt_dayNext", true)[0]).PerformClick();
                Assert.Equal(new DateTime(2024, 2, 29, 10, 0, 0), calendar.DateTime);
                Assert.Equal(new DateTime(2024, 2, 28, 10, 0, 0), previous);

                ((Button)calendar.Controls.Find("_bt_dayPrev", true)[0]).PerformClick();
                ((Button)calendar.Controls.Find("_bt_dayPrev", true)[0]).PerformClick();
                // Two presses of the previous-day button from the 29th give the 27th. current
                // holds the new date of the last DateChanged.
                Assert.Equal(new DateTime(2024, 2, 27, 10, 0, 0), current);
            }
        }
    }

    [Collection("WinForms")]
    public class MessageBoxExTests
    {
        [Fact]
        public void TheTickedCheckBoxOfTheVersionNoticeIsReportedAfterItCloses()
        {
            // Plays the user: ticks "don't show again" and presses OK once the box is open.
            var timer = new Timer { Interval = 50 };
            // The timer ticks on the UI thread while the modal box pumps messages. It stops before
            // clicking so that it cannot act on a second form.
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    CheckBox box = FindCheckBox(open);
                    if (box == null) continue;
                    timer.Stop();
                    box.Checked = true;
                    open.AcceptButton.PerformClick();
                    return;
                }
            };
            timer.Start();

            DialogResult result = MessageBoxEx.Show(null, "Neue Version", "Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                MessageBoxDefaultButton.Button1, 0, "Bis zur nächster Version nicht mehr anzeigen", new Uri("http://localhost/setup.exe"));
            timer.Dispose();

            Assert.Equal(DialogResult.OK, result);
            // Checked is read from the class after the box has closed, so it outlives the form.
            Assert.True(MessageBoxEx.Checked);
        }

        private static CheckBox FindCheckBox(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                CheckBox found = c as CheckBox ?? FindCheckBox(c);
                if (found != null) return found;
            }
            return null;
        }
    }
}
