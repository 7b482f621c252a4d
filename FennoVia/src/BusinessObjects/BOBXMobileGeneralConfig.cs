/*
 * Keeps one configuration row under the fixed key ID, and Get creates that row on first access.
 * Get looks the row up with GetByKey; when that yields null, it fills a new object with defaults
 * and inserts it through the same transaction before returning it. The other members are plain
 * key, read, update and insert calls on the registered parser.
 */
using System.Collections.Generic;

using FennoVia;
using FennoVia.Parsers;
using FennoVia.DataObjects;

namespace FennoVia.BusinessObjects
{
	public class BOBXMobileGeneralConfig
	{
		const string ID = "1000";
		private void OnCreated() { }

		public DTOBXMobileGeneralConfig Get(ILWTransaction tr)
		{
			// A null result is treated as no stored row. The default object gets ID as both Code
			// and Name, and the int from Insert is not used.
			DTOBXMobileGeneralConfig obj = GetByKey(tr, ID);
			if (obj == null)
			{
				obj = new DTOBXMobileGeneralConfig();
				obj.Code = obj.Name = ID;
				obj.IdleTimeOutInSeconds = 0;
				obj.ScreenTimeOutInSeconds = 0;
				obj.LoginIsPasswordProtected = false;
				obj.AutoAddEmployeeLicences = true;
				obj.AutoAddTerminalLicences = true;
				Insert(tr, obj);
			}
			return obj;
		}

		public LWBusinessLogic BL { get; set; }
		public FennoVia.Parsers.ParserBXMobileGeneralConfig Parser { get; set; }

		public BOBXMobileGeneralConfig(LWBusinessLogic bl)
		{
			BL = bl;
			Parser = new FennoVia.Parsers.ParserBXMobileGeneralConfig();
			BL.RegisterParser(Parser);
			OnCreated();
		}
	
		public string GetNextKey(ILWTransaction tr, ulong blocks = 1)
		{
			return BL.KeySequence.GetNextKey(tr, Parser.Table.Name, blocks);
		}

		public DTOBXMobileGeneralConfig GetByKey(ILWTransaction tr, string code)
		{
			var query = Parser.GetNewSimpleQuery();
			query.Where.Equal(Parser.ColumnCode, code);
			return tr.CreateCommand().ExecuteGet(query);
		}


		public List<DTOBXMobileGeneralConfig> QueryAll(ILWTransaction tr)
		{
			return tr.CreateCommand().ExecuteQuery(Parser.GetNewSimpleQuery());
		}

		public int Update(ILWTransaction tr, DTOBXMobileGeneralConfig dto)
		{
			return tr.CreateCommand().ExecuteUpdate(Parser, dto,
				new LWWhereBuilder().Equal(Parser.ColumnCode, dto.Code)
			);
		}

		public int Insert(ILWTransaction tr, DTOBXMobileGeneralConfig dto)
		{
			return tr.CreateCommand().ExecuteInsert(Parser, dto);
		}
	}
}
