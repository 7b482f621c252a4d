/*
 * Exercises the web module's API, mostly over HTTP on the loopback interface, and a few
 * controllers called directly. WebHost creates the WEBDB company database, seeds two employees and
 * starts a listener host on a free local port. Send and Get add the database and user headers to
 * every request. Because xUnit builds one WebHost per test class, all tests share that database,
 * so rows one test inserts stay visible to the tests that run after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using FennoVia;
using Xunit;

namespace Tests
{
    /// <summary>The web module in the host stand-in, over HTTP on this machine.</summary>
    public class WebHost : IDisposable
    {
        /// <summary>
        /// Tests also use the entry to insert rows directly with CompanyDb.Sql.
        /// </summary>
        public DatabaseEntry Entry { get; private set; }
        public string Url { get; private set; }
        private readonly ServiceBroker.ListenerHost server;

        public WebHost()
        {
            Entry = CompanyDb.Create("WEBDB");
            // Later tests rely on these rows: worker W8 is Ben, empID 8, in dept 3, and W7 is Anna
            // in dept 2.
            CompanyDb.Sql(Entry, "INSERT INTO \"OHEM\" (\"empID\", \"lastName\", \"firstName\", \"dept\", \"ExtEmpNo\") VALUES (7, 'Smith', 'Anna', 2, 'W7'), (8, 'Jones', 'Ben', 3, 'W8')");
            // Binding to port 0 lets the operating system choose a free port; stopping the
            // listener releases it so the host can bind the same URL.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            // WEBDB is the only database the started module is given.
            server = new ServiceBroker.ListenerHost(Url, ServiceBroker.Program.Start(new List<DatabaseEntry> { Entry }));
        }

        /// <summary>
        /// Passing database as null leaves the BX-Database header out, which the missing-header
        /// test needs. Every request sends user "7", and a JSON body is attached only when one is
        /// supplied.
        /// </summary>
        public HttpResponseMessage Send(HttpMethod method, string path, string json = null, string database = "WEBDB")
        {
            using (var client = new HttpClient())
            {
                var request = new HttpRequestMessage(method, Url + "api/" + path);
                if (database != null) request.Headers.Add("BX-Database", database);
                request.Headers.Add("BX-Username", "7");
                if (json != null) request.Content = new StringContent(json, Encoding.UTF8, "application/json");
                return client.SendAsync(request).Result;
            }
        }

        /// <summary>
        /// The assertion message carries the status and body, so a failure shows the server's
        /// actual reply.
        /// </summary>
        public string Get(string path, HttpStatusCode expected = HttpStatusCode.OK)
        {
            HttpResponseMessage response = Send(HttpMethod.Get, path);
            string body = response.Content.ReadAsStringAsync().Result;
            Assert.True(expected == response.StatusCode, response.StatusCode + ": " + body);
            return body;
        }

        public void Dispose() { server.Dispose(); }
    }

    /// <summary>
    /// The constructor receives the shared WebHost rather than creating one.
    /// </summary>
    public class WebModuleTests : IClassFixture<WebHost>
    {
        private readonly WebHost host;

        public WebModuleTests(WebHost host) { this.host = host; }

        [Fact]
        public void UnlicensedPagesAnswerFromTheCompanyDatabase()
        {
            Assert.Contains("\"CompanyName\":\"Demo company\"", host.Get("BXMWCommon/GetAdminInfo"));
            Assert.Contains("\"SetupBookingsEnabled\":true", host.Get("BXMWCommon/GetConfiguration?configuration=x"));
            string employee = host.Get("BXMWEmployee/GetEmployee?workerID=W8");
            Assert.Contains("\"FirstName\":\"Ben\"", employee);
            Assert.Contains("\"EmpNumber\":8", employee);
            // One field row is bound to CompanyDb.Module through the ? parameter and one to
            // OtherModule; only the first may appear in the customization reply.
            CompanyDb.Sql(host.Entry, "INSERT INTO \"@BXPCUSTFD\" (\"Code\", \"Name\", \"U_BXPMod\", \"U_BXPScr\", \"U_BXPLBL\", \"U_BXPFName\", \"U_BXPFType\", \"U_BXPFDTyp\", \"U_BXPOnExt\", \"U_BXPROnly\", \"U_BXPVis\") " +
                "VALUES ('1', '1', ?, 'Job', 'Shift', 'U_Shift', 8, 0, 'N', 'N', 'Y'), ('2', '2', 'OtherModule', 'Job', 'Other', 'U_Other', 0, 0, 'N', 'N', 'Y')", CompanyDb.Module);
            CompanyDb.Sql(host.Entry, "INSERT INTO \"@BXPCUSTSORTDEF\" (\"Code\", \"Name\", \"U_BXPMod\", \"U_BXPScr\", \"U_BXPInd\", \"U_BXPDes\", \"U_BXPSoM\", \"U_BXPFl1\") " +
                "VALUES ('1', '1', ?, 'Job', 2, 'By date', 'D', 'Date')", CompanyDb.Module);
            string customization = host.Get("BXMWCustomization/Get?sinceDate=2026-01-01&expandFileData=false");
            // The reply is expected to key the module's 'Job' screen as Module_RunningJobs, and to
            // report the U_BXPFType 8 row as FieldType Integer and sort mode 'D' as IsAscending
            // false.
            Assert.Contains("\"" + CompanyDb.Module + "_RunningJobs\"", customization);
            Assert.Contains("\"Label\":\"Shift\"", customization);
            Assert.Contains("\"FieldType\":\"Integer\"", customization);
            Assert.DoesNotContain("U_Other", customization);
            Assert.Contains("\"IsAscending\":false", customization);
        }

        [Fact]
        public void UnauthorizedUserQueriesRunOnlyForTheLoginScreen()
        {
            // The query text has a $[Dept] placeholder; the named parameter Dept=3 selects only
            // Ben, so the single row is W8.
            CompanyDb.Sql(host.Entry, "INSERT INTO \"OUQR\" VALUES (100, 1, 'LoginScreen_Workers', 'SELECT \"ExtEmpNo\" FROM \"OHEM\" WHERE \"dept\" = $[Dept] ORDER BY 1')");
            HttpResponseMessage ok = host.Send(HttpMethod.Post, "BXMWUserQueryUnauthorized/RunQuery", "{\"UserQueryID\":\"LoginScreen_Workers\",\"NamedParameters\":[{\"Name\":\"Dept\",\"Type\":\"Int32\",\"Value\":\"3\"}]}");
            Assert.Contains("\"Rows\":[{\"Values\":[\"W8\"]}]", ok.Content.ReadAsStringAsync().Result);
            // Any other query name, here a module query, is refused with status 500 and a
            // "Forbidden user query" message.
            HttpResponseMessage refused = host.Send(HttpMethod.Post, "BXMWUserQueryUnauthorized/RunQuery", "{\"UserQueryID\":\"" + CompanyDb.Module + "_RunningJobs\",\"NamedParameters\":[]}");
            Assert.Equal(HttpStatusCode.InternalServerError, refused.StatusCode);
            Assert.Contains("Forbidden user query: " + CompanyDb.Module + "_RunningJobs", refused.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void LicensedPagesAreRefusedAndTheDatabaseHeaderIsRequired()
        {
            // Licensed pages answer 403, so Get is told to expect Forbidden.
            Assert.Contains("Access denied", host.Get("BXMWWarehouse/QueryAvailableWarehouses?listForWarehouses=0", HttpStatusCode.Forbidden));
            HttpResponseMessage noDatabase = host.Send(HttpMethod.Get, "BXMWCommon/GetAdminInfo", database: null);
            Assert.Equal(HttpStatusCode.InternalServerError, noDatabase.StatusCode);
            Assert.Contains("RequestContext: DATABASE not specified", noDatabase.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void QuitEndsTheClientsConnectionAndTheCountsComeFromTheLicences()
        {
            // The module and its connection manager refer to each other, so the manager must be
            // set before connections are counted or opened.
            var module = new BXMWWebAPI.BXMWWebAPI();
            var connections = new ServiceBroker.ConnectionManager(module);
            module.SetConnectionManager(connections);
            // With no licences, no connection limits are reported for WEBDB.
            Assert.Empty(module.GetMaxConcurrentConnections("WEBDB"));
            Assert.True(connections.Connect("WEBDB", "token-1", "OPERATOR"));

            // Here the controller is called without HTTP, so the database and access token are set
            // directly as request properties.
            var controller = new BXMWWebAPI.BXMWCommonController(new ValdeNia.BLDispatcher(), module) { Request = new HttpRequestMessage() };
            controller.Request.Properties["BX_DATABASE"] = "WEBDB";
            controller.Request.Properties["BX_ACCESSTOKEN"] = "token-1";
            // The first Quit ends token-1's connection and returns true; the second finds none
            // left and returns false.
            Assert.True(controller.Quit(null));
            Assert.False(controller.Quit(null));
        }

        [Fact]
        public void PrintingALayoutSpoolsAJobAndAnUnknownLayoutFails()
        {
            CompanyDb.Sql(host.Entry, "INSERT INTO \"RDOC\" (\"DocCode\", \"DocName\", \"TypeCode\", \"Template\") VALUES ('RCRI0001', 'Job card', 'RCRI', 'layout-bytes')");
            // A Guid makes the spool folder unique, and CRYSTAL_SPOOL directs print jobs into it.
            string spool = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "spool-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("CRYSTAL_SPOOL", spool);
            var controller = new BXMWWebAPI.BXMWUserPrintingController(new ValdeNia.BLDispatcher(), new BXMWWebAPI.BXMWWebAPI()) { Request = new HttpRequestMessage() };
            controller.Request.Properties["BX_DATABASE"] = "WEBDB";
            var request = new BxServiceCommon.Data.UserPrintingRequest { LayoutName = "RCRI0001", PrinterName = "Floor printer", Copies = 2, PrintParameters = {
                new BxServiceCommon.Data.UserQueryNamedParameter { Name = "DocKey@", Type = "Int32", Value = "1001" },
                new BxServiceCommon.Data.UserQueryNamedParameter { Name = "Operator", Value = "Anna" } } };

            controller.Print(request);
            // Single fails unless exactly one job file was written.
            string job = System.IO.File.ReadAllText(System.IO.Directory.GetFiles(spool).Single());
            // The job's first line is "Report: " followed by the path of the layout file, which
            // holds the RDOC template text.
            string layoutFile = job.Split('\n')[0].Substring("Report: ".Length).Trim();
            Assert.Equal("layout-bytes", System.IO.File.ReadAllText(layoutFile));
            Assert.Contains("Logon: b1user@localhost:3306/WEBDB", job);
            Assert.Contains("Printer: Floor printer", job);
            Assert.Contains("Copies: 2", job);
            Assert.Contains("Parameter: DocKey@=1001", job);
            Assert.Contains("Parameter: Operator=Anna", job);

            // An unknown layout raises FileNotFoundException and adds no second job to the spool
            // folder.
            request.LayoutName = "NOSUCH";
            Assert.Throws<System.IO.FileNotFoundException>(() => controller.Print(request));
            Assert.Single(System.IO.Directory.GetFiles(spool));
        }
    }
}
