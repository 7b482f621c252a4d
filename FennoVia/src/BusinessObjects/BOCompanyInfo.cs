/*
 * Reads and updates company info rows through a parser that the constructor creates and registers.
 * Each operation runs as a command on the caller's transaction.
 */
using System;
using System.Collections.Generic;

using FennoVia;
using FennoVia.Parsers;
using FennoVia.DataObjects;

namespace FennoVia.BusinessObjects
{
	public class BOCompanyInfo
	{
		private void OnCreated() { }

		public LWBusinessLogic BL { get; set; }
		public FennoVia.Parsers.ParserCompanyInfo Parser { get; set; }

		public BOCompanyInfo(LWBusinessLogic bl)
		{
			BL = bl;
			Parser = new FennoVia.Parsers.ParserCompanyInfo();
			BL.RegisterParser(Parser);
			OnCreated();
		}

		/// <summary>
		/// Rows are keyed on the integer Version column rather than a Code, both here and in
		/// Update's where clause.
		/// </summary>
		public DTOCompanyInfo GetByKey(ILWTransaction tr, int version)
		{
			var query = Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnVersion, version);
			return tr.CreateCommand().ExecuteGet(query);
		}

		public List<DTOCompanyInfo> QueryAll(ILWTransaction tr)
		{
			return tr.CreateCommand().ExecuteQuery(Parser.GetNewSimpleQuery());
		}

		public int Update(ILWTransaction tr, DTOCompanyInfo dto)
		{
			return tr.CreateCommand().ExecuteUpdate(Parser, dto,
				new LWWhereBuilder().Equal(Parser.ColumnVersion, dto.Version)
			);
		}
	}
}
