/*
 * Maps rows of the SAP Business One user table @BXPLICTER to DTOTerminalLicense objects and builds
 * parameter sets for writing them back. InitializeTable and InitializeColumns fill the Table and
 * Column properties. GetColumnOrdinals then resolves each column's position in a reader once, and
 * GetDTO reuses those positions for every row, sending unmapped reader columns to UserFields.
 * GetParametersForInsert sends every mapped column, while GetParametersForUpdate sends only the
 * fields the DTO reports as dirty.
 */
using System.Data;

using SAPbobsCOM;
using FennoVia.DataObjects;

namespace FennoVia.Parsers
{
	public class ParserTerminalLicense : LWParser<DTOTerminalLicense>
	{
		#region OnCreated

		private void OnCreated()
		{
		}

		#endregion

		#region Constructors

		public ParserTerminalLicense() : base()
		{
			
			// OnCreated is an empty private hook that runs after the base constructor has
			// finished.
			OnCreated();
		}

		#endregion

		#region Columns

		public LWColumn ColumnCode { get; private set; }
		public LWColumn ColumnName { get; private set; }
		public LWColumn ColumnComment { get; private set; }
		public LWColumn ColumnIPAddress { get; private set; }
		public LWColumn ColumnLastModif { get; private set; }

		#endregion

		#region InitializeTable

		protected override void InitializeTable()
		{
			// The @ prefix together with LWTableAttribute.User names an SAP Business One
			// user-defined table rather than a system table.
			Table = new LWTable("@BXPLICTER", LWResource.TerminalLicense, LWTableAttribute.User, "");
		}

		#endregion

		#region InitializeColumns

		protected override void InitializeColumns()
		{
			// Code is the only column passing true as the eighth argument, and it is also the one
			// column GetParametersForUpdate never sends. The seventh argument is true for exactly
			// the three U_ columns, which GetDTO reads with GetStringNull. Code and Name pass
			// false and are read with GetString.
			ColumnCode = new LWColumn("Code", LWResource.TerminalLicense__Code, LWColumnAttribute.System, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, true, null, null, null, null);

			ColumnName = new LWColumn("Name", LWResource.TerminalLicense__Name, LWColumnAttribute.System, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, false, false, null, null, null, null);

			ColumnComment = new LWColumn("U_BXPComm", LWResource.TerminalLicense__Comment, LWColumnAttribute.User, 200, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);

			ColumnIPAddress = new LWColumn("U_BXPIPAdd", LWResource.TerminalLicense__IPAddress, LWColumnAttribute.User, 200, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);

			ColumnLastModif = new LWColumn("U_BXPRowVr", LWResource.TerminalLicense__LastModif, LWColumnAttribute.User, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);

			Columns = new LWColumn[]
			{
				ColumnCode,
				
				ColumnName,
				
				ColumnComment,
				
				ColumnIPAddress,
				
				ColumnLastModif
			};
		}

		#endregion

		#region ColumnOrdinals

		public class ColumnOrdinals : LWColumnOrdinals
		{
			public int Code { get; set; }
			public int Name { get; set; }
			public int Comment { get; set; }
			public int IPAddress { get; set; }
			public int LastModif { get; set; }

			public ColumnOrdinals(int columnCount) : base(columnCount) { }
		}

		#endregion

		#region GetColumnOrdinals

		/// <summary>
		/// Must run after InitializeColumns, because it reads each Column property's Name. The
		/// result depends only on the reader's column layout, so one call serves every row of that
		/// reader. Each resolved ordinal is also passed to SetDTOField, and GetDTO checks DTOFields
		/// to decide which reader columns are leftovers.
		/// </summary>
		public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
		{
			ParserTerminalLicense.ColumnOrdinals ordinals = new ParserTerminalLicense.ColumnOrdinals(reader.FieldCount);

			ordinals.Code = reader.GetOrdinal(ColumnCode.Name);
			ordinals.SetDTOField(ordinals.Code);

			ordinals.Name = reader.GetOrdinal(ColumnName.Name);
			ordinals.SetDTOField(ordinals.Name);

			ordinals.Comment = reader.GetOrdinal(ColumnComment.Name);
			ordinals.SetDTOField(ordinals.Comment);

			ordinals.IPAddress = reader.GetOrdinal(ColumnIPAddress.Name);
			ordinals.SetDTOField(ordinals.IPAddress);

			ordinals.LastModif = reader.GetOrdinal(ColumnLastModif.Name);
			ordinals.SetDTOField(ordinals.LastModif);

			return ordinals;
		}

		#endregion

		#region GetDTO

		public override DTOTerminalLicense GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
		{
			DTOTerminalLicense dto = new DTOTerminalLicense();

			// ordinals must come from this class's GetColumnOrdinals. For any other
			// LWColumnOrdinals, the as cast yields null, and the first property access below then
			// throws NullReferenceException.
			ParserTerminalLicense.ColumnOrdinals ordinalsTable = ordinals as ParserTerminalLicense.ColumnOrdinals;

			// A property is assigned only when its stored ordinal is non-negative; otherwise it
			// keeps the value a new DTOTerminalLicense starts with.
			if (ordinalsTable.Code >= 0)
				dto.Code = GetString(reader, ordinalsTable.Code);
			if (ordinalsTable.Name >= 0)
				dto.Name = GetString(reader, ordinalsTable.Name);
			if (ordinalsTable.Comment >= 0)
				dto.Comment = GetStringNull(reader, ordinalsTable.Comment);
			if (ordinalsTable.IPAddress >= 0)
				dto.IPAddress = GetStringNull(reader, ordinalsTable.IPAddress);
			if (ordinalsTable.LastModif >= 0)
				dto.LastModif = GetStringNull(reader, ordinalsTable.LastModif);

			// Every reader column whose DTOFields entry is false, such as a sixth column in the
			// result set, is copied into UserFields under the reader's column name, with its value
			// taken from GetValueNull.
			for (int i = 0; i < reader.FieldCount; ++i)
			{
				if (!ordinalsTable.DTOFields[i])
				{
					dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
				}
			}

			// This runs after all assignments, so the loaded object is marked as existing and any
			// dirty state the setters recorded is cleared. A following GetParametersForUpdate then
			// reflects only edits made after the load.
			dto.IsNew = false;
			dto.ResetDirtyFields();

			return dto;
		}

		#endregion

		#region GetParametersForInsert

		public override LWParameterCollection GetParametersForInsert(DTOTerminalLicense dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();

			// All five columns are always added, whatever their values, in the same order as the
			// Columns array.
			parameters.Add(new LWParameter(ColumnCode, dto.Code));
			parameters.Add(new LWParameter(ColumnName, dto.Name));
			parameters.Add(new LWParameter(ColumnComment, dto.Comment));
			parameters.Add(new LWParameter(ColumnIPAddress, dto.IPAddress));
			parameters.Add(new LWParameter(ColumnLastModif, dto.LastModif));

			return parameters;
		}

		#endregion

		#region GetParametersForUpdate

		public override LWParameterCollection GetParametersForUpdate(DTOTerminalLicense dto)
		{
			LWParameterCollection parameters = new LWParameterCollection();

			// Code is never added here, even if it changed. A DTO with no dirty fields produces an
			// empty collection.
			if (dto.DirtyFields.Name)
				parameters.Add(new LWParameter(ColumnName, dto.Name));
			if (dto.DirtyFields.Comment)
				parameters.Add(new LWParameter(ColumnComment, dto.Comment));
			if (dto.DirtyFields.IPAddress)
				parameters.Add(new LWParameter(ColumnIPAddress, dto.IPAddress));
			if (dto.DirtyFields.LastModif)
				parameters.Add(new LWParameter(ColumnLastModif, dto.LastModif));

			return parameters;
		}

		#endregion
	}
}
