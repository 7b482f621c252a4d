/*
 * Reads, inserts and updates sorting method definition rows through a parser registered with the
 * shared business logic, and can narrow a read to the rows of one module. Keys for new rows come
 * from the business logic's key sequence for this table.
 */
using System.Collections.Generic;

using FennoVia;
using FennoVia.Parsers;
using FennoVia.DataObjects;

namespace FennoVia.BusinessObjects
{
	public class BOCustSortingMethodDefinition
	{
		private void OnCreated() { }


    /// <summary>
    /// Builds a fresh simple query and adds one equality test on the Module column, so only rows of
    /// exactly that module come back.
    /// </summary>
    public List<DTOCustSortingMethodDefinition> QueryAllForModule(ILWTransaction tr, string module)
    {
      var query = Parser.GetNewSimpleQuery();
      query.Where.Equal(Parser.ColumnModule, module);
      return tr.CreateCommand().ExecuteQuery(query);
    }  
    
		public LWBusinessLogic BL { get; set; }
		public FennoVia.Parsers.ParserCustSortingMethodDefinition Parser { get; set; }

		public BOCustSortingMethodDefinition(LWBusinessLogic bl)
		{
			BL = bl;
			Parser = new FennoVia.Parsers.ParserCustSortingMethodDefinition();
			BL.RegisterParser(Parser);
			OnCreated();
		}
	
		/// <summary>
		/// Passes this parser's table name and the block count, which defaults to 1, to the shared
		/// key sequence.
		/// </summary>
		public string GetNextKey(ILWTransaction tr, ulong blocks = 1)
		{
			return BL.KeySequence.GetNextKey(tr, Parser.Table.Name, blocks);
		}

		public DTOCustSortingMethodDefinition GetByKey(ILWTransaction tr, string code)
		{
			var query = Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnCode, code);
			return tr.CreateCommand().ExecuteGet(query);
		}


		public List<DTOCustSortingMethodDefinition> QueryAll(ILWTransaction tr)
		{
			return tr.CreateCommand().ExecuteQuery(Parser.GetNewSimpleQuery());
		}

		public int Update(ILWTransaction tr, DTOCustSortingMethodDefinition dto)
		{
			return tr.CreateCommand().ExecuteUpdate(Parser, dto,
				new LWWhereBuilder().Equal(Parser.ColumnCode, dto.Code)
			);
		}

		public int Insert(ILWTransaction tr, DTOCustSortingMethodDefinition dto)
		{
			return tr.CreateCommand().ExecuteInsert(Parser, dto);
		}
	}
}
