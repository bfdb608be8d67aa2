using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Server;

namespace DradeVik.Tplus.Tima
{
    /// <summary>
    /// The Tima (time management) day rules of one driver, as the saldo calculation walks the days. The driver's time
    /// model (t_drivers.id_timamodel, else the group's: inh_id_timamodel of v_drivers_tree) gives for a day the schedule
    /// valid on it, the schedule's week and of that week the day template of the weekday (or the driver's day exception
    /// for the date) and the global day (or the driver's global exception). The rules of both days, with the driver's
    /// rule exceptions of the date, run through TimaRoule over today's row (Row) and yesterday's (LastRow).
    /// </summary>
    class TimaDriverRoules
    {
        SqlConnection _sqlc;
        long _ixDriver;
        long _idTimamodel;

        DriverActivity _dra;
        int _timezone;
        DateTime _saldoStart;
        bool _hasTimaTarget;
        Driver_day_messagesTbl _messages;

        /// <summary>
        /// The days whose rules are loaded (LoadDay loads today and, for the stamp error check, tomorrow); null for a
        /// day without a schedule.
        /// </summary>
        Dictionary<DateTime, TimaDay> _preloaded = new Dictionary<DateTime, TimaDay>();
        Dictionary<long, TimaweekRow> _weeks = new Dictionary<long, TimaweekRow>();
        HashSet<DateTime> _ruleExceptionDays = new HashSet<DateTime>();

        /// <summary>
        /// The t_drivers row of the driver (TimaRoule reads Start_calculation).
        /// </summary>
        internal DriverRow DriverInfo { get; private set; }

        /// <summary>
        /// Today's row, set by LoadDay.
        /// </summary>
        internal Driver_day_activitieRow Row { get; private set; }

        /// <summary>
        /// Yesterday's row, set by LoadDay.
        /// </summary>
        internal Driver_day_activitieRow LastRow { get; private set; }

        /// <summary>
        /// First and last row of the running week, kept by the week rules of TimaRoule.
        /// </summary>
        internal Driver_day_activitieRow WeekStartRow { get; set; }
        internal Driver_day_activitieRow WeekEndRow { get; set; }

        internal TimaDriverRoules(SqlConnection sqlc, long ixDriver)
        {
            _sqlc = sqlc;
            _ixDriver = ixDriver;
            DriverInfo = new DriversTbl(sqlc, ixDriver).GetFirstItem();
            using (var cmd = new SqlCommand("select top 1 inh_id_timamodel from v_drivers_tree where ix_driver = @driver and ix_user = 0", sqlc))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@driver", ixDriver);
                object model = cmd.ExecuteScalar();
                _idTimamodel = (model == null || model is DBNull) ? 0 : Convert.ToInt64(model);
            }
        }

        /// <summary>
        /// Prepares the days start to end (local dates) of a calculation: the activities the rules read, the
        /// timezone of the rows and the saldo start (nothing is moved to yesterday on that day).
        /// </summary>
        internal void Load(DriverActivity driverActivity, int timezone, DateTime start, DateTime end, DateTime saldo_start)
        {
            _dra = driverActivity;
            _timezone = timezone;
            _saldoStart = saldo_start;
            ClearPreloadedDays();
            _hasTimaTarget = ReadHasTimaTarget();

            // The days with rule exceptions of the driver, one day wider on both sides (yesterday and tomorrow are read).
            _ruleExceptionDays.Clear();
            DateTime from = start < end ? start : end;
            DateTime to = start < end ? end : start;
            using (var cmd = new SqlCommand("select distinct day from t_timarouleexceptions where id_driver = @driver and day >= @from and day <= @to", _sqlc))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@driver", _ixDriver);
                cmd.Parameters.AddWithValue("@from", Clamp(from.Date.AddDays(-1)));
                cmd.Parameters.AddWithValue("@to", Clamp(to.Date.AddDays(2)));
                using (SqlDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                        _ruleExceptionDays.Add(r.GetDateTime(0).Date);
                }
            }
        }

        /// <summary>
        /// True when a day of the driver's time model (or one of the driver's day exceptions) has a work target.
        /// </summary>
        internal bool HasTimaTarget()
        {
            return _hasTimaTarget;
        }

        /// <summary>
        /// Forgets the loaded days and the week rows (a new pass reads the rows again).
        /// </summary>
        internal void ClearPreloadedDays()
        {
            _preloaded.Clear();
            _weeks.Clear();
            WeekStartRow = null;
            WeekEndRow = null;
        }

        /// <summary>
        /// Makes currentRow today's row: its target comes from the Tima day (day target times the schedule's
        /// multiplier, per mille) when the model has targets, and the stamp error check of the activities gets the
        /// day's and the next day's rules and the schedule's overlap handling.
        /// </summary>
        internal void LoadDay(Driver_day_activitieRow currentRow, Driver_day_activitieRow lastRow, Driver_day_messagesTbl messages)
        {
            Row = currentRow;
            LastRow = lastRow;
            _messages = messages;

            DateTime day = currentRow.Day_date.Date;
            TimaDay today = GetDay(day);
            TimaDay tomorrow = GetDay(day.AddDays(1));
            _preloaded.Remove(day.AddDays(-1));

            if (today != null && _hasTimaTarget)
                currentRow.Target = today.Day != null ? today.Day.Mt_worktarget * today.Schedule.Worktargetmultiplier / 1000 : 0;

            if (_dra == null)
                return;
            var checker = _dra.TimaStampErrorChecker;
            checker.Init(currentRow, messages);
            checker.OverlapHandling = today != null ? today.Schedule.Timaoverlaphandling : default(TimaOverlapHandling);
            if (today != null)
                foreach (TimaDriverDayRoulesTbl rules in today.Roules)
                    checker.AddRules(rules);
            if (tomorrow != null)
                foreach (TimaDriverDayRoulesTbl rules in tomorrow.Roules)
                    checker.AddNextDayRules(rules);
        }

        /// <summary>
        /// Runs the rules of today (global day first, then the weekday's day) over today's row. Yesterday's row only
        /// takes values when it is one of the rows this pass adds (a predecessor read from the database is not saved).
        /// </summary>
        internal void FillDayRoules(SupplementValues supplementValues)
        {
            if (Row == null)
                return;
            TimaDay today = GetDay(Row.Day_date.Date);
            if (today == null)
                return;
            bool yesterdayRowReadOnly = LastRow == null || LastRow.Row.RowState != DataRowState.Added;
            var roule = new TimaRoule(_dra, this, supplementValues, _messages, yesterdayRowReadOnly, _saldoStart);
            foreach (TimaDriverDayRoulesTbl rules in today.Roules)
                foreach (TimaDriverDayRouleRow rule in rules)
                    roule.Fill(rule);
        }

        /// <summary>
        /// The earliest date a change of the time model (t_tima_history), of the driver's day exceptions or of the
        /// driver's rule exceptions after toStamp takes effect; DateTime.MaxValue when nothing changed.
        /// </summary>
        internal DateTime FindFirstModifiedDate(byte[] toStamp)
        {
            DateTime result = DateTime.MaxValue;
            if (toStamp == null)
                toStamp = new byte[8];
            if (_idTimamodel > 0)
            {
                Tima_historyRow history = new Tima_historyTbl(_sqlc, _idTimamodel, toStamp).GetFirstItem();
                if (history != null && history.Affectedfrom < result)
                    result = history.Affectedfrom;
            }
            TimadayexceptionRow dayException = new TimadayexceptionsTbl(_sqlc, _ixDriver, toStamp).GetFirstItem();
            if (dayException != null && dayException.Day < result)
                result = dayException.Day;
            TimarouleexceptionRow rouleException = new TimarouleexceptionsTbl(_sqlc, _ixDriver, toStamp).GetFirstItem();
            if (rouleException != null && rouleException.Day < result)
                result = rouleException.Day;
            return result;
        }

        /// <summary>
        /// How far a recalculation from changed events (from startEvent on) must reach for the Tima stamp state: to
        /// the day after the first stored day (of the timezone, computed up to toStamp) at or after the date of startEvent
        /// (UTC; the day rows are local dates, the caller widens the end to the next week start anyway) whose
        /// day ends clocked out (timapending = 0); to lastUpdateTill when no such day is stored. With week rules in
        /// the time model one week more, so the week sums around the change are rebuilt. DateTime.MinValue without a
        /// time model or when no event changed before lastUpdateTill.
        /// </summary>
        internal DateTime GetFirstKnownStampToggleState(int timezone, long ixDriver, byte[] toStamp,
            DateTime startEvent, DateTime lastModified, DateTime lastUpdateTill)
        {
            if (_idTimamodel <= 0 || startEvent.Date >= lastUpdateTill || startEvent > lastModified)
                return DateTime.MinValue;

            DateTime result = lastUpdateTill;
            using (var cmd = new SqlCommand(@"select min(day_date) from t_driver_day_activities
                where driverid = @driver and timezone = @timezone and day_date >= @from and timapending = 0 and to_stamp <= @stamp", _sqlc))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@driver", ixDriver);
                cmd.Parameters.AddWithValue("@timezone", timezone);
                cmd.Parameters.AddWithValue("@from", Clamp(startEvent.Date));
                cmd.Parameters.Add("@stamp", SqlDbType.Binary, 8).Value = toStamp ?? new byte[8];
                object closed = cmd.ExecuteScalar();
                if (closed != null && !(closed is DBNull))
                    result = ((DateTime)closed).Date.AddDays(1);
            }
            if (HasWeekRoules())
                result = result.AddDays(7);
            return result;
        }

        #region Helpers

        /// <summary>
        /// The schedule and rules of a day, loaded once per pass.
        /// </summary>
        class TimaDay
        {
            internal TimascheduleRow Schedule;
            internal TimadayRow Day;
            internal List<TimaDriverDayRoulesTbl> Roules = new List<TimaDriverDayRoulesTbl>();
        }

        TimaDay GetDay(DateTime day)
        {
            TimaDay result;
            if (_preloaded.TryGetValue(day, out result))
                return result;
            result = null;
            if (_idTimamodel > 0)
            {
                TimascheduleRow schedule = TimascheduleRow.RetreiveFor(_sqlc, _idTimamodel, day);
                TimaweekRow week = schedule != null ? GetWeek(schedule.Id_timaweek) : null;
                if (week != null)
                {
                    bool hasRuleException = _ruleExceptionDays.Contains(day);
                    result = new TimaDay { Schedule = schedule, Day = week.RetreiveTimaday(_ixDriver, day) };
                    TimadayRow global = week.RetreiveTimaDayGlobal(_ixDriver, day);
                    if (global != null)
                        result.Roules.Add(new TimaDriverDayRoules(global, _ixDriver, day, hasRuleException).Roules);
                    if (result.Day != null && (global == null || global.Id != result.Day.Id))
                        result.Roules.Add(new TimaDriverDayRoules(result.Day, _ixDriver, day, hasRuleException).Roules);
                }
            }
            _preloaded[day] = result;
            return result;
        }

        TimaweekRow GetWeek(long idTimaweek)
        {
            TimaweekRow week;
            if (!_weeks.TryGetValue(idTimaweek, out week))
            {
                week = new TimaweeksTbl(_sqlc, idTimaweek).GetFirstItem();
                _weeks[idTimaweek] = week;
            }
            return week;
        }

        /// <summary>
        /// The days of the model's weeks, or the driver's day exceptions, with a work target.
        /// </summary>
        bool ReadHasTimaTarget()
        {
            using (var cmd = new SqlCommand(@"select count(*) from t_timadays d
                where d.mt_worktarget > 0 and (
                    d.id in (select v.id_timaday from t_timaschedules s
                        inner join t_timaweeks w on w.id = s.id_timaweek
                        cross apply (values (w.id_timaday_mo), (w.id_timaday_tu), (w.id_timaday_we), (w.id_timaday_th),
                            (w.id_timaday_fr), (w.id_timaday_sa), (w.id_timaday_su)) v(id_timaday)
                        where s.id_timamodel = @model)
                    or d.id in (select e.id_timaday from t_timadayexceptions e where e.id_driver = @driver))", _sqlc))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@model", _idTimamodel);
                cmd.Parameters.AddWithValue("@driver", _ixDriver);
                return (int)cmd.ExecuteScalar() > 0;
            }
        }

        /// <summary>
        /// True when a day of the model's weeks (global day included) has a week rule.
        /// </summary>
        bool HasWeekRoules()
        {
            using (var cmd = new SqlCommand(@"select count(*) from t_timaroules r
                where r.enum_type = @weekwork and r.id_timaday in (select v.id_timaday from t_timaschedules s
                    inner join t_timaweeks w on w.id = s.id_timaweek
                    cross apply (values (w.id_timaday), (w.id_timaday_mo), (w.id_timaday_tu), (w.id_timaday_we), (w.id_timaday_th),
                        (w.id_timaday_fr), (w.id_timaday_sa), (w.id_timaday_su)) v(id_timaday)
                    where s.id_timamodel = @model)", _sqlc))
            {
                cmd.CommandTimeout = 300;
                cmd.Parameters.AddWithValue("@weekwork", (short)TimaRouleTypes.WeekWork);
                cmd.Parameters.AddWithValue("@model", _idTimamodel);
                return (int)cmd.ExecuteScalar() > 0;
            }
        }

        static DateTime Clamp(DateTime day)
        {
            DateTime min = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
            DateTime max = System.Data.SqlTypes.SqlDateTime.MaxValue.Value.Date;
            return day < min ? min : (day > max ? max : day);
        }

        #endregion
    }
}
