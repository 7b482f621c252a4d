/*
 * Maps rows of the SAP Business One user table @BXPUPDSCRPT to DTOUpgradeScript objects holding a
 * script's name, hash and module, and builds parameters for writing them back. InitializeColumns
 * must set the Column properties before GetColumnOrdinals looks up their positions in a reader.
 * GetDTO then converts each row using those positions and collects unmapped columns in UserFields.
 * Inserts carry all five columns, while updates carry only dirty ones.
 */
using System.Data;

using SAPbobsCOM;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
	public class ParserUpgradeScript : LWParser<DTOUpgradeScript>
	{
		#region OnCreated

		private void OnCreated()
		{
		}

		#endregion

		#region Constructors

		public ParserUpgradeScript() : base()
		{
			
			// OnCreated is empty and is called once the base constructor has completed.
			OnCreated();
		}

		#endregion

		#region Columns

		public LWColumn ColumnCode { get; private set; }
		public LWColumn ColumnName { get; private set; }
		public LWColumn ColumnScriptName { get; private set; }
		public LWColumn ColumnScriptHash { get; private set; }
		public LWColumn ColumnModule { get; private set; }

		#endregion

		#region InitializeTable

		protected override void InitializeTable()
		{
			// The leading @ and LWTableAttribute.User identify an SAP Business One user-defined
			// table.
			Table = new LWTable("@BXPUPDSCRPT", LWResource.UpgradeScript, LWTableAttribute.User, "");
		}

		#endregion

		#region InitializeColumns

		protected override void InitializeColumns()
		{
			// All five columns pass false as the seventh argument, and GetDTO reads every one of
			// them with plain GetString, never a Null variant. Code alone passes true as the
			// eighth argument, and it is the column left out of GetParametersForUpdate.
			ColumnCode = new LWColumn("Code", LWResource.UpgradeScript__Code, LWColumnAttribute.System, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true, null, null, null, null);

			ColumnName = new LWColumn("Name", LWResource.UpgradeScript__Name, LWColumnAttribute.System, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);

			ColumnScriptName = new LWColumn("U_ScrptNm", LWResource.UpgradeScript__ScriptName, LWColumnAttribute.User, 254, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);

			ColumnScriptHash = new LWColumn("U_Hash", LWResource.UpgradeScript__ScriptHash, LWColumnAttribute.User, 32, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);

			ColumnModule = new LWColumn("U_Module", LWResource.UpgradeScript__Module, LWColumnAttribute.User, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);

			Columns = new LWColumn[]
			{
				ColumnCode,
				
				ColumnName,
				
				ColumnScriptName,
				
				ColumnScriptHash,
				
				ColumnModule
			};
		}

		#endregion

		#region ColumnOrdinals

		public class ColumnOrdinals : LWColumnOrdinals
		{
			public int Code { get; set; }
			public int Name { get; set; }
			public int ScriptName { get; set; }
			public int ScriptHash { get; set; }
			public int Module { get; set; }

			public ColumnOrdinals(int columnCount) : base(columnCount) { }
		}

		#endregion

		#region GetColumnOrdinals

		/// <summary>
		/// This depends on InitializeColumns having run, since it reads each Column property's
		/// Name. It is computed once per reader layout and can be reused for all its rows.
		/// SetDTOField records each mapped ordinal so GetDTO can tell mapped columns from extra
		/// ones.
		/// </summary>
		public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
		{
			ParserUpgradeScript.ColumnOrdinals ordinals = new ParserUpgradeScript.ColumnOrdinals(reader.FieldCount);

			ordinals.Code = reader.GetOrdinal(ColumnCode.Name);
			ordinals.SetDTOField(ordinals.Code);

			ordinals.Name = reader.GetOrdinal(ColumnName.Name);
			ordinals.SetDTOField(ordinals.Name);

			ordinals.ScriptName = reader.GetOrdinal(ColumnScriptName.Name);
			ordinals.SetDTOField(ordinals.ScriptName);

			ordinals.ScriptHash = reader.GetOrdinal(ColumnScriptHash.Name);
			ordinals.SetDTOField(ordinals.ScriptHash);

			ordinals.Module = reader.GetOrdinal(ColumnModule.Name);
			ordinals.SetDTOField(ordinals.Module);

			return ordinals;
		}

		#endregion

		#region GetDTO

		public override DTOUpgradeScript GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
		{
			DTOUpgradeScript dto = new DTOUpgradeScript();

			// Only an object built by this class's GetColumnOrdinals works here. Any other
			// LWColumnOrdinals makes the as cast return null, and reading ordinalsTable.Code then
			// throws NullReferenceException.
			ParserUpgradeScript.ColumnOrdinals ordinalsTable = ordinals as ParserUpgradeScript.ColumnOrdinals;

			// Each property is read only when its ordinal is non-negative; otherwise the DTO keeps
			// its initial value.
			if (ordinalsTable.Code >= 0)
				dto.Code = GetString(reader, ordinalsTable.Code);
			if (ordinalsTable.Name >= 0)
				dto.Name = GetString(reader, ordinalsTable.Name);
			if (ordinalsTable.ScriptName >= 0)
				dto.ScriptName = GetString(reader, ordinalsTable.ScriptName);
			if (ordinalsTable.ScriptHash >= 0)
				dto.ScriptHash = GetString(reader, ordinalsTable.ScriptHash);
			if (ordinalsTable.Module >= 0)
				dto.Module = GetString(reader, ordinalsTable.Module);

			// Reader columns not flagged in DTOFields are stored in UserFields under their reader
			// column name, with the value from GetValueNull.
			for (int i = 0; i < reader.FieldCount; ++i)
			{
				if (!ordinalsTable.DTOFields[i])
				{
					dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
				}
			}

			// This follows every assignment, so the new DTO counts as existing and whatever dirty
			// state the setters set is cleared before the caller edits it.
			dto.IsNew = false;
			dto.ResetDirtyFields();

			return dto;
		}

		#endregion

		#region GetParametersForInsert

		public override LWParameterCollection GetParametersForInsert(DTOUpgradeScript dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();

			// Insert always includes all five columns, in the same order as Columns.
			parameters.Add(new LWParameter(ColumnCode, dto.Code));
			parameters.Add(new LWParameter(ColumnName, dto.Name));
			parameters.Add(new LWParameter(ColumnScriptName, dto.ScriptName));
			parameters.Add(new LWParameter(ColumnScriptHash, dto.ScriptHash));
			parameters.Add(new LWParameter(ColumnModule, dto.Module));

			return parameters;
		}

		#endregion

		#region GetParametersForUpdate

		public override LWParameterCollection GetParametersForUpdate(DTOUpgradeScript dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();

			// Code is never sent on update, even when changed. If nothing is dirty, the returned
			// collection is empty.
			if (dto.DirtyFields.Name)
				parameters.Add(new LWParameter(ColumnName, dto.Name));
			if (dto.DirtyFields.ScriptName)
				parameters.Add(new LWParameter(ColumnScriptName, dto.ScriptName));
			if (dto.DirtyFields.ScriptHash)
				parameters.Add(new LWParameter(ColumnScriptHash, dto.ScriptHash));
			if (dto.DirtyFields.Module)
				parameters.Add(new LWParameter(ColumnModule, dto.Module));

			return parameters;
		}

		#endregion
	}
}
