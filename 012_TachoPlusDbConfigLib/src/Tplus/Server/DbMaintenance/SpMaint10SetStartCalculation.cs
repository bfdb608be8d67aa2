using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using DradeVik.Tplus.Common.Tima;

namespace Tplus.Server.DbMaintenance
{
    /// <summary>
    /// What s_maint10_set_start_calculation does for the chosen drivers on the day before the new
    /// calculation start.
    /// </summary>
    public enum ActionModes
    {
        /// <summary>The day's balances (or those of a chosen snapshot) become the drivers' fixed start values.</summary>
        Freeze,
        /// <summary>The current balances are only saved, nothing is fixed (the saldo freeze form's "save only").</summary>
        Snapshot,
        /// <summary>A snapshot taken before other start values are stored.</summary>
        SnapshotOnly,
        /// <summary>The driving and rest limit calculation starts anew from the day (start calculation, not a freeze).</summary>
        DrivingRestLimitCalculation,
    }

    /// <summary>
    /// The procedure that sets the start of the balance calculation of drivers: it stores the
    /// computed day values (t_driver_day_activities) of the day before the start as start values
    /// (t_driver_day_activities_init): a snapshot (ActionInitTypes 51, 52, 60), then, unless only
    /// the snapshot is wanted, the freeze (2) or calculation start (1) taken from it; the start rows
    /// they replace are kept disabled (101, 102). The saldo engine begins from the newest start row.
    /// </summary>
    public static class SpMaint10SetStartCalculation
    {
        const string SqlDropScript = @"
            IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_maint10_set_start_calculation') AND type in (N'P', N'PC'))
	            DROP PROCEDURE s_maint10_set_start_calculation
        ";

        /// <summary>
        /// The columns a start row takes over from the day values as they are.
        /// </summary>
        const string OtherColumns = @"timezone, to_stamp, target, s_target, s_drive, s_work, s_standby,
                s_drive_external, s_work_external, s_standby_external, s_short_pause_external, s_other, s_other_law,
                s_report_0, s_report_1, s_report_2, s_report_3, s_report_4, allow_week_law, allow_standby_week_law,
                s_timawork, s_timashortwork, s_timaroule, timarouleweek, s_timarouleweek, s_rule_ctr_0, s_rule_ctr_1,
                s_rule_ctr_2, s_rule_ctr_3, s_rule_ctr_4, s_rule_ctr_5, timapending, flag_info";

        /// <summary>
        /// The balances carried into the next period (or not, by the carry flags).
        /// </summary>
        const string BalanceColumns = "saldo, saldo_standby, s_short_pause, saldo_vacation, saldo_law, saldo_standby_law";

        /// <summary>
        /// Parameters in the order s_maint_custom_online passes them; @enum_carry/@enum_law_carry: 1
        /// saldo, 2 standby, 4 short pause, 8 vacation are carried (else start at 0), the _add values are
        /// added. Returns the rows stored.
        /// </summary>
        const string SqlCreateScript = @"
            CREATE procedure s_maint10_set_start_calculation
	             @driver_select nvarchar(max) = null -- select returning the driver ids; null: all drivers
	            ,@new_start_calculation datetime
	            ,@snapshot_only int = 0
	            ,@clear_old_snapshots_date datetime = null
	            ,@enum_carry int = 15
	            ,@saldo_add int = 0
	            ,@vacation_add int = 0
	            ,@enum_law_carry int = 0
	            ,@saldo_law_add int = 0
	            ,@init_type tinyint = 2 -- 1 start calculation, 2 freeze
	            ,@snapshot_type tinyint = 52 -- 51 before a start calculation, 52 before a freeze, 60 saved by the user
	            ,@use_snapshot_from datetime = null
	            ,@comment nvarchar(500) = null
	            with encryption
            as
            set xact_abort, nocount on 
            begin try
	            declare @day_date datetime = dateadd(day, -1, cast(convert(nvarchar(12), @new_start_calculation, 112) as datetime));
	            declare @store_date datetime = getdate();
	            declare @rows int = 0;
	            declare @drivers table (driverid bigint primary key);

	            if @driver_select is null
		            insert into @drivers select ix_driver from t_drivers;
	            else
		            insert into @drivers exec (@driver_select);

	            begin transaction
		            -- the balances as they stand now, kept as a snapshot
		            if @use_snapshot_from is null
		            begin
			            insert into t_driver_day_activities_init (init_type, store_date, driverid, day_date, comment, " + OtherColumns + ", " + BalanceColumns + @")
				            select @snapshot_type, @store_date, a.driverid, a.day_date, @comment, " + OtherColumns + ", " + BalanceColumns + @"
				            from t_driver_day_activities a
				            where a.day_date = @day_date and a.driverid in (select driverid from @drivers);
			            set @rows = @rows + @@ROWCOUNT;
			            set @use_snapshot_from = @store_date;
		            end

		            if @snapshot_only = 0
		            begin
			            -- a new start disables the drivers' start rows of the same kind from that day on
			            update t_driver_day_activities_init set init_type = 100 + @init_type
				            where init_type = @init_type and day_date >= @day_date and driverid in (select driverid from @drivers);

			            insert into t_driver_day_activities_init (init_type, store_date, driverid, day_date, comment, " + OtherColumns + ", " + BalanceColumns + @")
				            select @init_type, @store_date, s.driverid, s.day_date, @comment, " + OtherColumns + @"
					            , case when @enum_carry & 1 <> 0 then s.saldo else 0 end + @saldo_add
					            , case when @enum_carry & 2 <> 0 then s.saldo_standby else 0 end
					            , case when @enum_carry & 4 <> 0 then s.s_short_pause else 0 end
					            , case when @enum_carry & 8 <> 0 then s.saldo_vacation else 0 end + @vacation_add
					            , case when @enum_law_carry & 1 <> 0 then s.saldo_law else 0 end + @saldo_law_add
					            , case when @enum_law_carry & 2 <> 0 then s.saldo_standby_law else 0 end
				            from t_driver_day_activities_init s
				            where s.init_type between 10 and 99 and s.store_date = @use_snapshot_from and s.day_date = @day_date
					            and s.driverid in (select driverid from @drivers);
			            set @rows = @rows + @@ROWCOUNT;
		            end

		            if @clear_old_snapshots_date is not null
		            begin
			            delete from t_driver_day_activities_init
				            where init_type between 10 and 99 and day_date < @clear_old_snapshots_date and driverid in (select driverid from @drivers);
		            end
	            commit transaction

	            return @rows
            end try
            begin catch
	            if @@trancount > 0 rollback transaction
	            exec usp_RethrowError;
	            return -1
            end catch
        ";

        /// <summary>
        /// The start-value columns the procedure writes beyond those of tables made by older creators (idempotent).
        /// </summary>
        const string SqlTablesScript = @"
            IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities_init' AND name = 'init_type')
                ALTER TABLE t_driver_day_activities_init ADD init_type tinyint NOT NULL CONSTRAINT DF_t_driver_day_activities_init_type DEFAULT (2);
            IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities_init' AND name = 'store_date')
                ALTER TABLE t_driver_day_activities_init ADD store_date datetime NOT NULL CONSTRAINT DF_t_driver_day_activities_init_store_date DEFAULT (getdate());
            IF NOT EXISTS(SELECT 1 FROM sys.columns WHERE object_NAME(object_id) = 't_driver_day_activities_init' AND name = 'comment')
                ALTER TABLE t_driver_day_activities_init ADD comment nvarchar(500) NULL;
        ";

        public static void CreateTablesForStoredProcedure(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = SqlTablesScript;
            sqlCmd.ExecuteNonQuery();
        }

        public static void CreateStoredProcedure(SqlCommand sqlCmd)
        {
            // CREATE PROCEDURE must be the first statement of its batch.
            sqlCmd.CommandText = SqlDropScript;
            sqlCmd.ExecuteNonQuery();

            sqlCmd.CommandText = SqlCreateScript;
            sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs the procedure for the drivers driversClause selects (a select returning driver ids),
        /// calculation starting on day. useSnapshotFrom: the store date of the snapshot whose values are
        /// fixed (null: the current ones). Returns the rows stored.
        /// </summary>
        public static async Task<int> Execute(SqlCommand cmd, string driversClause, DateTime day, ActionModes action, DateTime? useSnapshotFrom, string comment, CancellationToken cancellationToken)
        {
            cmd.CommandText = "s_maint10_set_start_calculation";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Clear();
            cmd.Parameters.Add("@ret", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
            cmd.Parameters.AddWithValue("@driver_select", (object)driversClause ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@new_start_calculation", day);
            cmd.Parameters.AddWithValue("@snapshot_only", action == ActionModes.Snapshot || action == ActionModes.SnapshotOnly ? 1 : 0);
            var initType = action == ActionModes.DrivingRestLimitCalculation ? ActionInitTypes.StartCalculation : ActionInitTypes.Freeze;
            cmd.Parameters.AddWithValue("@init_type", (byte)initType);
            cmd.Parameters.AddWithValue("@snapshot_type", (byte)(action == ActionModes.Snapshot ? ActionInitTypes.UserSnapshot
                : initType == ActionInitTypes.StartCalculation ? ActionInitTypes.StartCalculationSnapshot : ActionInitTypes.FreezeSnapshot));
            cmd.Parameters.AddWithValue("@use_snapshot_from", (object)useSnapshotFrom ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@comment", (object)comment ?? DBNull.Value);
            await cmd.ExecuteNonQueryAsync(cancellationToken);
            var ret = cmd.Parameters["@ret"].Value;
            cmd.CommandType = CommandType.Text;
            return ret is int ? (int)ret : 0;
        }
    }
}
