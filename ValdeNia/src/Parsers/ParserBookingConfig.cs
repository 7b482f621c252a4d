/*
 * Maps rows of one booking-configuration table to DTOBookingConfig objects and back.
 * InitializeTable and InitializeColumns build the table and its 21 column descriptors, which every
 * other method then reads. To read, GetColumnOrdinals finds each column's position in an
 * IDataReader once, and GetDTO uses those positions for each row; any reader field that matches no
 * column goes into the DTO's UserFields. To write, GetParametersForInsert sends every column,
 * while GetParametersForUpdate sends only the fields flagged dirty. MaterialQueryType is the only
 * enum column, and it is stored as a single letter through the two VV translation methods.
 */
using FennoVia;
using ValdeNia.DataObjects;
using System;
using System.Data;
using System.Collections.Generic;

namespace ValdeNia.Parsers {
	public class ParserBookingConfig : LWParser<DTOBookingConfig> {

		#region constructor
		
		/// <summary>
		/// Empty hook: its body does nothing, so the constructor adds no setup of its own.
		/// </summary>
		private void OnCreated() {
		}

		public ParserBookingConfig() {
			OnCreated();
		}
		
		#endregion
		#region columns

		/// <summary>
		/// Each column property is assigned only in InitializeColumns and is null until that runs.
		/// GetColumnOrdinals and both parameter builders dereference these properties, so they
		/// depend on InitializeColumns having run first.
		/// </summary>
		public LWColumn ColumnCode { get; private set; }
		public LWColumn ColumnName { get; private set; }
		public LWColumn ColumnEnforcePlannedSetup { get; private set; }
		public LWColumn ColumnPrefillMaterialQuantities { get; private set; }
		public LWColumn ColumnMaterialQueryType { get; private set; }
		public LWColumn ColumnActivityUpdateText { get; private set; }
		public LWColumn ColumnActivityCreateText { get; private set; }
		public LWColumn ColumnActivityErrorText { get; private set; }
		public LWColumn ColumnRemark { get; private set; }
		public LWColumn ColumnResourcePickingAllowed { get; private set; }
		public LWColumn ColumnPrefillByProductQuantities { get; private set; }
		public LWColumn ColumnActivityErrorSubjectCode { get; private set; }
		public LWColumn ColumnActivityJobSubjectCode { get; private set; }
		public LWColumn ColumnActivitySetupSubjectCode { get; private set; }
		public LWColumn ColumnActivityStartedStatusCode { get; private set; }
		public LWColumn ColumnActivityPartialStatusCode { get; private set; }
		public LWColumn ColumnCanInsertNewMaterials { get; private set; }
		public LWColumn ColumnSetupBookingsAllowed { get; private set; }
		public LWColumn ColumnActivityCompletedStatusCode { get; private set; }
		public LWColumn ColumnRFPForMainProduct { get; private set; }
		public LWColumn ColumnLogOutAfterBooking { get; private set; }

		/// <summary>
		/// Sets the table descriptor on the base class, marked with LWTableAttribute.MasterData.
		/// The column descriptors are built separately in InitializeColumns.
		/// </summary>
		protected override void InitializeTable() {
			base.Table = new LWTable(
				"@BXPMWBOOKCONF",
				DB.BookingConfig,
				LWTableAttribute.MasterData,
				""
			);
		}

		/// <summary>
		/// Builds one LWColumn per stored field and then publishes them all through base.Columns.
		/// GetColumnOrdinals looks columns up in the reader by each descriptor's Name, so the name
		/// strings given here must match the result set's field names.
		/// </summary>
		protected override void InitializeColumns() {
			// Code and Name use plain names, and every other column uses a name starting with U_.
			// Code is the only column that GetParametersForUpdate never sends.
			ColumnCode = new LWColumn(
				"Code",
				DB.BookingConfig__Code,
				LWColumnAttribute.None,
				30,
				SAPbobsCOM.BoFieldTypes.db_Alpha,
				SAPbobsCOM.BoFldSubTypes.st_None,
				false,
				true
			);

			ColumnName = new LWColumn(
				"Name",
				DB.BookingConfig__Name,
				LWColumnAttribute.None,
				30,
				SAPbobsCOM.BoFieldTypes.db_Alpha,
				SAPbobsCOM.BoFldSubTypes.st_None
			);

			// Yes/no flag pattern: a one-character alpha column whose valid values pair "N" and
			// "Y" with DB._No and DB._Yes. GetDTO reads such flags with GetBool, and the parameter
			// builders pass the DTO's bool straight into LWParameter.
			ColumnEnforcePlannedSetup = new LWColumn(
				"U_EPlStp",
				DB.BookingConfig__EnforcePlannedSetup,
				LWColumnAttribute.Indexed,
				1,
				SAPbobsCOM.BoFieldTypes.db_Alpha,
				SAPbobsCOM.BoFldSubTypes.st_None,
				false,
				false,
				"N",
				new List<LWValidValue>(new[] {
					new LWValidValue("N", DB._No),
					new LWValidValue("Y", DB._Yes)
				})
			);

			ColumnPrefillMaterialQuantities = new LWColumn(
				"U_FillMQ",
				DB.BookingConfig__PrefillMaterialQuantities,
				LWColumnAttribute.Indexed,
				1,
				SAPbobsCOM.BoFieldTypes.db_Alpha,
				SAPbobsCOM.BoFldSubTypes.st_None,
				false,
				false,
				"N",
				new List<LWValidValue>(new[] {
					new LWValidValue("N", DB._No),
					new LWValidValue("Y", DB._Yes)
				})
			);

			// These four letters must stay in step with VVMaterialQueryTypeToEnum and
			// VVMaterialQueryTypeToString. A letter listed here but missing from those switches
			// makes GetDTO throw on any row that stores it.
			var mqtypes = new List<LWValidValue>(new[] {
				new LWValidValue("A", DB.BookingConfig__MaterialQueryType__All),
				new LWValidValue("B", DB.BookingConfig__MaterialQueryType__AllAbove),
				new LWValidValue("M", DB.BookingConfig__MaterialQueryType__ResourceAsMilestone),
				new LWValidValue("U", DB.BookingConfig__MaterialQueryType__UserQuery)
			});
			// Single-letter column backed by mqtypes; "A" is passed alongside the list in the same
			// position where the flag columns pass "N" or "Y".
			ColumnMaterialQueryType = new LWColumn(
				"U_MatQryTyp",
				DB.BookingConfig__MaterialQueryType,
				LWColumnAttribute.Indexed,
				1,
				SAPbobsCOM.BoFieldTypes.db_Alpha,
				SAPbobsCOM.BoFldSubTypes.st_None,
				false,
				false,
				"A",
				mqtypes
			);

			// The four text columns (update, create, error text and remark) are memo columns with
			// size argument 256 * 1000, which is 256000. The flag columns pass 1 in that position
			// and the numeric code columns pass 11. GetDTO reads these four with GetStringNull.
			ColumnActivityUpdateText = new LWColumn(
				"U_ActUpTxt",
				DB.BookingConfig__ActivityUpdateText,
				LWColumnAttribute.Indexed,
				256 * 1000,
				SAPbobsCOM.BoFieldTypes.db_Memo,
				SAPbobsCOM.BoFldSubTypes.st_None,
				true,
				false,
				""
			);

			ColumnActivityCreateText = new LWColumn(
				"U_ActCrTxt",
				DB.BookingConfig__ActivityCreateText,
				LWColumnAttribute.Indexed,
				256 * 1000,
				SAPbobsCOM.BoFieldTypes.db_Memo,
				SAPbobsCOM.BoFldSubTypes.st_None,
				true,
				false,
				""
			);

			ColumnActivityErrorText = new LWColumn(
				"U_ActErTxt",
				DB.BookingConfig__ActivityErrorText,
				LWColumnAttribute.Indexed,
				256 * 1000,
				SAPbobsCOM.BoFieldTypes.db_Memo,
				SAPbobsCOM.BoFldSubTypes.st_None,
				true,
				false,
				""
			);

			ColumnRemark = new LWColumn(
				"U_ActRemark",
				DB.BookingConfig__Remark,
				LWColumnAttribute.Indexed,
				256 * 1000,
				SAPbobsCOM.BoFieldTypes.db_Memo,
				SAPbobsCOM.BoFldSubTypes.st_None,
				true,
				false,
				""
			);

			// Same N/Y flag pattern as above, but this column passes "Y" where EnforcePlannedSetup
			// passes "N".
			ColumnResourcePickingAllowed = new LWColumn(
				"U_ResPickAllwd",
				DB.BookingConfig__ResourcePickingAllowed,
				LWColumnAttribute.Indexed,
				1,
				SAPbobsCOM.BoFieldTypes.db_Alpha,
				SAPbobsCOM.BoFldSubTypes.st_None,
				false,
				false,
				"Y",
				new List<LWValidValue>(new[] {
					new LWValidValue("N", DB._No),
					new LWValidValue("Y", DB._Yes)
				})
			);

			ColumnPrefillByProductQuantities = new LWColumn(
				"U_FillBPQ",
				DB.BookingConfig__PrefillByProductQuantities,
				LWColumnAttribute.Indexed,
				1,
				SAPbobsCOM.BoFieldTypes.db_Alpha,
				SAPbobsCOM.BoFldSubTypes.st_None,
				false,
				false,
				"N",
				new List<LWValidValue>(new[] {
					new LWValidValue("N", DB._No),
					new LWValidValue("Y", DB._Yes)
				})
			);

			// The five subject and status code columns are db_Numeric with 11 in the size
			// position. GetDTO reads them with GetIntNull, and the parameter builders pass the DTO
			// values as they are.
			ColumnActivityErrorSubjectCode = new LWColumn(
				"U_ActErrSub",
				DB.BookingConfig__ActivityErrorSubjectCode,
				LWColumnAttribute.Indexed,
				11,
				SAPbobsCOM.BoFieldTypes.db_Numeric,
				SAPbobsCOM.BoFldSubTypes.st_None,
				true
			);

			ColumnActivityJobSubjectCode = new LWColumn(
				"U_ActJobSub",
				DB.BookingConfig__ActivityJobSubjectCode,
				LWColumnAttribute.Indexed,
				11,
				SAPbobsCOM.BoFieldTypes.db_Numeric,
				SAPbobsCOM.BoFldSubTypes.st_None,
				true
			);

			ColumnActivitySetupSubjectCode = new LWColumn(
				"U_ActSetSub",
				DB.BookingConfig__ActivitySetupSubjectCode,
				LWColumnAttribute.Indexed,
				11,
				SAPbobsCOM.BoFieldTypes.db_Numeric,
				SAPbobsCOM.BoFldSubTypes.st_None,
				true
			);

			ColumnActivityStartedStatusCode = new LWColumn(
				"U_ActStrtSt",
				DB.BookingConfig__ActivityStartedStatusCode,
				LWColumnAttribute.Indexed,
				11,
				SAPbobsCOM.BoFieldTypes.db_Numeric,
				SAPbobsCOM.BoFldSubTypes.st_None,
				true
			);

			ColumnActivityPartialStatusCode = new LWColumn(
				"U_ActPartSt",
				DB.BookingConfig__ActivityPartialStatusCode,
				LWColumnAttribute.Indexed,
				11,
				SAPbobsCOM.BoFieldTypes.db_Numeric,
				SAPbobsCOM.BoFldSubTypes.st_None,
				true
			);

			ColumnCanInsertNewMaterials = new LWColumn(
				"U_InsNewMat",
				DB.BookingConfig__CanInsertNewMaterials,
				LWColumnAttribute.Indexed,
				1,
				SAPbobsCOM.BoFieldTypes.db_Alpha,
				SAPbobsCOM.BoFldSubTypes.st_None,
				false,
				false,
				"Y",
				new List<LWValidValue>(new[] {
					new LWValidValue("N", DB._No),
					new LWValidValue("Y", DB._Yes)
				})
			);

			ColumnSetupBookingsAllowed = new LWColumn(
				"U_StpAllwd",
				DB.BookingConfig__SetupBookingsAllowed,
				LWColumnAttribute.Indexed,
				1,
				SAPbobsCOM.BoFieldTypes.db_Alpha,
				SAPbobsCOM.BoFldSubTypes.st_None,
				false,
				false,
				"Y",
				new List<LWValidValue>(new[] {
					new LWValidValue("N", DB._No),
					new LWValidValue("Y", DB._Yes)
				})
			);

			// This is the only numeric column that passes an extra string argument, "-3", after
			// the two booleans.
			ColumnActivityCompletedStatusCode = new LWColumn(
				"U_ActCompSt",
				DB.BookingConfig__ActivityCompletedStatusCode,
				LWColumnAttribute.Indexed,
				11,
				SAPbobsCOM.BoFieldTypes.db_Numeric,
				SAPbobsCOM.BoFldSubTypes.st_None,
				true,
				false,
				"-3"
			);

			ColumnRFPForMainProduct = new LWColumn(
				"U_RFPFMainProd",
				DB.BookingConfig__RFPForMainProduct,
				LWColumnAttribute.Indexed,
				1,
				SAPbobsCOM.BoFieldTypes.db_Alpha,
				SAPbobsCOM.BoFldSubTypes.st_None,
				false,
				false,
				"Y",
				new List<LWValidValue>(new[] {
					new LWValidValue("N", DB._No),
					new LWValidValue("Y", DB._Yes)
				})
			);

			ColumnLogOutAfterBooking = new LWColumn(
				"U_LogOutAB",
				DB.BookingConfig__LogOutAfterBooking,
				LWColumnAttribute.Indexed,
				1,
				SAPbobsCOM.BoFieldTypes.db_Alpha,
				SAPbobsCOM.BoFldSubTypes.st_None,
				false,
				false,
				"N",
				new List<LWValidValue>(new[] {
					new LWValidValue("N", DB._No),
					new LWValidValue("Y", DB._Yes)
				})
			);


			// Holds all 21 descriptors in the same order GetParametersForInsert adds them. Adding
			// a column means changing this array, ColumnOrdinals, GetColumnOrdinals, GetDTO and
			// both parameter builders together.
			base.Columns = new[] {
				ColumnCode,
				ColumnName,
				ColumnEnforcePlannedSetup,
				ColumnPrefillMaterialQuantities,
				ColumnMaterialQueryType,
				ColumnActivityUpdateText,
				ColumnActivityCreateText,
				ColumnActivityErrorText,
				ColumnRemark,
				ColumnResourcePickingAllowed,
				ColumnPrefillByProductQuantities,
				ColumnActivityErrorSubjectCode,
				ColumnActivityJobSubjectCode,
				ColumnActivitySetupSubjectCode,
				ColumnActivityStartedStatusCode,
				ColumnActivityPartialStatusCode,
				ColumnCanInsertNewMaterials,
				ColumnSetupBookingsAllowed,
				ColumnActivityCompletedStatusCode,
				ColumnRFPForMainProduct,
				ColumnLogOutAfterBooking,
			};
		}
		
		#endregion
		#region ColumnOrdinals

		/// <summary>
		/// Holds one reader position per column, filled by GetColumnOrdinals. The base class is
		/// given the reader's field count, and GetDTO indexes DTOFields from 0 up to that count.
		/// </summary>
		public class ColumnOrdinals : LWColumnOrdinals {
			public int Code { get; set; }
			public int Name { get; set; }
			public int EnforcePlannedSetup { get; set; }
			public int PrefillMaterialQuantities { get; set; }
			public int MaterialQueryType { get; set; }
			public int ActivityUpdateText { get; set; }
			public int ActivityCreateText { get; set; }
			public int ActivityErrorText { get; set; }
			public int Remark { get; set; }
			public int ResourcePickingAllowed { get; set; }
			public int PrefillByProductQuantities { get; set; }
			public int ActivityErrorSubjectCode { get; set; }
			public int ActivityJobSubjectCode { get; set; }
			public int ActivitySetupSubjectCode { get; set; }
			public int ActivityStartedStatusCode { get; set; }
			public int ActivityPartialStatusCode { get; set; }
			public int CanInsertNewMaterials { get; set; }
			public int SetupBookingsAllowed { get; set; }
			public int ActivityCompletedStatusCode { get; set; }
			public int RFPForMainProduct { get; set; }
			public int LogOutAfterBooking { get; set; }
			public ColumnOrdinals(int columnCount) : base(columnCount) {}
		}

		/// <summary>
		/// Resolves positions once for a result set, so that GetDTO can be called for every row
		/// without looking up names again. Each SetDTOField call marks a position as owned by a DTO
		/// property; positions left unmarked become user fields in GetDTO.
		/// </summary>
		public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader) {
			var ret = new ColumnOrdinals(reader.FieldCount);
			ret.Code = reader.GetOrdinal(ColumnCode.Name);
			ret.SetDTOField(ret.Code);
			ret.Name = reader.GetOrdinal(ColumnName.Name);
			ret.SetDTOField(ret.Name);
			ret.EnforcePlannedSetup = reader.GetOrdinal(ColumnEnforcePlannedSetup.Name);
			ret.SetDTOField(ret.EnforcePlannedSetup);
			ret.PrefillMaterialQuantities = reader.GetOrdinal(ColumnPrefillMaterialQuantities.Name);
			ret.SetDTOField(ret.PrefillMaterialQuantities);
			ret.MaterialQueryType = reader.GetOrdinal(ColumnMaterialQueryType.Name);
			ret.SetDTOField(ret.MaterialQueryType);
			ret.ActivityUpdateText = reader.GetOrdinal(ColumnActivityUpdateText.Name);
			ret.SetDTOField(ret.ActivityUpdateText);
			ret.ActivityCreateText = reader.GetOrdinal(ColumnActivityCreateText.Name);
			ret.SetDTOField(ret.ActivityCreateText);
			ret.ActivityErrorText = reader.GetOrdinal(ColumnActivityErrorText.Name);
			ret.SetDTOField(ret.ActivityErrorText);
			ret.Remark = reader.GetOrdinal(ColumnRemark.Name);
			ret.SetDTOField(ret.Remark);
			ret.ResourcePickingAllowed = reader.GetOrdinal(ColumnResourcePickingAllowed.Name);
			ret.SetDTOField(ret.ResourcePickingAllowed);
			ret.PrefillByProductQuantities = reader.GetOrdinal(ColumnPrefillByProductQuantities.Name);
			ret.SetDTOField(ret.PrefillByProductQuantities);
			ret.ActivityErrorSubjectCode = reader.GetOrdinal(ColumnActivityErrorSubjectCode.Name);
			ret.SetDTOField(ret.ActivityErrorSubjectCode);
			ret.ActivityJobSubjectCode = reader.GetOrdinal(ColumnActivityJobSubjectCode.Name);
			ret.SetDTOField(ret.ActivityJobSubjectCode);
			ret.ActivitySetupSubjectCode = reader.GetOrdinal(ColumnActivitySetupSubjectCode.Name);
			ret.SetDTOField(ret.ActivitySetupSubjectCode);
			ret.ActivityStartedStatusCode = reader.GetOrdinal(ColumnActivityStartedStatusCode.Name);
			ret.SetDTOField(ret.ActivityStartedStatusCode);
			ret.ActivityPartialStatusCode = reader.GetOrdinal(ColumnActivityPartialStatusCode.Name);
			ret.SetDTOField(ret.ActivityPartialStatusCode);
			ret.CanInsertNewMaterials = reader.GetOrdinal(ColumnCanInsertNewMaterials.Name);
			ret.SetDTOField(ret.CanInsertNewMaterials);
			ret.SetupBookingsAllowed = reader.GetOrdinal(ColumnSetupBookingsAllowed.Name);
			ret.SetDTOField(ret.SetupBookingsAllowed);
			ret.ActivityCompletedStatusCode = reader.GetOrdinal(ColumnActivityCompletedStatusCode.Name);
			ret.SetDTOField(ret.ActivityCompletedStatusCode);
			ret.RFPForMainProduct = reader.GetOrdinal(ColumnRFPForMainProduct.Name);
			ret.SetDTOField(ret.RFPForMainProduct);
			ret.LogOutAfterBooking = reader.GetOrdinal(ColumnLogOutAfterBooking.Name);
			ret.SetDTOField(ret.LogOutAfterBooking);
			return ret;
		}

		#endregion
		#region parsing DataReader to DTO

		/// <summary>
		/// The ordinals must be the ColumnOrdinals built by this parser's GetColumnOrdinals. With
		/// any other LWColumnOrdinals, the as-cast gives null and the first access to ord.Code
		/// throws a NullReferenceException.
		/// </summary>
		public override DTOBookingConfig GetDTO(IDataReader reader, LWColumnOrdinals ordinals) {
			var dto = new DTOBookingConfig();
            var ord = ordinals as ColumnOrdinals;
			// Each property is filled only when its ordinal is zero or more; otherwise the DTO
			// keeps whatever value its constructor gave.
			if (ord.Code>=0) dto.Code = GetString(reader, ord.Code);
			if (ord.Name>=0) dto.Name = GetString(reader, ord.Name);
			if (ord.EnforcePlannedSetup>=0) dto.EnforcePlannedSetup = GetBool(reader, ord.EnforcePlannedSetup);
			if (ord.PrefillMaterialQuantities>=0) dto.PrefillMaterialQuantities = GetBool(reader, ord.PrefillMaterialQuantities);
			// The stored letter goes through VVMaterialQueryTypeToEnum, so a row holding any
			// letter other than A, B, M or U makes the whole GetDTO call throw.
			if (ord.MaterialQueryType>=0) dto.MaterialQueryType = this.VVMaterialQueryTypeToEnum(GetString(reader, ord.MaterialQueryType));
			if (ord.ActivityUpdateText>=0) dto.ActivityUpdateText = GetStringNull(reader, ord.ActivityUpdateText);
			if (ord.ActivityCreateText>=0) dto.ActivityCreateText = GetStringNull(reader, ord.ActivityCreateText);
			if (ord.ActivityErrorText>=0) dto.ActivityErrorText = GetStringNull(reader, ord.ActivityErrorText);
			if (ord.Remark>=0) dto.Remark = GetStringNull(reader, ord.Remark);
			if (ord.ResourcePickingAllowed>=0) dto.ResourcePickingAllowed = GetBool(reader, ord.ResourcePickingAllowed);
			if (ord.PrefillByProductQuantities>=0) dto.PrefillByProductQuantities = GetBool(reader, ord.PrefillByProductQuantities);
			if (ord.ActivityErrorSubjectCode>=0) dto.ActivityErrorSubjectCode = GetIntNull(reader, ord.ActivityErrorSubjectCode);
			if (ord.ActivityJobSubjectCode>=0) dto.ActivityJobSubjectCode = GetIntNull(reader, ord.ActivityJobSubjectCode);
			if (ord.ActivitySetupSubjectCode>=0) dto.ActivitySetupSubjectCode = GetIntNull(reader, ord.ActivitySetupSubjectCode);
			if (ord.ActivityStartedStatusCode>=0) dto.ActivityStartedStatusCode = GetIntNull(reader, ord.ActivityStartedStatusCode);
			if (ord.ActivityPartialStatusCode>=0) dto.ActivityPartialStatusCode = GetIntNull(reader, ord.ActivityPartialStatusCode);
			if (ord.CanInsertNewMaterials>=0) dto.CanInsertNewMaterials = GetBool(reader, ord.CanInsertNewMaterials);
			if (ord.SetupBookingsAllowed>=0) dto.SetupBookingsAllowed = GetBool(reader, ord.SetupBookingsAllowed);
			if (ord.ActivityCompletedStatusCode>=0) dto.ActivityCompletedStatusCode = GetIntNull(reader, ord.ActivityCompletedStatusCode);
			if (ord.RFPForMainProduct>=0) dto.RFPForMainProduct = GetBool(reader, ord.RFPForMainProduct);
			if (ord.LogOutAfterBooking>=0) dto.LogOutAfterBooking = GetBool(reader, ord.LogOutAfterBooking);
			// Copies every reader field not marked by SetDTOField into UserFields, keyed by the
			// reader's field name. For example, a reader with 23 fields, 21 of them matched here,
			// adds the remaining 2 to UserFields through GetValueNull.
			for (int i=0; i<reader.FieldCount; i++) {
				if (!ord.DTOFields[i]) {
					dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
				}
			}
			// Clearing the dirty flags last, after every assignment, means GetParametersForUpdate
			// sends only fields changed after loading. IsNew is set to false before that.
			dto.IsNew = false;
			dto.ResetDirtyFields();
			return dto;
		}

		#endregion
		#region preparing parameters for SQL queries [insert, update]

		/// <summary>
		/// Adds every column, in the same order as base.Columns, whatever the dirty flags say.
		/// MaterialQueryType is turned into its letter first, so an undefined enum value throws
		/// here before any parameter collection is returned.
		/// </summary>
		public override LWParameterCollection GetParametersForInsert(DTOBookingConfig dto) {
			var ret = new LWParameterCollection();
			ret.Add(new LWParameter(ColumnCode, dto.Code));
			ret.Add(new LWParameter(ColumnName, dto.Name));
			ret.Add(new LWParameter(ColumnEnforcePlannedSetup, dto.EnforcePlannedSetup));
			ret.Add(new LWParameter(ColumnPrefillMaterialQuantities, dto.PrefillMaterialQuantities));
			ret.Add(new LWParameter(ColumnMaterialQueryType, this.VVMaterialQueryTypeToString(dto.MaterialQueryType)));
			ret.Add(new LWParameter(ColumnActivityUpdateText, dto.ActivityUpdateText));
			ret.Add(new LWParameter(ColumnActivityCreateText, dto.ActivityCreateText));
			ret.Add(new LWParameter(ColumnActivityErrorText, dto.ActivityErrorText));
			ret.Add(new LWParameter(ColumnRemark, dto.Remark));
			ret.Add(new LWParameter(ColumnResourcePickingAllowed, dto.ResourcePickingAllowed));
			ret.Add(new LWParameter(ColumnPrefillByProductQuantities, dto.PrefillByProductQuantities));
			ret.Add(new LWParameter(ColumnActivityErrorSubjectCode, dto.ActivityErrorSubjectCode));
			ret.Add(new LWParameter(ColumnActivityJobSubjectCode, dto.ActivityJobSubjectCode));
			ret.Add(new LWParameter(ColumnActivitySetupSubjectCode, dto.ActivitySetupSubjectCode));
			ret.Add(new LWParameter(ColumnActivityStartedStatusCode, dto.ActivityStartedStatusCode));
			ret.Add(new LWParameter(ColumnActivityPartialStatusCode, dto.ActivityPartialStatusCode));
			ret.Add(new LWParameter(ColumnCanInsertNewMaterials, dto.CanInsertNewMaterials));
			ret.Add(new LWParameter(ColumnSetupBookingsAllowed, dto.SetupBookingsAllowed));
			ret.Add(new LWParameter(ColumnActivityCompletedStatusCode, dto.ActivityCompletedStatusCode));
			ret.Add(new LWParameter(ColumnRFPForMainProduct, dto.RFPForMainProduct));
			ret.Add(new LWParameter(ColumnLogOutAfterBooking, dto.LogOutAfterBooking));
			return ret;
		}

		/// <summary>
		/// Adds a parameter only for a field whose DirtyFields flag is set. If nothing changed, the
		/// returned collection is empty.
		/// </summary>
		public override LWParameterCollection GetParametersForUpdate(DTOBookingConfig dto) {
			var ret = new LWParameterCollection();
			// Code has no entry in this list, so a changed Code on a loaded DTO is never sent
			// through this method.
			if (dto.DirtyFields.Name) ret.Add(new LWParameter(ColumnName, dto.Name));
			if (dto.DirtyFields.EnforcePlannedSetup) ret.Add(new LWParameter(ColumnEnforcePlannedSetup, dto.EnforcePlannedSetup));
			if (dto.DirtyFields.PrefillMaterialQuantities) ret.Add(new LWParameter(ColumnPrefillMaterialQuantities, dto.PrefillMaterialQuantities));
			// Same translation as in the insert builder; it throws only when MaterialQueryType is
			// dirty and holds an undefined enum value.
			if (dto.DirtyFields.MaterialQueryType) ret.Add(new LWParameter(ColumnMaterialQueryType, this.VVMaterialQueryTypeToString(dto.MaterialQueryType)));
			if (dto.DirtyFields.ActivityUpdateText) ret.Add(new LWParameter(ColumnActivityUpdateText, dto.ActivityUpdateText));
			if (dto.DirtyFields.ActivityCreateText) ret.Add(new LWParameter(ColumnActivityCreateText, dto.ActivityCreateText));
			if (dto.DirtyFields.ActivityErrorText) ret.Add(new LWParameter(ColumnActivityErrorText, dto.ActivityErrorText));
			if (dto.DirtyFields.Remark) ret.Add(new LWParameter(ColumnRemark, dto.Remark));
			if (dto.DirtyFields.ResourcePickingAllowed) ret.Add(new LWParameter(ColumnResourcePickingAllowed, dto.ResourcePickingAllowed));
			if (dto.DirtyFields.PrefillByProductQuantities) ret.Add(new LWParameter(ColumnPrefillByProductQuantities, dto.PrefillByProductQuantities));
			if (dto.DirtyFields.ActivityErrorSubjectCode) ret.Add(new LWParameter(ColumnActivityErrorSubjectCode, dto.ActivityErrorSubjectCode));
			if (dto.DirtyFields.ActivityJobSubjectCode) ret.Add(new LWParameter(ColumnActivityJobSubjectCode, dto.ActivityJobSubjectCode));
			if (dto.DirtyFields.ActivitySetupSubjectCode) ret.Add(new LWParameter(ColumnActivitySetupSubjectCode, dto.ActivitySetupSubjectCode));
			if (dto.DirtyFields.ActivityStartedStatusCode) ret.Add(new LWParameter(ColumnActivityStartedStatusCode, dto.ActivityStartedStatusCode));
			if (dto.DirtyFields.ActivityPartialStatusCode) ret.Add(new LWParameter(ColumnActivityPartialStatusCode, dto.ActivityPartialStatusCode));
			if (dto.DirtyFields.CanInsertNewMaterials) ret.Add(new LWParameter(ColumnCanInsertNewMaterials, dto.CanInsertNewMaterials));
			if (dto.DirtyFields.SetupBookingsAllowed) ret.Add(new LWParameter(ColumnSetupBookingsAllowed, dto.SetupBookingsAllowed));
			if (dto.DirtyFields.ActivityCompletedStatusCode) ret.Add(new LWParameter(ColumnActivityCompletedStatusCode, dto.ActivityCompletedStatusCode));
			if (dto.DirtyFields.RFPForMainProduct) ret.Add(new LWParameter(ColumnRFPForMainProduct, dto.RFPForMainProduct));
			if (dto.DirtyFields.LogOutAfterBooking) ret.Add(new LWParameter(ColumnLogOutAfterBooking, dto.LogOutAfterBooking));
			return ret;
		}

		#endregion
		#region value translation valid value

		/// <summary>
		/// Matching is exact and case-sensitive. "B" gives AllAbove, while "b", an empty string or
		/// null all fall to the default case and throw; for null the message reads just "Invalid
		/// value: ".
		/// </summary>
		public DTOBookingConfig.VVMaterialQueryType VVMaterialQueryTypeToEnum(string value) {
			switch (value) {
				case "A": return DTOBookingConfig.VVMaterialQueryType.All;
				case "B": return DTOBookingConfig.VVMaterialQueryType.AllAbove;
				case "M": return DTOBookingConfig.VVMaterialQueryType.ResourceAsMilestone;
				case "U": return DTOBookingConfig.VVMaterialQueryType.UserQuery;
				default: throw new Exception("Invalid value: " + value);
			}
		}

		/// <summary>
		/// The reverse of VVMaterialQueryTypeToEnum: each of the four named members maps back to
		/// the letter it came from. Any other value, such as an integer cast to the enum type,
		/// throws with that value's ToString text in the message.
		/// </summary>
		public string VVMaterialQueryTypeToString(DTOBookingConfig.VVMaterialQueryType value) {
			switch (value) {
				case DTOBookingConfig.VVMaterialQueryType.All: return "A";
				case DTOBookingConfig.VVMaterialQueryType.AllAbove: return "B";
				case DTOBookingConfig.VVMaterialQueryType.ResourceAsMilestone: return "M";
				case DTOBookingConfig.VVMaterialQueryType.UserQuery: return "U";
				default: throw new Exception("Invalid value: " + value.ToString());
			}
		}

		#endregion

	}

}
