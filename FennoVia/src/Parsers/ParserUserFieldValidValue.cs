/*
 * Reads rows of the SAP Business One system table UFD1 into DTOUserFieldValidValue objects, each
 * tied to a table, a field id and an index, with a text value, a description and a date value.
 * InitializeColumns must set the Column properties before GetColumnOrdinals finds their positions
 * in a reader. GetDTO then uses those positions for every row and places unmapped columns in
 * UserFields. Both parameter builders return an empty collection.
 */
using System;
using System.Data;

using SAPbobsCOM;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
	public class ParserUserFieldValidValue : LWParser<DTOUserFieldValidValue>
	{
		#region OnCreated

		private void OnCreated()
		{
		}

		#endregion

		#region Constructors

		public ParserUserFieldValidValue() : base()
		{
			
			// OnCreated is an empty hook, run after the base constructor.
			OnCreated();
		}

		#endregion

		#region Columns

		public LWColumn ColumnTable { get; private set; }
		public LWColumn ColumnField { get; private set; }
		public LWColumn ColumnIndex { get; private set; }
		public LWColumn ColumnValue { get; private set; }
		public LWColumn ColumnDescription { get; private set; }
		public LWColumn ColumnDateValue { get; private set; }

		#endregion

		#region InitializeTable

		protected override void InitializeTable()
		{
			Table = new LWTable("UFD1", LWResource.UserFieldValidValue, LWTableAttribute.System, "System");
		}

		#endregion

		#region InitializeColumns

		protected override void InitializeColumns()
		{
			// TableID, FieldID and IndexID pass true as the eighth argument and are read with
			// non-null getters. FldValue, Descr and FldDate pass true as the seventh argument and
			// are read with Null variants.
			ColumnTable = new LWColumn("TableID", LWResource.UserFieldValidValue__Table, LWColumnAttribute.System, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true, null, null, null, null);

			ColumnField = new LWColumn("FieldID", LWResource.UserFieldValidValue__Field, LWColumnAttribute.System, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, true, null, null, null, null);

			// IndexID, like FieldID, is numeric with size 6 and is read with GetInt16 into a
			// short.
			ColumnIndex = new LWColumn("IndexID", LWResource.UserFieldValidValue__Index, LWColumnAttribute.System, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, true, null, null, null, null);

			ColumnValue = new LWColumn("FldValue", LWResource.UserFieldValidValue__Value, LWColumnAttribute.System, 254, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);

			ColumnDescription = new LWColumn("Descr", LWResource.UserFieldValidValue__Description, LWColumnAttribute.System, 254, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);

			// FldDate is the only date column, declared with size 8, and is loaded into DateValue
			// through GetDateTimeNull.
			ColumnDateValue = new LWColumn("FldDate", LWResource.UserFieldValidValue__DateValue, LWColumnAttribute.System, 8, BoFieldTypes.db_Date, BoFldSubTypes.st_None, true, false, null, null, null, null);

			Columns = new LWColumn[]
			{
				ColumnTable,
				
				ColumnField,
				
				ColumnIndex,
				
				ColumnValue,
				
				ColumnDescription,
				
				ColumnDateValue
			};
		}

		#endregion

		#region ColumnOrdinals

		public class ColumnOrdinals : LWColumnOrdinals
		{
			public int Table { get; set; }
			public int Field { get; set; }
			public int Index { get; set; }
			public int Value { get; set; }
			public int Description { get; set; }
			public int DateValue { get; set; }

			public ColumnOrdinals(int columnCount) : base(columnCount) { }
		}

		#endregion

		#region GetColumnOrdinals

		/// <summary>
		/// Reads each Column property's Name, so InitializeColumns must have run first. One call
		/// serves every row of the reader, and SetDTOField flags all six mapped ordinals for
		/// GetDTO.
		/// </summary>
		public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
		{
			ParserUserFieldValidValue.ColumnOrdinals ordinals = new ParserUserFieldValidValue.ColumnOrdinals(reader.FieldCount);

			ordinals.Table = reader.GetOrdinal(ColumnTable.Name);
			ordinals.SetDTOField(ordinals.Table);

			ordinals.Field = reader.GetOrdinal(ColumnField.Name);
			ordinals.SetDTOField(ordinals.Field);

			ordinals.Index = reader.GetOrdinal(ColumnIndex.Name);
			ordinals.SetDTOField(ordinals.Index);

			ordinals.Value = reader.GetOrdinal(ColumnValue.Name);
			ordinals.SetDTOField(ordinals.Value);

			ordinals.Description = reader.GetOrdinal(ColumnDescription.Name);
			ordinals.SetDTOField(ordinals.Description);

			ordinals.DateValue = reader.GetOrdinal(ColumnDateValue.Name);
			ordinals.SetDTOField(ordinals.DateValue);

			return ordinals;
		}

		#endregion

		#region GetDTO

		public override DTOUserFieldValidValue GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
		{
			DTOUserFieldValidValue dto = new DTOUserFieldValidValue();

			// Any ordinals object not built by this class's GetColumnOrdinals makes the as cast
			// yield null. The Table check then throws NullReferenceException.
			ParserUserFieldValidValue.ColumnOrdinals ordinalsTable = ordinals as ParserUserFieldValidValue.ColumnOrdinals;

			// A property is assigned only when its ordinal is non-negative; otherwise it keeps the
			// DTO's starting value.
			if (ordinalsTable.Table >= 0)
				dto.Table = GetString(reader, ordinalsTable.Table);
			if (ordinalsTable.Field >= 0)
				dto.Field = GetInt16(reader, ordinalsTable.Field);
			if (ordinalsTable.Index >= 0)
				dto.Index = GetInt16(reader, ordinalsTable.Index);
			if (ordinalsTable.Value >= 0)
				dto.Value = GetStringNull(reader, ordinalsTable.Value);
			if (ordinalsTable.Description >= 0)
				dto.Description = GetStringNull(reader, ordinalsTable.Description);
			if (ordinalsTable.DateValue >= 0)
				dto.DateValue = GetDateTimeNull(reader, ordinalsTable.DateValue);

			// Every reader column whose DTOFields entry is false is added to UserFields under its
			// reader column name, with the value from GetValueNull.
			for (int i = 0; i < reader.FieldCount; ++i)
			{
				if (!ordinalsTable.DTOFields[i])
				{
					dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
				}
			}

			// Comes after all assignments, so the returned DTO is marked as existing and any dirty
			// state set while loading is cleared.
			dto.IsNew = false;
			dto.ResetDirtyFields();

			return dto;
		}

		#endregion

		#region GetParametersForInsert

		public override LWParameterCollection GetParametersForInsert(DTOUserFieldValidValue dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();

			return parameters;
		}

		#endregion

		#region GetParametersForUpdate

		public override LWParameterCollection GetParametersForUpdate(DTOUserFieldValidValue dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();

			return parameters;
		}

		#endregion
	}
}
