/*
 * Builds vehicle selection lists and saves vehicles for the shared controls. The overloads all end
 * in one GetFilter, which fills in the default connection and user and adds an extra condition's
 * SQL to the base condition. It then passes the combined SQL and the extra condition's vehicle ids
 * to the vehicle query, which also handles the optional "all" entry. SaveVehicle checks the
 * modify-vehicle role before storing.
 */
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Threading.Tasks;
using TachoPlus.Properties;
using GaltaFen.DataContract;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Utils;
using Vehicle = DradeVik.Tplus.Entities.Org.Vehicle;

namespace TachoPlus.SharedControls
{
    public class VehicleFilter
    {
        public static List<EntityFilter> GetVehiclesEntityFilter(EntityFilter parentGroup, FilterCondition filterCondition, bool includeAllItem)
        {
            // Without a parent group "1=1" matches every vehicle. Under a police-control licence
            // the list uses the current-card filter option. Unlike the driver list, no
            // licence-count check is made here.
            return GetFilter(
                parentGroup?.SqlCondition ?? "1=1",
                includeAllItem ? DradeVik.Resources.TextResources.GetText(1817, "Alle") : null,
                filterCondition,
                TachoPlus.Licensing.LicenceFlags.IsPoliceControl ? EntityFilter.FilterOptions.CurrentCardFilter : EntityFilter.FilterOptions.None,
                false);
        }

        public static List<EntityFilter> GetFilter(string cond, string allName)
        {
            // Uses no extra condition, no inactive vehicles and the default filter options.
            return GetFilter(cond, allName, null, EntityFilter.FilterOptions.None, false);
        }

        public static List<EntityFilter> GetFilter(string cond, string allName, FilterCondition filterCondition, bool includeInactive, string connectionString = "", long userId = 0)
        {
            return GetFilter(cond, allName, filterCondition, EntityFilter.FilterOptions.None, includeInactive, connectionString, userId);
        }

        public static List<EntityFilter> GetFilter(string cond, string allName, FilterCondition filterCondition, EntityFilter.FilterOptions filterOptions, bool includeInactive, string connectionString = "", long userId = 0)
        {
            connectionString = String.IsNullOrWhiteSpace(connectionString) ? MainProperties.ConnectionString : connectionString;
            userId = userId == 0 ? MainProperties.UserId : userId;
            // SQL is merged only for a non-empty extra condition, but its VehiclesIds are passed
            // on below whenever the condition is not null.
            if (filterCondition?.IsFilterEmpty == false)
                cond = StringUtils.GetInclusiveCondition(cond, filterCondition.SqlCondition);
            using (SqlConnectionWrapper c = new SqlConnectionWrapper(connectionString))
            {               
                // The connection stays open until the query returns and is disposed when the using
                // block exits.
                return DradeVik.Tplus.Queries.VehicleItemSet.GetFilter(userId, cond, allName, filterOptions, c.Connection, filterCondition?.VehiclesIds, includeInactive: includeInactive);
            }
        }

        private class EntityFilterComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                // Compares by Value only when both objects are exactly EntityFilter. Any other
                // pairing counts as equal.
                if (x.GetType() == typeof(EntityFilter) && y.GetType() == typeof(EntityFilter))
                {
                    return ((EntityFilter)x).Value.CompareTo(((EntityFilter)y).Value);
                }
                return 0;
            }
        }

        public static async Task<Vehicle> SaveVehicle(Vehicle vehicle, bool setVehicleAsInternalOnCreation)
        {
            // Without the modify-vehicle role nothing is stored, and a vehicle built by
            // CreateDeep(-1) is returned. Otherwise the internal-on-creation flag is passed
            // through to the store call.
            if (!Credential.CheckMsg(DradeVik.Tplus.Credentials.Role.MODIFY_VEHICLE))
                return Vehicle.CreateDeep(-1);
            return await new DataStoreService(MainProperties.ConnectionString, true).StoreVehicleAndEventSource(vehicle, setVehicleAsInternalOnCreation);
        }
    }
}
