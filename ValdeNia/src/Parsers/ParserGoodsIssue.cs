/*
 * Maps rows of the OIGE goods-issue table to DTOGoodsIssue objects, and builds parameter sets for
 * writing them back. InitializeTable and InitializeColumns describe the table and its eleven
 * columns. GetColumnOrdinals resolves each column's position in a reader once, and GetDTO uses
 * those positions for every row. Reader columns that no property claims go into UserFields. Only
 * the two user fields, U_BXPLnkAct and U_BXPEmpID, are ever sent as insert or update parameters.
 * The VV converters translate the stored short codes to enums and back, and throw on unknown
 * codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FennoVia;
using ValdeNia.DataObjects;
using SAPbobsCOM;

namespace ValdeNia.Parsers
{
    public class ParserGoodsIssue : LWParser<DTOGoodsIssue>
    {
        /// <summary>
        /// Called from the constructor. Its body is empty, so construction adds nothing beyond what
        /// the base class does.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Column descriptors are assigned only in InitializeColumns. GetColumnOrdinals and the
        /// parameter builders read their Name and metadata from them.
        /// </summary>
        public LWColumn ColumnNumerator { get; private set; }
        public LWColumn ColumnDocumentNumber { get; private set; }
        public LWColumn ColumnDocumentType { get; private set; }
        public LWColumn ColumnCanceled { get; private set; }
        public LWColumn ColumnPrinted { get; private set; }
        public LWColumn ColumnDocumentStatus { get; private set; }
        public LWColumn ColumnObjectType { get; private set; }
        public LWColumn ColumnPostingDate { get; private set; }
        public LWColumn ColumnDueDate { get; private set; }
        public LWColumn ColumnLinkedActivity { get; private set; }
        public LWColumn ColumnEmployeeID { get; private set; }


        public ParserGoodsIssue()
        {
            OnCreated();
        }

        protected override void InitializeTable()
        {
            // Binds this parser to the OIGE table with no special table attribute and an empty
            // final argument.
            Table = new LWTable("OIGE", DB.GoodsIssue, LWTableAttribute.None, "");
        }

        protected override void InitializeColumns()
        {

            // DocEntry is the only column flagged as primary key and, with DocNum, the only one
            // declared non-null. GetDTO reads both with GetInt rather than a nullable getter.
            ColumnNumerator = new LWColumn("DocEntry", DB.GoodsIssue__Numerator, attribute: LWColumnAttribute.None, size: 11, type: BoFieldTypes.db_Numeric, sub_type: BoFldSubTypes.st_None, null_value: false, primary_key: true, name_in_sap: null, valid_values: null, parser_function: null, serializer_function: null);
            ColumnDocumentNumber = new LWColumn("DocNum", DB.GoodsIssue__DocumentNumber, attribute: LWColumnAttribute.None, size: 11, type: BoFieldTypes.db_Numeric, sub_type: BoFldSubTypes.st_None, null_value: false, primary_key: false, name_in_sap: null, valid_values: null, parser_function: null, serializer_function: null);
            // Each valid value pairs a stored code with its DB label. Codes added here must also
            // be added to VVDocumentTypeToEnum and VVDocumentTypeToString, or GetDTO throws on
            // them.
            var ValidValues_ColumnDocumentType = new List<LWValidValue>(new LWValidValue[] {new LWValidValue("I", DB.GoodsIssue__DocumentType__Item), new LWValidValue("S", DB.GoodsIssue__DocumentType__Service)});
            ColumnDocumentType = new LWColumn("DocType", DB.GoodsIssue__DocumentType, attribute: LWColumnAttribute.None, size: 1, type: BoFieldTypes.db_Alpha, sub_type: BoFldSubTypes.st_None, null_value: true, primary_key: false, name_in_sap: null, valid_values: ValidValues_ColumnDocumentType, parser_function: null, serializer_function: null);
            // CANCELED lists N/Y as valid values, but GetDTO reads it through GetBoolNull instead
            // of a VV converter, so it maps to a nullable bool, not an enum.
            ColumnCanceled = new LWColumn("CANCELED", DB.GoodsIssue__Canceled, attribute: LWColumnAttribute.None, size: 1, type: BoFieldTypes.db_Alpha, sub_type: BoFldSubTypes.st_None, null_value: true, primary_key: false, name_in_sap: null, valid_values: new List<LWValidValue>(new LWValidValue[] {new LWValidValue("N", DB._No), new LWValidValue("Y", DB._Yes)}), parser_function: null, serializer_function: null);
            // Stored "Y" maps to Copy and "N" to Original. VVPrintedToEnum and VVPrintedToString
            // use the same pairing and must stay in step with this list.
            var ValidValues_ColumnPrinted = new List<LWValidValue>(new LWValidValue[] {new LWValidValue("Y", DB.GoodsIssue__Printed__Copy), new LWValidValue("N", DB.GoodsIssue__Printed__Original), new LWValidValue("A", DB.GoodsIssue__Printed__Amended)});
            ColumnPrinted = new LWColumn("Printed", DB.GoodsIssue__Printed, attribute: LWColumnAttribute.None, size: 1, type: BoFieldTypes.db_Alpha, sub_type: BoFldSubTypes.st_None, null_value: true, primary_key: false, name_in_sap: null, valid_values: ValidValues_ColumnPrinted, parser_function: null, serializer_function: null);
            var ValidValues_ColumnDocumentStatus = new List<LWValidValue>(new LWValidValue[] {new LWValidValue("O", DB.GoodsIssue__DocumentStatus__Open), new LWValidValue("C", DB.GoodsIssue__DocumentStatus__Closed)});
            ColumnDocumentStatus = new LWColumn("DocStatus", DB.GoodsIssue__DocumentStatus, attribute: LWColumnAttribute.None, size: 1, type: BoFieldTypes.db_Alpha, sub_type: BoFldSubTypes.st_None, null_value: true, primary_key: false, name_in_sap: null, valid_values: ValidValues_ColumnDocumentStatus, parser_function: null, serializer_function: null);
            // ObjType accepts the single code "60", so VVObjectTypeToEnum throws on any other
            // non-null value read from the column.
            var ValidValues_ColumnObjectType = new List<LWValidValue>(new LWValidValue[] {new LWValidValue("60", DB.GoodsIssue__ObjectType__GoodsIssue)});
            ColumnObjectType = new LWColumn("ObjType", DB.GoodsIssue__ObjectType, attribute: LWColumnAttribute.None, size: 20, type: BoFieldTypes.db_Alpha, sub_type: BoFldSubTypes.st_None, null_value: true, primary_key: false, name_in_sap: null, valid_values: ValidValues_ColumnObjectType, parser_function: null, serializer_function: null);
            ColumnPostingDate = new LWColumn("DocDate", DB.GoodsIssue__PostingDate, attribute: LWColumnAttribute.None, size: 8, type: BoFieldTypes.db_Date, sub_type: BoFldSubTypes.st_None, null_value: true, primary_key: false, name_in_sap: null, valid_values: null, parser_function: null, serializer_function: null);
            ColumnDueDate = new LWColumn("DocDueDate", DB.GoodsIssue__DueDate, attribute: LWColumnAttribute.None, size: 8, type: BoFieldTypes.db_Date, sub_type: BoFldSubTypes.st_None, null_value: true, primary_key: false, name_in_sap: null, valid_values: null, parser_function: null, serializer_function: null);
            // These two UserField columns are the only ones that GetParametersForInsert and
            // GetParametersForUpdate write.
            ColumnLinkedActivity = new LWColumn("U_BXPLnkAct", DB.GoodsIssue__LinkedActivity, attribute: LWColumnAttribute.UserField, size: 11, type: BoFieldTypes.db_Numeric, sub_type: BoFldSubTypes.st_None, null_value: true, primary_key: false, name_in_sap: null, valid_values: null, parser_function: null, serializer_function: null);
            ColumnEmployeeID = new LWColumn("U_BXPEmpID", DB.GoodsIssue__EmployeeID, attribute: LWColumnAttribute.UserField, size: 11, type: BoFieldTypes.db_Numeric, sub_type: BoFldSubTypes.st_None, null_value: true, primary_key: false, name_in_sap: null, valid_values: null, parser_function: null, serializer_function: null);

            // A new column has to be added here and also get an ordinal property, a
            // GetOrdinal/SetDTOField pair, and a read in GetDTO.
            Columns = new LWColumn[] {ColumnNumerator, ColumnDocumentNumber, ColumnDocumentType, ColumnCanceled, ColumnPrinted, ColumnDocumentStatus, ColumnObjectType, ColumnPostingDate, ColumnDueDate, ColumnLinkedActivity, ColumnEmployeeID};
        }

        /// <summary>
        /// Holds the reader position of each mapped column. The base receives the reader's field
        /// count so it can mark which positions are mapped.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int Numerator { get; set; }
            public int DocumentNumber { get; set; }
            public int DocumentType { get; set; }
            public int Canceled { get; set; }
            public int Printed { get; set; }
            public int DocumentStatus { get; set; }
            public int ObjectType { get; set; }
            public int PostingDate { get; set; }
            public int DueDate { get; set; }
            public int LinkedActivity { get; set; }
            public int EmployeeID { get; set; }
            
            public ColumnOrdinals(int columnCount) : base(columnCount)
            {
            }
        }
        
        /// <summary>
        /// Call once per reader, before GetDTO, and pass the result to every GetDTO call on that
        /// reader. Each position is looked up by column name, so the reader's column order does not
        /// matter.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            var ordinals = new ColumnOrdinals(reader.FieldCount);
            ordinals.Numerator = reader.GetOrdinal(ColumnNumerator.Name);
            // SetDTOField marks this reader position as mapped, which keeps GetDTO's loop from
            // also copying it into UserFields. Each GetOrdinal is followed by this call for that
            // reason.
            ordinals.SetDTOField(ordinals.Numerator);
            ordinals.DocumentNumber = reader.GetOrdinal(ColumnDocumentNumber.Name);
            ordinals.SetDTOField(ordinals.DocumentNumber);
            ordinals.DocumentType = reader.GetOrdinal(ColumnDocumentType.Name);
            ordinals.SetDTOField(ordinals.DocumentType);
            ordinals.Canceled = reader.GetOrdinal(ColumnCanceled.Name);
            ordinals.SetDTOField(ordinals.Canceled);
            ordinals.Printed = reader.GetOrdinal(ColumnPrinted.Name);
            ordinals.SetDTOField(ordinals.Printed);
            ordinals.DocumentStatus = reader.GetOrdinal(ColumnDocumentStatus.Name);
            ordinals.SetDTOField(ordinals.DocumentStatus);
            ordinals.ObjectType = reader.GetOrdinal(ColumnObjectType.Name);
            ordinals.SetDTOField(ordinals.ObjectType);
            ordinals.PostingDate = reader.GetOrdinal(ColumnPostingDate.Name);
            ordinals.SetDTOField(ordinals.PostingDate);
            ordinals.DueDate = reader.GetOrdinal(ColumnDueDate.Name);
            ordinals.SetDTOField(ordinals.DueDate);
            ordinals.LinkedActivity = reader.GetOrdinal(ColumnLinkedActivity.Name);
            ordinals.SetDTOField(ordinals.LinkedActivity);
            ordinals.EmployeeID = reader.GetOrdinal(ColumnEmployeeID.Name);
            ordinals.SetDTOField(ordinals.EmployeeID);

            return ordinals;
        }        
        
        /// <summary>
        /// The ordinals must be the ColumnOrdinals built by this parser's GetColumnOrdinals. The
        /// "as" cast yields null for any other LWColumnOrdinals, and the first property access then
        /// throws.
        /// </summary>
        public override DTOGoodsIssue GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOGoodsIssue();
            var o = ordinals as ColumnOrdinals;
            
            // Each property is read only when its ordinal is zero or more. A null database value
            // in a nullable column arrives as null through the *Null getters.
            if (o.Numerator >= 0) dto.Numerator = GetInt(reader, o.Numerator);
            if (o.DocumentNumber >= 0) dto.DocumentNumber = GetInt(reader, o.DocumentNumber);
            // A null code stays null. A code outside the valid list, such as "X", makes the
            // converter throw, which aborts building this row.
            if (o.DocumentType >= 0) dto.DocumentType = VVDocumentTypeToEnum(GetStringNull(reader, o.DocumentType));
            if (o.Canceled >= 0) dto.Canceled = GetBoolNull(reader, o.Canceled);
            if (o.Printed >= 0) dto.Printed = VVPrintedToEnum(GetStringNull(reader, o.Printed));
            if (o.DocumentStatus >= 0) dto.DocumentStatus = VVDocumentStatusToEnum(GetStringNull(reader, o.DocumentStatus));
            if (o.ObjectType >= 0) dto.ObjectType = VVObjectTypeToEnum(GetStringNull(reader, o.ObjectType));
            if (o.PostingDate >= 0) dto.PostingDate = GetDateTimeNull(reader, o.PostingDate);
            if (o.DueDate >= 0) dto.DueDate = GetDateTimeNull(reader, o.DueDate);
            if (o.LinkedActivity >= 0) dto.LinkedActivity = GetIntNull(reader, o.LinkedActivity);
            if (o.EmployeeID >= 0) dto.EmployeeID = GetIntNull(reader, o.EmployeeID);
            
            // Any reader column not marked by SetDTOField is kept by name. For example, a query
            // that also selects U_Other leaves DTOFields false at that index, so UserFields gets
            // "U_Other" with its value.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!o.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }
            // The row is marked as already stored, and the dirty flags are cleared after all the
            // assignments above. GetParametersForUpdate then sends only what is changed after
            // loading.
            dto.IsNew = false;
            dto.ResetDirtyFields();

            return dto;
        }        
        
        /// <summary>
        /// Insert always sends both user fields, whatever their dirty state and including null
        /// values. No standard OIGE column is passed from here.
        /// </summary>
        public override LWParameterCollection GetParametersForInsert(DTOGoodsIssue dto)
        {
            var p = new LWParameterCollection();
            p.Add(new LWParameter(ColumnLinkedActivity, dto.LinkedActivity));
            p.Add(new LWParameter(ColumnEmployeeID, dto.EmployeeID));

            return p;
        }
        
        /// <summary>
        /// Each field is added only when its dirty flag is set. If neither changed since loading,
        /// the returned collection is empty.
        /// </summary>
        public override LWParameterCollection GetParametersForUpdate(DTOGoodsIssue dto)
        {
            var p = new LWParameterCollection();
            if (dto.DirtyFields.LinkedActivity) p.Add(new LWParameter(ColumnLinkedActivity, dto.LinkedActivity));
            if (dto.DirtyFields.EmployeeID) p.Add(new LWParameter(ColumnEmployeeID, dto.EmployeeID));

            return p;
        }
        
        /// <summary>
        /// Converts a stored DocType code to the enum. For example, "S" gives Service, null gives
        /// null, and "X" throws "Invalid value: X".
        /// </summary>
        public DTOGoodsIssue.VVDocumentType? VVDocumentTypeToEnum(string value)
        {
            if (value == null) return null;
            switch (value)
            {
                    case "I":
                    return DTOGoodsIssue.VVDocumentType.Item;
                    case "S":
                    return DTOGoodsIssue.VVDocumentType.Service;
                    
                    default:
                    throw new Exception("Invalid value: " + value);
            }
        }
        /// <summary>
        /// Reverse of VVDocumentTypeToEnum, so Item gives "I". The default branch is reached only
        /// by an enum value with no case here, such as one cast from an integer.
        /// </summary>
        public string VVDocumentTypeToString(DTOGoodsIssue.VVDocumentType? value)
        {
            if (value == null) return null;
            switch (value)
            {
                    case DTOGoodsIssue.VVDocumentType.Item:
                    return "I";
                    case DTOGoodsIssue.VVDocumentType.Service:
                    return "S";
                    
                    default:
                    throw new Exception("Invalid value: " + value.ToString());
            }
        }
        
        /// <summary>
        /// "Y" gives Copy, "N" gives Original and "A" gives Amended. Any other non-null code
        /// throws, and the message contains the code.
        /// </summary>
        public DTOGoodsIssue.VVPrinted? VVPrintedToEnum(string value)
        {
            if (value == null) return null;
            switch (value)
            {
                    case "Y":
                    return DTOGoodsIssue.VVPrinted.Copy;
                    case "N":
                    return DTOGoodsIssue.VVPrinted.Original;
                    case "A":
                    return DTOGoodsIssue.VVPrinted.Amended;
                    
                    default:
                    throw new Exception("Invalid value: " + value);
            }
        }
        /// <summary>
        /// Reverse of VVPrintedToEnum, so a value converted to a code and back returns the same
        /// member.
        /// </summary>
        public string VVPrintedToString(DTOGoodsIssue.VVPrinted? value)
        {
            if (value == null) return null;
            switch (value)
            {
                    case DTOGoodsIssue.VVPrinted.Copy:
                    return "Y";
                    case DTOGoodsIssue.VVPrinted.Original:
                    return "N";
                    case DTOGoodsIssue.VVPrinted.Amended:
                    return "A";
                    
                    default:
                    throw new Exception("Invalid value: " + value.ToString());
            }
        }
        
        /// <summary>
        /// "O" gives Open and "C" gives Closed. Null passes through, and any other code throws.
        /// </summary>
        public DTOGoodsIssue.VVDocumentStatus? VVDocumentStatusToEnum(string value)
        {
            if (value == null) return null;
            switch (value)
            {
                    case "O":
                    return DTOGoodsIssue.VVDocumentStatus.Open;
                    case "C":
                    return DTOGoodsIssue.VVDocumentStatus.Closed;
                    
                    default:
                    throw new Exception("Invalid value: " + value);
            }
        }
        /// <summary>
        /// Reverse of VVDocumentStatusToEnum. Only the two listed members have codes, so any other
        /// value throws.
        /// </summary>
        public string VVDocumentStatusToString(DTOGoodsIssue.VVDocumentStatus? value)
        {
            if (value == null) return null;
            switch (value)
            {
                    case DTOGoodsIssue.VVDocumentStatus.Open:
                    return "O";
                    case DTOGoodsIssue.VVDocumentStatus.Closed:
                    return "C";
                    
                    default:
                    throw new Exception("Invalid value: " + value.ToString());
            }
        }
        
        /// <summary>
        /// Only "60" is accepted. Null gives null, and every other string throws.
        /// </summary>
        public DTOGoodsIssue.VVObjectType? VVObjectTypeToEnum(string value)
        {
            if (value == null) return null;
            switch (value)
            {
                    case "60":
                    return DTOGoodsIssue.VVObjectType.GoodsIssue;

                    default:
                    throw new Exception("Invalid value: " + value);
            }
        }
        /// <summary>
        /// Reverse of VVObjectTypeToEnum, so GoodsIssue gives "60".
        /// </summary>
        public string VVObjectTypeToString(DTOGoodsIssue.VVObjectType? value)
        {
            if (value == null) return null;
            switch (value)
            {
                    case DTOGoodsIssue.VVObjectType.GoodsIssue:
                    return "60";
                    
                    default:
                    throw new Exception("Invalid value: " + value.ToString());
            }
        }
    }
}
