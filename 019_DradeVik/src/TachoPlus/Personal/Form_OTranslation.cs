/*
 * The translators' window (Ctrl+Shift+T on the main form): lists the texts of every open window
 * of the program, control by control, with the language in use, so a translator sees which text
 * stands where. "Aktualisieren" reads the windows again; "Kopieren" puts the list on the clipboard
 * as tab-separated lines (window, control, text).
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DradeVik.Resources;

namespace TachoPlus.Personal
{
    /// <summary>
    /// Rebuilds its list from the other open windows on Load and on each refresh, and the copy
    /// button reads only what the list currently holds.
    /// </summary>
    public class Form_OTranslation : Form
    {
        private readonly ListView _listView;

        public Form_OTranslation()
        {
            Text = TextResources.GetText("Form_OTranslation.Title", "Übersetzung") + " (" + TextResources.CurrentLangCode + ")";
            Size = new Size(700, 500);
            StartPosition = FormStartPosition.CenterScreen;

            _listView = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
            _listView.Columns.Add(TextResources.GetText("Form_OTranslation.Window", "Fenster"), 160);
            _listView.Columns.Add(TextResources.GetText("Form_OTranslation.Control", "Element"), 180);
            _listView.Columns.Add(TextResources.GetText("Form_OTranslation.Text", "Text"), 320);

            Button refresh = new Button { Text = TextResources.GetText("Form_OTranslation.Refresh", "Aktualisieren"), AutoSize = true };
            Button copy = new Button { Text = TextResources.GetText("Form_OTranslation.Copy", "Kopieren"), AutoSize = true };
            refresh.Click += (sender, e) => FillList();
            copy.Click += (sender, e) => CopyList();
            // With right-to-left flow, the first added button (copy) sits at the right edge and
            // refresh to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(copy);
            buttons.Controls.Add(refresh);

            // The fill-docked list is added before the bottom-docked panel, so the panel claims
            // its strip first and the list fills the rest.
            Controls.Add(_listView);
            Controls.Add(buttons);
            Load += (sender, e) => FillList();
        }

        private void FillList()
        {
            // Updates are suspended while the list is cleared and refilled, so a refresh replaces
            // the rows instead of appending to them.
            _listView.BeginUpdate();
            _listView.Items.Clear();
            foreach (Form form in Application.OpenForms)
            {
                if (form == this)
                    continue;
                // The window column shows the form's Name, not its caption.
                AddControl(form.Name, form);
            }
            _listView.EndUpdate();
        }

        private void AddControl(string window, Control control)
        {
            // Controls with empty text and text boxes add no row, but the walk still descends into
            // their children.
            if (!string.IsNullOrEmpty(control.Text) && !(control is TextBoxBase))
                _listView.Items.Add(new ListViewItem(new[] { window, control.Name, control.Text }));
            foreach (Control child in control.Controls)
                AddControl(window, child);
        }

        private void CopyList()
        {
            StringBuilder sb = new StringBuilder();
            foreach (ListViewItem item in _listView.Items)
                sb.AppendLine(item.SubItems[0].Text + "\t" + item.SubItems[1].Text + "\t" + item.SubItems[2].Text);
            // An empty list leaves the clipboard untouched, since SetText rejects an empty string.
            if (sb.Length > 0)
                Clipboard.SetText(sb.ToString());
        }
    }
}
