/*
 * Database maintenance over a caller-supplied SqlConnection or SqlCommand. One set of methods
 * queries SQL Server catalog views to produce ready-made ALTER INDEX statements: reorganize for
 * fragmentation between 5 and 30 percent, rebuild above 30 percent, and rebuild for disabled
 * indexes. These are returned as IndexInfo values, and running them is left to the caller. The
 * EnableDisabledTriggers overloads read the generated ALTER TABLE statements first, then run them
 * together as one batch on the same command. The reader is closed before that second call, because
 * the command cannot run again while its reader is open.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;

namespace DradeVik.Tplus.Data
{
    public static class Reindex
    {
        /// <summary>
        /// Yields one "alter table &lt;table&gt; enable trigger &lt;name&gt;" statement per
        /// disabled object-level trigger. object_name(parent_id) is returned without schema or brackets, so it
        /// resolves through the default schema and breaks on names that need quoting.
        /// </summary>
        private const string _enableDisabledTriggersCommand = @"
                SELECT  'alter table ' +  object_name(parent_id) + ' enable trigger ' + name
                FROM sys.triggers where is_disabled = 1 and parent_class = 1
            ";

       
        /// <summary>
        /// Collects every generated statement into a newline-separated batch and runs it with a
        /// single ExecuteNonQuery. Returns 0 without a second round trip when no trigger is
        /// disabled. For ALTER statements ExecuteNonQuery reports -1, so a nonzero result only
        /// tells that the batch ran.
        /// </summary>
        public static int EnableDisabledTriggers(SqlCommand command)
        {
            string enableDisabledTriggersCommand = "";
            command.CommandText = _enableDisabledTriggersCommand;
            using (SqlDataReader reader = command.ExecuteReader())
            {

                while (reader.Read())
                    enableDisabledTriggersCommand = enableDisabledTriggersCommand + reader.GetString(0) + Environment.NewLine;
                reader.Close();
            }
            // Whitespace-only text also counts as nothing to run, so an empty batch is never sent.
            if (string.IsNullOrWhiteSpace(enableDisabledTriggersCommand)) return 0;
            command.CommandText = enableDisabledTriggersCommand;
            return command.ExecuteNonQuery();
        }
        
        /// <summary>
        /// Lists non-heap indexes (type &gt; 0) with more than 10000 pages and fragmentation above
        /// 5 and up to 30 percent, most fragmented first. An index at exactly 30 percent lands here
        /// and not in the rebuild list, so the two lists never overlap.
        /// </summary>
        internal static async Task<List<IndexInfo>> GetReorganizeIndexList(SqlConnection connection, CancellationToken cancellationToken) 
        {

            List<IndexInfo> indexes = new List<IndexInfo>();
            string sql = @"
                SELECT 
	                'ALTER INDEX [' + i.name + '] ON [' + object_schema_name(s.object_id) + '].[' + object_name(s.object_id) + '] REORGANIZE;' as stm,
	                s.avg_fragmentation_in_percent, page_count
	                FROM sys.Dm_db_index_physical_stats(Db_id(),NULL,NULL,NULL,NULL) AS s 
	                INNER JOIN sys.indexes AS i ON s.object_id = i.object_id and s.index_id = i.index_id 
	                where i.type > @type and s.avg_fragmentation_in_percent > @min_frag  and s.avg_fragmentation_in_percent <= @max_frag and page_count > @min_pages
	                order by s.avg_fragmentation_in_percent desc
            ";
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.Parameters.AddWithValue("@type", 0);
                command.Parameters.AddWithValue("@min_frag", 5);
                command.Parameters.AddWithValue("@max_frag", 30);
                command.Parameters.AddWithValue("@min_pages", 10000);

                using (SqlDataReader reader = await command.ExecuteReaderAsync(cancellationToken))
                {
                    while (reader.Read())
                   {
                        // Convert.ToInt32 rounds the float fragmentation to the nearest integer,
                        // for example 12.7 becomes 13.
                        var index = new IndexInfo { Command = reader.GetString(0), Fragementation = Convert.ToInt32(reader.GetValue(1)), Pages = Convert.ToInt32(reader.GetValue(2)) };
                        indexes.Add(index);
                    }
                    reader.Close();
                }
                return indexes;
            }

        }

        /// <summary>
        /// Takes the same shape as the reorganize query but keeps everything above 30 percent with
        /// no upper bound. It also emits REBUILD WITH (ONLINE=OFF) instead of REORGANIZE.
        /// </summary>
        internal static async Task<List<IndexInfo>> GetRebuildIndexList(SqlConnection connection, CancellationToken cancellationToken)
        {

            List<IndexInfo> indexes = new List<IndexInfo>();
            string sql = @"
                SELECT 
	            'ALTER INDEX [' + i.name + '] ON [' + object_schema_name(s.object_id) + '].[' + object_name(s.object_id) + '] REBUILD WITH (ONLINE=OFF);' as stm,
	                s.avg_fragmentation_in_percent, page_count
	                FROM sys.Dm_db_index_physical_stats(Db_id(),NULL,NULL,NULL,NULL) AS s 
	                INNER JOIN sys.indexes AS i ON s.object_id = i.object_id and s.index_id = i.index_id 
	                where i.type > @type and s.avg_fragmentation_in_percent > @min_frag  and page_count > @min_pages
	                order by s.avg_fragmentation_in_percent desc
            ";
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.Parameters.AddWithValue("@type", 0);
                command.Parameters.AddWithValue("@min_frag", 30);
                command.Parameters.AddWithValue("@min_pages", 10000);

                using (SqlDataReader reader = await command.ExecuteReaderAsync(cancellationToken))
                {
                    while (reader.Read())
                    {
                        var index = new IndexInfo { Command = reader.GetString(0), Fragementation = Convert.ToInt32(reader.GetValue(1)), Pages = Convert.ToInt32(reader.GetValue(2)) };
                        indexes.Add(index);
                    }
                    reader.Close();
                }
                return indexes;
            }

        }
        /// <summary>
        /// Reads only sys.indexes, so no fragmentation or page counts are available. Each entry
        /// gets -1 in both fields, which marks it as a disabled index rather than a measured one.
        /// </summary>
        internal static async Task<List<IndexInfo>> GetDisabledIndexList(SqlConnection connection, CancellationToken cancellationToken)
        {

            List<IndexInfo> indexes = new List<IndexInfo>();
            string sql = @"
                SELECT 
	                'ALTER INDEX [' + i.name + '] ON [' + object_schema_name(i.object_id) + '].[' + object_name(i.object_id) + '] REBUILD WITH (ONLINE=OFF);' as stm
                    from sys.indexes i where i.type > @type and i.is_disabled = 1
            ";
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.Parameters.AddWithValue("@type", 0);
                command.Parameters.AddWithValue("@min_frag", 30);
                command.Parameters.AddWithValue("@min_pages", 10000);

                using (SqlDataReader reader = await command.ExecuteReaderAsync(cancellationToken))
                {
                    while (reader.Read())
                    {
                        var index = new IndexInfo
                        {
                            Command = reader.GetString(0),
                            Fragementation = -1,
                            Pages = -1
                            };
                        indexes.Add(index);
                    }
                    reader.Close();
                }
                return indexes;
            }

        }
        /// <summary>
        /// Async counterpart of the SqlCommand overload. It creates and disposes its own command on
        /// the connection and passes the cancellation token to both the read and the execute.
        /// </summary>
        internal static async Task<int> EnableDisabledTriggers(SqlConnection connection, CancellationToken cancellationToken)
        {
            string triggers = "";
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = _enableDisabledTriggersCommand;
                using (SqlDataReader reader = await command.ExecuteReaderAsync(cancellationToken))
                {
                    while (await reader.ReadAsync(cancellationToken))
                        triggers = triggers + reader.GetString(0) + Environment.NewLine;
                    reader.Close();
                }
                if (string.IsNullOrWhiteSpace(triggers)) return 0;
                command.CommandText = triggers;
                return await command.ExecuteNonQueryAsync(cancellationToken);
            }
        }

    }

    /// <summary>
    /// One maintenance statement plus the figures that selected it. Fragementation is a whole
    /// percent, Pages is the page count, and both are -1 for entries from GetDisabledIndexList.
    /// </summary>
    internal struct IndexInfo
    {
        internal string Command;
        internal int Fragementation;
        internal int Pages;
    }

}
