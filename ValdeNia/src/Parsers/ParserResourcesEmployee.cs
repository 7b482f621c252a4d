/*
 * Reads rows of the table "RSC4", which has only a resource code column and an employee column,
 * from an IDataReader into DTOResourcesEmployee objects. GetColumnOrdinals resolves the two column
 * indexes once per reader, and GetDTO then uses them for each row, copying every other column into
 * UserFields.
 */
using FennoVia;
using ValdeNia.DataObjects;
using SAPbobsCOM;
using System.Data;
using System.Text;

namespace ValdeNia.Parsers
{
	public class ParserResourcesEmployee : LWParser<DTOResourcesEmployee>
	{
		private void OnCreated()
        {
		}

		public ParserResourcesEmployee()
		{
			this.OnCreated();
		}

    #region Column Declarations
		
		public LWColumn ColumnInternalResourceID { get; private set;}
		
		public LWColumn ColumnEmployeeNo { get; private set;}
		

    #endregion

	#region Initialization
		protected override void InitializeTable()
        {
			this.Table = new LWTable("RSC4", DB.ResourcesEmployee);
		}

		protected override void InitializeColumns()
        {
            this.ColumnInternalResourceID = new LWColumn("ResCode", DB.ResourcesEmployee__InternalResourceID, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true);
            // EmpID is declared alphanumeric with size 11 and read as a string; both columns pass
            // false and true as the last two arguments, the pattern the resource parser uses only
            // for its resource code.
            this.ColumnEmployeeNo = new LWColumn("EmpID", DB.ResourcesEmployee__EmployeeNo, LWColumnAttribute.None, 11, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true);

			this.Columns = new LWColumn[] 
			{
				this.ColumnInternalResourceID,
				this.ColumnEmployeeNo			};
		}
	#endregion

	#region Implementation

		/// <summary>
		/// Creates one DTOFields flag per reader column and flags the two mapped indexes with
		/// SetDTOField, so GetDTO treats only those two as DTO properties.
		/// </summary>
		public override LWColumnOrdinals GetColumnOrdinals(System.Data.IDataReader reader)
        {
			ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);
			ordinals.InternalResourceID = reader.GetOrdinal(this.ColumnInternalResourceID.Name);
			ordinals.SetDTOField(ordinals.InternalResourceID);
			ordinals.EmployeeNo = reader.GetOrdinal(this.ColumnEmployeeNo.Name);
			ordinals.SetDTOField(ordinals.EmployeeNo);
			return ordinals;
		}

		/// <summary>
		/// The ordinals must come from this parser's GetColumnOrdinals; any other type makes the
		/// cast yield null, and reading o.InternalResourceID then throws NullReferenceException.
		/// </summary>
		public override DTOResourcesEmployee GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
			DTOResourcesEmployee dto = new DTOResourcesEmployee();
			ColumnOrdinals o = ordinals as ColumnOrdinals;
			if (!(o.InternalResourceID < 0)) dto.InternalResourceID = this.GetString(reader, o.InternalResourceID);
			if (!(o.EmployeeNo < 0)) dto.EmployeeNo = this.GetString(reader, o.EmployeeNo);
			// Each unflagged column goes to UserFields under its reader column name; a four-column
			// reader puts two entries there.
			for(int i = 0; i < reader.FieldCount; i++)
            {
                if (!o.DTOFields[i])
                {
					dto.UserFields.Add(reader.GetName(i), this.GetValueNull(reader, i));
				}
			}
			// Runs after both assignments, so the sets made above are cleared from the dirty state
			// and the object is marked as not new.
			dto.IsNew = false;
			dto.ResetDirtyFields();
			return dto;
		}

		public override LWParameterCollection GetParametersForInsert(DTOResourcesEmployee dto)
        {
			LWParameterCollection result = new LWParameterCollection();
			return result;
		}

		public override LWParameterCollection GetParametersForUpdate(DTOResourcesEmployee dto)
        {
			LWParameterCollection result = new LWParameterCollection();
			return result;
		}
        #endregion
		
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int InternalResourceID { get; set; }

            public int EmployeeNo { get; set; }

            public ColumnOrdinals(int columnCount) : base(columnCount) { }
        }
	}
}
