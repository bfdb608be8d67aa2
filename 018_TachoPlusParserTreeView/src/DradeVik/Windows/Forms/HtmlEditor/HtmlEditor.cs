/*
 * Written for the tree viewer (018), which names this control but whose source is not in the repository.
 * The original edits HTML in an MSHTML browser, which does not run under Mono; this one shows the HTML it
 * is given as text in a read-only box: <br> and block ends as line breaks, other tags left out, entities
 * decoded, lines wrapped as a browser wraps them (Mono's text box lays out a line of thousands of characters
 * very slowly unwrapped, and a node's text carries the file's buffer on one line). Only the members the
 * viewer uses: Html, ReadOnly, ShowToolbar, SetFontFamily, SetFontSize and the toolbar that
 * PredefinedButtonSets fills.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.HtmlEditor
{
    public class HtmlEditor : UserControl
    {
        private readonly RichTextBox textBox;
        private string html = "";

        public HtmlEditor()
        {
            Toolbar = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            textBox = new RichTextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None };
            Controls.Add(textBox);
            Controls.Add(Toolbar);
        }

        /// <summary>The toolbar above the text; PredefinedButtonSets puts its buttons here.</summary>
        public ToolStrip Toolbar { get; }

        public bool ShowToolbar
        {
            get { return Toolbar.Visible; }
            set { Toolbar.Visible = value; }
        }

        public bool ReadOnly
        {
            get { return textBox.ReadOnly; }
            set { textBox.ReadOnly = value; }
        }

        public string Html
        {
            get { return html; }
            set
            {
                html = value ?? "";
                textBox.Text = HtmlToText(html);
            }
        }

        public void SetFontFamily(string fontFamily)
        {
            textBox.Font = new Font(fontFamily, textBox.Font.Size);
        }

        public void SetFontSize(float size)
        {
            textBox.Font = new Font(textBox.Font.FontFamily, size);
        }

        public string FontFamilyName => textBox.Font.FontFamily.Name;

        public float FontSize => textBox.Font.Size;

        /// <summary>
        /// "a &amp;nbsp;b<br>\r\nc" gives "a  b" and "c" on two lines.
        /// </summary>
        public static string HtmlToText(string html)
        {
            string text = Regex.Replace(html, @"\r?\n", "");
            text = Regex.Replace(text, @"<\s*(br|/p|/div|/tr|/h[1-6])\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            return System.Web.HttpUtility.HtmlDecode(text).Replace('\u00A0', ' ').Replace("\n", Environment.NewLine);
        }
    }
}
