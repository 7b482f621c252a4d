/*
 * Reads rows of the "OBCD" table into DTOBarCodeMasterData objects. InitializeTable and
 * InitializeColumns set up the table and its seven columns, and the Columns array collects them.
 * GetColumnOrdinals resolves each column name against a reader once. GetDTO then reuses those
 * ordinals for every row: it fills the typed fields and copies any other reader column into
 * UserFields by name. The insert and update parameter builders both return empty collections.
 */
using System;
using System.Data;
using FennoVia;
using SAPbobsCOM;

using ValdeNia.DataObjects;


namespace ValdeNia.Parsers
{
	public class ParserBarCodeMasterData : LWParser<DTOBarCodeMasterData>
	{
		/// <summary>
		/// Empty hook that the constructor calls after the base constructor has run.
		/// </summary>
		private void OnCreated()
		{
		}
		
		public ParserBarCodeMasterData() : base()
		{
			OnCreated();
		}

		public LWColumn ColumnBarCodeAbsEntry { get; private set; }
		public LWColumn ColumnBarCodeCode { get; private set; }
		public LWColumn ColumnBarCodeName { get; private set; }
		public LWColumn ColumnItemNo { get; private set; }
		public LWColumn ColumnUoMAbsEntry { get; private set; }
		public LWColumn ColumnDateOfUpdate { get; private set; }
		public LWColumn ColumnCreationDate { get; private set; }


		protected override void InitializeTable()
		{
			this.Table = new LWTable("OBCD", DB.BarCodeMasterData, LWTableAttribute.None, "");
		}
		
		protected override void InitializeColumns()
		{
			// In each column below, the seventh argument is true exactly where GetDTO reads the
			// value with a ...Null accessor (BcdName, UpdateDate, CreateDate). Keep the two in
			// step when adding or changing a column.
			this.ColumnBarCodeAbsEntry = new LWColumn("BcdEntry", DB.BarCodeMasterData__BarCodeAbsEntry, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, true, null, null, null, null);
			this.ColumnBarCodeCode = new LWColumn("BcdCode", DB.BarCodeMasterData__BarCodeCode, LWColumnAttribute.None, 254, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);
			this.ColumnBarCodeName = new LWColumn("BcdName", DB.BarCodeMasterData__BarCodeName, LWColumnAttribute.None, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnItemNo = new LWColumn("ItemCode", DB.BarCodeMasterData__ItemNo, LWColumnAttribute.None, 50, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);
			this.ColumnUoMAbsEntry = new LWColumn("UomEntry", DB.BarCodeMasterData__UoMAbsEntry, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, false, null, null, null, null);
			this.ColumnDateOfUpdate = new LWColumn("UpdateDate", DB.BarCodeMasterData__DateOfUpdate, LWColumnAttribute.None, 8, BoFieldTypes.db_Date, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnCreationDate = new LWColumn("CreateDate", DB.BarCodeMasterData__CreationDate, LWColumnAttribute.None, 8, BoFieldTypes.db_Date, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.Columns = new LWColumn[] 
			{
				this.ColumnBarCodeAbsEntry,
				this.ColumnBarCodeCode,
				this.ColumnBarCodeName,
				this.ColumnItemNo,
				this.ColumnUoMAbsEntry,
				this.ColumnDateOfUpdate,
				this.ColumnCreationDate
			};
		}

		/// <summary>
		/// Holds the reader position of each mapped column, so GetDTO does not have to look up
		/// names for every row.
		/// </summary>
		public class ColumnOrdinals : LWColumnOrdinals
		{
			public Int32 BarCodeAbsEntry { get; set; }
			public Int32 BarCodeCode { get; set; }
			public Int32 BarCodeName { get; set; }
			public Int32 ItemNo { get; set; }
			public Int32 UoMAbsEntry { get; set; }
			public Int32 DateOfUpdate { get; set; }
			public Int32 CreationDate { get; set; }

			public ColumnOrdinals(int columnCount) : base(columnCount)
			{
			}
		}

		/// <summary>
		/// Builds ordinals for one reader shape; the result can be reused for every row of that
		/// reader. Each SetDTOField call records a mapped ordinal, so GetDTO's loop can tell mapped
		/// columns from extra ones.
		/// </summary>
		public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
		{
			ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);
			ordinals.BarCodeAbsEntry = reader.GetOrdinal(this.ColumnBarCodeAbsEntry.Name);
			ordinals.SetDTOField(ordinals.BarCodeAbsEntry);
			ordinals.BarCodeCode = reader.GetOrdinal(this.ColumnBarCodeCode.Name);
			ordinals.SetDTOField(ordinals.BarCodeCode);
			ordinals.BarCodeName = reader.GetOrdinal(this.ColumnBarCodeName.Name);
			ordinals.SetDTOField(ordinals.BarCodeName);
			ordinals.ItemNo = reader.GetOrdinal(this.ColumnItemNo.Name);
			ordinals.SetDTOField(ordinals.ItemNo);
			ordinals.UoMAbsEntry = reader.GetOrdinal(this.ColumnUoMAbsEntry.Name);
			ordinals.SetDTOField(ordinals.UoMAbsEntry);
			ordinals.DateOfUpdate = reader.GetOrdinal(this.ColumnDateOfUpdate.Name);
			ordinals.SetDTOField(ordinals.DateOfUpdate);
			ordinals.CreationDate = reader.GetOrdinal(this.ColumnCreationDate.Name);
			ordinals.SetDTOField(ordinals.CreationDate);
			return ordinals;
		}

		/// <summary>
		/// Expects ordinals produced by this parser's GetColumnOrdinals. With any other
		/// LWColumnOrdinals type, the as-cast yields null and the first field access throws.
		/// </summary>
		public override DTOBarCodeMasterData GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
		{
			DTOBarCodeMasterData dto = new DTOBarCodeMasterData();
			ColumnOrdinals o = ordinals as ColumnOrdinals;
			// A field is copied only when its ordinal is non-negative; otherwise the DTO keeps its
			// default value.
			if (o.BarCodeAbsEntry >= 0) dto.BarCodeAbsEntry = base.GetInt(reader, o.BarCodeAbsEntry);
			if (o.BarCodeCode >= 0) dto.BarCodeCode = base.GetString(reader, o.BarCodeCode);
			if (o.BarCodeName >= 0) dto.BarCodeName = base.GetStringNull(reader, o.BarCodeName);
			if (o.ItemNo >= 0) dto.ItemNo = base.GetString(reader, o.ItemNo);
			if (o.UoMAbsEntry >= 0) dto.UoMAbsEntry = base.GetInt(reader, o.UoMAbsEntry);
			if (o.DateOfUpdate >= 0) dto.DateOfUpdate = base.GetDateTimeNull(reader, o.DateOfUpdate);
			if (o.CreationDate >= 0) dto.CreationDate = base.GetDateTimeNull(reader, o.CreationDate);
			// Every reader column not flagged in DTOFields goes into UserFields under its column
			// name. For example, with eight reader columns, seven mapped, the one leftover column
			// becomes a single UserFields entry.
			for (int i = 0; i < reader.FieldCount; i++)
			{
				if (! o.DTOFields[i])
				{
					dto.UserFields.Add(reader.GetName(i), base.GetValueNull(reader, i));
				}
			}
			// Runs after all assignments, so the returned DTO counts as existing and starts with
			// no dirty fields, whatever the setters above recorded.
			dto.IsNew = false;
			dto.ResetDirtyFields();
			return dto;
		}

		public override LWParameterCollection GetParametersForInsert(DTOBarCodeMasterData dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();
			return parameters;
		}

		public override LWParameterCollection GetParametersForUpdate(DTOBarCodeMasterData dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();
			return parameters;
		}
	}
}
