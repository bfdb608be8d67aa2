using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DradeVik.Windows.Forms.Controls
{
    /// <summary>
    /// An ObjectListView that shows a tree: the Roots, and under each expanded row the children
    /// ChildrenGetter gives for it (asked once per row, when it is first expanded). The first
    /// column is drawn indented by level with an expand glyph; a click on the glyph or a double
    /// click on the row opens or closes it.
    /// </summary>
    public class TreeListView : ObjectListView
    {
        public delegate bool CanExpandGetterDelegate(object model);

        public delegate IEnumerable ChildrenGetterDelegate(object model);

        private const int IndentWidth = 16;

        private List<object> _roots = new List<object>();
        private readonly HashSet<object> _expanded = new HashSet<object>();
        private readonly Dictionary<object, List<object>> _children = new Dictionary<object, List<object>>();
        private readonly Dictionary<object, object> _parents = new Dictionary<object, object>();
        private readonly Dictionary<object, int> _levels = new Dictionary<object, int>();

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CanExpandGetterDelegate CanExpandGetter { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ChildrenGetterDelegate ChildrenGetter { get; set; }

        /// <summary> Set up before each cell of the tree column is drawn (its SubItem's font is the one drawn).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeRenderer TreeColumnRenderer { get; set; } = new TreeRenderer();

        [DefaultValue(false)]
        public bool UseWaitCursorWhenExpanding { get; set; }

        /// <summary> The top rows; setting them shows them all collapsed.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable Roots
        {
            get => _roots;
            set
            {
                _roots = value?.Cast<object>().ToList() ?? new List<object>();
                _expanded.Clear();
                _children.Clear();
                _parents.Clear();
                RebuildTree();
            }
        }

        /// <summary> As in a tree the objects given are the roots.</summary>
        public new void SetObjects(IEnumerable objects)
        {
            Roots = objects;
        }

        public bool CanExpand(object model)
        {
            return CanExpandGetter != null && CanExpandGetter(model);
        }

        public bool IsExpanded(object model)
        {
            return _expanded.Contains(model);
        }

        /// <summary> The row above the model in the tree, null for a root or a model not shown yet.</summary>
        public object GetParent(object model)
        {
            return model != null && _parents.TryGetValue(model, out var parent) ? parent : null;
        }

        /// <summary> The model's children, asked of ChildrenGetter the first time and kept.</summary>
        public IEnumerable GetChildren(object model)
        {
            if (!_children.TryGetValue(model, out var children))
            {
                Cursor cursor = Cursor.Current;
                if (UseWaitCursorWhenExpanding)
                    Cursor.Current = Cursors.WaitCursor;
                try
                {
                    children = ChildrenGetter?.Invoke(model)?.Cast<object>().ToList() ?? new List<object>();
                }
                finally
                {
                    Cursor.Current = cursor;
                }
                _children[model] = children;
                foreach (var child in children)
                    _parents[child] = model;
            }
            return children;
        }

        public void Expand(object model)
        {
            if (CanExpand(model) && _expanded.Add(model))
                RebuildTree();
        }

        public void Collapse(object model)
        {
            if (_expanded.Remove(model))
                RebuildTree();
        }

        public void ToggleExpansion(object model)
        {
            if (IsExpanded(model))
                Collapse(model);
            else
                Expand(model);
        }

        /// <summary> Opens every row that can be opened, down to the leaves.</summary>
        public void ExpandAll()
        {
            var pending = new Queue<object>(_roots);
            while (pending.Count > 0)
            {
                var model = pending.Dequeue();
                if (!CanExpand(model) || !_expanded.Add(model))
                    continue;
                foreach (var child in GetChildren(model))
                    pending.Enqueue(child);
            }
            RebuildTree();
        }

        public void CollapseAll()
        {
            _expanded.Clear();
            RebuildTree();
        }

        private void RebuildTree()
        {
            var rows = new List<object>();
            _levels.Clear();
            foreach (var root in _roots)
                AddRow(rows, root, 0);
            base.SetObjects(rows);
        }

        private void AddRow(List<object> rows, object model, int level)
        {
            // A model met again on its own branch (a cycle in the data) is not opened twice.
            if (_levels.ContainsKey(model))
                return;
            rows.Add(model);
            _levels[model] = level;
            if (_expanded.Contains(model))
            {
                foreach (var child in GetChildren(model))
                    AddRow(rows, child, level + 1);
            }
        }

        private int LevelOf(object model)
        {
            return model != null && _levels.TryGetValue(model, out var level) ? level : 0;
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            var item = e.Item as OLVListItem;
            if (e.ColumnIndex != 0 || item == null)
            {
                base.OnDrawSubItem(e);
                return;
            }

            var model = item.RowObject;
            TreeColumnRenderer?.ConfigureSubItem(e, e.Bounds, model);
            bool selected = e.Item.Selected;
            using (var brush = new SolidBrush(selected ? SystemColors.Highlight : BackColor))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }

            var bounds = e.Bounds;
            int indent = LevelOf(model) * IndentWidth;
            var glyph = new Rectangle(bounds.Left + indent + 3, bounds.Top + (bounds.Height - 9) / 2, 9, 9);
            if (CanExpand(model))
            {
                e.Graphics.DrawRectangle(SystemPens.ControlDark, glyph);
                int middle = glyph.Top + glyph.Height / 2;
                e.Graphics.DrawLine(SystemPens.ControlText, glyph.Left + 2, middle, glyph.Right - 2, middle);
                if (!IsExpanded(model))
                {
                    int center = glyph.Left + glyph.Width / 2;
                    e.Graphics.DrawLine(SystemPens.ControlText, center, glyph.Top + 2, center, glyph.Bottom - 2);
                }
            }
            int left = bounds.Left + indent + IndentWidth;

            var column = e.Header as OLVColumn;
            var image = column?.GetImage(model);
            if (image != null)
            {
                int y = bounds.Top + Math.Max(0, (bounds.Height - image.Height) / 2);
                e.Graphics.DrawImage(image, left, y, Math.Min(image.Width, Math.Max(0, bounds.Right - left)), Math.Min(image.Height, bounds.Height));
                left += image.Width;
            }

            var textBounds = new Rectangle(left, bounds.Top, Math.Max(0, bounds.Right - left), bounds.Height);
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, e.SubItem.Font ?? Font, textBounds,
                selected ? SystemColors.HighlightText : ForeColor,
                TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || Columns.Count == 0)
                return;
            var item = HitTest(e.Location).Item as OLVListItem;
            if (item == null)
                return;
            // A click left of the row's own text (on its glyph) opens or closes it.
            int glyphRight = item.Bounds.Left + LevelOf(item.RowObject) * IndentWidth + IndentWidth;
            if (e.X < glyphRight && e.X >= glyphRight - IndentWidth)
                ToggleExpansion(item.RowObject);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var item = HitTest(e.Location).Item as OLVListItem;
            if (item != null && CanExpand(item.RowObject))
                ToggleExpansion(item.RowObject);
        }

        /// <summary>
        /// Sets up the drawing of one cell of the tree column: SubItem is the cell drawn (its Font
        /// is the font the text is drawn in).
        /// </summary>
        public class TreeRenderer
        {
            public ListViewItem.ListViewSubItem SubItem { get; private set; }

            public virtual void ConfigureSubItem(DrawListViewSubItemEventArgs e, Rectangle cellBounds, object model)
            {
                SubItem = e.SubItem;
            }
        }
    }
}
