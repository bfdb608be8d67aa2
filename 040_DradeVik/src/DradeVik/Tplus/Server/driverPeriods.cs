/*
 * Turns tariff definitions into a weekly table of minute spans per weekday, each carrying up to
 * five rate-and-activity settings, and uses it to spread a driver's activity into daily report
 * sums. Load builds one PeriodWeek per tariff validity range: FillTariff reads each tariff period
 * as a start row and an end row, and FillDayPeriods cuts every weekday at those minutes, carrying
 * settings from one span to the next and across midnight. FillNext then looks up the week covering
 * a day and, span by span, has DriverActivity fill up to the span's end before the span adds its
 * weighted values. Load must run before FillNext.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DradeVik.Tplus.Data;
using GaltaFen.DataContract.TachoGroups;
using System.Data;

namespace DradeVik.Tplus.Server
{
    class DriverPeriods
    {
        /// <summary>
        /// Each span side holds this many report columns; a reportcolumnid outside 0..4 throws
        /// IndexOutOfRangeException in FillDayPeriods.
        /// </summary>
        const int MAXREPORTCOLUMNS = 5;

        internal class PeriodWeek
        {
            internal DateTime FromDay;
            internal DateTime ToDay;
            internal PeriodDay[] PeriodDays;

            internal PeriodWeek(DateTime fromDay, DateTime toDay)
            {
                FromDay = fromDay;
                ToDay = toDay;
                PeriodDays = new PeriodDay[7];
            }
        }

        internal class PeriodDay
        {
            internal List<PeriodSpan> Periods;

            internal PeriodDay()
            {
                Periods = new List<PeriodSpan>();
            }
        }

        internal class PeriodSpan : IComparable<PeriodSpan>
        {
            internal int From_minute;
            internal int To_minute;
            /// <summary>
            /// Reports[0] holds settings of periods started on the same day; Reports[1] holds those
            /// of periods begun the previous day (day_shift 1), whose values Fill books to
            /// yesterday.
            /// </summary>
            internal Report[][] Reports;

            /// <summary>
            /// At a day wrap, the previous day's same-day settings become this day's shifted
            /// settings, the old shifted ones are dropped and the span starts at minute 0.
            /// Otherwise both sides carry over and the span starts where the last one ended. Report
            /// is a struct, so each span gets its own copies.
            /// </summary>
            internal PeriodSpan(PeriodSpan last, bool dayWrap)
                : this(last.To_minute, 0)
            {
                if (dayWrap)
                {
                    Copy(last.Reports[0], Reports[1]);
                    From_minute = 0;
                }
                else
                {
                    Copy(last.Reports[0], Reports[0]);
                    Copy(last.Reports[1], Reports[1]);
                }
            }

            internal void Copy(Report[] source, Report[] dest)
            {
                for (var i = 0; i < dest.Length; i++)
                {
                    dest[i] = source[i];
                }
            }

            internal PeriodSpan()
                : this(0, 0)
            {
            }

            internal PeriodSpan(int from_minute, int to_minute)
            {
                From_minute = from_minute;
                To_minute = to_minute;
                Reports = new Report[][] { new Report[MAXREPORTCOLUMNS], new Report[MAXREPORTCOLUMNS] };
            }

            /// <summary>
            /// Same-day values always go to daySums. Shifted values go to yesterdaySums only when
            /// yesterday is not before startDay, and they also go to daySums' saldo unless daySums
            /// is the saldo start day.
            /// </summary>
            internal void Fill(DriverActivity.SpanActivities act, Driver_day_activitieRow daySums, Driver_day_activitieRow yesterdaySums,
                DateTime startDay, DateTime saldo_start)
            {
                for (var i = 0; i < Reports[0].Length; i++)
                {
                    double r = Reports[0][i].GetValue(act);
                    daySums.AddReport(i, r);
                }
                if (yesterdaySums.Day_date >= startDay)
                {
                    for (var i = 0; i < Reports[1].Length; i++)
                    {
                        double r = Reports[1][i].GetValue(act);
                        yesterdaySums.AddReport(i, r);

                        if (saldo_start != daySums.Day_date)
                        {
                            daySums.AddSaldoReport(i, r);
                        }
                    }
                }
            }

            public int CompareTo(PeriodSpan s)
            {
                return To_minute.CompareTo(s.To_minute);
            }
        }

        DriverActivity _dra;

        List<PeriodWeek> _tariffWeeks;

        internal DriverPeriods(SqlConnection sqlc)
        {
            _sqlc = sqlc;
        }
        DateTime _saldo_start;
        SqlConnection _sqlc;

        /// <summary>
        /// Fails when no tariff yields any period rows, since FillTariff adds no week for an empty
        /// table.
        /// </summary>
        internal bool Load(List<TariffModelTariffs> tariffList, DateTime startDay, DriverActivity dra, DateTime saldo_start)
        {
            _startDay = startDay;
            _saldo_start = saldo_start;
            _dra = dra;
            FillTariffWeeks(tariffList);
            return _tariffWeeks.Count > 0;
        }

        internal bool Load(DataTable tariffs, DateTime startDay, DriverActivity dra)
        {   // used ONLY for unit testing
            _startDay = startDay;
            _dra = dra;
            _tariffWeeks = new List<PeriodWeek>();

            FillTariff(tariffs, DateTime.MinValue, DateTime.MaxValue);
            return _tariffWeeks.Count > 0;
        }

        internal struct Report
        {
            internal ActivityMap Activity;
            internal double Rate;

            internal void Set(double rate, ActivityMap activity)
            {
                Rate = rate;
                Activity = activity;
            }

            internal void Clear()
            {
                Rate = 0.0;
                Activity = 0;
            }

            /// <summary>
            /// Sums each selected activity times Rate, e.g. Drive|Work at rate 1.5 with Drive 60
            /// and Work 30 gives 135. When any ExternalFlagMask bit is set, the external parts are
            /// subtracted first.
            /// </summary>
            internal double GetValue(DriverActivity.SpanActivities act)
            {
                double r = 0.0;

                if ((Activity & ActivityMap.ExternalFlagMask) > 0)
                {
                    if ((Activity & ActivityMap.Drive) > 0)
                        r += (act.Drive - act.DriveExternal) * Rate;
                    if ((Activity & ActivityMap.Work) > 0)
                        r += (act.Work - act.WorkExternal) * Rate;
                    if ((Activity & ActivityMap.Standby) > 0)
                        r += (act.Standby - act.StandbyExternal) * Rate;
                    if ((Activity & ActivityMap.ShortPause) > 0)
                        r += (act.ShortPause - act.ShortPauseExternal) * Rate;
                }
                else
                {
                    if ((Activity & ActivityMap.Drive) > 0)
                        r += act.Drive * Rate;
                    if ((Activity & ActivityMap.Work) > 0)
                        r += act.Work * Rate;
                    if ((Activity & ActivityMap.Standby) > 0)
                        r += act.Standby * Rate;
                    if ((Activity & ActivityMap.ShortPause) > 0)
                        r += act.ShortPause * Rate;
                }
                return r;
            }
        }

        internal bool FillNext(DateTime day, DateTime upto, Driver_day_activitieRow daySums, Driver_day_activitieRow yesterdaySums)
        {
            // A day outside every tariff range is filled by DriverActivity alone, and its result
            // is returned.
            int i = _tariffWeeks.FindIndex(pw => day >= pw.FromDay && day < pw.ToDay);
            if (i < 0)
            {
                return _dra.FillNext(upto, daySums);
            }

            var week = _tariffWeeks[i];
            var dw = (int)day.DayOfWeek;
            foreach (PeriodSpan s in week.PeriodDays[dw].Periods)
            {	// iterate the spans, filling up until the _until time in day passes
                // When upto is the midnight ending day, upto minus one day plus To_minute is the
                // span's end on day, e.g. To_minute 360 gives 06:00. The spans run in ascending
                // minute order, so each fill continues from the last.
                DriverActivity.SpanActivities act = _dra.FillSpan(upto.AddDays(-1).AddMinutes(s.To_minute), daySums);
                s.Fill(act, daySums, yesterdaySums, _startDay, _saldo_start);
            }
            return true;
        }

        void FillTariffWeeks(System.Collections.Generic.List<TariffModelTariffs> tariffList)
        {
            // For a list ordered newest first, each tariff is valid from its ValidFrom up to the
            // next newer one's, with the newest open-ended. The loop stops after the first tariff
            // starting before the start day, since that one already covers it.
            var validTo = DateTime.MaxValue;
            _tariffWeeks = new List<PeriodWeek>();
            foreach (var a_tariffElement in tariffList)
            {
                FillTariff(_sqlc, a_tariffElement.ValidFrom, validTo, a_tariffElement.TariffId);
                validTo = a_tariffElement.ValidFrom;

                if (validTo < _startDay.Date)
                    break;
            }
        }

        void FillTariff(SqlConnection conn, DateTime validFrom, DateTime validTo, int tariffId)
        {	// fills a collection of period time spans and the recalcuated activities and the types of activity
            // (driving, working, standby and short pause)
            string tariffPeriodQuery = @"
			p.activity, p.factor, p.weekdays, p.reportcolumnid
			FROM t_tariff_tariffperiods tp
				INNER JOIN t_tariffperiods p ON tp.tariffperiodid = p.id
				WHERE tp.tariffid = " + tariffId;

            // Start rows keep from_minute within the day, e.g. 1320 stays 1320 with shift 0. End
            // rows map to 1..1440, e.g. to_minute 1800 gives 360 with shift 1, while 1440 stays
            // 1440 with shift 0. Ordering by active puts ends before starts at the same minute, so
            // a column is cleared before it is set again.
            string sqlCmdText = "SELECT 1 as active, p.from_minute % 1440 as minute, case when (p.from_minute >= 1440) then 1 else 0 end as day_shift, "
                + tariffPeriodQuery + " UNION SELECT 0 as active, ((p.to_minute-1) % 1440)+1 as minute, case when (p.to_minute >  1440) then 1 else 0 end as day_shift, "
                + tariffPeriodQuery + " ORDER BY minute, active ";
            DataSet ds = new DataSet();
            SqlDataAdapter sda = new SqlDataAdapter(sqlCmdText, conn);
            sda.Fill(ds);
            FillTariff(ds.Tables[0], validFrom, validTo);
        }

        void FillTariff(System.Data.DataTable t, DateTime validFrom, DateTime validTo)
        {
            if (t.Rows.Count == 0)
            {
                return;
            }
            PeriodWeek pw = new PeriodWeek(validFrom, validTo);
            PeriodSpan last = new PeriodSpan();
            // The pass over day 6 yields the state at the end of the week, so Sunday (0) starts
            // with the periods still running from Saturday; its stored day is replaced when the
            // loop reaches 6.
            last = FillDayPeriods(t, pw, last, 6, false);
            for (var wd = 0; wd < 7; wd++)
            {
                last = FillDayPeriods(t, pw, last, wd, true);
            }
            _tariffWeeks.Add(pw);
        }

        PeriodSpan FillDayPeriods(DataTable t, PeriodWeek pw, PeriodSpan last, int wd, bool store)
        {
            PeriodDay pdLast = new PeriodDay();

            PeriodSpan ps = new PeriodSpan(last, true);
            foreach (System.Data.DataRow r in t.Rows)
            {	// start the period at weekday midnight (replicated at 6 as the last day of the week) and insert breaks at the indicated minutes
                // A row beyond the current span's start closes that span at the row's minute and
                // opens a new one carrying the same settings; rows at the same minute only change
                // settings.
                if ((int)r["minute"] > ps.From_minute)
                {
                    ps.To_minute = (int)r["minute"];
                    pdLast.Periods.Add(ps);
                    ps = new PeriodSpan(ps, false);
                }
                // A shifted row follows the weekday before: on wd 0 a day_shift 1 row tests bit 6,
                // so a Saturday period running past midnight applies on Sunday morning.
                int shift_wd = ((wd + 7) - (int)r["day_shift"]) % 7;
                if ((((byte)r["weekdays"]) & (1 << shift_wd)) > 0)
                {	// if the tariff is active for the current weekday, store the report split for the tariff column that follows
                    if ((int)r["active"] == 1)
                    {
                        ps.Reports[(int)r["day_shift"]][(int)r["reportcolumnid"]].Set((double)r["factor"], (ActivityMap)r["activity"]);
                    }
                    else
                    {
                        ps.Reports[(int)r["day_shift"]][(int)r["reportcolumnid"]].Clear();
                    }
                }
            }
            // fill the remainder of the day and to last if necessary
            if (ps.From_minute < 1440)
            {
                ps.To_minute = 1440;
                pdLast.Periods.Add(ps);
            }
            pw.PeriodDays[wd] = pdLast;
            return ps;
        }

        void PrintPeriods()
        {
            foreach (PeriodWeek pw in _tariffWeeks)
            {
                Utils.WriteLineDebug("PeriodWeek valid from " + pw.FromDay.ToString() + " to " + pw.ToDay.ToString(), "PrintPeriods");
                int wd = 0;
                foreach (PeriodDay pd in pw.PeriodDays)
                {
                    Utils.WriteLineDebug(" Weekday: " + (wd++).ToString(), "PrintPeriods");
                    foreach (PeriodSpan ps in pd.Periods)
                    {
                        PrintPeriodSpan(ps);
                    }
                }
            }
        }

        void PrintPeriodSpan(PeriodSpan s)
        {
            string r = string.Format("  from {0,4}-{1,4} ", s.From_minute, s.To_minute);
            foreach (Report rep in s.Reports[0])
            {
                r += string.Format("{0,6} {1,-4} ", rep.Activity, rep.Rate);
            }
            // W separates the same-day columns from the shifted ones.
            r += " W ";
            foreach (Report rep in s.Reports[1])
            {
                r += string.Format("{0,6} {1,-4} ", rep.Activity, rep.Rate);
            }
            Utils.WriteLineDebug(r, "PrintPeriodSpan");
        }

        /// <summary>
        /// Stays MinValue until Load sets it, so Fill always books shifted values to yesterday
        /// before then.
        /// </summary>
        DateTime _startDay = DateTime.MinValue;
    }
}
