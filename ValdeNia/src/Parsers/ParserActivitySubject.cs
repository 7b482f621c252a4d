/*
 * Reads and writes rows of the OCLS table as DTOActivitySubject objects on top of the LWParser
 * base. InitializeColumns defines five columns, and GetColumnOrdinals finds each of them in a
 * result set and marks its position. GetDTO fills one DTO per row and sends any unmarked column to
 * UserFields. The one-letter DataSource codes pass through VVDataSourceToEnum when read and
 * VVDataSourceToString when written, and these two methods and the valid-values list must name the
 * same nine letters.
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
    /// Maps rows of OCLS (activity subjects) to DTOActivitySubject.
    /// </summary>
    public class ParserActivitySubject : LWParser<DTOActivitySubject>
    {
        private void OnCreated() { }

        public ParserActivitySubject()
            : base()
        {
            this.OnCreated();
        }

        public LWColumn ColumnCode { get; private set; }
        public LWColumn ColumnName { get; private set; }
        public LWColumn ColumnRelatedType { get; private set; }
        public LWColumn ColumnDataSource { get; private set; }
        public LWColumn ColumnUserSignature { get; private set; }

        protected override void InitializeTable()
        {
            base.Table = new LWTable("OCLS", DB.ActivitySubject, LWTableAttribute.None, "");
        }

        protected override void InitializeColumns()
        {
            // Code is read with GetInt16 in GetDTO, so its values must fit a 16-bit integer.
            this.ColumnCode = new LWColumn("Code", DB.ActivitySubject__Code, LWColumnAttribute.None, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, true, null, null, null, null);
            this.ColumnName = new LWColumn("Name", DB.ActivitySubject__Name, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            this.ColumnRelatedType = new LWColumn("Type", DB.ActivitySubject__RelatedType, LWColumnAttribute.None, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, false, null, null, null, null);
            // These nine letters must stay identical to the cases in VVDataSourceToEnum and
            // VVDataSourceToString. A letter listed here but missing there makes reading a row
            // that holds it throw.
            this.ColumnDataSource = new LWColumn("DataSource", DB.ActivitySubject__DataSource, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, new List<LWValidValue> { new LWValidValue("N", DB.ActivitySubject__DataSource__Unknown), new LWValidValue("I", DB.ActivitySubject__DataSource__Interface), new LWValidValue("U", DB.ActivitySubject__DataSource__Update), new LWValidValue("M", DB.ActivitySubject__DataSource__Import), new LWValidValue("O", DB.ActivitySubject__DataSource__DIAPI), new LWValidValue("A", DB.ActivitySubject__DataSource__DocGenerationWizard), new LWValidValue("R", DB.ActivitySubject__DataSource__RestoreWizard), new LWValidValue("P", DB.ActivitySubject__DataSource__PartnerImplementation), new LWValidValue("T", DB.ActivitySubject__DataSource__YearTransfer) }, null, null);
            // UserSign is read with GetInt16Null, so a database null becomes a null UserSignature
            // instead of an error.
            this.ColumnUserSignature = new LWColumn("UserSign", DB.ActivitySubject__UserSignature, LWColumnAttribute.None, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            base.Columns = new LWColumn[] { this.ColumnCode, this.ColumnName, this.ColumnRelatedType, this.ColumnDataSource, this.ColumnUserSignature };
        }

        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int Code { get; set; }
            public int Name { get; set; }
            public int RelatedType { get; set; }
            public int DataSource { get; set; }
            public int UserSignature { get; set; }

            public ColumnOrdinals(int columnCount)
                : base(columnCount) { }
        }

        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            var ordinals = new ColumnOrdinals(reader.FieldCount);

            // If Code is missing from the result set, GetOrdinal throws here, before any row is
            // read.
            ordinals.Code = reader.GetOrdinal(this.ColumnCode.Name);
            ordinals.SetDTOField(ordinals.Code);

            ordinals.Name = reader.GetOrdinal(this.ColumnName.Name);
            ordinals.SetDTOField(ordinals.Name);

            ordinals.RelatedType = reader.GetOrdinal(this.ColumnRelatedType.Name);
            ordinals.SetDTOField(ordinals.RelatedType);

            ordinals.DataSource = reader.GetOrdinal(this.ColumnDataSource.Name);
            ordinals.SetDTOField(ordinals.DataSource);

            ordinals.UserSignature = reader.GetOrdinal(this.ColumnUserSignature.Name);
            ordinals.SetDTOField(ordinals.UserSignature);

            return ordinals;
        }

        public override DTOActivitySubject GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOActivitySubject();
            // Ordinals from any other source make this cast give null, and the Code check below
            // then throws.
            var columnOrdinals = ordinals as ColumnOrdinals;

            if (columnOrdinals.Code >= 0) dto.Code = this.GetInt16(reader, columnOrdinals.Code);
            if (columnOrdinals.Name >= 0) dto.Name = this.GetStringNull(reader, columnOrdinals.Name);
            if (columnOrdinals.RelatedType >= 0) dto.RelatedType = this.GetInt16(reader, columnOrdinals.RelatedType);
            // An unrecognised letter makes the converter throw, so a single bad DataSource value
            // stops the whole row from being read. A database null becomes a null DataSource.
            if (columnOrdinals.DataSource >= 0) dto.DataSource = VVDataSourceToEnum(this.GetStringNull(reader, columnOrdinals.DataSource));
            if (columnOrdinals.UserSignature >= 0) dto.UserSignature = this.GetInt16Null(reader, columnOrdinals.UserSignature);

            // Columns the parser does not map, such as user-defined fields selected with the row,
            // are kept by name in UserFields rather than dropped.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!columnOrdinals.DTOFields[i])
                    dto.UserFields.Add(reader.GetName(i), this.GetValueNull(reader, i));
            }
            dto.IsNew = false;
            // This call comes after every assignment above, so the DTO starts out with no field
            // counted as changed.
            dto.ResetDirtyFields();
            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOActivitySubject dto)
        {
            LWParameterCollection ret = new LWParameterCollection();
            ret.Add(new LWParameter(ColumnCode, dto.Code));
            ret.Add(new LWParameter(ColumnName, dto.Name));
            ret.Add(new LWParameter(ColumnRelatedType, dto.RelatedType));
            // The enum is turned back into its letter before it is sent. A null DataSource is sent
            // as null.
            ret.Add(new LWParameter(ColumnDataSource, VVDataSourceToString(dto.DataSource)));
            ret.Add(new LWParameter(ColumnUserSignature, dto.UserSignature));
            return ret;
        }

        public override LWParameterCollection GetParametersForUpdate(DTOActivitySubject dto)
        {
            LWParameterCollection ret = new LWParameterCollection();
            return ret;
        }

        /// <summary>
        /// Maps a stored letter to its enum value. For example, "M" gives Import and "O" gives
        /// DIAPI, so the letters are not always initials of the names.
        /// </summary>
        public DTOActivitySubject.VVDataSource? VVDataSourceToEnum(string value)
        {
            // A database null is passed on as a null enum instead of reaching the switch.
            if (value == null) return null;
            switch (value)
            {
                case "N":
                    return DTOActivitySubject.VVDataSource.Unknown;
                case "I":
                    return DTOActivitySubject.VVDataSource.Interface;
                case "U":
                    return DTOActivitySubject.VVDataSource.Update;
                case "M":
                    return DTOActivitySubject.VVDataSource.Import;
                case "O":
                    return DTOActivitySubject.VVDataSource.DIAPI;
                case "A":
                    return DTOActivitySubject.VVDataSource.DocGenerationWizard;
                case "R":
                    return DTOActivitySubject.VVDataSource.RestoreWizard;
                case "P":
                    return DTOActivitySubject.VVDataSource.PartnerImplementation;
                case "T":
                    return DTOActivitySubject.VVDataSource.YearTransfer;
                default:
                    // Any other string, including one of the right letters in lower case, throws
                    // with the offending value in the message.
                    throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// The exact inverse of VVDataSourceToEnum: converting any of the nine letters to the enum
        /// and back returns the same letter.
        /// </summary>
        public string VVDataSourceToString(DTOActivitySubject.VVDataSource? value)
        {
            // A null value returns null, which lets GetParametersForInsert send a null DataSource
            // unchanged.
            if (value == null) return null;
            switch (value)
            {
                case DTOActivitySubject.VVDataSource.Unknown:
                    return "N";
                case DTOActivitySubject.VVDataSource.Interface:
                    return "I";
                case DTOActivitySubject.VVDataSource.Update:
                    return "U";
                case DTOActivitySubject.VVDataSource.Import:
                    return "M";
                case DTOActivitySubject.VVDataSource.DIAPI:
                    return "O";
                case DTOActivitySubject.VVDataSource.DocGenerationWizard:
                    return "A";
                case DTOActivitySubject.VVDataSource.RestoreWizard:
                    return "R";
                case DTOActivitySubject.VVDataSource.PartnerImplementation:
                    return "P";
                case DTOActivitySubject.VVDataSource.YearTransfer:
                    return "T";
                default:
                    // This case is reached only by an enum value outside the nine named members,
                    // for example one cast from an int.
                    throw new Exception("Invalid value: " + value.ToString());
            }
        }
    }
}
