/*
 * Finds fragmented SQL Server indexes in the current database and reorganizes or rebuilds them one
 * at a time while reporting progress. It also installs and runs a stored procedure that deletes
 * rows up to a given date across many tables. IndexDefragmentation is built through its async
 * factory, which queries index physical stats once and caches the list and size totals.
 * DefragmentIndex then walks that cached list, issuing one ALTER INDEX per entry and updating
 * counters that drive progress and the remaining-time estimate. For the procedure,
 * CreateStoredProcedure has to run before Execute, which calls it on a caller-supplied command and
 * returns its row count.
 */
using System;
using System.Collections.Generic;
using DradeVik.Tplus.Common;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using System.Data.SqlClient;
using System.Data;


namespace TachoPlus.DbConfigLib.Maintenance
{
    /// <summary>
    /// The constructor is private, so instances come from CreateIndexDefragmentation, which loads
    /// the index list before NumberOfIndizesToDefrag or DefragmentIndex can read it.
    /// </summary>
    class IndexDefragmentation
    {
        SqlConnection _connection;

        short _reorganizeRate;
        /// <summary>
        /// Fragmentation percentage at or above which an index is rebuilt instead of reorganized;
        /// with 30, an index at 29% is reorganized and one at 30% is rebuilt.
        /// </summary>
        short _rebuildRate;

        List<IndexInfo> _indexList;
        /// <summary>
        /// Sums over the loaded list; _totalFragmentedKb is the denominator for both progress
        /// reports and the remaining-time estimate.
        /// </summary>
        long _totalIndexKb;
        long _totalFragmentedKb;

        /// <summary>
        /// Whole seconds spent in ALTER INDEX calls during the current DefragmentIndex run.
        /// </summary>
        long _elapsedDuration;
        /// <summary>
        /// Sum of FragKb of the indexes processed so far, estimated from the stats taken at load
        /// time rather than measured afterwards.
        /// </summary>
        long _defragmentedKb;

        class IndexInfo 
        {
            internal string TableName { get; set;}
            internal string IndexName { get; set;}
            internal long SizeKb { get; set; }
            internal short FragPercent { get; set; }
            internal bool IsClusteredIndex { get; set; }
            /// <summary>
            /// Integer arithmetic that multiplies before dividing, so SizeKb 800 with FragPercent
            /// 25 gives 200 instead of losing the percentage to rounding.
            /// </summary>
            internal long FragKb
            { get { return SizeKb * FragPercent / 100; } }
        }

        private IndexDefragmentation(SqlConnection connection, short reorganizeRate = 5, short rebuildRate = 30) 
        {
            _connection = connection;
            _reorganizeRate = reorganizeRate;
            _rebuildRate = rebuildRate;
        }

        /// <summary>
        /// Resets the totals and list, then reads one row per qualifying index. Heaps and LOB_DATA
        /// allocation units are skipped. page_count * 8 turns 8 KB pages into KB, and casting
        /// fragmentation to tinyint matches GetByte. Rows come back smallest first, so
        /// defragmentation proceeds from small to large indexes.
        /// </summary>
        async Task LoadIndexList(short minFragmentation, CancellationToken cancellationToken)
        {
            _totalIndexKb = 0;
            _totalFragmentedKb = 0;
            _indexList = new List<IndexInfo>();

            using(var cmd = _connection.CreateCommand())
            {
                cmd.CommandText = @"
                     SELECT
	                    quotename(object_schema_name(s.object_id)) + '.' + quotename(object_name(s.object_id))  as table_name,
	                    i.name as index_name,
	                    s.page_count * 8 as size_kb,
	                    cast(s.avg_fragmentation_in_percent as tinyint) as frag,
	                    i.type_desc
	                    FROM sys.Dm_db_index_physical_stats(Db_id(),NULL,NULL,NULL,NULL) AS s 
	                    INNER JOIN sys.indexes AS i ON s.object_id = i.object_id and s.index_id = i.index_id

	                    where s.alloc_unit_type_desc != 'LOB_DATA' and i.type_desc != 'HEAP' 
		                    and s.page_count > 10 -- > 80Kb
		                    and s.avg_fragmentation_in_percent >= @minFragmentation
	                    order by s.page_count, s.avg_fragmentation_in_percent
                    ";
                cmd.Parameters.AddWithValue("@minFragmentation", minFragmentation);
                // Allows the stats scan up to 72000 seconds, which is 20 hours.
                cmd.CommandTimeout = 72000;
                using(var reader = await cmd.ExecuteReaderAsync(cancellationToken))
                {
                    while(reader.Read())
                    {
                        var indexInfo = new IndexInfo();
                        indexInfo.TableName = reader.GetString(0);
                        indexInfo.IndexName = reader.GetString(1);
                        indexInfo.SizeKb = reader.GetInt64(2);
                        indexInfo.FragPercent = reader.GetByte(3);
                        // Exact string comparison; any other type description, such as
                        // NONCLUSTERED, yields false.
                        indexInfo.IsClusteredIndex = (reader.GetString(4) == "CLUSTERED");
                        _totalIndexKb += indexInfo.SizeKb;
                        _totalFragmentedKb += indexInfo.FragKb;
                        _indexList.Add(indexInfo);
                    }
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// reorganizeRate doubles as the minimum fragmentation for loading, so with the default 10
        /// an index at 9% never enters the list and is never touched. The load itself cannot be
        /// cancelled.
        /// </summary>
        internal static async Task<IndexDefragmentation> CreateIndexDefragmentation(SqlConnection connection,  short reorganizeRate = 10, short rebuildRate = 30)
        {
            var handler = new IndexDefragmentation(connection, reorganizeRate, rebuildRate);
            await handler.LoadIndexList(reorganizeRate, CancellationToken.None);
            return handler;
        }

        internal int NumberOfIndizesToDefrag
        {
            get
            {
                return _indexList.Count();
            }
        }

        /// <summary>
        /// Reports -1 as remaining time up front, because no estimate exists yet. After each index
        /// it reports the latest estimate, and it reports 0 at the end. Cancellation throws out of
        /// the loop, leaving the counters at the values of the indexes already finished. Returns
        /// the summed FragKb of all processed indexes.
        /// </summary>
        internal async Task<long> DefragmentIndex(ProgressInfo progressInfo, CancellationToken cancellationToken)
        {
            _elapsedDuration = 0;
            _defragmentedKb = 0;

            progressInfo.Report(ProgressMode.DetailProgressByMax, _defragmentedKb, _totalFragmentedKb, -1);

            for(int i=0;i<_indexList.Count();i++)
            {
                var remainingSeconds = await DefragmentIndex(_indexList[i], cancellationToken);
                progressInfo.Report(ProgressMode.DetailProgressByMax, _defragmentedKb, _totalFragmentedKb, remainingSeconds);
            }
            progressInfo.Report(ProgressMode.DetailProgressByMax, _defragmentedKb, _totalFragmentedKb, 0);
            return _defragmentedKb;
        }

        /// <summary>
        /// Runs one ALTER INDEX and returns the estimated seconds left for the rest of the list,
        /// based on the time spent per KB so far.
        /// </summary>
        async Task<int> DefragmentIndex(IndexInfo indexInfo, CancellationToken cancellationToken)
        {
            // Closing brackets are doubled so that index names containing ']' stay inside the bracketed
            // identifier. The table name is already schema-qualified and quoted by QUOTENAME in the
            // loading query.
            var sqlCommand = "ALTER INDEX ["+indexInfo.IndexName.Replace("]", "]]")+"] ON "+indexInfo.TableName+" ";
            // Below _rebuildRate the index is reorganized; at or above it the index is rebuilt.
            if(indexInfo.FragPercent < _rebuildRate)
            {
                sqlCommand += " REORGANIZE;";
            }
            else
            {
                // ONLINE option is not available for LOB Data/Indizes and not available in Express, too
                sqlCommand += " REBUILD WITH (ONLINE=OFF);";
            }
            using(var cmd = _connection.CreateCommand())
            {
                cmd.CommandText = sqlCommand;
                cmd.CommandTimeout = 72000;
                var startTime = DateTime.UtcNow;
                await cmd.ExecuteNonQueryAsync(cancellationToken);
                // The cast truncates each index's duration, so an index that finishes in under one
                // second adds nothing.
                _elapsedDuration += (int)((DateTime.UtcNow - startTime).TotalSeconds);
                _defragmentedKb += indexInfo.FragKb;
            }
            // An estimate is only given once more than 5000 seconds have accumulated; before that
            // it returns 0. For example, 6000 s elapsed with 2000 of 10000 KB done gives 6000 *
            // 8000 / 2000 = 24000 s. The _defragmentedKb > 0 check prevents division by zero.
            if(_defragmentedKb > 0 && _elapsedDuration > 5000)
            {
                return (int)(_elapsedDuration * (_totalFragmentedKb - _defragmentedKb) / _defragmentedKb);
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Holds the T-SQL that drops and creates the cleanup procedure, and runs it through a
    /// caller-supplied SqlCommand.
    /// </summary>
    static class SpMaint90DeleteRemainingTablesDataUpto
    {
        /// <summary>
        /// Drops the procedure only if it exists as type P or PC, so installation can be repeated.
        /// </summary>
        const string SqlDropScript = @"
            IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N's_maint90_delete_remaining_tables_data_upto')AND type in (N'P', N'PC'))
	            DROP PROCEDURE s_maint90_delete_remaining_tables_data_upto
        ";


        const string SqlCreateScript = @"
            CREATE procedure s_maint90_delete_remaining_tables_data_upto
	            @day_date datetime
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
		            IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 't_tachodiscs' and TABLE_SCHEMA = 'tplus')
		            begin
			            DELETE FROM tplus.t_tachodiscs WHERE dend <=  @day_date;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
		            end
		            else IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 't_tachodiscs')
		            begin
			            DELETE FROM t_tachodiscs WHERE  dend <=  @day_date;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
		            end
	            commit transaction	

	            begin transaction	
		            ALTER TABLE t_driver_supplement DISABLE TRIGGER r_driver_supplement_deleted;
		            DELETE FROM t_driver_supplement WHERE date_d <=  @day_date;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
		            ALTER TABLE t_driver_supplement ENABLE TRIGGER r_driver_supplement_deleted;
	            commit transaction	

	            begin transaction	
		            DELETE FROM t_attestations WHERE date_attest <=  @day_date;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

	            begin transaction	
		            DELETE FROM t_driving_licenses_checks where date_creation <=  @day_date;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                -- added rev.2.11.x
	            begin transaction
                    alter table t_timadayexceptions DISABLE TRIGGER r_timadayexceptions_deleted;	
		            DELETE FROM t_timadayexceptions where updated <=  @day_date;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
                    alter table t_timadayexceptions ENABLE TRIGGER r_timadayexceptions_deleted;	
	            commit transaction	

                begin transaction	
		            DELETE FROM t_log where date_log <=  @day_date;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

	            begin transaction	
		            DELETE FROM t_driver_notes where change_date <=  @day_date;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                begin transaction	
		            DELETE FROM t_tariff_history where updated <=  @day_date;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                begin transaction	
		            DELETE FROM t_tima_history where updated <=  @day_date;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                begin transaction	
		            DELETE FROM t_drivers_to_update where updated <=  @day_date;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                begin transaction
                    -- cascades to t_driver speeds
		            DELETE FROM t_driver_speeds_loaded where to_date <=  @day_date;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                begin transaction	
		            DELETE FROM t_vehicle_supplement where date <=  @day_date;
			            set @rows = @@ROWCOUNT
			            set @deleted = @deleted + @rows
	            commit transaction	

                begin transaction	
		            DELETE FROM t_vehicle_supplement WHERE [date] <=  @day_date;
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

        internal static async Task<int> Execute(SqlCommand cmd, DateTime dayDate, CancellationToken cancellationToken)
        {
            cmd.CommandText = "s_maint90_delete_remaining_tables_data_upto";
            cmd.Parameters.Add("@ret", System.Data.SqlDbType.BigInt).Direction = System.Data.ParameterDirection.ReturnValue;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@day_date", dayDate);
            await cmd.ExecuteNonQueryAsync(cancellationToken);
            return (int)cmd.Parameters["@ret"].Value;
        }

        /// <summary>
        /// The drop has to run first because CREATE PROCEDURE fails when the name already exists.
        /// Both steps run synchronously on the given command, which needs an open connection.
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
