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
    }
}
