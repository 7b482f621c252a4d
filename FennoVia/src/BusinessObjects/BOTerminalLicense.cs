/*
 * Reads and writes terminal license rows keyed by Code through the parser registered with the
 * business logic, always inside the caller's transaction. GetNextKey draws codes from the key
 * sequence for this table, and Insert writes the DTO exactly as given.
 */
using System;
using System.Collections.Generic;

namespace FennoVia.BusinessObjects
{
using TYPE = FennoVia.Parsers.ParserTerminalLicense;
using DTO = FennoVia.DataObjects.DTOTerminalLicense;
using PARSER = FennoVia.Parsers.ParserTerminalLicense;

    public class BOTerminalLicense
    {
        private void OnCreated()
        {
        }
        public LWBusinessLogic BL { get; set; }
        public PARSER Parser { get; set; }
        public BOTerminalLicense(LWBusinessLogic bl)
        {
            BL = bl;
            Parser = new TYPE();
            BL.RegisterParser(Parser);
            OnCreated();
        }
        /// <summary>
        /// Passes this parser's table name and the blocks count, one by default, to the shared key
        /// sequence.
        /// </summary>
        public String GetNextKey(ILWTransaction tr, UInt64 blocks = 1)
        {
            return BL.KeySequence.GetNextKey(tr, Parser.Table.Name, blocks);
        }
        public DTO GetByKey(ILWTransaction tr, String code)
        {
            LWSimpleQueryBuilder<DTO> qb = Parser.GetNewSimpleQuery();
            qb.Where.Equal(Parser.ColumnCode, code);
            return tr.CreateCommand().ExecuteGet<DTO>(qb);
        }
        public List<DTO> QueryAll(ILWTransaction tr)
        {
            return tr.CreateCommand().ExecuteQuery<DTO>(Parser.GetNewSimpleQuery());
        }
        public int Update(ILWTransaction tr, DTO dto)
        {
            // Updates the row whose Code equals dto.Code and returns the count the command
            // reports.
            return tr.CreateCommand().ExecuteUpdate(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnCode, dto.Code));
        }
        public int Insert(ILWTransaction tr, DTO dto)
        {
            return tr.CreateCommand().ExecuteInsert(Parser, dto);

        }
    }
}
