/*
 * Manages production orders: simple lookups and updates go through a ParserProductionOrder
 * registered with BusinessLogic. InsertNewMaterialsToProductionOrder appends a job's new materials
 * to an existing order through the DI API. It then sets the visual order of the new lines with
 * updates through BL.ProductionOrderLine, which run after the DI update that writes those lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SAPbobsCOM;
using ValdeNia.DataObjects;
using ValdeNia.Parsers;
using FennoVia;

namespace ValdeNia.BusinessObjects
{
    public class BOProductionOrder
    {
		private void OnCreated() { } // Called at the end of the constructor

        public void InsertNewMaterialsToProductionOrder(LWSBOTransaction tr, BXMWData.Job job)
        {
            if (job.Materials == null)
                return;

            // Where is deferred, so the filter runs again on every enumeration, including both
            // Count() calls. That is why IsNew is cleared only at the end, after the count passed
            // to UpdateVisOrders.
            var materialsToInsert = job.Materials.Where(m => m.IsNew && m.Quantity > 0);
            int visOrder = -1;

            if (materialsToInsert.Count() > 0)
            {
                var prodOrderLine = BL.ProductionOrderLine.GetByKey(tr, job.ProductionOrderDocEntry, job.ProductionOrderLineNum);

                // The job's own order line gives the starting position: its VisualOrder, or 0 if
                // that is null; -1 marks a missing line and skips the visual-order step.
                visOrder = prodOrderLine != null ?
                    prodOrderLine.VisualOrder ?? 0
                    : -1;                

                int nextVisOrder = visOrder;

                List<KeyValuePair<int, int>> lineNum2visOrderList = new List<KeyValuePair<int, int>>();

                using (var prodOrder = GetDIObject())
                {
                    prodOrder.Object.GetByKey(job.ProductionOrderDocEntry);

                    foreach (var material in materialsToInsert)
                    {
                        // Add appends a line and moves the Lines cursor to it, so the following
                        // setters and LineNumber apply to the new line. Quantities are set to zero
                        // and issue is manual, so the material's Quantity is used only to select
                        // it.
                        prodOrder.Object.Lines.Add();
                        prodOrder.Object.Lines.ItemNo = material.ItemCode;
                        prodOrder.Object.Lines.PlannedQuantity = 0;
                        prodOrder.Object.Lines.AdditionalQuantity = 0;
                        prodOrder.Object.Lines.ProductionOrderIssueType = SAPbobsCOM.BoIssueMethod.im_Manual;
                        material.LineNum = prodOrder.Object.Lines.LineNumber;

                        if (!string.IsNullOrEmpty(material.WarehouseCode))
                            prodOrder.Object.Lines.Warehouse = material.WarehouseCode;

                        // Pairs each new line number with consecutive positions from the start:
                        // with visOrder 3 and two materials, the lines get 3 and 4.
                        lineNum2visOrderList.Add(new KeyValuePair<int, int>(material.LineNum, nextVisOrder++));
                    }


                    // A single DI update writes all the new lines, and its result goes through
                    // HandleIfDIError.
                    BL.HandleIfDIError(prodOrder.Object.Update());
                }

                if (visOrder != -1)
                {
                    BL.ProductionOrderLine.UpdateVisOrders(tr, job.ProductionOrderDocEntry, visOrder, materialsToInsert.Count());
                    foreach (var i in lineNum2visOrderList)
                    {
                        BL.ProductionOrderLine.UpdateVisOrder(tr, job.ProductionOrderDocEntry, i.Key, i.Value);
                    }
                }

                // The materials are on the order now, so a second call adds nothing.
                foreach (var material in materialsToInsert.ToList())
                    material.IsNew = false;
            }
        }

        public BusinessLogic BL
        {
            get;
            set;
        }

        public ParserProductionOrder Parser
        {
            get;
            set;
        }

        public LWDIObject<ProductionOrders> GetDIObject()
        {
            return new LWDIObject<ProductionOrders>(BL.SBOCompany, BoObjectTypes.oProductionOrders);
        }
        
        public BOProductionOrder(BusinessLogic bl)
        {
            BL = bl;

            // Parsers
            Parser = new ParserProductionOrder();
            BL.RegisterParser(Parser);

			OnCreated();
        }
        
    
        public DTOProductionOrder GetByKey(ILWTransaction tr, int docEntry)
        {
            var q = Parser.GetNewSimpleQuery();

            q.Where.Equal(Parser.ColumnDocEntry, docEntry);

            return tr.CreateCommand().ExecuteGet(q);
        }
        
        public List<DTOProductionOrder> QueryAll(ILWTransaction tr)
        {
            var q = Parser.GetNewSimpleQuery();

            return tr.CreateCommand().ExecuteQuery(q);
        }

        public int Update(ILWTransaction tr, DTOProductionOrder dto)
        {
            return tr.CreateCommand().ExecuteUpdate(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnDocEntry, dto.DocEntry));
        }

    }
}
