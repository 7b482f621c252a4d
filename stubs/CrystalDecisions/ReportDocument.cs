// Plain stand-in for the Crystal Reports engine (a renderer, not rebuilt here). It loads the saved
// layout file and takes the logon, printer, parameters and copies without rendering anything:
// PrintToPrinter writes them as a plain-text print job into the spool folder (environment variable
// CRYSTAL_SPOOL, else "crystal-spool" under the temporary folder); ExportToDisk writes the same text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType { PortableDocFormat }

    public class ConnectionInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public bool IntegratedSecurity { get; set; }
    }

    public class TableLogOnInfo
    {
        public ConnectionInfo ConnectionInfo { get; set; }

        public object Clone() { return new TableLogOnInfo { ConnectionInfo = ConnectionInfo }; }
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
        private string fileName, logon;
        private readonly List<string> parameters = new List<string>();

        public ReportDocument()
        {
            PrintOptions = new PrintOptions();
            Database = new Database();
            Subreports = new Subreports();
        }

        public PrintOptions PrintOptions { get; private set; }
        public Database Database { get; private set; }
        public Subreports Subreports { get; private set; }

        /// <summary>Fails on a missing or empty file, as the engine does on a file it cannot read.</summary>
        public void Load(string filename)
        {
            if (new FileInfo(filename).Length == 0) throw new IOException("Load report failed: " + filename + " is empty");
            fileName = filename;
        }

        public void SetDatabaseLogon(string user, string password, string server, string database)
        {
            logon = user + "@" + server + "/" + database;
        }

        public void SetParameterValue(string name, object val)
        {
            parameters.Add(name + "=" + Convert.ToString(val, System.Globalization.CultureInfo.InvariantCulture));
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            File.WriteAllText(fileName, Job(1));
        }

        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            string spool = Environment.GetEnvironmentVariable("CRYSTAL_SPOOL") ?? Path.Combine(Path.GetTempPath(), "crystal-spool");
            Directory.CreateDirectory(spool);
            File.WriteAllText(Path.Combine(spool, Guid.NewGuid() + ".job"), Job(nCopies));
        }

        public void Close() { fileName = null; }

        private string Job(int copies)
        {
            var job = new StringBuilder();
            job.AppendLine("Report: " + fileName);
            job.AppendLine("Logon: " + logon);
            job.AppendLine("Printer: " + PrintOptions.PrinterName);
            job.AppendLine("Copies: " + copies);
            foreach (string parameter in parameters) job.AppendLine("Parameter: " + parameter);
            return job.ToString();
        }
    }

    public class PrintOptions
    {
        public string PrinterName { get; set; }
    }

    public class Database
    {
        public Tables Tables { get; } = new Tables();
    }

    /// <summary>The stand-in reads no layout, so a report has no tables and no subreports.</summary>
    public class Tables : IEnumerable
    {
        public IEnumerator GetEnumerator() { return new Table[0].GetEnumerator(); }
    }

    public class Subreports : IEnumerable
    {
        public IEnumerator GetEnumerator() { return new ReportDocument[0].GetEnumerator(); }
    }

    public class Table
    {
        public TableLogOnInfo LogOnInfo { get; set; }
        public string Location { get; set; }
        public string Name { get; set; }

        public void ApplyLogOnInfo(TableLogOnInfo logOnInfo) { LogOnInfo = logOnInfo; }
    }
}
