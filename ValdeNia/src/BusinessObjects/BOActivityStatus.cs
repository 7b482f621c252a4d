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
	/// Handles persistency operations for the entity 'ActivityStatus'.
	/// </summary>
	public class BOActivityStatus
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
		public DTOActivityStatus 	GetByName(ILWTransaction tr, string name) {
			var query	= Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnStatusName, name);
			return tr.CreateCommand ().ExecuteGet<DTOActivityStatus> (query);
		}

		#endregion

		#region SBO Management

		/// <summary>
		/// Create entries using the DI API.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="activityTypeCode">The activity type code.</param>
		/// <param name="name">The name.</param>
		public void Create(LWSBOTransaction tr, Int16 activityTypeCode, string name)
		{
			// The DI object is disposed at the end of this block even when Add fails, so its COM
			// handle is released on every path.
			using (var item = GetDIObject())
			{
				// The same text is written as both name and description; the activity type code
				// parameter is not used here.
				item.Object.StatusName 			= name;
				item.Object.StatusDescription 	= name;
				// Add returns a DI result code; the business logic turns a non-zero code into an
				// error instead of letting it pass silently.
				BL.HandleIfDIError(item.Object.Add());
			}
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
		public ParserActivityStatus Parser  { set; get; }

		#endregion

		#region Helpers

		/// <summary>
		/// Gets a new initialized DI entity object.
		/// </summary>
		/// <returns></returns>
		public LWDIObject<SAPbobsCOM.ActivityStatus>	GetDIObject(){
			return new LWDIObject<SAPbobsCOM.ActivityStatus>(BL.SBOCompany, B1WIOObject.oActivityStatus);
		}

		#endregion

		#region Construction & Destruction

		/// <summary>
		/// Constructor. Gives this object a known connection.
		/// Instantiates the parser.
		/// </summary>
		/// <param name="bl">The bl.</param>
		public			 	BOActivityStatus(BusinessLogic bl)
		{
			// BL must be set before the parser is registered, because registration goes through
			// it.
			BL     	= bl;
			Parser 	= new ParserActivityStatus();
			// Registering makes this parser known to the business logic before any query or update
			// is issued through it.
			BL.RegisterParser(Parser);
			OnCreated();
		}

		#endregion

		#region Data Access

		/// <summary>
		/// Gets a DTO by its unique key.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="statusID">The entity's ID.</param>
		/// <returns></returns>
		public DTOActivityStatus 	GetByKey(ILWTransaction tr, Int32 statusID) {
			var query	= Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnStatusID, statusID);
			return tr.CreateCommand().ExecuteGet<DTOActivityStatus> (query);
		}

		/// <summary>
		/// Queries for all of this entity's data sets.
		/// Useful for up-synchronization.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <returns></returns>
		public List<DTOActivityStatus>	QueryAll(ILWTransaction tr) {
			return tr.CreateCommand().ExecuteQuery<DTOActivityStatus>(Parser.GetNewSimpleQuery());
		}

		/// <summary>
		/// Updates a given DTO. Changes are being detected and only written back to the table
		/// if actually necessary. 
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="dto">The dto.</param>
		/// <returns></returns>
		public Int32 			Update(ILWTransaction tr, DTOActivityStatus dto) {
			// Only the row whose status ID matches the DTO is updated, so the DTO must carry its
			// key before this call.
			return tr.CreateCommand().ExecuteUpdate<DTOActivityStatus>(Parser, dto,
				new LWWhereBuilder().Equal(Parser.ColumnStatusID, dto.StatusID));
		}

		#endregion

	}
}
