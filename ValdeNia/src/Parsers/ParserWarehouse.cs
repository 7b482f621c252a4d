/*
 * Describes the OWHS table as three columns and turns data-reader rows into DTOWarehouse objects,
 * in the same sequence as ParserSerialNumber: InitializeTable and InitializeColumns supply
 * metadata, GetColumnOrdinals resolves and flags column positions, and GetDTO reads the flagged
 * columns into typed properties and every other column into UserFields.
 */
using ValdeNia.DataObjects;
using FennoVia;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using SAPbobsCOM;

namespace ValdeNia.Parsers
{
    public class ParserWarehouse : LWParser<DTOWarehouse>
    {
        private void OnCreated() { }

        public ParserWarehouse()
            : base()
        {
            this.OnCreated();
        }

        public LWColumn ColumnWarehouseCode { get; private set; }
        public LWColumn ColumnWarehouseName { get; private set; }
        public LWColumn ColumnInactiveYN { get; private set; }

        protected override void InitializeTable()
        {
            base.Table = new LWTable("OWHS", DB.Warehouse, default(LWTableAttribute), "");
        }

        protected override void InitializeColumns()
        {
            // WarehouseCode is the only column here built with the first boolean false and the
            // second true; GetDTO reads it with the non-null GetString, while the two columns
            // whose first flag is true are read with *Null getters.
            this.ColumnWarehouseCode = new LWColumn("WhsCode", DB.Warehouse__WarehouseCode, default(LWColumnAttribute), 8, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, false, true, null, null, null, null);
            this.ColumnWarehouseName = new LWColumn("WhsName", DB.Warehouse__WarehouseName, default(LWColumnAttribute), 100, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);
            // Inactive is stored as "N" or "Y", but GetDTO reads it through GetBoolNull rather
            // than a code-to-enum switch, so turning these two codes into a value happens inside
            // that getter.
            List<LWValidValue> ColumnInactiveYN_ValidValues = new List<LWValidValue>(new LWValidValue[] { 
				new LWValidValue("N", DB._No),
				new LWValidValue("Y", DB._Yes), 
			});
            this.ColumnInactiveYN = new LWColumn("Inactive", DB.Warehouse__InactiveYN, default(LWColumnAttribute), 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, ColumnInactiveYN_ValidValues, null, null);
            base.Columns = new LWColumn[] { this.ColumnWarehouseCode, this.ColumnWarehouseName, this.ColumnInactiveYN };
        }

        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int WarehouseCode { get; set; }
            public int WarehouseName { get; set; }
            public int InactiveYN { get; set; }

            public ColumnOrdinals(int columnCount)
                : base(columnCount) { }
        }

        /// <summary>
        /// Resolves each of the three column names to a reader position and flags it with
        /// SetDTOField; a column resolved here without that call would be read into its property
        /// and also copied into UserFields.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            var ordinals = new ColumnOrdinals(reader.FieldCount);

            ordinals.WarehouseCode = reader.GetOrdinal(this.ColumnWarehouseCode.Name);
            ordinals.SetDTOField(ordinals.WarehouseCode);

            ordinals.WarehouseName = reader.GetOrdinal(this.ColumnWarehouseName.Name);
            ordinals.SetDTOField(ordinals.WarehouseName);

            ordinals.InactiveYN = reader.GetOrdinal(this.ColumnInactiveYN.Name);
            ordinals.SetDTOField(ordinals.InactiveYN);


            return ordinals;
        }

        public override DTOWarehouse GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOWarehouse();
            // As in ParserSerialNumber, the cast needs this class's ColumnOrdinals; any other type
            // leaves columnOrdinals null and the next line throws.
            var columnOrdinals = ordinals as ColumnOrdinals;

            if (columnOrdinals.WarehouseCode >= 0) dto.WarehouseCode = this.GetString(reader, columnOrdinals.WarehouseCode);
            if (columnOrdinals.WarehouseName >= 0) dto.WarehouseName = this.GetStringNull(reader, columnOrdinals.WarehouseName);
            if (columnOrdinals.InactiveYN >= 0) dto.InactiveYN = this.GetBoolNull(reader, columnOrdinals.InactiveYN);

            // With a reader returning WhsCode, WhsName, Inactive and one extra column, FieldCount
            // is 4, positions 0 to 2 are flagged, and only the fourth column lands in UserFields
            // under its reader name.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!columnOrdinals.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), this.GetValueNull(reader, i));
                }
            }
            // Clears the new flag and the dirty state only after every assignment, so a loaded
            // warehouse starts out as an existing record with no pending changes.
            dto.IsNew = false;
            dto.ResetDirtyFields();
            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOWarehouse dto)
        {
            LWParameterCollection ret = new LWParameterCollection();

            return ret;
        }

        public override LWParameterCollection GetParametersForUpdate(DTOWarehouse dto)
        {
            LWParameterCollection ret = new LWParameterCollection();

            return ret;
        }

    }
}
