/*
 * Builds driver selection lists and saves drivers for the shared controls. GetDriversEntityFilter
 * scopes the query to a parent group and then goes through the GetFilter overloads. Those
 * overloads merge an extra filter condition, fill in the default connection and user, and either
 * query drivers or return a single licence-warning entry when active drivers exceed the licence.
 * Afterwards, runs of equal names can be numbered. SaveDriver checks the modify role before
 * handing the driver to the data store service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using TachoPlus.Properties;
using TachoPlus.Licensing;
using GaltaFen.DataContract;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Utils;
using Driver = DradeVik.Tplus.Entities.Org.Driver;

namespace TachoPlus.SharedControls
{
    public class DriverFilter
    {
        public static List<EntityFilter> GetDriversEntityFilter(EntityFilter parentGroup, FilterCondition filterCondition, bool includeAllItem, bool enumerateEqualNames)
        {
            // Without a parent group the condition "1=1" matches every row. The licence warning
            // text is null for the web service, so GetFilter skips the licence check there.
            var driversFilter = GetFilter(
                new FilterCondition(true) { SqlCondition = parentGroup?.SqlCondition ?? "1=1" },
                includeAllItem ? DradeVik.Resources.TextResources.GetText(1817, "Alle") : null,
                MainProperties.IfWebservice ? null : DradeVik.Resources.TextResources.GetText(1818, "Anz. aktive Fahrer übersteigt Lizenz"),
                filterCondition);

            // Numbering needs at least two entries; with fewer the list is returned
            // unchanged.
            if (enumerateEqualNames && driversFilter.Count > 1)
            {
                // equalCount is the length of the current run of equal names, so index i -
                // (equalCount + 1) reaches back to the run's first entry, which keeps its
                // unnumbered name. Example: Meier, Meier, Meier, Huber becomes Meier, Meier (1),
                // Meier (2), Huber. Only adjacent duplicates are numbered.
                int equalCount = 0;
                for (int i = 1; i < driversFilter.Count; i++)
                {
                    if (driversFilter[i].Value.Equals(driversFilter[i - (equalCount + 1)].Value))
                    {
                        driversFilter[i].Value = String.Format("{0} ({1})", driversFilter[i].Value, ++equalCount);
                    }
                    else
                    {
                        equalCount = 0;
                    }
                }
            }
            return driversFilter;
        }

        public static List<EntityFilter> GetFilter(FilterCondition cond, String allName, string nolicName, FilterCondition filterCondition = null)
        {
            return GetFilter(cond, allName, nolicName, filterCondition, false, false);
        }

        public static List<EntityFilter> GetFilter(FilterCondition cond, String allName, string nolicName, FilterCondition filterCondition, bool skipMirrored, bool includeInactive)
        {
            // A null cond becomes a new FilterCondition(true) so the emptiness checks below can
            // run.
            if (cond == null) cond = new FilterCondition(true);
            // The extra condition is merged when both conditions are non-empty. An empty cond
            // is replaced by filterCondition, VehiclesIds included.
            if (!cond.IsFilterEmpty && filterCondition?.IsFilterEmpty == false)
            {
                // This writes into the cond object that was passed in, so a caller that reuses it
                // sees the merged condition.
                cond.SqlCondition = StringUtils.GetInclusiveCondition(cond.SqlCondition, filterCondition.SqlCondition);
                // Vehicle ids are taken from the extra condition.
                cond.VehiclesIds = filterCondition.VehiclesIds;
            }
            else if (filterCondition?.IsFilterEmpty == false)
            {
                cond = filterCondition;
            }
            return GetFilter(cond, allName, nolicName, skipMirrored, includeInactive);
        }

        public static List<EntityFilter> GetFilter(FilterCondition cond, String allName, string nolicName, bool skipMirrored, bool includeInactive = false, string connectionString = "", long userId = 0)
        {
            // An empty or whitespace connection string and a zero user id fall back to the
            // application's own settings.
            connectionString = String.IsNullOrWhiteSpace(connectionString) ? MainProperties.ConnectionString : connectionString;
            userId = userId == 0 ? MainProperties.UserId : userId;
            List<EntityFilter> filters = new List<EntityFilter>();
            using (SqlConnectionWrapper c = new SqlConnectionWrapper(connectionString))
            {
                // The licence check runs only when a warning text is given. If the active driver
                // count exceeds the licensed number, the list holds just that warning with key 0
                // and no drivers are queried.
                if (nolicName != null && DriverItemSet.ActiveDriverCount(c.Connection) > Licensing.LicenceUtils.getNumberOfDrivers())
                    filters.Add(new EntityFilter(0, nolicName));
                else
                {
                    EntityFilter.FilterOptions options = skipMirrored ? EntityFilter.FilterOptions.SkipMirrored : EntityFilter.FilterOptions.None;
                    filters = DriverItemSet.GetDriverEntityFilter(cond?.SqlCondition, includeInactive, userId, true, options, null, cond, c.Connection);
                    // The "all" entry also uses key 0 and is placed first. A null or empty allName
                    // adds nothing.
                    if (!string.IsNullOrEmpty(allName)) filters.Insert(0, new EntityFilter(0, allName));
                }
            }
            return filters;
        }

        private class EntityFilterComparer : System.Collections.IComparer
        {
            /// <summary>
            /// Orders entries by Value only when both objects are exactly EntityFilter. Subclasses
            /// and other types compare as equal (0).
            /// </summary>
            public int Compare(object x, object y)
            {
                if (x.GetType() == typeof(EntityFilter) && y.GetType() == typeof(EntityFilter))
                {
                    return ((EntityFilter)x).Value.CompareTo(((EntityFilter)y).Value);
                }
                return 0;
            }
        }

        public static async Task<Driver> SaveDriver(Driver driver)
        {
            // Without the modify-driver-data role nothing is stored, and a driver built by
            // CreateDeep(-1) is returned in place of the saved one.
            if (!Credential.CheckMsg(DradeVik.Tplus.Credentials.Role.MODIFY_DRIVER_DATA))
                return Driver.CreateDeep(-1);
            return await new DataStoreService(MainProperties.ConnectionString, true).StoreDriverAndActuator(driver);
        }
    }
}
