/*
 * Serves a mobile production-work booking service. It answers requests for employees, company
 * settings, production-order resources, materials and by-products, items, warehouses and batch or
 * serial numbers, and it creates or updates job activities. On connect it builds the
 * DataConverter, loads the ActivityDescriptors that most job and resource calls reuse, and adds
 * three formatted searches that depend on user queries installed under the module name. Most
 * service methods open a plain or SBO transaction, read through the business objects made in
 * OnCreateBusinessObjects, convert the results with DataConverter, commit, and on failure roll
 * back and rethrow through HandleException. Resource IDs are strings of digits, a dash and digits,
 * and their first part is a production order key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

using System.Reflection;
using System.Globalization;

using SAPbobsCOM;

using BXMWData;
using FennoVia;
using FennoVia.DataObjects;

using BxServiceCommon.Data;

using BXMWServices;
using ValdeNia.DataObjects;

using WS = BXMWData;
using ValdeNia.BusinessObjects;

using BLServicesBaseInterfaces;

namespace ValdeNia
{
    /// <summary>
    /// Implements IMWServices on an LWBusinessLogic, so the same object answers service calls and
    /// holds the business objects and cached state they share.
    /// </summary>
    public class BusinessLogic : LWBusinessLogic, IMWServices
    {
        #region object fields

        /// <summary>
        /// Created in OnConnecting and replaced only there, so it is null until the module starts
        /// connecting. Every service method uses it to turn DTOs into wire types and to split
        /// resource IDs into document entry and line number.
        /// </summary>
        public BLDataConverter DataConverter { get; private set; }
        /// <summary>
        /// Shared cache filled in OnConnected and reloaded at the start of each CreateOrUpdateJob.
        /// All resource and job calls pass this instance on, so a reload in one request changes
        /// what later requests from other callers see.
        /// </summary>
        public ActivityDescriptors ActivityDescriptors { get; set; }

        #endregion

        #region bl events

        /// <summary>
        /// Runs before OnConnected, so the converter exists before any code that needs it.
        /// </summary>
        protected override void OnConnecting()
        {
            base.OnConnecting();

            DataConverter = new BLDataConverter();
        }

        /// <summary>
        /// Sets the culture, then does all startup reads and setup inside one SBO transaction. If
        /// any step fails, the formatted-search additions are rolled back and the exception goes to
        /// HandleException; unlike the service methods, nothing is rethrown here.
        /// </summary>
        protected override void OnConnected()
        {
            base.OnConnected();

            // Copies the culture of the connecting thread, so later culture-dependent text follows
            // the host's culture from the time of connection.
            L.Culture = Thread.CurrentThread.CurrentCulture;

            using (LWSBOTransaction tr = StartSBOTransaction())
            {
                try
                {
                    // Relies on Activity, which is set in OnCreateBusinessObjects, and fills the
                    // shared descriptor cache used when filtering and converting jobs and
                    // resources.
                    ActivityDescriptors = Activity.GetDescriptors(tr);
                    // Both config reads run inside this transaction, but their results are not
                    // kept; GetConfiguration reads them again on every request.
                    BookingConfig.Get(tr);
                    BXMobileGeneralConfig.Get(tr);

                    // Must run after the user queries are installed, because each formatted search
                    // looks up its query by the installed name.
                    CreateFormattedSearchesIfNeeded(tr);

                    tr.Commit();
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Adds a query-driven formatted search to each of three user fields on the fixed target
        /// "651". Each is added only when IsExists reports none, so repeated connects add nothing
        /// twice. The line-number search is added first; the resource-code and resource-name
        /// searches then pass true together with the field U_BXPLineNum, so that field's search
        /// already exists when they are set up.
        /// </summary>
        private void CreateFormattedSearchesIfNeeded(LWSBOTransaction tr)
        {
            string table = "651";

            // ---------------------------------
            if (!UserDefinedValue.IsExists(tr, table, "U_BXPLineNum"))
            {
                // The query key comes from Query.GetByName using the same ModuleName + "_" + name
                // pattern that GetQueriesToInstall uses, so renaming either side breaks the
                // lookup.
                UserDefinedValue.Add(
                    tr,
                    table, "U_BXPLineNum",
                    null,
                    BoFormattedSearchActionEnum.bofsaQuery,
                    Query.GetByName(tr, ModuleName + "_" + L.Query_FormattedSearchActivityLineNum).InternalKey,
                    false, null, false, true
                );
            }

            // ---------------------------------
            if (!UserDefinedValue.IsExists(tr, table, "U_BXPResCode"))
            {
                // Same call as above with a different query, plus true and U_BXPLineNum, which
                // make this search depend on the line-number field.
                UserDefinedValue.Add(
                    tr,
                    table, "U_BXPResCode",
                    null,
                    BoFormattedSearchActionEnum.bofsaQuery,
                    Query.GetByName(tr, ModuleName + "_" + L.Query_FormattedSearchActivityResourceCode).InternalKey,
                    true, "U_BXPLineNum", false, true
                );
            }

            // ---------------------------------
            if (!UserDefinedValue.IsExists(tr, table, "U_BXPResName"))
            {
                // Same shape as the resource-code search; only the field and the query name
                // differ.
                UserDefinedValue.Add(
                    tr,
                    table, "U_BXPResName",
                    null,
                    BoFormattedSearchActionEnum.bofsaQuery,
                    Query.GetByName(tr, ModuleName + "_" + L.Query_FormattedSearchActivityResourceName).InternalKey,
                    true, "U_BXPLineNum", false, true
                );
            }
        }

        #endregion

        #region objects

        /// <summary>
        /// Business-object accessors. Each is constructed once with this instance in
        /// OnCreateBusinessObjects and has a private setter, so service code never replaces them.
        /// </summary>
        public BOProductionOrder ProductionOrder { get; private set; }
        public BOEmployee Employee { get; private set; }
        public BOBookingConfig BookingConfig { get; private set; }
        public BOActivityType ActivityType { get; private set; }
        public BOActivitySubject ActivitySubject { get; private set; }
        public BOActivityStatus ActivityStatus { get; private set; }
        public BOActivity Activity { get; private set; }
        public BOProductionOrderLine ProductionOrderLine { get; private set; }
        public BOItem Item { get; private set; }
        public BOResource Resource { get; private set; }
        public BOBatchNumber BatchNumber { get; private set; }
        public BOSerialNumber SerialNumber { get; private set; }

        public BOGoodsIssue GoodsIssue { get; private set; }
        public BOBusinessPartner BusinessPartner { get; private set; }
        public BOGoodsReceipt GoodsReceipt { get; private set; }
        public BOResourcesFixedAsset ResourcesFixedAsset { get; private set; }
        public BOResourcesEmployee ResourcesEmployee { get; private set; }
        public BOWarehouse Warehouse { get; private set; }
        public BOItemsWarehouse ItemsWarehouse { get; private set; }
        public BOBarCodeMasterData BarCodeMasterData { get; private set; }

        #endregion

        #region interface properties

        /// <summary>
        /// Used as the query category and as the prefix of every installed query name, so changing
        /// it orphans queries installed under the old name.
        /// </summary>
        public override string ModuleName
        {
            get { return "BXMobileWorker"; }
        }

        /// <summary>
        /// Fixed module version reported to the base framework.
        /// </summary>
        public override int ModuleVersionNumber
        {
            get { return 1114; }
        }

        /// <summary>
        /// Reflection on the executing assembly also supplies the server version in GetAdminInfo
        /// and the embedded query scripts read in GetQueriesToInstall.
        /// </summary>
        public override System.Reflection.Assembly ModuleAssembly
        {
            get { return Assembly.GetExecutingAssembly(); }
        }

        #endregion

        #region constructors

        public BusinessLogic() : base() { }

        #endregion

        #region interface methods

        /// <summary>
        /// Calls the base first, then creates every business object with this instance as owner.
        /// OnConnected and all service methods use these properties, so they must be assigned
        /// before any of that code runs.
        /// </summary>
        protected override void OnCreateBusinessObjects()
        {
            base.OnCreateBusinessObjects();

            //---
            ProductionOrder = new BOProductionOrder(this);
            Employee = new BOEmployee(this);
            BookingConfig = new BOBookingConfig(this);
            ActivityType = new BOActivityType(this);
            ActivitySubject = new BOActivitySubject(this);
            ActivityStatus = new BOActivityStatus(this);
            Activity = new BOActivity(this);
            ProductionOrderLine = new BOProductionOrderLine(this);
            Item = new BOItem(this);
            Resource = new BOResource(this);
            BatchNumber = new BOBatchNumber(this);
            SerialNumber = new BOSerialNumber(this);
            GoodsIssue = new BOGoodsIssue(this);
            BusinessPartner = new BOBusinessPartner(this);
            GoodsReceipt = new BOGoodsReceipt(this);
            ResourcesFixedAsset = new BOResourcesFixedAsset(this);
            ResourcesEmployee = new BOResourcesEmployee(this);
            Warehouse = new BOWarehouse(this);
            ItemsWarehouse = new BOItemsWarehouse(this);
            BarCodeMasterData = new BOBarCodeMasterData(this);
        }

        /// <summary>
        /// Stores the module culture in DB.Culture; GetAdminInfo reports its Name as the client
        /// language.
        /// </summary>
        protected override void SetModuleCultureInfo(CultureInfo cultureInfo)
        {
            DB.Culture = cultureInfo;
        }

        /// <summary>
        /// array of available sql queries
        /// </summary>
        /// <returns>strings necessity for queries installation</returns>
        public override LWDBQuery[] GetQueriesToInstall()
        {
             // prepare data for installation
            return new LWDBQuery[] {
                new LWDBQuery()
                {
                    // The formatted-search setup in CreateFormattedSearchesIfNeeded and the ratios
                    // lookup in CreateOrUpdateJob find these queries by exactly these names.
                    QueryCategory = ModuleName,
                    QueryName = ModuleName + "_" + L.Query_RunningJobs,
                    QueryDescription = L.QueryDesc_RunningJobs,
                    QueryScript = ProductionOrderLine.GetExtendedQuery().Text
                },
                new LWDBQuery()
                {
                    QueryCategory = ModuleName,
                    QueryName = ModuleName + "_" + L.Query_RunningJobRatios,
                    QueryDescription = L.QueryDesc_RunningJobRatios,
                    QueryScript = GetEmbeddedResourceText("ValdeNia.Scripts.QueryRunningJobRatios.query")
                },
                (
                    !LWUtility.IsHana ? 
                        new LWDBQuery()
                        {
                            QueryCategory = ModuleName,
                            QueryName = ModuleName + "_" + L.Query_FilteredResources,
                            QueryDescription = L.QueryDesc_FilteredResources,
                            QueryScript = GetEmbeddedResourceText("ValdeNia.Scripts.QueryFilteredResources.query")
                        } 
                    :
                        new LWDBQuery()
                        {
                            QueryCategory = ModuleName,
                            QueryName = ModuleName + "_" + L.Query_FilteredResources,
                            QueryDescription = L.QueryDesc_FilteredResources,
                            QueryScript = GetEmbeddedResourceText("ValdeNia.Scripts.QueryFilteredResources_HANA.query")
                        } 
                ),
                new LWDBQuery()
                {
                    QueryCategory = ModuleName,
                    QueryName = ModuleName + "_" + L.Query_FormattedSearchActivityLineNum,
                    QueryDescription = L.QueryDesc_FormattedSearchActivityLineNum,
                    QueryScript = GetEmbeddedResourceText("ValdeNia.Scripts.QueryFormattedSearchActivityLineNum.query")
                },
                new LWDBQuery()
                {
                    QueryCategory = ModuleName,
                    QueryName = ModuleName + "_" + L.Query_FormattedSearchActivityResourceCode,
                    QueryDescription = L.QueryDesc_FormattedSearchActivityResourceCode,
                    QueryScript = GetEmbeddedResourceText("ValdeNia.Scripts.QueryFormattedSearchActivityResourceCode.query")
                },
                new LWDBQuery()
                {
                    QueryCategory = ModuleName,
                    QueryName = ModuleName + "_" + L.Query_FormattedSearchActivityResourceName,
                    QueryDescription = L.QueryDesc_FormattedSearchActivityResourceName,
                    QueryScript = GetEmbeddedResourceText("ValdeNia.Scripts.QueryFormattedSearchActivityResourceName.query")
                }
            };
        }

        /// <summary>
        /// list of available queries category name
        /// </summary>
        /// <returns></returns>
        public override string[] GetQueryCategoriesToInstall()
        {
            // A single category named after the module, matching the QueryCategory of every query
            // above.
            return new string[] { ModuleName };
        }

        /// <summary>
        /// Returns the stored script text of a named query. The caller passes the full name,
        /// including any module prefix.
        /// </summary>
        public string GetQueryScript(ILWTransaction tr, string queryName)
        {
            return Query.GetScriptByName(tr, queryName);
        }

        #endregion

        #region IMWServices Members

        public CustomizationData GetCustomizationData(BLRequestContext request)
        {
            // Delegates with ModuleName, so only customization stored for this module is returned.
            return GetCustomizationDataForModule(request, ModuleName);
        }

      
        /// <summary>
        /// Looks up one employee by worker ID and converts it. An unknown ID yields whatever
        /// Employee.GetByWorkerID and the converter produce.
        /// </summary>
        public BXMWData.Employee GetEmployee(BLRequestContext request, string workerID)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var empData = Employee.GetByWorkerID(tr, workerID);

                    var result = DataConverter.GetEmployee(empData);

                    tr.Commit();

                    return result;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }



        /// <summary>
        /// Builds client display settings from the first Administration row; an empty result makes
        /// the index throw, which rolls back and rethrows. HostAddOnID, OnLine and TimeSeparator
        /// are fixed values, not read from the database.
        /// </summary>
        public AdminInfo GetAdminInfo(BLRequestContext request)
        {
            using (var tr = StartTransaction())
            {
                try
                {
                    var ai = new AdminInfo();

                    var adminData = Administration.QueryAll(tr)[0];

                    ai.ApplicationName = ModuleName;
                    ai.HostAddOnID = "---";
                    ai.DatabaseName = ConnectionParams.Database;
                    ai.OnLine = true;
                    ai.TimeSeparator = ":";
                    ai.CompanyName = adminData.CompanyName;
                    ai.DateSeparator = adminData.DateSeparator;

                    // Each template maps to a pattern that uses "!" as a placeholder for the
                    // separator. Templates not listed fall back to "MM!dd!yy".
                    switch (adminData.DateTemplate)
                    {
                        case DTOAdministration.VVDateTemplate.ddmmyy:
                            ai.DateFormatString = "dd!MM!yy";
                            break;

                        case DTOAdministration.VVDateTemplate.ddmmyyyy:
                            ai.DateFormatString = "dd!MM!yyyy";
                            break;

                        case DTOAdministration.VVDateTemplate.mmddyy:
                            ai.DateFormatString = "MM!dd!yy";
                            break;

                        case DTOAdministration.VVDateTemplate.mmddyyyy:
                            ai.DateFormatString = "MM!dd!yyyy";
                            break;

                        case DTOAdministration.VVDateTemplate.yymmdd:
                            ai.DateFormatString = "yyyy!MM!dd";
                            break;

                        case DTOAdministration.VVDateTemplate.ddmmmyyyy:
                            ai.DateFormatString = "dd!MMMM!yyyy";
                            break;

                        case DTOAdministration.VVDateTemplate.yyddmm:
                            ai.DateFormatString = "yy!MM!dd";
                            break;

                        default:
                            ai.DateFormatString = "MM!dd!yy";
                            break;
                    }

                    // Wraps the separator in single quotes so .NET date formatting treats it as
                    // literal text. For example, ddmmyyyy with separator "." gives
                    // "dd'.'MM'.'yyyy", which prints like 31.12.2024.
                    ai.DateFormatString = ai.DateFormatString.Replace("!", "'" + ai.DateSeparator + "'");

                    // Only HH12 gives the 12-hour pattern with an AM/PM designator; every other
                    // value gives 24-hour time.
                    if (adminData.TimeTemplate == DTOAdministration.VVTimeTemplate.HH12)
                        ai.TimeFromatString = "hh:mm tt";
                    else
                        ai.TimeFromatString = "HH:mm";

                    ai.DecimalSeparator = adminData.DecimalSeparator;
                    ai.ThousandSeparator = adminData.ThousandthsSeparator;

                    // The accuracy settings become digit counts through Convert.ToInt32, which
                    // throws on values that cannot convert.
                    ai.ValueDigits = Convert.ToInt32(adminData.TotalsAccuracy);
                    ai.PriceDigits = Convert.ToInt32(adminData.PriceAccuracy);
                    ai.RateDigits = Convert.ToInt32(adminData.RateAccuracy);
                    ai.QuantityDigits = Convert.ToInt32(adminData.QuantityAccuracy);
                    ai.PercentDigits = Convert.ToInt32(adminData.PercentageRateAccuracy);
                    ai.MeasurementDigits = Convert.ToInt32(adminData.MeasuringAccuracy);

                    ai.SystemCurrency = adminData.SystemCurrency;

                    // Encodes the currency side as 1 when DisplayCurrencyOnTheRight compares equal
                    // to false, and 4 otherwise.
                    ai.SystemCurrencyPosition = (adminData.DisplayCurrencyOnTheRight == false ? 1 : 4);

                    ai.Language = DB.Culture.Name;

                    // Reports the server's own assembly version, not ModuleVersionNumber.
                    Version v = Assembly.GetExecutingAssembly().GetName().Version;

                    ai.ServerVersionMajor = v.Major;
                    ai.ServerVersionMinor = v.Minor;
                    ai.ServerVersionBuild = v.Build;
                    ai.ServerVersionRevision = v.Revision;

                    tr.Commit();

                    return ai;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Merges the general mobile config and the booking config into one Configuration. The four
        /// Skip flags are always false, whatever is stored.
        /// </summary>
        public Configuration GetConfiguration(BLRequestContext request)
        {
            using (var tr = StartTransaction())
            {
                try
                {
                    var conf = new Configuration();

                    var gConfData = BXMobileGeneralConfig.Get(tr);

                    var bConfData = BookingConfig.Get(tr);

                    conf.GlobalIdleTimeout = gConfData.IdleTimeOutInSeconds;
                    conf.GlobalScreenTimeout = gConfData.ScreenTimeOutInSeconds;
                    conf.LoginIsPasswordProtected = gConfData.LoginIsPasswordProtected;

                    conf.EnforcePlannedSetups = bConfData.EnforcePlannedSetup;
                    conf.SetupBookingsEnabled = bConfData.SetupBookingsAllowed;
                    conf.LogoutAfterBooking = bConfData.LogOutAfterBooking;
                    conf.ResourcePickingEnabled = bConfData.ResourcePickingAllowed;
                    conf.PreFillPlannedMaterialQuantities = bConfData.PrefillMaterialQuantities;
                    conf.PreFillPlannedByProductQuantities = bConfData.PrefillByProductQuantities;

                    conf.CanInsertNewMaterialsIntoPOs = bConfData.CanInsertNewMaterials;

                    conf.RFPForMainProduct = bConfData.RFPForMainProduct;

                    conf.SkipMaterialQuantitiesScreen = false;
                    conf.SkipByProductQuantitiesScreen = false;
                    conf.SkipMaterialSerialBatchQuantitiesScreen = false;
                    conf.SkipProductSerialBatchQuantitiesScreen = false;

                    tr.Commit();

                    return conf;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the server's local time, not UTC, so clients should compare it only with times
        /// from the same server.
        /// </summary>
        public Variant<DateTime> GetServerTime(BLRequestContext request)
        {
            return new Variant<DateTime>(DateTime.Now);
        }

        /// <summary>
        /// Converts every employee that Employee.QueryAll returns, one wire object per row, in
        /// query order.
        /// </summary>
        public List<BXMWData.Employee> QueryAllMWEmployees(BLRequestContext request)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var res = Employee.QueryAll(tr).Select(t => DataConverter.GetEmployee(t)).ToList();

                    tr.Commit();

                    return res;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Returns null without opening a transaction unless the ID contains digits, a dash and
        /// digits. The pattern is not anchored, so "X12-3Y" also passes and goes to the lookup as
        /// is.
        /// </summary>
        public ProductionOrderResource GetProductionOrderResourceByID(BLRequestContext request, string resourceID)
        {
            Regex rTest = new Regex(@"([0-9]{1,})\-([0-9]{1,})");
            if (rTest.Match(resourceID).Success == false)
                return null;

            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var resData = ProductionOrderLine.GetProductionOrderResourceByID(tr, resourceID);

                    var res = DataConverter.GetProductionOrderResource(resData, ActivityDescriptors);

                    tr.Commit();

                    return res;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Reports whether the employee already has a started job on this resource for the given
        /// asset code and labor number. The resource ID is split into document entry and line
        /// number first.
        /// </summary>
        public Variant<bool> IsJobAlreadyStarted(BLRequestContext request, string resourceID, int employeeID, string assetCode, int laborNubmer)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var isStarted = Activity.GetStartedJobByEmployeeOnAsset(tr,
                        DataConverter.GetDocEntryFromResourceID(resourceID),
                        DataConverter.GetLineNumberFromResourceID(resourceID),
                        employeeID,
                        assetCode,
                        laborNubmer,
                        ActivityDescriptors);

                    tr.Commit();

                    return new Variant<bool>(isStarted != null);
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// True when any setup job exists on the resource, whatever its state; HasJobSetupOpen
        /// narrows this to open setups for one asset and labor.
        /// </summary>
        public Variant<bool> HasJobSetup(BLRequestContext request, string resourceIDToCheckHasSetup)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var hasSetup = Activity.GetSetupJobOnResource(tr, DataConverter.GetDocEntryFromResourceID(resourceIDToCheckHasSetup), DataConverter.GetLineNumberFromResourceID(resourceIDToCheckHasSetup), ActivityDescriptors);

                    tr.Commit();

                    return new Variant<bool>(hasSetup != null);
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Same lookup as HasJobSetup, restricted by asset code and labor number to setup jobs
        /// still open.
        /// </summary>
        public Variant<bool> HasJobSetupOpen(BLRequestContext request, string resourceIDToCheckHasSetupOpen, string assetCode, int laborNumber)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var hasSetupOpen = Activity.GetOpenSetupJobOnResource(tr, DataConverter.GetDocEntryFromResourceID(resourceIDToCheckHasSetupOpen), DataConverter.GetLineNumberFromResourceID(resourceIDToCheckHasSetupOpen), assetCode, laborNumber, ActivityDescriptors);

                    tr.Commit();

                    return new Variant<bool>(hasSetupOpen != null);
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// A null asset list counts as zero.
        /// </summary>
        public Variant<int> GetFixedAssetsCount(BLRequestContext request, string resourceIDToGetFixedAssetsCount)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var assets = Item.QueryFixedAssetsForResource(tr, DataConverter.GetDocEntryFromResourceID(resourceIDToGetFixedAssetsCount), DataConverter.GetLineNumberFromResourceID(resourceIDToGetFixedAssetsCount));

                    tr.Commit();

                    return new Variant<int>(assets != null ? assets.Count : 0);
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Converts each asset with its own default warehouse and no barcodes.
        /// </summary>
        public List<BXMWData.Item> QueryFixedAssetsForResource(BLRequestContext request, string resourceIDToGetFixedAssets)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var assets = Item.QueryFixedAssetsForResource(tr, DataConverter.GetDocEntryFromResourceID(resourceIDToGetFixedAssets), DataConverter.GetLineNumberFromResourceID(resourceIDToGetFixedAssets));

                    var res = assets.Select(t => DataConverter.GetItem(t, t.DefaultWarehouse, null)).ToList();

                    tr.Commit();

                    return res;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Counts the labor employees for a resource; a null list gives zero.
        /// </summary>
        public Variant<int> GetLaborCount(BLRequestContext request, string resourceId)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var employees = Employee.QueryLaborsForResource(tr, DataConverter.GetDocEntryFromResourceID(resourceId), DataConverter.GetLineNumberFromResourceID(resourceId));

                    tr.Commit();

                    return new Variant<int>(employees != null ? employees.Count : 0);
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Same lookup as GetLaborCount, but returns the converted employees instead of their
        /// number.
        /// </summary>
        public List<BXMWData.Employee> QueryLaborsForResource(BLRequestContext request, string resourceId)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var employees = Employee.QueryLaborsForResource(tr, DataConverter.GetDocEntryFromResourceID(resourceId), DataConverter.GetLineNumberFromResourceID(resourceId));

                    var res = employees.Select(t => DataConverter.GetEmployee(t)).ToList();

                    tr.Commit();

                    return res;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Uses an SBO transaction and keeps only lines whose StatusEx is blank or Released. For
        /// example, lines with status "", Released and any other value return the first two.
        /// </summary>
        public List<ProductionOrderResource> QueryActivePendingJobs(BLRequestContext request, int employeeID)
        {
            using (LWSBOTransaction tr = StartSBOTransaction())
            {
                try
                {
                    var resources = ProductionOrderLine.QueryActivePendings(tr, employeeID, ActivityDescriptors);

                    var res = new List<ProductionOrderResource>();
                    foreach (var r in resources)
                    {
                        if (!string.IsNullOrWhiteSpace(r.StatusEx) && r.StatusEx != VVProductionOrderResourceStatus.Released)
                            continue;

                        res.Add(DataConverter.GetProductionOrderResource(r, ActivityDescriptors));
                    }

                    tr.Commit();

                    return res;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Converts each warehouse from Warehouse.QueryAvailableWarehouses in the order returned.
        /// </summary>
        public List<WS.Warehouse> QueryAvailableWarehouses(BLRequestContext request)
        {
            using (LWSBOTransaction tr = StartSBOTransaction())
            {
                try
                {
                    var warehouses = Warehouse.QueryAvailableWarehouses(tr);

                    var res = new List<WS.Warehouse>();
                    foreach (var wh in warehouses)
                    {
                        res.Add(DataConverter.GetWarehouse(wh));
                    }

                    tr.Commit();

                    return res;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Works in two transactions. The first reloads ActivityDescriptors and reads the ratio of
        /// each job the employee has running. The second creates or updates the job, then calls
        /// UpdateJobTime on every other running job with its ratio and the job's date and time. For
        /// example, with running jobs 10 and 11 at ratio 0.5 each, updating job 10 passes 0.5 to
        /// UpdateJobTime for job 11 and 0.5 to UpdateJobActivity for job 10.
        /// </summary>
        public Job CreateOrUpdateJob(BLRequestContext request, Job job)
        {
            // Maps activity ID to its last time ratio. It is filled in the first transaction and
            // drained in the second.
            Dictionary<int, decimal> times = new Dictionary<int, decimal>();

            using (var tr = StartTransaction())
            {
                try
                {
                    ActivityDescriptors = Activity.GetDescriptors(tr);

                    // When the ratios query is not installed, times stays empty: updates then use
                    // ratio 1.0 and no other job is touched.
                    var lastRatiosQuery = Query.GetScriptByName(tr, ModuleName + "_" + L.Query_RunningJobRatios);
                    if (lastRatiosQuery != null)
                    {
                        // The placeholders are replaced textually with ToSQLString values for the
                        // employee, the started status and the mobile-worker type from the
                        // reloaded descriptors.
                        lastRatiosQuery = lastRatiosQuery
                            .Replace("{EMPLOYEE}", job.EmployeeID.ToSQLString())
                            .Replace("{STATUS}", ActivityDescriptors.StartedStatus.ToSQLString())
                            .Replace("{TYPE}", ActivityDescriptors.MobileWorkerType.ToSQLString());

                        var ratiosDataTable = tr.CreateCommand().ExecutePlainQuery(lastRatiosQuery);

                        foreach (System.Data.DataRow row in ratiosDataTable.Rows)
                        {
                            // Column 0 is taken as the activity ID and column 1 as the ratio. A
                            // repeated ID makes Add throw, which aborts the whole call before any
                            // write.
                            times.Add(Convert.ToInt32(row[0]), Convert.ToDecimal(row[1]));
                        }
                    }

                    // This commit only closes the read; the writes below run in a separate
                    // transaction.
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }


            using (LWSBOTransaction tr = StartSBOTransaction())
            {
                try
                {
                    // A new job takes the ID returned by CreateJobActivity. Its own ID is not
                    // among the ratio keys, so every running job found above gets a time update.
                    if (job.IsNew)
                        job.ID = Activity.CreateJobActivity(tr, job, ActivityDescriptors);
                    else
                    {
                        // 1.0 is used when the job is not among the employee's running jobs.
                        decimal lastRatio = 1.0M;
                        if (times.ContainsKey(job.ID))
                        {
                            lastRatio = times[job.ID];

                            // Removing the key keeps the loop below from updating this job a
                            // second time.
                            times.Remove(job.ID);
                        }

                        var newID = Activity.UpdateJobActivity(tr, job, ActivityDescriptors, lastRatio);
                        // The ID changes only when UpdateJobActivity returns a positive value;
                        // zero or less keeps the existing ID.
                        if (newID > 0)
                            job.ID = newID;
                    }


                    var newDate = job.Date;
                    var newTime = job.Time;
                    foreach (var timeV in times)
                    {
                        // Every remaining running job gets the ratio read before the change and
                        // the date and time of the job being saved.
                        Activity.UpdateJobTime(tr, timeV.Key, timeV.Value, ActivityDescriptors, newDate, newTime);
                    }

                    tr.Commit();

                    return job;
                }
                catch (Exception ex)
                {
                    // Rolls back only while a transaction is still open, so a failure after the
                    // commit finishes does not roll back again.
                    if (tr.IsInTransaction)
                        tr.Rollback();

                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Finds the planned resource line, then asks for materials by document entry and that
        /// line's VisualOrder; a null VisualOrder becomes 0. jobType is not used. A resource ID
        /// with no matching line makes plannedResource null, and the access throws.
        /// </summary>
        public List<JobMaterial> QueryMaterialsForResource(BLRequestContext request,
            string resourceIDForMaterials, JobTypes jobType, decimal productQuantity)
        {
            using (var tr = StartTransaction())
            {
                try
                {
                    var plannedResource = ProductionOrderLine.GetByKey(tr,
                        DataConverter.GetDocEntryFromResourceID(resourceIDForMaterials),
                        DataConverter.GetLineNumberFromResourceID(resourceIDForMaterials));

                    int visualOrder = plannedResource.VisualOrder ?? 0;

                    var materials = ProductionOrderLine.QueryMaterialsForResource(tr,
                        DataConverter.GetDocEntryFromResourceID(resourceIDForMaterials), visualOrder);

                    // Same status rule as the resource lists: keep blank or Released lines only.
                    materials = materials.Where(l => (string.IsNullOrWhiteSpace(l.StatusEx) || l.StatusEx == VVProductionOrderResourceStatus.Released)).ToList();

                    List<string> itemCodes = materials.Select(l => l.ItemCode).ToList();

                    // Barcodes for all material items are fetched in one call and then matched to
                    // each line by item code.
                    var barcodes = BarCodeMasterData.QueryBarcodesForItems(tr, itemCodes);

                    var materialsToSend = new List<JobMaterial>();
                    foreach (var poLine in materials)
                    {
                        // A null barcode result passes null to the converter; otherwise an item
                        // with no barcodes gets an empty list.
                        var p = barcodes != null ? barcodes.Where(bc => bc.ItemNo == poLine.ItemCode).Select(bc => bc.BarCodeCode).ToList() : null;

                        // productQuantity goes to the converter with each line, so quantities are
                        // worked out there, not here.
                        materialsToSend.Add(DataConverter.GetMaterial(poLine, productQuantity, p));
                    }

                    tr.Commit();

                    return materialsToSend;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Takes the default warehouse from the first Administration row and passes it, with no
        /// barcodes, to the converter.
        /// </summary>
        public BXMWData.Item GetItemByItemCode(BLRequestContext request, string itemCode)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    string defaultWarehouse = Administration.QueryAll(tr)[0].DefaultWarehouse;

                    var item = Item.GetByKey(tr, itemCode);

                    var itemToSend = DataConverter.GetItem(item, defaultWarehouse, null);

                    tr.Commit();

                    return itemToSend;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Tries the value as an item code first and only then as a barcode, so a barcode equal to
        /// some item code resolves to that item. If neither matches, the converter gets a null item
        /// and null barcodes.
        /// </summary>
        public BXMWData.Item GetItemByItemCodeOrBarcode(BLRequestContext request, string itemCodeOrBarcode)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    string defaultWarehouse = Administration.QueryAll(tr)[0].DefaultWarehouse;

                    var item = Item.GetByKey(tr, itemCodeOrBarcode) ?? Item.GetByBarcode(tr, itemCodeOrBarcode);

                    List<string> barcodesForItem = null;
                    if (item != null)
                        barcodesForItem = BarCodeMasterData.QueryBarcodesForItems(tr, new List<string>() { item.ItemCode })?.Select(bc => bc.BarCodeCode).ToList();

                    var itemToSend = DataConverter.GetItem(item, defaultWarehouse, barcodesForItem);

                    tr.Commit();

                    return itemToSend;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Looks up the autopick script, then returns null whatever it finds.
        /// </summary>
        public List<SerialBatchNumber> QueryBatchNumbersAutomatically(BLRequestContext request, decimal quantity)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var checkScript = Query.GetScriptByName(tr, ModuleName + "_" + L.Query_BatchNumberAutopick);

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

        /// <summary>
        /// Keeps only batches with a quantity above zero; batches at zero or below are left out.
        /// </summary>
        public List<SerialBatchNumber> QueryBatchNumbersForItem(BLRequestContext request, string itemCode, string warehouse)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var batches = BatchNumber.QueryBatchNumbersForItem(tr, itemCode, warehouse);

                    var res = new List<SerialBatchNumber>();
                    foreach (var snb in batches)
                    {
                        if (snb.Quantity > 0)
                        {
                            res.Add(DataConverter.GetSerialBatchNumber(snb));
                        }
                    }

                    tr.Commit();

                    return res;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }


        /// <summary>
        /// Converts the single serial number found for item, serial and warehouse; what a missing
        /// serial returns is up to the converter.
        /// </summary>
        public SerialBatchNumber GetSerialNumberForItem(BLRequestContext request, string itemCode, string serialNumber, string warehouse)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var serial = SerialNumber.GetSerialNumberForItem(tr, itemCode, serialNumber, warehouse);

                    var res = DataConverter.GetSerialBatchNumber(serial);

                    tr.Commit();

                    return res;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Mirrors QueryMaterialsForResource for by-products. It filters by the same status rule,
        /// matches barcodes the same way, and passes completedQuantity and resourceQuantity to the
        /// converter; jobType is not used.
        /// </summary>
        public List<JobProduct> QueryByProductsForResource(BLRequestContext request,
            string resourceIDForByProducts, JobTypes jobType,
            decimal completedQuantity, decimal resourceQuantity)
        {
            using (var tr = StartTransaction())
            {
                try
                {
                    var plannedResource = ProductionOrderLine.GetByKey(tr,
                        DataConverter.GetDocEntryFromResourceID(resourceIDForByProducts),
                        DataConverter.GetLineNumberFromResourceID(resourceIDForByProducts));

                    int visualOrder = plannedResource.VisualOrder ?? 0;

                    var products = ProductionOrderLine.QueryByProductsForResource(tr,
                        DataConverter.GetDocEntryFromResourceID(resourceIDForByProducts), visualOrder);

                    products = products.Where(l => (string.IsNullOrWhiteSpace(l.StatusEx) || l.StatusEx == VVProductionOrderResourceStatus.Released)).ToList();

                    List<string> itemCodes = products.Select(l => l.ItemCode).ToList();

                    var barcodes = BarCodeMasterData.QueryBarcodesForItems(tr, itemCodes);

                    var productsToSend = new List<JobProduct>();
                    foreach (var poLine in products)
                    {
                        var p = barcodes != null ? barcodes.Where(bc => bc.ItemNo == poLine.ItemCode).Select(bc => bc.BarCodeCode).ToList() : null;

                        productsToSend.Add(
                           DataConverter.GetByProduct(poLine, completedQuantity, resourceQuantity, p));
                    }

                    tr.Commit();
                    return productsToSend;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Uses only the part of the resource ID before the first dash as the production order key.
        /// For example, "125-3" reads order 125; a non-numeric part makes Convert.ToInt32 throw.
        /// jobType is not used.
        /// </summary>
        public JobProduct GetMainProductForResource(BLRequestContext request,
            string resourceIDForMainProduct, JobTypes jobType,
            decimal completedQuantity, decimal resourceQuantity)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var plannedResource = ProductionOrder.GetByKey(tr,
                        Convert.ToInt32(resourceIDForMainProduct.Split('-')[0]));

                    // item code required
                    var itemToCheckWhetherHasSerialOrBatch = Item.GetByKey(tr, plannedResource.ProductCode);

                    var jobProduct = DataConverter.GetMainProduct(plannedResource, itemToCheckWhetherHasSerialOrBatch, completedQuantity, resourceQuantity);

                    tr.Commit();

                    return jobProduct;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Lists every available resource line with the same blank-or-Released rule and converts
        /// them with the cached descriptors.
        /// </summary>
        public List<ProductionOrderResource> QueryAvailableResources(BLRequestContext request)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var resources = ProductionOrderLine.QueryAvailableResources(tr);

                    var res = new List<ProductionOrderResource>();
                    foreach (var r in resources)
                    {
                        if (!string.IsNullOrWhiteSpace(r.StatusEx) && r.StatusEx != VVProductionOrderResourceStatus.Released)
                            continue;

                        res.Add(DataConverter.GetProductionOrderResource(r, ActivityDescriptors));
                    }

                    tr.Commit();

                    return res;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Prefixes the query ID with the module name, changing the caller's request object, then
        /// runs that user query and parses rows as production order lines. The query runs before
        /// the try, so its exceptions leave without going through HandleException, and no
        /// transaction is opened here.
        /// </summary>
        public List<ProductionOrderResource> QueryResourcesByManyParameters(BLRequestContext request, UserQueryRequest uqRequestForFilteredResources)
        {
            uqRequestForFilteredResources.UserQueryID = ModuleName + "_" + uqRequestForFilteredResources.UserQueryID;

            List<DTOProductionOrderLine> resources = Customization_ExecuteUserQuery(
                ProductionOrderLine.Parser,
                uqRequestForFilteredResources);

            try
            {
                List<ProductionOrderResource> res = new List<ProductionOrderResource>();
                foreach (DTOProductionOrderLine r in resources)
                {
                    // Same status rule as QueryAvailableResources.
                    if (!string.IsNullOrWhiteSpace(r.StatusEx) && r.StatusEx != VVProductionOrderResourceStatus.Released)
                        continue;

                    res.Add(DataConverter.GetProductionOrderResource(r, ActivityDescriptors));
                }

                return res;
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Converts each item in the warehouse with the item's own default warehouse, not whCode.
        /// </summary>
        public List<BXMWData.Item> QueryAvailableItemsInWarehouse(BLRequestContext request, string whCode)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var itemsInWhs = Item.QueryAvailableItemsInWarehouse(tr, whCode);

                    var res = new List<BXMWData.Item>();
                    foreach (var i in itemsInWhs)
                    {
                        res.Add(DataConverter.GetItem(i, i.DefaultWarehouse, null));
                    }

                    tr.Commit();

                    return res;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the minute total that Activity works out for the employee and date as is.
        /// </summary>
        public Variant<int> GetJobMinutesForEmployeeOnDate(BLRequestContext request, int employeeID, DateTime date)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    int jobMinutes = Activity.GetJobMinutesForEmployeeOnDate(tr, employeeID, date);

                    tr.Commit();

                    return new Variant<int>(jobMinutes);
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Returns null, not false, unless the operation ID contains three digit groups joined by
        /// dashes, such as "125-3-1". The pattern is unanchored, as in
        /// GetProductionOrderResourceByID.
        /// </summary>
        public Variant<bool> HasPrecreatedJob(BLRequestContext request, string operationID, int employeeID)
        {
            Regex rTest = new Regex(@"([0-9]{1,})\-([0-9]{1,})\-([0-9]{1,})");
            if (rTest.Match(operationID).Success == false)
                return null;

            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var precreatedJob = Activity.HasPrecreatedJob(tr, operationID, employeeID);

                    tr.Commit();

                    return new Variant<bool>(precreatedJob != null);
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Commits the read before converting, so conversion touches only the DTO already loaded.
        /// </summary>
        public Job GetJobByCode(BLRequestContext request, int jobID)
        {
            using (LWTransaction tr = StartTransaction())
            {
                try
                {
                    var job = Activity.GetByKey(tr, jobID);

                    tr.Commit();

                    var jobToSend = DataConverter.GetJob(job);

                    return jobToSend;
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Runs without opening a transaction; errors still pass through HandleException.
        /// </summary>
        public UserPrintingResults UserPrinting(BLRequestContext request, UserPrintingRequest printingRequest)
        {
            // report can be printed without any sbo transaction, no changes are being made
            try
            {
                return PrintReport(request, printingRequest);
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Always returns false and does nothing else.
        /// </summary>
        public bool Quit(BLRequestContext request)
        {
            return false;
        }

        /// <summary>
        /// Explicit IMWServices member that forwards the request to the base class's user-query
        /// execution, separate from the parser-based overload used in
        /// QueryResourcesByManyParameters.
        /// </summary>
        UserQueryResults IMWServices.Customization_ExecuteUserQuery(BLRequestContext request, UserQueryRequest uqparams)
        {
            return base.Customization_ExecuteUserQuery(request, uqparams);
        }

        #endregion
    }
}
