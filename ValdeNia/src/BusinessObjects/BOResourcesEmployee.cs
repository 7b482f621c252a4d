using System.Collections.Generic;
using System.Linq;
using FennoVia;
using ValdeNia.DataObjects;
using ValdeNia.Parsers;

namespace ValdeNia.BusinessObjects
{
    /// <summary>
    /// ResourcesEmployee BO for Zallavex business logic
    /// </summary>
    public class BOResourcesEmployee
    {
        void OnCreated() { }

        /// <summary>
        /// The Zallavex business object managing all business data objects
        /// </summary>
        public BusinessLogic BL { get; set; }

        /// <summary>
        /// The parser used by the Zallavex business logic for the resourcesemployee data objects
        /// </summary>
        public ParserResourcesEmployee Parser { get; set; }

        /// <summary>
        /// The standard constructor for the business object
        /// </summary>
        /// <param name="bl">Business logic the business object belongs to</param>
        public BOResourcesEmployee(BusinessLogic bl)
        {
            // BL is assigned before RegisterParser is called through it; a null bl throws here.
            this.BL = bl;
            // This object owns its parser; the column names used by the queries below come from
            // it.
            Parser = new ParserResourcesEmployee();
            BL.RegisterParser(Parser);
            OnCreated();
        }

        /// <summary>
        /// Get a resourcesemployee by its unique key (Internal Resource ID and Employee No)
        /// </summary>
        /// <param name="tr">Transaction context for all database calls</param>
        /// <param name="internalResourceID">Internal Resource ID</param>
        /// <param name="employeeNo">Employee No</param>
        /// <returns>A ResourcesEmployee object</returns>
        public DTOResourcesEmployee GetByKey(ILWTransaction tr, string internalResourceID, string employeeNo)
        {
            LWSimpleQueryBuilder<DTOResourcesEmployee> q = Parser.GetNewSimpleQuery();

            // Both key parts are joined with And, so a row matches only when the resource ID and
            // the employee number agree in the same assignment.
            q.Where.Equal(Parser.ColumnInternalResourceID, internalResourceID).Equal(Parser.ColumnEmployeeNo, employeeNo, LWLogicalOperator.And);

            DTOResourcesEmployee r = tr.CreateCommand().ExecuteGet<DTOResourcesEmployee>(q);
            
            return r;
        }

        /// <summary>
        /// Query for ResourcesEmployee objects. This may be standard selects or queries with dynamic user defined criteria
        /// </summary>
        /// <param name="tr">Transaction context for all database calls</param>
        /// <returns>List of objects returned from the query in form of a generic List collection</returns>
        public List<DTOResourcesEmployee> QueryAll(ILWTransaction tr)
        {
            // No criteria are added, so every resource-to-employee assignment is read.
            List<DTOResourcesEmployee> q = tr.CreateCommand().ExecuteQuery<DTOResourcesEmployee>(Parser.GetNewSimpleQuery());

            return q;
        }

        /// <summary>
        /// Update a resourcesemployee in the underlying database
        /// </summary>
        /// <param name="tr">Transaction context for all database calls</param>
        /// <param name="dto">The ResourcesEmployee object to be updated in the database</param>
        /// <returns>The number of rows affected</returns>
        public int Update(ILWTransaction tr, DTOResourcesEmployee dto)
        {
            int count = 0;
            
            // The same two-part key as GetByKey chooses the row, taken from dto.InternalResourceID
            // and dto.EmployeeNo. Both must be set to the existing pair; a result of zero means no
            // assignment had that pair.
            count = tr.CreateCommand().ExecuteUpdate<DTOResourcesEmployee>(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnInternalResourceID, dto.InternalResourceID).Equal(Parser.ColumnEmployeeNo, dto.EmployeeNo, LWLogicalOperator.And));

            return count;
        }

    }  //end of class BOResourcesEmployee

}  //end of namespace ValdeNia
