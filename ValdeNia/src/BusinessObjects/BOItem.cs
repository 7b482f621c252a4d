/*
 * Reads and updates item master rows through a ParserItem that the constructor creates and
 * registers with the shared BusinessLogic. BusinessLogic also supplies the parsers of the joined
 * tables and the company connection for DI objects. Each query method builds its query from a
 * parser, runs it on a command created from the caller's transaction and returns DTOItem results.
 */
using System.Collections.Generic;

using SAPbobsCOM;
using ValdeNia.DataObjects;
using ValdeNia.Parsers;
using FennoVia;

namespace ValdeNia.BusinessObjects
{
    public class BOItem
    {
		private void OnCreated() { } // Called at the end of the constructor

        /// <summary>
        /// Fixed assets in Production order line
        /// </summary>
        public List<DTOItem> QueryFixedAssetsForResource(ILWTransaction tr, int docEntry, int lineNum)
        {
            var q = new LWComplexQueryBuilder<DTOItem>(Parser);
            // Two inner joins chain item to resource to order line. The first matches a
            // fixed-asset row on the item code, and the second matches the order line whose item
            // code is that row's internal resource ID. The result is the items registered as fixed
            // assets of the resource on the chosen line, and the empty column arrays add no joined
            // columns to the DTOs.
            q.AddTable(BL.ResourcesFixedAsset.Parser, LWParserJoinType.Inner, new LWColumn[0], null, new LWJoinExpression(BL.ResourcesFixedAsset.Parser.ColumnItemCode, Parser.ColumnItemCode));
            q.AddTable(BL.ProductionOrderLine.Parser, LWParserJoinType.Inner, new LWColumn[0], null, new LWJoinExpression(BL.ProductionOrderLine.Parser.ColumnItemCode, BL.ResourcesFixedAsset.Parser.ColumnInternalResourceID));

            q.Where.Equal(BL.ProductionOrderLine.Parser.ColumnLineNum, lineNum)
                .Equal(BL.ProductionOrderLine.Parser.ColumnDocEntry, docEntry);


            return tr.CreateCommand().ExecuteQuery(q);
        }

        public List<DTOItem> QueryAvailableItemsInWarehouse(ILWTransaction tr, string whCode)
        {
            var q = new LWComplexQueryBuilder<DTOItem>(Parser);
            // Joins the per-warehouse rows on item code and adds their in-stock column; the where
            // clause filters only by warehouse, so every item with a row for whCode is returned.
            q.AddTable(BL.ItemsWarehouse.Parser, LWParserJoinType.Inner, new LWColumn[] { BL.ItemsWarehouse.Parser.ColumnInStock }, null, new LWJoinExpression(BL.ItemsWarehouse.Parser.ColumnItemNo, Parser.ColumnItemCode));
            q.Where.Equal(BL.ItemsWarehouse.Parser.ColumnWarehouseCode, whCode);

            return tr.CreateCommand().ExecuteQuery(Parser, q.Text);
        }

        public DTOItem GetByBarcode(ILWTransaction tr, string barCode)
        {
            var q = new LWComplexQueryBuilder<DTOItem>(Parser);
            // The barcode table's item number is matched to the item code, and ExecuteGet returns
            // a single DTOItem for the given barcode code.
            q.AddTable(BL.BarCodeMasterData.Parser, LWParserJoinType.Inner, new LWColumn[] { BL.BarCodeMasterData.Parser.ColumnItemNo }, null, new LWJoinExpression(BL.BarCodeMasterData.Parser.ColumnItemNo, Parser.ColumnItemCode));
            q.Where.Equal(BL.BarCodeMasterData.Parser.ColumnBarCodeCode, barCode);

            return tr.CreateCommand().ExecuteGet(q);
        }

        public BusinessLogic BL
        {
            get;
            set;
        }

        public ParserItem Parser
        {
            get;
            set;
        }

        public LWDIObject<Items> GetDIObject()
        {
            return new LWDIObject<Items>(BL.SBOCompany, BoObjectTypes.oItems);
        }
        
        public BOItem(BusinessLogic bl)
        {
            BL = bl;

            // Parsers
            Parser = new ParserItem();
            BL.RegisterParser(Parser);

			OnCreated();
        }
        
    
        public DTOItem GetByKey(ILWTransaction tr, string itemCode)
        {
            var q = Parser.GetNewSimpleQuery();

            q.Where.Equal(Parser.ColumnItemCode, itemCode);

            return tr.CreateCommand().ExecuteGet(q);
        }
        
        public List<DTOItem> QueryAll(ILWTransaction tr)
        {
            var q = Parser.GetNewSimpleQuery();

            return tr.CreateCommand().ExecuteQuery(q);
        }

        public int Update(ILWTransaction tr, DTOItem dto)
        {
            return tr.CreateCommand().ExecuteUpdate(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnItemCode, dto.ItemCode));
        }

    }
}
