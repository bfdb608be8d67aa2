/*
 * Evaluates one configured time rule at a time against a driver's activity rows and books the
 * resulting minute corrections onto day rows. Fill stores the rule row, and Action dispatches on
 * its Type to one rule method. That method measures activity intervals inside the rule window,
 * shifting earlier days by multiples of Timepilot.mt_day where it compares across midnight, and
 * hands a minute value to AddAction or AddToYesterday. Those scale the value by the rule's
 * multipliers and add it to the timaroule, target, vacation, saldo and report columns that the
 * rule's flag bits select, on the current or the previous day's row. AddMessage records what was
 * found, and AddToDayStore keeps RuleResult entries that later MinWorkRest corrections in the same
 * instance can merge with.
 */
using System;
using System.Collections.Generic;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Common.Tima;
using GaltaFen.DataContract;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Tima
{
    /// <summary>
    /// Constructor inputs stay fixed for the instance and only _rouleData changes with each Fill.
    /// Rules filled one after another therefore write into the same day rows, supplement values,
    /// message table and ResultDayStore.
    /// </summary>
    internal class TimaRoule
    {
        /// <summary>
        /// Activity detail rows: CurrentdaysRows for the evaluated day, and LastdaysRows and
        /// BeforeLastdaysRows for the one and two days before. Rules that compare across days
        /// subtract multiples of Timepilot.mt_day from the earlier days' positions.
        /// </summary>
        DriverActivity _dra;
        /// <summary>
        /// Row is the evaluated day and LastRow the previous day, the target of every yesterday
        /// booking. WeekStartRow and WeekEndRow are kept on this object by ActionWeekWork rather
        /// than in this instance.
        /// </summary>
        TimaDriverRoules _dr;
        /// <summary>
        /// RouleSum adds its supplement totals, and TimaCorrection moves with negative timaroule
        /// bookings in AddAction and RemoveFromTimaroule.
        /// </summary>
        SupplementValues _supplementTime;
        /// <summary>
        /// When null, AddMessage returns null and writes no message, though row Info flags can
        /// still be set.
        /// </summary>
        Driver_day_messagesTbl _messages;
        /// <summary>
        /// When true the previous day's row is left alone: yesterday bookings are skipped or fall
        /// back to Row, ActionWeekWork stops before its Sunday evaluation, and the night counters
        /// skip yesterday.
        /// </summary>
        bool _yesterdayRowReadOnly;
        /// <summary>
        /// When Row is this day, AddToYesterday books nothing and AddAction skips its saldo-only
        /// bookings on Row.
        /// </summary>
        DateTime _saldo_start;

        internal TimaRoule(DriverActivity dra, TimaDriverRoules dr, SupplementValues supplementTime, Driver_day_messagesTbl messages, bool yesterdayRowReadOnly, DateTime saldo_start)
        {
            _dra = dra;
            _dr = dr;
            _supplementTime = supplementTime;
            _messages = messages;
            _yesterdayRowReadOnly = yesterdayRowReadOnly;
            _saldo_start = saldo_start;
        }
        
        /// <summary>
        /// Rule under evaluation, set by Fill. Every helper reads its window (Mt_from, Mt_to),
        /// limit, flags, multipliers and Id from here, so none of them may run before the first
        /// Fill.
        /// </summary>
        TimaDriverDayRouleRow _rouleData;

        /// <summary>
        /// Runs the rule synchronously; a rule type missing from Action's switch leaves everything
        /// unchanged.
        /// </summary>
        internal void Fill(TimaDriverDayRouleRow rouleData)
        {
            _rouleData = rouleData;
            Action();
        }


        #region setSaldo

        /// <summary>
        /// Each case returns right after its method, so one rule method runs per Fill. Overlap,
        /// StampError and StampErrorTime map to empty methods and book nothing.
        /// </summary>
        void Action()
        {
            switch (_rouleData.Type)
            {
                case TimaRouleTypes.Overlap:
                    ActionOverlap();
                    return;
                case TimaRouleTypes.MinWork:
                    ActionMinWork();
                    return;
                case TimaRouleTypes.MaxWork:
                    ActionMaxWork();
                    return;
                case TimaRouleTypes.MinPause:
                    ActionMinPause();
                    return;
                case TimaRouleTypes.Addition:
                    ActionAddition();
                    return;
                case TimaRouleTypes.StampError:
                    ActionStampError();
                    return;
                case TimaRouleTypes.PauseIsWork:
                    ActionPauseIsWork();
                    return;
                case TimaRouleTypes.MinWorkRest:
                    ActionMinWorkRest();
                    return;
                case TimaRouleTypes.WeekWork:
                    ActionWeekWork();
                    return;
                case TimaRouleTypes.ArgNightWork:
                    ActionArgNightWork();
                    return;
                case TimaRouleTypes.StampErrorTime:
                    ActionStampErrorTime();
                    return;
                case TimaRouleTypes.MaxConsecutivePause:
                    ActionMaxConsecutivePause();
                    return;
            }
        }

        void ActionOverlap()
        {

        }

        /// <summary>
        /// Books the shortfall when the counted time in the window stays below Mt_limit. Example:
        /// Mt_limit 480 and 300 counted minutes give PerfomAction(180, false), a positive booking
        /// with the same value in the message.
        /// </summary>
        void ActionMinWork()
        {
            RouleSum();
            // A zero sum is skipped only when ReferenceDayPercentage is set; without that flag a
            // day with nothing counted books the full Mt_limit.
            if (_sumTot != 0 || !AnyRouleFlag(ActionMap.ReferenceDayPercentage))
            {
                if (_sumTot < _rouleData.Mt_limit)
                {
                    PerfomAction(_rouleData.Mt_limit - _sumTot, false);
                }
            }
        }

        /// <summary>
        /// Books the excess over Mt_limit as a negative value, while the message shows it positive.
        /// Example: Mt_limit 600 and 660 counted minutes give -60 booked and 60 in the message.
        /// </summary>
        void ActionMaxWork()
        {
            RouleSum();
            if (_sumTot > _rouleData.Mt_limit)
            {
                PerfomAction(_rouleData.Mt_limit - _sumTot, true);
            }
        }


        void ActionMinPause()
        {
           
            RouleSum();
            // Window length minus counted activity is the most pause that can lie in the window.
            // Example: window 360 to 720 with 330 minutes counted leaves 30, so with Mt_limit 45
            // the rule fires.
            int pauseMaxTime = _rouleData.Mt_to - _rouleData.Mt_from - _sumTot;
            if (pauseMaxTime < _rouleData.Mt_limit)
            {
                // With ForceMaxForOverlappedRules the full -Mt_limit is booked (-45 in the
                // example). Otherwise only the missing pause is booked, 30 - 45 = -15. The message
                // shows the value with its sign flipped.
                if (AnyRouleFlag(ActionMap.ForceMaxForOverlappedRules))
                {
                    PerfomAction(-_rouleData.Mt_limit,true);
                }
                else
                {
                    PerfomAction(pauseMaxTime - _rouleData.Mt_limit,true);
                }
            }

        }

        /// <summary>
        /// Books the counted minutes capped at Mt_limit, and nothing when the sum is zero. Example:
        /// 90 counted with Mt_limit 60 books 60.
        /// </summary>
        void ActionAddition()
        {
            RouleSum();
            if (_sumTot > 0)
            {
                PerfomAction(_sumTot > _rouleData.Mt_limit ? _rouleData.Mt_limit : _sumTot, false);
            }
            
        }


        void ActionStampError()
        {
        }

        void ActionStampErrorTime()
        {
           
        }

        /// <summary>
        /// Finds pauses shorter than Mt_limit between two activities matching the rule's Action,
        /// flags those pause rows as PauseIsWork and books the summed gap lengths. A chain that
        /// started after yesterday's last matching activity continues across midnight, and the part
        /// before midnight is booked to yesterday.
        /// </summary>
        void ActionPauseIsWork()
        {
            // currentend holds the end of the last matching activity. Timepilot.neg1440 is the
            // value it is reset to whenever a non-matching activity breaks the chain.
            int currentend = Timepilot.neg1440;
            int start = 0;
            int end = 0;
            int value = 0;
            // Pause rows seen since the last matching activity. They are flagged only if the next
            // matching activity closes the gap in time, and dropped otherwise.
            Stack<Driver_day_activity_detailRow> work = new Stack<Driver_day_activity_detailRow>();
            foreach (Driver_day_activity_detailRow act in _dra.Activities.CurrentdaysRows)
            {
                // Rows are read in order and scanning stops at the first row starting after the
                // window end. Rows ending before the window start and zero-length rows are passed
                // over.
                if (act.Mt_from > _rouleData.Mt_to)
                {
                    break;
                }

                if (act.Mt_to >= _rouleData.Mt_from && act.Mt_duration != 0)
                {
                    // A row with no activity bits is a pause candidate.
                    if ((act.Activity & TachoGroups.anyActivityMask) == 0)
                    {
                        // A pause starting at 0, in a window that also starts at 0, may continue
                        // yesterday's chain. Yesterday's rows are replayed with the same rules to
                        // set currentend and collect its trailing pause rows.
                        if (act.Mt_from == 0 && _rouleData.Mt_from == 0)
                        {
                            foreach (Driver_day_activity_detailRow row in _dra.Activities.LastdaysRows)
                            {
                                if ((row.Activity & TachoGroups.anyActivityMask) == 0)
                                {
                                    // Yesterday's pauses are collected only after a matching
                                    // activity has been seen there.
                                    if (currentend > Timepilot.neg1440)
                                        work.Push(row);
                                }
                                else if (!ActionFlags.HasActivity(row.Activity, _rouleData.Action))
                                {
                                    currentend = Timepilot.neg1440;
                                    work.Clear();
                                }
                                else
                                {
                                    // Moves yesterday's end onto today's axis by subtracting
                                    // Timepilot.mt_day.
                                    currentend = row.Mt_to - Timepilot.mt_day;
                                    work.Clear();
                                }
                            }
                        }
                        work.Push(act);
                    }
                    else if (!ActionFlags.HasActivity(act.Activity, _rouleData.Action))
                    {
                        // Any other activity ends the chain: pending pauses are dropped and no gap
                        // is bridged to it.
                        currentend = Timepilot.neg1440;
                        work.Clear();
                    }
                    else
                    {
                        // The gap from the previous matching activity is shorter than Mt_limit, so
                        // all pending pauses count as work.
                        if (act.Mt_from - currentend < _rouleData.Mt_limit)
                        {
                            while (work.Count > 0)
                            {
                                work.Pop().Activity |= TachoGroups.ActivityDetailFlags.PauseIsWork;
                            }
                            // The chain began yesterday. The minutes from yesterday's last
                            // matching end to midnight (-currentend) are booked to yesterday with
                            // their own message. currentend then moves to 0, so only today's part
                            // is added to value.
                            if (currentend < 0)
                            {
                                int yvalue = AddToYesterday(-currentend);
                                Driver_day_messageRow msg = AddMessage(currentend+Timepilot.mt_day, Timepilot.mt_day, -currentend, yvalue, true);
                                if (yvalue != 0 && AnyRouleFlag(ActionMap.StoreToResultset))
                                {
                                    AddToDayStore(yvalue, _rouleData, msg, currentend + Timepilot.mt_day, Timepilot.mt_day, -currentend, yvalue, true);
                                }
                                currentend = 0;
                            }
                            // start is taken at the first gap that adds to value. A zero-length
                            // gap leaves value at 0, so the next gap sets start again.
                            if (value == 0)
                            {
                                start = currentend;
                            }
                            // Example: matching activity up to 600, pause 600 to 615, matching
                            // activity from 615, Mt_limit 30. The gap of 15 is below 30, so the
                            // pause is flagged, value becomes 15, start 600 and end 615.
                            value += act.Mt_from - currentend;
                            if (act.Mt_from - currentend > 0)
                            {
                                end = act.Mt_from;
                            }
                        }
                        // Every matching activity, bridged or not, becomes the new chain anchor.
                        currentend = act.Mt_to;
                        work.Clear();
                    }
                }
            }
            // Today's summed gaps are booked on Row in one step. The message spans from the first
            // counted gap start to the last gap end.
            if (value > 0)
            {
                int ivalue = AddAction(value, _dr.Row);
                Driver_day_messageRow msg = AddMessage(start, end, value, ivalue, false);
                if (ivalue != 0 && AnyRouleFlag(ActionMap.StoreToResultset))
                {
                    AddToDayStore(ivalue, _rouleData, msg, start, end, value, ivalue, false);
                }
            }
        }

        /// <summary>
        /// Looks for runs of pauses or non-matching activities that end at a matching activity, and
        /// books by how much each run exceeds Mt_limit, summed over the window.
        /// </summary>
        void ActionMaxConsecutivePause()
        {
            // currentend is the start of the open non-work run, and Timepilot.mt_day means no run
            // is open. start keeps the earliest counted run start.
            int currentend = Timepilot.mt_day;
            int start = Timepilot.mt_day;
            int end = 0;
            int value = 0;
            
            Stack<Driver_day_activity_detailRow> work = new Stack<Driver_day_activity_detailRow>();
            foreach (Driver_day_activity_detailRow act in _dra.Activities.CurrentdaysRows)
            {
                // Only rows inside the window are used: scanning stops at the first row ending
                // after Mt_to, and rows starting before Mt_from are skipped.
                if (act.Mt_to > _rouleData.Mt_to)
                {
                    break;
                }
                
                if (act.Mt_from >= _rouleData.Mt_from && act.Mt_duration != 0)
                {
                    // Unlike ActionPauseIsWork, an activity outside the rule's Action does not
                    // reset anything; it extends the non-work run.
                    if ((act.Activity & TachoGroups.anyActivityMask) == 0 || !ActionFlags.HasActivity(act.Activity, _rouleData.Action))
                    {
                        if (act.Mt_from < currentend)
                        {
                            currentend = act.Mt_from;
                        }
                    }
                    else
                    {
                        // Example: a run from 600 and a matching activity at 660, with Mt_limit
                        // 30. The difference 60 exceeds 30 and adds 30 to value. With no open run,
                        // the difference to Timepilot.mt_day is not positive for rows starting
                        // within the day.
                        if (act.Mt_from - currentend > _rouleData.Mt_limit)
                        {
                            if (start > currentend)
                            {
                                start = currentend;
                            }
                            end = act.Mt_from;

                            value += act.Mt_from - currentend - _rouleData.Mt_limit;
                        }
                        // Closes the run after every matching activity, whether its run counted or
                        // not.
                        currentend = Timepilot.mt_day;
                    }
                }
            }

            // Books the total excess on Row. The message spans from the earliest counted run start
            // to the last run end.
            if (value > 0)
            {
                int ivalue = AddAction(value, _dr.Row);
                Driver_day_messageRow msg = AddMessage(start, end, value, ivalue, false);
                if (ivalue != 0 && AnyRouleFlag(ActionMap.StoreToResultset))
                {
                    AddToDayStore(ivalue, _rouleData, msg, start, end, value, ivalue, false);
                }
            }
        }

        /// <summary>
        /// Merges three days of activity rows into one list of work and pause blocks on a shared
        /// axis: today unshifted, and earlier days at one and two times -Timepilot.mt_day. Rows
        /// matching the rule's Action are work, and other rows and gaps between rows are pause.
        /// MinWorkRestRollingWindow then picks the rolling or the shift evaluation.
        /// </summary>
        void ActionMinWorkRest()
        {
            bool rolling = AnyRouleFlag(ActionMap.MinWorkRestRollingWindow);
            // Mt_from is the shortest block that still counts as a pause while blocks are built.
            int work_max = _rouleData.Mt_from;
            bool cominedPause = false;
            List<Activity> activities = new List<Activity>();
            Activity activity = null;
            // daysNeg1440 steps over -2, -1 and 0 days in units of Timepilot.mt_day, and selects
            // both the row set and the offset added to its positions.
            for (int daysNeg1440 = -2 * Timepilot.mt_day; daysNeg1440 <= 0; daysNeg1440 += Timepilot.mt_day)
            {
                List<Driver_day_activity_detailRow> rowset;
                if (daysNeg1440 == -2 * Timepilot.mt_day)
                {
                    rowset = _dra.Activities.BeforeLastdaysRows;
                }
                else if (daysNeg1440 == -Timepilot.mt_day)
                {
                    rowset = _dra.Activities.LastdaysRows;
                }
                else
                {
                    rowset = _dra.Activities.CurrentdaysRows;
                }
                foreach (Driver_day_activity_detailRow act in rowset)
                {
                    if (act.Mt_duration != 0)
                    {
                        bool worked = ActionFlags.HasActivity(act.Activity, _rouleData.Action);
                        // activity always points at the last block added, so blocks from
                        // consecutive days join when their kinds match.
                        if (activity == null)
                        {
                            activity = new Activity(act.Mt_from + daysNeg1440, act.Mt_to + daysNeg1440, worked, !worked);
                            activities.Add(activity);
                        }
                        else
                        {
                            // A gap before this row extends a pause block. After a work block, the
                            // gap opens a new pause block.
                            if (activity.To < act.Mt_from + daysNeg1440)
                            {
                                if (activity.IsPause)
                                {
                                    activity.To = act.Mt_from + daysNeg1440;
                                }
                                else
                                {
                                    activity = new Activity(activity.To, act.Mt_from + daysNeg1440, false, true);
                                    activities.Add(activity);
                                }
                            }

                            // The row changes kind. A pause block whose Duration is below work_max
                            // loses IsPause, so it no longer counts as a break, before the new
                            // block starts.
                            if (activity.IsWork != worked)
                            {
                                if (activity.IsPause && activity.Duration < work_max)
                                {
                                    activity.IsPause = false;
                                    if (cominedPause)
                                    {
                                        activity.IsWork = true;
                                    }
                                }
                                activity = new Activity(act.Mt_from + daysNeg1440, act.Mt_to + daysNeg1440, worked, !worked);
                                activities.Add(activity);
                            }
                            else
                            {
                                // Same kind: the block grows to this row's end.
                                activity.To = act.Mt_to + daysNeg1440;
                            }
                        }
                    }
                }
            }
            // No row with a duration in all three days, so there is nothing to evaluate.
            if (activities.Count < 1)
            {
                return;
            }
            if (rolling)
            {
                ActionMinWorkRestRolling(activities);
            }
            else
            {
                ActionMinWorkRestShift(activities);
            }
        }

        /// <summary>
        /// Splits the blocks into shifts separated by pauses of at least max_oneshift and adds up
        /// work and shorter breaks per shift. When a shift has more work than Mt_limit with less
        /// break than Mt_to, the missing break is booked as a negative correction.
        /// </summary>
        void ActionMinWorkRestShift(List<Activity> activities)
        {
            int work_max = _rouleData.Mt_limit;
            int work_min = _rouleData.Mt_from;
            int break_min = _rouleData.Mt_to;
            // Pause length that ends a shift; shorter pauses are breaks inside it.
            int max_oneshift = 420;
            bool store_yesterday = AnyRouleFlag(ActionMap.MinWorkRestYesterday);

            // The final block is lengthened by max_oneshift if it is a pause, or followed by a new
            // pause of that length, so the last shift also has a closing pause.
            Activity lastpause = activities[activities.Count - 1];
            if (lastpause.IsPause)
            {
                lastpause.To += max_oneshift;
            }
            else
            {
                lastpause = new Activity(lastpause.To, lastpause.To + max_oneshift, false, true);
            }
            activities.Add(lastpause);
            
            int actindex = 0;
            int currentindex = 0;
            int breaks = 0;
            int work = 0;
            Activity act;

            // Evaluation starts after the first block whose Pause reaches max_oneshift and whose
            // end is not before Timepilot.neg1440, then at the first work block after it. A shift
            // cut off at the start of the list is therefore never judged. Running out of blocks
            // ends the method.
            act = activities[actindex];
            
            // Skip events outside window
            while (act.To < Timepilot.neg1440 || act.Pause < max_oneshift)
            {
                if (!NextActivity(ref act, ref actindex, activities))
                {
                    return;
                }
            }

            while (!act.IsWork)
            {
                if (!NextActivity(ref act, ref actindex, activities))
                {
                    return;
                }
            }

            // currentindex marks the first block of the current shift, and actindex the block
            // being read.
            currentindex = actindex;
            while (true)
            {
                work += act.Work;

                // A short pause adds to breaks and the shift continues. A long pause, or the end
                // of the list, closes the shift and falls through to the check.
                if (act.Pause < max_oneshift)
                {
                    breaks += act.Pause;
                    if (NextActivity(ref act, ref actindex, activities))
                    {
                        continue;
                    }
                }

                int neededbreak = 0;
                // Example: work_max 360, break_min 30, work 380 and breaks 10. That leaves 20
                // minutes missing with a surplus of 20, so neededbreak is 20. With work 370 the
                // surplus is only 10, so neededbreak is capped at 10 unless
                // ForceMaxForOverlappedRules keeps the full 20.
                if (breaks < break_min && work > work_max)
                {
                    if (AnyRouleFlag(ActionMap.ForceMaxForOverlappedRules))
                    {
                        neededbreak = break_min - breaks;
                    }
                    else
                    {
                        neededbreak = break_min - breaks;
                        if (neededbreak > work - work_max) /* any accumulated surplus should be used up before next rolefault */
                        {
                            neededbreak = work - work_max;
                        }
                    }

                    // The missing break is counted as taken from the work time.
                    breaks += neededbreak;
                    work -= neededbreak;
                }

                // Only a positive neededbreak leads to a booking. A shift over the limit with
                // enough breaks passes a zero correction, which ActionMinWorkRestStoreCorrection
                // ignores.
                if (work > work_max || neededbreak > 0)
                {
                    int currentfrom;
                    // The correction spans from the shift's first block to the start of the
                    // closing block. When the list ran out, actindex equals Count and the end
                    // falls back to the last block's end.
                    if (currentindex < activities.Count)
                    {
                        currentfrom = activities[currentindex].From;
                    }
                    else
                    {
                        currentfrom = activities[activities.Count - 1].From;
                    }
                    int currento;
                    if (actindex < activities.Count)
                    {
                        currento = activities[actindex].From;
                    }
                    else
                    {
                        currento = activities[activities.Count - 1].To;
                    }

                    // With MinWorkRestYesterday the span moves onto yesterday's axis and is stored
                    // only if the shift began before today's start. Otherwise it is stored only if
                    // its end lies within today.
                    if (store_yesterday)
                    {
                        currentfrom += Timepilot.mt_day;
                        currento += Timepilot.mt_day;

                        if (currentfrom < Timepilot.mt_day)
                        {
                            ActionMinWorkRestStoreCorrection(-neededbreak, currentfrom, currento, true);
                        }
                    }
                    else
                    {
                        if (currento >= 0 && currento < Timepilot.mt_day)
                        {
                            ActionMinWorkRestStoreCorrection(-neededbreak, currentfrom, currento, false);
                        }
                    }

                    neededbreak = 0;
                }

                // act is null once the list is exhausted, so the shift just closed was the last
                // one.
                if (act == null)
                {
                    return;
                }
                currentindex = actindex;
                breaks = 0;
                work = 0;

                // Moves currentindex past the closing pause to the next work block, where the next
                // shift begins.
                while (!act.IsWork)
                {
                    if (!NextActivity(ref act, ref currentindex, activities))
                    {
                        return;
                    }
                }

                if (currentindex >= actindex)
                {
                    actindex = currentindex;
                    breaks = 0;
                    work = 0;
                }
            }
        }

        /// <summary>
        /// Rolling evaluation: the ActivitySpan over the block list is advanced round by round.
        /// Whenever AppendCorrectionPause reports a missing break against break_min, that amount is
        /// booked as a negative correction over the span's range.
        /// </summary>
        void ActionMinWorkRestRolling(List<Activity> activities)
        {
            int work_max = _rouleData.Mt_limit;
            int work_min = _rouleData.Mt_from;
            int break_min = _rouleData.Mt_to;
            bool store_yesterday = AnyRouleFlag(ActionMap.MinWorkRestYesterday);
            
            // A pause of break_min is appended after the last block before the span is built.
            Activity lastpause = activities[activities.Count - 1];
            lastpause = new Activity(lastpause.To, lastpause.To + break_min, false, true);
            activities.Add(lastpause);
            
            ActivitySpan activitySpan = new ActivitySpan(activities);
            // The loop ends only when ExtendWork returns false, and ShrinkPause runs after every
            // round, booked or not.
            while (true)
            {
                if (!activitySpan.ExtendWork(work_max))
                {
                    return;
                }

                int pauseExtend = activitySpan.AppendCorrectionPause(break_min);
                if (pauseExtend > 0)
                {
                    int corStart = activitySpan.From;
                    int corEnd = activitySpan.To;

                    // Same placement rule as the shift evaluation, except that the yesterday case
                    // also needs the shifted start to be at least 0.
                    if (store_yesterday)
                    {
                        corStart += Timepilot.mt_day;
                        corEnd += Timepilot.mt_day;

                        if (corStart >= 0 && corStart < Timepilot.mt_day)
                        {
                            ActionMinWorkRestStoreCorrection(-pauseExtend, corStart, corEnd, true);
                        }
                    }
                    else
                    {
                        if (corEnd >= 0 && corEnd < Timepilot.mt_day)
                        {
                            ActionMinWorkRestStoreCorrection(-pauseExtend, corStart, corEnd, false);
                        }
                    }

                    pauseExtend = 0;
                }

                activitySpan.ShrinkPause(break_min);
            }
        }
        
        /// <summary>
        /// Books a negative MinWorkRest correction over ruleStart to ruleEnd on today or yesterday.
        /// It always records the correction in ResultDayStore, regardless of StoreToResultset, so
        /// later corrections of the same rule type can be merged with it.
        /// </summary>
        void ActionMinWorkRestStoreCorrection(int correction, int ruleStart, int ruleEnd, bool moveToYesterday)
        {
            int tcorrection = correction;
            // With CombineOverlappedCorrection, stored results of the same rule type and target
            // day whose range overlaps this one are compared. The larger missing break wins, and
            // only the difference is booked.
            if (tcorrection != 0 && AnyRouleFlag(ActionMap.CombineOverlappedCorrection))
            {
                for (int i = 0; i < ResultDayStore.Count; i++)
                {
                    RuleResult res = ResultDayStore[i];

                    if (res.SourceRule.Type == _rouleData.Type && res.MoveToYesterday == moveToYesterday && res.From < ruleEnd && res.To > ruleStart)
                    {
                        // Example: with -20 stored and a new -10, -10 > -20, so the new one is
                        // dropped. With -10 stored and a new -25, the old result and its message
                        // are removed and tcorrection becomes -25 - (-10) = -15, while the new
                        // result keeps -25.
                        if (correction > res.Value2)
                        {
                            correction = 0;
                        }
                        else
                        {
                            tcorrection -= res.Correction;
                            RemoveFromDayStore(res);
                            // Steps back because the removal shifted the following entries down by
                            // one.
                            i--;
                        }
                    }
                }
            }
            if (correction != 0)
            {
                if (moveToYesterday)
                {
                    AddToYesterday(tcorrection);
                }
                else
                {
                    AddAction(tcorrection, _dr.Row);
                }
                // The message shows the missing break as a positive value1 and the full correction
                // as value2. That value2 is what later merges compare against.
                Driver_day_messageRow msg = AddMessage(ruleStart, ruleEnd, -correction, correction, moveToYesterday);
                AddToDayStore(correction, _rouleData, msg, ruleStart, ruleEnd, -correction, correction, moveToYesterday);
            }
        }

        /// <summary>
        /// Advances index and returns the block there. Past the end it sets activity to null,
        /// leaves index equal to Count and returns false; the callers' bounds checks rely on that.
        /// </summary>
        bool NextActivity(ref Activity activity, ref int index, List<Activity> activities)
        {
            if (++index < activities.Count)
            {
                activity = activities[index];
                return true;
            }
            activity = null;
            return false;
        }

        /// <summary>
        /// Tracks a week window in WeekStartRow and WeekEndRow. On each Sunday of the previous-day
        /// row, it compares the growth of selected running sums between WeekStartRow and LastRow
        /// with Mt_from. The part above Mt_from, capped at Mt_to, is booked to yesterday.
        /// </summary>
        void ActionWeekWork()
        {
            //Note: this must come before any early returns to keep WeekStartRow and WeekEndRow consistent
            if (_dr.LastRow.Day_date == _dr.DriverInfo.Start_calculation.Date)
            {
                // On the first calculation day both window rows point at that day, so later weeks
                // start from it.
                _dr.WeekStartRow = _dr.LastRow;
                _dr.WeekEndRow = _dr.LastRow;
                return;
            }

            // Without a known start, yesterday becomes a provisional start and the end is cleared,
            // which makes the next Sunday look up the real start.
            if (_dr.WeekStartRow == null)
            {
                _dr.WeekStartRow = _dr.LastRow;
                _dr.WeekEndRow = null;
            }

            // Everything below runs only when yesterday is a Sunday and writable.
            if (_dr.LastRow.Day_date.DayOfWeek != DayOfWeek.Sunday || _yesterdayRowReadOnly) 
            {
                return;
            }

            if (_dr.WeekEndRow == null)
            {
                /* this row is monday - but no week-start monday row found yet => find start monday */
                DateTime firstWeekStartDate = _dr.LastRow.Day_date.AddDays(-7);
                // First Sunday without a known end. The start becomes the earliest stored day row
                // from seven days back, or from Start_calculation if that lies later, up to before
                // the provisional start. If none is found, the provisional start stays.
                if (firstWeekStartDate < _dr.DriverInfo.Start_calculation && _dr.LastRow.Day_date >= _dr.DriverInfo.Start_calculation)
                {
                    firstWeekStartDate = _dr.DriverInfo.Start_calculation;
                }
                // Reads at most one row, the earliest by day_date, for the same driver and
                // timezone.
                Driver_day_activitiesTbl weekStartRows = new Driver_day_activitiesTbl(_dr.LastRow.Connection, 
                        " select top 1 * ",
                        " where driverid = " + _dr.LastRow.Driverid + 
                        "and day_date >= " + EntityRow.ToSQLDateString(firstWeekStartDate) + 
                        "and day_date < " + EntityRow.ToSQLDateString(_dr.WeekStartRow.Day_date) + 
                        "and timezone = " + _dr.LastRow.Timezone + 
                        "order by day_date");
                if (weekStartRows.Count > 0)
                {
                    _dr.WeekStartRow = weekStartRows[0];
                }
                _dr.WeekEndRow = _dr.LastRow;
            }
            else if (_dr.WeekEndRow.Day_date < _dr.LastRow.Day_date)
            {
                /* this row is monday and week-start monday row found => use this day as new week end */
                _dr.WeekStartRow = _dr.WeekEndRow;
                // On later Sundays the previous end became the start just above, and yesterday
                // becomes the new end. An end already at yesterday leaves the window unchanged.
                _dr.WeekEndRow = _dr.LastRow;
            }
            
            int holiday_saldokorrektur = 0;
            // Sums vacation supplement minutes with codes 2 and 3 dated after the window start up
            // to and including its end. coalesce turns an empty sum into 0, so the int cast always
            // gets a value.
            string select_saldokorrektur = string.Format(@"
            	select coalesce(SUM(value_minutes),0) from t_driver_supplement where 
                    type = {0} 
                    and code in (2,3) -- holiday saldokorrektur, saldogutschrift
	            and ix_driver = @driver and date_d >  @from_date and date_d <=  @to_date
            ", (int)LoseTimeTypes.vacation);
            using (SqlCommand cmd = _dr.LastRow.Connection.CreateCommand())
            {
                cmd.CommandText = select_saldokorrektur;
                cmd.Parameters.AddWithValue("@driver", this._dr.LastRow.Driverid);
                cmd.Parameters.AddWithValue("@from_date", this._dr.WeekStartRow.Day_date);
                cmd.Parameters.AddWithValue("@to_date", this._dr.WeekEndRow.Day_date);
                holiday_saldokorrektur = (int)cmd.ExecuteScalar();
            }

            // Each enabled flag adds how much the matching running sum grew from the week start
            // row to yesterday.
            int s_value = 0;
            if (AnyRouleFlag(ActionMap.ValueInWeekSumOther))
            {
                s_value += _dr.LastRow.S_other - _dr.WeekStartRow.S_other;
            }
            if (AnyRouleFlag(ActionMap.ValueInWeekSumAbsence))
            {
                // Absence counts the drop in Saldo_vacation over the week plus the vacation
                // corrections read above.
                s_value += -_dr.LastRow.Saldo_vacation + _dr.WeekStartRow.Saldo_vacation + holiday_saldokorrektur;
            }
            if (AnyRouleFlag(ActionMap.ValueInWeekSumDrive))
            {
                s_value += _dr.LastRow.S_drive - _dr.WeekStartRow.S_drive;
            }
            if (AnyRouleFlag(ActionMap.ValueInWeekSumWork))
            {
                s_value += _dr.LastRow.S_work - _dr.WeekStartRow.S_work;
            }
            if (AnyRouleFlag(ActionMap.ValueInWeekSumStandby))
            {
                s_value += _dr.LastRow.S_standby - _dr.WeekStartRow.S_standby;
            }
            if (AnyRouleFlag(ActionMap.ValueInWeekSumShortPause))
            {
                s_value += _dr.LastRow.S_short_pause - _dr.WeekStartRow.S_short_pause;
            }
            if (AnyRouleFlag(ActionMap.ValueInWeekSumTimaRoule))
            {
                s_value += _dr.LastRow.S_timarouleweek - _dr.WeekStartRow.S_timarouleweek;
            }
            // Example with Mt_from 2400 and Mt_to 2880: s_value 2700 books 300, s_value 3000 is
            // capped at 2880 and books 480, and s_value 2400 or less books nothing.
            if (s_value <= _rouleData.Mt_from)
            {
                return;
            }
            int check_value = s_value;
            if (s_value > _rouleData.Mt_to)
            {
                check_value = _rouleData.Mt_to;
            }
            check_value -= _rouleData.Mt_from;

            // Booked through AddToYesterday, so nothing is booked on the saldo start day. The
            // message carries the week sum, the target growth, the checked excess and the booked
            // value.
            int value = AddToYesterday(check_value);
            Driver_day_messageRow msg = AddMessage(
                    s_value, 
                    _dr.LastRow.S_target - _dr.WeekStartRow.S_target,
                    check_value, 
                    value,
                    AnyRouleFlag(ActionMap.StoreToYesterday));
            if (value != 0 && AnyRouleFlag(ActionMap.StoreToResultset))
            {
                AddToDayStore(value, _rouleData, msg, 
                    s_value, 
                    _dr.LastRow.S_target - _dr.WeekStartRow.S_target,
                    check_value, 
                    value,
                    AnyRouleFlag(ActionMap.StoreToYesterday));
            }
        }

        /// <summary>
        /// Counts matching activity inside the night window Mt_from to Mt_to, split into a first, a
        /// middle and a last part. The minutes and a night count then go to rule counters on
        /// yesterday's and today's rows. Counter 0 or 1 gets the minutes and counter 2 the nights.
        /// Counter 3, 4 or 5 gets the minutes again, chosen by counter 0 and the night count
        /// against Mt_limit.
        /// </summary>
        void ActionArgNightWork()
        {
            int correction = 0;
            // With Correction1Hour the middle part starts Timepilot.mt_hour later and ends that
            // much earlier, leaving those minutes to the outer parts.
            if (AnyRouleFlag(ActionMap.Correction1Hour))
            {
                correction = Timepilot.mt_hour;
            }

            int max = _rouleData.Mt_limit;

            int lastnight_day = 0;
            int lastnight_standby = 0;
            int lastnight_work = 0;
            int currentnight_day = 0;
            int currentnight_standby = 0;
            int currentnight_work = 0;

            int fromto,tonext;

            // Mt_from above Mt_to means the window crosses midnight. Yesterday's rows are measured
            // from Mt_from on and today's rows up to Mt_to, with the cut points shifted by
            // Timepilot.mt_day onto each day's axis.
            if (_rouleData.Mt_from > _rouleData.Mt_to)
            {   
                /* Both night parts*/
                fromto  = _rouleData.Mt_from + correction;
                tonext  = _rouleData.Mt_to - correction + Timepilot.mt_day;
                // If the shrink leaves no middle part, both cut points meet at their midpoint, so
                // the middle is empty and the outer parts split the window.
                if (fromto > tonext)
                {
                    fromto = (fromto + tonext) / 2;
                    tonext = fromto;
                }
                if (_dra.Activities.LastdaysRows.Count > 0)
                {
                    foreach (Driver_day_activity_detailRow act in _dra.Activities.LastdaysRows)
                    {
                        // The && chain relies on short-circuiting: a row is added to a later part
                        // only if it reaches beyond the earlier ones. The loop stops at the first
                        // row that reaches past the last part.
                        if (CompareAdd(act, _rouleData.Mt_from, fromto, ref lastnight_standby) > 0 && 
                            CompareAdd(act, fromto, tonext, ref lastnight_work) > 0 &&
                            CompareAdd(act, tonext, Timepilot.mt_day, ref lastnight_day) > 0)
                        {
                            break;
                        }
                    }
                }

                /* Both zero midnight day parts*/
                fromto = _rouleData.Mt_from + correction - Timepilot.mt_day;
                tonext = _rouleData.Mt_to - correction;
                if (fromto > tonext)
                {
                    fromto = (fromto + tonext) / 2;
                    tonext = fromto;
                }

                // On today's axis the first part is empty whenever the shifted cut point fromto is
                // not above 0.
                foreach (Driver_day_activity_detailRow act in _dra.Activities.CurrentdaysRows)
                {
                    if (CompareAdd(act, 0, fromto, ref currentnight_standby) > 0 &&
                        CompareAdd(act, fromto, tonext, ref currentnight_work) > 0 &&
                        CompareAdd(act, tonext, _rouleData.Mt_to, ref currentnight_day) > 0)
                    {
                        break;
                    }
                }
            }
            else
            {   
                fromto = _rouleData.Mt_from + correction;
                tonext = _rouleData.Mt_to - correction;
                if (fromto > tonext)
                {
                    fromto = (fromto + tonext) / 2;
                    tonext = fromto;
                }

                foreach (Driver_day_activity_detailRow act in _dra.Activities.CurrentdaysRows)
                {
                    if (CompareAdd(act, _rouleData.Mt_from, fromto, ref currentnight_standby) > 0 &&
                        CompareAdd(act, fromto, tonext, ref currentnight_work) > 0 &&
                        CompareAdd(act, tonext, _rouleData.Mt_to, ref currentnight_day) > 0)
                    {
                        break;
                    }
                }
            }

            // first_night is yesterday's share and late_night today's; only the midnight-crossing
            // case fills first_night.
            int first_night = lastnight_day + lastnight_standby + lastnight_work;
            int late_night = currentnight_day + currentnight_standby + currentnight_work;

            int total_night = first_night + late_night;

            // A night with no middle-part minutes, and with at most one outer part used, goes to
            // counter 1 instead of 0 while counter 0's running sum is still zero.
            bool IsContinuedEnded = (currentnight_work + lastnight_work) == 0 && ((currentnight_day + lastnight_day) == 0 || (currentnight_standby + lastnight_standby) == 0);

            // Yesterday's row is updated only when it is writable and its Rule_ctr_type shows the
            // same rule type. Row receives only the running S_ sums, so it stays in step with
            // LastRow.
            if (total_night > 0 && !_yesterdayRowReadOnly && _dr.LastRow.Rule_ctr_type == (short)_rouleData.Type)
            {
                if (!AnyRouleFlag(ActionMap.CountOnlyToday))
                {
                    if (IsContinuedEnded && _dr.LastRow.S_rule_ctr_0 == 0)
                    {
                        _dr.LastRow.Rule_ctr_1 += first_night;
                        _dr.LastRow.S_rule_ctr_1 += first_night;
                        _dr.Row.S_rule_ctr_1 += first_night;
                    }
                    else
                    {
                        _dr.LastRow.Rule_ctr_0 += first_night;
                        _dr.LastRow.S_rule_ctr_0 += first_night;
                        _dr.Row.S_rule_ctr_0 += first_night;
                    }
                }

                // With StoreToYesterday, today's minutes and the night count also go to yesterday.
                // A message is written when the chosen counter's running sum is still zero.
                if (AnyRouleFlag(ActionMap.StoreToYesterday))
                {
                    if (IsContinuedEnded && _dr.LastRow.S_rule_ctr_0 == 0)
                    {
                        if (_dr.LastRow.S_rule_ctr_1 == 0)
                        {
                            AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, total_night, 0, true);
                        }
                        _dr.LastRow.Rule_ctr_1 += late_night;
                        _dr.LastRow.S_rule_ctr_1 += late_night;
                        _dr.Row.S_rule_ctr_1 += late_night;
                    }
                    else
                    {
                        if (_dr.LastRow.S_rule_ctr_0 == 0)
                        {
                            AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, total_night, 0, true);
                        }
                        else if (_dr.LastRow.S_rule_ctr_2 == max)
                        {
                            // A second message marks the night on which the running night count
                            // equals max before this increment.
                            AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, 0, total_night, true);
                        }
                        _dr.LastRow.Rule_ctr_0 += late_night;
                        _dr.LastRow.S_rule_ctr_0 += late_night;
                        _dr.Row.S_rule_ctr_0 += late_night;
                    }
                    _dr.LastRow.Rule_ctr_2 += 1;
                    _dr.LastRow.S_rule_ctr_2 += 1;
                    _dr.Row.S_rule_ctr_2 += 1;
                    if (_dr.LastRow.S_rule_ctr_0 > 0 &&
                        _dr.LastRow.S_rule_ctr_2 > max)
                    {
                        // Once minutes exist and the night count exceeds max, the minutes are
                        // weighted by Actionmultiplier times 100, rounded. Example: 120 minutes at
                        // 1.25 add 120 * 125 = 15000.
                        _dr.LastRow.Rule_ctr_3 += total_night * (int)Math.Round(_rouleData.Actionmultiplier * 100);
                        _dr.LastRow.S_rule_ctr_3 += total_night * (int)Math.Round(_rouleData.Actionmultiplier * 100);
                        _dr.Row.S_rule_ctr_3 += total_night * (int)Math.Round(_rouleData.Actionmultiplier * 100);
                    }
                    else if (_dr.LastRow.S_rule_ctr_0 > 0)
                    {
                        _dr.LastRow.Rule_ctr_4 += total_night;
                        _dr.LastRow.S_rule_ctr_4 += total_night;
                        _dr.Row.S_rule_ctr_4 += total_night;
                    }
                    else
                    {
                        _dr.LastRow.Rule_ctr_5 += total_night;
                        _dr.LastRow.S_rule_ctr_5 += total_night;
                        _dr.Row.S_rule_ctr_5 += total_night;
                    }
                }
            }
            // On the first day of the year Row's running sums 0 to 2 restart. This runs after the
            // yesterday bookings above, so their additions to Row's sums are cleared while today's
            // additions below are kept.
            if (_dr.Row.Day_date.DayOfYear == 1)
            {
                _dr.Row.S_rule_ctr_0 = 0;
                _dr.Row.S_rule_ctr_1 = 0;
                _dr.Row.S_rule_ctr_2 = 0;
            }
            // Records the rule type on Row; the yesterday branch above only writes into a row
            // carrying the same type.
            _dr.Row.Rule_ctr_type = (short)_rouleData.Type;
            // CountOnlyToday books yesterday's share into today's counters instead of yesterday's.
            if (AnyRouleFlag(ActionMap.CountOnlyToday))
            {
                if (IsContinuedEnded && _dr.Row.S_rule_ctr_0 == 0)
                {
                    _dr.Row.Rule_ctr_1 += first_night;
                    _dr.Row.S_rule_ctr_1 += first_night;
                }
                else
                {
                    _dr.Row.Rule_ctr_0 += first_night;
                    _dr.Row.S_rule_ctr_0 += first_night;
                }
            }

            // Without StoreToYesterday, everything goes to today's row by the same counter rules.
            // With StoreToYesterday set but yesterday read-only or of another type, today's
            // minutes are counted nowhere.
            if (total_night > 0 && !AnyRouleFlag(ActionMap.StoreToYesterday)) 
            {
                if (IsContinuedEnded && _dr.Row.S_rule_ctr_0 == 0)
                {
                    if (_dr.Row.S_rule_ctr_1 == 0)
                    {
                        AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, total_night, 0, false);
                    }
                    _dr.Row.Rule_ctr_1 += late_night;
                    _dr.Row.S_rule_ctr_1 += late_night;
                }
                else
                {
                    if (_dr.Row.S_rule_ctr_0 == 0)
                    {
                        AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, total_night, 0, false);
                    }
                    // Unlike the yesterday branch, this check is not exclusive with the
                    // first-night message.
                    if (_dr.Row.S_rule_ctr_2 == max)
                    {
                        AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, 0, total_night, false);
                    }
                    _dr.Row.Rule_ctr_0 += late_night;
                    _dr.Row.S_rule_ctr_0 += late_night;
                }
                _dr.Row.Rule_ctr_2 += 1;
                _dr.Row.S_rule_ctr_2 += 1;
                if (_dr.Row.S_rule_ctr_0 > 0 && _dr.Row.S_rule_ctr_2 > max)
                {
                    _dr.Row.Rule_ctr_3 += total_night * (int)Math.Round(_rouleData.Actionmultiplier * 100);
                    _dr.Row.S_rule_ctr_3 += total_night * (int)Math.Round(_rouleData.Actionmultiplier * 100);
                }
                else if (_dr.Row.S_rule_ctr_0 > 0)
                {
                    _dr.Row.Rule_ctr_4 += total_night;
                    _dr.Row.S_rule_ctr_4 += total_night;
                }
                else
                {
                    _dr.Row.Rule_ctr_5 += total_night;
                    _dr.Row.S_rule_ctr_5 += total_night;
                }
            }
        }

        //  2 => act starts at or after to
        // -1 => act ends at or before from
        //  0 => act ends within the range
        //  1 => act extends beyond to
        int CompareAdd(Driver_day_activity_detailRow act, int from, int to, ref int sum)
        {
            // Only rows matching the rule's Action add their overlap with from to to into sum, but
            // the return code is computed for every row. Example: a row from 100 to 300 against
            // range 200 to 400 adds 100 and returns 0; against range 50 to 200 it adds 100 and
            // returns 1.
            if (act.Mt_from >= to)
            {
                return 2;
            }
            if (act.Mt_to <= from)
            {
                return -1;
            }
            if(ActionFlags.HasActivity(act.Activity, _rouleData.Action))
            {
                sum += (act.Mt_to < to ? act.Mt_to : to) - (act.Mt_from > @from ? act.Mt_from : @from);
            }
            if (act.Mt_to <= to)
            {
                return 0;
            }
            return 1;
        }
        #endregion

        #region Helpers

        int _sumNoStandby;
        int _sumTot;
        /// <summary>
        /// Sets _sumTot to the matching activity minutes inside the rule window and returns it.
        /// _sumNoStandby gets the same activity minutes unless ActivityNotStandby is set, but never
        /// the supplement minutes.
        /// </summary>
        int RouleSum()
        {
            _sumNoStandby = 0;
            _sumTot = 0;

            List<Driver_day_activity_detailRow> rowset;

            // StoreToLastDay evaluates yesterday's rows against the same window and adds no
            // supplements; with no rows it returns 0.
            if (AnyRouleFlag(ActionMap.StoreToLastDay))
            {
                if (_dra.Activities.LastdaysRows.Count <= 0)
                    return _sumTot;
                rowset = _dra.Activities.LastdaysRows;
            }
            else
            {
                rowset = _dra.Activities.CurrentdaysRows;
                // Each Evaluate flag adds one supplement total: EvaluateAbsence adds Other,
                // EvaluateVacation adds Absence, and the unpaid flags add their unpaid
                // counterparts.
                if (AnyRouleFlag(ActionMap.EvaluateAbsence))
                {
                    _sumTot += _supplementTime.Other;
                }
                if (AnyRouleFlag(ActionMap.EvaluateVacation))
                {
                    _sumTot += _supplementTime.Absence;
                }
                if (AnyRouleFlag(ActionMap.EvaluateAbsenceUnpaid))
                {
                    _sumTot += _supplementTime.OtherUnpaid;
                }
                if (AnyRouleFlag(ActionMap.EvaluateVacationUnpaid))
                {
                    _sumTot += _supplementTime.AbsenceUnpaid;
                }
            }
            if (rowset != null)
            {
                foreach (Driver_day_activity_detailRow row in rowset)
                {
                    if (ActionFlags.HasActivity(row.Activity, _rouleData.Action)
                        && row.Mt_from < _rouleData.Mt_to && row.Mt_to > _rouleData.Mt_from)
                    {
                        // Example: a row from 420 to 720 in window 480 to 960 adds 720 - 480 =
                        // 240.
                        int itemsum = (row.Mt_to < _rouleData.Mt_to ? row.Mt_to : _rouleData.Mt_to) - (row.Mt_from > _rouleData.Mt_from ? row.Mt_from : _rouleData.Mt_from);
                        _sumTot += itemsum;
                        if (!AnyRouleFlag(ActionMap.ActivityNotStandby))
                        {
                            _sumNoStandby += itemsum;
                        }
                    }
                }
            }
            return _sumTot;
        }

        /// <summary>
        /// Shared booking path of the window rules. It books via AddAction, writes a message over
        /// the rule window with value1 flipped when asked, and stores a RuleResult if something was
        /// booked and StoreToResultset is set.
        /// </summary>
        void PerfomAction(int value, bool invertMessageValue)
        {
            int actionValue = AddAction(value);
            Driver_day_messageRow msg = AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, invertMessageValue ? -value : value, actionValue, _rouleData.Actionmasked);
            if (actionValue != 0 && AnyRouleFlag(ActionMap.StoreToResultset))
            {
                AddToDayStore(actionValue, _rouleData, msg, _rouleData.Mt_from, _rouleData.Mt_to, invertMessageValue ? -value : value, actionValue, AnyRouleFlag(ActionMap.StoreToYesterday));
            }
        }

        /// <summary>
        /// Messages are written only when a MoveMask bit is set. StoreToYesterday with a writable
        /// yesterday shifts the range by +Timepilot.mt_day onto LastRow. StoreToLastDay shifts it
        /// by -Timepilot.mt_day onto Row.
        /// </summary>
        Driver_day_messageRow AddMessage(int from, int to, int value1, int value2, ActionMap move)
        {
            if (!AnyRouleFlag(ActionMap.MoveMask))
            {
                return null;
            }
            if (move.AnyFlagSet(ActionMap.StoreToYesterday) && !_yesterdayRowReadOnly)
            {
                return AddMessage(from + Timepilot.mt_day, to + Timepilot.mt_day, value1, value2, _dr.LastRow);
            }
            if (move.AnyFlagSet(ActionMap.StoreToLastDay))
            {
                return AddMessage(from - Timepilot.mt_day, to - Timepilot.mt_day, value1, value2, _dr.Row);
            }
            return AddMessage(from, to, value1, value2, _dr.Row);
        }

        /// <summary>
        /// Same gate as the ActionMap overload, but the range is used as given and the bool picks
        /// the day; a read-only yesterday falls back to Row.
        /// </summary>
        Driver_day_messageRow AddMessage(int from, int to, int value1, int value2, bool toYesterday)
        {
            if (AnyRouleFlag(ActionMap.MoveMask))
            {
                if (toYesterday && !_yesterdayRowReadOnly)
                {
                    return AddMessage(from, to, value1, value2, _dr.LastRow);
                }
                return AddMessage(from, to, value1, value2, _dr.Row);
            }
            return null;
        }
        /// <summary>
        /// The PauseBlocked and CorrectionBlocked Info bits are set even when no message can be
        /// written, so row must not be null when either flag is set.
        /// </summary>
        Driver_day_messageRow AddMessage(int from, int to, int value1, int value2, Driver_day_activitieRow row)
        {
            if (AnyRouleFlag(ActionMap.PauseBlocked))
            {
                row.Info |= ActionInfoFlag.PauseBlocked;
            }
            if (AnyRouleFlag(ActionMap.CorrectionBlocked))
            {
                row.Info |= ActionInfoFlag.CorrectionBlocked;
            }
            if (_messages != null && row != null)
            {
                return _messages.AddOrUpdateMsg(
                        row.Driverid,
                        row.Day_date,
                        row.Timezone, 
                        _rouleData.Id,
                        from,
                        to,
                        value1,
                        value2);
            }
            return null;
        }

        /// <summary>
        /// Reached only from RemoveFromDayStore, for a result that has a message.
        /// </summary>
        void RemoveMessage(Driver_day_messageRow msg)
        {
            this._messages.Remove(msg);
        }

        /// <summary>
        /// Routes a value by the StoreToYesterday and StoreToLastDay flags and returns what was
        /// booked on the main target row.
        /// </summary>
        int AddAction(int value)
        {
            if (value == 0)
            {
                return 0;
            }
            // With both flags set, nothing is booked and 0 is returned.
            if (AllRouleFlags(ActionMap.StoreToYesterday | ActionMap.StoreToLastDay))
            {
                return 0;
            }
            int result = 0;
            // StoreToLastDay: the value lands on Row. If yesterday is writable, its timaroule
            // columns are reduced by the same raw value and, unless Row is the saldo start day, so
            // are Row's running and saldo columns.
            if (AnyRouleFlag(ActionMap.StoreToLastDay))
            {
                result = AddAction(value, _dr.Row);

                if (!_yesterdayRowReadOnly)
                {
                    RemoveFromTimaroule(value, _dr.LastRow);
                    if (_saldo_start != _dr.Row.Day_date)
                    {
                        RemoveFromTimaroule(value, _dr.Row, true);
                    }
                }
            }
            else if (AnyRouleFlag(ActionMap.StoreToYesterday))
            {
                // StoreToYesterday: the value lands on yesterday if writable, and 0 is returned
                // otherwise. Row's timaroule columns are reduced and, unless Row is the saldo
                // start day, the value is added back to Row's saldo columns only.
                result = 0;
                if (!_yesterdayRowReadOnly)
                {
                    result = AddAction(value, _dr.LastRow);
                }

                RemoveFromTimaroule(value, _dr.Row);
                if (_saldo_start != _dr.Row.Day_date)
                {
                    AddAction(value, _dr.Row, true);
                }
            }
            else
            {
                result = AddAction(value, _dr.Row);
            }
            return result;
        }

        /// <summary>
        /// Books onto yesterday and into Row's saldo columns, or does nothing and returns 0 on the
        /// saldo start day. With a read-only yesterday only Row's saldo columns change and the raw
        /// value is returned.
        /// </summary>
        int AddToYesterday(int value)
        {
            int result = value;
            if (_saldo_start != _dr.Row.Day_date)
            {
                if (!_yesterdayRowReadOnly)
                {
                    result = AddAction(value, _dr.LastRow);
                }
                AddAction(value, _dr.Row, true);
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Takes the raw, unscaled value off the timaroule and saldo columns, only under
        /// AdditionTimaroule. A negative value raises TimaCorrection, mirroring AddAction, which
        /// lowers it for negative bookings.
        /// </summary>
        void RemoveFromTimaroule(int value, Driver_day_activitieRow row, bool onlySaldoValues = false)
        {

            if (AnyRouleFlag(ActionMap.AdditionTimaroule))
            {
                if (value < 0)
                {
                    _supplementTime.TimaCorrection -= value;
                }

                if (!onlySaldoValues)
                {
                    row.Timaroule -= value;

                    if (AnyRouleFlag(ActionMap.AdditionTBFlex))
                    {
                        row.Timarouleweek -= value;
                    }
                }

                row.S_timaroule -= value;
                row.Saldo -= value;
                row.Saldo_standby -= value;
                
                if (AnyRouleFlag(ActionMap.AdditionTBFlex))
                {
                    row.S_timarouleweek -= value;
                }
            }
        }

        /// <summary>
        /// Applies one booking to a day row: report counters scale by Countermultiplier, and the
        /// action columns take the value times Actionmultiplier. onlySaldoValues keeps the day
        /// columns at 0 and changes only the S_ and saldo columns.
        /// </summary>
        int AddAction(int value, Driver_day_activitieRow row, bool onlySaldoValues = false)
        {
            if(value == 0)
            {
                return 0;
            }
            if (_rouleData.Countermultiplier != 0.0d)
            {
                double counterValue = value * _rouleData.Countermultiplier;

                // Counter columns are looked up by name from Idcounter, and a missing column is
                // skipped.
                int cit = row.Row.Table.Columns.IndexOf("S_report_" + _rouleData.Idcounter);
                if (cit > -1)
                {
                    row.Row[cit] = EntityRow.Def<double>(row.Row[cit], 0) + counterValue;
                }

                if (!onlySaldoValues)
                {
                    cit = row.Row.Table.Columns.IndexOf("Report_" + _rouleData.Idcounter);
                    if (cit > -1)
                    {
                        row.Row[cit] = EntityRow.Def<double>(row.Row[cit], 0) + counterValue;
                    }
                }
            }
            // With Actionmultiplier 0 only the report counters change, and 0 is returned.
            if (_rouleData.Actionmultiplier != 0.0d)
            {
                int result = 0;

                // decimal.Round rounds half to even: 45 * 1.5 = 67.5 gives 68, and 45 * 0.5 = 22.5
                // gives 22.
                int correctValue = (int)decimal.Round((decimal)value * (decimal)_rouleData.Actionmultiplier);
                int correctValueSaldoTime = correctValue;
                
                if (onlySaldoValues)
                {
                    correctValue = 0;
                }

                // Several flags may apply; each books into its own columns, and the last one that
                // applies sets the return value.
                if (AnyRouleFlag(ActionMap.AdditionTimaroule))
                {
                    result = correctValue;

                    if (result < 0)
                    {
                        _supplementTime.TimaCorrection += result;
                    }

                    row.Timaroule += correctValue;
                    row.S_timaroule += correctValueSaldoTime;
                    row.Saldo += correctValueSaldoTime;
                    row.Saldo_standby += correctValueSaldoTime;

                    if (AnyRouleFlag(ActionMap.AdditionTBFlex))
                    {
                        row.Timarouleweek += correctValue;
                        row.S_timarouleweek += correctValueSaldoTime;
                    }
                }
                if (AnyRouleFlag(ActionMap.SubstractionTarget))
                {
                    result = correctValue;

                    row.Target += correctValue;
                    row.S_target += correctValueSaldoTime;
                }

                if (AnyRouleFlag(ActionMap.AdditionVacation))
                {
                    result = correctValue;

                    row.Vacation += correctValue;
                    row.Saldo_vacation += correctValueSaldoTime;
                }
                // Adds to Saldo only when AdditionTimaroule has not already done so, and returns
                // the full saldo value even for a saldo-only booking.
                if (AnyRouleFlag(ActionMap.AdditionSaldoNoMinus) && !AnyRouleFlag(ActionMap.AdditionTimaroule))
                {
                    result = correctValueSaldoTime;

                    row.Saldo += result;
                }
                if (AnyRouleFlag(ActionMap.AdditionSaldoStandby))
                {
                    result = correctValue;
                    
                    row.Saldo_standby += correctValue;
                }
                return result;
            }
            return 0;
        }

        bool AnyRouleFlag(ActionMap mask)
        {
            return _rouleData.Actionmasked.AnyFlagSet(mask);
        }

        bool AllRouleFlags(ActionMap mask)
        {
            return _rouleData.Actionmasked.AllFlagSet(mask);
        }


        /// <summary>
        /// Created once per instance and never cleared, so results from every earlier Fill stay
        /// visible to ActionMinWorkRestStoreCorrection.
        /// </summary>
        List<RuleResult> ResultDayStore = new List<RuleResult>();

        RuleResult AddToDayStore(int correction, TimaDriverDayRouleRow sourceRule, 
                            Driver_day_messageRow msg , int from, int to, int value1, int value2, bool moveToYesterday)
        {
            RuleResult res = new RuleResult(correction, sourceRule, msg, from, to, value1, value2, moveToYesterday);
            ResultDayStore.Add(res);
            return res;
        }

        /// <summary>
        /// Also deletes the result's message, so a merged correction leaves only the newer message.
        /// </summary>
        bool RemoveFromDayStore(RuleResult res)
        {
            if(res.Message != null)
            {
                RemoveMessage(res.Message);
            }
            return ResultDayStore.Remove(res);
        }

        #endregion
    }
}
