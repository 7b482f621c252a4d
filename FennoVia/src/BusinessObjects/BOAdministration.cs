/*
 * Reads and updates Administration rows through a parser that the constructor creates and
 * registers with the shared business logic. Each query and update runs as a command on the
 * caller's transaction, and rows are matched on the integer Code column.
 */
using System.Collections.Generic;

using FennoVia;
using FennoVia.Parsers;
using FennoVia.DataObjects;

namespace FennoVia.BusinessObjects
{
	public class BOAdministration
	{
		private void OnCreated() { }

		public LWBusinessLogic BL { get; set; }
		public FennoVia.Parsers.ParserAdministration Parser { get; set; }

		/// <summary>
		/// A null bl throws at RegisterParser, before OnCreated runs.
		/// </summary>
		public BOAdministration(LWBusinessLogic bl)
		{
			BL = bl;
			Parser = new FennoVia.Parsers.ParserAdministration();
			BL.RegisterParser(Parser);
			OnCreated();
		}

		public DTOAdministration GetByKey(ILWTransaction tr, int code)
		{
			var query = Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnCode, code);
			return tr.CreateCommand().ExecuteGet(query);
		}

		public List<DTOAdministration> QueryAll(ILWTransaction tr)
		{
			return tr.CreateCommand().ExecuteQuery(Parser.GetNewSimpleQuery());
		}

		public int Update(ILWTransaction tr, DTOAdministration dto)
		{
			return tr.CreateCommand().ExecuteUpdate(Parser, dto,
				new LWWhereBuilder().Equal(Parser.ColumnCode, dto.Code)
			);
		}
	}
}
