/*
 * Runs the database configuration program, its form and the database creator's entry point without
 * a reachable server, then checks their exit codes and the connection entry they store. The form
 * tests edit the editor control through private fields, save, and then open a fresh form or read
 * the configuration file back. Reading it back shows the value was persisted, not just held in
 * memory. Console streams and the process exit code are swapped out around each program run and
 * restored in finally blocks. This keeps one run's output or code from leaking into later tests.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using Dradevik.Tplus.CustomConfig;
using GaltaFen.DataContract.Enums;
using TachoPlus.DbConfigLib.Controls;
using TachoPlus.DbConfigLib.Forms;
using Tplus.Server.DbMaintenance;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The database programs without a server: DbConfig's form and its configuration file, DbCreator's
    /// help and its end on a server that is not there, the CLR assembly load's missing file.
    /// </summary>
    [Collection("WinForms")]
    public class DbProgramsTests
    {
        /// <summary>A port nothing listens on, on this machine.</summary>
        private const string NoServer = "Data Source=127.0.0.1,1;Initial Catalog=db_tplus;User ID=tplus;Password=x;Connect Timeout=3";

        /// <summary>
        /// Walks two private fields, from the form to its config control and then to the SQL Server
        /// editor. If either field is renamed, GetField returns null and the test fails with a
        /// NullReferenceException.
        /// </summary>
        private static MssqlConfigControl Editor(DbConfigForm form)
        {
            var control = (DbConfigControl)typeof(DbConfigForm).GetField("dbConfigControl1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            return (MssqlConfigControl)typeof(DbConfigControl).GetField("mssqlConfigControl1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        /// <summary>
        /// Loads the stored connection configuration at the given user level and returns its
        /// current entry.
        /// </summary>
        private static ConnectionStringSettings Connection(ConfigurationUserLevel level)
        {
            return CustomConfig.LoadDbConfigOrLegacy(level, "Connections").CurrentConnection;
        }

        [Fact]
        public void DbConfig_Silent_WritesTheUsersConnectionConfiguration()
        {
            // With throwOnError true, a missing program assembly fails the test here instead of
            // giving null. Main is not public, so it is invoked by reflection with the silent
            // switch.
            var main = Type.GetType("DbConfigMain, DbConfig", true);
            var code = (int)main.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "-silent" } });

            Assert.Equal(0, code);
            Assert.NotNull(Connection(ConfigurationUserLevel.PerUserRoamingAndLocal));
        }

        [Fact]
        public void DbConfigForm_EditedServerIsSavedAndReadBackUnderItsName()
        {
            bool saved = false;
            // The entry's name is read before saving, so it can be compared after the save.
            string name = Connection(ConfigurationUserLevel.None).Name;
            // The callback only flips saved. The later assert proves the form ran it.
            using (var form = new DbConfigForm(null, false, false, () => saved = true))
            {
                Editor(form).Server = "127.0.0.1,1433";
                form.Save();
            }
            // A second, fresh form reads the server back from the stored configuration.
            using (var form = new DbConfigForm(null, false, false, null))
            {
                Assert.Equal("127.0.0.1,1433", Editor(form).Server);
            }

            Assert.True(saved);
            // The whole entry stays, name and provider too.
            var connection = Connection(ConfigurationUserLevel.None);
            Assert.Equal(name, connection.Name);
            Assert.Equal("System.Data.SqlClient", connection.ProviderName);
            // The connection string is parsed rather than compared as text, so key order and
            // spelling do not affect the check.
            Assert.Equal("127.0.0.1,1433", new SqlConnectionStringBuilder(connection.ConnectionString).DataSource);
        }

        [Fact]
        public void DbConfigForm_WindowsLoginKeepsNoUserOrPassword()
        {
            using (var form = new DbConfigForm(null, false, false, null))
            {
                Editor(form).UID = "tplus";
                Editor(form).PWD = "secret";
                Editor(form).IntegratedSecurity = true;
                form.Save();
            }
            // The stored string is captured between the two saves, because the second save
            // overwrites it.
            var builder = new SqlConnectionStringBuilder(Connection(ConfigurationUserLevel.None).ConnectionString);
            using (var form = new DbConfigForm(null, false, false, null))
            {
                Editor(form).IntegratedSecurity = false;
                Editor(form).UID = "tplus";
                form.Save();
            }

            Assert.True(builder.IntegratedSecurity);
            Assert.Equal("", builder.UserID);
            Assert.Equal("", builder.Password);
            Assert.False(new SqlConnectionStringBuilder(Connection(ConfigurationUserLevel.None).ConnectionString).IntegratedSecurity);
        }

        [Fact]
        public void DbCreator_Help_PrintsTheOptionsAndEndsWithZero()
        {
            // Console output is captured so the help text can be searched. The old writer is put
            // back in finally, even if Main throws.
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            int code;
            try
            {
                // global:: selects the MainApp in the global namespace, not one that lookup from
                // this namespace could find first.
                code = global::MainApp.Main(new[] { "-help" });
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Equal(0, code);
            Assert.Contains("-checkAndFixUnsafeAssembly", output.ToString());
            Assert.Contains("-installAddon", output.ToString());
        }

        [Fact]
        public void DbCreator_OnAServerThatIsNotThere_EndsWithItsConnectionCodes()
        {
            var console = Console.Out;
            var error = Console.Error;
            Console.SetOut(new StringWriter());
            Console.SetError(new StringWriter());
            int check, create;
            try
            {
                // There are two runs: the unsafe-assembly check and a plain creation run, both
                // against the refusing port.
                check = global::MainApp.Main(new[] { "-conn:" + NoServer, "-checkAndFixUnsafeAssembly" });
                create = global::MainApp.Main(new[] { "-conn:" + NoServer });
            }
            finally
            {
                Console.SetOut(console);
                Console.SetError(error);
                // The programs may set the process exit code. Resetting it to 0 keeps that code
                // from becoming the test process's own.
                Environment.ExitCode = 0;
            }

            // The connection test: 100 for a client-side error number, 1000 for others (Mono reports
            // a refused connection as number 0); the creation run ends on its exception with 1.
            Assert.Contains(check, new[] { 100, 1000 });
            Assert.Equal(1, create);
        }

        [Fact]
        public void DbReloadAssembly_WithoutTheAssemblyFile_IsFileNotFoundBeforeAnySql()
        {
            // A fresh, empty folder with a 32-digit hex name, so no assembly file can be in it.
            string dir = Path.Combine(Path.GetTempPath(), "tplus_clr_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);

            // The command is created without a connection or text.
            var status = ClrAssemblies.DBReloadAssembly(new SqlCommand(), dir, TplusServerDllVersion.TplusSQLServerDotNet4);

            Assert.Equal(ReloadAssemblyStatus.filenotfound, status);
        }
    }
}
