/*
 * Installs SQL Server triggers on the tariff, tima, driver supplement and report column tables.
 * The history triggers write to t_tariff_history or t_tima_history on every insert, update or
 * delete. The deletion triggers put back a placeholder row for a driver and day when rows are
 * removed, and the report column trigger carries label renames into supplement texts. Create runs
 * a fixed list of create-if-missing scripts. The three public methods each drop and recreate one
 * trigger every time they are called. Each script wraps CREATE TRIGGER in sp_executesql because
 * CREATE TRIGGER must start its own batch and so cannot follow IF or DROP directly.
 */
using System.Data.SqlClient;

namespace TachoPlus.DbConfigLib.DbCreator.Version2._9._10
{
    /// <summary>
    /// Holds only static members: one script table and four methods that run SQL on a command or
    /// connection supplied by the caller, which must already be open for ExecuteNonQuery to
    /// succeed.
    /// </summary>
    public class Triggers
    {
        private static readonly string[] sqlScripts = new string[] {
                    @"
            IF NOT EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[r_driver_supplement_deleted]'))
            EXEC dbo.sp_executesql @statement = N'
                    CREATE TRIGGER [r_driver_supplement_deleted]
                    ON [t_driver_supplement]
                    AFTER DELETE 
                    AS
                    declare @id int
                    declare @dr bigint
                    declare @dt datetime
                    select @dt = (select min(date_d) from deleted)
                    select @id = (select min(id) from deleted where date_d = @dt)
                    select @dr = (select ix_driver from deleted where id = @id)

                    if exists (select * from t_driver_supplement where ix_driver = @dr and date_d = @dt)
                        update t_driver_supplement set ix_driver = @dr where id = 
                            (select max(id) from t_driver_supplement where  ix_driver = @dr and date_d = @dt)
                    else
                        insert into t_driver_supplement (ix_driver,[type],mode,code,date_d,[value],remarks,basetypeid)
                                                 select ix_driver,0,0,0,date_d,'''','''',0
                                                            from deleted where id = @id

                    select @dt = (select max(date_d) from deleted)
                    select @id = (select max(id) from deleted where date_d = @dt)
                    select @dr = (select ix_driver from deleted where id = @id)

                    if exists (select * from t_driver_supplement where ix_driver = @dr and date_d = @dt)
                        update t_driver_supplement set ix_driver = @dr where id = 
                            (select min(id) from t_driver_supplement where  ix_driver = @dr and date_d = @dt)
                    else
                        insert into t_driver_supplement (ix_driver,[type],mode,code,date_d,[value],remarks,basetypeid)
                                                 select ix_driver,0,0,0,date_d,'''','''',0
                                                            from deleted where id = @id
            ' 
        ", @"
            IF NOT EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[r_reportcolumns]'))
            EXEC dbo.sp_executesql @statement = N'
                CREATE TRIGGER [r_reportcolumns]
                ON [t_reportcolumns]
                AFTER UPDATE 
                AS
                update t_supplement_base_types set 
                    stpLText = SUBSTRING(REPLACE(stpLText, d.label, i.label),1,20), 
                    stpExplanation = SUBSTRING(REPLACE(stpExplanation, d.label, i.label),1,100)
                from t_supplement_base_types a 
                    inner join inserted i on a.id = 105 + i.id * 10 
                    inner join deleted d on i.id = d.id and i.label != d.label
                ;
                update t_supplement_texts set 
                    stpLText = SUBSTRING(REPLACE(stpLText, d.label, i.label),1,20), 
                    stpExplanation = SUBSTRING(REPLACE(stpExplanation, d.label, i.label),1,100)
                from t_supplement_texts a 
                    inner join inserted i on a.baseid = 105 + i.id * 10 
                    inner join deleted d on i.id = d.id and i.label != d.label
                ;
            ' 
        ", @"
            IF NOT EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[r_tariff_tariffperiod_changed]'))
            EXEC dbo.sp_executesql @statement = N'
                CREATE TRIGGER [r_tariff_tariffperiod_changed]
                ON [t_tariff_tariffperiods]
                AFTER INSERT, UPDATE, DELETE 
                AS
                   insert into t_tariff_history (tariffmodelid, tariffid, tariffperiodid, affectedfrom)
                    select b.tariffmodelid, a.tariffid, a.tariffperiodid, b.validfrom from deleted a 
                            inner join t_tariffmodel_tariffs b on a.tariffid = b.tariffid 
                     union select b.tariffmodelid, a.tariffid, a.tariffperiodid, b.validfrom from inserted a 
                            inner join t_tariffmodel_tariffs b on a.tariffid = b.tariffid
                ;
            ' 
        ", @"
            IF NOT EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[r_tariff_changed]'))
            EXEC dbo.sp_executesql @statement = N'
                -- add tariff triggers
                -- t_tariff, t_tariffmodel, t_reportcolumns changes have no side effects
                CREATE TRIGGER [r_tariff_changed]
                ON [t_tariffmodel_tariffs]
                AFTER INSERT, UPDATE, DELETE 
                AS
                   insert into t_tariff_history (tariffmodelid, tariffid, affectedfrom)
                    select tariffmodelid, tariffid, validfrom from deleted 
                     union select tariffmodelid, tariffid, validfrom from inserted
                ;
            ' 
        ", @"
            IF NOT EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[r_tariffperiod_changed]'))
            EXEC dbo.sp_executesql @statement = N'
                CREATE TRIGGER [r_tariffperiod_changed]
                ON [t_tariffperiods]
                AFTER INSERT, UPDATE, DELETE 
                AS
                   insert into t_tariff_history (tariffmodelid, tariffid, tariffperiodid, affectedfrom)
                     select c.tariffmodelid, b.tariffid, a.id, c.validfrom from deleted a 
                        inner join t_tariff_tariffperiods b on a.id = b.tariffperiodid 
                        inner join t_tariffmodel_tariffs c on b.tariffid = c.tariffid 
                     union select c.tariffmodelid, b.tariffid, a.id, c.validfrom from inserted a 
                        inner join t_tariff_tariffperiods b on a.id = b.tariffperiodid 
                        inner join t_tariffmodel_tariffs c on b.tariffid = c.tariffid 
                ;
            ' 
        ", @"
            IF NOT EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[r_timadayexceptions_deleted]'))
            EXEC dbo.sp_executesql @statement = N'
                    CREATE TRIGGER [r_timadayexceptions_deleted]
                    ON [t_timadayexceptions]
                    AFTER DELETE 
                    AS
                    declare @dr bigint
                    declare @dt datetime
                    select @dr = (select top 1 id_driver from deleted)
                    select @dt = (select min([day]) from deleted where id_driver = @dr)

                    if exists (select * from t_timadayexceptions where id_driver = @dr and [day] = @dt)
                        update t_timadayexceptions set id_driver = @dr where id_driver = @dr and [day] = @dt
                    else
                        insert into t_timadayexceptions (id_driver,[day],enum_type,id_timaday,updated)
                            select id_driver,[day],-1,id_timaday,getdate()
                                from deleted where  id_driver = @dr and [day] = @dt

                    select @dt = (select max([day]) from deleted where id_driver = @dr)

                    if exists (select * from t_timadayexceptions where id_driver = @dr and [day] = @dt)
                        update t_timadayexceptions set id_driver = @dr where id_driver = @dr and [day] = @dt
                    else
                        insert into t_timadayexceptions (id_driver,[day],enum_type,id_timaday,updated)
                            select id_driver,[day],-1,id_timaday,getdate()
                                from deleted where  id_driver = @dr and [day] = @dt
            ' 
        ", @"
            IF NOT EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[r_timadays_changed]'))
            EXEC dbo.sp_executesql @statement = N'
                CREATE TRIGGER [r_timadays_changed]
                ON [t_timadays]
                AFTER INSERT, UPDATE, DELETE 
                AS
                   insert into t_tima_history (id_timamodel, id_timaday, affectedfrom)
                    select tw.id_timamodel, a.id, tw.validfrom from deleted a 
                        inner join t_timaweeks w on (
                                a.id = w.id_timaday or a.id = w.id_timaday_mo or a.id = w.id_timaday_tu or a.id = w.id_timaday_we 
                            or a.id = w.id_timaday_th or a.id = w.id_timaday_fr or  a.id = w.id_timaday_sa or a.id = w.id_timaday_su) 
                        inner join t_timaschedules tw on w.id = tw.id_timaweek 
                     union select tw.id_timamodel, a.id, tw.validfrom from inserted a 
                        inner join t_timaweeks w on (
                                a.id = w.id_timaday or a.id = w.id_timaday_mo or a.id = w.id_timaday_tu or a.id = w.id_timaday_we 
                            or a.id = w.id_timaday_th or a.id = w.id_timaday_fr or  a.id = w.id_timaday_sa or a.id = w.id_timaday_su) 
                        inner join t_timaschedules tw on w.id = tw.id_timaweek 
                ;
            ' 
        ", @"
            IF NOT EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[r_timarouleexceptions_deleted]'))
            EXEC dbo.sp_executesql @statement = N'
                    CREATE TRIGGER [r_timarouleexceptions_deleted]
                    ON [t_timarouleexceptions]
                    AFTER DELETE 
                    AS
                    declare @dr bigint
                    declare @dt datetime
                    select @dr = (select top 1 id_driver from deleted)
                    select @dt = (select min([day]) from deleted where id_driver = @dr)

                    if exists (select * from t_timarouleexceptions where id_driver = @dr and [day] = @dt)
                        update t_timarouleexceptions set id_driver = @dr where id_driver = @dr and [day] = @dt
                    else
                        insert into t_timarouleexceptions (id_driver,[day],id_timaroule,flag_actiondisable,updated)
                            select id_driver,[day],id_timaroule,0,getdate()
                                from deleted where  id_driver = @dr and [day] = @dt

                    select @dt = (select max([day]) from deleted where id_driver = @dr)

                    if exists (select * from t_timarouleexceptions where id_driver = @dr and [day] = @dt)
                        update t_timarouleexceptions set id_driver = @dr where id_driver = @dr and [day] = @dt
                    else
                        insert into t_timarouleexceptions (id_driver,[day],id_timaroule,flag_actiondisable,updated)
                            select id_driver,[day],id_timaroule,0,getdate()
                                from deleted where  id_driver = @dr and [day] = @dt
            ' 
        ", @"
            IF NOT EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[r_timaroules_changed]'))
            EXEC dbo.sp_executesql @statement = N'
                CREATE TRIGGER [r_timaroules_changed]
                ON [t_timaroules]
                AFTER INSERT, UPDATE, DELETE 
                AS
                   insert into t_tima_history (id_timamodel, id_timaroule, affectedfrom)
                    select tw.id_timamodel, a.id, tw.validfrom from deleted a 
                        inner join t_timadays d on a.id_timaday = d.id
                        inner join t_timaweeks w on (
                            d.id = w.id_timaday or d.id = w.id_timaday_mo or d.id = w.id_timaday_tu or d.id = w.id_timaday_we 
                            or d.id = w.id_timaday_th or d.id = w.id_timaday_fr or  d.id = w.id_timaday_sa or d.id = w.id_timaday_su) 
                        inner join t_timaschedules tw on w.id = tw.id_timaweek 
                     union select tw.id_timamodel, a.id, tw.validfrom from inserted a 
                        inner join t_timadays d on a.id_timaday = d.id
                        inner join t_timaweeks w on (
                                d.id = w.id_timaday or d.id = w.id_timaday_mo or d.id = w.id_timaday_tu or d.id = w.id_timaday_we 
                            or d.id = w.id_timaday_th or d.id = w.id_timaday_fr or  d.id = w.id_timaday_sa or d.id = w.id_timaday_su) 
                        inner join t_timaschedules tw on w.id = tw.id_timaweek 
                ;
            ' 
        ", @"
            IF NOT EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[t_timaschedules_changed]'))
            EXEC dbo.sp_executesql @statement = N'
                -- add tima triggers (store change info)
                -- (t_timamodels changes have no side effects)
                CREATE TRIGGER [t_timaschedules_changed]
                ON [t_timaschedules]
                AFTER INSERT, UPDATE, DELETE 
                AS
                   insert into t_tima_history (id_timamodel, id_timaweek, affectedfrom)
                    select id_timamodel, id_timaweek, validfrom from deleted 
                    union select id_timamodel, id_timaweek, validfrom from inserted
                ;
            ' 
        ", @"
            IF NOT EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[r_timaweeks_changed]'))
            EXEC dbo.sp_executesql @statement = N'
                CREATE TRIGGER [r_timaweeks_changed]
                ON [t_timaweeks]
                AFTER INSERT, UPDATE, DELETE 
                AS
                   insert into t_tima_history (id_timamodel, id_timaweek, affectedfrom)
                    select tw.id_timamodel, a.id, tw.validfrom from deleted a 
                        inner join t_timaschedules tw on a.id = tw.id_timaweek 
                     union select tw.id_timamodel, a.id, tw.validfrom from inserted a 
                        inner join t_timaschedules tw on a.id = tw.id_timaweek 
                ;
            ' 
        "};

        /// <summary>
        /// Replaces r_driver_supplement_deleted whether or not it exists, unlike the
        /// create-if-missing entry in sqlScripts. Calling this after Create leaves this body in
        /// place. Called before Create, it still wins, because Create then finds the trigger and
        /// skips it. The new body considers only rows with is_system_entry = 0, both among deleted
        /// rows and among surviving rows.
        /// </summary>
        public static void UpdateTriggerDriverSupplementDeleted(SqlCommand sqlCmd)
        {
            // DROP and the sp_executesql call share one batch, which works only because CREATE
            // TRIGGER runs as its own batch inside sp_executesql. In the body, the insert runs
            // only when @drvSuppId is not null. If the earliest non-system date matched no id,
            // nothing is inserted. When the earliest and latest deleted dates are the same, both
            // halves act on the same driver and day. The first half inserts a row when none
            // survives, and the second half then finds that row and only rewrites ix_driver on it.
            string cmd = @"
            IF EXISTS(SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'r_driver_supplement_deleted')) 
                DROP TRIGGER r_driver_supplement_deleted;

            EXEC dbo.sp_executesql @statement = N'
            CREATE TRIGGER[r_driver_supplement_deleted]
            ON[t_driver_supplement]
            AFTER DELETE
            AS

            --I think the objective of this trigger is to replace the deleted entry 
            --with an empty entry having an updated stamp so it could be recalculated by the driver saldo
            --but the system entry is about expenses which do not have an influence to the driver saldo (maybe could change in the future)


            declare @drvSuppId int
            declare @driver bigint
            declare @date datetime

            select @date = (select min(date_d) from deleted where is_system_entry = 0)
            if (@date is not null) begin  --so if there is no date they are all system entries, nothing to do
	            select @drvSuppId = (select min(id) from deleted where date_d = @date and is_system_entry = 0)
	            select @driver = (select ix_driver from deleted where id = @drvSuppId)

	            if exists(select * from t_driver_supplement where ix_driver = @driver and date_d = @date and is_system_entry = 0)
		            update t_driver_supplement set ix_driver = @driver where id =
			            (select max(id) from t_driver_supplement where ix_driver = @driver and date_d = @date and is_system_entry = 0)
	            else if @drvSuppId is not null
		            insert into t_driver_supplement(ix_driver,[type], mode, code, date_d,[value], remarks, basetypeid)
			            select ix_driver,0,0,0,date_d,'''','''',0
			            from deleted 
			            where id = @drvSuppId


	            select @date = (select max(date_d) from deleted where is_system_entry = 0)
	            select @drvSuppId = (select max(id) from deleted where date_d = @date and is_system_entry = 0)
	            select @driver = (select ix_driver from deleted where id = @drvSuppId)

	            if exists(select * from t_driver_supplement where ix_driver = @driver and date_d = @date and is_system_entry = 0)
		            update t_driver_supplement set ix_driver = @driver where id =
			            (select min(id) from t_driver_supplement where ix_driver = @driver and date_d = @date and is_system_entry = 0)
	            else if @drvSuppId is not null
		            insert into t_driver_supplement(ix_driver,[type], mode, code, date_d,[value], remarks, basetypeid)
		            select ix_driver,0,0,0,date_d,'''','''',0
		            from deleted where id = @drvSuppId
            end                
                '
            ";
            // The caller's command keeps this text after the method returns; a caller that reuses
            // the command must set CommandText again.
            sqlCmd.CommandText = cmd;
            // Any SQL error is raised as an exception here. If DROP succeeded and CREATE then
            // failed, the table is left without this trigger.
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Recreates the trigger on t_supplement_rules. For each changed rule, it logs one history
        /// row per tariff model entry of every tariff linked to that rule through
        /// t_tariff_supplement_rules. The row stores tariffperiodid -1 and the rule id in
        /// supplement_rules_id.
        /// </summary>
        public static void CreateTriggerSupplementRulesChanged(SqlCommand sqlCmd)
        {
            // Existence is checked in sys.objects by name and type 'TR' rather than through
            // OBJECT_ID. A rule with no link rows, or a linked tariff with no
            // t_tariffmodel_tariffs entry, yields no history row because of the inner joins.
            string cmd = @"
            --trigger for t_supplement_rules
            IF EXISTS (SELECT * FROM sys.objects WHERE [name] = N'tr_supplement_rules_changed' AND [type] = 'TR')
            BEGIN
                  DROP TRIGGER [tr_supplement_rules_changed];
            END;

            EXEC dbo.sp_executesql @statement = N'
                CREATE TRIGGER tr_supplement_rules_changed
                ON  t_supplement_rules
                AFTER INSERT, UPDATE, DELETE 
                AS
                    insert into t_tariff_history (tariffmodelid, tariffid, tariffperiodid, affectedfrom, supplement_rules_id)
                        select c.tariffmodelid, b.tariff_id, -1, c.validfrom, a.id
		                from deleted a 
                        inner join t_tariff_supplement_rules  b on a.id = b.supplement_rules_id 
                        inner join t_tariffmodel_tariffs c on b.tariff_id = c.tariffid 

                        union select c.tariffmodelid, b.tariff_id, -1, c.validfrom, a.id
		                from inserted a 
                        inner join t_tariff_supplement_rules  b on a.id = b.supplement_rules_id 
                        inner join t_tariffmodel_tariffs c on b.tariff_id = c.tariffid 
                '
;
  ";
            // The same command object is reused, so its CommandText from an earlier call is
            // overwritten here.
            sqlCmd.CommandText = cmd;
            // Runs the drop and the create in one round trip. A failure in the create surfaces as
            // an exception after the old trigger is already gone.
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Recreates the trigger on the t_tariff_supplement_rules link table. A change to a link
        /// row is logged against every tariff model entry of its tariff_id, again with
        /// tariffperiodid -1 and the linked rule id.
        /// </summary>
        public static void CreateTriggerTariffSupplementRulesChanged(SqlCommand sqlCmd)
        {
            // SET NOCOUNT ON keeps the trigger's insert from adding row count messages to the
            // statement that fired it. As with the other history triggers, UNION merges an update
            // whose old and new rows give identical history values into a single entry.
            string cmd = @"
            --trigger for t_tariff_supplement_rules
            IF EXISTS (SELECT * FROM sys.objects WHERE [name] = N'tr_tariff_supplement_rules_changed' AND [type] = 'TR')
            BEGIN
                  DROP TRIGGER [tr_tariff_supplement_rules_changed];
            END

            EXEC dbo.sp_executesql @statement = N'
                    CREATE TRIGGER [tr_tariff_supplement_rules_changed]
                       ON  t_tariff_supplement_rules
                       AFTER INSERT, UPDATE, DELETE 
                    AS 
                    BEGIN
	                    SET NOCOUNT ON;


	                    --get a temp tariffperiodid to insert (because is not null)
	                    --add [t_supplement_rules_id] to [t_tariff_history]

                        insert into t_tariff_history (tariffmodelid, tariffid, tariffperiodid, affectedfrom, supplement_rules_id)
                        select b.tariffmodelid, a.tariff_id, -1, b.validfrom , supplement_rules_id
	                    from deleted a 
                        inner join t_tariffmodel_tariffs b on a.tariff_id = b.tariffid 
                        union select b.tariffmodelid, a.tariff_id, -1, b.validfrom, a.supplement_rules_id
	                    from inserted a 
                        inner join t_tariffmodel_tariffs b on a.tariff_id = b.tariffid
                         ;
                                
                    END
            '
";
            // The text replaces whatever the caller's command held before.
            sqlCmd.CommandText = cmd;
            // Executes the whole script as one batch on the caller's connection and transaction
            // settings.
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs every entry of sqlScripts in array order on one command created from the given
        /// connection. The first failing script throws out of the loop, so triggers created by
        /// earlier scripts stay and later ones are not attempted.
        /// </summary>
        internal static void Create(SqlConnection sqlConnection)
        {
            // The command is disposed when the loop ends or throws. The connection itself stays
            // owned by the caller.
            using (SqlCommand sqlCmd = sqlConnection.CreateCommand())
            {
                // Rerunning is harmless for triggers that already exist, since each script checks
                // sys.triggers first and skips the CREATE.
                foreach (string cmdText in sqlScripts)
                {
                    // Each script is a full batch by itself, so the command text is replaced
                    // rather than appended.
                    sqlCmd.CommandText = cmdText;
                    // Nothing is read back from the script. The count returned by ExecuteNonQuery
                    // is ignored, and errors arrive only as exceptions.
                    sqlCmd.ExecuteNonQuery();
                }
            }
        }
    }
}
