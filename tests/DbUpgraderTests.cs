using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GaltaFen.DataContract.Enums;
using GaltaFen.DataContract.Message;
using TachoPlus.DbUpgrader;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The database upgrade (013) and the SQL Server CLR assembly without a server: the order of the
    /// upgrade steps, the upgrade's end without the server assembly, the program's -upgradeDbAndExit on a
    /// server that is not there, and the entry points the database creator registers in the built assembly.
    /// </summary>
    [Collection("WinForms")]
    public class DbUpgraderTests
    {
        /// <summary>A port nothing listens on, on this machine.</summary>
        private const string NoServer = "Data Source=127.0.0.1,1;Initial Catalog=db_tplus;User ID=tplus;Password=x;Connect Timeout=3";

        /// <summary>
        /// Runs DBUpgrade on a connection that is not open from the stored version current: the steps
        /// announce themselves (DbUgraderEvents) before they run, and the first one's SQL ends the run.
        /// Returns the announced messages and the exception the run ended with.
        /// </summary>
        private static List<TachoMessage> Upgrade(Version current, string folder, out Exception ended)
        {
            var messages = new List<TachoMessage>();
            EventHandler<DbUgraderEvents> handler = (sender, e) => messages.Add(e.TachoMsg);
            DbUgraderEvents.evntMsg += handler;
            ended = null;
            try
            {
                var upgradeDb = new UpgradeDb(NoServer);
                upgradeDb.DBUpgrade(new SqlConnection(NoServer), folder, current, UpgradeDb.GetLatestVersionInCode(),
                    new Version(3, 0, 23, 0), TplusServerDllVersion.TplusSQLServerDotNet4);
            }
            catch (Exception ex)
            {
                ended = ex;
            }
            finally
            {
                DbUgraderEvents.evntMsg -= handler;
            }
            return messages;
        }

        [Fact]
        public void UpgradeSteps_RunInTheOrderOfTheirVersions_EveryStepOnce()
        {
            // The steps as the code names them (DBUpdate_major_minor_build), in version order.
            var steps = typeof(UpgradeDb).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(m => m.Name.StartsWith("DBUpdate_"))
                .Select(m => m.Name.Split('_'))
                .Select(p => new Version(int.Parse(p[1]), int.Parse(p[2]), int.Parse(p[3]), 0))
                .OrderBy(v => v)
                .ToList();

            // From each stored version the upgrade starts with the next step, none left out or run twice.
            var from = new Version(3, 1, 0, 0);
            foreach (var step in steps)
            {
                var messages = Upgrade(from, null, out Exception ended);
                Assert.NotNull(ended);
                Assert.Equal(step, messages.First().Version);
                from = step;
            }

            Assert.Equal(116, steps.Count);
            var last = steps.Last();
            Assert.Equal(new Version(last.Major, last.Minor, last.Build, 1), UpgradeDb.GetLatestVersionInCode());
        }

        [Fact]
        public void Upgrade_WithoutTheServerAssemblyInTheFolder_StopsBeforeTheProcedures()
        {
            string folder = Path.Combine(Path.GetTempPath(), "tplus_upgrade_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var latest = UpgradeDb.GetLatestVersionInCode();

            var messages = Upgrade(new Version(latest.Major, latest.Minor, latest.Build, 0), folder, out Exception ended);

            // No step is pending; the assembly reload finds no Tplus.SQLServer.dll and ends the upgrade
            // with its text, before the views and procedures are rebuilt and the version committed.
            Assert.IsType<ApplicationException>(ended);
            Assert.Equal("Server Assembly nicht gefunden", ended.Message);
            Assert.Single(messages);
            Assert.Equal(Step.Start, messages[0].Step);
        }

        [Fact]
        public void UpgradeDbAndExit_OnAServerThatIsNotThere_EndsWithNoDatabase()
        {
            var mainApp = Type.GetType("TachoPlus.MainApp, TachoPlus.Personal", true);
            var upgrade = mainApp.GetMethod("UpgradeDatabase", BindingFlags.NonPublic | BindingFlags.Static);

            var code = Convert.ToInt32(upgrade.Invoke(null, new object[] { NoServer }));

            // NoDatabase (-5): the database check cannot connect.
            Assert.Equal(-5, code);
        }

        [Fact]
        public void ServerAssembly_BesideDbCreator_HasEveryEntryPointTheDatabaseCreatorRegisters()
        {
            string folder = Path.GetDirectoryName(typeof(global::MainApp).Assembly.Location);
            var assembly = Assembly.LoadFile(Path.Combine(folder, "Tplus.SQLServer.dll"));

            // The creator's scripts (DbCreator.Version2._9._10 Functions and Procedures) as it sends them.
            var main = typeof(UpgradeDb).Assembly;
            var functions = (string[])main.GetType("TachoPlus.DbConfigLib.DbCreator.Version2._9._10.Functions", true)
                .GetMethod("GetSqlScripts", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "Tplus.SQLServer" });
            var procedures = (string[])main.GetType("TachoPlus.DbConfigLib.DbCreator.Version2._9._10.Procedures", true)
                .GetField("sqlScripts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var names = Regex.Matches(string.Join("\n", functions.Concat(procedures)), @"EXTERNAL NAME \[([^\]]+)\]\.\[([^\]]+)\](?:\.\[([^\]]+)\])?")
                .Cast<Match>().ToList();

            Assert.NotEmpty(names);
            foreach (var name in names)
            {
                Assert.Equal("Tplus.SQLServer", name.Groups[1].Value);
                var type = assembly.GetType(name.Groups[2].Value, true);
                if (name.Groups[3].Success)
                {
                    Assert.NotNull(type.GetMethod(name.Groups[3].Value, BindingFlags.Public | BindingFlags.Static));
                }
            }
            // SQL Server hosts only these framework assemblies; no project assembly is referenced.
            Assert.All(assembly.GetReferencedAssemblies(), r => Assert.Contains(r.Name, new[] { "mscorlib", "System", "System.Core", "System.Data", "System.Xml", "System.Transactions" }));
        }
    }
}
