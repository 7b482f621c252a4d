// Stand-in for the SAP Business One DI API (SAPbobsCOM): the company service's blobs and report
// layouts, kept in RDOC of the company database.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SAPbobsCOM
{
    /// <summary>
    /// Imitates the company service with SQL on the company database. Blobs are read and written in
    /// the table, column and key segments named in BlobParams, and a new report layout becomes an
    /// RDOC row.
    /// </summary>
    public enum CompanyServiceDataInterfaces { csBlobParams, csBlob }

    public enum ServiceTypes { ReportLayoutsService, ActivitiesService }

    public enum ReportLayoutsServiceDataInterfaces { rlsdiReportLayout }

    public enum ReportLayoutCategoryEnum { rlcCrystal }

    public class CompanyService : DIObject
    {
        internal CompanyService(CompanyClass company) : base(company) { }

        public object GetDataInterface(CompanyServiceDataInterfaces id)
        {
            if (id == CompanyServiceDataInterfaces.csBlob) return new Blob();
            return new BlobParams();
        }

        public object GetBusinessService(ServiceTypes serviceCode)
        {
            if (serviceCode == ServiceTypes.ActivitiesService) return new ActivitiesService(Company);
            return new ReportLayoutsService(Company);
        }

        /// <summary>Writes the blob of the row that the key segments select to FileName.</summary>
        public void SaveBlobToFile(BlobParams blobParams)
        {
            using (var command = Company.Command("SELECT \"" + blobParams.Field + "\" FROM \"" + blobParams.Table + "\"" + blobParams.Where(), blobParams.KeyValues()))
            {
                object value = command.ExecuteScalar();
                if (value == null) throw new InvalidOperationException("No row in " + blobParams.Table + " for the given key");
                byte[] bytes = value as byte[] ?? (value == DBNull.Value ? new byte[0] : System.Text.Encoding.UTF8.GetBytes(value.ToString()));
                File.WriteAllBytes(blobParams.FileName, bytes);
            }
        }

        /// <summary>Stores the Base64 content into the row that the key segments select.</summary>
        public void SetBlob(BlobParams blobParams, Blob blob)
        {
            var values = new List<object> { Convert.FromBase64String(blob.Content) };
            values.AddRange(blobParams.KeyValues());
            if (Company.Execute("UPDATE \"" + blobParams.Table + "\" SET \"" + blobParams.Field + "\" = ?" + blobParams.Where(), values.ToArray()) == 0)
                throw new InvalidOperationException("No row in " + blobParams.Table + " for the given key");
        }
    }

    public class BlobParams
    {
        public BlobParams() { BlobTableKeySegments = new BlobTableKeySegments(); }

        public string Table { get; set; }
        public string Field { get; set; }
        public string FileName { get; set; }
        public BlobTableKeySegments BlobTableKeySegments { get; private set; }

        internal string Where()
        {
            return " WHERE " + string.Join(" AND ", BlobTableKeySegments.Segments.Select(s => "\"" + s.Name + "\" = ?"));
        }

        internal object[] KeyValues() { return BlobTableKeySegments.Segments.Select(s => (object)s.Value).ToArray(); }
    }

    public class BlobTableKeySegments
    {
        internal List<BlobTableKeySegment> Segments = new List<BlobTableKeySegment>();

        public BlobTableKeySegment Add()
        {
            var segment = new BlobTableKeySegment();
            Segments.Add(segment);
            return segment;
        }
    }

    public class BlobTableKeySegment
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class Blob
    {
        public string Content { get; set; }
    }

    public class ReportLayoutsService : DIObject
    {
        internal ReportLayoutsService(CompanyClass company) : base(company) { }

        public object GetDataInterface(ReportLayoutsServiceDataInterfaces id) { return new ReportLayout(); }

        /// <summary>Adds the RDOC row of the layout under a new code: its type code and a number.</summary>
        public ReportLayoutParams AddReportLayout(ReportLayout layout)
        {
            int number = Convert.ToInt32(Company.Scalar("SELECT COUNT(*) FROM \"RDOC\" WHERE \"TypeCode\" = ?", layout.TypeCode)) + 1;
            string code = layout.TypeCode + number.ToString("D4");
            Company.Execute("INSERT INTO \"RDOC\" (\"DocCode\", \"DocName\", \"TypeCode\", \"Author\") VALUES (?, ?, ?, ?)", code, layout.Name, layout.TypeCode, layout.Author);
            return new ReportLayoutParams { LayoutCode = code };
        }
    }

    public class ReportLayout
    {
        public string Name { get; set; }
        public string TypeCode { get; set; }
        public string Author { get; set; }
        public ReportLayoutCategoryEnum Category { get; set; }
    }

    public class ReportLayoutParams
    {
        public string LayoutCode { get; set; }
    }
}
