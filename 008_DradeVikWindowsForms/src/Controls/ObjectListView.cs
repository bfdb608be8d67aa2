using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    /// <summary> Gives the value a column shows for a row object.</summary>
    public delegate object AspectGetterDelegate(object rowObject);

    /// <summary> Gives the image a column shows for a row object (an Image, or null for none).</summary>
    public delegate object ImageGetterDelegate(object rowObject);

    /// <summary> Decides which row objects a list shows while filtering is on.</summary>
    public interface IModelFilter
    {
        bool Filter(object modelObject);
    }

    /// <summary> A model filter given by a predicate.</summary>
    public class ModelFilter : IModelFilter
    {
        private readonly Predicate<object> _predicate;

        public ModelFilter(Predicate<object> predicate)
        {
            _predicate = predicate;
        }

        public bool Filter(object modelObject)
        {
            return _predicate == null || _predicate(modelObject);
        }
    }

    /// <summary>
    /// A column of an ObjectListView: its value comes from AspectGetter, or else from the row
    /// object's property named AspectName; ImageGetter gives an image drawn in the cell.
    /// </summary>
    public partial class OLVColumn : ColumnHeader
    {
        public OLVColumn()
        {
        }

        public OLVColumn(string title, string aspectName)
        {
            Text = title;
            AspectName = aspectName;
        }

        public string AspectName { get; set; }

        public AspectGetterDelegate AspectGetter { get; set; }

        public ImageGetterDelegate ImageGetter { get; set; }

        /// <summary>
        /// When above 0, the column takes this share (relative to the other such columns) of the
        /// width the fixed columns leave free.
        /// </summary>
        public int FreeSpaceProportion { get; set; }

        /// <summary> Whether the column offers its values for filtering (no filter menu is built here).</summary>
        public bool UseFiltering { get; set; } = true;

        /// <summary> Whether long cell text wraps over the row's lines.</summary>
        public bool WordWrap { get; set; }

        /// <summary> The column takes the width the other columns leave free (a FreeSpaceProportion of 1).</summary>
        public bool FillsFreeSpace
        {
            get => FreeSpaceProportion > 0;
            set => FreeSpaceProportion = value ? 1 : 0;
        }

        /// <summary> Whether RebuildColumns shows the column (of the list's AllColumns).</summary>
        public bool IsVisible { get; set; } = true;

        public object GetValue(object rowObject)
        {
            if (rowObject == null)
                return null;
            if (AspectGetter != null)
                return AspectGetter(rowObject);
            if (string.IsNullOrEmpty(AspectName))
                return null;
            PropertyInfo property = rowObject.GetType().GetProperty(AspectName, BindingFlags.Public | BindingFlags.Instance);
            return property?.GetValue(rowObject, null);
        }

        public string GetStringValue(object rowObject)
        {
            object value = GetValue(rowObject);
            if (CheckBoxes)
                return "";
            if (AspectToStringFormat != null && value != null)
                return string.Format(AspectToStringFormat, value);
            return Convert.ToString(value) ?? "";
        }

        public Image GetImage(object rowObject)
        {
            return ImageGetter?.Invoke(rowObject) as Image;
        }
    }

    /// <summary> A row of an ObjectListView, holding the object it shows.</summary>
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; }
    }

    public class CellClickEventArgs : EventArgs
    {
        public CellClickEventArgs(OLVListItem item, int columnIndex, int clickCount)
        {
            Item = item;
            ColumnIndex = columnIndex;
            ClickCount = clickCount;
        }

        public OLVListItem Item { get; }

        public int ColumnIndex { get; }

        public int ClickCount { get; }

        public object Model => Item?.RowObject;
    }

    /// <summary> A cell of an ObjectListView and the object of its row.</summary>
    public class CellEventArgs : EventArgs
    {
        public object Model { get; set; }

        public OLVColumn Column { get; set; }
    }

    /// <summary> Asks for the tool tip of a cell: Text (null for none).</summary>
    public class ToolTipShowingEventArgs : CellEventArgs
    {
        public string Text { get; set; }
    }

    /// <summary> How many row objects are looked at when a column's filter menu is built.</summary>
    public class FilterMenuBuilder
    {
        public int MaxObjectsToConsider { get; set; } = 10000;
    }

    /// <summary>
    /// A details ListView that shows a list of objects, one row each, through OLVColumn columns,
    /// with an optional model filter and cell images drawn on any column.
    /// </summary>
    public partial class ObjectListView : ListView, ISupportInitialize
    {
        private IEnumerable _objects = new List<object>();
        private bool _useFiltering;
        private IModelFilter _modelFilter;
        private int _rowHeight = -1;
        private bool _initializing;

        public ObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
            OwnerDraw = true;
        }

        public event EventHandler<CellClickEventArgs> CellClick;

        /// <summary> Raised (with ShowItemToolTips) when the mouse rests on a row; the handler sets the tip's Text.</summary>
        public event EventHandler<ToolTipShowingEventArgs> CellToolTipShowing;

        public enum ColumnSelectBehaviour
        {
            None,
            InlineMenu,
            Submenu,
            ModelDialog
        }

        /// <summary> Every column of the list, shown or not; RebuildColumns shows those IsVisible.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FilterMenuBuilder FilterMenuBuildStrategy { get; } = new FilterMenuBuilder();

        /// <summary> A right click on the header offers the columns of AllColumns to show or hide.</summary>
        [DefaultValue(false)]
        public bool SelectColumnsOnRightClick { get; set; }

        [DefaultValue(ColumnSelectBehaviour.None)]
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }

        /// <summary> The rows are shown in groups of this column's value.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OLVColumn AlwaysGroupByColumn { get; set; }

        /// <summary> The shown columns become the visible ones of AllColumns, in their order.</summary>
        public void RebuildColumns()
        {
            BeginUpdate();
            try
            {
                Columns.Clear();
                foreach (var column in AllColumns.Where(c => c.IsVisible))
                    Columns.Add(column);
            }
            finally
            {
                EndUpdate();
            }
            BuildList();
        }

        /// <summary> The objects given by SetObjects, filtered or not.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable Objects => _objects;

        [DefaultValue(false)]
        public bool CellEditUseWholeCell { get; set; }

        [DefaultValue(false)]
        public bool UseCellFormatEvents { get; set; }

        [DefaultValue(false)]
        public bool ShowImagesOnSubItems { get; set; }

        /// <summary> Drawn over the selected row; no decoration is drawn by this list, the selection colour shows.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedRowDecoration { get; set; }

        /// <summary> Height of a row in pixels; -1 keeps the height of the font.</summary>
        [DefaultValue(-1)]
        public int RowHeight
        {
            get => _rowHeight;
            set
            {
                _rowHeight = value;
                // A ListView takes its row height from the small image list.
                if (value > 0)
                {
                    SmallImageList = new ImageList { ImageSize = new Size(1, Math.Min(value, 256)) };
                }
            }
        }

        [DefaultValue(false)]
        public bool UseFiltering
        {
            get => _useFiltering;
            set
            {
                _useFiltering = value;
                BuildList();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IModelFilter ModelFilter
        {
            get => _modelFilter;
            set
            {
                _modelFilter = value;
                BuildList();
            }
        }

        /// <summary>
        /// Shows the given objects. The list instance is kept, not copied, so objects added to it
        /// later get their rows at the next RefreshObject or rebuild.
        /// </summary>
        public void SetObjects(IEnumerable objects)
        {
            _objects = objects ?? new List<object>();
            BuildList();
        }

        public OLVListItem ModelToItem(object model)
        {
            return Items.Cast<OLVListItem>().FirstOrDefault(i => Equals(i.RowObject, model));
        }

        public void SelectObject(object model)
        {
            var item = ModelToItem(model);
            if (item != null)
            {
                item.Selected = true;
                FocusedItem = item;
            }
        }

        /// <summary>
        /// Shows the object's current values. An object the list does not show yet (it was added to
        /// the list given to SetObjects) gets its row at its place in that list.
        /// </summary>
        public void RefreshObject(object model)
        {
            var item = ModelToItem(model);
            if (item != null)
            {
                FillItem(item);
                Invalidate(item.Bounds);
            }
            else if (!IsFilteredOut(model))
            {
                BuildList();
            }
        }

        private bool IsFilteredOut(object model)
        {
            return _useFiltering && (_modelFilter != null && !_modelFilter.Filter(model) || AdditionalFilter != null && !AdditionalFilter.Filter(model));
        }

        public void BuildList()
        {
            if (_initializing)
                return;

            BeginUpdate();
            try
            {
                Items.Clear();
                Groups.Clear();
                ShowGroups = AlwaysGroupByColumn != null;
                foreach (var model in Sorted(_objects))
                {
                    if (IsFilteredOut(model))
                        continue;
                    var item = new OLVListItem(model);
                    FillItem(item);
                    if (AlwaysGroupByColumn != null)
                    {
                        string key = AlwaysGroupByColumn.GetStringValue(model);
                        item.Group = Groups[key] ?? Groups.Add(key, key);
                    }
                    Items.Add(item);
                }
            }
            finally
            {
                EndUpdate();
            }
            ResizeFreeSpaceColumns();
        }

        private void FillItem(OLVListItem item)
        {
            item.SubItems.Clear();
            var columns = Columns.Cast<ColumnHeader>().ToList();
            for (int i = 0; i < columns.Count; i++)
            {
                string text = (columns[i] as OLVColumn)?.GetStringValue(item.RowObject) ?? "";
                if (i == 0)
                    item.Text = text;
                else
                    item.SubItems.Add(text);
            }
            FillItemState(item);
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            var column = e.Header as OLVColumn;
            var item = e.Item as OLVListItem;
            bool selected = e.Item.Selected;
            var back = selected ? SystemColors.Highlight : BackColor;
            var fore = selected ? SystemColors.HighlightText : ForeColor;
            using (var brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }

            var bounds = DrawCheckBox(e);
            if (column != null && item != null && DrawCell(e, column, item.RowObject, fore))
                return;
            Image image = null;
            if (column != null && item != null && (e.ColumnIndex == 0 || ShowImagesOnSubItems))
            {
                image = column.GetImage(item.RowObject);
            }
            if (image != null)
            {
                int y = bounds.Top + Math.Max(0, (bounds.Height - image.Height) / 2);
                e.Graphics.DrawImage(image, bounds.Left, y, Math.Min(image.Width, bounds.Width), Math.Min(image.Height, bounds.Height));
                bounds = new Rectangle(bounds.Left + image.Width, bounds.Top, Math.Max(0, bounds.Width - image.Width), bounds.Height);
            }

            var flags = TextFormatFlags.Left | TextFormatFlags.EndEllipsis;
            flags |= column != null && column.WordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, bounds, fore, flags);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            RaiseCellClick(e, 1);
            ClickCell(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            RaiseCellClick(e, 2);
        }

        private void RaiseCellClick(MouseEventArgs e, int clickCount)
        {
            var hit = HitTest(e.Location);
            if (hit.Item == null)
                return;
            int columnIndex = hit.SubItem == null ? 0 : hit.Item.SubItems.IndexOf(hit.SubItem);
            CellClick?.Invoke(this, new CellClickEventArgs(hit.Item as OLVListItem, columnIndex, clickCount));
        }

        private ToolTip _cellToolTip;
        private OLVListItem _toolTipItem;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!ShowItemToolTips || CellToolTipShowing == null)
                return;
            var hit = HitTest(e.Location);
            var item = hit.Item as OLVListItem;
            if (item == _toolTipItem)
                return;
            _toolTipItem = item;
            _cellToolTip ??= new ToolTip();
            _cellToolTip.Hide(this);
            if (item == null)
                return;
            int columnIndex = hit.SubItem == null ? 0 : item.SubItems.IndexOf(hit.SubItem);
            var args = new ToolTipShowingEventArgs { Model = item.RowObject, Column = columnIndex >= 0 && columnIndex < Columns.Count ? Columns[columnIndex] as OLVColumn : null };
            CellToolTipShowing(this, args);
            if (!string.IsNullOrEmpty(args.Text))
                _cellToolTip.Show(args.Text, this, e.X + 12, e.Y + 12);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A right click on the header row (above the first item's top) offers AllColumns to show or hide.
            if (e.Button != MouseButtons.Right || !SelectColumnsOnRightClick || SelectColumnsOnRightClickBehaviour == ColumnSelectBehaviour.None || AllColumns.Count == 0)
                return;
            if (Items.Count > 0 && e.Y >= Items[0].Bounds.Top)
                return;
            var menu = new ContextMenuStrip();
            foreach (var column in AllColumns)
            {
                var menuItem = new ToolStripMenuItem(column.Text) { Checked = column.IsVisible, Tag = column };
                menuItem.Click += (sender, args) =>
                {
                    var c = (OLVColumn)((ToolStripMenuItem)sender).Tag;
                    c.IsVisible = !c.IsVisible;
                    RebuildColumns();
                };
                menu.Items.Add(menuItem);
            }
            menu.Show(this, e.Location);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeFreeSpaceColumns();
        }

        /// <summary> Shares the width the fixed columns leave free among the FreeSpaceProportion columns.</summary>
        internal void ResizeFreeSpaceColumns()
        {
            var columns = Columns.OfType<OLVColumn>().ToList();
            foreach (var column in columns.Where(c => c.Width < c.MinimumWidth))
                column.Width = column.MinimumWidth;
            var free = columns.Where(c => c.FreeSpaceProportion > 0).ToList();
            if (free.Count == 0)
                return;
            int fixedWidth = Columns.Cast<ColumnHeader>().Where(c => !free.Contains(c)).Sum(c => c.Width);
            int space = ClientSize.Width - fixedWidth;
            int total = free.Sum(c => c.FreeSpaceProportion);
            if (space <= 0 || total <= 0)
                return;
            foreach (var column in free)
            {
                column.Width = Math.Max(column.MinimumWidth, space * column.FreeSpaceProportion / total);
            }
        }

        public void BeginInit()
        {
            _initializing = true;
        }

        public void EndInit()
        {
            _initializing = false;
            BuildList();
        }
    }
}
