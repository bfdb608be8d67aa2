using System;
using System.Data.SqlClient;
using GaltaFen.DataContract.Enums;

namespace Tplus.Server.DbMaintenance
{
    /// <summary>
    /// The install and permission members of the Tplus.SQLServer CLR assembly that the database
    /// tools (012: repair, certificates) use; the version choice is in 033's part of this class.
    /// </summary>
    public static partial class ClrAssemblies
    {
        /// <summary>
        /// CREATE CERTIFICATE ... FROM BINARY, which the certificate upload uses, exists from SQL
        /// Server 2012 (11.0) on.
        /// </summary>
        public static readonly Version MINSQLSERVERSUPPORTEDCERTIFICATE = new Version(11, 0);

        /// <summary>
        /// The build of the Tplus.SQLServer assembly installed in the connection's database, null when
        /// none is installed. A server hosts only the build of its own CLR, so an installed assembly
        /// is the build the server supports.
        /// </summary>
        public static TplusServerDllVersion? GetCurrentInstalledTplusDllInSqlServer(SqlConnection sqlc)
        {
            using (var cmd = new SqlCommand("SELECT count(*) FROM sys.assemblies WHERE name = N'Tplus.SQLServer'", sqlc))
            {
                if ((int)cmd.ExecuteScalar() == 0)
                {
                    return null;
                }
            }
            return GetTplusServerDllVersionSupportedInSqlServer(sqlc);
        }

        /// <summary>
        /// The .NET 4 build runs its work asynchronously (threads), which SQL Server allows only to
        /// assemblies with PERMISSION_SET = UNSAFE; the old CLR 2 build runs as SAFE.
        /// </summary>
        public static bool DoesAssemblyRequiredUnsafePermission(TplusServerDllVersion version)
        {
            return version == TplusServerDllVersion.TplusSQLServerDotNet4;
        }

        /// <summary>
        /// True when the login holds UNSAFE ASSEMBLY (granted, or as a sysadmin).
        /// </summary>
        public static bool UserHasUnsafeAssemblyPermission(string dbUserName, SqlConnection sqlc)
        {
            const string tSql = @"
                IF (IS_SRVROLEMEMBER('sysadmin', @login) = 1)
                    SELECT 1
                ELSE
                    SELECT count(*) FROM sys.server_principals pr
                        INNER JOIN sys.server_permissions pe ON pr.principal_id = pe.grantee_principal_id
                        WHERE pe.permission_name = 'UNSAFE ASSEMBLY' AND pe.state IN ('G', 'W') AND pr.name = @login";
            using (var cmd = new SqlCommand(tSql, sqlc))
            {
                cmd.Parameters.AddWithValue("@login", dbUserName ?? "");
                return (int)cmd.ExecuteScalar() > 0;
            }
        }

        /// <summary>
        /// Grants UNSAFE ASSEMBLY to the login (needs an admin connection). False with ex when the
        /// grant failed.
        /// </summary>
        public static bool GiveUserUnsafeAssemblyPermission(string dbUserName, SqlConnection sqlConnectionSa, out SqlException ex)
        {
            ex = null;
            // Server permissions are granted in master; the USE inside the dynamic batch leaves the
            // connection's database as it is. QUOTENAME builds the identifier on the server.
            const string tSql = @"
                DECLARE @grantSql nvarchar(max) = N'USE [master]; GRANT UNSAFE ASSEMBLY TO ' + QUOTENAME(@login) + N';';
                EXEC (@grantSql);";
            try
            {
                using (var cmd = new SqlCommand(tSql, sqlConnectionSa))
                {
                    cmd.Parameters.AddWithValue("@login", dbUserName ?? "");
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (SqlException e)
            {
                ex = e;
                return false;
            }
        }
    }
}
