/*
 * Stores per-driver, per-day correction rows in t_driver_day_shift_diffs and publishes two views
 * that add those corrections onto the daily and running totals of t_driver_day_activities.
 * CreateViews needs the table and its *_external columns to exist first, because SQL Server checks
 * view columns when a view is created. CreateTable provides them for a new database and
 * UpdateTable2 for an older table layout. Replace rewrites one driver's rows for a day range
 * inside a single transaction, and Read loads rows back through Fill. Insert parameters and reader
 * columns are bound by position, so SQLINSERT, AddParm, SetParmValues and Fill must keep one
 * column order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Server;

namespace DradeVik.Tplus.Data
{
    public static class DriverDayShiftCorrectionLoader
    {
        /// <summary>
        /// The columns are listed in the same order that Fill reads by index. The private Read
        /// carries its own copy of this list with a driver, timezone and day filter added, so a
        /// column change has to be made in both lists and in Fill.
        /// </summary>
        private const string SQLSELECT = @"SELECT
             [id_driver]
            ,[timezone]
            ,[day_date]
            ,[start_date]
            ,[end_date]
            ,[split_info]
            ,[mt_drive]
            ,[mt_work]
            ,[mt_standby]
            ,[mt_short_pause]
            ,[mt_tima]
            ,[mt_tima_short_work]

            ,[mt_drive_external]
            ,[mt_work_external]
            ,[mt_standby_external]
            ,[mt_short_pause_external]
         from t_driver_day_shift_diffs";

        private const string SQLINSERT = @"INSERT INTO [t_driver_day_shift_diffs] (
             [id_driver]
            ,[timezone]
            ,[day_date]
            ,[start_date]
            ,[end_date]
            ,[split_info]
            ,[mt_drive]
            ,[mt_work]
            ,[mt_standby]
            ,[mt_short_pause]
            ,[mt_tima]
            ,[mt_tima_short_work]

            ,[mt_drive_external]
            ,[mt_work_external]
            ,[mt_standby_external]
            ,[mt_short_pause_external]
         ) VALUES (
            @id_driver
            ,@timezone
            ,@day_date
            ,@start_date
            ,@end_date
            ,@split_info
            ,@mt_drive
            ,@mt_work
            ,@mt_standby
            ,@mt_short_pause
            ,@mt_tima
            ,@mt_tima_short_work

            ,@mt_drive_external
            ,@mt_work_external
            ,@mt_standby_external
            ,@mt_short_pause_external
         );";

        /// <summary>
        /// The table is created only when no user table of that name exists, so this can run on
        /// every start. An existing table is left as it is even if its columns differ; adding or
        /// dropping columns is left to UpdateTable2.
        /// </summary>
        public static void CreateTable(SqlCommand sqlCmd)
        {
            // Under the primary key, one driver, timezone, day and split type may hold several
            // rows, but only if their start_date differs. The unique key requires the same of
            // end_date. All counters are smallint, so they hold only -32768..32767.
            String cmdText = @"
            IF NOT EXISTS(SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_driver_day_shift_diffs') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)               
                CREATE TABLE t_driver_day_shift_diffs(
                    id_driver bigint NOT NULL,
                    timezone int NOT NULL,
                    day_date datetime NOT NULL,
                    start_date datetime NOT NULL,
                    end_date datetime NOT NULL,
                    split_info smallint NOT NULL,
                    mt_drive smallint NOT NULL,
                    mt_work smallint NOT NULL,
                    mt_standby smallint NOT NULL,
                    mt_short_pause smallint NOT NULL,
                    mt_tima smallint NOT NULL,
                    mt_tima_short_work smallint NOT NULL,

                    mt_drive_external smallint NOT NULL,
                    mt_work_external smallint NOT NULL,
                    mt_standby_external smallint NOT NULL,
                    mt_short_pause_external smallint NOT NULL,

                    constraint pk_driver_day_shift_splits PRIMARY KEY CLUSTERED(id_driver, timezone, day_date, split_info, start_date),
	                constraint uk_driver_day_shift_splits UNIQUE(id_driver, timezone, day_date, split_info, end_date)
				)
			";
            sqlCmd.CommandText = cmdText;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Both balance views are rebuilt from scratch on each call: each view is dropped if it
        /// exists and then created. Each statement is sent as its own command because SQL Server
        /// requires CREATE VIEW to be the first statement of a batch.
        /// </summary>
        public static void CreateViews(SqlCommand sqlCmd)
        {
            // The IsView check lets the drop be skipped on a fresh database, so the following
            // CREATE VIEW can run on every call.
            String cmdText = @"
                if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_activities_predate_shift]') AND OBJECTPROPERTY(id, N'IsView') = 1)
				    drop view v_driver_day_activities_predate_shift
			";
            sqlCmd.CommandText = cmdText;
            sqlCmd.ExecuteNonQuery();

            // sd (split_info 1) is the correction for that same day and is added to the daily
            // columns such as drive, work, short_pause, their external forms, timawork and
            // timashortwork. sa (split_info 2) and ss (split_info 0x10) are added to the running
            // s_* and saldo columns. ss matches only when its day_date equals the driver's
            // start_calculation and is not after the activity day, so it shifts start_calculation
            // and every later day. An absent row gives NULL, which coalesce turns into 0: with
            // a.s_drive 300, sa.mt_drive 15 and no ss row, s_drive is 315.
            cmdText = @"
	            create view v_driver_day_activities_predate_shift
	            as
	            select a.saldo 
						+ coalesce(sa.mt_drive + sa.mt_work,0)
						+ coalesce(ss.mt_drive + ss.mt_work,0)
			            + [s_report_0] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 0)
			            + [s_report_1] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 1)
			            + [s_report_2] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 2)
			            + [s_report_3] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 3)
			            + [s_report_4] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 4)
			            as [saldo_report]

		            ,[saldo_standby]
						+ coalesce(sa.mt_drive + sa.mt_work + sa.mt_standby,0)
						+ coalesce(ss.mt_drive + ss.mt_work + ss.mt_standby,0)
			            + [s_report_0] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 0)
			            + [s_report_1] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 1)
			            + [s_report_2] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 2)
			            + [s_report_3] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 3)
			            + [s_report_4] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 4)
			            as [saldo_report_standby]
		            ,	0.0
                        + [report_0] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 0)
			            + [report_1] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 1)
			            + [report_2] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 2)
			            + [report_3] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 3)
			            + [report_4] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 4)
			            as [report_addition_balance]
						
					,a.driverid, a.day_date, a.timezone
					,a.to_stamp
			        ,a.[target]
                    ,a.distance
                    ,a.s_distance
			        
			        ,s.start_date as shift_start
					,s.end_date as shift_end
					,coalesce(s.mt_shift,0) as shift_duration

					-- debug
					,sd.mt_drive + sd.mt_work + sd.mt_standby + sd.mt_short_pause as day_corr
					,sa.mt_drive + sa.mt_work + sa.mt_standby + sa.mt_short_pause as sum_corr
					,ss.mt_drive + ss.mt_work + ss.mt_standby + ss.mt_short_pause as start_corr

                    ,drive + coalesce(sd.mt_drive,0) as drive
			        ,work + coalesce(sd.mt_work,0) as work
			        ,[standby] + coalesce(sd.mt_standby,0) as [standby]
			        ,a.vacation
                    ,a.other
                    ,a.other_law
			        ,short_pause + coalesce(sd.mt_short_pause,0)as short_pause

                    ,drive_external + coalesce(sd.mt_drive_external,0) as drive_external
			        ,work_external + coalesce(sd.mt_work_external,0) as work_external
                    ,standby_external + coalesce(sd.mt_standby_external,0) as standby_external
                    ,short_pause_external + coalesce(sd.mt_short_pause_external,0) as short_pause_external

			        ,a.report_0,a.report_1,a.report_2,a.report_3,a.report_4,a.s_target
                    ,a.s_drive 
						+ coalesce(sa.mt_drive,0)
						+ coalesce(ss.mt_drive,0) as s_drive

                    ,a.s_drive_external
						+ coalesce(sa.mt_drive_external,0)
						+ coalesce(ss.mt_drive_external,0) as s_drive_external

			        ,a.s_work 
						+ coalesce(sa.mt_work,0)
						+ coalesce(ss.mt_work,0) as s_work

			        ,a.s_work_external
						+ coalesce(sa.mt_work_external,0)
						+ coalesce(ss.mt_work_external,0) as s_work_external

			        ,a.s_short_pause 
						+ coalesce(sa.mt_short_pause,0)
						+ coalesce(ss.mt_short_pause,0) as s_short_pause

			        ,a.s_short_pause_external
						+ coalesce(sa.mt_short_pause_external, 0)
						+ coalesce(ss.mt_short_pause_external, 0) as s_short_pause_external

			        ,a.s_standby 
						+ coalesce(sa.mt_standby,0)
						+ coalesce(ss.mt_standby,0) as s_standby

			        ,a.s_standby_external
						+ coalesce(sa.mt_standby_external,0)
						+ coalesce(ss.mt_standby_external,0) as s_standby_external

			        ,a.s_other,a.s_other_law,a.s_report_0,a.s_report_1,a.s_report_2,a.s_report_3,a.s_report_4
			        
                    ,a.saldo 
						+ coalesce(sa.mt_drive + sa.mt_work,0)
						+ coalesce(ss.mt_drive + ss.mt_work,0) as saldo

			        ,a.saldo_standby 
						+ coalesce(sa.mt_drive + sa.mt_work + sa.mt_standby,0)
						+ coalesce(ss.mt_drive + ss.mt_work + ss.mt_standby,0) as saldo_standby

			        ,a.saldo_vacation
    		        ,a.saldo_law 
						+ coalesce(sa.mt_drive + sa.mt_work + sa.mt_short_pause,0)
						+ coalesce(ss.mt_drive + ss.mt_work + ss.mt_short_pause,0) as saldo_law
			        ,a.saldo_standby_law 
						+ coalesce(sa.mt_drive + sa.mt_work + sa.mt_standby + sa.mt_short_pause,0)
						+ coalesce(ss.mt_drive + ss.mt_work + ss.mt_standby + ss.mt_short_pause,0) as saldo_standby_law
			        ,a.allow_week_law,a.allow_standby_week_law,a.flag_info,a.timapending
			        ,timawork + coalesce(sd.mt_tima,0) as  timawork
			        ,timashortwork + coalesce(sd.mt_tima_short_work,0) as timashortwork
			        ,a.timaroule
			        ,a.s_timawork 
						+ coalesce(sa.mt_tima,0)
						+ coalesce(ss.mt_tima,0) as s_timawork
			        ,a.s_timashortwork
						+ coalesce(sa.mt_tima_short_work,0)
						+ coalesce(ss.mt_tima_short_work,0) as s_timashortwork
			        ,a.s_timaroule,a.timarouleweek,a.s_timarouleweek,a.rule_ctr_type
			        ,a.rule_ctr_0,a.rule_ctr_1,a.rule_ctr_2,a.rule_ctr_3,a.rule_ctr_4,a.rule_ctr_5,a.s_rule_ctr_0,a.s_rule_ctr_1,a.s_rule_ctr_2,a.s_rule_ctr_3,a.s_rule_ctr_4,a.s_rule_ctr_5

		        from t_driver_day_activities a
				inner join t_drivers d on d.ix_driver = a.driverid
		        left outer join v_driver_day_shifts s on s.timezone = a.timezone and s.id_driver = a.driverid and s.day_date = a.day_date
		        left outer join t_driver_day_shift_diffs sd on sd.timezone = a.timezone and sd.id_driver = a.driverid and sd.day_date = a.day_date and sd.split_info = 1
		        left outer join t_driver_day_shift_diffs sa on sa.timezone = a.timezone and sa.id_driver = a.driverid and sa.day_date = a.day_date and sa.split_info = 2
		        left outer join t_driver_day_shift_diffs ss on ss.timezone = a.timezone and ss.id_driver = a.driverid 
																and ss.day_date <= a.day_date and ss.day_date = d.start_calculation and ss.split_info = 0x10
             ";

            // saldo_report and saldo_report_standby take the corrected balance and add each
            // s_report_N multiplied by addition_balance of report column N.
            // report_addition_balance does the same for the daily report_N values, starting from
            // 0.0. The debug columns day_corr, sum_corr and start_corr have no coalesce, so each
            // is NULL when its correction row is absent. Every join that matches more than one
            // diff row repeats the activity row once per match.
            sqlCmd.CommandText = cmdText;
            sqlCmd.ExecuteNonQuery();

            // The post-date view is dropped and recreated in the same way as the pre-date view.
            cmdText = @"
                if exists (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[v_driver_day_activities_postdate_shift]') AND OBJECTPROPERTY(id, N'IsView') = 1)
				    drop view v_driver_day_activities_postdate_shift
			";
            sqlCmd.CommandText = cmdText;
            sqlCmd.ExecuteNonQuery();

            // The column formulas match the pre-date view; only the sources differ. Shifts come
            // from v_driver_day_shifts_post, and the corrections use split_info 3 for the day, 4
            // for the running totals and 0x11 for the start_calculation row. Editing a formula
            // therefore means editing both view strings.
            cmdText = @"
	            create view v_driver_day_activities_postdate_shift
	            as 
	            select a.saldo 
						+ coalesce(sa.mt_drive + sa.mt_work,0)
						+ coalesce(ss.mt_drive + ss.mt_work,0)
			            + [s_report_0] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 0)
			            + [s_report_1] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 1)
			            + [s_report_2] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 2)
			            + [s_report_3] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 3)
			            + [s_report_4] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 4)
			            as [saldo_report]

		            ,[saldo_standby]
						+ coalesce(sa.mt_drive + sa.mt_work + sa.mt_standby,0)
						+ coalesce(ss.mt_drive + ss.mt_work + ss.mt_standby,0)
			            + [s_report_0] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 0)
			            + [s_report_1] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 1)
			            + [s_report_2] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 2)
			            + [s_report_3] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 3)
			            + [s_report_4] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 4)
			            as [saldo_report_standby]
		            ,	0.0
                        + [report_0] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 0)
			            + [report_1] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 1)
			            + [report_2] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 2)
			            + [report_3] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 3)
			            + [report_4] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 4)
			            as [report_addition_balance]
						
					,a.driverid, a.day_date, a.timezone
					,a.to_stamp
			        ,a.[target]
                    ,a.distance
                    ,a.s_distance
			        
			        ,s.start_date as shift_start
					,s.end_date as shift_end
					,coalesce(s.mt_shift,0) as shift_duration

					-- debug
					,sd.mt_drive + sd.mt_work + sd.mt_standby + sd.mt_short_pause as day_corr
					,sa.mt_drive + sa.mt_work + sa.mt_standby + sa.mt_short_pause as sum_corr
					,ss.mt_drive + ss.mt_work + ss.mt_standby + ss.mt_short_pause as start_corr

                    ,drive + coalesce(sd.mt_drive,0) as drive
			        ,work + coalesce(sd.mt_work,0) as work
			        ,[standby] + coalesce(sd.mt_standby,0) as [standby]
			        ,a.vacation,a.other,a.other_law
			        ,short_pause + coalesce(sd.mt_short_pause,0)as short_pause

                    ,drive_external + coalesce(sd.mt_drive_external,0) as drive_external
			        ,work_external + coalesce(sd.mt_work_external,0) as work_external
                    ,standby_external + coalesce(sd.mt_standby_external,0) as standby_external
                    ,short_pause_external + coalesce(sd.mt_short_pause_external,0) as short_pause_external

			        ,a.report_0,a.report_1,a.report_2,a.report_3,a.report_4,a.s_target
                    ,a.s_drive 
						+ coalesce(sa.mt_drive,0)
						+ coalesce(ss.mt_drive,0) as s_drive

                    ,a.s_drive_external
						+ coalesce(sa.mt_drive_external,0)
						+ coalesce(ss.mt_drive_external,0) as s_drive_external

			        ,a.s_work 
						+ coalesce(sa.mt_work,0)
						+ coalesce(ss.mt_work,0) as s_work

			        ,a.s_work_external
						+ coalesce(sa.mt_work_external,0)
						+ coalesce(ss.mt_work_external,0) as s_work_external

			        ,a.s_short_pause 
						+ coalesce(sa.mt_short_pause,0)
						+ coalesce(ss.mt_short_pause,0) as s_short_pause

			        ,a.s_short_pause_external
						+ coalesce(sa.mt_short_pause_external, 0)
						+ coalesce(ss.mt_short_pause_external, 0) as s_short_pause_external

			        ,a.s_standby 
						+ coalesce(sa.mt_standby,0)
						+ coalesce(ss.mt_standby,0) as s_standby

			        ,a.s_standby_external
						+ coalesce(sa.mt_standby_external,0)
						+ coalesce(ss.mt_standby_external,0) as s_standby_external

			        ,a.s_other,a.s_other_law,a.s_report_0,a.s_report_1,a.s_report_2,a.s_report_3,a.s_report_4
			        
                    ,a.saldo 
						+ coalesce(sa.mt_drive + sa.mt_work,0)
						+ coalesce(ss.mt_drive + ss.mt_work,0) as saldo
			        ,a.saldo_standby 
						+ coalesce(sa.mt_drive + sa.mt_work + sa.mt_standby,0)
						+ coalesce(ss.mt_drive + ss.mt_work + ss.mt_standby,0) as saldo_standby
			        ,a.saldo_vacation
    		        ,a.saldo_law 
						+ coalesce(sa.mt_drive + sa.mt_work + sa.mt_short_pause,0)
						+ coalesce(ss.mt_drive + ss.mt_work + ss.mt_short_pause,0) as saldo_law
			        ,a.saldo_standby_law 
						+ coalesce(sa.mt_drive + sa.mt_work + sa.mt_standby + sa.mt_short_pause,0)
						+ coalesce(ss.mt_drive + ss.mt_work + ss.mt_standby + ss.mt_short_pause,0) as saldo_standby_law
			        ,a.allow_week_law,a.allow_standby_week_law,a.flag_info,a.timapending
			        ,timawork + coalesce(sd.mt_tima,0) as  timawork
			        ,timashortwork + coalesce(sd.mt_tima_short_work,0) as timashortwork
			        ,a.timaroule
			        ,a.s_timawork 
						+ coalesce(sa.mt_tima,0)
						+ coalesce(ss.mt_tima,0) as s_timawork
			        ,a.s_timashortwork
						+ coalesce(sa.mt_tima_short_work,0)
						+ coalesce(ss.mt_tima_short_work,0) as s_timashortwork
			        ,a.s_timaroule,a.timarouleweek,a.s_timarouleweek,a.rule_ctr_type
			        ,a.rule_ctr_0,a.rule_ctr_1,a.rule_ctr_2,a.rule_ctr_3,a.rule_ctr_4,a.rule_ctr_5,a.s_rule_ctr_0,a.s_rule_ctr_1,a.s_rule_ctr_2,a.s_rule_ctr_3,a.s_rule_ctr_4,a.s_rule_ctr_5

		        from t_driver_day_activities a
				inner join t_drivers d on d.ix_driver = a.driverid
		        left outer join v_driver_day_shifts_post s on s.timezone = a.timezone and s.id_driver = a.driverid and s.day_date = a.day_date
		        left outer join t_driver_day_shift_diffs sd on sd.timezone = a.timezone and sd.id_driver = a.driverid and sd.day_date = a.day_date and sd.split_info = 3
		        left outer join t_driver_day_shift_diffs sa on sa.timezone = a.timezone and sa.id_driver = a.driverid and sa.day_date = a.day_date and sa.split_info = 4
		        left outer join t_driver_day_shift_diffs ss on ss.timezone = a.timezone and ss.id_driver = a.driverid 
																and ss.day_date <= a.day_date and ss.day_date = d.start_calculation and ss.split_info = 0x11
            ";
            sqlCmd.CommandText = cmdText;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Replaces one driver's rows for one timezone whose day_date lies in [start, end) with the
        /// given items. When needed it also replaces the overall PreStart/PostStart rows. The
        /// return value is 0 on every path.
        /// </summary>
        public static int Replace(SqlConnection connection, DBTimeZone dbtz, long idDriver, DateTime start, DateTime end, List<DriverDayShiftSplit> items, DateTime startCalculation)
        {
            // A null list returns before anything is deleted. An empty list still runs the delete
            // and inserts nothing, so passing an empty list clears the period.
            if (items == null)
                return 0;
            // end is exclusive: with start at day 1 and end at day 8, the delete removes days 1
            // through 7.
            string cmdText = "delete from t_driver_day_shift_diffs where timezone = @timezone and id_driver = @id_driver and day_date >= @from and day_date < @to;";
            // This is set as soon as any item is an overall row, and it adds the second delete
            // below.
            bool hasOverall = false;
            foreach (var it in items)
            {
                if (it.SplitInfo == DriverDayShiftSplit.SplitTypes.PreStart || it.SplitInfo == DriverDayShiftSplit.SplitTypes.PostStart)
                {
                    hasOverall = true;
                    break;
                }
            }
            // The PreStart/PostStart rows are matched by split_info alone, without a date range, so they
            // are wiped whenever the caller sends one or when [start, end) straddles
            // startCalculation. Otherwise a stale overall row would survive and still be joined by
            // the balance views.
            if ( hasOverall || (start < startCalculation && end >= startCalculation) )
                cmdText += string.Format("  delete from t_driver_day_shift_diffs where timezone = @timezone and id_driver = @id_driver and split_info in ({0},{1})\n", (int)DriverDayShiftSplit.SplitTypes.PreStart, (int)DriverDayShiftSplit.SplitTypes.PostStart);
            using (var command = connection.CreateCommand())
            {
                command.CommandText = cmdText;
                // The delete uses idDriver and dbtz.TzIndex, but each inserted row carries its
                // item's own IdDriver and Timezone. For the inserts to land in the range that was
                // just cleared, those item values must equal the arguments; Replace does not
                // compare them.
                command.Parameters.AddWithValue("@id_driver", idDriver);
                command.Parameters.AddWithValue("@timezone", dbtz.TzIndex);
                command.Parameters.AddWithValue("@from", start);
                command.Parameters.AddWithValue("@to", end);

                // The delete and all the inserts run in one ReadCommitted transaction. If any
                // statement throws, Commit is never reached, and disposing the uncommitted
                // SqlTransaction rolls it back, so the previous rows stay in place.
                using (var transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                // SqlCommand refuses to execute on a connection that has a pending local
                // transaction unless the command is enlisted in it.
                command.Transaction = transaction;
                command.ExecuteNonQuery();

                if (items.Count > 0)
                {
                    command.CommandText = SQLINSERT;
                    // The delete's AddWithValue parameters are dropped and replaced by the sixteen
                    // typed ones from AddParm. The command is then prepared once and reused for
                    // every row, with only the values changing.
                    command.Parameters.Clear();
                    AddParm(command);
                    command.Prepare();

                    foreach (DriverDayShiftSplit it in items)
                    {
                        // Overall rows are inserted whatever their Day; all other rows are limited
                        // to [start, end).
                        if (it.SplitInfo != DriverDayShiftSplit.SplitTypes.PreStart && it.SplitInfo != DriverDayShiftSplit.SplitTypes.PostStart)
                        {
                            if (it.Day < start) continue;
                            // This is break, not continue: the loop ends at the first day-range
                            // item on or after end. Any in-range items that come after it in the
                            // list are not written.
                            if (it.Day >= end) break;
                        }
                        // Two items with the same start_date, or the same end_date, on the same
                        // day and split type violate a table key. The insert then throws, and the
                        // whole Replace is rolled back.
                        SetParmValues(command, it);
                        command.ExecuteNonQuery();
                    } // foreach
                }

                command.Transaction.Commit();
                }
            }

            return 0;
        }

        /// <summary>
        /// Maps one reader row by ordinal to a DriverDayShiftSplit, so the row must come from a
        /// SELECT with the sixteen columns in table order. The direct casts throw on NULL or on a
        /// column of another SQL type. split_info arrives as Int16 (smallint) and is widened to int
        /// before the enum cast.
        /// </summary>
        private static DriverDayShiftSplit Fill(SqlDataReader dr)
        {
            return new DriverDayShiftSplit
            {
                IdDriver = (long)dr[0],
                Timezone = (int)dr[1],
                Day = (DateTime)dr[2],
                Start = (DateTime)dr[3],
                End = (DateTime)dr[4],
                SplitInfo = (DriverDayShiftSplit.SplitTypes)(int)(Int16)dr[5],
                MtDrive = (Int16)dr[6],
                MtWork = (Int16)dr[7],
                MtStandby = (Int16)dr[8],
                MtShortPause = (Int16)dr[9],
                MtTima = (Int16)dr[10],
                MtTimaShortWork = (Int16)dr[11],

                MtDriveExternal = (Int16)dr[12],
                MtWorkExternal = (Int16)dr[13],
                MtStandbyExternal = (Int16)dr[14],
                MtShortPauseExternal = (Int16)dr[15],
            };
        }

        /// <summary>
        /// Creates a command on the caller's connection, lets the private overload run the query,
        /// and disposes the command when the list has been read. The connection must already be
        /// open for ExecuteReader.
        /// </summary>
        public static List<DriverDayShiftSplit> Read(SqlConnection connection, long idDriver, DateTime from, DateTime to, int timezone)
        {
            using (var command = connection.CreateCommand())
            {
                return Read(command, idDriver, from, to, timezone);
            }
        }

        /// <summary>
        /// Returns the rows for one driver and timezone with day_date in [from, to). Overall rows
        /// are included only when their own day_date falls in that range. When nothing matches the
        /// result is an empty list, not null. Row order is not fixed because the query has no ORDER
        /// BY.
        /// </summary>
        private static List<DriverDayShiftSplit> Read(SqlCommand command, long idDriver, DateTime from, DateTime to, int timezone)
        {
            command.CommandText = @"SELECT
                 [id_driver]
                ,[timezone]
                ,[day_date]
                ,[start_date]
                ,[end_date]
                ,[split_info]
                ,[mt_drive]
                ,[mt_work]
                ,[mt_standby]
                ,[mt_short_pause]
                ,[mt_tima]
                ,[mt_tima_short_work]

                ,[mt_drive_external]
                ,[mt_work_external]
                ,[mt_standby_external]
                ,[mt_short_pause_external]
             from t_driver_day_shift_diffs where timezone = @timezone and id_driver = @id_driver and day_date >= @from and day_date < @to";

            command.Parameters.AddWithValue("@id_driver", idDriver);
            command.Parameters.AddWithValue("@timezone", timezone);
            command.Parameters.AddWithValue("@from", from);
            command.Parameters.AddWithValue("@to", to);

            using (var dr = command.ExecuteReader())
            {
                var items = new List<DriverDayShiftSplit>();

                // Each row is materialised before the next Read, so the reader and its command are
                // done with before the list is returned.
                while (dr.Read())
                {
                    items.Add(Fill(dr));
                }

                return items;
            }

        }

        /// <summary>
        /// Writes one item's values into the prepared insert parameters by position; index N must
        /// be the Nth parameter added in AddParm. SplitInfo is stored as its int value. A counter
        /// outside the smallint range fails when the insert executes, which rolls back the calling
        /// Replace.
        /// </summary>
        private static void SetParmValues(SqlCommand command, DriverDayShiftSplit item)
        {
            command.Parameters[0].Value = item.IdDriver;
            command.Parameters[1].Value = item.Timezone;
            command.Parameters[2].Value = item.Day;
            command.Parameters[3].Value = item.Start;
            command.Parameters[4].Value = item.End;
            command.Parameters[5].Value = (int)item.SplitInfo;
            command.Parameters[6].Value = item.MtDrive;
            command.Parameters[7].Value = item.MtWork;
            command.Parameters[8].Value = item.MtStandby;
            command.Parameters[9].Value = item.MtShortPause;
            command.Parameters[10].Value = item.MtTima;
            command.Parameters[11].Value = item.MtTimaShortWork;

            command.Parameters[12].Value = item.MtDriveExternal;
            command.Parameters[13].Value = item.MtWorkExternal;
            command.Parameters[14].Value = item.MtStandbyExternal;
            command.Parameters[15].Value = item.MtShortPauseExternal;
        }

        /// <summary>
        /// Declares the insert parameters with explicit SQL types that match the table's column
        /// types. The order of the calls fixes the indexes that SetParmValues writes to.
        /// </summary>
        private static void AddParm(SqlCommand command)
        {
            command.Parameters.Add("@id_driver", System.Data.SqlDbType.BigInt);
            command.Parameters.Add("@timezone", System.Data.SqlDbType.Int);
            command.Parameters.Add("@day_date", System.Data.SqlDbType.DateTime);
            command.Parameters.Add("@start_date", System.Data.SqlDbType.DateTime);
            command.Parameters.Add("@end_date", System.Data.SqlDbType.DateTime);
            command.Parameters.Add("@split_info", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@mt_drive", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@mt_work", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@mt_standby", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@mt_short_pause", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@mt_tima", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@mt_tima_short_work", System.Data.SqlDbType.SmallInt);

            command.Parameters.Add("@mt_drive_external", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@mt_work_external", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@mt_standby_external", System.Data.SqlDbType.SmallInt);
            command.Parameters.Add("@mt_short_pause_external", System.Data.SqlDbType.SmallInt);
        }

        /// <summary>
        /// Migrates an older table layout by dropping the four *_internal columns if present and
        /// adding the four *_external columns if missing. Each step checks sys.columns first, so
        /// running it again on a current table changes nothing.
        /// </summary>
        public static void UpdateTable2(SqlCommand sqlCmd)
        {
            // SQL Server refuses to drop a column that still has a default constraint. Each block
            // therefore looks up that constraint's generated name in sys.default_constraints and
            // drops it through EXEC, because ALTER TABLE needs the name as a literal.
            // @ConstraintName is reset to NULL after a block: a SELECT assignment that finds no
            // row leaves the variable unchanged, and the next block would otherwise try to drop a
            // stale name.
            string cmdText = @"
		        DECLARE @ConstraintName nvarchar(200)
                IF EXISTS (SELECT 1 FROM sys.columns WHERE Name = N'mt_drive_internal' AND Object_ID = Object_ID(N'[t_driver_day_shift_diffs]')) 
                BEGIN

		            SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS
		            WHERE PARENT_OBJECT_ID = OBJECT_ID('t_driver_day_shift_diffs')
		            AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns
							                WHERE NAME = N'mt_drive_internal'
							                AND object_id = OBJECT_ID(N't_driver_day_shift_diffs'))
		            IF @ConstraintName IS NOT NULL
			            EXEC('ALTER TABLE t_driver_day_shift_diffs DROP CONSTRAINT ' + @ConstraintName)

                    ALTER TABLE t_driver_day_shift_diffs DROP COLUMN mt_drive_internal 
                    SET @ConstraintName = NULL
                END

                IF EXISTS (SELECT 1 FROM sys.columns WHERE Name = N'mt_work_internal' AND Object_ID = Object_ID(N'[t_driver_day_shift_diffs]'))
                BEGIN
		            SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS
		            WHERE PARENT_OBJECT_ID = OBJECT_ID('t_driver_day_shift_diffs')
		            AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns
							                WHERE NAME = N'mt_work_internal'
							                AND object_id = OBJECT_ID(N't_driver_day_shift_diffs'))
		            IF @ConstraintName IS NOT NULL
			            EXEC('ALTER TABLE t_driver_day_shift_diffs DROP CONSTRAINT ' + @ConstraintName)

                    ALTER TABLE t_driver_day_shift_diffs DROP COLUMN  mt_work_internal 
                    SET @ConstraintName = NULL
                END

                IF EXISTS (SELECT 1 FROM sys.columns WHERE Name = N'mt_standby_internal' AND Object_ID = Object_ID(N'[t_driver_day_shift_diffs]')) 
                BEGIN
		            SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS
		            WHERE PARENT_OBJECT_ID = OBJECT_ID('t_driver_day_shift_diffs')
		            AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns
							                WHERE NAME = N'mt_standby_internal'
							                AND object_id = OBJECT_ID(N't_driver_day_shift_diffs'))
		            IF @ConstraintName IS NOT NULL
			            EXEC('ALTER TABLE t_driver_day_shift_diffs DROP CONSTRAINT ' + @ConstraintName)

                    ALTER TABLE t_driver_day_shift_diffs DROP COLUMN mt_standby_internal 
                    SET @ConstraintName = NULL
                END

                IF EXISTS (SELECT 1 FROM sys.columns WHERE Name = N'mt_short_pause_internal' AND Object_ID = Object_ID(N'[t_driver_day_shift_diffs]'))
                BEGIN
		            SELECT @ConstraintName = Name FROM SYS.DEFAULT_CONSTRAINTS
		            WHERE PARENT_OBJECT_ID = OBJECT_ID('t_driver_day_shift_diffs')
		            AND PARENT_COLUMN_ID = (SELECT column_id FROM sys.columns
							                WHERE NAME = N'mt_short_pause_internal'
							                AND object_id = OBJECT_ID(N't_driver_day_shift_diffs'))
		            IF @ConstraintName IS NOT NULL
			            EXEC('ALTER TABLE t_driver_day_shift_diffs DROP CONSTRAINT ' + @ConstraintName)

                    ALTER TABLE t_driver_day_shift_diffs DROP COLUMN mt_short_pause_internal 
                END

            ;";

            sqlCmd.CommandText = cmdText;
            sqlCmd.ExecuteNonQuery();

            // A NOT NULL column can be added to a table that already has rows only if it has a
            // default. DEFAULT(0) fills the existing rows with 0, which the views add to the
            // totals as no correction.
            cmdText = @"
                IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE Name = N'mt_drive_external' AND Object_ID = Object_ID(N'[t_driver_day_shift_diffs]'))
                    ALTER TABLE t_driver_day_shift_diffs ADD mt_drive_external smallint NOT NULL DEFAULT(0)

                IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE Name = N'mt_work_external' AND Object_ID = Object_ID(N'[t_driver_day_shift_diffs]'))
                    ALTER TABLE t_driver_day_shift_diffs ADD mt_work_external smallint NOT NULL DEFAULT(0)

                IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE Name = N'mt_standby_external' AND Object_ID = Object_ID(N'[t_driver_day_shift_diffs]'))
                    ALTER TABLE t_driver_day_shift_diffs ADD mt_standby_external smallint NOT NULL DEFAULT(0)

                IF NOT EXISTS (SELECT 1 FROM sys.columns WHERE Name = N'mt_short_pause_external' AND Object_ID = Object_ID(N'[t_driver_day_shift_diffs]'))
                    ALTER TABLE t_driver_day_shift_diffs ADD mt_short_pause_external smallint NOT NULL DEFAULT(0)

            ;";

            sqlCmd.CommandText = cmdText;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
