/*
 * Splits each day into minute spans that carry per-report-column rates taken from tariff period
 * rows, then adds the driver's activity in each span onto the day's report sums. Load builds one
 * PeriodWeek per tariff validity range, either from tariff ids read through the connection or from
 * a ready table. FillNext picks the week that covers a day, walks that weekday's spans and asks
 * DriverActivity for the activity up to each span's end. Each span holds two column sets: slot 0
 * for periods that started on this weekday, and slot 1 for periods of the previous weekday that
 * run past midnight, whose values go to yesterday's sums.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using GaltaFen.DataContract.TachoGroups;
using System.Text;
using System.Data;
using DradeVik.Tplus.Data;

namespace DradeVik.Tplus.Server
{
	internal class DriverPeriods
	{
		/// <summary>
		/// Number of report columns per span; reportcolumnid values must lie in 0 to 4, or the
		/// array index fails.
		/// </summary>
		private const int MAXREPORTCOLUMNS = 5;

		private DriverActivity _dra;
		private List<PeriodWeek> _tariffWeeks;
		private DateTime _startDay = DateTime.MinValue;
        /// <summary>
        /// Passed on to PeriodSpan.Fill: on the day equal to this value, spillover from the
        /// previous day is left out of the saldo columns.
        /// </summary>
        private DateTime _saldo_start;
		private SqlConnection _sqlc;

		internal DriverPeriods(SqlConnection sqlc)
		{
			_sqlc = sqlc;
		}

        /// <summary>
        /// Returns false when no tariff in the list produced period rows, and FillNext then falls
        /// back to plain DriverActivity filling for every day.
        /// </summary>
        internal bool Load(List<GaltaFen.DataContract.TachoGroups.TariffModelTariffs> tariffList, DateTime startDay, DriverActivity dra, DateTime saldo_start)
        {
            _startDay = startDay;
            _dra = dra;
            _saldo_start = saldo_start;
            FillTariffWeeks(tariffList);
            return (_tariffWeeks.Count > 0);
        }

		/// <summary>
		/// Uses one table for all dates. Its rows need the columns that the tariff query yields
		/// (minute, active, day_shift, weekdays, reportcolumnid, factor, activity), sorted by
		/// minute.
		/// </summary>
		internal bool Load(DataTable tariffs, DateTime startDay, DriverActivity dra)
		{
			_startDay = startDay;
			_dra = dra;
			_tariffWeeks = new List<PeriodWeek>();
			FillTariff(tariffs, DateTime.MinValue, DateTime.MaxValue);
			return (_tariffWeeks.Count > 0);
		}

		internal bool FillNext(DateTime day, DateTime upto, Driver_day_activitieRow daySums, Driver_day_activitieRow yesterdaySums)
		{
			// Weeks cover FromDay inclusive to ToDay exclusive; a day outside every week is filled
			// without tariff spans.
			int i = _tariffWeeks.FindIndex(delegate(PeriodWeek pw) { return (day >= pw.FromDay && day < pw.ToDay); });
			if (i < 0)
				return _dra.FillNext(upto, daySums);
	
			foreach (PeriodSpan ps in _tariffWeeks[i].PeriodDays[(int)day.DayOfWeek].Periods)
			{
				// Taking upto minus one day plus To_minute gives the span's end on the day itself.
				// With upto at the next midnight and To_minute 480, activity is taken up to 08:00
				// of that day.
				DriverActivity.SpanActivities act = _dra.FillSpan(upto.AddDays(-1.0).AddMinutes(ps.To_minute), daySums);
				ps.Fill(act, daySums, yesterdaySums, _startDay, _saldo_start);
			}
			return true;
		}

        /// <summary>
        /// Each entry is valid from its ValidFrom up to the ValidFrom of the entry before it, and
        /// the first entry is open-ended. The walk stops after the first entry whose ValidFrom lies
        /// before the start day's date.
        /// </summary>
        private void FillTariffWeeks(List<GaltaFen.DataContract.TachoGroups.TariffModelTariffs> tariffList)
        {
            DateTime validTo = DateTime.MaxValue;
            _tariffWeeks = new List<PeriodWeek>();
            foreach (GaltaFen.DataContract.TachoGroups.TariffModelTariffs t in tariffList)
            {
                FillTariff(_sqlc, t.ValidFrom, validTo, t.TariffId);
                validTo = t.ValidFrom;
                if (validTo < _startDay.Date)
                    return;
            }
        }

		private void FillTariff(SqlConnection conn, DateTime validFrom, DateTime validTo, int tariffId)
		{
            string tariffSql = @"
			p.activity, p.factor, p.weekdays, p.reportcolumnid
			FROM t_tariff_tariffperiods tp
				INNER JOIN t_tariffperiods p ON tp.tariffperiodid = p.id
				WHERE tp.tariffid = " + tariffId.ToString();

            // Each tariff period becomes two event rows, a start (active 1) and an end (active 0),
            // folded into one day, with day_shift marking minutes past midnight. For example,
            // from_minute 1500 gives minute 60 with shift 1, to_minute 1440 gives minute 1440 with
            // shift 0, and to_minute 1500 gives minute 60 with shift 1. Ordering by active puts
            // ends before starts at the same minute.
            string q = "SELECT 1 as active, p.from_minute % 1440 as minute, case when (p.from_minute >= 1440) then 1 else 0 end as day_shift, " + tariffSql +
                " UNION SELECT 0 as active, ((p.to_minute-1) % 1440)+1 as minute, case when (p.to_minute >  1440) then 1 else 0 end as day_shift, " + tariffSql +
                " ORDER BY minute, active ";

            DataSet ds = new DataSet();
            new SqlDataAdapter(q, conn).Fill(ds);
            FillTariff(ds.Tables[0], validFrom, validTo);
		}

        private void FillTariff(DataTable t, DateTime validFrom, DateTime validTo)
        {
			// A tariff with no period rows adds no week for its range.
			if (t.Rows.Count == 0)
				return;

			PeriodWeek pw = new PeriodWeek(validFrom, validTo);
			PeriodSpan ps = new PeriodSpan();

			// A first pass over Saturday yields the span still open at Saturday's end, so Sunday
			// (index 0) starts with the settings that run past midnight. The loop later replaces
			// this pass's own Saturday result.
			ps = FillDayPeriods(t, pw, ps, 6, false);
			for (int i = 0; i < 7; i++)
				ps = FillDayPeriods(t, pw, ps, i, true);

			_tariffWeeks.Add(pw);
		}


        /// <summary>
        /// Builds the spans of weekday wd from the sorted event rows. It starts from ps, the span
        /// left open at the end of the previous day, and returns the span open at this day's end
        /// for the next call.
        /// </summary>
        private PeriodSpan FillDayPeriods(DataTable t, PeriodWeek pw, PeriodSpan ps, int wd, bool store)
        {
			PeriodDay pd = new PeriodDay();
			// The wrap moves the previous day's slot 0 columns into slot 1, where they now count
			// as spillover, drops the old slot 1, and starts the new span at minute 0.
			ps = new PeriodSpan(ps, true);
			foreach (DataRow r in t.Rows)
			{
				// A row at a later minute closes the current span at that minute; several rows at
				// one minute all apply to the same new span.
				if ((int)r["minute"] > ps.From_minute)
				{
					ps.To_minute = (int)r["minute"];
					pd.Periods.Add(ps);
					ps = new PeriodSpan(ps, false);
				}
                // Finds the weekday that a row's period belongs to. A day_shift 1 row on Sunday
                // (wd 0) gives (0 + 7 - 1) % 7 = 6, so it is tested against bit 6 of weekdays.
                var wd1 = (wd + 7 - (int)r["day_shift"]) % 7;
				if (((byte)r["weekdays"] & (1 << wd1)) > 0)
				{
					if ((int)r["active"] == 1)
						ps.Reports[(int)r["day_shift"]][(int)r["reportcolumnid"]].Set((double)r["factor"], (ActivityMap)r["activity"]);
					else
						ps.Reports[(int)r["day_shift"]][(int)r["reportcolumnid"]].Clear();
				}
			}
			// Closes the last span at midnight. If a row already closed a span at 1440, the open
			// span starts at 1440 and is not stored, only carried on to the next day.
			if (ps.From_minute < 1440)
			{
				ps.To_minute = 1440;
				pd.Periods.Add(ps);
			}

			pw.PeriodDays[wd] = pd;
			return ps;
		}

		/// <summary>
		/// Writes each week's spans per weekday to the debug output, numbering weekdays by their
		/// PeriodDays index.
		/// </summary>
		private void PrintPeriods()
		{
			foreach (PeriodWeek pw in _tariffWeeks)
			{
				Utils.WriteLineDebug("PeriodWeek valid from " + pw.FromDay.ToString() + " to " + pw.ToDay.ToString(), "PrintPeriods");
                var i = 0;
                foreach (PeriodDay pd in pw.PeriodDays)
				{
                    Utils.WriteLineDebug(" Weekday: " + i++, "PrintPeriods");
					foreach (PeriodSpan ps in pd.Periods)
						PrintPeriodSpan(ps);
				}
			}
		}

		private void PrintPeriodSpan(PeriodSpan s)
		{
			StringBuilder sb = new StringBuilder();
			// Prints the slot 0 columns first, then the slot 1 columns after the W.
			sb.Append(string.Format("  from {0,4}-{1,4} ", s.From_minute, s.To_minute));
			foreach (Report r in s.Reports[0])
				sb.Append(string.Format("{0,6} {1,-4} ", r.Activity, r.Rate));
			sb.Append(" W ");
			foreach (Report r in s.Reports[1])
				sb.Append(string.Format("{0,6} {1,-4} ", r.Activity, r.Rate));
			Utils.WriteLineDebug(sb.ToString(), "PrintPeriodSpan");
		}

        
        #region helper subclasses

		internal class PeriodWeek
		{
			internal DateTime FromDay;
			internal DateTime ToDay;
			internal PeriodDay[] PeriodDays;

			internal PeriodWeek(DateTime fromDay, DateTime toDay)
			{
				this.FromDay = fromDay;
				this.ToDay = toDay;
				this.PeriodDays = new PeriodDay[7];
			}
		}

		internal class PeriodDay
		{
			internal List<PeriodSpan> Periods;
			
			internal PeriodDay()
			{
				this.Periods = new List<PeriodSpan>();
			}
		}

		internal class PeriodSpan : IComparable<PeriodSpan>
		{
			internal int From_minute;
			internal int To_minute;
			internal Report[][] Reports;

			/// <summary>
			/// With dayWrap false, the new span carries both column sets of last forward from
			/// last's end minute.
			/// </summary>
			internal PeriodSpan(PeriodSpan last, bool dayWrap)
				: this(last.To_minute, 0)
			{
				if (dayWrap)
				{
					Copy(last.Reports[0], this.Reports[1]);
					this.From_minute = 0;
				}
				else
				{
					Copy(last.Reports[0], this.Reports[0]);
					Copy(last.Reports[1], this.Reports[1]);
				}
			}

			internal PeriodSpan()
				: this(0, 0)
			{ }

			internal PeriodSpan(int from_minute, int to_minute)
			{
				this.From_minute = from_minute;
				this.To_minute = to_minute;
				this.Reports = new Report[][] { new Report[MAXREPORTCOLUMNS], new Report[MAXREPORTCOLUMNS] };
			}

			private void Copy(Report[] source, Report[] dest)
			{
				for (int i = 0; i < dest.Length; i++)
					dest[i] = source[i];
			}

			internal void Fill(DriverActivity.SpanActivities act, Driver_day_activitieRow daySums, Driver_day_activitieRow yesterdaySums, DateTime startDay, DateTime saldo_start)
			{
				// Slot 0 values are added to today's sums for every span.
				for (int i = 0; i < Reports[0].Length; i++)
				{
					double val = Reports[0][i].GetValue(act);
					daySums.AddReport(i, val);
				}
				// Slot 1 belongs to the previous day, so it is credited only when that day is on
				// or after startDay. It is also added to today's saldo columns unless today is
				// saldo_start.
				if (yesterdaySums.Day_date >= startDay)
				{
					for (int i = 0; i < Reports[1].Length; i++)
					{
						double val = Reports[1][i].GetValue(act);
						yesterdaySums.AddReport(i, val);
						if (saldo_start != daySums.Day_date)
							daySums.AddSaldoReport(i, val);
					}
				}
			}

			#region IComparable<PeriodSpan> Members
			/// <summary>
			/// Orders spans by their end minute.
			/// </summary>
			public int CompareTo(PeriodSpan s)
			{
				return this.To_minute.CompareTo(s.To_minute);
			}
			#endregion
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
				Activity = ActivityMap.None;
			}

			/// <summary>
			/// Adds activity times Rate for each activity flag set in Activity. For example, flags
			/// Drive and Work with rate 1.5, Drive 60 and Work 30 give 135.
			/// </summary>
			internal double GetValue(DriverActivity.SpanActivities act)
			{
				double val = 0.0;
				// With IsOnlyInternalActivity set, the external share of each activity is subtracted before
				// the factor is applied.
				if ((Activity & ActivityMap.IsOnlyInternalActivity) > 0)
				{
					if ((Activity & ActivityMap.Drive) > 0)
						val += (act.Drive - act.DriveExternal) * Rate;
					if ((Activity & ActivityMap.Work) > 0)
						val += (act.Work - act.WorkExternal) * Rate;
					if ((Activity & ActivityMap.Standby) > 0)
						val += (act.Standby - act.StandbyExternal) * Rate;
					if ((Activity & ActivityMap.ShortPause) > 0)
						val += (act.ShortPause - act.ShortPauseExternal) * Rate;
				}
				else
				{
					if ((Activity & ActivityMap.Drive) > 0)
						val += (act.Drive * Rate);
					if ((Activity & ActivityMap.Work) > 0)
						val += (act.Work * Rate);
					if ((Activity & ActivityMap.Standby) > 0)
						val += (act.Standby * Rate);
					if ((Activity & ActivityMap.ShortPause) > 0)
						val += (act.ShortPause * Rate);
				}
				return val;
			}
		}

        #endregion
	}
}
