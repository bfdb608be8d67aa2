/*
 * Keeps t_driver_week_activities as one row per driver, timezone and Monday-based week by summing
 * t_driver_day_activities in SQL. DBUpdate_28_15 creates the table, DBUpdate_28_23 adds the
 * short-pause columns and refills the table when it is empty, and DBUpdate_40_08 drops weeks from
 * the earliest week whose EU and tima EU cuts differ. Refresh works out which weeks to delete and
 * which day rows to read again. It passes both to Update as SQL fragments, and Update runs the
 * delete and an insert-select in one batch on the caller's SqlCommand.
 */
using System;
using System.Data.SqlClient;

namespace DradeVik.Tplus.Server
{
    /// <summary>
    /// Helper for SummaryLawUI
    /// </summary>
    public static class WeekSummary
    {
        // must be synchronized with SQL ! and Tplus.Framework.CommonConstants.WEEKAVERAGE_MAXABSENCEMINUTES_EU/CH
        public const int WEEKAVERAGEMAXABSENCEMINUTES_EU = 2400; // for EU, max. average should be 48 hours, so max. absence alone is 40:00
        /// <summary>
        /// Divided by 5 this gives the Swiss daily cap of 576 minutes, used by the Swiss cut
        /// columns only when a day's target is not positive.
        /// </summary>
        public const int WEEKAVERAGEMAXABSENCEMINUTES_CH = 2880; // for CH, the max. average is the same, but there might be an extra week
        /// <summary>
        /// 3600 minutes is 60 hours per week.
        /// </summary>
        public const int WEEKAVERAGEMAXWORKMINUTES = 3600; // Limit minutes_per_week jan 1 2011
        /// <summary>
        /// Kept in yyyyMMdd form because it is put into the SQL as a literal. Days before it add
        /// nothing to the Swiss columns. The skip_wdays_swiss expression in Update repeats this
        /// date as a literal, so the two must change together.
        /// </summary>
        public const string WEEKAVERAGEVALIDSTART_SQL_CH ="20110101";  // Start of CH week averages END nov. 2011, but other limits start in jan 2011
        /// <summary>
        ///		DBUpdate Method
        /// </summary>
        public static void DBUpdate_40_08(SqlCommand sqlCmd)
        {
            // delete old week summaries where resulting from re-generation of day summaries to prevent mix of old and new "top from" algorithms
            string sqlCmdTxt = @"
                select driverid as tdriverid , timezone as ttimezone, min(mindate) as tfromdate
                into #tmp
                from t_driver_week_activities where law_eu_cut <> law_tima_eu_cut
                group by driverid,timezone;

                delete from t_driver_week_activities 
                from t_driver_week_activities a 
                inner join #tmp p on a.driverid = p.tdriverid and a.timezone = p.ttimezone and a.mindate >= p.tfromdate
            ";
            // The first batch stores, for each driver and timezone, the earliest mindate of a week
            // whose law_eu_cut differs from law_tima_eu_cut in the session temp table #tmp. It
            // then deletes that week and every later week for the same pair.
            sqlCmd.CommandText = sqlCmdTxt;
            sqlCmd.ExecuteNonQuery();
            sqlCmdTxt = @"
                drop table #tmp;
            ";
            // #tmp is local to the connection's session, so this drop only finds it when it runs
            // on the same connection as the batch above.
            sqlCmd.CommandText = sqlCmdTxt;
            sqlCmd.ExecuteNonQuery();
        }
        /// <summary>
        ///		DBUpdate Method
        /// </summary>
        public static void DBUpdate_28_23(SqlCommand sqlCmd)
        {
            // Runs only when law_tima_shortpause_eu_cut is missing. The table is emptied before
            // both NOT NULL columns are added, because old rows would otherwise keep a default of
            // 0 in them.
            string sqlCmdTxt = @"
				if not exists (SELECT * FROM sysobjects O INNER JOIN syscolumns C ON O.ID=C.ID 
					WHERE ObjectProperty(O.ID,'IsUserTable')=1 AND O.Name = 't_driver_week_activities' AND C.Name = 'law_tima_shortpause_eu_cut')
					BEGIN
						TRUNCATE table t_driver_week_activities;
						ALTER TABLE t_driver_week_activities ADD law_tima_shortpause_eu_cut [int] NOT NULL default 0;
						ALTER TABLE t_driver_week_activities ADD law_shortpause_eu_cut [int] NOT NULL default 0;
					END
			";
            sqlCmd.CommandText = sqlCmdTxt;
            sqlCmd.ExecuteNonQuery();

            sqlCmd.CommandText = "select count(*) from t_driver_week_activities";
            // An empty table, just truncated or never filled, is rebuilt from all day rows. The
            // empty header deletes nothing. The condition keeps days whose following day lies
            // after the driver's date_start, with 19700101 used when date_start is null. Passing
            // new DateTime() makes last_data the latest flagged day of each week.
            if ((int)sqlCmd.ExecuteScalar() == 0)
            {
                Update(sqlCmd, "", "where dateadd(d,1,a.day_date) > (select coalesce(dr.date_start,'19700101') from t_drivers dr where dr.ix_driver = a.driverid)", new DateTime());
            }
        }
        /// <summary>
        ///		DBUpdate Method
        /// </summary>
        public static void DBUpdate_28_15(SqlCommand sqlCmd)
        {
            // Does nothing when the table exists. The primary key matches the grouping in Update,
            // so one row is inserted per driver, timezone and week.
            string sqlCmdTxt = @"
				IF NOT EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[t_driver_week_activities]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
				CREATE TABLE [t_driver_week_activities](
					[driverid] [bigint]  CONSTRAINT [fk_t_driver_week_activity_t_drivers] FOREIGN KEY REFERENCES [t_drivers] ([ix_driver]) NOT NULL,
					[timezone] [int] NOT NULL,
					[wk1970] [int] NOT NULL,
					[wk1970_swiss] [int] NOT NULL,
					[to_stamp] [binary](8) NOT NULL,
					[days] [int] NOT NULL,
					[days_swiss] [int] NOT NULL,
					[skip_wdays] [int] NOT NULL,
					[skip_wdays_swiss] [int] NOT NULL,
					[mindate] [datetime] NOT NULL,
					[mindate_swiss] [datetime] NOT NULL,
					[maxdate] [datetime] NOT NULL,
					[last_data] [datetime] NOT NULL,
					[target] [int] NOT NULL,
					[drive] [int] NOT NULL,
					[work] [int] NOT NULL,
					[timawork] [int] NOT NULL,
					[timaroule] [int] NOT NULL,
					[standby] [int] NOT NULL,
					[other] [int] NOT NULL,
					[other_law] [int] NOT NULL,
					[vacation] [int] NOT NULL,
					[short_pause] [int] NOT NULL,
					[absence_law] [int] NOT NULL,
					[law_eu_cut] [int] NOT NULL,
					[law_shortpause_eu_cut] [int] NOT NULL,
					[law_swiss_cut] [int] NOT NULL,
					[law_tima_eu_cut] [int] NOT NULL,
					[law_tima_shortpause_eu_cut] [int] NOT NULL,
					[law_tima_swiss_cut] [int] NOT NULL,
					CONSTRAINT [pk_driver_week_activity] PRIMARY KEY CLUSTERED ([driverid], [timezone], [wk1970])
				)
            ";
            sqlCmd.CommandText = sqlCmdTxt;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        ///		Refresh Method
        /// </summary>
        public static int Refresh(SqlCommand sqlCmd, long driverid, int timezone, DateTime updateFrom, DateTime from, DateTime to, DateTime lastCardDownload)
        {
            // Both dates are truncated to midnight so the date-only SQL literals and the Monday
            // walk line up.
            from = from.Date;
            updateFrom = updateFrom.Date;
            if (updateFrom < from)
            {
                updateFrom = from;
            }
            // Walks back to the Monday of the week but never before from. Example: with from on
            // Wednesday 2011-03-02 and updateFrom on Friday 2011-03-11, the loop stops at Monday
            // 2011-03-07. With updateFrom on Thursday 2011-03-03, it stops at from.
            while (updateFrom.DayOfWeek != DayOfWeek.Monday && updateFrom > from)
            {
                updateFrom = updateFrom.AddDays(-1);
            }


            // Returns 1 only when the earliest stored week starts exactly on from. With no rows,
            // min() is null, the CASE falls to else, and the result is 0.
            sqlCmd.CommandText = String.Format(@"
					select case min(mindate) when N'{2}' then 1 else 0 end 
					 from t_driver_week_activities where driverid = {0} and timezone = {1}
				", driverid, timezone, from.ToString("yyyyMMdd"));

            string header;
            string condition;
            // On 0 the stored weeks do not start at from, so every week of the pair is deleted and
            // rebuilt from from onward.
            if ((int)sqlCmd.ExecuteScalar() == 0) // top -
            {
                header = String.Format(@"
					delete from t_driver_week_activities where driverid = {0} and timezone = {1};
				", driverid, timezone);
                condition = String.Format(@"
					where a.driverid = {0} and a.timezone = {1} and a.day_date >= N'{2}'
				", driverid, timezone, from.ToString("yyyyMMdd"));
            }
            else
            {
                // Deletes weeks by the same DATEDIFF/7 index that Update groups by, from the week
                // of updateFrom through the week of to, inclusive.
                header = String.Format(@"
					delete from t_driver_week_activities
					 where driverid = {0} and timezone = {1} and wk1970 >= DATEDIFF(d,'19700105',N'{2}')/7 and wk1970 <= DATEDIFF(d,'19700105',N'{3}')/7;
				", driverid, timezone, updateFrom.ToString("yyyyMMdd"), to.ToString("yyyyMMdd"));
                // Year 9999 is treated as open-ended and left as it is, because AddDays near
                // DateTime.MaxValue would throw. Otherwise the step past to makes a Monday to move
                // on to the next Monday. Example: Monday 2011-03-07 becomes 2011-03-14.
                to = to.Year == DateTime.MaxValue.Year ? to : to.AddDays(1);
                // Extends the bound to the end of the week of to, so the whole deleted week is rebuilt.
                while (to.DayOfWeek != DayOfWeek.Monday && to.Year != DateTime.MaxValue.Year)
                {
                    to = to.AddDays(1);
                }


                // The upper bound is exclusive. With to on Wednesday 2011-03-09, the bound becomes
                // Monday 2011-03-14, so days through Sunday 2011-03-13 are read again.
                condition = String.Format(@"
					where a.driverid = {0} and a.timezone = {1} and a.day_date >= N'{2}' and a.day_date < N'{3}'
				", driverid, timezone, updateFrom.ToString("yyyyMMdd"), to.ToString("yyyyMMdd"));
            }

            // Returns the count ExecuteNonQuery reports for the whole batch, which can include the
            // header's deleted rows as well as the inserted weeks.
            return Update(sqlCmd, header, condition, lastCardDownload);
        }

        private static int Update(SqlCommand sqlCmd, string header, string condition, DateTime lastCardDownload = new DateTime())
        {

            // By default last_data is the latest day in the week with bit 0x40 set in flag_info,
            // or 19700101 when no day has it. A non-default lastCardDownload replaces this with
            // one literal date for every week.
            string lastCardDownLoadSql = "max(case a.flag_info & 0x40 when 0x40 then a.day_date else '19700101' end)";
            if (lastCardDownload != new DateTime())
            {
                lastCardDownLoadSql = "'" + lastCardDownload.ToString("yyyyMMdd") + "'";
            }
            // Placeholders: {0} is the EU absence cap, {1} the CH cap, {2} the Swiss start date,
            // {3} the header, {4} the condition and {5} the last_data expression. SET DATEFIRST 1
            // makes DATEPART(w) run from 1 for Monday to 7 for Sunday. skip_wdays counts weekdays
            // before the first data day, so a Wednesday start gives 2 and a weekend start gives 5.
            // In each cut, a day's absence fills up to the 480-minute EU cap but no further.
            // Example: work 300 with absence 240 gives 480, work 300 with absence 100 gives 400,
            // and work 500 with absence 240 gives 500.
            string sqlCmdText2 = String.Format(@"
				SET DATEFIRST 1;
				{3}
				insert into t_driver_week_activities ([driverid],[timezone]
				   ,[wk1970]
				   ,[wk1970_swiss]
				   ,[to_stamp]
				   ,[days]
				   ,[days_swiss]
				   ,[skip_wdays]
				   ,[skip_wdays_swiss]
				   ,[mindate]
				   ,[mindate_swiss]
				   ,[maxdate]
				   ,[last_data]
				   ,[target]
				   ,[drive]
				   ,[work]
				   ,[timawork]
				   ,[timaroule]
				   ,[standby]
				   ,[other]
				   ,[other_law]
				   ,[vacation]
				   ,[short_pause]
				   ,[absence_law]
				   ,[law_eu_cut]
				   ,[law_shortpause_eu_cut]
				   ,[law_swiss_cut]
				   ,[law_tima_eu_cut]
				   ,[law_tima_shortpause_eu_cut]
				   ,[law_tima_swiss_cut])
				select a.driverid
					,a.timezone
					,DATEDIFF(d,'19700105',a.day_date)/7 -- weeks since monday 19700101
					,case when max(a.day_date) < N'{2}' then DATEDIFF(d,'19700105',N'{2}')/7 else MAX(DATEDIFF(d,'19700105',a.day_date)/7) end -- weeks since monday 19700101
					,max(a.to_stamp)
					,count(*)
					,sum(case when a.day_date < N'{2}' then 0 else 1 end) -- weekday if valid for ch
					,case when min(DATEPART(w,a.day_date)) > 5 then 5 else min(DATEPART(w,a.day_date))-1 end -- weekday
					,case when max(a.day_date) < '20110101' then 0 when min(case when a.day_date < '20110101' then 8 else DATEPART(w,a.day_date) end) > 5 then 5 else min(case when a.day_date < '20110101' then 8 else DATEPART(w,a.day_date) end)-1 end
					,min(a.day_date)
					,case when min(a.day_date) < N'{2}' then  N'{2}' else min(a.day_date) end
					,max(a.day_date)
					,{5}
					,sum(a.[target])
					,sum(a.drive)
					,sum(a.work)
					,sum(a.timawork)
					,sum(a.timaroule)
					,sum(a.[standby])
					,sum(a.other)
					,sum(a.other_law)
					,sum(a.vacation)
					,sum(a.short_pause)
					,sum(ISNULL(s.value_minutes,0))
					,sum(case 
							when  a.drive + a.work - a.timawork + a.other_law + ISNULL(s.value_minutes,0)	< {0} / 5
								then  a.drive + a.work - a.timawork + a.other_law  + ISNULL(s.value_minutes,0) -- law_total
							when  a.drive + a.work - a.timawork + a.other_law  < {0} / 5
								then {0} / 5 -- limit
							else  a.drive + a.work - a.timawork + a.other_law  -- law_work
						 end)
					,sum(case 
							when  a.drive + a.work - a.timawork + a.other_law + a.short_pause + ISNULL(s.value_minutes,0)	< {0} / 5
								then  a.drive + a.work - a.timawork + a.other_law + a.short_pause  + ISNULL(s.value_minutes,0) -- law_total
							when  a.drive + a.work - a.timawork + a.other_law + a.short_pause  < {0} / 5
								then {0} / 5 -- limit
							else  a.drive + a.work - a.timawork + a.other_law + a.short_pause  -- law_work
						 end)
					,sum(case
							when  a.day_date < N'{2}' then 0
							when  a.drive + a.work - a.timawork + a.other_law + a.short_pause + ISNULL(s.value_minutes,0) < case when a.[target] > 0 then a.[target] else {1} / 5 end
								then  a.drive + a.work - a.timawork + a.other_law + a.short_pause + ISNULL(s.value_minutes,0)  -- law_total
							when  a.drive + a.work - a.timawork + a.other_law + a.short_pause  <  case when a.[target] > 0 then a.[target] else {1} / 5 end
								then  case when a.[target] > 0 then a.[target] else {1} / 5 end -- limit
							else  a.drive + a.work - a.timawork + a.other_law + a.short_pause  -- law_work
						 end)
					,sum(case 
							when  a.drive + a.work + a.other_law + a.timaroule + ISNULL(s.value_minutes,0)	< {0} / 5
								then  a.drive + a.work + a.other_law + a.timaroule + ISNULL(s.value_minutes,0) -- law_total
							when  a.drive + a.work + a.other_law + a.timaroule  < {0} / 5
								then {0} / 5 -- limit
							else  a.drive + a.work + a.other_law + a.timaroule  -- law_work
						 end)
					,sum(case 
							when  a.drive + a.work + a.other_law + a.timaroule + a.short_pause + ISNULL(s.value_minutes,0)	< {0} / 5
								then  a.drive + a.work + a.other_law + a.timaroule + a.short_pause + ISNULL(s.value_minutes,0) -- law_total
							when  a.drive + a.work + a.other_law + a.timaroule + a.short_pause  < {0} / 5
								then {0} / 5 -- limit
							else  a.drive + a.work + a.other_law + a.timaroule + a.short_pause  -- law_work
						 end)
					,sum(case
							when  a.day_date < N'{2}' then 0
							when  a.drive + a.work + a.other_law + a.timaroule + a.short_pause + ISNULL(s.value_minutes,0) < case when a.[target] > 0 then a.[target] else {1} / 5 end
								then  a.drive + a.work + a.other_law + a.timaroule + a.short_pause + ISNULL(s.value_minutes,0)  -- law_total
							when  a.drive + a.work + a.other_law + a.timaroule + a.short_pause  <  case when a.[target] > 0 then a.[target] else {1} / 5 end
								then  case when a.[target] > 0 then a.[target] else {1} / 5 end -- limit
							else  a.drive + a.work + a.other_law + a.timaroule + a.short_pause  -- law_work
						 end)
					from t_driver_day_activities a
					left outer join	t_driver_supplement s on s.type = 2 and s.ix_driver = a.driverid and s.date_d = a.day_date
						and exists (select * from t_supplement_base_types t where t.id = s.basetypeid and t.stpLawFlag = 1) 
					{4}
					group by driverid,timezone,DATEDIFF(d,'19700105',a.day_date)/7
				;
				"
           , WEEKAVERAGEMAXABSENCEMINUTES_EU 
           , WEEKAVERAGEMAXABSENCEMINUTES_CH 
           , WEEKAVERAGEVALIDSTART_SQL_CH 
		   , header
		   , condition
		   , lastCardDownLoadSql
		   );


            sqlCmd.CommandText = sqlCmdText2;
            // The value is in seconds. The insert-select can read every day row of the selected
            // drivers.
            sqlCmd.CommandTimeout = 600;

            // The delete in the header and the insert run as one batch, so a failure in either one
            // surfaces here as an exception.
            return sqlCmd.ExecuteNonQuery();
        }
    }
}
