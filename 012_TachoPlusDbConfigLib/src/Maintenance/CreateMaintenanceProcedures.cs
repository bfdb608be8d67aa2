/*
 * Builds the SQL Server stored procedures that purge old data by a cutoff date, optionally limited
 * to one driver or vehicle, and runs them from C#. CreateStoredProcedures opens a connection,
 * falling back to the configured default when none is given, and passes one SqlCommand through a
 * long series of generator calls. Because that one command is shared, the CommandTimeout set on it
 * carries over to every later call. Most procedures are assembled from a name, a parameter list
 * and count and loop SQL fragments handed to StoredProcedureCreator; a few come from dedicated
 * creator classes. GetCurrentDbVersion and CheckVersion read the schema version for compatibility
 * checks, and the ExecuteProcedure helpers run one generated procedure with a mode, batch size,
 * cutoff date and optional key, returning its return code.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Dradevik.Tplus.CustomConfig;
using Tplus.Server.DbMaintenance;

namespace TachoPlus.DbConfigLib.Maintenance
{
	/// <summary>
	/// Class used to create TachoPlus Stored Procedures in the Sql Server database
	/// </summary>
	public class CreateMaintenanceProcedures
	{
		/// <summary>
		/// Create the automatic database maintenance stored procedures
		/// </summary>
		/// <param name="connectionString">Connection string used to connect to the database. If null is passed, then Dradevik.Tplus.CustomConfig.CustomConfig.DefaultDbConnectionString will be used</param>
		public static void CreateStoredProcedures(string connectionString = null, bool updateDependentTables = false)
		{
			// Only null triggers the fallback to CustomConfig.DefaultDbConnectionString; any other
			// value is used as given.
			if (connectionString == null)
			{
				connectionString = CustomConfig.DefaultDbConnectionString;
			}
			using (SqlConnection connection = new SqlConnection(connectionString))
			using (SqlCommand sqlCommand = connection.CreateCommand())
			{
				// The connection must be open before the overload runs its statements through the
				// command created from it.
				connection.Open();

				// All creation work happens in the SqlCommand overload; this method only supplies
				// an open connection and its command.
				CreateStoredProcedures(sqlCommand, updateDependentTables);

				sqlCommand.Dispose();
				connection.Close();
			}
		}


		
		internal static bool IsDbVersionMaintenanceCompatible(string connectionString)
		{
			int ret = CheckVersion(connectionString);
			return ret >= 0;
		}

		/// <summary>
		/// Does not consult the version check: it always recreates the procedures and forces
		/// updateDependentTables to true, so the tables for SpMaint10SetStartCalculation are
		/// created as well.
		/// </summary>
		internal static void CreateStoredProceduresIfRequired(string connectionString)
        {
			CreateStoredProcedures(connectionString, updateDependentTables: true);
		}

		/// <summary>
		/// GetExpected mode with a batch size of 1. The TimeSpan.MinValue delay is clamped to zero
		/// by ExecuteProcedure, so a negative key sends a zero delay.
		/// </summary>
		internal static async Task<long> ExecuteGetExpected(SqlCommand command, string procedureName, long key, DateTime upto, CancellationToken? cancellationToken = null)
		{
			return await ExecuteProcedure(command, procedureName, StoredProcedureCreator.LoopMode.GetExpected, key, upto, 1, TimeSpan.MinValue, cancellationToken: cancellationToken);
		}

		/// <summary>
		/// Runs the procedure in SingleLoop mode with batches of loopRows and the default zero
		/// delay; the result is the procedure's return code, or -2 when a t_ table is missing.
		/// </summary>
		internal static async Task<long> ExecuteSingleLoop(SqlCommand command, string procedureName, long key, DateTime upto, int loopRows, CancellationToken? cancellationToken = null)
		{
			return await ExecuteProcedure(command, procedureName, StoredProcedureCreator.LoopMode.SingleLoop, key, upto, loopRows, cancellationToken: cancellationToken);
		}

		public static readonly Version CurrentMaintenanceVersion = new Version(2, 15, 9, 1);

		private static int CheckVersion(string connectionString)
        {
			var version = GetCurrentDbVersion(connectionString);

			if (version <= new Version("2.9.0.0"))
				return -1;

			if (version >= CurrentMaintenanceVersion)
				return 1;

			return 0;
		}

		private static Version GetCurrentDbVersion(string connectionString)
		{
			Version ret = null;
			// Same fallback as CreateStoredProcedures: only null is replaced by the configured
			// default.
			if (connectionString == null)
			{
				connectionString = CustomConfig.DefaultDbConnectionString;
			}
			// The connection is in a using block, so it is released even if the query throws.
			using (var connection = new SqlConnection(connectionString))
			{
			connection.Open();
			using (SqlCommand retrieveVersion = connection.CreateCommand())
			{
				retrieveVersion.CommandText = @"
				    IF	EXISTS (SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(N't_db_version') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
					    IF EXISTS (SELECT * FROM t_db_version)
					        select top 1 current_ver from t_db_version order by stamp desc;
                        ELSE
                            select '1.20.0.0' as current_ver;
				    ELSE
					    select '1.20.0.0' as current_ver;
                ";
				// The scalar is cast to string and parsed by the Version constructor, which throws
				// if the text is not a dotted numeric version.
				ret = new Version((string)retrieveVersion.ExecuteScalar());
			}
			connection.Close();
			}
			return ret;
		}

		private static async Task<long> ExecuteProcedure(SqlCommand command, string procedureName, StoredProcedureCreator.LoopMode mode, DateTime upto, int loopRows = 1000, TimeSpan loopDelay = default(TimeSpan), CancellationToken? cancellationToken = null)
		{
			if (loopDelay < TimeSpan.Zero)
			{
				loopDelay = TimeSpan.Zero;
			}
			command.CommandText = procedureName;
			command.CommandType = CommandType.StoredProcedure;
			// Clearing stops parameters left by a previous use of the same command from being sent
			// again.
			command.Parameters.Clear();
			// The procedure's RETURN value arrives in this parameter after execution, which is why
			// it must be registered before the call.
			command.Parameters.Add("@ret", SqlDbType.BigInt).Direction = ParameterDirection.ReturnValue;
			command.Parameters.AddWithValue("@mode", mode);
			command.Parameters.AddWithValue("@loop_rows", loopRows);
			command.Parameters.AddWithValue("@loop_delay", loopDelay);
			command.Parameters.AddWithValue("@day_date", upto);
			if (cancellationToken.HasValue)
			{
				await command.ExecuteNonQueryAsync(cancellationToken.Value);
			}
			else
			{
				await command.ExecuteNonQueryAsync();
			}

			return (int)command.Parameters["@ret"].Value;
		}

		private static async Task<long> ExecuteProcedure(SqlCommand command, string procedureName, StoredProcedureCreator.LoopMode mode, long key, DateTime upto, int loopRows = 1000, TimeSpan loopDelay = default(TimeSpan), CancellationToken? cancellationToken = null)
		{
			if (loopDelay < TimeSpan.Zero)
			{
				loopDelay = TimeSpan.Zero;
			}
			// TimeSpan.ToString uses the constant format, so zero becomes 00:00:00 and 90 seconds
			// becomes 00:01:30.
			string strloopDelay = loopDelay.ToString();
			command.CommandText = procedureName;
			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.Clear();
			command.Parameters.Add("@ret", SqlDbType.BigInt).Direction = ParameterDirection.ReturnValue;
			command.Parameters.AddWithValue("@mode", mode);
			command.Parameters.AddWithValue("@loop_rows", loopRows);
			if (key < 0)
			{
				command.Parameters.AddWithValue("@loop_delay", strloopDelay);
			}
			else
			{
				command.Parameters.AddWithValue("@key", key);
			}
			command.Parameters.AddWithValue("@day_date", upto);
            try
            {
				if (cancellationToken.HasValue)
                {
					await command.ExecuteNonQueryAsync(cancellationToken.Value);
				}
				else
                {
					await command.ExecuteNonQueryAsync();
				}
			}
			catch (SqlException sqlException)
			{
				// SQL Server error 208 means an invalid object name; when the message names an
				// object starting with t_, the missing table is reported as -2 rather than thrown.
				// Every other SQL error is rethrown unchanged.
				if (sqlException.Number == 208 && sqlException.Message.Contains("'t_"))
					return -2;
				throw;
			}
			return (int)command.Parameters["@ret"].Value;
		}

		/// <summary>
		/// Create the data base maintenance stored procedures
		/// </summary>
		/// <param name="sqlCommand"></param>
		public static void CreateStoredProcedures(SqlCommand sqlCommand, bool updateDependentTables = false)
		{
			UspRethrowError.CreateStoredProcedure(sqlCommand);

			int ret = 0;
			// Matches rows whose reference points at a t_references row collected before
			// @day_date. Every statement it is spliced into must therefore have @day_date in
			// scope.
			string where_refref = $"where reference in (select ix_reference from t_references where collection_dtime < @day_date)";

			if (updateDependentTables)
			{
				// Dependent tables are created only on request; CreateStoredProceduresIfRequired
				// always requests them.
				SpMaint10SetStartCalculation.CreateTablesForStoredProcedure(sqlCommand);
			}
			SpMaint10SetStartCalculation.CreateStoredProcedure(sqlCommand);
			// 18000 seconds is five hours. The value stays on the shared command for all following
			// generator calls, while the two calls above run with the command's earlier timeout.
			sqlCommand.CommandTimeout = 18000;

			string name;
			string pars;
			string count_command;
			string loop_command;
			string pre = null;
			string post = null;

			// Nulls data and techdata on old references in batches of @loop_rows instead of
			// deleting rows. The count covers rows that still hold data, so it shrinks as batches
			// run.
			name = "s_maint_delete_ddddata_collected_upto";
			pars = ",@day_date datetime";
			count_command = @"select count(*) from t_references 
                            where collection_dtime < @day_date and data is not null";
			loop_command = @"update top(@loop_rows) t_references set data = null, techdata = null
                            where collection_dtime < @day_date and data is not null";
			ret += StoredProcedureCreator.CreateLoopProcedure(sqlCommand, name, pars, count_command, loop_command, null);




			name = "s_maint20_delete_events_base_collected_upto";
			pars = ",@day_date datetime";
			count_command = $@"select count(*) from t_events_base
                            	        {where_refref}";
			// Each batch disables the r_events_base_event_deleted trigger and deletes under an
			// exclusive table lock (TABLOCKX); the post-loop statement re-enables the trigger once
			// the loop ends.
			loop_command = $@"alter table t_events_base DISABLE TRIGGER r_events_base_event_deleted;
		                                delete top(@loop_rows) from t from t_events_base t with (TABLOCKX) 
			                                {where_refref}";
			string post_loop_command = "alter table t_events_base ENABLE TRIGGER r_events_base_event_deleted;";
			ret += StoredProcedureCreator.CreateLoopProcedure(sqlCommand, name, pars, count_command, loop_command, post_loop_command);




			sqlCommand.CommandTimeout = 18000;

			// Clears detail_id on any activity, whatever its own reference, that points at a
			// detail of an old reference. READPAST skips rows locked by other sessions, leaving
			// them for a later batch.
			name = "s_maint30_delete_prepare_vu_day_activities_collected_upto";
			pars = ",@day_date datetime";
			count_command = $@"select count(*) from t_vu_day_activities
                            where detail_id in (select  id from t_vu_day_activity_details
                            	{where_refref})
                              and detail_id is not null";
			loop_command = $@"update top(@loop_rows) t_vu_day_activities WITH(ROWLOCK, READPAST) set detail_id = null 
                            where detail_id in (select  id from t_vu_day_activity_details
			                        {where_refref})
                              and detail_id is not null";
			ret += StoredProcedureCreator.CreateLoopProcedure(sqlCommand, name, pars, count_command, loop_command, null);

			pars = ",@day_date datetime";                           
			var tabname = "t_vu_day_activities";
			// Substring(2) strips the t_ prefix, giving
			// s_maint31_delete_vu_day_activities_collected_upto.
			name = "s_maint31_delete_" + tabname.Substring(2) + "_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_refref);





			// A detail row of an old reference that an activity with a newer reference still uses
			// gets that activity's newest reference, so where_refref stops matching it. Example: a
			// detail on reference 10 used by activities on references 12 and 15 gets 15. pars
			// still holds the value set above.
			name = "s_maint31b_delete_prepare_vu_day_activity_details_collected_upto";
			count_command = $@"select count(*) from t_vu_day_activity_details d
                                {where_refref}
	                and exists (select 1 from t_vu_day_activities a where a.detail_id = d.id  and a.reference > d.reference)";
			loop_command = $@"
                update d set d.reference = (select TOP 1 reference from t_vu_day_activities a where a.detail_id = d.id and a.reference > d.reference order by reference desc)
	                from t_vu_day_activity_details d 
                                {where_refref}
	                and exists (select 1 from t_vu_day_activities a where a.detail_id = d.id  and a.reference > d.reference)";
			ret += StoredProcedureCreator.CreateLoopProcedure(sqlCommand, name, pars, count_command, loop_command, null);


			pars = ",@day_date datetime";
			tabname = "t_vu_day_activity_details";
			name = "s_maint32_delete_" + tabname.Substring(2) + "_collected_upto";
			// Deletes detail rows that still belong to old references, using the same where_refref
			// filter.
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_refref);

			



			pars = ",@day_date datetime";
			tabname = "t_references";
			name = "s_maint40_delete_" + tabname.Substring(2) + "_collected_upto";
			// t_references rows are filtered by their own collection date rather than through
			// where_refref.
			string where_general = $"where collection_dtime < @day_date";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			



			pars = ",@day_date datetime";
			tabname = "t_driver_day_activity_details";
			// The per-table cutoff column varies (day_date, end_date, end_day); each filter
			// compares it strictly against @day_date.
			where_general = $"where day_date < @day_date";
			name = "s_maint50_delete_" + tabname.Substring(2) + "_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			pars = ",@day_date datetime";
			tabname = "t_driver_day_activities";
			where_general = $"where day_date < @day_date";
			name = "s_maint51_delete_" + tabname.Substring(2) + "_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			pars = ",@day_date datetime";
			tabname = "t_driver_week_activities";
			// wk1970 counts whole weeks from the base date 1970-01-05. Example: a cutoff 14 days
			// after it gives 14/7 = 2, so weeks 0 and 1 are deleted and week 2 is kept.
			where_general = $"where  wk1970 < DATEDIFF(d,'19700105',@day_date)/7";
			name = "s_maint52_delete_" + tabname.Substring(2) + "_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			pars = ",@day_date datetime";
			tabname = "t_driver_day_messages";
			where_general = $"where day_date < @day_date";
			name = "s_maint53_delete_" + tabname.Substring(2) + "_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			pars = ",@day_date datetime";
			tabname = "t_driver_day_rests";
			where_general = $"where end_date < @day_date";
			name = "s_maint54_delete_" + tabname.Substring(2) + "_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			pars = ",@day_date datetime";
			tabname = "t_driver_day_shifts";
			where_general = $"where end_day < @day_date";
			name = "s_maint55_delete_" + tabname.Substring(2) + "_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			pars = ",@day_date datetime";
			tabname = "t_driver_day_shift_diffs";
			where_general = $"where day_date < @day_date";
			name = "s_maint56_delete_" + tabname.Substring(2) + "_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			pars = ",@day_date datetime";
			tabname = "t_infri_set_weeks";
			// A week is deleted only when its start plus eight days is before the cutoff. Example:
			// a week starting 10 days before the cutoff goes, one starting 7 days before stays.
			where_general = $"where dateadd(day,8,week_start) < @day_date";
			name = "s_maint60_delete_" + tabname.Substring(2) + "_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			pars = ",@day_date datetime";
			tabname = "t_schedule_item";
			// Deletes items that stopped before the cutoff and that no other item names as
			// Parent_Id, so parents survive while children remain. The subquery refers to the row
			// being deleted by the alias t.
			where_general = $"where stop_datetime < @day_date and not exists(select 1 from t_schedule_item t2 where t2.Parent_Id = t.id)";
			name = "s_maint70_delete_" + tabname.Substring(2) + "_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			pars = ",@day_date datetime";
			tabname = "t_schedule_item";
			// Same as the previous filter but limited to items with is_complete above zero or
			// is_active equal to zero.
			where_general = $"where (is_complete > 0 or is_active = 0) and stop_datetime < @day_date and not exists(select 1 from t_schedule_item t2 where t2.Parent_Id = t.id)";
			name = "s_maint71_delete_completed_" + tabname.Substring(2) + "_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);


			// These two procedures come from dedicated creator classes rather than from
			// StoredProcedureCreator.
			SpMaint90DeleteRemainingTablesDataUpto.CreateStoredProcedure(sqlCommand);
			SpMaintCustomOnline.CreateStoredProcedure(sqlCommand);

			// References of reftype 1 or 33 collected before the cutoff whose source_id belongs to
			// actuator @key through t_actuators_ids.
			string driver_where = @"
                                where collection_dtime < @day_date and reftype in (1,33) and source_id 
                                    in (select ix_identification from t_actuators_ids where actuator = @key)";
			// References of reftype 6 collected before the cutoff whose source_id belongs to event
			// source @key through t_evntsources_ids.
			string vehicle_where = @"
                                where collection_dtime < @day_date and reftype in (6) and source_id 
                                    in (select ix_identification from t_evntsources_ids where eventsource = @key)";



			// All per-driver and per-vehicle procedures below take @key as well as @day_date, and
			// their filters use both.
			pars = @", @key bigint
                                    , @day_date datetime";
			sqlCommand.CommandTimeout = 18000;

			// Per-driver form of the data nulling above, limited by driver_where.
			name = "s_maint_delete_ddddata_of_driver_collected_upto";
			count_command = @"select count(*) from t_references 
                             " + driver_where + @"
                             and data is not null";
			loop_command = @"update top(@loop_rows) t_references set data = null, techdata = null
                             " + driver_where + @"
                             and data is not null";
			ret += StoredProcedureCreator.CreateLoopProcedure(sqlCommand, name, pars, count_command, loop_command, null);

			name = "s_maint_delete_ddddata_of_vehicle_collected_upto";
			count_command = @"select count(*) from t_references 
                            " + vehicle_where + @"
                            and data is not null";
			loop_command = @"update top(@loop_rows) t_references set data = null, techdata = null
                            " + vehicle_where + @"
                            and data is not null";
			ret += StoredProcedureCreator.CreateLoopProcedure(sqlCommand, name, pars, count_command, loop_command, null);





			// Per-driver event deletion with the same trigger disabling and re-enabling, built by
			// CreateTopNProcedure.
			name = "s_maint_delete_n_events_base_of_driver_collected_upto";
			count_command = $@"select count(*) from t_events_base t
                                where reference in (select ix_reference from t_references
                                    {driver_where})";
			loop_command = $@"alter table t_events_base DISABLE TRIGGER r_events_base_event_deleted;
		                    delete top(@loop_rows) from t from t_events_base t with (TABLOCKX) 
                                where reference in (select ix_reference from t_references
                                    {driver_where})";
			post_loop_command = "alter table t_events_base ENABLE TRIGGER r_events_base_event_deleted;";
			ret += StoredProcedureCreator.CreateTopNProcedure(sqlCommand, name, pars, count_command, loop_command, post_loop_command);

			name = "s_maint_delete_n_events_base_of_vehicle_collected_upto";
			count_command = $@"select count(*) from t_events_base t
                                where reference in (select ix_reference from t_references 
                                    {vehicle_where})";
			loop_command = $@"alter table t_events_base DISABLE TRIGGER r_events_base_event_deleted;
		                    delete top(@loop_rows) from t from t_events_base t with (TABLOCKX) 
                                where reference in (select ix_reference from t_references 
                                    {vehicle_where})";
			post_loop_command = "alter table t_events_base ENABLE TRIGGER r_events_base_event_deleted;";
			ret += StoredProcedureCreator.CreateTopNProcedure(sqlCommand, name, pars, count_command, loop_command, post_loop_command);


			// Rows linked to the vehicle's old references. This filter is reused unchanged for the
			// next four procedures.
			where_general = $@"where reference in (select ix_reference from t_references
                                {vehicle_where})";
			name = "s_maint_delete_n_prepare_vu_day_activities_of_vehicle_collected_upto";
			count_command = $@"select count(*) from t_vu_day_activities
                                {where_general}
                                and  detail_id is not null";
			loop_command = $@"update top(@loop_rows) t_vu_day_activities WITH(ROWLOCK, READPAST) set detail_id = null 
                                {where_general}
                                and detail_id is not null";
			ret += StoredProcedureCreator.CreateTopNProcedure(sqlCommand, name, pars, count_command, loop_command, null);

			
			tabname = "t_vu_day_activities";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_vehicle_collected_upto";
			ret += StoredProcedureCreator.CreateTopNDeleteProcedure(sqlCommand, name, pars, tabname, where_general);

			// Moves detail references forward as in the general procedure, limited to details on
			// this vehicle's old references.
			name = "s_maint_delete_n_prepare_vu_day_activity_details_of_vehicle_collected_upto";
			count_command = $@"select count(*) from t_vu_day_activity_details d
                                {where_general}
	                and exists (select 1 from t_vu_day_activities a where a.detail_id = d.id  and a.reference > d.reference)";
			loop_command = $@"
                update d set d.reference = (select TOP 1 reference from t_vu_day_activities a where a.detail_id = d.id and a.reference > d.reference order by reference desc)
	                from t_vu_day_activity_details d 
                                {where_general}
	                and exists (select 1 from t_vu_day_activities a where a.detail_id = d.id  and a.reference > d.reference)";
			ret += StoredProcedureCreator.CreateTopNProcedure(sqlCommand, name, pars, count_command, loop_command, null);


			tabname = "t_vu_day_activity_details";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_vehicle_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);



			tabname = "t_references";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_driver_collected_upto";
			// References are deleted directly by driver_where, and by vehicle_where in the next
			// call.
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, driver_where);

			tabname = "t_references";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_vehicle_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, vehicle_where);


			tabname = "t_driver_day_activity_details";
			// The driver column differs by table (id_driver or driverid), so each filter names its
			// own.
			where_general = $"where day_date < @day_date and id_driver = @key";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_driver_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			tabname = "t_driver_day_activities";
			where_general = $"where day_date < @day_date and driverid = @key";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_driver_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			tabname = "t_driver_week_activities";
			// Same week arithmetic as the general procedure, limited to the given driver.
			where_general = $"where  wk1970 < DATEDIFF(d,'19700105',@day_date)/7 and driverid = @key";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_driver_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			tabname = "t_driver_day_messages";
			where_general = $"where day_date < @day_date and id_driver = @key";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_driver_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			tabname = "t_driver_day_rests";
			where_general = $"where end_date < @day_date and id_driver = @key";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_driver_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			tabname = "t_driver_day_shifts";
			where_general = $"where end_day < @day_date and id_driver = @key";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_driver_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			tabname = "t_driver_day_shift_diffs";
			where_general = $"where day_date < @day_date and id_driver = @key";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_driver_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			tabname = "t_infri_set_weeks";
			// Week rows belong to a driver only through t_infri_sets, so the driver is matched
			// through set_id.
			where_general = $"where dateadd(day,8,week_start) < @day_date and set_id in (select id from t_infri_sets where driver_id = @key)";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_driver_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);


			tabname = "t_schedule_item_drivers";
			// Deletes the driver's links to schedule items unless the linked item starts at or
			// after the cutoff. Link rows whose item no longer exists also match.
			where_general = $"where not exists(select 1 from t_schedule_item i where i.id = schedule_item_id and i.start_datetime >= @day_date) and driver_id = @key";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_driver_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			tabname = "t_schedule_item_drivers";
			// Also keeps links to items that are still open, i.e. is_complete equal to zero and
			// is_active above zero.
			where_general = $"where not exists(select 1 from t_schedule_item i where i.id = schedule_item_id and (i.start_datetime >= @day_date or (i.is_complete = 0 and is_active > 0))) and driver_id = @key";
			name = "s_maint_delete_n_completed_" + tabname.Substring(2) + "_of_driver_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);


			tabname = "t_schedule_item_vehicles";
			// Vehicle form of the schedule link deletion, matched on vehicle_id.
			where_general = $"where not exists(select 1 from t_schedule_item i where i.id = schedule_item_id and i.start_datetime >= @day_date) and vehicle_id = @key";
			name = "s_maint_delete_n_" + tabname.Substring(2) + "_of_vehicle_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);

			tabname = "t_schedule_item_vehicles";
			where_general = $"where not exists(select 1 from t_schedule_item i where i.id = schedule_item_id and (i.start_datetime >= @day_date or (i.is_complete = 0 and is_active > 0))) and vehicle_id = @key";
			name = "s_maint_delete_n_completed_" + tabname.Substring(2) + "_of_vehicle_collected_upto";
			ret += StoredProcedureCreator.CreateDeleteLoopProcedure(sqlCommand, name, pars, tabname, where_general);


			// The driver and vehicle procedures for the remaining tables come from their own
			// creator classes and finish the sequence.
			SpMaintDeleteRemainingTablesDataOfDriverUpto.CreateStoredProcedure(sqlCommand);
			SpMaintDeleteRemainingTablesDataOfVehicleUpto.CreateStoredProcedure(sqlCommand);







		}
	}
}
