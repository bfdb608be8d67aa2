/*
 * Reserves ids from the counter tables t_<table>_count (one bigint column, e.g. t_events_count.ix_event,
 * t_evntsources_count.ix_eventsource), the counters s_insert_event and s_insert_eventsource count with.
 * s_get_next_id adds the increment to the counter of a table in a serializable transaction and returns
 * the new counter value, the last id of the reserved block (LoaderHelpers.AllocateIds gives the first).
 * CreateStoredProcedureIfNotExists installs the procedure once; Execute runs it.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DradeVik.Tplus.StoredProcedures
{
    internal static class SpGetNextId
    {
        private const string ProcedureName = "s_get_next_id";

        private const string SqlExistsScript = @"
            SELECT COUNT(*) FROM sys.objects WHERE object_id = OBJECT_ID(N's_get_next_id') AND type in (N'P', N'PC')
        ";

        private const string SqlCreateScript = @"
            CREATE PROCEDURE s_get_next_id
            @table sysname,
            @increment bigint = 1,
            @last_id bigint out
            AS
            BEGIN
                SET NOCOUNT ON;
                declare @count_table sysname = @table + N'_count';
                declare @column sysname = (select top 1 name from sys.columns where object_id = OBJECT_ID(@count_table));
                if(@column is null)
                begin
                    raiserror(N'No id counter table %s', 16, 1, @count_table);
                    return;
                end
                declare @sql nvarchar(max) = N'
                    if not exists(select 1 from ' + QUOTENAME(@count_table) + N')
                        insert into ' + QUOTENAME(@count_table) + N' (' + QUOTENAME(@column) + N') values (0);
                    declare @newtop table(id bigint);
                    update ' + QUOTENAME(@count_table) + N' set ' + QUOTENAME(@column) + N' = coalesce(' + QUOTENAME(@column) + N', 0) + @increment
                        output inserted.' + QUOTENAME(@column) + N' into @newtop;
                    set @last_id = (select max(id) from @newtop);';
                set transaction isolation level serializable
                begin transaction
                    exec sp_executesql @sql, N'@increment bigint, @last_id bigint out', @increment = @increment, @last_id = @last_id out;
                commit transaction
            END
        ";

        public static void CreateStoredProcedureIfNotExists(SqlCommand command)
        {
            command.CommandType = CommandType.Text;
            command.CommandText = SqlExistsScript;
            if (Convert.ToInt32(command.ExecuteScalar()) > 0) return;
            command.CommandText = SqlCreateScript;
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Reserves increment ids of table (e.g. "t_events") and returns the last one.
        /// </summary>
        public static long Execute(string table, long increment, SqlCommand command)
        {
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = ProcedureName;
            command.Parameters.Clear();
            command.Parameters.Add("@table", SqlDbType.NVarChar, 128).Value = table;
            command.Parameters.Add("@increment", SqlDbType.BigInt).Value = increment;
            SqlParameter lastId = command.Parameters.Add("@last_id", SqlDbType.BigInt);
            lastId.Direction = ParameterDirection.Output;
            command.ExecuteNonQuery();
            return (long)lastId.Value;
        }
    }
}
