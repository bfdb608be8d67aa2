/*
 * Helpers that give entity-tree controls their type icons and open a modal picker for one entity
 * type. SelectNewEntities configures an EntitiesTreeForm before showing it: selection limit,
 * preselection, group rule, optional filter and a single visible tab. It returns the chosen
 * entities only when the dialog ends with OK.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DradeVik.Tplus.Entities;
using DradeVik.Resources;
using DradeVik.Tplus.Utils;
using TachoPlus.Properties;
using TachoPlus.Licensing;
using TachoPlus.SharedControls.TreeControls;
using GaltaFen.DataContract;

namespace TachoPlus.SharedControls
{
    public class EntitiesControlsUtils
    {
        public static Bitmap GetEntityTypeImage(EntityType entityType)
        {
            Bitmap image = null;
            // Any type other than group, driver, vehicle or user yields null, so callers must
            // handle a missing image.
            switch (entityType)
            {
                case EntityType.Group:
                    image = DradeVik.Resources.ResourceTPlusV3.gruppe_20;
                    break;
                case EntityType.Driver:
                    image = DradeVik.Resources.ResourceTPlusV3.fahrer_20;
                    break;
                case EntityType.Vehicle:
                    image = DradeVik.Resources.ResourceTPlusV3.fahrzeug_16;
                    break;
                case EntityType.User:
                    image = DradeVik.Resources.ResourceTPlusV3.benutzer_20;
                    break;
                default:
                    image = null;
                    break;
            }
            return image;
        }

        public static List<EntityFilter> SelectNewEntities(EntityType entityType, List<EntityFilter> currentList, IWin32Window owner, FilterCondition filterCondition = null, int? maxNumberOfSelectedEntities = null)
        {
            EntitiesTreeForm entityTreeForm = new EntitiesTreeForm
            {
                StartPosition = FormStartPosition.CenterParent
            };
            entityTreeForm.SetFullRowSelect(true);
            // With a selection limit, group pickers also hide the groups-selection panel of group
            // entities.
            if (maxNumberOfSelectedEntities.HasValue)
            {
                entityTreeForm.SetMaxNumberOfSelectedItems(maxNumberOfSelectedEntities);
                if (entityType == EntityType.Group)
                    entityTreeForm.ShowGroupsSelectionPanelOfGroupsEntities = false;
            }
            // Entities already in currentList start out selected in the tree.
            entityTreeForm.SetEntitiesSelectedForType(entityType, currentList);

            if (entityType == EntityType.Group)
            {
                // Only groups with a positive key can be picked, which excludes key-0 entries such
                // as the "all" item.
                entityTreeForm.CanGroupBeSelectedFunc = x => x is EntityFilter i && i.Key > 0;
            }

            // The filter condition is applied only to driver or vehicle pickers. For other types
            // it is ignored.
            if (filterCondition != null)
            {
                if (entityType == EntityType.Driver)
                {
                    entityTreeForm.DriversFilterCondition = filterCondition;
                }
                else if (entityType == EntityType.Vehicle)
                {
                    entityTreeForm.VehiclesFilterCondition = filterCondition;
                }
            }

            // Hides every tab except the requested type's, so only that type can be picked.
            foreach (EntityType t in EnumUtils.GetValues<EntityType>())
                entityTreeForm.SetEntityTabVisible(t, t == entityType);

            entityTreeForm.StartPosition = FormStartPosition.CenterParent;
            // Any result other than OK returns null rather than a list, so callers must check for
            // null before using the selection.
            if (entityTreeForm.ShowDialog(owner) == DialogResult.OK)
            {
                return entityTreeForm.EntitiesSelected;
            }
            return null;
        }
    }
}
