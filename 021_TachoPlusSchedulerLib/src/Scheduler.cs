/*
 * Loads schedule items from the store for a date range and a set of optional filters, keeps each
 * item's rules mapped to its run times, and answers per-day questions from that map.
 * UpdateCriteria stores the range and filters and then reloads through the static
 * GetScheduleForPeriod. UpdateItem then re-checks a single loaded entry against those same stored
 * criteria, using IsItemInSchedulerCriteria and the three id checks. The day queries read only the
 * map built by the last load, so their results go stale until the criteria are reloaded or the
 * entry is updated.
 */
using DradeVik.Tplus.Factories;
using System;
using System.Collections.Generic;
using System.Linq;
using TachoPlus.Properties;
using TPlus.Wrapper.Schedule;
using GaltaFen.DataContract;

namespace TachoPlus.SchedulerLib
{
    public class Scheduler
    {
        /// <summary>
        /// One stateless comparer is shared by every instance; it makes the binary search in
        /// IsDayInDateTimeList match on calendar day only.
        /// </summary>
        private static readonly DateTimeDayComparer DateTimeDayComparer = new DateTimeDayComparer();
        public DateTime FromDateTime { get; private set; }
        public DateTime OccurrenceEndDateTime { get; private set; }

        public List<long> UserIds { get; private set; }

        public List<long> DriverIds { get; private set; }

        public List<long> VehicleIds { get; private set; }

        public long? UserId { get; private set; }
        public bool? IsActive { get; private set; }

        public bool? IsSystem { get; private set; }

        /// <summary>
        /// Maps each loaded item's rules to its run times. The day queries binary-search these
        /// lists, which only gives correct results when each list is in ascending date order.
        /// </summary>
        public Dictionary<ScheduleItemRules, List<DateTime>> DictonaryScheduleItemsTime { get; set; }
        /// <summary>
        /// Loads right away, so building a Scheduler queries the store. IsSystem is left null here,
        /// which means no system filter.
        /// </summary>
        public Scheduler(DateTime fromDateTime, DateTime toDateTime, List<long> userIds = null, List<long> driverIds = null, List<long> vehicleIds = null, long? userId = null, bool? isActive = null)
        {
            UpdateCriteria(fromDateTime, toDateTime, userIds, driverIds, vehicleIds, userId, isActive);
        }

        /// <summary>
        /// Every criterion is overwritten, so a null argument clears the filter set by an earlier
        /// call rather than keeping it. The map is then rebuilt from scratch.
        /// </summary>
        public void UpdateCriteria(DateTime fromDateTime, DateTime occurrenceEndDateTime,
                                   List<long> userIds = null,
                                   List<long> driverIds = null,
                                   List<long> vehicleIds = null,
                                   long? userId = null,
                                   bool? isActive = null,
                                   bool? isSystem = null)
        {
            FromDateTime = fromDateTime;
            OccurrenceEndDateTime = occurrenceEndDateTime;
            UserIds = userIds;
            DriverIds = driverIds;
            VehicleIds = vehicleIds;

            UserIds = userIds;
            UserId = userId;
            IsActive = isActive;
            IsSystem = isSystem;

            LoadForCurrentCriteria();
        }

        /// <summary>
        /// Replaces the whole map, so any changes made earlier through UpdateItem are discarded.
        /// </summary>
        public void LoadForCurrentCriteria()
        {
            DictonaryScheduleItemsTime = GetScheduleForPeriod(FromDateTime, OccurrenceEndDateTime, UserIds, DriverIds, VehicleIds, UserId, IsActive, IsSystem);
        }

        /// <summary>
        /// Only an entry that is already loaded is touched. A new item that now matches the
        /// criteria is not added until the next full load.
        /// </summary>
        public void UpdateItem(ScheduleItemRules item)
        {
            if (DictonaryScheduleItemsTime.ContainsKey(item))
            {
                if (IsItemInSchedulerCriteria(item.ScheduleItem))
                {
                    // Run times are recomputed from the current range, so a changed rule replaces
                    // its old times rather than adding to them; a working-status entry keeps only
                    // its start time, as loading gives it.
                    var timeList = item.ScheduleItem.Type == ScheduleItemType.WorkingStatus
                        ? new List<DateTime> { item.ScheduleItem.StartDateTime }
                        : item.GetExecutionDateTimesInPeriod(FromDateTime, OccurrenceEndDateTime);
                    DictonaryScheduleItemsTime[item] = timeList;
                }
                else
                {
                    // An entry that no longer matches, for example one that was deactivated while
                    // IsActive is true, is dropped from the map.
                    DictonaryScheduleItemsTime.Remove(item);
                }
            }
        }

        public bool IsItemInSchedulerCriteria(ScheduleItem item)
        {
            // The start must lie within the range. An item with no stop date always passes the
            // stop check; one with a stop date must stop on or after FromDateTime. Working-status
            // entries are loaded without a date range, so they pass these date checks.
            if (item.Type == ScheduleItemType.WorkingStatus ||
                item.StartDateTime >= FromDateTime && item.StartDateTime <= OccurrenceEndDateTime &&
                (item.OcurrenceStopDateTime == null || (item.OcurrenceStopDateTime.Value >= FromDateTime && FromDateTime <= OccurrenceEndDateTime)))
            {

                // A null criterion matches any item. UserId is compared with the item's last
                // modifier, not its creator.
                if ((IsActive == null || item.IsActive == IsActive.Value) &&
                    (UserId == null || item.ModifiedUserId == UserId.Value) &&
                    (IsSystem == null || item.IsSystem == IsSystem.Value))
                {
                    if (CheckItemForUserIds(item) && CheckItemForDriverIds(item) && CheckItemForVehicleIds(item))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A null UserIds applies no filter. Otherwise the item passes if its creator or modifier
        /// is in the list, or if any of its UserList keys is. A non-null empty list therefore
        /// rejects every item.
        /// </summary>
        public bool CheckItemForUserIds(ScheduleItem item)
        {
            if (UserIds != null)
            {
                if (!UserIds.Contains(item.CreatedUserId) && !UserIds.Contains(item.ModifiedUserId))
                {

                    if (item.UserList == null)
                        return false;

                    // Set intersection: for example, keys {3, 8} against UserIds {8, 12} share 8,
                    // so the item passes.
                    return item.UserList.Select(x => x.Key).ToList().Intersect(UserIds).Any();
                }

                return true;
            }
            return true;
        }

        /// <summary>
        /// Once a driver filter is set, an item with no DriverList fails. Otherwise the item needs
        /// at least one driver key in DriverIds.
        /// </summary>
        public bool CheckItemForDriverIds(ScheduleItem item)
        {
            if (DriverIds != null)
            {
                if (item.DriverList == null)
                    return false;

                return item.DriverList.Select(x => x.Key).ToList().Intersect(DriverIds).Any();
            }
            return true;
        }

        /// <summary>
        /// Follows the same rule as the driver check, applied to VehicleList and VehicleIds.
        /// </summary>
        public bool CheckItemForVehicleIds(ScheduleItem item)
        {
            if (VehicleIds != null)
            {
                if (item.VehicleList == null)
                    return false;

                return item.VehicleList.Select(x => x.Key).ToList().Intersect(VehicleIds).Any();
            }
            return true;
        }

        /// <summary>
        /// Returns on the first match. An item counts if its start-to-stop span overlaps the day or
        /// if one of its run times falls on that day.
        /// </summary>
        public bool HasDataForDay(DateTime day)
        {
            // When day is a midnight, this gives the half-open window from that midnight to the
            // next one.
            var lastDateTimeOfDay = day.AddDays(1);
            foreach (var item in DictonaryScheduleItemsTime)
            {
                if (IsDateRangeWithinExecutionTimes(item.Key.ScheduleItem, day, lastDateTimeOfDay) || IsDayInDateTimeList(item.Value, day))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same test as HasDataForDay, but collects every matching key instead of stopping
        /// at the first.
        /// </summary>
        public List<ScheduleItemRules> ScheduleItemsContainedOnDay(DateTime day)
        {
            var lastDateTimeOfDay = day.AddDays(1);
            var result = new List<ScheduleItemRules>();
            foreach (var item in DictonaryScheduleItemsTime)
            {
                if (IsDateRangeWithinExecutionTimes(item.Key.ScheduleItem, day, lastDateTimeOfDay) || IsDayInDateTimeList(item.Value, day))
                {
                    result.Add(item.Key);
                }
            }
            return result;
        }

        /// <summary>
        /// Looks only at run times, so an item whose span merely continues into the day is not
        /// included. For example, an item that starts at 23:00 the day before and runs past
        /// midnight is left out.
        /// </summary>
        public List<ScheduleItemRules> ScheduleItemsStartingOnDay(DateTime day)
        {
            var result = new List<ScheduleItemRules>();
            foreach (var item in DictonaryScheduleItemsTime)
            {
                if (IsDayInDateTimeList(item.Value, day))
                {
                    result.Add(item.Key);
                }
            }
            return result;
        }

        private bool IsDateRangeWithinExecutionTimes(ScheduleItem item, DateTime start, DateTime end)
        {
            // Overlap test. An item from 23:30 the previous day to 00:15 has a start earlier than
            // the next midnight and a stop at or after this midnight, so it overlaps the day.
            return item.StartDateTime < end && item.StopDateTime >= start;
        }

        private bool IsDayInDateTimeList(List<DateTime> list, DateTime day)
        {
            // The comparer drops the time part, so a list holding 08:00 and 17:30 on some day
            // finds a match for that day at any time. A result of 0 or more means at least one run
            // falls on the day.
            return list.BinarySearch(day, DateTimeDayComparer) >= 0;
        }

        /// <summary>
        /// Builds a fresh map in two passes against the store: first range-limited QUARIREX items,
        /// then all working-status entries. Dictionary.Add throws if an equal key is already
        /// present.
        /// </summary>
        public static Dictionary<ScheduleItemRules, List<DateTime>> GetScheduleForPeriod(DateTime from, DateTime occurrenceEnd,
                                                                                                List<long> userIds = null,
                                                                                                List<long> driverIds = null,
                                                                                                List<long> vehicleIds = null,
                                                                                                long? modifiedByUserId = null,
                                                                                                bool? isActive = null,
                                                                                                bool? isSystem = null)
        {
            var result = new Dictionary<ScheduleItemRules, List<DateTime>>();
            // The loader's connection comes from the shared application settings, not from the
            // caller.
            var schLoader = new ScheduleItemLoader(MainProperties.ConnectionString);

            foreach (var item in schLoader.GetScheduleItems(ScheduleItemType.QUARIREX,
                                                                    from,
                                                                    occurrenceEnd,
                                                                    userIds,
                                                                    driverIds,
                                                                    vehicleIds,
                                                                    modifiedByUserId,
                                                                    isActive,
                                                                    null,
                                                                    null,
                                                                    null,
                                                                    isSystem,
                                                                    false,
                                                                    false,
                                                                    false))
            {
                var itemRule = new ScheduleItemRules(item);

                // Only QUARIREX items have their run times expanded, and only within
                // from..occurrenceEnd.
                List<DateTime> list = itemRule.GetExecutionDateTimesInPeriod(from, occurrenceEnd);
                result.Add(itemRule, list);
            }

            foreach (var item in schLoader.GetScheduleItems(ScheduleItemType.WorkingStatus,
                                                                     null,
                                                                     null,
                                                                     userIds,
                                                                     driverIds,
                                                                     vehicleIds,
                                                                     modifiedByUserId,
                                                                     isActive,
                                                                     null,
                                                                     null,
                                                                     null,
                                                                     isSystem,
                                                                     false,
                                                                     false,
                                                                     false))
            {
                var itemRule = new ScheduleItemRules(item);

                // Working-status entries keep a single start time, the same list that UpdateItem
                // builds for them.
                result.Add(itemRule, new List<DateTime> { item.StartDateTime });
            }
            return result;
        }
    }

    /// <summary>
    /// Orders DateTime values by calendar date alone, so any two moments on the same day compare as
    /// equal.
    /// </summary>
    public class DateTimeDayComparer : IComparer<DateTime>
    {
        public int Compare(DateTime x, DateTime y)
        {
            return x.Date.CompareTo(y.Date);
        }
    }
}
