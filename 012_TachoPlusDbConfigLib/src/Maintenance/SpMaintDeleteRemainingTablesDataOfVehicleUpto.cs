/*
 * Installs and calls the vehicle counterpart of the driver cleanup procedure. Its procedure first
 * resets hasref to 0 on every t_evntsources_ids row that lacks a reference of reftype 6, not only
 * on this vehicle's rows. It then sets eventsource_id to NULL in t_infri_store for the vehicle's
 * event sources. Finally it deletes the vehicle's t_vehicle_supplement rows dated on or before the
 * given day. Each of the three steps commits on its own, so earlier steps persist if a later one
 * fails.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;

namespace TachoPlus.DbConfigLib.Maintenance
{
    internal static class SpMaintDeleteRemainingTablesDataOfVehicleUpto
    {
        private const string SqlDropScript = @"
            IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_maint_delete_remaining_tables_data_of_vehicle_upto')AND type in (N'P', N'PC'))
	            DROP PROCEDURE s_maint_delete_remaining_tables_data_of_vehicle_upto
        ";

        /// <summary>
        /// The returned total adds the rows changed by the hasref reset to the rows deleted from
        /// t_vehicle_supplement; the t_infri_store update is not counted. Any error ends in
        /// usp_RethrowError, after the open transaction is rolled back.
        /// </summary>
        private const string SqlCreateScript = @"
            CREATE procedure s_maint_delete_remaining_tables_data_of_vehicle_upto
	             @vehicle bigint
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
		            update t_evntsources_ids set hasref = 0 from t_evntsources_ids ei
			            where hasref > 0 and not exists (select 1 from t_references r 
				            where ei.ix_identification = r.source_id and r.reftype = 6)
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                begin transaction	
		            update t_infri_store 
                    set eventsource_id = NULL 
                    where eventsource_id in (select id from t_evntsources_ids where eventsource = @vehicle) ;
	            commit transaction	

                begin transaction	
		            DELETE FROM t_vehicle_supplement where date <=  @day_date and ix_vehicle = @vehicle;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                return @deleted
            end try
            begin catch
	            if @@trancount > 0 rollback transaction
                alter table t_timadayexceptions ENABLE TRIGGER r_timadayexceptions_deleted;	
                exec usp_RethrowError;
                return -1
            end catch
        ";

        internal static async Task<int> Execute(SqlCommand cmd,
                                                long vehicleid, DateTime dayDate,
                                                CancellationToken cancellationToken)
        {
            cmd.CommandText = "s_maint_delete_remaining_tables_data_of_vehicle_upto";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Clear();
            cmd.Parameters.Add("@ret", System.Data.SqlDbType.BigInt).Direction = ParameterDirection.ReturnValue;
            cmd.Parameters.AddWithValue("@vehicle", vehicleid);
            cmd.Parameters.AddWithValue("@day_date", dayDate);
            await cmd.ExecuteNonQueryAsync(cancellationToken);
            return (int)cmd.Parameters["@ret"].Value;
        }

        /// <summary>
        /// Drop and create run as separate batches, since the create statement has to begin its own
        /// batch.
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
