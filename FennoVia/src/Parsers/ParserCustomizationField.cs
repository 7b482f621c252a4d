/*
 * Maps rows of the @BXPCUSTFD user table to DTOCustomizationField objects and builds the parameter
 * lists that write those objects back. InitializeTable and InitializeColumns set up the table and
 * column definitions; the Column properties stay null until InitializeColumns has run, and the
 * reading and writing methods both depend on them. Reading is done in two steps: GetColumnOrdinals
 * resolves each column's position in a reader once, and GetDTO then uses that ColumnOrdinals
 * object for every row of the same reader. Inserts send every column, while updates send only the
 * fields the DTO reports as dirty. The VV converter methods translate between the integers stored
 * in the two code columns and the DTO's enums, in both directions.
 */
using System;
using System.Collections.Generic;
using System.Data;

using SAPbobsCOM;

using FennoVia;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
    //-----------------------------------------------------------------------------------------------
    // Class ParserCustomizationField
    //-----------------------------------------------------------------------------------------------
    public class ParserCustomizationField : LWParser<DTOCustomizationField>
    {

        /// <summary>
        /// Runs at the end of construction. Its body is empty, so building a parser does no work
        /// beyond what the base class constructor does.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Takes no arguments. The table and columns are not defined here; they come from
        /// InitializeTable and InitializeColumns.
        /// </summary>
        public ParserCustomizationField()
        {
            OnCreated();
        }

        /// <summary>
        /// Each Column property can only be set inside this class, which happens in
        /// InitializeColumns. The same object supplies the name used to look up a reader ordinal
        /// and the definition passed to each LWParameter, so reads and writes always refer to the
        /// same column.
        /// </summary>
        public LWColumn ColumnCode { get; private set; }
        public LWColumn ColumnName { get; private set; }
        public LWColumn ColumnDataRepeater { get; private set; }
        public LWColumn ColumnDecimalPlaces { get; private set; }
        public LWColumn ColumnDefaultValue { get; private set; }
        public LWColumn ColumnEditSize { get; private set; }
        public LWColumn ColumnFieldDisplayType { get; private set; }
        public LWColumn ColumnFieldName { get; private set; }
        public LWColumn ColumnFieldType { get; private set; }
        public LWColumn ColumnFolderName { get; private set; }
        public LWColumn ColumnLabel { get; private set; }
        public LWColumn ColumnLanguageCode { get; private set; }
        public LWColumn ColumnModule { get; private set; }
        public LWColumn ColumnOnExternalForm { get; private set; }
        public LWColumn ColumnPositionData { get; private set; }
        public LWColumn ColumnReadOnly { get; private set; }
        public LWColumn ColumnScreen { get; private set; }
        public LWColumn ColumnSortOrder { get; private set; }
        public LWColumn ColumnTableName { get; private set; }
        public LWColumn ColumnValidValues { get; private set; }
        public LWColumn ColumnVisible { get; private set; }

        protected override void InitializeTable()
        {
            // Defines the single table that every column below belongs to. It carries
            // LWTableAttribute.User, while the Code and Name columns are marked with
            // LWColumnAttribute.System.
            Table = new LWTable("@BXPCUSTFD", LWResource.CustomizationField, LWTableAttribute.User, "");
        }
        protected override void InitializeColumns()
        {
            // Code and Name are the only columns marked System; the rest are User columns named
            // with the U_BXP prefix. Code is also the only column whose second boolean argument is
            // true. Both are 30-character alpha columns.
            ColumnCode = new LWColumn("Code", LWResource.CustomizationField__Code, LWColumnAttribute.System, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true, null, null, null, null);
            ColumnName = new LWColumn("Name", LWResource.CustomizationField__Name, LWColumnAttribute.System, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);
            // In every user column except the five that carry a default value and a valid-value
            // list, the first boolean argument is true. ValidValues also has a default ("") and
            // keeps that flag true.
            ColumnDataRepeater = new LWColumn("U_BXPDREP", LWResource.CustomizationField__DataRepeater, LWColumnAttribute.User, 32, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // The numeric columns DecimalPlaces, EditSize and SortOrder have no default. They are
            // read with GetIntNull, so a missing value can reach the DTO as null rather than as
            // zero.
            ColumnDecimalPlaces = new LWColumn("U_BXPDecP", LWResource.CustomizationField__DecimalPlaces, LWColumnAttribute.User, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnDefaultValue = new LWColumn("U_BXPDEF", LWResource.CustomizationField__DefaultValue, LWColumnAttribute.User, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnEditSize = new LWColumn("U_BXPESIZE", LWResource.CustomizationField__EditSize, LWColumnAttribute.User, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // Stores a display-type code with a default of "0" and allowed codes 0 to 5. This list
            // must agree with VVFieldDisplayTypeToEnum and VVFieldDisplayTypeToInt. If a code is
            // added here but not to the converters, GetDTO throws on any row that holds it.
            ColumnFieldDisplayType = new LWColumn("U_BXPFDTyp", LWResource.CustomizationField__FieldDisplayType, LWColumnAttribute.User, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, false, "0", new List<LWValidValue>(new LWValidValue[] { new LWValidValue(0, LWResource.CustomizationField__FieldDisplayType__None), new LWValidValue(1, LWResource.CustomizationField__FieldDisplayType__Address), new LWValidValue(2, LWResource.CustomizationField__FieldDisplayType__GPSCoordinate), new LWValidValue(3, LWResource.CustomizationField__FieldDisplayType__LinkToWeb), new LWValidValue(4, LWResource.CustomizationField__FieldDisplayType__Telephone), new LWValidValue(5, LWResource.CustomizationField__FieldDisplayType__Email) }), null, null);
            ColumnFieldName = new LWColumn("U_BXPFName", LWResource.CustomizationField__FieldName, LWColumnAttribute.User, 32, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // Allowed codes run from 0 to 13, listed with 10 to 13 directly after 1, which is the
            // order the codes take when compared as text. The converters below list them in the
            // same order. Because matching is by value, that order has no effect on the mapping.
            ColumnFieldType = new LWColumn("U_BXPFType", LWResource.CustomizationField__FieldType, LWColumnAttribute.User, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, false, "0", new List<LWValidValue>(new LWValidValue[] { new LWValidValue(0, LWResource.CustomizationField__FieldType__String), new LWValidValue(1, LWResource.CustomizationField__FieldType__Date), new LWValidValue(10, LWResource.CustomizationField__FieldType__FileName), new LWValidValue(11, LWResource.CustomizationField__FieldType__Folder), new LWValidValue(12, LWResource.CustomizationField__FieldType__Image), new LWValidValue(13, LWResource.CustomizationField__FieldType__Button), new LWValidValue(2, LWResource.CustomizationField__FieldType__Time), new LWValidValue(3, LWResource.CustomizationField__FieldType__Value), new LWValidValue(4, LWResource.CustomizationField__FieldType__Measurement), new LWValidValue(5, LWResource.CustomizationField__FieldType__Quantity), new LWValidValue(6, LWResource.CustomizationField__FieldType__Percent), new LWValidValue(7, LWResource.CustomizationField__FieldType__Price), new LWValidValue(8, LWResource.CustomizationField__FieldType__Integer), new LWValidValue(9, LWResource.CustomizationField__FieldType__Boolean) }), null, null);
            // The free-text columns have fixed sizes: 100 for FolderName, Module and Screen; 250
            // for Label and PositionData; 32 for FieldName, TableName and DataRepeater; 16 for
            // LanguageCode.
            ColumnFolderName = new LWColumn("U_BXPFold", LWResource.CustomizationField__FolderName, LWColumnAttribute.User, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnLabel = new LWColumn("U_BXPLBL", LWResource.CustomizationField__Label, LWColumnAttribute.User, 250, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnLanguageCode = new LWColumn("U_BXPLang", LWResource.CustomizationField__LanguageCode, LWColumnAttribute.User, 16, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnModule = new LWColumn("U_BXPMod", LWResource.CustomizationField__Module, LWColumnAttribute.User, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // This is a one-character Y/N flag with a default of "N". On read, GetBool turns it
            // into a bool. On write, the DTO's bool is passed to LWParameter as it is, and this
            // class does no conversion to Y or N.
            ColumnOnExternalForm = new LWColumn("U_BXPOnExt", LWResource.CustomizationField__OnExternalForm, LWColumnAttribute.User, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, "N", new List<LWValidValue>(new LWValidValue[] { new LWValidValue("N", LWResource._No), new LWValidValue("Y", LWResource._Yes) }), null, null);
            ColumnPositionData = new LWColumn("U_BXPPOSD", LWResource.CustomizationField__PositionData, LWColumnAttribute.User, 250, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // Another Y/N flag that defaults to "N", handled the same way as OnExternalForm.
            ColumnReadOnly = new LWColumn("U_BXPROnly", LWResource.CustomizationField__ReadOnly, LWColumnAttribute.User, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, "N", new List<LWValidValue>(new LWValidValue[] { new LWValidValue("N", LWResource._No), new LWValidValue("Y", LWResource._Yes) }), null, null);
            ColumnScreen = new LWColumn("U_BXPScr", LWResource.CustomizationField__Screen, LWColumnAttribute.User, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnSortOrder = new LWColumn("U_BXPOrder", LWResource.CustomizationField__SortOrder, LWColumnAttribute.User, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnTableName = new LWColumn("U_BXPTable", LWResource.CustomizationField__TableName, LWColumnAttribute.User, 32, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // This is the only memo column, with a size of 256000. Its default is the empty
            // string, and it has no valid-value list. It is read with GetStringNull.
            ColumnValidValues = new LWColumn("U_BXPVVS", LWResource.CustomizationField__ValidValues, LWColumnAttribute.User, 256000, BoFieldTypes.db_Memo, BoFldSubTypes.st_None, true, false, "", null, null, null);
            // Unlike the other two flags, Visible defaults to "Y".
            ColumnVisible = new LWColumn("U_BXPVis", LWResource.CustomizationField__Visible, LWColumnAttribute.User, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, "Y", new List<LWValidValue>(new LWValidValue[] { new LWValidValue("N", LWResource._No), new LWValidValue("Y", LWResource._Yes) }), null, null);
            // Lists each of the 21 columns once, in the order they were declared. A new column has
            // to be added here and also to ColumnOrdinals, GetColumnOrdinals, GetDTO and both
            // parameter builders. If it is left out of GetColumnOrdinals, its value ends up in
            // UserFields instead of a typed property.
            Columns = new LWColumn[]
            {
                ColumnCode,
                ColumnName,
                ColumnDataRepeater,
                ColumnDecimalPlaces,
                ColumnDefaultValue,
                ColumnEditSize,
                ColumnFieldDisplayType,
                ColumnFieldName,
                ColumnFieldType,
                ColumnFolderName,
                ColumnLabel,
                ColumnLanguageCode,
                ColumnModule,
                ColumnOnExternalForm,
                ColumnPositionData,
                ColumnReadOnly,
                ColumnScreen,
                ColumnSortOrder,
                ColumnTableName,
                ColumnValidValues,
                ColumnVisible,
            };
        }
        /// <summary>
        /// Looks up each known column by name in the reader and records its index. It also marks
        /// that index as consumed, which is how GetDTO tells typed columns apart from extra ones.
        /// The result belongs to this reader's column layout and should be built once, before the
        /// first row is read.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            // The ordinals object is sized to the reader's field count, so GetDTO can index
            // DTOFields from 0 up to FieldCount - 1.
            var ordinals = new ColumnOrdinals(reader.FieldCount);
            ordinals.Code = reader.GetOrdinal(ColumnCode.Name);
            // Marks this index so GetDTO does not also copy the column into UserFields. Example:
            // if a query returns 23 columns, these calls mark 21 of them and the other 2 become
            // user fields.
            ordinals.SetDTOField(ordinals.Code);
            ordinals.Name = reader.GetOrdinal(ColumnName.Name);
            ordinals.SetDTOField(ordinals.Name);
            ordinals.DataRepeater = reader.GetOrdinal(ColumnDataRepeater.Name);
            ordinals.SetDTOField(ordinals.DataRepeater);
            ordinals.DecimalPlaces = reader.GetOrdinal(ColumnDecimalPlaces.Name);
            ordinals.SetDTOField(ordinals.DecimalPlaces);
            ordinals.DefaultValue = reader.GetOrdinal(ColumnDefaultValue.Name);
            ordinals.SetDTOField(ordinals.DefaultValue);
            ordinals.EditSize = reader.GetOrdinal(ColumnEditSize.Name);
            ordinals.SetDTOField(ordinals.EditSize);
            ordinals.FieldDisplayType = reader.GetOrdinal(ColumnFieldDisplayType.Name);
            ordinals.SetDTOField(ordinals.FieldDisplayType);
            ordinals.FieldName = reader.GetOrdinal(ColumnFieldName.Name);
            ordinals.SetDTOField(ordinals.FieldName);
            ordinals.FieldType = reader.GetOrdinal(ColumnFieldType.Name);
            ordinals.SetDTOField(ordinals.FieldType);
            ordinals.FolderName = reader.GetOrdinal(ColumnFolderName.Name);
            ordinals.SetDTOField(ordinals.FolderName);
            ordinals.Label = reader.GetOrdinal(ColumnLabel.Name);
            ordinals.SetDTOField(ordinals.Label);
            ordinals.LanguageCode = reader.GetOrdinal(ColumnLanguageCode.Name);
            ordinals.SetDTOField(ordinals.LanguageCode);
            ordinals.Module = reader.GetOrdinal(ColumnModule.Name);
            ordinals.SetDTOField(ordinals.Module);
            ordinals.OnExternalForm = reader.GetOrdinal(ColumnOnExternalForm.Name);
            ordinals.SetDTOField(ordinals.OnExternalForm);
            ordinals.PositionData = reader.GetOrdinal(ColumnPositionData.Name);
            ordinals.SetDTOField(ordinals.PositionData);
            ordinals.ReadOnly = reader.GetOrdinal(ColumnReadOnly.Name);
            ordinals.SetDTOField(ordinals.ReadOnly);
            ordinals.Screen = reader.GetOrdinal(ColumnScreen.Name);
            ordinals.SetDTOField(ordinals.Screen);
            ordinals.SortOrder = reader.GetOrdinal(ColumnSortOrder.Name);
            ordinals.SetDTOField(ordinals.SortOrder);
            ordinals.TableName = reader.GetOrdinal(ColumnTableName.Name);
            ordinals.SetDTOField(ordinals.TableName);
            ordinals.ValidValues = reader.GetOrdinal(ColumnValidValues.Name);
            ordinals.SetDTOField(ordinals.ValidValues);
            ordinals.Visible = reader.GetOrdinal(ColumnVisible.Name);
            ordinals.SetDTOField(ordinals.Visible);
            return ordinals;
        }
        /// <summary>
        /// Holds one reader index per known column. The base type carries the DTOFields flags that
        /// SetDTOField fills in.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int Code { get; set; }
            public int Name { get; set; }
            public int DataRepeater { get; set; }
            public int DecimalPlaces { get; set; }
            public int DefaultValue { get; set; }
            public int EditSize { get; set; }
            public int FieldDisplayType { get; set; }
            public int FieldName { get; set; }
            public int FieldType { get; set; }
            public int FolderName { get; set; }
            public int Label { get; set; }
            public int LanguageCode { get; set; }
            public int Module { get; set; }
            public int OnExternalForm { get; set; }
            public int PositionData { get; set; }
            public int ReadOnly { get; set; }
            public int Screen { get; set; }
            public int SortOrder { get; set; }
            public int TableName { get; set; }
            public int ValidValues { get; set; }
            public int Visible { get; set; }

            /// <summary>
            /// Passes the reader's column count to the base so it can size the per-column flags.
            /// </summary>
            public ColumnOrdinals(int columnCount) : base(columnCount) { }
        }

        /// <summary>
        /// Builds one DTO from the reader's current row. It fills the typed properties through the
        /// ordinals and puts every unmarked column into UserFields under the column's own name. It
        /// then marks the DTO as already stored and clean.
        /// </summary>
        public override DTOCustomizationField GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOCustomizationField();
            // ordinals must be the ColumnOrdinals object returned by GetColumnOrdinals. Any other
            // LWColumnOrdinals makes this cast yield null, and the next line then throws
            // NullReferenceException.
            var columnOrdinals = ordinals as ColumnOrdinals;
            // A negative ordinal skips the property and leaves the DTO's own initial value. Code
            // and Name are read with GetString, while the other text columns use GetStringNull.
            if (columnOrdinals.Code >= 0) dto.Code = GetString(reader, columnOrdinals.Code);
            if (columnOrdinals.Name >= 0) dto.Name = GetString(reader, columnOrdinals.Name);
            if (columnOrdinals.DataRepeater >= 0) dto.DataRepeater = GetStringNull(reader, columnOrdinals.DataRepeater);
            if (columnOrdinals.DecimalPlaces >= 0) dto.DecimalPlaces = GetIntNull(reader, columnOrdinals.DecimalPlaces);
            if (columnOrdinals.DefaultValue >= 0) dto.DefaultValue = GetStringNull(reader, columnOrdinals.DefaultValue);
            if (columnOrdinals.EditSize >= 0) dto.EditSize = GetIntNull(reader, columnOrdinals.EditSize);
            // The code is read as a plain int and converted. A stored value outside 0 to 5 throws
            // from VVFieldDisplayTypeToEnum and stops the DTO being built for this row.
            if (columnOrdinals.FieldDisplayType >= 0) dto.FieldDisplayType = VVFieldDisplayTypeToEnum(GetInt(reader, columnOrdinals.FieldDisplayType));
            if (columnOrdinals.FieldName >= 0) dto.FieldName = GetStringNull(reader, columnOrdinals.FieldName);
            // Same as the display type, but with codes 0 to 13. For example, a stored 12 becomes
            // Image, and a stored 14 throws.
            if (columnOrdinals.FieldType >= 0) dto.FieldType = VVFieldTypeToEnum(GetInt(reader, columnOrdinals.FieldType));
            if (columnOrdinals.FolderName >= 0) dto.FolderName = GetStringNull(reader, columnOrdinals.FolderName);
            if (columnOrdinals.Label >= 0) dto.Label = GetStringNull(reader, columnOrdinals.Label);
            if (columnOrdinals.LanguageCode >= 0) dto.LanguageCode = GetStringNull(reader, columnOrdinals.LanguageCode);
            if (columnOrdinals.Module >= 0) dto.Module = GetStringNull(reader, columnOrdinals.Module);
            // The three Y/N flag columns are read through GetBool, so the DTO holds true or false
            // instead of the stored letter.
            if (columnOrdinals.OnExternalForm >= 0) dto.OnExternalForm = GetBool(reader, columnOrdinals.OnExternalForm);
            if (columnOrdinals.PositionData >= 0) dto.PositionData = GetStringNull(reader, columnOrdinals.PositionData);
            if (columnOrdinals.ReadOnly >= 0) dto.ReadOnly = GetBool(reader, columnOrdinals.ReadOnly);
            if (columnOrdinals.Screen >= 0) dto.Screen = GetStringNull(reader, columnOrdinals.Screen);
            if (columnOrdinals.SortOrder >= 0) dto.SortOrder = GetIntNull(reader, columnOrdinals.SortOrder);
            if (columnOrdinals.TableName >= 0) dto.TableName = GetStringNull(reader, columnOrdinals.TableName);
            if (columnOrdinals.ValidValues >= 0) dto.ValidValues = GetStringNull(reader, columnOrdinals.ValidValues);
            if (columnOrdinals.Visible >= 0) dto.Visible = GetBool(reader, columnOrdinals.Visible);
            // Goes through every reader column by position. Any column that GetColumnOrdinals did
            // not mark is kept as a name-to-value pair in UserFields, using GetValueNull.
            for (int columnIndex = 0; columnIndex < reader.FieldCount; columnIndex++)
            {
                if (!columnOrdinals.DTOFields[columnIndex])
                {
                    dto.UserFields.Add(reader.GetName(columnIndex), GetValueNull(reader, columnIndex));
                }
            }
            // Runs only after every property has been assigned. This way the DTO starts out not
            // new and with a clean dirty-field state, which GetParametersForUpdate later reads, so
            // only later edits can reach an update.
            dto.IsNew = false;
            dto.ResetDirtyFields();
            return dto;
        }
        /// <summary>
        /// Builds a parameter for every column, including Code, without checking dirty flags. The
        /// two enums go through the ToInt converters, so an undefined enum value throws before any
        /// collection is returned.
        /// </summary>
        public override LWParameterCollection GetParametersForInsert(DTOCustomizationField dto)
        {
            LWParameterCollection parameterCollection = new LWParameterCollection();
            // Code is included only here. GetParametersForUpdate never adds it.
            parameterCollection.Add(new LWParameter(ColumnCode, dto.Code));
            parameterCollection.Add(new LWParameter(ColumnName, dto.Name));
            parameterCollection.Add(new LWParameter(ColumnDataRepeater, dto.DataRepeater));
            parameterCollection.Add(new LWParameter(ColumnDecimalPlaces, dto.DecimalPlaces));
            parameterCollection.Add(new LWParameter(ColumnDefaultValue, dto.DefaultValue));
            parameterCollection.Add(new LWParameter(ColumnEditSize, dto.EditSize));
            // The enum is stored as its code: for example, Telephone is written as 4.
            parameterCollection.Add(new LWParameter(ColumnFieldDisplayType, VVFieldDisplayTypeToInt(dto.FieldDisplayType)));
            parameterCollection.Add(new LWParameter(ColumnFieldName, dto.FieldName));
            parameterCollection.Add(new LWParameter(ColumnFieldType, VVFieldTypeToInt(dto.FieldType)));
            parameterCollection.Add(new LWParameter(ColumnFolderName, dto.FolderName));
            parameterCollection.Add(new LWParameter(ColumnLabel, dto.Label));
            parameterCollection.Add(new LWParameter(ColumnLanguageCode, dto.LanguageCode));
            parameterCollection.Add(new LWParameter(ColumnModule, dto.Module));
            parameterCollection.Add(new LWParameter(ColumnOnExternalForm, dto.OnExternalForm));
            parameterCollection.Add(new LWParameter(ColumnPositionData, dto.PositionData));
            parameterCollection.Add(new LWParameter(ColumnReadOnly, dto.ReadOnly));
            parameterCollection.Add(new LWParameter(ColumnScreen, dto.Screen));
            parameterCollection.Add(new LWParameter(ColumnSortOrder, dto.SortOrder));
            parameterCollection.Add(new LWParameter(ColumnTableName, dto.TableName));
            parameterCollection.Add(new LWParameter(ColumnValidValues, dto.ValidValues));
            parameterCollection.Add(new LWParameter(ColumnVisible, dto.Visible));
            return parameterCollection;
        }
        /// <summary>
        /// Adds a parameter only for fields the DTO marks as dirty, in the same order as the column
        /// list. If nothing has changed since load or the last ResetDirtyFields, the collection
        /// comes back empty. Code has no entry, so the parameters built here never carry it.
        /// </summary>
        public override LWParameterCollection GetParametersForUpdate(DTOCustomizationField dto)
        {
            LWParameterCollection parameterCollection = new LWParameterCollection();
            if (dto.DirtyFields.Name) parameterCollection.Add(new LWParameter(ColumnName, dto.Name));
            if (dto.DirtyFields.DataRepeater) parameterCollection.Add(new LWParameter(ColumnDataRepeater, dto.DataRepeater));
            if (dto.DirtyFields.DecimalPlaces) parameterCollection.Add(new LWParameter(ColumnDecimalPlaces, dto.DecimalPlaces));
            if (dto.DirtyFields.DefaultValue) parameterCollection.Add(new LWParameter(ColumnDefaultValue, dto.DefaultValue));
            if (dto.DirtyFields.EditSize) parameterCollection.Add(new LWParameter(ColumnEditSize, dto.EditSize));
            // Uses the same enum-to-code conversion as the insert, so a dirty display type with an
            // undefined value throws here.
            if (dto.DirtyFields.FieldDisplayType) parameterCollection.Add(new LWParameter(ColumnFieldDisplayType, VVFieldDisplayTypeToInt(dto.FieldDisplayType)));
            if (dto.DirtyFields.FieldName) parameterCollection.Add(new LWParameter(ColumnFieldName, dto.FieldName));
            if (dto.DirtyFields.FieldType) parameterCollection.Add(new LWParameter(ColumnFieldType, VVFieldTypeToInt(dto.FieldType)));
            if (dto.DirtyFields.FolderName) parameterCollection.Add(new LWParameter(ColumnFolderName, dto.FolderName));
            if (dto.DirtyFields.Label) parameterCollection.Add(new LWParameter(ColumnLabel, dto.Label));
            if (dto.DirtyFields.LanguageCode) parameterCollection.Add(new LWParameter(ColumnLanguageCode, dto.LanguageCode));
            if (dto.DirtyFields.Module) parameterCollection.Add(new LWParameter(ColumnModule, dto.Module));
            // Flags are passed as bools, exactly as they are in GetParametersForInsert.
            if (dto.DirtyFields.OnExternalForm) parameterCollection.Add(new LWParameter(ColumnOnExternalForm, dto.OnExternalForm));
            if (dto.DirtyFields.PositionData) parameterCollection.Add(new LWParameter(ColumnPositionData, dto.PositionData));
            if (dto.DirtyFields.ReadOnly) parameterCollection.Add(new LWParameter(ColumnReadOnly, dto.ReadOnly));
            if (dto.DirtyFields.Screen) parameterCollection.Add(new LWParameter(ColumnScreen, dto.Screen));
            if (dto.DirtyFields.SortOrder) parameterCollection.Add(new LWParameter(ColumnSortOrder, dto.SortOrder));
            if (dto.DirtyFields.TableName) parameterCollection.Add(new LWParameter(ColumnTableName, dto.TableName));
            if (dto.DirtyFields.ValidValues) parameterCollection.Add(new LWParameter(ColumnValidValues, dto.ValidValues));
            if (dto.DirtyFields.Visible) parameterCollection.Add(new LWParameter(ColumnVisible, dto.Visible));
            return parameterCollection;
        }

        /// <summary>
        /// Turns a stored display-type code into the DTO enum with an explicit case per value, so
        /// the mapping does not depend on the enum's numbering. Any code outside 0 to 5 throws a
        /// plain Exception that includes the value, for example "Invalid value: 6".
        /// </summary>
        public DTOCustomizationField.VVFieldDisplayType VVFieldDisplayTypeToEnum(int value)
        {
            switch (value)
            {
                case 0:
                    return DTOCustomizationField.VVFieldDisplayType.None;
                case 1:
                    return DTOCustomizationField.VVFieldDisplayType.Address;
                case 2:
                    return DTOCustomizationField.VVFieldDisplayType.GPSCoordinate;
                case 3:
                    return DTOCustomizationField.VVFieldDisplayType.LinkToWeb;
                case 4:
                    return DTOCustomizationField.VVFieldDisplayType.Telephone;
                case 5:
                    return DTOCustomizationField.VVFieldDisplayType.Email;
                default:
                    throw new Exception("Invalid value: " + value);
            }
        }
        /// <summary>
        /// Reverses VVFieldDisplayTypeToEnum. A round trip returns the same value: for example,
        /// GPSCoordinate gives 2, and 2 gives GPSCoordinate again.
        /// </summary>
        public int VVFieldDisplayTypeToInt(DTOCustomizationField.VVFieldDisplayType value)
        {
            switch (value)
            {
                case DTOCustomizationField.VVFieldDisplayType.None:
                    return 0;
                case DTOCustomizationField.VVFieldDisplayType.Address:
                    return 1;
                case DTOCustomizationField.VVFieldDisplayType.GPSCoordinate:
                    return 2;
                case DTOCustomizationField.VVFieldDisplayType.LinkToWeb:
                    return 3;
                case DTOCustomizationField.VVFieldDisplayType.Telephone:
                    return 4;
                case DTOCustomizationField.VVFieldDisplayType.Email:
                    return 5;
                // Reached only by an enum value that has no case above, such as one cast from an
                // integer that is not defined. The message then includes that value.
                default:
                    throw new Exception("Invalid value: " + value);
            }
        }
        /// <summary>
        /// Turns a stored field-type code from 0 to 13 into the DTO enum, with cases in the same
        /// order as the column's valid-value list. For example, 10 gives FileName and 2 gives Time.
        /// Negative codes and codes above 13 throw.
        /// </summary>
        public DTOCustomizationField.VVFieldType VVFieldTypeToEnum(int value)
        {
            switch (value)
            {
                case 0:
                    return DTOCustomizationField.VVFieldType.String;
                case 1:
                    return DTOCustomizationField.VVFieldType.Date;
                case 10:
                    return DTOCustomizationField.VVFieldType.FileName;
                case 11:
                    return DTOCustomizationField.VVFieldType.Folder;
                case 12:
                    return DTOCustomizationField.VVFieldType.Image;
                case 13:
                    return DTOCustomizationField.VVFieldType.Button;
                case 2:
                    return DTOCustomizationField.VVFieldType.Time;
                case 3:
                    return DTOCustomizationField.VVFieldType.Value;
                case 4:
                    return DTOCustomizationField.VVFieldType.Measurement;
                case 5:
                    return DTOCustomizationField.VVFieldType.Quantity;
                case 6:
                    return DTOCustomizationField.VVFieldType.Percent;
                case 7:
                    return DTOCustomizationField.VVFieldType.Price;
                case 8:
                    return DTOCustomizationField.VVFieldType.Integer;
                case 9:
                    return DTOCustomizationField.VVFieldType.Boolean;
                // This is the same failure path that GetDTO hits when a row holds a field-type
                // code the column list does not define.
                default:
                    throw new Exception("Invalid value: " + value);
            }
        }
        /// <summary>
        /// Reverses VVFieldTypeToEnum for each of the 14 enum values. For example, Button gives 13,
        /// and VVFieldTypeToEnum(13) gives Button back. Keep the two switches matched when adding a
        /// type.
        /// </summary>
        public int VVFieldTypeToInt(DTOCustomizationField.VVFieldType value)
        {
            switch (value)
            {
                case DTOCustomizationField.VVFieldType.String:
                    return 0;
                case DTOCustomizationField.VVFieldType.Date:
                    return 1;
                case DTOCustomizationField.VVFieldType.FileName:
                    return 10;
                case DTOCustomizationField.VVFieldType.Folder:
                    return 11;
                case DTOCustomizationField.VVFieldType.Image:
                    return 12;
                case DTOCustomizationField.VVFieldType.Button:
                    return 13;
                case DTOCustomizationField.VVFieldType.Time:
                    return 2;
                case DTOCustomizationField.VVFieldType.Value:
                    return 3;
                case DTOCustomizationField.VVFieldType.Measurement:
                    return 4;
                case DTOCustomizationField.VVFieldType.Quantity:
                    return 5;
                case DTOCustomizationField.VVFieldType.Percent:
                    return 6;
                case DTOCustomizationField.VVFieldType.Price:
                    return 7;
                case DTOCustomizationField.VVFieldType.Integer:
                    return 8;
                case DTOCustomizationField.VVFieldType.Boolean:
                    return 9;
                // An enum value with no case above throws here, and that aborts
                // GetParametersForInsert or GetParametersForUpdate.
                default:
                    throw new Exception("Invalid value: " + value);
            }
        }

    }
}
