/*
 * Maps rows of the table named "OCLG" to DTOActivity objects and back, filling in the hooks of
 * LWParser<DTOActivity>. InitializeTable and InitializeColumns describe the table and its 55
 * columns as LWColumn objects, each with a size, a SAPbobsCOM field type and, for coded fields,
 * the allowed codes. To read, a caller runs GetColumnOrdinals once per reader layout and then
 * GetDTO for each row; GetDTO fills the typed properties and puts unmapped result columns into
 * UserFields. GetParametersForInsert and GetParametersForUpdate write only the 31 UserField
 * columns. The VV method pairs convert coded columns between stored codes and DTOActivity enums,
 * and they throw on values outside their lists.
 */
using System;
using System.Data;
using FennoVia;
using ValdeNia.DataObjects;
using SAPbobsCOM;

namespace ValdeNia.Parsers
{
    /// <summary>
    /// Every field is handled one line at a time, so adding a field touches several places: the
    /// ColumnOrdinals property, the Column property, its LWColumn in InitializeColumns, the Columns
    /// array, GetColumnOrdinals and GetDTO. A UserField column also needs a line in both parameter
    /// builders, and a coded field needs a VV converter pair.
    /// </summary>
    public class ParserActivity : LWParser<DTOActivity>
    {
        /// <summary>
        /// Empty body. The constructor calls it, so code placed here runs once per parser instance,
        /// after the LWParser base constructor has finished.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Holds the zero-based ordinal of each mapped column for one reader layout, so GetDTO can
        /// index fields by number instead of looking up names on every row. The base
        /// LWColumnOrdinals carries the DTOFields flags that GetDTO's last loop reads. An instance
        /// fits only readers whose columns come in the same order as the one it was built from.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            /// <summary>
            /// GetDTO treats an ordinal below zero as absent and leaves the matching DTO property
            /// alone. A property that is never assigned keeps the int default 0, which GetDTO would
            /// read as the first reader field, so GetColumnOrdinals must assign every one of these.
            /// </summary>
            public int Activity { get; set; }
            public int AssignedBy { get; set; }
            public int EmployeeID { get; set; }
            public int StartTime { get; set; }
            public int CardCode { get; set; }
            public int ActivityNumber { get; set; }
            public int ClosedActivity { get; set; }
            public int Details { get; set; }
            public int LinkedDocEntry { get; set; }
            public int LinkedDocNumber { get; set; }
            public int LinkedDocument { get; set; }
            public int Duration { get; set; }
            public int DurationUoM { get; set; }
            public int EndDate { get; set; }
            public int EndTime { get; set; }
            public int IsInactive { get; set; }
            public int IsPersonal { get; set; }
            public int Priority { get; set; }
            public int StartDate { get; set; }
            public int SeriesNumber { get; set; }
            /// <summary>
            /// From here the ordinals belong to the UserField columns of InitializeColumns, except
            /// Subject, ActivityType, Status and PreviousActivity further down, which have
            /// attribute None. The property order follows the Columns array, but no lookup depends
            /// on that order.
            /// </summary>
            public int ErrorDescription { get; set; }
            public int ItemCodeOnError { get; set; }
            public int ItemQuantityOnError { get; set; }
            public int SBNumbersOnError { get; set; }
            public int DurationInMinutes { get; set; }
            public int ResourceQuantity { get; set; }
            public int LastBookingDate { get; set; }
            public int LastBookingTime { get; set; }
            public int ResUnitsPerTimePeriod { get; set; }
            public int BookingType { get; set; }
            public int BookingStatus { get; set; }
            public int LineNumber { get; set; }
            public int Subject { get; set; }
            public int ActivityType { get; set; }
            public int Status { get; set; }
            public int MobileWorkerActivityType { get; set; }
            public int ResourceCode { get; set; }
            public int MaterialError { get; set; }
            public int ResourceError { get; set; }
            public int ProductError { get; set; }
            public int ByProductError { get; set; }
            public int ProductQuantity { get; set; }
            public int Finished { get; set; }
            public int CompletionPercentage { get; set; }
            public int ResourceName { get; set; }
            public int PlannedStartDate { get; set; }
            public int PlannedStartTime { get; set; }
            public int PlannedStopDate { get; set; }
            public int PlannedStopTime { get; set; }
            public int OriginalRemark { get; set; }
            public int PreviousActivity { get; set; }
            public int MachineCode { get; set; }
            public int ResourceUnitOfMeasureText { get; set; }
            public int TimePerResourceUnit { get; set; }
            public int LaborEmployeeNumber { get; set; }

            /// <summary>
            /// GetColumnOrdinals passes the reader's FieldCount here. GetDTO checks DTOFields for
            /// indexes 0 up to the row reader's FieldCount minus 1, so the row readers need the
            /// same field count as the reader used to build this object.
            /// </summary>
            public ColumnOrdinals(int columnCount) : base(columnCount) { }
        }

        /// <summary>
        /// C# runs the LWParser base constructor before this body. Table and Columns are assigned
        /// only in the InitializeTable and InitializeColumns overrides, not here.
        /// </summary>
        public ParserActivity()
        {
            OnCreated();
        }

        /// <summary>
        /// Column descriptors. InitializeColumns sets each one once, and the private setters mean
        /// only this class can replace them. They stay null until that override has run, and
        /// GetColumnOrdinals and both parameter builders dereference them, so those methods need
        /// InitializeColumns to have been called first.
        /// </summary>
        public LWColumn ColumnActivity { get; private set; }
        public LWColumn ColumnAssignedBy { get; private set; }
        public LWColumn ColumnEmployeeID { get; private set; }
        public LWColumn ColumnStartTime { get; private set; }
        public LWColumn ColumnCardCode { get; private set; }
        public LWColumn ColumnActivityNumber { get; private set; }
        public LWColumn ColumnClosedActivity { get; private set; }
        public LWColumn ColumnDetails { get; private set; }
        public LWColumn ColumnLinkedDocEntry { get; private set; }
        public LWColumn ColumnLinkedDocNumber { get; private set; }
        public LWColumn ColumnLinkedDocument { get; private set; }
        public LWColumn ColumnDuration { get; private set; }
        public LWColumn ColumnDurationUoM { get; private set; }
        public LWColumn ColumnEndDate { get; private set; }
        public LWColumn ColumnEndTime { get; private set; }
        public LWColumn ColumnIsInactive { get; private set; }
        public LWColumn ColumnIsPersonal { get; private set; }
        public LWColumn ColumnPriority { get; private set; }
        public LWColumn ColumnStartDate { get; private set; }
        public LWColumn ColumnSeriesNumber { get; private set; }
        /// <summary>
        /// From here the descriptors include the UserField columns. Only these are written by the
        /// insert and update builders, so a descriptor whose attribute changes also has to be added
        /// to or removed from those two methods.
        /// </summary>
        public LWColumn ColumnErrorDescription { get; private set; }
        public LWColumn ColumnItemCodeOnError { get; private set; }
        public LWColumn ColumnItemQuantityOnError { get; private set; }
        public LWColumn ColumnSBNumbersOnError { get; private set; }
        public LWColumn ColumnDurationInMinutes { get; private set; }
        public LWColumn ColumnResourceQuantity { get; private set; }
        public LWColumn ColumnLastBookingDate { get; private set; }
        public LWColumn ColumnLastBookingTime { get; private set; }
        public LWColumn ColumnResUnitsPerTimePeriod { get; private set; }
        public LWColumn ColumnBookingType { get; private set; }
        public LWColumn ColumnBookingStatus { get; private set; }
        public LWColumn ColumnLineNumber { get; private set; }
        public LWColumn ColumnSubject { get; private set; }
        public LWColumn ColumnActivityType { get; private set; }
        public LWColumn ColumnStatus { get; private set; }
        public LWColumn ColumnMobileWorkerActivityType { get; private set; }
        public LWColumn ColumnResourceCode { get; private set; }
        public LWColumn ColumnMaterialError { get; private set; }
        public LWColumn ColumnResourceError { get; private set; }
        public LWColumn ColumnProductError { get; private set; }
        public LWColumn ColumnByProductError { get; private set; }
        public LWColumn ColumnProductQuantity { get; private set; }
        public LWColumn ColumnFinished { get; private set; }
        public LWColumn ColumnCompletionPercentage { get; private set; }
        public LWColumn ColumnResourceName { get; private set; }
        public LWColumn ColumnPlannedStartDate { get; private set; }
        public LWColumn ColumnPlannedStartTime { get; private set; }
        public LWColumn ColumnPlannedStopDate { get; private set; }
        public LWColumn ColumnPlannedStopTime { get; private set; }
        public LWColumn ColumnOriginalRemark { get; private set; }
        public LWColumn ColumnPreviousActivity { get; private set; }
        public LWColumn ColumnMachineCode { get; private set; }
        public LWColumn ColumnResourceUnitOfMeasureText { get; private set; }
        public LWColumn ColumnTimePerResourceUnit { get; private set; }
        public LWColumn ColumnLaborEmployeeNumber { get; private set; }

        /// <summary>
        /// Sets the table descriptor from the name "OCLG", the DB.Activity entry and
        /// LWTableAttribute.None.
        /// </summary>
        protected override void InitializeTable()
        {
            Table = new LWTable("OCLG", DB.Activity, LWTableAttribute.None, "");
        }

        /// <summary>
        /// Builds every column descriptor in one pass and then publishes them through Columns. Each
        /// LWColumn call passes, in order: a column name, a DB entry, an LWColumnAttribute, a size,
        /// a SAPbobsCOM field type and subtype, two booleans, an optional string, an optional
        /// valid-value list and two further nulls. Each coded column's list is built just before
        /// that column, and every list is a separate object, even where several hold the same Y/N
        /// pair.
        /// </summary>
        protected override void InitializeColumns()
        {
            // The six one-letter Activity codes, paired with DB entries. VVActivityToEnum and
            // VVActivityToString repeat the same six codes in their switches. A code added here
            // must also be added to both converters, or reading a row that holds it throws.
            var ActivityValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("C", DB.Activity__Activity__PhoneCall), 
                new LWValidValue("M", DB.Activity__Activity__Meeting), 
                new LWValidValue("T", DB.Activity__Activity__Task), 
                new LWValidValue("E", DB.Activity__Activity__Note), 
                new LWValidValue("P", DB.Activity__Activity__Campaign), 
                new LWValidValue("N", DB.Activity__Activity__Other), 
            });
            // Size 1 matches the one-character codes above. The column is db_Alpha, so the code
            // arrives as a string and GetDTO converts it with VVActivityToEnum.
            ColumnActivity = new LWColumn("Action", DB.Activity__Activity, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, ActivityValidValues, null, null);
            // AssignedBy is db_Numeric with size 6, and GetDTO reads it with GetInt16Null. Subject
            // and ActivityType, also size 6, are read the same way. The other db_Numeric columns
            // have size 11 and are read as int.
            ColumnAssignedBy = new LWColumn("AssignedBy", DB.Activity__AssignedBy, LWColumnAttribute.None, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnEmployeeID = new LWColumn("AttendEmpl", DB.Activity__EmployeeID, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // StartTime is stored as a number, not a date, and GetDTO reads it as int?. EndTime is
            // handled the same way, unlike the UserField time columns, which are db_Date with
            // st_Time and come back as TimeSpan?.
            ColumnStartTime = new LWColumn("BeginTime", DB.Activity__StartTime, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnCardCode = new LWColumn("CardCode", DB.Activity__CardCode, LWColumnAttribute.None, 15, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // ActivityNumber is the only column with the pair false, true in the two boolean
            // slots. GetDTO reads it with GetInt instead of a nullable getter, and neither
            // parameter builder writes it.
            ColumnActivityNumber = new LWColumn("ClgCode", DB.Activity__ActivityNumber, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, true, null, null, null, null);
            // This Y/N list has the same shape as the lists for IsInactive, IsPersonal,
            // MobileWorkerActivityType, Finished and the four error flags. None of these nine
            // columns has a VV converter; GetDTO reads each with GetBoolNull.
            var ClosedActivityValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("N", DB._No), 
                new LWValidValue("Y", DB._Yes), 
            });
            ColumnClosedActivity = new LWColumn("Closed", DB.Activity__ClosedActivity, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, ClosedActivityValidValues, null, null);
            ColumnDetails = new LWColumn("Details", DB.Activity__Details, LWColumnAttribute.None, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // LinkedDocEntry and LinkedDocNumber are db_Alpha with size 20. GetDTO keeps them as
            // strings, so this parser never parses them as numbers.
            ColumnLinkedDocEntry = new LWColumn("DocEntry", DB.Activity__LinkedDocEntry, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnLinkedDocNumber = new LWColumn("DocNum", DB.Activity__LinkedDocNumber, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // The codes are numbers written as strings because the column is db_Alpha. The
            // longest, such as "1470000113", have ten characters and fit the size of 20 below.
            // List order does not affect lookup: VVLinkedDocumentToEnum matches the exact string,
            // so "1250000001", placed between "60" and "67", behaves like any other entry.
            var LinkedDocumentValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("13", DB.Activity__LinkedDocument__ARInvoice), 
                new LWValidValue("14", DB.Activity__LinkedDocument__ARCreditMemo), 
                new LWValidValue("15", DB.Activity__LinkedDocument__Delivery), 
                new LWValidValue("16", DB.Activity__LinkedDocument__Return), 
                new LWValidValue("17", DB.Activity__LinkedDocument__SalesOrder), 
                new LWValidValue("18", DB.Activity__LinkedDocument__APInvoice), 
                new LWValidValue("19", DB.Activity__LinkedDocument__APCreditMemo), 
                new LWValidValue("20", DB.Activity__LinkedDocument__GoodsReceiptPO), 
                new LWValidValue("21", DB.Activity__LinkedDocument__GoodsReturn), 
                new LWValidValue("22", DB.Activity__LinkedDocument__PurchaseOrder), 
                new LWValidValue("23", DB.Activity__LinkedDocument__SalesQuotation), 
                new LWValidValue("24", DB.Activity__LinkedDocument__IncomingPayment), 
                new LWValidValue("25", DB.Activity__LinkedDocument__Deposit), 
                new LWValidValue("30", DB.Activity__LinkedDocument__JournalEntry), 
                new LWValidValue("46", DB.Activity__LinkedDocument__OutgoingPayment), 
                new LWValidValue("57", DB.Activity__LinkedDocument__ChecksForPayment), 
                new LWValidValue("59", DB.Activity__LinkedDocument__GoodsReceipt), 
                new LWValidValue("60", DB.Activity__LinkedDocument__GoodsIssue), 
                new LWValidValue("1250000001", DB.Activity__LinkedDocument__InventoryTransferRequest), 
                new LWValidValue("67", DB.Activity__LinkedDocument__InventoryTransfer), 
                new LWValidValue("68", DB.Activity__LinkedDocument__WorkOrder), 
                new LWValidValue("69", DB.Activity__LinkedDocument__LandedCosts), 
                new LWValidValue("132", DB.Activity__LinkedDocument__CorrectionInvoice), 
                new LWValidValue("162", DB.Activity__LinkedDocument__MaterialRevaluation), 
                new LWValidValue("202", DB.Activity__LinkedDocument__ProductionOrder), 
                new LWValidValue("203", DB.Activity__LinkedDocument__ARDownPayment), 
                new LWValidValue("204", DB.Activity__LinkedDocument__APDownPayment), 
                new LWValidValue("140000009", DB.Activity__LinkedDocument__OutgoingExciseInvoice), 
                new LWValidValue("140000010", DB.Activity__LinkedDocument__IncomingExciseInvoice), 
                new LWValidValue("4", DB.Activity__LinkedDocument__Items), 
                new LWValidValue("163", DB.Activity__LinkedDocument__APCorrectionInvoice), 
                new LWValidValue("164", DB.Activity__LinkedDocument__APCorrectionInvoiceReversal), 
                new LWValidValue("165", DB.Activity__LinkedDocument__ARCorrectionInvoice), 
                new LWValidValue("166", DB.Activity__LinkedDocument__ARCorrectionInvoiceReversal), 
                new LWValidValue("1320000012", DB.Activity__LinkedDocument__Campaign), 
                new LWValidValue("540000006", DB.Activity__LinkedDocument__PurchaseQuotation), 
                new LWValidValue("1250000025", DB.Activity__LinkedDocument__BlanketAgreements), 
                new LWValidValue("1470000113", DB.Activity__LinkedDocument__PurchaseRequest), 
            });
            // GetDTO reads this column through VVLinkedDocumentToEnum. A stored code missing from
            // that switch makes GetDTO throw, so no DTO is produced for the row.
            ColumnLinkedDocument = new LWColumn("DocType", DB.Activity__LinkedDocument, LWColumnAttribute.None, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, LinkedDocumentValidValues, null, null);
            // db_Float with size 40, read by GetDecimalNull into a decimal?. The UserField
            // quantity, minutes and percentage columns are read the same way.
            ColumnDuration = new LWColumn("Duration", DB.Activity__Duration, LWColumnAttribute.None, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // The time-unit codes for Duration. "M" means Minutes here, while the same letter
            // means Meeting in the Activity list, so a code has meaning only through its own
            // converter, VVDurationUoMToEnum.
            var DurationUoMValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("S", DB.Activity__DurationUoM__Seconds), 
                new LWValidValue("M", DB.Activity__DurationUoM__Minutes), 
                new LWValidValue("H", DB.Activity__DurationUoM__Hours), 
                new LWValidValue("D", DB.Activity__DurationUoM__Days), 
            });
            ColumnDurationUoM = new LWColumn("DurType", DB.Activity__DurationUoM, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, DurationUoMValidValues, null, null);
            // Date columns are db_Date with size 8 and come back as DateTime? from
            // GetDateTimeNull. EndDate and the numeric EndTime are separate columns, and the
            // parser never combines them.
            ColumnEndDate = new LWColumn("endDate", DB.Activity__EndDate, LWColumnAttribute.None, 8, BoFieldTypes.db_Date, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnEndTime = new LWColumn("ENDTime", DB.Activity__EndTime, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            var IsInactiveValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("N", DB._No), 
                new LWValidValue("Y", DB._Yes), 
            });
            ColumnIsInactive = new LWColumn("inactive", DB.Activity__IsInactive, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, IsInactiveValidValues, null, null);
            var IsPersonalValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("N", DB._No), 
                new LWValidValue("Y", DB._Yes), 
            });
            ColumnIsPersonal = new LWColumn("personal", DB.Activity__IsPersonal, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, IsPersonalValidValues, null, null);
            // The Priority codes are the strings "0", "1" and "2" because the column is db_Alpha.
            // VVPriorityToEnum compares strings, so a numeric 1 from elsewhere has to become "1"
            // before conversion.
            var PriorityValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("0", DB.Activity__Priority__Low), 
                new LWValidValue("1", DB.Activity__Priority__Normal), 
                new LWValidValue("2", DB.Activity__Priority__High), 
            });
            ColumnPriority = new LWColumn("Priority", DB.Activity__Priority, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, PriorityValidValues, null, null);
            // The DTO property StartDate uses the column name "Recontact". GetColumnOrdinals
            // resolves names through the descriptor, so a DTO property name and its column name
            // need not match.
            ColumnStartDate = new LWColumn("Recontact", DB.Activity__StartDate, LWColumnAttribute.None, 8, BoFieldTypes.db_Date, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnSeriesNumber = new LWColumn("SeriesNum", DB.Activity__SeriesNumber, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // A memo column with size 256000, and the first of the 31 UserField columns that the
            // insert and update builders write. Its optional string slot is "", as it is for
            // OriginalRemark and the three UserField date columns.
            ColumnErrorDescription = new LWColumn("U_BXPErrorDesc", DB.Activity__ErrorDescription, LWColumnAttribute.UserField, 256000, BoFieldTypes.db_Memo, BoFldSubTypes.st_None, true, false, "", null, null, null);
            ColumnItemCodeOnError = new LWColumn("U_BXPItemCode", DB.Activity__ItemCodeOnError, LWColumnAttribute.UserField, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // db_Float with the st_Quantity subtype. GetDTO still reads it with GetDecimalNull,
            // exactly like the plain float columns.
            ColumnItemQuantityOnError = new LWColumn("U_BXPItemQty", DB.Activity__ItemQuantityOnError, LWColumnAttribute.UserField, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_Quantity, true, false, null, null, null, null);
            ColumnSBNumbersOnError = new LWColumn("U_BXPItemSerialBatch", DB.Activity__SBNumbersOnError, LWColumnAttribute.UserField, 254, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnDurationInMinutes = new LWColumn("U_BXPMinutes", DB.Activity__DurationInMinutes, LWColumnAttribute.UserField, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_Quantity, true, false, null, null, null, null);
            ColumnResourceQuantity = new LWColumn("U_BXPResourceQty", DB.Activity__ResourceQuantity, LWColumnAttribute.UserField, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_Quantity, true, false, null, null, null, null);
            ColumnLastBookingDate = new LWColumn("U_BXPLstBDt", DB.Activity__LastBookingDate, LWColumnAttribute.UserField, 8, BoFieldTypes.db_Date, BoFldSubTypes.st_None, true, false, "", null, null, null);
            // Time columns are db_Date with the st_Time subtype and size 6. GetDTO reads them with
            // GetTimeSpanNull, so the DTO holds a TimeSpan?, while the date is in the separate
            // LastBookingDate column. PlannedStartTime and PlannedStopTime work the same way.
            ColumnLastBookingTime = new LWColumn("U_BXPLstBTm", DB.Activity__LastBookingTime, LWColumnAttribute.UserField, 6, BoFieldTypes.db_Date, BoFldSubTypes.st_Time, true, false, null, null, null, null);
            ColumnResUnitsPerTimePeriod = new LWColumn("U_BXPResUpTP", DB.Activity__ResUnitsPerTimePeriod, LWColumnAttribute.UserField, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // The BookingType codes are ints, matching the db_Numeric column below.
            // VVBookingTypeToEnum and VVBookingTypeToInt hold the same four pairs: a stored 2
            // becomes Setup on read, and Setup becomes 2 again on write.
            var BookingTypeValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue(1, DB.Activity__BookingType__Job), 
                new LWValidValue(2, DB.Activity__BookingType__Setup), 
                new LWValidValue(3, DB.Activity__BookingType__Error), 
                new LWValidValue(0, DB.Activity__BookingType__None), 
            });
            // The optional string slot holds "0", the code this list maps to None. The value goes
            // through VVBookingTypeToEnum on read and VVBookingTypeToInt on insert or update.
            ColumnBookingType = new LWColumn("U_BXPSubjectType", DB.Activity__BookingType, LWColumnAttribute.UserField, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, "0", BookingTypeValidValues, null, null);
            // BookingStatus uses the same numbers 0 to 3 as BookingType but with different
            // meanings: 3 is Partial here and Error there. The two converter pairs are not
            // interchangeable.
            var BookingStatusValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue(1, DB.Activity__BookingStatus__Started), 
                new LWValidValue(2, DB.Activity__BookingStatus__Completed), 
                new LWValidValue(3, DB.Activity__BookingStatus__Partial), 
                new LWValidValue(0, DB.Activity__BookingStatus__None), 
            });
            ColumnBookingStatus = new LWColumn("U_BXPStatus", DB.Activity__BookingStatus, LWColumnAttribute.UserField, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, "0", BookingStatusValidValues, null, null);
            ColumnLineNumber = new LWColumn("U_BXPLineNum", DB.Activity__LineNumber, LWColumnAttribute.UserField, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // Subject and ActivityType are numeric, size 6, with LWColumnAttribute.None. GetDTO
            // reads them, but neither parameter builder writes them.
            ColumnSubject = new LWColumn("CntctSbjct", DB.Activity__Subject, LWColumnAttribute.None, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnActivityType = new LWColumn("CntctType", DB.Activity__ActivityType, LWColumnAttribute.None, 6, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnStatus = new LWColumn("status", DB.Activity__Status, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            var MobileWorkerActivityTypeValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("N", DB._No), 
                new LWValidValue("Y", DB._Yes), 
            });
            // MobileWorkerActivityType, the four error flags and Finished carry "N", the No code
            // of their lists, in the optional string slot. On read they go through GetBoolNull; on
            // write the DTO's bool? goes to LWParameter without conversion.
            ColumnMobileWorkerActivityType = new LWColumn("U_BXPMWActType", DB.Activity__MobileWorkerActivityType, LWColumnAttribute.UserField, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, "N", MobileWorkerActivityTypeValidValues, null, null);
            ColumnResourceCode = new LWColumn("U_BXPResCode", DB.Activity__ResourceCode, LWColumnAttribute.UserField, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            var MaterialErrorValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("N", DB._No), 
                new LWValidValue("Y", DB._Yes), 
            });
            ColumnMaterialError = new LWColumn("U_BXPMatError", DB.Activity__MaterialError, LWColumnAttribute.UserField, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, "N", MaterialErrorValidValues, null, null);
            var ResourceErrorValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("N", DB._No), 
                new LWValidValue("Y", DB._Yes), 
            });
            ColumnResourceError = new LWColumn("U_BXPResError", DB.Activity__ResourceError, LWColumnAttribute.UserField, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, "N", ResourceErrorValidValues, null, null);
            var ProductErrorValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("N", DB._No), 
                new LWValidValue("Y", DB._Yes), 
            });
            ColumnProductError = new LWColumn("U_BXPProdError", DB.Activity__ProductError, LWColumnAttribute.UserField, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, "N", ProductErrorValidValues, null, null);
            var ByProductErrorValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("N", DB._No), 
                new LWValidValue("Y", DB._Yes), 
            });
            ColumnByProductError = new LWColumn("U_BXPByProdError", DB.Activity__ByProductError, LWColumnAttribute.UserField, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, "N", ByProductErrorValidValues, null, null);
            ColumnProductQuantity = new LWColumn("U_BXPProductQty", DB.Activity__ProductQuantity, LWColumnAttribute.UserField, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_Quantity, true, false, null, null, null, null);
            var FinishedValidValues = new System.Collections.Generic.List<LWValidValue>(new LWValidValue[] {
                new LWValidValue("N", DB._No), 
                new LWValidValue("Y", DB._Yes), 
            });
            ColumnFinished = new LWColumn("U_BXPFinished", DB.Activity__Finished, LWColumnAttribute.UserField, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, "N", FinishedValidValues, null, null);
            // A float column with the st_Percentage subtype, read as decimal?. The parser does no
            // scaling, so 12.5 stays 12.5.
            ColumnCompletionPercentage = new LWColumn("U_BXPCompletionPctg", DB.Activity__CompletionPercentage, LWColumnAttribute.UserField, 40, BoFieldTypes.db_Float, BoFldSubTypes.st_Percentage, true, false, null, null, null, null);
            ColumnResourceName = new LWColumn("U_BXPResName", DB.Activity__ResourceName, LWColumnAttribute.UserField, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // The planned start and stop are each split into a date column read as DateTime? and a
            // time column read as TimeSpan?. The parser never merges a date with its time.
            ColumnPlannedStartDate = new LWColumn("U_BXPPlanStartDate", DB.Activity__PlannedStartDate, LWColumnAttribute.UserField, 8, BoFieldTypes.db_Date, BoFldSubTypes.st_None, true, false, "", null, null, null);
            ColumnPlannedStartTime = new LWColumn("U_BXPPlanStartTime", DB.Activity__PlannedStartTime, LWColumnAttribute.UserField, 6, BoFieldTypes.db_Date, BoFldSubTypes.st_Time, true, false, null, null, null, null);
            ColumnPlannedStopDate = new LWColumn("U_BXPPlanStopDate", DB.Activity__PlannedStopDate, LWColumnAttribute.UserField, 8, BoFieldTypes.db_Date, BoFldSubTypes.st_None, true, false, "", null, null, null);
            ColumnPlannedStopTime = new LWColumn("U_BXPPlanStopTime", DB.Activity__PlannedStopTime, LWColumnAttribute.UserField, 6, BoFieldTypes.db_Date, BoFldSubTypes.st_Time, true, false, null, null, null, null);
            ColumnOriginalRemark = new LWColumn("U_BXPOrigRemark", DB.Activity__OriginalRemark, LWColumnAttribute.UserField, 256000, BoFieldTypes.db_Memo, BoFldSubTypes.st_None, true, false, "", null, null, null);
            // PreviousActivity has attribute None, so unlike the UserField columns around it, it
            // is read but never written by the parameter builders.
            ColumnPreviousActivity = new LWColumn("prevActvty", DB.Activity__PreviousActivity, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnMachineCode = new LWColumn("U_BXPMachCode", DB.Activity__MachineCode, LWColumnAttribute.UserField, 20, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnResourceUnitOfMeasureText = new LWColumn("U_BXPResUoM", DB.Activity__ResourceUnitOfMeasureText, LWColumnAttribute.UserField, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // TimePerResourceUnit is db_Alpha with size 254 and stays a string in the DTO, whereas
            // ResUnitsPerTimePeriod is numeric.
            ColumnTimePerResourceUnit = new LWColumn("U_BXPResTpRU", DB.Activity__TimePerResourceUnit, LWColumnAttribute.UserField, 254, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            ColumnLaborEmployeeNumber = new LWColumn("U_BXPLabEmpNo", DB.Activity__LaborEmployeeNumber, LWColumnAttribute.UserField, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // The array follows the order of the assignments above. It is assigned last, after
            // every descriptor exists, so Columns never holds a null entry once this method has
            // finished.
            Columns = new LWColumn[] {
                ColumnActivity,
                ColumnAssignedBy,
                ColumnEmployeeID,
                ColumnStartTime,
                ColumnCardCode,
                ColumnActivityNumber,
                ColumnClosedActivity,
                ColumnDetails,
                ColumnLinkedDocEntry,
                ColumnLinkedDocNumber,
                ColumnLinkedDocument,
                ColumnDuration,
                ColumnDurationUoM,
                ColumnEndDate,
                ColumnEndTime,
                ColumnIsInactive,
                ColumnIsPersonal,
                ColumnPriority,
                ColumnStartDate,
                ColumnSeriesNumber,
                ColumnErrorDescription,
                ColumnItemCodeOnError,
                ColumnItemQuantityOnError,
                ColumnSBNumbersOnError,
                ColumnDurationInMinutes,
                ColumnResourceQuantity,
                ColumnLastBookingDate,
                ColumnLastBookingTime,
                ColumnResUnitsPerTimePeriod,
                ColumnBookingType,
                ColumnBookingStatus,
                ColumnLineNumber,
                ColumnSubject,
                ColumnActivityType,
                ColumnStatus,
                ColumnMobileWorkerActivityType,
                ColumnResourceCode,
                ColumnMaterialError,
                ColumnResourceError,
                ColumnProductError,
                ColumnByProductError,
                ColumnProductQuantity,
                ColumnFinished,
                ColumnCompletionPercentage,
                ColumnResourceName,
                ColumnPlannedStartDate,
                ColumnPlannedStartTime,
                ColumnPlannedStopDate,
                ColumnPlannedStopTime,
                ColumnOriginalRemark,
                ColumnPreviousActivity,
                ColumnMachineCode,
                ColumnResourceUnitOfMeasureText,
                ColumnTimePerResourceUnit,
                ColumnLaborEmployeeNumber,
            };
        }

        /// <summary>
        /// Looks up the Name of every descriptor in the reader once, so rows can then be read by
        /// index. Each ordinal is also passed to SetDTOField; GetDTO copies into UserFields only
        /// fields whose DTOFields entry is false, which keeps the mapped columns out of UserFields.
        /// With a reader whose GetOrdinal throws for an unknown name, all 55 columns have to be
        /// present in the query result.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            var o = new ColumnOrdinals(reader.FieldCount);
            // If the Activity column is the third field of the query, o.Activity gets 2 and slot 2
            // is marked. GetDTO then reads that field into dto.Activity and skips it when it
            // collects user fields.
            o.Activity = reader.GetOrdinal(ColumnActivity.Name); o.SetDTOField(o.Activity);
            o.AssignedBy = reader.GetOrdinal(ColumnAssignedBy.Name); o.SetDTOField(o.AssignedBy);
            o.EmployeeID = reader.GetOrdinal(ColumnEmployeeID.Name); o.SetDTOField(o.EmployeeID);
            o.StartTime = reader.GetOrdinal(ColumnStartTime.Name); o.SetDTOField(o.StartTime);
            o.CardCode = reader.GetOrdinal(ColumnCardCode.Name); o.SetDTOField(o.CardCode);
            o.ActivityNumber = reader.GetOrdinal(ColumnActivityNumber.Name); o.SetDTOField(o.ActivityNumber);
            o.ClosedActivity = reader.GetOrdinal(ColumnClosedActivity.Name); o.SetDTOField(o.ClosedActivity);
            o.Details = reader.GetOrdinal(ColumnDetails.Name); o.SetDTOField(o.Details);
            o.LinkedDocEntry = reader.GetOrdinal(ColumnLinkedDocEntry.Name); o.SetDTOField(o.LinkedDocEntry);
            o.LinkedDocNumber = reader.GetOrdinal(ColumnLinkedDocNumber.Name); o.SetDTOField(o.LinkedDocNumber);
            o.LinkedDocument = reader.GetOrdinal(ColumnLinkedDocument.Name); o.SetDTOField(o.LinkedDocument);
            o.Duration = reader.GetOrdinal(ColumnDuration.Name); o.SetDTOField(o.Duration);
            o.DurationUoM = reader.GetOrdinal(ColumnDurationUoM.Name); o.SetDTOField(o.DurationUoM);
            o.EndDate = reader.GetOrdinal(ColumnEndDate.Name); o.SetDTOField(o.EndDate);
            o.EndTime = reader.GetOrdinal(ColumnEndTime.Name); o.SetDTOField(o.EndTime);
            o.IsInactive = reader.GetOrdinal(ColumnIsInactive.Name); o.SetDTOField(o.IsInactive);
            o.IsPersonal = reader.GetOrdinal(ColumnIsPersonal.Name); o.SetDTOField(o.IsPersonal);
            o.Priority = reader.GetOrdinal(ColumnPriority.Name); o.SetDTOField(o.Priority);
            o.StartDate = reader.GetOrdinal(ColumnStartDate.Name); o.SetDTOField(o.StartDate);
            o.SeriesNumber = reader.GetOrdinal(ColumnSeriesNumber.Name); o.SetDTOField(o.SeriesNumber);
            o.ErrorDescription = reader.GetOrdinal(ColumnErrorDescription.Name); o.SetDTOField(o.ErrorDescription);
            o.ItemCodeOnError = reader.GetOrdinal(ColumnItemCodeOnError.Name); o.SetDTOField(o.ItemCodeOnError);
            o.ItemQuantityOnError = reader.GetOrdinal(ColumnItemQuantityOnError.Name); o.SetDTOField(o.ItemQuantityOnError);
            o.SBNumbersOnError = reader.GetOrdinal(ColumnSBNumbersOnError.Name); o.SetDTOField(o.SBNumbersOnError);
            o.DurationInMinutes = reader.GetOrdinal(ColumnDurationInMinutes.Name); o.SetDTOField(o.DurationInMinutes);
            o.ResourceQuantity = reader.GetOrdinal(ColumnResourceQuantity.Name); o.SetDTOField(o.ResourceQuantity);
            o.LastBookingDate = reader.GetOrdinal(ColumnLastBookingDate.Name); o.SetDTOField(o.LastBookingDate);
            o.LastBookingTime = reader.GetOrdinal(ColumnLastBookingTime.Name); o.SetDTOField(o.LastBookingTime);
            o.ResUnitsPerTimePeriod = reader.GetOrdinal(ColumnResUnitsPerTimePeriod.Name); o.SetDTOField(o.ResUnitsPerTimePeriod);
            o.BookingType = reader.GetOrdinal(ColumnBookingType.Name); o.SetDTOField(o.BookingType);
            o.BookingStatus = reader.GetOrdinal(ColumnBookingStatus.Name); o.SetDTOField(o.BookingStatus);
            o.LineNumber = reader.GetOrdinal(ColumnLineNumber.Name); o.SetDTOField(o.LineNumber);
            o.Subject = reader.GetOrdinal(ColumnSubject.Name); o.SetDTOField(o.Subject);
            o.ActivityType = reader.GetOrdinal(ColumnActivityType.Name); o.SetDTOField(o.ActivityType);
            o.Status = reader.GetOrdinal(ColumnStatus.Name); o.SetDTOField(o.Status);
            o.MobileWorkerActivityType = reader.GetOrdinal(ColumnMobileWorkerActivityType.Name); o.SetDTOField(o.MobileWorkerActivityType);
            o.ResourceCode = reader.GetOrdinal(ColumnResourceCode.Name); o.SetDTOField(o.ResourceCode);
            o.MaterialError = reader.GetOrdinal(ColumnMaterialError.Name); o.SetDTOField(o.MaterialError);
            o.ResourceError = reader.GetOrdinal(ColumnResourceError.Name); o.SetDTOField(o.ResourceError);
            o.ProductError = reader.GetOrdinal(ColumnProductError.Name); o.SetDTOField(o.ProductError);
            o.ByProductError = reader.GetOrdinal(ColumnByProductError.Name); o.SetDTOField(o.ByProductError);
            o.ProductQuantity = reader.GetOrdinal(ColumnProductQuantity.Name); o.SetDTOField(o.ProductQuantity);
            o.Finished = reader.GetOrdinal(ColumnFinished.Name); o.SetDTOField(o.Finished);
            o.CompletionPercentage = reader.GetOrdinal(ColumnCompletionPercentage.Name); o.SetDTOField(o.CompletionPercentage);
            o.ResourceName = reader.GetOrdinal(ColumnResourceName.Name); o.SetDTOField(o.ResourceName);
            o.PlannedStartDate = reader.GetOrdinal(ColumnPlannedStartDate.Name); o.SetDTOField(o.PlannedStartDate);
            o.PlannedStartTime = reader.GetOrdinal(ColumnPlannedStartTime.Name); o.SetDTOField(o.PlannedStartTime);
            o.PlannedStopDate = reader.GetOrdinal(ColumnPlannedStopDate.Name); o.SetDTOField(o.PlannedStopDate);
            o.PlannedStopTime = reader.GetOrdinal(ColumnPlannedStopTime.Name); o.SetDTOField(o.PlannedStopTime);
            o.OriginalRemark = reader.GetOrdinal(ColumnOriginalRemark.Name); o.SetDTOField(o.OriginalRemark);
            o.PreviousActivity = reader.GetOrdinal(ColumnPreviousActivity.Name); o.SetDTOField(o.PreviousActivity);
            o.MachineCode = reader.GetOrdinal(ColumnMachineCode.Name); o.SetDTOField(o.MachineCode);
            o.ResourceUnitOfMeasureText = reader.GetOrdinal(ColumnResourceUnitOfMeasureText.Name); o.SetDTOField(o.ResourceUnitOfMeasureText);
            o.TimePerResourceUnit = reader.GetOrdinal(ColumnTimePerResourceUnit.Name); o.SetDTOField(o.TimePerResourceUnit);
            o.LaborEmployeeNumber = reader.GetOrdinal(ColumnLaborEmployeeNumber.Name); o.SetDTOField(o.LaborEmployeeNumber);
            // The object is returned as the base type and GetDTO casts it back, so callers must
            // pass it on unchanged.
            return o;
        }

        /// <summary>
        /// Builds one DTOActivity from the reader's current row, using ordinals from
        /// GetColumnOrdinals. It sets the typed properties first and then adds every unmarked field
        /// to UserFields under its reader name. Last, it flags the object as existing and clears
        /// its dirty flags. A coded value outside its converter's list throws, and no DTO is
        /// returned for that row.
        /// </summary>
        public override DTOActivity GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOActivity();
            // as gives null for any LWColumnOrdinals other than this class's ColumnOrdinals, and
            // the next line dereferences o. Callers therefore have to pass the object returned by
            // this class's GetColumnOrdinals.
            var o = ordinals as ColumnOrdinals;
            // Each guard skips a property whose ordinal is negative. The value from GetStringNull
            // goes to VVActivityToEnum, which turns null into a null enum and a code such as "M"
            // into Meeting.
            if (o.Activity >= 0) dto.Activity = VVActivityToEnum(GetStringNull(reader, o.Activity));
            if (o.AssignedBy >= 0) dto.AssignedBy = GetInt16Null(reader, o.AssignedBy);
            if (o.EmployeeID >= 0) dto.EmployeeID = GetIntNull(reader, o.EmployeeID);
            if (o.StartTime >= 0) dto.StartTime = GetIntNull(reader, o.StartTime);
            if (o.CardCode >= 0) dto.CardCode = GetStringNull(reader, o.CardCode);
            // ActivityNumber is the only property read with GetInt instead of a nullable getter,
            // so it is the one typed value here that is a plain int.
            if (o.ActivityNumber >= 0) dto.ActivityNumber = GetInt(reader, o.ActivityNumber);
            if (o.ClosedActivity >= 0) dto.ClosedActivity = GetBoolNull(reader, o.ClosedActivity);
            if (o.Details >= 0) dto.Details = GetStringNull(reader, o.Details);
            if (o.LinkedDocEntry >= 0) dto.LinkedDocEntry = GetStringNull(reader, o.LinkedDocEntry);
            if (o.LinkedDocNumber >= 0) dto.LinkedDocNumber = GetStringNull(reader, o.LinkedDocNumber);
            // A stored "17" becomes SalesOrder. A code missing from VVLinkedDocumentToEnum's
            // switch throws an Exception whose message contains the code.
            if (o.LinkedDocument >= 0) dto.LinkedDocument = VVLinkedDocumentToEnum(GetStringNull(reader, o.LinkedDocument));
            if (o.Duration >= 0) dto.Duration = GetDecimalNull(reader, o.Duration);
            if (o.DurationUoM >= 0) dto.DurationUoM = VVDurationUoMToEnum(GetStringNull(reader, o.DurationUoM));
            if (o.EndDate >= 0) dto.EndDate = GetDateTimeNull(reader, o.EndDate);
            if (o.EndTime >= 0) dto.EndTime = GetIntNull(reader, o.EndTime);
            if (o.IsInactive >= 0) dto.IsInactive = GetBoolNull(reader, o.IsInactive);
            if (o.IsPersonal >= 0) dto.IsPersonal = GetBoolNull(reader, o.IsPersonal);
            if (o.Priority >= 0) dto.Priority = VVPriorityToEnum(GetStringNull(reader, o.Priority));
            if (o.StartDate >= 0) dto.StartDate = GetDateTimeNull(reader, o.StartDate);
            if (o.SeriesNumber >= 0) dto.SeriesNumber = GetIntNull(reader, o.SeriesNumber);
            if (o.ErrorDescription >= 0) dto.ErrorDescription = GetStringNull(reader, o.ErrorDescription);
            if (o.ItemCodeOnError >= 0) dto.ItemCodeOnError = GetStringNull(reader, o.ItemCodeOnError);
            if (o.ItemQuantityOnError >= 0) dto.ItemQuantityOnError = GetDecimalNull(reader, o.ItemQuantityOnError);
            if (o.SBNumbersOnError >= 0) dto.SBNumbersOnError = GetStringNull(reader, o.SBNumbersOnError);
            if (o.DurationInMinutes >= 0) dto.DurationInMinutes = GetDecimalNull(reader, o.DurationInMinutes);
            if (o.ResourceQuantity >= 0) dto.ResourceQuantity = GetDecimalNull(reader, o.ResourceQuantity);
            if (o.LastBookingDate >= 0) dto.LastBookingDate = GetDateTimeNull(reader, o.LastBookingDate);
            if (o.LastBookingTime >= 0) dto.LastBookingTime = GetTimeSpanNull(reader, o.LastBookingTime);
            if (o.ResUnitsPerTimePeriod >= 0) dto.ResUnitsPerTimePeriod = GetIntNull(reader, o.ResUnitsPerTimePeriod);
            // Numeric coded columns go through GetIntNull and then the int? converters. A stored 0
            // therefore becomes None, not null, and only a null from GetIntNull stays null.
            if (o.BookingType >= 0) dto.BookingType = VVBookingTypeToEnum(GetIntNull(reader, o.BookingType));
            if (o.BookingStatus >= 0) dto.BookingStatus = VVBookingStatusToEnum(GetIntNull(reader, o.BookingStatus));
            if (o.LineNumber >= 0) dto.LineNumber = GetIntNull(reader, o.LineNumber);
            if (o.Subject >= 0) dto.Subject = GetInt16Null(reader, o.Subject);
            if (o.ActivityType >= 0) dto.ActivityType = GetInt16Null(reader, o.ActivityType);
            if (o.Status >= 0) dto.Status = GetIntNull(reader, o.Status);
            if (o.MobileWorkerActivityType >= 0) dto.MobileWorkerActivityType = GetBoolNull(reader, o.MobileWorkerActivityType);
            if (o.ResourceCode >= 0) dto.ResourceCode = GetStringNull(reader, o.ResourceCode);
            if (o.MaterialError >= 0) dto.MaterialError = GetBoolNull(reader, o.MaterialError);
            if (o.ResourceError >= 0) dto.ResourceError = GetBoolNull(reader, o.ResourceError);
            if (o.ProductError >= 0) dto.ProductError = GetBoolNull(reader, o.ProductError);
            if (o.ByProductError >= 0) dto.ByProductError = GetBoolNull(reader, o.ByProductError);
            if (o.ProductQuantity >= 0) dto.ProductQuantity = GetDecimalNull(reader, o.ProductQuantity);
            if (o.Finished >= 0) dto.Finished = GetBoolNull(reader, o.Finished);
            if (o.CompletionPercentage >= 0) dto.CompletionPercentage = GetDecimalNull(reader, o.CompletionPercentage);
            if (o.ResourceName >= 0) dto.ResourceName = GetStringNull(reader, o.ResourceName);
            if (o.PlannedStartDate >= 0) dto.PlannedStartDate = GetDateTimeNull(reader, o.PlannedStartDate);
            if (o.PlannedStartTime >= 0) dto.PlannedStartTime = GetTimeSpanNull(reader, o.PlannedStartTime);
            if (o.PlannedStopDate >= 0) dto.PlannedStopDate = GetDateTimeNull(reader, o.PlannedStopDate);
            if (o.PlannedStopTime >= 0) dto.PlannedStopTime = GetTimeSpanNull(reader, o.PlannedStopTime);
            if (o.OriginalRemark >= 0) dto.OriginalRemark = GetStringNull(reader, o.OriginalRemark);
            if (o.PreviousActivity >= 0) dto.PreviousActivity = GetIntNull(reader, o.PreviousActivity);
            if (o.MachineCode >= 0) dto.MachineCode = GetStringNull(reader, o.MachineCode);
            if (o.ResourceUnitOfMeasureText >= 0) dto.ResourceUnitOfMeasureText = GetStringNull(reader, o.ResourceUnitOfMeasureText);
            if (o.TimePerResourceUnit >= 0) dto.TimePerResourceUnit = GetStringNull(reader, o.TimePerResourceUnit);
            if (o.LaborEmployeeNumber >= 0) dto.LaborEmployeeNumber = GetIntNull(reader, o.LaborEmployeeNumber);
            // Collects every field that GetColumnOrdinals did not mark. For example, if a reader
            // has 57 fields and the 55 mapped ones are marked, the other two go into UserFields.
            // The loop bound is this row reader's FieldCount, which must match the count the
            // ordinals were built with.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!o.DTOFields[i])
                {
                    // The key is the column name exactly as GetName returns it, and the value is
                    // whatever GetValueNull reads for that field.
                    dto.UserFields.Add(reader.GetName(i), GetValueNull(reader, i));
                }
            }

            // Set only after all the reads succeed, so a row that throws during conversion never
            // yields a DTO marked as existing.
            dto.IsNew = false;
            // Runs after every property assignment, so it clears any dirty marks those assignments
            // left. A DTO returned here therefore yields an empty collection from
            // GetParametersForUpdate until the caller changes a property.
            dto.ResetDirtyFields();
            return dto;
        }

        /// <summary>
        /// Adds a parameter for each of the 31 UserField columns, in the order of the Columns
        /// array, even when the DTO value is null or unchanged. The 24 columns with attribute None,
        /// ActivityNumber among them, get no parameter here. Only the two booking enums are
        /// converted; all other values go to LWParameter as the DTO holds them.
        /// </summary>
        public override LWParameterCollection GetParametersForInsert(DTOActivity dto)
        {
            LWParameterCollection parameters = new LWParameterCollection();
            parameters.Add(new LWParameter(ColumnErrorDescription, dto.ErrorDescription));
            parameters.Add(new LWParameter(ColumnItemCodeOnError, dto.ItemCodeOnError));
            parameters.Add(new LWParameter(ColumnItemQuantityOnError, dto.ItemQuantityOnError));
            parameters.Add(new LWParameter(ColumnSBNumbersOnError, dto.SBNumbersOnError));
            parameters.Add(new LWParameter(ColumnDurationInMinutes, dto.DurationInMinutes));
            parameters.Add(new LWParameter(ColumnResourceQuantity, dto.ResourceQuantity));
            parameters.Add(new LWParameter(ColumnLastBookingDate, dto.LastBookingDate));
            parameters.Add(new LWParameter(ColumnLastBookingTime, dto.LastBookingTime));
            parameters.Add(new LWParameter(ColumnResUnitsPerTimePeriod, dto.ResUnitsPerTimePeriod));
            // BookingType and BookingStatus are the only converted values: BookingStatus.Completed
            // is sent as 2, and a null enum is sent as a null int.
            parameters.Add(new LWParameter(ColumnBookingType, VVBookingTypeToInt(dto.BookingType)));
            parameters.Add(new LWParameter(ColumnBookingStatus, VVBookingStatusToInt(dto.BookingStatus)));
            parameters.Add(new LWParameter(ColumnLineNumber, dto.LineNumber));
            // The Y/N flags are passed as bool?. This method does not turn them into "Y" or "N".
            parameters.Add(new LWParameter(ColumnMobileWorkerActivityType, dto.MobileWorkerActivityType));
            parameters.Add(new LWParameter(ColumnResourceCode, dto.ResourceCode));
            parameters.Add(new LWParameter(ColumnMaterialError, dto.MaterialError));
            parameters.Add(new LWParameter(ColumnResourceError, dto.ResourceError));
            parameters.Add(new LWParameter(ColumnProductError, dto.ProductError));
            parameters.Add(new LWParameter(ColumnByProductError, dto.ByProductError));
            parameters.Add(new LWParameter(ColumnProductQuantity, dto.ProductQuantity));
            parameters.Add(new LWParameter(ColumnFinished, dto.Finished));
            parameters.Add(new LWParameter(ColumnCompletionPercentage, dto.CompletionPercentage));
            parameters.Add(new LWParameter(ColumnResourceName, dto.ResourceName));
            parameters.Add(new LWParameter(ColumnPlannedStartDate, dto.PlannedStartDate));
            parameters.Add(new LWParameter(ColumnPlannedStartTime, dto.PlannedStartTime));
            parameters.Add(new LWParameter(ColumnPlannedStopDate, dto.PlannedStopDate));
            parameters.Add(new LWParameter(ColumnPlannedStopTime, dto.PlannedStopTime));
            parameters.Add(new LWParameter(ColumnOriginalRemark, dto.OriginalRemark));
            parameters.Add(new LWParameter(ColumnMachineCode, dto.MachineCode));
            parameters.Add(new LWParameter(ColumnResourceUnitOfMeasureText, dto.ResourceUnitOfMeasureText));
            parameters.Add(new LWParameter(ColumnTimePerResourceUnit, dto.TimePerResourceUnit));
            parameters.Add(new LWParameter(ColumnLaborEmployeeNumber, dto.LaborEmployeeNumber));
            return parameters;
        }

        /// <summary>
        /// Covers the same 31 columns in the same order as GetParametersForInsert, but adds each
        /// one only when its DirtyFields flag is set. If only Finished and ResourceCode were
        /// changed, the collection holds just those two parameters; with no flag set it comes back
        /// empty.
        /// </summary>
        public override LWParameterCollection GetParametersForUpdate(DTOActivity dto)
        {
            LWParameterCollection parameters = new LWParameterCollection();
            if (dto.DirtyFields.ErrorDescription) parameters.Add(new LWParameter(ColumnErrorDescription, dto.ErrorDescription));
            if (dto.DirtyFields.ItemCodeOnError) parameters.Add(new LWParameter(ColumnItemCodeOnError, dto.ItemCodeOnError));
            if (dto.DirtyFields.ItemQuantityOnError) parameters.Add(new LWParameter(ColumnItemQuantityOnError, dto.ItemQuantityOnError));
            if (dto.DirtyFields.SBNumbersOnError) parameters.Add(new LWParameter(ColumnSBNumbersOnError, dto.SBNumbersOnError));
            if (dto.DirtyFields.DurationInMinutes) parameters.Add(new LWParameter(ColumnDurationInMinutes, dto.DurationInMinutes));
            if (dto.DirtyFields.ResourceQuantity) parameters.Add(new LWParameter(ColumnResourceQuantity, dto.ResourceQuantity));
            if (dto.DirtyFields.LastBookingDate) parameters.Add(new LWParameter(ColumnLastBookingDate, dto.LastBookingDate));
            if (dto.DirtyFields.LastBookingTime) parameters.Add(new LWParameter(ColumnLastBookingTime, dto.LastBookingTime));
            if (dto.DirtyFields.ResUnitsPerTimePeriod) parameters.Add(new LWParameter(ColumnResUnitsPerTimePeriod, dto.ResUnitsPerTimePeriod));
            // The conversion runs only when the field is dirty, so VVBookingTypeToInt can throw
            // here only if BookingType was changed.
            if (dto.DirtyFields.BookingType) parameters.Add(new LWParameter(ColumnBookingType, VVBookingTypeToInt(dto.BookingType)));
            if (dto.DirtyFields.BookingStatus) parameters.Add(new LWParameter(ColumnBookingStatus, VVBookingStatusToInt(dto.BookingStatus)));
            if (dto.DirtyFields.LineNumber) parameters.Add(new LWParameter(ColumnLineNumber, dto.LineNumber));
            if (dto.DirtyFields.MobileWorkerActivityType) parameters.Add(new LWParameter(ColumnMobileWorkerActivityType, dto.MobileWorkerActivityType));
            if (dto.DirtyFields.ResourceCode) parameters.Add(new LWParameter(ColumnResourceCode, dto.ResourceCode));
            if (dto.DirtyFields.MaterialError) parameters.Add(new LWParameter(ColumnMaterialError, dto.MaterialError));
            if (dto.DirtyFields.ResourceError) parameters.Add(new LWParameter(ColumnResourceError, dto.ResourceError));
            if (dto.DirtyFields.ProductError) parameters.Add(new LWParameter(ColumnProductError, dto.ProductError));
            if (dto.DirtyFields.ByProductError) parameters.Add(new LWParameter(ColumnByProductError, dto.ByProductError));
            if (dto.DirtyFields.ProductQuantity) parameters.Add(new LWParameter(ColumnProductQuantity, dto.ProductQuantity));
            if (dto.DirtyFields.Finished) parameters.Add(new LWParameter(ColumnFinished, dto.Finished));
            if (dto.DirtyFields.CompletionPercentage) parameters.Add(new LWParameter(ColumnCompletionPercentage, dto.CompletionPercentage));
            if (dto.DirtyFields.ResourceName) parameters.Add(new LWParameter(ColumnResourceName, dto.ResourceName));
            if (dto.DirtyFields.PlannedStartDate) parameters.Add(new LWParameter(ColumnPlannedStartDate, dto.PlannedStartDate));
            if (dto.DirtyFields.PlannedStartTime) parameters.Add(new LWParameter(ColumnPlannedStartTime, dto.PlannedStartTime));
            if (dto.DirtyFields.PlannedStopDate) parameters.Add(new LWParameter(ColumnPlannedStopDate, dto.PlannedStopDate));
            if (dto.DirtyFields.PlannedStopTime) parameters.Add(new LWParameter(ColumnPlannedStopTime, dto.PlannedStopTime));
            if (dto.DirtyFields.OriginalRemark) parameters.Add(new LWParameter(ColumnOriginalRemark, dto.OriginalRemark));
            if (dto.DirtyFields.MachineCode) parameters.Add(new LWParameter(ColumnMachineCode, dto.MachineCode));
            if (dto.DirtyFields.ResourceUnitOfMeasureText) parameters.Add(new LWParameter(ColumnResourceUnitOfMeasureText, dto.ResourceUnitOfMeasureText));
            if (dto.DirtyFields.TimePerResourceUnit) parameters.Add(new LWParameter(ColumnTimePerResourceUnit, dto.TimePerResourceUnit));
            if (dto.DirtyFields.LaborEmployeeNumber) parameters.Add(new LWParameter(ColumnLaborEmployeeNumber, dto.LaborEmployeeNumber));
            return parameters;
        }

        /// <summary>
        /// Maps a stored Activity code to the enum. A switch on a string compares exactly and is
        /// case-sensitive, so "c" or "X" reaches default and throws. Null returns null instead of
        /// throwing, which lets GetDTO pass null values straight through.
        /// </summary>
        public DTOActivity.VVActivity? VVActivityToEnum(string value)
        {
            switch(value)
            {
                case null:
                    return null;
                case "C":
                    return DTOActivity.VVActivity.PhoneCall;
                case "M":
                    return DTOActivity.VVActivity.Meeting;
                case "T":
                    return DTOActivity.VVActivity.Task;
                case "E":
                    return DTOActivity.VVActivity.Note;
                case "P":
                    return DTOActivity.VVActivity.Campaign;
                case "N":
                    return DTOActivity.VVActivity.Other;
            default:
                throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// The inverse of VVActivityToEnum; a null enum gives null. The switch has no default, so
        /// an enum value outside the six cases, such as one cast from an int, falls through to the
        /// throw after the switch.
        /// </summary>
        public string VVActivityToString(DTOActivity.VVActivity? value)
        {
            if (!value.HasValue)
                return null;

            switch(value.Value)
            {
                case DTOActivity.VVActivity.PhoneCall:
                    return "C";
                case DTOActivity.VVActivity.Meeting:
                    return "M";
                case DTOActivity.VVActivity.Task:
                    return "T";
                case DTOActivity.VVActivity.Note:
                    return "E";
                case DTOActivity.VVActivity.Campaign:
                    return "P";
                case DTOActivity.VVActivity.Other:
                    return "N";
            }

            // Nullable ToString returns the enum's member name, or its number when the value has
            // no name, so the message shows the number for a cast value with no name.
            throw new Exception("Invalid value: " + value.ToString());
        }

        /// <summary>
        /// Maps stored linked-document codes to the enum by exact string match; each case mirrors
        /// an entry in the LinkedDocument list in InitializeColumns. "4" returns Items and "46"
        /// returns OutgoingPayment, while a code with a leading zero, such as "04", matches no case
        /// and throws.
        /// </summary>
        public DTOActivity.VVLinkedDocument? VVLinkedDocumentToEnum(string value)
        {
            switch(value)
            {
                case null:
                    return null;
                case "13":
                    return DTOActivity.VVLinkedDocument.ARInvoice;
                case "14":
                    return DTOActivity.VVLinkedDocument.ARCreditMemo;
                case "15":
                    return DTOActivity.VVLinkedDocument.Delivery;
                case "16":
                    return DTOActivity.VVLinkedDocument.Return;
                case "17":
                    return DTOActivity.VVLinkedDocument.SalesOrder;
                case "18":
                    return DTOActivity.VVLinkedDocument.APInvoice;
                case "19":
                    return DTOActivity.VVLinkedDocument.APCreditMemo;
                case "20":
                    return DTOActivity.VVLinkedDocument.GoodsReceiptPO;
                case "21":
                    return DTOActivity.VVLinkedDocument.GoodsReturn;
                case "22":
                    return DTOActivity.VVLinkedDocument.PurchaseOrder;
                case "23":
                    return DTOActivity.VVLinkedDocument.SalesQuotation;
                case "24":
                    return DTOActivity.VVLinkedDocument.IncomingPayment;
                case "25":
                    return DTOActivity.VVLinkedDocument.Deposit;
                case "30":
                    return DTOActivity.VVLinkedDocument.JournalEntry;
                case "46":
                    return DTOActivity.VVLinkedDocument.OutgoingPayment;
                case "57":
                    return DTOActivity.VVLinkedDocument.ChecksForPayment;
                case "59":
                    return DTOActivity.VVLinkedDocument.GoodsReceipt;
                case "60":
                    return DTOActivity.VVLinkedDocument.GoodsIssue;
                case "1250000001":
                    return DTOActivity.VVLinkedDocument.InventoryTransferRequest;
                case "67":
                    return DTOActivity.VVLinkedDocument.InventoryTransfer;
                case "68":
                    return DTOActivity.VVLinkedDocument.WorkOrder;
                case "69":
                    return DTOActivity.VVLinkedDocument.LandedCosts;
                case "132":
                    return DTOActivity.VVLinkedDocument.CorrectionInvoice;
                case "162":
                    return DTOActivity.VVLinkedDocument.MaterialRevaluation;
                case "202":
                    return DTOActivity.VVLinkedDocument.ProductionOrder;
                case "203":
                    return DTOActivity.VVLinkedDocument.ARDownPayment;
                case "204":
                    return DTOActivity.VVLinkedDocument.APDownPayment;
                case "140000009":
                    return DTOActivity.VVLinkedDocument.OutgoingExciseInvoice;
                case "140000010":
                    return DTOActivity.VVLinkedDocument.IncomingExciseInvoice;
                case "4":
                    return DTOActivity.VVLinkedDocument.Items;
                case "163":
                    return DTOActivity.VVLinkedDocument.APCorrectionInvoice;
                case "164":
                    return DTOActivity.VVLinkedDocument.APCorrectionInvoiceReversal;
                case "165":
                    return DTOActivity.VVLinkedDocument.ARCorrectionInvoice;
                case "166":
                    return DTOActivity.VVLinkedDocument.ARCorrectionInvoiceReversal;
                case "1320000012":
                    return DTOActivity.VVLinkedDocument.Campaign;
                case "540000006":
                    return DTOActivity.VVLinkedDocument.PurchaseQuotation;
                case "1250000025":
                    return DTOActivity.VVLinkedDocument.BlanketAgreements;
                case "1470000113":
                    return DTOActivity.VVLinkedDocument.PurchaseRequest;
            // Unlisted codes end up here and the message includes the code. A null never reaches
            // this line, because case null returns first.
            default:
                throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// The inverse of VVLinkedDocumentToEnum, returning the code string; PurchaseRequest gives
        /// "1470000113", and null gives null.
        /// </summary>
        public string VVLinkedDocumentToString(DTOActivity.VVLinkedDocument? value)
        {
            if (!value.HasValue)
                return null;

            switch(value.Value)
            {
                case DTOActivity.VVLinkedDocument.ARInvoice:
                    return "13";
                case DTOActivity.VVLinkedDocument.ARCreditMemo:
                    return "14";
                case DTOActivity.VVLinkedDocument.Delivery:
                    return "15";
                case DTOActivity.VVLinkedDocument.Return:
                    return "16";
                case DTOActivity.VVLinkedDocument.SalesOrder:
                    return "17";
                case DTOActivity.VVLinkedDocument.APInvoice:
                    return "18";
                case DTOActivity.VVLinkedDocument.APCreditMemo:
                    return "19";
                case DTOActivity.VVLinkedDocument.GoodsReceiptPO:
                    return "20";
                case DTOActivity.VVLinkedDocument.GoodsReturn:
                    return "21";
                case DTOActivity.VVLinkedDocument.PurchaseOrder:
                    return "22";
                case DTOActivity.VVLinkedDocument.SalesQuotation:
                    return "23";
                case DTOActivity.VVLinkedDocument.IncomingPayment:
                    return "24";
                case DTOActivity.VVLinkedDocument.Deposit:
                    return "25";
                case DTOActivity.VVLinkedDocument.JournalEntry:
                    return "30";
                case DTOActivity.VVLinkedDocument.OutgoingPayment:
                    return "46";
                case DTOActivity.VVLinkedDocument.ChecksForPayment:
                    return "57";
                case DTOActivity.VVLinkedDocument.GoodsReceipt:
                    return "59";
                case DTOActivity.VVLinkedDocument.GoodsIssue:
                    return "60";
                case DTOActivity.VVLinkedDocument.InventoryTransferRequest:
                    return "1250000001";
                case DTOActivity.VVLinkedDocument.InventoryTransfer:
                    return "67";
                case DTOActivity.VVLinkedDocument.WorkOrder:
                    return "68";
                case DTOActivity.VVLinkedDocument.LandedCosts:
                    return "69";
                case DTOActivity.VVLinkedDocument.CorrectionInvoice:
                    return "132";
                case DTOActivity.VVLinkedDocument.MaterialRevaluation:
                    return "162";
                case DTOActivity.VVLinkedDocument.ProductionOrder:
                    return "202";
                case DTOActivity.VVLinkedDocument.ARDownPayment:
                    return "203";
                case DTOActivity.VVLinkedDocument.APDownPayment:
                    return "204";
                case DTOActivity.VVLinkedDocument.OutgoingExciseInvoice:
                    return "140000009";
                case DTOActivity.VVLinkedDocument.IncomingExciseInvoice:
                    return "140000010";
                case DTOActivity.VVLinkedDocument.Items:
                    return "4";
                case DTOActivity.VVLinkedDocument.APCorrectionInvoice:
                    return "163";
                case DTOActivity.VVLinkedDocument.APCorrectionInvoiceReversal:
                    return "164";
                case DTOActivity.VVLinkedDocument.ARCorrectionInvoice:
                    return "165";
                case DTOActivity.VVLinkedDocument.ARCorrectionInvoiceReversal:
                    return "166";
                case DTOActivity.VVLinkedDocument.Campaign:
                    return "1320000012";
                case DTOActivity.VVLinkedDocument.PurchaseQuotation:
                    return "540000006";
                case DTOActivity.VVLinkedDocument.BlanketAgreements:
                    return "1250000025";
                case DTOActivity.VVLinkedDocument.PurchaseRequest:
                    return "1470000113";
            }

            throw new Exception("Invalid value: " + value.ToString());
        }

        /// <summary>
        /// Maps the four DurationUoM letters. Here "M" is Minutes, whatever the Activity converter
        /// does with the same letter.
        /// </summary>
        public DTOActivity.VVDurationUoM? VVDurationUoMToEnum(string value)
        {
            switch(value)
            {
                case null:
                    return null;
                case "S":
                    return DTOActivity.VVDurationUoM.Seconds;
                case "M":
                    return DTOActivity.VVDurationUoM.Minutes;
                case "H":
                    return DTOActivity.VVDurationUoM.Hours;
                case "D":
                    return DTOActivity.VVDurationUoM.Days;
            default:
                throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// The inverse of VVDurationUoMToEnum with the same four letters. Null gives null, and an
        /// enum value with no matching case throws after the switch.
        /// </summary>
        public string VVDurationUoMToString(DTOActivity.VVDurationUoM? value)
        {
            if (!value.HasValue)
                return null;

            switch(value.Value)
            {
                case DTOActivity.VVDurationUoM.Seconds:
                    return "S";
                case DTOActivity.VVDurationUoM.Minutes:
                    return "M";
                case DTOActivity.VVDurationUoM.Hours:
                    return "H";
                case DTOActivity.VVDurationUoM.Days:
                    return "D";
            }

            throw new Exception("Invalid value: " + value.ToString());
        }

        /// <summary>
        /// Priority codes are compared as strings, so "1" gives Normal, while " 1" or "01" reaches
        /// default and throws.
        /// </summary>
        public DTOActivity.VVPriority? VVPriorityToEnum(string value)
        {
            switch(value)
            {
                case null:
                    return null;
                case "0":
                    return DTOActivity.VVPriority.Low;
                case "1":
                    return DTOActivity.VVPriority.Normal;
                case "2":
                    return DTOActivity.VVPriority.High;
            default:
                throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// Returns "0", "1" or "2" for Low, Normal and High, and null for a null enum. Any other
        /// enum value falls through to the throw.
        /// </summary>
        public string VVPriorityToString(DTOActivity.VVPriority? value)
        {
            if (!value.HasValue)
                return null;

            switch(value.Value)
            {
                case DTOActivity.VVPriority.Low:
                    return "0";
                case DTOActivity.VVPriority.Normal:
                    return "1";
                case DTOActivity.VVPriority.High:
                    return "2";
            }

            throw new Exception("Invalid value: " + value.ToString());
        }

        /// <summary>
        /// Because the switch is on int?, case null can match a missing value. 0 is listed last but
        /// still maps to None, because cases match by value, not by order. A stored 4 or -1 throws.
        /// </summary>
        public DTOActivity.VVBookingType? VVBookingTypeToEnum(int? value)
        {
            switch(value)
            {
                case null:
                    return null;
                case 1:
                    return DTOActivity.VVBookingType.Job;
                case 2:
                    return DTOActivity.VVBookingType.Setup;
                case 3:
                    return DTOActivity.VVBookingType.Error;
                case 0:
                    return DTOActivity.VVBookingType.None;
            default:
                throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// The inverse of VVBookingTypeToEnum, used by both parameter builders. It returns int?, so
        /// a null enum becomes a null parameter value, not 0.
        /// </summary>
        public int? VVBookingTypeToInt(DTOActivity.VVBookingType? value)
        {
            if (!value.HasValue)
                return null;

            switch(value.Value)
            {
                case DTOActivity.VVBookingType.Job:
                    return 1;
                case DTOActivity.VVBookingType.Setup:
                    return 2;
                case DTOActivity.VVBookingType.Error:
                    return 3;
                case DTOActivity.VVBookingType.None:
                    return 0;
            }

            throw new Exception("Invalid value: " + value.ToString());
        }

        /// <summary>
        /// Same shape as VVBookingTypeToEnum but for BookingStatus: 1 is Started, 2 Completed, 3
        /// Partial and 0 None; any other number throws.
        /// </summary>
        public DTOActivity.VVBookingStatus? VVBookingStatusToEnum(int? value)
        {
            switch(value)
            {
                case null:
                    return null;
                case 1:
                    return DTOActivity.VVBookingStatus.Started;
                case 2:
                    return DTOActivity.VVBookingStatus.Completed;
                case 3:
                    return DTOActivity.VVBookingStatus.Partial;
                case 0:
                    return DTOActivity.VVBookingStatus.None;
            default:
                throw new Exception("Invalid value: " + value);
            }
        }

        /// <summary>
        /// The inverse of VVBookingStatusToEnum: Partial gives 3, and a null enum gives null, which
        /// GetParametersForInsert passes straight into the BookingStatus parameter.
        /// </summary>
        public int? VVBookingStatusToInt(DTOActivity.VVBookingStatus? value)
        {
            if (!value.HasValue)
                return null;

            switch(value.Value)
            {
                case DTOActivity.VVBookingStatus.Started:
                    return 1;
                case DTOActivity.VVBookingStatus.Completed:
                    return 2;
                case DTOActivity.VVBookingStatus.Partial:
                    return 3;
                case DTOActivity.VVBookingStatus.None:
                    return 0;
            }

            throw new Exception("Invalid value: " + value.ToString());
        }
    }
}
