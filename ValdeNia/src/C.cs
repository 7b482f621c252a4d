using System;
using System.Linq;

namespace ValdeNia
{
    /// <summary>
    /// Every member is a public const, so its value is copied into each assembly that uses it at
    /// compile time. Changing a value here takes effect elsewhere only after those assemblies are
    /// rebuilt.
    /// </summary>
    public class C
    {
        /// <summary>
        /// Product field names
        /// </summary>
        public const string PRODUCTNAME = "ProductName";
        /// <summary>
        /// This and the next field name are held apart from the table-specific constants and are
        /// not tied to one table prefix. Keep them in step with whatever row shape they are read
        /// from.
        /// </summary>
        public const string PRODUCTUOM = "ProductUoM";
        /// <summary>
        /// This value is "ProductCode", while the production order and item tables use "ItemCode"
        /// for the product. The two must not be used in place of each other.
        /// </summary>
        public const string PRODUCTCODE = "ProductCode";

        /// <summary>
        /// Variables to be replaced on the query string of the user query in the Production Order Line table.
        /// </summary>
        public const string JOBRATIO_PARAM_EMPLOYEE = "{EMPLOYEE}";
        /// <summary>
        /// These tokens are matched literally, braces included, against the user query text.
        /// Renaming one means every stored query that contains the old token must change too.
        /// </summary>
        public const string JOBRATIO_PARAM_ACTIVITYTYPE = "{TYPE}";
        /// <summary>
        /// This token is replaced by the activity status, next to the employee and activity type
        /// tokens above.
        /// </summary>
        public const string JOBRATIO_PARAM_ACTIVITYSTATUS = "{STATUS}";
        /// <summary>
        /// The form id is kept as a string, not an int, so comparing it with an int needs an
        /// explicit conversion.
        /// </summary>
        public const string FORMID_ACTIVITY = "651";
        /// <summary>
        /// This holds the same text as ACTIVITY__LINENUMBER. Both refer to one field, so a rename
        /// must change both or lookups through one name will miss.
        /// </summary>
        public const string UID_ACTIVITY_LINENUMBER = "U_BXPLineNum";
        /// <summary>
        /// This holds the same text as ACTIVITY__RESOURCECODE and must stay equal to it.
        /// </summary>
        public const string UID_ACTIVITY_RESOURCECODE = "U_BXPResCode";
        /// <summary>
        /// This holds the same text as ACTIVITY__RESOURCENAME and must stay equal to it.
        /// </summary>
        public const string UID_ACTIVITY_RESOURCENAME = "U_BXPResName";

        #region General used

        /// <summary>
        /// Flag fields in this class store "N" and "Y" as one-letter strings, not booleans. C#
        /// string equality is case-sensitive, so "y" does not match YES.
        /// </summary>
        public const string NO = "N";
        /// <summary>
        /// Flag fields for the booking configuration and items are expected to hold this value or
        /// NO.
        /// </summary>
        public const string YES = "Y";
        #endregion

        #region Production Order
        /// <summary>
        /// Code is 'OWOR'
        /// </summary>
        public const string PRODUCTIONORDER = "OWOR";
        /// <summary>
        /// Internal number of the production order = "DocEntry"
        /// </summary>
        public const string PRODUCTIONORDER__DOCENTRY = "DocEntry";
        /// <summary>
        /// Number of the production order = "DocNum"
        /// </summary>
        public const string PRODUCTIONORDER__DOCNUM = "DocNum";
        /// <summary>
        /// Product code of the product a the production order = "ItemCode"
        /// </summary>
        public const string PRODUCTIONORDER__PRODUCTCODE = "ItemCode";

        /// <summary>
        /// The status of the production order = "Status"
        /// </summary>
        public const string PRODUCTIONORDER__STATUS = "Status";
        /// <summary>
        /// The status of the production order planned = "P"
        /// </summary>
        public const string PRODUCTIONORDER__STATUS__PLANNED = "P";
        /// <summary>
        /// The status of the production order released = "R"
        /// </summary>
        public const string PRODUCTIONORDER__STATUS__RELEASED = "R";
        /// <summary>
        /// The status of the production order closed = "L"
        /// </summary>
        public const string PRODUCTIONORDER__STATUS__CLOSED = "L";
        /// <summary>
        /// The status of the production order cancelled = "C"
        /// </summary>
        public const string PRODUCTIONORDER__STATUS__CANCELED = "C";

        /// <summary>
        /// The planned quantity = "PlannedQty"
        /// </summary>
        public const string PRODUCTIONORDER__PLANNEDQUANTITY = "PlannedQty";

        /// <summary>
        /// The completed quantity = "CmpltQty"
        /// </summary>
        public const string PRODUCTIONORDER__COMPLETEDQUANTITY = "CmpltQty";

        /// <summary>
        /// The rejected quantity = "RjctQty"
        /// </summary>
        public const string PRODUCTIONORDER__REJECTEDQUANTITY = "RjctQty";

        /// <summary>
        /// The due date of the production order = "DueDate"
        /// </summary>
        public const string PRODUCTIONORDER__DUEDATE = "DueDate";

        /// <summary>
        /// The warehouse of the production order = "Warehouse"
        /// </summary>
        public const string PRODUCTIONORDER__WAREHOUSE = "Warehouse";

        /// <summary>
        /// The series of the production order = "Series"
        /// </summary>
        public const string PRODUCTIONORDER__SERIES = "Series";

        #endregion

        #region Employee

        /// <summary>
        /// This is the employee table. EMPLOYEE__EMPLOYEENUMBER is its key, and the
        /// resource-employee link refers to it through RESOURCESEMPLOYEE__EMPLOYEENO.
        /// </summary>
        public const string EMPLOYEE = "OHEM";

        /// <summary>
        /// The casing differs from RESOURCESEMPLOYEE__EMPLOYEENO ("EmpID"). Where names are matched
        /// case-sensitively, the two are not interchangeable.
        /// </summary>
        public const string EMPLOYEE__EMPLOYEENUMBER = "empID";
        /// <summary>
        /// Employee field names start with a lower-case letter. Keep that casing exactly as
        /// written.
        /// </summary>
        public const string EMPLOYEE__LASTNAME = "lastName";
        /// <summary>
        /// Keep this field name in the same lower-case-first form as the other employee fields.
        /// </summary>
        public const string EMPLOYEE__FIRSTNAME = "firstName";
        /// <summary>
        /// Keep this field name in the same lower-case-first form as the other employee fields.
        /// </summary>
        public const string EMPLOYEE__MIDDLENAME = "middleName";
        /// <summary>
        /// The gender field is stored as "sex". The values allowed in it are the two constants that
        /// follow.
        /// </summary>
        public const string EMPLOYEE__GENDER = "sex";
        /// <summary>
        /// This is a one-letter code for the gender field above, compared as a string.
        /// </summary>
        public const string EMPLOYEE__GENDER__FEMALE = "F";
        /// <summary>
        /// This is the other accepted gender code, besides "F".
        /// </summary>
        public const string EMPLOYEE__GENDER__MALE = "M";
        /// <summary>
        /// Keep this field name in the same lower-case-first form as the other employee fields.
        /// </summary>
        public const string EMPLOYEE__JOBTITLE = "jobTitle";
        /// <summary>
        /// The department field name is kept in its short form, "dept".
        /// </summary>
        public const string EMPLOYEE__DEPARTMENT = "dept";
        /// <summary>
        /// The external employee number is separate from the internal empID key. Do not use one
        /// where the other is expected.
        /// </summary>
        public const string EMPLOYEE__EXTEMPLOYEENO = "ExtEmpNo";
        #endregion
        /// <summary>
        /// Code is '@BXPMWBOOKCONF'
        /// </summary>
        public const string BOOKINGCONFIG = "@BXPMWBOOKCONF";

        /// <summary>
        /// Code of the booking configuration = 'Code'
        /// </summary>
        public const string BOOKINGCONFIG__CODE = "Code";

        /// <summary>
        /// Name of the booking configuration = 'Name'
        /// </summary>
        public const string BOOKINGCONFIG__NAME = "Name";

        /// <summary>
        /// Enforce planned setup time = 'U_EPlStp'
        /// </summary>
        public const string BOOKINGCONFIG__ENFORCEPLANNEDSETUP = "U_EPlStp";

        /// <summary>
        /// Prefill material quantities = 'U_FillMQ'
        /// </summary>
        public const string BOOKINGCONFIG__PREFILLMATERIALQUANTITIES = "U_FillMQ";

        /// <summary>
        /// Specifies the kind of query to provide the materials = 'U_MatQryTyp'
        /// A: All remaining materials in this Production Order, B: All remaining materials
        /// on this and less priority operations, M: All remaining materials assigned to the
        /// resource as Milestone, U: User query
        /// </summary>
        public const string BOOKINGCONFIG__MATERIALQUERYTYPE = "U_MatQryTyp";
        /// <summary>
        /// This material query type selects all remaining materials of the production order, as the
        /// summary above describes.
        /// </summary>
        public const string BOOKINGCONFIG__MATERIALQUERYTYPE__ALL = "A";
        /// <summary>
        /// This type also includes materials of lower-priority operations, so it returns at least
        /// as many rows as "A" for the same operation.
        /// </summary>
        public const string BOOKINGCONFIG__MATERIALQUERYTYPE__ALLABOVE = "B";
        /// <summary>
        /// This type takes only the materials assigned to the resource as a milestone.
        /// </summary>
        public const string BOOKINGCONFIG__MATERIALQUERYTYPE__RESOURCEASMILESTONE = "M";
        /// <summary>
        /// With this type the material list comes from a user query, not from a fixed selection.
        /// </summary>
        public const string BOOKINGCONFIG__MATERIALQUERYTYPE__USERQUERY = "U";

        /// <summary>
        /// The remark in the activties that ar eupdated = 'U_ActUpTxt'
        /// </summary>
        public const string BOOKINGCONFIG__ACTIVITYUPDATETEXT = "U_ActUpTxt";

        /// <summary>
        /// The remark in the activties that are created = 'U_ActCrTxt'
        /// </summary>
        public const string BOOKINGCONFIG__ACTIVITYCREATETEXT = "U_ActCrTxt";
        /// <summary>
        /// This is the activity text used for error bookings, alongside the create and update texts
        /// above.
        /// </summary>
        public const string BOOKINGCONFIG__ACTIVITYERRORTEXT = "U_ActErTxt";
        /// <summary>
        /// This booking configuration field holds the activity remark.
        /// </summary>
        public const string BOOKINGCONFIG__REMARK = "U_ActRemark";
        /// <summary>
        /// This is a Y/N flag in the booking configuration.
        /// </summary>
        public const string BOOKINGCONFIG__RESOURCEPICKINGALLOWED = "U_ResPickAllwd";

        /// <summary>
        /// Prefill by product quantities = 'U_FillBPQ'
        /// </summary>
        public const string BOOKINGCONFIG__PREFILLBYPRODUCTQUANTITIES = "U_FillBPQ";

        /// <summary>
        /// Activity error subject code 'U_ActErrSub'
        /// </summary>
        public const string BOOKINGCONFIG__ACTIVITYERRORSUBJECTCODE = "U_ActErrSub";

        /// <summary>
        /// Activity job subject type code = 'U_ActJobSub'
        /// </summary>
        public const string BOOKINGCONFIG__ACTIVITYJOBSUBJECTCODE = "U_ActJobSub";

        /// <summary>
        /// Activity setup subject code = 'U_ActSetSub'
        /// </summary>
        public const string BOOKINGCONFIG__ACTIVITYSETUPSUBJECTCODE = "U_ActSetSub";

        /// <summary>
        /// The status code of the started booking = 'U_ActStrtSt'
        /// </summary>
        public const string BOOKINGCONFIG__ACTIVITYSTARTEDSTATUSCODE = "U_ActStrtSt";

        /// <summary>
        /// The status code of the partial booking = 'U_ActPartSt'
        /// </summary>
        public const string BOOKINGCONFIG__ACTIVITYPARTIALSTATUSCODE = "U_ActPartSt";

        /// <summary>
        /// Can insert new materials = 'U_InsNewMat'
        /// </summary>
        public const string BOOKINGCONFIG__CANINSERTNEWMATERIALS = "U_InsNewMat";

        /// <summary>
        /// Setup bookings allowed = 'U_StpAllwd'
        /// </summary>
        public const string BOOKINGCONFIG__SETUPBOOKINGSALLOWED = "U_StpAllwd";

        /// <summary>
        /// This holds the status code given to a completed booking, alongside the started and
        /// partial status codes above.
        /// </summary>
        public const string BOOKINGCONFIG__ACTIVITYCOMPLETEDSTATUSCODE = "U_ActCompSt";
        /// <summary>
        /// This is a booking configuration field. Its values are not defined in this class.
        /// </summary>
        public const string BOOKINGCONFIG__RFPFORMAINPRODUCT = "U_RFPFMainProd";
        /// <summary>
        /// This is a Y/N flag for logging out after a booking.
        /// </summary>
        public const string BOOKINGCONFIG__LOGOUTAFTERBOOKING = "U_LogOutAB";
        /// <summary>
        /// Code is 'OCLT'
        /// </summary>
        public const string ACTIVITYTYPE = "OCLT";

        /// <summary>
        /// Code of the activity type = 'Code'
        /// </summary>
        public const string ACTIVITYTYPE__CODE = "Code";

        /// <summary>
        /// Name of the activity type = 'Name'
        /// </summary>
        public const string ACTIVITYTYPE__NAME = "Name";
        /// <summary>
        /// This field name and its codes repeat those under ACTIVITYSUBJECT. The two sets are kept
        /// as separate constants.
        /// </summary>
        public const string ACTIVITYTYPE__DATASOURCE = "DataSource";
        /// <summary>
        /// The data source codes are single characters and are compared case-sensitively.
        /// </summary>
        public const string ACTIVITYTYPE__DATASOURCE__UNKNOWN = "N";
        /// <summary>
        /// Each code stands for one origin of the record, as the constant name says.
        /// </summary>
        public const string ACTIVITYTYPE__DATASOURCE__INTERFACE = "I";
        /// <summary>
        /// The update origin uses "U".
        /// </summary>
        public const string ACTIVITYTYPE__DATASOURCE__UPDATE = "U";
        /// <summary>
        /// The import origin uses "M", not "I", because "I" is already taken by the interface
        /// origin.
        /// </summary>
        public const string ACTIVITYTYPE__DATASOURCE__IMPORT = "M";
        /// <summary>
        /// The DI API origin uses "O".
        /// </summary>
        public const string ACTIVITYTYPE__DATASOURCE__DIAPI = "O";
        /// <summary>
        /// The document generation wizard origin uses "A".
        /// </summary>
        public const string ACTIVITYTYPE__DATASOURCE__DOCGENERATIONWIZARD = "A";
        /// <summary>
        /// The restore wizard origin uses "D".
        /// </summary>
        public const string ACTIVITYTYPE__DATASOURCE__RESTOREWIZARD = "D";
        /// <summary>
        /// This code is the lower-case "p". Under case-sensitive comparison it does not match the
        /// upper-case "P" of ACTIVITYSUBJECT__DATASOURCE__PARTNERIMPLEMENTATION.
        /// </summary>
        public const string ACTIVITYTYPE__DATASOURCE__PARTNERIMPLEMENTATION = "p";
        /// <summary>
        /// The year transfer origin uses "T".
        /// </summary>
        public const string ACTIVITYTYPE__DATASOURCE__YEARTRANSFER = "T";
        /// <summary>
        /// This field sits next to the data source field in the activity type table.
        /// </summary>
        public const string ACTIVITYTYPE__USERSIGNATURE = "UserSign";

        /// <summary>
        /// Code is 'OCLS'
        /// </summary>
        public const string ACTIVITYSUBJECT = "OCLS";

        /// <summary>
        /// Code of the activity subject = 'Code'
        /// </summary>
        public const string ACTIVITYSUBJECT__CODE = "Code";

        /// <summary>
        /// Name of the activity subject = 'Name'
        /// </summary>
        public const string ACTIVITYSUBJECT__NAME = "Name";

        /// <summary>
        /// Relatedtype of the Activity subject = 'Type'
        /// </summary>
        public const string ACTIVITYSUBJECT__RELATEDTYPE = "Type";
        /// <summary>
        /// This is the data source field of the activity subject table, with the same codes as the
        /// activity type list above.
        /// </summary>
        public const string ACTIVITYSUBJECT__DATASOURCE = "DataSource";
        /// <summary>
        /// These are single-character codes, compared case-sensitively.
        /// </summary>
        public const string ACTIVITYSUBJECT__DATASOURCE__UNKNOWN = "N";
        /// <summary>
        /// The interface origin uses "I".
        /// </summary>
        public const string ACTIVITYSUBJECT__DATASOURCE__INTERFACE = "I";
        /// <summary>
        /// The update origin uses "U".
        /// </summary>
        public const string ACTIVITYSUBJECT__DATASOURCE__UPDATE = "U";
        /// <summary>
        /// The import origin uses "M".
        /// </summary>
        public const string ACTIVITYSUBJECT__DATASOURCE__IMPORT = "M";
        /// <summary>
        /// The DI API origin uses "O".
        /// </summary>
        public const string ACTIVITYSUBJECT__DATASOURCE__DIAPI = "O";
        /// <summary>
        /// The document generation wizard origin uses "A".
        /// </summary>
        public const string ACTIVITYSUBJECT__DATASOURCE__DOCGENERATIONWIZARD = "A";
        /// <summary>
        /// The restore wizard origin uses "D".
        /// </summary>
        public const string ACTIVITYSUBJECT__DATASOURCE__RESTOREWIZARD = "D";
        /// <summary>
        /// This is the upper-case "P", which differs from the activity type constant of the same
        /// meaning.
        /// </summary>
        public const string ACTIVITYSUBJECT__DATASOURCE__PARTNERIMPLEMENTATION = "P";
        /// <summary>
        /// The year transfer origin uses "T".
        /// </summary>
        public const string ACTIVITYSUBJECT__DATASOURCE__YEARTRANSFER = "T";
        /// <summary>
        /// This field sits next to the data source field in the activity subject table.
        /// </summary>
        public const string ACTIVITYSUBJECT__USERSIGNATURE = "UserSign";

        /// <summary>
        /// Code is 'OCLA'
        /// </summary>
        public const string ACTIVITYSTATUS = "OCLA";

        /// <summary>
        /// Code of the status = 'statusID'
        /// </summary>
        public const string ACTIVITYSTATUS__STATUSID = "statusID";

        /// <summary>
        /// Name of the Status = 'name'
        /// </summary>
        public const string ACTIVITYSTATUS__STATUSNAME = "name";

        /// <summary>
        /// Name of the Status = 'descriptio'
        /// </summary>
        public const string ACTIVITYSTATUS__STATUSDESCRIPTION = "descriptio";
        /// <summary>
        /// This is the locked field of the activity status table, next to the status id, name and
        /// description fields.
        /// </summary>
        public const string ACTIVITYSTATUS__LOCKED = "Locked";

        #region Activity (BoxCall)

        /// <summary>
        /// Code is 'OCLG'
        /// </summary>
        public const string ACTIVITY = "OCLG";

        /// <summary>
        /// The activity type (phone call, meeting...) of the call = 'Action'
        /// </summary>
        public const string ACTIVITY__ACTIVITY = "Action";
        /// <summary>
        /// These are the codes of the Action field above, one letter each. Note uses "E", and
        /// campaign uses "P".
        /// </summary>
        public const string ACTIVITY__ACTIVITY__PHONECALL = "C";
        /// <summary>
        /// Meeting is "M". The same letter has other meanings in other fields of this class.
        /// </summary>
        public const string ACTIVITY__ACTIVITY__MEETING = "M";
        /// <summary>
        /// Task is "T".
        /// </summary>
        public const string ACTIVITY__ACTIVITY__TASK = "T";
        /// <summary>
        /// Note is "E", not "N", because "N" is taken by Other.
        /// </summary>
        public const string ACTIVITY__ACTIVITY__NOTE = "E";
        /// <summary>
        /// Campaign is "P".
        /// </summary>
        public const string ACTIVITY__ACTIVITY__CAMPAIGN = "P";
        /// <summary>
        /// Other is "N". Do not read it as the NO flag even though the text is the same.
        /// </summary>
        public const string ACTIVITY__ACTIVITY__OTHER = "N";
        /// <summary>
        /// Code uof the employee that has set up the calling = 'AssignedBy'
        /// </summary>
        public const string ACTIVITY__ASSIGNEDBY = "AssignedBy";

        /// <summary>
        /// The code of the employee that has been called = 'AttendEmpl'
        /// </summary>
        public const string ACTIVITY__EMPLOYEEID = "AttendEmpl";

        /// <summary>
        /// Starttime of the call = 'BeginTime'
        /// </summary>
        public const string ACTIVITY__STARTTIME = "BeginTime";

        /// <summary>
        /// The code of the customer that shall be called = 'CardCode'
        /// </summary>
        public const string ACTIVITY__CARDCODE = "CardCode";

        /// <summary>
        /// A unique internal number for the record (callID) = 'ClgCode'
        /// </summary>
        public const string ACTIVITY__ACTIVITYNUMBER = "ClgCode";

        /// <summary>
        /// Specified whether the call is closed or not = 'Closed'
        /// </summary>
        public const string ACTIVITY__CLOSEDACTIVITY = "Closed";

        /// <summary>
        /// Additional remarks on the call = 'Details'
        /// </summary>
        public const string ACTIVITY__DETAILS = "Details";

        /// <summary>
        /// The internal number of the linked order = 'DocEntry'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCENTRY = "DocEntry";

        /// <summary>
        /// The order number of the linked order = 'DocNum'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCNUMBER = "DocNum";

        /// <summary>
        /// The type of the linked order (delivery, order, invoice....) = 'DocType'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT = "DocType";

        /// <summary>
        /// ARInvoice = 'bod_ARInvoice = 13,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__ARINVOICE = "13";

        /// <summary>
        /// ARCreditMemo = 'bod_ARCreditMemo = 14,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__ARCREDITMEMO = "14";

        /// <summary>
        /// Delivery = 'bod_Delivery = 15,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__DELIVERY = "15";

        /// <summary>
        /// Return = 'bod_Return = 16,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__RETURN = "16";

        /// <summary>
        /// SalesOrder = 'bod_SalesOrder = 17,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__SALESORDER = "17";

        /// <summary>
        /// APInvoice = 'bod_APInvoice = 18,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__APINVOICE = "18";

        /// <summary>
        /// APCreditMemo = 'bod_APCreditMemo = 19,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__APCREDITMEMO = "19";

        /// <summary>
        /// GoodsReceiptPO = 'bod_GoodsReceiptPO = 20,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__GOODSRECEIPTPO = "20";

        /// <summary>
        /// GoodsReturn = 'bod_GoodsReturn = 21,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__GOODSRETURN = "21";

        /// <summary>
        /// PurchaseOrder = 'bod_PurchaseOrder = 22,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__PURCHASEORDER = "22";

        /// <summary>
        /// SalesQuotation = 'bod_SalesQuotation = 23,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__SALESQUOTATION = "23";

        /// <summary>
        /// IncomingPayment = 'bod_IncomingPayment = 24,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__INCOMINGPAYMENT = "24";

        /// <summary>
        /// Deposit = 'bod_Deposit = 25,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__DEPOSIT = "25";

        /// <summary>
        /// JournalEntry = 'bod_JournalEntry = 30,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__JOURNALENTRY = "30";

        /// <summary>
        /// OutgoingPayment = 'bod_OutgoingPayment = 46,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__OUTGOINGPAYMENT = "46";

        /// <summary>
        /// ChecksforPayment = 'bod_ChecksforPayment = 57,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__CHECKSFORPAYMENT = "57";

        /// <summary>
        /// GoodsReceipt = 'bod_GoodsReceipt = 59,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__GOODSRECEIPT = "59";

        /// <summary>
        /// GoodsIssue = 'bod_GoodsIssue = 60,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__GOODSISSUE = "60";

        /// <summary>
        /// InventoryTransferRequest = 'bod_InventoryTransferRequest = 1250000001,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__INVENTORYTRANSFERREQUEST = "1250000001";

        /// <summary>
        /// InventoryTransfer = 'bod_InventoryTransfer = 67,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__INVENTORYTRANSFER = "67";

        /// <summary>
        /// WorkOrder = 'bod_WorkOrder = 68,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__WORKORDER = "68";

        /// <summary>
        /// LandedCosts = 'bod_LandedCosts = 69,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__LANDEDCOSTS = "69";

        /// <summary>
        /// CorrectionInvoice = 'bod_CorrectionInvoice = 132,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__CORRECTIONINVOICE = "132";

        /// <summary>
        /// MaterialRevaluation = 'bod_MaterialRevaluation = 162,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__MATERIALREVALUATION = "162";

        /// <summary>
        /// ProductionOrder = 'bod_ProductionOrder = 202,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__PRODUCTIONORDER = "202";

        /// <summary>
        /// ARDownPayment = 'bod_ARDownPayment = 203,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__ARDOWNPAYMENT = "203";

        /// <summary>
        /// APDownPayment = 'bod_APDownPayment = 204,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__APDOWNPAYMENT = "204";

        /// <summary>
        /// OutgoingExciseInvoice = 'bod_OutgoingExciseInvoice = 140000009,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__OUTGOINGEXCISEINVOICE = "140000009";

        /// <summary>
        /// IncomingExciseInvoice = 'bod_IncomingExciseInvoice = 140000010,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__INCOMINGEXCISEINVOICE = "140000010";

        /// <summary>
        /// Items = 'bod_Items = 4'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__ITEMS = "4";

        /// <summary>
        ///APCorrectionInvoice = 'bod_APCorrectionInvoice = 163,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__APCORRECTIONINVOICE = "163";

        /// <summary>
        /// APCorrectionInvoiceReversal = 'bod_APCorrectionInvoiceReversal = 164,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__APCORRECTIONINVOICEREVERSAL = "164";

        /// <summary>
        /// ARCorrectionInvoice = 'bod_ARCorrectionInvoice = 165,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__ARCORRECTIONINVOICE = "165";

        /// <summary>
        /// ARCorrectionInvoiceReversal = 'bod_ARCorrectionInvoiceReversal = 166,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__ARCORRECTIONINVOICEREVERSAL = "166";

        /// <summary>
        /// Campaign = 'bod_Campaign = 1320000012,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__CAMPAIGN = "1320000012";

        /// <summary>
        /// PurchaseQuotation = 'bod_PurchaseQuotation = 540000006,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__PURCHASEQUOTATION = "540000006";

        /// <summary>
        /// BlanketAgreements = 'bod_BlanketAgreements = 1250000025,'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__BLANKETAGREEMENTS = "1250000025";

        /// <summary>
        /// PurchaseRequest = 'bod_PurchaseRequest = 1470000113'
        /// </summary>
        public const string ACTIVITY__LINKEDDOCUMENT__PURCHASEREQUEST = "1470000113";

        /// <summary>
        /// The duration of the activity = 'Duration'
        /// </summary>
        public const string ACTIVITY__DURATION = "Duration";

        /// <summary>
        /// The time period of the duration of the call = 'DurType'
        /// </summary>
        public const string ACTIVITY__DURATIONUOM = "DurType";
        /// <summary>
        /// These are the unit codes for the Duration field. The same Duration value means a
        /// different length depending on this code; for example, Duration 2 is 2 minutes with "M"
        /// and 2 hours with "H".
        /// </summary>
        public const string ACTIVITY__DURATIONUOM__SECONDS = "S";
        /// <summary>
        /// The minutes code is "M", which is also used as a code in several other fields of this
        /// class.
        /// </summary>
        public const string ACTIVITY__DURATIONUOM__MINUTES = "M";
        /// <summary>
        /// The hours code is "H".
        /// </summary>
        public const string ACTIVITY__DURATIONUOM__HOURS = "H";
        /// <summary>
        /// The days code is "D".
        /// </summary>
        public const string ACTIVITY__DURATIONUOM__DAYS = "D";

        /// <summary>
        /// End date of the call = 'enddate'
        /// </summary>
        public const string ACTIVITY__ENDDATE = "endDate";

        /// <summary>
        /// End time of the call = 'ENDTime'
        /// </summary>
        public const string ACTIVITY__ENDTIME = "ENDTime";

        /// <summary>
        /// Is the call inactive = 'inactive'
        /// </summary>
        public const string ACTIVITY__ISINACTIVE = "inactive";

        /// <summary>
        /// Is the call personal? = 'personal'
        /// </summary>
        public const string ACTIVITY__ISPERSONAL = "personal";

        /// <summary>
        /// The priority of that call = 'Priority'
        /// </summary>
        public const string ACTIVITY__PRIORITY = "Priority";
        /// <summary>
        /// Priority codes are digit strings, not ints. Compare them as text or convert them
        /// explicitly.
        /// </summary>
        public const string ACTIVITY__PRIORITY__LOW = "0";
        /// <summary>
        /// The normal priority is "1".
        /// </summary>
        public const string ACTIVITY__PRIORITY__NORMAL = "1";
        /// <summary>
        /// The high priority is "2". A higher digit means a higher priority.
        /// </summary>
        public const string ACTIVITY__PRIORITY__HIGH = "2";

        /// <summary>
        /// The start date of the call = 'Recontact'
        /// </summary>
        public const string ACTIVITY__STARTDATE = "Recontact";

        /// <summary>
        /// The number series of the call = 'SeriesNum'
        /// </summary>
        public const string ACTIVITY__SERIESNUMBER = "SeriesNum";

        /// <summary>
        /// Description of the error = 'U_BXPErrorDesc'
        /// </summary>
        public const string ACTIVITY__ERRORDESCRIPTION = "U_BXPErrorDesc";

        /// <summary>
        /// The item code of the item that produced the error = 'U_BXPItemCode'
        /// </summary>
        public const string ACTIVITY__ITEMCODEONERROR = "U_BXPItemCode";

        /// <summary>
        /// The item quantity of The item that produced the error = 'U_BXPItemQty'
        /// </summary>
        public const string ACTIVITY__ITEMQUANTITYONERROR = "U_BXPItemQty";

        /// <summary>
        /// The SB Numbers of the item(s) that produced the error = 'U_BXPItemSerialBatch'
        /// </summary>
        public const string ACTIVITY__SBNUMBERSONERROR = "U_BXPItemSerialBatch"; 
        
        /// <summary>
        /// Duration in Minutes = 'U_BXPMinutes'
        /// </summary>
        public const string ACTIVITY__DURATIONINMINUTES = "U_BXPMinutes";

        /// <summary>
        /// Number of resource units = 'U_BXPResourceQty'
        /// </summary>
        public const string ACTIVITY__RESOURCEQUANTITY = "U_BXPResourceQty";

        /// <summary>
        /// Last booking date = 'U_BXPLstBDt'
        /// </summary>
        public const string ACTIVITY__LASTBOOKINGDATE = "U_BXPLstBDt";

        /// <summary>
        /// Last booking time = 'U_BXPLstBTm'
        /// </summary>
        public const string ACTIVITY__LASTBOOKINGTIME = "U_BXPLstBTm";

        /// <summary>
        /// Resource units per time period = 'U_BXPResUpTP'
        /// </summary>
        public const string ACTIVITY__RESUNITSPERTIMEPERIOD = "U_BXPResUpTP";

        /// <summary>
        /// There are three different types of SAP Business One Mobile worker bookings: Job (processing), Setup, and Error.
        ///     *      Type 1: Job (processing)
        ///     *      Type 2: Setup
        ///     *      Type 3: Error
        /// This is the booking subject type (Job / Setup / Error) = 'U_BXPSubjectType'
        /// </summary>
        public const string ACTIVITY__BOOKINGTYPE = "U_BXPSubjectType";

        /// <summary>
        /// The booking Job code = 1
        /// Job (processing) type = 'U_BXPJob'
        /// 1
        /// </summary>
        public const int ACTIVITY__BOOKINGTYPE__JOB = 1;

        /// <summary>
        /// The booking Setup code = 2
        /// Setup subject type = 'U_BXPSetupKnd'
        /// 2
        /// </summary>
        public const int ACTIVITY__BOOKINGTYPE__SETUP = 2;

        /// <summary>
        /// The booking Error code = 3
        /// Error subject type = 'U_BXPErrorKind'
        /// 3
        /// </summary>
        public const int ACTIVITY__BOOKINGTYPE__ERROR = 3;
        /// <summary>
        /// The booking None code = 0
        /// The UDF #U_BXPSubjecttype is defined as allowed values.
        /// 0
        /// </summary>
        public const int ACTIVITY__BOOKINGTYPE__NONE = 0;

        /// <summary>
        /// The calendar bookings have up to three different status: Started, Completed and Partial:
        ///     *      Status 1: Started
        ///     *      Status 2: Completed
        ///     *      Status 3: Partial
        /// This is the status of the bookings (Started /Completed / Partial) = 'U_BXPStatus'
        /// </summary>
        public const string ACTIVITY__BOOKINGSTATUS = "U_BXPStatus";

        /// <summary>
        /// The started booking = 1
        /// Started status code = 'U_BXPStarted'
        /// 1
        /// </summary>
        public const int ACTIVITY__BOOKINGSTATUS__STARTED = 1;

        /// <summary>
        /// The completed booking = 2
        /// Completed status code = 'U_BXPCompleted'
        /// 2
        /// </summary>
        public const int ACTIVITY__BOOKINGSTATUS__COMPLETED = 2;

        /// <summary>
        /// The partitial booking = 3
        /// Partial status code = 'U_BXPPartial'
        /// 3
        /// </summary>
        public const int ACTIVITY__BOOKINGSTATUS__PARTIAL = 3;

        /// <summary>
        /// The booking None code = 0
        /// The UDF #U_BXPStatus is defined as allowed values.
        /// 0
        /// </summary>
        public const int ACTIVITY__BOOKINGSTATUS__NONE = 0;

        /// <summary>
        /// This holds the same text as UID_ACTIVITY_LINENUMBER.
        /// </summary>
        public const string ACTIVITY__LINENUMBER = "U_BXPLineNum";

        /// <summary>
        /// The subject of the call (setup, job, error) = 'CntctSbjct'
        /// </summary>
        public const string ACTIVITY__SUBJECT = "CntctSbjct";

        /// <summary>
        /// The activity type of the call = 'CntctType'
        /// </summary>
        public const string ACTIVITY__ACTIVITYTYPE = "CntctType";

        /// <summary>
        /// The status of the call = 'status'
        /// </summary>
        public const string ACTIVITY__STATUS = "status";
        /// <summary>
        /// The mobile worker activity type (operation, setup, error)
        /// </summary>
        public const string ACTIVITY__MOBILEWORKERACTIVITYTYPE = "U_BXPMWActType";

        /// <summary>
        /// Resource internal code = 'U_BXPResCode'
        /// </summary>
        public const string ACTIVITY__RESOURCECODE = "U_BXPResCode";

        /// <summary>
        /// Material problems = 'U_BXPMatError'
        /// </summary>
        public const string ACTIVITY__MATERIALERROR = "U_BXPMatError";

        /// <summary>
        /// Resource problems = 'U_BXPResError'
        /// </summary>
        public const string ACTIVITY__RESOURCEERROR = "U_BXPResError";

        /// <summary>
        /// Product problems = 'U_BXPProdError'
        /// </summary>
        public const string ACTIVITY__PRODUCTERROR = "U_BXPProdError";

        /// <summary>
        /// By-product problems = 'U_BXPByProdError'
        /// </summary>
        public const string ACTIVITY__BYPRODUCTERROR = "U_BXPByProdError";

        /// <summary>
        /// Product quantity = 'U_BXPProductQty'
        /// </summary>
        public const string ACTIVITY__PRODUCTQUANTITY = "U_BXPProductQty";
        
        /// <summary>
        /// Finished task = 'U_BXPFinished'
        /// </summary>
        public const string ACTIVITY__FINISHED = "U_BXPFinished";

        /// <summary>
        /// Completion % = 'U_BXPCompletionPctg'
        /// </summary>
        public const string ACTIVITY__COMPLETIONPERCENTAGE = "U_BXPCompletionPctg";

        /// <summary>
        /// Resource description = 'U_BXPResName'
        /// </summary>
        public const string ACTIVITY__RESOURCENAME = "U_BXPResName";

        /// <summary>
        /// Planned start date = 'U_BXPPlanStartDate'
        /// </summary>
        public const string ACTIVITY__PLANNEDSTARTDATE = "U_BXPPlanStartDate";

        /// <summary>
        /// Planned start time = 'U_BXPPlanStartTime'
        /// </summary>
        public const string ACTIVITY__PLANNEDSTARTTIME = "U_BXPPlanStartTime";

        /// <summary>
        /// Planned stop date = 'U_BXPPlanStopDate'
        /// </summary>
        public const string ACTIVITY__PLANNEDSTOPDATE = "U_BXPPlanStopDate";

        /// <summary>
        /// Planned stop time = 'U_BXPPlanStopTime'
        /// </summary>
        public const string ACTIVITY__PLANNEDSTOPTIME = "U_BXPPlanStopTime";

        /// <summary>
        /// Original remark = 'U_BXPOrigRemark'
        /// </summary>
        public const string ACTIVITY__ORIGINALREMARK = "U_BXPOrigRemark";

        /// <summary>
        /// Internal M.W. Activity ID previous for checking = 'prevActvty'
        /// </summary>
        public const string ACTIVITY__PREVIOUSACTIVITY = "prevActvty";

        /// <summary>
        /// Machine code = 'U_BXPMachCode'
        /// </summary>
        public const string ACTIVITY__MACHINECODE = "U_BXPMachCode";

        /// <summary>
        /// Unit of Measure text (copied from the activity resource) = 'U_BXPResUoM'
        /// </summary>
        public const string ACTIVITY__RESOURCEUNITOFMEASURETEXT = "U_BXPResUoM";

        /// <summary>
        /// Time per resource unit (copied from activity resource) = 'U_BXPResTpRU'
        /// </summary>
        public const string ACTIVITY__TIMEPERRESOURCEUNIT = "U_BXPResTpRU";


        /// <summary>
        /// This activity field holds the number of the labour employee.
        /// </summary>
        public const string ACTIVITY__LABOREMPLOYEENUMBER = "U_BXPLabEmpNo";

        #endregion

        #region Production Order Lines

        /// <summary>
        /// The code for the 'Production Order Line'-Table = 'WOR1'
        /// </summary>
        public const string PRODUCTIONORDERLINE = "WOR1";

        /// <summary>
        /// DocEntry = 'DocEntry'
        /// </summary>
        public const string PRODUCTIONORDERLINE__DOCENTRY = "DocEntry";

        /// <summary>
        /// LineNum = 'LineNum'
        /// </summary>
        public const string PRODUCTIONORDERLINE__LINENUM = "LineNum";

        /// <summary>
        /// ItemCode = 'ItemCode'
        /// </summary>
        public const string PRODUCTIONORDERLINE__ITEMCODE = "ItemCode";

        /// <summary>
        /// BaseQty = 'BaseQty'
        /// </summary>
        public const string PRODUCTIONORDERLINE__BASEQUANTITY = "BaseQty";

        /// <summary>
        /// PlannedQty = 'PlannedQty'
        /// </summary>
        public const string PRODUCTIONORDERLINE__PLANNEDQUANTITY = "PlannedQty";

        /// <summary>
        /// IssuedQty = 'IssuedQty'
        /// </summary>
        public const string PRODUCTIONORDERLINE__ISSUEDQUANTITY = "IssuedQty";

        /// <summary>
        /// IssueType = 'IssueType'
        /// </summary>
        public const string PRODUCTIONORDERLINE__ISSUETYPE = "IssueType";

        /// <summary>
        /// M = 'M'
        /// </summary>
        public const string PRODUCTIONORDERLINE__ISSUETYPE__MANUAL = "M";

        /// <summary>
        /// B = 'B'
        /// </summary>
        public const string PRODUCTIONORDERLINE__ISSUETYPE__BACKFLUSH = "B";

        /// <summary>
        /// Wareehouse = 'wareHouse'
        /// </summary>
        public const string PRODUCTIONORDERLINE__WAREHOUSE = "wareHouse";

        /// <summary>
        /// VisOrder = 'VisOrder'
        /// </summary>
        public const string PRODUCTIONORDERLINE__VISUALORDER = "VisOrder";

        /// <summary>
        /// ItemType = 'ItemType'
        /// </summary>
        public const string PRODUCTIONORDERLINE__ITEMTYPE = "ItemType";

        /// <summary>
        /// 4
        /// </summary>
        public const int PRODUCTIONORDERLINE__ITEMTYPE__ITEM = 4;

        /// <summary>
        /// 290
        /// </summary>
        public const int PRODUCTIONORDERLINE__ITEMTYPE__RESOURCE = 290;

        /// <summary>
        /// -18
        /// </summary>
        public const int PRODUCTIONORDERLINE__ITEMTYPE__TEXT = -18;

        /// <summary>
        /// AdditQty = 'AdditQty'
        /// </summary>
        public const string PRODUCTIONORDERLINE__ADDITIONALQUANTITY = "AdditQty";

        /// <summary>
        /// ResAlloc = 'ResAlloc'
        /// </summary>
        public const string PRODUCTIONORDERLINE__RESOURCEALLOCATION = "ResAlloc";

        /// <summary>
        /// S = 'S'
        /// </summary>
        public const string PRODUCTIONORDERLINE__RESOURCEALLOCATION__ONSTARTDATE = "S";

        /// <summary>
        /// D = 'D'
        /// </summary>
        public const string PRODUCTIONORDERLINE__RESOURCEALLOCATION__ONENDDATE = "D";

        /// <summary>
        /// F = 'F'
        /// </summary>
        public const string PRODUCTIONORDERLINE__RESOURCEALLOCATION__STARTDATEFORWARDS = "F";

        /// <summary>
        /// B = 'B'
        /// </summary>
        public const string PRODUCTIONORDERLINE__RESOURCEALLOCATION__ENDDATEBACKWARDS = "B";

        #endregion

        #region Item

        /// <summary>
        /// Code for Item = 'OITM'
        /// </summary>
        public const string ITEM = "OITM";

        /// <summary>
        /// Is serial number manadatory ? = 'ManSerNum'
        /// </summary>
        public const string ITEM__ISSERIAL = "ManSerNum";

        /// <summary>
        /// Is batch number mandatory? = 'ManBtchNum'
        /// </summary>
        public const string ITEM__ISBATCH = "ManBtchNum";

        /// <summary>
        /// Item group code = 'ItmsGrpCod'
        /// </summary>
        public const string ITEM__ITEMGROUP = "ItmsGrpCod";

        /// <summary>
        /// Description of the item = 'ItemName'
        /// </summary>
        public const string ITEM__ITEMDESCRIPTION = "ItemName";

        /// <summary>
        /// Code of the item = 'ItemCode'
        /// </summary>
        public const string ITEM__ITEMCODE = "ItemCode";

        /// <summary>
        /// Stocking unit of measurement (universal unit of conversion) = 'InvntryUom'
        /// </summary>
        public const string ITEM__INVENTORYUOM = "InvntryUom";

        /// <summary>
        /// Is that item manages in inventory? = 'InvntItem'
        /// </summary>
        public const string ITEM__ISINVENTORYITEM = "InvntItem";

        /// <summary>
        /// Warehouse code = 'DfltWH'
        /// </summary>
        public const string ITEM__DEFAULTWAREHOUSE = "DfltWH";

        #endregion

        #region resource

        /// <summary>
        /// Code for Resource = 'ORSC'
        /// </summary>
        public const string RESOURCE = "ORSC";

        /// <summary>
        /// Internal resource identification = 'ResCode'
        /// </summary>
        public const string RESOURCE__RESOURCECODE = "ResCode";

        /// <summary>
        /// Internal resource code (Machine code) = 'VisResCode'
        /// </summary>
        public const string RESOURCE__VISIBLERESOURCECODE = "VisResCode";

        /// <summary>
        /// Resource description = 'ResName'
        /// </summary>
        public const string RESOURCE__RESOURCEDESCRIPTION = "ResName";

        /// <summary>
        /// Resource type = 'ResType'
        /// </summary>
        public const string RESOURCE__RESOURCETYPE = "ResType";

        /// <summary>
        /// M = 'M'
        /// </summary>
        public const string RESOURCE__RESOURCETYPE__MACHINE = "M";

        /// <summary>
        /// L = 'L'
        /// </summary>
        public const string RESOURCE__RESOURCETYPE__LABOR = "L";

        /// <summary>
        /// O = 'O'
        /// </summary>
        public const string RESOURCE__RESOURCETYPE__OTHER = "O";

        /// <summary>
        /// Resource group code = 'ResGrpCod'
        /// </summary>
        public const string RESOURCE__RESOURCEGROUP = "ResGrpCod";

        /// <summary>
        /// Resource unit of measure code = 'UnitOfMsr'
        /// </summary>
        public const string RESOURCE__UOM = "UnitOfMsr";

        /// <summary>
        /// Issue method for resource = 'IssueMthd'
        /// </summary>
        public const string RESOURCE__ISSUEMETHOD = "IssueMthd";

        /// <summary>
        /// B = 'B'
        /// </summary>
        public const string RESOURCE__ISSUEMETHOD__BACKFLUSH = "B";

        /// <summary>
        /// M = 'M'
        /// </summary>
        public const string RESOURCE__ISSUEMETHOD__MANUAL = "M";

        /// <summary>
        /// Default warehouse code = 'DfltWH'
        /// </summary>
        public const string RESOURCE__DEFAULTWAREHOUSE = "DfltWH";

        /// <summary>
        /// Number of resource units (copied to activity field) = 'NumResUnit'
        /// </summary>
        public const string RESOURCE__NUMBEROFRESOURCEUNITS = "NumResUnit";

        /// <summary>
        /// Resource units per time period = 'TimeResUn'
        /// </summary>
        public const string RESOURCE__TIMEPERRESOURCEUNITS = "TimeResUn";

        /// <summary>
        /// ResAlloc = 'ResAlloc'
        /// </summary>
        public const string RESOURCE__RESOURCEALLOCATION = "ResAlloc";

        /// <summary>
        /// S = 'S'
        /// </summary>
        public const string RESOURCE__RESOURCEALLOCATION__ONSTARTDATE = "S";

        /// <summary>
        /// D = 'D'
        /// </summary>
        public const string RESOURCE__RESOURCEALLOCATION__ONENDDATE = "D";

        /// <summary>
        /// F = 'F'
        /// </summary>
        public const string RESOURCE__RESOURCEALLOCATION__STARTDATEFORWARDS = "F";

        /// <summary>
        /// B = 'B'
        /// </summary>
        public const string RESOURCE__RESOURCEALLOCATION__ENDDATEBACKWARDS = "B";


        #endregion

        #region Batch Number

        /// <summary>
        /// Code for Batch Numbers = 'OIBT'
        /// </summary>
        public const string BATCHNUMBER = "OIBT";

        /// <summary>
        /// The internal batch number = 'BatchNum'
        /// </summary>
        public const string BATCHNUMBER__BATCHNUMBER = "BatchNum";

        /// <summary>
        /// Internal serial number = 'IntrSerial'
        /// </summary>
        public const string BATCHNUMBER__BATCHATTRIBUTE2 = "IntrSerial";

        /// <summary>
        /// The item code that corresponds to that batch number = 'ItemCode'
        /// </summary>
        public const string BATCHNUMBER__ITEMCODE = "ItemCode";

        /// <summary>
        /// The item description = 'ItemName'
        /// </summary>
        public const string BATCHNUMBER__ITEMDESCRIPTION = "ItemName";

        /// <summary>
        /// Location = Located
        /// </summary>
        public const string BATCHNUMBER__LOCATION = "Located";

        /// <summary>
        /// supplier number of a batch number = 'SuppSerial'
        /// </summary>
        public const string BATCHNUMBER__BATCHATTRIBUTE1 = "SuppSerial";

        /// <summary>
        /// Warehouse of the batch = 'WhsCode'
        /// </summary>
        public const string BATCHNUMBER__WAREHOUSECODE = "WhsCode";

        /// <summary>
        /// Expiration date = 'ExpDate'
        /// </summary>
        public const string BATCHNUMBER__EXPIRATIONDATE = "ExpDate";

        /// <summary>
        /// Date of admission = 'InDate'
        /// </summary>
        public const string BATCHNUMBER__ADMISSIONDATE = "InDate";

        /// <summary>
        /// Manufacturing date = 'PrdDate'
        /// </summary>
        public const string BATCHNUMBER__MANUFACTURINGDATE = "PrdDate";

        /// <summary>
        /// Locked = 'IsCommited'
        /// </summary>
        public const string BATCHNUMBER__DEFINED = "IsCommited";

        /// <summary>
        /// Ordered = 'OnOrder'
        /// </summary>
        public const string BATCHNUMBER__ORDERED = "OnOrder";

        /// <summary>
        /// Quantity = Quantity
        /// </summary>
        public const string BATCHNUMBER__QUANTITY = "Quantity";

        /// <summary>
        /// sys number of the batch number = 'SysNumber'
        /// </summary>
        public const string BATCHNUMBER__SYSTEMNUMBER = "SysNumber";

        /// <summary>
        /// Status = Status
        /// </summary>
        public const string BATCHNUMBER__STATUS = "Status";

        /// <summary>
        /// 0
        /// </summary>
        public const string BATCHNUMBER__STATUS__RELEASED = "0";

        /// <summary>
        /// 1
        /// </summary>
        public const string BATCHNUMBER__STATUS__NOTACCESSIBLE = "1";

        /// <summary>
        /// 2
        /// </summary>
        public const string BATCHNUMBER__STATUS__LOCKED = "2";
        #endregion

        #region Serial Number

        /// <summary>
        /// Code for Serial Numbers = 'OSRI'
        /// </summary>
        public const string SERIALNUMBER = "OSRI";

        /// <summary>
        /// Item code = 'ItemCode'
        /// </summary>
        public const string SERIALNUMBER__ITEMCODE = "ItemCode";

        /// <summary>
        /// Sys No = 'SysSerial'
        /// </summary>
        public const string SERIALNUMBER__SYSTEMNUMBER = "SysSerial";

        /// <summary>
        /// Supplier number = 'SuppSerial'
        /// </summary>
        public const string SERIALNUMBER__MANUFACTURERSERIALNO = "SuppSerial";
        
        /// <summary>
        /// Internal number = 'IntrSerial'
        /// </summary>
        public const string SERIALNUMBER__SERIALNUMBER = "IntrSerial";

        /// <summary>
        /// Expiration Date = 'ExpDate'
        /// </summary>
        public const string SERIALNUMBER__EXPIRATIONDATE = "ExpDate";

        /// <summary>
        /// Manufacturing date = 'PrdDate'
        /// </summary>
        public const string SERIALNUMBER__MANUFACTURINGDATE = "PrdDate";

        /// <summary>
        /// Admission/acceptance date = 'InDate'
        /// </summary>
        public const string SERIALNUMBER__ADMISSIONDATE = "InDate";

        /// <summary>
        /// Warehouse code = 'WhsCode'
        /// </summary>
        public const string SERIALNUMBER__WAREHOUSECODE = "WhsCode";

        /// <summary>
        /// Location = 'Located'
        /// </summary>
        public const string SERIALNUMBER__LOCATION = "Located";

        /// <summary>
        /// The number of items on the serial number = 'Quantity'
        /// </summary>
        public const string SERIALNUMBER__QUANTITY = "Quantity";

        /// <summary>
        /// Status = 'Status'
        /// </summary>
        public const string SERIALNUMBER__STATUS = "Status";

        /// <summary>
        /// Available = 0
        /// </summary>
        public const string SERIALNUMBER__STATUS__AVAILABLE = "0";

        /// <summary>
        /// Unavailable = 1
        /// </summary>
        public const string SERIALNUMBER__STATUS__UNAVAILABLE = "1";

        #endregion

        #region Goods Issue

        /// <summary>
        /// Code for 'Goods Issue' = 'OIGE'
        /// </summary>
        public const string GOODSISSUE = "OIGE";

        /// <summary>
        /// The internal ID number of the Goods issue = 'DocEntr'
        /// </summary>
        public const string GOODSISSUE__NUMERATOR = "DocEntry";

        /// <summary>
        /// The external ID number of the Goods issue = 'DocNum'
        /// </summary>
        public const string GOODSISSUE__DOCUMENTNUMBER = "DocNum";

        /// <summary>
        /// The type of the document (item / service) = 'DocType'
        /// </summary>
        public const string GOODSISSUE__DOCUMENTTYPE = "DocType";

        /// <summary>
        /// I = 'I'
        /// </summary>
        public const string GOODSISSUE__DOCUMENTTYPE__ITEM = "I";

        /// <summary>
        /// S = 'S'
        /// </summary>
        public const string GOODSISSUE__DOCUMENTTYPE__SERVICE = "S";

        /// <summary>
        /// Is that document canceled? = 'CANCELED'
        /// </summary>
        public const string GOODSISSUE__CANCELED = "CANCELED";

        /// <summary>
        /// Was the document printed = 'Printed'
        /// </summary>
        public const string GOODSISSUE__PRINTED = "Printed";

        /// <summary>
        /// Y printed (e.g. for copy) = 'Y'
        /// </summary>
        public const string GOODSISSUE__PRINTED__COPY = "Y";

        /// <summary>
        /// N not printed = 'N'
        /// </summary>
        public const string GOODSISSUE__PRINTED__ORIGINAL = "N";

        /// <summary>
        /// A (document) amended = 'A'
        /// </summary>
        public const string GOODSISSUE__PRINTED__AMENDED = "A";

        /// <summary>
        /// The status of the document (open/closed) = 'DocStatus'
        /// </summary>
        public const string GOODSISSUE__DOCUMENTSTATUS = "DocStatus";

        /// <summary>
        /// O open = 'O'
        /// </summary>
        public const string GOODSISSUE__DOCUMENTSTATUS__OPEN = "O";

        /// <summary>
        /// C closed = 'C'
        /// </summary>
        public const string GOODSISSUE__DOCUMENTSTATUS__CLOSED = "C";

        /// <summary>
        /// The type of the object (delivery / order / invoice) = 'ObjType'
        /// </summary>
        public const string GOODSISSUE__OBJECTTYPE = "ObjType";

        /// <summary>
        /// 60
        /// </summary>
        public const string GOODSISSUE__OBJECTTYPE__GOODSISSUE = "60";

        /// <summary>
        /// Posting date = 'DocDate'
        /// </summary>
        public const string GOODSISSUE__POSTINGDATE = "DocDate";

        /// <summary>
        /// Due date = 'DocDueDate'
        /// </summary>
        public const string GOODSISSUE__DUEDATE = "DocDueDate";

        /// <summary>
        /// Field for the internal id of the activity to relate them in the pdf = 'U_BXPLnkAct'
        /// </summary>
        public const string GOODSISSUE__LINKEDACTIVITY = "U_BXPLnkAct";

        /// <summary>
        /// Field to relat the mw user to the document = 'U_BXPEmpID'
        /// </summary>
        public const string GOODSISSUE__EMPLOYEEID = "U_BXPEmpID";
        #endregion

        #region Business Partner

        /// <summary>
        /// Code for Business Partner = 'OCRD'
        /// </summary>
        public const string BUSINESSPARTNER = "OCRD";

        /// <summary>
        /// Business partner code = 'CardCode'
        /// </summary>
        public const string BUSINESSPARTNER__BPCODE = "CardCode";

        /// <summary>
        /// Business partner name = 'CardName'
        /// </summary>
        public const string BUSINESSPARTNER__BPNAME = "CardName";

        /// <summary>
        /// The type of the BP (customer / supplier / lead) = 'CardType'
        /// </summary>
        public const string BUSINESSPARTNER__BPTYPE = "CardType";

        /// <summary>
        /// C Customer = 'C'
        /// </summary>
        public const string BUSINESSPARTNER__BPTYPE__CUSTOMER = "C";

        /// <summary>
        /// S Supplier = 'S'
        /// </summary>
        public const string BUSINESSPARTNER__BPTYPE__VENDOR = "S";

        /// <summary>
        /// L Lead = 'L'
        /// </summary>
        public const string BUSINESSPARTNER__BPTYPE__LEAD = "L";

        /// <summary>
        /// Address street = 'Address'
        /// </summary>
        public const string BUSINESSPARTNER__BILLTOSTREET = "Address";

        /// <summary>
        /// Address zip code = 'ZipCode'
        /// </summary>
        public const string BUSINESSPARTNER__BILLTOZIPCODE = "ZipCode";

        /// <summary>
        /// Mailing address street = 'MailAddres'
        /// </summary>
        public const string BUSINESSPARTNER__SHIPTOSTREET = "MailAddres";

        /// <summary>
        /// Mailing address zip code = 'MailZipCod'
        /// </summary>
        public const string BUSINESSPARTNER__SHIPTOZIPCODE = "MailZipCod";
        
        /// <summary>
        /// Telephone no 1 = 'Phone1'
        /// </summary>
        public const string BUSINESSPARTNER__TELEPHONE1 = "Phone1";


        #endregion

        #region Goods Receipt

        /// <summary>
        /// Code for 'Goods Receipt' = 'OIGN'
        /// </summary>
        public const string GOODSRECEIPT = "OIGN";

        /// <summary>
        /// Is that document canceled? = 'CANCELED'
        /// </summary>
        public const string GOODSRECEIPT__CANCELED = "CANCELED";

        /// <summary>
        /// Posting date = 'DocDate'
        /// </summary>
        public const string GOODSRECEIPT__POSTINGDATE = "DocDate";

        /// <summary>
        /// Due date = 'DocDueDate'
        /// </summary>
        public const string GOODSRECEIPT__DUEDATE = "DocDueDate";

        /// <summary>
        /// The internal ID number of the Goods Receipt = 'DocEntr'
        /// </summary>
        public const string GOODSRECEIPT__NUMERATOR = "DocEntry";

        /// <summary>
        /// The external ID number of the Goods Receipt = 'DocNum'
        /// </summary>
        public const string GOODSRECEIPT__DOCUMENTNUMBER = "DocNum";

        /// <summary>
        /// The status of the document (open/closed) = 'DocStatus'
        /// </summary>
        public const string GOODSRECEIPT__DOCUMENTSTATUS = "DocStatus";

        /// <summary>
        /// O open = 'O'
        /// </summary>
        public const string GOODSRECEIPT__DOCUMENTSTATUS__OPEN = "O";

        /// <summary>
        /// C closed = 'C'
        /// </summary>
        public const string GOODSRECEIPT__DOCUMENTSTATUS__CLOSED = "C";

        /// <summary>
        /// The type of the document (item / service) = 'DocType'
        /// </summary>
        public const string GOODSRECEIPT__DOCUMENTTYPE = "DocType";

        /// <summary>
        /// I = 'I'
        /// </summary>
        public const string GOODSRECEIPT__DOCUMENTTYPE__ITEM = "I";

        /// <summary>
        /// S = 'S'
        /// </summary>
        public const string GOODSRECEIPT__DOCUMENTTYPE__SERVICE = "S";

        /// <summary>
        /// The type of the object (delivery / order / invoice) = 'ObjType'
        /// </summary>
        public const string GOODSRECEIPT__OBJECTTYPE = "ObjType";

        /// <summary>
        /// 59
        /// </summary>
        public const string GOODSRECEIPT__OBJECTTYPE__GOODSRECEIPT = "59";

        /// <summary>
        /// Was the document printed = 'Printed'
        /// </summary>
        public const string GOODSRECEIPT__PRINTED = "Printed";

        /// <summary>
        /// Y printed (e.g. for copy) = 'Y'
        /// </summary>
        public const string GOODSRECEIPT__PRINTED__COPY = "Y";

        /// <summary>
        /// N not printed = 'N'
        /// </summary>
        public const string GOODSRECEIPT__PRINTED__ORIGINAL = "N";

        /// <summary>
        /// A (document) amended = 'A'
        /// </summary>
        public const string GOODSRECEIPT__PRINTED__AMENDED = "A";
        
        /// <summary>
        /// Field for the internal id of the activity to relate them in the pdf = 'U_BXPLnkAct'
        /// </summary>
        public const string GOODSRECEIPT__LINKEDACTIVITY = "U_BXPLnkAct";

        /// <summary>
        /// Field to relat the mw user to the document = 'U_BXPEmpID'
        /// </summary>
        public const string GOODSRECEIPT__EMPLOYEEID = "U_BXPEmpID";
        #endregion

        #region Resources-Fixed Assets

        /// <summary>
        /// Code of the Table is 'RSC3'
        /// </summary>
        public const string RESOURCESFIXEDASSET = "RSC3";

        /// <summary>
        /// Resource Internal ID = 'ResCode'
        /// </summary>
        public const string RESOURCESFIXEDASSET__INTERNALRESOURCEID = "ResCode";

        /// <summary>
        /// Fixed Asset ID (internal) = 'ItemCode'
        /// </summary>
        public const string RESOURCESFIXEDASSET__ITEMCODE = "ItemCode";

        #endregion

        #region Resources-Employees

        /// <summary>
        /// Code of the Table is 'RSC4'
        /// </summary>
        public const string RESOURCESEMPLOYEE = "RSC4";

        /// <summary>
        /// Resource Internal ID = 'ResCode'
        /// </summary>
        public const string RESOURCESEMPLOYEE__INTERNALRESOURCEID = "ResCode";

        /// <summary>
        /// Employee Number = 'EmpID'
        /// </summary>
        public const string RESOURCESEMPLOYEE__EMPLOYEENO = "EmpID";

        #endregion

        #region Warehouse

        /// <summary>
        /// Code for Warehouse = 'OWHS'
        /// </summary>
        public const string WAREHOUSE = "OWHS";

        /// <summary>
        /// Warehouse code = 'WhsCode'
        /// </summary>
        public const string WAREHOUSE__WAREHOUSECODE = "WhsCode";

        /// <summary>
        /// Warehouse name = 'WhsName'
        /// </summary>
        public const string WAREHOUSE__WAREHOUSENAME = "WhsName";

        /// <summary>
        /// The warehouse is active? = 'Inactive'
        /// </summary>
        public const string WAREHOUSE__INACTIVEYN = "Inactive";
 
        #endregion

        #region Items in Warehouse

        /// <summary>
        /// Code for Items in Warehouse = 'OITW'
        /// </summary>
        public const string ITEMSWAREHOUSE = "OITW";

        /// <summary>
        /// Item code = 'ItemCode'
        /// </summary>
        public const string ITEMSWAREHOUSE__ITEMNO = "ItemCode";

        /// <summary>
        /// Warehouse code = 'WhsCode'
        /// </summary>
        public const string ITEMSWAREHOUSE__WAREHOUSECODE = "WhsCode";

        /// <summary>
        /// The quantity in stock = 'OnHand'
        /// </summary>
        public const string ITEMSWAREHOUSE__INSTOCK = "OnHand";

        /// <summary>
        /// The locked quantity(soMany of that item are already in process for goods issue or so) = 'IsCommited'
        /// </summary>
        public const string ITEMSWAREHOUSE__DEFINED = "IsCommited";

        /// <summary>
        /// The ordered quantity (soMany of the item will be received via purchasing/customer return etc.) = 'OnOrder'
        /// </summary>
        public const string ITEMSWAREHOUSE__ORDERED = "OnOrder";

        #endregion

        #region Barcode MasterData

        /// <summary>
        /// The Code for the barcode masterdata = 'OBCD'
        /// </summary>
        public const string BARCODEMASTERDATA = "OBCD";

        /// <summary>
        /// Absolute code of the barcode = 'BcdEntry'
        /// </summary>
        public const string BARCODEMASTERDATA__BARCODEABSENTRY = "BcdEntry";

        /// <summary>
        /// The code of barcode = 'BcdCode'
        /// </summary>
        public const string BARCODEMASTERDATA__BARCODECODE = "BcdCode";

        /// <summary>
        /// The barcode name = 'BcdName'
        /// </summary>
        public const string BARCODEMASTERDATA__BARCODENAME = "BcdName";

        /// <summary>
        /// The code of the item according to the barcode = 'ItemCode'
        /// </summary>
        public const string BARCODEMASTERDATA__ITEMNO = "ItemCode";

        /// <summary>
        /// The unit of measurement code according to the barcode = 'UomEntry'
        /// </summary>
        public const string BARCODEMASTERDATA__UOMABSENTRY = "UomEntry";

        /// <summary>
        /// The last modification date and time = 'UpdateDate'
        /// </summary>
        public const string BARCODEMASTERDATA__DATEOFUPDATE = "UpdateDate";

        /// <summary>
        /// The creation date and time = 'CreateDate'
        /// </summary>
        public const string BARCODEMASTERDATA__CREATIONDATE = "CreateDate";

        #endregion
    }
}
