/*
 * Builds this version's database schema over one open connection. It first chooses and loads the
 * CLR assembly the server supports. Then it creates functions, tables, views, seed rows,
 * constraints and triggers, in that order. The functions step gets the assembly name chosen at the
 * start, because its scripts bind CLR types and functions to that assembly. If the assembly load
 * reports any status other than allok, the run stops before any schema object is created and
 * returns false. For an unknown error it first tries to grant UNSAFE ASSEMBLY over the second,
 * privileged connection string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.IO;
using Tplus.Server.DbMaintenance;
using GaltaFen.DataContract.Enums;
using DradeVik.Tplus;

namespace TachoPlus.DbConfigLib.DbCreator.Version2._9._10
{
    public class DbObjectCreator
    {
        /// <summary>
        /// Used for the assembly load and every schema step.
        /// </summary>
        private readonly string _connectionString;
        /// <summary>
        /// Opened only to grant UNSAFE ASSEMBLY after an unknown assembly-load error.
        /// </summary>
        private readonly string _connectionStringSa;

        public DbObjectCreator(string connectionString, string connectionStringSa)
		{
            _connectionString = connectionString;
            _connectionStringSa = connectionStringSa;
		}

        /// <summary>
        /// Returns true only when every step ran, and false when the assembly load fails.
        /// Exceptions from the creation steps are not caught here. They leave the objects created
        /// so far in place, and the using block still disposes the connection.
        /// </summary>
        public bool CreateDbOjects()
        {
            using (SqlConnection conn = new SqlConnection(_connectionString))
            {
                conn.Open();
                
                Console.Write("Checking which assembly to load...");
                // The version read from the server decides both the name later handed to the
                // function scripts and which assembly the reload below registers.
                var tplusServerDllVersionSupportedInSqlServer = Tplus.Server.DbMaintenance.ClrAssemblies.GetTplusServerDllVersionSupportedInSqlServer(conn);
                var tplusServerDll2Load = Tplus.Server.DbMaintenance.ClrAssemblies.GetTplusServerDllName(tplusServerDllVersionSupportedInSqlServer, out bool cc);
                Console.WriteLine(tplusServerDll2Load ?? "");

                Console.WriteLine("Create clr assembly and procedures");
                var currentAssemblyFolder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                ReloadAssemblyStatus reloadAssemblyStatus;
                using (var cmd = conn.CreateCommand())
                {
                     // Loads from the running program's folder, so the assembly files must sit
                     // next to the entry executable.
                     reloadAssemblyStatus = Tplus.Server.DbMaintenance.ClrAssemblies.DBReloadAssembly(cmd, currentAssemblyFolder, tplusServerDllVersionSupportedInSqlServer);
                }
                
                if (reloadAssemblyStatus != ReloadAssemblyStatus.allok)
                {
                    // The handler returns false only for filenotfound, so the FAILED line prints
                    // only in that case. The method returns false either way, and the load is not
                    // retried after a permission grant.
                    if (!HandleReloadAssemblyError(reloadAssemblyStatus, conn))
                    {
                        Console.WriteLine("FAILED clr assembly creation, exiting... ");
                    }
                    return false;
                }
                Console.WriteLine("Create functions");
                // Must come after the assembly load, because the type and the CLR-bound function
                // scripts reference the assembly named here.
                Functions.Create(conn, tplusServerDll2Load);

                Console.WriteLine("Create tables");
                Tables.Create(conn);

                Console.WriteLine("Create views");
                Views.Create(conn);

                Console.WriteLine("Insert data rows");
                DataRows.Insert(conn);

                Console.WriteLine("Create constraints");
                Constraints.Create(conn);

                Console.WriteLine("Create triggers");
                Triggers.Create(conn);

                conn.Close();
                Console.WriteLine("Create Done");
            }

            return true;
        }

        /// <summary>
        /// Returns false only for filenotfound, which breaks out of the switch to the final return.
        /// Every other status returns true after any permission attempt, whether that attempt
        /// worked or not.
        /// </summary>
        private bool HandleReloadAssemblyError(ReloadAssemblyStatus assemblyStatus, SqlConnection conn)
        {
            switch (assemblyStatus)
            {
                case ReloadAssemblyStatus.filenotfound:
                    Console.WriteLine("Assembly file not found, Assembly load failed. ");
                    break;
                case ReloadAssemblyStatus.unknownerror:
                    // When no current user can be read, the grant is skipped and the case still
                    // returns true.
                    var currDbUser = DbAccessHelper.GetCurrentDbUserFromConnection(conn, out SqlException ex);
                    if (currDbUser != null)
                    {
                        Console.WriteLine("Trying to give " + currDbUser.Item1 + " UNSAFE ASSEMBLY permission");
                        try
                        {
                            bool givePermResult;
                            using (var sqlConnsa = new SqlConnectionWrapper(_connectionStringSa, IsolationLevel.Unspecified).Connection)
                            {
                                // The grant runs on its own privileged connection, which is
                                // disposed before the result is checked.
                                givePermResult = Tplus.Server.DbMaintenance.ClrAssemblies.GiveUserUnsafeAssemblyPermission(currDbUser.Item1, sqlConnsa, out ex);
                            }
                            if (!givePermResult)
                            {
                                Console.WriteLine(string.Format("Permisson UNSAFE ASSEMBLY to user {0} FAILED", currDbUser.Item1));
                                Console.WriteLine(string.Format("Error: {0}, errorNum: {1}", ex.Message, ex.Number));
                            }
                        }
                        catch (SqlException exp)
                        {
                            // Covers a failure to open the privileged connection as well as a
                            // failed grant, and reports both the same way.
                            ex = exp;
                            Console.WriteLine(string.Format("Permisson UNSAFE ASSEMBLY to user {0} FAILED", currDbUser.Item1));
                            Console.WriteLine(string.Format("Error: {0}, errorNum: {1}", ex.Message, ex.Number));
                        }
                    }
                    return true;
                default:
                    return true;
            }
            return false;
        }
    }
}
