/*
 * Posts inventory goods issues through the DI API against a production order: one for consumed
 * materials and one for a completed resource quantity. It also reads and updates goods issue
 * records through a registered parser. Both posting methods fill lines on a disposable DI document
 * and set the same header fields from the job and the booking remark. They then add the document,
 * pass the result code to BL.HandleIfDIError and return the new key, or -1 when there is nothing
 * to post.
 */
using System;
using System.Collections.Generic;
using FennoVia;
using ValdeNia.Parsers;
using ValdeNia.DataObjects;
using BXMWData;
using ValdeNia;

namespace ValdeNia.BusinessObjects {
	public class BOGoodsIssue {
		/// <summary>
		/// Column name used as a filter in the update that CreateIssueForResource runs after
		/// posting.
		/// </summary>
		private const string GOODSISSUE__STDCOSTNUM = "StdCostNum";
		private void OnCreated() { }
		public int CreateIssueForMaterials(LWSBOTransaction tr, Job job) {
			// Returns -1 when there are no materials or none has a positive quantity. This scan
			// runs before any DI document is opened, so a document is built only when at least one
			// line will be filled.
			if (job.Materials == null)
				return -1;
			Boolean hasLine = false;
			foreach (JobMaterial mat in job.Materials) {
				if (mat.Quantity > 0) {
					hasLine = true;
					break;
				}
			}
			if (!hasLine)
				return -1;
			using (LWDIObject<SAPbobsCOM.Documents> doc = GetDIObject()) {
				Boolean didAdd = false;
				foreach (JobMaterial mat in job.Materials) {
					if (mat.Quantity > 0) {
						// A new line is opened only before each material after the first one added.
						if (didAdd) {
							doc.Object.Lines.Add();
						}
						didAdd = true;
						doc.Object.Lines.BaseType = (int)SAPbobsCOM.BoObjectTypes.oProductionOrders;
						doc.Object.Lines.BaseEntry = job.ProductionOrderDocEntry;
						doc.Object.Lines.BaseLine = mat.LineNum;
						doc.Object.Lines.Quantity = Convert.ToDouble(mat.Quantity);

						if (!String.IsNullOrEmpty(mat.WarehouseCode)) {
							doc.Object.Lines.WarehouseCode = mat.WarehouseCode; }

						// The document line starts with one serial and one batch slot, so Add is
						// called before each positive entry except the first, on the collection
						// matching that entry. Entries with a quantity of zero or less are
						// skipped.
						if (mat.SerialBatchCount != 0) {
							Boolean isFirst = true;
							foreach (JobSerialBatch serial in mat.SerialBatchNumbers) {
								if (serial.Quantity > 0) {
									if (!isFirst) {
										if (serial.IsSerial)
											doc.Object.Lines.SerialNumbers.Add();
										else
											doc.Object.Lines.BatchNumbers.Add();
									} else {
										isFirst = false;
									}
									if (serial.IsSerial) {
										doc.Object.Lines.SerialNumbers.SystemSerialNumber = serial.SystemSerial;
										doc.Object.Lines.SerialNumbers.ManufactureDate = job.Date;
									} else {
										doc.Object.Lines.BatchNumbers.BatchNumber = serial.SerialBatchNumber;
										doc.Object.Lines.BatchNumbers.Quantity = Convert.ToDouble(serial.Quantity);
										doc.Object.Lines.BatchNumbers.ManufacturingDate = job.Date;
									}
								}
							}
						}
					}
				}
				if (didAdd) {
					// The booking remark is turned into the comment by GetCommentText together
					// with the job. An empty remark leaves Comments unset.
					var comment = BL.BookingConfig.Get(tr).Remark;
					if (!String.IsNullOrEmpty(comment)) {
						doc.Object.Comments = BL.Activity.GetCommentText(tr, comment, job);
					}
					doc.Object.DocDate = job.Date;
					doc.Object.UserFields.Fields.Item("U_BXPLnkAct").Value = job.ID;
					doc.Object.UserFields.Fields.Item("U_BXPEmpID").Value = job.EmployeeID;
					BL.HandleIfDIError(doc.Object.Add());
				}
				return Convert.ToInt32(tr.SBOCompany.GetNewObjectKey());
			}
		}

		public int CreateIssueForResource(LWSBOTransaction tr, Job job) {
			// Posts a single line that issues CompletedResourceQty against the job's production
			// order line. A zero or negative quantity returns -1 without opening a document.
			if (job.CompletedResourceQty <= 0) {
				return -1;
			}
			using (LWDIObject<SAPbobsCOM.Documents> doc = GetDIObject()) {
				doc.Object.Lines.BaseType = (int)SAPbobsCOM.BoObjectTypes.oProductionOrders;
				doc.Object.Lines.BaseEntry = job.ProductionOrderDocEntry;
				doc.Object.Lines.Quantity = Convert.ToDouble(job.CompletedResourceQty);
				doc.Object.Lines.BaseLine = job.ProductionOrderLineNum;

				var comment = BL.BookingConfig.Get(tr).Remark;
				if (!String.IsNullOrEmpty(comment)) {
					doc.Object.Comments = BL.Activity.GetCommentText(tr, comment, job);
				}
				doc.Object.DocDate = job.Date;
				doc.Object.UserFields.Fields.Item("U_BXPLnkAct").Value = job.ID;
				doc.Object.UserFields.Fields.Item("U_BXPEmpID").Value = job.EmployeeID;
				BL.HandleIfDIError(doc.Object.Add());
				// After the add, rows of table IGE22 whose DocEntry, LineNum and StdCostNum are
				// all 0 get their DocEntry set to the new issue key, on the same transaction. A
				// key of 0 or less skips this update.
				var issueEntry = Convert.ToInt32(tr.SBOCompany.GetNewObjectKey());
				if (issueEntry > 0) tr.CreateCommand().ExecuteNonQuery(String.Format(
@"UPDATE {0} SET ""{1}"" = {2} WHERE ""{1}"" = 0 AND ""{3}"" = 0 AND ""{4}"" = 0",
"IGE22", "DocEntry", issueEntry,"LineNum", GOODSISSUE__STDCOSTNUM));
				return issueEntry;
			}
		}
		#region BL Accessor
		public ValdeNia.BusinessLogic BL { get; set; }
		#endregion
		#region DI Access
		public FennoVia.LWDIObject<SAPbobsCOM.Documents> GetDIObject() {
			return new LWDIObject<SAPbobsCOM.Documents>(BL.SBOCompany, SAPbobsCOM.BoObjectTypes.oInventoryGenExit); }
		#endregion
		#region CONSTRUCTOR
		public BOGoodsIssue(ValdeNia.BusinessLogic bl) {
			BL = bl;
			Parser = new ValdeNia.Parsers.ParserGoodsIssue();
			BL.RegisterParser(Parser);
			OnCreated();}
		#endregion
		#region Parser Accessor
		public ValdeNia.Parsers.ParserGoodsIssue Parser {get;set;}
		#endregion
		#region Standard queries
		public ValdeNia.DataObjects.DTOGoodsIssue GetByKey(ILWTransaction tr, int numerator) {
			LWSimpleQueryBuilder<DTOGoodsIssue> q = Parser.GetNewSimpleQuery();
			q.Where.Equal(Parser.ColumnNumerator,numerator);
			return tr.CreateCommand().ExecuteGet<DTOGoodsIssue>(q); }
		public List<DTOGoodsIssue> QueryAll(ILWTransaction tr) {
			return tr.CreateCommand().ExecuteQuery<DTOGoodsIssue>(Parser.GetNewSimpleQuery()); }
		public int Update(ILWTransaction tr, DTOGoodsIssue dto) {
			return tr.CreateCommand().ExecuteUpdate<DTOGoodsIssue>(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnNumerator, dto.Numerator)); }
		#endregion
	}
}
