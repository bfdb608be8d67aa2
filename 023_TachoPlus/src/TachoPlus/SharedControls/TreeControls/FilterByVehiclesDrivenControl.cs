/*
 * Shows groups and their vehicles as a tree that loads on demand and can be searched, and exposes
 * which vehicles the user selected. On Load, SetData reads every group and the vehicles of the
 * group whose Key equals BaseGroupId, then SetRootList makes the top-level groups and the
 * base-group vehicles the tree roots. Expanding a group calls TreeNodeChildrenGetter, which
 * queries that group's vehicles once and caches them in listOfVehicles. A search replaces the
 * roots with either a flat list of matching vehicles or a pruned tree of the matches and their
 * ancestor groups, kept in the three search lists until the search is cleared. TreeItemRenderer
 * draws group rows in bold.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Queries;
using DradeVik.Windows.Forms.Controls;
using TachoPlus.Properties;
using GaltaFen.DataContract;

#endregion

namespace TachoPlus.SharedControls.TreeControls;

public partial class FilterByVehiclesDrivenControl : UserControl
{
    /// <summary>
    /// Vehicles already fetched, both by SetData and by each group's first expansion; once a
    /// group's HasChildrenLoaded is set, its children are read from here instead of the database.
    /// </summary>
    private List<EntityFilter> listOfVehicles;
    /// <summary>
    /// Objects given to the tree as Roots outside a search; SetRootList refills it in place, so it
    /// holds both groups and base-group vehicles.
    /// </summary>
    private List<EntityFilter> rootListOfGroups;
    /// <summary>
    /// All groups, assigned only in SetData; it must be set before SetRootList, SetSearchRootList
    /// or any group expansion runs.
    /// </summary>
    private List<EntityFilter> listOfGroups;
    /// <summary>
    /// During a search, every group that holds a match plus all of that group's ancestors, so the
    /// results can be shown as a tree.
    /// </summary>
    private List<EntityFilter>? listOfGroupsSearch;
    private List<EntityFilter>? listOfVehiclesSearch;
    private List<EntityFilter>? rootListOfGroupsSearch;
    

    private OLVColumn _treeNameColumn;
    private OLVColumn? _treeGroupColumn;
    /// <summary>
    /// A vehicle whose GroupId equals this is shown at root level, and a GroupParentId equal to it
    /// ends the climb in GetRootAncestor.
    /// </summary>
    private const long BaseGroupId = 0;

    /// <summary>
    /// Lista de elementos seleccionados
    /// </summary>
    [Browsable(false)]
    public List<EntityFilter>? SelectedItems
    {
        get
        {
            // The designer gets null instead of a selection, so callers must allow for null.
            if (DesignMode) return null;
            return dataSearchTreeView1.SelectedObjects.Cast<EntityFilter>().ToList();
        }
        set
        {
            // Assigning null clears the selection by setting an empty list.
            if (value != null)
                dataSearchTreeView1.SelectedObjects = value.Cast<object>().ToList();
            else
                dataSearchTreeView1.SelectedObjects = [];
        }
    }

    /// <summary>
    /// Extra condition added to every vehicle query this control runs; GetListOfVehicles appends
    /// its SqlCondition only when IsFilterEmpty is false.
    /// </summary>
    public FilterCondition? VehiclesFilter { get; set; }

    /// <summary>
    /// Indica si se mostrarán los controles de seleccionar elementos con checkboxes
    /// </summary>
    public bool ShowSelectControls
    {
        get => dataSearchTreeView1.ShowSelectControls;
        set => dataSearchTreeView1.ShowSelectControls = value;
    }
    
    /// <summary>
    /// Indica la vista de los resultados de las búsquedas: Arbol de elementos filtrados o Lista simple de resultados ( con la ruta ). Por defecto utiliza la vista de Arbol.
    /// </summary>
    public DataSearchTreeView.SearchResultsViewType SearchResultsView
    {
        get => dataSearchTreeView1.SearchResultsView;
        set => dataSearchTreeView1.SearchResultsView = value;
    }

    public FilterByVehiclesDrivenControl()
    {
        InitializeComponent();
        VehiclesFilter = new FilterCondition(true);
        rootListOfGroups = [];
        listOfVehicles = [];
        rootListOfGroupsSearch = [];
        listOfGroupsSearch = [];
        listOfVehiclesSearch = [];
        // Tree setup is skipped in the designer; data is not read here but in the Load handler.
        if (DesignMode) return;

        SetupTree();
        SetupSelectedItemsList();
    }

    /// <summary>
    /// Marca o desmarca todos los elementos del arbol
    /// </summary>
    /// <param name="check"></param>
    public void CheckUncheckAll(bool check)
    {
        dataSearchTreeView1.CheckUncheckItems(check);
    }
    
    /// <summary>
    /// Restablece la lista a los valores iniciales
    /// </summary>
    public void ResetList()
    {
        // Before the handle exists nothing is reloaded, because the Load handler does the first
        // SetData. Search lists are emptied first, then groups and base vehicles are read again
        // and the roots rebuilt.
        if(this.IsHandleCreated)
        {
            ClearSearchLists();
            SetData();
        }
    }

    private void SetupTree()
    {
        ShowSelectControls = false;
        var tree = dataSearchTreeView1.TreeListView;
        tree.OwnerDraw = true;
        tree.UseFiltering = true;
        tree.ShowImagesOnSubItems = true;
        tree.UseWaitCursorWhenExpanding = true;

        _treeNameColumn = new OLVColumn
        {
            Name = "Name",
            AspectName = "Value",
            Text = TextResources.GetText(1812, "Name"),
            FillsFreeSpace = true,
            UseFiltering = false,
        };
        _treeNameColumn.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        // Group rows show GroupName and all other rows show Value; objects that are not
        // EntityFilter show empty text.
        _treeNameColumn.AspectGetter = rowObject => rowObject is EntityFilter filterEntity ? filterEntity.Type == EntityType.Group ? filterEntity.GroupName : filterEntity.Value : "";
        tree.TreeColumnRenderer = new TreeItemRenderer();
        _treeNameColumn.ImageGetter = ImageGetter;
        tree.AllColumns.Add(_treeNameColumn);

        _treeGroupColumn = new OLVColumn
        {
            Name = "GroupName",
            AspectName = "GroupName",
            Text = TextResources.GetText(361, "Gruppe"),
            FillsFreeSpace = true,
            UseFiltering = false,
            IsVisible = false,
        };
        _treeGroupColumn.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        // Hidden except in list-style search results, where it shows each vehicle's group; it is
        // blank for groups, and the cast expects every row to be an EntityFilter.
        _treeGroupColumn.AspectGetter = (x) =>
        {
            var entityFilter = (EntityFilter)x;
            return entityFilter.Type != EntityType.Group ? entityFilter.GroupName : "";
        };
        tree.AllColumns.Add(_treeGroupColumn);

        tree.FilterMenuBuildStrategy.MaxObjectsToConsider = 100;
        tree.SelectColumnsOnRightClick = true;
        tree.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.InlineMenu;
        tree.ShowItemToolTips = true;
        tree.CellToolTipShowing += (sender, args) =>
        {
            // Vehicle tooltips take the form "Value [GroupName]"; group rows keep the default
            // text.
            if ( args.Model is EntityFilter { Type: not EntityType.Group } entity)
            {
                args.Text = entity.Value + " [" + entity.GroupName + "]";
            }
        };

        tree.RebuildColumns();

        // Only groups get an expander; the cast expects every row to be an EntityFilter.
        tree.CanExpandGetter = (x) => ((EntityFilter)x).Type == EntityType.Group;

        tree.ChildrenGetter = TreeNodeChildrenGetter;

        // Groups can never be selected; only vehicles and objects that are not EntityFilter can.
        dataSearchTreeView1.CanObjectBeSelectedFunc = (x) => x is not EntityFilter  || ((EntityFilter)x).Type != EntityType.Group;
        dataSearchTreeView1.SearchAction = SearchAction;
        // Selected objects are matched by Key and Type rather than by reference, so newly read
        // objects with the same key still count as selected.
        dataSearchTreeView1.ObjectEqualsFunc = ObjectEqualsFunc;
    }

    private bool ObjectEqualsFunc(object first, object second)
    {
        var firstFilter = first as EntityFilter;
        var secondFilter = second as EntityFilter;
        // Both must be EntityFilter; for example, a group and a vehicle that both have Key 5 are
        // not equal because their Type differs.
        return secondFilter != null && firstFilter != null && firstFilter.Key == secondFilter.Key && firstFilter.Type == secondFilter.Type;
    }

    private object ImageGetter(object rowObject)
    {
        var filterItem = rowObject as EntityFilter;
        Bitmap image = null;
        if (filterItem != null)
        {
            // Any type not listed here gets no image, and null is returned.
            switch (filterItem.Type)
            {
                case EntityType.Group:
                    image = ResourceTPlusV3.ordner_zu_16;
                    break;
                case EntityType.Driver:
                    image = ResourceTPlusV3.fahrer_16;
                    break;
                case EntityType.Vehicle:
                    image = ResourceTPlusV3.fahrzeug_16;
                    break;
                case EntityType.User:
                    image = ResourceTPlusV3.benutzer_20;
                    break;
            }
        }

        return image;
    }

    private IEnumerable<EntityFilter> TreeNodeChildrenGetter(object model)
    {
        var entity = model as EntityFilter;

        var list = new List<EntityFilter>();

        if (entity is { Type: EntityType.Group })
        {
            // While the tree view reports filtering, children come only from the search lists:
            // subgroups whose GroupParentId is this GroupId, then matched vehicles in this group.
            // No query is run.
            if (dataSearchTreeView1.IsFiltering)
            {
                list = listOfGroupsSearch.FindAll(gr => gr.GroupParentId == entity.GroupId);
                list.AddRange(listOfVehiclesSearch.FindAll(entityFilter => entityFilter.GroupId == entity.GroupId));
            }
            else
            {
                list = listOfGroups.FindAll(gr => gr.GroupParentId == entity.GroupId);
                if (entity.HasChildrenLoaded)
                {
                    list.AddRange(listOfVehicles.FindAll(entityFilter => entityFilter.GroupId == entity.GroupId));
                }
                else
                {
                    // On the first expansion, this group's vehicles are queried with
                    // VehiclesFilter and added to the cache. The group is then marked loaded, so
                    // later expansions read the cache.
                    var vehicles = GetListOfVehicles(entity, null, VehiclesFilter);
                    listOfVehicles.AddRange(vehicles);
                    list.AddRange(vehicles);
                    entity.HasChildrenLoaded = true;
                }
            }
        }

        return list;
    }

    private async Task SearchAction(DataSearchTreeView treeview, string search)
    {
        // A null search means the search was cleared: the normal roots return, the tree collapses
        // and the search lists are emptied.
        if (search == null)
        {
            SetRootList(treeview);
            treeview.TreeListView.CollapseAll();
            ClearSearchLists();
        }
        else
        {
            // Passing no group searches every group, but VehiclesFilter still applies.
            var entitiesVehicleItems = GetListOfVehicles(null, search, VehiclesFilter);

            if (treeview.SearchResultsView == DataSearchTreeView.SearchResultsViewType.SearchResultsList)
            {
                // List view: matching vehicles are shown flat, with the group column visible so
                // each row shows where it belongs.
                ChangeColumnVisibility(_treeGroupColumn, true);
                treeview.TreeListView.SetObjects(entitiesVehicleItems);
            }
            else
            {
                // Tree view: matches are shown under their ancestor groups, fully expanded. Any
                // other view type leaves the tree unchanged.
                if (treeview.SearchResultsView == DataSearchTreeView.SearchResultsViewType.SearchResultsTree)
                {
                    ChangeColumnVisibility(_treeGroupColumn, false);
                    SetSearchRootList(treeview, entitiesVehicleItems);
                    treeview.TreeListView.ExpandAll();
                }
            }
        }
    }

    private void ClearSearchLists()
    {
        rootListOfGroupsSearch.Clear();
        listOfGroupsSearch.Clear();
        listOfVehiclesSearch.Clear();
    }

    private void ChangeColumnVisibility(OLVColumn column,bool visible)
    {
        column.IsVisible = visible;
        // The change to IsVisible only takes effect after the columns are rebuilt.
        dataSearchTreeView1.TreeListView.RebuildColumns();
    }

    private void SetupSelectedItemsList()
    {
        var list = dataSearchTreeView1.SelectedObjectsListView;

        var columnName = new OLVColumn
        {
            Name = "Name",
            AspectName = "Value",
            Text = TextResources.GetText(1812, "Name"),
            FillsFreeSpace = true,
        };
        list.Columns.Add(columnName);

        var groupColumn = new OLVColumn
        {
            Name = "GroupName",
            AspectName = "GroupName",
            Text = "GroupName",
            IsVisible = false,
            Width = 0,
        };
        list.Columns.Add(groupColumn);

        // Selected items are grouped by GroupName through a hidden, zero-width column.
        list.AlwaysGroupByColumn = groupColumn;
        list.CheckBoxes = true;
    }

    private void SetData()
    {
        listOfGroups = GroupFilter.GetGroupFilter();
        // If no group has Key equal to BaseGroupId, root is null, no group condition is added, and
        // all vehicles passing VehiclesFilter are read.
        var root = listOfGroups.FirstOrDefault( x => x.Key == BaseGroupId );
        listOfVehicles = GetListOfVehicles(root,null,VehiclesFilter);
        SetRootList(dataSearchTreeView1);
    }

    public static List<EntityFilter> GetListOfVehicles(EntityFilter? group = null,
        string? searchQuery = null, FilterCondition? filter = null)
    {
        // For GroupId 5 and a non-empty filter, the result is " 1=1  AND groupid = 5 AND "
        // followed by filter.SqlCondition; with neither, only " 1=1 " remains.
        var condition = " 1=1 ";
        if(group!=null)
            condition += " AND groupid = " + group.GroupId;
        if (filter is { IsFilterEmpty: false })
            condition += " AND " + filter.SqlCondition;

        // The connection is disposed when the method returns, after GetFilter has built the list.
        using var sqlWrapper = new SqlConnectionWrapper(MainProperties.ConnectionString);
        return VehicleItemSet.GetFilter(MainProperties.UserId,
            condition, null, EntityFilter.FilterOptions.None, sqlWrapper.Connection, null, searchQuery);
    }

    public void SetRootList(DataSearchTreeView treeview)
    {
        rootListOfGroups.Clear();
        foreach (var group in listOfGroups)
        {
            // A group is a root if it has no parent id or if its parent id matches no GroupId in
            // listOfGroups; for example, a parent id of 9 with no group 9 makes it a root.
            if (!group.GroupParentId.HasValue ||
                !listOfGroups.Exists(gr => gr.GroupId == group.GroupParentId))
            {
                rootListOfGroups.Add(group);
            }
        }

        // Only vehicles in the base group are added as roots; others appear under their group when
        // it is expanded.
        foreach (var vehicle in listOfVehicles)
        {
            if (vehicle.GroupId == BaseGroupId)
            {
                rootListOfGroups.Add(vehicle);
            }
        }

        ChangeColumnVisibility(_treeGroupColumn, false);
        treeview.TreeListView.Roots = rootListOfGroups;
    }

    public void SetSearchRootList(DataSearchTreeView treeview, List<EntityFilter> searchList)
    {
        ClearSearchLists();
        // The list of search results itself becomes listOfVehiclesSearch.
        listOfVehiclesSearch = searchList;
        var groupsList = new HashSet<EntityFilter>();
        foreach (var vehicle in listOfVehiclesSearch)
        {
            // Each match's group and its whole ancestor chain go into a HashSet, so shared
            // ancestors are added once. For example, matches in groups 7 and 8 that are both under
            // 3, which is under 1, give {7, 3, 1, 8}.
            var group = listOfGroups.FirstOrDefault(x => x.GroupId == vehicle.GroupId);
            if (group != null)
            {
                groupsList.Add(group);
                foreach (var p in GetAncestors(group, listOfGroups))
                {
                    if (p != null)
                        groupsList.Add(p);
                }
            }
        }

        listOfGroupsSearch.AddRange(groupsList);
        var rootChild = new HashSet<EntityFilter>();
        foreach (var item in listOfGroupsSearch)
        {
            // Each collected group's top-most ancestor becomes a root, and the HashSet removes
            // duplicates; in the example above only group 1 is a root.
            var parent = GetRootAncestor(item, listOfGroupsSearch);
            if (parent != null)
            {
                rootChild.Add(parent);
            }
        }
        rootListOfGroupsSearch.AddRange(rootChild);


        // Matches in the base group have no group to sit under, so they are added as roots.
        foreach (var vehicle in searchList)
        {
            if (vehicle.GroupId == BaseGroupId)
            {
                rootListOfGroupsSearch.Add(vehicle);
            }
        }

        treeview.TreeListView.Roots = rootListOfGroupsSearch;
    }

    public static IEnumerable<EntityFilter> GetAncestors(EntityFilter group, List<EntityFilter> mainList)
    {
        // Walks up by GroupParentId lazily and yields parent, then grandparent, until a parent id
        // matches no group; for example, 7 → 3 → 1 yields 3 and then 1.
        var parent = mainList.FirstOrDefault(x => x.GroupId == group.GroupParentId);
        while (parent != null)
        {
            yield return parent;
            parent = mainList.FirstOrDefault(x => x.GroupId == parent.GroupParentId);

        }
    }

    public static EntityFilter? GetRootAncestor(EntityFilter group, List<EntityFilter> mainList)
    {
        // A group with no parent, or whose parent is the base group, is its own root.
        if (group.GroupParentId == BaseGroupId || group.GroupParentId == null)
        {
            return group;
        }

        var previousParent = group;
        // Climbs while the parent is found in mainList and stops after a parent whose own parent
        // is base or null. If the next parent is missing, the last group reached is returned. For
        // example, 7 (parent 3), 3 (parent 1) and 1 (parent 0) return 1.
        while (mainList.FirstOrDefault(x => x.GroupId == previousParent.GroupParentId) is { } parent)
        {
            previousParent = parent;
            if (parent.GroupParentId == BaseGroupId || parent.GroupParentId == null)
            {
                break;
            }
        }

        return previousParent;
    }

    private void FilterByVehiclesDrivenControl_Load(object sender, EventArgs e)
    {
        // Data is read on Load and not in the constructor; the designer skips it.
        if (DesignMode) return;
        SetData();
    }
}

/// <summary>
/// Renders the tree column with a bold font for group rows and the cell's normal font for all other
/// rows.
/// </summary>
public class TreeItemRenderer : DradeVik.Windows.Forms.Controls.TreeListView.TreeRenderer
{
    public Font GroupFont { get; set; }
    public Font ItemFont { get; set; }
    
    /// <summary>
    /// Prepare the renderer prior to a redraw.
    /// </summary>
    /// <param name="e">The event</param>
    /// <param name="cellBounds">The bounds of the cell's contents. This excludes grid lines, padding, etc</param>
    /// <param name="model">The data source for the renderer</param>
    /// <remarks>This must set at least the Font property so that the renderer knows how to measure/render its contents.</remarks>
    public override void ConfigureSubItem(DrawListViewSubItemEventArgs e, Rectangle cellBounds, object model)
    {
        base.ConfigureSubItem(e, cellBounds, model);
        // Both fonts are created once, from the first cell configured, and reused for every later
        // cell; the cast expects the model to be an EntityFilter.
        ItemFont ??= SubItem.Font;
        GroupFont ??= new Font(SubItem.Font, FontStyle.Bold);
        SubItem.Font = ((EntityFilter)model).Type == EntityType.Group ? GroupFont : ItemFont;
    }

}
