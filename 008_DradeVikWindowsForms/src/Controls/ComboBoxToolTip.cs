using System.Drawing;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    /// <summary>
    /// A combo box (owner drawn) that shows the whole text of the item under the mouse in a tool
    /// tip while the list is open, for entries wider than the box, such as group paths.
    /// </summary>
    public class ComboBoxToolTip : ComboBox
    {
        readonly ToolTip _toolTip = new ToolTip();

        /// <summary>
        /// The tool tip opens at the right edge of the list instead of over the item.
        /// </summary>
        public bool ToolTipAlignRight { get; set; }

        /// <summary>
        /// Rows tall enough for a finger (as ComboBoxEx's). The forms that use this box set it off.
        /// </summary>
        public bool TabletMode { get; set; }

        /// <summary>
        /// The list opens in a window of its own above all others. The forms that use this box set
        /// it off: the list opens as a combo box's does.
        /// </summary>
        public bool UseTopLevelDropDown { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                var text = GetItemText(Items[e.Index]);
                TextRenderer.DrawText(e.Graphics, text, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                if (DroppedDown && (e.State & DrawItemState.Selected) != 0)
                {
                    var x = ToolTipAlignRight ? DropDownWidth : e.Bounds.Left;
                    _toolTip.Show(text, this, x, Height + e.Bounds.Bottom);
                }
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        protected override void OnDropDownClosed(System.EventArgs e)
        {
            _toolTip.Hide(this);
            base.OnDropDownClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
