using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    /// <summary>
    /// A combo box that draws its own entries (with DrawMode OwnerDrawFixed): the item's display
    /// text, and in tablet mode with rows tall enough to be hit with a finger.
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        private const int TabletItemHeight = 32;
        private bool _tabletMode;
        private int _normalItemHeight = -1;

        [DefaultValue(false)]
        public bool TabletMode
        {
            get => _tabletMode;
            set
            {
                if (_tabletMode == value)
                    return;
                _tabletMode = value;
                if (value)
                {
                    _normalItemHeight = ItemHeight;
                    ItemHeight = TabletItemHeight;
                }
                else if (_normalItemHeight > 0)
                {
                    ItemHeight = _normalItemHeight;
                }
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                var flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
                var colour = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor;
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, colour, flags);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
