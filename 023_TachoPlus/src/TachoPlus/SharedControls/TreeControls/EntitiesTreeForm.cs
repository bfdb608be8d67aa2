/*
 * Works as a tabbed dialog that lets the user pick drivers, vehicles, users and groups, each tab
 * holding its own EntitiesTreeControl. The constructor limits each tree to one entity type and
 * sets the tab icons. Most public members pass settings straight through to one tree or to all
 * four: filters, selection limits, selectability predicates and full-row selection. Callers set
 * these before showing the form and read the result through EntitiesSelected or
 * GetEntitiesSelectedForType. The OK and Cancel buttons set DialogResult and close the form.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using GaltaFen.DataContract;
using DradeVik.Tplus.Entities;


namespace TachoPlus.SharedControls.TreeControls
{
    public partial class EntitiesTreeForm : Form
    {
        public EntitiesTreeForm()
        {
            InitializeComponent();

            // The designer loads each tree's type set from resources, so these assignments must
            // come after InitializeComponent. They replace those sets so that each tab shows
            // exactly one entity type.
            entitiesTreeControlDrivers.EntitiesTypesToShow = new HashSet<EntityType>() { EntityType.Driver };
            entitiesTreeControlVehicles.EntitiesTypesToShow = new HashSet<EntityType>() { EntityType.Vehicle };
            entitiesTreeControlUsers.EntitiesTypesToShow = new HashSet<EntityType>() { EntityType.User };
            entitiesTreeControlGroups.EntitiesTypesToShow = new HashSet<EntityType>() { EntityType.Group };

            SetTabIcons();
        }
        public GaltaFen.DataContract.EntityFilter Group
        {
            set
            {
                // The current list is read, extended and assigned back so that the tree's
                // SelectedItems setter runs. The value is added to any existing group selection,
                // not put in its place.
                var currentSelection = entitiesTreeControlGroups.SelectedItems;
                currentSelection.Add(value);
                entitiesTreeControlGroups.SelectedItems = currentSelection;
            }
        }

        /// <summary>
        /// Only the driver and vehicle trees get a filter condition; both properties read and write
        /// the tree's EntitiesFilter directly.
        /// </summary>
        public FilterCondition DriversFilterCondition
        {
            get { return entitiesTreeControlDrivers.EntitiesFilter; }
            set { entitiesTreeControlDrivers.EntitiesFilter = value; }
        }
        public FilterCondition VehiclesFilterCondition
        {
            get { return entitiesTreeControlVehicles.EntitiesFilter; }
            set { entitiesTreeControlVehicles.EntitiesFilter = value; }
        }

        /// <summary>
        /// Builds a new list on every get, in tab order: drivers, vehicles, users, groups. For
        /// example, two selected drivers and one selected group give three items with the group
        /// last. Changing the returned list does not change any tree's selection.
        /// </summary>
        public List<GaltaFen.DataContract.EntityFilter> EntitiesSelected
        {
            get
            {
                List<GaltaFen.DataContract.EntityFilter> list = new List<GaltaFen.DataContract.EntityFilter>();
                list.AddRange(entitiesTreeControlDrivers.SelectedItems);
                list.AddRange(entitiesTreeControlVehicles.SelectedItems);
                list.AddRange(entitiesTreeControlUsers.SelectedItems);
                list.AddRange(entitiesTreeControlGroups.SelectedItems);
                return list;
            }
        }

        /// <summary>
        /// Each of the four limits below reads and writes MaxNumberOfSelectedItems on one tree
        /// only; SetMaxNumberOfSelectedItems sets all four at once.
        /// </summary>
        public int? MaxMaxNumberOfSelectedDrivers
        {
            get { return entitiesTreeControlDrivers.MaxNumberOfSelectedItems; }
            set { entitiesTreeControlDrivers.MaxNumberOfSelectedItems = value; }
        }

        public int? MaxMaxNumberOfSelectedVehicles
        {
            get { return entitiesTreeControlVehicles.MaxNumberOfSelectedItems; }
            set { entitiesTreeControlVehicles.MaxNumberOfSelectedItems = value; }
        }

        public int? MaxMaxNumberOfSelectedUsers
        {
            get { return entitiesTreeControlUsers.MaxNumberOfSelectedItems; }
            set { entitiesTreeControlUsers.MaxNumberOfSelectedItems = value; }
        }

        public int? MaxMaxNumberOfSelectedGroups
        {
            get { return entitiesTreeControlGroups.MaxNumberOfSelectedItems; }
            set { entitiesTreeControlGroups.MaxNumberOfSelectedItems = value; }
        }

        /// <summary>
        /// Each predicate is handed to one tree's CanObjectBeSelectedFunc, which receives the
        /// candidate as a plain object.
        /// </summary>
        public Func<object, bool> CanUserBeSelectedFunc
        {
            get { return entitiesTreeControlUsers.CanObjectBeSelectedFunc; }
            set { entitiesTreeControlUsers.CanObjectBeSelectedFunc = value; }
        }
        public Func<object, bool> CanVehicleBeSelectedFunc
        {
            get { return entitiesTreeControlVehicles.CanObjectBeSelectedFunc; }
            set { entitiesTreeControlVehicles.CanObjectBeSelectedFunc = value; }
        }
        public Func<object, bool> CanDriverBeSelectedFunc
        {
            get { return entitiesTreeControlDrivers.CanObjectBeSelectedFunc; }
            set { entitiesTreeControlDrivers.CanObjectBeSelectedFunc = value; }
        }
        public Func<object, bool> CanGroupBeSelectedFunc
        {
            get { return entitiesTreeControlGroups.CanObjectBeSelectedFunc; }
            set { entitiesTreeControlGroups.CanObjectBeSelectedFunc = value; }
        }

        /// <summary>
        /// Applies only to the groups tree; the other trees keep their own setting.
        /// </summary>
        public bool ShowGroupsSelectionPanelOfGroupsEntities
        {
            get { return entitiesTreeControlGroups.ShowGroupsSelectionPanel; }
            set { entitiesTreeControlGroups.ShowGroupsSelectionPanel = value; }
        }


        public void SetMaxNumberOfSelectedItems(int? num)
        {
            // The chained assignment gives the same limit, or null, to every tree.
            MaxMaxNumberOfSelectedGroups = MaxMaxNumberOfSelectedVehicles =
                MaxMaxNumberOfSelectedUsers = MaxMaxNumberOfSelectedDrivers = num;
            // With a limit in place, checking a parent no longer checks its children in any tree.
            // A null limit leaves that option as it was and does not turn it back on.
            if (num.HasValue)
            {
                entitiesTreeControlGroups.CheckChildrenWhenParentIsChecked =
                entitiesTreeControlDrivers.CheckChildrenWhenParentIsChecked =
                entitiesTreeControlVehicles.CheckChildrenWhenParentIsChecked =
                entitiesTreeControlUsers.CheckChildrenWhenParentIsChecked = false;
            }
        }

        /// <summary>
        /// Applies the same full-row selection setting to all four trees.
        /// </summary>
        public void SetFullRowSelect(bool fullRowSelect)
        {
            entitiesTreeControlDrivers.FullRowSelect = fullRowSelect;
            entitiesTreeControlVehicles.FullRowSelect = fullRowSelect;
            entitiesTreeControlUsers.FullRowSelect = fullRowSelect;
            entitiesTreeControlGroups.FullRowSelect = fullRowSelect;
        }

        /// <summary>
        /// Picks the tab and tree that match the type and passes them to the private overload. Any
        /// other EntityType value does nothing.
        /// </summary>
        public void SetEntityTabVisible(EntityType type, bool isVisible)
        {
            switch (type)
            {
                case EntityType.Driver:
                    SetEntityTabVisible(tabPageDrivers, entitiesTreeControlDrivers, type, isVisible);
                    break;
                case EntityType.Vehicle:
                    SetEntityTabVisible(tabPageVehicles, entitiesTreeControlVehicles, type, isVisible);
                    break;
                case EntityType.Group:
                    SetEntityTabVisible(tabPageGroups, entitiesTreeControlGroups, type, isVisible);
                    break;
                case EntityType.User:
                    SetEntityTabVisible(tabPageUsers, entitiesTreeControlUsers, type, isVisible);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Any type without a tab leaves the current tab selected.
        /// </summary>
        public void SelectTab(EntityType type)
        {
            switch (type)
            {
                case EntityType.Driver:
                    tabControlEntities.SelectedTab = tabPageDrivers;
                    break;
                case EntityType.Vehicle:
                    tabControlEntities.SelectedTab = tabPageVehicles;
                    break;
                case EntityType.Group:
                    tabControlEntities.SelectedTab = tabPageGroups;
                    break;
                case EntityType.User:
                    tabControlEntities.SelectedTab = tabPageUsers;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Showing a tab resets its tree's type set, in place, to the one given type; it does not
        /// add a removed page back. Hiding a tab removes the page from the tab control. After that,
        /// calling this again with true does not restore the tab.
        /// </summary>
        private void SetEntityTabVisible(TabPage page, EntitiesTreeControl entitiesTree, EntityType type, bool isVisible)
        {
            if (isVisible)
            {
                entitiesTree.EntitiesTypesToShow.Clear();
                entitiesTree.EntitiesTypesToShow.Add(type);
            }
            else
                this.tabControlEntities.TabPages.Remove(page);
        }

        private void SetTabIcons()
        {
            // Images are stored under string keys, and each tab refers to its image by key, so the
            // order in which they are added does not matter.
            System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
            imageList.Images.Add("driver", EntitiesControlsUtils.GetEntityTypeImage(EntityType.Driver));
            imageList.Images.Add("vehicle", EntitiesControlsUtils.GetEntityTypeImage(EntityType.Vehicle));
            imageList.Images.Add("user", EntitiesControlsUtils.GetEntityTypeImage(EntityType.User));
            imageList.Images.Add("group", EntitiesControlsUtils.GetEntityTypeImage(EntityType.Group));

            tabControlEntities.ImageList = imageList;
            // The form owns this ImageList and disposes it together with itself.
            this.Disposed += (sender, e) => imageList.Dispose();

            tabPageDrivers.ImageKey = "driver";
            tabPageVehicles.ImageKey = "vehicle";
            tabPageUsers.ImageKey = "user";
            tabPageGroups.ImageKey = "group";
        }

        #region extra filters to select

        /// <summary>
        /// Replaces the whole selection of the tree that matches the type. Any other type is
        /// ignored.
        /// </summary>
        public void SetEntitiesSelectedForType(EntityType type, List<GaltaFen.DataContract.EntityFilter> list)
        {
            switch (type)
            {
                case EntityType.Driver:
                    entitiesTreeControlDrivers.SelectedItems = list;
                    break;
                case EntityType.Vehicle:
                    entitiesTreeControlVehicles.SelectedItems = list;
                    break;
                case EntityType.Group:
                    entitiesTreeControlGroups.SelectedItems = list;
                    break;
                case EntityType.User:
                    entitiesTreeControlUsers.SelectedItems = list;
                    break;
                default:
                    break;
            }
        }

        public List<GaltaFen.DataContract.EntityFilter> GetEntitiesSelectedForType(EntityType type)
        {
            // Starting with an empty list means an unmatched type returns an empty list instead of
            // null. A matched type returns the tree's SelectedItems as is, with no copy made here.
            List<GaltaFen.DataContract.EntityFilter> list = new List<GaltaFen.DataContract.EntityFilter>();
            switch (type)
            {
                case EntityType.Driver:
                    list = entitiesTreeControlDrivers.SelectedItems;
                    break;
                case EntityType.Vehicle:
                    list = entitiesTreeControlVehicles.SelectedItems;
                    break;
                case EntityType.Group:
                    list = entitiesTreeControlGroups.SelectedItems;
                    break;
                case EntityType.User:
                    list = entitiesTreeControlUsers.SelectedItems;
                    break;
                default:
                    break;
            }
            return list;
        }
        #endregion

        #region Event Handlers
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The OK button has no DialogResult in the designer, so the result is set here before
            // the form closes.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            // The designer already gives this button DialogResult.Cancel and makes it the form's
            // CancelButton. The handler sets the same result and closes the form explicitly.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

    }
}
