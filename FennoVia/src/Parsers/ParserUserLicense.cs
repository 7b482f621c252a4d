/*
 * Maps rows of the user table @BXPUSRLC to DTOUserLicense objects and turns those objects back
 * into parameter sets. InitializeTable and InitializeColumns define the table and its eight column
 * descriptors. GetColumnOrdinals finds each column's position in a reader and flags it. GetDTO
 * then uses those positions for each row and copies any unflagged reader column into UserFields.
 * GetParametersForInsert sends every column, while GetParametersForUpdate sends only the fields
 * the DTO marks dirty and never the Code key.
 */
using System.Collections.Generic;
using SAPbobsCOM;
using System.Data;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
    public class ParserUserLicense : LWParser<DTOUserLicense>
    {
        private void OnCreated() { }
        public ParserUserLicense()
            : base()
        {
            OnCreated();
        }

        /// <summary>
        /// These descriptors are assigned in InitializeColumns, and the other methods reference
        /// them by property rather than through the Columns array.
        /// </summary>
        public LWColumn ColumnCode { get; private set; }
        public LWColumn ColumnName { get; private set; }
        public LWColumn ColumnEmployeeID { get; private set; }
        public LWColumn ColumnIsIP { get; private set; }
        public LWColumn ColumnLicenseSetName { get; private set; }
        public LWColumn ColumnTerminalCode { get; private set; }
        public LWColumn ColumnUserName { get; private set; }
        public LWColumn ColumnLastModif { get; private set; }

        protected override void InitializeTable()
        {
            Table = new LWTable("@BXPUSRLC", LWResource.UserLicense, LWTableAttribute.User, "");
        }
        protected override void InitializeColumns()
        {
            ColumnCode = new LWColumn("Code", LWResource.UserLicense__Code, LWColumnAttribute.System, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true, null, null, null, null);
            ColumnName = new LWColumn("Name", LWResource.UserLicense__Name, LWColumnAttribute.System, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);
            ColumnEmployeeID = new LWColumn("U_BXPEmpID", LWResource.UserLicense__EmployeeID, LWColumnAttribute.User, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // One-character flag whose valid values are N and Y, with "N" passed in the slot
            // before the valid-value list. GetDTO reads it back as a bool through GetBool.
            ColumnIsIP = new LWColumn("U_BXPIsIP", LWResource.UserLicense__IsIP, LWColumnAttribute.User, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, "N", new List<LWValidValue>(new LWValidValue[] { new LWValidValue("N", LWResource._No), new LWValidValue("Y", LWResource._Yes) }), null, null);
            ColumnLicenseSetName = new LWColumn("U_BXPLcSN", LWResource.UserLicense__LicenseSetName, LWColumnAttribute.User, 8, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnTerminalCode = new LWColumn("U_BXPTermC", LWResource.UserLicense__TerminalCode, LWColumnAttribute.User, 8, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnUserName = new LWColumn("U_BXPUsrn", LWResource.UserLicense__UserName, LWColumnAttribute.User, 8, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnLastModif = new LWColumn("U_BXPRowVr", LWResource.UserLicense__LastModif, LWColumnAttribute.User, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);

            Columns = new LWColumn[] {
                ColumnCode,
                ColumnName,
                ColumnEmployeeID,
                ColumnIsIP,
                ColumnLicenseSetName,
                ColumnTerminalCode,
                ColumnUserName,
                ColumnLastModif
            };
        }

        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            // The ordinals object is sized to the reader's full field count, so DTOFields can hold
            // a flag for every column the query returned, including columns this parser does not
            // map.
            ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);

            // IDataReader.GetOrdinal throws IndexOutOfRangeException for an absent name, so a
            // reader missing any of the eight columns fails here. SetDTOField marks each found
            // position so the UserFields loop in GetDTO skips it.
            ordinals.Code = reader.GetOrdinal(ColumnCode.Name); ordinals.SetDTOField(ordinals.Code);
            ordinals.Name = reader.GetOrdinal(ColumnName.Name); ordinals.SetDTOField(ordinals.Name);
            ordinals.EmployeeID = reader.GetOrdinal(ColumnEmployeeID.Name); ordinals.SetDTOField(ordinals.EmployeeID);
            ordinals.IsIP = reader.GetOrdinal(ColumnIsIP.Name); ordinals.SetDTOField(ordinals.IsIP);
            ordinals.LicenseSetName = reader.GetOrdinal(ColumnLicenseSetName.Name); ordinals.SetDTOField(ordinals.LicenseSetName);
            ordinals.TerminalCode = reader.GetOrdinal(ColumnTerminalCode.Name); ordinals.SetDTOField(ordinals.TerminalCode);
            ordinals.UserName = reader.GetOrdinal(ColumnUserName.Name); ordinals.SetDTOField(ordinals.UserName);
            ordinals.LastModif = reader.GetOrdinal(ColumnLastModif.Name); ordinals.SetDTOField(ordinals.LastModif);

            return ordinals;
        }
        /// <summary>
        /// Expects ordinals produced by this parser's GetColumnOrdinals. The 'as' cast yields null
        /// for any other LWColumnOrdinals type, and the first field access then throws
        /// NullReferenceException.
        /// </summary>
        public override DTOUserLicense GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            DTOUserLicense dto = new DTOUserLicense();
            ColumnOrdinals columnOrdinals = ordinals as ColumnOrdinals;

            // Code and Name are read with GetString, while the remaining columns use the nullable
            // readers, so EmployeeID arrives as a nullable int.
            if (columnOrdinals.Code >= 0) dto.Code = GetString(reader, columnOrdinals.Code);
            if (columnOrdinals.Name >= 0) dto.Name = GetString(reader, columnOrdinals.Name);
            if (columnOrdinals.EmployeeID >= 0) dto.EmployeeID = GetIntNull(reader, columnOrdinals.EmployeeID);
            if (columnOrdinals.IsIP >= 0) dto.IsIP = GetBool(reader, columnOrdinals.IsIP);
            if (columnOrdinals.LicenseSetName >= 0) dto.LicenseSetName = GetStringNull(reader, columnOrdinals.LicenseSetName);
            if (columnOrdinals.TerminalCode >= 0) dto.TerminalCode = GetStringNull(reader, columnOrdinals.TerminalCode);
            if (columnOrdinals.UserName >= 0) dto.UserName = GetStringNull(reader, columnOrdinals.UserName);
            if (columnOrdinals.LastModif >= 0) dto.LastModif = GetStringNull(reader, columnOrdinals.LastModif);

            // Any column not flagged as a DTO field is kept by its reader name. For example, a
            // query returning the eight columns plus U_Extra at position 8 stores that value under
            // "U_Extra".
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (columnOrdinals.DTOFields[i] == false)
                {
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }

            // Marks the loaded object as existing and clears its dirty flags, so a freshly read
            // DTO reports no field as changed to GetParametersForUpdate.
            dto.IsNew = false;
            dto.ResetDirtyFields();

            return dto;
        }

        /// <summary>
        /// Adds all eight columns in the same order as Columns, passing null values through
        /// unchanged.
        /// </summary>
        public override LWParameterCollection GetParametersForInsert(DTOUserLicense dto)
        {
            LWParameterCollection parameters = new LWParameterCollection();

            parameters.Add(new LWParameter(ColumnCode, dto.Code));
            parameters.Add(new LWParameter(ColumnName, dto.Name));
            parameters.Add(new LWParameter(ColumnEmployeeID, dto.EmployeeID));
            parameters.Add(new LWParameter(ColumnIsIP, dto.IsIP));
            parameters.Add(new LWParameter(ColumnLicenseSetName, dto.LicenseSetName));
            parameters.Add(new LWParameter(ColumnTerminalCode, dto.TerminalCode));
            parameters.Add(new LWParameter(ColumnUserName, dto.UserName));
            parameters.Add(new LWParameter(ColumnLastModif, dto.LastModif));

            return parameters;
        }
        /// <summary>
        /// Code is left out because it identifies the row. Changing only UserName yields a single
        /// parameter, and a DTO with no dirty flags yields an empty collection.
        /// </summary>
        public override LWParameterCollection GetParametersForUpdate(DTOUserLicense dto)
        {
            LWParameterCollection parameters = new LWParameterCollection();

            if (dto.DirtyFields.Name) parameters.Add(new LWParameter(ColumnName, dto.Name));
            if (dto.DirtyFields.EmployeeID) parameters.Add(new LWParameter(ColumnEmployeeID, dto.EmployeeID));
            if (dto.DirtyFields.IsIP) parameters.Add(new LWParameter(ColumnIsIP, dto.IsIP));
            if (dto.DirtyFields.LicenseSetName) parameters.Add(new LWParameter(ColumnLicenseSetName, dto.LicenseSetName));
            if (dto.DirtyFields.TerminalCode) parameters.Add(new LWParameter(ColumnTerminalCode, dto.TerminalCode));
            if (dto.DirtyFields.UserName) parameters.Add(new LWParameter(ColumnUserName, dto.UserName));
            if (dto.DirtyFields.LastModif) parameters.Add(new LWParameter(ColumnLastModif, dto.LastModif));

            return parameters;
        }

        /// <summary>
        /// Stores each mapped column's reader position. The base class receives the column count
        /// for its per-position DTOFields flags.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int Code { get; set; }
            public int Name { get; set; }
            public int EmployeeID { get; set; }
            public int IsIP { get; set; }
            public int LicenseSetName { get; set; }
            public int TerminalCode { get; set; }
            public int UserName { get; set; }
            public int LastModif { get; set; }

            public ColumnOrdinals(int columnCount)
                : base(columnCount)
            {

            }
        }
    }
}
