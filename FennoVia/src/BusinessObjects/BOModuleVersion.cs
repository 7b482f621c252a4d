/*
 * Keeps one version number per module name in a table read and written through its parser, inside
 * the caller's transaction. SetVersion is an insert-or-update built on GetByKey. A module's name
 * is stored as both Code and Name of its row, so GetByKey(tr, moduleName) finds the row SetVersion
 * wrote.
 */
using System;
using System.Collections.Generic;

namespace FennoVia.BusinessObjects
{
using SAPbobsCOM;
using TYPE = FennoVia.Parsers.ParserModuleVersion;
using DTO = FennoVia.DataObjects.DTOModuleVersion;
using PARSER = FennoVia.Parsers.ParserModuleVersion;

    /// <summary>
    /// BOModuleVersion contains module version information.
    /// Modules that have not their own DTO can use this for storing their versions. 
    /// </summary>
    public class BOModuleVersion
    {
        private void OnCreated()
        {
        }
        /// <summary>
        /// Looks the row up first. When no row exists, a new DTO is inserted; otherwise only
        /// Version changes and the row is updated by Code. Calling it twice with the same name
        /// still leaves one row.
        /// </summary>
        public void SetVersion(ILWTransaction tr, String moduleName, int version)
        {
            DTO dto = GetByKey(tr, moduleName);
            if (dto == null)
            {
                dto = new DTO();
                dto.Code = moduleName; dto.Name = moduleName;
                dto.Version = version;
                Insert(tr, dto);
            }
            else {
                dto.Version = version;
                Update(tr, dto);
            }
        }
        public LWBusinessLogic BL { get; set; }
        public PARSER Parser { get; set; }
        /// <summary>
        /// The parser is created and registered with the business logic before OnCreated runs.
        /// GetNextKey and every query read Parser, so none of them work until construction is done.
        /// </summary>
        public BOModuleVersion(LWBusinessLogic bl)
        {
            BL = bl;
            Parser = new TYPE();
            BL.RegisterParser(Parser);
            OnCreated();
        }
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
            return tr.CreateCommand().ExecuteUpdate(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnCode, dto.Code));
        }
        public int Insert(ILWTransaction tr, DTO dto)
        {
            return tr.CreateCommand().ExecuteInsert(Parser, dto);

        }
    }
}
