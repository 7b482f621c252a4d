/*
 * Reads and writes resource fixed-asset rows through a parser that the constructor creates and
 * registers with BusinessLogic. Rows are identified by InternalResourceID together with ItemCode.
 */
using System.Collections.Generic;
using FennoVia;
using ValdeNia.DataObjects;

namespace ValdeNia.BusinessObjects
{
public class BOResourcesFixedAsset
{
	
	private void OnCreated()
	{
	}
	public BusinessLogic BL {get; set;}	
	public ValdeNia.Parsers.ParserResourcesFixedAsset Parser {get; set;}	
	
	public BOResourcesFixedAsset (BusinessLogic bl)
	{
		BL = bl;
		
		Parser = new ValdeNia.Parsers.ParserResourcesFixedAsset();
		BL.RegisterParser(Parser);
		OnCreated();
	}
	
		
	/// <summary>
	/// Matches on both key parts, whereas QueryAll returns every row without a filter.
	/// </summary>
	public DTOResourcesFixedAsset GetByKey(ILWTransaction tr, string internalResourceID, string itemCode)
	{
		LWSimpleQueryBuilder<DTOResourcesFixedAsset> qb = Parser.GetNewSimpleQuery(null);
		
		qb.Where
			.Equal(Parser.ColumnInternalResourceID, internalResourceID)
			.Equal(Parser.ColumnItemCode, itemCode);
		
		return tr.CreateCommand().ExecuteGet<DTOResourcesFixedAsset>(qb);
	}
	
	public List<DTOResourcesFixedAsset> QueryAll (ILWTransaction tr)
	{
		return tr.CreateCommand().ExecuteQuery<DTOResourcesFixedAsset>(Parser.GetNewSimpleQuery(null));
	}
	
	/// <summary>
	/// The row is chosen by dto's InternalResourceID and ItemCode. Changing either of them in dto
	/// therefore targets a different row rather than renaming the key.
	/// </summary>
	public int Update(ILWTransaction tr, DTOResourcesFixedAsset dto)
	{
		return tr.CreateCommand().ExecuteUpdate<DTOResourcesFixedAsset>(Parser, dto,
			new LWWhereBuilder().Equal(Parser.ColumnInternalResourceID, dto.InternalResourceID).Equal(Parser.ColumnItemCode, dto.ItemCode));
	}
}
}
