/*
 * Generates stored procedures from SQL fragments passed in by callers and installs each with a
 * drop-then-create pair of batches. Loop procedures run a batch command repeatedly until it
 * affects no rows; top-N procedures run it once per call and leave repetition to the caller. Both
 * kinds take @mode and @loop_rows first. The fragments are pasted into the script text rather than
 * passed as parameters, so a parameters string must start with a comma and predicates must refer
 * to the table through the alias t.
 */
using System.Data.SqlClient;

namespace TachoPlus.DbConfigLib.Maintenance
{
    internal static class StoredProcedureCreator
    {
        /// <summary>
        /// Appended after the parameter list, so every generated procedure is created WITH
        /// ENCRYPTION.
        /// </summary>
        private static string Encrypt = "with encryption";

        internal enum LoopMode { None = 0, GetExpected, SendProgress, SingleLoop }
        /// <summary>
        /// Derives a count query and a batched delete over the same table and predicate. ROWLOCK,
        /// READPAST makes each batch skip rows locked by other sessions, so such rows can remain
        /// once a batch deletes nothing and the loop stops.
        /// </summary>
        internal static int CreateDeleteLoopProcedure(SqlCommand sqlCmd, string procedureName, string parameters,
                                    string table, string predicate)
        {
            string getExpected = @"select count(*) from " + table + @" t
                                " + predicate;

            string command = @"delete top(@loop_rows) from t from " + table + @" t WITH(ROWLOCK, READPAST) 
                                " + predicate;

            return CreateLoopProcedure(sqlCmd, procedureName, parameters, getExpected, command);
        }

        /// <summary>
        /// Returns whatever ExecuteNonQuery reports for the CREATE batch, not a row count from the
        /// generated procedure.
        /// </summary>
        internal static int CreateLoopProcedure(SqlCommand sqlCmd, string procedureName, string parameters, 
                                    string expectedCommand, string command, string postCommand = null)
        {
            sqlCmd.CommandText = CreateDropScript(procedureName);
            sqlCmd.ExecuteNonQuery();
            sqlCmd.CommandText = CreateLoopScript(procedureName, parameters, expectedCommand, command, postCommand);
            return sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Builds the same count and delete fragments as CreateDeleteLoopProcedure but wraps them
        /// in a single-batch procedure.
        /// </summary>
        internal static int CreateTopNDeleteProcedure(SqlCommand sqlCmd, string procedureName, string parameters,
                                    string table, string predicate)
        {
            string getExpected = @"select count(*) from " + table + @" t
                                " + predicate;

            string command = @"delete top(@loop_rows) from t from " + table + @" t WITH(ROWLOCK, READPAST) 
                                " + predicate;

            return CreateTopNProcedure(sqlCmd, procedureName, parameters, getExpected, command, null);
        }

        internal static int CreateTopNProcedure(SqlCommand sqlCmd, string procedureName, string parameters,
                                    string expectedCommand, string command, string postCommand)
        {
            sqlCmd.CommandText = CreateDropScript(procedureName);
            sqlCmd.ExecuteNonQuery();
            sqlCmd.CommandText = CreateTopNScript(procedureName, parameters, expectedCommand, command, postCommand);
            return sqlCmd.ExecuteNonQuery();
        }

        /// <summary>
        /// procedureName is inserted both inside an N'' literal and as a bare identifier, so it has
        /// to be a plain name without quotes.
        /// </summary>
        private static string CreateDropScript(string procedureName)
        {
            return @"
                IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'" + procedureName + @"')AND type in (N'P', N'PC'))
	                DROP PROCEDURE " + procedureName;
        }

        private static string CreateLoopScript(string procedureName, string parameters,
                                                    string expectedCommand, string command, string postCommand)
        {
            if (postCommand == null)
            {
                postCommand = "";
            }
            // Trace with @loop_rows 1000 and 2000 matching rows: the batches delete 1000, then
            // 1000, then 0, and 2000 is returned. In SendProgress mode a message is sent before
            // the loop and after each batch, including the zero-row one, in the form
            // name;count;hh:mi:ss:mmm. These go out as severity-0 RAISERROR WITH NOWAIT, so they
            // reach the client at once. @loop_delay is a datetime whose time part sets the pause
            // between batches, for example '00:00:01' for one second. A @loop_rows of 0 deletes
            // nothing and ends after one pass.
            return @"
                CREATE procedure " + procedureName + @" @mode int
                    ,@loop_rows int
                    ,@loop_delay datetime = null -- nvarchar(12) null -- '00:00:00.000'
                            " + parameters + @"
                    " + Encrypt + @"                	
                as
                set xact_abort, nocount on 
                begin try
	                set lock_timeout 600000;
	                declare @return bigint
					set @return = 0
                    if @mode = " + ((int)LoopMode.GetExpected) + @"
                    begin
                        set @return  = (
                            " + expectedCommand + @")
                        return @return
                    end

	                declare @msg nvarchar(255)
					set @return = 0
                    if @mode = " + ((int)LoopMode.SendProgress) + @"
                    begin
	                    set @msg = '" + procedureName + @";' + cast(@return as nvarchar(40)) + ';' + convert(nvarchar(12), getdate(), 114)
	                    RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
                    end

	                declare @rows int
	                set @rows = 1;
	                while @rows > 0
	                begin
		                begin transaction
                            " + command + @"
		                    set @rows = @@ROWCOUNT
                            " + postCommand + @"
		                    set @return = @return + @rows
		                commit transaction
                        if @mode = " + ((int)LoopMode.SingleLoop) + @"
                            return @return
                        if @mode = " + ((int)LoopMode.SendProgress) + @"
                        begin
	                        set @msg = '" + procedureName + @";' + cast(@return as nvarchar(40)) + ';' + convert(nvarchar(12), getdate(), 114)
	                        RAISERROR ('%s', 0, 1, @msg) WITH NOWAIT
                        end
                        if @loop_delay is not null
                            WAITFOR DELAY @loop_delay  
	                end
	                return @return
                end try
                begin catch
	                if @@trancount > 0 rollback transaction
                    " + postCommand + @"
                    exec usp_RethrowError;
                    return -1
                end catch
            ";
        }

        private static string CreateTopNScript(string procedureName, string parameters,
                                            string expectedCommand, string command, string postCommand)
        {
            if (postCommand == null)
            {
                postCommand = "";
            }
            return @"
                CREATE procedure " + procedureName + @" @mode int
                    , @loop_rows int
                        " + parameters + @"
                    " + Encrypt + @"
                as
                set xact_abort, nocount on 
                begin try
	                set lock_timeout 600000;
	                declare @return bigint
					set @return = 0
                    if @mode = " + ((int)LoopMode.GetExpected) + @"
                    begin
                        set @return  = (
                            " + expectedCommand + @")
                        return @return
                    end

                    begin transaction
                        " + command + @"
		                set @return = @@ROWCOUNT
                        " + postCommand + @"
		            commit transaction
                    return @return
                end try
                begin catch
	                if @@trancount > 0 rollback transaction
                    " + postCommand + @"
                    exec usp_RethrowError;
                    return -1
                end catch
            ";

        }
    }
}
