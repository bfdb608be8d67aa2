/*
 * Installs usp_RethrowError, which the maintenance and generated procedures call from their catch
 * blocks to pass the caught error on to the client.
 */
using System.Data.SqlClient;


namespace TachoPlus.DbConfigLib.Maintenance
{
    internal static class UspRethrowError
    {
        private const string SqlDropScript = @"
            IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'usp_RethrowError') AND type in (N'P', N'PC'))
                DROP PROCEDURE usp_RethrowError;
        ";

        /// <summary>
        /// Called outside a catch block, it returns without raising anything. Inside one, it raises
        /// a new error with the original severity and state 1. Because RAISERROR with a message
        /// string raises error 50000, the original number, state, procedure ('-' when there is
        /// none) and line survive only in the message text.
        /// </summary>
        private const string SqlCreateScript = @"
            CREATE PROCEDURE usp_RethrowError AS
                -- Return if there is no error information to retrieve.
                IF ERROR_NUMBER() IS NULL
                    RETURN;

                DECLARE 
                    @ErrorMessage    NVARCHAR(4000),
                    @ErrorNumber     INT,
                    @ErrorSeverity   INT,
                    @ErrorState      INT,
                    @ErrorLine       INT,
                    @ErrorProcedure  NVARCHAR(200);

                -- Assign variables to error-handling functions that 
                -- capture information for RAISERROR.
                SELECT 
                    @ErrorNumber = ERROR_NUMBER(),
                    @ErrorSeverity = ERROR_SEVERITY(),
                    @ErrorState = ERROR_STATE(),
                    @ErrorLine = ERROR_LINE(),
                    @ErrorProcedure = ISNULL(ERROR_PROCEDURE(), '-');

                -- Build the message string that will contain original
                -- error information.
                SELECT @ErrorMessage = 
                    N'Error %d, Level %d, State %d, Procedure %s, Line %d, ' + 
                        'Message: '+ ERROR_MESSAGE();

                -- Raise an error: msg_str parameter of RAISERROR will contain
                -- the original error information.
                RAISERROR 
                    (
                    @ErrorMessage, 
                    @ErrorSeverity, 
                    1,               
                    @ErrorNumber,    -- parameter: original error number.
                    @ErrorSeverity,  -- parameter: original error severity.
                    @ErrorState,     -- parameter: original error state.
                    @ErrorProcedure, -- parameter: original error procedure name.
                    @ErrorLine       -- parameter: original error line number.
                    );
        ";

        /// <summary>
        /// Drops any existing version, then creates it in a separate batch. It has to be in place
        /// before any catch block that calls it runs.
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
