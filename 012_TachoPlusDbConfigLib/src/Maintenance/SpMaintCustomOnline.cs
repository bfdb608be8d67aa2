/*
 * Installs and runs a database maintenance stored procedure. For one cutoff date it runs a
 * start-calculation step for all drivers, then deletes collected data older than that cutoff,
 * stage by stage. CreateStoredProcedure must have run on the target database before Execute,
 * because Execute only calls the procedure by name. The T-SQL lives in two string constants: one
 * drops any existing procedure of that name, the other recreates it. Execute passes the new start
 * date, waits for the whole procedure to finish, and hands back the total row count the procedure
 * returns. Both methods work through a SqlCommand the caller supplies, whose connection must
 * already be open.
 */
namespace TachoPlus.DbConfigLib.Maintenance {
    using System;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Holds no state. Both scripts are constants and both methods work only through the command
    /// passed in, so the caller controls the connection, any transaction and the timeout. The
    /// command's timeout has to cover a long run. Every deletion stage waits 400 ms between its
    /// batches, and the procedure waits another 400 ms after each step and each progress message.
    /// </summary>
    internal static class SpMaintCustomOnline
    {
        /// <summary>
        /// Removes s_maint_custom_online if it is present so that the create script can follow,
        /// since CREATE PROCEDURE fails when the name is already taken. The existence check looks
        /// in sys.objects for type P (T-SQL procedure) or PC (CLR procedure). On a database without
        /// the procedure the script does nothing and raises no error. The name is unqualified, so
        /// both the lookup and the drop resolve against the connection's default schema.
        /// </summary>
        private const string SqlDropScript = @"
            IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_maint_custom_online')AND type in (N'P', N'PC'))
	            DROP PROCEDURE s_maint_custom_online
        ";

        private const string SqlCreateScript = @"
            CREATE procedure s_maint_custom_online
                @new_start_calculation datetime = null
            as
            set xact_abort, nocount on 
            set nocount on

            declare @delete_upto datetime; -- delete data upto exclusive
            -- if null, set to 1 of month 1 year ago
            if @new_start_calculation is null
	            set @new_start_calculation = dateadd(month, -12, cast(convert(nvarchar(12), dateadd(day, 1-datepart(day,getdate()), getdate()), 112) as datetime))
            -- delete upto previous day, allow 1 day for utc shift
            set @delete_upto = dateadd(day, -1, @new_start_calculation);

            declare @driver_select nvarchar(500) -- select statement returning a list of driver id's to update, default null; all drivers
            declare @snapshot_only int; -- 1 true, default 0 false 
            declare @clear_old_snapshots_date datetime; -- remove old snapshots upto, default null do not clear
            declare @enum_carry int; -- flags, 1 saldo, 2 standby, 4 short_pause, 8 vacation, default all 0xf
            declare @saldo_add int; -- add to saldo of each driver, default 0
            declare @vacation_add int; -- add to vacation saldo of each driver default 0
            declare @enum_law_carry int; -- 1 saldo, 2 standby, 4 short_pause, 8 vacation, default none 0
            declare @saldo_law_add int; -- add to law saldo of each driver, default 0

            set @driver_select = null;
            set @snapshot_only = 0;
            set	@clear_old_snapshots_date = dateadd(month,-13, @delete_upto) -- keep one year
            set @enum_carry = 0xf;
            set @saldo_add = 0;
            set @vacation_add = 20;
            set @enum_law_carry = 0;
            set @saldo_law_add = 0;

            declare @loop_delay datetime;
            declare @totalrows int;
            declare @globalrows bigint;
            set @loop_delay = '00:00:00.400'
            set @totalrows =  0
            set @globalrows =  0

            declare @msg nvarchar(120)
            set @msg = 's_maint_custom_online;100;' + convert(nvarchar(12), getdate(), 114) + ';0;start delete upto ' + convert(nvarchar(12), @delete_upto, 102)
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            -----------------------------------------------------------------------------------------------
            -- set start calculation with carry
            execute @totalrows = s_maint10_set_start_calculation
	            @driver_select,
	            @new_start_calculation,
	            @snapshot_only,
	            @clear_old_snapshots_date,
	            @enum_carry,
	            @saldo_add,
	            @vacation_add,
	            @enum_law_carry,
	            @saldo_law_add

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;101;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of set_start_calculation done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint20_delete_events_base_collected_upto
	            1, -- mode 0 default, 1 return count only, 2 send progress info (RAISERROR)
	            10000, -- not relevant for mode 1
	            null, -- wait after 10'000 rows deleted (null for no wait)
	            @delete_upto -- delete rows up to thid date

            set @msg = 's_maint_custom_online;200;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint20_delete_events_base_collected_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint20_delete_events_base_collected_upto
	            2, -- mode: 0 default (execute delete, no progress info), 1 return count only, 2 execute delete, send progress info (RAISERROR)
	            10000, -- commit (and send progress) after n (10'000) rows deleted
	            @loop_delay, -- wait t (200ms) after each commit (null for no wait)
	            @delete_upto -- delete upto (not including) t ()

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;201;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint20_delete_events_base_collected_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint30_delete_prepare_vu_day_activities_collected_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;300;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint30_delete_prepare_vu_day_activities_collected_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint30_delete_prepare_vu_day_activities_collected_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;301;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint30_delete_prepare_vu_day_activities_collected_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint31_delete_vu_day_activities_collected_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;310;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint31_delete_vu_day_activities_collected_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint31_delete_vu_day_activities_collected_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;311;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint31_delete_vu_day_activities_collected_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint31b_delete_prepare_vu_day_activity_details_collected_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;300;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint31b_delete_prepare_vu_day_activity_details_collected_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint31b_delete_prepare_vu_day_activity_details_collected_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;301;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint31b_delete_prepare_vu_day_activity_details_collected_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  



            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint32_delete_vu_day_activity_details_collected_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;320;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint20_delete_events_base_collected_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint32_delete_vu_day_activity_details_collected_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;321;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint20_delete_events_base_collected_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint40_delete_references_collected_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;400;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint40_delete_references_collected_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint40_delete_references_collected_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;401;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint40_delete_references_collected_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint50_delete_driver_day_activity_details_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;500;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint50_delete_driver_day_activity_details_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint50_delete_driver_day_activity_details_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;501;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint50_delete_driver_day_activity_details_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint51_delete_driver_day_activities_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;510;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint51_delete_driver_day_activities_upto '
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint51_delete_driver_day_activities_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;511;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint51_delete_driver_day_activities_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint52_delete_driver_week_activities_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;520;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint52_delete_driver_week_activities_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint52_delete_driver_week_activities_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;521;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint52_delete_driver_week_activities_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint53_delete_driver_day_messages_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;530;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint53_delete_driver_day_messages_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint53_delete_driver_day_messages_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;531;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint53_delete_driver_day_messages_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint54_delete_driver_day_rests_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;530;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint53_delete_driver_day_messages_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint54_delete_driver_day_rests_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;531;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint53_delete_driver_day_messages_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint55_delete_driver_day_shifts_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;530;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint53_delete_driver_day_messages_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint55_delete_driver_day_shifts_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;531;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint53_delete_driver_day_messages_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint56_delete_driver_day_shift_diffs_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;530;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint53_delete_driver_day_messages_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint56_delete_driver_day_shift_diffs_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;531;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint53_delete_driver_day_messages_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------

            execute @totalrows = s_maint60_delete_infri_set_weeks_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;600;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint60_delete_infri_set_weeks_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint60_delete_infri_set_weeks_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;601;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint60_delete_infri_set_weeks_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------

            execute @totalrows = s_maint71_delete_completed_schedule_item_upto
	            1,
	            10000,
	            null,
	            @delete_upto

            set @msg = 's_maint_custom_online;600;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';expected rows for s_maint71_delete_completed_schedule_item_upto'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  

            execute @totalrows = s_maint71_delete_completed_schedule_item_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;601;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint71_delete_completed_schedule_item_upto 1 done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            
            -- repeat for parent rows
            execute @totalrows = s_maint71_delete_completed_schedule_item_upto
	            2,
	            10000,
	            @loop_delay,
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;601;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint71_delete_completed_schedule_item_upto 2 done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------

            ---------------------------------------------------------------------------------------------
            execute @totalrows = s_maint90_delete_remaining_tables_data_upto
	            @delete_upto

			set @globalrows = @globalrows + @totalrows
            set @msg = 's_maint_custom_online;901;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@totalrows as nvarchar(40)) + ';rows of s_maint90_delete_remaining_tables_data_upto done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            WAITFOR DELAY @loop_delay  
            ---------------------------------------------------------------------------------------------
            set @msg = 's_maint_custom_online;999;' + convert(nvarchar(12), getdate(), 114) + ';' + cast(@globalrows as nvarchar(40)) + ';done'
            RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
            return @globalrows
        ";

        /// <summary>
        /// Runs the installed procedure once for the given start date and returns its total row
        /// count. The command must hold an open connection to a database where
        /// CreateStoredProcedure has already run. The s_maint10 through s_maint90 procedures must
        /// also exist there, because the procedure calls them by name.
        /// </summary>
        internal static int Execute(SqlCommand cmd, DateTime newStart)
        {
            // Naming the procedure here replaces whatever batch text the command carried before,
            // such as the scripts set by CreateStoredProcedure.
            cmd.CommandText = "s_maint_custom_online";
            // As a stored procedure call, the parameters below are bound by name and the RETURN
            // value can be captured. Sent as a plain text batch, neither would apply.
            cmd.CommandType = CommandType.StoredProcedure;
            // The command may be reused, so earlier parameters are removed first. A leftover
            // parameter would be sent to a procedure that declares only @new_start_calculation,
            // and SQL Server would reject the call.
            cmd.Parameters.Clear();
            // A ReturnValue parameter receives the value of the procedure's RETURN statement once
            // execution has finished. Its name is local to ADO.NET and does not have to match
            // anything inside the procedure.
            cmd.Parameters.Add("@ret", SqlDbType.BigInt).Direction = ParameterDirection.ReturnValue;
            // newStart is a non-nullable DateTime, so this path always supplies a date, and the
            // procedure's null branch never runs from here. The procedure deletes rows dated
            // before the day preceding this value. With newStart at midnight on the 1st of a
            // month, everything before midnight on the last day of the previous month goes.
            cmd.Parameters.AddWithValue("@new_start_calculation", newStart);
            // Blocks until the whole procedure ends. Meanwhile the server sends severity-0
            // RAISERROR messages WITH NOWAIT in the form name;code;hh:mi:ss:mmm;rows;text. They
            // reach the client as informational messages on the connection
            // (SqlConnection.InfoMessage), not as exceptions. Each deletion stage is called twice:
            // mode 1 only counts and logs the expected rows, and mode 2 then deletes them.
            cmd.ExecuteNonQuery();
            // Reads the procedure's RETURN value, @globalrows. It sums the start-calculation
            // result, each mode 2 result (s_maint71 counted twice) and the s_maint90 result. Mode
            // 1 counts are only logged and never added, so the total reflects what the deleting
            // calls returned, not what was expected.
            return (int)cmd.Parameters["@ret"].Value;
        }

        /// <summary>
        /// Installs or replaces the procedure by running the drop script and then the create script
        /// as two separate batches. SQL Server requires CREATE PROCEDURE to be the first statement
        /// in its batch, so the two scripts cannot share one command text. Through deferred name
        /// resolution, creation succeeds even if the s_maint procedures it calls are not yet
        /// present. They are looked up only when Execute runs it.
        /// </summary>
        internal static void CreateStoredProcedure(SqlCommand sqlCmd)
        {
            // The drop has to finish first. On a database that already holds the procedure, the
            // create script alone would fail because the object already exists.
            sqlCmd.CommandText = SqlDropScript;
            sqlCmd.ExecuteNonQuery();
            // Only the definition is stored here. The body, with its date arithmetic and
            // deletions, runs only when Execute calls the procedure.
            sqlCmd.CommandText = SqlCreateScript;
            // An error in either batch surfaces as a SqlException and stops the sequence. If the
            // create fails after the drop succeeded, the database is left without the procedure
            // until this method runs again.
            sqlCmd.ExecuteNonQuery();
        }
    }
}
