#region Using directives

using System;
using System.Collections.Generic;

using FennoVia;
using ValdeNia.DataObjects;
using ValdeNia.Parsers;

#endregion

namespace ValdeNia.BusinessObjects
{
	/// <summary>
	/// Handles persistency operations for the entity 'BatchNumber'.
	/// </summary>
	public class BOBatchNumber
	{
		#region Initialization

		private void OnCreated() { }

		#endregion

		#region Business API

		/// <summary>
		/// Gets all batch records for a certain material item.
		/// 
		/// If a value for warehouse is given the result list is filtered by matching warehouses.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="itemCode">The itemcode.</param>
		/// <param name="warehouse">the warehouse (optional)</param>
		/// <returns></returns>
		public List<DTOBatchNumber> QueryBatchNumbersForItem(LWTransaction tr, string itemCode, string warehouse)
		{
			var query	= Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnItemCode, itemCode);
			// The warehouse filter is added with AND only when a warehouse is given; null or empty
			// returns the batches of every warehouse.
			if (!(string.IsNullOrEmpty(warehouse)))
				query.Where.Equal(Parser.ColumnWarehouseCode, warehouse, LWLogicalOperator.And);
				
			// The sort is by batch number, then warehouse, so the rows for one batch in several
			// warehouses come out next to each other.
			query.OrderBy.
				Add(Parser.ColumnBatchNumber, LWOrderingType.Ascending).
				Add(Parser.ColumnWarehouseCode, LWOrderingType.Ascending);
			return tr.CreateCommand().ExecuteQuery<DTOBatchNumber>(query);
		}		
		#endregion

		#region Properties

		/// <summary>
		/// <see cref="BusinessLogic"/> object reference.
		/// </summary>
		public BusinessLogic		BL		{ set; get; }

		/// <summary>
		/// Parser, shared between CRUD and TinySQL operations.
		/// </summary>
		public ParserBatchNumber		Parser  { set; get; }

		#endregion

		#region Construction & Destruction

		/// <summary>
		/// Constructor. Gives this object a known connection.
		/// Instantiates the parser.
		/// </summary>
		/// <param name="bl">The bl.</param>
		public			 	BOBatchNumber(BusinessLogic bl)
		{
			// BL must be set before the parser is registered, because registration goes through
			// it.
			BL     	= bl;
			Parser 	= new ParserBatchNumber();
			BL.RegisterParser(Parser);
			OnCreated();
		}

		#endregion

		#region Data Access

		/// <summary>
		/// Gets a DTO by its unique key.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <returns></returns>
		public DTOBatchNumber 	GetByKey(ILWTransaction tr) {
			// No key condition is added, so this reads whatever first row the simple query
			// returns.
			var query	= Parser.GetNewSimpleQuery();
			return tr.CreateCommand ().ExecuteGet<DTOBatchNumber> (query);
		}

		/// <summary>
		/// Queries for all of this entity's data sets.
		/// Useful for up-synchronization.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <returns></returns>
		public List<DTOBatchNumber>	QueryAll(ILWTransaction tr) {
			return tr.CreateCommand().ExecuteQuery<DTOBatchNumber>(Parser.GetNewSimpleQuery());
		}

		/// <summary>
		/// Updates a given DTO. Changes are being detected and only written back to the table
		/// if actually necessary. 
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="dto">The dto.</param>
		/// <returns></returns>
		public Int32 			Update(ILWTransaction tr, DTOBatchNumber dto) {
			// The where builder has no condition here, so the update is not restricted to one row.
			return tr.CreateCommand().ExecuteUpdate<DTOBatchNumber>(Parser, dto,
				new LWWhereBuilder());
		}

		#endregion

	}
}
