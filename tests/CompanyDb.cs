/*
 * Gives the tests their company databases and a way to read and write them directly. Create runs
 * the create.sh script found under the repository root for a database name, then returns the
 * DatabaseEntry that points at the new database. Sql opens a new ODBC connection from that entry
 * for every statement, so seeding and checks do not go through the module's own connection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Data.Odbc;
using FennoVia;

namespace Tests
{
    /// <summary>A fresh company database from stubs/companydb, as HANADB on localhost.</summary>
    public static class CompanyDb
    {
        /// <summary>
        /// Walks up from the test binaries' folder until it reaches a folder that holds
        /// stubs/companydb/create.sh.
        /// </summary>
        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "stubs", "companydb", "create.sh"))) dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        public static DatabaseEntry Create(string name)
        {
            // The database name, SQL user and password go to the script as arguments, and FRESH=1
            // is set in its environment. UseShellExecute must be false for EnvironmentVariables to
            // take effect.
            var start = new ProcessStartInfo("bash", Path.Combine(Root, "stubs", "companydb", "create.sh") + " " + name + " b1user b1pass") { UseShellExecute = false };
            start.EnvironmentVariables["FRESH"] = "1";
            using (Process p = Process.Start(start))
            {
                // Blocks until the script ends. Any non-zero exit code fails the calling test and
                // reports that code.
                p.WaitForExit();
                if (p.ExitCode != 0) throw new Exception("create.sh failed: " + p.ExitCode);
            }
            return new DatabaseEntry { DatabaseName = name, CompanyName = "Test company", Server = "localhost", Port = 3306, SAPUsername = "manager", SAPPassword = "manager",
                                       Active = true, SQLUser = "b1user", SQLPassword = "b1pass", Language = "ln_English", SQLVersion = DatabaseVersion.HANADB };
        }

        /// <summary>The module's name, as the business logic gives it.</summary>
        public static readonly string Module = new ValdeNia.BusinessLogic().ModuleName;

        /// <summary>Runs SQL on the company database outside the program (test data and checks),
        /// the values given as its ODBC parameters (?).</summary>
        public static object Sql(DatabaseEntry entry, string sql, params object[] values)
        {
            using (var c = new OdbcConnection(LWConnectionParams.FromDatabaseEntry(entry, "Tests").ConnectionString))
            {
                c.Open();
                using (var command = c.CreateCommand())
                {
                    command.CommandText = sql;
                    // The values bind in order to the ? markers, since ODBC parameters are
                    // positional. ExecuteScalar returns the first column of the first row, which
                    // is all the checks read.
                    foreach (object value in values) command.Parameters.Add(new OdbcParameter { Value = value });
                    return command.ExecuteScalar();
                }
            }
        }
    }
}
