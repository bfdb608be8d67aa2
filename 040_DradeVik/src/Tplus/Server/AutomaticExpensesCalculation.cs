/*
 * Computes automatic expense supplements for one driver from activity rows and shift periods,
 * using supplement rules linked to tariffs, and writes the results to the database. ReloadRules
 * must run first. It caches the tariff-to-rule links, the rules, and the base types those rules
 * use, and every later calculation reads these fields. CreateAndSaveExpenseItems clamps the date
 * range and calls CreateExpenseItems, which picks the rules that apply for each tariff period.
 * Each rule is then run per calendar day (ApplyRule024) or per shift expense day (ApplyRuleShift).
 * Both paths walk the shifts in order with a shared forward index into the activity rows, summing
 * qualifying minutes inside the rule's time window and the pauses inside it, and pass those totals
 * to CreateSupplements for the condition checks. ReplaceDriverSupplements then deletes the old
 * system entries and inserts the new ones in one transaction.
 */
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Server;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.TachoGroups;
using Tplus.Server.DBEntities.SqlLoaders;

namespace Tplus.Server
{
    /// <summary>
    /// Instances keep the rule caches in fields that ReloadRules replaces, so every calculation
    /// uses whatever the last reload loaded.
    /// </summary>
    internal class AutomaticExpensesCalculation
    {
        /// <summary>
        /// total time of the activities is added in the middle of the intervall, independent of the time between shifts
        /// </summary>
        private enum CalcPauseInShiftType
        {
            /// <summary>
            /// Default mode of CalcPauseTimeInShift: rest rows on both days of an overnight shift
            /// count, with no filtering by day.
            /// </summary>
            Total,
            /// <summary>
            /// total time of pause is only added to the start date
            /// </summary>
            OnlyStartDay,
            /// <summary>
            /// total time of pause is only added to the end date
            /// </summary>
            OnlyEndDay
        }
        /// <summary>
        /// Reads the base type rows whose ids LoadSupplementBaseTypesNeeded collects.
        /// </summary>
        private  SupplementBaseTypesLoader _supplementBaseTypesLoader;
        /// <summary>
        /// Keyed by every SupplementBaseTypesId found in _listSupplementRules. A value stays null
        /// when the loader returns no row for that id. ApplyRule024 and ApplyRuleShift read it with
        /// the indexer.
        /// </summary>
        private  Dictionary<int, SupplementTyp> _supplementTypsDictionary;
        /// <summary>
        /// Source of _listSupplementRules, filled on each ReloadRules.
        /// </summary>
        private  SupplementRulesLoader _supplementRulesLoader;
        /// <summary>
        /// Source of _listTariffSupplementRules, the links GetTariffRules uses to pick a tariff's
        /// rules.
        /// </summary>
        private  TariffSupplementRulesLoader _tariffSupplementRulesLoader;
        /// <summary>
        /// Used only inside the transaction of ReplaceDriverSupplements, for the delete and the
        /// inserts.
        /// </summary>
        private DriverSupplementLoader _driverSupplementLoader;
        /// <summary>
        /// Null until ReloadRules runs. GetTariffRules enumerates it, so a calculation with a
        /// non-empty tariff list fails before the first reload.
        /// </summary>
        private  List<TariffSupplementRules> _listTariffSupplementRules;
        /// <summary>
        /// Holds all loaded rules of every calculation type. GetTariffRules splits them per tariff
        /// into shift-based and 24h lists.
        /// </summary>
        private  List<SupplementRules> _listSupplementRules;
        /// <summary>
        /// 24 * 60. Activity and shift times are minutes of the day, so this is the end of a day
        /// when clipping an overnight part.
        /// </summary>
        private const int DAY_IN_MINUTES = 1440;

        /// <summary>
        /// Only creates the loaders. The rule caches stay unset until ReloadRules is called on an
        /// open connection.
        /// </summary>
        public AutomaticExpensesCalculation()
        {
            _supplementBaseTypesLoader = new SupplementBaseTypesLoader();
            _supplementRulesLoader = new SupplementRulesLoader();
            _tariffSupplementRulesLoader = new TariffSupplementRulesLoader();
            _driverSupplementLoader = new DriverSupplementLoader();
        }

        /// <summary>
        /// Order matters: the rules must be loaded before LoadSupplementBaseTypesNeeded, because
        /// that method reads _listSupplementRules to decide which base types to query.
        /// </summary>
        public void ReloadRules(SqlConnection conn)
        {
            _listTariffSupplementRules = _tariffSupplementRulesLoader.GetAll(conn);
            _listSupplementRules = _supplementRulesLoader.GetAll(conn);
            LoadSupplementBaseTypesNeeded(conn); // reload supplement base types too
        }

        // only load id needed types from supplement rules
        private  void LoadSupplementBaseTypesNeeded(SqlConnection conn)
        {
            // The dictionary is replaced rather than cleared. With no rules it stays empty and no
            // query is sent.
            _supplementTypsDictionary = new Dictionary<int, SupplementTyp>();
            if (_listSupplementRules.Count > 0)
            {
                // Ids are kept as strings so they can be joined into the SQL IN list below.
                List<string> ids = new List<string>(_listSupplementRules.Count);

                foreach (SupplementRules r in _listSupplementRules)
                {
                    // The null placeholder marks an id as seen, so each id appears once in the
                    // query. For example, rules with base type ids 5, 5 and 7 give the list "5,7".
                    if (!_supplementTypsDictionary.ContainsKey(r.SupplementBaseTypesId))
                    {
                        _supplementTypsDictionary.Add(r.SupplementBaseTypesId, null);
                        ids.Add(r.SupplementBaseTypesId.ToString());
                    }
                }

                string joinedIds = string.Join(",", ids.ToArray());
                string whereClause = " where id in (" + joinedIds + ")";
                // Only rows matching the collected ids come back. Each one overwrites its null
                // placeholder.
                foreach (SupplementTyp s in _supplementBaseTypesLoader.GetList(conn, null, whereClause))
                {
                    _supplementTypsDictionary[s.Id] = s;
                }
            }
        }

        /// <summary>
        /// Public entry point: calculates the items and replaces the stored system supplements for
        /// the driver. An exception during calculation propagates before anything is deleted.
        /// </summary>
        public void CreateAndSaveExpenseItems(long driverId, List<TariffModelTariffs> tariffList, DateTime dateStartCalculation, DateTime dateStartOfAvailableData, DateTime dateEndCalculation, 
                                                DradeVik.Tplus.Data.Driver_day_activity_detailsTbl activities, ShiftPeriodes driverShifts, DriverSupplements driverSupplements, SqlConnection conn)
        {
            // The start is moved forward to the first day with data. For example, a request from
            // the 1st with data from the 5th calculates and deletes from the 5th.
            if (dateStartOfAvailableData > dateStartCalculation)
                dateStartCalculation = dateStartOfAvailableData;   // for expenses calculation only using dates available

            // Separate copy used only for the delete range. The calculation itself still gets the
            // requested end date.
            DateTime dateEndCalc = dateEndCalculation;
            // adapt also dateEndCalculation to the last activity present on the driver's table, so we can delete the system supplements, if there are changes made inside the shifts
            if (activities.Count > 0 && activities[activities.Count - 1].Day_date < dateEndCalculation)
                dateEndCalc = activities[activities.Count - 1].Day_date;


            List<DriverSupplement> listExpenses024;
            List<DriverSupplement> expensesShifts;
            // Both output lists are always created, even when there are no activities, so the
            // insert step can test Count without a null check.
            CreateExpenseItems(driverId, tariffList, dateStartCalculation, dateEndCalculation, activities, driverShifts, driverSupplements, out listExpenses024, out expensesShifts);
            ReplaceDriverSupplements(driverId, dateStartCalculation, dateEndCalc, listExpenses024, expensesShifts, conn);
        }

        /// <summary>
        /// Fills the two out lists without touching the database: day-based items go into
        /// listExpenses024 and shift-based items into expensesShifts. A null dateEndCalculation
        /// means no end limit in the rule runs.
        /// </summary>
        public void CreateExpenseItems(long driverId, List<TariffModelTariffs> tariffList, DateTime dateStartCalculation, DateTime? dateEndCalculation, DradeVik.Tplus.Data.Driver_day_activity_detailsTbl activities, 
                                    ShiftPeriodes driverShifts, DriverSupplements driverSupplements, out List<DriverSupplement> listExpenses024, out List<DriverSupplement> expensesShifts)
        {

            // Tariff rule lookups happen before the empty-activity check, so they run even when
            // there is nothing to calculate.
            List<RulesPerTariff> rulesToApply = GetRulesToApply(tariffList, dateStartCalculation);
            listExpenses024 = new List<DriverSupplement>();
            expensesShifts = new List<DriverSupplement>();

            if (activities.Count == 0) // driver has no activities for this period
                return;

            // Every tariff period runs its 24h rules first and then its shift rules. All periods
            // append to the same two lists, each limited by its own ValidFrom and ValidTo.
            foreach (RulesPerTariff ruleInfo in rulesToApply)
            {
                foreach (SupplementRules rule in ruleInfo.Rules024CalcType)
                {
                    if (rule.Conditions.Count != 0) // rule has no conditions, then don't execute it
                        ApplyRule024(driverId, listExpenses024, dateStartCalculation, dateEndCalculation, rule, ruleInfo, activities, driverShifts, driverSupplements);
                }
                foreach (SupplementRules rule in ruleInfo.RulesShiftCalcType)
                {
                    if (rule.Conditions.Count != 0) // rule has no conditions, then don't execute it
                        ApplyRuleShift(driverId, expensesShifts, dateStartCalculation, dateEndCalculation, rule, ruleInfo, activities, driverShifts, driverSupplements);
                }
            }
        }

        /// <summary>
        /// Deletes the driver's system entries in the date range, then inserts the new ones, as one
        /// unit. Any exception rolls back and is thrown on to the caller, and the old entries
        /// remain.
        /// </summary>
        private void ReplaceDriverSupplements(long driverId, DateTime dateStartCalculation, DateTime dateEndCalculation, List<DriverSupplement> expenses024, List<DriverSupplement> expensesShifts, SqlConnection conn)
        {
            // Starts as null so the catch block can tell whether BeginTransaction itself failed
            // before rolling back.
            SqlTransaction trans = null;
            try
            {
                // delete old supplements
                trans = conn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                // The end bound moves one day later; for example, the 10th becomes the 11th. The
                // guard is needed because AddDays throws ArgumentOutOfRangeException when the
                // result would pass DateTime.MaxValue.
                if (dateEndCalculation < DateTime.MaxValue)
                    dateEndCalculation = dateEndCalculation.AddDays(1);
                _driverSupplementLoader.DeleteByDriverIdAndDates(driverId, dateStartCalculation, dateEndCalculation, true, conn, trans);

                // insert new supplements
                if (expenses024.Count > 0)
                {
                    // Each list is inserted only when it has items, so an empty run just deletes
                    // the old entries.
                    _driverSupplementLoader.Insert(expenses024, conn, trans);
                }
                if (expensesShifts.Count > 0)
                {
                    _driverSupplementLoader.Insert(expensesShifts, conn, trans);
                }
                // Commit comes last. Until then, the delete and the inserts are not committed and
                // can still be rolled back together.
                trans.Commit();
            }
            catch
            {
                if (trans != null)
                    trans.Rollback();
                // Rethrows with the original stack after the rollback.
                throw;
            }
        }

        /// <summary>
        /// Groups consecutive working shifts by their expense day (the start or end day, per rule).
        /// Activity and pause minutes are summed for shifts sharing a day, and supplements are
        /// emitted whenever the expense day changes and once more after the loop.
        /// currentActivityIndex only moves forward across shifts, so shifts and activity rows must
        /// both be in time order.
        /// </summary>
        private void ApplyRuleShift(long driverId, List<DriverSupplement> list, DateTime dateStartCalculation, DateTime? dateEndCalculation, SupplementRules rule, RulesPerTariff ruleInfo, 
            DradeVik.Tplus.Data.Driver_day_activity_detailsTbl activities, ShiftPeriodes driverShifts, DriverSupplements driverSupplements)
        {
            if (driverShifts.ShiftItems.Count == 0) // driver has no work for this period
                return;

            // The indexer throws KeyNotFoundException when the id is not in the dictionary, and
            // the value can be null when no base type row was loaded for it.
            SupplementTyp supplementBaseType = _supplementTypsDictionary[rule.SupplementBaseTypesId];
            TimeSpan activityTotalTime = TimeSpan.Zero;
            int pauseTotalTimeMinutes = 0;
            // Seeded from the first shift, so the first shift on that day does not flush yet.
            // Flushing empty totals would create nothing anyway, because CreateSupplements needs a
            // positive time.
            DateTime supplementCreationDay = GetExpenseDayDate(rule, driverShifts.ShiftItems[0]);
            DateTime currentDay = driverShifts.ShiftItems[0].StartDay;

            // A window crosses midnight when its start minute is after its end minute. For
            // example, 22:00–06:00 is 1320 > 360.
            bool rulePeriodIsOvernight = rule.IsWithinTimePeriod && rule.PeriodTimeFromMinutes > rule.PeriodTimeToMinutes;
            // When true, the next iteration handles the same shift again, so its evening part can
            // start a new expense day.
            bool jumpTheIndexOfList = false;

            bool lastShiftIsOvernight = false;
            int currentActivityIndex = 0;
            int driverSupplementIndex = 0;
            int maxTimaPauseMinutes = 0;

            for (int iShift = 0; iShift < driverShifts.ShiftItems.Count; iShift++)
            {
                // Undoes the loop's increment, so iShift points back at the shift just handled.
                if (jumpTheIndexOfList) { iShift--; } // calc subtraction day on same driver shift (subtraction day are splitted for supplement rule shiftBased)

                DriverDayShiftItem shift = driverShifts.ShiftItems[iShift];
                bool shiftIsOvernight = shift.EndDay > shift.StartDay;
                DateTime shiftDayDate = GetExpenseDayDate(rule, shift);

                // Rest shifts, and shifts whose expense day is before the calculation start or the
                // tariff start, add nothing and do not flush.
                if (shiftDayDate >= dateStartCalculation && shiftDayDate >= ruleInfo.ValidFrom && !shift.IsRest)
                {
                    bool subtractionDayOnSameDriverShift = false;
                    if (rulePeriodIsOvernight && !jumpTheIndexOfList)
                    {	// don't create the subtraction day, if rule has overnight timespan, and the shift has at least 1 portion of the period timespan
                        // The shift starts the day after currentDay and before the window ends, so
                        // its early part belongs to the previous night. For example, with a
                        // 22:00–06:00 rule, a shift starting Tuesday at 04:00 (240 < 360) after a
                        // Monday day is counted on Monday's totals.
                        if (shift.StartDay.Equals(currentDay.AddDays(1)) && shift.MtStart < rule.PeriodTimeToMinutes)
                            subtractionDayOnSameDriverShift = true;
                    }

                    // A same-day shift that ends before the window starts is passed over. For
                    // example, a shift ending at 18:00 under a 22:00–06:00 rule.
                    if (subtractionDayOnSameDriverShift || jumpTheIndexOfList // split the shift of the driver now
                       || shiftIsOvernight || !rule.IsWithinTimePeriod || shift.MtEnd >= rule.PeriodTimeFromMinutes)
                    {
                        // A shift that fails a begin or end time condition is skipped completely,
                        // and it triggers no flush of the previous day either.
                        if (rule.ShiftBeginTimeConditionMinutes.HasValue) // check shift begin time condition now
                        {
                            if (!IsComparissonTrue(rule.ShiftBeginTimeConditionOperator, shift.MtStart, rule.ShiftBeginTimeConditionMinutes.Value ))
                            {
                                continue;
                            }
                        }
                        if (rule.ShiftEndTimeConditionMinutes.HasValue) // check shift end time condition now
                        {
                            if (!IsComparissonTrue(rule.ShiftEndTimeConditionOperator, shift.MtEnd, rule.ShiftEndTimeConditionMinutes.Value))
                            {
                                continue;
                            }
                        }

                        // Set when the shift also reaches past the window start. For example, a
                        // shift ending at 23:00 under a 22:00 window is revisited so its evening
                        // minutes go to its own expense day.
                        jumpTheIndexOfList = subtractionDayOnSameDriverShift && rule.IsWithinTimePeriod && shift.MtEnd > rule.PeriodTimeFromMinutes;

                        // A new expense day closes the running group. A subtraction-day part does
                        // not, because its minutes still belong to the previous group.
                        if (!subtractionDayOnSameDriverShift && shiftDayDate != supplementCreationDay) // create supplement for activities during one shift
                        {
                            // A TIMA pause at or above the configured minimum blocks the
                            // supplement of the expense day it falls on.
                            if (!rule.NoExpenseIfPauseBetween || maxTimaPauseMinutes < rule.NoExpenseIfPauseTimeMinimumMinutes)
                            {
                                CreateSupplements(list, driverId, activityTotalTime, pauseTotalTimeMinutes, rule, supplementBaseType, supplementCreationDay, driverSupplements, currentDay, lastShiftIsOvernight, ref driverSupplementIndex);
                            }

                            currentDay = shift.StartDay;
                            supplementCreationDay = shiftDayDate;
                            activityTotalTime = TimeSpan.Zero;
                            pauseTotalTimeMinutes = 0;
                            maxTimaPauseMinutes = 0;
                        }

                        // Breaking stops all later shifts. The flush after the loop still emits
                        // what was gathered before this shift.
                        if (shiftDayDate > ruleInfo.ValidTo || (dateEndCalculation.HasValue && shiftDayDate > dateEndCalculation.Value))  // stop calculation if the end of the tariff or of the calculation period is reached
                        {
                            break;
                        }
                        // The weekday test uses the expense day, not the calendar day of each
                        // activity.
                        if (IsRuleForThisWeekday(rule, shiftDayDate))
                        {
                            if (rule.IsPauseConditionActive)
                            {
                                // Receives currentActivityIndex by value and so does not move it.
                                // It must run before CalcActivitiesTimeRuleShift advances the
                                // shared index past this shift's rows.
                                CalcPauseTimeInShift(rule, shift, activities, rulePeriodIsOvernight, currentActivityIndex, ref pauseTotalTimeMinutes);
                            }

                            // Tells CreateSupplements to also look up absences on the day after
                            // currentDay.
                            lastShiftIsOvernight = shiftIsOvernight;
                            CalcActivitiesTimeRuleShift(rule, activities, shift, shiftIsOvernight, rulePeriodIsOvernight, driverId, ref activityTotalTime, ref currentActivityIndex, ref maxTimaPauseMinutes);
                        }
                    }
                }
            }
            // Emits the last open group, under the same pause-based blocking test used inside the
            // loop.
            if (!rule.NoExpenseIfPauseBetween || maxTimaPauseMinutes < rule.NoExpenseIfPauseTimeMinimumMinutes)
                CreateSupplements(list, driverId, activityTotalTime, pauseTotalTimeMinutes, rule, supplementBaseType, supplementCreationDay, driverSupplements, currentDay, lastShiftIsOvernight, ref driverSupplementIndex);
        }

        /// <summary>
        /// Consumes rows from currentActivityIndex and adds their overlap with the shift's
        /// calculation interval to activityTotalTime. It stops at the first row that is past the
        /// shift and leaves the index on that row, so the next shift starts reading there.
        /// </summary>
        private void CalcActivitiesTimeRuleShift(SupplementRules rule, DradeVik.Tplus.Data.Driver_day_activity_detailsTbl activities, DriverDayShiftItem shift, bool shiftIsOvernight, bool rulePeriodIsOvernight, long driverId, ref TimeSpan activityTotalTime, ref int currentActivityIndex, ref int maxTimaPauseMinutes)
        {
            int intevallRangeFromMinutes;
            int intevallRangeToMinutes;
            bool intervallIsOvernight;
            GetCalculationTimeRangeShift(shift, rule, shiftIsOvernight, rulePeriodIsOvernight, out intevallRangeFromMinutes, out intevallRangeToMinutes, out intervallIsOvernight);

            while (currentActivityIndex < activities.Count)
            {
                DradeVik.Tplus.Data.Driver_day_activity_detailRow activity = activities[currentActivityIndex];

                // Rows of other drivers and zero-duration rows are passed over, but the index
                // still moves past them.
                if (activity.Id_driver == driverId && activity.Mt_duration != 0 && activity.Day_date >= shift.StartDay)
                {
                    if (rule.NoExpenseIfPauseBetween)
                    {
                        int pause = GetTimaPause(rule, activities, currentActivityIndex, activity);
                        if (pause > maxTimaPauseMinutes)
                            maxTimaPauseMinutes = pause;
                    }
                    // On an overnight interval, this decides whether a row is on the end day,
                    // which is clipped from midnight.
                    bool activityIsLastOvernightActivity = activity.Day_date.Equals(shift.EndDay.Date);

                    // Break happens before the increment, so the stopping row is read again by the
                    // next shift.
                    if (activity.Day_date > shift.EndDay ||                                                                          // is not a shift period
                        ((!intervallIsOvernight || activityIsLastOvernightActivity) && activity.Mt_from > intevallRangeToMinutes))  // activity starts after the interval end
                    {
                        break;
                    }

                    if (DoesRuleApplyForActivity(rule, activity.Activity))
                    {
                        // For an overnight interval, start-day rows run from the interval start to
                        // 1440 and end-day rows from 0 to the interval end. For example, with 1320
                        // to 360, a Monday row 23:00–24:00 adds 60 and a Tuesday row 05:00–07:00
                        // adds 60 (0..360 clipped).
                        int intervallRangeFromMinutes = (intervallIsOvernight && activityIsLastOvernightActivity) ? 0 : intevallRangeFromMinutes;
                        int intervallRangeToMinutes = (intervallIsOvernight && !activityIsLastOvernightActivity) ? DAY_IN_MINUTES : intevallRangeToMinutes;
                        // Start or end points inside the interval are tested, as is an activity
                        // that fully contains the interval.
                        if ((intervallRangeFromMinutes <= activity.Mt_from && intervallRangeToMinutes >= activity.Mt_from)       // activity.mt_from is between interval
                            || (intervallRangeFromMinutes <= activity.Mt_to && intervallRangeToMinutes >= activity.Mt_to)         // or     activity.mt_to   is between interval
                            || (activity.Mt_from <= intervallRangeFromMinutes && activity.Mt_to >= intervallRangeToMinutes))      // or     activity covers the interval
                        {
                            // Clips the row to the interval. A negative result throws, which
                            // aborts the whole calculation before anything is deleted or inserted.
                            int duration = CalcDurationMinutes(intervallRangeFromMinutes, intervallRangeToMinutes, activity.Mt_from, activity.Mt_to);
                            if (duration < 0)
                                throw new Exception("calculation error, check ApplyRuleShift");

                            activityTotalTime = activityTotalTime.Add(TimeSpan.FromMinutes(duration));
                        }
                    }
                }

                // Advances for counted and skipped rows alike. Only the break above leaves a row
                // for the next shift.
                currentActivityIndex++;
            }
        }

        /// <summary>
        /// Sums runs of consecutive rest rows inside the shift, each row clipped by
        /// GetCalculationTimeRange024 to the shift and the rule window. A run counts only if it
        /// reaches PauseMinimumTimeMinutes. calcPauseType limits an overnight shift to one of its
        /// days.
        /// </summary>
        private void CalcPauseTimeInShift(SupplementRules rule, DriverDayShiftItem shift, DradeVik.Tplus.Data.Driver_day_activity_detailsTbl activities, bool rulePeriodIsOvernight, int currentActivityIndex, ref int pauseTotalTimeMinutes, CalcPauseInShiftType calcPauseType = CalcPauseInShiftType.Total)
        {
            bool shiftIsOvernight = shift.EndDay > shift.StartDay;
            int pauseInAcceptedInterval = 0;

            // Loops on the by-value copy of the index, so the caller's position is unchanged.
            for (; currentActivityIndex < activities.Count; currentActivityIndex++)
            {
                DradeVik.Tplus.Data.Driver_day_activity_detailRow activity = activities[currentActivityIndex];
                if (activity.Mt_duration != 0 && activity.Day_date >= shift.StartDay)
                {
                    // Rows on the shift's start day that end before the shift starts belong to the
                    // previous shift.
                    if (!(activity.Day_date.Equals(shift.StartDay) && activity.Mt_to < shift.MtStart)) // avoid some calculations for activities from previous shift
                    {
                        if (activity.Day_date > shift.EndDay)                                                   // is not a shift period
                        {
                            break;
                        }
                        if (IsActivityARest(activity.Activity))
                        {
                            // Day filtering applies only to overnight shifts in a one-day mode.
                            // Total mode counts every day in the shift.
                            if (shiftIsOvernight && calcPauseType != CalcPauseInShiftType.Total)
                            {
                                if (activity.Day_date.Equals(shift.StartDay))
                                {
                                    // OnlyEndDay passes over start-day rest rows, but a non-rest
                                    // start-day row can still close a run.
                                    if (calcPauseType == CalcPauseInShiftType.OnlyEndDay)
                                        continue;
                                }
                                else if (activity.Day_date.Equals(shift.EndDay)
                                    && (calcPauseType == CalcPauseInShiftType.OnlyStartDay || activity.Mt_from > shift.MtEnd))
                                {
                                    // OnlyStartDay stops at the first end-day rest row. OnlyEndDay
                                    // also stops at rest that begins after the shift end.
                                    break;
                                }
                            }

                            int activityRangeFromMinutes;
                            int activityRangeToMinutes;
                            if (GetCalculationTimeRange024(shift, activity, rule, shiftIsOvernight, rulePeriodIsOvernight, out activityRangeFromMinutes, out activityRangeToMinutes))
                            {
                                // Length of the clipped part only. Rest outside the window adds
                                // nothing but does not break the run.
                                int intervallLength = activityRangeToMinutes - activityRangeFromMinutes;
                                pauseInAcceptedInterval += intervallLength;
                            }
                        }
                        else if (pauseInAcceptedInterval > 0)
                        {
                            // A working row closes the run. For example, with a 15-minute minimum,
                            // runs of 10 and 20 minutes add 20.
                            if (pauseInAcceptedInterval >= rule.PauseMinimumTimeMinutes) // check MinimumTimeMinutes
                                pauseTotalTimeMinutes += pauseInAcceptedInterval;
                            pauseInAcceptedInterval = 0;
                        }
                    }
                }
            }

            // A run still open when the rows run out is checked the same way.
            if (pauseInAcceptedInterval > 0 && pauseInAcceptedInterval >= rule.PauseMinimumTimeMinutes) // check MinimumTimeMinutes
                pauseTotalTimeMinutes += pauseInAcceptedInterval;
        }

        /// <summary>
        /// Builds the minute interval used for one shift. The start is the later of shift start and
        /// window start; the end depends on which of the shift and the window cross midnight. For
        /// example, shift 20:00 to 03:00 next day with window 06:00–22:00 gives 1200..1320.
        /// </summary>
        private void GetCalculationTimeRangeShift(DriverDayShiftItem shift, SupplementRules rule, bool shiftIsOvernight, bool rulePeriodIsOvernight, out int rangeFromMinutes, out int rangeToMinutes, out bool rangeIsOvernight)
        {
            if (rule.IsWithinTimePeriod)
            {
                rangeFromMinutes = shift.MtStart > rule.PeriodTimeFromMinutes ? shift.MtStart : rule.PeriodTimeFromMinutes;
                // Overnight shift, daytime window: the window end applies, since the shift ends on
                // the next day.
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
                    // When both or neither cross midnight, the earlier end applies. Only the
                    // both-overnight case marks the result as overnight.
                    rangeToMinutes = shift.MtEnd < rule.PeriodTimeToMinutes ? shift.MtEnd : rule.PeriodTimeToMinutes;
                }
                rangeIsOvernight = shiftIsOvernight && rulePeriodIsOvernight;
            }
            else
            {
                // Without a time window the interval is the shift itself, overnight when it ends
                // on a later day.
                rangeFromMinutes = shift.MtStart;
                rangeToMinutes = shift.MtEnd;
                rangeIsOvernight = shift.EndDay > shift.StartDay;
            }
        }

        /// <returns>false, if there's no time intersection</returns>
        private bool GetCalculationTimeRange024(DriverDayShiftItem shift, DradeVik.Tplus.Data.Driver_day_activity_detailRow activity, SupplementRules rule, bool shiftIsOvernight, bool rulePeriodIsOvernight, out int rangeFromMinutes, out int rangeToMinutes)
        {
            // limit interval to shift interval
            rangeFromMinutes = activity.Mt_from;
            // Start from the row's own span and narrow it step by step.
            rangeToMinutes = activity.Mt_to;
            int shiftRangeFromMinutes = shift.MtStart;
            int shiftRangeToMinutes = shift.MtEnd;

            // For an overnight shift, the start day runs to 1440 and the end day starts at 0.
            if (shiftIsOvernight)
            {
                if (activity.Day_date.Equals(shift.StartDay)) // shift's first day
                {
                    shiftRangeToMinutes = DAY_IN_MINUTES;
                }
                else // shift's second day
                {
                    shiftRangeFromMinutes = 0;
                }
            }

            if (shiftRangeFromMinutes > rangeFromMinutes)
                rangeFromMinutes = shiftRangeFromMinutes;
            if (shiftRangeToMinutes < rangeToMinutes)
                rangeToMinutes = shiftRangeToMinutes;

            bool intervalValidInTimePeriod = false; // return false, if the interval doesn't match the conditions
            if (rule.IsWithinTimePeriod)
            {
                // The two branches split an overnight window into its evening part (window start
                // to 1440) and its morning part (0 to window end).
                if (rulePeriodIsOvernight)
                {
                    // Evening part. For example, with window 22:00–06:00, a row 21:00–23:30
                    // becomes 1320..1410, that is 90 minutes.
                    if (rangeToMinutes > rule.PeriodTimeFromMinutes && rangeToMinutes <= DAY_IN_MINUTES)
                    {
                        rangeFromMinutes = rangeFromMinutes > rule.PeriodTimeFromMinutes ? rangeFromMinutes : rule.PeriodTimeFromMinutes;
                        rangeToMinutes = rangeToMinutes < DAY_IN_MINUTES ? rangeToMinutes : DAY_IN_MINUTES;
                        intervalValidInTimePeriod = true;
                    }
                    else if (rangeFromMinutes >= 0 && rangeFromMinutes < rule.PeriodTimeToMinutes)
                    {
                        rangeFromMinutes = rangeFromMinutes > 0 ? rangeFromMinutes : 0;
                        rangeToMinutes = rangeToMinutes < rule.PeriodTimeToMinutes ? rangeToMinutes : rule.PeriodTimeToMinutes;
                        intervalValidInTimePeriod = true;
                    }
                }
                else
                {
                    // The row's end lies in the window, or its unclipped start does, or the row
                    // covers the whole window. Then it is clipped to the window.
                    if ((rangeToMinutes > rule.PeriodTimeFromMinutes && rangeToMinutes <= rule.PeriodTimeToMinutes) ||
                        (activity.Mt_from >= rule.PeriodTimeFromMinutes && rangeFromMinutes < rule.PeriodTimeToMinutes) ||
                        (rangeFromMinutes <= rule.PeriodTimeFromMinutes && rangeToMinutes >= rule.PeriodTimeToMinutes))
                    {
                        rangeFromMinutes = rangeFromMinutes > rule.PeriodTimeFromMinutes ? rangeFromMinutes : rule.PeriodTimeFromMinutes;
                        rangeToMinutes = rangeToMinutes < rule.PeriodTimeToMinutes ? rangeToMinutes : rule.PeriodTimeToMinutes;
                        intervalValidInTimePeriod = true;
                    }
                }
            }
            else
            {
                // Without a time window, the shift-clipped range is always valid.
                intervalValidInTimePeriod = true;
            }

            if (rangeFromMinutes > rangeToMinutes) // this can happen e.g. if Period is [0:00, 02:00] and shift is [22:00, 4:00]
            {
                intervalValidInTimePeriod = false;
                rangeFromMinutes = rangeToMinutes = 0;
            }

            return intervalValidInTimePeriod;
        }

        /// <summary>
        /// Books activity minutes per calendar day. For each working shift that passes the time
        /// conditions, CalcActivitiesTimeRule024 reads rows day by day and flushes at every day
        /// change and when rows leave the shift; whatever is left is flushed after the loop.
        /// </summary>
        private void ApplyRule024(long driverId, List<DriverSupplement> list, DateTime dateStartCalculation, DateTime? dateEndCalculation, 
                                    SupplementRules rule, RulesPerTariff ruleInfo, DradeVik.Tplus.Data.Driver_day_activity_detailsTbl activities, ShiftPeriodes driverShifts, DriverSupplements driverSupplements)
        {
            if (driverShifts.ShiftItems.Count == 0) // driver has no work for this period
                return;


            SupplementTyp supplementBaseType = _supplementTypsDictionary[rule.SupplementBaseTypesId];
            bool rulePeriodIsOvernight = rule.IsWithinTimePeriod && (rule.PeriodTimeFromMinutes > rule.PeriodTimeToMinutes);

            // MinValue ensures the reset below cannot fire on the first shift.
            DateTime currentDay = DateTime.MinValue;
            int currentActivityIndex = 0;
            int driverSupplementIndex = 0;
            TimeSpan activityTotalTime = TimeSpan.Zero;
            int pauseTotalTimeMinutes = 0;

            int maxTimaPauseMinutes = 0;

            // iterate through all shifts
            for (int j = 0; j < driverShifts.ShiftItems.Count; j++)
            {
                DriverDayShiftItem shift = driverShifts.ShiftItems[j];
                // Unflushed time is dropped when this shift starts before the day the previous
                // shift's processing reached.
                if (currentDay > shift.StartDay)
                {
                    activityTotalTime = TimeSpan.Zero;
                }

                // Same filters as the shift-based path, but applied to the shift start day.
                if (shift.StartDay >= dateStartCalculation && shift.StartDay >= ruleInfo.ValidFrom && !shift.IsRest)
                {
                    if (rule.ShiftBeginTimeConditionMinutes.HasValue) // check shift begin time condition now
                    {
                        if (!IsComparissonTrue(rule.ShiftBeginTimeConditionOperator, shift.MtStart, rule.ShiftBeginTimeConditionMinutes.Value))
                        {
                            continue;
                        }
                    }
                    if (rule.ShiftEndTimeConditionMinutes.HasValue) // check shift end time condition now
                    {
                        if (!IsComparissonTrue(rule.ShiftEndTimeConditionOperator, shift.MtEnd, rule.ShiftEndTimeConditionMinutes.Value))
                        {
                            continue;
                        }
                    }

                    bool shiftIsOvernight = shift.EndDay > shift.StartDay;

                    // The end checks come after the time conditions, so a later shift that fails a
                    // condition is skipped by continue instead of ending the loop.
                    if (shift.StartDay > ruleInfo.ValidTo || (dateEndCalculation.HasValue && shift.StartDay > dateEndCalculation.Value))
                        break;

                    // currentDay is passed by ref and can move to the shift's end day while the
                    // rows are read.
                    currentDay = shift.StartDay;
                    CalcActivitiesTimeRule024(driverId, list, rule, activities, driverSupplements, supplementBaseType, rulePeriodIsOvernight, ref currentDay, ref driverSupplementIndex, 
                                                ref currentActivityIndex, ref activityTotalTime, ref pauseTotalTimeMinutes, shift, driverShifts.ShiftItems, j, shiftIsOvernight, ref maxTimaPauseMinutes);
                }
            }

            // Final flush for days still open. It uses currentDay as both the expense and absence
            // day and passes isOvernight false.
            if (activityTotalTime > TimeSpan.Zero)
            {
                if (!rule.NoExpenseIfPauseBetween || maxTimaPauseMinutes < rule.NoExpenseIfPauseTimeMinimumMinutes)
                    CreateSupplements(list, driverId, activityTotalTime, pauseTotalTimeMinutes, rule, supplementBaseType, currentDay, driverSupplements, currentDay, false, ref driverSupplementIndex);
            }
        }

        /// <summary>
        /// Per-day reading of rows for one shift. It stops at the first row after the shift end
        /// without flushing, and flushes inline on each day change.
        /// </summary>
        private void CalcActivitiesTimeRule024_old(long driverId, List<DriverSupplement> list, SupplementRules rule, DradeVik.Tplus.Data.Driver_day_activity_detailsTbl activities, 
                                                        DriverSupplements driverSupplements, SupplementTyp supplementBaseType, bool rulePeriodIsOvernight, 
                                                        ref DateTime currentDay, ref int driverSupplementIndex, ref int currentActivityIndex, 
                                                        ref TimeSpan activityTotalTime, ref int pauseTotalTimeMinutes, DriverDayShiftItem shift, List<DriverDayShiftItem> driverShifts, 
                                                        int currentShiftIndex, bool shiftIsOvernight, ref int maxTimaPauseMinutes)
        {
            // Start of the current day's rows. The pause calculation re-reads from here.
            int lastDayActivityIndex = currentActivityIndex;

            while (currentActivityIndex < activities.Count)
            {
                DradeVik.Tplus.Data.Driver_day_activity_detailRow activity = activities[currentActivityIndex];
                if (activity.Mt_duration != 0 && activity.Day_date >= currentDay)
                {
                    if (!(activity.Day_date.Equals(shift.StartDay) && activity.Mt_to < shift.MtStart)) // avoid some calculations for activities from previous shift
                    {
                        if (activity.Day_date == currentDay)
                        {
                            if (IsActivityAfterTheEndOfTheShift(shift, activity)) // activity is after the end of the driver's shift
                            {
                                break;
                            }
                        }
                        else
                        {
                            // The pause type depends on whether the day being closed is the
                            // shift's start day.
                            if (rule.IsPauseConditionActive)
                            {
                                CalcPauseInShiftType calcType = currentDay.Equals(shift.StartDay) ? CalcPauseInShiftType.OnlyStartDay : CalcPauseInShiftType.OnlyEndDay;
                                CalcPauseTimeInShift(rule, shift, activities, rulePeriodIsOvernight, lastDayActivityIndex, ref pauseTotalTimeMinutes, calcType);
                            }
                            lastDayActivityIndex = currentActivityIndex;

                            if (!rule.NoExpenseIfPauseBetween || maxTimaPauseMinutes < rule.NoExpenseIfPauseTimeMinimumMinutes)
                            {
                                CreateSupplements(list, driverId, activityTotalTime, pauseTotalTimeMinutes, rule, supplementBaseType, currentDay, driverSupplements, currentDay, false, ref driverSupplementIndex);
                            }

                            activityTotalTime = TimeSpan.Zero;
                            maxTimaPauseMinutes = 0;
                            pauseTotalTimeMinutes = 0;

                            // A daytime shift, or an overnight shift already at its end day, stops
                            // at the day change, leaving that row for the next shift.
                            if (!shiftIsOvernight || currentDay >= shift.EndDay)
                                break;

                            currentDay = currentDay.AddDays(1);
                        }

                        if (rule.NoExpenseIfPauseBetween)
                        {
                            int pause = GetTimaPause(rule, activities, currentActivityIndex, activity);
                            if (pause > maxTimaPauseMinutes)
                                maxTimaPauseMinutes = pause;
                        }

                        // compute activity duration, if it applies to the rule
                        if (IsRuleForThisWeekday(rule, currentDay) && DoesRuleApplyForActivity(rule, activity.Activity))
                        {
                            int activityRangeFromMinutes;
                            int activityRangeToMinutes;
                            if (GetCalculationTimeRange024(shift, activity, rule, shiftIsOvernight, rulePeriodIsOvernight, out activityRangeFromMinutes, out activityRangeToMinutes))
                            {
                                int duration = activityRangeToMinutes - activityRangeFromMinutes;
                                activityTotalTime = activityTotalTime.Add(TimeSpan.FromMinutes(duration));
                            }
                        }
                    }
                }
                currentActivityIndex++;
            }
        }

        /// <summary>
        /// Reads rows for one shift, booking minutes to currentDay. For example, for a shift Monday
        /// 22:00 to Tuesday 06:00, the first Tuesday row flushes Monday (pause OnlyStartDay), moves
        /// currentDay to Tuesday, and then counts that same row for Tuesday.
        /// </summary>
        private void CalcActivitiesTimeRule024(long driverId, List<DriverSupplement> list, SupplementRules rule, DradeVik.Tplus.Data.Driver_day_activity_detailsTbl activities, 
                                                DriverSupplements driverSupplements, SupplementTyp supplementBaseType, bool rulePeriodIsOvernight, 
                                                ref DateTime currentDay, ref int driverSupplementIndex, ref int currentActivityIndex, ref TimeSpan activityTotalTime, ref int pauseTotalTimeMinutes, DriverDayShiftItem shift, List<DriverDayShiftItem> driverShifts, int currentShiftIndex, bool shiftIsOvernight, ref int maxTimaPauseMinutes)
        {
            // Index of the first row of the current day, passed to the pause calculation on flush.
            int lastDayActivityIndex = currentActivityIndex;

            while (currentActivityIndex < activities.Count)
            {
                DradeVik.Tplus.Data.Driver_day_activity_detailRow activity = activities[currentActivityIndex];

                if (activity.Mt_duration != 0 && activity.Day_date >= currentDay)   // is an activity period
                {
                    if (!(activity.Day_date.Equals(shift.StartDay) && activity.Mt_to < shift.MtStart))                  // avoid some calculations for activities from previous shift
                    {
                        // Same-day rows are counted until one starts after the shift's end time.
                        if (activity.Day_date == currentDay)   // current activity day is equal to current shift's beginning day
                        {
                            if (IsActivityAfterTheEndOfTheShift(shift, activity)) // activity is after the end of the driver's shift (should't happen very often, just with external activies or imported activities)
                            {
                                // Looks ahead for the first shift that starts on a later day or is
                                // a working shift (not rest, skip or zero).
                                DriverDayShiftItem nextShiftToTheRight = null; // search for next shift
                                for (int nextShiftIndex = currentShiftIndex + 1; nextShiftIndex < driverShifts.Count; nextShiftIndex++)
                                {
                                    nextShiftToTheRight = driverShifts[nextShiftIndex];
                                    if (nextShiftToTheRight.StartDay > currentDay || (!nextShiftToTheRight.IsRest && !nextShiftToTheRight.IsSkip && !nextShiftToTheRight.IsZero))
                                    {
                                        break;
                                    }
                                }
                                // A later shift starting on the same day takes over this row. The
                                // break skips the flush, so the day's totals keep accumulating
                                // into that shift, and ApplyRule024 only resets them when the
                                // start day goes backwards.
                                if (nextShiftToTheRight != null && nextShiftToTheRight.StartDay <= currentDay) // the activity is left to the next shift on the same day
                                    break;

                                CreateSupplementsTimeRule024(driverId, list, rule, activities, driverSupplements, shift, supplementBaseType, currentDay, ref driverSupplementIndex, rulePeriodIsOvernight,
                                                                        ref activityTotalTime, ref pauseTotalTimeMinutes, ref maxTimaPauseMinutes, lastDayActivityIndex);
                                // Returning leaves currentActivityIndex on the row past the shift,
                                // so the next shift reads it again.
                                return;
                            }
                        }
                        else
                        { // next day day in the 24h supplement rule shiftBased; recat everything from 00:00
                            // Day change: the finished day is flushed before the row is looked at
                            // for the new day.
                            CreateSupplementsTimeRule024(driverId, list, rule, activities, driverSupplements, shift, supplementBaseType, currentDay, ref driverSupplementIndex, rulePeriodIsOvernight,
                                                                        ref activityTotalTime, ref pauseTotalTimeMinutes, ref maxTimaPauseMinutes, lastDayActivityIndex);
                            lastDayActivityIndex = currentActivityIndex;
                            // Daytime shifts, and overnight shifts already on their end day, stop
                            // here. Otherwise currentDay moves one day and this row is counted for
                            // it below.
                            if (!shiftIsOvernight || currentDay >= shift.EndDay)
                                break;

                            currentDay = currentDay.AddDays(1);
                        }

                        if (rule.NoExpenseIfPauseBetween) // get the maximal pause time between the activities
                        {
                            // Only TimaWork rows followed by a card-out row and another TimaWork
                            // row yield a pause. The largest one is kept for the blocking test on
                            // flush.
                            int pause = GetTimaPause(rule, activities, currentActivityIndex, activity);
                            if (pause > maxTimaPauseMinutes)
                                maxTimaPauseMinutes = pause;
                        }

                        // compute activity duration, if it applies to the rule
                        if (IsRuleForThisWeekday(rule, currentDay) && DoesRuleApplyForActivity(rule, activity.Activity))
                        {
                            int activityRangeFromMinutes;
                            int activityRangeToMinutes;
                            if (GetCalculationTimeRange024(shift, activity, rule, shiftIsOvernight, rulePeriodIsOvernight, out activityRangeFromMinutes, out activityRangeToMinutes))
                            {
                                int duration = activityRangeToMinutes - activityRangeFromMinutes;
                                activityTotalTime = activityTotalTime.Add(TimeSpan.FromMinutes(duration));
                            }
                        }
                    }
                }
                currentActivityIndex++;
            }
        }

        /// <summary>
        /// Closes one day. It adds that day's pauses (OnlyStartDay when the day is the shift's
        /// start day, OnlyEndDay otherwise), creates supplements unless a long TimaWork pause
        /// blocks them, and then zeroes the three ref accumulators so the caller continues from
        /// empty totals.
        /// </summary>
        private void CreateSupplementsTimeRule024(long driverId, List<DriverSupplement> list, SupplementRules rule, DradeVik.Tplus.Data.Driver_day_activity_detailsTbl activities, 
                                                        DriverSupplements driverSupplements, DriverDayShiftItem shift, SupplementTyp supplementBaseType, DateTime currentDay, 
                                                        ref int driverSupplementIndex, bool rulePeriodIsOvernight, ref TimeSpan activityTotalTime, 
                                                        ref int pauseTotalTimeMinutes, ref int maxTimaPauseMinutes, int lastDayActivityIndex)
        {
            if (rule.IsPauseConditionActive)
            {
                CalcPauseInShiftType calcType = currentDay.Equals(shift.StartDay) ? CalcPauseInShiftType.OnlyStartDay : CalcPauseInShiftType.OnlyEndDay;
                CalcPauseTimeInShift(rule, shift, activities, rulePeriodIsOvernight, lastDayActivityIndex, ref pauseTotalTimeMinutes, calcType);
            }

            if (!rule.NoExpenseIfPauseBetween || maxTimaPauseMinutes < rule.NoExpenseIfPauseTimeMinimumMinutes)
                CreateSupplements(list, driverId, activityTotalTime, pauseTotalTimeMinutes, rule, supplementBaseType, currentDay, driverSupplements, currentDay, false, ref driverSupplementIndex);

            activityTotalTime = TimeSpan.Zero;
            maxTimaPauseMinutes = 0;
            pauseTotalTimeMinutes = 0;
        }

        /// <summary>
        /// Compares the row's absolute start (day plus minutes) with the shift's end timestamp. A
        /// row starting exactly at the end is not after it.
        /// </summary>
        private static bool IsActivityAfterTheEndOfTheShift(DriverDayShiftItem shift, DradeVik.Tplus.Data.Driver_day_activity_detailRow activity)
        {
            return activity.Day_date.AddMinutes(activity.Mt_from) > shift.End;
        }

        /// <summary>
        /// True only when the row's whole span, taken as absolute times, lies within the shift's
        /// start and end.
        /// </summary>
        private static bool IsActivityInShift(DriverDayShiftItem shift, DradeVik.Tplus.Data.Driver_day_activity_detailRow activity)
        {
            DateTime start = activity.Day_date.AddMinutes(activity.Mt_from);
            DateTime end = activity.Day_date.AddMinutes(activity.Mt_to);
            return (start >= shift.Start && end <= shift.End);
        }

        /// <summary>
        /// Looks at the rows one and two positions ahead. It passes the current row first and the
        /// row two ahead second, so in GetTimaPauseMinutes the gap runs from the current row's end
        /// to that later row's start. With the default false, gaps ending on another day give 0.
        /// </summary>
        private static int GetTimaPause(SupplementRules rule, DradeVik.Tplus.Data.Driver_day_activity_detailsTbl activities, int currentActivityIndex, DradeVik.Tplus.Data.Driver_day_activity_detailRow activity, bool allowCrossDayBoundaries = false)
        {
            int pause = 0;
            if ((activity.Activity & ActivityDetailFlags.TimaWork) == ActivityDetailFlags.TimaWork)
            {
                var nextActivity = (currentActivityIndex + 1) < activities.Count ? activities[currentActivityIndex + 1] : null;
                var lastTimaWork = (currentActivityIndex + 2) < activities.Count ? activities[currentActivityIndex + 2] : null;

                if (nextActivity != null && ((nextActivity.Activity & ActivityDetailFlags.ActivityDetailCardOut) != 0) && lastTimaWork != null && ((lastTimaWork.Activity & ActivityDetailFlags.TimaWork) != 0))
                {
                    if (allowCrossDayBoundaries || lastTimaWork.Day_date == activity.Day_date)
                        pause = GetTimaPauseMinutes(rule, activity, lastTimaWork);
                }
            }
            return pause;
        }

        /// <summary>
        /// Counts only the part of the gap inside the NoExpenseIfPause window. For example, window
        /// 720..840 (12:00–14:00) and gap 780..900 give 780..840, 60 minutes; a gap outside the
        /// window gives 0.
        /// </summary>
        private static int GetTimaPauseMinutes(SupplementRules rule, DradeVik.Tplus.Data.Driver_day_activity_detailRow lastTimaWork, DradeVik.Tplus.Data.Driver_day_activity_detailRow activity)
        {
            int pause = 0;

            int startTima = lastTimaWork.Mt_to;
            int endTima = activity.Mt_from;
            if (startTima < rule.NoExpenseIfPauseTimeToMinutes && endTima > rule.NoExpenseIfPauseTimeFromMinutes)
            {
                if (startTima < rule.NoExpenseIfPauseTimeFromMinutes)
                    startTima = rule.NoExpenseIfPauseTimeFromMinutes;
                if (endTima > rule.NoExpenseIfPauseTimeToMinutes)
                    endTima = rule.NoExpenseIfPauseTimeToMinutes;

                pause = endTima - startTima;
            };

            return pause;
        }

        /// <returns>True, if any supplements were created from this rule. False, if there were no supplements created.</returns>
        private bool CreateSupplements(List<DriverSupplement> list, long driverId, TimeSpan activityTotalTime, int pauseTotalTimeMinutes, SupplementRules rule, SupplementTyp supplementBaseType, DateTime expenseDay, DriverSupplements driverSupplements, DateTime startDay, bool isOvernight, ref int driverSupplementIndex)
        {
            bool inserted = false;
            if (activityTotalTime > TimeSpan.Zero)
            {
                if (rule.IsPauseConditionActive && !IsComparissonTrue(rule.PauseTotalTimeOperator, pauseTotalTimeMinutes, rule.PauseTotalTimeMinutes))
                {
                    return inserted;
                }
                // driverSupplementIndex is handed on to the absence lookups of each condition.
                List<DriverSupplement> newSupplements = GetNewSupplementsList(driverId, rule, supplementBaseType, activityTotalTime, expenseDay, driverSupplements, startDay, isOvernight, ref driverSupplementIndex);
                // Covers both a null and an empty result.
                if (newSupplements?.Count > 0)
                {
                    list.AddRange(newSupplements);
                    inserted = true;
                }
            }
            return inserted;
        }

        /// <summary>
        /// Checks each condition in turn: absence first, then minimum activity time. Met conditions
        /// give one supplement each, or one summed supplement. For example, conditions of 480 min
        /// worth 12 and 720 min with no value (base 6) and 800 minutes worked give 12.00 and 6.00,
        /// or one 18.00.
        /// </summary>
        private List<DriverSupplement> GetNewSupplementsList(long driverId, SupplementRules rule, SupplementTyp supplementBaseType,
                                                            TimeSpan activityTotalTime, DateTime supplementCreationDay, DriverSupplements driverSupplements, DateTime startDay, bool isOvernight, ref int driverSupplementIndex)
        {
            List<DriverSupplement> list = new List<DriverSupplement>();

            double valueSum = 0;
            foreach (SupplementRulesConditions condition in rule.Conditions)
            {
                // A false result skips the condition. That happens when it names an absence base
                // type and the driver's recorded time of that type is below
                // SupplementMinTimeMinutes, or when driverSupplements is null.
                if (!CalcTotalAbsenceTime(driverSupplements, condition, startDay, isOvernight, ref driverSupplementIndex, out int totalAbsenceTimeMinutes))
                    continue;

                if (activityTotalTime.TotalMinutes >= condition.ActivityMinTimeMinutes)
                {
                    // A condition's own Value takes priority over the base type's value.
                    double expenseValue = condition.Value.HasValue ? condition.Value.Value : supplementBaseType.Value;

                    if (rule.IsCreateOneExpensePerCondition)
                    {
                        DriverSupplement supplement = GetSupplement(rule, supplementBaseType, driverId, supplementCreationDay, expenseValue);
                        if (rule.IsSetInfoInComment)
                            SetComment(rule, supplement, condition, activityTotalTime, totalAbsenceTimeMinutes);
                        list.Add(supplement);
                    }
                    else
                    {
                        valueSum += expenseValue;
                    }
                }
            }
            // A summed value of zero or less creates no supplement.
            if (!rule.IsCreateOneExpensePerCondition && valueSum > 0)
            {
                DriverSupplement supplement = GetSupplement(rule, supplementBaseType, driverId, supplementCreationDay, valueSum);
                // The summed supplement has no single condition or absence time, so those
                // placeholders become empty.
                if (rule.IsSetInfoInComment)
                    SetComment(rule, supplement, null, activityTotalTime, null);
                list.Add(supplement);
            }

            return list;
        }

        /// <summary>
        /// Returns true when the condition names no absence type, or when the driver's time of that
        /// type on startDay (plus the next day for overnight shifts) reaches
        /// SupplementMinTimeMinutes. The total is returned through totalAbsenceTimeMinutes for the
        /// comment text.
        /// </summary>
        private bool CalcTotalAbsenceTime(DriverSupplements driverSupplements, SupplementRulesConditions condition, DateTime startDay, bool isOvernight, ref int driverSupplementIndex, out int totalAbsenceTimeMinutes)
        {
            bool abort = true;
            totalAbsenceTimeMinutes = 0;

            if (condition.SupplementBaseTypesId.HasValue)
            {
                abort = false;

                if (driverSupplements != null)
                {
                    int suppementTime;
                    // The same ref index is passed to every lookup of the rule's run, for both
                    // days.
                    if (driverSupplements.TotalSupplementTimeOnDay(startDay, new List<int>() { condition.SupplementBaseTypesId.Value }, ref driverSupplementIndex, out suppementTime))
                    {
                        totalAbsenceTimeMinutes += suppementTime;
                    }

                    if (isOvernight)
                    {
                        // The overnight case also asks for the shift's end day, the day after
                        // startDay.
                        if (driverSupplements.TotalSupplementTimeOnDay(startDay.AddDays(1), new List<int>() { condition.SupplementBaseTypesId.Value }, ref driverSupplementIndex, out suppementTime))
                        {
                            totalAbsenceTimeMinutes += suppementTime;
                        }
                    }

                    // With a minimum of 0, any loaded absence data passes.
                    if (totalAbsenceTimeMinutes >= condition.SupplementMinTimeMinutes)
                    {
                        abort = true;
                    }
                }
            }

            return abort;
        }

        /// <summary>
        /// Fills placeholders in the rule's comment template. The hh format shows only the hour
        /// part of a day, so 25:30 of activity prints as "01:30".
        /// </summary>
        private void SetComment(SupplementRules rule, DriverSupplement supplement, SupplementRulesConditions condition, TimeSpan activityTotalTime, int? totalAbsenceTimeMinutes)
        {
            if (string.IsNullOrEmpty(rule.Comment))
                return;

            string comment = rule.Comment.Replace("[Name]", rule.Name);

            string time = condition != null ? TimeSpan.FromMinutes(condition.ActivityMinTimeMinutes).ToString(@"hh\:mm") : "";
            comment = comment.Replace("[ConditionTime]", time);

            time = activityTotalTime.ToString(@"hh\:mm");
            comment = comment.Replace("[ActivityTotalTime]", time);

            // Summed supplements pass null, so this placeholder becomes empty for them.
            time = totalAbsenceTimeMinutes.HasValue ? TimeSpan.FromMinutes(totalAbsenceTimeMinutes.Value).ToString(@"hh\:mm") : "";
            comment = comment.Replace("[ConditionAbsenceTotalTime]", time);

            supplement.Remarks = comment;
        }

        /// <summary>
        /// Every created item is marked as a system entry with mode 0. ExpenseValue keeps the
        /// number, and Value holds its invariant text; for example, 12.5 becomes "12.50".
        /// </summary>
        private DriverSupplement GetSupplement(SupplementRules rule, SupplementTyp supplementBaseType, long driverId, DateTime supplementDayDate, double expenseValue)
        {
            DriverSupplement supplement = new DriverSupplement()
            {
                DriverId = driverId,
                SupplementBaseTypeId = rule.SupplementBaseTypesId,
                SupplementCategory = supplementBaseType.TypeId,
                Mode = (short)0,
                Code = supplementBaseType.CodeId,
                Date = supplementDayDate,
                IsSystemEntry = true,
                ExpenseValue = expenseValue,
                Value = expenseValue.ToString("0.00", CultureInfo.InvariantCulture)
            };
            return supplement;
        }

        /// <summary>
        /// Overlap of the period and the activity span: the later start to the earlier end. For
        /// example, period 360..1320 and activity 300..420 give 60; disjoint spans give a negative
        /// number.
        /// </summary>
        private int CalcDurationMinutes(int periodTimeFromMinutes, int periodTimeToMinutes, int activityMt_from, int activityMt_to)
        {
            int fromMinutes = periodTimeFromMinutes > activityMt_from ? periodTimeFromMinutes : activityMt_from;
            int toMinutes = activityMt_to  < periodTimeToMinutes ? activityMt_to : periodTimeToMinutes;

            return toMinutes - fromMinutes;
        }

        /// <summary>
        /// SupplementShiftDateStart books to the shift's start day. Any other calculation type
        /// books to its end day.
        /// </summary>
        private DateTime GetExpenseDayDate(SupplementRules rule, DriverDayShiftItem shift)
        {
            if (rule.CalculationType == SupplementRulesCalculationType.SupplementShiftDateStart) //use start date for calculation
                return shift.StartDay;
            return shift.EndDay;
        }

        /// <summary>
        /// A row counts as rest when it has none of the drive, work, standby or TimaWork flags,
        /// whatever other flags it carries.
        /// </summary>
        private bool IsActivityARest(ActivityDetailFlags activityActivity)
        {
            return (activityActivity & (ActivityDetailFlags.Drive | ActivityDetailFlags.Work | ActivityDetailFlags.Standby | ActivityDetailFlags.TimaWork)) == 0;
        }

        /// <summary>
        /// Only the low eight bits of the flags take part in the mask test. TimaWork can also match
        /// through IncludeActivityTimaWork.
        /// </summary>
        private bool DoesRuleApplyForActivity(SupplementRules rule, ActivityDetailFlags activityFlags)
        {
            return ((rule.Activities & (byte)activityFlags) != 0) || 
                   (rule.IncludeActivityTimaWork && (activityFlags & ActivityDetailFlags.TimaWork) != 0);
        }

        /// <summary>
        /// Tests the bit for the date's weekday in the rule's Weekdays mask. A rule with no weekday
        /// bits never applies.
        /// </summary>
        private bool IsRuleForThisWeekday(SupplementRules rule, DateTime date)
        {
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return ((rule.Weekdays & SupplementRulesWeekday.SupplementRulesWeekdaySunday) != 0);
                case DayOfWeek.Monday:
                    return ((rule.Weekdays & SupplementRulesWeekday.SupplementRulesWeekdayMonday) != 0);
                case DayOfWeek.Tuesday:
                    return ((rule.Weekdays & SupplementRulesWeekday.SupplementRulesWeekdayTuesday) != 0);
                case DayOfWeek.Wednesday:
                    return ((rule.Weekdays & SupplementRulesWeekday.SupplementRulesWeekdayWednesday) != 0);
                case DayOfWeek.Thursday:
                    return ((rule.Weekdays & SupplementRulesWeekday.SupplementRulesWeekdayThursday) != 0);
                case DayOfWeek.Friday:
                    return ((rule.Weekdays & SupplementRulesWeekday.SupplementRulesWeekdayFriday) != 0);
                case DayOfWeek.Saturday:
                    return ((rule.Weekdays & SupplementRulesWeekday.SupplementRulesWeekdaySaturday) != 0);
            }
            return false;
        }

        /// <summary>
        /// An operator not listed returns false, which fails the shift time and pause conditions
        /// that use it.
        /// </summary>
        private bool IsComparissonTrue(Comparison op, int value1, int value2)
        {
            bool ret = false;
            switch (op)
            {
                case Comparison.ComparisonOperatorIsEqual:
                    ret = value1 == value2;
                    break;
                case Comparison.ComparisonOperatorNotEqual:
                    ret = value1 != value2;
                    break;
                case Comparison.ComparisonOperatorGreaterThan:
                    ret = value1 > value2;
                    break;
                case Comparison.ComparisonOperatorGreaterThanOrEqual:
                    ret = value1 >= value2;
                    break;
                case Comparison.ComparisonOperatorLessThan:
                    ret = value1 < value2;
                    break;
                case Comparison.ComparisonOperatorLessThanOrEqual:
                    ret = value1 <= value2;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Walks tariffList in its given order, giving each entry a ValidTo of the day before the
        /// previous entry's ValidFrom, so the list is expected newest first. For example, tariffs
        /// from March 1 and then January 1 get open-ended and the last day of February.
        /// </summary>
        private List<RulesPerTariff> GetRulesToApply(List<TariffModelTariffs> tariffList, DateTime dateStartCalculation)
        {
            List<RulesPerTariff> rulesPerTariff = new List<RulesPerTariff>();

            DateTime validTo = DateTime.MaxValue;
            foreach (TariffModelTariffs tariffInfo in tariffList)
            {
                // get tariff rules
                List<SupplementRules> shiftBasedRules;
                List<SupplementRules> dayPeriodRules;
                GetTariffRules(tariffInfo.TariffId, out shiftBasedRules, out dayPeriodRules);

                if (shiftBasedRules.Count > 0 || dayPeriodRules.Count > 0)
                {
                    rulesPerTariff.Add(new RulesPerTariff()
                    {
                        ValidFrom = tariffInfo.ValidFrom,
                        ValidTo = validTo,
                        RulesShiftCalcType = shiftBasedRules,
                        Rules024CalcType = dayPeriodRules,
                        TariffId = tariffInfo.TariffId
                    });
                }
                // Tariffs without rules add no entry but still set the next entry's end.
                validTo = tariffInfo.ValidFrom.AddDays(-1);

                // Stops once older tariffs would end before the calculation start.
                if (validTo < dateStartCalculation.Date)
                    break;
            }

            return rulesPerTariff;
        }

        /// <summary>
        /// Collects the rule ids linked to the tariff, then splits the matching rules by
        /// calculation type, keeping the order of _listSupplementRules.
        /// </summary>
        private void GetTariffRules(int tariffId, out List<SupplementRules> shiftBasedRules, out List<SupplementRules> dayPeriodRules)
        {
            List<int> lstRuleIds = new List<int>();
            foreach (TariffSupplementRules tsr in _listTariffSupplementRules)
            {
                if (tsr.TariffId == tariffId)
                {
                    lstRuleIds.Add(tsr.SupplementRulesId);
                }
            }
            shiftBasedRules = new List<SupplementRules>();
            dayPeriodRules = new List<SupplementRules>();
            foreach (SupplementRules rule in _listSupplementRules)
            {
                if (lstRuleIds.Contains(rule.Id))
                {
                    // Both shift date types go to the shift-based path. Every other calculation
                    // type is run per 24h day.
                    if (rule.CalculationType == SupplementRulesCalculationType.SupplementShiftDateStart || rule.CalculationType == SupplementRulesCalculationType.SupplementShiftDateEnd)
                        shiftBasedRules.Add(rule);
                    else
                        dayPeriodRules.Add(rule);
                }
            }
        }

        /// <summary>
        /// Linear search using each element's Equals; a null element in list throws
        /// NullReferenceException.
        /// </summary>
        private bool Contains<T>(T[] list, T value)
        {
            foreach (T i in list)
            {
                if (i.Equals(value))
                    return true;
            }
            return false;
        }
    }
}
