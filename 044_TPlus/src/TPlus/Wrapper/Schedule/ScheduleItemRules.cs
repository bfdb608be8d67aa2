/*
 * Works out when a schedule item runs and turns a recurring task into stored child occurrences.
 * GetNextExecutionDateTime finds the next run relative to a reference time by dispatching on the
 * occurrence type to one private stepper per type. GetExecutionDateTimesInPeriod calls it
 * repeatedly to list the runs in a range, and GetTaskChildrenItems turns that list into clones
 * that keep the parent's duration. SaveTask handles persistence: it clears an old series through
 * the loader, saves the parent, then saves the generated children with audit fields set.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using GaltaFen.DataContract;

namespace TPlus.Wrapper.Schedule
{
    public class ScheduleItemRules
    {
        public ScheduleItem ScheduleItem { get; private set; }

        public ScheduleItemRules(ScheduleItem scheduleItem)
        {
            ScheduleItem = scheduleItem;
        }

        /// <summary>
        /// Returns all dates when the schedule item will execute, from and to included
        /// </summary>
        public List<DateTime> GetExecutionDateTimesInPeriod(DateTime from, DateTime to)
        {
            // Each later search starts one minute after the last hit because the once, daily and
            // yearly steppers accept a run equal to the reference time and would otherwise return
            // the same run forever.
            var currentExecution = GetNextExecutionDateTime(from);

            var result = new List<DateTime>();
            while (currentExecution.HasValue && currentExecution.Value.LessThanOrEqualsIgnoreMillis(to))
            {
                result.Add(currentExecution.Value);
                currentExecution = GetNextExecutionDateTime(currentExecution.Value.AddMinutes(1));
            }

            result.Sort();
            return result;
        }

        public List<ScheduleItem> GetTaskChildrenItems(DateTime? from = null)
        {
            if (!from.HasValue)
            {
                from = ScheduleItem.StartDateTime;
            }

            // Appointments, items without an occurrence stop date and unsaved items are rejected,
            // because children need both a bounded series and a parent Id.
            if (ScheduleItem.Type == ScheduleItemType.Appointment || ScheduleItem.OcurrenceStopDateTime == null || ScheduleItem.IsNew)
            {
                throw new ArgumentException("Only valid for task type that is already persisted (Not new)");
            }
            var result = new List<ScheduleItem>();
            // A Once task gets no children, so the result stays empty.
            if (ScheduleItem.OccurrenceType > ScheduleItemOccurrenceType.Once)
            {
                // Starting one minute past the start skips the parent's own occurrence, so the
                // parent is not repeated as its first child; the series stop date bounds the
                // search.
                var executionDates = GetExecutionDateTimesInPeriod(from.Value.AddMinutes(1), ScheduleItem.OcurrenceStopDateTime.Value);

                // If we have an event that spawns over more than one day, we need to calculate the correct end date as well
                TimeSpan durationDifference = ScheduleItem.StopDateTime - ScheduleItem.StartDateTime;

                foreach (DateTime date in executionDates)
                {
                    var child = Clone();
                    // The clone must not keep the parent's Id; ParentId links it back to the
                    // parent instead.
                    child.Id = 0;
                    child.ParentId = ScheduleItem.Id;
                    child.StartDateTime = date;
                    child.StopDateTime = date + durationDifference;

                    result.Add(child);
                }
            }

            return result;
        }
        public bool IsStartAndStopSpawningOverSeveralDays()
        {
            // Strictly more than one day: a 24-hour span gives false, and 08:00 to 09:00 on the
            // following day (25 hours) gives true.
            return (ScheduleItem.StopDateTime - ScheduleItem.StartDateTime).TotalDays > 1;
        }

        /// <summary>
        /// Returns null when the item is inactive, when its series stop lies before the reference,
        /// or when the stepper finds nothing. An unhandled occurrence type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public DateTime? GetNextExecutionDateTime(DateTime? refDateTime = null)
        {
            if (!refDateTime.HasValue)
            {
                refDateTime = DateTime.Now;
            }

            DateTime? executionTime = null;
            if (ScheduleItem.IsActive && (ScheduleItem.OcurrenceStopDateTime == null || ScheduleItem.OcurrenceStopDateTime.Value >= refDateTime))
            {
                switch (ScheduleItem.OccurrenceType)
                {

                    case ScheduleItemOccurrenceType.Once:
                        if (ScheduleItem.StartDateTime >= refDateTime.Value)
                        {
                            executionTime = ScheduleItem.StartDateTime;
                        }
                        break;
                    case ScheduleItemOccurrenceType.Daily:
                        executionTime = GetNextExecutionDaily(refDateTime.Value);
                        break;
                    case ScheduleItemOccurrenceType.Weekly:
                        executionTime = GetNextExecutionWeekly(refDateTime.Value);
                        break;
                    case ScheduleItemOccurrenceType.Monthly:
                        executionTime = GetNextExecutionMonthly(refDateTime.Value);
                        break;
                    case ScheduleItemOccurrenceType.Yearly:
                        executionTime = GetNextExecutionYearly(refDateTime.Value);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return executionTime;
        }

        public static bool IsDateTimeWeekDay(DateTime date, WeekDay weekDay)
        {
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return weekDay.HasFlag(WeekDay.Sunday);
                case DayOfWeek.Monday:
                    return weekDay.HasFlag(WeekDay.Monday);
                case DayOfWeek.Tuesday:
                    return weekDay.HasFlag(WeekDay.Tuesday);
                case DayOfWeek.Wednesday:
                    return weekDay.HasFlag(WeekDay.Wednesday);
                case DayOfWeek.Thursday:
                    return weekDay.HasFlag(WeekDay.Thursday);
                case DayOfWeek.Friday:
                    return weekDay.HasFlag(WeekDay.Friday);
                case DayOfWeek.Saturday:
                    return weekDay.HasFlag(WeekDay.Saturday);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Walks forward from the item's start in steps of FrequencyDailyInterval days. Example:
        /// with an 08:00 start, an interval of 2 and a reference 3 days later at 07:00, start plus
        /// 2 days is still earlier, so start plus 4 days at 08:00 is returned.
        /// </summary>
        private DateTime? GetNextExecutionDaily(DateTime date)
        {
            DateTime result = ScheduleItem.StartDateTime;

            while (result < date)
            {
                result = result.AddDays(ScheduleItem.FrequencyDailyInterval);
            }

            result = TimeUtils.CopyTime(ScheduleItem.StartDateTime, result);

            if (ScheduleItem.OcurrenceStopDateTime == null || result.LessThanOrEqualsIgnoreMillis(ScheduleItem.OcurrenceStopDateTime.Value))
            {
                return result;
            }

            return null;
        }

        private DateTime? GetNextExecutionWeekly(DateTime date)
        {
            // With no weekday selected the day-by-day loop below could never end, so the method
            // returns early.
            if (ScheduleItem.FrequencyWeekDays == WeekDay.None)
            {
                return null;
            }

            // Unlike the daily and yearly steppers, this begins at the reference date rather than
            // the item's start. A matching day counts only when its adjusted run is strictly after
            // date; otherwise the loop moves on a day.
            DateTime result = date;

            while (true)
            {
                if (IsDateTimeWeekDay(result, ScheduleItem.FrequencyWeekDays))
                {
                    result = TimeUtils.CopyTime(ScheduleItem.StartDateTime, result);

                    if (result > date)
                    {
                        break;
                    }
                }

                result = result.AddDays(1);
            }

            if (ScheduleItem.OcurrenceStopDateTime == null || result.LessThanOrEqualsIgnoreMillis(ScheduleItem.OcurrenceStopDateTime.Value))
            {
                return result;
            }

            return null;
        }

        private DateTime? GetNextExecutionMonthly(DateTime date)
        {
            DateTime result = date;

            while (true)
            {
                DateTime endOfMonth = TimeUtils.LastDayOfMonth(result);

                // The configured day is used when the month is long enough, and 31 falls back to
                // the last day. Any other day that is too large leaves day past the end, so that
                // month is skipped. Example: 31 in a 30-day month gives 30, while 30 in a 28-day
                // February skips to March.
                int day = ScheduleItem.FrequencyMonthDay <= endOfMonth.Day ? ScheduleItem.FrequencyMonthDay : (ScheduleItem.FrequencyMonthDay == 31 ? endOfMonth.Day : ScheduleItem.FrequencyMonthDay);

                if (day <= endOfMonth.Day)
                {
                    result = new DateTime(result.Year, result.Month, day);
                    result = TimeUtils.CopyTime(ScheduleItem.StartDateTime, result);

                    // The candidate must be strictly after date, so a reference later in the month
                    // than the chosen day moves on to the next month.
                    if (result > date)
                    {
                        break;
                    }
                }

                result = result.AddMonths(1);
            }

            if (ScheduleItem.OcurrenceStopDateTime == null || result.LessThanOrEqualsIgnoreMillis(ScheduleItem.OcurrenceStopDateTime.Value))
            {
                return result;
            }

            return null;
        }

        private DateTime? GetNextExecutionYearly(DateTime date)
        {
            DateTime result = ScheduleItem.StartDateTime;
            int years = 0;

            // Each candidate is recomputed from StartDateTime plus a multiple of
            // FrequencyRepeatEveryXYears, not added to the previous candidate. A leap-day start
            // that AddYears clamps to the 28th in common years therefore returns to the 29th in
            // leap years.
            while (result < date)
            {
                years += ScheduleItem.FrequencyRepeatEveryXYears;
                result = ScheduleItem.StartDateTime.AddYears(years);
            }

            result = TimeUtils.CopyTime(ScheduleItem.StartDateTime, result);

            if (ScheduleItem.OcurrenceStopDateTime == null || result.LessThanOrEqualsIgnoreMillis(ScheduleItem.OcurrenceStopDateTime.Value))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Builds three newline-ended lines: start and stop (time only when showDate is false),
        /// then the title, then the category name, which is empty when there is no category.
        /// </summary>
        public string ToolTip(bool showDate = true)
        {
            string dateFormat = showDate ? "yyyy.MM.dd HH:mm" : "HH:mm";
            return ScheduleItem.StartDateTime.ToString(dateFormat) + " - " + ScheduleItem.StopDateTime.ToString(dateFormat) + "\n" + ScheduleItem.Title + "\n" + ScheduleItem.Category?.Name + "\n";
        }

        /// <summary>
        /// The three related lists become new List instances through ToList, while Category and the
        /// other references are assigned as they stand. Id and ParentId are copied too, and
        /// GetTaskChildrenItems overwrites both.
        /// </summary>
        protected ScheduleItem Clone()
        {
            return new ScheduleItem
            {
                Id = ScheduleItem.Id,
                ParentId = ScheduleItem.ParentId,
                IsActive = ScheduleItem.IsActive,
                IsComplete = ScheduleItem.IsComplete,
                Title = ScheduleItem.Title,
                Description = ScheduleItem.Description,
                Category = ScheduleItem.Category,
                StopDateTime = ScheduleItem.StopDateTime,
                StartDateTime = ScheduleItem.StartDateTime,
                OcurrenceStopDateTime = ScheduleItem.OcurrenceStopDateTime,
                Type = ScheduleItem.Type,
                OccurrenceType = ScheduleItem.OccurrenceType,
                LastAlarmExecution = ScheduleItem.LastAlarmExecution,
                FrequencyMonthDay = ScheduleItem.FrequencyMonthDay,
                FrequencyDailyInterval = ScheduleItem.FrequencyDailyInterval,
                FrequencyWeekDays = ScheduleItem.FrequencyWeekDays,
                FrequencyRepeatEveryXYears = ScheduleItem.FrequencyRepeatEveryXYears,
                AdditionalEmails = ScheduleItem.AdditionalEmails,
                DriverList = ScheduleItem.DriverList.Clone().ToList(),
                VehicleList = ScheduleItem.VehicleList.Clone().ToList(),
                UserList = ScheduleItem.UserList.Clone().ToList(),
            };
        }

        /// <summary>
        /// Equal to another wrapper holding an equal item, or to a ScheduleItem of exactly the same
        /// runtime type. GetHashCode delegates to the item to stay consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var otherRules = obj as ScheduleItemRules;
            if (otherRules != null)
            {
                return ScheduleItem.Equals(otherRules.ScheduleItem);
            }

            if (obj.GetType() != ScheduleItem.GetType())
            {
                return false;
            }

            return ScheduleItem.Equals((ScheduleItem)obj);
        }

        public override int GetHashCode()
        {
            return ScheduleItem.GetHashCode();
        }

        /// <summary>
        /// Non-task items return unsaved. A new item, or an existing one saved with the Series
        /// effect, counts as series creation; any other effect saves only that item.
        /// </summary>
        public static void SaveTask(ScheduleItemLoader loader, ScheduleItem item, ScheduleItemEffect saveType, long userId)
        {
            if (item.Type != ScheduleItemType.Task)
            {
                return;
            }

            bool isSeriesCreation = false;

            if (item.IsNew)
            {
                isSeriesCreation = true;
            }
            //Is updating the complete series
            else if (saveType == ScheduleItemEffect.Series)
            {
                isSeriesCreation = true;
                // If item is a child it will create a new parent and its children
                if (item.ParentId != null)
                {
                    // Delete the children until the checked one and resave them as parent + the children after the checked one
                    if (saveType == ScheduleItemEffect.Series)
                    {
                        loader.DeleteSeriesFromCurrentItem(item);
                    }
                    item.ParentId = null;
                }
                else //Item is already the parent
                {
                    // A parent edited as a series loses all its current children, which are
                    // regenerated below.
                    loader.DeleteByParentId(item.Id);
                }
            }

            // Saving must come first, because GetTaskChildrenItems throws for an item still marked
            // new and copies the item's Id into each child's ParentId.
            loader.Save(item);

            // If its a new parent we have to recalculate all the possible children
            if (isSeriesCreation && item.OcurrenceStopDateTime != null)
            {
                var rules = new ScheduleItemRules(item);
                var children = rules.GetTaskChildrenItems();

                //Set Audit manually cause multiple save
                foreach (var child in children)
                {
                    SetAuditFields(child, userId);
                }

                loader.Save(children, true);
            }
        }
        /// <summary>
        /// Stamps one user and one local timestamp as both creator and last modifier.
        /// </summary>
        public static void SetAuditFields(ScheduleItem item, long userId)
        {
            item.ModifiedUserId = item.CreatedUserId = userId;
            item.ModifiedDate = item.CreatedDate = DateTime.Now;
        }
    }
}
