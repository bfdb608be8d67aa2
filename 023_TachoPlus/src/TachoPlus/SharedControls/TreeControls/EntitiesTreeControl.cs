/*
 * Shows drivers, vehicles, users and groups in a searchable tree that loads its branches lazily,
 * by wrapping a DataSearchTreeView. SetRootList adds one placeholder root for each type in
 * EntitiesTypesToShow. TreeNodeChildrenGetter builds children when a node expands: first subgroups
 * from the cached group list, then entities of the root's type. Drivers and vehicles are queried
 * once per group id and then read from a cache. SetData loads the groups when the inner view
 * raises Load and again in ResetList, so subgroups can only appear after that load. SearchAction
 * replaces the roots with either a flat result list or a tree that holds the hits and their
 * ancestor groups.
 */
using DradeVik.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using GaltaFen.DataContract;

using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Sets;
using DradeVik.Windows.Forms.Controls;
using System.Runtime.CompilerServices;
using static TachoPlus.Properties.MainProperties;

namespace TachoPlus.SharedControls.TreeControls
{
    public partial class EntitiesTreeControl : UserControl
    {
        /// <summary>
        /// Placeholder root entries, one per shown type; SetRootList clears and refills this same
        /// list object and assigns it as the tree's Roots.
        /// </summary>
        private List<EntityFilter> rootList = new List<EntityFilter>();
        /// <summary>
        /// Drivers already fetched during expansion, across all groups; GetDriverNodeChildren
        /// filters it by GroupId once that group id is in loadedDriverGroups.
        /// </summary>
        private List<EntityFilter> listOfDrivers = new List<EntityFilter>();
        private List<EntityFilter> listOfVehicles = new List<EntityFilter>();
        /// <summary>
        /// Group ids whose drivers or vehicles were already queried, so a second expansion reads
        /// the cache instead of querying and adding duplicates; ResetList clears them.
        /// </summary>
        private HashSet<long> loadedDriverGroups = new HashSet<long>();
        private HashSet<long> loadedVehicleGroups = new HashSet<long>();
        private List<EntityFilter> listOfUsers = new List<EntityFilter>();
        /// <summary>
        /// Every group, loaded by SetData; it supplies subgroups when not filtering and is the
        /// source for the parents and ancestors in SetSearchRootList.
        /// </summary>
        private List<EntityFilter> listOfGroups = new List<EntityFilter>();
        /// <summary>
        /// Groups that contain search hits plus all their ancestors; while the view is filtering it
        /// replaces listOfGroups as the source of subgroups.
        /// </summary>
        private List<EntityFilter> listOfGroupsSearch = new List<EntityFilter>();
        /// <summary>
        /// Search hits from the last tree-mode search; SetSearchRootList makes the caller's list
        /// this field, so ClearSearchLists later clears that same list object.
        /// </summary>
        private List<EntityFilter> listOfEntitiesSearch = new List<EntityFilter>();

        /// <summary>
        /// Top-level groups of the search tree plus any hits with GroupId 0; assigned as Roots in
        /// tree-mode search.
        /// </summary>
        private List<EntityFilter> rootListOfGroupsSearch = new List<EntityFilter>();

        [Browsable(false)]
        public List<EntityFilter> SelectedItems
        {
            // Returns null in design mode; otherwise casts each selected object to EntityFilter,
            // so any other object type in the selection makes the cast throw.
            get
            {
                if (DesignMode)
                {
                    return null;
                }
                return dataSearchTreeView1.SelectedObjects.Cast<EntityFilter>().ToList();
            }

            set
            {
                // A null value clears the selection by assigning an empty list instead of passing
                // null to the inner view.
                if(value != null)
                {
                    dataSearchTreeView1.SelectedObjects = value.Cast<object>().ToList();
                }
                else
                {
                    dataSearchTreeView1.SelectedObjects = new List<object>();
                }
            }
        }

        /// <summary>
        /// Extra selection test consulted last by the predicate set in SetupTree, after its root
        /// and group rules; null allows every object that passes those rules.
        /// </summary>
        public Func<object, bool> CanObjectBeSelectedFunc { get; set; }

        public int? MaxNumberOfSelectedItems
        {
            get
            {
                return dataSearchTreeView1.MaxNumberOfSelectedItems;
            }
            set
            {
                dataSearchTreeView1.MaxNumberOfSelectedItems = value;
            }
        }

        private HashSet<EntityType> _entitiesTypesToShow = new HashSet<EntityType>();
        /// <summary>
        /// EntityTypes to show in the tree
        /// </summary>
        public HashSet<EntityType> EntitiesTypesToShow
        {
            get
            {
                return _entitiesTypesToShow;
            }

            // Only assignment rebuilds the roots; adding to or removing from the returned set in
            // place leaves the tree unchanged until SetRootList runs again.
            set
            {
                _entitiesTypesToShow = value;
                SetRootList(dataSearchTreeView1);
            }
        }

        public bool FullRowSelect
        {
            get
            {
                return dataSearchTreeView1.TreeListView.FullRowSelect;
            }

            set
            {
                dataSearchTreeView1.TreeListView.FullRowSelect = value;
            }
        }

        /// <summary>
        /// Applied to driver and vehicle queries only, through its SqlCondition and
        /// IncludeInactive; the constructor sets it, so it is not null unless a caller assigns
        /// null.
        /// </summary>
        public FilterCondition EntitiesFilter { get; set; }

        public bool ShowSelectControls
        {
            get
            {
                return dataSearchTreeView1.ShowSelectControls;
            }
            set
            {
                dataSearchTreeView1.ShowSelectControls = value;
            }
        }

        public bool ShowGroupsSelectionPanel
        {
            get
            {
                return dataSearchTreeView1.ShowGroupsSelectionPanel;
            }
            set
            {
                dataSearchTreeView1.ShowGroupsSelectionPanel = value;
            }
        }

        /// <summary>
        /// Check/Uncheck base items when its children are checked/unchecked
        /// </summary>
        public bool CheckChildrenWhenParentIsChecked
        {
            get
            {
                return dataSearchTreeView1.CheckChildrenWhenParentIsChecked;
            }
            set
            {
                dataSearchTreeView1.CheckChildrenWhenParentIsChecked = value;
            }
        }

        public DataSearchTreeView.SearchResultsViewType SearchResultsView
        {
            get
            {
                return dataSearchTreeView1.SearchResultsView;
            }
            set
            {
                dataSearchTreeView1.SearchResultsView = value;
            }
        }

        private OLVColumn _treeNameColumn;
        private OLVColumn _treeGroupColumn;
        /// <summary>
        /// GroupId given to the placeholder roots; GetRootAncestor also treats a parent id of 0 as
        /// top level, and search hits with this GroupId become roots.
        /// </summary>
        private const long BaseGroupId = 0;

        public EntitiesTreeControl()
        {
            InitializeComponent();
            // Created before the DesignMode check so it exists in every case; data is not loaded
            // here but in Control_Load.
            EntitiesFilter = new FilterCondition(true);
            if(DesignMode)
            {
                return;
            }

            SetupTree();
            SetupSelectedItemsList();
        }

        public void CheckUncheckAll(bool check)
        {
            dataSearchTreeView1.CheckUncheckItems(check, null);
        }

        public async Task ResetList()
        {
            // Does nothing before the window handle exists; afterwards it drops all caches so the
            // next expansions query again, then reloads groups and rebuilds the roots.
            if (IsHandleCreated)
            {
                ClearSearchLists();
                listOfDrivers.Clear();
                listOfVehicles.Clear();
                loadedDriverGroups.Clear();
                loadedVehicleGroups.Clear();
                await SetData();
            }
        }

        private void SetupTree()
        {
            // Configures the columns, tooltips, expansion and child callbacks, the selection rule
            // and the search callback of the inner view.
            ShowSelectControls = false;

            dataSearchTreeView1.ShowOptionsPanel = false;
            var treeView = dataSearchTreeView1.TreeListView;
            treeView.OwnerDraw = true;
            treeView.UseFiltering = true;
            treeView.ShowImagesOnSubItems = true;

            treeView.UseWaitCursorWhenExpanding = true;

            _treeNameColumn = new OLVColumn
            {
                Name = "Name",
                AspectName = "Value",
                Text = TextResources.GetText(1812, "Name"),
                FillsFreeSpace = true,
                UseFiltering = false
            };

            // Groups show their GroupName and other entities their Value; rows that are not
            // EntityFilter show an empty string.
            _treeNameColumn.AspectGetter = delegate (object rowObject)
            {
                var entityFilter = rowObject as EntityFilter;
                if (entityFilter != null)
                {
                    if (entityFilter.Type == EntityType.Group)
                    {
                        return entityFilter.GroupName;
                    }
                    return entityFilter.Value;
                }
                return "";
            };

            treeView.TreeColumnRenderer = new TreeItemRenderer();
            _treeNameColumn.ImageGetter = ImageGetter;

            treeView.AllColumns.Add(_treeNameColumn);

            // Hidden by default; SearchAction shows it only for the flat result list, where rows
            // from different groups are mixed.
            _treeGroupColumn = new OLVColumn
            {
                Name = "GroupName",
                AspectName = "GroupName",
                Text = TextResources.GetText(361, "Gruppe"),
                FillsFreeSpace = true,
                UseFiltering = false,
                IsVisible = false
            };
            // Casts directly and leaves groups blank, since a group's own name already sits in the
            // Name column.
            _treeGroupColumn.AspectGetter = delegate (object x)
            {
                var e = (EntityFilter)x;
                return e.Type == EntityType.Group ? "" : e.GroupName;
            };
            treeView.AllColumns.Add(_treeGroupColumn);

            treeView.FilterMenuBuildStrategy.MaxObjectsToConsider = 100;

            treeView.SelectColumnsOnRightClick = true;
            treeView.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.InlineMenu;

            treeView.ShowItemToolTips = true;
            // Tooltip for non-group rows as value plus group in brackets, e.g. Value "A" in group
            // "B" gives "A [B]"; groups keep the default text.
            treeView.CellToolTipShowing += delegate (object sender, ToolTipShowingEventArgs args)
            {
                var rowObject = args.Model as EntityFilter;
                if (rowObject != null)
                {
                    if (rowObject.Type != EntityType.Group)
                    {
                        args.Text = rowObject.Value + " [" + rowObject.GroupName + "]";
                    }
                }
            };

            // Needed after adding to AllColumns so the new columns actually appear.
            treeView.RebuildColumns();

            // Only groups and placeholder roots get an expand arrow; drivers, vehicles and users
            // are leaves.
            treeView.CanExpandGetter = delegate (object x)
            {
                var entity = x as EntityFilter;
                return entity != null && (entity.Type == EntityType.Group || IsEntityRootItem(entity));
            };

            treeView.ChildrenGetter = TreeNodeChildrenGetter;

            // Placeholder roots are never selectable; groups are selectable only when Group is
            // among the shown types, e.g. with only Driver shown a subgroup under the driver root
            // cannot be selected; what remains goes to CanObjectBeSelectedFunc.
            dataSearchTreeView1.CanObjectBeSelectedFunc = delegate (object x)
            {
                var entity = x as EntityFilter;
                if (entity != null && !IsEntityRootItem(entity))
                {
                    if (this._entitiesTypesToShow.Contains(EntityType.Group) || entity.Type != EntityType.Group)
                    {
                        return this.CanObjectBeSelectedFunc == null || this.CanObjectBeSelectedFunc(entity);
                    }
                }
                return false;
            };

            dataSearchTreeView1.SearchAction = SearchAction;

            // Selected objects are matched by EntityFilter.EqualsFunc rather than by reference,
            // because expanding again can return new instances.
            dataSearchTreeView1.ObjectEqualsFunc = EntityFilter.EqualsFunc;
        }

        /// <summary>
        /// Placeholder roots are recognized by GroupId 0 together with Key -1.
        /// </summary>
        private bool IsEntityRootItem(EntityFilter entity)
        {
            return entity.GroupId == BaseGroupId && entity.Key == -1;
        }

        /// <summary>
        /// Static so other controls can reuse it; returns null for rows that are not EntityFilter.
        /// </summary>
        public static object ImageGetter(object rowObject)
        {
            var entityFilter = rowObject as EntityFilter;
            Bitmap icon = null;

            if (entityFilter != null)
            {
                icon = EntitiesControlsUtils.GetEntityTypeImage(entityFilter.Type);
            }

            return icon;
        }

        /// <summary>
        /// Returns an empty list for leaves and non-EntityFilter models. For a placeholder root
        /// (GroupId 0) the subgroups are groups whose parent id is 0, i.e. top-level groups.
        /// </summary>
        private System.Collections.IEnumerable TreeNodeChildrenGetter(object model)
        {
            var entity = model as EntityFilter;
            var returnList = new List<EntityFilter>();
            if (entity != null)
            {
                if (entity.Type == EntityType.Group || IsEntityRootItem(entity))
                {
                    // The users root lists users only, with no subgroups.
                    if (entity.Type != EntityType.User)
                    {
                        // subgroups
                        if (dataSearchTreeView1.IsFiltering)
                        {
                            returnList = listOfGroupsSearch.FindAll(delegate (EntityFilter gr)
                            {
                                return gr.GroupParentId == entity.GroupId;
                            });
                        }
                        else
                        {
                            returnList = listOfGroups.FindAll(delegate (EntityFilter gr)
                            {
                                return gr.GroupParentId == entity.GroupId;
                            });
                        }
                    }

                    switch (entity.Type)
                    {
                        case EntityType.Driver:
                            GetDriverNodeChildren(returnList, entity);
                            break;
                        case EntityType.Group:
                            // Which entities a group node holds depends on the type of its
                            // top-level root: a group under the Drivers root shows drivers, under
                            // the Vehicles root vehicles.
                            var rootEntity = dataSearchTreeView1.GetRootObjectFromModel(model) as EntityFilter;
                            GetGroupNodeChildren(returnList, entity, rootEntity);
                            break;
                        case EntityType.Vehicle:
                            GetVehicleNodeChildren(returnList, entity);
                            break;
                        case EntityType.User:
                            GetUserNodeChildren(returnList, entity);
                            break;
                    }
                }
            }

            return returnList;
        }

        /// <summary>
        /// Under a Group-type root it adds only non-group search hits of this group, which is the
        /// whole search tree and adds nothing in the normal tree since listOfEntitiesSearch is
        /// empty there; under other roots it loads that root's entity type for this group.
        /// </summary>
        private void GetGroupNodeChildren(List<EntityFilter> baseList, EntityFilter baseEntity, EntityFilter rootEntity)
        {
            switch(rootEntity.Type)
            {
                case EntityType.Group:
                    baseList.AddRange(listOfEntitiesSearch.FindAll(entityFilter => entityFilter.Type != EntityType.Group && entityFilter.GroupId == baseEntity.GroupId));
                    break;
                case EntityType.Driver:
                    GetDriverNodeChildren(baseList, baseEntity);
                    break;
                case EntityType.Vehicle:
                    GetVehicleNodeChildren(baseList, baseEntity);
                    break;
                case EntityType.User:
                    GetUserNodeChildren(baseList, baseEntity);
                    break;
            }
        }

        private void GetUserNodeChildren(List<EntityFilter> baseList, EntityFilter baseEntity)
        {
            // Users are a flat list independent of groups; the flag on the node makes only the
            // first call add them, later calls for the same node add none.
            if (!baseEntity.HasChildrenLoaded)
            {
                baseList.AddRange(GetListOfUsers());
                baseEntity.HasChildrenLoaded = true;
            }
        }

        private void GetDriverNodeChildren(List<EntityFilter> baseGroupList, EntityFilter baseEntity)
        {
            // Search hits in this group come first; they are present only after a tree-mode search
            // filled listOfEntitiesSearch.
            baseGroupList.AddRange(listOfEntitiesSearch.FindAll(entityFilter => { return entityFilter.GroupId == baseEntity.GroupId; }));
            // The first expansion queries the database and caches the result in listOfDrivers.
            // Later expansions read the cache. Loaded groups are tracked per entity type by
            // GroupId.
            if (loadedDriverGroups.Contains(baseEntity.GroupId))
            {
                baseGroupList.AddRange(listOfDrivers.FindAll(entityFilter => { return entityFilter.GroupId == baseEntity.GroupId; }));
            }
            else
            {
                // Passing the node sets a groupid condition; for the Drivers root this is groupid
                // = 0.
                var childrens = GetListOfDrivers(baseEntity, null, EntitiesFilter);
                listOfDrivers.AddRange(childrens);
                baseGroupList.AddRange(childrens);
                loadedDriverGroups.Add(baseEntity.GroupId);
            }
        }

        private void GetVehicleNodeChildren(List<EntityFilter> baseGroupList, EntityFilter baseEntity)
        {
            // Same scheme as drivers, using listOfVehicles and loadedVehicleGroups as the cache.
            baseGroupList.AddRange(listOfEntitiesSearch.FindAll(entityFilter => { return entityFilter.GroupId == baseEntity.GroupId; }));
            if (loadedVehicleGroups.Contains(baseEntity.GroupId))
            {
                baseGroupList.AddRange(listOfVehicles.FindAll(entityFilter => { return entityFilter.GroupId == baseEntity.GroupId; }));
            }
            else
            {
                var childrens = GetListOfVehicles(baseEntity, null, EntitiesFilter);
                listOfVehicles.AddRange(childrens);
                baseGroupList.AddRange(childrens);
                loadedVehicleGroups.Add(baseEntity.GroupId);
            }
        }

        /// <summary>
        /// A null search restores the placeholder roots, collapses the tree and drops the search
        /// lists. Otherwise each shown type is queried with the text and no group limit; drivers
        /// and vehicles still honour EntitiesFilter, users and groups do not.
        /// </summary>
        private async Task SearchAction(DataSearchTreeView treeview, string search)
        {
            if (search == null)
            {
                SetRootList(treeview);
                treeview.TreeListView.CollapseAll();
                ClearSearchLists();
            }
            else
            {
                var searchList = new List<EntityFilter>();

                foreach (var type in EntitiesTypesToShow)
                {
                    switch(type)
                    {
                        case EntityType.Driver:
                            searchList.AddRange(GetListOfDrivers(null, search, EntitiesFilter));
                            break;
                        case EntityType.Vehicle:
                            searchList.AddRange(GetListOfVehicles(null, search, EntitiesFilter));
                            break;
                        case EntityType.User:
                            searchList.AddRange(GetListOfUsers(search));
                            break;
                        case EntityType.Group:
                            // Groups are the only asynchronous query here.
                            searchList.AddRange(await GetListOfGroups(search));
                            break;
                    }
                }

                // The flat list shows the group column so same-named entities from different
                // groups can be told apart.
                if (treeview.SearchResultsView == DataSearchTreeView.SearchResultsViewType.SearchResultsList)
                {
                    ChangeColumnVisibility(_treeGroupColumn, true);
                    treeview.TreeListView.SetObjects(searchList);
                }
                else if (treeview.SearchResultsView == DataSearchTreeView.SearchResultsViewType.SearchResultsTree)
                {
                    // Tree mode hides the group column because the tree position shows the group,
                    // and expands everything so all hits are visible.
                    ChangeColumnVisibility(_treeGroupColumn, false);
                    SetSearchRootList(treeview, searchList);
                    treeview.TreeListView.ExpandAll();
                }
            }
        }

        private void ClearSearchLists()
        {
            rootListOfGroupsSearch.Clear();
            listOfGroupsSearch.Clear();
            listOfEntitiesSearch.Clear();
        }

        private void ChangeColumnVisibility(OLVColumn column, bool visible)
        {
            // RebuildColumns is what makes the IsVisible change take effect.
            column.IsVisible = visible;

            dataSearchTreeView1.TreeListView.RebuildColumns();
        }

        private void SetupSelectedItemsList()
        {
            // The panel of selected items lists names grouped by GroupName through a hidden
            // zero-width column, with checkboxes.
            var olv = dataSearchTreeView1.SelectedObjectsListView;

            var nameColumn = new OLVColumn
            {
                Name = "Name",
                AspectName = "Value",
                Text = TextResources.GetText(1812, "Name"),
                FillsFreeSpace = true
            };
            olv.Columns.Add(nameColumn);

            var groupColumn = new OLVColumn
            {
                Name = "GroupName",
                AspectName = "GroupName",
                Text = "GroupName",
                IsVisible = false,
                Width = 0
            };
            olv.Columns.Add(groupColumn);

            olv.AlwaysGroupByColumn = groupColumn;
            olv.CheckBoxes = true;
        }

        private async Task SetData()
        {
            // Replaces the whole group list, then rebuilds the roots so expansion sees the new
            // groups.
            listOfGroups = await GroupFilter.GetGroupFilterAsync(null, true);
            SetRootList(dataSearchTreeView1);
        }

        private static async Task<List<EntityFilter>> GetListOfGroups(string searchQuery = null)
        {
            // UserId and ConnectionString come from the static MainProperties import; the
            // connection is disposed once the awaited query completes.
            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
                return await GroupItemSet.GetGroupFilterAsync(UserId, null, wrapper.Connection, searchQuery: searchQuery);
        }

        private static List<EntityFilter> GetListOfUsers(string searchQuery = null)
        {
            var groupName = TextResources.GetText(581, "Benutzer");
            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
            {
                // Every user's GroupName is overwritten with the localized users label, so users
                // are grouped under that one heading in the selected list and shown with it in
                // tooltips.
                var list = UserSet.GetFilter(UserId, null, wrapper.Connection, searchQuery);
                // cambiar el nombre del grupo para que sea usuario
                list.ForEach(x => x.GroupName = groupName);
                return list;
            }
        }

        private static List<EntityFilter> GetListOfDrivers(EntityFilter group = null, string searchQuery = null, FilterCondition filter = null)
        {
            // " 1=1 " lets each optional condition start with AND; e.g. group 5 with a filter
            // condition c yields " 1=1  AND groupid = 5 AND c".
            var where = " 1=1 ";
            if(group != null)
            {
                where += $" AND groupid = {group.GroupId}";
            }

            // The filter condition is added only when the filter is non-null, not empty and has a
            // non-empty SqlCondition.
            if (filter?.IsFilterEmpty == false && !string.IsNullOrEmpty(filter.SqlCondition))
            {
                where += $" AND {filter.SqlCondition}";
            }

            // Inactive drivers are excluded when there is no filter.
            var includeInactive = filter?.IncludeInactive ?? false;
            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
                return DriverItemSet.GetFilter(UserId, where, null, EntityFilter.FilterOptions.None, wrapper.Connection, searchColumn: searchQuery, includeInactive: includeInactive);
        }

        /// <summary>
        /// Same where-clause rules as drivers, but no inactive flag is passed to the vehicle query.
        /// </summary>
        public static List<EntityFilter> GetListOfVehicles(EntityFilter group = null, string searchQuery = null, FilterCondition filter = null)
        {
            var where = " 1=1 ";
            if (group != null)
            {
                where += $" AND groupid = {group.GroupId}";
            }

            if (filter?.IsFilterEmpty == false && !string.IsNullOrEmpty(filter.SqlCondition))
            {
                where += $" AND {filter.SqlCondition}";
            }

            using (var wrapper = new SqlConnectionWrapper(ConnectionString))
                return VehicleItemSet.GetFilter(UserId, where, null, EntityFilter.FilterOptions.None, wrapper.Connection, searchQuery: searchQuery);
        }

        /// <summary>
        /// Adds one root per shown type in the set's enumeration order, with a localized label;
        /// unknown types get "-". It also hides the group column, since the normal tree shows
        /// groups by position.
        /// </summary>
        public void SetRootList(DradeVik.Windows.Forms.Controls.DataSearchTreeView treeview)
        {
            rootList.Clear();
            foreach (var type in _entitiesTypesToShow)
            {
                var id = -1;
                string name;

                switch (type)
                {
                    case EntityType.Driver:
                        name = TextResources.GetText(879, "Fahrer");
                        break;
                    case EntityType.User:
                        name = TextResources.GetText(581, "Benutzer");
                        break;
                    case EntityType.Vehicle:
                        name = TextResources.GetText(526, "Fahrzeug");
                        break;
                    case EntityType.Group:
                        name = TextResources.GetText(737, "Gruppen");
                        break;
                    default:
                        name = "-";
                        break;
                }

                rootList.Add(new EntityFilter(id, name, type) { GroupId = BaseGroupId });
            }

            ChangeColumnVisibility(_treeGroupColumn, false);
            treeview.TreeListView.Roots = rootList;
        }

        /// <summary>
        /// Builds the search tree: for each hit, its group from listOfGroups plus all ancestors go
        /// into listOfGroupsSearch, and each of these groups' top-most ancestor becomes a root.
        /// E.g. a hit in group 7 whose parent is 3 with parent 0 includes groups 7 and 3 and roots
        /// the tree at 3.
        /// </summary>
        public void SetSearchRootList(DradeVik.Windows.Forms.Controls.DataSearchTreeView treeview, List<EntityFilter> searchList)
        {
            ClearSearchLists();

            listOfEntitiesSearch = searchList;

            var groupsToInclude = new HashSet<EntityFilter>();

            foreach (var vehicle in listOfEntitiesSearch)
            {
                var vehicleParent = listOfGroups.FirstOrDefault(x => x.GroupId == vehicle.GroupId);
                // Hits whose group is not in listOfGroups get no branch; only those with GroupId 0
                // appear, as roots.
                if (vehicleParent != null)
                {
                    groupsToInclude.Add(vehicleParent);

                    var ancestors = GetAncestors(vehicleParent, listOfGroups);

                    // add ascendants
                    foreach (var ascendant in ancestors)
                    {
                        if (ascendant != null)
                        {
                            groupsToInclude.Add(ascendant);
                        }
                    }
                }
            }

            listOfGroupsSearch.AddRange(groupsToInclude);

            var rootGroupsToInclude = new HashSet<EntityFilter>();

            foreach (var group in groupsToInclude)
            {
                var rootGroup = GetRootAncestor(group, listOfGroupsSearch);

                if (rootGroup != null)
                {
                    rootGroupsToInclude.Add(rootGroup);
                }
            }

            rootListOfGroupsSearch.AddRange(rootGroupsToInclude);

            foreach (var entity in searchList)
            {
                if (entity.GroupId == BaseGroupId)
                {
                    rootListOfGroupsSearch.Add(entity);
                }
            }

            treeview.TreeListView.Roots = rootListOfGroupsSearch;
        }

        /// <summary>
        /// Walks up by GroupParentId, one match per step, and stops at the first id not found in
        /// mainList; it is lazy, so nothing is searched until it is enumerated.
        /// </summary>
        public static IEnumerable<EntityFilter> GetAncestors(EntityFilter group, List<EntityFilter> mainList)
        {
            var parent = mainList.FirstOrDefault(x => x.GroupId == group.GroupParentId);

            while (parent != null)
            {
                yield return parent;
                parent = mainList.FirstOrDefault(x => x.GroupId == parent.GroupParentId);
            }
        }

        /// <summary>
        /// Returns the group itself when its parent is 0 or null; otherwise climbs until a parent
        /// whose own parent is 0 or null, or until no parent is found, returning the last group
        /// reached. E.g. 7 to 3 to 0 returns 3.
        /// </summary>
        public static EntityFilter GetRootAncestor(EntityFilter group, List<EntityFilter> mainList)
        {
            EntityFilter previousParent;

            if (group.GroupParentId == BaseGroupId || group.GroupParentId == null)
            {
                return group;
            }

            previousParent = group;
            while (mainList.FirstOrDefault(x => x.GroupId == previousParent.GroupParentId) is EntityFilter parent)
            {
                previousParent = parent;
                if (parent.GroupParentId == BaseGroupId || parent.GroupParentId == null)
                {
                    break;
                }
            }
            return previousParent;
        }

        /// <summary>
        /// Wired to the inner view's Load event; it is async void because an event handler must
        /// return void, so errors from SetData are not returned to any caller.
        /// </summary>
        private async void Control_Load(object sender, EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }            
            await SetData();
        }
    }
}
