/*
 * Checks how a list of DatabaseEntry objects turns into text and back, and how LWConnectionParams
 * builds a connection from one entry for HANA and for SQL Server. The Entry helper fixes every
 * field except server, database version and language. Each test therefore shows only the effect of
 * those three.
 */
using System;
using System.Collections.Generic;
using FennoVia;
using Xunit;

namespace Tests
{
    /// <summary>Company entries as the host hands them on, and the connection they give.</summary>
    public class ConnectionParamsTests
    {
        private static DatabaseEntry Entry(string server, string version, string language = "ln_English")
        {
            return new DatabaseEntry { DatabaseName = "SBODEMO", CompanyName = "Demo", Server = server, Port = 30015, SAPUsername = "manager", SAPPassword = "p1",
                                       Active = true, SQLUser = "sqluser", SQLPassword = "p2", Language = language, SQLVersion = version };
        }

        [Fact]
        public void DatabaseEntriesRoundTripThroughTheirText()
        {
            // Two entries go in and two come out. ToString gives "CompanyName [DatabaseName]", and
            // port, version and Active survive the round trip. A Databases element with no entries
            // is rejected with InvalidOperationException.
            string text = DatabaseEntry.FromList(new List<DatabaseEntry> { Entry("hana1", "HANADB"), Entry("sql1", "MSSQL 2012") });
            List<DatabaseEntry> back = DatabaseEntry.ToList(text);
            Assert.Equal(2, back.Count);
            Assert.Equal("Demo [SBODEMO]", back[0].ToString());
            Assert.Equal(30015, back[1].Port);
            Assert.Equal("MSSQL 2012", back[1].SQLVersion);
            Assert.True(back[0].Active);
            Assert.ThrowsAny<InvalidOperationException>(() => DatabaseEntry.ToList("<Databases/>"));
        }

        [Fact]
        public void HanaEntryGivesAnOdbcConnectionString()
        {
            // The server "tenant1@hana1" is split at the @. The part after it becomes ServerNode
            // together with the port, the part before it becomes DATABASENAME, and the company
            // database goes in as CS.
            LWConnectionParams p = LWConnectionParams.FromDatabaseEntry(Entry("tenant1@hana1", "HANADB", "ln_German"), "App");
            Assert.True(p.IsHana);
            Assert.Equal(SAPbobsCOM.BoSuppLangs.ln_German, p.Language);
            Assert.False(p.IntegratedSecurity);
            Assert.Equal("Driver={HDBODBC};ServerNode=hana1:30015;UID=sqluser;PWD=p2;CS=SBODEMO;DATABASENAME=tenant1;", p.ConnectionString);
        }

        [Fact]
        public void SqlServerEntryGivesASqlClientConnectionString()
        {
            // A version text such as "MSSQL 2008" selects the matching server type. The language
            // name is parsed as well, so an unknown one like "Klingon" throws ArgumentException,
            // whatever the version.
            LWConnectionParams p = LWConnectionParams.FromDatabaseEntry(Entry("sql1", "MSSQL 2008"), "App");
            Assert.False(p.IsHana);
            Assert.Equal(SAPbobsCOM.BoDataServerTypes.dst_MSSQL2008, p.ServerType);
            Assert.Contains("Initial Catalog=SBODEMO", p.ConnectionString);
            Assert.Contains("User ID=sqluser", p.ConnectionString);
            Assert.Throws<ArgumentException>(() => LWConnectionParams.FromDatabaseEntry(Entry("sql1", "HANADB", "Klingon"), "App"));
        }
    }
}
