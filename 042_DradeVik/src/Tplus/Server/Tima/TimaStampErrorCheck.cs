/*
 * Measures the gap between a driver's previous event and the current time against configured Tima
 * rules and records warning or abort messages for a driver day row. Init must run once per day to
 * set the row, the message table and the UTC day start, and to clear earlier rules. AddRules and
 * AddNextDayRules must come after Init, because clock-time limits are computed from that day
 * start. CheckAndLog then tests a gap against duration limits and fixed clock instants, writing
 * messages through SetMessage and returning true when an abort limit is reached. The overlap
 * methods use the overlap rule and OverlapHandling. Before any Init there is no row, so no message
 * is written and only the abort duration decides the result.
 */
using System;
using System.Linq;
using DradeVik.Tplus;
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Entities;

namespace Tplus.Server.Tima
{
    /// <summary>
    /// For checking if we have tach event in the tima interval and also logging of errors, 
    /// it's more easy from type of error and checking if we have code for this error to have error rules at hand
    /// </summary>
    class TimaStampErrorCheck
    {
        TimaDriverDayRouleRow _durationAbortRule;
        TimaDriverDayRouleRow _durationNextDayAbortRule;
        TimaDriverDayRouleRow _durationWarnRule;
        TimaDriverDayRouleRow _durationNextDayWarnRule;

        /// <summary>
        /// Without an abort rule, a gap of 1380 minutes (23 hours) still counts as an abort; Init
        /// restores this value.
        /// </summary>
        TimeSpan _durationAbort = TimeSpan.FromMinutes(1380);
        TimeSpan _durationNextDayAbort = TimeSpan.FromMinutes(1380);
        /// <summary>
        /// A null warning duration disables that warning check.
        /// </summary>
        TimeSpan? _durationWarn;
        TimeSpan? _durationNextDayWarn;

        TimaDriverDayRouleRow _atTimeAbortRule;
        TimaDriverDayRouleRow _atTimeNextDayAbortRule;
        TimaDriverDayRouleRow _atTimeWarnRule;
        TimaDriverDayRouleRow _atTimeNextDayWarnRule;

        /// <summary>
        /// These are UTC instants: the day start plus the rule's minutes, with another 1440 minutes
        /// for the next-day ones.
        /// </summary>
        DateTime? _atTimeAbort;
        DateTime? _atTimeNextDayAbort;
        DateTime? _atTimeWarn;
        DateTime? _atTimeNextDayWarn;
        TimaDriverDayRouleRow _overlapRule;

        Driver_day_activitieRow _row;
        DBTimeZone _dbtz;

        Driver_day_messagesTbl _messages;
        /// <summary>
        /// The UTC instant of the row's day start; ToMt measures minutes from here.
        /// </summary>
        DateTime _utcTimeAtDayStart;

        internal TimaStampErrorCheck(DBTimeZone dbtz)
        {
            _dbtz = dbtz;
        }

        //Initializes stamperror check for another day
        internal void Init(Driver_day_activitieRow row, Driver_day_messagesTbl messages)
        {
            _row = row;
            _messages = messages;
            // The day start is converted from the row's time zone before any rule is added,
            // because AddRules and AddNextDayRules compute clock-time limits from it.
            _utcTimeAtDayStart = _dbtz.TzToUtc(row.Day_date);

            // Clears the rules so none carry over from the previous day.
            _durationAbortRule = null;
            _durationNextDayAbortRule = null;
            _durationWarnRule = null;
            _durationNextDayWarnRule = null;
            _durationAbort = TimeSpan.FromMinutes(1380);
            _durationNextDayAbort = TimeSpan.FromMinutes(1380);
            _durationWarn = null;
            _durationNextDayWarn = null;

            _atTimeAbortRule = null;
            _atTimeNextDayAbortRule = null;
            _atTimeWarnRule = null;
            _atTimeNextDayWarnRule = null;
            _atTimeAbort = null;
            _atTimeNextDayAbort = null;
            _atTimeWarn = null;
            _atTimeNextDayWarn = null;
            _overlapRule = null;
        }
        
        internal TimaOverlapHandling OverlapHandling
        {
            get;
            set;
        }

        internal void AddRules(TimaDriverDayRoulesTbl rules)
        {
            foreach (TimaDriverDayRouleRow r in rules)
            {
                // Rules without the Alert flag are ignored. A later rule of the same kind and mode
                // replaces an earlier one.
                if (!ActionFlags.AnyFlagSet(r.Action, ActionMap.Alert))
                    continue;

                if (r.Type == TimaRouleTypes.StampError)
                {
                    // With ApplyToTimaRoule the rule is an abort limit; without it, only a
                    // warning.
                    if (ActionFlags.AnyFlagSet(r.Action, ActionMap.ApplyToTimaRoule))
                    {
                        _durationAbortRule = r;
                        _durationAbort = TimeSpan.FromMinutes(r.Mt_limit);
                    }
                    else
                    {
                        _durationWarnRule = r;
                        _durationWarn = TimeSpan.FromMinutes(r.Mt_limit);
                    }
                }

                if (r.Type == TimaRouleTypes.StampErrorTime)
                {
                    if (ActionFlags.AnyFlagSet(r.Action, ActionMap.ApplyToTimaRoule))
                    {
                        _atTimeAbortRule = r;
                        // Mt_from counts minutes from the day start, e.g. 600 gives the day start
                        // plus 10 hours in UTC.
                        _atTimeAbort = _utcTimeAtDayStart.AddMinutes(r.Mt_from);
                    }
                    else
                    {
                        _atTimeWarnRule = r;
                        _atTimeWarn = _utcTimeAtDayStart.AddMinutes(r.Mt_from);
                    }
                }
                // Only the overlap rule is stored; LogOverlap uses it.
                if(r.Type == TimaRouleTypes.Overlap)
                {
                    _overlapRule = r;
                }
            }
        }

        internal void AddNextDayRules(TimaDriverDayRoulesTbl rules)
        {
            foreach (TimaDriverDayRouleRow r in rules)
            {
                if (!ActionFlags.AnyFlagSet(r.Action, ActionMap.Alert))
                    continue;
                if (r.Type == TimaRouleTypes.StampError)
                {
                    if (ActionFlags.AnyFlagSet(r.Action, ActionMap.ApplyToTimaRoule))
                    {
                        _durationNextDayAbortRule = r;
                        _durationNextDayAbort = TimeSpan.FromMinutes(r.Mt_limit);
                    }
                    else
                    {
                        _durationNextDayWarnRule = r;
                        _durationNextDayWarn = TimeSpan.FromMinutes(r.Mt_limit);
                    }
                }

                if (r.Type == TimaRouleTypes.StampErrorTime)
                {
                    if (ActionFlags.AnyFlagSet(r.Action, ActionMap.ApplyToTimaRoule))
                    {
                        _atTimeNextDayAbortRule = r;
                        // Shifted one day ahead, e.g. Mt_from 300 gives the day start plus 29
                        // hours; duration limits are not shifted.
                        _atTimeNextDayAbort = _utcTimeAtDayStart.AddMinutes(r.Mt_from + 1440);
                    }
                    else
                    {
                        _atTimeNextDayWarnRule = r;
                        _atTimeNextDayWarn = _utcTimeAtDayStart.AddMinutes(r.Mt_from + 1440);
                    }
                }
            }
        }

        //returns false if no errors
        internal bool CheckAndLog(DateTime previousEventTime, DateTime currentTime)
        {
            // Minutes from the day start to the previous event; this can be negative or exceed
            // 1440 for times outside the day.
            int mt = ToMt(previousEventTime);
            var duration = currentTime - previousEventTime;

            // Without a row, only the abort duration decides and nothing is logged.
            if (_row == null)
                return duration >= _durationAbort;

            TimaDriverDayRouleRow rule;
            bool res = false;
            // Warnings write messages but never change the result; aborts set it to true even when
            // no rule is loaded.
            if (_durationWarn != null && duration >= _durationWarn)
            {
                rule = _durationWarnRule;
                if (rule != null)
                    SetMessage(_row, rule, mt, mt + rule.Mt_limit, mt, 0);
            }
            if (_durationNextDayWarn != null && duration >= _durationNextDayWarn)
            {
                rule = _durationNextDayWarnRule;
                if (rule != null)
                    SetMessage(_row, rule, mt, mt + rule.Mt_limit, mt, 0);
            }
            // For example, previous 20:00 and current 19:30 the next day give 23.5 hours, which
            // reaches the 23-hour default.
            if (duration >= _durationAbort)
            {
                rule = _durationAbortRule;
                if (rule != null)
                    SetMessage(_row, rule, mt, mt + rule.Mt_limit, mt, mt);
                res = true;
            }
            
            // The next-day abort also needs the current time to be past the end of the day.
            if (duration >= _durationNextDayAbort && currentTime > this._utcTimeAtDayStart.AddDays(1))
            {
                rule = _durationNextDayAbortRule;
                if (rule != null)
                    SetMessage(_row, rule, mt, mt + rule.Mt_limit, mt, mt);
                res = true;
            }

            // A clock-time limit triggers when the interval spans the instant, both ends included,
            // e.g. previous 09:50 and current 10:05 around a 10:00 limit.
            if (_atTimeWarn != null && (previousEventTime <= _atTimeWarn.Value) && (currentTime >= _atTimeWarn.Value))
            {
                rule = _atTimeWarnRule;
                if (rule != null)
                    SetMessage(_row, rule, mt, mt + rule.Mt_from, rule.Mt_from, 0);
            }
            if (_atTimeNextDayWarn != null && (previousEventTime <= _atTimeNextDayWarn.Value) && (currentTime >= _atTimeNextDayWarn.Value))
            {
                rule = _atTimeNextDayWarnRule;
                if (rule != null)
                    SetMessage(_row, rule, mt, mt + rule.Mt_from, rule.Mt_from + 1440, 0);
            }

            if (_atTimeAbort != null && (previousEventTime <= _atTimeAbort.Value) && (currentTime >= _atTimeAbort.Value))
            {
                rule = _atTimeAbortRule;
                if (rule != null)
                    SetMessage(_row, rule, mt, mt + rule.Mt_from, rule.Mt_from, mt);
                res = true;
            }
            if (_atTimeNextDayAbort != null && (previousEventTime <= _atTimeNextDayAbort.Value) && (currentTime >= _atTimeNextDayAbort.Value))
            {
                rule = _atTimeNextDayAbortRule;
                if (rule != null)
                    SetMessage(_row, rule, mt, mt + rule.Mt_from, rule.Mt_from + 1440, mt);
                res = true;
            }

            return res;
        }

        private void SetMessage(Driver_day_activitieRow row, TimaDriverDayRouleRow rule, int mt_from, int mt_to, int mt_value1, int mt_value2)
        {
            // Adds the rule's Warn and Info flags to the row before the message is added or
            // updated, keyed on driver, day, time zone and rule id.
            if (ActionFlags.AnyFlagSet(rule.Action, ActionMap.Warn))
                row.Info |= ActionInfoFlag.Warn;
            if (ActionFlags.AnyFlagSet(rule.Action, ActionMap.Info))
                row.Info |= ActionInfoFlag.Info;

            _messages.AddOrUpdateMsg(row.Driverid, row.Day_date, row.Timezone, rule.Id, mt_from, mt_to, mt_value1, mt_value2);
        }

        private int ToMt(DateTime time)
        {
            // The cast truncates toward zero, e.g. 90.9 minutes gives 90 and -0.5 gives 0.
            return (int)(time - _utcTimeAtDayStart).TotalMinutes;
        }

        /// <summary>
        /// Logs and returns true only when the handling mode is ResetTimaWork (the caller then ends the Tima work); without an overlap rule
        /// nothing is written, yet true is still returned.
        /// </summary>
        internal bool CheckAndLogOverlap(DateTime current)
        {
            // With no row, no overlap is logged and false is returned.
            if (_row == null)
                return false;
            if (this.OverlapHandling == TimaOverlapHandling.ResetTimaWork)
            {
                LogOverlap(current);
                return true;
            }
            return false;
        }

        internal void LogOverlap(DateTime current)
        {
            // Also callable directly; it does nothing without a row or an overlap rule, and
            // otherwise logs a zero-length interval at the current minute.
            if (_row == null || _overlapRule == null)
                return;
            int mt = ToMt(current);
            SetMessage(_row, _overlapRule, mt, mt, mt, 0);
        }

    }
}
