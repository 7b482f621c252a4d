/*
 * Connects to an SAP Business One company through the DI API `Company` COM object and sets the
 * calling thread's culture from the company's creation language. It then creates the business
 * objects and compares the framework and module versions stored in the company database with the
 * ones compiled here. On a mismatch it either throws or runs a database setup, which creates user
 * tables and fields, runs embedded update scripts, records versions and installs queries. Connect
 * must run first, because it assigns Logger, ConnectionParams, SBOCompany and every business
 * object that the later methods use. Parsers must be registered before a Connect that performs
 * setup, or their tables and fields are not created. After connecting, it hands out two
 * transaction kinds and serves customization, user-query, printing and licensing requests: plain
 * `LWTransaction`s, and `LWSBOTransaction`s that share one semaphore and reconnect once the
 * company connection is older than 1800 seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SAPbobsCOM;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Reflection;
using BLServicesBaseInterfaces;
using FennoVia.BusinessObjects;
using System.Threading;
using System.IO;
using BxServiceCommon.Data;
using FennoVia.DataObjects;
using System.Data;

/// <summary>
/// Main business logic class.
/// 
/// Takes care of the connection lifecycle Connect/Disconnect.
/// </summary>

namespace FennoVia
{
    /// <summary>
    /// Main business logic class
    /// </summary>
    public class LWBusinessLogic
    {
        /// <summary>
        /// Module name under which the framework's own version and update scripts are recorded,
        /// kept apart from the derived module's ModuleName.
        /// </summary>
        public const string FRAMEWORK_MODULE_NAME = "Framework";

        /// <summary>
        /// An empty name means "no module": CheckVersions then only checks the framework version,
        /// and PerformDatabaseSetup writes no module version record.
        /// </summary>
        public virtual string ModuleName { get { return ""; } }                         // modules override this
        /// <summary>
        /// CheckVersions requires the stored module version to equal this value exactly. A smaller
        /// stored value asks for setup, and a larger one reports that the company needs a newer
        /// module.
        /// </summary>
        public virtual int ModuleVersionNumber { get { return 1000; } }                 // modules override this
        /// <summary>
        /// When this is null, PerformDatabaseSetup skips module scripts, but
        /// GetEmbeddedResourceText and GetEmbeddedResourceBinary use it without a null check.
        /// </summary>
        public virtual Assembly ModuleAssembly { get { return null; } }                 // modules override this


        #region Framework Version Number

        /// <summary>
        /// The framework check passes when the stored version is greater than or equal to this
        /// value. For example, stored 1044 passes and stored 1042 requires setup.
        /// </summary>
        public int FrameworkVersion { get { return 1043; } }

        #endregion



        #region Public variables

        /// <summary>
        /// Module logger
        /// </summary>
        public LWLogger Logger { get; private set; }

        /// <summary>
        /// Connection parameters
        /// </summary>
        public LWConnectionParams ConnectionParams { get; private set; }

        /// <summary>
        /// SAP Business One Company object
        /// </summary>
        public SAPbobsCOM.Company SBOCompany { get; private set; }

        /// <summary>
        /// Last connection time stamp
        /// </summary>
        public DateTime SBOConnectionTimeStamp { get; set; }

        /// <summary>
        /// Seconds after which the company connection is renewed
        /// </summary>
        public int SBOReconnectionInSeconds { get { return 1800; } }

        #endregion


        #region Public Business Objects

        /// <summary>
        /// Framework's own
        /// </summary>
        public BOUserTable UserTable { get; private set; }
        public BOCustomizationField CustomizationField { get; private set; }
        public BOCustSortingMethodDefinition CustSortingMethodDefinition { get; private set; }
        public BOUserDefinedValue UserDefinedValue { get; private set; }
        public BOUserField UserField { get; private set; }
        public BOUserFieldValidValue UserFieldValidValue { get; private set; }
        public BOModuleVersion ModuleVersion { get; private set; }
        public BOKeySequence KeySequence { get; private set; }
        public BOCompanyInfo CompanyInfo { get; private set; }
        public BOAdministration Administration { get; private set; }
        public BOQuery Query { get; private set; }
        public BOQueryCategory QueryCategory { get; private set; }
        public BOUpgradeScript UpgradeScript { get; private set; }
        public BOBXMobileGeneralConfig BXMobileGeneralConfig { get; private set; }
        public BODocument Document { get; private set; }
        public BOLicenseSet LicenseSet { get; private set; }
        public BOUserLicense UserLicense { get; private set; }
        public BOTerminalLicense TerminalLicense { get; private set; }

        /// <summary>
        /// Creates the business objects; modules override this
        /// </summary>
        protected virtual void OnCreateBusinessObjects()
        {
            // Connect's version check and PerformDatabaseSetup use ModuleVersion, UpgradeScript,
            // QueryCategory and Query, so an override has to call this base method or assign these
            // itself.
            CustomizationField = new BOCustomizationField(this);
            CustSortingMethodDefinition = new BOCustSortingMethodDefinition(this);
            UserDefinedValue = new BOUserDefinedValue(this);
            ModuleVersion = new BOModuleVersion(this);
            KeySequence = new BOKeySequence(this);
            CompanyInfo = new BOCompanyInfo(this);
            Administration = new BOAdministration(this);
            Query = new BOQuery(this);
            QueryCategory = new BOQueryCategory(this);
            UpgradeScript = new BOUpgradeScript(this);
            BXMobileGeneralConfig = new BOBXMobileGeneralConfig(this);
            Document = new BODocument(this);
            LicenseSet = new BOLicenseSet(this);
            UserLicense = new BOUserLicense(this);
            TerminalLicense = new BOTerminalLicense(this);
        }

        /// <summary>
        /// Not virtual and run by Connect before OnCreateBusinessObjects, so the metadata objects
        /// for user tables and fields always exist before any override or version check needs them.
        /// </summary>
        private void RegisterSystemBusinessObjects()
        {
            UserTable = new BOUserTable(this);
            UserField = new BOUserField(this);
            UserFieldValidValue = new BOUserFieldValidValue(this);
        }
        #endregion



        #region Private variables

        /// <summary>
        /// List of all registered parsers
        /// </summary>
        private List<ILWParser> RegisteredParsers { get; set; }

        /// <summary>
        /// SBO transaction semaphore
        /// </summary>
        private Semaphore SBOtransactionSemaphore { get; set; }

        #endregion



        #region Constructor

        /// <summary>
        /// Connects to nothing; it only prepares the parser list and the semaphore, so every other
        /// member except RegisterParser needs a Connect first.
        /// </summary>
        public LWBusinessLogic()
        {
            RegisteredParsers = new List<ILWParser>();
            // Initial and maximum count of one make this a cross-thread lock around SBO work; the
            // same instance is handed to every LWSBOTransaction.
            SBOtransactionSemaphore = new Semaphore(1, 1);
        }
        #endregion



        #region Public methods

        /// <summary>
        /// Order matters here: logger, hook, parameters, HANA flag, company connection, culture,
        /// business objects, version check or setup, then the success hook. If any step throws,
        /// OnConnected is not called.
        /// </summary>
        public void Connect(LWConnectionParams connectionParams, bool performDatabaseSetup = false, TraceLevel logLevel = TraceLevel.Info)
        {
            // Created first because everything after it, including the OnConnecting hook, may log.
            // HandleException and both transaction factories depend on it.
            Logger = new LWLogger(ModuleName, logLevel);

            OnConnecting();

            //
            // Store connection params:
            //
            ConnectionParams = connectionParams;

            //
            // Update LWUtility:
            //
            LWUtility.IsHana = connectionParams.IsHana;

            //
            // Connect to company:
            //
            ConnectToCompany();

            // Needs a connected SBOCompany because it opens an SBO transaction. It builds its own
            // BOCompanyInfo, so it can run before the business objects exist.
            SetCultureToCompanyDefault();

            //
            // Create BOs:
            //
            RegisterSystemBusinessObjects();
            // Runs after the system objects, so an override can already use UserTable, UserField
            // and UserFieldValidValue.
            OnCreateBusinessObjects();


            //
            // Check version requirements:
            //
            try
            {
                string errorMessage;
                // A false result covers a missing version table, an outdated or unknown version, a
                // database newer than the module, and any exception during the check.
                bool ok = CheckVersions(out errorMessage);

                if (!ok)
                {
                    // With setup enabled, setup runs for every failed check, including the case
                    // where the company reports a newer module version than this code.
                    if (performDatabaseSetup)
                    {
                        // do database setup:
                        PerformDatabaseSetup();
                    }
                    else
                    {
                        // When the version table itself is missing, errorMessage is still null at
                        // this point. SBOCompany stays connected after the throw.
                        throw new LWDBSetupRequiredException(errorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from both the check and the setup leave Connect here, so the
                // "Connected" log line and OnConnected are skipped.
                throw ex;
            }

            Logger.Info("Connected to company");

            // Reached only after a successful version check or a completed setup.
            OnConnected();
        }

        /// <summary>
        /// Reads all company info rows, takes the creation language of the last row and maps it to
        /// a culture. Any language missing from the switch, such as English, keeps en-US.
        /// </summary>
        private void SetCultureToCompanyDefault()
        {
            using (LWSBOTransaction tr = StartSBOTransaction())
            {
                try
                {
                    CultureInfo culture = new CultureInfo("en-US");

                    BOCompanyInfo boCompanyInfo = new BOCompanyInfo(this);

                    // An empty result makes the index below throw; the catch rolls back and
                    // rethrows, which aborts Connect.
                    List<DTOCompanyInfo> results = boCompanyInfo.QueryAll(tr);

                    // The stored value is converted to an int and cast to BoSuppLangs. With
                    // several rows, only the last one counts.
                    BoSuppLangs suppLanguageID = (BoSuppLangs)Convert.ToInt32(results[results.Count - 1].LanguageOnCreateCompany);

                    // Only the thirteen listed languages change the culture; for example,
                    // ln_German becomes de-DE.
                    switch (suppLanguageID)
                    {
                        case BoSuppLangs.ln_German:
                            culture = new CultureInfo("de-DE");
                            break;

                        case BoSuppLangs.ln_Hungarian:
                            culture = new CultureInfo("hu-HU");
                            break;

                        case BoSuppLangs.ln_Czech_Cz:
                            culture = new CultureInfo("cs-CZ");
                            break;

                        case BoSuppLangs.ln_Dutch:
                            culture = new CultureInfo("nl-NL");
                            break;

                        case BoSuppLangs.ln_French:
                            culture = new CultureInfo("fr-FR");
                            break;

                        case BoSuppLangs.ln_Spanish_La:
                            culture = new CultureInfo("es-MX");
                            break;

                        case BoSuppLangs.ln_Italian:
                            culture = new CultureInfo("it-IT");
                            break;

                        case BoSuppLangs.ln_Portuguese_Br:
                            culture = new CultureInfo("pt-BR");
                            break;

                        case BoSuppLangs.ln_Portuguese:
                            culture = new CultureInfo("pt-PT");
                            break;

                        case BoSuppLangs.ln_Russian:
                            culture = new CultureInfo("ru-RU");
                            break;

                        case BoSuppLangs.ln_Japanese_Jp:
                            culture = new CultureInfo("ja-JP");
                            break;

                        case BoSuppLangs.ln_TrdtnlChinese_Hk:
                            culture = new CultureInfo("zh-CHT");
                            break;

                        case BoSuppLangs.ln_Polish:
                            culture = new CultureInfo("pl-PL");
                            break;

                    }

                    // Affects only the thread that called Connect: both resource lookup (UI
                    // culture) and number and date formatting follow the company language there.
                    Thread.CurrentThread.CurrentUICulture = culture;
                    Thread.CurrentThread.CurrentCulture = culture;
                    // Framework resource strings are looked up in this culture regardless of the
                    // thread that later reads them.
                    LWResource.Culture = culture;
                    // Hands the chosen culture to the module so it can set its own resource
                    // culture.
                    SetModuleCultureInfo(culture);
                    // Commits the read-only transaction so that it ends normally before the using
                    // block disposes it.
                    tr.Commit();
                }
                catch (Exception)
                {
                    // Rolls back only while a transaction is still open, then rethrows the
                    // original exception unchanged.
                    if (tr.IsInTransaction) tr.Rollback();

                    throw;
                }

            }
        }

        /// <summary>
        /// Receives the culture chosen from the company language; the base version does nothing.
        /// </summary>
        protected virtual void SetModuleCultureInfo(System.Globalization.CultureInfo cultureInfo)
        {
        }

        #region Query installation

        /// <summary>
        /// Allows the module code to specify what queries to install/update.
        /// 
        /// Override this method in the derived class to specify what queries must be installed.
        /// </summary>
        /// <returns>List of queries to install</returns>
        public virtual LWDBQuery[] GetQueriesToInstall()
        {
            // PerformDatabaseSetup treats null and an empty array alike: no queries are installed.
            return null;
        }

        /// <summary>
        /// Categories are created during setup before any query, so queries can reference them.
        /// </summary>
        public virtual string[] GetQueryCategoriesToInstall()
        {
            return null;
        }

        #endregion

        #endregion

        #region Database setup

        /// <summary>
        /// Performs a database setup for the current version.
        /// </summary>
        private void PerformDatabaseSetup()
        {
            // Runs in two phases. The first, in an SBO transaction, creates user tables, then
            // fields, then framework scripts, and is committed. The second, in a separate
            // LWTransaction, adds module scripts, version records, query categories and queries. A
            // failure in phase two rolls back only that phase; the outer catch rolls back tr only
            // while it still reports an open transaction.
            using (LWSBOTransaction tr = StartSBOTransaction())
            {
                try
                {

                    //
                    // Create user tables if not created in the DB yet
                    //
                    foreach (ILWParser parser in RegisteredParsers)
                    {
                        // All tables are created in their own pass before any field, so fields on
                        // user tables find their table already present.
                        if (parser.Table.Attribute == LWTableAttribute.User)
                        {
                            CreateUserTableIfNeeded(tr, parser.Table);
                        }
                    }

                    //
                    // Create UDFs if not created yet in the DB
                    //
                    foreach (ILWParser parser in RegisteredParsers)
                    {
                        foreach (LWColumn column in parser.Columns)
                        {
                            // Every registered parser is scanned, including those for system
                            // tables; only columns marked User become user-defined fields.
                            if(column.Attribute == LWColumnAttribute.User)
                                CreateField(tr, parser.Table.Name, column);
                        }

                    }

                    //
                    // Install/Upgrade Framework scripts
                    //
                    InstallUpdateScripts(tr, Assembly.GetExecutingAssembly(), FRAMEWORK_MODULE_NAME);

                    // Read before phase one is committed; a null assembly skips module scripts in
                    // phase two.
                    Assembly moduleAssembly = this.ModuleAssembly;

                    // Phase one is committed here, so tables, fields and framework scripts persist
                    // even if phase two later fails.
                    tr.Commit();


                    // Module scripts, version records and queries share one transaction, so the
                    // versions are written only if everything else in this phase succeeds.
                    using (LWTransaction tr1 = StartTransaction())
                    {
                        try
                        {
                            //
                            // Install/Upgrade Module's scripts
                            //
                            if (moduleAssembly != null)
                                InstallUpdateScripts(tr1, ModuleAssembly, ModuleName);


                            //
                            // Update Framework version number
                            //
                            ModuleVersion.SetVersion(tr1, FRAMEWORK_MODULE_NAME, FrameworkVersion);

                            //
                            // Update module version number
                            //
                            if (ModuleName != "")
                                ModuleVersion.SetVersion(tr1, ModuleName, this.ModuleVersionNumber);


                            //
                            // Install/update queries:
                            //
                            string[] categories = this.GetQueryCategoriesToInstall();

                            // Each category is created or fetched before the queries below are
                            // installed.
                            if (categories != null && categories.Length > 0)
                            {
                                foreach (string category in categories)
                                {
                                    QueryCategory.CreateOrGetCategory(tr1, category);
                                }
                            }

                            LWDBQuery[] queries = this.GetQueriesToInstall();

                            // Every query is passed on each setup run; whether it is created or
                            // changed is left to CreateOrUpgrageQuery.
                            if (queries != null && queries.Length > 0)
                            {
                                foreach (LWDBQuery query in queries)
                                {
                                    Query.CreateOrUpgrageQuery(tr1, query.QueryCategory, query.QueryName, query.QueryScript, query.QueryDescription);
                                }
                            }

                            // If any step above throws instead, the version records are rolled
                            // back too, and the next Connect again reports that setup is needed.
                            tr1.Commit();
                            Logger.Info("Database upgrade finished successfully");
                        }
                        catch (Exception ex)
                        {
                            // Rolls back phase two only; the rethrow then reaches the outer catch.
                            tr1.Rollback();

                            throw ex;
                        }
                    }
                }

                catch (Exception ex)
                {
                    // After the phase-one commit this check decides whether a rollback is still
                    // possible.
                    if (tr.IsInTransaction) tr.Rollback();
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Runs the assembly's embedded scripts for the current database type in sorted
        /// resource-name order. It skips each script that UpgradeScript already reports as
        /// installed for this module, based on name, text and hash.
        /// </summary>
        private void InstallUpdateScripts(ILWTransaction tr, Assembly assembly, string moduleName)
        {
            string[] resourceNames = assembly.GetManifestResourceNames();

            List<string> setupFiles = new List<string>(resourceNames);
            // The default string comparer is culture-sensitive, so the order follows the thread
            // culture set during Connect.
            setupFiles.Sort();
            // Selects the script folder per database, for example "UpdateScripts.SQL" on SQL
            // Server; any resource whose name contains this text is treated as a script.
            string pathSnippet = "UpdateScripts." + (LWUtility.IsHana ? "Hana" : "SQL");
            foreach (string resourceName in setupFiles)
            {
                // Reset for each resource so that text never carries over from a previous script.
                string resourceText = "";

                // Filter resources that contains the correct path snippet
                if (resourceName.Contains(pathSnippet))
                {
                    // Read out the resource
                    using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                    {
                        // Any read failure is replaced by a plain exception that names the
                        // resource, which aborts the surrounding setup.
                        try {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                resourceText = reader.ReadToEnd();
                            }
                        }
                        catch (Exception) {
                            throw new Exception("Error retrieving Setup script from resources: " + resourceName);
                        }
                    }

                    // Resource name will be the script full name begining with the subfolder HANA or SQL
                    // We extract here to be the scriptname
                    int index = resourceName.IndexOf(pathSnippet);
                    // Strips everything up to the folder and its trailing dot. For example,
                    // "X.UpdateScripts.SQL.001_Init.sql" becomes "001_Init.sql".
                    string scriptName = resourceName.Substring(index + pathSnippet.Length + 1);

                    // Calculate the MD5 hash from the script text
                    string scriptHash = LWUtility.GetMD5Hash(resourceText);

                    // Install update script if not yet installed
                    if (!UpgradeScript.IsUpdateScriptInstalled(tr, scriptName, resourceText, scriptHash, moduleName)         // No script with given name and module
                        )
                    {
                        //Module needs to install this setup script for the first time
                        UpgradeScript.InstallUpdateScript(tr, scriptName, resourceText, scriptHash, moduleName);
                    }
                }
            }
        }
        #endregion

        #region Version checks

        /// <summary>
        /// Returns true only when the stored framework version is at least FrameworkVersion and, if
        /// ModuleName is set, the stored module version equals ModuleVersionNumber. In every other
        /// case errorMessage explains the mismatch, or stays null when the version table does not
        /// exist.
        /// </summary>
        private bool CheckVersions(out string errorMessage)
        {
            errorMessage = null;
            bool isOk = false;

            using (LWTransaction tr = StartTransaction())
            {
                try
                {

                    // Check if the module version table is installed
                    // (no setup ran yet?)
                    var foundTable = UserTable.GetByKey(tr, ModuleVersion.Parser.Table.Name.Trim('@'));

                    // A missing table means no setup has ever run; isOk stays false and no message
                    // is set.
                    if (foundTable != null)
                    {
                        // Check Framework Version
                        var frameworkVersion = ModuleVersion.GetByKey(tr, FRAMEWORK_MODULE_NAME);
                        if (frameworkVersion != null)
                        {
                            // Check minimum framework version required
                            if (frameworkVersion.Version >= this.FrameworkVersion)
                            {
                                if (!string.IsNullOrEmpty(this.ModuleName))
                                {
                                    // Check module version
                                    var module = ModuleVersion.GetByKey(tr, ModuleName);
                                    if (module != null)
                                    {
                                        if (module.Version >= this.ModuleVersionNumber)
                                        {
                                            // Equality is required. For example, stored 1001
                                            // against a module at 1000 produces the "requires a
                                            // newer module" message instead of asking for setup.
                                            if (module.Version == this.ModuleVersionNumber)
                                                // ok
                                                isOk = true;
                                            else
                                                // invalid module version: db is newer than module
                                                errorMessage = string.Format("This company requires a newer module: Company version: {0}  Module version: {1}", module.Version, ModuleVersionNumber);
                                        }
                                        else
                                        {
                                            // Old module version: setup needed
                                            errorMessage = "Old Module version: This company needs a database setup";
                                        }
                                    }
                                    else
                                    {
                                        // No module set: setup needed
                                        errorMessage = "Unknown Module version: This company needs a database setup";
                                    }
                                }
                                else
                                    isOk = true;
                            }
                            else
                            {
                                // Old framework version: setup needed
                                errorMessage = "Old Framework version: This company needs a database setup";
                            }
                        }
                        else
                        {
                            // Framework version not set: setup needed
                            errorMessage = "Unknown Framework version: This company needs a database setup";
                        }
                    }

                    // Commits the read-only transaction; the result is returned after the using
                    // block closes it.
                    tr.Commit();
                }

                catch (Exception)
                {
                    // Any exception makes the method report that setup is needed. If isOk was
                    // already true, for example when the commit throws, true is returned with no
                    // message.
                    tr.Rollback();

                    if (!isOk)
                        errorMessage = "This company needs a database setup";
                }

                return isOk;
            }
        }

        #endregion


        #region Connection management

        private void CreateUserTableIfNeeded(LWSBOTransaction tr, LWTable table)
        {
            if (UserTable.GetByKey(tr, table.Name.Substring(1)) == null)
            {
                using (LWDIObject<UserTablesMD> diTable = UserTable.GetDIObject())
                {
                    diTable.Object.TableName = table.Name.Substring(1);
                    diTable.Object.TableDescription = table.Description;
                    diTable.Object.TableType = BoUTBTableType.bott_NoObject;

                    if (diTable.Object.Add() != 0)
                        throw new Exception("Could not create user table: " + table.Name + ". Error: " + tr.SBOCompany.GetLastErrorDescription());
                }
            }
        }

        /// <summary>
        /// Creates one user-defined field unless a field with that name already exists on the
        /// table. The first two characters of the column name are dropped, so "U_Qty" is created as
        /// "Qty". The lookup uses the table name as given, while DI receives it without a leading
        /// '@'.
        /// </summary>
        private void CreateField(LWSBOTransaction tr, string tableName, LWColumn column)
        {
            string fieldName = column.Name.Substring(2);

            if (UserField.GetByName(tr, tableName, fieldName) == null)
            {
                if (tableName.StartsWith("@"))
                    tableName = tableName.Substring(1);

                using (LWDIObject<UserFieldsMD> diField = UserField.GetDIObject())
                {
                    if (column.DefaultValue != null)
                        diField.Object.DefaultValue = column.DefaultValue;

                    // DI receives at most the first 30 characters, so a 45-character description
                    // is cut to 30.
                    diField.Object.Description = column.Description.Length > 30 ? column.Description.Substring(0, 30) : column.Description;
                    diField.Object.EditSize = column.Size;
                    // AllowNulls false makes the field mandatory; true makes it optional.
                    diField.Object.Mandatory = column.AllowNulls ? BoYesNoEnum.tNO : BoYesNoEnum.tYES;
                    diField.Object.Name = fieldName;
                    diField.Object.Size = column.Size;
                    diField.Object.SubType = column.SubType;
                    diField.Object.TableName = tableName;
                    diField.Object.Type = column.Type;

                    if (!string.IsNullOrEmpty(column.LinkedTable))
                        diField.Object.LinkedTable = column.LinkedTable;

                    if (column.ValidValues != null)
                    {
                        foreach (LWValidValue vv in column.ValidValues)
                        {
                            // Converted with the invariant culture, so a decimal 1.5 is stored as
                            // "1.5" even when Connect has set a German culture on the thread.
                            diField.Object.ValidValues.Value = Convert.ToString(vv.Value, CultureInfo.InvariantCulture);
                            diField.Object.ValidValues.Description = vv.Description;
                            // Each value and description is written and then Add is called before
                            // the next pair, so every entry in ValidValues is sent with the field.
                            diField.Object.ValidValues.Add();
                        }
                    }

                    if (diField.Object.Add() != 0)
                        throw new Exception("Cannot create UDF: " + column.Name + " in table: " + tableName + ". Error: " + tr.SBOCompany.GetLastErrorDescription());
                }
            }
        }
        /// <summary>
        /// Called at the end of a successful Connect, after the version check or setup.
        /// </summary>
        protected virtual void OnConnected()
        {
        }

        /// <summary>
        /// Runs right after the logger exists, but before ConnectionParams is stored or the company
        /// is connected.
        /// </summary>
        protected virtual void OnConnecting()
        {
        }


        /// <summary>
        /// Always creates a new COM company object and fills it from ConnectionParams. On HANA the
        /// port is appended to the server, so "dbhost" with port 30015 becomes "dbhost:30015";
        /// other server types use the name alone.
        /// </summary>
        private void ConnectToCompany()
        {
            //
            // Create COM classes:
            //
            SBOCompany = new CompanyClass();
            SBOCompany.AddonIdentifier = null;

            //
            // Set connection params:
            //
            SBOCompany.Server = ConnectionParams.ServerName + (LWUtility.IsHana ? ":" + ConnectionParams.ServerPort.ToString() : "");
            SBOCompany.CompanyDB = ConnectionParams.Database;
            SBOCompany.UserName = ConnectionParams.SBOUser;
            SBOCompany.Password = ConnectionParams.SBOPassword;
            SBOCompany.language = ConnectionParams.Language;
            SBOCompany.DbServerType = ConnectionParams.ServerType;

            
            //
            // Set DB credentials or windows trusted:
            //
            if (ConnectionParams.IntegratedSecurity)
                SBOCompany.UseTrusted = true;
            else
            {
                SBOCompany.DbUserName = ConnectionParams.DBUser;
                SBOCompany.DbPassword = ConnectionParams.DBPassword;
                SBOCompany.UseTrusted = false;
            }

            //
            // Connect to company:
            //
            int result = SBOCompany.Connect();
            // A non-zero result throws with the database name, the DI error code and its
            // description. SBOConnectionTimeStamp is then left unchanged.
            if (result != 0)
                throw new Exception("Could not connect to company: " + ConnectionParams.Database + string.Format("[{0} - {1}]", SBOCompany.GetLastErrorCode(), SBOCompany.GetLastErrorDescription()));

            // StartSBOTransaction measures the connection age from this moment to decide on a
            // reconnect.
            SBOConnectionTimeStamp = DateTime.Now;
        }

        /// <summary>
        /// Clears the property before disconnecting, so a second call does nothing. The COM wrapper
        /// is released explicitly instead of waiting for garbage collection.
        /// </summary>
        public void Disconnect()
        {
            if (SBOCompany != null)
            {
                SAPbobsCOM.Company com = SBOCompany;
                SBOCompany = null;

                com.Disconnect();

                if (Marshal.IsComObject(com))
                    Marshal.ReleaseComObject(com);
                com = null;
            }
        }


        #endregion


        #region Transaction management

        /// <summary>
        /// Returns a transaction object
        /// </summary>
        /// <returns>transaction that is kind of a container for a company's DataAccessObjects</returns>
        public LWTransaction StartTransaction()
        {
            // Takes neither the semaphore nor SBOCompany and never triggers a reconnect; it uses
            // only the logger and the connection parameters.
            return new LWTransaction(Logger, this.ConnectionParams);
        }

        /// <summary>
        /// Holds the semaphore only while it checks the connection age and reconnects when needed,
        /// then releases it and passes the same semaphore to the new transaction.
        /// </summary>
        public LWSBOTransaction StartSBOTransaction()
        {
            SBOtransactionSemaphore.WaitOne();
            try
            {
                double secondsDiff = (DateTime.Now - SBOConnectionTimeStamp).TotalSeconds;

                // Strictly greater than: at exactly 1800 seconds nothing happens, and a connection
                // 31 minutes old (1860 seconds) is renewed.
                if (SBOReconnectionInSeconds < secondsDiff)
                {
                    // If ConnectToCompany then throws, the finally block still releases the
                    // semaphore, and the old timestamp makes the next call try again.
                    Disconnect();

                    ConnectToCompany();
                }
            }
            finally
            {
                SBOtransactionSemaphore.Release();
            }

            return new LWSBOTransaction(Logger, SBOCompany, SBOtransactionSemaphore);
        }

        #endregion


        #region Parser methods

        /// <summary>
        /// Duplicates are not filtered. A parser registered twice is processed twice during setup,
        /// and the existence checks there skip what is already present.
        /// </summary>
        public void RegisterParser(ILWParser parser)
        {
            RegisteredParsers.Add(parser);
        }

        #endregion



        #region Exception handling

        /// <summary>
        /// Handles exceptions
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <returns>Original exception</returns>
        public Exception HandleException(Exception ex)
        {
            // Logs the full exception text, including the stack trace, and returns the same
            // instance so that callers can write "throw HandleException(ex)".
            Logger.Error(ex.ToString());

            return ex;
        }



        /// <summary>
        /// Handles DI result, throws an exception if needed.
        /// </summary>
        /// <param name="result">Result from the DI method</param>
        public void HandleIfDIError(int result)
        {
            // Reads the last DI error from SBOCompany, so this must be called right after the DI
            // call that produced the result, before any other DI call.
            if (result != 0)
            {
                throw new LWDIException(string.Format("DI: {0} [{1}]", SBOCompany.GetLastErrorCode(), SBOCompany.GetLastErrorDescription()));
            }
        }


        #endregion



        #region Misc

        /// <summary>
        /// Expects the full manifest resource name within ModuleAssembly, not the framework
        /// assembly.
        /// </summary>
        public string GetEmbeddedResourceText(string resourceName)
        {
            string resourceText = null;

            using (var stream = this.ModuleAssembly.GetManifestResourceStream(resourceName))
            {
                using (var reader = new StreamReader(stream))
                {
                    resourceText = reader.ReadToEnd();
                }
            }

            return resourceText;
        }

        public byte[] GetEmbeddedResourceBinary(string resourceName)
        {
            byte[] resourceBytes = null;

            using (var stream = this.ModuleAssembly.GetManifestResourceStream(resourceName))
            {
                // The array is sized to the whole stream length and filled with a single Read
                // call.
                resourceBytes = new byte[stream.Length];
                stream.Read(resourceBytes, 0, Convert.ToInt32(stream.Length));
            }

            return resourceBytes;
        }


        #endregion



        #region BxConnectorCustomization methods

        /// <summary>
        /// Runs a stored user query and maps its rows through the parser into typed objects. The
        /// parameters are deserialized into a dictionary keyed by name, so a repeated name throws
        /// from Dictionary.Add, which is logged and rethrown after a rollback.
        /// </summary>
        public List<T> Customization_ExecuteUserQuery<T>(LWParser<T> parser, UserQueryRequest userQueryRequest) where T : LWDataTransferObject
        {
            using (LWTransaction tr = this.StartTransaction())
            {
                try
                {
                    Dictionary<string, object> namedParameters = new Dictionary<string, object>();

                    foreach (var param in userQueryRequest.NamedParameters)
                        namedParameters.Add(param.Name, UserQueryNamedParameterUtil.DeserializeValue(param));

                    var results = Query.ExecuteQueryWithNamedParameters<T>(tr, parser, userQueryRequest.UserQueryID, namedParameters);
                    tr.Commit();

                    return results;
                }
                catch (Exception ex)
                {
                    tr.Rollback();

                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Executes a userquery and returns the results
        /// </summary>
        /// <param name="userQueryRequest">User Query request</param>
        /// <returns>User Query results</returns>
        public UserQueryResults Customization_ExecuteUserQuery(BLRequestContext request, UserQueryRequest userQueryRequest)
        {
            // Returns the query result as strings: a header with column names and CLR type names
            // such as "Int32" or "DateTime", plus one row of values per data row, in column order.
            using (LWTransaction tr = this.StartTransaction())
            {
                try
                {
                    Dictionary<string, object> namedParameters = new Dictionary<string, object>();

                    foreach (var param in userQueryRequest.NamedParameters)
                        namedParameters.Add(param.Name, UserQueryNamedParameterUtil.DeserializeValue(param));

                    DataTable results = Query.ExecuteQueryWithNamedParameters(tr, userQueryRequest.UserQueryID, namedParameters);

                    UserQueryResults queryResults = new UserQueryResults();
                    queryResults.Header = new UQResultRowHeader();
                    queryResults.Rows = new List<UQResultRow>();

                    queryResults.Header.ColumnNames = new List<string>();
                    queryResults.Header.ColumnTypes = new List<string>();

                    foreach (DataColumn column in results.Columns)
                    {
                        queryResults.Header.ColumnNames.Add(column.ColumnName);
                        queryResults.Header.ColumnTypes.Add(column.DataType.Name);
                    }

                    foreach (DataRow row in results.Rows)
                    {
                        UQResultRow resultRow = new UQResultRow();
                        resultRow.Values = new List<string>();

                        for (int i = 0; i < results.Columns.Count; i++)
                        {
                            // A database NULL arrives as DBNull rather than null, passes the check
                            // below and becomes an empty string through ToString.
                            var cellValue = row[i];

                            string formattedCellValue = null;
                            if (cellValue != null)
                            {
                                // Numbers and dates are formatted with the invariant culture. For
                                // example, the decimal 1234.5 becomes "1234.5" even under a de-DE
                                // thread culture.
                                if (cellValue is IFormattable)
                                    formattedCellValue = ((IFormattable)cellValue).ToString(null, CultureInfo.InvariantCulture);
                                else
                                    formattedCellValue = cellValue.ToString();
                            }

                            resultRow.Values.Add(formattedCellValue);
                        }

                        queryResults.Rows.Add(resultRow);
                    }

                    tr.Commit();

                    return queryResults;
                }
                catch (Exception ex)
                {
                    tr.Rollback();

                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Returns every "$[...]" token in the named query's text, in order and with duplicates, or
        /// an empty list when no query has that name. An unclosed "$[" ends in an exception that is
        /// logged and rethrown after a rollback.
        /// </summary>
        public List<string> Customization_GetQueryParameters(BLRequestContext RequestContext, string queryName)
        {
            using (LWTransaction tr = this.StartTransaction())
            {
                try
                {
                    List<string> parameters = new List<string>();
                    
                    DTOQuery dto = Query.GetByName(tr, queryName);
                    if (dto != null)
                    {
                        int i = dto.Query.IndexOf("$[");
                        while (i != -1)
                        {
                            int j = dto.Query.IndexOf("]", i);
                            // The token includes both markers. For example, "x = $[%0]" adds
                            // "$[%0]".
                            parameters.Add(dto.Query.Substring(i, j - i + 1));
                            // The search resumes at the closing bracket, so nested or overlapping
                            // tokens are not found.
                            i = dto.Query.IndexOf("$[", j);
                        }
                    }


                    tr.Commit();

                    return parameters;
                }
                catch (Exception ex)
                {
                    tr.Rollback();

                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Collects the screen fields, sorting methods and user query names that belong to one
        /// module name, all read in one transaction.
        /// </summary>
        public CustomizationData GetCustomizationDataForModule(BLRequestContext request, string moduleName)
        {
            CustomizationData customizationData = new CustomizationData();

            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    //
                    // Prepare result:
                    //
                    customizationData.MobileProgramID = moduleName;
                    customizationData.CustomSortingMethods = new List<CustomSortingMethod>();
                    customizationData.ScreenFields = new List<CustomScreenField>();

                    //
                    // Load field definitions:
                    //
                    foreach (DTOCustomizationField copyField in CustomizationField.QueryAllForModule(tr, customizationData.MobileProgramID))
                        customizationData.ScreenFields.Add(new CustomScreenField()
                        {
                            Screen = copyField.Screen,
                            Label = copyField.Label,
                            FieldName = copyField.FieldName,
                            FieldType = copyField.FieldType.ToString(), 
                            FieldDisplayType = copyField.FieldDisplayType.ToString(),
                            FolderName = copyField.FolderName,
                            IsOnExternalForm = copyField.OnExternalForm,
                            Visible = copyField.Visible,
                            ReadOnly = copyField.ReadOnly,
                            DataRepeater = copyField.DataRepeater,
                            EditSize = 100,
                        });

                    foreach (DTOCustSortingMethodDefinition copySortingMethod in CustSortingMethodDefinition.QueryAllForModule(tr, customizationData.MobileProgramID))
                    {
                        customizationData.CustomSortingMethods.Add(GetCustomSortingMethod(copySortingMethod));

                    }

                    // Only queries whose name starts with the module name and an underscore are
                    // listed; for example, module "Picking" matches "Picking_Main".
                    customizationData.UserQueries = Query.QueryNamesWithPrefix(tr, customizationData.MobileProgramID + "_");

                    tr.Commit();
                }
                catch (Exception ex)
                {
                    tr.Rollback();

                    throw HandleException(ex);
                }
            }

            return customizationData;
        }


        #endregion

        #region BxConnectorPrinting methods

        /// <summary>
        /// Prints through Document inside an SBO transaction and returns null even on success;
        /// failures are rolled back, logged and rethrown.
        /// </summary>
        public UserPrintingResults PrintReport(BLRequestContext request, UserPrintingRequest printingRequest)
        {
            using (LWSBOTransaction tr = StartSBOTransaction())
            {
                try
                {
                    Document.PrintReport(tr,printingRequest.LayoutName,printingRequest, true, null);
                    tr.Commit();

                    return null;
                }
                catch (Exception ex)
                {
                    tr.Rollback();

                    throw HandleException(ex);
                }
            }
        }


        #endregion


        #region Logic helpers

        /// <summary>
        /// Returns null for a null definition. IsAscending is true only for the Ascending mode;
        /// every other mode maps to false.
        /// </summary>
        private CustomSortingMethod GetCustomSortingMethod(DTOCustSortingMethodDefinition sortingMethod)
        {
            if (sortingMethod == null)
                return null;

            return new CustomSortingMethod()
            {
                DataRepeater = sortingMethod.DataRepeater,
                Description = sortingMethod.Description,
                Field1 = sortingMethod.Field1,
                Field2 = sortingMethod.Field2,
                Field3 = sortingMethod.Field3,
                Field4 = sortingMethod.Field4,
                Index = sortingMethod.Index.Value,
                IsAscending = (sortingMethod.Mode == DTOCustSortingMethodDefinition.VVMode.Ascending) ? true : false,
                Module = sortingMethod.Module,
                Screen = sortingMethod.Screen,

            };
        }

        #endregion

        #region License interface methods

        /// <summary>
        /// Grants the module in this order: employee tags (only for employeeID &gt; 0), terminal
        /// address, client device ID, then server tags, returning true at the first match. Only
        /// when none matches does it try to auto-add a license according to the general
        /// configuration.
        /// </summary>
        public bool LicensingCheckModuleTagForEmployeeTerminalServer(string moduleTokenForEmployeeTerminal, string moduleTokenForServer, int employeeID, string terminalClientAddress,string clientDeviceID=null)
        {
            //
            // Initialize license if needed
            //
            if(LicenseSet.IsInitializeNeeded)
            {
                using (LWTransaction tr = StartTransaction())
                {
                    try
                    {
                        LicenseSet.InitializeLicensing(tr);
                        tr.Commit();
                    }
                    catch (Exception ex)
                    {
                        tr.Rollback();

                        throw HandleException(ex);
                    }
                }
            }
            
            //
            // Check licenses in single collections
            //
            if (employeeID > 0)
            {
                // For example, if employee 5 already holds the token, the method returns true
                // without looking at terminals or the server.
                if (LicenseSet.CollectModuleTagsForEmployee(employeeID).Contains(moduleTokenForEmployeeTerminal))
                    return true;
            }

            if (!string.IsNullOrEmpty(terminalClientAddress))
            {
                if (LicenseSet.CollectModuleTagsByTerminalAddress(terminalClientAddress).Contains(moduleTokenForEmployeeTerminal))
                    return true;
            }

            if (!string.IsNullOrEmpty(clientDeviceID))
            {
                // The device ID goes through the terminal-address lookup, so a device registered
                // under its ID matches like an address.
                if (LicenseSet.CollectModuleTagsByTerminalAddress(clientDeviceID).Contains(moduleTokenForEmployeeTerminal))
                    return true;
            }



            // This check uses the separate server token, independent of employee and terminal.
            if (LicenseSet.CollectModuleTagsForServer().Contains(moduleTokenForServer))
                return true;



            //
            // Not found a license: auto add license based on the license rule
            //
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    bool autoAddResult = false;
                    // The configuration is read in the same transaction as the auto-adds, so its
                    // flags and any additions are committed together.
                    DTOBXMobileGeneralConfig config = BXMobileGeneralConfig.Get(tr);

                    if (config.AutoAddEmployeeLicences)
                        LicenseSet.TryAutoAddEmployee(tr, moduleTokenForEmployeeTerminal, employeeID);

                    if (config.AutoAddTerminalLicences)
                    {
                        // A terminal license is auto-added only when a terminal address is given;
                        // the client device ID is not used here.
                        if (!autoAddResult && !string.IsNullOrEmpty(terminalClientAddress))
                            autoAddResult = LicenseSet.TryAutoAddTerminal(tr, moduleTokenForEmployeeTerminal, terminalClientAddress);
                    }

                    tr.Commit();

                    if (autoAddResult)
                        return true;

                }
                catch (Exception ex)
                {
                    tr.Rollback();

                    throw HandleException(ex);
                }

            }
            // Reached when no existing license matched and the auto-add did not report success.
            return false;

        }

        /// <summary>
        /// Initializes licensing when needed, exactly as the check above does, then returns
        /// whatever GetModuleLicenseCounts reports.
        /// </summary>
        public List<Tuple<string, int, int>> GetLicenses()
        {
            //
            // Initialize license if needed
            //
            if (LicenseSet.IsInitializeNeeded)
            {
                using (LWTransaction tr = StartTransaction())
                {
                    try
                    {
                        LicenseSet.InitializeLicensing(tr);
                        tr.Commit();
                    }
                    catch (Exception ex)
                    {
                        tr.Rollback();

                        throw HandleException(ex);
                    }
                }
            }

            
            return LicenseSet.GetModuleLicenseCounts();
            
        }

        #endregion

        #region Helper methods for connectors

        /// <summary>
        /// Runs under an SBO transaction, so it waits on the shared semaphore and may trigger a
        /// reconnect. Failures are rolled back, logged and rethrown to the calling module.
        /// </summary>
        protected void InstallReportIfNotExists(string resourceName, string reportName)
        {
            using (LWSBOTransaction tr = this.StartSBOTransaction())
            {
                try
                {
                    Document.InstalReportIfNotExists(tr, resourceName, reportName);
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }

        }

        #endregion
    }
}
