/*
 * Posts inventory goods receipts through the DI API for what a production order produced: one
 * receipt for the main product and one covering all by-products with a completed quantity. Each
 * method fills lines and any serial or batch entries on a disposable DI document and sets the
 * header from the job and the booking remark. It then adds the document, passes the result code to
 * BL.HandleIfDIError and returns the new key, or -1 when there is nothing to receive. Standard
 * queries read and update receipt records through a parser registered in the constructor.
 */
using System;
using System.Collections.Generic;
using FennoVia;
using ValdeNia.Parsers;
using ValdeNia.DataObjects;
using BXMWData;
using ValdeNia;

namespace ValdeNia.BusinessObjects {
	public class BOGoodsReceipt {
		private void OnCreated() { }
		public int CreateReceiptForProduct(LWSBOTransaction tr, Job job) {
			// Returns -1 without opening a document when there is no main product or its completed
			// quantity is zero or less.
			if (job.MainProduct == null) {
				return -1;
			}

			if (job.MainProduct.CompletedQuantity <= 0) {
				return -1;
			}
			using (LWDIObject<SAPbobsCOM.Documents> doc = GetDIObject()) {
				// No BaseLine is set here, unlike by-product lines, which each point at their own
				// order line.
				doc.Object.Lines.BaseType = (int)SAPbobsCOM.BoObjectTypes.oProductionOrders;
				doc.Object.Lines.BaseEntry = job.ProductionOrderDocEntry;
				// With serial or batch entries, the line quantity is summed from them instead of
				// taken from CompletedQuantity: each serial adds 1 and each batch adds its
				// quantity, so two serials and a batch of 2.5 give 4.5. If every entry has a
				// quantity of zero or less, the line quantity stays 0.
				doc.Object.Lines.Quantity = 0;
				if (job.MainProduct.SerialBatchNumbers.Count > 0) {
					Boolean isFirst = true;
					foreach (JobSerialBatch serial in job.MainProduct.SerialBatchNumbers) {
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
								doc.Object.Lines.SerialNumbers.InternalSerialNumber = serial.SerialBatchNumber;
								doc.Object.Lines.SerialNumbers.ManufactureDate = job.Date;
								doc.Object.Lines.Quantity = doc.Object.Lines.Quantity + 1;
							} else {
								doc.Object.Lines.BatchNumbers.BatchNumber = serial.SerialBatchNumber;
								doc.Object.Lines.BatchNumbers.Quantity = Convert.ToDouble(serial.Quantity);
								doc.Object.Lines.BatchNumbers.ManufacturingDate = job.Date;
								doc.Object.Lines.Quantity = doc.Object.Lines.Quantity + doc.Object.Lines.BatchNumbers.Quantity;
							}
						}
					}
				} else {
					// Without serial or batch entries, the completed quantity is received as a
					// plain line quantity.
					doc.Object.Lines.Quantity = Convert.ToDouble(job.MainProduct.CompletedQuantity);
				}
				// no Whs because it is 202
				var comment = BL.BookingConfig.Get(tr).Remark;
				if (!String.IsNullOrEmpty(comment)) {
					doc.Object.Comments = BL.Activity.GetCommentText(tr, comment, job);
				}
				doc.Object.DocDate = job.Date;
				doc.Object.UserFields.Fields.Item("U_BXPLnkAct").Value = job.ID;
				doc.Object.UserFields.Fields.Item("U_BXPEmpID").Value = job.EmployeeID;
				BL.HandleIfDIError(doc.Object.Add());
				return Convert.ToInt32(tr.SBOCompany.GetNewObjectKey());
			}
		}

		public int CreateReceiptForByProduct(LWSBOTransaction tr, Job job) {
			// Returns -1 when by-products are null, empty, or none has a positive completed
			// quantity. In the last case the document is created but never added.
			if (job.ByProducts == null) {
				return -1;
			}
			if (job.ByProducts.Count > 0) {
				using (LWDIObject<SAPbobsCOM.Documents> doc = GetDIObject()) {
					var didAdd = false;
					foreach (JobProduct prod in job.ByProducts) {
						if (prod.CompletedQuantity > 0) {
							// A new line is opened only before each by-product after the first one added.
							if (didAdd) {
								doc.Object.Lines.Add();
							}
							didAdd = true;
							doc.Object.Lines.BaseType = (int)SAPbobsCOM.BoObjectTypes.oProductionOrders;
							doc.Object.Lines.BaseEntry = job.ProductionOrderDocEntry;
							doc.Object.Lines.BaseLine = prod.LineNum;
							// Unlike the main product receipt, the line quantity comes from
							// CompletedQuantity, and the serial and batch entries below do not
							// change it.
							doc.Object.Lines.Quantity = Convert.ToDouble(prod.CompletedQuantity);
							if (prod.SerialBatchNumbers.Count > 0) {
								Boolean isFirst = true;
								// Add is called before each positive entry except the first, on
								// the serial or batch collection of that entry, because the line
								// already holds one slot to fill.
								foreach (JobSerialBatch serial in prod.SerialBatchNumbers) {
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
											doc.Object.Lines.SerialNumbers.InternalSerialNumber = serial.SerialBatchNumber;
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
						var comment = BL.BookingConfig.Get(tr).Remark;
						if (!String.IsNullOrEmpty(comment)) {
							doc.Object.Comments = BL.Activity.GetCommentText(tr, comment, job);
						}
						doc.Object.DocDate = job.Date;
						doc.Object.UserFields.Fields.Item("U_BXPLnkAct").Value = job.ID;
						doc.Object.UserFields.Fields.Item("U_BXPEmpID").Value = job.EmployeeID;
						BL.HandleIfDIError(doc.Object.Add());
						return Convert.ToInt32(tr.SBOCompany.GetNewObjectKey());
					}
					return -1;
				}
			}
			return -1;
		}

		#region BL Accessor
		public ValdeNia.BusinessLogic BL { get; set; }
		#endregion
		#region DI Access
		public FennoVia.LWDIObject<SAPbobsCOM.Documents> GetDIObject() {
			return new LWDIObject<SAPbobsCOM.Documents>(BL.SBOCompany, SAPbobsCOM.BoObjectTypes.oInventoryGenEntry); }
		#endregion
		#region CONSTRUCTOR
		public BOGoodsReceipt(ValdeNia.BusinessLogic bl) {
			BL = bl;
			Parser = new ValdeNia.Parsers.ParserGoodsReceipt();
			BL.RegisterParser(Parser);
			OnCreated();}
		#endregion
		#region Parser Accessor
		public ValdeNia.Parsers.ParserGoodsReceipt Parser {get;set;}
		#endregion
		#region Standard queries
		public ValdeNia.DataObjects.DTOGoodsReceipt GetByKey(ILWTransaction tr, int numerator) {
			LWSimpleQueryBuilder<DTOGoodsReceipt> q = Parser.GetNewSimpleQuery();
			q.Where.Equal(Parser.ColumnNumerator,numerator);
			return tr.CreateCommand().ExecuteGet<DTOGoodsReceipt>(q); }
		public List<DTOGoodsReceipt> QueryAll(ILWTransaction tr) {
			return tr.CreateCommand().ExecuteQuery<DTOGoodsReceipt>(Parser.GetNewSimpleQuery()); }
		public int Update(ILWTransaction tr, DTOGoodsReceipt dto) {
			return tr.CreateCommand().ExecuteUpdate<DTOGoodsReceipt>(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnNumerator, dto.Numerator)); }
		#endregion
	}
}
