using System.Data;
using System.Data.SqlClient;
using System.IO;
using DradeVik.Tplus.Server;
using GaltaFen.DataContract.Enums;

namespace Tplus.Server.DbMaintenance
{
    /// <summary>
    /// Result of loading the Tplus.SQLServer assembly file into the database.
    /// </summary>
    public enum ReloadAssemblyStatus
    {
        allok = 0,
        filenotfound = 1,
        unknownerror = 2,
        /// <summary>The upgrader's name for a missing assembly file.</summary>
        ServerNoAssemblyFoundError = filenotfound,
        /// <summary>The upgrader's name for a refused load, which the tools take for the missing UNSAFE ASSEMBLY permission.</summary>
        DBNotSafeError = unknownerror,
    }

    /// <summary>
    /// Loading the Tplus.SQLServer assembly (the file beside the tools) into the database.
    /// </summary>
    public static partial class ClrAssemblies
    {
        /// <summary>
        /// The assembly's name in the database and of its file (without .dll); both builds carry
        /// it, each for the CLR of its SQL Server. sqlAsync: the build runs work on threads (UNSAFE).
        /// </summary>
        public static string GetTplusServerDllName(TplusServerDllVersion version, out bool sqlAsync)
        {
            sqlAsync = DoesAssemblyRequiredUnsafePermission(version);
            return "Tplus.SQLServer";
        }

        /// <summary>
        /// Loads folder\Tplus.SQLServer.dll into the command's database: the functions, procedures and
        /// types bound to it are dropped, the assembly created when missing, else replaced in place,
        /// and the objects created again over it (040's StoredProcedures, DLL Installation).
        /// </summary>
        public static ReloadAssemblyStatus DBReloadAssembly(SqlCommand cmd, string folder, TplusServerDllVersion version)
        {
            bool sqlAsync;
            var assemblyName = GetTplusServerDllName(version, out sqlAsync);
            var file = Path.Combine(folder ?? "", assemblyName + ".dll");
            if (!File.Exists(file))
            {
                return ReloadAssemblyStatus.filenotfound;
            }

            StoredProcedures.DropProcedures(cmd.Connection, version);
            var permissionSet = sqlAsync ? "UNSAFE" : "SAFE";
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Clear();
            cmd.CommandText = @"
                IF NOT EXISTS (SELECT * FROM sys.assemblies WHERE name = N'Tplus.SQLServer')
                    CREATE ASSEMBLY [Tplus.SQLServer] FROM @dll WITH PERMISSION_SET = " + permissionSet + @"
                ELSE
                    ALTER ASSEMBLY [Tplus.SQLServer] FROM @dll WITH PERMISSION_SET = " + permissionSet + @", UNCHECKED DATA";
            cmd.Parameters.Add("@dll", SqlDbType.VarBinary).Value = File.ReadAllBytes(file);
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                // 6285: the file is the assembly already loaded (same MVID).
                if (ex.Number != 6285)
                {
                    return ReloadAssemblyStatus.unknownerror;
                }
            }
            finally
            {
                cmd.Parameters.Clear();
            }
            StoredProcedures.CreateProcedures(cmd.Connection, assemblyName, version);
            return ReloadAssemblyStatus.allok;
        }
    }
}
