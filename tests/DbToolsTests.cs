/*
 * Tests the database helper's administrator connection builder and its connection attempts, which
 * use a host under the reserved .invalid domain so name lookup fails. They also test the archive
 * extraction when the archiver's files cannot run. The connection tests cap the wait with a
 * three-second Connect Timeout. The extraction test creates only tool files that are absent and
 * deletes only empty ones afterwards, so tools already in the shared temp folder stay as found.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using TachoPlus.DbConfigLib;
using TachoPlus.DbConfigLib._7zip;
using Xunit;

namespace TachoPlus.Tests
{
    public class DbToolsTests
    {
        /// <summary>
        /// A named instance with a SQL login, used as the input that the builder's results are
        /// compared against.
        /// </summary>
        private const string AppConnection = @"Data Source=(local)\TPLUS;Initial Catalog=db_tplus;Integrated Security=False;User ID=tplus;Password=app";

        [Fact]
        public void BuildSaConnection_GoesToMasterOfTheSameServer_AsSaUnlessAnotherAdminIsGiven()
        {
            // The arguments are the connection, the integrated flag, the user and the password. A
            // null user gives "sa" with the given password. A named admin with a null password
            // gets "". In both cases the server stays the same and the catalog becomes master.
            var sa = DbAccessHelper.BuildSaConnection(AppConnection, false, null, "secret");
            var admin = DbAccessHelper.BuildSaConnection(AppConnection, false, "dbadmin", null);

            Assert.Equal(@"(local)\TPLUS", sa.DataSource);
            Assert.Equal("master", sa.InitialCatalog);
            Assert.Equal("sa", sa.UserID);
            Assert.Equal("secret", sa.Password);
            Assert.Equal("dbadmin", admin.UserID);
            Assert.Equal("", admin.Password);
        }

        [Fact]
        public void BuildSaConnection_Integrated_DropsTheSqlLogin()
        {
            // With integrated set to true, the given user and password are discarded and both come
            // back empty.
            var sa = DbAccessHelper.BuildSaConnection(AppConnection, true, "ignored", "ignored");

            Assert.True(sa.IntegratedSecurity);
            Assert.Equal("", sa.UserID);
            Assert.Equal("", sa.Password);
            Assert.Equal("master", sa.InitialCatalog);
        }

        [Fact]
        public void ConnectNoUser_AHostThatDoesNotResolve_IsNoServerWithItsMessage()
        {
            using (var conn = new SqlConnection(@"Data Source=dbhost.invalid\INST2;Initial Catalog=db_tplus;User ID=tplus;Password=x;Connect Timeout=3"))
            {
                // The helper reports failure both as its result and as a non-empty message in the
                // out parameter.
                var result = DbAccessHelper.ConnectNoUser(conn, out string message);

                Assert.Equal(DbAccessHelper.ConnectionResult.NoServer, result);
                Assert.False(string.IsNullOrEmpty(message));
            }
        }

        [Fact]
        public void UnsafeAssemblyCheck_WithoutUserName_OnAHostThatDoesNotResolve_IsFalse()
        {
            var repair = new DbRepair(new SqlConnectionStringBuilder(@"Data Source=dbhost.invalid\INST2;Initial Catalog=db_tplus;User ID=tplus;Password=x;Connect Timeout=3"));

            Assert.False(repair.DoUnsafeAssemblyPermissionCheck());
        }

        [Fact]
        public void AnArchiverThatCannotStartFailsTheExtractionInsteadOfGivingTheFolder()
        {
            // The archiver's files as an earlier run left them, but empty: the archiver cannot start.
            string folder = Path.Combine(Path.GetTempPath(), "TachoplusAddon");
            Directory.CreateDirectory(folder);
            // An empty file is written only where no tool exists yet, so a working copy from an
            // earlier run is not overwritten.
            string[] tools = { "7za.dll", "7za.exe", "7zxa.dll" };
            foreach (string tool in tools)
                if (!File.Exists(Path.Combine(folder, tool))) File.WriteAllBytes(Path.Combine(folder, tool), new byte[0]);
            string archive = Path.Combine(Path.GetTempPath(), "tp-addon-" + Guid.NewGuid().ToString("N") + ".7z");
            // The archive gets a few fixed bytes under a unique name.
            File.WriteAllBytes(archive, new byte[] { 0x37, 0x7A, 0xBC, 0xAF, 0x27, 0x1C });
            try
            {
                // The extraction has to fail with an IOException rather than return a folder.
                Assert.Throws<IOException>(() => SevenZipHelper.UncompressToTempPath(archive));
            }
            finally
            {
                File.Delete(archive);
                foreach (string tool in tools)
                    if (new FileInfo(Path.Combine(folder, tool)).Length == 0) File.Delete(Path.Combine(folder, tool));
            }
        }
    }
}
