/*
 * Keeps the scheduler's system reminder tasks in step with driver and vehicle data. A TasksSync
 * loads or creates the stored sync settings. Init then builds the loaders, the task builder, the
 * system categories and the responsible-user filter from those settings. SyncDriversInList and
 * SyncVehiclesInList ask the task builder for Tasks rows, load the existing system reminders of
 * those entities, and hand both to Sync. Sync walks the rows and runs one Sync* method per enabled
 * check. Each check goes through SyncBase, which opens, moves or completes the single reminder of
 * its category, and Sync can save every touched reminder in one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DradeVik.Tplus;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Queries;
using TachoPlus.Properties;
using DradeVik.TPlus.Wrapper;
using System.Data;
using System.Windows.Forms;
using DradeVik.Windows.Forms.Controls;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;
using static GaltaFen.DataContract.TasksParams;
using DradeVik.Tplus.Credentials;
using DradeVik.Resources;
using TPlus.Wrapper;
using TPlus.Wrapper.Schedule;
using GaltaFen.DataContract.Infringements;
using DradeVik.Tplus.Sets;
using DradeVik.Tplus.Entities.Org;
using TaskType = GaltaFen.DataContract.TasksParams.TaskType;

namespace TachoPlus.SchedulerLib
{
    /// <summary>
    /// The sync methods write their ids and group into Settings.TasksParamsObj before building
    /// tasks. A later call given neither ids nor a group therefore reuses the previous selection.
    /// </summary>
    public class TasksSync 
    {
        /// <summary>
        /// Settings are persisted through the loader. TasksParamsObj holds the options that every
        /// check reads.
        /// </summary>
        public TasksParamsForSync Settings { get; private set; }
        public ScheduleItemLoader ScheduleItemLoader { get; private set; }
        public List<ScheduleCategory> ScheduleCategories { get; private set; }

        /// <summary>
        /// Built in Init. It produces the per-entity Tasks rows that the sync methods turn into
        /// reminders.
        /// </summary>
        TasksScheduleBuilder _tasksbuilder;
        TasksParamsForSyncLoader _tasksParamsForSyncLoader;

        /// <summary>
        /// Responsible users that GetNewScheduleTaskItem gives to each new reminder. It is null
        /// when the settings name no users.
        /// </summary>
        List<EntityFilter> _usersAssociated;

        /// <summary>
        /// Settings is always null at this point. So the stored settings are loaded, or defaults
        /// are built when none are stored, and the result is saved back before Init runs.
        /// </summary>
        public TasksSync()
        {
            _tasksParamsForSyncLoader = new TasksParamsForSyncLoader(MainProperties.ConnectionString);

            if (Settings == null)
            {
                Settings = _tasksParamsForSyncLoader!.GetCurrent();

                if (Settings == null)
                {
                    Settings = GetDefaulTasksParamsForSync();
                }

                _tasksParamsForSyncLoader!.Save(Settings);
            }

            Init();
        }


        /// <summary>
        /// The parameterless constructor runs first, so stored or default settings are loaded and
        /// saved before being replaced. The settings passed in are not saved here; UpdateSettings
        /// does that.
        /// </summary>
        public TasksSync(TasksParams settings)
            : this()
        {
            // Replaces whatever the parameterless constructor loaded, and Init runs again so the
            // responsible users and rule options come from these settings.
            Settings = new TasksParamsForSync();
            Settings.TasksParamsObj = settings;
            Settings.IsActive = true;
            Init();
        }

        /// <summary>
        /// Persists the current Settings, including any ids or group that the sync methods wrote
        /// into TasksParamsObj.
        /// </summary>
        public void UpdateSettings()
        {
            _tasksParamsForSyncLoader!.Save(Settings);
        }

        /// <summary>
        /// Must run after Settings is set, because the rule options and the responsible users come
        /// from Settings.TasksParamsObj. The categories are loaded once here, and
        /// GetNewScheduleTaskItem picks from them.
        /// </summary>
        void Init()
        {
            TasksParamsForSyncRules.SetOptions(Settings.TasksParamsObj);
            ScheduleItemLoader = new ScheduleItemLoader(MainProperties.ConnectionString);

            // The role and the language are passed as delegates, so MainProperties is read each
            // time the loader invokes them, not now.
            DocumentLoader documentLoader = new DocumentLoader(MainProperties.ConnectionString, () => { return (Role)MainProperties.User.Role; }, () => { return MainProperties.CurrentLangCode; });

            _tasksbuilder = new TasksScheduleBuilder(MainProperties.ConnectionString,documentLoader);

            ScheduleCategoryLoader scheduleCategoryLoader = new ScheduleCategoryLoader(MainProperties.ConnectionString);
            ScheduleCategories = scheduleCategoryLoader.GetAll();

            // The user ids are resolved to entity filters over one short-lived connection.
            if (Settings.TasksParamsObj.SyncResponsibleUserIds != null)
            {
                using (SqlConnectionWrapper conn = new SqlConnectionWrapper(MainProperties.ConnectionString))
                {
                    _usersAssociated = UserSet.GetUserEntityFilter(Settings.TasksParamsObj.SyncResponsibleUserIds, conn.Connection);
                }
            }
            else
            {
                _usersAssociated = null;
            }
        }

        /// <summary>
        /// Ids take precedence over a group. With neither, the previous selection in the settings
        /// is used. When saveInDb is false, the updated reminders are returned without being
        /// stored.
        /// </summary>
        public async Task<List<ScheduleItem>> SyncDriversInList(List<long> driverIdList = null, long? groupId = null, bool saveInDb = true)
        {
            // An empty list counts as no list: the null-conditional comparison is false both for
            // null and for a count of zero.
            if (driverIdList?.Count > 0)
            {
                Settings.TasksParamsObj.DriverIdList = driverIdList;
            }
            else if (groupId.HasValue)
            {
                Settings.TasksParamsObj.GroupId = groupId.Value;
                // Clears any stored id list and group condition so that only the given group
                // decides the selection.
                Settings.TasksParamsObj.DriverIdList = null;
                Settings.TasksParamsObj.GroupFilterCondition = null;
            }

            var tasklist = await _tasksbuilder.RunDriverData(Settings.TasksParamsObj);

            // Ids of the entities that got a task row. The same ids select both the entity filters
            // and the existing reminders in bulk.
            List<long> filteredTasksToDrivers = tasklist.Select(x => x.Id).ToList();

            List<EntityFilter> listOfDriverEntityFilters;

            using (SqlConnectionWrapper conn = new SqlConnectionWrapper(MainProperties.ConnectionString))
            {
                listOfDriverEntityFilters = DriverItemSet.GetDriverEntityFilter(filteredTasksToDrivers, conn.Connection);
            }

            // Loads the existing system reminders of all listed drivers at once. The lookup passed
            // to Sync then filters them per driver in memory.
            var tasksForAllDrivers= ScheduleItemLoader.GetSystemTasksItemsForDriverList(ListOfTasks: filteredTasksToDrivers);

            return Sync(tasklist, listOfDriverEntityFilters, (task, currentScheduleItems, listOfDriverEntityFilters) =>
            {

                // Falls back to a single-driver query when the bulk filter list misses this id.
                // First throws if that query finds no driver either.
                EntityFilter driverEntity = listOfDriverEntityFilters?.FirstOrDefault(x => x.Key == task.Id);

                if (driverEntity == null)
                {
                    using (SqlConnectionWrapper conn = new SqlConnectionWrapper(MainProperties.ConnectionString))
                    {
                        driverEntity = DriverItemSet.GetDriverEntityFilter(new List<long>() { task.Id }, conn.Connection).First();
                    }
                }

                // Each enabled check works on its own category, so the checks do not overwrite one
                // another's reminder in the shared list.
                if (Settings.TasksParamsObj.ShowDriverArchive)
                {
                    SyncDriverNextCollection(task, currentScheduleItems, driverEntity);
                }
                if (Settings.TasksParamsObj.ShowDriverArchiveGaps)
                {
                    SyncEntityDataGap(task, currentScheduleItems, driverEntity);
                }

                if (Settings.TasksParamsObj.ShowDriverRenew)
                {
                    SyncDriverCardExpiring(task, currentScheduleItems, driverEntity);
                }

                if (Settings.TasksParamsObj.ShowDrvlicexpiry)
                {
                    SyncDriverLicenceCardExpiring(task, currentScheduleItems, driverEntity);
                }
            }, (id) =>
            {
                // A reminder belongs to a driver when its DriverList holds the id; reminders with
                // no DriverList never match. Each call builds a new list, so Add in SyncBase
                // leaves tasksForAllDrivers unchanged. The items themselves are shared, so a
                // reminder linked to two drivers is changed by both.
                return tasksForAllDrivers.Where(x=>x.DriverList?.Exists(y=> y.Key== id)??false).ToList();
            }, saveInDb);
        }

        /// <summary>
        /// Works like SyncDriversInList, but for vehicles, with the archive, gap and calibration
        /// checks.
        /// </summary>
        public async Task<List<ScheduleItem>> SyncVehiclesInList(List<long> vehicleIdList = null, long? groupId = null, bool saveInDb = true)
        {
            if (vehicleIdList?.Count > 0)
            {
                Settings.TasksParamsObj.VehicleIdList = vehicleIdList;
            }
            else if (groupId.HasValue)
            {
                Settings.TasksParamsObj.GroupId = groupId.Value;
                Settings.TasksParamsObj.VehicleIdList = null;
                Settings.TasksParamsObj.GroupFilterCondition = null;
            }

            var tasklist = await _tasksbuilder.RunVehicleData(Settings.TasksParamsObj);

            List<long> filteredTasksToVehicles = tasklist.Select(x => x.Id).ToList();

            List<EntityFilter> listOfVehicleEntityFilters;

            using (SqlConnectionWrapper conn = new SqlConnectionWrapper(MainProperties.ConnectionString))
            {
                listOfVehicleEntityFilters= VehicleItemSet.GetVehicleEntityFilter(filteredTasksToVehicles,conn.Connection);
            }

            var tasksForAllVehicles = ScheduleItemLoader.GetSystemTasksItemsForVehicleList(ListOfTasks: filteredTasksToVehicles);

            return Sync(tasklist, listOfVehicleEntityFilters,(task,currentScheduleItems,listOfVehicleEntityFilters)=> 
            {
                // As for drivers, a missing filter is looked up on its own, and First throws if
                // the vehicle is not found.
                EntityFilter vehicleEntity = listOfVehicleEntityFilters?.FirstOrDefault(x => x.Key == task.Id);

                if (vehicleEntity==null)
                {
                    using (SqlConnectionWrapper conn = new SqlConnectionWrapper(MainProperties.ConnectionString))
                    {
                        vehicleEntity = VehicleItemSet.GetVehicleEntityFilter(new List<long>() { task.Id }, conn.Connection).First();
                    }
                }

                if (Settings.TasksParamsObj.ShowVehicleArchive)
                {
                    SyncVehicleNextCollection(task, currentScheduleItems,vehicleEntity);
                }
                if (Settings.TasksParamsObj.ShowVehicleArchiveGaps)
                {
                    SyncEntityDataGap(task, currentScheduleItems,vehicleEntity);
                }

                if (Settings.TasksParamsObj.ShowVehicleCalibration)
                {
                    SyncVehicleCalibrationExpired(task, currentScheduleItems, vehicleEntity);
                }
            }, 
            (id) =>
            {
                // A reminder matches on its VehicleList. Reminders without one are never picked up
                // for a vehicle.
                return tasksForAllVehicles.Where(x=>x.VehicleList?.Exists(y=> y.Key==id)??false).ToList();
            }, 
            saveInDb);
        }

        public List<ScheduleItem> SyncCompanyCards(bool saveInDb = true)
        {
            _tasksbuilder.RunCompanyData(Settings.TasksParamsObj);

            return null;
        }

        /// <summary>
        /// Reminders are fetched only when a row's Id differs from the previous row's. Adjacent
        /// rows of one entity therefore share one list and build on it.
        /// </summary>
        List<ScheduleItem> Sync (List <Tasks> tasklist, List<EntityFilter> listEntities, Action<Tasks,List<ScheduleItem>, List<EntityFilter>> doSyncCalls, Func<long, List<ScheduleItem>> getCurrentItemsFunc, bool saveInDb = true)
        {
            // Fills the rule-derived values on every task row before any check reads them.
            TasksRules.SetValuesInTasksList(tasklist, Settings.TasksParamsObj);

            List<ScheduleItem> savedScheduleItems = new List<ScheduleItem>();

            // Because this starts at 0, a first row with Id 0 never triggers a fetch. It keeps the
            // null list and is skipped.
            long currentTaskId = 0;
            List<ScheduleItem> currentScheduleItems = null;
            foreach (var task in tasklist)
            {
                if (currentTaskId!=task.Id)
                {
                    currentTaskId = task.Id;
                    currentScheduleItems= getCurrentItemsFunc(currentTaskId);
                }

                // A null list from the lookup skips the entity. The lookups in this class return a
                // list, which may be empty.
                if (currentScheduleItems == null)
                    continue;

                doSyncCalls(task, currentScheduleItems,listEntities);

                // Consecutive tasks with the same id share one list, so only items not yet
                // collected are added. They are compared by reference, because ScheduleItem's
                // Equals ignores the driver and vehicle lists.
                savedScheduleItems.AddRange(currentScheduleItems.Where(x => !savedScheduleItems.Any(y => ReferenceEquals(x, y))).ToList());
            }

            // The save receives every reminder of the processed entities, including unchanged
            // ones. New reminders carry IsNew.
            if (saveInDb)
            {
                ScheduleItemLoader.Save(savedScheduleItems, true);
            }

            return savedScheduleItems;
        }

        /// <summary>
        /// A gap counts as active only when both its start and end are known. Otherwise the status
        /// stays Skip, and SyncBase then closes any existing gap reminder.
        /// </summary>
        void SyncEntityDataGap(Tasks task, List<ScheduleItem> currentScheduleItems,EntityFilter entity)
        {
            TaskScheduleStatus tss = TaskScheduleStatus.Skip;

            if (task.LastGapStart.HasValue)
            {
                if (task.LastGapEnd.HasValue)
                {
                    tss = TaskScheduleStatus.Warn;
                }
            }

            // The task type picks the driver or the vehicle gap category, and with it which entity
            // list gets the entity.
            TaskCategoryType categoryType = task.TaskType == TaskType.Driver ? TaskCategoryType.DriverDataGap : TaskCategoryType.VehicleDataGap;

            var scheduleItem = SyncBase(categoryType, tss, currentScheduleItems, task.LastGapStart);

            if (scheduleItem != null && task.LastGapStart.HasValue && task.LastGapEnd.HasValue)
            {
                // The title and the entity link are set only for a gap with both ends known. When
                // the entity is missing, a null name is passed to the text.
                scheduleItem.Title = TextResources.GetText(5123, "Archivierungslücke: {0} - {1}", (task.LastGapStart.Value), task.LastGapEnd.Value, entity?.Value);

                if (entity!=null)
                {
                    List<EntityFilter> filters = new List<EntityFilter>() { entity };
                    if (task.TaskType==TaskType.Driver)
                        scheduleItem.DriverList = filters;
                    else
                        scheduleItem.VehicleList = filters;
                }
            }

        }

        void SyncDriverNextCollection(Tasks task, List<ScheduleItem> currentScheduleItems,EntityFilter driverEntity)
        {
            // The status comes from the collection rules and the settings. The reminder is dated
            // at the task's ExpirationDate.
            TaskScheduleStatus tss = TasksRules.GetNextCollectionStatus(task, Settings.TasksParamsObj);

            var scheduleItem = SyncBase(TaskCategoryType.DriverNextCollection, tss, currentScheduleItems, task.ExpirationDate);

            if (scheduleItem != null)
            {
                scheduleItem.Title = TextResources.GetText(7575, "Fahrerkarte auslesen");

                if (driverEntity!=null)
                {
                    scheduleItem.DriverList = new List<EntityFilter>() { driverEntity };
                }                                            
            }
        }



        void SyncDriverCardExpiring(Tasks task, List<ScheduleItem> currentDriverScheduleItems, EntityFilter driverEntity)
        {
            // The status and the date come straight from the task row. With no ValidUntil, an
            // active status returns null and leaves the existing reminder as it is.
            var scheduleItem = SyncBase(TaskCategoryType.DriverCardExpiring, task.DriverCardExpirationDateStatus, currentDriverScheduleItems, task.ValidUntil);

            if (scheduleItem != null)
            {
                scheduleItem.Title = TextResources.GetText(7379, "Ablauf Fahrerkarte");

                if (driverEntity != null)
                {
                    scheduleItem.DriverList = new List<EntityFilter>() { driverEntity };
                }
            }
        }

        void SyncDriverLicenceCardExpiring(Tasks task, List<ScheduleItem> currentDriverScheduleItems,EntityFilter driverEntity)
        {
            // Same pattern as the driver card check, dated at the licence expiry.
            var scheduleItem = SyncBase(TaskCategoryType.DriverLicenceCardExpiring, task.DriverLicenceCardExpirationDateStatus, currentDriverScheduleItems, task.DriverLicenseExpiry);

            if (scheduleItem != null)
            {
                scheduleItem.Title = TextResources.GetText(5950, "Ablauf Führerschein");
                if (driverEntity != null)
                {
                    scheduleItem.DriverList = new List<EntityFilter>() { driverEntity };
                }
            }
        }

        void SyncVehicleNextCollection(Tasks task, List<ScheduleItem> currentScheduleItems,EntityFilter entityEntity)
        {
            TaskScheduleStatus tss;
            DateTime? collectionExpirationDate;
            DateTime? limitDate;
            int? days;
            string daysMissedText;

            // Works out the status and date from the missed-days and warn-days thresholds; only
            // tss and collectionExpirationDate are used here.
            TasksRules.CalcNextCollection(task, Settings.TasksParamsObj.VehicleMissedDays, Settings.TasksParamsObj.VehicleWarnDays, out tss,
                out collectionExpirationDate, out limitDate, out days, out daysMissedText);

            // The reminder is dated at the computed collection due date, not at a field of the
            // task.
            var scheduleItem = SyncBase(TaskCategoryType.VehicleNextCollection, tss, currentScheduleItems, collectionExpirationDate);

            if (scheduleItem != null)
            {
                scheduleItem.Title = TextResources.GetText(7576, "Fahrzeugdaten auslesen");

                if (entityEntity!=null)
                {
                    scheduleItem.VehicleList = new List<EntityFilter>() { entityEntity };
                }
            }
        }

        void SyncVehicleCalibrationExpired(Tasks task, List<ScheduleItem> currentScheduleItems,EntityFilter entityEntity)
        {
            TaskScheduleStatus tss = TaskScheduleStatus.Skip;

            // With no day count the status stays Skip, so any existing calibration reminder is
            // marked complete.
            if (task.VehicleCalibrationExpirationDateInDays!=null)
            {
                tss = TasksRules.SetStatusFromDays(task.VehicleCalibrationExpirationDateInDays.Value, Settings.TasksParamsObj.VehicleWarnValidDays, 0);
            }

            // The reminder is dated at ValidUntil. Warn or Missed with no ValidUntil returns null
            // and leaves the reminder untouched.
            var scheduleItem = SyncBase(TaskCategoryType.VehicleCalibrationExpired, tss,  currentScheduleItems, task.ValidUntil);

            if (scheduleItem != null)
            {
                scheduleItem.Title = TextResources.GetText(7577, "Ablauf Kalibrierung Fahrzeug");
                if (entityEntity!=null)
                {
                    scheduleItem.VehicleList = new List<EntityFilter>() { entityEntity };
                }
            }
        }

        void SyncCompanyExpiringCard(Tasks task, List<ScheduleItem> currentScheduleItems)
        {
            var scheduleItem = SyncBase(TaskCategoryType.CompanyCardExpired, task.VehicleCalibrationExpirationDateStatus, currentScheduleItems, task.ExpirationDate);

            if (scheduleItem != null)
            {
                scheduleItem.Title = TextResources.GetText(7578, "Ablauf Unternehmenkarte");
            }
        }

        /// <summary>
        /// Handles one reminder per category for an entity. Warn or Missed opens or updates
        /// the reminder at startTime. Any other status marks an existing reminder complete. It
        /// returns null when there is no reminder, or when an active status comes with no date, and
        /// existing reminders are left alone in that case.
        /// </summary>
        ScheduleItem SyncBase(TaskCategoryType type, TaskScheduleStatus status, List<ScheduleItem> currentDriverScheduleItems, DateTime? startTime)
        {
            // Only the first reminder of the category is used, and any further ones stay as they
            // are. Reminders without a category never match.
            ScheduleItem scheduleItem = currentDriverScheduleItems.FirstOrDefault(x => x.Category?.Type == type);
            

            if (status == TaskScheduleStatus.Warn || status == TaskScheduleStatus.Missed )
            {
                if (startTime == null)
                    return null;

                if (scheduleItem == null)
                {
                    scheduleItem = GetNewScheduleTaskItem(type);
                    // Adding to the caller's list lets Sync collect the new reminder. A later row
                    // for the same entity then finds and updates it instead of creating a second
                    // one.
                    currentDriverScheduleItems.Add(scheduleItem);
                }

                // Start and stop are the same instant. IsComplete is cleared so that a reminder
                // completed earlier reopens when the condition returns.
                scheduleItem.StartDateTime = scheduleItem.StopDateTime = startTime.Value;
                scheduleItem.IsComplete = false;
            }
            else
            {
                if (scheduleItem != null)
                {
                    scheduleItem.IsComplete = true;
                    // Only this branch sets EntityState.Changed. An opened or moved reminder is
                    // not given that state here.
                    scheduleItem.EntityState = EntityState.Changed;
                }
            }

            return scheduleItem;
        }


        /// <summary>
        /// First throws when there is no admin user. The first admin's IxUser goes into the
        /// defaults, together with the general settings for Laws.Eec.
        /// </summary>
        public static TasksParamsForSync GetDefaulTasksParamsForSync()
        {
            UserLoader userLoader = new UserLoader( MainProperties.ConnectionString);
            var adminUsers = userLoader.GetAdminUsers();

            return TasksParamsForSyncRules.GetDefaulTasksParamsForSync(MainProperties.ToCommonProperties(Laws.Eec).GSettings, adminUsers.First().IxUser);
        }

        /// <summary>
        /// First throws when Init loaded no system category of this type. Every new reminder gets
        /// the same _usersAssociated list instance as its UserList.
        /// </summary>
        public ScheduleItem GetNewScheduleTaskItem(TaskCategoryType categoryType)
        {

            ScheduleItem scheduleItem = new ScheduleItem()
            {
                Category=ScheduleCategories.First(x=>x.IsSystem && x.Type==categoryType),
                Type=ScheduleItemType.Task,
                IsSystem=true
            };

            scheduleItem.IsNew = true;
            ScheduleItemRules.SetAuditFields(scheduleItem, MainProperties.UserId);
            scheduleItem.UserList = _usersAssociated;

            return scheduleItem;
        }
    }
}
