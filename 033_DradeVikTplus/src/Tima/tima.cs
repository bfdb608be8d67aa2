/*
 * Applies data updates to supplement-type and tima tables through a command the caller supplies,
 * and the connection and any transaction stay the caller's. Each method replaces the command's
 * text with one T-SQL script and runs it once with ExecuteNonQuery. Each block of inserts is
 * guarded by an existence check on a fixed id, and the tariff insert by its own check, so a rerun
 * on an updated database skips them. DBUpdateArgCH clones day, week and rule rows under temporary
 * 'ArGcL' labels, moves schedules onto them, renames them last and resets history rows written
 * meanwhile.
 */
using System.Data.SqlClient;
using Telematics;

namespace DradeVik.Tplus.Tima
{
    /// <summary>
    /// Holds no state; both methods act only through the passed command.
    /// </summary>
    public static class Tima
    {

        /// <summary>
        /// Adds supplement base type 235 with an explicit id via IDENTITY_INSERT, plus its short,
        /// long and explanation texts for DEU, ENG, FRA and ITA. The texts sit in the same guarded
        /// branch as the base row, so if row 235 already exists no text rows are added, even if
        /// some are missing.
        /// </summary>
        public static void DBUpdateTima_3_1_29(SqlCommand sqlCmd)
        {
            // add supplement type for korr arg
            string sql = @"
                if not exists (select * FROM t_supplement_base_types where id in (235))
                begin
                    SET IDENTITY_INSERT [t_supplement_base_types] ON 
                    INSERT [t_supplement_base_types] ([id], [stpTyp], [stpPosition], [stpColor], [stpAcountFlag], [stpLawFlag], [stpAttest], [stpValue], [stpShort], [stpLText], [stpExplanation], [stpdefaultvalue])
                    VALUES (235, 5, 23, 18, 0, 0, 0, 0, N'NAK', N'Korr. Nachtarb. ARG', N'Korr. Ausgleich Nachtarbeit ARG(10%): Saldokorrektur', NULL)
                    SET IDENTITY_INSERT [t_supplement_base_types] OFF

                    INSERT [t_supplement_texts] ([baseid], [lang], [stpShort], [stpLText], [stpExplanation]) 
                    VALUES (235, N'DEU', N'NAK', N'Korr. Nachtarb. ARG', N'Korr. Ausgleich Nachtarbeit ARG (10%): Saldokorrektur')
                    INSERT [t_supplement_texts] ([baseid], [lang], [stpShort], [stpLText], [stpExplanation]) 
                    VALUES (235, N'ENG', N'NAC', N'Corr. nightwork ARG', N'Corr. Compensation nightwork ARG (10%): Balance revision')
                    INSERT [t_supplement_texts] ([baseid], [lang], [stpShort], [stpLText], [stpExplanation]) 
                    VALUES (235, N'FRA', N'NAC', N'Corr. tr.de n. ARG', N'Corr. Compensation du travail de nuit ARG (10%): Correction du solde')
                    INSERT [t_supplement_texts] ([baseid], [lang], [stpShort], [stpLText], [stpExplanation]) 
                    VALUES (235, N'ITA', N'NAC', N'Corr. lav. notturno', N'Corr. Compensazione lavoro notturno ARG (10%): Correzione del saldo')
                end;
            ";


            // Overwrites whatever text the command carried; the command needs an open connection
            // and runs in whatever transaction it is bound to.
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs three guarded steps in one batch. Supplement types 245 and 255 are linked to tariff
        /// 0 if not yet linked. If day 3 is absent, days, weeks and schedules get ArG night-work
        /// clones. If day 4 is absent, an ArG-only model is added. In the clone step, a model's
        /// schedule starting before 2012-01-01 gets a copy starting that day on the cloned week,
        /// but only if no later schedule of that model starts by then. Schedules from that date on
        /// are moved to the cloned weeks, and their labels are cut to 26 characters plus '_ArG'.
        /// </summary>
        public static void DBUpdateArgCH(SqlCommand sqlCmd)
        {
            // Day 0 is cloned as day 3 and week 0 as week 1 with explicit ids. Day 3 gets a
            // night-work rule (enum_type 10) whose id is max(id)+1 over ids below 100; for
            // example, rules 0, 1, 2 and 150 give 3. Each day used as a week's base day that lacks
            // an enum_type 10 rule is cloned as 'ArGcL'+source id, so day 7 becomes 'ArGcL7'.
            // Clones receive the source's rules and a copy of rule 2, and weeks are cloned
            // likewise. Later joins find clones by this label, so the renames to '_ArG' names must
            // stay last.
            string sql = @"
                INSERT INTO t_tariff_supplements([tariffid],[supplid]) 
	                select 0, id from t_supplement_base_types where id in (245,255)
	                and not exists (select * from t_tariff_supplements where tariffid = 0 and supplid = id)

                IF NOT EXISTS (select * from t_timadays where id = 3)
                begin
				    declare @stamp timestamp
				    set @stamp = @@DBTS

	                -- clone default tima base day for ArG Nightwork 
	                SET IDENTITY_INSERT [t_timadays] ON
		                INSERT [t_timadays] ([id], [label], [enum_type], [mt_worktarget]) 
		                select  3, 'ArGcL'+ cast(id as varchar(25)),[enum_type], [mt_worktarget] from [t_timadays] where id = 0
	                SET IDENTITY_INSERT [t_timadays] OFF
	                ;
	                -- add default ArG nightwork rule
	                SET IDENTITY_INSERT [t_timaroules] ON
		                INSERT [t_timaroules] 
			                ([id],	    [id_timaday],	[label],				        mt_from,	mt_to,	mt_limit,	enum_type,	flag_action,	actionmultiplier,	idcounter,	countermultiplier)
                        select 
                            max(id)+1 ,	3,				N'driver_nightwork_swiss_ArG',	1320,		300,	24,			10,			67109967,		0.10,				0,			0
                        from t_timaroules where id < 100;
	                SET IDENTITY_INSERT [t_timaroules] OFF
	                ;
	                -- clone default timaweek
	                SET IDENTITY_INSERT t_timaweeks ON
	                insert into t_timaweeks( [id],[label],[id_timaday],
	                [id_timaday_mo],[id_timaday_tu],[id_timaday_we],[id_timaday_th],[id_timaday_fr],[id_timaday_sa],[id_timaday_su])
	                select	1,'ArGcL'+ cast(tw.id as varchar(25)), td.id,
	                [id_timaday_mo],[id_timaday_tu],[id_timaday_we],[id_timaday_th],[id_timaday_fr],[id_timaday_sa],[id_timaday_su]
	                from t_timaweeks tw
	                inner join t_timadays td on td.label = 'ArGcL'+ cast(tw.id_timaday as varchar(25))
	                where tw.id = 0 
	                and	not exists (select * from t_timaweeks tw2 where tw2.label = 'ArGcL'+ cast(tw.id as varchar(25)))
	                and	not exists (select * from t_timaweeks tw2 where tw2.label = 'ArGcL'+ cast(tw.id as varchar(25)))
	                SET IDENTITY_INSERT t_timaweeks OFF
	                ;

	                -- make (missing) timadays clones of user base for ArG Nightwork
	                insert into t_timadays ([label], [enum_type], [mt_worktarget])
	                select 'ArGcL'+ cast(id as varchar(25)),[enum_type], [mt_worktarget]
	                from t_timadays td where id in (select distinct id_timaday from t_timaweeks)
	                and not exists (select * from t_timaroules tr where tr.id_timaday = td.id and tr.enum_type = 10)
	                and not exists (select * from t_timadays td2 where td2.label = 'ArGcL'+ cast(td.id as varchar(25)))

	                -- rule clones and ArG Nightwork rule
	                insert into [t_timaroules] 
	                (	id_timaday,label,
		                mt_from,mt_to,mt_limit,enum_type,flag_action,actionmultiplier,idcounter,countermultiplier) 
	                select 
		                t2.id,tr.label
		                ,tr.mt_from,tr.mt_to,tr.mt_limit,tr.enum_type,tr.flag_action,tr.actionmultiplier,tr.idcounter,tr.countermultiplier
	                from t_timaroules tr
	                inner join t_timadays t1 on t1.id = tr.id_timaday
	                inner join t_timadays t2 on t2.label = 'ArGcL'+ cast(t1.id as varchar(25))
		                and not exists(select * from t_timaroules tr where tr.id_timaday = t2.id and tr.enum_type <> 10)
	                union
	                select 
		                td.id,tr.label
		                ,tr.mt_from,tr.mt_to,tr.mt_limit,tr.enum_type,tr.flag_action,tr.actionmultiplier,tr.idcounter,tr.countermultiplier
	                from t_timaroules tr join t_timadays td on 1=1 -- cartesian join
	                where tr.id = 2 and td.label like 'ArGcL%'
		                and not exists(select * from t_timaroules tr where tr.id_timaday = td.id and tr.enum_type = 10)

	                -- clone weeks (all no default)
	                insert into t_timaweeks([label],[id_timaday]
	                ,[id_timaday_mo],[id_timaday_tu],[id_timaday_we],[id_timaday_th],[id_timaday_fr],[id_timaday_sa],[id_timaday_su])
	                select 'ArGcL'+ cast(tw.id as varchar(25)), td.id
	                ,tw.[id_timaday_mo],tw.[id_timaday_tu],tw.[id_timaday_we],tw.[id_timaday_th],tw.[id_timaday_fr],tw.[id_timaday_sa],tw.[id_timaday_su]
	                from t_timaweeks tw
	                inner join t_timadays td on td.label = 'ArGcL'+ cast(tw.id_timaday as varchar(25))
	                where tw.label not like 'ArGcL%'
	                and not exists (select * from t_timaweeks tw2 where tw2.label = 'ArGcL'+ cast(tw.id as varchar(25)))

	                -- clone all schedules crossing the 1-1-2012
	                insert into t_timaschedules
	                ([id_timamodel], [validfrom], [label], [id_timaweek]
	                ,[worktargetmultiplier],[enum_timaoverlaphandling],[flag_minworkactiondisable],[flag_minpauseactiondisable],[flag_mindayworkactiondisable],[flag_maxdayworkactiondisable])
	                select
	                ts.[id_timamodel], '20120101', substring(ts.[label],1,26) + '_ArG' ,tw.id
	                ,ts.[worktargetmultiplier],ts.[enum_timaoverlaphandling],ts.[flag_minworkactiondisable],ts.[flag_minpauseactiondisable],ts.[flag_mindayworkactiondisable],ts.[flag_maxdayworkactiondisable]
	                from t_timaschedules ts 
	                inner join t_timaweeks tw on tw.label = 'ArGcL'+ cast(ts.id_timaweek as varchar(25))
	                where validfrom < '20120101' 
	                and not exists(select * from t_timaschedules ts2 where ts2.id_timamodel = ts.id_timamodel and ts2.validfrom > ts.validfrom and ts2.validfrom <= '20120101')

	                -- move all schedules after 20120101 to timaweek clones with ArG Nightwork
	                update ts set ts.label = substring(ts.[label],1,26) + '_ArG', ts.id_timaweek = tw.id
	                from t_timaschedules ts
	                inner join t_timaweeks tw on tw.label = 'ArGcL'+ cast(ts.id_timaweek as varchar(25))
	                where validfrom >= '20120101' 

	                -- rename timaday clones with sourcename_ArG
	                update a set label = substring(b.label,1,26) + '_ArG' 
	                from t_timadays a inner join t_timadays b on a.label = 'ArGcL'+ cast(b.id as varchar(25))  

	                -- rename timaweek clones with sourcename_ArG
	                update a set label = substring(b.label,1,26) + '_ArG' 
	                from t_timaweeks a inner join t_timaweeks b on a.label = 'ArGcL'+ cast(b.id as varchar(25))  

    				update t_tima_history set id_timamodel = -1,id_timaweek = -1,id_timaday = -1, id_timaroule = -1 where stamp > @stamp

                    -- activate inactive default model al023 now in 40.10
                end
                ;
            ";
                // Only one table per session may have IDENTITY_INSERT ON, so each ON is switched
                // OFF before the next. @stamp is declared in the first block but can be set here
                // even when that block was skipped, because T-SQL variables are scoped to the
                // whole batch. Both blocks store @@DBTS, the database's current rowversion, before
                // their changes and finish by setting the ids to -1 on each t_tima_history row
                // stamped after it. This block adds day 4 with the night-work rule, empty day 5,
                // and week 2, which uses day 5 for all seven weekdays. It also adds model 1's
                // schedule if that model has none by 2012-01-01.
                sql += @"
                IF NOT EXISTS (select * from t_timadays where id = 4) -- bugfix add ArG only model
                begin
				    set @stamp = @@DBTS

                    SET IDENTITY_INSERT [t_timadays] ON
    					INSERT [t_timadays] ([id], [label], [enum_type], [mt_worktarget]) VALUES (4, N'ArG_only_base', 0, 0) -- arg only base day roule
    					INSERT [t_timadays] ([id], [label], [enum_type], [mt_worktarget]) VALUES (5, N'ArG_empty', 1, 0) -- empty day for arg rule
	                SET IDENTITY_INSERT [t_timadays] OFF
	                ;
	                -- add default ArG nightwork rule
	                SET IDENTITY_INSERT [t_timaroules] ON
		                INSERT [t_timaroules] 
			                ([id],      [id_timaday],	[label],		        		mt_from,	mt_to,	mt_limit,	enum_type,	flag_action,	actionmultiplier,	idcounter,	countermultiplier) 
		                select 
                             max(id)+1, 4,				N'driver_nightwork_swiss_ArG',	1320,		300,	24,			10,			67109967,			0.10,				0,			0
                        from t_timaroules where id < 100;
	                SET IDENTITY_INSERT [t_timaroules] OFF
	                ;
                    -- required default week row
                    SET IDENTITY_INSERT [t_timaweeks] ON
	                    INSERT [t_timaweeks] ([id], [label],[id_timaday],[id_timaday_mo],[id_timaday_tu],[id_timaday_we],[id_timaday_th],[id_timaday_fr],[id_timaday_sa],[id_timaday_su]) 
	                    VALUES (2, N'ArG_only_week',4,5,5,5,5,5,5,5)
                    SET IDENTITY_INSERT [t_timaweeks] OFF
                    ;
                    -- add ArG only default model if required
                    if not exists (select * from t_timaschedules  where id_timamodel = 1 and validfrom <= '20120101')
		                INSERT [t_timaschedules] ([id_timamodel], [validfrom], [label], [id_timaweek], [worktargetmultiplier] ) VALUES (1,'20120101', N'ArG_only',2, -1)
                    ;
    
                    update t_tima_history set id_timamodel = -1,id_timaweek = -1,id_timaday = -1, id_timaroule = -1 where stamp > @stamp
                end
 			    ;
            ";

            // Both blocks go as one batch and so share @stamp. Whether a failure partway leaves
            // earlier statements applied depends on the transaction the caller bound to the
            // command.
            sqlCmd.CommandText = sql;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
