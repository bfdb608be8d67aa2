using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    public partial class OLVColumn
    {
        /// <summary> The composite format the value is shown with ("{0:dd.MM.yyyy}").</summary>
        public string AspectToStringFormat { get; set; }

        public StringAlignment CellVerticalAlignment { get; set; } = StringAlignment.Center;

        /// <summary> Draws the cell as a title (the value) over a description.</summary>
        public DescribedTaskRenderer Renderer { get; set; }

        /// <summary> The cell shows its bool value as a check box; a click on it toggles it when IsEditable.</summary>
        public bool CheckBoxes { get; set; }

        public bool IsEditable { get; set; } = true;

        public int MinimumWidth { get; set; }

        public HorizontalAlignment HeaderTextAlign { get; set; }

        /// <summary> Space kept free around the cell's content (left, top, right, bottom).</summary>
        public Rectangle? CellPadding { get; set; }

        /// <summary> The type of the column's values (the cell editor of CellEditStarting is chosen by it).</summary>
        public Type DataType { get; set; }

        /// <summary> Writes the value into the row object's property named AspectName.</summary>
        public void PutValue(object rowObject, object value)
        {
            PropertyInfo property = string.IsNullOrEmpty(AspectName) ? null : rowObject?.GetType().GetProperty(AspectName, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || !property.CanWrite)
                return;
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            property.SetValue(rowObject, value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type), null);
        }
    }

    /// <summary> The header's look.</summary>
    public class HeaderFormatStyle
    {
        public Color? BackColor { get; private set; }

        public void SetBackColor(Color color)
        {
            BackColor = color;
        }
    }

    /// <summary>
    /// Draws a cell as its image, its value as a title in TitleFont and below it a description (from
    /// DescriptionAspectGetter, or the row object's property DescriptionAspectName) in DescriptionFont.
    /// </summary>
    public class DescribedTaskRenderer
    {
        public string DescriptionAspectName { get; set; }

        public AspectGetterDelegate DescriptionAspectGetter { get; set; }

        public Font TitleFont { get; set; }

        public Font DescriptionFont { get; set; }

        public int ImageTextSpace { get; set; }

        public int TitleDescriptionSpace { get; set; }

        /// <summary> Text is drawn by TextRenderer (GDI) here in any case.</summary>
        public bool UseGdiTextRendering { get; set; }

        public string GetDescription(object rowObject)
        {
            if (DescriptionAspectGetter != null)
                return Convert.ToString(DescriptionAspectGetter(rowObject));
            return new OLVColumn("", DescriptionAspectName).GetStringValue(rowObject);
        }

        public void Draw(Graphics g, Rectangle bounds, OLVColumn column, object rowObject, Font font, Color fore)
        {
            Image image = column.GetImage(rowObject);
            if (image != null)
            {
                g.DrawImage(image, bounds.Left, bounds.Top, Math.Min(image.Width, bounds.Width), Math.Min(image.Height, bounds.Height));
                bounds = new Rectangle(bounds.Left + image.Width + ImageTextSpace, bounds.Top, Math.Max(0, bounds.Width - image.Width - ImageTextSpace), bounds.Height);
            }
            var flags = TextFormatFlags.Left | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis;
            Font titleFont = TitleFont ?? font;
            string title = column.GetStringValue(rowObject);
            int titleHeight = TextRenderer.MeasureText(g, title, titleFont, new Size(bounds.Width, bounds.Height), flags).Height;
            TextRenderer.DrawText(g, title, titleFont, bounds, fore, flags);
            var description = new Rectangle(bounds.Left, bounds.Top + titleHeight + TitleDescriptionSpace, bounds.Width, Math.Max(0, bounds.Height - titleHeight - TitleDescriptionSpace));
            TextRenderer.DrawText(g, GetDescription(rowObject), DescriptionFont ?? font, description, fore, flags);
        }
    }

    /// <summary> A click on a check box cell: NewValue is the state it gets unless Canceled.</summary>
    public class SubItemCheckingEventArgs : EventArgs
    {
        public SubItemCheckingEventArgs(OLVColumn column, object rowObject, CheckState newValue)
        {
            Column = column;
            RowObject = rowObject;
            NewValue = newValue;
        }

        public OLVColumn Column { get; }

        public object RowObject { get; }

        public CheckState NewValue { get; set; }

        public bool Canceled { get; set; }
    }

    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    /// <summary>
    /// A cell being edited: at CellEditStarting the handler may set Control (the editor put over CellBounds) or
    /// Cancel; at CellEditFinished NewValue is what the editor holds (written to the column's AspectName unless Cancel).
    /// </summary>
    public class CellEditEventArgs : EventArgs
    {
        public OLVColumn Column { get; set; }

        public object RowObject { get; set; }

        public object Value { get; set; }

        public object NewValue { get; set; }

        public Rectangle CellBounds { get; set; }

        public Control Control { get; set; }

        public bool Cancel { get; set; }
    }

    /// <summary> Shows the rows whose cell text holds the text (any case).</summary>
    public class TextMatchFilter : IModelFilter
    {
        private readonly ObjectListView _list;
        private readonly string _text;

        public TextMatchFilter(ObjectListView list, string text)
        {
            _list = list;
            _text = text;
        }

        public bool Filter(object modelObject)
        {
            return _list.Columns.OfType<OLVColumn>().Any(c => c.GetStringValue(modelObject).IndexOf(_text, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }

    /// <summary> Shows the rows every filter shows.</summary>
    public class CompositeAllFilter : IModelFilter
    {
        private readonly List<IModelFilter> _filters;

        public CompositeAllFilter(List<IModelFilter> filters)
        {
            _filters = filters;
        }

        public bool Filter(object modelObject)
        {
            return _filters.All(f => f.Filter(modelObject));
        }
    }

    public static class ObjectListViewUtils
    {
        /// <summary> The shown columns of fixed width fit their content; the others share the rest.</summary>
        public static void ResizeColumns(ObjectListView list)
        {
            foreach (var column in list.Columns.OfType<OLVColumn>().Where(c => c.IsVisible && !c.FillsFreeSpace))
                column.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            list.ResizeFreeSpaceColumns();
        }
    }

    public partial class ObjectListView
    {
        private OLVColumn _sortColumn;
        private SortOrder _sortOrder;
        private IModelFilter _additionalFilter;
        private CellEditEventArgs _cellEdit;

        public enum CellEditActivateMode
        {
            None,
            SingleClick,
            DoubleClick,
            F2Only
        }

        /// <summary> Raised by a click on an editable check box cell.</summary>
        public event EventHandler<SubItemCheckingEventArgs> SubItemChecking;

        public event CellEditEventHandler CellEditStarting;

        public event CellEditEventHandler CellEditFinished;

        /// <summary> SingleClick: a click on an editable cell opens its editor.</summary>
        public CellEditActivateMode CellEditActivation { get; set; }

        public HeaderFormatStyle HeaderFormatStyle { get; set; }

        public bool HeaderWordWrap { get; set; }

        public bool OpenFilterOnFilterImageClick { get; set; }

        /// <summary> A filter applied (with UseFiltering) besides ModelFilter.</summary>
        public IModelFilter AdditionalFilter
        {
            get => _additionalFilter;
            set
            {
                _additionalFilter = value;
                BuildList();
            }
        }

        public IList SelectedObjects => SelectedItems.Cast<OLVListItem>().Select(i => i.RowObject).ToList();

        public object SelectedObject => SelectedItems.Count == 1 ? ((OLVListItem)SelectedItems[0]).RowObject : null;

        /// <summary> Rebuilds the rows; shouldPreserveState keeps the selected objects selected.</summary>
        public void BuildList(bool shouldPreserveState)
        {
            var selected = SelectedObjects;
            BuildList();
            if (shouldPreserveState)
            {
                foreach (var model in selected)
                    SelectObject(model);
            }
        }

        public void EnsureModelVisible(object model)
        {
            ModelToItem(model)?.EnsureVisible();
        }

        /// <summary> The rows are shown ordered by the column's values.</summary>
        public void Sort(OLVColumn column, SortOrder order)
        {
            _sortColumn = column;
            _sortOrder = order;
            BuildList();
        }

        private IEnumerable<object> Sorted(IEnumerable objects)
        {
            var list = objects.Cast<object>();
            if (_sortColumn == null || _sortOrder == SortOrder.None)
                return list;
            var comparer = Comparer<object>.Create((a, b) => Comparer.Default.Compare(a, b));
            return _sortOrder == SortOrder.Ascending ? list.OrderBy(_sortColumn.GetValue, comparer) : list.OrderByDescending(_sortColumn.GetValue, comparer);
        }

        /// <summary> Draws a check box or a described cell; false for a plain one.</summary>
        private bool DrawCell(DrawListViewSubItemEventArgs e, OLVColumn column, object rowObject, Color fore)
        {
            var padding = column.CellPadding ?? Rectangle.Empty;
            var bounds = new Rectangle(e.Bounds.Left + padding.Left, e.Bounds.Top + padding.Top,
                Math.Max(0, e.Bounds.Width - padding.Left - padding.Width), Math.Max(0, e.Bounds.Height - padding.Top - padding.Height));
            if (column.CheckBoxes)
            {
                int y = column.CellVerticalAlignment == StringAlignment.Near ? bounds.Top : bounds.Top + (bounds.Height - 13) / 2;
                ControlPaint.DrawCheckBox(e.Graphics, bounds.Left, y, 13, 13, column.GetValue(rowObject) is bool b && b ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
                return true;
            }
            if (column.Renderer == null)
                return false;
            column.Renderer.Draw(e.Graphics, bounds, column, rowObject, Font, fore);
            return true;
        }

        /// <summary> A click on a cell toggles its check box or (CellEditActivation SingleClick) opens its editor.</summary>
        private void ClickCell(MouseEventArgs e)
        {
            var hit = HitTest(e.Location);
            var item = hit.Item as OLVListItem;
            if (item == null || e.Button != MouseButtons.Left)
                return;
            int index = hit.SubItem == null ? 0 : item.SubItems.IndexOf(hit.SubItem);
            var column = index >= 0 && index < Columns.Count ? Columns[index] as OLVColumn : null;
            if (column == null || !column.IsEditable)
                return;
            if (column.CheckBoxes)
            {
                var args = new SubItemCheckingEventArgs(column, item.RowObject, column.GetValue(item.RowObject) is bool b && b ? CheckState.Unchecked : CheckState.Checked);
                SubItemChecking?.Invoke(this, args);
                if (!args.Canceled)
                {
                    column.PutValue(item.RowObject, args.NewValue == CheckState.Checked);
                    RefreshObject(item.RowObject);
                }
            }
            else if (CellEditActivation == CellEditActivateMode.SingleClick)
            {
                StartCellEdit(item, index);
            }
        }

        /// <summary> Puts the editor CellEditStarting gives (a text box unless it sets another) over the cell.</summary>
        private void StartCellEdit(OLVListItem item, int columnIndex)
        {
            PossibleFinishCellEditing();
            var column = (OLVColumn)Columns[columnIndex];
            int left = item.Bounds.Left + Columns.Cast<ColumnHeader>().Take(columnIndex).Sum(c => c.Width);
            var args = new CellEditEventArgs
            {
                Column = column,
                RowObject = item.RowObject,
                Value = column.GetValue(item.RowObject),
                CellBounds = new Rectangle(left, item.Bounds.Top, column.Width, item.Bounds.Height),
                Control = new TextBox { Text = column.GetStringValue(item.RowObject) }
            };
            args.Control.Bounds = args.CellBounds;
            CellEditStarting?.Invoke(this, args);
            if (args.Cancel)
                return;
            _cellEdit = args;
            Controls.Add(args.Control);
            args.Control.Focus();
            args.Control.Leave += (sender, e) => PossibleFinishCellEditing();
            args.Control.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                    FinishCellEdit(e.KeyCode == Keys.Escape);
            };
        }

        /// <summary> Ends an open cell edit, taking the editor's value.</summary>
        public void PossibleFinishCellEditing()
        {
            FinishCellEdit(false);
        }

        private void FinishCellEdit(bool cancel)
        {
            var args = _cellEdit;
            if (args == null)
                return;
            _cellEdit = null;
            Control editor = args.Control;
            args.NewValue = editor is DateTimePicker picker ? picker.Value
                : editor is ComboBox combo ? combo.SelectedValue ?? combo.SelectedItem
                : editor is NumericUpDown number ? number.Value : editor.Text;
            args.Cancel = cancel;
            if (!cancel)
                args.Column.PutValue(args.RowObject, args.NewValue);
            Controls.Remove(editor);
            CellEditFinished?.Invoke(this, args);
            RefreshObject(args.RowObject);
        }
    }
}
