/*
 * Reads and updates the valid-value rows of user-defined fields through its parser, inside the
 * caller's transaction. Each row is identified by table, field number and index together, and
 * GetByKey and Update both filter on all three, joined with AND.
 */
using System;
using System.Collections.Generic;

namespace FennoVia.BusinessObjects
{
using TYPE = FennoVia.Parsers.ParserUserFieldValidValue;
using DTO = FennoVia.DataObjects.DTOUserFieldValidValue;
using PARSER = FennoVia.Parsers.ParserUserFieldValidValue;

    public class BOUserFieldValidValue
    {
        private void OnCreated()
        {
        }
        public LWBusinessLogic BL { get; set; }
        public PARSER Parser { get; set; }
        public BOUserFieldValidValue(LWBusinessLogic bl)
        {
            BL = bl;
            Parser = new TYPE();
            BL.RegisterParser(Parser);
            OnCreated();
        }
        /// <summary>
        /// All three parts are needed, since table and field alone would match every valid value of
        /// that field.
        /// </summary>
        public DTO GetByKey(ILWTransaction tr, String table, Int16 field, Int16 index)
        {
            LWSimpleQueryBuilder<DTO> qb = Parser.GetNewSimpleQuery();
            qb.Where.Equal(Parser.ColumnTable, table)
                .Equal(Parser.ColumnField, field, LWLogicalOperator.And)
                .Equal(Parser.ColumnIndex, index, LWLogicalOperator.And);
            return tr.CreateCommand().ExecuteGet<DTO>(qb);
        }
        public List<DTO> QueryAll(ILWTransaction tr)
        {
            return tr.CreateCommand().ExecuteQuery<DTO>(Parser.GetNewSimpleQuery());
        }
        public int Update(ILWTransaction tr, DTO dto)
        {
            return tr.CreateCommand().ExecuteUpdate(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnTable, dto.Table)
                .Equal(Parser.ColumnField, dto.Field, LWLogicalOperator.And)
                .Equal(Parser.ColumnIndex, dto.Index, LWLogicalOperator.And));
        }

    }
}
