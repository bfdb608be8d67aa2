/*
 * Creates and calls a SQL Server stored procedure that deletes one driver's rows dated on or
 * before a given day from a fixed list of tables, then reports how many rows were removed.
 * CreateStoredProcedure drops any existing procedure of that name and recreates it from the
 * embedded script. Execute then invokes it by name on a command whose connection the caller
 * supplies. The procedure's catch block calls usp_RethrowError, so that procedure must exist in
 * the same database for errors to reach the client.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;

namespace TachoPlus.DbConfigLib.Maintenance
{
    internal static class SpMaintDeleteRemainingTablesDataOfDriverUpto
    {
        /// <summary>
        /// Looks the name up in sys.objects for both T-SQL (P) and CLR (PC) procedures, so the drop
        /// runs only when something is there and a first install does not fail.
        /// </summary>
        private const string SqlDropScript = @"
            IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_maint_delete_remaining_tables_data_of_driver_upto')AND type in (N'P', N'PC'))
	            DROP PROCEDURE s_maint_delete_remaining_tables_data_of_driver_upto
        ";

        private const string SqlCreateScript = @"
            CREATE procedure s_maint_delete_remaining_tables_data_of_driver_upto
	             @driver bigint
	            ,@day_date datetime
	            with encryption
            as
            set xact_abort, nocount on 
            begin try
	            set lock_timeout 600000;
	            declare @msg nvarchar(255)
	            declare @rows int;
	            declare @deleted bigint;
	            set @deleted = 0;

	            declare @upto nvarchar(12)
	            set @upto = ';' + convert(nvarchar(12), @day_date, 112) + ';'

	            begin transaction	
		            IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 't_tachodiscs' and TABLE_SCHEMA = 'tplus')
		            begin
			            DELETE FROM tplus.t_tachodiscs WHERE dend <=  @day_date and driver_idx = @driver;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
		            end
		            else IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 't_tachodiscs')
		            begin
			            DELETE FROM t_tachodiscs WHERE  dend <=  @day_date and driver_idx = @driver;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
		            end
	            commit transaction	

	            begin transaction	
		            ALTER TABLE t_driver_supplement DISABLE TRIGGER r_driver_supplement_deleted;
		            DELETE FROM t_driver_supplement WHERE date_d <=  @day_date and ix_driver = @driver;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
		            ALTER TABLE t_driver_supplement ENABLE TRIGGER r_driver_supplement_deleted;
	            commit transaction	

	            begin transaction	
		            DELETE FROM t_attestations WHERE date_attest <=  @day_date and ix_driver = @driver;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

	            begin transaction	
		            DELETE FROM t_driving_licenses_checks where date_creation <=  @day_date and ix_driver = @driver;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                -- added rev.2.11.x
	            begin transaction
                    alter table t_timadayexceptions DISABLE TRIGGER r_timadayexceptions_deleted;	
		            DELETE FROM t_timadayexceptions where updated <=  @day_date and id_driver = @driver;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
                    alter table t_timadayexceptions ENABLE TRIGGER r_timadayexceptions_deleted;	
	            commit transaction	

                begin transaction	
		            DELETE FROM t_log where date_log <=  @day_date and driverid = @driver;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

	            begin transaction	
		            DELETE FROM t_driver_notes where change_date <=  @day_date and driverid = @driver;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                begin transaction	
		            DELETE FROM t_drivers_to_update where updated <=  @day_date and ix_driver = @driver;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                begin transaction
                    -- cascades to t_driver speeds
		            DELETE FROM t_driver_speeds_loaded where to_date <=  @day_date and actuator = @driver;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                begin transaction	
		            DELETE FROM t_vehicle_supplement WHERE [date] <=  @day_date and ix_driver = @driver;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                return @deleted
            end try
            begin catch
	            if @@trancount > 0 rollback transaction
	            ALTER TABLE t_driver_supplement ENABLE TRIGGER r_driver_supplement_deleted;
                alter table t_timadayexceptions ENABLE TRIGGER r_timadayexceptions_deleted;	
                exec usp_RethrowError;
                return -1
            end catch
        ";

        /// <summary>
        /// Points the command at the procedure and clears earlier parameters so one command can be
        /// reused across calls; the connection must already be open. The result is the procedure's
        /// RETURN value, which is the running sum of rows deleted across all tables.
        /// </summary>
        internal static async Task<int> Execute(SqlCommand cmd,
                                                long driverid, DateTime dayDate,
                                                CancellationToken cancellationToken)
        {
            cmd.CommandText = "s_maint_delete_remaining_tables_data_of_driver_upto";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Clear();
            // Receives the procedure's RETURN value, which is only filled in once
            // ExecuteNonQueryAsync has finished.
            cmd.Parameters.Add("@ret", System.Data.SqlDbType.BigInt).Direction = ParameterDirection.ReturnValue;
            cmd.Parameters.AddWithValue("@driver", driverid);
            cmd.Parameters.AddWithValue("@day_date", dayDate);
            // If the token is cancelled, the call is aborted, but tables whose transactions have
            // already committed stay deleted.
            await cmd.ExecuteNonQueryAsync(cancellationToken);
            return (int)cmd.Parameters["@ret"].Value;
        }

        /// <summary>
        /// Drop and create run as two separate batches because CREATE PROCEDURE has to be the first
        /// statement of its batch; the create step then replaces any older definition.
        /// </summary>
        internal static void CreateStoredProcedure(SqlCommand sqlCmd)
        {
            sqlCmd.CommandText = SqlDropScript;
            sqlCmd.ExecuteNonQuery();
            sqlCmd.CommandText = SqlCreateScript;
            sqlCmd.ExecuteNonQuery();
        }
    }
}
