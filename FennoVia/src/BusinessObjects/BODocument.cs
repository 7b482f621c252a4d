/*
 * Manages report layouts stored as blobs in the document table and prints them with Crystal
 * Reports. InstalReportIfNotExists looks a layout up by name; if it is absent, it creates one
 * through the report layouts service and writes an embedded resource into its blob column.
 * PrintReport copies a layout's blob to a temporary .rpt file with SaveBlob and loads it. It then
 * points every table of the report and its subreports at the configured database, sets parameters
 * and the printer, and exports, prints or does both.
 */
using System;
using System.Collections.Generic;

using FennoVia;
using FennoVia.Parsers;
using FennoVia.DataObjects;
using SAPbobsCOM;
using BxServiceCommon.Data;
using System.IO;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;


namespace FennoVia.BusinessObjects
{
	public class BODocument
	{
    /// <summary>
    /// Returns false and writes nothing when no row has layoutName as its Code. Otherwise the blob
    /// is addressed by table, binary column and a key segment on the Code column, and
    /// SaveBlobToFile writes it to filePath.
    /// </summary>
    public bool SaveBlob(LWSBOTransaction tr, string filePath, string layoutName)
    {
      using (LWDIObject<CompanyService> slayout = new LWDIObject<CompanyService>(tr.SBOCompany.GetCompanyService()))
      {
        DTODocument layout = GetByKey(tr, layoutName);
        if (layout == null) return false;

        using (LWDIObject<BlobParams> bp = new LWDIObject<BlobParams>(slayout.Object.GetDataInterface(CompanyServiceDataInterfaces.csBlobParams)))
        {
          bp.Object.Table = BL.Document.Parser.Table.Name;
          bp.Object.Field = BL.Document.Parser.ColumnReportBinaryData.Name;
          using (LWDIObject<BlobTableKeySegment> seg = new LWDIObject<BlobTableKeySegment>(bp.Object.BlobTableKeySegments.Add()))
          {
            seg.Object.Name = BL.Document.Parser.ColumnCode.Name;
            seg.Object.Value = layoutName;
            bp.Object.FileName = filePath;
            slayout.Object.SaveBlobToFile(bp.Object);
            return true;
          }
        }
      }
    }

    /// <summary>
    /// Finds the layout by its Name column and returns its Code, or null when no row matches.
    /// </summary>
    public string GetReportLayoutCodeByName(ILWTransaction tr, string name)
    {            
      var command = tr.CreateCommand();
      var q = Parser.GetNewSimpleQuery();
      q.Where.Equal(Parser.ColumnName, name);
      DTODocument layout = command.ExecuteGet(q);      
      if (layout == null) return null;
            
      return layout.Code;
    }

    /// <summary>
    /// Does nothing when a layout with this name already has a non-empty code. Otherwise the layout
    /// is added first, because AddReportLayout generates the code that the blob key segment needs;
    /// the resource bytes are then stored Base64-encoded as the blob content.
    /// </summary>
    public void InstalReportIfNotExists(LWSBOTransaction tr, string resourceName, string reportName)
    {
      string layoutCode = GetReportLayoutCodeByName(tr, reportName);

      if (string.IsNullOrEmpty(layoutCode))
      {
        using (LWDIObject<ReportLayoutsService> service = new LWDIObject<ReportLayoutsService>((ReportLayoutsService)tr.SBOCompany.GetCompanyService().GetBusinessService(ServiceTypes.ReportLayoutsService)))
        {
          using (LWDIObject<ReportLayout> layout = new LWDIObject<ReportLayout>(service.Object.GetDataInterface(ReportLayoutsServiceDataInterfaces.rlsdiReportLayout)))
          {
            layout.Object.Name = reportName;
            layout.Object.TypeCode = "RCRI";
            layout.Object.Author = tr.SBOCompany.UserName;
            layout.Object.Category = ReportLayoutCategoryEnum.rlcCrystal;

            var layoutParams = service.Object.AddReportLayout(layout.Object);
            layoutCode = layoutParams.LayoutCode;

            using (LWDIObject<BlobParams> bp = new LWDIObject<BlobParams>(tr.SBOCompany.GetCompanyService().GetDataInterface(CompanyServiceDataInterfaces.csBlobParams)))
            {
              bp.Object.Table = BL.Document.Parser.Table.Name;
              bp.Object.Field = BL.Document.Parser.ColumnReportBinaryData.Name;
              var seg = bp.Object.BlobTableKeySegments.Add();
              seg.Name = BL.Document.Parser.ColumnCode.Name;
              seg.Value = layoutCode;

              using (LWDIObject<Blob> content = new LWDIObject<Blob>(tr.SBOCompany.GetCompanyService().GetDataInterface(CompanyServiceDataInterfaces.csBlob)))
              {
                var binary = BL.GetEmbeddedResourceBinary(resourceName);
                content.Object.Content = System.Convert.ToBase64String(binary, 0, binary.Length);
                tr.SBOCompany.GetCompanyService().SetBlob(bp.Object, content.Object);
              }
            }
          }
        }
      }
    }


    /// <summary>
    /// layoutCode is the Code key handed to SaveBlob. Each call writes to a new temp file named by
    /// a fresh Guid, so separate prints never reuse a file.
    /// </summary>
    public void PrintReport(LWSBOTransaction tr, string layoutCode, UserPrintingRequest printingRequest, bool print = true, string exportFileName = null)
    {            
      var tempPath = Path.GetTempPath();
      var guid = Guid.NewGuid();
      string outFile = Path.Combine(tempPath, guid.ToString()) + ".rpt";

      SaveBlob(tr, outFile, layoutCode);

      var report = new ReportDocument();
      report.Load(outFile);

      // Only HANA gets the port: ServerName dbhost with ServerPort 30015 gives dbhost:30015,
      // otherwise just dbhost.
      var server = BL.ConnectionParams.ServerName + ((BL.ConnectionParams.IsHana) ? ":" + BL.ConnectionParams.ServerPort : ""); // row database needs some work offset, because server is a ip without port

      report.SetDatabaseLogon(BL.ConnectionParams.DBUser
      , BL.ConnectionParams.DBPassword
      , server
      , BL.ConnectionParams.Database);

      var connectionInfo = new ConnectionInfo();

      connectionInfo.ServerName = server;
      connectionInfo.DatabaseName = BL.ConnectionParams.Database;
      connectionInfo.UserID = BL.ConnectionParams.DBUser;
      connectionInfo.Password = BL.ConnectionParams.DBPassword;
      connectionInfo.IntegratedSecurity = BL.ConnectionParams.IntegratedSecurity;

      ModifyConnectionInfo(report, connectionInfo);

      if (!string.IsNullOrEmpty(printingRequest.PrinterName)) report.PrintOptions.PrinterName = printingRequest.PrinterName;

      // Parameters are deserialized into a dictionary first; two parameters with the same Name
      // make Add throw before any value reaches the report.
      var parms = new Dictionary<string, object>();
      foreach (var parm in printingRequest.PrintParameters) parms.Add(parm.Name, UserQueryNamedParameterUtil.DeserializeValue(parm));

      foreach(var parmKey in parms.Keys)
      {        
        report.SetParameterValue(parmKey, parms[parmKey]);       
      }
     
      // Export runs before printing, so with print false the call only writes a PDF; with both off
      // it only loads and closes the report.
      if (exportFileName != null) report.ExportToDisk(ExportFormatType.PortableDocFormat, exportFileName);
      // Copies comes from the request, pages are collated, and a 0 to 0 page range prints all
      // pages.
      if(print) report.PrintToPrinter(printingRequest.Copies, true, 0, 0);
      report.Close();          
    }

		/// <summary>
		/// Recurses through subreports so every nested report gets the same connection. Each
		/// table's logon info is cloned, given the new ConnectionInfo and applied, and its Location
		/// is reset to the bare table name.
		/// </summary>
		private void ModifyConnectionInfo(ReportDocument report, ConnectionInfo connectionInfo)
		{
			foreach (CrystalDecisions.CrystalReports.Engine.Table table in report.Database.Tables)
			{
				TableLogOnInfo logonInfo = table.LogOnInfo.Clone() as TableLogOnInfo;
				logonInfo.ConnectionInfo = connectionInfo;
				table.ApplyLogOnInfo(logonInfo);
				table.Location = table.Name;
			}

			if (report.Subreports != null)
			{
				foreach (ReportDocument subReport in report.Subreports)
				{
					ModifyConnectionInfo(subReport, connectionInfo);
				}
			}
		}
		private void OnCreated() { }

		public LWBusinessLogic BL { get; set; }
		public FennoVia.Parsers.ParserDocument Parser { get; set; }

		public BODocument(LWBusinessLogic bl)
		{
			BL = bl;
			Parser = new FennoVia.Parsers.ParserDocument();
			BL.RegisterParser(Parser);
			OnCreated();
		}

		public DTODocument GetByKey(ILWTransaction tr, string code)
		{
			var query = Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnCode, code);
			return tr.CreateCommand().ExecuteGet(query);
		}


		public List<DTODocument> QueryAll(ILWTransaction tr)
		{
			return tr.CreateCommand().ExecuteQuery(Parser.GetNewSimpleQuery());
		}

		public int Update(ILWTransaction tr, DTODocument dto)
		{
			return tr.CreateCommand().ExecuteUpdate(Parser, dto,
				new LWWhereBuilder().Equal(Parser.ColumnCode, dto.Code)
			);
		}
	}
}
