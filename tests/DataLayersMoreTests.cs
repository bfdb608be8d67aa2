using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DradeVik.Windows.Forms.Controls;
using GaltaFen.DataContract;
using TachoPlus.SharedControls.TreeControls;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The jobs of the service and data layers that run without a database: picking groups in the entity tree dialog
    /// (023's EntitiesTreeForm over 008's DataSearchTreeView), whose group list is what the dialog loads from the
    /// database when shown.
    /// </summary>
    [Collection("WinForms")]
    public class DataLayersMoreTests
    {
        // Top groups 1 and 3 (parent 0), group 2 under group 1; group 0 (no group, no parent) is not a row of the tree.
        private static List<EntityFilter> Groups()
        {
            return new List<EntityFilter>
            {
                new EntityFilter(0, 0, null, "-", "", "", EntityType.Group) { GroupName = "-" },
                new EntityFilter(1, 1, 0, "Nord", "", "", EntityType.Group) { GroupName = "Nord" },
                new EntityFilter(3, 3, 0, "Sued", "", "", EntityType.Group) { GroupName = "Sued" },
                new EntityFilter(2, 2, 1, "Nord/Hafen", "", "", EntityType.Group) { GroupName = "Nord/Hafen" },
            };
        }

        private static EntitiesTreeControl GroupsTree(EntitiesTreeForm form, List<EntityFilter> groups)
        {
            var tree = (EntitiesTreeControl)typeof(EntitiesTreeForm).GetField("entitiesTreeControlGroups", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            typeof(EntitiesTreeControl).GetField("listOfGroups", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tree, groups);
            return tree;
        }

        private static DataSearchTreeView SearchTree(EntitiesTreeControl tree)
        {
            return (DataSearchTreeView)typeof(EntitiesTreeControl).GetField("dataSearchTreeView1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tree);
        }

        [Fact]
        public void GroupPickerTakesEveryGroupUnderTheCheckedTypeNodeOnce()
        {
            using (var form = new EntitiesTreeForm())
            {
                var groups = Groups();
                var tree = GroupsTree(form, groups);
                // as EntitiesControlsUtils.SelectNewEntities sets it up for groups, with group 3 already chosen
                form.SetEntitiesSelectedForType(EntityType.Group, new List<EntityFilter> { new EntityFilter(3, "Sued", EntityType.Group) });
                form.CanGroupBeSelectedFunc = x => x is EntityFilter i && i.Key > 0;

                tree.CheckUncheckAll(true);

                Assert.Equal(new long[] { 3, 1, 2 }, form.EntitiesSelected.Select(x => x.Key).ToArray());
                // the type node itself ("Gruppen", id -1) is a row of the tree but never a choice
                Assert.Equal(-1, ((EntityFilter)SearchTree(tree).TreeListView.Objects.Cast<object>().First()).Key);
            }
        }

        [Fact]
        public void GroupPickerWithALimitTakesOnlyShownRowsUpToTheLimit()
        {
            using (var form = new EntitiesTreeForm())
            {
                var tree = GroupsTree(form, Groups());
                form.SetMaxNumberOfSelectedItems(1);
                var view = SearchTree(tree);

                tree.CheckUncheckAll(true);
                Assert.Empty(form.EntitiesSelected);

                view.TreeListView.ExpandAll();
                tree.CheckUncheckAll(true);
                Assert.Equal(new long[] { 1 }, form.EntitiesSelected.Select(x => x.Key).ToArray());
            }
        }
    }
}
