using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Data;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// The task and appointment lists of 021 (FormScheduleList, ControlScheduleList, the Scheduler) and the driver's
    /// qualification reminder: items read by their filters, deleted singly or by series.
    /// </summary>
    public partial class ScheduleItemLoader
    {
        /// <summary>
        /// The items of t_schedule_item that pass every filter given (a null filter, or an empty id list, passes all):
        /// the type; a start from fromDate up to toDate (the Scheduler's own rule); created or last modified by one of
        /// userIds (no link table of users is in the schema); linked to one of driverIds and to one of vehicleIds;
        /// modified by modifiedByUserId; active, complete and system as given; of the category, or of a category of
        /// categoryType. Each item comes with its category; its driver and vehicle links (their keys) when
        /// withDrivers/withVehicles, and its user list when withUsers (none is stored: it stays empty).
        /// </summary>
        public List<ScheduleItem> GetScheduleItems(ScheduleItemType? type = null, DateTime? fromDate = null, DateTime? toDate = null,
            List<long> userIds = null, List<long> driverIds = null, List<long> vehicleIds = null, long? modifiedByUserId = null,
            bool? isActive = null, bool? isComplete = null, ScheduleCategory category = null, TaskCategoryType? categoryType = null,
            bool? isSystem = null, bool withDrivers = true, bool withVehicles = true, bool withUsers = true)
        {
            var items = new List<ScheduleItem>();
            var categories = new Dictionary<int, ScheduleCategory>();
            foreach (var c in new ScheduleCategoryLoader(_connectionString).GetAll())
                categories[c.Id] = c;

            using (var wrapper = new SqlConnectionWrapper(_connectionString))
            {
                using (var command = new SqlCommand(null, wrapper.Connection))
                {
                    var where = new List<string>();
                    void Filter(string condition, string name, object value)
                    {
                        if (value == null) return;
                        where.Add(condition);
                        command.Parameters.AddWithValue(name, value);
                    }
                    Filter("i.Type = @type", "@type", (int?)type);
                    Filter("i.Start_datetime >= @from", "@from", fromDate);
                    Filter("i.Start_datetime <= @to", "@to", toDate);
                    Filter("i.Modified_userid = @modifiedBy", "@modifiedBy", modifiedByUserId);
                    Filter("i.Is_active = @active", "@active", isActive);
                    Filter("i.Is_complete = @complete", "@complete", isComplete);
                    Filter("i.Category = @category", "@category", category?.Id);
                    Filter("i.Category in (select c.Id from t_schedule_categories c where c.type = @categoryType)", "@categoryType", (int?)categoryType);
                    Filter("i.is_system = @system", "@system", isSystem);
                    if (userIds?.Count > 0)
                    {
                        string users = Util.FillInConditionParameters(command, userIds, "user");
                        where.Add("(i.Created_userid in (" + users + ") or i.Modified_userid in (" + users + "))");
                    }
                    if (driverIds?.Count > 0)
                        where.Add("exists (select 1 from t_schedule_item_drivers l where l.schedule_item_id = i.Id and l.driver_id in ("
                            + Util.FillInConditionParameters(command, driverIds, "driver") + "))");
                    if (vehicleIds?.Count > 0)
                        where.Add("exists (select 1 from t_schedule_item_vehicles l where l.schedule_item_id = i.Id and l.vehicle_id in ("
                            + Util.FillInConditionParameters(command, vehicleIds, "vehicle") + "))");

                    command.CommandText = "select i.* from t_schedule_item i"
                        + (where.Count > 0 ? " where " + string.Join(" and ", where) : "") + " order by i.Start_datetime";
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            items.Add(Create(reader, categories));
                    }
                }
                foreach (var item in items)
                {
                    if (withDrivers)
                        item.DriverList = GetLinks(item.Id, "t_schedule_item_drivers", "driver_id", EntityType.Driver, wrapper.Connection);
                    if (withVehicles)
                        item.VehicleList = GetLinks(item.Id, "t_schedule_item_vehicles", "vehicle_id", EntityType.Vehicle, wrapper.Connection);
                }
            }
            return items;
        }

        /// <summary>The tasks of a category type linked to the driver.</summary>
        public List<ScheduleItem> GetTasksItemsDriver(TaskCategoryType categoryType, long driverId)
        {
            return GetScheduleItems(ScheduleItemType.Task, driverIds: new List<long> { driverId }, categoryType: categoryType);
        }

        /// <summary>The number of occurrences whose parent is the item.</summary>
        public int GetNumberOfChildren(int id)
        {
            using (var wrapper = new SqlConnectionWrapper(_connectionString))
            using (var command = new SqlCommand("select count(*) from t_schedule_item where Parent_id = @id", wrapper.Connection))
            {
                command.Parameters.AddWithValue("@id", id);
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>An occurrence of a series, or the parent of one.</summary>
        public bool IsItemInSeries(ScheduleItem item)
        {
            return item.ParentId.HasValue || GetNumberOfChildren(item.Id) > 0;
        }

        public void Delete(ScheduleItem item, bool wholeSeries)
        {
            Delete(new List<ScheduleItem> { item }, wholeSeries);
        }

        /// <summary>
        /// Deletes the items with their links; with wholeSeries, also the series each belongs to (its parent and all
        /// occurrences of that parent).
        /// </summary>
        public void Delete(List<ScheduleItem> items, bool wholeSeries = false)
        {
            foreach (var item in items)
            {
                if (wholeSeries)
                    DeleteWhere("Id = @id or Parent_id = @id", new SqlParameter("@id", item.ParentId ?? item.Id));
                else
                    DeleteWhere("Id = @id", new SqlParameter("@id", item.Id));
            }
        }
    }
}
