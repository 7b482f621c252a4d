/*
 * Reads rows of the OQCN system table into DTOQueryCategory objects, each a numeric ID and an
 * optional name. InitializeColumns defines the two columns, GetColumnOrdinals finds their
 * positions in a reader's result, and GetDTO fills one DTO per row and puts any remaining columns
 * into UserFields. Both parameter methods return empty collections, so nothing is written through
 * this parser.
 */
using System.Data;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
    public class ParserQueryCategory : LWParser<DTOQueryCategory>
    {
        #region *** Auto-generated code, do not modify! ***

        private void OnCreated()
        {
        }

        public ParserQueryCategory()
        {
            OnCreated();
        }

        public LWColumn ColumnCategoryID { get; private set; }

        public LWColumn ColumnCategoryName { get; private set; }

        protected override void InitializeTable()
        {
            // OQCN is declared as a system table.
            Table = new LWTable("OQCN", LWResource.QueryCategory, LWTableAttribute.System, "");
        }

        protected override void InitializeColumns()
        {
            ColumnCategoryID = new LWColumn("CategoryId", LWResource.QueryCategory__CategoryID, LWColumnAttribute.System, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, false, true);
            // CategoryName is the only nullable column, size 50, and is read with GetStringNull.
            // CategoryID uses GetInt.
            ColumnCategoryName = new LWColumn("CatName", LWResource.QueryCategory__CategoryName, LWColumnAttribute.System, 50, IsNull: true);

            Columns = new LWColumn[] {
                ColumnCategoryID,
                ColumnCategoryName,
            };
        }

        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            // Positions are recorded for the two mapped columns. Every other column is left for
            // GetDTO's UserFields loop.
            var ordinals = new ColumnOrdinals(reader.FieldCount);

            ordinals.CategoryID = reader.GetOrdinal(this.ColumnCategoryID.Name);
            ordinals.SetDTOField(ordinals.CategoryID);

            ordinals.CategoryName = reader.GetOrdinal(this.ColumnCategoryName.Name);
            ordinals.SetDTOField(ordinals.CategoryName);

            return ordinals;
        }

        public override DTOQueryCategory GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOQueryCategory();
            // Ordinals from a different parser type make this cast null, and the reads below would
            // then throw.
            var ordinal = ordinals as ColumnOrdinals;

            if (ordinal.CategoryID >= 0) dto.CategoryID = GetInt(reader, ordinal.CategoryID);
            if (ordinal.CategoryName >= 0) dto.CategoryName = GetStringNull(reader, ordinal.CategoryName);

            // For example, a reader with CategoryId, CatName and one more column at position 2
            // adds only that third column to UserFields.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!ordinal.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }

            dto.IsNew = false;
            // Runs after both assignments so the returned DTO carries no dirty flags.
            dto.ResetDirtyFields();

            return dto;
        }

        /// <summary>
        /// Empty collection; dto is not read.
        /// </summary>
        public override LWParameterCollection GetParametersForInsert(DTOQueryCategory dto)
        {
            var parameters = new LWParameterCollection();

            return parameters;
        }

        /// <summary>
        /// Empty collection regardless of dirty flags.
        /// </summary>
        public override LWParameterCollection GetParametersForUpdate(DTOQueryCategory dto)
        {
            var parameters = new LWParameterCollection();

            return parameters;
        }

        /// <summary>
        /// Two resolved reader positions, each 0 until GetColumnOrdinals sets it.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int CategoryID { get; set; }

            public int CategoryName { get; set; }

            public ColumnOrdinals(int columnCount)
                : base(columnCount)
            {
            }
        }

        #endregion
    }
}
