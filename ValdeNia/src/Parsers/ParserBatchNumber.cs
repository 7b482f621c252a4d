/*
 * Reads rows of the "OIBT" table into DTOBatchNumber objects and converts the Status column
 * between its stored codes and the DTOBatchNumber.VVStatus enum. The table and fifteen column
 * definitions are built in InitializeTable and InitializeColumns. Status also carries a list of
 * valid values. GetColumnOrdinals resolves the column positions once per reader. GetDTO uses those
 * positions for each row: it fills the typed fields, sends Status through VVStatusToEnum, and puts
 * every other reader column into UserFields. VVStatusToString performs the reverse mapping. The
 * insert and update parameter builders return empty collections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FennoVia;
using SAPbobsCOM;

using ValdeNia.DataObjects;


namespace ValdeNia.Parsers
{
	public class ParserBatchNumber : LWParser<DTOBatchNumber>
	{
		/// <summary>
		/// Empty hook that the constructor calls after the base constructor has run.
		/// </summary>
		private void OnCreated()
		{
		}
		
		public ParserBatchNumber() : base()
		{
			OnCreated();
		}

		public LWColumn ColumnBatchNumber { get; private set; }
		public LWColumn ColumnBatchAttribute2 { get; private set; }
		public LWColumn ColumnItemCode { get; private set; }
		public LWColumn ColumnItemDescription { get; private set; }
		public LWColumn ColumnLocation { get; private set; }
		public LWColumn ColumnBatchAttribute1 { get; private set; }
		public LWColumn ColumnWarehouseCode { get; private set; }
		public LWColumn ColumnExpirationDate { get; private set; }
		public LWColumn ColumnAdmissionDate { get; private set; }
		public LWColumn ColumnManufacturingDate { get; private set; }
		public LWColumn ColumnDefined { get; private set; }
		public LWColumn ColumnOrdered { get; private set; }
		public LWColumn ColumnQuantity { get; private set; }
		public LWColumn ColumnSystemNumber { get; private set; }
		public LWColumn ColumnStatus { get; private set; }


		protected override void InitializeTable()
		{
			this.Table = new LWTable("OIBT", DB.BatchNumber, LWTableAttribute.None, "");
		}
		
		protected override void InitializeColumns()
		{
			// The seventh constructor argument is true exactly where GetDTO uses a ...Null
			// accessor. It is false for ItemCode, OnOrder and SysNumber, which are read with
			// GetString, GetDecimal and GetInt. Keep both places consistent when editing a column.
			this.ColumnBatchNumber = new LWColumn("BatchNum", DB.BatchNumber__BatchNumber, LWColumnAttribute.None, 36, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnBatchAttribute2 = new LWColumn("IntrSerial", DB.BatchNumber__BatchAttribute2, LWColumnAttribute.None, 36, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnItemCode = new LWColumn("ItemCode", DB.BatchNumber__ItemCode, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);
			this.ColumnItemDescription = new LWColumn("ItemName", DB.BatchNumber__ItemDescription, LWColumnAttribute.None, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnLocation = new LWColumn("Located", DB.BatchNumber__Location, LWColumnAttribute.None, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnBatchAttribute1 = new LWColumn("SuppSerial", DB.BatchNumber__BatchAttribute1, LWColumnAttribute.None, 36, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnWarehouseCode = new LWColumn("WhsCode", DB.BatchNumber__WarehouseCode, LWColumnAttribute.None, 8, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnExpirationDate = new LWColumn("ExpDate", DB.BatchNumber__ExpirationDate, LWColumnAttribute.None, 8, BoFieldTypes.db_Date, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnAdmissionDate = new LWColumn("InDate", DB.BatchNumber__AdmissionDate, LWColumnAttribute.None, 8, BoFieldTypes.db_Date, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnManufacturingDate = new LWColumn("PrdDate", DB.BatchNumber__ManufacturingDate, LWColumnAttribute.None, 8, BoFieldTypes.db_Date, BoFldSubTypes.st_None, true, false, null, null, null, null);
			// The "IsCommited" column is stored in the Defined property, and "OnOrder" in Ordered.
			// DTO names do not follow the column names here, so look at the pairing in each line.
			this.ColumnDefined = new LWColumn("IsCommited", DB.BatchNumber__Defined, LWColumnAttribute.None, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnOrdered = new LWColumn("OnOrder", DB.BatchNumber__Ordered, LWColumnAttribute.None, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_None, false, false, null, null, null, null);
			this.ColumnQuantity = new LWColumn("Quantity", DB.BatchNumber__Quantity, LWColumnAttribute.None, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_None, true, false, null, null, null, null);
			this.ColumnSystemNumber = new LWColumn("SysNumber", DB.BatchNumber__SystemNumber, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, false, null, null, null, null);
			// The codes "0", "1" and "2" must match the cases in VVStatusToEnum and
			// VVStatusToString. Adding a status code means changing all three places.
			List<LWValidValue> validValuesStatus = new List<LWValidValue>(new LWValidValue[] {
				new LWValidValue("0", DB.BatchNumber__Status__Released),
				new LWValidValue("1", DB.BatchNumber__Status__NotAccessible),
				new LWValidValue("2", DB.BatchNumber__Status__Locked)});
			// Status is the only column here that receives a valid-values list; every other column
			// passes null in that position.
			this.ColumnStatus = new LWColumn("Status", DB.BatchNumber__Status, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, validValuesStatus, null, null);
			this.Columns = new LWColumn[] 
			{
				this.ColumnBatchNumber,
				this.ColumnBatchAttribute2,
				this.ColumnItemCode,
				this.ColumnItemDescription,
				this.ColumnLocation,
				this.ColumnBatchAttribute1,
				this.ColumnWarehouseCode,
				this.ColumnExpirationDate,
				this.ColumnAdmissionDate,
				this.ColumnManufacturingDate,
				this.ColumnDefined,
				this.ColumnOrdered,
				this.ColumnQuantity,
				this.ColumnSystemNumber,
				this.ColumnStatus
			};
		}

		/// <summary>
		/// Keeps one reader ordinal per mapped column, so the lookup by name runs once per reader
		/// instead of once per row.
		/// </summary>
		public class ColumnOrdinals : LWColumnOrdinals
		{
			public Int32 BatchNumber { get; set; }
			public Int32 BatchAttribute2 { get; set; }
			public Int32 ItemCode { get; set; }
			public Int32 ItemDescription { get; set; }
			public Int32 Location { get; set; }
			public Int32 BatchAttribute1 { get; set; }
			public Int32 WarehouseCode { get; set; }
			public Int32 ExpirationDate { get; set; }
			public Int32 AdmissionDate { get; set; }
			public Int32 ManufacturingDate { get; set; }
			public Int32 Defined { get; set; }
			public Int32 Ordered { get; set; }
			public Int32 Quantity { get; set; }
			public Int32 SystemNumber { get; set; }
			public Int32 Status { get; set; }

			public ColumnOrdinals(int columnCount) : base(columnCount)
			{
			}
		}

		/// <summary>
		/// Resolves each column name through reader.GetOrdinal and records the result with
		/// SetDTOField. The DTOFields flags are sized from reader.FieldCount, so they line up with
		/// the loop in GetDTO.
		/// </summary>
		public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
		{
			ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);
			ordinals.BatchNumber = reader.GetOrdinal(this.ColumnBatchNumber.Name);
			ordinals.SetDTOField(ordinals.BatchNumber);
			ordinals.BatchAttribute2 = reader.GetOrdinal(this.ColumnBatchAttribute2.Name);
			ordinals.SetDTOField(ordinals.BatchAttribute2);
			ordinals.ItemCode = reader.GetOrdinal(this.ColumnItemCode.Name);
			ordinals.SetDTOField(ordinals.ItemCode);
			ordinals.ItemDescription = reader.GetOrdinal(this.ColumnItemDescription.Name);
			ordinals.SetDTOField(ordinals.ItemDescription);
			ordinals.Location = reader.GetOrdinal(this.ColumnLocation.Name);
			ordinals.SetDTOField(ordinals.Location);
			ordinals.BatchAttribute1 = reader.GetOrdinal(this.ColumnBatchAttribute1.Name);
			ordinals.SetDTOField(ordinals.BatchAttribute1);
			ordinals.WarehouseCode = reader.GetOrdinal(this.ColumnWarehouseCode.Name);
			ordinals.SetDTOField(ordinals.WarehouseCode);
			ordinals.ExpirationDate = reader.GetOrdinal(this.ColumnExpirationDate.Name);
			ordinals.SetDTOField(ordinals.ExpirationDate);
			ordinals.AdmissionDate = reader.GetOrdinal(this.ColumnAdmissionDate.Name);
			ordinals.SetDTOField(ordinals.AdmissionDate);
			ordinals.ManufacturingDate = reader.GetOrdinal(this.ColumnManufacturingDate.Name);
			ordinals.SetDTOField(ordinals.ManufacturingDate);
			ordinals.Defined = reader.GetOrdinal(this.ColumnDefined.Name);
			ordinals.SetDTOField(ordinals.Defined);
			ordinals.Ordered = reader.GetOrdinal(this.ColumnOrdered.Name);
			ordinals.SetDTOField(ordinals.Ordered);
			ordinals.Quantity = reader.GetOrdinal(this.ColumnQuantity.Name);
			ordinals.SetDTOField(ordinals.Quantity);
			ordinals.SystemNumber = reader.GetOrdinal(this.ColumnSystemNumber.Name);
			ordinals.SetDTOField(ordinals.SystemNumber);
			ordinals.Status = reader.GetOrdinal(this.ColumnStatus.Name);
			ordinals.SetDTOField(ordinals.Status);
			return ordinals;
		}

		/// <summary>
		/// The ordinals must come from this class's GetColumnOrdinals. Otherwise the as-cast
		/// returns null and reading o.BatchNumber throws.
		/// </summary>
		public override DTOBatchNumber GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
		{
			DTOBatchNumber dto = new DTOBatchNumber();
			ColumnOrdinals o = ordinals as ColumnOrdinals;
			// A property is assigned only when its ordinal is non-negative; if not, it keeps the
			// default value set by the DTOBatchNumber constructor.
			if (o.BatchNumber >= 0) dto.BatchNumber = base.GetStringNull(reader, o.BatchNumber);
			if (o.BatchAttribute2 >= 0) dto.BatchAttribute2 = base.GetStringNull(reader, o.BatchAttribute2);
			if (o.ItemCode >= 0) dto.ItemCode = base.GetString(reader, o.ItemCode);
			if (o.ItemDescription >= 0) dto.ItemDescription = base.GetStringNull(reader, o.ItemDescription);
			if (o.Location >= 0) dto.Location = base.GetStringNull(reader, o.Location);
			if (o.BatchAttribute1 >= 0) dto.BatchAttribute1 = base.GetStringNull(reader, o.BatchAttribute1);
			if (o.WarehouseCode >= 0) dto.WarehouseCode = base.GetStringNull(reader, o.WarehouseCode);
			if (o.ExpirationDate >= 0) dto.ExpirationDate = base.GetDateTimeNull(reader, o.ExpirationDate);
			if (o.AdmissionDate >= 0) dto.AdmissionDate = base.GetDateTimeNull(reader, o.AdmissionDate);
			if (o.ManufacturingDate >= 0) dto.ManufacturingDate = base.GetDateTimeNull(reader, o.ManufacturingDate);
			// Defined and Quantity are read as nullable decimals, but Ordered uses GetDecimal, as
			// its column definition allows no null.
			if (o.Defined >= 0) dto.Defined = base.GetDecimalNull(reader, o.Defined);
			if (o.Ordered >= 0) dto.Ordered = base.GetDecimal(reader, o.Ordered);
			if (o.Quantity >= 0) dto.Quantity = base.GetDecimalNull(reader, o.Quantity);
			if (o.SystemNumber >= 0) dto.SystemNumber = base.GetInt(reader, o.SystemNumber);
			// The stored code is read as a nullable string and converted. For example, "2" becomes
			// VVStatus.Locked, and null stays null. A code outside 0–2 makes VVStatusToEnum throw,
			// so the whole row fails to load.
			if (o.Status >= 0) dto.Status = VVStatusToEnum(base.GetStringNull(reader, o.Status));
			// Any column not flagged as mapped, such as an extra column in the query, goes into
			// UserFields keyed by reader.GetName(i).
			for (int i = 0; i < reader.FieldCount; i++)
			{
				if (! o.DTOFields[i])
				{
					dto.UserFields.Add(reader.GetName(i), base.GetValueNull(reader, i));
				}
			}
			// Runs after all assignments, so the DTO is returned as existing and with no dirty
			// fields.
			dto.IsNew = false;
			dto.ResetDirtyFields();
			return dto;
		}

		public override LWParameterCollection GetParametersForInsert(DTOBatchNumber dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();
			return parameters;
		}

		public override LWParameterCollection GetParametersForUpdate(DTOBatchNumber dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();
			return parameters;
		}
		
		/// <summary>
		/// Converts a stored status code to the enum. Null maps to null, and any unlisted string
		/// throws. For example, "3" gives "Invalid value: 3", and an empty string also throws
		/// because no case matches it.
		/// </summary>
		public Nullable<DTOBatchNumber.VVStatus> VVStatusToEnum(string value)
		{
			switch (value) 
			{
				case null: return null;
				case "0": return DTOBatchNumber.VVStatus.Released;
				case "1": return DTOBatchNumber.VVStatus.NotAccessible;
				case "2": return DTOBatchNumber.VVStatus.Locked;
				default: throw new Exception("Invalid value: " + value);
			}
		}

		/// <summary>
		/// Reverse of VVStatusToEnum: null returns null, and each of the three named members
		/// returns its code. An enum value outside those three, for example one created by casting
		/// an integer, falls to the default case and throws.
		/// </summary>
		public string VVStatusToString(Nullable<DTOBatchNumber.VVStatus> value)
		{
			if (! value.HasValue) return null;
			switch (value) 
			{
				case DTOBatchNumber.VVStatus.Released: return "0";
				case DTOBatchNumber.VVStatus.NotAccessible: return "1";
				case DTOBatchNumber.VVStatus.Locked: return "2";
				default: throw new Exception("Invalid value: " + value.ToString());
			}
		}
		
	}
}
