/*
 * Reads, inserts and updates customization field rows through a parser created and registered in
 * the constructor, with each call running on the caller's transaction. QueryAllForModule narrows
 * reads to one module, and GetNextKey draws keys from the shared sequence for this table.
 */
using System.Collections.Generic;

using FennoVia;
using FennoVia.Parsers;
using FennoVia.DataObjects;

namespace FennoVia.BusinessObjects
{
	public class BOCustomizationField
	{
		private void OnCreated() { }

    public List<DTOCustomizationField> QueryAllForModule(ILWTransaction tr, string module)
    {
      var query = Parser.GetNewSimpleQuery();
      query.Where.Equal(Parser.ColumnModule, module);
      return tr.CreateCommand().ExecuteQuery(query);
    }  
  
		public LWBusinessLogic BL { get; set; }
		public FennoVia.Parsers.ParserCustomizationField Parser { get; set; }

		/// <summary>
		/// The parser is registered before OnCreated runs, so the hook sees a ready Parser.
		/// </summary>
		public BOCustomizationField(LWBusinessLogic bl)
		{
			BL = bl;
			Parser = new FennoVia.Parsers.ParserCustomizationField();
			BL.RegisterParser(Parser);
			OnCreated();
		}
	
		public string GetNextKey(ILWTransaction tr, ulong blocks = 1)
		{
			return BL.KeySequence.GetNextKey(tr, Parser.Table.Name, blocks);
		}

		public DTOCustomizationField GetByKey(ILWTransaction tr, string code)
		{
			var query = Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnCode, code);
			return tr.CreateCommand().ExecuteGet(query);
		}


		public List<DTOCustomizationField> QueryAll(ILWTransaction tr)
		{
			return tr.CreateCommand().ExecuteQuery(Parser.GetNewSimpleQuery());
		}

		/// <summary>
		/// The row is matched on dto.Code, so the object must carry the stored row's key; the int
		/// from ExecuteUpdate is passed back unchanged.
		/// </summary>
		public int Update(ILWTransaction tr, DTOCustomizationField dto)
		{
			return tr.CreateCommand().ExecuteUpdate(Parser, dto,
				new LWWhereBuilder().Equal(Parser.ColumnCode, dto.Code)
			);
		}

		public int Insert(ILWTransaction tr, DTOCustomizationField dto)
		{
			return tr.CreateCommand().ExecuteInsert(Parser, dto);
		}
	}
}
