/*
 * Loads a read-only table of driver day data from SQL Server using one query built from many text
 * fragments. The flags of the main constructor decide, for each block, whether it adds real
 * columns and joins or zero-valued columns with the same names. This lets up to three SELECTs line
 * up for UNION: day rows tagged 'a', detail rows 'd' and message rows 'm', sorted by driver, day
 * and source. After the fill, SummarizeSupplements merges the several day rows a supplement join
 * can produce into one, the primary key is set, and Sequencer numbers the 'd' and 'm' rows and
 * writes the day text and expense summaries. The static UpdateAndLoad methods call
 * ClientAdapter.UpdateDBDriverListSaldo for the drivers before building a table, and FindItem
 * reads single rows back by key.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using DradeVik.Resources;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.Utils;
using TachoPlus.Properties;
using GaltaFen.DataContract.Calendar;
using Tplus.Server.DBEntities.SqlLoaders;

namespace DradeVik.Tplus.Data
{
    ///<summary>
    ///Information about day activity of the driver. Also includes data from tables driver_day_activities and driver_day_activity_details and driver_day_messages
    ///</summary>
    public class DriverDayActivityExtendedViewTbl : EntityReadonlyTable<DriverDayActivityExtendedViewRow>
    {
        #region SQLConstants
        /// <summary>
        /// Column block that opens every part of the UNION. It holds the driver columns, the day's
        /// running values from a, and the previous day's values from a2 under s_prev_ and prev_
        /// names. It also holds end_freeze, the latest day of the driver whose flag_info has bit
        /// 0x2000000 set. sequence and text start as 0 and '' here and are filled only later by
        /// Sequencer.
        /// </summary>
        private const string SQLGLOBAL =
@" 
			select dr.[ix_driver] 
			-- global driver (sort) values
				,substring( dr.[surname],1,80) + ' ' + substring(dr.[fname],1,80) as [name] 
				,substring(dr.[id_personal],1,80) as [id_personal] ,dr.[date_b] ,dr.[fullpath] ,dr.[date_start] ,dr.[date_end] ,dr.[start_calculation] 
				,dr.[inh_lang] as [lang]
				,dr.[inh_law] as [law]
                ,dr.[saldo_intern], dr.[saldo_vacation] as [saldo_vacation_intern]
				,a.[day_date]
            --  (global) table saldo values
				,a.[s_target] ,a.[s_drive] ,a.[s_work] ,a.[s_short_pause] ,a.[s_standby] ,a.[s_other] ,a.[s_other_law] 
				,a.[s_report_0] ,a.[s_report_1] ,a.[s_report_2] ,a.[s_report_3] ,a.[s_report_4] 
				,a.[saldo] ,a.[saldo_standby] ,a.[saldo_vacation] ,a.[saldo_law] ,a.[saldo_standby_law] 
                ,a.[saldo_report] ,a.[saldo_report_standby]
                ,a.[s_rule_ctr_0] ,a.[s_rule_ctr_1] ,a.[s_rule_ctr_2] ,a.[s_rule_ctr_3] ,a.[s_rule_ctr_4] ,a.[s_rule_ctr_5]
                ,a.[distance],a.[s_distance]
            -- (global) previous (start of day) table saldo values
				,a2.[s_target] as [s_prev_target] ,a2.[s_drive] as [s_prev_drive] ,a2.[s_work] as [s_prev_work] ,a2.[s_short_pause] as [s_prev_short_pause] ,a2.[s_standby] as [s_prev_standby] ,a2.[s_other] as [s_prev_other] ,a2.[s_other_law] as [s_prev_other_law] 
				,a2.[s_report_0] as [s_prev_report_0] ,a2.[s_report_1] as [s_prev_report_1] ,a2.[s_report_2] as [s_prev_report_2] ,a2.[s_report_3] as [s_prev_report_3] ,a2.[s_report_4] as [s_prev_report_4] 
				,a2.[saldo] as [prev_saldo] ,a2.[saldo_standby] as [prev_saldo_standby] ,a2.[saldo_vacation] as [prev_saldo_vacation] ,a2.[saldo_law] as [prev_saldo_law] ,a2.[saldo_standby_law] as [prev_saldo_standby_law] 
                ,a2.[saldo_report] as [prev_saldo_report] ,a2.[saldo_report_standby] as [prev_saldo_report_standby]
                ,a2.[s_timawork] as [s_prev_timawork] ,a2.[s_timashortwork] as [s_prev_timashortwork] , a2.[s_timaroule] as [s_prev_timaroule] 
                ,a2.[s_rule_ctr_0] as [s_prev_rule_ctr_0] ,a2.[s_rule_ctr_1] as [s_prev_rule_ctr_1] ,a2.[s_rule_ctr_2] as [s_prev_rule_ctr_2] ,a2.[s_rule_ctr_3] as [s_prev_rule_ctr_3] ,a2.[s_rule_ctr_4] as [s_prev_rule_ctr_4] ,a2.[s_rule_ctr_5] as [s_prev_rule_ctr_5]
                ,a2.[distance] as prev_distance,a2.[s_distance] as s_prev_distance
            -- freeze info
                ,(select max(a3.day_date) from t_driver_day_activities a3 where (a3.flag_info & 0x2000000) > 0 and a3.driverid = dr.ix_driver) as end_freeze
            --- dummy sequencer
                ,0 as [sequence] ,'' as [text]

        ";

        /// <summary>
        /// Per-day columns read from the day view for the 'a' part. SQLDAYDUMMY lists the same
        /// names in the same order with zeros. The two must stay aligned, because UNION pairs
        /// columns by position, not by name.
        /// </summary>
        private const string SQLDAYPARM =
@" 
			-- v_driver_day_activities values
				,a.[target] ,a.[drive] ,a.[work] ,a.[standby] ,a.[vacation] ,a.[other] ,a.[other_law] ,a.[short_pause] 
				,a.[report_0] ,a.[report_1] ,a.[report_2] ,a.[report_3] ,a.[report_4]
                ,a.[report_addition_balance] 
				,a.[allow_week_law] ,a.[allow_standby_week_law] 
				,a.[flag_info] 
				,a.[timapending] ,a.[timawork] ,a.[timashortwork] ,a.[timaroule] ,a.[s_timawork] ,a.[s_timashortwork] , a.[s_timaroule] 
        		,a.[rule_ctr_type] 
                ,a.[rule_ctr_0] ,a.[rule_ctr_1] ,a.[rule_ctr_2] ,a.[rule_ctr_3] ,a.[rule_ctr_4] ,a.[rule_ctr_5]
        ";

        /// <summary>
        /// Used in place of SQLDAYPARM in the 'm' and 'd' parts, so those rows carry zero day
        /// values. rule_ctr_type is null here, matching a column that holds text or null rather
        /// than a count.
        /// </summary>
        private const string SQLDAYDUMMY =
@" 
			-- table values
				,0 as [target] ,0 as [drive] ,0 as [work] ,0 as [standby] ,0 as [vacation] ,0 as [other] ,0 as [other_law] ,0 as [short_pause] 
				,0 as [report_0] ,0 as [report_1] ,0 as [report_2] ,0 as [report_3] ,0 as [report_4]
                ,0 as [report_addition_balance] 
				,0 as [allow_week_law] ,0 as [allow_standby_week_law] 
				,0 as [flag_info] 
				,0 as [timapending] ,0 as [timawork] ,0 as [timashortwork] ,0 as [timaroule] ,0 as [s_timawork] ,0 as [s_timashortwork] , 0 as [s_timaroule] 
        		,null as [rule_ctr_type] 
                ,0 as [rule_ctr_0] ,0 as [rule_ctr_1] ,0 as [rule_ctr_2] ,0 as [rule_ctr_3] ,0 as [rule_ctr_4] ,0 as [rule_ctr_5]
        ";

        /// <summary>
        /// Columns of up to three joined supplement rows s1, s2 and s3, joined by SQLSUPPLFROM.
        /// coalesce turns a missing match into id 0, so a day without supplements still has key
        /// values. When a day has several matches, the join returns one row per combination. For
        /// example, two s1 rows and two s2 rows give four 'a' rows, which SummarizeSupplements
        /// later merges.
        /// </summary>
        private const string SQLSUPPLPARM =
@" 
			-- supplements
				,coalesce(s1.[id], 0) as [s1_id] ,s1.[basetypeid] as [s1_basetypeid] ,s1.[mode] as [s1_mode] ,s1.[code] as [s1_code] ,s1.[value] as [s1_value], s1.[value_minutes] as [s1_value_minutes]
				,coalesce(s2.[id], 0) as [s2_id] ,s2.[basetypeid] as [s2_basetypeid] ,s2.[mode] as [s2_mode] ,s2.[code] as [s2_code] ,s2.[value] as [s2_value], s2.[value_minutes] as [s2_value_minutes]
				,coalesce(s3.[id], 0) as [s3_id] ,s3.[basetypeid] as [s3_basetypeid] ,s3.[mode] as [s3_mode] ,s3.[code] as [s3_code] ,s3.[value] as [s3_value], s3.[value_minutes] as [s3_value_minutes]
		";
        /// <summary>
        /// Used when JoinSupplements is off, and in every 'm' and 'd' part. Ids and codes are 0 and
        /// values are null, matching the 0 id that coalesce gives in SQLSUPPLPARM for a day without
        /// supplements.
        /// </summary>
        private const string SQLSUPPLDUMMY =
@" 
			-- supplements
				,0 as [s1_id] ,0 as [s1_basetypeid] ,0 as [s1_mode] ,0 as [s1_code] ,null as [s1_value], 0 as [s1_value_minutes]
				,0 as [s2_id] ,0 as [s2_basetypeid] ,0 as [s2_mode] ,0 as [s2_code] ,null as [s2_value], 0 as [s2_value_minutes]
				,0 as [s3_id] ,0 as [s3_basetypeid] ,0 as [s3_mode] ,0 as [s3_code] ,null as [s3_value], 0 as [s3_value_minutes]
		";

        //==================================================
        private const string SQLDAYSHIFTPARM =
@" 
			-- v_driver_day_activities_shift values
                ,1 as shift_type
                ,a.day_date as shift_start, dateadd(day,1,a.day_date) as shift_end
                ,a.shift_duration

        ";
        /// <summary>
        /// SQLDAYSHIFTPARM above marks type 1 and spans the calendar day from day_date to the next
        /// midnight. This variant (type 2) and the post variant (type 3) take shift_start and
        /// shift_end from the shift views that SqlDayFrom selects.
        /// </summary>
        private const string SQLDAYSHIFTPREPARM =
@" 
			-- v_driver_day_activities_shift values
                ,2 as shift_type
                ,a.shift_start, a.shift_end
                ,a.shift_duration
        ";
        /// <summary>
        /// Chosen only when ShiftPreDate is not set, because every caller tests ShiftPreDate first.
        /// </summary>
        private const string SQLDAYSHIFTPOSTPARM =
@" 
			-- v_driver_day_activities_shift values
                ,3 as shift_type
                ,a.shift_start, a.shift_end
                ,a.shift_duration
        ";
        /// <summary>
        /// Used only in the 'm' part. shift_type 0 and duration 0 mark message rows, while the
        /// window still spans day_date to the next day.
        /// </summary>
        private const string SQLDAYSHIFTDUMMY =
@" 
			-- v_driver_day_activities_shift values
                ,0 as shift_type
                ,a.day_date as shift_start, dateadd(day,1,a.day_date) as shift_end
                ,0 as shift_duration

        ";
        //================================================
        private const string SQLUNAKMSGPARM =
@" 
				,(select coalesce(max(case (rc.[flag_action] & 0x080100) when 0x080000 then 1 when 0x000100 then 2 when 0x080100 then 3 else 0 end),0) 
					from t_driver_day_messages mc  inner join t_timaroules rc on rc.id = mc.id_timaroule		
					where mc.[ack] < '19000101' and a.driverid = id_driver  and a.day_date = [day_date]) as [unakmsgs]
		";
        /// <summary>
        /// SQLUNAKMSGPARM above reduces each day's unacknowledged messages (ack earlier than
        /// 1900-01-01) to one code, built from two flag_action bits of their rule. Only 0x080000
        /// gives 1, only 0x000100 gives 2, both give 3, and neither gives 0. max keeps the highest
        /// code of the day, and coalesce yields 0 when the day has no such message.
        /// </summary>
        private const string SQLUNAKMSGDUMMY =
@" 
				,0 as [unakmsgs]
		";
        //================================================
        private const string SQLFUELPARM =
@" 
				,(select count(*) from t_vehicle_supplement where a.driverid = ix_driver and a.day_date <= [date] and dateadd(day,1,a.day_date) > [date]) as fuels
		";
        /// <summary>
        /// SQLFUELPARM counts the driver's vehicle supplements whose [date] falls in the half-open
        /// range from day_date up to, but not including, the next day. A time late in the evening
        /// counts for that day; midnight of the next day does not.
        /// </summary>
        private const string SQLFUELDUMMY =
@" 
				,0 as fuels
		";
        //================================================
        private const string SQLATTESTPARM =
@" 
				,(select count(*) from t_attestations where a.driverid = ix_driver  and a.day_date = date_attest) as attests
		";
        /// <summary>
        /// SQLATTESTPARM counts attestations whose date_attest equals day_date exactly, unlike the
        /// fuel count, which uses a day range.
        /// </summary>
        private const string SQLATTESTDUMMY =
@" 
				,0 as attests
		";
        //================================================
        private const string SQLEXPENSESGPARM =
@"
                , '' as expenses_summary
				,(select count(*) from t_driver_supplement where a.driverid = ix_driver and a.day_date = date_d and type = 3) as expenses
				,(select sum(case when isnumeric(value)=1 then convert(float, replace(ltrim(rtrim(value)), ',', '.')) else 0 end)
                    from t_driver_supplement where a.driverid = ix_driver and a.day_date = date_d and type = 3) as expense_values
		";
        /// <summary>
        /// SQLEXPENSESGPARM counts the day's type 3 driver supplements and sums their values. Text
        /// that isnumeric accepts is trimmed, its commas become dots and it is converted to float,
        /// so ' 12,50 ' becomes 12.5; any other text adds 0. expenses_summary is '' in both
        /// variants and is written later by Sequencer from the expense table.
        /// </summary>
        private const string SQLEXPENSESGDUMMY =
@" 
                , '' as expenses_summary
				,0 as expenses
				,0 as expense_values
		";
        //================================================
        private const string SQLSUPPLWAGESGPARM =
@" 
				,(select count(*) from t_driver_supplement where a.driverid = ix_driver and a.day_date = date_d and type = 6) as supplwages
		";
        /// <summary>
        /// SQLSUPPLWAGESGPARM counts the day's driver supplements of type 6.
        /// </summary>
        private const string SQLSUPPLWAGESDUMMY =
@" 
				,0 as supplwages
		";
        //================================================
        private const string SQLREMARKSPARM =
@" 
				,(select count(*) from t_driver_supplement where a.driverid = ix_driver and a.day_date = date_d and (NULLIF(remarks, '') is not null) ) as remarks
		";
        /// <summary>
        /// SQLREMARKSPARM counts the day's driver supplements of any type whose remarks are neither
        /// null nor empty. NULLIF turns '' into null, so the single is-not-null test skips both.
        /// </summary>
        private const string SQLREMARKSDUMMY =
@"
                ,0 as remarks
		";
        //================================================
        private const string SQLNOTESPARM =
@" 
				,(select count(*) from t_driver_notes where  a.driverid = driverid and  CONVERT(VARCHAR(10),startdate,112) = a.day_date ) as notes
		";
        /// <summary>
        /// SQLNOTESPARM formats startdate with CONVERT style 112, which gives yyyymmdd text, and
        /// compares it with day_date. A note therefore counts for the calendar day it starts on,
        /// whatever its time.
        /// </summary>
        private const string SQLNOTESDUMMY =
@"
                ,0 as notes
		";
        //================================================
        private const string SQLEDRIVERVERIFYPARM =
@" 
				,lg.date_log, u.name as log_user, lg.win_user as log_win_user
		";
        /// <summary>
        /// SQLEDRIVERVERIFYPARM reads the log row and user joined by SQLEDRIVERVERIFYFROM. Without
        /// DriverVerifications these three columns are null.
        /// </summary>
        private const string SQLEDRIVERVERIFYDUMMY =
@" 
				,null as date_log, null as log_user, null as log_win_user
		";
        //=================================================
        private const string SQLSUPPLFROM =
@" 
				left outer join t_driver_supplement s1 on a.driverid = s1.ix_driver and a.day_date = s1.date_d and s1.type in (0,1) and s1.basetypeid > 0
				left outer join t_driver_supplement s2 on a.driverid = s2.ix_driver and a.day_date = s2.date_d and s2.type = 2
				left outer join t_driver_supplement s3 on a.driverid = s3.ix_driver and a.day_date = s3.date_d and s3.type = 5
		";

        /// <summary>
        /// Picks at most one t_log row per day: the one with the highest id among the driver's rows
        /// with enum_type 2 whose date_from..date_to range covers the day. Both joins are outer, so
        /// a day without such a row or user keeps its row with nulls. SQLSUPPLFROM above joins
        /// supplements: s1 takes types 0 and 1 with a base type above 0, s2 takes type 2, and s3
        /// takes type 5.
        /// </summary>
        private const string SQLEDRIVERVERIFYFROM =
@" 
                left outer join t_log lg on lg.id = (select top 1 lg2.id from t_log lg2 
                    where lg2.driverid = a.driverid and lg2.enum_type = 2 and lg2.date_from <= a.day_date and lg2.date_to >= a.day_date order by lg2.id desc)
                left outer join t_users u on u.ix_user = lg.usderid
		";


        private const string SQLMESSAGESPARM =
@"
			-- table driver_day_messages sort values
				,m.[mt_from] as [m_mt_from] ,m.[mt_to] as [m_mt_to] ,m.[mt_to] - m.[mt_from] as [m_mt_duration] 
				,m.[id_timaroule] as [m_id_timaroule] 
			-- table driver_day_messages values
				,m.[mt_value1] as [m_mt_value1] ,m.[mt_value2] as [m_mt_value2] ,m.[ack] as [m_ack] 
				,r.[id_timaday] as [r_id_timaday] ,r.[label] as [r_label] ,r.[mt_from] as [r_mt_from] ,r.[mt_to] as [r_mt_to] 
				,r.[mt_limit] as [r_mt_limit] ,r.[enum_type] as [r_enum_type] ,r.[flag_action] as [r_flag_action] 
				,r.[actionmultiplier] as [r_actionmultiplier] ,r.[message] as [r_message] ,r.[idcounter] as [r_idcounter] 
				,r.[countermultiplier] as [r_countermultiplier] ,r.[firstused] as [r_firstused] 
		";
        /// <summary>
        /// SQLMESSAGESPARM above fills the message columns of the 'm' part, with m_mt_duration
        /// computed as mt_to minus mt_from (480 and 600 give 120). In the 'a' and 'd' parts the
        /// message columns hold these values instead. FindItem's default arguments use the same
        /// values to locate an 'a' row.
        /// </summary>
        private const string SQLMESSAGESDUMMY =
@" 
			-- table driver_day_messages sort values
				,0 as [m_mt_from] ,1440 as [m_mt_to], 1440 as [m_mt_duration] -- for min / max detail computing
				,0 as [m_id_timaroule] 
			-- table driver_day_messages values
				,0 as [m_mt_value1] ,0 as [m_mt_value2] ,null as [m_ack] 
				,0 as [r_id_timaday] , null as [r_label] ,0 as [r_mt_from] ,0 as [r_mt_to] 
				,0 as [r_mt_limit] ,0 as [r_enum_type] ,0 as [r_flag_action] 
				,0 as [r_actionmultiplier] ,null as [r_message] ,0 as [r_idcounter] 
				,0 as [r_countermultiplier] ,null as [r_firstused] 
		";
        // v_driver_day_activity_details

        private const string SQLMESSAGESFROM =
@"
       			inner join t_driver_day_messages m on a.day_date = m.day_date and a.driverid = m.id_driver and a.day_date = m.day_date and a.timezone = m.timezone
				inner join t_timaroules r on r.id = m.id_timaroule
		";
        /// <summary>
        /// Detail columns of the 'd' part on the calendar-day view; d_mt_to is mt_from plus
        /// mt_duration, so 420 and 90 give 510. SQLMESSAGESFROM above uses inner joins, so the 'm'
        /// part holds only days with messages whose rule exists in t_timaroules.
        /// </summary>
        private const string SQLDETAILSPARM =
@" 
			-- table driver_day_activity_details values
				,d.[mt_from] as [d_mt_from] 
                ,d.[mt_from] + d.[mt_duration] as [d_mt_to]
                ,d.[mt_duration] as [d_mt_duration]
				,d.[id_event] as [d_id_event] ,d.[id_event_end] as [d_id_event_end]
				,d.[flag_activity] as [d_flag_activity] 
		";

        /// <summary>
        /// The shift variants add the minutes between the 'a' row's day and the detail row's day,
        /// so every time is relative to the start of the shift's day. A detail on the next day at
        /// mt_from 60 becomes 1440 + 60 = 1500, and its d_mt_to becomes 1500 plus its duration.
        /// </summary>
        private const string SQLDETAILSPRESHIFTPARM =
@" 
			-- table driver_day_activity_details values
				,datediff(minute,a.day_date,d.day_date) + d.[mt_from] as [d_mt_from] 
                ,datediff(minute,a.day_date,d.day_date) + d.[mt_from] + d.[mt_duration] as [d_mt_to]
                ,d.[mt_duration] as [d_mt_duration]
				,d.[id_event] as [d_id_event] ,d.[id_event_end] as [d_id_event_end]
				,d.[flag_activity] as [d_flag_activity] 
		";
        /// <summary>
        /// Same columns as the pre-shift fragment; the two differ only in which view SqlDetailFrom
        /// joins.
        /// </summary>
        private const string SQLDETAILSPOSTSHIFTPARM =
@" 
			-- table driver_day_activity_details values
				,datediff(minute,a.day_date,d.day_date) + d.[mt_from] as [d_mt_from] 
                ,datediff(minute,a.day_date,d.day_date) + d.[mt_from] + d.[mt_duration] as [d_mt_to]
                ,d.[mt_duration] as [d_mt_duration]
				,d.[id_event] as [d_id_event] ,d.[id_event_end] as [d_id_event_end]
				,d.[flag_activity] as [d_flag_activity] 
		";
        /// <summary>
        /// Used in the 'a' and 'm' parts. The 0 to 1440 span matches FindItem's default d_mt_from
        /// and d_mt_to values.
        /// </summary>
        private const string SQLDETAILSDUMMY =
@" 
			-- table driver_day_activity_details values
				,0 as [d_mt_from] 
                ,1440 as [d_mt_to]
                ,1440 as [d_mt_duration]
				,0 as [d_id_event] ,0 as [d_id_event_end]
				,0 as [d_flag_activity] 
		";
        /// <summary>
        /// Terminal configuration columns, read through the joins of SQLTIMACONFFROM.
        /// </summary>
        private const string SQLTIMACONFPARM =
@" 
            ,act_ids.id_name as act_ids_id_name
            ,termdisp.id as termdisp_id
            ,termdisp.name as termdisp_name
            ,termdisp.message as termdisp_message
            ,termdisp.type_terminal as termdisp_type_terminal
         ";
        /// <summary>
        /// Used when TimaConf is off, and in every 'm' and 'd' part.
        /// </summary>
        private const string SQLTIMACONFDUMMY =
@" 
            ,null as act_ids_id_name
            ,0 as termdisp_id
            ,null as termdisp_name
            ,null as termdisp_message
            ,0 as termdisp_type_terminal
         ";
        /// <summary>
        /// These are inner joins. With TimaConf set, a driver without a t_actuators_ids row, a
        /// model or a terminal display has no 'a' rows, and a driver with several actuator ids gets
        /// one 'a' row per id and day.
        /// </summary>
        private const string SQLTIMACONFFROM =
@" 
                INNER JOIN t_actuators_ids act_ids ON a.driverid = act_ids.actuator
                INNER JOIN t_timamodels tmodels ON tmodels.id = dr.id_timamodel
                INNER JOIN t_timaterminaldisplay termdisp ON tmodels.id_terminaldisplay = termdisp.id
                
        ";
        /// <summary>
        /// Sorts by driver and day and then by source, so each day's 'a' row comes before its 'd'
        /// rows, and those come before its 'm' rows. SummarizeSupplements and Sequencer walk the
        /// rows in this order and rely on the 'a' row coming first in each day.
        /// </summary>
        private const string SQLORDER =
@"order by ix_driver ,day_date ,[source] ,m_mt_from, m_mt_to ,d_mt_from, d_mt_duration";

        /// <summary>
        /// Set from the constructor argument. Besides JoinSupplements, it is the other case in
        /// which GetPrimaryKey adds the three supplement id columns.
        /// </summary>
        public bool ConcatenateSupplementsString { get; private set; } = false;
        #endregion
        #region Properties
        /// <summary>
        /// Expense rows from LoadExpensesTable, loaded only when both expense summary dates are
        /// given. Sequencer reads them to write expenses_summary on the day rows.
        /// </summary>
        private DataTable _expensesTable = null;
        /// <summary>
        /// Cache of LawSettings per law id, filled by LawSettingStoreGetOrAdd and kept for the life
        /// of the table.
        /// </summary>
        readonly ConcurrentDictionary<long, TachoPlus.Infringements.LawSettings> LawSettingStore = new ConcurrentDictionary<long, TachoPlus.Infringements.LawSettings>();

        #endregion

        ///<summary>
        ///Create new, empty table
        ///</summary>
        ///<param name="sqlc">SQL Connection</param>
        public DriverDayActivityExtendedViewTbl(SqlConnection sqlc) : base(sqlc,
            " " + @"
		SELECT dr.[ix_driver],
			substring(dr.[surname], 1, 80) + ' ' + substring(dr.[fname], 1, 80) AS [name],
			substring(dr.[id_personal], 1, 80) AS [id_personal],
			dr.[date_b],
			dr.[fullpath],
			dr.[date_start],
			dr.[date_end],
			dr.[start_calculation],
			dr.[inh_lang] AS [lang],
			'0' AS [source],
			0 AS [sequence],
			'' AS [text],
			a.[day_date],
			a.[target],
			a.[drive],
			a.[work],
			a.[standby],
			a.[vacation],
			a.[other],
			a.[other_law],
			a.[short_pause],
			a.[drive_external],
			a.[work_external],
			a.[standby_external],
			a.[short_pause_external],
			a.[s_drive_external],
			a.[s_work_external],
			a.[s_standby_external],
			a.[s_short_pause_external],
			a.[report_0],
			a.[report_1],
			a.[report_2],
			a.[report_3],
			a.[report_4],
			a.[s_target],
			a.[s_drive],
			a.[s_work],
			a.[s_short_pause],
			a.[s_standby],
			a.[s_other],
			a.[s_other_law],
			a.[s_report_0],
			a.[s_report_1],
			a.[s_report_2],
			a.[s_report_3],
			a.[s_report_4],
			a.[saldo],
			a.[saldo_standby],
			a.[saldo_vacation],
			a.[saldo_law],
			a.[saldo_standby_law],
			a.[allow_week_law],
			a.[allow_standby_week_law],
			a.[flag_info],
			a.[timapending],
			a.[timawork],
			a.[timashortwork],
			a.[timaroule],
			a.[s_timawork],
			a.[s_timashortwork],
			a.[s_timaroule],
			a.[flag_info],
			d.[id_event] AS [d_id_event],
			d.[id_event_end] AS [d_id_event_end],
			d.[mt_from] AS [d_mt_from],
			d.[mt_duration] AS [d_mt_duration],
			d.[flag_activity] AS [d_flag_activity] ,
			m.[id_timaroule] AS [m_id_timaroule],
			m.[mt_from] AS [m_mt_from],
			m.[mt_to] AS [m_mt_to],
			m.[mt_value1] AS [m_mt_value1],
			m.[mt_value2] AS [m_mt_value2],
			m.[ack] AS [m_ack] ,
			r.[id_timaday] AS [r_id_timaday],
			r.[label] AS [r_label],
			r.[mt_from] AS [r_mt_from],
			r.[mt_to] AS [r_mt_to],
			r.[mt_limit] AS [r_mt_limit],
			r.[enum_type] AS [r_enum_type],
			r.[flag_action] AS [r_flag_action],
			r.[actionmultiplier] AS [r_actionmultiplier],
			r.[message] AS [r_message],
			r.[idcounter] AS [r_idcounter],
			r.[countermultiplier] AS [r_countermultiplier],
			r.[firstused] AS [r_firstused] ,
			s1.[id] AS [s1_id],
			s1.[basetypeid] AS [s1_basetypeid],
			s1.[mode] AS [s1_mode],
			s1.[code] AS [s1_code],
			s1.[value] AS [s1_value],
			s2.[id] AS [s2_id],
			s2.[basetypeid] AS [s2_basetypeid],
			s2.[mode] AS [s2_mode],
			s2.[code] AS [s2_code],
			s2.[value] AS [s2_value],
			s3.[id] AS [s3_id],
			s3.[basetypeid] AS [s3_basetypeid],
			s3.[mode] AS [s3_mode],
			s3.[code] AS [s3_code],
			s3.[value] AS [s3_value],

  (SELECT count(*)
   FROM t_driver_day_messages
   WHERE [ack] < '19000101'
     AND a.driverid = id_driver
     AND a.day_date = [day_date]) AS unakmsgs,

  (SELECT count(*)
   FROM t_vehicle_supplement
   WHERE a.driverid = ix_driver
     AND a.day_date = [date]) AS fuels,

  (SELECT count(*)
   FROM t_attestations
   WHERE a.driverid = ix_driver
     AND a.day_date = date_attest) AS attests,

  (SELECT count(*)
   FROM t_driver_supplement
   WHERE a.driverid = ix_driver
     AND a.day_date = date_d
     AND TYPE = 3) AS expenses,

  (SELECT count(*)
   FROM t_driver_supplement
   WHERE a.driverid = ix_driver
     AND a.day_date = date_d
     AND (NULLIF(remarks, '') IS NOT NULL) ) AS remarks,

  (SELECT count(*)
   FROM t_driver_notes
   WHERE a.driverid = driverid
     AND CONVERT(VARCHAR(10), startdate, 112) = a.day_date ) AS notes
FROM t_driver_day_activities a
INNER JOIN v_drivers_tree dr ON 1=0
INNER JOIN t_driver_supplement s1 ON 1=0
INNER JOIN t_driver_supplement s2 ON 1=0
INNER JOIN t_driver_supplement s3 ON 1=0
INNER JOIN t_driver_day_activity_details d ON 1=0
INNER JOIN t_driver_day_messages m ON 1=0
INNER JOIN t_timaroules r ON 1=0
WHERE 0=1")
        {
        }
        /// <summary>
        /// Global setting hardcoded option, defines MaxStandbyPaidSupplement
        /// </summary>
        internal int MaxStandbyPaidSupplement { get; private set; }
        /// <summary>
        /// Copied once from _gSettings.Default by the loading constructor, like
        /// MaxStandbyPaidSupplement. These stay 0 on a table made with the connection-only
        /// constructor.
        /// </summary>
        internal int ShiftExeedLimit1 { get; private set; }
        internal int ShiftExeedLimit2 { get; private set; }
        /// <summary>
        /// Settings given to the loading constructor. LawSettingStoreGetOrAdd builds LawSettings
        /// from this object, so it must be set before that method is called.
        /// </summary>
        internal CommonSettings _gSettings { get; private set; }

        /// <summary>
        /// Creates and gets the data
        /// </summary>
        /// <param name="sqlc">The SQL Connection</param>
        /// <param name="drivers">Idleftoper drivers comma separated (or %)</param>
        /// <param name="from">From which date?</param>
        /// <param name="to">To which date?</param>
        public DriverDayActivityExtendedViewTbl(SqlConnection sqlc, string drivers, DateTime from, DateTime to, CommonSettings gSettings) : this(sqlc, drivers, from, to, LoadSelector.All, gSettings) { }


        /// <summary>
        /// Creates and gets the data just of the selected table parts
        /// </summary>
        /// <param name="sqlc">The SQL connection</param>
        /// <param name="drivers">Idleftoper drivers comma separated (or %)</param>
        /// <param name="from">From which date?</param>
        /// <param name="to">To which date?</param>
        /// <param name="selectedForLoading">Which selections to load.</param>
        /// <param name="driversIsCondition">Use drivers parameter when it calls by ToolTips. NOT recomended</param>
        /// <param name="expenseSummaryFrom">Date of first day of expense summary for special settings</param>
        /// <param name="expenseSummaryTo">Date of last day of expense summary for special settings</param>
        /// <param name="concatenateSupplementsString">Concatenate same formatted string supplements values to one for special settings</param>
        public DriverDayActivityExtendedViewTbl(SqlConnection sqlc, string drivers, DateTime from, DateTime to, LoadSelector sel, CommonSettings gSettings, bool driversIsCondition = false, DateTime? expenseSummaryFrom = null, DateTime? expenseSummaryTo = null, bool concatenateSupplementsString = false) : this(sqlc)
        {
            // Every column is made nullable before the fill. The UNION parts write nulls in many
            // columns, and the a2 left join leaves all previous-day values null on a day that has
            // no row for the day before.
            ConcatenateSupplementsString = concatenateSupplementsString;
            foreach (DataColumn item in Table.Columns)
                item.AllowDBNull = true;

            // The null check runs before any use of gSettings, including the time zone lookup.
            // tzIndex is then passed to BuildCondition so only rows of that time zone load.
            if (gSettings == null) throw new ArgumentNullException(nameof(gSettings));
            int tzIndex = ClientAdapter.RetreiveTimeZoneIndex(sqlc, gSettings.PaneUser.TimeZone, gSettings.PaneView.ShowUtc);

            //--------- Load The data -------------------------------------

            //------------------------- SELECT  -------------------------------
            _gSettings = gSettings;
            // Read once here, so later changes to the settings object are not seen by this table.
            MaxStandbyPaidSupplement = _gSettings.Default.MaxStandbyPaidSupplement;
            ShiftExeedLimit1 = _gSettings.Default.ShiftExeedLimit1;
            ShiftExeedLimit2 = _gSettings.Default.ShiftExeedLimit2;
            // The 'a' part starts here. Each optional block appends either its real columns or its
            // zero columns in a fixed order, which the 'm' and 'd' parts repeat column for column.
            string sql = SQLGLOBAL;
            sql += SQLDAYPARM;
            // ShiftPreDate wins when both shift flags are set. SqlDayFrom, SqlDetailFrom and the
            // 'd' part test the flags in the same order, so all parts read the same kind of view.
            if ((sel & LoadSelector.ShiftPreDate) == LoadSelector.ShiftPreDate) sql += SQLDAYSHIFTPREPARM;
            else if ((sel & LoadSelector.ShiftPostDate) == LoadSelector.ShiftPostDate) sql += SQLDAYSHIFTPOSTPARM;
            else sql += SQLDAYSHIFTPARM;
            // Supplements, remarks and notes share the JoinSupplements flag.
            if ((sel & LoadSelector.JoinSupplements) == LoadSelector.JoinSupplements) {
                sql += SQLSUPPLPARM;
                sql += SQLREMARKSPARM;
                sql += SQLNOTESPARM;
            } else {
                sql += SQLSUPPLDUMMY;
                sql += SQLREMARKSDUMMY;
                sql += SQLNOTESDUMMY;
            }
            if ((sel & LoadSelector.JoinUnakMsgs) == LoadSelector.JoinUnakMsgs) sql += SQLUNAKMSGPARM;
            else sql += SQLUNAKMSGDUMMY;
            if ((sel & LoadSelector.JoinFuels) == LoadSelector.JoinFuels) sql += SQLFUELPARM;
            else sql += SQLFUELDUMMY;
            if ((sel & LoadSelector.JoinAttests) == LoadSelector.JoinAttests) sql += SQLATTESTPARM;
            else sql += SQLATTESTDUMMY;
            if ((sel & LoadSelector.JoinExpenses) == LoadSelector.JoinExpenses) sql += SQLEXPENSESGPARM;
            else sql += SQLEXPENSESGDUMMY;
            if ((sel & LoadSelector.JoinSupplementWages) == LoadSelector.JoinSupplementWages) sql += SQLSUPPLWAGESGPARM;
            else sql += SQLSUPPLWAGESDUMMY;
            if ((sel & LoadSelector.DriverVerifications) == LoadSelector.DriverVerifications) sql += SQLEDRIVERVERIFYPARM;
            else sql += SQLEDRIVERVERIFYDUMMY;
            if ((sel & LoadSelector.TimaConf) == LoadSelector.TimaConf) sql += SQLTIMACONFPARM;
            else sql += SQLTIMACONFDUMMY;
            // The 'a' part always carries the zero message and detail columns, which gives its
            // rows the key values FindItem expects by default.
            sql += SQLMESSAGESDUMMY;
            sql += SQLDETAILSDUMMY;
            sql += @"
            ,'a' as [source]
        ";
            // FROM clause with the day view and the previous-day join. The optional joins follow
            // only for flags whose real columns were added above, because those columns refer to
            // the joined aliases.
            sql += SqlDayFrom(sel);

            if ((sel & LoadSelector.JoinSupplements) == LoadSelector.JoinSupplements) sql += SQLSUPPLFROM;
            if ((sel & LoadSelector.DriverVerifications) == LoadSelector.DriverVerifications) sql += SQLEDRIVERVERIFYFROM;
            if ((sel & LoadSelector.TimaConf) == LoadSelector.TimaConf) sql += SQLTIMACONFFROM;
            // The same WHERE clause closes each of the three parts, so every part covers the same
            // drivers, days and time zone.
            sql += BuildCondition(drivers, from, to, tzIndex, driversIsCondition);

            // Uses UNION, not UNION ALL, so identical rows appear only once. The 'm' part uses
            // zero columns for every block except messages.
            if ((sel & LoadSelector.Messages) == LoadSelector.Messages) {
                sql += @"
         UNION
         ";
                //------------------------ UNION -----------------------------
                sql += SQLGLOBAL;
                sql += SQLDAYDUMMY;
                sql += SQLDAYSHIFTDUMMY;
                sql += SQLSUPPLDUMMY;
                sql += SQLREMARKSDUMMY;
                sql += SQLNOTESDUMMY;
                sql += SQLUNAKMSGDUMMY;
                sql += SQLFUELDUMMY;
                sql += SQLATTESTDUMMY;
                sql += SQLEXPENSESGDUMMY;
                sql += SQLSUPPLWAGESDUMMY;
                sql += SQLEDRIVERVERIFYDUMMY;
                sql += SQLTIMACONFDUMMY;

                sql += SQLMESSAGESPARM;
                sql += SQLDETAILSDUMMY;
                sql += @"
            ,'m' as [source]
        ";
                sql += SqlDayFrom(sel);
                sql += SQLMESSAGESFROM;

                sql += BuildCondition(drivers, from, to, tzIndex, driversIsCondition);
            }
            // The 'd' part keeps the real shift columns, so detail rows carry the shift window. It
            // takes detail times from the fragment that matches the chosen view.
            if ((sel & LoadSelector.Details) == LoadSelector.Details) {
                sql += @"
         UNION
         ";
                //------------------------ UNION -----------------------------
                sql += SQLGLOBAL;
                sql += SQLDAYDUMMY;
                if ((sel & LoadSelector.ShiftPreDate) == LoadSelector.ShiftPreDate) sql += SQLDAYSHIFTPREPARM;
                else if ((sel & LoadSelector.ShiftPostDate) == LoadSelector.ShiftPostDate) sql += SQLDAYSHIFTPOSTPARM;
                else sql += SQLDAYSHIFTPARM;
                sql += SQLSUPPLDUMMY;
                sql += SQLREMARKSDUMMY;
                sql += SQLNOTESDUMMY;
                sql += SQLUNAKMSGDUMMY;
                sql += SQLFUELDUMMY;
                sql += SQLATTESTDUMMY;
                sql += SQLEXPENSESGDUMMY;
                sql += SQLSUPPLWAGESDUMMY;
                sql += SQLEDRIVERVERIFYDUMMY;
                sql += SQLTIMACONFDUMMY;
                sql += SQLMESSAGESDUMMY;
                if ((sel & LoadSelector.ShiftPreDate) == LoadSelector.ShiftPreDate) sql += SQLDETAILSPRESHIFTPARM;
                else if ((sel & LoadSelector.ShiftPostDate) == LoadSelector.ShiftPostDate) sql += SQLDETAILSPOSTSHIFTPARM;
                else sql += SQLDETAILSPARM;
                sql += @"
            ,'d' as [source]
        ";
                sql += SqlDayFrom(sel);
                // Details are joined with an inner join, so only days with at least one matching
                // detail contribute 'd' rows.
                sql += SqlDetailFrom(sel);

                sql += BuildCondition(drivers, from, to, tzIndex, driversIsCondition);
            }
           
            // ORDER BY appears once, after the last part, and sorts the whole union.
            sql += SQLORDER;

            //--------------------------- Load data now -------------------------------
            var da = new SqlDataAdapter(sql, sqlc);
            // CommandTimeout is in seconds, so 18000 allows the fill to run for up to five hours.
            da.SelectCommand.CommandTimeout = 18000;
            da.Fill(Table);

            // Runs on the freshly filled rows before the primary key exists, and leaves one 'a'
            // row per driver and day.
            if ((sel & LoadSelector.JoinSupplements) == LoadSelector.JoinSupplements) SummarizeSupplements();

            //--------------------------- Prim. key  -------------------------------
            Table.PrimaryKey = GetPrimaryKey((sel & LoadSelector.JoinSupplements) == LoadSelector.JoinSupplements || concatenateSupplementsString);

            // Both dates are needed. With only one of them no expense table is loaded, and
            // expenses_summary stays ''.
            if (expenseSummaryFrom != null && expenseSummaryTo != null)
                _expensesTable = LoadExpensesTable(sqlc, expenseSummaryFrom.Value, expenseSummaryTo.Value, drivers);
            // Supplement texts and base types are loaded only with JoinSupplements; otherwise they
            // stay null.
            if ((sel & LoadSelector.JoinSupplements) == LoadSelector.JoinSupplements) {
                SupplTextsTbl = new Supplement_textsTbl(Connection);
                SupplementBaseTypesList = new SupplementBaseTypesLoader().GetList(Connection);
            }
            // Sequencer runs only when one of these three flags is set. A table loaded without
            // them keeps sequence 0, text '' and expenses_summary ''.
            if ((sel & LoadSelector.Messages) == LoadSelector.Messages || (sel & LoadSelector.Details) == LoadSelector.Details || (sel & LoadSelector.JoinExpenses) == LoadSelector.JoinExpenses)
                Sequencer();
        }
        /// <summary>
        /// Builds the key from driver, day, source, the message time range, rule and value1, and
        /// the detail start and duration, in the order in which FindItem passes its values. With
        /// supplements, the three id columns are added, giving 12 columns, because joined days can
        /// produce rows that differ only in those ids. Setting a key on rows that repeat it would
        /// fail.
        /// </summary>
        DataColumn[] GetPrimaryKey(bool joinSupplements)
        {
            List<DataColumn> pkF = new List<DataColumn>() { Table.Columns["ix_driver"], Table.Columns["day_date"], Table.Columns["source"], Table.Columns["m_mt_from"], Table.Columns["m_mt_to"], Table.Columns["m_id_timaroule"], Table.Columns["d_mt_from"], Table.Columns["d_mt_duration"], Table.Columns["m_mt_value1"] };
            if (joinSupplements) {
                pkF.Add(Table.Columns["s1_id"]);
                pkF.Add(Table.Columns["s2_id"]);
                pkF.Add(Table.Columns["s3_id"]);
            }
            return pkF.ToArray();
        }
        ///<summary>
        ///Finds row of specified primary key
        ///</summary>
        ///<param name="ix_driver">ix_driver</param>
        ///<param name="day">day</param>
        ///<param name="m_mt_from">m_mt_from</param>
        ///<param name="m_mt_to">m_mt_to</param>
        ///<param name="m_id_timaroule">m_id_timaroule</param>
        ///<param name="d_mt_from">d_mt_from</param>
        ///<param name="d_mt_to">d_mt_to</param>
        ///<param name="m_mt_value1">m_mt_value1</param>
        ///<param name="source">Source table of data, 0 is day activity tabl, 1 messages, 2 details</param>
        public DriverDayActivityExtendedViewRow FindItem(long ix_driver, DateTime day, RowTypes source = RowTypes.DayActivties,int m_mt_from = 0 , int m_mt_to = 1440, int m_id_timaroule = 0, long d_mt_from = 0, long d_mt_to = 1440, int m_mt_value1 = 0)
        {
            // Maps the row type to the source letter the query writes: Messages to 'm', Details to
            // 'd', and anything else to 'a'.
            string sourceValue = "0";
            switch (source)
            {
                case RowTypes.Messages: sourceValue = "m"; break;
                case RowTypes.Details: sourceValue = "d"; break;
                default: sourceValue = "a"; break;
            }

            // Values follow GetPrimaryKey's column order, so d_mt_to is compared with the
            // d_mt_duration column. For an 'a' row, the defaults 0, 1440, 0, 0, 1440, 0 equal the
            // zero message and detail values of the query, so FindItem(driver, day) finds it.
            List<object> pkVals = new List<object>() { ix_driver, day, sourceValue, m_mt_from, m_mt_to, m_id_timaroule, d_mt_from, d_mt_to, m_mt_value1 };
            // With the 12-column supplement key the counts differ, and FindItem throws instead of
            // searching.
            if (Table.PrimaryKey.Length != pkVals.Count) {
                throw new Exception("FindItem can't be used if the primary key was changed.", new Exception("Most likely you used LoadSelector.JoinSupplements"));
            }
            return base.FindItem(pkVals.ToArray());
        }
        /// <summary>
        /// Opens its own connection, runs the saldo step, and loads only day columns for a single
        /// day. With several drivers it returns only the first row in sort order, the one with the
        /// lowest driver id. It returns null when nothing was found.
        /// </summary>
        public static DriverDayActivityExtendedViewRow UpdateAndLoadDayActivity(string conectionString, IEnumerable<long> drivers, DateTime day, CommonSettings gSettings, UpdateInfo infoHandler = null)
        {
            DriverDayActivityExtendedViewTbl fvt;
            using (SqlConnection sqlc = new SqlConnection(conectionString)) {
                sqlc.Open();
                fvt = UpdateAndLoad(sqlc, drivers, day, day, gSettings, LoadSelector.DayActivties, null, null, gSettings.PaneUser.TimeZone, infoHandler);
            }
            return fvt?.Count > 0? fvt[0]: null;
        }
        /// <summary>
        /// Loads with LoadSelector.All in the user's time zone. All contains no shift bit, so the
        /// calendar-day views are used.
        /// </summary>
        public static DriverDayActivityExtendedViewTbl UpdateAndLoadALL(SqlConnection sqlc, IEnumerable<long> drivers, DateTime from, DateTime to, CommonSettings gSettings, DateTime? expenseSummaryFrom = null, DateTime? expenseSummaryTo = null, UpdateInfo infoHandler = null, bool concatenateSupplementsString = false)
        {
            return UpdateAndLoad(sqlc, drivers, from, to, gSettings, LoadSelector.All, expenseSummaryFrom, expenseSummaryTo, gSettings.PaneUser.TimeZone, infoHandler, concatenateSupplementsString);
        }
        /// <summary>
        /// Updates the DB and loads the day activity data into table
        /// </summary>
        /// <param name="sqlc">The SQL connection</param>
        /// <param name="drivers">Drivers to load</param>
        /// <param name="from">First day</param>
        /// <param name="to">Last day included</param>
        /// <param name="gSettings">Common setting class</param>
        /// <param name="sel">Selection to load</param>
        /// <param name="expenseSummaryFrom">First day of expense summary for special settings</param>
        /// <param name="expenseSummaryTo">Last day of expense summary for special settings</param>
        /// <param name="infoHandler">Update info handler what ever it does</param>
        /// <param name="concatenateSupplementsString">Concatenate string same supplement values per day to one value</param>
        public static DriverDayActivityExtendedViewTbl UpdateAndLoad(SqlConnection sqlc, IEnumerable<long> drivers, DateTime from, DateTime to, CommonSettings gSettings, LoadSelector sel = LoadSelector.AllJoinedAndMessages, DateTime? expenseSummaryFrom = null, DateTime? expenseSummaryTo = null, string timeZoneId = null, UpdateInfo infoHandler = null, bool concatenateSupplementsString = false)
        {
            // timeZoneId falls back to the user's zone but is passed only to
            // UpdateDBDriverListSaldo. The loading constructor takes its time zone index from
            // gSettings itself.
            timeZoneId = timeZoneId ?? gSettings.PaneUser.TimeZone;
            ClientAdapter.UpdateDBDriverListSaldo(sqlc, drivers, infoHandler, gSettings.PaneView.ShowUtc, timeZoneId, false);
            // Joins the drivers into a comma list, so 5 and 9 give "5,9". An empty sequence gives
            // "", which BuildCondition turns into in (null), so no rows load.
            string driversString = string.Join(",", drivers);
            return new DriverDayActivityExtendedViewTbl(sqlc, driversString, from, to,sel, gSettings, false, expenseSummaryFrom, expenseSummaryTo, concatenateSupplementsString);
        }
        /// <summary>
        /// Define where condiiton to load data
        /// </summary>
        /// <param name="drivers">Drivers comma separated string</param>
        /// <param name="fromDay">First day</param>
        /// <param name="toDay">Last day included</param>
        /// <returns></returns>
        private static string BuildCondition(string drivers, DateTime fromDay, DateTime toDay, int timezone, bool isLikeCondition)
        {
            // With isLikeCondition false, the drivers string is rebuilt from its numeric ids. With
            // true, it is placed into the WHERE clause as written, so the caller must pass a
            // complete SQL condition.
            if (!isLikeCondition) {
                string ids = ToIdList(drivers);
                // Examples: "%" gives 1=1 for all drivers, "12, x, 7" gives dr.ix_driver in
                // (12,7), and null or a list without numbers gives in (null), which matches no
                // row.
                drivers = drivers?.Trim() == "%" ? " 1=1 " : string.Format(" dr.ix_driver in ({0})  ", string.IsNullOrEmpty(ids) ? "null" : ids);
            }
            // Both day bounds are inclusive, and the time zone must match exactly. fromDay is cut
            // to its date. The EntityRow.ToSQLDateString results are written into the SQL text
            // rather than passed as parameters.
            return string.Format(" where {0} and a.day_date >= {1} and a.day_date <= {2} and a.timezone = {3}", drivers, EntityRow.ToSQLDateString(fromDay.Date), EntityRow.ToSQLDateString(toDay), timezone);
        }
        /// <summary>
        /// Keeps only the numeric ids of a comma separated list
        /// </summary>
        private static string ToIdList(string ids)
        {
            // null stays null. Every other entry is trimmed and kept only if it parses as a long,
            // so "3, 04,a" becomes "3,04".
            if (ids == null) return ids;
            return string.Join(",", ids.Split(',').Select(x => x.Trim()).Where(x => long.TryParse(x, out _)));
        }

        //------------------- Subclasses ------------------ 
        private string SqlDayFrom(LoadSelector sel)
        {
            // Chooses the day view by shift flag, testing ShiftPreDate first, and uses it for both
            // a and a2. a2 is the same driver's row for the day before (a.day_date = a2.day_date +
            // 1 day) in the same time zone, and it feeds the prev_ columns. On a day without such
            // a row the left join leaves them null.
            string viewLocal = "v_driver_day_activities";
            if ((sel & LoadSelector.ShiftPreDate) == LoadSelector.ShiftPreDate) viewLocal = "v_driver_day_activities_predate_shift";
            else if ((sel & LoadSelector.ShiftPostDate) == LoadSelector.ShiftPostDate) viewLocal = "v_driver_day_activities_postdate_shift";
            return string.Format(@" 
				from v_drivers_tree dr
    			inner join {0} a  on dr.ix_driver = a.driverid and dr.ix_user = 0 and dr.link_access = -1
    			left outer join {0} a2 on a.driverid = a2.driverid and a.day_date = dateadd(d,1,a2.day_date) and a.timezone = a2.timezone
		    ", viewLocal);
        }
        private string SqlDetailFrom(LoadSelector sel)
        {
            // Chooses the detail source by the same shift rule as SqlDayFrom. Only details with a
            // positive duration, whose flag_activity has every bit of the given mask set and whose
            // day, driver and time zone match the a row, are joined.
            string viewLocal = "t_driver_day_activity_details";
            if ((sel & LoadSelector.ShiftPreDate) == LoadSelector.ShiftPreDate) viewLocal = "v_driver_day_shift_pre_details";
            else if ((sel & LoadSelector.ShiftPostDate) == LoadSelector.ShiftPostDate) viewLocal = "v_driver_day_shift_post_details";
            return string.Format(@" 
			    inner join {0} d on d.mt_duration > 0 and a.day_date = d.day_date and dr.ix_driver = d.id_driver and a.timezone = d.timezone
                        and d.flag_activity & {1} = {1}
		    ", viewLocal, 1073741824L);
        }
        /// <summary>
        /// Merges the supplement values of all 'a' rows of one driver and day into the first of
        /// them, lastDefrow, and deletes the others. allwsuids holds every supplement id already
        /// taken for the day, so a value repeated by the join's cross product is added only once.
        /// For example, s1 ids 11 and 12 with values V and W and a single s2 id 20 give rows
        /// (11,20) and (12,20). The first row gets s1_value "V;W" and both s1 base types, and the
        /// second row is deleted.
        /// </summary>
        private void SummarizeSupplements()
        {
            // The value columns are writable only during the merge and are locked again at the
            // end.
            Table.Columns["s1_value"].ReadOnly = false;
            Table.Columns["s2_value"].ReadOnly = false;
            Table.Columns["s3_value"].ReadOnly = false;

            // The list columns are added once. Each row then gets fresh empty lists, and the first
            // row of a day starts its lists with its own base type ids.
            if (!Table.Columns.Contains("s1_basetypeids")) Table.Columns.Add("s1_basetypeids", typeof(List<int>));
            if (!Table.Columns.Contains("s2_basetypeids")) Table.Columns.Add("s2_basetypeids", typeof(List<int>));
            if (!Table.Columns.Contains("s3_basetypeids")) Table.Columns.Add("s3_basetypeids", typeof(List<int>));

            DriverDayActivityExtendedViewRow lastDefrow = null;
            DriverDayActivityExtendedViewRow lastKeptRow = null;
            List<int> allwsuids = new List<int>();
            
            for (int i = 0; i < Count; i++) {
                DriverDayActivityExtendedViewRow drow = this[i];
                drow.Row["s1_basetypeids"] = new List<int>();
                drow.Row["s2_basetypeids"] = new List<int>();
                drow.Row["s3_basetypeids"] = new List<int>();

                if (drow.Source == "a") {
                    // A new group starts at the first 'a' row whose driver or day differs from the
                    // current first row. Its three ids, including 0 for a missing supplement, seed
                    // allwsuids.
                    if (lastDefrow == null || drow.Ix_driver != lastDefrow.Ix_driver|| drow.Day_date != lastDefrow.Day_date) {
                        allwsuids = new List<int>();
                        lastDefrow = drow;
                        lastDefrow.S1_BasetypeIds.Add(lastDefrow.S1_basetypeid);
                        allwsuids.Add(drow.S1_id);
                        lastDefrow.S2_BasetypeIds.Add(lastDefrow.S2_basetypeid);
                        allwsuids.Add(drow.S2_id);
                        lastDefrow.S3_BasetypeIds.Add(lastDefrow.S3_basetypeid);
                        allwsuids.Add(drow.S3_id);
                        
                        lastKeptRow = lastDefrow;
                    }
                    
                    // An id is appended only if it differs from the first row's id and has not
                    // already been taken for this day.
                    if (drow.S1_id != lastDefrow.S1_id && !allwsuids.Contains(drow.S1_id)) {
                        lastDefrow.Row["s1_value"] = lastDefrow.S1_value + ";" + drow.S1_value;
                        lastDefrow.S1_BasetypeIds.Add(drow.S1_basetypeid);
                        lastDefrow.Row["s1_basetypeids"] = lastDefrow.S1_BasetypeIds;
                        allwsuids.Add(drow.S1_id);
                    }
                    if (drow.S2_id != lastDefrow.S2_id && !allwsuids.Contains(drow.S2_id)) {
                        lastDefrow.Row["s2_value"] = lastDefrow.S2_value + ";" + drow.S2_value;
                        lastDefrow.S2_BasetypeIds.Add(drow.S2_basetypeid);
                        lastDefrow.Row["s2_basetypeids"] = lastDefrow.S2_BasetypeIds;
                        allwsuids.Add(drow.S2_id);
                    }
                    if (drow.S3_id != lastDefrow.S3_id && !allwsuids.Contains(drow.S3_id)) {
                        lastDefrow.Row["s3_value"] = lastDefrow.S3_value + ";" + drow.S3_value;
                        lastDefrow.S3_BasetypeIds.Add(drow.S3_basetypeid);
                        lastDefrow.Row["s3_basetypeids"] = lastDefrow.S3_BasetypeIds;
                        allwsuids.Add(drow.S3_id);
                    }
                    // Deletion lags by one row. Each extra 'a' row is held in lastKeptRow and
                    // deleted when the next extra row arrives or the group ends, so the first row
                    // is never deleted.
                    if (drow != lastDefrow) {
                        if (lastKeptRow != lastDefrow)//delete in case where no more rows per day
                            lastKeptRow.Row.Delete();
                        lastKeptRow = drow;
                    }
                }
                // The group ends at the last row of the table, or when the next row belongs to
                // another driver or day. The merged values are then split on ';', empty parts are
                // dropped, and each part passes through TplusConverter.ParseMinutes and
                // FormatMinutes so all parts share one format.
                if (lastDefrow != null && (i + 1 >= Count || this[i + 1].Ix_driver != lastDefrow.Ix_driver || !(this[i + 1].Day_date == lastDefrow.Day_date) || i == Count - 1)) {
                    if(lastDefrow.S1_value != null)
                        lastDefrow.Row["s1_value"] = string.Join(";", lastDefrow.S1_value.Split(';').Where(x => !string.IsNullOrEmpty(x)).Select(x => TplusConverter.FormatMinutes(TplusConverter.ParseMinutes(x))));
                    if (lastDefrow.S2_value != null)
                        lastDefrow.Row["s2_value"] = string.Join(";", lastDefrow.S2_value.Split(';').Where(x => !string.IsNullOrEmpty(x)).Select(x => TplusConverter.FormatMinutes(TplusConverter.ParseMinutes(x))));
                    if (lastDefrow.S3_value != null)
                        lastDefrow.Row["s3_value"] = string.Join(";", lastDefrow.S3_value.Split(';').Where(x => !string.IsNullOrEmpty(x)).Select(x => TplusConverter.FormatMinutes(TplusConverter.ParseMinutes(x))));


                    // Deletes the final extra row of the group. If the day had only one 'a' row,
                    // lastKeptRow is the first row and nothing is deleted.
                    if (lastKeptRow != null && lastKeptRow != lastDefrow) lastKeptRow.Row.Delete();
                }
            }
            // AcceptChanges removes the rows marked as deleted, so the primary key and Sequencer
            // see one 'a' row per driver and day.
            Table.AcceptChanges();
            Table.Columns["s1_value"].ReadOnly = true;
            Table.Columns["s2_value"].ReadOnly = true;
            Table.Columns["s3_value"].ReadOnly = true;
        }
        /// <summary>
        /// Walks the sorted rows once. It numbers each 'd' and 'm' row in sequence, starting at 2
        /// for a driver's first such row, and builds a text for each day from its details and
        /// messages. A day's text is written to its 'a' row only later: when a later day of the
        /// same driver has events, when the driver changes, or when the walk ends. In the last two
        /// cases the end time of the last work detail may be appended.
        /// </summary>
        private void Sequencer()
        {
            Table.Columns["sequence"].ReadOnly = false;
            int seq = 1;
            int man_count = 0;
            Table.Columns["text"].ReadOnly = false;
            Table.Columns["text"].MaxLength = 8000;
            //--prev day
            string day_events1 = "";

            Table.Columns["expenses_summary"].ReadOnly = false;
            Table.Columns["expenses_summary"].MaxLength = 8000;

            DriverDayActivityExtendedViewRow prev_day_row = null;
            string prev_day_text1 = "";
            DriverDayActivityExtendedViewRow prev_row = null;
            DriverDayActivityExtendedViewRow last_dd_row = null;
            foreach (DriverDayActivityExtendedViewRow row in this) {
                if (row.Source == "a") {
                    // For each 'a' row, the driver's expense rows are summed per short code over
                    // the whole expense range, not per day, so every day row of a driver gets the
                    // same summary.
                    if (_expensesTable != null && _expensesTable.Rows.Count > 0) {
                        Dictionary<string, double> expensesDict = new Dictionary<string, double>();
                        string expensesSummary = "";
                        foreach (DataRow r in _expensesTable.Select("key = " + row.Ix_driver.ToString())) {
                            string supplShort = (string)r["short"];
                            double amount = (double)r["amount"];
                            if (expensesDict.ContainsKey(supplShort)) expensesDict[supplShort] = expensesDict[supplShort] + amount;
                            else expensesDict.Add(supplShort, amount);
                        }
                        foreach (var item in expensesDict) {
                            // Codes appear in first-seen order, which follows LoadExpensesTable's
                            // sort. For example, X 10.5, X 4.5 and Y 3 give "X:15.00 Y:3.00 ",
                            // with a trailing space.
                            expensesSummary += string.Format("{0}:{1:0.00} ", item.Key, item.Value);
                        }
                        row.Row["expenses_summary"] = expensesSummary;
                    }

                    // On a driver change, the two pending 'a' rows of the previous driver get
                    // their text. The last detail's end time is appended when that detail is on
                    // the same day, is work and ends before 1440; a work detail ending at 1000
                    // adds "." and the time of 1000. Counters and pending rows then reset for the
                    // new driver.
                    if (prev_day_row != null && prev_day_row.Ix_driver != row.Ix_driver) {
                        if (prev_row != null) {
                            if (last_dd_row != null) {
                                if (last_dd_row.Day_date == prev_row.Day_date)
                                    if (last_dd_row.D_mt_to < 1440 && last_dd_row.IsWork) {
                                        prev_day_text1 += "." + EntityRow.ToByDayHHMM(last_dd_row.D_mt_to, false, true);
                                    }
                            }
                            if (prev_row != null) prev_row.Row["text"] = prev_day_text1;
                        }
                        if (prev_day_row != null) {
                            if (last_dd_row != null) {
                                if (last_dd_row.Day_date == prev_day_row.Day_date)
                                    if (last_dd_row.D_mt_to < 1440 && last_dd_row.IsWork) {
                                        day_events1 += "." + EntityRow.ToByDayHHMM(last_dd_row.D_mt_to, false, true);
                                    }
                            }
                            prev_day_row.Row["text"] = day_events1;
                        }
                        seq = 1;
                        man_count = 1;
                        last_dd_row = null;
                        prev_row = null;
                        prev_day_text1 = "";
                    }
                    else if (day_events1 != "") {
                        // For the same driver, when the previous day had events, the older pending
                        // row is written and the previous day becomes pending. A day's text is
                        // therefore written one event day later, and a day without events leaves
                        // the pending rows unchanged.
                        if (prev_row != null) prev_row.Row["text"] = prev_day_text1;
                        prev_row = prev_day_row;
                        prev_day_text1 = day_events1;
                    }
                    day_events1 = "";
                    prev_day_row = row;
                }
                // Only 'd' and 'm' rows are numbered and add text; 'a' rows keep the sequence 0
                // from the query.
                if (row.Source != "m" && row.Source != "d") continue;
                seq++;
                row.Row["sequence"] = seq;

                if (row.Source == "m") {
                    // Only messages whose rule has enum_type 6 add text, shown as their
                    // M_mt_value1 time followed by "!".
                    if (row.R_enum_type == 6) {
                        day_events1 += " " + EntityRow.ToByDayHHMM(row.M_mt_value1, false, true) + "! ";
                    }
                }
                else {
                    // Details with zero duration add no text and do not become last_dd_row.
                    if (row.D_mt_duration > 0) {
                        string txt1 = EntityRow.ToByDayHHMM(row.D_mt_from, false, true);
                        if (row.ManualCorrection && man_count > 0) {
                            man_count++;
                            txt1 += "*";
                        }
                        else man_count = 0;
                        if (row.ActivityGroup > 0) txt1 = " " + txt1 + ".";//Paid
                        else txt1 = "." + txt1 + " ";//Unpaid
                        day_events1 += txt1;
                        // last_dd_row keeps the latest detail with a duration, whose end time the
                        // closing steps may append.
                        last_dd_row = row;
                    }
                }
            }
            // After the walk, the rows still pending for the last driver are written the same way
            // as on a driver change.
            if (prev_row != null) {
                if (last_dd_row != null) {
                    if (last_dd_row.Day_date == prev_row.Day_date)
                        if (last_dd_row.D_mt_to < 1440 && last_dd_row.IsWork) {
                            prev_day_text1 += "." + EntityRow.ToByDayHHMM(last_dd_row.D_mt_to, false, true);
                        }
                }
                prev_row.Row["text"] = prev_day_text1;
            }

            if (prev_day_row != null) {
                if (last_dd_row != null) {
                    if (last_dd_row.Day_date == prev_day_row.Day_date)
                        if (last_dd_row.D_mt_to < 1440 && last_dd_row.IsWork) {
                            day_events1 += "." + EntityRow.ToByDayHHMM(last_dd_row.D_mt_to, false, true);
                        }
                }
                prev_day_row.Row["text"] = day_events1;
            }
            // sequence and text are locked again; expenses_summary stays writable.
            Table.Columns["sequence"].ReadOnly = true;
            Table.Columns["text"].ReadOnly = true;
        }
        /// <summary>
        /// Loads the data of expenses with date range
        /// </summary>
        /// <param name="sqlc">SQL Connection</param>
        /// <param name="from">Date from</param>
        /// <param name="to">Date to</param>
        /// <param name="drivers">Idleftoper drivers comma string</param>
        /// <returns></returns>
        public static DataTable LoadExpensesTable(SqlConnection sqlc, DateTime from, DateTime to, string drivers)
        {
            // Sums type 3 supplement values per driver, day, code, short text and remarks. Texts
            // come from t_supplement_texts in the current language when present; otherwise the
            // base type text is used with "::" in front, as in "::AB". Days are limited to the
            // range and to the driver's own start and end dates.
            string sql = string.Format(@"
				select sum(cast(ds.[value] as float)) as amount,
					ds.ix_driver as [key], ds.date_d as [day], ds.type ,
					coalesce(b.stpLText,'::' + a.stpLText) as code,
					coalesce(b.stpShort,'::' + a.stpShort) as short 
                    ,isnull(ds.remarks, '') as remarks
				from t_driver_supplement ds
                    inner join t_drivers d on d.ix_driver = ds.ix_driver
					inner join t_supplement_base_types a on a.id = ds.basetypeid
					-- ds.type + ds.code * 10
					left outer join t_supplement_texts b on a.id = b.baseid and b.lang = @lang
					where ds.ix_driver in ({0}) and ds.date_d >= @from and ds.date_d < @to 
                        and dateadd(day,1,ds.date_d) > d.date_start and ds.date_d <= d.date_end
					and ds.type = 3
				group by ds.ix_driver, ds.date_d, ds.type,
					coalesce(b.stpLText,'::' + a.stpLText),
					coalesce(b.stpShort,'::' + a.stpShort)
                    , remarks
				order by ds.ix_driver, ds.date_d, ds.type,
					coalesce(b.stpShort,'::' + a.stpShort)
				", ToIdList(drivers));

            SqlDataAdapter da = new SqlDataAdapter();
            DataTable dt = new DataTable("expenses_detail");
            da.SelectCommand = new SqlCommand(sql, sqlc);
            // Language and dates are passed as parameters, while the numeric id list from ToIdList
            // is written into the text. A null language code is sent as "".
            da.SelectCommand.Parameters.AddWithValue("@lang", TextResources.CurrentLangCode ?? "");
            da.SelectCommand.Parameters.AddWithValue("@from", from.ToString("yyyyMMdd"));
            // Adding one day to `to` and comparing with < makes the last day inclusive, so from
            // day 1 to day 3 loads days 1, 2 and 3. Dates are sent as yyyyMMdd text.
            da.SelectCommand.Parameters.AddWithValue("@to", to.AddDays(1).ToString("yyyyMMdd"));
            da.SelectCommand.CommandTimeout = 300;
            da.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Load settings class
        /// </summary>
        /// <param name="Law">DriverClass.CountryId_ID</param>
        /// <returns></returns>
        internal TachoPlus.Infringements.LawSettings LawSettingStoreGetOrAdd(long Law)
        {
            // Builds LawSettings for a law id from _gSettings on the first request, casting the id
            // to the Laws enum, and returns the stored instance on later calls.
            if (LawSettingStore.ContainsKey(Law)) {
                return LawSettingStore[Law];
            }
            else {
                var vm = new TachoPlus.Infringements.LawSettings(_gSettings, (GaltaFen.DataContract.Infringements.Laws)Law, false);
                LawSettingStore.GetOrAdd(Law, vm);
                return vm;
            }
        }
        /// <summary>
        /// Set only by the loading constructor when JoinSupplements is set; null otherwise.
        /// </summary>
        internal Supplement_textsTbl SupplTextsTbl { get; private set; }
        internal List<SupplementTyp> SupplementBaseTypesList { get; private set; }
        #region Overrides
        /// <summary>
        /// Wraps a DataRow in a row object bound to this table and its connection; a null row gives
        /// null.
        /// </summary>
        protected override DriverDayActivityExtendedViewRow Wrap(DataRow r)
        {
            if (r != null)
                return new DriverDayActivityExtendedViewRow(this, base.Connection, r);
            else return null;
        }
        #endregion

        /// <summary>
        /// Bit flags read by the loading constructor. Each Join flag selects real columns instead
        /// of zeros, Messages and Details add UNION parts, and the shift flags change the views.
        /// DayActivties is 0, so it adds nothing to a combination.
        /// </summary>
        [Flags]
        public enum LoadSelector : int
        {
            /// <summary>
            /// Only the surname and day info
            /// </summary>
            DayActivties = 0,
            /// <summary>
            /// Supplements to one row per day
            /// </summary>
            JoinSupplements = 1,
            /// <summary>
            /// Check unack messages
            /// </summary>
            JoinUnakMsgs = 2,
            /// <summary>
            /// check exists fuel suppls
            /// </summary>
            JoinFuels = 4,
            /// <summary>
            /// check exists atestations
            /// </summary>
            JoinAttests = 8,
            /// <summary>
            /// check exists expenses
            /// </summary>
            JoinExpenses = 16,
            /// <summary>
            /// Messages (overtimes and activity changes)
            /// </summary>
            Messages = 32,
            /// <summary>
            /// Activity details (datalines in timeline)
            /// </summary>
            Details = 64,
            /// <summary>
            /// Driver verifications
            /// </summary>
            DriverVerifications = 128,
            /// <summary>
            /// Check exists suppl wages
            /// </summary>
            JoinSupplementWages = 256,
            /// <summary>
            /// Join terminal config particulary actuator for each driver
            /// </summary>
            TimaConf = 512,
            /// <summary>
            /// Load the day data from the predate shift views
            /// </summary>
            ShiftPreDate = 1024,
            /// <summary>
            /// Load the day data from the postdate shift views
            /// </summary>
            ShiftPostDate = 2048,
            /// <summary>
            /// Covers both shift bits; none of the composite values below includes a shift bit.
            /// </summary>
            ShiftMask = 1024 + 2048,
            /// <summary>
            /// The composites add distinct bits, so + gives the same value as |. AllJoined is
            /// 1+256+2+4+8+16+128 = 415, and AllJoinedAndMessages is 415 + 32 = 447.
            /// </summary>
            AllActivityTooltip = JoinSupplements + DayActivties + JoinUnakMsgs + JoinFuels + DriverVerifications,
            AllJoined = JoinSupplements + JoinSupplementWages + DayActivties + JoinUnakMsgs + JoinFuels + JoinAttests + JoinExpenses + DriverVerifications,
            AllJoinedAndMessages = AllJoined + Messages,
            AllJoinedAndDetails = AllJoined + Details,
            /// <summary>
            /// 415 + 32 + 64 = 511, which selects every Join flag, DriverVerifications, Messages
            /// and Details.
            /// </summary>
            All = AllJoined + Messages + Details
        }
        /// <summary>
        /// Row kinds that FindItem maps to the source letters 'a', 'm' and 'd'.
        /// </summary>
        public enum RowTypes : int
        {
            /// <summary>
            /// Only the surname and day info
            /// </summary>
            DayActivties,
            /// <summary>
            /// Messages (overtimes and activity changes)
            /// </summary>
            Messages,
            /// <summary>
            /// Activity details (datalines in timeline)
            /// </summary>
            Details
        }
    }
}
