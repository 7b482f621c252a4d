/*
 * Reads and updates SAP user-defined field metadata through its parser, and hands out DI
 * UserFieldsMD objects for changes made through SAP. A field is addressed either by table plus
 * title text in GetByName, or by table plus numeric field number in GetByKey and Update.
 */
using System;
using System.Collections.Generic;

namespace FennoVia.BusinessObjects
{
using SAPbobsCOM;
using TYPE = FennoVia.Parsers.ParserUserField;
using DTO = FennoVia.DataObjects.DTOUserField;
using PARSER = FennoVia.Parsers.ParserUserField;

    /// <summary>
    /// BOUserField is Business object, that can be used for reading
    /// and updating user defined fields in SAP or LightWork environment.
    /// </summary>
    public class BOUserField
    {
        private void OnCreated()
        {
        }

        /// <summary>
        /// fieldName is compared with the Title column, not the field number, so the lookup needs
        /// the exact title string stored for the field.
        /// </summary>
        public DTO GetByName(ILWTransaction tr, String tableName, String fieldName)
        {
            LWCommand cmd = tr.CreateCommand();
            LWSimpleQueryBuilder<DTO> qb = Parser.GetNewSimpleQuery();
            qb.Where.Equal(Parser.ColumnTable, tableName)
                .Equal(Parser.ColumnTitle, fieldName, LWLogicalOperator.And);
            return cmd.ExecuteGet<DTO>(qb);

        }
        public LWBusinessLogic BL { get; set; }
        public PARSER Parser { get; set; }
        /// <summary>
        /// Each call returns a new DI object bound to BL.SBOCompany; it is disposable, like the DI
        /// objects other classes here wrap in using blocks.
        /// </summary>
        public LWDIObject<UserFieldsMD> GetDIObject()
        {
            return new LWDIObject<UserFieldsMD>(BL.SBOCompany, BoObjectTypes.oUserFields);
        }
        public BOUserField(LWBusinessLogic bl)
        {
            BL = bl;
            Parser = new TYPE();
            BL.RegisterParser(Parser);
            OnCreated();
        }
        /// <summary>
        /// The field number is an Int16, and the pair of table and field is the same key Update
        /// uses to target its row.
        /// </summary>
        public DTO GetByKey(ILWTransaction tr, String table, Int16 field)
        {
            LWSimpleQueryBuilder<DTO> qb = Parser.GetNewSimpleQuery();
            qb.Where.Equal(Parser.ColumnTable, table)
                .Equal(Parser.ColumnField, field, LWLogicalOperator.And);
            return tr.CreateCommand().ExecuteGet<DTO>(qb);
        }
        public System.Collections.Generic.List<DTO> QueryAll(ILWTransaction tr)
        {
            return tr.CreateCommand().ExecuteQuery<DTO>(Parser.GetNewSimpleQuery());
        }
        public int Update(ILWTransaction tr, DTO dto)
        {
            return tr.CreateCommand().ExecuteUpdate(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnTable, dto.Table)
                .Equal(Parser.ColumnField, dto.Field, LWLogicalOperator.And));
        }
    }
}
