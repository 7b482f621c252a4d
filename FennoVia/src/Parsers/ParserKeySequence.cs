/*
 * Maps rows of the @BXPKEYSEQUENCE user table to DTOKeySequence objects holding a code, a name and
 * a 16-character value. GetColumnOrdinals finds the three columns in a reader, and GetDTO reads
 * each row through those positions, keeping any other columns in UserFields. The two parameter
 * builders turn a DTO back into parameters for insert or update.
 */
using System.Data;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
    public class ParserKeySequence : LWParser<DTOKeySequence>
    {
        private void OnCreated() { }
        public ParserKeySequence()
        {
            OnCreated();
        }
        public LWColumn ColumnCode { get; private set; }
        public LWColumn ColumnName { get; private set; }
        public LWColumn ColumnValue { get; private set; }

        protected override void InitializeTable()
        {
            Table = new LWTable(
                "@BXPKEYSEQUENCE",
                LWResource.KeySequence,
                LWTableAttribute.User,
                ""
            );
        }

        protected override void InitializeColumns()
        {
            ColumnCode = new LWColumn(
                "Code",
                LWResource.KeySequence__Code,
                LWColumnAttribute.System,
                30,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                false,
                true,
                null,
                null,
                null,
                null
            );


            ColumnName = new LWColumn(
                "Name",
                LWResource.KeySequence__Name,
                LWColumnAttribute.System,
                30,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                false,
                false,
                null,
                null,
                null,
                null
            );


            // Unlike the user columns of the other parsers here, U_Value has false in the seventh
            // argument, and GetDTO reads it with GetString just as it reads Code and Name.
            ColumnValue = new LWColumn(
                "U_Value",
                LWResource.KeySequence__Value,
                LWColumnAttribute.User,
                16,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                false,
                false,
                null,
                null,
                null,
                null
            );


            Columns = new LWColumn[]{ ColumnCode, ColumnName, ColumnValue };
        }
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);
            ordinals.Code = reader.GetOrdinal(ColumnCode.Name);
            ordinals.SetDTOField(ordinals.Code);
            ordinals.Name = reader.GetOrdinal(ColumnName.Name);
            ordinals.SetDTOField(ordinals.Name);
            ordinals.Value = reader.GetOrdinal(ColumnValue.Name);
            ordinals.SetDTOField(ordinals.Value);
            return ordinals;
        }

        /// <summary>
        /// ordinals must be the ColumnOrdinals built by this parser for a reader with the same
        /// column order. The loop below indexes DTOFields by the reader's positions, and the as
        /// cast returns null for any other ordinals type.
        /// </summary>
        public override DTOKeySequence GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        { 
            DTOKeySequence dto = new DTOKeySequence();
            var dtoOrdinals = ordinals as ColumnOrdinals;
            if (dtoOrdinals.Code >= 0)  dto.Code = GetString(reader, dtoOrdinals.Code); 
            if (dtoOrdinals.Name >= 0)  dto.Name = GetString(reader, dtoOrdinals.Name); 
            if (dtoOrdinals.Value >= 0)  dto.Value = GetString(reader, dtoOrdinals.Value); 
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!dtoOrdinals.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }
            // Marking the DTO as loaded and clearing its dirty flags last means an unchanged DTO
            // produces no update parameters.
            dto.IsNew = false;
            dto.ResetDirtyFields();
            return dto;
        }

        /// <summary>
        /// All three columns are sent, Code included, whatever the dirty flags say.
        /// </summary>
        public override LWParameterCollection GetParametersForInsert(DTOKeySequence dto)
        {
            var parameters = new LWParameterCollection();
            parameters.Add(new LWParameter(ColumnCode, dto.Code));
            parameters.Add(new LWParameter(ColumnName, dto.Name));
            parameters.Add(new LWParameter(ColumnValue, dto.Value));
            return parameters;
        }

        /// <summary>
        /// Only Name and Value can be updated, and each only when its dirty flag is set. Code is
        /// never sent here, so an update does not write a changed Code.
        /// </summary>
        public override LWParameterCollection GetParametersForUpdate(DTOKeySequence dto)
        {
            var parameters = new LWParameterCollection();
            if (dto.DirtyFields.Name) parameters.Add(new LWParameter(ColumnName, dto.Name)); 
            if (dto.DirtyFields.Value) parameters.Add(new LWParameter(ColumnValue, dto.Value)); 
            return parameters;
        }


        /// <summary>
        /// Stores the reader positions of Code, Name and Value for one reader layout.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int Code { get; set; }
            public int Name { get; set; }
            public int Value { get; set; }
            public ColumnOrdinals(int columnCount) : base(columnCount) { } 
        }
    }
}
