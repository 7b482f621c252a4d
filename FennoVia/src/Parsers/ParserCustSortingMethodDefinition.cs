/*
 * Maps rows of the @BXPCUSTSORTDEF user table to DTOCustSortingMethodDefinition objects, and turns
 * those objects back into parameter collections. InitializeTable and InitializeColumns describe
 * the table and its twelve columns. GetColumnOrdinals finds each column's position in a given
 * IDataReader once, and GetDTO then uses those positions for each row, putting any other reader
 * column into UserFields. For writes, GetParametersForInsert sends every column, while
 * GetParametersForUpdate sends only the fields the DTO marks dirty. The Mode column is stored as a
 * one-letter code and is converted in both directions by VVModeToEnum and VVModeToString.
 */
using System;
using System.Data;
using System.Collections.Generic;
using FennoVia.DataObjects;
using System.Linq;

namespace FennoVia.Parsers
{
    public class ParserCustSortingMethodDefinition : LWParser<DTOCustSortingMethodDefinition>
    {
        /// <summary>
        /// Empty private method that the constructor calls; it has no effect.
        /// </summary>
        private void OnCreated() { }
        public ParserCustSortingMethodDefinition()
        {
            OnCreated();
        }
        /// <summary>
        /// The column descriptors are assigned only in InitializeColumns and stay null until it
        /// runs. GetColumnOrdinals and both parameter builders read them, so those calls depend on
        /// InitializeColumns having run first.
        /// </summary>
        public LWColumn ColumnCode { get; private set; }
        public LWColumn ColumnName { get; private set; }
        public LWColumn ColumnModule { get; private set; }
        public LWColumn ColumnScreen { get; private set; }
        public LWColumn ColumnDataRepeater { get; private set; }
        public LWColumn ColumnIndex { get; private set; }
        public LWColumn ColumnDescription { get; private set; }
        public LWColumn ColumnMode { get; private set; }
        public LWColumn ColumnField1 { get; private set; }
        public LWColumn ColumnField2 { get; private set; }
        public LWColumn ColumnField3 { get; private set; }
        public LWColumn ColumnField4 { get; private set; }

        protected override void InitializeTable()
        {
            Table = new LWTable(
                "@BXPCUSTSORTDEF",
                LWResource.CustSortingMethodDefinition,
                LWTableAttribute.User,
                ""
            );
        }

        protected override void InitializeColumns()
        {
            // Code and Name are the only columns here with false in the seventh argument, and
            // GetDTO reads exactly those two with GetString while the others use the ...Null
            // readers. Code is also the only column with true in the eighth argument and the only
            // one left out of GetParametersForUpdate.
            ColumnCode = new LWColumn(
                "Code",
                LWResource.CustSortingMethodDefinition__Code,
                LWColumnAttribute.System,
                30,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                false,
                true,
                null,
                null,
                null,
                null
            );


            ColumnName = new LWColumn(
                "Name",
                LWResource.CustSortingMethodDefinition__Name,
                LWColumnAttribute.System,
                30,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                false,
                false,
                null,
                null,
                null,
                null
            );


            ColumnModule = new LWColumn(
                "U_BXPMod",
                LWResource.CustSortingMethodDefinition__Module,
                LWColumnAttribute.User,
                100,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                true,
                false,
                null,
                null,
                null,
                null
            );


            ColumnScreen = new LWColumn(
                "U_BXPScr",
                LWResource.CustSortingMethodDefinition__Screen,
                LWColumnAttribute.User,
                100,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                true,
                false,
                null,
                null,
                null,
                null
            );


            ColumnDataRepeater = new LWColumn(
                "U_BXPDREP",
                LWResource.CustSortingMethodDefinition__DataRepeater,
                LWColumnAttribute.User,
                32,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                true,
                false,
                null,
                null,
                null,
                null
            );


            // Index is the only numeric column; GetDTO reads it with GetIntNull, and both
            // parameter builders pass dto.Index unchanged.
            ColumnIndex = new LWColumn(
                "U_BXPInd",
                LWResource.CustSortingMethodDefinition__Index,
                LWColumnAttribute.User,
                11,
                SAPbobsCOM.BoFieldTypes.db_Numeric,
                SAPbobsCOM.BoFldSubTypes.st_None,
                true,
                false,
                null,
                null,
                null,
                null
            );


            ColumnDescription = new LWColumn(
                "U_BXPDes",
                LWResource.CustSortingMethodDefinition__Description,
                LWColumnAttribute.User,
                64,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                true,
                false,
                null,
                null,
                null,
                null
            );


            // The codes "A" and "D" must match the literals in VVModeToEnum and VVModeToString,
            // and they fit the Mode column's length of 1.
            var validValuesMode = new List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("A", LWResource.CustSortingMethodDefinition__Mode__Ascending),
                new LWValidValue("D", LWResource.CustSortingMethodDefinition__Mode__Descending)
            });

            ColumnMode = new LWColumn(
                "U_BXPSoM",
                LWResource.CustSortingMethodDefinition__Mode,
                LWColumnAttribute.User,
                1,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                true,
                false,
                null,
                validValuesMode,
                null,
                null
            );


            ColumnField1 = new LWColumn(
                "U_BXPFl1",
                LWResource.CustSortingMethodDefinition__Field1,
                LWColumnAttribute.User,
                100,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                true,
                false,
                null,
                null,
                null,
                null
            );


            ColumnField2 = new LWColumn(
                "U_BXPFl2",
                LWResource.CustSortingMethodDefinition__Field2,
                LWColumnAttribute.User,
                100,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                true,
                false,
                null,
                null,
                null,
                null
            );


            ColumnField3 = new LWColumn(
                "U_BXPFl3",
                LWResource.CustSortingMethodDefinition__Field3,
                LWColumnAttribute.User,
                100,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                true,
                false,
                null,
                null,
                null,
                null
            );


            ColumnField4 = new LWColumn(
                "U_BXPFl4",
                LWResource.CustSortingMethodDefinition__Field4,
                LWColumnAttribute.User,
                100,
                SAPbobsCOM.BoFieldTypes.db_Alpha,
                SAPbobsCOM.BoFldSubTypes.st_None,
                true,
                false,
                null,
                null,
                null,
                null
            );


            // Columns lists all twelve descriptors in declaration order. GetColumnOrdinals, GetDTO
            // and both parameter builders name each column explicitly instead of looping over this
            // array, so a new column must be added in each of them as well as here.
            Columns = new LWColumn[]{ ColumnCode, ColumnName, ColumnModule, ColumnScreen, ColumnDataRepeater, ColumnIndex, ColumnDescription, ColumnMode, ColumnField1, ColumnField2, ColumnField3, ColumnField4 };
        }
        /// <summary>
        /// Looks up each known column by name in the reader, records its position and marks that
        /// position with SetDTOField; GetDTO's final loop skips every position whose DTOFields
        /// entry is true. IDataReader.GetOrdinal throws for a name the reader lacks, so the reader
        /// must contain all twelve columns. The result fits only readers with this same column
        /// layout.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            // The reader's FieldCount is passed on so the ordinals are built for this reader's
            // width; GetDTO indexes DTOFields from 0 to FieldCount - 1.
            ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);
            ordinals.Code = reader.GetOrdinal(ColumnCode.Name);
            ordinals.SetDTOField(ordinals.Code);
            ordinals.Name = reader.GetOrdinal(ColumnName.Name);
            ordinals.SetDTOField(ordinals.Name);
            ordinals.Module = reader.GetOrdinal(ColumnModule.Name);
            ordinals.SetDTOField(ordinals.Module);
            ordinals.Screen = reader.GetOrdinal(ColumnScreen.Name);
            ordinals.SetDTOField(ordinals.Screen);
            ordinals.DataRepeater = reader.GetOrdinal(ColumnDataRepeater.Name);
            ordinals.SetDTOField(ordinals.DataRepeater);
            ordinals.Index = reader.GetOrdinal(ColumnIndex.Name);
            ordinals.SetDTOField(ordinals.Index);
            ordinals.Description = reader.GetOrdinal(ColumnDescription.Name);
            ordinals.SetDTOField(ordinals.Description);
            ordinals.Mode = reader.GetOrdinal(ColumnMode.Name);
            ordinals.SetDTOField(ordinals.Mode);
            ordinals.Field1 = reader.GetOrdinal(ColumnField1.Name);
            ordinals.SetDTOField(ordinals.Field1);
            ordinals.Field2 = reader.GetOrdinal(ColumnField2.Name);
            ordinals.SetDTOField(ordinals.Field2);
            ordinals.Field3 = reader.GetOrdinal(ColumnField3.Name);
            ordinals.SetDTOField(ordinals.Field3);
            ordinals.Field4 = reader.GetOrdinal(ColumnField4.Name);
            ordinals.SetDTOField(ordinals.Field4);
            return ordinals;
        }

        /// <summary>
        /// Builds one DTO from the reader's current row. ordinals must be the ColumnOrdinals
        /// returned by this parser's GetColumnOrdinals: the as cast yields null for any other
        /// LWColumnOrdinals type, and the first property read then throws NullReferenceException.
        /// Each mapped field is copied only when its ordinal is zero or more.
        /// </summary>
        public override DTOCustSortingMethodDefinition GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        { 
            DTOCustSortingMethodDefinition dto = new DTOCustSortingMethodDefinition();
            var dtoOrdinals = ordinals as ColumnOrdinals;
            if (dtoOrdinals.Code >= 0)  dto.Code = GetString(reader, dtoOrdinals.Code); 
            if (dtoOrdinals.Name >= 0)  dto.Name = GetString(reader, dtoOrdinals.Name); 
            if (dtoOrdinals.Module >= 0)  dto.Module = GetStringNull(reader, dtoOrdinals.Module); 
            if (dtoOrdinals.Screen >= 0)  dto.Screen = GetStringNull(reader, dtoOrdinals.Screen); 
            if (dtoOrdinals.DataRepeater >= 0)  dto.DataRepeater = GetStringNull(reader, dtoOrdinals.DataRepeater); 
            if (dtoOrdinals.Index >= 0)  dto.Index = GetIntNull(reader, dtoOrdinals.Index); 
            if (dtoOrdinals.Description >= 0)  dto.Description = GetStringNull(reader, dtoOrdinals.Description); 
            // Mode goes through VVModeToEnum, so a stored value other than null, "A" or "D" makes
            // GetDTO throw instead of returning a DTO.
            if (dtoOrdinals.Mode >= 0)  dto.Mode = VVModeToEnum(GetStringNull(reader, dtoOrdinals.Mode)); 
            if (dtoOrdinals.Field1 >= 0)  dto.Field1 = GetStringNull(reader, dtoOrdinals.Field1); 
            if (dtoOrdinals.Field2 >= 0)  dto.Field2 = GetStringNull(reader, dtoOrdinals.Field2); 
            if (dtoOrdinals.Field3 >= 0)  dto.Field3 = GetStringNull(reader, dtoOrdinals.Field3); 
            if (dtoOrdinals.Field4 >= 0)  dto.Field4 = GetStringNull(reader, dtoOrdinals.Field4); 
            // Every reader column whose DTOFields entry is false is kept in UserFields under its
            // reader column name, so extra columns in a query are still carried on the DTO.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!dtoOrdinals.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }
            // The DTO came from a stored row, so it is marked as not new. Clearing the dirty flags
            // after all the assignments above means that only changes made after loading reach
            // GetParametersForUpdate.
            dto.IsNew = false;
            dto.ResetDirtyFields();
            return dto;
        }

        /// <summary>
        /// Sends every column, Code included, whatever the dirty flags say. Mode is converted to
        /// its one-letter code, so Descending is sent as "D" and a null Mode becomes a null
        /// parameter value.
        /// </summary>
        public override LWParameterCollection GetParametersForInsert(DTOCustSortingMethodDefinition dto)
        {
            var parameters = new LWParameterCollection();
            parameters.Add(new LWParameter(ColumnCode, dto.Code));
            parameters.Add(new LWParameter(ColumnName, dto.Name));
            parameters.Add(new LWParameter(ColumnModule, dto.Module));
            parameters.Add(new LWParameter(ColumnScreen, dto.Screen));
            parameters.Add(new LWParameter(ColumnDataRepeater, dto.DataRepeater));
            parameters.Add(new LWParameter(ColumnIndex, dto.Index));
            parameters.Add(new LWParameter(ColumnDescription, dto.Description));
            parameters.Add(new LWParameter(ColumnMode, VVModeToString(dto.Mode)));
            parameters.Add(new LWParameter(ColumnField1, dto.Field1));
            parameters.Add(new LWParameter(ColumnField2, dto.Field2));
            parameters.Add(new LWParameter(ColumnField3, dto.Field3));
            parameters.Add(new LWParameter(ColumnField4, dto.Field4));
            return parameters;
        }

        /// <summary>
        /// Adds a parameter only for each field whose DirtyFields flag is set, so a DTO with no
        /// flags set yields an empty collection. Code never appears here; it is sent only on
        /// insert.
        /// </summary>
        public override LWParameterCollection GetParametersForUpdate(DTOCustSortingMethodDefinition dto)
        {
            var parameters = new LWParameterCollection();
            if (dto.DirtyFields.Name) parameters.Add(new LWParameter(ColumnName, dto.Name)); 
            if (dto.DirtyFields.Module) parameters.Add(new LWParameter(ColumnModule, dto.Module)); 
            if (dto.DirtyFields.Screen) parameters.Add(new LWParameter(ColumnScreen, dto.Screen)); 
            if (dto.DirtyFields.DataRepeater) parameters.Add(new LWParameter(ColumnDataRepeater, dto.DataRepeater)); 
            if (dto.DirtyFields.Index) parameters.Add(new LWParameter(ColumnIndex, dto.Index)); 
            if (dto.DirtyFields.Description) parameters.Add(new LWParameter(ColumnDescription, dto.Description)); 
            if (dto.DirtyFields.Mode) parameters.Add(new LWParameter(ColumnMode, VVModeToString(dto.Mode))); 
            if (dto.DirtyFields.Field1) parameters.Add(new LWParameter(ColumnField1, dto.Field1)); 
            if (dto.DirtyFields.Field2) parameters.Add(new LWParameter(ColumnField2, dto.Field2)); 
            if (dto.DirtyFields.Field3) parameters.Add(new LWParameter(ColumnField3, dto.Field3)); 
            if (dto.DirtyFields.Field4) parameters.Add(new LWParameter(ColumnField4, dto.Field4)); 
            return parameters;
        }

        /// <summary>
        /// Maps a stored Mode code to the enum: null gives null, "A" gives Ascending and "D" gives
        /// Descending. The string switch matches exactly and is case-sensitive, so "a", "" or "X"
        /// each throw an Exception whose message includes the value.
        /// </summary>
        public DTOCustSortingMethodDefinition.VVMode? VVModeToEnum(string value)
        {
            switch (value)
            {
                case null:
                    return null;
                case "A":
                return DTOCustSortingMethodDefinition.VVMode.Ascending;
                case "D":
                return DTOCustSortingMethodDefinition.VVMode.Descending;
                default:
                   throw new Exception("Invalid value: " + value);
            }
        }
        
        /// <summary>
        /// Inverse of VVModeToEnum: a null Mode gives null, Ascending gives "A" and Descending
        /// gives "D". Any other VVMode value reaches the default branch and throws.
        /// </summary>
        public string VVModeToString(DTOCustSortingMethodDefinition.VVMode? value)
        {
            if (!value.HasValue)
                return null;
            switch (value)
            {
                case DTOCustSortingMethodDefinition.VVMode.Ascending:
                    return "A";
                case DTOCustSortingMethodDefinition.VVMode.Descending:
                    return "D";
                default:
                   throw new Exception("Invalid value: " + value.ToString());
            }
        }


        /// <summary>
        /// Holds the reader position of each of the twelve columns for one reader layout.
        /// GetColumnOrdinals fills it, GetDTO reads it, and the base type receives the reader's
        /// column count.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int Code { get; set; }
            public int Name { get; set; }
            public int Module { get; set; }
            public int Screen { get; set; }
            public int DataRepeater { get; set; }
            public int Index { get; set; }
            public int Description { get; set; }
            public int Mode { get; set; }
            public int Field1 { get; set; }
            public int Field2 { get; set; }
            public int Field3 { get; set; }
            public int Field4 { get; set; }
            public ColumnOrdinals(int columnCount) : base(columnCount) { } 
        }
    }
}
