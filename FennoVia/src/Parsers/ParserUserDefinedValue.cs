/*
 * Reads rows of the SAP Business One system table CSHS into DTOUserDefinedValue objects,
 * converting the numeric ActionT column to the DTO's VVActionType enum. InitializeColumns must
 * fill the Column properties before GetColumnOrdinals resolves their positions in a reader. GetDTO
 * then builds one DTO per row from those positions and gathers unmapped columns into UserFields.
 * Both parameter builders return an empty collection whatever the DTO holds, and the two enum
 * converters translate ActionT codes in each direction.
 */
using System;
using System.Data;
using System.Collections.Generic;

using SAPbobsCOM;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
	public class ParserUserDefinedValue : LWParser<DTOUserDefinedValue>
	{
		#region OnCreated

		private void OnCreated()
		{
		}

		#endregion

		#region Constructors

		public ParserUserDefinedValue() : base()
		{
			
			// OnCreated is an empty hook invoked after the base constructor.
			OnCreated();
		}

		#endregion

		#region Columns

		public LWColumn ColumnFormID { get; private set; }
		public LWColumn ColumnItemID { get; private set; }
		public LWColumn ColumnColumnID { get; private set; }
		public LWColumn ColumnActionType { get; private set; }
		public LWColumn ColumnQueryID { get; private set; }
		public LWColumn ColumnIsRefresh { get; private set; }
		public LWColumn ColumnFieldID { get; private set; }
		public LWColumn ColumnIsForceRefresh { get; private set; }
		public LWColumn ColumnIsByField { get; private set; }

		#endregion

		#region InitializeTable

		protected override void InitializeTable()
		{
			// CSHS is flagged LWTableAttribute.System, so it is a built-in table rather than a
			// user-defined @ table.
			Table = new LWTable("CSHS", LWResource.UserDefinedValue, LWTableAttribute.System, "");
		}

		#endregion

		#region InitializeColumns

		protected override void InitializeColumns()
		{
			ColumnFormID = new LWColumn("FormID", LWResource.UserDefinedValue__FormID, LWColumnAttribute.System, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);

			ColumnItemID = new LWColumn("ItemID", LWResource.UserDefinedValue__ItemID, LWColumnAttribute.System, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);

			ColumnColumnID = new LWColumn("ColID", LWResource.UserDefinedValue__ColumnID, LWColumnAttribute.System, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);

			// The codes 1 and 2 declared here are the same two codes VVActionTypeToEnum and
			// VVActionTypeToInt16 translate. Adding a valid value here without a matching case
			// there makes VVActionTypeToEnum throw on any row that holds it.
			List<LWValidValue> validValuesActionType = new List<LWValidValue>(new LWValidValue[]
			{
				new LWValidValue((short) 1, LWResource.UserDefinedValue__ActionType__ValidValues),
				new LWValidValue((short) 2, LWResource.UserDefinedValue__ActionType__Query)
			});
			// ActionT, QueryId, Refresh, FieldID, FrceRfrsh and ByField pass true as the seventh
			// argument, and GetDTO reads exactly these with Null variants. FormID, ItemID and
			// ColID pass false and use GetString.
			ColumnActionType = new LWColumn("ActionT", LWResource.UserDefinedValue__ActionType, LWColumnAttribute.System, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, validValuesActionType, null, null);

			// QueryId is numeric with size 11 and is read as a nullable int. ActionT, with size 6,
			// is read as a nullable short.
			ColumnQueryID = new LWColumn("QueryId", LWResource.UserDefinedValue__QueryID, LWColumnAttribute.System, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);

			// Refresh, FrceRfrsh and ByField each declare N and Y as their valid values and are
			// loaded through GetBoolNull.
			ColumnIsRefresh = new LWColumn("Refresh", LWResource.UserDefinedValue__IsRefresh, LWColumnAttribute.System, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, new List<LWValidValue>(new LWValidValue[]
			{
				new LWValidValue("N", LWResource._No),
				new LWValidValue("Y", LWResource._Yes)
			}), null, null);

			ColumnFieldID = new LWColumn("FieldID", LWResource.UserDefinedValue__FieldID, LWColumnAttribute.System, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);

			ColumnIsForceRefresh = new LWColumn("FrceRfrsh", LWResource.UserDefinedValue__IsForceRefresh, LWColumnAttribute.System, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, new List<LWValidValue>(new LWValidValue[]
			{
				new LWValidValue("N", LWResource._No),
				new LWValidValue("Y", LWResource._Yes)
			}), null, null);

			ColumnIsByField = new LWColumn("ByField", LWResource.UserDefinedValue__IsByField, LWColumnAttribute.System, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, new List<LWValidValue>(new LWValidValue[]
			{
				new LWValidValue("N", LWResource._No),
				new LWValidValue("Y", LWResource._Yes)
			}), null, null);

			Columns = new LWColumn[]
			{
				ColumnFormID,
				
				ColumnItemID,
				
				ColumnColumnID,
				
				ColumnActionType,
				
				ColumnQueryID,
				
				ColumnIsRefresh,
				
				ColumnFieldID,
				
				ColumnIsForceRefresh,
				
				ColumnIsByField
			};
		}

		#endregion

		#region ColumnOrdinals

		public class ColumnOrdinals : LWColumnOrdinals
		{
			public int FormID { get; set; }
			public int ItemID { get; set; }
			public int ColumnID { get; set; }
			public int ActionType { get; set; }
			public int QueryID { get; set; }
			public int IsRefresh { get; set; }
			public int FieldID { get; set; }
			public int IsForceRefresh { get; set; }
			public int IsByField { get; set; }

			public ColumnOrdinals(int columnCount) : base(columnCount) { }
		}

		#endregion

		#region GetColumnOrdinals

		/// <summary>
		/// This reads each Column property's Name, so InitializeColumns must already have run. One
		/// call covers every row of a reader with this layout. SetDTOField records all nine mapped
		/// ordinals for GetDTO's leftover-column check.
		/// </summary>
		public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
		{
			ParserUserDefinedValue.ColumnOrdinals ordinals = new ParserUserDefinedValue.ColumnOrdinals(reader.FieldCount);

			ordinals.FormID = reader.GetOrdinal(ColumnFormID.Name);
			ordinals.SetDTOField(ordinals.FormID);

			ordinals.ItemID = reader.GetOrdinal(ColumnItemID.Name);
			ordinals.SetDTOField(ordinals.ItemID);

			ordinals.ColumnID = reader.GetOrdinal(ColumnColumnID.Name);
			ordinals.SetDTOField(ordinals.ColumnID);

			ordinals.ActionType = reader.GetOrdinal(ColumnActionType.Name);
			ordinals.SetDTOField(ordinals.ActionType);

			ordinals.QueryID = reader.GetOrdinal(ColumnQueryID.Name);
			ordinals.SetDTOField(ordinals.QueryID);

			ordinals.IsRefresh = reader.GetOrdinal(ColumnIsRefresh.Name);
			ordinals.SetDTOField(ordinals.IsRefresh);

			ordinals.FieldID = reader.GetOrdinal(ColumnFieldID.Name);
			ordinals.SetDTOField(ordinals.FieldID);

			ordinals.IsForceRefresh = reader.GetOrdinal(ColumnIsForceRefresh.Name);
			ordinals.SetDTOField(ordinals.IsForceRefresh);

			ordinals.IsByField = reader.GetOrdinal(ColumnIsByField.Name);
			ordinals.SetDTOField(ordinals.IsByField);

			return ordinals;
		}

		#endregion

		#region GetDTO

		public override DTOUserDefinedValue GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
		{
			DTOUserDefinedValue dto = new DTOUserDefinedValue();

			// The as cast yields null unless ordinals was built by this class's GetColumnOrdinals.
			// In that case, the FormID check below throws NullReferenceException.
			ParserUserDefinedValue.ColumnOrdinals ordinalsTable = ordinals as ParserUserDefinedValue.ColumnOrdinals;

			// A property is set only when its ordinal is non-negative, and keeps the DTO's initial
			// value otherwise.
			if (ordinalsTable.FormID >= 0)
				dto.FormID = GetString(reader, ordinalsTable.FormID);
			if (ordinalsTable.ItemID >= 0)
				dto.ItemID = GetString(reader, ordinalsTable.ItemID);
			if (ordinalsTable.ColumnID >= 0)
				dto.ColumnID = GetString(reader, ordinalsTable.ColumnID);
			// ActionT passes through GetInt16Null and then VVActionTypeToEnum. A null cell gives a
			// null ActionType, while a code other than 1 or 2 throws and aborts the whole row.
			if (ordinalsTable.ActionType >= 0)
				dto.ActionType = VVActionTypeToEnum(GetInt16Null(reader, ordinalsTable.ActionType));
			if (ordinalsTable.QueryID >= 0)
				dto.QueryID = GetIntNull(reader, ordinalsTable.QueryID);
			if (ordinalsTable.IsRefresh >= 0)
				dto.IsRefresh = GetBoolNull(reader, ordinalsTable.IsRefresh);
			if (ordinalsTable.FieldID >= 0)
				dto.FieldID = GetStringNull(reader, ordinalsTable.FieldID);
			if (ordinalsTable.IsForceRefresh >= 0)
				dto.IsForceRefresh = GetBoolNull(reader, ordinalsTable.IsForceRefresh);
			if (ordinalsTable.IsByField >= 0)
				dto.IsByField = GetBoolNull(reader, ordinalsTable.IsByField);

			// Any reader column without a DTOFields flag goes into UserFields, keyed by its reader
			// column name, with the value from GetValueNull.
			for (int i = 0; i < reader.FieldCount; ++i)
			{
				if (!ordinalsTable.DTOFields[i])
				{
					dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
				}
			}

			// Placed after every assignment, so the loaded DTO is marked as existing and starts
			// with its dirty state cleared.
			dto.IsNew = false;
			dto.ResetDirtyFields();

			return dto;
		}

		#endregion

		#region GetParametersForInsert

		public override LWParameterCollection GetParametersForInsert(DTOUserDefinedValue dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();

			return parameters;
		}

		#endregion

		#region GetParametersForUpdate

		public override LWParameterCollection GetParametersForUpdate(DTOUserDefinedValue dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();

			return parameters;
		}

		#endregion

		#region EnumConverter

		/// <summary>
		/// Maps a nullable short ActionT code to the enum: null gives null, 1 gives ValidValues and
		/// 2 gives Query. Any other code, for example 3, throws an Exception with the message
		/// "Invalid value: 3".
		/// </summary>
		public DTOUserDefinedValue.VVActionType? VVActionTypeToEnum(short? value)
		{
			if (!value.HasValue)
				return null;

			switch (value)
			{
				case 1: return DTOUserDefinedValue.VVActionType.ValidValues;
				case 2: return DTOUserDefinedValue.VVActionType.Query;
			}

			throw new Exception("Invalid value: " + value);
		}

		/// <summary>
		/// This is the inverse of VVActionTypeToEnum: null gives null, ValidValues gives 1 and
		/// Query gives 2, so converting 2 to Query and back yields 2. An enum value without a case
		/// here throws.
		/// </summary>
		public short? VVActionTypeToInt16(DTOUserDefinedValue.VVActionType? value)
		{
			if (!value.HasValue)
				return null;

			switch (value)
			{
				case DTOUserDefinedValue.VVActionType.ValidValues: return 1;
				case DTOUserDefinedValue.VVActionType.Query: return 2;
			}

			throw new Exception("Invalid value: " + value.ToString());
		}

		#endregion
	}
}
