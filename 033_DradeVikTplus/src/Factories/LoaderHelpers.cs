/*
 * Supplies shared database routines for the loaders: reserving blocks of ids through the
 * SpGetNextId stored procedure, running one statement repeatedly in fixed-size batches until a
 * pass reports fewer rows than the batch size, and disabling or rebuilding the secondary indexes
 * of a single table. The id overloads all reach AllocateIds with a connection, and both batch
 * entry points reach one private routine that awaits or blocks depending on a flag. The index
 * helpers generate ALTER INDEX statements in SQL and hand them to ExecuteStatementResult, which
 * runs them one by one on the caller's command.
 */
namespace DradeVik.Tplus.Factories
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using AsyncBridge;
    using DradeVik.Tplus.StoredProcedures;

    /// <summary>
    /// Loaders helpers
    /// </summary>
    public static partial class LoaderHelpers
    {
        /// <summary>
        /// Allocate ids
        /// </summary>
        /// <param name="table">Allocate id table</param>
        /// <param name="increment">Increment value.</param>
        /// <param name="connectionString">Connection string value.</param>
        /// <returns>ID value.</returns>
        public static long AllocateIds(AllocateIdTable table, long increment, string connectionString)
        {
            // The ToString text of the table value is used as the table name passed to the stored
            // procedure.
            return AllocateIds(table.ToString(), increment, connectionString);
        }

        /// <summary>
        /// Allocate ids
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="increment">Increment value.</param>
        /// <param name="connectionString">Connection string value.</param>
        /// <returns>ID value.</returns>
        public static long AllocateIds(string tableName, long increment, string connectionString)
        {
            using (var conn = new SqlConnection(connectionString))
            {
                conn.Open();
                // The connection is closed when this returns, so the ids are reserved outside any
                // caller transaction.
                return AllocateIds(tableName, increment, conn, null);
            }
        }

        public static void CreateSpGetNextIdIfNotExists(string connectionString)
        {
            using (var sqlCmd = new SqlCommandWrapper(null, connectionString, IsolationLevel.Unspecified))
            {
                SpGetNextId.CreateStoredProcedureIfNotExists(sqlCmd.Command);
            }
        }

        public static long AllocateIds(AllocateIdTable table, long increment, SqlConnection conn, SqlTransaction transaction)
        {
            return AllocateIds(table.ToString(), increment, conn, transaction);
        }

        public static long AllocateIds(string table, long increment, SqlConnection conn, SqlTransaction transaction)
        {
            // The connection is opened only if it is closed, and closing it stays with the caller.
            if (conn.State == ConnectionState.Closed) conn.Open();
            // Zero or negative increments are rejected, after the connection may already have been
            // opened.
            if (increment < 1) throw new ArgumentException(string.Format("Increments < 1 ({0}) are not allowed", increment));
            using (var cmd = conn.CreateCommand())
            {
                cmd.Connection = conn;
                cmd.Transaction = transaction;
                var ret = SpGetNextId.Execute(table, increment, cmd);
                // Converts the value from SpGetNextId into the first id of the block: if Execute
                // returns 110 for an increment of 10, the caller gets 101, and 101 to 110 are the
                // ten ids reserved.
                return ret + 1 - increment;
            }
        }

        /// <summary>
        /// Batch execute non query
        /// </summary>
        internal static int BatchExecuteNonQuery(string sqlStatement, int step, SqlConnection conn, IDbTransaction tran, Action<string> progress = null)
        {
            var result = 0;
            if (conn.State == ConnectionState.Closed) conn.Open();
            using (var bridge = AsyncHelper.Wait)
            {
                // Runs the shared routine with isAsync false, so each pass calls ExecuteNonQuery
                // directly; the callback stores the total in result, which is returned after the
                // bridge is disposed.
                bridge.Run(BatchExecuteNonQuery(sqlStatement, step, conn, tran, progress, false), res => { result = res; });
            }

            return result;
        }

        internal static async Task<int> BatchExecuteNonQueryAsync(string sqlStatement, int step, SqlConnection conn, IDbTransaction tran, Action<string> progress = null)
        {
            if (conn.State == ConnectionState.Closed) conn.Open();
            // Same routine with isAsync true, so each pass awaits ExecuteNonQueryAsync.
            return await BatchExecuteNonQuery(sqlStatement, step, conn, tran, progress, true);
        }

        /// <summary>
        /// Repeats the statement while a pass affects exactly step rows, so the statement itself
        /// must limit each pass to step rows. With step 1000 and passes affecting 1000, 1000 and
        /// 350 rows, three passes run and 2350 is returned. A tran that is not a SqlTransaction
        /// makes the cast below throw.
        /// </summary>
        private static async Task<int> BatchExecuteNonQuery(string sqlStatement, int step, SqlConnection conn, IDbTransaction tran, Action<string> progress = null, bool isAsync = false)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            long elapsed = 0;
            long totalElapsed = 0;

            int totalCount = 0;
            if (conn.State == ConnectionState.Closed) conn.Open();
            using (var sqlc = new SqlCommand(sqlStatement, conn, (SqlTransaction)tran))
            {
                // Each pass may run for up to 2400 seconds.
                sqlc.CommandTimeout = 2400;

                var ret = 0;
                var loops = 0;
                do
                {
                    // The stopwatch is restarted for each pass, so totalElapsed and elapsed add
                    // up per-pass times.
                    sw.Restart();
                    ret = isAsync ? await sqlc.ExecuteNonQueryAsync() : sqlc.ExecuteNonQuery();
                    sw.Stop();
                    totalElapsed += sw.ElapsedMilliseconds;
                    elapsed += sw.ElapsedMilliseconds;
                    totalCount += ret;
                    // Progress reports the running row count roughly once per second of
                    // accumulated execution time, not of wall time between passes.
                    if (elapsed > 1000 && progress != null)
                    {
                        progress(totalCount.ToString());
                        elapsed = 0;
                    }

                    // The check comes after each pass, so the exception follows the 1001st
                    // execution; this method does not undo rows changed by earlier passes.
                    if (++loops > 1000) throw new ApplicationException("Command aborted after 1000 loops: " + sqlStatement);
                } while (ret == step);
            }

            // The rate is whole milliseconds per row, with the zero-row case guarded against
            // division by zero.
            System.Diagnostics.Debug.WriteLine("BatchExecuteNonQuery ms: {0} rows: {1} rate {2}", totalElapsed, totalCount, totalCount == 0 ? 0 : totalElapsed / totalCount);
            return totalCount;
        }

        /// <summary>
        /// Disables every index of the named table except heaps (type 0) and the primary key, and
        /// returns how many ALTER statements ran. Single quotes are doubled so the name stays
        /// inside the N'' literal, and a null name matches no table, which gives 0.
        /// </summary>
        internal static int DisableIndexesOf(string table, SqlCommand cmd)
        {
            var sqlDisable = string.Format(@"
                    select 'ALTER INDEX [' + i.name + '] ON [' + t.name + '] DISABLE' as stm
		                from sys.indexes i 
		                inner join sys.tables t on i.object_id = t.object_id
		                where i.type > 0 and i.is_primary_key = 0
		                and t.name in (N'{0}')
                ;", (table ?? string.Empty).Replace("'", "''"));
            var ret = ExecuteStatementResult(sqlDisable, cmd);
            return ret;
        }

        /// <summary>
        /// Rebuilds the same set of indexes that DisableIndexesOf selects; a rebuild also
        /// re-enables an index that was disabled.
        /// </summary>
        internal static int RebuildIndexesOf(string table, SqlCommand cmd)
        {
            var sqlRebuild = string.Format(@"
                    select 'ALTER INDEX [' + i.name + '] ON [' + t.name + '] REBUILD' as stm
		                from sys.indexes i 
		                inner join sys.tables t on i.object_id = t.object_id
		                where i.type > 0 and i.is_primary_key = 0
		                and t.name in (N'{0}')
                ;", (table ?? string.Empty).Replace("'", "''"));
            var ret = ExecuteStatementResult(sqlRebuild, cmd);
            return ret;
        }

        /// <summary>
        /// Wraps the statement-generating query in a cursor, runs each generated text through
        /// sp_executesql, and returns how many texts ran, read back by ExecuteScalar from the final
        /// select.
        /// </summary>
        private static int ExecuteStatementResult(string sqlStatement, SqlCommand cmd)
        {
            var stmt = string.Format(@"
                declare @cmd nvarchar(240);
                declare @i int;
                set @i = 0;
                DECLARE c CURSOR FORWARD_ONLY FOR {0}
                OPEN c;
                FETCH NEXT FROM c INTO @cmd;
                WHILE @@FETCH_STATUS = 0
                BEGIN
                    set @i = @i+1;
	                EXEC sp_executesql @statement = @cmd;
	                FETCH NEXT FROM c INTO @cmd;
                END
                CLOSE c;
                DEALLOCATE c;
                select @i;
            ", sqlStatement);
            // Parameters left on the reused command are cleared, because this batch declares its
            // own variables and takes no parameters.
            cmd.Parameters.Clear();
            cmd.CommandText = stmt;
            cmd.CommandTimeout = 300;
            var ret = (int)cmd.ExecuteScalar();
            return ret;
        }
    }
}
