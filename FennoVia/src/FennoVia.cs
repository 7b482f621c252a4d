/*
 * Reads database connection entries from an XML file in the machine-wide application data folder,
 * and converts lists of those entries to XML text and back. It also defines string and numeric
 * constants naming tables, columns and coded column values, two exceptions that carry only a
 * message, a holder for query text, and a file logger for each module. DatabaseConfig.FromFile and
 * DatabaseEntry.ToList both run XmlSerializer over text already held in memory, so malformed XML
 * surfaces as an exception from those calls. LWLogger keeps no file open between calls: each write
 * appends to a file for the current day and closes it, and the level set at construction decides
 * which calls write anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace FennoVia
{
	/// <summary>
	/// Version labels as plain string constants; DatabaseEntry.SQLVersion is a free string, so
	/// nothing shown here restricts it to these values.
	/// </summary>
	public class DatabaseVersion
	{
		public const string MSSQL2005 = "MSSQL 2005";
		public const string MSSQL2008 = "MSSQL 2008";
		public const string MSSQL2012 = "MSSQL 2012";
		public const string MSSQL2014 = "MSSQL 2014";
		public const string MSSQL2016 = "MSSQL 2016";
		public const string MSSQL2017 = "MSSQL 2017";
		public const string HANADB = "HANADB";
	}

	/// <summary>
	/// Root type for the configuration file; the XML root element must be named
	/// DatabaseConfiguration or deserialization fails.
	/// </summary>
	[Serializable]
	[XmlRoot("DatabaseConfiguration")]
	public class DatabaseConfig
	{
		/// <summary>
		/// Filled from a Databases element whose Database children each map to one DatabaseEntry.
		/// </summary>
		[XmlArray("Databases")]
		[XmlArrayItem("Database", typeof(DatabaseEntry))]
		public List<DatabaseEntry> Databases;

		/// <summary>
		/// File name only; FromFile joins it under the common application data folder and a fixed
		/// subfolder.
		/// </summary>
		public const string CONFFILE = "databases.xml";

		/// <summary>
		/// Builds the path from the machine-wide application data folder, reads the whole file as
		/// text and deserializes it. A missing file makes File.ReadAllText throw, and XML that does
		/// not match the attributes on DatabaseConfig and DatabaseEntry makes Deserialize throw;
		/// neither is caught here.
		/// </summary>
		public static DatabaseConfig FromFile()
		{
			String confFile = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"ALDERO\Services"), CONFFILE);
			if (!File.Exists(confFile))
				confFile = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"ALDERO\Services"), CONFFILE);

			XmlSerializer serializer = new XmlSerializer(typeof(DatabaseConfig));

			DatabaseConfig dbconf = null;
			// The file is read fully into a string first, so the file handle is released before
			// parsing starts.
			using (StringReader reader = new StringReader(File.ReadAllText(confFile)))
			{
				dbconf = (DatabaseConfig)serializer.Deserialize(reader);
			}
			return dbconf;
		}
	}

	/// <summary>
	/// One database connection entry; DatabaseName and CompanyName are XML attributes of the
	/// element, while all other members are child elements.
	/// </summary>
	public class DatabaseEntry
	{
		[XmlElement("Server")]
		public String Server;
		/// <summary>
		/// An element holding non-numeric text fails the whole deserialization rather than just
		/// this entry; an absent element leaves 0.
		/// </summary>
		[XmlElement("Port")]
		public Int32 Port;
		[XmlAttribute("DatabaseName")]
		public String DatabaseName;
		[XmlElement("SAPUsername")]
		public String SAPUsername;
		[XmlElement("SAPPassword")]
		public String SAPPassword;
		/// <summary>
		/// Parsed as an XML boolean, so true, false, 1 or 0; an absent element leaves false.
		/// </summary>
		[XmlElement("Active")]
		public bool Active;
		[XmlElement("SQLUser")]
		public String SQLUser;
		[XmlElement("SQLPassword")]
		public String SQLPassword;
		[XmlElement("Language")]
		public String Language;
		[XmlElement("SQLVersion")]
		public String SQLVersion;
		[XmlAttribute("CompanyName")]
		public String CompanyName;

		/// <summary>
		/// Example: CompanyName "Demo" and DatabaseName "DB1" give "Demo [DB1]"; a null CompanyName
		/// gives " [DB1]" because string.Format writes null as empty.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} [{1}]", CompanyName, DatabaseName);
		}

		/// <summary>
		/// Serializes the list with XmlSerializer's default names, so the root is
		/// ArrayOfDatabaseEntry and each item is a DatabaseEntry element, not the
		/// Databases/Database layout of the configuration file. The text comes from a StringWriter,
		/// so its XML declaration names utf-16.
		/// </summary>
		public static string FromList(List<DatabaseEntry> databaseEntries)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(List<DatabaseEntry>));
			StringWriter sw = new StringWriter();
			serializer.Serialize(sw, databaseEntries);
			return sw.ToString();
		}

		/// <summary>
		/// Inverse of FromList: expects the ArrayOfDatabaseEntry layout that FromList writes, not
		/// the configuration file format. A null string throws when the StringReader is created;
		/// malformed text throws from Deserialize.
		/// </summary>
		public static List<DatabaseEntry> ToList(string serializedDatabaseEntries)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(List<DatabaseEntry>));

			List<DatabaseEntry> dbEntries = null;
			using (StringReader reader = new StringReader(serializedDatabaseEntries))
			{
				dbEntries = (List<DatabaseEntry>)serializer.Deserialize(reader);
			}
			return dbEntries;
		}
	}

	/// <summary>
	/// Name constants for database tables and their columns. A table name stands alone, each column
	/// is named TABLE__COLUMN, and allowed values of a column add a further __VALUE suffix.
	/// </summary>
	public class LWConst
	{

		/// <summary>
		/// Flag values for yes/no columns stored as single characters.
		/// </summary>
		public const string NO = "N";
		public const string YES = "Y";

		/// <summary>
		///    User Delared Table 
		///
		/// Document: ALL
		/// </summary>
		# region "USERTABLE"
			public const string USERTABLE = "OUTB";
				/// <summary>
				/// Column names under the table constant above; the ObjectType codes below are
				/// strings, not numbers.
				/// </summary>
				public const string USERTABLE__TABLENAME = "TableName";
				public const string USERTABLE__DESCRIPTION = "Descr";
				public const string USERTABLE__TABLENUMBER = "TblNum";
				public const string USERTABLE__OBJECTTYPE = "ObjectType";
					/// <summary>
					/// Codes are compared as text, so "1" matches but 1 does not.
					/// </summary>
					public const string USERTABLE__OBJECTTYPE__NOOBJECT = "0";
					public const string USERTABLE__OBJECTTYPE__MASTERDATA = "1";
					public const string USERTABLE__OBJECTTYPE__MASTERDATAROWS = "2";
					public const string USERTABLE__OBJECTTYPE__DOCUMENT = "3";
					public const string USERTABLE__OBJECTTYPE__DOCUMENTROWS = "4";
		# endregion

		/// <summary>
		///    User Customizations
		///
		/// Document: CustomizationData.xml
		/// </summary>
		# region "CUSTOMIZATIONFIELD"
			public const string CUSTOMIZATIONFIELD = "@BXPCUSTFD";
				public const string CUSTOMIZATIONFIELD__CODE = "Code";
				public const string CUSTOMIZATIONFIELD__NAME = "Name";

				public const string CUSTOMIZATIONFIELD__DATAREPEATER = "U_BXPDREP";
				public const string CUSTOMIZATIONFIELD__DECIMALPLACES = "U_BXPDecP";
				public const string CUSTOMIZATIONFIELD__DEFAULTVALUE = "U_BXPDEF";
				public const string CUSTOMIZATIONFIELD__EDITSIZE = "U_BXPESIZE";
				public const string CUSTOMIZATIONFIELD__FIELDDISPLAYTYPE = "U_BXPFDTyp";
				/// <summary>
				/// Unlike most codes in this class, display types are ints, so callers compare them
				/// numerically.
				/// </summary>
				public const	int CUSTOMIZATIONFIELD__FIELDDISPLAYTYPE__NONE = 0;
				public const	int CUSTOMIZATIONFIELD__FIELDDISPLAYTYPE__ADDRESS = 1;
				public const	int CUSTOMIZATIONFIELD__FIELDDISPLAYTYPE__GPSCOORDINATE = 2;
				public const	int CUSTOMIZATIONFIELD__FIELDDISPLAYTYPE__LINKTOWEB = 3;
				public const	int CUSTOMIZATIONFIELD__FIELDDISPLAYTYPE__TELEPHONE = 4;
				public const	int CUSTOMIZATIONFIELD__FIELDDISPLAYTYPE__EMAIL = 5;

				public const string CUSTOMIZATIONFIELD__FIELDNAME = "U_BXPFName";
				public const string CUSTOMIZATIONFIELD__FIELDTYPE = "U_BXPFType";
				/// <summary>
				/// Field type codes are listed out of numeric order; TIME through BOOLEAN use 2 to
				/// 9, and FILENAME through BUTTON use 10 to 13.
				/// </summary>
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__STRING = 0;
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__DATE = 1;
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__FILENAME = 10;
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__FOLDER = 11;
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__IMAGE = 12;
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__BUTTON = 13;
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__TIME = 2;
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__VALUE = 3;
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__MEASUREMENT = 4;
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__QUANTITY = 5;
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__PERCENT = 6;
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__PRICE = 7;
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__INTEGER = 8;
				public const   int CUSTOMIZATIONFIELD__FIELDTYPE__BOOLEAN = 9;

				public const string CUSTOMIZATIONFIELD__FOLDERNAME = "U_BXPFold";
				public const string CUSTOMIZATIONFIELD__LABEL = "U_BXPLBL";
				public const string CUSTOMIZATIONFIELD__LANGUAGECODE = "U_BXPLang";
				public const string CUSTOMIZATIONFIELD__MODULE = "U_BXPMod";
				public const string CUSTOMIZATIONFIELD__ONEXTERNALFORM = "U_BXPOnExt";
				public const string CUSTOMIZATIONFIELD__POSITIONDATA = "U_BXPPOSD";
				public const string CUSTOMIZATIONFIELD__READONLY = "U_BXPROnly";
				public const string CUSTOMIZATIONFIELD__SCREEN = "U_BXPScr";
				public const string CUSTOMIZATIONFIELD__SORTORDER = "U_BXPOrder";
				public const string CUSTOMIZATIONFIELD__TABLENAME = "U_BXPTable";
				public const string CUSTOMIZATIONFIELD__VALIDVALUES = "U_BXPVVS";
				public const string CUSTOMIZATIONFIELD__VISIBLE = "U_BXPVis";
		# endregion
		# region "CUSTSORTINGMETHODDEFINITION"
			/// <summary>
			/// Sorting definition table: up to four field columns and one direction column per row;
			/// module, screen and data repeater share column names with the customization table.
			/// </summary>
			public const string CUSTSORTINGMETHODDEFINITION = "@BXPCUSTSORTDEF";
				public const string CUSTSORTINGMETHODDEFINITION__CODE = "Code";
				public const string CUSTSORTINGMETHODDEFINITION__NAME = "Name";

				public const string CUSTSORTINGMETHODDEFINITION__MODULE = "U_BXPMod";
				public const string CUSTSORTINGMETHODDEFINITION__SCREEN = "U_BXPScr";
				public const string CUSTSORTINGMETHODDEFINITION__DATAREPEATER = "U_BXPDREP";
				public const string CUSTSORTINGMETHODDEFINITION__INDEX = "U_BXPInd";
				public const string CUSTSORTINGMETHODDEFINITION__DESCRIPTION = "U_BXPDes";
				public const string CUSTSORTINGMETHODDEFINITION__MODE = "U_BXPSoM";
					/// <summary>
					/// Direction values stored in the mode column.
					/// </summary>
					public const string CUSTSORTINGMETHODDEFINITION__MODE__ASCENDING = "A";
					public const string CUSTSORTINGMETHODDEFINITION__MODE__DESCENDING = "D";
				public const string CUSTSORTINGMETHODDEFINITION__FIELD1 = "U_BXPFl1";
				public const string CUSTSORTINGMETHODDEFINITION__FIELD2 = "U_BXPFl2";
				public const string CUSTSORTINGMETHODDEFINITION__FIELD3 = "U_BXPFl3";
				public const string CUSTSORTINGMETHODDEFINITION__FIELD4 = "U_BXPFl4";
		# endregion
		/// <summary>
		///    User Deferined Value Service
		///
		/// Document: UDVService.xml
		/// </summary>
		# region "USERDEFINEDVALUE"
			public const string USERDEFINEDVALUE = "CSHS";
				public const string USERDEFINEDVALUE__FORMID = "FormID";
				public const string USERDEFINEDVALUE__ITEMID = "ItemID";
				public const string USERDEFINEDVALUE__COLUMNID = "ColID";
				public const string USERDEFINEDVALUE__ACTIONTYPE = "ActionT";
					/// <summary>
					/// Action types are shorts, so they compare numerically.
					/// </summary>
					public const   short USERDEFINEDVALUE__ACTIONTYPE__VALIDVALUES = 1;
					public const   short USERDEFINEDVALUE__ACTIONTYPE__QUERY = 2;
				public const string USERDEFINEDVALUE__QUERYID = "QueryId";
				public const string USERDEFINEDVALUE__ISREFRESH = "Refresh";
				public const string USERDEFINEDVALUE__FIELDID = "FieldID";
				public const string USERDEFINEDVALUE__ISFORCEREFRESH = "FrceRfrsh";
				public const string USERDEFINEDVALUE__ISBYFIELD = "ByField";
		# endregion
		/// <summary>
		///    SAP Defined User Field
		///
		/// Document: UserFields.xml
		/// </summary>
		# region "USERFIELD"
			public const string USERFIELD = "CUFD";
				/// <summary>
				/// The table and field column names here are the same strings as in the valid value
				/// table below, which lets rows of both be matched on them.
				/// </summary>
				public const string USERFIELD__TABLE = "TableID";
				public const string USERFIELD__FIELD = "FieldID";
				public const string USERFIELD__TITLE = "AliasID";
				public const string USERFIELD__DESCRIPTION = "Descr";
		# endregion
		/// <summary>
		///    SAP Defined User Field Validity Value Setting
		///
		/// Document: UserFieldValidValues.xml
		/// </summary>
		# region "USERFIELDVALIDVALUE"
			public const string USERFIELDVALIDVALUE = "UFD1";
				public const string USERFIELDVALIDVALUE__TABLE = "TableID";
				public const string USERFIELDVALIDVALUE__FIELD = "FieldID";
				public const string USERFIELDVALIDVALUE__INDEX = "IndexID";
				public const string USERFIELDVALIDVALUE__VALUE = "FldValue";
				public const string USERFIELDVALIDVALUE__DESCRIPTION = "Descr";
				public const string USERFIELDVALIDVALUE__DATEVALUE = "FldDate";
		# endregion
		/// <summary>
		///    Module version Definition
		///
		/// Document: TableVersion_setGeneralTable.xml
		/// </summary>
		# region "MODULEVERSION"
			public const string MODULEVERSION = "@BXPVERSIONS";
				public const string MODULEVERSION__CODE = "Code";
				public const string MODULEVERSION__NAME = "Name";
				/// <summary>
				/// Holds a module's version as recorded in the versions table.
				/// </summary>
				public const string MODULEVERSION__VERSION = "U_Version";
		# endregion
		/// <summary>
		///    last key sequence table
		///
		/// Document: TableKeySequence.xml
		/// </summary>
		# region "KEYSEQUENCE"
			public const string KEYSEQUENCE = "@BXPKEYSEQUENCE";
				public const string KEYSEQUENCE__CODE = "Code";
				public const string KEYSEQUENCE__NAME = "Name";
				/// <summary>
				/// Value column of the key sequence table, one row per Code.
				/// </summary>
				public const string KEYSEQUENCE__VALUE = "U_Value";
		# endregion
 
		/// <summary>
		///   Company Information Aviewer Table
		///
		/// Document: CompanyDetails.xml
		/// </summary>
		# region "COMPANYINFO"
		public const string COMPANYINFO                     = "CINF";
		public const string COMPANYINFO__LANGUAGEONCREATECOMPANY = "Language";
		public const string COMPANYINFO__VERSION            = "Version";
		public const string COMPANYINFO__INSTALLATIONNUMBER = "InstallNo";
		#endregion

		/// <summary>
		///    Administration - System Initialization
		///
		/// Document: CompanyService_GetAdminInfo.xml
		/// </summary>
		# region "ADMINISTRATION"
			public const string ADMINISTRATION = "OADM";                 
				public const string ADMINISTRATION__CODE = "Code";
				public const string ADMINISTRATION__COMPANYNAME = "CompnyName";
				public const string ADMINISTRATION__DISPLAYCURRENCYONTHERIGHT = "CurOnRight";
				public const string ADMINISTRATION__DATETEMPLATE = "DateFormat";
					/// <summary>
					/// Date format codes are strings from "0" to "6", each naming one ordering of
					/// day, month and year.
					/// </summary>
					public const string ADMINISTRATION__DATETEMPLATE__DDMMYY = "0";
					public const string ADMINISTRATION__DATETEMPLATE__DDMMCCYY = "1";
					public const string ADMINISTRATION__DATETEMPLATE__MMDDYY = "2";
					public const string ADMINISTRATION__DATETEMPLATE__MMDDCCYY = "3";
					public const string ADMINISTRATION__DATETEMPLATE__CCYYMMDD = "4";
					public const string ADMINISTRATION__DATETEMPLATE__DDMONTHYYYY = "5";
					public const string ADMINISTRATION__DATETEMPLATE__YYMMDD = "6";
				public const string ADMINISTRATION__DATESEPARATOR = "DateSep";
				public const string ADMINISTRATION__DECIMALSEPARATOR = "DecSep";
				public const string ADMINISTRATION__DEFAULTWAREHOUSE = "DfltWhs";
				public const string ADMINISTRATION__LOCALCURRENCY = "MainCurncy";
				public const string ADMINISTRATION__MEASURINGACCURACY = "MeasureDec";
				public const string ADMINISTRATION__PERCENTAGERATEACCURACY = "PercentDec";
				public const string ADMINISTRATION__PRICEACCURACY = "PriceDec";
				public const string ADMINISTRATION__QUANTITYACCURACY = "QtyDec";
				public const string ADMINISTRATION__RATEACCURACY = "RateDec";
				public const string ADMINISTRATION__TOTALSACCURACY = "SumDec";
				public const string ADMINISTRATION__SYSTEMCURRENCY = "SysCurrncy";
				public const string ADMINISTRATION__THOUSANDTHSSEPARATOR = "ThousSep";
				public const string ADMINISTRATION__TIMETEMPLATE = "TimeFormat";
					/// <summary>
					/// Time format codes: "0" for 24-hour, "1" for 12-hour display.
					/// </summary>
					public const string ADMINISTRATION__TIMETEMPLATE__H24 = "0";
					public const string ADMINISTRATION__TIMETEMPLATE__H12 = "1";

		# endregion
		/// <summary>
		///  Query GeneralService_Query
		///
		/// Document: Querys.xml
		/// </summary>
		# region "QUERY"
			public const string QUERY = "OUQR";
				public const string QUERY__INTERNALKEY = "IntrnalKey";
				public const string QUERY__QUERYCATEGORY = "QCategory";
				public const string QUERY__QUERYDESCRIPTION = "QName";
				public const string QUERY__QUERY = "QString";
		# endregion
		/// <summary>
		///    Query data-collector file
		///
		/// Document: QueryCategories.xml
		/// </summary>
		# region "QUERYCATEGORY"
			public const string QUERYCATEGORY = "OQCN";
				public const string QUERYCATEGORY__CATEGORYID = "CategoryId";
				public const string QUERYCATEGORY__CATEGORYNAME = "CatName";
		# endregion

		/// <summary>
		///    Update script in UpgradeModule
		///
		/// Document: UpdateScript.xml
		/// </summary>
		# region "UPGRADESCRIPT"
			public const string UPGRADESCRIPT = "@BXPUPDSCRPT";
				public const string UPGRADESCRIPT__CODE = "Code";
				public const string UPGRADESCRIPT__NAME = "Name";
				public const string UPGRADESCRIPT__SCRIPTNAME = "U_ScrptNm";
				/// <summary>
				/// Hash of an upgrade script stored next to its name and module.
				/// </summary>
				public const string UPGRADESCRIPT__SCRIPTHASH = "U_Hash";
				public const string UPGRADESCRIPT__MODULE = "U_Module";
		# endregion

		#region "BXMOBILEGENERALCONFIG"
		public const string BXMOBILEGENERALCONFIG = "@BXPMWGENCONF";
		public const string BXMOBILEGENERALCONFIG__CODE = "Code";
		public const string BXMOBILEGENERALCONFIG__NAME = "Name";
		public const string BXMOBILEGENERALCONFIG__IDLETIMEOUTINSECONDS = "U_IdleTOut";
		public const string BXMOBILEGENERALCONFIG__LOGINISPASSWORDPROTECTED = "U_LogInPP";
		public const string BXMOBILEGENERALCONFIG__SCREENTIMEOUTINSECONDS  = "U_ScreenTOut";
		public const string BXMOBILEGENERALCONFIG__AUTOADDTERMINALLICENCES = "U_AAddTer";
		public const string BXMOBILEGENERALCONFIG__AUTOADDEMPLOYEELICENCES = "U_AAddEmp";        
		#endregion

		#region "DOCUMENT"
		public const string DOCUMENT = "RDOC";
		public const string DOCUMENT__CODE = "DocCode";
		public const string DOCUMENT__NAME = "DocName";
		public const string DOCUMENT__REPORTBINARYDATA = "Template";
		#endregion

		#region "LICENSE"
		/// <summary>
		/// License tables. The three LASTMODIF constants of the license set, user license and
		/// terminal license tables all name the same column, U_BXPRowVr.
		/// </summary>
		public const string LICENSESET = "@BXPLICSET";
		public const string LICENSESET__CODE = "Code";
		public const string LICENSESET__NAME = "Name";
		public const string LICENSESET__DESCRIPTION = "U_BXPDscp";
		public const string LICENSESET__EXPIRATIONDATE = "U_BXPExpDt";
		public const string LICENSESET__HARDWAREANDOTHERKEYS = "U_BXPHwKey";
		public const string LICENSESET__LICENSEEXTCODE = "U_BXPLECod";
		public const string LICENSESET__LICENSEFORMATVERSION = "U_BXPLFVer";        
		public const string LICENSESET__LICENSETYPE = "U_BXPLTyp";
		public const string LICENSESET__MODULETOKENLIST = "U_BXPModTk";
		public const string LICENSESET__NUMBEROFEMPLOYEES = "U_BXPNumEm";
		public const string LICENSESET__NUMBEROFTERMINALS = "U_BXPNumTe";
		public const string LICENSESET__NUMBEROFUSERS = "U_BXPNumUs"; 

		public const string LICENSESET__SIGNATURE = "U_BXPSig";
		public const string LICENSESET__SIGNATUREKEYID = "U_BXPSkeyF";
		public const string LICENSESET__STARTDATE = "U_BXPStDt";
		public const string LICENSESET__VERSION = "U_BXPVersn";
		public const string LICENSESET__LASTMODIF = "U_BXPRowVr";

		public const string USERLICENSE = "@BXPUSRLC";
		public const string USERLICENSE__CODE = "Code";
		public const string USERLICENSE__NAME = "Name";
		public const string USERLICENSE__EMPLOYEEID = "U_BXPEmpID";
		public const string USERLICENSE__ISIP = "U_BXPIsIP";
		public const string USERLICENSE__LICENSESETNAME = "U_BXPLcSN";
		public const string USERLICENSE__TERMINALCODE = "U_BXPTermC"; 
		public const string USERLICENSE__USERNAME = "U_BXPUsrn";
		public const string USERLICENSE__LASTMODIF = "U_BXPRowVr"; 

		public const string TERMINALLICENSE = "@BXPLICTER";
		public const string TERMINALLICENSE__CODE = "Code";
		public const string TERMINALLICENSE__NAME = "Name";
		public const string TERMINALLICENSE__COMMENT = "U_BXPComm";
		public const string TERMINALLICENSE__IPADDRESS = "U_BXPIPAdd";
		public const string TERMINALLICENSE__LASTMODIF = "U_BXPRowVr";
		#endregion

	}

	/// <summary>
	/// Plain holder for a query's category, name, script text and description; it performs no
	/// checks.
	/// </summary>
	public class LWDBQuery
	{
		public string QueryCategory { get; set; }
		public string QueryName { get; set; }
		public string QueryScript { get; set; }
		public string QueryDescription { get; set; }
	}

	/// <summary>
	/// Carries only a message; there is no constructor that wraps an inner exception.
	/// </summary>
	public class LWDBSetupRequiredException : Exception
	{
		public LWDBSetupRequiredException(string message) : base(message) { }
	}

	/// <summary>
	/// Carries only a message, like the exception above.
	/// </summary>
	public class LWDIException : Exception
	{
		public LWDIException(string message) : base(message) { }
	}

	/// <summary>
	/// Appends timestamped entries to one file per day in a folder for each module, written only
	/// for messages whose level passes the threshold given to the constructor.
	/// </summary>
	public class LWLogger
    {
        /// <summary>
        /// Folder set once in the constructor; each day's file is created inside it.
        /// </summary>
        private string LogPath {get; set;}
        /// <summary>
        /// Threshold: a message is written only when its level is at or below this value.
        /// </summary>
        private System.Diagnostics.TraceLevel Level { get; set; }

        /// <summary>
        /// Creates the log folder at once; CreateDirectory does nothing when the folder exists, and
        /// a failure here throws from the constructor, unlike write failures in Log.
        /// </summary>
        public LWLogger(string moduleName, System.Diagnostics.TraceLevel level)
        {
            this.Level = level;
            // An empty or null module name falls back to the folder "LW-Framework". Example:
            // module "Import" logs to ...\ALDERO\Mobile\LW-Import.
            this.LogPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "ALDERO\\Mobile\\LW-" + (string.IsNullOrEmpty(moduleName)?"Framework": moduleName));
            Directory.CreateDirectory(LogPath);
        }

        /// <summary>
        /// Checks the level first, then opens the day's file, writes one header line and the
        /// message lines, and closes the file. Any exception inside the try is swallowed, so
        /// callers never see write failures.
        /// </summary>
        private void Log(System.Diagnostics.TraceLevel level, String message)
        {
            // TraceLevel orders Off 0, Error 1, Warning 2, Info 3, Verbose 4. Example: with Level
            // Info, a Verbose message (4 > 3) is dropped and an Error message is written; with
            // Off, nothing is written.
            if (this.Level < level)
                return;

            try
            {
                // The file name comes from the current local date as year-month-day, so entries
                // written after midnight go to a new file.
                String logFile = Path.Combine(LogPath, DateTime.Now.ToString("yyyy-MM-dd") + ".log");
                // Opened in append mode with UTF-16 encoding, so all files for a module share one
                // encoding.
                using (StreamWriter writer = new StreamWriter(logFile, true, Encoding.Unicode))
                {
                    // Splits only on Environment.NewLine and keeps empty lines; a null message
                    // throws here and is swallowed, so nothing is written for it.
                    String[] lines = message.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);
                    // Header line: local long time followed by the level name; each message line
                    // follows with a leading tab.
                    writer.WriteLine(String.Format("{0}: {1}", DateTime.Now.ToLongTimeString(), level));
                    foreach (String line in lines)
                    {
                        writer.WriteLine("\t" + line);
                    }
                    writer.Close();
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes at Verbose, so it appears only when the logger was built with Verbose.
        /// </summary>
        public void Debug(String message)
        {
            Log(System.Diagnostics.TraceLevel.Verbose, message);
        }

        /// <summary>
        /// Writes at Info; appears at threshold Info or Verbose.
        /// </summary>
        public void Info(String message)
        {
            Log(System.Diagnostics.TraceLevel.Info, message);
        }

        /// <summary>
        /// Writes at Warning; appears at any threshold from Warning upward.
        /// </summary>
        public void Warning(String message)
        {
            Log(System.Diagnostics.TraceLevel.Warning, message);
        }

        /// <summary>
        /// Writes at Error; appears at every threshold except Off.
        /// </summary>
        public void Error(String message)
        {
            Log(System.Diagnostics.TraceLevel.Error, message);
        }

        /// <summary>
        /// Reads CommandText only when the threshold is Verbose, so at lower levels the command is
        /// never touched. At Verbose, a null command throws before Log's try block and reaches the
        /// caller.
        /// </summary>
        public void DebugQuery(System.Data.IDbCommand command)
        {
            if (this.Level >= System.Diagnostics.TraceLevel.Verbose)
                Log(System.Diagnostics.TraceLevel.Verbose, command.CommandText);
        }
    }
}
