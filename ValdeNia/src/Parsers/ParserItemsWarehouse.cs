/*
 * Maps rows of the OITW table to DTOItemsWarehouse objects in the same way as the item parser. Two
 * columns carry item and warehouse codes, and three float columns carry quantities that are read
 * as nullable decimals. GetColumnOrdinals must be called for a reader before GetDTO, which needs
 * the returned ColumnOrdinals both for column positions and for deciding which reader columns
 * become user fields.
 */
using System.Data;
using ValdeNia.DataObjects;
using FennoVia;
using SAPbobsCOM;

namespace ValdeNia.Parsers
{
    public class ParserItemsWarehouse : LWParser<DTOItemsWarehouse>
    {
        /// <summary>
        /// Initializes the parser
        /// </summary>
        protected override void InitializeTable()
        {
            Table = new LWTable("OITW", DB.ItemsWarehouse);
        }
        /// <summary>
        /// Initializes all columns
        /// </summary>
        protected override void InitializeColumns()
        {
            // ItemNo and WarehouseCode are the two columns with the flag pair false, true, and
            // GetDTO reads both with the non-null GetString.
            ColumnItemNo = new LWColumn("ItemCode", DB.ItemsWarehouse__ItemNo, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true, null, null, null, null);
            ColumnWarehouseCode = new LWColumn("WhsCode", DB.ItemsWarehouse__WarehouseCode, LWColumnAttribute.None, 8, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true, null, null, null, null);
            // The three quantity columns are declared db_Float with size 40, and GetDTO returns
            // them as nullable decimals through GetDecimalNull.
            ColumnInStock = new LWColumn("OnHand", DB.ItemsWarehouse__InStock, LWColumnAttribute.None, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // The Defined property is backed by the column named IsCommited, so the DTO property
            // names do not follow the database names.
            ColumnDefined = new LWColumn("IsCommited", DB.ItemsWarehouse__Defined, LWColumnAttribute.None, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnOrdered = new LWColumn("OnOrder", DB.ItemsWarehouse__Ordered, LWColumnAttribute.None, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_None, true, false, null, null, null, null);

            Columns = new [] {ColumnItemNo, ColumnWarehouseCode, ColumnInStock, ColumnDefined, ColumnOrdered};
        }

        /// <summary>
        /// Stores all visible columns
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            // Sizing by FieldCount makes DTOFields indexed by reader column position, and each
            // SetDTOField call below flags one of the five mapped columns.
            var ords = new ColumnOrdinals(reader.FieldCount);

            ords.ItemNo = reader.GetOrdinal(ColumnItemNo.Name);
            ords.SetDTOField(ords.ItemNo);

            ords.WarehouseCode = reader.GetOrdinal(ColumnWarehouseCode.Name);
            ords.SetDTOField(ords.WarehouseCode);

            ords.InStock = reader.GetOrdinal(ColumnInStock.Name);
            ords.SetDTOField(ords.InStock);

            ords.Defined = reader.GetOrdinal(ColumnDefined.Name);
            ords.SetDTOField(ords.Defined);

            ords.Ordered = reader.GetOrdinal(ColumnOrdered.Name);
            ords.SetDTOField(ords.Ordered);

            return ords;
        }

        public override DTOItemsWarehouse GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOItemsWarehouse();
            // Ordinals from another parser make this cast null, and reading ords.ItemNo then
            // throws NullReferenceException.
            var ords = ordinals as ColumnOrdinals;

            if (ords.ItemNo >= 0) dto.ItemNo = GetString(reader, ords.ItemNo);
            if (ords.WarehouseCode >= 0) dto.WarehouseCode = GetString(reader, ords.WarehouseCode);
            if (ords.InStock >= 0) dto.InStock = GetDecimalNull(reader, ords.InStock);
            if (ords.Defined >= 0) dto.Defined = GetDecimalNull(reader, ords.Defined);
            if (ords.Ordered >= 0) dto.Ordered = GetDecimalNull(reader, ords.Ordered);

            // Every reader column not flagged in GetColumnOrdinals ends up in UserFields keyed by
            // its reader name, for example a sixth selected column next to the five mapped ones.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!ords.DTOFields[i])
                    // This column was not used to create the DTO -> add it as user field
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
            }

            // Marks the DTO as loaded and clears dirty tracking, and does so only after all values
            // have been set.
            dto.IsNew = false;
            dto.ResetDirtyFields();

            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOItemsWarehouse dto)
        {
            // Returns an empty collection without reading the DTO; the update variant below
            // behaves the same way.
            var parameters = new LWParameterCollection();
            return parameters;
        }

        public override LWParameterCollection GetParametersForUpdate(DTOItemsWarehouse dto)
        {
            var parameters = new LWParameterCollection();
            return parameters;
        }

        #region ColumnOrdinals
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int ItemNo { get; set; }
            public int WarehouseCode { get; set; }
            public int InStock { get; set; }
            public int Defined { get; set; }
            public int Ordered { get; set; }
            public ColumnOrdinals(int columnCount) : base(columnCount) {}
        
        }
        #endregion ColumnOrdinals

        private void OnCreated()
        {
        
        }
        
        public ParserItemsWarehouse()
        {
            OnCreated();
        }
        
        public LWColumn ColumnItemNo { get; private set; }
        public LWColumn ColumnWarehouseCode { get; private set; }
        public LWColumn ColumnInStock { get; private set; }
        public LWColumn ColumnDefined { get; private set; }
        public LWColumn ColumnOrdered { get; private set; }
    }
}
