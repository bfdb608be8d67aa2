/*
 * Each Run method appends an optional id or group filter to a fixed query, reads the rows on a
 * fresh connection into Tasks objects and passes the list to TasksRules.SetValuesInTasksList. The
 * driver and vehicle paths are async; they can drop duplicate ids and attach expiring documents
 * before the rules run. The company path blocks on the same async reader and adds no documents. No
 * state is shared between calls beyond the connection string and the document loader, so the
 * methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using DradeVik.Tplus.Factories;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Queries
{
    /// <summary>
    /// Reads the raw rows of the task list (drivers, vehicles, company cards of the user's groups,
    /// with their last card/unit download, last event, card validity and expiring documents) and
    /// hands them to TasksRules.SetValuesInTasksList for the statuses and due dates.
    /// </summary>
    public class TasksScheduleBuilder
    {
        /// <summary>
        /// Used to open a new connection on every ReadAsync call, so each query runs on its own
        /// connection.
        /// </summary>
        private readonly string _connectionString;
        /// <summary>
        /// May be null, in which case AddExpiringDocuments does nothing and no task gets a
        /// documents dictionary.
        /// </summary>
        private readonly DocumentLoader _documentLoader;

        public TasksScheduleBuilder(string connectionString, DocumentLoader documentLoader)
        {
            _connectionString = connectionString;
            _documentLoader = documentLoader;
        }

        // The rows of the user (ix_user) still active at the retain date, inside the group filter
        // and, when given, the single id or the id list.
        private const string DriverSql = @"
            select d.ix_driver as id, d.ix_group as groupid, d.fullpath, d.surname, d.fname, d.id_personal,
                   d.date_start, d.date_end, d.drvlicexpiry,
                   (select max(r.collection_dtime) from t_references r inner join t_actuators_ids ai on ai.ix_identification = r.source_id
                     where ai.actuator = d.ix_driver and r.reftype = @cardRef) as last_collection,
                   (select min(e.edatetime) from t_events_base e inner join t_actuators_ids ai on ai.id = e.actuator_id
                     where ai.actuator = d.ix_driver) as first_event,
                   (select max(e.edatetime) from t_events_base e inner join t_actuators_ids ai on ai.id = e.actuator_id
                     where ai.actuator = d.ix_driver) as last_event,
                   (select max(ai.validuntil) from t_actuators_ids ai where ai.actuator = d.ix_driver) as valid_until
            from v_drivers_tree d
            where d.is_activ = 1 and d.ix_user = @user and dbo.f_topdate(d.date_end) >= @retain";

        /// <summary>
        /// First and last event only count vehicle-type events, while lock_date is the latest VU
        /// company lock-in event of any type. last_collection takes vehicle unit downloads only.
        /// </summary>
        private const string VehicleSql = @"
            select v.ix_vehicle as id, v.ix_group as groupid, v.fullpath, v.id_plate, v.label, v.date_start, v.date_end,
                   (select max(r.collection_dtime) from t_references r inner join t_evntsources_ids ei on ei.ix_identification = r.source_id
                     where ei.eventsource = v.ix_vehicle and r.reftype = @vuRef) as last_collection,
                   (select min(e.edatetime) from t_events_base e inner join t_evntsources_ids ei on ei.id = e.eventsource_id
                     where ei.eventsource = v.ix_vehicle and e.etype = @vehicleEvent) as first_event,
                   (select max(e.edatetime) from t_events_base e inner join t_evntsources_ids ei on ei.id = e.eventsource_id
                     where ei.eventsource = v.ix_vehicle and e.etype = @vehicleEvent) as last_event,
                   (select max(e.edatetime) from t_events_base e inner join t_evntsources_ids ei on ei.id = e.eventsource_id
                     where ei.eventsource = v.ix_vehicle and e.esubtype = @lockIn) as lock_date
            from v_vehicles_tree v
            where v.is_activ = 1 and v.ix_user = @user and dbo.f_topdate(v.date_end) >= @retain";

        /// <summary>
        /// There is no retain-date condition here, so date_end plays no part for company cards. id
        /// is the actuator of one identification row chosen with top 1 and no order by; it is null
        /// when none exists.
        /// </summary>
        private const string CompanySql = @"
            select c.ix_identification, c.label, c.number, c.ix_group as groupid, c.fullpath,
                   (select top 1 ai.actuator from t_actuators_ids ai where ai.ix_identification = c.ix_identification) as id,
                   (select max(r.collection_dtime) from t_references r where r.source_id = c.ix_identification and r.reftype = @companyRef) as last_collection,
                   (select max(ai.validuntil) from t_actuators_ids ai where ai.ix_identification = c.ix_identification) as valid_until
            from v_company_cards_tree c
            where c.is_activ = 1 and c.ix_user = @user";

        public async Task<List<Tasks>> RunDriverData(TasksParams taskParams)
        {
            // Uses the driver id list, the single driver id, or the group filter, as Filter
            // decides. For example, DriverIdList [3, 7] appends " and d.ix_driver in (3,7)".
            var sql = DriverSql + Filter("d.ix_driver", taskParams.DriverId, taskParams.DriverIdList, taskParams.GroupId, taskParams.GroupFilterCondition, "d");
            // LastCollection and LastRef are both filled from last_collection. Label is surname
            // and first name joined by a space and trimmed, so a missing part leaves no stray
            // space.
            var list = await ReadAsync(sql, taskParams, reader => new Tasks
            {
                Id = reader.GetFieldValue<long>("id"),
                GroupId = reader.GetFieldValue<long?>("groupid", null),
                GroupFullPath = reader.GetFieldValue<string>("fullpath", null),
                Label = (reader.GetFieldValue<string>("surname", "") + " " + reader.GetFieldValue<string>("fname", "")).Trim(),
                LabelDetail = reader.GetFieldValue<string>("id_personal", null),
                DateStart = reader.GetFieldValue<DateTime?>("date_start", null),
                DateEnd = reader.GetFieldValue<DateTime?>("date_end", null),
                DriverLicenseExpiry = reader.GetFieldValue<DateTime?>("drvlicexpiry", null),
                LastCollection = reader.GetFieldValue<DateTime?>("last_collection", null),
                LastRef = reader.GetFieldValue<DateTime?>("last_collection", null),
                FirstEvent = reader.GetFieldValue<DateTime?>("first_event", null),
                LastEvent = reader.GetFieldValue<DateTime?>("last_event", null),
                ValidUntil = reader.GetFieldValue<DateTime?>("valid_until", null),
                TaskType = TasksParams.TaskType.Driver
            }).ConfigureAwait(false);
            // Keeps the first row read for each Id. As the query has no order by, that is
            // whichever row the server returns first. Doing this before AddExpiringDocuments means
            // documents load once per driver.
            if (taskParams.UniqueDrivers)
                list = list.GroupBy(t => t.Id).Select(g => g.First()).ToList();
            // Documents are attached before the rules run, so SetValuesInTasksList can see them.
            await AddExpiringDocuments(list, EntityType.Driver, taskParams).ConfigureAwait(false);
            DradeVik.TPlus.Wrapper.TasksRules.SetValuesInTasksList(list, taskParams);
            return list;
        }

        public async Task<List<Tasks>> RunVehicleData(TasksParams taskParams)
        {
            // Same filter rules as the driver path, with the vehicle id column and the "v" alias.
            var sql = VehicleSql + Filter("v.ix_vehicle", taskParams.VehicleId, taskParams.VehicleIdList, taskParams.GroupId, taskParams.GroupFilterCondition, "v");
            // Label falls back from the plate to the label, then to "" when both are null, while
            // LabelDetail stays the raw label.
            var list = await ReadAsync(sql, taskParams, reader => new Tasks
            {
                Id = reader.GetFieldValue<long>("id"),
                GroupId = reader.GetFieldValue<long?>("groupid", null),
                GroupFullPath = reader.GetFieldValue<string>("fullpath", null),
                Label = reader.GetFieldValue<string>("id_plate", null) ?? reader.GetFieldValue<string>("label", ""),
                LabelDetail = reader.GetFieldValue<string>("label", null),
                DateStart = reader.GetFieldValue<DateTime?>("date_start", null),
                DateEnd = reader.GetFieldValue<DateTime?>("date_end", null),
                LastCollection = reader.GetFieldValue<DateTime?>("last_collection", null),
                LastRef = reader.GetFieldValue<DateTime?>("last_collection", null),
                FirstEvent = reader.GetFieldValue<DateTime?>("first_event", null),
                LastEvent = reader.GetFieldValue<DateTime?>("last_event", null),
                LockDate = reader.GetFieldValue<DateTime?>("lock_date", null),
                TaskType = TasksParams.TaskType.Vehicle
            }).ConfigureAwait(false);
            // Same first-row-per-Id reduction as for drivers, applied before the document lookups.
            if (taskParams.UniqueVehicles)
                list = list.GroupBy(t => t.Id).Select(g => g.First()).ToList();
            await AddExpiringDocuments(list, EntityType.Vehicle, taskParams).ConfigureAwait(false);
            DradeVik.TPlus.Wrapper.TasksRules.SetValuesInTasksList(list, taskParams);
            return list;
        }

        public List<Tasks> RunCompanyData(TasksParams taskParams)
        {
            // The company query has no id column to filter on, so only GroupId or the group filter
            // condition can narrow it.
            var sql = CompanySql + Filter(null, null, null, taskParams.GroupId, taskParams.GroupFilterCondition, "c");
            List<Tasks> list = null;
            // Runs ReadAsync synchronously through the wait helper. Its callback stores the result
            // in list, which SetValuesInTasksList then reads.
            using (var wait = AsyncBridge.AsyncHelper.Wait)
                wait.Run(ReadAsync(sql, taskParams, reader => new Tasks
                {
                    Id = reader.GetFieldValue<long?>("id", null) ?? -1,
                    CompanyCardId = reader.GetFieldValue<string>("ix_identification", null),
                    GroupId = reader.GetFieldValue<long?>("groupid", null),
                    GroupFullPath = reader.GetFieldValue<string>("fullpath", null),
                    Label = reader.GetFieldValue<string>("label", ""),
                    LabelDetail = reader.GetFieldValue<string>("number", null),
                    LastCollection = reader.GetFieldValue<DateTime?>("last_collection", null),
                    LastRef = reader.GetFieldValue<DateTime?>("last_collection", null),
                    ValidUntil = reader.GetFieldValue<DateTime?>("valid_until", null),
                    TaskType = TasksParams.TaskType.Company
                }), result => list = result);
            DradeVik.TPlus.Wrapper.TasksRules.SetValuesInTasksList(list, taskParams);
            return list;
        }

        /// <summary>
        /// The id list wins over the single id, which wins over the group; without any of them the
        /// group filter condition (SQL text over the view's columns) applies when given. Ids are
        /// numbers, so they are put into the text.
        /// </summary>
        private static string Filter(string idColumn, long? id, List<long> idList, long groupId, string groupFilterCondition, string alias)
        {
            // An empty list counts as not given and falls through to the single id. The ids are
            // longs, so the joined text contains only digits and commas.
            if (idColumn != null && idList?.Count > 0)
                return " and " + idColumn + " in (" + string.Join(",", idList) + ")";
            if (idColumn != null && id.HasValue)
                return " and " + idColumn + " = " + id.Value;
            // A group id only applies when it is positive, so 0 or a negative value moves on to
            // the free-text condition.
            if (groupId > 0)
                return " and " + alias + ".ix_group = " + groupId;
            // The condition is inserted as SQL text inside parentheses, so its own or terms stay
            // grouped under the leading and.
            if (!string.IsNullOrWhiteSpace(groupFilterCondition))
                return " and (" + groupFilterCondition + ")";
            // With nothing given, the query keeps only its fixed conditions on user, activity and
            // retain date.
            return "";
        }

        /// <summary>
        /// Reads every row through create into a list, then closes the reader, command and
        /// connection when the using blocks end.
        /// </summary>
        private async Task<List<Tasks>> ReadAsync(string sql, TasksParams taskParams, Func<SqlDataReader, Tasks> create)
        {
            var list = new List<Tasks>();
            using (var connection = new SqlConnectionWrapper(_connectionString, IsolationLevel.Unspecified).Connection)
            using (var command = new SqlCommand(sql, connection))
            {
                // 300 seconds, longer than the 180 used by LoadEvents, since these queries
                // aggregate over all events of each row.
                command.CommandTimeout = 300;
                command.Parameters.AddWithValue("@user", taskParams.UserId);
                // SQL Server datetime cannot hold dates before 1753-01-01, so an earlier Retain
                // such as DateTime.MinValue is raised to that bound instead of overflowing the
                // parameter.
                command.Parameters.Add("@retain", SqlDbType.DateTime).Value = taskParams.Retain > new DateTime(1753, 1, 1) ? taskParams.Retain : new DateTime(1753, 1, 1);
                // The same seven parameters are bound for all three queries, and each query
                // references only those it needs. The enum values are sent as smallint through the
                // short cast.
                command.Parameters.AddWithValue("@cardRef", (short)ReferenceTypes.DriverCard);
                command.Parameters.AddWithValue("@vuRef", (short)ReferenceTypes.VehicleUnit);
                command.Parameters.AddWithValue("@companyRef", (short)ReferenceTypes.CompanyCard);
                command.Parameters.AddWithValue("@vehicleEvent", (short)DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.Vehicle);
                command.Parameters.AddWithValue("@lockIn", (short)EventSubtypes.VuCompanyLockIn);
                using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                {
                    while (await reader.ReadAsync().ConfigureAwait(false))
                        list.Add(create(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// With ShowExpiringDocuments, the documents with an expiration date of each entity, by
        /// name.
        /// </summary>
        private async Task AddExpiringDocuments(List<Tasks> list, EntityType entityType, TasksParams taskParams)
        {
            // Both ShowExpiringDocuments and a document loader are needed. Otherwise
            // DocumentsWithExpirationDate is left unset on every task.
            if (!taskParams.ShowExpiringDocuments || _documentLoader == null)
                return;
            foreach (var task in list)
            {
                // Awaited one entity at a time, so the number of loader calls equals the number of
                // tasks after deduplication.
                var documents = await _documentLoader.LoadDocuments(entityType, task.Id, withExpirationOnly: true).ConfigureAwait(false);
                // Each task gets a dictionary, which is empty when it has no dated documents.
                // Since the indexer is used, a later document with the same name overwrites an
                // earlier one instead of throwing.
                task.DocumentsWithExpirationDate = new Dictionary<string, DateTime>();
                foreach (var document in documents.Where(d => d.ExpirationDate.HasValue))
                    task.DocumentsWithExpirationDate[document.Name] = document.ExpirationDate.Value;
            }
        }
    }
}
