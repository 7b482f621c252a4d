using System.Collections.Generic;
using System.Linq;
using FennoVia;
using ValdeNia.DataObjects;
using ValdeNia.Parsers;

namespace ValdeNia.BusinessObjects
{
    /// <summary>
    /// Resource BO for Zallavex business logic
    /// </summary>
    public class BOResource
    {
        void OnCreated() { }

        /// <summary>
        /// The Zallavex business object managing all business data objects
        /// </summary>
        public BusinessLogic BL { get; set; }

        /// <summary>
        /// The parser used by the Zallavex business logic for the resource data objects
        /// </summary>
        public ParserResource Parser { get; set; }

        /// <summary>
        /// The standard constructor for the business object
        /// </summary>
        /// <param name="bl">Business logic the business object belongs to</param>
        public BOResource(BusinessLogic bl)
        {
            // BL is assigned first because the parser is registered through it on the next lines;
            // a null bl throws here.
            this.BL = bl;
            // Each business object creates and registers its own parser, once per construction.
            Parser = new ParserResource();
            BL.RegisterParser(Parser);
            OnCreated();
        }

        /// <summary>
        /// Get a resource by its unique key (Resource Code)
        /// </summary>
        /// <param name="tr">Transaction context for all database calls</param>
        /// <param name="resourceCode">Resource Code</param>
        /// <returns>A Resource object</returns>
        public DTOResource GetByKey(ILWTransaction tr, string resourceCode)
        {
            LWSimpleQueryBuilder<DTOResource> q = Parser.GetNewSimpleQuery();

            // Only the resource code narrows the query; the value is passed to the where builder
            // as given, including null.
            q.Where.Equal(Parser.ColumnResourceCode, resourceCode);

            DTOResource r = tr.CreateCommand().ExecuteGet<DTOResource>(q);
            
            return r;
        }

        /// <summary>
        /// Query for Resource objects. This may be standard selects or queries with dynamic user defined criteria
        /// </summary>
        /// <param name="tr">Transaction context for all database calls</param>
        /// <returns>List of objects returned from the query in form of a generic List collection</returns>
        public List<DTOResource> QueryAll(ILWTransaction tr)
        {
            // No criteria are added, so every resource row is read.
            List<DTOResource> q = tr.CreateCommand().ExecuteQuery<DTOResource>(Parser.GetNewSimpleQuery());

            return q;
        }

        /// <summary>
        /// Update a resource in the underlying database
        /// </summary>
        /// <param name="tr">Transaction context for all database calls</param>
        /// <param name="dto">The Resource object to be updated in the database</param>
        /// <returns>The number of rows affected</returns>
        public int Update(ILWTransaction tr, DTOResource dto)
        {
            int count = 0;
            
            // The row to change is chosen by dto.ResourceCode, so that field must identify an
            // existing resource. The result is the number of affected rows, so zero means no
            // resource had that code.
            count = tr.CreateCommand().ExecuteUpdate<DTOResource>(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnResourceCode, dto.ResourceCode));

            return count;
        }

    }  //end of class BOResource

}  //end of namespace ValdeNia
