/*
 * Maps goods-receipt rows from the OIGN table between an IDataReader and DTOGoodsReceipt objects,
 * and turns DTOs back into parameter collections for writes. InitializeColumns builds the column
 * descriptors, GetColumnOrdinals resolves each descriptor's name to a reader position once per
 * result set, and GetDTO then reads each row through those positions. Single-letter codes become
 * nullable enums through the VV methods, and reader columns not flagged in DTOFields are kept as
 * user fields. Writes carry only the two user-defined columns: inserts send both, and updates send
 * only the ones the DTO marks dirty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FennoVia;
using ValdeNia.DataObjects;

namespace ValdeNia.Parsers
{
    public class ParserGoodsReceipt : LWParser<DTOGoodsReceipt>
    {
        /// <summary>
        /// Hook with an empty body, run as the last step of the constructor.
        /// </summary>
        private void OnCreated()
        {
        }

        public ParserGoodsReceipt()
            : base()
        {
            OnCreated();
        }

        /// <summary>
        /// Column descriptors are assigned only in InitializeColumns. Until that runs they are
        /// null, and GetColumnOrdinals reads their Name.
        /// </summary>
        public LWColumn ColumnCanceled { get; private set; }

        public LWColumn ColumnPostingDate { get; private set; }

        public LWColumn ColumnDueDate { get; private set; }

        public LWColumn ColumnNumerator { get; private set; }

        public LWColumn ColumnDocumentNumber { get; private set; }

        public LWColumn ColumnDocumentStatus { get; private set; }

        public LWColumn ColumnDocumentType { get; private set; }

        public LWColumn ColumnObjectType { get; private set; }

        public LWColumn ColumnPrinted { get; private set; }

        public LWColumn ColumnLinkedActivity { get; private set; }

        public LWColumn ColumnEmployeeID { get; private set; }

        protected override void InitializeTable()
        {
            // The first argument is the table name; the second is the DB label for the table.
            Table = new LWTable("OIGN", DB.GoodsReceipt);
        }

        protected override void InitializeColumns()
        {
            // The valid-value list pairs each stored code with a DB label. Here "N" pairs with No
            // and "Y" with Yes.
            ColumnCanceled = new LWColumn("CANCELED", DB.GoodsReceipt__Canceled, LWColumnAttribute.NotNull, 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, new List<LWValidValue>(new LWValidValue[] { new LWValidValue("N", DB._No), new LWValidValue("Y", DB._Yes) }));
            ColumnPostingDate = new LWColumn("DocDate", DB.GoodsReceipt__PostingDate, LWColumnAttribute.NotNull, 8, SAPbobsCOM.BoFieldTypes.db_Date, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null);
            ColumnDueDate = new LWColumn("DocDueDate", DB.GoodsReceipt__DueDate, LWColumnAttribute.NotNull, 8, SAPbobsCOM.BoFieldTypes.db_Date, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null);
            // Numerator and DocumentNumber are numeric columns of width 11. GetDTO reads them with
            // the non-null GetInt, unlike the two numeric user fields, which it reads with
            // GetIntNull.
            ColumnNumerator = new LWColumn("DocEntry", DB.GoodsReceipt__Numerator, LWColumnAttribute.NotNull, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, false, true, null, null);
            ColumnDocumentNumber = new LWColumn("DocNum", DB.GoodsReceipt__DocumentNumber, LWColumnAttribute.NotNull, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, false, false, null, null);
            // The codes in this list must match the cases in VVDocumentStatusToEnum and
            // VVDocumentStatusToString. A code added only here would make GetDTO throw when it
            // reads that code.
            List<LWValidValue> valid_DocumentStatus = new List<LWValidValue>(new LWValidValue[] { new LWValidValue("O", DB.GoodsReceipt__DocumentStatus__Open), new LWValidValue("C", DB.GoodsReceipt__DocumentStatus__Closed) });
            ColumnDocumentStatus = new LWColumn("DocStatus", DB.GoodsReceipt__DocumentStatus, LWColumnAttribute.NotNull, 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, valid_DocumentStatus);
            List<LWValidValue> valid_DocumentType = new List<LWValidValue>(new LWValidValue[] { new LWValidValue("I", DB.GoodsReceipt__DocumentType__Item), new LWValidValue("S", DB.GoodsReceipt__DocumentType__Service) });
            ColumnDocumentType = new LWColumn("DocType", DB.GoodsReceipt__DocumentType, LWColumnAttribute.NotNull, 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, valid_DocumentType);
            // Only one object type is valid, so VVObjectTypeToEnum accepts only "59" or null.
            List<LWValidValue> valid_ObjectType = new List<LWValidValue>(new LWValidValue[] { new LWValidValue("59", DB.GoodsReceipt__ObjectType__GoodsReceipt) });
            ColumnObjectType = new LWColumn("ObjType", DB.GoodsReceipt__ObjectType, LWColumnAttribute.NotNull, 20, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, valid_ObjectType);
            // "Y" means Copy and "N" means Original, so this column is not a yes/no flag. The same
            // mapping appears in VVPrintedToEnum and VVPrintedToString.
            List<LWValidValue> valid_Printed = new List<LWValidValue>(new LWValidValue[] { new LWValidValue("Y", DB.GoodsReceipt__Printed__Copy), new LWValidValue("N", DB.GoodsReceipt__Printed__Original), new LWValidValue("A", DB.GoodsReceipt__Printed__Amended) });
            ColumnPrinted = new LWColumn("Printed", DB.GoodsReceipt__Printed, LWColumnAttribute.NotNull, 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, valid_Printed);
            // Declared with LWColumnAttribute.UserField. This column and EmployeeID are the only
            // ones that GetParametersForInsert and GetParametersForUpdate write.
            ColumnLinkedActivity = new LWColumn("U_BXPLnkAct", DB.GoodsReceipt__LinkedActivity, LWColumnAttribute.UserField, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null);
            ColumnEmployeeID = new LWColumn("U_BXPEmpID", DB.GoodsReceipt__EmployeeID, LWColumnAttribute.UserField, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, true, false, null, null);

            // Collects all eleven descriptors. A new column needs an entry here as well as in
            // GetColumnOrdinals and GetDTO.
            Columns = new LWColumn[] { ColumnCanceled, ColumnPostingDate, ColumnDueDate, ColumnNumerator, ColumnDocumentNumber, ColumnDocumentStatus, ColumnDocumentType, ColumnObjectType, ColumnPrinted, ColumnLinkedActivity, ColumnEmployeeID };
        }

        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            // The ordinals object is sized to reader.FieldCount, so it fits exactly one result-set
            // shape. It should be rebuilt when the query's column list changes.
            ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);

            // Each lookup uses the descriptor's Name against the reader's column names. Each
            // SetDTOField call registers that position, which GetDTO checks through DTOFields when
            // it gathers user fields.
            ordinals.Canceled = reader.GetOrdinal(ColumnCanceled.Name);
            ordinals.SetDTOField(ordinals.Canceled);
            ordinals.PostingDate = reader.GetOrdinal(ColumnPostingDate.Name);
            ordinals.SetDTOField(ordinals.PostingDate);
            ordinals.DueDate = reader.GetOrdinal(ColumnDueDate.Name);
            ordinals.SetDTOField(ordinals.DueDate);
            ordinals.Numerator = reader.GetOrdinal(ColumnNumerator.Name);
            ordinals.SetDTOField(ordinals.Numerator);
            ordinals.DocumentNumber = reader.GetOrdinal(ColumnDocumentNumber.Name);
            ordinals.SetDTOField(ordinals.DocumentNumber);
            ordinals.DocumentStatus = reader.GetOrdinal(ColumnDocumentStatus.Name);
            ordinals.SetDTOField(ordinals.DocumentStatus);
            ordinals.DocumentType = reader.GetOrdinal(ColumnDocumentType.Name);
            ordinals.SetDTOField(ordinals.DocumentType);
            ordinals.ObjectType = reader.GetOrdinal(ColumnObjectType.Name);
            ordinals.SetDTOField(ordinals.ObjectType);
            ordinals.Printed = reader.GetOrdinal(ColumnPrinted.Name);
            ordinals.SetDTOField(ordinals.Printed);
            ordinals.LinkedActivity = reader.GetOrdinal(ColumnLinkedActivity.Name);
            ordinals.SetDTOField(ordinals.LinkedActivity);
            ordinals.EmployeeID = reader.GetOrdinal(ColumnEmployeeID.Name);
            ordinals.SetDTOField(ordinals.EmployeeID);
            return ordinals;
        }

        /// <summary>
        /// Holds one reader position per mapped column, filled by GetColumnOrdinals. GetDTO reads
        /// them back by name instead of calling GetOrdinal on every row.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int Canceled { get; set; }

            public int PostingDate { get; set; }

            public int DueDate { get; set; }

            public int Numerator { get; set; }

            public int DocumentNumber { get; set; }

            public int DocumentStatus { get; set; }

            public int DocumentType { get; set; }

            public int ObjectType { get; set; }

            public int Printed { get; set; }

            public int LinkedActivity { get; set; }

            public int EmployeeID { get; set; }

            public ColumnOrdinals(int columnCount)
                : base(columnCount)
            {
            }
        }

        public override DTOGoodsReceipt GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            DTOGoodsReceipt dto = new DTOGoodsReceipt();
            // A plain LWColumnOrdinals, or ordinals from another parser, makes this cast yield
            // null, and the first property access below then throws NullReferenceException.
            ColumnOrdinals ordinal = ordinals as ColumnOrdinals;
            // Every field is guarded by a non-negative ordinal. A negative position leaves that
            // DTO property unassigned instead of reading the reader.
            if (ordinal.Canceled >= 0)
                dto.Canceled = GetBoolNull(reader, ordinal.Canceled);
            if (ordinal.PostingDate >= 0)
                dto.PostingDate = GetDateTimeNull(reader, ordinal.PostingDate);
            if (ordinal.DueDate >= 0)
                dto.DueDate = GetDateTimeNull(reader, ordinal.DueDate);
            if (ordinal.Numerator >= 0)
                dto.Numerator = GetInt(reader, ordinal.Numerator);
            if (ordinal.DocumentNumber >= 0)
                dto.DocumentNumber = GetInt(reader, ordinal.DocumentNumber);
            // The code is read as a nullable string before conversion. A database null becomes a
            // null enum, and an unknown code such as "X" throws from VVDocumentStatusToEnum.
            if (ordinal.DocumentStatus >= 0)
                dto.DocumentStatus = VVDocumentStatusToEnum(GetStringNull(reader, ordinal.DocumentStatus));
            if (ordinal.DocumentType >= 0)
                dto.DocumentType = VVDocumentTypeToEnum(GetStringNull(reader, ordinal.DocumentType));
            if (ordinal.ObjectType >= 0)
                dto.ObjectType = VVObjectTypeToEnum(GetStringNull(reader, ordinal.ObjectType));
            if (ordinal.Printed >= 0)
                dto.Printed = VVPrintedToEnum(GetStringNull(reader, ordinal.Printed));
            if (ordinal.LinkedActivity >= 0)
                dto.LinkedActivity = GetIntNull(reader, ordinal.LinkedActivity);
            if (ordinal.EmployeeID >= 0)
                dto.EmployeeID = GetIntNull(reader, ordinal.EmployeeID);
            // Walks every reader column. Any column whose DTOFields flag is false is added to
            // UserFields under its reader name, so extra columns in the query still reach the DTO.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!ordinal.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }
            // Marks the DTO as loaded from storage. The dirty flags are then cleared, so
            // GetParametersForUpdate on a freshly read DTO starts with no pending changes.
            dto.IsNew = false;
            dto.ResetDirtyFields();
            return dto;
        }

        /// <summary>
        /// Builds parameters for only LinkedActivity and EmployeeID, sending their values even when
        /// they are null. The other columns of this table are never written through this parser.
        /// </summary>
        public override LWParameterCollection GetParametersForInsert(DTOGoodsReceipt dto)
        {
            LWParameterCollection parameters = new LWParameterCollection();
            parameters.Add(new LWParameter(ColumnLinkedActivity, dto.LinkedActivity));
            parameters.Add(new LWParameter(ColumnEmployeeID, dto.EmployeeID));
            return parameters;
        }

        /// <summary>
        /// Adds each of the two user columns only if its DirtyFields flag is set. If neither has
        /// changed, the returned collection is empty.
        /// </summary>
        public override LWParameterCollection GetParametersForUpdate(DTOGoodsReceipt dto)
        {
            LWParameterCollection parameters = new LWParameterCollection();
            if (dto.DirtyFields.LinkedActivity) parameters.Add(new LWParameter(ColumnLinkedActivity, dto.LinkedActivity));
            if (dto.DirtyFields.EmployeeID) parameters.Add(new LWParameter(ColumnEmployeeID, dto.EmployeeID));
            return parameters;
        }

        /// <summary>
        /// Turns a stored status code into the enum: "O" gives Open, "C" gives Closed, and null
        /// gives null. Any other string throws, which stops GetDTO for that row.
        /// </summary>
        public DTOGoodsReceipt.VVDocumentStatus? VVDocumentStatusToEnum(string value)
        {

            switch (value)
            {
                case null:
                    return null;
                case "O":
                    return DTOGoodsReceipt.VVDocumentStatus.Open;
                case "C":
                    return DTOGoodsReceipt.VVDocumentStatus.Closed;
                default:
                    throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// Reverse of VVDocumentStatusToEnum. Null returns null, and an enum value outside the two
        /// handled cases, such as one cast from an integer, falls out of the switch and throws.
        /// </summary>
        public string VVDocumentStatusToString(DTOGoodsReceipt.VVDocumentStatus? value)
        {
            if (value == null) return null;
            switch (value)
            {
                case DTOGoodsReceipt.VVDocumentStatus.Open:
                    return "O";
                case DTOGoodsReceipt.VVDocumentStatus.Closed:
                    return "C";
            }
            throw new Exception("Invalid value: " + value);
        }

        /// <summary>
        /// "I" maps to Item and "S" to Service. Null stays null, and any other string throws.
        /// </summary>
        public DTOGoodsReceipt.VVDocumentType? VVDocumentTypeToEnum(string value)
        {

            switch (value)
            {
                case null:
                    return null;
                case "I":
                    return DTOGoodsReceipt.VVDocumentType.Item;
                case "S":
                    return DTOGoodsReceipt.VVDocumentType.Service;
                default:
                    throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// Open and Closed belong to a different enum; only Item and Service return codes here. Any
        /// other value throws after the switch.
        /// </summary>
        public string VVDocumentTypeToString(DTOGoodsReceipt.VVDocumentType? value)
        {
            if (value == null) return null;
            switch (value)
            {
                case DTOGoodsReceipt.VVDocumentType.Item:
                    return "I";
                case DTOGoodsReceipt.VVDocumentType.Service:
                    return "S";
            }
            throw new Exception("Invalid value: " + value);
        }

        /// <summary>
        /// The only accepted code is "59", the sole entry in the ObjectType valid-value list. Null
        /// passes through as null.
        /// </summary>
        public DTOGoodsReceipt.VVObjectType? VVObjectTypeToEnum(string value)
        {

            switch (value)
            {
                case null:
                    return null;
                case "59":
                    return DTOGoodsReceipt.VVObjectType.GoodsReceipt;
                default:
                    throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// GoodsReceipt converts back to "59", so converting a value to the enum and back returns
        /// the same string.
        /// </summary>
        public string VVObjectTypeToString(DTOGoodsReceipt.VVObjectType? value)
        {
            if (value == null) return null;
            switch (value)
            {
                case DTOGoodsReceipt.VVObjectType.GoodsReceipt:
                    return "59";
            }
            throw new Exception("Invalid value: " + value);
        }

        /// <summary>
        /// "Y" gives Copy, "N" gives Original and "A" gives Amended, matching the valid-value list
        /// built in InitializeColumns.
        /// </summary>
        public DTOGoodsReceipt.VVPrinted? VVPrintedToEnum(string value)
        {

            switch (value)
            {
                case null:
                    return null;
                case "Y":
                    return DTOGoodsReceipt.VVPrinted.Copy;
                case "N":
                    return DTOGoodsReceipt.VVPrinted.Original;
                case "A":
                    return DTOGoodsReceipt.VVPrinted.Amended;
                default:
                    throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// Reverse mapping for Printed. For example, Amended returns "A", and null returns null
        /// without entering the switch.
        /// </summary>
        public string VVPrintedToString(DTOGoodsReceipt.VVPrinted? value)
        {
            if (value == null) return null;
            switch (value)
            {
                case DTOGoodsReceipt.VVPrinted.Copy:
                    return "Y";
                case DTOGoodsReceipt.VVPrinted.Original:
                    return "N";
                case DTOGoodsReceipt.VVPrinted.Amended:
                    return "A";
            }
            throw new Exception("Invalid value: " + value);
        }
    }
}
