/*
 * Reads rows of the system table OUTB into DTOUserTable objects and converts the stored ObjectType
 * code to a nullable enum. InitializeColumns defines four column descriptors. GetColumnOrdinals
 * resolves and flags their reader positions, and GetDTO fills the typed fields from them and
 * collects every other column into UserFields. VVObjectTypeToEnum and VVObjectTypeToString convert
 * between the stored codes "0" to "4" and the enum, so they must stay in step with the valid-value
 * list in InitializeColumns.
 */
using System;
using System.Collections.Generic;
using SAPbobsCOM;
using System.Data;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
    public class ParserUserTable : LWParser<DTOUserTable>
    {
        private void OnCreated() { }
        public ParserUserTable()
            : base()
        {
            OnCreated();
        }

        public LWColumn ColumnTableName { get; private set; }
        public LWColumn ColumnDescription { get; private set; }
        public LWColumn ColumnTableNumber { get; private set; }
        public LWColumn ColumnObjectType { get; private set; }

        protected override void InitializeTable()
        {
            Table = new LWTable("OUTB", LWResource.UserTable, LWTableAttribute.System, "System");
        }
        protected override void InitializeColumns()
        {
            ColumnTableName = new LWColumn("TableName", LWResource.UserTable__TableName, LWColumnAttribute.System, 19, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true, null, null, null, null);
            ColumnDescription = new LWColumn("Descr", LWResource.UserTable__Description, LWColumnAttribute.System, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnTableNumber = new LWColumn("TblNum", LWResource.UserTable__TableNumber, LWColumnAttribute.System, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // These five codes match the strings in VVObjectTypeToEnum and VVObjectTypeToString.
            // Adding a code here without adding it to both converters makes rows using that code
            // throw when read.
            List<LWValidValue> objectTypeValues = new List<LWValidValue>(new LWValidValue[]{new LWValidValue("0", LWResource.UserTable__ObjectType__NoObject), 
new LWValidValue("1", LWResource.UserTable__ObjectType__MasterData), new LWValidValue("2", LWResource.UserTable__ObjectType__MasterDataRows), new LWValidValue("3", LWResource.UserTable__ObjectType__Document), 
new LWValidValue("4", LWResource.UserTable__ObjectType__DocumentRows)});
            ColumnObjectType = new LWColumn("ObjectType", LWResource.UserTable__ObjectType, LWColumnAttribute.System, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, objectTypeValues, null, null);

            Columns = new LWColumn[] {
                ColumnTableName,
                ColumnDescription,
                ColumnTableNumber,
                ColumnObjectType
            };
        }

        /// <summary>
        /// As in the other parsers, GetOrdinal throws if the reader lacks any of the four named
        /// columns. SetDTOField flags each found position so it is not copied into UserFields.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);

            ordinals.TableName = reader.GetOrdinal(ColumnTableName.Name); ordinals.SetDTOField(ordinals.TableName);
            ordinals.Description = reader.GetOrdinal(ColumnDescription.Name); ordinals.SetDTOField(ordinals.Description);
            ordinals.TableNumber = reader.GetOrdinal(ColumnTableNumber.Name); ordinals.SetDTOField(ordinals.TableNumber);
            ordinals.ObjectType = reader.GetOrdinal(ColumnObjectType.Name); ordinals.SetDTOField(ordinals.ObjectType);

            return ordinals;
        }
        /// <summary>
        /// Requires ordinals from this parser's GetColumnOrdinals, because the 'as' cast produces
        /// null for any other type.
        /// </summary>
        public override DTOUserTable GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            DTOUserTable dto = new DTOUserTable();
            ColumnOrdinals columnOrdinals = ordinals as ColumnOrdinals;

            // TableName is read as a non-null string, and the remaining columns are read through
            // nullable readers.
            if (columnOrdinals.TableName >= 0) dto.TableName = GetString(reader, columnOrdinals.TableName);
            if (columnOrdinals.Description >= 0) dto.Description = GetStringNull(reader, columnOrdinals.Description);
            if (columnOrdinals.TableNumber >= 0) dto.TableNumber = GetIntNull(reader, columnOrdinals.TableNumber);
            // A null ObjectType stays null. An unknown code such as "5" throws "Invalid value: 5"
            // and aborts reading the row.
            if (columnOrdinals.ObjectType >= 0) dto.ObjectType = VVObjectTypeToEnum(GetStringNull(reader, columnOrdinals.ObjectType));

            // Extra query columns are stored in UserFields under their reader names.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (columnOrdinals.DTOFields[i] == false)
                {
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }

            // Clears the dirty flags so the loaded DTO starts with no pending changes.
            dto.IsNew = false;
            dto.ResetDirtyFields();

            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOUserTable dto)
        {
            LWParameterCollection parameters = new LWParameterCollection();

            return parameters;
        }
        public override LWParameterCollection GetParametersForUpdate(DTOUserTable dto)
        {
            LWParameterCollection parameters = new LWParameterCollection();

            return parameters;
        }

        /// <summary>
        /// Uses exact, case-sensitive string comparison, so "3" becomes Document while "03" or " 3"
        /// throws instead of matching.
        /// </summary>
        public DTOUserTable.VVObjectType? VVObjectTypeToEnum(String value)
        {
            return value == null ? (DTOUserTable.VVObjectType?)null :
                value.Equals("0") ? DTOUserTable.VVObjectType.NoObject :
                value.Equals("1") ? DTOUserTable.VVObjectType.MasterData :
                value.Equals("2") ? DTOUserTable.VVObjectType.MasterDataRows :
                value.Equals("3") ? DTOUserTable.VVObjectType.Document :
                value.Equals("4") ? DTOUserTable.VVObjectType.DocumentRows :
                throw new Exception("Invalid value: " + value);
        }

        /// <summary>
        /// Inverse of VVObjectTypeToEnum: null returns null, and a value outside the five named
        /// members, such as (VVObjectType)99, throws.
        /// </summary>
        public String VVObjectTypeToString(DTOUserTable.VVObjectType? value)
        {
            return !value.HasValue ? null :
                value.Value == DTOUserTable.VVObjectType.NoObject ? "0" :
                value.Value == DTOUserTable.VVObjectType.MasterData ? "1" :
                value.Value == DTOUserTable.VVObjectType.MasterDataRows ? "2" :
                value.Value == DTOUserTable.VVObjectType.Document ? "3" :
                value.Value == DTOUserTable.VVObjectType.DocumentRows ? "4" :
                throw new Exception("Invalid value: " + value.ToString());
        }

        /// <summary>
        /// Stores the reader positions of the four mapped columns. The base receives the total
        /// column count for its DTOFields flags.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int TableName { get; set; }
            public int Description { get; set; }
            public int TableNumber { get; set; }
            public int ObjectType { get; set; }

            public ColumnOrdinals(int columnCount)
                : base(columnCount)
            {

            }
        }
    }
}
