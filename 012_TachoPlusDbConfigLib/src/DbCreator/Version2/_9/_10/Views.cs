/*
 * Creates a fixed list of SQL Server views by running each T-SQL batch in sqlScripts, in array
 * order, through one command on the caller's connection. Each batch creates its view only when
 * sys.views has no view of that name, so repeated runs skip existing views and never alter their
 * definitions. A recursive group-hierarchy view computes inherited settings and path strings, a
 * per-user access view builds on it, and the driver, vehicle, company card and tariff views read
 * from those two. Other views join event, supplement-text, day-activity and reference tables,
 * adding empty-string, per-language and report-weight fallbacks.
 */
using System.Linq;
using System.Data.SqlClient;

namespace TachoPlus.DbConfigLib.DbCreator.Version2._9._10
{
    /// <summary>
    /// In v_base_tree the recursive CTE starts at group 0 and follows parent links downward. The
    /// root's nulls default to 1 for tariffmodel and id_timamodel, -1 for the salary columns and 0
    /// otherwise. Each child keeps its own value unless it is null or the unset marker (0, or -1
    /// for salaries), else takes the parent's. For root 0, group 5 and group 12 with tariffmodel
    /// null, 0 and 3, inh_tariffmodel is 1, 1, 3 and parentlist is "0,", "0,5,", "0,5,12,".
    /// Fullpath appends a dot and the first 50 characters of each name, and inh_stamp is the
    /// largest stamp on the path.
    /// </summary>
    internal class Views
    {
        /// <summary>
        /// Expects sqlConnection to be open already, since ExecuteNonQuery needs an open
        /// connection; this method neither opens nor closes it and never sets the command's
        /// Transaction. If a batch throws, the exception leaves the loop, later batches are not run
        /// and views created by earlier batches stay in place. Because every batch checks for its
        /// view first, calling Create again skips the views already present and resumes with the
        /// one that failed.
        /// </summary>
        internal static void Create(SqlConnection sqlConnection)
        {
            // One command is reused for every batch and disposed when the loop finishes or an
            // exception leaves it; only CommandText changes between executions, and no parameters
            // are ever added.
            using (SqlCommand command = sqlConnection.CreateCommand())
            {
                // Runs the batches one at a time in array order, which places every view after
                // those it selects from. SQL Server resolves the objects a view names when it is
                // created, so v_groups_tree must follow v_base_tree, the driver, vehicle and
                // company card trees must follow both, and v_driver_tariffs must follow
                // v_drivers_tree. In v_driver_tariffs each row's validto is the next later
                // validfrom within the same tariff model, or the fixed far-future fallback for the
                // latest one, and a driver whose inherited tariff model is null or 0 is mapped to
                // model 1.
                foreach (string script in sqlScripts)
                {
                    // Each script pairs an IF NOT EXISTS test with sp_executesql, because CREATE
                    // VIEW must be the only statement in its batch and cannot follow IF directly.
                    // The view body is an N'...' literal inside the C# verbatim string, so every
                    // single quote in the view is written doubled: '''' becomes an empty-string
                    // literal in the view, ''.'' a dot and ''%'' the LIKE wildcard. An undoubled
                    // quote added to a view body ends the literal early and the batch fails.
                    command.CommandText = script;
                    // The returned row count is ignored. When the view already exists the IF test
                    // is false and nothing runs, so an edited definition here never reaches a
                    // database that already has that view.
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// v_groups_tree yields one row per user and visible group. User 0 and active users with
        /// role bit 0x10000 get every group with root 0; other active users get each group in
        /// t_user_group plus its descendants, matched by parentlist prefix. The trailing comma
        /// keeps "0,5," from matching "0,51,". A user linked to a group and to one of its
        /// descendants gets that descendant twice, since the branches use UNION ALL. The driver and
        /// vehicle trees add a branch per t_driver_group or t_vehicle_group link, taking visibility
        /// and link_access from the linked group but inherited settings from the home group.
        /// </summary>
        private static readonly string[] sqlScripts = {
            // =====================================================================================================================================
            @"
            IF NOT EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[t_events]'))
            EXEC dbo.sp_executesql @statement = N'
                CREATE VIEW [t_events] AS
	                select e.ix_event
	                ,a.ix_identification as actuatorid
	                ,ei.ix_identification as eventsourceid
	                ,a.id as actuator_id
	                ,ei.id as eventsource_id
	                ,e.reference
	                ,e.edatetime
	                ,e.etype
	                ,e.esubtype
	                ,coalesce(v.value,'''') as evalue
	                ,coalesce(c.comment,'''') as comment
	                ,e.validstate
	                ,e.stamp
	                from t_events_base e
	                inner join t_actuators_ids a on a.id = e.actuator_id
	                inner join t_evntsources_ids ei on ei.id = e.eventsource_id
	                left outer join t_event_values v on v.event_id = e.ix_event
	                left outer join t_event_comments c on c.event_id = e.ix_event
            ;' 
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[v_base_tree]'))
            EXEC dbo.sp_executesql @statement = N'CREATE VIEW [v_base_tree]
		            AS
		            WITH grouptree as
		            ( 
		            -- Anchor member definition
			            SELECT e.*, 
			                e.stamp as inh_stamp, 
			                coalesce(e.tariffmodel, 1) as inh_tariffmodel, -- al037
		            -- al070 Time Management:
			                coalesce(e.id_timamodel, 1) as inh_id_timamodel, -- al037
		            -- Mindestlohngesetz MiLoG
			                coalesce(e.milog_base_salary_cent, -1) as inh_milog_base_salary_cent, 
			                coalesce(e.milog_min_salary_cent, -1) as inh_milog_min_salary_cent, 
			                coalesce(e.milog_flags, 0) as inh_milog_flags, 
		            --
			                coalesce(e.lang, 0) as inh_lang, 
			                coalesce(e.law, 0) as inh_law,
			                coalesce(e.prop0, 0) as inh_prop0, 
			                coalesce(e.prop1, 0) as inh_prop1, 
			                coalesce(e.prop2, 0) as inh_prop2, 
			                coalesce(e.prop3, 0) as inh_prop3, 
			                coalesce(e.prop4, 0) as inh_prop4,
		                    convert(nvarchar(500),e.name) as fullpath, 
			                convert(varchar(500),ltrim(str(e.ix_group)) + '','') as parentlist
		                FROM t_groups AS e WHERE  e.ix_group = 0
		                UNION ALL
		            -- Recursive member definition
			                SELECT  e.*, 
			                    case when e.stamp > d.inh_stamp then e.stamp else d.inh_stamp end as inh_stamp, 
			                    coalesce(nullif(e.tariffmodel, 0), d.inh_tariffmodel) as inh_tariffmodel, 
		            -- al070 Time Management:
			                    coalesce(nullif(e.id_timamodel, 0), d.inh_id_timamodel) as inh_id_timamodel, 
		            -- Mindestlohngesetz MiLoG
			                    coalesce(nullif(e.milog_base_salary_cent, -1), d.inh_milog_base_salary_cent) as inh_milog_base_salary_cent, 
			                    coalesce(nullif(e.milog_min_salary_cent, -1), d.inh_milog_min_salary_cent) as inh_milog_min_salary_cent, 
			                    coalesce(nullif(e.milog_flags, 0), d.inh_milog_flags) as inh_milog_flags, 
		            --
			                    coalesce(nullif(e.lang, 0), d.inh_lang) as inh_lang, 
			                    coalesce(nullif(e.law, 0), d.inh_law) as inh_law,
			                    coalesce(nullif(e.prop0, 0), d.inh_prop0) as inh_prop0, 
			                    coalesce(nullif(e.prop1, 0), d.inh_prop1) as inh_prop1,
			                    coalesce(nullif(e.prop2, 0), d.inh_prop2) as inh_prop2, 
			                    coalesce(nullif(e.prop3, 0), d.inh_prop3) as inh_prop3,
			                    coalesce(nullif(e.prop4, 0), d.inh_prop4) as inh_prop4,
			                    convert(nvarchar(500),fullpath + ''.'' + substring(e.name,1,50)) as fullpath, 
			                    convert(varchar(500), d.parentlist + ltrim(str(e.ix_group)) + '','' ) as parentlist
		                FROM t_groups  AS e 
			                INNER JOIN grouptree  AS d ON e.parent = d.ix_group AND e.ix_group != 0
		            )
		            SELECT * FROM grouptree
	            ' 
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[v_groups_tree]'))
            EXEC dbo.sp_executesql @statement = N'CREATE VIEW [v_groups_tree] as
		            -- unrestricted group access (user 0)
		            select 0 as ix_user, g.*, 
		            -1 as link_access,
		            0 as root
		            from v_base_tree g
		            union all
		            -- root group access users
		            select u.ix_user, g.*, 
		            -1 as link_access,
		            0 as root
		            from t_users u
		            inner join v_base_tree g on 1=1
		            where u.is_activ > 0 and (u.role & 0x10000) > 0
		            union all
		            -- linked groups access users
		            select u.ix_user, g2.*,
		            -1 as link_access,
		            ug.groupid as root
		            from t_users u
		            inner join t_user_group ug on u.ix_user = ug.userid
		            inner join v_base_tree g1 on g1.ix_group = ug.groupid 
		            inner join v_base_tree g2 on g2.parentlist like g1.parentlist + ''%''
		            where u.is_activ > 0 and (u.role & 0x10000) = 0 
	            ' 
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[v_drivers_tree]'))
            EXEC dbo.sp_executesql @statement = N'CREATE VIEW [v_drivers_tree] as
			            SELECT a.*,
				            b.ix_user,b.ix_group,b.fullpath,b.parentlist,
				            b.link_access,
				            case when a.stamp > coalesce(b.inh_stamp,0x0000000000000000) then a.stamp else b.inh_stamp end as inh_stamp, -- al041
				            coalesce(nullif(a.tariffmodel, 0), b.inh_tariffmodel) as inh_tariffmodel, -- al037
	            -- al070 Time Management:
				            coalesce(nullif(a.id_timamodel, 0), b.inh_id_timamodel) as inh_id_timamodel,
	            -- Mindestlohngesetz MiLoG
				            coalesce(nullif(a.milog_base_salary_cent, -1), b.inh_milog_base_salary_cent) as inh_milog_base_salary_cent, 
				            coalesce(nullif(a.milog_min_salary_cent, -1), b.inh_milog_min_salary_cent) as inh_milog_min_salary_cent, 
				            coalesce(nullif(a.milog_flags, 0), b.inh_milog_flags) as inh_milog_flags, 
	            --
				            coalesce(nullif(a.lang, 0), b.inh_lang) as inh_lang,
				            coalesce(nullif(a.law, 0), b.inh_law) as inh_law,
				            coalesce(nullif(a.prop0, 0), b.inh_prop0) as inh_prop0,
				            coalesce(nullif(a.prop1, 0), b.inh_prop1) as inh_prop1,
				            coalesce(nullif(a.prop2, 0), b.inh_prop2) as inh_prop2,
				            coalesce(nullif(a.prop3, 0), b.inh_prop3) as inh_prop3,
				            coalesce(nullif(a.prop4, 0), b.inh_prop4) as inh_prop4
			            FROM t_drivers AS a
				            left outer join v_groups_tree AS b on a.groupid = b.ix_group
		            union all
			            SELECT a.*,
				            c.ix_user,c.ix_group,c.fullpath,c.parentlist,
				            coalesce(dg.access,0) as link_access,
				            case when a.stamp > coalesce(b.inh_stamp,0x0000000000000000) then a.stamp else b.inh_stamp end as inh_stamp, -- al041
				            coalesce(nullif(a.tariffmodel, 0), b.inh_tariffmodel) as inh_tariffmodel, --al037
	            -- al070 Time Management:
				            coalesce(nullif(a.id_timamodel, 0), b.inh_id_timamodel) as inh_id_timamodel,
	            -- Mindestlohngesetz MiLoG
				            coalesce(nullif(a.milog_base_salary_cent, -1), b.inh_milog_base_salary_cent) as inh_milog_base_salary_cent, 
				            coalesce(nullif(a.milog_min_salary_cent, -1), b.inh_milog_min_salary_cent) as inh_milog_min_salary_cent, 
				            coalesce(nullif(a.milog_flags, 0), b.inh_milog_flags) as inh_milog_flags, 
                --
				            coalesce(nullif(a.lang, 0), b.inh_lang) as inh_lang,
				            coalesce(nullif(a.law, 0), b.inh_law) as inh_law,
				            coalesce(nullif(a.prop0, 0), b.inh_prop0) as inh_prop0,
				            coalesce(nullif(a.prop1, 0), b.inh_prop1) as inh_prop1,
				            coalesce(nullif(a.prop2, 0), b.inh_prop2) as inh_prop2,
				            coalesce(nullif(a.prop3, 0), b.inh_prop3) as inh_prop3,
				            coalesce(nullif(a.prop4, 0), b.inh_prop4) as inh_prop4
			            FROM t_drivers AS a
				            left outer join v_base_tree AS b on a.groupid = b.ix_group
				            inner join t_driver_group AS dg on a.ix_driver = dg.driverid
				            inner join v_groups_tree AS c on dg.groupid = c.ix_group
	            ' 
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[v_vehicles_tree]'))
            EXEC dbo.sp_executesql @statement = N'CREATE VIEW [v_vehicles_tree] as
			            SELECT a.*,  
				            b.ix_user,b.ix_group,b.fullpath,b.parentlist,
				            b.link_access,
				            -- case when a.stamp > coalesce(b.inh_stamp,0x0000000000000000) then a.stamp else b.inh_stamp end as inh_stamp, -- al041
				            coalesce(nullif(a.tariffmodel, 0), b.inh_tariffmodel) as inh_tariffmodel, --al037
		            -- Mindestlohngesetz MiLoG
				            coalesce(nullif(a.milog_base_salary_cent, -1), b.inh_milog_base_salary_cent) as inh_milog_base_salary_cent, 
				            coalesce(nullif(a.milog_min_salary_cent, -1), b.inh_milog_min_salary_cent) as inh_milog_min_salary_cent, 
				            coalesce(nullif(a.milog_flags, 0), b.inh_milog_flags) as inh_milog_flags, 
                    --
				            coalesce(nullif(a.lang, 0), b.inh_lang) as inh_lang,
				            coalesce(nullif(a.law, 0), b.inh_law) as inh_law,
				            coalesce(nullif(a.prop0, 0), b.inh_prop0) as inh_prop0,
				            coalesce(nullif(a.prop1, 0), b.inh_prop1) as inh_prop1,
				            coalesce(nullif(a.prop2, 0), b.inh_prop2) as inh_prop2,
				            coalesce(nullif(a.prop3, 0), b.inh_prop3) as inh_prop3,
				            coalesce(nullif(a.prop4, 0), b.inh_prop4) as inh_prop4
			            FROM t_vehicles AS a
				            left outer join v_groups_tree AS b on a.groupid = b.ix_group
		            union all
			            SELECT a.*,  
				            c.ix_user,c.ix_group,c.fullpath,c.parentlist,
				            coalesce(vg.access,0) as link_access,
				            -- case when a.stamp > coalesce(b.inh_stamp,0x0000000000000000) then a.stamp else b.inh_stamp end as inh_stamp, -- al041
				            coalesce(nullif(a.tariffmodel, 0), b.inh_tariffmodel) as inh_tariffmodel, --al037
		            -- Mindestlohngesetz MiLoG
				            coalesce(nullif(a.milog_base_salary_cent, -1), b.inh_milog_base_salary_cent) as inh_milog_base_salary_cent, 
				            coalesce(nullif(a.milog_min_salary_cent, -1), b.inh_milog_min_salary_cent) as inh_milog_min_salary_cent, 
				            coalesce(nullif(a.milog_flags, 0), b.inh_milog_flags) as inh_milog_flags, 
                    --
				            coalesce(nullif(a.lang, 0), b.inh_lang) as inh_lang,
				            coalesce(nullif(a.law, 0), b.inh_law) as inh_law,
				            coalesce(nullif(a.prop0, 0), b.inh_prop0) as inh_prop0,
				            coalesce(nullif(a.prop1, 0), b.inh_prop1) as inh_prop1,
				            coalesce(nullif(a.prop2, 0), b.inh_prop2) as inh_prop2,
				            coalesce(nullif(a.prop3, 0), b.inh_prop3) as inh_prop3,
				            coalesce(nullif(a.prop4, 0), b.inh_prop4) as inh_prop4
			            FROM t_vehicles AS a
				            left outer join v_base_tree AS b on a.groupid = b.ix_group
				            inner join t_vehicle_group AS vg on a.ix_vehicle = vg.vehicleid
				            inner join v_groups_tree AS c on vg.groupid = c.ix_group
	            ' 
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[v_company_cards_tree]'))
            EXEC dbo.sp_executesql @statement = N'CREATE VIEW [v_company_cards_tree] as
			            SELECT a.*,  
				            b.ix_user,b.ix_group,b.fullpath,b.parentlist,
				            b.link_access,
				            b.inh_lang, b.inh_law, 
				            b.inh_prop0, b.inh_prop1, b.inh_prop2, b.inh_prop3, b.inh_prop4
			            FROM t_company_cards AS a
				            left outer join v_groups_tree AS b on a.groupid = b.ix_group
	            ' 
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[v_driver_tariffs]'))
            EXEC dbo.sp_executesql @statement = N'CREATE VIEW [v_driver_tariffs] as
	            select a.ix_driver, a.ix_user, a.ix_group, a.fullpath,
		            tm.id as tariffmodelid,
		            tm.label as tarifmodel,
		            t.id as tariffid,
		            t.label as tariff,
		            tmt.validfrom,
		            (select coalesce(min(tmt2.validfrom),''21000101'') from t_tariffmodel_tariffs tmt2 
			            where tm.id = tmt2.tariffmodelid  and  tmt.validfrom < tmt2.validfrom) AS validto
		            from v_drivers_tree a
		            inner join t_tariffmodels tm on coalesce(nullif(a.inh_tariffmodel,0),1) = tm.id 
		            inner join t_tariffmodel_tariffs tmt on tm.id = tmt.tariffmodelid
		            inner join t_tariffs t on tmt.tariffid = t.id
	            ' 
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[t_supplement_types]'))
            EXEC dbo.sp_executesql @statement = N'
                    CREATE VIEW [t_supplement_types]
                    AS
                    SELECT        a.id, a.stpTyp, a.stpPosition, a.stpColor, a.stpAcountFlag, a.stpLawFlag, a.stpAttest, a.stpValue,
                        a.id / 10 AS stpCode, LOWER(c.code3) AS stpLangCode, c.code3 AS lang, COALESCE (b.stpShort, a.stpShort) 
                                                AS stpShort, COALESCE (b.stpLText, ''::'' + a.stpLText) AS stpLText, COALESCE (b.stpExplanation, ''::'' + a.stpExplanation) AS stpExplanation, a.stpdefaultvalue
                    FROM t_supplement_base_types AS a INNER JOIN
                                                t_langs AS c ON 1 = 1 LEFT OUTER JOIN
                                                t_supplement_texts AS b ON a.id = b.baseid AND c.code3 = b.lang                           
                ' 
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[v_driver_day_activities]'))
            EXEC dbo.sp_executesql @statement = N'CREATE VIEW [v_driver_day_activities] as
	            SELECT	*, [saldo]
				            + [s_report_0] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 0)
				            + [s_report_1] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 1)
				            + [s_report_2] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 2)
				            + [s_report_3] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 3)
				            + [s_report_4] * (SELECT [addition_balance] FROM [t_reportcolumns] where [id] = 4)
				            as [saldo_report]
			            ,[saldo_standby]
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
		            FROM [t_driver_day_activities]
	            ' 
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[v_vehicle_day_activities]'))
            EXEC dbo.sp_executesql @statement = N'
                    CREATE VIEW [v_vehicle_day_activities] as
                        select ev.eventsource as vehicleid, da.*
		                    ,r.source_id,r.collection_dtime,r.ix_reference
		                    ,dd.eventsourceid as deventsourceid, dd.esubtype, dd.startdate, dd.enddate, dd.reference as dreference, dd.edata
                        from t_evntsources_ids ev
		                    inner join [t_vu_day_activities] da on da.eventsourceid = ev.ix_identification
		                    inner join [t_references] r on r.ix_reference = da.reference
		                    left outer join [t_vu_day_activity_details] dd on dd.id = da.detail_id
	            ' 
        ",
            @"
            IF NOT EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[v_vehicles_refs]'))
            EXEC dbo.sp_executesql @statement = N'CREATE VIEW [v_vehicles_refs] as
                select eventsource,source_id,ix_reference,firstdtime,lastdtime,collection_dtime
                from t_evntsources_ids ev
	                inner join t_references r on r.source_id = ev.ix_identification and r.reftype = 6 
	                and r.lastdtime > ''19700101'' and r.parse_state = 2
	            ' 
        "
        };
    }
}
