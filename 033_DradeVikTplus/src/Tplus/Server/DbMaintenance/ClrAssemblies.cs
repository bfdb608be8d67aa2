using System;
using System.Data.SqlClient;
using GaltaFen.DataContract.Enums;

namespace Tplus.Server.DbMaintenance
{
    /// <summary>
    /// The Tplus.SQLServer CLR assembly as seen from the client. Only the member the day/saldo
    /// computation (040's ClientAdapter) needs is here; the install and permission members of the
    /// database tools (012, 013, 002) are not.
    /// </summary>
    public static partial class ClrAssemblies
    {
        /// <summary>
        /// The build of the server assembly this SQL Server can host: SQL Server 2012 (major
        /// version 11) and later run the .NET 4 CLR, older ones the CLR 2 build.
        /// </summary>
        public static TplusServerDllVersion GetTplusServerDllVersionSupportedInSqlServer(SqlConnection sqlc)
        {
            using (var cmd = new SqlCommand("SELECT CAST(SERVERPROPERTY('productversion') AS nvarchar(128))", sqlc))
            {
                var version = new Version(Convert.ToString(cmd.ExecuteScalar()));
                return version.Major >= 11 ? TplusServerDllVersion.TplusSQLServerDotNet4 : TplusServerDllVersion.TplusSQLServer;
            }
        }
    }
}
