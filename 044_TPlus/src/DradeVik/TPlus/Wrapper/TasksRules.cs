/*
 * Turns stored task records for drivers, vehicles and company cards into dated, graded statuses,
 * and then into flat archive rows for display. The SetXTaskRules methods derive the mask flags on
 * TasksParams from its individual show flags. SetValuesInTask converts each task's dates with the
 * parameter time zone. It then works out the collection, card, license, calibration, lock and gap
 * statuses and ORs them into TaskStatus. ConvertTaskScheduleList later reads those computed fields
 * from schedule items and emits one row per visible check, so they must be filled in first. Day
 * counts are measured against DateTime.Today or DateTime.Now, so the same task grades differently
 * from one day to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DradeVik.Resources;
using DradeVik.Tplus.Utils;

using GaltaFen.DataContract;

namespace DradeVik.TPlus.Wrapper
{
    /// <summary>
    /// Holds no state of its own: every member is static and works only on the objects passed in,
    /// apart from reading the clock.
    /// </summary>
    public static class TasksRules
    {
        /// <summary>
        /// Keeps a date only if its calendar day lies strictly between the 1970 and 2200 bounds;
        /// null and any day on or outside those bounds come back as null. A value on the 1970 bound
        /// itself, at any time of day, has a Date equal to the bound, fails the strict test and is
        /// dropped.
        /// </summary>
        public static DateTime? GetValidDate(DateTime? date, TimeZoneInfo timeZoneInfo, bool convertToLocalTime = false)
        {
            if (date.HasValue)
            {
                if (date.Value.Date > new DateTime(1970, 1, 1))
                {
                    if (date.Value.Date < new DateTime(2200, 1, 1))
                    {
                        // The flag is passed inverted, so the default call with convertToLocalTime
                        // false hands true to ToDisplaytime.
                        return date.Value.ToDisplaytime(!convertToLocalTime, timeZoneInfo);
                    }
                }
            }

            return null;
        }

        #region Task Rules

        /// <summary>
        /// ShowDriverVerifyMask is derived first because ShowDriverMask includes it; swapping the
        /// two assignments would make ShowDriverMask read a stale verify mask. Callers should keep
        /// the returned value, as SetAllTaskRules does.
        /// </summary>
        public static TasksParams SetDriverTaskRules(TasksParams taskparams)
        {
            taskparams.ShowDriverVerifyMask = taskparams.ShowDriverVerify ||
                                              taskparams.ShowDriverVerifyChanged ||
                                              taskparams.ShowDriverVerifyGaps;

            // ShowExpiringDocuments also feeds ShowVehicleMask, so turning it on sets both the
            // driver and the vehicle mask.
            taskparams.ShowDriverMask = taskparams.ShowDriverArchive ||
                                        taskparams.ShowDriverRenew ||
                                        taskparams.ShowDriverArchiveGaps ||
                                        taskparams.ShowDrvlicexpiry ||
                                        taskparams.ShowDriverVerifyMask ||
                                        taskparams.ShowDriverWeekAverage ||
                                        taskparams.ShowDriverLicenseControl ||
                                        taskparams.ShowExpiringDocuments ||
                                        taskparams.ShowDrvBkfqCardExpiry ||
                                        taskparams.ShowDrvBkfqModulesTodo;

            return taskparams;
        }

        public static TasksParams SetVehicleTaskRules(TasksParams taskparams)
        {
            taskparams.ShowVehicleMask = taskparams.ShowVehicleArchive ||
                                         taskparams.ShowVehicleArchiveGaps ||
                                         taskparams.ShowVehicleCalibration ||
                                         taskparams.ShowVehicleCompanyLocks ||
                                         taskparams.ShowExpiringDocuments;

            return taskparams;
        }

        /// <summary>
        /// The company mask mirrors ShowCompany one to one.
        /// </summary>
        public static TasksParams SetCompanyTaskRules(TasksParams taskparams)
        {
            taskparams.ShowCompanyMask = taskparams.ShowCompany;
            return taskparams;
        }

        /// <summary>
        /// Each step works on the result of the previous one. None of the three reads a mask
        /// another one sets, so their order does not change the outcome.
        /// </summary>
        public static TasksParams SetAllTaskRules(TasksParams taskparams)
        {
            taskparams = SetDriverTaskRules(taskparams);
            taskparams = SetVehicleTaskRules(taskparams);
            taskparams = SetCompanyTaskRules(taskparams);
            return taskparams;
        }
        #endregion

        /// <summary>
        /// Changes each task in place; an empty list does nothing. A task with an unknown type
        /// aborts the loop with the exception from SetValuesInTask, leaving the earlier tasks
        /// already converted.
        /// </summary>
        public static void SetValuesInTasksList(List<Tasks> list, TasksParams taskparams)
        {
            foreach (var item in list)
            {
                SetValuesInTask(item, taskparams);
            }
        }

        /// <summary>
        /// Fills in every derived field of one task from its stored dates and the thresholds in
        /// taskparams, changing the task in place. Running it twice would pass converted dates
        /// through GetValidDate again and append to Label again. LockDate is used as stored: a
        /// download counts for the lock only when the lock lies more than a day before the event's
        /// day. So a lock at midnight on day 10 is Ok with an event on day 12 but Warn with one on
        /// day 11.
        /// </summary>
        public static void SetValuesInTask(Tasks task, TasksParams taskparams)
        {
            // The time zone is looked up again for every task, so SetValuesInTasksList loads it
            // once per item.
            TimeZoneInfo tzi = TimeUtils.LoadTimezoneInfo(taskparams.TimeZoneId);
            // convert UTC time from DB to local time in TimezoneParam
            task.DateStart = GetValidDate(task.DateStart, tzi);
            // Dates outside the GetValidDate bounds become null here, and every HasValue check
            // below then treats them as absent.
            task.DateEnd = GetValidDate(task.DateEnd, tzi);
            task.DriverLicenseExpiry = GetValidDate(task.DriverLicenseExpiry, tzi);
            task.LastGapStart = GetValidDate(task.LastGapStart, tzi);
            task.LastGapEnd = GetValidDate(task.LastGapEnd, tzi);
            task.ValidUntil = GetValidDate(task.ValidUntil, tzi);
            task.LastRef = GetValidDate(task.LastRef, tzi);
            task.LastCollection = GetValidDate(task.LastCollection, tzi);
            task.LastEvent = GetValidDate(task.LastEvent, tzi);

            // Uses the converted DateEnd, so an end date dropped by GetValidDate adds no suffix. A
            // label X with an end date becomes X, two spaces, a dash and the short date from
            // ToStr.
            if (task.DateEnd.HasValue)
            {
                task.Label = task.Label + @"  - " + ToStr(task.DateEnd);
            }

            int missedDays;
            int warnDays;
            // Picks the overdue and warning thresholds per task type. An unknown type throws after
            // the dates above were already converted, so the task is left partly updated.
            switch (task.TaskType)
            {
                case TasksParams.TaskType.Driver:
                    missedDays = taskparams.DriverMissedDays;
                    warnDays = taskparams.DriverWarnDays;
                    // A driver with no LastRef, including one whose LastRef was dropped by
                    // GetValidDate, is marked by three asterisks appended to the label.
                    if (!task.LastRef.HasValue)
                    {
                        task.Label = task.Label + " ***";
                    }

                    break;
                case TasksParams.TaskType.Vehicle:
                    missedDays = taskparams.VehicleMissedDays;
                    warnDays = taskparams.VehicleWarnDays;
                    break;
                case TasksParams.TaskType.Company:
                    missedDays = taskparams.CompanyCardMissedDays;
                    warnDays = taskparams.CompanyCardWarnDays;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            // calculate next due date independent from task type
            TasksParams.TaskScheduleStatus taskStatus;
            DateTime? collectionExpirationDate, limitDate;
            int? daysUntilExpiration;
            string info;

            // NextCollection receives what CalcNextCollection returns, which is the last
            // collection or event date itself. The computed due date arrives through
            // collectionExpirationDate and goes to ExpirationDate.
            task.NextCollection = CalcNextCollection(task, missedDays, warnDays, out taskStatus, out collectionExpirationDate, out limitDate, out daysUntilExpiration, out info);
            task.ExpirationDate = collectionExpirationDate;
            // Stores the collection day count for every task type. For a vehicle with ValidUntil,
            // the calibration branch below replaces it with the calibration day count.
            task.VehicleCalibrationExpirationDateInDays = daysUntilExpiration;
            task.NextCollectionStatus = taskStatus;

            if (task.TaskType == TasksParams.TaskType.Driver)
            {
                if (task.DriverLicenseExpiry.HasValue)
                {
                    // Counts days from today to the license expiry. The result is null when the
                    // expiry is not before DateEnd, meaning the driver left before the license ran
                    // out, and the status below is then not assigned.
                    task.DriverLicenceCardExpirationDateInDays = CalcNumDaysLeftUntilExpiration(task.DriverLicenseExpiry.Value, task.DateEnd);
                    if (task.DriverLicenceCardExpirationDateInDays.HasValue)
                    {
                        // Missed once the expiry day has passed (days below 0), Warn while fewer
                        // than DrvLicExpiryWarnDays remain, otherwise Ok.
                        task.DriverLicenceCardExpirationDateStatus = SetStatusFromDays(task.DriverLicenceCardExpirationDateInDays.Value, taskparams.DrvLicExpiryWarnDays, 0);
                    }
                }

                /* driver card expiry */
                if (task.ValidUntil.HasValue)
                {
                    // This marks the start of the warning window, DriverWarnValidDays before
                    // ValidUntil. Inside the window the end passed on is ValidUntil plus one day,
                    // so days are always computed. Outside it the end is now, and with a
                    // non-negative DriverWarnValidDays ValidUntil is then not before now, so no
                    // days result. With warn 30 and a card valid for 10 more days, days are 10 and
                    // the status is Warn; with 60 days left, days are null and the status is Ok.
                    DateTime yesterday =
                        (task.ValidUntil.Value
                            .AddDays(-taskparams.DriverWarnValidDays));
                    DateTime currentDate = DateTime.Now;
                    if (yesterday < DateTime.Now)
                    {
                        currentDate = task.ValidUntil.Value.AddDays(1);
                    }

                    task.DriverCardExpirationDateInDays = CalcNumDaysLeftUntilExpiration(task.ValidUntil.Value, currentDate);
                    if (task.DriverCardExpirationDateInDays.HasValue)
                    {
                        task.DriverCardExpirationDateStatus = SetStatusFromDays(task.DriverCardExpirationDateInDays.Value, taskparams.DriverWarnValidDays, 0);
                    }
                    else
                    {
                        // Null days mean the card is outside its warning window, which counts as
                        // Ok.
                        task.DriverCardExpirationDateStatus = TasksParams.TaskScheduleStatus.Ok;
                    }

                    // Text form of the card status; GetStatusString gives null for Skip.
                    task.ValidUntilStatus = GetStatusString(task.DriverCardExpirationDateStatus);
                }
            }
            else if (task.TaskType == TasksParams.TaskType.Vehicle)
            {
                /* calibration expiry */
                if (task.ValidUntil.HasValue)
                {
                    // Calibration days count from today to ValidUntil. They are null when
                    // ValidUntil is not before DateEnd, i.e. the vehicle left service before the
                    // calibration ran out, and that case is graded Ok.
                    task.VehicleCalibrationExpirationDateInDays = CalcNumDaysLeftUntilExpiration(task.ValidUntil.Value, task.DateEnd);
                    if (task.VehicleCalibrationExpirationDateInDays.HasValue)
                    {
                        // Missed once ValidUntil has passed, Warn with fewer than
                        // VehicleWarnValidDays left, otherwise Ok.
                        task.VehicleCalibrationExpirationDateStatus = SetStatusFromDays(task.VehicleCalibrationExpirationDateInDays.Value, taskparams.VehicleWarnValidDays, 0);
                    }
                    else
                    {
                        task.VehicleCalibrationExpirationDateStatus = TasksParams.TaskScheduleStatus.Ok;
                    }

                    task.ValidUntilStatus = GetStatusString(task.VehicleCalibrationExpirationDateStatus);
                }
            }

            /* Vehicle Company lock ...*/
            if (!task.LockDate.HasValue)
            {
                /* no lock date?- no lock status set. */
                task.VehicleCompanyLockStatus = TasksParams.TaskScheduleStatus.Skip;
            }
            else if (task.LockEver > 0)
            {
                /*  if LockEver is set it might produce duplicates and doesn't change any more
                 *  Fahrzeugeinheit bereits verschlossen -> rot */
                task.VehicleCompanyLockStatus = TasksParams.TaskScheduleStatus.Missed;
            }
            else if (task.LastEvent != null && (task.LockDate < task.LastEvent.Value.Date.AddDays(-1)))
            {
                /* Last download is after the lock date -> valid */
                task.VehicleCompanyLockStatus = TasksParams.TaskScheduleStatus.Ok;
            }
            else
            {
                /* no download after the lock date -> action still needed -> gelb */
                task.VehicleCompanyLockStatus = TasksParams.TaskScheduleStatus.Warn;
            }

            // Either an open gap start or a missing day marks the gap check Missed. With neither,
            // it is Skip, which suppresses the gap rows in ConvertTaskScheduleList.
            if (task.LastGapStart != null || task.LastMissingDay != null)
            {
                task.DataGapStatus = TasksParams.TaskScheduleStatus.Missed;
            }
            else
            {
                task.DataGapStatus = TasksParams.TaskScheduleStatus.Skip;
            }

            // Uses the converted ValidUntil, so a date dropped by GetValidDate gives null here.
            task.ValidUntilInDays = CalcValidUntilDay(task.ValidUntil);

            // The next license check is the last check's day plus the interval, with 0 when the
            // interval is unset. With no last check at all it defaults to today, giving 0
            // remaining days.
            DateTime nextVerifyDate = task.LicVerifyLastCheck?.Date.AddDays(task.LicVerifyCheckInterval ?? 0)
                                      ?? DateTime.Today;

            // Last check 170 days ago with interval 180 leaves 10 days. With no last check, the 0
            // days grade as Warn below whenever LicenseWarnDays is positive: 0 is not below the
            // miss limit 0 but is below the warn limit.
            var licVerifyRemainingDays = (nextVerifyDate - DateTime.Today).Days;

            /* this is the most severe color on the right */
            task.TaskStatus = task.NextCollectionStatus | task.DriverLicenceCardExpirationDateStatus | task.DriverCardExpirationDateStatus;
            // Only drivers fold in the license check status, which is not stored in a field of its
            // own. The OR keeps every level present, and GetMostSevereStatus later picks the
            // worst.
            if (task.TaskType == TasksParams.TaskType.Driver)
            {
                task.TaskStatus = task.TaskStatus | SetStatusFromDays(licVerifyRemainingDays, taskparams.LicenseWarnDays, 0);
            }

            // Text form of the collection status, null for Skip.
            task.CollectionExpirationStatus = GetStatusString(task.NextCollectionStatus);

            // Reduces the combined flags to the single worst level, stored as an int.
            task.TaskMostSevereStatus = GetMostSevereStatus(task.TaskStatus);
        }

        /// <summary>
        /// Recomputes only the collection status, with the same per-type thresholds as
        /// SetValuesInTask. It converts no dates, leaves the label alone and discards the other
        /// outputs. An unknown task type throws InvalidOperationException here, not
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static TasksParams.TaskScheduleStatus GetNextCollectionStatus(Tasks task, TasksParams param)
        {
            TasksParams.TaskScheduleStatus taskStatus;
            DateTime? collectionExpirationDate, limitDate;
            int? daysUntilExpiration;
            string info;

            int missedDays;
            int warnDays;
            switch (task.TaskType)
            {
                case TasksParams.TaskType.Driver:
                    missedDays = param.DriverMissedDays;
                    warnDays = param.DriverWarnDays;
                    break;
                case TasksParams.TaskType.Vehicle:
                    missedDays = param.VehicleMissedDays;
                    warnDays = param.VehicleWarnDays;
                    break;
                case TasksParams.TaskType.Company:
                    missedDays = param.CompanyCardMissedDays;
                    warnDays = param.CompanyCardWarnDays;
                    break;

                default:
                    throw new InvalidOperationException();
            }

            CalcNextCollection(task, missedDays, warnDays, out taskStatus, out collectionExpirationDate, out limitDate, out daysUntilExpiration, out info);
            return taskStatus;
        }

        /// <summary>
        /// Works out when the last collection expires and how it is graded. Drivers and company
        /// cards use LastCollection; vehicles and any other type use LastEvent. Without such a date
        /// every output keeps its preset (Skip, no expiration, limit MaxValue) and null is
        /// returned. The return value is that last date itself, not the expiration.
        /// </summary>
        public static DateTime? CalcNextCollection(Tasks task, int missedDays, int warnDays, out TasksParams.TaskScheduleStatus locStatus, out DateTime? collectionExpirationDate, out DateTime? limitDate, out int? daysUntilExpiration, out string info)
        {
            /* Preset outputs with default results */
            locStatus = TasksParams.TaskScheduleStatus.Skip;
            limitDate = DateTime.MaxValue;
            collectionExpirationDate = null;
            daysUntilExpiration = null;
            info = null;

            DateTime? lastcollection = (task.TaskType == TasksParams.TaskType.Driver || task.TaskType == TasksParams.TaskType.Company)
                ? task.LastCollection
                : task.LastEvent;

            if (lastcollection != null)
            {
                // An end date caps the schedule: nothing falls due beyond the day the driver, card
                // or vehicle left.
                limitDate = task.DateEnd?.Date ?? DateTime.MaxValue;

                // A last date on or after the end day means nothing more is due. The else branch
                // then reports Ok with an info text naming the end date.
                if (lastcollection < limitDate)
                {
                    // With missedDays 28, warnDays 7 and a collection 10 days ago, the expiration
                    // is 18 days from today.
                    collectionExpirationDate = lastcollection.Value.AddDays(missedDays);
                    if (collectionExpirationDate > limitDate)
                    {
                        // Clamps the due date so it never passes the end day; with an end 5 days
                        // away, the 18 days above become that end.
                        collectionExpirationDate = limitDate;
                    }

                    daysUntilExpiration = (collectionExpirationDate.Value.Date - DateTime.Today).Days;
                    // The warn limit is missedDays minus warnDays, so a collection turns Warn once
                    // it is more than warnDays old. In the example, 18 is below 21 and gives Warn.
                    // A collection 5 days ago gives 23, which is Ok; one 30 days ago gives -2,
                    // which is Missed.
                    locStatus = SetStatusFromDays(daysUntilExpiration.Value, missedDays - warnDays, 0);
                }
                else
                {
                    locStatus = TasksParams.TaskScheduleStatus.Ok; // DID in past -> VALID
                    if (task.TaskType == TasksParams.TaskType.Vehicle)
                    {
                        // Text id 5931 for vehicles, 5634 for the others, each formatted with the
                        // end date through ToStr.
                        info = TextResources.GetText(5931, "Außerbetrieb am {0}", ToStr(task.DateEnd));
                    }
                    else
                    {
                        info = TextResources.GetText(5634, "Austritt am {0}", ToStr(task.DateEnd));
                    }
                }
            }

            // Returned unchanged; SetValuesInTask stores it as NextCollection.
            return lastcollection;
        }

        /* calc remaining lifetime, null: no date */
        public static int? CalcNumDaysLeftUntilExpiration(DateTime expiry, DateTime? end)
        {
            // Days are counted from today, not from end; end only decides whether a count is
            // wanted at all. With the expiry 40 days away and the end 10 days away the result is
            // null; with no end it is 40.
            int? daysLeft = null;

            if (expiry < (end ?? DateTime.MaxValue))
            {
                daysLeft = (expiry.Date - DateTime.Today).Days;
            }

            // else: driver/company left or vehicle sold -> no days needed

            return daysLeft;
        }

        /// <summary>
        /// Grades a day count against two limits, testing the miss limit first: below missLimit is
        /// Missed, else below warnLimit is Warn, else Ok. With missLimit 0 and warnLimit 30, -1 is
        /// Missed, 0 and 29 are Warn, and 30 is Ok. If warnLimit is not above missLimit, Warn can
        /// never result.
        /// </summary>
        public static TasksParams.TaskScheduleStatus SetStatusFromDays(int sort, int warnLimit, int missLimit)
        {
            var taskStatus = TasksParams.TaskScheduleStatus.Ok;
            if (sort < missLimit)
            {
                taskStatus = TasksParams.TaskScheduleStatus.Missed;
            }
            else if (sort < warnLimit)
            {
                taskStatus = TasksParams.TaskScheduleStatus.Warn;
            }

            return taskStatus;
        }

        /// <summary>
        /// Flattens computed schedule items into archive rows: a read row per item, then gap rows,
        /// then check rows while the entity has not ended. Each row repeats the item's Key, Source
        /// and Label, so one item can yield several rows with the same Id. Extra rows need a
        /// non-Skip status on the task or item and the matching show flag in taskparams.
        /// </summary>
        public static List<ArchiveTask> ConvertTaskScheduleList(global::TPlus.Wrapper.TaskSchedule.TaskScheduleList taskSchedules, TasksParams taskparams)
        {
            // Neither variable is ever assigned, so every use of them yields null.
            int? validDays = null;
            DateTime? defaultEvent = null;

            var archiveTasks = new List<ArchiveTask>();

            foreach (var taskitem in taskSchedules)
            {
                // Prefers the computed expiration and falls back to the last event when no
                // expiration was set.
                DateTime? dueDate = taskitem.CurrentTask.LastEvent;
                if (taskitem.CurrentTask.ExpirationDate != null)
                {
                    dueDate = taskitem.CurrentTask.ExpirationDate.Value;
                }

                // An entity with no end date always counts as current; one with an end date counts
                // as current only while that end still lies ahead. Ended entities keep their read
                // and gap rows but get no driver or vehicle check rows.
                bool notInThePast = true;
                if (taskitem.CurrentTask.DateEnd != null)
                {
                    notInThePast = DateTime.Now < taskitem.CurrentTask.DateEnd.Value;
                }

                // ValidInDays counts whole days from today to the expiration day, negative when
                // overdue.
                ArchiveTask archiveTask = new ArchiveTask()
                                          {
                                              Id = taskitem.Key,
                                              Source = taskitem.Source,
                                              Description = taskitem.Label,
                                              DueDate = dueDate,
                                              LastEvent = taskitem.CurrentTask.LastEvent,
                                              LastCollection = taskitem.CurrentTask.LastCollection,
                                              DueStatus = taskitem.CurrentTask.NextCollectionStatus,
                                              ValidInDays = taskitem.CurrentTask.ExpirationDate == null ? validDays : (taskitem.CurrentTask.ExpirationDate.Value.Date - DateTime.Today.Date).Days,
                                          };

                ArchiveTask at = archiveTask;

                // Sets the line type per source; any other source keeps whatever LineType a new
                // ArchiveTask starts with.
                if (taskitem.Source == TasksParams.TaskType.Driver)
                {
                    at.LineType = TaskLineType.DriverRead;
                }
                else if (taskitem.Source == TasksParams.TaskType.Vehicle)
                {
                    at.LineType = TaskLineType.VehicleRead;
                }
                else if (taskitem.Source == TasksParams.TaskType.Company)
                {
                    at.LineType = TaskLineType.ReadCompany;
                }

                // The read row is built for every item but added only when the show flag for its
                // source is on; the rows below do not depend on it.
                if ((taskitem.Source == TasksParams.TaskType.Driver && taskparams.ShowDriverArchive) ||
                    (taskitem.Source == TasksParams.TaskType.Vehicle && taskparams.ShowVehicleArchive) ||
                    (taskitem.Source == TasksParams.TaskType.Company && taskparams.ShowCompany))
                {
                    archiveTasks.Add(at);
                }

                // Detail rows take their Info from Lines starting at index 1, advancing only when
                // a row is added. The order is gap, missing day, license control, Bkfq card, Bkfq
                // modules; the vehicle lock row reads the current index without advancing. Lines
                // must hold one entry per added row in that order, or rows pick up another row's
                // text.
                int lineindex = 1;

                if (taskitem.CurrentTask.DataGapStatus != TasksParams.TaskScheduleStatus.Skip)
                {
                    // Either gap flag enables the gap rows for every source, not only for the
                    // matching one.
                    if (taskparams.ShowDriverArchiveGaps || taskparams.ShowVehicleArchiveGaps)
                    {
                        // Reads Lines[lineindex][0] without a bounds check, so Lines needs an
                        // entry for this row.
                        if (taskitem.CurrentTask.LastGapStart != null)
                        {
                            archiveTasks.Add(new ArchiveTask()
                                             {
                                                 Id = taskitem.Key,
                                                 Source = taskitem.Source,
                                                 LineType = TaskLineType.DataGap,
                                                 Description = taskitem.Label,
                                                 DueDate = taskitem.CurrentTask.LastGapStart,
                                                 LastEvent = taskitem.CurrentTask.LastEvent,
                                                 LastCollection = taskitem.CurrentTask.LastCollection,
                                                 DueStatus = taskitem.CurrentTask.DataGapStatus,
                                                 ValidInDays = taskitem.CurrentTask.ExpirationDate == null ? validDays : (taskitem.CurrentTask.ExpirationDate.Value.Date - DateTime.Today.Date).Days,
                                                 Info = taskitem.Lines[lineindex][0].Text
                                             });
                            // Advances only because this row consumed a line.
                            lineindex++;
                        }

                        // Missing days get their own row type, with the missing day as due date.
                        if (taskitem.CurrentTask.LastMissingDay != null)
                        {
                            archiveTasks.Add(new ArchiveTask()
                                             {
                                                 Id = taskitem.Key,
                                                 Source = taskitem.Source,
                                                 LineType = TaskLineType.DataGapErrorInData,
                                                 Description = taskitem.Label,
                                                 DueDate = taskitem.CurrentTask.LastMissingDay,
                                                 LastEvent = taskitem.CurrentTask.LastEvent,
                                                 LastCollection = taskitem.CurrentTask.LastCollection,
                                                 DueStatus = taskitem.CurrentTask.DataGapStatus,
                                                 ValidInDays = taskitem.CurrentTask.ExpirationDate == null ? validDays : (taskitem.CurrentTask.ExpirationDate.Value.Date - DateTime.Today.Date).Days,
                                                 Info = taskitem.Lines[lineindex][0].Text
                                             });
                            lineindex++;
                        }
                    }
                }


                if (taskitem.Source == TasksParams.TaskType.Driver && notInThePast)
                {
                    // The driver card and license expiry rows carry no Info and do not advance
                    // lineindex.
                    if (taskitem.CurrentTask.DriverCardExpirationDateStatus != TasksParams.TaskScheduleStatus.Skip &&
                        taskparams.ShowDriverRenew)
                    {
                        // to date
                        archiveTasks.Add(new ArchiveTask()
                                         {
                                             Id = taskitem.Key,
                                             Source = taskitem.Source,
                                             LineType = TaskLineType.DriverCardExpiration,
                                             Description = taskitem.Label,
                                             DueDate = taskitem.CurrentTask.ValidUntil,
                                             LastEvent = taskitem.CurrentTask.LastEvent,
                                             LastCollection = taskitem.CurrentTask.LastCollection,
                                             DueStatus = taskitem.CurrentTask.DriverCardExpirationDateStatus,
                                             ValidInDays = taskitem.CurrentTask.ValidUntil == null ? validDays : (taskitem.CurrentTask.ValidUntil.Value.Date - DateTime.Today.Date).Days
                                         });
                    }

                    if (taskitem.CurrentTask.DriverLicenceCardExpirationDateStatus != TasksParams.TaskScheduleStatus.Skip &&
                        taskparams.ShowDrvlicexpiry)
                    {
                        // LastCollection is rebuilt as the next license check minus the check
                        // interval, which is the last check day. This needs LicVerifyCheckInterval
                        // to have a value whenever licVerifyNextCheck does, since Nullable.Value
                        // throws otherwise.
                        archiveTasks.Add(new ArchiveTask()
                                         {
                                             Id = taskitem.Key,
                                             Source = taskitem.Source,
                                             LineType = TaskLineType.DriverLicenseExpiration,
                                             Description = taskitem.Label,
                                             DueDate = taskitem.CurrentTask.DriverLicenseExpiry,
                                             LastEvent = defaultEvent,
                                             LastCollection = taskitem.licVerifyNextCheck == null ? defaultEvent : taskitem.licVerifyNextCheck.Value.AddDays(-taskitem.CurrentTask.LicVerifyCheckInterval.Value),
                                             DueStatus = taskitem.CurrentTask.DriverLicenceCardExpirationDateStatus,
                                             ValidInDays = taskitem.CurrentTask.DriverLicenseExpiry == null ? validDays : (taskitem.CurrentTask.DriverLicenseExpiry.Value.Date - DateTime.Today.Date).Days
                                         });
                    }

                    // Requires licVerifyNextCheck, which ValidInDays dereferences below.
                    if ((taskitem.licVerifyStatus != TasksParams.TaskScheduleStatus.Skip) &&
                        (taskitem.licVerifyNextCheck != null) &&
                        taskparams.ShowDriverLicenseControl)
                    {
                        archiveTasks.Add(new ArchiveTask()
                                         {
                                             Id = taskitem.Key,
                                             Source = taskitem.Source,
                                             LineType = TaskLineType.DriverLicenseControl,
                                             Description = taskitem.Label,
                                             DueDate = taskitem.licVerifyNextCheck,
                                             LastEvent = defaultEvent,
                                             LastCollection = taskitem.licVerifyNextCheck == null ? defaultEvent : taskitem.licVerifyNextCheck.Value.AddDays(-taskitem.CurrentTask.LicVerifyCheckInterval.Value),
                                             DueStatus = taskitem.licVerifyStatus,
                                             ValidInDays = (taskitem.licVerifyNextCheck.Value.Date - DateTime.Today.Date).Days,
                                             Info = taskitem.Lines[lineindex][0].Text
                                         });
                        lineindex++;
                    }

                    if (taskitem.DriverBkfqCardExpiryStatus != TasksParams.TaskScheduleStatus.Skip &&
                        taskparams.ShowDrvBkfqCardExpiry)
                    {
                        // ValidInDays is the count already computed on the item rather than one
                        // derived from a date.
                        archiveTasks.Add(new ArchiveTask()
                                         {
                                             Id = taskitem.Key,
                                             Source = taskitem.Source,
                                             LineType = TaskLineType.DriverBkfqCardExpiration,
                                             Description = taskitem.Label,
                                             DueDate = taskitem.CurrentTask.DriverBkfqCardExpiry,
                                             LastEvent = defaultEvent,
                                             LastCollection = defaultEvent,
                                             DueStatus = taskitem.DriverBkfqCardExpiryStatus,
                                             ValidInDays = taskitem.drvBkfqCardExpiryNextIn,
                                             Info = taskitem.Lines[lineindex][0].Text
                                         });
                        lineindex++;
                    }

                    if (taskitem.DriverBkfqModulesNextStatus != TasksParams.TaskScheduleStatus.Skip &&
                        taskparams.ShowDrvBkfqModulesTodo)
                    {
                        // Modules rows are always graded Warn and carry no ValidInDays.
                        archiveTasks.Add(new ArchiveTask()
                                         {
                                             Id = taskitem.Key,
                                             Source = taskitem.Source,
                                             LineType = TaskLineType.DriverBkfqModulesTodo,
                                             Description = taskitem.Label,
                                             DueDate = taskitem.drvBkfqModulesNext,
                                             LastEvent = defaultEvent,
                                             LastCollection = defaultEvent,
                                             DueStatus = TasksParams.TaskScheduleStatus.Warn,
                                             Info = taskitem.Lines[lineindex][0].Text
                                         });
                        lineindex++;
                    }

                    // Only a Missed week average yields a row. Its Info joins all texts of the
                    // last Lines entry with spaces, stays empty unless Lines has at least two
                    // entries, and does not use lineindex.
                    if (taskitem.avgStatusEnum == TasksParams.TaskScheduleStatus.Missed && taskparams.ShowDriverWeekAverage)
                    {
                        string info = string.Empty;
                        if (taskitem.Lines != null && taskitem.Lines.Count > 1)
                        {
                            info = string.Join(" ",
                                               taskitem.Lines.Last().Select(x => { return x.Text; }));
                        }

                        // Reuses the due date chosen for the read row.
                        archiveTasks.Add(new ArchiveTask()
                                         {
                                             Id = taskitem.Key,
                                             Source = taskitem.Source,
                                             LineType = TaskLineType.DriverWeekAverage,
                                             Description = taskitem.Label,
                                             DueDate = dueDate,
                                             LastEvent = taskitem.CurrentTask.LastEvent,
                                             LastCollection = taskitem.CurrentTask.LastCollection,
                                             DueStatus = taskitem.avgStatusEnum,
                                             Info = info
                                         });
                    }
                }
                else if (taskitem.Source == TasksParams.TaskType.Vehicle && notInThePast)
                {
                    // Hides both the date and the day count when the stored calibration day count
                    // is null.
                    if (taskitem.CurrentTask.VehicleCalibrationExpirationDateStatus !=
                        TasksParams.TaskScheduleStatus.Skip && taskparams.ShowVehicleCalibration)
                    {
                        // to date
                        archiveTasks.Add(new ArchiveTask()
                                         {
                                             Id = taskitem.Key,
                                             Source = taskitem.Source,
                                             LineType = TaskLineType.VehicleCalibration,
                                             Description = taskitem.Label,
                                             DueDate = taskitem.CurrentTask.VehicleCalibrationExpirationDateInDays == null ? null : taskitem.CurrentTask.ValidUntil,
                                             LastEvent = taskitem.CurrentTask.LastEvent,
                                             LastCollection = taskitem.CurrentTask.LastCollection,
                                             DueStatus = taskitem.CurrentTask.VehicleCalibrationExpirationDateStatus,
                                             ValidInDays = taskitem.CurrentTask.VehicleCalibrationExpirationDateInDays == null
                                                               ? null
                                                               : (taskitem.CurrentTask.ValidUntil == null ? validDays : (taskitem.CurrentTask.ValidUntil.Value.Date - DateTime.Today.Date).Days)
                                         });
                    }

                    /* Vehicle company lock */
                    if (taskitem.CurrentTask.VehicleCompanyLockStatus !=
                        TasksParams.TaskScheduleStatus.Skip && taskparams.ShowVehicleCompanyLocks)
                    {
                        // to date
                        archiveTasks.Add(new ArchiveTask()
                                         {
                                             Id = taskitem.Key,
                                             Source = taskitem.Source,
                                             LineType = TaskLineType.VehicleCompanyLock,
                                             Description = taskitem.Label,
                                             DueDate = taskitem.CurrentTask.LockDate,
                                             LastCollection = defaultEvent,
                                             DueStatus = taskitem.CurrentTask.VehicleCompanyLockStatus,
                                             ValidInDays = taskitem.CurrentTask.ExpirationDate == null ? validDays : (taskitem.CurrentTask.ExpirationDate.Value.Date - DateTime.Today.Date).Days,
                                             Info = taskitem.Lines[lineindex][0].Text
                                         });
                    }
                }
            }

            // Rows come out grouped per item in the order added: read row, gap rows, then check
            // rows.
            return archiveTasks;
        }

        /// <summary>
        /// Line types without a case, for example DataGapErrorInData and the training lines, yield an
        /// empty string.
        /// </summary>
        public static string GetTaskTypeDescription(TaskLineType taskLineType)
        {
            // Each case passes a numeric text id and a German default to TextResources.GetText.
            // These are the longer action labels; GetTaskTypeText gives shorter labels for the
            // same line types.
            switch (taskLineType)
            {
                case TaskLineType.DriverRead:
                    return TextResources.GetText(4361, "Fahrerkarte archivieren");

                case TaskLineType.DriverCardExpiration:
                    return TextResources.GetText(4353, "Fahrerkarte erneuern");

                case TaskLineType.DriverLicenseExpiration:
                    return TextResources.GetText(5912, "Führerschein erneuern");

                case TaskLineType.DriverLicenseControl:
                    return TextResources.GetText(5950, "Ablauf Führerschein");

                case TaskLineType.VehicleRead:
                    return TextResources.GetText(4351, "Fahrzeugdaten archivieren");

                case TaskLineType.VehicleCalibration:
                    return TextResources.GetText(4717, "Fahrzeugeinheit kalibrieren");

                case TaskLineType.VehicleCompanyLock:
                    return TextResources.GetText(7774, "Unternehmenssperre");

                case TaskLineType.DataGap:
                    return TextResources.GetText(7773, "Archivierungslücke");

                case TaskLineType.ReadCompany:
                    return TextResources.GetText(4360, "Unternehmenskarte archivieren");

                default:
                    return "";
            }
        }

        /// <summary>
        /// Short labels for the same line types as GetTaskTypeDescription; VehicleCompanyLock and
        /// DataGap use the same ids in both. Line types without a case give an empty string.
        /// </summary>
        public static string GetTaskTypeText(TaskLineType taskLineType)
        {
            switch (taskLineType)
            {
                case TaskLineType.DriverRead:
                    return TextResources.GetText(7772, "Einlesen Fahrer");

                case TaskLineType.DriverCardExpiration:
                    return TextResources.GetText(7379, "Ablauf Fahrerkarte");

                case TaskLineType.DriverLicenseExpiration:
                    return TextResources.GetText(5950, "Ablauf Führerschein");

                case TaskLineType.DriverLicenseControl:
                    return TextResources.GetText(4677, "Führerscheinkontrolle");

                case TaskLineType.VehicleRead:
                    return TextResources.GetText(7771, "Einlesen Fahrzeug");

                case TaskLineType.VehicleCalibration:
                    return TextResources.GetText(3050, "Kalibrierung");

                case TaskLineType.VehicleCompanyLock:
                    return TextResources.GetText(7774, "Unternehmenssperre");

                case TaskLineType.DataGap:
                    return TextResources.GetText(7773, "Archivierungslücke");

                case TaskLineType.ReadCompany:
                    return TextResources.GetText(7868, "Einlesen Unternehmenskarte");

                default:
                    return "";
            }
        }

        /// <summary>
        /// Formats a date for labels and info texts: a dash for null, otherwise the short date
        /// pattern of the current culture.
        /// </summary>
        internal static string ToStr(DateTime? d)
        {
            if (!d.HasValue)
            {
                return "-";
            }

            return d.Value.ToShortDateString();
        }

        /// <summary>
        /// Checked from worst to best, so Missed wins over Warn and Ok; a status with no bit set
        /// gives Skip.
        /// </summary>
        private static int? GetMostSevereStatus(TasksParams.TaskScheduleStatus taskTaskStatus)
        {
            // Severity is read by flag tests because TaskStatus can be an OR of several statuses,
            // so Warn combined with Ok yields Warn.
            if (taskTaskStatus.HasFlag(TasksParams.TaskScheduleStatus.Missed))
            {
                return (int)TasksParams.TaskScheduleStatus.Missed;
            }

            if (taskTaskStatus.HasFlag(TasksParams.TaskScheduleStatus.Warn))
            {
                return (int)TasksParams.TaskScheduleStatus.Warn;
            }

            if (taskTaskStatus.HasFlag(TasksParams.TaskScheduleStatus.Ok))
            {
                return (int)TasksParams.TaskScheduleStatus.Ok;
            }

            // Skip is 0, so every status has this flag: only a status with no bit set ends here.
            if (taskTaskStatus.HasFlag(TasksParams.TaskScheduleStatus.Skip))
            {
                return (int)TasksParams.TaskScheduleStatus.Skip;
            }

            return null;
        }

        /// <summary>
        /// Whole days from today to the ValidUntil day, negative once passed; null when there is no
        /// date.
        /// </summary>
        private static int? CalcValidUntilDay(DateTime? validUntil)
        {
            if (validUntil != null)
            {
                return (validUntil.GetValueOrDefault().Date - DateTime.Today).Days;
            }

            return null;
        }

        /// <summary>
        /// Maps one status to the text stored in ValidUntilStatus and CollectionExpirationStatus,
        /// with Skip giving null. A value combining several flags matches no case and throws, so
        /// only single statuses may be passed, as every caller here does.
        /// </summary>
        private static string GetStatusString(TasksParams.TaskScheduleStatus status)
        {
            switch (status)
            {
                case TasksParams.TaskScheduleStatus.Ok:
                    return "Valid";

                case TasksParams.TaskScheduleStatus.Missed:
                    return "Invalid";

                case TasksParams.TaskScheduleStatus.Warn:
                    return "Warn";

                case TasksParams.TaskScheduleStatus.Skip:
                    return null;

                default:
                    throw new ArgumentOutOfRangeException(nameof(status), status, null);
            }
        }
    }
}
