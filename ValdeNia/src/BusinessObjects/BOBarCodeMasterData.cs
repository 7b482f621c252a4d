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
	/// Handles persistency operations for the entity 'BarCodeMasterData'.
	/// </summary>
	public class BOBarCodeMasterData
	{
		#region Initialization

		private void OnCreated() { }

		#endregion

		#region Business API

		/// <summary>
		/// Queries all barcodes known for the list of given itemcodes
		/// </summary> 
		/// <param name="tr">The tr.</param>
        /// <param name="itemCodes">The list of itemcodes</param>
		/// <returns>The list of barcode records matching the given itemcodes</returns>
		public List<DTOBarCodeMasterData> 	QueryBarcodesForItems(ILWTransaction tr, List<string> itemCodes) {
		    // A null or empty list returns null rather than an empty list, so callers must check
		    // for null; this also avoids building an IN clause with no values.
		    if (itemCodes == null || itemCodes.Count == 0)
				return null;
			// The complex builder is used because the filter is an IN over many item codes, and
			// its text is run with this parser to map rows to DTOs.
			var query	= new LWComplexQueryBuilder<DTOBarCodeMasterData>(this.Parser);
			query.Where.In(Parser.ColumnItemNo, itemCodes);
			return tr.CreateCommand().ExecuteQuery<DTOBarCodeMasterData>(this.Parser, query.Text);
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
		public ParserBarCodeMasterData		Parser  { set; get; }

		#endregion

		#region Construction & Destruction

		/// <summary>
		/// Constructor. Gives this object a known connection.
		/// Instantiates the parser.
		/// </summary>
		/// <param name="bl">The bl.</param>
		public			 	BOBarCodeMasterData(BusinessLogic bl)
		{
			// BL must be set before the parser is registered, because registration goes through
			// it.
			BL     	= bl;
			Parser 	= new ParserBarCodeMasterData();
			BL.RegisterParser(Parser);
			OnCreated();
		}

		#endregion

		#region Data Access

		/// <summary>
		/// Gets a DTO by its unique key.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="barCodeAbsEntry">The entity's ID.</param>
		/// <returns></returns>
		public DTOBarCodeMasterData 	GetByKey(ILWTransaction tr, Int32 barCodeAbsEntry) {
			var query	= Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnBarCodeAbsEntry, barCodeAbsEntry);
			return tr.CreateCommand ().ExecuteGet<DTOBarCodeMasterData> (query);
		}

		/// <summary>
		/// Queries for all of this entity's data sets.
		/// Useful for up-synchronization.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <returns></returns>
		public List<DTOBarCodeMasterData>	QueryAll(ILWTransaction tr) {
			return tr.CreateCommand().ExecuteQuery<DTOBarCodeMasterData>(Parser.GetNewSimpleQuery());
		}

		/// <summary>
		/// Updates a given DTO. Changes are being detected and only written back to the table
		/// if actually necessary. 
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="dto">The dto.</param>
		/// <returns></returns>
		public Int32 			Update(ILWTransaction tr, DTOBarCodeMasterData dto) {
			// Only the row whose AbsEntry matches the DTO is updated.
			return tr.CreateCommand().ExecuteUpdate<DTOBarCodeMasterData>(Parser, dto,
				new LWWhereBuilder().Equal(Parser.ColumnBarCodeAbsEntry, dto.BarCodeAbsEntry));
		}

		#endregion

	}
}
