/*
 * Applies one configured day rule at a time to a driver's activity rows and books the resulting
 * minutes into day-row counters, saldo fields, report columns and optional messages. The caller
 * builds an instance with the activity data, the driver's row context, supplement minutes, the
 * message table, a flag that locks yesterday's row and the saldo start date, then calls Fill for
 * each rule; Fill stores the rule in _rouleData and Action dispatches on its Type. Most handlers
 * measure minutes, either with RouleSum or by walking the activity rows themselves, and pass the
 * amount to AddAction or AddToYesterday. Those two apply the rule's multipliers to the fields
 * selected by its action mask, write to today's or yesterday's row, and return the booked amount.
 * AddMessage then records a message, and AddToDayStore keeps the result in ResultDayStore, which
 * lives as long as the instance so that later rules of the same type can reconcile overlapping
 * corrections.
 */
using System;
using System.Collections.Generic;

using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Server;

namespace DradeVik.Tplus.Tima
{
    /// <summary>
    /// Holds the per-day context given to the constructor plus the rule being evaluated and the
    /// results stored so far; one instance serves every rule passed to Fill, so ResultDayStore
    /// gathers entries across those calls.
    /// </summary>
    class TimaRoule
    {
        DriverActivity _dra;
        TimaDriverRoules _dr;
        Driver_day_messagesTbl _messages;
        /// <summary>
        /// Supplies extra minutes per category to RouleSum and is also written to, because negative
        /// bookings under ApplyToTimaRoule adjust its TimaCorrection total.
        /// </summary>
        SupplementValues _supplementTime;
        /// <summary>
        /// While true, nothing in this class writes fields of _dr.LastRow or adds messages to it;
        /// money and minutes meant for yesterday are then dropped or, in AddMessage, land on
        /// today's row.
        /// </summary>
        bool _yesterdayRowReadOnly;
        /// <summary>
        /// When today's row has this date, AddToYesterday books nothing and returns 0, and
        /// AddAction skips its saldo-only adjustments to today's row.
        /// </summary>
        DateTime _saldo_start;

        internal TimaRoule(
            DriverActivity dra,
            TimaDriverRoules dr,
            SupplementValues supplementTime,
            Driver_day_messagesTbl messages,
            bool yesterdayRowReadOnly,
            DateTime saldo_start
            )
        {
            _dra = dra;
            _dr = dr;
            _supplementTime = supplementTime;
            _messages = messages;
            _yesterdayRowReadOnly = yesterdayRowReadOnly;
            _saldo_start = saldo_start;
        }

        /// <summary>
        /// Current rule; set by Fill and read by every handler and helper, including the
        /// Actionmasked flags tested in AnyRouleFlag.
        /// </summary>
        TimaDriverDayRouleRow _rouleData;
        /// <summary>
        /// Entry point per rule: replaces the current rule and evaluates it at once, so results
        /// always refer to the rule passed in the latest call.
        /// </summary>
        internal void Fill(TimaDriverDayRouleRow rouleData)
        {
            _rouleData = rouleData;
            Action();
        }
        void Action()
        {
            // Dummy and unknown types change nothing.
            switch (_rouleData.Type)
            {
                case TimaRouleTypes.Overlap: ActionOverlap(); break;
                case TimaRouleTypes.MinWork: ActionMinWork();  break;
                case TimaRouleTypes.MaxWork: ActionMaxWork();  break;
                case TimaRouleTypes.MinPause: ActionMinPause(); break;
                case TimaRouleTypes.Addition: ActionAddition(); break;
                case TimaRouleTypes.StampError: ActionStampError(); break;
                case TimaRouleTypes.PauseIsWork: ActionPauseIsWork(); break;
                case TimaRouleTypes.MinWorkRest: ActionMinWorkRest(); break;
                case TimaRouleTypes.WeekWork: ActionWeekWork(); break;
                case TimaRouleTypes.ArgNightWork: ActionArgNightWork(); break;
                case TimaRouleTypes.StampErrorTime: ActionStampErrorTime(); break;
                case TimaRouleTypes.MaxConsecutivePause: ActionMaxConsecutivePause(); break;
                case TimaRouleTypes.Dummy: break;
                default: break;
            }
        }
        void ActionOverlap()
        {
        }
        /// <summary>
        /// Tops up a shortfall: with Mt_limit 480 and 450 counted minutes, PerfomAction receives
        /// +30 and the message shows +30.
        /// </summary>
        void ActionMinWork()
        {
            RouleSum();
            // With IgnoreZero set, a day on which RouleSum counted nothing gets no top-up; without
            // it even an empty day is raised to the limit.
            if (_sumTot != 0 || !AnyRouleFlag(ActionMap.IgnoreZero))
            {
                if (_sumTot < _rouleData.Mt_limit)
                {
                    PerfomAction(_rouleData.Mt_limit - _sumTot, false);
                }
            }
        }
        /// <summary>
        /// Takes back minutes above the limit: Mt_limit 600 and 650 counted give -50 to AddAction,
        /// while the inverted message value shows 50.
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
            // Window length minus counted minutes is the uncovered part of the window; for a
            // window 360..720 with 330 counted minutes this gives 30.
            int viol = _rouleData.Mt_to - _rouleData.Mt_from - _sumTot;
            // A pause shorter than Mt_limit triggers a negative booking: with viol 30 and limit 45
            // the default branch books 30 - 45 = -15, while ApplyAbsolute books -45 whatever the
            // pause was.
            if (viol < _rouleData.Mt_limit)
            {
                if (AnyRouleFlag(ActionMap.ApplyAbsolute))
                {
                    PerfomAction(-_rouleData.Mt_limit, true);
                }
                else
                {
                    PerfomAction(viol - _rouleData.Mt_limit, true);
                }
            }
        }
        /// <summary>
        /// Credits the counted minutes but never more than Mt_limit: 90 counted with limit 60 books
        /// 60; nothing happens when RouleSum finds no positive total.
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
        /// Turns short gaps between matching time-clock rows into work. It walks today's rows in
        /// order, where to is the end of the last matching row and -1440 means none seen yet. Rows
        /// without any AllTimeActivities bit are collected on the stack, a non-matching time row
        /// resets the state, and a matching row closes the gap since to. A gap shorter than
        /// Mt_limit flags the collected rows as RuleWork and adds its minutes to min.
        /// </summary>
        void ActionPauseIsWork()
        {
            int to = -1440, from = 0, delt = 0, min = 0;
            // Kopplingsbehöver sammanställning av intilleggande perioder
            Stack<Driver_day_activity_detailRow> relevantActivities = new Stack<Driver_day_activity_detailRow>();
            foreach (Driver_day_activity_detailRow row in _dra.Activities.CurrentdaysRows)
            {
                // Rows are taken as ordered by start, so the walk stops at the first row starting
                // after the window end.
                if (row.Mt_from > _rouleData.Mt_to)
                {
                    break;
                }
                else if (row.Mt_to >= _rouleData.Mt_from && row.Mt_duration != 0)
                {
                    if ((row.Activity & GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.AllTimeActivities) == 0)
                    {
                        // A gap row at midnight in a window starting at midnight may continue a
                        // gap from yesterday, so yesterday's rows are replayed to find its last
                        // matching row.
                        if (row.Mt_from == 0 && _rouleData.Mt_from == 0)
                        {
                            // Find timeclockactivities around midnight
                            foreach (Driver_day_activity_detailRow yesterdayRow in _dra.Activities.LastdaysRows)
                            {
                                if ((yesterdayRow.Activity & GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.AllTimeActivities) == 0)
                                {
                                    // Yesterday's untimed rows count only after a matching row has
                                    // been found, since before that there is no gap start to join
                                    // them to.
                                    if (to > -1440)
                                    {
                                        relevantActivities.Push(yesterdayRow);
                                    }
                                }
                                else if (!ActionFlags.HasActivity(yesterdayRow.Activity, _rouleData.Action))
                                {
                                    to = -1440;
                                    relevantActivities.Clear();
                                }
                                else
                                {
                                    // Yesterday's end is moved into today's frame: a row ending at
                                    // 1410 gives to = -30.
                                    to = yesterdayRow.Mt_to - 24 * 60;
                                    relevantActivities.Clear();
                                }
                            }
                        }
                        relevantActivities.Push(row);
                    }
                    else if (!ActionFlags.HasActivity(row.Activity, _rouleData.Action))
                    {
                        to = -1440;
                        relevantActivities.Clear();
                    }
                    else
                    {
                        // Example: previous matching row ended at 600, this one starts at 615,
                        // limit 30; the 15-minute gap is below the limit and is counted. A gap of
                        // 30 or more only moves to forward.
                        if (row.Mt_from - to < _rouleData.Mt_limit)
                        {
                            while (relevantActivities.Count > 0)
                            {
                                // Every row collected since the previous matching row, including
                                // any from yesterday, gets the RuleWork bit.
                                relevantActivities.Pop().Activity |= GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.RuleWork;
                            }
                            // A negative to means part of the gap lies before midnight; that part
                            // is booked to yesterday and then to becomes 0, so only today's part
                            // enters min. With to = -30, 30 minutes go to yesterday and the
                            // message spans 1410..1440.
                            if (to < 0)
                            {
                                int value = AddToYesterday(-to);
                                var msg = AddMessage(to + 1440, 1440, -to, value, true);
                                // Only a nonzero booking is stored, and only when the rule asks
                                // for the intermediate store.
                                if (value != 0
                                    && AnyRouleFlag(ActionMap.ApplyToIntermediateStore))
                                {
                                    AddToDayStore(
                                            value,
                                            _rouleData,
                                            msg,
                                            to + 1440,
                                            1440,
                                            -to,
                                            value,
                                            true
                                            );
                                }
                                to = 0;
                            }
                            // from keeps the start of the first counted gap; once min is positive
                            // it no longer moves.
                            if (min == 0)
                            {
                                from = to;
                            }
                            min += row.Mt_from - to;
                            // delt ends up as the end of the last counted gap of nonzero length
                            // and becomes the message end.
                            if (row.Mt_from - to > 0)
                            {
                                delt = row.Mt_from;
                            }
                        }
                        // Every matching row moves the gap start to its end and drops the
                        // collected rows, whether or not the gap counted.
                        to = row.Mt_to;
                        relevantActivities.Clear();
                    }
                }
            }
            if (min > 0)
            {
                // The two-argument AddAction books straight onto today's row, so the move flags
                // play no part here.
                int value = AddAction(min, _dr.Row);
                var msg = AddMessage(from, delt, min, value, false);
                if (value != 0
                    && AnyRouleFlag(ActionMap.ApplyToIntermediateStore))
                {
                    AddToDayStore(
                            value,
                            _rouleData,
                            msg,
                            from,
                            delt,
                            min,
                            value,
                            false
                            );
                }
            }
        }
        
        /// <summary>
        /// Charges the part of each pause that runs past Mt_limit. to holds the start of the
        /// current pause and 1440 means none is open; a matching time row closes the pause, and any
        /// other row with length may open one or move its start earlier. Example: a pause opened at
        /// 720, the next matching row starts at 800, limit 60, so 800 - 720 - 60 = 20 minutes are
        /// added to min.
        /// </summary>
        void ActionMaxConsecutivePause()
        {
            int to = 1440, from = 1440, delt = 0, min = 0;
            // Kopplingsbehober sammanstllning av intilleggande perioder
            Stack<Driver_day_activity_detailRow> relevantActivities = new Stack<Driver_day_activity_detailRow>();
            foreach (Driver_day_activity_detailRow row in _dra.Activities.CurrentdaysRows)
            {
                // Unlike PauseIsWork, this stops at the first row ending after the window end, so
                // a row crossing Mt_to is not evaluated.
                if (row.Mt_to > _rouleData.Mt_to)
                {
                    break;
                }
                else if (row.Mt_from >= _rouleData.Mt_from && row.Mt_duration != 0)
                {
                    if ((row.Activity & GaltaFen.DataContract.TachoGroups.ActivityDetailFlags.AllTimeActivities) != 0
                        && ActionFlags.HasActivity(row.Activity, _rouleData.Action)
                        )
                    {
                        // Only the part of a gap above Mt_limit counts.
                        if (row.Mt_from - to > _rouleData.Mt_limit)
                        {
                            // from keeps the earliest pause start among all charged pauses, while
                            // delt tracks the latest pause end.
                            if (from > to)
                            {
                                from = to;
                            }
                            delt = row.Mt_from;
                            min += row.Mt_from - to - _rouleData.Mt_limit;
                        }
                        // A matching row always closes the pause; with to at 1440 again, a
                        // following matching row yields a negative gap and charges nothing.
                        to = 1440;
                    }
                    else
                    {
                        // Only the earliest non-matching row after a matching one sets the pause
                        // start; later ones start after it and are ignored.
                        if (row.Mt_from < to)
                        {
                            to = row.Mt_from;
                        }
                    }
                }
            }
            if (min > 0)
            {
                // As in PauseIsWork, the total goes straight to today's row without regard to the
                // move flags.
                int value = AddAction(min, _dr.Row);
                var msg = AddMessage(from, delt, min, value, false);
                if (value != 0
                    && AnyRouleFlag(ActionMap.ApplyToIntermediateStore))
                {
                    AddToDayStore(
                            value,
                            _rouleData,
                            msg,
                            from,
                            delt,
                            min,
                            value,
                            false
                            );
                }
            }
        }

        /// <summary>
        /// Builds one timeline of work and pause blocks over three days, in minutes relative to
        /// today's midnight, and hands it to the rolling or shift check. A row counts as work when
        /// it matches the rule's action and as pause otherwise. Runs of the same kind merge into
        /// one block, and uncovered time between rows lengthens the current pause or becomes a new
        /// pause block. A pause shorter than Mt_from that is followed by a change of kind is
        /// unmarked as pause.
        /// </summary>
        void ActionMinWorkRest()
        {
            bool rollingFromMidnight = AnyRouleFlag(ActionMap.MinWorkRestRolling);
            int minPause = _rouleData.Mt_from;
            bool shortPauseIsWork = false;
            bool pauseExtendsPastMidnight = AnyRouleFlag(ActionMap.ExtendPastMidnight);

            List<Activity> activities = new List<Activity>();
            Activity activity = null;

            // Offsets -2880, -1440 and 0 place each day's rows on the common axis: yesterday's row
            // 1300..1400 becomes -140..-40.
            for (int daySpan = -2880; daySpan <= 0; daySpan += 1440)
            {
                List<Driver_day_activity_detailRow> dateRows;
                if (daySpan == -2880)
                    dateRows = _dra.Activities.BeforeLastdaysRows;
                else if (daySpan == -1440)
                    dateRows = _dra.Activities.LastdaysRows;
                else
                    dateRows = _dra.Activities.CurrentdaysRows;

                foreach (var row in dateRows)
                {
                    if (row.Mt_duration != 0)
                    {
                        bool isActivity = ActionFlags.HasActivity(row.Activity, _rouleData.Action);

                        if (activity == null)
                        {
                            activity = new Activity(row.Mt_from + daySpan, row.Mt_to + daySpan, isActivity, !isActivity);
                            activities.Add(activity);
                        }
                        else
                        {
                            // Uncovered time before this row: a pause block simply grows to the
                            // row start, while after a work block a separate pause block fills the
                            // gap.
                            if (activity.To < row.Mt_from + daySpan)
                            {
                                if (activity.IsPause)
                                {
                                    activity.To = row.Mt_from + daySpan;
                                }
                                else
                                {
                                    activity = new Activity(activity.To, row.Mt_from + daySpan, false, true);
                                    activities.Add(activity);
                                }
                            }

                            bool sameActivity = activity.IsWork == isActivity;
                            if (!sameActivity)
                            {
                                // With shortPauseIsWork false, a pause shorter than minPause
                                // becomes neither pause nor work, so its length drops out of later
                                // Pause and Work sums.
                                if (activity.IsPause && activity.Duration < minPause)
                                {
                                    activity.IsPause = false;
                                    if (shortPauseIsWork)
                                    {
                                        activity.IsWork = true;
                                    }
                                }
                                activity = new Activity(row.Mt_from + daySpan, row.Mt_to + daySpan, isActivity, !isActivity);
                                activities.Add(activity);
                            }
                            else
                            {
                                // Same kind as the current block: the block grows to this row's
                                // end instead of adding a new block.
                                activity.To = row.Mt_to + daySpan;
                            }
                        }
                    }
                }
            }
            
            // No row with a nonzero length in the three days means there is nothing to check.
            if (activities.Count < 1)
            {
                return;
            }
            // MinWorkRestRolling selects the rolling check; without it, work is split into shifts
            // at long pauses.
            if (rollingFromMidnight)
            {
                ActionMinWorkRestRolling(activities);
                return;
			}
			ActionMinWorkRestShift(activities);
		}

        /// <summary>
        /// Splits the timeline into shifts separated by pauses of at least correctionPause minutes
        /// and checks each shift. Work and short pauses are summed until a long pause closes the
        /// shift. A shift that works more than Mt_limit with less than Mt_to of pause gets a
        /// negative correction equal to the missing pause, which is stored through
        /// ActionMinWorkRestStoreCorrection.
        /// </summary>
        void ActionMinWorkRestShift(List<Activity> activities)
        {
            int limit = _rouleData.Mt_limit;
            int minPause = _rouleData.Mt_from;
            int maxCorrectionPause = _rouleData.Mt_to;

            // A pause of at least this length (420 minutes) ends a shift.
            int correctionPause = 120 + 300;

            bool pauseExtendsPastMidnight = AnyRouleFlag(ActionMap.ExtendPastMidnight);
            
            // ge sista posten langre uppehall
            Activity last = activities[activities.Count - 1];
            // The final block is followed by a pause of at least correctionPause, so the last
            // shift is closed by the loop like any other.
            if (last.IsPause)
            {
                last.To += correctionPause;
            }
            else
            {
                last = new Activity(last.To, last.To + correctionPause, false, true);
            }
            activities.Add(last);
            
            int lastWorkIndex = 0;
            int workStartIndex = 0;
            int totalPause = 0;
            int totalWork = 0;
            
            Activity activity = activities[lastWorkIndex];
            // Evaluation starts after the first block that ends inside yesterday or later and
            // carries a long pause, then moves on to the first work block; running out of blocks
            // ends the check.
            while (activity.To < -1440 || activity.Pause < correctionPause)
                if (!NextActivity(ref activity, ref lastWorkIndex, activities))
                    return;
            while (!activity.IsWork)
                if (!NextActivity(ref activity, ref lastWorkIndex, activities))
                    return;
            workStartIndex = lastWorkIndex;
            for (; ; )
            {
				
                totalWork += activity.Work;
                
                // A short pause keeps the shift open; when NextActivity returns false the shift is
                // evaluated with what was gathered and activity is null.
                if (activity.Pause < correctionPause)
                {
                    totalPause += activity.Pause;
                    if (NextActivity(ref activity, ref lastWorkIndex, activities))
                 
                        continue;
                }
                
                int correction = 0;
                // Example: limit 360, work 400, pauses 15, Mt_to 45 give a correction of 30; with
                // 370 minutes of work the default branch caps it at the 10 minutes of excess work,
                // while ApplyAbsolute keeps 30.
                if (totalPause < maxCorrectionPause && totalWork > limit)
                {
                    if (AnyRouleFlag(ActionMap.ApplyAbsolute))
                    {
                        correction = maxCorrectionPause - totalPause;
					}
					else
					{
                        correction = maxCorrectionPause - totalPause;
                        if (correction > totalWork - limit)
                        {
                            correction = totalWork - limit;
                        }
                    }
                    // The correction moves minutes from work to pause in the totals.
                    totalPause += correction;
                    totalWork -= correction;
                }
                
                // flytta pausen
                if (totalWork > limit || correction > 0)
                {                    
                    int from;
                    // The correction spans from the start of the shift's first work block to the
                    // start of the block that closed it, with the list end as fallback.
                    if (workStartIndex < activities.Count)						
                    {
                        from = activities[workStartIndex].From;;
                    }
                    else
                    {
                        from = activities[activities.Count - 1].From;
                    }
                    
                    int to;
                    if (lastWorkIndex < activities.Count)          
                    {
						
                        to = activities[lastWorkIndex].From;
                    }
                    else
                    {
                        to = activities[activities.Count - 1].To;
                    }
                    
                    // ExtendPastMidnight shifts the span one day forward and books it to
                    // yesterday, but only for shifts that start before today's midnight; -200..300
                    // becomes 1240..1740 and is booked. Otherwise only shifts ending within today
                    // are booked, to today's row.
                    if (pauseExtendsPastMidnight)
                    {
                        from = from + 1440;
                        to = to + 1440;
                        if (from < 1440)
                        {                   
                            ActionMinWorkRestStoreCorrection(-correction, from, to, true);
                        }
                    }
                    else
                    {
                        if (to >= 0 && to < 1440)
                        {                   
                            ActionMinWorkRestStoreCorrection(-correction, from, to, false);
                        }
                    }
                    correction = 0;
                }

				// A null activity means the list ended while closing this shift.
				if (activity == null)
				{
					return;
				}
                // The next shift starts at the block after the closing pause; workStartIndex
                // advances to its first work block and lastWorkIndex follows, so the loop adds
                // that block's work first.
                workStartIndex = lastWorkIndex;
                totalPause = 0;
                totalWork = 0;
            
                while (!activity.IsWork)
                    if (!NextActivity(ref activity, ref workStartIndex, activities))
                        return;
                if (workStartIndex >= lastWorkIndex)
                {
                    lastWorkIndex = workStartIndex;
                    totalPause = 0;
                    totalWork = 0;
                }
            }
        }
        
        /// <summary>
        /// Rolling variant: the ActivitySpan moves over the timeline until ExtendWork(limit)
        /// returns false, and each positive correction returned by AppendCorrectionPause is stored
        /// for the span's current From..To before ShrinkPause. Here the closing pause added after
        /// the last block is always a new block Mt_to minutes long.
        /// </summary>
        void ActionMinWorkRestRolling(List<Activity> activities)
        {
            int limit = _rouleData.Mt_limit;
            int minPause = _rouleData.Mt_from;
            int maxCorrectionPause = _rouleData.Mt_to;

            bool pauseExtendsPastMidnight = AnyRouleFlag(ActionMap.ExtendPastMidnight);
			
            // ge sista posten langre uppehall
            Activity last = activities[activities.Count - 1];
            last = new Activity(last.To, last.To + maxCorrectionPause, false, true);
            activities.Add(last);

            ActivitySpan span = new ActivitySpan(activities);
            for (; ; )
            {
                if (!span.ExtendWork(limit))
                {
                    return;
                }

                int correction = span.AppendCorrectionPause(maxCorrectionPause);
                if (correction > 0)
                {
                    // flytta pausen
                    
                    int from = span.From;
                    int to = span.To;
                    if (pauseExtendsPastMidnight)
                    {
                        from = from + 1440;
                        to = to + 1440;
                        // Unlike the shift check, the shifted start must also be at or after 0, so
                        // spans starting before yesterday's midnight are not booked.
                        if (from >= 0 && from < 1440)
                        {              
                            ActionMinWorkRestStoreCorrection(-correction, from, to, true);
                        }
                    }
                    else
                    {
                        if (to >= 0 && to < 1440)
                        {              
                            ActionMinWorkRestStoreCorrection(-correction, from, to, false);
                        }
                    }
                    correction = 0;
                }
                span.ShrinkPause(maxCorrectionPause);
            }
        }
        /// <summary>
        /// Books a negative correction for ruleStart..ruleEnd to today or yesterday and records it.
        /// With CheckIntermediateStore, each earlier result of the same rule type, the same target
        /// day and an overlapping span is compared first. If the new value is greater (smaller in
        /// size), the new correction is dropped. Otherwise the earlier entry and its message are
        /// removed and only the difference is booked. Example: new -30 against an entry with Value2
        /// and Correction -20: -30 is not greater, so origCorrection becomes -10. A later entry of
        /// -40 then makes correction 0, but the removals already made stay removed.
        /// </summary>
        void ActionMinWorkRestStoreCorrection(int correction, int ruleStart, int ruleEnd, bool moveToYesterday)
        {
            int origCorrection = correction;
            // adopt correction of rules with conflict
            if (correction != 0
                && AnyRouleFlag(ActionMap.CheckIntermediateStore))
            {
                for (int i = 0; i < ResultDayStore.Count; i++)
                {
                    RuleResult item = ResultDayStore[i];
                    if (item.SourceRule.Type == _rouleData.Type
                        && item.MoveToYesterday == moveToYesterday
                        && item.From < ruleEnd
                        && item.To > ruleStart)
                    {
                        if (correction > item.Value2)
                        {
                            correction = 0;
                        }
                        else
                        {
                            // conflict found
                            origCorrection -= item.Correction;
                            RemoveFromDayStore(item);
                            // The removal shifts later items down by one, so the index steps back
                            // to avoid skipping an item.
                            i--;
                        }
                    }
                }
            }
            if (correction != 0)
            {
                if (moveToYesterday)
                {
                    // origCorrection, the amount left after earlier entries were withdrawn, is
                    // what changes the row, while the message and the store get the full
                    // correction.
                    AddToYesterday(origCorrection);
                }
                else
                {
                    AddAction(origCorrection, _dr.Row);
                }
                Driver_day_messageRow msg = AddMessage(ruleStart, ruleEnd, -correction, correction, moveToYesterday);
                // This store is written whatever ApplyToIntermediateStore says, so later checks
                // see every correction booked here.
                AddToDayStore(correction, _rouleData, msg, ruleStart, ruleEnd, -correction, correction, moveToYesterday);
            }
        }
        /// <summary>
        /// Advances index by one; at the end of the list it leaves index at Count, sets activity to
        /// null and returns false, so callers can test either.
        /// </summary>
        bool NextActivity(ref Activity activity, ref int index, List<Activity> activities)
        {
            if (++index < activities.Count)
            {
                activity = activities[index];
                return true;
            }
            else
            {
                activity = null;
                return false;
            }
        }
        /// <summary>
        /// Tracks the week's first and last day rows in _dr and, on a Sunday, checks the week's
        /// summed minutes against Mt_from. Week rows are reset on the start-of-calculation day, and
        /// on the first Sunday the start is looked up in the database. Later Sundays roll the week
        /// on by one. The excess over Mt_from, capped at Mt_to, is booked to yesterday.
        /// </summary>
        void ActionWeekWork()
        {
            if (_dr.LastRow.Day_date == _dr.DriverInfo.Start_calculation.Date)
            {
                _dr.WeekStartRow = _dr.LastRow;
                _dr.WeekEndRow = _dr.LastRow;
            }
            else
            {
                if (_dr.WeekStartRow == null)
                {
                    _dr.WeekStartRow = _dr.LastRow;
                    _dr.WeekEndRow = null;
                }
                // Only runs when yesterday is a Sunday and may be written; other days just keep
                // the week rows.
                if (_dr.LastRow.Day_date.DayOfWeek == DayOfWeek.Sunday && !_yesterdayRowReadOnly)
                {
                    if (_dr.WeekEndRow == null)
                    {
                        // Look-back of seven days, clamped to the calculation start once yesterday
                        // lies on or after it.
                        DateTime datefrom = _dr.LastRow.Day_date.AddDays(-7);
                        if (datefrom < _dr.DriverInfo.Start_calculation && _dr.LastRow.Day_date >= _dr.DriverInfo.Start_calculation)
                        {
                            datefrom = _dr.DriverInfo.Start_calculation;
                        }
                        // Takes the earliest day row of this driver and timezone in that range
                        // before the current week start; if none exists the start row is kept.
                        var activitiesTbl = new Driver_day_activitiesTbl(_dr.LastRow.Connection, " select top 1 * ", " where driverid = " + _dr.LastRow.Driverid.ToString() + "and day_date >= " + EntityRow.ToSQLDateString(datefrom) + "and day_date < " + EntityRow.ToSQLDateString(_dr.WeekStartRow.Day_date) + "and timezone = " + _dr.LastRow.Timezone.ToString() + "order by day_date");
                        if (activitiesTbl.Count > 0)
                        {
                            _dr.WeekStartRow = activitiesTbl[0];
                        }
                        _dr.WeekEndRow = _dr.LastRow;
                    }
                    else if (_dr.WeekEndRow.Day_date < _dr.LastRow.Day_date)
                    {
                        _dr.WeekStartRow = _dr.WeekEndRow;
                        _dr.WeekEndRow = _dr.LastRow;
                    }
                    int supplementToCheck = 0;

                    // Sums supplement minutes dated after the week start and up to the week end;
                    // COALESCE turns an empty sum into 0, so ExecuteScalar does not return DBNull
                    // to the int cast.
                    string queryGetSupplement = string.Format(@"
            	select coalesce(SUM(value_minutes),0) from t_driver_supplement where 
                    type = {0} 
                    and code in (2,3) -- holiday saldokorrektur, saldogutschrift
	            and ix_driver = @driver and date_d >  @from_date and date_d <=  @to_date
            ", 5);
                    using (var command = _dr.LastRow.Connection.CreateCommand())
                    {
                        command.CommandText = queryGetSupplement;
                        command.Parameters.AddWithValue("@driver", _dr.LastRow.Driverid);
                        command.Parameters.AddWithValue("@from_date", _dr.WeekStartRow.Day_date);
                        command.Parameters.AddWithValue("@to_date", _dr.WeekEndRow.Day_date);
                        supplementToCheck = (int)command.ExecuteScalar();
                    }
                    
                    // Each selected category adds the change of its S_ field between the week
                    // start row and yesterday's row.
                    int saldoToCheck = 0;
                    if (AnyRouleFlag(ActionMap.Other))
                    {
                        saldoToCheck += _dr.LastRow.S_other - _dr.WeekStartRow.S_other;
                    }
                    if (AnyRouleFlag(ActionMap.Absence))
                    {
                        // For absence, a drop in vacation saldo counts as positive minutes, plus
                        // the week's supplement minutes.
                        saldoToCheck += -_dr.LastRow.Saldo_vacation + _dr.WeekStartRow.Saldo_vacation + supplementToCheck;
                    }
                    if (AnyRouleFlag(ActionMap.Drive))
                    {
                        saldoToCheck += _dr.LastRow.S_drive - _dr.WeekStartRow.S_drive;
                    }
                    if (AnyRouleFlag(ActionMap.Work))
                    {
                        saldoToCheck += _dr.LastRow.S_work - _dr.WeekStartRow.S_work;
                    }
                    if (AnyRouleFlag(ActionMap.Standby))
                    {
                        saldoToCheck += _dr.LastRow.S_standby - _dr.WeekStartRow.S_standby;
                    }
                    if (AnyRouleFlag(ActionMap.ShortPause))
                    {
                        saldoToCheck += _dr.LastRow.S_short_pause - _dr.WeekStartRow.S_short_pause;
                    }
                    if (AnyRouleFlag(ActionMap.TimaRouleWeek))
                    {
                        saldoToCheck += _dr.LastRow.S_timarouleweek - _dr.WeekStartRow.S_timarouleweek;
                    }
                    // Example: saldo 2700, Mt_from 2400, Mt_to 2640 gives min(2700, 2640) - 2400 =
                    // 240 minutes booked to yesterday.
                    if (saldoToCheck > _rouleData.Mt_from)
                    {
                        int violation = saldoToCheck;
                        if (saldoToCheck > _rouleData.Mt_to)
                        {
                            violation = _rouleData.Mt_to;
                        }
                        violation = violation - _rouleData.Mt_from;
                        int forgivenValue = AddToYesterday(violation);
                        // The message carries the week's total and the change of S_target instead
                        // of clock times.
                        var msg = AddMessage(saldoToCheck, _dr.LastRow.S_target - _dr.WeekStartRow.S_target, violation, forgivenValue, AnyRouleFlag(ActionMap.MoveToYesterday));
                        if (forgivenValue != 0
                            && AnyRouleFlag(ActionMap.ApplyToIntermediateStore))
                        {

                            AddToDayStore(
                                    forgivenValue,
                                    _rouleData,
                                    msg,
                                    saldoToCheck,
                                    _dr.LastRow.S_target - _dr.WeekStartRow.S_target,
                                    violation,
                                    forgivenValue,
                                    AnyRouleFlag(ActionMap.MoveToYesterday)
                                    );
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Counts matching minutes inside a night window in three segments: the edge before the
        /// inner band, the inner band, and the edge after it. BandTime narrows the inner band by 60
        /// minutes at both ends. A window with Mt_from above Mt_to crosses midnight and is measured
        /// in both yesterday's and today's rows. The totals then feed running counters on today's
        /// row and, when allowed, on yesterday's row.
        /// </summary>
        void ActionArgNightWork()
        {
            int bandTime = 0;
            if (AnyRouleFlag(ActionMap.BandTime))
            {
                bandTime = 60;
            }
            int maxSupplement = _rouleData.Mt_limit;
            int pass1H = 0;
            int pass1A = 0;
            int pass2H = 0;
            int pass2A = 0;
            int pass3H = 0;
            int pass3A = 0;
            // Example: Mt_from 1320, Mt_to 360, band 60. Yesterday's segments are 1320..1380,
            // 1380..1740 and 1740..1440; today's are 0..-60, -60..300 and 300..360, so only
            // today's last 60 minutes fall in the after edge.
            if (_rouleData.Mt_from > _rouleData.Mt_to)
            {
                int from = _rouleData.Mt_from + bandTime;
                int to = (_rouleData.Mt_to - bandTime + 1440);
                // If narrowing leaves no inner band, both bounds become the midpoint and the inner
                // segment is empty.
                if (from > to)
                {
                    from = (from + to)/2;
                    to = from;
                }
                if (_dra.Activities.LastdaysRows.Count > 0)
                {
                    // A row stops the loop only when it reaches past the end of all three
                    // segments; rows are taken in time order.
                    foreach (Driver_day_activity_detailRow row in _dra.Activities.LastdaysRows)
                    {
                        // from >= mt_from
                        if (CompareAdd(row, _rouleData.Mt_from, from, ref pass1A) > 0
                            && CompareAdd(row, from, to, ref pass2A) > 0
                            && CompareAdd(row, to, 1440, ref pass3A) > 0)
                        {
                            break;
                        }
                    }
                }
                from =  _rouleData.Mt_from + bandTime - 1440;
                to = _rouleData.Mt_to - bandTime;
                if (from > to)
                {
                    from = (from + to)/2;
                    to = from;
                }
                foreach (Driver_day_activity_detailRow row in _dra.Activities.CurrentdaysRows)
                {
                    if (CompareAdd(row, 0, from, ref pass1H) > 0
                        && CompareAdd(row, from, to, ref pass2H) > 0
                        && CompareAdd(row, to, _rouleData.Mt_to, ref pass3H) > 0)
                    {
                        break;
                    }
                }
            }
            else
            {
                int from = _rouleData.Mt_from + bandTime;
                int to = _rouleData.Mt_to - bandTime;
                if (from > to)
                {
                    from = (from + to)/2;
                    to = from;
                }
                foreach (Driver_day_activity_detailRow row in _dra.Activities.CurrentdaysRows)
                {
                    if (CompareAdd(row, _rouleData.Mt_from, from, ref pass1H) > 0
                        && CompareAdd(row, from, to, ref pass2H) > 0
                        && CompareAdd(row, to, _rouleData.Mt_to, ref pass3H) > 0)
                    {
                        break;
                    }
                }
            }
            // passH collects yesterday's segments and passA today's.
            int passH = pass3A + pass1A + pass2A;
            int passA = pass3H + pass1H + pass2H;
            int pass = passH + passA;
            // A night supplement applies when no minute fell in the inner band and at most one
            // edge segment has minutes.
            bool isNightSupplement = (pass2H + pass2A == 0 && (pass3H + pass3A == 0 || pass1H + pass1A == 0));
            //if already appc-calculated yesterday dont do anything
            if (pass > 0
                && !_yesterdayRowReadOnly 
                && _dr.LastRow.Rule_ctr_type == (short)_rouleData.Type)
            {
                if (!AnyRouleFlag(ActionMap.MoveFromYesterday))
                {
                    // Edge-only minutes go to counter 1 while the running counter 0 is still zero;
                    // anything else goes to counter 0. Every change to yesterday's S_ counter is
                    // also added to today's S_ counter.
                    if (isNightSupplement && _dr.LastRow.S_rule_ctr_0 == 0)
                    {
                        _dr.LastRow.Rule_ctr_1 += passH;
                        _dr.LastRow.S_rule_ctr_1 += passH;
                        _dr.Row.S_rule_ctr_1 += passH;
                    }
                    else
                    {
                        _dr.LastRow.Rule_ctr_0 += passH;
                        _dr.LastRow.S_rule_ctr_0 += passH;
                        _dr.Row.S_rule_ctr_0 += passH;
                    }
                }
                if (AnyRouleFlag(ActionMap.MoveToYesterday))
                {
                    if (isNightSupplement && _dr.LastRow.S_rule_ctr_0 == 0)
                    {
                        if (_dr.LastRow.S_rule_ctr_1 == 0)
                        {
                            AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, pass, 0, true);
                        }
                        _dr.LastRow.Rule_ctr_1 += passA;
                        _dr.LastRow.S_rule_ctr_1 += passA;
                        _dr.Row.S_rule_ctr_1 += passA;
                    }
                    else
                    {
                        if (_dr.LastRow.S_rule_ctr_0 == 0)
                        {
                            // A message marks the first counter-0 minutes, and a second one marks
                            // the night on which counter 2 has reached exactly Mt_limit.
                            AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, pass, 0, true);
                        }
                        else if (_dr.LastRow.S_rule_ctr_2 == maxSupplement)
                        {
                            AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, 0, pass, true);
                        }
                        _dr.LastRow.Rule_ctr_0 += passA;
                        _dr.LastRow.S_rule_ctr_0 += passA;
                        _dr.Row.S_rule_ctr_0 += passA;
                    }
                    // Counter 2 counts nights with minutes; once it passes Mt_limit with counter 0
                    // in use, the night's minutes go to counter 3 scaled by Actionmultiplier *
                    // 100. Example: 90 minutes at 1.25 add 11250.
                    _dr.LastRow.Rule_ctr_2 += 1;
                    _dr.LastRow.S_rule_ctr_2 += 1;
                    _dr.Row.S_rule_ctr_2 += 1;
                    if (_dr.LastRow.S_rule_ctr_0 > 0 && _dr.LastRow.S_rule_ctr_2 > maxSupplement)
                    {
                        _dr.LastRow.Rule_ctr_3 += pass * (int)Math.Round(_rouleData.Actionmultiplier * 100);
                        _dr.LastRow.S_rule_ctr_3 += pass * (int)Math.Round(_rouleData.Actionmultiplier * 100);
                        _dr.Row.S_rule_ctr_3 += pass * (int)Math.Round(_rouleData.Actionmultiplier * 100);
                    }
                    else if (_dr.LastRow.S_rule_ctr_0 > 0)
                    {
                        _dr.LastRow.Rule_ctr_4 += pass;
                        _dr.LastRow.S_rule_ctr_4 += pass;
                        _dr.Row.S_rule_ctr_4 += pass;
                    }
                    else
                    {
                        _dr.LastRow.Rule_ctr_5 += pass;
                        _dr.LastRow.S_rule_ctr_5 += pass;
                        _dr.Row.S_rule_ctr_5 += pass;
                    }
                }
            }
            // On the first day of the year the running counters 0 to 2 of today's row restart at
            // zero, including anything added to them above.
            if (_dr.Row.Day_date.DayOfYear == 1)
            {
                _dr.Row.S_rule_ctr_0 = 0;
                _dr.Row.S_rule_ctr_1 = 0;
                _dr.Row.S_rule_ctr_2 = 0;
            }

            // Recorded so the next day's evaluation can check, through its LastRow, that yesterday
            // came from this rule type.
            _dr.Row.Rule_ctr_type = (short)_rouleData.Type;
            // With MoveFromYesterday, the minutes measured in yesterday's rows are booked on
            // today's row.
            if (AnyRouleFlag(ActionMap.MoveFromYesterday))
            {
                if (isNightSupplement && _dr.Row.S_rule_ctr_0 == 0)
                {
                    _dr.Row.Rule_ctr_1 += passH;
                    _dr.Row.S_rule_ctr_1 += passH;
                }
                else
                {
                    _dr.Row.Rule_ctr_0 += passH;
                    _dr.Row.S_rule_ctr_0 += passH;
                }
            }
            // Today's minutes stay on today's row unless MoveToYesterday sent them to yesterday
            // above.
            if (!AnyRouleFlag(ActionMap.MoveToYesterday))
            {
                if (pass > 0)
                {
                    if (isNightSupplement && _dr.Row.S_rule_ctr_0 == 0)
                    {
                        if (_dr.Row.S_rule_ctr_1 == 0)
                        {
                            AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, pass, 0, false);
                        }
                        _dr.Row.Rule_ctr_1 += passA;
                        _dr.Row.S_rule_ctr_1 += passA;
                    }
                    else
                    {
                        if (_dr.Row.S_rule_ctr_0 == 0)
                        {
                            AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, pass, 0, false);
                        }
                        if (_dr.Row.S_rule_ctr_2 == maxSupplement)
                        {
                            AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, 0, pass, false);
                        }
                        _dr.Row.Rule_ctr_0 += passA;
                        _dr.Row.S_rule_ctr_0 += passA;
                    }
                    _dr.Row.Rule_ctr_2 += 1;
                    _dr.Row.S_rule_ctr_2 += 1;
                    if (_dr.Row.S_rule_ctr_0 > 0 && _dr.Row.S_rule_ctr_2 > maxSupplement)
                    {
                        _dr.Row.Rule_ctr_3 += pass * (int)Math.Round(_rouleData.Actionmultiplier * 100);
                        _dr.Row.S_rule_ctr_3 += pass * (int)Math.Round(_rouleData.Actionmultiplier * 100);
                    }
                    else if (_dr.Row.S_rule_ctr_0 > 0)
                    {
                        _dr.Row.Rule_ctr_4 += pass;
                        _dr.Row.S_rule_ctr_4 += pass;
                    }
                    else
                    {
                        _dr.Row.Rule_ctr_5 += pass;
                        _dr.Row.S_rule_ctr_5 += pass;
                    }
                }
            }
        }
        /// <summary>
        /// Clips a row to from..to and adds the overlap to sum when the row matches the rule's
        /// action. Returns 2 when the row starts at or after to, -1 when it ends at or before from,
        /// 0 when it ends inside and 1 when it runs past to. Callers go on to the next segment only
        /// on a positive result. Example: row 300..500 against 360..720 adds 140 and returns 0.
        /// </summary>
        int CompareAdd(Driver_day_activity_detailRow act, int from, int to, ref int sum)
        {
            if (act.Mt_from >= to)
            {
                return 2;
            }
            else if (act.Mt_to <= from)
            {
                return -1;
            }
            else
            {
                if (ActionFlags.HasActivity(act.Activity, _rouleData.Action))
                {
                    // Overlap is the earlier end minus the later start.
                    sum += (act.Mt_to < to ? act.Mt_to : to) - (act.Mt_from > from ? act.Mt_from : from); ;
                }
                if (act.Mt_to <= to)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }

        int _sumNoStandby;
        /// <summary>
        /// Filled by RouleSum and read by the rule handlers right after that call.
        /// </summary>
        int _sumTot;
        /// <summary>
        /// Sums matching minutes inside Mt_from..Mt_to. With MoveFromYesterday it sums yesterday's
        /// rows only and adds no supplements, returning 0 if yesterday has no rows. Otherwise it
        /// sums today's rows plus the supplement minutes of each selected category, which are added
        /// whole without window clipping. Example: a matching row 300..500 in window 360..720 adds
        /// 140.
        /// </summary>
        int RouleSum()
        {
            _sumNoStandby = 0;
            _sumTot = 0;
            List<Driver_day_activity_detailRow> activities = null;
            if (AnyRouleFlag(ActionMap.MoveFromYesterday))
            {
                if (_dra.Activities.LastdaysRows.Count <= 0)
                {
                    return _sumTot;
                }
                else
                {
                    activities = _dra.Activities.LastdaysRows;
                }
            }
            else
            {
                activities = _dra.Activities.CurrentdaysRows;
                if (AnyRouleFlag(ActionMap.Other))
                {
                    _sumTot += _supplementTime.Other;
                }
                if (AnyRouleFlag(ActionMap.Absence))
                {
                    _sumTot += _supplementTime.Absence;
                }
                if (AnyRouleFlag(ActionMap.OtherUnpaid))
                {
                    _sumTot += _supplementTime.OtherUnpaid;
                }
                if (AnyRouleFlag(ActionMap.AbsenceUnpaid))
                {
                    _sumTot += _supplementTime.AbsenceUnpaid;
                }
            }
            if (activities != null)
            {
                foreach (Driver_day_activity_detailRow actRow in activities)
                {
                    if (ActionFlags.HasActivity(actRow.Activity, _rouleData.Action)
                        && actRow.Mt_from < _rouleData.Mt_to
                        && actRow.Mt_to > _rouleData.Mt_from)
                    {
                        int delta =
                            (actRow.Mt_to < _rouleData.Mt_to ? actRow.Mt_to : _rouleData.Mt_to)
                            - (actRow.Mt_from > _rouleData.Mt_from ? actRow.Mt_from : _rouleData.Mt_from);
                        _sumTot += delta;
                        // The test is on the rule's Standby flag, not on the row, so _sumNoStandby
                        // stays 0 for every rule with Standby set.
                        if (!AnyRouleFlag(ActionMap.Standby))
                        {
                            _sumNoStandby += delta;
                        }
                    }
                }
            }
            return _sumTot;
        }

        /// <summary>
        /// Books value under the move flags and records it. When invertMessageValue is set, the
        /// message and store show the negated value, so negative corrections appear as positive
        /// minutes.
        /// </summary>
        void PerfomAction(int value, bool invertMessageValue)
        {
            int result = AddAction(value);
            // Passing the rule's mask lets the ActionMap overload choose the target row and shift
            // the window by a day when a move flag is set.
            var msg = AddMessage(_rouleData.Mt_from, _rouleData.Mt_to, invertMessageValue ? -value : value, result, _rouleData.Actionmasked);
            if (result != 0
                && AnyRouleFlag(ActionMap.ApplyToIntermediateStore))
            {
                AddToDayStore(
                   result,
                   _rouleData,
                   msg,
                   _rouleData.Mt_from,
                   _rouleData.Mt_to,
                   invertMessageValue ? -value : value,
                   result,
                   AnyRouleFlag(ActionMap.MoveToYesterday)
                   );
            }
        }
        /// <summary>
        /// Adds a message only when the rule has Alert set, otherwise returns null. With
        /// MoveToYesterday and a writable yesterday, times move 1440 forward onto yesterday's row;
        /// with MoveFromYesterday, 1440 back on today's row. A read-only yesterday without
        /// MoveFromYesterday leaves the times unchanged on today's row.
        /// </summary>
        Driver_day_messageRow AddMessage(int from, int to, int value1, int value2, ActionMap move)
        {
            if (AnyRouleFlag(ActionMap.Alert))
            {
                if (ActionFlags.AnyFlagSet(move, ActionMap.MoveToYesterday) && !_yesterdayRowReadOnly)
                {
                    return AddMessage(from + 24 * 60, to + 24 * 60, value1, value2, _dr.LastRow);
                }
                else if (ActionFlags.AnyFlagSet(move, ActionMap.MoveFromYesterday))
                {
                    return AddMessage(from - 24 * 60, to - 24 * 60, value1, value2, _dr.Row);
                }
                else
                {
                    return AddMessage(from, to, value1, value2, _dr.Row);
                }
            }
            return null;
        }
        /// <summary>
        /// Same Alert gate, but times are used as given; callers pass them already in the frame of
        /// the chosen row.
        /// </summary>
        Driver_day_messageRow AddMessage(int from, int to, int value1, int value2, bool toYesterday)
        {
            if (AnyRouleFlag(ActionMap.Alert))
            {
                if (toYesterday && !_yesterdayRowReadOnly)
                {
                    return AddMessage(from, to, value1, value2, _dr.LastRow);
                }
                else
                {
                    return AddMessage(from, to, value1, value2, _dr.Row);
                }
            }
            return null;
        }
        /// <summary>
        /// Warn and Info flags mark the target row even when no message table is set; the message
        /// itself goes through AddOrUpdateMsg keyed by the row's driver, date and timezone and the
        /// rule id.
        /// </summary>
        Driver_day_messageRow AddMessage(int from, int to, int value1, int value2, Driver_day_activitieRow row)
        {
            if (AnyRouleFlag(ActionMap.Warn))
            {
                row.Info |= ActionInfoFlag.Warn;
            }
            if (AnyRouleFlag(ActionMap.Info))
            {
                row.Info |= ActionInfoFlag.Info;
            }
            if (_messages != null && row != null)
            {
                return _messages.AddOrUpdateMsg(row.Driverid, row.Day_date, row.Timezone, _rouleData.Id, from, to, value1, value2);
            }
            return null;
        }
        void RemoveMessage(Driver_day_messageRow msg)
        {
            _messages.Remove(msg);
        }

        //wrap add actions in a method where move is used
        int AddAction(int value)
        {

            // Routes a booking by the move flags: none books on today's row, MoveFromYesterday
            // books today and removes from yesterday, MoveToYesterday books yesterday and removes
            // from today. A zero value or both flags at once books nothing and returns 0.
            if (value == 0)
            {
                return 0;
            }
            if (AllRouleFlags(ActionMap.MoveFromYesterday | ActionMap.MoveToYesterday))
            {
                return 0;
            }
            int addResult = 0;
            if (AnyRouleFlag(ActionMap.MoveFromYesterday))
            {
                // When yesterday is read-only, today's booking still happens but nothing is taken
                // from either row.
                addResult = AddAction(value, _dr.Row);
                if (!_yesterdayRowReadOnly)
                {
                    RemoveFromTimaroule(value, _dr.LastRow);
                    if (_saldo_start != _dr.Row.Day_date)
                    {
                        // Off the saldo start day, today's running Timaroule fields are also
                        // reduced; the daily fields keep the booked value.
                        RemoveFromTimaroule(value, _dr.Row, true);
                    }
            } }
            else if (AnyRouleFlag(ActionMap.MoveToYesterday))
            {
                // The result stays 0 when yesterday is read-only, although today's row is still
                // reduced.
                addResult = 0;
                if (!_yesterdayRowReadOnly)
                {
                    addResult = AddAction(value, _dr.LastRow);
                }
                RemoveFromTimaroule(value, _dr.Row);
                if (_saldo_start != _dr.Row.Day_date)
                {
                    // Off the saldo start day, the running fields of today's row get the value
                    // back, so only the daily fields lose it.
                    AddAction(value, _dr.Row, true);
                }

            }
            else
            {
                addResult = AddAction(value, _dr.Row);
            }
            return addResult;
        }

        /// <summary>
        /// Books value on yesterday's row and its running fields on today's row, returning
        /// yesterday's result. When yesterday is read-only it returns value unchanged, and on the
        /// saldo start day it books nothing and returns 0.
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
        /// Reverses a booking on row, but only under ApplyToTimaRoule and with the raw value,
        /// without Actionmultiplier. onlySaldoValues leaves the daily Timaroule fields untouched.
        /// </summary>
        void RemoveFromTimaroule(int value, Driver_day_activitieRow row, bool onlySaldoValues = false)
        {
            if (AnyRouleFlag(ActionMap.ApplyToTimaRoule))
            {

                if (value < 0)
                {
                    // A negative value raises TimaCorrection by its size, the opposite of what a
                    // negative booking does in AddAction.
                    _supplementTime.TimaCorrection -= value;
                }
                if (!onlySaldoValues)
                {
                    row.Timaroule -= value;
                    if (AnyRouleFlag(ActionMap.ApplyToTimaRouleWeek))
                    {
                        row.Timarouleweek -= value;
                    }
                }
                row.S_timaroule -= value;
                row.Saldo -= value;
                row.Saldo_standby -= value;
                if (AnyRouleFlag(ActionMap.ApplyToTimaRouleWeek))
                {

                    row.S_timarouleweek -= value;
                }
            }
        }

        /// <summary>
        /// Adds value to row through two independent multipliers. Countermultiplier adds value *
        /// multiplier to the report columns named after Idcounter, skipping any that do not exist.
        /// Actionmultiplier gives the rounded amount added to each field group selected by the
        /// mask. The result is the amount from the last applicable group; it is 0 when no group
        /// applies or Actionmultiplier is zero, even if report columns changed.
        /// </summary>
        int AddAction(int value, Driver_day_activitieRow row, bool onlySaldoValues = false)
        {
            if (value == 0)
            {
                return 0;
            }
            if (_rouleData.Countermultiplier != 0.0)
            {
                double val = value * _rouleData.Countermultiplier;
                // A null cell counts as 0.0 through EntityRow.Def.
                int colIx = row.Row.Table.Columns.IndexOf("S_report_" + _rouleData.Idcounter.ToString());
                if (colIx > -1)
                {
                    row.Row[colIx] = EntityRow.Def(row.Row[colIx], 0.0) + val;
                }
                if (!onlySaldoValues)
                {
                    colIx = row.Row.Table.Columns.IndexOf("Report_" + _rouleData.Idcounter.ToString());
                    if (colIx > -1)
                    {
                        row.Row[colIx] = EntityRow.Def(row.Row[colIx], 0.0) + val;
                    }
                }
            }
            if (_rouleData.Actionmultiplier != 0.0)
            {
                int result = 0;
                // decimal.Round rounds halves to even: value 45 at 0.5 gives 22.5, which becomes
                // 22.
                int sal = (int)decimal.Round(value * (decimal)_rouleData.Actionmultiplier);
                int val = sal;
                // Saldo-only mode leaves daily fields at +0 while running fields still get sal;
                // the result is then 0 except in the ApplyToSaldo branch.
                if (onlySaldoValues)
                {
                    val = 0;
                }
                if (AnyRouleFlag(ActionMap.ApplyToTimaRoule))
                {
                    result = val;
                    // Negative bookings also reduce TimaCorrection.
                    if (result < 0)
                    {
                        _supplementTime.TimaCorrection += result;
                    }
                    row.Timaroule += val;
                    row.S_timaroule += sal;
                    row.Saldo += sal;
                    row.Saldo_standby += sal;
                    if (AnyRouleFlag(ActionMap.ApplyToTimaRouleWeek))
                    {
                        row.Timarouleweek += val;
                        row.S_timarouleweek += sal;
                    }
                }
                if (AnyRouleFlag(ActionMap.ApplyToTarget))
                {
                    result = val;
                    row.Target += val;
                    row.S_target += sal;
                }
                if (AnyRouleFlag(ActionMap.ApplyToSaldoVacation))
                {
                    result = val;
                    row.Vacation += val;
                    row.Saldo_vacation += sal;
                }
                // ApplyToTimaRoule already adds to Saldo, so this branch runs only without it,
                // avoiding a second addition.
                if (AnyRouleFlag(ActionMap.ApplyToSaldo) && !AnyRouleFlag(ActionMap.ApplyToTimaRoule))
                {
                    result = sal;
                    row.Saldo += result;
                }
                if (AnyRouleFlag(ActionMap.ApplyToSaldoStandby))
                {

                    result = val;
                    row.Saldo_standby += val;
                }
                return result;
            }
            return 0;
        }
        /// <summary>
        /// True when at least one bit of mask is set in the rule's Actionmasked.
        /// </summary>
        bool AnyRouleFlag(ActionMap mask)
        {
            return ActionFlags.AnyFlagSet(_rouleData.Actionmasked, mask);
        }
        /// <summary>
        /// True only when every bit of mask is set; AddAction uses it to detect both move flags at
        /// once.
        /// </summary>
        bool AllRouleFlags(ActionMap mask)
        {
            return ActionFlags.AllFlagSet(_rouleData.Actionmasked, mask);
        }
        /// <summary>
        /// Filled by PerfomAction, PauseIsWork, MaxConsecutivePause and WeekWork when
        /// ApplyToIntermediateStore is set, and always by ActionMinWorkRestStoreCorrection, which
        /// is also the only reader.
        /// </summary>
        List<RuleResult> ResultDayStore = new List<RuleResult>();
        /// <summary>
        /// Records a result together with its message so that a later conflict can remove both.
        /// </summary>
        RuleResult AddToDayStore(int correction,
            TimaDriverDayRouleRow sourceRule, Driver_day_messageRow msg, int from, int to, int value1, int value2,
            bool moveToYesterday)
        {
            RuleResult result = new RuleResult(
                correction, sourceRule, msg, from, to, value1, value2, moveToYesterday);

            ResultDayStore.Add(result);
            return result;
        }

        /// <summary>
        /// Removes the entry's message first when it has one, then returns whether the entry was in
        /// the store.
        /// </summary>
        bool RemoveFromDayStore(RuleResult res)
        {
            if (res.Message != null)
            {
                RemoveMessage(res.Message);
            }
            return ResultDayStore.Remove(res);
        }
    }
}
