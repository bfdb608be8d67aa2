/*
 * The personal details of the person a case is about, entered by hand and kept with the case:
 * CaseTool writes them into the case file (savePersValues) between its "PersID:" and "PersEND:"
 * lines and reads them back from there (getPersValues). Each value is one line behind a label
 * padded to nine characters, in the order of Fields. OK keeps the entries, Cancel brings back
 * the values the dialog opened with.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DradeVik.Resources;

namespace TachoPlus.Personal
{
    public class Personalien : Form
    {
        /// <summary>File label (nine characters) and caption of each value, in file order.</summary>
        private static readonly string[][] Fields =
        {
            new[] { "PName:   ", "Personalien.Name", "Name" },
            new[] { "PFirst:  ", "Personalien.FirstName", "Vorname" },
            new[] { "PBirth:  ", "Personalien.Birthday", "Geburtsdatum" },
            new[] { "PPlace:  ", "Personalien.Birthplace", "Geburtsort" },
            new[] { "PStreet: ", "Personalien.Street", "Straße" },
            new[] { "PCity:   ", "Personalien.City", "PLZ / Ort" },
            new[] { "PCountr: ", "Personalien.Country", "Land" },
            new[] { "PLicNo:  ", "Personalien.LicenceNumber", "Führerschein-Nr." },
            new[] { "PIdNo:   ", "Personalien.IdNumber", "Ausweis-Nr." },
        };

        private readonly TextBox[] _textBoxes = new TextBox[Fields.Length];
        private string[] _valuesOnOpen;

        public Personalien()
        {
            Text = TextResources.GetText("Personalien.Title", "Personalien");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, RowCount = Fields.Length, Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 260));
            for (int i = 0; i < Fields.Length; i++)
            {
                table.Controls.Add(new Label { Text = TextResources.GetText(Fields[i][1], Fields[i][2]), AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                _textBoxes[i] = new TextBox { Width = 250 };
                table.Controls.Add(_textBoxes[i], 1, i);
            }

            Button ok = new Button { Text = TextResources.GetText("Personalien.OK", "OK"), DialogResult = DialogResult.OK, Size = new Size(80, 25) };
            Button cancel = new Button { Text = TextResources.GetText("Personalien.Cancel", "Abbrechen"), DialogResult = DialogResult.Cancel, Size = new Size(80, 25) };
            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 36, Padding = new Padding(8, 4, 8, 4) };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new Size(420, 30 * Fields.Length + 60);
        }

        protected override void OnShown(EventArgs e)
        {
            _valuesOnOpen = Array.ConvertAll(_textBoxes, t => t.Text);
            base.OnShown(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult != DialogResult.OK && _valuesOnOpen != null)
            {
                for (int i = 0; i < _textBoxes.Length; i++)
                    _textBoxes[i].Text = _valuesOnOpen[i];
            }
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Reads the values CaseTool's file holds after its "PersID:" line, one line each; returns
        /// lineCount advanced by the lines read. A missing line leaves its value empty.
        /// </summary>
        public int getPersValues(StreamReader sr, int lineCount)
        {
            for (int i = 0; i < Fields.Length; i++)
            {
                string line = sr.ReadLine();
                if (line == null)
                {
                    _textBoxes[i].Text = string.Empty;
                    continue;
                }
                lineCount++;
                _textBoxes[i].Text = line.Length > 9 ? line.Substring(9) : string.Empty;
            }
            return lineCount;
        }

        /// <summary>Writes the values, one line each behind their labels.</summary>
        public void savePersValues(StreamWriter sw)
        {
            for (int i = 0; i < Fields.Length; i++)
                sw.WriteLine(Fields[i][0] + _textBoxes[i].Text);
        }
    }
}
