/*
 * Holds the T-SQL batches that install this schema step's stored procedures and runs them over one
 * SqlCommand, either all in order or only those that name one procedure. Most procedures come as a
 * pair: an idempotent batch creates an empty placeholder when the procedure is absent, then an
 * ALTER sets the body, so reruns keep working. The two CLR procedures are instead dropped and
 * created again against the [Tplus.SQLServer] assembly, which must already be loaded. The full
 * install ends with SpInsertReference, because the array itself only creates the
 * s_insert_reference placeholder.
 */
using System.Data.SqlClient;

namespace TachoPlus.DbConfigLib.DbCreator.Version2._9._10
{
    using Maintenance.StoredProcedures;

    /// <summary>
    /// Holds no state apart from the static script table; both Create overloads only read it, so
    /// every caller runs the same text.
    /// </summary>
    internal class Procedures
    {
        /// <summary>
        /// Each entry is sent as its own batch, because ExecuteNonQuery knows no GO separator and
        /// CREATE or ALTER PROCEDURE must start a batch; that is why each placeholder is created
        /// through sp_executesql inside an IF. A procedure's placeholder entry comes before its
        /// ALTER entry, and both contain the bracketed name, so a single-name Create runs them in
        /// that order. The CLR entries likewise put DROP before CREATE, and their CREATE text
        /// carries the bracketed name only in the EXTERNAL NAME clause.
        /// </summary>
        private static readonly string[] sqlScripts =
    {
        //s_insert_driving_licenses_checks
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[s_insert_driving_licenses_checks]') AND type in (N'P', N'PC'))
            BEGIN
                EXEC dbo.sp_executesql @statement = N'CREATE PROCEDURE [s_insert_driving_licenses_checks] AS' 
            END
        ",
        @"
            ALTER PROCEDURE [s_insert_driving_licenses_checks]
                @date_creation datetime,
                @rfid varbinary(50),
                @type int,
                @remarks varchar(50)
            with encryption
            as
            begin
                DECLARE @rc int
                EXECUTE @RC = s_insert_driving_licenses_checks2
                   @date_creation
                  ,@rfid
                  ,@type
                  ,@remarks
                RETURN @rc
            end
            ;
        ",
        //s_insert_driving_licenses_checks2
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[s_insert_driving_licenses_checks2]') AND type in (N'P', N'PC'))
            BEGIN
            EXEC dbo.sp_executesql @statement = N'CREATE PROCEDURE [s_insert_driving_licenses_checks2] AS' 
            END
        ",
        @"
            ALTER PROCEDURE [s_insert_driving_licenses_checks2]
                @date_creation datetime,
                @rfid varbinary(50),
                @type int,
                @remarks varchar(50),
                @driver bigint = 0 OUTPUT,
                @check_interval int = 0 OUTPUT,
                @fname nvarchar(max) = null OUTPUT,
                @surname nvarchar(max) = null OUTPUT,
                @id_personal nvarchar(max) = null OUTPUT,
                @terminal varbinary(20) = null, --> DEFAULT_TERMINAL
                @is_utc_time tinyint = 0, --> @date_creation is in utc
                @tima_active tinyint = 0 OUTPUT, 
                @display_info_1 nvarchar(16) = '                ' OUTPUT,
                @display_info_2 nvarchar(16) = '                ' OUTPUT
            with encryption
            as
            /** types
            /	assigned_RFID = 0,
            /   checking_from_reader = 1,
            /   checking_manually = 2,
            /	checking_from_DLT = 3
            **/
            set @driver = -1;
            set @check_interval = 0;
            set @surname = 'not found'
            set @id_personal = null
            set @tima_active = 0 -- extended

            -- todo return terminal info
            -- for test:
            -- if(substring(cast(@terminal as varchar(1)),1,1) in ('1','3'))
            --     set @display_info_1 = substring(cast(@terminal as varchar(17)),2,16)
            -- if(substring(cast(@terminal as varchar(1)),1,1) in ('2','3'))
            --     set @display_info_2 = substring(cast(@terminal as varchar(17)),2,16)

            DECLARE @ret bit;    SET @ret = 0
            DECLARE @tima_badge varchar(30);	set @tima_badge = null
            --DECLARE @tima_active tinyint;	set @tima_active = 0
            DECLARE @rfid_id bigint;	set @rfid_id = 0

            SELECT top(1) 
             @driver = ix_driver
            ,@check_interval = check_interval
            ,@tima_badge = tima_badge
            ,@tima_active = tima_active
                    FROM t_driving_licenses_RFID WHERE RFID = @rfid

            if(@terminal is null)
                set @terminal = 0x44454641554C545F5445524D494E414C --> DEFAULT_TERMINAL

            IF(@driver >= 0)
            BEGIN
            begin transaction
                SELECT
                    @fname = cast(fname as nvarchar(max)),
                    @surname = cast(surname as nvarchar(max)),
                    @id_personal = cast(id_personal as nvarchar(max)) 
                        FROM t_drivers WHERE ix_driver = @driver

                declare @utc_date_creation datetime;
                declare @day_creation datetime;
                if(@is_utc_time > 0)
                begin
                    set @utc_date_creation = @date_creation
                    set @date_creation = (Select DATEADD(MILLISECOND,DATEDIFF(MILLISECOND,getutcdate(),GETDATE()),@date_creation))
                end
                else
                    set @utc_date_creation = (Select DATEADD(MILLISECOND,DATEDIFF(MILLISECOND,getdate(),GETutcDATE()),@date_creation))
                set @day_creation = (SELECT DATEADD(dd, 0, DATEDIFF(dd, 0, @date_creation)))

                if not exists (select 1 from t_driving_licenses_checks where date_creation >=  @day_creation and date_creation <  dateadd(dd,1,@day_creation) AND ix_driver = @driver)
                    INSERT INTO [t_driving_licenses_checks]([ix_driver],[date_creation],[RFID],[type],[remarks])
                                                VALUES (@driver, @date_creation, @rfid, @type, @remarks)

                IF(@tima_active > 0 and @tima_badge is not null)
                BEGIN 
                    declare @ix_identification varbinary(30)
                    set @ix_identification = 0x4548444C545F + @terminal --> EHDLT_....
                    DECLARE @vehicle int
                    DECLARE @id_out int
                    DECLARE @ename nvarchar(max); set @ename = cast(@terminal as varchar(20))
                    EXECUTE @vehicle = s_insert_eventsource
                        @ix_identification = @ix_identification
                        ,@etype = 7 --EhDlt
                        ,@ename = @ename
                        ,@comment = 'from s_insert_driving_licenses_checks2'
                        ,@validfrom = @utc_date_creation
                        ,@id_out  = @id_out OUTPUT

                    DECLARE @ix_reference bigint
                    set @ix_reference = 
                        (select top(1) ix_reference from t_references where source_id = @tima_badge order by collection_dtime desc)
                    if(@ix_reference is not null) -- reference exists, update last created
                        update t_references set lastdtime = case when lastdtime > @utc_date_creation then lastdtime else @utc_date_creation end, 
                                              firstdtime = case when firstdtime < @utc_date_creation then firstdtime else @utc_date_creation end
                            where ix_reference = @ix_reference
                    else --no reference
                        EXECUTE @ix_reference = s_insert_reference
                           @reftype = 161
                          ,@firstdtime = @utc_date_creation
                          ,@lastdtime = @utc_date_creation
                          ,@collection_dtime = @utc_date_creation
                          ,@source_id = @tima_badge
                          ,@parse_version = 1

                    declare @eventid bigint;
                    EXECUTE @eventid = s_insert_event
                       @actuatorid = @tima_badge
                      ,@eventsourceid = @ix_identification
                      ,@reference = @ix_reference
                      ,@edatetime = @utc_date_creation
                      ,@etype = 8
                      ,@esubtype = 32513
                END
                SET @ret= 1;
                commit transaction
            END
            RETURN @ret              
            ;
        ",
        //s_insert_event
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[s_insert_event]') AND type in (N'P', N'PC'))
            BEGIN
                EXEC dbo.sp_executesql @statement = N'CREATE PROCEDURE [s_insert_event] AS' 
            END
        ",
        @"
            ALTER PROCEDURE [s_insert_event]
                @actuatorid varchar(30) = null, -- use @actuator_id, either required
                @eventsourceid varchar(30) = null, --use @eventsource_id, either required
                @actuator_id int = -1, -- use @actuatorid, either required, takes precedence
                @eventsource_id int = -1, --use @eventsourceid, either required, takes precedence
                @reference bigint, -- required
                @edatetime datetime = '19000101',
                @etype smallint = 1, --driver card
                @esubtype smallint = 0, -- none, required
                @validstate smallint = 16, -- signature valid
                @comment nvarchar(max) = null, -- no comment  
                @value nvarchar(max) = null, --no value
                @ix_event bigint = -1 -- identity, set value only if you know what you do

            with encryption
            AS
            BEGIN
                if(@edatetime = '19000101')
                    set @edatetime = getutcdate()
                if(@ix_event < 0) -- no known event id
                begin
                    -- get new id
                    set transaction isolation level serializable 
                    begin transaction isolation
                        if not exists(select 1 from t_events_count)
                            insert into t_events_count (ix_event) values (0); 
                        Declare @newtop table(ix_event bigint);
                        update t_events_count set ix_event = coalesce(ix_event,0) + 1
                            output inserted.ix_event into @newtop
                        set @ix_event = (select max(ix_event) from @newtop)
                    commit transaction
                end

                -- load actuator key if not passed
                if(@actuator_id < 0)
                    set @actuator_id = (select id from t_actuators_ids where ix_identification = @actuatorid)
                -- load eventsource key if not passed
                if(@eventsource_id < 0)
                    set @eventsource_id = (select id from t_evntsources_ids where ix_identification = @eventsourceid)
                --store event, value and comment in one transaction
                set transaction isolation level read committed
                begin transaction isolation
                    Insert into t_events_base (ix_event,actuator_id,edatetime,eventsource_id,etype,esubtype,validstate,reference)
                        values(@ix_event,@actuator_id,@edatetime,@eventsource_id,@etype,@esubtype,@validstate,@reference)
                    if(@value is not null and len(@value) > 0)
                        Insert into t_event_values (event_id,[value]) values (@ix_event,@value)
                    if(@comment is not null and len(@comment) > 0)
                        Insert into t_event_comments (event_id,[comment]) values (@ix_event,@comment)
                commit transaction
                return @ix_event
            END
        ",
        //s_insert_eventsource
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[s_insert_eventsource]') AND type in (N'P', N'PC'))
            BEGIN
                EXEC dbo.sp_executesql @statement = N'CREATE PROCEDURE [s_insert_eventsource] AS' 
            END
        ",
        @"
            ALTER PROCEDURE [s_insert_eventsource]
                @ix_identification varchar(30), -- primary key required
                @ix_eventsource bigint = -1, -- vehicle
                @etype smallint = 0, -- undefined
                @ename nvarchar(max) = '',
                @hasref int = 0, -- no refs (so far)
                @validfrom datetime = '19000101',
                @validuntil datetime = '29990101', -- far far away,
                @comment nvarchar(max) = '',
                @id_out int out -- identity,returned
            with encryption
            AS
            BEGIN
                if(@validfrom = '19000101')
                    set @validfrom = getutcdate()
                -- exists already?
                declare @eventsource bigint
                set @eventsource = -1
                select 
                    @eventsource = eventsource,
                    @id_out = id
                    from t_evntsources_ids where ix_identification = @ix_identification

                if(@eventsource < 0)
                begin
                    set @eventsource = @ix_eventsource
                    if(@ix_eventsource < 0) -- no known eventsource (vehicle)
                    begin
                        -- get new id
                        set transaction isolation level serializable 
                        begin transaction isolation
                            if not exists(select 1 from t_evntsources_count)
                                insert into t_evntsources_count (ix_eventsource) values (0); 
                            Declare @newtop table(ix_eventsource bigint);
                            update t_evntsources_count set ix_eventsource = coalesce(ix_eventsource,0) + 1
                                output inserted.ix_eventsource into @newtop
                            set @eventsource = (select max(ix_eventsource) from @newtop)
                        commit transaction
                        -- add eventsource
                        Insert into t_evntsources (ix_eventsource, etype, ename)
                                            values(@eventsource, @etype, @ename)
                    end
                    -- add eventsource_id
                        Insert into t_evntsources_ids (eventsource,ix_identification,hasref,validfrom,validuntil,[comment])
                                            values(@eventsource,@ix_identification,@hasref,@validfrom,@validuntil,@comment)
                        set @id_out = (select SCOPE_IDENTITY());
                end
                -- return (new) eventsource (vehicle)
                return @eventsource
            END
        ",
        //s_insert_reference
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[s_insert_reference]') AND type in (N'P', N'PC'))
            BEGIN
                EXEC dbo.sp_executesql @statement = N'CREATE PROCEDURE [s_insert_reference] AS' 
            END
        ",
        //s_speed_preload
        @"
            IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[s_speed_preload]') AND type in (N'P', N'PC'))
            BEGIN
                EXEC dbo.sp_executesql @statement = N'CREATE PROCEDURE [s_speed_preload] AS' 
            END
        ",
        @"
            ALTER procedure [s_speed_preload]
                @driver_condition varchar(max),
                @from_date datetime,
                @to_date datetime
            with encryption
            as
            begin
                 --workaround, sql2005 does not support table variables
                declare @statement nvarchar(max); set @statement =  N'select ix_driver d from t_drivers where is_activ = 1 and ' + @driver_condition
                declare @driver_list table (actuator bigint)
                declare @ret bigint; set @ret =  0;
                insert into @driver_list (actuator) exec sp_executesql @statement
                --select * from @driver_list

                -- remove loaded log for outdated driver data
                delete from t_driver_speeds_loaded 
                from t_driver_speeds_loaded dl
                inner join @driver_list d on d.actuator = dl.actuator  
                inner join t_actuators_ids ai on ai.actuator = dl.actuator
                inner join t_events e on e.actuator_id = ai.id
                where e.esubtype  = 0x7101
                    and dl.from_date = @from_date
                    and dl.to_date =  @to_date
                    and e.edatetime >= @from_date
                    and e.edatetime < @to_date
                    and e.stamp > dl.stamp

                --demultiplex, one row for each speed (byte) second value
                declare @id int 
                declare @id_table table (id int) 
                declare @speeds table (speed tinyint not null)
                declare @speed_decodes table (speedlist varbinary(60) not null)
                set transaction isolation level read committed
                declare @cid bigint
                declare c cursor forward_only for select actuator from @driver_list d where not exists
                    (select 1 from t_driver_speeds_loaded s where s.actuator = d.actuator and s.from_date = @from_date and s.to_date = @to_date)
                open c
                fetch next from c into @cid
                while @@FETCH_STATUS = 0
                begin
                    print @cid
                    begin transaction
                        delete from @id_table
                        delete from @speed_decodes
                        delete from @speeds
                        -- save loaded and get the load id
                        insert into t_driver_speeds_loaded (actuator, from_date, to_date)
                            output inserted.id into @id_table(id)
                            values( @cid, @from_date, @to_date)
                        set @id = (select id from @id_table)

                        -- filtered list of events with decoded speed values
                        insert into @speed_decodes (speedlist)
                        select dbo.f_speed_decode(e.evalue)
                        from t_events e 
                        inner join t_actuators_ids ai on ai.id = e.actuator_id
                        where ai.actuator = @cid
                        and e.esubtype  = 0x7101
                        and edatetime >= @from_date
                        and edatetime < @to_date

                        --demultiplex, one row for each speed (byte) second value
                        insert into @speeds (speed)
                            select cast(substring(speedlist,01,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,02,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,03,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,04,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,05,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,06,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,07,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,08,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,09,1) as tinyint) as speed from @speed_decodes union all

                            select cast(substring(speedlist,10,1) as tinyint) as speed from @speed_decodes union all 
                            select cast(substring(speedlist,11,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,12,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,13,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,14,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,15,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,16,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,17,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,18,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,19,1) as tinyint) as speed from @speed_decodes union all

                            select cast(substring(speedlist,20,1) as tinyint) as speed from @speed_decodes union all 
                            select cast(substring(speedlist,21,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,22,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,23,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,24,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,25,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,26,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,27,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,28,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,29,1) as tinyint) as speed from @speed_decodes union all

                            select cast(substring(speedlist,30,1) as tinyint) as speed from @speed_decodes union all 
                            select cast(substring(speedlist,31,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,32,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,33,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,34,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,35,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,36,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,37,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,38,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,39,1) as tinyint) as speed from @speed_decodes union all

                            select cast(substring(speedlist,40,1) as tinyint) as speed from @speed_decodes union all 
                            select cast(substring(speedlist,41,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,42,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,43,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,44,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,45,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,46,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,47,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,48,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,49,1) as tinyint) as speed from @speed_decodes union all

                            select cast(substring(speedlist,50,1) as tinyint) as speed from @speed_decodes union all 
                            select cast(substring(speedlist,51,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,52,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,53,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,54,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,55,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,56,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,57,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,58,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,59,1) as tinyint) as speed from @speed_decodes union all
                            select cast(substring(speedlist,60,1) as tinyint) as speed from @speed_decodes

                        insert into t_driver_speeds (id,speed,seconds)
                            select @id, speed, count(*) from @speeds group by speed
                    commit transaction
                    set @ret = @ret + 1
                    fetch next from c into @cid
                end
                close c
                deallocate c
                return @ret
            end
        ",
        //s_update_all_driver_day_saldo
        @"
            IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[s_update_all_driver_day_saldo]') AND type in (N'P', N'PC'))
            BEGIN
            	DROP PROCEDURE [s_update_all_driver_day_saldo]
            END
        ",
        @"
            CREATE PROCEDURE s_update_all_driver_day_saldo @db [nvarchar](4000) = ''
            AS EXTERNAL NAME [Tplus.SQLServer].[DradeVik.Tplus.Server.StoredProcedures].[s_update_all_driver_day_saldo]
        ",
        //s_update_driver_day_saldo
        @"
            IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[s_update_driver_day_saldo]') AND type in (N'P', N'PC'))
            BEGIN
            	DROP PROCEDURE [s_update_driver_day_saldo]
            END
        ",
        @"
            CREATE PROCEDURE s_update_driver_day_saldo
	            @db [nvarchar](4000) = N'',
	            @cond [nvarchar](MAX),
	            @timezoneid [nvarchar](4000) = N''
            AS EXTERNAL NAME [Tplus.SQLServer].[DradeVik.Tplus.Server.StoredProcedures].[s_update_driver_day_saldo]
        "
    };

        /// <summary>
        /// Creates or alters the one procedure name (the scripts that name it in brackets), as the
        /// upgrader re-creates each procedure after its steps.
        /// </summary>
        internal static void Create(SqlCommand command, string name)
        {
            // Runs the matching scripts in array order on the caller's command, so for
            // "s_insert_event" the placeholder batch executes first, then the ALTER batch. For
            // "s_insert_reference" only the placeholder runs. A name with no bracketed match runs
            // nothing and raises nothing. Contains is an ordinal, case-sensitive substring test,
            // so any script that mentions the bracketed name anywhere is run. For example,
            // "t_driving_licenses_checks" would run the s_insert_driving_licenses_checks2 ALTER,
            // which inserts into that bracketed table.
            foreach (var scriptText in sqlScripts)
            {
                if (scriptText.Contains("[" + name + "]"))
                {
                    command.CommandText = scriptText;
                    // A failing script throws a SqlException out of the loop. Scripts that already
                    // ran stay applied, since nothing here wraps them in a transaction.
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Installs every procedure through one command, which the using block disposes after the
        /// last step.
        /// </summary>
        internal static void Create(SqlConnection sqlConnection)
        {
            using (var command = sqlConnection.CreateCommand())
            {
                // Keeping array order ensures each placeholder exists before its ALTER and each
                // DROP runs before its matching CREATE.
                foreach (var scriptText in sqlScripts)
                {
                    command.CommandText = scriptText;
                    command.ExecuteNonQuery();
                }
                // Runs after the loop on the same command, once the s_insert_reference placeholder
                // already exists.
                SpInsertReference.CreateStoredProcedure(command);
            }
        }
    }
}
