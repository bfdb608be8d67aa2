/*
 * Builds and maintains t_driver_week_activities, a per-driver, per-timezone, per-week roll-up of
 * t_driver_day_activities, where the week number is DATEDIFF in days from the Monday '19700105',
 * divided by 7. Three DBUpdate helpers manage the table itself: one creates it, one adds two
 * columns and rebuilds an empty table, and one deletes rows for driver/timezone pairs whose EU and
 * tima cuts differ. Refresh decides which stored weeks to delete and which days to re-aggregate
 * for one pair. It passes both to the private Update as SQL fragments, and Update runs the delete
 * ahead of a single INSERT ... SELECT batch. Every helper runs on the caller's SqlCommand, so they
 * all share its connection and session. Values are formatted directly into the SQL text.
 */
using Microsoft.SqlServer.Server;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace DradeVik.Tplus.Server
{
    public static class WeekSummary
    {
        /// <summary>
        /// Update divides these limits by 5 to get a per-day cap. The EU columns use 2400/5 = 480
        /// minutes. The Swiss columns use 2880/5 = 576 minutes when a day has no positive target.
        /// </summary>
        public const int WEEKAVERAGEMAXABSENCEMINUTES_EU = 2400; // 40 hours
        public const int WEEKAVERAGEMAXABSENCEMINUTES_CH = 2880; // 48 hours
        public const int WEEKAVERAGEMAXWORKMINUTES = 3600; //60 hours

        /// <summary>
        /// Days before this date add 0 to the Swiss columns and are left out of days_swiss. The
        /// skip_wdays_swiss expression in Update writes the same date as a literal instead of using
        /// this constant.
        /// </summary>
        public const string WEEKAVERAGEVALIDSTART_SQL_CH = "20110101";

        /**
            DB Update Helper for db update from own sql Installer due use of cmp_compute clause to group by week
            Should be called for every updated driver which driving time seemed to be wrong
        */
        public static void DBUpdate_40_08(SqlCommand sqlCmd)
        {
            // For each driver/timezone pair with at least one week where law_eu_cut differs from
            // law_tima_eu_cut, this finds the earliest such mindate. It then deletes that week and
            // every later week of the pair. Nothing is re-inserted here. If all rows of a pair are
            // removed, a later Refresh finds min(mindate) NULL and rebuilds the pair.
            var sqlCommandText = @"
                select driverid as tdriverid , timezone as ttimezone, min(mindate) as tfromdate
                into #tmp
                from t_driver_week_activities where law_eu_cut <> law_tima_eu_cut
                group by driverid,timezone;

                delete from t_driver_week_activities 
                from t_driver_week_activities a 
                inner join #tmp p on a.driverid = p.tdriverid and a.timezone = p.ttimezone and a.mindate >= p.tfromdate
            ";
            sqlCmd.CommandText = sqlCommandText;
            sqlCmd.ExecuteNonQuery();

            // The local temp table #tmp belongs to the connection's session, so it still exists
            // for this second command. Both commands must therefore run on the same connection.
            sqlCommandText = @"
                drop table #tmp;
            ";
            sqlCmd.CommandText = sqlCommandText;
            sqlCmd.ExecuteNonQuery();
        }


        /**
        DB Update Helper for db update from own sql Installer due use of cmp_compute clause to group by week
        Should be called for every updated driver which driving time seemed to be wrong
        */
        public static void DBUpdate_28_23(SqlCommand sqlCmd)
        {
            // When law_tima_shortpause_eu_cut is missing, the table is emptied before both columns
            // are added. As a result, no row from before the change is left holding the default 0.
            var sqlCommandText = String.Format(@"
				if not exists (SELECT * FROM sysobjects O INNER JOIN syscolumns C ON O.ID=C.ID 
					WHERE ObjectProperty(O.ID,'IsUserTable')=1 AND O.Name = 't_driver_week_activities' AND C.Name = 'law_tima_shortpause_eu_cut')
					BEGIN
						TRUNCATE table t_driver_week_activities;
						ALTER TABLE t_driver_week_activities ADD law_tima_shortpause_eu_cut [int] NOT NULL default 0;
						ALTER TABLE t_driver_week_activities ADD law_shortpause_eu_cut [int] NOT NULL default 0;
					END
			");

            sqlCmd.CommandText = sqlCommandText;
            sqlCmd.ExecuteNonQuery();

            // A count of zero means either the truncate just ran or the table was already empty.
            // Both cases lead to the full rebuild below.
            sqlCmd.CommandText = "select count(*) from t_driver_week_activities";

            if ((int)sqlCmd.ExecuteScalar() == 0)
            {
                // The header is empty because the table is empty, so the insert cannot collide
                // with the primary key. The condition keeps days from the calendar day of the
                // driver's date_start onward, and every day when date_start is NULL. Days of
                // drivers with no t_drivers row compare against NULL and are left out.
                // lastCardDownload keeps its default, so last_data comes from the flagged days.
                Update(sqlCmd, "", 
                        "where dateadd(d,1,a.day_date) > (select coalesce(dr.date_start,'19700101') from t_drivers dr where dr.ix_driver = a.driverid)");
            }

        }


        /**
            DB Update Helper for db update from own sql Installer due use of cmp_compute clause to group by week
            Should be called for every updated driver which driving time seemed to be wrong

            al004 3305 adds law_eu_cut / law_swiss_cut
        */
        public static void DBUpdate_28_15(SqlCommand sqlCmd)
        {
            // The primary key on driverid, timezone and wk1970 allows one row per pair and week.
            // Update relies on its header deleting a week before that week is inserted again.
            var sqlCommandText = string.Format(@"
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
            ");

            sqlCmd.CommandText = sqlCommandText;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns Update's affected-row count. from is the earliest day kept for the pair and
        /// updateFrom is where a partial refresh starts. lastCardDownload is written as last_data
        /// unless it is left at its default.
        /// </summary>
        public static int Refresh(SqlCommand sqlCmd, long driverid, int timezone, DateTime updateFrom, DateTime from, DateTime to, DateTime lastCardDownload)
        {
            from = from.Date;
            updateFrom = updateFrom.Date;

            // check if updateFrom is first day of the week
            if (updateFrom < from)
                updateFrom = from;
            // Steps back to the week's Monday so that whole weeks are replaced, but never goes
            // earlier than from. Example: if updateFrom is a Thursday and from is the Tuesday
            // before it, the loop stops on Tuesday.
            while (updateFrom.DayOfWeek != DayOfWeek.Monday && updateFrom > from)
                updateFrom = updateFrom.AddDays(-1);

            string head;
            string body;
            // ok date range starts in the middle of any week so inserted the week from mindate first
			// also insert or always update changes in the last week if more data was requested
            sqlCmd.CommandText = String.Format(@"
					select case min(mindate) when N'{2}' then 1 else 0 end 
					 from t_driver_week_activities where driverid = {0} and timezone = {1}
				", driverid, timezone, from.ToString("yyyyMMdd"));
            // The query yields 0 when the stored earliest mindate differs from from, or when the
            // pair has no rows and min is NULL. In that case every row of the pair is deleted and
            // rebuilt starting at from.
            if ((int)sqlCmd.ExecuteScalar() == 0)
            {
                head = String.Format(@"
					delete from t_driver_week_activities where driverid = {0} and timezone = {1};
				", driverid, timezone);

                body = String.Format(@"
					where a.driverid = {0} and a.timezone = {1} and a.day_date >= N'{2}'
				", driverid, timezone, from.ToString("yyyyMMdd"));
            }
            else
            {
                // The added day is taken back by DATEADD(d,-1,...) in the SQL, so the last
                // included week is the one containing to's date. The step is skipped in the year
                // of DateTime.MaxValue because AddDays would overflow there, and the SQL then ends
                // one day earlier.
                to = to.Year == DateTime.MaxValue.Year ? to : to.AddDays(1);
                // Otherwise only whole weeks from updateFrom's week through the week of the last
                // included day are replaced. The DATEDIFF expression is the same week number as
                // wk1970 in Update.
                head = String.Format(@"
					delete from t_driver_week_activities
					 where driverid = {0} and timezone = {1} and wk1970 >= DATEDIFF(d,'19700105',N'{2}')/7
					   and wk1970 <= DATEDIFF(d,'19700105',DATEADD(d,-1,N'{3}'))/7;
				", driverid, timezone, updateFrom.ToString("yyyyMMdd"), to.ToString("yyyyMMdd"));
                body = String.Format(@"
					where a.driverid = {0} and a.timezone = {1} and a.day_date >= N'{2}'
					  and DATEDIFF(d,'19700105',a.day_date)/7 <= DATEDIFF(d,'19700105',DATEADD(d,-1,N'{3}'))/7
				", driverid, timezone, updateFrom.ToString("yyyyMMdd"), to.ToString("yyyyMMdd"));
            }

            return Update(sqlCmd, head, body, lastCardDownload);
        }


        /// <summary>
        /// header is SQL placed before the insert, normally a delete covering the same weeks.
        /// condition is the WHERE clause over t_driver_day_activities, aliased a. Because rows are
        /// grouped by week, any week the condition reaches must already be deleted, or the insert
        /// breaks the primary key.
        /// </summary>
        private static int Update(SqlCommand sqlCmd, string header, string condition, DateTime lastCardDownload = default(DateTime))
        {

            // add Save / Partial Day / Fully Day (but we'don't have a valid DD stamp)
            string maxlastData = @"max(case a.flag_info & 0x40 when 0x40 then a.day_date else '19700101' end)";
            if (lastCardDownload != default(DateTime))
            {
                maxlastData = "'"
                    + lastCardDownload.ToString("yyyyMMdd")
                    + "'";
            }

            // The format arguments are {0} and {1}, the EU and Swiss weekly limits; {2}, the Swiss
            // start; {3}, the header; {4}, the condition; and {5}, the last_data expression. With
            // SET DATEFIRST 1, DATEPART(w) counts Monday as 1 through Sunday as 7. For skip_wdays,
            // a week whose first day is Wednesday stores 3-1 = 2, and one starting on Saturday or
            // Sunday stores 5. Each cut column sums, per day, the work measure topped up by law
            // supplement minutes up to the daily cap. With a cap of 480: work 300 with supplement
            // 100 gives 400, work 300 with supplement 240 gives 480, and work 500 gives 500.
            var sqlCommandText = String.Format(
            // header additional condition - frame from overlap or recard handling
             // Setting the DATEFIRST to 1 so that the datepart in the following select is starting from Monday
             @"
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
				", WEEKAVERAGEMAXABSENCEMINUTES_EU, WEEKAVERAGEMAXABSENCEMINUTES_CH, WEEKAVERAGEVALIDSTART_SQL_CH
				 , header, condition, maxlastData);

            sqlCmd.CommandText = sqlCommandText;
			// The timeout stays set on the caller's command after this method returns.
			sqlCmd.CommandTimeout = 600; // 10min
            // The returned count can include rows removed by the header's delete as well as the
            // inserted weeks.
            return sqlCmd.ExecuteNonQuery();
        }
    }
}
