using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DradeVik.Resources;

namespace DradeVik.Windows.Forms.Controls
{
    /// <summary>
    /// A searchable tree to pick objects from: a search box over a TreeListView, and beside it the
    /// list of the picked objects (SelectedObjectsListView, the groups selection panel). The owner
    /// fills the tree and answers the search (SearchAction, with null when the search is cleared).
    /// A double click or "Hinzufügen" picks the marked rows, a double click in the picked list or
    /// "Entfernen" drops them, and unticking a picked row drops it.
    /// </summary>
    public class DataSearchTreeView : UserControl
    {
        public enum SearchResultsViewType
        {
            /// <summary> The hits as a flat list.</summary>
            SearchResultsList,
            /// <summary> The hits in their branches of the tree.</summary>
            SearchResultsTree,
            /// <summary> The user picks list or tree in the options panel (the list until picked).</summary>
            Advanced
        }

        private readonly List<object> _selected = new List<object>();
        private readonly TextBox _searchBox = new TextBox();
        private readonly Panel _searchPanel = new Panel { Dock = DockStyle.Top, Height = 26 };
        private readonly FlowLayoutPanel _optionsPanel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 26 };
        private readonly FlowLayoutPanel _selectControlsPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 30 };
        private readonly RadioButton _listOption = new RadioButton { AutoSize = true };
        private readonly RadioButton _treeOption = new RadioButton { AutoSize = true };
        private readonly SplitContainer _split = new SplitContainer { Dock = DockStyle.Fill };
        private SearchResultsViewType _searchResultsView;
        private bool _showSelectControls = true;
        private bool _showOptionsPanel = true;
        private bool _showGroupsSelectionPanel = true;
        private bool _listing;

        public DataSearchTreeView()
        {
            TreeListView = new TreeListView { Dock = DockStyle.Fill };
            SelectedObjectsListView = new ObjectListView { Dock = DockStyle.Fill, OwnerDraw = false, CheckBoxes = true };

            var searchButton = new Button { Text = TextResources.GetText(0, "Suchen"), Dock = DockStyle.Right, Width = 70 };
            var clearButton = new Button { Text = "X", Dock = DockStyle.Right, Width = 26 };
            _searchBox.Dock = DockStyle.Fill;
            _searchBox.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.SuppressKeyPress = true;
                    RunSearch(_searchBox.Text);
                }
            };
            searchButton.Click += (sender, e) => RunSearch(_searchBox.Text);
            clearButton.Click += (sender, e) =>
            {
                _searchBox.Text = "";
                RunSearch("");
            };
            _searchPanel.Controls.Add(_searchBox);
            _searchPanel.Controls.Add(searchButton);
            _searchPanel.Controls.Add(clearButton);

            _listOption.Text = TextResources.GetText(0, "Ergebnisse als Liste");
            _treeOption.Text = TextResources.GetText(0, "Ergebnisse im Baum");
            _optionsPanel.Controls.Add(_listOption);
            _optionsPanel.Controls.Add(_treeOption);

            var checkAll = new Button { Text = TextResources.GetText(0, "Alle"), AutoSize = true };
            var checkNone = new Button { Text = TextResources.GetText(0, "Keine"), AutoSize = true };
            checkAll.Click += (sender, e) => CheckUncheckItems(true);
            checkNone.Click += (sender, e) => CheckUncheckItems(false);
            _selectControlsPanel.Controls.Add(checkAll);
            _selectControlsPanel.Controls.Add(checkNone);

            var addButton = new Button { Text = TextResources.GetText(0, "Hinzufügen"), Dock = DockStyle.Bottom };
            var removeButton = new Button { Text = TextResources.GetText(0, "Entfernen"), Dock = DockStyle.Bottom };
            addButton.Click += (sender, e) => CheckUncheckItems(true, TreeListView.SelectedItems.Cast<OLVListItem>().Select(i => i.RowObject).ToList());
            removeButton.Click += (sender, e) => CheckUncheckItems(false, SelectedObjectsListView.SelectedItems.Cast<OLVListItem>().Select(i => i.RowObject).ToList());
            TreeListView.MouseDoubleClick += (sender, e) =>
            {
                var item = TreeListView.HitTest(e.Location).Item as OLVListItem;
                if (item != null && !TreeListView.CanExpand(item.RowObject))
                    CheckUncheckItems(true, new[] { item.RowObject });
            };
            SelectedObjectsListView.MouseDoubleClick += (sender, e) =>
            {
                var item = SelectedObjectsListView.HitTest(e.Location).Item as OLVListItem;
                if (item != null)
                    CheckUncheckItems(false, new[] { item.RowObject });
            };
            SelectedObjectsListView.ItemChecked += (sender, e) =>
            {
                if (!_listing && !e.Item.Checked && e.Item is OLVListItem item)
                    BeginInvoke(() => CheckUncheckItems(false, new[] { item.RowObject }));
            };

            _split.Panel1.Controls.Add(TreeListView);
            _split.Panel1.Controls.Add(addButton);
            _split.Panel2.Controls.Add(SelectedObjectsListView);
            _split.Panel2.Controls.Add(removeButton);

            Controls.Add(_split);
            Controls.Add(_selectControlsPanel);
            Controls.Add(_optionsPanel);
            Controls.Add(_searchPanel);
            _listOption.Checked = true;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeListView TreeListView { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObjectListView SelectedObjectsListView { get; }

        /// <summary> Answers a search: the text, or null when the search is cleared (the owner shows the whole tree again).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<DataSearchTreeView, string, Task> SearchAction { get; set; }

        /// <summary> Whether a row may be picked; null allows every row.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<object, bool> CanObjectBeSelectedFunc { get; set; }

        /// <summary> When two objects are the same pick; null compares with Equals.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<object, object, bool> ObjectEqualsFunc { get; set; }

        /// <summary> True while a search's hits are shown.</summary>
        [Browsable(false)]
        public bool IsFiltering { get; private set; }

        [DefaultValue(null)]
        public int? MaxNumberOfSelectedItems { get; set; }

        /// <summary> An object is picked once (ObjectEqualsFunc).</summary>
        [DefaultValue(false)]
        public bool UniqueItemsSelection { get; set; }

        /// <summary> Picking a row that opens picks its children too.</summary>
        [DefaultValue(true)]
        public bool CheckChildrenWhenParentIsChecked { get; set; } = true;

        /// <summary> How the owner shows a search's hits; with Advanced, the one picked in the options panel.</summary>
        public SearchResultsViewType SearchResultsView
        {
            get
            {
                if (_searchResultsView != SearchResultsViewType.Advanced)
                    return _searchResultsView;
                return _treeOption.Checked ? SearchResultsViewType.SearchResultsTree : SearchResultsViewType.SearchResultsList;
            }
            set
            {
                _searchResultsView = value;
                if (value != SearchResultsViewType.Advanced)
                {
                    _listOption.Checked = value == SearchResultsViewType.SearchResultsList;
                    _treeOption.Checked = value == SearchResultsViewType.SearchResultsTree;
                }
            }
        }

        /// <summary> The buttons that pick or drop every row shown.</summary>
        [DefaultValue(true)]
        public bool ShowSelectControls
        {
            get => _showSelectControls;
            set
            {
                _showSelectControls = value;
                _selectControlsPanel.Visible = value;
            }
        }

        /// <summary> The choice between the search views.</summary>
        [DefaultValue(true)]
        public bool ShowOptionsPanel
        {
            get => _showOptionsPanel;
            set
            {
                _showOptionsPanel = value;
                _optionsPanel.Visible = value;
            }
        }

        /// <summary> The list of the picked objects, grouped.</summary>
        [DefaultValue(true)]
        public bool ShowGroupsSelectionPanel
        {
            get => _showGroupsSelectionPanel;
            set
            {
                _showGroupsSelectionPanel = value;
                _split.Panel2Collapsed = !value;
            }
        }

        /// <summary> The picked objects, in the order picked.</summary>
        [Browsable(false)]
        public List<object> SelectedObjects
        {
            get => new List<object>(_selected);
            set
            {
                _selected.Clear();
                foreach (var model in value ?? new List<object>())
                {
                    if (!UniqueItemsSelection || IndexOfSelected(model) < 0)
                        _selected.Add(model);
                }
                ShowSelected();
            }
        }

        /// <summary> Picks (check) or drops the objects; null stands for every row the tree shows.</summary>
        public void CheckUncheckItems(bool check, IEnumerable items = null)
        {
            var models = (items ?? TreeListView.Objects).Cast<object>().ToList();
            foreach (var model in models)
            {
                if (check)
                    Pick(model);
                else
                    Drop(model);
            }
            ShowSelected();
        }

        /// <summary> The root of the model's branch in the tree (the model itself for a root).</summary>
        public object GetRootObjectFromModel(object model)
        {
            var root = model;
            for (var parent = TreeListView.GetParent(root); parent != null; parent = TreeListView.GetParent(root))
                root = parent;
            return root;
        }

        private void Pick(object model)
        {
            if (CanObjectBeSelectedFunc == null || CanObjectBeSelectedFunc(model))
            {
                bool known = IndexOfSelected(model) >= 0;
                bool full = MaxNumberOfSelectedItems.HasValue && _selected.Count >= MaxNumberOfSelectedItems.Value;
                if (!(known && UniqueItemsSelection) && !full)
                    _selected.Add(model);
            }
            if (CheckChildrenWhenParentIsChecked && TreeListView.CanExpand(model))
            {
                foreach (var child in TreeListView.GetChildren(model))
                    Pick(child);
            }
        }

        private void Drop(object model)
        {
            int index;
            while ((index = IndexOfSelected(model)) >= 0)
                _selected.RemoveAt(index);
            if (CheckChildrenWhenParentIsChecked && TreeListView.CanExpand(model))
            {
                foreach (var child in TreeListView.GetChildren(model))
                    Drop(child);
            }
        }

        private int IndexOfSelected(object model)
        {
            return _selected.FindIndex(x => ObjectEqualsFunc != null ? ObjectEqualsFunc(x, model) : Equals(x, model));
        }

        private void ShowSelected()
        {
            _listing = true;
            try
            {
                SelectedObjectsListView.SetObjects(new List<object>(_selected));
                foreach (ListViewItem item in SelectedObjectsListView.Items)
                    item.Checked = true;
            }
            finally
            {
                _listing = false;
            }
        }

        private async void RunSearch(string text)
        {
            string search = string.IsNullOrWhiteSpace(text) ? null : text.Trim();
            if (search == null && !IsFiltering)
                return;
            IsFiltering = search != null;
            if (SearchAction != null)
                await SearchAction(this, search);
        }
    }
}
