/*
 * Saves schedule items into t_schedule_item and rebuilds their driver and vehicle link rows, reads
 * the system items linked to given drivers or vehicles, and deletes occurrences of a series. Each
 * public save or delete opens its own SqlConnectionWrapper with ReadCommitted and commits once at
 * the end, so a batch of items, or items together with their links, goes in as one unit. Save
 * chooses insert or update per item and writes the new identity back before the links are saved,
 * because the link rows key on it. Reads load all categories first and attach each item's links
 * only after the main reader has closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Data;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Writes schedule items (t_schedule_item, the columns ScheduleItem names) with their driver and vehicle links, and
    /// removes the occurrences of a task series, as 044's ScheduleItemRules.SaveTask calls them; reads the system
    /// reminders of drivers or vehicles that 021's TasksSync brings up to date.
    /// </summary>
    public partial class ScheduleItemLoader
    {
        /// <summary>
        /// Held only as a string; every public method opens and closes its own connection.
        /// </summary>
        private readonly string _connectionString;

        public ScheduleItemLoader(string connectionString)
        {
            _connectionString = connectionString;
        }

        public void Save(ScheduleItem item)
        {
            // A single item is saved as a one-item batch with seriesOccurrences false, in its own
            // transaction.
            Save(new List<ScheduleItem> { item }, false);
        }

        /// <summary>
        /// Inserts the new items (they get their identity Id) and updates the stored ones, in one transaction; gives
        /// the number of items saved.
        /// </summary>
        /// <param name="seriesOccurrences">Passed true for the generated occurrences of a series, whose audit fields
        /// the caller has set; what else it selected is not known from the caller, so it changes nothing here.</param>
        public int Save(List<ScheduleItem> items, bool seriesOccurrences)
        {
            // One transaction covers every item and its link rows.
            using (var wrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            {
                foreach (var item in items)
                {
                    // Items are saved in list order. An exception on any item leaves the loop
                    // before CommitAndClose is reached.
                    Save(item, wrapper.Connection, wrapper.Transaction);
                }
                wrapper.CommitAndClose();
            }
            // This is the count of the list passed in, since any failure throws before this line.
            // A null list throws at the foreach.
            return items.Count;
        }

        /// <summary>
        /// The parameters shared by insert and update are added first. The created-by fields are
        /// added only for an insert, so an update never overwrites them.
        /// </summary>
        private static void Save(ScheduleItem item, SqlConnection connection, SqlTransaction transaction)
        {
            using (var command = new SqlCommand(null, connection, transaction))
            {
                var p = command.Parameters;
                p.AddWithValue("@Title", (object)item.Title ?? DBNull.Value);
                p.AddWithValue("@Description", (object)item.Description ?? DBNull.Value);
                p.AddWithValue("@Type", (int)item.Type);
                p.AddWithValue("@Category", (object)item.CategoryId ?? DBNull.Value);
                p.AddWithValue("@Additional_emails", (object)item.AdditionalEmails ?? DBNull.Value);
                p.AddWithValue("@Is_active", item.IsActive);
                p.AddWithValue("@Is_complete", item.IsComplete);
                p.AddWithValue("@Is_whole_day", item.IsWholeDay);
                p.AddWithValue("@Start_datetime", item.StartDateTime);
                p.AddWithValue("@Stop_datetime", item.StopDateTime);
                p.AddWithValue("@Ocurrence_stop_datetime", (object)item.OcurrenceStopDateTime ?? DBNull.Value);
                p.AddWithValue("@Occurrence_type", (int)item.OccurrenceType);
                p.AddWithValue("@Frequency_daily_interval", item.FrequencyDailyInterval);
                p.AddWithValue("@Frequency_week_days", (int)item.FrequencyWeekDays);
                p.AddWithValue("@Frequency_month_day", item.FrequencyMonthDay);
                p.AddWithValue("@Frequency_Repeat_Every_X_Years", item.FrequencyRepeatEveryXYears);
                p.AddWithValue("@Last_alarm_execution", (object)item.LastAlarmExecution ?? DBNull.Value);
                p.AddWithValue("@Parent_id", (object)item.ParentId ?? DBNull.Value);
                p.AddWithValue("@is_system", item.IsSystem);
                p.AddWithValue("@Modified_userid", item.ModifiedUserId);
                p.AddWithValue("@Modified_date", item.ModifiedDate);

                // Either test alone leads to an insert. An item with IsNew false but Id 0 is
                // inserted, and so is one with IsNew true and Id 5, which then gets a new Id.
                if (item.IsNew || item.Id == 0)
                {
                    p.AddWithValue("@Created_userid", item.CreatedUserId);
                    p.AddWithValue("@Created_date", item.CreatedDate);
                    command.CommandText = @"
                        insert into t_schedule_item (Title, Description, Type, Category, Additional_emails, Is_active, Is_complete,
                            Is_whole_day, Start_datetime, Stop_datetime, Ocurrence_stop_datetime, Occurrence_type,
                            Frequency_daily_interval, Frequency_week_days, Frequency_month_day, Frequency_Repeat_Every_X_Years,
                            Last_alarm_execution, Parent_id, is_system, Created_userid, Created_date, Modified_userid, Modified_date)
                        output inserted.Id
                        values (@Title, @Description, @Type, @Category, @Additional_emails, @Is_active, @Is_complete,
                            @Is_whole_day, @Start_datetime, @Stop_datetime, @Ocurrence_stop_datetime, @Occurrence_type,
                            @Frequency_daily_interval, @Frequency_week_days, @Frequency_month_day, @Frequency_Repeat_Every_X_Years,
                            @Last_alarm_execution, @Parent_id, @is_system, @Created_userid, @Created_date, @Modified_userid, @Modified_date)";
                    // The output clause returns the identity of the new row. It is set on the item
                    // here because the link rows saved below use it.
                    item.Id = Convert.ToInt32(command.ExecuteScalar());
                }
                else
                {
                    p.AddWithValue("@Id", item.Id);
                    command.CommandText = @"
                        update t_schedule_item set Title = @Title, Description = @Description, Type = @Type, Category = @Category,
                            Additional_emails = @Additional_emails, Is_active = @Is_active, Is_complete = @Is_complete,
                            Is_whole_day = @Is_whole_day, Start_datetime = @Start_datetime, Stop_datetime = @Stop_datetime,
                            Ocurrence_stop_datetime = @Ocurrence_stop_datetime, Occurrence_type = @Occurrence_type,
                            Frequency_daily_interval = @Frequency_daily_interval, Frequency_week_days = @Frequency_week_days,
                            Frequency_month_day = @Frequency_month_day, Frequency_Repeat_Every_X_Years = @Frequency_Repeat_Every_X_Years,
                            Last_alarm_execution = @Last_alarm_execution, Parent_id = @Parent_id, is_system = @is_system,
                            Modified_userid = @Modified_userid, Modified_date = @Modified_date
                        where Id = @Id";
                    command.ExecuteNonQuery();
                }
            }

            // Links are rewritten for inserted and updated items alike. Since SaveLinks deletes
            // first, a null DriverList or VehicleList leaves the item with no links of that kind.
            SaveLinks(item.Id, "t_schedule_item_drivers", "driver_id", item.DriverList, connection, transaction);
            SaveLinks(item.Id, "t_schedule_item_vehicles", "vehicle_id", item.VehicleList, connection, transaction);
            // With IsNew false, a second Save of the same object updates its row instead of
            // inserting another.
            item.IsNew = false;
        }

        /// <summary>
        /// Replaces the item's links in the link table by those of the list.
        /// </summary>
        private static void SaveLinks(int itemId, string table, string column, List<EntityFilter> entities, SqlConnection connection, SqlTransaction transaction)
        {
            // Only the ids are parameters; the table and column names are concatenated from what
            // the callers pass.
            using (var command = new SqlCommand("delete from " + table + " where schedule_item_id = @id", connection, transaction))
            {
                command.Parameters.AddWithValue("@id", itemId);
                command.ExecuteNonQuery();
                // A null list stops after the delete, which gives the same result as an empty
                // list.
                if (entities == null) return;
                // The same command is reused: @id stays in the collection, so only @key is added,
                // once, and reassigned for each entity.
                command.CommandText = "insert into " + table + " (schedule_item_id, " + column + ") values (@id, @key)";
                var key = command.Parameters.Add("@key", SqlDbType.BigInt);
                foreach (var entity in entities)
                {
                    // Each entity inserts one row with its Key. The list is not checked for
                    // repeated keys here.
                    key.Value = entity.Key;
                    command.ExecuteNonQuery();
                }
            }
        }

        public List<ScheduleItem> GetSystemTasksItemsForDriverList(List<long> ListOfTasks)
        {
            // The list holds driver ids, which are matched against driver_id of the driver link
            // table.
            return GetSystemTasksItems("t_schedule_item_drivers", "driver_id", ListOfTasks);
        }

        public List<ScheduleItem> GetSystemTasksItemsForVehicleList(List<long> ListOfTasks)
        {
            // As the driver variant, but the ids are matched against vehicle_id of the vehicle
            // link table.
            return GetSystemTasksItems("t_schedule_item_vehicles", "vehicle_id", ListOfTasks);
        }

        /// <summary>
        /// The system items (is_system) linked to one of the entities, with their category and their driver and vehicle
        /// links; none for an empty list.
        /// </summary>
        private List<ScheduleItem> GetSystemTasksItems(string linkTable, string linkColumn, List<long> entityIds)
        {
            var items = new List<ScheduleItem>();
            // A null or empty list returns an empty list without loading categories or opening a
            // connection.
            if (entityIds == null || entityIds.Count == 0) return items;

            // Categories are loaded once per call and looked up by Id for each row. If two
            // categories share an Id, the later one wins.
            var categories = new Dictionary<int, ScheduleCategory>();
            foreach (var category in new ScheduleCategoryLoader(_connectionString).GetAll())
                categories[category.Id] = category;

            using (var wrapper = new SqlConnectionWrapper(_connectionString))
            {
                using (var command = new SqlCommand(null, wrapper.Connection))
                {
                    // Because of the exists subquery, an item linked to several of the given
                    // entities is returned once, not once per link. The text returned by
                    // Util.FillInConditionParameters fills the in (...) list for the ids passed.
                    command.CommandText = "select i.* from t_schedule_item i where i.is_system = 1 and exists (select 1 from " + linkTable
                        + " l where l.schedule_item_id = i.Id and l." + linkColumn + " in (" + Util.FillInConditionParameters(command, entityIds, "entity") + "))";
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            items.Add(Create(reader, categories));
                        }
                    }
                }
                // Links are read only after the reader has been disposed, since the connection
                // serves the per-item commands one at a time.
                foreach (var item in items)
                {
                    // Each item gets both lists, whichever link table selected it, at the cost of
                    // two queries per item.
                    item.DriverList = GetLinks(item.Id, "t_schedule_item_drivers", "driver_id", EntityType.Driver, wrapper.Connection);
                    item.VehicleList = GetLinks(item.Id, "t_schedule_item_vehicles", "vehicle_id", EntityType.Vehicle, wrapper.Connection);
                }
            }
            return items;
        }

        private static ScheduleItem Create(SqlDataReader reader, Dictionary<int, ScheduleCategory> categories)
        {
            // The category id is read first so that a null id, or one not among the loaded
            // categories, leaves Category null instead of throwing.
            int? categoryId = reader.GetFieldValue<int?>(ScheduleItem.CategoryColumn, null);
            var item = new ScheduleItem
            {
                Id = reader.GetFieldValue<int>(ScheduleItem.IdColumn),
                ParentId = reader.GetFieldValue<int?>(ScheduleItem.ParentIdColumn, null),
                Title = reader.GetFieldValue<string>(ScheduleItem.TitleColumn, null),
                Description = reader.GetFieldValue<string>(ScheduleItem.DescriptionColumn, null),
                Type = (ScheduleItemType)reader.GetFieldValue<int>(ScheduleItem.TypeColumn),
                Category = categoryId.HasValue && categories.ContainsKey(categoryId.Value) ? categories[categoryId.Value] : null,
                AdditionalEmails = reader.GetFieldValue<string>(ScheduleItem.Additional_emailsColumn, null),
                IsActive = reader.GetFieldValue<bool>(ScheduleItem.Is_activeColumn),
                IsComplete = reader.GetFieldValue<bool>(ScheduleItem.Is_completeColumn),
                IsWholeDay = reader.GetFieldValue<bool>(ScheduleItem.IsWholeDayColumn),
                IsSystem = reader.GetFieldValue<bool>(ScheduleItem.IsSystemColumn),
                StartDateTime = reader.GetFieldValue<DateTime>(ScheduleItem.Start_datetimeColumn),
                StopDateTime = reader.GetFieldValue<DateTime>(ScheduleItem.Stop_datetimeColumn),
                OcurrenceStopDateTime = reader.GetFieldValue<DateTime?>(ScheduleItem.Ocurrence_stop_datetimeColumn, null),
                OccurrenceType = (ScheduleItemOccurrenceType)reader.GetFieldValue<int>(ScheduleItem.Occurrence_typeColumn),
                FrequencyDailyInterval = reader.GetFieldValue<int>(ScheduleItem.Frequency_daily_intervalColumn, 0),
                FrequencyWeekDays = (WeekDay)reader.GetFieldValue<int>(ScheduleItem.Frequency_week_daysColumn, 0),
                FrequencyMonthDay = reader.GetFieldValue<short>(ScheduleItem.Frequency_month_dayColumn, 0),
                FrequencyRepeatEveryXYears = reader.GetFieldValue<short>(ScheduleItem.Frequency_Repeat_Every_X_YearsColumn, 0),
                LastAlarmExecution = reader.GetFieldValue<DateTime?>(ScheduleItem.Last_alarm_executionColumn, null),
                CreatedUserId = reader.GetFieldValue<long>(ScheduleItem.Created_useridColumn, 0),
                CreatedDate = reader.GetFieldValue<DateTime>(ScheduleItem.Created_dateColumn, default(DateTime)),
                ModifiedUserId = reader.GetFieldValue<long>(ScheduleItem.Modified_useridColumn, 0),
                ModifiedDate = reader.GetFieldValue<DateTime>(ScheduleItem.Modified_dateColumn, default(DateTime)),
            };
            // A loaded item is marked as stored, so saving it later runs the update branch.
            item.IsNew = false;
            return item;
        }

        private static List<EntityFilter> GetLinks(int itemId, string table, string column, EntityType type, SqlConnection connection)
        {
            var links = new List<EntityFilter>();
            // As in SaveLinks, the table and column names come from the caller; only the item id
            // is a parameter.
            using (var command = new SqlCommand("select " + column + " from " + table + " where schedule_item_id = @id", connection))
            {
                command.Parameters.AddWithValue("@id", itemId);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Convert.ToInt64 accepts the column whether it is read as int or bigint.
                        // The name is left null because only the key is selected.
                        links.Add(new EntityFilter(Convert.ToInt64(reader[0]), null, type));
                    }
                }
            }
            return links;
        }

        /// <summary>
        /// Deletes the occurrences of the series whose parent is parentId, with their links.
        /// </summary>
        public void DeleteByParentId(int parentId)
        {
            // Only rows whose Parent_id equals parentId match, together with their driver and
            // vehicle links.
            DeleteWhere("Parent_id = @parentId", new SqlParameter("@parentId", parentId));
        }

        /// <summary>
        /// Cuts the series of a child occurrence at the child: the occurrences of the same parent from the child's start
        /// on (the child itself not) are deleted; the earlier ones stay.
        /// </summary>
        public void DeleteSeriesFromCurrentItem(ScheduleItem item)
        {
            // Example: occurrences start on days 1, 8 and 15 and the child is the one on day 8.
            // The day 15 occurrence is deleted, while day 1 and the child stay. Any other
            // occurrence starting on day 8 with a different Id is deleted too.
            DeleteWhere("Parent_id = @parentId and Start_datetime >= @start and Id <> @id",
                new SqlParameter("@parentId", item.ParentId), new SqlParameter("@start", item.StartDateTime), new SqlParameter("@id", item.Id));
        }

        private void DeleteWhere(string condition, params SqlParameter[] parameters)
        {
            // The condition is inserted into all three statements. The link deletes come first
            // because their subqueries select from t_schedule_item, and once the items are gone
            // they would match nothing.
            using (var wrapper = new SqlConnectionWrapper(_connectionString, IsolationLevel.ReadCommitted))
            using (var command = new SqlCommand(string.Format(@"
                delete from t_schedule_item_drivers where schedule_item_id in (select Id from t_schedule_item where {0});
                delete from t_schedule_item_vehicles where schedule_item_id in (select Id from t_schedule_item where {0});
                delete from t_schedule_item where {0};", condition), wrapper.Connection, wrapper.Transaction))
            {
                // One batch means one parameter set serves all three statements.
                command.Parameters.AddRange(parameters);
                command.ExecuteNonQuery();
                // Commit is reached only if the whole batch ran without an exception.
                wrapper.CommitAndClose();
            }
        }
    }
}
