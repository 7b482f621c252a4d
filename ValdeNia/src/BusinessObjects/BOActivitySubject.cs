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
	/// Handles persistency operations for the entity 'ActivitySubject'.
	/// </summary>
	/// <remarks>
	/// HANA #432 - BP Communication Subjects
	/// Inserts its data records by issuing a direct INSERT command, because the standard DI object
	/// does not provide any means to specify the document type (can be BP or activity), and it would
	/// then fall back to the default value for the type 'activity'. This leads to an error within HANA. 
	///
	/// We, of course, do not know when SAP will fix the (internal) issues on which this
	/// is based on, so I decided to make it as simple as possible for the future; the SQL INSERT
	/// command works in all HANA and SBO versions we know of.
	/// </remarks>
	public class BOActivitySubject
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
		public DTOActivitySubject 	GetByName(ILWTransaction tr, string name) {
			var query	= Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnName, name);
			return tr.CreateCommand ().ExecuteGet<DTOActivitySubject> (query);
		}

		#endregion

		#region SBO Management

		/// <summary>
		/// Inserts a raw data record
		/// </summary>
		/// <param name="tr"></param>
		/// <param name="dto"></param>
		/// <returns></returns>
		public int Insert(LWSBOTransaction tr, DTOActivitySubject dto) {
			// Code, type and user signature are inserted unquoted as numbers; only the name is
			// quoted, with each single quote doubled so a name such as O'Brien stays one literal.
			string sql = string.Format(
				@"INSERT INTO OCLS (""Code"", ""Name"", ""Type"", ""DataSource"", ""UserSign"") " + 
				@"VALUES ({0}, '{1}', {2}, '{3}', {4})",
                    dto.Code, (dto.Name ?? string.Empty).Replace("'", "''"), dto.RelatedType, Parser.VVDataSourceToString(dto.DataSource), dto.UserSignature
				);
			// Returns the affected row count reported by the command, expected to be one for a
			// successful insert.
			return tr.CreateCommand().ExecuteNonQuery(sql);
		}

		#endregion

		#region Special queries

		/// <summary>
		/// Returns the last key generated in the table = MAX(Code)
		/// </summary>
		/// <param name="tr"></param>
		/// <returns></returns>
		public Int16 GetLasttKey(LWSBOTransaction tr) {
			// MAX over an empty table yields no value, and the result must fit Int16; a caller
			// deriving the next code from it, as in MAX plus one, must keep both cases in mind.
			return tr.CreateCommand().ExecuteScalar<Int16>("SELECT MAX(\"Code\") FROM OCLS");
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
		public ParserActivitySubject		Parser  { set; get; }

		#endregion

		#region Construction & Destruction

		/// <summary>
		/// Constructor. Gives this object a known connection.
		/// Instantiates the parser.
		/// </summary>
		/// <param name="bl">The bl.</param>
		public			 	BOActivitySubject(BusinessLogic bl)
		{
			// BL must be set before the parser is registered, because registration goes through
			// it.
			BL     	= bl;
			Parser 	= new ParserActivitySubject();
			BL.RegisterParser(Parser);
			OnCreated();
		}

		#endregion

		#region Data Access

		/// <summary>
		/// Gets a DTO by its unique key.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="code">The subject code</param>
		/// <returns></returns>
		public DTOActivitySubject 	GetByKey(ILWTransaction tr, Int16 code) {
			var query	= Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnCode, code);
			return tr.CreateCommand ().ExecuteGet<DTOActivitySubject> (query);
		}

		/// <summary>
		/// Queries for all of this entity's data sets.
		/// Useful for up-synchronization.
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <returns></returns>
		public List<DTOActivitySubject>	QueryAll(ILWTransaction tr) {
			return tr.CreateCommand().ExecuteQuery<DTOActivitySubject>(Parser.GetNewSimpleQuery());
		}

		/// <summary>
		/// Updates a given DTO. Changes are being detected and only written back to the table
		/// if actually necessary. 
		/// </summary>
		/// <param name="tr">The tr.</param>
		/// <param name="dto">The dto.</param>
		/// <returns></returns>
		public Int32 			Update(ILWTransaction tr, DTOActivitySubject dto) {
			// Only the row whose code matches the DTO is updated.
			return tr.CreateCommand().ExecuteUpdate<DTOActivitySubject>(Parser, dto,
				new LWWhereBuilder().Equal(Parser.ColumnCode, dto.Code));
		}

		#endregion

	}
}
