/*
 * Maps rows of the RDOC system table to DTODocument objects holding a code, a name and a template
 * stored as memo data. GetColumnOrdinals finds the three columns in a reader, and GetDTO copies
 * them for each row, putting any other reader column into UserFields. Both parameter builders
 * return empty collections, so this parser supplies no values to write.
 */
using System.Data;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
    public class ParserDocument : LWParser<DTODocument>
    {
        private void OnCreated() { }
        public ParserDocument()
        {
            OnCreated();
        }
        public LWColumn ColumnCode { get; private set; }
        public LWColumn ColumnName { get; private set; }
        public LWColumn ColumnReportBinaryData { get; private set; }

        protected override void InitializeTable()
        {
            Table = new LWTable(
                "RDOC",
                LWResource.Document,
                LWTableAttribute.System,
                ""
            );
        }

        protected override void InitializeColumns()
        {
            ColumnCode = new LWColumn(
                "DocCode",
                LWResource.Document__Code,
                LWColumnAttribute.System,
                8,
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
                "DocName",
                LWResource.Document__Name,
                LWColumnAttribute.System,
                120,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                true,
                false,
                null,
                null,
                null,
                null
            );


            // The template is declared as a memo column of length 256000, and GetDTO reads it with
            // GetStringNull just as it reads the name.
            ColumnReportBinaryData = new LWColumn(
                "Template",
                LWResource.Document__ReportBinaryData,
                LWColumnAttribute.System,
                256000,
                SAPbobsCOM.BoFieldTypes.db_Memo,
                SAPbobsCOM.BoFldSubTypes.st_None,
                true,
                false,
                null,
                null,
                null,
                null
            );


            Columns = new LWColumn[]{ ColumnCode, ColumnName, ColumnReportBinaryData };
        }
        /// <summary>
        /// Needs all three column names in the reader, because IDataReader.GetOrdinal throws for a
        /// missing name. Each position it finds is marked with SetDTOField so that GetDTO leaves it
        /// out of UserFields.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);
            ordinals.Code = reader.GetOrdinal(ColumnCode.Name);
            ordinals.SetDTOField(ordinals.Code);
            ordinals.Name = reader.GetOrdinal(ColumnName.Name);
            ordinals.SetDTOField(ordinals.Name);
            ordinals.ReportBinaryData = reader.GetOrdinal(ColumnReportBinaryData.Name);
            ordinals.SetDTOField(ordinals.ReportBinaryData);
            return ordinals;
        }

        /// <summary>
        /// ordinals must come from this parser's GetColumnOrdinals for a reader with the same
        /// column layout; the as cast gives null for any other type. After copying, the DTO is
        /// marked as stored and its dirty flags are cleared.
        /// </summary>
        public override DTODocument GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        { 
            DTODocument dto = new DTODocument();
            var dtoOrdinals = ordinals as ColumnOrdinals;
            if (dtoOrdinals.Code >= 0)  dto.Code = GetString(reader, dtoOrdinals.Code); 
            if (dtoOrdinals.Name >= 0)  dto.Name = GetStringNull(reader, dtoOrdinals.Name); 
            if (dtoOrdinals.ReportBinaryData >= 0) dto.ReportBinaryData = GetStringNull(reader, dtoOrdinals.ReportBinaryData); 
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!dtoOrdinals.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }
            dto.IsNew = false;
            dto.ResetDirtyFields();
            return dto;
        }

        /// <summary>
        /// No DTO values become parameters: the collection is returned empty here, and also for
        /// update below.
        /// </summary>
        public override LWParameterCollection GetParametersForInsert(DTODocument dto)
        {
            var parameters = new LWParameterCollection();
            return parameters;
        }

        public override LWParameterCollection GetParametersForUpdate(DTODocument dto)
        {
            var parameters = new LWParameterCollection();
            return parameters;
        }


        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int Code { get; set; }
            public int Name { get; set; }
            public int ReportBinaryData { get; set; }
            public ColumnOrdinals(int columnCount) : base(columnCount) { } 
        }
    }
}
