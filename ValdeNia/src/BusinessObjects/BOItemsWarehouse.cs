/*
 * Reads and updates per-item, per-warehouse rows through a ParserItemsWarehouse that the
 * constructor registers with the shared BusinessLogic; rows are keyed by the pair of item number
 * and warehouse code.
 */
using System.Collections.Generic;

using SAPbobsCOM;
using ValdeNia.DataObjects;
using ValdeNia.Parsers;
using FennoVia;

namespace ValdeNia.BusinessObjects
{
    public class BOItemsWarehouse
    {
		private void OnCreated() { } // Called at the end of the constructor

        public BusinessLogic BL
        {
            get;
            set;
        }

        public ParserItemsWarehouse Parser
        {
            get;
            set;
        }

        public BOItemsWarehouse(BusinessLogic bl)
        {
            BL = bl;

            // Parsers
            Parser = new ParserItemsWarehouse();
            BL.RegisterParser(Parser);

			OnCreated();
        }
        
    
        public DTOItemsWarehouse GetByKey(ILWTransaction tr, string itemNo, string warehouseCode)
        {
            var q = Parser.GetNewSimpleQuery();

            // Both key columns are needed, because the item number alone would match the item's
            // row in every warehouse.
            q.Where.Equal(Parser.ColumnItemNo, itemNo)
                .Equal(Parser.ColumnWarehouseCode, warehouseCode);

            return tr.CreateCommand().ExecuteGet(q);
        }
        
        public List<DTOItemsWarehouse> QueryAll(ILWTransaction tr)
        {
            var q = Parser.GetNewSimpleQuery();

            return tr.CreateCommand().ExecuteQuery(q);
        }

        public int Update(ILWTransaction tr, DTOItemsWarehouse dto)
        {
            // The where clause uses the same two-column key as GetByKey, taken from the DTO
            // itself, so only that warehouse's row for the item is written.
            return tr.CreateCommand().ExecuteUpdate(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnItemNo, dto.ItemNo)
                .Equal(Parser.ColumnWarehouseCode, dto.WarehouseCode));
        }

    }
}
