/*
 * Reads rows of the OUQR system table into DTOQuery objects: internal key, category, description
 * and query text. InitializeColumns defines four system columns, GetColumnOrdinals resolves their
 * positions in a reader's result, and GetDTO fills one DTO per row and moves every other column
 * into UserFields. Both parameter methods return an empty collection and take nothing from the
 * DTO, so nothing is written back through this parser.
 */
using System.Data;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
    public class ParserQuery : LWParser<DTOQuery>
    {
        #region *** Auto-generated code, do not modify! ***

        private void OnCreated()
        {
        }

        public ParserQuery()
        {
            OnCreated();
        }

        public LWColumn ColumnInternalKey { get; private set; }

        public LWColumn ColumnQueryCategory { get; private set; }

        public LWColumn ColumnQueryDescription { get; private set; }

        public LWColumn ColumnQuery { get; private set; }

        protected override void InitializeTable()
        {
            // OUQR is declared with LWTableAttribute.System, not User.
            Table = new LWTable("OUQR", LWResource.Query, LWTableAttribute.System, "");
        }

        protected override void InitializeColumns()
        {
            // InternalKey and QueryCategory both pass the same explicit numeric type, subtype and
            // two trailing boolean arguments as the Code columns in the other parsers.
            ColumnInternalKey = new LWColumn("IntrnalKey", LWResource.Query__InternalKey, LWColumnAttribute.System, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, false, true);
            ColumnQueryCategory = new LWColumn("QCategory", LWResource.Query__QueryCategory, LWColumnAttribute.System, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, false, true);
            ColumnQueryDescription = new LWColumn("QName", LWResource.Query__QueryDescription, LWColumnAttribute.System, 100);
            // Only the query text is a memo column declared IsNull. GetDTO reads it with
            // GetStringNull, while the other three use GetInt or GetString.
            ColumnQuery = new LWColumn("QString", LWResource.Query__Query, LWColumnAttribute.System, 256000, SAPbobsCOM.BoFieldTypes.db_Memo, IsNull: true);

            Columns = new LWColumn[] {
                ColumnInternalKey,
                ColumnQueryCategory,
                ColumnQueryDescription,
                ColumnQuery,
            };
        }

        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            // Ordinals are sized by the reader's column count, and each column below is located by
            // its OUQR name.
            var ordinals = new ColumnOrdinals(reader.FieldCount);

            ordinals.InternalKey = reader.GetOrdinal(this.ColumnInternalKey.Name);
            ordinals.SetDTOField(ordinals.InternalKey);

            ordinals.QueryCategory = reader.GetOrdinal(this.ColumnQueryCategory.Name);
            ordinals.SetDTOField(ordinals.QueryCategory);

            ordinals.QueryDescription = reader.GetOrdinal(this.ColumnQueryDescription.Name);
            ordinals.SetDTOField(ordinals.QueryDescription);

            ordinals.Query = reader.GetOrdinal(this.ColumnQuery.Name);
            ordinals.SetDTOField(ordinals.Query);

            return ordinals;
        }

        public override DTOQuery GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOQuery();
            // Passing ordinals not built by this parser makes the cast null, and the next line
            // would throw.
            var ordinal = ordinals as ColumnOrdinals;

            // Each guard reads a field only when its ordinal is not negative. A skipped field
            // keeps the new DTO's default.
            if (ordinal.InternalKey >= 0) dto.InternalKey = GetInt(reader, ordinal.InternalKey);
            if (ordinal.QueryCategory >= 0) dto.QueryCategory = GetInt(reader, ordinal.QueryCategory);
            if (ordinal.QueryDescription >= 0) dto.QueryDescription = GetString(reader, ordinal.QueryDescription);
            if (ordinal.Query >= 0) dto.Query = GetStringNull(reader, ordinal.Query);

            // Any selected column other than the four mapped ones, for example an extra joined
            // column, is stored in UserFields by its reader name.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!ordinal.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }

            dto.IsNew = false;
            // Dirty flags are cleared after all assignments, so the DTO starts with no pending
            // changes.
            dto.ResetDirtyFields();

            return dto;
        }

        /// <summary>
        /// Returns a new empty collection; no value from dto is used.
        /// </summary>
        public override LWParameterCollection GetParametersForInsert(DTOQuery dto)
        {
            var parameters = new LWParameterCollection();

            return parameters;
        }

        /// <summary>
        /// Returns a new empty collection whatever the DTO's dirty flags are.
        /// </summary>
        public override LWParameterCollection GetParametersForUpdate(DTOQuery dto)
        {
            var parameters = new LWParameterCollection();

            return parameters;
        }

        /// <summary>
        /// Holds the four resolved reader positions. Each one is 0 until GetColumnOrdinals assigns
        /// it.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int InternalKey { get; set; }

            public int QueryCategory { get; set; }

            public int QueryDescription { get; set; }

            public int Query { get; set; }

            public ColumnOrdinals(int columnCount)
                : base(columnCount)
            {
            }
        }

        #endregion
    }
}
