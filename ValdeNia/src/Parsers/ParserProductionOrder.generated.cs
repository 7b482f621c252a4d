/*
 * Maps rows of the OWOR table to DTOProductionOrder objects and converts the one-letter status
 * codes to and from the DTOProductionOrder.VVStatus enumeration. The column definitions describe
 * ten columns, and GetColumnOrdinals locates them in a reader and registers them in DTOFields.
 * GetDTO then reads a row using those ordinals, sends Status through VVStatusToEnum and puts any
 * unregistered column into UserFields. VVStatusToString is the reverse mapping. As in the other
 * parsers, the ColumnOrdinals returned by GetColumnOrdinals must be passed to GetDTO for the same
 * reader layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ValdeNia.DataObjects;
using FennoVia;
using SAPbobsCOM;

namespace ValdeNia.Parsers
{
    public partial class ParserProductionOrder : LWParser<DTOProductionOrder>
    {
        /// <summary>
        /// Initializes the parser
        /// </summary>
        protected override void InitializeTable()
        {
            Table = new LWTable("OWOR", DB.ProductionOrder);
        }

        /// <summary>
        /// Initializes all columns
        /// </summary>
        protected override void InitializeColumns()
        {
            // DocEntry is the one column with the flag pair false, true, and DocNum has false,
            // false. Both are read with the non-null GetInt, whereas Series, also numeric, uses
            // GetIntNull.
            ColumnDocEntry = new LWColumn("DocEntry", DB.ProductionOrder__DocEntry, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, true, null, null, null, null);
            ColumnDocNum = new LWColumn("DocNum", DB.ProductionOrder__DocNum, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, false, null, null, null, null);
            ColumnProductCode = new LWColumn("ItemCode", DB.ProductionOrder__ProductCode, LWColumnAttribute.None, 50, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // The four valid status codes here must stay in step with the switch statements in
            // VVStatusToEnum and VVStatusToString. Note that L stands for Closed and C stands for
            // Canceled.
            ColumnStatus = new LWColumn("Status", DB.ProductionOrder__Status, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, new List<LWValidValue>() { new LWValidValue("P", DB.ProductionOrder__Status__Planned),new LWValidValue("R", DB.ProductionOrder__Status__Released),new LWValidValue("L", DB.ProductionOrder__Status__Closed),new LWValidValue("C", DB.ProductionOrder__Status__Canceled)}, null, null);
            // The three quantity columns are db_Float and are read as nullable decimals.
            ColumnPlannedQuantity = new LWColumn("PlannedQty", DB.ProductionOrder__PlannedQuantity, LWColumnAttribute.None, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnCompletedQuantity = new LWColumn("CmpltQty", DB.ProductionOrder__CompletedQuantity, LWColumnAttribute.None, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnRejectedQuantity = new LWColumn("RjctQty", DB.ProductionOrder__RejectedQuantity, LWColumnAttribute.None, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // DueDate is declared db_Date with size 8 and is read with GetDateTimeNull.
            ColumnDueDate = new LWColumn("DueDate", DB.ProductionOrder__DueDate, LWColumnAttribute.None, 8, BoFieldTypes.db_Date, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnWarehouse = new LWColumn("Warehouse", DB.ProductionOrder__Warehouse, LWColumnAttribute.None, 8, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnSeries = new LWColumn("Series", DB.ProductionOrder__Series, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);

            Columns = new [] { ColumnDocEntry, ColumnDocNum, ColumnProductCode, ColumnStatus, ColumnPlannedQuantity, ColumnCompletedQuantity, ColumnRejectedQuantity, ColumnDueDate, ColumnWarehouse, ColumnSeries };
        }

        /// <summary>
        /// Stores all visible columns
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            // Sized to FieldCount so that DTOFields has one flag per reader column position.
            var ords = new ColumnOrdinals(reader.FieldCount);

            // Lookups go by LWColumn.Name, and each ordinal found is flagged with SetDTOField so
            // that GetDTO keeps that column out of UserFields.
            ords.DocEntry = reader.GetOrdinal(ColumnDocEntry.Name);
            ords.SetDTOField(ords.DocEntry);

            ords.DocNum = reader.GetOrdinal(ColumnDocNum.Name);
            ords.SetDTOField(ords.DocNum);

            ords.ProductCode = reader.GetOrdinal(ColumnProductCode.Name);
            ords.SetDTOField(ords.ProductCode);

            ords.Status = reader.GetOrdinal(ColumnStatus.Name);
            ords.SetDTOField(ords.Status);

            ords.PlannedQuantity = reader.GetOrdinal(ColumnPlannedQuantity.Name);
            ords.SetDTOField(ords.PlannedQuantity);

            ords.CompletedQuantity = reader.GetOrdinal(ColumnCompletedQuantity.Name);
            ords.SetDTOField(ords.CompletedQuantity);

            ords.RejectedQuantity = reader.GetOrdinal(ColumnRejectedQuantity.Name);
            ords.SetDTOField(ords.RejectedQuantity);

            ords.DueDate = reader.GetOrdinal(ColumnDueDate.Name);
            ords.SetDTOField(ords.DueDate);

            ords.Warehouse = reader.GetOrdinal(ColumnWarehouse.Name);
            ords.SetDTOField(ords.Warehouse);

            ords.Series = reader.GetOrdinal(ColumnSeries.Name);
            ords.SetDTOField(ords.Series);

            return ords;
        }

        public override DTOProductionOrder GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOProductionOrder();
            // A ColumnOrdinals from a different parser turns this into null, and the DocEntry
            // check below then throws NullReferenceException.
            var ords = ordinals as ColumnOrdinals;

            if (ords.DocEntry >= 0) dto.DocEntry = GetInt(reader, ords.DocEntry);
            if (ords.DocNum >= 0) dto.DocNum = GetInt(reader, ords.DocNum);
            if (ords.ProductCode >= 0) dto.ProductCode = GetStringNull(reader, ords.ProductCode);
            // A null string from GetStringNull stays a null Status. Any code other than P, R, L or
            // C makes VVStatusToEnum throw, so one unexpected code aborts reading the whole row.
            if (ords.Status >= 0) dto.Status = VVStatusToEnum(GetStringNull(reader, ords.Status));
            if (ords.PlannedQuantity >= 0) dto.PlannedQuantity = GetDecimalNull(reader, ords.PlannedQuantity);
            if (ords.CompletedQuantity >= 0) dto.CompletedQuantity = GetDecimalNull(reader, ords.CompletedQuantity);
            if (ords.RejectedQuantity >= 0) dto.RejectedQuantity = GetDecimalNull(reader, ords.RejectedQuantity);
            if (ords.DueDate >= 0) dto.DueDate = GetDateTimeNull(reader, ords.DueDate);
            if (ords.Warehouse >= 0) dto.Warehouse = GetStringNull(reader, ords.Warehouse);
            if (ords.Series >= 0) dto.Series = GetIntNull(reader, ords.Series);

            // Example: selecting the ten mapped columns plus one extra column gives eleven
            // positions, ten of them flagged, so only the extra column is added to UserFields with
            // GetValueNull.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!ords.DTOFields[i])
                    // This column was not used to create the DTO -> add it as user field
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
            }

            // Marks the row as already existing and clears dirty tracking after all assignments,
            // so the loaded values form the starting state.
            dto.IsNew = false;
            dto.ResetDirtyFields();

            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOProductionOrder dto)
        {
            // Returns an empty collection without reading the DTO; GetParametersForUpdate below
            // does the same.
            var parameters = new LWParameterCollection();
            return parameters;
        }

        public override LWParameterCollection GetParametersForUpdate(DTOProductionOrder dto)
        {
            var parameters = new LWParameterCollection();
            return parameters;
        }

        #region VVStatus

        /// <summary>
        /// Returns the value of an enumeration element in a string table for the given value
        /// </summary>
        /// <param name="value">Value for whch the name is requested</param>
        /// <returns>Name of the enumeration element</returns>
        public DTOProductionOrder.VVStatus? VVStatusToEnum(string value)
        {
            // Null passes through as null before reaching the switch, so a missing status yields
            // null rather than an exception.
            if (value == null)
                return null;

            // Matching is exact and case-sensitive, so an empty string, a lowercase p or a value
            // with a trailing space all reach the default branch and throw.
            switch(value)
            {
                case "P": return DTOProductionOrder.VVStatus.Planned;
                case "R": return DTOProductionOrder.VVStatus.Released;
                case "L": return DTOProductionOrder.VVStatus.Closed;
                case "C": return DTOProductionOrder.VVStatus.Canceled;
                default:  throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// Get the value in the language/value table corresponding for a value of the enumeration element
        /// </summary>
        /// <param name="value">Value of the element-</param>
        /// <returns>Value corresponding in the table for the value of the element</returns>
        public string VVStatusToString(DTOProductionOrder.VVStatus? value)
        {
            // Null maps back to null, mirroring VVStatusToEnum.
            if (value.HasValue)
            {
                switch (value)
                {
                    case DTOProductionOrder.VVStatus.Planned: return "P";
                    case DTOProductionOrder.VVStatus.Released: return "R";
                    case DTOProductionOrder.VVStatus.Closed: return "L";
                    case DTOProductionOrder.VVStatus.Canceled: return "C";
                    // Reached by any VVStatus value other than the four handled here, for example
                    // a number cast to the enum.
                    default: throw new Exception("Invalid value: " + value.ToString());
                }
            }
            else
            {
                return null;
            }
        }
        #endregion VVStatus

        #region ColumnOrdinals
        /// <summary>
        /// Holds one reader position per mapped column. GetColumnOrdinals fills every property, and
        /// GetDTO reads a property only when its value is zero or more.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int DocEntry { get; set; }
            public int DocNum { get; set; }
            public int ProductCode { get; set; }
            public int Status { get; set; }
            public int PlannedQuantity { get; set; }
            public int CompletedQuantity { get; set; }
            public int RejectedQuantity { get; set; }
            public int DueDate { get; set; }
            public int Warehouse { get; set; }
            public int Series { get; set; }
            public ColumnOrdinals(int columnCount) : base(columnCount) {}
        
        }
        #endregion ColumnOrdinals


        public LWColumn ColumnDocEntry { get; private set; }
        public LWColumn ColumnDocNum { get; private set; }
        public LWColumn ColumnProductCode { get; private set; }
        public LWColumn ColumnStatus { get; private set; }
        public LWColumn ColumnPlannedQuantity { get; private set; }
        public LWColumn ColumnCompletedQuantity { get; private set; }
        public LWColumn ColumnRejectedQuantity { get; private set; }
        public LWColumn ColumnDueDate { get; private set; }
        public LWColumn ColumnWarehouse { get; private set; }
        public LWColumn ColumnSeries { get; private set; }
    }
}
