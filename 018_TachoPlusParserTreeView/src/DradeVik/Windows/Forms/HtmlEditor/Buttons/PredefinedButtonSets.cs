/*
 * Written for the tree viewer (018) with the HtmlEditor stand-in next to it: the toolbar button sets of the
 * editor. Only the set the viewer asks for: a font family and a font size selector.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.HtmlEditor.Buttons
{
    public static class PredefinedButtonSets
    {
        private static readonly float[] FontSizes = { 8, 9, 10, 11, 12, 14, 16, 18, 20 };

        public static void SetupOnlyFontSelectorButtons(HtmlEditor editor)
        {
            editor.Toolbar.Items.Clear();

            var family = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
            family.Items.AddRange(FontFamily.Families.Select(f => (object)f.Name).ToArray());
            family.SelectedIndexChanged += (s, e) => editor.SetFontFamily((string)family.SelectedItem);

            var size = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 50 };
            size.Items.AddRange(FontSizes.Select(f => (object)f).ToArray());
            size.SelectedIndexChanged += (s, e) => editor.SetFontSize((float)size.SelectedItem);

            editor.Toolbar.Items.Add(family);
            editor.Toolbar.Items.Add(size);
        }
    }
}
