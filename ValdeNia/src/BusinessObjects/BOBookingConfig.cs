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
	/// Handles persistency operations for the entity 'BookingConfig'.
	/// </summary>
	public class BOBookingConfig
	{
		#region Initialization

		private void OnCreated() { }

		#endregion

		#region Business API

		/// <summary>
		/// The settings are kept in a single record whose code and name are both this fixed key.
		/// </summary>
		private const string ID = "1000";

		/// <summary>
		/// Retrieves the set of settings for booking. If no data record exists, it is created.
		/// </summary>
		/// <param name="tr"></param>
		/// <returns></returns>
		public DTOBookingConfig Get(ILWTransaction tr) 
		{
			// On the first call no record exists, so defaults are written; after that, the stored
			// values are returned.
			var dto = GetByKey(tr, ID);
			if (dto == null) {
				// The defaults below are what a new installation starts with until the record is
				// updated.
				dto = new DTOBookingConfig();

				// Initial data values:
				dto.Code = dto.Name = ID;
				
				dto.SetupBookingsAllowed = true;
				dto.CanInsertNewMaterials = true;
				dto.EnforcePlannedSetup = false;
				dto.ResourcePickingAllowed = true;
				dto.PrefillMaterialQuantities = false;
				dto.PrefillByProductQuantities = false;
				dto.RFPForMainProduct = true;
				
				// The activity texts come from localized strings, so the stored defaults depend on
				// the language in use when the record is first created.
				dto.ActivityCreateText = L.ActivityCreateString;
				dto.ActivityUpdateText = L.ActivityUpdateString;
				dto.ActivityErrorText = L.ActivityErrorString;
				dto.Remark = L.ActivityRemarkString;

				dto.MaterialQueryType = DTOBookingConfig.VVMaterialQueryType.ResourceAsMilestone;

				// The insert runs in the caller's transaction, so the default record is only kept
				// if that transaction commits.
				this.Insert(tr, dto);
			}
			return dto;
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
		public ParserBookingConfig		Parser  { set; get; }

		#endregion

		#region Construction & Destruction

		/// <summary>
		/// Constructor. Gives this object a known connection.
		/// Instantiates the parser.
		/// </summary>
		/// <param name="bl">The bl.</param>
		public			 	BOBookingConfig(BusinessLogic bl)
		{
			// BL must be set before the parser is registered, because registration goes through
			// it.
			BL     	= bl;
			Parser 	= new ParserBookingConfig();
			BL.RegisterParser(Parser);
			OnCreated();
		}

		/// <summary>
		/// Gets the next entity key.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="blocks"></param>
		/// <returns>The newyl created unique key as a string</returns>
		public string GetNextKey(ILWTransaction tr, UInt64 blocks = 1)
		{
			// Keys are drawn from the shared key sequence for this table; blocks sets how many
			// keys are reserved at once.
			return BL.KeySequence.GetNextKey(tr, Parser.Table.Name, blocks);
		}
		#endregion

		#region Data Access

		/// <summary>
		/// Gets a DTO by its unique key.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="code">The code.</param>
		/// <returns></returns>
		public DTOBookingConfig 	GetByKey(ILWTransaction tr, string code) {
			var query	= Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnCode, code);
			return tr.CreateCommand ().ExecuteGet<DTOBookingConfig> (query);
		}

		/// <summary>
		/// Queries for all of this entity's data sets.
		/// Useful for up-synchronization.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <returns></returns>
		public List<DTOBookingConfig>	QueryAll(ILWTransaction tr) {
			return tr.CreateCommand().ExecuteQuery<DTOBookingConfig>(Parser.GetNewSimpleQuery());
		}

		/// <summary>
		/// Updates a given DTO. Changes are being detected and only written back to the table
		/// if actually necessary. 
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="dto">The dto.</param>
		/// <returns></returns>
		public Int32 			Update(ILWTransaction tr, DTOBookingConfig dto) {
			// Only the row whose code matches the DTO is updated; for the settings record this is
			// the fixed key.
			return tr.CreateCommand().ExecuteUpdate<DTOBookingConfig>(Parser, dto,
				new LWWhereBuilder().Equal(Parser.ColumnCode, dto.Code));
		}

		/// <summary>
		/// Inserts a new data record and writes it to the database 
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="dto">The dto.</param>
		/// <returns></returns>
		public Int32			Insert(ILWTransaction tr, DTOBookingConfig dto)	{
			return tr.CreateCommand().ExecuteInsert<DTOBookingConfig>(Parser, dto);
		}

		#endregion

	}
}
