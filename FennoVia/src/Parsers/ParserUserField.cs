/*
 * Reads rows of the SAP Business One system table CUFD into DTOUserField objects, one per user
 * field, with its table, numeric field id, alias and description. InitializeColumns must fill the
 * Column properties before GetColumnOrdinals resolves their reader positions. GetDTO then uses
 * those positions for each row and moves unmapped columns into UserFields. Both parameter builders
 * return empty collections.
 */
using System.Data;

using SAPbobsCOM;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
	public class ParserUserField : LWParser<DTOUserField>
	{
		#region OnCreated

		private void OnCreated()
		{
		}

		#endregion

		#region Constructors

		public ParserUserField() : base()
		{
			
			// OnCreated is empty and runs after the base constructor.
			OnCreated();
		}

		#endregion

		#region Columns

		public LWColumn ColumnTable { get; private set; }
		public LWColumn ColumnField { get; private set; }
		public LWColumn ColumnTitle { get; private set; }
		public LWColumn ColumnDescription { get; private set; }

		#endregion

		#region InitializeTable

		protected override void InitializeTable()
		{
			Table = new LWTable("CUFD", LWResource.UserField, LWTableAttribute.System, "System");
		}

		#endregion

		#region InitializeColumns

		protected override void InitializeColumns()
		{
			// TableID and FieldID are the two columns passing true as the eighth argument.
			ColumnTable = new LWColumn("TableID", LWResource.UserField__Table, LWColumnAttribute.System, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true, null, null, null, null);

			// FieldID is numeric with size 6 and is read with GetInt16, so Field is a non-nullable
			// short.
			ColumnField = new LWColumn("FieldID", LWResource.UserField__Field, LWColumnAttribute.System, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, true, null, null, null, null);

			ColumnTitle = new LWColumn("AliasID", LWResource.UserField__Title, LWColumnAttribute.System, 18, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);

			// Descr is the only column passing true as the seventh argument, and the only one
			// GetDTO reads with GetStringNull.
			ColumnDescription = new LWColumn("Descr", LWResource.UserField__Description, LWColumnAttribute.System, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);

			Columns = new LWColumn[]
			{
				ColumnTable,
				
				ColumnField,
				
				ColumnTitle,
				
				ColumnDescription
			};
		}

		#endregion

		#region ColumnOrdinals

		public class ColumnOrdinals : LWColumnOrdinals
		{
			public int Table { get; set; }
			public int Field { get; set; }
			public int Title { get; set; }
			public int Description { get; set; }

			public ColumnOrdinals(int columnCount) : base(columnCount) { }
		}

		#endregion

		#region GetColumnOrdinals

		/// <summary>
		/// Requires InitializeColumns to have run, since each Column property's Name is read here.
		/// The result fits every row of the reader, and SetDTOField flags all four mapped
		/// positions.
		/// </summary>
		public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
		{
			ParserUserField.ColumnOrdinals ordinals = new ParserUserField.ColumnOrdinals(reader.FieldCount);

			ordinals.Table = reader.GetOrdinal(ColumnTable.Name);
			ordinals.SetDTOField(ordinals.Table);

			ordinals.Field = reader.GetOrdinal(ColumnField.Name);
			ordinals.SetDTOField(ordinals.Field);

			ordinals.Title = reader.GetOrdinal(ColumnTitle.Name);
			ordinals.SetDTOField(ordinals.Title);

			ordinals.Description = reader.GetOrdinal(ColumnDescription.Name);
			ordinals.SetDTOField(ordinals.Description);

			return ordinals;
		}

		#endregion

		#region GetDTO

		public override DTOUserField GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
		{
			DTOUserField dto = new DTOUserField();

			// ordinals must be this class's own ColumnOrdinals. Otherwise the as cast returns
			// null, and the Table check below throws NullReferenceException.
			ParserUserField.ColumnOrdinals ordinalsTable = ordinals as ParserUserField.ColumnOrdinals;

			// Each property is filled only for a non-negative ordinal.
			if (ordinalsTable.Table >= 0)
				dto.Table = GetString(reader, ordinalsTable.Table);
			if (ordinalsTable.Field >= 0)
				dto.Field = GetInt16(reader, ordinalsTable.Field);
			if (ordinalsTable.Title >= 0)
				dto.Title = GetString(reader, ordinalsTable.Title);
			if (ordinalsTable.Description >= 0)
				dto.Description = GetStringNull(reader, ordinalsTable.Description);

			// Columns not flagged in DTOFields are copied into UserFields under the reader's
			// column name, using GetValueNull.
			for (int i = 0; i < reader.FieldCount; ++i)
			{
				if (!ordinalsTable.DTOFields[i])
				{
					dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
				}
			}

			// This runs after all assignments, so the DTO is marked as existing and any dirty
			// state from loading is cleared.
			dto.IsNew = false;
			dto.ResetDirtyFields();

			return dto;
		}

		#endregion

		#region GetParametersForInsert

		public override LWParameterCollection GetParametersForInsert(DTOUserField dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();

			return parameters;
		}

		#endregion

		#region GetParametersForUpdate

		public override LWParameterCollection GetParametersForUpdate(DTOUserField dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();

			return parameters;
		}

		#endregion
	}
}
