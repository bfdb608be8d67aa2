/*
 * Builds a task schedule query from request parameters, runs it and returns the resulting archive
 * tasks sorted by due status. All option flags, filters and user and connection data are copied
 * onto the schedule's options first. The driver, vehicle and company masks are then derived from
 * those options, and only after that is the schedule refreshed and converted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TPlus.Wrapper.TaskSchedule;
using GaltaFen.DataContract;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Queries;

namespace DradeVik.TPlus.Wrapper
{
    /// <summary>
    /// Holds the connection string and document loader that every schedule built by GetTasksAsync
    /// receives.
    /// </summary>
    public class TasksWrapper
    {
        private readonly string _connectionString;
        private readonly DocumentLoader _documentLoader;
        public TasksWrapper(string connectionString, DocumentLoader documentLoader)
        {
            _connectionString = connectionString;
            _documentLoader = documentLoader;
        }
        public async Task<List<ArchiveTask>> GetTasksAsync(TasksParams taskParams, long userId, CommonProperties properties)
        {
            var taskSchedules = new TaskScheduleList((float)0.0, properties.GSettings, _documentLoader);

            taskSchedules.Options.ShowDriverArchive = taskParams.ShowDriverArchive;
            taskSchedules.Options.ShowDriverRenew = taskParams.ShowDriverRenew;
            taskSchedules.Options.ShowDrvlicexpiry = taskParams.ShowDrvlicexpiry;
            taskSchedules.Options.ShowDriverWeekAverage = taskParams.ShowDriverWeekAverage;
            // Driver verification is switched off here whatever the request contains; the verify
            // window is still set to run from one month ago to today.
            taskSchedules.Options.ShowDriverVerify = false;
            taskSchedules.DriverVerifyStart = DateTime.Today.AddMonths(-1);
            taskSchedules.DriverVerifyEnd = DateTime.Today;
            taskSchedules.Options.ShowDriverLicenseControl = taskParams.ShowDriverLicenseControl;
            taskSchedules.Options.ShowDriverArchiveGaps = taskParams.ShowDriverArchiveGaps;
            taskSchedules.Options.ShowDrvBkfqCardExpiry = taskParams.ShowDrvBkfqCardExpiry;
            taskSchedules.Options.ShowDrvBkfqModulesTodo = taskParams.ShowDrvBkfqModulesTodo;

            taskSchedules.Options.ShowVehicleArchive = taskParams.ShowVehicleArchive;
            taskSchedules.Options.ShowVehicleCalibration = taskParams.ShowVehicleCalibration;
            taskSchedules.Options.ShowVehicleCompanyLocks = taskParams.ShowVehicleCompanyLocks;
            taskSchedules.Options.ShowVehicleArchiveGaps = taskParams.ShowVehicleArchiveGaps;
            taskSchedules.Options.ShowCompany = taskParams.ShowCompany;
           
            // The driver id and id list are copied only when the request supplies them, so an
            // absent or empty value leaves the options' existing value in place.
            if (taskParams.DriverId.HasValue)
            {
                taskSchedules.Options.DriverId = taskParams.DriverId;
            }
            
            if((taskParams.DriverIdList !=null) && (taskParams.DriverIdList.Count > 0))
            {
                taskSchedules.Options.DriverIdList = taskParams.DriverIdList;
            }
            // The group filter is built from the group id and a condition derived from the parent
            // list, and the same group id is also stored on the options.
            taskSchedules.GroupFilter = new EntityFilter(0, taskParams.GroupId.ToString(), LoadTree.GetParentListCondition(taskParams.ParentList)) { GroupId = taskParams.GroupId };
            taskSchedules.Options.GroupId = taskParams.GroupId;
            taskSchedules.Options.ShowUtc = taskParams.ShowUtc;
            taskSchedules.Options.TimeZoneId = taskParams.TimeZoneId;
            taskSchedules.Options.Timezone = taskParams.Timezone;
            taskSchedules.Options.UserId = userId;
            taskSchedules.Options.ConnectionString = _connectionString;
            
            // The mask rules read the options object, so these three lines must come after every
            // option above has been set.
            taskSchedules.Options.ShowDriverMask = TasksRules.SetDriverTaskRules(taskSchedules.Options).ShowDriverMask;
            taskSchedules.Options.ShowVehicleMask = TasksRules.SetVehicleTaskRules(taskSchedules.Options).ShowVehicleMask;
            taskSchedules.Options.ShowCompanyMask = TasksRules.SetCompanyTaskRules(taskSchedules.Options).ShowCompanyMask;

            await taskSchedules.Refresh(true, null);

            // Tasks are ordered by DueStatus from highest to lowest.
            var taskList = TasksRules.ConvertTaskScheduleList(taskSchedules, taskParams).OrderByDescending(x => x.DueStatus).ToList();

            return taskList;
        }

    }

}
