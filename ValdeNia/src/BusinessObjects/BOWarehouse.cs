using FennoVia;
using ValdeNia.DataObjects;
using ValdeNia.Parsers;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValdeNia.BusinessObjects
{
    /// <summary>
    /// Warehouse BO for Zallavex business logic
    /// </summary>
    public class BOWarehouse
    {
        void OnCreated() { }
        /// <summary>
        /// Lists only active warehouses, sorted by warehouse code.
        /// </summary>
        public List<DTOWarehouse> QueryAvailableWarehouses(ILWTransaction tr)
        {
            // The builder is made straight from the parser, and only its Text is passed on
            // together with the parser.
            var q = new LWSimpleQueryBuilder<DTOWarehouse>(Parser);

            // Only rows whose inactive flag equals "N" are kept; any other value in that column
            // leaves the warehouse out.
            q.Where.Equal(Parser.ColumnInactiveYN, "N");
            // The sort by warehouse code gives callers a stable list, so the order is the same on
            // each call.
            q.OrderBy.Add(Parser.ColumnWarehouseCode);

            List<DTOWarehouse> result = tr.CreateCommand().ExecuteQuery<DTOWarehouse>(Parser, q.Text);
            return result;
        }

        /// <summary>
        /// The Zallavex business object managing all business data objects
        /// </summary>
        public BusinessLogic BL { get; set; }

        /// <summary>
        /// The parser used by the Zallavex business logic for the warehouse data objects
        /// </summary>
        public ParserWarehouse Parser { get; set; }

        /// <summary>
        /// Get the write DI Object used to update warehouse data
        /// </summary>
        public LWDIObject<Warehouses> GetDIObject()
        {
            // A new DI object is created on every call for the company held by BL, so
            // BL.SBOCompany must be set before this is used.
            return new LWDIObject<Warehouses>(BL.SBOCompany, BoObjectTypes.oWarehouses);
        }

        /// <summary>
        /// The standard constructor for the business object
        /// </summary>
        /// <param name="bl">Business logic the business object belongs to</param>
        public BOWarehouse(BusinessLogic bl)
        {
            // BL is assigned before RegisterParser is called through it; a null bl throws here.
            this.BL = bl;
            Parser = new ParserWarehouse();
            BL.RegisterParser(Parser);
            OnCreated();
        }

        /// <summary>
        /// Get a warehouse by its unique key (Warehouse Code)
        /// </summary>
        /// <param name="tr">Transaction context for all database calls</param>
        /// <param name="warehouseCode">Warehouse Code</param>
        /// <returns>A Warehouse object</returns>
        public DTOWarehouse GetByKey(ILWTransaction tr, string warehouseCode)
        {
            LWSimpleQueryBuilder<DTOWarehouse> q = Parser.GetNewSimpleQuery();

            // Only the warehouse code narrows the query, so that code alone picks the warehouse.
            q.Where.Equal(Parser.ColumnWarehouseCode, warehouseCode);

            DTOWarehouse r = tr.CreateCommand().ExecuteGet<DTOWarehouse>(q);
            
            return r;
        }

        /// <summary>
        /// Query for Warehouse objects. This may be standard selects or queries with dynamic user defined criteria
        /// </summary>
        /// <param name="tr">Transaction context for all database calls</param>
        /// <returns>List of objects returned from the query in form of a generic List collection</returns>
        public List<DTOWarehouse> QueryAll(ILWTransaction tr)
        {
            List<DTOWarehouse> q = tr.CreateCommand().ExecuteQuery<DTOWarehouse>(Parser.GetNewSimpleQuery());

            return q;
        }

        /// <summary>
        /// Update a warehouse in the underlying database
        /// </summary>
        /// <param name="tr">Transaction context for all database calls</param>
        /// <param name="dto">The Warehouse object to be updated in the database</param>
        /// <returns>The number of rows affected</returns>
        public int Update(ILWTransaction tr, DTOWarehouse dto)
        {
            int count = 0;
            
            // The row to change is chosen by dto.WarehouseCode, so that field must identify an
            // existing warehouse; a result of zero means no warehouse had that code.
            count = tr.CreateCommand().ExecuteUpdate<DTOWarehouse>(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnWarehouseCode, dto.WarehouseCode));

            return count;
        }

    }  //end of class BOWarehouse

}  //end of namespace ValdeNia
