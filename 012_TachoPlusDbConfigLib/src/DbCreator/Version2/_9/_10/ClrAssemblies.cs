/*
 * Loads the server-side CLR assembly into a SQL Server database from DLL bytes that the caller
 * passes as a varbinary parameter. CreateTplusSqlServer replaces any existing assembly of that
 * name. AddTrustedAssembly registers the SHA2_512 hash of those bytes as trusted and creates the
 * assembly only if it is absent.
 */
using System.Data;
using System.Data.SqlClient;

namespace TachoPlus.DbConfigLib.DbCreator.Version2._9._10
{
    internal static class ClrAssemblies
    {
        internal static void CreateTplusSqlServer(SqlConnection sqlConnection, byte[] serverDll)
        {
            using (var command = sqlConnection.CreateCommand())
            {
                // SQL Server refuses this drop while any procedure is still bound to the assembly,
                // so CLR procedures such as s_update_driver_day_saldo must be dropped first.
                command.CommandText =
                @"IF EXISTS(SELECT* FROM sys.assemblies asms WHERE asms.name = N'Tplus.SQLServer')
                    DROP ASSEMBLY[Tplus.SQLServer]
                ";
                command.ExecuteNonQuery();

                command.CommandText =
                    @"
                        CREATE ASSEMBLY [Tplus.SQLServer] FROM @Tplus_SQLServer_dll WITH PERMISSION_SET = SAFE";
                command.Parameters.Add("@Tplus_SQLServer_dll", SqlDbType.VarBinary).Value = serverDll;
                command.ExecuteNonQuery();
            }
        }
        internal static void AddTrustedAssembly(SqlConnection sqlConnection, byte[] serverDll)
        {
            using (var command = sqlConnection.CreateCommand())
            {
                // The hash is computed from the same bytes that get loaded. An existing assembly
                // of that name is kept, not replaced.
                command.CommandText =
                @"
                    DECLARE @clrName nvarchar(4000) = 'Tplus.SQLServer'
                    DECLARE @hash varbinary(64);
                    SELECT @hash = HASHBYTES('SHA2_512', @Tplus_SQLServer_dll);
                    EXEC sys.sp_add_trusted_assembly @hash = @hash, @description = @clrName;

                    IF NOT EXISTS (SELECT * FROM sys.assemblies asms WHERE asms.name = N'Tplus.SQLServer')
                        CREATE ASSEMBLY [Tplus.SQLServer] FROM @Tplus_SQLServer_dll WITH PERMISSION_SET = SAFE

";
                command.Parameters.Add("@Tplus_SQLServer_dll", SqlDbType.VarBinary).Value = serverDll;
                command.ExecuteNonQuery();
            }
        }
    }
}
