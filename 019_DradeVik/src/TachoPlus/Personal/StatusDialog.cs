/*
 * A small modeless window that shows the progress of a longer exchange (the licence
 * registration): a status line, a spinning wheel while work goes on, a list of the results so far
 * and a button that closes the window. The caller drives it through its public controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Windows.Forms.Controls;

namespace TachoPlus.Personal
{
    public class StatusDialog : Form
    {
        public Label label_status;
        public SpinningProgress spinningProgress;
        public Button button;
        private ListView listView_items;

        public StatusDialog(string title, string label, string buttonText)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 260);

            spinningProgress = new SpinningProgress { Bounds = new Rectangle(12, 10, 28, 28) };
            label_status = new Label { AutoSize = false, Text = label, Bounds = new Rectangle(48, 10, 360, 28), TextAlign = ContentAlignment.MiddleLeft };
            listView_items = new ListView
            {
                View = View.List,
                Bounds = new Rectangle(12, 46, 396, 170),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            button = new Button
            {
                Text = buttonText,
                Bounds = new Rectangle(328, 224, 80, 25),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };
            button.Click += (sender, e) => Hide();
            Controls.AddRange(new Control[] { spinningProgress, label_status, listView_items, button });
            AcceptButton = button;
        }

        /// <summary>
        /// Adds a line to the result list and scrolls to it; isError shows it in red.
        /// </summary>
        public void AddItemToList(string text, bool isError)
        {
            ListViewItem item = listView_items.Items.Add(text);
            if (isError)
                item.ForeColor = Color.Red;
            item.EnsureVisible();
        }
    }
}
