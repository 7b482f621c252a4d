/*
 * Exercises the framework's LWBusinessLogic on freshly created company databases. It covers the
 * database setup on first connect, the two kinds of transaction, the key sequence under
 * concurrency and the licence check. Connect wraps the connect call and lets a test turn off
 * permission to set up. Each test creates its own database, so the tests share no state.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using FennoVia;
using Xunit;

namespace Tests
{
    /// <summary>The framework on a fresh company database through the DI stand-in.</summary>
    public class FrameworkSetupTests
    {
        /// <summary>
        /// With performDatabaseSetup false, a company that still needs setup throws
        /// LWDBSetupRequiredException instead of being set up.
        /// </summary>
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
            // The company language is changed before the first connect. The connect then sets the
            // thread culture from it, de-DE for this value.
            CompanyDb.Sql(entry, "UPDATE \"CINF\" SET \"Language\" = 9");

            LWBusinessLogic bl = Connect(entry);
            Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
            // The setup records framework version 1043 and creates nine user tables. It adds
            // BXPDscp to @BXPLICSET as not mandatory and leaves that table empty.
            Assert.Equal(1043L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT \"U_Version\" FROM \"@BXPVERSIONS\" WHERE \"Code\" = 'Framework'")));
            Assert.Equal(9L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT COUNT(*) FROM \"OUTB\"")));
            Assert.Equal("N", CompanyDb.Sql(entry, "SELECT \"NotNull\" FROM \"CUFD\" WHERE \"TableID\" = '@BXPLICSET' AND \"AliasID\" = 'BXPDscp'"));
            Assert.Equal(0L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT COUNT(*) FROM \"@BXPLICSET\"")));
            bl.Disconnect();

            // The second connect needs no setup: without permission to set up it still connects.
            Connect(entry, setup: false).Disconnect();
            // The table count is still 9, so the second connect created nothing.
            Assert.Equal(9L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT COUNT(*) FROM \"OUTB\"")));
        }

        [Fact]
        public void ConnectWithoutSetupOnANewCompanyAsksForSetup()
        {
            DatabaseEntry entry = CompanyDb.Create("FVNOSETUP");
            Assert.Throws<LWDBSetupRequiredException>(() => Connect(entry, setup: false));
        }

        [Fact]
        public void TransactionsCommitAndRollBackTheirWrites()
        {
            DatabaseEntry entry = CompanyDb.Create("FVTRANS");
            LWBusinessLogic bl = Connect(entry);

            // A rollback in either kind of transaction leaves no row behind, which the next
            // transaction checks before it writes.
            using (LWTransaction tr = bl.StartTransaction()) { bl.ModuleVersion.SetVersion(tr, "Sql", 1); tr.Rollback(); }
            using (LWSBOTransaction tr = bl.StartSBOTransaction()) { bl.ModuleVersion.SetVersion(tr, "DI", 1); tr.Rollback(); }
            using (LWTransaction tr = bl.StartTransaction())
            {
                Assert.Null(bl.ModuleVersion.GetByKey(tr, "Sql"));
                Assert.Null(bl.ModuleVersion.GetByKey(tr, "DI"));
                bl.ModuleVersion.SetVersion(tr, "Sql", 2);
                tr.Commit();
            }
            using (LWSBOTransaction tr = bl.StartSBOTransaction())
            {
                // The SBO transaction overwrites the committed Sql version 2 with 3 and adds DI as
                // 4. A later transaction sees both values.
                bl.ModuleVersion.SetVersion(tr, "Sql", 3);
                bl.ModuleVersion.SetVersion(tr, "DI", 4);
                tr.Commit();
            }
            using (LWSBOTransaction tr = bl.StartSBOTransaction())
            {
                Assert.Equal(3, bl.ModuleVersion.GetByKey(tr, "Sql").Version);
                Assert.Equal(4, bl.ModuleVersion.GetByKey(tr, "DI").Version);
                tr.Commit();
            }
            // Leaving a transaction open is an error: Dispose rolls it back and says so.
            Assert.Throws<Exception>(() => { using (LWTransaction tr = bl.StartTransaction()) bl.ModuleVersion.SetVersion(tr, "Open", 1); });
            // Nothing of the open transaction's write reaches the table.
            Assert.Equal(0L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT COUNT(*) FROM \"@BXPVERSIONS\" WHERE \"Code\" = 'Open'")));
            // Two transactions asking for the next key of one sequence at once get different keys.
            using (LWTransaction tr = bl.StartTransaction()) { bl.KeySequence.GetNextKey(tr, "Seq"); tr.Commit(); }
            using (LWTransaction tr = bl.StartTransaction())
            {
                // This transaction holds key ...1 uncommitted while the task asks for the next
                // key. The one-second sleep lets the task reach GetNextKey before the commit, and
                // the task still ends up with ...2, not a repeat of ...1.
                string key = bl.KeySequence.GetNextKey(tr, "Seq");
                Task<string> other = Task.Run(() => { using (LWTransaction tr2 = bl.StartTransaction()) { string k = bl.KeySequence.GetNextKey(tr2, "Seq"); tr2.Commit(); return k; } });
                Thread.Sleep(1000);
                tr.Commit();
                Assert.Equal("0000000000000002", other.Result);
                Assert.Equal("0000000000000001", key);
            }
            // After Disconnect, every StartSBOTransaction below is expected to throw.
            bl.Disconnect();
            // A transaction that can't start gives its turn back: the next one fails too, not waits.
            for (int i = 0; i < 2; i++)
                Assert.True(Task.Run(() => Assert.ThrowsAny<Exception>(() => bl.StartSBOTransaction())).Wait(10000));
        }

        [Fact]
        public void WithoutAnySignedLicenceAnEmployeeIsRefused()
        {
            DatabaseEntry entry = CompanyDb.Create("FVLICENCE");
            LWBusinessLogic bl = Connect(entry);
            Assert.False(bl.LicensingCheckModuleTagForEmployeeTerminalServer("BXMW-BASIC", "BXMW-SERVER", 7, "127.0.0.1"));
            Assert.Empty(bl.GetLicenses());
            // The general configuration row was made with auto-add on, and still nothing was granted.
            Assert.Equal("Y", CompanyDb.Sql(entry, "SELECT \"U_AAddTer\" FROM \"@BXPMWGENCONF\""));
            // Auto-add is Y in the general configuration, yet @BXPUSRLC stays empty.
            Assert.Equal(0L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT COUNT(*) FROM \"@BXPUSRLC\"")));
            bl.Disconnect();
        }
    }
}
