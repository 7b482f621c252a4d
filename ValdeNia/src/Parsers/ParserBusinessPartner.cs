/*
 * Maps rows of the OCRD business partner table to DTOBusinessPartner objects and back through the
 * LWParser base class. InitializeTable and InitializeColumns describe the table and its eight
 * columns. GetColumnOrdinals then resolves each column's position in a given IDataReader and flags
 * those positions as DTO fields. GetDTO uses that ordinals object to fill one DTO per row, and any
 * reader column not flagged goes into UserFields. The card type is stored as a one-letter code and
 * converted to and from the VVBPType enum by two helper methods.
 */
using System;
using System.Collections.Generic;
using System.Data;

using SAPbobsCOM;

using FennoVia;
using BXMWServices;

using ValdeNia.DataObjects;

namespace ValdeNia.Parsers
{
    public class ParserBusinessPartner : LWParser<DTOBusinessPartner>
    {
        private void OnCreated()
        {
        }

        public ParserBusinessPartner()
        {
            OnCreated();
        }

        /// <summary>
        /// Each column property stays null until InitializeColumns assigns it, and
        /// GetColumnOrdinals reads their Name, so it depends on that method having run.
        /// </summary>
        public LWColumn ColumnBPCode { get; private set; }
        public LWColumn ColumnBPName { get; private set; }
        public LWColumn ColumnBPType { get; private set; }
        public LWColumn ColumnBillToStreet { get; private set; }
        public LWColumn ColumnBillToZipCode { get; private set; }
        public LWColumn ColumnShipToStreet { get; private set; }
        public LWColumn ColumnShipToZipCode { get; private set; }
        public LWColumn ColumnTelephone1 { get; private set; }

        protected override void InitializeTable()
        {
            Table = new LWTable("OCRD", DB.BusinessPartner, LWTableAttribute.None, "");
        }

        protected override void InitializeColumns()
        {
            // CardCode is the only column here built with false, true for the two boolean
            // arguments, and GetDTO reads it with GetString rather than GetStringNull.
            ColumnBPCode = new LWColumn("CardCode", DB.BusinessPartner__BPCode, LWColumnAttribute.None, 15, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true, null, null, null, null);
            ColumnBPName = new LWColumn("CardName", DB.BusinessPartner__BPName, LWColumnAttribute.None, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            
            // These codes must match the strings handled by VVBPTypeToEnum and VVBPTypeToString; a
            // code added here alone would make VVBPTypeToEnum throw when it reads a row.
            List<LWValidValue> ValidValuesBPType = new List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("C", DB.BusinessPartner__BPType__Customer),
                new LWValidValue("S", DB.BusinessPartner__BPType__Vendor),
                new LWValidValue("L", DB.BusinessPartner__BPType__Lead)});
            
            // Length 1 fits the single-letter codes in ValidValuesBPType.
            ColumnBPType = new LWColumn("CardType", DB.BusinessPartner__BPType, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, ValidValuesBPType, null, null);
            ColumnBillToStreet = new LWColumn("Address", DB.BusinessPartner__BillToStreet, LWColumnAttribute.None, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnBillToZipCode = new LWColumn("ZipCode", DB.BusinessPartner__BillToZipCode, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnShipToStreet = new LWColumn("MailAddres", DB.BusinessPartner__ShipToStreet, LWColumnAttribute.None, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnShipToZipCode = new LWColumn("MailZipCod", DB.BusinessPartner__ShipToZipCode, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnTelephone1 = new LWColumn("Phone1", DB.BusinessPartner__Telephone1, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            
            // GetColumnOrdinals looks columns up by name, so the order of this array does not
            // decide where a column sits in a reader.
            Columns = new LWColumn[] {
                ColumnBPCode,
                ColumnBPName,
                ColumnBPType,
                ColumnBillToStreet,
                ColumnBillToZipCode,
                ColumnShipToStreet,
                ColumnShipToZipCode,
                ColumnTelephone1 };
        }

        /// <summary>
        /// Holds, for one reader layout, the field index of each known column; the base is sized
        /// with the reader's FieldCount so DTOFields can be indexed by every field position.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int BPCode { get; set; }
            public int BPName { get; set; }
            public int BPType { get; set; }
            public int BillToStreet { get; set; }
            public int BillToZipCode { get; set; }
            public int ShipToStreet { get; set; }
            public int ShipToZipCode { get; set; }
            public int Telephone1 { get; set; }

            public ColumnOrdinals(int columnCount) : base(columnCount)
            {
            }
        }

        /// <summary>
        /// Resolves every column once per reader so GetDTO can read each row by index. Each
        /// SetDTOField call marks that index as belonging to a DTO property, and GetDTO's
        /// user-field loop skips those indexes.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);
            
            ordinals.BPCode = reader.GetOrdinal(ColumnBPCode.Name);
            ordinals.SetDTOField(ordinals.BPCode);

            ordinals.BPName = reader.GetOrdinal(ColumnBPName.Name);
            ordinals.SetDTOField(ordinals.BPName);

            ordinals.BPType = reader.GetOrdinal(ColumnBPType.Name);
            ordinals.SetDTOField(ordinals.BPType);

            ordinals.BillToStreet = reader.GetOrdinal(ColumnBillToStreet.Name);
            ordinals.SetDTOField(ordinals.BillToStreet);

            ordinals.BillToZipCode = reader.GetOrdinal(ColumnBillToZipCode.Name);
            ordinals.SetDTOField(ordinals.BillToZipCode);

            ordinals.ShipToStreet = reader.GetOrdinal(ColumnShipToStreet.Name);
            ordinals.SetDTOField(ordinals.ShipToStreet);

            ordinals.ShipToZipCode = reader.GetOrdinal(ColumnShipToZipCode.Name);
            ordinals.SetDTOField(ordinals.ShipToZipCode);

            ordinals.Telephone1 = reader.GetOrdinal(ColumnTelephone1.Name);
            ordinals.SetDTOField(ordinals.Telephone1);

            return ordinals;
        }

        public override DTOBusinessPartner GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            DTOBusinessPartner dto = new DTOBusinessPartner();
            // The cast uses as, so ordinals that did not come from this class's GetColumnOrdinals
            // give null here and the next line throws NullReferenceException.
            ColumnOrdinals o = ordinals as ColumnOrdinals;
            
            // A property is assigned only when its ordinal is non-negative; a negative ordinal
            // leaves the DTO property at its default value.
            if (o.BPCode >= 0) dto.BPCode = GetString(reader, o.BPCode);
            if (o.BPName >= 0) dto.BPName = GetStringNull(reader, o.BPName);
            // The raw code is converted here, so an unknown letter in CardType makes reading the
            // whole row fail with an exception.
            if (o.BPType >= 0) dto.BPType = VVBPTypeToEnum(GetStringNull(reader, o.BPType));
            if (o.BillToStreet >= 0) dto.BillToStreet = GetStringNull(reader, o.BillToStreet);
            if (o.BillToZipCode >= 0) dto.BillToZipCode = GetStringNull(reader, o.BillToZipCode);
            if (o.ShipToStreet >= 0) dto.ShipToStreet = GetStringNull(reader, o.ShipToStreet);
            if (o.ShipToZipCode >= 0) dto.ShipToZipCode = GetStringNull(reader, o.ShipToZipCode);
            if (o.Telephone1 >= 0) dto.Telephone1 = GetStringNull(reader, o.Telephone1);

            // Every field that SetDTOField did not mark is copied into UserFields under its reader
            // column name. For example, with ten fields and eight of them marked, two entries are
            // added.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!o.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }
            
            // The object came from a stored row, so it is marked as not new. Dirty tracking is
            // reset after every assignment above so the loaded values do not remain marked as
            // changes.
            dto.IsNew = false;
            dto.ResetDirtyFields();

            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOBusinessPartner dto)
        {
            LWParameterCollection p = new LWParameterCollection();

            return p;
        }

        public override LWParameterCollection GetParametersForUpdate(DTOBusinessPartner dto)
        {
            LWParameterCollection p = new LWParameterCollection();

            return p;
        }

        /// <summary>
        /// Exact, case-sensitive match: "S" gives Vendor, null gives null, and "s", an empty string
        /// or any other text throws "Invalid value: " followed by that text.
        /// </summary>
        public DTOBusinessPartner.VVBPType? VVBPTypeToEnum(string value)
        {
            return value == null ? (DTOBusinessPartner.VVBPType?)null :
                value == "C" ? DTOBusinessPartner.VVBPType.Customer :
                value == "S" ? DTOBusinessPartner.VVBPType.Vendor :
                value == "L" ? DTOBusinessPartner.VVBPType.Lead :
                throw new Exception("Invalid value: " + value);
        }

        /// <summary>
        /// Inverse of VVBPTypeToEnum: Lead gives "L" and null gives null. An enum value without a
        /// case here throws.
        /// </summary>
        public string VVBPTypeToString(DTOBusinessPartner.VVBPType? value)
        {
            return value == null ? null :
                value == DTOBusinessPartner.VVBPType.Customer ? "C" :
                value == DTOBusinessPartner.VVBPType.Vendor ? "S" :
                value== DTOBusinessPartner.VVBPType.Lead ? "L" :
                throw new Exception("Invalid value: " + value.ToString());
        }
    }
}
