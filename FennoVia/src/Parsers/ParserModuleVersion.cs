/*
 * Maps rows of the @BXPVERSIONS user table, which has only Code, Name and Version, to
 * DTOModuleVersion objects and back. The pattern is the same as the other parsers here:
 * InitializeColumns defines the LWColumn objects, GetColumnOrdinals resolves their reader
 * positions once, and GetDTO fills one DTO per row, sending unmapped columns to UserFields.
 * Inserts send all three columns, and updates send only the dirty ones, never Code.
 */
using System;
using System.Data;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
    public class ParserModuleVersion : LWParser<DTOModuleVersion>
    {
        #region *** Auto-generated code, do not modify! ***

        private void OnCreated()
        {
        }

        public ParserModuleVersion()
        {
            OnCreated();
        }

        public LWColumn ColumnCode { get; private set; }

        public LWColumn ColumnName { get; private set; }

        public LWColumn ColumnVersion { get; private set; }

        protected override void InitializeTable()
        {
            // The table is declared as a user table, with an empty last argument.
            Table = new LWTable("@BXPVERSIONS", LWResource.ModuleVersion, LWTableAttribute.User, "");
        }

        protected override void InitializeColumns()
        {
            ColumnCode = new LWColumn("Code", LWResource.ModuleVersion__Code, LWColumnAttribute.System, 30, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, false, true);
            ColumnName = new LWColumn("Name", LWResource.ModuleVersion__Name, LWColumnAttribute.System, 30);
            // Version is numeric, size 11, and unlike the license-set columns it is not declared
            // IsNull. GetDTO therefore reads it with GetInt rather than GetIntNull.
            ColumnVersion = new LWColumn("U_Version", LWResource.ModuleVersion__Version, LWColumnAttribute.User, 11, SAPbobsCOM.BoFieldTypes.db_Numeric);

            Columns = new LWColumn[] {
                ColumnCode,
                ColumnName,
                ColumnVersion,
            };
        }

        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            // Sized by the reader's full column count. Each of the three lookups below records a
            // position, and any other column is left for GetDTO's UserFields loop.
            var ordinals = new ColumnOrdinals(reader.FieldCount);

            ordinals.Code = reader.GetOrdinal(this.ColumnCode.Name);
            ordinals.SetDTOField(ordinals.Code);

            ordinals.Name = reader.GetOrdinal(this.ColumnName.Name);
            ordinals.SetDTOField(ordinals.Name);

            ordinals.Version = reader.GetOrdinal(this.ColumnVersion.Name);
            ordinals.SetDTOField(ordinals.Version);

            return ordinals;
        }

        public override DTOModuleVersion GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOModuleVersion();
            // Ordinals from another parser's type make this cast null, and the first access below
            // would then throw.
            var ordinal = ordinals as ColumnOrdinals;

            if (ordinal.Code >= 0) dto.Code = GetString(reader, ordinal.Code);
            if (ordinal.Name >= 0) dto.Name = GetString(reader, ordinal.Name);
            // The non-null getter is used because Version is not declared nullable. Code and Name
            // are read the same way.
            if (ordinal.Version >= 0) dto.Version = GetInt(reader, ordinal.Version);

            // For example, with columns Code, Name, U_Version and one extra column at position 3,
            // only position 3 reaches this branch and is stored in UserFields.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!ordinal.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }

            dto.IsNew = false;
            // Clears dirty flags only after every field has been assigned, so a freshly read DTO
            // yields an empty update collection.
            dto.ResetDirtyFields();

            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOModuleVersion dto)
        {
            var parameters = new LWParameterCollection();

            parameters.Add(new LWParameter(this.ColumnCode, dto.Code));
            parameters.Add(new LWParameter(this.ColumnName, dto.Name));
            parameters.Add(new LWParameter(this.ColumnVersion, dto.Version));

            return parameters;
        }

        /// <summary>
        /// Code is never sent. Only Name and Version are considered, each only when its dirty flag
        /// is true, so the result can hold 0, 1 or 2 parameters.
        /// </summary>
        public override LWParameterCollection GetParametersForUpdate(DTOModuleVersion dto)
        {
            var parameters = new LWParameterCollection();

            if (dto.DirtyFields.Name) parameters.Add(new LWParameter(this.ColumnName, dto.Name));
            if (dto.DirtyFields.Version) parameters.Add(new LWParameter(this.ColumnVersion, dto.Version));

            return parameters;
        }

        /// <summary>
        /// Each of these three properties is 0 until GetColumnOrdinals sets it.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int Code { get; set; }

            public int Name { get; set; }

            public int Version { get; set; }

            public ColumnOrdinals(int columnCount)
                : base(columnCount)
            {
            }
        }

        #endregion
    }
}
