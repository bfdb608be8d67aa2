/*
 * Calculates automatic expense supplements for one driver from the supplement rules linked to the
 * driver's tariffs, the driver's day activities and the driver's shift periods, and can then
 * replace the stored supplements for the recalculated date range. ReloadRules must run first: it
 * caches the tariff-to-rule links, the rules and the base types those rules reference, and every
 * later step reads these caches. CreateExpenseItems finds the rules for each tariff period and
 * splits them by calculation type. Shift-begin and shift-end rules go through ApplyRuleShift,
 * which groups shifts into expense days; all other rules go through ApplyRule024, which totals per
 * calendar day. Both walk the shifts in order with an activity index that only moves forward, and
 * both call CreateSupplements to turn the totalled minutes into DriverSupplement rows.
 * ReplaceDriverSupplements then deletes and inserts those rows inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Data.SqlClient;
using Tplus.Server.DBEntities.SqlLoaders;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;
using GaltaFen.DataContract.Calendar;
using DradeVik.Tplus.Server;
using Tplus.Server;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Data;

namespace Tplus.Server
{
    /// <summary>
    /// Keeps the cached rule data between a ReloadRules call and the calculation calls. Until
    /// ReloadRules has run, the rule lists are null, and GetTariffRules would fail when it iterates
    /// them.
    /// </summary>
    class AutomaticExpensesCalculation
    {
        SupplementBaseTypesLoader _supplementBaseTypesLoader;
        /// <summary>
        /// Maps every base type id used by a loaded rule to its SupplementTyp. The apply methods
        /// index this dictionary directly with rule.SupplementBaseTypesId. An id whose row the
        /// database did not return keeps the null placeholder.
        /// </summary>
        Dictionary<int, SupplementTyp> _supplementTypsDictionary;
        SupplementRulesLoader _supplementRulesLoader;
        TariffSupplementRulesLoader _tariffSupplementRulesLoader;
        DriverSupplementLoader _driverSupplementLoader;

        /// <summary>
        /// Tariff-to-rule link rows. GetTariffRules filters them by tariff id to find which rules
        /// belong to a tariff.
        /// </summary>
        List<TariffSupplementRules> _listTariffSupplementRules;
        /// <summary>
        /// All loaded rules. They are the source both for the per-tariff split and for the set of
        /// base type ids to load.
        /// </summary>
        List<SupplementRules> _listSupplementRules;

        /// <summary>
        /// Used as the end-of-day bound for overnight ranges. For example, the start-day part of a
        /// shift from 20:00 to 04:00 is clipped to minute 1440.
        /// </summary>
        const int DAY_IN_MINUTES = 1440;

        /// <summary>
        /// Tells CalcPauseTimeInShift which calendar day of an overnight shift to count rests on.
        /// Total counts both days; the other two values keep only the start day or only the end
        /// day.
        /// </summary>
        private enum CalcPauseInShiftType
        {
            Total,
			OnlyStartDay,
            OnlyEndDay
        }


        /// <summary>
        /// Only creates the loaders. No data is read until ReloadRules receives a connection.
        /// </summary>
        public AutomaticExpensesCalculation()
        {
            _supplementBaseTypesLoader = new SupplementBaseTypesLoader();
            _supplementRulesLoader = new SupplementRulesLoader();
            _tariffSupplementRulesLoader = new TariffSupplementRulesLoader();
            _driverSupplementLoader = new DriverSupplementLoader();
        }

        /// <summary>
        /// Order matters here. LoadSupplementBaseTypesNeeded reads _listSupplementRules, so the
        /// rules must be loaded before it runs.
        /// </summary>
        public void ReloadRules(SqlConnection conn)
        {
            _listTariffSupplementRules = _tariffSupplementRulesLoader.GetAll(conn);
            _listSupplementRules = _supplementRulesLoader.GetAll(conn);
            LoadSupplementBaseTypesNeeded(conn);
        }

        /// <summary>
        /// Load the list of supplement base types that are needed for these rules
        /// </summary>
        /// <param name="conn"></param>
        private void LoadSupplementBaseTypesNeeded(SqlConnection conn)
        {
            // A new dictionary is built on each reload, so base types from an earlier load do not
            // remain when rules have changed.
            _supplementTypsDictionary = new Dictionary<int, SupplementTyp>();

            // With no rules there are no ids to ask for, so no query is built and the dictionary
            // stays empty.
            if (_listSupplementRules.Count > 0)
            {
                List<string> listIds = new List<string>(_listSupplementRules.Count);

                foreach (SupplementRules rule in _listSupplementRules)
                {
                    // Removes duplicate ids. For example, rules with base types 5, 5 and 7 give
                    // the keys 5 and 7 and the id text "5,7".
                    if (!_supplementTypsDictionary.ContainsKey(rule.SupplementBaseTypesId))
                    {
                        // The null value is a placeholder that makes later rules with the same id
                        // skip this branch. It is replaced once the matching row is read.
                        _supplementTypsDictionary.Add(rule.SupplementBaseTypesId, null);
                        listIds.Add(rule.SupplementBaseTypesId.ToString());
                    }
                }

                string supplementBaseTypesIds = String.Join(",", listIds.ToArray());

                const string SQL_WHERE_CLAUSE = " where id in ({0})";

                // The id list is put into the where text by string formatting. With ids 5 and 7
                // this gives " where id in (5,7)".
                string sqlWhere = string.Format(SQL_WHERE_CLAUSE, supplementBaseTypesIds);

                List<SupplementTyp> listSupplements = _supplementBaseTypesLoader.GetList(conn, null, sqlWhere);

                foreach (SupplementTyp supplementBaseType in listSupplements)
                {
                    // Fills each placeholder with its loaded row. Any id the query did not return
                    // stays mapped to null.
                    _supplementTypsDictionary[supplementBaseType.Id] = supplementBaseType;
                }
            }
        }

        /// <summary>
        /// Calculates the expense items for one driver over a date range and stores them in place
        /// of the existing ones. The start is clamped to the first available data. The deletion
        /// range can end earlier than the calculation range.
        /// </summary>
        public void CreateAndSaveExpenseItems(long driverId,
                                               List<TariffModelTariffs> tariffList,
                                               DateTime dateStartCalculation,
                                               DateTime dateStartOfAvailableData,
                                               DateTime dateEndCalculation, 
                                               Driver_day_activity_detailsTbl activities,
                                               ShiftPeriodes driverShifts,
                                               DriverSupplements driverSupplements,
                                               SqlConnection conn)
        {
            // Days before the available data are not calculated, and they are not deleted either,
            // because the clamped start is also passed to ReplaceDriverSupplements.
            if (dateStartOfAvailableData > dateStartCalculation)
            {
                // the recalculation has to start at the beginning of the available data
                dateStartCalculation = dateStartOfAvailableData;
            }

            // Only the end of the deletion range is shortened here. CreateExpenseItems below still
            // receives the original dateEndCalculation.
            DateTime trueRecalculationEnd = dateEndCalculation;

            // check if we have calculated expenses for activities that are not in the database anymore
            if (activities.Count > 0 && activities[activities.Count - 1].Day_date < trueRecalculationEnd)
            {
                // Example: the calculation ends on day 31 but the last activity row is on day 20.
                // Stored supplements are then replaced only up to day 20; ReplaceDriverSupplements
                // moves that bound one day forward before deleting.
                trueRecalculationEnd = activities[activities.Count - 1].Day_date;
            }

            List<DriverSupplement> listExpenses024;
            List<DriverSupplement> expensesShifts;

            CreateExpenseItems(
                                driverId,
                                tariffList,
                                dateStartCalculation,
                                dateEndCalculation,
                                activities,
                                driverShifts,
                                driverSupplements,
                                out listExpenses024,
                                out expensesShifts
                                );

            // now delete the old driver supplements and save the new ones.
            ReplaceDriverSupplements(driverId, dateStartCalculation, trueRecalculationEnd, listExpenses024, expensesShifts, conn);
        }

        /// <summary>
        /// Builds the expense lists without touching the database, so the caller decides whether to
        /// save them. Both out lists are always non-null and are empty when there are no
        /// activities. A null dateEndCalculation leaves only each tariff's ValidTo as the upper
        /// bound.
        /// </summary>
        public void CreateExpenseItems(long driverId, 
                                        List<TariffModelTariffs> tariffList,
                                        DateTime dateStartCalculation, 
                                        DateTime? dateEndCalculation, 
                                        Driver_day_activity_detailsTbl activities,
                                        ShiftPeriodes driverShifts,
                                        DriverSupplements driverSupplements,
                                        out List<DriverSupplement> listExpenses024,
                                        out List<DriverSupplement> expensesShifts
                                        )
        {
            // The rule lookup runs before the empty check, so the out lists are only assigned
            // after it. Each entry carries the validity window of one tariff.
            List<RulesPerTariff> rulesToApply = GetRulesToApply(tariffList, dateStartCalculation);

            listExpenses024 = new List<DriverSupplement>();
            expensesShifts = new List<DriverSupplement>();

            if (activities.Count == 0)
            {
                return;
            }

            foreach (var ruleInfo in rulesToApply)
            {
                foreach (var rule in ruleInfo.Rules024CalcType)
                {
                    // A rule without conditions can never produce a value, because
                    // GetNewSupplementsList only adds values for conditions that are met. Skipping
                    // it saves the shift walk.
                    if (rule.Conditions.Count == 0)
                    {
                        continue;
                    }

                    // Every rule appends to the same day-rule list. Each call starts its own
                    // activity and supplement indexes at zero, so rules do not affect each other's
                    // scan position.
                    ApplyRule024(driverId, listExpenses024, dateStartCalculation, dateEndCalculation, rule, ruleInfo, activities, driverShifts, driverSupplements);
                }

                foreach (var rule in ruleInfo.RulesShiftCalcType)
                {
                    if (rule.Conditions.Count == 0)
                    {
                        continue;
                    }

                    ApplyRuleShift(driverId, expensesShifts, dateStartCalculation, dateEndCalculation, rule, ruleInfo, activities, driverShifts, driverSupplements);
                }
            }
        }

            /// <summary>
            /// Deletes the driver's supplements in the range and inserts the new ones inside one
            /// ReadCommitted transaction. Any exception rolls the transaction back and is rethrown,
            /// so either all changes are applied or none.
            /// </summary>
            private void ReplaceDriverSupplements(long driverId, DateTime dateStartCalculation, DateTime dateEndCalculation, List<DriverSupplement> expenses024, List<DriverSupplement> expensesShifts, SqlConnection conn)
        {
            SqlTransaction trans = null;

            try
            {
                trans = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);

                // Moves the end one day forward, for example from day 20 to day 21. MaxValue is
                // left as it is, because AddDays on it would throw ArgumentOutOfRangeException.
                if (dateEndCalculation < DateTime.MaxValue)
                {
                    dateEndCalculation = dateEndCalculation.AddDays(1);
                }
                _driverSupplementLoader.DeleteByDriverIdAndDates(driverId, dateStartCalculation, dateEndCalculation, true, conn, trans);

                // Empty lists are not passed to Insert. A run that produces nothing therefore only
                // deletes.
                if (expenses024.Count > 0)
                {
                    _driverSupplementLoader.Insert(expenses024, conn, trans);
                }

                if (expensesShifts.Count > 0)
                {
                    _driverSupplementLoader.Insert(expensesShifts, conn, trans);
                }

                trans.Commit();
            }
            catch
            {
                // trans is still null when BeginTransaction itself threw, and then there is
                // nothing to roll back.
                if (trans != null)
                {
                    trans.Rollback();
                }
                throw;
            }
        }

        /// <summary>
        /// Totals, for each expense day, the minutes of matching activities inside the rule's
        /// window across all shifts that fall on that day. The expense day is the shift's start or
        /// end day, depending on the rule. When a shift belongs to a new expense day, supplements
        /// are created for the previous one and the totals are reset; the last day is emitted after
        /// the loop.
        /// </summary>
        private void ApplyRuleShift(long driverId, List<DriverSupplement> list, DateTime dateStartCalculation, DateTime? dateEndCalculation, SupplementRules rule, RulesPerTariff ruleInfo, Driver_day_activity_detailsTbl activities, ShiftPeriodes driverShifts, DriverSupplements driverSupplements)
        {
            if (driverShifts.ShiftItems.Count == 0)
            {
                return;
            }

            // The key is always present for a loaded rule, but the value can be null if the base
            // type row was missing.
            SupplementTyp supplementBaseType = _supplementTypsDictionary[rule.SupplementBaseTypesId];

            // total duration of all activities that add up to this rule for a given day
            TimeSpan activityTotalTime = TimeSpan.Zero;
            int pauseTotalTimeMinutes = 0;

            // this is the date where we create the expenses for this rule
            DateTime expenseDayDate = GetExpenseDayDate(rule, driverShifts.ShiftItems[0]);

            // Start day of the current group of shifts. It is used for the overnight split test
            // and is passed on as the start day for absence lookups.
            DateTime shiftValidationDateToCompare = driverShifts.ShiftItems[0].StartDay;

            // True when the window wraps past midnight, for example from 1320 (22:00) to 360
            // (06:00).
            bool rulePeriodOnShiftBoundaries = rule.IsWithinTimePeriod && rule.PeriodTimeFromMinutes > rule.PeriodTimeToMinutes;
            // When set, the next pass of the loop handles the same shift again instead of moving
            // on.
            bool forceSplitOnMidnight = false;
            // Passed to CreateSupplements as isOvernight. It makes the absence lookup include the
            // day after the group's start day.
            bool creating240Expense = false;
            // Shared across all shifts of this rule. Activities before the current shift are
            // passed over and never read again for this rule.
            int currentActivityIndex = 0;
            int driverSupplementIndex = 0;
            int maxTimaPauseMinutes = 0;

            // this cycle looks at all the shifts that make a day
            // An Expense is created when the day changes.

            for (int shiftIndex = 0; shiftIndex < driverShifts.ShiftItems.Count; shiftIndex++)
            {
                // Cancels the loop increment. For example, shift 3 sets the flag, the loop moves
                // to 4, and this step brings it back to 3.
                if (forceSplitOnMidnight)
                    shiftIndex--;

                DriverDayShiftItem driverShift = driverShifts.ShiftItems[shiftIndex];
                bool isShiftOvernight = driverShift.EndDay > driverShift.StartDay;
                DateTime currentDayDateShift = GetExpenseDayDate(rule, driverShift);

                // Shifts before the calculation start, before the tariff's validity, or marked as
                // rest add nothing and do not start a new expense day.
                if (currentDayDateShift < dateStartCalculation
                    || currentDayDateShift < ruleInfo.ValidFrom
                    || driverShift.IsRest
                    )
                {
                    continue;
                }

                bool isSplitForRulePeriodFrom = false;

                // Detects a shift that starts the day after the group's start, before the end of a
                // window that wraps midnight. Example: window 22:00–06:00, group started on day 1,
                // and a shift on day 2 starts at 04:00 (240 < 360). That shift belongs to day 1's
                // night, so no new day is opened.
                if (rulePeriodOnShiftBoundaries && !forceSplitOnMidnight)
                {
                    if (driverShift.StartDay.Equals(shiftValidationDateToCompare.AddDays(1)) && driverShift.MtStart < rule.PeriodTimeToMinutes)
                    {
                        isSplitForRulePeriodFrom = true;
                    }
                }

                // A same-day shift that ends before the window starts contributes nothing and is
                // skipped entirely. Example: window 22:00–06:00 and a day shift ending at 18:00
                // (1080 < 1320).
                bool followTheOriginalFlow = isSplitForRulePeriodFrom ||
                    forceSplitOnMidnight ||
                    isShiftOvernight ||
                    !rule.IsWithinTimePeriod ||
                    driverShift.MtEnd >= rule.PeriodTimeFromMinutes;

                if (followTheOriginalFlow)
                {
                    // applies the shift conditions
                    if (rule.ShiftBeginTimeConditionMinutes != null)
                    {
                        // Compares the shift's start minute with the rule value using the rule's
                        // operator. A failing shift is skipped without closing the current day.
                        if (!IsComparissonTrue(rule.ShiftBeginTimeConditionOperator, driverShift.MtStart, rule.ShiftBeginTimeConditionMinutes.Value))
                        {
                            continue;
                        }
                    }
                    if (rule.ShiftEndTimeConditionMinutes != null)
                    {
                        if (!IsComparissonTrue(rule.ShiftEndTimeConditionOperator, driverShift.MtEnd, rule.ShiftEndTimeConditionMinutes.Value))
                        {
                            continue;
                        }
                    }

                    // Set when a shift that counts toward the previous night also runs past the
                    // window start. Example: shift 04:00–23:00 with window 22:00–06:00. The first
                    // pass adds its early part to the previous day; the forced second pass has no
                    // split, so it opens the new day and counts the evening part.
                    forceSplitOnMidnight = isSplitForRulePeriodFrom && rule.IsWithinTimePeriod && (driverShift.MtEnd > rule.PeriodTimeFromMinutes);

                    // A split shift never closes the day, because its early minutes still belong
                    // to the previous expense day.
                    if (!isSplitForRulePeriodFrom && currentDayDateShift != expenseDayDate)
                    {
                        // we have a new day, so we create expenses for the previous day
                        if (!rule.NoExpenseIfPauseBetween || maxTimaPauseMinutes < rule.NoExpenseIfPauseTimeMinimumMinutes)
                        {
                            CreateSupplements(list, driverId, activityTotalTime, pauseTotalTimeMinutes, rule, supplementBaseType, expenseDayDate, driverSupplements,
                                                shiftValidationDateToCompare, creating240Expense, ref driverSupplementIndex);
                        }

                        // Starts collecting for the new day. The totals are cleared only after the
                        // old day was emitted.
                        shiftValidationDateToCompare = driverShift.StartDay;
                        expenseDayDate = currentDayDateShift;
                        activityTotalTime = TimeSpan.Zero;
                        pauseTotalTimeMinutes = 0;
                        maxTimaPauseMinutes = 0;
                    }

                    // The check comes after the day change, so the previous day is still emitted.
                    // The totals have just been reset, so the closing call after the loop adds
                    // nothing for this shift.
                    if (currentDayDateShift > ruleInfo.ValidTo || (dateEndCalculation.HasValue && currentDayDateShift > dateEndCalculation))
                    {
                        break;
                    }

                    // Shifts on excluded weekdays still move the day boundary but add neither
                    // minutes nor pause.
                    if (IsRuleForThisWeekday(rule, currentDayDateShift))
                    {
                        // calculates the total pause time to be considered
                        if (rule.IsPauseConditionActive)
                        {
                            // The index is passed by value, so the pause scan reads ahead without
                            // moving the shared position. Pause minutes add up over all shifts of
                            // the expense day.
                            CalcPauseTimeInShift(rule, driverShift, activities, rulePeriodOnShiftBoundaries, currentActivityIndex, ref pauseTotalTimeMinutes, CalcPauseInShiftType.Total);
                        }

                        // Reflects the last shift counted for the day. An overnight last shift
                        // makes the absence lookup include the following day.
                        creating240Expense = isShiftOvernight;

                        // to count Tima pause time
                        CalcActivitiesTimeRuleShift
                            (
                                rule,
                                activities,
                                driverShift,
                                isShiftOvernight,
                                rulePeriodOnShiftBoundaries,
                                driverId,
                                ref activityTotalTime,
                                ref currentActivityIndex,
                                ref maxTimaPauseMinutes
                            );
                    }
                }
            }

            // if we are still within a shift that is needed for the rule then we need to create the expense for the last day
            if (!rule.NoExpenseIfPauseBetween || maxTimaPauseMinutes < rule.NoExpenseIfPauseTimeMinimumMinutes)
            {
                CreateSupplements(list, driverId, activityTotalTime, pauseTotalTimeMinutes, rule, supplementBaseType, expenseDayDate, driverSupplements,
                                    shiftValidationDateToCompare, creating240Expense, ref driverSupplementIndex);
            }
        }

        /// <summary>
        /// Adds to activityTotalTime the minutes of this shift's matching activities that overlap
        /// the calculated window, and tracks the longest Tima pause. It moves the shared index
        /// forward and stops at the first activity beyond the shift or window, leaving the index
        /// there for the next shift.
        /// </summary>
        private void CalcActivitiesTimeRuleShift
            (SupplementRules rule,
              Driver_day_activity_detailsTbl activities,
              DriverDayShiftItem shift,
              bool shiftIsOvernight,
              bool rulePeriodIsOvernight,
              long driverId,
              ref TimeSpan activityTotalTime,
              ref int currentActivityIndex,
              ref int maxTimaPauseMinutes)
        {
            int rangeFromMinutes;
            int rangeToMinutes;
            bool rangeIsOvernight;

            // The window is given in minutes of the day. When rangeIsOvernight is set, it runs
            // from rangeFromMinutes on the start day to rangeToMinutes on the end day.
            GetCalculationTimeRangeShift(shift, rule, shiftIsOvernight, rulePeriodIsOvernight, out rangeFromMinutes, out rangeToMinutes, out rangeIsOvernight);

            while (currentActivityIndex < activities.Count)
            {
                Driver_day_activity_detailRow dayActivity = activities[currentActivityIndex];

                // Rows of other drivers, zero-length rows and rows dated before the shift are
                // passed over for good.
                if (dayActivity.Id_driver != driverId || dayActivity.Mt_duration == 0 || dayActivity.Day_date < shift.StartDay)
                    {
                        currentActivityIndex++;
                        continue;
                    }

                    // Calc pause time for Tima
                    if (rule.NoExpenseIfPauseBetween)
                    {
                        // Measured for every activity reached, including the one that ends the
                        // scan below.
                        int timaPause = GetTimaPause(rule, activities, currentActivityIndex, dayActivity);
                        if (timaPause > maxTimaPauseMinutes)
                        {
                            maxTimaPauseMinutes = timaPause;
                        }
                    }

                    // Needed because an overnight window only applies its end bound on the shift's
                    // last day.
                    bool isEndDay = dayActivity.Day_date.Equals(shift.EndDay.Date);

                    // A break does not move the index forward, so the activity that stopped this
                    // scan is read again by the next shift.
                    if (dayActivity.Day_date > shift.EndDay || ((!rangeIsOvernight || isEndDay) && dayActivity.Mt_from > rangeToMinutes))
                    {
                        break;
                    }

                    if (DoesRuleApplyForActivity(rule, dayActivity.Activity))
                    {
                        // Splits an overnight window into two per-day parts. Example: window
                        // 1320→360 gives 1320–1440 on the start day and 0–360 on the end day.
                        int timeFromMinutesActivity = (rangeIsOvernight && isEndDay) ? 0 : rangeFromMinutes;
                        int timeToMinutesActivity = (rangeIsOvernight && !isEndDay)
                            ? DAY_IN_MINUTES : rangeToMinutes;

                        // An activity counts if either end falls inside the window, or if it
                        // starts before the window and ends after it, covering both ends.
                        if (
                               (timeFromMinutesActivity <= dayActivity.Mt_from && timeToMinutesActivity >= dayActivity.Mt_from)
                            || (timeFromMinutesActivity <= dayActivity.Mt_to && timeToMinutesActivity >= dayActivity.Mt_to)
                            || (dayActivity.Mt_from <= timeFromMinutesActivity && dayActivity.Mt_to >= timeToMinutesActivity)
                            )
                        {
                            // Example: part 1320–1440 and activity 1300–1400 gives 1400 − 1320 =
                            // 80 minutes.
                            int durationMinutes = CalcDurationMinutes(timeFromMinutesActivity, timeToMinutesActivity, dayActivity.Mt_from, dayActivity.Mt_to);

                            // The overlap test above should rule out a negative value. If one
                            // appears anyway, the whole calculation is stopped.
                            if (durationMinutes < 0)
                            {
                                throw new Exception("calculation error, check ApplyRuleShift");
                            }

                            activityTotalTime = activityTotalTime.Add(TimeSpan.FromMinutes(durationMinutes));
                        }
                    }
                currentActivityIndex++;
            }
        }

        /// <summary>
        /// Adds to pauseTotalTimeMinutes the rest minutes inside the shift. Each unbroken run of
        /// rests counts only if the run reaches PauseMinimumTimeMinutes. Example: with a minimum of
        /// 30, runs of 20 and 45 minutes add 45. The index parameter is a copy, so the caller's
        /// position is not changed.
        /// </summary>
        private void CalcPauseTimeInShift(SupplementRules rule, DriverDayShiftItem shift, Driver_day_activity_detailsTbl activities, bool rulePeriodIsOvernight, int currentActivityIndex, ref int pauseTotalTimeMinutes, CalcPauseInShiftType calcPauseType = CalcPauseInShiftType.Total)
        {
            bool isOvernight = shift.EndDay > shift.StartDay;

            int pauseTimeMinutes = 0;

            for (; currentActivityIndex < activities.Count; currentActivityIndex++)
            {
                Driver_day_activity_detailRow dayActivity = activities[currentActivityIndex];

                // Zero-length rows are passed over without ending a pause run.
                if (dayActivity.Mt_duration == 0)
                {
                    continue;
                }

                // Skips rows before the shift and rows on the start day that end before the shift
                // begins.
                if (dayActivity.Day_date < shift.StartDay || (dayActivity.Day_date.Equals(shift.StartDay) && (dayActivity.Mt_to < shift.MtStart)))
                {
                    continue;
                }

                if (dayActivity.Day_date > shift.EndDay)
                {
                    break;
                }

                if (IsActivityARest(dayActivity.Activity))
                {
                    // Only overnight shifts with a single-day pause type filter by day. OnlyEndDay
                    // skips start-day rests; OnlyStartDay stops at the end day. Either type also
                    // stops at end-day rests that begin after the shift's end.
                    if (isOvernight && calcPauseType != CalcPauseInShiftType.Total)
                    {
                        if (dayActivity.Day_date.Equals(shift.StartDay))
                        {
                            if (calcPauseType == CalcPauseInShiftType.OnlyEndDay)
                                continue;
                        }
                        else if (dayActivity.Day_date.Equals(shift.EndDay) && (calcPauseType == CalcPauseInShiftType.OnlyStartDay || dayActivity.Mt_from > shift.MtEnd))
                        {
                            break;
                        }
                    }

                    int fromInMinutes;
                    int toInMinutes;

                    // Clips the rest to the shift's part of its day and to the rule window. A rest
                    // outside both adds nothing and does not end the run.
                    if (GetCalculationTimeRange024(shift, dayActivity, rule, isOvernight, rulePeriodIsOvernight, out fromInMinutes, out toInMinutes))
                    {
                        int totalMinutes = toInMinutes - fromInMinutes;
                        pauseTimeMinutes += totalMinutes;
                    }
                }
                else
                {
                    // A working activity closes the current run. The run's minutes are kept only
                    // if they reach the minimum.
                    if (pauseTimeMinutes > 0)
                    {
                        if (pauseTimeMinutes >= rule.PauseMinimumTimeMinutes)
                        {
                            pauseTotalTimeMinutes += pauseTimeMinutes;
                        }
                        // reset pause minutes because the pause will end
                        pauseTimeMinutes = 0;
                    }
                }
            }

            // Closes a run that is still open at the end of the scan, for example a rest up to the
            // shift's end.
            if (pauseTimeMinutes > 0 && pauseTimeMinutes >= rule.PauseMinimumTimeMinutes)
            {
                pauseTotalTimeMinutes += pauseTimeMinutes;
            }
        }

        /// <summary>
        /// Works out the counting window for a shift rule. Example: window 06:00–18:00 (360–1080)
        /// and shift 08:00–20:00 on one day gives 480–1080, not overnight. An overnight shift with
        /// a day window ends at the window's end on the end day. A day shift with a night window
        /// ends at the shift's end.
        /// </summary>
        private void GetCalculationTimeRangeShift(DriverDayShiftItem shift, SupplementRules rule, bool shiftIsOvernight, bool rulePeriodIsOvernight, out int rangeFromMinutes, out int rangeToMinutes, out bool rangeIsOvernight)
        {
            if (rule.IsWithinTimePeriod)
            {
                rangeFromMinutes = shift.MtStart > rule.PeriodTimeFromMinutes ? shift.MtStart : rule.PeriodTimeFromMinutes;

                if (shiftIsOvernight && !rulePeriodIsOvernight)
                {
                    rangeToMinutes = rule.PeriodTimeToMinutes;
                }
                else if (!shiftIsOvernight && rulePeriodIsOvernight)
                {
                    rangeToMinutes = shift.MtEnd;
                }
                else
                {
                    rangeToMinutes = shift.MtEnd < rule.PeriodTimeToMinutes ? shift.MtEnd : rule.PeriodTimeToMinutes;
                }

                // Only when both the shift and the window cross midnight does the range need the
                // per-day split in CalcActivitiesTimeRuleShift.
                rangeIsOvernight = shiftIsOvernight && rulePeriodIsOvernight;

                return;
            }

            // Without a rule window, the whole shift counts, and it is overnight when it spans two
            // days.
            rangeFromMinutes = shift.MtStart;
            rangeToMinutes = shift.MtEnd;
            rangeIsOvernight = (shift.EndDay > shift.StartDay);
        }

        /// <summary>
        /// Clips an activity first to the shift's part of the activity's day, then to the rule
        /// window. It returns false, with both outputs set to 0, when nothing is left. Example:
        /// shift 20:00 on day 1 to 05:00 on day 2, and an activity 1300–1440 on day 1: dayTo
        /// becomes 1440, so the range stays 1300–1440.
        /// </summary>
        private bool GetCalculationTimeRange024(DriverDayShiftItem shift, Driver_day_activity_detailRow activity, SupplementRules rule, bool shiftIsOvernight, bool rulePeriodIsOvernight, out int rangeFromMinutes, out int rangeToMinutes)
        {
            rangeFromMinutes = activity.Mt_from;
            rangeToMinutes = activity.Mt_to;

            int dayFrom = shift.MtStart;
            int dayTo = shift.MtEnd;

            if (shiftIsOvernight)
            {
                if (activity.Day_date.Equals(shift.StartDay))
                {
                    dayTo = DAY_IN_MINUTES;
                }
                else
                {
                    dayFrom = 0;
                }
            }

            if (dayFrom > rangeFromMinutes) rangeFromMinutes = dayFrom;
            if (dayTo < rangeToMinutes) rangeToMinutes = dayTo;

            bool activityConsidered = false;

            if (rule.IsWithinTimePeriod)
            {
                if (rulePeriodIsOvernight)
                {
                    // first period of the day from 0:00 until TimeTo and with the restriction of the day start / end time  
                    if ((rangeToMinutes > rule.PeriodTimeFromMinutes) && (rangeToMinutes <= DAY_IN_MINUTES))
                    {
                        rangeFromMinutes = rangeFromMinutes > rule.PeriodTimeFromMinutes ? rangeFromMinutes : rule.PeriodTimeFromMinutes;

                        rangeToMinutes = rangeToMinutes < DAY_IN_MINUTES ? rangeToMinutes : DAY_IN_MINUTES;

                        activityConsidered = true;
                    }
                    else if ((rangeFromMinutes >= 0) && (rangeFromMinutes < rule.PeriodTimeToMinutes))
                    {
                        rangeFromMinutes = rangeFromMinutes > 0 ? rangeFromMinutes : 0;

                        rangeToMinutes = rangeToMinutes < rule.PeriodTimeToMinutes ? rangeToMinutes : rule.PeriodTimeToMinutes;

                        activityConsidered = true;
                    }
                }
                else if (
                           ((rangeToMinutes > rule.PeriodTimeFromMinutes) && (rangeToMinutes <= rule.PeriodTimeToMinutes))
                        || ((activity.Mt_from >= rule.PeriodTimeFromMinutes) && (rangeFromMinutes < rule.PeriodTimeToMinutes))
                        || ((rangeFromMinutes <= rule.PeriodTimeFromMinutes) && (rangeToMinutes >= rule.PeriodTimeToMinutes)))
                {
                    rangeFromMinutes = rangeFromMinutes > rule.PeriodTimeFromMinutes ? rangeFromMinutes : rule.PeriodTimeFromMinutes;

                    rangeToMinutes = rangeToMinutes < rule.PeriodTimeToMinutes ? rangeToMinutes : rule.PeriodTimeToMinutes;

                    activityConsidered = true;
                }
            }
            else
                activityConsidered = true;

            // Catches ranges left inverted by the clipping, such as a rest that lies after a
            // same-day shift has ended.
            if (rangeFromMinutes > rangeToMinutes)
            {
                activityConsidered = false;
                rangeFromMinutes = rangeToMinutes = 0;
            }

            return activityConsidered;
        }

        /// <summary>
        /// Walks the shifts and lets CalcActivitiesTimeRule024 total matching minutes per calendar
        /// day; that method creates supplements whenever a day is finished. Day totals, pause
        /// totals and the activity index carry over between shifts. Time still collected after the
        /// last shift is emitted at the end.
        /// </summary>
        private void ApplyRule024(long driverId, List<DriverSupplement> list, DateTime dateStartCalculation, DateTime? dateEndCalculation, SupplementRules rule, RulesPerTariff ruleInfo, Driver_day_activity_detailsTbl activities, ShiftPeriodes driverShifts, DriverSupplements driverSupplements)
        {
            if (driverShifts.ShiftItems.Count == 0)
            {
                return;
            }

            SupplementTyp supplementBaseType = _supplementTypsDictionary[rule.SupplementBaseTypesId];

            // Example: a window from 1320 to 360 counts as overnight.
            bool rulePeriodIsOvernight = rule.IsWithinTimePeriod && rule.PeriodTimeFromMinutes > rule.PeriodTimeToMinutes;

            // MinValue makes the first reset check false, so the first shift starts from empty
            // totals anyway.
            DateTime currentDay = DateTime.MinValue;
            int driverSupplementIndex = 0;
            int pauseTotalTimeMinutes = 0;

            TimeSpan activityTotalTime = TimeSpan.Zero;

            int currentActivityIndex = 0;

            int maxTimaPauseMinutes = 0;

            for (int shiftIndex = 0; shiftIndex < driverShifts.ShiftItems.Count; shiftIndex++)
            {
                DriverDayShiftItem shift = driverShifts.ShiftItems[shiftIndex];

                // When an earlier overnight shift has moved currentDay past this shift's start
                // day, the carried minutes are dropped rather than added to a different day.
                if (currentDay > shift.StartDay)
                {
                    activityTotalTime = TimeSpan.Zero;
                }

                // Unlike the shift rule, filtering here always uses the shift's start day.
                if (shift.StartDay < dateStartCalculation
                    || shift.StartDay < ruleInfo.ValidFrom
                    || shift.IsRest
                    )
                {
                    continue;
                }

                // applies the shift conditions
                if (rule.ShiftBeginTimeConditionMinutes != null)
                {
                    if (!IsComparissonTrue(rule.ShiftBeginTimeConditionOperator, shift.MtStart, rule.ShiftBeginTimeConditionMinutes.Value))
                    {
                        continue;
                    }
                }
                if (rule.ShiftEndTimeConditionMinutes != null)
                {
                    if (!IsComparissonTrue(rule.ShiftEndTimeConditionOperator, shift.MtEnd, rule.ShiftEndTimeConditionMinutes.Value))
                    {
                        continue;
                    }
                }

                bool isShiftOvernight = shift.EndDay > shift.StartDay;

                if (shift.StartDay > ruleInfo.ValidTo || (dateEndCalculation.HasValue && shift.StartDay > dateEndCalculation.Value))
                {
                    break;
                }
                // Passed by reference. For an overnight shift the callee moves it to the next day,
                // and that value is what the closing emission after the loop uses.
                currentDay = shift.StartDay;

                CalcActivitiesTimeRule024(driverId, list, rule, activities, driverSupplements, supplementBaseType, rulePeriodIsOvernight, ref currentDay, ref driverSupplementIndex, ref currentActivityIndex,
                            ref activityTotalTime, ref pauseTotalTimeMinutes, shift, driverShifts.ShiftItems, shiftIndex, isShiftOvernight, ref maxTimaPauseMinutes);
            }

            // the last day
            if (activityTotalTime > TimeSpan.Zero)
            {
                if (!rule.NoExpenseIfPauseBetween || maxTimaPauseMinutes < rule.NoExpenseIfPauseTimeMinimumMinutes)   
                {
                    // Day totals are never treated as overnight here, so absence lookups use only
                    // this single day.
                    CreateSupplements(list, driverId, activityTotalTime, pauseTotalTimeMinutes, rule, supplementBaseType, currentDay, driverSupplements, currentDay, false, ref driverSupplementIndex);
                }
            }
        }

        /// <summary>
        /// Same walk as CalcActivitiesTimeRule024, except for one case: an activity after the
        /// shift's end on the current day only stops the scan, leaving that day's total in
        /// activityTotalTime for the caller.
        /// </summary>
        private void CalcActivitiesTimeRule024_old(long driverId, List<DriverSupplement> list, SupplementRules rule, Driver_day_activity_detailsTbl activities, DriverSupplements driverSupplements, SupplementTyp supplementBaseType, bool rulePeriodIsOvernight, ref DateTime currentDay, ref int driverSupplementIndex, ref int currentActivityIndex, ref TimeSpan activityTotalTime, ref int pauseTotalTimeMinutes, DriverDayShiftItem shift, List<DriverDayShiftItem> driverShifts, int currentShiftIndex, bool shiftIsOvernight, ref int maxTimaPauseMinutes)
        { 
            int lastDayActivityIndex = currentActivityIndex;

            while (currentActivityIndex < activities.Count)
            {
                Driver_day_activity_detailRow dayActivity = activities[currentActivityIndex];

                if (dayActivity.Mt_duration == 0)
                {
                    currentActivityIndex++;
                    continue;
                }

                if (dayActivity.Day_date < currentDay || (dayActivity.Day_date.Equals(shift.StartDay) && (dayActivity.Mt_to < shift.MtStart)))
                {
                    currentActivityIndex++;
                    continue;
                }

                if ((dayActivity.Day_date == currentDay) && IsActivityAfterTheEndOfTheShift(shift, dayActivity))
                {
                    break;
                }

                if (dayActivity.Day_date != currentDay)
                {
                    if (rule.IsPauseConditionActive)
                    {
                        CalcPauseInShiftType calcPauseType = currentDay.Equals(shift.StartDay) ? CalcPauseInShiftType.OnlyStartDay : CalcPauseInShiftType.OnlyEndDay;
                        CalcPauseTimeInShift(rule, shift, activities, rulePeriodIsOvernight, lastDayActivityIndex, ref pauseTotalTimeMinutes, calcPauseType);
                    }

                    lastDayActivityIndex = currentActivityIndex;

                    if (!rule.NoExpenseIfPauseBetween || maxTimaPauseMinutes < rule.NoExpenseIfPauseTimeMinimumMinutes)
                    {
                        CreateSupplements(list, driverId, activityTotalTime, pauseTotalTimeMinutes, rule, supplementBaseType, currentDay, driverSupplements, currentDay, false, ref driverSupplementIndex);
                    }
                    activityTotalTime = TimeSpan.Zero;
                    maxTimaPauseMinutes = 0;

                    pauseTotalTimeMinutes = 0;

                    if (!shiftIsOvernight || currentDay >= shift.EndDay)
                    {
                        break;
                    }
                    else
                    {
                        currentDay = currentDay.AddDays(1);
                    }
                }

                // Calc pause time for Tima
                if (rule.NoExpenseIfPauseBetween)
                {
                    int timaPause = GetTimaPause(rule, activities, currentActivityIndex, dayActivity);
                    if (timaPause > maxTimaPauseMinutes)
                    {
                        maxTimaPauseMinutes = timaPause;
                    }
                }

                if (IsRuleForThisWeekday(rule, currentDay) && DoesRuleApplyForActivity(rule, dayActivity.Activity))
                {
                    int timeFromMinutes;
                    int timeToMinutes;

                    if (GetCalculationTimeRange024(shift, dayActivity, rule, shiftIsOvernight, rulePeriodIsOvernight, out timeFromMinutes, out timeToMinutes))
                    {
                        int durationMinutes = timeToMinutes - timeFromMinutes;
                        activityTotalTime = activityTotalTime.Add(TimeSpan.FromMinutes(durationMinutes));
                    }
                }
                currentActivityIndex++;
            }
        }

        /// <summary>
        /// Continues from the shared index and totals matching minutes for currentDay. When an
        /// activity falls on a later day, the finished day is emitted; the walk then stops for a
        /// single-day shift, or moves on to the next day for an overnight shift. An activity after
        /// the shift's end on the same day either hands the day to a following shift on that day or
        /// closes it here.
        /// </summary>
        private void CalcActivitiesTimeRule024(long driverId, List<DriverSupplement> list, SupplementRules rule, Driver_day_activity_detailsTbl activities, DriverSupplements driverSupplements, SupplementTyp supplementBaseType, bool rulePeriodIsOvernight, ref DateTime currentDay, ref int driverSupplementIndex, ref int currentActivityIndex, ref TimeSpan activityTotalTime, ref int pauseTotalTimeMinutes, DriverDayShiftItem shift, List<DriverDayShiftItem> driverShifts, int currentShiftIndex, bool shiftIsOvernight, ref int maxTimaPauseMinutes)
        {
            // Index of the first activity of the day being collected. The pause scan for that day
            // starts here.
            int lastDayActivityIndex = currentActivityIndex;

            while (currentActivityIndex < activities.Count)
            {
                Driver_day_activity_detailRow dayActivity = activities[currentActivityIndex];

                if (dayActivity.Mt_duration == 0)
                {
                    currentActivityIndex++;
                    continue;
                }

                // Skips rows from days already handled and start-day rows that end before the
                // shift begins.
                if (dayActivity.Day_date < currentDay || (dayActivity.Day_date.Equals(shift.StartDay) && (dayActivity.Mt_to < shift.MtStart)))
                {
                    currentActivityIndex++;
                    continue;
                }

                if (dayActivity.Day_date == currentDay)
                {
                    if (IsActivityAfterTheEndOfTheShift(shift, dayActivity))
                    {
                        // we are here because the shift does not have the activities starting at the same time
                        // in this case we begin on one shift, but there is a gap to the beginning of the next shift, and no activities cover this time
                        // we need to check that the date is not the next shift that we are checking to avoid creating two supplements

                        // for this we check if the current day is the start day of a shift and there is no activity 
                        DriverDayShiftItem nextShift = null;
                        // Skips following rest, skip and zero shifts on the same day, and stops at
                        // the first later or working shift.
                        for (int i = currentShiftIndex + 1; i < driverShifts.Count; i++)
                        {
                            nextShift = driverShifts[i];

                            if (nextShift.StartDay > currentDay || (!nextShift.IsRest && !nextShift.IsSkip && !nextShift.IsZero))
                            {
                                break;
                            }
                        }

                        // if a following shift starts on the current day, that shift handles this day
                        if (nextShift != null && nextShift.StartDay <= currentDay)
                        {
                            // Breaking keeps both activityTotalTime and the index. ApplyRule024
                            // does not reset the total for a shift on the same day, so the next
                            // call adds to the same day.
                            break;
                        }

                        // if we have the begining of a next legitimate shift, we do the supplements with the current information
                        CreateSupplementsTimeRule024(driverId, list, rule, activities, driverSupplements, shift, supplementBaseType, 
                            currentDay, ref driverSupplementIndex, rulePeriodIsOvernight, ref activityTotalTime, 
                            ref pauseTotalTimeMinutes, ref maxTimaPauseMinutes, lastDayActivityIndex);

                        // The index is left on the activity after the shift, so the next shift's
                        // scan starts with it.
                        return;
                    }
                }
                else
                {
                    // Closes the finished day. The activity on the new day has not been counted
                    // yet; it is counted below for the new day, or read again by the next shift
                    // after a break.
                    CreateSupplementsTimeRule024(driverId, list, rule, activities, driverSupplements, shift, supplementBaseType,
                        currentDay, ref driverSupplementIndex, rulePeriodIsOvernight, ref activityTotalTime,
                        ref pauseTotalTimeMinutes, ref maxTimaPauseMinutes, lastDayActivityIndex);

                    lastDayActivityIndex = currentActivityIndex;

                    // Moves forward by exactly one day, because an overnight shift spans only its
                    // start and end days.
                    if (!shiftIsOvernight || currentDay >= shift.EndDay)
                    {
                        break;
                    }
                    else
                    {
                        currentDay = currentDay.AddDays(1);
                    }
                }

                // Calc pause time for Tima
                if (rule.NoExpenseIfPauseBetween)
                {
                    int timaPause = GetTimaPause(rule, activities, currentActivityIndex, dayActivity);
                    if (timaPause > maxTimaPauseMinutes)
                    {
                        maxTimaPauseMinutes = timaPause;
                    }
                }

                // The weekday is checked against the day being collected, so each part of an
                // overnight shift uses its own weekday.
                if (IsRuleForThisWeekday(rule, currentDay) && DoesRuleApplyForActivity(rule, dayActivity.Activity))
                {
                    int timeFromMinutes;
                    int timeToMinutes;

                    if (GetCalculationTimeRange024(shift, dayActivity, rule, shiftIsOvernight, rulePeriodIsOvernight, out timeFromMinutes, out timeToMinutes))
                    {
                        int durationMinutes = timeToMinutes - timeFromMinutes;
                        activityTotalTime = activityTotalTime.Add(TimeSpan.FromMinutes(durationMinutes));
                    }
                }
                currentActivityIndex++;
            }
        }

        /// <summary>
        /// Closes one day: it counts the day's rests from lastDayActivityIndex, creates supplements
        /// unless the Tima pause reached the minimum, and resets the three accumulators passed by
        /// reference. For a single-day shift OnlyStartDay is chosen, but CalcPauseTimeInShift
        /// ignores the type when the shift is not overnight.
        /// </summary>
        private void CreateSupplementsTimeRule024(long driverId, List<DriverSupplement> list, SupplementRules rule, Driver_day_activity_detailsTbl activities, 
            DriverSupplements driverSupplements, DriverDayShiftItem shift, SupplementTyp supplementBaseType, 
            DateTime currentDay, ref int driverSupplementIndex, bool rulePeriodIsOvernight, ref TimeSpan activityTotalTime, 
            ref int pauseTotalTimeMinutes, ref int maxTimaPauseMinutes, int lastDayActivityIndex)
        {
            if (rule.IsPauseConditionActive)
            {
                CalcPauseInShiftType calcPauseType = currentDay.Equals(shift.StartDay) ? CalcPauseInShiftType.OnlyStartDay : CalcPauseInShiftType.OnlyEndDay;
                CalcPauseTimeInShift(rule, shift, activities, rulePeriodIsOvernight, lastDayActivityIndex, ref pauseTotalTimeMinutes, calcPauseType);
            }

            if (!rule.NoExpenseIfPauseBetween || maxTimaPauseMinutes < rule.NoExpenseIfPauseTimeMinimumMinutes)
            {
                CreateSupplements(list, driverId, activityTotalTime, pauseTotalTimeMinutes, rule, supplementBaseType, currentDay, driverSupplements, currentDay, false, ref driverSupplementIndex);
            }
            activityTotalTime = TimeSpan.Zero;
            maxTimaPauseMinutes = 0;

            pauseTotalTimeMinutes = 0;
        }

        /// <summary>
        /// Compares the activity's start time with the shift's end. Example: Day_date of day 1 plus
        /// 1300 minutes is 21:40 on day 1.
        /// </summary>
        private static bool IsActivityAfterTheEndOfTheShift(DriverDayShiftItem shift, Driver_day_activity_detailRow activity)
        {
            return activity.Day_date.AddMinutes(activity.Mt_from) > shift.End;
        }

        /// <summary>
        /// True only when both ends of the activity lie within the shift's start and end times.
        /// </summary>
        private static bool IsActivityInShift(DriverDayShiftItem shift, Driver_day_activity_detailRow activity)
        {
            DateTime activityStart = activity.Day_date.AddMinutes(activity.Mt_from);
            DateTime activityEnd = activity.Day_date.AddMinutes(activity.Mt_to);

            return (activityStart >= shift.Start && activityEnd <= shift.End);
        }

        /// <summary>
        /// Returns a pause only for the pattern of Tima work, then a pause transition, then Tima
        /// work again, in the next two rows. Unless cross-day pauses are allowed, both work rows
        /// must be on the same day. Otherwise it returns 0.
        /// </summary>
        private static int GetTimaPause(SupplementRules rule, Driver_day_activity_detailsTbl activities, int currentActivityIndex, Driver_day_activity_detailRow activity, bool allowCrossDayBoundaries = false)
        {
            int pauseMinutes = 0;
            // Requires every bit of TimaWork. The rows after it only need some overlap with their
            // flags.
            if ((activity.Activity & ActivityDetailFlags.TimaWork) == ActivityDetailFlags.TimaWork)
            {
                Driver_day_activity_detailRow nextActivity = (currentActivityIndex + 1 < activities.Count) ? activities[currentActivityIndex + 1] : null;
                Driver_day_activity_detailRow nextWorkActivity = (currentActivityIndex + 2 < activities.Count) ? activities[currentActivityIndex + 2] : null;
                if (nextActivity != null &&
                    ((nextActivity.Activity & ActivityDetailFlags.PauseTransition) != 0) &&
                    nextWorkActivity != null
                    && ((nextWorkActivity.Activity & ActivityDetailFlags.TimaWork) != 0))
                {
                    // Not calculating pause on cross day boundaries.
                    if (allowCrossDayBoundaries || nextWorkActivity.Day_date == activity.Day_date)
                    {
                        pauseMinutes = GetTimaPauseMinutes(rule, activity, nextWorkActivity);
                    }
                }
            }
            return pauseMinutes;
        }

        /// <summary>
        /// Measures the gap between two Tima work rows, clipped to the rule's no-expense window.
        /// Example: window 720–780, work ending at 700 and resuming at 800 gives 780 − 720 = 60. A
        /// gap that does not reach into the window gives 0.
        /// </summary>
        private static int GetTimaPauseMinutes(SupplementRules rule, Driver_day_activity_detailRow lastTimaWork, Driver_day_activity_detailRow activity)
        {
            int pauseMinutes = 0;
            int timaWorkTo = lastTimaWork.Mt_to;
            int timaWorkFrom = activity.Mt_from;
            if ((timaWorkTo < rule.NoExpenseIfPauseTimeToMinutes) && (timaWorkFrom > rule.NoExpenseIfPauseTimeFromMinutes))
            {
                if (timaWorkTo < rule.NoExpenseIfPauseTimeFromMinutes)
                    timaWorkTo = rule.NoExpenseIfPauseTimeFromMinutes;

                if (timaWorkFrom > rule.NoExpenseIfPauseTimeToMinutes)
                    timaWorkFrom = rule.NoExpenseIfPauseTimeToMinutes;

                pauseMinutes = timaWorkFrom - timaWorkTo;
            }
            return pauseMinutes;
        }

        /// <summary>
        /// Returns whether any supplement was added. Nothing is created when no minutes were
        /// counted, or when the rule's pause condition fails. Example: with operator
        /// GreaterEqualThan and 30 minutes, a pause total of 20 blocks the day.
        /// </summary>
        private bool CreateSupplements(List<DriverSupplement> list, long driverId, TimeSpan activityTotalTime, int pauseTotalTimeMinutes, SupplementRules rule, SupplementTyp supplementBaseType, DateTime expenseDay,
                                        DriverSupplements driverSupplements, DateTime startDay, bool isOvernight, ref int driverSupplementIndex)
        {
            bool supplementCreated = false;

            if (activityTotalTime > TimeSpan.Zero)
            {
                // if we have a condition on the pause time duration we need to check this first

                if (rule.IsPauseConditionActive)
                {
                    if (!IsComparissonTrue(rule.PauseTotalTimeOperator, pauseTotalTimeMinutes, rule.PauseTotalTimeMinutes))
                    {
                        return supplementCreated;
                    }
                }

                List<DriverSupplement> newSupplements = GetNewSupplementsList(driverId, rule, supplementBaseType, activityTotalTime, expenseDay, driverSupplements, startDay, isOvernight, ref driverSupplementIndex);

                // Treats a null result like an empty list.
                if (newSupplements?.Count > 0)
                {
                    list.AddRange(newSupplements);
                    supplementCreated = true;
                }
            }

            return supplementCreated;
        }

        /// <summary>
        /// A condition counts when its absence check passes and the counted minutes reach its
        /// minimum. Example: two met conditions with values 5 and 7 give two supplements, 5.00 and
        /// 7.00, in separate mode, or one supplement of 12.00 when summed. A condition without its
        /// own value uses the base type's value.
        /// </summary>
        private List<DriverSupplement> GetNewSupplementsList(long driverId, SupplementRules rule, SupplementTyp supplementBaseType, TimeSpan activityTotalTime, DateTime supplementCreationDay, DriverSupplements driverSupplements,
                                                DateTime startDay, bool isOvernight, ref int driverSupplementIndex)
        {
            List<DriverSupplement> list = new List<DriverSupplement>();

            double totalSupplementValue = 0;

            foreach (SupplementRulesConditions condition in rule.Conditions)
            {
                int totalAbsenceTimeMinutes;

                // The shared supplement index is passed to every condition in turn, for the same
                // start day.
                if (CalcTotalAbsenceTime(driverSupplements, condition, startDay, isOvernight, ref driverSupplementIndex, out totalAbsenceTimeMinutes)
                    && activityTotalTime.TotalMinutes >= condition.ActivityMinTimeMinutes)
                {
                    double supplementConditionValue;

                    if (condition.Value != null)
                        supplementConditionValue = condition.Value.Value;
                    else
                        supplementConditionValue = supplementBaseType.Value;

                    // options are: or driver supplements will be separated
                    if (rule.IsCreateOneExpensePerCondition)
                    {
                        DriverSupplement supplement = GetSupplement(rule, supplementBaseType, driverId, supplementCreationDay, supplementConditionValue);

                        if (rule.IsSetInfoInComment)
                        {
                            SetComment(rule, supplement, condition, activityTotalTime, totalAbsenceTimeMinutes);
                        }

                        list.Add(supplement);
                    }
                    else
                    {
                        totalSupplementValue += supplementConditionValue;
                    }
                }
            }

            // In summed mode a supplement is created only when the total is positive, so met
            // conditions whose values add up to 0 create nothing.
            if (!rule.IsCreateOneExpensePerCondition && totalSupplementValue > 0)
            {
                DriverSupplement supplement = GetSupplement(rule, supplementBaseType, driverId, supplementCreationDay, totalSupplementValue);

                if (rule.IsSetInfoInComment)
                {
                    SetComment(rule, supplement, null, activityTotalTime, null);
                }

                list.Add(supplement);
            }

            return list;
        }

        /// <summary>
        /// A condition without a base type always passes, with 0 absence minutes. Otherwise it
        /// needs driverSupplements and enough minutes of that absence type on the start day, plus
        /// the next day when overnight. Example: with a minimum of 120, 90 minutes on the start day
        /// plus 60 on the next day gives 150 and passes; 90 alone fails.
        /// </summary>
        private bool CalcTotalAbsenceTime(DriverSupplements driverSupplements, SupplementRulesConditions condition, DateTime startDay, bool isOvernight, ref int driverSupplementIndex, out int totalAbsenceTimeMinutes)
        {
            bool bAllConditionsSatisfied = true;
            totalAbsenceTimeMinutes = 0;

            if (condition.SupplementBaseTypesId.HasValue)
            {
                // Without supplement data, a condition tied to a base type cannot be met.
                bAllConditionsSatisfied = false;

                if (driverSupplements != null)
                {
                    // see how many minutes of this absence we have on the start day and add these
                    int dayTotalMinutes;
                    if (driverSupplements.TotalSupplementTimeOnDay(startDay, new List<int> { condition.SupplementBaseTypesId.Value }, ref driverSupplementIndex, out dayTotalMinutes))
                    {
                        totalAbsenceTimeMinutes += dayTotalMinutes;
                    }

                    // The end day is the day after startDay and is asked for after it, so the
                    // shared index only moves forward.
                    if (isOvernight)
                    {
                        // see how many minutes of this absence we have on the end day and add these
                        if (driverSupplements.TotalSupplementTimeOnDay(startDay.AddDays(1), new List<int> { condition.SupplementBaseTypesId.Value }, ref driverSupplementIndex, out dayTotalMinutes))
                        {
                            totalAbsenceTimeMinutes += dayTotalMinutes;
                        }
                    }
                    
                    if (totalAbsenceTimeMinutes >= condition.SupplementMinTimeMinutes)
                    {
                        bAllConditionsSatisfied = true;
                    }
                }
            }
            return bAllConditionsSatisfied;
        }

        /// <summary>
        /// Replaces placeholders in the rule's comment template with the rule name, the condition's
        /// minimum, the counted time and the absence time, all as HH:mm. Example: 90 minutes
        /// becomes "01:30". In summed mode the two condition placeholders become empty.
        /// </summary>
        private void SetComment(SupplementRules rule, DriverSupplement supplement, SupplementRulesConditions condition, TimeSpan activityTotalTime, int? totalAbsenceTimeMinutes)
        {
            if (string.IsNullOrEmpty(rule.Comment))
            {
                return;
            }

            string comment = rule.Comment.Replace("[Name]", rule.Name);

            string strValue;

            if (condition != null)
            {
                TimeSpan conditionTimeSpan = TimeSpan.FromMinutes(condition.ActivityMinTimeMinutes);
                // Uses the Hours and Minutes parts of the TimeSpan, which leave out whole days.
                strValue = string.Format("{0:00}:{1:00}", conditionTimeSpan.Hours, conditionTimeSpan.Minutes);
            }
            else
            {
                strValue = "";
            }

            comment = comment.Replace("[ConditionTime]", strValue);

            strValue = string.Format("{0:00}:{1:00}", activityTotalTime.Hours, activityTotalTime.Minutes);
            comment = comment.Replace("[ActivityTotalTime]", strValue);

            if (totalAbsenceTimeMinutes != null)
            {
                TimeSpan totalAbsenceTime = TimeSpan.FromMinutes(totalAbsenceTimeMinutes.Value);
                strValue = string.Format("{0:00}:{1:00}", totalAbsenceTime.Hours, totalAbsenceTime.Minutes);
            }
            else
            {
                strValue = "";
            }

            comment = comment.Replace("[ConditionAbsenceTotalTime]", strValue);

            supplement.Remarks = comment;
        }

        /// <summary>
        /// Builds an expense supplement marked as a system entry. The value is also stored as text
        /// in invariant culture, for example 12.5 becomes "12.50".
        /// </summary>
        private DriverSupplement GetSupplement(SupplementRules rule, SupplementTyp supplementBaseType, long driverId, DateTime supplementDayDate, double expenseValue)
        {
            DriverSupplement supplement = new DriverSupplement
            {
                DriverId = driverId,
                SupplementBaseTypeId = rule.SupplementBaseTypesId,
                SupplementCategory = supplementBaseType.TypeId,
                Mode = SupplementModeEnum.Expense,
                Code = supplementBaseType.CodeId,
                Date = supplementDayDate,
                IsSystemEntry = true,
                ExpenseValue = expenseValue,
                Value = expenseValue.ToString("0.00", CultureInfo.InvariantCulture),
            };
                
            return supplement;
        }

        /// <summary>
        /// Returns the overlap of the window and the activity in minutes. It is negative when the
        /// two are disjoint: window 600–700 and activity 800–900 gives 700 − 800 = −100.
        /// </summary>
        private int CalcDurationMinutes(int periodTimeFromMinutes, int periodTimeToMinutes, int activityMt_from, int activityMt_to)
        {
            int start = periodTimeFromMinutes > activityMt_from ? periodTimeFromMinutes : activityMt_from;
            int end = activityMt_to < periodTimeToMinutes ? activityMt_to : periodTimeToMinutes;
            return end - start;
        }

        /// <summary>
        /// ShiftBegin rules book on the shift's start day; every other calculation type books on
        /// its end day.
        /// </summary>
        private DateTime GetExpenseDayDate(SupplementRules rule, DriverDayShiftItem shift)
        {
            if (rule.CalculationType == SupplementRulesCalculationType.ShiftBegin)
            {
                return shift.StartDay;
            }
            else
            {
                return shift.EndDay;
            }
        }

        /// <summary>
        /// An activity counts as rest when none of the mask's bits is set.
        /// </summary>
        private bool IsActivityARest(ActivityDetailFlags activityActivity)
        {
            return ((activityActivity & ActivityDetailFlags.PauseTransitionActivityMask) == 0);
        }

        private bool DoesRuleApplyForActivity(SupplementRules rule, ActivityDetailFlags activityFlags)
        {
            // Compares the rule's byte mask with the low byte of the activity flags. Tima work
            // also counts when the rule includes it.
            return (rule.Activities & (byte)activityFlags) != 0 || (rule.IncludeActivityTimaWork && (activityFlags & ActivityDetailFlags.TimaWork) != 0);
        }

        /// <summary>
        /// Maps DayOfWeek to the rule's WeekDay flags. For example, a rule covering Monday to
        /// Friday returns false for Sunday.
        /// </summary>
        private bool IsRuleForThisWeekday(SupplementRules rule, DateTime date)
        {
            bool result;

            switch (date.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    result = (rule.Weekdays & WeekDay.Sunday) != 0;
                    break;
                case DayOfWeek.Monday:
                    result = (rule.Weekdays & WeekDay.Monday) != 0;
                    break;
                case DayOfWeek.Tuesday:
                    result = (rule.Weekdays & WeekDay.Tuesday) != 0;
                    break;
                case DayOfWeek.Wednesday:
                    result = (rule.Weekdays & WeekDay.Wednesday) != 0;
                    break;
                case DayOfWeek.Thursday:
                    result = (rule.Weekdays & WeekDay.Thursday) != 0;
                    break;
                case DayOfWeek.Friday:
                    result = (rule.Weekdays & WeekDay.Friday) != 0;
                    break;
                case DayOfWeek.Saturday:
                    result = (rule.Weekdays & WeekDay.Saturday) != 0;
                    break;
                default:
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Checks value1 against value2 with the given operator. An operator not listed gives
        /// false.
        /// </summary>
        private bool IsComparissonTrue(Comparison op, int value1, int value2)
        {
            bool resultado = false;
            
            switch (op)
            {
                case Comparison.Equal:
                    resultado = value1 == value2;
                    break;
                case Comparison.NotEqual:
                    resultado = value1 != value2;
                    break;
                case Comparison.GreaterThan:
                    resultado = value1 > value2;
                    break;
                case Comparison.GreaterEqualThan:
                    resultado = value1 >= value2;
                    break;
                case Comparison.LessThan:
                    resultado = value1 < value2;
                    break;
                case Comparison.LessEqualThan:
                    resultado = value1 <= value2;
                    break;
            }

            return resultado;
        }

        /// <summary>
        /// Gives each tariff a window from its ValidFrom to the day before the next newer tariff's
        /// start, with no end for the newest. It stops once a tariff starts on or before the
        /// calculation start. Example: tariffs starting on day 60 and day 1, calculation from day
        /// 40: the first covers day 60 onwards, the second days 1 to 59, then the loop stops.
        /// </summary>
        private List<RulesPerTariff> GetRulesToApply(List<TariffModelTariffs> tariffList, DateTime dateStartCalculation)
        {
            List<RulesPerTariff> listRules = new List<RulesPerTariff>();

            // they are sorted date descending
            DateTime validTo = DateTime.MaxValue;

            foreach (TariffModelTariffs tariff in tariffList)
            {
                List<SupplementRules> shiftCalcTypeRules, rules024;

                GetTariffRules(tariff.TariffId, out shiftCalcTypeRules, out rules024);

                // A tariff without rules adds no entry, but it still shortens the window of the
                // older tariffs below.
                if (shiftCalcTypeRules.Count > 0 || rules024.Count > 0)
                {
                    listRules.Add(new RulesPerTariff
                    {
                        ValidFrom = tariff.ValidFrom,
                        ValidTo = validTo,
                        RulesShiftCalcType = shiftCalcTypeRules,
                        Rules024CalcType = rules024,
                        TariffId = tariff.TariffId
                    });
                }

                validTo = tariff.ValidFrom.AddDays(-1);

                // check if we already have a tariff for the start date
                if (validTo < dateStartCalculation.Date)
                {
                    break;
                }
            }

            return listRules;
        }

        /// <summary>
        /// Collects the rule ids linked to the tariff and splits the matching rules: ShiftBegin and
        /// ShiftEnd rules go to the shift list, and all other types go to the day-period list.
        /// Rules keep their order from _listSupplementRules.
        /// </summary>
        private void GetTariffRules(int tariffId, out List<SupplementRules> shiftBasedRules, out List<SupplementRules> dayPeriodRules)
        {
            // select the rule ids for this tariff
            List<int> rulesIds = new List<int>();

            foreach (TariffSupplementRules tariffRule in _listTariffSupplementRules)
            {
                if (tariffRule.TariffId == tariffId)
                {
                    rulesIds.Add(tariffRule.SupplementRulesId);
                }
            }

            // Select the outputs
            shiftBasedRules = new List<SupplementRules>();
            dayPeriodRules = new List<SupplementRules>();

            // then we select the rules and split between day and shift rules
            foreach (SupplementRules rule in _listSupplementRules)
            {
                if (!rulesIds.Contains(rule.Id))
                {
                    continue;
                }

                if (rule.CalculationType == SupplementRulesCalculationType.ShiftBegin || rule.CalculationType == SupplementRulesCalculationType.ShiftEnd)
                {
                    shiftBasedRules.Add(rule);
                }
                else
                {
                    dayPeriodRules.Add(rule);
                }
            }
        }

        /// <summary>
        /// Scans the array and returns true at the first element that Equals the value. An empty
        /// array gives false.
        /// </summary>
        private bool Contains<T>(T[] list, T value)
        {
            foreach (T val in list)
            {
                if (val.Equals(value))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
