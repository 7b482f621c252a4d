#region Using directives

using System;
using System.Collections.Generic;

using FennoVia;
using ValdeNia.DataObjects;
using ValdeNia.Parsers;

using B1WIOObject = SAPbobsCOM.BoObjectTypes;

#endregion

namespace ValdeNia.BusinessObjects
{
	/// <summary>
	/// Handles persistency operations for the entity 'BusinessPartner'.
	/// </summary>
	public class BOBusinessPartner
	{
		#region Initialization

		private void OnCreated() { }

		#endregion

		#region Properties

		/// <summary>
		/// <see cref="BusinessLogic"/> object reference.
		/// </summary>
		public BusinessLogic		BL		{ set; get; }

		/// <summary>
		/// Parser, shared between CRUD and TinySQL operations.
		/// </summary>
		public ParserBusinessPartner		Parser  { set; get; }

		#endregion

		#region Helpers

		/// <summary>
		/// Gets a new initialized DI entity object.
		/// </summary>
		/// <returns></returns>
		public LWDIObject<SAPbobsCOM.BusinessPartners>	GetDIObject(){
			return new LWDIObject<SAPbobsCOM.BusinessPartners>(BL.SBOCompany, B1WIOObject.oBusinessPartners);
		}

		#endregion

		#region Construction & Destruction

		/// <summary>
		/// Constructor. Gives this object a known connection.
		/// Instantiates the parser.
		/// </summary>
		/// <param name="bl">The bl.</param>
		public			 	BOBusinessPartner(BusinessLogic bl)
		{
			// BL must be set before the parser is registered, because registration goes through
			// it.
			BL     	= bl;
			Parser 	= new ParserBusinessPartner();
			BL.RegisterParser(Parser);
			OnCreated();
		}

		#endregion

		#region Data Access

		/// <summary>
		/// Gets a DTO by its unique key.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="bpcode">The BP code.</param>
		/// <returns></returns>
		public DTOBusinessPartner 	GetByKey(ILWTransaction tr, string bpcode) {
			var query	= Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnBPCode, bpcode);
			return tr.CreateCommand ().ExecuteGet<DTOBusinessPartner> (query);
		}

		/// <summary>
		/// Queries for all of this entity's data sets.
		/// Useful for up-synchronization.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <returns></returns>
		public List<DTOBusinessPartner>	QueryAll(ILWTransaction tr) {
			return tr.CreateCommand().ExecuteQuery<DTOBusinessPartner>(Parser.GetNewSimpleQuery());
		}

		/// <summary>
		/// Updates a given DTO. Changes are being detected and only written back to the table
		/// if actually necessary. 
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="dto">The dto.</param>
		/// <returns></returns>
		public Int32 			Update(ILWTransaction tr, DTOBusinessPartner dto) {
			// Only the row whose BP code matches the DTO is updated, so the DTO must carry its BP
			// code.
			return tr.CreateCommand().ExecuteUpdate<DTOBusinessPartner>(Parser, dto,
				new LWWhereBuilder().Equal(Parser.ColumnBPCode, dto.BPCode));
		}

		#endregion

	}
}
