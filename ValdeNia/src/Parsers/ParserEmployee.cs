/*
 * Reads rows of the OHEM employee table into DTOEmployee objects by the same steps used for
 * business partners. The table and its eight columns are declared first. GetColumnOrdinals binds
 * them to one IDataReader's field positions and marks those positions. GetDTO turns each row into
 * a DTO, routing every unmarked field into UserFields. The employee number and department are
 * numeric columns read as int and nullable Int16, and gender is a one-letter code converted
 * through VVGenderToEnum and VVGenderToString.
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
    public class ParserEmployee : LWParser<DTOEmployee>
    {
        private void OnCreated()
        {
        }

        public ParserEmployee()
        {
            OnCreated();
        }

        /// <summary>
        /// Null until InitializeColumns runs; GetColumnOrdinals needs their Name values.
        /// </summary>
        public LWColumn ColumnEmployeeNumber { get; private set; }
        public LWColumn ColumnLastName { get; private set; }
        public LWColumn ColumnFirstName { get; private set; }
        public LWColumn ColumnMiddleName { get; private set; }
        public LWColumn ColumnGender { get; private set; }
        public LWColumn ColumnJobTitle { get; private set; }
        public LWColumn ColumnDepartment { get; private set; }
        public LWColumn ColumnExtEmployeeNo { get; private set; }

        protected override void InitializeTable()
        {
            Table = new LWTable("OHEM", DB.Employee, LWTableAttribute.None, "");
        }

        protected override void InitializeColumns()
        {
            // empID is declared numeric with length 11 and is the only column built with false,
            // true for the two boolean arguments. It is read with GetInt, not a nullable getter.
            ColumnEmployeeNumber = new LWColumn("empID", DB.Employee__EmployeeNumber, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, true, null, null, null, null);
            ColumnLastName = new LWColumn("lastName", DB.Employee__LastName, LWColumnAttribute.None, 50, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnFirstName = new LWColumn("firstName", DB.Employee__FirstName, LWColumnAttribute.None, 50, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnMiddleName = new LWColumn("middleName", DB.Employee__MiddleName, LWColumnAttribute.None, 50, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            
            // Only "F" and "M" are listed, and VVGenderToEnum accepts exactly these two codes.
            List<LWValidValue> ValidValuesGender = new List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("F", DB.Employee__Gender__Female),
                new LWValidValue("M", DB.Employee__Gender__Male)});
            
            ColumnGender = new LWColumn("sex", DB.Employee__Gender, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, ValidValuesGender, null, null);
            ColumnJobTitle = new LWColumn("jobTitle", DB.Employee__JobTitle, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // dept is numeric with length 6, but GetDTO reads it through GetInt16Null into a
            // nullable short.
            ColumnDepartment = new LWColumn("dept", DB.Employee__Department, LWColumnAttribute.None, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnExtEmployeeNo = new LWColumn("ExtEmpNo", DB.Employee__ExtEmployeeNo, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            
            // Lookup in GetColumnOrdinals is by name, so this array's order does not fix reader
            // positions.
            Columns = new LWColumn[] {
                ColumnEmployeeNumber,
                ColumnLastName,
                ColumnFirstName,
                ColumnMiddleName,
                ColumnGender,
                ColumnJobTitle,
                ColumnDepartment,
                ColumnExtEmployeeNo };
        }

        /// <summary>
        /// Caches one reader layout's field index for each employee column; the base gets
        /// FieldCount so DTOFields has one flag per reader field.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int EmployeeNumber { get; set; }
            public int LastName { get; set; }
            public int FirstName { get; set; }
            public int MiddleName { get; set; }
            public int Gender { get; set; }
            public int JobTitle { get; set; }
            public int Department { get; set; }
            public int ExtEmployeeNo { get; set; }

            public ColumnOrdinals(int columnCount) : base(columnCount)
            {
            }
        }

        /// <summary>
        /// Call once per reader before GetDTO. Each resolved index is marked with SetDTOField so
        /// the user-field loop in GetDTO leaves it out.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);
            
            ordinals.EmployeeNumber = reader.GetOrdinal(ColumnEmployeeNumber.Name);
            ordinals.SetDTOField(ordinals.EmployeeNumber);

            ordinals.LastName = reader.GetOrdinal(ColumnLastName.Name);
            ordinals.SetDTOField(ordinals.LastName);

            ordinals.FirstName = reader.GetOrdinal(ColumnFirstName.Name);
            ordinals.SetDTOField(ordinals.FirstName);

            ordinals.MiddleName = reader.GetOrdinal(ColumnMiddleName.Name);
            ordinals.SetDTOField(ordinals.MiddleName);

            ordinals.Gender = reader.GetOrdinal(ColumnGender.Name);
            ordinals.SetDTOField(ordinals.Gender);

            ordinals.JobTitle = reader.GetOrdinal(ColumnJobTitle.Name);
            ordinals.SetDTOField(ordinals.JobTitle);

            ordinals.Department = reader.GetOrdinal(ColumnDepartment.Name);
            ordinals.SetDTOField(ordinals.Department);

            ordinals.ExtEmployeeNo = reader.GetOrdinal(ColumnExtEmployeeNo.Name);
            ordinals.SetDTOField(ordinals.ExtEmployeeNo);

            return ordinals;
        }

        public override DTOEmployee GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            DTOEmployee dto = new DTOEmployee();
            // Passing an LWColumnOrdinals of another type makes o null and the first property
            // access throw.
            ColumnOrdinals o = ordinals as ColumnOrdinals;
            
            // Properties with a negative ordinal are skipped and keep their default values.
            if (o.EmployeeNumber >= 0) dto.EmployeeNumber = GetInt(reader, o.EmployeeNumber);
            if (o.LastName >= 0) dto.LastName = GetStringNull(reader, o.LastName);
            if (o.FirstName >= 0) dto.FirstName = GetStringNull(reader, o.FirstName);
            if (o.MiddleName >= 0) dto.MiddleName = GetStringNull(reader, o.MiddleName);
            // A sex value other than null, "F" or "M" throws and aborts building this DTO.
            if (o.Gender >= 0) dto.Gender = VVGenderToEnum(GetStringNull(reader, o.Gender));
            if (o.JobTitle >= 0) dto.JobTitle = GetStringNull(reader, o.JobTitle);
            if (o.Department >= 0) dto.Department = GetInt16Null(reader, o.Department);
            if (o.ExtEmployeeNo >= 0) dto.ExtEmployeeNo = GetStringNull(reader, o.ExtEmployeeNo);

            // Any field not marked in DTOFields is added to UserFields under its reader name. For
            // example, a reader with nine fields gives one user field.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!o.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }
            
            // Marks the DTO as loaded rather than new. Dirty tracking is reset after all
            // assignments so the loaded values do not count as edits.
            dto.IsNew = false;
            dto.ResetDirtyFields();

            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOEmployee dto)
        {
            LWParameterCollection p = new LWParameterCollection();

            return p;
        }

        public override LWParameterCollection GetParametersForUpdate(DTOEmployee dto)
        {
            LWParameterCollection p = new LWParameterCollection();

            return p;
        }

        /// <summary>
        /// "M" gives Male and null gives null. The match is case-sensitive, so "m" or "" throws.
        /// </summary>
        public DTOEmployee.VVGender? VVGenderToEnum(string value)
        {
            return value == null ? (DTOEmployee.VVGender?)null :
                value == "F" ? DTOEmployee.VVGender.Female :
                value == "M" ? DTOEmployee.VVGender.Male :
                throw new Exception("Invalid value: " + value);
        }

        /// <summary>
        /// Inverse of VVGenderToEnum: Female gives "F" and null stays null. An enum value not
        /// covered here throws.
        /// </summary>
        public string VVGenderToString(DTOEmployee.VVGender? value)
        {
            return value == null ? null :
                value == DTOEmployee.VVGender.Female ? "F" :
                value == DTOEmployee.VVGender.Male ? "M" :
                throw new Exception("Invalid value: " + value.ToString());
        }


    }
}
