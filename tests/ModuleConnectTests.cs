/*
 * Checks BLDispatcher, initialized from a text list of company entries. The first GetBL for a
 * database connects the module's BusinessLogic and sets the module up there. The test reads the
 * setup back with direct SQL and requires a second GetBL to return the same instance. An inactive
 * entry is refused with the same message as an unknown name.
 */
using System;
using System.Collections.Generic;
using FennoVia;
using ValdeNia;
using Xunit;

namespace Tests
{
    /// <summary>The module's business logic as BLDispatcher connects it.</summary>
    public class ModuleConnectTests
    {
        [Fact]
        public void GetBLConnectsAndSetsUpTheModuleOnce()
        {
            DatabaseEntry entry = CompanyDb.Create("VNSETUP");
            DatabaseEntry inactive = CompanyDb.Create("VNINACTIVE");
            inactive.Active = false;
            // Both databases exist, but VNINACTIVE is marked inactive before the list is turned
            // into text.
            BLDispatcher.Initialize(DatabaseEntry.FromList(new List<DatabaseEntry> { entry, inactive }));

            BusinessLogic bl = BLDispatcher.GetBL("VNSETUP");
            Assert.NotNull(bl.ActivityDescriptors);
            // The setup records version 1114 under the module's name and adds the booking
            // configuration table with one row. It adds at least 30 BXP fields on OCLG and no
            // other fields there. It also creates six queries in a category named after the module
            // and three formatted searches on form 651.
            Assert.Equal(1114L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT \"U_Version\" FROM \"@BXPVERSIONS\" WHERE \"Code\" = ?", CompanyDb.Module)));
            Assert.Equal("BXPMWBOOKCONF", CompanyDb.Sql(entry, "SELECT \"TableName\" FROM \"OUTB\" WHERE \"TableName\" = 'BXPMWBOOKCONF'"));
            Assert.True(Convert.ToInt32(CompanyDb.Sql(entry, "SELECT COUNT(*) FROM \"CUFD\" WHERE \"TableID\" = 'OCLG' AND \"AliasID\" LIKE 'BXP%'")) >= 30);
            Assert.Equal(0L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT COUNT(*) FROM \"CUFD\" WHERE \"TableID\" = 'OCLG' AND \"AliasID\" NOT LIKE 'BXP%'")));
            Assert.Equal(6L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT COUNT(*) FROM \"OUQR\" Q JOIN \"OQCN\" C ON C.\"CategoryId\" = Q.\"QCategory\" WHERE C.\"CatName\" = ? AND Q.\"QName\" LIKE ?", CompanyDb.Module, CompanyDb.Module + "\\_%")));
            Assert.Equal(3L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT COUNT(*) FROM \"CSHS\" S JOIN \"OUQR\" Q ON Q.\"IntrnalKey\" = S.\"QueryId\" WHERE S.\"FormID\" = '651'")));
            Assert.Equal(1L, Convert.ToInt64(CompanyDb.Sql(entry, "SELECT COUNT(*) FROM \"@BXPMWBOOKCONF\"")));

            // The dispatcher hands back the instance it already connected, so a database is not
            // connected and set up a second time.
            Assert.Same(bl, BLDispatcher.GetBL("VNSETUP"));
            Assert.Equal("No entry found in this service for company database VNINACTIVE", Assert.Throws<Exception>(() => BLDispatcher.GetBL("VNINACTIVE")).Message);
            Assert.Equal("No entry found in this service for company database NOSUCHDB", Assert.Throws<Exception>(() => BLDispatcher.GetBL("NOSUCHDB")).Message);
        }
    }
}
