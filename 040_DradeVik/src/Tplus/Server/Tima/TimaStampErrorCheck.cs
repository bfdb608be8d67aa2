/*
 * Checks the gap between two consecutive events of a driver's day against duration and at-time
 * limit rules, records a message for each rule that fires, and tells the caller whether to abort.
 * A caller passes the time zone once, then for each day calls Init with the day row and message
 * table. Init converts the local day start to UTC and resets every limit. AddRules and
 * AddNextDayRules must follow Init, because at-time limits are offsets from that UTC start.
 * CheckAndLog and LogOverlap write messages and row flags through SetMessage; until Init has set a
 * row, CheckAndLog only tests the default abort duration.
 */
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Server;
using System;

namespace Tplus.Server.Tima
{
    class TimaStampErrorCheck
    {
        /// <summary>
        /// The default abort duration is 24 h minus 1 h, which is 23 hours (1380 minutes). Init
        /// restores the same default, and a DurationLimit abort rule replaces it.
        /// </summary>
        TimeSpan _durationAbort = TimeSpan.FromMinutes(24*60 - 1*60);
        TimeSpan _durationNextDayAbort = TimeSpan.FromMinutes(24 * 60 - 1 * 60);
        /// <summary>
        /// These hold the rules behind each limit so that SetMessage can use their Id and action
        /// flags. An abort limit can be set while its rule stays null, and then it aborts without
        /// writing a message.
        /// </summary>
        TimaDriverDayRouleRow _durationAbortRule;
        TimaDriverDayRouleRow _durationNextDayAbortRule;
        TimaDriverDayRouleRow _durationWarnRule;
        TimaDriverDayRouleRow _durationNextDayWarnRule;
        /// <summary>
        /// Warn limits stay null until a warn rule is loaded, so without such a rule no duration
        /// warning is checked.
        /// </summary>
        TimeSpan? _durationWarn;
        TimeSpan? _durationNextDayWarn;

        TimaDriverDayRouleRow _atTimeAbortRule;
        TimaDriverDayRouleRow _atTimeNextDayAbortRule;
        TimaDriverDayRouleRow _atTimeWarnRule;
        TimaDriverDayRouleRow _atTimeNextDayWarnRule;
        /// <summary>
        /// At-time limits are absolute UTC instants: the day start plus the rule's Mt_from minutes,
        /// with 1440 more minutes for next-day rules.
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
        /// UTC instant of the row's local day start; every mt minute value in this class is an
        /// offset from it.
        /// </summary>
        DateTime _utcTimeAtDayStart;

        internal TimaStampErrorCheck(DBTimeZone dbtz)
        {
            _dbtz = dbtz;
        }

        /// <summary>
        /// Resets every rule and limit so one instance can be reused across rows. OverlapHandling
        /// is not reset here.
        /// </summary>
        internal void Init(Driver_day_activitieRow row, Driver_day_messagesTbl messages)
        {
            _row = row;
            _messages = messages;
            _utcTimeAtDayStart = _dbtz.TzToUtc(row.Day_date);

            _durationAbortRule = null;
            _durationNextDayAbortRule = null;
            _durationWarnRule = null;
            _durationNextDayWarnRule = null;
            _durationAbort = TimeSpan.FromMinutes(24 * 60 - 1 * 60);
            _durationNextDayAbort = TimeSpan.FromMinutes(24 * 60 - 1 * 60);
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

        internal TimaOverlapHandling OverlapHandling { get; set; }

        /// <summary>
        /// Only rules whose Action carries an abort or warn flag are used. A rule with the Abort
        /// flag fills the abort slot for its type, and any other rule fills the warn slot; a later
        /// rule for the same slot overwrites an earlier one. Example: a DurationLimit abort rule
        /// with Mt_limit 600 sets _durationAbort to 10 hours.
        /// </summary>
        internal void AddRules(TimaDriverDayRoulesTbl rules)
        {
            foreach (var rule in rules)
            {
                if (ActionFlags.AnyFlagSet(rule.Action, ActionMap.AbortWarn))
                {
                    if (rule.Type == TimaRouleTypes.DurationLimit)
                    {
                        if (ActionFlags.AnyFlagSet(rule.Action, ActionMap.Abort))
                        {
                            _durationAbortRule = rule;
                            _durationAbort = TimeSpan.FromMinutes(rule.Mt_limit);
                        }
                        else
                        {
                            _durationWarnRule = rule;
                            _durationWarn = TimeSpan.FromMinutes(rule.Mt_limit);
                        }
                    }

                    if (rule.Type == TimaRouleTypes.AtTimeLimit)
                    {
                        if (ActionFlags.AnyFlagSet(rule.Action, ActionMap.Abort))
                        {
                            _atTimeAbortRule = rule;
                            _atTimeAbort = _utcTimeAtDayStart.AddMinutes(rule.Mt_from);
                        }
                        else
                        {
                            _atTimeWarnRule = rule;
                            _atTimeWarn = _utcTimeAtDayStart.AddMinutes(rule.Mt_from);
                        }
                    }

                    // NoOverlap rules set no limit; they only supply the rule that LogOverlap
                    // writes.
                    if (rule.Type == TimaRouleTypes.NoOverlap)
                    {
                        _overlapRule = rule;
                    }
                }
            }
        }

        /// <summary>
        /// Works like AddRules but for the following day's rules: it ignores NoOverlap rules and
        /// shifts at-time limits by 1440 minutes, while duration limits are not shifted. Example:
        /// Mt_from 120 yields the day start plus 26 hours.
        /// </summary>
        internal void AddNextDayRules(TimaDriverDayRoulesTbl rules)
        {
            foreach (var rule in rules)
            {
                if (ActionFlags.AnyFlagSet(rule.Action, ActionMap.AbortWarn))
                {
                    if (rule.Type == TimaRouleTypes.DurationLimit)
                    {
                        if (ActionFlags.AnyFlagSet(rule.Action, ActionMap.Abort))
                        {
                            _durationNextDayAbortRule = rule;
                            _durationNextDayAbort = TimeSpan.FromMinutes(rule.Mt_limit);
                        }
                        else
                        {
                            _durationNextDayWarnRule = rule;
                            _durationNextDayWarn = TimeSpan.FromMinutes(rule.Mt_limit);
                        }
                    }

                    if (rule.Type == TimaRouleTypes.AtTimeLimit)
                    {
                        if (ActionFlags.AnyFlagSet(rule.Action, ActionMap.Abort))
                        {
                            _atTimeNextDayAbortRule = rule;
                            _atTimeNextDayAbort = _utcTimeAtDayStart.AddMinutes(rule.Mt_from + 1440);
                        }
                        else
                        {
                            _atTimeNextDayWarnRule = rule;
                            _atTimeNextDayWarn = _utcTimeAtDayStart.AddMinutes(rule.Mt_from + 1440);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if any abort limit is reached. Duration checks compare the gap with each
        /// limit. At-time checks fire when the limit instant lies within previousEventTime to
        /// currentTime, both ends included. Every check runs, so one gap can log several messages.
        /// </summary>
        internal bool CheckAndLog(DateTime previousEventTime, DateTime currentTime)
        {
            // Minute offset of the previous event from the day start, used as the start of each
            // message. Example: an event 8 h 30 min after day start gives 510.
            int mt_from = ToMt(previousEventTime);
            TimeSpan timeSinceLastEvent = currentTime - previousEventTime;

            // _row is set only by Init; without it, no message can be written.
            if(_row == null)
            {
                //inactive mode
                return timeSinceLastEvent >= _durationAbort;
            }

            bool abort = false;
            TimaDriverDayRouleRow rule;

            if (_durationWarn.HasValue && timeSinceLastEvent >= _durationWarn.Value)
            {
                rule = _durationWarnRule;
                if (rule != null)
                    SetMessage(_row, rule, mt_from, mt_from + rule.Mt_limit, mt_from, 0);
            }

            if (_durationNextDayWarn.HasValue && timeSinceLastEvent >= _durationNextDayWarn.Value)
            {
                rule = _durationNextDayWarnRule;
                if (rule != null)
                    SetMessage(_row, rule, mt_from, mt_from + rule.Mt_limit, mt_from, 0);
            }

            // The abort duration always has a value (23 hours by default), so a long enough gap
            // aborts even with no abort rule; in that case no message is written.
            if (timeSinceLastEvent >= _durationAbort)
            {
                rule = _durationAbortRule;
                if (rule != null)
                    SetMessage(_row, rule, mt_from, mt_from + rule.Mt_limit, mt_from, mt_from);
                abort = true;
            }

            // The next-day abort duration applies only once currentTime is past the day start plus
            // 24 hours.
            if (timeSinceLastEvent >= _durationNextDayAbort && currentTime > _utcTimeAtDayStart.AddDays(1))
            {
                rule = _durationNextDayAbortRule;
                if (rule != null)
                    SetMessage(_row, rule, mt_from, mt_from + rule.Mt_limit, mt_from, mt_from);
                abort = true;
            }

            // Example: with Mt_from 1200, the warn instant is 20 h after day start; events at 19 h
            // 50 and 20 h 10 cross it and log a message.
            if (_atTimeWarn.HasValue && previousEventTime <= _atTimeWarn.Value && currentTime >= _atTimeWarn.Value)
            {
                rule = _atTimeWarnRule;
                if (rule != null)
                    SetMessage(_row, rule, mt_from, mt_from + rule.Mt_from, rule.Mt_from, 0);
            }

            if (_atTimeNextDayWarn.HasValue && previousEventTime <= _atTimeNextDayWarn.Value && currentTime >= _atTimeNextDayWarn.Value)
            {
                rule = _atTimeNextDayWarnRule;
                if (rule != null)
                    SetMessage(_row, rule, mt_from, mt_from + rule.Mt_from, rule.Mt_from + 1440, 0);
            }

            // Abort messages pass mt_from as their second value, while warn messages pass 0.
            if (_atTimeAbort.HasValue && previousEventTime <= _atTimeAbort.Value && currentTime >= _atTimeAbort.Value)
            {
                rule = _atTimeAbortRule;
                if (rule != null)
                    SetMessage(_row, rule, mt_from, mt_from + rule.Mt_from, rule.Mt_from, mt_from);
                abort = true;
            }

            if (_atTimeNextDayAbort.HasValue && previousEventTime <= _atTimeNextDayAbort.Value && currentTime >= _atTimeNextDayAbort.Value)
            {
                rule = _atTimeNextDayAbortRule;
                if (rule != null)
                    SetMessage(_row, rule, mt_from, mt_from + rule.Mt_from, rule.Mt_from + 1440, mt_from);
                abort = true;
            }

            return abort;
        }

        /// <summary>
        /// Sets the blue-color and notify-permitted bits on the row's Info according to the rule's
        /// action flags. It then passes the driver, day, time zone, rule Id and the four minute
        /// values to the message table's AddOrUpdateMsg.
        /// </summary>
        private void SetMessage(Driver_day_activitieRow row, TimaDriverDayRouleRow rule, int mt_from, int mt_to, int mt_value1, int mt_value2)
        {
            if (ActionFlags.AnyFlagSet(rule.Action, ActionMap.SetBlueColor))
            {
                row.Info |= ActionInfoFlag.TimaBlueColor;
            }

            if (ActionFlags.AnyFlagSet(rule.Action, ActionMap.NotifyPermitted))
            {
                row.Info |= ActionInfoFlag.TimaNotifyPermitted;
            }

            _messages.AddOrUpdateMsg(row.Driverid, row.Day_date, row.Timezone, rule.Id, mt_from, mt_to, mt_value1, mt_value2);
        }

        /// <summary>
        /// The cast truncates toward zero, so 90.9 minutes after day start gives 90; times before
        /// the day start give negative values.
        /// </summary>
        private int ToMt(DateTime time)
        {
            return (int)(time - _utcTimeAtDayStart).TotalMinutes;
        }

        /// <summary>
        /// Logs the overlap and returns true only under AllowOverlapWoCountingTowardsWorkTime. With
        /// no row, or under any other handling, it returns false without logging.
        /// </summary>
        internal bool CheckAndLogOverlap(DateTime current)
        {
            if(_row == null)
            {
                return false;
            }

            if (OverlapHandling == TimaOverlapHandling.AllowOverlapWoCountingTowardsWorkTime)
            {
                LogOverlap(current);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes a zero-length message at the given instant using the NoOverlap rule. Does nothing
        /// without a row or without such a rule.
        /// </summary>
        internal void LogOverlap(DateTime current)
        {
            if (_row == null || _overlapRule == null)
            {
                return;
            }

            int mt_from = ToMt(current);

            SetMessage(_row, _overlapRule, mt_from, mt_from, mt_from, 0);
        }
    }
}
