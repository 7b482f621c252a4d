/*
 * Maps rows of the OITM table to DTOItem objects for the LWParser base class. InitializeTable and
 * InitializeColumns describe the table and its eight columns. GetColumnOrdinals then finds each
 * column's position in a given IDataReader and stores it in a ColumnOrdinals object, and GetDTO
 * uses that object to read one row into a DTOItem. GetColumnOrdinals has to run first, and its
 * result has to be passed on, because GetDTO relies on both the positions and the DTOFields flags
 * they carry. The insert and update parameter builders return empty collections.
 */
using System.Collections.Generic;
using System.Data;
using ValdeNia.DataObjects;
using FennoVia;
using SAPbobsCOM;

namespace ValdeNia.Parsers
{
    public class ParserItem : LWParser<DTOItem>
    {
        /// <summary>
        /// Initializes the parser
        /// </summary>
        protected override void InitializeTable()
        {
            Table = new LWTable("OITM", DB.Item);
        }
        /// <summary>
        /// Initializes all columns
        /// </summary>
        protected override void InitializeColumns()
        {
            // The three flag columns IsSerial, IsBatch and IsInventoryItem share the same two
            // valid values, N and Y, each paired with a DB text, and GetDTO reads them back with
            // GetBoolNull.
            ColumnIsSerial = new LWColumn("ManSerNum", DB.Item__IsSerial, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, new List<LWValidValue>() { new LWValidValue("N", DB._No),new LWValidValue("Y", DB._Yes)}, null, null);
            ColumnIsBatch = new LWColumn("ManBtchNum", DB.Item__IsBatch, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, new List<LWValidValue>() { new LWValidValue("N", DB._No),new LWValidValue("Y", DB._Yes)}, null, null);
            // ItemGroup is declared numeric with size 6, and GetDTO reads it as a nullable 16-bit
            // integer through GetInt16Null.
            ColumnItemGroup = new LWColumn("ItmsGrpCod", DB.Item__ItemGroup, LWColumnAttribute.None, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnItemDescription = new LWColumn("ItemName", DB.Item__ItemDescription, LWColumnAttribute.None, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // ItemCode is the only column here with the flag pair false, true, while all others
            // pass true, false. It is also the only one GetDTO reads with GetString instead of a
            // Null variant.
            ColumnItemCode = new LWColumn("ItemCode", DB.Item__ItemCode, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true, null, null, null, null);
            ColumnInventoryUoM = new LWColumn("InvntryUom", DB.Item__InventoryUoM, LWColumnAttribute.None, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnIsInventoryItem = new LWColumn("InvntItem", DB.Item__IsInventoryItem, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, new List<LWValidValue>() { new LWValidValue("N", DB._No),new LWValidValue("Y", DB._Yes)}, null, null);
            ColumnDefaultWarehouse = new LWColumn("DfltWH", DB.Item__DefaultWarehouse, LWColumnAttribute.None, 8, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);

            Columns = new [] {ColumnIsSerial, ColumnIsBatch, ColumnItemGroup, ColumnItemDescription, ColumnItemCode, ColumnInventoryUoM, ColumnIsInventoryItem, ColumnDefaultWarehouse};
        }

        /// <summary>
        /// Stores all visible columns
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            // Sizing by the reader's FieldCount makes the DTOFields flags line up one to one with
            // reader column positions, which is what GetDTO loops over.
            var ords = new ColumnOrdinals(reader.FieldCount);

            // Each column is looked up by LWColumn.Name, and its position is registered with
            // SetDTOField so that GetDTO treats that reader column as mapped rather than as a user
            // field.
            ords.IsSerial = reader.GetOrdinal(ColumnIsSerial.Name);
            ords.SetDTOField(ords.IsSerial);

            ords.IsBatch = reader.GetOrdinal(ColumnIsBatch.Name);
            ords.SetDTOField(ords.IsBatch);

            ords.ItemGroup = reader.GetOrdinal(ColumnItemGroup.Name);
            ords.SetDTOField(ords.ItemGroup);

            ords.ItemDescription = reader.GetOrdinal(ColumnItemDescription.Name);
            ords.SetDTOField(ords.ItemDescription);

            ords.ItemCode = reader.GetOrdinal(ColumnItemCode.Name);
            ords.SetDTOField(ords.ItemCode);

            ords.InventoryUoM = reader.GetOrdinal(ColumnInventoryUoM.Name);
            ords.SetDTOField(ords.InventoryUoM);

            ords.IsInventoryItem = reader.GetOrdinal(ColumnIsInventoryItem.Name);
            ords.SetDTOField(ords.IsInventoryItem);

            ords.DefaultWarehouse = reader.GetOrdinal(ColumnDefaultWarehouse.Name);
            ords.SetDTOField(ords.DefaultWarehouse);

            return ords;
        }

        public override DTOItem GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOItem();
            // The as cast yields null if the ordinals came from another parser's
            // GetColumnOrdinals, and the first property access below then throws
            // NullReferenceException.
            var ords = ordinals as ColumnOrdinals;

            // A property is assigned only when its ordinal is zero or more, so a negative ordinal
            // leaves that DTOItem property unassigned.
            if (ords.IsSerial >= 0) dto.IsSerial = GetBoolNull(reader, ords.IsSerial);
            if (ords.IsBatch >= 0) dto.IsBatch = GetBoolNull(reader, ords.IsBatch);
            if (ords.ItemGroup >= 0) dto.ItemGroup = GetInt16Null(reader, ords.ItemGroup);
            if (ords.ItemDescription >= 0) dto.ItemDescription = GetStringNull(reader, ords.ItemDescription);
            if (ords.ItemCode >= 0) dto.ItemCode = GetString(reader, ords.ItemCode);
            if (ords.InventoryUoM >= 0) dto.InventoryUoM = GetStringNull(reader, ords.InventoryUoM);
            if (ords.IsInventoryItem >= 0) dto.IsInventoryItem = GetBoolNull(reader, ords.IsInventoryItem);
            if (ords.DefaultWarehouse >= 0) dto.DefaultWarehouse = GetStringNull(reader, ords.DefaultWarehouse);

            // Example: a reader with 10 columns, 8 of them registered above, leaves 2 unflagged
            // positions, and those 2 columns are added to UserFields under their reader names with
            // GetValueNull.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!ords.DTOFields[i])
                    // This column was not used to create the DTO -> add it as user field
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
            }

            // The DTO stands for a row that already exists. Resetting dirty tracking after every
            // assignment above keeps the loaded values from counting as changes.
            dto.IsNew = false;
            dto.ResetDirtyFields();

            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOItem dto)
        {
            // No DTOItem property is read, and the collection is returned empty;
            // GetParametersForUpdate below does the same.
            var parameters = new LWParameterCollection();
            return parameters;
        }

        public override LWParameterCollection GetParametersForUpdate(DTOItem dto)
        {
            var parameters = new LWParameterCollection();
            return parameters;
        }

        #region ColumnOrdinals
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int IsSerial { get; set; }
            public int IsBatch { get; set; }
            public int ItemGroup { get; set; }
            public int ItemDescription { get; set; }
            public int ItemCode { get; set; }
            public int InventoryUoM { get; set; }
            public int IsInventoryItem { get; set; }
            public int DefaultWarehouse { get; set; }
            public ColumnOrdinals(int columnCount) : base(columnCount) {}
        
        }
        #endregion ColumnOrdinals

        private void OnCreated()
        {
        
        }
        
        /// <summary>
        /// The constructor only calls OnCreated, whose body is empty.
        /// </summary>
        public ParserItem()
        {
            OnCreated();
        }
        
        public LWColumn ColumnIsSerial { get; private set; }
        public LWColumn ColumnIsBatch { get; private set; }
        public LWColumn ColumnItemGroup { get; private set; }
        public LWColumn ColumnItemDescription { get; private set; }
        public LWColumn ColumnItemCode { get; private set; }
        public LWColumn ColumnInventoryUoM { get; private set; }
        public LWColumn ColumnIsInventoryItem { get; private set; }
        public LWColumn ColumnDefaultWarehouse { get; private set; }
    }
}
