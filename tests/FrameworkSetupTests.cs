using System;
using System.Threading;
using FennoVia;
using Xunit;

namespace Tests
{
    /// <summary>The framework on a fresh company database through the DI stand-in.</summary>
    public class FrameworkSetupTests
    {
        private static LWBusinessLogic Connect(DatabaseEntry entry, bool setup = true)
        {
            var bl = new LWBusinessLogic();
            bl.Connect(LWConnectionParams.FromDatabaseEntry(entry, "Tests"), performDatabaseSetup: setup);
            return bl;
        }

        [Fact]
        public void FirstConnectSetsUpTheCompanyAndTheSecondFindsIt()
        {
            DatabaseEntry entry = CompanyDb.Create("FVSETUP");
            CompanyDb.Sql(entry, "UPDATE \"CINF\" SET \"Language\" = 9");

            LWBusinessLogic bl = Connect(entry);
            Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
            Assert.Equal(1043L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT \"U_Version\" FROM \"@BXPVERSIONS\" WHERE \"Code\" = 'Framework'")));
            Assert.Equal(9L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT COUNT(*) FROM \"OUTB\"")));
            Assert.Equal("N", CompanyDb.Sql(entry, "SELECT \"NotNull\" FROM \"CUFD\" WHERE \"TableID\" = '@BXPLICSET' AND \"AliasID\" = 'BXPDscp'"));
            Assert.Equal(0L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT COUNT(*) FROM \"@BXPLICSET\"")));
            bl.Disconnect();

            // The second connect needs no setup: without permission to set up it still connects.
            Connect(entry, setup: false).Disconnect();
            Assert.Equal(9L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT COUNT(*) FROM \"OUTB\"")));
        }

        [Fact]
        public void ConnectWithoutSetupOnANewCompanyAsksForSetup()
        {
            DatabaseEntry entry = CompanyDb.Create("FVNOSETUP");
            Assert.Throws<LWDBSetupRequiredException>(() => Connect(entry, setup: false));
        }
    }
}
