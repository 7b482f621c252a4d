/*
 * Maps rows of the WOR1 table onto DTOProductionOrderLine objects for the LWParser base.
 * InitializeTable and InitializeColumns describe the table and its twelve columns, including the
 * fixed code sets for IssueType, ItemType and ResourceAllocation. GetColumnOrdinals finds each
 * column's position in a reader by name and marks it as a DTO field, and its result is passed to
 * GetDTO. GetDTO reads one row through those positions, turns coded values into enums with the
 * VV...ToEnum helpers, and copies every unmarked reader column into UserFields. The VV...ToString
 * and VV...ToInt helpers convert an enum back to its stored code.
 */
using ValdeNia.DataObjects;
using FennoVia;
using BXMWData;

using System;
using System.Collections.Generic;
using System.Data;

namespace ValdeNia.Parsers
{
    public class ParserProductionOrderLine : LWParser<DTOProductionOrderLine>
    {
        private void OnCreated()
        {
        }

        public ParserProductionOrderLine()
        {
            this.OnCreated();
        }

        /// <summary>
        /// Each Column property holds the column object built in InitializeColumns and is null
        /// until that method assigns it. GetColumnOrdinals reads its Name to find the column in a
        /// reader.
        /// </summary>
        public LWColumn ColumnDocEntry { get; private set; }

        public LWColumn ColumnLineNum { get; private set; }

        public LWColumn ColumnItemCode { get; private set; }

        public LWColumn ColumnBaseQuantity { get; private set; }

        public LWColumn ColumnPlannedQuantity { get; private set; }

        public LWColumn ColumnIssuedQuantity { get; private set; }

        public LWColumn ColumnIssueType { get; private set; }

        public LWColumn ColumnWarehouse { get; private set; }

        public LWColumn ColumnVisualOrder { get; private set; }

        public LWColumn ColumnItemType { get; private set; }

        public LWColumn ColumnAdditionalQuantity { get; private set; }

        public LWColumn ColumnResourceAllocation { get; private set; }

        protected override void InitializeTable()
        {
            this.Table = new LWTable("WOR1", DB.ProductionOrderLine);
        }

        protected override void InitializeColumns()
        {
            // DocEntry and LineNum are the only columns here built with the trailing false, true
            // arguments.
            this.ColumnDocEntry = new LWColumn("DocEntry", DB.ProductionOrderLine__DocEntry, default(LWColumnAttribute), 11, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, false, true);

            this.ColumnLineNum = new LWColumn("LineNum", DB.ProductionOrderLine__LineNum, default(LWColumnAttribute), 11, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, false, true);

            this.ColumnItemCode = new LWColumn("ItemCode", DB.ProductionOrderLine__ItemCode);

            this.ColumnBaseQuantity = new LWColumn("BaseQty", DB.ProductionOrderLine__BaseQuantity, default(LWColumnAttribute), 40, SAPbobsCOM.BoFieldTypes.db_Float);

            this.ColumnPlannedQuantity = new LWColumn("PlannedQty", DB.ProductionOrderLine__PlannedQuantity, default(LWColumnAttribute), 40, SAPbobsCOM.BoFieldTypes.db_Float);

            this.ColumnIssuedQuantity = new LWColumn("IssuedQty", DB.ProductionOrderLine__IssuedQuantity, default(LWColumnAttribute), 40, SAPbobsCOM.BoFieldTypes.db_Float);

            // Keep these codes in step with the switch cases in VVIssueTypeToEnum and
            // VVIssueTypeToString, because GetDTO converts through those methods, not through this
            // list.
            List<LWValidValue> validValuesColumnIssueType = new List<LWValidValue>()
            {
                new LWValidValue("M", DB.ProductionOrderLine__IssueType__Manual ),
                new LWValidValue("B", DB.ProductionOrderLine__IssueType__Backflush )
            };

            this.ColumnIssueType = new LWColumn("IssueType", DB.ProductionOrderLine__IssueType, default(LWColumnAttribute), 1, SAPbobsCOM.BoFieldTypes.db_Alpha, validValues:validValuesColumnIssueType);

            this.ColumnWarehouse = new LWColumn("wareHouse", DB.ProductionOrderLine__Warehouse, default(LWColumnAttribute), 8);

            this.ColumnVisualOrder = new LWColumn("VisOrder", DB.ProductionOrderLine__VisualOrder, default(LWColumnAttribute), 11, SAPbobsCOM.BoFieldTypes.db_Numeric);

            // ItemType codes are integers, unlike the one-letter codes of IssueType and
            // ResourceAllocation, so this column is db_Numeric and GetDTO reads it with GetIntNull
            // before VVItemTypeToEnum.
            List<LWValidValue> validValuesColumnItemType = new List<LWValidValue>()
            {
                new LWValidValue(4, DB.ProductionOrderLine__ItemType__Item ),
                new LWValidValue(290, DB.ProductionOrderLine__ItemType__Resource ),
                new LWValidValue(-18, DB.ProductionOrderLine__ItemType__Text )
            };

            this.ColumnItemType = new LWColumn("ItemType", DB.ProductionOrderLine__ItemType, default(LWColumnAttribute), 11, SAPbobsCOM.BoFieldTypes.db_Numeric, validValues:validValuesColumnItemType);

            this.ColumnAdditionalQuantity = new LWColumn("AdditQty", DB.ProductionOrderLine__AdditionalQuantity, default(LWColumnAttribute), 40, SAPbobsCOM.BoFieldTypes.db_Float);

            // The letter B is EndDateBackwards here but Backflush for IssueType. Each column has
            // its own converter, so a letter is decoded only by the converter for its own column.
            List<LWValidValue> validValuesColumnResourceAllocation = new List<LWValidValue>()
            {
                new LWValidValue("S", DB.ProductionOrderLine__ResourceAllocation__OnStartDate ),
                new LWValidValue("D", DB.ProductionOrderLine__ResourceAllocation__OnEndDate ),
                new LWValidValue("F", DB.ProductionOrderLine__ResourceAllocation__StartDateForwards ),
                new LWValidValue("B", DB.ProductionOrderLine__ResourceAllocation__EndDateBackwards )
            };

            this.ColumnResourceAllocation = new FennoVia.LWColumn("ResAlloc", DB.ProductionOrderLine__ResourceAllocation, default(LWColumnAttribute), 1, SAPbobsCOM.BoFieldTypes.db_Alpha, validValues:validValuesColumnResourceAllocation);

            // Columns lists all twelve column objects. A new column needs an entry here, a
            // property in ColumnOrdinals, a lookup in GetColumnOrdinals and a read in GetDTO. A
            // column that is never looked up in GetColumnOrdinals goes into UserFields whenever
            // the reader returns it.
            this.Columns = new LWColumn[] 
            {
                this.ColumnDocEntry, this.ColumnLineNum, this.ColumnItemCode, this.ColumnBaseQuantity, this.ColumnPlannedQuantity, this.ColumnIssuedQuantity,
                this.ColumnIssueType, this.ColumnWarehouse, this.ColumnVisualOrder, this.ColumnItemType, this.ColumnAdditionalQuantity, this.ColumnResourceAllocation
            };
        }

        /// <summary>
        /// Looks up each of the twelve columns by name and stores its position. SetDTOField marks
        /// that position so that the last loop in GetDTO does not copy the column into UserFields a
        /// second time. GetOrdinal on IDataReader throws for a name it does not find, so the reader
        /// must return all twelve columns.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            // The ordinals object is created from the reader's FieldCount, and GetDTO loops over
            // DTOFields up to that same FieldCount. It therefore fits only readers with the same
            // column layout.
            ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);
            ordinals.DocEntry = reader.GetOrdinal(this.ColumnDocEntry.Name);
            ordinals.SetDTOField(ordinals.DocEntry);
            ordinals.LineNum = reader.GetOrdinal(this.ColumnLineNum.Name);
            ordinals.SetDTOField(ordinals.LineNum);
            ordinals.ItemCode = reader.GetOrdinal(this.ColumnItemCode.Name);
            ordinals.SetDTOField(ordinals.ItemCode);
            ordinals.BaseQuantity = reader.GetOrdinal(this.ColumnBaseQuantity.Name);
            ordinals.SetDTOField(ordinals.BaseQuantity);
            ordinals.PlannedQuantity = reader.GetOrdinal(this.ColumnPlannedQuantity.Name);
            ordinals.SetDTOField(ordinals.PlannedQuantity);
            ordinals.IssuedQuantity = reader.GetOrdinal(this.ColumnIssuedQuantity.Name);
            ordinals.SetDTOField(ordinals.IssuedQuantity);
            ordinals.IssueType = reader.GetOrdinal(this.ColumnIssueType.Name);
            ordinals.SetDTOField(ordinals.IssueType);
            ordinals.Warehouse = reader.GetOrdinal(this.ColumnWarehouse.Name);
            ordinals.SetDTOField(ordinals.Warehouse);
            ordinals.VisualOrder = reader.GetOrdinal(this.ColumnVisualOrder.Name);
            ordinals.SetDTOField(ordinals.VisualOrder);
            ordinals.ItemType = reader.GetOrdinal(this.ColumnItemType.Name);
            ordinals.SetDTOField(ordinals.ItemType);
            ordinals.AdditionalQuantity = reader.GetOrdinal(this.ColumnAdditionalQuantity.Name);
            ordinals.SetDTOField(ordinals.AdditionalQuantity);
            ordinals.ResourceAllocation = reader.GetOrdinal(this.ColumnResourceAllocation.Name);
            ordinals.SetDTOField(ordinals.ResourceAllocation);

            return ordinals;
        }

        /// <summary>
        /// Builds one DTO from the reader's current row, using ordinals made by this parser's
        /// GetColumnOrdinals. For any other LWColumnOrdinals type the as cast yields null, and the
        /// first property access then throws. DocEntry and LineNum are the only columns read with
        /// GetInt; every other column goes through a Null variant of the reader helpers.
        /// </summary>
        public override DTOProductionOrderLine GetDTO(IDataReader reader, FennoVia.LWColumnOrdinals ordinals)
        {
            DTOProductionOrderLine dto = new DTOProductionOrderLine();
            ColumnOrdinals myOrdinals = ordinals as ColumnOrdinals;
            // Each read runs only when its ordinal is zero or greater, so a field with a negative
            // ordinal keeps the DTO's default value.
            if (myOrdinals.DocEntry >= 0) { dto.DocEntry = base.GetInt(reader, myOrdinals.DocEntry); }
            if (myOrdinals.LineNum >= 0) { dto.LineNum = base.GetInt(reader, myOrdinals.LineNum); }
            if (myOrdinals.ItemCode >= 0) { dto.ItemCode = base.GetStringNull(reader, myOrdinals.ItemCode); }
            if (myOrdinals.BaseQuantity >= 0) { dto.BaseQuantity = base.GetDecimalNull(reader, myOrdinals.BaseQuantity); }
            if (myOrdinals.PlannedQuantity >= 0) { dto.PlannedQuantity = base.GetDecimalNull(reader, myOrdinals.PlannedQuantity); }
            if (myOrdinals.IssuedQuantity >= 0) { dto.IssuedQuantity = base.GetDecimalNull(reader, myOrdinals.IssuedQuantity); }
            // Converts the raw code here. A code other than M or B, such as "X", throws from
            // VVIssueTypeToEnum, and the exception leaves GetDTO without a DTO for that row.
            if (myOrdinals.IssueType >= 0) { dto.IssueType = this.VVIssueTypeToEnum(base.GetStringNull(reader, myOrdinals.IssueType)); }
            if (myOrdinals.Warehouse >= 0) { dto.Warehouse = base.GetStringNull(reader, myOrdinals.Warehouse); }
            if (myOrdinals.VisualOrder >= 0) { dto.VisualOrder = base.GetIntNull(reader, myOrdinals.VisualOrder); }
            if (myOrdinals.ItemType >= 0) { dto.ItemType = this.VVItemTypeToEnum(base.GetIntNull(reader, myOrdinals.ItemType)); }
            if (myOrdinals.AdditionalQuantity >= 0) { dto.AdditionalQuantity = base.GetDecimalNull(reader, myOrdinals.AdditionalQuantity); }
            if (myOrdinals.ResourceAllocation >= 0) { dto.ResourceAllocation = this.VVResourceAllocationToEnum(base.GetStringNull(reader, myOrdinals.ResourceAllocation)); }

            // Copies every reader column that SetDTOField did not mark, such as an extra column
            // selected along with the twelve, into UserFields under its reader name, with the
            // value returned by GetValueNull.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!myOrdinals.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), base.GetValueNull(reader, i));
                }
            }
            // IsNew and ResetDirtyFields come after every property assignment above. The returned
            // DTO therefore counts as an existing row, with any dirty state left by those
            // assignments cleared.
            dto.IsNew = false;
            dto.ResetDirtyFields();
            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOProductionOrderLine dto)
        {
            LWParameterCollection parameters = new LWParameterCollection();
            return parameters;
        }
        public override LWParameterCollection GetParametersForUpdate(DTOProductionOrderLine dto)
        {
            LWParameterCollection parameters = new LWParameterCollection();
            return parameters;
        }

        /// <summary>
        /// Maps the stored code to the enum: null gives null, "M" gives Manual and "B" gives
        /// Backflush. The switch compares strings case-sensitively, so any other string, including
        /// lowercase "m", throws.
        /// </summary>
        public DTOProductionOrderLine.VVIssueType? VVIssueTypeToEnum(string value)
        {
            if (value == null) return null;
            switch (value)
            {
                case "M":
                    return DTOProductionOrderLine.VVIssueType.Manual;
                case "B":
                    return DTOProductionOrderLine.VVIssueType.Backflush;
                default:
                    throw new Exception("Invalid value: " + value);
            }
        }
        /// <summary>
        /// Reverse of VVIssueTypeToEnum: Manual gives "M" and Backflush gives "B". A null value
        /// matches no case, reaches the null check and returns null. Only an enum value with no
        /// case above reaches the throw.
        /// </summary>
        public string VVIssueTypeToString(DTOProductionOrderLine.VVIssueType? value)
        {
            switch (value)
            {
                case DTOProductionOrderLine.VVIssueType.Manual:
                    return "M";
                case DTOProductionOrderLine.VVIssueType.Backflush:
                    return "B";
            }

            if (value == null)
                return null;

            throw new Exception("Invalid value: " + value.ToString());
        }

        /// <summary>
        /// Converts the numeric code: 4 gives Item, 290 gives Resource, -18 gives Text and null
        /// gives null. Any other number, such as 5, throws.
        /// </summary>
        public DTOProductionOrderLine.VVItemType? VVItemTypeToEnum(int? value)
        {
            if (value == null) return null;
            switch (value)
            {
                case 4:
                    return DTOProductionOrderLine.VVItemType.Item;
                case 290:
                    return DTOProductionOrderLine.VVItemType.Resource;
                case -18:
                    return DTOProductionOrderLine.VVItemType.Text;
                default:
                    throw new Exception("Invalid value: " + value);
            }
        }
        /// <summary>
        /// Inverse of VVItemTypeToEnum, so VVItemTypeToEnum(VVItemTypeToInt(x)) returns x for each
        /// of the three handled values. Null passes through the switch and returns null, and an
        /// enum value with no case throws.
        /// </summary>
        public int? VVItemTypeToInt(DTOProductionOrderLine.VVItemType? value)
        {
            switch (value)
            {
                case DTOProductionOrderLine.VVItemType.Item:
                    return 4;
                case DTOProductionOrderLine.VVItemType.Resource:
                    return 290;
                case DTOProductionOrderLine.VVItemType.Text:
                    return -18;
            }

            if (value == null)
                return null;

            throw new Exception("Invalid value: " + value.ToString());
        }

        /// <summary>
        /// "S" gives OnStartDate, "D" gives OnEndDate, "F" gives StartDateForwards and "B" gives
        /// EndDateBackwards. Null returns null, and any other string throws; GetDTO does not catch
        /// that exception.
        /// </summary>
        public DTOProductionOrderLine.VVResourceAllocation? VVResourceAllocationToEnum(string value)
        {
            if (value == null) return null;
            switch (value)
            {
                case "S":
                    return DTOProductionOrderLine.VVResourceAllocation.OnStartDate;
                case "D":
                    return DTOProductionOrderLine.VVResourceAllocation.OnEndDate;
                case "F":
                    return DTOProductionOrderLine.VVResourceAllocation.StartDateForwards;
                case "B":
                    return DTOProductionOrderLine.VVResourceAllocation.EndDateBackwards;
                default:
                    throw new Exception("Invalid value: " + value);
            }
        }
        /// <summary>
        /// Inverse of VVResourceAllocationToEnum, returning the same one-letter codes as the
        /// valid-value list in InitializeColumns. Null falls through the switch and returns null,
        /// and an enum value with no case throws.
        /// </summary>
        public string VVResourceAllocationToString(DTOProductionOrderLine.VVResourceAllocation? value)
        {
            switch (value)
            {
                case DTOProductionOrderLine.VVResourceAllocation.OnStartDate:
                    return "S";
                case DTOProductionOrderLine.VVResourceAllocation.OnEndDate:
                    return "D";
                case DTOProductionOrderLine.VVResourceAllocation.StartDateForwards:
                    return "F";
                case DTOProductionOrderLine.VVResourceAllocation.EndDateBackwards:
                    return "B";
            }

            if (value == null)
                return null;

            throw new Exception("Invalid value: " + value.ToString());
        }

        /// <summary>
        /// Holds one reader position per DTO column. GetColumnOrdinals fills it and GetDTO reads it
        /// after casting the base LWColumnOrdinals back to this type.
        /// </summary>
        public new class ColumnOrdinals : LWColumnOrdinals
        {
            public int DocEntry { get; set; }

            public int LineNum { get; set; }

            public int ItemCode { get; set; }

            public int BaseQuantity { get; set; }

            public int PlannedQuantity { get; set; }

            public int IssuedQuantity { get; set; }

            public int IssueType { get; set; }

            public int Warehouse { get; set; }

            public int VisualOrder { get; set; }

            public int ItemType { get; set; }

            public int AdditionalQuantity { get; set; }

            public int ResourceAllocation { get; set; }

            public ColumnOrdinals(Int32 columnCount) : base(columnCount) { }
        }
    }
}
