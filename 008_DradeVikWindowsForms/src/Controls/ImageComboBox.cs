using System.Drawing;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    /// <summary> An entry of an ImageComboBox: an image before its text, and the object it stands for.</summary>
    public class ImageComboBoxItem
    {
        public Image Image { get; set; }

        public string Text { get; set; }

        public object Item { get; set; }

        public override string ToString()
        {
            return Text ?? "";
        }
    }

    /// <summary> A combo box drawing each ImageComboBoxItem as its image (Indent pixels in) and its text.</summary>
    public class ImageComboBox : ComboBox
    {
        public ImageComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            Items = new ImageComboBoxItemCollection(base.Items);
        }

        public ImageList ImageList { get; set; }

        public int Indent { get; set; }

        public new ImageComboBoxItemCollection Items { get; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < base.Items.Count)
            {
                var item = base.Items[e.Index] as ImageComboBoxItem;
                int left = e.Bounds.Left + Indent;
                if (item?.Image != null)
                {
                    e.Graphics.DrawImage(item.Image, left, e.Bounds.Top + (e.Bounds.Height - item.Image.Height) / 2);
                    left += item.Image.Width + 3;
                }
                TextRenderer.DrawText(e.Graphics, base.Items[e.Index].ToString(), e.Font, new Rectangle(left, e.Bounds.Top, e.Bounds.Right - left, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            e.DrawFocusRectangle();
        }
    }

    /// <summary> The entries of an ImageComboBox.</summary>
    public class ImageComboBoxItemCollection
    {
        private readonly ComboBox.ObjectCollection _items;

        public ImageComboBoxItemCollection(ComboBox.ObjectCollection items)
        {
            _items = items;
        }

        public ImageComboBoxItem this[int index] => (ImageComboBoxItem)_items[index];

        public int Count => _items.Count;

        public void Clear()
        {
            _items.Clear();
        }

        public void AddRange(ImageComboBoxItem[] items)
        {
            _items.AddRange(items);
        }
    }
}
