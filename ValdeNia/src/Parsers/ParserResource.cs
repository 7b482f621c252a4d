/*
 * Reads rows of the resource table "ORSC" from an IDataReader into DTOResource objects and
 * converts the table's one-letter codes to and from enums. Callers first call GetColumnOrdinals on
 * a reader, then pass that result to GetDTO for each row, so the column lookups happen once per
 * result set. The LWColumn objects built in InitializeColumns supply the column names used in
 * those lookups. Any reader column not mapped to a DTO property is copied into the DTO's
 * UserFields under its column name.
 */
using FennoVia;
using ValdeNia.DataObjects;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ValdeNia.Parsers
{
	public class ParserResource : LWParser<DTOResource>
	{
		private void OnCreated()
        {
		}

		public ParserResource()
		{
			this.OnCreated();
		}

    #region Column Declarations
		
		/// <summary>
		/// Assigned once in InitializeColumns; its Name is the reader column name that
		/// GetColumnOrdinals looks up.
		/// </summary>
		public LWColumn ColumnResourceCode { get; private set;}
		
		public LWColumn ColumnVisibleResourceCode { get; private set;}
		
		public LWColumn ColumnResourceDescription { get; private set;}
		
		public LWColumn ColumnResourceType { get; private set;}
		
		public LWColumn ColumnResourceGroup { get; private set;}
		
		public LWColumn ColumnUoM { get; private set;}
		
		public LWColumn ColumnIssueMethod { get; private set;}
		
		public LWColumn ColumnDefaultWarehouse { get; private set;}
		
		public LWColumn ColumnNumberOfResourceUnits { get; private set;}
		
		public LWColumn ColumnTimePerResourceUnits { get; private set;}
		
		public LWColumn ColumnResourceAllocation { get; private set;}
		

    #endregion

	#region Initialization
		protected override void InitializeTable()
        {
			// Pairs the database table name "ORSC" with the DB.Resource key.
			this.Table = new LWTable("ORSC", DB.Resource);
		}

		protected override void InitializeColumns()
        {
            // The two code columns pass false as the seventh argument where every other column
            // passes true, and GetDTO reads exactly these two with GetString instead of a
            // null-tolerant getter; this column alone also passes true as the eighth argument.
            this.ColumnResourceCode = new LWColumn("ResCode", DB.Resource__ResourceCode, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true);
            this.ColumnVisibleResourceCode = new LWColumn("VisResCode", DB.Resource__VisibleResourceCode, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false);
            this.ColumnResourceDescription = new LWColumn("ResName", DB.Resource__ResourceDescription, LWColumnAttribute.None, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false);
            // Each one-letter stored code is paired with a DB key here, and the same letters are
            // mapped to enum members in VVResourceTypeToEnum and VVResourceTypeToString, so a new
            // code has to be added in all three places.
            List<LWValidValue> valuesResourceType = new List<LWValidValue>(new LWValidValue[] {
				new LWValidValue("M", DB.Resource__ResourceType__Machine),
				new LWValidValue("L", DB.Resource__ResourceType__Labor),
				new LWValidValue("O", DB.Resource__ResourceType__Other)
			});
            this.ColumnResourceType = new LWColumn("ResType", DB.Resource__ResourceType, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, valuesResourceType);
            // Declared numeric with size 6 and read in GetDTO with GetInt16Null, while the two
            // unit columns below are numeric with size 11 and are read with GetIntNull.
            this.ColumnResourceGroup = new LWColumn("ResGrpCod", DB.Resource__ResourceGroup, LWColumnAttribute.None, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false);
            this.ColumnUoM = new LWColumn("UnitOfMsr", DB.Resource__UoM, LWColumnAttribute.None, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false);
            List<LWValidValue> valuesIssueMethod = new List<LWValidValue>(new LWValidValue[] {
				new LWValidValue("B", DB.Resource__IssueMethod__Backflush),
				new LWValidValue("M", DB.Resource__IssueMethod__Manual)
			});
            this.ColumnIssueMethod = new LWColumn("IssueMthd", DB.Resource__IssueMethod, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, valuesIssueMethod);
            this.ColumnDefaultWarehouse = new LWColumn("DfltWH", DB.Resource__DefaultWarehouse, LWColumnAttribute.None, 8, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false);
            this.ColumnNumberOfResourceUnits = new LWColumn("NumResUnit", DB.Resource__NumberOfResourceUnits, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false);
            this.ColumnTimePerResourceUnits = new LWColumn("TimeResUn", DB.Resource__TimePerResourceUnits, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false);
            List<LWValidValue> valuesResourceAllocation = new List<LWValidValue>(new LWValidValue[] {
				new LWValidValue("S", DB.Resource__ResourceAllocation__OnStartDate),
				new LWValidValue("D", DB.Resource__ResourceAllocation__OnEndDate),
				new LWValidValue("F", DB.Resource__ResourceAllocation__StartDateForwards),
				new LWValidValue("B", DB.Resource__ResourceAllocation__EndDateBackwards)
			});
            this.ColumnResourceAllocation = new LWColumn("ResAlloc", DB.Resource__ResourceAllocation, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, valuesResourceAllocation);

			// Collects all eleven columns built above; a column created here but left out of this
			// array would not be part of Columns.
			this.Columns = new LWColumn[] 
			{
				this.ColumnResourceCode,
				this.ColumnVisibleResourceCode,
				this.ColumnResourceDescription,
				this.ColumnResourceType,
				this.ColumnResourceGroup,
				this.ColumnUoM,
				this.ColumnIssueMethod,
				this.ColumnDefaultWarehouse,
				this.ColumnNumberOfResourceUnits,
				this.ColumnTimePerResourceUnits,
				this.ColumnResourceAllocation			};
		}
	#endregion

	#region Implementation

		/// <summary>
		/// Sizes the ordinals by reader.FieldCount so there is one DTOFields flag per result
		/// column, then records each mapped column's index and flags it with SetDTOField. GetDTO
		/// uses those flags to tell mapped columns from extra ones: a 13-column reader with these
		/// 11 mapped leaves 2 columns for UserFields.
		/// </summary>
		public override LWColumnOrdinals GetColumnOrdinals(System.Data.IDataReader reader)
        {
			ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);
			ordinals.ResourceCode = reader.GetOrdinal(this.ColumnResourceCode.Name);
			ordinals.SetDTOField(ordinals.ResourceCode);
			ordinals.VisibleResourceCode = reader.GetOrdinal(this.ColumnVisibleResourceCode.Name);
			ordinals.SetDTOField(ordinals.VisibleResourceCode);
			ordinals.ResourceDescription = reader.GetOrdinal(this.ColumnResourceDescription.Name);
			ordinals.SetDTOField(ordinals.ResourceDescription);
			ordinals.ResourceType = reader.GetOrdinal(this.ColumnResourceType.Name);
			ordinals.SetDTOField(ordinals.ResourceType);
			ordinals.ResourceGroup = reader.GetOrdinal(this.ColumnResourceGroup.Name);
			ordinals.SetDTOField(ordinals.ResourceGroup);
			ordinals.UoM = reader.GetOrdinal(this.ColumnUoM.Name);
			ordinals.SetDTOField(ordinals.UoM);
			ordinals.IssueMethod = reader.GetOrdinal(this.ColumnIssueMethod.Name);
			ordinals.SetDTOField(ordinals.IssueMethod);
			ordinals.DefaultWarehouse = reader.GetOrdinal(this.ColumnDefaultWarehouse.Name);
			ordinals.SetDTOField(ordinals.DefaultWarehouse);
			ordinals.NumberOfResourceUnits = reader.GetOrdinal(this.ColumnNumberOfResourceUnits.Name);
			ordinals.SetDTOField(ordinals.NumberOfResourceUnits);
			ordinals.TimePerResourceUnits = reader.GetOrdinal(this.ColumnTimePerResourceUnits.Name);
			ordinals.SetDTOField(ordinals.TimePerResourceUnits);
			ordinals.ResourceAllocation = reader.GetOrdinal(this.ColumnResourceAllocation.Name);
			ordinals.SetDTOField(ordinals.ResourceAllocation);
			return ordinals;
		}

		/// <summary>
		/// The ordinals must come from this parser's GetColumnOrdinals; any other LWColumnOrdinals
		/// type makes the cast yield null, and the first property read then throws
		/// NullReferenceException.
		/// </summary>
		public override DTOResource GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
			DTOResource dto = new DTOResource();
			ColumnOrdinals o = ordinals as ColumnOrdinals;
			// A negative ordinal skips the assignment and leaves that DTO property at its default.
			if (!(o.ResourceCode < 0)) dto.ResourceCode = this.GetString(reader, o.ResourceCode);
			if (!(o.VisibleResourceCode < 0)) dto.VisibleResourceCode = this.GetString(reader, o.VisibleResourceCode);
			if (!(o.ResourceDescription < 0)) dto.ResourceDescription = this.GetStringNull(reader, o.ResourceDescription);
			// A null code stays null, while a code outside "M", "L" and "O" makes the converter
			// throw.
			if (!(o.ResourceType < 0)) dto.ResourceType = VVResourceTypeToEnum(this.GetStringNull(reader, o.ResourceType));
			if (!(o.ResourceGroup < 0)) dto.ResourceGroup = this.GetInt16Null(reader, o.ResourceGroup);
			if (!(o.UoM < 0)) dto.UoM = this.GetStringNull(reader, o.UoM);
			if (!(o.IssueMethod < 0)) dto.IssueMethod = VVIssueMethodToEnum(this.GetStringNull(reader, o.IssueMethod));
			if (!(o.DefaultWarehouse < 0)) dto.DefaultWarehouse = this.GetStringNull(reader, o.DefaultWarehouse);
			if (!(o.NumberOfResourceUnits < 0)) dto.NumberOfResourceUnits = this.GetIntNull(reader, o.NumberOfResourceUnits);
			if (!(o.TimePerResourceUnits < 0)) dto.TimePerResourceUnits = this.GetIntNull(reader, o.TimePerResourceUnits);
			if (!(o.ResourceAllocation < 0)) dto.ResourceAllocation = VVResourceAllocationToEnum(this.GetStringNull(reader, o.ResourceAllocation));
			// Every column not flagged by SetDTOField is added to UserFields under its reader
			// column name, read with GetValueNull.
			for(int i = 0; i < reader.FieldCount; i++)
            {
                if (!o.DTOFields[i])
                {
					dto.UserFields.Add(reader.GetName(i), this.GetValueNull(reader, i));
				}
			}
			// Runs after every property assignment, so the sets made above are cleared from the
			// dirty state and the object is marked as not new.
			dto.IsNew = false;
			dto.ResetDirtyFields();
			return dto;
		}

		public override LWParameterCollection GetParametersForInsert(DTOResource dto)
        {
			LWParameterCollection result = new LWParameterCollection();
			return result;
		}

		public override LWParameterCollection GetParametersForUpdate(DTOResource dto)
        {
			LWParameterCollection result = new LWParameterCollection();
			return result;
		}
        #endregion
		
		/// <summary>
		/// Checks a null code first, then each letter in turn; for example "L" gives Labor and "X"
		/// throws an Exception with the message "Invalid value: X". Unlike the other converters
		/// this one is static.
		/// </summary>
		public static DTOResource.VVResourceType? VVResourceTypeToEnum(string value)
		{
            return value == null ? (DTOResource.VVResourceType?)null :
			value == "M" ? DTOResource.VVResourceType.Machine :
			value == "L" ? DTOResource.VVResourceType.Labor :
			value == "O" ? DTOResource.VVResourceType.Other :
			throw new Exception("Invalid value: " + value);
		}
		
		/// <summary>
		/// Inverse of VVResourceTypeToEnum: no value gives null, and each enum member gives back
		/// its letter, so Machine round-trips as "M".
		/// </summary>
		public string VVResourceTypeToString(DTOResource.VVResourceType? value)
		{
			return !value.HasValue ? null :
			value == DTOResource.VVResourceType.Machine ? "M" :
			value == DTOResource.VVResourceType.Labor ? "L" :
			value == DTOResource.VVResourceType.Other ? "O" :
			throw new Exception("Invalid value: " + value.ToString());
		}
		/// <summary>
		/// Here "M" means Manual, while in the resource type column "M" means Machine, so each
		/// column needs its own converter.
		/// </summary>
		public DTOResource.VVIssueMethod? VVIssueMethodToEnum(string value)
		{
            return value == null ? (DTOResource.VVIssueMethod?)null :
			value == "B" ? DTOResource.VVIssueMethod.Backflush :
			value == "M" ? DTOResource.VVIssueMethod.Manual :
			throw new Exception("Invalid value: " + value);
		}
		
		public string VVIssueMethodToString(DTOResource.VVIssueMethod? value)
		{
			return !value.HasValue ? null :
			value == DTOResource.VVIssueMethod.Backflush ? "B" :
			value == DTOResource.VVIssueMethod.Manual ? "M" :
			throw new Exception("Invalid value: " + value.ToString());
		}
		/// <summary>
		/// Maps "S", "D", "F" and "B" in order, so "F" becomes StartDateForwards; "B" here is
		/// EndDateBackwards, not the Backflush that "B" means in the issue method column.
		/// </summary>
		public DTOResource.VVResourceAllocation? VVResourceAllocationToEnum(string value)
		{
            return value == null ? (DTOResource.VVResourceAllocation?)null :
			value == "S" ? DTOResource.VVResourceAllocation.OnStartDate :
			value == "D" ? DTOResource.VVResourceAllocation.OnEndDate :
			value == "F" ? DTOResource.VVResourceAllocation.StartDateForwards :
			value == "B" ? DTOResource.VVResourceAllocation.EndDateBackwards :
			throw new Exception("Invalid value: " + value);
		}
		
		/// <summary>
		/// Inverse of VVResourceAllocationToEnum: no value gives null, EndDateBackwards gives "B",
		/// and an undefined enum value throws.
		/// </summary>
		public string VVResourceAllocationToString(DTOResource.VVResourceAllocation? value)
		{
			return !value.HasValue ? null :
			value == DTOResource.VVResourceAllocation.OnStartDate ? "S" :
			value == DTOResource.VVResourceAllocation.OnEndDate ? "D" :
			value == DTOResource.VVResourceAllocation.StartDateForwards ? "F" :
			value == DTOResource.VVResourceAllocation.EndDateBackwards ? "B" :
			throw new Exception("Invalid value: " + value.ToString());
		}

        /// <summary>
        /// Holds one reader column index per mapped column, filled by GetColumnOrdinals; the column
        /// count passed to the base constructor sizes the DTOFields flags.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int ResourceCode { get; set; }

            public int VisibleResourceCode { get; set; }

            public int ResourceDescription { get; set; }

            public int ResourceType { get; set; }

            public int ResourceGroup { get; set; }

            public int UoM { get; set; }

            public int IssueMethod { get; set; }

            public int DefaultWarehouse { get; set; }

            public int NumberOfResourceUnits { get; set; }

            public int TimePerResourceUnits { get; set; }

            public int ResourceAllocation { get; set; }

            public ColumnOrdinals(int columnCount) : base(columnCount) { }
        }
	}
}
