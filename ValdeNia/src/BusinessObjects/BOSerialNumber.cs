using FennoVia;
using ValdeNia.DataObjects;
using ValdeNia.Parsers;
using System.Collections.Generic;
using System.Linq;

namespace ValdeNia.BusinessObjects
{
    /// <summary>
    /// SerialNumber BO for Zallavex business logic
    /// </summary>
    public class BOSerialNumber
    {
        void OnCreated() { }
        /// <summary>
        /// Finds one serial number of one item. The warehouse is optional and only narrows the
        /// search when it is given.
        /// </summary>
        public DTOSerialNumber GetSerialNumberForItem(ILWTransaction tr, string itemCode, string serialNumber, string warehouse)
        {
            LWSimpleQueryBuilder<DTOSerialNumber> q = Parser.GetNewSimpleQuery();

            // The serial number and item code must match together, since the same serial can
            // appear under different items.
            q.Where.Equal(Parser.ColumnSerialNumber, serialNumber).Equal(Parser.ColumnItemCode, itemCode, LWLogicalOperator.And);
            // A null or empty warehouse leaves out the warehouse filter, so a serial stored in
            // several warehouses can match more than one row.
            if (!string.IsNullOrEmpty(warehouse))
                q.Where.Equal(Parser.ColumnWarehouseCode, warehouse, LWLogicalOperator.And);

            // Gives the matching rows a fixed order by serial number and then warehouse code, so
            // the same input reads rows in the same order each time.
            q.OrderBy.Add(Parser.ColumnSerialNumber).Add(Parser.ColumnWarehouseCode);

            DTOSerialNumber r = tr.CreateCommand().ExecuteGet<DTOSerialNumber>(q);
            return r;
        }

        /// <summary>
        /// The Zallavex business object managing all business data objects
        /// </summary>
        public BusinessLogic BL { get; set; }

        /// <summary>
        /// The parser used by the Zallavex business logic for the serialnumber data objects
        /// </summary>
        public ParserSerialNumber Parser { get; set; }

        /// <summary>
        /// The standard constructor for the business object
        /// </summary>
        /// <param name="bl">Business logic the business object belongs to</param>
        public BOSerialNumber(BusinessLogic bl)
        {
            // BL is assigned before RegisterParser is called through it; a null bl throws here.
            this.BL = bl;
            Parser = new ParserSerialNumber();
            BL.RegisterParser(Parser);
            OnCreated();
        }

        /// <summary>
        /// Get a serialnumber by its unique key ()
        /// </summary>
        /// <param name="tr">Transaction context for all database calls</param>
        /// <returns>A SerialNumber object</returns>
        public DTOSerialNumber GetByKey(ILWTransaction tr)
        {
            LWSimpleQueryBuilder<DTOSerialNumber> q = Parser.GetNewSimpleQuery();

            DTOSerialNumber r = tr.CreateCommand().ExecuteGet<DTOSerialNumber>(q);
            
            return r;
        }

        /// <summary>
        /// Query for SerialNumber objects. This may be standard selects or queries with dynamic user defined criteria
        /// </summary>
        /// <param name="tr">Transaction context for all database calls</param>
        /// <returns>List of objects returned from the query in form of a generic List collection</returns>
        public List<DTOSerialNumber> QueryAll(ILWTransaction tr)
        {
            // No criteria are added, so every serial number row is read.
            List<DTOSerialNumber> q = tr.CreateCommand().ExecuteQuery<DTOSerialNumber>(Parser.GetNewSimpleQuery());

            return q;
        }

        /// <summary>
        /// Update a serialnumber in the underlying database
        /// </summary>
        /// <param name="tr">Transaction context for all database calls</param>
        /// <param name="dto">The SerialNumber object to be updated in the database</param>
        /// <returns>The number of rows affected</returns>
        public int Update(ILWTransaction tr, DTOSerialNumber dto)
        {
            int count = 0;
            
            count = tr.CreateCommand().ExecuteUpdate<DTOSerialNumber>(Parser, dto, new LWWhereBuilder());

            return count;
        }

    }  //end of class BOSerialNumber

}  //end of namespace ValdeNia
