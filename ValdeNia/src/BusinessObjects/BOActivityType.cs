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
	/// Handles persistency operations for the entity 'ActivityType'.
	/// </summary>
	public class BOActivityType
	{
		#region Initialization

		private void OnCreated() { }

		#endregion

		#region Business API

		/// <summary>
		/// Gets a DTO by its unique name.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		public DTOActivityType 	GetByName(ILWTransaction tr, string name) {
			var query	= Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnName, name);
			return tr.CreateCommand ().ExecuteGet<DTOActivityType> (query);
		}

		#endregion

		#region SBO Management

		/// <summary>
		/// Create entries using the DI API.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="name">The name.</param>
		public Int16 Create(LWSBOTransaction tr, string name)
		{
			// The value -1 is only returned if Add throws no error yet no key is read; on success
			// it is replaced by the new key.
			Int16 ret = -1;
			using (var item = GetDIObject())
			{
                item.Object.Name = name;
				// Any DI error is handled before the new key is read, so the key below belongs to
				// this Add.
				BL.HandleIfDIError(item.Object.Add());
                // GetNewObjectKey returns the key of the last object added on this company
                // connection as a string; Convert.ToInt16 throws if it is not a number within the
                // Int16 range.
                ret = Convert.ToInt16(tr.SBOCompany.GetNewObjectKey());
			}
            return ret;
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
		public ParserActivityType		Parser  { set; get; }

		#endregion

		#region Helpers

		/// <summary>
		/// Gets a new initialized DI entity object.
		/// </summary>
		/// <returns></returns>
		public LWDIObject<SAPbobsCOM.ActivityTypes>	GetDIObject(){
			return new LWDIObject<SAPbobsCOM.ActivityTypes>(BL.SBOCompany, B1WIOObject.oActivityTypes);
		}

		#endregion

		#region Construction & Destruction

		/// <summary>
		/// Constructor. Gives this object a known connection.
		/// Instantiates the parser.
		/// </summary>
		/// <param name="bl">The bl.</param>
		public			 	BOActivityType(BusinessLogic bl)
		{
			// BL must be set before the parser is registered, because registration goes through
			// it.
			BL     	= bl;
			Parser 	= new ParserActivityType();
			BL.RegisterParser(Parser);
			OnCreated();
		}

		#endregion

		#region Data Access

		/// <summary>
		/// Gets a DTO by its unique key.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="code">The type code.</param>
		/// <returns></returns>
		public DTOActivityType 	GetByKey(ILWTransaction tr, Int16 code) {
			var query	= Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnCode, code);
			return tr.CreateCommand ().ExecuteGet<DTOActivityType> (query);
		}

		/// <summary>
		/// Queries for all of this entity's data sets.
		/// Useful for up-synchronization.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <returns></returns>
		public List<DTOActivityType>	QueryAll(ILWTransaction tr) {
			return tr.CreateCommand().ExecuteQuery<DTOActivityType>(Parser.GetNewSimpleQuery());
		}

		/// <summary>
		/// Updates a given DTO. Changes are being detected and only written back to the table
		/// if actually necessary. 
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="dto">The dto.</param>
		/// <returns></returns>
		public Int32 			Update(ILWTransaction tr, DTOActivityType dto) {
			// Only the row whose code matches the DTO is updated.
			return tr.CreateCommand().ExecuteUpdate<DTOActivityType>(Parser, dto,
				new LWWhereBuilder().Equal(Parser.ColumnCode, dto.Code));
		}

		#endregion

	}
}
