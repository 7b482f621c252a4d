/*
 * Maps rows of the @BXPLICSET user table to DTOLicenseSet objects and back. InitializeTable and
 * InitializeColumns describe the table and its seventeen columns as LWColumn objects, and every
 * other method reads column names from those objects, so they must have run before any read or
 * write. Reading has two steps: GetColumnOrdinals resolves each column's position in a reader's
 * result once, then GetDTO uses those positions to fill one DTO per row and puts any other columns
 * into UserFields. Writing goes the other way: GetParametersForInsert emits every column, while
 * GetParametersForUpdate emits only fields the DTO marks dirty and never Code.
 */
using System;
using System.Data;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
    /// <summary>
    /// The Column properties are shared by ordinal lookup, DTO filling and parameter building. A
    /// column renamed in InitializeColumns therefore changes all of them together.
    /// </summary>
    public class ParserLicenseSet : LWParser<DTOLicenseSet>
    {
        #region *** Auto-generated code, do not modify! ***

        /// <summary>
        /// Empty hook called from the constructor. With no body, constructing the parser adds
        /// nothing beyond what the base constructor does.
        /// </summary>
        private void OnCreated()
        {
        }

        public ParserLicenseSet()
        {
            OnCreated();
        }

        /// <summary>
        /// Each Column property has a private setter and is assigned only in InitializeColumns, so
        /// it is null until that method has run. Any call that reads .Name before then throws a
        /// NullReferenceException.
        /// </summary>
        public LWColumn ColumnCode { get; private set; }

        public LWColumn ColumnName { get; private set; }

        public LWColumn ColumnDescription { get; private set; }

        public LWColumn ColumnExpirationDate { get; private set; }

        public LWColumn ColumnHardwareAndOtherKeys { get; private set; }

        public LWColumn ColumnLicenseExtCode { get; private set; }

        public LWColumn ColumnLicenseFormatVersion { get; private set; }

        public LWColumn ColumnLicenseType { get; private set; }

        public LWColumn ColumnModuleTokenList { get; private set; }

        public LWColumn ColumnNumberOfEmployees { get; private set; }

        public LWColumn ColumnNumberOfTerminals { get; private set; }

        public LWColumn ColumnNumberOfUsers { get; private set; }

        public LWColumn ColumnSignature { get; private set; }

        public LWColumn ColumnSignatureKeyID { get; private set; }

        public LWColumn ColumnStartDate { get; private set; }

        public LWColumn ColumnVersion { get; private set; }

        /// <summary>
        /// Despite its name, this column is stored as a 20-character string column and read with
        /// GetStringNull, not as a date.
        /// </summary>
        public LWColumn ColumnLastModif { get; private set; }

        protected override void InitializeTable()
        {
            // LWTableAttribute.User is passed here, while the OUQR and OQCN parsers pass
            // LWTableAttribute.System. The last argument is an empty string.
            Table = new LWTable("@BXPLICSET", LWResource.LicenseSet, LWTableAttribute.User, "");
        }

        protected override void InitializeColumns()
        {
            // The key column is the only one given an explicit db_Alpha type and st_None subtype
            // plus two trailing boolean arguments. It is also the one column
            // GetParametersForUpdate never sends.
            ColumnCode = new LWColumn("Code", LWResource.LicenseSet__Code, LWColumnAttribute.System, 30, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, false, true);
            // Name is not declared IsNull, so GetDTO reads it with GetString rather than
            // GetStringNull, the same as Code.
            ColumnName = new LWColumn("Name", LWResource.LicenseSet__Name, LWColumnAttribute.System, 30);
            // From here on every column is a user column declared IsNull: true. GetDTO reads each
            // of them with a ...Null getter.
            ColumnDescription = new LWColumn("U_BXPDscp", LWResource.LicenseSet__Description, LWColumnAttribute.User, 200, IsNull: true);
            // Date columns use size 8 with db_Date and are read back through GetDateTimeNull.
            ColumnExpirationDate = new LWColumn("U_BXPExpDt", LWResource.LicenseSet__ExpirationDate, LWColumnAttribute.User, 8, SAPbobsCOM.BoFieldTypes.db_Date, SAPbobsCOM.BoFldSubTypes.st_None, IsNull: true);
            ColumnHardwareAndOtherKeys = new LWColumn("U_BXPHwKey", LWResource.LicenseSet__HardwareAndOtherKeys, LWColumnAttribute.User, 100, IsNull: true);
            ColumnLicenseExtCode = new LWColumn("U_BXPLECod", LWResource.LicenseSet__LicenseExtCode, LWColumnAttribute.User, 30, IsNull: true);
            // Numeric columns here use size 11 with db_Numeric and are read with GetIntNull.
            ColumnLicenseFormatVersion = new LWColumn("U_BXPLFVer", LWResource.LicenseSet__LicenseFormatVersion, LWColumnAttribute.User, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, IsNull: true);
            ColumnLicenseType = new LWColumn("U_BXPLTyp", LWResource.LicenseSet__LicenseType, LWColumnAttribute.User, 30, IsNull: true);
            // ModuleTokenList and Signature are the two db_Memo columns, sized 256000. They are
            // still read as plain strings with GetStringNull.
            ColumnModuleTokenList = new LWColumn("U_BXPModTk", LWResource.LicenseSet__ModuleTokenList, LWColumnAttribute.User, 256000, SAPbobsCOM.BoFieldTypes.db_Memo, IsNull: true);
            ColumnNumberOfEmployees = new LWColumn("U_BXPNumEm", LWResource.LicenseSet__NumberOfEmployees, LWColumnAttribute.User, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, IsNull: true);
            ColumnNumberOfTerminals = new LWColumn("U_BXPNumTe", LWResource.LicenseSet__NumberOfTerminals, LWColumnAttribute.User, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, IsNull: true);
            ColumnNumberOfUsers = new LWColumn("U_BXPNumUs", LWResource.LicenseSet__NumberOfUsers, LWColumnAttribute.User, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, IsNull: true);
            ColumnSignature = new LWColumn("U_BXPSig", LWResource.LicenseSet__Signature, LWColumnAttribute.User, 256000, SAPbobsCOM.BoFieldTypes.db_Memo, IsNull: true);
            ColumnSignatureKeyID = new LWColumn("U_BXPSkeyF", LWResource.LicenseSet__SignatureKeyID, LWColumnAttribute.User, 32, IsNull: true);
            ColumnStartDate = new LWColumn("U_BXPStDt", LWResource.LicenseSet__StartDate, LWColumnAttribute.User, 8, SAPbobsCOM.BoFieldTypes.db_Date, IsNull: true);
            ColumnVersion = new LWColumn("U_BXPVersn", LWResource.LicenseSet__Version, LWColumnAttribute.User, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, IsNull: true);
            ColumnLastModif = new LWColumn("U_BXPRowVr", LWResource.LicenseSet__LastModif, LWColumnAttribute.User, 20, IsNull: true);

            // This array lists the same seventeen columns in the same order as the properties
            // above. Adding a column means adding it here and also in GetColumnOrdinals, GetDTO,
            // both parameter methods and ColumnOrdinals, or it will be missing from one of those
            // paths.
            Columns = new LWColumn[] {
                ColumnCode,
                ColumnName,
                ColumnDescription,
                ColumnExpirationDate,
                ColumnHardwareAndOtherKeys,
                ColumnLicenseExtCode,
                ColumnLicenseFormatVersion,
                ColumnLicenseType,
                ColumnModuleTokenList,
                ColumnNumberOfEmployees,
                ColumnNumberOfTerminals,
                ColumnNumberOfUsers,
                ColumnSignature,
                ColumnSignatureKeyID,
                ColumnStartDate,
                ColumnVersion,
                ColumnLastModif,
            };
        }

        /// <summary>
        /// Looks up each declared column by name in the reader's result and stores its position, so
        /// GetDTO can index by number for every row. Call it once per result set, since positions
        /// depend on the query's column order. For example, if Code is selected third,
        /// ordinals.Code becomes 2.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            // The ordinals object is created with the reader's total column count, so it can cover
            // extra columns beyond the seventeen mapped here.
            var ordinals = new ColumnOrdinals(reader.FieldCount);

            ordinals.Code = reader.GetOrdinal(this.ColumnCode.Name);
            // Each resolved position is passed to SetDTOField. GetDTO later copies into UserFields
            // only the columns whose DTOFields entry is false.
            ordinals.SetDTOField(ordinals.Code);

            ordinals.Name = reader.GetOrdinal(this.ColumnName.Name);
            ordinals.SetDTOField(ordinals.Name);

            ordinals.Description = reader.GetOrdinal(this.ColumnDescription.Name);
            ordinals.SetDTOField(ordinals.Description);

            ordinals.ExpirationDate = reader.GetOrdinal(this.ColumnExpirationDate.Name);
            ordinals.SetDTOField(ordinals.ExpirationDate);

            ordinals.HardwareAndOtherKeys = reader.GetOrdinal(this.ColumnHardwareAndOtherKeys.Name);
            ordinals.SetDTOField(ordinals.HardwareAndOtherKeys);

            ordinals.LicenseExtCode = reader.GetOrdinal(this.ColumnLicenseExtCode.Name);
            ordinals.SetDTOField(ordinals.LicenseExtCode);

            ordinals.LicenseFormatVersion = reader.GetOrdinal(this.ColumnLicenseFormatVersion.Name);
            ordinals.SetDTOField(ordinals.LicenseFormatVersion);

            ordinals.LicenseType = reader.GetOrdinal(this.ColumnLicenseType.Name);
            ordinals.SetDTOField(ordinals.LicenseType);

            ordinals.ModuleTokenList = reader.GetOrdinal(this.ColumnModuleTokenList.Name);
            ordinals.SetDTOField(ordinals.ModuleTokenList);

            ordinals.NumberOfEmployees = reader.GetOrdinal(this.ColumnNumberOfEmployees.Name);
            ordinals.SetDTOField(ordinals.NumberOfEmployees);

            ordinals.NumberOfTerminals = reader.GetOrdinal(this.ColumnNumberOfTerminals.Name);
            ordinals.SetDTOField(ordinals.NumberOfTerminals);

            ordinals.NumberOfUsers = reader.GetOrdinal(this.ColumnNumberOfUsers.Name);
            ordinals.SetDTOField(ordinals.NumberOfUsers);

            ordinals.Signature = reader.GetOrdinal(this.ColumnSignature.Name);
            ordinals.SetDTOField(ordinals.Signature);

            ordinals.SignatureKeyID = reader.GetOrdinal(this.ColumnSignatureKeyID.Name);
            ordinals.SetDTOField(ordinals.SignatureKeyID);

            ordinals.StartDate = reader.GetOrdinal(this.ColumnStartDate.Name);
            ordinals.SetDTOField(ordinals.StartDate);

            ordinals.Version = reader.GetOrdinal(this.ColumnVersion.Name);
            ordinals.SetDTOField(ordinals.Version);

            ordinals.LastModif = reader.GetOrdinal(this.ColumnLastModif.Name);
            ordinals.SetDTOField(ordinals.LastModif);

            return ordinals;
        }

        /// <summary>
        /// Builds one DTO from the reader's current row using positions from GetColumnOrdinals. The
        /// reader must already be positioned on a row, and the ordinals should come from the same
        /// result set.
        /// </summary>
        public override DTOLicenseSet GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOLicenseSet();
            // The as cast yields null for any LWColumnOrdinals that is not this parser's
            // ColumnOrdinals. The first property access below would then throw, so only pass
            // ordinals produced by this parser.
            var ordinal = ordinals as ColumnOrdinals;

            // A negative ordinal skips that field and leaves the DTO's own default in place.
            // Otherwise the value at that position is read.
            if (ordinal.Code >= 0) dto.Code = GetString(reader, ordinal.Code);
            if (ordinal.Name >= 0) dto.Name = GetString(reader, ordinal.Name);
            if (ordinal.Description >= 0) dto.Description = GetStringNull(reader, ordinal.Description);
            if (ordinal.ExpirationDate >= 0) dto.ExpirationDate = GetDateTimeNull(reader, ordinal.ExpirationDate);
            if (ordinal.HardwareAndOtherKeys >= 0) dto.HardwareAndOtherKeys = GetStringNull(reader, ordinal.HardwareAndOtherKeys);
            if (ordinal.LicenseExtCode >= 0) dto.LicenseExtCode = GetStringNull(reader, ordinal.LicenseExtCode);
            if (ordinal.LicenseFormatVersion >= 0) dto.LicenseFormatVersion = GetIntNull(reader, ordinal.LicenseFormatVersion);
            if (ordinal.LicenseType >= 0) dto.LicenseType = GetStringNull(reader, ordinal.LicenseType);
            if (ordinal.ModuleTokenList >= 0) dto.ModuleTokenList = GetStringNull(reader, ordinal.ModuleTokenList);
            if (ordinal.NumberOfEmployees >= 0) dto.NumberOfEmployees = GetIntNull(reader, ordinal.NumberOfEmployees);
            if (ordinal.NumberOfTerminals >= 0) dto.NumberOfTerminals = GetIntNull(reader, ordinal.NumberOfTerminals);
            if (ordinal.NumberOfUsers >= 0) dto.NumberOfUsers = GetIntNull(reader, ordinal.NumberOfUsers);
            if (ordinal.Signature >= 0) dto.Signature = GetStringNull(reader, ordinal.Signature);
            if (ordinal.SignatureKeyID >= 0) dto.SignatureKeyID = GetStringNull(reader, ordinal.SignatureKeyID);
            if (ordinal.StartDate >= 0) dto.StartDate = GetDateTimeNull(reader, ordinal.StartDate);
            if (ordinal.Version >= 0) dto.Version = GetIntNull(reader, ordinal.Version);
            if (ordinal.LastModif >= 0) dto.LastModif = GetStringNull(reader, ordinal.LastModif);

            // Every position whose DTOFields entry is false is copied into UserFields under its
            // reader column name. For example, with 18 columns where position 17 is not one of the
            // seventeen mapped ones, only that column is added.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!ordinal.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }

            // The row came from the database, so the DTO is marked as existing, not new.
            dto.IsNew = false;
            // This reset runs after every assignment above, so whatever dirty flags those
            // assignments may have set are cleared. Only later edits then reach
            // GetParametersForUpdate. Moving it earlier would keep those flags.
            dto.ResetDirtyFields();

            return dto;
        }

        /// <summary>
        /// Emits one parameter for each of the seventeen columns, including Code, regardless of
        /// dirty flags. Null DTO values are passed through as they are.
        /// </summary>
        public override LWParameterCollection GetParametersForInsert(DTOLicenseSet dto)
        {
            var parameters = new LWParameterCollection();

            parameters.Add(new LWParameter(this.ColumnCode, dto.Code));
            parameters.Add(new LWParameter(this.ColumnName, dto.Name));
            parameters.Add(new LWParameter(this.ColumnDescription, dto.Description));
            parameters.Add(new LWParameter(this.ColumnExpirationDate, dto.ExpirationDate));
            parameters.Add(new LWParameter(this.ColumnHardwareAndOtherKeys, dto.HardwareAndOtherKeys));
            parameters.Add(new LWParameter(this.ColumnLicenseExtCode, dto.LicenseExtCode));
            parameters.Add(new LWParameter(this.ColumnLicenseFormatVersion, dto.LicenseFormatVersion));
            parameters.Add(new LWParameter(this.ColumnLicenseType, dto.LicenseType));
            parameters.Add(new LWParameter(this.ColumnModuleTokenList, dto.ModuleTokenList));
            parameters.Add(new LWParameter(this.ColumnNumberOfEmployees, dto.NumberOfEmployees));
            parameters.Add(new LWParameter(this.ColumnNumberOfTerminals, dto.NumberOfTerminals));
            parameters.Add(new LWParameter(this.ColumnNumberOfUsers, dto.NumberOfUsers));
            parameters.Add(new LWParameter(this.ColumnSignature, dto.Signature));
            parameters.Add(new LWParameter(this.ColumnSignatureKeyID, dto.SignatureKeyID));
            parameters.Add(new LWParameter(this.ColumnStartDate, dto.StartDate));
            parameters.Add(new LWParameter(this.ColumnVersion, dto.Version));
            parameters.Add(new LWParameter(this.ColumnLastModif, dto.LastModif));

            return parameters;
        }

        /// <summary>
        /// Emits a parameter only for each field whose DirtyFields flag is true, in column order.
        /// Code is never included. For example, if only DirtyFields.Description is true, the
        /// collection holds exactly that one parameter.
        /// </summary>
        public override LWParameterCollection GetParametersForUpdate(DTOLicenseSet dto)
        {
            var parameters = new LWParameterCollection();

            if (dto.DirtyFields.Name) parameters.Add(new LWParameter(this.ColumnName, dto.Name));
            if (dto.DirtyFields.Description) parameters.Add(new LWParameter(this.ColumnDescription, dto.Description));
            if (dto.DirtyFields.ExpirationDate) parameters.Add(new LWParameter(this.ColumnExpirationDate, dto.ExpirationDate));
            if (dto.DirtyFields.HardwareAndOtherKeys) parameters.Add(new LWParameter(this.ColumnHardwareAndOtherKeys, dto.HardwareAndOtherKeys));
            if (dto.DirtyFields.LicenseExtCode) parameters.Add(new LWParameter(this.ColumnLicenseExtCode, dto.LicenseExtCode));
            if (dto.DirtyFields.LicenseFormatVersion) parameters.Add(new LWParameter(this.ColumnLicenseFormatVersion, dto.LicenseFormatVersion));
            if (dto.DirtyFields.LicenseType) parameters.Add(new LWParameter(this.ColumnLicenseType, dto.LicenseType));
            if (dto.DirtyFields.ModuleTokenList) parameters.Add(new LWParameter(this.ColumnModuleTokenList, dto.ModuleTokenList));
            if (dto.DirtyFields.NumberOfEmployees) parameters.Add(new LWParameter(this.ColumnNumberOfEmployees, dto.NumberOfEmployees));
            if (dto.DirtyFields.NumberOfTerminals) parameters.Add(new LWParameter(this.ColumnNumberOfTerminals, dto.NumberOfTerminals));
            if (dto.DirtyFields.NumberOfUsers) parameters.Add(new LWParameter(this.ColumnNumberOfUsers, dto.NumberOfUsers));
            if (dto.DirtyFields.Signature) parameters.Add(new LWParameter(this.ColumnSignature, dto.Signature));
            if (dto.DirtyFields.SignatureKeyID) parameters.Add(new LWParameter(this.ColumnSignatureKeyID, dto.SignatureKeyID));
            if (dto.DirtyFields.StartDate) parameters.Add(new LWParameter(this.ColumnStartDate, dto.StartDate));
            if (dto.DirtyFields.Version) parameters.Add(new LWParameter(this.ColumnVersion, dto.Version));
            if (dto.DirtyFields.LastModif) parameters.Add(new LWParameter(this.ColumnLastModif, dto.LastModif));

            // When no flag is dirty, the returned collection is empty.
            return parameters;
        }

        /// <summary>
        /// Holds one resolved reader position per mapped column, filled by GetColumnOrdinals and
        /// read by GetDTO. Each int property stays 0 until GetColumnOrdinals sets it.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int Code { get; set; }

            public int Name { get; set; }

            public int Description { get; set; }

            public int ExpirationDate { get; set; }

            public int HardwareAndOtherKeys { get; set; }

            public int LicenseExtCode { get; set; }

            public int LicenseFormatVersion { get; set; }

            public int LicenseType { get; set; }

            public int ModuleTokenList { get; set; }

            public int NumberOfEmployees { get; set; }

            public int NumberOfTerminals { get; set; }

            public int NumberOfUsers { get; set; }

            public int Signature { get; set; }

            public int SignatureKeyID { get; set; }

            public int StartDate { get; set; }

            public int Version { get; set; }

            public int LastModif { get; set; }

            /// <summary>
            /// The column count is handed unchanged to the LWColumnOrdinals base constructor.
            /// </summary>
            public ColumnOrdinals(int columnCount)
                : base(columnCount)
            {
            }
        }

        #endregion
    }
}
