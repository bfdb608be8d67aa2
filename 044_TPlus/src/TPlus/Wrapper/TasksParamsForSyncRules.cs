/*
 * Builds and refreshes the TasksParams option set used for task synchronisation.
 * GetDefaulTasksParamsForSync creates an inactive, never-run entry with every listed Show flag on,
 * then passes its options through InitOptions. InitOptions copies each warning and missed-day
 * threshold from the pane settings and records whether any of them changed. It then applies the
 * user, time zone and UTC view, calls TasksRules.SetAllTaskRules, stores the group filter and ends
 * with SetOptions. SetOptions derives the date window from the current local date and the months
 * value that InitOptions has just written, so it must run after that copy.
 */
using System;
using DradeVik.Tplus.CommonProperties;
using DradeVik.TPlus.Wrapper;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;

namespace TPlus.Wrapper
{
    public class TasksParamsForSyncRules
    {
        public static TasksParamsForSync GetDefaulTasksParamsForSync(CommonSettings settings, long adminUserId)
        {
            TasksParamsForSync defaultTasksParamsForSync = new TasksParamsForSync();
            defaultTasksParamsForSync.IsActive = false;
            defaultTasksParamsForSync.DateLastRun = null;
            defaultTasksParamsForSync.TasksParamsObj = new TasksParams()
            {
                ShowDriverArchive = true,
                ShowDriverRenew = true,
                ShowDrvlicexpiry = true,
                ShowDriverArchiveGaps = true,
                ShowDriverLicenseControl = true,
                ShowDriverVerify = true,
                ShowDriverVerifyMask = true,
                ShowVehicleArchive = true,
                ShowVehicleArchiveGaps = true,
                ShowVehicleCalibration = true,
                ShowVehicleCompanyLocks = true
            };
            // reload is passed as true here, so Reload ends true whatever GetParam finds. The
            // filter string 1=1 is a condition that holds for everything.
            InitOptions(settings, defaultTasksParamsForSync.TasksParamsObj, 
                adminUserId, true, "1=1");
            return defaultTasksParamsForSync;
        }

        public static void SetOptions(TasksParams options)
        {
            // Retain is tomorrow's date moved back by WarnUpToAfterLeaveMonths months; with 6, for
            // example, it is the day after today, six months ago. Dates come from DateTime.Now,
            // the local clock, not from TimeZoneId.
            options.Retain = DateTime.Now.Date.AddDays(1).AddMonths(
                -options.WarnUpToAfterLeaveMonths);
            options.DriverVerifyEnd = DateTime.Now.Date;
            // The driver verify window spans the five years ending today.
            options.DriverVerifyStart = DateTime.Now.Date.AddYears(-5);
        }


        public static void InitOptions(CommonSettings settings, 
            TasksParams options, long userId, bool reload, string groupFilterCondition)
        {
            // Each GetParam call always returns the settings value, so the incoming option is
            // overwritten. The call only ORs into reload whether the two values differed.
            options.WarnUpToAfterLeaveMonths = GetParam(options.WarnUpToAfterLeaveMonths, 
                settings.PaneTodo.WarnUpToAfterLeaveMonths, ref reload);
            options.DriverWarnDays = GetParam(options.DriverWarnDays, 
                settings.PaneTodo.DriverWarnDays, ref reload);
            options.DriverMissedDays = GetParam(options.DriverMissedDays, 
                settings.PaneTodo.DriverMissedDays, ref reload);
            options.DriverWarnValidDays = GetParam(options.DriverWarnValidDays, 
                settings.PaneTodo.DriverWarnValidDays, ref reload);
            options.LicenseWarnDays = GetParam(options.LicenseWarnDays, 
                settings.PaneTodo.LicenseWarnDays, ref reload);
            options.LicenseMissedDays = GetParam(options.LicenseMissedDays, 
                settings.PaneTodo.LicenseMissedDays, ref reload);
            options.DrvLicExpiryWarnDays = GetParam(options.DrvLicExpiryWarnDays, 
                settings.PaneTodo.DriverLicenseExpiryWarnDays, ref reload);
            options.BKFQCardExpirationDateWarnDays = GetParam(options.BKFQCardExpirationDateWarnDays, 
                settings.PaneTodo.BKFQCardExpirationDateWarnDays, ref reload);
            options.DocumentExpirationWarnDays = GetParam(options.DocumentExpirationWarnDays, 
                settings.PaneTodo.DocumentExpirationWarnDays, ref reload);
            options.VehicleWarnDays = GetParam(options.VehicleWarnDays, 
                settings.PaneTodo.VehicleWarnDays, ref reload);
            options.VehicleMissedDays = GetParam(options.VehicleMissedDays, 
                settings.PaneTodo.VehicleMissedDays, ref reload);
            options.VehicleWarnValidDays = GetParam(options.VehicleWarnValidDays, 
                settings.PaneTodo.VehicleWarnValidDays, ref reload);
            options.CompanyCardWarnDays = GetParam(options.CompanyCardWarnDays, 
                settings.PaneTodo.CompanyWarnDays, ref reload);
            options.CompanyCardMissedDays = GetParam(options.CompanyCardMissedDays, 
                settings.PaneTodo.CompanyMissedDays, ref reload);
            options.UserId = userId;
            options.TimeZoneId = settings.PaneUser.TimeZone;
            options.ShowUtc = settings.PaneView.ShowUtc;
            options.Reload = reload;

            // Runs after all thresholds and user fields are set, and before GroupFilterCondition
            // and the date window are written.
            TasksRules.SetAllTaskRules(options);
            options.GroupFilterCondition = groupFilterCondition;
            SetOptions(options);
        }

        //se obtiene si cambio algun parametro
        private static int GetParam(int last, int now, ref bool updated)
        {
            // For example, last 30 and now 14 returns 14 and sets updated to true. Once true,
            // updated stays true for the rest of the calls.
            int result = now;
            updated |= (result != last);
            return result;
        }

    }
}
