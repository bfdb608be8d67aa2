using System.Data.SqlClient;
using TachoPlus.DbConfigLib;
using Xunit;

namespace TachoPlus.Tests
{
    public class DbToolsTests
    {
        private const string AppConnection = @"Data Source=(local)\TPLUS;Initial Catalog=db_tplus;Integrated Security=False;User ID=tplus;Password=app";

        [Fact]
        public void BuildSaConnection_GoesToMasterOfTheSameServer_AsSaUnlessAnotherAdminIsGiven()
        {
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
    }
}
