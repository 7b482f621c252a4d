/*
 * Describes the OSRI table to the LWParser base as eleven typed columns and turns data-reader rows
 * into DTOSerialNumber objects. InitializeTable and InitializeColumns supply the table and column
 * metadata. GetColumnOrdinals resolves each column name to a reader position and flags it as a DTO
 * field, and GetDTO takes that ordinals object to fill typed properties for a row. Any reader
 * column left unflagged is copied into the DTO's UserFields by name. Status is stored as the codes
 * "0" and "1", and the two VVStatus methods convert between those codes and the
 * DTOSerialNumber.VVStatus enum.
 */
using ValdeNia.DataObjects;
using FennoVia;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using SAPbobsCOM;

namespace ValdeNia.Parsers
{
    public class ParserSerialNumber : LWParser<DTOSerialNumber>
    {
        /// <summary>
        /// Empty hook that the constructor calls last; as written it does nothing.
        /// </summary>
        private void OnCreated() { }

        public ParserSerialNumber()
            : base()
        {
            this.OnCreated();
        }

        /// <summary>
        /// Each column property is assigned once in InitializeColumns and read back by its Name in
        /// GetColumnOrdinals.
        /// </summary>
        public LWColumn ColumnItemCode { get; private set; }
        public LWColumn ColumnSystemNumber { get; private set; }
        public LWColumn ColumnManufacturerSerialNo { get; private set; }
        public LWColumn ColumnSerialNumber { get; private set; }
        public LWColumn ColumnExpirationDate { get; private set; }
        public LWColumn ColumnManufacturingDate { get; private set; }
        public LWColumn ColumnAdmissionDate { get; private set; }
        public LWColumn ColumnWarehouseCode { get; private set; }
        public LWColumn ColumnLocation { get; private set; }
        public LWColumn ColumnQuantity { get; private set; }
        public LWColumn ColumnStatus { get; private set; }

        protected override void InitializeTable()
        {
            base.Table = new LWTable("OSRI", DB.SerialNumber, default(LWTableAttribute), "");
        }

        protected override void InitializeColumns()
        {
            // The first boolean flag is false only for ItemCode, SystemNumber and Status, and
            // those are the three columns GetDTO reads with the non-null getters (GetString,
            // GetInt); every column flagged true is read with a *Null getter, so a changed flag
            // here needs the matching getter changed in GetDTO.
            this.ColumnItemCode = new LWColumn("ItemCode", DB.SerialNumber__ItemCode, default(LWColumnAttribute), 20, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, false, false, null, null, null, null);
            this.ColumnSystemNumber = new LWColumn("SysSerial", DB.SerialNumber__SystemNumber, default(LWColumnAttribute), 11, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, false, false, null, null, null, null);
            this.ColumnManufacturerSerialNo = new LWColumn("SuppSerial", DB.SerialNumber__ManufacturerSerialNo, default(LWColumnAttribute), 36, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);
            this.ColumnSerialNumber = new LWColumn("IntrSerial", DB.SerialNumber__SerialNumber, default(LWColumnAttribute), 36, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);
            this.ColumnExpirationDate = new LWColumn("ExpDate", DB.SerialNumber__ExpirationDate, default(LWColumnAttribute), 8, SAPbobsCOM.BoFieldTypes.db_Date, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);
            this.ColumnManufacturingDate = new LWColumn("PrdDate", DB.SerialNumber__ManufacturingDate, default(LWColumnAttribute), 8, SAPbobsCOM.BoFieldTypes.db_Date, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);
            this.ColumnAdmissionDate = new LWColumn("InDate", DB.SerialNumber__AdmissionDate, default(LWColumnAttribute), 8, SAPbobsCOM.BoFieldTypes.db_Date, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);
            this.ColumnWarehouseCode = new LWColumn("WhsCode", DB.SerialNumber__WarehouseCode, default(LWColumnAttribute), 8, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);
            this.ColumnLocation = new LWColumn("Located", DB.SerialNumber__Location, default(LWColumnAttribute), 100, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);
            // Quantity is declared as db_Float with size 40, but GetDTO reads it through
            // GetDecimalNull.
            this.ColumnQuantity = new LWColumn("Quantity", DB.SerialNumber__Quantity, default(LWColumnAttribute), 40, SAPbobsCOM.BoFieldTypes.db_Float, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null, null, null);
            // The codes "0" and "1" must match the strings in VVStatusToEnum and VVStatusToString;
            // a code added here without a case there makes GetDTO throw for any row that carries
            // it.
            List<LWValidValue> ColumnStatus_ValidValues = new List<LWValidValue>(new LWValidValue[] { 
				new LWValidValue("0", DB.SerialNumber__Status__Available),
				new LWValidValue("1", DB.SerialNumber__Status__Unavailable), 
			});
            this.ColumnStatus = new LWColumn("Status", DB.SerialNumber__Status, default(LWColumnAttribute), 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, false, false, null, ColumnStatus_ValidValues, null, null);
            // Lists all eleven column properties for the base, so each must already be assigned
            // above before this array is built.
            base.Columns = new LWColumn[] { this.ColumnItemCode, this.ColumnSystemNumber, this.ColumnManufacturerSerialNo, this.ColumnSerialNumber, this.ColumnExpirationDate, this.ColumnManufacturingDate, this.ColumnAdmissionDate, this.ColumnWarehouseCode, this.ColumnLocation, this.ColumnQuantity, this.ColumnStatus };
        }

        /// <summary>
        /// Holds the reader position of each mapped column and is built with the reader's
        /// FieldCount, the same bound GetDTO uses when it indexes DTOFields.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int ItemCode { get; set; }
            public int SystemNumber { get; set; }
            public int ManufacturerSerialNo { get; set; }
            public int SerialNumber { get; set; }
            public int ExpirationDate { get; set; }
            public int ManufacturingDate { get; set; }
            public int AdmissionDate { get; set; }
            public int WarehouseCode { get; set; }
            public int Location { get; set; }
            public int Quantity { get; set; }
            public int Status { get; set; }

            public ColumnOrdinals(int columnCount)
                : base(columnCount) { }
        }

        /// <summary>
        /// Looks up each column by Name with IDataReader.GetOrdinal and passes the position to
        /// SetDTOField; GetDTO relies on these flags to keep mapped columns out of UserFields, so a
        /// new column needs both its ordinal assignment and its SetDTOField call here.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            var ordinals = new ColumnOrdinals(reader.FieldCount);

            ordinals.ItemCode = reader.GetOrdinal(this.ColumnItemCode.Name);
            ordinals.SetDTOField(ordinals.ItemCode);

            ordinals.SystemNumber = reader.GetOrdinal(this.ColumnSystemNumber.Name);
            ordinals.SetDTOField(ordinals.SystemNumber);

            ordinals.ManufacturerSerialNo = reader.GetOrdinal(this.ColumnManufacturerSerialNo.Name);
            ordinals.SetDTOField(ordinals.ManufacturerSerialNo);

            ordinals.SerialNumber = reader.GetOrdinal(this.ColumnSerialNumber.Name);
            ordinals.SetDTOField(ordinals.SerialNumber);

            ordinals.ExpirationDate = reader.GetOrdinal(this.ColumnExpirationDate.Name);
            ordinals.SetDTOField(ordinals.ExpirationDate);

            ordinals.ManufacturingDate = reader.GetOrdinal(this.ColumnManufacturingDate.Name);
            ordinals.SetDTOField(ordinals.ManufacturingDate);

            ordinals.AdmissionDate = reader.GetOrdinal(this.ColumnAdmissionDate.Name);
            ordinals.SetDTOField(ordinals.AdmissionDate);

            ordinals.WarehouseCode = reader.GetOrdinal(this.ColumnWarehouseCode.Name);
            ordinals.SetDTOField(ordinals.WarehouseCode);

            ordinals.Location = reader.GetOrdinal(this.ColumnLocation.Name);
            ordinals.SetDTOField(ordinals.Location);

            ordinals.Quantity = reader.GetOrdinal(this.ColumnQuantity.Name);
            ordinals.SetDTOField(ordinals.Quantity);

            ordinals.Status = reader.GetOrdinal(this.ColumnStatus.Name);
            ordinals.SetDTOField(ordinals.Status);


            return ordinals;
        }

        /// <summary>
        /// Expects the ordinals object produced by this parser's GetColumnOrdinals; any other
        /// LWColumnOrdinals type makes the as-cast yield null and the first ordinal check throw a
        /// NullReferenceException.
        /// </summary>
        public override DTOSerialNumber GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOSerialNumber();
            var columnOrdinals = ordinals as ColumnOrdinals;

            // Each property is filled only when its ordinal is zero or greater; otherwise it keeps
            // whatever value the new DTO was constructed with.
            if (columnOrdinals.ItemCode >= 0) dto.ItemCode = this.GetString(reader, columnOrdinals.ItemCode);
            if (columnOrdinals.SystemNumber >= 0) dto.SystemNumber = this.GetInt(reader, columnOrdinals.SystemNumber);
            if (columnOrdinals.ManufacturerSerialNo >= 0) dto.ManufacturerSerialNo = this.GetStringNull(reader, columnOrdinals.ManufacturerSerialNo);
            if (columnOrdinals.SerialNumber >= 0) dto.SerialNumber = this.GetStringNull(reader, columnOrdinals.SerialNumber);
            if (columnOrdinals.ExpirationDate >= 0) dto.ExpirationDate = this.GetDateTimeNull(reader, columnOrdinals.ExpirationDate);
            if (columnOrdinals.ManufacturingDate >= 0) dto.ManufacturingDate = this.GetDateTimeNull(reader, columnOrdinals.ManufacturingDate);
            if (columnOrdinals.AdmissionDate >= 0) dto.AdmissionDate = this.GetDateTimeNull(reader, columnOrdinals.AdmissionDate);
            if (columnOrdinals.WarehouseCode >= 0) dto.WarehouseCode = this.GetStringNull(reader, columnOrdinals.WarehouseCode);
            if (columnOrdinals.Location >= 0) dto.Location = this.GetStringNull(reader, columnOrdinals.Location);
            if (columnOrdinals.Quantity >= 0) dto.Quantity = this.GetDecimalNull(reader, columnOrdinals.Quantity);
            // Status text goes through VVStatusToEnum, so any text other than "0" or "1" throws
            // and stops building this row.
            if (columnOrdinals.Status >= 0) dto.Status = this.VVStatusToEnum(this.GetString(reader, columnOrdinals.Status));

            // Every reader column whose DTOFields flag was not set is copied by name into
            // UserFields; with the eleven mapped columns at positions 0 to 10 and one extra column
            // at 11, FieldCount is 12 and only position 11 is added, under its reader name.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!columnOrdinals.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), this.GetValueNull(reader, i));
                }
            }
            // Runs after every property assignment above, so the dirty-field reset covers all
            // values just loaded from the reader.
            dto.IsNew = false;
            dto.ResetDirtyFields();
            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOSerialNumber dto)
        {
            LWParameterCollection ret = new LWParameterCollection();

            return ret;
        }

        public override LWParameterCollection GetParametersForUpdate(DTOSerialNumber dto)
        {
            LWParameterCollection ret = new LWParameterCollection();

            return ret;
        }

        /// <summary>
        /// Maps the stored code to the enum: "0" gives Available, "1" gives Unavailable, and any
        /// other string, such as "2", throws an Exception whose message ends with the rejected
        /// value.
        /// </summary>
        public DTOSerialNumber.VVStatus VVStatusToEnum(string value)
        {
            switch (value)
            {
                case "0": return DTOSerialNumber.VVStatus.Available;
                case "1": return DTOSerialNumber.VVStatus.Unavailable;
                default: throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// Inverse of VVStatusToEnum, so values round-trip: Available gives "0", which
        /// VVStatusToEnum turns back into Available; an enum value with no case here, such as one
        /// cast from an undefined integer, throws.
        /// </summary>
        public string VVStatusToString(DTOSerialNumber.VVStatus value)
        {
            switch (value)
            {
                case DTOSerialNumber.VVStatus.Available: return "0";
                case DTOSerialNumber.VVStatus.Unavailable: return "1";
                default: throw new Exception("Invalid value: " + value.ToString());
            }
        }

    }
}
