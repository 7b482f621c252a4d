/*
 * Maps rows of the user table "@BXPMWGENCONF" into DTOBXMobileGeneralConfig objects and builds
 * parameter collections for writing them back. GetColumnOrdinals resolves the descriptors from
 * InitializeColumns to reader positions. GetDTO then copies the seven known columns into the DTO,
 * adds any other reader columns to UserFields and clears the dirty flags. GetParametersForInsert
 * sends every column, while GetParametersForUpdate sends only the non-key fields the DTO marks as
 * dirty.
 */
using System.Collections.Generic;
using System.Data;
using FennoVia.DataObjects;

namespace FennoVia.Parsers 
{
    /// <summary>
    /// Parser for DTOBXMobileGeneralConfig rows, following the same read pattern as
    /// ParserAdministration but with filled insert and update builders.
    /// </summary>
    public class ParserBXMobileGeneralConfig : LWParser<DTOBXMobileGeneralConfig>
    {
        void OnCreated()
        {}

        #region Constructor

        public ParserBXMobileGeneralConfig() { OnCreated(); }

        #endregion

        #region Columns

        /// <summary>
        /// Assigned only in InitializeColumns; GetColumnOrdinals and both parameter builders use
        /// these descriptors, so they need that call to have happened first.
        /// </summary>
        public LWColumn ColumnCode { get; private set; }

        public LWColumn ColumnName { get; private set; }

        public LWColumn ColumnIdleTimeOutInSeconds { get; private set; }

        public LWColumn ColumnLoginIsPasswordProtected { get; private set; }

        public LWColumn ColumnScreenTimeOutInSeconds { get; private set; }

        public LWColumn ColumnAutoAddTerminalLicences { get; private set; }

        public LWColumn ColumnAutoAddEmployeeLicences { get; private set; }
        #endregion

        #region Override Methods

        protected override void InitializeTable()
        {
            // Unlike the administration table, this one is flagged LWTableAttribute.User.
            Table = new LWTable("@BXPMWGENCONF", LWResource.BXMobileGeneralConfig, LWTableAttribute.User, "");
        }

        /// <summary>
        /// Code and Name are LWColumnAttribute.System columns of 30 characters; the other five are
        /// LWColumnAttribute.User columns whose names start with "U_". Code is the only column
        /// passed with the two booleans as false, true.
        /// </summary>
        protected override void InitializeColumns()
        {
            #region ColumnCode - Code (nvarchar)

            ColumnCode = new LWColumn("Code", LWResource.BXMobileGeneralConfig__Code, LWColumnAttribute.System, 30, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, false, true, null, null, null, null);

            #endregion

            #region ColumnName - Name (nvarchar)

            ColumnName = new LWColumn("Name", LWResource.BXMobileGeneralConfig__Name, LWColumnAttribute.System, 30, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, false, false, null, null, null, null);

            #endregion

            #region ColumnIdleTimeOutInSeconds - U_IdleTOut (smallint)

            // The idle and screen timeout columns share one layout: db_Numeric size 11, with "30"
            // as the ninth argument. GetDTO reads both with GetInt.
            ColumnIdleTimeOutInSeconds = new LWColumn("U_IdleTOut", LWResource.BXMobileGeneralConfig__IdleTimeOutInSeconds, LWColumnAttribute.User, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, false, false, "30", null, null, null);

            #endregion

            #region ColumnLoginIsPasswordProtected - U_LogInPP (nvarchar)

            // The three yes/no columns list "N" and "Y" as valid values and pass "N" or "Y" as the
            // ninth argument; GetDTO reads them with GetBool.
            ColumnLoginIsPasswordProtected = new LWColumn("U_LogInPP", LWResource.BXMobileGeneralConfig__LoginIsPasswordProtected, LWColumnAttribute.User, 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, false, false, "N", new List<LWValidValue> { new LWValidValue("N",LWResource._No), new LWValidValue("Y",LWResource._Yes)}, null, null);
            
            #endregion

            #region ColumnScreenTimeOutInSeconds - U_ScreenTOut (smallint)

            ColumnScreenTimeOutInSeconds = new LWColumn("U_ScreenTOut", LWResource.BXMobileGeneralConfig__ScreenTimeOutInSeconds, LWColumnAttribute.User, 11, SAPbobsCOM.BoFieldTypes.db_Numeric, SAPbobsCOM.BoFldSubTypes.st_None, false, false, "30", null, null, null);

            #endregion

            #region ColumnAutoAddTerminalLicences - U_AAddTer (nvarchar)

            ColumnAutoAddTerminalLicences = new LWColumn("U_AAddTer", LWResource.BXMobileGeneralConfig__AutoAddTerminalLicences, LWColumnAttribute.User, 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, false, false, "Y", new List<LWValidValue> { new LWValidValue("N",LWResource._No), new LWValidValue("Y",LWResource._Yes)}, null, null);
            
            #endregion

            #region ColumnAutoAddEmployeeLicences - U_AAddEmp (nvarchar)

            ColumnAutoAddEmployeeLicences = new LWColumn("U_AAddEmp", LWResource.BXMobileGeneralConfig__AutoAddEmployeeLicences, LWColumnAttribute.User, 1, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, false, false, "Y", new List<LWValidValue> { new LWValidValue("N",LWResource._No), new LWValidValue("Y",LWResource._Yes)}, null, null);

            #endregion

            // Collection
            Columns = new[] {
                ColumnCode,
                ColumnName,
                ColumnIdleTimeOutInSeconds,
                ColumnLoginIsPasswordProtected,
                ColumnScreenTimeOutInSeconds,
                ColumnAutoAddTerminalLicences,
                ColumnAutoAddEmployeeLicences
            };
        }

        /// <summary>
        /// Resolves each of the seven names to a reader position and flags it through SetDTOField,
        /// so the GetDTO loop leaves it out of UserFields.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            var ordinals = new ColumnOrdinals(reader.FieldCount);

            ordinals.Code = reader.GetOrdinal(ColumnCode.Name);
            ordinals.SetDTOField(ordinals.Code);
            ordinals.Name = reader.GetOrdinal(ColumnName.Name);
            ordinals.SetDTOField(ordinals.Name);
            ordinals.IdleTimeOutInSeconds = reader.GetOrdinal(ColumnIdleTimeOutInSeconds.Name);
            ordinals.SetDTOField(ordinals.IdleTimeOutInSeconds);
            ordinals.LoginIsPasswordProtected = reader.GetOrdinal(ColumnLoginIsPasswordProtected.Name);
            ordinals.SetDTOField(ordinals.LoginIsPasswordProtected);
            ordinals.ScreenTimeOutInSeconds = reader.GetOrdinal(ColumnScreenTimeOutInSeconds.Name);
            ordinals.SetDTOField(ordinals.ScreenTimeOutInSeconds);
            ordinals.AutoAddTerminalLicences = reader.GetOrdinal(ColumnAutoAddTerminalLicences.Name);
            ordinals.SetDTOField(ordinals.AutoAddTerminalLicences);
            ordinals.AutoAddEmployeeLicences = reader.GetOrdinal(ColumnAutoAddEmployeeLicences.Name);
            ordinals.SetDTOField(ordinals.AutoAddEmployeeLicences);

            return ordinals;
        }

        /// <summary>
        /// Reads all seven columns with the non-Null getters GetString, GetInt and GetBool. The
        /// ordinals must be this parser's ColumnOrdinals, since the as-cast gives null otherwise
        /// and the next property access throws.
        /// </summary>
        public override DTOBXMobileGeneralConfig GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var result = new DTOBXMobileGeneralConfig();
            var theOrdinals = ordinals as ColumnOrdinals;

            if (theOrdinals.Code >= 0) result.Code = GetString(reader, theOrdinals.Code);
            if (theOrdinals.Name >= 0) result.Name = GetString(reader, theOrdinals.Name);
            if (theOrdinals.IdleTimeOutInSeconds >= 0) result.IdleTimeOutInSeconds = GetInt(reader, theOrdinals.IdleTimeOutInSeconds);
            if (theOrdinals.LoginIsPasswordProtected >= 0) result.LoginIsPasswordProtected = GetBool(reader, theOrdinals.LoginIsPasswordProtected);
            if (theOrdinals.ScreenTimeOutInSeconds >= 0) result.ScreenTimeOutInSeconds = GetInt(reader, theOrdinals.ScreenTimeOutInSeconds);
            if (theOrdinals.AutoAddTerminalLicences >= 0) result.AutoAddTerminalLicences = GetBool(reader, theOrdinals.AutoAddTerminalLicences);
            if (theOrdinals.AutoAddEmployeeLicences >= 0) result.AutoAddEmployeeLicences = GetBool(reader, theOrdinals.AutoAddEmployeeLicences);

            // Columns not flagged through SetDTOField are added to UserFields under their reader
            // names.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!theOrdinals.DTOFields[i])
                {
                    result.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }

            // Clearing the dirty flags after loading means GetParametersForUpdate returns an empty
            // collection for this DTO until some DirtyFields flag is set again.
            result.IsNew = false;
            result.ResetDirtyFields();
            return result;
        }
        
        /// <summary>
        /// Adds all seven columns, Code included, without consulting DirtyFields, so an insert
        /// carries every current value of the DTO.
        /// </summary>
        public override LWParameterCollection GetParametersForInsert(DTOBXMobileGeneralConfig dto)
        {
            var result = new LWParameterCollection();

            result.Add(new LWParameter(ColumnCode, dto.Code));
            result.Add(new LWParameter(ColumnName, dto.Name));
            result.Add(new LWParameter(ColumnIdleTimeOutInSeconds, dto.IdleTimeOutInSeconds));
            result.Add(new LWParameter(ColumnLoginIsPasswordProtected, dto.LoginIsPasswordProtected));
            result.Add(new LWParameter(ColumnScreenTimeOutInSeconds, dto.ScreenTimeOutInSeconds));
            result.Add(new LWParameter(ColumnAutoAddTerminalLicences, dto.AutoAddTerminalLicences));
            result.Add(new LWParameter(ColumnAutoAddEmployeeLicences, dto.AutoAddEmployeeLicences));
            return result;
        }
        
        /// <summary>
        /// Adds one parameter per dirty field among the six non-key columns; Code has no check
        /// here, so an update never carries it. For example, if only DirtyFields.Name and
        /// DirtyFields.LoginIsPasswordProtected are true, the collection holds exactly those two
        /// parameters, in that order.
        /// </summary>
        public override LWParameterCollection GetParametersForUpdate(DTOBXMobileGeneralConfig dto)
        {
            var result = new LWParameterCollection();

            if (dto.DirtyFields.Name) result.Add(new LWParameter(ColumnName, dto.Name));
            if (dto.DirtyFields.IdleTimeOutInSeconds) result.Add(new LWParameter(ColumnIdleTimeOutInSeconds, dto.IdleTimeOutInSeconds));
            if (dto.DirtyFields.LoginIsPasswordProtected) result.Add(new LWParameter(ColumnLoginIsPasswordProtected, dto.LoginIsPasswordProtected));
            if (dto.DirtyFields.ScreenTimeOutInSeconds) result.Add(new LWParameter(ColumnScreenTimeOutInSeconds, dto.ScreenTimeOutInSeconds));
            if (dto.DirtyFields.AutoAddTerminalLicences) result.Add(new LWParameter(ColumnAutoAddTerminalLicences, dto.AutoAddTerminalLicences));
            if (dto.DirtyFields.AutoAddEmployeeLicences) result.Add(new LWParameter(ColumnAutoAddEmployeeLicences, dto.AutoAddEmployeeLicences));
            return result;
        }
        #endregion

        /// <summary>
        /// One position per known column for a given reader, filled by GetColumnOrdinals and tested
        /// for zero or greater in GetDTO.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            #region Ordinals

            public int Code { get; set; }
            public int Name { get; set; }
            public int IdleTimeOutInSeconds { get; set; }
            public int LoginIsPasswordProtected { get; set; }
            public int ScreenTimeOutInSeconds { get; set; }
            public int AutoAddTerminalLicences { get; set; }
            public int AutoAddEmployeeLicences { get; set; }

            #endregion

            public ColumnOrdinals(int columnCount) : base(columnCount)
            {}
        }
    }
}
