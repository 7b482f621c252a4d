/*
 * Reads and writes rows of the OCLT table as DTOActivityType objects on top of the LWParser base.
 * Four columns are defined in InitializeColumns. GetColumnOrdinals finds and marks their positions
 * in a result set, and GetDTO copies the mapped values into a new DTO and puts any other column
 * into UserFields. DataSource is stored as a single letter and converted in both directions by
 * VVDataSourceToEnum and VVDataSourceToString, which must agree with the valid-values list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FennoVia;
using SAPbobsCOM;
using ValdeNia.DataObjects;

namespace ValdeNia.Parsers
{
    /// <summary>
    /// Maps rows of OCLT (activity types) to DTOActivityType.
    /// </summary>
    public class ParserActivityType : LWParser<DTOActivityType>
    {
        private void OnCreated() { }

        public ParserActivityType()
            : base()
        {
            this.OnCreated();
        }

        public LWColumn ColumnCode { get; private set; }
        public LWColumn ColumnName { get; private set; }
        public LWColumn ColumnDataSource { get; private set; }
        public LWColumn ColumnUserSignature { get; private set; }

        protected override void InitializeTable()
        {
            base.Table = new LWTable("OCLT", DB.ActivityType, LWTableAttribute.None, "");
        }

        protected override void InitializeColumns()
        {
            // Code and UserSign are read as 16-bit integers in GetDTO, so values outside that
            // range cannot be loaded into the DTO.
            this.ColumnCode = new LWColumn("Code", DB.ActivityType__Code, LWColumnAttribute.None, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, true, null, null, null, null);
            this.ColumnName = new LWColumn("Name", DB.ActivityType__Name, LWColumnAttribute.None, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // The same nine letters appear in both conversion methods. Adding or renaming a letter
            // here needs the matching case in each of them, or rows that hold it will throw when
            // read.
            this.ColumnDataSource = new LWColumn("DataSource", DB.ActivityType__DataSource, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, new List<LWValidValue> { new LWValidValue("N", DB.ActivityType__DataSource__Unknown), new LWValidValue("I", DB.ActivityType__DataSource__Interface), new LWValidValue("U", DB.ActivityType__DataSource__Update), new LWValidValue("M", DB.ActivityType__DataSource__Import), new LWValidValue("O", DB.ActivityType__DataSource__DIAPI), new LWValidValue("A", DB.ActivityType__DataSource__DocGenerationWizard), new LWValidValue("R", DB.ActivityType__DataSource__RestoreWizard), new LWValidValue("P", DB.ActivityType__DataSource__PartnerImplementation), new LWValidValue("T", DB.ActivityType__DataSource__YearTransfer) }, null, null);
            this.ColumnUserSignature = new LWColumn("UserSign", DB.ActivityType__UserSignature, LWColumnAttribute.None, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // Columns receives all four definitions, and the same four are sent by
            // GetParametersForInsert.
            base.Columns = new LWColumn[] { this.ColumnCode, this.ColumnName, this.ColumnDataSource, this.ColumnUserSignature };
        }

        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int Code { get; set; }
            public int Name { get; set; }
            public int DataSource { get; set; }
            public int UserSignature { get; set; }

            public ColumnOrdinals(int columnCount)
                : base(columnCount) { }
        }

        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            var ordinals = new ColumnOrdinals(reader.FieldCount);

            // GetOrdinal throws on a result set that lacks the column, so a query feeding this
            // parser must select Code, Name, DataSource and UserSign.
            ordinals.Code = reader.GetOrdinal(this.ColumnCode.Name);
            // Each marked position is excluded later from UserFields, which keeps mapped columns
            // from appearing twice.
            ordinals.SetDTOField(ordinals.Code);

            ordinals.Name = reader.GetOrdinal(this.ColumnName.Name);
            ordinals.SetDTOField(ordinals.Name);

            ordinals.DataSource = reader.GetOrdinal(this.ColumnDataSource.Name);
            ordinals.SetDTOField(ordinals.DataSource);

            ordinals.UserSignature = reader.GetOrdinal(this.ColumnUserSignature.Name);
            ordinals.SetDTOField(ordinals.UserSignature);

            return ordinals;
        }

        public override DTOActivityType GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOActivityType();
            // Passing ordinals built by a different parser makes this cast give null, and the
            // first check below then throws.
            var columnOrdinals = ordinals as ColumnOrdinals;

            if (columnOrdinals.Code >= 0) dto.Code = this.GetInt16(reader, columnOrdinals.Code);
            if (columnOrdinals.Name >= 0) dto.Name = this.GetStringNull(reader, columnOrdinals.Name);
            // A null DataSource column stays null. A letter that is not one of the nine makes
            // VVDataSourceToEnum throw for this row.
            if (columnOrdinals.DataSource >= 0) dto.DataSource = VVDataSourceToEnum(this.GetStringNull(reader, columnOrdinals.DataSource));
            if (columnOrdinals.UserSignature >= 0) dto.UserSignature = this.GetInt16Null(reader, columnOrdinals.UserSignature);

            // For example, if a row also carries a column U_Extra, that column's value is stored
            // under "U_Extra" in UserFields, while the four mapped columns are not.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!columnOrdinals.DTOFields[i])
                    dto.UserFields.Add(reader.GetName(i), this.GetValueNull(reader, i));
            }
            dto.IsNew = false;
            // This runs only after all the properties are set, so the returned DTO begins with
            // nothing marked as changed.
            dto.ResetDirtyFields();
            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOActivityType dto)
        {
            LWParameterCollection ret = new LWParameterCollection();
            ret.Add(new LWParameter(ColumnCode, dto.Code));
            ret.Add(new LWParameter(ColumnName, dto.Name));
            // The enum goes back to its single letter for the database, and null stays null.
            ret.Add(new LWParameter(ColumnDataSource, VVDataSourceToString(dto.DataSource)));
            ret.Add(new LWParameter(ColumnUserSignature, dto.UserSignature));
            return ret;
        }

        public override LWParameterCollection GetParametersForUpdate(DTOActivityType dto)
        {
            LWParameterCollection ret = new LWParameterCollection();
            return ret;
        }

        /// <summary>
        /// Maps a stored letter to its enum value. For example, "T" gives YearTransfer and "A"
        /// gives DocGenerationWizard.
        /// </summary>
        public DTOActivityType.VVDataSource? VVDataSourceToEnum(string value)
        {
            if (value == null) return null;
            switch (value)
            {
                case "N":
                    return DTOActivityType.VVDataSource.Unknown;
                case "I":
                    return DTOActivityType.VVDataSource.Interface;
                case "U":
                    return DTOActivityType.VVDataSource.Update;
                case "M":
                    return DTOActivityType.VVDataSource.Import;
                case "O":
                    return DTOActivityType.VVDataSource.DIAPI;
                case "A":
                    return DTOActivityType.VVDataSource.DocGenerationWizard;
                case "R":
                    return DTOActivityType.VVDataSource.RestoreWizard;
                case "P":
                    return DTOActivityType.VVDataSource.PartnerImplementation;
                case "T":
                    return DTOActivityType.VVDataSource.YearTransfer;
                default:
                    // Unknown letters, including a lower-case form of a valid one, throw with the
                    // value in the message.
                    throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// Reverses VVDataSourceToEnum case by case, so each enum member returns exactly the letter
        /// that produced it.
        /// </summary>
        public string VVDataSourceToString(DTOActivityType.VVDataSource? value)
        {
            if (value == null) return null;
            switch (value)
            {
                case DTOActivityType.VVDataSource.Unknown:
                    return "N";
                case DTOActivityType.VVDataSource.Interface:
                    return "I";
                case DTOActivityType.VVDataSource.Update:
                    return "U";
                case DTOActivityType.VVDataSource.Import:
                    return "M";
                case DTOActivityType.VVDataSource.DIAPI:
                    return "O";
                case DTOActivityType.VVDataSource.DocGenerationWizard:
                    return "A";
                case DTOActivityType.VVDataSource.RestoreWizard:
                    return "R";
                case DTOActivityType.VVDataSource.PartnerImplementation:
                    return "P";
                case DTOActivityType.VVDataSource.YearTransfer:
                    return "T";
                default:
                    // This case is reached only by a numeric value that is not one of the nine
                    // named members.
                    throw new Exception("Invalid value: " + value.ToString());
            }
        }
    }
}
